/*
 * Runs the scale puzzle, which clears only when two goals are met: the four-dial padlock set to
 * the fixed combination checked in GetIsClearedPadlock, and the final weight equal to the injected
 * target. Awake builds the weighing sequence from a copy of the inventory with Human first; each
 * ChangeCurrentItem call, driven by ItemDisplayPresenter's timer, shows the next item and adds its
 * ItemTable weight, and the call after the last item reports the end and checks the weight.
 * Whichever goal finishes first plays a sub-success sound; the second one sets IsCleared.
 */
using System;
using System.Collections.Generic;
using Dorvimex.Common.Audio;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class BodyScaleModel : MonoBehaviour, IClearPanel
	{
		[Inject] private AudioManager _audioManager;
		[Inject] private readonly InventoryModel _inventoryModel;
		[Inject] private readonly ItemTable _itemTable;
		[Inject] private readonly int _targetWeight;

		private List<ItemType> _itemList;
		private int _itemIndex;

		public IObservable<Unit> ItemListEnd => _subjectItemListEnd;

		public IObservable<Unit> DialCleared => _subjectDialCleared;

		public ReactiveProperty<ItemType> CurrentItem { get; } = new ReactiveProperty<ItemType>(ItemType.None);

		public ReactiveProperty<int> CurrentWeight { get; } = new ReactiveProperty<int>(0);

		public Subject<Unit> _subjectItemListEnd = new Subject<Unit>();
		public Subject<Unit> _subjectDialCleared = new Subject<Unit>();

		public ReactiveCollection<int> DialNumberList { get; } = new ReactiveCollection<int>();

		public ReactiveProperty<bool> IsClearedPadlock { get; } = new ReactiveProperty<bool>(false);

		public ReactiveProperty<bool> IsClearedBodyWeight { get; } = new ReactiveProperty<bool>(false);

		public ReactiveProperty<bool> IsCleared { get; } = new ReactiveProperty<bool>(false);

		private void Awake()
		{
			// The copy keeps the inventory's own list free of the inserted Human entry.
			_itemList = new List<ItemType>(_inventoryModel.ItemList);
			_itemList.Insert(0, ItemType.Human);
			DialNumberList.Add(0);
			DialNumberList.Add(0);
			DialNumberList.Add(0);
			DialNumberList.Add(0);
		}

		public void ChangeCurrentItem()
		{
			// リストが無くなったら終了
			if (_itemList.Count <= _itemIndex)
			{
				_subjectItemListEnd.OnNext(Unit.Default);
				if (_targetWeight == CurrentWeight.Value)
				{
					IsClearedBodyWeight.Value = true;
					if (IsClearedPadlock.Value)
					{
						IsCleared.Value = true;
					}
					else
					{
						_audioManager.PlaySoundEffect(SoundEffect.SubSuccess);
					}
				}
				return;
			}

			CurrentItem.Value = _itemList[_itemIndex];
			CurrentWeight.Value = CurrentWeight.Value + _itemTable.itemMetaList[CurrentItem.Value].Weight;
			_itemIndex++;
		}

		public void IncrementDial(int buttonIndex)
		{
			if (IsClearedPadlock.Value) { return; }
			if (IsCleared.Value) { return; }

			// Dials cycle 0 to 9 and wrap from 9 back to 0.
			if (DialNumberList[buttonIndex] < 9)
			{
				DialNumberList[buttonIndex] += 1;
			}
			else
			{
				DialNumberList[buttonIndex] = 0;
			}

			if (GetIsClearedPadlock())
			{
				IsClearedPadlock.Value = true;
				if (IsClearedBodyWeight.Value)
				{
					IsCleared.Value = true;
				}
				else
				{
					_audioManager.PlaySoundEffect(SoundEffect.SubSuccess);
				}
			}
		}

		private bool GetIsClearedPadlock()
		{
			if (DialNumberList[0] != 7 || DialNumberList[1] != 8 || DialNumberList[2] != 6 || DialNumberList[3] != 2)
			{
				return false;
			}

			// Emitted as a side effect of the check, which DialPresenter uses to turn the dials
			// green.
			_subjectDialCleared.OnNext(Unit.Default);
			return true;
		}

		public void ClearPanel()
		{
			IsCleared.Value = true;
		}
	}
}
