/*
 * Holds an inspector-edited list of hint entries, each pairing a hint text, an answer text and an
 * answer image. The asset is created from Unity's Create menu.
 */
using System.Collections.Generic;
using Dorvimex.Common.Texts;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Dialog.Hint
{
    [CreateAssetMenu(menuName = "Dorvimex/Create HintTable", fileName = "HintTable")]
    public class HintTable : SerializedScriptableObject
    {
        [LabelText("ヒント&答えリスト")]
        public List<HintData> hintDataList = new List<HintData>();

        public class HintData
        {
            public TextUnit hintUnit;
            public TextUnit answerUnit;
            public Sprite answerImage;
        }
    }
}
