/*
 * Runs an enemy through a swappable state object and keeps attackList, the things it has noticed
 * inside its trigger. Each frame the current state gets this enemy, the animator's state integer
 * is refreshed from animState, and disconnected devices are pruned from the list. The public
 * helpers act on targetPoint and speed: walking toward the target and facing it, choosing a patrol
 * end from TurnRight, and catching or switching off whatever targetPoint holds. The trigger adds
 * connected smart devices, the player (unless a Screen reports IsEnter) and diamonds, and leaving
 * the trigger removes them.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// TurnOff removes each finished target from this list and takes the next one from index 0.
    /// </summary>
    [Header ("Movement")] public List<Transform> attackList = new List<Transform>();
    private EnemyBaseState currentState;
    public PatrolState patrolState = new PatrolState();
    public AttackState attackState = new AttackState();
    public int animState;

    public Animator anim;
    private Rigidbody rb;

    public Transform targetPoint;
    public Transform pointA, pointB;
    public float speed;

    [Header ("攻击范围")] public float attackRange;
    public float skillRange;

    [Header ("Movement")] public bool TurnRight;

    [Header ("特效")] public GameObject ExclamationSign;
    public GameObject QuestionSign;
    public AudioSource SurpriseSound;



    // Start is called before the first frame update
    void Start()
    {
        TransitionToState(patrolState);
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // currentState is first set in Start, which Unity runs before the first Update, so it is
        // never null here.
        currentState.OnUpdate(this);
        anim.SetInteger("state", animState);
        CheckAttackList();
    }

    private void CheckAttackList()
    {
        // Walks backwards so RemoveAt(i) only shifts entries already visited; only
        // SmartDevices-tagged entries that are no longer connected are dropped.
        for (var i = attackList.Count - 1; i >= 0; i--)
        {
            var tran = attackList[i];
            if (tran.CompareTag("SmartDevices"))
            {
                if (!tran.GetComponent<SmartDevices>().IsConnected)
                {
                    attackList.RemoveAt(i);
                }
            }
        }
    }

    public void TransitionToState(EnemyBaseState state)
    {
        currentState = state;
        currentState.EnterState(this);
    }

    public void MoveToTargrt()
    {
        // MoveTowards never overshoots: with speed 10 and a 0.02 s frame the step is at most 0.2
        // units. Going through Vector2 drops z, so z is written as 0 on every move.
        transform.position =
            Vector2.MoveTowards(transform.position, targetPoint.position, speed * Time.deltaTime);
        FlipDirection();
    }

    public void SwitchPoint()
    {
        // Stairs sets TurnRight together with the matching point, so a later call here keeps the
        // same side.
        if (TurnRight)
        {
            targetPoint = pointB;
        }
        else
        {
            targetPoint = pointA;
        }
    }

    public void FlipDirection()
    {
        // Faces 0 degrees only when the target lies strictly to the right; equal or smaller target
        // x gives the 180-degree turn about y.
        if (transform.position.x < targetPoint.position.x)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }
    }

    public void OnTriggerStay(Collider collision)
    {
        // OnTriggerStay repeats every physics step, so this Contains check keeps each transform
        // listed once and plays the sound and alarm only when the player is newly added.
        if (!attackList.Contains(collision.transform))
        {
            if (!collision.transform.CompareTag("Ground"))
            {
                if (collision.CompareTag("SmartDevices"))
                {
                    // A disconnected device is skipped now but still reaches this check on later
                    // steps, so it gets listed once it connects.
                    if (!collision.GetComponent<SmartDevices>().IsConnected) return;
                    attackList.Add(collision.transform);
                }

                if (collision.CompareTag("Player"))
                {
                    // Uses whichever Screen FindObjectOfType returns; while it reports IsEnter the
                    // player is not listed.
                    if (FindObjectOfType<Screen>().IsEnter) return;
                    attackList.Add(collision.transform);
                    SurpriseSound.Play();
                    StartCoroutine(OnAlarm1());
                }

                if (collision.CompareTag("Diamonds"))
                {
                    attackList.Add(collision.transform);
                }
            }
        }
    }


    public void CatchCat()
    {
        // Only x distance counts: with attackRange 2, enemy at x 5 and target at 6.5 gives 1.5 <
        // 2, so Catch fires and Distance is set to 1.5.
        if (math.abs(transform.position.x - targetPoint.position.x) < attackRange)
        {
            anim.SetTrigger("Catch");
            anim.SetFloat("Distance", math.abs(targetPoint.position.x - gameObject.transform.position.x));
        }
    }

    public void TurnOff()
    {
        if (math.abs(transform.position.x - targetPoint.position.x) < skillRange)
        {
            // Zeroing speed halts MoveToTargrt while the device is handled; speed goes back to 10
            // only once the animation finishes.
            speed = 0;
            // The Turnoff trigger fires only while the device is still connected, and Used mirrors
            // its HasUsed flag.
            if (targetPoint.GetComponent<SmartDevices>().IsConnected)
            {
                anim.SetTrigger("Turnoff");

                anim.SetBool("Used", targetPoint.GetComponent<SmartDevices>().HasUsed);
            }

            // Reads animator layer 1; once the "guan ji" state is at least 90% through, the device
            // is switched off, HasUsed is cleared and the target leaves attackList.
            var stateInfo = anim.GetCurrentAnimatorStateInfo(1);
            if (stateInfo.normalizedTime >= 0.9f && stateInfo.IsName("guan ji"))
            {
                Debug.Log("1");
                targetPoint.transform.GetComponent<SmartDevices>().TurnOff();
                speed = 10;
                targetPoint.GetComponent<SmartDevices>().HasUsed = false;
                anim.SetBool("Used", targetPoint.GetComponent<SmartDevices>().HasUsed);
                attackList.Remove(targetPoint.transform);
                // Takes the next entry if there is one; with none, AttackState returns to patrol.
                if (attackList.Count > 0) targetPoint = attackList[0];
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider collision)
    {
        // Removes whatever leaves; removing a transform that was never listed changes nothing.
        attackList.Remove(collision.transform);
    }

    IEnumerator OnAlarm1()
    {
        // Shows the exclamation sign for half a second.
        ExclamationSign.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ExclamationSign.SetActive(false);
    }

    IEnumerator OnAlarm2()
    {
        // Same half-second show-and-hide as OnAlarm1, for QuestionSign.
        QuestionSign.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        QuestionSign.SetActive(false);
    }
}
