/*
 * Undoes and redoes a library import as one entry on a FileCommandStack, driven by the list of
 * library ids it was built with. Undo finds each id in allLibs, removes queued
 * IndexTask.TaskType.Index tasks and matching entries in two locked lists, queues RemoveFileInfo
 * entries for a 5-second DispatcherTimer, removes the library's tab and keeps the library object
 * in RedoLibs. Redo works only on objects a prior Undo on this same instance stored, drops the
 * queued removals for each id and re-adds the tab at PosInt. Both then refresh main-window views
 * from allLibs.dsfoo32ro32o90s3 and end with the static sfajk3j249ifsokk3jkd9fisfs call.
 */
using SyleVia.BookData;
using static SyleVia.Controls.SearchControl;
using SyleVia.Resources.Languages;
using Lucene.Net.Analysis;
using SyleVia.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Xml.Serialization;
using SyleVia.Interface.LeftTopTab;
using System.Windows.Documents;
namespace SyleVia.Controls
{
    /// <summary>
    /// One instance covers a whole batch of imported libraries, so a single undo or redo acts on
    /// every id in IDList.
    /// </summary>
    public class ImportLibCommandItem : FileCommandItem
    {
        /// <summary>
        /// Ids of the libraries this command handles, in the order Undo and Redo visit them; the
        /// list reference passed to the constructor is stored, not a copy.
        /// </summary>
        List<string> IDList;
        /// <summary>
        /// Library objects that Undo takes out of allLibs; Redo can only restore an id whose object
        /// is in here, so Redo before any Undo finds nothing.
        /// </summary>
        private List<drfreew> RedoLibs = new List<drfreew>();
        /// <summary>
        /// Tab index recorded by Undo and reused by Redo; there is one value for the whole batch,
        /// so Undo leaves it at the index of the last tab it removed.
        /// </summary>
        public int PosInt;
        /// <summary>
        /// Only stores the id list and the undo/redo hint strings; no library state is touched
        /// until Undo runs.
        /// </summary>
        public ImportLibCommandItem(FileCommandStack commandStack, List<string> lst)
            : base(commandStack)
        {
            IDList = lst;

            RedoHint = Strings.RedoFileImport;
            UndoHint = Strings.UndoFileImport;
        }

