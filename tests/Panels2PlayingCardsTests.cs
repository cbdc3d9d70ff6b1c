/*
 * Tests the playing-cards panel. Each test first saves hearts 10 to 12 into the hold-point keys
 * for slots 0 to 2, then starts and opens the panel with a chosen inventory. It then lays a fourth
 * card on Card3 and checks the saved slot-3 key, the inventory and whether the panel counts as
 * cleared.
 */
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Panels2PlayingCardsTests : Panels2Kit
    {
        /// <summary>Hearts 10, 11 and 12 already lie in slots 0..2.</summary>
        private void StartWithThreeCards(params ItemType[] inventory)
        {
            // The keys are saved before Start so the panel loads them as already laid; adding i to
            // HeartCard10 steps through the enum's underlying values.
            for (var i = 0; i < 3; i++) ES3.Save("ItemHoldPointModelPlayingCards" + i, ItemType.HeartCard10 + i);
            Start(PanelType.PlayingCards, inventory);
            Tap("Open");
        }

        [Fact]
        public void Five_frames_after_the_last_heart_is_laid_the_panel_clears()
        {
            StartWithThreeCards(ItemType.HeartCard13);
            Use(ItemType.HeartCard13);
            StandIn.Click(In("PlayingCards/Card3"));
            // Four ticks after the click still leave the panel uncleared, and the fifth tick
            // clears it, so the test pins the clear to exactly five frames.
            for (var frame = 0; frame < 4; frame++) StandIn.Tick();
            Assert.Equal(ItemType.HeartCard13, ES3.Load<ItemType>("ItemHoldPointModelPlayingCards3"));
            Assert.Empty(Inventory());
            Assert.False(Cleared(PanelType.PlayingCards));
            StandIn.Tick();
            Assert.True(Cleared(PanelType.PlayingCards));
        }

        [Theory]
        [InlineData(ItemType.None)]
        [InlineData(ItemType.HeartCard12)]
        public void A_missing_or_other_fourth_card_does_not_clear(ItemType fourth)
        {
            // With None the inventory is empty, so the click on Card3 has nothing to lay;
            // HeartCard12 is a card that is held but is the wrong one.
            StartWithThreeCards(fourth == ItemType.None ? new ItemType[0] : new[] { fourth });
            if (fourth != ItemType.None) Use(fourth);
            Click(In("PlayingCards/Card3"));
            // A wrong card is still saved into slot 3, while an empty hand saves nothing there;
            // neither case clears.
            Assert.Equal(fourth != ItemType.None, ES3.KeyExists("ItemHoldPointModelPlayingCards3"));
            Assert.False(Cleared(PanelType.PlayingCards));
        }
    }
}
