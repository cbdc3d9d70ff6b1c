using UnityEngine;

namespace SRF
{
    /// <summary>
    ///     Used to allow for different instantiate work-flows between editor and in-game
    /// </summary>
    public static class SRInstantiate
    {
        /// <summary>
        /// Object resolves to UnityEngine.Object here; each overload returns a new clone and leaves
        /// the prefab unchanged.
        /// </summary>
        public static T Instantiate<T>(T prefab) where T : Component
        {
            return Object.Instantiate(prefab);
        }

        public static GameObject Instantiate(GameObject prefab)
        {
            return Object.Instantiate(prefab);
        }

        /// <summary>
        /// The clone is placed at the given world position and rotation.
        /// </summary>
        public static T Instantiate<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
        {
            return Object.Instantiate(prefab, position, rotation);
        }
    }
}
