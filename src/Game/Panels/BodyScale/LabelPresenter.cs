/*
 * When weighing ends, makes the label blink with the model's final weight, which LabelView
 * compares with the target.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class LabelPresenter : MonoBehaviour
	{
		[Zenject.Inject] private readonly BodyScaleModel _bodyScaleModel;

		private LabelView _labelView;

		private void Start()
		{
			_labelView = GetComponent<LabelView>();
      
			_bodyScaleModel.ItemListEnd.Subscribe(_ =>
			{
				_labelView.Blink(_bodyScaleModel.CurrentWeight.Value);
			});
		}
	}
}
