// Stand-in for DynamicDataDisplay (a chart renderer, not served by any package registry):
// the chart plotter is a plain panel.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ChartPlotter : Grid
    {
    }
}
