/*
 * Tests of connecting and sending. Each test uses a Session for its Controller, its Device (a
 * SerialDevice) and the frames that device receives. They cover the version handshake, failure
 * without a port, plug notices with reconnection, and the text frames of common, choice and config
 * commands.
 */
namespace ThinkPenSDK.Tests
{
    using System;
    using System.IO;
    using ThinkPenSDK.Device;
    using ThinkPenSDK.Models.CommandModels;
    using ThinkPenSDK.Models.DataModels;
    using Xunit;

    public class ConnectAndSendTests
    {
        [Fact]
        public void ConnectOpenReadsTheVersionAndDisposeDisconnects()
        {
            using (Session s = new Session())
            {
                Assert.True(s.Controller.IsConnected());
                // 1.0 is the TPVersion read by the opening handshake.
                Assert.Equal("1.0", s.Controller.TPVersion);
                s.Controller.ConnectDispose();
                Assert.False(s.Controller.IsConnected());
            }
        }

        [Fact]
        public void ConnectOpenWithoutAPortThrows()
        {
            // A fresh path that does not exist makes the port absent, so opening fails. The
            // variable stays set for the rest of the process, and any later USBController reads it
            // when constructed.
            Environment.SetEnvironmentVariable("COMM_PORT", Path.Combine(Path.GetTempPath(), "tpsdk-none-" + Guid.NewGuid().ToString("N")));
            ThinkPenController controller = new ThinkPenController();
            controller.ConnectInitialize(DeviceType.Controller, null, 1);
            Exception ex = Assert.Throws<Exception>(() => controller.ConnectOpen());
            Assert.Equal("错误:未检测到主控机或端口已被占用", ex.Message);
            controller.ConnectDispose();
        }

        [Fact]
        public void RemovalAndArrivalAreNotifiedAndTheNewDeviceReconnects()
        {
            using (Session s = new Session())
            {
                // Disposing the device deletes its link, so the once-a-second plug check sees the
                // port gone. TryTake allows 5000 ms for the notice.
                s.Device.Dispose();
                Assert.True(s.Notices.TryTake(out string strNotice, 5000));
                Assert.Equal("removed", strNotice);
                Assert.False(s.Controller.IsConnected());

                // A new device on the same link is reported as an arrival, but the port stays
                // closed until ConnectOpen repeats the handshake and reads 2.0.
                s.Device = new SerialDevice(s.Link, "2.0");
                Assert.True(s.Notices.TryTake(out strNotice, 5000));
                Assert.Equal("arrivaled", strNotice);
                s.Controller.ConnectOpen();
                Assert.Equal("2.0", s.Controller.TPVersion);
            }
        }

        [Fact]
        public void SendCommonAndChoiceWriteTheirFrames()
        {
            using (Session s = new Session())
            {
                s.Controller.Send(new SendCommonCommandModel() { CommandType = SendCommandType.Check });
                // 0x43 is at most 0xFF, so it is written as the two hex digits 43.
                Assert.Equal("43", s.Frame());
                s.Controller.Send(new SendCommonCommandModel() { CommandType = SendCommandType.WriteBegin });
                Assert.Equal("57", s.Frame());
                s.Controller.Send(new SendChoiceCommandModel() { CommandType = SendCommandType.SingleChoiceBegin, RightAnswer = "AB" });
                Assert.Equal("2227AB", s.Frame());
                s.Controller.Send(new SendChoiceCommandModel() { CommandType = SendCommandType.GroupChoiceBegin, Count = 5, RightAnswer = "AB" });
                // The group choice frame carries the count as 05 between the command code and the
                // answer text.
                Assert.Equal("2F05AB", s.Frame());
                Assert.Throws<Exception>(() => s.Controller.Send(new SendChoiceCommandModel() { CommandType = SendCommandType.Check }));
                Assert.Throws<Exception>(() => s.Controller.Send(new SendCommonCommandModel() { CommandType = (SendCommandType)0x44 }));
            }
        }

        [Fact]
        public void SendConfigNeedsAConfigPacketAndWritesOldAndNewValues()
        {
            using (Session s = new Session())
            {
                SendConfigCommandModel receiver = new SendConfigCommandModel()
                {
                    CommandType = SendCommandType.ConfigReceiver,
                    ConfigInfo = new ReceiverConfigDataModel() { ReceiverNumber = 7 }
                };
                // A config command is expected to fail until a config reply from the device has
                // been received.
                Assert.Throws<Exception>(() => s.Controller.Send(receiver));

                s.Device.Send(0x87, 0x0C, 0x35, 0x05, 0x05, 0xFF);
                s.Next<DeviceConfigCommandModel>();
                s.Controller.Send(receiver);
                // The frame holds the new number 7 as 07 and the reported number 12 (0x0C) as 12.
                Assert.Equal("25071202", s.Frame());
                s.Controller.Send(new SendConfigCommandModel() { CommandType = SendCommandType.ConfigChannel, ConfigInfo = new ConfigDataModel() { Channel = 9 } });
                // Channel 9 appears as 09, followed by the reported channel 05.
                Assert.Equal("23090502", s.Frame());
                ((ReceiverConfigDataModel)receiver.ConfigInfo).ReceiverNumber = 81;
                // 81 is expected to exceed the allowed receiver numbers, and the message says so.
                Assert.Equal("新接收器编号超出上限", Assert.Throws<Exception>(() => s.Controller.Send(receiver)).Message);

                s.Device.Send(0x88, 0x31, 0x35, 0x07, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF);
                s.Next<DeviceConfigCommandModel>();
                s.Controller.Send(new SendConfigCommandModel()
                {
                    CommandType = SendCommandType.ConfigController,
                    ConfigInfo = new ControllerConfigDataModel() { Channel = 3, ControllerMode = ControllerMode.Private }
                });
                Assert.Equal("2900302107", s.Frame());
            }
        }
    }
}
