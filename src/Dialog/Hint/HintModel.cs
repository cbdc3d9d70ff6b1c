/*
 * Holds the hint dialog's state and the record of which hints and answers were unlocked by
 * watching a rewarded ad. The constructor reads the hint number, then reads from the save file
 * whether this hint's hint and answer are already unlocked. ReadyAds stores which content the
 * pending ad is for and waits for the ad result. On success, ViewedAd appends the hint number to
 * the matching saved list, switches CurrentState to that content and resets readyState to Pre. On
 * failure, OnFailed fires.
 */
using System;
using System.Collections.Generic;
using Dorvimex.Ads;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class HintModel
    {
        [Inject]
        private readonly AdMobReward _adMobReward = default;
        
        public ReactiveProperty<HintState> CurrentState { get; } = new ReactiveProperty<HintState>(HintState.Pre);

        public ReactiveProperty<int> CurrentHintNumber { get; } = new ReactiveProperty<int>(0);
        
        /// <summary>
        /// The content a pending reward ad will unlock; ReadyAds sets it, and ViewedAd reads it and
        /// resets it to Pre.
        /// </summary>
        public HintState readyState;
        
        public ReactiveProperty<bool> HasViewedAdForHint { get; } = new ReactiveProperty<bool>(false);
        
        public ReactiveProperty<bool> HasViewedAdForAnswer { get; } = new ReactiveProperty<bool>(false);

        public IObservable<Unit> OnFailed => _subject;

        private readonly Subject<Unit> _subject = new Subject<Unit>();
        
        public HintModel()
        {
            CurrentHintNumber.Value = HintProvider.GetHintNumber();
            
            var file = new ES3File("HintAndAnswer.es3");
            
            // Without the save file both flags stay false, and a missing key inside the file
            // counts as an empty list; for example, a saved hint list of [2, 5] with hint number 5
            // unlocks the hint but not the answer.
            if (ES3.FileExists("HintAndAnswer.es3"))
            {
                var hasViewedAdForHintList = new List<int>();
                var hasViewedAdForAnswerList = new List<int>();
                
                if (file.KeyExists("HasViewedAdForHintList"))
                {
                    hasViewedAdForHintList = file.Load<List<int>>("HasViewedAdForHintList");
                }

                if (file.KeyExists("HasViewedAdForAnswerList"))
                {
                    hasViewedAdForAnswerList = file.Load<List<int>>("HasViewedAdForAnswerList");
                }
                
                HasViewedAdForHint.Value = hasViewedAdForHintList.Contains(CurrentHintNumber.Value);
                HasViewedAdForAnswer.Value = hasViewedAdForAnswerList.Contains(CurrentHintNumber.Value);
            }
        }

        private void ViewedAd()
        {
            Debug.Log("どうがをみました");
            
            Firebase.Analytics.FirebaseAnalytics.LogEvent("hint_reward_ad_viewed", "hint_number", CurrentHintNumber.Value);

            var file = new ES3File("HintAndAnswer.es3");
            
            var list = new List<int>();

            // When readyState is neither Hint nor Answer, nothing is saved, but CurrentState is
            // still set to it below.
            if (readyState == HintState.Hint)
            {
                HasViewedAdForHint.Value = true;
                
                if (ES3.FileExists("HintAndAnswer.es3") && file.KeyExists("HasViewedAdForHintList"))
                {
                    list = file.Load<List<int>>("HasViewedAdForHintList");
                }
                
                // The number is appended with no duplicate check, so watching twice for the same
                // hint stores it twice; the Contains test in the constructor gives the same result
                // either way.
                list.Add(CurrentHintNumber.Value);
                
                file.Save("HasViewedAdForHintList", list);
                
                // Sync writes the cached ES3File to disk; Save alone only changes the in-memory
                // copy.
                file.Sync();
            }
            else if (readyState == HintState.Answer)
            {
                HasViewedAdForAnswer.Value = true;
                
                if (ES3.FileExists("HintAndAnswer.es3") && file.KeyExists("HasViewedAdForAnswerList"))
                {
                    list = file.Load<List<int>>("HasViewedAdForAnswerList");
                }
                
                list.Add(CurrentHintNumber.Value);
                
                file.Save("HasViewedAdForAnswerList", list);
                
                file.Sync();
            }
            
            // Switching to readyState shows the unlocked content through ContentsPresenter;
            // resetting readyState to Pre means a later call with no ReadyAds in between saves
            // nothing.
            CurrentState.Value = readyState;
            
            readyState = HintState.Pre;
        }

        public void ChangeContents(HintState state)
        {
            CurrentState.Value = state;
        }

        public void ReadyAds(HintState state)
        {
            readyState = state;

            // Each press subscribes anew, so the subscription ends with its ad's answer: one left alive
            // after a failure would run ViewedAd again (readyState back at Pre) on a later success.
            IDisposable stream = new SingleAssignmentDisposable();
            
            // The lambda captures the variable stream, so the Dispose calls inside it reach the
            // subscription returned here.
            stream = _adMobReward.AdsViewed.Subscribe(isSuccess =>
            {
                if (isSuccess)
                {
                    ViewedAd();

                    stream.Dispose();
                }
                else
                {
                    _subject.OnNext(Unit.Default);

                    stream.Dispose();
                }
            });
        }
    }
}
