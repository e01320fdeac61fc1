// Stand-in for Unity's UI (UnityEngine.UI): a text's string, and a button that the host clicks,
// which calls its listeners as the scene wired them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners) Engine.Guard(call); }
        }
    }
}
