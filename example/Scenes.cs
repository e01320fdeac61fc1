// The engine's part that Unity's scene files play: creates the objects of the scenes "splash" and
// "game", sets every inspector field and wires each button's click to its handler. Art, sounds and
// animator controllers are named blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register maps each scene name to a builder. Engine runs the builder with its loading flag set,
/// so AddComponent wakes nothing while it runs, and every field filled at the end of Game is
/// already in place when Load wakes the components. Load wakes components in creation order, so
/// objects made earlier get Awake first. The small helpers make named objects, give them colliders,
/// renderers, labels and click handlers, and return what RootScript and the other scripts store.
/// Objects handed to Engine.Prefab leave the scene along with their children. They are never woken
/// there and exist only as templates for Instantiate.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // AddScene overwrites an earlier builder of the same name. These names are what
        // Engine.Start and any level load must use.
        Engine.AddScene("splash", Splash);
        Engine.AddScene("game", Game);
    }

    static void Splash()
    {
        // Created first, so its Awake runs before the splash script's Awake when Load wakes the
        // scene.
        Make("save_data").AddComponent<SaveData>();
        Make("splash").AddComponent<SplashScript>();
        GameObject button = Make("splash_button");
        Click(button, button.AddComponent<SplashButton>().HandleClick);
    }

    static void Game()
    {
        // One controller object per look name, shared by the player, the ai, the customize buttons
        // and custom_looks. Look shows that name in each animator's state.
        Dictionary<string, RuntimeAnimatorController> looks = new Dictionary<string, RuntimeAnimatorController>();
        foreach (string name in new[] { "default_player", "bruce_knee", "shaolin", "red_ninja", "blue_ninja", "hipster", "boss" })
            looks[name] = new RuntimeAnimatorController { name = name };

        // A non-trigger collider without a Rigidbody2D, so the engine's physics treats it as
        // floor. At 20000 by 2 centered at (0, -8), its top is at y = -7 and it reaches from x =
        // -10000 to 10000.
        Box(Make("ground", 0, -8), 20000, 2, false);
        GameObject camera = Make("camera");
        camera.AddComponent<CameraPan>().m_success_sound = Clip("success");
        GameObject leg = Make("giant_leg", 0, -3);
        leg.AddComponent<LegScript>().m_crash_sound = Clip("crash");
        Show(leg, 4, 1);
        leg.AddComponent<AudioSource>();

        GameObject player = Make("player", -14, -6.4f);
        CharacterScript runner = player.AddComponent<CharacterScript>();
        // With gravity scale 0 the player is not pulled toward the ground.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(player, 1, 1, false);
        Show(player, 1, 1);
        // The feet have no Rigidbody2D of their own, so the engine's body lookup falls back to the
        // parent's and counts this box as part of the player. Their world position is -6.8, an
        // offset of -0.4 below the player that moves with it.
        Box(Make("player_feet", -14, -6.8f, player), 0.4f, 0.2f, false);
        player.AddComponent<Animator>().runtimeAnimatorController = looks["default_player"];
        player.AddComponent<AudioSource>();

        GameObject ai = Make("ai", 11, -6.4f);
        AICharScript opponent = ai.AddComponent<AICharScript>();
        ai.AddComponent<Rigidbody2D>();
        Box(ai, 1, 1, false);
        Show(ai, 1, 1);
        ai.AddComponent<Animator>().runtimeAnimatorController = looks["red_ninja"];
        ai.AddComponent<AudioSource>();

        GameObject line = Make("throw_line", 8, -6.5f);
        // The player reference here is the scene object, not a copy.
        line.AddComponent<KickLineScript>().m_player = player;
        // A trigger 4 wide centered at x = 8, so it spans x = 6 to 10.
        Box(line, 4, 1, true);
        Show(line, 4, 0.1f);
        // Empty markers whose transforms go to the tap generator as the start and end positions, x
        // = -10 and x = 5.
        GameObject tapStart = Make("tap_start", -10, -6.5f), tapEnd = Make("tap_end", 5, -6.5f);
        // Nine spawn points 15 apart from x = 30, with tags cycling dog, bear, rabbit. For
        // example, i = 4 gives x = 90 with bear_spawn.
        for (int i = 0; i < 9; ++i) Make("spawn", 30 + 15 * i, -5).tag = new[] { "dog_spawn", "bear_spawn", "rabbit_spawn" }[i % 3];

        GameObject tap = Make("tap_zone", 0, -6.5f);
        tap.AddComponent<TapPointScript>();
        Box(tap, 2, 1, true);
        Show(tap, 2, 0.1f);
        GameObject effect = Make("tap_effect");
        Show(effect, 0.5f, 0.5f);
        GameObject bg1 = Make("bg_1", 0, -9), bg2 = Make("bg_2", 0, -9), sky = Make("sky", 0, 8);
        Show(bg1, 20, 4);
        Show(bg2, 20, 4);
        Show(sky, 20, 10);
        // All three share the same place and sizes. They become prefabs below, so that place
        // matters only when a copy is made without a new position.
        GameObject dog = Animal<DogScript>("dog"), bear = Animal<BearScript>("bear"), rabbit = Animal<RabbitScript>("rabbit");
        GameObject best = Make("best_line", 0, -6);
        Show(best, 0.1f, 2);
        // A child of best_line, so when best_line becomes a prefab each copy carries its own text.
        Make("best_line_text", 0, -4.5f, best).AddComponent<Text>();

        // RootScript and both generators share this object, which the alert command finds by the
        // name root.
        GameObject root = Make("root");
        RootScript rs = root.AddComponent<RootScript>();
        TapPointGenerator taps = root.AddComponent<TapPointGenerator>();
        BGGenerator bgs = root.AddComponent<BGGenerator>();
        Make("input").AddComponent<InputHandler>().m_player = player;

        // A null parent makes a top-level object. The text here is only the starting value shown
        // before any script changes it.
        rs.m_high_score_text = Label("high_score_text", "Best Kick: 0.00", null);
        rs.m_kick_angle_text = Label("kick_angle_text", "Tap to fix the kick angle", null);
        rs.m_kick_button = Button("kick_button", rs.KickButtonPressed, null);
        rs.m_run_button = Button("run_button", rs.MoveButtonPressed, null);
        Button("pause_button", rs.PauseButtonClicked, null);
        Button("custom_button", rs.CustomButtonClicked, null);
        Button("more_button", rs.MoreButtonClicked, null);
        // Each panel has a text child named after it with "_text" and one button. RootScript keeps
        // the panel's transform.
        rs.m_foul_ui = Panel("foul_ui", "Foul! You ran past the kick mat.", "foul_button", rs.FoulButtonClicked);
        rs.m_missed_ui = Panel("missed_ui", "Missed! Kick over the white kick mat.", "missed_button", rs.MissedButtonClicked);
        rs.m_pause_ui = Panel("pause_ui", "Paused", "play_button", rs.PausePlayButtonClicked);
        rs.m_tutorial_ui = Panel("tutorial_ui", "Tap to fix the kick angle, run over the red zones, kick over the white mat.", "tutorial_button", rs.Tutorial1ButtonClicked);
        GameObject options = Make("options_ui");
        rs.m_leaderboard_button = Button("options_leaderboard_button", rs.LeaderBoardButtonClicked, options);
        // The same button transform goes to both RootScript and optionsscript.
        options.AddComponent<optionsscript>().lb_button = rs.m_leaderboard_button;
        // All four variants contain a score_ui_text and a score_button with the same names. A
        // click by name therefore reaches the first active one in creation order.
        rs.m_game_over_bg_none = GameOver("game_over_none", rs, false, false);
        rs.m_game_over_bg_share_only = GameOver("game_over_share_only", rs, true, false);
        rs.m_game_over_bg_leaderboard_only = GameOver("game_over_leaderboard_only", rs, false, true);
        rs.m_game_over_bg_all = GameOver("game_over_all", rs, true, true);

        GameObject custom = Make("custom_ui");
        rs.m_custom_ui = custom.transform;
        // The number is the score shown on the button's label. -1 labels the hipster look with
        // "Reach the goal" instead.
        Customize("default_player", 0, looks, player, ai, custom);
        Customize("red_ninja", 0, looks, player, ai, custom);
        Customize("bruce_knee", 90, looks, player, ai, custom);
        Customize("shaolin", 165, looks, player, ai, custom);
        Customize("blue_ninja", 190, looks, player, ai, custom);
        Customize("boss", 190, looks, player, ai, custom);
        Customize("hipster", -1, looks, player, ai, custom);
        Button("custom_play_button", rs.CustomPlayButtonClicked, custom);
        // Holds the extra looks for the player and the ai, plus both characters.
        SetCustomScript saved = Make("custom_looks").AddComponent<SetCustomScript>();
        saved.m_char_animator_2 = looks["bruce_knee"];
        saved.m_char_animator_3 = looks["shaolin"];
        saved.m_ai_animator_2 = looks["blue_ninja"];
        saved.m_ai_animator_3 = looks["hipster"];
        saved.m_ai_animator_4 = looks["boss"];
        saved.m_char = player;
        saved.m_ai = ai;

        // Wired after every object exists, so each reference points to a finished object.
        rs.m_camera = camera.transform;
        rs.m_giant_leg = leg.transform;
        rs.m_ai = ai;
        rs.m_player = player;
        rs.m_throw_line = line;
        // Taken out of the scene here, so best lines appear only as copies.
        rs.m_best_line = Engine.Prefab(best);
        runner.m_camera = camera.transform;
        runner.m_root = root;
        runner.m_player_tapped_prefab = Engine.Prefab(effect);
        runner.m_ai_char = ai.transform;
        runner.m_kick_1 = Clip("kick_1");
        runner.m_kick_2 = Clip("kick_2");
        runner.m_punch_1 = Clip("punch");
        runner.m_miss = Clip("miss");
        opponent.m_root = root;
        opponent.m_player = player;
        opponent.m_camera = camera.transform;
        opponent.m_crash_sound = Clip("crash");
        // The tap zone and, below, the three animals leave the scene the same way and appear only
        // through the generator's copies.
        taps.m_tap_prefab = Engine.Prefab(tap);
        taps.m_tap_start = tapStart.transform;
        taps.m_tap_end = tapEnd.transform;
        taps.m_dog = Engine.Prefab(dog);
        taps.m_bear = Engine.Prefab(bear);
        taps.m_rabbit = Engine.Prefab(rabbit);
        bgs.m_bg_1_prefab = Engine.Prefab(bg1);
        bgs.m_bg_2_prefab = Engine.Prefab(bg2);
        bgs.m_sky_prefab = Engine.Prefab(sky);
        bgs.m_ai = ai.transform;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates. The transform
    /// stores them as an offset from the parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static void Show(GameObject go, float width, float height)
    {
        // Only objects given a Renderer here are listed by Look as drawn.
        go.AddComponent<Renderer>().size = new Vector2(width, height);
    }

    /// <summary>
    /// Makes a new clip object on each call, so the two crash clips are distinct objects with the
    /// same name.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Click(GameObject go, Action handler)
    {
        go.AddComponent<Button>().onClick.AddListener(handler);
    }

    static Transform Button(string name, Action handler, GameObject parent)
    {
        GameObject go = Make(name, 0, 0, parent);
        Click(go, handler);
        return go.transform;
    }

    static Text Label(string name, string text, GameObject parent)
    {
        Text label = Make(name, 0, 0, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Transform Panel(string name, string text, string button, Action handler)
    {
        GameObject panel = Make(name);
        Label(name + "_text", text, panel);
        Button(button, handler, panel);
        return panel.transform;
    }

    static Transform GameOver(string name, RootScript rs, bool share, bool leaderboard)
    {
        GameObject panel = Make(name);
        Label("score_ui_text", "", panel);
        Button("score_button", rs.ScoreButtonClicked, panel);
        if (share) Button("share_button", rs.ShareButtonClicked, panel);
        if (leaderboard) Button("leaderboard_button", rs.LeaderBoardButtonClicked, panel);
        return panel.transform;
    }

    /// <summary>
    /// The new() constraint is required because AddComponent creates the script itself.
    /// </summary>
    static GameObject Animal<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject animal = Make(name, 0, -5);
        animal.AddComponent<T>();
        Box(animal, 8, 4, true);
        Show(animal, 1, 1);
        animal.AddComponent<Animator>();
        return animal;
    }

    static void Customize(string key, double score, Dictionary<string, RuntimeAnimatorController> looks, GameObject player, GameObject ai, GameObject menu)
    {
        GameObject go = Make(key, 0, 0, menu);
        CustomizeButton look = go.AddComponent<CustomizeButton>();
        look.m_score = score;
        look.m_save_key = key;
        // Only these three keys fill the runner's animator field; any other key, red_ninja
        // included, fills the ai's.
        bool runner = key == "default_player" || key == "bruce_knee" || key == "shaolin";
        if (runner) look.m_char_animator = looks[key]; else look.m_ai_animator = looks[key];
        look.m_char = player;
        look.m_ai = ai;
        // A score of 90 labels the button "Kick 90".
        look.m_score_text = Label(key + "_text", score < 0 ? "Reach the goal" : "Kick " + score, go);
        Click(go, look.CustomButtonPressed);
    }
}
