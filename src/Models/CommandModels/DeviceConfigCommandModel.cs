namespace ThinkPenSDK.Models.CommandModels
{
    using Models.DataModels;

    /// <summary>
    /// 配置 Model
    /// </summary>
    public class DeviceConfigCommandModel
    {
        /// <summary>
        /// 数据类型 { get;  set; }
        /// </summary>
        public DataSourceType DataType { get; internal set; }
        /// <summary>
        /// 配置类型 { get;  set; }
        /// </summary>
        public ConfigType ConfigType { get; internal set; }
        /// <summary>
        /// 配置数据 { get;  set; }
        /// </summary>
        public ConfigDataModel ConfigData { get; internal set; }
        /// <summary>
        /// 通道 { get;  set; }
        /// </summary>
        public int Channel { get; internal set; }
    }
}
