/*
 * Tracks the current page; MovePage adds a signed offset without bounds, leaving range checks to
 * callers.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.BlueBook
{
	public class BlueBookModel : MonoBehaviour
	{
		public ReactiveProperty<int> CurrentPage { get; } = new ReactiveProperty<int>(0);

		public void MovePage(int pageNumber)
		{
			CurrentPage.Value += pageNumber;
		}
	}
}
