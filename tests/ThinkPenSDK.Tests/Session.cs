using Xunit;

// COMM_PORT is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThinkPenSDK.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using ThinkPenSDK.Device;

    /// <summary>
    /// A controller connected, as an application connects it, to a device stand-in at a link of its own.
    /// </summary>
    internal sealed class Session : ICommDeviceInterface, IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" format (32 hex digits, no dashes) gives each session its own path
        /// under the temp directory.
        /// </summary>
        public readonly string Link = Path.Combine(Path.GetTempPath(), "tpsdk-" + Guid.NewGuid().ToString("N"));
        public readonly ThinkPenController Controller = new ThinkPenController();
        public readonly BlockingCollection<object> Events = new BlockingCollection<object>();
        public readonly BlockingCollection<string> Notices = new BlockingCollection<string>();
        public SerialDevice Device;

        public Session()
        {
            this.Device = new SerialDevice(this.Link, "1.0");
            // Points the process-wide COMM_PORT variable at this session's link before the
            // controller is initialized and opened below.
            Environment.SetEnvironmentVariable("COMM_PORT", this.Link);
            // All five handlers feed the same Events queue, so Next<T> sees events of every kind
            // in the order they arrive.
            this.Controller.ControllerDataReceived += type => this.Events.Add(type);
            this.Controller.ReceiverDataReceived += model => this.Events.Add(model);
            this.Controller.ConfigDataReceived += model => this.Events.Add(model);
            this.Controller.WriteDataReceived += model => this.Events.Add(model);
            this.Controller.ExceptionThrowed += ex => this.Events.Add(ex);
            this.Controller.ConnectInitialize(DeviceType.Receiver, this, 1);
            this.Controller.ConnectOpen();
            Assert.Equal("43", this.Frame());
        }

        public void DeviceArrivaled()
        {
            this.Notices.Add("arrivaled");
        }

        public void DeviceRemoved()
        {
            this.Notices.Add("removed");
        }

        public string Frame()
        {
            // A 5000 ms timeout makes a missing frame fail the test with "no frame" rather than
            // hang it.
            Assert.True(this.Device.Frames.TryTake(out string strFrame, 5000), "no frame");
            return strFrame;
        }

        public T Next<T>()
        {
            Assert.True(this.Events.TryTake(out object item, 5000), "no event");
            // Assert.IsType demands exactly T, not a derived type, and returns the item already
            // cast.
            return Assert.IsType<T>(item);
        }

        public void Dispose()
        {
            this.Controller.ConnectDispose();
            this.Device.Dispose();
        }
    }
}
