using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Depth and elevation scales of the boring log.
    /// </summary>
    public static class Ruler
    {
        /// <summary>
        /// Screen ruler: a labelled mark every major marking depth and the minor marks between.
        /// </summary>
        public static List<ElementItem> GetItems(Bore bore, double depthScaleSpt, double widthScale, double depthScale)
        {
            return Marks(bore, depthScaleSpt, DepthScale.MinorDivision, widthScale, false);
        }

        /// <summary>
        /// Print ruler: the labelled major marks only.
        /// </summary>
        public static List<ElementItem> GetItemsPrint(Bore bore, double depthScaleSpt, double widthScale, double depthScale)
        {
            return Marks(bore, depthScaleSpt, 1, widthScale, false);
        }

        /// <summary>
        /// Elevation scale: the bore's elevation at each major mark; none for a bore without an elevation.
        /// </summary>
        public static List<ElementItem> GetItemsELV(Bore bore, double widthScale, double depthScale)
        {
            return Marks(bore, DepthScale.DepthScaleSpt, 1, widthScale, true);
        }

        private static List<ElementItem> Marks(Bore bore, double majorDepth, int minorDivision, double widthScale, bool elevation)
        {
            List<ElementItem> items = new List<ElementItem>();
            double endDepth = BoringLog.EndDepth(bore);
            double step = majorDepth / Math.Max(1, minorDivision);
            if (step <= 0 || elevation && (bore.Elevation == null || !bore.Elevation.IsValid))
                return items;
            double top = elevation ? bore.Elevation.DoubleValue : 0;

            for (int i = 0; i * step <= endDepth + 1e-9; i++)
            {
                double depth = i * step;
                bool major = i % Math.Max(1, minorDivision) == 0;
                ElementItem item = new ElementItem
                {
                    Depth = depth,
                    Element = new Line { X2 = (major ? 10 : 5) * widthScale, Stroke = Brushes.Black, StrokeThickness = 1, HorizontalAlignment = HorizontalAlignment.Right },
                    SubElements = new List<UIElement>()
                };
                if (major)
                    item.SubElements.Add(new TextBlock { Text = (elevation ? top - depth : depth).ToString("0.##"), FontSize = 7 * widthScale });
                items.Add(item);
            }
            return items;
        }
    }
}
