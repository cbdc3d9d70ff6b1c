/*
 * Holds the first switch panel's power and fishing-line flags, restoring both from ES3 saves in
 * Awake and saving each flag whenever a method changes it. Power can be switched on freely, but
 * PowerOff does nothing once the fishing line is set, so setting the line keeps the power on.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class AllSwitchersAModel : MonoBehaviour
	{
		/// <summary>
		/// Starts false when no save exists; Awake overwrites it from the saved key when there is
		/// one.
		/// </summary>
		public ReactiveProperty<bool> IsOn { get; } = new ReactiveProperty<bool>(false);
		public ReactiveProperty<bool> IsSetFishingLine { get; } = new ReactiveProperty<bool>(false);
    
		private void Awake()
		{
			if (ES3.KeyExists("AllSwitchersAModel_IsOn"))
			{
				IsOn.Value = ES3.Load<bool>("AllSwitchersAModel_IsOn");
			}
			if (ES3.KeyExists("AllSwitchersAModel_IsSetFishingLine"))
			{
				IsSetFishingLine.Value = ES3.Load<bool>("AllSwitchersAModel_IsSetFishingLine");
			}
		}

		public void SetFishingLine()
		{
			if (IsSetFishingLine.Value) { return; }
			IsSetFishingLine.Value = true;
			ES3.Save("AllSwitchersAModel_IsSetFishingLine", IsSetFishingLine.Value);
		}

		public void PowerOn()
		{
			if (IsOn.Value) { return; }
			IsOn.Value = true;
			ES3.Save("AllSwitchersAModel_IsOn", IsOn.Value);
		}

		public void PowerOff()
		{
			if (IsSetFishingLine.Value) { return; }
			if (!IsOn.Value) { return; }
			IsOn.Value = false;
			ES3.Save("AllSwitchersAModel_IsOn", IsOn.Value);
		}
	}
}
