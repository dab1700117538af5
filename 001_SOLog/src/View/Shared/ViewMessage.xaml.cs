/*
 * Shows a modal message window with a caption, a text, an icon and colour chosen by message type,
 * and up to three buttons, then returns which button closed it. Callers use ShowMessage or
 * ShowDeactivationMessage. Both build the window through the private constructor, block on
 * ShowDialog and then read the result that a button's Click stored through SetResult. The
 * constructor wires a button only when its caption is non-null, can mark one button as the cancel
 * button and gives the default button focus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxvoLia.Shared;

namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaction logic for ViewMessage.xaml
    /// </summary>
    public partial class ViewMessage : Window
    {
        #region Default Properties

        /// <summary>
        /// Starts out true, but every construction path shown passes an explicit value through the
        /// constructor.
        /// </summary>
        private bool _closeOnDeactivation = true;

        /// <summary>
        /// Holds the button chosen by the user; if the window closes without a button click it
        /// keeps the enum's default value.
        /// </summary>
        private MessageResult _messageResult;

        public bool CloseOnDeactivation
        {
            get { return _closeOnDeactivation; }
            set { _closeOnDeactivation = value; }
        }

        #endregion
        #region Initialize

        /// <summary>
        /// The nullable parameters fall back to defaults: no type means Info and no default button
        /// means Button1. No cancel button means Escape triggers none of the buttons.
        /// </summary>
        private ViewMessage(string caption, string message, string buttonCaption1, string buttonCaption2, string buttonCaption3, MessageType? messageType, MessageResult? defaultButton, MessageResult? cancelButton, bool closeOnDeactivation)
        {
            // Must run before FindName and the named controls below are used.
            InitializeComponent();

            // Übergabe
            CloseOnDeactivation = closeOnDeactivation;

            // Default Parameter
            var type = messageType == null ? MessageType.Info : messageType.Value;
            // Declared nullable even though it is never null after this line; the check below
            // still tests it.
            MessageResult? defButton = defaultButton == null ? MessageResult.Button1 : defaultButton.Value;
            // The control name is built from the enum's integer value plus one, e.g. a value of 0
            // yields "btn1"; a name that matches no Button gives null and no cancel button is set.
            var cButton = cancelButton == null ? null : FindName("btn" + ((int)cancelButton.Value + 1)) as Button;
            if (cButton != null)
                cButton.IsCancel = true;

            // Titel anzeigen
            lblCaption.Content = caption;

            //------------------------
            // Art des MessageBoxen
            //------------------------
            switch (type)
            {
                // Information
                case MessageType.Info:
                    // Every icon is fetched by resource key; Info and Success share the same
                    // image.
                    imgMessageType.Source = LanreZo.Images.GetBitmapImage("Messagebox_Info");
                    // Info is the only type with a named colour; the others are parsed from hex
                    // strings.
                    lblCaption.Foreground = new SolidColorBrush(Colors.White);
                    // Only these four enum values are handled; any other leaves the XAML's default
                    // icon and colour.
                    break;

                // Warning
                case MessageType.Warning:
                    // Warning pairs the warning icon with an orange caption.
                    imgMessageType.Source = LanreZo.Images.GetBitmapImage("Messagebox_Warning");
                    // ConvertFromString returns object, hence the cast to Color before building
                    // the brush.
                    lblCaption.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fcb10c"));
                    // Each case sets both icon and caption colour so they never mismatch.
                    break;

                // Error
                case MessageType.Error:
                    // Error pairs the error icon with a red caption.
                    imgMessageType.Source = LanreZo.Images.GetBitmapImage("Messagebox_Error");
                    // Same hex-to-brush pattern as the warning case.
                    lblCaption.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ed1c24"));
                    // Ends the error branch.
                    break;

                // Success
                case MessageType.Success:
                    // Success is told apart from Info only by its green caption.
                    imgMessageType.Source = LanreZo.Images.GetBitmapImage("Messagebox_Info");
                    // Green caption colour, parsed like the others.
                    lblCaption.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00c602"));
                    // Ends the switch over the message type.
                    break;
            }

            // Message Anzeigen
            lblMessage.Text = message;

            //--------------
            // Button 01
            //--------------
            if (buttonCaption1 != null)
            {
                // Eigenschaften setzen
                btn1.Content = buttonCaption1;

                // Eigenschaften setzen
                btn1.Click += (c, e) =>
                    {
                        // Every wired button goes through SetResult, which stores the choice and
                        // closes the window.
                        SetResult(MessageResult.Button1);
                    };
            }

            // Ansonsten den Button ganz dichtmachen
            else
            {
                // Deaktivieren
                btn1.IsEnabled = false;
                // Collapsed rather than hidden, so the missing first button takes no layout space;
                // the second and third buttons are only made visible when they have a caption.
                btn1.Visibility = Visibility.Collapsed;
            }

            //--------------
            // Button 02
            //--------------
            if (buttonCaption2 != null)
            {
                // Eigenschaften setzen
                btn2.Content = buttonCaption2;

                // Einblenden
                btn2.Visibility = Visibility.Visible;

                // Eigenschaften setzen
                btn2.Click += (c, e) =>
                {
                    // Button 2 gets a handler only when it has a caption, so an uncaptioned one
                    // never sets a result.
                    SetResult(MessageResult.Button2);
                };
            }

            //--------------
            // Button 03
            //--------------
            if (buttonCaption3 != null)
            {
                // Eigenschaften setzen
                btn3.Content = buttonCaption3;

                // Einblenden
                btn3.Visibility = Visibility.Visible;

                // Eigenschaften setzen
                btn3.Click += (c, e) =>
                {
                    // Same pattern for the third button.
                    SetResult(MessageResult.Button3);
                };
            }

            //-------------------
            // Default Button
            //-------------------

            // Button ermitteln
            var doButton = defButton != null && (int)defButton >= 1 && (int)defButton <= 3 ? FindName("btn" + (int)defButton) as Button : null;

            // Soll immer ein Focus haben
            if (doButton != null)
                doButton.Focus();
        }

        /// <summary>
        /// With all defaults this shows an Info message with a single "Ok" button and returns
        /// Button1 when it is clicked. The call blocks until the window closes.
        /// </summary>
        public static MessageResult ShowMessage(string caption, string message, string buttonCaption1 = "Ok", string buttonCaption2 = null, string buttonCaption3 = null, MessageType? type = MessageType.Info, MessageResult? defaultButton = null, MessageResult? cancelButton = null, bool closeOnDeactivation = false)
        {
            // Message anzeigen
            var view = new ViewMessage(caption, message, buttonCaption1, buttonCaption2, buttonCaption3, type, defaultButton, cancelButton, closeOnDeactivation);
            // ShowDialog blocks until SetResult or another close ends the window, so
            // _messageResult is final once it returns.
            view.ShowDialog();

            // Make sure the window is in front, it can go behind since this is a porgram in background
            var loadParent = view.Owner;
            Boolean isParentLoadAble;
            do
            {
                // Chek
                if (loadParent != null)
                {
                    // Abschalten
                    isParentLoadAble = Application.Current.Windows.OfType<Window>().FirstOrDefault(c =>
                            {
                                return true;
                            }) != null;
                    loadParent = loadParent.Owner;
                }
                else
                    isParentLoadAble = false;
            } while (isParentLoadAble);

            // Ergebnis zurückgeben
            return view._messageResult;
        }
        /// <summary>
        /// Shows a fixed message with one Ok button serving as both default and cancel, plus the
        /// given code in a panel that is otherwise not visible.
        /// </summary>
        public static MessageResult ShowDeactivationMessage(string deactivationCode)
        {
            // Message anzeigen
            var view = new ViewMessage(IMLocal.Text("Deactivation"), IMLocal.Text("Your software license has expired!"), IMLocal.Text("Ok"), null, null, null, MessageResult.Button1, MessageResult.Button1, false)
                {
                    pnlDeactivationCode =
                        {
                            Visibility = Visibility.Visible
                        },
                    ResizeMode = ResizeMode.NoResize,
                    txtDeactivationCode =
                        {
                            Text = deactivationCode,
                            IsReadOnly = true,
                            TextAlignment = TextAlignment.Center,
                            Focusable = false,
                            IsHitTestVisible = false
                        }
                };
            // Blocks like ShowMessage; the code's text box is read-only and takes neither focus
            // nor mouse input.
            view.ShowDialog();

            // Ergebnis zurückgeben
            return view._messageResult;
        }

        #endregion

        #region Callback

        /// <summary>
        /// The result is stored before Close so it is already set when ShowDialog returns to the
        /// calling method.
        /// </summary>
        private void SetResult(MessageResult messageResult)
        {
            // Ergebnis zurückgeben
            _messageResult = messageResult;

            // Schließen
            Close();
        }

        #endregion
    }
}
