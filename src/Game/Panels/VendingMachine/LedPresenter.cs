/*
 * Lights this LED, through its CanvasGroup alpha, while the serialized ItemHoldPointModel holds a
 * gold coin, and hides it for any other item.
 */
using UnityEngine;
using UniRx;
using Dorvimex.Game.Stage;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class LedPresenter : MonoBehaviour
    {
        [SerializeField] ItemHoldPointModel _itemHoldPointModel;
        private CanvasGroup _canvasGroup;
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
        
        private void Start()
        {
            // DistinctUntilChanged skips repeats of the same item, and AddTo(gameObject) ends the
            // subscription when this object is destroyed.
            _itemHoldPointModel.HoldItem
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    if (x == Items.ItemType.CoinGold)
                    {
                        CanvasGroup.alpha = 1;
                    }
                    else
                    {
                        CanvasGroup.alpha = 0;
                    }
                })
                .AddTo(gameObject);
        }
    }
}
