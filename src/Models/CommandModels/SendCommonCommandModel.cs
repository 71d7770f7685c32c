namespace ThinkPenSDK.Models.CommandModels
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 发送通用命令 Model
    /// </summary>
    public class SendCommonCommandModel
    {
        /// <summary>
        /// 发送命令类型 { get;  set; }
        /// </summary>
        [Description("发送命令类型")]
        [Required]
        public SendCommandType CommandType { get; set; }
    }
}
