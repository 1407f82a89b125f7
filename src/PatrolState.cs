/*
 * Enemy state that calls MoveToTargrt each update unless "tou ting" is playing. It switches to the
 * attack state as soon as attackList has an entry.
 */
using DG.Tweening;

using UnityEngine;

public class PatrolState : EnemyBaseState
{
    public override void EnterState(Enemy enemy)
    {
        
        Debug.Log("巡逻状态");
        enemy.animState = 0;
        enemy.SwitchPoint();
        enemy.speed = 10;
    }
    public override void OnUpdate(Enemy enemy)
    {
        if (!enemy.anim.GetCurrentAnimatorStateInfo(0).IsName("tou ting"))
        {
            enemy.animState = 1;
            enemy.MoveToTargrt();
        }

        // Within attackRange on x, patrol is entered again; its EnterState is where SwitchPoint is
        // called.
        if (Mathf.Abs(enemy.transform.position.x - enemy.targetPoint.position.x) < enemy.attackRange)
        {
            enemy.TransitionToState(enemy.patrolState);
        }

        if (enemy.attackList.Count > 0)
        {
            enemy.TransitionToState(enemy.attackState);

        }


    }


   
   
}
