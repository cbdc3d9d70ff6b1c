/*
 * Drives the Ending scene opened from the game over a stepped clock. StartEnding registers a scene
 * whose EndingController gets two canvas groups, three text objects and three buttons, wired by
 * field name. Each test clicks OpenEnding and then moves time forward. At turns the timeline
 * checks into a schedule of absolute seconds, and Music reads the clip playing on the
 * AudioManager. The title test expects no Light or GameContext to remain and a TitleContext to be
 * found.
 */
using System;
using Dorvimex.Ending;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TweetButton = Dorvimex.Dialog.Menu.TweetButton;

namespace Tests
{
    public class EndingTests : DialogTest
    {
        /// <summary>
        /// Seconds already run since the ending was opened. At subtracts it, so each At call names
        /// an absolute time; it starts at 0, so the first At runs the whole span.
        /// </summary>
        private float _elapsed;

        [Fact]
        public void TheEndingPlaysItsTimelineOverTheGame()
        {
            StartEnding();
            StandIn.Click(Find("OpenEnding"));
            StandIn.Tick();
            Assert.Equal("EndingBgm", Music());
            At(1.5f);
            // At 1.5 s the light is partway through its fade, neither hidden nor full.
            Assert.InRange(Group("Light").alpha, 0.1f, 0.9f);
            At(4.9f);
            // Just before five seconds the light is full and the background is not shown yet; by
            // 5.1 s the background is at 1.
            Assert.Equal((1f, 0f), (Group("Light").alpha, Group("Background").alpha));
            At(5.1f);
            Assert.Equal(1, Group("Background").alpha);
            At(6.5f);
            Assert.InRange(Group("Light").alpha, 0.1f, 0.9f);
            At(7.9f);
            // The Kamome sound and the release of raycasts on the light both fall between 7.9 and
            // 8.1 seconds.
            Assert.DoesNotContain("Sound: Kamome", Log.ToString());
            Assert.True(Group("Light").blocksRaycasts);
            At(8.1f);
            Assert.Contains("Sound: Kamome", Log.ToString());
            Assert.False(Group("Light").blocksRaycasts);
            Assert.InRange(Group("Text1").alpha, 0.01f, 0.3f);
            // At 8.1 s Text3 is hidden and sits 24 below the y of 300 it was given in StartEnding.
            Assert.Equal((0f, 276f), (Group("Text3").alpha, Find("Text3").transform.localPosition.y));
            for (var i = 1; i <= 3; i++)
            {
                // The texts finish one second apart, at 9.05, 10.05 and 11.05 s. Text i is then
                // fully shown at its set y of 100*i while the next one has only begun to appear.
                At(8.05f + i);
                Assert.Equal((1f, 100f * i), (Group("Text" + i).alpha, Find("Text" + i).transform.localPosition.y));
                if (i < 3) Assert.InRange(Group("Text" + (i + 1)).alpha, 0.01f, 0.2f);
            }
            At(11.9f);
            Assert.Equal(0, Group("ReviewButton").alpha);
            At(12.4f);
            // The review and tweet buttons are shown by 12.4 s, while the title button follows by
            // 12.9 s.
            Assert.Equal((1f, 1f, 0f), (Group("ReviewButton").alpha, Group("EndingTweetButton").alpha, Group("EndingTitleButton").alpha));
            At(12.9f);
            Assert.Equal(1, Group("EndingTitleButton").alpha);
        }

        [Theory]
        [InlineData(SystemLanguage.Japanese, "https://play.example/review?hl=ja")]
        [InlineData(SystemLanguage.English, "https://play.example/review?hl=en")]
        public void ReviewOpensTheGooglePlayPageOfTheLanguage(SystemLanguage language, string url)
        {
            // The language is set before the game starts, and each case expects a different logged
            // URL for it.
            Application.systemLanguage = language;
            StartEnding();
            Tap("OpenEnding");
            StandIn.Run(12.5f);
            Assert.True(Tap("ReviewButton"));
            // The OpenURL line must be the last thing written to the log.
            Assert.EndsWith("OpenURL: " + url + Environment.NewLine, Log.ToString());
        }

        [Fact]
        public void TitleSwitchesTheMusicBackAndLeavesEndingAndGameForTheTitle()
        {
            StartEnding();
            Tap("OpenEnding");
            StandIn.Run(13);
            Assert.True(Tap("EndingTitleButton"));
            Assert.Equal("NormalBgm", Music());
            Assert.Null(Find("Light"));
            Assert.Null(Find("GameContext"));
            Assert.NotNull(Find("TitleContext"));
        }

        /// <summary>
        /// Runs the clock to an absolute time: At(1.5) then At(4.9) runs 1.5 and then 3.4 seconds.
        /// Calls must come in rising order, or the difference would be negative.
        /// </summary>
        private void At(float seconds)
        {
            StandIn.Run(seconds - _elapsed);
            _elapsed = seconds;
        }

        /// <summary>
        /// Index 1 is the AudioManager's second AudioSource, the one whose clip the tests treat as
        /// the music.
        /// </summary>
        private static string Music() => Find("AudioManager").GetComponents<AudioSource>()[1].clip.name;

        private void StartEnding()
        {
            StartGameWith("Ending", () =>
            {
                // Field names and values alternate in the order Wire expects. The three text slots
                // hold null until the loop below fills them.
                var fields = new object[] { "_lightCanvasGroup", Make("Light", null, typeof(CanvasGroup)).GetComponent<CanvasGroup>(),
                    "_backgroundCanvasGroup", Make("Background", null, typeof(CanvasGroup)).GetComponent<CanvasGroup>(),
                    "_text1", null, "_text2", null, "_text3", null,
                    "_reviewButton", Make("ReviewButton", null, typeof(CanvasGroup), typeof(Button), typeof(ReviewButton)),
                    "_tweetButton", Make("EndingTweetButton", null, typeof(CanvasGroup), typeof(Button), typeof(TweetButton)),
                    "_toTopButton", Make("EndingTitleButton", null, typeof(CanvasGroup), typeof(Button), typeof(TitleButton)) };
                var canvas = Make("EndingCanvas", null).transform;
                // The texts are children of a canvas scaled by 2; the timeline test checks their
                // local y, not world y.
                canvas.localScale = new Vector3(2, 2, 1);
                for (var i = 1; i <= 3; i++)
                {
                    // Slot 3+2*i is the value right after the name _text{i}: i=1 gives index 5
                    // after "_text1" at 4, and i=3 gives 9 after "_text3" at 8.
                    fields[3 + 2 * i] = Make("Text" + i, canvas, typeof(CanvasGroup));
                    ((GameObject)fields[3 + 2 * i]).transform.localPosition = new Vector3(0, 100 * i, 0);
                }
                // Wire fills the last component, which here is the only one added,
                // EndingController.
                Wire(Make("EndingController", null, typeof(EndingController)), fields);
            });
        }
    }
}
