/*
 * Code-behind for the main window. The constructor starts three STA threads: one for licence
 * validation, one for timer setup and one for the shared settings and translator. Loaded then
 * waits for the settings thread before it wires the project view and the language gallery.
 * Settings come from a machine XML file, or from a default file when the machine file is missing,
 * stale or unreadable. The language, unit-system and reset handlers write them back and reread
 * them, and each rebuilds every bore's stratigraphy rectangle; language changes also repoint the
 * translator. Menu commands show a wait cursor that a half-second timer restores, then hand off to
 * ProjectManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.LogProject;
using IxvoLia.View.Shared;

namespace IxvoLia.View
{
    public partial class ViewMaster
    {
        /// <summary>
        /// Used as the caption of the licence warnings that InitializeLicense shows; the
        /// constructor assigns it again, so the value is refreshed each time a window is built.
        /// </summary>
        public static string SYSTEM_NAME = LanreZo.Message.LANREZO_OBDELIN_UNDERGROUND;
        /// <summary>
        /// Static, so it is shared by every window; the constructor resets it to 1 and SetScale
        /// changes it to the rate of the chosen level.
        /// </summary>
        public static float CustomScaleRate = 1.0f;

        private Project _currentProject;

        internal Random Rand;

        public Project CurrentProject
        {
            set { _currentProject = value; }
            get { return _currentProject; }
        }

        /// <summary>
        /// Restores the arrow cursor after a menu command. It is created by
        /// InitializeHourGlassTimerAndClearMessageTimer and started by each menu handler that sets
        /// the wait cursor.
        /// </summary>
        private DispatcherTimer _dtHourGlass;
        /// <summary>
        /// Replaced by a new timer on every ShowMessage call; its tick puts the status bar back to
        /// the ready text.
        /// </summary>
        private DispatcherTimer _dtClearMessages;

        internal Setting Settings;

        private List<Action> _actionDisposableInSave;
        private List<Action> _actionDisposableInClose;
        /// <summary>
        /// Only this list is run in the code shown: PopUpMenuItemExit_Click invokes its actions in
        /// insertion order, and Window_Closing calls it once closing is allowed.
        /// </summary>
        private List<Action> _actionDisposableInExit;

        public LanreZo.License.License License { get; private set; } = new LanreZo.License.License();

        /// <summary>
        /// Each entry maps a licence command to a message text, or to null when the command is not
        /// one it handles. InitializeLicense calls every entry and shows each non-null result, so
        /// one command can raise more than one warning.
        /// </summary>
        internal List<Func<LanreZo.LicenseCommandType, string, string>> FollowingFunctions;

        /// <summary>
        /// The three threads run while the rest of the constructor and InitializeComponent execute,
        /// so none of their results can be relied on here. InitializeLicense posts its message loop
        /// with Dispatcher.BeginInvoke to this window's thread, which is the thread running this
        /// constructor. That posted work cannot start before the constructor returns, so
        /// FollowingFunctions is already filled when it runs. Only the settings thread is kept in a
        /// field, because Loaded must Join it.
        /// </summary>
        public ViewMaster()
        {
            SYSTEM_NAME = LanreZo.Message.LANREZO_OBDELIN_UNDERGROUND;

            CustomScaleRate = 1f;

            // Validation runs off the UI thread. Until it replaces License, the property holds the
            // instance created by its initializer.
            Thread thrLicense = new Thread(InitializeLicense);
            thrLicense.SetApartmentState(ApartmentState.STA);
            thrLicense.Start();

            Thread thrTimer = new Thread(InitializeHourGlassTimerAndClearMessageTimer);
            thrTimer.SetApartmentState(ApartmentState.STA);
            thrTimer.Start();

            // Kept in a field so ViewMaster_Loaded can Join it before touching Settings or
            // TinyTrans.
            _thrSheard = new Thread(InitSheard);
            _thrSheard.SetApartmentState(ApartmentState.STA);
            _thrSheard.Start();

            _actionDisposableInSave = new List<Action>();
            _actionDisposableInClose = new List<Action>();
            _actionDisposableInExit = new List<Action>();

            // The order of entries sets the order in which the resulting warnings are shown.
            FollowingFunctions = new List<Func<LanreZo.LicenseCommandType, string, string>>();
            FollowingFunctions.Add(ViewMaster_FollowingFunction0);
            FollowingFunctions.Add(ViewMaster_FollowingFunction1);
            FollowingFunctions.Add(ViewMaster_FollowingFunction2);
            FollowingFunctions.Add(ViewMaster_FollowingFunction3);
            FollowingFunctions.Add(ViewMaster_FollowingFunction4);
            FollowingFunctions.Add(ViewMaster_FollowingFunction5);
            FollowingFunctions.Add(ViewMaster_FollowingFunction6);
            FollowingFunctions.Add(ViewMaster_FollowingFunction7);
            FollowingFunctions.Add(ViewMaster_FollowingFunction8);
            FollowingFunctions.Add(ViewMaster_FollowingFunction9);

            Stopwatch sw = new Stopwatch();
            TimeSpan diff = TimeSpan.FromSeconds(1.0);
            sw.Start();
            while(sw.Elapsed < diff)
            {
                continue;
            }

            InitializeComponent();
        }

        /// <summary>
        /// Handles the three generator commands, putting the licence owner text from Tools into
        /// each format string. GeneratorGenerateAndAskSaveLicense is also matched by
        /// ViewMaster_FollowingFunction9 with the same text, so that command produces two identical
        /// warnings.
        /// </summary>
        private string ViewMaster_FollowingFunction0(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.GeneratorShowLicenseToUser:
                    {
                        return string.Format(Message.GENERATOR_X_SHOW_LICENSE_TO_USER_S, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                case LanreZo.LicenseCommandType.GeneratorShowLicenseToBeGenerated:
                    {
                        return string.Format(Message.GENERATOR_X_SHOW_LICENSE_TO_BE_GENERATED_S, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                case LanreZo.LicenseCommandType.GeneratorGenerateAndAskSaveLicense:
                    {
                        return string.Format(Message.GENERATOR_X_GENERATE_AND_ASK_SAVE_LICENSE_S, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// For a missing licence file it returns the formatted message, then a new line, then the
        /// request to apply; any other command gives null.
        /// </summary>
        private string ViewMaster_FollowingFunction1(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowLicenseNotFoundMessageBox:
                    {
                        string message = Message.GENERAL_MISSING_LICENSE_FILE_MESSAGE_X_S;
                        string ss = Tools.GetLicenseOwnerTypeMessageIfAvailable();
                        message = string.Format(message, ss);
                        return string.Format("{0}{1}{2}", message, Environment.NewLine, Message.PLEASE_APPLY_TO_US);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Same layout as ViewMaster_FollowingFunction1, but for licence content that does not
        /// match this computer.
        /// </summary>
        private string ViewMaster_FollowingFunction2(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowLicenseContentInValidMessageBox:
                    {
                        string message = Message.LICENSE_CONTENT_IS_NOT_FOR_THIS_COMPUTER_X_S;
                        string ss = Tools.GetLicenseOwnerTypeMessageIfAvailable();
                        message = string.Format(message, ss);
                        return string.Format("{0}{1}{2}", message, Environment.NewLine, Message.PLEASE_APPLY_TO_US);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// The date-exceeded text is used as it is, without the owner text; the apply request
        /// follows on a new line.
        /// </summary>
        private string ViewMaster_FollowingFunction3(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowDateExceededMessageBox:
                    {
                        string message = Message.PLEASE_APPLY_TO_US;
                        return string.Format("{0}{1}{2}", Message.GENERAL_LICENSE_DATE_EXCEEDED, Environment.NewLine, message);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Returns the remaining-days message with the owner text inserted into its single
        /// placeholder.
        /// </summary>
        private string ViewMaster_FollowingFunction4(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowRemainDaysMessageBox:
                    {
                        return string.Format(Message.GENERAL_REMAIN_DAYS_X_S, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Formats the message for an invalid remaining-seconds state with the owner text; other
        /// commands give null.
        /// </summary>
        private string ViewMaster_FollowingFunction5(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowRemainSecondsInValidMessageBox:
                    {
                        string message = Message.GENERAL_REMAIN_SECONDS_IN_VALID_X_S;
                        return string.Format(message, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Formats the remaining-seconds message with the owner text; other commands give null.
        /// </summary>
        private string ViewMaster_FollowingFunction6(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.ShowRemainedSecondsMessageBox:
                    {
                        string message = Message.GENERAL_REMAINED_SECONDS_X_S;
                        return string.Format(message, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Maps the three creation failures (customer, PC, licence) to fixed texts with no
        /// formatting.
        /// </summary>
        private string ViewMaster_FollowingFunction7(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.CannotCreateCustomer:
                    {
                        return Message.COULD_NOT_CREATE_CUSTOMER;
                    }
                case LanreZo.LicenseCommandType.CannotCreatePc:
                    {
                        return Message.COULD_NOT_CREATE_PC;
                    }
                case LanreZo.LicenseCommandType.CannotCreateLicense:
                    {
                        return Message.COULD_NOT_CREATE_LICENSE;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Returns the fixed save-licence text for GeneratorSaveLicense only.
        /// </summary>
        private string ViewMaster_FollowingFunction8(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.GeneratorSaveLicense:
                    {
                        return Message.GENERATOR_X_SAVE_LICENSE_S;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Repeats the GeneratorGenerateAndAskSaveLicense case of ViewMaster_FollowingFunction0
        /// with the same format string and argument.
        /// </summary>
        private string ViewMaster_FollowingFunction9(LanreZo.LicenseCommandType c, string e = "")
        {
            switch (c)
            {
                case LanreZo.LicenseCommandType.GeneratorGenerateAndAskSaveLicense:
                    {
                        return string.Format(Message.GENERATOR_X_GENERATE_AND_ASK_SAVE_LICENSE_S, Tools.GetLicenseOwnerTypeMessageIfAvailable());
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        internal string Sp = null;
        /// <summary>
        /// True while a clear-message timer is pending; ShowMessage uses it to stop the previous
        /// timer before it creates a new one.
        /// </summary>
        bool _isTimerStartingNow = false;
        private bool _isLoaded;
        internal bool IsCommandRunning;
        private int _commandCount;

        /// <summary>
        /// Created on the settings thread by InitSheard; ApplyLanguageSetting points its
        /// LangFilePath at the chosen language file.
        /// </summary>
        private TINYLib.TinyPlusCtrl TinyTrans;
        private Thread _thrSheard;

        private byte _scaleLevel;

        /// <summary>
        /// The setter is private, so the level changes only through SetScale, which also updates
        /// CustomScaleRate and the layout transform.
        /// </summary>
        internal byte ScaleLevel
        {
            get { return _scaleLevel; }
            private set { _scaleLevel = value; }
        }

        internal Brush BrushPrimary;
        internal Brush BrushSecondary;
        internal Brush BrushHighlight;
        internal Brush BrushBackground;

        private bool _isRibbonExpanded;
        private bool _isSettingsChanged;

        /// <summary>
        /// Shows an Info message for the default three seconds.
        /// </summary>
        internal void ShowMessage(string message)
        {
            ShowMessage(message, MessageType.Info);
        }

        internal void ShowMessage(string message, MessageType messageType)
        {
            ShowMessage(message, messageType, 3);
        }

        /// <summary>
        /// The label text is set before any check, so even the early return below leaves the new
        /// text on screen. Only the icon and the reset timer are skipped there.
        /// </summary>
        internal void ShowMessage(string message, MessageType messageType, int duration_s)
        {
            this.lblMessage.Content = message;

            // On a first-time licence with no settings loaded yet, the message stays without an
            // icon and is never reset to the ready text.
            if (this.License.Validation.Type == LanreZo.ValidationType.FIRST_TIME && Settings == null)
            {
                return;
            }

            {
                const string IMG_ASK = "QuestionBalloon";
                const string IMG_ERROR = "TimesCircle";
                const string IMG_GLASSES = "Eye";
                const string IMG_LICENSE = "IdCard";
                const string IMG_INFORMATION = "InfoCircle";
                const string IMG_KEY = "KeyboardOutline";
                const string IMG_RED = "RedDot";
                const string IMG_BLUE = "BlueDot";
                const string IMG_GREEN = "GreenDot";
                const string IMG_YELLOW = "YellowDot";
                const string IMG_BLACK = "BlackDot";
                const string IMG_WHITE = "WhiteDot";

                // A message type with no case below, for example Warning, keeps the information
                // icon.
                string img = IMG_INFORMATION;
                switch (messageType)
                {
                    case MessageType.Question:
                        {
                            img = IMG_ASK;
                            break;
                        }
                    case MessageType.Error:
                        {
                            img = IMG_ERROR;
                            break;
                        }
                    case MessageType.EYE:
                        {
                            img = IMG_GLASSES;
                            break;
                        }
                    case MessageType.LICENSE:
                        {
                            img = IMG_LICENSE;
                            break;
                        }
                    case MessageType.Info:
                        {
                            img = IMG_INFORMATION;
                            break;
                        }
                    case MessageType.KEY:
                        {
                            img = IMG_KEY;
                            break;
                        }
                    case MessageType.RED_DOT:
                        {
                            img = IMG_RED;
                            break;
                        }
                    case MessageType.BLUE_DOT:
                        {
                            img = IMG_BLUE;
                            break;
                        }
                    case MessageType.GREEN_DOT:
                        {
                            img = IMG_GREEN;
                            break;
                        }
                    case MessageType.YELLOW_DOT:
                        {
                            img = IMG_YELLOW;
                            break;
                        }
                    case MessageType.BLACK_DOT:
                        {
                            img = IMG_BLACK;
                            break;
                        }
                    case MessageType.WHITE_DOT:
                        {
                            img = IMG_WHITE;
                            break;
                        }
                }

                // The icon arrives through onImageLoaded, so it can appear slightly after the
                // label text.
                LanreZo.Images.GetBitmapImageAsync(img, onImageLoaded);
            }

            // Without this, an earlier pending timer would still fire and reset the status bar
            // early. Example: a 3 s message at t=0 and another 3 s message at t=2. The first timer
            // is stopped here, so the ready text returns at t=5, not at t=3.
            if (_isTimerStartingNow)
            {
                _dtClearMessages.Stop();
                _dtClearMessages = null;
            }

            _isTimerStartingNow = true;

            _dtClearMessages = new DispatcherTimer();
            // Fires once: it resets the flag, the label and the icon, then stops its own timer.
            _dtClearMessages.Tick += (s, e) =>
            {
                _isTimerStartingNow = false;

                this.lblMessage.Content = Message.GENERAL_STATUS_MESSAGE_IS_READY;

                {
                    const string IMG_INFORMATION = "InfoCircle";

                    string img = IMG_INFORMATION;

                    LanreZo.Images.GetBitmapImageAsync(img, onImageLoaded);
                }

                this._dtClearMessages.Stop();
            };

            // duration_s is taken as whole seconds; the three-argument overload is the only place
            // that sets it.
            _dtClearMessages.Interval = TimeSpan.FromSeconds(duration_s);
            _dtClearMessages.Start();
        }

        /// <summary>
        /// Completion callback for GetBitmapImageAsync. The Source is assigned inside
        /// Dispatcher.Invoke, so the assignment runs on the window's thread whichever thread calls
        /// back.
        /// </summary>
        void onImageLoaded(string name, System.Windows.Media.Imaging.BitmapImage image)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.imgMessageType.Source = image;
            }));
        }

        /// <summary>
        /// Runs on its own STA thread from the constructor, but the timer is tied to the
        /// application's dispatcher, so its ticks run on the UI thread.
        /// </summary>
        internal void InitializeHourGlassTimerAndClearMessageTimer()
        {
            // Only the hourglass timer is built here; ShowMessage creates the clear-message timer
            // itself.
            _dtHourGlass = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher);
            // The menu handlers run their command on the UI thread before this tick can be
            // handled. So the wait cursor stays for the whole command plus up to the 500 ms
            // interval. The tick also asks WPF to re-evaluate command availability, then stops the
            // timer so it fires only once per start.
            _dtHourGlass.Tick += (s, e) =>
            {
                CommandManager.InvalidateRequerySuggested();
                Mouse.OverrideCursor = Cursors.Arrow;
                this._dtHourGlass.Stop();
            };
            _dtHourGlass.Interval = TimeSpan.FromMilliseconds(500);
        }

        /// <summary>
        /// Runs on the UI thread once the window is loaded. Blocking on the settings thread here
        /// means Settings and TinyTrans exist before the handlers below use them.
        /// </summary>
        private void ViewMaster_Loaded(object sender, RoutedEventArgs e)
        {
            _thrSheard.Join(); // the settings and the translator are set

            this.lblMessage.Content = Message.GENERAL_STATUS_MESSAGE_IS_READY;

            {
                const string IMG_INFORMATION = "InfoCircle";

                string img = IMG_INFORMATION;

                LanreZo.Images.GetBitmapImageAsync(img, onImageLoaded);
            }

            // Keeps CurrentProject and the navigation panel in step with ProjectManager. With no
            // active project the panel gets a null DataContext and is disabled.
            ProjectManager.ActiveProjectChanged += (s, a) =>
            {
                CurrentProject = ProjectManager.ActiveProject;
                this.viewProject.DataContext = CurrentProject == null ? null : new ViewModelProjectNavigation() { DisplayedProject = CurrentProject };
                this.viewProject.IsEnabled = CurrentProject != null;
            };
            // Checked once at load, so the menu item stays disabled until the window is built
            // again, even if the examples file appears later.
            this.mnuItemVerifiedExamples.IsEnabled = mnuItemVerifiedExamples_CanExecute(null, false);
            this.imgExpandToggle.Source = LanreZo.Images.GetBitmapImage("CaretDown");
            // The gallery lists only file names, such as "en.xml" for a file at Language/en.xml.
            // ApplyLanguageSetting compares Settings.Language with exactly these names.
            this.rgcLanguages.ItemsSource = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language")).Select(Path.GetFileName).ToList();
            // Called with null arguments, so no language is written. Only the reread of the
            // machine settings and the unit radio-button sync run.
            rgsLanguageSelection_SelectionChanged(null, null);
        }

        /// <summary>
        /// While the left button is held over the ribbon, the active-layers map of the first owned
        /// ViewMap window is collapsed; other ViewMap windows are left alone.
        /// </summary>
        private void ribbonMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.OwnedWindows.OfType<ViewMap>().Any())
                {
                    this.OwnedWindows.OfType<ViewMap>().First().ActiveLayersMap.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Same behaviour as ribbonMain_MouseMove, but any exception thrown while finding or hiding
        /// the map is swallowed.
        /// </summary>
        private void ribbonMain_MouseMove2(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (this.OwnedWindows.OfType<ViewMap>().Any())
                    {
                        this.OwnedWindows.OfType<ViewMap>().First().ActiveLayersMap.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Each menu handler below follows the same pattern: set the wait cursor, start the
        /// hourglass timer, then call ProjectManager. The timer's tick is what restores the arrow.
        /// </summary>
        private void mnuItemNew_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();
            ProjectManager.NewProject();
        }

        private void mnuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();
            ProjectManager.AddProject();
        }

        private void mnuItemSave_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();
            ProjectManager.SaveProject();
        }

        /// <summary>
        /// True when "Verified Examples/Verified Examples.solog" exists under the application base
        /// directory. Backslashes are swapped for forward slashes before Path.Combine, and the
        /// file-system calls accept either separator.
        /// </summary>
        private bool mnuItemVerifiedExamples_CanExecute(string c, bool e)
        {
            string current_dir = AppDomain.CurrentDomain.BaseDirectory;
            current_dir = current_dir.Replace("\\", "/");
            string path_project = Path.Combine(current_dir, "Verified Examples", "Verified Examples.solog");

            if (File.Exists(path_project))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the same path as mnuItemVerifiedExamples_CanExecute and opens it through
        /// OpenSolution, which marks the project as a sample.
        /// </summary>
        private void mnuItemVerifiedExamples_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();

            string current_dir = AppDomain.CurrentDomain.BaseDirectory;
            current_dir = current_dir.Replace("\\", "/");

            string path_project = System.IO.Path.Combine(current_dir, "Verified Examples", "Verified Examples.solog");

            OpenSolution(path_project);
        }

        private void mnuItemSaveCheck_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();
            ProjectManager.SaveCheckProject();
        }

        private void mnuItemSaveAs_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();
            ProjectManager.SaveAsProject();
        }

        private void mnuItemClose_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();

            ProjectManager.CloseProject();
        }

        private void mnuItemExit_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _dtHourGlass.Start();

            // Closing the window raises Window_Closing, which can still cancel it.
            this.Close();
        }

        /// <summary>
        /// Minimizes the ribbon as soon as the project tab loses focus.
        /// </summary>
        private void rbTabProject_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ribbonMain.IsMinimized = true;
        }

        private void btnScale_Click(object sender, RoutedEventArgs e)
        {
            new ViewScale().ShowDialog();
        }

        /// <summary>
        /// The button's Tag holds the current state as text. A Tag of "Collapsed" expands the
        /// ribbon and shows a down caret; any other value collapses it and shows an up caret.
        /// Loaded sets the down caret, matching an expanded start.
        /// </summary>
        private void btnExpandToggle_Click(object sender, RoutedEventArgs e)
        {
            if (this.btnExpandToggle.Tag.ToString() == "Collapsed")
            {
                this.btnExpandToggle.Tag = "Expanded";
                this.imgExpandToggle.Source = LanreZo.Images.GetBitmapImage("CaretDown");
                this.ribbonMain.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnExpandToggle.Tag = "Collapsed";
                this.imgExpandToggle.Source = LanreZo.Images.GetBitmapImage("CaretUp");
                this.ribbonMain.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the machine settings when their file is at least as new as
        /// Tools.GetLatestSettingsModifyDate and can be read. Otherwise it falls back to the
        /// default file, copies it to the machine file and returns it. It returns null when neither
        /// gives a result.
        /// </summary>
        private IxvoLia.Model.Setting ReadSettingXml()
        {
            string pathMachineSettings = Tools.GetXmlFilePath(SettingFileType.ForMachine);

            if (File.Exists(pathMachineSettings))
            {
                FileInfo fi = new FileInfo(pathMachineSettings);

                // A machine file written before the latest settings modification date is ignored
                // and left on disk; the default file then overwrites it below.
                if (fi.LastWriteTime < Tools.GetLatestSettingsModifyDate())
                {
                    // Do not use this file
                }
                else
                {
                    IxvoLia.Model.Setting machineSettings = null;

                    try
                    {
                        // On a read failure the user is warned and the machine file is deleted, so
                        // the next start does not meet the same broken file. A failed delete is
                        // ignored; the error is still logged and the default file is tried.
                        machineSettings = Setting.ReadXml(SettingFileType.ForMachine);
                    }
                    catch (Exception ex)
                    {
                        // There might be necesarry to delete xml file

                        System.Windows.MessageBox.Show(
                            Tools.GetPreferenceFileSyntaxErrorMessage(),
                            LanreZo.Message.APPLICATION_WARNING,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);

                        try
                        {
                            File.Delete(pathMachineSettings);
                        }
                        catch 
                        {
                        }

                        LanreZo.Message.ShowAndLogError(ex);
                    }

                    if (machineSettings != null)
                    {
                        return machineSettings;
                    }
                }
            }

            string pathDefaultSettings = Tools.GetXmlFilePath(SettingFileType.Default);
            
            if (File.Exists(pathDefaultSettings))
            {
                IxvoLia.Model.Setting defaultSettings = null;
                
                // A read error here is only logged; defaultSettings stays null and the method
                // returns null.
                try
                {
                    defaultSettings = Setting.ReadXml(SettingFileType.Default);
                }
                catch
                {
                    LanreZo.Message.ShowAndLogError(Message.ERROR_XML_FOR_DEFAULT_NOT_FOUND_X_S);
                }

                if (defaultSettings != null)
                {
                    // Save this default machine settings as machine settings

                    // Dont save these settings to machine.xml, let user can manually save except department information

                    if (this.License.Validation.Type == LanreZo.ValidationType.NORMAL || this.License.Validation.Type == LanreZo.ValidationType.TEST_WITH_USAGE_LIMITATIONS) 
                    {
                        // For normal and usage-limited test licences the three department fields
                        // are blanked before the copy, so the machine file never holds the default
                        // file's department details.
                        defaultSettings.Department = string.Empty;
                        defaultSettings.AnotherDepartmentTitle = string.Empty;
                        defaultSettings.AnotherDepartmentAddress = string.Empty;
                    }

                    // After this write the machine file is newer than the default one, so the next
                    // call reads it directly, provided it is not older than the latest-settings
                    // date.
                    defaultSettings.WriteXml(SettingFileType.ForMachine, false);

                    return defaultSettings;
                }
            }

            return null;
        }

        /// <summary>
        /// True when there is no active project or it is unmodified. Otherwise the result of
        /// ProjectManager.DiscardChanges decides.
        /// </summary>
        public bool CheckDiscardChanges()
        {
            if (ProjectManager.ActiveProject != null)
            {
                if (ProjectManager.ActiveProject.IsModified)
                {
                    return ProjectManager.DiscardChanges();
                }
            }
            return true;
        }

        /// <summary>
        /// When closing is allowed, the exit actions run before the window goes; when it is
        /// refused, nothing else happens.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (CheckDiscardChanges())
            {
                PopUpMenuItemExit_Click(null, null);
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An open project is first passed to ProjectManager.WhenSaveCloseProject; if a project is
        /// still active afterwards, nothing is opened. Settings are then reloaded from the machine
        /// or default file, or from a fresh Setting when both fail. Settings stored in the project
        /// file are copied over them.
        /// </summary>
        public void OpenSolution(string projectPath)
        {
            if (ProjectManager.ActiveProject != null)
            {
                ProjectManager.WhenSaveCloseProject();

                if (ProjectManager.ActiveProject != null)
                {
                    return;
                }
            }

            this.Settings = ReadSettingXml();

            if (this.Settings == null)
            {
                this.Settings = new Setting();
            }

            // Always use settings of solution file if there are included:

            Setting solutionSettings = Setting.ReadSettingsIfIncluded(projectPath);

            if (solutionSettings != null)
            {
                this.Settings.CopyToThis(solutionSettings);
            }

            // When adding fails, any project that is active is saved. When it succeeds, the newly
            // active project is flagged as a sample.
            bool isAddSucceed = ProjectManager.AddProject(projectPath);

            if (!isAddSucceed)
            {
                if (ProjectManager.ActiveProject != null)
                {
                    ProjectManager.ActiveProject.Save();
                }
            }
            else
            {
                ProjectManager.ActiveProject.IsSampleProject = true;
            }
        }

        /// <summary>
        /// With real event arguments, the chosen language is stored, applied and written to the
        /// machine file. With null arguments only the reread and the radio-button sync below run.
        /// The unit and reset handlers call it that way after writing their own change.
        /// </summary>
        private void rgsLanguageSelection_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e != null && e.NewValue != null)
            {
                this.Settings.Language = e.NewValue.ToString();
                ApplyLanguageSetting();
                this.Settings.WriteXml(SettingFileType.ForMachine, false);
            }

            // With an unrestricted licence, Settings stays the in-memory object and the radio
            // buttons are not synced from the file.
            if (this.License.Validation.Type == LanreZo.ValidationType.UNRESTRICTED) 
            {
                return;
            }

            try
            {
                // Rereading after the write replaces Settings with a new object from the machine
                // file. Example: rdBtnSI_Click writes SI, then calls this with null, so the reread
                // value is SI and rdBtnSI is checked.
                Setting MachineSettings = Setting.ReadXml(SettingFileType.ForMachine);
                this.Settings = MachineSettings;

                // The null check keeps the sync from failing if the radio buttons do not exist
                // yet. A unit system with no button here leaves the buttons as they are.
                if (this.rdBtnMetric != null)
                {
                    if (this.Settings.UnitSystem == UnitSystem.Metric)
                    {
                        this.rdBtnMetric.IsChecked = true;
                    }
                    else if (this.Settings.UnitSystem == UnitSystem.SI)
                    {
                        this.rdBtnSI.IsChecked = true;
                    }
                    else if (this.Settings.UnitSystem == UnitSystem.psi)
                    {
                        this.rdBtnEnPsi.IsChecked = true;
                    }
                    else if (this.Settings.UnitSystem == UnitSystem.ksf)
                    {
                        this.rdBtnEnKsf.IsChecked = true;
                    }
                }
            }
            catch
            {
                // Any failure, including a missing machine file, is reported as a settings-read
                // error, and Settings keeps its previous object.
                LanreZo.Message.ShowAndLogError(Message.UNKNOWN_ERROR + "ProjectSettings" + Environment.NewLine + Message.ERROR_CANT_READ_SETTING_XML);
                return;
            }
        }

        /// <summary>
        /// Looks for a file in the Language folder whose name exactly equals Settings.Language
        /// (ordinal, case-sensitive). When none matches, it takes the language from the default
        /// settings file and saves it to the machine file. It then points the translator at that
        /// file and rebuilds the views that depend on language and units.
        /// </summary>
        internal void ApplyLanguageSetting()
        {
            var languageFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"));

            var languageFile = string.Empty;
            foreach (var lf in languageFiles)
            {
                FileInfo fi = new FileInfo(lf);
                if (fi.Name == this.Settings.Language)
                {
                    languageFile = fi.Name;
                    break;
                }
            }

            // Example: if Settings.Language is "fr.xml" and the folder holds only "en.xml", the
            // default file's language is stored and written. That language is not checked against
            // the folder.
            if (string.IsNullOrEmpty(languageFile))
            {
                Setting defaultSettings;

                try
                {
                    defaultSettings = Setting.ReadXml(SettingFileType.Default);
                }
                catch
                {
                    LanreZo.Message.ShowAndLogError(Message.ERROR_XML_FOR_DEFAULT_NOT_FOUND_X_S);
                    // If the default file cannot be read, the method stops before the translator
                    // or any view is touched.
                    return;
                }

                languageFile = defaultSettings.Language;

                this.Settings.Language = languageFile;

                this.Settings.WriteXml(SettingFileType.ForMachine, false);
            }

            TinyTrans.LangFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", languageFile);

            // The selected test's view model is disposed and cleared so it is not left in use
            // after the change. A failure is logged, and the bores are still rebuilt.
            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            // With no project, an empty array makes the loop a no-op. Each bore gets a new
            // rectangle updated for the current unit system. A failure on one bore is logged and
            // the loop moves on to the next.
            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();

            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Opening from the ribbon reuses the menu handler, so it shows the same wait cursor.
        /// </summary>
        private void rbOpenProject_Click(object sender, RoutedEventArgs e)
        {
            this.mnuItemOpen_Click(null, null);
        }

        /// <summary>
        /// The unit handlers below share one order. Change the unit, write the machine file, then
        /// reread it through the language handler called with null arguments. The gallery selection
        /// is captured before and put back after that reread. Finally the test view model is
        /// disposed and each bore is rebuilt for the new unit.
        /// </summary>
        private void rdBtnMetric_Click(object sender, RoutedEventArgs e)
        {
            Settings.UnitSystem = UnitSystem.Metric;

            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            var selectedItem = this.rgsLanguageSelection.SelectedItem;
            rgsLanguageSelection_SelectionChanged(sender, null);
            this.rgsLanguageSelection.SelectedItem = selectedItem;

            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();
            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Same sequence as rdBtnMetric_Click, but for the SI unit system.
        /// </summary>
        private void rdBtnSI_Click(object sender, RoutedEventArgs e)
        {
            Settings.UnitSystem = UnitSystem.SI;
            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            var selectedItem = this.rgsLanguageSelection.SelectedItem;
            rgsLanguageSelection_SelectionChanged(sender, null);
            this.rgsLanguageSelection.SelectedItem = selectedItem;

            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();
            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Same sequence as rdBtnMetric_Click, but for the ksf unit system.
        /// </summary>
        private void rdBtnEnKsf_Click(object sender, RoutedEventArgs e)
        {
            Settings.UnitSystem = UnitSystem.ksf;
            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            var selectedItem = this.rgsLanguageSelection.SelectedItem;
            rgsLanguageSelection_SelectionChanged(sender, null);
            this.rgsLanguageSelection.SelectedItem = selectedItem;

            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();
            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Same sequence as rdBtnMetric_Click, but for the psi unit system.
        /// </summary>
        private void rdBtnEnPsi_Click(object sender, RoutedEventArgs e)
        {
            Settings.UnitSystem = UnitSystem.psi;
            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            var selectedItem = this.rgsLanguageSelection.SelectedItem;
            rgsLanguageSelection_SelectionChanged(sender, null);
            this.rgsLanguageSelection.SelectedItem = selectedItem;

            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();
            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Replaces the settings with the default file's contents and writes them as the machine
        /// settings. It re-enables the settings and unit controls, then runs the same reread and
        /// bore rebuild as the unit handlers.
        /// </summary>
        private void rbtnSettingsClean_Click(object sender, RoutedEventArgs e)
        {
            this.Settings = Setting.ReadXml(SettingFileType.Default);
            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            rbtnSettings.IsEnabled = true;
            rdBtnMetric.IsEnabled = true;
            rdBtnSI.IsEnabled = true;
            rdBtnEnKsf.IsEnabled = true;
            rdBtnEnPsi.IsEnabled = true;
            rbtnIndex.IsEnabled = true;
            this.Settings.WriteXml(SettingFileType.ForMachine, false);
            var selectedItem = this.rgsLanguageSelection.SelectedItem;
            rgsLanguageSelection_SelectionChanged(sender, null);
            this.rgsLanguageSelection.SelectedItem = selectedItem;

            if (MainModel.SelectedTest != null)
            {
                if (MainModel.SelectedTest.ViewModel != null)
                {
                    try
                    {
                        MainModel.SelectedTest.ViewModel.Dispose();
                        MainModel.SelectedTest.ViewModel = null;
                    }
                    catch (Exception ex) 
                    {
                        LanreZo.Message.ShowAndLogError(ex);
                    }
                }
            }

            var boreCollection = MainModel.Project == null ? new Bore[0] : MainModel.Project.EnumerateBores();
            foreach (var bore in boreCollection)
            {
                try
                {
                    bore.StratigraphyColumnRect = IxvoLia.Shared.SoilStratigraphyDrawer.GetNewRectangle(bore);

                    bore.StratigraphyColumnRect.Update(this.Settings.UnitSystem, bore);
                }
                catch (Exception ex)
                {
                    LanreZo.Message.ShowAndLogError(ex);
                }
            }
        }

        /// <summary>
        /// Loads the licence (SOLicenseHelper decides the validation type) and tells the user the case that applies.
        /// </summary>
        private void InitializeLicense()
        {
            LanreZo.LicenseCommandType command;
            this.License = SOLicenseHelper.Validate(SOLicenseHelper.DataDirectory, out command);

            // The messages must be shown on the UI thread. Each function that recognises the
            // command adds one warning. The deactivation notice is shown after all of them.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (Func<LanreZo.LicenseCommandType, string, string> followingFunction in FollowingFunctions)
                {
                    string text = followingFunction(command, string.Empty);

                    if (text != null)
                    {
                        ViewMessage.ShowMessage(SYSTEM_NAME, text, type: MessageType.Warning);
                    }
                }

                if (this.License.LicenseStatus == LanreZo.LicenseStatus.Deactivated)
                {
                    ViewMessage.ShowDeactivationMessage(this.License.DeactivationCode);
                }
            }));
        }

        /// <summary>
        /// Sets up what the window shares: the translator, the settings and their language.
        /// </summary>
        private void InitSheard()
        {
            // Everything here runs on the settings thread. Loaded joins that thread, so these
            // fields are set before the window handlers use them.
            Rand = new Random();
            TinyTrans = new TINYLib.TinyPlusCtrl();
            this.Settings = ReadSettingXml() ?? new Setting();
            // Applying the language touches the translator and the views, so it is posted to the
            // window's dispatcher, not run on this thread.
            this.Dispatcher.BeginInvoke(new Action(ApplyLanguageSetting));
        }

        /// <summary>
        /// Runs every registered exit action in insertion order; with an empty list nothing
        /// happens.
        /// </summary>
        private void PopUpMenuItemExit_Click(object sender, RoutedEventArgs e)
        {
            foreach (Action action in _actionDisposableInExit)
            {
                action();
            }
        }

        /// <summary>
        /// A new object on each read, whose Id is the name of the current licence validation type.
        /// </summary>
        public ViewMasterState CurrentState
        {
            get { return new ViewMasterState() { Id = this.License.Validation.Type.ToString() }; }
        }

        /// <summary>
        /// Validates the licence again and shows the deactivation code while the install point is deactivated.
        /// </summary>
        internal void DisplayDeactivationWindow()
        {
            LanreZo.LicenseCommandType command;
            // Runs on the caller's thread and replaces License with the new result, so later reads
            // of License see it.
            this.License = SOLicenseHelper.Validate(SOLicenseHelper.DataDirectory, out command);

            if (this.License.LicenseStatus == LanreZo.LicenseStatus.Deactivated)
            {
                ViewMessage.ShowDeactivationMessage(this.License.DeactivationCode);
            }
        }

        /// <summary>
        /// Stores the level and takes its rate from ViewScale.ScaleRates. The same rate is applied
        /// to both axes as a layout transform, so the window's layout is recomputed at the new
        /// size.
        /// </summary>
        internal void SetScale(byte scaleLevel)
        {
            ScaleLevel = scaleLevel;
            CustomScaleRate = ViewScale.ScaleRates[scaleLevel];
            this.pnlMaster.LayoutTransform = new ScaleTransform(CustomScaleRate, CustomScaleRate);
        }

        private void rbtnProjectSettings_Click(object sender, RoutedEventArgs e)
        {
            if (ProjectManager.ActiveProject != null)
            {
                // A project without settings of its own starts from the window's settings
                if (ProjectManager.ActiveProject.Setting == null)
                {
                    ProjectManager.ActiveProject.Setting = new Setting();
                    ProjectManager.ActiveProject.Setting.CopyToThis(this.Settings);
                }

                // The dialog gets the project itself, so the edits go to the project's own Setting
                // and not to the window's Settings.
                new ViewSetting(ProjectManager.ActiveProject) { Owner = this }.ShowDialog();
            }
        }

        private void rbtnLicense_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives this window, giving it access to the window's licence members
            // such as DisplayDeactivationWindow.
            new ViewReactivate(this) { Owner = this }.ShowDialog();
        }

        private void borderRibbonAboutSoftware_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            new ViewAboutSoftware() { Owner = this }.ShowDialog();
        }

        private void borderRibbonAboutUs_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            new ViewAboutUs() { Owner = this }.ShowDialog();
        }
    }

    /// <summary>
    /// Read-only snapshot of the window for outside code; Id holds the licence validation type name
    /// that CurrentState fills in.
    /// </summary>
    public class ViewMasterState
    {
        public string Id { get; set; }
    }
}
