/*
 * Keeps an IClearPanel's cleared flag in step with PanelParentModel. Awake restores the stored
 * result for the currently opened panel, and a later change to cleared plays the success sound and
 * reports the clear to the model.
 */
using UniRx;
using UnityEngine;
using Dorvimex.Common.Audio;
using Zenject;
using Dorvimex.Game.Panels.Interface;

namespace Dorvimex.Game.Panels
{
    public class PanelClearedPresenter : MonoBehaviour
    {
        [Inject]
        readonly AudioManager _audioManager;

        [Inject]
        readonly PanelParentModel _panelParentModel;

        IClearPanel _clearPanel;


        /// <summary>
        /// CloseしていたらClearedにしとく
        /// ClearedだったらCleared状態を復元しておく
        /// </summary>
        void Awake()
        {
            _clearPanel = GetComponent<IClearPanel>();

            // A panel type with no entry in ClearedList keeps its default flag.
            if(!_panelParentModel.ClearedList.ContainsKey (_panelParentModel.OpenedPanel.Value))
                return;

            _clearPanel.IsCleared.Value = _panelParentModel.ClearedList[_panelParentModel.OpenedPanel.Value];
        }

        void Start()
        {
            // Skip(1) drops the value restored in Awake, so reopening a cleared panel does not
            // replay the sound or report the clear again.
            _clearPanel.IsCleared
            .DistinctUntilChanged ()
            .Skip (1)
            .Where (x => x)
            .Subscribe (_ => 
            {
                Cleared ();
            });
        }


        void Cleared ()
        {
            Debug.Log (_panelParentModel.OpenedPanel + ": Clear");
            _audioManager.PlaySoundEffect (SoundEffect.Success);
            _panelParentModel.ClearedPanel ();
        }

    }
}
