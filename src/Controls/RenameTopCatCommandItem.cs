/*
 * Implements an undoable rename of one top category inside a library, with Redo applying
 * RenamedName and Undo restoring OrigName. Both methods find the library in allLibs.sdfer3wer by
 * LibID and the category in its sdf34e23fds whose adfs234dfsdfd equals TopCatID. They write the
 * name there and in the sdf3423dsfgefs item whose ID is TopCatID, and collect the category's
 * nested selection state. The UI pass then relabels the matching LeftTabItem under
 * tabManager.sfsf3werwerew, hands the state to dfsdfrwerwe, updates dfd967856dfg, refreshes
 * mySnapShots and clears the search control. LibID and TopCatID must both be set, or nothing
 * changes.
 */
using System.Windows;
using System.Windows.Controls;
using SyleVia.Resources.Languages;
using SyleVia.BookData;
using SyleVia.Tab.Left;
namespace SyleVia.Controls
{
    /// <summary>
    /// Command item for renaming one top category, identified by the pair LibID and TopCatID.
    /// </summary>
    public class RenameTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Name restored by Undo in the category data and on the left tab label.
        /// </summary>
        public string OrigName;
        /// <summary>
        /// Name applied by Redo to the same targets.
        /// </summary>
        public string RenamedName;
        /// <summary>
        /// Library key matched against dsfsfsdf in the data and against the Tag of tab controls in
        /// sfsf3werwerew and of dfd967856dfg.
        /// </summary>
        public string LibID;
        /// <summary>
        /// Category key matched against adfs234dfsdfd, against ID in sdf3423dsfgefs and against the
        /// Tag of LeftTabItem entries.
        /// </summary>
        public string TopCatID;
        #region Ctor
        public RenameTopCatCommandItem(FileCommandStack commandStack)
            : base(commandStack)
        {
            // Uses the same localized hints as the library rename.
            RedoHint = Strings.RedoRename;
            UndoHint = Strings.UndoRename;
        }
        #endregion
        /// <summary>
        /// Never merges, so consecutive renames of one category are undone one at a time.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// Applies RenamedName to the category in the data and the UI, then shows that category
        /// with its stored selection.
        /// </summary>
        public override void Redo()
        {
            // Does nothing while the item has no command stack.
            if (_commandStack != null)
            {
                #region persistentData
                // Defaults passed to dfsdfrwerwe when the category or its nested state is not
                // found: null IDs and index 0.
                string currentCatID = null;
                string pageSelectTextCatID = null;
                int selectionIndex = 0;

                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    fdserwezdsfe tabManager = (Application.Current.MainWindow as mainWindow).allControls;
                    // Either key, the library collection or the tab manager being null ends the
                    // call before any write.
                    if (LibID == null || TopCatID == null || allLibs == null || tabManager == null)
                    {
                        return;
                    }

                    if (LibID != null && TopCatID != null)
                    {
                        for (int w = 0; w < allLibs.sdfer3wer.Count; w++)
                        {
                            // The library is found by dsfsfsdf == LibID, and only the first match
                            // is processed because of the break after the category updates.
                            if (allLibs.sdfer3wer[w].dsfsfsdf == LibID)
                            {
                                if (!allLibs.sdfer3wer[w].sdfsdfsd)
                                {
                                    // Runs kjfgh34fgdhhgf only when sdfsdfsd is false, before the
                                    // library's categories are searched.
                                    allLibs.sdfer3wer[w].kjfgh34fgdhhgf();
                                }
                                allLibs.sdfsdf32343232sdf32 = LibID;
                                // Here dsfaszxcv232dsd runs right after sdfsdf32343232sdf32 is set
                                // and before any category is touched, unlike the library rename
                                // where it runs last.
                                allLibs.dsfaszxcv232dsd();

                                for (int x = 0; x < allLibs.sdfer3wer[w].sdf34e23fds.Count; x++)
                                {
                                    // Category match by adfs234dfsdfd; hb4523dsdfds false triggers
                                    // fghfgh443rfgrnuy56tgh first, the same guard pattern used for
                                    // dfgsdgdfgf below.
                                    if (allLibs.sdfer3wer[w].sdf34e23fds[x].adfs234dfsdfd == TopCatID)
                                    {
                                        if (!allLibs.sdfer3wer[w].sdf34e23fds[x].hb4523dsdfds)
                                        {
                                            allLibs.sdfer3wer[w].sdf34e23fds[x].fghfgh443rfgrnuy56tgh();
                                        }
                                        // Order matters here: the library's y4543dsfs3432dfd is
                                        // pointed at this category and rte4rtertre runs before the
                                        // new name is written, and fhfg546hggfh5654gfg runs on the
                                        // category after it.
                                        allLibs.sdfer3wer[w].y4543dsfs3432dfd = TopCatID;
                                        allLibs.sdfer3wer[w].rte4rtertre();
                                        allLibs.sdfer3wer[w].sdf34e23fds[x].sdf32432dsfsdf = RenamedName;
                                        allLibs.sdfer3wer[w].sdf34e23fds[x].fhfg546hggfh5654gfg();

                                        // The category's own nested state is read after the
                                        // rename; a null ghdfg4534fgfdd leaves pageSelectTextCatID
                                        // null and selectionIndex 0.
                                        currentCatID = allLibs.sdfer3wer[w].sdf34e23fds[x].adf4ygfgh54fg;
                                        if (allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd != null)
                                        {
                                            if (!allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.dfgsdgdfgf)
                                            {
                                                allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.dfgshgddfgd();
                                            }
                                            pageSelectTextCatID = allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                            if (allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                selectionIndex = allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }
                                        break;
                                    }
                                }
                                // The sdf3423dsfgefs list is renamed separately by ID, first match
                                // only; it is updated even if no category in sdf34e23fds matched.
                                for (int x = 0; x < allLibs.sdfer3wer[w].sdf3423dsfgefs.Count; x++)
                                {
                                    if (allLibs.sdfer3wer[w].sdf3423dsfgefs[x].ID == TopCatID)
                                    {
                                        allLibs.sdfer3wer[w].sdf3423dsfgefs[x].Name = RenamedName;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    #endregion
                    #region UpdateUI
                    // The UI pass sits outside the library loop, so it still runs when no library
                    // matched LibID, then with the default null and 0 state.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && tabManager != null)
                    {
                        //update cat
                        for (int j = 0; j < tabManager.sfsf3werwerew.Count; j++)
                        {
                            // Finds the first tab control in sfsf3werwerew whose Tag text equals
                            // LibID, and inside it the first item whose Tag text equals TopCatID,
                            // and relabels that item.
                            if (tabManager.sfsf3werwerew[j].Tag != null && tabManager.sfsf3werwerew[j].Tag.ToString() == LibID)
                            {
                                for (int x = 0; x < tabManager.sfsf3werwerew[j].Items.Count; x++)
                                {
                                    if ((tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).Tag != null && (tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).Tag.ToString() == TopCatID)
                                    {
                                        (tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).TabItemTextBlock.Text = RenamedName;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, currentCatID, pageSelectTextCatID, selectionIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = pageSelectTextCatID;
                        // dfd967856dfg is updated only when its Tag text equals LibID; otherwise
                        // no item there is relabelled or selected.
                        if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag.ToString() == LibID)
                        {
                            for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items.Count; x++)
                            {
                                // The first item with Tag text equal to TopCatID gets the new
                                // label and becomes the selected index.
                                if (((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items[x] as LeftTabItem).Tag != null && ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items[x] as LeftTabItem).Tag.ToString() == TopCatID)
                                {
                                    ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items[x] as LeftTabItem).TabItemTextBlock.Text = RenamedName;
                                    (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.SelectedIndex = x;
                                    break;
                                }
                            }
                        }


                        // Refreshes the snapshot list whenever it exists, so entries showing the
                        // category name are rebuilt.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Any exception from clearing the search control or from the dsfwsdrfr3432
                        // calls is caught and ignored, so the rename and UI updates already done
                        // stay in place.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Mirror of Redo that writes OrigName, with the same guards, search order and state
        /// collection.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                #region persistentData
                string currentCatID = null;
                string pageSelectTextCatID = null;
                int selectionIndex = 0;

                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    fdserwezdsfe tabManager = (Application.Current.MainWindow as mainWindow).allControls;
                    if (LibID == null || TopCatID == null || allLibs == null || tabManager == null)
                    {
                        return;
                    }

                    if (LibID != null && TopCatID != null)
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
                                allLibs.dsfaszxcv232dsd();

                                for (int x = 0; x < allLibs.sdfer3wer[w].sdf34e23fds.Count; x++)
                                {
                                    if (allLibs.sdfer3wer[w].sdf34e23fds[x].adfs234dfsdfd == TopCatID)
                                    {
                                        if (!allLibs.sdfer3wer[w].sdf34e23fds[x].hb4523dsdfds)
                                        {
                                            allLibs.sdfer3wer[w].sdf34e23fds[x].fghfgh443rfgrnuy56tgh();
                                        }
                                        allLibs.sdfer3wer[w].y4543dsfs3432dfd = TopCatID;
                                        allLibs.sdfer3wer[w].rte4rtertre();
                                        // The category name goes back to OrigName between
                                        // rte4rtertre and fhfg546hggfh5654gfg, the same order Redo
                                        // uses.
                                        allLibs.sdfer3wer[w].sdf34e23fds[x].sdf32432dsfsdf = OrigName;
                                        allLibs.sdfer3wer[w].sdf34e23fds[x].fhfg546hggfh5654gfg();

                                        currentCatID = allLibs.sdfer3wer[w].sdf34e23fds[x].adf4ygfgh54fg;
                                        if (allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd != null)
                                        {
                                            if (!allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.dfgsdgdfgf)
                                            {
                                                allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.dfgshgddfgd();
                                            }
                                            pageSelectTextCatID = allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                            if (allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                selectionIndex = allLibs.sdfer3wer[w].sdf34e23fds[x].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }
                                        break;
                                    }
                                }
                                for (int x = 0; x < allLibs.sdfer3wer[w].sdf3423dsfgefs.Count; x++)
                                {
                                    if (allLibs.sdfer3wer[w].sdf3423dsfgefs[x].ID == TopCatID)
                                    {
                                        // Restores OrigName in the sdf3423dsfgefs item whose ID
                                        // equals TopCatID, first match only.
                                        allLibs.sdfer3wer[w].sdf3423dsfgefs[x].Name = OrigName;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    #endregion
                    #region UpdateUI
                    // Unlike Redo, this condition does not test tabManager, which the guard near
                    // the start of Undo has already required to be non-null.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        //update cat
                        for (int j = 0; j < tabManager.sfsf3werwerew.Count; j++)
                        {
                            if (tabManager.sfsf3werwerew[j].Tag != null && tabManager.sfsf3werwerew[j].Tag.ToString() == LibID)
                            {
                                for (int x = 0; x < tabManager.sfsf3werwerew[j].Items.Count; x++)
                                {
                                    if ((tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).Tag != null && (tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).Tag.ToString() == TopCatID)
                                    {
                                        (tabManager.sfsf3werwerew[j].Items[x] as LeftTabItem).TabItemTextBlock.Text = OrigName;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, currentCatID, pageSelectTextCatID, selectionIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = pageSelectTextCatID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag.ToString() == LibID)
                        {
                            for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items.Count; x++)
                            {
                                // In this direction only SelectedIndex moves to the matching item;
                                // no TabItemTextBlock in dfd967856dfg is written.
                                if (((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items[x] as LeftTabItem).Tag != null && ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items[x] as LeftTabItem).Tag.ToString() == TopCatID)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.SelectedIndex = x;
                                    break;
                                }
                            }
                        }


                        // Refreshes the snapshot list after the restore, as Redo does.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Clearing the search control and calling hdooweoseerc and HideDigitPopup
                        // run inside a catch-all, so a failure there does not undo the restored
                        // name.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                    #endregion
                }
            }
        }
    }
}//end
