/*
 * Handles the custom tab control's context-menu commands: creating an item, undo and redo through
 * the main window's MyFileCommandStack, pasting copied or cut items, pasting folders from the
 * system clipboard, and importing folders picked in a folder browser. The CreateNewItem, Paste2
 * and Import branches share one preparation sequence: resolve allLibs from the main window, add a
 * library through the left-top tab control when none exists, call kjfgh34fgdhhgf on
 * dsfoo32ro32o90s3, and add a top category when it has none or no selected ID. Each paste clears
 * the copy and cut state on this control and on the static fields of RightTabControl and
 * LeftTabControl, so one copy or cut feeds one paste. CopyAndPasteSomeCustomTabItems rebinds the
 * copied items to the selected library and top category, adds them to dsfsdfs33qdcgdfds, queues an
 * undoable command, and hands source and target path pairs to a background worker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Documents;
using System.Drawing.Printing;
using System.Printing;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.IO;
using SyleVia.Controls;
using SyleVia.Utilities;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.BookData;
using SyleVia.Interface.LeftTopTab;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        //***************************右击菜单******************************
        private void ContextMenuItem_Click2(object sender, RoutedEventArgs e)
        {
            // The handler picks its branch by comparing the menu item's Tag with a fixed string; a
            // sender that is not a MenuItem ends the handler with no effect.
            MenuItem selectedItem = sender as MenuItem;

            if (selectedItem == null)
            {
                return;
            }

            // CreateNewItem makes sure a library and a top category exist, then adds a subcategory
            // only if a top category with the selected ID is found.
            if (selectedItem.Tag.Equals("CreateNewItem"))
            {
                // allLibs is fetched lazily from the main window; if it is still null afterwards
                // the command is dropped before anything changes.
                if (allLibs == null)
                {
                    if ((Application.Current.MainWindow as mainWindow) != null)
                    {
                        allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    }

                    if (allLibs == null)
                    {
                        return;
                    }
                }

                // With no libraries in sdfer3wer, one is added through the control named
                // "MyLeftTopTabControl", and the left control's Tag and xfsdfbngrteer are then set
                // to allLibs.sdfsdf32343232sdf32 as it stands after AddNewLib.
                if (allLibs.sdfer3wer.Count == 0)
                {
                    LeftTopTabControl leftTopTabControl = (Application.Current.MainWindow).FindName("MyLeftTopTabControl") as LeftTopTabControl;

                    if (leftTopTabControl == null)
                    {
                        return;
                    }

                    leftTopTabControl.AddNewLib();

                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                }

                if (allLibs.dsfoo32ro32o90s3 == null)
                {
                    return;
                }

                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                // A top category is added when dsfoo32ro32o90s3 has none in sdf34e23fds or has no
                // selected ID, and the ID read afterwards is copied to saddasdweqwewqeqwe.Tag and
                // sada5643543.
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                {
                    allControls.dfd967856dfg.AddNewTopCat();

                    allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                }

                // This is read after the possible AddNewTopCat above, so a just-added top category
                // is the one searched for.
                string selectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                // Linear search by adfs234dfsdfd; when no entry matches, no subcategory is added,
                // and the break stops at the first match.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == selectedTopCatID)
                    {
                        AddNewSubCat();
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                        break;
                    }
                }

                // Closing sequence shared with Paste2 and Import: rte4rtertre on the library, then
                // fhfg546hggfh5654gfg on dsfsdfs33qdcgdfds only when that is set.
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.rte4rtertre();

                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                    }
                }
            }
            else if (selectedItem.Tag.Equals("undo"))
            {
                // Undo runs only when the main window is a mainWindow, its stack exists and
                // CanUndo is true.
                if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                }
            }
            else if (selectedItem.Tag.Equals("redo"))
            {
                // Redo runs only when the stack exists and reports CanRedo.
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                }
            }
            else if (selectedItem.Tag.Equals("Paste"))
            {
                // Paste first drops any multi-selection so the pasted items are not mixed with
                // earlier selections.
                CustomTabItem.MultiSelectedCustomItem.Clear();

                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                // When sdf3423dsfgefs is empty a top category is added before anything is pasted.
                if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count == 0)
                {
                    allControls.dfd967856dfg.AddNewTopCat();
                }

                // The copy flag is tested first, so when both the copy and cut flags are set only
                // the copy is pasted.
                if (IsThereACopy == true)
                {
                    string selectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == selectedTopCatID)
                        {
                            CopyAndPasteSomeCustomTabItems();

                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                            break;
                        }
                    }
                }
                else if (IsThereACut == true)
                {
                    // A cut is pasted only if a library with dsfsfsdf equal to CutLibID and,
                    // inside it, a top category with CutTopCatID are both found; otherwise nothing
                    // moves.
                    for (int j = 0; j < allLibs.sdfer3wer.Count; j++)
                    {
                        if (allLibs.sdfer3wer[j].dsfsfsdf == CutLibID)
                        {
                            allLibs.sdfer3wer[j].kjfgh34fgdhhgf();

                            for (int k = 0; k < allLibs.sdfer3wer[j].sdf34e23fds.Count; k++)
                            {
                                if (IsThereACut == true && CutTopCatID != null && allLibs.sdfer3wer[j].sdf34e23fds[k].adfs234dfsdfd == CutTopCatID)
                                {
                                    CutAndPasteSomeCustomTabItems();

                                    allLibs.sdfer3wer[j].sdf34e23fds[k].fhfg546hggfh5654gfg();
                                    break;
                                }
                            }
                            // The outer loop stops at the first library matching CutLibID, whether
                            // or not its top category matched.
                            break;
                        }
                    }
                }

                // The reset runs even when neither flag was set, so every later paste needs a
                // fresh copy or cut on one of the three controls.
                SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                SyleVia.Tab.Right.RightTabControl.IsThereACut = false;

                SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;

                IsThereACopy = false;
                IsThereACut = false;

                ToBeCutList.Clear();
                ToBeCopiedList.Clear();

                SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
                SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;

                SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
                SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();
            }
            else if (selectedItem.Tag.Equals("Paste2"))
            {
                // Paste2 acts only when the clipboard holds a file drop list; without one, nothing
                // is reset and the clipboard is left untouched.
                if (Clipboard.ContainsFileDropList())
                {
                    System.Collections.Specialized.StringCollection fileDropList = Clipboard.GetFileDropList();

                    if (fileDropList.Count > 0)
                    {
                        List<string> filePaths = new List<string>();

                        // Only entries accepted by IsSubCatDirectory are kept, without duplicates;
                        // for example a list A, A, B where A and B pass yields A, B.
                        for (int i = 0; i < fileDropList.Count; i++)
                        {
                            if (IsSubCatDirectory(fileDropList[i]) && filePaths.Contains(fileDropList[i]) == false)
                            {
                                filePaths.Add(fileDropList[i]);
                            }
                        }

                        // With no surviving path, the library and top category preparation is
                        // skipped, but the state reset and clipboard clear below still run.
                        if (filePaths.Count > 0)
                        {
                            if (allLibs == null)
                            {
                                if ((Application.Current.MainWindow as mainWindow) != null)
                                {
                                    allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                                }

                                if (allLibs == null)
                                {
                                    return;
                                }
                            }

                            if (allLibs.sdfer3wer.Count == 0)
                            {
                                LeftTopTabControl leftTopTabControl = (Application.Current.MainWindow).FindName("MyLeftTopTabControl") as LeftTopTabControl;

                                if (leftTopTabControl == null)
                                {
                                    return;
                                }

                                leftTopTabControl.AddNewLib();

                                allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                            }

                            if (allLibs.dsfoo32ro32o90s3 == null)
                            {
                                return;
                            }

                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                            {
                                allControls.dfd967856dfg.AddNewTopCat();

                                allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            }

                            // The import runs only when the left control's selected item is a
                            // LeftTabItem and this control has a Tag, whose string names the
                            // target together with the CustomTabControl type.
                            if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.SelectedItem != null && filePaths != null && filePaths.Count > 0 && allControls.dfd967856dfg.SelectedItem as LeftTabItem != null && this.Tag != null)
                            {
                                (allControls.dfd967856dfg.SelectedItem as LeftTabItem).ImportPDFFile(filePaths, TabControlType.CustomTabControl, this.Tag.ToString());
                            }

                            if (allLibs.dsfoo32ro32o90s3 != null)
                            {
                                allLibs.dsfoo32ro32o90s3.rte4rtertre();

                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                {
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                                }
                            }
                        }
                    }

                    // Same reset as after Paste, so a pending copy or cut is dropped by pasting
                    // folders.
                    SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                    SyleVia.Tab.Right.RightTabControl.IsThereACut = false;

                    SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                    SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                    SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                    SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                    SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;

                    IsThereACopy = false;
                    IsThereACut = false;

                    ToBeCutList.Clear();
                    ToBeCopiedList.Clear();

                    SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
                    SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;

                    SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
                    SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();

                    // Clearing the system clipboard means the same drop list cannot be pasted a
                    // second time.
                    Clipboard.Clear();
                }
            }
            else if (selectedItem.Tag.Equals("Import"))
            {
                // The folder dialog is seeded with the strings in droelsooewo.InfoString when that
                // object and its array exist; otherwise it starts with an empty list.
                List<string> selectedFolders = new List<string>();

                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                    {
                        for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                        {
                            selectedFolders.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                        }
                    }
                }

                // Preparation below still runs when this result is null or empty, so a library and
                // top category can be created even if no folder is imported.
                List<string> filePaths = MyFolderBrowser.ShowImportFile(selectedFolders, PathType.FoldersOnly);

                if (allLibs == null)
                {
                    if ((Application.Current.MainWindow as mainWindow) != null)
                    {
                        allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    }

                    if (allLibs == null)
                    {
                        return;
                    }
                }

                if (allLibs.sdfer3wer.Count == 0)
                {
                    LeftTopTabControl leftTopTabControl = (Application.Current.MainWindow).FindName("MyLeftTopTabControl") as LeftTopTabControl;

                    if (leftTopTabControl == null)
                    {
                        return;
                    }

                    leftTopTabControl.AddNewLib();

                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                }

                if (allLibs.dsfoo32ro32o90s3 == null)
                {
                    return;
                }

                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                {
                    allControls.dfd967856dfg.AddNewTopCat();

                    allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                }

                // Same import call and conditions as in Paste2, with the folders chosen in the
                // dialog.
                if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.SelectedItem != null && filePaths != null && filePaths.Count > 0 && allControls.dfd967856dfg.SelectedItem as LeftTabItem != null && this.Tag != null)
                {
                    (allControls.dfd967856dfg.SelectedItem as LeftTabItem).ImportPDFFile(filePaths, TabControlType.CustomTabControl, this.Tag.ToString());
                }

                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.rte4rtertre();

                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                    }
                }
            }
        }

        #region Copy Path

        /// <summary>
        /// Builds the pasted items from the source named by CopiedLibID and CopiedTopCatID, appends
        /// them to the selected subcategory dsfsdfs33qdcgdfds, and starts the file copy in the
        /// background.
        /// </summary>
        public void CopyAndPasteSomeCustomTabItems()
        {
            // All three controls must exist; otherwise nothing is pasted and no state changes.
            if (allControls.dfd967856dfg == null || allControls.saddasdweqwewqeqwe == null || allControls.dsfssdf34r23423 == null)
            {
                return;
            }

            List<dfsdfderew> allSnapshots = new List<dfsdfderew>();
            List<List<string>> CopiedDataList = new List<List<string>>();
            BackGroundWorkerInputData backGroundWorkerInputData = new BackGroundWorkerInputData();
            List<string> rightFileNames = new List<string>();

            // The target control is marked busy before any data is touched.
            allControls.saddasdweqwewqeqwe.IsWorkingOnData = true;

            CustomTabItem.MultiSelectedCustomItem.Clear();

            List<dsfgsedfsdfds343> copiedDataList = new List<dsfgsedfsdfds343>();

            if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }

            string libName = null;
            string topCatName = null;

            // Locates the source library by CopiedLibID and its top category by CopiedTopCatID,
            // keeping their names for building source paths; items whose fdgs4dfgdfg is in
            // ToBeCopiedList get dfgshgddfgd called and the result of fdgdfg4534d43d43 collected.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CopiedLibID)
                {
                    libName = allLibs.sdfer3wer[i].sdf3432gfsdf;

                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();

                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == CopiedTopCatID)
                        {
                            topCatName = allLibs.sdfer3wer[i].sdf34e23fds[j].sdfsd324dvcv3;

                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (ToBeCopiedList.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg))
                                {
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                    copiedDataList.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgdfg4534d43d43());

                                    // The scan stops once as many items are collected as IDs are
                                    // listed; for example with two IDs it ends right after the
                                    // second match.
                                    if (copiedDataList.Count == ToBeCopiedList.Count)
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

            // allCopies starts with the fdgs4dfgdfg values already in the target subcategory and
            // rightFileNames with its distinct fdg4dfsgdfgfd values; both are grown per pasted
            // item so later items are checked against earlier ones.
            List<string> allCopies = new List<string>();

            // The worker input carries the current library ID and, when a library is selected, its
            // selected top category ID as the paste target.
            backGroundWorkerInputData.SelectedLibID = allLibs.sdfsdf32343232sdf32;

            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                backGroundWorkerInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }

            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; i++)
            {
                allCopies.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdgs4dfgdfg);

                if (!rightFileNames.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdg4dfsgdfgfd))
                {
                    rightFileNames.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdg4dfsgdfgfd);
                }
            }

            // When nothing was collected the method returns at the else branch, before any command
            // is queued or worker started.
            if (copiedDataList != null && copiedDataList.Count > 0)
            {
                for (int i = 0; i < copiedDataList.Count; i++)
                {
                    string[] info2 = new string[3];
                    string[] info3 = new string[3];

                    SyleVia.BookData.dsfgsedfsdfds343 cd = copiedDataList[i];

                    // oldName keeps the ID from before the calls below, because info3 uses it for
                    // the source path while the target path uses the current fdgs4dfgdfg.
                    string oldName = cd.fdgs4dfgdfg;

                    // The item is flagged through dfgsdgdfgf, given a value checked against
                    // allCopies, and its library and top category IDs are pointed at the current
                    // selection.
                    cd.dfgsdgdfgf = true;
                    cd.dfgds4dfg346554fdgh(allCopies);
                    cd.dfgsddfsgdgfd = allLibs.sdfsdf32343232sdf32;
                    cd.sdfsfd34dsfds = allLibs.sdfsdf32343232sdf32;

                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        cd.dfgs4354fgdfgdfgfd = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        cd.dsfsdf34dsdsfd = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    }

                    cd.dfgsdfg45435fgfd();
                    cd.sgff45fdgfd();

                    // Recording the item's ID here lets the next item in the same paste be checked
                    // against it.
                    if (!allCopies.Contains(cd.fdgs4dfgdfg))
                    {
                        allCopies.Add(cd.fdgs4dfgdfg);
                    }

                    // Source and target for the files: for root R, libName L, topCatName T and
                    // dsf32fg45dfd D, the source is R\L\T\D, and the target uses the selected
                    // library name, the subcategory name and dfsgrd4534fdg56435fgfd under the same
                    // root.
                    info2[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(libName, Path.Combine(topCatName, cd.dsf32fg45dfd)));
                    info2[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3, cd.dfsgrd4534fdg56435fgfd)));
                    info2[2] = cd.fdgs4dfgdfg;

                    backGroundWorkerInputData.FileInfoPairs.Add(info2);

                    // Second pair built the same way under root asdfsajk3jkjisjdfij3jkjskdfs, from
                    // the old ID to the current one, and queued in DataInfoPairs apart from
                    // FileInfoPairs.
                    info3[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(libName, Path.Combine(topCatName, oldName)));
                    info3[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3, cd.fdgs4dfgdfg)));
                    info3[2] = cd.fdgs4dfgdfg;

                    backGroundWorkerInputData.DataInfoPairs.Add(info3);

                    // FindNextName is given the names already used in the target, and the chosen
                    // name is recorded so the next item in this paste cannot receive it.
                    cd.fdg4dfsgdfgfd = SyleVia.Utilities.Utilities.FindNextName(cd.fdg4dfsgdfgfd, rightFileNames);

                    if (!rightFileNames.Contains(cd.fdg4dfsgdfgfd))
                    {
                        rightFileNames.Add(cd.fdg4dfsgdfgfd);
                    }

                    // The item and a matching sdf3423dsfsd entry built from its name and ID are
                    // added to the target subcategory.
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Add(cd);

                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Add(new SyleVia.BookData.sdf3423dsfsd(cd.fdg4dfsgdfgfd, cd.fdgs4dfgdfg));

                    // adf4ygfgh54fg falls back to the first item's ID; for example pasting into an
                    // empty subcategory sets it to the first pasted item.
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count == 1 || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg == null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[0].fdgs4dfgdfg;
                    }

                    List<string> detailData = new List<string>();

                    detailData.Add(cd.dfgsddfsgdgfd);
                    detailData.Add(cd.dfgs4354fgdfgdfgfd);
                    detailData.Add(cd.fdgs4dfgdfg);

                    CopiedDataList.Add(detailData);
                    // Snapshots of every pasted item are gathered so they can be copied together
                    // below.
                    allSnapshots.AddRange(cd.fgfdgfd4543fdgfd());
                }
            }
            else
            {
                return;
            }

            // Any exception from here on is caught and ignored, and the method continues to the
            // final clear.
            try
            {
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(allSnapshots);
                }

                // The static busy flag is set before the command is queued and the worker started.
                FileCommandStack.IsWorkingOnFiles = true;

                // The command holds the stack and the pasted items, and is tagged with the tab
                // type, the creation time in ticks and, when present, this control's Tag as both
                // control and item ID.
                CopyAndPasteSubCatCommandItem copyAndPasteSubCatCommandItem = new CopyAndPasteSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, copiedDataList);

                copyAndPasteSubCatCommandItem.TabType = TabControlType.CustomTabControl;
                copyAndPasteSubCatCommandItem.CreatedTimeTick = DateTime.Now.Ticks;

                if (this.Tag != null)
                {
                    copyAndPasteSubCatCommandItem.TabControlID = this.Tag.ToString();
                    copyAndPasteSubCatCommandItem.TabItemID = this.Tag.ToString();
                }

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(copyAndPasteSubCatCommandItem);

                // A worker is created when none exists or the current one is still busy, and its
                // handlers are attached once per worker, so every paste gets its files copied.
                if (MoveDirectoryBackgroundWorker == null || MoveDirectoryBackgroundWorker.IsBusy)
                {
                    MoveDirectoryBackgroundWorker = new BackgroundWorker();

                    MoveDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(MoveDirectoryBackgroundWorker_DoWork);
                    MoveDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveDirectoryBackgroundWorker_RunWorkerCompleted);
                }

                // The worker chosen above is idle here, so this paste's files are copied by it.
                if (MoveDirectoryBackgroundWorker.IsBusy == false)
                {
                    // The worker is entered once in the shared list sdfaji34ijdsfs, even when the
                    // same instance is reused across pastes.
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveDirectoryBackgroundWorker) == false)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveDirectoryBackgroundWorker);
                    }

                    // The input object, with its path pairs and target IDs, reaches
                    // MoveDirectoryBackgroundWorker_DoWork as the worker argument.
                    MoveDirectoryBackgroundWorker.RunWorkerAsync(backGroundWorkerInputData);

                    if ((Application.Current.MainWindow as mainWindow) != null)
                    {
                        // Two static flags on mainWindow are set before the loading indicator is
                        // started.
                        mainWindow.fdoeroweosdfjoerwo = true;
                        mainWindow.sifwoeroweosdf = true;

                        (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }
                }
            }
            catch
            {

            }

            // The multi-selection is cleared again at the end, also after a swallowed exception.
            CustomTabItem.MultiSelectedCustomItem.Clear();
        }

        #endregion
    }


}
