/*
 * Writes timestamped lines to one log file per day and builds the exceptions the SDK throws,
 * putting the source enum's name in Source. A single lazily created instance is shared. One static
 * lock guards both its creation and every write, so lines from different threads never interleave
 * within the file.
 */
namespace ThinkPenSDK
{
    using System;
    using System.IO;

    /// <summary>
    /// 日志类
    /// </summary>
    internal class Log : IDisposable
    {
        #region 枚举定义

        /// <summary>
        /// 一般异常来源
        /// </summary>
        public enum NormalException
        {
            ThinkPenCommExecute,
            HardwareDispose,
            IsConnected,
            Send,
            SendMessage,
            ReceiveWifiMessage,
            ReceiveCommMessage,
            ExecuteUSBReceiveData,
            ExecuteControllerData,
            ExecuteUNoteData,
            ExecuteWriteData,
            ExecuteConfigData
        }

        /// <summary>
        /// 数据异常来源
        /// </summary>
        public enum DataException
        {
            AnalysisControlMode,
            GetCommandStatus,
            GetDataStatus,
            GetDataType,
            GetControlModeStatus,
            GetControlMode,
            GetControllerType,
            GetUNoteType,
            GetConfigType
        }

        #endregion

        #region 字段

        /// <summary>
        /// Shared instance: null until the first GetInstance call, and null again after that
        /// instance is disposed.
        /// </summary>
        private static Log instance = null;
        private static object objLock = new object();

        #endregion

        #region 公开 方法

        /// <summary>
        /// 获得日志实例，释放后再次获取时重新创建
        /// </summary>
        public static Log GetInstance()
        {
            lock (Log.objLock)
            {
                if (instance == null)
                {
                    instance = new Log();
                }
                return instance;
            }
        }

        /// <summary>
        /// 写入带时间的日志行到当日日志文件 Log/yyyyMMdd.log
        /// </summary>
        public void WriteMessage(string strMessage)
        {
            lock (Log.objLock)
            {
                // The time is read once, so the file name and the time stamp come from the same
                // moment, even just before midnight.
                DateTime dtNow = DateTime.Now;
                string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                // CreateDirectory does nothing if the folder already exists. AppendAllText opens
                // and closes the file on each call, so no handle is held between writes.
                Directory.CreateDirectory(strPath);
                File.AppendAllText(Path.Combine(strPath, dtNow.ToString("yyyyMMdd") + ".log"),
                    dtNow.ToString("HH:mm:ss.fff") + " " + strMessage + Environment.NewLine);
            }
        }

        /// <summary>
        /// 记录异常，返回来源为 type 的新异常
        /// </summary>
        public Exception WriteException(NormalException type, Exception ex)
        {
            // The log gets ex.ToString(), including the exception type and stack trace. The
            // returned exception carries only the message, with a Source naming type.
            this.WriteMessage("Error In " + type + "：" + ex);
            return Log.GetException(type, ex.Message);
        }

        /// <summary>
        /// 记录异常及数据代码，返回来源为 type 的新异常
        /// </summary>
        public Exception WriteException(NormalException type, Exception ex, int intCode)
        {
            this.WriteMessage("Error In " + type + "(" + intCode + ")：" + ex);
            // With code 99, the message ends in (99), both in the log line and in the returned
            // exception.
            return Log.GetException(type, ex.Message + "(" + intCode + ")");
        }

        /// <summary>
        /// 创建来源为 type 的异常
        /// </summary>
        public static Exception GetException(NormalException type, string strMessage)
        {
            return new Exception(strMessage) { Source = type.ToString() };
        }

        /// <summary>
        /// 创建来源为 type 的数据异常
        /// </summary>
        public static Exception GetException(DataException type, string strMessage)
        {
            return new Exception(strMessage) { Source = type.ToString() };
        }

        /// <summary>
        /// 释放日志实例
        /// </summary>
        public void Dispose()
        {
            lock (Log.objLock)
            {
                // Only the current shared instance clears the slot, so disposing an older instance
                // leaves a newer one in place.
                if (instance == this)
                {
                    instance = null;
                }
            }
        }

        #endregion
    }
}
