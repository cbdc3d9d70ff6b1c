/*
 * Checks symbol presses against a fixed answer built in Awake. Each press is appended to
 * SymbolTypeList. Any mismatch with the answer so far empties the list, and a full-length match
 * sets IsCleared, after which presses are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.SymbolButtons
{
    public class SymbolButtonsModel : MonoBehaviour, IClearPanel
    {
        public ReactiveProperty<bool> IsCleared { get; } = new(false);
        public ReactiveCollection<SymbolType> SymbolTypeList { get; } = new();

        private readonly List<SymbolType> _correctSymbolOrder = new 
        ()
        {
            SymbolType.Triangle,
            SymbolType.Square,
            SymbolType.Diamond,
            SymbolType.Circle
        };

        private readonly List<int> _correctSymbolTime = new 
        ()
        {
            2,
            1,
            4,
            5
        };

        private List<SymbolType> _correctSymbolList = new ();

        private void Awake()
        {
            _correctSymbolList = GetCorrectSymbolList();
        }

        /// <summary>
        /// Repeats each symbol in _correctSymbolOrder by the count at the same index. Counts
        /// 2,1,4,5 give Triangle ×2, Square, Diamond ×4, Circle ×5, twelve presses in all.
        /// </summary>
        private List<SymbolType> GetCorrectSymbolList()
        {
            var correctSymbolList = new List<SymbolType>();

            for (var i = 0; i < _correctSymbolTime.Count; i++)
            {
                for(var j = 0; j < _correctSymbolTime[i]; j++)
                {
                    correctSymbolList.Add(_correctSymbolOrder[i]);
                }
            }
            
            return correctSymbolList;
        }
        public void PushSymbol(SymbolType symbolType)
        {
            if (IsCleared.Value) return;
            
            SymbolTypeList.Add(symbolType);

            if (CheckClear())
            {
                ClearPanel();
            }
        }

        private bool CheckClear()
        {
            // Compares each press with the answer at the same index. The list never outgrows the
            // answer, because a full match clears the panel and a mismatch empties the list.
            var clearJudgement = SymbolTypeList.Where((symbolType, index)=>symbolType != _correctSymbolList[index]).Any();

            if (clearJudgement)
            {
                ResetList();

                return false;
            }
            
            return SymbolTypeList.Count == _correctSymbolList.Count;
        }

        private void ResetList()
        {
            // Removing one item at a time from the end gives observers of the collection a remove
            // event per item.
            for(var i = SymbolTypeList.Count - 1; i >= 0; i--)
            {
                SymbolTypeList.RemoveAt(i);
            }
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
            }
    }
}
