/*
 * Tests of the nine-block sliding puzzle, which find blocks by local position rather than by child
 * order. Slot maps index i to column i % 3 and row i / 3, At finds the block sitting exactly
 * there, and Board writes the grid as block digits. Each test starts the game with only NineBlock,
 * opens it, clicks blocks and checks the board, Pi sounds, the saved clear flag and the last
 * block.
 */
using System.Linq;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.NineBlock;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Panels2NineBlockTests : Panels2Kit
    {
        /// <summary>
        /// Columns are 45 apart and rows 20 apart. Slot 0 is (−45, 18) and slot 8 is (45, −22).
        /// </summary>
        private static (float, float) Slot(int i) => (45 * (i % 3) - 45, -20 * (i / 3) + 18);

        private static (float, float) Pos(GameObject o) => (o.transform.localPosition.x, o.transform.localPosition.y);

        /// <summary>
        /// Only an exact position counts, so a block still sliding sits in no slot. An empty slot
        /// gives null.
        /// </summary>
        private static GameObject At(int slot) => Find("NineBlock").transform.Cast<Transform>()
            .Where(t => t.GetComponent<BlockPresenter>() != null).Select(t => t.gameObject).FirstOrDefault(b => Pos(b) == Slot(slot));

        /// <summary>The block in each slot by its sprite, "_" where empty.</summary>
        private static string Board() => string.Join(",", Enumerable.Range(0, 9).Select(s => At(s)?.GetComponent<Image>().sprite.name.Substring(5) ?? "_"));

        [Fact]
        public void Sliding_the_blocks_into_order_clears_and_the_ninth_block_comes_in()
        {
            Start(PanelType.NineBlock);
            Tap("Open");
            Assert.Equal("4,0,1,3,5,2,6,7,_", Board());
            // Slot 8 starts empty. LastBlock waits one row below it, since −20 × 3 + 18 = −42.
            Assert.Equal((45f, -42f), Pos(Find("LastBlock")));

            // Eleven moves into the empty slot, each playing Pi, leave the puzzle unsolved. The
            // twelfth, slot 8 into slot 7, saves the clear within 0.25 s while LastBlock is still
            // hidden.
            foreach (var slot in new[] { 7, 6, 3, 0, 1, 2, 5, 4, 3, 6, 7 }) Click(At(slot));
            Assert.Equal(11, Sounds().Count(s => s == "Pi"));
            Assert.False(Cleared(PanelType.NineBlock));
            Click(At(8), 0.25f);
            Assert.True(Cleared(PanelType.NineBlock));
            Assert.Equal("0,1,2,3,4,5,6,7,_", Board());
            Assert.Equal(0, Alpha("NineBlock/LastBlock"));

            // Half a second later the last block sits in slot 8 at full alpha.
            StandIn.Run(0.5f);
            Assert.Equal(Slot(8), Pos(Find("LastBlock")));
            Assert.Equal(1, Alpha("NineBlock/LastBlock"));
           
        }

        [Fact]
        public void Only_a_block_beside_the_empty_slot_moves_and_never_across_a_row_end()
        {
            Start(PanelType.NineBlock);
            Tap("Open");
            // Slots 0 and 4 do not border the empty slot 8, so nothing moves.
            Click(At(0));
            Click(At(4));
            Assert.Equal("4,0,1,3,5,2,6,7,_", Board());
            var two = At(5);
            // Slot 5 borders slot 8. At 0.1 s the block is partway between y −2 and −22, and by
            // 0.22 s it sits in slot 8.
            StandIn.Click(two);
            StandIn.Run(0.1f);
            Assert.InRange(two.transform.localPosition.y, -21f, -3f);
            StandIn.Run(0.12f);
            Assert.Equal("4,0,1,3,5,_,6,7,2", Board());
            // Slot 6 follows slot 5 by index but starts the next row, so it stays. Slots 4 and 3
            // then move, slot 2 is refused for the same row-end reason, and the three moves give
            // three Pi sounds.
            Click(At(6));
            Assert.Equal("4,0,1,3,5,_,6,7,2", Board());
            Click(At(4));
            Click(At(3));
            Click(At(2));
            Assert.Equal("4,0,1,_,3,5,6,7,2", Board());
            Assert.Equal(3, Sounds().Count(s => s == "Pi"));
        }

        [Fact]
        public void A_cleared_panel_opens_solved_and_stays_so()
        {
            // With the clear saved, the board opens with all nine blocks, 8 included. A click then
            // moves nothing and plays neither Pi nor Success.
            SaveCleared(PanelType.NineBlock);
            Start(PanelType.NineBlock);
            Tap("Open");
            Assert.Equal("0,1,2,3,4,5,6,7,8", Board());
            Click(At(7), 1.5f);
            Assert.Equal("0,1,2,3,4,5,6,7,8", Board());
            Assert.DoesNotContain("Pi", Sounds());
            Assert.DoesNotContain("Success", Sounds());
        }
    }
}
