/*
 * A smart device that, once connected, plays one DOTween sequence: after a one-second wait it
 * rises to y 50 while turning to 90 degrees over three seconds, then moves to x -120 over five
 * seconds.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Drone : SmartDevices
{
    private Animator anim;
    public bool BeenHit;
    public float Range;
    private Sequence patrol;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void LateUpdate()
    {
        // The patrol reference stays non-null after the first build, so disconnecting and
        // reconnecting does not start another sequence.
        if (IsConnected && patrol == null) DronePatrol();
    }

    private void OnTriggerEnter(Collider other)
    {
    }


    private void DronePatrol()
    {
        // Built once, on the first frame connected, and then flies to its end.
        patrol = DOTween.Sequence()
            .Append(gameObject.transform.DOMoveY(50, 3))
            .Join(gameObject.transform.DORotate(new Vector3(0, 90, 0), 3))
            .Append(gameObject.transform.DOMoveX(-120, 5))
            .PrependInterval(1);
    }
}
