/*
 * Tests the vending-machine panel. The coin sits in the wall's "WallNorthCoin" hold point and the
 * change in "WallNorthOtsuri", both read back through ES3. With the gold coin in, reopening wakes
 * the eighteen bottle buttons, and the sequence 4, 14, 6 clears. Looks samples 40 frames to tell
 * hidden, shown and blinking layers apart for every bottle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Panels2VendingMachineTests : Panels2Kit
    {
        /// <summary>
        /// Off has every layer of all 18 bottles hidden; Idle has only each bottle's idle layer
        /// blinking.
        /// </summary>
        private static readonly string[] Off = Enumerable.Repeat("000", 18).ToArray(), Idle = Enumerable.Repeat("~00", 18).ToArray();

        /// <summary>Watches the bottles for 40 frames: per bottle its idle, lit and cleared layers as
        /// 0 (hidden), 1 (shown) or ~ (blinking).</summary>
        private static string[] Looks()
        {
            // For each bottle, the CanvasGroups of its children in child order (idle, lit,
            // cleared), as the summary above describes.
            var layers = Enumerable.Range(0, 18).Select(i => In("VendingMachine/Bottle" + i).transform.Cast<Transform>().Select(t => t.GetComponent<CanvasGroup>()).ToArray()).ToArray();
            var seen = layers.Select(b => b.Select(_ => new HashSet<double>()).ToArray()).ToArray();
            for (var frame = 0; frame < 40; frame++)
            {
                StandIn.Tick();
                // Alphas are rounded to three decimals before being collected, so each set grows
                // only with distinct rounded values.
                for (var b = 0; b < 18; b++) for (var l = 0; l < 3; l++) seen[b][l].Add(Math.Round(layers[b][l].alpha, 3));
            }
            // A layer that kept one value prints that value, so it matches "0" or "1" only when
            // the alpha stayed exactly 0 or 1; more than one value prints "~".
            return seen.Select(b => string.Concat(b.Select(s => s.Count > 1 ? "~" : s.Single().ToString()))).ToArray();
        }

        private static void Press(params int[] bottles)
        {
            foreach (var bottle in bottles) Click(In("VendingMachine/Bottle" + bottle), 0.1f);
        }

        private void StartWithCoin(ItemType coin, params ItemType[] inventory)
        {
            // Saving the coin before Start puts it in the slot without using an item.
            ES3.Save("ItemHoldPointModelWallNorthCoin", coin);
            Start(PanelType.VendingMachine, inventory);
            Tap("Open");
        }

        private static ItemType Saved(string slot) => ES3.Load<ItemType>("ItemHoldPointModelWallNorth" + slot);

        [Fact]
        public void With_the_gold_coin_in_the_buttons_wake_and_4_14_6_clears()
        {
            Start(PanelType.VendingMachine, ItemType.CoinGold);
            Tap("Open");
            // Without a coin, bottles stay dark, presses do nothing and the Led stays at 0.
            Assert.Equal(Off, Looks());
            Press(4);
            Assert.Equal(Off, Looks());
            Assert.Equal(0, Alpha("VendingMachine/Led"));
            Use(ItemType.CoinGold);
            Click(In("VendingMachine/Coin"));
            Assert.Equal(ItemType.CoinGold, Saved("Coin"));
            Assert.Equal(1, Alpha("VendingMachine/Led"));

            // The buttons start blinking only after the panel is closed and reopened with the coin
            // in.
            Tap("BackArrow");
            Tap("Open");
            Assert.Equal(Idle, Looks());
            Press(4);
            // A pressed bottle shows its lit layer steadily while its idle layer stops.
            Assert.Equal("010", Looks()[4]);
            Press(14, 6);
            Assert.Equal(3, Sounds().Count(s => s == "JihanButton"));
            Assert.False(Cleared(PanelType.VendingMachine));
            // The clear comes after a delay: none right after the third press, but one after 0.45
            // s.
            StandIn.Run(0.45f);
            Assert.True(Cleared(PanelType.VendingMachine));
            StandIn.Run(0.2f);
            // Another 0.2 s later, the cleared layer has begun on bottles 0, 6, 12 and 1 but not
            // on 5, 11, 17 and 3, so it spreads across the bottles in stages. Looks' 40 frames
            // then see every cleared layer blinking.
            Assert.All(new[] { 0, 6, 12, 1 }, b => Assert.True(Alpha($"VendingMachine/Bottle{b}/Cleared") > 0));
            Assert.All(new[] { 5, 11, 17, 3 }, b => Assert.Equal(0, Alpha($"VendingMachine/Bottle{b}/Cleared")));
            Assert.Equal(Enumerable.Repeat("00~", 18), Looks());
        }

        [Fact]
        public void Any_other_three_buttons_reset_after_half_a_second()
        {
            StartWithCoin(ItemType.CoinGold);
            // Only three presses sound: the fourth (bottle 0) comes after three buttons are in and
            // is ignored.
            Press(4, 6, 14, 0);
            Assert.Equal(3, Sounds().Count(s => s == "JihanButton"));
            // Half a second after a wrong triple, every bottle is back to idle blinking without a
            // clear.
            StandIn.Run(0.5f);
            Assert.Equal(Idle, Looks());
            Assert.False(Cleared(PanelType.VendingMachine));
            Press(4, 14, 6);
            StandIn.Run(0.5f);
            Assert.True(Cleared(PanelType.VendingMachine));
        }

        [Fact]
        public void A_cleared_machine_opens_blinking_cleared_and_ignores_presses()
        {
            // Marking the panel cleared before Start makes it open already in the cleared state.
            SaveCleared(PanelType.VendingMachine);
            StartWithCoin(ItemType.CoinGold);
            Press(4);
            Assert.Equal(Enumerable.Repeat("00~", 18), Looks());
            Assert.DoesNotContain("JihanButton", Sounds());
        }

        [Fact]
        public void The_change_button_moves_the_coin_to_an_empty_tray_once_and_the_tray_keeps_it()
        {
            StartWithCoin(ItemType.CoinGold, ItemType.CoinSilver);
            Assert.Equal(1, Alpha("VendingMachine/Led"));
            // Change moves the gold coin from the coin slot to the empty change tray, turns the
            // Led off and shows the tray.
            Click(In("VendingMachine/Change"));
            Assert.Equal((ItemType.None, ItemType.CoinGold), (Saved("Coin"), Saved("Otsuri")));
            Assert.Equal((0f, 1f), (Alpha("VendingMachine/Led"), Alpha("VendingMachine/Tray")));

            Use(ItemType.CoinSilver);
            Click(In("VendingMachine/Coin"));
            // With the tray still holding gold, a second Change leaves the silver coin where it
            // is.
            Click(In("VendingMachine/Change"));
            Assert.Equal((ItemType.CoinSilver, ItemType.CoinGold), (Saved("Coin"), Saved("Otsuri")));
            Assert.Equal(0, Alpha("VendingMachine/Led"));

            Tap("BackArrow");
            Tap("Open");
            // With only silver in the slot, the reopened buttons stay off and the Led stays dark.
            Assert.Equal(Off, Looks());
            Assert.Equal(1, Alpha("VendingMachine/Tray"));
            // Tapping the tray hands the gold coin back to the inventory.
            Click(In("VendingMachine/Tray"));
            Assert.Equal(new[] { ItemType.CoinGold }, Inventory());
        }
    }
}
