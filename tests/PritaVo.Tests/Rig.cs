using System;
using PritaVo.Common;
using PritaVo.Components;
using PritaVo.Components.Displays;
using PritaVo.Player;
using Sapo.DI.Runtime;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PritaVo.Tests
{
    /// <summary>
    /// Builds a test's game scene as the game holds it: the injector first, the audio library, the
    /// player's camera (PlayerMouse) ten units in front of the cube, and the cube (CubeController
    /// with its six actions) under its root, holding the test's own parts. A new rig empties the
    /// world, so that a test can make its prefabs before it builds.
    /// </summary>
    public sealed class Rig
    {
        public static readonly Material On = new("on");
        public static readonly Material Off = new("off");

        public readonly InputAction Up = new("up"), Down = new("down"), Right = new("right"), Left = new("left"),
            Clockwise = new("clockwise"), CounterClockwise = new("counter-clockwise");

        public Camera Camera { get; private set; }
        public PlayerMouse Mouse { get; private set; }
        public CubeController Cube { get; private set; }
        public AudioLibrary Audio { get; private set; }
        public UnityEngine.SceneManagement.Scene Scene { get; private set; }

        public Rig()
        {
            Host.Reset();
        }

        public static Rig Load(Action<Rig> build)
        {
            return new Rig().Build(build);
        }

        /// <summary>
        /// Loads the game scene, after an environment scene when one is given, and runs a frame.
        /// </summary>
        public Rig Build(Action<Rig> build, Action environment = null)
        {
            if (environment != null)
            {
                Host.LoadScene(() =>
                {
                    new GameObject("Injector", typeof(SceneInjector));
                    environment();
                });
            }
            Scene = Host.LoadScene(() =>
            {
                new GameObject("Injector", typeof(SceneInjector));
                var audio = new GameObject("Audio", typeof(AudioSource), typeof(AudioLibrary));
                Audio = audio.GetComponent<AudioLibrary>();
                var sound = audio.GetComponent<AudioSource>();
                Audio.metalClick = Audio.puckClick = Audio.puckPlaceClick = Audio.figureMove = sound;
                var camera = new GameObject("Camera", typeof(PlayerMouse));
                camera.transform.position = new Vector3(0f, 0f, -10f);
                Camera = camera.GetComponent<Camera>();
                Mouse = camera.GetComponent<PlayerMouse>();
                var cube = new GameObject("Cube", typeof(AudioSource), typeof(CubeController));
                cube.transform.SetParent(new GameObject("Cube Root").transform, false);
                Cube = Host.Set(cube.GetComponent<CubeController>(), new
                {
                    rotateUpAction = InputActionReference.Create(Up),
                    rotateDownAction = InputActionReference.Create(Down),
                    rotateRightAction = InputActionReference.Create(Right),
                    rotateLeftAction = InputActionReference.Create(Left),
                    rotateClockwiseAction = InputActionReference.Create(Clockwise),
                    rotateCounterClockwiseAction = InputActionReference.Create(CounterClockwise),
                    audioSource = cube.GetComponent<AudioSource>()
                });
                build(this);
            });
            Host.Frame();
            return this;
        }

        /// <summary>
        /// A new object under parent (the cube when null) at a local position, with components.
        /// </summary>
        public GameObject Make(string name, Vector3 position, Transform parent = null, params Type[] components)
        {
            var gameObject = new GameObject(name, components);
            gameObject.transform.SetParent(parent ? parent : Cube.transform, false);
            gameObject.transform.localPosition = position;
            return gameObject;
        }

        public T Add<T>(object fields = null, Transform parent = null) where T : Component
        {
            var component = Make(typeof(T).Name, Vector3.zero, parent, typeof(T)).GetComponent<T>();
            return fields == null ? component : Host.Set(component, fields);
        }

        /// <summary>
        /// A clock at a time, shown on an analog face.
        /// </summary>
        public Clock Clock(int hours = 0, int minutes = 0, bool is24Hour = true)
        {
            var face = Add<AnalogClock>();
            Host.Set(face, new
            {
                hourHand = Make("Hours", Vector3.zero, face.transform).transform,
                minuteHand = Make("Minutes", Vector3.zero, face.transform).transform
            });
            return Add<Clock>(new { display = face, time = new SimpleTime(hours, minutes), is24Hour });
        }

        /// <summary>
        /// A button on the cube's front face, at x, that the mouse can press.
        /// </summary>
        public ButtonInteractable Button(float x, float cooldown = 0.2f)
        {
            var button = Make("Button", new Vector3(x, 0f, -0.5f), null, typeof(BoxCollider), typeof(AudioSource),
                typeof(ButtonInteractable));
            button.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            var interactable = button.GetComponent<ButtonInteractable>();
            interactable.audioSource = button.GetComponent<AudioSource>();
            return Host.Set(interactable, new { cooldown, pressedPosition = new Vector3(x, 0f, -0.45f) });
        }

        public static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{actual} is not {expected}");
        }

        /// <summary>
        /// Puts the mouse on a world point and waits a frame, so the mouse's ray sees it.
        /// </summary>
        public void Hover(Vector3 point)
        {
            Host.MousePosition = Camera.WorldToScreenPoint(point);
            Host.Frame();
        }

        /// <summary>
        /// Presses and releases the mouse on a world point, a frame each.
        /// </summary>
        public void Click(Vector3 point)
        {
            Host.MousePosition = Camera.WorldToScreenPoint(point);
            Host.PressMouse();
            Host.Frame();
            Host.ReleaseMouse();
            Host.Frame();
        }
    }
}
