/*
 * Keeps one top-level record that owns an ordered list of light entries (name, ID, color) and a
 * matching list of richer item objects, and stores it as an XML file under the local application
 * data folder. Most public methods first load the file lazily through fghfgh443rfgrnuy56tgh, which
 * rebuilds both lists from parallel arrays, and then act on the items or on the selected ID held
 * by adf4ygfgh54fg. Changes are written at once by fgdhfg545654867hhgfhfgf or after a
 * DispatcherTimer debounce, while the instance waits in a shared static pending list. The locked
 * flag blocks loading and saving, and a static lock object serializes file access across all
 * instances.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

namespace SyleVia.BookData
{
    public class fds43r45342dd
    {
        /// <summary>
        /// Built once for the type; XmlSerializer.FromTypes returns one serializer per given type,
        /// so index 0 is the one for this class. Only public members without XmlIgnore reach the
        /// file, including the parallel arrays, the saved selection and both move flags.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer xmlszr = System.Xml.Serialization.XmlSerializer.FromTypes(new[] { typeof(fds43r45342dd) })[0];

        [XmlIgnore]
        public bool fgdsffd32432sf322 = false;
        public string dsf3223dsfdsfds = null;
        /// <summary>
        /// With sdf324sdfsdfds, names the previous location read by fdgdf4543fg434765ghg: the old
        /// folder is root/sdf324sdfsdfds/sdf32423dsf322.
        /// </summary>
        public string sdf32423dsf322 = null;
        public string sdf324sdfsdfds = null;

        /// <summary>
        /// Parallel arrays filled on save: index a of each describes the same entry of dfg434dgdf
        /// (encoded name, ID, item value, color). Load reads the name, ID and color arrays at the
        /// same index, so they must be equally long.
        /// </summary>
        public string[] sdf324sdfsd3243 = null;
        public String[] sdf322dsfsd322dsfds = null;
        public String[] sdfs32423sdfds = null;
        public string[] fghfdtg45fgdgdf = null;

        [XmlIgnore]
        public string sdf32432dsfsdf = null;
        /// <summary>
        /// Fallback directory name returned by sdfsd324dvcv3 when the folder named by the ID does
        /// not exist.
        /// </summary>
        public string sdfads3432fdsfsd = null;
        public string adfs234dfsdfd = null;
        public string sdfs32423dsfds = null;//color
        /// <summary>
        /// Subfolder segment of the XML file path; when null, loading and saving return without
        /// touching disk.
        /// </summary>
        public string sdafsad243523dfdfs = null;

        /// <summary>
        /// Selected ID as stored in the file; the save copies adf4ygfgh54fg into it just before
        /// serializing.
        /// </summary>
        public string ghgfdgdfdf322dfg { get; set; }
        /// <summary>
        /// Pending-move flags used by fdgdf4543fg434765ghg: this one for the
        /// mcmnjernj3948dfjisjdkjj3s3d root, sdfa32423bvcb43 for the asdfsajk3jkjisjdfij3jkjskdfs
        /// root. Each is cleared only when its move step ends without an exception.
        /// </summary>
        public bool dsfsd32423cxvcx342 = false;
        public bool sdfa32423bvcb43 = false;

        [XmlIgnore]
        public string sdfsd324dvcv3
        {
            get
            {
                // With no fallback name the ID is returned as is. Otherwise the ID wins only when
                // root/sdafsad243523dfdfs/ID exists; e.g. ID "X" with no such folder and fallback
                // "Old" yields "Old".
                if (sdfads3432fdsfsd == null) return adfs234dfsdfd.ToString();
                else if (new DirectoryInfo(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, sdafsad243523dfdfs),
                    adfs234dfsdfd)).Exists) return adfs234dfsdfd.ToString();
                else return sdfads3432fdsfsd;
            }
            // The setter discards the value, so assignments in the constructor and the copy method
            // leave the result unchanged.
            set
            {

            }
        }

        [XmlIgnore]
        bool locked = false;

        [XmlIgnore]
        public bool asdf32fgdsfgfd
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;

                // Every item gets the same locked state before save scheduling changes.
                for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].dfg4354gdfgfd = value;

                // Unlocking schedules a debounced save; locking removes this instance from the
                // pending list and drops its timer.
                if (value == false) fhfg546hggfh5654gfg(); else gfhfg67546ghth4();
            }
        }
        [XmlIgnore]
        string selectedId = null;
        /// <summary>
        /// Set once a load has been attempted; a failed deserialization resets it to false so the
        /// next access retries.
        /// </summary>
        [XmlIgnore]
        public bool hb4523dsdfds = false;
        /// <summary>
        /// Cached position of the selected item in dfgdf43dfg433; only a hint, rechecked against
        /// the ID before each use.
        /// </summary>
        [XmlIgnore]
        private int idx;
        
        [XmlIgnore]
        public string sdfsd32432ffd { get; set; }

        /// <summary>
        /// Debounce state: elapsedSeconds starts at 1 and grows by 2 per 2-second tick, and the
        /// save runs on the first tick where it has reached saveDelaySeconds.
        /// </summary>
        [XmlIgnore]
        Int32 elapsedSeconds = 0;
        [XmlIgnore]
        Int32 saveDelaySeconds = 8;
        [XmlIgnore]
        DispatcherTimer saveTimer = null;
        [XmlIgnore]
        public String adf4ygfgh54fg
        {
            get
            {
                // Reading the selection triggers the lazy load first.
                if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();
                if (dfgdf43dfg433.Count == 0 || selectedId == null) return null;
                // The cached index is used only when it is in range and still holds the selected
                // ID; otherwise a linear scan finds the item and refreshes idx.
                if (idx >= 0 && idx < dfgdf43dfg433.Count && dfgdf43dfg433[idx].fdgs4dfgdfg == selectedId)
                {
                    // The selected item gets dfgshgddfgd whenever its dfgsdgdfgf flag is false,
                    // here and in the scan below.
                    if (dfgdf43dfg433[idx].dfgsdgdfgf == false) dfgdf43dfg433[idx].dfgshgddfgd();
                    return selectedId;
                }
                else
                {
                    for (int a = 0; a < dfgdf43dfg433.Count; a++)
                    {
                        if (dfgdf43dfg433[a].fdgs4dfgdfg == selectedId)
                        {
                            idx = a;
                            if (dfgdf43dfg433[a].dfgsdgdfgf == false) dfgdf43dfg433[a].dfgshgddfgd();
                            return selectedId;
                        }
                    }
                }
                // A stored ID that matches no item reads as null, while selectedId itself is kept.
                return null;
            }
            set
            {
                // Before loading, or when clearing, the value is stored unchecked and only
                // validated later by the getter; the copy method relies on this to set it before
                // its lists exist.
                if (value == null || hb4523dsdfds == false)
                {
                    selectedId = value;
                    return;
                }

                Boolean b = false;
                for (int a = 0; a < dfgdf43dfg433.Count; a++)
                {
                    if (dfgdf43dfg433[a].fdgs4dfgdfg == value)
                    {
                        selectedId = value;
                        idx = a;
                        b = true;
                        break;
                    }
                }
                // An unknown ID never replaces the selection. If the current selection is still
                // valid at idx nothing changes; otherwise it is searched for again and, failing
                // that, the first item is chosen. Example: items A,B,C with a stale stored ID: the
                // getter yields null, no item ID equals null, so idx becomes 0 and A is selected.
                if (b == false)
                {
                    if (dfgdf43dfg433.Count > 0)
                        if (dfgdf43dfg433[idx].fdgs4dfgdfg != adf4ygfgh54fg)
                        {
                            for (int a = 0; a < dfgdf43dfg433.Count; a++)
                            {
                                if (dfgdf43dfg433[a].fdgs4dfgdfg == adf4ygfgh54fg)
                                {
                                    idx = a;
                                    b = true;
                                    break;
                                }
                            }
                            if (b == false)
                            {
                                idx = 0;
                                selectedId = dfgdf43dfg433[0].fdgs4dfgdfg;
                            }
                        }
                        else ;
                    else selectedId = null;
                }
            }
        }

        [XmlIgnore]
        public dsfgsedfsdfds343 ghdfg4534fgfdd
        {
            get
            {
                // Finds the item for the current selection the same way as the adf4ygfgh54fg
                // getter, or returns null when nothing valid is selected.
                if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

                if (adf4ygfgh54fg == null) return null;
                if (idx >= 0 && idx < dfgdf43dfg433.Count && dfgdf43dfg433[idx].fdgs4dfgdfg == adf4ygfgh54fg)
                {
                    if (dfgdf43dfg433[idx].dfgsdgdfgf == false) dfgdf43dfg433[idx].dfgshgddfgd();
                    return dfgdf43dfg433[idx];
                }
                else
                {
                    for (int a = 0; a < dfgdf43dfg433.Count; a++)
                    {
                        if (dfgdf43dfg433[a].fdgs4dfgdfg == adf4ygfgh54fg)
                        {
                            idx = a;
                            if (dfgdf43dfg433[idx].dfgsdgdfgf == false) dfgdf43dfg433[idx].dfgshgddfgd();
                            return dfgdf43dfg433[a];
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Light entries whose order is the order written to the file; they are matched to items in
        /// dfgdf43dfg433 by ID, not by position.
        /// </summary>
        [XmlIgnore]
        public List<sdf3423dsfsd> dfg434dgdf = new List<sdf3423dsfsd>();
        /// <summary>
        /// Item objects; each carries copies of this record's subfolder, sdfsd32432ffd, resolved
        /// directory name and ID, which the methods below reassign when they add or load items.
        /// </summary>
        [XmlIgnore]
        public List<dsfgsedfsdfds343> dfgdf43dfg433 = new List<dsfgsedfsdfds343>();
        [XmlIgnore]
        public List<string> sdf3432sd3452dsfd = new List<string>();
        [XmlIgnore]
        public int sdfsdf32432 = -1;

        /// <summary>
        /// Needed by XmlSerializer to create instances during load.
        /// </summary>
        public fds43r45342dd()
        {

        }

        /// <summary>
        /// A record built here starts unloaded, so its first access tries to read
        /// root/subfolder/ID.xml.
        /// </summary>
        internal fds43r45342dd(string name, string id, string Color)
        {
            this.sdf32432dsfsdf = name;
            adfs234dfsdfd = id;
            sdfsd324dvcv3 = adfs234dfsdfd.ToString();
            this.sdfs32423dsfds = Color;
        }

        /// <summary>
        /// Forwards the flag to dfgdfg44fgfdgf on each item, without loading first.
        /// </summary>
        public void ghgfhgf554fgfd(Boolean IsReID)
        {
            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].dfgdfg44fgfdgf(IsReID);
        }

        /// <summary>
        /// Refreshes the four context values on every item before calling dfgsdfg45435fgfd, so each
        /// item works with the current location values.
        /// </summary>
        public void dfgfdg45342fgfd()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                dfgdf43dfg433[a].sdfsfd34dsfds = sdafsad243523dfdfs;
                dfgdf43dfg433[a].dfgsddfsgdgfd = sdfsd32432ffd;
                dfgdf43dfg433[a].dsfsdf34dsdsfd = sdfsd324dvcv3;
                dfgdf43dfg433[a].dfgs4354fgdfgdfgfd = adfs234dfsdfd;

                dfgdf43dfg433[a].dfgsdfg45435fgfd();
            }
        }

        /// <summary>
        /// Finds the lowest unused number among entry names made of the localized Untitled word and
        /// an integer.
        /// </summary>
        public Int32 fdkhgj546gfdhgh43df()
        {
            List<Int32> ilst = new List<Int32>();
            for (int a = 0; a < dfg434dgdf.Count; a++)
            {
                if (dfg434dgdf[a].Name.Contains(SyleVia.Resources.Languages.Strings.Untitled))
                {
                    // Names are split on space, comma, period, colon and tab; only exactly two
                    // tokens with an integer second token count, so "Untitled 3" counts while
                    // "Untitled  3" with two spaces gives three tokens and is ignored.
                    string[] sarr = dfg434dgdf[a].Name.Split(new char[] { ' ', ',', '.', ':', '\t' });
                    Int32 num;
                    if (sarr.Length == 2 && sarr[0].Trim() == SyleVia.Resources.Languages.Strings.Untitled && Int32.TryParse(sarr[1].Trim(), out num))
                    {
                        if (!ilst.Contains(num)) ilst.Add(num);
                    }
                }
            }
            ilst.Sort();
            // After sorting the distinct numbers, the first position whose value differs from its
            // index is the gap. Example: {0,1,3} gives 2, {1,2} gives 0, {0,1,2} falls through to
            // 3, and no matches give 0.
            for (int a = 0; a < ilst.Count; a++)
            {
                if (a != ilst[a]) return a;
            }
            if (ilst.Count > 0) return (ilst[ilst.Count - 1] + 1);
            return 0;
        }

        public void fdgdf4543fg434765ghg()
        {
            if (sdfa32423bvcb43 == true && sdf32423dsf322 != null && sdf324sdfsdfds != null && sdafsad243523dfdfs != null)
            {
                // The old folder is root/sdf324sdfsdfds/sdf32423dsf322 and the new one
                // root/sdfsd32432ffd/adfs234dfsdfd; the subfolder field is only tested for null
                // here.
                string path1 = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(sdf324sdfsdfds, sdf32423dsf322));
                string path2 = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(sdfsd32432ffd, adfs234dfsdfd));

                try
                {
                    DirectoryInfo d = new DirectoryInfo(path1);
                    if (d != null && d.Exists)
                    {
                        DirectoryInfo d2 = new DirectoryInfo(path2);
                        try
                        {
                            // An existing target is deleted recursively because
                            // DirectoryInfo.MoveTo fails when the destination exists; a failed
                            // delete is ignored and the move is still tried.
                            if (d2 != null && d2.Exists) d2.Delete(true);
                        }
                        catch { }
                        d.MoveTo(path2);
                    }
                    // Also cleared when no old folder exists; if the move throws, the flag stays
                    // set and the move is retried on a later load.
                    sdfa32423bvcb43 = false;
                }
                catch { }
            }
            // Same steps for the second root.
            if (dsfsd32423cxvcx342 == true && sdf32423dsf322 != null && sdf324sdfsdfds != null && sdafsad243523dfdfs != null)
            {
                string path1 = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(sdf324sdfsdfds, sdf32423dsf322));
                string path2 = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(sdfsd32432ffd, adfs234dfsdfd));
                try
                {
                    DirectoryInfo d = new DirectoryInfo(path1);
                    if (d != null && d.Exists)
                    {
                        DirectoryInfo d2 = new DirectoryInfo(path2);
                        try
                        {
                            if (d2 != null && d2.Exists) d2.Delete(true);
                        }
                        catch { }
                        d.MoveTo(path2);
                    }
                    dsfsd32423cxvcx342 = false;
                }
                catch { }
            }
        }

        public void fghfgh443rfgrnuy56tgh()
        {
            // Skips when already loaded or locked.
            if (hb4523dsdfds == true || asdf32fgdsfgfd == true) return;
            // Marked as loaded before any work so the property accesses below, such as setting
            // adf4ygfgh54fg, do not start a second load.
            hb4523dsdfds = true;
            if (dsfsd32423cxvcx342 == true || sdfa32423bvcb43 == true)
            {
                fdgdf4543fg434765ghg();
            }

            string filepath = System.IO.Path.Combine(new string[] { System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3) });
            // Without a subfolder there is nothing to read, and the record stays empty but marked
            // loaded.
            if (sdafsad243523dfdfs != null) filepath = System.IO.Path.Combine(filepath, sdafsad243523dfdfs);
            else return;
            filepath = System.IO.Path.Combine(filepath, adfs234dfsdfd + ".xml");
            FileInfo fif = new FileInfo(filepath);
            // A missing file counts as an empty record, not an error.
            if (fif.Exists == false) { hb4523dsdfds = true; return; }

            try
            {
                fds43r45342dd fs2 = null;
                // The static lock keeps this read apart from the temp-file write and rename in
                // fgdhfg545654867hhgfhfgf for any instance. An empty file returns early with the
                // lists untouched.
                lock (dfgfd4534657ghgfgf)
                {

                    using (System.IO.Stream fsSave = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        if (xmlszr != null && fsSave.CanRead == true && fsSave.Length > 0)
                        {
                            fs2 = (fds43r45342dd)xmlszr.Deserialize(fsSave);

                        }
                        else return;
                    }
                }
                if (fs2 != null)
                {
                    // Both lists are rebuilt from scratch, so unsaved in-memory items are dropped.
                    dfgdf43dfg433.Clear();
                    dfg434dgdf.Clear();
                    List<string> sllst = new List<string>();

                    for (int a = 0; a < fs2.sdf324sdfsd3243.Length; a++)
                    {
                        // An entry with a null name is skipped together with its ID and color at
                        // the same index.
                        if (fs2.sdf324sdfsd3243[a] != null)
                        {
                            // Names are decoded twice against the single EncodeName of the save;
                            // e.g. a stored "My_x0020_List" becomes "My List".
                            sdf3423dsfsd t1 = new sdf3423dsfsd(System.Xml.XmlConvert.DecodeName(System.Xml.XmlConvert.DecodeName(fs2.sdf324sdfsd3243[a])), fs2.sdf322dsfsd322dsfds[a]);
                            t1.Color = fs2.fghfdtg45fgdgdf[a];

                            dsfgsedfsdfds343 t = new dsfgsedfsdfds343(t1.Name, fs2.sdf322dsfsd322dsfds[a], fs2.fghfdtg45fgdgdf[a]);
                            t.sdfsfd34dsfds = sdafsad243523dfdfs;
                            t.dsfsdf34dsdsfd = sdfsd324dvcv3;
                            t.dfgs4354fgdfgdfgfd = adfs234dfsdfd;
                            t.dfgsddfsgdgfd = sdfsd32432ffd;

                            // For a repeated ID only the first occurrence is kept; sllst holds IDs
                            // already taken in this pass.
                            if (!sllst.Contains(t1.ID) && !dfgdf43dfg433.Contains(t) && !dfg434dgdf.Contains(t1))
                            {
                                sllst.Add(t1.ID);

                                Boolean IsFound = false;
                                for (int b = 0; b < dfgdf43dfg433.Count; b++)
                                {
                                    if (dfgdf43dfg433[b].fdgs4dfgdfg == t1.ID)
                                    {
                                        IsFound = true;
                                        break;
                                    }
                                }
                                if (IsFound == false)
                                {
                                    dfg434dgdf.Add(t1);
                                    dfgdf43dfg433.Add(t);

                                    // Only the item matching the saved selection gets dfgshgddfgd
                                    // here; others get it when the selection getter reaches them.
                                    if (t.dfgsdgdfgf == false && t.fdgs4dfgdfg == fs2.ghgfdgdfdf322dfg) t.dfgshgddfgd();
                                }
                            }
                        }
                    }

                    // Restores the saved selection through the validating setter, so an unknown ID
                    // falls back as that setter describes.
                    if (fs2.sdf322dsfsd322dsfds.Length > 0) adf4ygfgh54fg = fs2.ghgfdgdfdf322dfg;
                    // The file path is added once to the shared static list sdfjik3j9jsfi3sd.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Contains(filepath)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjik3j9jsfi3sd.Add(filepath);
                }

                hb4523dsdfds = true;
            }
            catch
            {
                // Any exception, including arrays that are missing or shorter than the name array,
                // leaves the record unloaded so the next access tries again; the lists may already
                // be partly rebuilt.
                hb4523dsdfds = false;
            }
        }

        /// <summary>
        /// Cancels a pending debounced save: every occurrence of this instance leaves the shared
        /// pending list and the timer is dropped with its counters reset.
        /// </summary>
        public void gfhfg67546ghth4()
        {
            for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Count - 1; a >= 0; a--)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse[a] == this) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.RemoveAt(a);
            }
            if (saveTimer != null)
            {
                saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
            }
        }

        public void fhfg546hggfh5654gfg()
        {
            // No save is scheduled when sdfsd32432ffd is in asnmnjhj388d78fs8384sdf3, the ID is in
            // jsdfkjik93984329sfdj3fdsd, or the record is locked.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(sdfsd32432ffd)
                || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(adfs234dfsdfd)) return;
            if (asdf32fgdsfgfd == true) return;
            // While a countdown runs, other instances with the same ID leave the pending list so
            // only this one saves, and the delay grows by one second. Example: elapsed 5 and delay
            // 8 leave 3, which is at most 8, so the delay becomes 9.
            if (saveTimer != null && saveTimer.IsEnabled == true && elapsedSeconds > 0)
            {
                Boolean IsInside = false;
                for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Count - 1; a >= 0; a--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse[a].adfs234dfsdfd == adfs234dfsdfd && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse[a] != this)
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.RemoveAt(a);
                }

                for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Count - 1; a >= 0; a--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse[a] == this) { IsInside = true; break; }
                }
                if (IsInside == false) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Add(this);

                if (saveDelaySeconds - elapsedSeconds <= 8) saveDelaySeconds += 1;
                return;
            }
            // A fresh countdown ticks every 2 seconds from elapsedSeconds 1, so with the default
            // delay of 8 the save runs on the fifth tick, about 10 seconds later (1, 3, 5, 7, then
            // 9 reaches 8).
            if (saveTimer == null || saveTimer.IsEnabled == false || elapsedSeconds == 0)
            {
                if (saveTimer == null) saveTimer = new DispatcherTimer();
                saveTimer.Interval = TimeSpan.FromSeconds(2);
                saveTimer.Tick += new EventHandler(SaveTimer_Tick);
                elapsedSeconds = 1;
                // Every pending entry with the same ID, this one included, is removed before this
                // instance is added once.
                for (int a = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Count - 1; a >= 0; a--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse[a].adfs234dfsdfd == adfs234dfsdfd) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.RemoveAt(a);
                }
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Contains(this)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Add(this);
                saveTimer.Start();
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread that created the timer.
        /// </summary>
        void SaveTimer_Tick(object sender, EventArgs e)
        {
            // A cleared or stopped timer ends the countdown without saving.
            if (saveTimer == null || saveTimer.IsEnabled == false)
            {
                if (saveTimer != null) saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
                return;
            }

            // The timer is dropped before saving, so a change made during the save starts a new
            // countdown.
            if (elapsedSeconds >= saveDelaySeconds)
            {
                saveTimer.Stop();
                elapsedSeconds = 0; saveDelaySeconds = 8; saveTimer = null;
                fgdhfg545654867hhgfhfgf(false);
                return;
            }

            if (saveTimer.IsEnabled == true) elapsedSeconds += 2;
        }

        /// <summary>
        /// Writes the record to root/subfolder/ID.xml, returning early under the same exclusion
        /// lists and lock check as the scheduler.
        /// </summary>
        public void fgdhfg545654867hhgfhfgf(Boolean IsCalledBySettingManger)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(sdfsd32432ffd)
                || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(adfs234dfsdfd)) return;
            if (asdf32fgdsfgfd == true) return;
            // The load is retried here, and a record that still fails to load is not saved, so a
            // file that could not be read is not overwritten with empty lists.
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();
            if (hb4523dsdfds == false) return;

            string path = System.IO.Path.Combine(new string[] { System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3) });
            if (sdafsad243523dfdfs != null) path = System.IO.Path.Combine(path, sdafsad243523dfdfs);
            else return;
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists == false) di.Create();
            path = System.IO.Path.Combine(path, adfs234dfsdfd + ".xml");
            FileInfo fif = new FileInfo(path);

            // The current valid selection, or null, is what gets saved.
            ghgfdgdfdf322dfg = adf4ygfgh54fg;
            try
            {

                // The arrays are rebuilt from dfg434dgdf, so that list's order becomes the file's
                // order and all four arrays share its length.
                sdf324sdfsd3243 = new String[dfg434dgdf.Count];
                sdf322dsfsd322dsfds = new String[dfg434dgdf.Count];
                sdfs32423sdfds = new String[dfg434dgdf.Count];
                fghfdtg45fgdgdf = new String[dfg434dgdf.Count];
                for (int a = 0; a < dfg434dgdf.Count; a++)
                {
                    sdf322dsfsd322dsfds[a] = dfg434dgdf[a].ID;
                    // Decoding before encoding keeps an already encoded name from being encoded a
                    // second time; a null name stays null and is skipped on load.
                    if (dfg434dgdf[a].Name != null) sdf324sdfsd3243[a] = System.Xml.XmlConvert.EncodeName(System.Xml.XmlConvert.DecodeName(dfg434dgdf[a].Name));

                    fghfdtg45fgdgdf[a] = dfg434dgdf[a].Color;
                    // The value comes from the first item with the same ID and stays null when
                    // none matches.
                    for (int b = 0; b < dfgdf43dfg433.Count; b++)
                    {
                        if (dfgdf43dfg433[b].fdgs4dfgdfg == sdf322dsfsd322dsfds[a])
                        {
                            sdfs32423sdfds[a] = dfgdf43dfg433[b].dfsgrd4534fdg56435fgfd; break;

                        }
                    }
                }

                FileStream fsSave = null;
                string tmpPath = path + ".tmp";
                lock (dfgfd4534657ghgfgf)
                {
                    // FileMode.Create truncates any leftover temp file, and FileShare.None blocks
                    // other access while writing.
                    using (fsSave = new FileStream(tmpPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        if (xmlszr != null)
                        {
                            xmlszr.Serialize(fsSave, this);
                        }
                    }
                    // The old file is removed only after the new content has been written in full.
                    if (fif.Exists == true) fif.Delete();
                    File.Move(tmpPath, path);
                }
            }
            catch
            {
                // The instance stays in the pending list so the save can run again.
                return;
            }

            // Only the first occurrence of this instance is removed from the pending list, and
            // only when the flag is false.
            if (IsCalledBySettingManger == false) if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Contains(this))
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji3iuisdfj8838sdfse.Remove(this);
        }

        /// <summary>
        /// Concatenates, in item order, the lists from each item's fdgdf454fdre, skipping null or
        /// empty ones; there is no load first, so an unloaded record gives an empty list.
        /// </summary>
        public List<string> dghgfd5677876hjhg44545655()
        {
            List<string> rdlst = new List<string>();

            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                List<string> lst = dfgdf43dfg433[a].fdgdf454fdre();
                if (lst != null && lst.Count > 0) rdlst.AddRange(lst);

            }
            return rdlst;
        }
        /// <summary>
        /// Same gathering for dfsdfderew lists from fgfdgfd4543fdgfd.
        /// </summary>
        public List<dfsdfderew> fgh5465967hhj445()
        {
            List<dfsdfderew> rdlst = new List<dfsdfderew>();

            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                List<dfsdfderew> lst = dfgdf43dfg433[a].fgfdgfd4543fdgfd();
                if (lst != null && lst.Count > 0) rdlst.AddRange(lst);

            }
            return rdlst;
        }

        /// <summary>
        /// This method and the next three load if needed and then call one method on every item,
        /// each a different one.
        /// </summary>
        public void gfhd9j564fg59776f3()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].fdg4543hdxcr342();
        }

        public void sfgsdf435438656gh435()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].dfgs43gfgh45();
        }

        public void sfgd43gh565j54()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].sgff45fdgfd();
        }

        public void dfgds4563486756ghgg()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].dfsg4534fdgdf();
        }

        /// <summary>
        /// Adds sb or replaces the item and entry with the same ID, placing the entry by
        /// sb.Position.
        /// </summary>
        public void fdghfd56455445gfh54(dsfgsedfsdfds343 sb)
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            // The load runs before the null check, so a null argument still triggers it.
            if (sb == null) return;

            sdf3423dsfsd s = new sdf3423dsfsd(sb.fdg4dfsgdfgfd, sb.fdgs4dfgdfg);
            s.Color = sb.dfg34543fdgdfgfd;

            // The item gets this record's context and is refreshed before it joins the list.
            sb.sdfsfd34dsfds = sdafsad243523dfdfs;
            sb.dsfsdf34dsdsfd = sdfsd324dvcv3;
            sb.dfgsddfsgdgfd = sdfsd32432ffd;
            sb.dfgs4354fgdfgdfgfd = adfs234dfsdfd;
            sb.dfgsdfg45435fgfd();

            // Every item with the same ID is removed, so sb replaces rather than duplicates it.
            for (int a = dfgdf43dfg433.Count - 1; a >= 0; a--)
            {
                if (dfgdf43dfg433[a].fdgs4dfgdfg == sb.fdgs4dfgdfg) dfgdf43dfg433.RemoveAt(a);
            }

            sb.dfsg4534fdgdf(); sb.dfgdsfg454fdg454();

            if (!dfgdf43dfg433.Contains(sb)) dfgdf43dfg433.Add(sb);
            // sb becomes selected when nothing is selected or it is the only item.
            if (adf4ygfgh54fg == null || dfgdf43dfg433.Count == 1) adf4ygfgh54fg = sb.fdgs4dfgdfg;

            for (int a = dfg434dgdf.Count - 1; a >= 0; a--)
            {
                if (dfg434dgdf[a].ID == s.ID) dfg434dgdf.RemoveAt(a);
            }
            if (!dfg434dgdf.Contains(s))
            {
                // A non-negative Position is capped at the entry count; e.g. Position 5 with 3
                // entries inserts at index 3, the end. A negative Position appends.
                if (sb.Position >= 0)
                {
                    sb.Position = Math.Max(0, sb.Position);
                    sb.Position = Math.Min(sb.Position, dfg434dgdf.Count);
                    dfg434dgdf.Insert(sb.Position, s);
                }
                else dfg434dgdf.Add(s);
            }
        }

        public String dfghfgd54654gfhfgf(String Name)
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            DateTime dt = DateTime.Now;
            // The ID joins a prefix, a random number, the current tick count and another random
            // number, then passes through stringClean.CleanId; the entry and the item share it.
            string tStr = "SubCat" + drfreew.NextRandomNumber  + dt.Ticks.ToString() + drfreew.NextRandomNumber;
            tStr = stringClean.CleanId(tStr);
            sdf3423dsfsd s = new sdf3423dsfsd(Name, tStr);
            dsfgsedfsdfds343 t = new dsfgsedfsdfds343(Name, tStr,null);
            // The item starts with dfgsdgdfgf set to true, so the selection getter does not call
            // dfgshgddfgd on it while that flag stays set.
            t.dfgsdgdfgf = true; t.dfgdsfg454fdg454();

            t.sdfsfd34dsfds = sdafsad243523dfdfs;
            t.dsfsdf34dsdsfd = sdfsd324dvcv3;
            t.dfgsddfsgdgfd = sdfsd32432ffd;
            t.dfgs4354fgdfgdfgfd = adfs234dfsdfd;

            dfgdf43dfg433.Add(t);
            // The new item is selected when nothing is selected or it is the first item.
            if (adf4ygfgh54fg == null || dfgdf43dfg433.Count == 1) adf4ygfgh54fg = t.fdgs4dfgdfg;

            dfg434dgdf.Add(s);

            return tStr;
        }

        public void dfghfgd5643h5644()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            // The same per-item call is made by dhfdghf5465454 on the one item it removes.
            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].dfgdfg44fdgfd();
        }

        public void dhfdghf5465454(string id)
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfg434dgdf.Count; a++)
            {
                if (dfg434dgdf[a].ID == id)
                {
                    // Before the entry goes, the selection moves to the previous entry, else the
                    // next, else null, whether or not the removed ID was selected. Example: with
                    // A,B,C, removing B selects A and removing A selects B.
                    if (a - 1 >= 0) adf4ygfgh54fg = dfg434dgdf[a - 1].ID;
                    else if (a + 1 < dfg434dgdf.Count) adf4ygfgh54fg = dfg434dgdf[a + 1].ID;
                    else { dfg434dgdf.RemoveAt(a); adf4ygfgh54fg = null; break; }

                    dfg434dgdf.RemoveAt(a);
                    break;
                }
            }
            if (dfg434dgdf.Count == 0) adf4ygfgh54fg = null;

            // Only the first item with this ID is removed, after dfgdfg44fdgfd is called on it.
            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                if (dfgdf43dfg433[a].fdgs4dfgdfg == id)
                {
                    dfgdf43dfg433[a].dfgdfg44fdgfd();
                    dfgdf43dfg433.RemoveAt(a);

                    break;
                }
            }
            // Either list becoming empty clears the selection.
            if (dfgdf43dfg433.Count == 0) adf4ygfgh54fg = null;

        }

        public dfsdfderew fghfhgf(String value1, String value2, String value3)
        {
            // Passes the three values and this record's ID to dfgsdf43543ghftgdf on the selected
            // item and returns its result, or null when no item matches the selection.
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                if (dfgdf43dfg433[a].fdgs4dfgdfg == adf4ygfgh54fg)
                {
                    return (dfgdf43dfg433[a].dfgsdf43543ghftgdf(value1, value2, value3,adfs234dfsdfd));
                }
            }
            return null;
        }

        public void fhf543gfhgfr4f(String id)
        {
            // Passes id to dgf43dfg435324fdgd on the selected item only; with no match nothing
            // happens.
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                if (dfgdf43dfg433[a].fdgs4dfgdfg == adf4ygfgh54fg)
                {
                    dfgdf43dfg433[a].dgf43dfg435324fdgd(id);
                    return;
                }
            }
        }

        public void fdgh4534fgh33tg5645()
        {
            if (hb4523dsdfds == false) fghfgh443rfgrnuy56tgh();

            // Uses the entry type's default comparison; this changes the order written on the next
            // save, and items are not reordered.
            dfg434dgdf.Sort();
        }

        public void fghf54dfg338565()
        {
            // Saves at once instead of scheduling; a running countdown is not cancelled.
            for (int a = 0; a < dfgdf43dfg433.Count; a++) dfgdf43dfg433[a].sdfgdf4334fdgdfgfd();
            fgdhfg545654867hhgfhfgf(false);
        }

        public void fgdg437556(List<string> idlst)
        {
            DateTime dt = DateTime.Now;
            string tStr = "Topcat" + drfreew.NextRandomNumber  + dt.Ticks.ToString() + drfreew.NextRandomNumber;
            tStr = stringClean.CleanId(tStr);
            // The ID is regenerated until it is absent from idlst; a null or empty idlst accepts
            // the first one.
            if (idlst != null && idlst.Count > 0)
                while (idlst.Contains(tStr))
                {
                    dt = DateTime.Now;
                    tStr = "Topcat" + drfreew.NextRandomNumber  + dt.Ticks.ToString() + drfreew.NextRandomNumber;
                    tStr = stringClean.CleanId(tStr);
                }

            // The new ID also changes the XML file name used by later loads and saves.
            adfs234dfsdfd = tStr;
            // The selection is captured before any item ID changes so it can follow its item to
            // the new ID.
            string oldid = adf4ygfgh54fg;
            List<string> idlst2 = new List<string>();
            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                string id = dfgdf43dfg433[a].fdgs4dfgdfg;
                // dfgds4dfg346554fdgh receives the IDs assigned so far in this pass, and the
                // item's ID is read again afterwards, so the call may replace it; the entry keyed
                // by the old ID is then rewritten to the new one.
                dfgdf43dfg433[a].dfgds4dfg346554fdgh(idlst2);
                if (!idlst2.Contains(dfgdf43dfg433[a].fdgs4dfgdfg)) idlst2.Add(dfgdf43dfg433[a].fdgs4dfgdfg);

                for (int b = 0; b < dfg434dgdf.Count; b++) if (dfg434dgdf[b].ID == id)
                    {
                        if (dfg434dgdf[b].ID == oldid) adf4ygfgh54fg = dfgdf43dfg433[a].fdgs4dfgdfg;
                        dfg434dgdf[b].ID = dfgdf43dfg433[a].fdgs4dfgdfg;
                        break;
                    }
            }

            // The save is debounced, so nothing is written until the timer fires.
            fhfg546hggfh5654gfg();
        }

        public fds43r45342dd dfdsfsd8546342ff()
        {
            // Forces a load attempt, then marks this record loaded even if that attempt failed.
            fghfgh443rfgrnuy56tgh();
            hb4523dsdfds = true;

            // The copy has its own items and entries and is marked loaded at the end, so its lazy
            // load returns without reading a file over the copied lists.
            fds43r45342dd fs = new fds43r45342dd();

            fs.adfs234dfsdfd = adfs234dfsdfd;
            fs.sdf32432dsfsdf = sdf32432dsfsdf;

            // Set while the copy is still unloaded, so the setter stores the ID without checking
            // it against the empty list.
            fs.adf4ygfgh54fg = adf4ygfgh54fg;
            fs.sdfsd324dvcv3 = sdfsd324dvcv3;
            fs.sdfs32423dsfds = sdfs32423dsfds;
            fs.dfgdf43dfg433.Capacity = dfgdf43dfg433.Count + 2;
            fs.dfg434dgdf.Capacity = dfg434dgdf.Count + 2;
            fs.sdafsad243523dfdfs = sdafsad243523dfdfs;

            fs.sdfsd32432ffd = sdfsd32432ffd;

            // The copy's previous-location fields point at this record's ID and sdfsd32432ffd,
            // which fdgdf4543fg434765ghg reads as the old folder if a move flag is later set on
            // the copy.
            fs.dsf3223dsfdsfds = sdfsd324dvcv3;
            fs.sdf32423dsf322 = adfs234dfsdfd;
            fs.sdf324sdfsdfds = sdfsd32432ffd;

            // The loop runs over the item count and reads entries at the same index, so it expects
            // at least as many entries as items; entries beyond that count are not copied.
            for (int a = 0; a < dfgdf43dfg433.Count; a++)
            {
                // Each copied item takes the copy's context values; a null copy is skipped while
                // its entry is still added.
                dsfgsedfsdfds343 sf = dfgdf43dfg433[a].fdgdfg4534d43d43();
                if (sf != null)
                {
                    sf.dfgsddfsgdgfd = fs.sdfsd32432ffd;
                    sf.dfgs4354fgdfgdfgfd = fs.adfs234dfsdfd;
                    sf.sdfsfd34dsfds = fs.sdafsad243523dfdfs;
                    sf.dsfsdf34dsdsfd = fs.sdfsd324dvcv3;
                    fs.dfgdf43dfg433.Add(sf);
                }

                sdf3423dsfsd t = new sdf3423dsfsd(dfg434dgdf[a].Name, dfg434dgdf[a].ID);
                t.Color = dfg434dgdf[a].Color;
                fs.dfg434dgdf.Add(t);
            }
            fs.hb4523dsdfds = true;
            return fs;
        }

        /// <summary>
        /// Shared by all instances, so file reads and writes for different records are serialized
        /// too.
        /// </summary>
        public static object dfgfd4534657ghgfgf = new object();
    }
}
