/*
 * Binds the game scene's shared models and its configured objects into the container, so injected
 * fields in the scene and its prefabs get them. Each model bound with AsSingle is one instance
 * shared by every consumer, so views and presenters see the same state.
 */
using Dorvimex.Game.Caption;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage;
using Dorvimex.Game.Stage.Wall;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Installers
{
    /// <summary>
    /// Binds the models, views and tables of the game scene, so every [Inject] of the scene and of
    /// its prefabs is filled.
    /// </summary>
    public class GameInstaller : MonoInstaller
    {
        [SerializeField] private InitialRoomSettings _initialRoomSettings = default;
        [SerializeField] private SaveFlagModel _saveFlagModel = default;
        [SerializeField] private ItemCreatorView _itemCreatorView = default;
        [SerializeField] private ItemTable _itemTable = default;
        [SerializeField] private ItemFrameSpriteData _itemFrameSpriteData = default;
        [SerializeField] private PanelPrefabTable _panelPrefabTable = default;

        /// <summary>
        /// BindInstance binds the exact serialized objects set on this installer. Each one must be
        /// assigned, or consumers receive null.
        /// </summary>
        public override void InstallBindings()
        {
            Container.BindInstance(_initialRoomSettings);
            Container.Bind<PlayerViewpointModel>().AsSingle();
            Container.Bind<InventoryModel>().AsSingle();
            Container.Bind<PanelParentModel>().AsSingle();
            Container.Bind<CaptionModel>().AsSingle();
            Container.BindInstance(_saveFlagModel);
            Container.BindInstance(_itemCreatorView);
            Container.BindInstance(_itemTable);
            Container.BindInstance(_itemFrameSpriteData);
            Container.BindInstance(_panelPrefabTable);
        }
    }
}
