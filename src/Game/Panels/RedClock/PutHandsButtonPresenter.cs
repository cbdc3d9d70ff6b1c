/*
 * Lets the player place the red clock's short and minute hands. A click while the matching item is
 * selected in the injected inventory marks that hand as held in RedClockModel. The hand views show
 * the hold flags without animation on start, and with a sound and fade when a flag later turns
 * true, at which point the item is removed from the inventory.
 */
using Dorvimex.Common.Audio;
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.RedClock
{
    public class PutHandsButtonPresenter : MonoBehaviour
    {
        [SerializeField] private RedClockModel _redClockModel;
        [SerializeField] private HandView _shortHandView;
        [SerializeField] private HandView _minuteHandView;
        [SerializeField] private SoundEffect _soundEffect;

        [Inject] private readonly InventoryModel _inventoryModel;
        [Inject] private AudioManager _audioManager;

        private void Start()
        {
            InitView();
            // Share gives both filters one subscription to the click stream, and each click is
            // tested against both items.
            var click = GetComponent<Common.UI.Trigger>().OnClick.Share();

            click.Where(_ => _inventoryModel.UsedItem.Value == ItemType.ShortHand && !_redClockModel.IsHoldShortHand.Value)
                .Subscribe(_ =>
                {
                    _redClockModel.SetShortHand();
                });
            click.Where(_ => _inventoryModel.UsedItem.Value == ItemType.MinuteHand && !_redClockModel.IsHoldMinuteHand.Value)
                .Subscribe(_ =>
                {
                    _redClockModel.SetMinuteHand();
                });

            // Skip(1) drops the value sent on subscribe, so a hand already loaded as held is drawn
            // only by InitView and its item is not removed again.
            _redClockModel.IsHoldShortHand
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => x)
                .Subscribe(_ =>
                {
                    _audioManager.PlaySoundEffect(_soundEffect);

                    _shortHandView.Show();

                    _inventoryModel.RemoveItem(ItemType.ShortHand);
                });
            
            _redClockModel.IsHoldMinuteHand
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => x)
                .Subscribe(_ =>
                {
                    _audioManager.PlaySoundEffect(_soundEffect);

                    _minuteHandView.Show();

                    _inventoryModel.RemoveItem(ItemType.MinuteHand);
                });
        }

        private void InitView()
        {
            if (_redClockModel.IsHoldShortHand.Value)
            {
                _shortHandView.Show(false);
            }
            else
            {
                _shortHandView.Hide(false);
            }

            if (_redClockModel.IsHoldMinuteHand.Value)
            {
                _minuteHandView.Show(false);
            }
            else
            {
                _minuteHandView.Hide(false);
            }
        }
    }
}
