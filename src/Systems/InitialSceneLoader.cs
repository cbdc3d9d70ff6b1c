/*
 * Loads the Title scene additively, but only when this is the only scene loaded, so starting from
 * it opens the title, while entering it alongside other scenes adds nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dorvimex.Systems
{
    public class InitialSceneLoader : MonoBehaviour
    {
        private readonly string _initSceneName = "Title";

        private void Start()
        {
            if (SceneManager.sceneCount == 1)
            {
                StartCoroutine(LoadInitialScene(_initSceneName));
            }
        }
        
        private static IEnumerator LoadInitialScene(string sceneName)
        {
            yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        }
    }
}
