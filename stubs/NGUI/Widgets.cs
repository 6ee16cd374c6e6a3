// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UIPanel, UIButton, UIToggle,
// UIProgressBar, UISlider, UIScrollBar, UIInput): each keeps its state; buttons, toggles and
// sliders run their EventDelegate lists with their static `current` set, as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public float relative;
    }
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public void MakePixelPerfect()
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UIPanel : UIRect
{
    public int depth { get; set; }
    public Vector4 baseClipRegion { get; set; }
    public int sortingOrder { get; }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled { get => enabled; set => enabled = value; }
    public string normalSprite { get; set; }

    // The click message NGUI's camera sends to the object under the pointer.
    void OnClick()
    {
        if (!isEnabled) return;
        EventDelegate.Execute(onClick, this, ref current);
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UIWidget activeSprite;
    public UITweener tween;
    bool _value;

    // The checkmark the scene would hold, when none is set.
    void Awake()
    {
        if (activeSprite) return;
        var mark = new GameObject("activeSprite");
        mark.transform.SetParent(transform, false);
        activeSprite = mark.AddComponent<UISprite>();
        activeSprite.alpha = _value ? 1f : 0f;
    }

    public bool value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            if (activeSprite) activeSprite.alpha = value ? 1f : 0f;
            if (tween) tween.Play(value);
            EventDelegate.Execute(onChange, this, ref current);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Transform thumb;
    public UIWidget foregroundWidget;
    float _value = 1f;

    // The bar the scene would draw: its own widget, or a sprite, when none is set.
    void Awake()
    {
        if (!foregroundWidget) foregroundWidget = GetComponent<UIWidget>() ? GetComponent<UIWidget>() : gameObject.AddComponent<UISprite>();
    }

    public float value
    {
        get => _value;
        set
        {
            value = Mathf.Clamp01(value);
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange, this, ref current);
        }
    }
}

public class UISlider : UIProgressBar { }
public class UIScrollBar : UISlider { }

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}
