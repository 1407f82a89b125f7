/*
 * Smart device whose Wind object and TurnOn animator flag follow IsConnected in every LateUpdate.
 * Its noise starts on TurnOn, stops on TurnOff and fades with the player's distance.
 */
using Unity.Mathematics;

using UnityEngine;

using static UnityEngine.GraphicsBuffer;
using static Unity.Mathematics.math;


public class ElectricFan : SmartDevices
{
    public GameObject Wind;

    private Animator anim;
    public AudioSource Noise;
    public float Distance;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }


    private void LateUpdate()
    {
        Wind.SetActive(IsConnected);
        anim.SetBool("TurnOn", IsConnected);

        Distance = abs(PlayerPosition.position.x - gameObject.transform.position.x);
        // At under about 22 units the inverse-square result is above 1; at 50 units it is 0.2.
        Noise.volume = 500/(Distance*Distance);
    }

    public override void TurnOn()
    {
        base.TurnOn();
        Noise.Play();
    }

    public override void TurnOff()
    {
        base.TurnOff();
        Noise.Stop();
    }
}
