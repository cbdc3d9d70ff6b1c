/*
 * Tests of opening, closing and clearing panels through the PanelParent that Panels1Test sets up.
 * Each test builds its prefabs with Panel and Part, starts the game with Play, then opens panels
 * by tapping their opener and moves time forward through StandIn. The DeerHeight prefab holds four
 * deer buttons that share one solution list. A deer at height h shows a local y of 16h − 30, so
 * heights 0, 1 and 2 sit at −30, −14 and 2. Sounds, saved data, analytics and the resolved
 * PanelParentModel are read back to check each outcome.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.DeerHeight;
using Dorvimex.Game.Panels.Drawer;
using Dorvimex.Game.Stage;
using Dorvimex.Game.Stage.Wall;
using Firebase.Analytics;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Opening and closing panels, clearing them (on DeerHeight), DeerHeight and Drawer.</summary>
    public class Panels1OpenClearTests : Panels1Test
    {
        /// <summary>
        /// Builds the DeerHeight prefab. It must run before Play, because Play only registers
        /// prefabs that Panel has already collected.
        /// </summary>
        private GameObject DeerHeight()
        {
            var root = Panel(PanelType.DeerHeight, typeof(DeerHeightModel), typeof(DeerHeightInstaller), typeof(PanelClearedPresenter), typeof(ClearWhenPanelClosePresenter));
            for (var i = 0; i < 4; i++)
            {
                var deer = Part(root, "Deer" + i, typeof(Trigger), typeof(DeerButtonView), typeof(DeerButtonPresenter));
                Fill(deer.GetComponent<DeerButtonView>(), "_soundEffect", SoundEffect.Pi);
                // Every deer gets its own index but the same list 1,2,1,0, and the tests clear the
                // panel by bringing deer i to the i-th entry.
                Fill(deer.GetComponent<DeerButtonPresenter>(), "_buttonIndex", i, "collectIndexList", new List<int> { 1, 2, 1, 0 });
            }
            return root;
        }

        /// <summary>1,1,1,1 to the solution 1,2,1,0.</summary>
        private static void SolveDeer()
        {
            // A wait of 0 lets no time pass between presses. Deer1 goes from 1 to 2, and Deer3
            // goes 1→2→1→0 by turning at the top, which gives 1,2,1,0.
            Press("Deer1", 1, 0);
            Press("Deer3", 3, 0);
        }

        /// <summary>
        /// Reads the height as a y value. For example, height 1 gives 16 × 1 − 30 = −14.
        /// </summary>
        private static float DeerY(int i) => Find("Deer" + i).transform.localPosition.y;

        [Fact]
        public void TapOpensPanelFadedInOverParentWithCaption_BackArrowFadesItOutAndRaisesSaveFlag()
        {
            // The offsetMax and scale set next are expected to be reset to zero offsets and unit
            // scale once the panel sits under PanelParent.
            var prefab = Panel(PanelType.Drawer);
            ((RectTransform)prefab.transform).offsetMax = new Vector2(5, 5);
            prefab.transform.localScale = new Vector3(2, 2, 2);
            // The callback runs after Play has made the openers, so OpenDrawer already exists here
            // and can be given its caption type.
            Play(canvas => Fill(canvas.transform.Find("OpenDrawer").GetComponent<PanelOpenPresenter>(), "_captionType", CaptionType.Caption1));
            var flags = 0;
            // Counts OnCheck emissions from this point on; closing the panel is expected to raise
            // exactly one.
            Get<SaveFlagModel>("SaveFlag").OnCheck.Subscribe(_ => flags++);

            StandIn.Click(Find("OpenDrawer"));
            // One tick starts the fade without finishing it, so alpha is strictly between 0 and 1.
            // After another 0.3 s it is 1.
            StandIn.Tick();
            var panel = (RectTransform)Find("Drawer").transform;
            Assert.Equal(Find("PanelParent").transform, panel.parent);
            Assert.InRange(Alpha("Drawer"), 0.01f, 0.99f);
            StandIn.Run(0.3f);
            Assert.Equal(1, Alpha("Drawer"));
            Assert.Equal((Vector2.zero, Vector2.zero, Vector3.one), (panel.offsetMin, panel.offsetMax, panel.localScale));
            Assert.Equal("Caption1 text", Get<Text>("Caption").text);
            Assert.Equal(PanelType.Drawer, Resolve<PanelParentModel>().OpenedPanel.Value);

            // Closing stops raycasts and raises the save flag on the same tick, before the
            // fade-out ends. The object is gone 0.3 s later and OpenedPanel is None.
            StandIn.Click(Find("BackArrow"));
            StandIn.Tick();
            Assert.Equal(1, flags);
            Assert.False(Get<CanvasGroup>("Drawer").blocksRaycasts);
            StandIn.Run(0.3f);
            Assert.Null(Find("Drawer"));
            Assert.Equal(PanelType.None, Resolve<PanelParentModel>().OpenedPanel.Value);
        }

        [Fact]
        public void OpeningAnotherPanelClosesTheOpenOneFirst()
        {
            Panel(PanelType.Drawer);
            Panel(PanelType.NamePlate);
            Play();
            var flags = 0;
            Get<SaveFlagModel>("SaveFlag").OnCheck.Subscribe(_ => flags++);

            Open(PanelType.Drawer);
            // The second Open does not wait for Drawer's fade. Opening NamePlate removes Drawer,
            // leaves NamePlate as PanelParent's only child and raises the save flag once.
            Open(PanelType.NamePlate);

            Assert.Null(Find("Drawer"));
            Assert.Equal(1, Alpha("NamePlate"));
            Assert.Single(Find("PanelParent").transform.Cast<Transform>());
            Assert.Equal(1, flags);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LiveClearPlaysSuccessSavesAndLogs_ThenClosesAfterOneSecondAndZoomsOut(bool isZoomOut)
        {
            // isZoomOut decides whether the viewpoint leaves zoom after the clear. The Herbarium
            // tap zooms in first so that the change can be seen.
            Fill(DeerHeight().GetComponent<ClearWhenPanelClosePresenter>(), "isZoomOut", isZoomOut);
            Play();
            Tap("Herbarium");
            var viewpoint = Resolve<PlayerViewpointModel>();
            Assert.True(viewpoint.IsZoomIn.Value);
            Open(PanelType.DeerHeight);

            SolveDeer();

            // The sound, the ClearedList entry, the saved dictionary and the analytics event all
            // appear with no time passed after the last press.
            Assert.Equal(1, Sounds(SoundEffect.Success));
            Assert.True(Resolve<PanelParentModel>().ClearedList[PanelType.DeerHeight]);
            Assert.True(ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.DeerHeight]);
            Assert.Contains("panel_clear panel_id=5", FirebaseAnalytics.Logged);
            // At 0.9 s the panel is still open and by 1.4 s it is gone, which brackets a close
            // delay of about one second. IsZoomIn then equals !isZoomOut.
            StandIn.Run(0.9f);
            Assert.Equal(PanelType.DeerHeight, Resolve<PanelParentModel>().OpenedPanel.Value);
            StandIn.Run(0.5f);
            Assert.Null(Find("DeerHeight"));
            Assert.Equal(PanelType.None, Resolve<PanelParentModel>().OpenedPanel.Value);
            Assert.Equal(!isZoomOut, viewpoint.IsZoomIn.Value);
        }

        [Fact]
        public void ReopenedClearedPanelIsRestoredClearedSilentlyWithSolvedHeightsAndIgnoresTaps()
        {
            DeerHeight();
            Play();
            Open(PanelType.DeerHeight);
            SolveDeer();
            // Two seconds let the cleared panel close before it is opened again.
            StandIn.Run(2);

            Open(PanelType.DeerHeight);
            // This tap must change nothing. Pi stays at the four presses of SolveDeer, Success
            // stays at one, and the heights still read 1,2,1,0 as y −14, 2, −14, −30.
            Press("Deer0");

            Assert.True(Get<DeerHeightModel>("DeerHeight").IsCleared.Value);
            Assert.Equal(1, Sounds(SoundEffect.Success));
            Assert.Equal(4, Sounds(SoundEffect.Pi));
            Assert.Equal(new[] { -14f, 2f, -14f, -30f }, Enumerable.Range(0, 4).Select(DeerY));
        }

        [Fact]
        public void DeerButtonsStartAtOneGoingUpAndBounceBetweenZeroAndTwo()
        {
            DeerHeight();
            Play();
            Open(PanelType.DeerHeight);

            // Deer0 starts at 1 and moves up: 2, then it turns down to 1 and 0, then back up to 1
            // and 2. Height 2 gives y 2 and height 0 gives −30. The other deer stay at 1, so the
            // list 1,2,1,0 is never met.
            foreach (var height in new[] { 2, 1, 0, 1, 2 })
            {
                Press("Deer0");
                Assert.Equal(16 * height - 30, DeerY(0));
            }
            Assert.Equal(5, Sounds(SoundEffect.Pi));
            Assert.False(Get<DeerHeightModel>("DeerHeight").IsCleared.Value);
        }

        [Fact]
        public void DrawerBodySlidesDownFrom81WhenThePanelOpens()
        {
            // DrawerBody is expected strictly between 0 and 81 at 0.2 s into the opening and
            // exactly 0 by 0.85 s.
            Part(Panel(PanelType.Drawer), "DrawerBody", typeof(DrawerBodyView));
            Play();

            StandIn.Click(Find("OpenDrawer"));
            StandIn.Run(0.2f);
            Assert.InRange(Find("DrawerBody").transform.localPosition.y, 1, 80);
            StandIn.Run(0.65f);
            Assert.Equal(0, Find("DrawerBody").transform.localPosition.y);
        }
    }
}
