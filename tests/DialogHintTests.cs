using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dorvimex.Common.Texts;
using Dorvimex.Dialog;
using Dorvimex.Dialog.Hint;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DialogHintTests : DialogTest
    {
        private const string File = "HintAndAnswer.es3";

        [Fact]
        public void HintNumberMovesOnWhenTheHerbariumIsSolvedInTheGame()
        {
            StartGame();
            Assert.Equal(0, HintProvider.GetHintNumber());
            Assert.True(Tap("Herbarium"));
            foreach (var flower in new[] { "Flower0", "Flower2", "Flower3" }) Assert.True(Tap(flower));
            Assert.Equal(1, HintProvider.GetHintNumber());
        }

        [Fact]
        public void HintNumberFollowsEachStepInOrderUpTo14()
        {
            var cleared = new Dictionary<PanelType, bool>();
            foreach (PanelType type in System.Enum.GetValues(typeof(PanelType))) cleared[type] = false;
            ES3.Save("PanelModel_ClearList", cleared);
            var steps = new (System.Action done, int number)[]
            {
                (() => Clear(cleared, PanelType.Herbarium), 1),
                (() => ES3.Save("ItemUsePointModelWallNorthHangerA", false), 1),
                (() => ES3.Save("ItemUsePointModelWallNorthHangerA", true), 2),
                (() => Clear(cleared, PanelType.NineBlock), 3),
                (() => Clear(cleared, PanelType.RedClock), 4),
                (() => Clear(cleared, PanelType.SymbolButtons), 5),
                (() => ES3.Save("ItemUsePointModelBrokenWall", false), 5),
                (() => ES3.Save("ItemUsePointModelBrokenWall", true), 5),
                (() => ES3.Save("ItemUsePointModelNideBlockBrokenPoint", false), 5),
                (() => ES3.Save("ItemUsePointModelNideBlockBrokenPoint", true), 6),
                (() => Clear(cleared, PanelType.DeerHeight), 7),
                (() => Clear(cleared, PanelType.WoodBallStand), 8),
                (() => Clear(cleared, PanelType.AllSwitchersB), 9),
                (() => Clear(cleared, PanelType.PlayingCards), 10),
                (() => Clear(cleared, PanelType.JugemGame), 11),
                (() => Clear(cleared, PanelType.VendingMachine), 12),
                (() => Clear(cleared, PanelType.HexButtons), 13),
                (() => ES3.Save("ItemHoldPointModelWallWestJog", ItemType.None), 13),
                (() => ES3.Save("ItemHoldPointModelWallWestJog", ItemType.JugWithRedWater), 14),
            };
            Assert.Equal(0, HintProvider.GetHintNumber());
            foreach (var (done, number) in steps)
            {
                done();
                Assert.Equal(number, HintProvider.GetHintNumber());
            }
        }

        private static void Clear(Dictionary<PanelType, bool> cleared, PanelType type)
        {
            cleared[type] = true;
            ES3.Save("PanelModel_ClearList", cleared);
        }

        [Fact]
        public void OpeningSlidesTheBodyUpAndShowsThePrePageWithTheCurrentHint()
        {
            StartHint();
            StandIn.Click(Find("OpenHint"));
            StandIn.Tick();
            Assert.True(Group("HintBack").alpha < 0.2f);
            Assert.True(Find("HintBody").transform.localPosition.y < -30);
            StandIn.Run(0.5f);
            Assert.Equal(1, Group("HintBack").alpha);
            Assert.Equal(0, Find("HintBody").transform.localPosition.y, 3);
            AssertPage(HintState.Pre);
            Assert.Equal(("Hint0", "Answer0", "Answer0Image"), Texts());
        }

        [Fact]
        public void WithNoAdTheButtonsShowTheCautionAndKeepThePageTillAnAdIsWatched()
        {
            StartHint();
            Tap("OpenHint");
            foreach (var button in new[] { "HintButton", "AnswerButton" })
            {
                Assert.Equal(0, Group("Caution").alpha);
                Assert.True(Tap(button));
                Assert.True(Group("Caution").alpha > 0.5f);
                AssertPage(HintState.Pre);
                Assert.Equal("Locked", Find(button).GetComponent<Image>().sprite.name);
                StandIn.Run(1);
            }
            Assert.False(ES3.FileExists(File));
            Assert.DoesNotContain(FirebaseAnalytics.Logged, e => e.StartsWith("hint"));
            RewardedAd.AdsForTest = 1;
            Tap("HintButton");
            AssertPage(HintState.Pre);
            Tap("HintButton");
            AssertPage(HintState.Hint);
            Assert.Equal(new[] { "hint_reward_ad_viewed hint_number=0" }, FirebaseAnalytics.Logged.Where(e => e.StartsWith("hint")));
        }

        [Fact]
        public void AWatchedAdUnlocksItsContentForGoodAndCloseUnloadsTheDialog()
        {
            ES3.Save("PanelModel_ClearList", new Dictionary<PanelType, bool> { [PanelType.Herbarium] = true });
            RewardedAd.AdsForTest = 2;
            StartHint();
            Tap("OpenHint");
            Tap("HintButton");
            AssertPage(HintState.Hint);
            Assert.Equal("HintUnlocked", Find("HintButton").GetComponent<Image>().sprite.name);
            Assert.Equal("Locked", Find("AnswerButton").GetComponent<Image>().sprite.name);
            Assert.Equal(new List<int> { 1 }, ES3.Load<List<int>>("HasViewedAdForHintList", File));
            Tap("AnswerButton");
            AssertPage(HintState.Answer);
            Assert.Equal(new List<int> { 1 }, ES3.Load<List<int>>("HasViewedAdForAnswerList", File));
            Assert.Equal(new[] { "hint_reward_ad_viewed hint_number=1", "hint_reward_ad_viewed hint_number=1" },
                FirebaseAnalytics.Logged.Where(e => e.StartsWith("hint")));

            StandIn.Click(Find("CloseButton"));
            StandIn.Run(0.15f);
            Assert.InRange(Group("HintBack").alpha, 0.1f, 0.9f);
            StandIn.Run(0.3f);
            Assert.Null(Find("HintBody"));
            Assert.NotNull(Find("GameContext"));

            Application.systemLanguage = SystemLanguage.Japanese;
            Tap("OpenHint");
            Assert.Equal(("ヒント1", "答え1", "Answer1Image"), Texts());
            Assert.Equal("HintUnlocked", Find("HintButton").GetComponent<Image>().sprite.name);
            Assert.Equal("AnswerUnlocked", Find("AnswerButton").GetComponent<Image>().sprite.name);
            Tap("AnswerButton");
            AssertPage(HintState.Answer);
            Tap("HintButton");
            AssertPage(HintState.Hint);
            Assert.Equal(2, Regex.Matches(Log.ToString(), "show \\(loaded").Count);
            Assert.Equal(0, Group("Caution").alpha);
        }

        [Fact]
        public void AButtonForBothStartsOnlyTheHintAdInOnePress()
        {
            RewardedAd.AdsForTest = 2;
            StartHint();
            Tap("OpenHint");
            StandIn.Set(Find("HintButton").GetComponent<OkButton>(), "_isAnswer", true);
            Tap("HintButton");
            AssertPage(HintState.Hint);
            Assert.Single(Regex.Matches(Log.ToString(), "show \\(loaded"));
            Assert.Equal("Locked", Find("AnswerButton").GetComponent<Image>().sprite.name);
        }

        private void StartHint()
        {
            var table = ScriptableObject.CreateInstance<HintTable>();
            for (var i = 0; i <= 14; i++)
            {
                table.hintDataList.Add(new HintTable.HintData
                {
                    hintUnit = new TextUnit { japanese = "ヒント" + i, english = "Hint" + i },
                    answerUnit = new TextUnit { japanese = "答え" + i, english = "Answer" + i },
                    answerImage = new Sprite($"Answer{i}Image"),
                });
            }
            StartGameWith("Hint", () =>
            {
                var back = Make("HintBack", null, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
                var body = Make("HintBody", null).transform;
                Wire(Make("Starter", null, typeof(DialogStarter)), "_backCanvasGroup", back, "_bodyRectTransform", body);
                foreach (HintState state in System.Enum.GetValues(typeof(HintState)))
                {
                    Wire(Make(state + "Page", body, typeof(CanvasGroup), typeof(ContentsView), typeof(ContentsPresenter)), "_hintState", state);
                }
                Wire(Make("HintData", body, typeof(HintDataPresenter)), "_hintTable", table,
                    "_hintText", Make("HintText", body.Find("HintPage"), typeof(Text)).GetComponent<Text>(),
                    "_answerText", Make("AnswerText", body.Find("AnswerPage"), typeof(Text)).GetComponent<Text>(),
                    "_answerImage", Make("AnswerImage", body.Find("AnswerPage"), typeof(Image)).GetComponent<Image>());
                foreach (var kind in new[] { "Hint", "Answer" })
                {
                    var button = Wire(Make(kind + "Button", body, typeof(Button), typeof(Image), typeof(OkButton)), kind == "Hint" ? "_isHint" : "_isAnswer", true);
                    button.GetComponent<Image>().sprite = new Sprite("Locked");
                    Wire(button.AddComponent<IconPresenter>().gameObject, "unlockedSprite", new Sprite(kind + "Unlocked"), kind == "Hint" ? "isHint" : "isAnswer", true);
                }
                Make("Caution", body, typeof(CanvasGroup), typeof(CautionView), typeof(CautionPresenter));
                Wire(Make("CloseButton", body, typeof(Button), typeof(CloseButton)), "_backCanvasGroup", back, "_bodyRectTransform", body, "_closeSceneName", "Hint");
            }, typeof(HintSceneInstaller));
        }

        private static void AssertPage(HintState shown)
        {
            foreach (HintState state in System.Enum.GetValues(typeof(HintState)))
            {
                Assert.Equal(state == shown ? 1 : 0, Group(state + "Page").alpha, 3);
                Assert.Equal(state == shown, Group(state + "Page").blocksRaycasts);
            }
        }

        private static (string, string, string) Texts() => (Find("HintText").GetComponent<Text>().text,
            Find("AnswerText").GetComponent<Text>().text, Find("AnswerImage").GetComponent<Image>().sprite.name);
    }
}
