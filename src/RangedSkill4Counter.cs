/*
 * Counts entries into its animator state in the Skill4arrows integer, and resets it to 0 on exit
 * once the count reaches 4.
 */
using UnityEngine;

public class RangedSkill4Counter : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("Skill4arrows", animator.GetInteger("Skill4arrows") + 1);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(animator.GetInteger("Skill4arrows") == 4)
            animator.SetInteger("Skill4arrows", 0);
    }
}
