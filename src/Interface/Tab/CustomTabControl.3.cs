using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SyleVia.BookData;
using SyleVia.Forms;
using SyleVia.Forms.Dialogs;
using SyleVia.Forms.Administrator;
using System.IO;
using SyleVia.Interface.Frames;
using SyleVia.Controls;
using System.Xml.Serialization;
using SyleVia.Commands;
using System.Security.Cryptography;
using System.ComponentModel;
using SyleVia.Commands.Toolbar;
using SyleVia.Utilities;
using System.Windows.Threading;
using System.ServiceModel;
using SyleVia.Controls.FileInformation;
using SyleVia.Controls.SearchControl;
using SyleVia.Controls.CustomControl;
using SyleVia.Commands.Find;
using SyleVia.Commands.Sort;
using SyleVia.Tab.Right;
using SyleVia.Tab.Left;
using SyleVia.Interface.Tab;


namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Moves the subcategories listed in ToBeCutList out of the category given by CutLibID and
        /// CutTopCatID and into allLibs.customCurrentTopCat. The old data is queued for removal, an
        /// undo command is pushed, and the folders are copied on a background worker. The shared
        /// cut and copy state of every tab control is cleared at the end.
        /// </summary>
        public void CutAndPasteSomeCustomTabItems()
        {
            // This returns before IsWorkingOnData is set, so a missing control leaves everything
            // untouched.
            if (allControls.myCustomControl == null || allControls.myCustomTabControl == null || allControls.myRightTabControl == null)
            {
                return;
            }

            List<ReportDataInfo> undoitems = new List<ReportDataInfo>();

            BackGroundWorkerInputData bgwdata = new BackGroundWorkerInputData();

            List<string> namelist = new List<string>();

            allControls.myCustomTabControl.IsWorkingOnData = true;

            CustomTabItem.MultiSelectedCustomItem.Clear();


            List<SubCategory> adata = new List<SubCategory>();
            List<string> listallsubcatids = new List<string>();

            if (allLibs != null && allLibs.customCurrentTopCat != null)
            {
                allLibs.customCurrentTopCat.ClearTopCat();
            }
            string libname = null;
            string topcatname = null;
            List<SubCategory> dlist = new List<SubCategory>();
            int tempubcatpos = 0;
            for (int i = 0; i < allLibs.Books.Count; i++)
            {
                if (allLibs.Books[i].GUID == CutLibID)
                {
                    libname = allLibs.Books[i].LibFolderName;
                    allLibs.Books[i].ClearTopCat();
                    for (int j = 0; j < allLibs.Books[i].TopCategories.Count; j++)
                    {
                        if (allLibs.Books[i].TopCategories[j].GUID == CutTopCatID)
                        {
                            topcatname = allLibs.Books[i].TopCategories[j].TopCategoryName;
                            allLibs.Books[i].TopCategories[j].ClearCurrentSubCat();
                            for (int k = 0; k < allLibs.Books[i].TopCategories[j].SubCategories.Count; k++)
                            {
                                if (ToBeCutList.Contains(allLibs.Books[i].TopCategories[j].SubCategories[k].ID))
                                {
                                    allLibs.Books[i].TopCategories[j].SubCategories[k].DetachParent();
                                    dlist.Add(allLibs.Books[i].TopCategories[j].SubCategories[k]);
                                    adata.Add(allLibs.Books[i].TopCategories[j].SubCategories[k].CopyDataToCopySubCatData());
                                    if (!listallsubcatids.Contains(allLibs.Books[i].TopCategories[j].SubCategories[k].ID))
                                    {
                                        listallsubcatids.Add(allLibs.Books[i].TopCategories[j].SubCategories[k].ID);
                                    }
                                    // Once every listed ID has been matched, the scan stops early.
                                    // A source category holding more matches than ToBeCutList
                                    // would still stop at ToBeCutList.Count.
                                    if (adata.Count == ToBeCutList.Count)
                                    {
                                        break;
                                    }
                                }
                            }
                            // Finds the index of the source's current subcategory in DocIDs so the
                            // undo command can restore the selection. If there is no match, the
                            // index stays 0.
                            for (int k = 0; k < allLibs.Books[i].TopCategories[j].DocIDs.Count; k++)
                            {
                                if (allLibs.Books[i].TopCategories[j].DocIDs[k].ID == allLibs.Books[i].TopCategories[j].CurrentSubCatID)
                                {
                                    tempubcatpos = k;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            // Closes any open PDF view tagged with a cut subcategory ID. Only the first matching
            // view per ID is closed here.
            if (allControls.allPdfDisplayControls != null && allControls.allPdfDisplayControls.Count > 0)
            {
                for (int j = 0; j < listallsubcatids.Count; j++)
                {
                    for (int i = 0; i < allControls.allPdfDisplayControls.Count; i++)
                    {
                        if (allControls.allPdfDisplayControls[i].Tag != null && allControls.allPdfDisplayControls[i].Tag.ToString() == listallsubcatids[j])
                        {
                            allControls.ClosePdfDisplayControl(listallsubcatids[j]);
                            break;
                        }
                    }
                }
            }

            for (int j = 0; j < listallsubcatids.Count; j++)
            {
                string subid = listallsubcatids[j];
                if (subid != null)
                {
                    // Takes the same lock the index task manager uses, so queued index tasks are
                    // not changed while a worker reads them. The loop walks backwards so RemoveAt
                    // does not skip the next element.
                    lock (IndexTaskManager.AddOrRemoveTaskLock)
                    {
                        if (IndexTaskManager.TaskList != null && IndexTaskManager.TaskList.Count > 0)
                        {
                            for (int i = IndexTaskManager.TaskList.Count - 1; i >= 0; i--)
                            {
                                if (IndexTaskManager.TaskList[i].IndexTaskType == IndexTask.TaskType.Index && IndexTaskManager.TaskList[i].BookToken != null && IndexTaskManager.TaskList[i].BookToken.indexBook != null && IndexTaskManager.TaskList[i].BookToken.indexBook.ID == subid)
                                {
                                    IndexTaskManager.TaskList.RemoveAt(i);
                                }
                            }
                        }
                    }
                    // Drops the cut IDs from the open-book list and, below, from the indexing
                    // list. This stops the background managers from touching books whose files are
                    // about to be removed.
                    lock (bookopeningmanager.mybookslock)
                    {
                        if (bookopeningmanager.mybooks.Count > 0)
                        {
                            for (int i = bookopeningmanager.mybooks.Count - 1; i >= 0; i--)
                            {
                                if (bookopeningmanager.mybooks[i].ID == subid)
                                {
                                    bookopeningmanager.mybooks.RemoveAt(i);
                                }
                            }
                        }
                    }
                    lock (bookopeningmanager.MyIndexingBooksLock)
                    {
                        if (bookopeningmanager.MyIndexingBooks.Count > 0)
                        {
                            for (int i = bookopeningmanager.MyIndexingBooks.Count - 1; i >= 0; i--)
                            {
                                if (bookopeningmanager.MyIndexingBooks[i].indexBook.ID == subid)
                                {
                                    bookopeningmanager.MyIndexingBooks.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }

            for (int j = 0; j < dlist.Count; j++)
            {
                SubCategory temp = dlist[j];

                string tempsubid = temp.ID;

                temp.IsCutUsed = true;

                temp.InsertDeleteRecord();


                // Older removal entries for this ID are dropped first, so only the entries queued
                // below remain, each with a fresh TimeTick.
                for (int k = bookopeningmanager.MyRemoveFilename.Count - 1; k >= 0; k--)
                {
                    if (bookopeningmanager.MyRemoveFilename[k].ID == tempsubid)
                    {
                        bookopeningmanager.MyRemoveFilename.RemoveAt(k);
                    }
                }

                // The book folder of the source:
                // AbsoluteBookDataPath\LibFolderName\TopCategoryName\OldSubCatFolder.
                string fn = bookopeningmanager.AbsoluteBookDataPath;

                fn = Path.Combine(fn, temp.LibFolderName);
                fn = Path.Combine(fn, temp.TopCategoryName);

                fn = Path.Combine(fn, temp.OldSubCatFolder);

                RemoveFileInfo rm = new RemoveFileInfo();

                rm.filename = fn;
                rm.ID = tempsubid;
                rm.fileType = RemoveFileInfo.RemoveFileType.SubCat;
                rm.TimeTick = DateTime.Now.Ticks;

                if (!bookopeningmanager.MyRemoveFilename.Contains(rm))
                {
                    bookopeningmanager.MyRemoveFilename.Add(rm);
                }

                // The XML data file of the source, named after the subcategory ID, for example
                // "<id>.xml" under the library and category folders.
                fn = bookopeningmanager.AbsoluteDataXMLFilePath;

                fn = Path.Combine(fn, temp.LibFolderName);
                fn = Path.Combine(fn, temp.TopCategoryName);

                fn = Path.Combine(fn, temp.ID + ".xml");

                RemoveFileInfo rmdata = new RemoveFileInfo();

                rmdata.filename = fn;
                rmdata.ID = tempsubid;
                rmdata.fileType = RemoveFileInfo.RemoveFileType.File;
                rmdata.TimeTick = DateTime.Now.Ticks;

                if (!bookopeningmanager.MyRemoveFilename.Contains(rmdata))
                {
                    bookopeningmanager.MyRemoveFilename.Add(rmdata);
                }


                // The data directory of the source has the same location as the XML file but
                // without the extension.
                fn = bookopeningmanager.AbsoluteDataXMLFilePath;

                fn = Path.Combine(fn, temp.LibFolderName);
                fn = Path.Combine(fn, temp.TopCategoryName);
                fn = Path.Combine(fn, temp.ID);

                RemoveFileInfo rm2 = new RemoveFileInfo();

                rm2.filename = fn;
                rm2.ID = tempsubid;
                rm2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                rm2.TimeTick = DateTime.Now.Ticks;

                if (!bookopeningmanager.MyRemoveFilename.Contains(rm2))
                {
                    bookopeningmanager.MyRemoveFilename.Add(rm2);
                }

                //the searchdata folder must be removed as well.
                RemoveFileInfo rmsearch = new RemoveFileInfo();

                // Search-index entries carry no path. They are found by ID and fileType alone.
                rmsearch.filename = null;
                rmsearch.ID = tempsubid;
                rmsearch.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                rmsearch.TimeTick = DateTime.Now.Ticks;

                if (!bookopeningmanager.MyRemoveFilename.Contains(rmsearch))
                {
                    bookopeningmanager.MyRemoveFilename.Add(rmsearch);
                }

                // Records the ID in MyDeleteSubCatIDList as well as in the removal queue.
                if (!bookopeningmanager.MyDeleteSubCatIDList.DbkOperateIDs.Contains(tempsubid))
                {
                    bookopeningmanager.MyDeleteSubCatIDList.DbkOperateIDs.Add(tempsubid);
                }

                RemoveFileInfo rmnote = new RemoveFileInfo();

                rmnote.filename = null;
                rmnote.ID = tempsubid;
                rmnote.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                rmnote.TimeTick = DateTime.Now.Ticks;

                if (!bookopeningmanager.MyRemoveFilename.Contains(rmnote))
                {
                    bookopeningmanager.MyRemoveFilename.Add(rmnote);
                }

                // Records the ID so the note searcher can treat it as deleted.
                if (!MyNoteSearcher.DeletedSubCatIDs.Contains(tempsubid))
                {
                    MyNoteSearcher.DeletedSubCatIDs.Add(tempsubid);
                }

            }

            // The removal queue is processed by CutAddingTimer every 5 seconds. The timer is
            // created once and restarted if it has stopped, so repeated pastes share one timer.
            if (bookopeningmanager.CutAddingTimer == null)
            {
                bookopeningmanager.CutAddingTimer = new DispatcherTimer();
                bookopeningmanager.CutAddingTimer.Interval = TimeSpan.FromSeconds(5);
                bookopeningmanager.CutAddingTimer.Tick += bookopeningmanager.CutAddingTimer_Tick;
                bookopeningmanager.CutAddingTimer.Start();
            }
            else if (!bookopeningmanager.CutAddingTimer.IsEnabled)
            {
                bookopeningmanager.CutAddingTimer.IsEnabled = true;
                bookopeningmanager.CutAddingTimer.Start();
            }
            List<string> allnames = new List<string>();
            bgwdata.SelectedLibID = allLibs.GUID;
            if (allLibs.customCurrentTopCat != null)
            {
                bgwdata.SelectedTopCatID = allLibs.customCurrentTopCat.GUID;
            }

            // allnames holds the IDs already in the target category so generateSubCatName can
            // avoid them. namelist holds the display names so FindNextName can make each pasted
            // name unique.
            for (int i = 0; i < allLibs.customCurrentTopCat.CustomSubCategories.SubCategories.Count; i++)
            {
                allnames.Add(allLibs.customCurrentTopCat.CustomSubCategories.SubCategories[i].ID);
                if (!namelist.Contains(allLibs.customCurrentTopCat.CustomSubCategories.SubCategories[i].SubCategoryName))
                {
                    namelist.Add(allLibs.customCurrentTopCat.CustomSubCategories.SubCategories[i].SubCategoryName);
                }
            }

            if (adata != null && adata.Count > 0)
            {
                for (int i = 0; i < adata.Count; i++)
                {
                    string[] filespair = new string[3];
                    string[] datapair = new string[3];

                    SubCategory temp = adata[i];
                    // The ID is read before generateSubCatName because the old data directory is
                    // addressed by the old ID, while the new one uses temp.ID.
                    string oldsubid = temp.ID;

                    temp.IsCopySubCat = true;

                    temp.generateSubCatName(allnames);

                    // The pasted copy belongs to the current library and top category. Both the
                    // GUID and the folder name are set to that GUID.
                    temp.SourceLibGUID = allLibs.GUID;
                    temp.LibFolderName = allLibs.GUID;

                    if (allLibs.customCurrentTopCat != null)
                    {
                        temp.SourceTopCatGUID = allLibs.customCurrentTopCat.GUID;
                        temp.TopCategoryName = allLibs.customCurrentTopCat.GUID;
                    }

                    temp.generateFolder();

                    temp.generateNullPageAndNote();

                    if (!allnames.Contains(temp.ID))
                    {
                        allnames.Add(temp.ID);
                    }

                    // Each pair holds a source path, a target path, and the new ID for the
                    // background worker. The book-data pairs go into FileInfoPairs and the
                    // XML-data pairs go into DataInfoPairs.
                    filespair[0] = Path.Combine(bookopeningmanager.AbsoluteBookDataPath, Path.Combine(libname, Path.Combine(topcatname, temp.SubCatFolder)));
                    filespair[1] = Path.Combine(bookopeningmanager.AbsoluteBookDataPath, Path.Combine(allLibs.customCurrentTopCat.LibFolderName, Path.Combine(allLibs.customCurrentTopCat.CustomSubCategories.TopCategoryName, temp.OldSubCatFolder)));
                    filespair[2] = temp.ID;

                    bgwdata.FileInfoPairs.Add(filespair);

                    datapair[0] = Path.Combine(bookopeningmanager.AbsoluteDataXMLFilePath, Path.Combine(libname, Path.Combine(topcatname, oldsubid)));
                    datapair[1] = Path.Combine(bookopeningmanager.AbsoluteDataXMLFilePath, Path.Combine(allLibs.customCurrentTopCat.LibFolderName, Path.Combine(allLibs.customCurrentTopCat.CustomSubCategories.TopCategoryName, temp.ID)));
                    datapair[2] = temp.ID;

                    bgwdata.DataInfoPairs.Add(datapair);

                    // FindNextName is checked against namelist, and the result is added to it. Two
                    // pasted items with the same name therefore get different names.
                    temp.SubCategoryName = SyleVia.Utilities.Utilities.FindNextName(temp.SubCategoryName, namelist);

                    if (!namelist.Contains(temp.SubCategoryName))
                    {
                        namelist.Add(temp.SubCategoryName);
                    }


                    allLibs.customCurrentTopCat.CustomSubCategories.SubCategories.Add(temp);
                    allLibs.customCurrentTopCat.CustomSubCategories.DocIDs.Add(new DocIDItem(temp.SubCategoryName, temp.ID));

                    // If the target had no selection, or this is its only subcategory, the first
                    // subcategory becomes current.
                    if (allLibs.customCurrentTopCat.CustomSubCategories.SubCategories.Count == 1 || allLibs.customCurrentTopCat.CustomSubCategories.CurrentSubCatID == null)
                    {
                        allLibs.customCurrentTopCat.CustomSubCategories.CurrentSubCatID = allLibs.customCurrentTopCat.CustomSubCategories.SubCategories[0].ID;
                    }

                    undoitems.AddRange(temp.CopyDataBackToReportDataInfo());

                }
            }
            else
            {
                // If nothing matched, the method returns here. The source rows are not removed, no
                // undo step is recorded, and the cut lists and flags below stay as they are.
                return;
            }

            // The source rows are removed only after the copies are built. The navigation bar is
            // rebuilt before ResetCurrentSubCat runs on the reduced list.
            for (int i = 0; i < allLibs.Books.Count; i++)
            {
                if (allLibs.Books[i].GUID == CutLibID)
                {
                    allLibs.Books[i].ClearTopCat();
                    for (int j = 0; j < allLibs.Books[i].TopCategories.Count; j++)
                    {
                        if (allLibs.Books[i].TopCategories[j].GUID == CutTopCatID)
                        {
                            allLibs.Books[i].TopCategories[j].ClearCurrentSubCat();

                            for (int k = 0; k < listallsubcatids.Count; k++)
                            {
                                allLibs.Books[i].TopCategories[j].RemoveDocDataRowByID(listallsubcatids[k]);
                            }

                            // RecreateNavBar receives the source category ID, so it is the
                            // source's bar that is rebuilt, not the target's.
                            allControls.RecreateNavBar(CutTopCatID);

                            allLibs.Books[i].TopCategories[j].ResetCurrentSubCat();

                            break;
                        }
                    }
                    break;
                }
            }

            try
            {
                // The snapshot for undo is taken from the copied data, not from the detached
                // originals.
                if (((Application.Current.MainWindow as mainWindow).mySnapShots != null))
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(undoitems);
                }
                FileCommandStack.IsWorkingOnFiles = true;
                // dlist is reversed before it is handed to the command, so the detached
                // subcategories are stored in the opposite order to how they were found.
                dlist.Reverse();
                CutAndPasteSubCatCommandItem fc = new CutAndPasteSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, adata, dlist);
                fc.TabType = TabControlType.CustomTabControl;
                // PosInt is the source selection index found above, which is 0 if none was found.
                fc.PosInt = tempubcatpos;
                fc.CreatedTimeTick = System.DateTime.Now.Ticks;


                if (this.Tag != null)
                {
                    fc.TabControlID = this.Tag.ToString();
                    fc.TabItemID = this.Tag.ToString();
                }

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(fc);

                // The worker is created once and its handlers are attached only then, so repeated
                // pastes do not add duplicate handlers.
                if (CutAndPasteDirectoryBackgroundWorker == null)
                {
                    CutAndPasteDirectoryBackgroundWorker = new BackgroundWorker();
                    CutAndPasteDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(CutAndPasteDirectoryBackgroundWorker_DoWork);
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted);
                }

                // The work is started only if the worker is idle. The worker is registered in
                // MyBackgroundWorkers once.
                if (!CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    if (!bookopeningmanager.MyBackgroundWorkers.Contains(CutAndPasteDirectoryBackgroundWorker))
                    {
                        bookopeningmanager.MyBackgroundWorkers.Add(CutAndPasteDirectoryBackgroundWorker);
                    }
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerAsync(bgwdata);
                    // The loading state is shown while the copy runs.
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        mainWindow.IsStillLoading = true;
                        mainWindow.myMainWindowIsLoading = true;
                        (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }

                }
            }
            catch
            {

            }
            // Cut and copy state is shared through static members on the right, left and custom
            // tab controls. All of it is reset so a second paste cannot repeat this one.
            CustomTabItem.MultiSelectedCustomItem.Clear();
            RightTabItem.MultiSelectedRightItem.Clear();
            RightTabControl.IsThereACopy = false;
            RightTabControl.IsThereACut = false;
            RightTabControl.ToBeCutList.Clear();
            RightTabControl.ToBeCopiedList.Clear();
            RightTabControl.CutLibID = null;
            RightTabControl.CutTopCatID = null;
            RightTabControl.CutSubCatID = null;


            IsThereACopy = false;
            IsThereACut = false;
            ToBeCutList.Clear();
            ToBeCopiedList.Clear();
            SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
            SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;
            SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
            SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();

        }

    }
}
