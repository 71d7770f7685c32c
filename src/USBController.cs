/*
 * Owns the serial link to the device. It picks a port when constructed and checks every second
 * whether that port exists, reporting changes through commExecuteInterface. Open performs a
 * handshake that reads the version before incoming data reaches the handler given at construction.
 * It also holds the packet its caller assembles with SetDataType, AddData and ClearBuffer. Open,
 * Close and the plug check share objLock, so a removal cannot close the port in the middle of
 * opening it.
 */
namespace ThinkPenSDK
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// USB 串口通讯类
    /// </summary>
    internal class USBController
    {
        #region 字段

        /// <summary>
        /// 设备插拔通知接口
        /// </summary>
        public ICommDeviceInterface commExecuteInterface;
        private SerialPort Port;
        private SerialDataReceivedEventHandler DataReceivedHandler;
        /// <summary>
        /// Passed to SerialPort.ReceivedBytesThreshold, so DataReceived fires once at least this
        /// many bytes are buffered.
        /// </summary>
        private int intCount;
        /// <summary>
        /// 端口名：环境变量 COMM_PORT，未设置时取第一个串口
        /// </summary>
        private string strPortName;
        private bool blnPresent;
        /// <summary>
        /// First runs one second after construction and then every second after that, on a
        /// thread-pool thread.
        /// </summary>
        private Timer tmWatch;
        private object objLock = new object();

        #endregion

        #region 属性

        /// <summary>
        /// 是否已连接
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this.Port != null && this.Port.IsOpen;
            }
        }

        /// <summary>
        /// 设备功能版本号
        /// </summary>
        public string TPVersion { get; private set; }

        /// <summary>
        /// 当前数据包：起始字节及其后至结束标记前的数据；无数据包时为 null
        /// </summary>
        public List<byte> Data { get; private set; }

        /// <summary>
        /// 当前数据包的数据源类型
        /// </summary>
        public DataSourceType DataType { get; private set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数，并开始每秒检测设备插拔
        /// </summary>
        public USBController(SerialDataReceivedEventHandler handler, int intCount)
        {
            this.DataReceivedHandler = handler;
            this.intCount = intCount;
            // The environment variable wins over detection. With neither, the name is null, the
            // device counts as absent and Open returns false.
            this.strPortName = Environment.GetEnvironmentVariable("COMM_PORT") ?? SerialPort.GetPortNames().FirstOrDefault();
            // Recording the state now keeps the first timer tick from reporting an arrival for a
            // device that was already there.
            this.blnPresent = this.IsPresent();
            this.tmWatch = new Timer(this.WatchPort, null, 1000, 1000);
        }

        #endregion

        #region 公开 方法

        /// <summary>
        /// 打开串口，发送检测命令并读取版本号，成功后才接收数据
        /// </summary>
        public bool Open()
        {
            lock (this.objLock)
            {
                // Closing first detaches the handler from any earlier port, so reopening never
                // leaves two ports delivering to it.
                this.ClosePort();
                try
                {
                    this.Port = new SerialPort(this.strPortName) { ReceivedBytesThreshold = this.intCount, ReadTimeout = 1000 };
                    this.Port.Open();
                    // Handshake: the Check code is written as text, and the reply line becomes
                    // TPVersion without its newline; it must arrive within the 1000 ms timeout. A
                    // device answering 1.0 followed by a newline gives 1.0.
                    this.Port.Write(SendCommandType.Check.GetCommandStatus());
                    this.TPVersion = this.Port.ReadLine();
                    // Attaching only after the reply means the version line is never seen by the
                    // data handler.
                    this.Port.DataReceived += this.DataReceivedHandler;
                    return true;
                }
                catch (Exception ex)
                {
                    Log.GetInstance().WriteMessage("Open Port Failed：" + ex.Message);
                    // Any failure, such as a missing port or a read timeout, leaves Port null and
                    // IsConnected false.
                    this.ClosePort();
                    return false;
                }
            }
        }

        /// <summary>
        /// 关闭串口并停止检测设备插拔
        /// </summary>
        public void Close()
        {
            lock (this.objLock)
            {
                this.tmWatch.Dispose();
                this.ClosePort();
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        public void SendMessage(string strMsg)
        {
            this.Port.Write(strMsg);
        }

        /// <summary>
        /// 读取所有待读数据
        /// </summary>
        public byte[] ReadData()
        {
            byte[] btData = new byte[this.Port.BytesToRead];
            int intRead = this.Port.Read(btData, 0, btData.Length);
            // Read may return fewer bytes than BytesToRead reported, so the array is cut to the
            // count actually read.
            return btData.Take(intRead).ToArray();
        }

        /// <summary>
        /// 以起始字节开始新数据包
        /// </summary>
        public void SetDataType(byte btStatus)
        {
            // GetDataType throws for an unknown start byte before either property is set, so in
            // that case the previous packet is kept.
            this.DataType = EnumDataConverter.GetDataType(btStatus);
            this.Data = new List<byte>() { btStatus };
        }

        /// <summary>
        /// 追加数据
        /// </summary>
        public void AddData(byte[] btData)
        {
            this.Data.AddRange(btData);
        }

        /// <summary>
        /// 清空数据包
        /// </summary>
        public void ClearBuffer()
        {
            this.Data = null;
        }

        /// <summary>
        /// 遥控器数据长度检测
        /// </summary>
        public bool ControllerDataCheck()
        {
            return this.Data != null && this.Data.Count == CommConstant.COMLENGTH_CONTROLLER;
        }

        #endregion

        #region 私有 方法

        private bool IsPresent()
        {
            return this.strPortName != null
                && (File.Exists(this.strPortName) || SerialPort.GetPortNames().Contains(this.strPortName));
        }

        private void ClosePort()
        {
            if (this.Port != null)
            {
                this.Port.DataReceived -= this.DataReceivedHandler;
                this.Port.Close();
                this.Port = null;
            }
        }

        /// <summary>
        /// 设备插拔检测：移除时关闭串口并通知，插入时通知
        /// </summary>
        private void WatchPort(object state)
        {
            lock (this.objLock)
            {
                bool blnNow = this.IsPresent();
                if (blnNow == this.blnPresent)
                {
                    return;
                }
                this.blnPresent = blnNow;
                if (!blnNow)
                {
                    // The port is closed before the notice, so IsConnected is already false when
                    // DeviceRemoved runs. An arrival does not reopen the port; the caller must
                    // open it again.
                    this.ClosePort();
                }
                Log.GetInstance().WriteMessage(blnNow ? "Device Arrivaled" : "Device Removed");
                if (this.commExecuteInterface != null)
                {
                    if (blnNow)
                    {
                        // Notices run on the timer thread while objLock is held. C# locks are
                        // reentrant, so a handler that calls Open on this thread does not
                        // deadlock, while other threads calling Open or Close wait until it
                        // returns.
                        this.commExecuteInterface.DeviceArrivaled();
                    }
                    else
                    {
                        this.commExecuteInterface.DeviceRemoved();
                    }
                }
            }
        }

        #endregion
    }
}
