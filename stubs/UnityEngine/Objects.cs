// Stand-in for the Unity engine's object model: objects, game objects, components, behaviours and
// transforms, with the engine's lifecycle (Awake, Start, Update, OnDestroy) run by StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = a is null || a._destroyed;
            var bNull = b is null || b._destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && _destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate(original, null, false);
            var transform = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            transform.localPosition = position;
            transform.localRotation = rotation;
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (original is GameObject go) return (T)(Object)StandIn.Clone(go, parent);
            if (original is Component c)
            {
                var clone = StandIn.Clone(c.gameObject, parent);
                return (T)(Object)clone.GetComponents<Component>()[c.gameObject.GetComponents<Component>().ToList().IndexOf(c)];
            }
            var copy = (T)Activator.CreateInstance(original.GetType());
            StandIn.CopyFields(original, copy, new Dictionary<Object, Object>());
            return copy;
        }

        public static void Destroy(Object obj) => StandIn.QueueDestroy(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isPrefab;
        internal StandIn.SceneData _scene;
        internal event Action Destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            _scene = StandIn.SceneForNewObject;
            transform = new RectTransform();
            Attach(transform);
            StandIn.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefabPart => transform.parent == null ? _isPrefab : transform.parent.gameObject.IsPrefabPart;
        internal StandIn.SceneData Scene => transform.parent == null ? _scene : transform.parent.gameObject.Scene;
        internal void RaiseDestroyed() => Destroyed?.Invoke();

        public void SetActive(bool value)
        {
            _activeSelf = value;
            if (value) StandIn.AwakenTree(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => _components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (var require in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (var required in require.Types)
                {
                    if (GetComponent(required) == null) AddComponent(required);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            StandIn.Added(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            _components.Add(component);
        }
    }

    public class Component : Object
    {
        internal bool _awoken, _started;
        internal readonly int _sequence = StandIn.NextSequence();
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = StandIn.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void Invoke(string methodName, float time) => StandIn.Schedule(this, methodName, time);
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => _children.Count;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            _parent?._children.Remove(this);
            _parent = newParent;
            _parent?._children.Add(this);
        }

        public Transform GetChild(int index) => _children[index];

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current._children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }

        /// <summary>Moves by world units: the parents' scales divide the local step (rotation is not modelled).</summary>
        public void Translate(Vector3 translation)
        {
            for (var p = parent; p != null; p = p.parent) translation = new Vector3(translation.x / p.localScale.x, translation.y / p.localScale.y, translation.z / p.localScale.z);
            localPosition += translation;
        }

        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    /// <summary>Placeholder art: a sprite is only a named object here.</summary>
    public class Sprite : Object
    {
        public Sprite(string name = "Sprite") { this.name = name; }
    }

    /// <summary>Placeholder sound: a clip is only a named object here.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name = "AudioClip") { this.name = name; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public struct AnimatorStateInfo
    {
        public string name;
        public float normalizedTime;
    }

    /// <summary>Plays named states whose clips all last one second of simulated time.</summary>
    public class Animator : Behaviour
    {
        internal AnimatorStateInfo _state;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = new AnimatorStateInfo { name = stateName, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => _state;
    }

    /// <summary>The audio device: records and logs what it is asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
            Played.Add(clip);
            Debug.Log("Music: " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Played.Add(oneShot);
            Debug.Log("Sound: " + oneShot?.name);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _waitingOn;
        internal double _resumeTime;
        internal int _yieldFrame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }
}
