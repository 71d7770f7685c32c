namespace ThinkPenSDK.Models.DataModels
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 配置数据 Model
    /// </summary>
    public class ConfigDataModel
    {
        /// <summary>
        /// 组网频道{ get; set; }
        /// </summary>
        [Description("组网频道")]
        [Required]
        public int Channel { get; set; }
    }

    /// <summary>
    /// 接收器配置数据 Model
    /// </summary>
    public class ReceiverConfigDataModel : ConfigDataModel
    {
        /// <summary>
        /// 接收器编号 { get; set; }
        /// </summary>
        [Description("接收器编号")]
        public int ReceiverNumber { get; set; }
    }

    /// <summary>
    /// 遥控器配置数据 Model
    /// </summary>
    public class ControllerConfigDataModel : ConfigDataModel
    {
        /// <summary>
        /// 遥控器模式 { get; set; }
        /// </summary>
        [Description("遥控器模式")]
        public ControllerMode ControllerMode { get; set; }
    }

    #region 扩展方法

    internal static class ConfigDataModelExtension
    {
        /// <summary>
        /// intCode is the mode code for remotes and the receiver number for receivers. The model
        /// argument is only used as the extension receiver and is otherwise ignored.
        /// </summary>
        public static ConfigDataModel CreateNew(this ConfigDataModel model, DataSourceType type, int intCode, int intChannel)
        {
            switch (type)
            {
                case DataSourceType.Controlloer:
                    return new ControllerConfigDataModel()
                    {
                        Channel = intChannel,
                        ControllerMode = intCode.GetControlMode()
                    };

                case DataSourceType.Receiver:
                    return new ReceiverConfigDataModel()
                    {
                        Channel = intChannel,
                        ReceiverNumber = intCode
                    };
                default:
                    // Only remote and receiver sources carry config; pen data throws.
                    throw Log.GetException(Log.DataException.AnalysisControlMode, "该数据类型无法配置");
            }
        }

        /// <summary>
        /// Copies Channel plus the subtype's own field. The new object is created as the source's
        /// runtime type, so a subtype held in a base-typed variable stays that subtype.
        /// </summary>
        public static T Copy<T>(this T model)
            where T : ConfigDataModel
        {
            T _model = (T)Activator.CreateInstance(model.GetType());
            _model.Channel = model.Channel;
            if (model.GetType() == typeof(ControllerConfigDataModel))
            {
                ((ControllerConfigDataModel)(object)_model).ControllerMode = ((ControllerConfigDataModel)(object)model).ControllerMode;
            }
            else if (model.GetType() == typeof(ReceiverConfigDataModel))
            {
                ((ReceiverConfigDataModel)(object)_model).ReceiverNumber = ((ReceiverConfigDataModel)(object)model).ReceiverNumber;
            }
            return _model;
        }
    }

    #endregion
}
