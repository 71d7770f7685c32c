namespace ThinkPenSDK.Models.CommandModels
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 发送选择题命令 Model
    /// </summary>
    public class SendChoiceCommandModel : SendCommonCommandModel
    {
        /// <summary>
        /// 选择题正确答案{ get; set; }
        /// </summary>
        [Description("选择题正确答案")]
        public string RightAnswer { get; set; }
        /// <summary>
        /// 选择题数量{ get; set; }
        /// </summary>
        [Description("选择题数量")]
        public int Count { get; set; } = 1;
    }

}
