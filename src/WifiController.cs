/*
 * Thin UDP channel: messages are sent as ASCII bytes, and receiving is started asynchronously with
 * the caller's callback, which has to complete each receive.
 */
namespace ThinkPenSDK
{
    using System;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// 无线通讯类
    /// </summary>
    internal class WifiController : IDisposable
    {
        #region 字段

        private UdpClient Client = new UdpClient();

        #endregion

        #region 属性

        /// <summary>
        /// 是否已连接
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this.Client.Client != null && this.Client.Client.Connected;
            }
        }

        #endregion

        #region 公开 方法

        /// <summary>
        /// 开始异步接收
        /// </summary>
        public void StartReceive(AsyncCallback callback)
        {
            this.Client.BeginReceive(callback, null);
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        public void SendMessage(string strMsg)
        {
            byte[] btData = Encoding.ASCII.GetBytes(strMsg);
            // Send without an endpoint needs the client to be connected to a default remote host
            // first; otherwise UdpClient throws.
            this.Client.Send(btData, btData.Length);
        }

        /// <summary>
        /// 释放连接
        /// </summary>
        public void Dispose()
        {
            this.Client.Close();
        }

        #endregion
    }
}
