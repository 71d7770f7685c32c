using System;

namespace ThinkPenSDK
{
    /// <summary>
    /// 蓝牙指令数据常量类
    /// </summary>
    internal static class CommConstant
    {
        /// <summary>
        /// Controller -> PC 的无效数据码
        /// </summary>
        public const string COMDATA_INVALID = "0";

        /// <summary>
        /// 广播接收数据源频道
        /// </summary>
        public const String COMDATA_CHANNEL = "02";

        /// <summary>
        /// Controller -> PC 的88指令的结尾口令
        /// </summary>
        public const int COMDATA_END = 0xff;

        /// <summary>
        /// Controller -> PC 的数据长度
        /// </summary>
        public const int COMLENGTH_CONTROLLER = 10;

        /// <summary>
        /// Receiver -> PC 的数据长度
        /// </summary>
        public const int COMLENGTH_UNOTE = 20;

        /// <summary>
        /// Write answer -> PC 的数据长度
        /// </summary>
        public const int COMLENGTH_WRITE = 32;

        /// <summary>
        /// Controller -> PC 私有模式标识
        /// </summary>
        public const String CONTROL_PRIVATE = "0";

        /// <summary>
        /// Controller -> PC 公有模式标识
        /// </summary>
        public const String CONTROL_PUBLIC = "1";

        /// <summary>
        /// Controller -> PC 单选模式标识
        /// </summary>
        public const String SELECT_SINGLESELECT = "1";

        /// <summary>
        /// Controller -> PC 多选模式标识
        /// </summary>
        public const String SELECT_MULTISELECT = "3";

        /// <summary>
        /// Controller -> PC 抢答模式标识
        /// </summary>
        public const String SELECT_NOANSWERSELECT = "4";

        /// <summary>
        /// Controller -> PC 无题型模式标识
        /// </summary>
        public const String SUBJECT_BLANK = "0";

        /// <summary>
        /// Controller/Receiver -> PC 时间（小时，分钟）的长度
        /// </summary>
        public const int LEN_TIME = 3;

        /// <summary>
        /// Controller/Receiver -> PC 时间（毫秒）的长度
        /// </summary>
        public const int LEN_MILLITIME = 6;

        /// <summary>
        /// Write answer -> PC sumpoint/vectorpoint长度
        /// </summary>
        public const int LEN_POINT = 4;

        /// <summary>
        /// Write answer -> PC 数据起始位置
        /// </summary>
        public const int POS_DATATYPE = 0;

        /// <summary>
        /// Controller/Receiver -> PC 数据模式ID的位置
        /// </summary>
        public const int POS_ID = 1;

        /// <summary>
        /// Controller -> PC 提交证书状态的位置
        /// </summary>
        public const int POS_STATUS = 2;

        /// <summary>
        /// Receiver -> PC 按键的位置
        /// </summary>
        public const int POS_BUTTON = 3;

        /// <summary>
        /// Receiver -> PC 数字的位置
        /// </summary>
        public const int POS_NUMBER = 4;

        /// <summary>
        /// Receiver -> PC 频道的位置
        /// </summary>
        public const int POS_RECEIVERCHANNEL = 3;

        /// <summary>
        /// Controller -> PC 频道的位置
        /// </summary>
        public const int POS_CHANNEL = 4;

        /// <summary>
        /// Controller/Receiver -> PC 时间的长度的位置
        /// </summary>
        public const int POS_TIME = 3;

        /// <summary>
        /// Controller/Receiver -> PC 作用模式的位置
        /// </summary>
        public const int POS_SELECT = 9;

        /// <summary>
        /// Controller -> PC 选项个数的位置
        /// </summary>
        public const int POS_CHOICENUM = 16;

        /// <summary>
        /// Controller -> PC 提交状态的位置
        /// </summary>
        public const int POS_OK = 15;

        /// <summary>
        /// Controller -> PC 数据模式类型的位置
        /// </summary>
        public const int POS_CONTROLLERTYPE = 1;
        /// <summary>
        /// Controller -> PC 数据模式ID的位置
        /// </summary>
        public const int POS_CONTROLLERMARK = 2;

        /// <summary>
        /// Write answer -> PC 书写数据ID的位置
        /// </summary>
        public const int POS_WRITEID = 1;

        /// <summary>
        /// Write answer -> PC 数据页码的位置
        /// </summary>
        public const int POS_WRITEPAGE = 2;

        /// <summary>
        /// Write answer -> PC 书写数据的位置
        /// </summary>
        public const int POS_WRITEDATA = 4;

        /// <summary>
        /// Write answer -> PC 数据结束
        /// </summary>
        public const int POS_WRITEEND = 32;

        /// <summary>
        /// Receiver -> PC 按键的数值
        /// </summary>
        public const int BUTTON_OK = 5;

    }
}
