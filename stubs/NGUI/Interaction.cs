// Replaces the NGUI plug-in (not shipped with the project): events, buttons, toggles, inputs,
// progress bars, popup lists and drag-and-drop, the members src calls. Input arrives as NGUI's
// messages sent to the touched object: a click is go.SendMessage("OnClick"), a press
// "OnPress"(bool), a selection "OnSelect"(bool); typing sets UIInput.value and calls Submit().
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A callback kept in an NGUI event list (UIButton.onClick, UIToggle.onChange, UITweener.onFinished...).
/// </summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    /// <summary>
    /// A prefab's wiring: the method of the behaviour, by name (kept so that a copy of the prefab calls its own copy).
    /// </summary>
    public readonly MonoBehaviour target;
    public readonly string methodName;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
        else if (target != null) Engine.Call(target, methodName);
    }

    /// <summary>
    /// Appends callback unless the list already holds it; returns its entry.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    /// <summary>
    /// Runs every entry, in order, as the list stood when called.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }
}

/// <summary>
/// Per-object event hooks: UIEventListener.Get(go).onClick = ... .
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    public static UIEventListener Get(GameObject go)
    {
        return NGUITools.AddMissingComponent<UIEventListener>(go);
    }

    void OnClick() { if (onClick != null && NGUITools.IsClickable(gameObject)) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null && NGUITools.IsClickable(gameObject)) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null && NGUITools.IsClickable(gameObject)) onSelect(gameObject, selected); }
}

/// <summary>
/// The touch state NGUI's event camera shares; whoever stands in for the touch screen sets it.
/// </summary>
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public delegate void OnScreenResize();

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static Vector3 lastWorldPosition;
    public static RaycastHit lastHit;
    /// <summary>
    /// The object under the touch; a drag ends on it (UIDragDropItem).
    /// </summary>
    public static GameObject hoveredObject;
    /// <summary>
    /// Starts empty, not null, so that raising it with no listener is harmless.
    /// </summary>
    public static OnScreenResize onScreenResize = delegate { };

    static GameObject mSelected;

    /// <summary>
    /// Host API, the touch screen: a click on go. A placeholder with no click receiver passes the click to
    /// its holder, as a touch on a label reaches the button behind it. The touched object is the last hit;
    /// it becomes the selection (OnSelect false to the one before, true to it), then gets OnClick. As NGUI's
    /// Notify, each message reaches only an object that is active then (OnSelect may have hidden the touched one).
    /// </summary>
    public static void Click(GameObject go)
    {
        Transform holder = go.transform.parent;
        if (holder != null && Engine.IsHolder(holder.gameObject) && !Engine.Receives(go, "OnClick")) go = holder.gameObject;
        lastHit = new RaycastHit { collider = go.GetComponent<Collider>() };
        if (mSelected != go)
        {
            GameObject before = mSelected;
            mSelected = go;
            if (before != null) Notify(before, "OnSelect", false);
            Notify(go, "OnSelect", true);
        }
        Notify(go, "OnClick", null);
    }

    static void Notify(GameObject go, string message, object value)
    {
        if (go.activeInHierarchy) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Host API: a press on from, a drag onto to and the release there (OnDragStart, OnDragEnd over to, OnDrop).</summary>
    public static void Drag(GameObject from, GameObject to)
    {
        from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        from.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
        hoveredObject = to;
        from.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
        to.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
        from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        hoveredObject = null;
    }
}

/// <summary>
/// Colours a button's widget: defaultColor while enabled, disabledColor while not
/// (hover and pressed are kept; nothing hovers or stays pressed here).
/// </summary>
public class UIButtonColor : MonoBehaviour
{
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    bool mInitDone;
    Color mDefaultColor = Color.white;
    UIWidget mWidget;

    /// <summary>
    /// Starts as the colour of the widget on this object.
    /// </summary>
    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; UpdateColor(); }
    }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        mWidget = NGUITools.Find<UIWidget>(gameObject);
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    protected void UpdateColor()
    {
        Init();
        if (mWidget != null) mWidget.color = IsDisabled() ? disabledColor : mDefaultColor;
    }

    protected virtual bool IsDisabled() { return false; }
}

/// <summary>
/// A button: a click runs onClick while isEnabled.
/// </summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// Stands in for the collider NGUI switches off to disable a button.
    /// </summary>
    [SerializeField] internal bool mEnabled = true;
    [SerializeField] string mNormalSprite;

    /// <summary>
    /// False while the component is disabled, isEnabled was set false, or a collider on the object is disabled.
    /// Setting it also switches the object's colliders and shows disabledColor / the normal sprite.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled || !mEnabled) return false;
            foreach (Collider c in GetComponents<Collider>()) if (!c.enabled) return false;
            return true;
        }
        set
        {
            mEnabled = value;
            foreach (Collider c in GetComponents<Collider>()) c.enabled = value;
            UpdateColor();
            if (value && mNormalSprite != null) SetSprite(mNormalSprite);
        }
    }

    /// <summary>
    /// The sprite shown while enabled; setting it shows it on this object's UISprite.
    /// </summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; if (mEnabled) SetSprite(value); }
    }

    void SetSprite(string name)
    {
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        if (sprite != null) sprite.spriteName = name;
    }

    protected override bool IsDisabled() { return !isEnabled; }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>