        /// <summary>
        /// Returning false keeps every import as its own entry, so a later command is never folded
        /// into this one.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Nothing happens unless the command is attached to a stack; inside, work is further
        /// skipped unless the main window is a mainWindow with libraries loaded and at least one id
        /// to undo.
        /// </summary>
        public override void Undo()
        {
            if (this._commandStack != null)
            {
                string id = null;
                string bookPath = null;
                string htmlPath = null;
                string eBookFolderImageDir = null;
                int eBookImageCount = -1;

                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null && this.IDList.Count > 0)
                {
                    adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                    fdserwezdsfe mainControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                    // allLibs was just checked non-null in the condition above, so this return in
                    // practice guards the controls object.
                    if (mainControls == null || allLibs == null) return;


                    // Ids with no matching entry in allLibs.sdfer3wer are passed over silently;
                    // the inner loop breaks after the first library whose dsfsfsdf equals the id.
                    for (int idlistindex = 0; idlistindex < this.IDList.Count; idlistindex++)
                    {
                        id = this.IDList[idlistindex];

                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == id)
                            {
                                // Frees the first control tagged with this id: clearing Tag means
                                // later tag lookups no longer match it, and
                                // IsWorkingOnBackgroundUI goes back to false.
                                for (int ciii = 0; ciii < mainControls.sfsf3werwerew.Count; ciii++)
                                {
                                    if (mainControls.sfsf3werwerew[ciii].Tag != null && mainControls.sfsf3werwerew[ciii].Tag.ToString() == id)
                                    {
                                        mainControls.sfsf3werwerew[ciii].IsWorkingOnBackgroundUI = false;
                                        mainControls.sfsf3werwerew[ciii].Tag = null;
                                        break;
                                    }
                                }

                                // Sets h45324ewdfsd to true on the library, bracketed by the two
                                // library calls here.
                                drfreew currentLib = allLibs.sdfer3wer[i];
                                currentLib.j45643543fgfdfdg43(false);
                                currentLib.h45324ewdfsd = true;
                                currentLib.fdgd4xcgfrtg();
                                // The id is added only when absent, so the list holds each id at
                                // most once; the same check repeats further down.
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(id);

                                // Removes queued tasks of type Index whose book id is this id,
                                // under the same lock that guards adding and removing tasks;
                                // walking from the end keeps unvisited indexes valid, e.g. with
                                // three tasks, removing index 2 leaves 0 and 1 in place.
                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                {
                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                    {
                                        for (int ijj = mdsiowoeroriee.TaskList.Count - 1; ijj >= 0; ijj--)
                                        {
                                            if (mdsiowoeroriee.TaskList[ijj].IndexTaskType == IndexTask.TaskType.Index
                                                && mdsiowoeroriee.TaskList[ijj].BookToken != null
                                                && mdsiowoeroriee.TaskList[ijj].BookToken.indexBook != null
                                                && mdsiowoeroriee.TaskList[ijj].BookToken.indexBook.fgfdgdfgfddf == id)
                                                mdsiowoeroriee.TaskList.RemoveAt(ijj);
                                        }
                                    }
                                }
                                // Same backward removal on a second list, matched on fgfdgdfgfddf
                                // and held under its own lock object.
                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                    {
                                        for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; k >= 0; k--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[k].fgfdgdfgfddf == id)
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(k);
                                        }
                                    }
                                }
                                // A third list under a third lock, matched through each entry's
                                // indexBook.
                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                    {
                                        for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; k >= 0; k--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[k].indexBook.fgfdgdfgfddf == id)
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(k);
                                        }
                                    }
                                }

                                // Builds the library file path from the static folder plus the
                                // library's sdf3432gfsdf and queues it as a Lib removal.
                                bookPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                bookPath = Path.Combine(bookPath, currentLib.sdf3432gfsdf);
                                RemoveFileInfo libFileInfo = new RemoveFileInfo();
                                libFileInfo.filename = bookPath;
                                libFileInfo.ID = id;
                                libFileInfo.fileType = RemoveFileInfo.RemoveFileType.Lib;
                                libFileInfo.TimeTick = DateTime.Now.Ticks;
                                // Contains relies on RemoveFileInfo equality; each entry gets a
                                // fresh TimeTick, so whether a repeat is blocked depends on how
                                // that type compares.
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(libFileInfo)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(libFileInfo);


                                // For id "42" this queues "42.xml" under the
                                // asdfsajk3jkjisjdfij3jkjskdfs folder as a File removal.
                                htmlPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                htmlPath = Path.Combine(htmlPath, currentLib.dsfsfsdf + ".xml");
                                RemoveFileInfo xmlFileInfo = new RemoveFileInfo();
                                xmlFileInfo.filename = htmlPath;
                                xmlFileInfo.ID = id;
                                xmlFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                                xmlFileInfo.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(xmlFileInfo)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(xmlFileInfo);


                                // The folder named after the id under the same root is queued as a
                                // Directory removal.
                                htmlPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                htmlPath = Path.Combine(htmlPath, currentLib.dsfsfsdf);
                                RemoveFileInfo directoryInfo = new RemoveFileInfo();
                                directoryInfo.filename = htmlPath;
                                directoryInfo.ID = id;
                                directoryInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                directoryInfo.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(directoryInfo)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(directoryInfo);


                                // Search-index removals carry no file name; the id and fileType
                                // alone identify what to drop.
                                RemoveFileInfo searchLibInfo = new RemoveFileInfo();
                                searchLibInfo.filename = null;
                                searchLibInfo.ID = id;
                                searchLibInfo.fileType = RemoveFileInfo.RemoveFileType.SearchLib;
                                searchLibInfo.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchLibInfo)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchLibInfo);

                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id))
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(id);

                                RemoveFileInfo searchNoteLibInfo = new RemoveFileInfo();
                                searchNoteLibInfo.filename = null;
                                searchNoteLibInfo.ID = id;
                                searchNoteLibInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteLib;
                                searchNoteLibInfo.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchNoteLibInfo)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchNoteLibInfo);

                                // Records the id so MyNoteSearcher can tell the library has been
                                // removed; Redo takes it out again.
                                if (!MyNoteSearcher.DeletedLibIDs.Contains(id))
                                    MyNoteSearcher.DeletedLibIDs.Add(id);

                                // The timer lives in a static field and is created only once,
                                // firing the skjkksdjfiiiii399dsf8934sdf handler every 5 seconds;
                                // later undos just restart it if it was stopped.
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

                                // Drops any earlier stored object for this id before adding the
                                // current one, so RedoLibs keeps at most one object per id across
                                // repeated undos.
                                for (int ijg = RedoLibs.Count - 1; ijg >= 0; ijg--)
                                {
                                    if (RedoLibs[ijg].dsfsfsdf == id)
                                        RedoLibs.RemoveAt(ijg);
                                }

                                allLibs.sdfer3wer[i].j45643543fgfdfdg43(false);
                                if (!RedoLibs.Contains(allLibs.sdfer3wer[i])) RedoLibs.Add(allLibs.sdfer3wer[i]);
                                // After the library is saved for Redo, allLibs is asked to remove
                                // the id and then dsfaszxcv232dsd runs; Redo calls dsfaszxcv232dsd
                                // after adding the library back too.
                                allLibs.sdfsfdsf322xzcv(id);
                                allLibs.dsfaszxcv232dsd();
                                if (System.Windows.Application.Current.MainWindow is mainWindow)
                                {
                                    // Removes only the first tab whose Tag matches the id;
                                    // removing shifts later tabs down, e.g. undoing ids at tabs 3
                                    // and 5 removes 3 and records 4 for the second.
                                    for (int j = 0; j < (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items.Count; j++)
                                    {
                                        if ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[j] is LeftTopTabItem && ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag != null && ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag.ToString() == id)
                                        {
                                            PosInt = j;
                                            (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.Items.RemoveAt(j);
                                            break;
                                        }
                                    }

                                }
                                // Stops the search of allLibs once the id is handled; the outer
                                // loop continues with the next id.
                                break;
                            }

                        }
                    }
                    // After all removals, the refresh uses whatever library id
                    // allLibs.sdfsdf32343232sdf32 now holds, not the last id undone.
                    id = allLibs.sdfsdf32343232sdf32;
                    // Each value stays at its default when a link in the chain is null; the image
                    // count stays -1 here, while Redo defaults it to 0.
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        bookPath = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            htmlPath = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                eBookFolderImageDir = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    eBookImageCount = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Pushes the paths and image data to the controls and refreshes the
                    // dsfwsdrfr3432 view, then the snapshot list.
                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(id, bookPath, htmlPath, eBookFolderImageDir, eBookImageCount);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = eBookFolderImageDir;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        // Any exception from clearing search results or hiding popups is
                        // swallowed, so a failure there does not stop the final static call.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
                // Runs once per undo after all ids, whenever the command has a stack, even if the
                // main-window checks above failed.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
        /// <summary>
        /// Restores only libraries a previous Undo on this instance stored in RedoLibs, in IDList
        /// order.
        /// </summary>
        public override void Redo()
        {
            if (this._commandStack != null)
            {
                string id = null;
                string bookPath = null;
                string htmlPath = null;
                string eBookFolderImageDir = null;
                // The image count defaults to 0 here, unlike Undo's -1, when the chain below has
                // no image data.
                int eBookImageCount = 0;
                fdserwezdsfe mainControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                if (System.Windows.Application.Current.MainWindow is mainWindow && mainControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null && this.IDList.Count > 0)
                {
                    adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                    for (int idlistindex = 0; idlistindex < this.IDList.Count; idlistindex++)
                    {
                        id = this.IDList[idlistindex];
                        // Each id becomes the current library id as it is visited, so after the
                        // loop it holds the last id in IDList.
                        allLibs.sdfsdf32343232sdf32 = id;
                        // Looks up the saved object rather than allLibs, because Undo removed the
                        // library from allLibs.
                        for (int i = 0; i < this.RedoLibs.Count; i++)
                        {
                            if (RedoLibs[i].dsfsfsdf == id)
                            {
                                drfreew currentLib = RedoLibs[i];

                                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    for (int ciii = 0; ciii < mainControls.sfsf3werwerew.Count; ciii++)
                                    {
                                        if (mainControls.sfsf3werwerew[ciii].Tag != null && mainControls.sfsf3werwerew[ciii].Tag.ToString() == id)
                                        {
                                            mainControls.sfsf3werwerew[ciii].IsWorkingOnBackgroundUI = false;
                                            mainControls.sfsf3werwerew[ciii].Tag = null;
                                            break;
                                        }
                                    }
                                }

                                // Takes the id back out of the list Undo added it to.
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Remove(id);
                                // The same three backward, locked removals as Undo run again, so
                                // tasks or entries for this id that were queued while it was
                                // undone are dropped.
                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                {
                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                    {
                                        for (int ijj = mdsiowoeroriee.TaskList.Count - 1; ijj >= 0; ijj--)
                                        {
                                            if (mdsiowoeroriee.TaskList[ijj].IndexTaskType == IndexTask.TaskType.Index
                                                && mdsiowoeroriee.TaskList[ijj].BookToken != null
                                                && mdsiowoeroriee.TaskList[ijj].BookToken.indexBook != null
                                                && mdsiowoeroriee.TaskList[ijj].BookToken.indexBook.fgfdgdfgfddf == id)
                                                mdsiowoeroriee.TaskList.RemoveAt(ijj);
                                        }
                                    }
                                }

                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                    {
                                        for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; k >= 0; k--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[k].fgfdgdfgfddf == id)
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(k);
                                        }
                                    }
                                }
                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                    {
                                        for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; k >= 0; k--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[k].indexBook.fgfdgdfgfddf == id)
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(k);
                                        }
                                    }
                                }
                                // Removes every queued RemoveFileInfo for this id, whatever its
                                // type, so the timer's deferred deletions no longer apply to it;
                                // this list is edited without a lock.
                                for (int kkkks = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; kkkks >= 0; kkkks--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[kkkks].ID == id)
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(kkkks);
                                }
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id))
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Remove(id);

                                // Removing the id from DeletedLibIDs lets the note searcher treat
                                // the library as present again.
                                if (MyNoteSearcher.DeletedLibIDs.Contains(id))
                                    MyNoteSearcher.DeletedLibIDs.Remove(id);

                                // Clears the h45324ewdfsd flag that Undo set, then hands the
                                // object back to allLibs.
                                currentLib.h45324ewdfsd = false;
                                allLibs.sdf23sdf43232ds(currentLib);
                                // i is the position in RedoLibs, and the current id was already
                                // set on entry to this iteration, so this line only repeats that
                                // assignment.
                                if (i == 0) allLibs.sdfsdf32343232sdf32 = id;
                                // Three library calls follow, then dsfaszxcv232dsd on allLibs.
                                currentLib.rte4rtertre();
                                currentLib.fdgdf4xfgddf();
                                currentLib.gjhfdg4dfgfd4ew();
                                allLibs.dsfaszxcv232dsd();
                                // Every restored library is added at the same PosInt saved by
                                // Undo; WorkingOnData is true only for the duration of AddNewLib.
                                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.WorkingOnData = true;
                                    (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.AddNewLib(currentLib, PosInt);
                                    (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.WorkingOnData = false;
                                }
                                // Stops scanning RedoLibs after the first object for this id; the
                                // object stays in RedoLibs for a later Undo to replace.
                                break;
                            }
                        }
                    }
                    // Refreshes from the current id in allLibs, which the loop left set to the
                    // last id in IDList.
                    id = allLibs.sdfsdf32343232sdf32;
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        bookPath = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            htmlPath = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                eBookFolderImageDir = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    eBookImageCount = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Runs the same control, snapshot and search refresh as Undo, with exceptions
                    // from clearing and hiding likewise swallowed.
                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(id, bookPath, htmlPath, eBookFolderImageDir, eBookImageCount);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = eBookFolderImageDir;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
                // As in Undo, this static call runs after every redo on a stacked command.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

    }
}
