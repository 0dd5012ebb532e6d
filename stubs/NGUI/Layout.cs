// Replaces the NGUI plug-in (not shipped with the project): grids, tables, scroll views and
// their springs, the members src calls. Children are laid out in their transforms' local positions.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out its active children in cells of cellWidth × cellHeight: rows going right then down
/// (Horizontal) or columns going down then right (Vertical), maxPerLine to a line (0: one line).
/// Children are placed in sibling order, or by name (ordinal) with Sorting.Alphabetic.
/// It lays out at Start and in the Update after repositionNow is set, then runs onReposition.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }
    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public OnReposition onReposition;

    bool mReposition;

    public bool repositionNow
    {
        get { return mReposition; }
        set { if (value) { mReposition = true; enabled = true; } }
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = new List<Transform>();
        Transform myTrans = transform;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (onReposition != null) onReposition();
    }
}

/// <summary>
/// Stacks its active children downwards in sibling order, each one below the widgets of the one
/// before (their bounds from NGUIMath), left edges at x 0. Lays out at Start and in the Update after
/// repositionNow is set.
/// </summary>
public class UITable : MonoBehaviour
{
    bool mReposition;

    public bool repositionNow
    {
        get { return mReposition; }
        set { if (value) { mReposition = true; enabled = true; } }
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        mReposition = false;
        Transform myTrans = transform;
        float y = 0f;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            t.localPosition = new Vector3(-b.min.x, y - b.max.y, t.localPosition.z);
            y -= b.size.y;
        }
    }
}

/// <summary>
/// A scrolled view: the panel on this object shows its clip region. Scrolling moves this object
/// and shifts the panel's clip offset the other way (SpringPanel); ResetPosition undoes that.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragFinished;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = NGUITools.AddMissingComponent<UIPanel>(gameObject);
            return mPanel;
        }
    }

    /// <summary>
    /// Stops any spring and scrolls back to where the view was before it was scrolled.
    /// </summary>
    public void ResetPosition()
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject);
        if (sp != null) sp.enabled = false;
        UIPanel p = panel;
        transform.localPosition += new Vector3(p.clipOffset.x, p.clipOffset.y, 0f);
        p.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// NGUI updates the scroll bars' positions here; there are no scroll bars to update.
    /// </summary>
    public void UpdateScrollbars() { }
}

/// <summary>
/// Marks a child of a scroll view as a handle that drags it; finds the scroll view above it at Start.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView { get; set; }

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }
}

/// <summary>
/// Centres one of its children in the scroll view above it, springing the view there.
/// Project addition to NGUI: onStart runs when a centring starts (centeredObject is already set);
/// onFinished runs when the spring arrives. Without a scroll view above it the centring is instant.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    const float springStrength = 8f;

    public SpringPanel.OnFinished onFinished;
    public Action onStart;

    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>
    /// Centres the active child nearest to the middle of the view.
    /// </summary>
    public void Recenter()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        Vector3 center = sv != null ? ViewCenter(sv.panel) : transform.position;
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < min) { min = d; closest = t; }
        }
        if (closest != null) CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        if (target == null) return;
        if (onStart != null) onStart();
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv == null)
        {
            if (onFinished != null) onFinished();
            return;
        }
        UIPanel panel = sv.panel;
        Transform panelTrans = panel.cachedTransform;
        Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(ViewCenter(panel));
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
    }

    static Vector3 ViewCenter(UIPanel panel)
    {
        Vector4 cr = panel.finalClipRegion;
        return panel.cachedTransform.TransformPoint(new Vector3(cr.x, cr.y, 0f));
    }
}

/// <summary>
/// Springs its object's local position to target, a little each frame by strength, shifting the
/// panel's clip offset the other way so the view scrolls; disables itself on arrival and runs onFinished.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        // NGUI's SpringLerp: a 0.001 × strength step for each millisecond of the frame.
        double ms = Math.Round(Math.Min(Time.deltaTime, 1f) * 1000f);
        float f = 1f - (float)Math.Pow(1.0 - 0.001 * strength, ms);
        Vector3 after = before + (target - before) * f;
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done)
        {
            after = target;
            enabled = false;
        }
        t.localPosition = after;
        UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
        if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        if (done && onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
