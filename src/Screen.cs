/*
 * A smart device whose Animator "Open" bool follows its connection, and which also hides the
 * player: entering takes the player out of an Enemy's attackList and sets IsEnter, which Enemy
 * checks before listing the player again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Screen : SmartDevices
{
    private Animator anim;
    public bool IsEnter;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public override void TurnOn()
    {
        base.TurnOn();
        anim.SetBool("Open", true);
    }

    public override void TurnOff()
    {
        base.TurnOff();
        anim.SetBool("Open", false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only the Enemy returned by FindObjectOfType loses the player here.
            FindObjectOfType<Enemy>().attackList.Remove(other.transform);
            IsEnter = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            IsEnter = false;
        }
    }
}
