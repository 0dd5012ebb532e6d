// Stand-in for UnityEngine.MonoBehaviour and the coroutine types (Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation). The messages (Awake, OnEnable, Start,
// Update, ...) are called by Engine through reflection.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of scripts. Unity's messages are found by name, whatever their access.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool engAwoken, engEnableCalled, engStarted;

        internal override void EngEnabledChanged()
        {
            if (!engAwoken || engGo == null || !engGo.engLive || !engGo.activeInHierarchy) return;
            if (engEnabled) Engine.Enable(this);
            else Engine.Disable(this);
        }

        /// <summary>Runs the routine up to its first yield now, then on the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Engine.StartCoroutine(this, Engine.CallNamed(this, methodName, value) as IEnumerator, methodName);
        }

        /// <summary>Stops the coroutines of this behaviour that were started with this method name.</summary>
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        /// <summary>Nothing is ever scheduled with Invoke here, so there is nothing to cancel.</summary>
        public void CancelInvoke() { }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Base of what a coroutine can yield to wait.</summary>
    public class YieldInstruction { }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame, yieldTick;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A scene load (done at the end of the frame it was asked in) or another engine task.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool engDone;
        public bool isDone { get { return engDone; } }
        public float progress { get { return engDone ? 1f : 0f; } }
    }
}
