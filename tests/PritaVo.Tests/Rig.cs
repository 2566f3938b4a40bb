using System;
using PritaVo.Components;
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
    /// with its six actions) that holds the test's own parts. Each rig starts from an emptied world.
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

        public static Rig Load(Action<Rig> build)
        {
            Host.Reset();
            var rig = new Rig();
            Host.LoadScene(() =>
            {
                new GameObject("Injector", typeof(SceneInjector));
                var audio = new GameObject("Audio", typeof(AudioSource), typeof(AudioLibrary));
                rig.Audio = audio.GetComponent<AudioLibrary>();
                var sound = audio.GetComponent<AudioSource>();
                rig.Audio.metalClick = rig.Audio.puckClick = rig.Audio.puckPlaceClick = rig.Audio.figureMove = sound;
                var camera = new GameObject("Camera", typeof(PlayerMouse));
                camera.transform.position = new Vector3(0f, 0f, -10f);
                rig.Camera = camera.GetComponent<Camera>();
                rig.Mouse = camera.GetComponent<PlayerMouse>();
                var cube = new GameObject("Cube", typeof(AudioSource), typeof(CubeController));
                rig.Cube = Host.Set(cube.GetComponent<CubeController>(), new
                {
                    rotateUpAction = InputActionReference.Create(rig.Up),
                    rotateDownAction = InputActionReference.Create(rig.Down),
                    rotateRightAction = InputActionReference.Create(rig.Right),
                    rotateLeftAction = InputActionReference.Create(rig.Left),
                    rotateClockwiseAction = InputActionReference.Create(rig.Clockwise),
                    rotateCounterClockwiseAction = InputActionReference.Create(rig.CounterClockwise),
                    audioSource = cube.GetComponent<AudioSource>()
                });
                build(rig);
            });
            Host.Frame();
            return rig;
        }

        /// <summary>
        /// A new object under parent (the cube when null) at a local position, with components.
        /// </summary>
        public GameObject Make(string name, Vector3 position, Transform parent, params Type[] components)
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
