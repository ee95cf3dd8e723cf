/*
 * Tests the smaller match pieces one at a time: penalty-area exits that send the goalkeeper home,
 * the keeper's throw and the player move and idle state-machine behaviours, enemy spawning, the
 * circular progress bar, DestroySelf and the debug keys. Trigger and animation callbacks are
 * called directly, by SendMessage or by calling OnStateEnter, OnStateUpdate and OnStateExit with a
 * hand-made AnimatorStateInfo. The tests then step the host and read states back.
 */
using UnityEngine;
using Xunit;
using static MatchScene;
using GameState = CoreGame.InGameState;
using KeeperState = GoalKeeper.GoalKeeper_State;

public class MatchPartsTests : Fresh
{
    const KeeperState Home = KeeperState.GO_ORIGIN_GOALKEEPER;
    const KeeperState HandPass = KeeperState.PASS_HAND;
    const KeeperState Dive = KeeperState.DIVE_LEFT;

    static void Exit(Area area, Component leaving)
    {
        // Sends the area the collider of whatever is leaving; the keeper and the ball each need a
        // Collider for this.
        area.gameObject.SendMessage("OnTriggerExit", leaving.GetComponent<Collider>());
    }

    // The keeper stands away from home by the given distance, measured by the area's next FixedUpdate.
    static GoalKeeper AwayFromHome(Scenes.Pitch pitch, float distance, KeeperState state)
    {
        // Home is taken as z = -40, so z = -40 + distance puts the keeper that far from it.
        pitch.keeper.transform.position = new Vector3(0, 0, -40 + distance);
        pitch.keeper.SetState(state);
        Host.Step();
        return pitch.keeper;
    }

    [Fact]
    public void AKeeperLeavingTheAreaGoesHomeAfterOneSecondInAHandPassButNeverWhileFlying()
    {
        Scenes.Pitch pitch = Pitch();
        // After the keeper leaves the area, neither dive changes within 1.1 s. A hand pass holds
        // at 0.9 s and has turned to going home by 1.1 s.
        foreach (KeeperState state in new[] { KeeperState.DIVE_LEFT, KeeperState.DIVE_RIGHT, HandPass })
        {
            pitch.keeper.SetState(state);
            Exit(pitch.area, pitch.keeper);
            Host.Step(0.9f);
            Assert.Equal(state, pitch.keeper.GetState());
            Host.Step(0.2f);
            Assert.Equal(state == HandPass ? Home : state, pitch.keeper.GetState());
        }
    }

    [Fact]
    public void TheBallLeavingTheAreaSendsAFarKeeperHomeDuringPlay()
    {
        Scenes.Pitch pitch = Pitch();
        GoalKeeper keeper = AwayFromHome(pitch, 3, Dive);
        // With the keeper 3 from home and diving, the ball leaving sends it home in the same call,
        // with no step.
        Exit(pitch.area, pitch.ball);
        Assert.Equal(Home, keeper.GetState());

        // A hand pass instead waits the same 0.9 to 1.1 s before the keeper goes home.
        keeper.SetState(HandPass);
        Exit(pitch.area, pitch.ball);
        Host.Step(0.9f);
        Assert.Equal(HandPass, keeper.GetState());
        Host.Step(0.2f);
        Assert.Equal(Home, keeper.GetState());
    }

    [Fact]
    public void TheBallLeavingTheAreaDoesNotSendHomeTheKeeperWhoOwnsIt()
    {
        Scenes.Pitch pitch = Pitch();
        GoalKeeper keeper = AwayFromHome(pitch, 3, Dive);
        pitch.ball.owner = keeper.gameObject;
        Exit(pitch.area, pitch.ball);
        Assert.Equal(Dive, keeper.GetState());
    }

    [Fact]
    public void TheBallLeavingTheAreaLeavesAKeeperNearHomeOrOutOfPlay()
    {
        Scenes.Pitch pitch = Pitch();
        // A keeper 0.9 from home stays diving, and so does one 3 away once the game is at break
        // time, so the distance cut-off lies between 0.9 and 3.
        GoalKeeper keeper = AwayFromHome(pitch, 0.9f, Dive);
        Exit(pitch.area, pitch.ball);
        Assert.Equal(Dive, keeper.GetState());
        AwayFromHome(pitch, 3, Dive);
        pitch.core.state = GameState.BREAK_TIME;
        Exit(pitch.area, pitch.ball);
        Assert.Equal(Dive, keeper.GetState());
    }

    [Fact]
    public void TheThrowPinsTheBallToTheHandUntilHalfTheClipOrTheThrowThenFreesIt()
    {
        Scenes.Pitch pitch = AtBreak();
        Animator animator = pitch.keeper.GetComponent<Animator>();
        Transform hand = pitch.keeper.hand_bone, ball = pitch.ball.transform;
        GkThrowSmb throwing = new GkThrowSmb();
        hand.rotation = Quaternion.Euler(0, 30, 0);
        // Entering the clip pins the ball to the hand's position and its facing, here a 30-degree
        // yaw.
        throwing.OnStateEnter(animator, At(0), 0);
        Near(hand.position, ball.position);
        Near(hand.forward, ball.forward);

        hand.position += Vector3.up;
        // At 0.3 of the clip the ball still tracks the raised hand; at 0.5 it stays where it was
        // released. Once hasThrown is set, even 0.3 leaves it there.
        throwing.OnStateUpdate(animator, At(0.3f), 0);
        Near(hand.position, ball.position);
        Vector3 released = ball.position;
        hand.position += Vector3.up;
        throwing.OnStateUpdate(animator, At(0.5f), 0);
        Near(released, ball.position);
        pitch.ball.hasThrown = true;
        throwing.OnStateUpdate(animator, At(0.3f), 0);
        Near(released, ball.position);

        pitch.ball.owner = pitch.keeper.gameObject;
        animator.SetBool("action", true);
        // Leaving the clip clears the animator's action flag and frees the ball from the keeper.
        throwing.OnStateExit(animator, At(1), 0);
        Assert.False(animator.GetBool("action"));
        Assert.Null(pitch.ball.owner);
    }

