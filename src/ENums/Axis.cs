namespace CYTELOR.Detection.Jump.Algo.ENums
{
    /// <summary>
    /// 坐标轴枚举
    /// </summary>
    public enum Axis
    {
        /// <summary>
        /// The declaration order gives X=0, Y=1 and Z=2. Reordering the members changes these
        /// underlying values.
        /// </summary>
        X, Y, Z
    }
}
