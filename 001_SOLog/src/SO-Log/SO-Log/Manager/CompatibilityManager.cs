/*
 * Builds a printable flow document for the active project: a bold project-name heading, then one
 * paragraph per bore giving its layer validation status. The document is exposed through its
 * paginator.
 */
using System.Windows.Documents;
using IxvoLia;
using IxvoLia.Model;
using IxvoLia.Shared;

namespace SOLog.Manager
{
    /// <summary>
    /// The compatibility print: each bore of the active project with its layering status.
    /// </summary>
    public class CompatibilityManager
    {
        public static readonly CompatibilityManager Instance = new CompatibilityManager();

        public CompatibilityView view
        {
            // Each read builds a new view from the current active project, so it reflects the
            // latest state. It needs an active project, because project.Name is read.
            get { return new CompatibilityView(ProjectManager.ActiveProject); }
        }
    }

    public class CompatibilityView
    {
        public DocumentPaginator paginator;

        public CompatibilityView(Project project)
        {
            FlowDocument document = new FlowDocument();
            document.Blocks.Add(new Paragraph(new Bold(new Run(project.Name))));
            foreach (Bore bore in project.EnumerateBores())
            {
                // Valid is shown as "Compatible"; any other status is shown as its
                // ToValidationString text.
                string status = bore.LayerValidationStatus == LayerValidationStatus.Valid ? "Compatible" : bore.LayerValidationStatus.ToValidationString();
                document.Blocks.Add(new Paragraph(new Run(bore.Name + ": " + status)));
            }
            paginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
        }
    }
}
