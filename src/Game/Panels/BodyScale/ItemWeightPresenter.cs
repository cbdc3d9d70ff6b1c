/*
 * Shows the weight picture for each item the scale model weighs, looked up in the ItemTable, and
 * disables the image when the item list ends.
 */
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class ItemWeightPresenter : MonoBehaviour
	{
		private Image _image;

		[Zenject.Inject] private readonly BodyScaleModel _bodyScaleModel;
		[Zenject.Inject] private readonly ItemTable _itemTable;

		private Image Image
		{
			get
			{
				if (_image == null)
				{
					_image = GetComponent<Image>();
				}

				return _image;
			}
		}

		private void Start()
		{
			_bodyScaleModel.CurrentItem
				.DistinctUntilChanged()
				.Where(x => x != ItemType.None)
				.Subscribe(ChangeItemWeight)
				.AddTo(gameObject);

			_bodyScaleModel.ItemListEnd.Subscribe(_ => { Image.enabled = false; });
		}

		private void ChangeItemWeight(ItemType item)
		{
			Image.sprite = _itemTable.itemMetaList[item].weightImage;
		}
	}
}
