/*
 * Starts the game at a 60 fps target. Start runs as a coroutine: it loads the environment scene
 * additively, waits five seconds, then loads the game scene additively, and each load finishes
 * before the next step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PritaVo.Gameplay
{
    public class GameInit : MonoBehaviour
    {
        [SerializeField] 
        private int environmentSceneIndex;
        [SerializeField] 
        private int gameSceneIndex;
        
        private IEnumerator Start()
        {
            Application.targetFrameRate = 60;
            yield return SceneManager.LoadSceneAsync(environmentSceneIndex, LoadSceneMode.Additive);
            yield return new WaitForSeconds(5f);
            yield return SceneManager.LoadSceneAsync(gameSceneIndex, LoadSceneMode.Additive);
        }
    }
}
