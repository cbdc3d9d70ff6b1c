/*
 * Returns from the ending to the title on click. It starts unloading Ending and Game and loads
 * Title additively in a coroutine, then switches the audio back right after starting it, before
 * the scene work completes.
 */
using System.Collections;
using Dorvimex.Common.Audio;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Ending
{
    public class TitleButton : MonoBehaviour
    {
        [Inject]
        private AudioManager _audioManager = default;
        
        private void Start()
        {
            GetComponent<Button>().OnClickAsObservable().Subscribe(_ =>
            {
                BackTitleScene();
            });
        }

        private void BackTitleScene()
        {
            StartCoroutine(LoadInitialScene());

            // ChangeNormal pairs with the ChangeEnding call EndingController makes when the ending
            // starts.
            _audioManager.ChangeNormal();
        }

        private static IEnumerator LoadInitialScene()
        {
            SceneManager.UnloadSceneAsync("Ending");

            SceneManager.UnloadSceneAsync("Game");

            yield return SceneManager.LoadSceneAsync("Title", LoadSceneMode.Additive);
        }
    }
}
