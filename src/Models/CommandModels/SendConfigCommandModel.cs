namespace ThinkPenSDK.Models.CommandModels
{
    using System.ComponentModel;
    using Models.DataModels;

    /// <summary>
    /// 发送配置命令  Model
    /// </summary>
    public class SendConfigCommandModel : SendCommonCommandModel
    {
        /// <summary>
        /// 配置信息 { get; set; }
        /// </summary>
        [Description("配置信息")]
        public ConfigDataModel ConfigInfo { get; set; }
    }
}
