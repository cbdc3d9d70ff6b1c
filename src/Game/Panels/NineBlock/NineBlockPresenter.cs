/*
 * On start, rebinds the container's NineBlockModel to the component on this object, so tiles
 * created afterwards receive this instance. It then builds the board from the solved list if the
 * panel is already cleared, or from the live list otherwise.
 */
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.NineBlock
{
    public class NineBlockPresenter : MonoBehaviour 
    {
        private NineBlockModel _nineBlockModel;
        private InitNineBlockView _initNineBlockView;

        [Inject] private readonly DiContainer _container;

        private void Start()
        {
            _nineBlockModel = GetComponent<NineBlockModel>();

            _container.Unbind<NineBlockModel>();
            _container.Bind<NineBlockModel>().FromInstance(_nineBlockModel).AsCached();

            _initNineBlockView = GetComponent<InitNineBlockView>();

            if (_nineBlockModel.IsCleared.Value)
            {
                _initNineBlockView.CreateBlocks(_nineBlockModel.clearBlockList);
            }
            else
            {
                _initNineBlockView.CreateBlocks(_nineBlockModel.initBlockList);
            }
        }
    }
}
