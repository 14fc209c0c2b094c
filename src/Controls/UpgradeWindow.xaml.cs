/*
 * Shows a modal yes/no prompt near a given element, with a checkbox that sets the IsRemind flag
 * stored in licenseinfo.inf. Show puts the label text and a new window in static fields, places
 * the window above and to the left of the sender's centre, then blocks in ShowDialog. The Yes and
 * No handlers write the static Result and close the window, and Show returns that value. Once
 * loaded, the window moves itself so its bottom-right corner stays inside the main window, and it
 * shows either the supplied text or the reminder element.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for UpgradeWindow.xaml
    /// </summary>
    public partial class UpgradeWindow : Window
    {
        /// <summary>
        /// Set by Show and read by the Loaded handler, which positions this instance rather than
        /// `this`. ThreadStatic gives each thread its own slot.
        /// </summary>
        [ThreadStatic]
        private static UpgradeWindow _messageBoxWindow;

        /// <summary>
        /// Shared by every instance. Show assigns it before it builds the window, so the Loaded
        /// handler sees the text for the current call.
        /// </summary>
        static String LabelText = String.Empty;

        /// <summary>
        /// Static, so it holds only the latest answer. Show resets it to None before each dialog.
        /// </summary>
        public static MessageBoxResult Result { get; set; }

        public UpgradeWindow()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(MyMessageBoxWindow_Loaded);

            this.IsVisibleChanged += EncryptWindow_IsVisibleChanged;
        }

        /// <summary>
        /// Keeps mainWindow.sdfioeroweosdofe equal to this window's visibility: true while it is
        /// shown, false once it is hidden or closed.
        /// </summary>
        void EncryptWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                mainWindow.sdfioeroweosdofe = true;
            }
            else
            {
                mainWindow.sdfioeroweosdofe = false;
            }
        }

        /// <summary>
        /// Runs after layout, when the actual sizes are known. It compares the bottom-right corners
        /// of both windows in screen coordinates and moves the prompt left or up by the overflow
        /// plus 3. For example, a prompt corner at X 1210 against a main-window corner at 1200
        /// lowers Left by 13.
        /// </summary>
        void MyMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double MainWindowActualWidth = System.Windows.Application.Current.MainWindow.ActualWidth;
            double MainWindowActualHeight = System.Windows.Application.Current.MainWindow.ActualHeight;

            Point pt = _messageBoxWindow.PointToScreen(new Point(_messageBoxWindow.ActualWidth, _messageBoxWindow.ActualHeight));
            Point pt2 = System.Windows.Application.Current.MainWindow.PointToScreen(new Point(MainWindowActualWidth, MainWindowActualHeight));

            if (pt.X > pt2.X)
            {
                _messageBoxWindow.Left = _messageBoxWindow.Left - (pt.X - pt2.X + 3);
            }
            if (pt.Y > pt2.Y)
            {
                _messageBoxWindow.Top = _messageBoxWindow.Top - (pt.Y - pt2.Y + 3);
            }
            // Non-empty text replaces the block's default content. The same test below hides the
            // reminder, so the reminder shows only when Show passed empty text.
            if (!string.IsNullOrEmpty(LabelText))
            {
                MyTextBlock.Text = LabelText;
            }
            // The handlers are attached on every load of this instance.
            if (ckbox != null)
            {
                ckbox.Checked += Ckbox_Checked;
                ckbox.Unchecked += Ckbox_Unchecked;
            }
            if (!string.IsNullOrEmpty(LabelText))
            {
                reminder.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                reminder.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Unchecking turns the reminder back on in licenseinfo.inf, when the file is there; the
        /// file is rewritten only when it parses as VALID.
        /// </summary>
        private void Ckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ckbox.IsChecked == false && File.Exists(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
            {
                SyleVia.License.LicenseStatus ls = License.LicenseStatus.INVALID;
                // ls starts as INVALID, and li is used only when the deserialiser reports VALID
                // through the out parameter.
                License.LicenseInfo li = License.slofowosdoeew.dsgerwereewrwedsfew(typeof(License.LicenseInfo), File.ReadAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out ls) as License.LicenseInfo;
                if (ls == License.LicenseStatus.VALID)
                {
                    li.IsRemind = true;
                    string sls = License.slofowosdoeew.dsferwereser(li);
                    if (sls != null && !string.IsNullOrEmpty(sls))
                    {
                        // Rewrites the whole file in UTF-8. Nothing is written when serialisation
                        // yields null or an empty string.
                        File.WriteAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), sls, Encoding.UTF8);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Ckbox_Unchecked: checking the box sets IsRemind to false and rewrites
        /// licenseinfo.inf under the same conditions.
        /// </summary>
        private void Ckbox_Checked(object sender, RoutedEventArgs e)
        {
            if (ckbox.IsChecked == true && File.Exists(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
            {
                SyleVia.License.LicenseStatus ls = License.LicenseStatus.INVALID;
                License.LicenseInfo li = License.slofowosdoeew.dsgerwereewrwedsfew(typeof(License.LicenseInfo), File.ReadAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out ls) as License.LicenseInfo;
                if (ls == License.LicenseStatus.VALID)
                {
                    li.IsRemind = false;
                    string sls = License.slofowosdoeew.dsferwereser(li);
                    if (sls != null && !string.IsNullOrEmpty(sls))
                    {
                        File.WriteAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), sls, Encoding.UTF8);
                    }
                }
            }
        }

        /// <summary>
        /// The sender must be attached to a displayed window, because both PointToScreen and
        /// PresentationSource need a presentation source. Result is set to None before the dialog,
        /// so closing without Yes or No returns None.
        /// </summary>
        public static MessageBoxResult Show(Window Owner,FrameworkElement sender, string str)
        {
            LabelText = str;
            _messageBoxWindow = new UpgradeWindow();

            Point pt2 = sender.PointToScreen(new Point(sender.ActualWidth / 2, sender.ActualHeight / 2));
            
            // Example: a sender centre at (300, 100) gives x = 205 and y = -35. The checks below
            // keep 205 and clamp y to 10, because values that are not positive become 10.
            double x =pt2.X-95;
            double y =pt2.Y-135;

            if(x>0)
            {
                pt2.X = x;
            }
            else
            {
                pt2.X =10;
            }
            if (y > 0)
            {
                pt2.Y = y;
            }
            else
            {
                pt2.Y = 10;
            }
            // Converts the device-pixel screen point into device-independent units before it is
            // assigned to Top and Left.
            Point RelativeLocalPoint = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(pt2);
            
            _messageBoxWindow.Top = RelativeLocalPoint.Y;
            _messageBoxWindow.Left =RelativeLocalPoint.X;
            // The owner is set before ShowDialog so the prompt stays above and modal to that
            // window.
            _messageBoxWindow.Owner = Owner;

            Result = MessageBoxResult.None;
            _messageBoxWindow.ShowDialog();
            // Result is static and stays None if the window is closed without
            // pressing Yes or No.
            return Result;
        }
        /// <summary>
        /// Acts on the press, not on the click release. The answer is stored before Close so the
        /// blocked ShowDialog in Show returns it.
        /// </summary>
        private void ButtonYes_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            this.Close();
        }

        private void ButtonNo_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Result = MessageBoxResult.No;
            this.Close();
        }

    }
}
