/*
 * Editor-made asset mapping each PanelType to the panel prefab that PanelCreatorView instantiates;
 * Odin's serialized base lets the dictionary be edited in the inspector.
 */
using System.Collections.Generic;
using Dorvimex.Game.Panels.WoodBallStand;
using Dorvimex.Game.Panels.VendingMachine;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Game.Panels
{
    [CreateAssetMenu(menuName = "Dorvimex/Create PanelPrefabTable", fileName = "PanelPrefabTable")]
    public class PanelPrefabTable : SerializedScriptableObject
    {
        [LabelText("パネルのGameObject")]
        public Dictionary<PanelType, GameObject> PanelGameObjectList = new Dictionary<PanelType, GameObject>();
    }
}
