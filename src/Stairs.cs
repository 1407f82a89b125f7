/*
 * A stair trigger that moves the player between UpFloor and DownFloor with W and S while inside
 * it, and relocates any Enemy that enters according to type. Going up, the enemy is put on
 * UpFloor, heading right toward pointB and turned 180 degrees. Going down, HasStolen picks the
 * side: when set the enemy heads to pointB and DownStair's box collider is disabled, otherwise it
 * heads to pointA facing 0 degrees.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stairs : MonoBehaviour
{
    public Transform UpFloor;
    public Transform DownFloor;


    private bool isEnter;

    [SerializeField] private GameObject thePlayer;

    [SerializeField] private GameObject theEnemy;

    [SerializeField] private Animator anim;

    public stairType type;

    public bool HasStolen;

    public GameObject DownStair;

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The player and its animator are cached only while inside and cleared on exit, so
            // Update touches thePlayer only while isEnter is true.
            isEnter = true;
            thePlayer = collision.gameObject;
            anim = collision.GetComponent<Animator>();
        }

        if (collision.CompareTag("Enemy"))
        {
            theEnemy = collision.gameObject;
            switch (type)
            {
                case stairType.GOINGUP:
                    Debug.Log(theEnemy.transform.name);
                    theEnemy.transform.position = UpFloor.position;
                    // TurnRight and targetPoint are set together so a later SwitchPoint on the
                    // enemy keeps the same side.
                    theEnemy.transform.GetComponent<Enemy>().TurnRight = true;
                    theEnemy.transform.GetComponent<Enemy>().targetPoint =
                        theEnemy.transform.GetComponent<Enemy>().pointB;
                    // This facing holds until the enemy's next MoveToTargrt, where FlipDirection
                    // sets rotation from the target's x.
                    theEnemy.transform.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    Debug.Log("向上");
                    break;
                case stairType.GOINGDOWN:
                    Debug.Log("向下");
                    if (HasStolen)
                    {
                        theEnemy.transform.position = DownFloor.position;
                        theEnemy.transform.GetComponent<Enemy>().TurnRight = true;
                        theEnemy.transform.GetComponent<Enemy>().targetPoint =
                            theEnemy.transform.GetComponent<Enemy>().pointB;
                        theEnemy.transform.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        // Turns off the box collider on DownStair, so that collider no longer
                        // fires trigger events.
                        DownStair.transform.GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        theEnemy.transform.position = DownFloor.position;
                        theEnemy.transform.GetComponent<Enemy>().TurnRight = false;
                        theEnemy.transform.GetComponent<Enemy>().targetPoint =
                            theEnemy.transform.GetComponent<Enemy>().pointA;
                        theEnemy.transform.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    }

                    break;
            }
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.CompareTag("Player"))
        {
            isEnter = false;
            thePlayer = null;
            anim = null;
        }
    }

    private void Update()
    {
        if (isEnter)
        {
            // GetKeyDown is true for one frame per press, so each press moves the player once.
            if (Input.GetKeyDown(KeyCode.W))
            {
                thePlayer.transform.position = UpFloor.position;
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                thePlayer.transform.position = DownFloor.position;
            }
        }
    }

    /// <summary>
    /// Waits a frame, then checks layer 0 for "Naruto_UP" past 60%; until then each check starts a
    /// fresh copy of this coroutine, polling once per frame, and the player is moved to target only
    /// once the condition holds.
    /// </summary>
    IEnumerator WaitAttackStop(Transform target)
    {
        yield return null;
        var stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Naruto_UP") && stateInfo.normalizedTime > 0.6f)
        {
            thePlayer.transform.position = target.position;
        }
        else
        {
            StartCoroutine(WaitAttackStop(target));
        }
    }
}
