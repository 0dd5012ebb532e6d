// Stand-in for Unity's built-in components that src touches (Animator, Camera, colliders,
// renderers, meshes, particles, audio): plain components holding the state set on them. Nothing is
// drawn, animated, simulated or heard; an animator only sends its clip's events (views.txt "anim" lines).
namespace UnityEngine
{
    /// <summary>
    /// Remembers the state last played and its speed. Nothing moves; the events of the state's clip (views.txt
    /// "anim" lines) are sent to this object's behaviours when the clip, at speed, reaches their times.
    /// </summary>
    public class Animator : Behaviour
    {
        string mState;
        System.Collections.Generic.KeyValuePair<float, string>[] mEvents;
        float mTime;
        int mNext;
        public float speed { get; set; } = 1;

        public void Play(string stateName)
        {
            mState = stateName;
            mEvents = Engine.ClipEvents(stateName);
            mTime = 0;
            mNext = 0;
            if (mEvents != null) Engine.Animate(this);
        }

        /// <summary>One frame of the clip, while enabled and active; false once its events are all sent (or it is gone).</summary>
        internal bool EngStep(float delta)
        {
            if (this == null || mEvents == null) return false;
            if (!enabled || !gameObject.activeInHierarchy) return true;
            mTime += delta * speed;
            while (mEvents != null && mNext < mEvents.Length && mEvents[mNext].Key <= mTime)
                gameObject.SendMessage(mEvents[mNext++].Value);
            return mEvents != null && mNext < mEvents.Length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(mState); }
    }

    public struct AnimatorStateInfo
    {
        readonly string mName;
        internal AnimatorStateInfo(string name) { mName = name; }
        public bool IsName(string name) { return name == mName; }
    }

    /// <summary>
    /// An orthographic camera of size 1 (as NGUI's UI camera): the screen's height spans two world
    /// units of the camera's local space, centred on it.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera, else the first active camera, else null.</summary>
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (GameObject go in Engine.Objects())
                    if (go.activeInHierarchy && go.EngFind(typeof(Camera)) is Camera cam && cam.enabled)
                    {
                        if (go.tag == "MainCamera") return cam;
                        if (any == null) any = cam;
                    }
                return any;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = Screen.height / 2f;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / half, (position.y - half) / half, 0);
            return new Ray(transform.TransformPoint(local), transform.rotation * new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Vector3 l = transform.InverseTransformPoint(position);
            return new Vector3(l.x * half + Screen.width / 2f, l.y * half + half, l.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Mesh : Object
    {
        /// <summary>There is no geometry here, so there is nothing to combine.</summary>
        public void CombineMeshes(CombineInstance[] combine) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    /// <summary>Holds the clip and flags set on it; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        internal bool engPlaying;
        public float time { get; set; }
        public void Play(bool withChildren) { engPlaying = true; }
        public void Clear(bool withChildren) { time = 0; }
    }

    public class ParticleEmitter : Component
    {
        public void ClearParticles() { }
    }
}
