/*
 * Ties one sliding-puzzle tile to the shared injected NineBlockModel. On start it places the tile
 * through BlockView, using the sprite at its block's index, and sends clicks as move requests for
 * its current space. It slides itself when the empty space moves onto its slot.
 */
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.NineBlock
{
    public class BlockPresenter : MonoBehaviour
    {
        public Block block;
        public int spaceIndex;

        [SerializeField] private BlockSpriteData _blockSpriteData;

        [Inject] private readonly NineBlockModel _nineBlockModel;

        private BlockView _blockView;
        private Trigger _trigger;

        private void Start()
        {
            _blockView = GetComponent<BlockView>();
            _blockView.Init(_blockSpriteData.spriteList[(int)block], spaceIndex);
            _trigger = GetComponent<Trigger>();

            _trigger.OnClick.Subscribe(_ =>
            {
                _nineBlockModel.MoveBlock(spaceIndex);
            });

            // Zip pairs each gap value with the next one, giving old/new pairs, e.g. gap 8 and a
            // click on the tile at 5 gives (8,5). When the new gap is this tile's slot, the tile
            // has moved into the old gap.
            _nineBlockModel.EmptySpaceIndex
                .DistinctUntilChanged()
                .Zip(_nineBlockModel.EmptySpaceIndex.Skip(1), (x, y) =>  new ValueChange<int, int>(x, y))
                .Where(x => x.NewValue == spaceIndex)
                .Subscribe(t =>
                {
                    Move(t.OldValue);
                });
        }

        private void Move(int oldEmptySpaceIndex)
        {
            // Keeping spaceIndex current makes later clicks and gap checks use the tile's new
            // slot.
            spaceIndex = oldEmptySpaceIndex;
            _blockView.Move(oldEmptySpaceIndex);
        }
    }
}
