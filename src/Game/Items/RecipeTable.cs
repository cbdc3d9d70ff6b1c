/*
 * Asset holding a list of item recipes as plain data, with no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Zenject;
using DG.Tweening;
using Sirenix.OdinInspector;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Items
{
    [CreateAssetMenu(menuName = "Dorvimex/Create RecipeTable", fileName = nameof(RecipeTable))]
    public class RecipeTable : SerializedScriptableObject
    {
        public List<ItemRecipe> _list = new List<ItemRecipe>();

        /// <summary>
        /// Each entry pairs a UsedItem with a ShowedItem and names an OutputItem and a SoundEffect.
        /// It also carries a consumption flag and flags for output from the front or the back.
        /// </summary>
        public class ItemRecipe
        {
            public ItemType UsedItem;
            public bool isConsumedItem;

            public ItemType ShowedItem;
            public bool CanOutputFromFront;
            public bool CanOutputFromBack;

            public ItemType OutputItem;
            public SoundEffect SoundEffect;
        }
    }
}
