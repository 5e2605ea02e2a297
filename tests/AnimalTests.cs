/*
 * Tests how the animals of a level behave, checked as state types and animation types. Each test
 * loads a level with GameRun.Level and takes its animals nearest the camera first, so an index
 * names the same animal for the whole test. Place moves animals and resets them before a shot.
 * GameRun.Shoot then turns the target broadside and waits 0.4 s. Later checks step the game by
 * fixed waits, or with GameRun.Wait up to its frame limit.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class AnimalTests
{
    // Puts the animals grazing in those nodes, one each, so that none stands in the way of a shot at another.
    private static void Place(Animal[] animals, params string[] nodes)
    {
        // Only the first nodes.Length animals are moved, so the level must hold at least that many
        // of the kind; extra animals keep their places.
        for (int i = 0; i < nodes.Length; i++)
        {
            animals[i].SetPlace(NodeManager.Instance.GetLevelNode(0, nodes[i]));
            // The state is reset after the move, so each animal starts from state index 0 at its
            // new node rather than carrying on a walk from the old one.
            animals[i].AnimalStateMachine.SetState(0);
        }
    }

    [Fact]
    public void DeerWalkApartThenAMissAlertsThemAndTheyFleeToAnExitAndLeave()
    {
        GameRun.Level("Advanced_Bounty_1");
        Animal[] deer = GameRun.Animals("Deer");
        Assert.All(deer, a => Assert.True(a.CurrentState is Idle || a.CurrentState is Walk));
        // Two grazing on one spot walk apart.
        deer[1].SetPlace(deer[0].LastNode);
        deer[1].Position = deer[0].Position;
        deer[0].AnimalStateMachine.SetState(0);
        deer[1].AnimalStateMachine.SetState(0);
        GameRun.Run("wait 0.1");
        Assert.All(deer.Take(2), a => Assert.IsType<Walk>(a.CurrentState));
        // With radii of 0.5 and 0.5, for example, the deer must end up more than 0.75 apart.
        float near = 0.75f * (deer[0].Radius + deer[1].Radius); // Idle's "too close"
        Assert.True(GameRun.Wait(() => (deer[0].Position - deer[1].Position).magnitude > near));

        List<Animal> exited = new List<Animal>();
        // The handler is attached before the shot so the first exit is recorded. It is detached
        // below so that exits in later runs do not land in this list.
        Messager.AnimalExited += exited.Add;
        GameRun.Shoot(null);
        Assert.All(deer, a => Assert.IsType<Vigilance>(a.CurrentState));
        GameRun.Run("wait 2.5");
        Assert.All(deer, a => { Assert.IsType<Flee>(a.CurrentState); Assert.Equal(0, a.NavigationNode.Level); });
        Assert.True(GameRun.Wait(() => exited.Count > 0)); // a second one gone loses the hunt
        Messager.AnimalExited -= exited.Add;
        Animal gone = exited[0];
        Assert.True(gone.NavigationNode.ContainInside((VectorXZ)gone.Position, 0.6f));
        Assert.False(gone.gameObject.activeSelf || gone.IsAlive); // back in the pool
        // Reused for a deer kind without a horn, it loses its antlers.
        Assert.Same(gone, AnimalFactroy.Instance.CreateAnim(new AnimalData { AnimalAudioName = "Deer", hornType = "null" }, gone.NavigationNode));
        Assert.Equal(0, gone.transform.Find("Deer_horn").childCount);
    }

    [Fact]
    public void ALegShotLimpsABodyShotRunsADrinkStunsAndKillsFallAsStateAndSideSay()
    {
        GameRun.Level("Advanced_Trial_4");
        Animal[] deer = GameRun.Animals("Deer");
        // Four deer are needed here: two are shot while walking, one while stunned, and one is
        // only alerted.
        Place(deer, "Place_East", "Place_West", "Node_Near", "Place_North");
        GameRun.Shoot(deer[0], "Leg");
        Assert.IsType<Hit>(deer[0].CurrentState);
        Assert.Equal(AnimationType.HitToWound, deer[0].CurrentAnimType);
        Assert.All(deer.Skip(1), a => Assert.IsType<Vigilance>(a.CurrentState)); // the shot alerts the others
        GameRun.Shoot(deer[1], "Body");
        Assert.Equal(AnimationType.HitToRun, deer[1].CurrentAnimType);
        GameRun.Run("wait 1");
        Assert.IsType<Flee>(deer[0].CurrentState);
        Assert.Equal(AnimationType.WoundWalk, deer[0].CurrentAnimType);
        // For example, a maxSpeedRun of 10 requires a limping speed under 7.
        Assert.True(deer[0].MaxSpeed < deer[0].Data.maxSpeedRun * 0.7f);
        Assert.Equal(AnimationType.Run, deer[1].CurrentAnimType);

        // The exit is recorded before the stun so the check after it can show that the flee target
        // survives the stun.
        Node exit = deer[0].NavigationNode;
        GameManger.Instance.CurrentPlayer.UseProp(Player.PropType.Drink);
        Assert.All(deer, a => Assert.IsType<Stun>(a.CurrentState));
        GameRun.Shoot(deer[2], "Head");
        Assert.IsType<Die>(deer[2].CurrentState);
        Assert.Equal(AnimationType.DeathLeft, deer[2].CurrentAnimType); // shot from its right
        GameRun.Run("wait 3.1");
        Assert.IsType<Flee>(deer[0].CurrentState);
        Assert.Same(exit, deer[0].NavigationNode);
        GameRun.Shoot(deer[1], "Head");
        Assert.Equal(AnimationType.RunDeathHeadLeft, deer[1].CurrentAnimType);
        Assert.False(deer[1].IsAlive);
    }

    [Fact]
    public void AWoundedAttackerTurnsAndChargesWhileASecondWaitsItsTurn()
    {
        GameRun.Level("Expert_Special_1");
        Animal[] bears = GameRun.Animals("BrownBear");
        Place(bears, "Place_East", "Place_West");
        // The second bear is shot first so that it becomes the attacker, and the nearer one is hit
        // while that attack is under way.
        GameRun.Shoot(bears[1], "Body");
        GameRun.Shoot(bears[0], "Body");
        Assert.All(bears, b => Assert.IsType<Hit>(b.CurrentState));
        Assert.Equal(AnimationType.TurnRight, bears[0].CurrentAnimType); // the camera is on its right
        GameRun.Run("wait 1.5");
        Assert.IsType<AttackRun>(bears[1].CurrentState);
        GameRun.Run("wait 3");
        Assert.IsType<Hit>(bears[0].CurrentState); // waits its turn instead of running into the first
        Assert.True(bears[1].CurrentState is AttackRun || bears[1].CurrentState is Attack);
    }

    [Fact]
    public void DucksFlyAndGlideAndAShotOneFallsToTheGround()
    {
        GameRun.Level("Advanced_Bounty_2");
        Animal[] ducks = GameRun.Animals("Duck");
        Assert.All(ducks, d => { Assert.IsType<BirdFly>(d.CurrentState); Assert.True(d.Position.y > 3f); });
        Assert.True(GameRun.Wait(() => ducks.Any(d => d.CurrentAnimType == AnimationType.Glide)));
        GameRun.Shoot(ducks[0]);
        Assert.IsType<BirdDie>(ducks[0].CurrentState);
        // A scene audio source holding the "Duck_die" clip shows the death sound was started.
        Assert.Contains(UnityEngine.EngineLoop.SceneObjects(), o => o.GetComponent<UnityEngine.AudioSource>()?.clip?.name == "Duck_die");
        Assert.False(ducks[0].IsAlive);
        GameRun.Run("wait 3");
        Assert.True(ducks[0].Position.y < 0.5f);
        Assert.Equal(AnimationType.Impact, ducks[0].CurrentAnimType);
        GameRun.Run("wait 2.5");
        Assert.False(ducks[0].gameObject.activeSelf);
    }
}