/// A check box. Toggles that share a non-zero group are radio buttons: switching one on switches
/// the others off, and one that is on stays on when clicked.
/// A value set before Start is applied at Start, which (as in NGUI) runs onChange once.
/// </summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>
    /// The toggle whose onChange is running.
    /// </summary>
    public static UIToggle current;

    public int group;
    /// <summary>A toggle of a group may be switched off, leaving none of the group on.</summary>
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool mStartsActive;
    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : mStartsActive; }
        set
        {
            if (!mStarted) mStartsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    /// <summary>
    /// The enabled toggle of group that is on, or null.
    /// </summary>
    public static UIToggle GetActiveToggle(int group)
    {
        foreach (UIToggle t in list) if (t != null && t.group == group && t.value) return t;
        return null;
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !mStartsActive;
        mStarted = true;
        Set(mStartsActive);
    }

    void OnClick()
    {
        if (enabled && NGUITools.IsClickable(gameObject)) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted) { mIsActive = mStartsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        if (current == null)
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

/// <summary>
/// A prefab's button that calls functionName on target (this object if none) by SendMessage, with this object as the argument, when clicked.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Shows the activate objects (and hides the deactivate ones) while the toggle on its object is on.
/// </summary>
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate;
    public List<GameObject> deactivate;

    void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        if (!enabled) return;
        foreach (GameObject go in activate) if (go != null) NGUITools.SetActive(go, val);
        foreach (GameObject go in deactivate) if (go != null) NGUITools.SetActive(go, !val);
    }
}

/// <summary>
/// A text field. Setting value (cut to characterLimit when that is above 0) runs onChange if it
/// changed; Submit() runs onSubmit, as pressing return does.
/// </summary>
public class UIInput : MonoBehaviour
{
    static UIInput selection;

    /// <summary>
    /// The input whose onChange or onSubmit is running.
    /// </summary>
    public static UIInput current;

    public int characterLimit;
    /// <summary>
    /// The label that shows the typed text.
    /// </summary>
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [field: SerializeField] public string defaultText { get; set; } = "";

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) return;
            mValue = v;
            if (label != null) label.text = v;
            Run(onChange);
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    public void Submit()
    {
        if (NGUITools.GetActive(this) && current == null) Run(onSubmit);
    }

    void Run(List<EventDelegate> callbacks)
    {
        UIInput before = current;
        current = this;
        try { EventDelegate.Execute(callbacks); }
        finally { current = before; }
    }
}

/// <summary>
/// A drop-down list: the choice is value, one of items.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    /// <summary>
    /// The list whose onChange is running.
    /// </summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mValue;

    /// <summary>
    /// Choosing another item runs onChange.
    /// </summary>
    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            UIPopupList before = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = before; }
        }
    }

    /// <summary>
    /// Sends out the selection on start, as NGUI does: the value chosen so far (else the first item) is chosen again.
    /// </summary>
    void Start()
    {
        string s = string.IsNullOrEmpty(mValue) ? (items.Count > 0 ? items[0] : null) : mValue;
        if (s == null) return;
        mValue = null;
        value = s;
    }
}

/// <summary>
/// A bar filled to value (0..1). The foreground widget is a serialized field as in NGUI, so a
/// placeholder bar gets one; a sprite foreground shows value as its fillAmount.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected UIWidget mFG;
    [SerializeField] float mValue = 1f;
    [SerializeField] float mAlpha = 1f;

    public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; ForceUpdate(); } }

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); ForceUpdate(); } }

    public float alpha
    {
        get { return mFG != null ? mFG.alpha : mAlpha; }
        set { mAlpha = value; if (mFG != null) mFG.alpha = value; }
    }

    public void ForceUpdate()
    {
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null) sprite.fillAmount = mValue;
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

/// <summary>
/// A draggable item. A drag is the messages "OnDragStart" then "OnDragEnd"; it ends on
/// UICamera.hoveredObject (the surface, may be null). Subclasses hook OnDragDropStart and
/// OnDragDropRelease; the base start marks the drag, so a subclass that skips it cancels the drag.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
    Transform mParent;
    bool mDragging;

    protected virtual void Start() { }

    protected virtual void OnDragDropStart()
    {
        mDragging = true;
        mParent = transform.parent;
    }

    /// <summary>
    /// Puts the item back under the parent it was dragged from and has the grid there re-laid out.
    /// </summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        transform.parent = mParent;
        UIGrid grid = NGUITools.FindInParents<UIGrid>(gameObject);
        if (grid != null) grid.repositionNow = true;
    }

    void OnDragStart()
    {
        if (enabled) OnDragDropStart();
    }

    void OnDragEnd()
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }
}

/// <summary>
/// The tooltip; nothing is drawn.
/// </summary>
public class UITooltip : MonoBehaviour
{
    /// <summary>
    /// Shows tooltipText, or hides the tooltip for null.
    /// </summary>
    public static void ShowText(string tooltipText) { }
}

/// <summary>
/// Plays an animation when its object is clicked; here nothing is played (src only looks it up).
/// </summary>
public class UIPlayAnimation : MonoBehaviour
{
}
