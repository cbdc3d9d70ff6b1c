/*
 * Maps each RoomType to its wall prefabs keyed by WallType. It derives from
 * SerializedScriptableObject so Odin can serialize the nested dictionaries.
 */
using System.Collections.Generic;
using Dorvimex.Game.Stage.Wall;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    [CreateAssetMenu(menuName = "Dorvimex/Create WallPrefabTable", fileName = "WallPrefabTable")]
    public class WallPrefabTable : SerializedScriptableObject
    {
        [LabelText("ルームのゲームオブジェクト")]
        public Dictionary<RoomType, RoomGameObjectSet> RoomGameObjectList = new Dictionary<RoomType, RoomGameObjectSet>();

        public class RoomGameObjectSet
        {
            public Dictionary<WallType, GameObject> WallList;
        }
    }
}
