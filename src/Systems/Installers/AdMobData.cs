/*
 * Serializable set of AdMob app and ad unit identifiers, one group for iOS and one for Android,
 * bound for injection by SystemSettings.
 */
using System;

namespace Dorvimex.Systems.Installers
{
    [Serializable]
    public class AdMobData
    {
        public string _appIdIos;
        public string _bannerAdUnitIdIos;
        public string _interstitialAdUnitIdIos;
        public string _rewardAdUnitIdIos;
        public string _appIdAndroid;
        public string _bannerAdUnitIdAndroid;
        public string _interstitialAdUnitIdAndroid;
        public string _rewardAdUnitIdAndroid;
    }
}
