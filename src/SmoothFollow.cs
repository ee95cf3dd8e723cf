using UnityEngine;


public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	Transform target;
	GameObject camera1;
	GameObject camera2;

	
	public Ball ball;

	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public bool shouldTrack;

	CoreGame core;
	Animator anim;

	void Start(){
		anim = GetComponent <Animator> ();
		core = Camera.main.GetComponent<CoreGame> ();
		
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		// Falls back to the ball itself until someone has held it, since lastBallOwner stays null
		// until then.
		if (Ball.share.lastBallOwner) {
			target = Ball.share.lastBallOwner.transform;
		} else {
			target = ball.transform;
		}


		// The CoreGame on the main camera is needed; without one the camera never moves.
		if (core) {
				if (core.GetState () == CoreGame.InGameState.PLAYING) {
					
				// Repositions only when the target is more than distance+1 away, so the camera
				// holds still inside that margin.
				if (Vector3.Distance (this.transform.position, target.transform.position) > distance + 1) {
					float wantedRotationAngle = target.eulerAngles.y;
					float wantedHeight = target.position.y + height;
					
					float currentRotationAngle = transform.eulerAngles.y;
					float currentHeight = transform.position.y;
					
					// Damp the rotation around the y-axis
					currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
					
					currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
					
					// Convert the angle into a rotation
					Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

						// Sits distance behind the target along the damped yaw; with distance 10
						// and yaw 0 that is target minus (0, 0, 10).
						transform.position = target.position;
						transform.position -= currentRotation * Vector3.forward * distance;
					
					// Set the height of the camera
					transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

					transform.LookAt (target, Vector3.up);
					}

				}
		}

	}
	void Update(){
	}
}
