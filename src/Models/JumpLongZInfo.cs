/*
 * Holds a long jump result for each foot separately: a length plus start, peak and landing indices
 * into the frame data, in the same shape as JumpLongXInfo. JumpLength is derived on every read, so
 * changing either foot's length changes it at once.
 */
using System;

namespace CYTELOR.Detection.Jump.Algo.Models
{
    public class JumpLongZInfo
    {
        public double JumpLength //跳跃长度
        {
            get
            {
                // The shorter foot decides, e.g. left 2.10 and right 2.04 give 2.04; if either
                // length is NaN, the result is NaN.
                return Math.Min(LeftFootJumpLength, RightFootJumpLength);
            }
        }

        public double LeftFootJumpLength { get; set; }  // 左脚跳跃长度
        public double RightFootJumpLength { get; set; } // 右脚跳跃长度 
        public int LeftFootStartIndex { get; set; }  // 左脚起跳点数据索引位置
        public int LeftFootMaxIndex { get; set; }    // 左脚跳跃最大点数据索引位置
        public int LeftFootEndIndex { get; set; }    // 左脚落地点数据索引位置
        public int RightFootStartIndex { get; set; } // 右脚起跳点数据索引位置
        public int RightFootMaxIndex { get; set; }   // 右脚跳跃最大点数据索引位置
        public int RightFootEndIndex { get; set; }   // 右脚落地点数据索引位置

        /// <summary>
        /// The order is fixed: left length, right length, then left start, peak and end, then right
        /// start, peak and end; swapping two int arguments still compiles.
        /// </summary>
        public JumpLongZInfo(double leftFootJumpLength, double rightFootJumpLength, int leftFootStartIndex, int leftFootMaxIndex, int leftFootEndIndex, int rightFootStartIndex, int rightFootMaxIndex, int rightFootEndIndex)
        {
            this.LeftFootJumpLength = leftFootJumpLength;
            this.RightFootJumpLength = rightFootJumpLength;
            this.LeftFootStartIndex = leftFootStartIndex;
            this.LeftFootMaxIndex = leftFootMaxIndex;
            this.LeftFootEndIndex = leftFootEndIndex;
            this.RightFootStartIndex = rightFootStartIndex;
            this.RightFootMaxIndex = rightFootMaxIndex;
            this.RightFootEndIndex = rightFootEndIndex;
        }
    }   // 脚踝跳跃信息实体
}
