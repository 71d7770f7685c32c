/*
 * Console demo of the SDK. It prints plug notices through its own ICommDeviceInterface methods and
 * prints each event's fields through lambdas. It then connects as a receiver, prints the version,
 * sends a Check command and keeps the connection until standard input ends, after which
 * ConnectDispose runs.
 */
namespace ThinkPenSDK.Example
{
    using System;
    using ThinkPenSDK;
    using ThinkPenSDK.Models.CommandModels;
    using ThinkPenSDK.Models.DataModels;

    /// <summary>
    /// 示例：应用程序使用 SDK 的方式
    /// </summary>
    public class Program : ICommDeviceInterface
    {
        public void DeviceArrivaled()
        {
            Console.WriteLine("Device arrivaled");
        }

        public void DeviceRemoved()
        {
            Console.WriteLine("Device removed");
        }

        public static void Main(string[] args)
        {
            ThinkPenController controller = ThinkPenController.GetInstance();
            controller.ControllerDataReceived += type => Console.WriteLine("Controller: " + type);
            controller.ReceiverDataReceived += m => Console.WriteLine("Receiver: " + m.CommandType + ", number " + m.ReceiverNumber
                + ", " + m.Button + ", ChoiceNumber " + m.ChoiceNumber + ", ChoiceTime " + m.ChoiceTime + ", ChoiceAnswer " + m.ChoiceAnswer);
            // Only the config payload's own field differs by type: a ReceiverConfigDataModel
            // prints its ReceiverNumber and a ControllerConfigDataModel its ControllerMode. Any
            // other type prints an empty value, because both casts yield null and a null string
            // concatenates as nothing.
            controller.ConfigDataReceived += m => Console.WriteLine("Config: " + m.DataType + ", " + m.ConfigType + ", Channel " + m.Channel + ", "
                + m.ConfigData.GetType().Name + " (Channel " + m.ConfigData.Channel + ", "
                + ((m.ConfigData as ReceiverConfigDataModel)?.ReceiverNumber.ToString() ?? (m.ConfigData as ControllerConfigDataModel)?.ControllerMode.ToString()) + ")");
            controller.WriteDataReceived += m => Console.WriteLine("Write: (" + m.ReceviePoint.X + "," + m.ReceviePoint.Y + ") "
                + (m.IsWrite ? "pen down" : "pen up") + "; receiver " + m.ReceiverNumber + ", page " + m.Page);
            controller.ExceptionThrowed += ex => Console.WriteLine("Exception: " + ex.Message);

            controller.ConnectInitialize(DeviceType.Receiver, new Program(), 1);
            controller.ConnectOpen();
            Console.WriteLine("TPVersion: " + controller.TPVersion);
            controller.Send(new SendCommonCommandModel() { CommandType = SendCommandType.Check });
            // Console.ReadLine returns null only at end of input, so the program runs until input
            // is closed, and typed lines are ignored.
            while (Console.ReadLine() != null)
            {
            }
            controller.ConnectDispose();
        }
    }
}
