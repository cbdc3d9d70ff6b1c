using System.Collections.Generic;
using Dorvimex.Dialog.Menu;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage.Wall;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DialogMenuTests : DialogTest
    {
        [Fact]
        public void TheMarkerShowsWhereThePlayerTurnedInTheGame()
        {
            StartMenu();
            Assert.True(Tap("RightArrow"));
            Tap("OpenMenu");
            Assert.Equal(new Vector3(-20.5f, 0, 0), Find("Marker").transform.localPosition);
            Assert.Equal(270, Find("Marker").transform.localRotation.eulerAngles.z);
        }

        [Theory]
        [InlineData(RoomType.RoomA, WallType.North, -20.5f, 0)]
        [InlineData(RoomType.RoomB, WallType.East, 20.5f, 270)]
        [InlineData(RoomType.RoomA, WallType.South, -20.5f, 180)]
        [InlineData(RoomType.RoomB, WallType.West, 20.5f, 90)]
        public void TheMarkerSitsByRoomAndTurnsByWall(RoomType room, WallType wall, float x, float angle)
        {
            ES3.Save("PlayerViewpointModelRoomType", room);
            ES3.Save("PlayerViewpointModelWallType", wall);
            StartMenu();
            Tap("OpenMenu");
            Assert.Equal(new Vector3(x, 0, 0), Find("Marker").transform.localPosition);
            Assert.Equal(angle, Find("Marker").transform.localRotation.eulerAngles.z);
        }

        [Theory]
        [InlineData(null, null, false, false)]
        [InlineData(false, false, false, false)]
        [InlineData(true, false, true, false)]
        [InlineData(false, true, false, true)]
        public void TheDoorsShowOpenedOnceTheirStepsAreSaved(bool? doorLockUsed, bool? bodyScaleCleared, bool firstOpened, bool exitOpened)
        {
            if (doorLockUsed != null) ES3.Save("ItemUsePointModelWallEastDoorLock", doorLockUsed.Value);
            if (bodyScaleCleared != null) ES3.Save("PanelModel_ClearList", new Dictionary<PanelType, bool> { [PanelType.BodyScale] = bodyScaleCleared.Value });
            StartMenu();
            Tap("OpenMenu");
            foreach (var (door, opened) in new[] { ("FirstDoor", firstOpened), ("ExitDoor", exitOpened) })
            {
                Assert.Equal(opened ? 1 : 0, Group(door + "Opened").alpha);
                Assert.Equal(opened ? 0 : 1, Group(door + "Closed").alpha);
            }
        }

        [Fact]
        public void TheTitleButtonLeavesMenuAndGameForTheTitle()
        {
            StartMenu();
            Tap("OpenMenu");
            Assert.True(Tap("MenuTitleButton"));
            Assert.Null(Find("Marker"));
            Assert.Null(Find("GameContext"));
            Assert.NotNull(Find("TitleContext"));
            Assert.NotNull(Find("AudioManager"));
        }

        [Theory]
        [InlineData(SystemLanguage.Japanese, "脱出しました")]
        [InlineData(SystemLanguage.English, "I escaped")]
        public void TheTweetButtonSharesTheTextOfTheLanguage(SystemLanguage language, string text)
        {
            Application.systemLanguage = language;
            StartMenu();
            Tap("OpenMenu");
            Assert.True(Tap("MenuTweetButton"));
            Assert.Equal(text, SocialConnector.SocialConnector.LastShared);
        }

        private void StartMenu()
        {
            StartGameWith("Menu", () =>
            {
                Make("Marker", null, typeof(PlayerCheck));
                foreach (var (door, check) in new[] { ("FirstDoor", typeof(FirstDoorCheck)), ("ExitDoor", typeof(ExitDoorCheck)) })
                {
                    Wire(Make(door + "Opened", null, typeof(CanvasGroup), check), "isShow", true);
                    Wire(Make(door + "Closed", null, typeof(CanvasGroup), check), "isHide", true);
                }
                Make("MenuTitleButton", null, typeof(Button), typeof(TitleButton));
                Make("MenuTweetButton", null, typeof(Button), typeof(TweetButton));
            });
        }
    }
}
