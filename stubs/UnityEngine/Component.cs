// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the link to the owning
// GameObject and the component look-ups that forward to it.
namespace UnityEngine
{
    /// <summary>Anything attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject engGo;

        public GameObject gameObject { get { return engGo; } }
        public Transform transform { get { return engGo?.transform; } }
        public override string name { get { return engGo != null ? engGo.name : base.name; } set { if (engGo != null) engGo.name = value; else base.name = value; } }
        public string tag { get { return engGo.tag; } set { engGo.tag = value; } }

        public T GetComponent<T>() { return engGo.GetComponent<T>(); }
        public T[] GetComponents<T>() { return engGo.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return engGo.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return engGo.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return engGo.GetComponentInParent<T>(); }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool engEnabled = true;

        public bool enabled
        {
            get { return engEnabled; }
            set { if (engEnabled == value) return; engEnabled = value; EngEnabledChanged(); }
        }

        internal virtual void EngEnabledChanged() { }
    }
}
