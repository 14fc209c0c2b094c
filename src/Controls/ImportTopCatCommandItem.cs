/*
 * Provides the undo and redo step for an import of top-level chapters (fds43r45342dd) into one
 * library. Undo finds each listed chapter, marks it, queues its files and search entries for
 * removal in shared static lists on jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks, detaches it from
 * the library and from the left tab control, and keeps the object in RedoTopCats. Redo can act
 * only on chapters that an earlier Undo stored there. It cancels those pending removals and index
 * tasks and reinserts each chapter into the library and at tab position PosInt. Both methods then
 * restore the current position, refresh the note, snapshot and search views, and call
 * sfajk3j249ifsokk3jkd9fisfs.
 */
using SyleVia.BookData;
using SyleVia.Tab.Left;
using static SyleVia.Controls.SearchControl;
using System.Collections.Generic;
using System.Windows;
using System;
using System.Linq;
using System.Windows.Threading;
using System.IO;

namespace SyleVia.Controls
{
    //Import
    public class ImportTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// One inner list per imported chapter. Index 0 holds the library id and index 1 holds the
        /// chapter id, so every inner list needs at least two entries. Only IDList[0][0] is read
        /// for the library, so all entries are handled as belonging to that one library.
        /// </summary>
        private List<List<string>> IDList;
        /// <summary>
        /// Undo writes the tab index of each chapter item it removes, and Redo passes this value to
        /// AddNewItem. With several chapters, the value left is the index of the last item removed,
        /// and Redo reinserts every chapter at that index.
        /// </summary>
        public int PosInt;

        //只记录头部章节
        private List<fds43r45342dd> RedoTopCats = new List<fds43r45342dd>();

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes to that list also change
        /// what Undo and Redo act on. The base constructor takes the command stack, and both
        /// methods do nothing while it is null.
        /// </summary>
        public ImportTopCatCommandItem(FileCommandStack commandStack, List<List<string>> lst): base(commandStack)
        {
            IDList = lst;
            // Redo and undo hints come from the localized string resources, so the menu text
            // follows the UI language.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoFileImport;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoFileImport;
        }

