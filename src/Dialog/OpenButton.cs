using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dorvimex.Dialog
{
    /// <summary>
    /// Opens a dialog or the ending, a named scene loaded over the game.
    /// </summary>
    public class OpenButton : MonoBehaviour
    {
        [SerializeField]
        private string _openSceneName = default;

        private void Start()
        {
            GetComponent<Button>().OnClickAsObservable().Subscribe(_ =>
            {
                SceneManager.LoadSceneAsync(_openSceneName, LoadSceneMode.Additive);
            }).AddTo(gameObject);
        }
    }
}
