// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of scripts, with coroutines. The
// life-cycle messages are sent by the engine (Engine.cs).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool OnEnableSent;
        internal bool Started;

        internal bool IsRunning => OnEnableSent && enabled && !Dying && gameObject.IsLive;

        /// <summary>
        /// Runs the routine at once up to its first yield; the engine resumes it after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.IsLive || Dying)
            {
                Debug.Log($"Coroutine couldn't be started because {name} is inactive");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Engine.Coroutines)
            {
                if (coroutine.Owner == this) coroutine.Done = true;
            }
        }
    }
}
