using LanreZo.Model.Core;
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Controls;












namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logique d'interaction pour ViewUSCS.xaml
    /// </summary>
    public partial class ViewUSCS : UserControl
    {
        private Project CurrentProject
        {
            get
            {
                return null;
            }
        }
        public ViewUSCS()
        {
            InitializeComponent();
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            try
            {
            if ((e.Project == null) || (e.PropertyChanged))
            {
            dgIndexUSCS.ItemsSource = null;
            if (e.Bore is EarthBore)
            {
                EarthBore earthBore = null;

                earthBore = e.Bore as EarthBore;

                if (earthBore != null)
                {
                    earthBore.EarthBoreLaboratories.USCSTestList.IsChanged = true;
                    dgIndexUSCS.ItemsSource = earthBore.EarthBoreLaboratories.USCSTestList;
                }
            }
            else if (e.Bore is SampleBore)
            {
                SampleBore sampleBore = null;

                sampleBore = e.Bore as SampleBore;

                if (sampleBore != null)
                {
                    sampleBore.EarthBoreLaboratories.USCSTestList.IsChanged = true;
                    dgIndexUSCS.ItemsSource = sampleBore.EarthBoreLaboratories.USCSTestList;
                }
            }
            else if (e.Bore is WaterBore)
            {
                WaterBore waterBore = null;

                waterBore = e.Bore as WaterBore;

                if (waterBore != null)
                {
                    waterBore.EarthBoreLaboratories.USCSTestList.IsChanged = true;
                    dgIndexUSCS.ItemsSource = waterBore.EarthBoreLaboratories.USCSTestList;
                }
            }
            }
            }
            catch (Exception ex)
            {
            }
        }

        private void dgIndexUSCS_AddingNewItem(object c, AddingNewItemEventArgs e)
        {
            try
            {
            EarthBoreLaboratory_USCSTest earthBoreLaboratory_USCSTest = new EarthBoreLaboratory_USCSTest(null, ucNavigationBoreView.Bore as EarthBore);

            e.NewItem = earthBoreLaboratory_USCSTest;
            }
            catch (Exception ex)
            {
            }
        }

        internal bool IsTestSelected()
        {
            return dgIndexUSCS.SelectedItem is EarthBoreLaboratory_USCSTest;
        }
    }
}
