// Stand-in for Unity's UnityEngine.AudioSource: makes no sound, but records that it played.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The stand-in's own: how many times Play was called.
        /// </summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            PlayCount++;
        }
    }
}
