/*
 * Plays the ending as one coroutine. It freezes cube input, doubles the scale of this object's
 * parent and of the environment, rotates the cube and removes its controller. It then loads the
 * cube scene additively, triggers the Finish animation, shrinks the environment back and unloads
 * this object's scene.
 */
using System.Collections;
using PritaVo.Common;
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PritaVo.Gameplay
{
    public class GameFinish : MonoBehaviour
    {
        [SInject]
        private EnvironmentTransform _environmentTransform;
        
        [SerializeField] 
        private int cubeSceneIndex;
        [SerializeField]
        private float waitBeforeEnvironmentDownscale = 3;
        
        private static readonly int Finish = Animator.StringToHash("Finish");
        
        public void FinishGame()
        {
            StartCoroutine(Routine_FinishGame());
        }

        private IEnumerator Routine_FinishGame()
        {
            // Removing PritaVo first stops its Update from calling FinishGame again while this
            // coroutine runs.
            Destroy(GetComponent<PritaVo>());
            var cubeController = GetComponent<CubeController>();
            cubeController.FreezeInput();
            var root = transform.parent;
            root.localScale *= 2;
            // From here root is the environment transform; the shrink loop and final reset apply
            // to it.
            root = _environmentTransform.transform;
            root.localScale *= 2;
            cubeController.Rotate(Vector3Int.forward, Vector3Int.up);
            yield return new WaitForSeconds(1f);
            Destroy(cubeController);
            // Destroy takes effect at the end of the frame, so waiting one frame lets the
            // controller go first.
            yield return null;
            // The additive load keeps the current scene running while the cube scene comes in.
            yield return SceneManager.LoadSceneAsync(cubeSceneIndex, LoadSceneMode.Additive);
            GetComponent<Animator>().SetTrigger(Finish);
            yield return new WaitForSeconds(waitBeforeEnvironmentDownscale);
            // Scale falls by one per second, from 2 to 1 in about a second.
            float scale = 2;
            while (scale > 1)
            {
                scale -= Time.deltaTime;
                root.localScale = Vector3.one * scale;
                _environmentTransform.transform.localScale = Vector3.one * scale;
                yield return null;
            }
            root.localScale = Vector3.one;
            SceneManager.UnloadSceneAsync(gameObject.scene);
        }
    }
}
