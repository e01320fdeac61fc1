// Stand-in for the Unity engine's services to scripts (Debug, Time, Input, Application,
// WaitForSeconds) and for Game Center behind Social: local, plain, printing what a person would
// see or hear.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime => Engine.Step;
    }

    public enum KeyCode { RightArrow, UpArrow, W }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool nextTouch, touch;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touch ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };

        // Host side: a key goes down, or a touch begins, for the next frame only.
        public static void PressKey(KeyCode key) { next.Add(key); }
        public static void BeginTouch() { nextTouch = true; }

        internal static void NextFrame(bool start)
        {
            down = start ? next : new HashSet<KeyCode>();
            touch = start && nextTouch;
            if (start) { next = new HashSet<KeyCode>(); nextTouch = false; }
        }
    }

    public static class Application
    {
        // Set by the host: the example's argument, a test's temporary folder.
        public static string persistentDataPath { get; set; } = ".";

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class LocalUser
    {
        internal bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Game Center: player signed in");
            callback(true);
        }
    }

    public static class Social
    {
        internal static Dictionary<string, long> boards = new Dictionary<string, long>();
        public static LocalUser localUser { get; internal set; } = new LocalUser();

        // Keeps the board's best; before the player signs in the report fails.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok && (!boards.TryGetValue(board, out long best) || score > best)) boards[board] = score;
            Console.WriteLine("Game Center: score " + score + " to " + board + (ok ? "" : " refused, not signed in"));
            callback(ok);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Game Center leaderboards:");
            foreach (KeyValuePair<string, long> board in boards) Console.WriteLine("  " + board.Key + ": " + board.Value);
        }
    }
}
