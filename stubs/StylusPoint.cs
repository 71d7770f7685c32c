// Stand-in for WPF's System.Windows.Input.StylusPoint, which Linux and plain .NET 10 do not have.
// Only what WriteDataModel and ThinkPenController use: the (x, y) constructor and X, Y.
namespace System.Windows.Input
{
    /// <summary>
    /// 手写点（WPF StylusPoint 的替身）
    /// </summary>
    public struct StylusPoint
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public StylusPoint(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// 横坐标
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// 纵坐标
        /// </summary>
        public double Y { get; set; }
    }
}
