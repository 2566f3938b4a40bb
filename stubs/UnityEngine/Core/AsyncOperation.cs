// Stand-in for Unity's UnityEngine.AsyncOperation: a scene load or unload a coroutine can wait for.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
