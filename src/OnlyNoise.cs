/*
 * Smart device that only makes sound. TurnOn shakes its scale for 0.8 s and starts the noise,
 * TurnOff stops it, and the volume follows the inverse square of the player's distance.
 */
using Unity.Mathematics;
using static Unity.Mathematics.math;
using UnityEngine;
using DG.Tweening;

public class OnlyNoise : SmartDevices
{

    public AudioSource Noise;
    public float Distance;
    private void LateUpdate()
    {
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
