/*
 * Drives a scripted football camera. Every LateUpdate it reads the match state from a CoreGame
 * component on the same object and the ball's owner, then moves and aims the camera: it eases
 * toward the ball carrier or the target during play, kick-offs and goal kicks, and snaps behind
 * the taker for corners and throw-ins. On a goal it frames the scorer, and in training mode it
 * only follows. The static camera state is advanced by changeCamera, which swaps the offset that
 * LateUpdate adds to the followed position, so the two share normalOffset and targetOffsetPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Camera_Script : MonoBehaviour
{

    public Ball sphere;
    public Transform target;
    /// <summary>
    /// Reassigned at the top of every LateUpdate, either to a fixed power-shot offset or to
    /// normalOffset, so a value set from the inspector or elsewhere only lasts until the next
    /// frame.
    /// </summary>
    public Vector3 targetOffsetPos;
    public Vector3 breakTimeOffset;
    public Vector3 gameOverOffset;
    /// <summary>
    /// Holds the offset for the current view preset; changeCamera replaces it, and LateUpdate
    /// copies it into targetOffsetPos whenever no power shot is playing.
    /// </summary>
    public Vector3 normalOffset;



    private Vector3 oldTargetOffset;
    /// <summary>
    /// Scratch copy of the camera position read just before each eased move, used as the start
    /// point of the per-axis Lerp.
    /// </summary>
    private Vector3 oldPos;

    /// <summary>
    /// distance, height and the two damping factors are read only by SmoothFollow.
    /// </summary>
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 30.0f;

    private Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3f;


    /// <summary>
    /// The two flags pair up so SmoothFollow turns the target 180 degrees once per change of
    /// possession between the two team tags, not on every frame.
    /// </summary>
    private bool shouldChangeRotationtoZero = true;

    private bool shouldChangeRotationto180 = true;

    Transform goalkeeperLook;
    float threshTime;



    public GameObject PlayerScored;
    CoreGame coregame;
    GameObject crowd;
    GameObject effects;
    public enum Camera_State
    {
        NORMAL,
        BACK_VIEW,
        FAR,
        NEAR,
        VERTICAL,
        TOP

    }
    /// <summary>
    /// Static, so every Camera_Script shares one view state; it starts as NORMAL, the first enum
    /// value.
    /// </summary>
    public static Camera_State state;
    public static Camera_State prev_state;
    public Ball ball;
    /// <summary>
    /// Overwrites the inspector values of the three offsets, so editing them in the inspector has
    /// no effect once the scene starts.
    /// </summary>
    void Start()
    {
        breakTimeOffset = new Vector3(35, 14, 0);
        gameOverOffset = new Vector3(18, 3.12f, 0);
        normalOffset = new Vector3(15, 3, 0);
        crowd = GameObject.FindGameObjectWithTag("Crowd");
        oldTargetOffset = targetOffsetPos;
        // CoreGame must sit on the same GameObject as this script; if it does not, coregame is
        // null and every LateUpdate call to GetState throws.
        coregame = GetComponent<CoreGame>();
    }

    /// <summary>
    /// Runs in LateUpdate so it reads player and ball positions after they have moved in Update
    /// this frame.
    /// </summary>
    void LateUpdate()
    {
        // While a PlayerTeam1 ball owner plays the PowerShoot animation, the offset shrinks to
        // (10,4,0), pulling the camera closer than the normal (15,3,0).
        if (ball.owner != null && ball.owner.tag == "PlayerTeam1" && ball.owner.GetComponent<Animation>() != null && ball.owner.GetComponent<Animation>().IsPlaying("PowerShoot"))
        {
            targetOffsetPos = new Vector3(10, 4, 0);
        }
        else
        {
            targetOffsetPos = normalOffset;
        }

        // Outside training, the state blocks below are separate if statements, so in PLAYING both
        // the follow code and enableCrowd run in the same frame.
        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            if (state == Camera_State.BACK_VIEW)
            {
                if (coregame.GetState() == CoreGame.InGameState.PLAYING)
                {
                    Vector3 NewCameraPosition;
                    if (ball.owner != null)
                    {
                        GameObject owner = ball.owner;
                        // Unity's bool conversion is false for a destroyed object, so this guards
                        // a carrier destroyed since the null check.
                        if (owner)
                        {

                            // Sits 15 units behind and 7 above the carrier, closing 75% of the gap
                            // each frame, but aims at target rather than the carrier.
                            Vector3 cameraPosition = ball.owner.transform.position - ball.owner.transform.forward * 15 + ball.owner.transform.up * 7;
                            transform.position = Vector3.Lerp(transform.position, cameraPosition, 0.75f);
                            transform.LookAt(target);
                        }

                    }
                    else
                    {
                        oldPos = transform.position;
                        // Adds 4 to the height on top of the offset: with target at (0,0,0) and
                        // offset (15,3,0), the goal point is (15,7,0).
                        NewCameraPosition = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y + 4, target.position.z + targetOffsetPos.z);
                        // The 0.07 fraction is applied per frame, not per second: from x=0 toward
                        // x=15 the camera moves to 1.05, and each frame leaves 93% of the
                        // remaining gap.
                        float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.07f);
                        float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.07f);
                        float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.07f);
                        transform.position = new Vector3(Lx, Ly, Lz);
                        transform.LookAt(target);
                    }
                }
                else if (coregame.GetState() == CoreGame.InGameState.GOAL_KICK_RUNNING ||
                         coregame.GetState() == CoreGame.InGameState.GOAL_KICK_KICKING ||
                         coregame.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF ||
                         coregame.GetState() == CoreGame.InGameState.KICK_OFF)
                {
                    Vector3 NewCameraPosition;
                    if (sphere.owner != null)
                    {
                        oldPos = transform.position;
                        NewCameraPosition = new Vector3(sphere.owner.transform.position.x + targetOffsetPos.x, sphere.owner.transform.position.y + targetOffsetPos.y + 4, sphere.owner.transform.position.z + targetOffsetPos.z);
                        // With an owner present the fraction is ten times larger at 0.7, so the
                        // camera nearly snaps to the carrier, keeping 30% of the gap per frame.
                        float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.7f);
                        float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.7f);
                        float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.7f);
                        transform.position = new Vector3(Lx, Ly, Lz);
                        transform.LookAt(sphere.owner.transform);
                    }
                    else
                    {
                        oldPos = transform.position;
                        NewCameraPosition = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y + 4, target.position.z + targetOffsetPos.z);
                        float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.07f);
                        float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.07f);
                        float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.07f);
                        transform.position = new Vector3(Lx, Ly, Lz);
                        transform.LookAt(target);
                    }
                }
            }
            else if (state != Camera_State.BACK_VIEW)
            {
                // Every view other than BACK_VIEW shares this one follow routine; the preset only
                // changes the offset it adds.
                if (coregame.GetState() == CoreGame.InGameState.PLAYING || coregame.GetState() == CoreGame.InGameState.GOAL_KICK_RUNNING ||
                        coregame.GetState() == CoreGame.InGameState.GOAL_KICK_KICKING ||
                         coregame.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF ||
                         coregame.GetState() == CoreGame.InGameState.KICK_OFF)
                {
                    Vector3 NewCameraPosition;
                    if (sphere.owner != null)
                    {
                        oldPos = transform.position;
                        NewCameraPosition = new Vector3(sphere.owner.transform.position.x + targetOffsetPos.x, sphere.owner.transform.position.y + targetOffsetPos.y + 4, sphere.owner.transform.position.z + targetOffsetPos.z);
                        float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.7f);
                        float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.7f);
                        float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.7f);
                        transform.position = new Vector3(Lx, Ly, Lz);
                        transform.LookAt(sphere.owner.transform);
                    }
                    else
                    {
                        oldPos = transform.position;
                        NewCameraPosition = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y + 4, target.position.z + targetOffsetPos.z);
                        float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.07f);
                        float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.07f);
                        float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.07f);
                        transform.position = new Vector3(Lx, Ly, Lz);
                        transform.LookAt(target);
                    }
                }
            }

            // In BREAK_TIME the camera eases toward target plus the offset with no extra 4-unit
            // lift.
            if (coregame.GetState() == CoreGame.InGameState.BREAK_TIME)
            {
                oldPos = transform.position;
                Vector3 NewCameraPosition = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
                float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.07f);
                float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.07f);
                float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.07f);
                transform.position = new Vector3(Lx, Ly, Lz);
                transform.LookAt(target);
            }
            if (coregame.GetState() == CoreGame.InGameState.CORNER_CHASING || coregame.GetState() == CoreGame.InGameState.CORNER_DOING)
            {

                GameObject owner = coregame.candidateToThrowIn;
                if (owner)
                {

                    // Corner framing is set directly with no easing: 6.5 units behind the player
                    // in candidateToThrowIn and 2.3 up.
                    Vector3 cameraPosition = owner.transform.position - owner.transform.forward * 6.5f + owner.transform.up * 2.3f;
                    transform.position = cameraPosition;
                    transform.LookAt(target);
                }
            }
            if (coregame.GetState() == CoreGame.InGameState.THROW_IN_CHASING ||
                        coregame.GetState() == CoreGame.InGameState.THROW_IN_DOING)
            {

                GameObject owner = coregame.candidateToThrowIn;
                if (owner)
                {

                    // Throw-ins use the same direct placement, but 10 behind and 3 up.
                    Vector3 cameraPosition = owner.transform.position - owner.transform.forward * 10 + owner.transform.up * 3;
                    transform.position = cameraPosition;
                    transform.LookAt(target);
                }
            }
            // The goal branch repositions the camera on every frame the state stays GOAL.
            // FindGameObjectWithTag returns null when no object has the tag, and reading its
            // transform then throws.
            if (coregame.GetState() == CoreGame.InGameState.GOAL)
            {
                if (coregame.scoredbyvisiting)
                {
                    PlayerScored = GameObject.FindGameObjectWithTag("OponentTeam");
                }
                else
                {
                    PlayerScored = GameObject.FindGameObjectWithTag("PlayerTeam1");
                }
                // A home goal with the last input from PlayerTeam1 frames the last toucher from 6
                // units toward negative world z and 2.5 up.
                if (ball.lastInputPlayer.tag == "PlayerTeam1" && !coregame.isHalfTime && coregame.scoredbylocal)
                {
                    PlayerScored = coregame.lastTouched;
                    transform.position = new Vector3(PlayerScored.transform.position.x, PlayerScored.transform.position.y + 2.5f, PlayerScored.transform.position.z - 6);
                    transform.LookAt(PlayerScored.transform.position);
                    hideAllPlayers();
                }
                else if (ball.lastInputPlayer.tag == "PlayerTeam1" && coregame.isHalfTime && coregame.scoredbylocal)
                {
                    PlayerScored = coregame.lastTouched;
                    // Same framing with the z offset flipped to +6 when isHalfTime is true.
                    transform.position = new Vector3(PlayerScored.transform.position.x, PlayerScored.transform.position.y + 2.5f, PlayerScored.transform.position.z + 6);
                    transform.LookAt(PlayerScored.transform.position);
                    hideAllPlayers();
                }
                else if (ball.lastBallOwner.tag != "PlayerTeam1" && !coregame.isHalfTime && coregame.scoredbylocal)
                {
                    // When the last owner was not PlayerTeam1, the first object found with that
                    // tag is framed instead of the toucher.
                    PlayerScored = GameObject.FindGameObjectWithTag("PlayerTeam1");
                    transform.position = new Vector3(PlayerScored.transform.position.x, PlayerScored.transform.position.y + 2.5f, PlayerScored.transform.position.z - 6);
                    transform.LookAt(PlayerScored.transform.position);
                    hideAllPlayers();
                }



                else
                {
                    if (coregame.scoredbyvisiting)
                    {
                        PlayerScored = GameObject.FindGameObjectWithTag("OponentTeam");
                    }
                    else
                    {
                        PlayerScored = GameObject.FindGameObjectWithTag("PlayerTeam1");
                    }
                    // In every other case the camera stands 5.5 units in front of the chosen
                    // player and 2.8 up, looking back at them.
                    transform.position = PlayerScored.transform.position + PlayerScored.transform.forward * 5.5f + PlayerScored.transform.up * 2.8f;
                    transform.LookAt(PlayerScored.transform.position);
                }

                // Cleared on each GOAL frame, so no player keeps possession while this state
                // lasts.
                ball.owner = null;
            }
            if (coregame.GetState() == CoreGame.InGameState.PLAYING)
            {
                // Called every PLAYING frame; crowd is looked up once in Start, so a scene with no
                // Crowd-tagged object throws here.
                enableCrowd();
            }

            if (coregame.GetState() == CoreGame.InGameState.START_TIME)
            {
                // Runs on every frame while START_TIME lasts, and each call starts another
                // WaitAndPrint coroutine.
                PrepareToKickOffCameraPosition();
            }


        }
        else
        {
            Vector3 NewCameraPosition;
            if (sphere.owner != null)
            {
                oldPos = transform.position;
                // The training follow uses the raw offset with no 4-unit lift, unlike the match
                // follow.
                NewCameraPosition = new Vector3(sphere.owner.transform.position.x + targetOffsetPos.x, sphere.owner.transform.position.y + targetOffsetPos.y, sphere.owner.transform.position.z + targetOffsetPos.z);
                float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.7f);
                float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.7f);
                float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.7f);
                transform.position = new Vector3(Lx, Ly, Lz);
                transform.LookAt(sphere.owner.transform);
            }
            else
            {
                oldPos = transform.position;
                NewCameraPosition = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
                float Lx = Mathf.Lerp(oldPos.x, NewCameraPosition.x, 0.07f);
                float Ly = Mathf.Lerp(oldPos.y, NewCameraPosition.y, 0.07f);
                float Lz = Mathf.Lerp(oldPos.z, NewCameraPosition.z, 0.07f);
                transform.position = new Vector3(Lx, Ly, Lz);
                transform.LookAt(target);
            }
        }

    }

    void hideAllPlayers()
    {

    }

    void OnOffCamera()
    {

    }



    /// <summary>
    /// Classic chase camera: eases yaw toward the target's yaw and height toward target height plus
    /// height, then places the camera distance units behind along that yaw.
    /// </summary>
    void SmoothFollow()
    {
        if (ball.owner != null && ball.owner.gameObject.tag.Equals("PlayerTeam1") && shouldChangeRotationtoZero)
        {
            shouldChangeRotationtoZero = false;
            shouldChangeRotationto180 = true;
            // Turning the target itself flips the wanted yaw, so the camera swings to the other
            // side of the pitch over the next frames.
            target.transform.Rotate(0, 180, 0);
            Debug.Log(" called 1 " + ball.owner.gameObject.tag);
        }

        if (ball.owner != null && ball.owner.gameObject.tag.Equals("OponentTeam") && shouldChangeRotationto180)
        {
            shouldChangeRotationto180 = false;
            shouldChangeRotationtoZero = true;
            target.transform.Rotate(0, 180, 0);
            Debug.Log(" caleed 2   " + ball.owner.gameObject.tag);
        }
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // LerpAngle clamps t to 0..1 and takes the short way around 360. At 60 fps, t is 30 times
        // 0.0167, about 0.5, so half the angle gap closes per frame; any frame slower than 1/30 s
        // jumps straight to the wanted angle.
        currentRotationAngle = Mathf.LerpAngle
               (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        currentHeight = Mathf.Lerp
            (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        // At yaw 0, rotating Vector3.forward leaves (0,0,1), so with distance 10 the camera lands
        // 10 units toward negative z from the target.
        transform.position -= currentRotation * Vector3.forward * distance;
        // Height is replaced afterward so the damped height wins over the target's own height.
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target, Vector3.up);
    }

    void PrepareToKickOffCameraPosition()
    {
        GameObject player = GameObject.FindGameObjectWithTag("PlayerTeam1");
        if (player != null)
        {
            transform.LookAt(player.transform, Vector3.up);
        }
        // Starting by name lets Unity pass the single float argument; the coroutine only logs
        // after 2.2 seconds.
        StartCoroutine("WaitAndPrint", 2.2f);

    }

    IEnumerator WaitAndPrint(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Debug.Log(" calling intial positions funciton.  ");

    }

    public void disableCrowd()
    {
        // Public so other scripts can hide the crowd; LateUpdate turns it back on during any
        // PLAYING frame.
        crowd.SetActive(false);
    }

    void enableCrowd()
    {
        crowd.SetActive(true);
    }

    /// <summary>
    /// Cycles the view NORMAL to FAR to NEAR and back to NORMAL, and sends BACK_VIEW to NEAR,
    /// recording the old state in prev_state first. VERTICAL and TOP match no branch and are left
    /// unchanged.
    /// </summary>
    public void changeCamera()
    {
        prev_state = state;
        if (state == Camera_State.NEAR)
        {
            normalOffset = new Vector3(15, 3, 0);
            targetOffsetPos = normalOffset;
            state = Camera_State.NORMAL;
        }

        else if (state == Camera_State.NORMAL)
        {
            normalOffset = new Vector3(17, 3, 0);
            targetOffsetPos = normalOffset;
            state = Camera_State.FAR;
        }

        else if (state == Camera_State.FAR)
        {
            // NEAR drops the offset 1 unit below the followed point; with the 4-unit lift in the
            // match follow the camera ends 3 above it.
            normalOffset = new Vector3(10, -1, 0);
            targetOffsetPos = normalOffset;
            state = Camera_State.NEAR;
        }

        else if (state == Camera_State.BACK_VIEW)
        {
            normalOffset = new Vector3(15, 2, 0);
            targetOffsetPos = normalOffset;
            state = Camera_State.NEAR;
        }
    }


}
