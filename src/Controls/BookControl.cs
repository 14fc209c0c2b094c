/*
 * Keeps a book-page view supplied with images and also handles license renewal and update
 * downloads. udppeloowoowemj shows a page: it clamps the page number, updates the label, clears
 * the text selection and highlights, and reuses an image already in the pool for that page when
 * there is one. pjkdiiwiisklllllo preloads a page through the same route. In both, a
 * BackgroundWorker's DoWork only queues the real work back onto the control's Dispatcher, where
 * PreLoadSuperImageControlUI fills a free pool slot or evicts the slot whose page is farthest from
 * the current one. State shared across these methods is the Image pool igosooerweoowg, the shown
 * index slsooejgoemg, the book object ew4r324dsfsd and df45324654rdfgddfgd, which records the last
 * viewed book, page and time.
 */
namespace SyleVia.Controls
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing.Imaging;
  using System.IO;
  using System.IO.Compression;
  using System.Linq;
  using System.Management;
  using System.Net;
  using System.Printing;
  using System.Security.Cryptography;
  using System.Text;
  using System.Timers;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Media.Imaging;
  using System.Windows.Threading;
  using BookData;
  using License;
  using Microsoft.Win32;
  using SyleVia;
  using SyleVia.Zoom;
  using WcfServiceSyleVia;

  public partial class BookControl : UserControl, IDisposable
  {
    /// <summary>
    /// Sends ml to the service's RenewLicense and decodes the returned key into a MyLicense. On
    /// success it writes the string from dsferwereser to licenseinfo.inf and the raw key to
    /// license.lic, both in the folder asdfsajk3jkjisjdfij3jkjskdfs. It returns true only when the
    /// key decodes with VALID status and a non-empty Email. A null key, a rejected license or any
    /// exception gives false, and an exception after the first write can leave only licenseinfo.inf
    /// updated.
    /// </summary>
    private bool jdfooeoopw003kkio(string ml)
    {
      try
      {
        ServiceSyleViaClient client = new ServiceSyleViaClient();
        if (client != null)
        {
          string newkey = client.RenewLicense(ml);
          if (newkey != null)
          {
            MyLicense license = null;
            LicenseStatus sts = LicenseStatus.INVALID;

            // A license that decodes but has an empty Email is rejected even when sts is VALID.
            license = slofowosdoeew.dsgerwereewrwedsfew(typeof(MyLicense), newkey, out sts) as MyLicense;
            if (license == null ||
               string.IsNullOrEmpty(license.Email) ||
               sts != LicenseStatus.VALID)
            {
              return false;
            }

            // The reminder is twelve months after the license's own creation time, not after the
            // current time, and CheckTime and FailedAttemps start fresh at now and 0.
            LicenseInfo inf = new LicenseInfo()
            {
              UID = license.UID,
              CreateDateTime = license.CreateDateTime,
              IsSubscription = license.IsSubscription,
              ExpiredDateTime = license.ExpiredDateTime,
              Email = license.Email,
              Name = license.Name,
              LType = license.LType,
              PType = license.PType,
              IsValid = true,
              CheckTime = DateTime.Now,
              ReminderDateTime = license.CreateDateTime.AddMonths(12),
              FailedAttemps = 0
            };
            Random r = new Random();
            // Random.Next has an exclusive upper bound, so RandDay falls in 1 to 26.
            inf.RandDay = r.Next(1, 27);

            string encrypt = slofowosdoeew.dsferwereser(inf);

            // The two writes are independent, so an empty result from dsferwereser still lets
            // license.lic be written.
            if (encrypt != null && !string.IsNullOrEmpty(encrypt))
            {
              File.WriteAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), encrypt, Encoding.UTF8);
            }
            if (newkey != null && !string.IsNullOrEmpty(newkey))
            {
              File.WriteAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"), newkey, Encoding.UTF8);
            }
            return true;
          }
        }
        return false;
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Creates DisableTimer once, with a 3 second interval and its Tick handler attached once, then
    /// enables and starts it on every call.
    /// </summary>
    private void DisableStartTimer_Tick(object sender, EventArgs e)
    {
      if (DisableTimer == null)
      {
        DisableTimer = new DispatcherTimer();
        DisableTimer.Interval = TimeSpan.FromSeconds(3);
        DisableTimer.Tick += DisableTimer_Tick;
      }
      try
      {
        if (DisableTimer != null)
        {
          DisableTimer.IsEnabled = true;
          DisableTimer.Start();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Does nothing unless the book object and gfhgf5645654fghgf exist and dfg435dfg345dfg43 is
    /// above 2, so a 2-page book is skipped. Otherwise it appends two new Images decoded from the
    /// current page's bytes to the pool and calls MyFolderBrowser.ShowLicense(false). Nothing here
    /// stops DisableTimer, so each 3 second tick that passes the guard adds two more images.
    /// </summary>
    private void DisableTimer_Tick(object sender, EventArgs e)
    {
      if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dfg435dfg345dfg43 <= 2)
      {
        return;
      }

      for (int i = 0; i < 2; i++)
      {
        // The Image is added to the pool even when the returned bytes are null, and in that case
        // it has no Source.
        Image img = new Image();
        {
          sdfjmsi3io2jijdkfjds btp = ew4r324dsfsd.afdsahi32ijdsnfjn3287864723hdfh72(ew4r324dsfsd.dfg43dfg4534dfg);
          if (btp != null && btp.sdfsd34235fgrs33 != null)
          {
            using (MemoryStream ms = new MemoryStream(btp.sdfsd34235fgrs33))
            {
              BitmapImage bmp = new BitmapImage();
              bmp.BeginInit();
              // OnLoad decodes all pixels during EndInit, which is what allows the MemoryStream to
              // be disposed as soon as the using block ends.
              bmp.CacheOption = BitmapCacheOption.OnLoad;
              bmp.CreateOptions = BitmapCreateOptions.None;
              bmp.StreamSource = ms;
              bmp.EndInit();
              if (bmp != null)
              {
                img.Source = bmp;
              }
            }
          }
        }
        igosooerweoowg.Add(img);
      }
      MyFolderBrowser.ShowLicense(false);

    }

    /// <summary>
    /// Returns at once on an empty url or hash. The expected hash and the target path go into
    /// fields that the completion handler reads, so only the most recent download is tracked. The
    /// file is saved as updatevs plus ".exe" in the same folder as the license files, and the call
    /// returns before the download finishes.
    /// </summary>
    private void DownloadUpdate(string url, string hashcode)
    {
      if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(hashcode))
      {
        return;
      }
      try
      {
        Originaldownloadhashcode = hashcode;
        downloaddestination = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, updatevs + ".exe");

        WebClient downloadifier = new WebClient();

        downloadifier.DownloadFileCompleted += Downloadifier_DownloadFileCompleted;

        downloadifier.DownloadFileAsync(new Uri(url), downloaddestination);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Runs when the asynchronous download ends. Only the file's presence and its hash decide what
    /// happens next. A match records the update in licenseinfo.inf and offers to install it, and a
    /// mismatch deletes the file.
    /// </summary>
    private void Downloadifier_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
      try
      {
        if (!File.Exists(downloaddestination))
        {
          return;
        }

        // Both sides are trimmed and lower-cased, so the expected hash must use the hyphenated
        // form GetSha1Hash produces, in either case, such as "0a-ff-…".
        if (GetSha1Hash(downloaddestination).Trim().ToLower() == Originaldownloadhashcode.Trim().ToLower())
        {
          LicenseStatus status = LicenseStatus.INVALID;
          // The update is recorded only when the existing licenseinfo.inf decodes as VALID: the
          // new version, the installer path and IsRemind are written back.
          if (File.Exists(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
          {
            LicenseInfo inf = slofowosdoeew.dsgerwereewrwedsfew(typeof(LicenseInfo), File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out status) as LicenseInfo;
            if (status == LicenseStatus.VALID)
            {
              inf.CurrentVersion = updatevs;
              inf.DownloadUpgradeFile = downloaddestination;
              inf.IsRemind = true;
              string encrypt = slofowosdoeew.dsferwereser(inf);
              if (encrypt != null && !string.IsNullOrEmpty(encrypt))
              {
                File.WriteAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), encrypt, Encoding.UTF8);
              }
            }
          }

          // When the main window is visible, the user is asked right away, and Yes starts the
          // installer. When it is minimized, the request is parked on mainWindow so the prompt can
          // be shown later.
          if (Application.Current.MainWindow.WindowState != WindowState.Minimized)
          {
            if (UpgradeWindow.Show(Application.Current.MainWindow, this, null) == MessageBoxResult.Yes)
            {
              try
              {

                Process.Start(downloaddestination);
                // Closing the main window runs the shutdown body, then the application ends.
                Application.Current.MainWindow.Close();

              }
              catch
              {
              }
            }
          }
          else
          {
            (Application.Current.MainWindow as mainWindow).IsShowUpGradeWindwow = true;
            (Application.Current.MainWindow as mainWindow).downloaddestination = downloaddestination;
          }
        }
        else
        {
          // A file whose hash differs from the expected one is removed rather than left in the
          // folder.
          File.Delete(downloaddestination);
        }
      }
      catch
      {
      }

    }

    /// <summary>
    /// Returns the SHA-1 of the file's bytes as upper-case hex pairs joined by hyphens, so bytes
    /// 0x0A 0xFF would give "0A-FF". File.OpenRead throws if the path is missing.
    /// </summary>
    public string GetSha1Hash(string filePath)
    {
      using (FileStream fs = File.OpenRead(filePath))
      {
        var sha = new SHA1Managed();
        return BitConverter.ToString(sha.ComputeHash(fs));
      }
    }

    /// <summary>
    /// Uses the same guard as the page methods: the call returns if sdfs3432dfgsdfsfd32sfds or
    /// dgf43543fdgfdf is set, if the book or gfhgf5645654fghgf is null, or if
    /// sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false.
    /// </summary>
    public void UpdateUIAsSelectedBookControl(bool IsKeying, bool IsMouseClicked)
    {
      if (sdfs3432dfgsdfsfd32sfds || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
      {
        return;
      }
      UpdatePageNumLabel();
      // SecuredText appears only when fdg4357i7nbvn23865 is at most 150 and fdg43gjhgf5 is set.
      // For example, 150 shows it and 151 hides it.
      if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg4357i7nbvn23865 <= 150.0 && ew4r324dsfsd.fdg43gjhgf5)
      {
        if (SecuredText != null)
        {
          SecuredText.Visibility = Visibility.Visible;
        }
      }
      else
      {
        if (SecuredText != null)
        {
          SecuredText.Visibility = Visibility.Hidden;
        }
      }
      // At a zoom rate of 150 or more the current page is redisplayed through udppeloowoowemj, so
      // 150 triggers this and 149 does not.
      if (myZoom.ZmRate >= 150)
      {
        udppeloowoowemj(this.ew4r324dsfsd.dfg43dfg4534dfg);
      }
    }

    /// <summary>
    /// Queues a preload of page pgnum into the image pool. It skips the preload if the requested
    /// page is the current one and the shown image already holds it as Super or Super2 in a book of
    /// more than one page. It also skips it when any pool image already holds that page as Super or
    /// Super2.
    /// </summary>
    public void pjkdiiwiisklllllo(int pgnum)
    {
      if (sdfs3432dfgsdfsfd32sfds || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
      {
        return;
      }
      try
      {
        if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || ew4r324dsfsd.dgf43543fdgfdf)
        {
          return;
        }
        if (igosooerweoowg == null || igosooerweoowg.Count == 0)
        {
          return;
        }
        if (ew4r324dsfsd.dfg43dfg4534dfg == pgnum)
        {
          if (igosooerweoowg[slsooejgoemg].Tag != null && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d)
          {
            if ((igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Super || (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Super2)
            {
              if (ew4r324dsfsd.dfg435dfg345dfg43 > 1)
              {
                return;
              }
            }
          }
        }
        if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.dgf43543fdgfdf && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
        {
          // The record stores the book's current page dfg43dfg4534dfg, not pgnum. Staying in the
          // same book only refreshes the time, and resets the status when the page changed.
          // Switching books overwrites all four fields.
          if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
          {
            df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
            if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
            {
              df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
              df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
            }
          }
          else
          {
            df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
            df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
          }
        }
        // Clamps into 1 through the page count. With 10 pages, 12 becomes 10 and 0 becomes 1.
        pgnum = Math.Min(pgnum, ew4r324dsfsd.dfg435dfg345dfg43);
        pgnum = Math.Max(1, pgnum);
        for (int i = 0; i < igosooerweoowg.Count; i++)
        {
          if (igosooerweoowg[i].Tag != null)
          {
            TagInfo tagif = igosooerweoowg[i].Tag as TagInfo;
            if (tagif != null && tagif.BookID == ew4r324dsfsd.dsf3r3d && tagif.PageNum == pgnum)
            {
              if (tagif.imgType == ImageType.Super || tagif.imgType == ImageType.Super2)
              {
                return;
              }
            }
          }
        }

        // The worker and its DoWork handler are created once and reused for later preloads.
        if (PreLoadSuperImageBackgroundWorker == null)
        {
          PreLoadSuperImageBackgroundWorker = new BackgroundWorker();
          PreLoadSuperImageBackgroundWorker.DoWork += PreLoadSuperImageBackgroundWorker_DoWork;
          PreLoadSuperImageBackgroundWorker.WorkerSupportsCancellation = true;
        }
        // A request that arrives while the worker is busy is dropped, not queued.
        if (PreLoadSuperImageBackgroundWorker != null && !PreLoadSuperImageBackgroundWorker.IsBusy)
        {
          UpDateBookControlBackGroundWorkerInputData inputdata = new UpDateBookControlBackGroundWorkerInputData();
          inputdata.ToBeLoadedBookControl = this;
          inputdata.PreLoadPageNum = pgnum;

          PreLoadSuperImageBackgroundWorker.RunWorkerAsync(inputdata);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Runs on a worker thread but loads nothing there. It queues PreLoadSuperImageControlUI on the
    /// control's Dispatcher, so every Image and BitmapImage change happens on the UI thread. The
    /// worker finishes once BeginInvoke returns, which is before the queued UI work has run.
    /// </summary>
    private void PreLoadSuperImageBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      UpDateBookControlBackGroundWorkerInputData preloaddata = e.Argument as UpDateBookControlBackGroundWorkerInputData;
      if (preloaddata == null)
      {
        return;
      }
      try
      {
        BookControl td = preloaddata.ToBeLoadedBookControl;
        if (td == null)
        {
          return;
        }
        Dispatcher disp = td.Dispatcher;
        if (disp != null)
        {
          PreLoadSuperImageControlUIProgressDelegate d = new PreLoadSuperImageControlUIProgressDelegate(PreLoadSuperImageControlUI);
          disp.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, preloaddata);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Repeats the guards because the control's state may have changed between queueing and
    /// running, and it also requires td.Tag to be set. It stops early when the shown image already
    /// holds page p as Super or Super2 for this book.
    /// </summary>
    private void PreLoadSuperImageControlUI(UpDateBookControlBackGroundWorkerInputData bkData)
    {
      try
      {
        if (bkData == null)
        {
          return;
        }

        BookControl td = bkData.ToBeLoadedBookControl;
        if (td == null || td.Tag == null || td.ew4r324dsfsd == null || td.ew4r324dsfsd.gfhgf5645654fghgf == null || td.ew4r324dsfsd.dgf43543fdgfdf || !td.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
        {
          return;
        }
        int currentIndex = td.slsooejgoemg;
        int p = bkData.PreLoadPageNum;
        if (td.igosooerweoowg[currentIndex].Tag != null)
        {
          if ((td.igosooerweoowg[currentIndex].Tag as TagInfo).imgType == ImageType.Super ||
             (td.igosooerweoowg[currentIndex].Tag as TagInfo).imgType == ImageType.Super2)
          {
            if ((td.igosooerweoowg[currentIndex].Tag as TagInfo).BookID == td.ew4r324dsfsd.dsf3r3d &&
              (td.igosooerweoowg[currentIndex].Tag as TagInfo).PageNum == p)
            {
              return;
            }
          }
        }

        if (td.igosooerweoowg == null || td.igosooerweoowg.Count == 0)
        {
          return;
        }

        // Loading goes ahead only when page bytes for p come back non-null.
        sdfjmsi3io2jijdkfjds bkt = td.ew4r324dsfsd.shdfhjkk23983748237jdshfjsdhu7832sd(p, false);
        if (bkt != null && bkt.sdfsd34235fgrs33 != null)
        {
          // The first choice is the first pool image with no Tag, that is, a free slot. Its old
          // bitmap is frozen and detached, the new page is decoded into it, and the method
          // returns.
          for (int i = 0; i < td.igosooerweoowg.Count; i++)
          {
            if (td.igosooerweoowg[i].Tag == null)
            {
              if (td.igosooerweoowg[i].Source != null)
              {
                if (td.igosooerweoowg[i].Source is BitmapImage)
                {
                  if ((td.igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                  {
                    (td.igosooerweoowg[i].Source as BitmapImage).Freeze();
                  }
                }
              }
              td.igosooerweoowg[i].Source = null;
              td.igosooerweoowg[i].Tag = null;
              td.igosooerweoowg[i].InvalidateArrange();
              td.igosooerweoowg[i].UpdateLayout();

              using (MemoryStream ms = new MemoryStream(bkt.sdfsd34235fgrs33))
              {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.None;
                bmp.StreamSource = ms;
                bmp.EndInit();
                if (bmp != null)
                {
                  td.igosooerweoowg[i].Source = bmp;
                  if (bkt != null)
                  {
                    // Once the bitmap is decoded with OnLoad it no longer needs the byte array or
                    // the stream. Dropping them lets that memory be reclaimed, and Freeze makes
                    // the bitmap read-only.
                    bkt.sdfsd34235fgrs33 = null;
                  }
                  bkt = null;
                  bmp.StreamSource = null;
                  if (bmp.CanFreeze)
                  {
                    bmp.Freeze();
                  }
                }
              }

              if (td.igosooerweoowg[i].Source != null)
              {
                // The Tag is set only when a Source was assigned, so a slot whose decode failed
                // stays free for the next request.
                td.igosooerweoowg[i].Tag = new TagInfo(td.ew4r324dsfsd.dsf3r3d, p, ImageType.Super);
              }
              return;
            }
          }

          // With no free slot, the method picks among the tagged images other than the shown one
          // the one whose page is farthest from the current page. For example, with current page
          // 10 and slots holding pages 9, 14 and 3, the distances are 1, 4 and 7, so the page 3
          // slot is reused. The strict > keeps the first slot when distances tie.
          int farest = -1;
          int farestdis = -1;
          for (int i = 0; i < td.igosooerweoowg.Count; i++)
          {
            if (i == td.slsooejgoemg)
            {
              continue;
            }
            if (td.igosooerweoowg[i].Tag != null)
            {
              if (Math.Abs((td.igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg) > farestdis)
              {
                farestdis = Math.Abs((td.igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg);
                farest = i;
              }
            }
          }
          // The evicted slot goes through the same steps as a free one: freeze, detach, decode,
          // then tag with page p as Super.
          if (farest != -1)
          {
            if (td.igosooerweoowg[farest].Source != null)
            {
              if (td.igosooerweoowg[farest].Source is BitmapImage)
              {
                if ((td.igosooerweoowg[farest].Source as BitmapImage).CanFreeze)
                {
                  (td.igosooerweoowg[farest].Source as BitmapImage).Freeze();
                }
              }
            }
            td.igosooerweoowg[farest].Source = null;
            td.igosooerweoowg[farest].Tag = null;
            td.igosooerweoowg[farest].InvalidateArrange();
            td.igosooerweoowg[farest].UpdateLayout();

            using (MemoryStream ms = new MemoryStream(bkt.sdfsd34235fgrs33))
            {
              BitmapImage bmp = new BitmapImage();
              bmp.BeginInit();
              bmp.CacheOption = BitmapCacheOption.OnLoad;
              bmp.CreateOptions = BitmapCreateOptions.None;
              bmp.StreamSource = ms;
              bmp.EndInit();
              if (bmp != null)
              {
                td.igosooerweoowg[farest].Source = bmp;
                if (bkt != null)
                {
                  bkt.sdfsd34235fgrs33 = null;
                }
                bkt = null;
                if (bmp != null)
                {
                  bmp.StreamSource = null;
                }
                if (bmp.CanFreeze)
                {
                  bmp.Freeze();
                }
              }
            }

            if (td.igosooerweoowg[farest].Source != null)
            {
              td.igosooerweoowg[farest].Tag = new TagInfo(td.ew4r324dsfsd.dsf3r3d, p, ImageType.Super);
            }
            if (bkt != null)
            {
              if (bkt.sdfsd34235fgrs33 != null)
              {
                bkt.sdfsd34235fgrs33 = null;
              }
              bkt = null;
            }
            return;
          }
          else
          {
            for (int i = 0; i < td.igosooerweoowg.Count; i++)
            {
              if (td.igosooerweoowg[i].Tag != null && i == slsooejgoemg)
              {
                continue;
              }
              if (td.igosooerweoowg[i].Source != null)
              {
                if (td.igosooerweoowg[i].Source is BitmapImage)
                {
                  if ((td.igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                  {
                    (td.igosooerweoowg[i].Source as BitmapImage).Freeze();
                  }
                }
              }
              td.igosooerweoowg[i].Source = null;
              td.igosooerweoowg[i].Tag = null;
              td.igosooerweoowg[currentIndex].InvalidateArrange();
              td.igosooerweoowg[currentIndex].UpdateLayout();

              using (MemoryStream ms = new MemoryStream(bkt.sdfsd34235fgrs33))
              {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.None;
                bmp.StreamSource = ms;
                bmp.EndInit();
                if (bmp != null)
                {
                  td.igosooerweoowg[i].Source = bmp;
                  if (bkt != null)
                  {
                    bkt.sdfsd34235fgrs33 = null;
                  }
                  bkt = null;
                  if (bmp != null)
                  {
                    bmp.StreamSource = null;
                  }
                  if (bmp.CanFreeze)
                  {
                    bmp.Freeze();
                  }
                }
              }

              if (td.igosooerweoowg[i].Source != null)
              {
                td.igosooerweoowg[i].Tag = new TagInfo(td.ew4r324dsfsd.dsf3r3d, p, ImageType.Super);
              }
              return;
            }
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Follows the same pattern as the preload worker: it only queues
    /// UpdateSuperFineImageControlUI, with the same input, on the control's Dispatcher.
    /// </summary>
    private void UpdateSuperFineImageBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      UpDateBookControlBackGroundWorkerInputData inputdata = e.Argument as UpDateBookControlBackGroundWorkerInputData;
      if (inputdata == null)
      {
        return;
      }
      try
      {
        BookControl td = inputdata.ToBeLoadedBookControl;
        if (td == null)
        {
          return;
        }
        Dispatcher disp = td.Dispatcher;
        if (disp != null)
        {
          UpdateSuperFineImageControlUIProgressDelegate d = new UpdateSuperFineImageControlUIProgressDelegate(UpdateSuperFineImageControlUI);
          disp.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, inputdata);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Displays page pgnum. It returns on the shared guard and then lets the book object run
    /// asdjnjui83289sj3998893248udfhuh32. It sets the page and label, clears page-bound overlays,
    /// and shows a pooled Super or Super2 image for the page when one exists. Finally it starts the
    /// update timer if needed and queues a worker load.
    /// </summary>
    public void udppeloowoowemj(int pgnum)
    {
      if (sdfs3432dfgsdfsfd32sfds || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || ew4r324dsfsd.dgf43543fdgfdf)
      {
        return;
      }

      ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();

      // The guard above required sdfuh8u38294832jdsfijf8932949jdfijij328udf2 to be true, so this
      // branch, and the dgf43543fdgfdf branch after it, can only be taken if the preceding call
      // changed those flags.
      if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5 && !ew4r324dsfsd.dgf43543fdgfdf && !ew4r324dsfsd.dfg435fdgdf43)
      {
        sdferwerews();
        return;
      }

      if (this.ew4r324dsfsd != null && this.ew4r324dsfsd.dgf43543fdgfdf)
      {
        dsfsdfjowpdsfnow();
        return;
      }

      // Clamps the same way as the preload, then stores the result as the book's current page.
      // With 12 pages, 20 becomes 12.
      pgnum = Math.Min(pgnum, this.ew4r324dsfsd.dfg435dfg345dfg43);
      pgnum = Math.Max(1, pgnum);

      this.ew4r324dsfsd.dfg43dfg4534dfg = pgnum;
      // The label is looked up by name once and then cached, and it reads, for example, "3 /12".
      if (pgeNumLabel == null)
      {
        this.pgeNumLabel = FindChild(this, "PageNumLabel") as Label;
      }
      if (pgeNumLabel != null)
      {
        pgeNumLabel.Content = this.ew4r324dsfsd.dfg43dfg4534dfg.ToString() + " /" + this.ew4r324dsfsd.dfg435dfg345dfg43.ToString();
      }
      // The selection and the search highlights belong to the previous page, so they are cleared
      // before anything else changes.
      sdveretexte = null;
      TextSelectCanvas.Children.Clear();
      SearchHighlightCanvas.Children.Clear();

      ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();

      if (igosooerweoowg == null || igosooerweoowg.Count == 0)
      {
        return;
      }

      // Returns early if the shown image is already Super2 for this book and page. It also returns
      // early if it is Super and fdg4357i7nbvn23865 is below 300. At 300 or more a Super image
      // therefore does not stop the load, so 250 returns here and 300 continues.
      if (igosooerweoowg[slsooejgoemg].Tag != null)
      {
        if ((igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Super2)
        {
          if ((igosooerweoowg[slsooejgoemg].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum == pgnum)
          {
            return;
          }
        }
      }
      if (igosooerweoowg[slsooejgoemg].Tag != null)
      {
        if ((igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Super && this.ew4r324dsfsd.fdg4357i7nbvn23865 < 300 && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum == pgnum)
        {
          return;
        }
      }

      try
      {
        // Looks for any pool image holding this page as Super or Super2. A match in another slot
        // is raised to z-index 9999 and becomes the shown index, the old one drops to 1 and is
        // hidden, and every other image is hidden. hasAvai records the match.
        bool hasAvai = false;
        for (int i = 0; i < igosooerweoowg.Count; i++)
        {
          if (igosooerweoowg[i].Tag != null)
          {
            if ((igosooerweoowg[i].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d)
            {
              if ((igosooerweoowg[i].Tag as TagInfo).PageNum == pgnum)
              {
                if ((igosooerweoowg[i].Tag as TagInfo).imgType == ImageType.Super || (igosooerweoowg[i].Tag as TagInfo).imgType == ImageType.Super2)
                {
                  if (slsooejgoemg != i)
                  {
                    Canvas.SetZIndex(igosooerweoowg[slsooejgoemg], 1);
                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;

                    Canvas.SetZIndex(igosooerweoowg[i], 9999);
                    this.slsooejgoemg = i;
                  }

                  if (igosooerweoowg[slsooejgoemg].Visibility != Visibility.Visible)
                  {
                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;

                    for (int j = 0; j < igosooerweoowg.Count; j++)
                    {
                      if (j != slsooejgoemg)
                      {
                        igosooerweoowg[j].Visibility = Visibility.Hidden;
                      }
                    }
                  }
                  hasAvai = true;
                  break;
                }
              }
            }
          }
        }

        // When dfgd43vcbv65435fg34 is set and the control is enabled, UpdateImageTimer is started
        // with a 0.8 second interval. It is created and its handler attached only once.
        if (ew4r324dsfsd.dfgd43vcbv65435fg34 && this.IsEnabled)
        {

          if (UpdateImageTimer == null)
          {
            UpdateImageTimer = new DispatcherTimer();
            UpdateImageTimer.Interval = TimeSpan.FromSeconds(.8);
            UpdateImageTimer.Tick += UpdateBookImageTimer_Tick;
          }
          try
          {
            if (UpdateImageTimer != null)
            {
              UpdateImageTimer.IsEnabled = true;
              UpdateImageTimer.Start();
            }
          }
          catch
          {
          }

        }

        if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.dgf43543fdgfdf && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
        {
          if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
          {
            df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
            if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
            {
              df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
              df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
            }
          }
          else
          {
            df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
            df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
          }
        }

        if (UpdateSuperFineImageBackgroundWorker == null)
        {
          UpdateSuperFineImageBackgroundWorker = new BackgroundWorker();
          UpdateSuperFineImageBackgroundWorker.DoWork += UpdateSuperFineImageBackgroundWorker_DoWork;
          UpdateSuperFineImageBackgroundWorker.WorkerSupportsCancellation = true;
        }
        // The worker is started only when it is idle. IsLoadSuper2 is set only when
        // fdg4357i7nbvn23865 is at least 300 and a pooled image was found above. At 320 with a
        // match it is true, and at 320 without one it stays at its default.
        if (UpdateSuperFineImageBackgroundWorker != null && !UpdateSuperFineImageBackgroundWorker.IsBusy)
        {
          UpDateBookControlBackGroundWorkerInputData inputdata = new UpDateBookControlBackGroundWorkerInputData();
          if (ew4r324dsfsd.fdg4357i7nbvn23865 >= 300 & hasAvai)
            inputdata.IsLoadSuper2 = true;
          inputdata.ToBeLoadedBookControl = this;
          inputdata.CurrentPageNum = ew4r324dsfsd.dfg43dfg4534dfg;

          UpdateSuperFineImageBackgroundWorker.RunWorkerAsync(inputdata);
        }
      }
      catch
      {
      }
    }
  }
}
