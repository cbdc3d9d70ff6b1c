/*
 * Tests the wood-ball-stand panel. Its six slots are saved as one list under
 * "WoodBallStandModel_ItemList", and each stand point has its own hold-point key. Laying all six
 * balls in order clears the panel and closes it. The six small stands in the room mirror the saved
 * balls, but they change only when the panel closes.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Panels2WoodBallStandTests : Panels2Kit
    {
        /// <summary>
        /// One ItemType per slot, with None for an empty slot.
        /// </summary>
        private static List<ItemType> SavedStand() => ES3.Load<List<ItemType>>("WoodBallStandModel_ItemList");

        /// <summary>What the small stands in the room show: the ball's sprite, "-" where hidden.</summary>
        private static string Small() => string.Join(",", Enumerable.Range(0, 6).Select(i => Find("SmallStand" + i))
            .Select(s => s.GetComponent<CanvasGroup>().alpha == 0 ? "-" : s.GetComponent<Image>().sprite.name));

        [Fact]
        public void The_six_balls_in_colour_order_clear_and_the_small_stands_follow_when_the_panel_closes()
        {
            // Slot 2 starts with the yellow ball. Tapping it with nothing in use takes that ball
            // out of slot 2, so together with the five given balls all six are in hand.
            Start(PanelType.WoodBallStand, Balls.Take(5).ToArray());
            Tap("Open");
            Assert.Equal(new[] { ItemType.None, ItemType.None, ItemType.YellowBall, ItemType.None, ItemType.None, ItemType.None }, SavedStand());
            Click(In("WoodBallStand/Stand2"));
            Assert.Equal(ItemType.None, SavedStand()[2]);
            for (var i = 0; i < 6; i++)
            {
                Use(Balls[i]);
                Click(In("WoodBallStand/Stand" + i));
                // After each placement, the saved list matches Balls up to the slot just filled.
                Assert.Equal(Balls.Take(i + 1), SavedStand().Take(i + 1));
                // Only the sixth ball clears.
                Assert.Equal(i == 5, Cleared(PanelType.WoodBallStand));
            }
            Assert.Empty(Inventory());
            // Within 1.5 s the cleared panel has closed itself, and the small stands now show all
            // six balls.
            StandIn.Run(1.5f);
            Assert.Null(Find("WoodBallStand"));
            Assert.Equal("BlueBallSmall,GreenBallSmall,PurpleBallSmall,RedBallSmall,WhiteBallSmall,YellowBallSmall", Small());
        }

        [Fact]
        public void The_small_stands_show_the_saved_balls_at_start_and_hide_a_taken_one_when_the_panel_closes()
        {
            // Both the stand list and slot 0's own hold-point key are seeded, so the red ball is
            // consistent in both places.
            ES3.Save("WoodBallStandModel_ItemList", new List<ItemType> { ItemType.RedBall, ItemType.None, ItemType.YellowBall, ItemType.None, ItemType.None, ItemType.None });
            ES3.Save("ItemHoldPointModelWoodBallStand0", ItemType.RedBall);
            Start(PanelType.WoodBallStand);
            Assert.Equal("RedBallSmall,-,YellowBallSmall,-,-,-", Small());
            Tap("Open");
            Click(In("WoodBallStand/Stand0"));
            Assert.Equal(ItemType.None, SavedStand()[0]);
            // Taking a ball out while the panel is open leaves the small stands unchanged until
            // BackArrow closes the panel.
            Assert.Equal("RedBallSmall,-,YellowBallSmall,-,-,-", Small());
            Tap("BackArrow");
            Assert.Equal("-,-,YellowBallSmall,-,-,-", Small());
        }
    }
}
