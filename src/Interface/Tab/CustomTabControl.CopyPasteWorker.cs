/*
 * Copies document and data folders on a background worker, then rebuilds the tab strip and its
 * dependent controls from the in-memory library. MoveDirectoryBackgroundWorker_DoWork copies each
 * source folder in the worker argument to its target, retrying once. It appends the third string
 * of each pair that could not be copied to the argument's failure lists and returns the same
 * object as the result. MoveDirectoryBackgroundWorker_RunWorkerCompleted takes that object and
 * runs three calls on each matching data entry. It then clears and refills Items, reselects a tab,
 * reloads the right-hand and book controls, and resets the busy flags on both the normal and the
 * exception path.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        #region Copy Data and Documents

        /// <summary>
        /// Runs after DoWork with its result. Every step sits in one try whose catch swallows any
        /// exception and only resets the busy flags and loading signs. A failure part-way therefore
        /// leaves Items as far as it was rebuilt, but the flags are not left set.
        /// </summary>
        private void MoveDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                BackGroundWorkerInputData b = e.Result as BackGroundWorkerInputData;

                // b is null when e.Result is not a BackGroundWorkerInputData. The entry refresh is
                // then skipped, but the tab rebuild below still runs.
                if (b != null && b.SelectedLibID != null)
                {
                    // Walks allLibs.sdfer3wer for the entry whose dsfsfsdf equals SelectedLibID,
                    // then its sdf34e23fds for the one whose adfs234dfsdfd equals
                    // SelectedTopCatID. The breaks at the end of each match stop at the first hit
                    // on both levels.
                    for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                    {
                        if (allLibs.sdfer3wer[i].dsfsfsdf == b.SelectedLibID)
                        {
                            for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == b.SelectedTopCatID)
                                {
                                    // For each data pair, the first dfgdf43dfg433 element whose
                                    // fdgs4dfgdfg equals the pair's third string gets the three
                                    // calls below in this order, and a pair with no match is
                                    // passed over. For example, with pairs whose third strings are
                                    // "a" and "c" and elements "a", "b", "c", only the first and
                                    // third elements are touched.
                                    for (int k = 0; k < b.DataInfoPairs.Count; k++)
                                    {
                                        for (int l = 0; l < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; l++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[l].fdgs4dfgdfg == b.DataInfoPairs[k][2])
                                            {
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[l].dfgsdfg45435fgfd();
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[l].dfgshgddfgd();
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[l].dfgdsfg454fdg454();

                                                break;
                                            }
                                        }
                                    }

                                    for (int m = 0; m < b.FailedDocumentIDs.Count; m++)
                                    {
                                        for (int n = 0; n < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; n++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[n].fdgs4dfgdfg == b.FailedDocumentIDs[m])
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    for (int m = 0; m < b.FailedDataIDs.Count; m++)
                                    {
                                        for (int n = 0; n < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; n++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[n].fdgs4dfgdfg == b.FailedDataIDs[m])
                                            {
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
                }

                // The copy work is over, so the file flag is cleared, while IsWorkingOnData is
                // held true until the tabs have been refilled.
                FileCommandStack.IsWorkingOnFiles = false;
                IsWorkingOnData = true;

                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                }

                string lastOne = null;

                if (allLibs != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    lastOne = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                }

                // Items is emptied and refilled from dfg434dgdf in list order, one tab per entry.
                // True is passed only for an entry whose ID equals adf4ygfgh54fg.
                Items.Clear();

                // theChosenOne stays 0 when no ID matches, and if several match the last one wins.
                // With three entries where only the second matches, it ends at 1 and that tab is
                // selected.
                int theChosenOne = 0;

                List<string> HighLightTheseTabItems = new List<string>();

                for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; i++)
                {
                    String name = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].Name;
                    String id = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID;

                    // Every rebuilt tab's ID is collected, so after the rebuild all of them, not
                    // just the selected one, are handed to HighLightTabItems.
                    HighLightTheseTabItems.Add(this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID);

                    if (this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID == this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                    {
                        AddNewUIOnlySecondaryCat(name, id, true);
                        theChosenOne = i;
                    }
                    else
                    {
                        AddNewUIOnlySecondaryCat(name, id, false);
                    }
                }

                IsWorkingOnData = false;

                this.SelectedIndex = theChosenOne;

                // FindName returns null when the template has no PART_TabPanel, and the as cast
                // gives null for another panel type. In both cases the selected tab is not passed
                // to MakeVisible.
                CustomVirtualizingTabPanel panel = this.Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;

                if (panel != null && SelectedItem != null)
                {
                    panel.MakeVisible(SelectedItem as Visual, Rect.Empty);
                }

                UpdateRightTabControlUI();

                // With no tabs left, adf4ygfgh54fg is cleared and null is passed to the three
                // allControls methods. The two fields are also set to null, so they no longer keep
                // the earlier IDs.
                if (Items.Count == 0)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = null;

                    allControls.sdfsdfsdfsdf(null);
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.dfsgwdsf45324234(null);
                    allControls.dsfds86745vbcvcx = null;
                    allControls.fgdf8567546 = null;
                }

                // The other tab control's busy flag is cleared here, after this control's items
                // are rebuilt.
                allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;

                // Items of saddasdweqwewqeqwe are cleared only when dfd967856dfg has none.
                if (allControls.dfd967856dfg.Items.Count == 0)
                {
                    allControls.saddasdweqwewqeqwe.Items.Clear();
                }

                // All three values are checked first because the block reads
                // ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d and compares tags with
                // adf4ygfgh54fg.
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg != null)
                {
                    for (int k = 0; k < allControls.saddasdweqwewqeqwe.Items.Count; k++)
                    {
                        // A tab matches when its Tag is non-null and its string form equals
                        // adf4ygfgh54fg. Because of the break, only the first match is used.
                        if ((allControls.saddasdweqwewqeqwe.Items[k] as CustomTabItem).Tag != null && (allControls.saddasdweqwewqeqwe.Items[k] as CustomTabItem).Tag.ToString() == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                        {
                            this.SelectedIndex = k;

                            LoadRightTabControlInputData r = new LoadRightTabControlInputData();
                            r.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                            r.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            r.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                            // The right-hand input carries one three-string ID array in the order
                            // sdfsdf32343232sdf32, adfs234dfsdfd, adf4ygfgh54fg. The book input
                            // below repeats that order and adds dsf3r3d as a fourth string.
                            List<string[]> rtbs = new List<string[]>();
                            string[] arr = new string[3];
                            arr[0] = allLibs.sdfsdf32343232sdf32;
                            arr[1] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                            arr[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            rtbs.Add(arr);

                            r.ToBeLoadedRightTabControlIDs = rtbs;

                            r.SelectedRightTabControlID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            allControls.sdfdsfwqu65464dfg(r);

                            // The IDs just loaded are stored in dsfds86745vbcvcx and fgdf8567546,
                            // the same two fields that are set to null when no tabs remain.
                            allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            LoadBookControlInputData bookInputData = new LoadBookControlInputData();
                            bookInputData.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                            bookInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                            bookInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                            bookInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            List<string[]> btbs = new List<string[]>();
                            string[] bID = new string[4];
                            bID[0] = allLibs.sdfsdf32343232sdf32;
                            bID[1] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                            bID[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            bID[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                            btbs.Add(bID);

                            bookInputData.ToBeLoadedBookControlIDs = btbs;

                            allControls.dfsgwdsf45324234(bookInputData);

                            allControls.fgdf8567546 = bookInputData.SelectedBookID;

                            break;
                        }
                    }
                }

                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();


                // The is check keeps the cast below from producing null. The static
                // fdoeroweosdfjoerwo flag is reset and the loading signs are stopped only when the
                // main window is a mainWindow.
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }

                if (HighLightTheseTabItems.Count > 0)
                {
                    HighLightTabItems(HighLightTheseTabItems);
                }
            }
            catch
            {
                // The catch repeats the flag resets of the normal path, including the one on
                // saddasdweqwewqeqwe after null checks, but skips the selection and reload steps.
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
        /// Runs on the worker thread. Each pair is read as source folder, target folder and ID: the
        /// target is removed if present and the source is copied onto it. IDs of pairs that still
        /// fail go into local lists, which are appended to b only at the end, after which b becomes
        /// the result.
        /// </summary>
        private void MoveDirectoryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackGroundWorkerInputData b = e.Argument as BackGroundWorkerInputData;

            List<string> failedDocumentIDs = new List<string>();
            List<string> failedDataIDs = new List<string>();

            // A null argument or an empty FileInfoPairs skips the copy loop, and the failure lists
            // then stay empty.
            if (b != null && b.FileInfoPairs != null && b.FileInfoPairs.Count > 0)
            {
                for (int i = 0; i < b.FileInfoPairs.Count; i++)
                {
                    DirectoryInfo newFolder = new DirectoryInfo(b.FileInfoPairs[i][1]);

                    try
                    {
                        if (newFolder != null && newFolder.Exists)
                        {
                            // DirectoryInfo.Delete() without the recursive flag removes only an
                            // empty folder and throws for one with content. The empty catch
                            // ignores that, so a filled target is kept and the copy below goes
                            // into it. If that copy then throws, the target exists and the pair is
                            // reported without a retry.
                            newFolder.Delete();
                        }
                    }
                    catch
                    {
                    }

                    DirectoryInfo oldFolder = new DirectoryInfo(b.FileInfoPairs[i][0]);

                    try
                    {
                        if (oldFolder != null && oldFolder.Exists)
                        {
                            Utilities.Utilities.CopyDirectory(oldFolder.FullName, newFolder.FullName, true);
                        }
                    }
                    catch
                    {
                        // After a failed copy the folder is queried again. A retry happens only if
                        // nothing was created. A target left half-filled is not retried but is
                        // reported as failed.
                        newFolder = new DirectoryInfo(b.FileInfoPairs[i][1]);

                        if (!newFolder.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(oldFolder.FullName, newFolder.FullName, true);
                            }
                            catch
                            {
                                // A failed retry marks the document as failed. A missing old
                                // folder is neither copied nor reported.
                                failedDocumentIDs.Add(b.FileInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedDocumentIDs.Add(b.FileInfoPairs[i][2]);
                        }
                    }
                }
            }

            // Data folders go through the same delete, copy and single-retry steps as the document
            // folders above, with failures recorded in failedDataIDs instead.
            if (b != null && b.DataInfoPairs != null && b.DataInfoPairs.Count > 0)
            {
                for (int i = 0; i < b.DataInfoPairs.Count; i++)
                {
                    DirectoryInfo newFolder = new DirectoryInfo(b.DataInfoPairs[i][1]);

                    try
                    {
                        if (newFolder != null && newFolder.Exists)
                        {
                            newFolder.Delete();
                        }
                    }
                    catch
                    {
                    }

                    DirectoryInfo oldFolder = new DirectoryInfo(b.DataInfoPairs[i][0]);

                    try
                    {
                        if (oldFolder != null && oldFolder.Exists)
                        {
                            Utilities.Utilities.CopyDirectory(oldFolder.FullName, newFolder.FullName, true);
                        }
                    }
                    catch
                    {
                        // A new DirectoryInfo is built because Exists on the earlier instance
                        // keeps the value cached when it was first read, which would not show what
                        // the failed copy created.
                        newFolder = new DirectoryInfo(b.DataInfoPairs[i][1]);

                        if (!newFolder.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(oldFolder.FullName, newFolder.FullName, true);
                            }
                            catch
                            {
                                failedDataIDs.Add(b.DataInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedDataIDs.Add(b.DataInfoPairs[i][2]);
                        }
                    }
                }
            }

            // The sender is removed from jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs
            // when present. A sender that is not a BackgroundWorker becomes null in the as cast.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            // b cannot be null here, because either list is non-empty only when a copy loop ran,
            // and both loops require b. The AddRange calls need b's FailedDocumentIDs and
            // FailedDataIDs lists to exist already.
            if (failedDocumentIDs.Count > 0)
            {
                b.FailedDocumentIDs.AddRange(failedDocumentIDs);
            }

            if (failedDataIDs.Count > 0)
            {
                b.FailedDataIDs.AddRange(failedDataIDs);
            }

            // The object given as the argument is returned as the result, so RunWorkerCompleted
            // sees its pairs together with the failed IDs. A null b passes through as null.
            e.Result = b;
        }

        #endregion
    }
}
