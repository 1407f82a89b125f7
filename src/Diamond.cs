/*
 * When an object tagged Enemy enters the trigger, sets GameOver to true on the Animator of that
 * object's first child.
 */
using DG.Tweening;
using UnityEngine;


public class Diamond : MonoBehaviour
{
    Animator anim;


    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Enemy"))
        {
            anim = other.transform.GetChild(0).GetComponent<Animator>();
            anim.SetBool("GameOver",true);
            Debug.Log("游戏结束");

        }
    }
}
