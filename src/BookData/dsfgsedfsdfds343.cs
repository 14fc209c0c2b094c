/*
 * Holds one sub category of a library category: an ordered list of entries (name, ID, color) next
 * to a list of document objects, stored as an XML file named after the sub category's ID under
 * LocalApplicationData and a global folder name. Loading is lazy: many members call dfgshgddfgd
 * first, which fills both lists from the parallel arrays of a deserialized copy. dfgdsgdgff writes
 * the lists back through those arrays with one shared XmlSerializer under a static lock. Edits
 * schedule a save with dfgdsfg454fdg454, which starts a two-second DispatcherTimer and records
 * this instance in a global pending list until the save runs. The lock flag dfg4354gdfgfd, three
 * global exclusion lists and a selected-document ID with a cached index decide which operations go
 * ahead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Threading;
using SyleVia.Tab.Right;
using SyleVia.BookData;
using SyleVia.Resources.Languages;

namespace SyleVia.BookData
{
    [Serializable]
    public class dsfgsedfsdfds343
    {
        [XmlIgnore]
        public Boolean dsfsd3432df = false;

        /// <summary>
        /// Set only by the clone method, to the source instance's resolved folder name from
        /// dfsgrd4534fdg56435fgfd.
        /// </summary>
        [XmlIgnore]
        public String dsf32fg45dfd;
        /// <summary>
        /// Set by the clone method to the source's ID. sdfgdf4334fdgdfgfd treats it as the old name
        /// when it moves folders to the current ID and deletes the old index file.
        /// </summary>
        [XmlIgnore]
        public String sadf232dsfsd344dfds;

        public String sdfsfd34dsfds; // 库的ID

        public String dsfsdf34dsdsfd; // 分类的ID

        /// <summary>
        /// Read only by dfsgrd4534fdg56435fgfd, which prefers a folder named after the ID whenever
        /// that folder exists.
        /// </summary>
        public String sdfsty456gfhftgh; // directory name

        /// <summary>
        /// The four arrays are parallel and exist only for XML: dfgdsgdgff fills them just before
        /// serializing, and dfgshgddfgd reads them from the deserialized copy. Index i holds the
        /// encoded name, ID, document value fdgdf45345 and color of entry i of sdfsdf34dsfds.
        /// </summary>
        public String[] sdf45345fgfd;

        public String[] dfgsddsfd43;

        public String[] dfgdfggjhnfgdfgfd;

        public String[] fdgdf56453fgfdgfd;

        public Boolean dfg45fdgdfg45fdgdf;

        public Boolean dfg435fgdgdfgdf;

        /// <summary>
        /// Backing field of dfg4354gdfgfd; while it is true, loading and saving return at once.
        /// </summary>
        [XmlIgnore]
        private Boolean locked = false;

        /// <summary>
        /// Backing value of the selected document ID. It may name an ID absent from sdf34dsfsd; the
        /// selection getters then return null but leave this value in place.
        /// </summary>
        [XmlIgnore]
        public String dfg4543fdgfdgfd = null;

        /// <summary>
        /// 是否数据已经导入--内存
        /// </summary>
        [XmlIgnore]
        public Boolean dfgsdgdfgf = false;

        /// <summary>
        /// Cached position of the selected document in sdf34dsfsd, -1 until found. Each use
        /// re-checks the ID at that position, so a stale index only costs a linear scan.
        /// </summary>
        [XmlIgnore]
        private int idx = -1;

        /// <summary>
        /// Rough seconds since the save countdown began: set to 1 on start and raised by 2 on each
        /// two-second tick; 0 means no countdown is running.
        /// </summary>
        [XmlIgnore]
        private int saveElapsed = 0;
        /// <summary>
        /// Debounce timer for the automatic save; null when no save is pending.
        /// </summary>
        [XmlIgnore]
        private DispatcherTimer saveTimer = null;

        [XmlIgnore]
        public String fdg4dfsgdfgfd
        {
            get;
            set;
        }

        /// <summary>
        /// 分类id
        /// </summary>
        public String fdgs4dfgdfg
        {
            get;
            set;
        }

        /// <summary>
        /// Not serialized. Copied onto documents as fgfdgdfgfddf and checked against a global list
        /// that blocks saving this instance.
        /// </summary>
        [XmlIgnore]
        public String dfgsddfsgdgfd
        {
            get;
            set;
        }

        /// <summary>
        /// Not serialized. Copied onto documents as ghjntytyertre and checked against a second
        /// global list that blocks saving.
        /// </summary>
        [XmlIgnore]
        public String dfgs4354fgdfgdfgfd
        {
            get;
            set;
        }

        /// <summary>
        /// 该分类的背景色
        /// </summary>
        public String dfg34543fdgdfgfd
        {
            get;
            set;
        }

        /// <summary>
        /// Entries that give the documents their order. Saved arrays follow this list, not
        /// sdf34dsfsd, and insertion at a position and sorting act on it alone.
        /// </summary>
        [XmlIgnore]
        public List<sdf3423dsfsd> sdfsdf34dsfds = new List<SyleVia.BookData.sdf3423dsfsd>();

        /// <summary>
        /// 分类包含的 文档
        /// 
        /// </summary>
        [XmlIgnore]
        public List<dfsdfderew> sdf34dsfsd = new List<SyleVia.BookData.dfsdfderew>();

        [XmlIgnore]
        public List<String> sdfs543234dsfds = new List<String>();

        /// <summary>
        /// Setting copies the value onto each document; then true withdraws any pending save (timer
        /// stopped, instance removed from the pending list) and false schedules one. The field is
        /// assigned first because the scheduler returns early while locked.
        /// </summary>
        [XmlIgnore]
        public Boolean dfg4354gdfgfd
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;
                for (int i = 0; i < sdf34dsfsd.Count; i++)
                {
                    sdf34dsfsd[i].fgfdgdfgfd = value;
                }
                if (!value)
                {
                    dfgdsfg454fdg454();
                }
                else
                {
                    this.dfgsdfgfd454fgf();
                }
            }
        }        

        /// <summary>
        /// Resolves the folder name under the documents root: the ID when no directory name is
        /// stored or when root/library/category/ID exists, else the stored name. Example: stored
        /// "Old", ID "Sub1", folder Sub1 missing gives "Old". The empty setter drops assigned and
        /// deserialized values; with a setter present, XmlSerializer still writes the value to the
        /// file.
        /// </summary>
        public String dfsgrd4534fdg56435fgfd
        {
            get
            {
                if (sdfsty456gfhftgh == null)
                {
                    return fdgs4dfgdfg.ToString();
                }

                DirectoryInfo dir = new DirectoryInfo(System.IO.Path.Combine(
                    System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, sdfsfd34dsfds), dsfsdf34dsdsfd),
                    fdgs4dfgdfg));
                if (dir.Exists)
                {
                    return fdgs4dfgdfg.ToString();
                }
                return sdfsty456gfhftgh;
            }
            set
            {
            }
        }        

        /// <summary>
        /// 上次激活的文档id
        /// </summary>
        public String dfg435gfhdfgdfdgdf
        {
            get;
            set;
        }

        /// <summary>
        /// 当前选中的book
        /// </summary>
        [XmlIgnore]
        public String fdsg435hjghf56fgf
        {
            // Loads on first use. Returns the stored ID only when a document with that ID is in
            // sdf34dsfsd, trying the cached index before a full scan that refreshes it; if the
            // matched document's dfgdffdlgfdpp32mrbvcomo4er is false,
            // fgddgmopo45io300dfgbvcvji9045i34 is called on it first.
            get
            {
                if ( !dfgsdgdfgf)
                {
                    dfgshgddfgd();
                }
                if (sdf34dsfsd.Count == 0 || dfg4543fdgfdgfd == null)
                {
                    return null;
                }
                if (idx >= 0 && idx < sdf34dsfsd.Count
                        && sdf34dsfsd[idx].dsf3r3d == this.dfg4543fdgfdgfd)
                {
                    if ( !sdf34dsfsd[idx].dfgdffdlgfdpp32mrbvcomo4er)
                    {
                        sdf34dsfsd[idx].fgddgmopo45io300dfgbvcvji9045i34();
                    }
                    return this.dfg4543fdgfdgfd;
                }
                for (int i = 0; i < sdf34dsfsd.Count; i++)
                {
                    if (sdf34dsfsd[i].dsf3r3d == this.dfg4543fdgfdgfd)
                    {
                        idx = i;
                        if ( !sdf34dsfsd[i].dfgdffdlgfdpp32mrbvcomo4er)
                        {
                            sdf34dsfsd[i].fgddgmopo45io300dfgbvcvji9045i34();
                        }
                        return this.dfg4543fdgfdgfd;
                    }
                }
                return null;
            }
            set
            {
                // Before loading, or for null, the value is stored unchecked. dfgshgddfgd sets the
                // loaded flag before it assigns the saved selection, so that assignment takes the
                // checked path.
                if (value == null || !dfgsdgdfgf)
                {
                    this.dfg4543fdgfdgfd = value;
                    return;
                }
                Boolean flag = false;
                for (int i = 0; i < sdf34dsfsd.Count; i++)
                {
                    if (sdf34dsfsd[i].dsf3r3d == value)
                    {
                        this.dfg4543fdgfdgfd = value;
                        idx = i;
                        flag = true;
                        break;
                    }
                }
                // An unknown ID keeps the previous selection if it still matches a document, else
                // falls back to the first document, else null. Example: documents A and B, current
                // B: setting X keeps B; with a stale current Z it becomes A.
                if (flag == false)
                {
                    if (sdf34dsfsd.Count > 0)
                    {
                        for (int i = 0; i < sdf34dsfsd.Count; i++)
                        {
                            if (sdf34dsfsd[i].dsf3r3d == this.dfg4543fdgfdgfd)
                            {
                                idx = i;
                                flag = true;
                                break;
                            }
                        }
                        if (flag == false)
                        {
                            idx = 0;                            
                            dfg4543fdgfdgfd = sdf34dsfsd[0].dsf3r3d;
                        }                        
                    }
                    else
                    {
                        this.dfg4543fdgfdgfd = null;
                    }
                }                
            }
        }

        /// <summary>
        /// 当前选中的book
        /// </summary>
        [XmlIgnore]
        public dfsdfderew sdfgfds54fggdfgdfg454fgf
        {
            // Same lookup as the ID getter, but it compares against that property, so loading and
            // validation run through it, and it returns the document itself.
            get
            {
                if ( !dfgsdgdfgf)
                {
                    dfgshgddfgd();
                }
                if (this.dfg4543fdgfdgfd == null)
                {
                    return null;
                }
                if (idx >= 0 && idx < sdf34dsfsd.Count
                        && sdf34dsfsd[idx].dsf3r3d == this.fdsg435hjghf56fgf)
                {
                    if ( !sdf34dsfsd[idx].dfgdffdlgfdpp32mrbvcomo4er)
                    {
                        sdf34dsfsd[idx].fgddgmopo45io300dfgbvcvji9045i34();
                    }
                    return sdf34dsfsd[idx];
                }
                for (int i = 0; i < sdf34dsfsd.Count; i++)
                {
                    if (sdf34dsfsd[i].dsf3r3d == this.fdsg435hjghf56fgf)
                    {
                        idx = i;
                        if ( !sdf34dsfsd[i].dfgdffdlgfdpp32mrbvcomo4er)
                        {
                            sdf34dsfsd[i].fgddgmopo45io300dfgbvcvji9045i34();
                        }
                        return sdf34dsfsd[i];
                    }
                }
                return null;
            }
        }

        [XmlIgnore]
        public int Position = -1;

        /// <summary>
        /// One lock for all instances, so the file reads and writes below do not overlap across
        /// instances.
        /// </summary>
        [XmlIgnore]
        public static object dfgsdgdfgdf = new object();

        /// <summary>
        /// serializer
        /// </summary>
        [XmlIgnore]
        public static XmlSerializer xmlszr = XmlSerializer.FromTypes(new Type[] { typeof(dsfgsedfsdfds343) })[0];

        /// <summary>
        /// Threshold that saveElapsed must reach on a tick; it starts at 8, and repeated changes
        /// during a countdown can raise it.
        /// </summary>
        [XmlIgnore]
        private int saveDelay = 8;

        /// <summary>
        /// for 反射创建
        /// </summary>
        public dsfgsedfsdfds343()
        { }
        public dsfgsedfsdfds343(String Name, String ID, String Color)
        {
            this.fdg4dfsgdfgfd = Name;
            this.fdgs4dfgdfg = ID;

            // This assignment has no effect because the setter is empty; the getter derives the
            // value from sdfsty456gfhftgh and the ID. ID.ToString() throws if ID is null.
            this.dfsgrd4534fdg56435fgfd = ID.ToString();
            this.dfg34543fdgdfgfd = Color;
        }
        /// <summary>
        /// 初始化 设置平台分类数据
        /// </summary>
        public void dfgsdfg45435fgfd()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }
            // Each document receives this category's library, category, folder and ID values
            // before its own ujhiuinijkyugv877gg766ff runs.
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].kyuhj5efdrkj43234df23 = this.sdfsfd34dsfds;
                sdf34dsfsd[i].fgfdgdfgfddf = this.dfgsddfsgdgfd;
                sdf34dsfsd[i].jkhjhk54x45342543fdg3nyhj = this.dsfsdf34dsdsfd;
                sdf34dsfsd[i].ghjntytyertre = this.dfgs4354fgdfgdfgfd;
                sdf34dsfsd[i].jkhjg43543s435u6fhrf = this.dfsgrd4534fdg56435fgfd;
                sdf34dsfsd[i].ghfghfg545 = this.fdgs4dfgdfg;
                sdf34dsfsd[i].ujhiuinijkyugv877gg766ff();
            }           
        }

        /// <summary>
        /// Cancels a pending automatic save: removes this instance from the global pending list and
        /// discards the timer with its counters reset.
        /// </summary>
        public void dfgsdfgfd454fgf()
        {
            // Iterates backwards so RemoveAt does not skip the element that moves into the freed
            // slot; every occurrence is removed.
            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Count - 1; i >= 0; i--)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd[i] == this)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.RemoveAt(i);
                }
            }
            if (saveTimer != null)
            {
                saveTimer.Stop();
                this.saveElapsed = 0;
                saveDelay = 8;
                saveTimer = null;
            }
        }

        /// <summary>
        /// Schedules a debounced save unless this instance is excluded or locked. A first change
        /// starts a two-second timer; later changes during the countdown only keep this instance in
        /// the pending list and may lengthen the wait.
        /// </summary>
        public void dfgdsfg454fdg454()
        {
            // An entry in any of these three global lists suppresses saving; dfgdsgdgff repeats
            // the same test.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(this.dfgsddfsgdgfd)
                    || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(this.dfgs4354fgdfgdfgfd)
                        || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(this.fdgs4dfgdfg))
            {
                return;
            }

            if (this.dfg4354gdfgfd)
            {
                return;
            }


            if (saveTimer != null && saveTimer.IsEnabled && saveElapsed > 0)
            {
                Boolean IsInList = false;
                // Replaces any other instance with the same ID in the pending list, so only this
                // one is saved for that ID.
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd[i].fdgs4dfgdfg == this.fdgs4dfgdfg
                        && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd[i] != this)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.RemoveAt(i);
                    }
                }
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd[i] == this)
                    {
                        IsInList = true;
                        break;
                    }
                }
                if (!IsInList)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Add(this);                    
                }
                // Extends the wait while the remaining time is at most 8. Example: delay 8,
                // elapsed 1: 7 ≤ 8 gives 9; again 8 gives 10; then 9 > 8 stops, so the wait
                // reaches at most 9 beyond the current elapsed value.
                if (saveDelay - saveElapsed <= 8)
                {
                    saveDelay += 1;
                }
            }
            else if (saveTimer == null || !saveTimer.IsEnabled || saveElapsed == 0)
            {
                // This branch covers every case the first does not: no timer, a stopped timer, or
                // a zero count.
                if (saveTimer == null)
                {
                    saveTimer = new DispatcherTimer();
                }

                saveTimer.Interval = TimeSpan.FromSeconds(2);
                saveTimer.Tick += this.SaveTimer_Tick;
                // Starting at 1 makes later changes take the first branch (saveElapsed > 0) while
                // the timer runs.
                saveElapsed = 1;

                // Removes every pending entry with this ID, this instance included, then appends
                // this instance once.
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd[i].fdgs4dfgdfg == this.fdgs4dfgdfg)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.RemoveAt(i);
                    }
                }
                if ( !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Contains(this))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Add(this); 
                }
                saveTimer.Start();
            }
        }

        /// <summary>
        /// Counts toward the save. Trace from a fresh start (elapsed 1, delay 8): ticks raise it to
        /// 3, 5, 7 and 9, and the fifth tick, about ten seconds in, sees 9 ≥ 8, clears the timer
        /// and saves with false so the instance leaves the pending list on success.
        /// </summary>
        private void SaveTimer_Tick(object sender, EventArgs e)
        {
            if (saveTimer == null || !saveTimer.IsEnabled)
            {
                if (saveTimer != null)
                {
                    saveTimer.Stop();
                }
                saveElapsed = 0;
                saveDelay = 8;
                saveTimer = null;
            }
            else if (saveElapsed >= saveDelay)
            {
                saveTimer.Stop();
                saveElapsed = 0;
                saveDelay = 8;
                saveTimer = null;
                this.dfgdsgdgff(false);
            }
            else if (saveTimer.IsEnabled)
            {
                saveElapsed += 2;
            }
        }

        /// <summary>
        /// 保存分类下的文档信息 此处保存信息到ID.xml
        /// </summary>
        public void dfgdsgdgff(Boolean IsCalledBySettingManger)
        {
            // Writes the sub category to <ID>.xml in the library and category folders under
            // LocalApplicationData and the global folder name, creating those folders, unless
            // excluded or locked. It returns without writing when either parent ID is null.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(this.dfgsddfsgdgfd)
                    || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(this.dfgs4354fgdfgdfgfd)
                        || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(this.fdgs4dfgdfg))
            {
                return;
            }

            if (this.dfg4354gdfgfd)
            {
                return;
            }

            // Loads first. Otherwise an unloaded instance would write empty arrays over the file
            // on disk. A load that failed leaves the file as it is.
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }            
            if ( !dfgsdgdfgf)
            {
                return;
            }

            // The one-element array overload of Path.Combine returns its single path unchanged.
            String path = System.IO.Path.Combine(new String[]{System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3) });

            if (sdfsfd34dsfds != null)
            {
                path = System.IO.Path.Combine(path, sdfsfd34dsfds);
            }
            else
            {
                return;
            }
            DirectoryInfo libDir = new DirectoryInfo(path);
            if (!libDir.Exists)
            {
                libDir.Create();
            }

            if (dsfsdf34dsdsfd != null)
            {
                path = System.IO.Path.Combine(path, dsfsdf34dsdsfd);
            }
            else
            {
                return;
            }


            DirectoryInfo catDir = new DirectoryInfo(path);
            if (!catDir.Exists)
            {
                catDir.Create();
            }

            path = System.IO.Path.Combine(path, fdgs4dfgdfg + ".xml");

            FileInfo file = new FileInfo(path);

            // Stores the current selection as the last-active ID so the next load can restore it;
            // the getter yields null when the selection is not among the documents.
            this.dfg435gfhdfgdfdgdf = this.fdsg435hjghf56fgf;

            try
            {
                // The data is serialized in memory first; the old file is deleted only when that
                // succeeded. All exceptions are swallowed, and nothing reports them.
                sdf45345fgfd = new String[sdf34dsfsd.Count];
                dfgsddsfd43 = new String[sdf34dsfsd.Count];
                dfgdfggjhnfgdfgfd = new String[sdf34dsfsd.Count];
                fdgdf56453fgfdgfd = new String[sdf34dsfsd.Count];

                // Names go through DecodeName then EncodeName, so a name stored already encoded is
                // not encoded twice. Example: "My Book" and "My_x0020_Book" both become
                // "My_x0020_Book". A null name leaves its slot null, and loading skips that entry.
                for (int i = 0; i < sdf34dsfsd.Count; i++)
                {
                    this.dfgsddsfd43[i] = this.sdfsdf34dsfds[i].ID;
                    if (sdfsdf34dsfds[i].Name != null)
                    {
                        this.sdf45345fgfd[i] = System.Xml.XmlConvert.EncodeName(System.Xml.XmlConvert.DecodeName(sdfsdf34dsfds[i].Name));
                    }
                    this.fdgdf56453fgfdgfd[i] = sdfsdf34dsfds[i].Color;
                    // Finds the document with entry i's ID so its fdgdf45345 lands at the same
                    // index as the entry.
                    for (int j = 0; j < sdf34dsfsd.Count; j++)
                    {
                        if (sdf34dsfsd[j].dsf3r3d == this.dfgsddsfd43[i])
                        {
                            this.dfgdfggjhnfgdfgfd[i] = sdf34dsfsd[j].fdgdf45345;
                            break;
                        }
                    }
                }


                // The static lock keeps another instance from reading or writing a file during the
                // delete and rewrite.
                lock (dfgsdgdfgdf)
                {
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        if (xmlszr != null)
                        {
                             xmlszr.Serialize(buffer, this);
                        }
                        if (file.Exists)
                        {
                            file.Delete();
                        }
                        using (Stream stream = new FileStream(path, 
                            FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            buffer.WriteTo(stream);
                        }
                    }
                }
            }
            catch
            {
                // The sub category stays in the pending list so the save can run again.
                return;
            }

            // Callers passing true leave the pending list unchanged; all others drop this instance
            // from it once the file is written.
            if ( !IsCalledBySettingManger && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Contains(this))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfmmn883uijijsfd8834sd.Remove(this);
            }
        }

        /// <summary>
        /// 重定位所有文档
        /// </summary>
        public void dfgdfg44fgfdgf(Boolean IsReID)
        {
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].dsfgjoeorewo939jndsf93sdf32(IsReID);
            }
        }

        /// <summary>
        /// Finds the number for the next untitled name: collects N from entry names made of
        /// Strings.Untitled, one separator and an integer, then returns the first gap in the sorted
        /// numbers or one past the largest.
        /// </summary>
        public int fdsg456345fgdggdfdf()
        {
            List<int> lst = new List<int>();
            for (int i = 0; i < sdfsdf34dsfds.Count; i++)
            {
                if (sdfsdf34dsfds[i].Name.Contains(Strings.Untitled))
                {
                    // Splitting on space, comma, period, colon or tab must give exactly two parts,
                    // so names with further text are ignored.
                    String[] strArry = sdfsdf34dsfds[i].Name.Split(new char[] { ' ', ',', '.', ':', '\t' });
                    int idx = -1;
                    if (strArry.Length == 2 && strArry[0].Trim() == Strings.Untitled && Int32.TryParse(strArry[1].Trim(), out idx))
                    {
                        if (!lst.Contains(idx))
                        {
                            lst.Add(idx);
                        }
                    }
                }
            }
            // Example: numbers 0, 1 and 3 return 2 at i = 2; 1 and 2 return 0; 0 and 1 return 2;
            // no untitled names return 0.
            lst.Sort();       
            for (int i = 0; i < lst.Count; i++)
            {
                if (i != lst[i])
                {
                    return i;
                }
            }
            if (lst.Count > 0)
            {
                return lst[lst.Count - 1] + 1;
            }
            return 0;
        }

        /// <summary>
        /// 获取分类下的所有文档信息
        /// </summary>
        public void dfgshgddfgd()
        {
            // Loads the sub category from its XML file once; returns at once while locked or after
            // an earlier load.
            if (dfgsdgdfgf || this.dfg4354gdfgfd)
            {
                return;
            }
            // The flag is set before any work so nested calls made while loading, such as the
            // selection setter below, return immediately. With a null library or category ID, or
            // no file, the instance stays marked loaded with its lists as they were.
            dfgsdgdfgf = true;
            String path = System.IO.Path.Combine(new String[]{System.IO.Path.Combine( 
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3) });

            if (sdfsfd34dsfds != null)
            {
                path = System.IO.Path.Combine(path, sdfsfd34dsfds);
            }
            else
            {
                return;
            }

            if (dsfsdf34dsdsfd != null)
            {
                path = System.IO.Path.Combine(path, dsfsdf34dsdsfd);
            }
            else
            {
                return;
            }
            path = System.IO.Path.Combine(path, fdgs4dfgdfg + ".xml");

            FileInfo file1 = new FileInfo(path);
            if ( !file1.Exists)
            {                
                dfgsdgdfgf = true;
                return;
            }            
            try
            {
                lock (dfgsdgdfgdf)
                {
                    using (Stream strm = new FileStream(path, FileMode.Open, 
                        FileAccess.Read, FileShare.Read))
                    {
                        // An empty file is skipped and still counts as loaded.
                        if (xmlszr != null && strm != null && strm.CanRead && strm.Length > 0)
                        {                            
                            // DTD processing is prohibited and no resolver is set, so no DTD is
                            // processed and no external resources are fetched.
                            dsfgsedfsdfds343 obj = (dsfgsedfsdfds343)xmlszr.Deserialize(XmlReader.Create(strm, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                            if (obj != null)
                            {
                                this.sdf34dsfsd.Clear();
                                this.sdfsdf34dsfds.Clear();
                                List<String> lst = new List<string>();
                                // Rebuilds both lists from index i of the four arrays. If the file
                                // lacks the ID array, reading its length throws and the catch
                                // leaves the instance unloaded.
                                for (int i = 0; i < obj.dfgsddsfd43.Length; i++)
                                {
                                    if (obj.sdf45345fgfd[i] != null)
                                    {
                                        sdf3423dsfsd scs = new sdf3423dsfsd(
                                            System.Xml.XmlConvert.DecodeName(System.Xml.XmlConvert.DecodeName(obj.sdf45345fgfd[i])), obj.dfgsddsfd43[i]);
                                        scs.Color = obj.fdgdf56453fgfdgfd[i];

                                        dfsdfderew bk = new dfsdfderew(scs.Name, obj.dfgsddsfd43[i],
                                             obj.dfgdfggjhnfgdfgfd[i], obj.fdgdf56453fgfdgfd[i]);
                                        bk.kyuhj5efdrkj43234df23 = this.sdfsfd34dsfds;
                                        bk.jkhjhk54x45342543fdg3nyhj = this.dsfsdf34dsdsfd;
                                        bk.jkhjg43543s435u6fhrf = this.dfsgrd4534fdg56435fgfd;
                                        bk.fgfdgdfgfddf = this.dfgsddfsgdgfd;
                                        bk.ghjntytyertre = this.dfgs4354fgdfgdfgfd;
                                        bk.ghfghfg545 = this.fdgs4dfgdfg;
                                        // Entries whose ID was already read are skipped, so a
                                        // duplicated ID keeps only its first occurrence.
                                        if (!lst.Contains(scs.ID) 
                                            && !this.sdf34dsfsd.Contains(bk) 
                                            && !this.sdfsdf34dsfds.Contains(scs))
                                        {
                                            lst.Add(scs.ID);
                                            Boolean flag = false;
                                            for (int l = 0; l < this.sdf34dsfsd.Count; l++)
                                            {
                                                if (this.sdf34dsfsd[l].dsf3r3d == scs.ID)
                                                {
                                                    flag = true;
                                                    break;
                                                }
                                            }
                                            if (!flag)
                                            {
                                                this.sdfsdf34dsfds.Add(scs);
                                                this.sdf34dsfsd.Add(bk);

                                                // Only the document saved as last active gets
                                                // fgddgmopo45io300dfgbvcvji9045i34 here.
                                                if (bk.dsf3r3d == obj.dfg435gfhdfgdfdgdf
                                                   && !bk.dfgdffdlgfdpp32mrbvcomo4er)
                                                {
                                                    bk.fgddgmopo45io300dfgbvcvji9045i34();
                                                }
                                            }                                            
                                        }
                                    }
                                }
                                // Restores the saved selection through the checked setter, which
                                // falls back to the first document if that ID was not loaded.
                                if (obj.dfgsddsfd43.Length != 0)
                                {
                                    this.fdsg435hjghf56fgf = obj.dfg435gfhdfgdfdgdf;
                                }
                                // Records the file path in a global list, once per path.
                                if ( !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Contains(path))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Add(path);
                                }                                
                            }
                        }                        
                    }
                }
                dfgsdgdfgf = true;
            }
            catch
            {                
                // A failed read clears the flag so the next access tries again; both lists may
                // keep partial content from the failed attempt.
                dfgsdgdfgf = false;
            }
        }        

        /// <summary>
        /// 添加一篇文档
        /// </summary>
        public dfsdfderew dfgsdf43543ghftgdf(String Name, String OriginalFileName, String LibID, String TopCatID)
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }            

            DateTime dt = DateTime.Now;
            // New document ID: "Book", a random number, the current tick count and another random
            // number, passed through stringClean.CleanId.
            String ts = "Book" + drfreew.NextRandomNumber + dt.Ticks.ToString() + drfreew.NextRandomNumber;
            ts = stringClean.CleanId(ts);
            sdf3423dsfsd ss = new sdf3423dsfsd(Name, ts);
            dfsdfderew dc = new dfsdfderew(Name, ts, OriginalFileName, null);

            dc.fgfdgdfgfddf = LibID;
            dc.ghjntytyertre = TopCatID;
            dc.ghfghfg545 = this.fdgs4dfgdfg;
            dc.fdgdf45345 = OriginalFileName;
            dc.kyuhj5efdrkj43234df23 = this.sdfsfd34dsfds;
            dc.jkhjhk54x45342543fdg3nyhj = this.dsfsdf34dsdsfd;
            dc.jkhjg43543s435u6fhrf = this.dfsgrd4534fdg56435fgfd;
            dc.fdg4357i7nbvn23865 = 100;           

            // The document goes in before the selection is set, because the loaded setter only
            // accepts IDs found in sdf34dsfsd. It becomes selected when nothing valid is selected
            // or it is the only document.
            sdf34dsfsd.Add(dc);
            if (fdsg435hjghf56fgf == null || sdf34dsfsd.Count == 1)
            {
                fdsg435hjghf56fgf = dc.dsf3r3d; 
            }
            // The entry is appended, so the new document is last in the saved order.
            this.sdfsdf34dsfds.Add(ss);

            dc.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            return dc;            
        }

        /// <summary>
        /// 清除不能点击的文档
        /// </summary>
        public void fdg4543hdxcr342()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            } 
            // Calls sjdfjk32492398889sdfji3248sdfuiu342 on each document for which either
            // fgh43486bgrd4 or fgh5776gf33 is false.
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                if ( !sdf34dsfsd[i].fgh43486bgrd4 || !sdf34dsfsd[i].fgh5776gf33)
                {
                    sdf34dsfsd[i].sjdfjk32492398889sdfji3248sdfuiu342();
                }
            }
        }

        /// <summary>
        /// 清除missing文档
        /// </summary>
        public void dfgs43gfgh45()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            } 
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].jkdfppo3por3kjldfksdf00342jdf00203();
            }
        }

        /// <summary>
        /// Loads if needed, then forwards the call to each document; dfsg4534fdgdf below does the
        /// same with another document method.
        /// </summary>
        public void sgff45fdgfd()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            } 
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].asdfaij32483dsfhuhu2343298s9fj234();
            }
        }

        public void dfsg4534fdgdf()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }  
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].afdsjiu3249098udf8u8u324hjjdfhhu234();
            }
        }

        /// <summary>
        /// 添加 被分享的文档
        /// </summary>
        public void dsgdf43543fgfd(dfsdfderew bk)
        {            
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }
            // The entry takes its name and ID from the document; the document is then rebound to
            // this sub category before its two methods run.
            sdf3423dsfsd ss = new SyleVia.BookData.sdf3423dsfsd(bk.sdfsdfe, bk.dsf3r3d);
            bk.fgfdgdfgfddf = this.dfgsddfsgdgfd;
            bk.ghjntytyertre = this.dfgs4354fgdfgdfgfd;
            bk.ghfghfg545 = this.fdgs4dfgdfg;
            bk.kyuhj5efdrkj43234df23 = this.sdfsfd34dsfds;
            bk.jkhjhk54x45342543fdg3nyhj = this.dsfsdf34dsdsfd;
            bk.jkhjg43543s435u6fhrf = this.dfsgrd4534fdg56435fgfd;
            bk.ujhiuinijkyugv877gg766ff();
            bk.afdsjiu3249098udf8u8u324hjjdfhhu234();
            bool IsFound = false;
            // A document whose ID is already present is not added again, but it is still rebound
            // and may still get an entry.
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                if (sdf34dsfsd[i].dsf3r3d == bk.dsf3r3d)
                {
                    IsFound = true;
                    break;
                }
            }
            if ( !IsFound)
            {
                this.sdf34dsfsd.Add(bk);
            }

            if (fdsg435hjghf56fgf == null || sdf34dsfsd.Count == 1)
            {
                fdsg435hjghf56fgf = bk.dsf3r3d;
            }
            if ( !this.sdfsdf34dsfds.Contains(ss))
            {
                // A non-negative Position is clamped to 0..Count and written back. Example:
                // Position 10 with 3 entries inserts at 3 and sets Position to 3; a negative
                // Position appends.
                if (bk.Position >= 0)
                {
                    bk.Position = Math.Max(0, bk.Position);
                    bk.Position = Math.Min(bk.Position, this.sdfsdf34dsfds.Count);
                    this.sdfsdf34dsfds.Insert(bk.Position, ss);
                }
                else
                {
                    this.sdfsdf34dsfds.Add(ss);
                }
            }
            bk.asfdsajiu32488dsfjij3i4j238udsfu32423df();
        }

        /// <summary>
        /// Lists document IDs in sdf34dsfsd order; does not load first.
        /// </summary>
        public List<String> fdgdf454fdre()
        {
            List<String> re = new List<String>();
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                re.Add(sdf34dsfsd[i].dsf3r3d);
            }
            return re;
        }

        /// <summary>
        /// Returns a new list of the same document objects, so callers can change the list without
        /// changing sdf34dsfsd; does not load first.
        /// </summary>
        public List<dfsdfderew> fgfdgfd4543fdgfd()
        {
            List<dfsdfderew> re = new List<dfsdfderew>();
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                re.Add(sdf34dsfsd[i]);
            }
            return re;
        }

        /// <summary>
        /// Creates a document from a file in this sub category's documents folder: the file is
        /// renamed to "&lt;new ID&gt;.pdf", and the document records whether that worked before it
        /// is handed to the import call.
        /// </summary>
        public dfsdfderew fgdfgfddgfd(String Name, String FileName)
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }            
            DateTime dt = DateTime.Now;
            String ts = "Book" + drfreew.NextRandomNumber + dt.Ticks.ToString() + drfreew.NextRandomNumber;
            ts = stringClean.CleanId(ts);
            Boolean Success = false;
            if (FileName != null)
            {
                // The folder is the documents root, then library ID, category ID and the resolved
                // folder name from dfsgrd4534fdg56435fgfd.
                String folder = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, sdfsfd34dsfds), dsfsdf34dsdsfd), dfsgrd4534fdg56435fgfd);
                String source = System.IO.Path.Combine(folder, FileName);
                String target = System.IO.Path.Combine(folder, ts.ToString() + ".pdf");
                try
                {
                    FileInfo fi1 = new FileInfo(source);
                    if (fi1 != null && fi1.Exists)
                    {
                        // Any exception, such as an existing target, is swallowed and leaves
                        // Success false; the document is still created and added.
                        fi1.MoveTo(target);
                        FileInfo fi2 = new FileInfo(target);
                        if (fi2 != null && fi2.Exists)
                        {
                            Success = true;
                        }
                    }
                }
                catch
                {
                }
            }
            dfsdfderew bk = new dfsdfderew(Name, ts, FileName, null);
            if (bk == null)
            {
                return null;
            }
            bk.gfhfghgf545 = Success;
            sdf3423dsfsd ss = new sdf3423dsfsd(Name, ts);
            bk.fgfdgdfgfddf = this.dfgsddfsgdgfd;
            bk.ghjntytyertre = this.dfgs4354fgdfgdfgfd;
            bk.ghfghfg545 = this.fdgs4dfgdfg;
            bk.kyuhj5efdrkj43234df23 = this.sdfsfd34dsfds;
            bk.jkhjhk54x45342543fdg3nyhj = this.dsfsdf34dsdsfd;
            bk.jkhjg43543s435u6fhrf = this.dfsgrd4534fdg56435fgfd;

            // fdgdf45345 keeps the file name given by the caller even when the file was renamed.
            bk.fdgdf45345 = FileName;
            bk.fdg4357i7nbvn23865 = 100;           
            bk.fgdf4543bb78i5fxfcve = false;
            bk.fgh43486bgrd4 = false;

            sdf34dsfsd.Add(bk);
            this.sdfsdf34dsfds.Add(ss);

            bk.asfdsajiu32488dsfjij3i4j238udsfu32423df();

            if (fdsg435hjghf56fgf == null || sdf34dsfsd.Count == 1)
            {
                fdsg435hjghf56fgf = bk.dsf3r3d;
            }
            bk.fghfdg54645ghfg = false;
            // Hands the new document to the global import routine inside an ImportFileArg.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg()
            {
                BookList = { bk }
            });
            return bk;
        }

        /// <summary>
        /// Loads if needed, then calls jkdfppo3por3kjldfksdf00342jdf00203 on each document, as
        /// dfgs43gfgh45 does.
        /// </summary>
        public void dfgdfg44fdgfd()
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].jkdfppo3por3kjldfksdf00342jdf00203();
            }
        }

        /// <summary>
        /// Removes the entry and document with this ID, moving the selection to a neighbouring
        /// entry first.
        /// </summary>
        public void dgf43dfg435324fdgd(String id)
        {
            if ( !dfgsdgdfgf)
            {
                dfgshgddfgd();
            }
            for (int i = 0; i < sdfsdf34dsfds.Count; i++)
            {
                if (sdfsdf34dsfds[i].ID == id)
                {
                    // Prefers the previous entry, then the next. Example: entries A, B, C:
                    // removing B selects A, removing A selects B, removing the only entry clears
                    // it. The selection is set while the document is still listed.
                    if (i - 1 >= 0)
                    {
                        fdsg435hjghf56fgf = sdfsdf34dsfds[i - 1].ID;
                    }
                    else if (i + 1 < sdfsdf34dsfds.Count)
                    {
                        fdsg435hjghf56fgf = sdfsdf34dsfds[i + 1].ID;
                    }
                    else
                    {
                        sdfsdf34dsfds.RemoveAt(i);
                        fdsg435hjghf56fgf = null;
                        break;
                    }                    
                    sdfsdf34dsfds.RemoveAt(i);
                    break;
                }
            }
            // Clears the selection once no entries remain, even if the ID was not found.
            if (sdfsdf34dsfds.Count == 0)
            {
                fdsg435hjghf56fgf = null;
            }
            // The document gets jkdfppo3por3kjldfksdf00342jdf00203 before it leaves the list; only
            // the first match is removed.
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                if (sdf34dsfsd[i].dsf3r3d == id)
                {
                    sdf34dsfsd[i].jkdfppo3por3kjldfksdf00342jdf00203();                    
                    sdf34dsfsd.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves stored data from the old ID in sadf232dsfsd344dfds to the current ID: renames the
        /// settings folder and the documents folder, deletes the old ID's index file, lets each
        /// document update, then saves.
        /// </summary>
        public void sdfgdf4334fdgdfgfd()
        {
            String path = System.IO.Path.Combine(new String[]{System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3)});

            if (sdfsfd34dsfds != null)
            {
                path = System.IO.Path.Combine(path, sdfsfd34dsfds);
            }
            else
            {
                return;
            }

            DirectoryInfo libDir = new DirectoryInfo(path);
            if ( !libDir.Exists)
            {
                libDir.Create();
            }

            if (dsfsdf34dsdsfd != null)
            {
                path = System.IO.Path.Combine(path, dsfsdf34dsdsfd);
            }
            else
            {
                return;
            }
            DirectoryInfo catDir = new DirectoryInfo(path);
            if ( !catDir.Exists)
            {
                catDir.Create();
            }

            // Needs both the current ID and the old ID; without them only the parent folders are
            // created.
            if (fdgs4dfgdfg == null || sadf232dsfsd344dfds == null)
            {
                return;
            }

            String oldDir = System.IO.Path.Combine(path, sadf232dsfsd344dfds);
            String newDir = System.IO.Path.Combine(path, fdgs4dfgdfg);
            DirectoryInfo fi = new DirectoryInfo(oldDir);
            if (fi.Exists)
            {
                try
                {
                    // A failed move, for example when the target folder exists, is ignored and the
                    // steps below still run.
                    fi.MoveTo(newDir);
                }
                catch
                {
                }
            }            

            String docPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
            if (sdfsfd34dsfds != null)
            {
                docPath = System.IO.Path.Combine(docPath, sdfsfd34dsfds);
            }
            else
            {
                return;
            }
            DirectoryInfo docLibDir = new DirectoryInfo(docPath);
            if ( !docLibDir.Exists)
            {
                docLibDir.Create();
            }

            if (dsfsdf34dsdsfd != null)
            {
                docPath = System.IO.Path.Combine(docPath, dsfsdf34dsdsfd);
            }
            else
            {
                return;
            }
            DirectoryInfo docCatDir = new DirectoryInfo(docPath);
            if ( !docCatDir.Exists)
            {
                docCatDir.Create();
            }

            if (sadf232dsfsd344dfds == null)
            {
                return;
            }

            String oldDocDir = System.IO.Path.Combine(docPath, sadf232dsfsd344dfds);
            String newDocDir = System.IO.Path.Combine(docPath, fdgs4dfgdfg);
            DirectoryInfo oldDocDirInfo = new DirectoryInfo(oldDocDir);
            if (oldDocDirInfo.Exists)
            {
                try
                {
                    oldDocDirInfo.MoveTo(newDocDir);
                }
                catch
                {
                }
            }

            // The index path skips a null library or category level rather than returning.
            String indexPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
            if (sdfsfd34dsfds != null)
            {
                indexPath = System.IO.Path.Combine(indexPath, sdfsfd34dsfds);
            }
            if (dsfsdf34dsdsfd != null)
            {
                indexPath = System.IO.Path.Combine(indexPath, dsfsdf34dsdsfd);
            }
            indexPath = System.IO.Path.Combine(indexPath, sadf232dsfsd344dfds + ".xml");

            FileInfo indexFile = new FileInfo(indexPath);
            if (indexFile.Exists)
            {
                try
                {
                    indexFile.Delete();
                }
                catch
                {
                }
            }

            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                sdf34dsfsd[i].sdfsdfdsjjh3234890890dsfjkj4i3j23();
            }

            // The save writes <current ID>.xml into the same category folder that holds the
            // renamed folder.
            this.dfgdsgdgff(false);
        }

        /// <summary>
        /// Gives the sub category a fresh ID and lets every document take a new ID, keeping entries
        /// and selection in step.
        /// </summary>
        public void dfgds4dfg346554fdgh(List<String> idlst)
        {
            DateTime dt = DateTime.Now;
            String ts = "Subcat" + drfreew.NextRandomNumber + dt.Ticks.ToString() + drfreew.NextRandomNumber;
            ts = stringClean.CleanId(ts);
            if (idlst != null && idlst.Count > 0)
            {
                // Regenerates until the ID is not in idlst; a null or empty idlst skips the check.
                while (idlst.Contains(ts))
                {
                    dt = DateTime.Now;
                    ts = "Subcat" + drfreew.NextRandomNumber + dt.Ticks.ToString() + drfreew.NextRandomNumber;
                    ts = stringClean.CleanId(ts);
                }
            }
            this.fdgs4dfgdfg = ts;            

            // The selection is read before the loop because documents change ID inside it.
            String cs = fdsg435hjghf56fgf;
            List<String> idslst = new List<String>();
            for (int i = 0; i < sdf34dsfsd.Count; i++)
            {
                String cid = sdf34dsfsd[i].dsf3r3d;                
                // Each document receives the IDs collected so far from earlier documents, and its
                // resulting ID is added to that list.
                sdf34dsfsd[i].sdfsji3249839809dsjjfikjj32894dsfs(idslst);
                if ( !idslst.Contains(sdf34dsfsd[i].dsf3r3d))
                {
                    idslst.Add(sdf34dsfsd[i].dsf3r3d);
                }
                for (int j = 0; j < sdfsdf34dsfds.Count; j++)
                {
                    if (sdfsdf34dsfds[j].ID == cid)
                    {
                        // The entry with the old ID takes the new one; if it was selected the
                        // selection follows, which the setter accepts since the document already
                        // carries the new ID.
                        if (sdfsdf34dsfds[j].ID == cs)
                        {
                            fdsg435hjghf56fgf = sdf34dsfsd[i].dsf3r3d;
                        }
                        sdfsdf34dsfds[j].ID = sdf34dsfsd[i].dsf3r3d;
                        break;
                    }
                }
            }
            // Schedules a debounced save of the renumbered lists.
            dfgdsfg454fdg454();
        }

        /// <summary>
        /// 排序分类下的文档
        /// </summary>
        public void sgfdfg4df5634dfg43()
        {
            // Uses the entries' own comparison; sdf34dsfsd keeps its order, but the saved arrays
            // follow the sorted entries.
            this.sdfsdf34dsfds.Sort();
        }

        /// <summary>
        /// 分享使用 获取克隆副本
        /// </summary>
        public dsfgsedfsdfds343 fdgdfg4534d43d43()
        {
            // Builds a copy for sharing after loading this instance; the copy gets new lists
            // rather than the original's.
            this.dfgshgddfgd();
            dsfgsedfsdfds343 cm = new dsfgsedfsdfds343();
            cm.fdgs4dfgdfg = this.fdgs4dfgdfg;
            cm.fdg4dfsgdfgfd = this.fdg4dfsgdfgfd;
            cm.sdfsfd34dsfds = this.sdfsfd34dsfds;
            cm.dsfsdf34dsdsfd = this.dsfsdf34dsdsfd;
            // No effect: the setter is empty, and the copy computes this value from its own
            // fields.
            cm.dfsgrd4534fdg56435fgfd = cm.fdgs4dfgdfg.ToString();
            cm.dfg34543fdgdfgfd = this.dfg34543fdgdfgfd;
            cm.sdf34dsfsd.Capacity = this.sdf34dsfsd.Count + 2;
            cm.sdfsdf34dsfds.Capacity = this.sdfsdf34dsfds.Count + 2;
            // The copy remembers the source's folder name and ID; sdfgdf4334fdgdfgfd uses that ID
            // as the old name once the copy has a new ID.
            cm.dsf32fg45dfd = this.dfsgrd4534fdg56435fgfd;
            cm.sadf232dsfsd344dfds = this.fdgs4dfgdfg;
            for (int i = 0; i < this.sdf34dsfsd.Count; i++)
            {
                // Documents are copied by afsaji324923989sdfjkjjksdjf93942 and rebound to the
                // copy; dfgsddfsgdgfd and dfgs4354fgdfgdfgfd are not copied, so the copied
                // documents get null for them.
                dfsdfderew obj = this.sdf34dsfsd[i].afsaji324923989sdfjkjjksdjf93942();
                if (obj != null)
                {
                    obj.kyuhj5efdrkj43234df23 = cm.sdfsfd34dsfds;
                    obj.jkhjhk54x45342543fdg3nyhj = cm.dsfsdf34dsdsfd;
                    obj.jkhjg43543s435u6fhrf = cm.dfsgrd4534fdg56435fgfd;
                    obj.fgfdgdfgfddf = cm.dfgsddfsgdgfd;
                    obj.ghjntytyertre = cm.dfgs4354fgdfgdfgfd;
                    obj.ghfghfg545 = cm.fdgs4dfgdfg;
                    cm.sdf34dsfsd.Add(obj);
                }
                // The entry at the same index is copied even when the document copy is null, so
                // the entry count follows the document count.
                sdf3423dsfsd entry = new SyleVia.BookData.sdf3423dsfsd(this.sdfsdf34dsfds[i].Name,
                    this.sdfsdf34dsfds[i].ID);
                entry.Color = this.sdfsdf34dsfds[i].Color;
                cm.sdfsdf34dsfds.Add(entry);
            }
            // The copy is not yet marked loaded, so the setter stores the ID unchecked; marking it
            // loaded afterwards keeps a later dfgshgddfgd from replacing the copied lists with
            // file contents.
            cm.fdsg435hjghf56fgf = this.fdsg435hjghf56fgf;
            cm.dfgsdgdfgf = true;
            return cm;
        }
    }
}
