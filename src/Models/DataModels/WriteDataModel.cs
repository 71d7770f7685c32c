/*
 * Carries one decoded handwriting point to subscribers of the controller's write event: the
 * StylusPoint, whether it counts as a writing point, the reporting receiver's number and the page
 * index.
 */
namespace ThinkPenSDK.Models.DataModels
{
    using System.Windows.Input;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// All setters are internal, so only this assembly fills these values.
    /// </summary>
    public class WriteDataModel
    {
        /// <summary>
        /// 手写点坐标 { get;  set; }
        /// </summary>
        [Description("手写点坐标")]
        [Required]
        public StylusPoint ReceviePoint { get; internal set; }
        /// <summary>
        /// 是否为书写点
        /// </summary>
        [Description("是否为书写点")]
        [DefaultValue(false)]
        [Required]
        public bool IsWrite { get; internal set; }
        /// <summary>
        /// 接收器编号
        /// </summary>
        [Description("接收器编号")]
        [Required]
        public int ReceiverNumber { get; internal set; }

        /// <summary>
        /// 页码
        /// </summary>
        [Description("页码")]
        public int Page { get; internal set; }
    }
}
