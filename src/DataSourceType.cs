namespace ThinkPenSDK
{
    /// <summary>
    /// 数据源类型
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// 电子笔
        /// </summary>
        Receiver,

        /// <summary>
        /// 控制器
        /// </summary>
        Controlloer,

        /// <summary>
        /// 书写答题
        /// </summary>
        Write
    };
}
