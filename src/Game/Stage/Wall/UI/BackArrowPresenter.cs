/*
 * Runs the back arrow. A click closes the open panel if there is one, and otherwise zooms the
 * viewpoint out. The arrow is shown while the view is zoomed in or a panel is open, and hidden
 * otherwise.
 */
using System;
using UnityEngine;
using Zenject;
using Dorvimex.Common.UI;
using Dorvimex.Game.Panels;
using UniRx;

namespace Dorvimex.Game.Stage.Wall.UI
{
    [RequireComponent(typeof(Trigger))]
    public class BackArrowPresenter : MonoBehaviour
    {
        [Inject]
        readonly PanelParentModel _panelParentModel;
        [Inject]
        readonly PlayerViewpointModel _playerViewpointModel;

        BackArrowView _backArrowView;

        void Start()
        {
            SetSubscribeOnClick();
            SetReactiveIsZoomIn();
        }

        void SetSubscribeOnClick()
        {
            GetComponent<Trigger>().OnClick
            .Subscribe(_ =>
            {
                // Closing a panel takes priority, so a click with a panel open never zooms out in
                // the same step.
                if(_panelParentModel.OpenedPanel.Value != PanelType.None)
                {
                    _panelParentModel.ClosePanel ();
                    return;
                }
                
                _playerViewpointModel.ZoomOut ();
            });
        }

        void SetReactiveIsZoomIn()
        {
            _backArrowView = GetComponent<BackArrowView> ();
            var isZoomInStream = _playerViewpointModel.IsZoomIn
            .DistinctUntilChanged ();

            var isPanelCloseStream = _panelParentModel.OpenedPanel
            .DistinctUntilChanged ();

            // CombineLatest emits once both streams have produced a value, then on each change of
            // either. For example, zoomed out with no panel open gives (false, true) and hides the
            // arrow, while any open panel makes isPanelClose false and shows it.
            isZoomInStream.CombineLatest (isPanelCloseStream, (isZoomIn, openedPanel) => new System.Tuple<bool, bool> (isZoomIn, openedPanel == PanelType.None))
            .Subscribe (t =>
            {
                var (isZoomIn, isPanelClose) = t;

                if(isZoomIn || !isPanelClose)
                {            
                    _backArrowView.Show ();
                    return;
                }
                
                _backArrowView.Hide ();
            });
        }
    }
}
