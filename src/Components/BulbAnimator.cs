using UnityEngine;

namespace PritaVo.Components
{
    /// <summary>
    /// Switches bulb materials and plays the click only on a real change.
    /// </summary>
    public class BulbAnimator : MonoBehaviour
    {
        public Material onMaterial;
        public Material offMaterial;
        public AudioSource onAudio;
        public MeshRenderer bulb;

        public void Enable(bool value)
        {
            if (!value)
            {
                // The material getter returns an instance copy, so the check reads the shared
                // material, which is the one assigned.
                if (bulb.sharedMaterial == offMaterial) return;
                bulb.material = offMaterial;
                onAudio.Play();
                return;
            }
            if (bulb.sharedMaterial == onMaterial) return;
            bulb.material = onMaterial;
            onAudio.Play();
        }
    }
}
