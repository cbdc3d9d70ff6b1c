using System;
using UnityEngine;

namespace Dorvimex.Common.Texts
{
    /// <summary>
    /// One text per Language.
    /// </summary>
    [Serializable]
    public class TextUnit
    {
        [TextArea] public string japanese;
        [TextArea] public string english;
    }
}
