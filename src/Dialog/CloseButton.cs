/*
 * Closes an additively loaded dialog scene when the attached Button is clicked. The backdrop fades
 * out and the body slides down over 0.3 seconds, and the scene named in the inspector is unloaded
 * only when the slide finishes.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dorvimex.Dialog
{
    public class CloseButton : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _backCanvasGroup = default;

        [SerializeField]
        private RectTransform _bodyRectTransform = default;

        [SerializeField]
        private string _closeSceneName = default;

        private void Start()
        {
            GetComponent<Button>().OnClickAsObservable().Subscribe(_ =>
            {
                CloseDialogScene();
            });
        }

        private void CloseDialogScene()
        {
            _backCanvasGroup.DOFade(0.0f, 0.3f).SetEase(Ease.Linear);
            // The -48 target matches the start position DialogStarter uses, so closing reverses
            // the opening motion; the unload waits on this tween, not on the fade.
            _bodyRectTransform.DOLocalMoveY(-48, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                SceneManager.UnloadSceneAsync(_closeSceneName);
            });
        }
    }
}
