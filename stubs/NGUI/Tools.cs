// Replaces the NGUI plug-in (not shipped with the project): NGUITools, NGUIMath and NGUIText,
// the members src calls, headless.
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// NGUI's helpers for building and querying the UI hierarchy.
/// </summary>
public static class NGUITools
{
    /// <summary>
    /// Clones prefab under parent with a reset local transform and the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null) Attach(go, parent);
        return go;
    }

    /// <summary>
    /// Adds a child object named "Sprite" holding a UISprite drawn above the widgets already under go.
    /// </summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
        GameObject child = new GameObject("Sprite");
        Attach(child, go);
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.depth = depth + 1;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    static void Attach(GameObject child, GameObject parent)
    {
        Transform t = child.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        child.layer = parent.layer;
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    /// <summary>
    /// The first T on go or on one of its parents; null if there is none (nothing is added).
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = Find<T>(t.gameObject);
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>
    /// The first T on go, or null. Unlike GetComponent on a placeholder, it never adds one.
    /// </summary>
    internal static T Find<T>(GameObject go) where T : Component
    {
        T[] comps = go.GetComponents<T>();
        return comps.Length > 0 ? comps[0] : null;
    }

    /// <summary>
    /// False when NGUI would not deliver a click or press to go: one of its colliders is disabled,
    /// or a UIButton on it was switched off with isEnabled (NGUI turns the collider off for that).
    /// </summary>
    internal static bool IsClickable(GameObject go)
    {
        foreach (Collider c in go.GetComponents<Collider>()) if (!c.enabled) return false;
        foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.mEnabled) return false;
        return true;
    }
}

/// <summary>
/// NGUI's layout arithmetic.
/// </summary>
public static class NGUIMath
{
    /// <summary>
    /// The box around the active widgets under trans (their width and height placed by pivot),
    /// in trans's local space; an empty box at the origin when there are none.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!NGUITools.GetActive(w)) continue;
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            for (int i = 0; i < 4; ++i)
            {
                Vector3 corner = new Vector3(i < 2 ? x0 : x0 + w.width, i == 1 || i == 2 ? y0 + w.height : y0, 0f);
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any) { min = max = p; any = true; }
                else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}

/// <summary>
/// NGUI's text markup helpers.
/// </summary>
public static class NGUIText
{
    static readonly Regex Symbols = new Regex(
        @"\[(?:-|[0-9a-fA-F]{8}|[0-9a-fA-F]{6}|[0-9a-fA-F]{2}|/?[biusc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    /// <summary>
    /// Removes NGUI markup: colours ([rrggbb], [rrggbbaa], [aa], [-]) and [b] [i] [u] [s] [c]
    /// [sub] [sup] [url=...] with their closing tags.
    /// </summary>
    public static string StripSymbols(string text)
    {
        return text == null ? null : Symbols.Replace(text, "");
    }
}
