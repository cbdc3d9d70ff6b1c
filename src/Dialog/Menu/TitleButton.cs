/*
 * Returns to the title when the attached Button is clicked. It starts unloading the Menu and Game
 * scenes without waiting for them, loads Title additively, and the coroutine finishes when Title's
 * load completes.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dorvimex.Dialog.Menu
{
    public class TitleButton : MonoBehaviour
    {
        private void Start()
        {
            GetComponent<UnityEngine.UI.Button>().OnClickAsObservable().Subscribe(_ =>
            {
                BackTitleScene();
            });
        }

        private void BackTitleScene()
        {
            StartCoroutine(LoadInitialScene());
        }

        private static IEnumerator LoadInitialScene()
        {
            SceneManager.UnloadSceneAsync("Menu");

            SceneManager.UnloadSceneAsync("Game");
            
            yield return SceneManager.LoadSceneAsync("Title", LoadSceneMode.Additive);
        }
    }
}
