/*
 * Test control that tries out dynamic objects. The collection button builds ten anonymous rows and
 * converts each with DynamicDictionaryTools.ToDynamic. It then adds Id, rewrites Type, stores the
 * rows under "SampleTyp2" and flattens them into dictionary views. The row-edit handler rewrites
 * fields of an ExpandoObject taken from the edited row's first column.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Data;
using System.Dynamic;
using IxvoLia.Model;


namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaktionslogik für ViewTest.xaml
    /// </summary>
    public partial class ViewTest : UserControl
    {

        public ViewTest()
        {
            InitializeComponent();



        }

        private void btnCollectionTest_Click(object sender, RoutedEventArgs e)
        {
            // rowIndex starts at 1 while i starts at 0, so the row-based fields equal i+1. For i=3
            // this gives Uid 4, Label "Row_4" and Elevation 2.0.
            int rowIndex = 1;

            #region Sample collection

            Dictionary<string, ObservableCollection<dynamic>> collection = new Dictionary<string, ObservableCollection<dynamic>>();

            var list001 = new ObservableCollection<dynamic>();
            // Age uses integer division: i=5 gives 5*(5/2)=5*2=10, and i=1 gives 1*0=0.
            for (int i = 0; i < 10; i++)
            {
                // Alter collections of named class
                var sampleMeasuredEntity = new
                {
                    Uid = rowIndex,
                    IndexNr = rowIndex,
                    Label = "Row_" + rowIndex,
                    Type = rowIndex.ToString(),
                    Depth = rowIndex,
                    Age = (i * (i / 2)),
                    Name = "Name" + i,
                    Elevation = rowIndex * 0.5,
                    IsChecked = i,
                    Remark = "Text_" + i,
                    TimeStamp = DateTime.Now.ToString()
                };

                // Alter each item of same list into dynamic typed object
                // Doing item specific changes in this listing example 
                var dynamicEntity = DynamicDictionaryTools.ToDynamic(sampleMeasuredEntity);
                // Id is not a member of the anonymous type, so this line relies on the dynamic
                // object accepting new members. Type is replaced too, e.g. "3-Attribut" for i=3.
                dynamicEntity.Id = "-0-0-" + i;
                dynamicEntity.Type = i.ToString() + "-" + "Attribut";


                list001.Add(dynamicEntity);

                rowIndex++;
            }

            collection.Add("SampleTyp2", list001);


            #endregion


            var list003 = new List<dynamic>();
            foreach (var item in collection)
            {
                foreach (var entity in item.Value)
                {
                    // The cast throws if ToDynamic returned something other than an
                    // IDictionary<string, object>. After the loop, list003 holds all ten rows.
                    list003.Add((IDictionary<string, object>)entity);
                }
            }




        }


        private void _eventInstance_OnEntityChanged(object sender, System.EventArgs e)
        {
            MessageBox.Show("Ja endlich!!!");
        }

        private void dgBoreList_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Row is null unless the grid's items are DataRowViews, and expandoObj is null unless
            // the first column holds an ExpandoObject.
            DataRowView row = e.Row.Item as DataRowView;

            // Note: This is without any validation, so this is one behaviro example without any expectation to be usable in programm
            dynamic expandoObj = row.Row.ItemArray[0] as ExpandoObject;

            // Age is set, then removed and added again through the dictionary view, so its final
            // value is "77".
            expandoObj.Age = "24";
            expandoObj.Name = "Neuer Name";

            // Remove
            ((IDictionary<String, Object>)expandoObj).Remove("Age");

            //  ...and add...
            ((IDictionary<String, Object>)expandoObj).Add("Age", "77");
        }
    }
}
