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
            // One shared stream that changes only on real changes. Replay(1) hands the initial false
            // to both branches, so ZoomOutAnimation also runs on Start.
            var reactiveB = _playerViewpointModel.IsZoomIn.DistinctUntilChanged().Replay(1).RefCount();
            //拡大
            reactiveB.Where(x => x).Subscribe(_ =>
            {
                _wallZoomView.ZoomInAnimation(_playerViewpointModel.ViewpointTransform);
            }).AddTo(gameObject);
            //縮小
            reactiveB.Where(x => !x).Subscribe(_ =>
            {
                _wallZoomView.ZoomOutAnimation();
            }).AddTo(gameObject);
        }
    }
}
