/*
 * Asset mapping each ball ItemType to the sprite SmallWoodBallStandView shows; a type without an
 * entry cannot be drawn.
 */
using System.Collections.Generic;
using Dorvimex.Game.Items;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Game.Panels.WoodBallStand
{
    [CreateAssetMenu(menuName = "Dorvimex/Create SmallBallSpriteTable", fileName = "SmallBallSpriteTable")]
    public class SmallBallSpriteTable : SerializedScriptableObject

    {
        public Dictionary<ItemType, Sprite> list = new Dictionary<ItemType, Sprite>();
    }
}
