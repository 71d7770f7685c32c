namespace ThinkPenSDK
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// 控制器
        /// </summary>
        Controller = 0,

        /// <summary>
        /// 作答器
        /// </summary>
        Receiver   = 1
    };
}
