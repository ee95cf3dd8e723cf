/*
 * While the animator's own character holds the ball, the ball's running flag is cleared once the
 * idle clip is between 20% and 90% through it.
 */
using UnityEngine;

public class IdleSMB : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (stateInfo.normalizedTime > 0.2f && stateInfo.normalizedTime < 0.9f) {
			// Unity's Object bool conversion is false for a null or destroyed owner, so an unowned
			// ball is skipped.
			if (Ball.share.owner && Ball.share.owner == animator.gameObject) {
				Ball.share.isRunning = false;
			}
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}
}
