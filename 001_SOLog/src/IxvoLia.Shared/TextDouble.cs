/*
 * Keeps a number together with the text it came from, so input can be stored as typed and still be
 * used as a double. Assigning the text checks it against a plain decimal pattern and, on a match,
 * parses it into DoubleValue. IsValid also asks the optional HaveMinimumValue predicate.
 * Construction from a double, the operators and Round build new instances whose text is the
 * invariant rendering of the value, and TextDoubleConverter routes conversions through the text
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace IxvoLia.Shared
{
    [TypeConverter(typeof(TextDoubleConverter))]
    public class TextDouble : IComparable {
        #region Fields

        public double DoubleValue;
        private string _textValue;
        private bool _isValid;

        #endregion

        #region Properties

        public string TextValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _textValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _textValue = value;

                // Add the OR (|) sign instead of comma or semicolon or any other character (TextBox = (Regex)^[0-9]+(.[0-9]{0,2})?$)
                var numberRegex = new Regex("^[+-]?(?:\\d*\\.|)\\d+$");
                // The pattern needs an optional sign, optional digits and a point, then at least
                // one digit: "12", "-0.5" and ".5" pass, while "5.", "1e3", "1,000" and " 12"
                // fail, as does null.
                IsValid = _textValue != null && numberRegex.IsMatch(_textValue);

                // When the text fails, DoubleValue keeps whatever it held before.
                if (!IsValid)
                    return;

                var numberFormat = CultureInfo.InvariantCulture.NumberFormat;
                // Invariant culture's separator is always ".", so NumberStyles.Number is the style
                // used.
                NumberStyles numberStyle = numberFormat.NumberDecimalSeparator == "." ? NumberStyles.Number : NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint;

                double doubleValue;
                var res = Double.TryParse(_textValue, numberStyle, numberFormat, out doubleValue);

                if (res)
                    DoubleValue = doubleValue;
            }
        }

        public bool IsValid
        {
            // Text that matched still counts as invalid when the predicate rejects the parsed
            // value; with no predicate, only the text check counts.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isValid && (HaveMinimumValue == null || HaveMinimumValue(DoubleValue)); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isValid = value; }
        }

        /// <summary>The range a valid value must lie in (none: any number).</summary>
        public Func<double, bool> HaveMinimumValue { get; set; }

        public Unit Unit { get; set; }

        public double Value => DoubleValue;

        public double Double => DoubleValue;

        public decimal NumericValue => (decimal)DoubleValue;

        public double? ConvertToDouble => IsValid ? DoubleValue : (double?)null;

        public string Text { get { return TextValue; } set { TextValue = value; } }

        public bool HasValue => IsValid;

        public bool IsCorrect => IsValid;

        #endregion

        #region Constructors & Destructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextDouble() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextDouble(string textValue)
        {
            TextValue = textValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextDouble(double doubleValue)
        {
            // The text is set directly, bypassing the pattern, so 1E+20 stays valid here although
            // "1E+20" would fail if assigned through TextValue.
            DoubleValue = doubleValue;
            _textValue = doubleValue.ToString(CultureInfo.InvariantCulture);
            IsValid = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextDouble Round(int decimalCount)
        {
            // Digits outside 0 to 15 make Math.Round throw ArgumentOutOfRangeException; 2.5 at 0
            // places gives 3. The copy carries no HaveMinimumValue or Unit.
            var doubleValue = Math.Round(DoubleValue, decimalCount, MidpointRounding.AwayFromZero);
            return new TextDouble(doubleValue);
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static explicit operator TextDouble(string value)
        {
            Double iDouble;

            // Float style accepts exponents and surrounding spaces, so "1e3" becomes a valid 1000
            // with text "1000".
            if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out iDouble))
                return new TextDouble(iDouble);

            // Forcing IsValid false keeps the rejected text for display.
            return new TextDouble(value) { IsValid = false };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator double(TextDouble data)
        {
            // A null instance throws NullReferenceException here and in the string conversion.
            return data.DoubleValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator TextDouble(double value)
        {
            return new TextDouble(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator string(TextDouble data)
        {
            return data.TextValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TextDouble operator +(TextDouble td1, TextDouble td2)
        {
            // The sum is a new valid instance built from the doubles alone, whatever either
            // operand's validity.
            return new TextDouble(td1.DoubleValue + td2.DoubleValue);
        }

        public int Compare(TextDouble other)
        {
            return CompareTo(other);
        }

        /// <summary>The value, or the given default when the text is not a number.</summary>
        public decimal GetValueDefault(decimal defaultValue)
        {
            // The decimal cast throws OverflowException for NaN, infinities or values beyond
            // decimal's range.
            return IsValid ? (decimal)DoubleValue : defaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            var doubleValue = DoubleValue;
            var stringValue = TextValue;

            // Text that renders differently from the value, such as "1.50" against 1.5, is
            // returned as typed; a default-constructed instance has null text and returns null.
            if (doubleValue.ToString(CultureInfo.InvariantCulture) != stringValue)
                return stringValue;

            // handle exponents
            if (stringValue.Contains("e") || stringValue.Contains("E"))
            {
                var doubleTextLength = (doubleValue).ToString(CultureInfo.InvariantCulture).Length;
                if (doubleTextLength != stringValue.Length)
                    return stringValue;
            }

            return doubleValue.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region IComparable Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(object textDouble)
        {
            if (textDouble == null)
                return 1;

            // A non-TextDouble argument throws InvalidCastException; a NaN on either side makes
            // diff NaN, which reports -1.
            var diff = DoubleValue - ((TextDouble)textDouble).DoubleValue;
            return diff == 0 ? 0 : (diff > 0 ? 1 : -1);
        }

        #endregion
    }
}
