/*
 * Holds the program's libraries in two lists that are appended and removed together: sdf3ersdsd
 * keeps sdf3423dsfsd name/ID/color records and sdfer3wer keeps the drfreew objects. It also keeps
 * a selected library ID with a cached index into sdfer3wer. When the settings holder raises its
 * loaded event, LoadLibraries rebuilds both lists from three parallel InfoString arrays on
 * jjjsd883jisjf993s (IDs, names, colors), restores the stored selection and pushes the selected
 * library, top category, sub category and book into the main window's controls. The add, create
 * and remove methods keep both lists in step and move the selection, and SaveLibrarySettings
 * writes the lists and selected ID back into the same arrays. Reading the selection or looking up
 * a book calls each level's load method the first time that level is touched, so these reads can
 * change state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace SyleVia.BookData
{
    public class adsdsae21q323 : IDisposable
    {
        /// <summary>
        /// LoadLibraries sets this to true once it has run, and sdf3ri23oosdfo2o uses it to trigger
        /// that load on demand; XmlIgnore keeps it out of XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public bool sdferew = false;

        /// <summary>
        /// Backing field for sdfsdf32343232sdf32. It can still hold an ID that no entry in
        /// sdfer3wer carries any more, in which case the getter returns null while this field keeps
        /// the ID.
        /// </summary>
        private string selectedLibID = null;
        /// <summary>
        /// Cached position of the selected library in sdfer3wer. It is only a hint: every reader
        /// checks the bounds and the ID at this index before trusting it, and searches again on a
        /// miss.
        /// </summary>
        private int idx = 0;

        /// <summary>
        /// Name/ID/color records, read by SaveLibrarySettings and by the tab-building loop in
        /// LoadLibraries.
        /// </summary>
        [XmlIgnore]
        public List<sdf3423dsfsd> sdf3ersdsd = new List<sdf3423dsfsd>();

        /// <summary>
        /// drfreew objects, added alongside sdf3ersdsd; the tab-building loop in LoadLibraries
        /// reads both lists at the same index.
        /// </summary>
        [XmlIgnore]
        public List<drfreew> sdfer3wer = new List<drfreew>();

        /// <summary>
        /// Released in Dispose(bool), which both the public Dispose and the finalizer reach.
        /// </summary>
        private BackgroundWorker CleanDirectoryBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Takes the static value once, when the instance is created; a later reassignment of the
        /// static field does not change this field.
        /// </summary>
        public string sdf32234 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3;

        public adsdsae21q323()
        {
            // All loading happens in the handler, so both lists stay empty until the settings
            // holder raises this event.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.bncjhh388djjj34328usf3s += SettingsManager_SettingManagerLoaded;
        }
        
        /// <summary>
        /// 选中Library的ID
        /// </summary>
        [XmlIgnore]
        public string sdfsdf32343232sdf32
        {
            // Returns the selected ID only if some entry in sdfer3wer still carries it, and makes
            // sure that entry has been loaded before returning.
            get
            {
                // With no libraries or no selection there is nothing to resolve, so the result is
                // null without a search.
                if (sdfer3wer.Count == 0 || selectedLibID == null)
                {
                    return null;
                }

                // Fast path: if the cached index still points at the selected ID, no search is
                // needed.
                if (idx >= 0 && idx < sdfer3wer.Count && sdfer3wer[idx].dsfsfsdf == selectedLibID)
                {
                    // An entry whose sdfsdfsd flag is false gets kjfgh34fgdhhgf called here, so
                    // the first read of the selection may do loading work.
                    if (!sdfer3wer[idx].sdfsdfsd)
                    {
                        sdfer3wer[idx].kjfgh34fgdhhgf();
                    }
                    return selectedLibID;
                }
                // Slow path for a stale cache, for example after an entry before the selection was
                // removed: a linear search by ID.
                for (int i = 0; i < sdfer3wer.Count; i++)
                {
                    if (sdfer3wer[i].dsfsfsdf == selectedLibID)
                    {
                        // Refreshes the cache so that the next read takes the fast path.
                        idx = i;
                        if (!sdfer3wer[i].sdfsdfsd)
                        {
                            sdfer3wer[i].kjfgh34fgdhhgf();
                        }
                        return selectedLibID;
                    }
                }
                // The ID matches no entry; selectedLibID is left unchanged, so a library later
                // added with that ID becomes selected again.
                return null;
            }
            set
            {
                // Null clears the selection; idx is left as it was and is checked again on the
                // next read.
                if (value == null)
                {
                    selectedLibID = value;
                }
                else
                {
                    // Accepts the new ID only if an entry in sdfer3wer carries it; idx is set to
                    // that entry's position.
                    bool found = false;
                    for (int i = 0; i < this.sdfer3wer.Count; i++)
                    {
                        if (sdfer3wer[i].dsfsfsdf == value)
                        {
                            selectedLibID = value;
                            found = true;
                            idx = i;
                            break;
                        }
                    }
                    // An unknown ID does not replace the selection. The setter keeps the current
                    // selection if it still exists, and otherwise falls back to the first library.
                    if (!found)
                    {
                        // Searches again for the current selectedLibID, only to repair idx; the
                        // field itself stays the same.
                        if (sdfer3wer.Count > 0)
                        {
                            for (int i = 0; i < sdfer3wer.Count; i++)
                            {
                                if (sdfer3wer[i].dsfsfsdf == selectedLibID)
                                {
                                    found = true;
                                    idx = i;
                                    break;
                                }
                            }
                            // Example: the entries are [A, B], the old selection C is gone, and
                            // the new value is X. The search fails twice, so idx becomes 0 and A
                            // is selected.
                            if (!found)
                            {
                                idx = 0;
                                selectedLibID = sdfer3wer[0].dsfsfsdf;
                            }
                        }
                        else
                        {
                            // With no libraries, any unknown ID leaves nothing selected.
                            selectedLibID = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selected drfreew object, or null when there is no selection or the selected ID
        /// matches no entry. Like the ID getter, it may call kjfgh34fgdhhgf on that entry.
        /// </summary>
        public drfreew dsfoo32ro32o90s3
        {
            get
            {
                // Checks the raw field rather than the property, so an empty selection returns
                // early with no search and no loading.
                if (selectedLibID == null)
                {
                    return null;
                }

                // Compares against the sdfsdf32343232sdf32 getter, which may itself search, update
                // idx and load the entry before this comparison runs.
                if (idx >= 0 && idx < sdfer3wer.Count && sdfer3wer[idx].dsfsfsdf == sdfsdf32343232sdf32)
                {
                    if (!sdfer3wer[idx].sdfsdfsd)
                    {
                        sdfer3wer[idx].kjfgh34fgdhhgf();
                    }
                    return sdfer3wer[idx];
                }
                for (int i = 0; i < sdfer3wer.Count; i++)
                {
                    if (sdfer3wer[i].dsfsfsdf == sdfsdf32343232sdf32)
                    {
                        idx = i;
                        if (!sdfer3wer[i].sdfsdfsd)
                        {
                            sdfer3wer[i].kjfgh34fgdhhgf();
                        }
                        return sdfer3wer[i];
                    }
                }
                // Reached when the selected ID matches no entry in sdfer3wer.
                return null;
            }
        }

        /// <summary>
        /// Finds a book by walking four levels: library ID, then a top category in sdf34e23fds,
        /// then a sub category in dfgdf43dfg433, then a book in sdf34dsfsd. Each matched level is
        /// loaded on first touch. Returns null on any miss.
        /// </summary>
        public dfsdfderew sdf3ri23oosdfo2o(string LibID, string TopCatID, string SubCatID, string BookID)
        {
            // All four IDs are needed to walk the levels, so a missing one returns null at once.
            if (LibID == null || TopCatID == null || SubCatID == null || BookID == null)
            {
                return null;
            }
            
            // Lets a lookup made before the settings event still find data, by loading the
            // libraries here.
            if (!sdferew)
            {
                LoadLibraries();
            }
            // If loading did not set sdferew, there are no lists worth searching.
            if (!sdferew)
            {
                return null;
            }

            // If a level does not match, the loops keep going instead of returning, so a later
            // library with the same ID is also searched.
            for (int i = 0; i < sdfer3wer.Count; i++)
            {
                if (sdfer3wer[i].dsfsfsdf == LibID)
                {
                    // Each level follows the same pattern: when its flag is false, its load method
                    // is called so that the child list below it is filled before the search.
                    if (!sdfer3wer[i].sdfsdfsd)
                    {
                        sdfer3wer[i].kjfgh34fgdhhgf();
                    }
                    for (int j = 0; j < sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == TopCatID)
                        {
                            if (!sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                            {
                                sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                            }
                            for (int k = 0; k < sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == SubCatID)
                                {
                                    if (!sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                    {
                                        sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                    }
                                    for (int l = 0; l < sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                    {
                                        if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == BookID)
                                        {
                                            // Returns the first book in the matched sub category
                                            // whose dsf3r3d equals BookID.
                                            return sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns the smallest non-negative number not yet used by a name of the form
        /// "&lt;Untitled&gt; N", where &lt;Untitled&gt; is the localized Untitled text. Example:
        /// the names "Untitled 0", "Untitled 1" and "Untitled 3" give the sorted list [0, 1, 3];
        /// index 2 holds 3, so the result is 2.
        /// </summary>
        public int sdf3r23432sded()
        {
            List<int> IDs = new List<int>();
            
            for (int i = 0; i < sdf3ersdsd.Count; i++)
            {
                // A cheap pre-filter; the exact format is checked after splitting.
                if (sdf3ersdsd[i].Name.Contains(SyleVia.Resources.Languages.Strings.Untitled))
                {
                    // Spaces, commas, periods, colons and tabs all split the name, so "Untitled
                    // 4." becomes three parts and is not counted.
                    string[] array = sdf3ersdsd[i].Name.Split(new char[] { ' ', ',', '.', ':', '\t' });
                    int num;
                    // Only names that split into exactly two parts, where the first is the
                    // Untitled text and the second parses as an int, are counted; each number is
                    // recorded once.
                    if (array.Length == 2 && array[0].Trim() == SyleVia.Resources.Languages.Strings.Untitled && int.TryParse(array[1].Trim(), out num) && !IDs.Contains(num))
                    {
                        IDs.Add(num);
                    }
                }
            }

            // Once sorted, a list with no gaps starting at 0 has IDs[i] == i at every index, so
            // the first index where they differ is a free number.
            IDs.Sort();
            for (int i = 0; i < IDs.Count; i++)
            {
                // Example: the list [1, 2] fails at i = 0, so 0 is returned.
                if (i != IDs[i])
                {
                    return i;
                }
            }
            
            // No gap was found: the result is one past the largest number, for example [0, 1, 2]
            // gives 3.
            if (IDs.Count > 0)
            {
                return IDs[IDs.Count - 1] + 1;
            }
            // No untitled names exist, so numbering starts at 0.
            return 0;
        }

        #region Release Resources

        /// <summary>
        /// Disposes the worker whether called from Dispose or from the finalizer; the disposing
        /// flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (CleanDirectoryBackgroundWorker != null)
            {
                CleanDirectoryBackgroundWorker.Dispose();
            }
        }

        public void Dispose()
        {
            // Passing true marks an explicit call, and SuppressFinalize then stops the finalizer
            // from running this cleanup a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~adsdsae21q323()
        {
            // Reached only if Dispose was never called.
            Dispose(false);
        }

        #endregion

        #region Library function

        /// <summary>
        /// Registers an existing drfreew. A matching sdf3423dsfsd record is built from it so that
        /// both lists grow together. The selection is not changed and duplicate IDs are not
        /// checked.
        /// </summary>
        public void sdf23sdf43232ds(drfreew library)
        {
            // The record takes its name from sdf3423dsfsdf, its ID from dsfsfsdf and its color
            // from dsfsfds.
            sdf3423dsfsd h = new sdf3423dsfsd(library.sdf3423dsfsdf, library.dsfsfsdf);
            h.Color = library.dsfsfds;

            // Both calls run on the library before it becomes visible in sdfer3wer.
            library.fdg34ui6gfhfg();
            library.rte4rtertre();
            sdfer3wer.Add(library);

            sdf3ersdsd.Add(h);

            return;
        }

        /// <summary>
        /// Create an empty library with Name as the name, return the ID of the new library
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string sdf3423sddf32sfd(string Name)
        {
            // Builds a fresh ID from "Lib", the current tick count and a GUID in N format (32 hex
            // digits, no hyphens), then passes it through stringClean.CleanId; the cleaned value
            // is what gets stored and returned.
            DateTime Now = DateTime.Now;
            String ID = "Lib" + Now.Ticks.ToString() + Guid.NewGuid().ToString("N");
            ID = stringClean.CleanId(ID);          
            
            sdf3423dsfsd SimpleLibProp = new sdf3423dsfsd(Name, ID);
            drfreew TabLib = new drfreew(Name, ID, null);
            // Marking the new, empty library with sdfsdfsd = true means the selection getters
            // never call kjfgh34fgdhhgf on it.
            TabLib.sdfsdfsd = true;
            TabLib.rte4rtertre();
            sdfer3wer.Add(TabLib);
            sdf3ersdsd.Add(SimpleLibProp);

            // Selects the new library. The setter finds it because both lists were appended above,
            // so this assignment must stay after the Add calls.
            this.sdfsdf32343232sdf32 = ID;

            // Returns the cleaned ID, which is the key used by the removal and lookup methods.
            return ID;
        }

        public void sdfs22sdf232d()
        {
            // Reorders only sdf3ersdsd, using the default comparer of sdf3423dsfsd; sdfer3wer
            // keeps its order.
            this.sdf3ersdsd.Sort();
        }

        /// <summary>
        /// Removes the library with this ID from both lists. If it was in sdf3ersdsd, the selection
        /// first moves to a neighbour in that list.
        /// </summary>
        public void sdfsfdsf322xzcv(string id)
        {
            for (int i = 0; i < this.sdf3ersdsd.Count; i++)
            {
                if (this.sdf3ersdsd[i].ID == id)
                {
                    // The selection moves to the next record, or to the previous one if the
                    // removed record was last. Example: in [A, B, C], removing B selects C,
                    // removing C selects B, and removing the only record A clears the selection.
                    if (i + 1 < this.sdf3ersdsd.Count)
                    {
                        this.sdfsdf32343232sdf32 = this.sdf3ersdsd[i + 1].ID;
                    }
                    else if (i - 1 >= 0)
                    {
                        this.sdfsdf32343232sdf32 = this.sdf3ersdsd[i - 1].ID;
                    }
                    else
                    {
                        this.sdfsdf32343232sdf32 = null;
                    }
                    // The neighbour is selected before removal, while its index is still i + 1 or
                    // i - 1.
                    this.sdf3ersdsd.RemoveAt(i);
                    break;
                }
            }

            // Clears the selection once the list is empty, and also when the ID was never found in
            // an already empty list.
            if (this.sdf3ersdsd.Count == 0)
            {
                this.sdfsdf32343232sdf32 = null;
            }
                        
            // Runs even when sdf3ersdsd held no such ID, so an entry present only in sdfer3wer is
            // still removed.
            for (int i = 0; i < this.sdfer3wer.Count; i++)
            {
                if (sdfer3wer[i].dsfsfsdf == id)
                {
                    // fdgdfg575hg is called on the library before it leaves the list.
                    this.sdfer3wer[i].fdgdfg575hg();
                    this.sdfer3wer.RemoveAt(i);
                    break;
                }
            }
            return;
        }

        #endregion


        public void dsfaszxcv232dsd()
        {
            // The library lists must be written into the settings holder before
            // asdfjjkj348u98usdfiji34dfds runs, so that this call sees current data.
            SaveLibrarySettings();
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjjkj348u98usdfiji34dfds();
        }

        /// <summary>
        /// Called just before close the main window
        /// </summary>
        public void SaveLibrarySettings()
        {
            // Stores the selection through the getter, so an ID that no longer matches any library
            // is saved as null.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoelewlboiid = this.sdfsdf32343232sdf32;

            // The three arrays share one index, so the i-th ID, name and color describe the same
            // library, which is what LoadLibraries expects.
            string[] IDs = new string[this.sdf3ersdsd.Count];
            string[] Names = new string[this.sdf3ersdsd.Count];
            string[] Colors = new string[this.sdf3ersdsd.Count];
            for (int i = 0; i < this.sdf3ersdsd.Count; i++)
            {
                if (this.sdf3ersdsd[i].Name != null)
                {
                    // Decoding before encoding stops a name that is already escaped from being
                    // escaped twice. Example: "My Lib" is stored as "My_x0020_Lib", and a name
                    // already equal to "My_x0020_Lib" decodes to "My Lib" and encodes back to the
                    // same string. A null name leaves a null slot, which LoadLibraries skips.
                    Names[i] = XmlConvert.EncodeName(XmlConvert.DecodeName(this.sdf3ersdsd[i].Name));
                }
                IDs[i] = this.sdf3ersdsd[i].ID;
                Colors[i] = this.sdf3ersdsd[i].Color;
            }

            // Each target array is replaced only when its holder exists; a missing holder keeps
            // its old data.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lobosoowewe != null)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lobosoowewe.InfoString = IDs;
            }
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lbosnneow != null)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lbosnneow.InfoString = Names;
            }
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lodfowerewo != null)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lodfowerewo.InfoString = Colors;
            }  
        }

        /// <summary>
        /// Runs when the settings holder reports it has loaded. Libraries are always loaded first,
        /// then at most one of the guide and the directory pass runs, and the guide takes
        /// precedence.
        /// </summary>
        private void SettingsManager_SettingManagerLoaded(object sender, EventArgs e)
        {
            LoadLibraries();

            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsj3i4jijdsf3sd)
            {
                ShowGuide();
            }
            else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfji3jijsdifj3sfds343)
            {
                CleanLibraryDirectories();
            }
        }

        /// <summary>
        /// Rebuilds the libraries from the stored name, ID and color arrays, restores the
        /// selection, then fills the main window: panel widths, library tabs, and the selected
        /// library, top category, sub category and book. Entries already in either list are
        /// skipped, so running it again adds only new IDs.
        /// </summary>
        private void LoadLibraries()
        {
            //Start reading the library information file
            List<string> IDs = new List<string>();

            //Read and create all libraries
            for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lbosnneow.InfoString.Length; i++)
            {
                // A null name slot, as written by SaveLibrarySettings for a null Name, is skipped
                // entirely.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lbosnneow.InfoString[i] != null)
                {
                    // Names are decoded twice, so a name saved with double escaping still comes
                    // back as plain text; decoding plain text leaves it unchanged.
                    string Name = XmlConvert.DecodeName(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lbosnneow.InfoString[i]);
                    //processes double encoded string
                    Name = XmlConvert.DecodeName(Name);

                    string ID = null;
                    // The ID and color arrays are read at the same index as the names. An empty
                    // array gives null, and a null ID drops the entry below.
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lobosoowewe != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lobosoowewe.InfoString.Length > 0)
                    {
                        ID = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lobosoowewe.InfoString[i];
                    }

                    string Color = null;
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lodfowerewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lodfowerewo.InfoString.Length > 0)
                    {
                        Color = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.lodfowerewo.InfoString[i];
                    }

                    // IDs holds only the IDs seen in this pass, so a repeated ID in the stored
                    // arrays keeps its first occurrence.
                    if (Name != null && ID != null && !IDs.Contains(ID))
                    {
                        IDs.Add(ID);

                        sdf3423dsfsd l = new sdf3423dsfsd(Name, ID);
                        l.Color = Color;

                        drfreew t = new drfreew(Name, ID, Color);

                        // Checks both lists, because an ID may already be registered by an earlier
                        // load, by sdf3423sddf32sfd or by sdf23sdf43232ds.
                        bool found = false;
                        for (int i2 = 0; i2 < this.sdf3ersdsd.Count; i2++)
                        {
                            if (this.sdf3ersdsd[i2].ID == ID)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            for (int i2 = 0; i2 < this.sdfer3wer.Count; i2++)
                            {
                                if (this.sdfer3wer[i2].dsfsfsdf == ID)
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                        // Both objects are appended together so that they share an index.
                        if (!found)
                        {
                            this.sdfer3wer.Add(t);
                            this.sdf3ersdsd.Add(l);
                        }
                    }
                }
            }

            // Set before the UI work, so sdf3ri23oosdfo2o does not start a second load while the
            // steps below are running.
            this.sdferew = true;

            // Goes through the setter: a stored ID that no longer exists keeps the current
            // selection, or falls back to the first library, or leaves nothing selected when there
            // are no libraries.
            this.sdfsdf32343232sdf32 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoelewlboiid;
            // Loads the selected library up front so that its category lists are filled before the
            // UI is built from them.
            for (int i = 0; i < this.sdfer3wer.Count; i++)
            {
                if (this.sdfer3wer[i].dsfsfsdf == this.sdfsdf32343232sdf32)
                {
                    if (!this.sdfer3wer[i].sdfsdfsd)
                    {
                        this.sdfer3wer[i].kjfgh34fgdhhgf();
                    }
                    break;
                }
            }

            if (Application.Current.MainWindow is mainWindow)
            {
                // A stored width is applied only above 75, so a value of 0 or one that is too
                // small keeps the layout's own width. The right panel follows the same rule.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoowd > 75)
                {
                    (Application.Current.MainWindow as mainWindow).LeftPanel.Width = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoowd;
                }
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.regfowoed > 75)
                {
                    (Application.Current.MainWindow as mainWindow).RightPanel.Width = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.regfowoed;
                }
                
                fdserwezdsfe allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allControls != null)
                {
                    // If either control list does not hold edrfr3w34 items, erewrwerwerwe is
                    // called before any control is loaded.
                    if (allControls.sfdsagrtytrytr.Count != allControls.edrfr3w34 ||
                        allControls.dfgdf345435.Count != allControls.edrfr3w34)
                    {
                        allControls.erewrwerwerwe();
                    }

                    SyleVia.Interface.LeftTopTab.LeftTopTabControl MyLeftTopTabControl =
                        Application.Current.MainWindow.FindName("MyLeftTopTabControl") as
                        SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                    if (MyLeftTopTabControl != null)
                    {
                        // WorkingOnData stays true while tabs are added and the levels are loaded,
                        // and is reset to false afterwards.
                        MyLeftTopTabControl.WorkingOnData = true;

                        //load the Libs to GUI
                        for (int i = 0; i < this.sdf3ersdsd.Count; i++)
                        {
                            // Reads sdfer3wer and sdf3ersdsd at the same index. The flag passed to
                            // AddLibUIOnly is true for every library except the selected one.
                            if (this.sdfer3wer[i].dsfsfsdf != this.sdfsdf32343232sdf32)
                            {
                                MyLeftTopTabControl.AddLibUIOnly(this.sdf3ersdsd[i].Name, this.sdf3ersdsd[i].ID, true);
                            }
                            else
                            {
                                MyLeftTopTabControl.AddLibUIOnly(this.sdf3ersdsd[i].Name, this.sdf3ersdsd[i].ID, false);
                            }
                        }
                        // With no libraries, every level (library, top category, sub category,
                        // book) is given null and its current-ID field is cleared.
                        if (this.sdf3ersdsd.Count == 0)
                        {
                            allControls.dsfsdfrweewrwe(null);
                            allControls.xfsdfbngrteer = null;
                            allControls.sdfsdfsdfsdf(null);
                            allControls.sada5643543 = null;
                            allControls.sdfdsfwqu65464dfg(null);
                            allControls.dsfds86745vbcvcx = null;
                            allControls.dfsgwdsf45324234(null);
                            allControls.fgdf8567546 = null;
                        }

                        //Load WorkingLib
                        for (int i = 0; i < sdfer3wer.Count; i++)
                        {
                            // Only the selected library is pushed into the controls; the loop
                            // stops after it.
                            if (sdfer3wer[i].dsfsfsdf == this.sdfsdf32343232sdf32)
                            {
                                if (!sdfer3wer[i].sdfsdfsd)
                                {
                                    sdfer3wer[i].kjfgh34fgdhhgf();
                                }

                                // load Lib
                                dsfs3423432sdfsad23423 FakeLeftTabControlInputData = new dsfs3423432sdfsad23423();
                                // The input holds a single library ID, which is also used as both
                                // the selected library and the selected tab.
                                List<string> LibIDs = new List<string>();
                                LibIDs.Add(sdfer3wer[i].dsfsfsdf);
                                FakeLeftTabControlInputData.ToBeLoadedLeftTabControlIDs = LibIDs;
                                FakeLeftTabControlInputData.SelectedLibID = this.sdfsdf32343232sdf32;
                                FakeLeftTabControlInputData.SelectedLeftTabControlID = this.sdfsdf32343232sdf32;
                                allControls.dsfsdfrweewrwe(FakeLeftTabControlInputData);
                                allControls.xfsdfbngrteer = this.sdfsdf32343232sdf32;

                                //load Lib CustomTabControl
                                if (sdfer3wer[i].sdf34e23fds.Count == 0)
                                {
                                    // A library with no top categories clears the three lower
                                    // levels.
                                    allControls.sdfsdfsdfsdf(null);
                                    allControls.sada5643543 = null;
                                    allControls.sdfdsfwqu65464dfg(null);
                                    allControls.dsfds86745vbcvcx = null;
                                    allControls.dfsgwdsf45324234(null);
                                    allControls.fgdf8567546 = null;
                                }
                                for (int j = 0; j < sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // The top category to show is the one whose ID equals the
                                    // library's y4543dsfs3432dfd. If none matches, the lower
                                    // levels are left as they are.
                                    if (sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == sdfer3wer[i].y4543dsfs3432dfd)
                                    {
                                        if (!sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                        {
                                            sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                        }

                                        // create the selected customTabControl
                                        List<string[]> toBeLoadedCustomTabControlIDs = new List<string[]>();
                                        // The top-category tab is identified by the pair [library
                                        // ID, top category ID].
                                        string[] l2 = new string[2];
                                        l2[0] = sdfer3wer[i].dsfsfsdf;
                                        l2[1] = sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd;
                                        toBeLoadedCustomTabControlIDs.Add(l2);
                                        LoadCustomTabControlInputData InputData_l = new LoadCustomTabControlInputData();
                                        InputData_l.ToBeLoadedCustomTabControlIDs = toBeLoadedCustomTabControlIDs;
                                        InputData_l.SelectedCustomTabControlID = sdfer3wer[i].y4543dsfs3432dfd;
                                        allControls.sdfsdfsdfsdf(InputData_l);
                                        allControls.sada5643543 = sdfer3wer[i].y4543dsfs3432dfd;

                                        //load CustomTabControl right tabControl
                                        if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count == 0)
                                        {
                                            // A top category with no sub categories clears the sub
                                            // category and book levels.
                                            allControls.sdfdsfwqu65464dfg(null);
                                            allControls.dsfds86745vbcvcx = null;
                                            allControls.dfsgwdsf45324234(null);
                                            allControls.fgdf8567546 = null;
                                        }
                                        for (int k = 0; k < sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            // The sub category to show is the one whose ID equals
                                            // the top category's adf4ygfgh54fg.
                                            if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg)
                                            {
                                                if (!sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                {
                                                    sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                }

                                                // create the selected rightTabControl
                                                LoadRightTabControlInputData FakeRightTabControlInputData =
                                                    new LoadRightTabControlInputData();
                                                // The sub-category input carries the selected top
                                                // category, sub category and book, and a single tab
                                                // key [library, top category, sub category].
                                                FakeRightTabControlInputData.SelectedTopCatID =
                                                    sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd;
                                                FakeRightTabControlInputData.SelectedSubCatID =
                                                    sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg;
                                                FakeRightTabControlInputData.SelectedBookID =
                                                    sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                List<string[]> toBeLoadedRightTabControlIDs = new List<string[]>();
                                                string[] SelectedRightTabControlID = { sdfer3wer[i].dsfsfsdf, sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd,
                                                                                         sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg };
                                                toBeLoadedRightTabControlIDs.Add(SelectedRightTabControlID);
                                                FakeRightTabControlInputData.ToBeLoadedRightTabControlIDs =
                                                    toBeLoadedRightTabControlIDs;
                                                FakeRightTabControlInputData.SelectedRightTabControlID =
                                                    sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg;
                                                allControls.sdfdsfwqu65464dfg(FakeRightTabControlInputData);
                                                allControls.dsfds86745vbcvcx =
                                                    sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg;

                                                //load bookControl
                                                if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count == 0)
                                                {
                                                    // When sdfsdf34dsfds is empty, the book level is
                                                    // cleared; the book search below reads sdf34dsfsd.
                                                    allControls.dfsgwdsf45324234(null);
                                                    allControls.fgdf8567546 = null;
                                                }
                                                // The book to show is the one whose dsf3r3d equals
                                                // the sub category's fdsg435hjghf56fgf; it is loaded
                                                // first if its flag is false.
                                                for (int l = 0; l < sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                {
                                                    if (sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d ==
                                                        sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf)
                                                    {
                                                        if (!sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfgdffdlgfdpp32mrbvcomo4er)
                                                        {
                                                            sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].fgddgmopo45io300dfgbvcvji9045i34();
                                                        }
                                                        //add the current book ID
                                                        LoadBookControlInputData h2 = new LoadBookControlInputData();
                                                        // The book input carries all four selected IDs plus
                                                        // dfg43dfg4534dfg, which is passed as
                                                        // TobePreLoadPageNum.
                                                        h2.SelectedBookID =
                                                            sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                        h2.SelectedSubCatID =
                                                            sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg;
                                                        h2.SelectedTopCatID =
                                                            sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd;
                                                        h2.WorkingLibID = sdfer3wer[i].dsfsfsdf;
                                                        h2.TobePreLoadPageNum =
                                                            sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfg43dfg4534dfg;
                                                        List<string[]> ToBeLoadedBookControlIDs = new List<string[]>();
                                                        // The book tab is identified by [library, top
                                                        // category, sub category, book].
                                                        string[]
                                                            ToBeLoadedBookControlID = { sdfer3wer[i].dsfsfsdf,
                                                                                         sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd,
                                                                                         sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg,
                                                                                         sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d
                                                                                                         };
                                                        if (!ToBeLoadedBookControlIDs.Contains(ToBeLoadedBookControlID))
                                                        {
                                                            ToBeLoadedBookControlIDs.Add(ToBeLoadedBookControlID);
                                                        }
                                                        h2.ToBeLoadedBookControlIDs = ToBeLoadedBookControlIDs;
                                                        allControls.dfsgwdsf45324234(h2);
                                                        allControls.fgdf8567546 =
                                                            sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d;
                                                        // Each break ends its level's search after the first
                                                        // match, so only one item per level is pushed to the
                                                        // controls.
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

                        // Reset before the tab is selected below.
                        MyLeftTopTabControl.WorkingOnData = false;

                        // Selects the tab whose Tag text equals the selected library ID; when
                        // nothing is selected, no tab matches.
                        for (int i = 0; i < MyLeftTopTabControl.Items.Count; i++)
                        {
                            if ((
                                    MyLeftTopTabControl.Items[i] as SyleVia.Interface.LeftTopTab.LeftTopTabItem)
                                    .Tag.ToString() == this.sdfsdf32343232sdf32)
                            {
                                MyLeftTopTabControl.SelectedIndex = i;
                                break;
                            }
                        }

                        if (allControls != null)
                        {
                            // Marks the first load of the left top tab control as finished.
                            allControls.IsFirstTimeLoadLeftTopTabControl = false;
                        }

                        // Called only after the tabs and the selected controls are in place.
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mnsuujj3uiuisdikdkj340990989fs3s();
                    }
                }
            }
        }

        private void ShowGuide()
        {
            // The guide file sylevia.pdf is expected in the same directory as the entry assembly.
            String BasePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            String GuidePath = Path.Combine(BasePath, "sylevia.pdf");

            // If the file is absent, nothing happens.
            if (File.Exists(GuidePath))
            {
                List<string> PDFFilePaths = new List<string>();
                PDFFilePaths.Add(GuidePath);

                // The import runs only when the main window and both levels of its controls exist.
                // The PDF is imported as a BookControl.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(PDFFilePaths, true, SyleVia.Controls.TabControlType.BookControl, null);                    
                }
            }
        }

        private void CleanLibraryDirectories()
        {
            try
            {
                // The directory path comes from a static setting. Any exception from building the
                // DirectoryInfo or listing its subdirectories is caught and dropped, so the
                // settings handler finishes normally.
                DirectoryInfo libraryDirectory = new DirectoryInfo(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d);
                if (libraryDirectory.Exists)
                {
                    // Lists the subdirectories of the library directory when it exists.
                    DirectoryInfo[] ToBeCleanedDirectoryPaths = libraryDirectory.GetDirectories();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
