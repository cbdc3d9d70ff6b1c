/*
 * Zooms the player viewpoint out on every activation, animated or not. Inactivation does nothing.
 */
using Dorvimex.Game.Stage.Wall;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    public class ActivatorViewWithZoomOut : MonoBehaviour, IActivateView
    {
        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;

        public void Activate(bool isAnimation = true)
        {
            _playerViewpointModel.ZoomOut();
        }

        public void Inactivate(bool isAnimation = true)
        {
        }
    }
}
