/*
 * Lights one LED image for each finished goal of the scale puzzle, the padlock and the body
 * weight; neither is switched off again here.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class LedPresenter : MonoBehaviour
	{
		[Zenject.Inject] private readonly BodyScaleModel _bodyScaleModel;
		[SerializeField] private Image _ledImagePadlock;
		[SerializeField] private Image _ledImageBodyScale;

		private void Start()
		{
			_bodyScaleModel.IsClearedPadlock
				.DistinctUntilChanged()
				.Where(x => x)
				.Subscribe(_ => _ledImagePadlock.enabled = true);

			_bodyScaleModel.IsClearedBodyWeight
				.DistinctUntilChanged()
				.Where(x => x)
				.Subscribe(_ => _ledImageBodyScale.enabled = true);
		}
	}
}
