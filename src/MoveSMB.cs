/*
 * Marks the ball as running while the character that owns it is in the move animation state,
 * setting the flag on entry and clearing it on exit.
 */
using UnityEngine;

public class MoveSMB : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Only the ball's current owner changes the flag; a null or destroyed owner converts to
		// false.
		if (Ball.share.owner && Ball.share.owner == animator.gameObject) {
			Ball.share.isRunning = true;
		}
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (Ball.share.owner && Ball.share.owner == animator.gameObject) {
			Ball.share.isRunning = false;
		}
	}
}
