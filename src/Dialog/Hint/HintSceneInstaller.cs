/*
 * Binds HintModel so that every injection in this container gets one shared instance, created with
 * new.
 */
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class HintSceneInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<HintModel>().FromNew().AsCached();
        }
    }
}
