/*
 * Covers start-up and the shared services. It checks that the Boot scene clears the hint save,
 * logs the Firebase check and loads the title, and it follows the title's new-game path with and
 * without a save. It also checks the services the game scene wires up: walls and inventory, audio,
 * rewarded ads, captions and the scene-opening button. Services are fetched from the game scene's
 * Zenject container or found as components on named objects.
 */
using System.IO;
using System.Linq;
using Dorvimex.Ads;
using Dorvimex.Common.Audio;
using Dorvimex.Dialog;
using Dorvimex.Game.Caption;
using Example;
using GoogleMobileAds.Api;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Tests
{
    public class StartTests : GameTest
    {
        /// <summary>
        /// Resolves a binding straight from the SceneContext on the GameContext object, so the test
        /// works on the same instance the game's presenters were given.
        /// </summary>
        private static T Resolve<T>() => (T)Find("GameContext").GetComponent<SceneContext>().Container.Resolve(typeof(T));

        [Fact]
        public void BootDeletesHintSaveChecksFirebaseAndOpensTitle()
        {
            // The hint flag lives in its own save file, and booting is expected to delete that
            // whole file.
            ES3.Save("Hint0", true, "HintAndAnswer.es3");
            Scenes.Register();
            SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Additive);
            StandIn.Run(1);

            Assert.False(ES3.FileExists("HintAndAnswer.es3"));
            Assert.Contains("Firebase: dependencies Available", Log.ToString());
            Assert.Equal(2, SceneManager.sceneCount);
            Assert.NotNull(Find("StartButton"));
        }

        [Fact]
        public void BootWithAnotherSceneOpenLoadsNothing()
        {
            // With another scene already open, booting loads no title: the scene count stays at
            // two and there is no start button.
            StartGame();

            Assert.Equal(2, SceneManager.sceneCount);
            Assert.Null(Find("StartButton"));
        }

        [Fact]
        public void TitleWithoutSaveStartsNewGameAtOnce()
        {
            Scenes.Register();
            SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Additive);
            StandIn.Run(1);

            Assert.True(Tap("StartButton"));

            Assert.Null(Find("StartButton"));
            Assert.NotNull(Find("Room"));
        }

        [Fact]
        public void TitleWithSaveAsksThenDeletesSaveAndStartsNewGame()
        {
            // Any saved key counts as an existing save, so the title asks before starting;
            // confirming deletes the key and loads the room.
            ES3.Save("PlayerViewpointModelWallType", 2);
            Scenes.Register();
            SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Additive);
            StandIn.Run(1);

            Tap("StartButton");
            StandIn.Run(1);

            Assert.Equal(1, Find("CheckDelSaveData").GetComponent<CanvasGroup>().alpha);
            Assert.Null(Find("Room"));

            Assert.True(Tap("NewGameButton"));

            Assert.False(ES3.KeyExists("PlayerViewpointModelWallType"));
            Assert.Null(Find("StartButton"));
            Assert.NotNull(Find("Room"));
        }

        [Fact]
        public void GameInstallerBindingsReachWallAndInventoryPresenters()
        {
            StartGame();

            // Picking up the yarn and zooming show that the installer bound the inventory and wall
            // presenters: the first inventory slot shows Yarn and the stage is at scale 8.
            Tap("YarnPoint");
            Tap("Herbarium");

            Assert.Equal(new Vector3(8, 8, 1), Find("Stage").transform.localScale);
            var node = Find("InventoryContent").transform.GetChild(0);
            Assert.Equal("Yarn", node.Find("Frame/ItemImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        }

        [Fact]
        public void AudioManagerPlaysEffectsAndSwitchesMusic()
        {
            StartGame();
            var audio = Find("AudioManager");
            var sources = audio.GetComponents<AudioSource>();
            var manager = audio.GetComponent<AudioManager>();

            manager.PlaySoundEffect(SoundEffect.Zippo);
            // Effects go to the first audio source and music to the second. Switching to the
            // ending music and back plays NormalBgm, EndingBgm and NormalBgm, in that order, on
            // the music source.
            manager.ChangeEnding();
            Assert.Equal("Zippo", sources[0].Played.Last().name);
            Assert.Equal("EndingBgm", sources[1].clip.name);

            manager.ChangeNormal();
            Assert.Equal(new[] { "NormalBgm", "EndingBgm", "NormalBgm" }, sources[1].Played.Select(c => c.name));
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        public void RewardAdTellsWhetherItWasWatched(int ads, bool expected)
        {
            // With zero test ads the reward reports false, and with one it reports true.
            RewardedAd.AdsForTest = ads;
            StartGame();
            var reward = Find("AdMob").GetComponent<AdMobReward>();
            bool? viewed = null;
            reward.AdsViewed.Subscribe(x => viewed = x);

            reward.ShowRewardAd();

            Assert.Equal(expected, viewed);
        }

        [Fact]
        public void CaptionFadesInWithItsTextAndOutAgainAndNoneShowsNothing()
        {
            StartGame();
            var caption = Find("Caption");

            // CaptionType.None leaves the text empty and the caption invisible.
            Resolve<CaptionModel>().ShowCaption(CaptionType.None);
            StandIn.Run(0.5f);
            Assert.Equal("", caption.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(0, caption.GetComponent<CanvasGroup>().alpha);

            // With the system language set to Japanese, the japanese field of the caption entry is
            // shown, and after three more seconds the caption has faded out again.
            Application.systemLanguage = SystemLanguage.Japanese;
            Scenes.Captions.captionList[CaptionType.Caption2] = new Dorvimex.Common.Texts.TextUnit { japanese = "日本語", english = "English" };
            Resolve<CaptionModel>().ShowCaption(CaptionType.Caption2);
            StandIn.Run(0.5f);
            Assert.Equal("日本語", caption.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(1, caption.GetComponent<CanvasGroup>().alpha);

            StandIn.Run(3);
            Assert.Equal(0, caption.GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void OpenButtonLoadsNamedSceneOverGame()
        {
            // The button's private scene name is set to Menu before the game starts. Tapping the
            // button loads Menu additively, so the room stays and three scenes are open.
            StartGame(canvas => StandIn.Set(Scenes.Make("MenuButton", canvas.transform, typeof(UnityEngine.UI.Button), typeof(OpenButton)).GetComponent<OpenButton>(), "_openSceneName", "Menu"));
            StandIn.RegisterScene("Menu", () => new GameObject("MenuBody"));

            Tap("MenuButton");

            Assert.NotNull(Find("MenuBody"));
            Assert.NotNull(Find("Room"));
            Assert.Equal(3, SceneManager.sceneCount);
        }
    }
}
