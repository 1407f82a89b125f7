using UnityEngine;

using static Unity.Mathematics.math;
using UnityEngine.SceneManagement;
public class SetNormalizedTime : StateMachineBehaviour
{
    /// <summary>
    /// The Animator must have a float parameter with exactly this name.
    /// </summary>
    string targetParameter = "Normalized Time"; // 目标参数的名称，用于设置动画机的Float type的参数
                                                //让这个名称跟Animator->Parameters下的变量名称一致就行

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 在状态开始时将目标参数设置为0
        animator.SetFloat(targetParameter, 0);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 在状态更新时，将目标参数设置为正在播放的动画片段的标准化时间
        animator.SetFloat(targetParameter, stateInfo.normalizedTime);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 在状态结束时将目标参数设置为0
        animator.SetFloat(targetParameter, 0);
    }
}
