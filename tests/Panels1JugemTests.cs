/*
 * Builds the JugemGame panel with three games, A, B and C. Each game has a model, an add button,
 * an explosion, a label and ten markers, and all three share score views whose sprites are named 0
 * to 10. Counters live in ES3 under JugemGameModelGame plus the letter plus JugemNumber, and the
 * two cable use points have their own keys. StartJugem writes counters before Play, and Saved and
 * Shown read back the save and the score sprites.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.JugemGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>JugemGame: three linked counters A, B, C kept in the save, played once both cables are in.</summary>
    public class Panels1JugemTests : Panels1Test
    {
        /// <summary>
        /// Save keys of the red and blue cable use points; play needs both set true.
        /// </summary>
        private const string Red = "ItemUsePointModelWallSouthRedCableUsePoint", Blue = "ItemUsePointModelWallSouthBlueCableUsePoint";

        private void StartJugem(params int[] saved)
        {
            // saved[i] goes to letter A+i: (9, 5, 5) writes A=9, B=5 and C=5, and fewer values
            // leave the later keys unset.
            for (var i = 0; i < saved.Length; i++) ES3.Save($"JugemGameModelGame{(char)('A' + i)}JugemNumber", saved[i]);
            var root = Panel(PanelType.JugemGame);
            // Sprite n is named n, so a score's sprite name equals its counter.
            var sprites = Enumerable.Range(0, 11).Select(n => new Sprite(n.ToString())).ToList();
            var scores = "ABC".Select(x => Fill(Part(root, "Score" + x, typeof(Image), typeof(CanvasGroup), typeof(ScoreNumberView)).GetComponent<ScoreNumberView>(), "_spriteList", sprites)).ToList();
            foreach (var type in new[] { JugemGameType.GameA, JugemGameType.GameB, JugemGameType.GameC })
            {
                // Index 4 is the letter after "Game": GameB gives 'B'.
                var x = type.ToString()[4];
                var game = Part(root, "Game" + x, typeof(JugemGameModel), typeof(JugemGamePresenter));
                var model = Fill(game.GetComponent<JugemGameModel>(), "_jugemGameType", type);
                Fill(game.GetComponent<JugemGamePresenter>(), "_scoreNumberViewList", scores);
                Fill(Part(game, "Add" + x, typeof(Trigger), typeof(CanvasGroup), typeof(AddButtonPresenter)).GetComponent<AddButtonPresenter>(), "_jugemGameModel", model);
                var explosion = Part(game, "Explosion" + x, typeof(CanvasGroup), typeof(Animator), typeof(ExplosionPresenter));
                explosion.GetComponent<CanvasGroup>().alpha = 0;
                Fill(explosion.GetComponent<ExplosionPresenter>(), "_jugemGameModel", model);
                var label = Part(game, "Label" + x, typeof(Image), typeof(CanvasGroup), typeof(LabelView), typeof(LabelPresenter));
                label.GetComponent<CanvasGroup>().alpha = 0;
                Fill(label.GetComponent<LabelView>(), "_notConnected", new Sprite("NotConnected"));
                Fill(label.GetComponent<LabelPresenter>(), "_jugemGameModel", model);
                for (var i = 1; i <= 10; i++)
                {
                    var marker = Part(game, $"Marker{x}{i}", typeof(CanvasGroup), typeof(JugemView), typeof(JugemPresenter));
                    marker.GetComponent<CanvasGroup>().alpha = 0;
                    // Markers take point indices 1 to 10, and the tests count how many of them are
                    // at alpha 1.
                    Fill(marker.GetComponent<JugemPresenter>(), "_jugemGameModel", model, "_pointIndex", i);
                }
                // The Reset button is wired only to game A's model.
                if (x == 'A') Fill(Part(root, "Reset", typeof(Trigger), typeof(CanvasGroup), typeof(ResetButtonPresenter)).GetComponent<ResetButtonPresenter>(), "_jugemGameModel", model);
            }
            Play();
            Open(PanelType.JugemGame);
        }

        private static void Connect(bool blue = true)
        {
            ES3.Save(Red, true);
            ES3.Save(Blue, blue);
        }

        private static int[] Saved => "ABC".Select(x => ES3.Load<int>($"JugemGameModelGame{x}JugemNumber")).ToArray();

        private static string[] Shown => "ABC".Select(x => Get<Image>("Score" + x).sprite?.name).ToArray();

        private static int MarkersA => Enumerable.Range(1, 10).Count(i => Alpha("MarkerA" + i) == 1);

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithoutBothCablesNothingPlays_TheScoresHideAndNotConnectedBlinks(bool redOnly)
        {
            // With no cable keys, or with only red set, the panel is not connected.
            if (redOnly) Connect(false);
            StartJugem();

            Tap("AddA");

            Assert.Equal(0, Sounds(SoundEffect.PikoPiko));
            // The press saves no counter.
            Assert.False(ES3.KeyExists("JugemGameModelGameAJugemNumber"));
            Assert.All("ABC", x => Assert.False(Get<Image>("Score" + x).enabled));
            Assert.Equal(0, MarkersA);
            Assert.Equal("NotConnected", Get<Image>("LabelA").sprite.name);
            var alpha = Alpha("LabelA");
            StandIn.Run(0.15f);
            Assert.NotEqual(alpha, Alpha("LabelA"));
        }

        [Fact]
        public void APressStepsThisCounterAndTheNextInTheRing_ResetSeedsOneTwoThree()
        {
            Connect();
            StartJugem();
            // Connected with no saved counters, the panel starts at 1, 2, 3, the same values Reset
            // seeds.
            Assert.Equal(new[] { 1, 2, 3 }, Saved);

            // A press adds 1 to its own counter and the next: 1, 2, 3 becomes 2, 3, 3.
            Tap("AddA");
            Assert.Equal(new[] { 2, 3, 3 }, Saved);
            Assert.Equal(new[] { "2", "3", "3" }, Shown);
            // Two A markers are lit, one per counted step.
            Assert.Equal(2, MarkersA);
            // C's next in the ring is A: 2, 3, 3 becomes 3, 3, 4.
            Tap("AddC");
            Assert.Equal(new[] { 3, 3, 4 }, Saved);
            Assert.Equal(2, Sounds(SoundEffect.PikoPiko));

            Tap("Reset");
            Assert.Equal(new[] { 1, 2, 3 }, Saved);
            Assert.Equal(new[] { "1", "2", "3" }, Shown);
            // After the reset, one A marker is lit.
            Assert.Equal(1, MarkersA);
        }

        [Fact]
        public void AtTenTheExplosionPlaysAndTheLabelShows_TenWrapsToOne()
        {
            Connect();
            StartJugem(9, 5, 5);
            Assert.Equal(9, MarkersA);

            // A goes from 9 to 10 and B from 5 to 6. A then shows the explosion, the label and all
            // ten markers, with one PikoPikoEffect.
            Tap("AddA");
            Assert.Equal(new[] { 10, 6, 5 }, Saved);
            Assert.Equal(1, Sounds(SoundEffect.PikoPikoEffect));
            Assert.Equal((1, 1, 10), (Alpha("ExplosionA"), Alpha("LabelA"), MarkersA));
            Assert.Equal("Explosion@Effect", Get<Animator>("ExplosionA").GetCurrentAnimatorStateInfo(0).name);

            // A wraps from 10 to 1 and B steps to 7, hiding the explosion and label and leaving
            // one marker lit.
            Tap("AddA");
            Assert.Equal(new[] { 1, 7, 5 }, Saved);
            Assert.Equal((0, 0, 1), (Alpha("ExplosionA"), Alpha("LabelA"), MarkersA));
        }

        [Fact]
        public void AllThreeAtTenClearJugemGameInTheSaveAndThePanelClosesAfterOneSecond()
        {
            Connect();
            StartJugem(10, 9, 9);

            // AddB takes B and C from 9 to 10 while A is already 10, so all three reach 10.
            Tap("AddB");

            Assert.Equal(new[] { 10, 10, 10 }, Saved);
            // The clear is saved as soon as the press is handled.
            Assert.True(ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.JugemGame]);
            Assert.NotNull(Find("JugemGame"));
            StandIn.Run(0.9f);
            // The panel still exists after Tap's half second and is gone 0.9 s later.
            Assert.Null(Find("JugemGame"));

            Open(PanelType.JugemGame);
            Tap("AddA");
            // Once cleared, a press on the reopened panel leaves the counters unchanged.
            Assert.Equal(new[] { 10, 10, 10 }, Saved);
        }
    }
}
