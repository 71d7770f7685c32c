// Stand-in for the response hardware (the controller or receiver base on the USB serial line).
// It opens a pseudo-terminal, links its slave where the SDK opens its port (COMM_PORT), answers
// the Check frame "43" with its version line, records every frame the SDK writes, and sends the
// SDK packets as bytes (../shared/protocol.md).
namespace ThinkPenSDK.Device
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// 硬件替身：伪终端的主端，从端链接到 link
    /// </summary>
    public class SerialDevice : IDisposable
    {
        #region 本机函数

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, ulong nfds, int timeout);

        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 1;

        #endregion

        #region 字段

        private readonly string strLink;
        private readonly string strVersion;
        private readonly int intMaster;
        private readonly int intSlave;
        private readonly Thread thReader;
        private volatile bool blnDisposed;

        /// <summary>
        /// 收到的每一帧
        /// </summary>
        public readonly BlockingCollection<string> Frames = new BlockingCollection<string>();

        #endregion

        #region 构造函数

        /// <summary>
        /// 打开伪终端并把从端链接到 link（替换旧链接）
        /// </summary>
        public SerialDevice(string link, string version)
        {
            this.strLink = link;
            this.strVersion = version;
            this.intMaster = posix_openpt(O_RDWR | O_NOCTTY);
            if (this.intMaster < 0 || grantpt(this.intMaster) != 0 || unlockpt(this.intMaster) != 0)
            {
                throw new IOException("posix_openpt failed: " + Marshal.GetLastWin32Error());
            }
            string strSlave = Marshal.PtrToStringAnsi(ptsname(this.intMaster));
            // 主端在没有打开的从端时读取会失败（EIO），所以自己保留一个从端
            this.intSlave = open(strSlave, O_RDWR | O_NOCTTY);
            File.Delete(link);
            File.CreateSymbolicLink(link, strSlave);
            this.thReader = new Thread(this.ReadLoop) { IsBackground = true };
            this.thReader.Start();
        }

        #endregion

        #region 公开 方法

        /// <summary>
        /// 向 SDK 发送字节
        /// </summary>
        public void Send(params byte[] data)
        {
            write(this.intMaster, data, (IntPtr)data.Length);
        }

        /// <summary>
        /// 移除链接并关闭两端
        /// </summary>
        public void Dispose()
        {
            if (this.blnDisposed)
            {
                return;
            }
            this.blnDisposed = true;
            File.Delete(this.strLink);
            this.thReader.Join();
            close(this.intSlave);
            close(this.intMaster);
        }

        #endregion

        #region 私有 方法

        private void ReadLoop()
        {
            byte[] buf = new byte[4096];
            PollFd pfd = new PollFd() { fd = this.intMaster, events = POLLIN };
            while (!this.blnDisposed)
            {
                pfd.revents = 0;
                if (poll(ref pfd, 1, 100) <= 0 || (pfd.revents & POLLIN) == 0)
                {
                    continue;
                }
                int n = (int)read(this.intMaster, buf, (IntPtr)buf.Length);
                if (n <= 0)
                {
                    continue;
                }
                string strFrame = Encoding.ASCII.GetString(buf, 0, n);
                if (strFrame == "43")
                {
                    this.Send(Encoding.ASCII.GetBytes(this.strVersion + "\n"));
                }
                this.Frames.Add(strFrame);
            }
        }

        #endregion

        /// <summary>
        /// 用法：Device link version；标准输入每行十六进制字节（如 87 05 23 FF）发给 SDK
        /// </summary>
        public static void Main(string[] args)
        {
            using (SerialDevice device = new SerialDevice(args[0], args[1]))
            {
                new Thread(() =>
                {
                    foreach (string strFrame in device.Frames.GetConsumingEnumerable())
                    {
                        Console.WriteLine("< " + strFrame);
                    }
                }) { IsBackground = true }.Start();
                string strLine;
                while ((strLine = Console.ReadLine()) != null)
                {
                    if (strLine.Trim().Length > 0)
                    {
                        device.Send(strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToByte(s, 16)).ToArray());
                    }
                }
            }
        }
    }
}
