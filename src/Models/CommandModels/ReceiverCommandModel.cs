namespace ThinkPenSDK.Models.CommandModels
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 接收器命令 Model
    /// </summary>
    public class ReceiverCommandModel
    {
        /// <summary>
        /// 命令类型 { get;  set; }
        /// </summary>
        [Description("命令类型")]
        [Required]
        public ReceiverCommandType CommandType { get; internal set; }
        /// <summary>
        /// 接收器按键 { get;  set; }
        /// </summary>
        [Description("接收器按键")]
        [DefaultValue(ReceiverButton.None)]
        public ReceiverButton Button { get; internal set; }
        /// <summary>
        /// 设备编号 { get;  set; }
        /// </summary>
        [Description("设备编号")]
        [Required]
        public int ReceiverNumber { get; internal set; }
        /// <summary>
        /// 连选题号 { get;  set; }
        /// </summary>
        [Description("连选题号")]
        public int ChoiceNumber { get; internal set; }
        /// <summary>
        /// 选择用时 { get;  set; }
        /// </summary>
        [Description("选择用时")]
        public int ChoiceTime { get; internal set; }
        /// <summary>
        /// 选择题答案 { get;  set; }
        /// </summary>
        [Description("选择题答案")]
        public string ChoiceAnswer { get; internal set; }
    }
}
