/*
 * These tests write synthetic 30-frame-a-second recordings to CSV files, run the JumpAlgo analyses
 * on them and check the jumps reported. WriteCsv turns three curves (left rise, right rise,
 * travel) into the nine joint coordinates of each frame. Each test gets its own temporary
 * directory through the constructor-time field and Dispose, which xUnit calls after every test.
 */
using CYTELOR.Detection.Jump.Algo.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace CYTELOR.Detection.Jump.Algo.Tests
{
    public class JumpAlgoTests : IDisposable
    {
        private const string Header = "Time,SpineBase_X,SpineBase_Y,SpineBase_Z,FootLeft_X,FootLeft_Y,FootLeft_Z,FootRight_X,FootRight_Y,FootRight_Z";

        // A jump of 0.3 m that takes off at frame 12, peaks at frame 18 and lands at frame 24,
        // travelling 0.4 m along X (and 0.8 m along Z) while in the air.
        private static readonly Func<int, double> Hop = f => 0.3 * (Ease(f, 12, 18) - Ease(f, 18, 24));
        /// <summary>
        /// Travel spans the whole flight, from take-off at 12 to landing at 24, so it is 0.2 m at
        /// the peak frame 18 and 0.4 m from 24 on.
        /// </summary>
        private static readonly Func<int, double> Travel = f => 0.4 * Ease(f, 12, 24);
        private static readonly Func<int, double> Still = f => 0;

        /// <summary>
        /// The directory and all files written into it are removed recursively in Dispose.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("jump-algo-").FullName;

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        // Goes from 0 to 1 between the two frames along a cosine ease.
        private static double Ease(int frame, int from, int to)
        {
            // Clamping t to [0, 1] holds the result at 0 before from and at 1 after to; for frame
            // 15 between 12 and 18, t is 0.5 and the result (1 - cos(π/2)) / 2 is 0.5.
            var t = Math.Min(1, Math.Max(0, (frame - from) / (double)(to - from)));
            return (1 - Math.Cos(Math.PI * t)) / 2;
        }

        /// <summary>
        /// Writes a recording at 30 frames a second to a temporary CSV file. The spine base and
        /// the left foot rise by leftY, the right foot by rightY, and the body moves by travel
        /// along X and by twice that along -Z. A null header writes an empty file.
        /// </summary>
        private string WriteCsv(int frames, Func<int, double> leftY, Func<int, double> rightY, Func<int, double> travel, string header = Header)
        {
            var lines = new List<string>();
            if (header != null)
            {
                lines.Add(header);
            }
            for (int f = 0; f < frames; f++)
            {
                double x = travel(f), l = leftY(f), r = rightY(f);
                // The order follows Header: spine base, left foot, right foot, each as X, Y, Z.
                // The spine base rises with leftY, and Z falls by 2 × travel, which is why the Z
                // tests expect 0.8 m for a 0.4 m travel.
                var values = new[] { 0.02 + x, -0.30 + l, 2.85 - 2 * x, -0.10 + x, -0.95 + l, 2.80 - 2 * x, 0.14 + x, -0.94 + r, 2.82 - 2 * x };
                // 333333 ticks of 100 ns each is one thirtieth of a second per frame.
                var ticks = 638700000000000000L + f * 333333L;
                // The "R" format with the invariant culture writes a dot as the decimal mark, so
                // no value brings a comma into the CSV line.
                lines.Add(ticks + "," + string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
            }
            var path = Path.Combine(_directory, Guid.NewGuid() + ".csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        #region One test a job

        [Fact]
        public void FindsVerticalJumpFromBothFeet()
        {
            // The right foot peaks at 0.9 × 0.3 = 0.27 m, and the test expects the overall height
            // to equal this lower foot.
            new JumpAlgo().AnalyseJumpHighData(WriteCsv(40, Hop, f => 0.9 * Hop(f), Travel), out List<JumpHighFootInfo> jumps);

            var jump = Assert.Single(jumps);
            Assert.Equal(0.3, jump.LeftFootJumpHeight, 3);
            Assert.Equal(0.27, jump.RightFootJumpHeight, 3);
            Assert.Equal(0.27, jump.JumpHeight, 3);
            Assert.True(jump.LeftFootStartIndex < jump.LeftFootMaxIndex);
            Assert.True(jump.RightFootStartIndex < jump.RightFootMaxIndex);
            Assert.Equal(18, jump.LeftFootMaxIndex);
        }

        [Fact]
        public void FindsVerticalJumpFromSpineBase()
        {
            // The spine base takes the left curve, so it rises the full 0.3 m.
            new JumpAlgo().AnalyseJumpHighData(WriteCsv(40, Hop, Hop, Travel), out List<JumpHighSpineBaseInfo> jumps);

            var jump = Assert.Single(jumps);
            Assert.Equal(0.3, jump.JumpHeight, 3);
            Assert.Equal(18, jump.SpineBaseMaxIndex);
        }

        [Fact]
        public void FindsStandingLongJumpAlongX()
        {
            new JumpAlgo().AnalyseJumpLongData(WriteCsv(40, Hop, Hop, Travel), out List<JumpLongXInfo> jumps);

            var jump = Assert.Single(jumps);
            Assert.Equal(0.4, jump.LeftFootJumpLength, 2);
            Assert.Equal(0.4, jump.RightFootJumpLength, 2);
        }

        [Fact]
        public void FindsStandingLongJumpAlongZ()
        {
            new JumpAlgo().AnalyseJumpLongData(WriteCsv(40, Hop, Hop, Travel), out List<JumpLongZInfo> jumps);

            var jump = Assert.Single(jumps);
            Assert.Equal(0.8, jump.LeftFootJumpLength, 2);
            Assert.Equal(0.8, jump.RightFootJumpLength, 2);
        }

        [Fact]
        public void MinimumScoreAboveTheRiseFindsNoJump()
        {
            var defaults = JumpAlgoConfig.DefaultJumpAlgoConfig;
            // A minimum score of 0.35 lies above the 0.3 m rise. The other three high-jump
            // settings are copied from the defaults, so only the minimum score differs.
            var config = new JumpAlgoConfig
            {
                JumpHighMinScoreValue = 0.35,
                JumpHighSeriesMinAcceleratorCount = defaults.JumpHighSeriesMinAcceleratorCount,
                JumpHighSlopeMinRequirementValue = defaults.JumpHighSlopeMinRequirementValue,
                JumpHighSlopeStartRequirementValue = defaults.JumpHighSlopeStartRequirementValue,
            };
            var path = WriteCsv(40, Hop, Hop, Still);

            // With a null config the analysis finds the jump, as the defaults do.
            new JumpAlgo(null).AnalyseJumpHighData(path, out List<JumpHighFootInfo> withDefaults);
            new JumpAlgo(config).AnalyseJumpHighData(path, out List<JumpHighFootInfo> tuned);

            Assert.Single(withDefaults);
            Assert.Empty(tuned);
        }

        #endregion

        #region The CSV checks

        [Theory]
        [InlineData("Stamp,FootLeft_X,FootLeft_Y,FootLeft_Z,FootRight_X,FootRight_Y,FootRight_Z")]
        [InlineData("Time,FootLeft_X,FootLeft_Y,FootLeft_Z,FootRight_X,FootRight_Z")]
        [InlineData(null)]
        public void RejectsFileWithoutTimeColumnJointColumnOrContent(string header)
        {
            // Zero frames: the first header lacks Time, the second lacks FootRight_Y, and a null
            // header leaves the file empty.
            var path = WriteCsv(0, Still, Still, Still, header);

            Assert.Throws<ArgumentException>(() => new JumpAlgo().AnalyseJumpHighData(path, out List<JumpHighFootInfo> _));
        }

        #endregion

        #region The rules the analyses rest on

        [Theory]
        [InlineData(1, 1)]
        [InlineData(2, 0)]
        public void FeetMustPeakWithinOneFrame(int rightFootDelay, int expectedJumps)
        {
            // Delaying the right foot by one frame still gives one jump; two frames give none.
            var path = WriteCsv(40, Hop, f => Hop(f - rightFootDelay), Still);

            new JumpAlgo().AnalyseJumpHighData(path, out List<JumpHighFootInfo> jumps);

            Assert.Equal(expectedJumps, jumps.Count);
        }

        [Fact]
        public void SlowDriftBelowTheMinimumSlopeIsNoJump()
        {
            // The steepest step of this drift is about 0.3 × π/2 / 39 ≈ 0.012 m a frame, against
            // about 0.3 × π/2 / 6 ≈ 0.079 m for Hop.
            Func<int, double> drift = f => 0.3 * Ease(f, 0, 39);

            new JumpAlgo().AnalyseJumpHighData(WriteCsv(40, drift, drift, Still), out List<JumpHighFootInfo> jumps);

            Assert.Empty(jumps);
        }

        [Fact]
        public void FindsEachOfTwoJumps()
        {
            // Shifting Hop puts the first peak at 14 (landing at 20) and the second at 38
            // (take-off at 32, landing at 44), inside the 56 frames.
            Func<int, double> twice = f => Hop(f + 4) + Hop(f - 20);

            new JumpAlgo().AnalyseJumpHighData(WriteCsv(56, twice, twice, Still), out List<JumpHighFootInfo> jumps);

            Assert.Equal(new[] { 14, 38 }, jumps.Select(x => x.LeftFootMaxIndex));
        }

        #endregion
    }
}
