/*
 * Enumerations for the view layer: which tests are displayed, the kind of message shown, and which
 * of three buttons answered it.
 */
namespace IxvoLia.View.Shared
{
    public enum DisplayingTestsMode
    {
        Field,
        Laboratory,
        Both
    }

    /// <summary>
    /// Message title
    /// </summary>
    public enum MessageType
    {
        Info,

        Warning,

        Error,

        Question,

        ValidationRecommender,

        ValidationWarning,

        ValidationError,

        ValidationDemo,

        Success,

        EYE,

        LICENSE,

        KEY,

        RED_DOT,

        BLUE_DOT,

        GREEN_DOT,

        YELLOW_DOT,

        BLACK_DOT,

        WHITE_DOT
    }

    /// <summary>
    /// Message result
    /// </summary>
    public enum MessageResult
    {
        /// <summary>
        /// Members are numbered 0, 1 and 2 in declaration order, so reordering them changes their
        /// underlying values.
        /// </summary>
        Button1,
        Button2,
        Button3
    }
}
