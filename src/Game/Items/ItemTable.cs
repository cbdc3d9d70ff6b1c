/*
 * Asset mapping each ItemType to its display data; Odin's SerializedScriptableObject lets the
 * Dictionary be serialized and edited in the inspector.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using Dorvimex.Common.Texts;

namespace Dorvimex.Game.Items
{
    [CreateAssetMenu(menuName = "Dorvimex/Create ItemTable", fileName = nameof(ItemTable))]
    public class ItemTable : SerializedScriptableObject
    {
        /// <summary>
        /// NodeView indexes this by item, so a type without an entry throws KeyNotFoundException
        /// when its node initialises.
        /// </summary>
        [LabelText("アイテム情報リスト")] public Dictionary<ItemType, ItemMeta> itemMetaList = new Dictionary<ItemType, ItemMeta>();

        public class ItemMeta
        {
            [PropertySpace(12, 12)]
            [PreviewField(64, ObjectFieldAlignment.Center), HideLabel] public Sprite listImage;
            public TextUnit descriptionUnit;
            public Sprite modalImageFront;
            public Sprite modalImageBack;
            [LabelText("g単位の重さ")] public int Weight;
            [LabelText("重さ画像")] public Sprite weightImage;
        }
    }
}
