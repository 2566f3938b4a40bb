/*
 * Exercises whole-game flows: booting through build-index scenes, clearing levels that reveal a
 * hidden part, consuming unlock rows, and the finishing sequence. Each test builds its objects in
 * a setup lambda, passing settings as anonymous objects. It then advances simulated time with
 * Host.Frame, Host.Run or Host.Perform and checks scenes, components and counters. Timing asserts
 * bracket a delay from both sides, so they fail if it moves past either bound.
 */
using PritaVo.Common;
using PritaVo.Components;
using PritaVo.Gameplay;
using PritaVo.Logic.Binary;
using PritaVo.Player;
using Sapo.DI.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace PritaVo.Tests
{
    public class GameFlowTests
    {
        [Fact]
        public void Boot()
        {
            // The scenes added below are read back as build indices 0, 1 and 2, so their Add order
            // matters.
            Host.Reset();
            // Set to -1 so the later check for 60 shows that booting changed it.
            Application.targetFrameRate = -1;
            Host.BuildSettings.Add(() =>
            {
                new GameObject("Injector", typeof(SceneInjector));
                Host.Set(new GameObject("Boot", typeof(GameInit)).GetComponent<GameInit>(),
                    new { environmentSceneIndex = 1, gameSceneIndex = 2 });
            });
            Host.BuildSettings.Add(() => new GameObject("Environment"));
            Host.BuildSettings.Add(() => new GameObject("Game"));

            SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
            Host.Frame();
            Assert.Equal(60, Application.targetFrameRate);
            Assert.True(SceneManager.GetSceneByBuildIndex(1).isLoaded);
            // The game scene is absent at 4.9 s and present by 5.1 s, so its delay lies between
            // the two.
            Host.Run(4.9f);
            Assert.False(SceneManager.GetSceneByBuildIndex(2).isLoaded);
            Host.Run(0.2f);
            Assert.True(SceneManager.GetSceneByBuildIndex(2).isLoaded);
            // The boot and environment scenes stay loaded beside the game scene.
            Assert.True(SceneManager.GetSceneByBuildIndex(0).isLoaded && SceneManager.GetSceneByBuildIndex(1).isLoaded);
        }

        [Fact]
        public void Levels()
        {
            ConstantBinarySignal first = null, second = null, unlocked = null;
            AndSignal firstComplete = null;
            HiddenComponent hidden = null;
            GameObject revealed = null;
            var rig = new Rig().Build(r =>
            {
                first = r.Add<ConstantBinarySignal>();
                second = r.Add<ConstantBinarySignal>();
                unlocked = r.Add<ConstantBinarySignal>();
                revealed = r.Make("Revealed", Vector3.zero);
                // Revealed starts inactive, and its becoming active is how the test sees the
                // reveal.
                revealed.SetActive(false);
                var part = r.Make("Hidden", Vector3.zero, null, typeof(HiddenComponent), typeof(EnableGameObject));
                Host.Set(part.GetComponent<EnableGameObject>(), new { target = revealed });
                hidden = Host.Set(part.GetComponent<HiddenComponent>(),
                    new { axis = Vector3Int.right, toEnable = part.GetComponent<EnableGameObject>() });
                firstComplete = r.Add<AndSignal>(new { signals = new[] { first } });
                // Level 1's one condition lists the unlocked signal and the hidden part, and the
                // single unlock row below is true for level 1.
                var level1 = r.Add<Level>(new
                {
                    levelCompleteSignal = firstComplete,
                    conditions = new[] { new { signalsToEnable = new[] { unlocked }, components = new[] { hidden } } }
                });
                var level2 = r.Add<Level>(new { levelCompleteSignal = r.Add<AndSignal>(new { signals = new[] { second } }) });
                r.Cube.gameObject.AddComponent<GameFinish>();
                r.Cube.gameObject.AddComponent<Animator>();
                Host.Set(r.Cube.gameObject.AddComponent<Gameplay.PritaVo>(),
                    new { level1, level2, unlockBehaviour = new[] { new { level1UnlockCondition = true } } });
            }, () => new GameObject("Environment", typeof(EnvironmentTransform)));
            Rig.Near(hidden.transform.forward, Vector3.back);

            // One fulfilled level is not enough.
            first.SetValue(true);
            Host.Frame();
            Assert.False(revealed.activeSelf);

            second.SetValue(true);
            Host.Frame();
            Assert.True(revealed.activeSelf);
            // The test expects firstComplete to be false here even though first is still true;
            // only after unlocked is set does the game finish.
            Assert.False(firstComplete.Value);
            Assert.Equal(1, rig.Audio.metalClick.PlayCount);
            Host.Run(0.5f);
            // Half a second later the part has turned from facing back to facing forward.
            Rig.Near(hidden.transform.forward, Vector3.forward);

            unlocked.SetValue(true);
            Host.Frame();
            // Two frames run before the check, and by then the PritaVo component must be gone from
            // the cube.
            Host.Frame();
            Assert.Null(rig.Cube.GetComponent<Gameplay.PritaVo>());
        }

        [Fact]
        public void UnlockRowThatUnlocksNothingIsConsumedAndUnlocksPastTheLastConditionAreIgnored()
        {
            ConstantBinarySignal later = null;
            AndSignal complete = null;
            Level level = null;
            Rig.Load(r =>
            {
                later = r.Add<ConstantBinarySignal>();
                complete = r.Add<AndSignal>(new { signals = new[] { r.Add<ConstantBinarySignal>(new { value = true }) } });
                level = r.Add<Level>(new
                {
                    levelCompleteSignal = complete,
                    conditions = new[] { new { signalsToEnable = new[] { later } } }
                });
                Host.Set(r.Cube.gameObject.AddComponent<Gameplay.PritaVo>(), new
                {
                    level1 = level,
                    unlockBehaviour = new[] { new { level1UnlockCondition = false }, new { level1UnlockCondition = true } }
                });
            });
            Assert.True(complete.Value);

            Host.Frame();
            // Complete was true from its constant input alone; after one frame it is false, as the
            // false row is consumed without effect and the true row unlocks the only condition,
            // whose signal later is still false.
            Assert.False(complete.Value);

            // This unlock finds no condition left, and complete then follows later alone.
            level.UnlockNewCondition();
            later.SetValue(true);
            Assert.True(complete.Value);
        }

        [Fact]
        public void GameFinish()
        {
            Transform environment = null;
            GameFinish finish = null;
            Animator animator = null;
            var rig = new Rig().Build(r =>
            {
                finish = Host.Set(r.Cube.gameObject.AddComponent<GameFinish>(), new { cubeSceneIndex = 0 });
                animator = r.Cube.gameObject.AddComponent<Animator>();
                r.Cube.gameObject.AddComponent<Gameplay.PritaVo>();
            }, () => environment = new GameObject("Environment", typeof(EnvironmentTransform)).transform);
            Host.BuildSettings.Add(() => new GameObject("Cube scene"));
            var root = rig.Cube.transform.parent;
            var moves = 0;
            rig.Cube.OnMove += _ => moves++;

            finish.FinishGame();
            Host.Perform(rig.Up);
            // Right after FinishGame an Up turn does not move the cube, and both root and
            // environment are already at double scale.
            Assert.Equal(0, moves);
            Assert.Equal((Vector3.one * 2f, Vector3.one * 2f), (root.localScale, environment.localScale));

            Host.Run(1.2f);
            // At 1.2 s scene 0 is loaded, the cube object has no CubeController and the animator
            // has received exactly one Finish trigger, while the rig's scene remains loaded.
            Assert.True(SceneManager.GetSceneByBuildIndex(0).isLoaded);
            Assert.Null(finish.GetComponent<CubeController>());
            Assert.Equal(new[] { Animator.StringToHash("Finish") }, animator.Triggers);
            Assert.True(rig.Scene.isLoaded);

            Host.Run(4.2f);
            // By 5.4 s in total the environment is back to unit scale and the rig's scene is
            // unloaded.
            Assert.Equal(Vector3.one, environment.localScale);
            Assert.False(rig.Scene.isLoaded);
        }
    }
}
