/*
 * Draws the item modal: it sets the image and description, then fades the modal in over 0.2
 * seconds and accepts taps while shown. Hiding fades it out and lets taps pass through.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Items.Modal
{
    /// <summary>
    /// Draws the item modal: the showed item's image and description, faded in while shown.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class ModalView : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private Text _description;

        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Fetches the CanvasGroup lazily on first use, so Show and Hide work even when called
        /// before this component has started.
        /// </summary>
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

        public void Show(Sprite image, string description)
        {
            _image.sprite = image;
            _description.text = description;
            // Taps are blocked only while the modal is shown; Hide turns this off so taps reach
            // the objects behind it.
            CanvasGroup.blocksRaycasts = true;
            CanvasGroup.DOFade(1, 0.2f);
        }

        /// <summary>
        /// Swaps only the image and keeps the description and visibility, as when the item is
        /// turned over.
        /// </summary>
        public void ChangeImage(Sprite image)
        {
            _image.sprite = image;
        }

        public void Hide()
        {
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.DOFade(0, 0.2f);
        }
    }
}
