/*
 * Binds AllSwitchersBModel for injection, resolved from the component found on the context's root
 * object.
 */
using Zenject;

namespace Dorvimex.Game.Panels.AllSwitchers
{
	public class AllSwitchersBInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.Bind<AllSwitchersBModel>().FromComponentOnRoot();
		}
	}
}
