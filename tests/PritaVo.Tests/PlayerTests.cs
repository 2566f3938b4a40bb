/*
 * Covers the player side: the start menu fade and title pulse, turning the cube with input
 * actions, the input timeout and freezing, mouse hover and clicks reaching IInteractable objects,
 * button repeat and cooldown, tooltips and background tiles. Each test loads a rig and drives it
 * with Host input calls such as PressMouse, PressKey and Perform. It then advances time and checks
 * positions, alphas and event counts.
 */
using System.Collections.Generic;
using System.Linq;
using PritaVo.Components;
using PritaVo.Gameplay;
using PritaVo.Interfaces;
using TMPro;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void StartMenu()
        {
            CanvasGroup menu = null;
            TMP_Text title = null;
            Rig.Load(r =>
            {
                menu = r.Make("Menu", Vector3.zero, null, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
                r.Add<StartMenu>(new { startMenu = menu });
                title = r.Add<TMP_Text>();
                r.Add<TextPulsing>(new { text = title });
            });
            var alphas = new List<float>();
            // 300 frames are sampled so the title's pulse passes through both its lowest and its
            // highest alpha.
            for (var frame = 0; frame < 300; frame++)
            {
                Host.Frame();
                alphas.Add(title.color.a);
            }
            Assert.InRange(alphas.Min(), 0.0999f, 0.15f);
            Assert.InRange(alphas.Max(), 0.75f, 0.8001f);
            // The menu stays fully opaque until a key is pressed.
            Assert.Equal(1f, menu.alpha);

            Host.PressKey();
            Host.Run(0.5f);
            // Half a second after the key the menu is about half faded, and by 1.1 s it is
            // deactivated.
            Assert.InRange(menu.alpha, 0.45f, 0.55f);
            Assert.True(menu.gameObject.activeSelf);
            Host.Run(0.6f);
            Assert.False(menu.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(0, 0, -1, 0, 0, 0, 1, true)]
        [InlineData(1, 0, 1, 0, 0, 0, -1, true)]
        [InlineData(2, -1, 0, 0, 0, 1, 0, true)]
        [InlineData(3, 1, 0, 0, 0, 1, 0, true)]
        [InlineData(4, 0, 0, 1, -1, 0, 0, false)]
        [InlineData(5, 0, 0, 1, 1, 0, 0, false)]
        public void TurningTheCube(int action, int forwardX, int forwardY, int forwardZ, int upX, int upY, int upZ,
            bool changesView)
        {
            var rig = Rig.Load(_ => { });
            int views = 0, moves = 0;
            rig.Cube.OnChangeView += _ => views++;
            rig.Cube.OnMove += _ => moves++;

            // action indexes this array: 0 Up, 1 Down, 2 Right, 3 Left, 4 Clockwise, 5
            // CounterClockwise.
            Host.Perform(new[] { rig.Up, rig.Down, rig.Right, rig.Left, rig.Clockwise, rig.CounterClockwise }[action]);
            Host.Run(1f);
            // The cube is still mid-turn after 1 s, and the next 1.5 s lets the turn finish.
            Assert.True(rig.Cube.transform.rotation != Quaternion.identity);
            Host.Run(1.5f);

            Rig.Near(new Vector3(forwardX, forwardY, forwardZ), rig.Cube.transform.forward);
            Rig.Near(new Vector3(upX, upY, upZ), rig.Cube.transform.up);
            // Each turn raises one move, but only the first four also change the view; Clockwise
            // and CounterClockwise keep forward at (0, 0, 1) and turn only up.
            Assert.Equal((changesView ? 1 : 0, 1), (views, moves));
        }

        [Fact]
        public void CubeIgnoresTurnsWithinTheTimeoutAndAfterFreezingButRotateSetsItDirectly()
        {
            var rig = Rig.Load(_ => { });
            var moves = 0;
            rig.Cube.OnMove += _ => moves++;

            Host.Perform(rig.Left);
            Host.Run(0.1f);
            Host.Perform(rig.Left);
            // A second Left 0.1 s after the first is ignored.
            Assert.Equal(1, moves);
            Host.Run(0.2f);
            Host.Perform(rig.Left);
            // At 0.3 s another Left is accepted, so the timeout lies between 0.1 s and 0.3 s.
            Assert.Equal(2, moves);

            rig.Cube.FreezeInput();
            Host.Run(0.3f);
            Host.Perform(rig.Left);
            Host.Perform(rig.Clockwise);
            // After FreezeInput no turn registers.
            Assert.Equal(2, moves);

            rig.Cube.Rotate(Vector3Int.up, Vector3Int.back);
            Host.Run(2.5f);
            Rig.Near(Vector3.up, rig.Cube.transform.forward);
            // Rotate still turns a frozen cube, here bringing forward to up, and it raises no
            // move.
            Assert.Equal(2, moves);
        }

        [Fact]
        public void Clicking()
        {
            ButtonInteractable button = null;
            var rig = Rig.Load(r => button = r.Button(0f));
            var start = button.transform.localPosition;
            var interacted = new List<IInteractable>();
            rig.Mouse.OnInteract += interacted.Add;

            rig.Hover(button.transform.position);
            Assert.True(rig.Mouse.IsHit);
            // Hovering reports the button's BoxCollider as the hit.
            Assert.Same(button.GetComponent<BoxCollider>(), rig.Mouse.Hit.collider);
            Host.PressMouse();
            Host.Frame();
            // The press raises OnInteract once, with the button.
            Assert.Equal(new IInteractable[] { button }, interacted);

            // The release reaches the pressed button though the mouse has left it.
            rig.Hover(new Vector3(2f, 2f, 0f));
            Assert.False(rig.Mouse.IsHit);
            Host.ReleaseMouse();
            Host.Run(0.5f);
            Assert.Equal(start, button.transform.localPosition);
        }

        private class Recorder : MonoBehaviour, IInteractable
        {
            /// <summary>
            /// Holds each Interact call's buttonDown value, in order.
            /// </summary>
            public readonly List<bool> Calls = new();

            public void Interact(bool buttonDown) => Calls.Add(buttonDown);
        }

        [Fact]
        public void PressOnAColliderWithoutInteractableRaisesNullAndOnNothingRaisesNone()
        {
            Recorder recorder = null;
            var rig = Rig.Load(r =>
            {
                r.Make("Wall", new Vector3(0f, 0f, -0.5f), null, typeof(BoxCollider));
                recorder = r.Make("Target", new Vector3(1f, 0f, -0.5f), null, typeof(BoxCollider), typeof(Recorder))
                    .GetComponent<Recorder>();
            });
            var interacted = new List<IInteractable>();
            rig.Mouse.OnInteract += interacted.Add;

            rig.Click(Vector3.right);
            // A later click on nothing releases nothing again.
            rig.Click(new Vector3(3f, 0f, 0f));
            rig.Click(Vector3.zero);

            // OnInteract fires once per press on a collider: first the recorder, then null for the
            // wall, which has a collider but no IInteractable; the click on empty space adds
            // nothing.
            Assert.Equal(new IInteractable[] { recorder, null }, interacted);
            // The recorder sees both its press and its release, but the release raises no
            // OnInteract.
            Assert.Equal(new[] { true, false }, recorder.Calls);
        }

        [Fact]
        public void Buttons()
        {
            ButtonInteractable button = null;
            var rig = Rig.Load(r => button = r.Button(0f));
            var start = button.transform.localPosition;
            var presses = 0;
            button.OnPressed += () => presses++;

            rig.Hover(button.transform.position);
            Host.PressMouse();
            Host.Frame();
            // The press counts once and plays the sound at once.
            Assert.Equal((1, 1), (presses, button.audioSource.PlayCount));
            Host.Run(0.5f);
            Assert.Equal(new Vector3(0f, 0f, -0.45f), button.transform.localPosition);
            // Held for half a second, the button is pushed in to z = -0.45 and has counted three
            // presses.
            Assert.Equal(3, presses);

            Host.ReleaseMouse();
            Host.Run(0.5f);
            Assert.Equal(start, button.transform.localPosition);
            // Releasing adds no press and returns the button to its start position.
            Assert.Equal(3, presses);
        }

        [Fact]
        public void ButtonIgnoresPressesWithinItsCooldown()
        {
            ButtonInteractable button = null;
            var rig = Rig.Load(r => button = r.Button(0f, 1f));
            var presses = 0;
            button.OnPressed += () => presses++;

            rig.Click(button.transform.position);
            // Two clicks at the same moment count once, and a click 1 s later counts again.
            rig.Click(button.transform.position);
            Assert.Equal(1, presses);
            Host.Run(1f);
            rig.Click(button.transform.position);
            Assert.Equal(2, presses);
        }

        [Fact]
        public void Tooltips()
        {
            GameObject panel = null;
            TMP_Text label = null;
            Vector3 hinted = new(0.5f, 0f, -0.5f), plain = new(-0.5f, 0f, -0.5f);
            var rig = Rig.Load(r =>
            {
                var canvas = new GameObject("Canvas", typeof(RectTransform));
                panel = new GameObject("Tooltip", typeof(RectTransform), typeof(TooltipUI));
                panel.transform.SetParent(canvas.transform, false);
                label = r.Add<TMP_Text>(null, panel.transform);
                var tooltip = Host.Set(panel.GetComponent<TooltipUI>(), new { text = label });
                r.Add<HintTooltipEngine>(new { tipText = tooltip });
                Host.Set(r.Make("Hinted", hinted, null, typeof(BoxCollider), typeof(Tooltip)).GetComponent<Tooltip>(),
                    new { text = "Turn the cube" });
                r.Make("Plain", plain, null, typeof(BoxCollider));
            });

            rig.Hover(hinted);
            Host.Frame();
            Assert.True(panel.activeSelf);
            Assert.Equal("Turn the cube", label.text);
            // The panel sits at the hinted point's screen position as seen by the rig's camera.
            Assert.Equal((Vector2)rig.Camera.WorldToScreenPoint(hinted), panel.GetComponent<RectTransform>().anchoredPosition);

            rig.Hover(plain);
            // Hovering a collider that has no Tooltip hides the panel without a frame passing.
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void Background()
        {
            var rig = new Rig();
            var tile = new GameObject("Tile");
            BackgroundTiles background = null;
            rig.Build(r => background = r.Add<BackgroundTiles>(new { tilePrefab = tile, amount = 4 }));
            var tiles = Enumerable.Range(0, background.transform.childCount)
                .Select(i => background.transform.GetChild(i)).ToArray();
            var heights = tiles.Select(t => t.position.y).ToArray();

            Assert.Equal(8, tiles.Length);
            // An amount of 4 yields 8 tiles: four columns 20 apart and centred on 0, in two rows
            // at z 0 and 20.
            Assert.Equal(new[] { -30f, -10f, 10f, 30f }, tiles.Select(t => t.position.x).Distinct().OrderBy(x => x));
            Assert.Equal(new[] { 0f, 20f }, tiles.Select(t => t.position.z).Distinct().OrderBy(z => z));
            Host.Run(1f);
            // After 1 s at least one tile has moved vertically, and all tiles stay within ±15.
            Assert.Contains(tiles, t => t.position.y != heights[System.Array.IndexOf(tiles, t)]);
            Assert.All(tiles, t => Assert.InRange(t.position.y, -15f, 15f));
            // The object passed as tilePrefab is not moved itself.
            Assert.Equal(Vector3.zero, tile.transform.position);
        }
    }
}
