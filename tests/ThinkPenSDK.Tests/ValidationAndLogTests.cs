/*
 * Checks that the receiver-number and channel validators reject out-of-range values and suggest
 * the nearest bound, and that they accept their upper bounds. Also checks that the controller's
 * two log methods append to the current day's log file under the application base directory.
 */
namespace ThinkPenSDK.Tests
{
    using System;
    using System.IO;
    using Xunit;

    public class ValidationAndLogTests
    {
        [Theory]
        [InlineData(true, 0, "超出下限", 1)]
        [InlineData(true, 81, "超出上限", 80)]
        [InlineData(false, 0, "超出下限", 1)]
        [InlineData(false, 100, "超出上限", 99)]
        public void OutOfRangeFailsWithNearestBound(bool blnReceiver, int intValue, string strError, int intSuggestion)
        {
            // The data gives receiver numbers 1–80 and channels 1–99. For example, channel 100
            // fails and suggests 99, and receiver 0 fails and suggests 1.
            Validation_Result res = blnReceiver
                ? Validations.ReveicerNumberValidation("编号", intValue)
                : Validations.ChannelValidation("频道", intValue);
            Assert.False(res.IsPassed);
            // The error is the label that was passed in, followed directly by the bound message,
            // with no separator.
            Assert.Equal((blnReceiver ? "编号" : "频道") + strError, res.Error);
            Assert.Equal(intSuggestion, res.SuggestionValue);
        }

        [Fact]
        public void UpperBoundsPass()
        {
            Assert.True(Validations.ReveicerNumberValidation("编号", 80).IsPassed);
            Assert.True(Validations.ChannelValidation("频道", 99).IsPassed);
        }

        [Fact]
        public void WriteLogAndWriteErrorLogAppendToTheDaysFile()
        {
            // A random mark keeps earlier lines in the same day's file from satisfying the
            // asserts.
            string strMark = Guid.NewGuid().ToString();
            ThinkPenController controller = new ThinkPenController();
            controller.WriteLog("info " + strMark);
            controller.WriteErrorLog("Source", "error " + strMark);
            string strText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + ".log"));
            Assert.Contains("info " + strMark, strText);
            // The error line joins "Error In ", the source, and a full-width colon (：) directly
            // before the message.
            Assert.Contains("Error In Source：error " + strMark, strText);
        }
    }
}
