using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Caption
{
    /// <summary>
    /// Fades a caption in, holds it, then fades it out. A new caption replaces the shown one.
    /// It never takes taps.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class CaptionView : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private float _fadeDuration = 0.3f;
        [SerializeField] private float _showSeconds = 2.0f;

        private CanvasGroup _canvasGroup;
        private Tween _tween;

        private void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.alpha = 0;
            _canvasGroup.blocksRaycasts = false;
        }

        public void Show(string text)
        {
            Debug.Log("Caption: " + text);
            _text.text = text;

            _tween.Kill();
            _tween = _canvasGroup.DOFade(1, _fadeDuration).OnComplete(() =>
            {
                _tween = _canvasGroup.DOFade(0, _fadeDuration).SetDelay(_showSeconds);
            });
        }
    }
}