        /// <summary>
        /// Returning false keeps every import a separate entry on the stack, so a later command is
        /// never folded into this one.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Removes the imported chapters again. Each chapter object is kept in RedoTopCats so that
        /// Redo can restore the same instance, with its child chapters, instead of rebuilding it
        /// from disk.
        /// </summary>
        public override void Undo()
        {
            // Without a command stack nothing runs, not even the final sfajk3j249ifsokk3jkd9fisfs
            // call.
            if (_commandStack != null)
            {
                string libraryId = null;
                string topCatId = null;
                string sectionId = null;
                string bookid = null;
                string filePath = null;
                // These locals start as null and 0 and are overwritten only as far as the
                // current-position chain below is non-null, so a broken chain passes nulls and
                // page 0 to dfsdfrwerwe.
                int pageIndex = 0;

                // An empty IDList skips all library and UI work, but the call to
                // sfajk3j249ifsokk3jkd9fisfs at the end still runs.
                if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allLibs != null && IDList.Count > 0)
                {
                    //取到记录的目录ID值（真正的ID值，和编辑页面上那部分的id不同）
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    libraryId = IDList[0][0];
                    fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;

                    // The libraryId and allLibs checks repeat what is already known here. Only a
                    // null allControls can cause this early return, and it also skips the final
                    // sfajk3j249ifsokk3jkd9fisfs call.
                    if ((libraryId == null) || (allLibs == null) || (controls == null))
                    {
                        return;
                    }

                    if (libraryId != null)
                    {
                        // Linear scan of the libraries for the one whose dsfsfsdf equals the
                        // recorded id. The break at the end of the match stops after the first
                        // hit.
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == libraryId)
                            {
                                // kjfgh34fgdhhgf is called only when the library's sdfsdfsd flag
                                // is false, before its chapter list is searched.
                                if (!allLibs.sdfer3wer[i].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }

                                // Makes the matched library the current one. The value is read
                                // back after the loops to restore the view.
                                allLibs.sdfsdf32343232sdf32 = libraryId;

                                allLibs.dsfaszxcv232dsd();

                                // For example, with IDList [["L1","T1"],["L1","T2"]], T1 and then
                                // T2 are looked up in library L1's chapter list sdf34e23fds and
                                // each is removed in turn.
                                for (int j = 0; j < IDList.Count; j++)
                                {
                                    topCatId = IDList[j][1];

                                    for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds.Count; k++)
                                    {
                                        // Chapters are matched by adfs234dfsdfd, the id stored in
                                        // IDList. An id that is not found is skipped silently.
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == topCatId)
                                        {
                                            //从记录的目录ID值中找到相等的章节

                                            //设置后台处理标记位
                                            if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // Clears IsWorkingOnBackgroundUI and the Tag on the
                                                // first control in dfgdf345435 whose Tag text equals
                                                // the chapter id, so that control is no longer tied
                                                // to this chapter.
                                                for (int m = 0; m < controls.dfgdf345435.Count; m++)
                                                {
                                                    if (controls.dfgdf345435[m].Tag != null && controls.dfgdf345435[m].Tag.ToString() == topCatId)
                                                    {
                                                        controls.dfgdf345435[m].IsWorkingOnBackgroundUI = false;
                                                        controls.dfgdf345435[m].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }

                                            //取到该章节数据
                                            fds43r45342dd topCat = allLibs.sdfer3wer[i].sdf34e23fds[k];

                                            //更新脏数据标志位
                                            topCat.asdf32fgdsfgfd = true;

                                            // The dirty flag is set before the removal calls
                                            // below, so whatever they trigger already sees the
                                            // chapter as changed.
                                            topCat.gfhfg67546ghth4();//更新上级章节名称

                                            //新增到删除任务中
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(topCatId))
                                            {
                                                // The Contains guard keeps each chapter id in this
                                                // shared list at most once, even after repeated undo
                                                // and redo.
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(topCatId);
                                            }

                                            //删除book

                                            ///Transcription
                                            filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                            // Path of the first queued removal: base folder
                                            // mcmnjernj3948dfjisjdkjj3s3d, then
                                            // sdafsad243523dfdfs, then sdfsd324dvcv3, queued as
                                            // type TopCat.
                                            filePath = Path.Combine(filePath, topCat.sdafsad243523dfdfs);
                                            filePath = Path.Combine(filePath, topCat.sdfsd324dvcv3);

                                            RemoveFileInfo removeinfo_Trans = new RemoveFileInfo();
                                            removeinfo_Trans.filename = filePath;
                                            removeinfo_Trans.ID = topCatId;
                                            removeinfo_Trans.fileType = RemoveFileInfo.RemoveFileType.TopCat;
                                            // TimeTick records when the removal was queued.
                                            removeinfo_Trans.TimeTick = DateTime.Now.Ticks;
                                            // Whether Contains finds a duplicate depends on
                                            // RemoveFileInfo equality. Redo removes entries by ID,
                                            // not by instance, so both paths work with the same
                                            // entries.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo_Trans))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo_Trans);
                                            }

                                            ///Notes & Index
                                            filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            filePath = Path.Combine(filePath, topCat.sdafsad243523dfdfs);
                                            // Same base folder and sub-folder as the directory
                                            // entry below, but with ".xml" added. With sub-folder
                                            // "A" and id "T1", this gives base\A\T1.xml as a File
                                            // removal and base\A\T1 as a Directory removal.
                                            filePath = Path.Combine(filePath, topCat.adfs234dfsdfd + ".xml");

                                            RemoveFileInfo removeinfo_Notes_Index = new RemoveFileInfo();
                                            removeinfo_Notes_Index.filename = filePath;
                                            removeinfo_Notes_Index.ID = topCatId;
                                            removeinfo_Notes_Index.fileType = RemoveFileInfo.RemoveFileType.File;
                                            removeinfo_Notes_Index.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo_Notes_Index))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo_Notes_Index);
                                            }

                                            ///SearchIndex
                                            filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            filePath = Path.Combine(filePath, topCat.sdafsad243523dfdfs);
                                            filePath = Path.Combine(filePath, topCat.adfs234dfsdfd);

                                            RemoveFileInfo removeinfo_SearchIndex = new RemoveFileInfo();
                                            removeinfo_SearchIndex.filename = filePath;
                                            removeinfo_SearchIndex.ID = topCatId;
                                            removeinfo_SearchIndex.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            removeinfo_SearchIndex.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo_SearchIndex))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo_SearchIndex);
                                            }

                                            // Search-index entries carry no file name. They are
                                            // identified only by the chapter id and the
                                            // SearchTopCat type, and below by the SearchNoteTopCat
                                            // type.
                                            RemoveFileInfo removeinfo_SearchIndexTopCatBook = new RemoveFileInfo();
                                            removeinfo_SearchIndexTopCatBook.filename = null;
                                            removeinfo_SearchIndexTopCatBook.ID = topCatId;
                                            removeinfo_SearchIndexTopCatBook.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                                            removeinfo_SearchIndexTopCatBook.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo_SearchIndexTopCatBook))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo_SearchIndexTopCatBook);
                                            }

                                            // The chapter id also goes into
                                            // asdfjiskjk3ijsdfs.sdfsdferwe and into
                                            // MyNoteSearcher.DeletedTopCatIDs. Redo takes it out
                                            // of both lists again.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(topCatId))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(topCatId);
                                            }

                                            RemoveFileInfo removeinfo_SearchIndexNote_TopCatBook = new RemoveFileInfo();
                                            removeinfo_SearchIndexNote_TopCatBook.filename = null;
                                            removeinfo_SearchIndexNote_TopCatBook.ID = topCatId;
                                            removeinfo_SearchIndexNote_TopCatBook.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                                            removeinfo_SearchIndexNote_TopCatBook.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo_SearchIndexNote_TopCatBook))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo_SearchIndexNote_TopCatBook);
                                            }

                                            if (!MyNoteSearcher.DeletedTopCatIDs.Contains(topCatId))
                                            {
                                                MyNoteSearcher.DeletedTopCatIDs.Add(topCatId);
                                            }

                                            // One shared DispatcherTimer with a 5-second interval
                                            // drives skjkksdjfiiiii399dsf8934sdf. It is created on
                                            // first use and re-enabled if it was stopped, so the
                                            // queued removals are processed later on the UI
                                            // thread, not here.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5.0);
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }
                                            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }

                                            //移除掉之前曾经标记为待恢复的内容，只保留第一次的
                                            for (int m = RedoTopCats.Count - 1; m >= 0; m--)
                                            {
                                                // The reverse loop lets RemoveAt run without
                                                // skipping entries. Any older object with this id is
                                                // dropped before the current object is added, so
                                                // RedoTopCats keeps one object per id: the one
                                                // removed most recently.
                                                if (RedoTopCats[m].adfs234dfsdfd == topCatId)
                                                {
                                                    RedoTopCats.RemoveAt(m);
                                                }
                                            }

                                            // Called while the chapter is still in the library's
                                            // list, before dsfsdf32fhfdg takes it out.
                                            allLibs.sdfer3wer[i].sdf34e23fds[k].sfgd43gh565j54();//更新下级所有章节的顶级章节名称

                                            //记录该章节和所有子章节，只记录一次
                                            if (!RedoTopCats.Contains(allLibs.sdfer3wer[i].sdf34e23fds[k]))
                                            {
                                                // Contains compares object references. Redo does not
                                                // remove entries from this list, so a later Undo of
                                                // the same id replaces the entry through the loop
                                                // above.
                                                RedoTopCats.Add(allLibs.sdfer3wer[i].sdf34e23fds[k]);
                                                //也不能移除，因为存在多次插入，然后redo undo的操作
                                            }

                                            // Detaches the chapter from the library by id. The
                                            // rebuild that follows must come after this, so the
                                            // library's derived chapter data no longer includes
                                            // it.
                                            allLibs.sdfer3wer[i].dsfsdf32fhfdg(topCatId);

                                            allLibs.sdfer3wer[i].rte4rtertre();//重建顶级书本对应起来的所有章节

                                            //从UI中移除

                                            if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // Finds the left tab control whose Tag equals the
                                                // library id, then the tab item whose Tag equals the
                                                // chapter id.
                                                for (int m = 0; m < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; m++)
                                                {
                                                    if ((Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m].Tag != null &&
                                                        (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m].Tag.ToString() == libraryId)
                                                    {

                                                        LeftTabControl tabControl = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m];

                                                        for (int i2 = 0; i2 < tabControl.Items.Count; i2++)
                                                        {
                                                            if (tabControl.Items[i2] is LeftTabItem)
                                                            {
                                                                if ((tabControl.Items[i2] as LeftTabItem).Tag != null && (tabControl.Items[i2] as LeftTabItem).Tag.ToString() == topCatId)
                                                                {
                                                                    // The index is saved before RemoveAt, so Redo can
                                                                    // put the item back where it was. Only the first
                                                                    // matching item is removed.
                                                                    PosInt = i2;
                                                                    tabControl.Items.RemoveAt(i2);
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        break;
                                                    }
                                                }
                                            }

                                            // Stops scanning the chapter list once the id has been
                                            // handled, so duplicate ids in the list are not
                                            // removed twice.
                                            break;
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }

                    libraryId = allLibs.sdfsdf32343232sdf32;

                    // Walks the current-position chain (chapter, section, book, page) one level at
                    // a time. Each value is read only if the level above it is non-null, so a
                    // partial chain still yields a usable position.
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            sectionId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                bookid = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;

                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pageIndex = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }

                    // With the chapters gone, the view is moved to the recorded position, and the
                    // note list, snapshots, quick search and advanced search are refreshed or
                    // cleared so they no longer show removed content.
                    if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(libraryId, topCatId, sectionId, bookid, pageIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = bookid;

                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();//更新笔记列表界面
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();//更新快照界面
                        }

                        // Any exception from clearing the searches is swallowed, so it cannot stop
                        // the undo.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();//清空快速搜索
                            }

                            //清空进阶搜索
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();

                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Runs whenever the command stack exists, even if the main window, the libraries
                // or IDList made the block above skip.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Restores the chapters that Undo removed, using the objects stored in RedoTopCats. Ids
        /// with no stored object are skipped.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string libraryId = null;
                string topCatId = null;
                string sectionId = null;
                // allControls is read here once and used for the flag reset. The UI insertion
                // below reads it again from the main window.
                fdserwezdsfe allControls = (Application.Current.MainWindow as mainWindow).allControls;
                string bookid = null;
                int pageIndex = 0;

                if ((Application.Current.MainWindow is mainWindow) && allControls != null && (Application.Current.MainWindow as mainWindow).allLibs != null && this.IDList.Count > 0)
                {
                    //取到记录的目录ID值（真正的ID值，和编辑页面上那部分的id不同）
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // As in Undo, only the first entry's library id is used.
                    libraryId = this.IDList[0][0];

                    if (libraryId != null)
                    {
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == libraryId)
                            {
                                // kjfgh34fgdhhgf is called only when the library's sdfsdfsd flag
                                // is false, matching the steps in Undo.
                                if (!allLibs.sdfer3wer[i].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }

                                allLibs.sdfsdf32343232sdf32 = libraryId;

                                allLibs.dsfaszxcv232dsd();

                                for (int j = 0; j < IDList.Count; j++)
                                {
                                    topCatId = IDList[j][1];

                                    // Searches RedoTopCats, not the library, because the chapter
                                    // is no longer in the library after Undo.
                                    for (int k = 0; k < RedoTopCats.Count; k++)
                                    {
                                        if (RedoTopCats[k].adfs234dfsdfd == topCatId)
                                        {
                                            //从记录的目录ID值中找到相等的章节

                                            //设置后台处理标记位
                                            if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int m = 0; m < allControls.dfgdf345435.Count; m++)
                                                {
                                                    if (allControls.dfgdf345435[m].Tag != null && allControls.dfgdf345435[m].Tag.ToString() == topCatId)
                                                    {
                                                        allControls.dfgdf345435[m].IsWorkingOnBackgroundUI = false;
                                                        allControls.dfgdf345435[m].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }

                                            // Takes the id out of the list that Undo added it to.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(topCatId))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Remove(topCatId);
                                            }

                                            fds43r45342dd topCat = RedoTopCats[k];
                                            // Clears the dirty flag that Undo set.
                                            topCat.asdf32fgdsfgfd = false;

                                            // The two shared lists are changed only while holding
                                            // their lock objects, and the reverse loops let
                                            // RemoveAt drop every entry whose ghjntytyertre
                                            // matches this chapter.
                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                {
                                                    for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; m >= 0; m--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[m].ghjntytyertre == topCatId)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(m);
                                                        }
                                                    }
                                                }
                                            }

                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                {
                                                    for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; m >= 0; m--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[m].indexBook.ghjntytyertre == topCatId)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(m);
                                                        }
                                                    }
                                                }
                                            }

                                            // Under the task lock, drops every pending task of
                                            // type Index whose BookToken.indexBook belongs to this
                                            // chapter. Tasks of other types and tasks with null
                                            // tokens are kept.
                                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                            {
                                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                {
                                                    for (int m = mdsiowoeroriee.TaskList.Count - 1; m >= 0; m--)
                                                    {
                                                        if (mdsiowoeroriee.TaskList[m].IndexTaskType == IndexTask.TaskType.Index
                                                            && mdsiowoeroriee.TaskList[m].BookToken != null
                                                            && mdsiowoeroriee.TaskList[m].BookToken.indexBook != null
                                                            && mdsiowoeroriee.TaskList[m].BookToken.indexBook.ghjntytyertre == topCatId)
                                                        {
                                                            mdsiowoeroriee.TaskList.RemoveAt(m);
                                                        }
                                                    }
                                                }
                                            }

                                            // Removes every queued RemoveFileInfo with this
                                            // chapter's id. This covers all four kinds Undo
                                            // queued, including the two with no file name.
                                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; m >= 0; m--)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[m].ID == topCat.adfs234dfsdfd)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(m);
                                                }
                                            }

                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(topCatId))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Remove(topCatId);
                                            }

                                            if (MyNoteSearcher.DeletedTopCatIDs.Contains(topCatId))
                                            {
                                                MyNoteSearcher.DeletedTopCatIDs.Remove(topCatId);
                                            }

                                            // Gives the stored object back to the library. The
                                            // rebuild calls below depend on the chapter already
                                            // being in the list, as the comment below notes.
                                            allLibs.sdfer3wer[i].j56453srted(topCat);

                                            // k counts positions in RedoTopCats, not in the
                                            // library. Only when the match is the first stored
                                            // chapter does the library's y4543dsfs3432dfd take
                                            // this chapter id.
                                            if (k == 0)
                                            {
                                                allLibs.sdfer3wer[i].y4543dsfs3432dfd = topCat.adfs234dfsdfd;
                                            }

                                            topCat.sfgd43gh565j54();//更新章节名称

                                            //此处已经添加到顶级章节列表里
                                            topCat.gfhd9j564fg59776f3();//重建子级章节编号
                                            topCat.fhfg546hggfh5654gfg();//重建字级章节内容到导航树

                                            // Called last among the data steps, after the chapter
                                            // is back in the library and its own numbering and
                                            // tree entries have been rebuilt.
                                            allLibs.sdfer3wer[i].rte4rtertre();//重建顶级书本对应起来的所有章节

                                            //从UI中新增

                                            if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // Inserts the chapter into the library's tab control
                                                // at PosInt, the index saved by Undo. If no tab
                                                // control has this library id, only the data is
                                                // restored.
                                                for (int m = 0; m < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; m++)
                                                {
                                                    if ((Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m].Tag != null &&
                                                        (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m].Tag.ToString() == libraryId)
                                                    {
                                                        (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[m].AddNewItem(topCat, PosInt);
                                                        break;
                                                    }
                                                }
                                            }

                                            // Stops after the first stored object with this id, so
                                            // each IDList entry is restored at most once per Redo.
                                            break;
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }

                    // The view restore and refresh below follow the same steps as in Undo, now
                    // with the chapters back in place.
                    libraryId = allLibs.sdfsdf32343232sdf32;

                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            sectionId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                bookid = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;

                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pageIndex = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }

                    if ((Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(libraryId, topCatId, sectionId, bookid, pageIndex);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = bookid;

                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();//更新笔记列表界面
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();//更新快照界面
                        }

                        // As in Undo, an exception from clearing the searches is ignored.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();//清空快速搜索
                            }

                            //清空进阶搜索
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();

                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // As in Undo, this runs whenever the command stack exists, whether or not any
                // chapter was restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
