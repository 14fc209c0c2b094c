/*
 * Implements an undoable removal of a batch of fds43r45342dd entries that share one entry of
 * allLibs.sdfer3wer. The constructor marks each entry, adds its ID to the shared set
 * jsdfkjik93984329sfdj3fdsd and drops its snapshots. Redo repeats the marking on the instances the
 * library holds, queues RemoveFileInfo entries in sdfajkj324993osoo3s and starts a five-second
 * DispatcherTimer whose Tick handler is skjkksdjfiiiii399dsf8934sdf. It also removes each entry's
 * tab and records that tab's index. Undo walks the batch the other way, dequeues those entries,
 * hands each object back to the library and reinserts its tab at the stored index. Both methods
 * then reselect the current child, note and page, refresh snapshots and search results, and call
 * sfajk3j249ifsokk3jkd9fisfs; they touch WPF controls and so must run on the UI thread.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Threading;

using SyleVia.BookData;

namespace SyleVia.Controls
{
    /// <summary>
    /// 删除目录处理工具
    /// </summary>
    public class RemoveTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// 位置 
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// 恢复的项
        /// </summary>
        private List<fds43r45342dd> UndoTopCats = new List<fds43r45342dd>();

        /// <summary>
        /// 创建一个删除目录指令的对象
        /// </summary>
        /// <param name="commandStack"></param>
        /// <param name="lst"></param>
        public RemoveTopCatCommandItem(FileCommandStack commandStack, List<fds43r45342dd> lst)
            : base(commandStack)
        {
            // Copies lst so later changes to the caller's list do not change the batch; Redo later
            // overwrites entries of this copy with the library's own instances, and Undo reads the
            // tab index Redo stored on them.
            UndoTopCats = new List<fds43r45342dd>(lst);
            RedoHint = Resources.Languages.Strings.RedoFileRemove;
            UndoHint = Resources.Languages.Strings.UndoFileRemove;
            // Collects the IDs returned by every entry's dghgfd5677876hjhg44545655 so their
            // snapshots can be dropped in a single RemoveSnapshot call after the loop.
            List<string> delIDs = new List<string>();
            for (int i = 0; i < lst.Count; i++)
            {
                List<string> tmpDelIDs = lst[i].dghgfd5677876hjhg44545655();
                // A null or empty result adds nothing, so a batch whose entries return no IDs
                // never reaches RemoveSnapshot.
                if (tmpDelIDs != null && tmpDelIDs.Count > 0)
                {
                    delIDs.AddRange(tmpDelIDs);
                }
                // The shared set makes the marking idempotent: an entry whose adfs234dfsdfd is
                // null or already in jsdfkjik93984329sfdj3fdsd is not marked again, so two entries
                // in lst with the same ID are marked once.
                if (lst[i].adfs234dfsdfd != null && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(lst[i].adfs234dfsdfd))
                {
                    lst[i].gfhfg67546ghth4();
                    // asdf32fgdsfgfd is set to true between the two calls; Undo sets it back to
                    // false and removes the ID from the set again.
                    lst[i].asdf32fgdsfgfd = true;
                    lst[i].sfgsdf435438656gh435();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(lst[i].adfs234dfsdfd);
                }
            }
            // Snapshots are dropped only when at least one ID was collected and the main window
            // has a snapshot store.
            if (delIDs.Count > 0 && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(delIDs);
            }
        }

        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="newitem"></param>
        /// <returns></returns>
        public override bool Merge(FileCommandItem newitem)
        {
            // Always reports that newitem cannot be merged, whatever its type or content.
            return false;
        }

        /// <summary>
        /// 重执行
        /// </summary>
        public override void Redo()
        {
            // Everything is skipped when _commandStack is null, including the final
            // sfajk3j249ifsokk3jkd9fisfs call.
            if (_commandStack != null)
            {
                // pdfID and the curr values gather what dfsdfrwerwe needs after the loop; any
                // value not reached stays null or 0 and is passed on as is.
                string pdfID = null;
                string selID = null;
                //用于选择
                string currID = null;
                string currNoteID = null;
                string currPageID = null;
                int currNotePage = 0;
                List<string> delIDs = new List<string>();

                // Nothing is removed unless the main window is a mainWindow with allLibs and the
                // batch holds at least one entry; the UI refresh below is skipped too.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTopCats.Count > 0)
                {
                    adsdsae21q323 libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Only the first entry's sdfsd32432ffd is read, so the whole batch is looked
                    // up in the sdf34e23fds list of a single library entry.
                    pdfID = UndoTopCats[0].sdfsd32432ffd;

                    fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here also skips the final sfajk3j249ifsokk3jkd9fisfs call, whereas
                    // a failed condition above still reaches it.
                    if (pdfID == null || controls == null)
                    {
                        return;
                    }

                    if (pdfID != null)
                    {
                        // Linear search of sdfer3wer by dsfsfsdf; the break at the end of the
                        // match block stops at the first match, so only one library entry is
                        // changed.
                        for (int i = 0; i < libs.sdfer3wer.Count; i++)
                        {
                            if (libs.sdfer3wer[i].dsfsfsdf == pdfID)
                            {
                                // kjfgh34fgdhhgf runs only while sdfsdfsd is false, and always
                                // before sdf34e23fds is searched.
                                if (!libs.sdfer3wer[i].sdfsdfsd)
                                {
                                    libs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                // sdfsdf32343232sdf32 is set to pdfID before dsfaszxcv232dsd runs,
                                // and both happen before any entry is touched.
                                libs.sdfsdf32343232sdf32 = pdfID;
                                libs.dsfaszxcv232dsd();
                                // Walks the batch from last to first and records each tab's index
                                // before removing it, so Undo, going first to last, inserts
                                // against the same list states. Example: tabs [A, B, C] and batch
                                // [A, C]: C goes at 2 giving [A, B], then A at 0 giving [B]; Undo
                                // puts A at 0 giving [A, B], then C at 2 giving [A, B, C].
                                for (int j = UndoTopCats.Count - 1; j >= 0; j--)
                                {
                                    selID = UndoTopCats[j].adfs234dfsdfd;
                                    // An ID with no match in sdf34e23fds leaves its batch entry as
                                    // it was, with nothing queued, no tab removed and its
                                    // sdfsdf32432 unchanged.
                                    for (int k = 0; k < libs.sdfer3wer[i].sdf34e23fds.Count; k++)
                                    {
                                        if (libs.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == selID)
                                        {
                                            //加载子目录
                                            if (!libs.sdfer3wer[i].sdf34e23fds[k].hb4523dsdfds)
                                            {
                                                // fghfgh443rfgrnuy56tgh runs only while hb4523dsdfds
                                                // is false, before the entry is marked.
                                                libs.sdfer3wer[i].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                            }

                                            libs.sdfer3wer[i].sdf34e23fds[k].asdf32fgdsfgfd = true;
                                            libs.sdfer3wer[i].sdf34e23fds[k].gfhfg67546ghth4();

                                            fds43r45342dd topCat = libs.sdfer3wer[i].sdf34e23fds[k];
                                            // Replaces the batch entry with the object the library
                                            // holds, so Undo later hands back and updates that
                                            // instance rather than the one given to the
                                            // constructor.
                                            UndoTopCats[j] = topCat;
                                            topCat.sfgsdf435438656gh435();



                                            List<string> tmpDelIDs = new List<string>();
                                            // The empty list is replaced at once by the returned
                                            // list, which may be null; the null check below covers
                                            // that.
                                            tmpDelIDs = topCat.dghgfd5677876hjhg44545655();
                                            if (tmpDelIDs != null && tmpDelIDs.Count > 0)
                                            {
                                                delIDs.AddRange(tmpDelIDs);
                                            }

                                            // The Contains check keeps the set free of duplicates
                                            // when the constructor or an earlier Redo already
                                            // added this ID.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(selID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(selID);
                                            }

                                            // Only the first control in dfgdf345435 whose Tag
                                            // string equals selID is reset, and clearing its Tag
                                            // stops it from matching this ID again.
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int v = 0; v < controls.dfgdf345435.Count; v++)
                                                {
                                                    if (controls.dfgdf345435[v].Tag != null && controls.dfgdf345435[v].Tag.ToString() == selID)
                                                    {
                                                        controls.dfgdf345435[v].IsWorkingOnBackgroundUI = false;
                                                        controls.dfgdf345435[v].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }

                                            // Drops entries queued for this ID by an earlier Redo,
                                            // walking backward so RemoveAt does not skip the next
                                            // element; the five entries added below then replace
                                            // them with fresh TimeTick values.
                                            for (int v = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; v >= 0; v--)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[v].ID == selID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(v);
                                                }
                                            }

                                            #region 顶级目录的重新创建索引文件夹  
                                            // The first directory is mcmnjernj3948dfjisjdkjj3s3d
                                            // combined with the entry's sdafsad243523dfdfs and
                                            // sdfsd324dvcv3 values.
                                            string path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                            path = System.IO.Path.Combine(path, topCat.sdafsad243523dfdfs);
                                            path = System.IO.Path.Combine(path, topCat.sdfsd324dvcv3);
                                            //加这个文件夹到列表        
                                            RemoveFileInfo removeItem = new RemoveFileInfo();
                                            removeItem.filename = path;
                                            removeItem.ID = selID; //用DispatcherTimer来实现一个5s的，在按undo或者redo的时候，清空ID，再如果5s后没有重新加载的话，就真的清空掉吧，             
                                            removeItem.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            // TimeTick stores the queue time in DateTime ticks,
                                            // that is units of 100 nanoseconds.
                                            removeItem.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeItem))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeItem);
                                            }
                                            #endregion

                                            #region 子目录的文件夹
                                            // The XML file is named after the ID itself: an ID of
                                            // a1 gives asdfsajk3jkjisjdfij3jkjskdfs, then
                                            // sdafsad243523dfdfs, then a1.xml.
                                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            path = System.IO.Path.Combine(path, topCat.sdafsad243523dfdfs);
                                            path = System.IO.Path.Combine(path, topCat.adfs234dfsdfd + ".xml");
                                            RemoveFileInfo removeItem3 = new RemoveFileInfo();
                                            removeItem3.filename = path;
                                            removeItem3.ID = selID;
                                            removeItem3.fileType = RemoveFileInfo.RemoveFileType.File;
                                            removeItem3.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeItem3))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeItem3);
                                            }

                                            // The second directory uses the same two parts as the
                                            // first one but under asdfsajk3jkjisjdfij3jkjskdfs.
                                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            path = System.IO.Path.Combine(path, topCat.sdafsad243523dfdfs);
                                            path = System.IO.Path.Combine(path, topCat.sdfsd324dvcv3);
                                            //加这个文件夹到列表        
                                            RemoveFileInfo removeItem2 = new RemoveFileInfo();
                                            removeItem2.filename = path;
                                            removeItem2.ID = selID;
                                            removeItem2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            removeItem2.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeItem2))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeItem2);
                                            }

                                            // The SearchTopCat and SearchNoteTopCat entries carry
                                            // no filename; only their ID and type set them apart.
                                            RemoveFileInfo removeItem4 = new RemoveFileInfo();
                                            removeItem4.filename = null;
                                            removeItem4.ID = selID;
                                            removeItem4.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                                            removeItem4.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeItem4))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeItem4);
                                            }

                                            // sdfsdferwe and MyNoteSearcher.DeletedTopCatIDs gain
                                            // the ID here and lose it in Undo; the Contains checks
                                            // keep each ID once.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(selID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(selID);
                                            }

                                            RemoveFileInfo removeItem5 = new RemoveFileInfo();
                                            removeItem5.filename = null;
                                            removeItem5.ID = selID;
                                            removeItem5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                                            removeItem5.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeItem5))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeItem5);
                                            }

                                            if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(selID))
                                            {
                                                SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(selID);
                                            }
                                            #endregion

                                            //5s后才真正清空
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                            {
                                                // The timer is created once and reused, and its Tick
                                                // handler is attached only here, so repeated Redo
                                                // calls never attach it twice.
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5.0);
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }
                                            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                            {
                                                // A stopped timer is re-enabled and started; a
                                                // running one is left alone, so its next tick comes
                                                // at the end of its current interval rather than
                                                // five seconds after this Redo.
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }

                                            // dsfsdf32fhfdg receives selID and rte4rtertre runs
                                            // after the queue and sets are updated, but before the
                                            // tab is removed.
                                            libs.sdfer3wer[i].dsfsdf32fhfdg(selID);
                                            libs.sdfer3wer[i].rte4rtertre();

                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int v = 0; v < controls.sfsf3werwerew.Count; v++)
                                                {
                                                    SyleVia.Tab.Left.LeftTabControl myTabTc = controls.sfsf3werwerew[v];
                                                    // Only the first tab control tagged with pdfID is
                                                    // searched; the break after its item loop ends the
                                                    // search even when no tab matched selID.
                                                    if (myTabTc != null && myTabTc.Tag != null && myTabTc.Tag.ToString() == pdfID)
                                                    {
                                                        for (int w = 0; w < myTabTc.Items.Count; w++)
                                                        {
                                                            SyleVia.Tab.Left.LeftTabItem tabItem = myTabTc.Items[w] as SyleVia.Tab.Left.LeftTabItem;
                                                            if (tabItem != null && tabItem.Tag != null && tabItem.Tag.ToString() == selID)
                                                            {
                                                                // PosInt is overwritten by every removed tab, so
                                                                // after the loop it holds the index for the last
                                                                // entry processed, UndoTopCats[0] when that one has
                                                                // a tab, while sdfsdf32432 keeps each entry's own
                                                                // index for Undo.
                                                                PosInt = w;
                                                                UndoTopCats[j].sdfsdf32432 = w;
                                                                // IsWorkingOnData is true only for the duration of
                                                                // RemoveAt and is cleared right after it.
                                                                myTabTc.IsWorkingOnData = true;
                                                                myTabTc.Items.RemoveAt(w);
                                                                myTabTc.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    }
                                                }
                                            }

                                            // Stops scanning sdf34e23fds after the first match, so
                                            // a duplicated ID in that list is handled once.
                                            break;
                                        }
                                    }
                                }

                                // Reselection chain: each level is read only when its parent is
                                // non-null, and a null level breaks out of the library loop with
                                // deeper values left as they are. For example, a null
                                // dsfsdfs33qdcgdfds leaves currNoteID and currPageID null and
                                // currNotePage 0.
                                currID = libs.sdfer3wer[i].y4543dsfs3432dfd;
                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds == null)
                                {
                                    break;
                                }

                                // fghfgh443rfgrnuy56tgh is called before adf4ygfgh54fg is read,
                                // just as dfgshgddfgd is called before fdsg435hjghf56fgf is read.
                                libs.sdfer3wer[i].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                currNoteID = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null)
                                {
                                    break;
                                }

                                libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                currPageID = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;

                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf == null)
                                {
                                    break;
                                }

                                currNotePage = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                break;
                            }
                        }
                    }
                    // Unlike the constructor, RemoveSnapshot is called here even when delIDs is
                    // empty.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(delIDs);
                    }


                     

                    // dfsdfrwerwe receives the collected values; if no library entry matched
                    // pdfID, everything except pdfID is still null or 0.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(pdfID, currID, currNoteID, currPageID, currNotePage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currPageID;

                        //重新选择NOTE数据，这样的话思维导图就会被更新了。。。。。。。。。。。。。。。
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                           
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }

                        // RefreshItems runs after RemoveSnapshot has been given delIDs and after
                        // the note has been reselected.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        //刷新搜索数据结果
                        try
                        {
                            //清除搜索结果数据
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            // Exceptions from this block and from the Clear call above are
                            // swallowed by the empty catch, so the rest of Redo still runs.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();


                                
                                
                            }
                        }
                        catch { }
                    }
                }
               
                // Runs after every Redo that passes the _commandStack check, except after the
                // early return for a null pdfID or controls.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        public override void Undo()
        {
            // As in Redo, nothing at all happens when _commandStack is null.
            if (_commandStack != null)
            {
                string pdfID = null;         
                //用于选择
                string currID = null;        //不为null时，先选择一个Child
                string currNoteID = null;
                string currPageID = null;
                int currNotePage = 0;
                List<string> delIDs = new List<string>();

                fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;
                // Requires a mainWindow with allControls and allLibs and a non-empty batch;
                // otherwise only sfajk3j249ifsokk3jkd9fisfs runs.
                if ((Application.Current.MainWindow is mainWindow) && controls != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTopCats.Count > 0)
                {
                    adsdsae21q323 libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // As in Redo, only the first entry's sdfsd32432ffd picks the library entry; a
                    // null value skips the restore loop but still reaches ReinstallSnapshot and
                    // dfsdfrwerwe with null IDs.
                    pdfID = UndoTopCats[0].sdfsd32432ffd;
                    if (pdfID != null)
                    {
                        //确保所有的都被加载过了
                        for (int i = 0; i < libs.sdfer3wer.Count; i++)
                        {
                            if (libs.sdfer3wer[i].dsfsfsdf == pdfID)
                            {
                                // Same preparation as Redo: kjfgh34fgdhhgf while sdfsdfsd is
                                // false, then sdfsdf32343232sdf32 and dsfaszxcv232dsd, before any
                                // entry is restored.
                                if (!libs.sdfer3wer[i].sdfsdfsd)
                                {
                                    libs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                libs.sdfsdf32343232sdf32 = pdfID;
                                libs.dsfaszxcv232dsd();
                                // The reverse of Redo's order is used, and each entry is restored
                                // at the position Redo stored for it.
                                for (int j = 0; j < UndoTopCats.Count; j++)
                                {
                                    string selID = UndoTopCats[j].adfs234dfsdfd;

                                    // oldIndex is the tab index Redo stored in sdfsdf32432; an
                                    // entry Redo never found keeps whatever value it already had,
                                    // and that value is clamped below.
                                    int oldIndex = UndoTopCats[j].sdfsdf32432;
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int v = 0; v < controls.dfgdf345435.Count; v++)
                                        {
                                            // Resets the matching control in the same way Redo
                                            // does, so a control still tagged with this ID is
                                            // released.
                                            if (controls.dfgdf345435[v].Tag != null && controls.dfgdf345435[v].Tag.ToString() == selID)
                                            {
                                                controls.dfgdf345435[v].IsWorkingOnBackgroundUI = false;
                                                controls.dfgdf345435[v].Tag = null;
                                                break;
                                            }
                                        }
                                    }

                                    // Taking the ID out of jsdfkjik93984329sfdj3fdsd lets a later
                                    // constructor or Redo mark the entry again.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(selID))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Remove(selID);
                                    }

                                    fds43r45342dd topCat = UndoTopCats[j];
                                    // Clearing asdf32fgdsfgfd reverses the true value set by the
                                    // constructor and by Redo.
                                    topCat.asdf32fgdsfgfd = false;

                                    List<string> tmpDelIDs = new List<string>();
                                    // The IDs gathered here go to ReinstallSnapshot after the
                                    // loop, mirroring RemoveSnapshot in Redo.
                                    tmpDelIDs = topCat.dghgfd5677876hjhg44545655();
                                    if (tmpDelIDs != null && tmpDelIDs.Count > 0)
                                    {
                                        delIDs.AddRange(tmpDelIDs);
                                    }
                                    
                                    // Removes every queued RemoveFileInfo for this ID, meaning
                                    // both directories, the XML file and the two search entries;
                                    // it walks backward so RemoveAt does not skip elements.
                                    for (int v = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; v >= 0; v--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[v].ID == topCat.adfs234dfsdfd)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(v);
                                        }
                                    }

                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(selID))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Remove(selID);
                                    }

                                    // After this the ID is in neither sdfsdferwe nor
                                    // DeletedTopCatIDs, matching the state before Redo added it.
                                    if (SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(selID))
                                    {
                                        SearchControl.MyNoteSearcher.DeletedTopCatIDs.Remove(selID);
                                    }

                                    // j56453srted receives topCat and y4543dsfs3432dfd becomes its
                                    // ID; because this repeats for each entry, the last entry in
                                    // the batch is the one currID reads after the loop.
                                    libs.sdfer3wer[i].j56453srted(topCat);
                                    libs.sdfer3wer[i].y4543dsfs3432dfd = topCat.adfs234dfsdfd;
                                    // These three calls run on topCat only after the library entry
                                    // has received it and its ID.
                                    topCat.sfgd43gh565j54();
                                    topCat.fhfg546hggfh5654gfg();
                                    topCat.gfhd9j564fg59776f3(); //刷新菜单

                                    // rte4rtertre runs once per restored entry, before its tab is
                                    // inserted.
                                    libs.sdfer3wer[i].rte4rtertre();

                                    if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int v = 0; v < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; v++)
                                        {
                                            SyleVia.Tab.Left.LeftTabControl myTabTc = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[v];
                                            if (myTabTc != null && myTabTc.Tag != null && myTabTc.Tag.ToString() == pdfID)
                                            {
                                                PosInt = Math.Max(0, Math.Min(PosInt, myTabTc.Items.Count));
                                                // oldIndex is clamped to 0 through Items.Count so
                                                // AddNewItem gets an index in range: a stored 5 with
                                                // 3 items becomes 3 and appends, and a negative
                                                // value becomes 0.
                                                oldIndex = Math.Max(0, Math.Min(oldIndex, myTabTc.Items.Count));
                                                // IsWorkingOnData is true only around AddNewItem,
                                                // mirroring the removal in Redo.
                                                myTabTc.IsWorkingOnData = true;
                                                myTabTc.AddNewItem(topCat, oldIndex);
                                                myTabTc.IsWorkingOnData = false;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // The same reselection chain as in Redo follows; currID is the ID
                                // of the last entry restored, and a null level stops the chain.
                                currID = null;

                                if (libs.sdfer3wer[i] == null)
                                {
                                    break;
                                }

                                currID = libs.sdfer3wer[i].y4543dsfs3432dfd;
                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds == null)
                                {
                                    break;
                                }

                                libs.sdfer3wer[i].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                currNoteID = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null)
                                {
                                    break;
                                }

                                libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                currPageID = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;

                                if (libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf == null)
                                {
                                    break;
                                }

                                currNotePage = libs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                break;
                            }
                        }
                    }
                    // ReinstallSnapshot receives the IDs gathered in the loop, which may be an
                    // empty list.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(delIDs);
                    }

                    
                    // Same refresh as in Redo: reselect, store currPageID, reload the note,
                    // refresh snapshots and clear search results.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(pdfID, currID, currNoteID, currPageID, currNotePage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currPageID;


                        //重新选择NOTE数据，这样的话思维导图就会被更新了。。。。。。。。。。。。。。。
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {                        
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        //刷新搜索数据结果
                        try
                        {
                            //清除搜索结果数据
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            // Exceptions from this block and from the Clear call above are
                            // swallowed by the empty catch, so the tab selection below still runs.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();



                            }
                        }
                        catch { }
                        
                        // PosInt holds the index Redo recorded last, possibly lowered by the clamp
                        // inside the loop, and is clamped to the items of dfd967856dfg. For
                        // example, 4 with 3 items selects 2; with no items the upper bound is -1,
                        // so -1 is assigned.
                        PosInt = Math.Min(Math.Max(0, PosInt), (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items.Count - 1);
                        (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.SelectedIndex = PosInt;
                    }

                }
                // Runs after every Undo that passes the _commandStack check, whether or not
                // anything was restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
