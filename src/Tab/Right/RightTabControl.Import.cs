/*
 * Imports PDF files and folders of PDFs into the currently selected sub category of allLibs. It
 * adds a book tab item for each file and copies the files into that category's folder on a
 * BackgroundWorker. ImportPDFFile first creates any missing library, top category or sub category,
 * then builds unique file names and enqueues an ImportBookCommandItem on the main window's
 * MyFileCommandStack. It then starts MoveFileBackgroundWorker_DoWork. When IsLoadFirst is set, the
 * completion handler selects and hands on the first book, then reruns the worker for the rest. The
 * static FileCommandStack.IsWorkingOnFiles flag is raised before the first run and lowered after
 * the final completion. Separate handlers clear the multi-selection on clicks outside a tab item
 * and highlight tab items by tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using SyleVia.BookData;
using System.ComponentModel;
using SyleVia.Controls;
using SyleVia.Interface;
using System.Windows.Threading;
using SyleVia.Utilities;
using SyleVia.Tab.Left;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Entry point for an import; fullFileNames may mix PDF paths and folder paths, and tabID
        /// can be replaced below when a new sub category has to be created.
        /// </summary>
        public void ImportPDFFile(List<string> fullFileNames, bool IsLoadFirstOne, TabControlType tabType, string tabID)
        {
            // allLibs and allControls are taken from the main window the first time they are
            // needed, so the method also works before they were assigned elsewhere.
            if (allLibs == null || allControls == null)
            {
                if (System.Windows.Application.Current.MainWindow is mainWindow)
                {
                    allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                    allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                }
            }
            // Without both shared objects nothing can be added, so the import is dropped silently.
            if (allLibs == null || allControls == null)
            {
                return;
            }
            if (fullFileNames == null || fullFileNames.Count == 0)
            {
                return;
            }

            // With no library at all, one is created through the left top tab control and its id
            // is pushed into the controls' Tag and current-id fields so later steps see it as
            // selected.
            if (allLibs.sdfer3wer.Count == 0)
            {
                SyleVia.Interface.LeftTopTab.LeftTopTabControl MyLeftTopTabControl = System.Windows.Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (MyLeftTopTabControl == null)
                {
                    return;
                }
                MyLeftTopTabControl.AddNewLib();
                allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
            }
            MoveFileArg moveArg = new MoveFileArg();
            
            // kjfgh34fgdhhgf runs before sdf34e23fds is read, the same order SelectMovedBook uses
            // before walking that list.
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }
            // When there is no top category or none is current, AddNewTopCat creates one and the
            // new current id is copied into the controls.
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
            {
                allControls.dfd967856dfg.AddNewTopCat();
                allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }
            // Only the current top category is examined; once it is found the loop breaks, whether
            // or not a sub category had to be added.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
			{
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 || allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
                    {
                        allControls.saddasdweqwewqeqwe.AddNewSubCat();
                        allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        // tabID now names the newly created sub category, and it is later stored
                        // as both TabControlID and TabItemID of the import command.
                        tabID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                    }
                    break;
                }
			}

            // Every level down to the current sub category must exist to build the target folder;
            // otherwise the import ends here with nothing added.
            if (allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null)
            {
                return;
            }
            // The target folder nests three names under a static base path, so a base B with names
            // L, T and S gives B\L\T\S.
            string tobeMovedDir = Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf),
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3);
            tobeMovedDir = Path.Combine(tobeMovedDir, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd);
            List<string> tagList = new List<string>();
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            }
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
            }
            // tagList starts with the sdfsdfe value of every existing item in this category,
            // without duplicates, so new names can be checked against them.
            dsfgsedfsdfds343 currentFileCategory = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
            currentFileCategory.dfgshgddfgd();
            for (int i = 0; i < currentFileCategory.sdf34dsfsd.Count; i++)
            {
                if (!tagList.Contains(currentFileCategory.sdf34dsfsd[i].sdfsdfe))
                {
                    tagList.Add(currentFileCategory.sdf34dsfsd[i].sdfsdfe);
                }
            }

            List<string> fileList = new List<string>();
            List<string> dirList = new List<string>();
            // Entries ending in .pdf, in any letter case, count as files and all other entries
            // count as folders; exact duplicate paths are kept once.
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                if (fullFileNames[i].ToLower().EndsWith(".pdf"))
                {
                    if (!fileList.Contains(fullFileNames[i]))
                    {
                        fileList.Add(fullFileNames[i]);
                    }
                }
                else
                {
                    if (!dirList.Contains(fullFileNames[i]))
                    {
                        dirList.Add(fullFileNames[i]);
                    }
                }
            }
            bool IsItemDrag = false;
            // Only the first file is compared: if it already lives in the target folder the whole
            // call is treated as a drag inside the category and nothing is imported.
            if (fileList.Count > 0)
            {
                if (new FileInfo(fileList[0]).DirectoryName == tobeMovedDir)
                {
                    IsItemDrag = true;
                }
            }

            if (IsItemDrag)
            {
                return;
            }
            // Each folder adds only its top-level *.pdf files, skips the target folder itself, and
            // any folder that cannot be read is ignored.
            for (int i = 0; i < dirList.Count; i++)
            {
                try
                {
                    DirectoryInfo dif = new DirectoryInfo(dirList[i]);
                    if (dif != null && dif.Exists)
                    {
                        FileInfo[] fis = dif.GetFiles("*.pdf");
                        if (fis != null)
                        {
                            for (int j = 0; j < fis.Length; j++)
                            {
                                if (dif.FullName != tobeMovedDir && !fileList.Contains(fis[j].FullName))
                                {
                                    fileList.Add(fis[j].FullName);
                                }
                            }
                        }
                    }
                }
                catch
                { 
                }
            }

            // IsWorkingOnData stays true while AddNewItem runs for every file and is reset after
            // the loop.
            allControls.dsfssdf34r23423.IsWorkingOnData = true;
            List<dfsdfderew> tempBookList = new List<dfsdfderew>();

            // The main window's loading signs are shown only for batches of 15 files or more.
            if (fileList.Count >= 15 && System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).StartLoadingSigns();
            }
            for (int i = 0; i < fileList.Count; i++)
            {
                string[] pair1 = new string[2] { fileList[i], "" };
                string titleName = System.IO.Path.GetFileNameWithoutExtension(fileList[i]);
                // FindNextName picks a title not yet in tagList; the safe file name derived from
                // it is made stronger only if it still collides, and it is then recorded so later
                // files in the same batch avoid it.
                titleName = Utilities.Utilities.FindNextName(titleName, tagList); 
                if (allControls != null && allControls.dsfssdf34r23423 != null)
                {
                    string tttName = Utilities.Utilities.SafeFileName(titleName);
                    if(tagList.Contains(tttName))
                    {
                        tttName = Utilities.Utilities.StrongSafeFileName(Path.GetFileName(tttName));
                    }
                    if (!tagList.Contains(tttName))
                    {
                        tagList.Add(tttName);
                    }
                    // The extension is taken from the source path as written, so "A.PDF" keeps
                    // ".PDF" on the stored name.
                    tttName += Path.GetExtension(fileList[i]);
                    // AddNewItem receives the title for display and the safe name with extension,
                    // and its returned book carries the ids used for tab matching, the command and
                    // the later selection.
                    dfsdfderew tempBook = allControls.dsfssdf34r23423.AddNewItem(titleName, tttName);
                    MoveFilePair moveFile = new MoveFilePair();
                    // A book is attached to its pair only the first time it appears, so a repeated
                    // book leaves TobeMovedBook unset on the later pair.
                    if (tempBook != null && !tempBookList.Contains(tempBook))
                    {
                        tempBookList.Add(tempBook);
                        moveFile.TobeMovedBook = tempBook;

                    }
                    
                    if (tempBook != null)
                    {
                        tempBook.gfhfghfghg = tttName;
                        // The copy target uses the file name just stored on the book; without a
                        // book the target stays empty and DoWork skips the pair.
                        pair1[1] = System.IO.Path.Combine(tobeMovedDir, tempBook.gfhfghfghg);
                    }
                    moveFile.fpair = pair1;

                    // The pair is added once; each pair holds the source path and the target path
                    // inside tobeMovedDir.
                    if (!moveArg.TobeMovedList.Contains(moveFile))
                    {
                        moveArg.TobeMovedList.Add(moveFile);
                    }
                    
                }
            }

            allControls.dsfssdf34r23423.IsWorkingOnData = false;

            // With IsLoadFirstOne, the tab whose Tag equals the first book's dsf3r3d is recoloured
            // and selected, and every other tab text is reset to black.
            if (IsLoadFirstOne && moveArg.TobeMovedList.Count > 0 && moveArg.TobeMovedList[0].TobeMovedBook != null)
            {
                // The static mainWindow.fdoeroweosdfjoerwo flag is raised only on this load-first
                // path.
                mainWindow.fdoeroweosdfjoerwo = true;
                var converter = new System.Windows.Media.BrushConverter();
                var brush1 = (SolidColorBrush)converter.ConvertFromString("#E5E5E5");
                brush1.Freeze();
                var brush = (SolidColorBrush)converter.ConvertFromString("#000000");
                brush.Freeze();
                // Each tab text is set to black, and the matching tab then gets the light #E5E5E5
                // brush; both brushes are frozen before use.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    (this.Items[i] as RightTabItem).TabItemTextBlock.Foreground = brush;
                    if (this.Items[i] is RightTabItem && (this.Items[i] as RightTabItem).Tag != null &&
                                            (this.Items[i] as RightTabItem).Tag.ToString() == moveArg.TobeMovedList[0].TobeMovedBook.dsf3r3d.ToString())
                    {
                        (this.Items[i] as RightTabItem).TabItemTextBlock.Foreground = brush1;
                        if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null &&
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null &&
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            // The sub category's fdsg435hjghf56fgf is set to the first book's
                            // dsf3r3d before the tab is selected.
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf = moveArg.TobeMovedList[0].TobeMovedBook.dsf3r3d;
                        }
                        // IsWorkingOnData wraps the SelectedIndex change so the selection made
                        // here can be told apart from one made by the user.
                        this.IsWorkingOnData = true;
                        this.SelectedIndex = i;
                        this.IsWorkingOnData = false;
                        (this.Items[i] as RightTabItem).CreateHighLightAdorner();
                    }
                }
            }
            // Every newly created book gets a highlight adorner on the first tab whose Tag matches
            // its dsf3r3d.
            for (int i = 0; i < tempBookList.Count; i++)
            {
                for (int j = 0; j < this.Items.Count; j++)
                {
                    if (tempBookList[i].dsf3r3d == (this.Items[j] as RightTabItem).Tag.ToString())
                    {
                        (this.Items[j] as RightTabItem).CreateHighLightAdorner();
                        break;
                    }
                }
            }
            #region 一切正常后 导入
            if (moveArg.TobeMovedList.Count > 0)
            {
                moveArg.IsLoadFirst = IsLoadFirstOne;
                
                // Each book contributes four ids in the order library, top category, sub category,
                // item, the same four fields SelectMovedBook compares level by level.
                List<List<string>> bookList = new List<List<string>>();
                for (int i = 0; i < moveArg.TobeMovedList.Count; i++)
                {
                    List<string> lst = new List<string>();
                    if (moveArg.TobeMovedList[i].TobeMovedBook != null)
                    {
                        lst.Add(moveArg.TobeMovedList[i].TobeMovedBook.fgfdgdfgfddf);
                        lst.Add(moveArg.TobeMovedList[i].TobeMovedBook.ghjntytyertre);
                        lst.Add(moveArg.TobeMovedList[i].TobeMovedBook.ghfghfg545);
                        lst.Add(moveArg.TobeMovedList[i].TobeMovedBook.dsf3r3d);
                        bookList.Add(lst);
                    }
                }

                // IsWorkingOnFiles stays true until the completion handler finishes the last run.
                FileCommandStack.IsWorkingOnFiles = true;
                ImportBookCommandItem ims = new ImportBookCommandItem((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack, bookList);
                ims.TabType = tabType;
                // CreatedTimeTick records the current local time in ticks when the command is
                // built.
                ims.CreatedTimeTick = DateTime.Now.Ticks;
                ims.TabControlID = tabID;
                ims.TabItemID = tabID;
                (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ims);

                try
                {
                    // A missing worker is created with both handlers attached; a busy one is
                    // replaced with a new instance so this import gets its own run.
                    if (this.MoveFileBackgroundWorker == null || this.MoveFileBackgroundWorker.IsBusy)
                    {
                        this.MoveFileBackgroundWorker = new BackgroundWorker();
                        this.MoveFileBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFileBackgroundWorker_DoWork);
                        this.MoveFileBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFileBackgroundWorker_RunWorkerCompleted);
                    }
                    // A busy worker is replaced above, so this call's files are copied as well.
                    if (!this.MoveFileBackgroundWorker.IsBusy)
                    {
                        // Running workers are tracked in a static list; the completion handler
                        // removes each one when it finishes.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.MoveFileBackgroundWorker))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(this.MoveFileBackgroundWorker);
                        }
                        // Any exception from starting the worker is swallowed, so a failed start
                        // leaves IsWorkingOnFiles set.
                        this.MoveFileBackgroundWorker.RunWorkerAsync(moveArg);
                    }
                }
                catch
                { 
                
                }
                
            }
            #endregion
        }

        /// <summary>
        /// Runs when a copy run ends; for a worker started on the WPF UI thread, BackgroundWorker
        /// raises this on that thread.
        /// </summary>
        private void MoveFileBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }
            // e.Result is set by DoWork only after its empty-list check, so an empty run arrives
            // here as null and nothing further happens.
            MoveFileArg moveArg = e.Result as MoveFileArg;
            #region ID修改
            if (moveArg != null && moveArg.TobeMovedList != null && moveArg.TobeMovedList.Count > 0)
            {
                // First pass of a load-first import with several files: only the first file has
                // been copied so far, so only that book is selected and handed on.
                if (moveArg.TobeMovedList.Count > 1 && moveArg.TobeMovedList[0].TobeMovedBook != null &&
                    moveArg.IsLoadFirst && moveArg.TobeMovedList[0].TobeMovedBook.gfhfghfghg != null)
                {

                    dfsdfderew currentFileCategory = moveArg.TobeMovedList[0].TobeMovedBook;
                    if (currentFileCategory != null && this.allLibs != null)
                    {
                        SelectMovedBook(currentFileCategory);
                    }
                    ImportFileArg firstImp = new ImportFileArg();
                    // hjhgfu7yu is cleared on every book before it is passed to
                    // sfdsij34ijijdisfjij3432dfs, here and in the final branch.
                    moveArg.TobeMovedList[0].TobeMovedBook.hjhgfu7yu = false;
                    firstImp.BookList.Add(moveArg.TobeMovedList[0].TobeMovedBook);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(firstImp);

                    // Removing the first pair and clearing IsLoadFirst makes the next DoWork copy
                    // every remaining pair. With three files, run one copies file 0, and run two
                    // copies files 1 and 2 and then reaches the final branch.
                    if (moveArg.TobeMovedList.Count > 0)
                    {
                        moveArg.TobeMovedList.RemoveAt(0);
                        moveArg.IsLoadFirst = false;
                    }
                    //再次开启
                    try
                    {
                        // Replacement and tracking of the worker repeat the same steps
                        // ImportPDFFile uses for the first run.
                        if (this.MoveFileBackgroundWorker == null || this.MoveFileBackgroundWorker.IsBusy)
                        {
                            this.MoveFileBackgroundWorker = new BackgroundWorker();
                            this.MoveFileBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFileBackgroundWorker_DoWork);
                            this.MoveFileBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFileBackgroundWorker_RunWorkerCompleted);
                        }
                        if (!this.MoveFileBackgroundWorker.IsBusy)
                        {
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.MoveFileBackgroundWorker))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(this.MoveFileBackgroundWorker);
                            }
                            // The same MoveFileArg is reused, so the rest of the list carries
                            // into the second run.
                            this.MoveFileBackgroundWorker.RunWorkerAsync(moveArg);
                        }
                    }
                    catch
                    {

                    }
                }
                else if (moveArg.TobeMovedList.Count > 0)
	            {
                    // Final branch: reached for a second run, a plain import, or a load-first
                    // import of one file; in the last case the book is also selected here.
                    dfsdfderew currentFileCategory = moveArg.TobeMovedList[0].TobeMovedBook;
                    if (currentFileCategory != null && this.allLibs != null && moveArg.IsLoadFirst)
                    {
                        SelectMovedBook(currentFileCategory);
                    }
                    // Pairs without a book are skipped, and the remaining books go out together in
                    // one ImportFileArg.
                    ImportFileArg s1 = new ImportFileArg();
                    for (int i = 0; i < moveArg.TobeMovedList.Count; i++)
                    {
                        if (moveArg.TobeMovedList[i].TobeMovedBook == null)
                        {
                            continue;
                        }
                        moveArg.TobeMovedList[i].TobeMovedBook.hjhgfu7yu = false;
                        s1.BookList.Add(moveArg.TobeMovedList[i].TobeMovedBook);
                    }
                    // IsStopLoading marks this as the last hand-off, and IsWorkingOnFiles is
                    // lowered only on this branch.
                    s1.IsStopLoading = true;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(s1);
                    FileCommandStack.IsWorkingOnFiles = false;
	            }

            }
            #endregion
        }

        /// <summary>
        /// Makes a book the current item by walking sdfer3wer, then sdf34e23fds, then
        /// dfgdf43dfg433, then sdf34dsfsd, matching the book's four ids at each level.
        /// </summary>
        private void SelectMovedBook(dfsdfderew currentFileCategory)
        {
            for (int i = 0; i < this.allLibs.sdfer3wer.Count; i++)
            {
                // Only the first library whose dsfsfsdf matches is searched; each deeper level
                // likewise stops at its first match through the returns below.
                if (this.allLibs.sdfer3wer[i].dsfsfsdf != currentFileCategory.fgfdgdfgfddf)
                {
                    continue;
                }
                // Each level's kjfgh34fgdhhgf, fghfgh443rfgrnuy56tgh or dfgshgddfgd call comes
                // before reading that level's child list, matching the order used in
                // ImportPDFFile.
                this.allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                for (int j = 0; j < this.allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                {
                    if (this.allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd != currentFileCategory.ghjntytyertre)
                    {
                        continue;
                    }
                    this.allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                    for (int k = 0; k < this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                    {
                        if (this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg != currentFileCategory.ghfghfg545)
                        {
                            continue;
                        }
                        this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                        for (int m = 0; m < this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                        {
                            if (this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == currentFileCategory.dsf3r3d)
                            {
                                // On a match the current id is written at every level, from
                                // library down to item, before the controls are told to show the
                                // book.
                                this.allLibs.sdfsdf32343232sdf32 = currentFileCategory.fgfdgdfgfddf;
                                this.allLibs.sdfer3wer[i].y4543dsfs3432dfd = currentFileCategory.ghjntytyertre;
                                this.allLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = currentFileCategory.ghfghfg545;
                                this.allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf = currentFileCategory.dsf3r3d;
                                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(currentFileCategory.fgfdgdfgfddf, currentFileCategory.ghjntytyertre,
                                        currentFileCategory.ghfghfg545, currentFileCategory.dsf3r3d, currentFileCategory.dfg43dfg4534dfg);
                                }
                                return;
                            }
                        }
                        // If the item is not in the matching sub category, the search ends without
                        // changing any current id.
                        return;
                    }
                    return;
                }
                return;
            }
        }

        /// <summary>
        /// Runs on a worker thread and only touches the MoveFileArg and the file system; results go
        /// back through e.Result.
        /// </summary>
        private void MoveFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MoveFileArg moveArg = e.Argument as MoveFileArg;
            if (moveArg == null || moveArg.TobeMovedList.Count == 0)
            {
                return;
            }
            // The same MoveFileArg object is returned, so the completion handler sees the
            // IsLoadFirst flag and pair list used for this run.
            e.Result = moveArg;

                     //移动文件
            #region 移动文件
            List<MoveFilePair> tobeMoveList = moveArg.TobeMovedList;
            // A load-first run copies just the pair at index 0; otherwise every pair is copied.
            int tempCount = 0;
            if (moveArg.IsLoadFirst)
            {
                tempCount = 1;
            }
            else
            {
                tempCount = tobeMoveList.Count;
            }
            if (tobeMoveList == null || tobeMoveList.Count == 0)
            {
                return;
            }

            // A source that no longer exists is skipped, and any copy error is swallowed so the
            // remaining pairs are still tried.
            for (int i = 0; i < tempCount; i++)
            {
                string[] fpair = new string[2];
                if (tobeMoveList != null)
                {
                    fpair[0] = tobeMoveList[i].fpair[0];
                    fpair[1] = tobeMoveList[i].fpair[1];
                    if (fpair[0] != null && fpair[1] != null)
                    {
                        try
                        {
                            FileInfo fif = new FileInfo(fpair[0]);
                            if (fif != null && fif.Exists)
                            {
                                try
                                {
                                    // Copying overwrites an existing target file of the same name.
                                    fif.CopyTo(fpair[1], true);
                                }
                                catch
                                {

                                }
                            }
                        }
                        catch
                        { 
                        
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// A left click anywhere in the control takes keyboard focus and records the right side as
        /// the last used tab area.
        /// </summary>
        private void RightTabControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.Focus(this);
            LeftTabControl.PrevTab = "Right";
            // Clicks on a tab item itself are left to the item, so the multi-selection survives
            // them.
            if ((e.Source != null) && ((e.Source is RightTabItem)))///单击某一项
            {
                return;
            }
            // With an empty multi-selection there is nothing to reset.
            if (RightTabItem.MultiSelectedRightItem != null && RightTabItem.MultiSelectedRightItem.Count == 0)
            {
                return;
            }

            // #7E7F7F is the background restored on items leaving the multi-selection; the brush
            // is frozen before use.
            BrushConverter converter7 = new BrushConverter();
            SolidColorBrush brush7 = (SolidColorBrush)converter7.ConvertFromString("#7E7F7F");
            if (brush7.CanFreeze)
            {
                brush7.Freeze();
            }

            // Each selected item gets the grey background and 0.1 opacity on its named borders if
            // those parts are found, and its tag is removed from MultiSelectedRightItem.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (RightTabItem.MultiSelectedRightItem.Contains((this.Items[i] as RightTabItem).Tag.ToString()))
                {
                    if (SyleVia.Tab.Left.UIChildFinder.FindChild(this.Items[i] as RightTabItem, "RightTabBd") is Border bb)
                    {
                        bb.Background = brush7;
                    }
                    if (SyleVia.Tab.Left.UIChildFinder.FindChild(this.Items[i] as RightTabItem, "TopBdCustomTabItem") is Border st)
                    {
                        st.Opacity = 0.1;
                    }
                    RightTabItem.MultiSelectedRightItem.Remove((this.Items[i] as RightTabItem).Tag.ToString());
                }
                else if (RightTabItem.MultiSelectedRightItem.Count == 0)
                {
                    // The scan stops as soon as every selected tag has been handled.
                    break;
                }
            }
            //更新渲染
            VirtualizingRightTabPanel virtualizingTabPanel = RightHelper.FindVirtualizingTabPanel(this);
            // The virtualizing panel is re-laid out so the changed brushes show at once.
            if (virtualizingTabPanel != null)
            {
                virtualizingTabPanel.UpdateLayout();
            }
            // Tags with no matching tab item would otherwise stay in the set, so it is emptied
            // here.
            RightTabItem.MultiSelectedRightItem.Clear();
        }


        #region 高亮相关联项
        /// <summary>
        /// 高亮相关联项
        /// </summary>
        public void HighLightTabItems(List<string> lst)
        {
            // ToBeHighLightItemList is cleared at the start and again at the end, so no tags carry
            // over between calls.
            ToBeHighLightItemList.Clear();
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (lst.Contains((this.Items[i] as RightTabItem).Tag.ToString()))
                {
                    ToBeHighLightItemList.Add((this.Items[i] as RightTabItem).Tag.ToString());
                }
                // The first pass stops once as many tags have been collected as lst holds; an
                // empty lst ends it after the first item is checked.
                if (ToBeHighLightItemList.Count >= lst.Count)
                {
                    break;
                }
            }
            // tempOperation counts adorners added so the second pass can stop early. With three
            // collected tags, the pass ends right after the third adorned item.
            int tempOperation = 0;
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (ToBeHighLightItemList.Contains((this.Items[i] as RightTabItem).Tag.ToString()))
                {
                    (this.Items[i] as RightTabItem).CreateHighLightAdorner();
                    tempOperation++;
                }
                if (tempOperation == ToBeHighLightItemList.Count)
                {
                    break;
                }
            }
            // Emptying the list leaves it ready for the next call.
            ToBeHighLightItemList.Clear();
        }
        #endregion
    }
}
