/*
 * Keeps the snapshot list, newest first, and persists it as snapshot.xml plus one image file per
 * item in a SnapShot folder under LocalApplicationData. AddShot and RemoveShot change the list and
 * go through a DispatcherTimer debounce, so a burst of changes ends in one DoSaveThisSnapShot;
 * DeleteRemovedItems calls that write directly. Removed items are held in memory so
 * ReinstallSnapshot can bring a book's snapshots back. LoadAllSnapShots reads the XML and images
 * on a background thread, deletes image files the XML no longer names and hands the list to
 * mainWindow.mySnapShots.PreLoadedSnapShots. XmlSerializerLock is shared by saving and loading.
 */
using SyleVia.BookData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    public class SnapShots
    {
        /// <summary>
        /// In memory only: items taken out by RemoveShot, oldest first, which ReinstallSnapshot
        /// searches by BookID.
        /// </summary>
        [XmlIgnore]
        List<SnapShotItem> RecentRemovedSnapShotItems = new List<SnapShotItem>();

        [XmlIgnore]
        private System.Collections.ObjectModel.ObservableCollection<SnapShotItem> _shots;
        /// <summary>
        /// AddShot trims only when Count is above this before inserting. At 200 it inserts to reach
        /// 201; at 201 it drops the last item and inserts, so the list stays at 201.
        /// </summary>
        [XmlIgnore]
        private int MaxSnapShots = 200;
        /// <summary>
        /// Debounce state for SaveThisSnapShot: waitNum counts 2-second ticks since the timer
        /// started (0 means idle), and ToWait is the tick count at which the save runs. Both are
        /// reset when the timer is discarded.
        /// </summary>
        [XmlIgnore]
        private int waitNum;
        /// <summary>
        /// Shots is the only member written to snapshot.xml, because the other instance fields are
        /// XmlIgnore or private and the statics are not serialized.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SnapShotItem> Shots
        {
            get { return _shots; }
            set { _shots = value; }
        }
        [XmlIgnore]
        private int ToWait = 2;
        [XmlIgnore]
        private DispatcherTimer timer;
        /// <summary>
        /// Static, so every instance shares it; it keeps DoSaveThisSnapShot's serialize call and
        /// the background load from using the shared serializer at the same time.
        /// </summary>
        public static object XmlSerializerLock = new object();
        public SnapShots()
        {
            _shots = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>();
        }
        /// <summary>
        /// While this is false DoSaveThisSnapShot returns at once, so snapshot.xml and the image
        /// files are left untouched.
        /// </summary>
        [XmlIgnore]
        public bool IsShotsLoaded;
        public void EncodeXML()
        {
        }


        /// <summary>
        /// Together these let LoadAllSnapShots run at most once per instance. The second is true
        /// while the worker runs, and the first becomes true when it completes, whether or not
        /// anything was read.
        /// </summary>
        [XmlIgnore]
        bool IsAllSnapShotLoaded;
        [XmlIgnore]
        bool IsWorkingOnLoadAllSnapShots;


        public static System.Xml.Serialization.XmlSerializer serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(SnapShots) })[0];

        public void DeCodeXML()
        {
        }

        /// <summary>
        /// An item whose SnapShotItemID equals one already in the list is ignored, including when
        /// both IDs are null. SnapShotItem does not override Equals, so the Contains check below
        /// compares references.
        /// </summary>
        public void AddShot(SnapShotItem sp)
        {
            if (sp == null)
            {
                return;
            }
            foreach (SnapShotItem item in _shots)
            {
                if (item != null && item.SnapShotItemID == sp.SnapShotItemID)
                {
                    return;
                }
            }
            if (!_shots.Contains(sp))
            {
                if (_shots.Count > MaxSnapShots)
                {

                    // Insertions go to index 0, so the last item is the oldest and is the one
                    // dropped.
                    _shots.RemoveAt(_shots.Count - 1);
                }
                sp.IsBookStillThere = true;
                _shots.Insert(0, sp);
                SaveAllShots();
            }
        }
        /// <summary>
        /// For each book ID, moves every matching item from the removed list back through AddShot,
        /// which puts it at the front and schedules a save. The backward walk keeps indices valid
        /// while removing. An item leaves the removed list even when AddShot skips it as a
        /// duplicate.
        /// </summary>
        public void ReinstallSnapshot(List<string> bookids)
        {
            if (bookids == null || bookids.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bookids.Count; i++)
            {
                for (int j = RecentRemovedSnapShotItems.Count - 1; j >= 0; j--)
                {
                    if (RecentRemovedSnapShotItems[j].BookID == bookids[i])
                    {
                        RecentRemovedSnapShotItems[j].IsBookStillThere = true;
                        AddShot(RecentRemovedSnapShotItems[j]);
                        RecentRemovedSnapShotItems.RemoveAt(j);
                    }
                }
            }
        }
        /// <summary>
        /// Acts only on an item currently in Shots. It records the item in the removed list,
        /// replacing any earlier entry with the same ID, then removes it and schedules a save. The
        /// image file stays on disk, so a reinstalled item can still find it.
        /// </summary>
        public void RemoveShot(SnapShotItem sp)
        {
            if (sp == null)
            {
                return;
            }
            if (_shots.Contains(sp))
            {
                // At 1500 entries the 100 oldest are dropped first, so 1500 becomes 1400 before
                // the new entry is added.
                if (RecentRemovedSnapShotItems.Count >= 1500)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        RecentRemovedSnapShotItems.RemoveAt(0);
                    }
                }
                for (int j = RecentRemovedSnapShotItems.Count - 1; j >= 0; j--)
                {
                    if (RecentRemovedSnapShotItems[j].SnapShotItemID ==
                         sp.SnapShotItemID)
                    {
                        RecentRemovedSnapShotItems.RemoveAt(j);
                    }
                }

                if (!RecentRemovedSnapShotItems.Contains(sp))
                {
                    RecentRemovedSnapShotItems.Add(sp);
                }
                _shots.Remove(sp);
                SaveAllShots();
            }
        }

        /// <summary>
        /// Removes each shot whose book is not found in the main window's allLibs tree, then writes
        /// at once instead of through the debounce. It does nothing unless the main window is a
        /// mainWindow whose allControls and allControls.dsfwsdrfr3432 are set. Shots removed here
        /// are not added to the removed list, so ReinstallSnapshot cannot restore them.
        /// </summary>
        public void DeleteRemovedItems()
        {
            if (Shots.Count == 0)
            {
                return;
            }
            if (Application.Current.MainWindow is mainWindow &&
                (Application.Current.MainWindow as mainWindow).allControls != null &&
                (Application.Current.MainWindow as mainWindow).allControls.
                dsfwsdrfr3432 != null)
            {
                adsdsae21q323 libs = (Application.Current.MainWindow as mainWindow).allLibs;
                // Walks backward so that removing Shots[i] does not shift the items still to be
                // visited.
                for (int i = Shots.Count - 1; i >= 0; i--)
                {
                    if (Shots.Count == 0)
                    {
                        break;
                    }
                    bool IsInLib = false;
                    SnapShotItem sp = Shots[i];
                    // When libs is null no lookup runs, IsInLib stays false and the shot is
                    // removed.
                    if (libs != null)
                    {
                        // Four nested levels match LibID, TopCatID, SubCatID and BookID in turn.
                        // At each level, when a flag on the matched entry is false, a method on
                        // that entry is called before its child list is read. Each level breaks
                        // after its first ID match, so a shot is looked for only under the first
                        // entry with that ID.
                        for (int j = 0; j < libs.sdfer3wer.Count; j++)
                        {
                            if (libs.sdfer3wer[j].dsfsfsdf == sp.LibID)
                            {
                                if (!libs.sdfer3wer[j].sdfsdfsd)
                                {
                                    libs.sdfer3wer[j].kjfgh34fgdhhgf();
                                }
                                for (int k = 0; k < libs.sdfer3wer[j].sdf34e23fds.Count; k++)
                                {
                                    if (libs.sdfer3wer[j].sdf34e23fds[k].adfs234dfsdfd == sp.TopCatID)
                                    {
                                        if (!libs.sdfer3wer[j].sdf34e23fds[k].hb4523dsdfds)
                                        {
                                            libs.sdfer3wer[j].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                        }
                                        for (int l = 0; l < libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433.Count; l++)
                                        {
                                            if (libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].fdgs4dfgdfg == sp.SubCatID)
                                            {
                                                if (!libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].dfgsdgdfgf)
                                                {
                                                    libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].dfgshgddfgd();
                                                }
                                                for (int m = 0; m < libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd.Count; m++)
                                                {
                                                    if (libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].dsf3r3d == sp.BookID)
                                                    {
                                                        if (!libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].dfgdffdlgfdpp32mrbvcomo4er)
                                                        {
                                                            libs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].fgddgmopo45io300dfgbvcvji9045i34();
                                                        }
                                                        IsInLib = true;
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    if (!IsInLib)
                    {
                        if (sp != null)
                        {
                            if (_shots.Contains(sp))
                            {
                                _shots.Remove(sp);
                            }
                        }
                    }
                }
                DoSaveThisSnapShot();
            }

        }
        /// <summary>
        /// Debounces saves on the dispatcher. The first call starts a 2-second timer with waitNum 1
        /// and ToWait 2, so with no further calls the save runs on the second tick, about 4 seconds
        /// later. A call made while waiting raises ToWait only while it is at most 2 above waitNum.
        /// At waitNum 1 it goes from 2 to 3 to 4 and then stops, so repeated calls delay the save
        /// by a bounded number of ticks.
        /// </summary>
        public void SaveThisSnapShot()
        {
            //while the timer is waiting, extend the wait instead of saving at once
            if (timer != null && timer.IsEnabled && waitNum > 0)
            {
                if (ToWait - waitNum <= 2)
                {
                    ToWait++;
                }
                return;
            }
            //if timer is not enabled, create a new one and wait to save
            if (timer == null || !timer.IsEnabled || waitNum == 0)
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                }
                timer.Interval = TimeSpan.FromSeconds(2);
                timer.Tick += timer_Tick;
                waitNum = 1;
                timer.Start();
            }
        }

        /// <summary>
        /// Counts ticks until waitNum reaches ToWait, then stops and discards the timer, resets
        /// both counters and calls DoSaveThisSnapShot. A tick arriving when the timer is null or
        /// disabled only resets that state.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (timer == null || !timer.IsEnabled)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                waitNum = 0;
                ToWait = 2;
                timer = null;
                return;
            }
            if (waitNum >= ToWait)
            {
                timer.Stop();
                waitNum = 0;
                ToWait = 2;
                timer = null;
                DoSaveThisSnapShot();
            }
            else
            {
                if (timer.IsEnabled)
                {
                    waitNum++;
                }
            }
        }

        /// <summary>
        /// Replaces snapshot.xml with a UTF-16 serialization of this object. It then encodes the
        /// Image of each shot whose IsImageSaved is false and whose file does not exist yet. Any
        /// exception is swallowed. Because the XML is written first, a failure while encoding
        /// leaves the XML saved and the flags of unwritten images still false, so a later call
        /// tries them again.
        /// </summary>
        public void DoSaveThisSnapShot()
        {
            if (!IsShotsLoaded)
            {
                return;
            }
            try
            {
                string strDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), "SnapShot");
                DirectoryInfo dirSnapShot = new DirectoryInfo(strDir);
                if (!dirSnapShot.Exists)
                {
                    dirSnapShot.Create();
                }
                string SnapShotPath = Path.Combine(strDir,
                    "snapshot.xml");
                FileInfo fiSnapShot = new FileInfo(SnapShotPath);
                if (fiSnapShot.Exists)
                {
                    fiSnapShot.Delete();
                }
                Stream s = new FileStream(SnapShotPath, FileMode.Create);
                lock (XmlSerializerLock)
                {
                    if (s != null)
                    {
                        XmlWriter w = new XmlTextWriter(s, Encoding.Unicode);
                        if (serializer != null && w != null)
                        {
                            serializer.Serialize(w, this);
                        }
                        if (w != null)
                        {
                            w.Close();
                        }
                    }
                }
                string strPicPath = null;
                for (int i = 0; i < Shots.Count; i++)
                {
                    if (Shots[i].IsImageSaved == false)
                    {
                        // The file takes the .bmp name but holds JPEG data; BitmapImage decodes it
                        // by content when it is loaded. If the file already exists, the flag is
                        // left false.
                        strPicPath = Shots[i].SnapShotItemID + ".bmp";
                        strPicPath = Path.Combine(strDir, strPicPath);
                        FileInfo fiSaveShot = new FileInfo(strPicPath);
                        if (!fiSaveShot.Exists)
                        {
                            JpegBitmapEncoder jpegEncoder1 = new JpegBitmapEncoder();
                            jpegEncoder1.Frames.Add(BitmapFrame.Create((BitmapSource)this.Shots[i].Image));
                            using (FileStream fs = new FileStream(strPicPath, FileMode.Create))
                            {
                                jpegEncoder1.Save(fs);
                                this.Shots[i].IsImageSaved = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        public void SaveAllShots()
        {
            SaveThisSnapShot();
        }

        /// <summary>
        /// Starts a one-time background load; later calls return at once, even after a load that
        /// found nothing.
        /// </summary>
        public void LoadAllSnapShots()
        {

            if (IsAllSnapShotLoaded || IsWorkingOnLoadAllSnapShots)
            {
                return;
            }
            IsWorkingOnLoadAllSnapShots = true;

            BackgroundWorker LoadAllSnapShotsBackgroundWorker = new BackgroundWorker();
            if (LoadAllSnapShotsBackgroundWorker != null)
            {
                LoadAllSnapShotsBackgroundWorker.WorkerSupportsCancellation = true;
                LoadAllSnapShotsBackgroundWorker.DoWork += LoadAllSnapShotsBackgroundWorker_DoWork;
                LoadAllSnapShotsBackgroundWorker.RunWorkerCompleted += LoadAllSnapShotsBackgroundWorker_RunWorkerCompleted;
                if (!LoadAllSnapShotsBackgroundWorker.IsBusy)
                    LoadAllSnapShotsBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// e.Result holds the list only when DoWork reached its end; otherwise it is null and
        /// PreLoadedSnapShots is left unchanged. The flags are set in every case, so a failed load
        /// is not retried. The list is copied and handed to mainWindow.mySnapShots, not put into
        /// Shots.
        /// </summary>
        void LoadAllSnapShotsBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            System.Collections.ObjectModel.ObservableCollection<SnapShotItem> sps = null;
            if (e.Result is System.Collections.ObjectModel.ObservableCollection<SnapShotItem>)
            {
                sps = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>(e.Result as
                    System.Collections.ObjectModel.ObservableCollection<SnapShotItem>);
            }
            IsWorkingOnLoadAllSnapShots = false;
            IsAllSnapShotLoaded = true;
            if (Application.Current.MainWindow is mainWindow
                && (Application.Current.MainWindow as mainWindow).mySnapShots != null
                && sps != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.PreLoadedSnapShots = 
                    new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>(sps);
            }
        }

        /// <summary>
        /// Reads snapshot.xml into a separate SnapShots instance and gives each item the image from
        /// &lt;SnapShotItemID&gt;.bmp. It then deletes the .bmp files that no item names: with
        /// A.bmp, B.bmp and C.bmp on disk and XML naming A and C, B.bmp is deleted. A missing XML
        /// file, a null serializer or an empty list returns early with no result and no files
        /// deleted.
        /// </summary>
        void LoadAllSnapShotsBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string strDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), "SnapShot");
                DirectoryInfo dirSnapShot = new DirectoryInfo(strDir);
                if (!dirSnapShot.Exists)
                {
                    dirSnapShot.Create();
                }
                FileInfo[] fis = dirSnapShot.GetFiles("*.bmp");
                List<FileInfo> ListFileInfo = new List<FileInfo>();
                for (int i = 0;i<fis.Length;i++)
                {
                    ListFileInfo.Add(fis[i]);
                }
                string SnapShotPath = Path.Combine(strDir,
                    "snapshot.xml");

                if (new FileInfo(SnapShotPath).Exists)
                {
                    // The lock is held through the read, the image decoding and the cleanup, so a
                    // concurrent DoSaveThisSnapShot serialize call waits until all of it ends.
                    lock (XmlSerializerLock)
                    {


                        if (serializer == null)
                        {
                            return;
                        }
                        FileStream fileStream = new FileStream(SnapShotPath, FileMode.Open, FileAccess.Read);
                        if (fileStream == null)
                        {
                            return;
                        }
                        SnapShots sh;
                        try
                        {
                            sh = (SnapShots)serializer.Deserialize(fileStream);
                        }
                        finally
                        {
                            fileStream.Close();
                        }
                        if (sh == null || sh.Shots == null || sh.Shots.Count == 0)
                        {
                            return;
                        }
                        System.Collections.ObjectModel.ObservableCollection<SnapShotItem> charledata =
                            new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>(sh.Shots);
                        
                        // Each item has its own try block, so an unreadable image leaves that
                        // item's Image null and the loop continues. An item with no ID or no file
                        // stays in the list without an image.
                        for (int i = charledata.Count - 1; i >= 0; i--)
                        {
                            try
                            {

                                if (charledata[i].SnapShotItemID != null)
                                {
                                    string strPicPath = charledata[i].SnapShotItemID + ".bmp";
                                    strPicPath = Path.Combine(strDir, strPicPath);
                                    FileInfo fiSaveShot = new FileInfo(strPicPath);
                                    if (fiSaveShot.Exists)
                                    {
                                        // Taking the matched file out of ListFileInfo marks it as
                                        // in use, so only unreferenced files remain for the
                                        // cleanup below.
                                        for (int j = ListFileInfo.Count - 1; j >= 0; j--)
                                        {
                                            if (ListFileInfo[j].FullName == fiSaveShot.FullName)
                                            {
                                                ListFileInfo.RemoveAt(j);
                                                break;
                                            }
                                        }
                                        byte[] data = File.ReadAllBytes(strPicPath);
                                        if (data != null)
                                        {
                                            using (MemoryStream stream = new MemoryStream(data))
                                            {
                                                if (stream != null)
                                                {
                                                    BitmapImage bitmapImage = new BitmapImage();

                                                    bitmapImage.BeginInit();
                                                    // OnLoad decodes the whole stream during EndInit, so
                                                    // the MemoryStream can be disposed when the using
                                                    // block ends. Freezing the result lets the thread
                                                    // that receives the list use it.
                                                    bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                                                    bitmapImage.CreateOptions = BitmapCreateOptions.None;
                                                    bitmapImage.StreamSource = stream;
                                                    bitmapImage.EndInit();
                                                    if (bitmapImage != null)
                                                    {
                                                        if (charledata[i].Image != null && charledata[i].Image.CanFreeze)
                                                        {
                                                            charledata[i].Image.Freeze();
                                                            charledata[i].Image = null;
                                                        }
                                                        charledata[i].Image = bitmapImage;
                                                        data = null;
                                                        bitmapImage.StreamSource = null;
                                                        if (bitmapImage.CanFreeze)
                                                        {
                                                            bitmapImage.Freeze();
                                                        }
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

                        if (ListFileInfo.Count > 0)
                        {
                            for (int i = ListFileInfo.Count - 1; i >= 0; i--)
                            {
                                try
                                {
                                    if (ListFileInfo[i].Exists)
                                    {
                                        ListFileInfo[i].Delete();
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        e.Result = charledata;
                    }
                }
            }
            catch
            {
            }
        }


    }
}
