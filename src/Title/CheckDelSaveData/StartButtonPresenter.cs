/*
 * Moves TitleModel to the ReadyNewGame state each time the Trigger on this object reports a click.
 */
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Title.CheckDelSaveData
{
    public class StartButtonPresenter : MonoBehaviour
    {
        [Inject]
        private readonly TitleModel _titleModel = default;

        private void Start()
        {
            GetComponent<Trigger>().OnClick.Subscribe(_ => { _titleModel.ChangeState(TitleState.ReadyNewGame); });
        }
    }
}
