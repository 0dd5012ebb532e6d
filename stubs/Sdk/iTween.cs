// Stand-in for the iTween tween plug-in: MoveTo/MoveFrom/ScaleTo/ScaleFrom/ShakePosition on the
// engine clock (Time.deltaTime), with the easeOutExpo curve, the "position", "scale", "time",
// "islocal", "easetype", "oncomplete" and "oncompletetarget" keys that src passes.
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween: a component on the tweened object that removes itself when done.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutExpo,
    }

    private enum Kind { Move, Scale, Shake }

    private Kind mKind;
    private bool mIsLocal;
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mTime;
    private float mElapsed;
    private string mOnComplete;
    private GameObject mOnCompleteTarget;

    /// <summary>
    /// Builds the argument table from name/value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = IsLocal(args);
        Launch(target, Kind.Move, isLocal, isLocal ? target.transform.localPosition : target.transform.position, (Vector3)args["position"], args);
    }

    /// <summary>
    /// Jumps to the given position and tweens back to where the object is now.
    /// </summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        bool isLocal = IsLocal(args);
        Vector3 now = isLocal ? target.transform.localPosition : target.transform.position;
        Launch(target, Kind.Move, isLocal, (Vector3)args["position"], now, args).Apply(0f);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, true, target.transform.localScale, (Vector3)args["scale"], args);
    }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, true, scale, target.transform.localScale, Hash("time", time)).Apply(0f);
    }

    /// <summary>
    /// Shakes the position by up to amount on each axis, fading out over time, then puts it back.
    /// </summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, false, target.transform.position, amount, Hash("time", time));
    }

    private static bool IsLocal(Hashtable args)
    {
        return args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    private static iTween Launch(GameObject target, Kind kind, bool isLocal, Vector3 from, Vector3 to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mIsLocal = isLocal;
        tween.mFrom = from;
        tween.mTo = to;
        tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.mOnComplete = args["oncomplete"] as string;
        tween.mOnCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        return tween;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        Apply(t);
        if (t < 1f)
        {
            return;
        }
        Destroy(this);
        if (!string.IsNullOrEmpty(mOnComplete) && mOnCompleteTarget != null)
        {
            mOnCompleteTarget.SendMessage(mOnComplete);
        }
    }

    /// <summary>
    /// Sets the object to the tween's value at fraction t (0..1) of its time.
    /// </summary>
    private void Apply(float t)
    {
        float eased = t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        Vector3 value = mFrom + (mTo - mFrom) * eased;
        switch (mKind)
        {
            case Kind.Scale:
                transform.localScale = value;
                break;
            case Kind.Shake:
                float left = 1f - t;
                transform.position = mFrom + new Vector3(Random.Range(-mTo.x, mTo.x) * left, Random.Range(-mTo.y, mTo.y) * left, Random.Range(-mTo.z, mTo.z) * left);
                break;
            default:
                if (mIsLocal)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
                break;
        }
    }
}
