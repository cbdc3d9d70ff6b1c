// Stand-in for Zenject (dependency injection for the engine): a small working replacement. A
// DiContainer resolves its own bindings before its parent's and fills [Inject] fields (of base
// classes too) by reflection; SceneContext and GameObjectContext run their installers and inject
// their scene or hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Constructor)]
    public class InjectAttribute : Attribute { }

    public class DiContainer
    {
        private readonly DiContainer _parent;
        private readonly GameObject _root;
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();

        public DiContainer(DiContainer parent = null, GameObject root = null)
        {
            _parent = parent;
            _root = root;
        }

        public class Binding
        {
            private readonly DiContainer _container;
            private readonly Type _type;
            private Func<object> _create;
            private bool _cached;
            private object _instance;

            internal Binding(DiContainer container, Type type)
            {
                _container = container;
                _type = type;
                _create = () => container.Instantiate(type);
            }

            public Binding FromInstance(object instance)
            {
                _create = () => instance;
                return this;
            }

            public Binding FromNew() => this;

            public Binding FromComponentOn(GameObject gameObject)
            {
                _create = () => gameObject.GetComponent(_type);
                return this;
            }

            public Binding FromComponentOnRoot()
            {
                _create = () => _container._root.GetComponent(_type);
                return this;
            }

            public Binding AsSingle() => AsCached();

            public Binding AsCached()
            {
                _cached = true;
                return this;
            }

            internal object Get()
            {
                if (!_cached) return _create();
                return _instance ?? (_instance = _create());
            }
        }

        public Binding Bind<T>() => Bind(typeof(T));

        private Binding Bind(params Type[] types)
        {
            var binding = new Binding(this, types[0]);
            foreach (var type in types)
            {
                if (!_bindings.TryGetValue(type, out var list)) _bindings[type] = list = new List<Binding>();
                list.Add(binding);
            }
            return binding;
        }

        public Binding BindInterfacesAndSelfTo<T>() => Bind(new[] { typeof(T) }.Concat(typeof(T).GetInterfaces()).ToArray());

        public Binding BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

        public void Unbind<T>() => _bindings.Remove(typeof(T));

        public object Resolve(Type type)
        {
            if (type == typeof(DiContainer)) return this;
            if (_bindings.TryGetValue(type, out var list)) return list[0].Get();
            if (_parent != null) return _parent.Resolve(type);
            throw new InvalidOperationException("Unable to resolve " + type.Name);
        }

        /// <summary>Makes an object with its widest constructor, resolving each argument.</summary>
        private object Instantiate(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            Inject(instance);
            return instance;
        }

        public void Inject(object target)
        {
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(InjectAttribute))) field.SetValue(target, Resolve(field.FieldType));
                }
            }
        }

        /// <summary>Injects every component of the hierarchy; a GameObjectContext below makes a
        /// sub-container for its own part.</summary>
        public void InjectGameObject(GameObject gameObject)
        {
            var context = gameObject.GetComponent<GameObjectContext>();
            if (context != null && context.Container == null)
            {
                context.Install(this);
                context.Container.InjectGameObject(gameObject);
                return;
            }
            foreach (var component in gameObject.GetComponents<MonoBehaviour>()) Inject(component);
            foreach (Transform child in gameObject.transform) InjectGameObject(child.gameObject);
        }

        /// <summary>Clones the prefab inactive, injects the clone, then activates it.</summary>
        public GameObject InstantiatePrefab(Object prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            var original = (GameObject)prefab;
            var wasActive = original.activeSelf;
            original.SetActive(false);
            var clone = Object.Instantiate(original, parent, false);
            original.SetActive(wasActive);
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            InjectGameObject(clone);
            clone.SetActive(wasActive);
            return clone;
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }
        internal void Install(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }
        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        protected DiContainer Container { get; private set; }
        internal void Install(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }
        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller<T> : ScriptableObjectInstaller where T : ScriptableObjectInstaller<T> { }

    /// <summary>A container whose root is its GameObject, made when that object is injected.</summary>
    public class GameObjectContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public DiContainer Container { get; private set; }

        internal void Install(DiContainer parent)
        {
            Container = new DiContainer(parent, gameObject);
            foreach (var installer in Installers) installer.Install(Container);
        }
    }

    /// <summary>Makes its scene's container before any other Awake (its parent: the newest other
    /// loaded scene's), runs the installers and injects every object of the scene.</summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        public DiContainer Container { get; private set; }

        private static readonly List<SceneContext> _contexts = new List<SceneContext>();

        static SceneContext()
        {
            StandIn.Resetting += _contexts.Clear;
        }

        private void Awake()
        {
            _contexts.RemoveAll(c => c == null);
            var parent = _contexts.LastOrDefault(c => c.gameObject.Scene != gameObject.Scene && StandIn.LoadedScenes.Contains(c.gameObject.Scene));
            _contexts.Add(this);
            Container = new DiContainer(parent?.Container);
            foreach (var installer in ScriptableObjectInstallers) installer.Install(Container);
            foreach (var installer in Installers) installer.Install(Container);
            foreach (var root in StandIn.Roots(gameObject.Scene)) Container.InjectGameObject(root);
        }
    }
}
