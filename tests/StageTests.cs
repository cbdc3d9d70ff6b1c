/*
 * Exercises the room stage through simulated taps, ticks and save keys. It covers turning between
 * the four walls with a 188-unit slide, zooming in and out of points, moving between rooms, and
 * the save-backed points (use, tap, hold, flag, door). Those points must animate with sound when
 * changed live but are redrawn silently when restored at start. Most tests seed ES3 keys before
 * calling Start, so the saved state is read during start-up. The last tests check how the stage
 * fits the screen size and how the start cover fades.
 */
using System.Linq;
using Dorvimex.Game.Installers;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage.Wall;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StageTests : StageKit
    {
        [Fact]
        public void TurningRightSlidesEastInFromTheRightAndNorthOut()
        {
            Start();
            // Two ticks after the click the slide is under way: East sits between its resting spot
            // and the right edge at 188, while North moves left towards -188.
            StandIn.Click(Find("RightArrow"));
            StandIn.Tick();
            StandIn.Tick();
            Assert.InRange(Pos("WallEast").x, 1, 188);
            Assert.InRange(Pos("WallNorth").x, -187, -1);
            // After 0.5 s the turn has finished. East is at the origin and North is parked at
            // -188, which is where every hidden wall rests.
            StandIn.Run(0.5f);
            Assert.Equal(WallType.East, Viewpoint.CurrentWallType.Value);
            Assert.Equal(Vector3.zero, Pos("WallEast"));
            Assert.Equal(-188, Pos("WallNorth").x);
        }

        [Fact]
        public void TurnsWrapAndTheFacingIsSaved()
        {
            Start();
            StandIn.Click(Find("LeftArrow"));
            StandIn.Tick();
            StandIn.Tick();
            // The facing already changes while the slide is under way. Turning left from North
            // wraps to West, which comes in from the left while North leaves to the right.
            Assert.Equal(WallType.West, Viewpoint.CurrentWallType.Value);
            Assert.InRange(Pos("WallWest").x, -187, -1);
            Assert.InRange(Pos("WallNorth").x, 1, 187);
            StandIn.Run(0.5f);
            // A fresh model built with South as its initial wall still reports West, because the
            // saved facing takes precedence over the initial setting.
            Assert.Equal(WallType.West, new PlayerViewpointModel(new InitialRoomSettings { InitialWallType = WallType.South }).CurrentWallType.Value);
            // Turning right from West wraps back to North, and the new facing is written under the
            // save key straight away.
            Tap("RightArrow");
            Assert.Equal(WallType.North, Viewpoint.CurrentWallType.Value);
            Assert.Equal(WallType.North, ES3.Load<WallType>("PlayerViewpointModelWallType"));
            Assert.Equal(Vector3.zero, Pos("WallNorth"));
            Assert.Equal(-188, Pos("WallWest").x);
        }

        [Fact]
        public void ArrowsFollowZoomAndPanel()
        {
            Start();
            // Turning counts as allowed only while both side arrows are interactable, and the back
            // arrow counts as shown only while it blocks raycasts.
            bool Turns() => Group("RightArrow").interactable && Group("LeftArrow").interactable;
            bool Back() => Group("BackArrow").blocksRaycasts;
            Assert.True(Turns() && !Back());
            Tap("Herbarium");
            Assert.True(!Turns() && Back());
            // A tap on a turn arrow that is not interactable is expected to report failure.
            Assert.False(Tap("RightArrow"));
            Tap("PlateOpener");
            Assert.NotNull(Find("NamePlatePanel"));
            // With a panel open over a zoom, the first back tap closes only the panel and keeps
            // the zoom; the second back tap zooms out.
            Tap("BackArrow");
            Assert.Null(Find("NamePlatePanel"));
            Assert.True(Viewpoint.IsZoomIn.Value && !Turns() && Back());
            Tap("BackArrow");
            Assert.True(!Viewpoint.IsZoomIn.Value && Turns() && !Back());
            // A panel opened without a zoom also hides the turn arrows, and one back tap returns
            // straight to the normal view.
            Tap("PlateOpener");
            Assert.True(!Turns() && Back());
            Tap("BackArrow");
            Assert.True(Turns() && !Back() && !Viewpoint.IsZoomIn.Value);
        }

        [Fact]
        public void MovingRoomRebuildsItsFourWallsAndSavesTheRoom()
        {
            Start();
            Assert.Equal(Vector3.zero, Pos("WallNorth"));
            Assert.All(new[] { "WallEast", "WallSouth", "WallWest" }, w => Assert.Equal(-188, Pos(w).x));
            // Going through the door replaces the first room's four walls with RoomB's four, again
            // with North centred and the other walls at -188.
            Tap("RoomBDoor");
            StandIn.Run(0.5f);
            Assert.Null(Find("WallNorth"));
            Assert.Equal(Vector3.zero, Pos("RoomBNorth"));
            Assert.All(new[] { "RoomBEast", "RoomBSouth", "RoomBWest" }, w => Assert.Equal(-188, Pos(w).x));
            Assert.Equal(RoomType.RoomB, ES3.Load<RoomType>("PlayerViewpointModelRoomType"));
        }

        [Fact]
        public void SavedRoomAndWallWinOverTheInitialSettings()
        {
            // Both save keys are seeded before start-up, so the stage opens in RoomB facing South
            // with North off to the side.
            ES3.Save("PlayerViewpointModelRoomType", RoomType.RoomB);
            ES3.Save("PlayerViewpointModelWallType", WallType.South);
            Start();
            Assert.Null(Find("WallNorth"));
            Assert.Equal(Vector3.zero, Pos("RoomBSouth"));
            Assert.Equal(-188, Pos("RoomBNorth").x);
        }

        [Fact]
        public void ZoomingInShowsItsCaptionAndCentresThePointAtScale8()
        {
            Start();
            Tap("Herbarium");
            Assert.Equal(new[] { "Caption1 text" }, Captions());
            // Zooming doubles the stage scale from 4 to 8 and moves the stage so the zoom point
            // lands in the centre; going back restores scale 4 and the origin.
            Assert.Equal(new Vector3(8, 8, 1), Find("Stage").transform.localScale);
            Assert.Equal(new Vector3(-160, -80, 0), Pos("Stage"));
            Tap("BackArrow");
            Assert.Equal(new Vector3(4, 4, 1), Find("Stage").transform.localScale);
            Assert.Equal(Vector3.zero, Pos("Stage"));
        }

        [Fact]
        public void ZoomIsClampedAndTriggersAnswerOnlyInTheirZoomState()
        {
            Start();
            // Flower0 answers only in the zoomed state, so it ignores taps in the normal view.
            Assert.False(Tap("Flower0"));
            Assert.True(Tap("FarPoint"));
            Assert.Empty(Captions());
            // FarPoint lies beyond the area the stage may move to, so its target position is
            // clamped to (-376, 288). It also has no caption.
            Assert.Equal(new Vector3(-376, 288, 0), Pos("Stage"));
            // While the stage is zoomed, the normal-view Herbarium trigger no longer answers, but
            // the zoomed-only Flower0 now does.
            Assert.False(Tap("Herbarium"));
            Assert.True(Tap("Flower0"));
        }

        [Fact]
        public void UsePointFailsWithoutTheItemThenUsesItOnce()
        {
            SaveInventory(ItemType.Yarn, ItemType.CoinGold);
            Start();
            // The first tap has no item selected and the second uses the wrong item. Each one
            // fails with WeightNg and Caption2, and nothing is saved.
            Tap("LockPoint");
            Select(ItemType.Yarn);
            Tap("LockPoint");
            Assert.Equal(new[] { "WeightNg", "WeightNg" }, Sounds().Where(s => s != "Lapu2"));
            Assert.Equal(new[] { "Caption2 text", "Caption2 text" }, Captions());
            Assert.False(ES3.KeyExists("ItemUsePointModelLock"));
            Assert.Equal(0, Group("LockOpen").alpha);
            // Only the gold coin opens the lock. It is removed from the inventory, the used flag
            // is saved, and the Success sound and Caption3 follow.
            Select(ItemType.CoinGold);
            Tap("LockPoint");
            Assert.True(ES3.Load<bool>("ItemUsePointModelLock"));
            Assert.Equal("Caption3 text", Captions().Last());
            Assert.Equal("Success", Sounds().Last());
            Assert.Equal(1, Group("LockOpen").alpha);
            Assert.Equal(new[] { ItemType.Yarn }, Inventory.ItemList);
        }

        [Fact]
        public void UsedPointIsRestoredSilentlyAndNotUsedAgain()
        {
            ES3.Save("ItemUsePointModelLock", true);
            SaveInventory(ItemType.CoinGold);
            Start();
            Assert.Equal(1, Group("LockOpen").alpha);
            // With the point already used, selecting the matching item and tapping shows no
            // caption and does not consume the coin.
            Select(ItemType.CoinGold);
            Tap("LockPoint");
            Assert.Empty(Captions());
            Assert.DoesNotContain("Success", Sounds());
            Assert.Equal(new[] { ItemType.CoinGold }, Inventory.ItemList);
        }

        [Fact]
        public void TapPointActivatesOnceAndIsSaved()
        {
            Start();
            Assert.Equal(0, Group("Lamp").alpha);
            Tap("Switch");
            // The second tap does nothing, so the switch sound is heard once and the lamp stays
            // lit.
            Tap("Switch");
            Assert.Equal(1, Group("Lamp").alpha);
            Assert.Single(Sounds(), "Switch");
            Assert.True(ES3.Load<bool>("TapPointModelSwitch"));
        }

        [Fact]
        public void TappedPointIsRestoredWithoutAnimation()
        {
            ES3.Save("TapPointModelSwitch", true);
            Start();
            Assert.Equal(1, Group("Lamp").alpha);
            Assert.DoesNotContain("Switch", Sounds());
        }

        [Fact]
        public void FlagIsRecheckedWhenAPanelClosesAndActivatesWithAnimation()
        {
            Start();
            Assert.Equal((0f, false, 0f), (Group("FlagBox").alpha, Group("FlagBox").interactable, Pos("FlagBox").y));
            // The flag key is changed outside the stage, and the flag picks up the change only
            // when a panel closes; the plate panel and back arrow provide that close.
            ES3.Save("FlagBox", true);
            Tap("PlateOpener");
            StandIn.Click(Find("BackArrow"));
            // One tick after the panel closes, the flag is partway through its fade-in and its
            // sound has not played. After 0.6 s it is fully shown, interactable and raised to y
            // 10, and Pi has played.
            StandIn.Tick();
            Assert.InRange(Group("FlagBox").alpha, 0.01f, 0.99f);
            Assert.DoesNotContain("Pi", Sounds());
            StandIn.Run(0.6f);
            Assert.Equal((1f, true, 10f), (Group("FlagBox").alpha, Group("FlagBox").interactable, Pos("FlagBox").y));
            Assert.Contains("Pi", Sounds());

            // Clearing the key and closing a panel again hides the flag and returns it to y 0.
            ES3.Save("FlagBox", false);
            Tap("PlateOpener");
            Tap("BackArrow");
            StandIn.Run(0.5f);
            Assert.Equal((0f, false, 0f), (Group("FlagBox").alpha, Group("FlagBox").interactable, Pos("FlagBox").y));
        }

        [Fact]
        public void ItemFlagFollowsTheSavedHoldPointContent()
        {
            SaveInventory(ItemType.WoodChair);
            Start();
            Assert.Equal((1f, true), (Group("ChairShadow").alpha, Group("ChairShadow").interactable));
            Select(ItemType.WoodChair);
            Tap("ChairPoint");
            // Placing the chair on its hold point does not change the shadow at once; the shadow
            // is hidden only when the next panel close rechecks the flags.
            Assert.Equal(1f, Group("ChairShadow").alpha);
            Tap("PlateOpener");
            Tap("BackArrow");
            Assert.Equal((0f, false), (Group("ChairShadow").alpha, Group("ChairShadow").interactable));
        }

        [Fact]
        public void SavedFlagsAreRestoredAtStartWithoutAnimation()
        {
            ES3.Save("FlagBox", true);
            ES3.Save("ItemHoldPointModelChair", ItemType.WoodChair);
            ES3.Save("PanelModel_ClearList", new System.Collections.Generic.Dictionary<PanelType, bool> { [PanelType.Herbarium] = true });
            // Every flag source is seeded before start-up, so the flag, the chair shadow and the
            // herbarium reward all start in their final state. Two seconds later no sound or
            // caption has been emitted.
            Start();
            Assert.Equal((1f, 10f), (Group("FlagBox").alpha, Pos("FlagBox").y));
            Assert.Equal(0f, Group("ChairShadow").alpha);
            Assert.Equal(1f, Group("HerbariumReward").alpha);
            Assert.Equal(ItemType.CoinGold, Find("CoinPoint").GetComponent<Dorvimex.Game.Stage.ItemHoldPointModel>().HoldItem.Value);
            StandIn.Run(2);
            Assert.Empty(Sounds());
            Assert.Empty(Captions());
        }

        [Fact]
        public void DoorOpensAndClosesWithSoundsAndSavesItsState()
        {
            Start();
            Assert.Equal((1f, 0f, false), (Group("DoorAClosed").alpha, Group("DoorAOpen").alpha, Find("DoorAWay").activeSelf));
            Tap("DoorA");
            Assert.Equal((0f, 1f, true), (Group("DoorAClosed").alpha, Group("DoorAOpen").alpha, Find("DoorAWay").activeSelf));
            // Opening the door stores false under its key, so false stands for an open door; a
            // second tap closes it, and both sounds play in order.
            Assert.False(ES3.Load<bool>("DoorModelCafe"));
            Tap("DoorA");
            Assert.Equal((1f, 0f, false), (Group("DoorAClosed").alpha, Group("DoorAOpen").alpha, Find("DoorAWay").activeSelf));
            Assert.Equal(new[] { "DoorOpen", "DoorClose" }, Sounds());
        }

        [Fact]
        public void DoorsWithTheSameSuffixShareTheSavedStateAndDrawSilently()
        {
            // Doors A and B read the same key, so one saved value opens both, and restoring it
            // plays no sound.
            ES3.Save("DoorModelCafe", false);
            Start();
            Assert.Equal((1f, 1f), (Group("DoorAOpen").alpha, Group("DoorBOpen").alpha));
            Assert.Empty(Sounds());
        }

        [Fact]
        public void EachTapOnTheFrontPlateFlipsIt()
        {
            Start();
            Tap("PlateOpener");
            Assert.Equal(1f, Group("FrontPlate").alpha);
            // Each tap toggles the plate's alpha between 1 and 0.
            Tap("FrontPlate");
            Assert.Equal(0f, Group("FrontPlate").alpha);
            Tap("FrontPlate");
            Assert.Equal(1f, Group("FrontPlate").alpha);
        }

        [Theory]
        [InlineData(750, 1334, 1f, 0f, 0f)]
        [InlineData(1536, 2048, 1.334f, 223f, 120f)]
        public void StageFitsTheScreen(int width, int height, float scale, float shift, float header)
        {
            (Screen.width, Screen.height) = (width, height);
            // The screen size is faked only for start-up and restored in finally, so a failing
            // start cannot leave later tests at the wrong size.
            try
            {
                Start();
            }
            finally
            {
                (Screen.width, Screen.height) = (750, 1334);
            }
            // At the reference size of 750 by 1334 the fit has scale 1 and no offsets. At 1536 by
            // 2048 the test expects scale 1.334, the fit raised by 223 and the header raised by
            // 120.
            Assert.Equal(scale, Find("Fit").transform.localScale.x, 3);
            Assert.Equal(shift, Pos("Fit").y);
            Assert.Equal(header, Pos("Header").y);
        }

        [Fact]
        public void CoverFadesOutAfterADelayThenLetsTapsThrough()
        {
            Start();
            // At 1 s the fade (1 s, OutQuad) that waited 0.2 s is about 77% through: alpha near 0.05.
            Assert.InRange(Group("Cover").alpha, 0.03f, 0.1f);
            // The cover still blocks taps while it fades; 0.3 s more finishes the fade, and only
            // then does it let taps through.
            Assert.True(Group("Cover").blocksRaycasts);
            StandIn.Run(0.3f);
            Assert.Equal((0f, false), (Group("Cover").alpha, Group("Cover").blocksRaycasts));
        }
    }
}
