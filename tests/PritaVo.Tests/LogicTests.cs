/*
 * Checks the signal logic: bulbs following a binary signal, boolean gates, AND inputs added at run
 * time, enabled state, binary-to-integer conversions, offset modifier chains and curve sampling.
 * Signals are wired in Rig.Load and driven with SetValue. Most asserts read Value right after
 * SetValue with no frame in between, so changes are expected to propagate at once.
 */
using PritaVo.Common;
using PritaVo.Components;
using PritaVo.Logic;
using PritaVo.Logic.Binary;
using PritaVo.Logic.Decimal;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class LogicTests
    {
        [Fact]
        public void Bulbs()
        {
            ConstantBinarySignal power = null;
            var bulbs = new MeshRenderer[2];
            var animators = new BulbAnimator[2];
            var glow = new Material("glow");
            Rig.Load(r =>
            {
                power = r.Add<ConstantBinarySignal>(new { value = true });
                for (var i = 0; i < 2; i++)
                {
                    var bulb = r.Make("Bulb", Vector3.zero, null, typeof(MeshRenderer), typeof(AudioSource), typeof(Bulb));
                    bulbs[i] = bulb.GetComponent<MeshRenderer>();
                    animators[i] = Host.Set(bulb.GetComponent<BulbAnimator>(), new
                    {
                        onMaterial = Rig.On, offMaterial = Rig.Off, onAudio = bulb.GetComponent<AudioSource>(), bulb = bulbs[i]
                    });
                    // Bulb 1 inverts the signal, so with power true bulb 0 shows the on material
                    // and bulb 1 the off one.
                    Host.Set(bulb.GetComponent<Bulb>(), new { signal = power, invert = i == 1 });
                }
                r.Add<BulbMaterialBlinker>(new { materials = new[] { glow } });
            });
            Assert.Equal((Rig.On, Rig.Off), (bulbs[0].material, bulbs[1].material));

            power.SetValue(false);
            animators[0].Enable(false);
            Assert.Equal((Rig.Off, Rig.On), (bulbs[0].material, bulbs[1].material));
            // By now bulb 0's on-audio has been played twice.
            Assert.Equal(2, animators[0].onAudio.PlayCount);

            Host.Run(1f);
            var emission = glow.GetColor(Shader.PropertyToID("_EmissionColor"));
            // The red emission channel is expected to follow sin(0.5 · Time.time); at a time of 1
            // that is about 0.479.
            Assert.Equal(Mathf.Sin(Time.time * 0.5f), emission.r, 3);
        }

        [Fact]
        public void BooleanLogic()
        {
            ConstantBinarySignal a = null, b = null;
            AndSignal and = null;
            OrSignal or = null;
            NotSignal not = null;
            ImplicationSignal implication = null;
            GreaterThanSignal both = null;
            LessThanSignal none = null;
            Rig.Load(r =>
            {
                a = r.Add<ConstantBinarySignal>();
                b = r.Add<ConstantBinarySignal>();
                and = r.Add<AndSignal>(new { signals = new[] { a, b } });
                or = r.Add<OrSignal>(new { signals = new[] { a, b } });
                not = r.Add<NotSignal>(new { signal = a });
                implication = r.Add<ImplicationSignal>(new { condition = a, result = b });
                // count holds the number of true inputs, from 0 to 2, so both is true only at 2
                // and none is true only at 0.
                var count = r.Add<CountBinaryToIntegerSignal>(new { signals = new[] { a, b } });
                both = r.Add<GreaterThanSignal>(new { signal = count, threshold = 1 });
                none = r.Add<LessThanSignal>(new { signal = count, threshold = 1 });
            });
            var changes = 0;
            or.OnChanged += () => changes++;

            // With both inputs false, the implication is true because its condition is false, and
            // none is true.
            Assert.Equal((false, false, true, true, false, true),
                (and.Value, or.Value, not.Value, implication.Value, both.Value, none.Value));
            // With a true and b false, the implication becomes false.
            a.SetValue(true);
            Assert.Equal((false, true, false, false, false, false),
                (and.Value, or.Value, not.Value, implication.Value, both.Value, none.Value));
            b.SetValue(true);
            Assert.Equal((true, true, false, true, true, false),
                (and.Value, or.Value, not.Value, implication.Value, both.Value, none.Value));
            // OR changed only once, when a turned true; b turning true left it true and raised
            // nothing.
            Assert.Equal(1, changes);
        }

        [Fact]
        public void AndSignalTakesInputsAtRunTimeAndDisabledSignalsReadTheirDisabledValue()
        {
            ConstantBinarySignal a = null, late = null, whileDisabled = null;
            AndSignal and = null, empty = null;
            OrSignal none = null;
            Rig.Load(r =>
            {
                a = r.Add<ConstantBinarySignal>(new { value = true });
                late = r.Add<ConstantBinarySignal>();
                whileDisabled = r.Add<ConstantBinarySignal>();
                and = r.Add<AndSignal>(new { signals = new[] { a } });
                empty = r.Add<AndSignal>();
                none = r.Add<OrSignal>();
            });
            // An AND with no inputs reads true, and an OR with no inputs reads false.
            Assert.Equal((true, true, false), (and.Value, empty.Value, none.Value));

            // An input added at run time counts at once, and its false value pulls the AND down.
            and.AddSignal(late);
            Assert.False(and.Value);
            late.SetValue(true);
            Assert.True(and.Value);

            // While disabled, the AND reads false even though all of its inputs are true.
            and.enabled = false;
            Assert.False(and.Value);
            // An input added while the AND is disabled is counted after it is re-enabled.
            and.AddSignal(whileDisabled);
            and.enabled = true;
            Assert.False(and.Value);
            whileDisabled.SetValue(true);
            Assert.True(and.Value);

            // Disabling input a makes it read false although its value is true; the off-on toggle
            // of whileDisabled gives the AND a change to react to, and the result stays false.
            a.enabled = false;
            whileDisabled.SetValue(false);
            whileDisabled.SetValue(true);
            Assert.False(and.Value);
        }

        [Fact]
        public void IntegerSignals()
        {
            ConstantBinarySignal middle = null;
            BinaryToIntegerSignal bits = null;
            CountBinaryToIntegerSignal count = null;
            RemapIntegerSignal remap = null;
            Rig.Load(r =>
            {
                var low = r.Add<ConstantBinarySignal>(new { value = true });
                middle = r.Add<ConstantBinarySignal>();
                var high = r.Add<ConstantBinarySignal>(new { value = true });
                bits = r.Add<BinaryToIntegerSignal>(new { signals = new[] { low, middle, high } });
                count = r.Add<CountBinaryToIntegerSignal>(new { signals = new[] { low, middle, high } });
                remap = r.Add<RemapIntegerSignal>(new { signal = bits, map = new[] { new { from = 5, to = 9 } } });
            });
            // low is bit 0, middle bit 1 and high bit 2, so bits is 1 + 4 = 5, two inputs are
            // true, and 5 remaps to 9.
            Assert.Equal((5, 2, 9), (bits.Value, count.Value, remap.Value));

            middle.SetValue(true);
            // With middle set, bits is 1 + 2 + 4 = 7 and count is 3; 7 has no entry in the map, so
            // remap reads 0.
            Assert.Equal((7, 3, 0), (bits.Value, count.Value, remap.Value));
        }

        [Fact]
        public void ValueModifiers()
        {
            ConstantBinarySignal first = null, second = null;
            Rig.Load(r =>
            {
                first = r.Add<ConstantBinarySignal>(new { value = true });
                second = r.Add<ConstantBinarySignal>();
            });
            var chain = new ValueCombinedModifier<int>(
                Host.Set(new OffsetModifierInt(), new { signal = first, offset = 3 }),
                Host.Set(new OffsetModifierInt(), new { signal = second, offset = 10 }));
            var changes = 0;
            chain.OnChanged += () => changes++;
            // Before Enable the chain leaves the value unchanged.
            Assert.Equal(1, chain.Modify(1));

            // A second Enable adds nothing: only first's offset of 3 applies, giving 4.
            chain.Enable();
            chain.Enable();
            Assert.Equal(4, chain.Modify(1));
            second.SetValue(true);
            // second adds 10 for a total of 14, and its change raised one OnChanged.
            Assert.Equal((14, 1), (chain.Modify(1), changes));

            chain.Disable();
            second.SetValue(false);
            // After Disable the value is back to 1, and the change of second raises no event.
            Assert.Equal((1, 1), (chain.Modify(1), changes));
        }

        [Fact]
        public void Curves()
        {
            var curve = new BezierCurve(Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(0f, 2f, 0f),
                new Vector3(4f, 2f, 0f));
            Assert.Equal(Vector3.zero, curve.Evaluate(0f));
            Assert.Equal(new Vector3(4f, 0f, 0f), curve.Evaluate(1f));
            Assert.Equal(new Vector3(2f, 1f, 0f), curve.Evaluate(0.5f));
            // The length 8 equals the polyline from the first point through the third and fourth
            // to the second: 2 + 4 + 2.
            Assert.Equal(8f, curve.GetSimpleLength(), 4);

            var cubic = new CubicBezierCurve(Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(2f, 2f, 0f));
            // (2, 1, 0) is 0.25 · start + 0.5 · (2, 2, 0) + 0.25 · end.
            Assert.Equal(new Vector3(2f, 1f, 0f), cubic.Evaluate(0.5f));
            // This length is the polyline start → (2, 2, 0) → end, made of two legs of √8.
            Assert.Equal(2f * Mathf.Sqrt(8f), cubic.GetSimpleLength(), 4);
        }
    }
}
