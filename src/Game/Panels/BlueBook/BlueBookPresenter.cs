/*
 * Pages through a list of page views with next and previous triggers, keeping the page index
 * within the list and showing only the page at the current index.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Stage;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.BlueBook
{
	public class BlueBookPresenter : MonoBehaviour
	{
		[SerializeField] private List<BookPageView> _bookPageViewList;

		[SerializeField] private StageTrigger _nextStageTrigger;

		[SerializeField] private StageTrigger _prevStageTrigger;

		private BlueBookModel _blueBookModel;

		private void Start()
		{
			_blueBookModel = GetComponent<BlueBookModel>();

			_nextStageTrigger.OnClick.Subscribe(_ =>
			{
				// Stops at the last page: with three pages and page 2 shown, 2 + 1 == 3 so next
				// does nothing.
				if (_blueBookModel.CurrentPage.Value + 1 == _bookPageViewList.Count) { return; }

				_blueBookModel.MovePage(1);
			});

			_prevStageTrigger.OnClick.Subscribe(_ =>
			{
				if (_blueBookModel.CurrentPage.Value == 0) { return; }

				_blueBookModel.MovePage(-1);
			});

			// Fires once at subscribe with page 0, so the first page is shown and the rest hidden
			// before any click.
			_blueBookModel.CurrentPage.DistinctUntilChanged().Subscribe(p =>
			{
				foreach (var bookData in _bookPageViewList.Select((value, index) => new {value, index}))
				{
					if (bookData.index == p)
					{
						bookData.value.ShowPage();
					}
					else
					{
						bookData.value.HidePage();
					}
				}
			});
		}
	}
}
