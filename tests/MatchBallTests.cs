/*
 * Builds match and training scenes and checks, frame by frame, how the ball picks the controlled
 * player, moves with a carrier and reacts to passes, height, buttons and collisions. MatchScene
 * supplies the scenes and the assertion helpers: Pitch sets the game state before the scene wakes,
 * TrainingPitch assembles tagged objects by hand, and Near accepts vectors less than 0.001 apart.
 * Each test starts from Fresh's reset statics, changes the pitch or a static, then advances the
 * host by whole frames or explicit time steps before asserting.
 */
using UnityEngine;
using Xunit;
using static MatchScene;
using GameState = CoreGame.InGameState;
using PlayerState = Player.Player_State;

// The pitch past its first frame (Ball.Start clears the owner); a training pitch without CoreGame.
static class MatchScene
{
    /// <summary>
    /// Handles to what TrainingPitch creates. With the ball at (0, 0.11, 0), near stands about 2
    /// away on x and far about 9 away on z, so near must win any nearest-player choice.
    /// </summary>
    public class Training
    {
        public Ball ball;
        public Player near, far;
        public Camera_Script camera;
        public PlayerTrainingManager drills;
    }

    public static Scenes.Pitch Pitch(GameState state = GameState.PLAYING)
    {
        Scenes.Pitch pitch = Scenes.BuildPitch();
        // The state is set before the scene wakes and its first frame runs, so that frame already
        // runs in the chosen state.
        pitch.core.state = state;
        Host.WakeScene();
        Host.Step();
        return pitch;
    }

    public static Scenes.Pitch AtBreak()
    {
        return Pitch(GameState.BREAK_TIME);
    }

    public static Training TrainingPitch()
    {
        // Training mode is set before any component exists, so it is already in place when
        // WakeScene starts them.
        GameModeManager.mode = GameModeManager.GameMode.TRAINING;
        Training t = new Training();
        new GameObject("ShadowBall") { tag = "ShadowBall" };
        new GameObject("PlayerSelected") { tag = "PlayerSelected" }.AddComponent<RotateSelector>();
        GameObject ball = new GameObject("Ball") { tag = "Ball" };
        ball.transform.position = new Vector3(0, 0.11f, 0);
        ball.AddComponent<Rigidbody>();
        t.ball = ball.AddComponent<Ball>();
        t.near = Trainee(2, 0);
        t.far = Trainee(0, 9);
        new GameObject("Training").AddComponent<CoreTraining>();
        t.drills = new GameObject("Drills").AddComponent<PlayerTrainingManager>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        t.camera = camera.AddComponent<Camera_Script>();
        t.camera.ball = t.camera.sphere = t.ball;
        t.camera.target = ball.transform;
        Host.WakeScene();
        Host.Step();
        return t;
    }

    static Player Trainee(float x, float z)
    {
        // The name carries x, so the two trainees become Trainee2 and Trainee0.
        GameObject player = new GameObject("Trainee" + x) { tag = "PlayerTeam1" };
        player.transform.position = new Vector3(x, 0, z);
        player.AddComponent<Animator>();
        player.AddComponent<CapsuleCollider>();
        return player.AddComponent<Player>();
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        // Distance tolerance, not per-axis: (0, 0, 0) against (0.0005, 0.0005, 0.0005) passes,
        // since the gap is about 0.00087.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, was {actual}");
    }

    public static void LooksAt(Vector3 point, Transform viewer)
    {
        // Compares directions only: the viewer's forward must equal the unit vector toward the
        // point, however far away the point is.
        Near((point - viewer.position).normalized, viewer.forward);
    }

    public static AnimatorStateInfo At(float normalizedTime)
    {
        // Only normalizedTime is filled in, which is the clip progress the state-machine
        // behaviours under test are given.
        return new AnimatorStateInfo { normalizedTime = normalizedTime };
    }
}

public class MatchBallTests : Fresh
{
    [Fact]
    public void TheNearestTeammateIsControlledUnderTheMarkerAndTheNearestOpponentChases()
    {
        Scenes.Pitch pitch = Pitch();
        pitch.opponents[1].SetState(PlayerState.CONTROLLING);
        // 31 frames plus Pitch's own step pass the selection delay. A CONTROLLING opponent is
        // expected back in MOVE_AUTOMATIC, while the nearer opponent becomes the chaser in
        // STOLE_BALL.
        Steps(31);
        Transform marker = GameObject.FindGameObjectWithTag("PlayerSelected").transform;
        Assert.Equal(pitch.players[0].gameObject, pitch.ball.inputPlayer);
        Assert.Equal(PlayerState.CONTROLLING, pitch.players[0].GetState());
        // players[0] stands at x = -5, and the marker sits under it at height 0.08.
        Near(new Vector3(-5, 0.08f, 0), marker.position);
        Assert.Same(pitch.players[0], marker.GetComponent<RotateSelector>().player);
        Assert.Equal(PlayerState.STOLE_BALL, pitch.opponents[0].GetState());
        Assert.Equal(PlayerState.MOVE_AUTOMATIC, pitch.opponents[1].GetState());
    }

