/*
 * Binds PlayingCardsModel for injection, resolving it from a component on the context's root
 * objects.
 */
using UnityEngine;
using Zenject;
namespace Dorvimex.Game.Panels.PlayingCards
{
    public class PlayingCardsInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container
                .Bind<PlayingCardsModel>()
                .FromComponentOnRoot();
        }
    }
}
