/*
 * Activates the serialized target every time this component becomes enabled; target must be
 * assigned or the call throws.
 */
using UnityEngine;

namespace PritaVo.Common
{
    public class EnableGameObject : MonoBehaviour
    {
        [SerializeField]
        private GameObject target;

        private void OnEnable()
        {
            target.SetActive(true);
        }
    }
}
