/*
 * Checks how a power cable's plug is picked up, carried over the cube's front face, slid into a
 * socket and sent back home, with clicks and hovers driven through Rig. Build fills the fields
 * with a socket, a segment pool and two cables, each fed by a constant true signal, and every test
 * calls it first because the fields are only set inside its callback. Plug is the shared click,
 * hover, click and wait sequence that puts one cable into the socket.
 */
using System;
using System.Linq;
using PritaVo.Components.Power;
using PritaVo.Logic.Binary;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class PowerCableTests
    {
        /// <summary>
        /// A point on the backing box's front surface that lies clear of the socket box, which
        /// spans x -0.3 to 0.3 and y 0.7 to 1.3.
        /// </summary>
        private static readonly Vector3 Face = new(0.5f, 0f, -0.5f);
        // On the socket's box but beside a plug sitting in it.
        private static readonly Vector3 Edge = new(0.2f, 1f, -0.5f);

        /// <summary>
        /// All four fields are reassigned by each Build, so a test reads only the objects of its
        /// own rig.
        /// </summary>
        private PowerCable _a, _b;
        private ConstantBinarySignal _sourceA;
        private PowerSocket _socket;
        private CableSegmentPool _pool;

        private Rig Build()
        {
            return Rig.Load(r =>
            {
                // The backing box is 4 by 4 by 1 at the cube's centre, so its front surface is at
                // z -0.5, where the socket, cables and test points sit, and the mouse's ray always
                // has something to hit there.
                Box(r, "Face", Vector3.zero, new Vector3(4f, 4f, 1f));
                // The test that returns segments to the pool expects exactly minPoolSize, 2, of
                // the pool's children to remain.
                _pool = r.Add<CableSegmentPool>(new { initialPoolSize = 4, minPoolSize = 2, prefab = new GameObject("Segment") });
                var socket = Box(r, "Socket", new Vector3(0f, 1f, -0.5f), new Vector3(0.6f, 0.6f, 0.2f), typeof(PowerSocket));
                _socket = Host.Set(socket.GetComponent<PowerSocket>(),
                    new { socketPosition = new Vector3(0f, 0f, -0.2f), socketHoverPosition = new Vector3(0f, 0f, -0.5f) });
                // Kept apart from the second source so a test can switch cable A's signal and
                // watch the socket follow it.
                _sourceA = r.Add<ConstantBinarySignal>(new { value = true });
                // The two cables sit at x -1 and x 1, one unit below the face's centre.
                _a = Cable(r, -1f, _sourceA);
                _b = Cable(r, 1f, r.Add<ConstantBinarySignal>(new { value = true }));
            });
        }

        private static GameObject Box(Rig r, string name, Vector3 at, Vector3 size, params Type[] types)
        {
            // BoxCollider is put first so that every box gets a collider for the caller to size,
            // whatever other types are passed.
            var go = r.Make(name, at, null, types.Prepend(typeof(BoxCollider)).ToArray());
            go.GetComponent<BoxCollider>().size = size;
            return go;
        }

        private static PowerCable Cable(Rig r, float x, ConstantBinarySignal source)
        {
            var go = Box(r, "Cable", new Vector3(x, -1f, -0.5f), Vector3.one * 0.2f, typeof(AudioSource), typeof(PowerCable));
            var sound = go.GetComponent<AudioSource>();
            // One AudioSource serves both sound fields.
            return Host.Set(go.GetComponent<PowerCable>(), new { source, cordPull = sound, cordPlugIn = sound });
        }

        private static void Plug(Rig rig, PowerCable cable)
        {
            rig.Click(cable.transform.position);
            rig.Hover(Edge);
            rig.Click(Edge);
            // 1.5 seconds is the wait this file allows for the plug to finish sliding in.
            Host.Run(1.5f);
        }

        private static Transform[] Children(Transform t)
        {
            // Only direct children are listed, which is where the cable's segments and the pool's
            // spare segments hang.
            return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
        }

        [Fact]
        public void PowerCables()
        {
            var rig = Build();
            var home = _a.transform.position;
            rig.Click(home);
            // Once picked up by the click, the plug follows the hovered point and is at Face after
            // a second.
            rig.Hover(Face);
            Host.Run(1f);
            Rig.Near(Face, _a.transform.position);
            // Off every collider, the plug keeps its place.
            rig.Hover(new Vector3(5f, 5f, -0.5f));
            Host.Run(1f);
            Rig.Near(Face, _a.transform.position);

            rig.Hover(Edge);
            rig.Click(Edge);
            Host.Run(1.5f);
            Assert.True(_socket.Value);
            Rig.Near(_socket.SocketPosition, _a.transform.position);
            // The socket's Value is read again after the source changes, so it follows the plugged
            // cable's signal and is not a copy taken when plugging.
            _sourceA.SetValue(false);
            Assert.False(_socket.Value);

            // The cable is drawn by active pooled segments.
            var segments = Children(_a.transform);
            Assert.NotEmpty(segments);
            Assert.All(segments, s => Assert.True(s.gameObject.activeSelf));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PlugOverSocketGoesHomeOnTurnOrClickElsewhere(bool turn)
        {
            var rig = Build();
            // Read as a local position, because the cable's home is checked in the cube's space
            // after the cube has turned.
            var home = _a.transform.localPosition;
            // The pool's children before any segment is drawn, so the kept ones can be matched
            // against this first set.
            var pooled = Children(_pool.transform);
            rig.Click(_a.transform.position);
            rig.Hover(Edge);
            if (turn)
            {
                // Triggers the cube's up turn while the plug is held over the socket.
                Host.Perform(rig.Up);
            }
            else
            {
                rig.Hover(Face);
                rig.Click(Face);
            }
            // 2.5 seconds covers the turn or the click and the plug's trip back home.
            Host.Run(2.5f);

            Assert.False(_socket.IsConnected);
            Rig.Near(home, _a.transform.localPosition);
            Assert.Empty(Children(_a.transform));
            // The many segments drawn on the way are back in the pool: only minPoolSize of the first ones are kept.
            var kept = Children(_pool.transform);
            Assert.Equal(2, kept.Length);
            Assert.All(kept, s => Assert.True(pooled.Contains(s) && !s.gameObject.activeSelf));
        }

        [Fact]
        public void SocketHoldsOneCableUntilItIsPickedUp()
        {
            var rig = Build();
            Plug(rig, _a);
            var home = _b.transform.localPosition;
            Plug(rig, _b);
            // The socket still holds cable A's source, and cable B is back at its home.
            Assert.Same(_sourceA, _socket.Connector);
            Rig.Near(home, _b.transform.localPosition);

            // Clicking the plugged cable takes it out at once, with no wait, and the socket drops
            // to false.
            rig.Click(_a.transform.position);
            Assert.False(_socket.IsConnected);
            Assert.False(_socket.Value);

            // Picked up again while it still slides into the socket, it follows the mouse.
            rig.Hover(Edge);
            rig.Click(Edge);
            // This second click lands before any time has run, so the plug is taken while it still
            // slides toward the socket.
            rig.Click(_a.transform.position);
            rig.Hover(Face);
            Host.Run(1f);
            Rig.Near(Face, _a.transform.position);
        }
    }
}
