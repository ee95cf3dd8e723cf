/*
 * Checks where each camera script moves and aims after one frame: the match camera in every game
 * state and view, the SmoothFollow second camera, and the customisation camera. Most tests put the
 * camera at a known spot, step once and compare it with a blend computed by hand; easing from the
 * origin by 0.07 gives target × 0.07. Follow is the play framing: the normal offset (15, 3, 0)
 * plus 4 of extra height, which break time and training leave out.
 */
using UnityEngine;
using Xunit;
using static MatchScene;
using GameState = CoreGame.InGameState;
using View = Camera_Script.Camera_State;
using Menu = editPlayerMenuListener.customPlayerMenuState;

public class MatchCameraTests : Fresh
{
    static readonly Vector3 Follow = new Vector3(15, 3 + 4, 0);

    [Fact]
    public void InTheFollowStatesTheCameraEasesTowardTheBallAndLocksOntoACarrier()
    {
        Scenes.Pitch pitch = Pitch();
        Transform camera = pitch.camera.transform;
        camera.position = Vector3.zero;
        Host.Step();
        // From the origin the camera covers 0.07 of the way to ball + Follow in one frame and
        // faces the ball.
        Near((pitch.ball.transform.position + Follow) * 0.07f, camera.position);
        LooksAt(pitch.ball.transform.position, camera);

        pitch.ball.owner = pitch.players[1].gameObject;
        // With players[1] at (6, 0, 12) carrying the ball, every listed state snaps 0.7 of the
        // way: (21, 7, 12) × 0.7 = (14.7, 4.9, 8.4), facing the carrier.
        foreach (GameState state in new[] { GameState.PLAYING, GameState.GOAL_KICK_RUNNING,
            GameState.GOAL_KICK_KICKING, GameState.PREPARE_TO_KICK_OFF, GameState.KICK_OFF })
        {
            pitch.core.state = state;
            camera.position = Vector3.zero;
            Host.Step();
            Near((new Vector3(6, 0, 12) + Follow) * 0.7f, camera.position);
            LooksAt(new Vector3(6, 0, 12), camera);
        }
    }

    [Fact]
    public void BackViewSitsBehindTheCarrierAndEasesOverALooseBall()
    {
        Camera_Script.state = View.BACK_VIEW;
        Scenes.Pitch pitch = Pitch();
        Transform camera = pitch.camera.transform;
        pitch.players[0].transform.rotation = Quaternion.Euler(0, 90, 0);
        pitch.ball.owner = pitch.players[0].gameObject;
        Vector3 from = camera.position;
        Host.Step();
        // The carrier at (-5, 0, 0) faces +x, so (-20, 7, 0) lies 15 behind it and 7 up; the
        // camera covers 0.75 of that gap per frame.
        Near(Vector3.Lerp(from, new Vector3(-20, 7, 0), 0.75f), camera.position);
        LooksAt(pitch.ball.transform.position, camera);

        // With nobody carrying the ball, back view falls back to the 0.07 ease toward ball +
        // Follow.
        pitch.ball.owner = null;
        from = camera.position;
        Host.Step();
        Near(Vector3.Lerp(from, pitch.ball.transform.position + Follow, 0.07f), camera.position);
    }

    [Fact]
    public void CornersAndThrowInsPlaceTheCameraBehindTheTakerOnceThereIsOne()
    {
        Scenes.Pitch pitch = Pitch(GameState.CORNER_CHASING);
        Transform camera = pitch.camera.transform;
        Vector3 before = camera.position;
        // Without a taker the corner state leaves the camera exactly where it was.
        Host.Step();
        Near(before, camera.position);

        Transform taker = pitch.players[1].transform;
        // The taker at (6, 0, 12) faces +x. Corners place the camera 6.5 behind it at height 2.3,
        // throw-ins 10 behind at height 3, in one frame, and both look at the ball.
        taker.rotation = Quaternion.Euler(0, 90, 0);
        pitch.core.candidateToThrowIn = taker.gameObject;
        foreach (GameState state in new[] { GameState.CORNER_CHASING, GameState.THROW_IN_CHASING,
            GameState.CORNER_DOING, GameState.THROW_IN_DOING })
        {
            pitch.core.state = state;
            Host.Step();
            bool corner = state == GameState.CORNER_CHASING || state == GameState.CORNER_DOING;
            Near(corner ? new Vector3(-0.5f, 2.3f, 12) : new Vector3(-4, 3, 12), camera.position);
            LooksAt(pitch.ball.transform.position, camera);
        }
    }

