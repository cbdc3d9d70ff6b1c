/*
 * Reveals the label by raising its CanvasGroup alpha to 1 the first time
 * AllSwitchersBModel.IsCleared changes after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class OpenLabelPresenter : MonoBehaviour
    {
        [Inject]
        readonly AllSwitchersBModel _allSwitchersBModel;

        private CanvasGroup _canvasGroup;

        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        private void Start()
        {
            _allSwitchersBModel
                .IsCleared
                .DistinctUntilChanged()
                .Skip(1)
                .Subscribe((bool _) =>
                {
                    CanvasGroup.alpha = 1;
                });
        }
    }
}
