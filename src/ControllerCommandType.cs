namespace ThinkPenSDK
{
    /// <summary>
    /// 控制器命令类型
    /// </summary>
    public enum ControllerCommandType
    {
        /// <summary>
        /// 统计结果
        /// </summary>
        Statistics      = 0,

        /// <summary>
        /// 投票结束
        /// </summary>
        VoteEnd         = 1,

        /// <summary>
        /// 名单
        /// </summary>
        StudentList     = 2,

        /// <summary>
        /// 随机选人
        /// </summary>
        RandomChoice    = 3,

        /// <summary>
        /// 开始书写
        /// </summary>
        WriteStart      = 4,

        /// <summary>
        /// 继续书写
        /// </summary>
        WriteContinue   = 5,

        /// <summary>
        /// 上一步
        /// </summary>
        PreviousStep    = 7,

        /// <summary>
        /// 抢答
        /// </summary>
        Race            = 9,

        /// <summary>
        /// 对比
        /// </summary>
        Compare         = 10,

        /// <summary>
        /// 隐藏
        /// </summary>
        Hide            = 11,

        /// <summary>
        /// 书写结束
        /// </summary>
        WriteEnd        = 12,

        /// <summary>
        /// 提交
        /// </summary>
        Commit          = 8,

        /// <summary>
        /// 回看
        /// </summary>
        Review          = 13,

        /// <summary>
        /// 切屏
        /// </summary>
        Switch          = 14,

        /// <summary>
        /// 下一步
        /// </summary>
        NextStep        = 15,

        /// <summary>
        /// 开始投票
        /// </summary>
        VoteStart       = 22,

        /// <summary>
        /// 切换有横屏、黑板界面
        /// </summary>
        ToHandWriteIF   = 0x26,

        /// <summary>
        /// 切换有横屏、黑板界面
        /// </summary>
        ToBlackBoardIF  = 0x27
    };
}
