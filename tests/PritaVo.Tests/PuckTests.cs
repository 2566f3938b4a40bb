/*
 * Tests placing pucks on the cube's front face: two piles of two pucks, with kinds 0 and 1, a 2 by
 * 2 table of slots under one transform, and signals that read the table and single slots. Build
 * fills the fields, and each test uses Place or direct clicks and hovers through Rig to move pucks
 * between piles and slots. The assertions check the hand's held puck, which slot or pile owns each
 * puck, where it rests and what each signal reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PritaVo.Components;
using PritaVo.Components.Pucks;
using PritaVo.Gameplay;
using PritaVo.Logic.Binary;
using PritaVo.Logic.Decimal;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class PuckTests
    {
        /// <summary>
        /// A face point away from every pile and slot: the piles sit at x -1.5 and the slots
        /// between x 0 and 0.5.
        /// </summary>
        private static readonly Vector3 Face = new(1.5f, 1.5f, -0.5f);

        /// <summary>
        /// The ecosystem's PuckInHand is the puck the mouse currently holds, hence the field's
        /// name.
        /// </summary>
        private PuckEcosystem _hand;
        private PuckPile[] _piles;
        private SinglePuckSlot[] _slots;
        private CountTablePlacedPucksSignal _count;
        private HasPuckTableEqualColumnsAndRowsSignal _equal;
        private IsSlotsOccupiedWithSignal _pattern;
        private IsSlotEmptySignal _empty;
        private IsSlotOccupiedWithSignal _occupied;

        /// <summary>
        /// Two piles of two pucks (kinds 0 and 1) and a 2x2 table of slots, read row by row.
        /// </summary>
        private Rig Build()
        {
            return Rig.Load(r =>
            {
                r.Make("Face", Vector3.zero, null, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
                _hand = r.Add<PuckEcosystem>();
                // Pile kind 0 sits at y -0.5 and kind 1 at y 0.5, each with its own puck prefab
                // carrying that kind.
                _piles = new[] { 0, 1 }.Select(kind => Box<PuckPile>(r, new Vector3(-1.5f, kind - 0.5f, -0.5f), null, new
                {
                    ecosystem = _hand,
                    puckCount = 2,
                    puckPrefab = Host.Set(new GameObject("Puck", typeof(Puck)).GetComponent<Puck>(), new { kind })
                })).ToArray();
                var table = r.Make("Table", Vector3.zero, null, typeof(PuckTable), typeof(CubeTableResetOnRotation));
                // Slot i goes to column i % 2 and row i / 2, each row 0.5 lower; for i = 3 that is
                // (0.5, -0.5). All four are parented to the table.
                _slots = Enumerable.Range(0, 4).Select(i => Box<SinglePuckSlot>(r, new Vector3(i % 2 * 0.5f, i / 2 * -0.5f, -0.5f),
                    table.transform, new { ecosystem = _hand })).ToArray();
                var t = Host.Set(table.GetComponent<PuckTable>(), new { ecosystem = _hand, slots = _slots, size = new Vector2Int(2, 2) });
                Host.Set(table.GetComponent<CubeTableResetOnRotation>(), new { table = t });
                _count = r.Add<CountTablePlacedPucksSignal>(new { table = t });
                _equal = r.Add<HasPuckTableEqualColumnsAndRowsSignal>(new { table = t, kindA = 0, kindB = 1 });
                // Slot 0 must hold kind 0 and slot 1 kind -1; the "0..." case reads true with slot
                // 1 empty, and "0110" reads false with a kind-1 puck there.
                _pattern = r.Add<IsSlotsOccupiedWithSignal>(new
                {
                    ecosystem = _hand,
                    slots = new[] { new { slot = _slots[0], kind = 0 }, new { slot = _slots[1], kind = -1 } }
                });
                _empty = r.Add<IsSlotEmptySignal>(new { ecosystem = _hand, slot = _slots[1] });
                // The empty check watches slot 1, the occupied check watches slot 2 for kind 1.
                _occupied = r.Add<IsSlotOccupiedWithSignal>(new { ecosystem = _hand, slot = _slots[2], puckKind = 1 });
            });
        }

        private static T Box<T>(Rig r, Vector3 at, Transform parent, object fields) where T : Component
        {
            var go = r.Make(typeof(T).Name, at, parent, typeof(BoxCollider), typeof(T));
            go.GetComponent<BoxCollider>().size = Vector3.one * 0.2f;
            // The anonymous object's members are set on the new component by Host.Set.
            return Host.Set(go.GetComponent<T>(), fields);
        }

        /// <summary>
        /// No time is run after the drop, so any assertion made straight after Place relies on the
        /// slot owning the puck as soon as the click lands.
        /// </summary>
        private void Place(Rig rig, int kind, int slot)
        {
            rig.Click(_piles[kind].transform.position);
            rig.Hover(_slots[slot].transform.position);
            rig.Click(_slots[slot].transform.position);
        }

        [Fact]
        public void Pucks()
        {
            var rig = Build();
            var puck = _piles[0].TopPuck;
            var slot = _slots[0];
            rig.Click(_piles[0].transform.position);
            rig.Hover(slot.transform.position);
            Host.Run(1f);
            Assert.Same(puck, _hand.PuckInHand);
            // While held over a slot, the puck floats one world unit above it.
            Rig.Near(slot.transform.position + Vector3.up, puck.transform.position);

            rig.Click(slot.transform.position);
            Host.Run(1f);
            Assert.Same(puck, slot.TopPuck);
            Assert.Null(_hand.PuckInHand);
            Rig.Near(slot.transform.position, puck.transform.position);
            Assert.Equal(1, _count.Value);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PuckTakenFromSlotGoesBackToItsPileOnTurnOrClickElsewhere(bool turn)
        {
            var rig = Build();
            var puck = _piles[0].TopPuck;
            Place(rig, 0, 0);
            // Clicking the filled slot lifts its puck back into the hand.
            rig.Click(_slots[0].transform.position);
            rig.Hover(_slots[1].transform.position);
            if (turn)
            {
                Host.Perform(rig.Left);
            }
            else
            {
                rig.Click(Face);
            }
            Host.Run(1f);

            Assert.Null(_hand.PuckInHand);
            Assert.Same(puck, _piles[0].TopPuck);
            Assert.Same(_piles[0].transform, puck.transform.parent);
            // The puck is again the pile's top one, at local height 0.1 in its pile.
            Rig.Near(new Vector3(0f, 0.1f, 0f), puck.transform.localPosition);
            Assert.All(_slots, s => Assert.False(s.IsFull));
            Assert.Equal(0, _count.Value);
        }

        [Fact]
        public void FullSlotAndOtherKindsPileRefuseThePuck()
        {
            var rig = Build();
            // Pile 1 is turned about x, so its local up no longer matches the cube's.
            _piles[1].transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            Place(rig, 0, 0);
            var placed = _slots[0].TopPuck;
            var other = _piles[0].TopPuck;
            var held = _piles[1].TopPuck;
            rig.Click(_piles[1].transform.position);
            // Slot 0 is full and pile 0 holds the other kind, so the held kind-1 puck is refused
            // by both.
            foreach (var target in new PuckSlot[] { _slots[0], _piles[0] })
            {
                rig.Hover(target.transform.position);
                rig.Click(target.transform.position);
            }

            Assert.Same(held, _hand.PuckInHand);
            Assert.Same(placed, _slots[0].TopPuck);
            Assert.Same(other, _piles[0].TopPuck);
            Assert.Same(_piles[1].transform, held.transform.parent);
            // It hovers one unit above where its turned pile's next puck would sit.
            Host.Run(1f);
            Rig.Near(new Vector3(0f, 1.1f, 0f), held.transform.localPosition);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TableFaceDownReturnsAllPucks(bool roll)
        {
            var rig = Build();
            var pucks = _piles.Select(p => p.TopPuck).ToArray();
            Place(rig, 0, 0);
            Place(rig, 1, 3);
            // Two turns in the same direction bring the table's face away from the camera, either
            // rolling clockwise or tipping up.
            var turn = roll ? rig.Clockwise : rig.Up;
            Host.Perform(turn);
            Host.Run(0.5f);
            // After a single turn both pucks are still in their slots.
            Assert.Equal(2, _slots.Count(s => s.IsFull));

            Host.Perform(turn);
            Host.Run(1f);
            Assert.All(_slots, s => Assert.False(s.IsFull));
            // Each pile's top puck is the same one it had before placing.
            Assert.Equal(pucks, _piles.Select(p => p.TopPuck));
            Assert.Equal(0, _count.Value);
        }

        /// <summary>
        /// Each layout character is one slot, row by row; '.' is empty and a digit is the kind
        /// placed. "0110" puts one puck of each kind in every row and column and the equal check
        /// reads true, while "0101" gives column 0 two kind-0 pucks and the check reads false.
        /// </summary>
        [Theory]
        [InlineData("....", true, false, 0, true, false)]
        [InlineData("0...", false, true, 1, true, false)]
        [InlineData("0110", true, false, 4, false, true)]
        [InlineData("0101", false, false, 4, false, false)]
        public void PuckSignalsFollowTheTable(string layout, bool equal, bool pattern, int count, bool empty, bool occupied)
        {
            var rig = Build();
            for (var i = 0; i < layout.Length; i++)
            {
                // The digit's value is both the puck kind and the index of the pile it is taken
                // from.
                if (layout[i] != '.') Place(rig, layout[i] - '0', i);
            }
            // Comparing one tuple reports all five signal values together when any of them
            // differs.
            Assert.Equal((equal, pattern, count, empty, occupied), (_equal.Value, _pattern.Value, _count.Value, _empty.Value, _occupied.Value));
        }

        [Fact]
        public void TableRestrictedSlotsMarksExactlyOne()
        {
            // Both locals are only assigned inside the build callback, which runs before the loop.
            Clock clock = null;
            ConstantBinarySignal[] marks = null;
            Rig.Load(r =>
            {
                clock = r.Clock();
                marks = Enumerable.Range(0, 4).Select(_ => r.Add<ConstantBinarySignal>()).ToArray();
                r.Add<TableRestrictedSlots>(new { restrictedSlots = marks, clocks = new[] { clock } });
            });
            var picks = new List<int>();
            // Twenty-five readings, hours 0 to 24; each stores the index of the single true mark,
            // or -1 when none or several are true.
            for (var hour = 0; hour <= 24; hour++)
            {
                picks.Add(marks.Count(m => m.Value) == 1 ? Array.FindIndex(marks, m => m.Value) : -1);
                clock.CycleHours(1);
            }
            Assert.DoesNotContain(-1, picks);
            // After a full 24 hours the same slot is marked as at the start.
            Assert.Equal(picks[0], picks[24]);
        }
    }
}
