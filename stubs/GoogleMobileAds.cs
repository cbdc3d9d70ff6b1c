// Stand-in for the Google Mobile Ads rewarded-ad service: a plain stand-in that has no ad to show (a
// load fails) unless a test's own call sets AdsForTest; it logs what it is asked.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardedAd
    {
        private readonly string _adUnitId;
        private bool _isLoaded;

        static RewardedAd() => StandIn.Resetting += () => AdsForTest = 0;

        public RewardedAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        /// <summary>Ads there are to load; 0 (no ad) unless a test sets it; StandIn.Reset sets it back.</summary>
        public static int AdsForTest { get; set; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnUserEarnedReward;

        /// <summary>Takes one ad and raises OnAdLoaded, or raises OnAdFailedToLoad when there is none.</summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log($"RewardedAd {_adUnitId}: load ({AdsForTest} ads)");
            if (AdsForTest > 0)
            {
                AdsForTest--;
                _isLoaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded() => _isLoaded;

        /// <summary>Plays a loaded ad to its end: OnUserEarnedReward, then OnAdClosed; does nothing when none is loaded.</summary>
        public void Show()
        {
            Debug.Log($"RewardedAd {_adUnitId}: show (loaded: {_isLoaded})");
            if (!_isLoaded) return;
            _isLoaded = false;
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
