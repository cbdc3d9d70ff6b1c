/*
 * Flashes a verdict label after weighing, choosing sprite and sound by comparing the final weight
 * with the injected target.
 */
using DG.Tweening;
using Dorvimex.Common.Audio;
using UnityEngine;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class LabelView : MonoBehaviour
	{
		[Zenject.Inject] private AudioManager _audioManager;
		[Zenject.Inject] private readonly int _targetWeight;

		private CanvasGroup _canvasGroup;

		[SerializeField] private Sprite _overSprite;
		[SerializeField] private Sprite _okSprite;

		private UnityEngine.UI.Image _image;

		private UnityEngine.UI.Image Image
		{
			get
			{
				if (_image == null)
				{
					_image = GetComponent<UnityEngine.UI.Image>();
				}

				return _image;
			}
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

		//メータが止まったとき適性なら”OK”過剰なら”OVER”
		public void Blink(int currentWeight)
		{
			// Example with target 60000: 62000 shows the over sprite with the NG sound, 58000
			// plays the NG sound but keeps the current sprite, and 60000 shows the OK sprite
			// silently.
			if (currentWeight > _targetWeight)
			{
				Image.sprite = _overSprite;
				_audioManager.PlaySoundEffect(SoundEffect.WeightNg);
			}
			else if (currentWeight < _targetWeight)
			{
				_audioManager.PlaySoundEffect(SoundEffect.WeightNg);
			}
			else if (currentWeight == _targetWeight)
			{
				Image.sprite = _okSprite;
			}

			CanvasGroup.alpha = 0;
			// Starts invisible and fades to opaque over 0.3 s, going back and forth without end.
			CanvasGroup.DOFade(1f, 0.3f).SetLoops(-1, LoopType.Yoyo);
		}
	}
}
