using System;
using System.Collections.Generic;
using System.Windows;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Lays out a bore's stratigraphy column: one band per layer from its ceiling to its depth.
    /// </summary>
    public static class SoilStratigraphyDrawer
    {
        public const double FEET_PER_METRE = 1 / 0.3048;

        public static StratigraphyColumnRect GetNewRectangle(Bore bore)
        {
            return new StratigraphyColumnRect();
        }

        /// <summary>
        /// Depths are kept in metres; the English unit systems show them in feet.
        /// </summary>
        public static double GetDepthFactor(UnitSystem unitSystem)
        {
            return unitSystem == UnitSystem.psi || unitSystem == UnitSystem.ksf ? FEET_PER_METRE : 1.0;
        }
    }

    public class StratigraphyColumnRect
    {
        public const double COLUMN_WIDTH = 1.0;

        public List<Rect> LayerRects = new List<Rect>();
        public List<string> LayerSymbols = new List<string>();

        public void Update(UnitSystem unitSystem, Bore bore)
        {
            double factor = SoilStratigraphyDrawer.GetDepthFactor(unitSystem);

            LayerRects.Clear();
            LayerSymbols.Clear();

            foreach (Layer layer in bore.LayerCollection)
            {
                double bottom = layer.Depth == null ? layer.Ceil : layer.Depth.DoubleValue;

                LayerRects.Add(new Rect(0, layer.Ceil * factor, COLUMN_WIDTH, Math.Max(0, bottom - layer.Ceil) * factor));
                LayerSymbols.Add(layer.USCS);
            }
        }
    }
}
