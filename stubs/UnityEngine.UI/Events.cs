// Stand-in for UnityEngine.Events (UnityEvent, UnityAction: listeners really are called), plus the
// placeholders that let `using UnityEngine.EventSystems;` and `using UnityEngine.UIElements;`
// compile. It does no rendering.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => mListeners.Add(call);
        public void RemoveListener(UnityAction call) => mListeners.Remove(call);
        public void RemoveAllListeners() => mListeners.Clear();
        public void Invoke() { foreach (var l in mListeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Placeholder: src/ imports the namespace but uses nothing from it.</summary>
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.UIElements
{
    /// <summary>Placeholder: src/ imports the namespace but uses nothing from it.</summary>
    public class VisualElement { }
}
