// Replaces the NGUI plug-in (not shipped with the project): widgets, panels, atlases and sprite
// animation, the members src calls. Nothing is drawn: sizes, colours, texts and sprite names are
// plain state.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of widgets and panels.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
    public abstract float alpha { get; set; }

    /// <summary>
    /// NGUI refreshes anchors and geometry here; nothing is drawn, so there is nothing to refresh.
    /// </summary>
    public void Update() { }
}

/// <summary>
/// A rectangle of width × height placed around its transform by pivot, with a colour and a depth.
/// </summary>
public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;
    public bool autoResizeBoxCollider;

    public override float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>
    /// Share of the size that lies left of and below the transform: (0, 1) for TopLeft, (1, 0) for BottomRight.
    /// </summary>
    internal Vector2 pivotOffset { get { return new Vector2((int)pivot % 3 * 0.5f, 1f - (int)pivot / 3 * 0.5f); } }

    /// <summary>
    /// NGUI fits the box collider to the widget; nothing hit-tests collider sizes here, so there is nothing to fit.
    /// </summary>
    public void ResizeCollider() { }
}

/// <summary>
/// Base of the sprite-like widgets.
/// </summary>
public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    [field: SerializeField] public string spriteName { get; set; } = "";
    [field: SerializeField] public Vector4 border { get; set; }

    /// <summary>
    /// NGUI sizes the widget to the sprite's pixels; there are no pixels here, so the size stays.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UITexture : UIBasicSprite
{
    [field: SerializeField] public Texture mainTexture { get; set; }
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UI2DSprite : UIBasicSprite
{
    [field: SerializeField] public Sprite sprite2D { get; set; }

    /// <summary>
    /// The size stays: there are no pixels to match.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public int fontSize = 16;

    /// <summary>
    /// Never null: null is stored as "", as NGUI does.
    /// </summary>
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

/// <summary>
/// A panel: draw order (depth), an alpha and a clip region, which is the view of a scroll view.
/// </summary>
public class UIPanel : UIRect
{
    static readonly List<UIPanel> list = new List<UIPanel>();

    public int depth;
    /// <summary>
    /// Centre x, y and size z, w in the panel's space; defaults to the game's 1136 × 640 screen.
    /// </summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 1136f, 640f);
    /// <summary>
    /// How far the view has been scrolled: SpringPanel moves the panel and shifts this the other way.
    /// </summary>
    [SerializeField] internal Vector2 clipOffset;
    [SerializeField] float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    /// <summary>
    /// One above the highest depth of the enabled panels; 0 when there are none.
    /// </summary>
    public static int nextUnusedDepth
    {
        get
        {
            int highest = int.MinValue;
            foreach (UIPanel p in list) highest = Mathf.Max(highest, p.depth);
            return highest == int.MinValue ? 0 : highest + 1;
        }
    }

    public float width { get { return GetViewSize().x; } }

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }

    internal Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    /// <summary>
    /// The view's corners in world space: bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f, x1 = x0 + cr.z, y1 = y0 + cr.w;
            Transform t = transform;
            return new Vector3[] {
                t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
        }
    }

    /// <summary>
    /// Moves target so that its widgets lie inside the view (or overlap it the least when larger);
    /// true if it had to move. The move is always immediate here.
    /// </summary>
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
        Vector4 cr = finalClipRegion;
        Vector2 offset = Vector2.zero;
        float ax0 = cr.x - cr.z * 0.5f, ax1 = cr.x + cr.z * 0.5f, ay0 = cr.y - cr.w * 0.5f, ay1 = cr.y + cr.w * 0.5f;
        if (b.size.x > cr.z) { float d = b.size.x - cr.z; ax0 -= d; ax1 += d; }
        if (b.size.y > cr.w) { float d = b.size.y - cr.w; ay0 -= d; ay1 += d; }
        if (b.min.x < ax0) offset.x += ax0 - b.min.x;
        if (b.max.x > ax1) offset.x -= b.max.x - ax1;
        if (b.min.y < ay0) offset.y += ay0 - b.min.y;
        if (b.max.y > ay1) offset.y -= b.max.y - ay1;
        if (offset.sqrMagnitude <= 0f) return false;
        target.localPosition += new Vector3(offset.x, offset.y, 0f);
        return true;
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

[Serializable]
public class UISpriteData
{
    public string name;
}

/// <summary>
/// An atlas: the names of the sprites it holds (empty for the blank placeholders that stand in for art).
/// </summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix, in name order, on the UISprite of
/// this object. Project additions to NGUI: playEndDelegate runs when a non-looping animation ends,
/// Reset() restarts it, mSprite is readable from outside. With fewer than two frames (the blank
/// placeholder atlases have none) a non-looping animation ends on its first frame.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;
    public Action playEndDelegate;
    public UISprite mSprite { get; protected set; }

    [SerializeField] string mPrefix = "";
    readonly List<string> mSpriteNames = new List<string>();
    float mDelta;
    int mIndex;
    bool mActive = true;

    public bool isPlaying { get { return mActive; } }

    public string namePrefix
    {
        get { return mPrefix; }
        set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } }
    }

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        if (mSpriteNames.Count < 2)
        {
            if (!loop) End();
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (mDelta < rate) return;
        mDelta -= rate;
        if (++mIndex >= mSpriteNames.Count)
        {
            mIndex = 0;
            if (!loop) { End(); return; }
        }
        mSprite.spriteName = mSpriteNames[mIndex];
    }

    void End()
    {
        mActive = false;
        if (playEndDelegate != null) playEndDelegate();
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
            foreach (UISpriteData s in mSprite.atlas.spriteList)
                if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix, StringComparison.Ordinal)) mSpriteNames.Add(s.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }

    /// <summary>
    /// Plays again from the first frame.
    /// </summary>
    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}

/// <summary>
/// Reveals the text of the UILabel on this object at charsPerSecond, then removes itself.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
    UILabel mLabel;
    string mText;
    float mTime;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mText = mLabel.text;
        }
        mTime += Time.deltaTime;
        int shown = Mathf.Min(mText.Length, (int)(mTime * Mathf.Max(1, charsPerSecond)));
        mLabel.text = mText.Substring(0, shown);
        if (shown == mText.Length) Destroy(this);
    }
}
