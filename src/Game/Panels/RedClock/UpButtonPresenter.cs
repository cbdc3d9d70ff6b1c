/*
 * Forwards every click on this object's Trigger to RedClockModel.UpClock, which steps the clock
 * once both hands are held.
 */
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.RedClock
{
    public class UpButtonPresenter : MonoBehaviour
    {
        [SerializeField] private RedClockModel _redClockModel;

        private void Start()
        {
            GetComponent<Trigger>().OnClick.Subscribe(_ =>
            {
                _redClockModel.UpClock();
            });
        }
    }
}
