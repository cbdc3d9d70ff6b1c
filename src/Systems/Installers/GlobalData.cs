/*
 * Serializable per-language strings for the store review, privacy and website links and for the
 * share text; SystemSettings binds them for injection into ReviewButton and TweetButton.
 */
using System;
using UnityEngine;

namespace Dorvimex.Systems.Installers
{
    [Serializable]
    public class GlobalData
    {
        public string _appStoreReviewUrlJp;
        public string _appStoreReviewUrlEn;
        public string _googlePlayReviewUrlJp;
        public string _googlePlayReviewUrlEn;
        public string _privacyUrlJp;
        public string _privacyUrlEn;
        public string _websiteUrlJp;
        public string _websiteUrlEn;
        /// <summary>
        /// TextArea lets the share text be edited as multi-line text in the inspector.
        /// </summary>
        [TextArea]
        public string _tweetTextJp;
        [TextArea]
        public string _tweetTextEn;
    }
}
