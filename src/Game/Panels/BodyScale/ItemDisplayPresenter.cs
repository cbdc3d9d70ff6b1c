/*
 * Drives the weighing sequence and shows each item's picture until the list ends.
 */
using System;
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class ItemDisplayPresenter : MonoBehaviour
	{
		[Zenject.Inject] private readonly BodyScaleModel _bodyScaleModel;

		private ItemDisplayView _itemDisplayView;

		private void Start()
		{
			_itemDisplayView = GetComponent<ItemDisplayView>();

			// First tick after 1 s, then one every 2 s; disposed on ItemListEnd so the model stops
			// advancing.
			var stream = Observable
				.Timer(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2))
				.Subscribe(_ => _bodyScaleModel.ChangeCurrentItem())
				.AddTo(gameObject);

			// DistinctUntilChanged skips a repeated item, so two equal items in a row bring no new
			// change or sound.
			_bodyScaleModel.CurrentItem
				.DistinctUntilChanged()
				.Where(x => x != ItemType.None)
				.Subscribe(_itemDisplayView.Change);

			_bodyScaleModel.ItemListEnd.Subscribe(_ =>
			{
				stream.Dispose();
				_itemDisplayView.Hide();
			});
		}
	}
}
