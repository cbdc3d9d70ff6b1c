/*
 * Turns model changes into view actions: a new non-None OpenedPanel value creates that panel, and
 * a return to None or a ChangePanel signal closes the current one. Each close also raises the save
 * flag.
 */
using UnityEngine;
using UniRx;
using Dorvimex.Game.Stage;

namespace Dorvimex.Game.Panels
{
    [RequireComponent(typeof(PanelCreatorView))]
    public class PanelParentPresenter : MonoBehaviour
    {
        [Zenject.Inject] private readonly PanelParentModel _panelParentModel;
        [Zenject.Inject] private readonly SaveFlagModel _saveFlagModel;
        private PanelCreatorView _panelCreatorView;

        private void Start()
        {
            _panelCreatorView = GetComponent<PanelCreatorView>();

            // Shared so both filters below run off one DistinctUntilChanged stream.
            var openedPanelObservable = _panelParentModel.OpenedPanel
                .DistinctUntilChanged()
                .Publish()
                .RefCount();
            
            openedPanelObservable
                .Where(x => x == PanelType.None)
                .Skip(1)
                .Subscribe(_ =>
                {
                    ClosePanel();
                });
            
            openedPanelObservable
                .Where(x => x != PanelType.None)
                .Subscribe(x =>
                {
                    _panelCreatorView.CreatePanel(x);
                });

            _panelParentModel.ChangePanel
                .Subscribe(_ =>
                {
                    ClosePanel();
                });
        }

        private void ClosePanel()
        {
            // Ends holding the last child, which is the most recently created panel.
            GameObject obj = null;
            foreach (Transform child in transform)
            {
                obj = child.gameObject;
            }
            obj.GetComponent<PanelView>().ClosePanel();
            _saveFlagModel.FlagUp();
        }
    }
}
