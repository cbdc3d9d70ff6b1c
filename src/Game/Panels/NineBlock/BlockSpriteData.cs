using System.Collections.Generic;
using UnityEngine;

namespace Dorvimex.Game.Panels.NineBlock
{
    /// <summary>
    /// One sprite per Block, indexed by its value.
    /// </summary>
    [CreateAssetMenu(menuName = "Dorvimex/Create BlockSpriteData", fileName = nameof(BlockSpriteData))]
    public class BlockSpriteData : ScriptableObject
    {
        public List<Sprite> spriteList;
    }
}
