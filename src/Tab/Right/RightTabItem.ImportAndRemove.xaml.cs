/*
 * Imports a file into the book slot shown by this tab, moves removed books' files into a hidden
 * temp folder, and handles this tab's side of dragging tabs to reorder them and of
 * hover-to-preload. ImportPDFFile works on the selected book under allLibs.dsfoo32ro32o90s3: it
 * renames and flags the book, queues an ImportUntitledBookCommandItem, and hands a string array to
 * MoveFileBackgroundWorker, whose DoWork copies the file and whose completion handler finds the
 * book again by its IDs and opens it. FileCommandStack.IsWorkingOnFiles is set before the copy and
 * cleared in that completion handler. While they run, workers are listed in
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs. The drag handlers share
 * DraggedCustomTabItem, IsDragging, RightTabInsertAdorner and _adornerLayer, and the hover timer
 * shares IsFirstTimeLoadBook, IsEnterLoadBookTimer and TobePreloadedBookInputData with the
 * mouse-leave handler.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Tab.Left;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Tab.Right
{
    public partial class RightTabItem : TabItem, IDisposable
    {
        #region ImportPDFFile
        /// <summary>
        /// Only the first path in fullFileNames is imported, into the book currently selected under
        /// allLibs. The actual copy runs on a background worker, so this method returns before the
        /// file has been copied.
        /// </summary>
        public void ImportPDFFile(List<string> fullFileNames, TabControlType tabType, string tabID)
        {
            if (fullFileNames == null || fullFileNames.Count == 0)
            {
                return;
            }

            // Any further entries in the list are ignored.
            string ImportedFile = fullFileNames[0];

            #region 檢查是否有普通檔案要往Library裡放
            if (fullFileNames.Count > 0)
            {
                FileInfo fi = new FileInfo(fullFileNames[0]);
                DirectoryInfo di = fi.Directory;

                if (di != null && di.Exists)
                {
                    string di_fullname = di.FullName;
                    // Walks from the file's folder up through each ancestor. If any ancestor's
                    // full path equals mcmnjernj3948dfjisjdkjj3s3d, the file already lives under
                    // that root and nothing is imported. Example: for C:\R\A\x.pdf with root C:\R,
                    // C:\R\A is compared first, then C:\R matches and the method returns. The
                    // comparison is an exact string Equals, so case and trailing separators must
                    // match.
                    while (di_fullname != null)
                    {
                        if (di_fullname.Equals(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d))
                        {
                            return;
                        }
                        // At a drive root Parent is null, so the loop ends by setting the name to
                        // null.
                        if (di != null && di.Parent != null && di.Parent.FullName != null)
                        {
                            di = new DirectoryInfo(di.Parent.FullName);
                            di_fullname = di.FullName;
                        }
                        else
                        {
                            di_fullname = null;
                        }
                    }
                }
            }
            #endregion

            // Every level of the selection chain must be non-null. Otherwise the import stops
            // here, before any flag or name is changed.
            if (allLibs == null)
            {
                return;
            }
            if (allLibs.dsfoo32ro32o90s3 == null)
            {
                return;
            }
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null)
            {
                return;
            }
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null)
            {
                return;
            }
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf == null)
            {
                return;
            }
            dfsdfderew book = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf;
            if (book == null)
            {
                return;
            }

            // These flags are cleared before afsaji324923989sdfjkjjksdjf93942 is called, so the
            // object it returns is produced from the book in this cleared state.
            book.fdg43gjhgf5 = false;
            book.sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = false;
            book.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
            book.dfg435fgddfg45754dfg343 = false;
            book.dgf43543fdgfdf = false;
            book.dfg435fdgdf43 = false;
            book.fgh5776gf33 = false;


            // The returned object is what the queued import command receives. The renaming and
            // flag changes further down are made on book, not on this object.
            dfsdfderew bookCopy = book.afsaji324923989sdfjkjjksdjf93942();
            bookCopy.fgfdgdfgfd = true;
            bookCopy.afdano9o32i4dgfoo32423odfs = true;
            bookCopy.dfgdffdlgfdpp32mrbvcomo4er = true;



            string orgName = book.sdfsdfe;
            book.jl76h6554bvcnrtyr = false;
            book.gfhfg54645fghfg = true;
            book.fgh43486bgrd4 = false;
            book.fgdf4543bb78i5fxfcve = false;


            // Collects the sdfsdfe value of every entry in the shelf's sdf34dsfsd list, for use
            // when choosing the new name.
            List<string> CurrentBookNames = new List<string>();
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count; i++)
            {
                CurrentBookNames.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[i].sdfsdfe);
            }
            #region 先計算檔案名稱要是什麼
            string newName = Path.GetFileNameWithoutExtension(ImportedFile);
            // The file name without its extension is passed to FindNextName together with the
            // current names. Its result is stored in book.sdfsdfe and shown in the tab header.
            newName = Utilities.Utilities.FindNextName(newName, CurrentBookNames);
            #endregion

            // The destination folder is the root plus three path parts taken from the library, the
            // dsfsdfs33qdcgdfds level and the shelf. Example: with root C:\R and parts L, S and B,
            // this gives C:\R\L\S\B. The folder is created if it is missing, so the worker's copy
            // has a target directory.
            string LibraryFolder = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf);
            LibraryFolder = Path.Combine(LibraryFolder, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3);
            LibraryFolder = Path.Combine(LibraryFolder, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd);
            DirectoryInfo LibraryDI = new DirectoryInfo(LibraryFolder);
            if (LibraryDI.Exists == false)
            {
                LibraryDI.Create();
            }

            #region 檢查所輸入檔案所在的目錄是否是 開啟Library所在的檔案目錄，如果是的話就就return
            FileInfo fif = new FileInfo(ImportedFile);
            // This is a plain string comparison of the file's folder with the destination folder.
            // By this point the flag changes above have already been made, and they stay as set.
            if (fif.DirectoryName == LibraryDI.FullName)
            {
                return;
            }
            #endregion

            if (LibraryDI != null)
            {
                if (LibraryDI.Exists == true)
                {
                    LibraryDI.GetFiles();
                }
            }

            // fdgdf45345 keeps the original file name with its extension. The later copy, however,
            // targets gfhgf5645654fghgf inside the library folder.
            book.sdfsdfe = newName;
            book.fdg4357i7nbvn23865 = 100;
            book.fdgdf45345 = Path.GetFileName(ImportedFile);
            book.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            TabItemTextBlock.Text = book.sdfsdfe;

            // The same sequence, kjfgh34fgdhhgf, then fghfgh443rfgrnuy56tgh, then dfgshgddfgd, is
            // used level by level in the completion handler and in RemoveSomeBooks before each
            // level's list is read.
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();

            dsfgsedfsdfds343 currentShelf = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
            if (currentShelf == null)
            {
                return;
            }
            currentShelf.dfgshgddfgd();
            // Renames only the first sdfsdf34dsfds entry whose ID equals this tab's Tag string. A
            // Tag of null would throw here.
            for (int i = 0; i < currentShelf.sdfsdf34dsfds.Count; i++)
            {
                if (currentShelf.sdfsdf34dsfds[i].ID == Tag.ToString())
                {
                    currentShelf.sdfsdf34dsfds[i].Name = book.sdfsdfe;
                    break;
                }
            }
            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgdsfg454fdg454();

            // This flag is set back to false only in MoveFileBackgroundWorker_RunWorkerCompleted,
            // so that handler must run and reach its end for the flag to clear.
            FileCommandStack.IsWorkingOnFiles = true;
            #region 把新指令添到CommandStack裡
            // The command is given the main window's MyFileCommandStack and the object produced
            // from the book. Both TabControlID and TabItemID receive tabID.
            ImportUntitledBookCommandItem ImportBookCommand = new ImportUntitledBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, bookCopy);
            ImportBookCommand.TabType = tabType;
            ImportBookCommand.CreatedTimeTick = DateTime.Now.Ticks;
            ImportBookCommand.TabControlID = tabID;
            ImportBookCommand.TabItemID = tabID;
            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ImportBookCommand);
            #endregion

            // Layout of the worker argument: [0] adfs234dfsdfd of the dsfsdfs33qdcgdfds level, [1]
            // the shelf's fdgs4dfgdfg, [2] the book's dsf3r3d, [3] the source path, [4] the
            // destination path, and [5] allLibs.sdfsdf32343232sdf32. DoWork repacks these into a
            // five-slot result, with [5] moved to [4].
            string[] arg = new string[6];
            arg[0] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
            arg[1] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdgs4dfgdfg;
            arg[2] = book.dsf3r3d;

            arg[3] = ImportedFile;
            arg[4] = Path.Combine(LibraryFolder, book.gfhgf5645654fghgf);
            arg[5] = allLibs.sdfsdf32343232sdf32;
            // Any exception while creating or starting the worker is swallowed. In that case no
            // completion handler runs and IsWorkingOnFiles stays true.
            try
            {
                // An idle existing worker is reused. Handlers are attached only when a worker is
                // created, so reusing one does not subscribe them twice.
                if (MoveFileBackgroundWorker == null || MoveFileBackgroundWorker.IsBusy)
                {
                    MoveFileBackgroundWorker = new BackgroundWorker();
                    MoveFileBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFileBackgroundWorker_DoWork);
                    MoveFileBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFileBackgroundWorker_RunWorkerCompleted);
                }

                // A busy worker is replaced by a new one above, so every import starts its own copy.
                if (MoveFileBackgroundWorker.IsBusy == false)
                {
                    // Registers the worker in sdfaji34ijdsfs. The completion handler removes it
                    // again, using its sender.
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFileBackgroundWorker) == false)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFileBackgroundWorker);
                    }
                    MoveFileBackgroundWorker.RunWorkerAsync(arg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs when the copy worker finishes. It unregisters the worker, then uses the result IDs
        /// to find the imported book across all libraries and open it.
        /// </summary>
        private void MoveFileBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker) == true)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            // A null result means DoWork did not receive a string array. Returning here skips the
            // reset of IsWorkingOnFiles at the end of this method.
            if (e.Result == null)
            {
                return;
            }

            string[] result = e.Result as string[];
            if (result == null)
            {
                return;
            }

            #region 找到書本 並開啟
            // result[3] is null when both copy attempts failed, so a failed copy skips opening the
            // book. result[4] carries allLibs.sdfsdf32343232sdf32, which is matched against each
            // library's dsfsfsdf.
            if (result[0] != null && result[1] != null && result[2] != null && result[3] != null && result[4] != null)
            {
                // Nested search: library by dsfsfsdf, then sdf34e23fds by adfs234dfsdfd, then
                // dfgdf43dfg433 by fdgs4dfgdfg, then sdf34dsfsd by dsf3r3d. Each level stops at
                // its first match, whether or not a deeper match is found.
                for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                {
                    if (allLibs.sdfer3wer[i].dsfsfsdf == result[4])
                    {
                        allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                        for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                        {
                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == result[0])
                            {
                                allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                {
                                    if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == result[1])
                                    {
                                        allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                        for (int l = 0; l < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == result[2])
                                            {
                                                // The found book is wrapped alone in an
                                                // ImportFileArg with IsStopLoading set and passed to
                                                // sfdsij34ijijdisfjij3432dfs. Its flags are set
                                                // around that call.
                                                ImportFileArg Args2 = new ImportFileArg();
                                                Args2.IsStopLoading = true;
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].fghfdg54645ghfg = false;
                                                Args2.BookList.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l]);
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].jl76h6554bvcnrtyr = true;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(Args2);
                                                allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].gfhf546hgnbvn34354 = true;

                                                // Refreshes the selected-book UI only when the main
                                                // window's dsfssdf34r23423 control exists.
                                                if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                                                {
                                                    (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.UpdateSelectedBookUI();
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

                        break;
                    }
                }
            }
            #endregion

            #region 重新start Command Queue
            // Reached whenever the result is a non-null string array, even when no matching book
            // was found.
            FileCommandStack.IsWorkingOnFiles = false;
            #endregion
        }

        /// <summary>
        /// Runs on the worker thread and copies the source file (arg[3]) over the destination
        /// (arg[4]), overwriting any existing file. It reports the IDs through e.Result.
        /// </summary>
        private void MoveFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] arg = e.Argument as string[];
            // IDs[3] stays null unless one of the copies below succeeds. The source path itself is
            // not passed on.
            string[] IDs = new string[5];
            if (arg != null)
            {
                #region 其他資訊
                IDs[0] = arg[0];
                IDs[1] = arg[1];
                IDs[2] = arg[2];
                // The fifth argument moves down to IDs[4], because slot 3 is reserved for the
                // copied path.
                IDs[4] = arg[5];
                #endregion

                #region 複製檔案
                if (arg[3] != null && arg[4] != null)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(arg[3]);
                        if (fi != null && fi.Exists == true)
                        {
                            try
                            {
                                // On success IDs[3] holds the full destination path.
                                fi.CopyTo(arg[4], true);
                                IDs[3] = arg[4];
                                fi = null;
                            }
                            catch
                            {
                                try
                                {
                                    // If the first copy throws, the copy is retried in the same
                                    // folder and with the same extension, using the name as
                                    // returned by StrongSafeFileName. In that case IDs[3] holds
                                    // only the file name and extension, not a full path. If this
                                    // copy also fails, IDs[3] stays null.
                                    string ext = Path.GetExtension(arg[4]);
                                    string dir = Path.GetDirectoryName(arg[4]);
                                    string name = Path.GetFileNameWithoutExtension(arg[4]);
                                    name = Utilities.Utilities.StrongSafeFileName(name);
                                    fi.CopyTo(Path.Combine(dir, name + ext), true);
                                    IDs[3] = name + ext;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch { }
                }
                #endregion

                // The result is set only when the argument was a string array. Otherwise it stays
                // null, and the completion handler returns early.
                e.Result = IDs;
            }
        }

        #endregion
        #region RemoveThisBook()
        /// <summary>
        /// Removes the book tied to this tab. The Tag string is matched against dsf3r3d in
        /// RemoveSomeBooks. A null Tag does nothing, and every exception is swallowed.
        /// </summary>
        private void RemoveThisBook()
        {
            try
            {
                List<string> books = new List<string>();
                if (Tag != null)
                {
                    books.Add(Tag.ToString());
                    RemoveSomeBooks(books);
                }
            }
            catch
            {
            }
        }
        #region RemoveSomeBooks(List<string> NameList)
        /// <summary>
        /// Collects, for each book in the current shelf whose dsf3r3d is in NameList, a pair of
        /// relative path and temp name. It then hands the pairs to a background worker that moves
        /// the files away. If that worker is already busy, the request is dropped without notice.
        /// </summary>
        private void RemoveSomeBooks(List<string> NameList)
        {
            try
            {
                // The worker is created once and has no completion handler; it unregisters itself
                // at the end of its DoWork.
                if (RemoveSomeBooksBackgroundWorker == null)
                {
                    RemoveSomeBooksBackgroundWorker = new BackgroundWorker();
                    RemoveSomeBooksBackgroundWorker.DoWork += new DoWorkEventHandler(RemoveSomeBooksBackgroundWorker_DoWork);
                }

                if (RemoveSomeBooksBackgroundWorker.IsBusy == false)
                {
                    List<string[]> listResult = new List<string[]>();
                    // The path starts from the library's sdf3432gfsdf without the root folder. The
                    // root is prepended only in the worker, through mcmnjernj3948dfjisjdkjj3s3d.
                    string LibraryFolder = allLibs.dsfoo32ro32o90s3.sdf3432gfsdf;

                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        // Only the sdf34e23fds entry whose adfs234dfsdfd equals y4543dsfs3432dfd
                        // is searched, and within it only the shelf whose fdgs4dfgdfg equals
                        // adf4ygfgh54fg.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                            LibraryFolder = Path.Combine(LibraryFolder, allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);
                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                                {
                                    // A null folder part ends the method without starting the
                                    // worker.
                                    if (LibraryFolder == null || allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd == null)
                                    {
                                        return;
                                    }
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                                    LibraryFolder = Path.Combine(LibraryFolder, allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd);
                                    for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count; k++)
                                    {
                                        string[] books = new string[2];
                                        if (LibraryFolder != null && NameList.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].dsf3r3d) == true)
                                        {
                                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].gfhgf5645654fghgf != null)
                                            {
                                                books[0] = Path.Combine(LibraryFolder, allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].gfhgf5645654fghgf);
                                                // The temp name is dsf3r3d, an underscore, and the
                                                // file name. Example: dsf3r3d "b7" with file x.pdf
                                                // gives b7_x.pdf. Books with a null
                                                // gfhgf5645654fghgf are skipped.
                                                books[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].dsf3r3d + "_" + Path.GetFileName(books[0]);
                                                listResult.Add(books);
                                            }
                                        }
                                    }

                                    break;
                                }
                            }

                            break;
                        }
                    }

                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveSomeBooksBackgroundWorker) == false)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(RemoveSomeBooksBackgroundWorker);
                    }
                    // The worker starts even when listResult is empty. In that case its DoWork
                    // returns at once, before it removes itself from sdfaji34ijdsfs.
                    RemoveSomeBooksBackgroundWorker.RunWorkerAsync(listResult);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on the worker thread. It makes sure a hidden folder named by Strings.Temp exists
        /// under asdfsajk3jkjisjdfij3jkjskdfs, then moves each listed file into it under its temp
        /// name.
        /// </summary>
        private void RemoveSomeBooksBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> books = e.Argument as List<string[]>;
            if (books == null || books.Count == 0)
            {
                return;
            }
            DirectoryInfo di = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, SyleVia.Resources.Languages.Strings.Temp));
            if (!di.Exists)
            {
                di.Create();
                // The hidden attribute is applied both to a newly created folder and to one that
                // already existed.
                di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
            if (di.Exists)
            {
                di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            for (int i = 0; i < books.Count; i++)
            {
                try
                {
                    if (books[i][0] != null && books[i][1] != null)
                    {
                        FileInfo fio = new FileInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, books[i][0]));
                        if (fio.Exists == true)
                        {
                            try
                            {
                                // If the move throws, the file is copied instead and the original
                                // stays in place. The copy does not overwrite, so an existing temp
                                // file with the same name makes it throw, and that exception is
                                // swallowed per file.
                                fio.MoveTo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(SyleVia.Resources.Languages.Strings.Temp, books[i][1])));
                            }
                            catch
                            {
                                fio.CopyTo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(SyleVia.Resources.Languages.Strings.Temp, books[i][1])));
                            }
                        }
                    }

                }
                catch (Exception fe)
                {
                }
            }

            // The worker removes itself from the registry from inside DoWork, on the worker
            // thread.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveSomeBooksBackgroundWorker) == true)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(RemoveSomeBooksBackgroundWorker);
            }
        }
        #endregion

        #endregion

        #region RightTabItem_PreviewDragOver
        /// <summary>
        /// Shows where a dragged tab would land. Drags without the "RightTabItem" data format get
        /// no drop effect. Otherwise the cursor position, taken from Win32 and converted into the
        /// RightTabBd border, picks the upper or lower half.
        /// </summary>
        private void RightTabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] format = e.Data.GetFormats();
            bool bool_Rarara = false;
            foreach (string str in format)
            {
                if (str.Equals("RightTabItem"))
                {
                    bool_Rarara = true;
                    break;
                }
            }
            if (!bool_Rarara)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (DraggedCustomTabItem != null
                && RightTabInsertAdorner != null)
            {
                // Top is reset to 5 and stays there only when the border or control is missing, or
                // when the cursor is outside both halves.
                RightTabInsertAdorner.Top = 5;
                Border BorderMe = (this.Template.FindName("RightTabBd", this) as Border);
                if (BorderMe == null)
                {
                    return;
                }
                Point FirstPositionOfCursor = Utilities.Utilities.Win32GetCursorPos();
                FirstPositionOfCursor = BorderMe.PointFromScreen(FirstPositionOfCursor);

                if (allControls.dsfssdf34r23423 == null)
                {
                    return;
                }
                TabItemNeighbors ns = allControls.dsfssdf34r23423.CheckNeighbors(DraggedCustomTabItem as RightTabItem, this);

                // Upper half, with the cursor Y at most half the height. Example: a 40-high border
                // with Y 15 lands here. The adorner is made almost invisible (opacity 0.01) when
                // CheckNeighbors reports UpHandNeighbor. It sits at 0 for the first tab and at -4
                // otherwise.
                if (FirstPositionOfCursor.Y >= 0 && FirstPositionOfCursor.Y <= BorderMe.ActualHeight / 2)
                {
                    if (ns == TabItemNeighbors.UpHandNeighbor)
                    {
                        RightTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        RightTabInsertAdorner.Opacity = 1;
                    }

                    if (allControls.dsfssdf34r23423.Items.IndexOf(this) ==
                        0)
                    {
                        RightTabInsertAdorner.Top = 0;
                    }
                    else
                    {
                        RightTabInsertAdorner.Top = -4;
                    }
                    return;
                }

                // Lower half. Example: a 40-high border with Y 30 gives Top 36. Both branches set
                // the same value, so the last tab is placed like any other.
                if (FirstPositionOfCursor.Y > BorderMe.ActualHeight / 2 && FirstPositionOfCursor.Y <= BorderMe.ActualHeight)
                {
                    if (ns == TabItemNeighbors.DownHandNeighbor)
                    {
                        RightTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        RightTabInsertAdorner.Opacity = 1;
                    }

                    if (allControls.dsfssdf34r23423.Items.IndexOf(this) ==
                        allControls.dsfssdf34r23423.Items.Count - 1)
                    {
                        RightTabInsertAdorner.Top = BorderMe.ActualHeight - 4;
                    }
                    else
                    {
                        RightTabInsertAdorner.Top = BorderMe.ActualHeight - 4;
                    }
                    return;
                }
                RightTabInsertAdorner.Opacity = 0.01;
            }
        }

        /// <summary>
        /// Returns the main window's content, or null when that content is not a FrameworkElement.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return Application.Current.MainWindow.Content as FrameworkElement;
        }
        #endregion

        #region RightTabItem_PreviewDrop
        /// <summary>
        /// Records the drop target and which half was hit, for use elsewhere. The same
        /// "RightTabItem" format check as in DragOver applies first.
        /// </summary>
        private void RightTabItem_PreviewDrop(object sender, DragEventArgs e)
        {
            string[] format = e.Data.GetFormats();
            bool bool_Rarara = false;
            foreach (string str in format)
            {
                if (str.Equals("RightTabItem"))
                {
                    bool_Rarara = true;
                    break;
                }
            }
            if (!bool_Rarara)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            if (DraggedCustomTabItem != null && IsDragging)
            {

                // DropedTabItem is set before the bounds checks, so a drop outside this tab's
                // border still leaves this tab recorded.
                DropedTabItem = this;

                Point FirstPositionOfCursor = Utilities.Utilities.Win32GetCursorPos();
                // Unlike DragOver, the border is not null-checked here. PointFromScreen needs it
                // to be present in the template.
                Border BorderMe = (this.Template.FindName("RightTabBd", this) as Border);
                FirstPositionOfCursor = BorderMe.PointFromScreen(FirstPositionOfCursor);

                if (FirstPositionOfCursor.X < 0 || FirstPositionOfCursor.X > BorderMe.ActualWidth)
                {
                    return;
                }
                if (FirstPositionOfCursor.Y < 0 || FirstPositionOfCursor.Y > BorderMe.ActualHeight)
                {
                    return;
                }

                if (allControls.dsfssdf34r23423 == null)
                {
                    return;
                }
                DragItemRelatedToDropItem = allControls.dsfssdf34r23423.CheckNeighbors(DraggedCustomTabItem as RightTabItem, this);

                // The upper half, including exactly half the height, maps to LeftSection and the
                // lower half to RightSection. This matches the halves used in DragOver.
                if (FirstPositionOfCursor.Y <= BorderMe.ActualHeight / 2)
                {
                    tabItemClickedSection = RightTabItemClickedSection.LeftSection;
                }
                else
                {
                    tabItemClickedSection = RightTabItemClickedSection.RightSection;
                }

                // Ends the drag state and clears the insertion marker.
                IsDragging = false;
                RemoveInsertionAdorner();
            }
        }
        #endregion

        #region RightTabItem_PreviewDragLeave and RightTabItem_PreviewDragEnter
        #region RightTabItem_PreviewDragLeave
        private void RightTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemoveInsertionAdorner();
        }
        #endregion

        #region HeadTabItem_PreviewDragEnter
        /// <summary>
        /// A marker is shown only while a different RightTabItem is being dragged, so dragging a
        /// tab over itself shows none.
        /// </summary>
        private void RightTabItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            if (IsDragging == true && DraggedCustomTabItem != this && DraggedCustomTabItem is RightTabItem)
            {
                CreateInsertionAdorner(sender);
            }
        }
        #endregion

        #region CreateInsertionAdorner
        /// <summary>
        /// Removes any existing marker first, so at most one is tracked. It then walks up the
        /// visual tree from sender to the element named PART_RightTabPanel and adds the marker to
        /// that panel's adorner layer. Without that panel or a layer, no marker is created.
        /// </summary>
        private void CreateInsertionAdorner(object sender)
        {
            RemoveInsertionAdorner();

            FrameworkElement ParentPanel = sender as FrameworkElement;
            while (ParentPanel != null)
            {
                if (ParentPanel.Name.Equals("PART_RightTabPanel"))
                {
                    break;
                }
                ParentPanel = VisualTreeHelper.GetParent(ParentPanel) as FrameworkElement;
            }
            if (ParentPanel == null || !ParentPanel.Name.Equals("PART_RightTabPanel"))
            {
                return;
            }

            _adornerLayer = AdornerLayer.GetAdornerLayer(ParentPanel);

            if (_adornerLayer != null)
            {
                RightTabInsertAdorner = new RightTabInsertAdorner(this, 0.35, _adornerLayer);
                if (RightTabInsertAdorner != null)
                {
                    _adornerLayer.Add(RightTabInsertAdorner);
                }
            }
        }
        #endregion

        #region RemoveInsertionAdorner
        /// <summary>
        /// Removes every RightTabInsertAdorner on this tab in the tracked layer, then the tracked
        /// marker itself. Both fields are nulled at the end, so the next CreateInsertionAdorner
        /// looks up the layer again.
        /// </summary>
        private void RemoveInsertionAdorner()
        {
            if (_adornerLayer != null)
            {
                Adorner[] oldAdorners = _adornerLayer.GetAdorners(this);
                if (oldAdorners != null)
                {
                    foreach (Adorner currnetAdorner in oldAdorners)
                    {
                        if (currnetAdorner != null)
                        {
                            if (currnetAdorner is RightTabInsertAdorner)
                            {
                                _adornerLayer.Remove(currnetAdorner);
                            }
                        }

                    }
                }
            }

            if (RightTabInsertAdorner != null && _adornerLayer != null)
            {
                #region 方化后解决子元素面板无反应问题
                _adornerLayer.Remove(RightTabInsertAdorner);
                RightTabInsertAdorner = null;
                _adornerLayer = null;
                #endregion
            }

            RightTabInsertAdorner = null;
            _adornerLayer = null;
        }
        #endregion

        #region RightTabItem_PreviewMouseDown
        /// <summary>
        /// Marks sender as the dragged tab when the clicked element, or any element below it in the
        /// visual tree, is named TopBdCustomTabItem.
        /// </summary>
        private void RightTabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.Visual visual = e.OriginalSource as System.Windows.Media.Visual;
            FrameworkElement visual2 = null;
            if (visual != null)
            {
                visual2 = visual as FrameworkElement;
                if (IsChildName(visual2, "TopBdCustomTabItem"))
                {
                    DraggedCustomTabItem = sender as FrameworkElement;
                }
            }
        }
        #endregion

        #region IsChildName(FrameworkElement obj, string name)
        /// <summary>
        /// Depth-first search downward from obj. Children that are not FrameworkElements are
        /// skipped together with their subtrees. A null obj returns false.
        /// </summary>
        private bool IsChildName(FrameworkElement obj, string name)
        {
            FrameworkElement visual2 = null;
            if (obj != null)
            {
                visual2 = obj as FrameworkElement;
                if (obj.Name.Equals(name))
                {
                    return true;
                }
                else
                {
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual2); i++)
                    {
                        FrameworkElement visual = VisualTreeHelper.GetChild(visual2, i) as FrameworkElement;
                        if (visual != null)
                        {
                            if (IsChildName(visual, name))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #endregion

        #region LoadBookTimer_Tick(object sender, EventArgs e)
        /// <summary>
        /// Preloads the hovered book once the pointer rests on this tab. The first tick after
        /// arming is skipped, and IsEnterLoadBookTimer stops re-entry while a tick is being
        /// handled.
        /// </summary>
        void LoadBookTimer_Tick(object sender, EventArgs e)
        {
            if (IsFirstTimeLoadBook == true)
            {
                IsFirstTimeLoadBook = false;
                return;
            }
            if (IsEnterLoadBookTimer == true)
            {
                return;
            }
            IsEnterLoadBookTimer = true;
            if (this.IsMouseOver == false)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // Any pressed mouse button cancels this tick, but the timer keeps running for the next
            // one.
            if (Mouse.LeftButton != MouseButtonState.Released)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (Mouse.RightButton != MouseButtonState.Released)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (Mouse.MiddleButton != MouseButtonState.Released)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (Application.Current.MainWindow is mainWindow)
            {
                if ((Application.Current.MainWindow as mainWindow).IsSkipTimer == true)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }
            }

            // This return leaves IsEnterLoadBookTimer set. Later ticks then stop at the re-entry
            // check until RightTabItem_MouseLeave2 clears it while the timer is enabled.
            if (ValidateLicenseWindow.IsValidWindowOpen == true)
            {
                return;
            }


            if (Tag == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            else
            {
                // The check, the load call and the clearing of TobePreloadedBookInputData happen
                // under the shared dsafjkji4387d8sfuuih3423dfdfs lock. The pending data is used
                // only if its MouseOverRightTabItemTag string equals this tab's Tag.
                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
                {
                    if (IsMouseOver == true && Tag != null && TobePreloadedBookInputData != null && TobePreloadedBookInputData.MouseOverRightTabItemTag != null && TobePreloadedBookInputData.MouseOverRightTabItemTag.ToString() == Tag.ToString() && allControls != null)
                    {
                        allControls.dfsgwdsf45324234(TobePreloadedBookInputData);
                    }
                    // When the timer exists, it is stopped and the pending data cleared after each
                    // attempt, so each arming leads to at most one preload call.
                    if (LoadBookTimer != null)
                    {
                        IsEnterLoadBookTimer = false;
                        LoadBookTimer.Stop();
                        LoadBookTimer.IsEnabled = false;
                        TobePreloadedBookInputData = null;
                    }
                }
            }
            IsEnterLoadBookTimer = false;
        }
        #endregion

        #region RightTabItem_MouseLeave2(object sender, MouseEventArgs e)
        /// <summary>
        /// Clears the tooltip and cancels a pending preload. If the timer was running,
        /// IsFirstTimeLoadBook is set again so the next arming skips its first tick. The pending
        /// data is cleared whenever the timer exists.
        /// </summary>
        void RightTabItem_MouseLeave2(object sender, MouseEventArgs e)
        {
            this.ToolTip = null;
            if (LoadBookTimer != null)
            {
                if (LoadBookTimer.IsEnabled == true)
                {
                    IsFirstTimeLoadBook = true;
                    IsEnterLoadBookTimer = false;
                    LoadBookTimer.Stop();
                    LoadBookTimer.IsEnabled = false;
                }
                TobePreloadedBookInputData = null;
            }
        }
        #endregion
    }
}
