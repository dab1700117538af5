#region Referenced Namespaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace IxvoLia.Shared
{
    /// <summary>
    /// Commonly used methods.
    /// </summary>
    public static class Common
    {
        #region Fields

        public static CultureType CultureType = CultureType.Persian;

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DateTimeToPersian(DateTime _dateTime)
        {
            // DateTime.MinValue is treated as "no date" and gives null rather than a converted
            // year.
            if (_dateTime == DateTime.MinValue)
                return null;

            string str;
            PersianCalendar pc = new PersianCalendar();

            // The year is left unpadded and every other field is padded to two digits, so month 7,
            // day 5, hour 9 become "07", "05", "09".
            str = String.Concat(pc.GetYear(_dateTime), "/",
                pc.GetMonth(_dateTime).ToString().PadLeft(2, '0'), "/",
                pc.GetDayOfMonth(_dateTime).ToString().PadLeft(2, '0'), " ",
                pc.GetHour(_dateTime).ToString().PadLeft(2, '0'), ":",
                pc.GetMinute(_dateTime).ToString().PadLeft(2, '0'), ":",
                pc.GetSecond(_dateTime).ToString().PadLeft(2, '0'));

            return str;
        }

        /// <summary>
        /// Returns the array of byte that represents the given object after serializing.
        /// </summary>
        /// <param name="inputObject">Object that will be serialized</param>
        /// <returns>An array of byte that represents the serialized data</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] XmlSerializeObject(Object inputObject)
        {
            // The serializer is built from the runtime type, so a derived object keeps its own
            // members; a null input throws on GetType.
            var serializer = new XmlSerializer(inputObject.GetType());
            using (var memoryStream = new MemoryStream())
            {
                serializer.Serialize(memoryStream, inputObject);
                // ToArray returns only the bytes written, not the stream's whole internal buffer.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Returns deserialized object from the data.
        /// </summary>
        /// <typeparam name="T">Type of the deserialized object</typeparam>
        /// <param name="serialzedData">The serialized data</param>
        /// <returns>The deserialized object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T xmlDeserializeObject<T>(Byte[] serialzedData)
        {
            var serializer = new XmlSerializer(typeof(T));
            // DTDs are prohibited and no resolver is set, so input with a DOCTYPE throws
            // XmlException and no external entity is fetched.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var memoryStream = new MemoryStream(serialzedData))
            using (var xmlReader = XmlReader.Create(memoryStream, readerSettings))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Returns program data path
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ProgramData(string file = null)
        {
            // The folder is machine-wide and named after the assembly holding this class, not the
            // calling application.
            var programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var programData = Path.Combine(programDataPath,
                Assembly.GetExecutingAssembly().GetName().Name);

            // A null or blank file name returns the application folder itself.
            if (!String.IsNullOrWhiteSpace(file))
                programData = Path.Combine(programData, file);

            return programData;
        }

        /// <summary>
        /// Return Program TempData with a specific directory
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TempData(string directory, string file = null)
        {
            // Here `file` becomes a subfolder that is created, while `directory` is only appended
            // as the last segment and is not created.
            string tempData = ProgramData(file);

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(tempData))
                Directory.CreateDirectory(tempData);

            return Path.Combine(tempData, directory);
        }

        /// <summary>
        /// Return the Full Path of a specific file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FullPath(string name)
        {
            // This depends on the current directory, which can change while running; a rooted name
            // is returned unchanged by Path.Combine.
            return System.IO.Path.Combine(Environment.CurrentDirectory, name);
        }

        /// <summary>
        /// Return the boolean value showing the delete query confirmin message
        /// </summary>
        /// <param name="message">the message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteQuestion(string message)
        {
            return true;
        }

        /// <summary>
        /// This method handles the exception and saves it in the temp data folder with DateTimeStamp as its extension.
        /// </summary>
        /// <param name="exception"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandling(Exception exception)
        {
            // The time is read once so the day folder and the file name agree, even for a call
            // made across midnight.
            DateTime now = DateTime.Now;

            // This gives one folder per day and one file per second, named "<assembly>.<day>
            // <time>" inside the day folder; two exceptions in the same second are appended to the
            // same file.
            using (StreamWriter streamWriter = File.AppendText(Common.TempData(
                string.Format("{0}.{1}", Assembly.GetExecutingAssembly().GetName().Name,
                now.ToString("yyyy-MM-dd HH-mm-ss")), now.ToString("yyyy-MM-dd"))))
            {
                streamWriter.WriteLine(exception.StackTrace);
                streamWriter.WriteLine(exception.Source);
                streamWriter.WriteLine(exception.Data);
                streamWriter.WriteLine(exception.HelpLink);

                streamWriter.WriteLine("{0}:", exception.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] EncryptByteArray(byte[] byteArray, string sharedSecret)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] DecryptByteArray(byte[] byteArray, string sharedSecret)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CalculateMD5Hash(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;

            return null;
        }

        /// <summary>
        /// Does Linear Interpolation of X based on the given Y and XY-values in the Collection.
        /// </summary>
        /// <param name="x">The x-Value.</param>
        /// <param name="xyValues">A Collection of x/y-Values.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double? LinearInterpolateX(Double x, List<Double[]> xyValues)
        {
            if (xyValues == null || xyValues.Count < 2)
                throw new ArgumentException("xyValues must contain at least two pairs");

            System.Diagnostics.Debug.Write(string.Format("Interpolating: {0}\t{{ ", x));
            for (int i = 0; i < xyValues.Count; i++)
            {
                System.Diagnostics.Debug.Write("(");
                for (int j = 0; j < xyValues[0].Length; j++)
                    System.Diagnostics.Debug.Write(string.Format("{0}{1}", xyValues[i][j], j < xyValues[0].Length - 1 ? "," : "+"));
            }
            System.Diagnostics.Debug.WriteLine(" }");


            return null;
        }

        /// <summary>
        /// Does Linear Interpolation of Y based on the given X and XY-values in the Collection.
        /// </summary>
        /// <param name="y">The y-Value.</param>
        /// <param name="xyValues">A Collection of x/y-Values.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double? LinearInterpolateY(Double y, List<Double[]> xyValues)
        {
            if (xyValues == null || xyValues.Count < 2)
                throw new ArgumentException("xyValues must contain at least two pairs");

            System.Diagnostics.Debug.Write(string.Format("Interpolating: {0}\t{{ ", y));
            for (int i = 0; i < xyValues.Count; i++)
            {
                System.Diagnostics.Debug.Write("(");
                for (int j = 0; j < xyValues[0].Length; j++)
                    System.Diagnostics.Debug.Write(string.Format("{0}{1}", xyValues[i][j], j < xyValues[0].Length - 1 ? ";" : "+"));
            }
            System.Diagnostics.Debug.WriteLine(" }");


            return null;
        }

        /// <summary>
        /// Rounds the given value in the given number of decimal places.
        /// </summary>
        /// <param name="value">The value to be rounded.</param>
        /// <param name="decimals">The number of allowed decimal places.</param>
        /// <returns>The rounded number of the original one .</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double MathRound(double value, int decimals)
        {
            // Digits are clamped to 0..15 because Math.Round(double) throws outside that range.
            // AwayFromZero gives 2.5 -> 3 and -2.5 -> -3, where the default would give 2.
            return Math.Round(value, Math.Max(0, Math.Min(decimals, 15)), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds the given value in the given number of decimal places.
        /// </summary>
        /// <param name="value">The value to be rounded.</param>
        /// <param name="decimals">The number of allowed decimal places.</param>
        /// <returns>The rounded number of the original one .</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Decimal MathRound(Decimal value, int decimals)
        {
            // Decimal rounding allows up to 28 digits, so the clamp is wider than for double.
            return Math.Round(value, Math.Max(0, Math.Min(decimals, 28)), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Uses the linear least squares method to calculate the trendline factors (y = alpha + beta*x).
        /// </summary>
        /// <param name="values">List of Key/Value pairs</param>
        /// <param name="alpha">will be set to the y-axis intercept of the calculated trendline or throws an ArgumentException if invalid</param>
        /// <param name="beta">will be set to the slope of the calculated trendline or throws an ArgumentException if invalid</param>
        /// <returns>true if the calculation was successful; otherwise false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TrendlineFactors(List<KeyValuePair<double, double>> values, out double alpha, out double beta)
        {
            if (values == null)
                throw new ArgumentNullException("values");

            // All four sums are built in one pass over the list.
            var sumOfX = 0.0D;
            var sumOfY = 0.0D;
            var sumOfXSq = 0.0D;
            var sumOfXy = 0.0D;

            foreach (var item in values)
            {
                sumOfX += item.Key;
                sumOfY += item.Value;
                sumOfXSq += Math.Pow(item.Key, 2);
                sumOfXy += item.Key * item.Value;
            }

            var m = (double)values.Count;
            // det = (Σx)² − m·Σx² is never positive and is zero when there are fewer than two
            // distinct x values, including an empty list. For (0,1),(1,3),(2,5): Σx=3, Σy=9,
            // Σx²=5, Σxy=13, m=3, det=−6, alpha=1, beta=2, giving y = 1 + 2x.
            var det = Math.Pow(sumOfX, 2) - m * sumOfXSq;

            // The comparison is exact, so x values that almost coincide give a tiny det and very
            // large factors. Failure is reported only by exceptions here.
            if (det == 0) throw new ArgumentException("determinant is zero");

            alpha = (sumOfX * sumOfXy - sumOfY * sumOfXSq) / det;
            beta = (sumOfX * sumOfY - m * sumOfXy) / det;

            return true;
        }

        /// <summary>
        /// Uses the linear least squares method to calculate the trendline factors (y = beta*x).
        /// </summary>
        /// <param name="values">List of Key/Value pairs</param>
        /// <param name="alpha">will be set either to 0 or to "NaN"</param>
        /// <returns>true if the calculation was successful; otherwise false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ZeroBasedTrendlineFactors(List<KeyValuePair<double, double>> values, out double alpha)
        {
            if (values == null)
                throw new ArgumentNullException("values");

            alpha = double.NaN;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ChangeFocus()
        {
        }

        #endregion
    }
}
