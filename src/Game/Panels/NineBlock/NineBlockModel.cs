/*
 * Holds a 3×3 sliding puzzle: initBlockList is the live board indexed 0–8 row by row,
 * EmptySpaceIndex is the gap, and IsCleared latches once solved. MoveBlock validates that the tile
 * is next to the gap and updates the board, possibly clearing, before it publishes the new gap. So
 * subscribers to the gap see a board that is already updated.
 */
using System.Collections.Generic;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.NineBlock
{
    [RequireComponent(typeof(PanelView))]
    public class NineBlockModel : MonoBehaviour ,IClearPanel
    {
        public ReactiveProperty<bool> IsCleared { get; } = new (false);
        /// <summary>
        /// Starts at 8, matching the None entry at the end of initBlockList.
        /// </summary>
        public ReactiveProperty<int> EmptySpaceIndex { get; } = new(8);

        public readonly List<Block> initBlockList = new ()
        {
            Block.Block4,
            Block.Block0,
            Block.Block1,
            Block.Block3,
            Block.Block5,
            Block.Block2,
            Block.Block6,
            Block.Block7,
            Block.None
        };

        /// <summary>
        /// The presenter builds this layout when the panel is already cleared. It has Block8 in the
        /// last slot, whereas CheckClear expects None there.
        /// </summary>
        public readonly List<Block> clearBlockList = new ()
        {
            Block.Block0,
            Block.Block1,
            Block.Block2,
            Block.Block3,
            Block.Block4,
            Block.Block5,
            Block.Block6,
            Block.Block7,
            Block.Block8
        };

        public void MoveBlock(int blockIndex)
        {
            if (!IsMovableIndex(blockIndex)) return;
            
            UpdateBlockList(blockIndex);

            EmptySpaceIndex.Value = blockIndex;
        }

        private bool IsMovableIndex(int blockIndex)
        {
            if (IsCleared.Value) return false;

            // Each test accepts one neighbour of the gap: gap+1 unless the gap is in the right
            // column, gap-1 unless it is in the left column, gap+3 unless it is in the bottom row,
            // gap-3 unless it is in the top row. E.g. gap 2 with block 3 fails the first test
            // since 2%3==2, which blocks a wrap across rows.
            if (blockIndex - 1 != EmptySpaceIndex.Value || EmptySpaceIndex.Value % 3 == 2)
            {
                if (blockIndex + 1 != EmptySpaceIndex.Value || EmptySpaceIndex.Value % 3 == 0)
                {
                    if (blockIndex - 3 != EmptySpaceIndex.Value || EmptySpaceIndex.Value > 5)
                    {
                        if (blockIndex + 3 != EmptySpaceIndex.Value || EmptySpaceIndex.Value < 3)
                        {
                            return false;
                        }
                    }
                }
            }
            
            if (blockIndex == EmptySpaceIndex.Value || blockIndex < 0 || blockIndex > 8)
            {
                return false;
            }

            return true;
        }

        private void UpdateBlockList(int newIndex)
        {
            // EmptySpaceIndex still holds the old gap here, which is why MoveBlock must call this
            // before it assigns the new one.
            initBlockList[EmptySpaceIndex.Value] = initBlockList[newIndex];
            initBlockList[newIndex] = Block.None;
            
            if (CheckClear())
            {
                ClearPanel();
            }
        }

        private bool CheckClear()
        {
            if (initBlockList[0] == Block.Block0 && 
                initBlockList[1] == Block.Block1 &&
                initBlockList[2] == Block.Block2 &&
                initBlockList[3] == Block.Block3 &&
                initBlockList[4] == Block.Block4 &&
                initBlockList[5] == Block.Block5 &&
                initBlockList[6] == Block.Block6 &&
                initBlockList[7] == Block.Block7 &&
                initBlockList[8] == Block.None)
            {
                return true;
            }

            return false;
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
