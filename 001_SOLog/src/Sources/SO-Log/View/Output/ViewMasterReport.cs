/*
 * Builds the output window's fixed documents for one bore: a log document with one landscape page
 * per depth slice and, when the project has a map image, a one-page map document.
 * ChangeBoreViewModel must run first, since ChangeProjectView reads the bore from the model it
 * creates. Page builders read the marking divisions through the static DepthScale, so those values
 * are set before any page is made.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Output;

namespace IxvoLia.View
{
    /// <summary>
    /// Report documents of the bore shown in the output window.
    /// </summary>
    public partial class ViewMaster
    {
        /// <summary>
        /// A4 landscape (px at 96 dpi).
        /// </summary>
        private const double ReportPageWidth = 1122.5;
        private const double ReportPageHeight = 793.7;

        private ViewModelOutput _reportModel;

        public object ViewBore { get; private set; }

        /// <summary>
        /// A bore holds no attachments of its own: always null.
        /// </summary>
        public object ViewBoreAttachments { get; private set; }

        public object ViewProjectAttachments { get; private set; }

        public void ChangeBoreViewModel(Bore bore)
        {
            _reportModel = new ViewModelOutput { Bore = bore };
        }

        /// <summary>
        /// Builds the log pages of the current bore in the output mode (every licence type but NORMAL and UNRESTRICTED ends the log at the limitation depth) and the project's map page.
        /// </summary>
        public void ChangeProjectView(Project project, OutputMode mode)
        {
            Bore bore = _reportModel.Bore;
            double depthPerPage = Settings.DepthPerPageLandscape;
            // A value of -1 means no limitation, and other licence types pass
            // Setting.LIMITATION_DEPTH to every page.
            double limitation = License.Validation.Type != LanreZo.ValidationType.NORMAL && License.Validation.Type != LanreZo.ValidationType.UNRESTRICTED ? Setting.LIMITATION_DEPTH : -1;
            // There is at least one page: a bore ending at 23 with 10 per page gives 3 pages, and
            // one with no depth gives 1.
            int pageCount = Math.Max(1, (int)Math.Ceiling(BoringLog.EndDepth(bore) / depthPerPage));
            DepthScale.DepthScaleSpt = (int)Settings.MajorMarkingDivision;
            DepthScale.MinorDivision = (int)Settings.MinorMarkingDivision;
            _reportModel.OutputMode = mode;
            _reportModel.SetPage(1, pageCount, depthPerPage, ViewOutputBody.LogHeight, 1);

            // Characters other than letters and digits become underscores, so bore B-1 gives
            // Log_B_1, and a bore without a name gives Log_.
            FixedDocument document = new FixedDocument { Name = "Log_" + new string((bore.Name ?? "").Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray()), DataContext = _reportModel };
            for (int i = 1; i <= pageCount; i++)
            {
                // Each page gets its own model set to its page number, while the document keeps
                // the page-1 model as its DataContext.
                ViewModelOutput model = new ViewModelOutput { Bore = bore };
                model.SetPage(i, pageCount, depthPerPage, ViewOutputBody.LogHeight, 1);
                ViewOutputBody body = new ViewOutputBody { Master = this, DataContext = model, Width = ReportPageWidth, Height = ReportPageHeight };
                body.SetOutputMode(mode);
                body.CreateReport(limitation);
                AddReportPage(document, body);
            }
            ViewBore = document;
            ViewBoreAttachments = null;

            ViewProjectAttachments = null;
            if (project.MapImage != null)
            {
                FixedDocument attachments = new FixedDocument { Name = "Map" };
                // The 38 px margin on both sides takes 76 from the width, and taking 110 from the
                // height leaves room for the margins and the title line.
                AddReportPage(attachments, new StackPanel { Margin = new Thickness(38), Children = { new TextBlock { Text = project.Name, FontSize = 14 }, new Image { Source = project.MapImage, Width = ReportPageWidth - 76, Height = ReportPageHeight - 110 } } });
                ViewProjectAttachments = attachments;
            }
        }

        private static void AddReportPage(FixedDocument document, UIElement content)
        {
            FixedPage page = new FixedPage { Width = ReportPageWidth, Height = ReportPageHeight };
            page.Children.Add(content);
            // A FixedPage reaches a FixedDocument only through a PageContent, which takes it as
            // its child.
            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(page);
            document.Pages.Add(pageContent);
        }
    }
}
