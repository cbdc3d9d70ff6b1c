/*
 * Shows the power-off image briefly when AllSwitchersBModel.IsOn turns false after Start. It plays
 * the power-off sound, enables the image, and deactivates the whole GameObject 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class PowerOffTextPresenter : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        [Inject]
        AllSwitchersBModel _allSwitchersBModel;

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

        private void Start()
        {
            // The image is hidden at start; only a later change to off shows it.
            Image.enabled = false;

            _allSwitchersBModel
                .IsOn
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => !x)
                .Subscribe(_ =>
                {
                    _audioManager.PlaySoundEffect(SoundEffect.PowerOff);
                    Image.enabled = true;
                    // Invoke looks the method up by its string name, so renaming Inactive breaks
                    // this without a compiler error.
                    Invoke("Inactive", 1.5f);
                })
                .AddTo(gameObject);
        }

        private void Inactive()
        {
            gameObject.SetActive(false);
        }
    }
}
