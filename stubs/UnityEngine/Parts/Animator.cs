// Stand-in for Unity's UnityEngine.Animator: plays nothing, but records the triggers set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// The stand-in's own: the triggers set, in order.
        /// </summary>
        public List<int> Triggers { get; } = new();

        public static int StringToHash(string name)
        {
            return Shader.PropertyToID("Animator." + name);
        }

        public void SetTrigger(int id)
        {
            Triggers.Add(id);
        }
    }
}
