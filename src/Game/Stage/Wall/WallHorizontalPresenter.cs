/*
 * Drives one wall's slide animation from changes of the faced wall. A turn onto this wall calls
 * Show, a turn away from it calls Hide, and any other turn completes the running animation.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage.Wall
{
    public class WallHorizontalPresenter : MonoBehaviour
    {
        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;

        [SerializeField]
        private WallType _wallType;
        
        private WallHorizontalView _wallHorizontalView;
        
        private void Start()
        {
            _wallHorizontalView = GetComponent<WallHorizontalView>();

            SetReactiveCurrentDirection();
        }
        
        private void SetReactiveCurrentDirection()
        {
            var current = _playerViewpointModel.CurrentWallType;
            // Zip pairs each value with the next one, giving (old, new) for each turn: for walls
            // v0, v1, v2 it yields (v0, v1) and (v1, v2). Publish().RefCount() shares one
            // subscription among the three branches.
            var reactiveJ = current.DistinctUntilChanged().Zip(current.Skip(1), (Old, New) => new ValueChange<WallType, WallType>(Old, New)).Publish().RefCount();
            //向き集合→自身を向く
            reactiveJ.Where(x => x.NewValue == _wallType).Subscribe(x =>
            {
                _wallHorizontalView.Show(x.NewValue, x.OldValue);
            }).AddTo(gameObject);
            //自身を向く→向き集合
            reactiveJ.Where(x => x.OldValue == _wallType).Subscribe(x =>
            {
                _wallHorizontalView.Hide(x.NewValue, x.OldValue);
            }).AddTo(gameObject);
            //それ以外への向き変更
            reactiveJ.Where(x => x.OldValue != _wallType && x.NewValue != _wallType).Subscribe(x =>
            {
                // A turn between two other walls completes this wall's running sequence, so the
                // wall rests at its target.
                _wallHorizontalView.CancelAnimation();
            }).AddTo(gameObject);
        }
    }
}
