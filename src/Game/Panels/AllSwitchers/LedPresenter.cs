/*
 * Turns the LED image on or off to match AllSwitchersAModel.IsOn, so the light follows the power
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class LedPresenter : MonoBehaviour
    {
        [Inject]
        readonly AllSwitchersAModel _allSwitchersAModel;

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
            // DistinctUntilChanged keeps repeated equal values from touching the image, and the
            // lazy Image getter fetches the component on the first value. AddTo ends the
            // subscription together with the GameObject.
            _allSwitchersAModel
                .IsOn
                .DistinctUntilChanged()
                .Subscribe((bool x) =>
                {
                    if (x)
                    {
                        Image.enabled = true;
                    }
                    else
                    {
                        Image.enabled = false;
                    }
                })
                .AddTo(gameObject);
        }
    }
}
