/*
 * Implements an undoable rename of one library as a FileCommandItem: Redo writes RenamedName and
 * Undo writes OrigName into the same places. Both methods find the entry in allLibs.sdfer3wer
 * whose dsfsfsdf equals LibID and set its sdf3423dsfsdf. They set the Name of the matching ID in
 * allLibs.sdf3ersdsd and read back the category and selection state stored under that entry. They
 * then pass that state to allControls.dfsdfrwerwe and relabel and select the left top tab whose
 * Tag equals LibID. Callers set OrigName, RenamedName and LibID before the item runs.
 */
using System.Windows;
using System.Windows.Controls;
using SyleVia.Resources.Languages;
using SyleVia.BookData;
using SyleVia.Tab.Left;
namespace SyleVia.Controls
{
    /// <summary>
    /// Command item for one library rename, holding both names so the same object can be replayed
    /// in either direction.
    /// </summary>
    public class RenameLibCommandItem : FileCommandItem
    {
        /// <summary>
        /// Name written back by Undo, both into the library data and onto the tab label.
        /// </summary>
        public string OrigName;
        /// <summary>
        /// Name written by Redo; it goes to the same three places that Undo restores.
        /// </summary>
        public string RenamedName;
        /// <summary>
        /// Key matched against dsfsfsdf in allLibs.sdfer3wer, against ID in allLibs.sdf3ersdsd and
        /// against the tab Tag text; a null value makes Redo and Undo return without changes.
        /// </summary>
        public string LibID;
        #region Ctor
        public RenameLibCommandItem(FileCommandStack commandStack)
            : base(commandStack)
        {
            // Both hints come from the localized Strings resources and are the same ones the top
            // category rename uses.
            RedoHint = Strings.RedoRename;
            UndoHint = Strings.UndoRename;
        }
        #endregion
        /// <summary>
        /// Always refuses to merge, so every rename stays its own undo step even when several
        /// renames of the same library follow each other.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// Applies RenamedName, then restores the view to the library's stored category and
        /// selection so the renamed tab is shown and selected.
        /// </summary>
        public override void Redo()
        {
            // Without an owning command stack the item does nothing.
            if (_commandStack != null)
            {
                #region persistentData
                // These defaults reach dfsdfrwerwe unchanged when a level of the nested state
                // below is null, e.g. no dsfsdfs33qdcgdfds leaves currentCatID and
                // pageSelectTextCatID null and selectionIndex 0.
                string topCatID = null;
                string currentCatID = null;
                string pageSelectTextCatID = null;
                int selectionIndex = 0;

                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    fdserwezdsfe tabManager = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returns before any write if the key, the tab manager or the library
                    // collection is missing, so no partial rename happens.
                    if (LibID == null || tabManager == null || allLibs == null)
                    {
                        return;
                    }
                    if (LibID != null)
                    {
                        // Linear search by dsfsfsdf; the break at the end of the match stops after
                        // the first hit, and with no hit nothing is written and no UI is touched.
                        for (int w = 0; w < allLibs.sdfer3wer.Count; w++)
                        {
                            if (allLibs.sdfer3wer[w].dsfsfsdf == LibID)
                            {
                                // Calls kjfgh34fgdhhgf only when sdfsdfsd is false, before any
                                // field of the entry is written or read; the same flag-then-call
                                // pattern repeats for hb4523dsdfds and dfgsdgdfgf below.
                                if (!allLibs.sdfer3wer[w].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[w].kjfgh34fgdhhgf();
                                }
                                // Points sdfsdf32343232sdf32 at this library before the entry and
                                // collection methods run.
                                allLibs.sdfsdf32343232sdf32 = LibID;
                                allLibs.sdfer3wer[w].sdf3423dsfsdf = RenamedName;
                                // The second list is searched by ID and only its first match is
                                // renamed; if none matches, the list is left unchanged while the
                                // entry itself is still renamed.
                                for (int x = 0; x < allLibs.sdf3ersdsd.Count; x++)
                                {
                                    if (allLibs.sdf3ersdsd[x].ID == LibID)
                                    {
                                        allLibs.sdf3ersdsd[x].Name = RenamedName;
                                        break;
                                    }
                                }
                                // The stored top category ID is read after the rename so it can be
                                // handed to dfsdfrwerwe.
                                topCatID = allLibs.sdfer3wer[w].y4543dsfs3432dfd;

                                // Each nested level is read only if present, so a missing level
                                // stops the chain and the remaining values keep their defaults.
                                if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds != null)
                                {
                                    if (!allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.hb4523dsdfds)
                                    {
                                        allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                    }
                                    currentCatID = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                    {
                                        if (!allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgsdgdfgf)
                                        {
                                            allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                        }
                                        pageSelectTextCatID = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                        if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            // selectionIndex comes from dfg43dfg4534dfg of the
                                            // innermost object and stays 0 when that object is
                                            // null.
                                            selectionIndex = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                        }
                                    }
                                }
                                // Here rte4rtertre and dsfaszxcv232dsd run after the state has
                                // been read; Undo runs them before reading it.
                                allLibs.sdfer3wer[w].rte4rtertre();
                                allLibs.dsfaszxcv232dsd();
                                #endregion

                                // The tab update runs only when MyLeftTopTabControl exists; the
                                // data changes above are kept either way.
                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, topCatID, currentCatID, pageSelectTextCatID, selectionIndex);
                                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = pageSelectTextCatID;
                                    // Tabs are matched by comparing Tag.ToString() to LibID. The
                                    // first matching LeftTopTabItem gets the new label and becomes
                                    // selected, and tabs of other types or with a null Tag are
                                    // skipped.
                                    for (int x = 0; x < (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items.Count; x++)
                                    {
                                        if ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] is SyleVia.Interface.LeftTopTab.LeftTopTabItem && ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).Tag != null && ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == LibID)
                                        {
                                            ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).TabItemTextBlock.Text = RenamedName;
                                            (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.SelectedIndex = x;
                                            break;
                                        }
                                    }
                                }
                                // Leaves the library search once the matching entry has been
                                // handled.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of Redo that writes OrigName instead of RenamedName, with the same guards and
        /// search.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                #region persistentData
                string topCatID = null;
                string currentCatID = null;
                string pageSelectTextCatID = null;
                int selectionIndex = 0;

                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    fdserwezdsfe tabManager = (Application.Current.MainWindow as mainWindow).allControls;
                    if (LibID == null || tabManager == null || allLibs == null)
                    {
                        return;
                    }
                    if (LibID != null)
                    {
                        for (int w = 0; w < allLibs.sdfer3wer.Count; w++)
                        {
                            if (allLibs.sdfer3wer[w].dsfsfsdf == LibID)
                            {
                                if (!allLibs.sdfer3wer[w].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[w].kjfgh34fgdhhgf();
                                }
                                allLibs.sdfsdf32343232sdf32 = LibID;
                                // Restores the entry's name; the matching sdf3ersdsd item gets the
                                // same value in the loop below.
                                allLibs.sdfer3wer[w].sdf3423dsfsdf = OrigName;
                                for (int x = 0; x < allLibs.sdf3ersdsd.Count; x++)
                                {
                                    if (allLibs.sdf3ersdsd[x].ID == LibID)
                                    {
                                        allLibs.sdf3ersdsd[x].Name = OrigName;
                                        break;
                                    }
                                }
                                // In this direction the entry and collection methods run before
                                // the category state is read, so the values passed to dfsdfrwerwe
                                // are those present after these calls.
                                allLibs.sdfer3wer[w].rte4rtertre();
                                allLibs.dsfaszxcv232dsd();

                                // Same nested read as in Redo; null levels leave currentCatID,
                                // pageSelectTextCatID and selectionIndex at null, null and 0.
                                topCatID = allLibs.sdfer3wer[w].y4543dsfs3432dfd;
                                if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds != null)
                                {
                                    if (!allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.hb4523dsdfds)
                                    {
                                        allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                    }
                                    currentCatID = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                    {
                                        if (!allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgsdgdfgf)
                                        {
                                            allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                        }
                                        pageSelectTextCatID = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                        if (allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            selectionIndex = allLibs.sdfer3wer[w].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                        }
                                    }
                                }
                                #endregion
                                // Relabels the tab with OrigName and selects it, using the same
                                // Tag match as Redo.
                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, topCatID, currentCatID, pageSelectTextCatID, selectionIndex);
                                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = pageSelectTextCatID;

                                    for (int x = 0; x < (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items.Count; x++)
                                    {
                                        if ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] is SyleVia.Interface.LeftTopTab.LeftTopTabItem && ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).Tag != null && ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == LibID)
                                        {
                                            ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[x] as SyleVia.Interface.LeftTopTab.LeftTopTabItem).TabItemTextBlock.Text = OrigName;
                                            (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.SelectedIndex = x;
                                            break;
                                        }
                                    }
                                }
                                // Stops after the first library whose dsfsfsdf equals LibID.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}//end
