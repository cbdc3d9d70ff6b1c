/*
 * Swaps a room's walls behind a fade. ChangeRoom fades _canvasGroup to full alpha and removes the
 * old walls. It then creates the four new walls through the Zenject container, which fills their
 * injected fields, and fades back to zero.
 */
using System.Collections.Generic;
using DG.Tweening;
using Dorvimex.Utility.Extension;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage.Wall
{
    public class RoomView : MonoBehaviour
    {
        [Inject] private readonly DiContainer _container;
        
        [SerializeField] private CanvasGroup _canvasGroup;
        
        private void CreateWallGameObject(GameObject targetGameObject, WallType targetWallType, WallType currentWallType)
        {
            var wall = _container.InstantiatePrefab(targetGameObject, Vector3.zero, Quaternion.identity, transform);
            wall.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The faced wall sits at the origin; the other three start at x = -188 until a turn
            // slides them.
            wall.GetComponent<RectTransform>().localPosition = targetWallType != currentWallType ? new Vector3(-188, 0, 0) : new Vector3(0, 0, 0);
        }

        public void ChangeRoom(Dictionary<WallType, GameObject> wallGameObjectList, WallType currentWallType)
        {
            _canvasGroup.DOFade(1, 0.5f).OnComplete(() =>
            {
                DestroyAllChild();
                // The dictionary must hold all four WallType keys, or the lookup throws
                // KeyNotFoundException.
                CreateWallGameObject(wallGameObjectList[WallType.North], WallType.North, currentWallType);
                CreateWallGameObject(wallGameObjectList[WallType.East], WallType.East, currentWallType);
                CreateWallGameObject(wallGameObjectList[WallType.South], WallType.South, currentWallType);
                CreateWallGameObject(wallGameObjectList[WallType.West], WallType.West, currentWallType);
                _canvasGroup.DOFade(0,0.5f);
            });
        }

        /// <summary>
        /// Only children with WallHorizontalPresenter are destroyed. Destroy takes effect at the
        /// end of the frame, after the new walls exist.
        /// </summary>
        private void DestroyAllChild()
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.HasComponent<WallHorizontalPresenter>())
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
