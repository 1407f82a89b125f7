/*
 * Smart device that, while connected, sprays short-lived Spray copies from SCPoint roughly once a
 * second. It shakes its scale on TurnOn and plays noise scaled by the player's distance.
 */
using DG.Tweening;
using Unity.Mathematics;
using UnityEngine;
using static Unity.Mathematics.math;

public class WashingMachine : SmartDevices
{
    public GameObject Spray;
    public Transform SCPoint;
    GameObject Clone;
    float Sctime;
    private float CoolDown = 1f;
    public AudioSource Noise;
    public float Distance;
    private void LateUpdate()
    {
        if(IsConnected)
        {
            if(Sctime>CoolDown)
            {
                Clone = Instantiate(Spray, SCPoint.transform.position, gameObject.transform.rotation);
                // The push is random on x from -1000 to 999 and 200 upward, with the device's z
                // position as the z force. Each copy is destroyed after 0.5 s.
                Clone.GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-1000, 1000), 200, gameObject.transform.position.z));
                Destroy(Clone,0.5f);
                Sctime = 0;
            }
            // The timer advances only while connected, so disconnecting pauses it.
            Sctime += Time.deltaTime;
        }

        Distance = abs(PlayerPosition.position.x - gameObject.transform.position.x);
        Noise.volume = 500 / (Distance * Distance);
    }

    public override void TurnOn()
    {
        base.TurnOn();
        gameObject.transform.DOShakeScale(0.8f, 0.5f, 5, 90, true);
        Noise.Play();
    }

    public override void TurnOff()
    {
        base.TurnOff();
        Noise.Stop();
    }
}
