/*
 * Swaps this object's Image to an unlocked sprite once the HintModel reports that the ad for its
 * hint or answer has been viewed. Each flag is set in the inspector, and both can be set.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class IconPresenter : MonoBehaviour
    {
        [Inject] private HintModel _hintModel;

        [SerializeField] private Sprite unlockedSprite;
        [SerializeField] private bool isHint;
        [SerializeField] private bool isAnswer;

        private Image _image;

        /// <summary>
        /// Fetches the Image on first use and caches it for later calls.
        /// </summary>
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

        private void Start()
        {
            if (isHint)
            {
                // DistinctUntilChanged with Where passes only changes to true, so the sprite swaps
                // at most once per true run. Going back to false never restores the original
                // sprite.
                _hintModel.HasViewedAdForHint.DistinctUntilChanged().Where(x => x).Subscribe(_ =>
                {
                    Image.sprite = unlockedSprite;
                });
            }

            if (isAnswer)
            {
                _hintModel.HasViewedAdForAnswer.DistinctUntilChanged().Where(x => x).Subscribe(_ =>
                {
                    Image.sprite = unlockedSprite;
                });
            }
        }
    }
}
