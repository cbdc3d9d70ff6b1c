/*
 * Builds the BodyScale panel part by part and checks its two halves. One half is a scale that
 * shows each carried item in turn and counts up to a total compared with _targetWeight. The other
 * is four dials that must reach the code. StartBodyScale seeds Yarn and a gold coin in the saved
 * inventory, sets item weights in grams in Play's callback and opens the panel, so the readout
 * shows kilograms to three decimals. Each half lights its own LED, and the panel counts as
 * cleared, with Success, only when both are done.
 */
using System.Collections.Generic;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.BodyScale;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>BodyScale: the scale weighs the human and the inventory; the padlock takes 7,8,6,2.</summary>
    public class Panels1BodyScaleTests : Panels1Test
    {
        /// <summary>
        /// Expected text colours: Green for a weight on target and for a solved code, Red for a
        /// weight over target.
        /// </summary>
        private static readonly Color Green = new Color(0.0784313753f, 0.800000072f, 0.501960814f);
        private static readonly Color Red = new Color(1, 0.3019608f, 0.3686275f);

        /// <summary>The human (60 kg) with Yarn (0.5 kg) and a gold coin (1.5 kg) in the inventory: 62 kg. A silver coin weighs 1 kg.</summary>
        private void StartBodyScale(int targetWeight)
        {
            ES3.Save("InventoryModel_ItemList", new List<ItemType> { ItemType.Yarn, ItemType.CoinGold });
            var root = Panel(PanelType.BodyScale, typeof(BodyScaleModel), typeof(BodyScaleInstaller), typeof(PanelClearedPresenter), typeof(ClearWhenPanelClosePresenter));
            // The target is in the same grams as the weights, so 62000 matches 60000 + 500 + 1500.
            Fill(root.GetComponent<BodyScaleInstaller>(), "_targetWeight", targetWeight);
            for (var i = 0; i < 4; i++)
            {
                var dial = Part(root, "Dial" + i, typeof(Trigger), typeof(Text), typeof(DialView), typeof(DialPresenter));
                Fill(dial.GetComponent<DialView>(), "_text", dial.GetComponent<Text>());
                // Each dial presenter gets its own trigger and index 0 to 3.
                Fill(dial.GetComponent<DialPresenter>(), "_trigger", dial.GetComponent<Trigger>(), "_index", i);
            }
            Part(root, "ItemDisplay", typeof(Image), typeof(ItemDisplayView), typeof(ItemDisplayPresenter));
            Part(root, "ItemWeight", typeof(Image), typeof(ItemWeightPresenter));
            Fill(Part(root, "Label", typeof(Image), typeof(CanvasGroup), typeof(LabelView), typeof(LabelPresenter)).GetComponent<LabelView>(), "_overSprite", new Sprite("Over"), "_okSprite", new Sprite("Ok"));
            Fill(Part(root, "Leds", typeof(LedPresenter)).GetComponent<LedPresenter>(), "_ledImagePadlock", Led(root, "PadlockLed"), "_ledImageBodyScale", Led(root, "ScaleLed"));
            Part(root, "WeightNumber", typeof(Text), typeof(WeightNumberView), typeof(WeightNumberPresenter));
            Play(_ =>
            {
                // The weights are set in Play's callback, before the panel is opened.
                Scenes.Items.itemMetaList[ItemType.Human].Weight = 60000;
                Scenes.Items.itemMetaList[ItemType.Yarn].Weight = 500;
                Scenes.Items.itemMetaList[ItemType.CoinGold].Weight = 1500;
                Scenes.Items.itemMetaList[ItemType.CoinSilver].Weight = 1000;
            });
            StandIn.Click(Find("OpenBodyScale"));
            StandIn.Tick();
        }

        /// <summary>
        /// Both LEDs start disabled, so enabled can be read as lit.
        /// </summary>
        private static Image Led(GameObject root, string name)
        {
            var image = Part(root, name, typeof(Image)).GetComponent<Image>();
            image.enabled = false;
            return image;
        }

        private static string Readout => Get<Text>("WeightNumber").text;

        private static void EnterCode()
        {
            // Each dial is pressed once per step from 0, and only the last press leaves 0.1 s to
            // run.
            Press("Dial0", 7, 0);
            Press("Dial1", 8, 0);
            Press("Dial2", 6, 0);
            Press("Dial3", 2, 0.1f);
        }

        [Fact]
        public void EveryTwoSecondsTheNextItemIsWeighed_HumanFirst_TheReadoutCountsUpToTheTotal()
        {
            StartBodyScale(62000);

            // Nothing beeps in the first 0.9 s.
            StandIn.Run(0.9f);
            Assert.Equal(0, Sounds(SoundEffect.Piro));
            StandIn.Run(0.6f);
            Assert.Equal(("Human", "HumanWeight"), (Get<Image>("ItemDisplay").sprite.name, Get<Image>("ItemWeight").sprite.name));
            // By 1.5 s the human is shown and its weight is only partly counted.
            Assert.InRange(float.Parse(Readout), 0.001f, 59.999f);
            StandIn.Run(1.4f);
            // The human's 60 kg is reached by 2.9 s, and by 3.3 s Yarn has replaced it.
            Assert.Equal(("Human", "60.000"), (Get<Image>("ItemDisplay").sprite.name, Readout));
            StandIn.Run(0.4f);
            Assert.Equal(("Yarn", "YarnWeight"), (Get<Image>("ItemDisplay").sprite.name, Get<Image>("ItemWeight").sprite.name));
            StandIn.Run(2);
            Assert.Equal("CoinGold", Get<Image>("ItemDisplay").sprite.name);
            // By 5.3 s there are three Piro sounds, one per item weighed.
            Assert.Equal(3, Sounds(SoundEffect.Piro));
            StandIn.Run(1.2f);
            // At 6.5 s the total 62.000 equals the target and is shown in green.
            Assert.Equal(("62.000", Green), (Readout, Get<Text>("WeightNumber").color));
            Assert.True(Get<Image>("ItemDisplay").enabled);

            // At 7.1 s both images are hidden and no fourth Piro has played, so weighing stops
            // after the last item.
            StandIn.Run(0.6f);
            Assert.False(Get<Image>("ItemDisplay").enabled);
            Assert.False(Get<Image>("ItemWeight").enabled);
            Assert.Equal(3, Sounds(SoundEffect.Piro));
        }

        /// <summary>
        /// On target (62000) gives Ok, SubSuccess and a lit scale LED. Under the total (61000)
        /// gives Over, WeightNg and red. Above the total (63000) sets no sprite, still plays
        /// WeightNg and leaves the colour white.
        /// </summary>
        [Theory]
        [InlineData(62000, "Ok", 0)]
        [InlineData(61000, "Over", 1)]
        [InlineData(63000, null, 1)]
        public void AfterTheLastItemTheLabelBlinksOkOnTheTargetOrOverAboveIt(int target, string sprite, int ng)
        {
            StartBodyScale(target);
            StandIn.Run(7.2f);

            Assert.Equal(sprite, Get<Image>("Label").sprite?.name);
            Assert.Equal(ng, Sounds(SoundEffect.WeightNg));
            Assert.Equal(1 - ng, Sounds(SoundEffect.SubSuccess));
            Assert.Equal(ng == 0, Get<Image>("ScaleLed").enabled);
            Assert.Equal(target == 61000 ? Red : target == 62000 ? Green : Color.white, Get<Text>("WeightNumber").color);
            var alpha = Alpha("Label");
            StandIn.Run(0.15f);
            // The label's alpha changes within 0.15 s in every case, even with no sprite set.
            Assert.NotEqual(alpha, Alpha("Label"));
        }

        [Fact]
        public void DialsTurnZeroToNineAndRound_AtTheCodeAllTurnGreenAndStop_OneHalfPlaysSubSuccess()
        {
            // A target of 1 keeps the scale half from succeeding, so only the code can be solved
            // here.
            StartBodyScale(1);
            // Eleven presses from 0 wrap past 9 to read 1, with one Po each.
            Press("Dial0", 11);
            Assert.Equal(("1", 11), (Get<Text>("Dial0").text, Sounds(SoundEffect.Po)));
            // Six more presses take Dial0 from 1 to 7.
            Press("Dial0", 6, 0);

            Press("Dial1", 8, 0);
            Press("Dial2", 6, 0);
            Press("Dial3", 2);
            Assert.Equal(("7", "8", "6", "2"), (Get<Text>("Dial0").text, Get<Text>("Dial1").text, Get<Text>("Dial2").text, Get<Text>("Dial3").text));
            Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(Green, Get<Text>("Dial" + i).color));
            Assert.Equal(1, Sounds(SoundEffect.SubSuccess));
            Assert.True(Get<Image>("PadlockLed").enabled);

            Press("Dial0");
            // 33 = 11 + 6 + 8 + 6 + 2, so the press after the code plays no Po and Dial0 stays at
            // 7.
            Assert.Equal(("7", 33), (Get<Text>("Dial0").text, Sounds(SoundEffect.Po)));
            // Weighing fails against target 1, so with one half done there is never a Success.
            StandIn.Run(8);
            Assert.Equal(0, Sounds(SoundEffect.Success));
        }

        /// <summary>
        /// The first opening weighs 62 kg against 63; the player closes the panel, picks up a silver
        /// coin (1 kg) and opens it again: the new panel weighs 63 kg and, with the code, clears.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BothHalvesInEitherOrderClearThePanel_ReopenedWithTheLastItem(bool codeFirst)
        {
            // The first opening weighs 62 kg against 63 and fails once.
            StartBodyScale(63000);
            StandIn.Run(7.5f);
            Assert.Equal(1, Sounds(SoundEffect.WeightNg));
            StandIn.Click(Find("BackArrow"));
            StandIn.Run(0.5f);
            // The silver coin is added through the resolved InventoryModel while the panel is
            // closed.
            Resolve<InventoryModel>().AddItem(ItemType.CoinSilver);

            // The reopened panel weighs four items: 60 + 0.5 + 1.5 + 1 = 63 kg.
            Open(PanelType.BodyScale);
            if (codeFirst) EnterCode();
            StandIn.Run(9.5f);
            // With the code entered first, Success comes when weighing ends; otherwise Success
            // waits for the code.
            Assert.Equal(codeFirst ? 1 : 0, Sounds(SoundEffect.Success));
            if (!codeFirst) EnterCode();

            Assert.Equal(1, Sounds(SoundEffect.WeightNg));
            // The counts allow one SubSuccess for the half done first and one Success for the half
            // done second.
            Assert.Equal(1, Sounds(SoundEffect.SubSuccess));
            Assert.Equal(1, Sounds(SoundEffect.Success));
            Assert.True(Resolve<PanelParentModel>().ClearedList[PanelType.BodyScale]);
        }
    }
}
