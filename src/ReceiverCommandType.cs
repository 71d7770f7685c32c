namespace ThinkPenSDK
{
    /// <summary>
    /// 作答器命令类型
    /// </summary>
    public enum ReceiverCommandType
    {
        /// <summary>
        /// 答题
        /// </summary>
        Answer          = 29,

        /// <summary>
        /// 检测回显
        /// </summary>
        Check           = 35,

        /// <summary>
        /// 检测配置回调
        /// </summary>
        ConfigCallback  = 53,

        /// <summary>
        /// 配置应用
        /// </summary>
        ConfigApply     = 59,

        /// <summary>
        /// 提交
        /// </summary>
        Submit          = 77
    };
}
