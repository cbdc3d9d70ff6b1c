/*
 * Drives IActivateView components when one configured panel becomes cleared. The driven components
 * are the ones on this object plus one per listed GameObject. At Start they take the current
 * cleared state from PanelParentModel without animation. Later, when that panel's entry is
 * replaced with true, it plays an animated Activate on all of them at once. It also shows a
 * caption after a configurable delay. Un-clearing never inactivates them.
 */
using System;
using System.Collections.Generic;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Panels;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// Panelのクリアに呼応して、設定したPanelに含まれる、IActivateViewを実行するクラス
    /// </summary>
    public class ActivatableWhenPanelClearedPresenter : MonoBehaviour
    {
        [Inject] private readonly PanelParentModel _panelParentModel;
        [Inject] private readonly CaptionModel _captionModel;

        [SerializeField] private PanelType _panelType;
        [SerializeField] private CaptionType _captionId;
        [SerializeField] private float _captionDelay;

        [LabelText("アクティベートするGameObjectのリスト")]
        [SerializeField] private List<GameObject> _otherActivateGameObjectList;
        
        /// <summary>
        /// Filled only during Start; after that it is merged into _activateViewList.
        /// </summary>
        private readonly List<IActivateView> _otherActivateViewList = new List<IActivateView>();
        private readonly List<IActivateView> _activateViewList = new List<IActivateView>();

        private void Start()
        {
            _activateViewList.AddRange(GetComponents<IActivateView>());

            foreach (var obj in _otherActivateGameObjectList)
            {
                // GetComponent returns just one IActivateView per object, so extra views on a
                // listed object are skipped. Objects with none are skipped too.
                if (obj.GetComponent<IActivateView>() != null)
                {
                    _otherActivateViewList.Add(obj.GetComponent<IActivateView>());
                }
            }
                
            _activateViewList.AddRange(_otherActivateViewList);

            // ClearedList must already contain _panelType, because the indexer in InitView reads
            // it directly.
            InitView();

            // ObserveReplace fires only when an existing key's value is overwritten, and the Where
            // keeps only this panel changing to true.
            _panelParentModel.ClearedList.ObserveReplace()
                .Where(x => x.Key == _panelType && x.NewValue)
                .Subscribe(_ =>
                {
                    // The caption waits _captionDelay seconds, for example 1.5, while the views
                    // below start activating right away.
                    Observable.Timer(TimeSpan.FromSeconds(_captionDelay)).Subscribe(x =>
                    {
                        _captionModel.ShowCaption(_captionId);
                    });

                    foreach (var activateView in _activateViewList)
                    {
                        activateView.Activate(true);
                    }
                }).AddTo(gameObject);
        }

        private void InitView()
        {
            if (_panelParentModel.ClearedList[_panelType])
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Activate(false);
                }
            }
            else
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Inactivate(false);
                }
            }
        }
    }
}
