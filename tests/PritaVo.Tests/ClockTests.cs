/*
 * Exercises clocks, their button controller, clock condition signals, displays and SimpleTime
 * arithmetic with xUnit. Each test builds its objects in a Rig.Load callback and keeps them in
 * captured locals. It then drives them by clicks at a button's position, by time steps with
 * Host.Run, or by direct calls, and asserts times, signal values or lit segments. The Digit helper
 * builds seven-segment digits, and Lit reads their lit segments back as a string of indexes. The
 * button tests depend on which clock the integer function signal picks, including when it is
 * negative or there are no clocks.
 */
using System;
using System.Linq;
using PritaVo.Common;
using PritaVo.Components;
using PritaVo.Components.Displays;
using PritaVo.Gameplay;
using PritaVo.Logic.Binary;
using PritaVo.Logic.Decimal;
using UnityEngine;
using Xunit;

namespace PritaVo.Tests
{
    public class ClockTests
    {
        [Fact]
        public void SettingClocks()
        {
            Clock first = null, second = null;
            ConstantBinarySignal bit0 = null, bit1 = null;
            ButtonInteractable increment = null, decrement = null;
            EnableClockComponent enabler = null;
            var rig = Rig.Load(r =>
            {
                first = r.Clock();
                second = r.Clock(23, 0);
                bit0 = r.Add<ConstantBinarySignal>();
                bit1 = r.Add<ConstantBinarySignal>();
                increment = r.Button(0.3f);
                decrement = r.Button(-0.3f);
                var controller = r.Add<ButtonClockController>(new
                {
                    functionSignal = r.Add<BinaryToIntegerSignal>(new { signals = new[] { bit0, bit1 } }),
                    clocks = new[] { first },
                    incrementButton = increment,
                    decrementButton = decrement
                });
                enabler = r.Add<EnableClockComponent>(new { clocks = new[] { second }, controller });
            });

            // Both bits are clear, so the function reads 0: the first clock moves from 0:00 to
            // 1:00.
            rig.Click(increment.transform.position);
            Assert.Equal(new SimpleTime(1, 0), first.Time);

            // With bit0 set, the function reads 1, and the decrement goes to the second clock,
            // which the enabler added, taking 23:00 back five minutes.
            bit0.SetValue(true);
            Host.Run(0.3f);
            rig.Click(decrement.transform.position);
            Assert.Equal(new SimpleTime(23, 55), second.Time);

            // Enabled again, the component adds nothing twice: value 2 still picks the first of two.
            enabler.enabled = false;
            enabler.enabled = true;
            // Value 2 over two clocks picks index 0, the first. A duplicate second entry would
            // make three clocks, and 2 would then pick the second.
            bit0.SetValue(false);
            bit1.SetValue(true);
            Host.Run(0.3f);
            rig.Click(increment.transform.position);
            Assert.Equal(new SimpleTime(2, 0), first.Time);
            Assert.Equal(new SimpleTime(23, 55), second.Time);
        }

        /// <summary>
        /// On a 24-hour clock, 0:00 goes back an hour to 23:00, or back five minutes to 0:55 with
        /// the hour kept. On a 12-hour clock, 11:00 forward an hour gives 0:00.
        /// </summary>
        [Theory]
        [InlineData(true, 0, 0, -1, 0, 23, 0)]
        [InlineData(true, 0, 0, 0, -5, 0, 55)]
        [InlineData(false, 11, 0, 1, 0, 0, 0)]
        public void ClockWrapsBothWaysAndTwelveHourClockShowsZeroToEleven(bool is24Hour, int hours, int minutes,
            int hourStep, int minuteStep, int expectedHours, int expectedMinutes)
        {
            Clock clock = null;
            Rig.Load(r => clock = r.Clock(hours, minutes, is24Hour));

            // Each case sets one step to zero, and a nonzero hour step takes precedence.
            if (hourStep != 0) clock.CycleHours(hourStep);
            else clock.CycleMinutes(minuteStep);

            Assert.Equal(new SimpleTime(expectedHours, expectedMinutes), clock.Time);
        }

        [Fact]
        public void ButtonsWithNoClockToPickFailAndANegativeFunctionWraps()
        {
            ButtonInteractable increment = null;
            ButtonClockController controller = null;
            Clock first = null, second = null;
            var rig = Rig.Load(r =>
            {
                increment = r.Button(0.3f);
                first = r.Clock();
                second = r.Clock();
                // -3 is odd and picks the second of two clocks.
                var function = r.Add<RemapIntegerSignal>(new
                {
                    signal = r.Add<CountBinaryToIntegerSignal>(), map = new[] { new { from = 0, to = -3 } }
                });
                controller = r.Add<ButtonClockController>(new
                {
                    functionSignal = function,
                    incrementButton = increment,
                    decrementButton = r.Button(-0.3f)
                });
            });

            // No clocks are registered yet, so choosing one divides by a count of zero.
            Assert.Throws<DivideByZeroException>(() => rig.Click(increment.transform.position));
            controller.AddClock(first);
            controller.AddClock(second);
            // Clocks added after loading count: -3 picks the second, taking it to 0:05 while the
            // first stays at 0:00.
            rig.Click(increment.transform.position);
            Assert.Equal((new SimpleTime(0, 0), new SimpleTime(0, 5)), (first.Time, second.Time));
        }

        /// <summary>
        /// Joins the indexes of lit segments in Digit's order (top, middle, bottom, top-left,
        /// top-right, bottom-left, bottom-right), so a 7 reads "046".
        /// </summary>
        private static string Lit(MeshRenderer[] segments)
        {
            return string.Concat(Enumerable.Range(0, 7).Where(i => segments[i].material == Rig.On));
        }

