/*
 * Binds VendingMachineModel for injection from the component on this context's root object.
 */
using Zenject;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class VendingMachineInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<VendingMachineModel>().FromComponentOnRoot();
        }
    }
}
