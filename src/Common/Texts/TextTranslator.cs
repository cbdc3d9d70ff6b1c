using Dorvimex.Common.Systems;

namespace Dorvimex.Common.Texts
{
    public static class TextTranslator
    {
        /// <summary>
        /// The unit's text in the current language.
        /// </summary>
        public static string GetText(TextUnit textUnit)
        {
            return LanguageData.GetCurrentLanguage() == Language.Japanese ? textUnit.japanese : textUnit.english;
        }
    }
}
