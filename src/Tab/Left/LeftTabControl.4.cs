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
using SyleVia.DataBase;
using SyleVia.Db;
using SyleVia.Sidebar;
using SyleVia.Utilities;
using WinForms = System.Windows.Forms;
using Thickness = System.Windows.Thickness;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using SyleVia.Interface;
using Binding = System.Windows.Data.Binding;
using QueryParser = Lucene.Net.QueryParsers.QueryParser;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using System.Windows.Media;
using SyleVia.BabyControls;
using SyleVia.PersonalComparer;
using System.Windows.Input;
using Microsoft.Win32.SafeHandles;
using SyleVia;
using SyleVia.Sidebar;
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
        /// saved selection. Any exception here is swallowed by the empty catch, so a failure
        /// partway leaves the UI in whatever state was reached.
        /// </summary>
        void CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                BackGroundWorkerInputData bg = e.Result as BackGroundWorkerInputData;
                // Despite the name, this collects the category IDs whose contents were reloaded,
                // and these are the tabs highlighted at the end, not only failed ones.
                List<string> FailedLibNames = new List<string>();

                if (bg != null && bg.SelectedLibID != null)
                {
                    for (int j = 0; j < allLibs.Libraries.Count; j++)
                    {
                        if (allLibs.Libraries[j].LibID == bg.SelectedLibID)
                        {
                            for (int d = 0; d < bg.DataInfoPairs.Count; d++)
                            {
                                for (int c = 0; c < allLibs.Libraries[j].Categories.Count; c++)
                                {
                                    // Element 2 of each data pair is compared with a CategoryID,
                                    // so it holds the category ID of that pair. Element 0 is the
                                    // source path and element 1 is the destination.
                                    if (allLibs.Libraries[j].Categories[c].CategoryID == bg.DataInfoPairs[d][2])
                                    {
                                        if (!FailedLibNames.Contains(allLibs.Libraries[j].Categories[c].CategoryID))
                                        {
                                            FailedLibNames.Add(allLibs.Libraries[j].Categories[c].CategoryID);
                                        }
                                        // Unload comes before load so that the category rereads
                                        // its books from the copied folders instead of keeping the
                                        // cached list.
                                        allLibs.Libraries[j].Categories[c].UnloadBooks();
                                        allLibs.Libraries[j].Categories[c].LoadBooks();
                                        allLibs.Libraries[j].Categories[c].UpdateCategory(true);
                                        // Category IDs are taken as unique within a library, so
                                        // the first match ends the inner search.
                                        break;
                                    }
                                }
                            }

                            for (int f = 0; f < bg.FailedDocumentIDs.Count; f++)
                            {
                                for (int c = 0; c < allLibs.Libraries[j].Categories.Count; c++)
                                {
                                    // FailedDocumentIDs holds element 2 of the file pairs from
                                    // DoWork, which is matched here against category IDs. An ID
                                    // with no match is ignored.
                                    if (allLibs.Libraries[j].Categories[c].CategoryID == bg.FailedDocumentIDs[f])
                                    {
                                        allLibs.Libraries[j].Categories[c].HasDocumentCopyFailed = true;
                                        break;
                                    }
                                }
                            }

                            for (int f = 0; f < bg.FailedDataIDs.Count; f++)
                            {
                                for (int c = 0; c < allLibs.Libraries[j].Categories.Count; c++)
                                {
                                    if (allLibs.Libraries[j].Categories[c].CategoryID == bg.FailedDataIDs[f])
                                    {
                                        allLibs.Libraries[j].Categories[c].HasDataCopyFailed = true;
                                        break;
                                    }
                                }
                            }
                            // Only the library whose LibID equals SelectedLibID is processed, so
                            // the outer loop stops after it.
                            break;
                        }
                    }
                }


                // The file command stack is released here, after the copy and the category
                // refresh.
                FileCommandStack.IsWorkingOnFiles = false;

                // Raised while Items is cleared and rebuilt, and lowered again before
                // SelectedIndex is set.
                IsWorkingOnData = true;

                if (allLibs.WorkingLib != null)
                {
                    allLibs.WorkingLib.Reload();
                }

                // Tag holds the LibID that the tabs were last built for. A different working
                // library is loaded into the other controls before the tabs are rebuilt.
                if (Tag != null)
                {
                    // WorkingLib is dereferenced here without the null check used above.
                    if (allLibs.WorkingLib.LibID != Tag.ToString())
                    {
                        allControls.LoadLib(allLibs.WorkingLib.LibID);
                    }
                }


                Items.Clear();
                // Stays at 0 when no top category matches SelectedTopCatID, so the first tab is
                // selected by default.
                int selectedTabIndex = 0;
                for (int p = 0; p < allLibs.WorkingLib.TopCategoryInfos.Count; p++)
                {
                    string tabName = allLibs.WorkingLib.TopCategoryInfos[p].Name;
                    string tabID = allLibs.WorkingLib.TopCategoryInfos[p].ID;
                    if (allLibs.WorkingLib.TopCategoryInfos[p].ID == allLibs.WorkingLib.SelectedTopCatID)
                    {
                        AddNewUIOnlyLeftTabItem(tabName, tabID, true);
                        selectedTabIndex = p;
                    }
                    else
                    {
                        AddNewUIOnlyLeftTabItem(tabName, tabID, false);
                    }
                }
                // Records which library these tabs now represent, for the comparison on the next
                // completion.
                Tag = allLibs.WorkingLib.LibID;
                IsWorkingOnData = false;

                SelectedIndex = selectedTabIndex;
                // The template part may be absent before the template is applied. In that case the
                // scroll-into-view step is skipped.
                VirtualizingLeftTabPanel vtabPanel1 = Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;
                if (vtabPanel1 != null && SelectedIndex >= 0 && SelectedItem != null)
                {
                    // Scrolls the virtualizing panel so that the restored tab is realized and
                    // visible. Rect.Empty brings in the whole item.
                    vtabPanel1.MakeVisible(Items[SelectedIndex] as System.Windows.Media.Visual, System.Windows.Rect.Empty);
                }

                UpdateLoadCustomNRightTabControl();

                // When a cut source library was recorded, it is loaded after the tabs are rebuilt.
                if (CutLibID != null)
                {
                    allControls.LoadLib(CutLibID);
                }


                #region update user controls
                // With no tabs left, the selection and every dependent control are reset to empty,
                // so nothing points at a category that no longer exists.
                if (Items.Count == 0)
                {
                    allLibs.WorkingLib.SelectedTopCatID = null;
                    allControls.LoadLeftTabControl(null);
                    allControls.LoadCustomTabControl(null);
                    allControls.LoadRightTabControl(null);
                    allControls.LoadBookControl(null);

                    allControls.SelectedLeftTabID = null;
                    allControls.SelectedSubCatID = null;
                    allControls.SelectedBookID = null;
                }
                // Goes through allControls.LeftTabs rather than this, so it acts on whichever left
                // tab control is registered there.
                allControls.LeftTabs.IsWorkingOnData = false;
                if (allControls.LeftTabs.Items.Count == 0)
                {
                    allControls.CustomTabs.Items.Clear();
                    allControls.RightTabs.Items.Clear();
                }
                if (allLibs.WorkingLib != null && allLibs.WorkingLib.SelectedTopCatID != null)
                {
                    for (int i = 0; i < allControls.LeftTabs.Items.Count; i++)
                    {
                        if ((allControls.LeftTabs.Items[i] as LeftTabItem).Tag != null)
                        {
                            if ((allControls.LeftTabs.Items[i] as LeftTabItem).Tag.ToString() == allLibs.WorkingLib.SelectedTopCatID)
                            {
                                // The custom, right and book controls are restored only when the
                                // whole chain, top category to subcategory to book, has a
                                // selection. Otherwise they keep their current content.
                                if (allLibs.WorkingLib != null && allLibs.WorkingLib.SelectedTopCategory != null && allLibs.WorkingLib.SelectedTopCategory.SelectedSubCategory != null && allLibs.WorkingLib.SelectedTopCategory.SelectedSubCategory.SelectedBook != null)
                                {
                                    SelectedIndex = i;
                                    LoadCustomTabControlInputData NewLoadCustomTabControlInputData1 = new LoadCustomTabControlInputData();
                                    NewLoadCustomTabControlInputData1.SelectedTopCatID = allLibs.WorkingLib.SelectedTopCatID;
                                    NewLoadCustomTabControlInputData1.SelectedSubCatID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    NewLoadCustomTabControlInputData1.IsSelectSubCat = true;
                                    List<string[]> customTabIDs = new List<string[]>();
                                    // The ID path is {library, top category}. The right tab path
                                    // adds the subcategory and the book path adds the book, giving
                                    // lengths 2, 3 and 4.
                                    string[] customTabID = new string[2];
                                    customTabID[0] = allLibs.WorkingLibID;
                                    customTabID[1] = allLibs.WorkingLib.SelectedTopCatID;
                                    customTabIDs.Add(customTabID);
                                    NewLoadCustomTabControlInputData1.ToBeLoadedCustomTabControlIDs = customTabIDs;
                                    NewLoadCustomTabControlInputData1.SelectedCustomTabControlID = allLibs.WorkingLib.SelectedTopCatID;
                                    allControls.LoadCustomTabControl(NewLoadCustomTabControlInputData1);
                                    allControls.SelectedTopCatID = allLibs.WorkingLib.SelectedTopCatID;

                                    LoadRightTabControlInputData NewLoadRightTabControlInputData1 = new LoadRightTabControlInputData();
                                    NewLoadRightTabControlInputData1.SelectedTopCatID = allLibs.WorkingLib.SelectedTopCatID;
                                    NewLoadRightTabControlInputData1.SelectedSubCatID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    NewLoadRightTabControlInputData1.SelectedBookID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCategory.SelectedBookID;
                                    List<string[]> rightTabIDs = new List<string[]>();
                                    string[] rightTabID = new string[3];
                                    rightTabID[0] = allLibs.WorkingLibID;
                                    rightTabID[1] = allLibs.WorkingLib.SelectedTopCatID;
                                    rightTabID[2] = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    rightTabIDs.Add(rightTabID);
                                    NewLoadRightTabControlInputData1.ToBeLoadedRightTabControlIDs = rightTabIDs;
                                    NewLoadRightTabControlInputData1.SelectedRightTabControlID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    allControls.LoadRightTabControl(NewLoadRightTabControlInputData1);
                                    allControls.SelectedSubCatID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;

                                    LoadBookControlInputData NewLoadBookControlInputData1 = new LoadBookControlInputData();
                                    NewLoadBookControlInputData1.WorkingLibID = allLibs.WorkingLibID;
                                    NewLoadBookControlInputData1.SelectedBookID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCategory.SelectedBookID;
                                    NewLoadBookControlInputData1.SelectedTopCatID = allLibs.WorkingLib.SelectedTopCatID;
                                    NewLoadBookControlInputData1.SelectedSubCatID = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    List<string[]> bookIDs = new List<string[]>();
                                    string[] bookID = new string[4];
                                    bookID[0] = allLibs.WorkingLibID;
                                    bookID[1] = allLibs.WorkingLib.SelectedTopCatID;
                                    bookID[2] = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCatID;
                                    bookID[3] = allLibs.WorkingLib.SelectedTopCategory.SelectedSubCategory.SelectedBookID;
                                    bookIDs.Add(bookID);
                                    NewLoadBookControlInputData1.ToBeLoadedBookControlIDs = bookIDs;
                                    allControls.LoadBookControl(NewLoadBookControlInputData1);
                                    allControls.SelectedBookID = NewLoadBookControlInputData1.SelectedBookID;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Persists the restored selection at the library level and, when one exists, at
                // the top category level.
                allLibs.WorkingLib.SaveSelection();
                if (allLibs.WorkingLib.SelectedTopCategory != null)
                {
                    allLibs.WorkingLib.SelectedTopCategory.SaveSelection();
                }
                // mainWindow.IsLoadingLib is static, so it is assigned through the type. The
                // loading indicators stop only when the main window is a mainWindow.
                if (Application.Current.MainWindow is mainWindow)
                {
                    mainWindow.IsLoadingLib = false;
                    (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                }
                // These blocks cast MainWindow to mainWindow without the type check used above.
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }
                if ((Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.Reader != null)
                    {
                        // Notes are reloaded only when a document is open, because the moved
                        // folders may hold its notes.
                        if ((Application.Current.MainWindow as mainWindow).allControls.Reader != null && (Application.Current.MainWindow as mainWindow).allControls.Reader.CurrentDocument != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.Reader.ReloadNotes();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.Reader.ClearHighlights();
                        (Application.Current.MainWindow as mainWindow).allControls.Reader.HideDigitPopup();
                    }
                }
                // Highlights every tab whose category was reloaded, so the user can see which tabs
                // the move affected.
                if (FailedLibNames.Count > 0)
                {
                    HighLightTabItems(FailedLibNames);
                }
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// Runs on the worker thread. For each pair it deletes the existing destination folder and
        /// then copies the source into it. The file pairs and the data pairs are handled the same
        /// way. Element 2 of a pair is what gets reported on failure.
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
                        DirectoryInfo DestinationDirectoryInfo = new DirectoryInfo(bg.FileInfoPairs[i][1]);
                        try
                        {
                            // DirectoryInfo.Delete() without the recursive flag only removes an
                            // empty folder. A folder that still has content throws, and the error
                            // is ignored here.
                            if (DestinationDirectoryInfo != null && DestinationDirectoryInfo.Exists)
                            {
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
                                // The third argument is passed as true for every copy.
                                Utilities.Utilities.CopyDirectory(SourceDirectoryInfo.FullName,
                                                      DestinationDirectoryInfo.FullName, true);
                            }
                        }
                        catch
                        {
                            // This is the single retry. It runs only when the destination still
                            // does not exist after the failed copy. A partial copy that created
                            // the folder is therefore not retried and not reported.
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
                                    // Only a failure of the retry is recorded, so the completed
                                    // handler can flag that category.
                                    FailedDocumentNames.Add(bg.FileInfoPairs[i][2]);
                                }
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
                        }
                    }
                }
            }

            // The worker removes itself from the running list before returning. This happens from
            // the worker thread.
            if (BackgroundWorkerList.RunningWorkers.Contains(CutAndPasteDirectoryBackgroundWorker))
            {
                BackgroundWorkerList.RunningWorkers.Remove(CutAndPasteDirectoryBackgroundWorker);
            }
            
            // Unlike the loops above, these lines assume bg is not null and that its failure lists
            // were created by the caller.
            if (FailedDocumentNames.Count > 0)
                bg.FailedDocumentIDs.AddRange(FailedDocumentNames);
            if (FailedDataNames.Count > 0) bg.FailedDataIDs.AddRange((FailedDataNames));
            // The same input object is passed back so that the completed handler has the pairs and
            // the failures together.
            e.Result = bg;
        }
        /// <summary>
        /// Puts an adorner on every tab whose Tag is in lst. The working list is cleared both
        /// before and after, so a call never sees the IDs from an earlier call.
        /// </summary>
        public void HighLightTabItems(List<string> lst)
        {
            ToBeHighLightItemList.Clear();
            ToBeHighLightItemList.AddRange(lst);
            int highlightedCount = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                // Every item is assumed to be a LeftTabItem with a non-null Tag. Anything else
                // throws here.
                if (ToBeHighLightItemList.Contains((Items[i] as LeftTabItem).Tag.ToString()))
                {
                    (Items[i] as LeftTabItem).CreateHighLightAdorner();
                    highlightedCount += 1;
                }
                // Stops once every requested ID has been found. If lst holds duplicates, the count
                // is never reached, and the loop simply runs to the end.
                if (highlightedCount == ToBeHighLightItemList.Count)
                {
                    break;
                }
            }
            ToBeHighLightItemList.Clear();
        }
        #region PreviewMouseButton event and other stuffs
        /// <summary>
        /// A click on anything other than a tab item clears the multi-selection and restores the
        /// unselected look of those tabs. Clicks on a tab item are left to that item.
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
            // Nothing to clear. The brush and the layout pass are skipped.
            if (LeftTabItem.MultiSelectedLeftItem != null && LeftTabItem.MultiSelectedLeftItem.Count == 0)
            {
                return;
            }
            BrushConverter bc = new BrushConverter();
            // The brush is frozen because it is assigned to several borders. A frozen brush is
            // read-only and can be shared.
            SolidColorBrush brush = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
            if (brush.CanFreeze)
            {
                brush.Freeze();
            }


            for (int i = 0; i < Items.Count; i++)
            {
                if (LeftTabItem.MultiSelectedLeftItem.Contains((Items[i] as LeftTabItem).Tag.ToString()))
                {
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
                    // Each matched ID is removed, so the loop can stop early once the set runs
                    // empty.
                    LeftTabItem.MultiSelectedLeftItem.Remove((Items[i] as LeftTabItem).Tag.ToString());
                }
                else if (LeftTabItem.MultiSelectedLeftItem.Count == 0)
                {
                    break;
                }
            }
            var tabPanel = LeftHelper.FindVirtualizingTabPanel(this);
            if (tabPanel != null)
            {
                // Forces a layout pass so the restored backgrounds show at once.
                tabPanel.UpdateLayout();
            }
            // Clears any IDs left over for tabs that are not in Items, for example ones from
            // another library.
            LeftTabItem.MultiSelectedLeftItem.Clear();
        }

        #endregion
    }
}
