/*
 * Owns the match ball. Each frame it reads stick and button input, tracks who holds the ball and
 * picks which player the user controls. Each physics step it keeps a held ball in front of its
 * owner or pulls a passed ball toward passingDest. Awake publishes the instance through share and
 * finds either CoreGame or CoreTraining by game mode. Later code then branches on that same mode
 * to pick which one to use.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the camera reads lastBallOwner through it, and a second Ball would overwrite
	/// it.
	/// </summary>
	public static Ball share;
	public bool isRunning;
	public GameObject owner;

	public GameObject trainingPlayer;


    [HideInInspector]
    public Rigidbody BallRigidbody;

    public GameObject playerPressing { get; set; }
    public GameObject inputPlayer;
    public GameObject controlPlayer;


    /// <summary>
    /// Seconds spent above height 1; after more than 1.22 s the ball is shifted one unit along both
    /// x and z and the count restarts.
    /// </summary>
    float timeInAir;

	public bool hasShoot;
	public bool hasThrown;

    public GameObject lastInputPlayer;
	public GameObject lastBallOwner;

    public Transform shadowBall;
	public Transform blobPlayerSelected;


	/// <summary>
	/// Accumulated by ActivateNearestPlayer; the controlled player may change only once this passes
	/// 0.5, and then it resets to zero.
	/// </summary>
	public float timeToSelectAgain;

	public GameObject lastCandidatePlayer;


 
    [HideInInspector]
    public float fHorizontal;
   
    [HideInInspector]
	public float fVertical;
   
    [HideInInspector]
    public bool bPassButton;
   
    [HideInInspector]
    public bool bShootButton;

    [HideInInspector]
    public bool pressiPhoneShootButton;

    [HideInInspector]
    public bool pressiPhonePassButton;


    [HideInInspector]
    public bool pressiPhoneShootButtonEnded;



	public Joystick_Script joystick;

	public CoreGame coreGame;

	public CoreTraining coreTraining;

     
	/// <summary>
	/// Grows by Time.deltaTime on each frame the shoot input is down and drops to 0 on the first
	/// frame it is up.
	/// </summary>
	public float timeShootButtonPressed;

	public bool isPassing;
	public Transform passingDest;

	[HideInInspector]
	public bool isGoalKeeperHoldingBall = false;

	void Awake(){

		if(GameModeManager.mode != GameModeManager.GameMode.TRAINING){
			coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
		}
		else{
			coreTraining = FindObjectOfType(typeof(CoreTraining)) as CoreTraining;
			
		}
		isPassing = false;
		shadowBall = GameObject.FindGameObjectWithTag ("ShadowBall").transform;

		Ball.share  = this;
	}
	
	// Use this for initialization
	void Start () {
		owner = null;
        bShootButton = false;
        
        
		BallRigidbody = GetComponent<Rigidbody>();
		 
		 if (GameObject.FindGameObjectWithTag ("joystick")) {
			joystick = GameObject.FindGameObjectWithTag ("joystick").GetComponent<Joystick_Script> ();
		}

		blobPlayerSelected = GameObject.FindGameObjectWithTag ("PlayerSelected").transform;


	}


	void LateUpdate(){

		// Runs after Update movement, so the shadow sits under the ball's final position for the
		// frame, flattened to height 0.1.
		shadowBall.position = new Vector3(transform.position.x,0.1f,transform.position.z);
	
	}
	
	// Update is called once per frame
	void Update () {


		if (transform.position.y > 1) { 
			if (timeInAir > 1.22f) {
				transform.position = new Vector3(transform.position.x+1, transform.position.y, transform.position.z+1);
				timeInAir = 0;
			} else {
				timeInAir += Time.deltaTime;
			}
		} else {
			// Heights from 0.09 to 0.122 change nothing; anything below 0.09 is lifted back to
			// 0.09.
			if (transform.position.y > (0.122f) && transform.position.y < 1) {
				timeInAir = 0;

				} else if (transform.position.y < (0.09f)) {
					transform.position = new Vector3 (transform.position.x, 0.09f, transform.position.z);
				}
		}


		if (PlayerTrainingManager.instance != null){
		if (PlayerTrainingManager.state == PlayerTrainingManager.TrainingStates.FINISHED && owner!=null )PlayerTrainingManager.instance.collectedBall ();}

		// lastBallOwner keeps the most recent non-null owner, so it survives the owner being
		// cleared just below.
		if(owner!=null)lastBallOwner = owner;


		if (owner != null) {
			if (owner.activeInHierarchy == false) {
				owner = null;
			}
		}



		fVertical = CFInput.GetAxis ("Vertical");
		fHorizontal = CFInput.GetAxis ("Horizontal");
		
        bPassButton = Input.GetKey(KeyCode.Z)|| pressiPhonePassButton;


		bShootButton = Input.GetKey (KeyCode.X) || pressiPhoneShootButton;


			if(Input.GetKeyUp(KeyCode.X) ||  Input.GetButtonUp("Fire2"))
				if(playerPressing == owner){
				}
				
			
			// playerPressing records who held the ball while shoot was pressed; releasing the
			// button does not clear it.
			if(bShootButton)
			{
				
				
				if(owner)
					playerPressing = owner;
				
                timeShootButtonPressed += Time.deltaTime;
			}
			else
			{
                timeShootButtonPressed = 0;
			}
			
		if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
			// Selection runs only while the match is playing and power mode is off; otherwise the
			// selection blob is hidden.
			if (coreGame.GetState () == CoreGame.InGameState.PLAYING && !ControllerScript.powerEnabled) { // avtivate first Player if none selected
			
				blobPlayerSelected.gameObject.SetActive(true);
				ActivateNearestPlayer ();
				// With no owner or a PlayerTeam1 owner, an opponent is also sent to press the
				// ball.
				if (!owner || owner.tag == "PlayerTeam1") {
					ActivateNearestOponent ();
				}	
			} else {
				blobPlayerSelected.gameObject.SetActive(false);
			}
		} else if(GameModeManager.mode == GameModeManager.GameMode.TRAINING){

			if (coreTraining.GetState () == CoreTraining.InGameState.PLAYING) { 
				blobPlayerSelected.gameObject.SetActive(true);
				ActivateNearestPlayer ();
				if (!owner || owner.tag == "PlayerTeam1") {
					ActivateNearestPlayer ();
				}	

			}
		}
			
		
		// Releasing Q forces the pass flag for this one frame, after the Z and on-screen sampling
		// above.
		if (Input.GetKeyUp (KeyCode.Q)) {
			bPassButton = true;
		}

	}
	void FixedUpdate () {

		// Keepers and tackling owners skip this block, and any other owner must have a Player
		// component. The spin rolls the ball about the owner's right axis in proportion to its
		// acceleration.
		if(owner && !owner.GetComponent<GoalKeeper>() && owner.GetComponent<Player>().GetState()!= Player.Player_State.TACKLE ) { // balon de los players y sale en dirección a la ball punta
			if(owner.tag == "PlayerTeam1"){
				if(fVertical != 0 || fHorizontal != 0 || ControllerScript.powerEnabled)
				{
					transform.Rotate(owner.transform.right* (20.0f * owner.GetComponent<Player>().currentAcceleration), Space.World);
				}
				else
				{
					BallRigidbody.angularVelocity = Vector3.zero;
				}
			}else if(owner.tag =="OponentTeam" && owner.GetComponent<Player>().currentAcceleration >.1f){
				transform.Rotate(owner.transform.right* (20.0f * owner.GetComponent<Player>().currentAcceleration), Space.World);
			}else{
				BallRigidbody.angularVelocity = Vector3.zero;
			}

			//if just passed ball to goalkeeper or from goalkeeper, wait till moment of connection

			bool ballAtNode = false;
			// During the first 40% of the action-4 animation the ball is snapped to the owner's
			// nodeBall, and the follow below is skipped.
			if(owner!= null && owner.tag.Equals("PlayerTeam1") && owner.GetComponent<Animator>().GetBool("action") && owner.GetComponent<Animator>().GetFloat("action")== 4){	
				if(owner.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <.4f )
				{
					transform.position = owner.GetComponent<Player>().nodeBall.position;
				
					ballAtNode = true;
				}
			}

			if(!ballAtNode){
			if(owner!= null && owner.tag.Equals("PlayerTeam1") && ControllerScript.sprintEnabled){
				// Each step covers 20% of the gap to a point ahead of the owner: 2 units when
				// sprinting, 4 with power, 1.3 when running at BlendVal 1, else 0.6. For a 2-unit
				// gap the ball moves 0.4, then 0.32.
				transform.position = Vector3.Lerp(transform.position,(owner.transform.position + owner.transform.forward * 2), 0.2f); // cuando lo sprinta
			}else if(owner!= null && owner.tag.Equals("PlayerTeam1") && ControllerScript.powerEnabled){
				blobPlayerSelected.gameObject.SetActive(false);
				transform.position = Vector3.Lerp(transform.position,(owner.transform.position + owner.transform.forward * 4), 0.2f);
			}else if(owner.GetComponent<Animator>().GetBool("moving") && owner.GetComponent<Animator>().GetFloat("BlendVal")== 1){

				transform.position = Vector3.Lerp(transform.position,(owner.transform.position + owner.transform.forward * 1.3f), 0.2f);
			}
			else
			{
                
				transform.position = Vector3.Lerp(transform.position,(owner.transform.position + owner.transform.forward * .6f), 0.2f);
			}
			}

			// The owner's capsule is kept at a quarter of its original height while it holds the
			// ball.
			owner.GetComponent<CapsuleCollider>().height = owner.GetComponent<Player>().originalCapsuleHeight/4;
		}

		if(isPassing){
			// The pull is 2.5 times the gap, so a destination 4 units away gives a force of 10
			// toward it.
			Vector3 desiredPos = passingDest.position - transform.position;
			float magDesiredPos = desiredPos.magnitude;
			BallRigidbody.AddForce(desiredPos.normalized * (magDesiredPos) * 2.5f);
		}
  	}
	
	/// <summary>
	/// Each opponent that is active, selectable, not the owner and not tackling or waiting for a
	/// pass is set to MOVE_AUTOMATIC. The closest one then gets STOLE_BALL. Distance is taken in
	/// the ball's local space, and nobody 100000 or more away is picked.
	/// </summary>
	void ActivateNearestOponent(){
		float distanceToNearestPlayer = 100000;
		GameObject nearestPlayer = null;
		foreach (GameObject player in coreGame.opponents) {
			Player ply = player.GetComponent<Player> ();
			if(!ply.temporallyUnselectable && ply.GetState()!= Player.Player_State.TACKLE && ply.GetState()!= Player.Player_State.WAITING_FOR_PASS && player.activeInHierarchy && player != owner){
				player.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
				Vector3 relativePosition = transform.InverseTransformPoint(player.transform.position);
				float distance = relativePosition.magnitude;
				if(distance<distanceToNearestPlayer)
				{
					distanceToNearestPlayer = distance;
					nearestPlayer = player;
				}
			}
		}
		if(nearestPlayer)
			nearestPlayer.GetComponent<Player>().SetState(Player.Player_State.STOLE_BALL);
	}
	
	/// <summary>
	/// Finds the closest selectable player (in matches, only active ones). After the half-second
	/// wait it makes that player inputPlayer, moves the selection blob under it and may set it to
	/// CONTROLLING.
	/// </summary>
	void ActivateNearestPlayer()
	{
        lastInputPlayer = inputPlayer;
		float distanceToNearestPlayer = 100000;
		GameObject nearestPlayer = null;
		if(GameModeManager.mode != GameModeManager.GameMode.TRAINING)
		foreach (GameObject player in coreGame.players) {

			Player ply = player.GetComponent<Player>();


            if (player.activeInHierarchy && !ply.temporallyUnselectable)
			{
				Vector3 relativePosition = transform.InverseTransformPoint(player.transform.position);
				float distance = relativePosition.magnitude;
				if(distance<distanceToNearestPlayer)
				{
					distanceToNearestPlayer = distance;
					nearestPlayer = player;
				}
			}
		}
		else
			foreach (GameObject player in coreTraining.players) {
				Player ply = player.GetComponent<Player>();
				if (!ply.temporallyUnselectable)
				{
					Vector3 relativePosition = transform.InverseTransformPoint(player.transform.position);
					float distance = relativePosition.magnitude;
					if(distance<distanceToNearestPlayer)
					{
						distanceToNearestPlayer = distance;
						nearestPlayer = player;
					}
				}
			}



		timeToSelectAgain += Time.deltaTime;
		// Inside the half-second window the previous candidate is reused, so the blob does not
		// flick between nearly equidistant players.
		if (timeToSelectAgain > 0.5f){ // avoid inmediate change of player
			inputPlayer = nearestPlayer;
			timeToSelectAgain=0;
		}else{
			nearestPlayer =  lastCandidatePlayer;
		}
		lastCandidatePlayer = nearestPlayer;


		// Only a PlayerTeam1 input player is driven. It becomes CONTROLLING unless it is passing,
		// shooting, picking up, changing direction, tackling or waiting for a pass.
		if(inputPlayer != null && nearestPlayer && inputPlayer.tag == "PlayerTeam1")// selects a blue player
		{
			blobPlayerSelected.transform.position = new Vector3(nearestPlayer.transform.position.x,0.08f,nearestPlayer.transform.position.z);
			blobPlayerSelected.GetComponent<RotateSelector>().player = inputPlayer.GetComponent<Player>();

			if (inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.PASSING &&
				inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.SHOOTING &&
				inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.PICK_BALL &&
				inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.CHANGE_DIRECTION &&
				inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.TACKLE &&
				inputPlayer.GetComponent<Player> ().GetState() != Player.Player_State.WAITING_FOR_PASS)
				inputPlayer.GetComponent<Player>().SetState(Player.Player_State.CONTROLLING);

		}

	}

	/// <summary>
	/// Hitting scenery while owned pushes the ball 1.5 radii out along the first contact normal and
	/// stops replay recording.
	/// </summary>
	void OnCollisionEnter (Collision coll) {

		if (coll.gameObject.tag == "Scenary" && owner) {
			transform.position +=  (coll.contacts[0].normal) * GetComponent<SphereCollider>().radius*1.5f;
						ReplayManager.stopRecording ();
		}

		// Volume is relative speed over 30, so a 15-unit hit plays at 0.5; hits of speed 1 or less
		// make no sound.
		if(coll.relativeVelocity.magnitude > 1)
		{
			GetComponent<AudioSource>().volume = coll.relativeVelocity.magnitude/30;
			GetComponent<AudioSource>().Play();
		}
	}
}
