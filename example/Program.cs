/*
 * Runs the game headless from code and checks that it can be finished. Main fills
 * Host.BuildSettings with four scene builders in build-index order: boot, environment, game, and a
 * scene holding only an injector. It loads index 0, advances game time with Host.Run, performs the
 * up and down cube actions, and clicks the increment button until the bulb shows OnMaterial.
 * BuildGame stores the camera, cube, clock, increment button and bulb renderer in static fields
 * while scene 2 is built, so Main reads them only after the runs that come before the game-scene
 * check. The exit code is 0 only if scene 3 is loaded and scene 2 is not.
 */
using System;
using PritaVo.Components;
using PritaVo.Components.Displays;
using PritaVo.Gameplay;
using PritaVo.Logic.Binary;
using PritaVo.Logic.Decimal;
using PritaVo.Player;
using Sapo.DI.Runtime;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace PritaVo.Example
{
    /// <summary>
    /// The start: does the engine's part (the scenes that GameInit and GameFinish load by index,
    /// with blank art) and plays as a player would, through the mouse and the cube's actions, until
    /// the game has finished.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Every seven-segment digit and the bulb's animator share this instance, and Main tells
        /// the bulb's state by comparing its renderer's material with it.
        /// </summary>
        private static readonly Material OnMaterial = new("on");
        private static readonly Material OffMaterial = new("off");
        /// <summary>
        /// Order matters: CubeController's six rotate fields take these by index, and Main performs
        /// index 0 (up) and then 1 (down).
        /// </summary>
        private static readonly InputAction[] Actions =
        {
            new("up"), new("down"), new("right"), new("left"), new("clockwise"), new("counter-clockwise")
        };

        private static Camera _camera;
        private static Transform _cube;
        private static Clock _clock;
        private static ButtonInteractable _increment;
        private static MeshRenderer _bulb;

        public static int Main()
        {
            // The position in the list is the build index: 0 boot, 1 environment, 2 game, and 3 a
            // scene with only a SceneInjector, which GameFinish is given as cubeSceneIndex.
            Host.BuildSettings.Add(BuildBoot);
            Host.BuildSettings.Add(BuildEnvironment);
            Host.BuildSettings.Add(BuildGame);
            Host.BuildSettings.Add(() => new GameObject("Injector", typeof(SceneInjector)));

            SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
            Console.WriteLine("boot scene loaded");
            // With the default Step of 1/60 s this is 60 frames, and Run(5f) below is 300.
            Host.Run(1f);
            Console.WriteLine($"environment scene loaded: {SceneManager.GetSceneByBuildIndex(1).isLoaded}");
            Host.Run(5f);
            Console.WriteLine($"game scene loaded: {SceneManager.GetSceneByBuildIndex(2).isLoaded}");

            // Each turn is followed by 270 frames (4.5 s at 1/60 s) before the cube's forward
            // vector is printed.
            Host.Perform(Actions[0]);
            Host.Run(4.5f);
            Console.WriteLine($"turned up: cube faces {_cube.forward}");
            Host.Perform(Actions[1]);
            Host.Run(4.5f);
            Console.WriteLine($"turned down: cube faces {_cube.forward}");

            // There are at most 24 clicks, and the loop stops early once the bulb renderer holds
            // OnMaterial.
            for (var click = 0; click < 24 && _bulb.material != OnMaterial; click++)
            {
                // Aims the mouse at the centre of the increment button as the camera projects it,
                // which is where its 0.2-unit BoxCollider sits.
                Host.MousePosition = _camera.WorldToScreenPoint(_increment.transform.position);
                // A press is only seen during the next frame, so exactly one Frame runs with the
                // button held, and the release is seen in the first frame of the run that follows.
                Host.PressMouse();
                Host.Frame();
                Host.ReleaseMouse();
                // The run lasts 30 frames, longer than the 0.3 s given as the button's cooldown
                // (18 frames).
                Host.Run(0.5f);
                var time = _clock.Time;
                var bulb = _bulb.material == OnMaterial ? "on" : "off";
                Console.WriteLine($"clicked increment: clock {time.Hours:00}:{time.Minutes:00}, bulb {bulb}");
            }

            Host.Run(10f);
            // Both conditions must hold, so a game scene that is still loaded beside scene 3
            // counts as failure.
            var finished = SceneManager.GetSceneByBuildIndex(3).isLoaded && !SceneManager.GetSceneByBuildIndex(2).isLoaded;
            Console.WriteLine($"finish: cube scene loaded {SceneManager.GetSceneByBuildIndex(3).isLoaded}, " +
                              $"game scene unloaded {!SceneManager.GetSceneByBuildIndex(2).isLoaded}");
            return finished ? 0 : 1;
        }

        private static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var gameObject = new GameObject(name, components);
            // Because worldPositionStays is false, the new object keeps a zero local position and
            // rotation under its parent.
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        private static void BuildBoot()
        {
            // Each scene builder creates its SceneInjector first, because a loaded scene wakes
            // objects in creation order and the injector has to register and inject before the
            // other objects run Awake.
            new GameObject("Injector", typeof(SceneInjector));
            Host.Set(new GameObject("Boot", typeof(GameInit)).GetComponent<GameInit>(),
                new { environmentSceneIndex = 1, gameSceneIndex = 2 });
        }

        private static void BuildEnvironment()
        {
            new GameObject("Injector", typeof(SceneInjector));
            new GameObject("Environment", typeof(EnvironmentTransform));
            var audio = new GameObject("Audio", typeof(AudioSource), typeof(AudioLibrary));
            var sound = audio.GetComponent<AudioSource>();
            var library = audio.GetComponent<AudioLibrary>();
            // One AudioSource fills all four of the library's sound fields.
            library.metalClick = library.puckClick = library.puckPlaceClick = library.figureMove = sound;
        }

        private static void BuildGame()
        {
            new GameObject("Injector", typeof(SceneInjector));
            var camera = new GameObject("Camera", typeof(PlayerMouse));
            camera.transform.position = new Vector3(0f, 0f, -10f);
            // Only PlayerMouse is passed, so a Camera exists here only if a RequireComponent on
            // PlayerMouse adds one, which AddComponent follows.
            _camera = camera.GetComponent<Camera>();

            var root = new GameObject("Cube Root");
            // Gameplay.PritaVo is qualified because, inside namespace PritaVo.Example, the bare
            // name PritaVo resolves to the namespace.
            var cube = Make("Cube", root.transform, typeof(AudioSource), typeof(CubeController), typeof(GameFinish),
                typeof(Gameplay.PritaVo), typeof(Animator));
            _cube = cube.transform;
            // Host.Set writes these by field name, private fields included, and throws
            // MissingFieldException when a name has no field.
            Host.Set(cube.GetComponent<CubeController>(), new
            {
                rotateUpAction = InputActionReference.Create(Actions[0]),
                rotateDownAction = InputActionReference.Create(Actions[1]),
                rotateRightAction = InputActionReference.Create(Actions[2]),
                rotateLeftAction = InputActionReference.Create(Actions[3]),
                rotateClockwiseAction = InputActionReference.Create(Actions[4]),
                rotateCounterClockwiseAction = InputActionReference.Create(Actions[5]),
                timeout = 0.2f,
                audioSource = cube.GetComponent<AudioSource>()
            });
            Host.Set(cube.GetComponent<GameFinish>(), new { cubeSceneIndex = 3 });

            // Level and everything under it are children of the cube, so they move with the cube's
            // turns.
            var level = Make("Level", cube.transform, typeof(Level));
            var display = Make("Clock", level.transform, typeof(DigitalClock), typeof(Clock));
            // Builds four separate digits, each made by Digit with its own seven segment
            // renderers.
            Host.Set(display.GetComponent<DigitalClock>(), new
            {
                firstHourDigit = Digit(display.transform), secondHourDigit = Digit(display.transform),
                firstMinuteDigit = Digit(display.transform), secondMinuteDigit = Digit(display.transform)
            });
            _clock = Host.Set(display.GetComponent<Clock>(), new { display = display.GetComponent<DigitalClock>() });

            var function = Make("Function", level.transform, typeof(CountBinaryToIntegerSignal));
            _increment = Button("Increment", level.transform, 0.3f);
            // The increment button sits at local x 0.3 and the decrement button at -0.3, and both
            // drive the one clock.
            Host.Set(Make("Buttons", level.transform, typeof(ButtonClockController)).GetComponent<ButtonClockController>(), new
            {
                functionSignal = function.GetComponent<CountBinaryToIntegerSignal>(),
                clocks = new[] { _clock },
                incrementButton = _increment,
                decrementButton = Button("Decrement", level.transform, -0.3f)
            });

            var isPm = Host.Set(Make("Is PM", level.transform, typeof(IsPmSignal)).GetComponent<IsPmSignal>(), new { clock = _clock });
            // The AndSignal has a single input, isPm, and it serves as both the level's completion
            // signal and the bulb's signal.
            var complete = Host.Set(Make("Complete", level.transform, typeof(AndSignal)).GetComponent<AndSignal>(),
                new { signals = new[] { isPm } });
            Host.Set(level.GetComponent<Level>(), new { levelCompleteSignal = complete });
            Host.Set(cube.GetComponent<Gameplay.PritaVo>(), new { level1 = level.GetComponent<Level>() });

            var bulb = Make("Bulb", level.transform, typeof(MeshRenderer), typeof(AudioSource), typeof(Bulb));
            _bulb = bulb.GetComponent<MeshRenderer>();
            // BulbAnimator is not passed to Make, so it is found only if Bulb requires it through
            // RequireComponent.
            var animator = bulb.GetComponent<BulbAnimator>();
            animator.onMaterial = OnMaterial;
            animator.offMaterial = OffMaterial;
            animator.onAudio = bulb.GetComponent<AudioSource>();
            // The animator drives the same renderer that Main reads through _bulb.
            animator.bulb = _bulb;
            Host.Set(bulb.GetComponent<Bulb>(), new { signal = complete });
        }

        private static SevenSegmentDisplayAnimator Digit(Transform parent)
        {
            var digit = Make("Digit", parent, typeof(SevenSegmentDisplayAnimator)).GetComponent<SevenSegmentDisplayAnimator>();
            // Each call of this local function makes a new child object, so the seven segments are
            // distinct renderers.
            MeshRenderer Segment() => Make("Segment", digit.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            return Host.Set(digit, new
            {
                onMaterial = OnMaterial, offMaterial = OffMaterial,
                horizontalTop = Segment(), horizontalMiddle = Segment(), horizontalBottom = Segment(),
                verticalTopLeft = Segment(), verticalTopRight = Segment(),
                verticalBottomLeft = Segment(), verticalBottomRight = Segment()
            });
        }

        private static ButtonInteractable Button(string name, Transform parent, float x)
        {
            var button = Make(name, parent, typeof(BoxCollider), typeof(AudioSource), typeof(ButtonInteractable));
            // The pressed position is 0.05 further along +z, away from the camera at z -10.
            button.transform.localPosition = new Vector3(x, 0f, -0.5f);
            button.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            var interactable = button.GetComponent<ButtonInteractable>();
            interactable.audioSource = button.GetComponent<AudioSource>();
            return Host.Set(interactable, new { cooldown = 0.3f, pressedPosition = new Vector3(x, 0f, -0.45f) });
        }
    }
}
