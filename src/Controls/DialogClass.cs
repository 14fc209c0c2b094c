/*
 * Defines the WPF windows and helper types in this namespace: a modal renew-license prompt, an
 * About window, a view class for a ListView, a borderless base window and a plain item record
 * holding name, path and type strings. RenewLicenseMessageBoxWindow.Show creates a new prompt,
 * sets its text, positions it from the owner or sender element, blocks in ShowDialog, and then
 * returns the static Result that the Yes and No handlers set before closing. Once the prompt has
 * loaded, it moves itself so that it does not extend past the main window's bottom-right corner.
 * AboutWindow inherits the borderless style from EssentialWindow and, when loaded, fills its
 * textflow document with either licensee details or an invalid-license notice, depending on how
 * the license file parses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Printing;


namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for RenewLicenseWindow.xaml
    /// </summary>
    public partial class RenewLicenseMessageBoxWindow : System.Windows.Window
    {
        /// <summary>
        /// Each thread has its own copy. Show assigns it before calling ShowDialog, and the Loaded
        /// handler reads it rather than its sender, so it always refers to the prompt most recently
        /// created on that thread.
        /// </summary>
        [ThreadStatic]
        static RenewLicenseMessageBoxWindow _messageBoxWindow;

        /// <summary>
        /// Static, so one value is shared by every prompt on all threads. Show reads it after
        /// ShowDialog returns; the button handlers in this class set it, and nothing here resets it
        /// before a new prompt opens.
        /// </summary>
        public static new System.Windows.MessageBoxResult Result { get; set; }

        public RenewLicenseMessageBoxWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MySimpleMessageBoxWindow_Loaded);
        }

        /// <summary>
        /// Converts both bottom-right corners to screen coordinates and compares them. It runs
        /// after Show has set Left and Top, so it only corrects the position Show chose.
        /// </summary>
        void MySimpleMessageBoxWindow_Loaded(object sender, RoutedEventArgs e)
        {
            double width = System.Windows.Application.Current.MainWindow.ActualWidth;
            double height = System.Windows.Application.Current.MainWindow.ActualHeight;
            System.Windows.Point bottomRight = _messageBoxWindow.PointToScreen(new System.Windows.Point(_messageBoxWindow.ActualWidth, _messageBoxWindow.ActualHeight));
            System.Windows.Point Main_Window_Bottom_Right = System.Windows.Application.Current.MainWindow.PointToScreen(new System.Windows.Point(width, height));
            // A 3-unit margin is added to each overflow. For example, a prompt corner at X 1210
            // against a main-window corner at X 1200 reduces Left by 13.
            if (bottomRight.X > Main_Window_Bottom_Right.X)
            {
                _messageBoxWindow.Left = _messageBoxWindow.Left - (bottomRight.X - Main_Window_Bottom_Right.X + 3);
            }
            if (bottomRight.Y > Main_Window_Bottom_Right.Y)
            {
                _messageBoxWindow.Top = _messageBoxWindow.Top - (bottomRight.Y - Main_Window_Bottom_Right.Y + 3);
            }
        }

        /// <summary>
        /// When either Owner or sender is null, the position comes from the primary screen.
        /// Otherwise it comes from the owner's centre or from the sender's top edge. The call
        /// blocks until the prompt closes.
        /// </summary>
        public static new System.Windows.MessageBoxResult Show(System.Windows.Window Owner, System.Windows.FrameworkElement sender, string messageBoxText, bool IsWindowCenter)
        {
            _messageBoxWindow = new RenewLicenseMessageBoxWindow();

            //设置文本内容
            System.Windows.Controls.TextBlock MyTextBlock = _messageBoxWindow.FindName("MyTextBlock") as System.Windows.Controls.TextBlock;
            // FindName looks up the named element in the loaded XAML. If the lookup returns null,
            // the text is left unset and the prompt still opens.
            if (MyTextBlock != null)
                MyTextBlock.Text = messageBoxText;

            System.Windows.Point relativePoint = new System.Windows.Point(0, 0);
            System.Windows.Point absolutePoint = new System.Windows.Point(0, 0);

            if (Owner == null || sender == null)
            {
                double screenHeight = System.Windows.SystemParameters.FullPrimaryScreenHeight - 50;
                double screenWidth = System.Windows.SystemParameters.FullPrimaryScreenWidth - 100;
                // On a 1080-high screen this gives (1080 − 50) / 2 = 515. On a 1920-wide screen
                // the left position is (1920 − 100) / 2 = 910. The minimum of 200 applies only on
                // very small screens.
                _messageBoxWindow.Top = Math.Max(200, screenHeight / 2);
                _messageBoxWindow.Left = Math.Max(200, screenWidth / 2);
                // Owner may be null here, in which case the prompt opens without an owner.
                _messageBoxWindow.Owner = Owner;
                _messageBoxWindow.ShowDialog();
                return RenewLicenseMessageBoxWindow.Result;
            }

            if (IsWindowCenter)
            {
                System.Windows.Point ponesender = new System.Windows.Point(Owner.ActualWidth / 2, Owner.ActualHeight / 2);
                // Gives the owner's centre in the main window's coordinate space. That point is
                // then used as Left and Top without any conversion to screen coordinates.
                System.Windows.Point relativePtToTopWindow = Owner.TranslatePoint(ponesender, System.Windows.Application.Current.MainWindow);
                relativePoint = relativePtToTopWindow;
                double tleft = relativePoint.X - 100;
                double ttop = relativePoint.Y - 50;
               
                // Offsets the centre by (100, 50), and any result that is not positive is replaced
                // by 10. For example, an 800×600 owner at the main window's origin has its centre
                // at (400, 300), which becomes (300, 250).
                if (tleft > 0)
                {
                    relativePoint.X = tleft;
                }
                else
                {
                    relativePoint.X = 10;
                }
                if (ttop > 0)
                {
                    relativePoint.Y = ttop;
                }
                else
                {
                    relativePoint.Y = 10;
                }
                absolutePoint = relativePoint;
            }
            else
            {
                System.Windows.Point po = sender.PointToScreen(new System.Windows.Point(sender.ActualWidth / 2, 0));
                relativePoint = po;

                // Places the prompt 95 units to the left of and 135 units above the anchor point,
                // clamping to 10. For example, screen point (500, 400) becomes (405, 265), and at
                // 150% scaling the conversion turns it into about (270, 176.7).
                double left = relativePoint.X - 95;
                double top = relativePoint.Y - 135;

                if (left > 0)
                {
                    relativePoint.X = left;
                }
                else
                {
                    relativePoint.X = 10;
                }
                if (top > 0)
                {
                    relativePoint.Y = top;
                }
                else
                {
                    relativePoint.Y = 10;
                }
                absolutePoint = PresentationSource.FromVisual(sender).CompositionTarget.TransformFromDevice.Transform(relativePoint);
            }
            _messageBoxWindow.Top = absolutePoint.Y;
            _messageBoxWindow.Left = absolutePoint.X;
            _messageBoxWindow.Owner = Owner;
            // ShowDialog does not return until the prompt closes. The result comes from whichever
            // handler ran last.
            _messageBoxWindow.ShowDialog();
            return RenewLicenseMessageBoxWindow.Result;

        }

        /// <summary>
        /// Sets Result and closes the window before trying to open the URL read from
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfsanjnvcjnu3u4sfj3, so a failure while
        /// opening it cannot change the returned result.
        /// </summary>
        private void ButtonYes_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RenewLicenseMessageBoxWindow.Result = System.Windows.MessageBoxResult.Yes;
            string RenewLicenseUrl = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfsanjnvcjnu3u4sfj3;
            this.Close();

            try
            {
                // Each of the three browser checks is independent. Every one that has a running
                // process receives the URL, so the URL can open more than once. If none of them is
                // running, nothing opens and the catch block is never reached.
                if (System.Diagnostics.Process.GetProcessesByName("Chrome").Length > 0)
                    System.Diagnostics.Process.Start("Chrome", RenewLicenseUrl);

                if (System.Diagnostics.Process.GetProcessesByName("firefox").Length > 0)
                    System.Diagnostics.Process.Start("firefox", RenewLicenseUrl);

                if (System.Diagnostics.Process.GetProcessesByName("iexplore").Length > 0)
                    System.Diagnostics.Process.Start("iexplore", RenewLicenseUrl);
            }
            catch
            {
                // Runs only when one of the browser checks throws. It passes the URL directly to
                // Process.Start, and any failure there is discarded.
                try
                {
                    System.Diagnostics.Process.Start(RenewLicenseUrl);
                }
                catch
                { }
            }

        }
        private void ButtonNo_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RenewLicenseMessageBoxWindow.Result = System.Windows.MessageBoxResult.No;
            Close();
        }
    }

    /// <summary>
    /// AboutWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AboutWindow : EssentialWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
            this.Loaded += AboutWindow_Loaded;
        }

        /// <summary>
        /// The license file is licenseinfo.inf in the folder given by
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs. If the file is
        /// missing, status stays UNDEFINED and the invalid-license notice is shown.
        /// </summary>
        private void AboutWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SyleVia.License.LicenseStatus status = SyleVia.License.LicenseStatus.UNDEFINED;
            bool isLicenseFileExist = true;
            if (System.IO.File.Exists(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
            {
                // The file text and the target type go to slofowosdoeew.dsgerwereewrwedsfew, which
                // returns an object to be cast and reports its verdict through status. The file
                // path is built a second time here for the read.
                SyleVia.License.LicenseInfo info = (SyleVia.License.LicenseInfo)SyleVia.License.slofowosdoeew.dsgerwereewrwedsfew(typeof(SyleVia.License.LicenseInfo)
                    , System.IO.File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out status);

                // Despite its name, isLicenseFileExist ends up holding the license's IsValid flag
                // whenever the file parses to a non-null object.
                if (info != null)
                {
                    isLicenseFileExist = info.IsValid;
                }

                string strEnFontName = "Arial";

                // Licensee details are shown only when the object, its own IsValid flag and the
                // returned status all agree. If parsing yields null while status is VALID, neither
                // block runs and the document stays empty.
                if (info != null && info.IsValid && status == SyleVia.License.LicenseStatus.VALID)
                {
                    Paragraph pa_forlicensetype = new Paragraph();
                    pa_forlicensetype.KeepTogether = true;
                    pa_forlicensetype.Margin = new Thickness(50, 30, 0, 0);
                    pa_forlicensetype.TextAlignment = TextAlignment.Left;
                    // The Pro label is the default, and the two community product types replace
                    // it. The year shown is always the current clock year, not a value from the
                    // license.
                    Run run_license_type = new Run(SyleVia.Resources.Languages.Strings.License + ": " + SyleVia.Resources.Languages.Strings.SyleViaPro + " " + DateTime.Now.Year.ToString());
                    if (info.PType == SyleVia.License.ProductType.Community)
                    {
                        run_license_type = new Run(SyleVia.Resources.Languages.Strings.License + ": " + SyleVia.Resources.Languages.Strings.SyleViaCommunity + " " + DateTime.Now.Year.ToString());
                    }
                    else if (info.PType == SyleVia.License.ProductType.CommunityPlus)
                    {
                        run_license_type = new Run(SyleVia.Resources.Languages.Strings.License + ": " + SyleVia.Resources.Languages.Strings.SyleViaCommunityPlus + " " + DateTime.Now.Year.ToString());
                    }
                    run_license_type.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                    run_license_type.FontSize = 11;
                    run_license_type.FontWeight = FontWeights.ExtraLight;
                    run_license_type.FontStretch = FontStretches.ExtraExpanded;
                    run_license_type.Foreground = System.Windows.Media.Brushes.White;


                    LineBreak lb_run_license_type = new LineBreak();
                    pa_forlicensetype.Inlines.Add(run_license_type);
                    pa_forlicensetype.Inlines.Add(lb_run_license_type);
                    textflow.Blocks.Add(pa_forlicensetype);

                    Paragraph pa2 = new Paragraph();
                    pa2.KeepTogether = true;
                    pa2.TextAlignment = TextAlignment.Left;
                    pa2.Margin = new Thickness(50, 0, 0, 0);
                    Run run2 = new Run(SyleVia.Resources.Languages.Strings.LicenseTo + info.Name);
                    run2.FontSize = 11;
                    run2.FontWeight = FontWeights.ExtraLight;
                    run2.FontStretch = FontStretches.ExtraExpanded;
                    run2.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                    run2.Foreground = System.Windows.Media.Brushes.White;
                    LineBreak lb2 = new LineBreak();
                    pa2.Inlines.Add(run2);
                    pa2.Inlines.Add(lb2);
                    textflow.Blocks.Add(pa2);

                    Paragraph pa4 = new Paragraph();
                    pa4.KeepTogether = true;
                    pa4.Margin = new Thickness(50, 0, 0, 0);
                    pa4.TextAlignment = TextAlignment.Left;
                    Run run4 = new Run(info.Email);
                    run4.FontSize = 11;
                    run4.FontWeight = FontWeights.ExtraLight;
                    run4.FontStretch = FontStretches.ExtraExpanded;
                    run4.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                    run4.Foreground = System.Windows.Media.Brushes.White;
                    LineBreak lb4 = new LineBreak();
                    pa4.Inlines.Add(run4);
                    pa4.Inlines.Add(lb4);
                    textflow.Blocks.Add(pa4);
                    // The expiration line is added only for subscriptions. Other licenses skip
                    // straight to the ID line.
                    if (info.IsSubscription)
                    {
                        Paragraph pa5 = new Paragraph();
                        pa5.KeepTogether = true;
                        pa5.Margin = new Thickness(50, 0, 0, 0);
                        pa5.TextAlignment = TextAlignment.Left;
                        Run run5 = new Run(SyleVia.Resources.Languages.Strings.LicenseExpirationDate + info.ExpiredDateTime.ToShortDateString());
                        run5.FontSize = 11;
                        run5.FontWeight = FontWeights.ExtraLight;
                        run5.FontStretch = FontStretches.ExtraExpanded;
                        run5.Foreground = System.Windows.Media.Brushes.White;
                        run5.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                        LineBreak lb5 = new LineBreak();
                        pa5.Inlines.Add(run5);
                        pa5.Inlines.Add(lb5);
                        textflow.Blocks.Add(pa5);
                    }
                    Paragraph pa6 = new Paragraph();
                    pa6.KeepTogether = true;
                    pa6.Margin = new Thickness(50, 0, 0, 0);
                    pa6.TextAlignment = TextAlignment.Left;
                    Run run6 = new Run(SyleVia.Resources.Languages.Strings.LicenseID + ":  " + info.UID);
                    run6.FontSize = 11;
                    run6.FontWeight = FontWeights.ExtraLight;
                    run6.FontStretch = FontStretches.ExtraExpanded;
                    run6.Foreground = System.Windows.Media.Brushes.White;
                    run6.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                    LineBreak lb6 = new LineBreak();
                    pa6.Inlines.Add(run6);
                    pa6.Inlines.Add(lb6);
                    textflow.Blocks.Add(pa6);

                    Paragraph pa3 = new Paragraph();
                    pa3.KeepTogether = true;
                    pa3.Margin = new Thickness(50, 0, 0, 0);
                    pa3.TextAlignment = TextAlignment.Left;
                    Run run3 = new Run("©" + DateTime.Now.Year.ToString() + " Talsarix LLC. " + SyleVia.Resources.Languages.Strings.AllRights);
                    run3.FontSize = 11;
                    run3.FontWeight = FontWeights.ExtraLight;
                    run3.FontStretch = FontStretches.ExtraExpanded;
                    run3.Foreground = System.Windows.Media.Brushes.White;
                    run3.FontFamily = new System.Windows.Media.FontFamily(strEnFontName);
                    LineBreak lb3 = new LineBreak();
                    pa3.Inlines.Add(run3);
                    pa3.Inlines.Add(lb3);
                    textflow.Blocks.Add(pa3);


                    // Returning here keeps the invalid-license block below from being appended
                    // after valid details.
                    return;
                }
            }
            if (status != SyleVia.License.LicenseStatus.VALID || !isLicenseFileExist)
            {
                Paragraph pa = new Paragraph();
                pa.KeepTogether = true;
                pa.TextAlignment = TextAlignment.Center;
                pa.Margin = new Thickness(0, 30, 0, 0);
                Run run = new Run(SyleVia.Resources.Languages.Strings.InvalidLicense);
                run.FontSize = 14;
                run.Foreground = System.Windows.Media.Brushes.White;
                LineBreak lb = new LineBreak();
                pa.Inlines.Add(run);
                pa.Inlines.Add(lb);
                textflow.Blocks.Add(pa);

                Paragraph pa3 = new Paragraph();
                pa3.KeepTogether = true;
                pa3.Margin = new Thickness(0, 20, 0, 0);
                pa3.TextAlignment = TextAlignment.Center;
                Run run3 = new Run("©" + DateTime.Now.Year.ToString() + " Talsarix LLC. " + SyleVia.Resources.Languages.Strings.AllRights);
                run3.FontSize = 12;
                run3.Foreground = System.Windows.Media.Brushes.White;
                LineBreak lb3 = new LineBreak();
                pa3.Inlines.Add(run3);
                pa3.Inlines.Add(lb3);
                textflow.Blocks.Add(pa3);
            }
        }

        private void ButtonNo_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// A view for a ListView. It exposes item style, template and size, with its look supplied by a
    /// theme style.
    /// </summary>
    public class FolderBrowserView : ViewBase
    {
        /// <summary>
        /// AddOwner reuses the existing ItemsControl and WrapPanel properties, so these keep those
        /// properties' metadata and defaults rather than defining new ones.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ItemContainerStyleProperty = ItemsControl.ItemContainerStyleProperty.AddOwner(typeof(FolderBrowserView));
        public static readonly System.Windows.DependencyProperty ItemTemplateProperty = ItemsControl.ItemTemplateProperty.AddOwner(typeof(FolderBrowserView));
        public static readonly System.Windows.DependencyProperty ItemWidthProperty = WrapPanel.ItemWidthProperty.AddOwner(typeof(FolderBrowserView));
        public static readonly System.Windows.DependencyProperty ItemHeightProperty = WrapPanel.ItemHeightProperty.AddOwner(typeof(FolderBrowserView));

        public System.Windows.Style ItemContainerStyle
        {
            get { return (System.Windows.Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        public System.Windows.DataTemplate ItemTemplate
        {
            get { return (System.Windows.DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// A new key is built on each call, but ComponentResourceKey equality is based on its type
        /// and id. A resource under this key for this type must exist in the theme resources for
        /// the view to be styled.
        /// </summary>
        protected override object DefaultStyleKey
        {
            get { return new ComponentResourceKey(GetType(), "myFolderBrowserViewDSK"); }
        }
    }

    /// <summary>
    /// Sets WindowStyle to None in its constructor, so every derived window, AboutWindow included,
    /// opens without a standard border or title bar.
    /// </summary>
    public class EssentialWindow : System.Windows.Window
    {
        public EssentialWindow()
        {
            //设置窗口无边框
            this.WindowStyle = System.Windows.WindowStyle.None;
        }
    }

    /// <summary>
    /// Plain mutable holder. The constructor fills type, both Name and Name1, and the full path,
    /// while Name2 stays null until it is set.
    /// </summary>
    public class folderItem
    {
        string type;
        string name;
        /// <summary>
        /// 应当为空
        /// </summary>
        string name2;
        string name1;
        /// <summary>
        /// 完整路径的名字
        /// </summary>
        string fullname;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Name1
        {
            get { return name1; }
            set { name1 = value; }
        }

        public string Name2
        {
            get { return name2; }
            set { name2 = value; }
        }

        public string FullName
        {
            get { return fullname; }
            set { fullname = value; }
        }
        public string FolderType
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Name and Name1 both start as nm and can then be changed independently through their
        /// setters.
        /// </summary>
        public folderItem(string nm, string fullName, string tp)
        {
            type = tp;
            name = nm;
            name1 = nm;
            fullname = fullName;
        }
    }
}
