namespace ThinkPenSDK
{
    /// <summary>
    /// 常量类
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 频道最小值
        /// </summary>
        public const int CHANNEL_MIN  = 1;

        /// <summary>
        /// 频道最大值
        /// </summary>
        public const int CHANNEL_MAX  = 99;

        /// <summary>
        /// 作答器数量最小值
        /// </summary>
        public const int RECEIVER_MIN = 1;

        /// <summary>
        /// 作答器数量最大值（A4x2）
        /// </summary>
        public const int RECEIVER_MAX = 80;

        /// <summary>
        /// 书写数据的页宽度最大值
        /// </summary>
        public const int PAGE_MAXWIDTH  = 10500;

        /// <summary>
        /// 书写数据的页高度最大值
        /// </summary>
        public const int PAGE_MAXHEIGHT = 14850;

    }
}
