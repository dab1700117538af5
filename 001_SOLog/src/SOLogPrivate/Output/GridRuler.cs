/*
 * Draws light blue lines one centimetre apart across an element sized to a page of an ISO A
 * format.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Centimetre grid laid over a report page of the given A format.
    /// </summary>
    public class GridRuler : FrameworkElement
    {
        /// <summary>
        /// These are device-independent pixels per centimetre at 96 per inch, about 37.8.
        /// </summary>
        private const double Cm = 96 / 2.54;

        public string PageFormatX
        {
            // Only the width comes from this format, so X and Y may name different formats.
            set { Width = PageSize(value).Width; }
        }

        public string PageFormatY
        {
            set { Height = PageSize(value).Height; }
        }

        public GridRuler()
        {
            PageFormatX = "A4";
            PageFormatY = "A4";
        }

        /// <summary>
        /// Portrait size (px) of an A format (A0 .. A10); other names give A4.
        /// </summary>
        private static Size PageSize(string format)
        {
            int n;
            if (format == null || !format.StartsWith("A") || !int.TryParse(format.Substring(1), out n) || n < 0 || n > 10)
                n = 4;
            // ISO A sides are rounded down to whole millimetres: for A4, 1000 / 2^2.25 gives 210
            // and 1000 / 2^1.75 gives 297.
            double widthMm = Math.Floor(1000 / Math.Pow(2, (n + 0.5) / 2));
            double heightMm = Math.Floor(1000 / Math.Pow(2, (n - 0.5) / 2));
            return new Size(widthMm / 10 * Cm, heightMm / 10 * Cm);
        }

        protected override void OnRender(DrawingContext dc)
        {
            Pen pen = new Pen(Brushes.LightBlue, 0.5);
            for (double x = 0; x <= ActualWidth; x += Cm)
                dc.DrawLine(pen, new Point(x, 0), new Point(x, ActualHeight));
            for (double y = 0; y <= ActualHeight; y += Cm)
                dc.DrawLine(pen, new Point(0, y), new Point(ActualWidth, y));
        }
    }
}
