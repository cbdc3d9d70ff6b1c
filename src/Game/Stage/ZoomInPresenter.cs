/*
 * When the StageTrigger on this object is clicked, shows a caption and zooms the view into this
 * object.
 */
using Dorvimex.Common;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Stage.Wall;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(StageTrigger))]
    public class ZoomInPresenter : MonoBehaviour
    {
        [SerializeField] private CaptionType _captionId;
        
        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;
        
        [Inject] private readonly CaptionModel _captionModel;
        
        private void Start()
        {
            GetComponent<StageTrigger>().OnClick.Subscribe(_ =>
            {
                ZoomIn();
            }).AddTo(gameObject);
        }

        private void ZoomIn()
        {
            _captionModel.ShowCaption(_captionId);
            // This object's own RectTransform becomes the target that WallZoomView centres on. The
            // caption is requested before the zoom flag changes.
            _playerViewpointModel.ZoomIn(GetComponent<RectTransform>());
        }
    }
}
