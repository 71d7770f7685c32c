namespace ThinkPenSDK
{
    /// <summary>
    /// 电子笔按键状态
    /// </summary>
    public enum ReceiverButton
    {
        /// <summary>
        /// 没有
        /// </summary>
        None      = 0,

        /// <summary>
        /// A
        /// </summary>
        Button1A  = 1,

        /// <summary>
        /// B
        /// </summary>
        Button2B  = 2,

        /// <summary>
        /// C
        /// </summary>
        Button3C  = 3,

        /// <summary>
        /// D
        /// </summary>
        Button4D  = 4,

        /// <summary>
        /// 提交(OK)
        /// </summary>
        ButtonOK  = 5
    };
}