    [Fact]
    public void AGoalFramesTheLocalScorerByHalfAndTheVisitorsFromTheFront()
    {
        Scenes.Pitch pitch = AtBreak();
        Transform camera = pitch.camera.transform;
        pitch.ball.lastInputPlayer = pitch.players[0].gameObject;
        pitch.ball.owner = pitch.players[0].gameObject;
        pitch.core.lastTouched = pitch.players[1].gameObject;
        pitch.core.scoredbylocal = true;
        pitch.core.state = GameState.GOAL;
        // A local goal puts the camera 6 toward -z from lastTouched at (6, 0, 12), 2.5 up and
        // facing it, and clears the ball's owner.
        Host.Step();
        Near(new Vector3(6, 2.5f, 6), camera.position);
        LooksAt(new Vector3(6, 0, 12), camera);
        Assert.Null(pitch.ball.owner);

        // At half time the local framing flips to 6 toward +z.
        pitch.core.isHalfTime = true;
        Host.Step();
        Near(new Vector3(6, 2.5f, 18), camera.position);

        pitch.core.scoredbylocal = false;
        // A visitors' goal frames the point (3, 0, 4) from (3, 2.8, 9.5), 5.5 toward +z and 2.8
        // up.
        pitch.core.scoredbyvisiting = true;
        Host.Step();
        Near(new Vector3(3, 2.8f, 9.5f), camera.position);
        LooksAt(new Vector3(3, 0, 4), camera);
    }

    [Fact]
    public void AtBreakTimeTheCameraEasesWithoutTheExtraHeightAndTheCrowdWaitsForPlay()
    {
        Scenes.Pitch pitch = AtBreak();
        Transform camera = pitch.camera.transform;
        pitch.crowd.SetActive(false);
        camera.position = Vector3.zero;
        Host.Step();
        // Break time uses the bare (15, 3, 0) offset without the extra 4 of height. The inactive
        // crowd stays off until a frame in PLAYING turns it on.
        Near((pitch.ball.transform.position + new Vector3(15, 3, 0)) * 0.07f, camera.position);
        Assert.False(pitch.crowd.activeSelf);
        pitch.core.state = GameState.PLAYING;
        Host.Step();
        Assert.True(pitch.crowd.activeSelf);
    }

    [Fact]
    public void AtStartTimeTheCameraLooksAtTheFirstTeammate()
    {
        Scenes.Pitch pitch = Pitch(GameState.START_TIME);
        LooksAt(pitch.players[0].transform.position, pitch.camera.transform);
    }

    [Fact]
    public void InTrainingTheCameraFollowsBallAndCarrierWithoutTheExtraHeight()
    {
        Training t = TrainingPitch();
        Transform camera = t.camera.transform;
        camera.position = Vector3.zero;
        Host.Step();
        // Training also uses the bare offset. With far at (0, 0, 9) carrying the ball, the camera
        // goes 0.7 of the way to (15, 3, 9) and faces the carrier.
        Near((t.ball.transform.position + new Vector3(15, 3, 0)) * 0.07f, camera.position);
        t.ball.owner = t.far.gameObject;
        camera.position = Vector3.zero;
        Host.Step();
        Near(new Vector3(15, 3, 9) * 0.7f, camera.position);
        LooksAt(t.far.transform.position, camera);
    }

    [Fact]
    public void ChangeCameraCyclesTheViewsAndTheFramingKeepsTheNewOffset()
    {
        Scenes.Pitch pitch = Pitch();
        Camera_Script script = pitch.camera;
        (View from, View to, Vector3 offset)[] cycle =
        {
            (View.NORMAL, View.FAR, new Vector3(17, 3, 0)),
            (View.FAR, View.NEAR, new Vector3(10, -1, 0)),
            (View.NEAR, View.NORMAL, new Vector3(15, 3, 0)),
            (View.BACK_VIEW, View.NEAR, new Vector3(15, 2, 0)),
        };
        // Each entry forces the starting view, calls changeCamera, and expects the listed next
        // view and normalOffset. The following frame must ease from the origin toward ball +
        // offset + 4 up by 0.07, even in the NEAR view.
        foreach (var change in cycle)
        {
            Camera_Script.state = change.from;
            script.changeCamera();
            Assert.Equal(change.to, Camera_Script.state);
            Assert.Equal(change.offset, script.normalOffset);
            script.transform.position = Vector3.zero;
            Host.Step();
            Near((pitch.ball.transform.position + change.offset + new Vector3(0, 4, 0)) * 0.07f, script.transform.position);
        }
    }

    /// <summary>
    /// SecondCamera wakes and steps the scene once, so the returned camera has already run one
    /// frame.
    /// </summary>
    static Transform SecondCamera(Scenes.Pitch pitch, Vector3 at)
    {
        GameObject camera = new GameObject("SecondCamera");
        camera.transform.position = at;
        camera.AddComponent<SmoothFollow>().ball = pitch.ball;
        Host.WakeScene();
        Host.Step();
        return camera.transform;
    }

