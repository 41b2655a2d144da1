namespace CYTELOR.Detection.Jump.Algo.Models
{
    /// <summary>
    /// 脊椎侧面跳跃信息实体
    /// </summary>
    public class JumpHighSpineBaseInfo
    {
        /// <summary>
        /// 跳跃高度
        /// </summary>
        public double JumpHeight { get; set; }
        /// <summary>
        /// 脊椎跳跃最大点数据索引位置
        /// </summary>
        public int SpineBaseMaxIndex { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="jumpHeight"></param>
        /// <param name="spineBaseMaxIndex"></param>
        public JumpHighSpineBaseInfo(double jumpHeight, int spineBaseMaxIndex)
        {
            // Unlike the foot models, the height is stored as given rather than taken from two
            // sides. Only the peak index is kept, with no take-off or landing index.
            this.JumpHeight = jumpHeight;
            this.SpineBaseMaxIndex = spineBaseMaxIndex;
        }
    }
}
