namespace SyleVia.Tab.Right
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using SyleVia;
    using SyleVia.BookData;
    using SyleVia.Controls;
    using SyleVia.Interface.Tab;
    using SyleVia.Tab.Left;
    using SyleVia.Utilities;
    
    using Path = System.IO.Path;
    using RightTabItem = SyleVia.Tab.Right.RightTabItem;

    #endregion

    /// <summary>
    /// 右标签页
    /// </summary>
    public partial class RightTabControl : TabControl, IDisposable
    {
        #region Methods

        #region CutAndPaste相关

        /// <summary>
        /// 剪切并粘贴选中的右标签页对象
        /// </summary>
        public void CutAndPasteSomeRightTabItems()
        {
            if (this.allControls.LibTabControl == null ||
                this.allControls.TopCatTabControl == null ||
                this.allControls.SubCatTabControl == null)
            {
                return;
            }

            // Snapshots of the cut books become the pasted copies; the originals in FinalList are
            // marked removed. Both lists go to the undo command, which needs the pre-move state
            // and the removed originals.
            List<BookData.BookItem> snapshotpairs = new List<BookData.BookItem>();
            BackGroundWorkerInputData inputdata = new BackGroundWorkerInputData();
            List<string> ExistedNames = new List<string>();
            this.allControls.SubCatTabControl.IsWorkingOnData = true;
            RightTabItem.MultiSelectedRightItem.Clear();
            List<string> ListP = new List<string>();
            if (allLibs == null || allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            if (allLibs == null || allControls == null)
            {
                return;
            }
           
            // The paste needs a selected top category and subcategory in the selected library. If
            // either is missing, one is created and the tab controls' Tag and current IDs are
            // pointed at it, because later steps read those selections.
            if (allLibs.SelectedLib.TopCats.Count == 0 ||
                allLibs.SelectedLib.SelectedTopCatID == null)
            {
                // 必须建立一个新的顶目录
                this.allControls.LibTabControl.AddNewTopCat();

                this.allControls.TopCatTabControl.Tag = allLibs.SelectedLib.SelectedTopCatID;
                this.allControls.CurrentTopCatID = allLibs.SelectedLib.SelectedTopCatID;
            }
            
            for (int i = 0; i < allLibs.SelectedLib.TopCats.Count; i++)
            {
                if (allLibs.SelectedLib.TopCats[i].TopCatID == 
                    allLibs.SelectedLib.SelectedTopCatID)
                {
                    // 先load一下，然后判断是否有subcat，没有的话，就建立一个
                    allLibs.SelectedLib.TopCats[i].LoadSubCats();
                    // LoadSubCats has to run first, or SubCats may be empty and a second,
                    // duplicate subcat would be created.
                    if (allLibs.SelectedLib.TopCats[i].SubCats.Count == 0 ||
                        allLibs.SelectedLib.TopCats[i].SelectedSubCatID == null)
                    {
                        // 必须建立一个新的subcat
                        this.allControls.TopCatTabControl.AddNewSubCat();
                        this.allControls.SubCatTabControl.Tag = allLibs.SelectedLib.TopCats[i].SelectedSubCatID;
                        this.allControls.CurrentSubCatID = allLibs.SelectedLib.TopCats[i].SelectedSubCatID;
                    }

                    break;
                }
            }
            
            if (allLibs != null && allLibs.SelectedLib != null)
            {
                // Reloads top categories after AddNewTopCat/AddNewSubCat so SelectedTopCat and
                // SelectedSubCat, which the paste loop dereferences, reflect the new entries.
                allLibs.SelectedLib.LoadTopCats();
            }
            
            string LibName = null;
            string topCatName = null;
            string subcatName = null;
            List<BookData.BookItem> FinalList = new List<BookData.BookItem>();
            List<BookData.BookItem> TempList = new List<BookData.BookItem>();
            int newSelectedIndex = 0;
            for (int i = 0; i < allLibs.Libs.Count; i++)
            {
                if (allLibs.Libs[i].LibID == CutLibID)
                {
                    LibName = allLibs.Libs[i].LibName;
                    // 要先load
                    allLibs.Libs[i].LoadTopCats();
                    
                    for (int j = 0; j < allLibs.Libs[i].TopCats.Count; j++)
                    {
                        if (allLibs.Libs[i].TopCats[j].TopCatID == CutTopCatID)
                        {
                            topCatName = allLibs.Libs[i].TopCats[j].TopCatName;
                            // 先load一下

                            allLibs.Libs[i].TopCats[j].LoadSubCats();

                            for (int k = 0; k < allLibs.Libs[i].TopCats[j].SubCats.Count; k++)
                            {
                                if (allLibs.Libs[i].TopCats[j].SubCats[k].SubCatID == CutSubCatID)
                                {
                                    // 先load
                                    allLibs.Libs[i].TopCats[j].SubCats[k].LoadBooks();

                                    subcatName = allLibs.Libs[i].TopCats[j].SubCats[k].SubCatName;
                                    
                                    allLibs.Libs[i].TopCats[j].SubCats[k].LoadBooks();

                                    for (int m = 0; m < allLibs.Libs[i].TopCats[j].SubCats[k].Books.Count; m++)
                                    {
                                        if (ToBeCutList.Contains(allLibs.Libs[i].TopCats[j].SubCats[k].Books[m].BookID))
                                        {
                                            TempList.Add(allLibs.Libs[i].TopCats[j].SubCats[k].Books[m]);
                                            snapshotpairs.Add(allLibs.Libs[i].TopCats[j].SubCats[k].Books[m].CreateSnapshot());
                                            if (!ListP.Contains(allLibs.Libs[i].TopCats[j].SubCats[k].Books[m].BookID))
                                            {
                                                ListP.Add(allLibs.Libs[i].TopCats[j].SubCats[k].Books[m].BookID);
                                            }

                                            // Stops early once one snapshot exists per requested
                                            // ID. If the same ID appeared twice in the books, the
                                            // counts could still match before every distinct ID
                                            // was seen.
                                            if (snapshotpairs.Count == ToBeCutList.Count)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Walks the source subcat's BookOrder to stamp each cut book
                                    // with its display index, so undo can put it back in the same
                                    // slot. Example: BookOrder [A,B,C] with B and C cut gives
                                    // B.Position=1 and C.Position=2.
                                    for (int m = 0; m < allLibs.Libs[i].TopCats[j].SubCats[k].BookOrder.Count; m++)
                                    {
                                        // Scanning TempList backwards lets RemoveAt(n) run without
                                        // skipping an entry, and the loop stops once every cut
                                        // book has found its slot.
                                        for (int n = TempList.Count - 1; n >= 0; n--)
                                        {
                                            if (allLibs.Libs[i].TopCats[j].SubCats[k].BookOrder[m].ID == TempList[n].BookID)
                                            {
                                                if (FinalList.Contains(TempList[n]))
                                                {
                                                    break;
                                                }
                                                TempList[n].Position = m;
                                                FinalList.Add(TempList[n]);
                                                TempList.RemoveAt(n);
                                                break;
                                            }
                                        }

                                        // An empty TempList means every cut book has a position,
                                        // so the rest of BookOrder is skipped.
                                        if (TempList.Count == 0)
                                        {
                                            break;
                                        }
                                    }

                                    // Books that are cut but have no BookOrder entry still have to
                                    // be removed and tracked, so they are appended with their
                                    // Position left unchanged.
                                    for (int m = TempList.Count - 1; m >= 0; m--)
                                    {
                                        if (!FinalList.Contains(TempList[m]))
                                        {
                                            FinalList.Add(TempList[m]);
                                        }
                                    }

                                    // newSelectedIndex is the source subcat's selected book index,
                                    // not the paste target. The undo command stores it as PosInt.
                                    // It stays 0 if SelectedBookID is not found in BookOrder.
                                    for (int m = 0; m < allLibs.Libs[i].TopCats[j].SubCats[k].BookOrder.Count; m++)
                                    {
                                        if (allLibs.Libs[i].TopCats[j].SubCats[k].BookOrder[m].ID ==
                                            allLibs.Libs[i].TopCats[j].SubCats[k].SelectedBookID)
                                        {
                                            newSelectedIndex = m;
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

            // Open reader tabs for the moved books are closed before their files are released and
            // queued for deletion, so no tab keeps a handle on a path that is about to disappear.
            if (this.allControls.OpenedBookTabs != null && this.allControls.OpenedBookTabs.Count > 0)
            {
                for (int i = 0; i < ListP.Count; i++)
                {
                    for (int j = 0; j < this.allControls.OpenedBookTabs.Count; j++)
                    {
                        if (this.allControls.OpenedBookTabs[j].Tag != null 
                            && this.allControls.OpenedBookTabs[j].Tag.ToString() == ListP[i])
                        {
                            this.allControls.CloseBookTab(ListP[i]);

                            break;
                        }
                    }
                }
            }
            
            // Drops every queued index task and pending book or token for the old IDs, so
            // background indexing does not touch books that are being removed. Each list is
            // changed only under its own lock and scanned backwards so RemoveAt does not skip
            // entries.
            for (int i = 0; i < ListP.Count; i++)
            {
                string delID = ListP[i];

                if (delID != null)
                {
                    lock (BookMainWord.AddOrRemoveTaskLock)
                    {
                        if (BookMainWord.TaskList != null 
                            && BookMainWord.TaskList.Count > 0)
                        {
                            for (int p = BookMainWord.TaskList.Count - 1; p >= 0; p--)
                            {
                                if (BookMainWord.TaskList[p].IndexTaskType == IndexTask.TaskType.Index
                                    && BookMainWord.TaskList[p].BookToken != null
                                    && BookMainWord.TaskList[p].BookToken.indexBook != null
                                    && BookMainWord.TaskList[p].BookToken.indexBook.BookID == delID)
                                {
                                    BookMainWord.TaskList.RemoveAt(p);
                                }
                            }
                        }
                    }
                    
                    lock (mycode.PendingBooksLock)
                    {
                        if (mycode.PendingBooks.Count > 0)
                        {
                            for (int p = mycode.PendingBooks.Count - 1; p >= 0; p--)
                            {
                                if (mycode.PendingBooks[p].BookID == delID)
                                {
                                    mycode.PendingBooks.RemoveAt(p);
                                }
                            }
                        }
                    }

                    lock (mycode.PendingIndexTokensLock)
                    {
                        if (mycode.PendingIndexTokens.Count > 0)
                        {
                            for (int p = mycode.PendingIndexTokens.Count - 1; p >= 0; p--)
                            {
                                if (mycode.PendingIndexTokens[p].indexBook.BookID == delID)
                                {
                                    mycode.PendingIndexTokens.RemoveAt(p);
                                }
                            }
                        }
                    }
                }
            }
            
            //将移除的标签页对象加入待删除列表，由定时器进行删除操作
            for (int i = 0; i < FinalList.Count; i++)
            {
                BookData.BookItem removedItem = FinalList[i];
                string removedItemID = removedItem.BookID;
                // Order matters here. The book is flagged removed and its document released before
                // Save and ClearCache, so the saved state records the removal and no open handle
                // blocks the file deletion that follows.
                removedItem.IsRemoved = true;
                removedItem.ReleaseDocument();
                removedItem.Save();
                removedItem.ClearCache();

                // Clears any earlier pending removals for this ID before adding fresh ones, so
                // each ID carries only one set of entries with current time stamps.
                for (int j = mycode.FilesToRemove.Count - 1; j >= 0; j--)
                {
                    if (mycode.FilesToRemove[j].ID == removedItemID)
                    {
                        mycode.FilesToRemove.RemoveAt(j);
                    }
                }

                // Deletion is deferred. Entries in FilesToRemove are handled by
                // RemoveFilesTimer_Tick, and the background copy reads from these same source
                // paths. TimeTick records when each entry was queued.
                string filepath = mycode.PdfRootPath;

                filepath = System.IO.Path.Combine(filepath, removedItem.LibFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.TopCatFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.SubCatFolder);
                
                // 删除原pdf文档
                if (removedItem.FileName != null)
                {
                    // The pdf entry is added only when FileName is set. The xml file, the data
                    // directory and the two search entries are queued for every book.
                    filepath = System.IO.Path.Combine(filepath, removedItem.FileName);

                    RemoveFileInfo temp = new RemoveFileInfo();
                    temp.filename = filepath;
                    temp.ID = removedItemID;
                    temp.fileType = RemoveFileInfo.RemoveFileType.File;
                    // 记录时间
                    temp.TimeTick = DateTime.Now.Ticks;
                    
                    if (!mycode.FilesToRemove.Contains(temp))
                    {
                        // 加入系统变量，用来辅助删除
                        mycode.FilesToRemove.Add(temp);
                    }
                }

                // 删除原xml文档
                filepath = mycode.DataRootPath;

                filepath = System.IO.Path.Combine(filepath, removedItem.LibFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.TopCatFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.SubCatFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.BookID + ".xml");
                
                RemoveFileInfo temp1 = new RemoveFileInfo();
                temp1.filename = filepath;
                temp1.ID = removedItemID;
                temp1.fileType = RemoveFileInfo.RemoveFileType.File;
                // 记录时间
                temp1.TimeTick = DateTime.Now.Ticks;

                if (!mycode.FilesToRemove.Contains(temp1))
                {
                    // 加入系统变量，用来辅助删除
                    mycode.FilesToRemove.Add(temp1);
                }

                // 移除存储目录
                filepath = mycode.DataRootPath;

                filepath = System.IO.Path.Combine(filepath, removedItem.LibFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.TopCatFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.SubCatFolder);
                filepath = System.IO.Path.Combine(filepath, removedItem.BookID);
                
                RemoveFileInfo temp2 = new RemoveFileInfo();
                temp2.filename = filepath;
                temp2.ID = removedItemID;
                temp2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                // 记录时间
                temp2.TimeTick = DateTime.Now.Ticks;

                if (!mycode.FilesToRemove.Contains(temp2))
                {
                    // 加入系统变量，用来辅助删除
                    mycode.FilesToRemove.Add(temp2);
                }
                
                // SearchBook and SearchNoteBook entries carry no filename; they stand for removing
                // the book from the book and note search indexes by ID. DeletedBookIDs are updated
                // right away as well.
                RemoveFileInfo temp3 = new RemoveFileInfo();
                temp3.filename = null;
                temp3.ID = removedItemID;
                temp3.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                // 记录时间
                temp3.TimeTick = DateTime.Now.Ticks;

                if (!mycode.FilesToRemove.Contains(temp3))
                {
                    // 加入系统变量，用来辅助删除
                    mycode.FilesToRemove.Add(temp3);
                }

                if (!mycode.MyBookSearcher.DeletedBookIDs.Contains(removedItemID))
                {
                    // 记录已删除的书籍ID
                    mycode.MyBookSearcher.DeletedBookIDs.Add(removedItemID);
                }

                RemoveFileInfo temp4 = new RemoveFileInfo();
                temp4.filename = null;
                temp4.ID = removedItemID;
                temp4.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                // 记录时间
                temp4.TimeTick = DateTime.Now.Ticks;

                if (!mycode.FilesToRemove.Contains(temp4))
                {
                    // 加入系统变量，用来辅助删除
                    mycode.FilesToRemove.Add(temp4);
                }

                if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(removedItemID))
                {
                    SearchControl.MyNoteSearcher.DeletedBookIDs.Add(removedItemID);
                }

                // The timer is created once with a 5-second interval and restarted if it was
                // stopped, so queued removals are always processed.
                if (mycode.RemoveFilesTimer == null)
                {
                    mycode.RemoveFilesTimer = new DispatcherTimer();
                    mycode.RemoveFilesTimer.Interval = TimeSpan.FromSeconds(5);
                    mycode.RemoveFilesTimer.Tick += new EventHandler(mycode.RemoveFilesTimer_Tick);
                    mycode.RemoveFilesTimer.Start();
                }
                else if (!mycode.RemoveFilesTimer.IsEnabled)
                {
                    mycode.RemoveFilesTimer.IsEnabled = true;
                    mycode.RemoveFilesTimer.Start();
                }
            }
            
            // 准备数组
            List<string> existedbookIDs = new List<string>();
            // The destination is whatever library, top cat and subcat is currently selected. The
            // copied items and the background worker input both use these IDs.
            inputdata.SelectedLibID = this.allLibs.SelectedLibID;
            if (this.allLibs.SelectedLib != null)
            {
                // 操作对应的topcat
                inputdata.SelectedTopCatID = this.allLibs.SelectedLib.SelectedTopCatID;
                if (this.allLibs.SelectedLib.SelectedTopCat != null)
                {
                    // 操作对应的subcat
                    inputdata.SelectedSubCatID = this.allLibs.SelectedLib.SelectedTopCat.SelectedSubCatID;
                    if (this.allLibs.SelectedLib.SelectedTopCat.SelectedSubCat != null)
                    {
                        //只有被粘贴到的一个subcat中的book对象，需要预处理——名字和ID
                        for (int m = 0; m < allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.Books.Count; m++)
                        {
                            existedbookIDs.Add(allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.Books[m].BookID);

                            if (!ExistedNames.Contains(allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.Books[m].Name))
                            {
                                ExistedNames.Add(allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.Books[m].Name);
                            }
                        }
                    }
                }
            }
            
            //准备数组，逐个标签页循环处理名字和ID
            if (snapshotpairs != null && snapshotpairs.Count > 0)
            {
                for (int i = 0; i < snapshotpairs.Count; i++)
                {
                    string[] filePaths = new string[3];
                    string[] dataPaths = new string[3];
                    BookData.BookItem item = snapshotpairs[i];
                    // The old ID is kept before CreateNewID because the source data directory is
                    // named after it. The pasted copy lives under the new ID.
                    string oldID = item.BookID;
                    item.IsPasted = true;
                    item.CreateNewID(existedbookIDs);
                    item.LibID = this.allLibs.SelectedLibID;
                    item.LibFolder = this.allLibs.SelectedLibID;
                    if (this.allLibs.SelectedLib != null)
                    {
                        item.TopCatID = this.allLibs.SelectedLib.SelectedTopCatID;
                        item.TopCatFolder = this.allLibs.SelectedLib.SelectedTopCatID;
                        if (this.allLibs.SelectedLib.SelectedTopCat != null)
                        {
                            item.SubCatID = this.allLibs.SelectedLib.SelectedTopCat.SelectedSubCatID;
                            item.SubCatFolder = this.allLibs.SelectedLib.SelectedTopCat.SelectedSubCatID;
                        }
                    }
                    item.UpdatePaths();
                    item.Save();
                    // Each new ID is added to existedbookIDs so the next snapshot in this batch
                    // cannot pick the same one.
                    if (!existedbookIDs.Contains(item.BookID))
                    {
                        existedbookIDs.Add(item.BookID);
                    }
                    
                    // The files hold [source path, destination path, new BookID]. The source is
                    // built from the cut lib, topcat and subcat names plus OldFileName; the
                    // destination from the selected names plus the new FileName. Disk folders here
                    // use names, while the removal paths above use the Folder fields.
                    filePaths[0] = Path.Combine(mycode.PdfRootPath, 
                        Path.Combine(LibName, 
                        Path.Combine(topCatName, 
                        Path.Combine(subcatName, item.OldFileName))));
                    filePaths[1] = Path.Combine(mycode.PdfRootPath,
                        Path.Combine(allLibs.SelectedLib.LibName,
                        Path.Combine(allLibs.SelectedLib.SelectedTopCat.TopCatName,
                        Path.Combine(allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.SubCatName,
                        item.FileName))));
                    filePaths[2] = item.BookID;
                    inputdata.FileInfoPairs.Add(filePaths);

                    // The data directories hold [old-ID directory, new-ID directory, new BookID]
                    // for the background copy.
                    dataPaths[0] = Path.Combine(mycode.DataRootPath,
                        Path.Combine(LibName,
                        Path.Combine(topCatName,
                        Path.Combine(subcatName, oldID))));
                    dataPaths[1] = Path.Combine(mycode.DataRootPath,
                        Path.Combine(allLibs.SelectedLib.LibName,
                        Path.Combine(allLibs.SelectedLib.SelectedTopCat.TopCatName,
                        Path.Combine(allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.SubCatName,
                        item.BookID))));
                    dataPaths[2] = item.BookID;
                    inputdata.DataInfoPairs.Add(dataPaths);

                    // 重命名
                    item.Name = Utilities.FindNextName(item.Name, ExistedNames);

                    if (!ExistedNames.Contains(item.Name))
                    {
                        ExistedNames.Add(item.Name);
                    }

                    allLibs.SelectedLib.SelectedTopCat.SelectedSubCat.AddBook(item);
                }
            }
            else
            {
                // If no snapshot was found, nothing is pasted and the method returns early. The
                // cut state is not cleared then, and IsWorkingOnData stays set.
                return;
            }
            
            //移除内存中移除的book对象
            for (int i = 0; i < allLibs.Libs.Count; i++)
            {
                if (allLibs.Libs[i].LibID == CutLibID)
                {
                    //要先加载
                    allLibs.Libs[i].LoadTopCats();
                    
                    for (int j = 0; j < allLibs.Libs[i].TopCats.Count; j++)
                    {
                        if (allLibs.Libs[i].TopCats[j].TopCatID == CutTopCatID)
                        {
                            //先加载
                            allLibs.Libs[i].TopCats[j].LoadSubCats();

                            for (int k = 0; k < allLibs.Libs[i].TopCats[j].SubCats.Count; k++)
                            {
                                if (allLibs.Libs[i].TopCats[j].SubCats[k].SubCatID == CutSubCatID)
                                {
                                    // The originals are dropped from the source subcat in memory,
                                    // the GUI is refreshed, and the books are reloaded from disk.
                                    // The files themselves are still on disk until the timer
                                    // deletes them.
                                    for (int m = 0; m < ListP.Count; m++)
                                    {
                                        allLibs.Libs[i].TopCats[j].SubCats[k].RemoveBook(ListP[m]);
                                    }
                                    
                                    // 更新GUI
                                    this.allControls.RefreshSubCat(CutSubCatID);

                                    //重新加载
                                    allLibs.Libs[i].TopCats[j].SubCats[k].ReloadBooks();

                                    break;
                                }
                            }
                            break;
                        }
                    }

                    break;
                }
            }
            
            #region 首先加入指令堆栈，然后执行粘贴的异步操作，在完成这些操作的同时，保留副本

            try
            {
                // The snapshot copy is stored, then the undo command is queued before the async
                // copy starts, so the command stack holds this operation while the files are still
                // being written.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(snapshotpairs);
                }

                // IsWorkingOnFiles is raised here. It is presumably lowered once the worker
                // finishes, because nothing in this method resets it.
                FileCommandStack.IsWorkingOnFiles = true;
                //----------------构造一个剪切——粘贴命令item
                CutAndPasteBookCommandItem cutnpastecommanditem = new CutAndPasteBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, snapshotpairs, FinalList);

                cutnpastecommanditem.TabType = TabControlType.RightTabControl;
                // 设置标签页被粘贴的POSiTION
                cutnpastecommanditem.PosInt = newSelectedIndex;
                cutnpastecommanditem.CreatedTimeTick = DateTime.Now.Ticks;
                if (this.Tag != null)
                {
                    cutnpastecommanditem.TabControlID = this.Tag.ToString();
                    cutnpastecommanditem.TabItemID = this.Tag.ToString();
                }

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(cutnpastecommanditem);
                //----------------构造一个剪切——粘贴命令item
                if (CutAndPasteDirectoryBackgroundWorker == null)
                {
                    CutAndPasteDirectoryBackgroundWorker = new BackgroundWorker();
                    CutAndPasteDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(CutAndPasteDirectoryBackgroundWorker_DoWork);
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted);
                }

                // If the worker is already busy, this batch's inputdata is not run. The undo
                // command and in-memory changes still stand.
                if (!CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    if (!mycode.RunningWorkers.Contains(CutAndPasteDirectoryBackgroundWorker))
                    {
                        mycode.RunningWorkers.Add(CutAndPasteDirectoryBackgroundWorker);
                    }

                    CutAndPasteDirectoryBackgroundWorker.RunWorkerAsync(inputdata);
                    
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        // Loading signs are shown only when a worker was actually started.
                        mainWindow.IsLoadingData = true;
                        mainWindow.IsShowingLoadingSigns = true;
                        (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }
                }
            }
            catch
            {

            }
            #endregion

            //清空主窗口维护的标签页选中列表
            CustomTabItem.MultiSelectedCustomItem.Clear();
            // All three tab controls share the clipboard concept, so the cut/copy state of each is
            // cleared; a later paste cannot reuse stale IDs.
            RightTabItem.MultiSelectedRightItem.Clear();
            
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

        #endregion
        #endregion
    }
}
