/*
 * Base for enemy states, which hold no fields and act through the Enemy passed to each method.
 */
using UnityEngine;

public abstract class EnemyBaseState
{
    public abstract void EnterState(Enemy enemy);
    public abstract void OnUpdate(Enemy enemy);


}
