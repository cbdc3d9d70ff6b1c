/*
 * Adds HasComponent to GameObject: true when GetComponent<T> returns something not null.
 */
using UnityEngine;

namespace Dorvimex.Utility.Extension
{
    public static class GameObjectExtension
    {
        public static bool HasComponent<T>(this GameObject gameObject)
        {
            return gameObject.GetComponent<T>() != null;
        }
    }
}
