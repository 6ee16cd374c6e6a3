// Stand-in for NGUI's layout and motion helpers (UIGrid, UITable, UIScrollView, UICenterOnChild,
// UIWrapContent, UITweener, AnimationOrTween, UIAtlas, UISpriteData): children are laid out in
// order at fixed steps, tweens run their factor over their duration, atlases answer blank sprites.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    /// <summary>Active children side by side, in order, one cell apart.</summary>
    public void Reposition() => NGUITools.LayOut(transform, new Vector3(cellWidth, 0, 0));
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

public class UITable : MonoBehaviour
{
    public float padding = 100f;
    public bool repositionNow;

    /// <summary>Active children one under the other, in order.</summary>
    public void Reposition() => NGUITools.LayOut(transform, new Vector3(0, -padding, 0));
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative) => transform.localPosition += relative;
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
}

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;

    List<Transform> Items() => transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();

    /// <summary>Orders the items by where they stand and lays them out itemSize apart.</summary>
    public void SortBasedOnScrollMovement()
    {
        var items = Items().OrderBy(t => t.localPosition.x).ToList();
        for (int i = 0; i < items.Count; i++) items[i].localPosition = new Vector3(i * itemSize, 0, 0);
    }

    /// <summary>Brings every item back into the span of all items, so the list loops.</summary>
    public void WrapContent()
    {
        var items = Items();
        float span = items.Count * itemSize;
        if (span <= 0) return;
        foreach (var t in items)
        {
            var p = t.localPosition;
            t.localPosition = new Vector3(((p.x % span) + span) % span, p.y, p.z);
        }
    }
}

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Forward = 1 }
}

/// <summary>Runs its factor from 0 to 1 (forward) or back (reverse) over duration after delay.</summary>
public class UITweener : MonoBehaviour
{
    public static UITweener current;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration = 1f, delay;
    public float tweenFactor { get; private set; }
    public AnimationOrTween.Direction direction { get; private set; } = AnimationOrTween.Direction.Forward;
    bool playing;
    float waited;

    public void Play(bool forward)
    {
        direction = forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
        playing = true;
        waited = 0;
    }
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void Toggle() => Play(tweenFactor <= 0f);

    public void SetOnFinished(EventDelegate del) { onFinished.Clear(); onFinished.Add(del); }
    public void RemoveOnFinished(EventDelegate del) => onFinished.Remove(del);

    void Update()
    {
        if (!playing) return;
        if ((waited += Time.deltaTime) < delay) return;
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        tweenFactor = Mathf.Clamp01(tweenFactor + step * (int)direction);
        if (direction == AnimationOrTween.Direction.Forward ? tweenFactor < 1f : tweenFactor > 0f) return;
        playing = false;
        EventDelegate.Execute(onFinished, this, ref current);
    }
}

public class UISpriteData
{
    public string name;
    public int x, y, width, height;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

public class UIAtlas : MonoBehaviour
{
    /// <summary>The art is not shipped: every name answers a blank sprite of that name.</summary>
    public UISpriteData GetSprite(string name) => string.IsNullOrEmpty(name) ? null : new UISpriteData { name = name };
}
