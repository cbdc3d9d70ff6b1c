/*
 * Connects one dial, chosen by the serialized index, to the scale model: clicks increment that
 * dial, a replacement at that index plays a sound and redraws the digit, and clearing the padlock
 * turns the dial green.
 */
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class DialPresenter : MonoBehaviour
	{
		[Inject] private readonly BodyScaleModel _bodyScaleModel;
		[Inject] private AudioManager _audioManager;
		private DialView _dialView;
		[SerializeField] private Trigger _trigger;
		[SerializeField] private int _index;

		private void Start()
		{
			_dialView = GetComponent<DialView>();

			_trigger.OnClick.Subscribe(_ => { _bodyScaleModel.IncrementDial(_index); });

			_bodyScaleModel.DialNumberList.ObserveReplace().Where(x => x.Index == _index).Subscribe(x =>
			{
				_audioManager.PlaySoundEffect(SoundEffect.Po);
				_dialView.RenderNumber(x.NewValue);
			});

			_bodyScaleModel.DialCleared.Subscribe(_ =>
			{
				_dialView.ChangeToGreen();
			});
		}
	}
}
