/*
 * Range checks for receiver numbers and channels, run before configuration commands are sent. Each
 * check returns a Validation_Result that either passes or gives an error naming the field and the
 * limit crossed, with that limit as the suggested value.
 */
namespace ThinkPenSDK
{
    public static class Validations
    {
        public static Validation_Result ReveicerNumberValidation(string strSourceName, int ReveicerNumber)
        {

            // Bounds are inclusive, so a value equal to RECEIVER_MIN or RECEIVER_MAX passes; the
            // lower bound is tested first.
            if (ReveicerNumber < Constant.RECEIVER_MIN)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = Constant.RECEIVER_MIN
                };
            }
            else if (ReveicerNumber > Constant.RECEIVER_MAX)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = Constant.RECEIVER_MAX
                };
            }
            return new Validation_Result()
            {
                IsPassed = true
            };
        }

        /// <summary>
        /// Same shape as the receiver check, using CHANNEL_MIN and CHANNEL_MAX.
        /// </summary>
        public static Validation_Result ChannelValidation(string strSourceName, int Channel)
        {
            if (Channel < Constant.CHANNEL_MIN)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = Constant.CHANNEL_MIN
                };
            }
            else if (Channel > Constant.CHANNEL_MAX)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = Constant.CHANNEL_MAX
                };
            }
            return new Validation_Result()
            {
                IsPassed = true
            };
        }
    }
   
    /// <summary>
    /// A passing result leaves SuggestionValue null and Error empty; a new instance starts as not
    /// passed.
    /// </summary>
    public class Validation_Result
    {
        public object SuggestionValue;
        public bool IsPassed = false;
        public string Error = string.Empty;
    }

}
