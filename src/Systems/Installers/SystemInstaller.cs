/*
 * Binds the AudioManager and AdMobReward components found on the two inspector-assigned objects as
 * single instances, under their own types and their interfaces, so HintModel, EndingController and
 * the ending TitleButton can inject them.
 */
using Dorvimex.Ads;
using Dorvimex.Common.Audio;
using UnityEngine;
using Zenject;

namespace Dorvimex.Systems.Installers
{
    public class SystemInstaller : MonoInstaller
    {
        [SerializeField]
        private GameObject _adMobGameObject = default;

        [SerializeField]
        private GameObject _audioManager = default;

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<AudioManager>().FromComponentOn(_audioManager).AsSingle();
            Container.BindInterfacesAndSelfTo<AdMobReward>().FromComponentOn(_adMobGameObject).AsSingle();
        }
    }
}
