/*
 * Shows or hides a cover by fading its cached CanvasGroup: power on fades it to transparent, power
 * off fades it back to opaque.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class DisplayCoverView : MonoBehaviour
	{
		private CanvasGroup _canvasGroup;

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

		public void PowerOn(bool isAnimation = true)
		{
			if (isAnimation)
			{
				// Waits 0.5 s and then fades over 1 s, so the change finishes 1.5 s after the
				// call.
				CanvasGroup.DOFade(0, 1f).SetDelay(0.5f);
			}
			else
			{
				CanvasGroup.alpha = 0;
			}
		}

		public void PowerOff(bool isAnimation = true)
		{
			if (isAnimation)
			{
				CanvasGroup.DOFade(1, 1f).SetDelay(0.5f);
			}
			else
			{
				CanvasGroup.alpha = 1;
			}
		}
	}
}
