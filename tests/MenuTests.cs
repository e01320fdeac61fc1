/*
 * Drives the menus around a round: the splash, the score button, the look picker, the tutorial,
 * the leaderboard, the review alert and the success sound. Each test checks what the scene shows,
 * what is printed and the bytes of the save file. Tests that Launch more than once keep the same
 * data folder, so what one boot saves is what the next boot reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheSplashLoadsTheGameKeepsTheBestAndEveryThirdBootShowsMoreApps()
    {
        Launch();
        // The splash is still up after 149 frames, and the 150th frame brings the game scene.
        Frames(149);
        Assert.True(Find("splash_button"));
        Frames(1);
        Assert.True(Find("root"));
        Assert.False(Find("foul_ui"));
        // A first boot shows the tutorial, which closes only after half a second and would
        // otherwise block the tap that Round needs.
        if (Find("tutorial_button")) Do("wait 0.5", "click tutorial_button");
        float best = Round(0);
        // Launch resets the statics but not the save file, so this boot reads back the best that
        // the round just saved. Clicking the splash button skips its 150 frames.
        Launch();
        Do("click splash_button", "wait 0.04");
        Assert.Equal($"Best Kick: {best:0.00}", Root.m_high_score_text.text);
        Assert.Equal(0, Count("More Apps page shown"));
        Launch();
        Do("click splash_button", "wait 0.04");
        Assert.Equal(1, Count("More Apps page shown"));
        // Offsets run 8 plus 4 per uint after the double, so 28 is the sixth uint, which reads 0
        // after this third boot.
        Assert.Equal(0u, BitConverter.ToUInt32(Save(), 28));
    }

    [Fact]
    public void TheScoreButtonStartsTheNextRoundOrAnAdOnceTwoRoundsHaveEnded()
    {
        Game();
        Round(0);
        Do("click score_button");
        // The first landing's score press shows no ad and starts the next round: three dogs are in
        // place, the leg swings again, the opponent is at x 11 and the camera is at 0.
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<DogScript>().Length);
        Assert.Equal(0, Count("Ad: interstitial"));
        Assert.True(Find("giant_leg"));
        Assert.Equal(11, At("ai").x);
        Assert.Equal(0, At("camera").x);
        // Pressing up right after the run starts kicks before the mat, so this round is a miss
        // that ends at missed_button rather than a landing.
        Aim(0);
        Press(KeyCode.RightArrow);
        Press(KeyCode.UpArrow);
        Do("click missed_button");
        Round(0);
        Do("click score_button");
        Assert.Equal(1, Count("Ad: interstitial"));
        Assert.True(Find("giant_leg"));
        Round(0);
        // On the third landing, neither the score press nor the two more_button clicks adds an ad,
        // and the clicks print the More Apps page once.
        Do("click score_button", "click more_button", "click more_button");
        Assert.Equal(1, Count("Ad: interstitial"));
        Assert.Equal(1, Count("More Apps page shown"));
    }

    [Fact]
    public void MoreThanThreeNewBestsSkipTheAdAtTheNextPress()
    {
        Game();
        // Each larger angle kicks farther, so every round here is a new best, and the four score
        // presses log a single interstitial.
        foreach (float up in new[] { 0f, 10, 20, 30 })
        {
            Round(up);
            Assert.StartsWith("New best kick!!", Text("score_ui_text"));
            Do("click score_button");
        }
        Assert.Equal(1, Count("Ad: interstitial"));
    }

    /// <summary>
    /// Returns the names of the buttons a player can press now; a look that is still locked keeps
    /// its button uninteractable.
    /// </summary>
    static string[] Clickable() => UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Where(b => b.interactable).Select(b => b.name).ToArray();

    [Fact]
    public void ALookUnlocksAtItsBestKickAndTheChosenOneIsSavedAndPutBack()
    {
        // A saved best of 100 unlocks bruce_knee but neither shaolin nor hipster. With a best
        // above zero no tutorial shows, so 151 frames reach the game without closing it.
        Saved(100, 0);
        Launch();
        Frames(151);
        Do("click custom_button");
        Assert.Contains("bruce_knee", Clickable());
        Assert.Equal("Unlocked", Text("bruce_knee_text"));
        Assert.DoesNotContain("shaolin", Clickable());
        Assert.DoesNotContain("hipster", Clickable());
        Do("click bruce_knee");
        Assert.False(Find("custom_ui"));
        Assert.Equal("bruce_knee", Root.m_player.GetComponent<Animator>().runtimeAnimatorController.name);
        // Offset 24 is the fifth uint, which becomes 1 after the choice, and the next boot puts
        // bruce_knee back on the player from it.
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 24));
        Launch();
        Frames(151);
        Assert.Equal("bruce_knee", Root.m_player.GetComponent<Animator>().runtimeAnimatorController.name);
    }

    [Fact]
    public void TheHipsterNeedsTheGoalAndAnUnknownKeyStoresTheDefault()
    {
        // The seventh uint, at offset 32, opens hipster. Choosing it dresses the opponent and
        // writes 2 to the uint at offset 20.
        Saved(0, 1);
        Game();
        Do("click custom_button", "click hipster");
        Assert.Equal("hipster", Find("ai").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal(2u, BitConverter.ToUInt32(Save(), 20));
        // A button built by hand with a key that no look uses: pressing it sets m_current_player
        // from 1 back to 0.
        GameObject button = new GameObject("unknown");
        button.AddComponent<UnityEngine.UI.Button>();
        CustomizeButton unknown = button.AddComponent<CustomizeButton>();
        unknown.m_save_key = "unknown";
        unknown.m_char = Root.m_player;
        unknown.m_char_animator = new RuntimeAnimatorController();
        SaveData.m_current_player = 1;
        unknown.CustomButtonPressed();
        Assert.Equal(0u, SaveData.m_current_player);
    }

    [Fact]
    public void TheTutorialShowsOnAFirstPlayBlocksTheTapAndClosesAfterHalfASecond()
    {
        Launch();
        Frames(151);
        // A tap while the tutorial is open leaves the leg swinging, and clicking its button at
        // once does not close it. After half a second the click closes it, and the next tap stops
        // the leg and removes it.
        Press(KeyCode.W);
        Do("click tutorial_button");
        Assert.True(Find("tutorial_ui"));
        Assert.True(Find("giant_leg"));
        Do("wait 0.5", "click tutorial_button");
        Assert.False(Find("tutorial_ui"));
        Press(KeyCode.W);
        Assert.False(Find("giant_leg"));
        // A saved best of 5 counts as an earlier play, so the next boot shows no tutorial.
        Saved(5, 0);
        Launch();
        Frames(151);
        Assert.False(Find("tutorial_ui"));
    }

    [Fact]
    public void TheSignedInPlayerPostsNewBestsInHundredthsAndSeesTheBoard()
    {
        Game();
        Assert.True(Find("options_leaderboard_button"));
        double best = Round(0);
        Assert.True(Find("game_over_all"));
        // The reported score is the best times 100, cast to long. The trailing newline keeps the
        // count from matching longer numbers that begin with the same digits.
        Assert.Equal(1, Count($"Game Center: score {(long)(best * 100)} to kung_fu_kick_high_score\n"));
        Do("click leaderboard_button");
        Assert.Equal(1, Count($"kung_fu_kick_high_score: {(long)(best * 100)}\n"));
    }

    [Fact]
    public void OnlyRateOrNoThanksAnswerTheReview()
    {
        Game();
        // Answer 0 (Later) leaves m_review at 0. Answer 2 (No thanks) writes 1 to the first uint
        // after the double, at offset 8, and opens no URL.
        Do("alert 0", "alert later");
        Assert.Equal(0u, SaveData.m_review);
        Do("alert 2");
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 8));
        Assert.Equal(0, Count("Open URL"));
    }

    [Fact]
    public void ANewBestKickPlaysTheSuccessSound()
    {
        Game();
        // Round(20) is a new best and plays the success sound; the Round(0) after it is no new
        // best and plays none.
        Round(20);
        Assert.Equal(1, Count("Sound: success"));
        Do("click score_button");
        Round(0);
        Assert.Equal(1, Count("Sound: success"));
    }
}
