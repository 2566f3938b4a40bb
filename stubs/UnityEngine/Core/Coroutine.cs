// Stand-in for Unity's UnityEngine.Coroutine: a running routine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private object _wait;
        private int _frame;
        private float _until;

        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        /// <summary>
        /// A routine resumes no earlier than the frame after it yielded, and only once what it
        /// yielded is over.
        /// </summary>
        internal bool Ready => !Done && Engine.FrameCount > _frame && _wait switch
        {
            WaitForSeconds => Time.time >= _until,
            AsyncOperation operation => operation.isDone,
            Coroutine other => other.Done,
            _ => true
        };

        internal void MoveNext()
        {
            if (!_routine.MoveNext())
            {
                Done = true;
                return;
            }
            _wait = _routine.Current;
            _frame = Engine.FrameCount;
            if (_wait is WaitForSeconds wait) _until = Time.time + wait.Seconds;
        }
    }
}