        /// <summary>
        /// Makes a digit with seven child segment renderers, returns them through segments in Lit's
        /// order, and sets them with the on and off materials through Host.Set.
        /// </summary>
        private static SevenSegmentDisplayAnimator Digit(Rig rig, out MeshRenderer[] segments)
        {
            var digit = rig.Add<SevenSegmentDisplayAnimator>();
            var parts = segments = Enumerable.Range(0, 7)
                .Select(_ => rig.Make("Segment", Vector3.zero, digit.transform, typeof(MeshRenderer))
                    .GetComponent<MeshRenderer>())
                .ToArray();
            return Host.Set(digit, new
            {
                onMaterial = Rig.On, offMaterial = Rig.Off,
                horizontalTop = parts[0], horizontalMiddle = parts[1], horizontalBottom = parts[2],
                verticalTopLeft = parts[3], verticalTopRight = parts[4],
                verticalBottomLeft = parts[5], verticalBottomRight = parts[6]
            });
        }

        [Fact]
        public void ShowingTime()
        {
            var segments = new MeshRenderer[4][];
            Transform hourHand = null, minuteHand = null;
            Rig.Load(r =>
            {
                var digital = r.Add<DigitalClock>(new
                {
                    firstHourDigit = Digit(r, out segments[0]), secondHourDigit = Digit(r, out segments[1]),
                    firstMinuteDigit = Digit(r, out segments[2]), secondMinuteDigit = Digit(r, out segments[3])
                });
                hourHand = r.Make("Hours", Vector3.zero).transform;
                minuteHand = r.Make("Minutes", Vector3.zero).transform;
                var analog = r.Add<AnalogClock>(new { hourHand, minuteHand });
                r.Add<Clock>(new { display = analog, time = new SimpleTime(15, 30) });
                r.Add<Test>(new { displays = new Display<SimpleTime>[] { digital }, speed = 63050f });
            });

            // Afterwards the digits show 1, 7, 4 and 8, which Lit reads as 46, 046, 1346 and
            // 0123456.
            Host.Run(1f);

            // 63050 game seconds a second make 17:48, tens digit first.
            Assert.Equal(new[] { "46", "046", "1346", "0123456" }, segments.Select(Lit));
            // The hands show the Clock's own 15:30: 3.5 hours at 30 degrees each is 105, and 30
            // minutes at 6 degrees each is 180.
            Assert.Equal(105f, hourHand.localEulerAngles.y, 1);
            Assert.Equal(180f, minuteHand.localEulerAngles.y, 1);
        }

        [Fact]
        public void DigitIgnoresValuesOutsideZeroToNineAndClearsToBlank()
        {
            SevenSegmentDisplayAnimator digit = null;
            MeshRenderer[] segments = null;
            Rig.Load(r => digit = Digit(r, out segments));

            digit.Set(7);
            // Both values fall outside 0 to 9, so the 7 stays lit.
            digit.Set(10);
            digit.Set(-1);
            Assert.Equal("046", Lit(segments));

            digit.Clear();
            Assert.Equal("", Lit(segments));
        }

        [Fact]
        public void ClockConditions()
        {
            Clock pm = null, zero = null, first = null, second = null;
            IsPmSignal isPm = null;
            ClockIsNotZeroSignal notZero = null;
            HoursAndMinutesIsEqualSignal equal = null;
            ClocksSumsToClock sum = null;
            Rig.Load(r =>
            {
                pm = r.Clock(13, 13);
                zero = r.Clock();
                first = r.Clock(1, 50);
                second = r.Clock(2, 20);
                isPm = r.Add<IsPmSignal>(new { clock = pm });
                notZero = r.Add<ClockIsNotZeroSignal>(new { clock = zero });
                equal = r.Add<HoursAndMinutesIsEqualSignal>(new { clock = pm });
                sum = r.Add<ClocksSumsToClock>(new { clock1 = first, clock2 = second, sumClock = r.Clock(4, 10) });
            });
            // 13:13 is after noon and has equal parts, 0:00 is zero, and 1:50 plus 2:20 matches
            // the 4:10 sum clock.
            Assert.Equal((true, false, true, true), (isPm.Value, notZero.Value, equal.Value, sum.Value));

            // This gives 11:13 (before noon, with unequal parts), 0:05 (not zero), and 1:50 plus
            // 2:25, which is 4:15 rather than 4:10.
            pm.CycleHours(-2);
            zero.CycleMinutes(5);
            second.CycleMinutes(5);
            Assert.Equal((false, true, false, false), (isPm.Value, notZero.Value, equal.Value, sum.Value));
        }

        [Fact]
        public void TimeValues()
        {
            var time = new SimpleTime(22, 50);
            // AddMinutes carries into the hour (22:50 plus 25 gives 23:15), unlike the minute wrap
            // of CycleMinutes; AddHours wraps past 24, so 23 plus 5 gives 4.
            time.AddMinutes(25);
            Assert.Equal(new SimpleTime(23, 15), time);
            time.AddHours(5);
            Assert.Equal(new SimpleTime(4, 15), time);

            var left = new SimpleTime(1, 50);
            var total = left + new SimpleTime(2, 20);
            Assert.Equal(new SimpleTime(4, 10), total);
            Assert.Equal(new SimpleTime(1, 50), left);
            // ToAmPm turns hour 12 into 0, and the last check shows that hours and minutes are not
            // treated as interchangeable.
            Assert.Equal(new SimpleTime(0, 30), new SimpleTime(12, 30).ToAmPm());
            Assert.NotEqual(new SimpleTime(1, 2), new SimpleTime(2, 1));
        }
    }
}
