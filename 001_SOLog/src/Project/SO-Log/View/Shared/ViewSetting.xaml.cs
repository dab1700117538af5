/*
 * Settings dialog bound to a Model.Setting, which is built from the project's setting and its
 * marking divisions turned into text items. The OK button only appears once HasChanges is set, and
 * OK saves and closes. The logo, restore-defaults and set-as-default buttons act directly on
 * CurrentSetting. Cancel closes without calling Save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Dynamic;
using IxvoLia.Model;
using System.Windows.Media.Imaging;
using IxvoLia.Shared;


namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaktionslogik für ViewSetting.xaml
    /// </summary>
    public partial class ViewSetting : Window
    {


        private bool _hasChanges;

        public Model.Setting CurrentSetting { get; private set; }

        /// <summary>
        /// Setting this also switches the OK button between Visible and Hidden. Hidden still keeps
        /// the button's layout space.
        /// </summary>
        private bool HasChanges
        {
            get
            {
                return _hasChanges;
            }
            set
            {
                _hasChanges = value;

                if (_hasChanges)
                    btnOk.Visibility = System.Windows.Visibility.Visible;
                else
                    btnOk.Visibility = System.Windows.Visibility.Hidden;
            }
        }


        public ViewSetting(Project project)
        {
            InitializeComponent();

            #region Setting

            CultureInfo culture = Tools.DetermineCulture();

            List<TextValueItem> divisionList = new List<TextValueItem>();

            // Only one item exists per division kind. If MarkingDivisions lists Degree twice, the
            // same instance is added twice.
            TextValueItem gon = new TextValueItem() { Text = "Gon" };
            TextValueItem degree = new TextValueItem() { Text = "Degree" };

            // The list order follows the project's MarkingDivisions, and values other than Degree
            // and Gon are skipped. For example, [Gon, Degree] gives the items "Gon" and "Degree".
            foreach (MarkingDivision division in project.Setting.MarkingDivisions)
            {
                switch (division)
                {
                    case MarkingDivision.Degree:
                        divisionList.Add(degree);
                        break;

                    case MarkingDivision.Gon:
                        divisionList.Add(gon);
                        break;

                    default:
                        break;
                }
            }

            // The converted division list is handed to the Setting together with the project's
            // setting.
            CurrentSetting = new Model.Setting(project.Setting, divisionList);

            #endregion

            // XAML bindings in this window resolve against CurrentSetting rather than the window
            // itself.
            this.DataContext = this.CurrentSetting;
        }

        /// <summary>
        /// Each get builds a new list, always Gon then Degree, whatever the project holds. Its
        /// items are separate instances from the ones passed to CurrentSetting.
        /// </summary>
        public List<TextValueItem> MarkingDivisionList
        {
            get
            {
                List<TextValueItem> markingDivisions = new List<TextValueItem>();

                TextValueItem gon = new TextValueItem() { Text = "Gon" };
                TextValueItem degree = new TextValueItem() { Text = "Degree" };

                markingDivisions.Add(gon);
                markingDivisions.Add(degree);

                return markingDivisions;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            CurrentSetting.Save();


            this.Close();
        }



        private void markingDegreeDivision_Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the first change sets the flag, and later changes leave it true.
            if (!HasChanges)
                HasChanges = true;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog open = new Microsoft.Win32.OpenFileDialog()
            {
                DefaultExt = ".bmp",
                Filter = "Image files (.bmp, .jpg, .gif) | *.bmp; *.jpg; *.gif",
            };

            if (open.ShowDialog() == true)
            {
                imgCompanyLogo.Source = new BitmapImage(new Uri(open.FileName));
                // Only the height is stored, truncated by the int cast, so 120.6 becomes 120.
                CurrentSetting.ImageHeightWidth = (int)imgCompanyLogo.Source.Height;
                CurrentSetting.CompanyLogoPath = open.FileName;
            }
        }

        private void btnResotreDefaults_Click(object sender, RoutedEventArgs e)
        {
            // All custom value lists are replaced by the single entry "Beginn" and saved at once.
            // The dialog stays open and HasChanges is untouched.
            CurrentSetting.Data.CustomValueLists.Clear();
            CurrentSetting.Data.CustomValueLists.Add("Beginn");
            CurrentSetting.Save();
        }

        private void btnSetAsDefault_Click(object sender, RoutedEventArgs e)
        {
            // The setting is saved first and then written with SaveToUser.
            CurrentSetting.Save();

            CurrentSetting.SaveToUser();
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            // This clears the preview and the path. The change is stored only when Save runs
            // later, for example through OK.
            imgCompanyLogo.Source = null;
            CurrentSetting.CompanyLogoPath = "";
        }
    }
}
