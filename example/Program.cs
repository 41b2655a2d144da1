using CYTELOR.Detection.Jump.Algo.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CYTELOR.Detection.Jump.Algo.Example
{
    /// <summary>
    /// Runs the four file analyses of JumpAlgo on one CSV recording and prints what each finds.
    /// </summary>
    public static class Program
    {
        // The X and Z results have the same members but no common type, so they share the format.
        private const string LongJumpFormat = "length {0:0.000} m (left {1:0.000}, right {2:0.000}); left frames {3}-{5}, steepest {4}; right frames {6}-{8}, steepest {7}";

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <recording.csv>");
                return 2;
            }
            var csvFileName = args[0];
            // Default tuning: JumpAlgoConfig.DefaultJumpAlgoConfig.
            var jumpAlgo = new JumpAlgo();
            try
            {
                List<JumpHighFootInfo> jumpHighFootInfos;
                jumpAlgo.AnalyseJumpHighData(csvFileName, out jumpHighFootInfos);
                Print("Vertical jump from both feet", jumpHighFootInfos, x => Text(
                    "height {0:0.000} m (left {1:0.000}, right {2:0.000}); left frames {3}-{5}, peak {4}; right frames {6}-{8}, peak {7}",
                    x.JumpHeight, x.LeftFootJumpHeight, x.RightFootJumpHeight,
                    x.LeftFootStartIndex, x.LeftFootMaxIndex, x.LeftFootEndIndex,
                    x.RightFootStartIndex, x.RightFootMaxIndex, x.RightFootEndIndex));

                List<JumpHighSpineBaseInfo> jumpHighSpineBaseInfos;
                jumpAlgo.AnalyseJumpHighData(csvFileName, out jumpHighSpineBaseInfos);
                Print("Vertical jump from the spine base", jumpHighSpineBaseInfos, x => Text(
                    "height {0:0.000} m; peak frame {1}", x.JumpHeight, x.SpineBaseMaxIndex));

                List<JumpLongXInfo> jumpLongXInfos;
                jumpAlgo.AnalyseJumpLongData(csvFileName, out jumpLongXInfos);
                Print("Standing long jump along X", jumpLongXInfos, x => Text(LongJumpFormat,
                    x.JumpLength, x.LeftFootJumpLength, x.RightFootJumpLength,
                    x.LeftFootStartIndex, x.LeftFootMaxIndex, x.LeftFootEndIndex,
                    x.RightFootStartIndex, x.RightFootMaxIndex, x.RightFootEndIndex));

                List<JumpLongZInfo> jumpLongZInfos;
                jumpAlgo.AnalyseJumpLongData(csvFileName, out jumpLongZInfos);
                Print("Standing long jump along Z", jumpLongZInfos, x => Text(LongJumpFormat,
                    x.JumpLength, x.LeftFootJumpLength, x.RightFootJumpLength,
                    x.LeftFootStartIndex, x.LeftFootMaxIndex, x.LeftFootEndIndex,
                    x.RightFootStartIndex, x.RightFootMaxIndex, x.RightFootEndIndex));
            }
            catch (Exception e) when (e is ArgumentException || e is IOException)
            {
                // The library rejects a file without a Time column, with a missing joint column or
                // with no content; a missing file comes from reading it.
                Console.Error.WriteLine("cannot analyse {0}: {1}", csvFileName, e.Message);
                return 1;
            }
            return 0;
        }

        private static void Print<T>(string title, List<T> jumps, Func<T, string> describe)
        {
            // The analyses document that a result list may be null; that means nothing was found.
            jumps = jumps ?? new List<T>();
            Console.WriteLine("{0}: {1} jump(s)", title, jumps.Count);
            for (int i = 0; i < jumps.Count; i++)
            {
                Console.WriteLine("  #{0}: {1}", i + 1, describe(jumps[i]));
            }
        }

        private static string Text(string format, params object[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, format, values);
        }
    }
}
