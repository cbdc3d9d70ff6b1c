/*
 * Binds the body-scale model found on the context root and the inspector's target weight, so any
 * plain int injected in this context receives _targetWeight.
 */
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.BodyScale
{
    public class BodyScaleInstaller : MonoInstaller
    {
        [SerializeField] private int _targetWeight;
        public override void InstallBindings()
        {
            Container.Bind<BodyScaleModel>().FromComponentOnRoot();
            Container.Bind<int>().FromInstance(_targetWeight);
        }
    }
}