    [Fact]
    public void TheSelectionChangesAtMostEveryHalfSecond()
    {
        Scenes.Pitch pitch = Pitch();
        Transform marker = pitch.ball.blobPlayerSelected;
        // Pitch's step plus 27 make 28 frames, still too few for a selection; after 4 more (32
        // frames) players[0] is chosen, so the delay ends between frames 29 and 32.
        Steps(27);
        Assert.Null(pitch.ball.inputPlayer);
        Steps(4);
        Assert.Equal(pitch.players[0].gameObject, pitch.ball.inputPlayer);
        // Moving players[1] to x = 1 makes it nearer the ball than players[0] at x = -5. It takes
        // over only after 35 more frames, not after 25, and the marker follows it.
        pitch.players[1].transform.position = new Vector3(1, 0, 0);
        Steps(25);
        Assert.Equal(pitch.players[0].gameObject, pitch.ball.inputPlayer);
        Near(new Vector3(-5, 0.08f, 0), marker.position);
        Steps(10);
        Assert.Equal(pitch.players[1].gameObject, pitch.ball.inputPlayer);
        Near(new Vector3(1, 0.08f, 0), marker.position);
    }

    [Fact]
    public void UnselectableInactiveAndBusyPlayersAreSkippedOrKeepTheirAction()
    {
        Scenes.Pitch pitch = Pitch();
        // A temporarily unselectable player is passed over, and a PASSING teammate can be selected
        // without losing its state. A TACKLE opponent keeps tackling, so the other opponent chases
        // instead.
        pitch.players[0].temporallyUnselectable = true;
        pitch.players[1].SetState(PlayerState.PASSING);
        pitch.opponents[0].SetState(PlayerState.TACKLE);
        Steps(31);
        Assert.Equal(pitch.players[1].gameObject, pitch.ball.inputPlayer);
        Assert.Equal(PlayerState.PASSING, pitch.players[1].GetState());
        Assert.Equal(PlayerState.TACKLE, pitch.opponents[0].GetState());
        Assert.Equal(PlayerState.STOLE_BALL, pitch.opponents[1].GetState());

        pitch.players[0].temporallyUnselectable = false;
        // Second round: with players[0] inactive and each opponent either unselectable or
        // WAITING_FOR_PASS, neither opponent is switched to chasing.
        pitch.players[0].gameObject.SetActive(false);
        pitch.opponents[0].SetState(PlayerState.MOVE_AUTOMATIC);
        pitch.opponents[0].temporallyUnselectable = true;
        pitch.opponents[1].SetState(PlayerState.WAITING_FOR_PASS);
        Steps(31);
        Assert.Equal(pitch.players[1].gameObject, pitch.ball.inputPlayer);
        Assert.Equal(PlayerState.MOVE_AUTOMATIC, pitch.opponents[0].GetState());
        Assert.Equal(PlayerState.WAITING_FOR_PASS, pitch.opponents[1].GetState());
    }

    [Fact]
    public void OpponentsDoNotChaseWhileOneOfThemCarriesTheBall()
    {
        Scenes.Pitch pitch = Pitch();
        pitch.opponents[0].SetState(PlayerState.MOVE_AUTOMATIC);
        // With an opponent carrying the ball, the other opponent is expected to stay in
        // MOVE_AUTOMATIC, while the teammate selection still happens.
        pitch.ball.owner = pitch.opponents[1].gameObject;
        Steps(31);
        Assert.Equal(PlayerState.MOVE_AUTOMATIC, pitch.opponents[0].GetState());
        Assert.Equal(pitch.players[0].gameObject, pitch.ball.inputPlayer);
    }

    [Fact]
    public void NobodyIsSelectedOutOfPlayOrWithPowerOn()
    {
        // Break time and power mode both block selection and hide the marker for 31 frames; only
        // after power is switched off during play does the marker reappear with players[0].
        Scenes.Pitch pitch = AtBreak();
        GameObject marker = pitch.ball.blobPlayerSelected.gameObject;
        Steps(31);
        Assert.Null(pitch.ball.inputPlayer);
        Assert.False(marker.activeSelf);
        pitch.core.state = GameState.PLAYING;
        ControllerScript.powerEnabled = true;
        Steps(31);
        Assert.Null(pitch.ball.inputPlayer);
        Assert.False(marker.activeSelf);
        ControllerScript.powerEnabled = false;
        Steps(31);
        Assert.True(marker.activeSelf);
        Assert.Equal(pitch.players[0].gameObject, pitch.ball.inputPlayer);
    }