    [Fact]
    public void TheOwnersBallRunsFromMoveEnterToMoveExitAndStopsMidIdle()
    {
        Scenes.Pitch pitch = AtBreak();
        Animator owner = pitch.players[0].GetComponent<Animator>(), other = pitch.players[1].GetComponent<Animator>();
        MoveSMB move = new MoveSMB();
        IdleSMB idle = new IdleSMB();
        pitch.ball.owner = owner.gameObject;
        // Only the owner's animator counts: entering and leaving the move state on the other
        // player's animator never changes isRunning.
        move.OnStateEnter(other, At(0), 0);
        Assert.False(pitch.ball.isRunning);
        move.OnStateEnter(owner, At(0), 0);
        Assert.True(pitch.ball.isRunning);
        move.OnStateExit(other, At(1), 0);
        Assert.True(pitch.ball.isRunning);
        move.OnStateExit(owner, At(1), 0);
        Assert.False(pitch.ball.isRunning);

        pitch.ball.isRunning = true;
        // Idle updates at 0.2 and 0.9, and any update on a non-owner, keep the ball running; the
        // owner's update at 0.5 stops it.
        idle.OnStateUpdate(owner, At(0.2f), 0);
        idle.OnStateUpdate(owner, At(0.9f), 0);
        idle.OnStateUpdate(other, At(0.5f), 0);
        Assert.True(pitch.ball.isRunning);
        idle.OnStateUpdate(owner, At(0.5f), 0);
        Assert.False(pitch.ball.isRunning);
    }

    [Fact]
    public void TheOpponentOfTeam2IsSpawnedAsHipsAndPlaysIdle()
    {
        ControllerScript.team2 = 7;
        // Registers a prefab under the path for team2 = 7 and tags its instance Opponent7 so the
        // test can find it after spawning.
        Host.RegisterPrefab("Prefabs/Opponents/Opponent_7", () => { GameObject o = Scenes.Opponent(); o.tag = "Opponent7"; return o; });
        GameObject holder = new GameObject("Enemy");
        holder.AddComponent<EnemyAnimationScript>();
        holder.AddComponent<EnemyInstantiationScript>();
        Host.WakeScene();
        Transform hips = GameObject.FindGameObjectWithTag("Opponent7").transform;
        Assert.Equal("Hips", hips.name);
        Assert.Same(holder.transform, hips.parent);
        // The spawned model is renamed Hips and parented to the holder at local (1, 0.99, 1) with
        // unit scale, and its Idle animation is playing.
        Near(new Vector3(1, 0.99f, 1), hips.localPosition);
        Assert.Equal(Vector3.one, hips.localScale);
        Assert.True(hips.GetComponent<Animation>().IsPlaying("Idle"));
    }

    [Fact]
    public void TheProgressChildMirrorsTheParentFillInGreen()
    {
        GameObject root = new GameObject("Progress");
        CircularProgressBar bar = root.AddComponent<CircularProgressBar>();
        bar.parent = root.AddComponent<UISprite>();
        GameObject fill = new GameObject("Fill");
        bar.child = fill.AddComponent<UISprite>();
        // The fill is set before the first frame, so one step must copy 0.3 and turn the child
        // green; a later change to 0.7 is copied on the next frame.
        bar.parent.fillAmount = 0.3f;
        Host.WakeScene();
        Host.Step();
        Assert.Equal(0.3f, bar.child.fillAmount);
        Assert.Equal(Color.green, bar.child.color);
        bar.parent.fillAmount = 0.7f;
        Host.Step();
        Assert.Equal(0.7f, bar.child.fillAmount);
    }

    [Fact]
    public void DestroySelfIsGoneAfterItsFirstFrame()
    {
        GameObject spark = new GameObject("Spark");
        spark.AddComponent<DestroySelf>();
        Host.WakeScene();
        // Unity's overloaded == reports a destroyed object as null: the object survives waking and
        // is gone after one step.
        Assert.False(spark == null);
        Host.Step();
        Assert.True(spark == null);
    }

    static void Press(KeyCode key)
    {
        // The key goes down and up again before the one frame that is stepped.
        Host.SetKey(key, true);
        Host.SetKey(key, false);
        Host.Step();
    }

    [Fact]
    public void DebugKeysHideAndShowBothKeepersAndSetTheClockTo2700()
    {
        // The debug keys are tried with Testing.testing set to true; Fresh does not reset it.
        Testing.testing = true;
        Scenes.Pitch pitch = AtBreak();
        // A hides both keepers, S shows them again, and D sets the match clock to 2700.
        Press(KeyCode.A);
        Assert.False(pitch.keeper.gameObject.activeSelf);
        Assert.False(pitch.opponentKeeper.gameObject.activeSelf);
        Press(KeyCode.S);
        Assert.True(pitch.keeper.gameObject.activeSelf);
        Assert.True(pitch.opponentKeeper.gameObject.activeSelf);
        Press(KeyCode.D);
        Assert.Equal(2700, pitch.core.scorerTime.timeMatch);
    }
}
