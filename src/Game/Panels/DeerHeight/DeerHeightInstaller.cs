/*
 * Binds the deer-height model found on the context root, so presenters can inject it.
 */
using Zenject;

namespace Dorvimex.Game.Panels.DeerHeight
{
    public class DeerHeightInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<DeerHeightModel>().FromComponentOnRoot();
        }
    }
}
