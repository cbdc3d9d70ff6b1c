/*
 * Fades the JugemGame label in or out over 0.3 s, or switches it to a not-connected sprite that
 * blinks without end. The CanvasGroup and Image components are fetched on first use and cached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class LabelView : MonoBehaviour
    {
        [SerializeField] private Sprite _notConnected;

        private CanvasGroup _canvasGroup;
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        private Image _image;
        private Image Image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
        }

        public void Hide()
        {
            CanvasGroup.DOFade(0f, 0.3f);
        }

        public void Show()
        {
            CanvasGroup.DOFade(1f, 0.3f);
        }

        public void ShowNotConnected()
        {
            Image.sprite = _notConnected;
            // Sizes the image to the new sprite, since the not-connected sprite can differ in size
            // from the default label.
            Image.SetNativeSize();
            CanvasGroup.alpha = 0;
            // The loop count of -1 with Yoyo makes alpha swing between 0 and 1 every 0.3 s for as
            // long as the object exists; Show and Hide start new fades without stopping this loop.
            CanvasGroup.DOFade(1f, 0.3f).SetLoops(-1 ,LoopType.Yoyo);
        }
    }
}
