/*
 * Turns a bore's data into WPF elements for the columns of the boring log, each tied to a depth in
 * the bore's units. Each GetItems method keeps only rows with a valid depth and wraps each row in
 * an ElementItem. The item's Element and SubElements are small TextBlocks, Rectangles or Borders,
 * all sized by widthScale. Most test columns go through Rows, which makes one label per column
 * selector, and Text, which turns values into strings. The items carry no page position;
 * LabelItems.Location sorts such items by Depth and sets their top margins, so the lists built
 * here need not be in depth order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Elements of the boring log's columns: each item stands at its depth, Element in the item's first column, SubElements in the next ones.
    /// </summary>
    public static class BoringLog
    {
        /// <summary>
        /// Final depth of the bore: its depth or the bottom of its deepest layer.
        /// </summary>
        public static double EndDepth(Bore bore)
        {
            // Starts from the bore's own depth, or 0 when it has none, and raises it to any deeper
            // valid layer bottom: bore depth 10 with layers at 4 and 12 gives 12, and a bore with
            // neither gives 0.
            double depth = bore.Depth != null && bore.Depth.IsValid ? bore.Depth.DoubleValue : 0;
            foreach (Layer layer in bore.LayerCollection.LayerList)
                if (layer.Depth != null && layer.Depth.IsValid)
                    depth = Math.Max(depth, layer.Depth.DoubleValue);
            return depth;
        }

        public static List<ElementItem> GetItemsGWT(Bore bore, double widthScale, double depthScale)
        {
            List<ElementItem> items = new List<ElementItem>();
            // A missing or invalid groundwater level gives an empty list, so the column stays
            // blank.
            if (bore.GWT != null && bore.GWT.IsValid)
                items.Add(new ElementItem { Depth = bore.GWT.DoubleValue, Element = Label("\u25BD " + Text(bore.GWT), widthScale) });
            return items;
        }

        public static List<ElementItem> GetItemsSampleType(Bore bore, double widthScale, double depthScale)
        {
            List<ElementItem> items = new List<ElementItem>();
            foreach (Sample sample in bore.SampleList.Where(c => c.Depth != null && c.Depth.IsValid))
            {
                // The square is black for undisturbed samples, gray for rock core and white for
                // every other category, and its size follows widthScale like the text.
                Rectangle symbol = new Rectangle { Width = 8 * widthScale, Height = 8 * widthScale, Stroke = Brushes.Black, Fill = sample.SampleCategory == SampleCategory.Undisturbed ? Brushes.Black : sample.SampleCategory == SampleCategory.RockCore ? Brushes.Gray : Brushes.White };
                items.Add(new ElementItem { Depth = sample.Depth.DoubleValue, Element = Label(sample.Code, widthScale), SubElements = new List<UIElement> { symbol } });
            }
            return items;
        }

        /// <summary>
        /// Layers as bands from their top to their bottom: USCS symbol and description.
        /// </summary>
        public static List<ElementItem> GetItemsUSCS(Bore bore, double columnWidthUscs, double columnWidthDescription, double widthScale, double depthScale)
        {
            List<ElementItem> items = new List<ElementItem>();
            // Each layer's band starts where the previous one ended, so the first starts at depth
            // 0 and the order of LayerList decides the bands.
            double top = 0;
            foreach (Layer layer in bore.LayerCollection.LayerList.Where(c => c.Depth != null && c.Depth.IsValid))
            {
                // This is the height in px from the band's top to the layer bottom, and Math.Max
                // keeps a layer listed after a deeper one from getting a negative height. With
                // depthScale 40 and layers ending at 2 and 5, the bands start at 0 and 2 with
                // heights 80 and 120.
                double height = Math.Max(0, (layer.Depth.DoubleValue - top) * depthScale);
                // Depth is the band's top, not the layer depth, because the layout places an
                // item's top at its Depth.
                items.Add(new ElementItem { Depth = top, Element = Band(layer.USCS, columnWidthUscs * widthScale, height, widthScale), SubElements = new List<UIElement> { Band(layer.Description, columnWidthDescription * widthScale, height, widthScale) } });
                top = layer.Depth.DoubleValue;
            }
            return items;
        }

        /// <summary>
        /// SPT/DP rows: N value, relative density or consistency, and a bar of N (full column at N = 50).
        /// </summary>
        public static List<ElementItem> GetItemsSptDigit(Bore bore, double widthScale, double depthScale)
        {
            List<ElementItem> items = new List<ElementItem>();
            foreach (ModelSptDp row in bore.ListFT_SptDP.Where(c => c.Depth != null && c.Depth.IsValid))
            {
                // N is capped at 50 and an invalid value counts as 0, so the bar is at most 100 px
                // times widthScale; N = 23 at widthScale 1 gives a 46 px bar.
                double n = row.Value != null && row.Value.IsValid ? Math.Min(50, row.Value.DoubleValue) : 0;
                Rectangle bar = new Rectangle { Width = n * 2 * widthScale, Height = 4 * widthScale, Fill = Brushes.Black, HorizontalAlignment = HorizontalAlignment.Left };
                items.Add(new ElementItem { Depth = row.Depth.DoubleValue, Element = Label(Text(row.Value), widthScale), SubElements = new List<UIElement> { Label(row.RelativeDensityConsistencyResult, widthScale), bar } });
            }
            return items;
        }

        public static List<ElementItem> GetItemsSoilParticles(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListLTI_USCS, widthScale, c => c.SieveG, c => c.SieveS, c => c.SieveM, c => c.SieveC);
        }

        public static List<ElementItem> GetItemsFines(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListLTI_USCS, widthScale, c => c.pf200);
        }

        public static List<ElementItem> GetItemsAtterbergLimits(Bore bore, double widthScale, double depthScale)
        {
            // Each limit shows NP for a nonplastic sample, and the cast to object lets the string
            // and the numeric value share one conditional.
            return Rows(bore.ListLTI_USCS, widthScale, c => c.AtterbergNPI ? "NP" : (object)c.AtterbergLL, c => c.AtterbergNPI ? "NP" : (object)c.AtterbergPL, c => c.AtterbergNPI ? "NP" : (object)c.AtterbergPI);
        }

        /// <summary>
        /// Dry unit weight and water content of the soil density rows, Gs of the specific gravity rows.
        /// </summary>
        public static List<ElementItem> GetItemsPhysicalCharacteristic(Bore bore, double widthScale)
        {
            // The empty third column here and the two empty leading columns below pad both lists
            // to three columns, so Gs lines up in its own column while density rows leave it
            // blank.
            List<ElementItem> items = Rows(bore.ListLTI_SoilDensity, widthScale, c => c.GammaD, c => c.W, c => "");
            items.AddRange(Rows(bore.ListLTI_SpecificGravity, widthScale, c => "", c => "", c => c.GammaS));
            return items;
        }

        public static List<ElementItem> GetItemsLabDST(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListLTS_DirectShear, widthScale, c => c.DirectShearTestType, c => c.Phi, c => c.c);
        }

        public static List<ElementItem> GetItemsInsituDST(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListFT_InsituDirectShear, widthScale, c => c.DirectShearTestType, c => c.Phi, c => c.c);
        }

        public static List<ElementItem> GetItemsUnconfinedCompression(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListLTS_UnconfinedCompression, widthScale, c => c.qu);
        }

        public static List<ElementItem> GetItemsConsolidation(Bore bore, double widthScale, double depthScale)
        {
            return Rows(bore.ListLTC_Consolidation, widthScale, c => c.Cc, c => c.Cs, c => c.PPc);
        }

        /// <summary>
        /// Triaxial rows: type, total stress phi and c (UU or CU), effective phi' and c' (CD).
        /// </summary>
        public static List<ElementItem> GetItemsTriaxialCompression(Bore bore, double widthScale, double depthScale)
        {
            // Any type but CU shows the UU values in the total-stress columns, and the last two
            // columns show the CD values whatever the type.
            return Rows(bore.ListLTS_TriaxialCompression, widthScale, c => c.TriaxialTestType, c => c.TriaxialTestType == TriaxialTestType.CU ? c.PhiCU : c.PhiUU, c => c.TriaxialTestType == TriaxialTestType.CU ? c.cCU : c.cUU, c => c.PhiCD, c => c.cCD);
        }

        public static List<ElementItem> GetItemsOtherTests(Bore bore, double widthScale, double depthScale)
        {
            // The five lists are appended one after another and are not merged by depth.
            List<ElementItem> items = Rows(bore.ListLTI_Compaction, widthScale, c => "Compaction");
            items.AddRange(Rows(bore.ListLTP_Permeability, widthScale, c => "k = " + c.K));
            items.AddRange(Rows(bore.ListLTCH_Chemical, widthScale, c => "Chemical"));
            items.AddRange(Rows(bore.ListFT_PLT, widthScale, c => "PLT"));
            items.AddRange(Rows(bore.ListFT_InsituSoilDensity, widthScale, c => "In-situ density"));
            return items;
        }

        /// <summary>
        /// One item per test row at the row's depth, one text per column.
        /// </summary>
        private static List<ElementItem> Rows<T>(IEnumerable<T> rows, double widthScale, params Func<T, object>[] columns) where T : BaseTest
        {
            List<ElementItem> items = new List<ElementItem>();
            // Rows without a valid depth are dropped, since an item needs a depth to be placed.
            foreach (T row in rows.Where(c => c.Depth != null && c.Depth.IsValid))
            {
                List<UIElement> cells = columns.Select(c => (UIElement)Label(Text(c(row)), widthScale)).ToList();
                // The first column becomes Element and the rest become SubElements, in the order
                // of the selectors. Every caller passes at least one selector, which cells[0]
                // needs.
                items.Add(new ElementItem { Depth = row.Depth.DoubleValue, Element = cells[0], SubElements = cells.Skip(1).ToList() });
            }
            return items;
        }

        private static string Text(object value)
        {
            // An invalid TextDouble gives an empty cell.
            TextDouble number = value as TextDouble;
            if (number != null)
                return number.IsValid ? number.ToString() : "";
            // A double is shown with at most two decimals, so 3.14159 gives 3.14 and 3.0 gives 3.
            // Anything else goes through Convert.ToString, which gives an empty string for null
            // and the member name for an enum.
            return value is double ? ((double)value).ToString("0.##") : Convert.ToString(value);
        }

        private static TextBlock Label(string text, double widthScale)
        {
            // The font size of 7 scales with widthScale, and wrapping lets long text such as a
            // layer description wrap inside its band's width.
            return new TextBlock { Text = text, FontSize = 7 * widthScale, TextWrapping = TextWrapping.Wrap };
        }

        private static Border Band(string text, double width, double height, double widthScale)
        {
            // Only a 0.5 px bottom edge is drawn, so stacked bands are separated by a single line.
            return new Border { Width = width, Height = height, BorderBrush = Brushes.Black, BorderThickness = new Thickness(0, 0, 0, 0.5), Child = Label(text, widthScale) };
        }
    }
}
