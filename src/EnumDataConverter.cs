/*
 * Maps SDK enums to and from the bytes and text of the wire protocol. Outgoing commands become a
 * hexadecimal text header, and incoming packets are classified first by their start byte and then
 * by command bytes. Every method throws a Log data exception for a value it does not know, instead
 * of returning a default, and that exception's Source is tagged with the method's own name.
 */
namespace ThinkPenSDK
{
    using System;

    /// <summary>
    /// 枚举与通讯数据的转换类
    /// </summary>
    internal static class EnumDataConverter
    {
        #region 下发数据

        /// <summary>
        /// 获得命令头：两位大写十六进制；大于 0xFF 的命令码已是两字节的十六进制写法，原样发送
        /// </summary>
        public static string GetCommandStatus(this SendCommandType type)
        {
            // IsDefined rejects a value cast from an integer that no member has, so such a command
            // throws here rather than being sent.
            if (!Enum.IsDefined(typeof(SendCommandType), type))
            {
                throw Log.GetException(Log.DataException.GetCommandStatus, "未知的命令类型");
            }
            int intCode = (int)type;
            // A code of 0x43 is at most 0xFF and becomes the two-digit text 43. A larger code is
            // written in decimal as it is, so 2227 stays 2227 and is never turned into hex.
            return intCode > 0xFF ? intCode.ToString() : intCode.ToString("X2");
        }

        #endregion

        #region 接收数据

        /// <summary>
        /// 获得数据源的起始字节
        /// </summary>
        public static byte GetDataStatus(this DataSourceType type)
        {
            switch (type)
            {
                case DataSourceType.Receiver:
                    return 0x87;
                case DataSourceType.Controlloer:
                    return 0x88;
                case DataSourceType.Write:
                    return 0x89;
                default:
                    throw Log.GetException(Log.DataException.GetDataStatus, "未知的数据类型");
            }
        }

        /// <summary>
        /// 由起始字节获得数据源类型
        /// </summary>
        public static DataSourceType GetDataType(byte btStatus)
        {
            // Reverse lookup through GetDataStatus: 0x88 matches Controlloer, and a byte no value
            // maps to, such as the 0xFF end marker, falls through to the throw.
            foreach (DataSourceType type in Enum.GetValues(typeof(DataSourceType)))
            {
                if (type.GetDataStatus() == btStatus)
                {
                    return type;
                }
            }
            throw Log.GetException(Log.DataException.GetDataType, "未知的数据类型");
        }

        /// <summary>
        /// 获得控制模式的数据码：CONTROL_PRIVATE / CONTROL_PUBLIC 的字符值
        /// </summary>
        public static int GetControlModeStatus(this ControllerMode mode)
        {
            switch (mode)
            {
                case ControllerMode.Private:
                    // The mode code is the character code of the constant's first character.
                    // GetControlMode compares against these same results, so decoding always
                    // matches encoding.
                    return CommConstant.CONTROL_PRIVATE[0];
                case ControllerMode.Public:
                    return CommConstant.CONTROL_PUBLIC[0];
                default:
                    throw Log.GetException(Log.DataException.GetControlModeStatus, "分析控制模式错误");
            }
        }

        /// <summary>
        /// 由数据码获得控制模式
        /// </summary>
        public static ControllerMode GetControlMode(this int intStatus)
        {
            if (intStatus == ControllerMode.Private.GetControlModeStatus())
            {
                return ControllerMode.Private;
            }
            if (intStatus == ControllerMode.Public.GetControlModeStatus())
            {
                return ControllerMode.Public;
            }
            throw Log.GetException(Log.DataException.GetControlMode, "未知的控制模式");
        }

        /// <summary>
        /// 获得遥控器命令类型
        /// </summary>
        public static ControllerCommandType GetControllerType(this int intStatus)
        {
            if (!Enum.IsDefined(typeof(ControllerCommandType), intStatus))
            {
                throw Log.GetException(Log.DataException.GetControllerType, "未知的教鞭状态");
            }
            return (ControllerCommandType)intStatus;
        }

        /// <summary>
        /// 获得作答器命令类型
        /// </summary>
        public static ReceiverCommandType GetUNoteType(byte btStatus)
        {
            // The byte is widened to int for the check. An undefined command byte such as 0x63
            // throws here.
            if (!Enum.IsDefined(typeof(ReceiverCommandType), (int)btStatus))
            {
                throw Log.GetException(Log.DataException.GetUNoteType, "未知的作答器命令类型");
            }
            return (ReceiverCommandType)btStatus;
        }

        /// <summary>
        /// 获得配置类型：与 ReceiverCommandType.ConfigCallback / ConfigApply 的值相同
        /// </summary>
        public static ConfigType GetConfigType(byte btStatus)
        {
            // Both cases are byte values of ReceiverCommandType members, so the command byte of a
            // config packet decodes here directly.
            switch (btStatus)
            {
                case (byte)ReceiverCommandType.ConfigCallback:
                    return ConfigType.Callback;
                case (byte)ReceiverCommandType.ConfigApply:
                    return ConfigType.Apply;
                default:
                    throw Log.GetException(Log.DataException.GetConfigType, "未知的配置类型");
            }
        }

        #endregion
    }
}
