/*
 * Pairs a frame timestamp with one joint's 3D coordinate array; the constructor stores the given
 * array reference itself, with no copy or length check.
 */
using System;

namespace CYTELOR.Detection.Jump.Algo.Models
{
    public class JointRecordInfo
    {
        public DateTime FrameDateTime { get; set; } // 数据时间
        public double[] FramePosition { get; set; } // 指定3D坐标

        public JointRecordInfo(DateTime frameDateTime, double[] framePosition)  // 构造函数
        {
            this.FrameDateTime = frameDateTime;
            this.FramePosition = framePosition;
        }
    }  // 关节指标坐标实体
}
