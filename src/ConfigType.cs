namespace ThinkPenSDK
{
    /// <summary>
    /// 配置类型
    /// </summary>
    public enum ConfigType
    {
        /// <summary>
        /// 无配置
        /// </summary>
        None             = 0,
        /// <summary>
        /// 检测回调改变
        /// </summary>
        Callback         = 1,
        /// <summary>
        /// 应用配置
        /// </summary>
        Apply            = 2
    };
}
