using UnityEngine;

/// <summary>
/// Spawns a Gear every CoolDown seconds at a random x between RightPoint and LeftPoint, keeping
/// this object's y, z and rotation; SCTime accumulates frame time and resets at each spawn.
/// </summary>
public class SCGear : MonoBehaviour
{
    public Transform LeftPoint;
    public Transform RightPoint;
    public float CoolDown;
    public float SCTime;

    public GameObject Gear;

    private void Update()
    {
        if (SCTime > CoolDown)
        {
            Instantiate(Gear,
                new Vector3(Random.Range(RightPoint.position.x, LeftPoint.position.x), transform.position.y,
                    transform.position.z), transform.rotation);
            SCTime = 0;
        }

        SCTime += Time.deltaTime;
    }
}
