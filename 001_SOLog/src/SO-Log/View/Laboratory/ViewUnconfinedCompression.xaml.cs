using LanreZo.Model.Core;
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Controls;












namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logique d'interaction pour ViewUnconfinedCompression.xaml
    /// </summary>
    public partial class ViewUnconfinedCompression : UserControl
    {
        private Project CurrentProject
        {
            get
            {
                return null;
            }
        }
        public ViewUnconfinedCompression()
        {
            InitializeComponent();
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            try
            {
            if ((e.Project == null) || (e.PropertyChanged))
            {
            dgStrengthUnconfinedCompression.ItemsSource = null;
            if (e.Bore is EarthBore)
            {
                EarthBore earthBore = null;

                earthBore = e.Bore as EarthBore;

                if (earthBore != null)
                {
                    earthBore.EarthBoreLaboratories.UnconfinedCompressionList.IsChanged = true;
                    dgStrengthUnconfinedCompression.ItemsSource = earthBore.EarthBoreLaboratories.UnconfinedCompressionList;
                }
            }
            else if (e.Bore is SampleBore)
            {
                SampleBore sampleBore = null;

                sampleBore = e.Bore as SampleBore;

                if (sampleBore != null)
                {
                    sampleBore.EarthBoreLaboratories.UnconfinedCompressionList.IsChanged = true;
                    dgStrengthUnconfinedCompression.ItemsSource = sampleBore.EarthBoreLaboratories.UnconfinedCompressionList;
                }
            }
            else if (e.Bore is WaterBore)
            {
                WaterBore waterBore = null;

                waterBore = e.Bore as WaterBore;

                if (waterBore != null)
                {
                    waterBore.EarthBoreLaboratories.UnconfinedCompressionList.IsChanged = true;
                    dgStrengthUnconfinedCompression.ItemsSource = waterBore.EarthBoreLaboratories.UnconfinedCompressionList;
                }
            }
            }
            }
            catch (Exception ex)
            {
            }
        }

        private void dgStrengthUnconfinedCompression_AddingNewItem(object c, AddingNewItemEventArgs e)
        {
            try
            {
            EarthBoreLaboratory_UnconfinedCompressionTest earthBoreLaboratory_UnconfinedCompressionTest = new EarthBoreLaboratory_UnconfinedCompressionTest(null, ucNavigationBoreView.Bore as EarthBore);

            e.NewItem = earthBoreLaboratory_UnconfinedCompressionTest;
            }
            catch (Exception ex)
            {
            }
        }

        internal bool IsTestSelected()
        {
            return dgStrengthUnconfinedCompression.SelectedItem is EarthBoreLaboratory_UnconfinedCompressionTest;
        }
    }
}
