/*
 * Pairs a text shown in a list control with the value it stands for, plus a number and a checked
 * flag. Each constructor fills a different subset, and SetValue returns the item so it can be
 * chained.
 */
namespace IxvoLia.Shared
{
    /// <summary>
    /// An item of a list: the text shown and the value it stands for.
    /// </summary>
    public class TextValueItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public int Number { get; set; }

        public bool IsChecked { get; set; }

        public TextValueItem()
        {
        }

        public TextValueItem(string text)
        {
            Text = text;
            Value = text;
        }

        /// <summary>
        /// The int is boxed into Value and also stored in Number; for example, (3, "Three") gives
        /// Value 3 and Number 3.
        /// </summary>
        public TextValueItem(int value, string text)
        {
            Text = text;
            Value = value;
            Number = value;
        }

        public TextValueItem(string text, int number)
        {
            Text = text;
            Value = text;
            Number = number;
        }

        public TextValueItem SetValue(object value)
        {
            Value = value;
            return this;
        }

    }
}
