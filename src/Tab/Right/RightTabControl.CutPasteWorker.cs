/*
 * Copies files and folders for a cut-and-paste on a BackgroundWorker, then refreshes the tab UI
 * when the worker completes. DoWork takes a BackGroundWorkerInputData whose pairs hold a source
 * path, a target path and an ID. For each pair it deletes the target, copies the source over it
 * with one retry, and collects the IDs that still fail. It returns the same object as e.Result so
 * that RunWorkerCompleted can read the failures. The completion handler finds the selected
 * library, top category and sub category in allLibs, rebuilds this control's items, restores the
 * selection and book load in allControls, and highlights the collected IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Threading;
using System.IO;
using SyleVia.Controls;
using SyleVia.Utilities;
using SyleVia.BookData;

namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Runs after the background copy finishes and touches WPF controls, so it must run on the
        /// UI thread. An exception skips the later refresh steps; the catch at the end clears the
        /// working flags and stops the loading signs.
        /// </summary>
        private void CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {

                // A null or wrongly typed result, such as when DoWork got no input, skips the
                // search below, but the UI refresh after it still runs.
                BackGroundWorkerInputData inputData = e.Result as BackGroundWorkerInputData;
                // Collects every ID that is highlighted at the end. This covers IDs from
                // DataInfoPairs as well as the failed document and data IDs, and each ID is listed
                // only once.
                List<string> failedIDs = new List<string>();
                if (inputData != null && inputData.SelectedLibID != null)
                {
                    // The search goes down three levels, from library to top category to sub
                    // category, and each level stops at its first match. Each level stores its
                    // matched ID as the selection as soon as it matches, even if a deeper level
                    // then finds nothing. For example, a matching library with no matching top
                    // category still sets sdfsdf32343232sdf32.
                    for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                    {
                        if (allLibs.sdfer3wer[i].dsfsfsdf == inputData.SelectedLibID)
                        {
                            allLibs.sdfsdf32343232sdf32 = inputData.SelectedLibID;
                            for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == inputData.SelectedTopCatID)
                                {
                                    allLibs.sdfer3wer[i].y4543dsfs3432dfd = inputData.SelectedTopCatID;
                                    for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                    {
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == inputData.SelectedSubCatID)
                                        {
                                            allLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = inputData.SelectedSubCatID;
                                            for (int l = 0; l < inputData.DataInfoPairs.Count; l++)
                                            {
                                                for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                                {
                                                    // Index [2] of a data pair is compared with the
                                                    // document's ID. Each match is collected for
                                                    // highlighting at the end. The break means only the
                                                    // first document with that ID is touched.
                                                    if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == inputData.DataInfoPairs[l][2])
                                                    {
                                                        if (!failedIDs.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d))
                                                        {
                                                            failedIDs.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                            // Failed IDs are checked only against documents in the
                                            // matched sub category. A failed ID that is not there
                                            // is not highlighted.
                                            for (int l = 0; l < inputData.FailedDocumentIDs.Count; l++)
                                            {
                                                for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                                {
                                                    if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == inputData.FailedDocumentIDs[l])
                                                    {
                                                        if (!failedIDs.Contains(inputData.FailedDocumentIDs[l])) failedIDs.Add(inputData.FailedDocumentIDs[l]);
                                                        break;
                                                    }
                                                }
                                            }
                                            // Uses the same lookup as the loop above, but for IDs
                                            // whose folder copy failed in DoWork.
                                            for (int l = 0; l < inputData.FailedDataIDs.Count; l++)
                                            {
                                                for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                                {
                                                    if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == inputData.FailedDataIDs[l])
                                                    {
                                                        if (!failedIDs.Contains(inputData.FailedDataIDs[l])) failedIDs.Add(inputData.FailedDataIDs[l]);
                                                        break;
                                                    }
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
                }

                // The file copy is over, but IsWorkingOnData stays true while the items are
                // cleared and added again. It is set back to false just before SelectedIndex is
                // assigned.
                FileCommandStack.IsWorkingOnFiles = false;
                IsWorkingOnData = true;
                // fghfgh443rfgrnuy56tgh is called here before the rebuild and again after
                // kjfgh34fgdhhgf near the end.
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                }
                // Reads the current sub category ID. It stays null if any link in the chain is
                // null.
                string subCat = null;
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    subCat = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                }
                // Tag holds the sub category ID that this control last showed (it is set after the
                // rebuild below). allControls.dsfds86745vbcvcx is updated only when that ID has
                // changed. For example, with Tag "A" and subCat "B" it becomes "B". With a null
                // Tag it is not assigned.
                if (this.Tag != null)
                {
                    if (subCat != this.Tag.ToString())
                    {
                        allControls.dsfds86745vbcvcx = subCat;
                    } 

                }
                // The items are rebuilt from sdfsdf34dsfds in list order, and each entry's Name
                // becomes the header and its ID the tag.
                this.Items.Clear();
                // Defaults to the first item when no entry matches the selected ID. If several
                // entries match, the last one wins. For example, with three entries and a match at
                // index 1, selectedIndex is 1.
                int selectedIndex = 0;
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Count; i++)
                {
                    string header = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds[i].Name;
                    string tag = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds[i].ID;
                    // The entry whose ID equals fdsg435hjghf56fgf is added with the flag set to
                    // true. It is the only one that gets true unless the IDs repeat.
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds[i].ID == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                    {
                        AddNewItemUIOnly(header, tag, true);
                        selectedIndex = i;
                    }
                    else
                    {
                        AddNewItemUIOnly(header, tag, false);

                    }
                }
                // Stores the sub category now shown. The comparison above uses it on the next
                // completion.
                this.Tag = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                IsWorkingOnData = false;
                this.SelectedIndex = selectedIndex;

                // Passes the selected item to the panel's MakeVisible with Rect.Empty. The index
                // check covers a selection of -1, and a null panel skips this step.
                VirtualizingRightTabPanel p = RightHelper.FindVirtualizingTabPanel(this);
                if (p != null)
                {
                    if (this.SelectedIndex >= 0)
                    {
                        if (this.Items[this.SelectedIndex] != null)
                        {
                            p.MakeVisible(this.Items[this.SelectedIndex] as Visual, Rect.Empty);
                        }

                    }
                }


                // With no items left there is nothing to select. The selected ID is cleared,
                // dfsgwdsf45324234 gets null, and the stored book ID is cleared.
                if (this.Items.Count == 0)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf = null;
                    allControls.dfsgwdsf45324234(null);
                    allControls.fgdf8567546 = null;
                }

                // The same two-step pattern as this control: the other tab control's working flag
                // is dropped here. That control's items are cleared only when saddasdweqwewqeqwe
                // has none.
                allControls.dsfssdf34r23423.IsWorkingOnData = false;
                if (allControls.saddasdweqwewqeqwe.Items.Count == 0)
                {
                    allControls.dsfssdf34r23423.Items.Clear();
                }
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    // Looks for the selected book among dsfssdf34r23423's items only when a sub
                    // category, its container and a selected ID all exist.
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf != null)
                        {

                            // Items are matched by their Tag string against the selected ID. The
                            // index found in dsfssdf34r23423 is assigned to this control's
                            // SelectedIndex, and the loop stops at the first match.
                            for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
                            {
                                if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag != null)
                                {
                                    if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                                    {
                                        this.SelectedIndex = i;
                                        // Builds the load request from the current selection:
                                        // library, top category, sub category and book ID.
                                        LoadBookControlInputData idx = new LoadBookControlInputData();
                                        idx.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                                        idx.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                        idx.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                        idx.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                        List<string[]> pps = new List<string[]>();
                                        // The single array holds the same four IDs in order: [0]
                                        // library, [1] top category, [2] sub category, [3] book.
                                        // It is the only entry in ToBeLoadedBookControlIDs.
                                        string[] x = new string[4];
                                        x[0] = allLibs.sdfsdf32343232sdf32;
                                        x[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                        x[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                        x[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                        pps.Add(x);
                                        idx.ToBeLoadedBookControlIDs = pps;
                                        // Hands the request to allControls, then records the same
                                        // book ID in fgdf8567546. The line above it clears that
                                        // value when the list is empty.
                                        allControls.dfsgwdsf45324234(idx);
                                        allControls.fgdf8567546 = idx.SelectedBookID;
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
                // Runs after the selection and book load are restored.
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                }

                // The static fdoeroweosdfjoerwo is reset together with stopping the loading signs.
                // The catch block below does the same.
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }

                // Clears the search, refreshes the snapshots and hides the digit popup, each only
                // if that part exists.
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                }
                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }
                // Highlighting comes last so it applies to the items just rebuilt.
                if (failedIDs != null && failedIDs.Count > 0)
                {
                    HighLightTabItems(failedIDs);
                }
            }
            catch
            {
                // Items that were already cleared or added stay as they are, and no earlier state
                // is restored.
                FileCommandStack.IsWorkingOnFiles = false;
                IsWorkingOnData = false;
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no WPF controls. Each pair is [0] source, [1]
        /// target, [2] ID. Failures are collected locally and appended to inputData at the end.
        /// </summary>
        private void CutAndPasteDirectoryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackGroundWorkerInputData inputData = e.Argument as BackGroundWorkerInputData;
            List<string> failedIDs = new List<string>();
            List<string> failedDataIDs = new List<string>();
            if (inputData != null && inputData.FileInfoPairs != null && inputData.FileInfoPairs.Count > 0)
            {
                for (int i = 0; i < inputData.FileInfoPairs.Count; i++)
                {
                    // The existing target is deleted first, and any error is ignored. CopyTo then
                    // overwrites anyway, because its second argument is true.
                    FileInfo newfileinfo = new FileInfo(inputData.FileInfoPairs[i][1]);
                    try
                    {
                        if (newfileinfo != null && newfileinfo.Exists)
                        {
                            newfileinfo.Delete();
                        }
                    }
                    catch { }
                    // If the source does not exist, nothing is copied and nothing is recorded as
                    // failed, even though the target may already have been deleted.
                    FileInfo fileinfo = new FileInfo(inputData.FileInfoPairs[i][0]);
                    try
                    {
                        if (fileinfo != null && fileinfo.Exists)
                        {
                            fileinfo.CopyTo(newfileinfo.FullName, true);
                        }
                    }
                    catch
                    {
                        // The retry runs only when the target is still missing. If the first copy
                        // failed but left a file behind, the pair is not retried but is reported
                        // as failed.
                        newfileinfo = new FileInfo(inputData.FileInfoPairs[i][1]);
                        if (!newfileinfo.Exists)
                        {
                            try
                            {
                                fileinfo.CopyTo(newfileinfo.FullName, true);
                            }
                            catch
                            {
                                // Pairs that fail are recorded. They are reported
                                // back through inputData, not thrown.
                                failedIDs.Add(inputData.FileInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedIDs.Add(inputData.FileInfoPairs[i][2]);
                        }
                    }
                }

            }
            // Folder pairs follow the same pattern as file pairs. Their failures go to a separate
            // list so that FailedDataIDs can be told apart from FailedDocumentIDs.
            if (inputData != null && inputData.DataInfoPairs != null && inputData.DataInfoPairs.Count > 0)
            {
                for (int i = 0; i < inputData.DataInfoPairs.Count; i++)
                {
                    // DirectoryInfo.Delete() without the recursive flag removes only an empty
                    // folder. A folder with contents throws, the error is swallowed, and
                    // CopyDirectory then copies into the existing folder.
                    DirectoryInfo newfileinfo = new DirectoryInfo(inputData.DataInfoPairs[i][1]);
                    try
                    {
                        if (newfileinfo != null && newfileinfo.Exists)
                        {
                            newfileinfo.Delete();
                        }
                    }
                    catch { }
                    // If the source folder is missing, nothing is copied and no failure is
                    // recorded.
                    DirectoryInfo fileinfo = new DirectoryInfo(inputData.DataInfoPairs[i][0]);
                    try
                    {
                        if (fileinfo != null && fileinfo.Exists)
                        {
                            Utilities.Utilities.CopyDirectory(fileinfo.FullName, newfileinfo.FullName, true);
                        }
                    }
                    catch
                    {
                        // Mirrors the file retry above: it retries only when the target folder
                        // does not exist, and records the ID when the retry also fails or the
                        // failed copy left the folder behind.
                        newfileinfo = new DirectoryInfo(inputData.DataInfoPairs[i][1]);
                        if (!newfileinfo.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(fileinfo.FullName, newfileinfo.FullName, true);
                            }
                            catch
                            {
                                failedDataIDs.Add(inputData.DataInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedDataIDs.Add(inputData.DataInfoPairs[i][2]);
                        }
                    }
                }
            }
            // Removes the worker that is finishing from the shared list in
            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks. The Contains check means a worker that is
            // not listed causes no change.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }
            // FailedDocumentIDs and FailedDataIDs must already exist on inputData. The counts are
            // above zero only when inputData was non-null, so a null input never reaches these
            // calls.
            if (failedIDs.Count > 0)
            {
                inputData.FailedDocumentIDs.AddRange(failedIDs);
            }
            if (failedDataIDs.Count > 0)
            {
                inputData.FailedDataIDs.AddRange(failedDataIDs);
            }
            // RunWorkerCompleted reads this object back from e.Result, and it is null when no
            // input was passed.
            e.Result = inputData;


        }
    }
}
