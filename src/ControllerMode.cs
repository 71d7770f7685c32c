namespace ThinkPenSDK
{
    /// <summary>
    /// 控制器模式
    /// </summary>
    /// <remarks>
    /// 用于投票答题
    /// </remarks>
    public enum ControllerMode
    {
        /// <summary>
        /// 私有
        /// </summary>
        /// <remarks>
        /// 此状态下，只显示回答用户的答题详情
        /// </remarks>
        Private = 0,

        /// <summary>
        /// 公开
        /// </summary>
        /// <remarks>
        /// 此状态下，显示所有用户的答题详情
        /// </remarks>
        Public  = 1
    };
}
