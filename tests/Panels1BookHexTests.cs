/*
 * Builds the BlueBook and HexButtons panels from parts and checks paging and the pin puzzle.
 * BlueBook wires three pages and Next and Prev triggers to its presenter. HexButtons wires seven
 * pins that share the panel's HexButtonsModel, each with its own index and a Po sound, plus a
 * label that starts hidden. Pins presses the named pins once each and runs 0.3 s, and Alphas reads
 * alphas in index order, with a pressed pin at 0.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.BlueBook;
using Dorvimex.Game.Panels.HexButtons;
using Dorvimex.Game.Stage;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>BlueBook's pages and HexButtons' pin order.</summary>
    public class Panels1BookHexTests : Panels1Test
    {
        private void BlueBook()
        {
            var root = Panel(PanelType.BlueBook, typeof(BlueBookModel), typeof(BlueBookPresenter));
            var pages = Enumerable.Range(0, 3).Select(i => Part(root, "Page" + i, typeof(CanvasGroup), typeof(BookPageView)).GetComponent<BookPageView>()).ToList();
            // The page list order sets the page indices, 0 to 2.
            Fill(root.GetComponent<BlueBookPresenter>(), "_bookPageViewList", pages,
                "_nextStageTrigger", Part(root, "Next", typeof(StageTrigger)).GetComponent<StageTrigger>(),
                "_prevStageTrigger", Part(root, "Prev", typeof(StageTrigger)).GetComponent<StageTrigger>());
        }

        private void HexButtons()
        {
            var root = Panel(PanelType.HexButtons, typeof(HexButtonsModel), typeof(LabelPresenter), typeof(PanelClearedPresenter), typeof(ClearWhenPanelClosePresenter));
            for (var i = 0; i < 7; i++)
            {
                var pin = Part(root, "Pin" + i, typeof(Trigger), typeof(CanvasGroup), typeof(PinButtonView), typeof(PinButtonPresenter));
                Fill(pin.GetComponent<PinButtonPresenter>(), "_soundEffect", SoundEffect.Po, "_hexButtonsModel", root.GetComponent<HexButtonsModel>(), "_pinIndex", i);
            }
            var label = Part(root, "Label", typeof(CanvasGroup), typeof(LabelView));
            // The label starts at alpha 0, so an alpha of 1 shows the open label.
            label.GetComponent<CanvasGroup>().alpha = 0;
            Fill(root.GetComponent<LabelPresenter>(), "_labelView", label.GetComponent<LabelView>());
        }

        private static float[] Alphas(string name, int count) => Enumerable.Range(0, count).Select(i => Alpha(name + i)).ToArray();

        private static void Pins(params int[] order)
        {
            foreach (var pin in order) Press("Pin" + pin, 1, 0);
            StandIn.Run(0.3f);
        }

        [Fact]
        public void NextAndPreviousFlipOnePageStoppingAtTheEnds()
        {
            BlueBook();
            Play();
            Open(PanelType.BlueBook);
            // The book opens on the first page.
            Assert.Equal(new[] { 1f, 0, 0 }, Alphas("Page", 3));

            Tap("Prev");
            // Prev on the first page changes nothing.
            Assert.Equal(new[] { 1f, 0, 0 }, Alphas("Page", 3));
            Tap("Next");
            Assert.Equal(new[] { 0, 1f, 0 }, Alphas("Page", 3));
            Tap("Next");
            Tap("Next");
            // From the second page, one Next reaches the last page and the next Next keeps it
            // there.
            Assert.Equal(new[] { 0, 0, 1f }, Alphas("Page", 3));
            Tap("Prev");
            Assert.Equal(new[] { 0, 1f, 0 }, Alphas("Page", 3));
        }

        [Fact]
        public void EachPinCountsOnce_TheRightOrderClearsAndShowsTheOpenLabel()
        {
            HexButtons();
            Play();
            Open(PanelType.HexButtons);

            // Pin 4 twice gives one Po and only pin 4 pressed, so a repeat is ignored.
            Pins(4, 4);
            Assert.Equal(1, Sounds(SoundEffect.Po));
            Assert.Equal(new[] { 1f, 1, 1, 1, 0, 1, 1 }, Alphas("Pin", 7));

            // Together with 4, the order 4, 3, 1, 0, 2, 5, 6 clears the panel.
            Pins(3, 1, 0, 2, 5, 6);
            Assert.Equal(7, Sounds(SoundEffect.Po));
            Assert.Equal(1, Sounds(SoundEffect.Success));
            Assert.Equal(1, Alpha("Label"));
            Assert.True(Resolve<PanelParentModel>().ClearedList[PanelType.HexButtons]);
        }

        [Fact]
        public void AWrongFullOrderResetsAllPinsAfterHalfASecondIgnoringTapsMeanwhile()
        {
            HexButtons();
            Play();
            Open(PanelType.HexButtons);

            // 0 to 6 in turn fills all seven pins but is wrong, and they stay pressed for now.
            Pins(0, 1, 2, 3, 4, 5, 6);
            Assert.All(Alphas("Pin", 7), a => Assert.Equal(0, a));
            // Pin 4 pressed 0.3 s after the wrong order is ignored, so there is still no eighth
            // Po.
            Pins(4);
            Assert.Equal(7, Sounds(SoundEffect.Po));
            StandIn.Run(0.2f);
            // By 0.8 s every pin is released and the label stays hidden.
            Assert.All(Alphas("Pin", 7), a => Assert.Equal(1, a));
            Assert.Equal(0, Alpha("Label"));

            // After the reset a press counts again.
            Pins(4);
            Assert.Equal(8, Sounds(SoundEffect.Po));
        }

        [Fact]
        public void ASavedClearedPanelShowsEveryPinPressedAndTheLabel()
        {
            // A clear saved before Play shows every pin pressed and the label, and presses play
            // nothing.
            ES3.Save("PanelModel_ClearList", new Dictionary<PanelType, bool> { [PanelType.HexButtons] = true });
            HexButtons();
            Play();
            Open(PanelType.HexButtons);

            Pins(4);

            Assert.All(Alphas("Pin", 7), a => Assert.Equal(0, a));
            Assert.Equal(1, Alpha("Label"));
            Assert.Equal(0, Sounds(SoundEffect.Po) + Sounds(SoundEffect.Success));
        }
    }
}
