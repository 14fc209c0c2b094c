/*
 * Copies folders on a BackgroundWorker for a cut-and-paste, then rebuilds this left tab control on
 * the UI thread once the copy ends. DoWork receives a BackGroundWorkerInputData, copies each
 * source folder to its destination, and adds the IDs of the pairs it could not copy to the input's
 * failure lists. It then hands the same object back as the result. RunWorkerCompleted reads that
 * result to refresh and flag the matching entries of the selected library, rebuilds the tabs from
 * the working library, reloads the custom, right and book controls for the saved selection, and
 * clears FileCommandStack.IsWorkingOnFiles. HighLightTabItems marks tabs by their Tag. The preview
 * mouse handler restores the look of multi-selected tabs when a click lands outside a tab item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using SyleVia.BookData;
using SyleVia;
using SyleVia.Controls;
using SyleVia.Utilities;
using WinForms = System.Windows.Forms;
using Thickness = System.Windows.Thickness;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using SyleVia.Interface;
using Binding = System.Windows.Data.Binding;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using System.Windows.Media;
using System.Windows.Input;
using Microsoft.Win32.SafeHandles;
using SyleVia;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using System.Runtime.CompilerServices;

namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Runs on the UI thread once the copy worker ends. It refreshes the categories the copy
        /// touched, flags failed copies, rebuilds the tabs for the working library and restores the
        /// saved selection. Any exception here is caught and traced and the working flags are
        /// cleared, but a failure partway leaves the rest of the UI in whatever state was reached.
        /// </summary>
        void CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // An error is only traced here; the rest of the handler still runs, so the tabs
                // are rebuilt even after a failed copy.
                if (e.Error != null)
                {
                    System.Diagnostics.Trace.TraceError(e.Error.ToString());
                }
                // Result is read only when there was no error and no cancellation, because
                // RunWorkerCompleted's Result property throws when Error is set. In those other
                // cases bg is null and the per-entry update below is skipped.
                BackGroundWorkerInputData bg = (e.Error == null && !e.Cancelled) ? e.Result as BackGroundWorkerInputData : null;
                // Collects the ID of each entry named in the third slot of a data pair, once each.
                // The list is passed to HighLightTabItems at the end, after the tabs are rebuilt.
                List<string> FailedLibNames = new List<string>();

                if (bg != null && bg.SelectedLibID != null)
                {
                    // Finds the library whose dsfsfsdf equals SelectedLibID. Only that library's
                    // entries are touched, and the outer break stops at the first match.
                    for (int j = 0; j < allLibs.sdfer3wer.Count; j++)
                    {
                        if (allLibs.sdfer3wer[j].dsfsfsdf == bg.SelectedLibID)
                        {
                            // A null DataInfoPairs is handled in the loop condition, so the data
                            // step is skipped while the failure loops below still run.
                            for (int d = 0; bg.DataInfoPairs != null && d < bg.DataInfoPairs.Count; d++)
                            {
                                for (int c = 0; c < allLibs.sdfer3wer[j].sdf34e23fds.Count; c++)
                                {
                                    // Slot 2 of each data pair holds the ID compared with
                                    // adfs234dfsdfd; slots 0 and 1 are the source and destination
                                    // paths used by DoWork.
                                    if (allLibs.sdfer3wer[j].sdf34e23fds[c].adfs234dfsdfd == bg.DataInfoPairs[d][2])
                                    {
                                        if (!FailedLibNames.Contains(allLibs.sdfer3wer[j].sdf34e23fds[c].adfs234dfsdfd))
                                        {
                                            FailedLibNames.Add(allLibs.sdfer3wer[j].sdf34e23fds[c].adfs234dfsdfd);
                                        }
                                        // The three calls run in this order on the matching entry.
                                        // The break then stops at the first entry with that ID, so
                                        // a duplicate ID later in the list is not refreshed.
                                        allLibs.sdfer3wer[j].sdf34e23fds[c].sfgsdf435438656gh435();
                                        allLibs.sdfer3wer[j].sdf34e23fds[c].fghfgh443rfgrnuy56tgh();
                                        allLibs.sdfer3wer[j].sdf34e23fds[c].fgdhfg545654867hhgfhfgf(true);
                                        break;
                                    }
                                }
                            }

                            // FailedDocumentIDs and FailedDataIDs are the lists DoWork appended
                            // to. Each failed ID sets a different flag on the first entry with the
                            // same adfs234dfsdfd, and IDs with no entry are ignored.
                            for (int f = 0; f < bg.FailedDocumentIDs.Count; f++)
                            {
                                for (int c = 0; c < allLibs.sdfer3wer[j].sdf34e23fds.Count; c++)
                                {
                                    if (allLibs.sdfer3wer[j].sdf34e23fds[c].adfs234dfsdfd == bg.FailedDocumentIDs[f])
                                    {
                                        allLibs.sdfer3wer[j].sdf34e23fds[c].dsfsd32423cxvcx342 = true;
                                        break;
                                    }
                                }
                            }

                            for (int f = 0; f < bg.FailedDataIDs.Count; f++)
                            {
                                for (int c = 0; c < allLibs.sdfer3wer[j].sdf34e23fds.Count; c++)
                                {
                                    if (allLibs.sdfer3wer[j].sdf34e23fds[c].adfs234dfsdfd == bg.FailedDataIDs[f])
                                    {
                                        allLibs.sdfer3wer[j].sdf34e23fds[c].sdfa32423bvcb43 = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }


                // Cleared before the UI rebuild so file commands are allowed again even if a later
                // step throws; the catch block clears it as well.
                FileCommandStack.IsWorkingOnFiles = false;

                // Stays true while the tab items are cleared and re-added and is reset only after
                // Tag has been updated, so the rebuild runs with the control marked as busy.
                IsWorkingOnData = true;

                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                }

                // When the library shown before, kept in Tag, differs from the working library,
                // the working library's dsfsfsdf is stored in allControls.xfsdfbngrteer. CutLibID
                // may overwrite it further down.
                if (Tag != null)
                {
                    if (allLibs.dsfoo32ro32o90s3.dsfsfsdf != Tag.ToString())
                    {
                        allControls.xfsdfbngrteer = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                    }
                }


                // Each entry of sdf3423dsfgefs becomes one tab, in list order. The entry whose ID
                // equals y4543dsfs3432dfd is added as selected and its index kept. For example,
                // with entries A, B, C and y4543dsfs3432dfd equal to B's ID, selectedTabIndex
                // becomes 1; with no match it stays 0.
                Items.Clear();
                int selectedTabIndex = 0;
                for (int p = 0; p < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; p++)
                {
                    string tabName = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[p].Name;
                    string tabID = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[p].ID;
                    if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[p].ID == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        AddNewUIOnlyLeftTabItem(tabName, tabID, true);
                        selectedTabIndex = p;
                    }
                    else
                    {
                        AddNewUIOnlyLeftTabItem(tabName, tabID, false);
                    }
                }
                // Tag now holds the working library's dsfsfsdf, which the comparison above uses
                // the next time this handler runs.
                Tag = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                IsWorkingOnData = false;

                SelectedIndex = selectedTabIndex;
                // The tab panel comes from the template part PART_LeftTabPanel. The SelectedItem
                // check keeps MakeVisible from running when no tab was created and index 0 selects
                // nothing.
                VirtualizingLeftTabPanel vtabPanel1 = Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;
                if (vtabPanel1 != null && SelectedIndex >= 0 && SelectedItem != null)
                {
                    vtabPanel1.MakeVisible(Items[SelectedIndex] as System.Windows.Media.Visual, System.Windows.Rect.Empty);
                }

                UpdateLoadCustomNRightTabControl();

                // A set CutLibID takes precedence over the value stored in xfsdfbngrteer above.
                if (CutLibID != null)
                {
                    allControls.xfsdfbngrteer = CutLibID;
                }


                #region update user controls
                // With no tabs left, the selection field is cleared, the four loader methods get
                // null, and the three remembered IDs are dropped, so no control keeps showing
                // content from before.
                if (Items.Count == 0)
                {
                    allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = null;
                    allControls.dsfsdfrweewrwe(null);
                    allControls.sdfsdfsdfsdf(null);
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.dfsgwdsf45324234(null);

                    allControls.sada5643543 = null;
                    allControls.dsfds86745vbcvcx = null;
                    allControls.fgdf8567546 = null;
                }
                allControls.dfd967856dfg.IsWorkingOnData = false;
                // The two other controls are emptied only when dfd967856dfg has no items left.
                if (allControls.dfd967856dfg.Items.Count == 0)
                {
                    allControls.saddasdweqwewqeqwe.Items.Clear();
                    allControls.dsfssdf34r23423.Items.Clear();
                }
                // Looks for the item of dfd967856dfg whose Tag equals the selected ID
                // y4543dsfs3432dfd. The long null check below requires the whole chain down to
                // sdfgfds54fggdfgdfg454fgf, and only the first matching item is loaded.
                if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != null)
                {
                    for (int i = 0; i < allControls.dfd967856dfg.Items.Count; i++)
                    {
                        if ((allControls.dfd967856dfg.Items[i] as LeftTabItem).Tag != null)
                        {
                            if ((allControls.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString() == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                            {
                                if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    SelectedIndex = i;
                                    // Each loader gets an ID path one level longer than the one
                                    // before: two IDs here, three for the right control, four for
                                    // the book control. All of them start with
                                    // allLibs.sdfsdf32343232sdf32 and y4543dsfs3432dfd.
                                    LoadCustomTabControlInputData NewLoadCustomTabControlInputData1 = new LoadCustomTabControlInputData();
                                    NewLoadCustomTabControlInputData1.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    NewLoadCustomTabControlInputData1.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    NewLoadCustomTabControlInputData1.IsSelectSubCat = true;
                                    List<string[]> customTabIDs = new List<string[]>();
                                    string[] customTabID = new string[2];
                                    customTabID[0] = allLibs.sdfsdf32343232sdf32;
                                    customTabID[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    customTabIDs.Add(customTabID);
                                    NewLoadCustomTabControlInputData1.ToBeLoadedCustomTabControlIDs = customTabIDs;
                                    NewLoadCustomTabControlInputData1.SelectedCustomTabControlID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    allControls.sdfsdfsdfsdf(NewLoadCustomTabControlInputData1);
                                    // After each loader call, the ID just loaded is kept in its
                                    // own allControls field: sada5643543, dsfds86745vbcvcx or
                                    // fgdf8567546.
                                    allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                                    LoadRightTabControlInputData NewLoadRightTabControlInputData1 = new LoadRightTabControlInputData();
                                    NewLoadRightTabControlInputData1.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    NewLoadRightTabControlInputData1.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    // The book ID is set here as the selected book, but the right
                                    // control's list of IDs to load only goes down to the third
                                    // level, adf4ygfgh54fg.
                                    NewLoadRightTabControlInputData1.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    List<string[]> rightTabIDs = new List<string[]>();
                                    string[] rightTabID = new string[3];
                                    rightTabID[0] = allLibs.sdfsdf32343232sdf32;
                                    rightTabID[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    rightTabID[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    rightTabIDs.Add(rightTabID);
                                    NewLoadRightTabControlInputData1.ToBeLoadedRightTabControlIDs = rightTabIDs;
                                    NewLoadRightTabControlInputData1.SelectedRightTabControlID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    allControls.sdfdsfwqu65464dfg(NewLoadRightTabControlInputData1);
                                    allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                                    LoadBookControlInputData NewLoadBookControlInputData1 = new LoadBookControlInputData();
                                    NewLoadBookControlInputData1.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                                    NewLoadBookControlInputData1.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    NewLoadBookControlInputData1.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    NewLoadBookControlInputData1.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    List<string[]> bookIDs = new List<string[]>();
                                    string[] bookID = new string[4];
                                    bookID[0] = allLibs.sdfsdf32343232sdf32;
                                    bookID[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    bookID[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    bookID[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    bookIDs.Add(bookID);
                                    NewLoadBookControlInputData1.ToBeLoadedBookControlIDs = bookIDs;
                                    allControls.dfsgwdsf45324234(NewLoadBookControlInputData1);
                                    // The stored book ID is read back from the input object, so it
                                    // matches exactly what was passed to dfsgwdsf45324234.
                                    allControls.fgdf8567546 = NewLoadBookControlInputData1.SelectedBookID;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Runs after all three loaders. The call on dsfsdfs33qdcgdfds is made only when
                // that object is set.
                allLibs.dsfoo32ro32o90s3.rte4rtertre();
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                }
                // fdoeroweosdfjoerwo is reached through the type name, so it is static on
                // mainWindow. Setting it false and calling StopLoadingSigns ends the loading state
                // begun elsewhere.
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.fdoeroweosdfjoerwo = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }
                // ldfdsaovueronote runs only when ew4r324dsfsd is set. The snapshot refresh and
                // the last two calls run whenever dsfwsdrfr3432 exists.
                if ((Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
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
                }
                // Highlighting comes last, after the tabs it applies to have been recreated.
                if (FailedLibNames.Count > 0)
                {
                    HighLightTabItems(FailedLibNames);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Both flags are reset here, so the control is never left marked busy after an
                // exception, even though the tab rebuild may be unfinished.
                FileCommandStack.IsWorkingOnFiles = false;
                IsWorkingOnData = false;
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the worker thread. Each pair is an array of source path, destination path and
        /// ID. The file pairs are processed first, then the data pairs, in list order. A pair whose
        /// source does not exist is skipped and is not reported as failed. A failed copy is
        /// reported by the ID in slot 2.
        /// </summary>
        void CutAndPasteDirectoryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackGroundWorkerInputData bg = e.Argument as BackGroundWorkerInputData;
            List<string> FailedDocumentNames = new List<string>();
            List<string> FailedDataNames = new List<string>();
            if (bg != null && bg.FileInfoPairs != null)
            {
                if (bg.FileInfoPairs.Count > 0)
                {
                    for (int i = 0; i < bg.FileInfoPairs.Count; i++)
                    {
                        // The DirectoryInfo is built outside the try, so a null or invalid path
                        // ends the worker, and the completed handler sees it as e.Error.
                        DirectoryInfo DestinationDirectoryInfo = new DirectoryInfo(bg.FileInfoPairs[i][1]);
                        try
                        {
                            if (DestinationDirectoryInfo != null && DestinationDirectoryInfo.Exists)
                            {
                                // Delete without the recursive flag removes only an empty folder.
                                // A non-empty one throws, the exception is swallowed, and the copy
                                // then writes into the existing folder.
                                DestinationDirectoryInfo.Delete();
                            }
                        }
                        catch
                        {
                        }

                        DirectoryInfo SourceDirectoryInfo =
                        new DirectoryInfo(bg.FileInfoPairs[i][0]);
                        try
                        {
                            if (SourceDirectoryInfo != null && SourceDirectoryInfo.Exists)
                            {
                                Utilities.Utilities.CopyDirectory(SourceDirectoryInfo.FullName,
                                                      DestinationDirectoryInfo.FullName, true);
                            }
                        }
                        catch
                        {
                            // This is the single retry. It runs only when the destination still
                            // does not exist after the failed copy. A partial copy that created
                            // the folder is not retried but is reported.
                            DestinationDirectoryInfo = new DirectoryInfo(bg.FileInfoPairs[i][1]);
                            if (!DestinationDirectoryInfo.Exists)
                            {
                                try
                                {
                                    Utilities.Utilities.CopyDirectory(SourceDirectoryInfo.FullName,
                        DestinationDirectoryInfo.FullName, true);
                                }
                                catch
                                {
                                    // A failure of the retry is recorded too, so the completed
                                    // handler can flag that category.
                                    FailedDocumentNames.Add(bg.FileInfoPairs[i][2]);
                                }
                            }
                            else
                            {
                                FailedDocumentNames.Add(bg.FileInfoPairs[i][2]);
                            }
                        }
                    }
                }
            }
            if (bg != null && bg.DataInfoPairs != null)
            {

                if (bg.DataInfoPairs.Count > 0)
                {
                    for (int i = 0; i < bg.DataInfoPairs.Count; i++)
                    {
                        DirectoryInfo DestinationDirectoryInfo =
                            new DirectoryInfo(bg.DataInfoPairs[i][1]);
                        try
                        {
                            if (DestinationDirectoryInfo != null && DestinationDirectoryInfo.Exists)
                            {
                                DestinationDirectoryInfo.Delete();
                            }
                        }
                        catch
                        {
                        }

                        DirectoryInfo SourceDirectoryInfo =
                        new DirectoryInfo(bg.DataInfoPairs[i][0]);
                        try
                        {
                            if (SourceDirectoryInfo != null && SourceDirectoryInfo.Exists)
                            {
                                Utilities.Utilities.CopyDirectory(SourceDirectoryInfo.FullName,
                                                      DestinationDirectoryInfo.FullName, true);
                            }
                        }
                        catch
                        {
                            // The data folders follow the same single-retry rule as the file
                            // folders: one retry only when the destination is still missing,
                            // otherwise the ID is reported.
                            DestinationDirectoryInfo = new DirectoryInfo(bg.DataInfoPairs[i][1]);
                            if (!DestinationDirectoryInfo.Exists)
                            {
                                try
                                {
                                    Utilities.Utilities.CopyDirectory(SourceDirectoryInfo.FullName,
                                                          DestinationDirectoryInfo.FullName, true);
                                }
                                catch
                                {
                                    FailedDataNames.Add(bg.DataInfoPairs[i][2]);
                                }
                            }
                            else
                            {
                                FailedDataNames.Add(bg.DataInfoPairs[i][2]);
                            }
                        }
                    }
                }
            }

            // The worker is removed from the shared collection sdfaji34ijdsfs before the result is
            // set. This happens even when bg is null, but not if an exception escaped the loops
            // above.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }
            
            // Both failure lists can only gain items when bg was not null, so AddRange is never
            // reached with a null bg.
            if (FailedDocumentNames.Count > 0)
                bg.FailedDocumentIDs.AddRange(FailedDocumentNames);
            if (FailedDataNames.Count > 0) bg.FailedDataIDs.AddRange((FailedDataNames));
            // The input object itself is returned, now holding the failure IDs, for the completed
            // handler to read.
            e.Result = bg;
        }
        /// <summary>
        /// Adds a highlight adorner to each tab whose Tag string is in lst. The scan stops once as
        /// many tabs were highlighted as lst holds. For example, with lst [a, b] and tabs tagged x,
        /// a, y, b, z, the tabs at indexes 1 and 3 are marked and z is never visited.
        /// </summary>
        public void HighLightTabItems(List<string> lst)
        {
            // ToBeHighLightItemList is only a working copy: it is filled here and cleared again at
            // the end, so it holds nothing between calls.
            ToBeHighLightItemList.Clear();
            ToBeHighLightItemList.AddRange(lst);
            int highlightedCount = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                if (ToBeHighLightItemList.Contains((Items[i] as LeftTabItem).Tag.ToString()))
                {
                    (Items[i] as LeftTabItem).CreateHighLightAdorner();
                    highlightedCount += 1;
                }
                // When lst is empty the counts already match, so the loop stops after the first
                // tab. A duplicate in lst keeps the count from matching, and the whole list is
                // scanned.
                if (highlightedCount == ToBeHighLightItemList.Count)
                {
                    break;
                }
            }
            ToBeHighLightItemList.Clear();
        }
        #region PreviewMouseButton event and other stuffs
        /// <summary>
        /// Calls BringRightPanelFront(false) on every left click, then stops when the click came
        /// from a tab item itself or when the multi-selection is empty. Otherwise it restores the
        /// look of each multi-selected tab and empties the selection.
        /// </summary>
        void LeftTabControl_PreviewMouseLeftButtonDown(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            BringRightPanelFront(false);
            if (e.Source != null)
            {
                if (e.Source is LeftTabItem)
                {
                    return;
                }
            }
            if (LeftTabItem.MultiSelectedLeftItem != null && LeftTabItem.MultiSelectedLeftItem.Count == 0)
            {
                return;
            }
            // One frozen brush of the fixed color #7E7F7F is shared by all the reset tab borders.
            BrushConverter bc = new BrushConverter();
            SolidColorBrush brush = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
            if (brush.CanFreeze)
            {
                brush.Freeze();
            }


            // Each matched tag is removed as soon as its tab is reset. For example, with selection
            // {a, b} and tabs a, x, b, y, the tabs a and b are reset, and the loop breaks at y
            // because the set is then empty.
            for (int i = 0; i < Items.Count; i++)
            {
                if (LeftTabItem.MultiSelectedLeftItem.Contains((Items[i] as LeftTabItem).Tag.ToString()))
                {
                    // Either named border may be missing from a tab's visual tree; each change is
                    // made only when that border was found.
                    Border TopBorder = UIChildFinder.FindChild(Items[i] as LeftTabItem, "LeftTabBd") as Border;
                    Border TopBorderCustomTabItems = UIChildFinder.FindChild(Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;
                    if (TopBorder != null)
                    {
                        TopBorder.Background = brush;
                    }
                    if (TopBorderCustomTabItems != null)
                    {
                        TopBorderCustomTabItems.Opacity = 0.3;
                    }
                    LeftTabItem.MultiSelectedLeftItem.Remove((Items[i] as LeftTabItem).Tag.ToString());
                }
                else if (LeftTabItem.MultiSelectedLeftItem.Count == 0)
                {
                    break;
                }
            }
            // Layout is updated so the changed backgrounds and opacity take effect before the
            // handler returns.
            var tabPanel = LeftHelper.FindVirtualizingTabPanel(this);
            if (tabPanel != null)
            {
                tabPanel.UpdateLayout();
            }
            // Drops any selected tags that matched no tab, so the selection is empty whichever way
            // the loop ended.
            LeftTabItem.MultiSelectedLeftItem.Clear();
        }

        #endregion
    }
}
