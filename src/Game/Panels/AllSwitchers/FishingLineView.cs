/*
 * Reveals the fishing line by fading its CanvasGroup to fully opaque over 0.3 seconds; the group
 * is looked up once and cached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class FishingLineView : MonoBehaviour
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

		public void SetFishingLine()
		{
			CanvasGroup.DOFade(1f, 0.3f);
		}
	}
}
