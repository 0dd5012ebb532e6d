// Stand-in for UnityEngine.Object: the base of everything the engine owns (names, Destroy,
// Instantiate, DontDestroyOnLoad and Unity's "a destroyed object equals null").
using System;

namespace UnityEngine
{
    /// <summary>Base of engine objects. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        internal bool engDestroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.engDestroyed, bNull = b is null || b.engDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return o is Object x ? this == x : (o == null && engDestroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object EngCopy() { return (Object)MemberwiseClone(); }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }

        /// <summary>Destroys the object t seconds (game time) from now, at the end of that frame.</summary>
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0); }

        /// <summary>Deep clone of a GameObject hierarchy (or of the one holding a component).</summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

        /// <summary>Keeps the root of this object's hierarchy alive across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.engDontDestroy = true;
        }
    }
}
