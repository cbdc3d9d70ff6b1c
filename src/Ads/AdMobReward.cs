using System;
using Dorvimex.Systems.Installers;
using GoogleMobileAds.Api;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Ads
{
    /// <summary>
    /// Shows rewarded ads. AdsViewed gives true when an ad was watched to the end and false when
    /// none could be shown. A new ad is loaded at start and after each shown one closes.
    /// </summary>
    public class AdMobReward : MonoBehaviour
    {
        [Inject] private readonly AdMobData _adMobData;

        private readonly Subject<bool> _adsViewed = new Subject<bool>();
        public IObservable<bool> AdsViewed => _adsViewed;

        private RewardedAd _rewardedAd;

        private void Start()
        {
            LoadAd();
        }

        public void ShowRewardAd()
        {
            if (_rewardedAd != null && _rewardedAd.IsLoaded())
            {
                _rewardedAd.Show();
                return;
            }

            _adsViewed.OnNext(false);
            LoadAd();
        }

        private void LoadAd()
        {
            _rewardedAd = new RewardedAd(_adMobData._rewardAdUnitIdAndroid);
            _rewardedAd.OnUserEarnedReward += (_, _) => _adsViewed.OnNext(true);
            _rewardedAd.OnAdClosed += (_, _) => LoadAd();
            _rewardedAd.LoadAd(new AdRequest());
        }
    }
}
