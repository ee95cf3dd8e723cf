/*
 * Sends a goalkeeper back to its starting position when a keeper or a loose ball leaves this
 * trigger volume. FixedUpdate refreshes the keeper's offset from initial_Position for
 * OnTriggerExit to read. A keeper in PASS_HAND state is sent back one second later through an
 * Invoke of gotoOrigin. Otherwise the state changes at once.
 */
using UnityEngine;

public class Area : MonoBehaviour {



	public GoalKeeper goalkeeper;

	Ball ball;

	CoreGame coreGame;


	Vector3 RelativeWaypointPosition;


	// Use this for initialization
	void Start () {

		coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
		ball = FindObjectOfType(typeof(Ball)) as Ball;



	}

	void FixedUpdate () {

		RelativeWaypointPosition = goalkeeper.transform.InverseTransformPoint(goalkeeper.initial_Position);




	}
	
	void OnTriggerExit (Collider coll) {

		if (coll.gameObject.tag == "GoalKeeper" || coll.gameObject.tag == "GoalKeeper_Opponent") {
			if (coreGame.CheckIfGKisFlying (goalkeeper) == false) {
				if (goalkeeper.GetState () == GoalKeeper.GoalKeeper_State.PASS_HAND) {
					this.Invoke ("gotoOrigin", 1);
			
				} else {
					// This sets the state on the keeper that left, which can differ from the
					// goalkeeper field.
					coll.gameObject.GetComponent<GoalKeeper> ().SetState (GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
				}
			}

		}

		// The ball case also needs the keeper more than one unit (in its local space) from its
		// start.
		if (coll.gameObject.tag == "Ball" && ball.owner != goalkeeper.gameObject && RelativeWaypointPosition.magnitude > 1.0f) {


			if(coreGame.GetState() == CoreGame.InGameState.PLAYING)
			{
				if (goalkeeper.GetState () == GoalKeeper.GoalKeeper_State.PASS_HAND) {
					this.Invoke ("gotoOrigin", 1);
				
				} else {
					goalkeeper.SetState (GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
				}
			}


		}
	}

	void gotoOrigin(){
		
		goalkeeper.SetState (GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);

	}

}
