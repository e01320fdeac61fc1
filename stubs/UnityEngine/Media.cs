// Stand-in for the Unity engine's animation and sound (Animator, RuntimeAnimatorController,
// AudioSource, AudioClip): the animator keeps its parameters and the state last played, and a
// sound that plays prints the clip's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        static Dictionary<int, string> states = new Dictionary<int, string>();
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        string played = "";
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool on) && on;
        public void Play(int stateNameHash) { played = states[stateNameHash]; }

        public static int StringToHash(string name)
        {
            int hash = name.Aggregate(17, (h, ch) => h * 31 + ch);
            states[hash] = name;
            return hash;
        }

        // Host side: the look, the parameters that are on and the state last played, as a person sees them.
        public string state => string.Join(" ", new[] { runtimeAnimatorController?.name }
            .Concat(parameters.Where(p => p.Value).Select(p => p.Key)).Append(played).Where(s => !string.IsNullOrEmpty(s)));
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            if (clip) Console.WriteLine("Sound: " + clip.name);
        }
    }
}
