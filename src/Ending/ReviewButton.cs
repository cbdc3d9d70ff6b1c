/*
 * On click, opens GlobalData's Google Play review URL through Application.OpenURL, in Japanese
 * when the current language is Japanese and in English for every other language.
 */
using Dorvimex.Common.Systems;
using Dorvimex.Systems.Installers;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Ending
{
    public class ReviewButton : MonoBehaviour
    {
        [Inject]
        private GlobalData _globalData = default;

        private void Start()
        {
            GetComponent<Button>().OnClickAsObservable().Subscribe(_ => { ToReviewSite(); });
        }

        private void ToReviewSite()
        {
            string url;

            // Unlike TweetButton, this falls back to English for an unknown language instead of
            // throwing.
            if (LanguageData.GetCurrentLanguage() == Common.Texts.Language.Japanese)
            {
                url = _globalData._googlePlayReviewUrlJp;
            }
            else
            {
                url = _globalData._googlePlayReviewUrlEn;
            }

            Application.OpenURL(url);
        }
    }
}
