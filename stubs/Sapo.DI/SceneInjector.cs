// Replaces the Sapo.DI library's injector. Put it on a scene's first object, so that it wakes
// first: it registers the scene's [SRegister] components in one registry that outlives the scene,
// then fills the scene's [SInject] and [CInject] fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace Sapo.DI.Runtime
{
    public class SceneInjector : MonoBehaviour
    {
        private const BindingFlags Fields =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// A later registration of a type replaces an earlier one.
        /// </summary>
        private static readonly Dictionary<Type, Component> Registry = new();

        private void Awake()
        {
            var components = new List<Component>();
            foreach (var root in gameObject.scene.GetRootGameObjects())
            {
                components.AddRange(root.GetComponentsInChildren<Component>(true));
            }
            foreach (var component in components)
            {
                var register = component.GetType().GetCustomAttribute<SRegister>();
                if (register != null) Registry[register.Type ?? component.GetType()] = component;
            }
            foreach (var component in components)
            {
                Inject(component);
            }
        }

        private static void Inject(Component component)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Fields))
                {
                    if (field.IsDefined(typeof(SInject)))
                    {
                        field.SetValue(component, Resolve(field.FieldType));
                    }
                    else if (field.IsDefined(typeof(CInject)))
                    {
                        field.SetValue(component, component.GetComponent(field.FieldType));
                    }
                }
            }
        }

        /// <summary>
        /// A destroyed component no longer counts.
        /// </summary>
        private static Component Resolve(Type type)
        {
            return Registry.TryGetValue(type, out var component) && component ? component : null;
        }
    }
}
