using SyleVia.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Ink;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace SyleVia.BookData
{
    [Serializable()]
    [XmlRoot("dfdsfds332")]
    public class BookPage
    {
        #region static
        /// <summary>
        /// One static lock for every page serializes XML file reads and writes across all BookPage
        /// instances.
        /// </summary>
        public static object FileLock = new object();
        /// <summary>
        /// FromTypes builds the serializer once and shares it across all pages, so it is not
        /// rebuilt on each load or save.
        /// </summary>
        public static XmlSerializer serializer = XmlSerializer.FromTypes(new[] { typeof(BookPage) })[0];
        #endregion

        [XmlElement("sdf34324")]
        public int PageNumber = 1;
        [XmlArray("dfsdf32423dfds"), XmlArrayItem("dfgdf45dgdd")]
        public List<Note> Notes = new List<Note>();
        [XmlIgnore]
        public StrokeCollection Strokes = new StrokeCollection();
        public enum Orientation
        {
            d0, d90, d180, d270
        }
        [XmlElement("sdf3432dsfsd")]
        public Double PageMeasure1;
        [XmlElement("dsfsdfsdfds")]
        public Double PageMeasure2;
        [XmlElement("sdfsdfdsfds")]
        public Double PageMeasure3;
        [XmlElement("sdfsdfsdfsdfds")]
        public Double PageMeasure4;
        /// <summary>
        /// No XmlElement attribute is given, so the orientation is stored under its member name.
        /// </summary>
        public Orientation PageOrientation;
        [XmlElement("sdfsdfdsfd")]
        public string BookID;// bk id
        [XmlElement("dfer3234dfdsf")]
        public string LibID;

        [XmlElement("dsfsdf34dfdsfds")]
        public string TopCatID;
        [XmlElement("dfsdf34324dffds")]
        public string SubCatID;




        #region change flags
        [XmlIgnore]
        public bool StrokesChanged;
        /// <summary>
        /// The setter ignores its value. The flag comes only from StrokesChanged or NotesChanged.
        /// </summary>
        [XmlIgnore]
        public bool IsChanged
        {
            get
            {


                return StrokesChanged || NotesChanged;
            }
            set
            {


            }



        }

        [XmlIgnore]
        private int ToWait = 8;



        [XmlIgnore]
        public bool IsRemoved
        {
            get
            {
                return RemovedFlag;
            }
            // Clearing the removed flag reschedules a save, and setting it drops any pending save.
            set
            {
                RemovedFlag = value;
                if (value == false)
                {
                    ScheduleSave();
                }
                else
                {
                    CancelScheduledSave();

                }
            }
        }
        #endregion
        [XmlIgnore]
        public bool NotesChanged;
        [XmlIgnore]
        public bool IsSaving;
        #region IsLoaded
        [XmlIgnore]
        public bool IsLoaded;
        #endregion
        #region FolderLibID
        [XmlIgnore]
        public string FolderLibID;
        #endregion
        #region FolderTopCatID
        [XmlIgnore]
        public string FolderTopCatID;
        #endregion
        #region FolderSubCatID
        [XmlIgnore]
        public string FolderSubCatID;
        #endregion
        #region FolderBookID
        [XmlIgnore]
        public string FolderBookID;
        #endregion
        #region CommandStack
        [XmlIgnore]
        public MyCanvasCommandStack CommandStack;
        #endregion
        #region PageState
        [XmlIgnore]
        public int PageState;
        #endregion

        public BookPage()
        {
        }

        public BookPage(int pgNum,
            string libid, string topcatid, string subcatid
            , string bkid)
        {
            PageNumber = pgNum;
            BookID = bkid;
            LibID = libid;
            TopCatID = topcatid;
            SubCatID = subcatid;
        }

        public void EncodeNotes()
        {
            if (Notes != null)
            {
                for (int i = 0; i < Notes.Count; i++)
                {
                    Notes[i].EncodeXML();
                }
            }
        }
        public void DecodeNotes()
        {
            if (Notes != null)
            {
                for (int i = 0; i < Notes.Count; i++)
                {
                    Notes[i].DeCodeXML();
                }
            }
        }
        /// <summary>
        /// Loads the page once from
        /// LocalApplicationData\&lt;root&gt;\lib\topcat\subcat\book\&lt;page&gt;.xml and .isf. If
        /// any folder id is null it returns early and IsLoaded stays false.
        /// </summary>
        public void LoadPage()
        {
            if (IsLoaded) return;
            try
            {
                string folder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    , jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
                if (FolderLibID != null)
                {
                    folder = Path.Combine(folder, FolderLibID);
                }
                else
                {
                    return;
                }
                if (FolderTopCatID != null)
                {
                    folder = Path.Combine(folder, FolderTopCatID);

                }
                else
                {
                    return;

                }
                if (FolderSubCatID != null)
                {
                    folder = Path.Combine(folder, FolderSubCatID);

                }
                else
                {
                    return;

                }
                if (FolderBookID != null)
                {
                    folder = Path.Combine(folder, FolderBookID);
                }
                else
                {
                    return;



                }



                string xmlPath = Path.Combine(folder, PageNumber.ToString() + ".xml");
                string isfPath = Path.Combine(folder, PageNumber.ToString() + ".isf");
                FileInfo xmlFile = new FileInfo(xmlPath);
                bool loaded = false;
                if (xmlFile.Exists)
                {
                    try
                    {
                        lock (FileLock)
                        {

                            using (FileStream stream =
                                  new FileStream(xmlPath, FileMode.Open, System.IO.FileAccess.Read))
                            {
                                if (stream != null && stream.Length > 0 && stream.CanRead)
                                {
                                    if (serializer != null)
                                    {
                                        BookPage saved =
                                       (BookPage)serializer.Deserialize(stream);
                                        saved.DecodeNotes();
                                        {

                                            PageMeasure1 = saved.PageMeasure1;
                                            PageMeasure2 = saved.PageMeasure2;
                                            PageMeasure3 = saved.PageMeasure3;
                                            PageMeasure4 = saved.PageMeasure4;
                                            PageOrientation = saved.PageOrientation;
                                        }
                                        // Saved notes replace the current list only when the file
                                        // has at least one note.
                                        if (saved != null) if (saved.Notes != null) if (saved.Notes.Count > 0) Notes = new List<Note>(saved.Notes);
                                        // The notes then take this page's ids, not the ids stored
                                        // in the file.
                                        for (int i = 0; i < Notes.Count; i++)
                                        {
                                            Notes[i].LibID = LibID;
                                            Notes[i].TopCatID = TopCatID;
                                            Notes[i].SubCatID = SubCatID;
                                            Notes[i].BookID = BookID;
                                        }
                                        loaded = true;

                                    }
                                }

                            }
                        }

                    }
                    catch
                    {
                    }
                }
                else
                {

                    // When there is no XML file, the notes are cleared so nothing stays over from
                    // an earlier state.
                    Notes.Clear();

                }
                FileInfo isfFile = new FileInfo(isfPath);
                try
                {
                    // Strokes are read only when the XML loaded, so ink is never shown without its
                    // page data.
                    if (isfPath.ToLower().EndsWith(".isf")
                        && loaded == true
                      && isfFile != null
                      && isfFile.Exists)
                    {
                        using (FileStream stream =
                              new FileStream(isfPath, FileMode.Open, System.IO.FileAccess.Read))
                        {
                            if (stream != null && stream.CanRead && stream.Length > 0)
                            {


                                Strokes = new StrokeCollection(stream);

                            }
                        }
                    }
                    else
                    {
                        Strokes.Clear();
                    }

                }
                catch
                {
                }
                // Read failures are swallowed, and the page still counts as loaded, so it is not
                // retried.
                IsLoaded = true;


            }
            catch
            {
            }
        }



        [XmlIgnore]
        private object SaveThisPageLock = new object();


        /// <summary>
        /// Writes the changed parts of the page. When the caller is not the setting manager, the
        /// page is also taken off the pending-save list.
        /// </summary>
        public void SavePage(bool IsCalledBySettingManger)
        {
            // Pages whose library, category or book id is in one of these lists are never written.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(LibID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(TopCatID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(
                             SubCatID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(BookID))
            {
                return;
            }
            if (IsRemoved) return;
            if (!IsChanged) return;
            try
            {
                lock (SaveThisPageLock)
                {
                    IsSaving = true;
                    // Stops a pending timer, so a direct save is not followed by a second save
                    // when the timer fires.
                    if (timer != null)
                    {
                        timer.Stop();
                        waitNum = 0;
                        ToWait = 8;
                        timer.Tick -= timer_Tick;
                        timer = null;
                    }
                    string folder = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                        , jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
                    if (FolderLibID != null)
                    {
                        folder = Path.Combine(folder, FolderLibID);
                    }
                    else
                    {
                        IsSaving = false;
                        return;
                    }
                    if (FolderTopCatID != null)
                    {
                        folder = Path.Combine(folder, FolderTopCatID);

                    }
                    else
                    {
                        IsSaving = false;
                        return;

                    }
                    if (FolderSubCatID != null)
                    {
                        folder = Path.Combine(folder, FolderSubCatID);

                    }
                    else
                    {
                        IsSaving = false;
                        return;

                    }
                    if (FolderBookID != null)
                    {
                        folder = Path.Combine(folder, FolderBookID);
                    }
                    else
                    {
                        IsSaving = false;
                        return;
                    }
                    string xmlPath = Path.Combine(folder, PageNumber.ToString() + ".xml");
                    string isfPath = Path.Combine(folder, PageNumber.ToString() + ".isf");
                    if (StrokesChanged || NotesChanged)
                    {
                        FileInfo xmlFile = new FileInfo(xmlPath);
                        try
                        {
                            if (xmlFile.Exists)
                            {

                                // The old XML is deleted first. A page with no notes and no
                                // strokes ends with no XML file, and a failed write also leaves
                                // none.
                                xmlFile.Delete();

                            }
                            if (Notes.Count > 0 || Strokes.Count > 0)
                            {
                                lock (FileLock)
                                {
                                    using (TextWriter writer =
                                 new StreamWriter(xmlPath))
                                    {
                                        if (serializer != null && writer != null)
                                        {
                                            // Notes must be encoded just before serializing,
                                            // because the encoded field is what reaches the XML.
                                            EncodeNotes();
                                            serializer.Serialize(writer, this);
                                        }
                                    }

                                }

                            }

                        }
                        catch
                        {
                        }
                    }
                    if (StrokesChanged)
                    {
                        try
                        {
                            FileInfo isfFile = new FileInfo(isfPath);
                            if (isfFile.Exists)
                            {

                                isfFile.Delete();
                            }
                            if (Strokes.Count > 0)
                            {
                                using (FileStream stream =
                     new FileStream(isfPath, FileMode.Create))
                                {
                                    DateTime now = DateTime.Now;
                                    // A timestamp is added only for the write and removed
                                    // afterwards, so the strokes in memory stay as they were.
                                    Strokes.AddPropertyData(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.TIMESTAMP_PROPERTY, now);
                                    if (stream != null)
                                    {
                                        Strokes.Save(stream);
                                    }
                                    Strokes.RemovePropertyData(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.TIMESTAMP_PROPERTY);

                                }

                            }


                        }
                        catch
                        {
                        }
                    }
                    if (!IsCalledBySettingManger)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Contains(this))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Remove(this);
                        }
                    }
                    // The flags are reset even when a write failed inside its own catch, so that
                    // change is not retried.
                    NotesChanged = false;
                    StrokesChanged = false;
                    IsSaving = false;

                }

            }
            catch
            {
                IsSaving = false;
            }
        }


        #region Save scheduling

        #region ScheduleSave
        [XmlIgnore]
        public bool RemovedFlag = false;
        public void SetLocation(string libID, string topCatID, string subCatID, string bookID)
        {
            LibID = libID; FolderLibID = libID;
            TopCatID = topCatID; FolderTopCatID = topCatID;
            SubCatID = subCatID; FolderSubCatID = subCatID;
            BookID = bookID; FolderBookID = bookID;
            for (int i = 0; i < Notes.Count; i++)
            {
                Notes[i].SetLocation(libID, topCatID, subCatID, bookID);
            }
            NotesChanged = true;
            ScheduleSave();
        }
        public void RenewNoteIds()
        {

            for (int i = 0; i < Notes.Count; i++)
            {
                Notes[i].RenewNoteId();
            }
            NotesChanged = true;
            ScheduleSave();
        }
        public void ReindexNotes()
        {

            for (int i = 0; i < Notes.Count; i++)
            {
                Notes[i].SetLocation(LibID, TopCatID, SubCatID, BookID);
                Notes[i].IndexNote();
            }
            NotesChanged = true;
            ScheduleSave();
        }


        [XmlIgnore]
        private int waitNum = 0;
        [XmlIgnore]
        private DispatcherTimer timer;







        /// <summary>
        /// Debounces saves. The first call starts a 3-second timer, and calls made while it runs
        /// push the deadline back.
        /// </summary>
        public void ScheduleSave()
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(LibID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(TopCatID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(
                             SubCatID) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(BookID))
            {
                return;
            }
            if (IsRemoved) return;
            if (Notes == null && Strokes == null) return;
            if (!IsChanged) return;
            IsSaving = true;

            // While the timer is running, entries for the same book and page that are not this
            // instance are dropped, and this instance is added once.
            if (timer != null && timer.IsEnabled && waitNum > 0)
            {
                bool found = false;

                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                    i >= 0; i--)
                {



                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].BookID == BookID)
                    {


                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].PageNumber == PageNumber)
                        {

                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i] != this)
                            {

                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.RemoveAt(i);

                            }
                        }
                    }
                }
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                    i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i] == this)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Add(this);
                }

                // Each new edit adds one more unit to the wait, but only while the remaining wait
                // is 8 units or less.
                if (ToWait - waitNum <= 8) ToWait = ToWait + 1;


                return;
            }
            else
            {
                if (timer == null || timer.IsEnabled == false || waitNum == 0)
                {
                    if (timer == null)
                    {
                        timer = new DispatcherTimer();
                    }

                    // Runs on the dispatcher thread, so the save happens on the thread that
                    // created this timer.
                    timer.Interval = TimeSpan.FromSeconds(3);

                    // The handler is added each time this branch runs with an existing timer, so a
                    // reused timer can fire it more than once.
                    timer.Tick += timer_Tick;
                    waitNum = 1;
                    try
                    {
                        for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                        i >= 0; i--)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].BookID == BookID)
                            {

                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].PageNumber == PageNumber)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.RemoveAt(i);
                                }
                            }
                        }

                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Contains(this))
                        {

                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Add(this);
                        }
                        timer.Start();
                    }
                    catch
                    {
                    }

                }
            }

        }


        private void timer_Tick(object sender, EventArgs e)
        {
            if (timer == null || timer.IsEnabled == false)
            {
                if (timer != null)
                {
                    timer.Stop();
                    waitNum = 0;
                    ToWait = 8;
                    timer.Tick -= timer_Tick;
                    timer = null;
                    return;
                }
            }

            // Once the count reaches the limit, the timer is taken down before saving, so the save
            // is never scheduled twice.
            if (waitNum >= ToWait)
            {
                if (timer != null)
                {
                    timer.Stop();
                    waitNum = 0;
                    ToWait = 8;
                    timer.Tick -= timer_Tick;
                    timer = null;
                }

                this.SavePage(false);
                return;
            }
            if (timer.IsEnabled == true)
            {
                waitNum = waitNum + 2;
            }
        }
        #endregion

        /// <summary>
        /// The tick handler stays attached here, but the timer reference is cleared, so it no
        /// longer drives saves.
        /// </summary>
        public void CancelScheduledSave()
        {
            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                i >= 0; i--)
            {

                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i] == this)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.RemoveAt(i);

                }


            }
            if (timer != null)
            {
                timer.Stop();
                waitNum = 0;
                ToWait = 8;
                timer = null;
            }

        }
        #endregion

    }
}
