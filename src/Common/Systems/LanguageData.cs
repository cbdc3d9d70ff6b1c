using Dorvimex.Common.Texts;
using UnityEngine;

namespace Dorvimex.Common.Systems
{
    public static class LanguageData
    {
        /// <summary>
        /// Japanese on a Japanese system, English everywhere else.
        /// </summary>
        public static Language GetCurrentLanguage()
        {
            return Application.systemLanguage == SystemLanguage.Japanese ? Language.Japanese : Language.English;
        }
    }
}
