/*
 * Zenject installer binding one TitleModel, made with new and cached, for injection.
 */
using Zenject;

namespace Dorvimex.Title
{
    public class TitleSceneInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<TitleModel>().FromNew().AsCached();
        }
    }
}
