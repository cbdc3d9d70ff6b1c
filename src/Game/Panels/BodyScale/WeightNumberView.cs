/*
 * Counts the shown weight from the last value to the new one over one second, colouring it by
 * comparison with the injected target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class WeightNumberView : MonoBehaviour
	{
		[Zenject.Inject] private readonly int _targetWeight;

		private int currentWeight;

		private Text _text;

		private Text Text
		{
			get
			{
				if (_text == null)
				{
					_text = GetComponent<Text>();
				}

				return _text;
			}
		}

		public void Render(int newWeight)
		{
			DOTween.To(() => currentWeight,
					n => currentWeight = n,
					newWeight,
					1)
				.OnUpdate(() =>
				{
					// Shown in thousands with three decimals: 62500 becomes 62.500.
					Text.text = $"{currentWeight / 1000f:F3}";

					// Below the target the colour is left as it was.
					if (currentWeight > _targetWeight)
					{
						Text.color = new Color(1, 0.3019608f, 0.3686275f);
					}
					else if (currentWeight == _targetWeight)
					{
						Text.color = new Color(0.0784313753f, 0.800000072f, 0.501960814f);
					}
				})
				.OnComplete(() => currentWeight = newWeight);
		}
	}
}
