/*
 * On leaving its animator state, turns root motion off and clears the Player's action flag so
 * horizontal input works again.
 */
using UnityEngine;

public class ResetRootMotion : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = false;
        GameObject.Find("Player").GetComponent<PlayerMovement>().SetAction(false);
    }
}
