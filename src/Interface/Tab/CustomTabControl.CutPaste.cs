/*
 * Pastes cut entries in the custom tab. It gathers the rows listed in ToBeCutList from the library
 * and top category named by CutLibID and CutTopCatID, appends adjusted versions of them to the
 * target held in allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds, and then removes them from the
 * source. Along the way it purges pending tasks for the moved IDs, queues RemoveFileInfo records
 * for the old files and folders, and restarts the timer that serves that queue. Source and
 * destination path triples go to a BackgroundWorker, while a CutAndPasteSubCatCommandItem with a
 * snapshot of undo items is pushed onto the main window's file command stack. Finally the cut and
 * copy flags and lists on the left, right and custom tab controls are reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SyleVia.BookData;
using System.IO;
using SyleVia.Controls;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.ComponentModel;
using SyleVia.Utilities;
using System.Windows.Threading;
using System.ServiceModel;
using static SyleVia.Controls.SearchControl;
using SyleVia.Tab.Right;
using SyleVia.Tab.Left;
using SyleVia.Interface.Tab;


namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Reads the cut state left by an earlier cut (CutLibID, CutTopCatID, ToBeCutList), so that
        /// state must be set before the call. It clears that state at the end unless no row
        /// matched.
        /// </summary>
        public void CutAndPasteSomeCustomTabItems()
        {
            // This guard runs before any state is touched, so returning here leaves
            // IsWorkingOnData and the selection lists unchanged.
            if (allControls.saddasdweqwewqeqwe == null || allControls.dsfssdf34r23423 == null)
            {
                return;
            }

            // Filled from each pasted item in the paste loop and handed to
            // mySnapShots.CopySnapshot before the command item is enqueued.
            List<dfsdfderew> undoitems = new List<dfsdfderew>();

            // Carries the selected library and top category IDs plus the file and data path
            // triples to CutAndPasteDirectoryBackgroundWorker.
            BackGroundWorkerInputData bgwdata = new BackGroundWorkerInputData();

            // Holds the distinct fdg4dfsgdfgfd values already in the target. FindNextName checks
            // each pasted value against it, and each chosen value is added, so later items in the
            // same paste avoid it too.
            List<string> namelist = new List<string>();

            // Set before the work starts; within this method it is cleared only on the path where
            // no row matched.
            allControls.saddasdweqwewqeqwe.IsWorkingOnData = true;

            CustomTabItem.MultiSelectedCustomItem.Clear();


            // adata holds the results of fdgdfg4534d43d43 on the matched rows and is what gets
            // appended to the target. dlist, below, holds the matched rows themselves; it drives
            // the removal records and is passed to the command item.
            List<dsfgsedfsdfds343> adata = new List<dsfgsedfsdfds343>();
            // Each matched fdgs4dfgdfg appears once, in source order; the list is used for closing
            // tabs, purging tasks and removing rows from the source.
            List<string> listallsubcatids = new List<string>();

            if (allLibs != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            }
            string libname = null;
            string topcatname = null;
            List<dsfgsedfsdfds343> dlist = new List<dsfgsedfsdfds343>();
            // Index, in the source top category's dfg434dgdf list, of the entry whose ID equals
            // adf4ygfgh54fg; it stays 0 when nothing matches. For IDs [A, B, C] with adf4ygfgh54fg
            // = B it becomes 1. It is passed to the command item as PosInt.
            int tempubcatpos = 0;
            // Only the first library matching CutLibID, and inside it the first top category
            // matching CutTopCatID, are scanned; the breaks after each match stop further
            // searching. If none match, libname and topcatname stay null and adata stays empty,
            // which leads to the early return further down.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    libname = allLibs.sdfer3wer[i].sdf3432gfsdf;
                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == CutTopCatID)
                        {
                            topcatname = allLibs.sdfer3wer[i].sdf34e23fds[j].sdfsd324dvcv3;
                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (ToBeCutList.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg))
                                {
                                    dlist.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k]);
                                    adata.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgdfg4534d43d43());
                                    if (!listallsubcatids.Contains(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg))
                                    {
                                        listallsubcatids.Add(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg);
                                    }
                                    // Stops the scan once as many rows have been collected as
                                    // ToBeCutList has IDs; with three IDs the loop ends at the
                                    // third match instead of reading the rest of the list.
                                    if (adata.Count == ToBeCutList.Count)
                                    {
                                        break;
                                    }
                                }
                            }
                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf.Count; k++)
                            {
                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf[k].ID == allLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg)
                                {
                                    tempubcatpos = k;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            // For each moved ID that is the Tag of an entry in sfdsagrtytrytr, dfgdfg4534 is
            // called once with that ID; the inner break limits it to one call per ID even if
            // several entries share the Tag.
            if (allControls.sfdsagrtytrytr != null && allControls.sfdsagrtytrytr.Count > 0)
            {
                for (int j = 0; j < listallsubcatids.Count; j++)
                {
                    for (int i = 0; i < allControls.sfdsagrtytrytr.Count; i++)
                    {
                        if (allControls.sfdsagrtytrytr[i].Tag != null && allControls.sfdsagrtytrytr[i].Tag.ToString() == listallsubcatids[j])
                        {
                            allControls.dfgdfg4534(listallsubcatids[j]);
                            break;
                        }
                    }
                }
            }

            // Pending work for the moved IDs is dropped from three shared lists. Each list is
            // scanned backwards under its own lock, so RemoveAt does not shift unvisited elements
            // and other code holding the same lock sees the list in a consistent state.
            for (int j = 0; j < listallsubcatids.Count; j++)
            {
                string subid = listallsubcatids[j];
                if (subid != null)
                {
                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                    {
                        if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                        {
                            for (int i = mdsiowoeroriee.TaskList.Count - 1; i >= 0; i--)
                            {
                                // Only Index-type tasks whose BookToken and indexBook are set are
                                // compared; other tasks stay queued.
                                if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[i].BookToken != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook.ghfghfg545 == subid)
                                {
                                    mdsiowoeroriee.TaskList.RemoveAt(i);
                                }
                            }
                        }
                    }
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i >= 0; i--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i].ghfghfg545 == subid)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i);
                                }
                            }
                        }
                    }
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                        {
                            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i >= 0; i--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].indexBook.ghfghfg545 == subid)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }

            // For every matched source row, five RemoveFileInfo records are queued in
            // sdfajkj324993osoo3s, namely SubCat, File, Directory, SearchSubCat and
            // SearchNoteSubCat, each stamped with the current tick count.
            for (int j = 0; j < dlist.Count; j++)
            {
                dsfgsedfsdfds343 temp = dlist[j];

                string tempsubid = temp.fdgs4dfgdfg;

                temp.dfg4354gdfgfd = true;


                // Earlier records with this ID are dropped first, scanning backwards so removals
                // skip nothing, so only the records added below remain for this ID.
                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; k >= 0; k--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[k].ID == tempsubid)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(k);
                    }
                }

                string fn = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

                // The SubCat path is the base mcmnjernj3948dfjisjdkjj3s3d followed by the row's
                // sdfsfd34dsfds, dsfsdf34dsdsfd and dfsgrd4534fdg56435fgfd; with parts X, Y and Z
                // it becomes base\X\Y\Z.
                fn = Path.Combine(fn, temp.sdfsfd34dsfds);
                fn = Path.Combine(fn, temp.dsfsdf34dsdsfd);

                fn = Path.Combine(fn, temp.dfsgrd4534fdg56435fgfd);

                RemoveFileInfo rm = new RemoveFileInfo();

                rm.filename = fn;
                rm.ID = tempsubid;
                rm.fileType = RemoveFileInfo.RemoveFileType.SubCat;
                rm.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rm))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rm);
                }

                // The File and Directory records share the base asdfsajk3jkjisjdfij3jkjskdfs and
                // the row's two folder parts. The File record ends in the ID plus ".xml" and the
                // Directory record in the bare ID, so ID S gives ...\S.xml and ...\S.
                fn = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                fn = Path.Combine(fn, temp.sdfsfd34dsfds);
                fn = Path.Combine(fn, temp.dsfsdf34dsdsfd);

                fn = Path.Combine(fn, temp.fdgs4dfgdfg + ".xml");

                RemoveFileInfo rmdata = new RemoveFileInfo();

                rmdata.filename = fn;
                rmdata.ID = tempsubid;
                rmdata.fileType = RemoveFileInfo.RemoveFileType.File;
                rmdata.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmdata))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmdata);
                }


                fn = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                fn = Path.Combine(fn, temp.sdfsfd34dsfds);
                fn = Path.Combine(fn, temp.dsfsdf34dsdsfd);
                fn = Path.Combine(fn, temp.fdgs4dfgdfg);

                RemoveFileInfo rm2 = new RemoveFileInfo();

                rm2.filename = fn;
                rm2.ID = tempsubid;
                rm2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                rm2.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rm2))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rm2);
                }

                //the searchdata folder must be removed as well.
                RemoveFileInfo rmsearch = new RemoveFileInfo();

                // Search records carry no file name; they are identified only by ID and type.
                rmsearch.filename = null;
                rmsearch.ID = tempsubid;
                rmsearch.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                rmsearch.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmsearch))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmsearch);
                }

                // The ID is also added once to asdfjiskjk3ijsdfs.dsferwer, alongside the search
                // removal record.
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(tempsubid))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(tempsubid);
                }

                RemoveFileInfo rmnote = new RemoveFileInfo();

                rmnote.filename = null;
                rmnote.ID = tempsubid;
                rmnote.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                rmnote.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmnote))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmnote);
                }

                // The note searcher's DeletedSubCatIDs receives the ID once, matching the
                // SearchNoteSubCat record above.
                if (!MyNoteSearcher.DeletedSubCatIDs.Contains(tempsubid))
                {
                    MyNoteSearcher.DeletedSubCatIDs.Add(tempsubid);
                }

            }

            // The handler skjkksdjfiiiii399dsf8934sdf is attached only when the timer is first
            // created, so a later paste restarts a stopped timer without attaching the handler
            // again. The timer ticks every five seconds.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
            }
            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
            }
            List<string> allnames = new List<string>();
            // The destination is the currently selected library and top category, not the cut
            // source.
            bgwdata.SelectedLibID = allLibs.sdfsdf32343232sdf32;
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                bgwdata.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
            }

            // allnames receives every ID already in the target, and namelist each distinct
            // fdg4dfsgdfgfd, before any pasted item is added.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; i++)
            {
                allnames.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdgs4dfgdfg);
                if (!namelist.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdg4dfsgdfgfd))
                {
                    namelist.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[i].fdg4dfsgdfgfd);
                }
            }

            if (adata != null && adata.Count > 0)
            {
                for (int i = 0; i < adata.Count; i++)
                {
                    string[] filespair = new string[3];
                    string[] datapair = new string[3];

                    dsfgsedfsdfds343 temp = adata[i];
                    // The ID is read before dfgds4dfg346554fdgh(allnames) runs. datapair[0] uses
                    // this value for the source folder, and datapair[1] uses fdgs4dfgdfg as read
                    // after the call, so the two may differ.
                    string oldsubid = temp.fdgs4dfgdfg;

                    temp.dfgds4dfg346554fdgh(allnames);

                    // The item is re-pointed at the target. Its two library fields take the
                    // selected library ID, and, when a target exists, its two top-category fields
                    // take the target's adfs234dfsdfd.
                    temp.dfgsddfsgdgfd = allLibs.sdfsdf32343232sdf32;
                    temp.sdfsfd34dsfds = allLibs.sdfsdf32343232sdf32;

                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        temp.dfgs4354fgdfgdfgfd = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                        temp.dsfsdf34dsdsfd = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                    }

                    temp.dfgsdfg45435fgfd();

                    temp.sgff45fdgfd();

                    // Adding the ID here lets the next item's dfgds4dfg346554fdgh call see it in
                    // allnames.
                    if (!allnames.Contains(temp.fdgs4dfgdfg))
                    {
                        allnames.Add(temp.fdgs4dfgdfg);
                    }

                    // Each triple is source path, destination path and new ID. The source uses the
                    // libname and topcatname found in the scan, and the destination uses the
                    // target's sdafsad243523dfdfs and sdfsd324dvcv3. For library L, category T and
                    // name F the source is base\L\T\F.
                    filespair[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(libname, Path.Combine(topcatname, temp.dfsgrd4534fdg56435fgfd)));
                    filespair[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdafsad243523dfdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3, temp.dfsgrd4534fdg56435fgfd)));
                    filespair[2] = temp.fdgs4dfgdfg;

                    bgwdata.FileInfoPairs.Add(filespair);

                    // datapair is built the same way under asdfsajk3jkjisjdfij3jkjskdfs, but with
                    // the old ID as the source folder name and the new ID as the destination
                    // folder name.
                    datapair[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(libname, Path.Combine(topcatname, oldsubid)));
                    datapair[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdafsad243523dfdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3, temp.fdgs4dfgdfg)));
                    datapair[2] = temp.fdgs4dfgdfg;

                    bgwdata.DataInfoPairs.Add(datapair);

                    // FindNextName receives every name already taken in the target, including
                    // those chosen for earlier items of this paste.
                    temp.fdg4dfsgdfgfd = SyleVia.Utilities.Utilities.FindNextName(temp.fdg4dfsgdfgfd, namelist);

                    if (!namelist.Contains(temp.fdg4dfsgdfgfd))
                    {
                        namelist.Add(temp.fdg4dfsgdfgfd);
                    }


                    // The item goes into dfgdf43dfg433, and a matching sdf3423dsfsd built from its
                    // name and ID goes into dfg434dgdf, so both lists grow together.
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Add(temp);
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Add(new sdf3423dsfsd(temp.fdg4dfsgdfgfd, temp.fdgs4dfgdfg));

                    // When the target was empty before this item (count now 1) or adf4ygfgh54fg is
                    // unset, adf4ygfgh54fg is pointed at the first item's ID.
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count == 1 || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg == null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[0].fdgs4dfgdfg;
                    }

                    // undoitems accumulates fgfdgfd4543fdgfd of each pasted item, in paste order.
                    undoitems.AddRange(temp.fgfdgfd4543fdgfd());

                }
            }
            else
            {
                // If nothing matched, the method returns here. The source rows are not removed, no
                // undo step is recorded, and the cut lists and flags below stay as they are; only
                // the working flag set above is cleared.
                allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
                return;
            }

            // This second pass over the source runs only after every item has been added to the
            // target. It locates the same library and top category again, calls dhfdghf5465454
            // with each moved ID, calls y56yfdg4342 with the source top category ID, and runs
            // fhfg546hggfh5654gfg last on the source category.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                    {
                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == CutTopCatID)
                        {
                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                            for (int k = 0; k < listallsubcatids.Count; k++)
                            {
                                allLibs.sdfer3wer[i].sdf34e23fds[j].dhfdghf5465454(listallsubcatids[k]);
                            }

                            allControls.y56yfdg4342(CutTopCatID);

                            allLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                            break;
                        }
                    }
                    break;
                }
            }

            // Any exception from the snapshot, command or worker steps is caught and ignored, so
            // the reset of cut and copy state after this block runs either way.
            try
            {
                if (((Application.Current.MainWindow as mainWindow).mySnapShots != null))
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(undoitems);
                }
                FileCommandStack.IsWorkingOnFiles = true;
                // dlist is reversed, so the command item receives the matched source rows in the
                // opposite order to how they were found, while adata keeps scan order.
                dlist.Reverse();
                CutAndPasteSubCatCommandItem fc = new CutAndPasteSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, adata, dlist);
                fc.TabType = TabControlType.CustomTabControl;
                // PosInt carries the position found in the first scan. The control's Tag supplies
                // both IDs when present; otherwise they are left unset.
                fc.PosInt = tempubcatpos;
                fc.CreatedTimeTick = System.DateTime.Now.Ticks;


                if (this.Tag != null)
                {
                    fc.TabControlID = this.Tag.ToString();
                    fc.TabItemID = this.Tag.ToString();
                }

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(fc);

                // A worker is created when none exists or the last one is still busy, and its
                // handlers are attached only then, so repeated pastes do not add duplicate handlers.
                if (CutAndPasteDirectoryBackgroundWorker == null || CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    CutAndPasteDirectoryBackgroundWorker = new BackgroundWorker();
                    CutAndPasteDirectoryBackgroundWorker.DoWork += new DoWorkEventHandler(CutAndPasteDirectoryBackgroundWorker_DoWork);
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted);
                }

                // The worker chosen above is idle. It is registered in MyBackgroundWorkers once.
                if (!CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(CutAndPasteDirectoryBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(CutAndPasteDirectoryBackgroundWorker);
                    }
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerAsync(bgwdata);
                    // The two static flags and the loading indicator are set only when the main
                    // window is a mainWindow, and by this point the worker has already started.
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        mainWindow.fdoeroweosdfjoerwo = true;
                        mainWindow.sifwoeroweosdf = true;
                        (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }

                }
            }
            catch
            {

            }
            // Everything is cleared here, after the try block, which ends the cut and copy on
            // every tab control. A later call then finds ToBeCutList empty, matches no rows, and
            // returns early.
            CustomTabItem.MultiSelectedCustomItem.Clear();
            RightTabItem.MultiSelectedRightItem.Clear();
            RightTabControl.IsThereACopy = false;
            RightTabControl.IsThereACut = false;
            RightTabControl.ToBeCutList.Clear();
            RightTabControl.ToBeCopiedList.Clear();
            RightTabControl.CutLibID = null;
            RightTabControl.CutTopCatID = null;
            RightTabControl.CutSubCatID = null;


            IsThereACopy = false;
            IsThereACut = false;
            ToBeCutList.Clear();
            ToBeCopiedList.Clear();
            SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
            SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;
            SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
            SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();

        }

    }
}
