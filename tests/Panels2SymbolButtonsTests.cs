/*
 * Tests the symbol-buttons panel. Presses are counted through SymbolButtonsModel.SymbolTypeList.
 * Pressing the twelve symbols of Answer in order clears the panel, and a wrong symbol empties the
 * list. Each pressed button flashes, with its alpha going to 1 and back to 0 within 0.25 s.
 */
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.SymbolButtons;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Panels2SymbolButtonsTests : Panels2Kit
    {
        /// <summary>
        /// The clearing sequence, twelve presses long.
        /// </summary>
        private static readonly string[] Answer = { "Triangle", "Triangle", "Square", "Diamond", "Diamond", "Diamond", "Diamond", "Circle", "Circle", "Circle", "Circle", "Circle" };

        private static void Press(params string[] symbols)
        {
            foreach (var symbol in symbols) Click(In("SymbolButtons/" + symbol), 0.25f);
        }

        /// <summary>
        /// Reads the count of presses the model currently holds.
        /// </summary>
        private static int Input() => Find("SymbolButtons").GetComponent<SymbolButtonsModel>().SymbolTypeList.Count;

        [Fact]
        public void Pressing_the_symbols_in_order_clears_and_each_press_flashes()
        {
            Start(PanelType.SymbolButtons);
            Tap("Open");
            StandIn.Click(In("SymbolButtons/Triangle"));
            StandIn.Tick();
            Assert.Equal(1, Alpha("SymbolButtons/Triangle"));
            StandIn.Run(0.25f);
            Assert.Equal(0, Alpha("SymbolButtons/Triangle"));
            // Triangle was already pressed by hand, so only the remaining eleven symbols follow.
            Press(Answer[1..]);
            Assert.True(Cleared(PanelType.SymbolButtons));
        }

        [Fact]
        public void A_wrong_press_empties_the_input_and_presses_after_the_clear_are_ignored()
        {
            Start(PanelType.SymbolButtons);
            Tap("Open");
            // The fourth expected symbol is Diamond, so Triangle there resets the list to 0.
            Press("Triangle", "Triangle", "Square", "Triangle");
            Assert.Equal(0, Input());
            // After the reset, only the tail of the sequence is entered, which does not clear.
            Press(Answer[4..]);
            Assert.False(Cleared(PanelType.SymbolButtons));
            Press(Answer);
            Assert.True(Cleared(PanelType.SymbolButtons));
            StandIn.Click(In("SymbolButtons/Circle"));
            StandIn.Tick();
            // A press after the clear adds nothing to the twelve stored symbols, but the button
            // still flashes.
            Assert.Equal(12, Input());
            Assert.Equal(1, Alpha("SymbolButtons/Circle"));
        }
    }
}
