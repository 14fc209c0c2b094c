/*
 * Keeps one page of a book in memory (its notes, ink strokes and a few layout values) and stores
 * it as two files per page under the local application data folder: an XML file written with
 * XmlSerializer and an ISF file written by StrokeCollection.Save. Changes go through dsf322, which
 * records the page in the pending list sdfmcmjje883478ijufsd3 on
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks and starts a 3-second DispatcherTimer. When the wait
 * runs out, timer_Tick calls fdgdsfg4342gf456435, which writes whatever the two change flags mark
 * as dirty. sdf3242dsfsds reads both files back. Loading and saving both need the four folder ids,
 * which dsfsfdsdsf sets.
 */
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
    /// <summary>
    /// Public fields without XmlIgnore go into the page's XML file, PageOrientation included. The
    /// XmlIgnore fields are runtime state, rebuilt from the folder ids and the ISF file.
    /// </summary>
    [Serializable()]
    [XmlRoot("dfdsfds332")]
    public class dfdsfds332
    {
        #region static
        /// <summary>
        /// Shared by every instance, so the XML read in sdf3242dsfsds and the XML write in
        /// fdgdsfg4342gf456435 never overlap for any two pages. The ISF read and write are not
        /// under this lock.
        /// </summary>
        public static object FileLock = new object();
        /// <summary>
        /// Built once for the type and reused by every page for both Serialize and Deserialize.
        /// </summary>
        public static XmlSerializer serializer = XmlSerializer.FromTypes(new[] { typeof(dfdsfds332) })[0];
        #endregion

        /// <summary>
        /// Page number, which also names both files: page 12 is stored as 12.xml and 12.isf.
        /// </summary>
        [XmlElement("sdf34324")]
        public int sdf34324 = 1;
        /// <summary>
        /// Note text reaches the file through each note's encoded field. EncodeNotes fills that
        /// field before writing, and DecodeNotes turns it back into text after reading.
        /// </summary>
        [XmlArray("dfsdf32423dfds"), XmlArrayItem("dfgdf45dgdd")]
        public List<dfgdf45dgdd> dfsdf32423dfds = new List<dfgdf45dgdd>();
        /// <summary>
        /// Kept out of the XML and stored on its own in the .isf file.
        /// </summary>
        [XmlIgnore]
        public StrokeCollection sdf324dfsdds = new StrokeCollection();
        public enum Orientation
        {
            d0, d90, d180, d270
        }
        /// <summary>
        /// These four values and PageOrientation are the only scalar settings copied over from the
        /// file when the page loads.
        /// </summary>
        [XmlElement("sdf3432dsfsd")]
        public Double sdf3432dsfsd;
        [XmlElement("dsfsdfsdfds")]
        public Double dsfsdfsdfds;
        [XmlElement("sdfsdfdsfds")]
        public Double sdfsdfdsfds;
        [XmlElement("sdfsdfsdfsdfds")]
        public Double sdfsdfsdfsdfds;
        public Orientation PageOrientation;
        [XmlElement("sdfsdfdsfd")]
        public string sdfsdfdsfd;// bk id
        /// <summary>
        /// Library, top category and sub category ids from the constructor. Together with the book
        /// id they are serialized and stamped onto every note after loading.
        /// </summary>
        [XmlElement("dfer3234dfdsf")]
        public string dfer3234dfdsf;

        [XmlElement("dsfsdf34dfdsfds")]
        public string dsfsdf34dfdsfds;
        [XmlElement("dfsdf34324dffds")]
        public string dfsdf34324dffds;




        #region change flags
        /// <summary>
        /// Ink change flag. A save with this flag set writes the .isf file and also the XML file.
        /// </summary>
        [XmlIgnore]
        public bool dfa32423dfds;
        /// <summary>
        /// True while either change flag is set; dsf322 and fdgdsfg4342gf456435 do nothing while it
        /// is false. Assigning to it has no effect, because the value is always derived from the
        /// two flags.
        /// </summary>
        [XmlIgnore]
        public bool dfsd45342fg433
        {
            get
            {


                return dfa32423dfds || dfsdfsd3432dfdd;
            }
            set
            {


            }



        }

        /// <summary>
        /// Number of wait units timer_Tick must reach before saving; it is put back to 8 whenever
        /// the timer is torn down. waitNum starts at 1 and grows by 2 per 3-second tick (1, 3, 5,
        /// 7, 9), so the save runs on the fifth tick, about 15 seconds after scheduling.
        /// </summary>
        [XmlIgnore]
        private int ToWait = 8;



        /// <summary>
        /// Backed by RemovedFlag. Setting it to true cancels any pending save, and while it stays
        /// true both scheduling and saving return at once. Setting it back to false schedules a
        /// save again.
        /// </summary>
        [XmlIgnore]
        public bool IsRemoved
        {
            get
            {
                return RemovedFlag;
            }
            set
            {
                RemovedFlag = value;
                if (value == false)
                {
                    dsf322();
                }
                else
                {
                    CancelScheduledSave();

                }
            }
        }
        #endregion
        /// <summary>
        /// Notes or page data change flag. A save with only this flag set rewrites the XML file and
        /// leaves the .isf file untouched.
        /// </summary>
        [XmlIgnore]
        public bool dfsdfsd3432dfdd;
        /// <summary>
        /// Set when a save is scheduled or starts. It is cleared when fdgdsfg4342gf456435 finishes
        /// or stops early.
        /// </summary>
        [XmlIgnore]
        public bool IsSaving;
        #region IsLoaded
        /// <summary>
        /// Set after a successful load, or when there was no XML file to load. sdf3242dsfsds then
        /// returns without reading again.
        /// </summary>
        [XmlIgnore]
        public bool dsfsdfds34324dfds;
        #endregion
        #region FolderLibID
        /// <summary>
        /// The four folder ids name nested directories below the application folder, in the order
        /// library, top category, sub category, book. dsfsfdsdsf gives them the same values as the
        /// serialized ids.
        /// </summary>
        [XmlIgnore]
        public string dfsd32423dfds;
        #endregion
        #region FolderTopCatID
        [XmlIgnore]
        public string sdf3232dfds;
        #endregion
        #region FolderSubCatID
        [XmlIgnore]
        public string dsfs322432dfdss;
        #endregion
        #region FolderBookID
        [XmlIgnore]
        public string dsfsdf32dfsd;
        #endregion
        #region CommandStack
        [XmlIgnore]
        public MyCanvasCommandStack sdf32sdfsdes;
        #endregion
        #region PageState
        [XmlIgnore]
        public int PageState;
        #endregion

        /// <summary>
        /// Needed by XmlSerializer, which creates instances through a public parameterless
        /// constructor when reading.
        /// </summary>
        public dfdsfds332()
        {
        }

        /// <summary>
        /// Sets the page number and the serialized ids only. The folder ids stay null, so loading
        /// and saving return early until something such as dsfsfdsdsf sets them.
        /// </summary>
        public dfdsfds332(int pgNum,
            string libid, string topcatid, string subcatid
            , string bkid)
        {
            sdf34324 = pgNum;
            sdfsdfdsfd = bkid;
            dfer3234dfdsf = libid;
            dsfsdf34dfdsfds = topcatid;
            dfsdf34324dffds = subcatid;
        }

        /// <summary>
        /// Called just before Serialize so each note's encoded field carries its current text.
        /// </summary>
        public void EncodeNotes()
        {
            if (dfsdf32423dfds != null)
            {
                for (int i = 0; i < dfsdf32423dfds.Count; i++)
                {
                    dfsdf32423dfds[i].EncodeXML();
                }
            }
        }
        /// <summary>
        /// Called on the freshly deserialized copy so note text is restored before the notes are
        /// adopted.
        /// </summary>
        public void DecodeNotes()
        {
            if (dfsdf32423dfds != null)
            {
                for (int i = 0; i < dfsdf32423dfds.Count; i++)
                {
                    dfsdf32423dfds[i].DeCodeXML();
                }
            }
        }
        /// <summary>
        /// Loads this page from disk into the current instance. The folder is LocalApplicationData,
        /// then cvhjdfh99348jijfidsji34sf3, then the four folder ids. Any null id ends the method
        /// without marking the page loaded.
        /// </summary>
        public void sdf3242dsfsds()
        {
            if (dsfsdfds34324dfds) return;
            try
            {
                string folder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    , jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
                if (dfsd32423dfds != null)
                {
                    folder = Path.Combine(folder, dfsd32423dfds);
                }
                else
                {
                    return;
                }
                if (sdf3232dfds != null)
                {
                    folder = Path.Combine(folder, sdf3232dfds);

                }
                else
                {
                    return;

                }
                if (dsfs322432dfdss != null)
                {
                    folder = Path.Combine(folder, dsfs322432dfdss);

                }
                else
                {
                    return;

                }
                if (dsfsdf32dfsd != null)
                {
                    folder = Path.Combine(folder, dsfsdf32dfsd);
                }
                else
                {
                    return;



                }



                // Both files share the folder and are named after the page number.
                string xmlPath = Path.Combine(folder, sdf34324.ToString() + ".xml");
                string isfPath = Path.Combine(folder, sdf34324.ToString() + ".isf");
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
                                        // The file is read into a separate instance and only
                                        // chosen fields are copied over. The folder ids, flags and
                                        // timer of this instance are therefore kept.
                                        dfdsfds332 saved =
                                       (dfdsfds332)serializer.Deserialize(stream);
                                        saved.DecodeNotes();
                                        {

                                            sdf3432dsfsd = saved.sdf3432dsfsd;
                                            dsfsdfsdfds = saved.dsfsdfsdfds;
                                            sdfsdfdsfds = saved.sdfsdfdsfds;
                                            sdfsdfsdfsdfds = saved.sdfsdfsdfsdfds;
                                            PageOrientation = saved.PageOrientation;
                                        }
                                        // The note list is replaced only when the file holds at
                                        // least one note. An empty list in the file leaves the
                                        // notes already in memory in place.
                                        if (saved != null) if (saved.dfsdf32423dfds != null) if (saved.dfsdf32423dfds.Count > 0) dfsdf32423dfds = new List<dfgdf45dgdd>(saved.dfsdf32423dfds);
                                        // Every note, whether loaded or kept, gets this page's
                                        // serialized ids, overwriting the ids stored with it.
                                        for (int i = 0; i < dfsdf32423dfds.Count; i++)
                                        {
                                            dfsdf32423dfds[i].LibID = dfer3234dfdsf;
                                            dfsdf32423dfds[i].TopCatID = dsfsdf34dfdsfds;
                                            dfsdf32423dfds[i].SubCatID = dfsdf34324dffds;
                                            dfsdf32423dfds[i].BookID = sdfsdfdsfd;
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

                    // With no XML file the page starts with no notes. The strokes are cleared
                    // below as well, because nothing was loaded.
                    dfsdf32423dfds.Clear();

                }
                FileInfo isfFile = new FileInfo(isfPath);
                try
                {
                    // Ink is read only after the XML loaded, so an .isf file without a readable
                    // XML file is ignored and the strokes are cleared.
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


                                // The stream constructor builds a new collection, so any strokes
                                // held before are dropped.
                                sdf324dfsdds = new StrokeCollection(stream);

                            }
                        }
                    }
                    else
                    {
                        sdf324dfsdds.Clear();
                    }

                }
                catch
                {
                }
                // Read failures are swallowed. A page whose XML exists but could not be read does
                // not count as loaded, so the load is tried again instead of saving over the file.
                dsfsdfds34324dfds = loaded || !xmlFile.Exists;


            }
            catch
            {
            }
        }



        [XmlIgnore]
        private object SaveThisPageLock = new object();


        /// <summary>
        /// Writes the parts of the page that the change flags mark as dirty, then clears the flags.
        /// It writes nothing when any serialized id is in its matching collection on
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks, when the page is removed, or when nothing has
        /// changed.
        /// </summary>
        public void fdgdsfg4342gf456435(bool IsCalledBySettingManger)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(dfer3234dfdsf) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(dsfsdf34dfdsfds) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(
                             dfsdf34324dffds) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(sdfsdfdsfd))
            {
                return;
            }
            if (IsRemoved) return;
            if (!dfsd45342fg433) return;
            try
            {
                // Per-instance lock, so two saves of the same page cannot interleave. Different
                // pages only share FileLock around the XML write.
                lock (SaveThisPageLock)
                {
                    IsSaving = true;
                    // A direct save replaces the scheduled one: the timer is stopped, unhooked and
                    // dropped and the counters are reset, so timer_Tick does not save again.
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
                    // Each missing folder id clears IsSaving before returning, so the page is not
                    // left marked as saving.
                    if (dfsd32423dfds != null)
                    {
                        folder = Path.Combine(folder, dfsd32423dfds);
                    }
                    else
                    {
                        IsSaving = false;
                        return;
                    }
                    if (sdf3232dfds != null)
                    {
                        folder = Path.Combine(folder, sdf3232dfds);

                    }
                    else
                    {
                        IsSaving = false;
                        return;

                    }
                    if (dsfs322432dfdss != null)
                    {
                        folder = Path.Combine(folder, dsfs322432dfdss);

                    }
                    else
                    {
                        IsSaving = false;
                        return;

                    }
                    if (dsfsdf32dfsd != null)
                    {
                        folder = Path.Combine(folder, dsfsdf32dfsd);
                    }
                    else
                    {
                        IsSaving = false;
                        return;
                    }
                    string xmlPath = Path.Combine(folder, sdf34324.ToString() + ".xml");
                    string isfPath = Path.Combine(folder, sdf34324.ToString() + ".isf");
                    bool failed = false;
                    // The XML is rewritten for either flag; the .isf file only for the ink flag
                    // below.
                    if (dfa32423dfds || dfsdfsd3432dfdd)
                    {
                        FileInfo xmlFile = new FileInfo(xmlPath);
                        try
                        {
                            // The old file is deleted first. A page with neither notes nor strokes
                            // therefore ends with no XML file, which a later load treats as an
                            // empty page.
                            if (xmlFile.Exists)
                            {

                                xmlFile.Delete();

                            }
                            // The XML is written even when only strokes exist, because loading
                            // reads the .isf file only after the XML has been read successfully.
                            if (dfsdf32423dfds.Count > 0 || sdf324dfsdds.Count > 0)
                            {
                                lock (FileLock)
                                {
                                    using (TextWriter writer =
                                 new StreamWriter(xmlPath))
                                    {
                                        if (serializer != null && writer != null)
                                        {
                                            EncodeNotes();
                                            serializer.Serialize(writer, this);
                                        }
                                    }

                                }

                            }

                        }
                        catch
                        {
                            failed = true;
                        }
                    }
                    if (dfa32423dfds)
                    {
                        try
                        {
                            FileInfo isfFile = new FileInfo(isfPath);
                            if (isfFile.Exists)
                            {

                                isfFile.Delete();
                            }
                            if (sdf324dfsdds.Count > 0)
                            {
                                using (FileStream stream =
                     new FileStream(isfPath, FileMode.Create))
                                {
                                    DateTime now = DateTime.Now;
                                    // The timestamp is attached only around Save. It is stored in
                                    // the file and then removed from the in-memory strokes again.
                                    sdf324dfsdds.AddPropertyData(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.TIMESTAMP_PROPERTY, now);
                                    if (stream != null)
                                    {
                                        sdf324dfsdds.Save(stream);
                                    }
                                    sdf324dfsdds.RemovePropertyData(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.TIMESTAMP_PROPERTY);

                                }

                            }


                        }
                        catch
                        {
                            failed = true;
                        }
                    }
                    // A successful save takes the page off the pending list. When the caller
                    // passes true, the list is left as it is.
                    if (!IsCalledBySettingManger && !failed)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Contains(this))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Remove(this);
                        }
                    }
                    // A failed write keeps the flags and the pending entry, so the change is
                    // written again by a later save.
                    if (!failed)
                    {
                        dfsdfsd3432dfdd = false;
                        dfa32423dfds = false;
                    }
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
        /// <summary>
        /// Moves the page to a new location. The serialized ids and folder ids get the same values,
        /// every note is restamped, and a save is scheduled with the XML marked dirty. The next
        /// save writes into the folder built from the new ids; files in any earlier folder are not
        /// touched here.
        /// </summary>
        public void dsfsfdsdsf(string libID, string topCatID, string subCatID, string bookID)
        {
            dfer3234dfdsf = libID; dfsd32423dfds = libID;
            dsfsdf34dfdsfds = topCatID; sdf3232dfds = topCatID;
            dfsdf34324dffds = subCatID; dsfs322432dfdss = subCatID;
            sdfsdfdsfd = bookID; dsfsdf32dfsd = bookID;
            for (int i = 0; i < dfsdf32423dfds.Count; i++)
            {
                dfsdf32423dfds[i].SetLocation(libID, topCatID, subCatID, bookID);
            }
            dfsdfsd3432dfdd = true;
            dsf322();
        }
        /// <summary>
        /// Gives every note a new id, then marks the XML dirty and schedules a save so the new ids
        /// reach the file.
        /// </summary>
        public void dfgdf()
        {

            for (int i = 0; i < dfsdf32423dfds.Count; i++)
            {
                dfsdf32423dfds[i].RenewNoteId();
            }
            dfsdfsd3432dfdd = true;
            dsf322();
        }
        /// <summary>
        /// Restamps each note with the page's serialized ids and passes it to the note index, then
        /// schedules an XML save.
        /// </summary>
        public void dfg34453rgfd4534()
        {

            for (int i = 0; i < dfsdf32423dfds.Count; i++)
            {
                dfsdf32423dfds[i].SetLocation(dfer3234dfdsf, dsfsdf34dfdsfds, dfsdf34324dffds, sdfsdfdsfd);
                dfsdf32423dfds[i].IndexNote();
            }
            dfsdfsd3432dfdd = true;
            dsf322();
        }


        /// <summary>
        /// Wait units counted so far; 0 means no countdown is running.
        /// </summary>
        [XmlIgnore]
        private int waitNum = 0;
        [XmlIgnore]
        private DispatcherTimer timer;







        /// <summary>
        /// Schedules a delayed save instead of writing at once, so a burst of changes leads to one
        /// write. It has the same early returns as fdgdsfg4342gf456435, plus one when both notes
        /// and strokes are null.
        /// </summary>
        public void dsf322()
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(dfer3234dfdsf) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(dsfsdf34dfdsfds) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(
                             dfsdf34324dffds) ||
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(sdfsdfdsfd))
            {
                return;
            }
            if (IsRemoved) return;
            if (dfsdf32423dfds == null && sdf324dfsdds == null) return;
            if (!dfsd45342fg433) return;
            // Set here, before the wait, and cleared only when the save runs.
            IsSaving = true;

            // A countdown is already running, so only the pending list and the deadline are
            // updated and no second timer starts.
            if (timer != null && timer.IsEnabled && waitNum > 0)
            {
                bool found = false;

                // Other instances with the same book id and page number are dropped from the
                // pending list, so only this object is saved for that page.
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                    i >= 0; i--)
                {



                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].sdfsdfdsfd == sdfsdfdsfd)
                    {


                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].sdf34324 == sdf34324)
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

                // Each call during the wait pushes the deadline one unit later, but only while it
                // is at most 8 units ahead of waitNum. With waitNum 3 and ToWait 8 the gap is 5,
                // so ToWait becomes 9. The gap never grows past 9 units, which at 2 units per tick
                // is six ticks.
                if (ToWait - waitNum <= 8) ToWait = ToWait + 1;


                return;
            }
            else
            {
                // No countdown is running: a timer is created if needed, set to 3 seconds and
                // started with waitNum at 1.
                if (timer == null || timer.IsEnabled == false || waitNum == 0)
                {
                    if (timer == null)
                    {
                        timer = new DispatcherTimer();
                    }

                    timer.Interval = TimeSpan.FromSeconds(3);

                    timer.Tick += timer_Tick;
                    waitNum = 1;
                    try
                    {
                        // All entries for this book id and page number, this one included, are
                        // removed and this instance is added once, so the list holds one entry per
                        // page.
                        for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3.Count - 1;
                        i >= 0; i--)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].sdfsdfdsfd == sdfsdfdsfd)
                            {

                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfmcmjje883478ijufsd3[i].sdf34324 == sdf34324)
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


        /// <summary>
        /// Runs on each 3-second tick. A timer that has been stopped is torn down without saving.
        /// </summary>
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

            // When the count reaches ToWait, the timer is dropped and the counters reset before
            // saving, so no countdown is left during the save. Passing false lets the save remove
            // this page from the pending list.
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

                this.fdgdsfg4342gf456435(false);
                return;
            }
            if (timer.IsEnabled == true)
            {
                // Otherwise the count grows by 2; ToWait shows how many ticks that takes.
                waitNum = waitNum + 2;
            }
        }
        #endregion

        /// <summary>
        /// Removes every entry for this instance from the pending list, then stops and drops the
        /// timer and resets the counters, so no delayed save runs for this page. The change flags
        /// are left as they are.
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
