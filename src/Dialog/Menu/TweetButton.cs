/*
 * On click, shares GlobalData's Japanese or English tweet text, chosen by the current language,
 * through SocialConnector. Any other language throws ArgumentOutOfRangeException before sharing,
 * so adding a language needs a new case here.
 */
using System;
using Dorvimex.Common.Systems;
using Dorvimex.Systems.Installers;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Dialog.Menu
{
    public class TweetButton : MonoBehaviour
    {
        [Inject]
        private GlobalData _globalData = default;

        private void Start()
        {
            GetComponent<UnityEngine.UI.Button>().OnClickAsObservable().Subscribe(_ => { Tweet(); });
        }

        private void Tweet()
        {
            var language = LanguageData.GetCurrentLanguage();

            string tweetText;

            switch (language)
            {
                case Common.Texts.Language.Japanese:
                    tweetText = _globalData._tweetTextJp;
                    break;
                case Common.Texts.Language.English:
                    tweetText = _globalData._tweetTextEn;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            SocialConnector.SocialConnector.Share(tweetText);
        }
    }
}
