/*
 * On start, puts the item saved under the otsuri key back on its hold point. Each click flashes
 * this object's CanvasGroup and, if the saved coin slot holds an item and the saved otsuri slot is
 * empty, moves that item from the coin hold point to the otsuri hold point. Both checks read ES3
 * save keys rather than the hold points themselves.
 */
using Dorvimex.Common;
using Dorvimex.Game.Items;
using Dorvimex.Game.Stage;
using UnityEngine;
using UniRx;
using DG.Tweening;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class OtsuriPresenter : MonoBehaviour
    {
        [SerializeField] private ItemHoldPointModel _otsuriItemHoldPointModel;
        [SerializeField] private ItemHoldPointModel _coinItemHoldPointModel;
        private CanvasGroup _canvasGroup;

        private void Start()
        {
            InitOtsuri();
            GetComponent<ITrigger>().OnClick
                .Subscribe(_ =>
                {
                    SetOtsuri();
                });
        }
        
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }
        
        private void InitOtsuri()
        {
            if (!ES3.KeyExists("ItemHoldPointModelWallNorthOtsuri")) return;

            var item = ES3.Load<ItemType>("ItemHoldPointModelWallNorthOtsuri"); 
            // An absent key or a saved None leaves the hold point untouched.
            if (item == ItemType.None) return;
            
            Debug.Log("InitOtsuri");
            
            _otsuriItemHoldPointModel.PutItem(item);
            return;
        }

        private void SetOtsuri()
        {
            // Jumps to fully visible, then after 0.1 s fades out over 0.1 s, whether or not an
            // item moves.
            CanvasGroup.alpha = 1;
            CanvasGroup
                .DOFade(0, 0.1f)
                .SetDelay(0.1f);
            
            if (!ES3.KeyExists("ItemHoldPointModelWallNorthCoin")) return;

            var item = ES3.Load<ItemType>("ItemHoldPointModelWallNorthCoin");
            if (item == ItemType.None) return;
            
            if (ES3.KeyExists("ItemHoldPointModelWallNorthOtsuri"))
            {
                var otsuri = ES3.Load<ItemType>("ItemHoldPointModelWallNorthOtsuri");
                // Any item already there blocks the move; an absent key counts as empty.
                if (otsuri != ItemType.None) return;
            }
            
            // The item is put on the otsuri point before the coin point is released.
            _otsuriItemHoldPointModel.PutItem(item);
            _coinItemHoldPointModel.ReleaseItem();
        }
    }
}
