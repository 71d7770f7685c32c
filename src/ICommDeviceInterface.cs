namespace ThinkPenSDK
{
    /// <summary>
    /// 蓝牙设备接口
    /// </summary>
    public interface ICommDeviceInterface
    {
        /// <summary>
        /// 插入设备的通知接口
        /// </summary>
        void DeviceArrivaled();

        /// <summary>
        /// 移除设备的通知接口
        /// </summary>
        void DeviceRemoved();
    }
}
