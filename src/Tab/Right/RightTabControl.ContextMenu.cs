/*
 * Builds and handles the right-click menu for the right tab control. When a right click is
 * released on the control's own ScrollViewer, it builds a new ContextMenu with these items: undo
 * and redo when the main window's command stack points at this control, a Paste item for PDF paths
 * on the system clipboard, a Paste item for a pending internal copy or cut, and then Import and
 * CreateNewItem. Separators go between these groups. Every item routes to ContextMenuItem_Click2,
 * which chooses its action by the item's Tag string. Pasting clears the copy/cut state shared with
 * CustomTabControl and LeftTabControl, so a stale selection is not offered again. A visibility
 * handler mirrors whether the menu is showing into mainWindow.sdfikioeorowe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SyleVia.Controls;
using System.Windows.Threading;
using SyleVia.Resources.Languages;
using System.IO;
using System.Windows.Shapes;
using Microsoft.Win32;
using SyleVia.BookData;
using SyleVia.Tab.Left;
using SyleVia.Interface.Tab;


namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Acts only when the deepest element hit by the release is a ScrollViewer, not an element
        /// inside it, and only when the sender is a RightTabControl. The menu is rebuilt on every
        /// such click, so its items match the undo/redo and clipboard state at that moment.
        /// </summary>
        void RightTabControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if ((e.OriginalSource is ScrollViewer) && ((sender as RightTabControl) != null))
            {
                Keyboard.Focus(this);

                // Records on LeftTabControl that the latest tab interaction came from this side,
                // using the string "Right".
                LeftTabControl.PrevTab = "Right";
                
                // A new menu is created on every click and assigned to this.ContextMenu at the
                // end, replacing the previous one. PlacementTarget together with PlacementMode.Top
                // puts it above this control, and MaxHeight caps it at 200 device-independent
                // units.
                ContextMenu Tabcm= new ContextMenu();
                Tabcm.PlacementTarget = this;
                Tabcm.Placement = PlacementMode.Top;
                Tabcm.MaxHeight = 200;
                // TryFindResource returns null when the key is missing, and the as-cast gives null
                // for a non-Style resource, so the menu then keeps its default look.
                Tabcm.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
                // Each built menu gets its own handler, so mainWindow.sdfikioeorowe follows
                // whichever menu last changed visibility.
                Tabcm.IsVisibleChanged +=new DependencyPropertyChangedEventHandler(Tabcm_IsVisibleChanged);
                

                // Records whether a group of items sits above; the next group adds a separator
                // first and resets the flag. Example: undo is added and nothing is pasteable, so
                // the flag is still true and one separator lands just before Import.
                bool IsNotFirstItem = false;
                // Undo and redo are only offered when the main window is a mainWindow with a
                // non-null MyFileCommandStack.
                if ((Application.Current.MainWindow  as mainWindow) != null && (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack != null))
                {
                    // Undo appears only when the stack can undo, its undo hint names
                    // RightTabControl, and UndoTabControlID equals this control's Tag string. A
                    // control whose Tag is null never shows it.
                    if (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack.CanUndo &&
                       (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.RightTabControl &&
                       this.Tag != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                    {
                        IsNotFirstItem = true;                                
                        MenuItem undoMenuItem = new MenuItem();

                        // The stack's hint text becomes the label; a null or empty hint falls back
                        // to the localized Strings.Undo.
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            undoMenuItem.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            undoMenuItem.Header = Strings.Undo;
                        }
                        undoMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                        // ContextMenuItem_Click2 compares this Tag with Equals, so the string must
                        // match exactly, including case.
                        undoMenuItem.Tag = "undo";
                        Tabcm.Items.Add(undoMenuItem);
                    }

                    // Mirrors the undo test, using CanRedo, TabControlRedoHint and
                    // RedoTabControlID against the same Tag string.
                    if (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack.CanRedo &&
                       (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.RightTabControl &&
                    this.Tag != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                    {
                        IsNotFirstItem = true;
                        MenuItem redoMenuItem = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            redoMenuItem.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            redoMenuItem.Header = Strings.Redo;
                        }
                        redoMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                        redoMenuItem.Tag = "redo";
                        Tabcm.Items.Add(redoMenuItem);
                    }
                }
                // File paths on the system clipboard take priority over internal copy or cut
                // state, because the block below resets that state whenever the list is non-empty.
                if (Clipboard.ContainsFileDropList())
                {
                    System.Collections.Specialized.StringCollection dropList = Clipboard.GetFileDropList();
                    if (dropList.Count > 0)
                    {
                        List<string> pdfFiles = new List<string>();
                        for (int i = 0; i < dropList.Count; i++)
                        {
                            // A path is kept only if its lowercased extension is .pdf, so
                            // "report.PDF" passes and "report.pdf.txt" fails. An exact duplicate
                            // is added once, but two paths that differ only in case are both kept.
                            if (dropList[i].ToLower().Contains(".pdf")
                                && pdfFiles.Contains(dropList[i]) == false
                                 && System.IO.Path.GetExtension(dropList[i]).ToLower() == ".pdf")
                            {                             
                                pdfFiles.Add(dropList[i]);
                            }
                        }

                        // The file Paste item (Tag "Paste2") appears only if at least one PDF path
                        // passed. A separator comes before it when undo or redo was added.
                        if (pdfFiles.Count > 0)
                        {
                            if (IsNotFirstItem)
                            {
                                IsNotFirstItem = false; 
                                Separator TopCatseparator = new Separator();
                                TopCatseparator.Opacity = 0.8;
                                Tabcm.Items.Add(TopCatseparator);
                            }

                            MenuItem pasteMenuItem = new MenuItem();
                            pasteMenuItem.Header = Strings.Paste;
                            pasteMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                            pasteMenuItem.Tag = "Paste2";
                            Tabcm.Items.Add(pasteMenuItem);
                        }

                        // Runs for any non-empty file list, even one with no PDFs. It clears the
                        // copy/cut flags, lists and Cut IDs here and on CustomTabControl and
                        // LeftTabControl, so the internal Paste item below cannot be offered at
                        // the same time.
                        IsThereACopy = false;
                        IsThereACut = false;

                        ToBeCutList.Clear();
                        ToBeCopiedList.Clear();
                        CutLibID =null;
                        CutTopCatID = null;
                        CutSubCatID = null;


                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.ToBeCopiedList.Clear();


                        LeftTabControl.IsThereACopy = false;
                        LeftTabControl.IsThereACut = false;
                        LeftTabControl.ToBeCutList.Clear();
                        LeftTabControl.ToBeCopiedList.Clear();

                    }
                }

                // Becomes true only for a pending cut that the checks below allow here. It is one
                // of the two ways the internal Paste item gets added.
                bool NotInRightTab = false;
                // Evaluated only while IsThereACut is set and both allLibs and
                // allLibs.dsfoo32ro32o90s3 are non-null.
                if (IsThereACut && allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                {
                    // kjfgh34fgdhhgf is called before sdf34e23fds is read, and
                    // fghfgh443rfgrnuy56tgh before dfgdf43dfg433 is read. The same order is
                    // repeated in each search in ContextMenuItem_Click2.
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int topIndex = 0; topIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count
                        ; topIndex++)
                    {
                        // Finds the first entry whose adfs234dfsdfd equals y4543dsfs3432dfd.
                        // Inside it, it then finds the first sub entry whose fdgs4dfgdfg equals
                        // that entry's adf4ygfgh54fg.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                            for (int subIndex = 0; subIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adf4ygfgh54fg)
                                {
                                    // The cut counts as pasteable only when CutSubCatID is set,
                                    // ToBeCutList is non-empty, and the matched fdgs4dfgdfg
                                    // differs from CutSubCatID. If they are equal the flag stays
                                    // false and no Paste item appears for the cut.
                                    if (CutSubCatID != null && ToBeCutList.Count > 0 && allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg != CutSubCatID)
                                    {
                                        NotInRightTab = true;
                                    }                                 
                                    break;
                                }
                            }
                            // Stops after the first matching top entry, whether or not a sub entry
                            // matched.
                            break;
                        }
                    }


                    // An empty sdf34e23fds or an empty dsfsdfs33qdcgdfds.dfgdf43dfg433 also makes
                    // the cut pasteable, whatever the ID comparison above found.
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count ==0 ||
                         allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count==0)
                    {
                        NotInRightTab = true;
                    }

                }

                // The internal Paste item (Tag "Paste") needs a copy with a non-empty
                // ToBeCopiedList, or a cut flagged above.
                if ((IsThereACopy == true && ToBeCopiedList.Count > 0) || NotInRightTab)
                {
                    if (IsNotFirstItem)
                    {
                        IsNotFirstItem = false; 
                        Separator TopCatseparator = new Separator();
                        TopCatseparator.Opacity = 0.8;
                        Tabcm.Items.Add(TopCatseparator);
                    }

                    MenuItem pasteMenuItem = new MenuItem();
                    pasteMenuItem.Header = Strings.Paste;
                    pasteMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                    pasteMenuItem.Tag = "Paste";
                    Tabcm.Items.Add(pasteMenuItem);
                }

                // The flag can still be set here only if undo or redo was added and no paste item
                // followed. A paste item resets it, so Import then follows the paste with no
                // separator.
                if (IsNotFirstItem)
                {
                    IsNotFirstItem = false;
                    Separator TopCatseparator = new Separator();
                    TopCatseparator.Opacity = 0.8;
                    Tabcm.Items.Add(TopCatseparator);
                }

                // Import and CreateNewItem are always added, so the menu always has at least these
                // two items.
                MenuItem importMenuItem = new MenuItem();
                importMenuItem.Header = Strings.Import;
                importMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                importMenuItem.Tag = "import";
                Tabcm.Items.Add(importMenuItem);

                MenuItem CreateNewItemMenuItem = new MenuItem();
                CreateNewItemMenuItem.Header = Strings.CreateNewItem;
                CreateNewItemMenuItem.Click += new RoutedEventHandler(ContextMenuItem_Click2);
                CreateNewItemMenuItem.Tag = "CreateNewItem";
                Tabcm.Items.Add(CreateNewItemMenuItem);


                // Replaces any earlier menu on this control before it is shown.
                this.ContextMenu = Tabcm;

                if (ContextMenu != null)
                {
                    ContextMenu.Focus();
                }
            }
        }

        /// <summary>
        /// Sets the static flag to true while the menu is visible and to false once it hides.
        /// Senders that are not a ContextMenu leave the flag untouched.
        /// </summary>
        void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ContextMenu)
            {
                ContextMenu cm = sender as ContextMenu;
                if (cm != null)
                {
                    if (cm.IsVisible == true)
                    {
                        mainWindow.sdfikioeorowe = true;
                    }
                    else
                    {
                        mainWindow.sdfikioeorowe = false;
                    }
                }
            }
        }

        /// <summary>
        /// Senders that are not a MenuItem are ignored. Otherwise the action is chosen by comparing
        /// the item's Tag with the strings set when the menu was built.
        /// </summary>
        void ContextMenuItem_Click2(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi == null)
            {
                return;
            }

            // After AddNewItem, finds the current sub entry with the same search as the menu
            // builder and calls dfgshgddfgd on it. Every path returns, whether or not a match is
            // found.
            if (mi.Tag.Equals("CreateNewItem"))
            {
                AddNewItem();
                 allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int topIndex = 0; topIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count
                    ; topIndex++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                        for (int subIndex = 0; subIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adf4ygfgh54fg)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfgshgddfgd();
                                return;
                            }
                        }
                        return;
                    }
                }
                return;              
            }
            else if (mi.Tag.Equals("undo"))
            {
                // CanUndo is checked again at click time, because the stack may have changed while
                // the menu was open.
                if ((Application.Current.MainWindow as mainWindow) != null && (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack != null)
                    && (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack.CanUndo))
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                    return;
                }
            }
            else if (mi.Tag.Equals("redo"))
            {
                // As with undo, CanRedo is checked again before Redo is called.
                if ((((Application.Current.MainWindow as mainWindow)).MyFileCommandStack != null)
                    && (((Application.Current.MainWindow as mainWindow)).MyFileCommandStack.CanRedo))
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                    return;
                }
            }
            else if (mi.Tag.Equals("import"))
            {
                // Copies, in order, every string of droelsooewo.InfoString on the static
                // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s. If droelsooewo or
                // its InfoString is null, the list stays empty.
                List<string> StartupPath = new List<string>();

                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int pathIndex = 0; pathIndex < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; pathIndex++)
                    {
                        StartupPath.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[pathIndex]);
                    }
                }


                // The list goes to MyFolderBrowser.ShowImportFile with PathType.MultiplePDFFiles.
                List<string> selectedFiles = MyFolderBrowser.ShowImportFile(StartupPath, PathType.MultiplePDFFiles);

                // A null or empty result imports nothing. Otherwise ImportPDFFile receives this
                // control's Tag string as the ID, or null when Tag is unset, the same rule Paste2
                // uses.
                if (selectedFiles != null && selectedFiles.Count > 0)
                {
                    if (this.Tag == null)
                    {
                        this.ImportPDFFile(selectedFiles, true, Controls.TabControlType.RightTabControl, null);
                    }
                    else
                    {
                        this.ImportPDFFile(selectedFiles, true, Controls.TabControlType.RightTabControl, this.Tag.ToString());
                    }
                }
                return;
            }
            else if (mi.Tag.Equals("Paste"))
            {
                // Clears RightTabItem.MultiSelectedRightItem and sets
                // IsPasteAtTheEndORightTabControl to true before either paste routine runs.
                RightTabItem.MultiSelectedRightItem.Clear();
                IsPasteAtTheEndORightTabControl = true;
                // When both flags are set, the copy wins and the cut branch is skipped.
                if (IsThereACopy)
                {
                    CopyAndPasteSomeRightTabItems();

                    // After the copy, runs the usual search for the current sub entry and calls
                    // dfgshgddfgd on it. The matching ID is read once into currentSubCatID.
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int topIndex = 0; topIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count
                        ; topIndex++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                            string currentSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adf4ygfgh54fg;
                            for (int subIndex = 0; subIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg == currentSubCatID)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfgshgddfgd();
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    
                }
                else if(IsThereACut)
                {                   
                    // After the cut, dfgshgddfgd is called first on the current sub entry. It is
                    // then called on the entry named by CutLibID, CutTopCatID and CutSubCatID in
                    // allLibs.sdfer3wer.
                    CutAndPasteSomeRightTabItems();
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int topIndex = 0; topIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count
                        ; topIndex++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                            for (int subIndex = 0; subIndex < allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].adf4ygfgh54fg)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfgshgddfgd();
                                    break;
                                }
                            }
                            break;
                        }
                    }


                    for (int libIndex = 0; libIndex < allLibs.sdfer3wer.Count; libIndex++)
                    {
                        if (allLibs.sdfer3wer[libIndex].dsfsfsdf == CutLibID)
                        {
                            allLibs.sdfer3wer[libIndex].kjfgh34fgdhhgf();
                            for (int topIndex = 0; topIndex < allLibs.sdfer3wer[libIndex].sdf34e23fds.Count
                        ; topIndex++)
                            {
                                if (allLibs.sdfer3wer[libIndex].sdf34e23fds[topIndex].adfs234dfsdfd == CutTopCatID)
                                {
                                    allLibs.sdfer3wer[libIndex].sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                                    // Unlike the other searches, this inner loop has no break, so
                                    // every sub entry whose fdgs4dfgdfg equals CutSubCatID gets
                                    // dfgshgddfgd.
                                    for (int subIndex = 0; subIndex < allLibs.sdfer3wer[libIndex].sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                                    {
                                        if (allLibs.sdfer3wer[libIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg == CutSubCatID)
                                        {
                                            allLibs.sdfer3wer[libIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfgshgddfgd();
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }

                // Runs only after the paste and refresh calls above. It resets copy/cut state
                // here, on CustomTabControl and on LeftTabControl, so the next menu does not offer
                // the same copy or cut again.
                IsThereACopy = false;
                IsThereACut = false;
                ToBeCutList.Clear();
                ToBeCopiedList.Clear();
                CutLibID = null;
                CutTopCatID = null;
                CutSubCatID = null;

                CustomTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                CustomTabControl.ToBeCutList.Clear();
                CustomTabControl.ToBeCopiedList.Clear();

                LeftTabControl.IsThereACopy = false;
                LeftTabControl.IsThereACut = false;
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.ToBeCopiedList.Clear();
            }


            else if (mi.Tag.Equals("Paste2"))
            {
                // Checks the clipboard again at click time with the same PDF filter used to build
                // the menu. The clipboard may have changed since the menu opened.
                RightTabItem.MultiSelectedRightItem.Clear();
                IsPasteAtTheEndORightTabControl = true;
                if (Clipboard.ContainsFileDropList())
                {
                    System.Collections.Specialized.StringCollection dropList = Clipboard.GetFileDropList();
                    if (dropList.Count > 0)
                    {
                        List<string> pdfFiles = new List<string>();
                        for (int i = 0; i < dropList.Count; i++)
                        {
                            if (dropList[i].ToLower().Contains(".pdf")
                                && pdfFiles.Contains(dropList[i]) == false
                                && System.IO.Path.GetExtension(dropList[i]).ToLower() == ".pdf")
                            {                            
                                pdfFiles.Add(dropList[i]);
                            }
                        }

                        if (pdfFiles.Count > 0)
                        {
                            if (this.Tag != null)
                            {
                                ImportPDFFile(pdfFiles, true, Controls.TabControlType.RightTabControl, this.Tag.ToString());
                            }
                            else
                            {
                                ImportPDFFile(pdfFiles, true, Controls.TabControlType.RightTabControl, null);
                            }
                        }
                    }

                    // Clears the whole clipboard whenever it held a file list, even one with no
                    // PDFs. The same files then no longer produce a Paste item.
                    Clipboard.Clear();
                }
                return;
            }
        }
    }
}
