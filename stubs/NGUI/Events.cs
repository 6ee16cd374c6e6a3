// Stand-in for NGUI's events (EventDelegate, UIEventListener, UICamera): a delegate calls the named
// method of its target; the listener forwards the click and press messages the host sends to its
// delegates; the camera's current touch is set by whoever feeds the input (the host).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>Calls the target's parameterless method of that name (public or not, own or inherited).</summary>
    public void Execute()
    {
        if (target) Engine.Send(target, methodName);
    }

    /// <summary>Runs the list with the sender's static `current` set to it, as NGUI does.</summary>
    internal static void Execute<T>(List<EventDelegate> list, T sender, ref T current)
    {
        if (list == null) return;
        var was = current;
        current = sender;
        try { foreach (var d in list.ToList()) d?.Execute(); } finally { current = was; }
    }

    public override bool Equals(object o) =>
        o is EventDelegate d && ReferenceEquals(d.target, target) && d.methodName == methodName;
    public override int GetHashCode() => methodName?.GetHashCode() ?? 0;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public VoidDelegate onClick, onDoubleClick, onDragStart, onDragOver, onDragOut, onDragEnd;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public KeyCodeDelegate onKey;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    // The messages the host sends to the object under the pointer (no key here).
    void OnClick() => onClick?.Invoke(gameObject);
    void OnDoubleClick() => onDoubleClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnDragStart() => onDragStart?.Invoke(gameObject);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    void OnDragEnd() => onDragEnd?.Invoke(gameObject);
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    /// <summary>The camera that saw the current touch: the main camera.</summary>
    public static Camera currentCamera => Camera.main;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    /// <summary>-1 left mouse button, -2 right, -3 middle, 0 and up a finger.</summary>
    public static int currentTouchID = -1;
}
