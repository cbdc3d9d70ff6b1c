/*
 * Displays the item being weighed: Change plays a cue sound, enables the image and sets the item's
 * list sprite from the ItemTable, while Hide disables the image. The Image component is fetched
 * once on first use and cached.
 */
using Dorvimex.Common.Audio;
using Dorvimex.Game.Items;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class ItemDisplayView : MonoBehaviour
	{
		[Inject] private AudioManager _audioManager;
		[Inject] private ItemTable _itemTable;

		private Image _image;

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

		public void Change(ItemType item)
		{
			_audioManager.PlaySoundEffect(SoundEffect.Piro);
			Image.enabled = true;
			Image.sprite = _itemTable.itemMetaList[item].listImage;
		}

		public void Hide()
		{
			Image.enabled = false;
		}
	}
}
