/*
 * Enemy state that retargets each update to the attackList entry nearest on x and calls
 * MoveToTargrt. It calls TurnOff when the target is a smart device with HasUsed set, calls
 * CatchCat when the target is the Player, and goes to patrol once the list is empty.
 */
using DG.Tweening;


using UnityEngine;

public class AttackState : EnemyBaseState
{
    public override void EnterState(Enemy enemy)
    {
        Debug.Log("巡逻状态");
        enemy.animState = 2;
        // Entry reads attackList[0], so the list must hold at least one entry when this state is
        // entered.
        enemy.targetPoint = enemy.attackList[0];
        enemy.speed = 10;
    }
    public override void OnUpdate(Enemy enemy)
    {
        if (enemy.attackList.Count == 0)
        {
            enemy.TransitionToState(enemy.patrolState);
        }

        if (enemy.attackList.Count > 1)
        {
            for (int i = 0; i < enemy.attackList.Count; i++)
            {
                // Keeps the closest x: with the enemy at 0, the current target at 5 and an entry
                // at -3, the entry at -3 becomes the target.
                if (Mathf.Abs(enemy.transform.position.x - enemy.attackList[i].position.x) < Mathf.Abs(enemy.transform.position.x- enemy.targetPoint.position.x))
                {
                    enemy.targetPoint = enemy.attackList[i];
                }
            }
           

        }

        if (enemy.attackList.Count == 1)
        {
            enemy.targetPoint = enemy.attackList[0];
        }



        enemy.MoveToTargrt();
                
        if (Mathf.Abs(enemy.transform.position.x - enemy.targetPoint.position.x) < 0.01f)
        {
            if(enemy.attackList.Count > 0)
            {
                enemy.TransitionToState(enemy.attackState);

            }
            else
                enemy.TransitionToState(enemy.patrolState);
        }

        if (enemy.targetPoint.CompareTag("SmartDevices") && enemy.targetPoint.GetComponent<SmartDevices>().HasUsed)
        {
            enemy.TurnOff();
        }


        if (enemy.targetPoint.CompareTag("Player"))
        {
            enemy.CatchCat();
        }
    }

 
}
