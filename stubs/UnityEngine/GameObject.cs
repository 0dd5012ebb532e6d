// Stand-in for UnityEngine.GameObject: name, active flags, tag, layer, components, Find,
// SetActive, AddComponent, GetComponent(s)(InChildren/InParent), SendMessage and the Unity 4
// shortcut properties. Placeholder objects (see Engine) add a missing component on GetComponent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An object of the scene (or of a prefab asset) holding a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> engComponents = new List<Component>();
        internal bool engActive = true, engLive, engPlaceholder, engDontDestroy, engHolder;
        internal int engDepth;
        readonly Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        /// <summary>live=false makes an object outside the scene (asset, or one still being built).</summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.engGo = this;
            engComponents.Add(mTransform);
            if (live) Engine.MakeLive(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return engActive; } }
        public bool activeInHierarchy { get { return engActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Unity 4 flag: reads activeInHierarchy, writes like SetActive.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (engActive == value) return;
            bool was = activeInHierarchy;
            engActive = value;
            if (engLive && was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        /// <summary>The first active scene object with this name, or the object at the "/a/b" or "a/b" path.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            string first = rooted ? parts[1] : parts[0];
            foreach (GameObject go in Engine.Objects())
            {
                if (go.name != first || go.engHolder || (rooted && go.transform.parent != null) || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                for (int i = rooted ? 2 : 1; i < parts.Length && t != null; i++) t = t.EngChild(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>A component added at run time: its fields keep their initial values (no placeholders; that is the table's wiring).</summary>
        public T AddComponent<T>() where T : Component { return (T)EngAdd(typeof(T), false); }

        internal Component EngAdd(Type type, bool fill = true)
        {
            if (type == typeof(Transform)) return mTransform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (EngFind(rc.type) == null) EngAdd(rc.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.engGo = this;
            engComponents.Add(c);
            if (fill && engPlaceholder) Engine.Fill(c);
            if (engLive && c is MonoBehaviour mb) Engine.AddLive(mb, activeInHierarchy);
            return c;
        }

        internal Component EngFind(Type type)
        {
            foreach (Component c in engComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Adds the type on a placeholder when it can be added (a concrete component type).</summary>
        internal Component EngFindOrAdd(Type type)
        {
            Component c = EngFind(type);
            if (c == null && engPlaceholder && Engine.CanAdd(type)) c = EngAdd(type);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)EngFindOrAdd(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in engComponents) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            if (all.Length > 0) return all[0];
            return (T)(object)(engPlaceholder ? EngFindOrAdd(typeof(T)) : null);
        }

        /// <summary>Components on this object and its descendants that are active, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            EngCollect(list);
            return list.ToArray();
        }

        void EngCollect<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in engComponents) if (c is T t) list.Add(t);
            foreach (Transform child in mTransform.engChildren.ToArray()) child.gameObject.EngCollect(list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.engComponents) if (c is T found) return found;
            return (T)(object)(engPlaceholder ? EngFindOrAdd(typeof(T)) : null);
        }

        /// <summary>Calls the named method (any access, no argument or one) on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in engComponents.ToArray())
                if (c is MonoBehaviour mb && Engine.Send(mb, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
