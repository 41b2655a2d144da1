/*
 * Holds the tuning thresholds for two kinds of jump detection, a vertical jump and a long jump,
 * each with a minimum score, a minimum acceleration count for a complete series and two slope
 * thresholds. The private static values only seed DefaultJumpAlgoConfig, while callers may build
 * their own instance with other property values. DefaultJumpAlgoConfig is one shared instance with
 * public setters, so changing a property on it changes it for every caller that reads the default.
 */
namespace CYTELOR.Detection.Jump.Algo
{
    public class JumpAlgoConfig
    {
        public double JumpHighMinScoreValue { get; set; }
        public int JumpHighSeriesMinAcceleratorCount { get; set; }
        public double JumpHighSlopeMinRequirementValue { get; set; }
        public double JumpHighSlopeStartRequirementValue { get; set; }
        public double JumpLongMinScoreValue { get; set; }
        public int JumpLongSeriesMinAcceleratorCount { get; set; }
        public double JumpLongSlopeMinRequirementValue { get; set; }
        public double JumpLongSlopeStartRequirementValue { get; set; }

        /// <summary>
        /// The vertical and long jump defaults currently hold identical numbers, yet each group is
        /// read through its own properties, so changing one group leaves the other untouched.
        /// </summary>
        private static readonly double __jump_high_min_score_value = 0.1;//垂直纵跳评分门槛值
        private static readonly int __jump_high_series_min_accelerator_count = 3;//垂直纵跳完整序列参考的最小加速度数量
        private static readonly double __jump_high_slope_min_requirement_value = 0.05;//垂直纵跳斜率值用于向前（向后）环绕点查找的最小要求
        private static readonly double __jump_high_slope_start_requirement_value = 0.001;//垂直纵跳斜率值要求的数据起点


        private static readonly double __jump_long_min_score_value = 0.1;//水平跳远评分门槛值
        private static readonly int __jump_long_series_min_accelerator_count = 3;//水平跳远完整序列参考的最小加速度数量
        private static readonly double __jump_long_slope_min_requirement_value = 0.05;//水平跳远斜率值用于向前（向后）环绕点查找的最小要求
        private static readonly double __jump_long_slope_start_requirement_value = 0.001;//水平跳远斜率值要求的数据起点

        /// <summary>
        /// Static initializers run in the order they are written, so this must stay below the
        /// private fields; moved above them, every property would receive 0 instead.
        /// </summary>
        public static readonly JumpAlgoConfig DefaultJumpAlgoConfig = new JumpAlgoConfig()
        {
            JumpHighMinScoreValue = __jump_high_min_score_value,
            JumpHighSeriesMinAcceleratorCount = __jump_high_series_min_accelerator_count,
            JumpHighSlopeMinRequirementValue = __jump_high_slope_min_requirement_value,
            JumpHighSlopeStartRequirementValue = __jump_high_slope_start_requirement_value,

            JumpLongMinScoreValue = __jump_long_min_score_value,
            JumpLongSeriesMinAcceleratorCount = __jump_long_series_min_accelerator_count,
            JumpLongSlopeMinRequirementValue = __jump_long_slope_min_requirement_value,
            JumpLongSlopeStartRequirementValue = __jump_long_slope_start_requirement_value
        };
    }
}
