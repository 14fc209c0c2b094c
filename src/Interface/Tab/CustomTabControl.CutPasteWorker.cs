/*
 * Finishes a background cut-and-paste of directories for this tab control, then marks and
 * highlights the affected tabs, and also clears the multi-select look of tab items. DoWork copies
 * each source directory in the input's FileInfoPairs and DataInfoPairs to its target. It records
 * the IDs of entries whose copy failed and hands the same input object back as the result.
 * RunWorkerCompleted uses that object to flag the matching items in allLibs, rebuild this
 * control's tabs, reload the dependent panels, clear busy flags and loading signs, and highlight
 * tabs through HighLightTabItems. ReSetCustomTabItems and the focus-loss and mouse-down handlers
 * restore the items whose tags are in the shared static CustomTabItem.MultiSelectedCustomItem set,
 * then empty that set.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;
using System.IO;
using SyleVia.Utilities;
using SyleVia.Tab.Left;
using System.Windows;
using System.Windows.Input;
using SyleVia.Controls;
using SyleVia.BookData;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        #region CutAndPasteDirectoryBackgroundWorker

        /// <summary>
        /// Final work to reload all data onto UI after all  files have been written to target locations 
        /// </summary>
        private void CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any exception in the completion work lands in the catch below. The catch only writes
            // the exception to debug output and resets the busy flags and loading signs, so
            // whatever part of the rebuild already ran stays as it is.
            try
            {
                // If DoWork threw, e.Error is set and reading e.Result throws a
                // TargetInvocationException, which sends that case straight to the catch. The "as"
                // cast gives null when the result is not a BackGroundWorkerInputData; that skips
                // the book-data update but not the UI rebuild.
                BackGroundWorkerInputData r = e.Result as BackGroundWorkerInputData;
                // Filled in the "Handle Success" loop with the IDs of items matched from
                // DataInfoPairs, and used only at the end to pick which tabs get a highlight
                // adorner.
                List<String> FailedDocumentIDs = new List<string>();

                #region Update book data if there are any failed files

                // The update runs only when the worker returned an input that carries a library
                // ID. The search finds the library whose dsfsfsdf equals SelectedLibID, then the
                // sdf34e23fds entry whose adfs234dfsdfd equals SelectedTopCatID.
                if (r != null && r.SelectedLibID != null)
                {
                    for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                    {
                        if (allLibs.sdfer3wer[i].dsfsfsdf == r.SelectedLibID)
                        {
                            for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == r.SelectedTopCatID)
                                {
                                    //Handle Success
                                    for (int q = 0; q < r.DataInfoPairs.Count; q++)
                                    {
                                        // Each DataInfoPairs entry's ID sits at index 2 and is
                                        // compared with fdgs4dfgdfg. The break below stops at the
                                        // first match, so if dfgdf43dfg433 holds duplicate IDs,
                                        // only the first such item gets the three calls.
                                        for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == r.DataInfoPairs[q][2])
                                            {
                                                // The Contains check keeps the highlight list free
                                                // of duplicates when one ID appears in several
                                                // DataInfoPairs entries. The three calls below still
                                                // run on every match.
                                                if (!FailedDocumentIDs.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg))
                                                {
                                                    FailedDocumentIDs.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg);
                                                }
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgdf4334fdgdfgfd();
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfsg4534fdgdf();
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdfg44fgfdgf(true);
                                                break;
                                            }
                                        }
                                    }

                                    //Handle Failed Cases
                                    for (int g = 0; g < r.FailedDocumentIDs.Count; g++)
                                    {
                                        // IDs that DoWork could not copy from FileInfoPairs set
                                        // dfg45fdgdfg45fdgdf on the matching item, while the loop
                                        // after this one uses FailedDataIDs to set
                                        // dfg435fgdgdfgdf. Both flags are only ever set to true
                                        // here and never reset.
                                        for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == r.FailedDocumentIDs[g])
                                            {
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfg45fdgdfg45fdgdf = true;
                                                break;
                                            }
                                        }
                                    }

                                    for (int g = 0; g < r.FailedDataIDs.Count; g++)
                                    {
                                        for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == r.FailedDataIDs[g])
                                            {
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfg435fgdgdfgdf = true;
                                                break;
                                            }
                                        }
                                    }
                                    // The break after the matching top category, and the one after
                                    // the matching library, mean only the first match at each
                                    // level is updated, even if IDs repeat.
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }

                #endregion

                //Proceed with UI Tree
                FileCommandStack.IsWorkingOnFiles = false;
                // IsWorkingOnData stays true while Items is cleared and refilled. It goes back to
                // false just before SelectedIndex is assigned, so only that final assignment
                // happens with the flag off.
                IsWorkingOnData = true;

                //Get Selected Book after the cut and paste directory
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                }

                #region UI handling
                string SelectedTopCatID = null;
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                {
                    SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                }
                // y56yfdg4342 is called only when this control already has a Tag and that Tag
                // differs from the current top category ID. While Tag is still null, nothing is
                // called.
                if (this.Tag != null && SelectedTopCatID != this.Tag.ToString())
                {
                    allControls.y56yfdg4342(SelectedTopCatID);
                }
                // Items is rebuilt from dfg434dgdf, and the entry whose ID equals adf4ygfgh54fg is
                // added with true and its index kept. For example, IDs A, B, C with adf4ygfgh54fg
                // = B give selectedIndex 1; when nothing matches, selectedIndex stays 0.
                this.Items.Clear();
                int selectedIndex = 0;
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; i++)
                {
                    String Alias = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].Name;
                    String ID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID;
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                    {
                        AddNewUIOnlySecondaryCat(Alias, ID, true);
                        selectedIndex = i;
                    }
                    else
                    {
                        AddNewUIOnlySecondaryCat(Alias, ID, false);
                    }
                }

                // Tag keeps the adfs234dfsdfd of the entry just loaded, which is the value
                // compared against the top category ID on the next run.
                this.Tag = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                IsWorkingOnData = false;
                this.SelectedIndex = selectedIndex;
                // MakeVisible with Rect.Empty scrolls the selected tab into view inside the
                // virtualizing panel. It is skipped when the template has no PART_TabPanel of that
                // type or when nothing is selected.
                CustomVirtualizingTabPanel y = this.Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
                if (y != null && this.SelectedItem != null)
                {
                    y.MakeVisible((this.SelectedItem) as Visual, Rect.Empty);
                }

                UpdateRightTabControlUI();

                // With no tabs left, the selected sub ID is cleared, the three allControls loaders
                // receive null, and their stored IDs are nulled, so none of them keeps an ID from
                // before the paste.
                if (this.Items.Count == 0)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = null;
                    allControls.sdfsdfsdfsdf(null);
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.dfsgwdsf45324234(null);
                    allControls.rtwe657456fgdfdg = null;
                    allControls.dsfds86745vbcvcx = null;
                    allControls.fgdf8567546 = null;
                }

                allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;

                // dsfssdf34r23423 is emptied only when saddasdweqwewqeqwe has no items left.
                if (allControls.saddasdweqwewqeqwe.Items.Count == 0)
                {
                    allControls.dsfssdf34r23423.Items.Clear();
                }

                //Only proceed if there are any items left after pasting
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg != null)
                {
                    // The first item in saddasdweqwewqeqwe whose Tag string equals adf4ygfgh54fg
                    // wins. Its index i is assigned to this control's SelectedIndex, and the break
                    // stops the search there.
                    for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
                    {
                        if ((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag != null && (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                        {
                            this.SelectedIndex = i;


                            // The right-panel request carries the top, sub and book IDs, plus a
                            // single ID triple [sdfsdf32343232sdf32, top category, sub category].
                            // The sub category ID is also the panel to select.
                            LoadRightTabControlInputData loadRightTabControlInputData = new LoadRightTabControlInputData();
                            loadRightTabControlInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            loadRightTabControlInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            loadRightTabControlInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;

                            List<String[]> curLRTIDs = new List<String[]>();
                            String[] curLRTID = new String[3];
                            curLRTID[0] = allLibs.sdfsdf32343232sdf32;
                            curLRTID[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            curLRTID[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            curLRTIDs.Add(curLRTID);
                            loadRightTabControlInputData.ToBeLoadedRightTabControlIDs = curLRTIDs;
                            loadRightTabControlInputData.SelectedRightTabControlID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            //Prepare Right Panel for future use
                            allControls.sdfdsfwqu65464dfg(loadRightTabControlInputData);
                            allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;



                            // The book request uses the same IDs as the right-panel request plus
                            // the book's fdsg435hjghf56fgf as a fourth element, e.g. [lib, top,
                            // sub, book], and WorkingLibID is sdfsdf32343232sdf32.
                            LoadBookControlInputData loadBookControlInputData = new LoadBookControlInputData();
                            loadBookControlInputData.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                            loadBookControlInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            loadBookControlInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            loadBookControlInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            List<String[]> curLBIDs = new List<String[]>();
                            String[] curLBID = new String[4];
                            curLBID[0] = allLibs.sdfsdf32343232sdf32;
                            curLBID[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            curLBID[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            curLBID[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            curLBIDs.Add(curLBID);
                            loadBookControlInputData.ToBeLoadedBookControlIDs = curLBIDs;

                            allControls.dfsgwdsf45324234(loadBookControlInputData);
                            // fgdf8567546 and dsfds86745vbcvcx keep the IDs just sent to the
                            // loaders; these are the same fields the empty-items branch above sets
                            // to null.
                            allControls.fgdf8567546 = loadBookControlInputData.SelectedBookID;
                            break;
                        }
                    }
                }
                #endregion


                #region Refresh Book Data
                // rte4rtertre runs whether or not a matching tab was found above.
                allLibs.dsfoo32ro32o90s3.rte4rtertre();
                #endregion


                #region Refresh open in dual view
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                }
                #endregion


                #region Finish Loading UI
                // fdoeroweosdfjoerwo is a static flag on mainWindow. It is cleared together with
                // StopLoadingSigns here and again in the catch, so the loading state ends on both
                // paths.
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }
                //Clear search terms
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }

                #region Re-display snapshots
                // The snapshot refresh runs only when dsfwsdrfr3432 exists. It calls
                // ldfdsaovueronote, refreshes mySnapShots if present, then calls hdooweoseerc and
                // HideDigitPopup.
                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }
                #endregion

                #endregion


                #region Add High Light
                // Highlighting matches against the Tags of this control's current Items, so IDs
                // with no tab here get no adorner.
                if (FailedDocumentIDs.Count > 0)
                {
                    HighLightTabItems(FailedDocumentIDs);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The flag resets below mirror the normal path, so
                // a failure leaves neither this control, saddasdweqwewqeqwe nor FileCommandStack
                // marked as working.
                System.Diagnostics.Debug.WriteLine(ex);
                FileCommandStack.IsWorkingOnFiles = false;
                IsWorkingOnData = false;
                if (allControls != null && allControls.saddasdweqwewqeqwe != null)
                {
                    allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
                }
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }
            }
        }


        /// <summary>
        /// Copy a set of Directories and Subdirectories to a target location
        /// </summary>
        private void CutAndPasteDirectoryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a background thread. Each pair holds [0] the source directory, [1]
            // the target directory and [2] the item ID. r is handed back as e.Result at the end,
            // so the completion handler reads the same failure lists.
            BackGroundWorkerInputData r = e.Argument as BackGroundWorkerInputData;

            // Failures are gathered in local lists and merged into r only after both copy passes
            // have finished.
            List<String> failedDocumentIDs = new List<string>();
            List<String> failedDataIDs = new List<string>();

            #region Move Book Data
            if (r != null && r.FileInfoPairs != null && r.FileInfoPairs.Count > 0)
            {
                for (int i = 0; i < r.FileInfoPairs.Count; i++)
                {
                    // The DirectoryInfo constructor is outside the try, so a null or invalid
                    // target path throws out of DoWork. That exception reaches RunWorkerCompleted
                    // as e.Error.
                    DirectoryInfo tempCatToBeCutInfo = new DirectoryInfo(r.FileInfoPairs[i][1]);
                    try
                    {
                        if (tempCatToBeCutInfo != null && tempCatToBeCutInfo.Exists) //Clear any directory that has the same Name
                        {
                            // DirectoryInfo.Delete() without the recursive flag removes only an
                            // empty directory. A non-empty target throws an IOException, which is
                            // swallowed here, and the copy then writes into the existing
                            // directory.
                            tempCatToBeCutInfo.Delete();
                        }
                    }
                    catch
                    {

                    }

                    DirectoryInfo catToBeCutInfo = new DirectoryInfo(r.FileInfoPairs[i][0]);
                    try
                    {
                        // When the source directory does not exist, nothing is copied and the ID
                        // is not recorded as failed.
                        if (catToBeCutInfo != null && catToBeCutInfo.Exists) //If the source directory exists we copy it to the target location
                        {
                            Utilities.Utilities.CopyDirectory(catToBeCutInfo.FullName, tempCatToBeCutInfo.FullName, true);
                        }
                    }
                    catch
                    {
                        // The target is looked up again because the failed copy may already have
                        // created it. The retry runs only when the target is still absent; otherwise,
                        // or if that retry also throws, the ID is recorded as failed.
                        tempCatToBeCutInfo = new DirectoryInfo(r.FileInfoPairs[i][1]);
                        if (!tempCatToBeCutInfo.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(catToBeCutInfo.FullName, tempCatToBeCutInfo.FullName, true);
                            }
                            catch
                            {
                                failedDocumentIDs.Add(r.FileInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedDocumentIDs.Add(r.FileInfoPairs[i][2]);
                        }
                    }
                }
            }

            #endregion

            #region Move Msg Document
            // This is the same delete, copy and retry sequence for DataInfoPairs. Its failures go
            // to failedDataIDs, which the completion handler turns into the dfg435fgdgdfgdf flag.
            if (r != null && r.DataInfoPairs != null && r.DataInfoPairs.Count > 0)
            {
                for (int i = 0; i < r.DataInfoPairs.Count; i++)
                {
                    DirectoryInfo tempCatToBeCutInfo = new DirectoryInfo(r.DataInfoPairs[i][1]);
                    try
                    {
                        if (tempCatToBeCutInfo != null && tempCatToBeCutInfo.Exists) //Clear any directory that has the same Name
                        {
                            tempCatToBeCutInfo.Delete();
                        }
                    }
                    catch
                    {

                    }

                    DirectoryInfo catToBeCutInfo = new DirectoryInfo(r.DataInfoPairs[i][0]);
                    try
                    {
                        if (catToBeCutInfo != null && catToBeCutInfo.Exists) //If the source directory exists we copy it to the target location
                        {
                            Utilities.Utilities.CopyDirectory(catToBeCutInfo.FullName, tempCatToBeCutInfo.FullName, true);
                        }
                    }
                    catch
                    {
                        tempCatToBeCutInfo = new DirectoryInfo(r.DataInfoPairs[i][1]);
                        if (!tempCatToBeCutInfo.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(catToBeCutInfo.FullName, tempCatToBeCutInfo.FullName, true);
                            }
                            catch
                            {
                                failedDataIDs.Add(r.DataInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedDataIDs.Add(r.DataInfoPairs[i][2]);
                        }
                    }
                }
            }
            #endregion

            // This worker is taken out of jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs
            // before the result is returned. The Contains check makes this a no-op when it is not
            // listed.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            // The failure lists can only be non-empty when r is non-null, so AddRange never runs
            // on a null r. r.FailedDocumentIDs and r.FailedDataIDs must already be lists, and new
            // IDs are appended to whatever they already hold.
            if (failedDocumentIDs.Count > 0)
            {
                r.FailedDocumentIDs.AddRange(failedDocumentIDs);
            }
            if (failedDataIDs.Count > 0)
            {
                r.FailedDataIDs.AddRange(failedDataIDs);
            }
            // e.Result is null when the argument was not a BackGroundWorkerInputData; the
            // completion handler then skips the book-data update.
            e.Result = r;
        }
        #endregion


        #region Highlight Items in Custom Tab Control
        public void HighLightTabItems(List<String> lst)
        {
            // ToBeHighLightItemList is only scratch for this method; it is cleared before use and
            // again at the end.
            ToBeHighLightItemList.Clear();

            // The first pass collects the tags found in lst and stops once it has as many as lst
            // holds. For example, lst {a, b} and tabs a, x, b, y stop at index 2. Every item must
            // be a CustomTabItem with a non-null Tag, or this throws.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (lst.Contains((this.Items[i] as CustomTabItem).Tag.ToString()))
                {
                    ToBeHighLightItemList.Add((this.Items[i] as CustomTabItem).Tag.ToString());
                }
                if (ToBeHighLightItemList.Count >= lst.Count)
                {
                    break;
                }                
            }

            // The second pass adds an adorner to each tab whose tag was collected, and stops when
            // the count of adorned tabs equals the number collected.
            int uiCatCounter = 0;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (ToBeHighLightItemList.Contains((this.Items[i] as CustomTabItem).Tag.ToString()))
                {
                    (this.Items[i] as CustomTabItem).CreateHighLightAdorner();
                    uiCatCounter++;
                }
                if (uiCatCounter == ToBeHighLightItemList.Count)
                {
                    break;
                }
            }
            ToBeHighLightItemList.Clear();
        }
        #endregion


        #region Reset Selected UI (Multi-Select) when focus is lost or backgoud is clicked (when face off focus to other UI item)
        /// <summary>
        /// When Focus is lost, Reset items that were Multi-Selected
        /// </summary>
        private void CustomTabControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Nothing is done when the shared multi-select set exists and is empty.
            if (CustomTabItem.MultiSelectedCustomItem != null && CustomTabItem.MultiSelectedCustomItem.Count == 0)
            {
                return;
            }

            int selectedIndex = this.SelectedIndex;
            // The tabs at, after and before the selected index are checked first. If the mouse is
            // over any of them, the multi-selection is kept.
            if (selectedIndex >= 0 && selectedIndex < this.Items.Count)
            {
                if (selectedIndex + 1 < this.Items.Count && (this.Items[selectedIndex + 1] as CustomTabItem).IsMouseOver)
                {
                    return;
                }
                if (selectedIndex >= 0 && selectedIndex < this.Items.Count && (this.Items[selectedIndex] as CustomTabItem).IsMouseOver)
                {
                    return;
                }
                if (selectedIndex - 1 >= 0 && selectedIndex - 1 < this.Items.Count && (this.Items[selectedIndex - 1] as CustomTabItem).IsMouseOver)
                {
                    return;
                }
            }
            // The mouse is over one of the tabs, for example while a click is moving focus, so the
            // selection is left alone.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as CustomTabItem).IsMouseOver) return;
            }

            ReSetCustomTabItems();
        }

        public void ReSetCustomTabItems()
        {
            // With an empty set, neither the reset calls on allLibs nor the visual restore run.
            if (CustomTabItem.MultiSelectedCustomItem.Count == 0)
            {
                return;
            }

            // kjfgh34fgdhhgf runs first. Then fhfg546hggfh5654gfg is called on the sdf34e23fds
            // entry whose adfs234dfsdfd equals the current top category ID y4543dsfs3432dfd.
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                    break;
                }
            }

            // The brush is frozen when possible, which makes it read-only so one instance can be
            // shared by every reset border.
            BrushConverter bc = new BrushConverter();
            SolidColorBrush sbrush = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
            if (sbrush.CanFreeze)
            {
                sbrush.Freeze();
            }
            // Each matching tab gets the grey background on "Bd" and 0.10 opacity on
            // "TopBdCustomTabItem", and its tag is removed from the set. The loop stops at the
            // first non-matching tab after the set is empty. For example, set {b} and tabs a, b, c
            // stop at c.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (CustomTabItem.MultiSelectedCustomItem.Contains((this.Items[i] as CustomTabItem).Tag.ToString()))
                {
                    Border nestedBorder = (UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "Bd") as Border);
                    Border nestedTopBorder = (UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border);

                    if (nestedBorder != null)
                    {
                        nestedBorder.Background = sbrush;
                    }
                    if (nestedTopBorder != null)
                    {
                        nestedTopBorder.Opacity = 0.10;
                    }

                    CustomTabItem.MultiSelectedCustomItem.Remove((this.Items[i] as CustomTabItem).Tag.ToString());
                }
                else if (CustomTabItem.MultiSelectedCustomItem.Count == 0)
                {
                    break;
                }
            }

            // UpdateLayout applies the changed backgrounds and opacities before the method
            // returns, if a virtualizing panel is found.
            CustomVirtualizingTabPanel vPanel = FindVirtualizingTabPanel(this);
            if (vPanel != null)
            {
                vPanel.UpdateLayout();
            }
            // Clear also drops tags that matched no tab in Items, so the set is always empty
            // afterwards.
            CustomTabItem.MultiSelectedCustomItem.Clear();
        }
        /// <summary>
        /// Reset items that were multi-selected when clicked on any available area
        /// </summary>

        private void CustomTabControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // allControls is fetched lazily from the main window the first time it is needed here.
            if (allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
            }
            if (allControls != null)
            {
                // BringRightPanelFront(false) runs on every left press inside the control, before
                // any early return.
                allControls.dfd967856dfg.BringRightPanelFront(false); //Restore right panel when clicked into the middle blank area
            }

            // A press that starts on a tab item leaves the multi-selection as it is.
            if (e.Source != null && e.Source is CustomTabItem)
            {
                return;
            }

            // There is nothing to restore when the shared set exists and is empty.
            if (CustomTabItem.MultiSelectedCustomItem != null && CustomTabItem.MultiSelectedCustomItem.Count == 0)
            {
                return;
            }
            BrushConverter bc = new BrushConverter();
            SolidColorBrush sbrush = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
            if (sbrush.CanFreeze)
            {
                sbrush.Freeze();
            }
            // This is the same restore loop as ReSetCustomTabItems, but without its calls to
            // kjfgh34fgdhhgf and fhfg546hggfh5654gfg.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (CustomTabItem.MultiSelectedCustomItem.Contains((this.Items[i] as CustomTabItem).Tag.ToString()))
                {
                    Border nestedBorder = (UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "Bd") as Border);
                    Border nestedTopBorder = (UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border);

                    if (nestedBorder != null)
                    {
                        nestedBorder.Background = sbrush;
                    }
                    if (nestedTopBorder != null)
                    {
                        nestedTopBorder.Opacity = 0.10;
                    }

                    CustomTabItem.MultiSelectedCustomItem.Remove((this.Items[i] as CustomTabItem).Tag.ToString());
                }
                else if (CustomTabItem.MultiSelectedCustomItem.Count == 0)
                {
                    break;
                }
            }

            CustomVirtualizingTabPanel vPanel = FindVirtualizingTabPanel(this); 
            if (vPanel != null)
            {
                vPanel.UpdateLayout();
            }
            // Clearing here empties the set even when some of its tags matched no tab in Items.
            CustomTabItem.MultiSelectedCustomItem.Clear();
        }
        #endregion
    }
}
