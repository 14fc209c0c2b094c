/*
 * Moves the left-pane entries listed in ToBeCutList out of the library whose dsfsfsdf equals
 * CutLibID and into the library held in allLibs.dsfoo32ro32o90s3. It finds the source entries and
 * makes a copy of each with dfdsfsd8546342ff. It then purges queued tasks and list entries tied to
 * those IDs and queues the originals' on-disk paths for removal behind a 5-second DispatcherTimer.
 * Each copy is retargeted to the destination library with a unique name, and the originals are
 * dropped from the source. An undo command is pushed, and a BackgroundWorker is started with
 * old/new path pairs. Cut/copy state is then cleared on the left, right and custom tab controls,
 * all of which share it through static members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SyleVia.Interface.Tab;
using SyleVia.Tab.Right;
using System.IO;
using SyleVia.BookData;
using System.ComponentModel;
using SyleVia.Controls;
using System.Windows.Threading;
using SyleVia.Utilities;

using RightDatas = SyleVia.BookData.fds43r45342dd;
using LeftDatas = SyleVia.BookData.dfsdfderew;



#pragma warning disable 1591

namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl :TabControl, IDisposable
    {
        #region COPY_FUNCTION

        /// <summary>
        /// Relies on CutLibID and ToBeCutList already being filled by an earlier cut. If no library
        /// matches CutLibID or none of its entries match ToBeCutList, it resets IsWorkingOnData and
        /// returns without changing anything.
        /// </summary>
        public void CutAndPasteLeftTabItems()
        {

            // The left multi-selection is cleared first, so nothing still selected refers to
            // entries that are about to move.
            LeftTabItem.MultiSelectedLeftItem.Clear();
            // Within this method IsWorkingOnData is set back to false only on the early return
            // below.
            IsWorkingOnData = true;
            BackGroundWorkerInputData backGroundWorkerInputData = new BackGroundWorkerInputData();

            // dataRecord gathers fgh5465967hhj445 output from every copy and is later handed to
            // the snapshot. OldFileRecord holds the originals and CopiedFileRecord holds their
            // copies, at matching indexes.
            List<LeftDatas> dataRecord = new List<LeftDatas>();
            List<RightDatas> OldFileRecord = new List<RightDatas>();
            List<RightDatas> CopiedFileRecord = new List<RightDatas>();
            // Each cut ID is stored here once, however many times it appears in ToBeCutList, so
            // the per-ID cleanup loops act on it once.
            List<string> DirectoriesPasteToTopCat = new List<string>();
            // This stays null when no library matches CutLibID, which triggers the early return.
            string CopyTopCatName = null;
            // Holds the index in sdf3423dsfgefs of the entry whose ID equals y4543dsfs3432dfd. It
            // stays 0 if none matches and is passed to the undo command as PosInt.
            int IndexPosition = 0;

            // Only the first library whose dsfsfsdf equals CutLibID is processed, because of the
            // break after its work.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    var LeftTopCatDatabase = allLibs.sdfer3wer[i];
                    LeftTopCatDatabase.kjfgh34fgdhhgf();
                    CopyTopCatName = LeftTopCatDatabase.sdf3432gfsdf;

                    // Both branches of the count test break, so each cut ID collects only the
                    // first entry with that adfs234dfsdfd. Results follow ToBeCutList order: cut
                    // IDs ["a","b"] over entries [b, a] give OldFileRecord [a, b].
                    for (int j = 0; j < ToBeCutList.Count; j++)
                    {
                        for (int k = 0; k < LeftTopCatDatabase.sdf34e23fds.Count; k++)
                        {
                            if (LeftTopCatDatabase.sdf34e23fds[k].adfs234dfsdfd == ToBeCutList[j])
                            {
                                // fghfgh443rfgrnuy56tgh runs on the original before it is recorded
                                // and before the copy is made from it.
                                LeftTopCatDatabase.sdf34e23fds[k].fghfgh443rfgrnuy56tgh();

                                OldFileRecord.Add(LeftTopCatDatabase.sdf34e23fds[k]);
                                // The copy is appended right after its original, so index i in
                                // both lists refers to the same entry until OldFileRecord is
                                // reversed further down.
                                CopiedFileRecord.Add(LeftTopCatDatabase.sdf34e23fds[k].dfdsfsd8546342ff());
                                if (!DirectoriesPasteToTopCat.Contains(LeftTopCatDatabase.sdf34e23fds[k].adfs234dfsdfd))
                                {
                                    DirectoriesPasteToTopCat.Add(LeftTopCatDatabase.sdf34e23fds[k].adfs234dfsdfd);
                                }
                                if (CopiedFileRecord.Count == ToBeCutList.Count)
                                {
                                    break;
                                }
                                else
                                {
                                    break;
                                }

                            }
                        }
                    }
                    // IndexPosition is looked up in the source library before any entry is removed
                    // from it.
                    for (int j = 0; j < LeftTopCatDatabase.sdf3423dsfgefs.Count; j++)
                    {
                        if (LeftTopCatDatabase.sdf3423dsfgefs[j].ID == LeftTopCatDatabase.y4543dsfs3432dfd)
                        {
                            IndexPosition = j;
                            break;
                        }
                    }
                    break;
                }
            }

            // Nothing matched, so the method exits before it touches any shared list, timer or
            // file state.
            if (CopiedFileRecord.Count == 0 || CopyTopCatName == null)
            {
                IsWorkingOnData = false;
                return;
            }

            // For each cut ID, y56yfdg4342 is called at most once, and only if some control in
            // dfgdf345435 has a Tag whose string equals that ID.
            if(allControls.dfgdf345435 != null && allControls.dfgdf345435.Count > 0)
            {
                for(int i = 0; i < DirectoriesPasteToTopCat.Count; i++)
                {
                    for(int j = 0; j < allControls.dfgdf345435.Count; j++)
                    {
                        if(allControls.dfgdf345435[j].Tag!=null && allControls.dfgdf345435[j].Tag.ToString() == DirectoriesPasteToTopCat[i])
                        {
                            allControls.y56yfdg4342(DirectoriesPasteToTopCat[i]);
                            break;
                        }
                    }
                }
            }

            // For each cut ID, three shared lists are swept under their own locks. Each sweep runs
            // backwards so that RemoveAt does not shift items that are still to be checked.
            for (int i = 0; i < DirectoriesPasteToTopCat.Count; i++)
            {
                var topCatID = DirectoriesPasteToTopCat[i];
                if (topCatID != null)
                {

                    // Removes only Index-type tasks whose BookToken.indexBook.ghjntytyertre
                    // matches the ID. Tasks of other types are kept, and the null checks skip
                    // tasks with no token or book.
                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                    {
                        if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                        {
                            for (int m = mdsiowoeroriee.TaskList.Count - 1; m >= 0; m--)
                            {
                                if (mdsiowoeroriee.TaskList[m].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[m].BookToken != null && mdsiowoeroriee.TaskList[m].BookToken.indexBook != null && mdsiowoeroriee.TaskList[m].BookToken.indexBook.ghjntytyertre == topCatID)
                                {
                                    mdsiowoeroriee.TaskList.RemoveAt(m);
                                }
                            }
                        }
                    }

                    // Drops every item in sdfasjij3i4jijsdikfjij34wsdfd whose ghjntytyertre equals
                    // the ID, while holding jjjjds8iu3984u38dsjhfujhj34ud.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; m >= 0; m--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[m].ghjntytyertre == topCatID)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(m);
                                }
                            }
                        }
                    }

                    // Same sweep over sdfjj3ijijskdfjikji3j4isfjkj343dfd, matched through each
                    // item's indexBook.ghjntytyertre.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                        {
                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; m >= 0; m--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[m].indexBook.ghjntytyertre == topCatID)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(m);
                                }
                            }
                        }
                    }
                }


            }

            // For each original, the earlier removal entries for its ID are replaced by five new
            // ones. These are picked up through sdfajkj324993osoo3s and the timer started
            // afterwards.
            for (int i = 0; i < OldFileRecord.Count; i++)
            {
                RightDatas tempData = OldFileRecord[i];
                string TempDataID = tempData.adfs234dfsdfd;

                // Every earlier entry with this ID is removed first, so only the entries built
                // below remain for it.
                for (int j = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; j >= 0; j--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[j].ID == TempDataID)
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(j);
                }

                // The flag is set before gfhfg67546ghth4 is called on the original.
                tempData.asdf32fgdsfgfd = true;
                tempData.gfhfg67546ghth4();
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(TempDataID))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(TempDataID);
                }

                //Add removed directory downloads to a list

                var tempdatabaseFilePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                // The directory path is
                // mcmnjernj3948dfjisjdkjj3s3d/sdafsad243523dfdfs/sdfsd324dvcv3 of the original. It
                // is read here because later the copy's sdafsad243523dfdfs is overwritten with the
                // destination library.
                tempdatabaseFilePath = Path.Combine(tempdatabaseFilePath, tempData.sdafsad243523dfdfs);
                tempdatabaseFilePath = Path.Combine(tempdatabaseFilePath, tempData.sdfsd324dvcv3);
                RemoveFileInfo downloadDirectoryInfo = new RemoveFileInfo();
                downloadDirectoryInfo.filename = tempdatabaseFilePath;
                downloadDirectoryInfo.ID = TempDataID;
                downloadDirectoryInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                downloadDirectoryInfo.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(downloadDirectoryInfo))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(downloadDirectoryInfo);
                }

                //Add removed databases to a list
                var databaseFilePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                databaseFilePath = Path.Combine(databaseFilePath, tempData.sdafsad243523dfdfs);
                // The file is named after the ID. For ID "abc" the path is
                // asdfsajk3jkjisjdfij3jkjskdfs/sdafsad243523dfdfs/abc.xml.
                databaseFilePath = Path.Combine(databaseFilePath, tempData.adfs234dfsdfd + ".xml");
                RemoveFileInfo databaseFileInfo = new RemoveFileInfo();
                databaseFileInfo.filename = databaseFilePath;
                databaseFileInfo.ID = TempDataID;
                databaseFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                databaseFileInfo.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(databaseFileInfo))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(databaseFileInfo);
                }



                //Add removed content databases to a list
                var contentDatabasePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                contentDatabasePath = Path.Combine(contentDatabasePath, tempData.sdafsad243523dfdfs);
                // Uses the same root and library folder as the .xml path, but names a directory
                // after sdfsd324dvcv3.
                contentDatabasePath = Path.Combine(contentDatabasePath, tempData.sdfsd324dvcv3);
                RemoveFileInfo contentDirectoryInfo = new RemoveFileInfo();
                contentDirectoryInfo.filename = contentDatabasePath;
                contentDirectoryInfo.ID = TempDataID;
                contentDirectoryInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                contentDirectoryInfo.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(contentDirectoryInfo))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(contentDirectoryInfo);
                }

                //Add removed data searching top cat to a list

                var searchTopCatInfo = new RemoveFileInfo();
                // This entry carries no path and is identified only by its ID and the SearchTopCat
                // type.
                searchTopCatInfo.filename = null;
                searchTopCatInfo.ID = TempDataID;
                searchTopCatInfo.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                searchTopCatInfo.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchTopCatInfo))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchTopCatInfo);
                }

                // The ID is also added once to asdfjiskjk3ijsdfs.sdfsdferwe.
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(TempDataID))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(TempDataID);
                }

                //Add removed notes searching top cat to a list


                var noteTopCatInfo = new RemoveFileInfo();
                noteTopCatInfo.filename = null;
                noteTopCatInfo.ID = TempDataID;
                noteTopCatInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                noteTopCatInfo.TimeTick = DateTime.Now.Ticks;

                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(noteTopCatInfo))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(noteTopCatInfo);
                }

                // The ID is recorded once in the note searcher's DeletedTopCatIDs.
                if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(TempDataID))
                {
                    SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(TempDataID);
                }

            }

            // The removal timer is created on first use with a 5-second interval and the
            // skjkksdjfiiiii399dsf8934sdf handler. If it exists but is stopped, it is re-enabled.
            // A timer that is already running is left alone.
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

            // tempTopCatNames starts with the IDs already in the destination. existingNames holds
            // the distinct sdf32432dsfsdf values there, so the copies can be given names that are
            // not taken.
            List<string> tempTopCatNames = new List<string>();
            // The worker is told which library is the destination.
            backGroundWorkerInputData.SelectedLibID = allLibs.sdfsdf32343232sdf32;
            List<string> existingNames = new List<string>();
            for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; k++)
            {

                tempTopCatNames.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[k].adfs234dfsdfd);

                if (!existingNames.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[k].sdf32432dsfsdf))
                {
                    existingNames.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[k].sdf32432dsfsdf);
                }
            }


            if (CopiedFileRecord != null && CopiedFileRecord.Count > 0)
            {
                for (int i = 0; i < CopiedFileRecord.Count; i++)
                {
                   
                    string[] singlePairOld = new string[3];
                    string[] singlePairNew = new string[3];
                 
                    RightDatas tempData = CopiedFileRecord[i];
                    // tempDataID is read before fgdg437556 and the other calls, but adfs234dfsdfd
                    // is read again afterwards. So any ID those calls assign shows up in the "new"
                    // slots of the path pairs.
                    string tempDataID = tempData.adfs234dfsdfd;

                    // Each copy gets hb4523dsdfds set before it is retargeted.
                    tempData.hb4523dsdfds = true;

                    // Gets the current ID list of the destination, including copies added earlier
                    // in this batch.
                    tempData.fgdg437556(tempTopCatNames);
                    tempData.sdfsd32432ffd = allLibs.sdfsdf32343232sdf32;
                    // Both library fields of the copy now point to the destination library.
                    tempData.sdafsad243523dfdfs = allLibs.sdfsdf32343232sdf32;
                    tempData.dfgfdg45342fgfd();
                    tempData.sfgd43gh565j54();

                    // The copy's ID is added so that later copies in the same batch see it too.
                    if (!tempTopCatNames.Contains(tempData.adfs234dfsdfd))
                    {
                        tempTopCatNames.Add(tempData.adfs234dfsdfd);
                    }

                    // The old pair holds three items under the mcmnjernj3948dfjisjdkjj3s3d root.
                    // First is the source path built from CopyTopCatName and dsf3223dsfdsfds.
                    // Second is the destination path built from the destination's sdf3432gfsdf and
                    // sdfsd324dvcv3. Third is the ID.
                    singlePairOld[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(CopyTopCatName, tempData.dsf3223dsfdsfds));
                    singlePairOld[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, tempData.sdfsd324dvcv3));
                    singlePairOld[2] = tempData.adfs234dfsdfd;
                    backGroundWorkerInputData.FileInfoPairs.Add(singlePairOld);

                    // The data pair holds three items under the asdfsajk3jkjisjdfij3jkjskdfs root.
                    // First is CopyTopCatName with the ID read before the calls above. Second is
                    // the destination name with the current ID. Third is the current ID.
                    singlePairNew[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(CopyTopCatName, tempDataID ));
                    singlePairNew[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, tempData.adfs234dfsdfd));
                    singlePairNew[2] = tempData.adfs234dfsdfd;
                    backGroundWorkerInputData.DataInfoPairs.Add(singlePairNew);


                    // The name is checked against existingNames and then added to it, so two
                    // copies in one paste cannot end up with the same name.
                    tempData.sdf32432dsfsdf = SyleVia.Utilities.Utilities.FindNextName(tempData.sdf32432dsfsdf, existingNames);
                    if (!existingNames.Contains(tempData.sdf32432dsfsdf))
                    {
                        existingNames.Add(tempData.sdf32432dsfsdf);
                    }

                    // The copy is added to the destination before the source is changed.
                    allLibs.dsfoo32ro32o90s3.j56453srted(tempData);

                    // If the destination now has exactly one entry, or has no y4543dsfs3432dfd,
                    // that field is set to the first entry's ID.
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 1 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                    {
                        allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = allLibs.dsfoo32ro32o90s3.sdf34e23fds[0].adfs234dfsdfd;
                    }

                    dataRecord.AddRange(tempData.fgh5465967hhj445());
                }
            }
            else
            {
                return;
            }

            // The source library is handled a second time, after the copies are in place.
            // dsfsdf32fhfdg runs for each distinct cut ID, dfgdfgdfgr3 runs for the library, and
            // rte4rtertre runs last.
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == CutLibID)
                {
                    var LeftTopCatDatabase = allLibs.sdfer3wer[i];
                    LeftTopCatDatabase.kjfgh34fgdhhgf();

                    for (int j = 0; j < DirectoriesPasteToTopCat.Count; j++)
                    {
                        
                        LeftTopCatDatabase.dsfsdf32fhfdg(DirectoriesPasteToTopCat[j]);
                    }

                    if(CutLibID != null)
                    {
                        allControls.dfgdfgdfgr3(CutLibID);
                    }

                    LeftTopCatDatabase.rte4rtertre();

                    break;
                }
            }

            // Any exception in this block is caught and ignored, so the clearing of cut/copy state
            // after it always runs.
            try
            {
                // The snapshot receives the records gathered from every copy, but only when
                // mySnapShots exists.
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(dataRecord);
                }
                // FileCommandStack.IsWorkingOnFiles is set before the command is queued and the
                // worker starts.
                FileCommandStack.IsWorkingOnFiles = true;

                // OldFileRecord is reversed in place, so the command receives the originals in the
                // opposite order to the copies. For copies [a', b'] it receives originals [b, a].
                OldFileRecord.Reverse();
                // The command receives the main window's stack, both lists and IndexPosition. This
                // control's Tag serves as both TabControlID and TabItemID when the Tag is set.
                var cutcommand = new CutAndPasteTopCatCommandItem((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack, CopiedFileRecord, OldFileRecord);
                cutcommand.TabType = TabControlType.LeftTabControl;
                cutcommand.PosInt = IndexPosition;
                cutcommand.CreatedTimeTick = DateTime.Now.Ticks;
                if (this.Tag != null)
                {
                    cutcommand.TabControlID = this.Tag.ToString();
                    cutcommand.TabItemID = this.Tag.ToString();
                }
                (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(cutcommand);

                if (CutAndPasteDirectoryBackgroundWorker == null || CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    CutAndPasteDirectoryBackgroundWorker = new System.ComponentModel.BackgroundWorker();
                    CutAndPasteDirectoryBackgroundWorker.DoWork += CutAndPasteDirectoryBackgroundWorker_DoWork;
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerCompleted += CutAndPasteDirectoryBackgroundWorker_RunWorkerCompleted;
                }
                // A copy from an earlier paste that is still running keeps its own worker; this
                // paste gets the new one made above.
                if (!CutAndPasteDirectoryBackgroundWorker.IsBusy)
                {
                    // The worker is registered in sdfaji34ijdsfs only once and is then started
                    // with both path-pair lists.
                    if(!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(CutAndPasteDirectoryBackgroundWorker))
                      jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(CutAndPasteDirectoryBackgroundWorker);
                    CutAndPasteDirectoryBackgroundWorker.RunWorkerAsync(backGroundWorkerInputData);


                    if (System.Windows.Application.Current.MainWindow is mainWindow)
                    {
                        // The two static flags are set and the loading signs are started only
                        // after the worker has started.
                        mainWindow.fdoeroweosdfjoerwo = true;
                        mainWindow.sifwoeroweosdf = true;
                        (System.Windows.Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                    }
                }
            }
            catch
            {

            }
            // All three tab controls lose their selections and cut/copy lists. The right control's
            // CutLibID, CutTopCatID and CutSubCatID are reset as well, so a second paste finds
            // nothing to move.
            CustomTabItem.MultiSelectedCustomItem.Clear();
            RightTabItem.MultiSelectedRightItem.Clear();
            LeftTabItem.MultiSelectedLeftItem.Clear();
            RightTabControl.IsThereACopy = false;
            RightTabControl.IsThereACut = false;
            RightTabControl.ToBeCutList.Clear();
            RightTabControl.ToBeCopiedList.Clear();
            RightTabControl.CutLibID = null;
            RightTabControl.CutTopCatID = null;
            RightTabControl.CutSubCatID = null;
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
    }
}
#pragma warning restore 1591