    [Theory]
    [InlineData(false, 1f, false, false, 0.6f)]
    [InlineData(true, 1f, false, false, 1.3f)]
    [InlineData(false, 0f, true, false, 2f)]
    [InlineData(false, 0f, false, true, 4f)]
    public void ACarrierDragsTheBallAheadByItsPaceAndShrinksItsCapsule(bool moving, float blend, bool sprint, bool power, float ahead)
    {
        Scenes.Pitch pitch = AtBreak();
        Player carrier = pitch.players[0];
        carrier.GetComponent<Animator>().SetBool("moving", moving);
        carrier.GetComponent<Animator>().SetFloat("BlendVal", blend);
        ControllerScript.sprintEnabled = sprint;
        ControllerScript.powerEnabled = power;
        pitch.ball.owner = carrier.gameObject;
        Host.Step();
        Assert.Equal(-1, pitch.ball.transform.position.x, 4);
        Assert.Equal(0.2f * ahead, pitch.ball.transform.position.z, 4);
        Assert.Equal(0.45f, carrier.GetComponent<CapsuleCollider>().height, 4);
    }

    [Fact]
    public void AKeeperOrATacklingCarrierDoesNotDragTheBall()
    {
        Scenes.Pitch pitch = AtBreak();
        Vector3 start = pitch.ball.transform.position;
        // The ball starts at rest. It must stay put for one frame when the keeper owns it, and
        // again when a TACKLE-state teammate does.
        pitch.ball.owner = pitch.keeper.gameObject;
        Host.Step();
        Near(start, pitch.ball.transform.position);
        pitch.players[0].SetState(PlayerState.TACKLE);
        pitch.ball.owner = pitch.players[0].gameObject;
        Host.Step();
        Near(start, pitch.ball.transform.position);
    }

