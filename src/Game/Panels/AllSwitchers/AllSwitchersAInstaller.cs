/*
 * Binds AllSwitchersAModel for injection, resolved from the component found on the context's root
 * object.
 */
using Zenject;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class AllSwitchersAInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.Bind<AllSwitchersAModel>().FromComponentOnRoot();
		}
	}
}
