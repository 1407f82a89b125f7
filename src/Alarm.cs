/*
 * Smart device that starts and stops its noise with TurnOn and TurnOff, shows its CountDown object
 * once connected, and scales the noise volume by the player's distance.
 */
using DG.Tweening;
using Unity.Mathematics;
using UnityEngine;
using static Unity.Mathematics.math;
public class Alarm : SmartDevices
{
    public GameObject CountDown;
    public AudioSource Noise;
    public float Distance;
    private void LateUpdate()
    {
        if (IsConnected)
        {
            CountDown.SetActive(true);
            
        }

        Distance = abs(PlayerPosition.position.x - gameObject.transform.position.x);
        // Inverse-square falloff: at 50 units this gives 500/2500 = 0.2, and within about 22 units
        // the result is above 1.
        Noise.volume = 500 / (Distance * Distance);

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
