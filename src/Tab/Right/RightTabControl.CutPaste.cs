/*
 * Moves the books listed in ToBeCutList from the sub category named by CutLibID, CutTopCatID and
 * CutSubCatID into the currently selected library's top and sub category, creating those two
 * levels first if they are missing. It takes snapshots of the matching books, closes their open
 * tabs, and purges pending entries for their IDs from three shared task lists under their locks.
 * It queues the originals' files, folders and search entries on a shared removal list drained by a
 * five-second DispatcherTimer. The snapshots get new IDs, file names and display names and are
 * added to the target sub category, and the originals are removed from memory. An undoable command
 * is then enqueued and a BackgroundWorker is given the old and new file and data paths. The
 * ordering matters: snapshots are taken before the originals are removed, and the command is
 * enqueued before the worker starts. Finally the cut and copy state is reset on this control,
 * CustomTabControl and LeftTabControl.
 */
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
            // Both references are taken lazily from the main window on first use, so the method
            // can run before they have been assigned.
            if (allLibs == null || allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            // This is checked a second time after the refresh; if either is still null the method
            // returns before any state has changed.
            if (allLibs == null || allControls == null)
            {
                return;
            }

            // All three controls are called or assigned below, so the method does nothing unless
            // every one of them is present.
            if (this.allControls.dfd967856dfg == null ||
                this.allControls.saddasdweqwewqeqwe == null ||
                this.allControls.dsfssdf34r23423 == null)
            {
                return;
            }

            List<dfsdfderew> snapshotpairs = new List<dfsdfderew>();
            BackGroundWorkerInputData inputdata = new BackGroundWorkerInputData();
            List<string> ExistedNames = new List<string>();
            // The data-working flag is raised before the first change, so it is already set while
            // the top and sub categories are being created.
            this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
            RightTabItem.MultiSelectedRightItem.Clear();
            // ListP holds each matched book ID (dsf3r3d) once. It drives the tab closing, the task
            // purge and the removal of the originals from the source sub category.
            List<string> ListP = new List<string>();
           
            // The paste target needs a current top category. When the selected library has none,
            // AddNewTopCat creates one, and the resulting current ID is then copied into the
            // control's Tag and sada5643543.
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 ||
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
            {
                // 必须建立一个新的顶目录
                this.allControls.dfd967856dfg.AddNewTopCat();

                this.allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                this.allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }
            
            // Only the first top category whose adfs234dfsdfd equals the current ID is handled. It
            // is loaded with fghfgh443rfgrnuy56tgh before its sub category list is counted, so the
            // count reflects loaded data.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == 
                    allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    // 先load一下，然后判断是否有subcat，没有的话，就建立一个
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    // The same rule applies one level down: with no sub categories or no current
                    // sub category ID, AddNewSubCat creates one, and its ID goes to the Tag and to
                    // dsfds86745vbcvcx.
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 ||
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
                    {
                        // 必须建立一个新的subcat
                        this.allControls.saddasdweqwewqeqwe.AddNewSubCat();
                        this.allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        this.allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                    }

                    break;
                }
            }
            
            if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }
            
            // These names come from the source library, top category and sub category. They are
            // assigned inside the nested search, so they are set whenever snapshotpairs gains an
            // entry, because books are only collected inside the innermost match.
            string LibName = null;
            string topCatName = null;
            string subcatName = null;
            // FinalList receives the original book objects in the order of their entries in
            // sdfsdf34dsfds. TempList holds the matched books that have not been placed yet.
            List<dfsdfderew> FinalList = new List<dfsdfderew>();
            List<dfsdfderew> TempList = new List<dfsdfderew>();
            // Index within sdfsdf34dsfds of the entry whose ID equals fdsg435hjghf56fgf. It stays
            // 0 if there is no such entry, and later becomes the command's PosInt.
            int newSelectedIndex = 0;
            // The search walks library, then top category, then sub category by the cut IDs,
            // loading each level first, and each level stops at its first match.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    LibName = allLibs.sdfer3wer[i].sdf3432gfsdf;
                    // 要先load
                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    
                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == CutTopCatID)
                        {
                            topCatName = allLibs.sdfer3wer[i].sdf34e23fds[j].sdfsd324dvcv3;
                            // 先load一下

                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == CutSubCatID)
                                {
                                    // 先load
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                    subcatName = allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfsgrd4534fdg56435fgfd;
                                    
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                    for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                    {
                                        // For each book whose dsf3r3d is in ToBeCutList, the
                                        // original goes into TempList, its snapshot from
                                        // afsaji324923989sdfjkjjksdjf93942 goes into
                                        // snapshotpairs, and its ID is added to ListP unless
                                        // already there.
                                        if (ToBeCutList.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d))
                                        {
                                            TempList.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m]);
                                            snapshotpairs.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].afsaji324923989sdfjkjjksdjf93942());
                                            if (!ListP.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d))
                                            {
                                                ListP.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d);
                                            }

                                            // The scan ends as soon as there are as many snapshots
                                            // as cut IDs. For example, with three IDs in
                                            // ToBeCutList, the third match stops the loop.
                                            if (snapshotpairs.Count == ToBeCutList.Count)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // The entries are walked in order, and each entry's ID is
                                    // looked up in TempList from the end. A hit gets Position m
                                    // and is moved to FinalList. For example, with entry IDs
                                    // [A,B,C,D] and TempList [D,B], B gets 1, then D gets 3,
                                    // giving FinalList [B,D].
                                    for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; m++)
                                    {
                                        for (int n = TempList.Count - 1; n >= 0; n--)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].ID == TempList[n].dsf3r3d)
                                            {
                                                // A book already placed is not moved again; only the
                                                // inner search for this entry ends.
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

                                        // Once every matched book has been placed, the remaining
                                        // entries are skipped.
                                        if (TempList.Count == 0)
                                        {
                                            break;
                                        }
                                    }

                                    // Books that have no entry in sdfsdf34dsfds are appended in
                                    // reverse TempList order and keep whatever Position they
                                    // already had.
                                    for (int m = TempList.Count - 1; m >= 0; m--)
                                    {
                                        if (!FinalList.Contains(TempList[m]))
                                        {
                                            FinalList.Add(TempList[m]);
                                        }
                                    }

                                    for (int m = 0; m < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; m++)
                                    {
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].ID ==
                                            allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf)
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

            // Each cut ID is compared with the Tag text of the items in sfsdrfsdfrerewr. On the
            // first item that matches, fdgfdgfd is called once with that ID.
            if (this.allControls.sfsdrfsdfrerewr != null && this.allControls.sfsdrfsdfrerewr.Count > 0)
            {
                for (int i = 0; i < ListP.Count; i++)
                {
                    for (int j = 0; j < this.allControls.sfsdrfsdfrerewr.Count; j++)
                    {
                        if (this.allControls.sfsdrfsdfrerewr[j].Tag != null 
                            && this.allControls.sfsdrfsdfrerewr[j].Tag.ToString() == ListP[i])
                        {
                            this.allControls.fdgfdgfd(ListP[i]);

                            break;
                        }
                    }
                }
            }
            
            // For each cut ID, pending work is purged from three shared lists, each under its own
            // lock. The loops run backwards so that RemoveAt does not shift the unvisited entries.
            for (int i = 0; i < ListP.Count; i++)
            {
                string delID = ListP[i];

                if (delID != null)
                {
                    // Only tasks of type Index whose BookToken.indexBook.dsf3r3d equals the ID are
                    // dropped; tasks of other types stay queued.
                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                    {
                        if (mdsiowoeroriee.TaskList != null 
                            && mdsiowoeroriee.TaskList.Count > 0)
                        {
                            for (int p = mdsiowoeroriee.TaskList.Count - 1; p >= 0; p--)
                            {
                                if (mdsiowoeroriee.TaskList[p].IndexTaskType == IndexTask.TaskType.Index
                                    && mdsiowoeroriee.TaskList[p].BookToken != null
                                    && mdsiowoeroriee.TaskList[p].BookToken.indexBook != null
                                    && mdsiowoeroriee.TaskList[p].BookToken.indexBook.dsf3r3d == delID)
                                {
                                    mdsiowoeroriee.TaskList.RemoveAt(p);
                                }
                            }
                        }
                    }
                    
                    // In this list the entries carry dsf3r3d directly, so every entry with that ID
                    // is removed.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            for (int p = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; p >= 0; p--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[p].dsf3r3d == delID)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(p);
                                }
                            }
                        }
                    }

                    // Here the match is made through each entry's indexBook.dsf3r3d.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                        {
                            for (int p = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; p >= 0; p--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[p].indexBook.dsf3r3d == delID)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(p);
                                }
                            }
                        }
                    }
                }
            }
            
            //将移除的标签页对象加入待删除列表，由定时器进行删除操作
            for (int i = 0; i < FinalList.Count; i++)
            {
                // Each original is flagged through fgfdgdfgfd and passed through three calls. Any
                // removal entries already queued for its ID are then dropped, so only the fresh
                // set built below remains for that ID.
                dfsdfderew removedItem = FinalList[i];
                string removedItemID = removedItem.dsf3r3d;
                removedItem.fgfdgdfgfd = true;
                removedItem.jkdfppo3por3kjldfksdf00342jdf00203();
                removedItem.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                removedItem.kd3ppdfsgkm2wfdsg345k34efjhns();

                for (int j = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; j >= 0; j--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[j].ID == removedItemID)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(j);
                    }
                }

                // The file path is the mcmnjernj3948dfjisjdkjj3s3d root plus the original's
                // kyuhj5efdrkj43234df23, jkhjhk54x45342543fdg3nyhj and jkhjg43543s435u6fhrf
                // folders.
                string filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

                filepath = System.IO.Path.Combine(filepath, removedItem.kyuhj5efdrkj43234df23);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjhk54x45342543fdg3nyhj);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjg43543s435u6fhrf);
                
                // 删除原pdf文档
                if (removedItem.gfhgf5645654fghgf != null)
                {
                    // A file entry is queued only when gfhgf5645654fghgf is set; the XML, folder
                    // and search entries below are queued regardless.
                    filepath = System.IO.Path.Combine(filepath, removedItem.gfhgf5645654fghgf);

                    RemoveFileInfo temp = new RemoveFileInfo();
                    temp.filename = filepath;
                    temp.ID = removedItemID;
                    temp.fileType = RemoveFileInfo.RemoveFileType.File;
                    // 记录时间
                    temp.TimeTick = DateTime.Now.Ticks;
                    
                    // The entry is added only when the list does not already contain an equal
                    // RemoveFileInfo. TimeTick marks when the entry was queued.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(temp))
                    {
                        // 加入系统变量，用来辅助删除
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(temp);
                    }
                }

                // 删除原xml文档
                filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                // The XML file sits under the asdfsajk3jkjisjdfij3jkjskdfs root in the same three
                // folders and is named after the book ID plus ".xml".
                filepath = System.IO.Path.Combine(filepath, removedItem.kyuhj5efdrkj43234df23);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjhk54x45342543fdg3nyhj);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjg43543s435u6fhrf);
                filepath = System.IO.Path.Combine(filepath, removedItem.dsf3r3d + ".xml");
                
                RemoveFileInfo temp1 = new RemoveFileInfo();
                temp1.filename = filepath;
                temp1.ID = removedItemID;
                temp1.fileType = RemoveFileInfo.RemoveFileType.File;
                // 记录时间
                temp1.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(temp1))
                {
                    // 加入系统变量，用来辅助删除
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(temp1);
                }

                // 移除存储目录
                filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                // The folder entry points to the directory named after the book ID under the same
                // data root, and it is queued as type Directory.
                filepath = System.IO.Path.Combine(filepath, removedItem.kyuhj5efdrkj43234df23);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjhk54x45342543fdg3nyhj);
                filepath = System.IO.Path.Combine(filepath, removedItem.jkhjg43543s435u6fhrf);
                filepath = System.IO.Path.Combine(filepath, removedItem.dsf3r3d);
                
                RemoveFileInfo temp2 = new RemoveFileInfo();
                temp2.filename = filepath;
                temp2.ID = removedItemID;
                temp2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                // 记录时间
                temp2.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(temp2))
                {
                    // 加入系统变量，用来辅助删除
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(temp2);
                }
                
                // The search entries carry no file name; only the ID and the type, SearchBook
                // here, identify them.
                RemoveFileInfo temp3 = new RemoveFileInfo();
                temp3.filename = null;
                temp3.ID = removedItemID;
                temp3.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                // 记录时间
                temp3.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(temp3))
                {
                    // 加入系统变量，用来辅助删除
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(temp3);
                }

                // The ID is also recorded once in debddsfe, next to the queued entries.
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(removedItemID))
                {
                    // 记录已删除的书籍ID
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(removedItemID);
                }

                // A second search entry, of type SearchNoteBook, is queued for the same ID.
                RemoveFileInfo temp4 = new RemoveFileInfo();
                temp4.filename = null;
                temp4.ID = removedItemID;
                temp4.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                // 记录时间
                temp4.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(temp4))
                {
                    // 加入系统变量，用来辅助删除
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(temp4);
                }

                // The ID is added once to the note searcher's DeletedBookIDs.
                if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(removedItemID))
                {
                    SearchControl.MyNoteSearcher.DeletedBookIDs.Add(removedItemID);
                }

                // The shared timer is created once, with a five-second interval and the
                // skjkksdjfiiiii399dsf8934sdf handler attached. If it exists but is stopped, it is
                // only restarted, so the handler is never attached twice.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
            }
            
            // 准备数组
            List<string> existedbookIDs = new List<string>();
            // Base names taken in the target folder, by its files and by its books, as the drop
            // onto a sub category collects them.
            List<string> takenNames = new List<string>();
            // The worker input targets the selected library, and its top and sub category when
            // present.
            inputdata.SelectedLibID = this.allLibs.sdfsdf32343232sdf32;
            if (this.allLibs.dsfoo32ro32o90s3 != null)
            {
                // 操作对应的topcat
                inputdata.SelectedTopCatID = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                if (this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    // 操作对应的subcat
                    inputdata.SelectedSubCatID = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                    // Taken names and IDs are collected only when ghdfg4534fgfdd is set. Otherwise
                    // existedbookIDs, takenNames and ExistedNames stay empty.
                    if (this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                    {
                        // The file names in the target folder on disk are added without their
                        // extensions. The folder is mcmnjernj3948dfjisjdkjj3s3d, then
                        // sdf3432gfsdf, sdfsd324dvcv3 and dfsgrd4534fdg56435fgfd. Any exception
                        // while listing the folder leaves only the book names collected below.
                        try
                        {
                            foreach (System.IO.FileInfo fi in new System.IO.DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3,
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd)))).GetFiles())
                                takenNames.Add(Path.GetFileNameWithoutExtension(fi.Name));
                        }
                        catch { }
                        //只有被粘贴到的一个subcat中的book对象，需要预处理——名字和ID
                        for (int m = 0; m < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count; m++)
                        {
                            // Each target book contributes its file base name, its ID for the
                            // re-ID step, and its sdfsdfe once to ExistedNames.
                            takenNames.Add(Path.GetFileNameWithoutExtension(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[m].gfhgf5645654fghgf));
                            existedbookIDs.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[m].dsf3r3d);

                            if (!ExistedNames.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[m].sdfsdfe))
                            {
                                ExistedNames.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[m].sdfsdfe);
                            }
                        }
                    }
                }
            }
            
            //准备数组，逐个标签页循环处理名字和ID
            if (snapshotpairs != null && snapshotpairs.Count > 0)
            {
                // Each snapshot is re-homed in turn, and the lists are updated as it goes, so a
                // later snapshot sees the names and IDs that earlier ones took.
                for (int i = 0; i < snapshotpairs.Count; i++)
                {
                    string[] filePaths = new string[3];
                    string[] dataPaths = new string[3];
                    dfsdfderew item = snapshotpairs[i];
                    // The ID is read before sdfsji3249839809dsjjfikjj32894dsfs, which receives the
                    // existing IDs and may replace it. The old value is still needed for
                    // dataPaths[0].
                    string oldID = item.dsf3r3d;
                    item.sdfsji3249839809dsjjfikjj32894dsfs(existedbookIDs);
                    // Both the fgfdgdfgfddf and kyuhj5efdrkj43234df23 fields are set to the
                    // selected library ID. The top and sub category fields below are paired the
                    // same way.
                    item.fgfdgdfgfddf = this.allLibs.sdfsdf32343232sdf32;
                    item.kyuhj5efdrkj43234df23 = this.allLibs.sdfsdf32343232sdf32;
                    if (this.allLibs.dsfoo32ro32o90s3 != null)
                    {
                        item.ghjntytyertre = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        item.jkhjhk54x45342543fdg3nyhj = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            item.ghfghfg545 = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            item.jkhjg43543s435u6fhrf = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        }
                    }
                    // A file name taken in the target gets the next free one, kept in FileName,
                    // so the worker never deletes another book's PDF or the source itself.
                    string baseName = Path.GetFileNameWithoutExtension(item.gfhgf5645654fghgf);
                    // The name check ignores case. For example, if takenNames holds "Report" and
                    // the file is "report.pdf", gfhfghfghg receives FindNextName("report",
                    // takenNames, true) followed by ".pdf".
                    if (baseName != null && takenNames.Exists(n => string.Equals(n, baseName, StringComparison.OrdinalIgnoreCase)))
                        item.gfhfghfghg = Utilities.FindNextName(baseName, takenNames, true) + Path.GetExtension(item.gfhgf5645654fghgf);
                    // The current base name is recorded, so a later book in the same batch with
                    // the same name is also checked against it.
                    takenNames.Add(Path.GetFileNameWithoutExtension(item.gfhgf5645654fghgf));
                    item.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                    // The possibly new ID is recorded, so the next snapshot's re-ID call treats it
                    // as taken.
                    if (!existedbookIDs.Contains(item.dsf3r3d))
                    {
                        existedbookIDs.Add(item.dsf3r3d);
                    }
                    
                    // The files hold [source path, destination path, new BookID]. The source is
                    // built from the cut lib, topcat and subcat folders plus OldFileName; the
                    // destination from the selected folders plus the new FileName, the same
                    // Folder fields the removal paths above use.
                    filePaths[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, 
                        Path.Combine(LibName, 
                        Path.Combine(topCatName, 
                        Path.Combine(subcatName, item.adfsji234i23uidf9834892ijdf))));
                    // The destination is the selected folders plus gfhgf5645654fghgf, read after
                    // the rename step above.
                    filePaths[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd,
                        item.gfhgf5645654fghgf))));
                    // Slot 2 carries the book's current ID, which the worker receives with the
                    // path pair.
                    filePaths[2] = item.dsf3r3d;
                    inputdata.FileInfoPairs.Add(filePaths);

                    // The data folders are named by ID: the old ID under the cut location and the
                    // new ID under the target, both beneath asdfsajk3jkjisjdfij3jkjskdfs.
                    dataPaths[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                        Path.Combine(LibName,
                        Path.Combine(topCatName,
                        Path.Combine(subcatName, oldID))));
                    dataPaths[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3,
                        Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd,
                        item.dsf3r3d))));
                    dataPaths[2] = item.dsf3r3d;
                    inputdata.DataInfoPairs.Add(dataPaths);

                    // 重命名
                    item.sdfsdfe = Utilities.FindNextName(item.sdfsdfe, ExistedNames);

                    if (!ExistedNames.Contains(item.sdfsdfe))
                    {
                        ExistedNames.Add(item.sdfsdfe);
                    }

                    // The re-homed snapshot is added to the target sub category's in-memory list.
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dsgdf43543fgfd(item);
                }
            }
            else
            {
                // With no matched books there is nothing to move. The method returns, and this
                // path leaves the cut and copy state uncleared.
                return;
            }
            
            //移除内存中移除的book对象
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                // The source sub category is found again, and each original is removed by ID
                // through dgf43dfg435324fdgd. After that the GUI is updated for CutSubCatID and
                // the sub category is reloaded.
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    //要先加载
                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    
                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == CutTopCatID)
                        {
                            //先加载
                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == CutSubCatID)
                                {
                                    for (int m = 0; m < ListP.Count; m++)
                                    {
                                        allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dgf43dfg435324fdgd(ListP[m]);
                                    }
                                    
                                    // 更新GUI
                                    this.allControls.dfgdfg4534(CutSubCatID);

                                    //重新加载
                                    allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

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
                // The snapshots are passed to CopySnapshot only when mySnapShots exists.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(snapshotpairs);
                }

                // The file-command flag is raised before the command is built and enqueued.
                FileCommandStack.IsWorkingOnFiles = true;
                //----------------构造一个剪切——粘贴命令item
                CutAndPasteBookCommandItem cutnpastecommanditem = new CutAndPasteBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, snapshotpairs, FinalList);

                // The command records the tab type, the paste position taken from
                // newSelectedIndex, and its creation time.
                cutnpastecommanditem.TabType = TabControlType.RightTabControl;
                // 设置标签页被粘贴的POSiTION
                cutnpastecommanditem.PosInt = newSelectedIndex;
                cutnpastecommanditem.CreatedTimeTick = DateTime.Now.Ticks;
                // The control's Tag text is used for both TabControlID and TabItemID, and both
                // stay unset when Tag is null.
                if (this.Tag != null)
                {
                    cutnpastecommanditem.TabControlID = this.Tag.ToString();
                    cutnpastecommanditem.TabItemID = this.Tag.ToString();
                }

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(cutnpastecommanditem);
                //----------------构造一个剪切——粘贴命令item
                // A new worker is made when none exists or the last one is still busy.
                if (CutAndPasteDirectoryBackgroundWorker == null || CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    // A busy worker is replaced by a new one wired to this class's DoWork and
                    // RunWorkerCompleted handlers. This lets overlapping batches each run on their
                    // own worker.
                    CutAndPasteDirectoryBackgroundWorker = new BackgroundWorker();
                    CutAndPasteDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(CutAndPasteDirectoryBackgroundWorker_DoWork);
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted);
                }

                // The worker chosen above is idle, so this batch's inputdata is run by it.
                if (!CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    // The worker is registered once in the shared sdfaji34ijdsfs list.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(CutAndPasteDirectoryBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(CutAndPasteDirectoryBackgroundWorker);
                    }

                    // The inputdata object is handed to DoWork, which receives it as e.Argument.
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerAsync(inputdata);
                    
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        // Two static flags are raised before StartLoadingSigns is called, and only
                        // when the main window is a mainWindow.
                        mainWindow.fdoeroweosdfjoerwo = true;
                        mainWindow.sifwoeroweosdf = true;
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
            // Multi-selection is cleared on both tab item types. Any exception in the region above
            // is swallowed, so this clearing still runs.
            RightTabItem.MultiSelectedRightItem.Clear();
            
            // The cut and copy state is reset on all three control types, so no pending cut or
            // copy remains after the paste.
            IsThereACopy = false;
            IsThereACut = false;
            ToBeCutList.Clear();
            ToBeCopiedList.Clear();
            // The cut location IDs are cleared, so a further paste finds no source library and
            // collects no books.
            CutLibID = null;
            CutTopCatID = null;
            CutSubCatID = null;
            // Only the flags and lists of CustomTabControl and LeftTabControl are reset; the cut
            // location IDs cleared above belong to this control alone.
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
