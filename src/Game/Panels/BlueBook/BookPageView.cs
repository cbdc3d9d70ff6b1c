/*
 * Shows or hides one book page by fading its cached CanvasGroup to full or zero opacity over 0.3
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels.BlueBook
{
	public class BookPageView : MonoBehaviour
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

		public void ShowPage()
		{
			CanvasGroup.DOFade(1, 0.3f);
		}

		public void HidePage()
		{
			CanvasGroup.DOFade(0, 0.3f);
		}
	}
}
