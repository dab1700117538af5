/*
 * Edits a bore's sample list in a data grid bound to the control's view model, and shows that
 * model's sample warning message. When the user adds a row while exactly one sample is selected,
 * the new row is prefilled from that sample: the next number, the same type and note, and a depth
 * one step further down from GetNextSampleTo. FocusSample lets other code move the keyboard to the
 * first row.
 */
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Shared;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// Interaction logic for ViewBoreSamples.xaml
    /// </summary>
    public partial class ViewBoreSamples : UserControl
    {
        #region Constructor

        public ViewBoreSamples()
        {
            try
            {
                this.InitializeComponent();

                // binding
                this.dgBoreSamples.SetBinding(DataGrid.ItemsSourceProperty, GlobalsShared.GetNewBinding("DataContext.SampleList", this, BindingMode.TwoWay));
                this.viewValidation.SetBinding(ValidationPanel.WarningMessageProperty, GlobalsShared.GetNewBinding("DataContext.SamplesWarningMessage", this, BindingMode.OneWay));
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Constructor
        
        #region Events

        private void dgBoreSamples_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            try
            {
                // With no selection or with several rows selected, e.NewItem stays unset and the
                // grid creates its default new item.
                if (this.dgBoreSamples.SelectedItems != null && this.dgBoreSamples.SelectedItems.Count == 1)
                {
                    Sample lBoreSampleToCopy = this.dgBoreSamples.SelectedItem as Sample;

                    if (lBoreSampleToCopy != null)
                    {
                        e.NewItem = new Sample
                        {
                            Number = lBoreSampleToCopy.Number + 1,
                            Depth = GetNextSampleTo(lBoreSampleToCopy),
                            SampleType = lBoreSampleToCopy.SampleType,
                            Note = lBoreSampleToCopy.Note
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Events

        /// <summary>The depth one step below the sample, the step being its distance to the sample above it (or to the ground).</summary>
        static TextDouble GetNextSampleTo(Sample sample)
        {
            // Without a depth or a bore there is nothing to step from, so the new sample gets no
            // depth.
            if (sample.Depth == null || sample.Bore == null)
                return null;

            // Picks the deepest sample that is strictly shallower than this one, so samples at the
            // same depth are ignored.
            Sample above = sample.Bore.SampleList.Where(c => c.Depth != null && c.Depth.DoubleValue < sample.Depth.DoubleValue).OrderBy(c => c.Depth.DoubleValue).LastOrDefault();
            // For example, depth 3.0 with the sample above at 2.0 gives 2 × 3.0 − 2.0 = 4.0; with
            // no sample above, the step is measured from 0 and gives 6.0.
            return new TextDouble(2 * sample.Depth.DoubleValue - (above == null ? 0 : above.Depth.DoubleValue));
        }

        internal void FocusSample()
        {
            // On an empty grid nothing is selected or focused.
            if (this.dgBoreSamples.Items.Count > 0)
            {
                this.dgBoreSamples.SelectedIndex = 0;
                this.dgBoreSamples.Focus();
            }
        }
    }
}
