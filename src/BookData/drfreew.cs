using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace SyleVia.BookData
{
    /// <summary>
    /// One library. Its top categories are kept in &lt;local app data&gt;/&lt;folder&gt;/&lt;id&gt;.xml as
    /// parallel arrays of names, ids, colours and folder names, loaded and saved the way
    /// fds43r45342dd keeps its sub categories.
    /// </summary>
    public class drfreew
    {
        public static XmlSerializer xmlszr = XmlSerializer.FromTypes(new[] { typeof(drfreew) })[0];

        public static object dfgfd4534657ghgfgf = new object();

        static Random rnd = new Random();

        /// <summary>
        /// A random number used to build ids.
        /// </summary>
        public static int NextRandomNumber
        {
            get { lock (rnd) return rnd.Next(100000); }
        }

        public string[] TopCatNames = null;
        public string[] TopCatIDs = null;
        public string[] TopCatColors = null;
        public string[] TopCatFolders = null;
        public string SelectedTopCatID { get; set; }

        [XmlIgnore]
        public string sdf3423dsfsdf = null;
        [XmlIgnore]
        public string dsfsfsdf = null;
        [XmlIgnore]
        public string dsfsfds = null;
        [XmlIgnore]
        public bool sdfsdfsd = false;
        [XmlIgnore]
        public int sdfs454325fgf = -1;

        [XmlIgnore]
        public List<sdf3423dsfsd> sdf3423dsfgefs = new List<sdf3423dsfsd>();
        [XmlIgnore]
        public List<fds43r45342dd> sdf34e23fds = new List<fds43r45342dd>();

        [XmlIgnore]
        string selectedId = null;
        [XmlIgnore]
        int idx;
        [XmlIgnore]
        bool locked = false;
        [XmlIgnore]
        Int32 elapsedSeconds = 0;
        [XmlIgnore]
        Int32 saveDelaySeconds = 8;
        [XmlIgnore]
        DispatcherTimer saveTimer = null;

        public drfreew()
        {
        }

        public drfreew(string name, string id, string color)
        {
            sdf3423dsfsdf = name;
            dsfsfsdf = id;
            dsfsfds = color;
        }

        /// <summary>
        /// The library folder name under both roots.
        /// </summary>
        [XmlIgnore]
        public string sdf3432gfsdf
        {
            get { return dsfsfsdf; }
        }

        /// <summary>
        /// Locks the library and its top categories; unlocking schedules a save, locking cancels
        /// a pending one.
        /// </summary>
        [XmlIgnore]
        public bool h45324ewdfsd
        {
            get { return locked; }
            set
            {
                locked = value;
                for (int a = 0; a < sdf34e23fds.Count; a++) sdf34e23fds[a].asdf32fgdsfgfd = value;
                if (value == false) rte4rtertre(); else dfgdsas3423fgfd();
            }
        }

        /// <summary>
        /// Id of the selected top category.
        /// </summary>
        [XmlIgnore]
        public string y4543dsfs3432dfd
        {
            get
            {
                if (sdfsdfsd == false) kjfgh34fgdhhgf();
                if (sdf34e23fds.Count == 0 || selectedId == null) return null;
                if (idx >= 0 && idx < sdf34e23fds.Count && sdf34e23fds[idx].adfs234dfsdfd == selectedId)
                {
                    if (sdf34e23fds[idx].hb4523dsdfds == false) sdf34e23fds[idx].fghfgh443rfgrnuy56tgh();
                    return selectedId;
                }
                for (int a = 0; a < sdf34e23fds.Count; a++)
                {
                    if (sdf34e23fds[a].adfs234dfsdfd == selectedId)
                    {
                        idx = a;
                        if (sdf34e23fds[a].hb4523dsdfds == false) sdf34e23fds[a].fghfgh443rfgrnuy56tgh();
                        return selectedId;
                    }
                }
                return null;
            }
            set
            {
                if (value == null || sdfsdfsd == false)
                {
                    selectedId = value;
                    return;
                }
                for (int a = 0; a < sdf34e23fds.Count; a++)
                {
                    if (sdf34e23fds[a].adfs234dfsdfd == value)
                    {
                        selectedId = value;
                        idx = a;
                        return;
                    }
                }
                // An unknown id keeps the current selection if it is still there, else the first
                // top category is selected, else none.
                for (int a = 0; a < sdf34e23fds.Count; a++)
                {
                    if (sdf34e23fds[a].adfs234dfsdfd == selectedId)
                    {
                        idx = a;
                        return;
                    }
                }
                if (sdf34e23fds.Count > 0)
                {
                    idx = 0;
                    selectedId = sdf34e23fds[0].adfs234dfsdfd;
                }
                else selectedId = null;
            }
        }

        /// <summary>
        /// The selected top category.
        /// </summary>
        [XmlIgnore]
        public fds43r45342dd dsfsdfs33qdcgdfds
        {
            get
            {
                string id = y4543dsfs3432dfd;
                if (id == null) return null;
                if (idx >= 0 && idx < sdf34e23fds.Count && sdf34e23fds[idx].adfs234dfsdfd == id) return sdf34e23fds[idx];
                for (int a = 0; a < sdf34e23fds.Count; a++)
                {
                    if (sdf34e23fds[a].adfs234dfsdfd == id)
                    {
                        idx = a;
                        return sdf34e23fds[a];
                    }
                }
                return null;
            }
        }

        private void SetParent(fds43r45342dd t)
        {
            t.sdafsad243523dfdfs = sdf3432gfsdf;
            t.sdfsd32432ffd = dsfsfsdf;
        }

        /// <summary>
        /// Returns the lowest free N among the top category names of the exact form "Untitled N",
        /// by the same rule as fds43r45342dd.fdkhgj546gfdhgh43df for sub categories.
        /// </summary>
        public Int32 NewTopCatNmBasedOnNum()
        {
            List<Int32> ilst = new List<Int32>();
            foreach (sdf3423dsfsd item in sdf3423dsfgefs)
            {
                string[] sarr = item.Name.Split(new char[] { ' ', ',', '.', ':', '\t' });
                Int32 num;
                if (sarr.Length == 2 && sarr[0].Trim() == SyleVia.Resources.Languages.Strings.Untitled && Int32.TryParse(sarr[1].Trim(), out num) && !ilst.Contains(num)) ilst.Add(num);
            }
            ilst.Sort();
            for (int a = 0; a < ilst.Count; a++)
            {
                if (a != ilst[a]) return a;
            }
            return ilst.Count > 0 ? ilst[ilst.Count - 1] + 1 : 0;
        }

        /// <summary>
        /// Loads the top categories from &lt;local app data&gt;/&lt;folder&gt;/&lt;id&gt;.xml. Nothing is loaded
        /// while locked.
        /// </summary>
        public void kjfgh34fgdhhgf()
        {
            if (sdfsdfsd == true || h45324ewdfsd == true) return;
            // Set first: the selection read below calls this method again.
            sdfsdfsd = true;
            if (dsfsfsdf == null) return;

            string filepath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), dsfsfsdf + ".xml");
            FileInfo fif = new FileInfo(filepath);
            if (fif.Exists == false) return;

            try
            {
                drfreew fs2 = null;
                lock (dfgfd4534657ghgfgf)
                {
                    using (Stream fsLoad = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        if (xmlszr != null && fsLoad.CanRead == true && fsLoad.Length > 0) fs2 = (drfreew)xmlszr.Deserialize(fsLoad);
                        else return;
                    }
                }
                if (fs2 != null && fs2.TopCatNames != null && fs2.TopCatIDs != null)
                {
                    sdf34e23fds.Clear();
                    sdf3423dsfgefs.Clear();
                    List<string> sllst = new List<string>();
                    for (int a = 0; a < fs2.TopCatNames.Length && a < fs2.TopCatIDs.Length; a++)
                    {
                        if (fs2.TopCatNames[a] == null || fs2.TopCatIDs[a] == null || sllst.Contains(fs2.TopCatIDs[a])) continue;
                        sllst.Add(fs2.TopCatIDs[a]);

                        string color = (fs2.TopCatColors != null && a < fs2.TopCatColors.Length) ? fs2.TopCatColors[a] : null;
                        sdf3423dsfsd t1 = new sdf3423dsfsd(System.Xml.XmlConvert.DecodeName(System.Xml.XmlConvert.DecodeName(fs2.TopCatNames[a])), fs2.TopCatIDs[a]);
                        t1.Color = color;

                        fds43r45342dd t = new fds43r45342dd(t1.Name, t1.ID, color);
                        SetParent(t);
                        if (fs2.TopCatFolders != null && a < fs2.TopCatFolders.Length && fs2.TopCatFolders[a] != t1.ID) t.sdfads3432fdsfsd = fs2.TopCatFolders[a];

                        sdf3423dsfgefs.Add(t1);
                        sdf34e23fds.Add(t);
                    }
                    if (fs2.TopCatIDs.Length > 0) y4543dsfs3432dfd = fs2.SelectedTopCatID;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Contains(filepath)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Add(filepath);
                }
            }
            catch
            {
                // The next access retries the load.
                sdfsdfsd = false;
            }
        }

        /// <summary>
        /// Cancels a pending save.
        /// </summary>
        public void dfgdsas3423fgfd()
        {
            for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.Count - 1; a >= 0; a--)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2[a] == this) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.RemoveAt(a);
            }
            if (saveTimer != null)
            {
                saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
            }
        }

        /// <summary>
        /// Schedules a delayed save, about 10 s after the first change; further changes push it
        /// back while they keep coming.
        /// </summary>
        public void rte4rtertre()
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(dsfsfsdf)) return;
            if (h45324ewdfsd == true) return;
            for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.Count - 1; a >= 0; a--)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2[a].dsfsfsdf == dsfsfsdf && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2[a] != this)
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.RemoveAt(a);
            }
            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.Contains(this)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.Add(this);

            if (saveTimer != null && saveTimer.IsEnabled == true && elapsedSeconds > 0)
            {
                if (saveDelaySeconds - elapsedSeconds <= 8) saveDelaySeconds += 1;
                return;
            }
            if (saveTimer == null) saveTimer = new DispatcherTimer();
            saveTimer.Interval = TimeSpan.FromSeconds(2);
            saveTimer.Tick -= SaveTimer_Tick;
            saveTimer.Tick += SaveTimer_Tick;
            elapsedSeconds = 1;
            saveTimer.Start();
        }

        void SaveTimer_Tick(object sender, EventArgs e)
        {
            if (saveTimer == null || saveTimer.IsEnabled == false)
            {
                if (saveTimer != null) saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
                return;
            }
            if (elapsedSeconds >= saveDelaySeconds)
            {
                saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
                j45643543fgfdfdg43(false);
                return;
            }
            elapsedSeconds += 2;
        }

        /// <summary>
        /// Saves to the path loading reads. Removed or locked libraries are not saved.
        /// </summary>
        public void j45643543fgfdfdg43(Boolean IsCalledBySettingManger)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(dsfsfsdf)) return;
            if (h45324ewdfsd == true || dsfsfsdf == null) return;
            // Loaded first, so a save before any load does not overwrite the file with nothing.
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            if (sdfsdfsd == false) return;

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (di.Exists == false) di.Create();
                path = Path.Combine(path, dsfsfsdf + ".xml");

                SelectedTopCatID = y4543dsfs3432dfd;
                TopCatNames = new string[sdf3423dsfgefs.Count];
                TopCatIDs = new string[sdf3423dsfgefs.Count];
                TopCatColors = new string[sdf3423dsfgefs.Count];
                TopCatFolders = new string[sdf3423dsfgefs.Count];
                for (int a = 0; a < sdf3423dsfgefs.Count; a++)
                {
                    TopCatIDs[a] = sdf3423dsfgefs[a].ID;
                    if (sdf3423dsfgefs[a].Name != null) TopCatNames[a] = System.Xml.XmlConvert.EncodeName(System.Xml.XmlConvert.DecodeName(sdf3423dsfgefs[a].Name));
                    TopCatColors[a] = sdf3423dsfgefs[a].Color;
                    for (int b = 0; b < sdf34e23fds.Count; b++)
                    {
                        if (sdf34e23fds[b].adfs234dfsdfd == TopCatIDs[a])
                        {
                            TopCatFolders[a] = sdf34e23fds[b].sdfsd324dvcv3; break;
                        }
                    }
                }

                string tmpPath = path + ".tmp";
                lock (dfgfd4534657ghgfgf)
                {
                    using (FileStream fsSave = new FileStream(tmpPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        if (xmlszr != null) xmlszr.Serialize(fsSave, this);
                    }
                    // The old file is replaced only once the new content is written in full.
                    if (File.Exists(path)) File.Delete(path);
                    File.Move(tmpPath, path);
                }
            }
            catch
            {
                // The library stays in the pending list so the save can run again.
                return;
            }

            if (IsCalledBySettingManger == false) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.shfj882hjshh120asjkas2.Remove(this);
        }

        /// <summary>
        /// Hands the library's folder and id down to every top category and on to their children.
        /// </summary>
        public void fdg34ui6gfhfg()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            for (int a = 0; a < sdf34e23fds.Count; a++)
            {
                SetParent(sdf34e23fds[a]);
                sdf34e23fds[a].dfgfdg45342fgfd();
            }
        }

        /// <summary>
        /// Teardown before the library is dropped.
        /// </summary>
        public void fdgdfg575hg()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            for (int a = 0; a < sdf34e23fds.Count; a++) sdf34e23fds[a].dfghfgd5643h5644();
        }

        /// <summary>
        /// Ids collected from every top category (for the snapshots to remove or restore).
        /// </summary>
        public List<string> fdgdfgfdgfd()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            List<string> rdlst = new List<string>();
            for (int a = 0; a < sdf34e23fds.Count; a++)
            {
                List<string> lst = sdf34e23fds[a].dghgfd5677876hjhg44545655();
                if (lst != null && lst.Count > 0) rdlst.AddRange(lst);
            }
            return rdlst;
        }

        public void fdgd4xcgfrtg()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            for (int a = 0; a < sdf34e23fds.Count; a++) sdf34e23fds[a].sfgsdf435438656gh435();
        }

        public void fdgdf4xfgddf()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            for (int a = 0; a < sdf34e23fds.Count; a++) sdf34e23fds[a].sfgd43gh565j54();
        }

        public void gjhfdg4dfgfd4ew()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            for (int a = 0; a < sdf34e23fds.Count; a++) sdf34e23fds[a].gfhd9j564fg59776f3();
        }

        /// <summary>
        /// Sorts the display list of top categories.
        /// </summary>
        public void dfgdfgy54gnmnbvrter()
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            sdf3423dsfgefs.Sort();
        }

        /// <summary>
        /// Creates an empty top category named Name and returns its id.
        /// </summary>
        public string kjfdgdaa43456fgh(string Name)
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();

            DateTime dt = DateTime.Now;
            string tStr = "Topcat" + NextRandomNumber + dt.Ticks.ToString() + NextRandomNumber;
            tStr = stringClean.CleanId(tStr);
            sdf3423dsfsd s = new sdf3423dsfsd(Name, tStr);
            fds43r45342dd t = new fds43r45342dd(Name, tStr, null);
            // A new top category counts as loaded, so it never reads from disk.
            t.hb4523dsdfds = true;
            SetParent(t);

            sdf34e23fds.Add(t);
            sdf3423dsfgefs.Add(s);
            if (y4543dsfs3432dfd == null || sdf34e23fds.Count == 1) y4543dsfs3432dfd = t.adfs234dfsdfd;

            return tStr;
        }

        /// <summary>
        /// Adds a top category (replacing one with the same id).
        /// </summary>
        public void j56453srted(fds43r45342dd tc)
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();
            if (tc == null) return;

            sdf3423dsfsd s = new sdf3423dsfsd(tc.sdf32432dsfsdf, tc.adfs234dfsdfd);
            s.Color = tc.sdfs32423dsfds;

            SetParent(tc);
            tc.dfgfdg45342fgfd();

            for (int a = sdf34e23fds.Count - 1; a >= 0; a--)
            {
                if (sdf34e23fds[a].adfs234dfsdfd == tc.adfs234dfsdfd) sdf34e23fds.RemoveAt(a);
            }
            sdf34e23fds.Add(tc);
            if (y4543dsfs3432dfd == null || sdf34e23fds.Count == 1) y4543dsfs3432dfd = tc.adfs234dfsdfd;

            for (int a = sdf3423dsfgefs.Count - 1; a >= 0; a--)
            {
                if (sdf3423dsfgefs[a].ID == s.ID) sdf3423dsfgefs.RemoveAt(a);
            }
            sdf3423dsfgefs.Add(s);
        }

        /// <summary>
        /// Removes the top category with this id. The selection moves to the previous entry, or
        /// the next when it is first.
        /// </summary>
        public void dsfsdf32fhfdg(string id)
        {
            if (sdfsdfsd == false) kjfgh34fgdhhgf();

            for (int a = 0; a < sdf3423dsfgefs.Count; a++)
            {
                if (sdf3423dsfgefs[a].ID == id)
                {
                    if (a - 1 >= 0) y4543dsfs3432dfd = sdf3423dsfgefs[a - 1].ID;
                    else if (a + 1 < sdf3423dsfgefs.Count) y4543dsfs3432dfd = sdf3423dsfgefs[a + 1].ID;
                    else y4543dsfs3432dfd = null;
                    sdf3423dsfgefs.RemoveAt(a);
                    break;
                }
            }
            for (int a = 0; a < sdf34e23fds.Count; a++)
            {
                if (sdf34e23fds[a].adfs234dfsdfd == id)
                {
                    sdf34e23fds[a].dfghfgd5643h5644();
                    sdf34e23fds.RemoveAt(a);
                    break;
                }
            }
            if (sdf34e23fds.Count == 0 || sdf3423dsfgefs.Count == 0) y4543dsfs3432dfd = null;
        }

        /// <summary>
        /// Removes a sub category from the selected top category.
        /// </summary>
        public void dsf432jg54xzte(string id)
        {
            fds43r45342dd tc = dsfsdfs33qdcgdfds;
            if (tc != null) tc.dhfdghf5465454(id);
        }

        /// <summary>
        /// Removes a book from the selected sub category of the selected top category.
        /// </summary>
        public void fdgfdgdf34dfgdf(string id)
        {
            fds43r45342dd tc = dsfsdfs33qdcgdfds;
            if (tc != null) tc.fhf543gfhgfr4f(id);
        }

        /// <summary>
        /// Adds a book to the selected sub category of the selected top category.
        /// </summary>
        public dfsdfderew dfgds43hgjh54(string Name, string OriginalFileName)
        {
            fds43r45342dd tc = dsfsdfs33qdcgdfds;
            if (tc == null) return null;
            return tc.fghfhgf(Name, OriginalFileName, dsfsfsdf);
        }
    }
}
