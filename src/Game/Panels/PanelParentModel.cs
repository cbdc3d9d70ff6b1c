/*
 * Tracks which panel is open and which panels have been cleared. The constructor marks every
 * PanelType uncleared, then overlays any saved flags, so types missing from the save stay false.
 * Clearing a panel saves the whole dictionary again and logs an analytics event. Opening a panel
 * while another is open first fires ChangePanel, so listeners can close the old one before
 * OpenedPanel changes.
 */
using System;
using System.Collections.Generic;
using Firebase.Analytics;
using UniRx;

namespace Dorvimex.Game.Panels
{
    public class PanelParentModel
    {
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public IObservable<Unit> ChangePanel => _subject;

        public ReactiveProperty<PanelType> OpenedPanel { get; } = new ReactiveProperty<PanelType>(PanelType.None);
        public ReactiveDictionary<PanelType, bool> ClearedList { get; } = new ReactiveDictionary<PanelType, bool>();

        public PanelParentModel()
        {
            foreach (PanelType panelType in Enum.GetValues(typeof(PanelType)))
            {
                ClearedList[panelType] = false;
            }
            LoadSaveData();
        }
        
        private void LoadSaveData()
        {
            if (!ES3.KeyExists("PanelModel_ClearList")) return;
            var saveClearedList = ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList");
            foreach (var clearState in saveClearedList)
            {
                ClearedList[clearState.Key] = clearState.Value;
            }
        }

        public void OpenPanel(PanelType panelType)
        {
            // Signals before the assignment, so PanelParentPresenter closes the current panel
            // while it is still the newest child, before the new one is created.
            if (OpenedPanel.Value != PanelType.None)
            {
                _subject.OnNext(Unit.Default);
            }

            OpenedPanel.Value = panelType;
            
        }

        public void ClosePanel() => OpenedPanel.Value = PanelType.None;

        public void ClearedPanel() => ClearedPanel(OpenedPanel.Value);

        public void ClearedPanel(PanelType panelType)
        {
            ClearedList[panelType] = true;
            ES3.Save("PanelModel_ClearList", ClearedList);

            // The panel id sent is the enum's integer value.
            FirebaseAnalytics.LogEvent("panel_clear","panel_id",(int)panelType); 
        }
    }
}
