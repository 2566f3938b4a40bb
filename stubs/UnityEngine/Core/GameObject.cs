// Stand-in for Unity's UnityEngine.GameObject: components, activity and the scene it lives in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        internal SceneData SceneData;
        private bool _activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var transformType = Array.IndexOf(components, typeof(RectTransform)) >= 0
                ? typeof(RectTransform)
                : typeof(Transform);
            transform = (Transform)Attach((Component)Activator.CreateInstance(transformType, true));
            // Outside a scene load this is null, so the object never runs, unlike Unity, which
            // puts a new GameObject into the active scene.
            SceneData = Engine.Loading;
            Engine.Objects.Add(this);
            foreach (var type in components)
            {
                if (type != transformType) AddComponent(type);
            }
        }

        public Transform transform { get; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy =>
            _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public SceneManagement.Scene scene => new(SceneData);

        /// <summary>
        /// Whether the engine runs this object: in a woken scene, active and not being destroyed.
        /// </summary>
        internal bool IsLive => !Dying && !Destroyed && SceneData is { Woken: true } && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.Type) == null) AddComponent(require.Type);
            }
            var component = Attach((Component)Activator.CreateInstance(type, true));
            Engine.FillEmptyCollections(component);
            Engine.Refresh(component);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in Components)
            {
                if (!component.Destroyed && type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var component in Components)
            {
                if (!component.Destroyed && component is T typed) found.Add(typed);
            }
            foreach (var child in transform.Children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }
    }
}
