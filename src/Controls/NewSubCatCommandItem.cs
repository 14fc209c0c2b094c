using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyleVia.Controls
{
    /// <summary>
    /// Undo and redo step for one batch of newly added subcategories that all belong to the same
    /// shared folder and library. The shared folder and library are read from the first list entry
    /// only.
    /// </summary>
    public class NewSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab index of the last subcategory that Undo took out, reused by Redo as the insert and
        /// select position. With several subcategories it ends up holding the index of the entry at
        /// list position 0, because the loops run from the end of the list to the start.
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// Undo replaces entries here with the live instances it removes, so Redo re-adds those
        /// same objects with the state they had at removal.
        /// </summary>
        private List<SyleVia.BookData.SubCategoryData> UndoSubCats = new List<SyleVia.BookData.SubCategoryData>();

        public NewSubCatCommandItem(FileCommandStack commandStack, System.Collections.Generic.List<SyleVia.BookData.SubCategoryData> lst)
            : base(commandStack)
        {
            // Copies the list, so later changes to the caller's list do not alter what this step
            // undoes.
            this.UndoSubCats = new System.Collections.Generic.List<SyleVia.BookData.SubCategoryData>(lst);

            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoNewItem;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoNewItem;
        }

        /// <summary>
        /// Never merges, so each batch of new subcategories stays its own undo step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }


        /// <summary>
        /// Removes each subcategory from the library data and from its tab, then queues its data
        /// folder, settings file and settings folder for deferred deletion. Finally it navigates to
        /// whatever subcategory the library now treats as current.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string sharedFolderID = null;
                string libID = null;
                string subID = null;
                string bookmarkTitle = null;
                int pageFileIndex = 0;


                // Needs the main window and its library collection. With an empty list nothing is
                // changed, but pending changes are still saved below.
                if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                   (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                   && this.UndoSubCats.Count > 0)
                {
                    SyleVia.BookData.LibraryCollection allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                    sharedFolderID = this.UndoSubCats[0].SharedFolderID;
                    libID = this.UndoSubCats[0].LibraryID;
                    UIControlsManager allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                    // Leaves early without reaching the SavePendingChanges call at the end.
                    if (sharedFolderID == null || libID == null || allControls == null)
                        return;

                    if (sharedFolderID != null && libID != null)
                    {
                        for (int i = 0; i < allLibs.SharedFolders.Count; i++)
                        {
                            if (allLibs.SharedFolders[i].ID == sharedFolderID)
                            {
                                if (!allLibs.SharedFolders[i].IsLoaded)
                                    allLibs.SharedFolders[i].Load();

                                // Makes the owning shared folder current and persists that before
                                // its libraries are touched.
                                allLibs.CurrentSharedFolderID = sharedFolderID;
                                allLibs.Save();

                                for (int jj = 0; jj < allLibs.SharedFolders[i].Libraries.Count; jj++)
                                {
                                    if (allLibs.SharedFolders[i].Libraries[jj].ID == libID)
                                    {
                                        if (!allLibs.SharedFolders[i].Libraries[jj].IsLoaded)
                                            allLibs.SharedFolders[i].Libraries[jj].Load();

                                        // Makes the owning library current and persists that
                                        // before its subcategories are removed.
                                        allLibs.SharedFolders[i].CurrentLibraryID = libID;
                                        allLibs.SharedFolders[i].Save();



                                        // Walks the list from the end to the start, so PosInt and
                                        // the navigation target come from the entry at position 0
                                        // last.
                                        for (int x = this.UndoSubCats.Count - 1; x >= 0; x--)
                                        {
                                            subID = this.UndoSubCats[x].SubCategoryID;

                                            for (int j = 0; j < allLibs.SharedFolders[i].Libraries[jj].SubCategories.Count; j++)
                                            {
                                                if (allLibs.SharedFolders[i].Libraries[jj].SubCategories[j].SubCategoryID == subID)
                                                {
                                                    if (!allLibs.SharedFolders[i].Libraries[jj].SubCategories[j].IsLoaded)
                                                        allLibs.SharedFolders[i].Libraries[jj].SubCategories[j].Load();

                                                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // Releases the background control tagged with this
                                                        // subcategory ID, so it no longer works on UI for a
                                                        // subcategory that is going away.
                                                        for (int xxx = 0; xxx < allControls.BackgroundControls.Count; xxx++)
                                                        {
                                                            if (allControls.BackgroundControls[xxx].Tag != null &&
                                                                allControls.BackgroundControls[xxx].Tag.ToString() == subID)
                                                            {
                                                                allControls.BackgroundControls[xxx].IsWorkingOnBackgroundUI = false;
                                                                allControls.BackgroundControls[xxx].Tag = null;
                                                                break;
                                                            }
                                                        }


                                                    }

                                                    // Drops any earlier removal entries for this ID
                                                    // first, so the three entries queued below replace
                                                    // them with fresh time ticks instead of piling up.
                                                    for (int d = GlobalVariables.PendingRemovals.Count - 1; d >= 0; d--)
                                                    {
                                                        if (GlobalVariables.PendingRemovals[d].ID == subID)
                                                            GlobalVariables.PendingRemovals.RemoveAt(d);
                                                    }

                                                    //保持数据
                                                    SyleVia.BookData.SubCategoryData replaceItem = allLibs.SharedFolders[i].Libraries[jj].SubCategories[j];
                                                    // Keeps the live instance taken from the library,
                                                    // not the one passed to the constructor, so Redo
                                                    // restores the current data.
                                                    this.UndoSubCats[x] = replaceItem;

                                                    //删除想关的数据


                                                    string rd = GlobalVariables.DataRootPath;
                                                    // Data folder path is DataRootPath / shared folder
                                                    // dir / library dir / subcategory dir.
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SharedFolderDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.LibraryDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SubCategoryDirName);

                                                    // All three removal entries carry the subcategory
                                                    // ID, so Redo can cancel them with a single pass
                                                    // that matches on ID.
                                                    RemoveFileInfo rm = new RemoveFileInfo();
                                                    rm.filename = rd;
                                                    rm.ID = subID;
                                                    rm.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    rm.TimeTick = DateTime.Now.Ticks;
                                                    // Added only if the list does not already contain an
                                                    // equal entry, as RemoveFileInfo defines equality.
                                                    if (!GlobalVariables.PendingRemovals.Contains(rm))
                                                        GlobalVariables.PendingRemovals.Add(rm);



                                                    // Settings file path is SettingsRootPath / shared
                                                    // folder dir / library dir / <SubCategoryID>.xml. It
                                                    // is named by ID, not by directory name.
                                                    rd = GlobalVariables.SettingsRootPath;
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SharedFolderDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.LibraryDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SubCategoryID + ".xml");

                                                    RemoveFileInfo rmsetting = new RemoveFileInfo();
                                                    rmsetting.filename = rd;
                                                    rmsetting.ID = subID;
                                                    rmsetting.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    rmsetting.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalVariables.PendingRemovals.Contains(rmsetting))
                                                        GlobalVariables.PendingRemovals.Add(rmsetting);



                                                    // Settings folder path uses the same roots as the
                                                    // settings file but ends in the subcategory
                                                    // directory name.
                                                    rd = GlobalVariables.SettingsRootPath;
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SharedFolderDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.LibraryDirName);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.SubCategoryDirName);

                                                    RemoveFileInfo rmWeb = new RemoveFileInfo();
                                                    rmWeb.filename = rd;
                                                    rmWeb.ID = subID;
                                                    rmWeb.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    rmWeb.TimeTick = DateTime.Now.Ticks;
                                                    if (!GlobalVariables.PendingRemovals.Contains(rmWeb))
                                                        GlobalVariables.PendingRemovals.Add(rmWeb);

                                                    // Deletion is deferred to a shared dispatcher timer
                                                    // that ticks every 5 seconds. It is created once and
                                                    // re-enabled if it has stopped, so Redo still has
                                                    // time to cancel the queued entries.
                                                    if (GlobalVariables.RemovalTimer == null)
                                                    {

                                                        GlobalVariables.RemovalTimer = new System.Windows.Threading.DispatcherTimer();
                                                        GlobalVariables.RemovalTimer.Interval = new TimeSpan(0, 0, 5);
                                                        GlobalVariables.RemovalTimer.Tick += new EventHandler(GlobalVariables.RemovalTimer_Tick);
                                                        GlobalVariables.RemovalTimer.Start();
                                                    }
                                                    else
                                                    {
                                                        if (!GlobalVariables.RemovalTimer.IsEnabled)
                                                        {
                                                            GlobalVariables.RemovalTimer.IsEnabled = true;
                                                            GlobalVariables.RemovalTimer.Start();
                                                        }
                                                    }

                                                    //修改数据

                                                    allLibs.SharedFolders[i].Libraries[jj].RemoveSubCategory(subID);
                                                    // The library is saved after each subcategory is
                                                    // removed, not once after the loop.
                                                    allLibs.SharedFolders[i].Libraries[jj].Save();




                                                    //修改UI
                                                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // Only the tab control whose Tag equals the library
                                                        // ID is searched. Its tab item whose Tag equals the
                                                        // subcategory ID is removed.
                                                        for (int yy = 0; yy < allControls.TabControls.Count; yy++)
                                                        {
                                                            SyleVia.Interface.Tab.CustomTabControl qytabcontrol = allControls.TabControls[yy];
                                                            if (qytabcontrol != null && qytabcontrol.Tag != null && qytabcontrol.Tag.ToString() == libID)
                                                            {
                                                                for (int ii = 0; ii < qytabcontrol.Items.Count; ii++)
                                                                {
                                                                    if (qytabcontrol.Items[ii] is SyleVia.Interface.Tab.CustomTabItem &&
                                                                        (qytabcontrol.Items[ii] as SyleVia.Interface.Tab.CustomTabItem).Tag != null &&
                                                                        (qytabcontrol.Items[ii] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString() == subID)
                                                                    {
                                                                        // Records the index before the item is removed, so
                                                                        // Redo can insert the tab back at the same place.
                                                                        PosInt = ii;
                                                                        this.UndoSubCats[x].Position= ii;
                                                                        // IsWorkingOnData is held true only around the
                                                                        // removal, so the tab control can tell a change made
                                                                        // by code from one made by the user.
                                                                        qytabcontrol.IsWorkingOnData = true;
                                                                        qytabcontrol.Items.RemoveAt(ii);
                                                                        qytabcontrol.IsWorkingOnData = false;
                                                                        break;
                                                                    }
                                                                }
                                                                // Stops after the first tab control that matches,
                                                                // whether or not the item was found in it.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // A subcategory ID is expected to match at most one
                                                    // entry in the library.
                                                    break;

                                                }
                                            }
                                        }

                                        // From here on, subID means the library's current
                                        // subcategory after the removals, and that is where the
                                        // view navigates. It can be null if no subcategory is
                                        // current.
                                        subID = allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategoryID;
                                        if (allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory != null)
                                        {
                                            allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.Load();
                                            // The bookmark comes from the subcategory's stored
                                            // title. Redo takes it from the current page title
                                            // instead.
                                            bookmarkTitle = allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentBookmarkTitle;

                                            if (allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentPage != null)
                                                pageFileIndex = allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentPage.PageFileIndex;
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // Refreshes the viewer state that depends on the current subcategory: notes,
                    // snapshots, search results and popups.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.NavigateTo(sharedFolderID, libID, subID, bookmarkTitle, pageFileIndex);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.CurrentBookmarkTitle = bookmarkTitle;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.ReloadNotes();
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        // Search clearing and popup hiding are best effort. Any exception is
                        // swallowed so that it cannot abort the undo.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null &&
                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.HideSearchResults();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.HideDigitPopup();
                            }
                        }
                        catch
                        {

                        }

                    }
                }

                // Runs whenever a command stack is set, even when nothing above matched.
                GlobalVariables.SavePendingChanges();
            }
        }

        /// <summary>
        /// Re-adds each stored subcategory to its library and tab control, cancels its queued
        /// deletions, and then selects the tab at PosInt.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string sharedFolderID = null;
                string libID = null;
                string subID = null;
                string bookmarkTitle = null;
                int pageFileIndex = 0;


                UIControlsManager allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;


                // Unlike Undo, this also needs allControls to be present before anything is
                // changed.
                if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                   (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                   && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                   && this.UndoSubCats.Count > 0)
                {
                    SyleVia.BookData.LibraryCollection allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                    sharedFolderID = this.UndoSubCats[0].SharedFolderID;
                    libID = this.UndoSubCats[0].LibraryID;


                    if (sharedFolderID != null && libID != null)
                    {
                        for (int i = 0; i < allLibs.SharedFolders.Count; i++)
                        {
                            if (allLibs.SharedFolders[i].ID == sharedFolderID)
                            {
                                if (!allLibs.SharedFolders[i].IsLoaded)
                                    allLibs.SharedFolders[i].Load();

                                allLibs.CurrentSharedFolderID = sharedFolderID;
                                allLibs.Save();

                                for (int jj = 0; jj < allLibs.SharedFolders[i].Libraries.Count; jj++)
                                {
                                    if (allLibs.SharedFolders[i].Libraries[jj].ID == libID)
                                    {
                                        if (!allLibs.SharedFolders[i].Libraries[jj].IsLoaded)
                                            allLibs.SharedFolders[i].Libraries[jj].Load();

                                        allLibs.SharedFolders[i].CurrentLibraryID = libID;
                                        allLibs.SharedFolders[i].Save();



                                        // Same end-to-start order as Undo. The last subcategory
                                        // re-added, at list position 0, ends up as the library's
                                        // current subcategory.
                                        for (int x = this.UndoSubCats.Count - 1; x >= 0; x--)
                                        {
                                            subID = this.UndoSubCats[x].SubCategoryID;

                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int xxx = 0; xxx < allControls.BackgroundControls.Count; xxx++)
                                                {
                                                    if (allControls.BackgroundControls[xxx].Tag != null &&
                                                        allControls.BackgroundControls[xxx].Tag.ToString() == subID)
                                                    {
                                                        allControls.BackgroundControls[xxx].IsWorkingOnBackgroundUI = false;
                                                        allControls.BackgroundControls[xxx].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // This is the instance that Undo stored, loaded again
                                            // if it has since been unloaded.
                                            SyleVia.BookData.SubCategoryData replaceItem = this.UndoSubCats[x];
                                            if (!replaceItem.IsLoaded)
                                                replaceItem.Load();

                                            allLibs.SharedFolders[i].Libraries[jj].AddSubCategory(replaceItem);
                                            allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategoryID = replaceItem.SubCategoryID;

                                            // Removes every queued deletion with this ID (data
                                            // folder, settings file and settings folder) before
                                            // the library is saved.
                                            for (int d = GlobalVariables.PendingRemovals.Count - 1; d >= 0; d--)
                                            {
                                                if (GlobalVariables.PendingRemovals[d].ID == replaceItem.SubCategoryID)
                                                    GlobalVariables.PendingRemovals.RemoveAt(d);
                                            }
                                            allLibs.SharedFolders[i].Libraries[jj].Save();

                                            //修改UI
                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int yy = 0; yy < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.TabControls.Count; yy++)
                                                {
                                                    SyleVia.Interface.Tab.CustomTabControl qytabcontrol = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.TabControls[yy];
                                                    if (qytabcontrol != null && qytabcontrol.Tag != null && qytabcontrol.Tag.ToString() == libID)
                                                    {
                                                        // Clamps the insert position to the range 0 to
                                                        // Items.Count, so a tab strip that has shrunk still
                                                        // accepts the item at its end. For example, PosInt 4
                                                        // with 2 items inserts at index 2.
                                                        PosInt = Math.Max(0, Math.Min(PosInt, qytabcontrol.Items.Count));

                                                        qytabcontrol.IsWorkingOnData = true;
                                                        // Every subcategory in the batch is inserted at the
                                                        // same PosInt. Because they are inserted from the
                                                        // end of the list to the start, they end up in their
                                                        // original list order.
                                                        qytabcontrol.AddNewItem(replaceItem, PosInt);
                                                        qytabcontrol.IsWorkingOnData = false;
                                                        break;
                                                    }
                                                }
                                            }

                                        }

                                        // Loads the subcategory that the loop above made current,
                                        // before its page is read for navigation.
                                        if (allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory != null)
                                        {
                                            allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.Load();

                                        }

                                        if (allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory != null)
                                        {
                                            if (allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentPage !=null)
                                            {
                                                // If the current subcategory has no current page,
                                                // the bookmark stays null and the page index stays
                                                // 0.
                                                bookmarkTitle = allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentPage.Title;
                                                pageFileIndex = allLibs.SharedFolders[i].Libraries[jj].CurrentSubCategory.CurrentPage.PageFileIndex;
                                            }

                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                      (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.NavigateTo(sharedFolderID, libID, subID, bookmarkTitle, pageFileIndex);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.CurrentBookmarkTitle = bookmarkTitle;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.ReloadNotes();
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();


                        // Best effort, as in Undo: exceptions from clearing the search or hiding
                        // popups are ignored.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null &&
                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.HideSearchResults();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.DocumentViewer.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }


                        // SelectedIndex must fall within 0 to Count − 1. For example, PosInt 3
                        // with 3 tabs selects index 2. With no tabs the value is −1, which clears
                        // the selection.
                        PosInt = Math.Min(Math.Max(0, PosInt), (System.Windows.Application.Current.MainWindow as mainWindow).allControls.SubCategoryTabControl.Items.Count - 1);

                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.SubCategoryTabControl.SelectedIndex = PosInt;

                    }

                }

                // Persists the library and pending-removal changes, matching the end of Undo.
                GlobalVariables.SavePendingChanges();


            }
        }
    }
}
