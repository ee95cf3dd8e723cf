/*
 * Keeps the ball attached to the goalkeeper's hand during a throw animation state. On entry the
 * ball snaps to the hand bone. For the first half of the state it follows the hand each frame
 * until it is thrown. On exit the animator's "action" flag is cleared and the ball loses its
 * owner.
 */
using UnityEngine;

public class GkThrowSmb : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Enter places the ball without a null check on Ball.share, unlike OnStateUpdate and
		// OnStateExit.
		Ball.share.gameObject.transform.position = animator.GetComponent<GoalKeeper> ().hand_bone.position;
		Ball.share.gameObject.transform.rotation = animator.GetComponent<GoalKeeper> ().hand_bone.rotation;
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// normalizedTime runs from 0 to 1 over one loop, so the ball tracks the hand only for the
		// first half of the clip and stops once hasThrown is set.
		if (stateInfo.normalizedTime < 0.5f && Ball.share != null && !Ball.share.hasThrown) {
			Ball.share.gameObject.transform.position = animator.GetComponent<GoalKeeper> ().hand_bone.position;
			Ball.share.gameObject.transform.rotation = animator.GetComponent<GoalKeeper> ().hand_bone.rotation;
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool ("action",false);
		if (Ball.share != null) {
			Ball.share.owner = null;
		}
	}
}
