/*
 * Runs the nine-switch puzzle: a press counts only while powered and not cleared, each switch
 * counts once, and nine switches on clears the panel. Power and fishing-line state come from the
 * same ES3 keys the first switch panel saves, while switch progress is reset on every Awake.
 * Without the fishing line the count never passes five, so clearing needs the line.
 */
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class AllSwitchersBModel : MonoBehaviour, IClearPanel
	{
		public ReactiveProperty<bool> IsCleared { get; }
		public ReactiveProperty<bool> IsOn { get; }
		public ReactiveCollection<bool> SwitchList { get; }
		public ReactiveProperty<int> SwitchOnNumber { get; }

		/// <summary>
		/// Read once in Awake and not updated again by this class.
		/// </summary>
		private bool _isSetFishingLine;

		public AllSwitchersBModel()
		{
			IsCleared = new ReactiveProperty<bool>(false);
			IsOn = new ReactiveProperty<bool>(false);
			SwitchList = new ReactiveCollection<bool>
			{
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false,
				false
			};
			SwitchOnNumber = new ReactiveProperty<int>(0);
		}

		private void Awake()
		{
			if (ES3.KeyExists("AllSwitchersAModel_IsOn"))
			{
				IsOn.Value = ES3.Load<bool>("AllSwitchersAModel_IsOn");
			}

			if (ES3.KeyExists("AllSwitchersAModel_IsSetFishingLine"))
			{
				_isSetFishingLine = ES3.Load<bool>("AllSwitchersAModel_IsSetFishingLine");
			}

			Init();
		}

		private void Init()
		{
			for (var i = 0; i < 9; i++)
			{
				SwitchList[i] = false;
			}

			SwitchOnNumber.Value = 0;
		}

		public void PushSwitch(int switchIndex)
		{
			if (!IsOn.Value)
			{
				return;
			}

			if (IsCleared.Value)
			{
				return;
			}

			if (SwitchList[switchIndex])
			{
				return;
			}

			//危険なスイッチなら強制終了
			if (SwitchOnNumber.Value > 4 && !_isSetFishingLine)
			{
				PowerOff();
				return;
			}

			SwitchOnNumber.Value++;
			SwitchList[switchIndex] = true;

			if (CheckClear())
			{
				ClearPanel();
			}
		}

		private void PowerOff()
		{
			if (_isSetFishingLine) { return; }
			if (!IsOn.Value) { return; }
			IsOn.Value = false;
			ES3.Save("AllSwitchersAModel_IsOn", IsOn.Value);
		}

		private bool CheckClear()
		{
			return SwitchOnNumber.Value == 9;
		}

		public void ClearPanel()
		{
			IsCleared.Value = true;
		}
	}
}