    [Fact]
    public void TheSecondCameraFollowsTheBallUntilSomeoneHeldItThenTheLastOwner()
    {
        Scenes.Pitch pitch = Scenes.BuildPitch();
        pitch.core.state = GameState.PLAYING;
        Transform camera = SecondCamera(pitch, new Vector3(0, 5, -30));
        // The first frame pulls z to -10, 10 behind the ball, and moves the height 2/60 of the way
        // from 5 toward 5.11, 5 above the ball.
        Near(new Vector3(0, 5 + 0.11f * 2 / 60, -10), camera.position);

        // After one frame of ownership the ball is loose again; the camera now frames players[1]
        // at (6, 0, 12), 10 toward -z and at height 5.
        pitch.ball.owner = pitch.players[1].gameObject;
        Host.Step();
        pitch.ball.owner = null;
        camera.position = new Vector3(0, 5, -30);
        Host.Step();
        Near(new Vector3(6, 5, 2), camera.position);

        // Once the last owner is turned to face +x, 300 frames settle the camera 10 behind it on
        // x, at (-4, 5, 12), facing it.
        pitch.players[1].transform.Rotate(0, 90, 0);
        camera.position = new Vector3(6, 20, -30);
        Steps(300);
        Near(new Vector3(-4, 5, 12), camera.position);
        LooksAt(pitch.players[1].transform.position, camera);
    }

    [Fact]
    public void TheSecondCameraHoldsWithinDistancePlusOneAndOutOfPlay()
    {
        Scenes.Pitch pitch = Scenes.BuildPitch();
        pitch.core.state = GameState.PLAYING;
        // At 10.9 from the ball, inside 10 + 1, the camera holds still; out of play it doesn't
        // move from (0, 5, -30) either.
        Transform camera = SecondCamera(pitch, new Vector3(0, 0.11f, -10.9f));
        Near(new Vector3(0, 0.11f, -10.9f), camera.position);
        pitch.core.state = GameState.BREAK_TIME;
        camera.position = new Vector3(0, 5, -30);
        Host.Step();
        Near(new Vector3(0, 5, -30), camera.position);
    }

    /// <summary>
    /// Starts the camera at (0, 2, 5) with rotation (10, 20, 0), the pose it returns to outside the
    /// listed menus. The scene is woken but not stepped.
    /// </summary>
    static GameObject CustomizationCamera(Transform target)
    {
        GameObject camera = new GameObject("EnvironmentCamera");
        camera.transform.position = new Vector3(0, 2, 5);
        camera.transform.rotation = Quaternion.Euler(10, 20, 0);
        camera.AddComponent<EnvironmentCamera>().target = target;
        Host.WakeScene();
        return camera;
    }

    [Fact]
    public void TheCustomizationCameraFollowsTheTargetInTheBeardHairAndMoustacheMenus()
    {
        Transform target = new GameObject("Model").transform;
        target.position = new Vector3(1, 1, 0);
        Transform camera = CustomizationCamera(target).transform;
        foreach (Menu menu in new[] { Menu.BEARD_MENU,
            Menu.HAIR_MENU, Menu.MOUSTACHE_MENU })
        {
            editPlayerMenuListener.customMenuState = menu;
            camera.position = new Vector3(0, 2, 5);
            Host.Step();
            // In each listed menu one frame from (0, 2, 5) raises the height by 4 × 2/60, puts z
            // at 9.7815 and turns the camera toward the target at (1, 1, 0).
            Near(new Vector3(0, 2 + 4 * 2 / 60f, 9.7815f), camera.position);
            LooksAt(target.position, camera);
        }
    }

    [Fact]
    public void OutsideThoseMenusTheCustomizationCameraEasesBackToItsStartPose()
    {
        editPlayerMenuListener.customMenuState = Menu.MAIN_CUSTOMMENU_STATE;
        Transform camera = CustomizationCamera(new GameObject("Model").transform).transform;
        // In the main customisation menu, one frame moves x from 6 back by 2/60 of the gap, to
        // 5.8. Within that same frame the view turns back to the starting (10, 20, 0) direction.
        Host.Step();
        camera.position = new Vector3(6, 2, 5);
        camera.rotation = Quaternion.identity;
        Host.Step();
        Near(new Vector3(6 - 6 * 2 / 60f, 2, 5), camera.position);
        Near(Quaternion.Euler(10, 20, 0) * Vector3.forward, camera.forward);
    }
}
