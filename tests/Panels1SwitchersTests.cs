/*
 * Tests of the two AllSwitchers panels. A has a lever that toggles power, an LED that follows it
 * and a fishing line that takes yarn. B has nine switches, a progress bar, a covered display and
 * an open label. B's behaviour depends on the ES3 keys IsOnKey and LineKey that A's model writes,
 * and tests save these directly to start B powered or with the line set. Each test builds its
 * prefab, calls Play, opens the panel, then presses objects and reads sounds, sprite names,
 * Animator state names and saved values.
 */
using System.Collections.Generic;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.AllSwitchers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>AllSwitchers A (lever, LED, fishing line) and B (nine switches on A's saved power).</summary>
    public class Panels1SwitchersTests : Panels1Test
    {
        /// <summary>
        /// Save keys written by AllSwitchersAModel. Tests both check them and preset them.
        /// </summary>
        private const string IsOnKey = "AllSwitchersAModel_IsOn", LineKey = "AllSwitchersAModel_IsSetFishingLine";

        private void SwitchersA()
        {
            var root = Panel(PanelType.AllSwitchersA, typeof(AllSwitchersAModel), typeof(AllSwitchersAInstaller));
            Part(root, "Lever", typeof(Trigger), typeof(Animator), typeof(LeverView), typeof(LeverPresenter));
            Part(root, "Led", typeof(Image), typeof(LedPresenter));
            var line = Part(root, "LineView", typeof(CanvasGroup), typeof(FishingLineView));
            // LineView starts hidden and reaches alpha 1 only once the yarn is set. The Line
            // trigger's presenter is pointed at this view.
            line.GetComponent<CanvasGroup>().alpha = 0;
            Fill(Part(root, "Line", typeof(Trigger), typeof(FishingLinePresenter)).GetComponent<FishingLinePresenter>(), "_fishingLineView", line.GetComponent<FishingLineView>());
        }

        private void SwitchersB()
        {
            var root = Panel(PanelType.AllSwitchersB, typeof(AllSwitchersBModel), typeof(AllSwitchersBInstaller), typeof(PanelClearedPresenter), typeof(ClearWhenPanelClosePresenter));
            for (var i = 0; i < 9; i++)
            {
                var item = Part(root, "Switch" + i, typeof(Trigger), typeof(Image), typeof(SwitchView), typeof(SwitchPresenter));
                // Each switch shows the sprite named On or Off, so tests read a switch's state
                // from its Image's sprite name.
                Fill(item.GetComponent<SwitchView>(), "_stateOnSprite", new Sprite("On"), "_stateOffSprite", new Sprite("Off"), "_image", item.GetComponent<Image>());
                Fill(item.GetComponent<SwitchPresenter>(), "_switchIndex", i);
            }
            Part(root, "Progressbar", typeof(ProgressbarView), typeof(ProgressbarPresenter));
            Part(root, "Display", typeof(DisplayPresenter));
            Part(root, "Cover", typeof(DisplayCoverView), typeof(DisplayCoverPresenter), typeof(CanvasGroup));
            // OpenLabel starts hidden and is expected to reach alpha 1 when all nine switches
            // clear the panel.
            Part(root, "OpenLabel", typeof(CanvasGroup), typeof(OpenLabelPresenter)).GetComponent<CanvasGroup>().alpha = 0;
            Part(root, "PowerOffText", typeof(Image), typeof(PowerOffTextPresenter));
        }

        /// <summary>
        /// Name of the current state on layer 0 of the lever's Animator, such as Lever@PowerOn.
        /// </summary>
        private static string LeverState => Get<Animator>("Lever").GetCurrentAnimatorStateInfo(0).name;

        /// <summary>
        /// The bar's right offset starts at −44 and grows by 5 per lit switch: five lit give −19,
        /// nine give 1.
        /// </summary>
        private static float Bar => ((RectTransform)Find("Progressbar").transform).offsetMax.x;

        private static void PressSwitches(int from, int to)
        {
            // Each press waits 0.1 s, so the switches are pressed one after another instead of all
            // in one frame.
            for (var i = from; i < to; i++) Press("Switch" + i, 1, 0.1f);
        }

        [Fact]
        public void LeverTurnsPowerOnAndOffWithSoundAndAnimation_LedFollows_Saved()
        {
            SwitchersA();
            Play();
            Open(PanelType.AllSwitchersA);
            Assert.False(Get<Image>("Led").enabled);

            Press("Lever");
            // The first press plays one Switch sound, moves to Lever@PowerOn, enables the LED and
            // saves true. The second press reverses all of that and adds a second sound.
            Assert.Equal((1, "Lever@PowerOn", true, true), (Sounds(SoundEffect.Switch), LeverState, Get<Image>("Led").enabled, ES3.Load<bool>(IsOnKey)));

            Press("Lever");
            Assert.Equal((2, "Lever@PowerOff", false, false), (Sounds(SoundEffect.Switch), LeverState, Get<Image>("Led").enabled, ES3.Load<bool>(IsOnKey)));
        }

        [Fact]
        public void SavedPowerRestoresTheOnPoseWithoutAnimationOrSound()
        {
            // With power already saved, opening lands in Lever@PowerOnSoon instead of the animated
            // pose.
            ES3.Save(IsOnKey, true);
            SwitchersA();
            Play();
            Open(PanelType.AllSwitchersA);

            Assert.Equal("Lever@PowerOnSoon", LeverState);
            Assert.Equal(0, Sounds(SoundEffect.Switch));
            Assert.True(Get<Image>("Led").enabled);
        }

        [Fact]
        public void YarnFitsTheLineOnlyWhilePowered_ThenThePowerStaysOn()
        {
            // The yarn is placed in the saved inventory before Play, and the Node tap comes before
            // the presses on Line.
            ES3.Save("InventoryModel_ItemList", new List<ItemType> { ItemType.Yarn });
            SwitchersA();
            Play();
            Open(PanelType.AllSwitchersA);
            Tap("Node");

            // Without power, a press on Line plays no Cut sound and LineView stays hidden. After
            // the lever press, the same press plays Cut, empties the inventory, saves the line
            // flag and shows LineView.
            Press("Line");
            Assert.Equal(0, Sounds(SoundEffect.Cut));
            Assert.Equal(0, Alpha("LineView"));

            Press("Lever");
            Press("Line");
            Assert.Equal(1, Sounds(SoundEffect.Cut));
            Assert.Empty(Resolve<InventoryModel>().ItemList);
            Assert.True(ES3.Load<bool>(LineKey));
            Assert.Equal(1, Alpha("LineView"));

            // Once the line is set, this lever press changes nothing: the Switch count stays at
            // one, the pose stays Lever@PowerOn and saved power stays true.
            Press("Lever");
            Assert.Equal((1, "Lever@PowerOn", true), (Sounds(SoundEffect.Switch), LeverState, ES3.Load<bool>(IsOnKey)));
        }

        [Fact]
        public void WithoutPowerSwitchesDoNothingAndTheDisplayIsCovered()
        {
            SwitchersB();
            Play();
            Open(PanelType.AllSwitchersB);

            // Without saved power a switch press plays no Piro, the bar stays at −44, Display
            // stays inactive and Cover stays opaque.
            Press("Switch0");

            Assert.Equal(0, Sounds(SoundEffect.Piro));
            Assert.Equal(-44, Bar);
            Assert.False(Find("Display").activeSelf);
            Assert.Equal(1, Alpha("Cover"));
        }

        [Fact]
        public void WithoutTheLineASwitchPressedWhileFiveAreLitPowersOff()
        {
            ES3.Save(IsOnKey, true);
            SwitchersB();
            Play();
            Open(PanelType.AllSwitchersB);
            Assert.Equal(0, Alpha("Cover"));
            Assert.False(Get<Image>("PowerOffText").enabled);

            // Two clicks on Switch0 in one frame count once. After switches 0 to 4 there are five
            // Piro sounds and the bar is at 5 × 5 − 44 = −19.
            Press("Switch0", 2);
            PressSwitches(1, 5);
            Assert.Equal(5, Sounds(SoundEffect.Piro));
            Assert.Equal(5 * 5 - 44, Bar);
            Assert.Equal("On", Get<Image>("Switch4").sprite.name);

            // Without the line, the sixth switch lights nothing. It plays PowerOff instead of
            // Piro, saves power as false and shows the power-off text at once. Display and text
            // are still active at 1.4 s and both off by 1.6 s, with Cover back at 1.
            Press("Switch5", 1, 0);
            Assert.Equal(5, Sounds(SoundEffect.Piro));
            Assert.Equal(1, Sounds(SoundEffect.PowerOff));
            Assert.False(ES3.Load<bool>(IsOnKey));
            Assert.True(Get<Image>("PowerOffText").enabled);
            StandIn.Run(1.4f);
            Assert.True(Find("Display").activeSelf);
            Assert.True(Find("PowerOffText").activeSelf);
            StandIn.Run(0.2f);
            Assert.False(Find("Display").activeSelf);
            Assert.False(Find("PowerOffText").activeSelf);
            Assert.Equal(1, Alpha("Cover"));
        }

        [Fact]
        public void WithTheLineAllNineClearAndShowTheOpenLabel_SwitchesStartOffAtEveryOpening()
        {
            ES3.Save(IsOnKey, true);
            ES3.Save(LineKey, true);
            SwitchersB();
            Play();
            Open(PanelType.AllSwitchersB);
            // Six switches are lit, then the panel is closed and reopened. The bar back at −44
            // shows that the switches reset on each opening.
            PressSwitches(0, 6);
            Tap("BackArrow");
            Open(PanelType.AllSwitchersB);
            Assert.Equal(-44, Bar);

            // All nine are pressed with the line set. Piro totals 6 + 9 = 15 and the bar reaches 9
            // × 5 − 44 = 1. Success plays once, OpenLabel shows and the panel is marked cleared.
            PressSwitches(0, 9);

            Assert.Equal(15, Sounds(SoundEffect.Piro));
            Assert.Equal(1, Bar);
            Assert.Equal(1, Sounds(SoundEffect.Success));
            Assert.Equal(1, Alpha("OpenLabel"));
            Assert.True(Resolve<PanelParentModel>().ClearedList[PanelType.AllSwitchersB]);
        }
    }
}
