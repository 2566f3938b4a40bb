/*
 * Groups four AudioSource references in one component; HiddenComponent and PuckEcosystem reach it
 * through an injected field and play the clicks from it.
 */
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components
{
    [SRegister]
    public class AudioLibrary : MonoBehaviour
    {
        [SerializeField] 
        public AudioSource metalClick;
        [SerializeField] 
        public AudioSource puckClick;
        [SerializeField] 
        public AudioSource puckPlaceClick;
        [SerializeField] 
        public AudioSource figureMove;
    }
}
