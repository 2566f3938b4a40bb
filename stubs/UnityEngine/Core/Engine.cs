// Stand-in for the Unity engine's core loop: the world of objects, the life-cycle messages in
// Unity's order, coroutines, end-of-frame destruction and Instantiate's copy. Internal to the
// stand-in; the host drives it through Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> Objects = new();
        internal static readonly List<SceneData> Scenes = new();
        internal static readonly List<Coroutine> Coroutines = new();
        internal static readonly List<Object> DestroyQueue = new();
        internal static SceneData Loading;
        internal static int FrameCount;

        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new();

        /// <summary>
        /// Sends a message such as Awake to a script, found by name on its class or a base class,
        /// private ones included.
        /// </summary>
        private static object Send(MonoBehaviour behaviour, string message)
        {
            var type = behaviour.GetType();
            if (!Messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, Members, null, Type.EmptyTypes, null);
                }
                Messages[(type, message)] = method;
            }
            try
            {
                return method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message reaches the caller with its own stack trace, unlike
                // Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException!).Throw();
                throw;
            }
        }

        /// <summary>
        /// Brings the object's scripts (and with subtree its children's) in line with its state:
        /// Awake once when first live, then OnEnable or OnDisable as it becomes running or stops.
        /// </summary>
        internal static void Refresh(GameObject gameObject, bool subtree)
        {
            foreach (var component in gameObject.Components.ToArray()) Refresh(component);
            if (!subtree) return;
            foreach (var child in gameObject.transform.Children.ToArray()) Refresh(child.gameObject, true);
        }

        internal static void Refresh(Component component)
        {
            if (component is not MonoBehaviour behaviour) return;
            var live = behaviour.gameObject.IsLive && !behaviour.Dying;
            if (live && !behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
                live = behaviour.gameObject.IsLive && !behaviour.Dying;
            }
            if (!live) behaviour.StopAllCoroutines();
            var running = live && behaviour.enabled;
            if (running == behaviour.OnEnableSent) return;
            behaviour.OnEnableSent = running;
            Send(behaviour, running ? "OnEnable" : "OnDisable");
        }

        internal static void Wake(SceneData scene)
        {
            scene.Woken = true;
            foreach (var gameObject in Objects.ToArray())
            {
                if (gameObject.SceneData == scene) Refresh(gameObject, false);
            }
        }

        internal static void Frame(float step)
        {
            FrameCount++;
            Time.deltaTime = step;
            Time.time += step;
            Input.BeginFrame();
            foreach (var behaviour in Running())
            {
                if (behaviour.Started || !behaviour.IsRunning) continue;
                behaviour.Started = true;
                if (Send(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            // Only Start and Update are sent each frame; Unity also sends FixedUpdate and
            // LateUpdate, which this loop never calls.
            foreach (var behaviour in Running())
            {
                if (behaviour.Started && behaviour.IsRunning) Send(behaviour, "Update");
            }
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (coroutine.Ready) coroutine.MoveNext();
            }
            Coroutines.RemoveAll(coroutine => coroutine.Done);
            foreach (var obj in DestroyQueue.ToArray()) DestroyNow(obj);
            DestroyQueue.Clear();
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Running()
        {
            var running = new List<MonoBehaviour>();
            foreach (var gameObject in Objects.ToArray())
            {
                if (!gameObject.IsLive) continue;
                foreach (var component in gameObject.Components)
                {
                    if (component is MonoBehaviour { IsRunning: true } behaviour) running.Add(behaviour);
                }
            }
            return running;
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is Component component)
            {
                // Destruction here sends no OnDisable or OnDestroy, unlike Unity, which sends them
                // to a destroyed script that was awake and enabled.
                component.Destroyed = true;
                component.gameObject.Components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (var child in gameObject.transform.Children.ToArray()) DestroyNow(child.gameObject);
            foreach (var part in gameObject.Components) part.Destroyed = true;
            gameObject.Destroyed = true;
            gameObject.transform.parent?.Children.Remove(gameObject.transform);
            Objects.Remove(gameObject);
        }

        internal static void Clear()
        {
            foreach (var gameObject in Objects)
            {
                gameObject.Destroyed = true;
                foreach (var component in gameObject.Components) component.Destroyed = true;
            }
            Objects.Clear();
            Scenes.Clear();
            Coroutines.Clear();
            DestroyQueue.Clear();
            Loading = null;
            FrameCount = 0;
            Time.time = Time.deltaTime = 0f;
            Input.BeginFrame();
            Input.EndFrame();
        }

        /// <summary>
        /// Fields a scene file sets: public ones and those marked SerializeField.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(Members))
                {
                    // Public readonly fields count here, unlike Unity, which does not serialize
                    // readonly fields.
                    if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) yield return field;
                }
            }
        }

        /// <summary>
        /// As Unity's serializer does, serialized arrays and lists that are still null start empty.
        /// </summary>
        internal static void FillEmptyCollections(object target)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                if (field.GetValue(target) != null) continue;
                if (field.FieldType.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(field.FieldType.GetElementType()!, 0));
                }
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(target, Activator.CreateInstance(field.FieldType));
                }
            }
        }

        /// <summary>
        /// Copies the original's hierarchy with its components' serialized values into the parent's
        /// scene; references inside the hierarchy point at the copies. The copies wake at once in a
        /// running scene.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool worldPose, Vector3 position,
            Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = CopyHierarchy(source, copies);
            foreach (var (from, to) in copies)
            {
                if (from is Transform || from is GameObject) continue;
                foreach (var field in SerializedFields(from.GetType()))
                {
                    // A field that holds a serializable class instance ends up sharing that
                    // instance with the original, unlike Unity, whose Instantiate gives the copy
                    // its own.
                    field.SetValue(to, Remap(field.GetValue(from), copies));
                }
                if (from is Behaviour behaviour) ((Behaviour)to).enabled = behaviour.enabled;
            }
            // Only now does the copy join a running scene: the parent's, or else the one loading.
            copy.transform.Attach(parent, false);
            if (parent == null)
            {
                // A copy with no parent goes to the loading scene, or else to the original's
                // scene, unlike Unity, which places it in the active scene.
                var scene = Loading ?? source.SceneData ?? (Scenes.Count > 0 ? Scenes[^1] : null);
                foreach (var part in copy.GetComponentsInChildren<Transform>(true)) part.gameObject.SceneData = scene;
            }
            if (worldPose)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            Refresh(copy, true);
            return (T)copies[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> copies)
        {
            // The copy keeps the source's name, unlike Unity, which appends "(Clone)" to the name
            // of the root copy.
            var copy = source.transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            copy.SceneData = null;
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.Components)
            {
                if (component is Transform) continue;
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (var child in source.transform.Children)
            {
                CopyHierarchy(child.gameObject, copies).transform.Attach(copy.transform, false);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out var copy) ? copy : obj;
            if (value is Array array && !array.GetType().GetElementType()!.IsValueType)
            {
                var mapped = (Array)array.Clone();
                for (var i = 0; i < mapped.Length; i++) mapped.SetValue(Remap(mapped.GetValue(i), copies), i);
                return mapped;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var mapped = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) mapped!.Add(Remap(item, copies));
                return mapped;
            }
            return value;
        }
    }
}
