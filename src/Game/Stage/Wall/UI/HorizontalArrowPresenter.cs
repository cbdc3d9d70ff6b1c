/*
 * Runs one side arrow, pointing left or right according to _horizontalDirection. A click turns the
 * viewpoint that way. The arrow is shown only while the view is zoomed out and no panel is open,
 * which is the exact reverse of the back arrow's rule.
 */
using System;
using UnityEngine;
using Dorvimex.Common.UI;
using Zenject;
using UniRx;
using Dorvimex.Game.Panels;

namespace Dorvimex.Game.Stage.Wall.UI
{
    [RequireComponent(typeof(HorizontalArrowView))]
    public class HorizontalArrowPresenter : MonoBehaviour
    {
        [Inject]
        readonly PanelParentModel _panelParentModel;

        [Inject]
        readonly PlayerViewpointModel _playerViewpointModel;

        [SerializeField]
        HorizontalDirection _horizontalDirection;

        HorizontalArrowView _horizontalArrowView;
        void Start()
        {
            SetReactiveZoomIn();
            SetSubscribeOnClick();
        }

        void SetReactiveZoomIn()
        {
            _horizontalArrowView = GetComponent<HorizontalArrowView> ();
            var isZoomInStream = _playerViewpointModel.IsZoomIn
            .DistinctUntilChanged();

            var isPanelCloseStream = _panelParentModel.OpenedPanel
            .DistinctUntilChanged ();

            // Zoomed out with no panel open gives (false, true) and shows the arrow. Zoomed in, or
            // with a panel open, hides it, which is exactly when the back arrow shows.
            var combinedStream = isZoomInStream.CombineLatest (isPanelCloseStream, (isZoomIn, openedPanel) => new System.Tuple<bool, bool> (isZoomIn, openedPanel == PanelType.None));

            combinedStream.Subscribe (t =>
            {
                var (isZoomIn, isPanelClose) = t;
                
                if(isZoomIn || !isPanelClose)
                {
                    // The direction lets Hide slide the arrow 12 units times the direction's
                    // integer value, relative to where it currently is.
                    _horizontalArrowView.Hide (_horizontalDirection);
                    return;
                }

                _horizontalArrowView.Show (_horizontalDirection);

            });
        }

        void SetSubscribeOnClick()
        {
            
            GetComponent<Trigger>().OnClick
            .Subscribe(_ => 
            {
                TurnOn ();
            });
        }

        void TurnOn ()
        {
            // The turn direction is the same serialized value that sets this arrow's slide
            // direction.
            _playerViewpointModel.TurnOn (_horizontalDirection);
        }
    }
}
