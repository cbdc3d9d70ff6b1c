/*
 * Asset holding the two frame sprites NodeView switches between, depending on whether a node is in
 * use.
 */
using UnityEngine;

namespace Dorvimex.Game.Items
{
    [CreateAssetMenu(menuName = "Dorvimex/Create ItemFrameSpriteData", fileName = nameof(ItemFrameSpriteData))]
    public class ItemFrameSpriteData : ScriptableObject
    {
        public Sprite itemFrameNormal;
        public Sprite itemFrameUsed;
    }
}
