/*
 * Holds whether the front plate is showing as a read-only reactive property that starts true.
 * ToggleFrontPlate flips it, and NamePlatePresenter both calls the toggle and reacts to each
 * change.
 */
using UnityEngine;
using UniRx;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panel.NamePlate;

namespace Dorvimex.Game.Panel.NamePlate
{
    /// <summary>
    /// 名札系のModel
    /// </summary>
    [RequireComponent(typeof(PanelView), typeof(NamePlatePresenter))]
    public class NamePlateModel : MonoBehaviour
    {
        readonly ReactiveProperty<bool> _isShowedFront = new ReactiveProperty<bool> (true);
        
        public IReadOnlyReactiveProperty<bool> IsShowedFront => _isShowedFront;
        
        public void ToggleFrontPlate()
        {
            _isShowedFront.Value = !_isShowedFront.Value;
        }
    }
}
