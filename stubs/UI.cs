// Stand-in for the engine's UI components: texts, images, buttons with their click events, and
// input fields. The host lists the visible ones and clicks buttons for the user.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }

        /// <summary>A copy whose listeners on mapped objects call the mapped objects.</summary>
        internal UnityEvent Remapped(Func<object, object> map)
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            copy.calls = calls.Select(c => map(c.Target) == c.Target ? c
                : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(c.Target), c.Method)).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
