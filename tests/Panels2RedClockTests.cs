/*
 * Tests the red clock panel. Both hands are fitted, either by using them on the face or by saving
 * their "IsHold" flags before Start. Until both are fitted, the Up, Down and Set buttons do
 * nothing. Shown reads the time as the names of the fully opaque children of the two hand objects,
 * for example "Short0,MinuteUp".
 */
using System.Linq;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Panels2RedClockTests : Panels2Kit
    {
        /// <summary>The short and minute hand objects that show.</summary>
        private static string Shown() => string.Join(",", new[] { "ShortHand", "MinuteHand" }
            .SelectMany(h => In("RedClock/" + h).transform.Cast<Transform>()).Where(t => t.GetComponent<CanvasGroup>().alpha == 1).Select(t => t.name));

        private static void Press(string button, int times = 1)
        {
            for (var i = 0; i < times; i++) Click(In("RedClock/" + button));
        }

        private void StartFitted(bool minuteHand)
        {
            // Saving the flags before Start makes the panel load the hands as already fitted, with
            // no items spent.
            ES3.Save("RedClockModelIsHoldShortHand", true);
            if (minuteHand) ES3.Save("RedClockModelIsHoldMinuteHand", true);
            Start(PanelType.RedClock);
            Tap("Open");
        }

        [Fact]
        public void Using_the_hands_on_the_face_fits_them_and_they_show_at_once_when_reopened()
        {
            Start(PanelType.RedClock, ItemType.ShortHand, ItemType.MinuteHand);
            Tap("Open");
            Press("Face");
            // Pressing the face with no item in use fits nothing.
            Assert.Equal((0f, 0f), (Alpha("RedClock/ShortHand"), Alpha("RedClock/MinuteHand")));

            Use(ItemType.ShortHand);
            Press("Face");
            Assert.Equal((1f, 0f), (Alpha("RedClock/ShortHand"), Alpha("RedClock/MinuteHand")));
            Use(ItemType.MinuteHand);
            Press("Face");
            Assert.Equal((1f, 1f), (Alpha("RedClock/ShortHand"), Alpha("RedClock/MinuteHand")));
            // Each fitting plays the "Cut" sound once and takes the hand out of the inventory.
            Assert.Equal(2, Sounds().Count(s => s == "Cut"));
            Assert.Empty(Inventory());
            Assert.True(ES3.Load<bool>("RedClockModelIsHoldShortHand") && ES3.Load<bool>("RedClockModelIsHoldMinuteHand"));

            Tap("BackArrow");
            // A raw click and a single tick stand in for Tap, so the check shows that fitted hands
            // are fully visible on the first frame after reopening.
            StandIn.Click(Find("Open"));
            StandIn.Tick();
            Assert.Equal((1f, 1f), (Alpha("RedClock/ShortHand"), Alpha("RedClock/MinuteHand")));
        }

        [Fact]
        public void Until_both_hands_are_fitted_up_down_and_set_do_nothing()
        {
            StartFitted(minuteHand: false);
            Assert.Equal((1f, 0f), (Alpha("RedClock/ShortHand"), Alpha("RedClock/MinuteHand")));
            Press("Up");
            Press("Down");
            Press("Set");
            // The short hand stays at 0 and the minute hand stays Up, and no "Switch" sound plays.
            Assert.Equal("Short0,MinuteUp", Shown());
            Assert.DoesNotContain("Switch", Sounds());
        }

        [Fact]
        public void Each_step_is_half_an_hour_wrapping_both_ways_and_only_half_past_nine_clears()
        {
            // Each step moves the short hand by 15 degrees and flips the minute hand between Up
            // and Down. From 0 (twelve), Down gives 345/Down (half past eleven) and Up returns to
            // 0. Four Downs give 300 (ten), where Set fails. One more Down gives 285/Down (half
            // past nine), where Set clears.
            StartFitted(minuteHand: true);
            Press("Down");
            Assert.Equal("Short345,MinuteDown", Shown());
            Press("Up");
            Assert.Equal("Short0,MinuteUp", Shown());
            Press("Down", 4);
            Assert.Equal("Short300,MinuteUp", Shown());
            Press("Set");
            Assert.False(Cleared(PanelType.RedClock));
            Press("Down");
            Assert.Equal("Short285,MinuteDown", Shown());
            Press("Set");
            Assert.True(Cleared(PanelType.RedClock));
            // Every Up, Down and Set plays "Switch": 1 + 1 + 4 + 1 + 1 + 1 = 9.
            Assert.Equal(9, Sounds().Count(s => s == "Switch"));
        }
    }
}
