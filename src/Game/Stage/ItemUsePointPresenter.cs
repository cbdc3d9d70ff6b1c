/*
 * Turns clicks on a StageTrigger into item use at one point. Start collects IActivateView
 * components from this object and from the listed GameObjects, then sets each of them from the
 * model's saved state. A click checks the inventory's used item: a wrong item plays a sound and
 * shows the fail caption, and a listed item calls ItemUsePointModel.UseItem. When the model turns
 * used, the presenter shows the success caption, activates the views and may remove the item.
 */
using System.Collections.Generic;
using Dorvimex.Common;
using Dorvimex.Common.Audio;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Items;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(ItemUsePointModel), typeof(StageTrigger))]
    public class ItemUsePointPresenter : MonoBehaviour
    {
        [Inject] private AudioManager _audioManager;
        
        [LabelText("失敗時のSE")]
        [SerializeField]
        private SoundEffect _soundEffect;
        
        [LabelText("使用できるアイテム")]
        [SerializeField]
        private List<ItemType> _canUseItemTypeList;
        
        [LabelText("アイテムを消費するかどうか")]
        [SerializeField]
        private bool _isConsumedItem;
        
        [LabelText("アクティベート失敗時キャプションID")]
        [SerializeField]
        private CaptionType _failCaptionId;
        
        [LabelText("アクティベート時キャプションID")]
        [SerializeField]
        private CaptionType _successCaptionId;
        
        [LabelText("アクティベートするGameObjectのリスト")]
        [SerializeField]
        private List<GameObject> _otherActivateGameObjectList;
        
        [Inject] private readonly InventoryModel _inventoryModel;
        [Inject] private readonly CaptionModel _captionModel;
        
        private ItemUsePointModel _itemUsePointModel;
        private readonly List<IActivateView> _otherActivateViewList = new List<IActivateView>();
        private readonly List<IActivateView> _activateViewList = new List<IActivateView>();
        
        private void Start()
        {
            _activateViewList.AddRange(GetComponents<IActivateView>());
            
            foreach (var t in _otherActivateGameObjectList)
            {
                if (t.GetComponent<IActivateView>() != null)
                {
                    _otherActivateViewList.Add(t.GetComponent<IActivateView>());
                }
            }

            // Views on this object come first and the listed objects' views follow. Each listed
            // object adds at most its first IActivateView.
            _activateViewList.AddRange(_otherActivateViewList);
            
            _itemUsePointModel = GetComponent<ItemUsePointModel>();
            
            InitView();
            SubscribeView();
            SubscribeModel();
        }
        
        /// <summary>
        /// Viewを初期化
        /// </summary>
        private void InitView()
        {
            // Restored state is applied with false, while a fresh use in SubscribeModel passes
            // true.
            if (_itemUsePointModel.IsUsed.Value)
            {
                foreach (var t in _activateViewList)
                {
                    t.Activate(false);
                }
            }
            else
            {
                foreach (var t in _activateViewList)
                {
                    t.Inactivate(false);
                }
            }
        }
        
        /// <summary>
        /// Viewでの挙動を登録
        /// </summary>
        private void SubscribeView()
        {
            GetComponent<StageTrigger>().OnClick.Subscribe(_ =>
            {
                // After the point is used, a listed item still calls UseItem, which returns at
                // once. A wrong item still gets the fail sound and caption.
                if (!_canUseItemTypeList.Contains(_inventoryModel.UsedItem.Value))
                {
                    _audioManager.PlaySoundEffect(_soundEffect);
                    _captionModel.ShowCaption(_failCaptionId);
                    return;
                }
                
                _itemUsePointModel.UseItem();
            }).AddTo(gameObject);
        }

        /// <summary>
        /// Modelでのイベントを受け取る
        /// </summary>
        private void SubscribeModel()
        {
            // Skip(1) drops the value that ReactiveProperty emits on subscribe, so a restored used
            // state does not replay the success. Where passes only the change to true.
            _itemUsePointModel.IsUsed.Skip(1).DistinctUntilChanged().Where(x => x).Subscribe(_ =>
            {
                _captionModel.ShowCaption(_successCaptionId);
                
                foreach (var t in _activateViewList)
                {
                    t.Activate(true);
                }
                
                // The item is removed after the views are activated, and only when _isConsumedItem
                // is set.
                if (_isConsumedItem)
                {
                    _inventoryModel.RemoveItem();
                }
            });
        }
    }
}
