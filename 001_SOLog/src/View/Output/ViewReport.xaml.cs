/*
 * Previews a bore report built from three fixed documents. Setting ProjectAttachmentsDocument
 * combines the documents into one sequence in the document viewer. It also passes the log's model
 * to this control, and from there to the header. The label bindings are re-read when that happens,
 * and the viewer's page number is copied back into the model's CurrentPageIndex.
 */
using IxvoLia.Model;
using IxvoLia.Shared;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace IxvoLia.View.Output
{
    /// <summary>
    /// Interaction logic for ViewReport.xaml
    /// </summary>
    public partial class ViewReport : UserControl
    {
        #region Model

        public ViewModelOutput OutputModel
        {
            get
            {
                // The model comes from the header. If it is missing or of another type, this
                // throws instead of returning null.
                ViewModelOutput lVmOutput = this.viewHeader.DataContext as ViewModelOutput;

                if (lVmOutput != null)
                {
                    return lVmOutput;
                }
                else
                {
                    throw new CustomException("Impossible de récupérer le modèle de vue.");
                }
            }
        }

        #endregion Model

        #region Constructor

        public ViewReport()
        {
            try
            {
                this.InitializeComponent();

                this.DataContextChanged += new DependencyPropertyChangedEventHandler(ViewReport_DataContextChanged);

                // if project infos is print
                if (GlobalsCore.UserGroup == UserGroup.ReadWrite)
                {
                    this.lblLicensedTo.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("OutputModel.Bore.Project.Client", this, BindingMode.TwoWay));
                }
                else
                {
                    this.lblLicensedTo.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("TransporterModel.DisplayedTransporter", this, BindingMode.TwoWay));
                }

                // current page binding
                this.lblCurrentPage.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("OutputModel.CurrentPageIndex", this, BindingMode.TwoWay));
                // Copies the viewer's page number into CurrentPageIndex. The DataContext check
                // keeps OutputModel from throwing before a report model is set.
                DependencyPropertyDescriptor.FromProperty(DocumentViewer.MasterPageNumberProperty, typeof(DocumentViewer)).AddValueChanged(this.FlowDocumentViewer, (c, e) => { if (this.DataContext is ViewModelOutput) this.OutputModel.CurrentPageIndex = this.FlowDocumentViewer.MasterPageNumber; });
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Constructor

        #region Documents

        private object _boreDocument;
        private object _boreAttachmentsDocument;
        private object _projectAttachmentsDocument;

        public object BoreDocument
        {
            get { return _boreDocument; }
            set { _boreDocument = value; }
        }

        public object BoreAttachmentsDocument
        {
            get { return _boreAttachmentsDocument; }
            set { _boreAttachmentsDocument = value; }
        }

        public object ProjectAttachmentsDocument
        {
            get { return _projectAttachmentsDocument; }
            // Setting this property triggers the display, so BoreDocument and
            // BoreAttachmentsDocument must be assigned before it.
            set { _projectAttachmentsDocument = value; ShowDocuments(); }
        }

        /// <summary>
        /// Shows the bore's log followed by the bore's and the project's attachments (once, when the callers set the last of the three); the log's model becomes the header's.
        /// </summary>
        private void ShowDocuments()
        {
            FixedDocumentSequence sequence = new FixedDocumentSequence();
            // OfType drops null values and values that are not FixedDocuments, so a missing
            // attachment document is skipped. The order stays log, bore attachments, project
            // attachments.
            foreach (FixedDocument document in new object[] { _boreDocument, _boreAttachmentsDocument, _projectAttachmentsDocument }.OfType<FixedDocument>())
            {
                DocumentReference reference = new DocumentReference();
                reference.SetDocument(document);
                sequence.References.Add(reference);
            }
            this.FlowDocumentViewer.Document = sequence;
            this.FlowDocumentViewer.DataContext = _boreDocument;
            // When this value differs from the current one, DataContextChanged is raised and hands
            // it to the header. A log that is not a FixedDocument clears the context.
            this.DataContext = _boreDocument is FixedDocument ? ((FixedDocument)_boreDocument).DataContext : null;
        }

        private void ViewReport_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A context that is not a ViewModelOutput leaves the header with null.
            this.viewHeader.DataContext = e.NewValue as ViewModelOutput;
            // Both label bindings go through OutputModel, which reads the header's context, so
            // they are re-read by hand once the header has changed.
            this.lblLicensedTo.GetBindingExpression(TextBlock.TextProperty).UpdateTarget();
            this.lblCurrentPage.GetBindingExpression(TextBlock.TextProperty).UpdateTarget();
        }

        #endregion Documents
    }
}
