/*
 * Debug keys, read each frame while the static testing flag is true. Releasing A hides both
 * goalkeepers found by tag in Start, and S shows them again. D sets the scorer's match time to
 * 2700, and F only writes a log line.
 */
using UnityEngine;

public class Testing : MonoBehaviour {

	public static bool testing = true;
	GameObject goalkeeper;
	GameObject opponentGoalkeeper;
	public CoreGame coreGame;

	void Start () {

		goalkeeper = GameObject.FindGameObjectWithTag ("GoalKeeper");
		opponentGoalkeeper = GameObject.FindGameObjectWithTag ("GoalKeeper_Opponent");

	}

	void Update() {
		if (testing) {


			if (Input.GetKeyUp (KeyCode.A)) {
				goalkeeper.SetActive (false);
				opponentGoalkeeper.SetActive (false);
			}

			if (Input.GetKeyUp (KeyCode.S)) {
				goalkeeper.SetActive (true);
				opponentGoalkeeper.SetActive (true);
			}

			if (Input.GetKeyUp (KeyCode.D)) {
				Debug.Log (" d press : ");
				coreGame.scorerTime.timeMatch = 2700;
			
			}

			if (Input.GetKeyUp (KeyCode.F)) {
				Debug.Log (" d press : ");
			
			}




		}
		
	
	}
	
	
}
