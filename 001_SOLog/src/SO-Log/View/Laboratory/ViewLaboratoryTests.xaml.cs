/*
 * Shows a per-kind count of the current project's laboratory rows on a pair of tab controls, with
 * the right tab control following whichever tab is picked on the left. The counts are read once
 * each time the control loads and again whenever the refresh handler runs. If no project is open,
 * the labels keep whatever they showed before.
 */
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Interaction logic for ViewLaboratoryTests.xaml
    /// </summary>
    public partial class ViewLaboratoryTests : UserControl
    {
        public ViewLaboratoryTests()
        {
            InitializeComponent();
            // Loaded can fire again each time the control is re-added to the visual tree, so the
            // counts are re-read on every load, not only the first.
            Loaded += (c, a) => { Button_Click(this, null); };
        }

        private void tbControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that also bubbles up from nested selectors, so
            // only changes raised by the left tab control are mirrored; the null check skips
            // events raised before the right control exists.
            if (e.Source == tbContrlLabTestLeft && tbContrlLabTest != null)
            {
                tbContrlLabTest.SelectedIndex = tbContrlLabTestLeft.SelectedIndex;
            }
        }

        /// <summary>Refresh: the project's row counts of each kind on the tabs.</summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Project project = ProjectManager.Instance.Project;
            // With no project open, the method returns early and the labels keep their earlier
            // values.
            if (project == null)
            {
                return;
            }

            lblLabCountStrength.Content = project.CountStrength;
            lblLabCountCompression.Content = project.CountCompression;
            lblLabCountPermeability.Content = project.CountPermeability;
            lblLabCountChemical.Content = project.CountChemical;
            lblLabCountIndexUSCS.Content = project.CountUSCS;
            lblLabCountIndexSoilDensity.Content = project.CountSoilDensity;
            lblLabCountIndexSpecificGravity.Content = project.CountSpecificGravity;
            lblLabCountIndexCompaction.Content = project.CountCompaction;
            lblLabCountStrengthDirectShear.Content = project.CountDirectShear;
            lblLabCountStrengthUnconfinedCompression.Content = project.CountUnconfinedCompression;
            lblLabCountStrengthTriaxialCompression.Content = project.CountTriaxialCompression;
            lblLabCountCompressionConsolidation.Content = project.CountConsolidation;
            lblLabCountPermeabilityPermeability.Content = project.CountPPermeability;
            lblLabCountChemicalChemical.Content = project.CountChChemical;
        }
        bool loaded;
        bool initialized;
    }
}
