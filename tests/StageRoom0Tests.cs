/*
 * Drives room 0's herbarium puzzle through the StageKit helpers. Each flower tap advances that
 * flower's sprite through four states, and the arrangement Flower3, Flower1, Flower0, Flower2
 * clears the panel, saves the clear, zooms out and puts a silver coin on the coin point. The
 * red-water tests follow the jug hold point in two ways: played live segment by segment, or
 * restored from a save at once with no sound.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StageRoom0Tests : StageKit
    {
        /// <summary>
        /// Reads the current sprite name of each of the four flower objects in index order, so a
        /// whole arrangement can be compared in one assertion.
        /// </summary>
        private static string[] Flowers() => Enumerable.Range(0, 4).Select(i => Sprite("Flower" + i)).ToArray();

        [Fact]
        public void FlowersGrowAndWrapAndTheRightOrderClearsTheHerbarium()
        {
            Start();
            Tap("Herbarium");
            Tap("Flower1");
            // One tap moves Flower1 from its start sprite to Flower2, and four taps in total bring
            // it back to Flower1, so each flower cycles through four sprites and wraps.
            Assert.Equal(new[] { "Flower2", "Flower2", "Flower3", "Flower1" }, Flowers());
            Tap("Flower1");
            Tap("Flower1");
            Tap("Flower1");
            Assert.Equal("Flower1", Sprite("Flower1"));
            // Flower0 goes from Flower2 to Flower3 and Flower2 from Flower3 to Flower0; then
            // Flower3 goes from Flower1 to Flower2, which completes the solved order. Seven flower
            // taps give seven Ponnn sounds before the clear plays Zippo and Lapu2.
            Tap("Flower0");
            Tap("Flower2");
            Assert.DoesNotContain("Zippo", Sounds());
            Tap("Flower3");
            Assert.Equal(new[] { "Flower3", "Flower1", "Flower0", "Flower2" }, Flowers());
            Assert.Equal(Enumerable.Repeat("Ponnn", 7).Concat(new[] { "Zippo", "Lapu2" }), Sounds());
            Assert.True(ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.Herbarium]);
            Assert.False(Viewpoint.IsZoomIn.Value);
            Assert.Equal(ItemType.CoinSilver, Find("CoinPoint").GetComponent<ItemHoldPointModel>().HoldItem.Value);
            Assert.Equal(1f, Group("HerbariumReward").alpha);
            Assert.DoesNotContain("Caption3 text", Captions());
            // The reward caption is delayed, so it appears only once 0.6 s of simulated time has
            // run.
            StandIn.Run(0.6f);
            Assert.Contains("Caption3 text", Captions());
            // Once the herbarium is cleared the flowers stop responding: the sprite stays as it is
            // and no eighth Ponnn is played.
            Tap("Herbarium");
            Tap("Flower0");
            Assert.Equal("Flower3", Sprite("Flower0"));
            Assert.Equal(7, Sounds().Count(s => s == "Ponnn"));
        }

        [Fact]
        public void ASavedClearShowsTheSolvedFlowers()
        {
            ES3.Save("PanelModel_ClearList", new Dictionary<PanelType, bool> { [PanelType.Herbarium] = true });
            Start();
            Assert.Equal(new[] { "Flower3", "Flower1", "Flower0", "Flower2" }, Flowers());
        }

        [Fact]
        public void PuttingTheRedWaterPlaysTheStrawSegmentBySegment()
        {
            SaveInventory(ItemType.JugWithRedWater);
            Start();
            Tap("Herbarium");
            Select(ItemType.JugWithRedWater);
            Tap("JugPoint");
            Assert.False(Viewpoint.IsZoomIn.Value);
            Assert.False(Find("JugPoint").GetComponent<Button>().enabled);
            Assert.Equal("HacchiOpen", Sounds().Last());
            Assert.Equal(1f, Group("DangerBlock").alpha);
            // After 1.5 s the start group has faded out, but Caption2 and the Success and Suisou
            // sounds come only after 0.1 s more.
            StandIn.Run(1.5f);
            Assert.Equal(0f, Group("start").alpha);
            Assert.DoesNotContain("Caption2 text", Captions());
            StandIn.Run(0.1f);
            Assert.Equal(new[] { "HacchiOpen", "Success", "Suisou" }, Sounds().SkipWhile(s => s != "HacchiOpen"));
            Assert.Equal("Caption2 text", Captions().Last());
            // Every 1.05 s one more of the ten straw segments becomes fully visible, in order, and
            // the drop animation plays once all are shown.
            for (var shown = 1; shown <= Segments.Length; shown++)
            {
                Assert.Equal(Enumerable.Range(0, 10).Select(i => i < shown ? 1f : 0f), Segments.Select(s => Group(s).alpha));
                StandIn.Run(1.05f);
            }
            Assert.Equal("RedDrop@Anim", Find("drop").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name);
        }

        [Fact]
        public void RedWaterAlreadyThereShowsTheFinalStrawAtOnce()
        {
            // The saved jug content is read during start-up, so the whole straw and the danger
            // block are drawn at once with no sound.
            ES3.Save("ItemHoldPointModelJug", ItemType.JugWithRedWater);
            Start();
            Assert.All(Segments.Append("DangerBlock"), s => Assert.Equal(1f, Group(s).alpha));
            Assert.Equal("RedDrop@Anim", Find("drop").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name);
            Assert.Empty(Sounds());
        }
    }
}
