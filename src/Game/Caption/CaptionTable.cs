/*
 * Maps each CaptionType to its text in both languages. The Odin serialized asset base lets the
 * dictionary be saved, and a missing key shows nothing.
 */
using System.Collections.Generic;
using Dorvimex.Common.Texts;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Game.Caption
{
    [CreateAssetMenu(menuName = "Dorvimex/Create CaptionTable", fileName = nameof(CaptionTable))]
    public class CaptionTable : SerializedScriptableObject
    {
        [LabelText("キャプションリスト")] public Dictionary<CaptionType, TextUnit> captionList = new Dictionary<CaptionType, TextUnit>();
    }
}
