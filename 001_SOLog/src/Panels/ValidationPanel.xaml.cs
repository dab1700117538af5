/*
 * Shows a validation status as three coloured icons and a tooltip, both driven by a
 * warning-message dependency property, and opens the active project's compatibility error list
 * when activated. Setting WarningMessage fires its change callback, which sets the tooltip,
 * recolours the icons through CheckStatus and raises PropertyChanged. The button and any grid row
 * wired to the public double-click handler open a modal error list owned by the main window.
 * Choosing a Bore in that list makes the main window's project view navigate to it, with ModelName
 * passed along.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxvoLia.Model;

namespace IxvoLia.View.Shared
{
    public partial class ValidationPanel : UserControl, INotifyPropertyChanged
    {
        #region ModelName, Property

        /// <summary>
        /// A plain property with no change notification. Its value is handed on when navigating to
        /// a selected error.
        /// </summary>
        private string _ModelName;
        public string ModelName
        {
            get { return _ModelName; }
            set { _ModelName = value; }
        }


        #endregion ModelName, Property
        #region ValidationPanelMode, Property
        private IxvoLia.Shared.ValidationPanelMode _ValidationPanelMode;
        public IxvoLia.Shared.ValidationPanelMode ValidationPanelMode
        {
            get { return _ValidationPanelMode; }
            set { _ValidationPanelMode = value; }
        }

        #endregion ValidationPanelMode, Property

        #region WarningMessage, Property

        /// <summary>
        /// The default is null, which the callback treats like an empty string. WPF does not run
        /// the callback for the initial default or when an equal value is set, so the icons keep
        /// their markup state until the first real change.
        /// </summary>
        public static readonly DependencyProperty WarningMessageProperty = DependencyProperty.Register("WarningMessage", typeof(string), typeof(ValidationPanel), new PropertyMetadata(null, (d, e) => ((ValidationPanel)d).WarningMessageChanged()));

        /// <summary>The validation messages of the shown rows; empty when they are valid.</summary>
        public string WarningMessage
        {
            get { return (string)GetValue(WarningMessageProperty); }
            set { SetValue(WarningMessageProperty, value); }
        }

        void WarningMessageChanged()
        {
            // Null is used rather than an empty string, so no empty tooltip appears when there is
            // no warning.
            ToolTip = string.IsNullOrEmpty(WarningMessage) ? null : WarningMessage;
            // Only two states are picked here: null or "" gives green icons, and any text, for
            // example "Depth missing", gives red minus icons.
            CheckStatus(string.IsNullOrEmpty(WarningMessage) ? "COMPATIBILE" : "INCOMPATIBILE");
            // This is raised on top of the dependency property change, so listeners using
            // INotifyPropertyChanged also hear of it.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("WarningMessage"));
        }

        #endregion WarningMessage, Property


        #region Constructor
        public ValidationPanel()
        {
            InitializeComponent();

        }
        #endregion Constructor


        #region Private Methods

        private void btnActivateBtn_Click(object sender, RoutedEventArgs e)
        {
            ViewMaster master = Application.Current.MainWindow as ViewMaster;
            // If the main window is not a ViewMaster, or no project is active, there is nothing to
            // list or navigate to, so the click does nothing.
            if (master == null || ProjectManager.ActiveProject == null)
                return;

            ViewCompatibilityErrors view = new ViewCompatibilityErrors(ProjectManager.ActiveProject) { Owner = master };
            // ShowDialog blocks until the dialog closes. Navigation happens only when it returns
            // true and the selected item is a Bore; any other selection is ignored.
            if (view.ShowDialog() == true && view.SelectedItem is Bore)
                master.viewProject.NavigateToCompatibilityError((Bore)view.SelectedItem, ModelName);
        }

        /// <summary>Double-clicking a row of a test grid opens the project's validation errors.</summary>
        public void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the button handler, which does not read the sender or the event args passed
            // to it.
            btnActivateBtn_Click(sender, e);
        }

       private void CheckStatus(string strStatus)
       {
           // Statuses are matched by exact string; any other value leaves the icons unchanged.
           switch (strStatus)
           {
                    case "COMPATIBILE":
                    faCompatibility.Icon = FontAwesome.WPF.FontAwesomeIcon.CheckCircle;
                    faCompatibility.Foreground = new SolidColorBrush(Color.FromRgb(71, 255, 0));

                    faDepth.Icon = FontAwesome.WPF.FontAwesomeIcon.DotCircleOutline;
                     faDepth.Foreground = new SolidColorBrush(Color.FromRgb(71, 255, 0));

                    faValue.Icon = FontAwesome.WPF.FontAwesomeIcon.DotCircleOutline;
                    faValue.Foreground = new SolidColorBrush(Color.FromRgb(71, 255, 0));
                    break;

                case "INCOMPATIBILE":
                    faCompatibility.Icon = FontAwesome.WPF.FontAwesomeIcon.MinusCircle;
                    faCompatibility.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0));

                    faDepth.Icon = FontAwesome.WPF.FontAwesomeIcon.MinusCircle;
                    faDepth.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0));

                    faValue.Icon = FontAwesome.WPF.FontAwesomeIcon.MinusCircle;
                    faValue.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                    break;

                // The first indicator gets an exclamation icon and the other two get dot icons,
                // all in yellow-green.
                case "EXCEPTIONS":
                    faCompatibility.Icon = FontAwesome.WPF.FontAwesomeIcon.ExclamationCircle;
                    faCompatibility.Foreground = new SolidColorBrush(Color.FromRgb(214, 255, 0));

                    faDepth.Icon = FontAwesome.WPF.FontAwesomeIcon.DotCircleOutline;
                    faDepth.Foreground = new SolidColorBrush(Color.FromRgb(214, 255, 0));

                    faValue.Icon = FontAwesome.WPF.FontAwesomeIcon.DotCircleOutline;
                    faValue.Foreground = new SolidColorBrush(Color.FromRgb(214, 255, 0));
                    break;


           }
           
       }
        #endregion Private Methods

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Only the WarningMessage change raises this; the ModelName and ValidationPanelMode
        /// setters raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }


}
