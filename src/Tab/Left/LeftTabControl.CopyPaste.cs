/*
 * Builds the left tab control's right-click menu for empty space and carries out its commands. The
 * commands are undo and redo from the main window's MyFileCommandStack, paste of folders from the
 * system clipboard, import, paste of items copied or cut inside the app, and creating a new item.
 * Copy and cut state is shared with RightTabControl and CustomTabControl through their static
 * members, and the paste commands clear all three sets. An internal copy-paste first appends
 * entries to allLibs.dsfoo32ro32o90s3 and enqueues an undo command on the UI thread. It then hands
 * path pairs to a BackgroundWorker whose DoWork copies the directories and whose completion
 * handler flags failures and rebuilds the tabs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;


using SyleVia;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Interface;
using SyleVia.Interface.Tab;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.Resources.Languages;
using SyleVia.Interface.LeftTopTab;
using SyleVia.Utilities;

#pragma warning disable 1591

namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// A new ContextMenu is built only when the button is released over the control's own
        /// ScrollViewer, that is over empty space rather than over a tab; releases on any other
        /// source leave the existing ContextMenu as it was. Each entry is added only when its
        /// condition holds, in this order: undo and redo, a separator, then clipboard Paste,
        /// Import, internal Paste and Create new item.
        /// </summary>
        private void LeftTabControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is LeftTabControl && e.OriginalSource is ScrollViewer)
            {
                ContextMenu tcm = new ContextMenu();

                // The menu opens above the control and is at most 200 units tall. TryFindResource
                // returns null when TabMenuItemStyle is absent, so the default style applies in
                // that case.
                tcm.PlacementTarget = this;
                tcm.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                tcm.MaxHeight = 200;
                tcm.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
                tcm.IsVisibleChanged += new DependencyPropertyChangedEventHandler(Tabcm_IsVisibleChanged);



                // hasItem records that undo or redo was added, so that one separator goes before
                // the next group; it is reset once that separator is added, so no second one
                // appears.
                bool hasItem = false;

                // Without a mainWindow and its command stack, neither undo nor redo is offered.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    // Undo is offered only when the stack's undo belongs to a left tab control and
                    // UndoTabControlID equals this control's Tag string; a null Tag hides it.
                    // CopyAndPasteLeftTabItems stores that same Tag string on the commands it
                    // enqueues.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.LeftTabControl && this.Tag != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                    {
                        hasItem = true;
                        MenuItem t = new MenuItem();
                        // A null or empty UndoHint falls back to the localized Undo text.
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            t.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else 
                        {
                            t.Header = Strings.Undo;
                        }
                        t.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                        // The Tag string is the key that ContextMenuItem_Click2 dispatches on.
                        t.Tag = "undo";
                        tcm.Items.Add(t);
                    }
                    // Redo follows the same rule, checked against RedoTabControlID.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.LeftTabControl && this.Tag != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                    {
                        hasItem = true;
                        MenuItem t = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            t.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else 
                        {
                            t.Header = Strings.Redo;
                        }
                        t.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                        t.Tag = "redo";
                        tcm.Items.Add(t);
                    }
                }

                // When the clipboard holds a non-empty drop list, all copy and cut state of the
                // three tab controls is cleared below. After that clearing, the internal Paste
                // check further down always fails, so the menu never shows both Paste items.
                if (System.Windows.Clipboard.ContainsFileDropList())
                {
                    StringCollection sc = System.Windows.Clipboard.GetFileDropList();
                    if (sc.Count > 0)
                    {
                        // isTopCatOnly ends true only if every path passes IsTopCatDirectory, and
                        // the loop stops at the first path that fails. For three paths where the
                        // second fails, the result is false after two checks, and no clipboard
                        // Paste is offered.
                        bool isTopCatOnly = false;
                        for (int i = 0; i < sc.Count; i++)
                        {
                            if (Utilities.Utilities.IsTopCatDirectory(sc[i]))
                            {
                                isTopCatOnly = true;
                            }
                            else
                            {
                                isTopCatOnly = false;
                                break;
                            }
                        }
                        if (isTopCatOnly)
                        {
                            // The separator goes before the clipboard Paste, and hasItem is reset
                            // so the check before Import adds no second separator.
                            if(hasItem)
                            {
                                hasItem = false;
                                Separator spp = new Separator();
                                spp.Opacity = 0.8;
                                tcm.Items.Add(spp);
                            }

                            IsThereACopy = false;
                            IsThereACut = false;
                            //Paste
                            MenuItem titem = new MenuItem();
                            titem.Header = Strings.Paste;
                            titem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                            titem.Tag = "Paste2";
                            tcm.Items.Add(titem);
                        }

                        // This clearing runs whenever the drop list has entries, even if some of
                        // them are not top-category directories, so an earlier internal copy or
                        // cut is dropped once files are on the clipboard.
                        RightTabControl.IsThereACopy = false;
                        RightTabControl.IsThereACut = false;
                        RightTabControl.ToBeCutList.Clear();
                        RightTabControl.ToBeCopiedList.Clear();
                        RightTabControl.CutLibID = null;
                        RightTabControl.CutTopCatID = null;
                        RightTabControl.CutSubCatID = null;

                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.ToBeCopiedList.Clear();

                        IsThereACopy = false;
                        IsThereACut = false;
                        ToBeCutList.Clear();
                        ToBeCopiedList.Clear();
                    }
                }

                // Separates undo and redo from Import when no clipboard Paste has already taken
                // the separator.
                if (hasItem)
                {
                    hasItem = false;
                    Separator spp = new Separator();
                    spp.Opacity = 0.8;
                    tcm.Items.Add(spp);
                }

                //Import
                MenuItem item = new MenuItem();
                // Import is offered every time the menu is built.
                item.Header = Strings.Import;
                item.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                item.Tag = "Import";
                tcm.Items.Add(item);


                // A cut can be pasted only when its CutLibID differs from
                // allLibs.sdfsdf32343232sdf32 and ToBeCutList is not empty; a copy needs only a
                // non-empty ToBeCopiedList.
                bool addPastItem = false;
                if (IsThereACut && CutLibID != allLibs.sdfsdf32343232sdf32 && ToBeCutList.Count > 0)
                {
                    addPastItem = true;
                }

                // At most one internal Paste item is added, whether for a copy or for a cut.
                if ((IsThereACopy && ToBeCopiedList.Count > 0) || addPastItem)
                {
                    //Paste
                    MenuItem titem = new MenuItem();
                    titem.Header = Strings.Paste;
                    titem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                    titem.Tag = "Paste";
                    tcm.Items.Add(titem);
                }

                //CreateNewItem
                MenuItem tItem = new MenuItem();
                // Create new item is always the last entry.
                tItem.Header = Strings.CreateNewItem;
                tItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                tItem.Tag = "CreateNewItem";
                tcm.Items.Add(tItem);

                // The menu is stored on ContextMenu rather than opened here, and Focus is called
                // on the stored menu.
                this.ContextMenu = tcm;
                if (this.ContextMenu != null)
                {
                    this.ContextMenu.Focus();
                }
            }
        }

        /// <summary>
        /// Left Tab Context Menu Click Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuItem_Click2(object sender, RoutedEventArgs e)
        {
            // Dispatches on the string Tag set when the menu was built. needUpdateIndex asks for
            // one more rte4rtertre call on allLibs.dsfoo32ro32o90s3 at the end, made only when
            // allLibs and that member are non-null.
            MenuItem mi = sender as MenuItem;
            bool needUpdateIndex = false;
            if (mi == null)
            {
                return;
            }

            // Every item built above has a string Tag, so Equals compares the text.
            if (mi.Tag.Equals("CreateNewItem"))
            {
                needUpdateIndex = true;
                AddNewTopCat();
            }
            else if (mi.Tag.Equals("undo"))
            {
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    // CanUndo is checked again at click time before Undo is called.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                    {
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                    }
                }
            }
            else if (mi.Tag.Equals("redo"))
            {
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                    {
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                    }
                }
            }
            else if (mi.Tag.Equals("Paste2"))
            {
                // Paste2 acts only if the clipboard still holds a drop list at click time;
                // otherwise nothing is pasted and no state is cleared.
                if (System.Windows.Clipboard.ContainsFileDropList())
                {
                    StringCollection sc = System.Windows.Clipboard.GetFileDropList();
                    if (sc.Count > 0)
                    {
                        // Collects each distinct path that passes IsTopCatDirectory and drops
                        // duplicates and any path that fails. For paths A, A, B that all pass, the
                        // list becomes A, B.
                        List<string> pdfFilePaths = new List<string>();
                        for (int i = 0; i < sc.Count; i++)
                        {
                            if (Utilities.Utilities.IsTopCatDirectory(sc[i]) && !pdfFilePaths.Contains(sc[i]))
                            {
                                pdfFilePaths.Add(sc[i]);
                            }
                        }
                        if (pdfFilePaths.Count > 0)
                        {
                            // lttc is looked up by name in the main window; without it, the import
                            // below is skipped.
                            LeftTopTabControl lttc = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;

                            // allLibs is taken from the main window on first use. If it is still
                            // null, the command ends here with no state cleared.
                            if (allLibs == null)
                            {
                                if (Application.Current.MainWindow is mainWindow)
                                {
                                    allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                                }
                                if (allLibs == null)
                                {
                                    return;
                                }
                            }
                            // When allLibs.sdfer3wer is empty, lttc.AddNewLib is called first.
                            // Then allControls.dfd967856dfg.Tag and allControls.xfsdfbngrteer take
                            // allLibs.sdfsdf32343232sdf32 as it stands after that call. Without
                            // lttc, the command stops here.
                            if (allLibs.sdfer3wer.Count == 0)
                            {
                                if (lttc == null)
                                {
                                    return;
                                }

                                lttc.AddNewLib();

                                allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                            }
                            if (allLibs.dsfoo32ro32o90s3 == null)
                            {
                                return;
                            }

                            // rte4rtertre runs on allLibs.dsfoo32ro32o90s3 before the import, and
                            // runs again after it through needUpdateIndex.
                            allLibs.dsfoo32ro32o90s3.rte4rtertre();



                            // ImportPDFFile receives the collected folder list together with this
                            // control's type and Tag string, and it is called only when a
                            // LeftTopTabItem is selected in lttc.
                            if (lttc != null && lttc.SelectedItem != null && lttc.SelectedItem is LeftTopTabItem && pdfFilePaths != null && this.Tag != null)
                            {
                                (lttc.SelectedItem as LeftTopTabItem).ImportPDFFile(pdfFilePaths, TabControlType.LeftTabControl, this.Tag.ToString());
                            }

                            needUpdateIndex = true;
                        }
                    }

                    // The copy and cut state of all three controls, and the system clipboard, are
                    // cleared whether or not any folder qualified. The next menu therefore finds
                    // no drop list to paste.
                    RightTabControl.IsThereACopy = false;
                    RightTabControl.IsThereACut = false;
                    RightTabControl.ToBeCutList.Clear();
                    RightTabControl.ToBeCopiedList.Clear();
                    RightTabControl.CutLibID = null;
                    RightTabControl.CutTopCatID = null;
                    RightTabControl.CutSubCatID = null;

                    CustomTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACut = false;
                    CustomTabControl.ToBeCutList.Clear();
                    CustomTabControl.ToBeCopiedList.Clear();

                    IsThereACopy = false;
                    IsThereACut = false;
                    ToBeCutList.Clear();
                    ToBeCopiedList.Clear();
                    System.Windows.Clipboard.Clear();
                }
            }
            else if (mi.Tag.Equals("Paste"))
            {
                // Multi-selection is cleared before pasting, and a copy takes precedence when both
                // IsThereACopy and IsThereACut are set.
                LeftTabItem.MultiSelectedLeftItem.Clear();

                if (IsThereACopy)
                {
                    needUpdateIndex = true;
                    CopyAndPasteLeftTabItems();
                }
                else if (IsThereACut)
                {
                    needUpdateIndex = true;
                    CutAndPasteLeftTabItems();
                }



                // The state is cleared after the paste method returns. By then
                // CopyAndPasteLeftTabItems has already built its worker input from ToBeCopiedList.
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.CutLibID = null;
                RightTabControl.CutTopCatID = null;
                RightTabControl.CutSubCatID = null;

                CustomTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                CustomTabControl.ToBeCutList.Clear();
                CustomTabControl.ToBeCopiedList.Clear();

                IsThereACopy = false;
                IsThereACut = false;
                ToBeCutList.Clear();
                ToBeCopiedList.Clear();
            }
            else if (mi.Tag.Equals("Import"))
            {
                needUpdateIndex = true;
                // includes receives each string of droelsooewo.InfoString in order and is passed
                // to the folder browser together with PathType.FoldersOnly. When either value is
                // null, the list stays empty.
                List<string> includes = new List<string>();
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int k = 0; k < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; k++)
                    {
                        includes.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[k]);
                    }
                }
                List<string> folderPaths = MyFolderBrowser.ShowImportFile(includes, PathType.FoldersOnly);

                LeftTopTabControl lttc = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;

                // These library checks repeat those of Paste2 and run even when no folder was
                // chosen. An empty allLibs.sdfer3wer therefore still gets a new entry through
                // lttc.AddNewLib.
                if (allLibs == null)
                {
                    if (Application.Current.MainWindow is mainWindow)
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
                    if (lttc == null)
                    {
                        return;
                    }

                    lttc.AddNewLib();

                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                }
                if (allLibs.dsfoo32ro32o90s3 == null)
                {
                    return;
                }

                allLibs.dsfoo32ro32o90s3.rte4rtertre();



                // Folders are imported only when the list is non-null and non-empty and a
                // LeftTopTabItem is selected in lttc.
                if (lttc != null && lttc.SelectedItem != null && lttc.SelectedItem is LeftTopTabItem && folderPaths != null && folderPaths.Count > 0 && this.Tag != null)
                {
                    (lttc.SelectedItem as LeftTopTabItem).ImportPDFFile(folderPaths, TabControlType.LeftTabControl, this.Tag.ToString());
                }
            }


            // The final refresh runs after create, clipboard Paste, Import, and internal Paste
            // when a copy or cut was pending; undo and redo skip it.
            if (needUpdateIndex && allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.rte4rtertre();
            }
        }

        /// <summary>
        /// Copy and paste selected left tab items
        /// </summary>
        public void CopyAndPasteLeftTabItems()
        {
            // allRenderBases gathers the fgh5465967hhj445 results of every pasted document for the
            // snapshot copy. renderBaseIDsInEachLib holds one [sdfsd32432ffd, adfs234dfsdfd] pair
            // per document for the undo command.
            List<dfsdfderew> allRenderBases = new List<dfsdfderew>();

            List<List<string>> renderBaseIDsInEachLib = new List<List<string>>();

            BackGroundWorkerInputData backGWorkerInput = new BackGroundWorkerInputData();

            LeftTabItem.MultiSelectedLeftItem.Clear();

            List<fds43r45342dd> DocumentsN = new List<fds43r45342dd>();


            List<string> AllNames = new List<string>();
            string sourceTopCategoryInfoString = null;
            // Finds the allLibs.sdfer3wer entry whose dsfsfsdf equals CopiedLibID, and the outer
            // loop breaks after it. That entry's sdf3432gfsdf becomes the source folder segment
            // for both kinds of path below.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CopiedLibID)
                {
                    allLibs.sdfer3wer[i].rte4rtertre();
                    sourceTopCategoryInfoString = allLibs.sdfer3wer[i].sdf3432gfsdf;
                    // Documents follow the order of ToBeCopiedList, and only the first match per
                    // ID is taken. An ID with no match in sdf34e23fds adds nothing: with IDs X and
                    // Y where only Y exists, DocumentsN gets one entry.
                    for (int j = 0; j < ToBeCopiedList.Count; j++)
                    {
                        for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds.Count; k++)
                        {
                            if (allLibs.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == ToBeCopiedList[j])
                            {
                                allLibs.sdfer3wer[i].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                DocumentsN.Add(allLibs.sdfer3wer[i].sdf34e23fds[k].dfdsfsd8546342ff());
                                break;
                            }
                        }
                    }
                    break;
                }
            }

            // Nothing is pasted when no entry had CopiedLibID or no document matched.
            if (DocumentsN.Count == 0 || sourceTopCategoryInfoString == null)
            {
                return;
            }


            // The target is allLibs.dsfoo32ro32o90s3. SelectedLibID, set to
            // allLibs.sdfsdf32343232sdf32, is what the completed handler uses to find the
            // allLibs.sdfer3wer entry to update.
            backGWorkerInput.SelectedLibID = allLibs.sdfsdf32343232sdf32;

            List<string> tuniqueIDs = new List<string>();
            // tuniqueIDs starts with every adfs234dfsdfd already in the target, and AllNames with
            // its distinct sdf32432dsfsdf values, so the pasted documents are checked against
            // both.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                tuniqueIDs.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd);
                if (!AllNames.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf))
                {
                    AllNames.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf);
                }
            }

            if (DocumentsN != null && DocumentsN.Count > 0)
            {
                for (int i = 0; i < DocumentsN.Count; i++)
                {
                    // Each array holds [source path, target path, ID]. DoWork reads indices 0 and
                    // 1 and reports failures by index 2.
                    string[] fileInfo = new string[3];
                    string[] dataInfo = new string[3];

                    fds43r45342dd documentN = DocumentsN[i];

                    // The ID is saved before fgdg437556 and the calls after it run. The source
                    // data folder is named by this saved ID, while the target data folder uses
                    // documentN.adfs234dfsdfd as read after those calls.
                    string sourceDocUniqueIDBack = documentN.adfs234dfsdfd;

                    // fgdg437556 receives tuniqueIDs, and the resulting ID is added to that list
                    // just below, so documents later in this paste are checked against it as well.
                    documentN.fgdg437556(tuniqueIDs);
                    documentN.sdfsd32432ffd = allLibs.sdfsdf32343232sdf32;
                    documentN.sdafsad243523dfdfs = allLibs.sdfsdf32343232sdf32;
                    documentN.dfgfdg45342fgfd();
                    documentN.sfgd43gh565j54();

                    if (!tuniqueIDs.Contains(documentN.adfs234dfsdfd))
                    {
                        tuniqueIDs.Add(documentN.adfs234dfsdfd);
                    }


                    #region CopyDirInfo
                    // Each path joins a root, a category segment and a document segment: with root
                    // R, segment S and folder D, the nested Path.Combine yields R\S\D. The source
                    // uses dsf3223dsfdsfds and the target uses sdfsd324dvcv3, both read after the
                    // calls above.
                    fileInfo[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(sourceTopCategoryInfoString, documentN.dsf3223dsfdsfds));
                    fileInfo[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, documentN.sdfsd324dvcv3));


                    fileInfo[2] = documentN.adfs234dfsdfd;
                    backGWorkerInput.FileInfoPairs.Add(fileInfo);

                    // Data paths use the other root, with the saved ID for the source and the
                    // current ID for the target.
                    dataInfo[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(sourceTopCategoryInfoString, sourceDocUniqueIDBack));
                    dataInfo[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, documentN.adfs234dfsdfd));

                    dataInfo[2] = documentN.adfs234dfsdfd;
                    backGWorkerInput.DataInfoPairs.Add(dataInfo);
                    #endregion

                    // Each assigned name is added to AllNames, so the FindNextName call for the
                    // next document sees it.
                    documentN.sdf32432dsfsdf = Utilities.Utilities.FindNextName(documentN.sdf32432dsfsdf, AllNames);

                    if (!AllNames.Contains(documentN.sdf32432dsfsdf))
                    {
                        AllNames.Add(documentN.sdf32432dsfsdf);
                    }

                    // The document is added to both target lists in step. sdf34e23fds holds the
                    // object, and sdf3423dsfgefs holds a name and ID entry that the completed
                    // handler turns into a tab.
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds.Add(documentN);
                    allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Add(new sdf3423dsfsd(documentN.sdf32432dsfsdf, documentN.adfs234dfsdfd));


                    // When the target was empty before the paste, the first pasted document's ID
                    // goes into y4543dsfs3432dfd. The completed handler compares each tab ID with
                    // this value to pick the selected tab.
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 1)
                    {
                        allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = allLibs.dsfoo32ro32o90s3.sdf34e23fds[0].adfs234dfsdfd;
                    }

                    List<string> catIDnPath = new List<string>();

                    // sdfsd32432ffd was set to allLibs.sdfsdf32343232sdf32 above, so each pair
                    // names the target and the new ID.
                    catIDnPath.Add(documentN.sdfsd32432ffd);
                    catIDnPath.Add(documentN.adfs234dfsdfd);

                    renderBaseIDsInEachLib.Add(catIDnPath);


                    allRenderBases.AddRange(documentN.fgh5465967hhj445());
                }
            }
            else
            {
                return;
            }

            try
            {
                // Snapshot copying, the undo command and the worker start all run inside one try
                // block whose catch swallows every exception.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(allRenderBases);
                }

                // IsWorkingOnFiles stays set until
                // MoveDirectoryBackgroundWorker_RunWorkerCompleted clears it.
                FileCommandStack.IsWorkingOnFiles = true;

                // The command is enqueued before any folder is copied, stamped with DateTime.Now
                // ticks, and given this control's Tag as both TabControlID and TabItemID.
                CopyAndPasteTopCatCommandItem newFileCommand = new CopyAndPasteTopCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, renderBaseIDsInEachLib);

                newFileCommand.TabType = TabControlType.LeftTabControl;
                newFileCommand.CreatedTimeTick = System.DateTime.Now.Ticks;

                if (this.Tag != null)
                {
                    newFileCommand.TabControlID = this.Tag.ToString();
                    newFileCommand.TabItemID = this.Tag.ToString();
                }
                
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(newFileCommand);


                // The worker is reused when idle; a new one is created if none exists or the
                // previous one is still busy. Handlers are attached only at creation.
                if (this.MoveDirectoryBackgroundWorker == null || this.MoveDirectoryBackgroundWorker.IsBusy)
                {
                    this.MoveDirectoryBackgroundWorker = new BackgroundWorker();
                    this.MoveDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(MoveDirectoryBackgroundWorker_DoWork);
                    this.MoveDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveDirectoryBackgroundWorker_RunWorkerCompleted);
                }
                // The worker chosen above is idle, so this paste's folders are copied by it.
                if (!this.MoveDirectoryBackgroundWorker.IsBusy)
                {
                    // The running worker is listed in sdfaji34ijdsfs at most once, and DoWork
                    // removes it when it finishes.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.MoveDirectoryBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(this.MoveDirectoryBackgroundWorker);
                    }

                    // backGWorkerInput reaches DoWork as e.Argument and comes back to the
                    // completed handler as e.Result.
                    this.MoveDirectoryBackgroundWorker.RunWorkerAsync(backGWorkerInput);

                    if (Application.Current.MainWindow is mainWindow)
                    {
                        // The completed handler clears fdoeroweosdfjoerwo and calls
                        // StopLoadingSigns, but it leaves sifwoeroweosdf as set.
                        mainWindow.fdoeroweosdfjoerwo = true;
                        mainWindow.sifwoeroweosdf = true;
                        (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the pasted top categories, marks failed ones and reloads the tab items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDirectoryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result is the input object that DoWork filled. The flag updates below need it and
            // its SelectedLibID, but the tab rebuild after them runs in every case.
            BackGroundWorkerInputData MyBackInput = e.Result as BackGroundWorkerInputData;
            if (MyBackInput != null && MyBackInput.SelectedLibID != null)
            {
                // Only the allLibs.sdfer3wer entry whose dsfsfsdf equals SelectedLibID is updated,
                // and the loop breaks after it.
                for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                {
                    if (allLibs.sdfer3wer[i].dsfsfsdf == MyBackInput.SelectedLibID)
                    {
                        // For each data pair's ID at index 2, the first matching document gets
                        // fhfg546hggfh5654gfg twice and then fgdhfg545654867hhgfhfgf(true). This
                        // covers every pasted document, whether it failed or not.
                        for (int k = 0; k < MyBackInput.DataInfoPairs.Count; k++)
                        {
                            for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == MyBackInput.DataInfoPairs[k][2])
                                {
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].fgdhfg545654867hhgfhfgf(true);
                                    break;
                                }
                            }
                        }

                        //FailedDocumentIDs
                        for (int j = 0; j < MyBackInput.FailedDocumentIDs.Count; j++)
                        {
                            // Each ID in FailedDocumentIDs sets dsfsd32423cxvcx342 on its first
                            // matching document, and an ID with no match is ignored.
                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds.Count; k++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == MyBackInput.FailedDocumentIDs[j])
                                {
                                    allLibs.sdfer3wer[i].sdf34e23fds[k].dsfsd32423cxvcx342 = true;
                                    break;
                                }
                            }
                        }

                        // Each ID in FailedDataIDs sets sdfa32423bvcb43 in the same way.
                        for (int j = 0; j < MyBackInput.FailedDataIDs.Count; j++)
                        {
                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds.Count; k++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == MyBackInput.FailedDataIDs[j])
                                {
                                    allLibs.sdfer3wer[i].sdf34e23fds[k].sdfa32423bvcb43 = true;
                                    break;
                                }
                            }
                        }

                        break;
                    }
                }
                
            }

            // This flag is cleared here even when e.Result carried no input.
            FileCommandStack.IsWorkingOnFiles = false;

            // IsWorkingOnData stays true while the tabs are cleared and rebuilt, and it is reset
            // before SelectedIndex is set.
            IsWorkingOnData = true;

            this.Items.Clear();

            int selectedItemIndex = 0;

            List<string> allMatchingKeywordIDs = new List<string>();
            // Every entry of allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs becomes a tab in list order,
            // so pasted ones come last. selectedItemIndex is the index whose ID equals
            // y4543dsfs3432dfd, the last one if several match, and 0 if none does. For three
            // entries matching at index 2, it becomes 2.
            for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
            {
                string tname = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].Name;
                string tid = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID;

                // Every ID is collected, so HighLightTabItems receives all tab IDs and not only
                // the pasted ones.
                allMatchingKeywordIDs.Add(allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID);

                if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    this.AddNewUIOnlyLeftTabItem(tname, tid, true);
                    selectedItemIndex = i;
                }
                else
                {
                    this.AddNewUIOnlyLeftTabItem(tname, tid, false);
                }
            }

            IsWorkingOnData = false;
            this.SelectedIndex = selectedItemIndex;

            // Scrolls the selected tab into view when the virtualizing panel is found.
            VirtualizingLeftTabPanel p = LeftHelper.FindVirtualizingTabPanel(this);
            if (p != null)
            {
                p.MakeVisible(this.SelectedItem as System.Windows.Media.Visual, Rect.Empty);
            }

            this.UpdateLoadCustomNRightTabControl();


            // rte4rtertre runs on the target after the failure flags and tabs are updated.
            allLibs.dsfoo32ro32o90s3.rte4rtertre();

            if (Application.Current.MainWindow is mainWindow)
            {
                mainWindow.fdoeroweosdfjoerwo = false;
                (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
            }



            if (allMatchingKeywordIDs.Count > 0)
            {
                this.HighLightTabItems(allMatchingKeywordIDs);
            }
        }

        /// <summary>
        /// Copies the file and data directories listed in the worker input and records the failed ones.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDirectoryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and touches only the input object and the file system.
            // Failures are gathered in local lists and copied into the input at the end.
            BackGroundWorkerInputData backGWorkerInput = e.Argument as BackGroundWorkerInputData;

            List<string> failedIDs = new List<string>();
            List<string> failedIDsForData = new List<string>();
            if (backGWorkerInput != null && backGWorkerInput.FileInfoPairs != null && backGWorkerInput.FileInfoPairs.Count > 0)
            {
                for (int i = 0; i < backGWorkerInput.FileInfoPairs.Count; i++)
                {
                    // An existing target is removed first. Delete() with no argument removes only
                    // an empty directory, and any exception is ignored, so the copy runs either
                    // way.
                    DirectoryInfo targetDirectoryInfo = new DirectoryInfo(backGWorkerInput.FileInfoPairs[i][1]);
                    try
                    {
                        if (targetDirectoryInfo != null && targetDirectoryInfo.Exists)
                        {
                            targetDirectoryInfo.Delete();
                        }
                    }
                    catch { }

                    DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(backGWorkerInput.FileInfoPairs[i][0]);
                    try
                    {
                        // A missing source copies nothing, and its ID is not recorded as failed.
                        if (sourceDirectoryInfo != null && sourceDirectoryInfo.Exists)
                        {
                            Utilities.Utilities.CopyDirectory(sourceDirectoryInfo.FullName, targetDirectoryInfo.FullName, true);
                        }
                    }
                    catch
                    {
                        // After a failed copy, the copy is retried once, and only if the target
                        // folder does not exist. If the first attempt left a partial target, the
                        // entry is not retried but is recorded as failed.
                        targetDirectoryInfo = new DirectoryInfo(backGWorkerInput.FileInfoPairs[i][1]);
                        // A fresh DirectoryInfo is used because DirectoryInfo caches Exists, so
                        // this check sees whether the failed attempt created the target.
                        if (!targetDirectoryInfo.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(sourceDirectoryInfo.FullName, targetDirectoryInfo.FullName, true);
                            }
                            catch
                            {
                                // A failed retry also marks the ID, and the completed handler then
                                // flags that category for recopying.
                                failedIDs.Add(backGWorkerInput.FileInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedIDs.Add(backGWorkerInput.FileInfoPairs[i][2]);
                        }
                    }
                }
            }

            if (backGWorkerInput != null && backGWorkerInput.DataInfoPairs != null && backGWorkerInput.DataInfoPairs.Count > 0)
            {
                // Data pairs follow the same delete, copy and single-retry steps, recording their
                // failures into failedIDsForData.
                for (int i = 0; i < backGWorkerInput.DataInfoPairs.Count; i++)
                {
                    DirectoryInfo targetDirectoryInfo = new DirectoryInfo(backGWorkerInput.DataInfoPairs[i][1]);
                    try
                    {
                        if (targetDirectoryInfo != null && targetDirectoryInfo.Exists)
                        {
                            targetDirectoryInfo.Delete();
                        }
                    }
                    catch { }

                    DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(backGWorkerInput.DataInfoPairs[i][0]);
                    try
                    {
                        if (sourceDirectoryInfo != null && sourceDirectoryInfo.Exists)
                        {
                            Utilities.Utilities.CopyDirectory(sourceDirectoryInfo.FullName, targetDirectoryInfo.FullName, true);
                        }
                    }
                    catch
                    {
                        targetDirectoryInfo = new DirectoryInfo(backGWorkerInput.DataInfoPairs[i][1]);
                        if (!targetDirectoryInfo.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(sourceDirectoryInfo.FullName, targetDirectoryInfo.FullName, true);
                            }
                            catch
                            {
                                failedIDsForData.Add(backGWorkerInput.DataInfoPairs[i][2]);
                            }
                        }
                        else
                        {
                            failedIDsForData.Add(backGWorkerInput.DataInfoPairs[i][2]);
                        }
                    }
                }
            }

            // The worker is removed from sdfaji34ijdsfs here on the worker thread, before the
            // completed handler runs.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }     

            // Failures are appended to the input's own lists, which the completed handler reads to
            // set the flags.
            if (failedIDs.Count > 0)
            {
                backGWorkerInput.FailedDocumentIDs.AddRange(failedIDs);
            }

            if (failedIDsForData.Count > 0)
            {
                backGWorkerInput.FailedDataIDs.AddRange(failedIDsForData);
            }

            // Returning the same input object gives the completed handler SelectedLibID,
            // DataInfoPairs and both failure lists.
            e.Result = backGWorkerInput;
        }
    }
}
