/*
 * Languages a TextUnit holds text for, chosen from the system language.
 */
namespace Dorvimex.Common.Texts
{
    public enum Language
    {
        Japanese,
        English
    }
}
