/*
 * Forwards every click on this object's Trigger to RedClockModel.DownClock, which ignores it until
 * both hands are held.
 */
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.RedClock
{
    public class DownButtonPresenter : MonoBehaviour
    {
        [SerializeField] private RedClockModel _redClockModel;

        private void Start()
        {
            GetComponent<Trigger>().OnClick.Subscribe(_ =>
            {
                _redClockModel.DownClock();
            });
        }
    }
}
