/*
 * Undoes and redoes the creation of one or more top-level entries (fds43r45342dd objects) in a
 * single library. Undo finds the library in allLibs.sdfer3wer by the first stored entry's
 * sdfsd32432ffd. For each stored entry it removes the entry from that library via dsfsdf32fhfdg
 * and from the matching LeftTabControl. It then queues directory and file RemoveFileInfo records
 * on jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s and makes sure a 5-second
 * DispatcherTimer is running. Redo re-adds the same instances via j56453srted, drops their queued
 * records and reinserts them into the tab control at PosInt. Both then read the library's current
 * selection chain, pass those IDs to allControls.dfsdfrwerwe, refresh the snapshot, search and
 * note panels, and finish with sfajk3j249ifsokk3jkd9fisfs.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using SyleVia.BookData;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;

namespace SyleVia.Controls {
    /// <summary>
    /// Each instance holds the list of entries from one creation step; Merge always refuses, so
    /// every creation stays a separate undo step.
    /// </summary>
    public class NewTopCatCommandItem : FileCommandItem
    {        
        /// <summary>
        /// Tab index shared between Undo and Redo. Undo walks the entries from last to first, so
        /// PosInt ends up holding the position of UndoTopCats[0]. For example, entries shown at tab
        /// positions 3 and 4 leave PosInt at 4 after k=1 and at 3 after k=0. Redo passes this one
        /// value for every entry it reinserts.
        /// </summary>
        public int PosInt = 0;
        //对应本身的信息 + 撤消本身的信息
        private List<fds43r45342dd> UndoTopCats = new List<fds43r45342dd>();
        /// <summary>
        /// The list must be non-empty for Undo or Redo to do anything, and only entry 0's
        /// sdfsd32432ffd chooses the library, so all entries are handled as belonging to that one
        /// library.
        /// </summary>
        public NewTopCatCommandItem(FileCommandStack commandStack, List<fds43r45342dd> lst) : base(commandStack) {
            // The list is copied, so adding or removing items in the caller's list does not change
            // this command. The entry objects themselves are shared with the caller.
            UndoTopCats = new List<fds43r45342dd>(lst);
            RedoHint = Resources.Languages.Strings.RedoNewItem;
            UndoHint = Resources.Languages.Strings.UndoNewItem;
        }
        /// <summary>
        /// Returning false keeps this command from absorbing any following command on the stack.
        /// </summary>
        public override bool Merge(FileCommandItem newitem) {
            return false;
        }
        /// <summary>
        /// Removes every stored entry from the library model, the left tab control and the
        /// background items. It queues their on-disk paths for removal and then rebuilds the
        /// visible selection from whatever the library now has selected.
        /// </summary>
        public override void Undo() {
            if (_commandStack != null) {
                string currentlibID = null;
                string currentTopCatID = null;
                string currentSubCatID = null;
                string currentMetaDataID = null;
                int currentIndex = 0;
                // If the main window is not a mainWindow, allLibs is null or there are no entries,
                // nothing is removed, but the sfajk3j249ifsokk3jkd9fisfs call at the end of the
                // method still runs.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTopCats.Count > 0)
                {
                    adsdsae21q323 mylib =  (Application.Current.MainWindow as mainWindow).allLibs;
                    //撤消时，根据撤消用的标题所在的库 过来
                    currentlibID = UndoTopCats[0].sdfsd32432ffd;
                    fdserwezdsfe control = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here skips the whole refresh and also the trailing
                    // sfajk3j249ifsokk3jkd9fisfs call.
                    if (currentlibID == null || control == null)
                    {
                        return;
                    }
                    if (currentlibID != null)
                    {
                        // Linear search by library ID; the unconditional break at the end of the
                        // match body means only the first library with that ID is handled.
                        for (int i = 0; i < mylib.sdfer3wer.Count; i++) {
                            if (mylib.sdfer3wer[i].dsfsfsdf == currentlibID) {
                                // The library's kjfgh34fgdhhgf is called whenever its sdfsdfsd
                                // flag is false, before any of its collections are read.
                                if (!mylib.sdfer3wer[i].sdfsdfsd) {
                                    mylib.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                //当前库的设置
                                mylib.sdfsdf32343232sdf32 = currentlibID;
                                // dsfaszxcv232dsd runs after sdfsdf32343232sdf32 has been set to
                                // this library's ID and before any entry is removed.
                                mylib.dsfaszxcv232dsd();
                                // Walks the entries from last to first. If an entry is not found
                                // in sdf34e23fds, nothing is changed for it, and PosInt keeps the
                                // value from the previous iteration.
                                for (int k = UndoTopCats.Count - 1; k >= 0; k--)
                                {
                                    currentTopCatID = UndoTopCats[k].adfs234dfsdfd;
                                    // The break after the match stops at the first entry in the
                                    // library whose adfs234dfsdfd equals the stored ID.
                                    for (int t = 0; t < mylib.sdfer3wer[i].sdf34e23fds.Count; t++)
                                    {
                                        if (mylib.sdfer3wer[i].sdf34e23fds[t].adfs234dfsdfd == currentTopCatID)
                                        {
                                            // The live entry's fghfgh443rfgrnuy56tgh is called
                                            // only when hb4523dsdfds is false, before its path
                                            // fields are read below.
                                            if (!mylib.sdfer3wer[i].sdf34e23fds[t].hb4523dsdfds)
                                            {
                                                mylib.sdfer3wer[i].sdf34e23fds[t].fghfgh443rfgrnuy56tgh();
                                            }
                                            //取消背景单元的意思
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // Only the first dfgdf345435 item tagged with this
                                                // ID is reset. Its Tag is nulled, so later tag
                                                // searches no longer match it.
                                                for (int ex = 0; ex < control.dfgdf345435.Count; ex++)
                                                {
                                                    if (control.dfgdf345435[ex].Tag != null && control.dfgdf345435[ex].Tag.ToString() == currentTopCatID)
                                                    {
                                                        control.dfgdf345435[ex].IsWorkingOnBackgroundUI = false;
                                                        control.dfgdf345435[ex].Tag = null;                                                        
                                                        break;
                                                    }
                                                }
                                            }
                                            //移除文件删除列表中的部分
                                            for (int re = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; re >= 0; re--)
                                            {
                                                // Any records already queued for this ID are dropped
                                                // before fresh ones are added. The loop runs
                                                // backwards so that RemoveAt does not shift
                                                // unvisited indexes.
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[re].ID == currentTopCatID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(re);
                                                }
                                            }
                                            // The stored entry is replaced by the live object from
                                            // the library, so Redo later re-adds that same
                                            // instance with whatever state it now holds.
                                            fds43r45342dd topCat = mylib.sdfer3wer[i].sdf34e23fds[t];
                                            UndoTopCats[k] = topCat;
                                            //添加文件删除列表
                                            //目录
                                            string curpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                            // Directory path under the first root: for example, a
                                            // root R, a sdafsad243523dfdfs of A and a
                                            // sdfsd324dvcv3 of B give R\A\B.
                                            curpath = System.IO.Path.Combine(curpath, topCat.sdafsad243523dfdfs);
                                            curpath = System.IO.Path.Combine(curpath, topCat.sdfsd324dvcv3);
                                            RemoveFileInfo rf1 = new RemoveFileInfo();
                                            rf1.filename = curpath;
                                            rf1.ID = currentTopCatID;
                                            rf1.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            rf1.TimeTick = DateTime.Now.Ticks;
                                            // The Contains check keeps an equal record from being
                                            // queued twice in the same pass.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rf1)) {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rf1);
                                            }
                                            //文件
                                            curpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            curpath = System.IO.Path.Combine(curpath, topCat.sdafsad243523dfdfs);
                                            // File path under the second root, named after the
                                            // entry ID: an ID of X1 with a sdafsad243523dfdfs of A
                                            // gives root\A\X1.xml.
                                            curpath = System.IO.Path.Combine(curpath, topCat.adfs234dfsdfd + ".xml");
                                            RemoveFileInfo rf2 = new RemoveFileInfo();
                                            rf2.filename = curpath;
                                            rf2.ID = currentTopCatID;
                                            rf2.fileType = RemoveFileInfo.RemoveFileType.File;
                                            rf2.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rf2))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rf2);
                                            }
                                            //目录
                                            curpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            curpath = System.IO.Path.Combine(curpath, topCat.sdafsad243523dfdfs);
                                            // Same two path parts as the first directory record,
                                            // but joined onto the second root
                                            // (asdfsajk3jkjisjdfij3jkjskdfs). All three records
                                            // carry the entry ID, so Redo can drop them by ID
                                            // alone.
                                            curpath = System.IO.Path.Combine(curpath, topCat.sdfsd324dvcv3);
                                            RemoveFileInfo rf3 = new RemoveFileInfo();
                                            rf3.filename = curpath;
                                            rf3.ID = currentTopCatID;
                                            rf3.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            rf3.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rf3))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rf3);
                                            }

                                            // The shared timer is created lazily with a 5-second
                                            // interval and skjkksdjfiiiii399dsf8934sdf as its Tick
                                            // handler. If it already exists but is stopped, it is
                                            // re-enabled instead, so the handler is never attached
                                            // twice.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }
                                            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }

                                            //主分类
                                            mylib.sdfer3wer[i].dsfsdf32fhfdg(currentTopCatID);
                                            // rte4rtertre runs right after dsfsdf32fhfdg has been
                                            // called with this entry's ID.
                                            mylib.sdfer3wer[i].rte4rtertre();
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null) {
                                                // Only the first tab control whose Tag equals the
                                                // library ID is searched. The outer break fires even
                                                // when no item in it carries the entry ID.
                                                for (int h = 0; h < control.sfsf3werwerew.Count; h++) {
                                                    LeftTabControl lb = control.sfsf3werwerew[h];
                                                    if (lb != null && lb.Tag != null && lb.Tag.ToString() == currentlibID) {
                                                        for (int u = 0; u < lb.Items.Count; u++) {
                                                            if (lb.Items[u] is LeftTabItem && (lb.Items[u] as LeftTabItem).Tag != null && (lb.Items[u] as LeftTabItem).Tag.ToString() == currentTopCatID)
                                                            {
                                                                // The removal index is kept both in PosInt and in
                                                                // the entry's own sdfsdf32432 field before the item
                                                                // is taken out of Items.
                                                                PosInt = u;
                                                                UndoTopCats[k].sdfsdf32432 = PosInt;
                                                                // IsWorkingOnData is set just for the span of the
                                                                // RemoveAt and cleared right after.
                                                                lb.IsWorkingOnData = true;
                                                                lb.Items.RemoveAt(u);
                                                                lb.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                //显示此时的次级分类的内容
                                currentTopCatID = mylib.sdfer3wer[i].y4543dsfs3432dfd;
                                // After all removals, the library's y4543dsfs3432dfd, not one of
                                // the removed IDs, becomes the top ID shown. Each null link in the
                                // chain breaks out of the library loop early and leaves the later
                                // IDs at their defaults. For example, a null ghdfg4534fgfdd leaves
                                // currentMetaDataID null and currentIndex at 0.
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds != null) {
                                    mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                }
                                else {
                                    break;
                                }                                
                                // currentSubCatID is read only after dsfsdfs33qdcgdfds has had
                                // fghfgh443rfgrnuy56tgh called on it.
                                currentSubCatID = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                }
                                else {
                                    break;
                                }                                
                                // currentMetaDataID is read only after ghdfg4534fgfdd has had
                                // dfgshgddfgd called on it.
                                currentMetaDataID = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    // currentIndex stays 0 unless sdfgfds54fggdfgdfg454fgf is
                                    // present.
                                    currentIndex = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                                break;
                            }
                        }
                    }

                    // This refresh runs even when the library was not found or the chain broke
                    // early, with whatever IDs were collected, possibly all null and an index of
                    // 0.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null) {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(currentlibID, currentTopCatID, currentSubCatID, currentMetaDataID, currentIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currentMetaDataID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null) {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Exceptions from clearing the search control or from the two
                        // dsfwsdrfr3432 calls are swallowed, so the rest of the method still
                        // completes.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Runs on every Undo that passes the _commandStack check, except when the early
                // return above was taken.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Re-adds the entries that Undo stored back into the library and the tab control. It then
        /// rebuilds the visible selection in the same way as Undo and selects PosInt in
        /// dfd967856dfg.
        /// </summary>
        public override void Redo() {
            if (_commandStack != null) {
                string currentlibID = null;
                string currentTopCatID = null;
                string currentSubCatID = null;
                string currentMetaDataID = null;
                int currentIndex = 0;
                fdserwezdsfe control = (Application.Current.MainWindow as mainWindow).allControls;
                // Same guard as Undo, plus allControls must be non-null. When it fails, only the
                // trailing sfajk3j249ifsokk3jkd9fisfs call runs.
                if (Application.Current.MainWindow is mainWindow && control != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTopCats.Count > 0)
                {
                    adsdsae21q323 mylib = (Application.Current.MainWindow as mainWindow).allLibs;
                    //取库ID
                    currentlibID = UndoTopCats[0].sdfsd32432ffd;
                    if (currentlibID != null)
                    {
                        for (int i = 0; i < mylib.sdfer3wer.Count; i++)
                        {
                            if (mylib.sdfer3wer[i].dsfsfsdf == currentlibID)
                            {
                                if (!mylib.sdfer3wer[i].sdfsdfsd)
                                {
                                    mylib.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                //当前库的设置
                                mylib.sdfsdf32343232sdf32 = currentlibID;
                                mylib.dsfaszxcv232dsd();
                                // Reverse order again, with the same PosInt for every entry. With
                                // two entries removed from positions 3 and 4, PosInt is 3, and
                                // UndoTopCats[1] is handed index 3 before UndoTopCats[0] is.
                                for (int k = UndoTopCats.Count - 1; k >= 0; k--)
                                {
                                    //取回主分类ID
                                    currentTopCatID = UndoTopCats[k].adfs234dfsdfd;
                                    //取消背景单元的意思
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int ex = 0; ex < control.dfgdf345435.Count; ex++)
                                        {
                                            // Same background reset as in Undo: the first
                                            // dfgdf345435 item tagged with this ID is cleared and
                                            // untagged.
                                            if (control.dfgdf345435[ex].Tag != null && control.dfgdf345435[ex].Tag.ToString() == currentTopCatID)
                                            {
                                                control.dfgdf345435[ex].IsWorkingOnBackgroundUI = false;
                                                control.dfgdf345435[ex].Tag = null;
                                                break;
                                            }
                                        }
                                    }
                                    // This is the instance Undo stored, so the re-added entry is
                                    // the same object that was removed.
                                    fds43r45342dd topCat = UndoTopCats[k];                                    
                                    if (!topCat.hb4523dsdfds) {
                                        topCat.fghfgh443rfgrnuy56tgh();                                        
                                    }
                                    // y4543dsfs3432dfd is set on each pass, so after the loop it
                                    // holds the ID of UndoTopCats[0], the last entry handled.
                                    mylib.sdfer3wer[i].j56453srted(topCat);
                                    mylib.sdfer3wer[i].y4543dsfs3432dfd = topCat.adfs234dfsdfd;
                                    //从文件删除列表中去除
                                    for (int re = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; re >= 0; re--) {
                                        // Drops every removal record Undo queued under this ID, so
                                        // the timer-driven pending list no longer includes this
                                        // entry's paths.
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[re].ID == topCat.adfs234dfsdfd) {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(re);
                                        }
                                    }
                                    //这部分未删除
                                    mylib.sdfer3wer[i].rte4rtertre();
                                    //添加到原来的位置
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int h = 0; h < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; h++)
                                        {
                                            LeftTabControl lb = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[h];
                                            if (lb != null && lb.Tag != null && lb.Tag.ToString() == currentlibID)
                                            {
                                                // Clamps PosInt into 0 through Items.Count: for
                                                // example, a PosInt of 7 with 5 items becomes 5, the
                                                // append position, and a negative value becomes 0.
                                                PosInt = Math.Max(0, Math.Min(PosInt, lb.Items.Count));
                                                lb.IsWorkingOnData = true;
                                                // IsWorkingOnData is true only while AddNewItem
                                                // runs.
                                                lb.AddNewItem(topCat, PosInt);
                                                lb.IsWorkingOnData = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                //显示此时的次级分类的内容
                                currentTopCatID = null;
                                // currentTopCatID was reset to null above, so it stays null if the
                                // library slot is null. The break skips the remaining chain reads.
                                if (mylib.sdfer3wer[i] != null) {
                                    currentTopCatID = mylib.sdfer3wer[i].y4543dsfs3432dfd;
                                }
                                else {
                                    break;
                                }
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds != null)
                                {
                                    mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                }
                                else {
                                    break;
                                }
                                
                                // As in Undo, every null link breaks out early, and the refresh
                                // below receives the IDs gathered so far.
                                currentSubCatID = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                }
                                else {
                                    break;
                                }                                
                                currentMetaDataID = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    // currentIndex keeps 0 when sdfgfds54fggdfgdfg454fgf is null.
                                    currentIndex = mylib.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                                break;
                            }
                        }
                    }

                    // The refresh mirrors Undo's, using the selection chain of the library the
                    // entries were added back to.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(currentlibID, currentTopCatID, currentSubCatID, currentMetaDataID, currentIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currentMetaDataID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Errors from the search and note controls are ignored here too, so the
                        // selection step below still runs.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }

                        // Clamps PosInt into 0 through Items.Count - 1 of dfd967856dfg: a PosInt
                        // of 3 with 2 items gives 1. With no items the upper bound is -1, so -1 is
                        // assigned as SelectedIndex.
                        PosInt = Math.Min(Math.Max(0, PosInt), (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Items.Count - 1);
                        (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.SelectedIndex = PosInt;
                    }
                }
                // Reached on every Redo that passes the _commandStack check, whether or not
                // anything was re-added.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
