/*
 * Tests of receiving. The device sends raw packets, each opened by a source byte (0x87 receiver,
 * 0x88 controller, 0x89 pen) and closed by 0xFF, and each test takes the raised events in order
 * with Next. A malformed packet must raise nothing or an exception event, without stopping the
 * packets after it.
 */
namespace ThinkPenSDK.Tests
{
    using System;
    using ThinkPenSDK.Models.CommandModels;
    using ThinkPenSDK.Models.DataModels;
    using Xunit;

    public class ReceiveTests
    {
        [Fact]
        public void AnswerPadPacketsRaiseReceiverEventsWithTheirFields()
        {
            using (Session s = new Session())
            {
                // 0x4D is a submit from receiver 5, expected to carry ButtonOK and choice number
                // 2.
                s.Device.Send(0x87, 0x05, 0x4D, 0x05, 0x02, 0xFF);
                ReceiverCommandModel submit = s.Next<ReceiverCommandModel>();
                Assert.Equal(ReceiverCommandType.Submit, submit.CommandType);
                Assert.Equal(5, submit.ReceiverNumber);
                Assert.Equal(ReceiverButton.ButtonOK, submit.Button);
                Assert.Equal(2, submit.ChoiceNumber);

                // An answer packet from receiver 5 whose fields are expected to give time 1234,
                // answer 12 and choice number 3.
                s.Device.Send(0x87, 0x05, 0x1D, 0x00, 0x00, 0x01, 0x02, 0x03, 0x04, 0x01, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03, 0xFF);
                ReceiverCommandModel answer = s.Next<ReceiverCommandModel>();
                Assert.Equal(ReceiverCommandType.Answer, answer.CommandType);
                Assert.Equal(1234, answer.ChoiceTime);
                Assert.Equal("12", answer.ChoiceAnswer);
                Assert.Equal(3, answer.ChoiceNumber);

                // The shortest receiver packet: start byte, number 5, the 0x23 check command and
                // the end byte.
                s.Device.Send(0x87, 0x05, 0x23, 0xFF);
                ReceiverCommandModel check = s.Next<ReceiverCommandModel>();
                Assert.Equal(ReceiverCommandType.Check, check.CommandType);
                Assert.Equal(5, check.ReceiverNumber);
            }
        }

        [Fact]
        public void ControllerPacketOfTheWrongLengthRaisesNothing()
        {
            using (Session s = new Session())
            {
                // This controller packet is shorter than the length the controller check requires,
                // so it raises nothing and the first event taken comes from the second packet.
                s.Device.Send(0x88, 0x0F, 0x00, 0xFF);
                s.Device.Send(0x88, 0x09, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF);
                Assert.Equal(ControllerCommandType.Race, s.Next<ControllerCommandType>());
            }
        }

        [Fact]
        public void ConfigRepliesCarryTheirDevicesConfigData()
        {
            using (Session s = new Session())
            {
                // 0x35 marks a config callback, 0x0C is receiver number 12, and channel 5 is
                // expected on both the command and its data.
                s.Device.Send(0x87, 0x0C, 0x35, 0x05, 0x05, 0xFF);
                DeviceConfigCommandModel receiver = s.Next<DeviceConfigCommandModel>();
                Assert.Equal(DataSourceType.Receiver, receiver.DataType);
                Assert.Equal(ConfigType.Callback, receiver.ConfigType);
                Assert.Equal(5, receiver.Channel);
                ReceiverConfigDataModel receiverData = Assert.IsType<ReceiverConfigDataModel>(receiver.ConfigData);
                Assert.Equal(5, receiverData.Channel);
                Assert.Equal(12, receiverData.ReceiverNumber);

                // The same config callback, from the controller source, is expected to report
                // channel 7 and the public mode.
                s.Device.Send(0x88, 0x31, 0x35, 0x07, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF);
                DeviceConfigCommandModel controller = s.Next<DeviceConfigCommandModel>();
                Assert.Equal(DataSourceType.Controlloer, controller.DataType);
                Assert.Equal(7, controller.Channel);
                ControllerConfigDataModel controllerData = Assert.IsType<ControllerConfigDataModel>(controller.ConfigData);
                Assert.Equal(7, controllerData.Channel);
                Assert.Equal(ControllerMode.Public, controllerData.ControllerMode);
            }
        }

        [Fact]
        public void PenPointsArePenDownThenPenUp()
        {
            using (Session s = new Session())
            {
                // One pen packet yields two events with the same point, receiver 3 and page 1:
                // first pen down, then pen up.
                s.Device.Send(0x89, 0x03, 0x01, 0x00, 0x03, 0x0A, 0x01, 0x00, 0x83, 0x0A, 0x81, 0x00, 0xFF);
                foreach (bool blnWrite in new[] { true, false })
                {
                    WriteDataModel point = s.Next<WriteDataModel>();
                    Assert.Equal(blnWrite, point.IsWrite);
                    Assert.Equal(394, point.ReceviePoint.X);
                    Assert.Equal(128, point.ReceviePoint.Y);
                    Assert.Equal(3, point.ReceiverNumber);
                    Assert.Equal(1, point.Page);
                }
            }
        }

        [Fact]
        public void AnUnknownTypeIsReportedAndTheNextPacketStillArrives()
        {
            using (Session s = new Session())
            {
                s.Device.Send(0x87, 0x05, 0x63, 0xFF);
                // 0x63 is no receiver command; its decimal value 99 appears in parentheses in the
                // error message.
                Assert.Contains("(99)", s.Next<Exception>().Message);
                s.Device.Send(0x87, 0x06, 0x23, 0xFF);
                // The next packet, from receiver 6, still arrives, so an error does not stop
                // receiving.
                Assert.Equal(6, s.Next<ReceiverCommandModel>().ReceiverNumber);
            }
        }
    }
}
