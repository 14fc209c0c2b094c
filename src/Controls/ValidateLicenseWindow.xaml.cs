/*
 * Collects a name, an email and license text in a modal window, checks them locally and against a
 * web service, and on success writes license.lic and licenseinfo.inf and updates the main window.
 * Show creates the window, blocks in ShowDialog and returns the static CheckItNow_status, which
 * the OK and Cancel handlers leave behind. While the window is loaded, a one-second
 * DispatcherTimer checks connectivity, and the OK handler will not go on without a connection.
 * Each text box shows instruction text that is cleared on click and put back when the box is left
 * empty. On close, unless Show was asked to keep the app running, the main window is closed when
 * no valid activation happened.
 */
using SyleVia.Resources;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for ValidateLicenseWindow.xaml
    /// </summary>
    public partial class ValidateLicenseWindow : EssentialWindow
    {
        /// <summary>
        /// True by default, so closing without a valid activation also closes the main window.
        /// Show(true) clears it.
        /// </summary>
        public bool IsCloseWindow=true;

        /// <summary>
        /// Static and shared across windows. The deserialiser writes it through out parameters, the
        /// OK and Cancel handlers update it, and Show returns it. Nothing resets it between calls
        /// to Show.
        /// </summary>
        public static SyleVia.License.LicenseStatus CheckItNow_status= License.LicenseStatus.INVALID;

        /// <summary>
        /// True while a window of this type is loaded or visible, and false after it is hidden or
        /// closed.
        /// </summary>
        public static bool IsValidWindowOpen=false;
        /// <summary>
        /// Set only in the OK handler once the status is VALID, and cleared by Cancel. The Closed
        /// handler needs both this flag and a VALID status to keep the main window open.
        /// </summary>
        private bool IsValid=false;

        [ThreadStatic]
        private static ValidateLicenseWindow _folderBrowserWindow;

        /// <summary>
        /// Each timer tick updates this flag. IsInternetChecked becomes true when
        /// CheckForInternetConnection falls back to its second check. The OK handler reads both
        /// flags.
        /// </summary>
        private bool IsInternetAvailabe = false;
        private bool IsInternetChecked = false;
        /// <summary>
        /// Instruction texts taken from the boxes. The OK handler rejects input that still equals
        /// them.
        /// </summary>
        private string EmailInstruction;
        private string LicenseInstruction;
        private string NameInstruction;

        /// <summary>
        /// Created and started in the Loaded handler, then stopped and dropped in the Closed
        /// handler.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer CheckInternetTimer;

        

        public ValidateLicenseWindow()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(FolderBrowserWindow_Loaded);
            this.Closed += new EventHandler(ValidateLicenseWindow_Closed);

            this.IsVisibleChanged += ValidateLicenseWindow_IsVisibleChanged;
        }

        /// <summary>
        /// Like UpgradeWindow, it mirrors visibility into mainWindow.sdfioeroweosdofe and also into
        /// IsValidWindowOpen.
        /// </summary>
        void ValidateLicenseWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                mainWindow.sdfioeroweosdofe = true;
                IsValidWindowOpen = true;
            }
            else
            {
                mainWindow.sdfioeroweosdofe = false;
                IsValidWindowOpen = false;
            }
        }

        /// <summary>
        /// The timer is stopped first so no connectivity check runs after close. The main window
        /// closes only when IsCloseWindow is set and the activation did not end with both a VALID
        /// status and IsValid.
        /// </summary>
        void ValidateLicenseWindow_Closed(object sender, EventArgs e)
        {
            if (CheckInternetTimer != null)
            {
                CheckInternetTimer.IsEnabled = false;
                CheckInternetTimer.Stop();
                CheckInternetTimer = null;
            }
            if (this.IsCloseWindow)
            {
                if (SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status != License.LicenseStatus.VALID || !IsValid)
                {
                    if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
                    {
                        System.Windows.Application.Current.MainWindow.Close();
                    }
                }
            }
            IsValidWindowOpen = false;
        }

        

        /// <summary>
        /// ShowDialog blocks until the window closes. The result is VALID after a successful
        /// activation, INVALID after Cancel, or whatever the last check left in the static field.
        /// </summary>
        public static License.LicenseStatus Show(bool IsKeepAppRunning)
        {
            _folderBrowserWindow = new ValidateLicenseWindow();
            if (IsKeepAppRunning)
            {
                _folderBrowserWindow.IsCloseWindow = false;
            }
            _folderBrowserWindow.ShowDialog();            

            return SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status;
        }

        /// <summary>
        /// Works in order: a connectivity check, then the name, email and license fields, parsing,
        /// the email match, the Community age limit, online activation, fetching the machine
        /// license for Community, saving files and updating the main window. Each failure shows a
        /// message and returns, so the window stays open. Only full success reaches Close.
        /// </summary>
        private void ButtonOK_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the fallback check ran and the last tick found no connection, both flags are
            // reset so the next click checks again directly.
            if (!IsInternetAvailabe && IsInternetChecked)
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedInternetConnection,true);
                IsInternetChecked = false;
                IsInternetAvailabe = false;
                return;
            }
            // If no fallback check has run yet, connectivity is checked now. That call may itself
            // set IsInternetChecked.
            if (!IsInternetChecked && !CheckForInternetConnection())
            {

                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedInternetConnection,true);
                IsInternetChecked = false;
                IsInternetAvailabe = false;
                return;
            }
            // Rejects an empty name or one equal to the trimmed instruction text. This comparison
            // is case-sensitive, while the email comparison below ignores case.
            if (name.Text == null || string.IsNullOrEmpty(name.Text.Trim()) || (NameInstruction != null && !string.IsNullOrEmpty(NameInstruction.Trim()) && NameInstruction.Trim().Equals(name.Text.Trim())))
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedValidName, true);
                return;
            }
            if (email.Text == null || string.IsNullOrEmpty(email.Text.Trim()) || (EmailInstruction != null && !string.IsNullOrEmpty(EmailInstruction.Trim()) && EmailInstruction.Trim().ToLower().Equals(email.Text.Trim().ToLower())))
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedValidEmail, true);
                return;
            }
            if (!string.IsNullOrEmpty(email.Text.Trim()) && !IsValidEmail(email.Text.Trim()))
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedValidEmail,true);
                return;
            }
            // Rejects license text that is empty or equals the instruction text. Text longer than
            // 5000 characters after trimming is also rejected when the instruction text is not
            // blank.
            if (LicenseText.Text == null || string.IsNullOrEmpty(LicenseText.Text.Trim()) || (
                        (!string.IsNullOrEmpty(LicenseInstruction.Trim()) && LicenseInstruction.Trim().Equals(LicenseText.Text.Trim()))
                        || (!string.IsNullOrEmpty(LicenseInstruction.Trim()) && LicenseText.Text.Trim().Length > 5000)
                    ))
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.NeedValidLicense,true);
                return;
            }
            SyleVia.License.MyLicense ml = null;
            bool IsExpiredLicense = false;
            // The out argument writes the parse status straight into the static CheckItNow_status.
            ml = SyleVia.License.slofowosdoeew.dsgerwereewrwedsfew(typeof(SyleVia.License.MyLicense),LicenseText.Text.Trim(), out SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status) as SyleVia.License.MyLicense;
            if (ml != null && !string.IsNullOrEmpty(ml.Email) && SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status == License.LicenseStatus.VALID)
            {
                // The status from the license's own email check replaces the parse status. Every
                // later test in this block reads this new value.
                CheckItNow_status = ml.IsEmailValid(ml.Email);
                if (!ml.Email.ToLower().Equals(email.Text.ToLower().Trim())) {
                    SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status= SyleVia.License.LicenseStatus.INVALID;
                    MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.EmailNotMatch, true);
                                return;
                }
                // Example: a Community license created 10 days ago gives 10 > 7, so the status
                // becomes INVALID and the renewal prompt is shown. Other product types have no age
                // limit here.
                if ((DateTime.Now - ml.CreateDateTime).TotalDays > 7 && ml.PType == License.ProductType.Community)
                {
                    IsExpiredLicense = true;
                    SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status = SyleVia.License.LicenseStatus.INVALID;
                    RenewLicenseMessageBoxWindow.Show(this, this, SyleVia.Resources.Languages.Strings.LicenseExpired, true);
                    return;
                }

                if (SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status == License.LicenseStatus.VALID)
                {
                    // Online activation runs only while the status is still VALID. Its result
                    // replaces the status.
                    SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status = ActivateOnline(LicenseText.Text.Trim(), ml.PType);
                }

            }
            if (SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status == License.LicenseStatus.VALID)
            {
                IsValid = true;
            }
            // When ml is null, MachineML stays null and this path ends in the IsNotValid message
            // below.
            if (IsValid && SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status == License.LicenseStatus.VALID)
            {
                License.MyLicense MachineML = null;
                String mystr = LicenseText.Text.Trim();
                if (ml != null)
                {
                    if (ml.PType == License.ProductType.Community)
                    {
                        // For Community, the server returns a machine license for the license text
                        // and the MD5 hash of the entered email. That text replaces mystr, which
                        // is later saved as license.lic, and is parsed again, overwriting the
                        // status. Any exception here is swallowed and leaves MachineML null.
                        String uid2 = SyleVia.License.HashHelper.CalculateMD5Hash(email.Text.Trim());
                        try
                        {
                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient c2 = new WcfServiceSyleVia.ServiceSyleViaClient();
                            if (c2 != null)
                            {
                                mystr = c2.GetMachineLicense(LicenseText.Text.Trim(), uid2);

                                if (mystr != null)
                                {
                                    MachineML = SyleVia.License.slofowosdoeew.dsgerwereewrwedsfew(typeof(SyleVia.License.MyLicense), mystr, out CheckItNow_status) as SyleVia.License.MyLicense;
                                }
                                if (MachineML == null || string.IsNullOrEmpty(MachineML.Email) || CheckItNow_status != License.LicenseStatus.VALID)
                                {
                                    MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.IsNotValid, true);
                                    return;
                                }
                            }
                        }
                        catch
                        { }
                    }
                    else
                    {
                        MachineML = ml;
                    }
                }
                if (MachineML == null)
                {
                    MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.IsNotValid, true);
                    return;
                }
                // CheckTime is now, FailedAttemps is reset, and ReminderDateTime is 12 months
                // after CreateDateTime. RandDay is between 1 and 26, because Next excludes its
                // upper bound.
                License.LicenseInfo li = new SyleVia.License.LicenseInfo();
                li.UID = MachineML.UID;
                li.CreateDateTime = MachineML.CreateDateTime;
                li.IsSubscription = MachineML.IsSubscription;
                li.ExpiredDateTime = MachineML.ExpiredDateTime;
                li.Email = MachineML.Email;
                li.Name = MachineML.Name;
                li.LType = MachineML.LType;
                li.PType = MachineML.PType;
                li.IsValid = true;
    li.CheckTime=DateTime.Now;
    li.ReminderDateTime=MachineML.CreateDateTime.AddMonths(12);
    li.FailedAttemps=0;
    Random r = new Random();
                li.RandDay = r.Next(1, 27);

                // A failure while writing licenseinfo.inf is ignored. The license.lic write below
                // is outside any try, so its errors leave this handler.
                try
                {
                    string sls = SyleVia.License.slofowosdoeew.dsferwereser(li);
                    if (sls != null && !string.IsNullOrEmpty(sls))
                    {
                        File.WriteAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), sls, Encoding.UTF8);
                    }
                }
                catch { }
                if (mystr != null && !string.IsNullOrEmpty(mystr))
                {
                    File.WriteAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"), mystr, Encoding.UTF8);
                }
                // UpdateVersion is called only when the application's main window is a mainWindow.
                if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow)
                {

                    ((mainWindow)System.Windows.Application.Current.MainWindow).UpdateVersion(li);
                }

                // After this message the window closes. The Closed handler sees VALID and IsValid,
                // so it keeps the main window open.
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.IsActivated,true);
                

            }
            else
            {
                if (IsExpiredLicense)
                {
                    RenewLicenseMessageBoxWindow.Show(this, this, SyleVia.Resources.Languages.Strings.LicenseExpired, true);
                    return;
                }
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.IsNotValid,true);
                return;
            }
            this.Close();
        }
        /// <summary>
        /// ml holds the license text. Community licenses are checked with IsDownloadedLicenseValid;
        /// other types must pass IsLicenseValid and then ActivateLicense. A negative answer returns
        /// INVALID at once, and an exception also ends in INVALID. After success, an existing
        /// license.lic is removed in a cleanup whose errors are ignored and do not change the
        /// result.
        /// </summary>
        private SyleVia.License.LicenseStatus ActivateOnline(string ml,SyleVia.License.ProductType pt)
        {
            bool IsValidLicense = true;
            try
            {
                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient c2 = new WcfServiceSyleVia.ServiceSyleViaClient();
                if (c2 != null)
                {
                    if (pt == License.ProductType.Community)
                    {
                        if (!c2.IsDownloadedLicenseValid(ml))
                        {
                            return License.LicenseStatus.INVALID;
                        }
                    }
                    else
                    {
                        if (!c2.IsLicenseValid(ml))
                        {
                            return License.LicenseStatus.INVALID;
                        }
                        IsValidLicense = c2.ActivateLicense(ml);
                        if (!IsValidLicense)
                        {
                            return License.LicenseStatus.INVALID;
                        }
                    }
                }
            }
            catch
            {
                IsValidLicense = false;
            }
            if (IsValidLicense)
            {
                try
                {
                    License.MyLicense oldML = null;
                    License.LicenseStatus oldls= License.LicenseStatus.UNDEFINED;
                    if (File.Exists(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")))
                    {
                        oldML = SyleVia.License.slofowosdoeew.dsgerwereewrwedsfew(typeof(SyleVia.License.MyLicense), File.ReadAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")), out oldls) as SyleVia.License.MyLicense;
                        // Because of how || groups, a stored Community license matches whatever
                        // its parse status. CommunityPlus must also parse as VALID.
                        if ((oldls == License.LicenseStatus.VALID && oldML.PType == License.ProductType.CommunityPlus) || oldML.PType == License.ProductType.Community)
                        {
                            if (File.Exists(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
                                File.Delete(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"));
                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient c1 = new WcfServiceSyleVia.ServiceSyleViaClient();
                            if (c1 != null)
                            {
                                // license.lic is read again so its text can be sent for
                                // deactivation before the file is deleted.
                                c1.DeactivateLicense(File.ReadAllText(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")));
                            }
                            File.Delete(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"));
                        }


                    }
                }
                catch
                { }
            }
            return IsValidLicense ? License.LicenseStatus.VALID : License.LicenseStatus.INVALID;
        }
        /// <summary>
        /// Tries the service Ping first, which must return "ok" in any case. Otherwise it opens an
        /// HTTP request to a public endpoint and succeeds if the response stream opens.
        /// IsInternetChecked is set only on that fallback path. Timer ticks call this on the UI
        /// thread.
        /// </summary>
        public bool CheckForInternetConnection()
        {
            try
            {
                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient c1=new WcfServiceSyleVia.ServiceSyleViaClient();
                if (c1 != null && c1.Ping().ToLower()=="ok")
                {
                    return true;
                }
            }
            catch
            { }
            try
            {
                IsInternetChecked = true;
                using (var client = new System.Net.WebClient())
                using (client.OpenRead("http://clients3.google.com/generate_204"))
                    return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// INVALID and IsValid false are set before Close, so the Closed handler closes the main
        /// window unless IsCloseWindow was cleared.
        /// </summary>
        private void ButtonCancel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsValid = false;
            SyleVia.Controls.ValidateLicenseWindow.CheckItNow_status = License.LicenseStatus.INVALID;
            Close();
        }

        /// <summary>
        /// The first click stores the instruction text if it is not yet known. The box is cleared
        /// only while it still shows that text, compared trimmed and ignoring case. The name box
        /// compares case-sensitively, and the license box compares exactly, without trimming.
        /// </summary>
        private void EmailBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (EmailInstruction == null || string.IsNullOrEmpty(EmailInstruction))
            {
                EmailInstruction = email.Text;
            }
            if (!string.IsNullOrEmpty(email.Text) && EmailInstruction != null && EmailInstruction.Trim().ToLower().Equals(email.Text.Trim().ToLower()))
            {
                email.Text = null;
            }
        }

        private void Name_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NameInstruction == null || string.IsNullOrEmpty(NameInstruction))
            {
                NameInstruction = name.Text;
            }
            if (!string.IsNullOrEmpty(name.Text) && NameInstruction != null && NameInstruction.Trim().Equals(name.Text.Trim()))
            {
                name.Text = null;
            }
        }

        private void LicenseBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (LicenseInstruction == null || string.IsNullOrEmpty(LicenseInstruction))
            {
                LicenseInstruction = LicenseText.Text;
            }
            if (!string.IsNullOrEmpty(LicenseText.Text) && LicenseInstruction != null && LicenseInstruction.Equals(LicenseText.Text))
            {
                LicenseText.Text = null;
            }
        }

        /// <summary>
        /// Putting the instruction back in an empty box lets the OK checks treat that box as
        /// unfilled.
        /// </summary>
        private void Name_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(name.Text))
            {
                name.Text = NameInstruction;
            }
        }

        private void EmailBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(email.Text))
            {
                email.Text = EmailInstruction;
            }
        }

        private void LicenseBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(LicenseText.Text))
            {
                LicenseText.Text = LicenseInstruction;
            }
        }

        /// <summary>
        /// The license instruction is stored as it is and the email instruction is trimmed and
        /// lowercased. The name instruction is stored only on the first click in the name box. The
        /// timer is created once per window, so reloading restarts the same timer.
        /// </summary>
        void FolderBrowserWindow_Loaded(object sender, RoutedEventArgs e)
        {
            IsValidWindowOpen = true;
            LicenseInstruction = LicenseText.Text;
            
            EmailInstruction = email.Text.Trim().ToLower();
            

            if (CheckInternetTimer == null)
            {
                CheckInternetTimer = new System.Windows.Threading.DispatcherTimer();
                //set the interval.
                CheckInternetTimer.Interval = TimeSpan.FromSeconds(1);
                CheckInternetTimer.Tick += new System.EventHandler(CheckInternetTimer_Tick);
            }
            try
            {
                if (CheckInternetTimer != null)
                {
                    CheckInternetTimer.IsEnabled = true;
                    //Start the DispatcherTimer.
                    CheckInternetTimer.Start();
                }
            }
            catch { }
        }
        /// <summary>
        /// Each tick overwrites IsInternetAvailabe with a new check result.
        /// </summary>
        private void CheckInternetTimer_Tick(object sender, EventArgs e)
        {
            if (CheckForInternetConnection())
            {
                IsInternetAvailabe = true;
            }
            else
            {
                IsInternetAvailabe = false;
            }
        }

        private bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email) || email.Length > 20000)
            {
                return false;
            }
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
        

    }
}
