using System.Collections.Generic;
using System.Windows; using System; using System.Windows.Controls;
namespace IxvoLia.Model { public class ElementItem { internal double Depth; internal UIElement Element; internal List<UIElement> SubElements; internal bool IsProcessed; }}
