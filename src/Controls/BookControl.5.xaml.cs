using SyleVia.BookData;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SyleVia.Controls
{

    /// <summary>
    /// BookControl.xaml 的交互逻辑
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        private void UpdateBookImageTimer_Tick(object sender, EventArgs e)
        {
            if (!IsVisible || !IsEnabled || pc == null || pc.Document == null || pc.IsPageBusy || !pc.IsBookOpen || !pc.IsLoaded)
            {
                if (UpdateImageTimer != null)
                {
                    UpdateImageTimer.Stop();
                    UpdateImageTimer.IsEnabled = false;
                }
                return;
            }
            if (isCheckingLoggingIn)
            {
                return;
            }
            if (ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }
            if (pc != null && pc.Document != null)
            {
                pc.RefreshStatus();
            }
            if (pc != null && pc.Document != null && pc.IsLoaded && pc.HasNotes && pc.IsBookOpen && !pc.IsPageLoading && !pc.IsPageBusy && pc.IsBookOpen && !pc.IsPageLoading && myZoom != null && myZoom.ShowNoteButton != null)
            {
                if (myZoom.ShowNoteButton.IsChecked != true)
                {
                    myZoom.CheckShowNoteButton();
                    ShowPageNotes();
                }
            }
            if (pc != null && pc.Document != null && pc.IsBookOpen && pc.ZoomRate <= 150 && pc.IsSecured)
            {
                if (SecuredText != null)
                {
                    SecuredText.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (SecuredText != null)
                {
                    SecuredText.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed || Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }
            if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) || Keyboard.IsKeyDown(Key.Left) ||
                Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Prior))
            {
                return;
            }
            if (!(System.Windows.Application.Current.MainWindow is mainWindow) ||
                (System.Windows.Application.Current.MainWindow as mainWindow).IsBusy)
            {
                return;
            }
            if (UpdateImageFirstTimer != null && UpdateImageFirstTimer.IsEnabled)
            {
                return;
            }
            if (UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
            {
                return;
            }
            if (imgs == null || imgs.Count == 0)
            {
                return;
            }
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.ThumbnailPanel != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.ThumbnailPanel.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.OutlinePanel != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.OutlinePanel.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.AnnotationPanel != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.AnnotationPanel.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null && (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null && (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking)
                {
                    return;
                }
            }
            lock (BookDataLocker.BookLocker)
            {
                if (IsVisible && IsEnabled && pc != null && pc.IsLoaded && pc.Document != null && !pc.IsRendering)
                {
                    if (save_st.updatestatus != PageUpdateStatus.None && save_st.updatestatus != PageUpdateStatus.First &&
                        save_st.BookID == pc.BookID && save_st.PageNum == pc.PageNum)
                    {
                        if (imgs[pageindex].Tag == null)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        else if (pc != null && pc.Document != null && imgs[pageindex].Tag != null && pc.PageNum != (imgs[pageindex].Tag as TagInfo).PageNum)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        else if (pc != null && pc.Document != null && imgs[pageindex].Tag != null && pc.PageNum == (imgs[pageindex].Tag as TagInfo).PageNum && (imgs[pageindex].Tag as TagInfo).imgType == ImageType.Tiny)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                    }
                    if (pc != null && save_st.BookID == pc.BookID && save_st.PageNum == pc.PageNum && save_st.updatestatus == PageUpdateStatus.None)
                    {
                        if (WorkingStatus == PageUpdateStatus.None)
                        {
                            return;
                        }
                        WorkingStatus = PageUpdateStatus.None;
                        UpdateUIAsSelectedBookControl(true, false);
                        save_st.updatestatus = PageUpdateStatus.First;
                        save_st.CahcePageCounter = 0;
                        if (imgs[pageindex].Tag == null)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        else if (pc != null && pc.Document != null && imgs[pageindex].Tag != null && pc.PageNum != (imgs[pageindex].Tag as TagInfo).PageNum)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        CleanUpMemoryCache();
                        WorkingStatus = PageUpdateStatus.Nothing;
                        return;
                    }

                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer)
                    {
                        return;
                    }
                    if (ValidateLicenseWindow.IsValidWindowOpen)
                    {
                        return;
                    }
                    if (pc != null && pc.Document != null)
                    {
                        VerifyBookState();
                    }
                    var dt = DateTime.Now;
                    long nowtimetick = dt.Ticks;
                    bool IsUpdate = true;
                    if (mainWindow.CurrentMouseKeyMoveTick >= 0)
                    {
                        TimeSpan ts2 = TimeSpan.FromTicks(System.Math.Abs(nowtimetick - mainWindow.CurrentMouseKeyMoveTick));
                        if (ts2.TotalSeconds < 0.8)
                        {
                            IsUpdate = false;
                        }
                    }
                    if (pc != null && save_st.BookID == pc.BookID && save_st.PageNum == pc.PageNum)
                    {
                        if (save_st.ctime > 1 && nowtimetick - save_st.ctime > 0)
                        {

                            var ts = TimeSpan.FromTicks(nowtimetick - save_st.ctime);
                            if (ts.TotalSeconds >= 1)
                            {
                                if (IsUpdate)
                                {
                                    save_st.ctime = nowtimetick;
                                    mainWindow.CurrentMouseKeyMoveTick = nowtimetick;

                                }
                                if (IsUpdate && save_st.updatestatus == PageUpdateStatus.First)
                                {
                                    if (WorkingStatus == PageUpdateStatus.First)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.First;
                                    if (pc != null)
                                    {
                                        pc.ThumbnailBatch = 0;
                                    }
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Second;
                                    }

                                    if (IsVisible && pc != null && pc.LastPageNo >= 10)
                                    {
                                        pc.ThumbnailBatch++;
                                        var endidx = System.Math.Min(pc.LastPageNo, pc.PageNum + 10);
                                        if (IsVisible && save_st.updatestatus == PageUpdateStatus.First)
                                            pc.UpdateThumbnailImageSourceAsync(pc.PageNum, endidx);
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Second;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Second)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Second)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Second;
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Third;
                                    }
                                    if (IsVisible && pc != null && pc.LastPageNo >= 20)
                                    {
                                        pc.ThumbnailBatch++;
                                        var startidx = System.Math.Max(1, pc.PageNum - 10);
                                        if (IsVisible && save_st.updatestatus == PageUpdateStatus.Second)
                                            pc.UpdateThumbnailImageSourceAsync(startidx, pc.PageNum);
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Third;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Third)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Third)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Third;
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Forth;
                                    }
                                    if (IsVisible && pc != null && pc.LastPageNo >= 30)
                                    {
                                        pc.ThumbnailBatch++;
                                        var endidx = System.Math.Min(pc.LastPageNo, pc.PageNum + 20);
                                        var startidx = System.Math.Min(pc.LastPageNo, pc.PageNum + 10);
                                        if (IsVisible && save_st.updatestatus == PageUpdateStatus.Third)
                                            pc.UpdateThumbnailImageSourceAsync(startidx, endidx);
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Forth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Forth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Forth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Forth;
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Fifth;
                                    }
                                    if (IsVisible && pc != null && pc.LastPageNo >= 40)
                                    {
                                        pc.ThumbnailBatch++;
                                        var startidx = System.Math.Max(1, pc.PageNum - 10);
                                        var endidx = System.Math.Max(1, pc.PageNum - 20);
                                        if (IsVisible && save_st.updatestatus == PageUpdateStatus.Forth)
                                            pc.UpdateThumbnailImageSourceAsync(endidx, startidx);
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Fifth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Fifth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Fifth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Fifth;
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Sixth;
                                    }
                                    pc.ThumbnailBatch++;
                                    if (IsVisible && pc != null && pc.isbooktrial && pc.LastPageNo >= 50)
                                    {
                                        var endidx = System.Math.Min(pc.LastPageNo, 10 * pc.ThumbnailBatch);
                                        var startidx = System.Math.Min(pc.LastPageNo, 9 * pc.ThumbnailBatch);
                                        if (IsVisible && save_st.updatestatus == PageUpdateStatus.Fifth)
                                            pc.UpdateThumbnailImageSourceAsync(startidx, endidx);
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Sixth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Sixth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Sixth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Sixth;

                                    if (pc != null)
                                    {
                                        BookImage nimg = pc.GetPageImg(pc.PageNum, true, false, true, false, false, false, false);
                                        if (nimg != null && !nimg.isloading && save_st.updatestatus == PageUpdateStatus.Sixth 
                                            && IsVisible)
                                        {
                                            BookCacheControl.UpdateNormalCache(nimg);
                                        }
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Seventh;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Seventh)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Seventh)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Seventh;

                                    BookImage nimg = pc.GetRealPageImg(pc.PageNum);
                                    if (nimg != null && !nimg.isloading && save_st.updatestatus == PageUpdateStatus.Seventh && IsVisible)
                                    {
                                        BookCacheControl.UpdateNormalCache(nimg);
                                    }
                                    if (pc != null)
                                    {
                                        pc.CheckPagesForDisplay();
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Eighth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Eighth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Eighth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Eighth;
                                    if (pc == null)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Nineth;
                                    }
                                    if (pc != null && pc.pageviewmode)
                                    {
                                        pc.MakeActiveDocViewerFillUpBigThreshold();
                                    }
                                    else if (BookDataLocker.WorkingNowList.Count > 0)
                                    {
                                        BookDataLocker.WorkingNowList[0].MakeDocViewerFillUp(false);
                                    }
                                    if (pc != null && !pc.pageviewmode && BookDataLocker.WorkingNowList.Count == 0)
                                    {
                                        save_st.updatestatus = PageUpdateStatus.Nineth;
                                    }
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && save_st.updatestatus == PageUpdateStatus.Nineth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Nineth)
                                    {
                                        return;
                                    }

                                    License.MyLicense lic = null;
                                    License.LicenseStatus licstatus = License.LicenseStatus.UNDEFINED;


                                    var curday = DateTime.Today.DayOfYear;

                                    if (curday % 6 == 0 || curday % 6 == 2 || curday % 6 == 4)
                                    {
                                        WorkingStatus = PageUpdateStatus.Nineth;
                                        WorkingStatus = PageUpdateStatus.Nothing;
                                        if (UpdateImageTimer != null)
                                        {
                                            UpdateImageTimer.Stop();
                                        }
                                        save_st.updatestatus = PageUpdateStatus.Tenth;
                                        WorkingStatus = PageUpdateStatus.Nothing;
                                        return;
                                    }

                                    if (File.Exists(Path.Combine(BookDataLocker.AppDirectory, "license.lic")))
                                    {
                                        lic = License.Serializer.DeserializeLicense(typeof(License.MyLicense), File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic")), out licstatus);

                                        if (lic != null && lic.LType == License.LicenseTypes.Single && lic.PType == License.ProductType.Community)
                                        {
                                            licstatus = lic.IsValid();
                                        }
                                        if (licstatus == License.LicenseStatus.VALID)
                                        {
                                            if (File.Exists(Path.Combine(BookDataLocker.AppDirectory, "licenseinfo.inf")))
                                            {
                                                License.LicenseInfo info = License.Serializer.DeserializeLicenseInfo(typeof(License.LicenseInfo), File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "licenseinfo.inf")), out licstatus);
                                                if ((System.DateTime.Now - info.CheckTime).Days <= 1 || info.IsTrial)
                                                {
                                                    WorkingStatus = PageUpdateStatus.Nineth;
                                                    WorkingStatus = PageUpdateStatus.Nothing;
                                                    if (UpdateImageTimer != null)
                                                    {
                                                        UpdateImageTimer.Stop();
                                                    }
                                                    save_st.updatestatus = PageUpdateStatus.Tenth;
                                                    WorkingStatus = PageUpdateStatus.Nothing;
                                                    return;
                                                }
                                                info.CheckTime = DateTime.Now;

                                                if (licstatus == License.LicenseStatus.VALID && info != null && info.IsValid)
                                                {
                                                    if (info.PType == License.ProductType.Community || info.PType == License.ProductType.CommunityPlus || info.PType == License.ProductType.UNKNOWN)
                                                    {
                                                        if (info.PType == License.ProductType.CommunityPlus || info.PType == License.ProductType.UNKNOWN)
                                                        {
                                                            if (info.IsSubscription)
                                                            {
                                                                if ((info.ExpiredDateTime - DateTime.Now).TotalDays < 0)
                                                                {
                                                                    if (Math.Abs((info.ExpiredDateTime - DateTime.Now).TotalDays) <= 15)
                                                                    {
                                                                        RenewSubscription(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic")));
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        bool isonline = false;
                                                        try
                                                        {

                                                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                            if (client != null && client.Ping().ToLower() == "ok")
                                                            {
                                                                isonline = true;
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                        if (isonline)
                                                        {
                                                            try
                                                            {

                                                                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                                if (client != null)
                                                                {
                                                                    if (client.IsLicenseValid(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic"))))
                                                                    {
                                                                        string version = client.GetCurrentVersion(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic")));
                                                                        if (!string.IsNullOrEmpty(version))
                                                                        {
                                                                            System.Version localver = new System.Version(version);
                                                                            string verstr = info.CurrentVersion;
                                                                            if (String.IsNullOrEmpty(verstr))
                                                                            {
                                                                                verstr = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                                                                            }
                                                                            System.Version currentver = new System.Version(verstr);
                                                                            if (localver > currentver)
                                                                            {
                                                                                if (string.IsNullOrEmpty(info.DownloadUpgradeFile) || !File.Exists(info.DownloadUpgradeFile) || !info.DownloadUpgradeFile.Contains(version))
                                                                                {
                                                                                    string downloadurl = string.Empty;
                                                                                    string md5 = string.Empty;

                                                                                    downloadurl = client.GetDownloadUrl(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic")));
                                                                                    md5 = client.GetMyHashCode(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic")));
                                                                                    if (!string.IsNullOrEmpty(downloadurl) && !string.IsNullOrEmpty(md5))
                                                                                    {

                                                                                        updatevs = version;
                                                                                        DownloadUpdate(downloadurl, md5);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                }

                                                            }
                                                            catch
                                                            {
                                                            }

                                                        }

                                                    }
                                                    if (DateTime.Today.DayOfYear % 28 == info.RandDay)
                                                    {
                                                        bool isonline = false;
                                                        try
                                                        {

                                                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                            if (client != null && client.Ping().ToLower() == "ok")
                                                            {
                                                                isonline = true;
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                        if (isonline)
                                                        {
                                                            try
                                                            {
                                                                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                                if (client != null)
                                                                {
                                                                    if (!client.IsLicenseValid(File.ReadAllText(Path.Combine(BookDataLocker.AppDirectory, "license.lic"))))
                                                                    {
                                                                        info.FailedAttemps++;
                                                                    }
                                                                    else
                                                                    {
                                                                        info.FailedAttemps = 0;
                                                                    }
                                                                    if (info.FailedAttemps > 5)
                                                                    {
                                                                        licstatus = License.LicenseStatus.INVALID;
                                                                    }
                                                                    info.CheckTime = DateTime.Now;
                                                                    var txt2 = License.Serializer.SerializeString(info);
                                                                    if (txt2 != null && !string.IsNullOrEmpty(txt2))
                                                                    {
                                                                        File.WriteAllText(Path.Combine(BookDataLocker.AppDirectory, "licenseinfo.inf"), txt2, Encoding.UTF8);
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }


                                                    }
                                                }

                                                if (!info.IsValid ||
                                                    ((info.ExpiredDateTime - DateTime.Now).TotalDays < 0 &&
                                                     Math.Abs((info.ExpiredDateTime - DateTime.Now).TotalDays) > 30))
                                                {
                                                    licstatus = License.LicenseStatus.INVALID;
                                                }
                                            }
                                            else
                                            {
                                                licstatus = License.LicenseStatus.INVALID;
                                            }
                                        }
                                        else
                                        {
                                            licstatus = License.LicenseStatus.INVALID;
                                        }
                                    }
                                    else
                                    {
                                        licstatus = License.LicenseStatus.INVALID;
                                    }
                                    if (licstatus != License.LicenseStatus.VALID)
                                    {
                                        if (DisableStartTimer == null || !DisableStartTimer.IsEnabled)
                                        {
                                            long interval = 900;
                                            Random ran = new Random();
                                            interval = (long)(interval * (1 + (double)(ran.Next(1, 4)) / 4));
                                            if (DisableStartTimer == null)
                                            {
                                                DisableStartTimer = new DispatcherTimer();
                                                DisableStartTimer.Interval = TimeSpan.FromSeconds(interval);
                                                DisableStartTimer.Tick += DisableStartTimer_Tick;

                                            }
                                            try
                                            {
                                                if (DisableStartTimer != null)
                                                {
                                                    DisableStartTimer.IsEnabled = true;
                                                    DisableStartTimer.Start();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    WorkingStatus = PageUpdateStatus.Nineth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                    if (UpdateImageTimer != null)
                                    {
                                        UpdateImageTimer.Stop();
                                    }
                                    save_st.updatestatus = PageUpdateStatus.Tenth;
                                    WorkingStatus = PageUpdateStatus.Nothing;

                                }


                            }
                        }

                    }
                    else
                    {
                        save_st.BookID = pc.BookID;
                        save_st.ctime = nowtimetick;

                        save_st.PageNum = pc.PageNum;
                        save_st.updatestatus = PageUpdateStatus.None;
                        save_st.CahcePageCounter = 0;
                        WorkingStatus = PageUpdateStatus.Nothing;

                    }

                    if (imgs[pageindex].Source == null || !(imgs[pageindex].Tag is TagInfo) || (imgs[pageindex].Tag is TagInfo) && (imgs[pageindex].Tag as TagInfo).imgType == ImageType.Tiny)
                    {

                        dt = DateTime.Now;
                        nowtimetick = dt.Ticks;

                        if (nowtimetick - RecentMouseTick >= 0)
                        {
                            TimeSpan ts = TimeSpan.FromTicks(nowtimetick - RecentMouseTick);

                            if (ts.TotalSeconds < 0.2)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }

                        if (myZoom.ZmRate < 150)
                        {
                            if (imgs[pageindex].Source != null && imgs[pageindex].Source is BitmapImage)
                            {
                                if ((imgs[pageindex].Source as BitmapImage).CanFreeze)
                                {
                                    (imgs[pageindex].Source as BitmapImage).Freeze();
                                }
                                imgs[pageindex].Source = null;

                                imgs[pageindex].Tag = null;
                                imgs[pageindex].InvalidateArrange();
                                imgs[pageindex].UpdateLayout();
                            }
                            BookImage img = pc.GetPageImg(pc.PageNum, true, true, false, false, false, false, false);
                            if (img != null && img.imgbytes != null)
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(img.imgbytes))
                                {
                                    BitmapImage image = new BitmapImage();
                                    image.BeginInit();
                                    image.CacheOption = BitmapCacheOption.OnLoad;
                                    image.CreateOptions = BitmapCreateOptions.None;
                                    image.StreamSource = ms;

                                    image.EndInit();
                                    if (image != null)
                                    {
                                        imgs[pageindex].Source = image;

                                        if (img != null)
                                        {
                                            img.imgbytes = null;
                                        }
                                        img = null;

                                        image.StreamSource = null;
                                        if (image.CanFreeze)
                                        {
                                            image.Freeze();
                                        }
                                        if (imgs[pageindex].Source != null)
                                        {
                                            imgs[pageindex].Tag = new TagInfo(pc.BookID, pc.PageNum, ImageType.Big);

                                            if (pc != null && pc.Document != null)
                                            {
                                                pc.IsPageLoading = false;
                                                pc.IsPageBusy = false;
                                            }
                                        }

                                    }
                                }
                            }
                        }

                    }
                    if (pc != null && pc.Document != null && imgs[pageindex].Tag != null && pc.PageNum != (imgs[pageindex].Tag as TagInfo).PageNum)
                    {
                        UpdateImageSource(pc.PageNum, false, false);
                    }
                    if (save_st.BookID == pc.BookID && save_st.PageNum == pc.PageNum && save_st.updatestatus == PageUpdateStatus.None)
                    {
                        if (WorkingStatus == PageUpdateStatus.None)
                        {
                            return;
                        }
                        WorkingStatus = PageUpdateStatus.None;
                        UpdateUIAsSelectedBookControl(true, false);
                        save_st.updatestatus = PageUpdateStatus.First;
                        save_st.CahcePageCounter = 0;

                        if (imgs[pageindex].Tag == null)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        else if (pc != null && pc.Document != null && imgs[pageindex].Tag != null && pc.PageNum != (imgs[pageindex].Tag as TagInfo).PageNum)
                        {
                            UpdateImageSource(pc.PageNum, false, false);
                        }
                        CleanUpMemoryCache();
                        WorkingStatus = PageUpdateStatus.Nothing;

                    }
                    CleanUpMemoryCache();


                }
            }
        }
    }
}
