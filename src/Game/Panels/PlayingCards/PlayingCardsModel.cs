/*
 * Decides whether the card panel is solved from saved slot contents read through ES3. All four
 * PlayingCards hold-point keys must exist and hold heart cards 10 to 13 in order. On success,
 * CheckCard sets IsCleared.
 */
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;
using Zenject;
using Dorvimex.Game.Items;

namespace Dorvimex.Game.Panels.PlayingCards
{
    public class PlayingCardsModel : MonoBehaviour ,IClearPanel
    {
        public ReactiveProperty<bool> IsCleared { get; } = new (false);
        public void CheckCard()
        {
            if (CheckClear())
            {
                ClearPanel();
            }
        }

        private bool CheckClear()
        {
            // All four keys are checked for existence before any Load, so Load is never reached
            // for a missing slot.
            if (!ES3.KeyExists("ItemHoldPointModelPlayingCards0")) return false;
            if (!ES3.KeyExists("ItemHoldPointModelPlayingCards1")) return false;
            if (!ES3.KeyExists("ItemHoldPointModelPlayingCards2")) return false;
            if (!ES3.KeyExists("ItemHoldPointModelPlayingCards3")) return false;
            if (ES3.Load<ItemType>("ItemHoldPointModelPlayingCards0") != ItemType.HeartCard10) return false;
            if (ES3.Load<ItemType>("ItemHoldPointModelPlayingCards1") != ItemType.HeartCard11) return false;
            if (ES3.Load<ItemType>("ItemHoldPointModelPlayingCards2") != ItemType.HeartCard12) return false;
            if (ES3.Load<ItemType>("ItemHoldPointModelPlayingCards3") != ItemType.HeartCard13) return false;
            return true;
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
