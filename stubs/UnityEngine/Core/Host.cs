// The stand-in's own host: what Unity's scene files, editor and player window do, and nothing of
// Unity's API. A host (the start program, a test) builds scenes by code, fills the build settings,
// runs frames and gives the player's input through these members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The builders of the scenes by build index, which SceneManager loads.
        /// </summary>
        public static readonly List<Action> BuildSettings = new();

        /// <summary>
        /// Seconds of game time per frame.
        /// </summary>
        public static float Step = 1f / 60f;

        public static int ScreenWidth = 1920;
        public static int ScreenHeight = 1080;

        /// <summary>
        /// Loads a scene now: the objects the builder creates go into it, and when it returns its
        /// active objects wake (Awake, OnEnable) in creation order.
        /// </summary>
        public static Scene LoadScene(Action builder, int buildIndex = -1)
        {
            var scene = new SceneData { BuildIndex = buildIndex, Loaded = true };
            Engine.Scenes.Add(scene);
            var outer = Engine.Loading;
            Engine.Loading = scene;
            try
            {
                builder();
            }
            finally
            {
                Engine.Loading = outer;
            }
            Engine.Wake(scene);
            return new Scene(scene);
        }

        public static void Frame()
        {
            Engine.Frame(Step);
        }

        /// <summary>
        /// Runs frames for that many seconds of game time, at least one.
        /// </summary>
        public static void Run(float seconds)
        {
            var frames = Math.Max(1, (int)Math.Round(seconds / Step));
            for (var i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// Empties the world: no objects, scenes, build settings, time or input.
        /// </summary>
        public static void Reset()
        {
            Engine.Clear();
            BuildSettings.Clear();
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// Sets serialized fields by name, as a scene file does, from the properties of an
        /// anonymous object. A value that does not fit its field is converted: a sequence into an
        /// array or List, a number into the field's number type, an anonymous object into the
        /// field's (even private) serializable struct or class, whose unset arrays and lists start
        /// empty.
        /// </summary>
        public static T Set<T>(T target, object fields)
        {
            foreach (var property in fields.GetType().GetProperties())
            {
                var field = FindField(target.GetType(), property.Name);
                field.SetValue(target, Convert(property.GetValue(fields), field.FieldType));
            }
            return target;
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) return field;
            }
            throw new MissingFieldException(type.Name, name);
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IEnumerable items && type != typeof(string))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element!));
                foreach (var item in items) list!.Add(Convert(item, element));
                if (!type.IsArray) return list;
                var array = Array.CreateInstance(element, list!.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
            var instance = Activator.CreateInstance(type, true);
            Engine.FillEmptyCollections(instance);
            return Set(instance, value);
        }

        /// <summary>
        /// Where the mouse is on the screen, in pixels from the bottom left.
        /// </summary>
        public static Vector3 MousePosition
        {
            set => Input.mousePosition = value;
        }

        /// <summary>
        /// Presses mouse button 0, seen during the next frame.
        /// </summary>
        public static void PressMouse()
        {
            Input.PendingMouseDown = true;
        }

        public static void ReleaseMouse()
        {
            Input.PendingMouseUp = true;
        }

        public static void PressKey()
        {
            Input.PendingKey = true;
        }

        /// <summary>
        /// Performs an Input System action, as its bound key would.
        /// </summary>
        public static void Perform(InputAction action)
        {
            action.Perform();
        }
    }
}
