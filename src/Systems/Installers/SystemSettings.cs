/*
 * ScriptableObject asset, created from the Installers menu, that binds its GlobalData and
 * AdMobData instances so components can receive them through [Inject].
 */
using UnityEngine;
using Zenject;

namespace Dorvimex.Systems.Installers
{
    [CreateAssetMenu(fileName = "SystemSettings", menuName = "Installers/SystemSettings")]
    public class SystemSettings : ScriptableObjectInstaller<SystemSettings>
    {
        public GlobalData _globalData;
        public AdMobData _adMobData;

        public override void InstallBindings()
        {
            Container.BindInstance(_globalData);
            Container.BindInstance(_adMobData);
        }
    }
}
