using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Dorvimex.Title
{
    /// <summary>
    /// The title's start button: asks before a saved game is deleted, and starts a new game on
    /// ReadyNewGame.
    /// </summary>
    public class TitleStartPresenter : MonoBehaviour
    {
        [Inject]
        private readonly TitleModel _titleModel = default;

        private void Start()
        {
            GetComponent<Trigger>().OnClick.Subscribe(_ =>
            {
                _titleModel.ChangeState(ES3.FileExists() ? TitleState.CheckDelSaveData : TitleState.ReadyNewGame);
            }).AddTo(gameObject);

            _titleModel.State.Where(x => x == TitleState.ReadyNewGame).Subscribe(_ =>
            {
                // A new game starts from an empty save.
                ES3.DeleteFile();
                SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
                SceneManager.UnloadSceneAsync("Title");
            }).AddTo(gameObject);
        }
    }
}
