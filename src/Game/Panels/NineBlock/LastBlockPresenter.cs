/*
 * Drives the extra tile, which starts at space index 11, below the grid, with the Block8 sprite.
 * Half a second after the puzzle is cleared, it slides into space 8 and fades its CanvasGroup in.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.NineBlock
{
    public class LastBlockPresenter : MonoBehaviour
    {
        [SerializeField] private BlockSpriteData _blockSpriteData;

        [Inject] private readonly NineBlockModel _nineBlockModel;

        private readonly Block _block = Block.Block8;
        private readonly int _spaceIndex = 11;

        private BlockView _blockView;
        private CanvasGroup _canvasGroup;

        private void Start()
        {
            _blockView = GetComponent<BlockView>();
            _blockView.Init(_blockSpriteData.spriteList[(int)_block], _spaceIndex);
            _canvasGroup = GetComponent<CanvasGroup>();

            // Skip(1) drops the value sent on subscribe, so a panel that is already cleared does
            // not replay the animation. Only a later change to true triggers it.
            _nineBlockModel.IsCleared
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => x)
                .Subscribe(x =>
                {
                    Clear();
                });
        }

        private void Clear()
        {
            Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
            {
                _blockView.Move(8);

                _canvasGroup.DOFade(1, 0.2f);

            }).AddTo(this);
        }
    }
}