    [Fact]
    public void ACarrierSpinsTheBallOnlyWhileTheStickIsPushed()
    {
        Scenes.Pitch pitch = AtBreak();
        pitch.players[0].currentAcceleration = 1;
        pitch.ball.owner = pitch.players[0].gameObject;
        // The first frame as carrier wipes the (0, 5, 0) spin and leaves the ball facing world
        // forward; two frames with the vertical axis at 1 then roll it to 20 degrees about x.
        pitch.ball.BallRigidbody.angularVelocity = new Vector3(0, 5, 0);
        Host.Step();
        Assert.Equal(Vector3.zero, pitch.ball.BallRigidbody.angularVelocity);
        Near(Vector3.forward, pitch.ball.transform.forward);
        Host.SetAxis("Vertical", 1);
        Steps(2);
        Assert.Equal(20, pitch.ball.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void APassPullsTheBallTowardItsDestination()
    {
        Scenes.Pitch pitch = AtBreak();
        pitch.ball.passingDest = pitch.players[1].transform;
        pitch.ball.isPassing = true;
        // Step of 0.1 s. The ball at (0, 0.11, 0) heads for players[1] at (6, 0, 12), so the
        // velocity is (6, -0.11, 12) × 2.5 × 0.1 = (1.5, -0.0275, 3).
        Host.Step(0.1f);
        Near(new Vector3(6, -0.11f, 12) * 2.5f * 0.1f, pitch.ball.BallRigidbody.velocity);
    }

    [Fact]
    public void TheShadowStaysUnderTheBallAndTheBallIsKeptAbove0_09()
    {
        Scenes.Pitch pitch = AtBreak();
        Transform ball = pitch.ball.transform;
        // Below 0.09 the ball is lifted to exactly 0.09 and the shadow is placed at the ball's x
        // and z with height 0.1. At 0.1 the ball is left alone.
        ball.position = new Vector3(3, 0.08f, 4);
        Host.Step();
        Near(new Vector3(3, 0.09f, 4), ball.position);
        Near(new Vector3(3, 0.1f, 4), pitch.ball.shadowBall.position);
        ball.position = new Vector3(3, 0.1f, 4);
        Host.Step();
        Assert.Equal(0.1f, ball.position.y, 5);
    }

    [Fact]
    public void After1_22SecondsAboveHeight1TheBallShiftsByOneInXAndZ()
    {
        Scenes.Pitch pitch = AtBreak();
        Transform ball = pitch.ball.transform;
        ball.position = new Vector3(0, 2, 0);
        // Ten 0.1 s frames at height 2 are wiped by one frame at 0.5. Back at 2, thirteen frames
        // leave the ball in place and the fourteenth moves it by +1 in x and z.
        for (int i = 0; i < 10; i++) Host.Step(0.1f);
        ball.position = new Vector3(0, 0.5f, 0);
        Host.Step(0.1f);
        ball.position = new Vector3(0, 2, 0);
        for (int i = 0; i < 13; i++) Host.Step(0.1f);
        Near(new Vector3(0, 2, 0), ball.position);
        Host.Step(0.1f);
        Near(new Vector3(1, 2, 1), ball.position);
    }

    [Fact]
    public void HoldingXTimesTheShotAndReleasingQForcesAPass()
    {
        Ball ball = AtBreak().ball;
        Host.SetKey(KeyCode.X, true);
        // Two frames of 0.1 s with X held add up to 0.2, and releasing X resets the timer to 0.
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Equal(0.2f, ball.timeShootButtonPressed, 4);
        Host.SetKey(KeyCode.X, false);
        Host.Step();
        Assert.Equal(0, ball.timeShootButtonPressed);
        // Pressing Q alone sets nothing; the release frame raises bPassButton, and the next frame
        // clears it again, so it lasts one frame.
        Host.SetKey(KeyCode.Q, true);
        Host.Step();
        Assert.False(ball.bPassButton);
        Host.SetKey(KeyCode.Q, false);
        Host.Step();
        Assert.True(ball.bPassButton);
        Host.Step();
        Assert.False(ball.bPassButton);
    }

    [Fact]
    public void InTrainingTheNearestTraineeIsControlledUnderTheMarker()
    {
        Training t = TrainingPitch();
        // The near trainee at (2, 0, 0) wins over the far one at (0, 0, 9), and the marker sits
        // under it at height 0.08.
        Steps(40);
        Assert.Equal(t.near.gameObject, t.ball.inputPlayer);
        Assert.Equal(PlayerState.CONTROLLING, t.near.GetState());
        Near(new Vector3(2, 0.08f, 0), t.ball.blobPlayerSelected.position);
    }

    [Fact]
    public void AFinishedDrillCountsTheCarriedBallOnceAndRestarts()
    {
        Training t = TrainingPitch();
        // A FINISHED drill with a loose ball counts nothing. Once the near trainee owns the ball,
        // two frames leave the count at 1, not 2, and the drill back in PLAYING.
        PlayerTrainingManager.state = PlayerTrainingManager.TrainingStates.FINISHED;
        Host.Step();
        Assert.Equal(0, t.drills.collectedBalls);
        t.ball.owner = t.near.gameObject;
        Steps(2);
        Assert.Equal(1, t.drills.collectedBalls);
        Assert.Equal(PlayerTrainingManager.TrainingStates.PLAYING, PlayerTrainingManager.state);
    }

    static void Hit(Ball ball, GameObject other, Vector3 relativeVelocity)
    {
        // Delivers a hand-made collision straight to the ball's OnCollisionEnter; the one contact
        // normal is always +x, so any push-out shows on x.
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision
        {
            gameObject = other,
            contacts = new[] { new ContactPoint { normal = Vector3.right } },
            relativeVelocity = relativeVelocity
        });
    }

    [Fact]
    public void OnlyACarriedBallHittingScenaryIsPushedOutAndStopsTheReplay()
    {
        Scenes.Pitch pitch = AtBreak();
        GameObject wall = new GameObject("Wall") { tag = "Scenary" };
        ReplayManager.isRecording = true;
        // A loose ball hitting scenery and a carried ball hitting a player both leave the ball at
        // (0, 0.11, 0) and recording on. A carried ball hitting scenery moves 0.3 along the +x
        // normal and stops the replay recording.
        Hit(pitch.ball, wall, Vector3.zero);
        pitch.ball.owner = pitch.players[0].gameObject;
        Hit(pitch.ball, pitch.players[1].gameObject, Vector3.zero);
        Near(new Vector3(0, 0.11f, 0), pitch.ball.transform.position);
        Assert.True(ReplayManager.isRecording);
        Hit(pitch.ball, wall, Vector3.zero);
        Near(new Vector3(0.3f, 0.11f, 0), pitch.ball.transform.position);
        Assert.False(ReplayManager.isRecording);
    }

    [Fact]
    public void TheBallSoundsOnlyAboveSpeed1AtAVolumeOfSpeedOver30()
    {
        Scenes.Pitch pitch = AtBreak();
        AudioSource sound = pitch.ball.GetComponent<AudioSource>();
        // A relative speed of exactly 1 stays silent. (0, 9, 12) has speed 15, so the sound plays
        // at 15 / 30 = 0.5.
        Hit(pitch.ball, pitch.players[1].gameObject, new Vector3(0, 0, 1));
        Assert.False(sound.isPlaying);
        Hit(pitch.ball, pitch.players[1].gameObject, new Vector3(0, 9, 12));
        Assert.True(sound.isPlaying);
        Assert.Equal(0.5f, sound.volume, 4);
    }
}
