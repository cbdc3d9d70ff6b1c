/*
 * Renders the scale model's running weight, including the initial 0 replayed at subscribe, through
 * WeightNumberView.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class WeightNumberPresenter : MonoBehaviour
	{
		[Zenject.Inject] private readonly BodyScaleModel _bodyScaleModel;

		private WeightNumberView _weightNumberView;

		private void Start()
		{
			_weightNumberView = GetComponent<WeightNumberView>();
			_bodyScaleModel.CurrentWeight.DistinctUntilChanged().Subscribe(_weightNumberView.Render);
		}
	}
}
