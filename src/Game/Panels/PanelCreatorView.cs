/*
 * Instantiates the prefab registered for a panel type as a child of this object, stretches it over
 * the parent and starts its fade-in. PanelParentPresenter calls it each time the opened panel
 * changes to a value other than None.
 */
using Dorvimex.Game.Panels.WoodBallStand;
using Dorvimex.Game.Panels.VendingMachine;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Dorvimex.Game.Panels
{
    public class PanelCreatorView : SerializedMonoBehaviour
    {
        [Zenject.Inject] private readonly PanelPrefabTable _panelPrefabTable;
        [Zenject.Inject] private readonly Zenject.DiContainer _container;

        public void CreatePanel(PanelType panelType)
        {
            // Going through the DiContainer lets Zenject inject the new panel's fields; a type
            // with no entry in the table throws KeyNotFoundException.
            var panelGameObject = _container.InstantiatePrefab(_panelPrefabTable.PanelGameObjectList[panelType],
                    Vector3.zero, Quaternion.identity, transform); //親だけ設定し、位置等は後で調整
            
            panelGameObject.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
            // Zero offsets make the rect match its anchors, filling this parent when the prefab's
            // anchors stretch.
            panelGameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
            panelGameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
            
            panelGameObject.GetComponent<PanelView>().OpenPanel();
        }
    }
}
