/*
 * Drives a pen system over a serial USB link or a Wi-Fi link, chosen by blnCommMode. The Send
 * overloads turn command models into text and pass it to the active transport. Incoming serial
 * bytes are framed by start and end markers and buffered in the USB controller. Each finished
 * packet is decoded as controller, receiver, handwriting or configuration data and raised as an
 * event. Callers initialize, open, send and receive, then call ConnectDispose; Receive gates every
 * incoming handler. The last configuration a device reports is kept in configModel and supplies
 * the current values that configuration commands send next to the new ones.
 */
namespace ThinkPenSDK
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Text;
    using Models.CommandModels;
    using Models.DataModels;
    /// <summary>
    /// ThinkPen控制类
    /// </summary>
    public class ThinkPenController
    {
        #region 委托定义

        /// <summary>
        /// Handler shapes for the five events below: controller status, receiver commands,
        /// handwriting points, configuration reports and exceptions raised while receiving.
        /// </summary>
        public delegate void ExecuteControllerEvent(ControllerCommandType Type);
        public delegate void ExecuteReceiverEvent(ReceiverCommandModel CommandModel);
        public delegate void ExecuteWriteEvent(WriteDataModel ptWrite);
        public delegate void ExecuteConfigEvent(DeviceConfigCommandModel ConfigModel);
        public delegate void ExecuteExceptionEvent(Exception ex);

        #endregion

        #region 事件

        /// <summary>
        /// Raised synchronously from the receive path and each checked for null first, so a packet
        /// that arrives with no subscriber is decoded and then dropped.
        /// </summary>
        public event ExecuteControllerEvent ControllerDataReceived;
        public event ExecuteReceiverEvent ReceiverDataReceived;
        public event ExecuteWriteEvent WriteDataReceived;
        public event ExecuteConfigEvent ConfigDataReceived;
        public event ExecuteExceptionEvent ExceptionThrowed; 

        #endregion

        #region 常量

        /// <summary>
        /// Registry paths under the USB enumeration key for two vendor and product ID pairs.
        /// </summary>
        private const string REG_COMPATH = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_10c4&Pid_ea60";
        private const string REG_VIRTUALCOMPATH = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_0483&Pid_5740";
        private const string ERROR_GET_COMM = "错误:未知的串口类型";
        private const string ERROR_INIT_COMM = "错误:未检测到主控机或端口已被占用";
        private const string ERROR_INIT_WIFI = "错误:初始化无线连接失败";

        #endregion

        #region 字段

        /// <summary>
        /// Only the transport selected by blnCommMode is used; the USB controller also holds the
        /// partial packet being assembled and its data type.
        /// </summary>
        private WifiController Wifi;
        private USBController Usb;
        /// <summary>
        /// Shared instance handed out by GetInstance; objLock guards its creation.
        /// </summary>
        private static ThinkPenController instance = null;
        private static object objLock = new object();
        /// <summary>
        /// Last configuration reported by a device. ExecuteConfigData replaces it and
        /// Send(SendConfigCommandModel) reads it as the current values, so it stays null until such
        /// a report arrives.
        /// </summary>
        private DeviceConfigCommandModel configModel = null;
        /// <summary>
        /// True selects the Wi-Fi transport, false the USB one; it starts false.
        /// </summary>
        private bool blnCommMode = false;
        private string tpVersion;

        #endregion

        #region 属性 

        /// <summary>
        /// 是否接收数据{ get; set; }
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Receive { get; set; }
        /// <summary>
        /// 设备功能版本号
        /// </summary>
        public string TPVersion
        {
            get
            {
                return this.tpVersion;
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数 初始化 ThinkPenController 的新实例
        /// </summary>
        public ThinkPenController()
        {
        } 
        #endregion

        #region 公开 方法 

        /// <summary>
        /// Creates the shared instance on the first call, under a lock so that concurrent first
        /// calls get the same object. The constructor is public as well, so other instances can
        /// still be made directly.
        /// </summary>
        public static ThinkPenController GetInstance()
        {
            lock (ThinkPenController.objLock)
            {
                if (instance == null)
                {
                    instance = new ThinkPenController();
                }
                return instance;
            }
        }

        /// <summary>
        /// 建立连接
        /// </summary>
        public void ConnectInitialize(DeviceType Device, ICommDeviceInterface Interface, int intCount)
        {
            string strComName = string.Empty;
            // An unknown device type throws before a USB controller is created, which leaves any
            // earlier Usb in place.
            switch (Device)
            {
                case DeviceType.Controller:
                    strComName = "Silicon Labs CP210x USB to UART Bridge";
                    break;
                case DeviceType.Receiver:
                    strComName = "Prolific USB-to-Serial Comm Port";
                    break;
                default:
                    throw Log.GetException(Log.NormalException.ThinkPenCommExecute, ERROR_GET_COMM);
            }
            // ReceiveCommMessage becomes the data callback of the new USB controller, and intCount
            // is passed through unchanged. This must run before ConnectOpen in USB mode, which
            // dereferences Usb.
            this.Usb = new USBController(this.ReceiveCommMessage, intCount);
            Usb.commExecuteInterface = Interface;
        }

        public void ConnectOpen()
        {
            // Wi-Fi mode starts receiving with ReceiveWifiMessage as the callback; USB mode opens
            // the port and throws if opening fails.
            if (blnCommMode)
            {
                Wifi.StartReceive(this.ReceiveWifiMessage);
            }
            else
            {
                if (!Usb.Open())
                {
                    throw Log.GetException(Log.NormalException.ThinkPenCommExecute, ERROR_INIT_COMM);
                }
                // The version is copied from the USB controller after the port opens; TPVersion
                // returns this copy.
                tpVersion = Usb.TPVersion;
            }
            // Set last: the receive handlers return at once while Receive is false.
            Receive = true;
        }

        public void ConnectDispose()
        {
            try
            {
                // The shared log is disposed before the transport is closed; a failure in either
                // step is rethrown through the log as a HardwareDispose exception.
                Log.GetInstance().Dispose();
                if (blnCommMode)
                {
                    if (Wifi != null)
                    {
                        Wifi.Dispose();
                    }
                }
                else
                {
                    if (Usb != null)
                    {
                        Usb.Close();
                    }
                }
                // Receive is cleared only after closing succeeds, so after a failed close incoming
                // data is still processed.
                Receive = false;
            }
            catch (Exception ex)
            {
                throw Log.GetInstance().WriteException(Log.NormalException.HardwareDispose, ex);
            }
        }

        /// <summary>
        /// 判断链接状态
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                // A missing Wifi or Usb object counts as not connected; errors from the
                // transport's own check are rethrown as IsConnected exceptions.
                if (blnCommMode)
                {
                    return Wifi != null && Wifi.IsConnected;
                }
                else
                {
                    if (Usb == null)
                    {
                        return false;
                    }
                    return Usb.IsConnected;
                }
            }
            catch (Exception ex)
            {
                throw Log.GetInstance().WriteException(Log.NormalException.IsConnected, ex);
            }
        }

        /// <summary>
        /// 发送主控命令
        /// </summary>
        public void Send(SendCommonCommandModel model)
        {
            try
            {
                // Sends only the command's status text. Overloads are chosen at compile time, so a
                // choice or config model held in a SendCommonCommandModel variable comes here and
                // its extra fields are not sent.
                SendMessage(model.CommandType.GetCommandStatus());
            }
            catch (Exception ex)
            {
                // The exception's Source names the step that failed: send failures are rewrapped
                // with their message, status lookup failures are logged with the command type
                // number, and anything else is logged as it is. The other two overloads end with
                // the same mapping.
                switch (ex.Source)
                {
                    case "SendMessage":
                        ex = Log.GetException(Log.NormalException.Send, "发送请求失败：" + ex.Message);
                        break;
                    case "GetCommandStatus":
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex, (int)model.CommandType);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex);
                        break;
                }
                throw ex;
            }
        }

        /// <summary>
        /// 发送选择题指令
        /// </summary>
        public void Send(SendChoiceCommandModel model)
        {
            try
            {
                // Begin and end commands for single and multiple choice put the right answer after
                // the status text; a null RightAnswer appends nothing.
                switch (model.CommandType)
                {
                    case SendCommandType.SingleChoiceEnd:
                    case SendCommandType.MultiChoiceEnd:
                    case SendCommandType.SingleChoiceBegin:
                    case SendCommandType.MultiChoiceBegin:
                        SendMessage(model.CommandType.GetCommandStatus() + model.RightAnswer);
                        break;
                    case SendCommandType.GroupChoiceBegin:
                        // Group choice puts the count, padded to at least two digits, before the
                        // answer: Count 3 gives "03", and a count of 100 or more keeps all its
                        // digits because PadLeft never truncates.
                        SendMessage(model.CommandType.GetCommandStatus() + model.Count.ToString().PadLeft(2, '0') + model.RightAnswer);
                        break;
                    default:
                        throw Log.GetException(Log.NormalException.Send, "无效的命令类型");
                }
            }
            catch (Exception ex)
            {
                switch (ex.Source)
                {
                    case "SendMessage":
                        ex = Log.GetException(Log.NormalException.Send, "发送请求失败：" + ex.Message);
                        break;
                    case "GetCommandStatus":
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex, (int)model.CommandType);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex);
                        break;
                }
                throw ex;
            }
        }

        /// <summary>
        /// 发送配置命令
        /// </summary>
        public void Send(SendConfigCommandModel model)
        {
            try
            {
                Validation_Result res = null;
                switch (model.CommandType)
                {
                    case SendCommandType.ConfigReceiver:
                        
                        // The old receiver number comes from the last configuration report, so a
                        // receiver report must have arrived first; with no report stored, or a
                        // controller report stored, this line throws.
                        res = Validations.ReveicerNumberValidation("原接收器编号", ((ReceiverConfigDataModel)this.configModel.ConfigData).ReceiverNumber);

                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }
                        // ConfigInfo must be a ReceiverConfigDataModel here, or the cast throws.
                        res = Validations.ReveicerNumberValidation("新接收器编号", ((ReceiverConfigDataModel)model.ConfigInfo).ReceiverNumber);
                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }

                        // Layout: status, new number, old number, then the channel constant, with
                        // both numbers padded to two digits; new 5 and old 12 give status + "05" +
                        // "12" + COMDATA_CHANNEL.
                        StringBuilder sbReceiver = new StringBuilder();
                        sbReceiver.Append(model.CommandType.GetCommandStatus());
                        sbReceiver.Append(((ReceiverConfigDataModel)model.ConfigInfo).ReceiverNumber.ToString().PadLeft(2, '0'));
                        sbReceiver.Append(((ReceiverConfigDataModel)this.configModel.ConfigData).ReceiverNumber.ToString().PadLeft(2, '0'));
                        sbReceiver.Append(CommConstant.COMDATA_CHANNEL);
                        this.SendMessage(sbReceiver.ToString());
                        break;

                    case SendCommandType.ConfigChannel:

                       // Both the stored channel and the requested one must lie in the channel
                       // range; the first that fails throws with the validator's error text and
                       // nothing is sent.
                       res = Validations.ChannelValidation("原组网频道", this.configModel.ConfigData.Channel);

                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }
                        res = Validations.ChannelValidation("新组网频道", model.ConfigInfo.Channel);
                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }

                        // Same layout as the receiver case, with channels: new 3 and current 10
                        // give status + "03" + "10" + COMDATA_CHANNEL.
                        StringBuilder sbChannel = new StringBuilder();
                        sbChannel.Append(model.CommandType.GetCommandStatus());
                        sbChannel.Append(model.ConfigInfo.Channel.ToString().PadLeft(2, '0'));
                        sbChannel.Append(this.configModel.ConfigData.Channel.ToString().PadLeft(2, '0'));
                        sbChannel.Append(CommConstant.COMDATA_CHANNEL);
                        this.SendMessage(sbChannel.ToString());
                        break;

                    case SendCommandType.ConfigController:
                        // This case checks only the channels, against the channel range, and the
                        // casts below need both the stored report and ConfigInfo to be controller
                        // configurations.
                        res = Validations.ChannelValidation("原遥控器编号", this.configModel.ConfigData.Channel);
                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }
                        res = Validations.ChannelValidation("新遥控器编号", model.ConfigInfo.Channel);
                        if (!res.IsPassed)
                        {
                            throw Log.GetException(Log.NormalException.Send, res.Error);
                        }

                        // This layout differs from the other two: new mode, new channel, the
                        // channel constant, then the current mode and current channel, with no
                        // constant at the end.
                        StringBuilder sbController = new StringBuilder();
                        sbController.Append(SendCommandType.ConfigController.GetCommandStatus());
                        // The mode is written as its GetHashCode() number, without padding.
                        sbController.Append(((ControllerConfigDataModel)model.ConfigInfo).ControllerMode.GetHashCode());
                        sbController.Append(model.ConfigInfo.Channel.ToString().PadLeft(2, '0'));
                        sbController.Append(CommConstant.COMDATA_CHANNEL);
                        sbController.Append(((ControllerConfigDataModel)this.configModel.ConfigData).ControllerMode.GetHashCode());
                        sbController.Append(this.configModel.ConfigData.Channel.ToString().PadLeft(2, '0'));
                        this.SendMessage(sbController.ToString());
                        break;
                    default:
                        throw Log.GetException(Log.NormalException.Send, "无效的命令类型");
                }
            }
            catch (Exception ex)
            {
                switch (ex.Source)
                {
                    case "SendMessage":
                        ex = Log.GetException(Log.NormalException.Send, "发送请求失败：" + ex.Message);
                        break;
                    case "GetCommandStatus":
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex, (int)model.CommandType);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex);
                        break;
                }
                throw ex;
            }
        }

        /// <summary>
        /// 写入日志信息
        /// </summary>
        public void WriteLog(string strMessage)
        {
            Log.GetInstance().WriteMessage(strMessage);
        }

        /// <summary>
        /// 写入错误信息
        /// </summary>
        public void WriteErrorLog(string strSource, string strMessage)
        {
            // The line written is "Error In " + source + "：" + message.
            Log.GetInstance().WriteMessage("Error In " + strSource + "：" + strMessage);
        }

        #endregion

        #region 私有 方法

        /// <summary>
        /// 发送信息
        /// </summary>
        private void SendMessage(string strMsg)
        {
            try
            {
                // Goes to whichever transport blnCommMode selects; transport errors are rethrown
                // as SendMessage exceptions, which the Send overloads then sort by Source.
                if (blnCommMode)
                {
                    Wifi.SendMessage(strMsg);
                }
                else
                {
                    Usb.SendMessage(strMsg);
                }
            }
            catch (Exception ex)
            {
                throw Log.GetInstance().WriteException(Log.NormalException.SendMessage, ex);
            }
        }

        private void ReceiveWifiMessage(IAsyncResult ar)
        {
            // Callbacks are ignored while Receive is false; errors are passed to ExceptionThrowed
            // and not thrown, with errors from the named decoding steps rewrapped from their
            // message and others logged.
            if (!this.Receive)
            {
                return;
            }
            try
            {
            }
            catch (Exception ex)
            {
                switch (ex.Source)
                {
                    case "ExecuteControllerData":
                    case "ExecuteUNoteData":
                    case "ExecuteWriteData":
                        ex = Log.GetException(Log.NormalException.ReceiveWifiMessage, ex.Message);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ReceiveWifiMessage, ex);
                        break;
                }
                if (ExceptionThrowed != null)
                {
                    ExceptionThrowed(ex);
                }
            }
        }

        private void ReceiveCommMessage(object sender, SerialDataReceivedEventArgs e)
        {
            // Serial data handler: it returns at once while Receive is false; otherwise it reads
            // the bytes the USB controller holds and passes them to the packet parser.
            if (!this.Receive)
            {
                return;
            }
            try
            {
                var value = Usb.ReadData();
                Log.GetInstance().WriteMessage("Received Data: Length =" + value.Length);
                this.ExecuteUSBReceiveData(value);
            }
            catch (Exception ex)
            {
                // Parser errors are rewrapped from their message and others are logged; either way
                // they reach callers only through ExceptionThrowed, so with no subscriber they go
                // no further.
                switch (ex.Source)
                {
                    case "ExecuteUSBReceiveData":
                        ex = Log.GetException(Log.NormalException.ReceiveCommMessage, ex.Message);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ReceiveCommMessage, ex);
                        break;
                }
                if (ExceptionThrowed != null)
                {
                    ExceptionThrowed(ex);
                }
            }
        }

        /// <summary>
        /// 获得开始标记
        /// </summary>
        private int GetDataStartFlag(byte[] btData)
        {
            try
            {
                // Finds the first byte equal to the receiver, controller or write marker. When
                // none matches, including on an empty array, FirstOrDefault yields null and
                // reading .index throws, and the catch turns that into -1.
                return btData.Select((p, index) => new { p, index }).
                        FirstOrDefault(p => p.p == DataSourceType.Receiver.GetDataStatus()
                                         || p.p == DataSourceType.Controlloer.GetDataStatus()
                                         || p.p == DataSourceType.Write.GetDataStatus()).index;
            }
            catch
            {
                return -1;
            }

        }

        /// <summary>
        /// 获得结束标记
        /// </summary>
        private int GetDataEndFlag(byte[] btData)
        {
            try
            {
                // Same approach for the end marker: the index of the first COMDATA_END byte, or -1
                // when there is none.
                return btData.Select((p, index) => new { p, index })
                             .FirstOrDefault(p => p.p == CommConstant.COMDATA_END).index;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Splits received chunks into packets across calls, using the USB controller's buffer as
        /// state. With no open packet it looks for a start marker; otherwise it appends bytes up to
        /// an end marker, dispatches the finished packet by type and parses the rest again. Each
        /// recursive call gets a strictly shorter array, so the recursion ends.
        /// </summary>
        private void ExecuteUSBReceiveData(byte[] btData)
        {
            
            Log.GetInstance().WriteMessage("ExecuteReceiveBytes...");
            try
            {
                if (Usb.Data == null)
                {
                    // Bytes before the start marker are dropped, and a chunk with no marker is
                    // discarded entirely.
                    int intStartIndex = this.GetDataStartFlag(btData);
                    if (intStartIndex != -1)
                    {
                        // The marker byte sets the packet type and is not stored; the bytes after
                        // it go through the recursive call.
                        Usb.SetDataType(btData[intStartIndex]);
                        this.ExecuteUSBReceiveData(btData.Skip(intStartIndex + 1).ToArray());
                    }
                    return;
                }

                // With a packet open, a chunk without an end marker is appended whole and the
                // packet waits for later chunks.
                int intEndIndex = this.GetDataEndFlag(btData);
                if (intEndIndex == -1)
                {
                    Usb.AddData(btData);
                    return;
                }

                // Only the bytes before the end marker are appended; the marker itself is neither
                // stored nor passed on.
                Usb.AddData(btData.Take(intEndIndex).ToArray());

                if (Usb.Data != null)
                {
                    switch (Usb.DataType)
                    {
                        case DataSourceType.Receiver:
                            this.ExecuteUNoteData(Usb.Data);
                            break;
                        case DataSourceType.Controlloer:
                            // A controller packet is decoded only if the USB controller's check on
                            // it succeeds; otherwise it raises nothing and the buffer is still
                            // cleared.
                            if (Usb.ControllerDataCheck())
                            {
                                this.ExecuteControllerData(Usb.Data);
                            }
                            break;
                        case DataSourceType.Write:
                            this.ExecuteWriteData(Usb.Data);
                            break;
                        default:
                            break;
                    }
                    // Clearing returns to the "no packet open" state before the remainder is
                    // parsed. If a handler throws, the catch below clears the buffer instead.
                    Usb.ClearBuffer();
                    Log.GetInstance().WriteMessage("Buffer Cleared");
                }

                // Whatever follows the end marker is parsed as a new chunk, so one read can carry
                // several packets: for start S, payload p, end E and trailing q, p is dispatched
                // and q is then scanned for a new start marker.
                this.ExecuteUSBReceiveData(btData.Skip(intEndIndex + 1).ToArray());
            }
            catch (Exception ex)
            {
                // Any failure drops the partial packet, so the next chunk begins with a search for
                // a start marker; the exception is then rewrapped and rethrown to the caller.
                Usb.ClearBuffer();
                switch (ex.Source)
                {
                    case "GetDataType":                 //数据类型获取错误
                    case "UnknownDataType":             //未知的数据类型
                    case "ExecuteControllerData":       //遥控器数据处理错误
                    case "ExecuteUNoteData":           //接收器数据处理错误
                    case "ExecuteWriteData":            //书写笔数据处理错误
                         ex = Log.GetException(Log.NormalException.ExecuteUSBReceiveData, ex.Message);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUSBReceiveData, ex);
                        break;
                }
                throw ex;
            }
        }

        private void ExecuteControllerData(List<byte> lstController)
        {
            Log.GetInstance().WriteMessage("ExecuteControllerData...");
            // Byte 1 holds the controller status. It is read outside the try, so a packet too
            // short to have it fails in the caller's handling instead.
            int intStatus = lstController[1];
            try
            {
                // A status equal to the Private or Public mode value marks a configuration report,
                // not a button press.
                if (intStatus.Equals(ControllerMode.Private.GetControlModeStatus())
                    || intStatus.Equals(ControllerMode.Public.GetControlModeStatus()))
                {
                    this.ExecuteConfigData(lstController);
                }
                else
                {
                    if (ControllerDataReceived != null)
                    {
                        Log.GetInstance().WriteMessage("Output ControllerExecute：" + intStatus);
                        // Any other status is mapped to a ControllerCommandType; the mapping, log
                        // line and event happen only when someone subscribes.
                        ControllerDataReceived(intStatus.GetControllerType());
                    }
                    Log.GetInstance().WriteMessage("ExecuteControllerData Success");
                }
            }
            catch (Exception ex)
            {
                // Errors from the configuration step are rewrapped from their message; mode and
                // status mapping errors are logged with the status byte.
                switch (ex.Source)
                {
                    case "ExecuteConfigData":
                        ex = Log.GetException(Log.NormalException.ExecuteControllerData, ex.Message);
                        break;
                    case "GetControlModeStatus": //分析控制模式错误
                    case "GetControllerType": //未知 的教鞭状态
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteControllerData, ex, intStatus);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteControllerData, ex);
                        break;
                }
                throw ex;
            }
        }

        private void ExecuteUNoteData(List<byte> btUNote)
        {
            Log.GetInstance().WriteMessage("ExecuteUNoteData...");
            // Byte 1 is the receiver number and byte 2 the command; a receiver number of 0 makes
            // the packet be ignored without an event.
            int intReceiverNumber = btUNote[1];
            if (intReceiverNumber < 1)
            {
                return;
            }
            try
            {
                // The command byte is mapped before dispatch; an unknown value fails with Source
                // GetUNoteType and is logged with that byte.
                ReceiverCommandType commandType = EnumDataConverter.GetUNoteType(btUNote[2]);
                switch (commandType)
                {
                    case ReceiverCommandType.ConfigCallback:
                    case ReceiverCommandType.ConfigApply:
                        this.ExecuteConfigData(btUNote);
                        break;
                    case ReceiverCommandType.Submit:
                        ReceiverButton btn = new ReceiverButton();
                        try
                        {
                            // Casting a byte to the enum does not check that the value is defined,
                            // so this catch only sees failures from reading the list; it re-raises
                            // them with Source "GetButtonType" for the outer handler.
                            btn = (ReceiverButton)btUNote[CommConstant.POS_BUTTON];
                        }
                        catch
                        {
                            var ex = new Exception("未知的按键类型");
                            ex.Source = "GetButtonType";
                            throw ex;
                        }

                        if (ReceiverDataReceived != null)
                        {
                            Log.GetInstance().WriteMessage("Output ControllerExecute：" + commandType);
                            // Submit events carry the button and the number at POS_NUMBER;
                            // ChoiceAnswer stays null and ChoiceTime stays 0.
                            ReceiverDataReceived(new ReceiverCommandModel()
                            {
                                CommandType = commandType,
                                ReceiverNumber = intReceiverNumber,
                                Button = btn,
                                ChoiceNumber = btUNote[CommConstant.POS_NUMBER]
                            });
                        }
                        break;
                    case ReceiverCommandType.Answer:
                        // Answer packets are decoded from their time and selection bytes: the
                        // first LEN_MILLITIME digits become the time and the rest become the
                        // answer text.
                        var strSelect = GetSelectInfo(btUNote);
                        var strAnswer = GetSelectAnswer(strSelect);
                        int intTime = GetSelectTime(strSelect);
                        int intChoiceNumber = GetChoiceNumber(btUNote);
                        if (ReceiverDataReceived != null)
                        {
                            Log.GetInstance().WriteMessage("Output ControllerExecute：" + commandType);
                            ReceiverDataReceived(new ReceiverCommandModel()
                            {
                                CommandType = commandType,
                                ReceiverNumber = intReceiverNumber,
                                ChoiceNumber = intChoiceNumber,
                                ChoiceAnswer = strAnswer,
                                ChoiceTime = intTime
                            });
                        }
                        break;
                    // Check events carry only the command and the receiver number.
                    case ReceiverCommandType.Check:
                        if (ReceiverDataReceived != null)
                        {
                            Log.GetInstance().WriteMessage("Output ControllerExecute：" + commandType);
                            ReceiverDataReceived(new ReceiverCommandModel()
                            {
                                CommandType = commandType,
                                ReceiverNumber = intReceiverNumber
                            });
                        }
                        break;
                    default:
                        break;
                }
                Log.GetInstance().WriteMessage("ExecuteUNoteData Success");
            }
            catch (Exception ex)
            {
                // Button and command failures are logged with the byte that caused them;
                // configuration failures are rewrapped from their message.
                switch (ex.Source)
                {
                    case "ExecuteConfigData":
                        ex = Log.GetException(Log.NormalException.ExecuteUNoteData, ex.Message);
                        break;
                    case "GetButtonType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex, btUNote[CommConstant.POS_BUTTON]);
                        break;
                    case "GetUNoteType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex, btUNote[2]);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex);
                        break;
                }
                throw ex;
            }
        }

        private void ExecuteWriteData(List<byte> lstWrite)
        {
            Log.GetInstance().WriteMessage("ExecuteWriteData...");
            try
            {
                // Handwriting layout: receiver number and page at fixed positions, then one point
                // every LEN_POINT bytes, starting at POS_WRITEDATA.
                int intReceiverNumber = lstWrite[CommConstant.POS_WRITEID];
                int intPageIndex = lstWrite[CommConstant.POS_WRITEPAGE];
                for (int i = CommConstant.POS_WRITEDATA; i < lstWrite.Count - 1; i += CommConstant.LEN_POINT)
                {
                    // Each coordinate is two 7-bit bytes, high then low: bytes 3 and 5 give 3 ×
                    // 128 + 5 = 389.
                    StylusPoint xPoint = new StylusPoint(lstWrite[i] * 128 + lstWrite[i + 1], lstWrite[i + 2] * 128 + lstWrite[i + 3]);
                    // Without a subscriber the points are still decoded, but they are neither
                    // logged nor raised.
                    if (WriteDataReceived != null)
                    {
                        Log.GetInstance().WriteMessage("Output Point：" + xPoint.X + "," + xPoint.Y);
                        // An X above 16383 means the high X byte is 128 or more. 16384 (128 × 128)
                        // is then taken off both axes and the point is marked as not writing: X
                        // bytes 130 and 4 give 16644, which is reported as 260 with IsWrite false.
                        if (xPoint.X > 16383)
                        {
                            xPoint.X = xPoint.X - 16384;
                            xPoint.Y = xPoint.Y - 16384;
                            WriteDataReceived(new WriteDataModel() { ReceviePoint = xPoint, IsWrite = false, ReceiverNumber = intReceiverNumber, Page = intPageIndex });
                        }
                        else
                        {
                            WriteDataReceived(new WriteDataModel() { ReceviePoint = xPoint, IsWrite = true, ReceiverNumber = intReceiverNumber, Page = intPageIndex });
                        }
                    }
                }

                Log.GetInstance().WriteMessage("ExecuteWriteData Success");
            }
            catch (Exception ex)
            {
                ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteWriteData, ex);
                throw ex;
            }
        }

        private void ExecuteConfigData(List<byte> lstConfig)
        {
            // Byte 2 gives the configuration type.
            ConfigType configType = EnumDataConverter.GetConfigType(lstConfig[2]);
            this.configModel = null;

            if (configModel != null && configModel.ConfigType == configType)
            {
                return;
            }

            try
            {
                // Every report replaces the stored model, which Send(SendConfigCommandModel) then
                // reads as the current settings. Byte 0 is the source type and byte 4 the channel
                // kept on the command model.
                configModel = new DeviceConfigCommandModel();
                configModel.DataType = EnumDataConverter.GetDataType(lstConfig[0]);
                configModel.ConfigType = configType;
                configModel.Channel = lstConfig[4];

                // CreateNew takes byte 1 as the code and byte 3 as the channel. A controller's
                // code becomes a ControllerMode and a receiver's becomes its receiver number; any
                // other source type throws.
                configModel.ConfigData = new ConfigDataModel()
                    .CreateNew(configModel.DataType, lstConfig[1], lstConfig[3]);
                if (ConfigDataReceived != null)
                {
                    Log.GetInstance().WriteMessage("Output Config...");
                    ConfigDataReceived(configModel);
                }
                Log.GetInstance().WriteMessage("ExecuteConfigData Success");
            }
            catch (Exception ex)
            {
                // Each conversion error is logged together with the byte it came from.
                switch (ex.Source)
                {
                    case "GetDataType":         //未知的数据类型
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[0]);
                        break;
                    case "GetConfigType":       //未知的配置类型
                    case "AnalysisConfigType":  //分析配置类型错误
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[2]);
                        break;
                    case "GetControlMode":      //未知的控制模式
                    case "AnalysisControlMode": //分析控制模式错误
                    case "GetUNumber":          //无效的设备编号
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[1]);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex);
                        break;
                }
                throw ex;
            }
        }

        private string GetSelectInfo(List<byte> lstData)
        {
            string str = string.Empty;

            // Builds a digit string from the bytes' decimal text: every time byte from POS_TIME up
            // to POS_SELECT, then selection bytes up to index 14 until a zero byte. Widths vary,
            // so bytes 0, 5 and 12 give "0512".
            for (int i = CommConstant.POS_TIME; i < CommConstant.POS_SELECT; i++)
            {
                 str += lstData[i].ToString();
            }
            for (int j = CommConstant.POS_SELECT; j < 15; j++)
            {
                // Comparing the text with "0" is the same as testing the byte for zero.
                if (lstData[j].ToString().Equals("0"))
                {
                    break;
                }
                str += lstData[j].ToString();
            }

            return str;
        }

        private string GetSelectAnswer(string strSelectInfo)
        {
            // Everything after the first LEN_MILLITIME characters is the answer; a shorter string
            // gives an empty answer.
            return strSelectInfo.Length < CommConstant.LEN_MILLITIME ? string.Empty : strSelectInfo.Substring(CommConstant.LEN_MILLITIME);
        }

        private int GetSelectTime(string strSelectInfo)
        {
            try
            {
                // The first LEN_MILLITIME characters are parsed as an integer; a shorter or
                // non-numeric string gives 0.
                return Convert.ToInt32(strSelectInfo.Substring(0, CommConstant.LEN_MILLITIME));
            }
            catch
            {
                return 0;
            }
        }

        private int GetChoiceNumber(List<byte> lstData)
        {
            // The choice number is byte 16 widened to int; a shorter packet throws.
            return Convert.ToInt32(lstData[16]);
        }
        #endregion
    }
}
