/*
 * Runs the game loop for a kick-distance game. Each round starts in a kick-angle phase, where a
 * tap stops the rotating giant leg and stores its direction. The move and kick buttons then drive
 * CharacterScript. When the AI lands, AILanded scores the distance against the saved best, updates
 * unlock and tip messages, saves and posts to the leaderboard, and shows a game-over panel. The
 * score button then either restarts with Reset or shows an interstitial ad whose callbacks call
 * Reset. Input handlers share a set of state flags that block taps during pause, ads, tutorial,
 * fouls and after the kick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class RootScript : MonoBehaviour 
{
    public Transform m_foul_ui;
    public Transform m_missed_ui;
    public Text m_high_score_text;
    public Transform m_tutorial_ui;
    public Transform m_camera;
    public Transform m_leaderboard_button;
    public Transform m_kick_button;
    public Transform m_run_button;
    public Transform m_pause_ui;
    /// <summary>
    /// Pause state. m_paused_vel and m_paused_torque hold the AI body's linear and angular
    /// velocity, saved by PauseButtonClicked and restored by PausePlayButtonClicked.
    /// </summary>
    bool m_paused = false;
    Vector2 m_paused_vel;
    float m_paused_torque;

    /// <summary>
    /// Set between StartKickAngle and StopKickAngle. PlayerTapped works only while it is set, and
    /// the kick and move buttons only while it is clear.
    /// </summary>
    bool m_kick_angle_mode;
    public Transform m_giant_leg;
    public Text m_kick_angle_text;

    /// <summary>
    /// Captured when the angle phase ends and read by other scripts through GetLegVector and
    /// GetLegAngle.
    /// </summary>
    Vector3 m_leg_vector;
    float m_leg_angle;
    /// <summary>
    /// Hides the runner, the run and kick buttons and the best label, and shows a freshly reset
    /// giant leg, so the only input left is a tap that ends the phase.
    /// </summary>
    void StartKickAngle()
    {
        Debug.Log("Start kick angle");
        m_kick_angle_mode = true;
        m_kick_angle_text.gameObject.SetActive(true);
        m_player.SetActive(false);
        m_kick_button.gameObject.SetActive(false);
        m_run_button.gameObject.SetActive(false);
        m_high_score_text.gameObject.SetActive(false);
        m_giant_leg.gameObject.SetActive(true);
        m_giant_leg.gameObject.GetComponent<LegScript>().Reset();
    }
    void StopKickAngle()
    {
        Debug.Log("Stop kick angle");
        // The leg's right axis is read before LegScript.StopRotating and before the leg is
        // deactivated, so the stored vector is the direction at the moment of the tap.
        m_leg_vector = m_giant_leg.right;
        m_leg_angle = m_giant_leg.GetComponent<LegScript>().StopRotating();
        m_player.SetActive(true);
        m_kick_angle_mode = false;
        m_kick_angle_text.gameObject.SetActive(false);
        m_kick_button.gameObject.SetActive(true);
        m_run_button.gameObject.SetActive(true);
        m_giant_leg.gameObject.SetActive(false);
        m_high_score_text.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaderboard identifier used by LeaderboardPost.
    /// </summary>
    public static string m_leaderboard_id = "kung_fu_kick_high_score";

	void Start() 
	{
	    // Seeds UnityEngine.Random from the clock, so the shuffle and animal offsets in
	    // TapPointGenerator.CreatePoints, called next, vary between runs.
	    UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
	    GetComponent<TapPointGenerator>().CreatePoints();
		// Takes the best distance from SaveData's static field; AILanded writes new bests back
		// there.
		m_high_score = SaveData.m_high_score;

        TurnOffGameOver();

        m_foul_ui.gameObject.SetActive(false);

        m_custom_ui.gameObject.SetActive(false);

        m_missed_ui.gameObject.SetActive(false);

        m_pause_ui.gameObject.SetActive(false);

        // The tutorial shows on a first play, before any best kick, and blocks input until closed.
        m_tutorial_displayed = m_high_score <= 0;
        m_tutorial_ui.gameObject.SetActive(m_tutorial_displayed);

	    // Two-decimal format, for example a best of 87.5 shows as "Best Kick: 87.50".
	    m_high_score_text.text = "Best Kick: " + String.Format("{0:0.00}", m_high_score);

        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

	    SpawnBestLine();

	    m_failed_strings.Add("\n\nTip: Tap the kick button when you are over the white kick mat.");
	    m_failed_strings.Add("\n\nTip: Tapping the arrow button when you are over the center of red zones moves you faster.");
	    m_failed_strings.Add("\n\nTip: The closer you tap the arrow button to the middle of a red zone, the faster you will go.");
	    m_failed_strings.Add("\n\nTip: Sometimes dogs, bears, and rabbits will help you.");
	    m_failed_strings.Add("\n\nTip: You can customize your opponent or character through the customization menu.");

	    m_bg_generator = GetComponent<BGGenerator>();
        m_bg_generator.CreateBGs();

        // Every round begins in the kick-angle phase; Reset, FoulButtonClicked and
        // MissedButtonClicked also end by calling StartKickAngle.
        StartKickAngle();

        // These must stay in ascending order: the loops in AILanded stop at the first entry above
        // a distance to find the next unlock.
        m_unlock_scores.Add(90);
        m_unlock_scores.Add(165);
        m_unlock_scores.Add(190);


	} //start

    void LeaderboardPost()
    {
        // Reported in hundredths: a best of 87.53 posts 8753, and because the cast truncates,
        // 87.539 also posts 8753.
        Social.ReportScore((long)(m_high_score * 100), m_leaderboard_id, LeaderboardPostCallback);
    }
    void LeaderboardPostCallback(bool success)
    { Debug.Log("LeaderboardPost: " + success); }

    void ShowLeaderBoard()
    { Debug.Log("LeaderBoardShowAuth"); Social.ShowLeaderboardUI(); }

    public GameObject m_ai;
    public GameObject m_player;
    public GameObject m_throw_line;
    public Transform m_best_line;

    public Transform m_game_over_bg_none;
    public Transform m_game_over_bg_share_only;
    public Transform m_game_over_bg_leaderboard_only;
    public Transform m_game_over_bg_all;
    bool m_game_over_displayed = false;
    public Transform m_custom_ui;
    
    void TurnOffGameOver()
    {
        m_game_over_bg_none.gameObject.SetActive(false);
        m_game_over_bg_share_only.gameObject.SetActive(false);
        m_game_over_bg_leaderboard_only.gameObject.SetActive(false);
        m_game_over_bg_all.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows exactly one of the four game-over backgrounds, chosen by whether authentication in
    /// SplashScript succeeded and whether sharing is available. TurnOffGameOver first hides any
    /// panel left from before.
    /// </summary>
    void TurnOnGameOver()
    {
        TurnOffGameOver();
        bool share = IOSBridge.CanShare();
        if (m_auth_worked && share) m_game_over_bg_all.gameObject.SetActive(true);
        else if (m_auth_worked) m_game_over_bg_leaderboard_only.gameObject.SetActive(true);
        else if (share) m_game_over_bg_share_only.gameObject.SetActive(true);
        else m_game_over_bg_none.gameObject.SetActive(true);
    }

    void Update()
    {
        // While the tutorial is up, time is counted so Tutorial1ButtonClicked can ignore taps in
        // its first half second, and the rest of Update is skipped.
        if (m_tutorial_displayed)
        { m_ttl_tutorial += Time.deltaTime; return; }


    }

    bool m_tutorial_displayed = false;
    float m_ttl_tutorial = 0f;

    /// <summary>
    /// The single live best-line marker; SpawnBestLine destroys it before placing a new one.
    /// </summary>
    Transform m_best_line_spawned = null;
    BGGenerator m_bg_generator;

    /// <summary>
    /// Places the marker at throw-line x plus the best distance, keeping the template's y. For
    /// example, a throw line at x = -3 and a best of 87.5 put it at x = 84.5, labelled "87.50".
    /// With no best yet (0 or less), the old marker is still destroyed but no new one is spawned.
    /// </summary>
    void SpawnBestLine()
    {
        if (m_best_line_spawned)
        { Destroy(m_best_line_spawned.gameObject); }

        if (m_high_score <= 0) return;

        m_best_line_spawned = null;

        Vector2 new_pos = m_best_line.transform.position;
        new_pos.x = (float)m_high_score + m_throw_line.transform.position.x;
        m_best_line_spawned = Instantiate(m_best_line, new_pos, Quaternion.identity) as Transform;

        Text text = m_best_line_spawned.gameObject.GetComponentInChildren<Text>();
        
        if (!text) return;

        text.text = String.Format("{0:0.00}", m_high_score);
    }

    //Scripts call these event handlers on the root script.
    public void PlaneLaunched()
    { }

    //Scripts call these event handlers on the root script.
    public void AILanded()
    {
        // Every landing counts toward the ad threshold and the tip cycle, whether or not it beats
        // the best.
        ++m_ad_count;
        ++m_tip_count;

        // Distance is measured from the throw line; a landing behind it would be negative and is
        // clamped to 0 below.
        float distance = m_ai.transform.position.x - m_throw_line.transform.position.x;

        TurnOnGameOver();

        if (distance < 0)
            distance = 0f;

        // The score text is looked up by name on each landing. If it is missing, the messages are
        // skipped, but the score is still saved and posted.
        Text txt = null;
        GameObject score_ui = GameObject.Find("score_ui_text");
        if (score_ui) {
            txt = score_ui.GetComponent<Text>();
        }
        // The comparison is strict, so tying the best takes the else branch.
        if (distance > m_high_score)
        {
            //is this the next greatest unlock

            float next_unlock = 0;
            // Finds the next goal, the first unlock score above this distance. With 90, 165 and
            // 190, a distance of 100 gives 165; past 190 it stays 0 and no "Next unlock" line is
            // added.
            for( int i = 0; i < m_unlock_scores.Count; ++i )
            {
                if( distance < m_unlock_scores[i] )
                {
                    next_unlock = m_unlock_scores[i];
                    break;
                }
            }

            // A new unlock is either the goal reached this round (set by KickGoalReached) or an
            // unlock score crossed: one above the old best and at most the new distance. For
            // example, an old best of 80 and a distance of 100 cross 90.
            bool is_new_unlock = m_sc2_new_unlock;
            if( !is_new_unlock )
            {
                for (int i = 0; i < m_unlock_scores.Count; ++i)
                {
                    Debug.Log("score " + m_unlock_scores[i]);
                    if (m_unlock_scores[i] > m_high_score
                        && m_unlock_scores[i] <= distance)
                    {
                        is_new_unlock = true;
                        break;
                    }
                }
            }

            // Counts new bests; ScoreButtonClicked uses it to skip the ad.
            ++m_success_count;

            if (txt) {
                if (is_new_unlock) {
                    txt.text = "New customizable unlocked!!\nNew best throw!!\n\nDistance: " + String.Format("{0:0.00}", distance); 
                }
                else {
                    txt.text = "New best kick!!\n\nDistance: " + String.Format("{0:0.00}", distance); 
                }
                if (next_unlock != 0) {
                    txt.text += "\nNext unlock at: " + String.Format("{0:0.00}", next_unlock);
                }
            }

            // The best is replaced only after the unlock checks, which need the old value.
            m_high_score = distance;
            m_high_score_text.text = "Best Kick: " + String.Format("{0:0.00}", m_high_score);
            SaveData.m_high_score = m_high_score;
            // Every third new best asks for a review, until the player answers Rate or No thanks.
            if (SaveData.m_review == 0 && ++SaveData.m_review_count >= 3)
            {
                // The counter restarts only when the prompt is shown. A nonzero m_review, set in
                // AlertClicked, short-circuits the condition so the counter stops growing.
                SaveData.m_review_count = 0;
                IOSBridge.AddNotification("Enjoying the game?", "Please rate it in the App Store.", "Later", "Rate", "No thanks");
            }
            // This one save stores the new best, the review fields and any hipster unlock flag.
            SaveData.Save();
            m_camera.GetComponent<CameraPan>().PlayAudio();
            LeaderboardPost();
        }
        else
        {
            // The best did not change, so the next goal is the first unlock score above the
            // current best.
            float next_unlock = 0;
            for (int i = 0; i < m_unlock_scores.Count; ++i)
            {
                if (m_high_score < m_unlock_scores[i])
                {
                    next_unlock = m_unlock_scores[i];
                    break;
                }
            }

            if (txt) {
                if (m_sc2_new_unlock) {
                    txt.text = "Hipster unlocked!!\n\nDistance: " + String.Format("{0:0.00}", distance); 
                }
                else {
                    txt.text = "Distance: " + String.Format("{0:0.00}", distance);
                }
            }

            //if we've failed 3 times we can try unborking
            if( m_tip_count % 3 == 0 && !m_sc2_new_unlock)
            {
                if (txt && next_unlock != 0)
                {
                    txt.text += "\nNext unlock at: " + String.Format("{0:0.00}", next_unlock);
                }
                if (txt) {
                    txt.text += m_failed_strings[m_failed_index];
                }
                ++m_failed_index;
                if (m_failed_index >= m_failed_strings.Count) { m_failed_index = 0; }
            }
            else if (txt && next_unlock != 0)
            {
                txt.text += "\n\nNext unlock at: " + String.Format("{0:0.00}", next_unlock);
            }
        }

        // KickGoalReached set the persisted flag in SaveData; saving here keeps it even when no
        // new best triggered the save above.
        if (m_sc2_new_unlock)
        {
            //save unlock
            SaveData.Save();
        }
    }
    /// <summary>
    /// PlayerFouled and PlayerMissed share m_player_fouled, which blocks every input handler until
    /// FoulButtonClicked or MissedButtonClicked clears it. Both also count toward the ad threshold.
    /// </summary>
    public void PlayerFouled()
    {
        Debug.Log("PLAYER FOULED");
        ++m_ad_count;
        m_player_fouled = true;
        m_foul_ui.gameObject.SetActive(true);
    }
    public void PlayerMissed()
    {
        Debug.Log("PLAYER MISSED");
        ++m_ad_count;
        m_player_fouled = true;
        m_missed_ui.gameObject.SetActive(true);
    }
    public bool GetPlayerFouled()
    { return m_player_fouled; }

    private bool m_player_fouled = false;

    public double m_high_score = 0.0;
    private uint m_success_count = 0;
    public static bool m_auth_worked = false;

    int m_tip_count = 0;
    int m_failed_index = 0;
    List<string> m_failed_strings = new List<string>();

    /// <summary>
    /// ScoreButtonClicked may show an interstitial once m_ad_count (landings, fouls and misses)
    /// reaches this value. m_ad marks an ad in progress, blocks input and makes the ad callbacks
    /// call Reset.
    /// </summary>
    uint m_add_threshold = 2;
    uint m_ad_count = 0;
    bool m_ad = false;

    /// <summary>
    /// Full restart: clears the round flags, rebuilds the backgrounds, resets the AI, player and
    /// camera, caches ads again, repositions the best line and re-enters the kick-angle phase.
    /// </summary>
    void Reset()
    {
        m_sc2_new_unlock = false;
        m_kicked = false;
        m_bg_generator.DeleteBGs();
        m_bg_generator.CreateBGs();
		AICharScript ai_char_script = m_ai.GetComponent<AICharScript>();
        ai_char_script.Reset();
		CharacterScript player_script = m_player.GetComponent<CharacterScript>();
        player_script.Reset();
		CameraPan script = m_camera.gameObject.GetComponent<CameraPan> ();
		script.Reset ();
		ChartboostSDK.Chartboost.cacheInterstitial( ChartboostSDK.CBLocation.Default );
	    ChartboostSDK.Chartboost.cacheMoreApps( ChartboostSDK.CBLocation.Default );

	    SpawnBestLine();

	    StartKickAngle();
    }

    //button event handlers
    public void ScoreButtonClicked()
    {
        TurnOffGameOver();

        // Once more than three new bests have built up (four or more), the ad is skipped this time
        // and the count restarts.
        if (m_success_count > 3)
        {
            //after successful landing, kill ads!!
            m_success_count = 0;
            Reset();
        }
        else if( m_ad_count >= m_add_threshold && ChartboostSDK.Chartboost.hasInterstitial( ChartboostSDK.CBLocation.Default ) ) {
            m_ad = true;
            ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
        }
        else {
            Reset();
        }
    }
    /// <summary>
    /// A lighter restart than Reset: backgrounds, best line and ad caching stay as they are, and
    /// only the actors, camera and round flags reset. MissedButtonClicked works the same way.
    /// </summary>
    public void FoulButtonClicked()
    {
        m_player_fouled = false;
        m_foul_ui.gameObject.SetActive(false);
        AICharScript ai_char_script = m_ai.GetComponent<AICharScript>();
        ai_char_script.Reset();
        CharacterScript player_script = m_player.GetComponent<CharacterScript>();
        player_script.Reset();
        CameraPan script = m_camera.gameObject.GetComponent<CameraPan>();
        script.Reset();
        m_kicked = false;
        m_sc2_new_unlock = false;

        StartKickAngle();
    }
    public void MissedButtonClicked()
    {
        m_player_fouled = false;
        m_missed_ui.gameObject.SetActive(false);
        AICharScript ai_char_script = m_ai.GetComponent<AICharScript>();
        ai_char_script.Reset();
        CharacterScript player_script = m_player.GetComponent<CharacterScript>();
        player_script.Reset();
        CameraPan script = m_camera.gameObject.GetComponent<CameraPan>();
        script.Reset();
        m_kicked = false;
        m_sc2_new_unlock = false;

        StartKickAngle();
    }

    public void Tutorial1ButtonClicked()
    {
        // Taps before Update has counted 0.5 s of tutorial display are ignored. The tutorial
        // object is then destroyed rather than hidden.
        if( m_ttl_tutorial < 0.5 ) { return; }
        GameObject tutorial_ui = GameObject.Find("tutorial_ui");
        Destroy(tutorial_ui);
        m_tutorial_displayed = false;
    }

    public void ShareButtonClicked()
    {
        // Shares the best-kick label's text, for example "Best Kick: 87.50".
        IOSBridge.ShowShare(m_high_score_text.text);
    }

    /// <summary>
    /// Subscribes the ad callbacks to Chartboost's static events, and OnDisable removes the same
    /// set. SaveData.Start raises m_boot_count once per launch; at 3 or more, the more-apps screen
    /// is offered and the count restarts.
    /// </summary>
    void OnEnable()
    {
        ChartboostSDK.Chartboost.cacheMoreApps( ChartboostSDK.CBLocation.Default );
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
        ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        ChartboostSDK.Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;

        if (SaveData.m_boot_count >= 3)
        {
            MoreButtonClicked();
            SaveData.m_boot_count = 0;
            SaveData.Save();
        }
    }

    void OnDisable()
    {
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
        ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
        ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

        ChartboostSDK.Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
    }

    /// <summary>
    /// A failed load also clears m_ad and resets the round. Unlike the next three handlers, it
    /// leaves m_ad_count as it is, so the next score press tries again.
    /// </summary>
    void didFailToLoadInterstitial( ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error )
    {
        Debug.Log( string.Format( "didFailToLoadInterstitial: {0} at location {1}", error, location ) );
        if( m_ad ) {
            m_ad = false;
            Reset();
        }
    }
    /// <summary>
    /// Dismiss, close and click all clear the ad count and, if this script requested the ad,
    /// restart the round.
    /// </summary>
    void didDismissInterstitial( ChartboostSDK.CBLocation location )
    {
        Debug.Log("didDismissInterstitial: " + location);
        m_ad_count = 0;
        if( m_ad ) {
            m_ad = false;
            Reset();
        }
    }
    void didCloseInterstitial( ChartboostSDK.CBLocation location )
    {
        Debug.Log("didCloseInterstitial: " + location);
        m_ad_count = 0;
        if( m_ad ) {
            m_ad = false;
            Reset();
        }
    }
    void didClickInterstitial( ChartboostSDK.CBLocation location )
    {
        Debug.Log("didClickInterstitial: " + location);
        m_ad_count = 0;
        if( m_ad ) {
            m_ad = false;
            Reset();
        }
    }
    void didCacheInterstitial( ChartboostSDK.CBLocation location )
    { Debug.Log("didCacheInterstitial: " + location); }
    /// <summary>
    /// Both handlers always allow the ad to display.
    /// </summary>
    bool shouldDisplayInterstitial( ChartboostSDK.CBLocation location )
    { Debug.Log("shouldDisplayInterstitial: " + location); return true; }
    bool shouldDisplayMoreApps(ChartboostSDK.CBLocation location)
    { Debug.Log("shouldDisplayMoreApps: " + location); return true; }
    void didDisplayInterstitial( ChartboostSDK.CBLocation location )
    { Debug.Log("didDisplayInterstitial: " + location); }

    //Event handler for the alert event.
    public void AlertClicked(string id)
    {
        // Id 1 opens the store page and id 2 declines; both set m_review to 1, which stops the
        // prompt in AILanded. Any other id or non-numeric text changes nothing, so the prompt
        // comes back.
        int id_int = 0;

        if (Int32.TryParse(id, out id_int))
        {
            if (id_int == 1)
            {
                SaveData.m_review = 1;
                SaveData.Save();
                Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
            }
            else if (id_int == 2)
            {
                SaveData.m_review = 1;
                SaveData.Save();
            }
        }
    }


    public void LeaderBoardButtonClicked()
    {
        ShowLeaderBoard();
    }

    public void CustomButtonClicked()
    {
        m_custom_ui.gameObject.SetActive(true);
    }
    public void CustomPlayButtonClicked()
    {
        m_custom_ui.gameObject.SetActive(false);
    }

    public void MoreButtonClicked()
    {
        // Shown only if a more-apps page is cached; otherwise the press does nothing.
        if (ChartboostSDK.Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
        }
    }

    public void PlayerTapped()
    {
        // Ends the angle phase only while it is active and no pause, ad, tutorial, foul or kick
        // blocks input.
        if (!m_kick_angle_mode || m_paused || m_game_over_displayed || m_ad || m_tutorial_displayed || m_player_fouled || m_kicked) return;

        Debug.Log("Player tapped");
        StopKickAngle();
    }

    bool m_kicked = false;
    public void KickButtonPressed()
    {
        // One kick per round: m_kicked then blocks further kicks and moves until a reset clears
        // it.
        if (m_kick_angle_mode || m_paused || m_game_over_displayed || m_ad || m_tutorial_displayed || m_player_fouled || m_kicked) return;

        m_player.GetComponent<CharacterScript>().Kick();
        m_kicked = true;
    }
    public void MoveButtonPressed()
    {
        if (m_kick_angle_mode || m_paused || m_game_over_displayed || m_ad || m_tutorial_displayed || m_player_fouled || m_kicked) return;

        // Each press both starts movement and registers a forward tap with CharacterScript.
        m_player.GetComponent<CharacterScript>().StartMoving();
        m_player.GetComponent<CharacterScript>().ForwardTapped();
    }

    public Vector3 GetLegVector() { return m_leg_vector; }
    public float GetLegAngle() { return m_leg_angle; }

    public void PauseButtonClicked()
    {
        // A second press while paused does nothing. Pausing makes the player's body kinematic, and
        // saves and then sleeps the AI body.
        if( m_paused ) return;

        m_paused = true;

        Debug.Log("PAUSED: "+m_paused);

        if ( m_paused )
        { 
            m_pause_ui.gameObject.SetActive(true);

            m_player.rigidbody2D.isKinematic = true;
            m_paused_vel = m_ai.rigidbody2D.velocity;
            Debug.Log("paused velocity " + m_paused_vel.x + " " + m_paused_vel.y);
            m_paused_torque = m_ai.rigidbody2D.angularVelocity;
            m_ai.rigidbody2D.Sleep();
        }
    }
    public void PausePlayButtonClicked()
    { 
        m_paused = false;
        m_pause_ui.gameObject.SetActive(false);

        m_player.rigidbody2D.isKinematic = false;
        // The AI body is woken before its saved velocities are applied back.
        m_ai.rigidbody2D.WakeUp();
        Debug.Log("paused velocity " + m_paused_vel.x + " " + m_paused_vel.y);
        m_ai.rigidbody2D.velocity = m_paused_vel;
        m_ai.rigidbody2D.angularVelocity = m_paused_torque;
    }

    public bool IsPaused()
    { return m_paused; }

    bool m_sc2_new_unlock = false;
    public void KickGoalReached()
    {
        // The persisted flag makes this unlock happen only once across all sessions.
        // m_sc2_new_unlock marks it for this round's message and save, and the resets clear it.
        if (SaveData.m_hipster_unlocked == 0) {
            SaveData.m_hipster_unlocked = 1;
            m_sc2_new_unlock = true;
        }
    }

    List<float> m_unlock_scores = new List<float>();
} //rootscript
