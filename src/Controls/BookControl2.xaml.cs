using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using SyleVia.Zoom;
using System.Windows.Input;
using System.Collections.Generic;
using System.IO;
using System.Windows.Documents;
using System.Linq;
using System.Collections.Specialized;
using System.Windows.Ink;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Single click handler for the context-menu items, with the MenuItem's Tag string
        /// selecting the command. The first block serves the state where ew4r324dsfsd is null and
        /// knows only "import" and "paste". The rest is a chain of else-if tests on the Tag, so at
        /// most one command runs per click, and each command returns as soon as it has run.
        /// </summary>
        private void it10_Click(object sender, RoutedEventArgs e)
        {
            // With no ew4r324dsfsd, only import and paste are served here, and the method returns
            // at the end of this block whatever the tag was.
            if (ew4r324dsfsd == null)
            {
                // A sender that is not a MenuItem makes the cast null, and the click is ignored
                // without touching the ContextMenu.
                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                    return;
                // The ContextMenu is detached before any command runs, including the ones below
                // that open file dialogs.
                this.ContextMenu = null;
                if (menuItem.Tag.Equals("import"))
                {
                    // The import only proceeds when the main window is a mainWindow and its
                    // allControls.dsfssdf34r23423 control exists; otherwise the click ends with no
                    // dialog shown.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && ew4r324dsfsd == null)
                    {
                        // The file-dialog filters are copied one by one from the static InfoString
                        // array. When droelsooewo or its InfoString is null, ShowImportFile is
                        // given an empty list.
                        List<string> filters = new List<string>();
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                        {
                            for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                            {
                                filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                            }
                        }
                        // PathType.MultiplePDFFiles is passed here, while the single-file import
                        // routes further down pass SinglePDFFile. A null or empty result imports
                        // nothing.
                        var selectedFiles = MyFolderBrowser.ShowImportFile(filters, PathType.MultiplePDFFiles);
                        // In this state the last argument to ImportPDFFile is always null. The
                        // paste branch below passes this.Tag as a string when it is set.
                        if (selectedFiles != null && selectedFiles.Count > 0)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(selectedFiles, true, TabControlType.BookControl, null);
                        }
                    }
                }
                else
                {
                    // When the clipboard has no file drop list, nothing in this block runs, and
                    // that includes the reset of the tab controls' cut and copy state.
                    if (menuItem.Tag.Equals("paste") && Clipboard.ContainsFileDropList())
                    {
                        var files = Clipboard.GetFileDropList();
                        if (files.Count > 0)
                        {
                            // paths collects each distinct PDF entry once, in clipboard order.
                            List<string> paths = new List<string>();
                            for (int i = 0; i < files.Count; i++)
                            {
                                // The substring test on the lowered name rejects most non-PDF
                                // names before Path.GetExtension is called. The extension test
                                // then drops names such as "a.pdf.txt" that only contain ".pdf"
                                // somewhere inside. The duplicate test compares case-sensitively,
                                // so "A.PDF" and "a.pdf" are both kept.
                                if (files[i].ToLower().Contains(".pdf") && !paths.Contains(files[i]))
                                {
                                    if (Path.GetExtension(files[i]).ToLower() == ".pdf")
                                        paths.Add(files[i]);
                                }
                            }
                            // The clipboard is cleared only when at least one PDF was found, so a
                            // paste of non-PDF files leaves the clipboard as it was.
                            if (paths.Count > 0)
                            {
                                Clipboard.Clear();
                                // allLibs must exist as well as dsfssdf34r23423 before anything is
                                // imported. this.Tag, when set, goes in as the target string,
                                // otherwise null.
                                if ((Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                                {
                                    if (this.Tag != null)
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(paths, true, TabControlType.BookControl, this.Tag.ToString());
                                    else
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(paths, true, TabControlType.BookControl, null);
                                }
                            }
                        }
                        // After a file paste, the static cut and copy flags and lists of the
                        // right, custom and left tab controls are all reset, so no earlier cut or
                        // copy stays pending in them. Only the right tab control also has
                        // CutLibID, CutTopCatID and CutSubCatID set to null here.
                        Tab.Right.RightTabControl.IsThereACopy = false;
                        Tab.Right.RightTabControl.IsThereACut = false;
                        Tab.Right.RightTabControl.ToBeCutList.Clear();
                        Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                        Tab.Right.RightTabControl.CutLibID = null;
                        Tab.Right.RightTabControl.CutTopCatID = null;
                        Tab.Right.RightTabControl.CutSubCatID = null;
                        Interface.Tab.CustomTabControl.IsThereACopy = false;
                        Interface.Tab.CustomTabControl.IsThereACut = false;
                        Interface.Tab.CustomTabControl.ToBeCutList.Clear();
                        Interface.Tab.CustomTabControl.ToBeCopiedList.Clear();
                        Tab.Left.LeftTabControl.IsThereACopy = false;
                        Tab.Left.LeftTabControl.IsThereACut = false;
                        Tab.Left.LeftTabControl.ToBeCutList.Clear();
                        Tab.Left.LeftTabControl.ToBeCopiedList.Clear();
                    }
                }
                // Reached for import, paste and any other tag while ew4r324dsfsd is null; nothing
                // further down runs in that state.
                this.ContextMenu = null;
                return;
            }
            // From here on ew4r324dsfsd is set, and the Tag picks one command from the chain
            // below. The sender is cast again, and the ContextMenu is detached again, because the
            // block above has returned.
            MenuItem item = sender as MenuItem;
            if (item == null)
                return;
            this.ContextMenu = null;
            // Undo and redo reuse the command handlers with a null sender and null arguments, so
            // those handlers are expected to cope with nulls. e.Handled keeps the click from
            // routing further once the command has run.
            if (item.Tag.Equals("undo"))
            {
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && ew4r324dsfsd != null)
                {
                    UndoCommand_Executed(null, null);
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                // Redo uses the same guards as undo. When any guard fails, the chain ends without
                // running a command and without marking the click handled.
                if (item.Tag.Equals("redo"))
                {
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && ew4r324dsfsd != null)
                    {
                        RedoCommand_Executed(null, null);
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    // Encrypt and decrypt also need gfhgf5645654fghgf to be set on ew4r324dsfsd.
                    // Both windows are given the main window and this control.
                    if (item.Tag.Equals("encrypt"))
                    {
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            EncryptWindow.Show(Application.Current.MainWindow, this);
                            return;
                        }
                    }
                    else
                    {
                        if (item.Tag.Equals("decrypt"))
                        {
                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                            {
                                DecryptWindow.Show(Application.Current.MainWindow, this);
                                return;
                            }
                        }
                        else
                        {
                            // Print is passed to the main window and needs none of the checks on
                            // ew4r324dsfsd.
                            if (item.Tag.Equals("print"))
                            {
                                if (Application.Current.MainWindow is mainWindow)
                                {
                                    (Application.Current.MainWindow as mainWindow).Print();
                                    return;
                                }
                            }
                            else
                            {
                                // logout calls lsgoowreo, which acts on the ew4r324dsfsd of
                                // allControls.dsfwsdrfr3432 rather than on this control's own
                                // ew4r324dsfsd.
                                if (item.Tag.Equals("logout"))
                                {
                                    lsgoowreo();
                                    return;
                                }
                                else
                                {
                                    // fileundo and fileredo act on the main window's
                                    // MyFileCommandStack, and only when its CanUndo or CanRedo is
                                    // true; otherwise the click does nothing.
                                    if (item.Tag.Equals("fileundo"))
                                    {
                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                                        {
                                            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        if (item.Tag.Equals("fileredo"))
                                        {
                                            if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                                            {
                                                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // copy builds one path from the static base
                                            // mcmnjernj3948dfjisjdkjj3s3d and four members of
                                            // ew4r324dsfsd, joined in this order:
                                            // kyuhj5efdrkj43234df23, jkhjhk54x45342543fdg3nyhj,
                                            // jkhjg43543s435u6fhrf, gfhgf5645654fghgf. That path
                                            // is put on the clipboard as a one-entry file drop
                                            // list. For example, a base of "C:\Data" with parts
                                            // "a", "b", "c" and "d.pdf" gives
                                            // "C:\Data\a\b\c\d.pdf". If any part is null, nothing
                                            // is copied and the clipboard keeps its old content.
                                            if (item.Tag.Equals("copy"))
                                            {
                                                StringCollection files = new StringCollection();
                                                string filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                if (ew4r324dsfsd != null && ew4r324dsfsd.kyuhj5efdrkj43234df23 != null)
                                                {
                                                    filePath = Path.Combine(filePath, ew4r324dsfsd.kyuhj5efdrkj43234df23);
                                                    if (ew4r324dsfsd.jkhjhk54x45342543fdg3nyhj != null)
                                                    {
                                                        filePath = Path.Combine(filePath, ew4r324dsfsd.jkhjhk54x45342543fdg3nyhj);
                                                        if (ew4r324dsfsd.jkhjg43543s435u6fhrf != null)
                                                        {
                                                            filePath = Path.Combine(filePath, ew4r324dsfsd.jkhjg43543s435u6fhrf);
                                                            if (ew4r324dsfsd.gfhgf5645654fghgf != null)
                                                            {
                                                                filePath = Path.Combine(filePath, ew4r324dsfsd.gfhgf5645654fghgf);
                                                                files.Add(filePath);
                                                                Clipboard.SetFileDropList(files);
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // first and last call upsdkoeorweosdjmsieg with a
                                                // target of 1 or of dfg435dfg345dfg43, then scroll
                                                // myZoom to the top.
                                                if (item.Tag.Equals("first"))
                                                {
                                                    if (ew4r324dsfsd != null)
                                                    {
                                                        // When dfg435fgddfg45754dfg343 is set and
                                                        // dfg43dfg4534dfg is neither 1 nor
                                                        // dfg435dfg345dfg43, sdfsdf3432dfsdfds and
                                                        // NoteCanvas are hidden before the move. If
                                                        // dfg43dfg4534dfg already equals 1 or
                                                        // dfg435dfg345dfg43, both stay visible.
                                                        if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                                                        {
                                                            sdfsdf3432dfsdfds.Visibility = Visibility.Hidden;
                                                            NoteCanvas.Visibility = Visibility.Hidden;
                                                        }
                                                        // With dfg435fgddfg45754dfg343 set,
                                                        // svserwemnooqwomnsfew runs before the move and
                                                        // ldfdsaovueronote after the scroll, so these two
                                                        // calls bracket upsdkoeorweosdjmsieg.
                                                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                                        {
                                                            svserwemnooqwomnsfew();
                                                        }
                                                        // first and last pass the same false and true flags;
                                                        // they differ only in the target value.
                                                        upsdkoeorweosdjmsieg(1, false, true);
                                                        myZoom.ScrollToTop();
                                                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                                        {
                                                            ldfdsaovueronote();
                                                        }
                                                    }
                                                    // e.Handled is set whether or not the move ran.
                                                    e.Handled = true;
                                                    return;
                                                }
                                                else
                                                {
                                                    // last follows the same sequence as first, with
                                                    // dfg435dfg345dfg43 as the target and the same
                                                    // three-part test for hiding the canvases.
                                                    if (item.Tag.Equals("last"))
                                                    {
                                                        if (ew4r324dsfsd != null)
                                                        {
                                                            if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                                                            {
                                                                sdfsdf3432dfsdfds.Visibility = Visibility.Hidden;
                                                                NoteCanvas.Visibility = Visibility.Hidden;
                                                            }
                                                            if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                                            {
                                                                svserwemnooqwomnsfew();
                                                            }
                                                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg435dfg345dfg43, false, true);
                                                            myZoom.ScrollToTop();
                                                            if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                                            {
                                                                ldfdsaovueronote();
                                                            }
                                                        }
                                                        e.Handled = true;
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        // Import needs the main window's dsfssdf34r23423,
                                                        // and the state of ew4r324dsfsd decides whether a
                                                        // file dialog is shown at all.
                                                        if (item.Tag.Equals("import"))
                                                        {
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                                                            {
                                                                if (ew4r324dsfsd == null)
                                                                {
                                                                    List<string> filters = new List<string>();
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                                                                    {
                                                                        for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                                                                        {
                                                                            filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                                                                        }
                                                                    }
                                                                    var selectedFiles = MyFolderBrowser.ShowImportFile(filters, PathType.MultiplePDFFiles);
                                                                    if (selectedFiles != null && selectedFiles.Count > 0 && this.Tag != null)
                                                                    {
                                                                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(selectedFiles, true, TabControlType.BookControl, Tag.ToString());
                                                                        return;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // When gfhgf5645654fghgf is null, one PDF is picked
                                                                    // and handed to the RightTabItem selected in
                                                                    // dsfssdf34r23423, not to dsfssdf34r23423 itself.
                                                                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf == null)
                                                                    {
                                                                        List<string> filters = new List<string>();
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                                                                        {
                                                                            for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                                                                            {
                                                                                filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                                                                            }
                                                                        }
                                                                        // The dialog opens before SelectedItem is tested. If
                                                                        // no RightTabItem is selected, the chosen file is
                                                                        // not imported.
                                                                        var selectedFiles = MyFolderBrowser.ShowImportFile(filters, PathType.SinglePDFFile);
                                                                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem != null)
                                                                        {
                                                                            Tab.Right.RightTabItem tabItem = (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem as Tab.Right.RightTabItem;
                                                                            if (tabItem != null && selectedFiles != null && selectedFiles.Count > 0)
                                                                            {
                                                                                // A null Tag on the control is passed on as no
                                                                                // target id. Unlike the multi-file path above, this
                                                                                // one has no Tag check.
                                                                                tabItem.ImportPDFFile(selectedFiles, TabControlType.BookControl, this.Tag != null ? this.Tag.ToString() : null);
                                                                                return;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // When gfhgf5645654fghgf is set, import is offered
                                                                        // only while dgf43543fdgfdf is true; otherwise the
                                                                        // click does nothing. The steps match the branch
                                                                        // above, with a single-file dialog and the selected
                                                                        // RightTabItem as target.
                                                                        if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dgf43543fdgfdf)
                                                                        {
                                                                            List<string> filters = new List<string>();
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                                                                            {
                                                                                for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                                                                                {
                                                                                    filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                                                                                }
                                                                            }
                                                                            var selectedFiles = MyFolderBrowser.ShowImportFile(filters, PathType.SinglePDFFile);
                                                                            if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem != null)
                                                                            {
                                                                                Tab.Right.RightTabItem tabItem = (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem as Tab.Right.RightTabItem;
                                                                                if (tabItem != null && selectedFiles != null && selectedFiles.Count > 0)
                                                                                {
                                                                                    tabItem.ImportPDFFile(selectedFiles, TabControlType.BookControl, this.Tag != null ? this.Tag.ToString() : null);
                                                                                    return;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // This paste picks between two targets. If
                                                            // allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd
                                                            // exists and either its sdfgfds54fggdfgdfg454fgf or
                                                            // that object's gfhgf5645654fghgf is null, only the
                                                            // first PDF goes to the selected RightTabItem.
                                                            // Otherwise every PDF goes to dsfssdf34r23423, which
                                                            // also needs this.Tag.
                                                            if (item.Tag.Equals("paste") && Clipboard.ContainsFileDropList())
                                                            {
                                                                var files = Clipboard.GetFileDropList();
                                                                if (files.Count > 0)
                                                                {
                                                                    List<string> paths = new List<string>();
                                                                    for (int i = 0; i < files.Count; i++)
                                                                    {
                                                                        // The filter is the same as in the earlier paste: a
                                                                        // substring test on the lowered name, then an exact
                                                                        // extension match, with case-sensitive duplicates
                                                                        // skipped.
                                                                        if (files[i].ToLower().Contains(".pdf") && !paths.Contains(files[i]))
                                                                        {
                                                                            if (Path.GetExtension(files[i]).ToLower() == ".pdf")
                                                                                paths.Add(files[i]);
                                                                        }
                                                                    }
                                                                    if (paths.Count > 0)
                                                                    {
                                                                        Clipboard.Clear();
                                                                        // handled records that the single-file route was
                                                                        // taken, so the bulk import below is skipped. It is
                                                                        // set even when no RightTabItem is selected, in
                                                                        // which case nothing is imported.
                                                                        bool handled = false;
                                                                        if ((Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3 != null && (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                                                        {
                                                                            if ((Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf == null || (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.gfhgf5645654fghgf == null)
                                                                            {

                                                                                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem is Tab.Right.RightTabItem)
                                                                                {
                                                                                    List<string> singleFile = new List<string>();
                                                                                    // Only paths[0] is imported on this route. For a
                                                                                    // paste of three PDFs, the other two are not
                                                                                    // imported.
                                                                                    singleFile.Add(paths[0]);
                                                                                    ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedItem as Tab.Right.RightTabItem).ImportPDFFile(singleFile, TabControlType.BookControl, this.Tag != null ? this.Tag.ToString() : null);
                                                                                }
                                                                                handled = true;
                                                                            }
                                                                        }
                                                                        // The bulk import needs this.Tag. With handled false
                                                                        // and a null Tag, the pasted files are not imported,
                                                                        // but the clipboard is still cleared.
                                                                        if (!handled && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && this.Tag != null)
                                                                            (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(paths, true, TabControlType.BookControl, this.Tag.ToString());
                                                                    }
                                                                    // The clipboard is cleared whenever the drop list
                                                                    // had entries, even if none of them was a PDF.
                                                                    Clipboard.Clear();
                                                                }
                                                                // The cut and copy reset runs for every paste that
                                                                // found a file drop list, whether or not anything
                                                                // was imported, and the method then returns.
                                                                Tab.Right.RightTabControl.IsThereACopy = false;
                                                                Tab.Right.RightTabControl.IsThereACut = false;
                                                                Tab.Right.RightTabControl.ToBeCutList.Clear();
                                                                Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                                                                Tab.Right.RightTabControl.CutLibID = null;
                                                                Tab.Right.RightTabControl.CutTopCatID = null;
                                                                Tab.Right.RightTabControl.CutSubCatID = null;
                                                                Interface.Tab.CustomTabControl.IsThereACopy = false;
                                                                Interface.Tab.CustomTabControl.IsThereACut = false;
                                                                Interface.Tab.CustomTabControl.ToBeCutList.Clear();
                                                                Interface.Tab.CustomTabControl.ToBeCopiedList.Clear();
                                                                Tab.Left.LeftTabControl.IsThereACopy = false;
                                                                Tab.Left.LeftTabControl.IsThereACut = false;
                                                                Tab.Left.LeftTabControl.ToBeCutList.Clear();
                                                                Tab.Left.LeftTabControl.ToBeCopiedList.Clear();
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // saveas and extract build the same InfoString
                                                                // filter list and pass it to ShowSaveFile or
                                                                // ShowSplitFile; nothing else happens here after
                                                                // those calls.
                                                                if (item.Tag.Equals("saveas"))
                                                                {
                                                                    List<string> filters = new List<string>();
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                                                                    {
                                                                        for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                                                                        {
                                                                            filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                                                                        }
                                                                    }
                                                                    MyFolderBrowser.ShowSaveFile(filters);
                                                                    return;
                                                                }
                                                                else
                                                                {
                                                                    // extract is the last tag tested. A tag that matches
                                                                    // none of them reaches the final return with no
                                                                    // effect beyond the detached ContextMenu.
                                                                    if (item.Tag.Equals("extract"))
                                                                    {
                                                                        List<string> filters = new List<string>();
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                                                                        {
                                                                            for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                                                                            {
                                                                                filters.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                                                                            }
                                                                        }
                                                                        MyFolderBrowser.ShowSplitFile(filters);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when a tag matched but its guards failed, or when no tag matched.
            return;
        }

        /// <summary>
        /// Resets the ew4r324dsfsd held by allControls.dsfwsdrfr3432, not this instance's own
        /// field. Flags are cleared first, the object is queued once in the static list
        /// sdfsjhj3489sdiokj3s3d, and dsfwsdrfr3432.rewrwe runs. Then the timer starts, the images
        /// are blanked, this control's rewrwe, sdferwerews and erwerwerewrwe run, and bookData's
        /// asfdsajiu32488dsfjij3i4j238udsfu32423df runs last.
        /// </summary>
        public void lsgoowreo()
        {
            // The main window type, dsfwsdrfr3432 and its ew4r324dsfsd must all be present before
            // anything is reset.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                var bookData = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                // Both sdfuh8u38294832jdsfijf8932949jdfijij328udf2 and fdg43gjhgf5 must be true. A
                // second call after a reset does nothing, because the first flag is set to false
                // just below.
                if (bookData != null && bookData.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true && bookData.fdg43gjhgf5)
                {
                    // Three flags are cleared, dfg345dfgdf is set to an empty string and fdgdf4534
                    // is set to true, all before the object is queued.
                    bookData.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
                    bookData.ghfgh45643gfdg = false;
                    bookData.dfg345dfgdf = "";
                    bookData.dfg435fgddfg45754dfg343 = false;
                    bookData.fdgdf4534 = true;

                    // The Contains test keeps bookData in the shared list at most once.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Contains(bookData))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Add(bookData);
                    }
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.rewrwe();
                    // UpdateImageTimer is created on first use and then reused. Because the Tick
                    // handler is attached only when the timer is created, repeated calls do not
                    // stack handlers. Once started, it ticks every 0.8 seconds.
                    if (UpdateImageTimer == null)
                    {
                        UpdateImageTimer = new System.Windows.Threading.DispatcherTimer();
                        UpdateImageTimer.Interval = TimeSpan.FromSeconds(0.8);
                        UpdateImageTimer.Tick += UpdateBookImageTimer_Tick;
                    }

                    // Any exception from enabling or starting the timer is caught and ignored, so
                    // the reset goes on either way.
                    try
                    {
                        if (UpdateImageTimer != null)
                        {
                            UpdateImageTimer.IsEnabled = true;
                            UpdateImageTimer.Start();
                        }
                    }
                    catch
                    {
                    }

                    // Each element in dsfwsdrfr3432.igosooerweoowg loses its Tag and Source and is
                    // laid out again at once, so the old images are gone before the refresh calls
                    // below.
                    for (int i = 0; i < (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count; i++)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Tag = null;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Source = null;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].InvalidateArrange();
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].UpdateLayout();
                    }

                    // This control's own element at slsooejgoemg is hidden and given z-index 1.
                    // The Count test only covers an empty list; slsooejgoemg must still be a valid
                    // index.
                    if (igosooerweoowg.Count > 0)
                    {
                        igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;
                        Panel.SetZIndex(igosooerweoowg[slsooejgoemg], 1);
                    }
                    // The password field is emptied and its check box unticked as part of the same
                    // reset.
                    passwordBox.Password = null;
                    PasswordCheckBox.IsChecked = false;

                    // The refresh helpers run only after all the state above has been reset.
                    rewrwe();
                    sdferwerews();
                    erwerwerewrwe();
                    bookData.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
            }
        }

        /// <summary>
        /// Runs before child elements get the left click. More than 400 entries in igosooerweoowg
        /// swallow the click, and an empty list lets it pass untouched. Otherwise the overlay
        /// canvases are sized to the current element, sdferwerews may run, and keyboard focus is
        /// sent either to an editable combo text box or to the BookControl.
        /// </summary>
        private void BookControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // At 401 or more elements every left click is marked handled and nothing below runs;
            // at exactly 400 the click goes on.
            if (igosooerweoowg.Count > 400)
            {
                e.Handled = true;
                return;
            }
            // With no elements there is nothing to size or focus, so the click passes on
            // unhandled.
            if (igosooerweoowg.Count == 0)
            {
                return;
            }
            // The size comes from the element at slsooejgoemg, and only its lower bound is tested
            // here. The same width and height are given to three overlay canvases.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && slsooejgoemg >= 0 && igosooerweoowg != null && igosooerweoowg.Count > 0)
            {
                double width = igosooerweoowg[slsooejgoemg].ActualWidth;
                double height = igosooerweoowg[slsooejgoemg].ActualHeight;
                // ActualWidth and ActualHeight are 0 until the element has been laid out, so an
                // element not yet measured leaves the canvases at their old size.
                if (width > 0 && height > 0 && !double.IsNaN(width) && !double.IsNaN(height))
                {
                    TextSelectCanvas.Width = width;
                    TextSelectCanvas.Height = height;
                    // TextSelectCanvas is only made visible while the Selector tool is active. It
                    // is never hidden here.
                    if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector && TextSelectCanvas.Visibility != Visibility.Visible)
                        TextSelectCanvas.Visibility = Visibility.Visible;

                    NoteCanvas.Width = width;
                    NoteCanvas.Height = height;
                    SearchHighlightCanvas.Width = width;
                    SearchHighlightCanvas.Height = height;
                }
            }

            // Clicks that start on a TextBox stop here, after the canvases were sized but before
            // any focus change.
            if (e.OriginalSource is TextBox)
                return;

            // sdferwerews runs only for this exact combination: gfhgf5645654fghgf set,
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 false, fdg43gjhgf5 true, dgf43543fdgfdf
            // false and dfg435fdgdf43 false.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false && ew4r324dsfsd.fdg43gjhgf5 == true && ew4r324dsfsd.dgf43543fdgfdf == false && ew4r324dsfsd.dfg435fdgdf43 == false)
            {
                sdferwerews();
            }

            FrameworkElement feSource = e.OriginalSource as FrameworkElement;

            // PART_EditableTextBox is the part name WPF gives the text box of an editable
            // ComboBox. A click inside it moves keyboard focus to that TextBox and sets
            // mainWindow.KeyFocus to FocusTarget.None, and the method returns.
            if (feSource != null && FindParentControl(feSource, "PART_EditableTextBox"))
            {
                TextBox tb = FindParentControl<TextBox>(feSource);
                if (tb != null)
                {
                    tb.Focus();
                    Keyboard.Focus(tb);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                }
                return;
            }

            // Any other click ends resize-box input on myComboBox and makes the BookControl the
            // key focus target. Both routes set IsFirstTimeKeyDown to false.
            myComboBox.IsResizeComboTextBoxInputing = false;
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;
        }

        /// <summary>
        /// Sets IsFocus to false on every LostFocus it receives; nothing in this handler sets it
        /// back to true.
        /// </summary>
        private void BookControl_LostFocus(object sender, RoutedEventArgs e)
        {
            IsFocus = false;
        }

        /// <summary>
        /// Returns true only when ew4r324dsfsd and its gfhgf5645654fghgf are set,
        /// dfgd43vcbv65435fg34 is true, the control is visible, and the mouse is over the control
        /// or over myZoom.
        /// </summary>
        public bool IsMouseInside()
        {
            if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dfgd43vcbv65435fg34 == false)
            {
                return false;
            }
            // A control that is not visible reports false, wherever the pointer is.
            if (this.IsVisible)
            {
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dfgd43vcbv65435fg34 == true)
                {
                    if (this.IsMouseOver)
                    {

                        return true;
                    }
                    else
                    {
                        // myZoom is checked as a second hit source when the pointer is not over
                        // the control itself.
                        if (myZoom.IsMouseOver)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
