/*
 * Shows one serialized caption each time the first ITrigger on this GameObject reports a click.
 * The subscription ends with the GameObject.
 */
using Dorvimex.Common;
using Dorvimex.Game.Caption;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    public class ShowCaptionPresenter : MonoBehaviour
    {
        [Inject] private readonly CaptionModel _captionModel;
        [SerializeField] private CaptionType _captionId;
        
        private void Start()
        {
            GetComponent<ITrigger>().OnClick.Subscribe(_ =>
            {
                _captionModel.ShowCaption(_captionId);
            }).AddTo(gameObject);
        }
    }
}
