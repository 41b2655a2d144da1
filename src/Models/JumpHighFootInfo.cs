/*
 * Holds a vertical jump result for each foot separately: a height plus start, peak and landing
 * indices into the frame data. The combined JumpHeight is computed on every read rather than
 * stored, so setting either foot's height changes it immediately.
 */
using System;

namespace CYTELOR.Detection.Jump.Algo.Models
{
    public class JumpHighFootInfo
    {
        public double JumpHeight //跳跃高度
        {
            get
            {
                // The lower foot decides, e.g. left 0.42 and right 0.38 give 0.38; if either
                // height is NaN, Math.Min returns NaN.
                return Math.Min(LeftFootJumpHeight, RightFootJumpHeight);
            }
        }

        public double LeftFootJumpHeight { get; set; }  // 左脚跳跃高度
        public double RightFootJumpHeight { get; set; } // 右脚跳跃高度 
        public int LeftFootStartIndex { get; set; }  // 左脚起跳点数据索引位置
        public int LeftFootMaxIndex { get; set; }    // 左脚跳跃最大点数据索引位置
        public int LeftFootEndIndex { get; set; }    // 左脚落地点数据索引位置
        public int RightFootStartIndex { get; set; } // 右脚起跳点数据索引位置
        public int RightFootMaxIndex { get; set; }   // 右脚跳跃最大点数据索引位置
        public int RightFootEndIndex { get; set; }   // 右脚落地点数据索引位置

        /// <summary>
        /// The order is fixed: left height, right height, then left start, peak and end indices,
        /// then the right ones; swapping two int arguments still compiles.
        /// </summary>
        public JumpHighFootInfo(double leftFootJumpHeight, double rightFootJumpHeight, int leftFootStartIndex, int leftFootMaxIndex, int leftFootEndIndex, int rightFootStartIndex, int rightFootMaxIndex, int rightFootEndIndex)
        {
            this.LeftFootJumpHeight = leftFootJumpHeight;
            this.RightFootJumpHeight = rightFootJumpHeight;
            this.LeftFootStartIndex = leftFootStartIndex;
            this.LeftFootMaxIndex = leftFootMaxIndex;
            this.LeftFootEndIndex = leftFootEndIndex;
            this.RightFootStartIndex = rightFootStartIndex;
            this.RightFootMaxIndex = rightFootMaxIndex;
            this.RightFootEndIndex = rightFootEndIndex;
        }
    }   // 脚踝跳跃信息实体
}
