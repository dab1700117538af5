using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    public static class LabelItems
    {
        /// <summary>
        /// Places the items that fall on the page ending at limitationDepth at their depth (px from the page top):
        /// continuous items (bands) where they overlap the page, labels below each other inside the log height
        /// (a label at limitationDepth goes to the next page, on the last page it stays at the bottom).
        /// </summary>
        public static List<ElementItem> Location(double depthPerPage, double limitationDepth, bool lastPage, bool continuous, double depthScale, bool checkForBoringEnd, double logHeight, bool preventChangingHorzontalAlignment, params ElementItem[] labelItems)
        {
            double pageTop = limitationDepth - depthPerPage;
            List<ElementItem> located = new List<ElementItem>();
            double lastBottom = double.MinValue;

            foreach (ElementItem item in labelItems.OrderBy(c => c.Depth))
            {
                FrameworkElement element = (FrameworkElement)item.Element;
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double height = double.IsNaN(element.Height) ? element.DesiredSize.Height : element.Height;
                double top = (item.Depth - pageTop) * depthScale;

                if (continuous)
                {
                    if (top >= logHeight || top + height <= 0)
                        continue;
                }
                else
                {
                    if (item.Depth < pageTop || (lastPage ? item.Depth > limitationDepth : item.Depth >= limitationDepth))
                        continue;
                    if (top < lastBottom)
                        top = lastBottom;
                    if (checkForBoringEnd && top + height > logHeight)
                        top = logHeight - height;
                    lastBottom = top + height;
                }

                List<UIElement> elements = new List<UIElement> { element };
                if (item.SubElements != null)
                    elements.AddRange(item.SubElements);
                foreach (FrameworkElement e in elements)
                {
                    e.VerticalAlignment = VerticalAlignment.Top;
                    e.Margin = new Thickness(e.Margin.Left, top, e.Margin.Right, 0);
                    if (!preventChangingHorzontalAlignment)
                        e.HorizontalAlignment = HorizontalAlignment.Center;
                }
                item.IsProcessed = true;
                located.Add(item);
            }
            return located;
        }
    }
}
