/*
 * Asset that lists the flower sprites, one per growth stage, indexed by a flower's growth value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dorvimex.Game.Stage.Room0
{
    /// <summary>
    /// FlowerPresenterのデータ
    /// </summary>
    [CreateAssetMenu (menuName = "Dorvimex/Create FlowerSpriteData", fileName = "FlowerSpriteData")]
    public class FlowerSpriteData : ScriptableObject
    {
        public List<Sprite> flowerSpriteList = new List<Sprite> ();
    }
}
