using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage.Wall
{
    [RequireComponent(typeof(WallZoomView))]
    public class WallZoomPresenter : MonoBehaviour
    {
        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;
        
        private WallZoomView _wallZoomView;
        
        private void Start()
        {
            _wallZoomView = GetComponent<WallZoomView>();

            SetReactiveIzZoomIn();
        }

        private void SetReactiveIzZoomIn()
        {
            // One shared stream that changes only on real changes. The initial false emits at
            // once, so ZoomOutAnimation also runs on Start.
            var reactiveB = _playerViewpointModel.IsZoomIn.DistinctUntilChanged().Publish().RefCount();
            //拡大
            reactiveB.Where(x => x).Subscribe(_ =>
            {
                _wallZoomView.ZoomInAnimation(_playerViewpointModel.ViewpointTransform);
            });
            //縮小
            reactiveB.Where(x => !x).Subscribe(_ =>
            {
                _wallZoomView.ZoomOutAnimation();
            });
        }
    }
}
