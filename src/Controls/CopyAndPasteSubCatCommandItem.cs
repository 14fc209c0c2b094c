using SyleVia;
using SyleVia.BookData;
using SyleVia.Common;
using SyleVia.Controls;
using SyleVia.Interface.Tab;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyleVia.Controls
{
    /// <summary>
    /// Undoable paste of one or more note groups (SubCategory) into a single folder; Undo takes
    /// them out and queues their files and search entries for removal, Redo adds the same objects
    /// back. All groups are taken to share the folder of the first one in the list.
    /// </summary>
    public class CopyAndPasteSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab position of the last group whose tab Undo removed; Redo reuses it as the insert
        /// index after clamping it into the tab control's current item range. Only one value is
        /// kept, so with several groups every group is reinserted at the same position.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Copy of the pasted groups. Undo overwrites each entry with the live object found in the
        /// folder, so Redo re-adds exactly the instances that were taken out, with their state.
        /// </summary>
        List<SubCategory> UndoSubCats = new List<SubCategory>();
        /// <summary>
        /// The list is copied, so later changes to the caller's list do not change what this
        /// command undoes or redoes.
        /// </summary>
        public CopyAndPasteSubCatCommandItem(FileCommandStack commandStack, List<SubCategory> lst)
            : base(commandStack)
        {
            UndoSubCats = new List<SubCategory>(lst);
            RedoHint = SyleVia.Resources.Languages.Strings.RedoPasteFile;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoPasteFile;
        }

        /// <summary>
        /// A paste is never merged with a following command; every paste stays a separate undo
        /// step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Removes every pasted group from its folder, marks it deleted, cancels pending index work
        /// for it, queues its data folder, note file, note folder and both search entries for
        /// removal, then refreshes the visible tabs, snapshots and search view. Does nothing when
        /// the command stack is unset; with an empty list only the global data is saved.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string active_FolderCat_ID = null;
                string old_active_FolderSub_ID = null;
                string newActiveNoteSubCatID = null;
                List<string> actionsNoSnapshot = new List<string>();

                string search_NoteTextBoxText = null;
                int search_NoteSliderValue = 0;

                // The main window must be the application's own window with libraries loaded, and
                // at least one group must exist, because the category and folder IDs are read from
                // the first group.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoSubCats.Count > 0)
                {
                    AllLibraries MyAllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    active_FolderCat_ID = UndoSubCats[0].FolderCatID;
                    old_active_FolderSub_ID = UndoSubCats[0].FolderSubID;

                    UIControls uiTypeControls = (Application.Current.MainWindow as mainWindow).allControls;

                    // Without the category or folder ID, or without the UI controls, there is
                    // nothing to locate or refresh, so the method returns before saving the global
                    // data.
                    if (active_FolderCat_ID == null || old_active_FolderSub_ID == null || uiTypeControls == null || MyAllLibs == null)
                    {
                        return;
                    }

                    if (active_FolderCat_ID != null && old_active_FolderSub_ID != null)
                    {
                        for (int i = 0; i < MyAllLibs.Categories.Count; i++)
                        {
                            if (MyAllLibs.Categories[i].ID == active_FolderCat_ID)
                            {
                                // The category and folder must be loaded and made active before
                                // their groups can be looked up and removed.
                                if (!MyAllLibs.Categories[i].IsLoaded)
                                {
                                    MyAllLibs.Categories[i].Load();
                                }
                                MyAllLibs.ActiveCategoryID = active_FolderCat_ID;
                                MyAllLibs.RefreshActiveCategory();
                                for (int j = 0; j < MyAllLibs.Categories[i].SubFolders.Count; j++)
                                {
                                    if (MyAllLibs.Categories[i].SubFolders[j].ID == old_active_FolderSub_ID)
                                    {
                                        if (!MyAllLibs.Categories[i].SubFolders[j].IsLoaded)
                                        {
                                            MyAllLibs.Categories[i].SubFolders[j].Load();
                                        }
                                        MyAllLibs.Categories[i].ActiveSubFolderID = old_active_FolderSub_ID;
                                        MyAllLibs.Categories[i].RefreshActiveSubFolder();

                                        // Walks the groups in reverse, so the last removed group
                                        // is the first one of the list and PosInt ends up holding
                                        // its tab position.
                                        for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                        {
                                            newActiveNoteSubCatID = UndoSubCats[u].ID;

                                            for (int k = 0; k < MyAllLibs.Categories[i].SubFolders[j].SubCategories.Count; k++)
                                            {
                                                // A group not found in the folder is skipped
                                                // silently; its entry in UndoSubCats stays as it
                                                // was.
                                                if (MyAllLibs.Categories[i].SubFolders[j].SubCategories[k].ID == newActiveNoteSubCatID)
                                                {
                                                    SubCategory s = MyAllLibs.Categories[i].SubFolders[j].SubCategories[k];

                                                    // Snapshot IDs of the group are gathered for all
                                                    // groups and dropped in one call after the loop.
                                                    List < string > lstActions = s.GetSnapshotIDs();

                                                    if (lstActions != null && lstActions.Count > 0)
                                                    {
                                                        actionsNoSnapshot.AddRange(lstActions);
                                                    }

                                                    // The ID is added only once, so repeated Undo/Redo
                                                    // cycles do not pile up duplicates in the deleted
                                                    // list.
                                                    if (!GlobalData.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                    {
                                                        GlobalData.DeletedSubCatIDs.Add(newActiveNoteSubCatID);
                                                    }

                                                    s.IsDeleted = true;
                                                    s.Unload();

                                                    UndoSubCats[u] = s;

                                                    int index;
                                                    // Frees a background control still bound to this
                                                    // group so it is no longer seen as working on it.
                                                    for (index = 0; index < uiTypeControls.BackgroundControls.Count; index++)
                                                    {
                                                        if (uiTypeControls.BackgroundControls[index].Tag != null && uiTypeControls.BackgroundControls[index].Tag.ToString() == newActiveNoteSubCatID)
                                                        {
                                                            uiTypeControls.BackgroundControls[index].IsWorkingOnBackgroundUI = false;
                                                            uiTypeControls.BackgroundControls[index].Tag = null;
                                                            break;
                                                        }
                                                    }

                                                    // Older removal entries for this ID are cleared
                                                    // first; otherwise a stale entry from an earlier
                                                    // cycle could sit beside the new ones queued below.
                                                    for (index = GlobalData.PendingRemoveFiles.Count - 1; index >= 0; index--)
                                                    {
                                                        if (GlobalData.PendingRemoveFiles[index].ID == newActiveNoteSubCatID)
                                                        {
                                                            GlobalData.PendingRemoveFiles.RemoveAt(index);
                                                        }
                                                    }

                                                    // Pending index tasks, queued index items and book
                                                    // tokens for this group are dropped under their
                                                    // locks, since other threads read and change these
                                                    // lists. Each loop runs backwards so that RemoveAt
                                                    // does not skip elements.
                                                    lock (IndexTaskManager.AddOrRemoveTaskLock)
                                                    {
                                                        if (IndexTaskManager.TaskList != null && IndexTaskManager.TaskList.Count > 0)
                                                        {
                                                            for (int i2 = IndexTaskManager.TaskList.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                if (IndexTaskManager.TaskList[i2].IndexTaskType == IndexTask.TaskType.Index &&
                                                                    IndexTaskManager.TaskList[i2].BookToken != null && IndexTaskManager.TaskList[i2].BookToken.indexBook != null &&
                                                                    IndexTaskManager.TaskList[i2].BookToken.indexBook.SubCatID == newActiveNoteSubCatID
                                                                    )
                                                                {
                                                                    IndexTaskManager.TaskList.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    lock (GlobalData.IndexQueueLock)
                                                    {
                                                        if (GlobalData.IndexQueue.Count > 0)
                                                        {
                                                            for (int i2 = GlobalData.IndexQueue.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                if (GlobalData.IndexQueue[i2].SubCatID == newActiveNoteSubCatID)
                                                                {
                                                                    GlobalData.IndexQueue.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    lock (GlobalData.BookTokenQueueLock)
                                                    {
                                                        if (GlobalData.BookTokenQueue.Count > 0)
                                                        {
                                                            for (int i2 = GlobalData.BookTokenQueue.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                // Unlike the task list above, this check assumes
                                                                // every queued token has an indexBook.
                                                                if (GlobalData.BookTokenQueue[i2].indexBook.SubCatID == newActiveNoteSubCatID)
                                                                {
                                                                    GlobalData.BookTokenQueue.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // The data folder of the group is
                                                    // DataDirectory\CatFolderName\SubFolderName\FolderName.
                                                    string fileName = GlobalData.DataDirectory;
                                                    fileName = System.IO.Path.Combine(fileName, s.CatFolderName);
                                                    fileName = System.IO.Path.Combine(fileName, s.SubFolderName);
                                                    fileName = System.IO.Path.Combine(fileName, s.FolderName);

                                                    RemoveFileInfo fi1 = new RemoveFileInfo();
                                                    fi1.filename = fileName;
                                                    fi1.ID = newActiveNoteSubCatID;
                                                    fi1.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    // Each entry carries the time it was queued; the
                                                    // removal timer can use this to wait before
                                                    // deleting, so a quick Redo can still take the entry
                                                    // out again.
                                                    fi1.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalData.PendingRemoveFiles.Contains(fi1))
                                                        GlobalData.PendingRemoveFiles.Add(fi1);

                                                    // The note file is
                                                    // NoteDirectory\CatFolderName\SubFolderName\<group
                                                    // ID>.xml, next to a note folder with the group's
                                                    // FolderName.
                                                    string noteDirectory = GlobalData.NoteDirectory;
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.CatFolderName);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.SubFolderName);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.ID + ".xml");

                                                    RemoveFileInfo fi4 = new RemoveFileInfo();
                                                    fi4.filename = noteDirectory;
                                                    fi4.ID = newActiveNoteSubCatID;
                                                    fi4.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    fi4.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalData.PendingRemoveFiles.Contains(fi4))
                                                        GlobalData.PendingRemoveFiles.Add(fi4);

                                                    noteDirectory = GlobalData.NoteDirectory;
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.CatFolderName);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.SubFolderName);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.FolderName);
                                                    RemoveFileInfo fi2 = new RemoveFileInfo();
                                                    fi2.filename = noteDirectory;
                                                    fi2.ID = newActiveNoteSubCatID;
                                                    fi2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    fi2.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalData.PendingRemoveFiles.Contains(fi2))
                                                        GlobalData.PendingRemoveFiles.Add(fi2);

                                                    // The search entries have no file name; the ID alone
                                                    // tells the removal what to drop from the book and
                                                    // note search indexes.
                                                    RemoveFileInfo fi3 = new RemoveFileInfo();
                                                    fi3.filename = null;
                                                    fi3.ID = newActiveNoteSubCatID;
                                                    fi3.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                    fi3.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalData.PendingRemoveFiles.Contains(fi3))
                                                        GlobalData.PendingRemoveFiles.Add(fi3);
                                                    // The searcher also keeps the ID as deleted, so hits
                                                    // for this group are hidden before its index entries
                                                    // are really gone.
                                                    if (!GlobalData.Searcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                        GlobalData.Searcher.DeletedSubCatIDs.Add(newActiveNoteSubCatID);

                                                    RemoveFileInfo fi5 = new RemoveFileInfo();
                                                    fi5.filename = null;
                                                    fi5.ID = newActiveNoteSubCatID;
                                                    fi5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                    fi5.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalData.PendingRemoveFiles.Contains(fi5))
                                                        GlobalData.PendingRemoveFiles.Add(fi5);
                                                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(newActiveNoteSubCatID);

                                                    // The removal timer is created on first use and
                                                    // otherwise restarted when stopped; it fires every 5
                                                    // seconds and handles the queued entries.
                                                    if (GlobalData.RemoveFilesTimer == null)
                                                    {
                                                        GlobalData.RemoveFilesTimer = new System.Windows.Threading.DispatcherTimer();
                                                        GlobalData.RemoveFilesTimer.Interval = TimeSpan.FromSeconds(5);
                                                        GlobalData.RemoveFilesTimer.Tick += GlobalData.RemoveFilesTimer_Tick;
                                                        GlobalData.RemoveFilesTimer.Start();
                                                    }
                                                    else
                                                    {
                                                        if (!GlobalData.RemoveFilesTimer.IsEnabled)
                                                        {
                                                            GlobalData.RemoveFilesTimer.IsEnabled = true;
                                                            GlobalData.RemoveFilesTimer.Start();
                                                        }
                                                    }

                                                    // The group is saved with IsDeleted set before the
                                                    // folder drops it and saves itself.
                                                    s.Save();

                                                    MyAllLibs.Categories[i].SubFolders[j].RemoveSubCategory(newActiveNoteSubCatID);
                                                    MyAllLibs.Categories[i].SubFolders[j].Save();

                                                    // Once the main window or its controls are gone, no
                                                    // tab can be updated, so the search for this group
                                                    // ends here.
                                                    if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null)
                                                    {
                                                        break;
                                                    }


                                                    // Only the tab control tagged with this folder's ID
                                                    // holds the group's tab; its index is kept in PosInt
                                                    // for Redo.
                                                    for (int z = 0; z < uiTypeControls.TabControls.Count; z++)
                                                    {
                                                        CustomTabControl tabControl = uiTypeControls.TabControls[z];
                                                        if (tabControl != null && tabControl.Tag != null && tabControl.Tag.ToString() == old_active_FolderSub_ID)
                                                        {
                                                            for (int y = 0; y < tabControl.Items.Count; y++)
                                                            {
                                                                if (tabControl.Items[y] is CustomTabItem &&
                                                                    (tabControl.Items[y] as CustomTabItem).Tag != null &&
                                                                    (tabControl.Items[y] as CustomTabItem).Tag.ToString() == newActiveNoteSubCatID)
                                                                {
                                                                    PosInt = y;
                                                                    // IsWorkingOnData is raised around the removal so
                                                                    // the tab control can tell a change made by code
                                                                    // from one made by the user.
                                                                    tabControl.IsWorkingOnData = true;
                                                                    tabControl.Items.RemoveAt(y);
                                                                    tabControl.IsWorkingOnData = false;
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

                                        // After the removals, whichever group the folder now marks
                                        // as active, and its note search state, are used for the
                                        // refresh below.
                                        newActiveNoteSubCatID = MyAllLibs.Categories[i].SubFolders[j].ActiveSubCategoryID;
                                        if (MyAllLibs.Categories[i].SubFolders[j].ActiveNote != null)
                                        {
                                            MyAllLibs.Categories[i].SubFolders[j].ActiveNote.Refresh();
                                            search_NoteTextBoxText = MyAllLibs.Categories[i].SubFolders[j].ActiveNote.SearchText;
                                            if (MyAllLibs.Categories[i].SubFolders[j].ActiveNote.SearchState != null)
                                            {
                                                search_NoteSliderValue = MyAllLibs.Categories[i].SubFolders[j].ActiveNote.SearchState.SliderValue;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // Snapshots of all removed groups are dropped together.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(actionsNoSnapshot);
                    }

                    // The active category, folder, group and search state are read again, since
                    // the steps above changed what is active.
                    active_FolderCat_ID = MyAllLibs.ActiveCategoryID;
                    if (MyAllLibs.ActiveCategory != null)
                    {
                        old_active_FolderSub_ID = MyAllLibs.ActiveCategory.ActiveSubFolderID;
                        if (MyAllLibs.ActiveCategory.ActiveSubFolder != null)
                        {
                            newActiveNoteSubCatID = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveSubCategoryID;
                            if (MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote != null)
                            {
                                search_NoteTextBoxText = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchText;
                                if (MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchState != null)
                                {
                                    search_NoteSliderValue = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchState.SliderValue;
                                }
                            }
                        }
                    }

                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ShowActive(active_FolderCat_ID, old_active_FolderSub_ID, newActiveNoteSubCatID, search_NoteTextBoxText, search_NoteSliderValue);

                        (Application.Current.MainWindow as mainWindow).allControls.SearchText = search_NoteTextBoxText;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NoteEditor != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.ReloadNote();
                        }


                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Clearing the search view and hiding the editor popups is best effort;
                        // any failure here is swallowed so the undo still counts as done.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }

                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                if ((Application.Current.MainWindow as mainWindow).allControls.NoteEditor != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.HideSearch();

                                    (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.HideDigitPopup();
                                }
                        }
                        catch
                        {
                        }
                    }
                }


                // The global data, including the deleted IDs and the removal queue, is saved even
                // when no group was found.
                GlobalData.Save();
            }
        }

        /// <summary>
        /// Puts the pasted groups back in their folder, reverses the deleted marks and search
        /// exclusions, drops their queued removals and stale index work, saves the groups and
        /// reinserts their tabs. Does nothing when the command stack is unset or the main window is
        /// not the application's own window.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string active_FolderCat_ID = null;
                string active_FolderSub_ID = null;
                string newActiveNoteSubCatID = null;
                string search_NoteTextBoxText = null;
                int search_NoteSliderValue = 0;

                if (Application.Current == null || Application.Current.MainWindow == null || !(Application.Current.MainWindow is mainWindow))
                {
                    return;
                }

                UIControls uiTypeControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (uiTypeControls != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoSubCats.Count > 0)
                {
                    AllLibraries MyAllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    // As in Undo, the first group decides which category and folder all groups go
                    // into.
                    active_FolderCat_ID = UndoSubCats[0].FolderCatID;
                    active_FolderSub_ID = UndoSubCats[0].FolderSubID;


                    if (active_FolderCat_ID != null && active_FolderSub_ID != null)
                    {
                        int frg;
                        for (frg = 0; frg < MyAllLibs.Categories.Count; frg++)
                        {
                            if (MyAllLibs.Categories[frg].ID == active_FolderCat_ID)
                            {
                                if (!MyAllLibs.Categories[frg].IsLoaded)
                                {
                                    MyAllLibs.Categories[frg].Load();
                                }

                                MyAllLibs.ActiveCategoryID = active_FolderCat_ID;
                                MyAllLibs.RefreshActiveCategory();


                                // Snapshots are copied from the tags of all groups before the
                                // groups are added back.
                                List<NoteTag> usedTags = new List<NoteTag>();
                                for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                {
                                    List<NoteTag> tagsOfSubCat = UndoSubCats[u].GetTags();
                                    if (tagsOfSubCat != null && tagsOfSubCat.Count > 0)
                                    {
                                        usedTags.AddRange(tagsOfSubCat);
                                    }
                                }
                                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(usedTags);
                                }

                                for (int fi = 0; fi < MyAllLibs.Categories[frg].SubFolders.Count; fi++)
                                {
                                    if (MyAllLibs.Categories[frg].SubFolders[fi].ID == active_FolderSub_ID)
                                    {
                                        if (!MyAllLibs.Categories[frg].SubFolders[fi].IsLoaded)
                                        {
                                            MyAllLibs.Categories[frg].SubFolders[fi].Load();
                                        }

                                        MyAllLibs.Categories[frg].ActiveSubFolderID = active_FolderSub_ID;
                                        MyAllLibs.Categories[frg].RefreshActiveSubFolder();

                                        // Walks the groups in reverse, so the first group of the
                                        // list is added last.
                                        for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                        {
                                            newActiveNoteSubCatID = UndoSubCats[u].ID;

                                            {
                                                SubCategory s = UndoSubCats[u];
                                                // The deleted mark is cleared before the group is
                                                // added and saved, so it is not stored as deleted
                                                // again.
                                                s.IsDeleted = false;


                                                int idx;
                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (idx = 0; idx < uiTypeControls.BackgroundControls.Count; idx++)
                                                    {
                                                        if (uiTypeControls.BackgroundControls[idx].Tag != null && uiTypeControls.BackgroundControls[idx].Tag.ToString() == newActiveNoteSubCatID)
                                                        {
                                                            uiTypeControls.BackgroundControls[idx].IsWorkingOnBackgroundUI = false;
                                                            uiTypeControls.BackgroundControls[idx].Tag = null;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // The group leaves the deleted list, so it is
                                                // treated as live again.
                                                if (GlobalData.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                {
                                                    GlobalData.DeletedSubCatIDs.Remove(newActiveNoteSubCatID);
                                                }

                                                // Index work left over for this group is dropped
                                                // under the same locks as in Undo, so the group is
                                                // not indexed twice.
                                                lock (IndexTaskManager.AddOrRemoveTaskLock)
                                                {
                                                    if (IndexTaskManager.TaskList != null && IndexTaskManager.TaskList.Count > 0)
                                                    {
                                                        for (int i2 = IndexTaskManager.TaskList.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (IndexTaskManager.TaskList[i2].IndexTaskType == IndexTask.TaskType.Index &&
                                                                IndexTaskManager.TaskList[i2].BookToken != null && IndexTaskManager.TaskList[i2].BookToken.indexBook != null &&
                                                                IndexTaskManager.TaskList[i2].BookToken.indexBook.SubCatID == newActiveNoteSubCatID
                                                                )
                                                            {
                                                                IndexTaskManager.TaskList.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }

                                                lock (GlobalData.IndexQueueLock)
                                                {
                                                    if (GlobalData.IndexQueue.Count > 0)
                                                    {
                                                        for (int i2 = GlobalData.IndexQueue.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (GlobalData.IndexQueue[i2].SubCatID == newActiveNoteSubCatID)
                                                            {
                                                                GlobalData.IndexQueue.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }
                                                lock (GlobalData.BookTokenQueueLock)
                                                {
                                                    if (GlobalData.BookTokenQueue.Count > 0)
                                                    {
                                                        for (int i2 = GlobalData.BookTokenQueue.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (GlobalData.BookTokenQueue[i2].indexBook.SubCatID == newActiveNoteSubCatID)
                                                            {
                                                                GlobalData.BookTokenQueue.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Removal entries that Undo queued and the timer has
                                                // not handled yet are dropped, matching on the
                                                // group's own ID.
                                                for (idx = GlobalData.PendingRemoveFiles.Count - 1; idx >= 0; idx--)
                                                {
                                                    if (GlobalData.PendingRemoveFiles[idx].ID == s.ID)
                                                    {
                                                        GlobalData.PendingRemoveFiles.RemoveAt(idx);
                                                    }
                                                }

                                                // The searchers stop hiding hits for this group.
                                                if (GlobalData.Searcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                    GlobalData.Searcher.DeletedSubCatIDs.Remove(newActiveNoteSubCatID);
                                                if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                    SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(newActiveNoteSubCatID);

                                                // The group is added before it is initialised and
                                                // saved.
                                                MyAllLibs.Categories[frg].SubFolders[fi].AddSubCategory(s);
                                                s.Initialize(false);
                                                // Setting the first group active here is repeated
                                                // for every group a few lines below, so each group
                                                // in turn becomes active; since the list is walked
                                                // in reverse, the first group of the list ends up
                                                // active.
                                                if (u == 0)
                                                {
                                                    MyAllLibs.Categories[frg].SubFolders[fi].ActiveSubCategoryID = s.ID;
                                                }

                                                // Group, notes and index are written again, because
                                                // Undo may have queued their files for removal and
                                                // the timer may already have run.
                                                s.Save();
                                                s.SaveNotes();
                                                s.SaveIndex();

                                                MyAllLibs.Categories[frg].SubFolders[fi].ActiveSubCategoryID = s.ID;
                                                MyAllLibs.Categories[frg].SubFolders[fi].Save();

                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (int z = 0; z < (Application.Current.MainWindow as mainWindow).allControls.TabControls.Count; z++)
                                                    {
                                                        CustomTabControl tabControl = (Application.Current.MainWindow as mainWindow).allControls.TabControls[z];
                                                        if (tabControl != null && tabControl.Tag != null && tabControl.Tag.ToString() == active_FolderSub_ID)
                                                        {
                                                            // PosInt is clamped to 0..Items.Count, so an index
                                                            // left over from a larger tab list still inserts;
                                                            // for example PosInt 5 with 3 tabs becomes 3, and
                                                            // the tab goes at the end.
                                                            PosInt = Math.Max(0, Math.Min(PosInt, tabControl.Items.Count));
                                                            tabControl.IsWorkingOnData = true;
                                                            tabControl.AddNewItem(s, PosInt);
                                                            tabControl.IsWorkingOnData = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // The folder's active note is refreshed, and its search
                                        // text and slider value are taken for the view below.
                                        if (MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote != null)
                                        {
                                            MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote.Refresh();
                                        }

                                        if (MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote != null && MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote.SearchState != null)
                                        {
                                            search_NoteTextBoxText = MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote.SearchState.Text;
                                            search_NoteSliderValue = MyAllLibs.Categories[frg].SubFolders[fi].ActiveNote.SearchState.SliderValue;
                                        }

                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    // The active category, folder, group and search state are read again for the
                    // refresh, so the view shows what is active after the groups came back.
                    active_FolderCat_ID = MyAllLibs.ActiveCategoryID;
                    if (MyAllLibs.ActiveCategory != null)
                    {
                        active_FolderSub_ID = MyAllLibs.ActiveCategory.ActiveSubFolderID;
                        if (MyAllLibs.ActiveCategory.ActiveSubFolder != null)
                        {
                            newActiveNoteSubCatID = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveSubCategoryID;
                            if (MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote != null)
                            {
                                search_NoteTextBoxText = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchText;
                                if (MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchState != null)
                                {
                                    search_NoteSliderValue = MyAllLibs.ActiveCategory.ActiveSubFolder.ActiveNote.SearchState.SliderValue;
                                }
                            }
                        }
                    }

                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ShowActive(active_FolderCat_ID, active_FolderSub_ID, newActiveNoteSubCatID, search_NoteTextBoxText, search_NoteSliderValue);
                        (Application.Current.MainWindow as mainWindow).allControls.SearchText = search_NoteTextBoxText;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NoteEditor != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.ReloadNote();
                        }


                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // As in Undo, refreshing the search view is best effort and any error is
                        // swallowed.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }

                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                if ((Application.Current.MainWindow as mainWindow).allControls.NoteEditor != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.HideSearch();

                                    (Application.Current.MainWindow as mainWindow).allControls.NoteEditor.HideDigitPopup();
                                }
                        }
                        catch
                        {
                        }
                    }
                }

                // The global data is saved even when no group was restored.
                GlobalData.Save();
            }
        }
    }
}
