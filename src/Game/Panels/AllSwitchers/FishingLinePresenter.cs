/*
 * Lets the player use yarn on the trigger while the first panel's power is on: the click plays a
 * cut sound, consumes the held item and marks the fishing line set, which the model saves. The
 * line view fades in whenever the flag is true, including a true value restored from a save.
 */
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class FishingLinePresenter : MonoBehaviour
	{
		[Zenject.Inject] private AudioManager _audioManager;
		[Zenject.Inject] private readonly InventoryModel _inventoryModel;
		[Zenject.Inject] private readonly AllSwitchersAModel _allSwitchersAModel;

		[SerializeField] private FishingLineView _fishingLineView;

		private void Start()
		{
			GetComponent<Trigger>()
				.OnClick
				.Where(_ => _inventoryModel.UsedItem.Value == ItemType.Yarn)
				.Where(_ => _allSwitchersAModel.IsOn.Value)
				.Subscribe(_ =>
				{
					_audioManager.PlaySoundEffect(SoundEffect.Cut);
					_inventoryModel.RemoveItem();
					_allSwitchersAModel.SetFishingLine();
				})
				.AddTo(gameObject);

			_allSwitchersAModel.IsSetFishingLine
				.DistinctUntilChanged()
				.Where(x => x)
				.Subscribe(_ => _fishingLineView.SetFishingLine())
				.AddTo(gameObject);
		}
	}
}
