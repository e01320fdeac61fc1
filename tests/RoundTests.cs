/*
 * Plays rounds through key presses and frames, and checks the swinging leg, the run and its red
 * zones, and the kick and flight of the opponent. It also covers misses and fouls, the animals
 * that kick the opponent on, the score text, the scenery that follows the flight, and pause. Every
 * round starts from Game, so each test begins with the leg swinging and the tutorial closed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void TheLegSwingsUntilATapFixesTheAngleAndOnlyThenRunAndKickWork()
    {
        Game();
        float highest = 0, lowest = 0;
        // Over 60 frames the untouched leg swings to about 45 degrees each way. The run and kick
        // keys do nothing until a tap, which here is a touch.
        for (int i = 0; i < 60; ++i, highest = Math.Max(highest, Leg()), lowest = Math.Min(lowest, Leg())) Engine.Frame();
        Assert.InRange(highest, 45, 49);
        Assert.InRange(lowest, -49, -45);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Assert.False(Find("player"));
        Assert.True(Body("ai").isKinematic);
        Do("touch", "wait 0.02");
        Assert.True(Find("player") && Find("kick_button") && Find("run_button") && Find("high_score_text"));
        Assert.False(Find("giant_leg"));
    }

    [Fact]
    public void RunningFollowsTheRunnerAndATapPaysOnlyInsideARedZoneOncePerZone()
    {
        Game();
        Aim(0);
        Press(KeyCode.RightArrow);
        Press(KeyCode.RightArrow);
        // Two right presses before any red zone leave the runner at speed 4.
        Assert.Equal(4, Body("player").velocity.x);
        Assert.True(Anim("player", "player_run_bool"));
        float zone = UnityEngine.Object.FindObjectsOfType<TapPointScript>().Min(t => t.transform.position.x);
        while (At("player").x < zone) Engine.Frame();
        // A tap inside the first zone raises the speed into 4.25 to 8, and a second tap in the
        // same zone changes nothing.
        Press(KeyCode.RightArrow);
        float fast = Body("player").velocity.x;
        Assert.InRange(fast, 4.25f, 8);
        Press(KeyCode.RightArrow);
        Assert.Equal(fast, Body("player").velocity.x);
        Assert.True(Find("tap_effect(Clone)"));
        while (At("player").x < 1) Engine.Frame();
        // Once the runner is past x 1, the camera sits on its x.
        Assert.Equal(At("player").x, At("camera").x);
    }

    [Fact]
    public void AKickOverTheMatLaunchesTheOpponentAndWhereItRestsIsScoredAndSaved()
    {
        Game();
        Aim(0);
        RunAndKick();
        Frames(1);
        // One frame after the kick the opponent moves forward, but the crash sound waits for the
        // landing. The extra up press logs no second Force.
        Assert.True(Body("ai").velocity.x > 0);
        Assert.Equal(0, Count("Sound: crash"));
        Press(KeyCode.UpArrow);
        Land();
        float distance = At("ai").x - At("throw_line").x;
        Assert.Equal(1, Count("Force"));
        Assert.Equal(1, Count("Sound: crash"));
        Assert.Equal($"New best kick!!\n\nDistance: {distance:0.00}\nNext unlock at: 90.00", Text("score_ui_text"));
        Assert.Equal($"Best Kick: {distance:0.00}", Text("high_score_text"));
        // The distance is saved as the double at the start of the file. After the score press, it
        // is drawn as a best line that far past the throw line.
        Assert.Equal(distance, BitConverter.ToDouble(Save(), 0), 4);
        Do("click score_button", "wait 0.02");
        Assert.Equal(At("throw_line").x + distance, At("best_line(Clone)").x, 4);
        Assert.Equal($"{distance:0.00}", Text("best_line_text"));
    }

    [Fact]
    public void AMissOrAFoulWaitsForItsButtonThenPutsEveryoneBack()
    {
        Game();
        TapPointScript[] zones = UnityEngine.Object.FindObjectsOfType<TapPointScript>();
        // A kick at -30 degrees, five frames into the run and before the mat, is the low kick and
        // a miss, and the run stops afterwards.
        Aim(-30);
        Press(KeyCode.RightArrow);
        Frames(5);
        Press(KeyCode.UpArrow);
        Assert.True(Anim("player", "player_kick_low_bool"));
        Assert.Equal(1, Count("Sound: miss"));
        Press(KeyCode.RightArrow);
        Assert.Equal(0, Body("player").velocity.x);
        Do("click missed_button", "wait 0.02");
        Assert.True(Find("giant_leg"));
        Assert.Equal(-14, Root.m_player.transform.position.x);
        // Destroyed zones compare false, so the reset replaces every old zone with four new ones
        // and puts the runner back at x -14.
        Assert.All(zones, zone => Assert.False(zone));
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<TapPointScript>().Length);

        Aim(0);
        Press(KeyCode.RightArrow);
        // Running without a kick ends in a foul within 500 frames: the opponent punches, and a
        // late kick leaves it kinematic.
        for (int i = 0; i < 500 && !Find("foul_ui"); ++i) Engine.Frame();
        Assert.True(Anim("ai", "punch_bool"));
        Press(KeyCode.UpArrow);
        Assert.True(Body("ai").isKinematic);
        Do("click foul_button", "wait 0.02");
        Assert.True(Find("giant_leg"));
        Assert.Equal(-14, Root.m_player.transform.position.x);
        Assert.Equal(0, At("camera").x);
    }

    // Waits until the opponent slides on the ground, puts an animal's zone where it will rest and
    // waits for that animal's kick.
    void KickedBy<T>(string kick) where T : MonoBehaviour
    {
        while (Body("ai").velocity.y != 0 || Body("ai").velocity.x == 0) Engine.Frame();
        T animal = UnityEngine.Object.FindObjectsOfType<T>()[0];
        animal.transform.position = new Vector3(At("ai").x + 3, -5, 0);
        int kicks = Count("LANDED IN ANIMAL ZONE");
        // The wait is bounded at 500 frames, so a kick that never comes fails the asserts instead
        // of hanging. The kicked animal ends up below -5.
        for (int i = 0; i < 500 && Count("LANDED IN ANIMAL ZONE") == kicks; ++i) Engine.Frame();
        Assert.EndsWith(kick, animal.GetComponent<Animator>().state);
        Assert.True(animal.transform.position.y < -5);
    }

    [Fact]
    public void AnimalsKickARestingOpponentOnAndASecondKickReachesTheGoal()
    {
        Game();
        NoAnimals();
        Aim(0);
        RunAndKick();
        KickedBy<DogScript>("dog_kick");
        KickedBy<BearScript>("bear_kick");
        Land();
        Assert.StartsWith("New customizable unlocked!!\nNew best throw!!", Text("score_ui_text"));
        // After a dog kick and a bear kick, the opponent reaches the goal, which unlocks a look
        // and writes 1 to the seventh uint, at offset 32.
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 32));
    }

    [Fact]
    public void AStrongHighKickCrossesAnUnlockAndSceneryAndCameraGoForward()
    {
        Game();
        NoAnimals();
        Aim(45);
        RunAndKick(fast: true);
        Assert.True(Anim("player", "player_kick_bool"));
        float cameraX = 0, cameraTop = 0;
        // While the opponent flies, the camera must never move back and must rise above 0 at least
        // once.
        for (int i = 0; i < 5000 && !Find("score_button"); ++i, cameraTop = Math.Max(cameraTop, At("camera").y))
        {
            Engine.Frame();
            Assert.True(At("camera").x >= cameraX);
            cameraX = At("camera").x;
        }
        Assert.True(cameraTop > 0);
        // Ground and sky are reused: three ground pieces and three skies remain, and the opponent
        // rests between the first ground piece and 10 past the last.
        Renderer[] seen = UnityEngine.Object.FindObjectsOfType<Renderer>();
        float[] ground = seen.Where(r => r.name.StartsWith("bg_")).Select(r => r.transform.position.x).ToArray();
        Assert.Equal(3, ground.Length);
        Assert.Equal(3, seen.Count(r => r.name == "sky(Clone)"));
        Assert.InRange(At("ai").x, ground.Min(), ground.Max() + 10);
        Assert.StartsWith("New customizable unlocked!!\nNew best throw!!", Text("score_ui_text"));
        Assert.EndsWith("Next unlock at: 165.00", Text("score_ui_text"));
    }

    [Fact]
    public void EveryThirdLandingThatIsNoNewBestEndsWithATip()
    {
        Game();
        float distance = Round(0);
        Do("click score_button");
        // The same angle with no animals gives the same distance each time, so later rounds are no
        // new best. The second landing's text has no tip, and the third ends with one.
        Round(0);
        Assert.Equal($"Distance: {distance:0.00}\n\nNext unlock at: 90.00", Text("score_ui_text"));
        Do("click score_button");
        Round(0);
        Assert.Equal($"Distance: {distance:0.00}\nNext unlock at: 90.00\n\nTip: Tap the kick button when you are over the white kick mat.", Text("score_ui_text"));
    }

    [Fact]
    public void PauseFreezesLegRunnerAndOpponentAndPlayGivesTheFlightBack()
    {
        Game();
        // Pause stops the leg, then the runner, then the flying opponent. Play restores the
        // opponent's velocity and spin as they were before the pause.
        Do("click pause_button");
        float leg = Leg();
        Frames(10);
        Assert.Equal(leg, Leg());
        Do("click play_button");
        Aim(0);
        Press(KeyCode.RightArrow);
        Do("click pause_button");
        Vector3 runner = At("player");
        Frames(10);
        Assert.Equal(runner, At("player"));
        Do("click play_button");
        RunAndKick();
        Frames(20);
        Vector2 velocity = Body("ai").velocity;
        float spin = Body("ai").angularVelocity;
        Vector3 opponent = At("ai");
        Do("click pause_button", "wait 0.2");
        Assert.Equal(opponent, At("ai"));
        Do("click play_button");
        Assert.Equal(velocity, Body("ai").velocity);
        Assert.Equal(spin, Body("ai").angularVelocity);
    }
}
