/*
 * Moves the items multi-selected among the right tabs out of the entry marked by adf4ygfgh54fg and
 * into the entry whose fdgs4dfgdfg equals this tab's Tag, inside the top entry whose adfs234dfsdfd
 * equals y4543dsfs3432dfd. DragNDropSomeRightTabItems does the list edits, name de-duplication and
 * data-folder moves on the calling thread, then hands the file moves to a BackgroundWorker.
 * MoveFilesBackgroundWorker_DoWork moves or copies each file and reports those saved under a
 * changed name, and MoveFilesBackgroundWorker_RunWorkerCompleted writes those names back into the
 * items. The two entry IDs travel in BackGroundWorkerInputData and come back in
 * BackGroundWorkerOutputData, so the write-back looks entries up by the IDs captured at drop time,
 * not by the current selection. The static RightTabItem.MultiSelectedRightItem set is read, shrunk
 * and finally cleared here, and the rest of the file colours the tab header, shows and removes
 * insertion adorners during a drag and records where a drag starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SyleVia.BookData;

#pragma warning disable 1591

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabItem : TabItem, IDisposable
    {
        #region drag and drop





        /// <summary>
        /// Works in passes over allLibs.dsfoo32ro32o90s3: collect the selected items from the
        /// source entry, build the relative source and target folders, insert the items into the
        /// target entry while renaming clashes, then refresh, highlight and reselect. Each pass
        /// finds its entries again by walking sdf34e23fds and dfgdf43dfg433, and most stop at the
        /// first match at each level.
        /// </summary>
        private void DragNDropSomeRightTabItems()
        {
            BackGroundWorkerOutputData backGroundWorkerOutputData = new BackGroundWorkerOutputData();

            BackGroundWorkerInputData backGroundWorkerInputData = new BackGroundWorkerInputData();

            // False makes MoveFilesBackgroundWorker_DoWork move each file with MoveTo; true would
            // copy it and leave the source in place.
            backGroundWorkerInputData.IsCopyNPaste = false;

            // Holds the objects returned by afsaji324923989sdfjkjjksdjf93942 for each selected
            // item; these, not the objects in the source list, are the ones later inserted into
            // the target entry.
            List<dfsdfderew> RemovedRightItemsForMove = new List<dfsdfderew>();

            // If allLibs or dsfoo32ro32o90s3 is null this list stays empty and the early return
            // below fires, which is why the later passes use allLibs without checking it.
            if (allLibs != null)
            {
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        // Only the top entry whose adfs234dfsdfd equals y4543dsfs3432dfd is
                        // searched; the break at the end of this block stops at the first such
                        // entry.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                            {
                                // The source entry is the one whose fdgs4dfgdfg equals the top
                                // entry's adf4ygfgh54fg.
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();

                                    for (int x = 0; x < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count; x++)
                                    {
                                        // Each matching ID is removed from MultiSelectedRightItem
                                        // as it is taken, so the set works as a to-do list and the
                                        // scan stops once it is empty. IDs not found in this entry
                                        // stay in the set until the Clear at the end of the
                                        // method, which the early return below skips.
                                        if (SyleVia.Tab.Right.RightTabItem.MultiSelectedRightItem.Contains
                                        (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[x].dsf3r3d))
                                        {
                                            RemovedRightItemsForMove.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[x].afsaji324923989sdfjkjjksdjf93942());

                                            SyleVia.Tab.Right.RightTabItem.MultiSelectedRightItem.Remove(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[x].dsf3r3d);

                                            if (SyleVia.Tab.Right.RightTabItem.MultiSelectedRightItem.Count == 0)
                                            {
                                                // Leaves only the item loop; the break after it
                                                // leaves the entry loop in any case.
                                                break;
                                            }
                                        }
                                    }

                                    break;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // Nothing selected in the source entry: no list, folder or file is touched and
            // MultiSelectedRightItem keeps its contents.
            if (RemovedRightItemsForMove.Count == 0) return;

            // Both paths are relative; they are later joined to the root
            // mcmnjernj3948dfjisjdkjj3s3d for files and to asdfsajk3jkjisjdfij3jkjskdfs for data
            // folders.
            string targetDirectory = null;

            string sourceDirectory = null;



            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();


                    // Both paths start as sdf3432gfsdf joined with the top entry's sdfsd324dvcv3,
                    // and each then gets the dfsgrd4534fdg56435fgfd of its own entry appended;
                    // with top folder T, source folder S and target folder U they become
                    // sdf3432gfsdf/T/S and sdf3432gfsdf/T/U.
                    targetDirectory = System.IO.Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf,
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);

                    backGroundWorkerInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;


                    sourceDirectory = System.IO.Path.Combine(allLibs.dsfoo32ro32o90s3.sdf3432gfsdf,
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);


                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                        {
                            sourceDirectory = System.IO.Path.Combine(sourceDirectory,
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd);


                            break;
                        }
                    }


                    // The target entry is the one whose fdgs4dfgdfg equals this tab's Tag. If none
                    // matches, targetDirectory stays at the top folder and SelectedSubCatID is
                    // left unset.
                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.Tag.ToString())
                        {
                            targetDirectory = System.IO.Path.Combine(targetDirectory,
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd);

                            backGroundWorkerInputData.SelectedSubCatID =
                                            this.Tag.ToString();

                            break;
                        }
                    }
                }
            }

            // RemovedRightItemsForMove is already known to be non-empty here, so entering the
            // block depends on both directories having been set.
            if (RemovedRightItemsForMove != null && RemovedRightItemsForMove.Count > 0 && targetDirectory != null &&
                sourceDirectory != null)
            {
                FileInfo[] allTargetFileInfos = new FileInfo[1];

                System.IO.DirectoryInfo targetDir = null;

                List<string> _NamesList = new List<string>();

                List<string> _AvoidNamesList = new List<string>();

                try
                {
                    // Creating the target folder first lets GetFiles list it. An exception
                    // anywhere in this try leaves _NamesList with whatever names were collected
                    // before it, possibly none.
                    targetDir = new System.IO.DirectoryInfo
                    (System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, targetDirectory));

                    if (!targetDir.Exists)
                    {
                        targetDir.Create();
                    }

                    allTargetFileInfos = targetDir.GetFiles();

                    for (int i = 0; i < allTargetFileInfos.Length; i++)
                    {
                        // Names are kept without extension so a clash is found even when two files
                        // differ only in extension: a.txt and a.doc both count as a.
                        _NamesList.Add(System.IO.Path.GetFileNameWithoutExtension(allTargetFileInfos[i].Name));
                    }
                }
                catch
                {
                }

                // Adds what the target entry's own items already use: file names without extension
                // to _NamesList and sdfsdfe values to _AvoidNamesList, so each moved item is
                // checked against both the disk and the entry's list.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.Tag.ToString())
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();



                                for (int m = 0; m < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count; m++)
                                {
                                    if (!_NamesList.Contains
                                    (System.IO.Path.GetFileNameWithoutExtension(
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[m].gfhgf5645654fghgf)))
                                    {
                                        _NamesList.Add(System.IO.Path.GetFileNameWithoutExtension(
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[m].gfhgf5645654fghgf));
                                    }


                                    if (!_AvoidNamesList.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[m].sdfsdfe))
                                    {
                                        _AvoidNamesList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[m].sdfsdfe);
                                    }
                                }

                                break;
                            }
                        }

                        break;
                    }
                }

                // Set for the duration of the insertion pass and cleared right after it.
                allControls.dfd967856dfg.IsWorkingOnData = true;

                // Unlike the other passes, this outer loop has no break, so every top entry
                // matching y4543dsfs3432dfd is processed.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();


                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.Tag.ToString())
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();

                                // busIndex is also the insertion index, so the moved items go to
                                // the front of the target lists in collected order: items A, B, C
                                // land at 0, 1, 2 ahead of the existing ones.
                                for (int busIndex = 0; busIndex < RemovedRightItemsForMove.Count; busIndex++)
                                {
                                    // Slot 0 holds the full source path, slot 1 the full target
                                    // path, slot 2 the item's ID dsf3r3d;
                                    // MoveFilesBackgroundWorker_DoWork reads them in that order.
                                    string[] fileInfoPair = new string[3];


                                    SyleVia.BookData.dfsdfderew movedItem = RemovedRightItemsForMove[busIndex];


                                    if (movedItem.gfhgf5645654fghgf != null)
                                    {
                                        // Full source path: the root mcmnjernj3948dfjisjdkjj3s3d,
                                        // then the relative source folder, then the item's stored
                                        // file name gfhgf5645654fghgf.
                                        fileInfoPair[0] = System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, 
                                        System.IO.Path.Combine(sourceDirectory, movedItem.gfhgf5645654fghgf));
                                    }

                                    FileInfo sourceFile = null;

                                    if (fileInfoPair[0] != null)
                                    {
                                        sourceFile = new FileInfo(fileInfoPair[0]);
                                    }

                                    // An item whose source file is missing, or which has no
                                    // gfhgf5645654fghgf, queues no file move but is still inserted
                                    // and still has its data folder moved below.
                                    if (sourceFile != null && sourceFile.Exists)
                                    {
                                        try
                                        {


                                            // The clash test ignores case and compares names
                                            // without extension. On a clash the name from
                                            // FindNextName plus the old extension is stored in
                                            // gfhfghfghg.
                                            if (_NamesList.Count > 0 && _NamesList.Exists(n => string.Equals(n,
                                            System.IO.Path.GetFileNameWithoutExtension(movedItem.gfhgf5645654fghgf), StringComparison.OrdinalIgnoreCase)))
                                            {
                                                string fileExt = System.IO.Path.GetExtension(movedItem.gfhgf5645654fghgf);

                                                movedItem.gfhfghfghg = SyleVia.Utilities.Utilities.FindNextName
                                                (System.IO.Path.GetFileNameWithoutExtension(movedItem.gfhgf5645654fghgf), _NamesList, true) 
                                                + fileExt;
                                            }

                                            if (movedItem.gfhgf5645654fghgf != null)
                                            {
                                                // The target path is built the same way from
                                                // targetDirectory, and only when the source file
                                                // exists.
                                                fileInfoPair[1] = System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, System.IO.Path.Combine(targetDirectory,
                                                    movedItem.gfhgf5645654fghgf));
                                            }


                                            if (fileInfoPair[0] != null && fileInfoPair[1] != null)
                                            {
                                                fileInfoPair[2] = movedItem.dsf3r3d;

                                                backGroundWorkerInputData.FileInfoPairs.Add(fileInfoPair);

                                                // Recording the name makes a later item in the same
                                                // batch with the same name count as a clash.
                                                if (!_NamesList.Contains
                                                (System.IO.Path.GetFileNameWithoutExtension(movedItem.gfhgf5645654fghgf)))
                                                {
                                                    _NamesList.Add(System.IO.Path.GetFileNameWithoutExtension(movedItem.gfhgf5645654fghgf));
                                                }
                                            }
                                        }
                                        catch (IOException)
                                        {
                                        }
                                    }

                                    
                                    // sdfsdfe is de-duplicated against _AvoidNamesList through the
                                    // two-argument FindNextName, then recorded so later items in
                                    // the batch avoid it too.
                                    if (_AvoidNamesList.Count > 0 && _AvoidNamesList.Contains(movedItem.sdfsdfe))
                                    {
                                        movedItem.sdfsdfe = SyleVia.Utilities.Utilities.
                                        FindNextName(movedItem.sdfsdfe, _AvoidNamesList);
                                    }

                                    if (!_AvoidNamesList.Contains(movedItem.sdfsdfe))
                                    {
                                        _AvoidNamesList.Add(movedItem.sdfsdfe);
                                    }
                                    
                                    // The two lists stay index-aligned: sdf34dsfsd gets the item
                                    // and sdfsdf34dsfds gets, at the same position, an
                                    // sdf3423dsfsd built from the possibly renamed sdfsdfe and the
                                    // ID.
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Insert(busIndex, movedItem);

                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Insert(
                                        busIndex, new sdf3423dsfsd(movedItem.sdfsdfe, movedItem.dsf3r3d));

                                    // The first inserted item becomes the target entry's
                                    // fdsg435hjghf56fgf; the final pass below overwrites it with
                                    // the last dropped ID.
                                    if (busIndex == 0)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf = movedItem.dsf3r3d;
                                    }

                                    // Called with each moved ID right after the item enters the
                                    // target lists.
                                    allLibs.dsfoo32ro32o90s3.fdgfdgdf34dfgdf(movedItem.dsf3r3d);

                                    // The book keeps its ID, so its data folder moves along to the
                                    // target's folder. The copy then takes the target's IDs and
                                    // folders, as a book added to a sub-category does, and its XML
                                    // is saved there.
                                    try
                                    {
                                        // The parent folder is created first because
                                        // DirectoryInfo.MoveTo needs the destination's parent to
                                        // exist and throws if the destination already exists; such
                                        // failures are swallowed and the folder stays where it
                                        // was.
                                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, targetDirectory));
                                        new System.IO.DirectoryInfo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, sourceDirectory, movedItem.dsf3r3d)).MoveTo(
                                            System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, targetDirectory, movedItem.dsf3r3d));
                                    }
                                    catch
                                    {
                                    }

                                    // dfgsdfg45435fgfd on the target entry and
                                    // asfdsajiu32488dsfjij3i4j238udsfu32423df on the item run once
                                    // per item, after the folder move.
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgsdfg45435fgfd();

                                    movedItem.asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                    // Removes the moved item's right tab, matched by Tag against
                                    // the ID; only the first match is removed.
                                    for (int k = 0; k < allControls.dsfssdf34r23423.Items.Count; k++)
                                    {
                                        if ((allControls.dsfssdf34r23423.Items[k] as SyleVia.Tab.Right.RightTabItem).Tag.ToString()
                                        == movedItem.dsf3r3d)
                                        {
                                            allControls.dsfssdf34r23423.Items.RemoveAt(k);
                                            break;
                                        }
                                    }
                                }
                                
                                // Called once per target entry, after all items are inserted, with
                                // this tab's Tag.
                                allControls.dfgdfg4534(this.Tag.ToString()); 
                            }
                        }
                    }
                }

                allControls.dfd967856dfg.IsWorkingOnData = false;
            }
            


            // No pair is queued when no source file existed, and then no worker runs; the list
            // edits above stand without it.
            if (backGroundWorkerInputData.FileInfoPairs.Count > 0)
            {
                try
                {
                    // The worker is reused when idle; a new one is created if none exists or the
                    // previous one is still busy. Handlers are attached only at creation, so they
                    // never fire twice.
                    if (MoveFilesBackgroundWorker == null || MoveFilesBackgroundWorker.IsBusy)
                    {
                        MoveFilesBackgroundWorker = new BackgroundWorker();

                        MoveFilesBackgroundWorker.DoWork += MoveFilesBackgroundWorker_DoWork;

                        MoveFilesBackgroundWorker.RunWorkerCompleted += MoveFilesBackgroundWorker_RunWorkerCompleted;
                    }



                    // A still-running previous move gets its own worker above, so this batch is
                    // started here as well. Any exception here is swallowed.
                    if (!MoveFilesBackgroundWorker.IsBusy)
                    {
                        // Registers the worker in the shared sdfaji34ijdsfs list; the Contains
                        // check keeps a reused worker from being added twice.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFilesBackgroundWorker))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFilesBackgroundWorker);
                        }



                        // The worker reads FileInfoPairs on its own thread, and DoWork rewrites
                        // slot 1 of a pair in place when it falls back to a new name.
                        MoveFilesBackgroundWorker.RunWorkerAsync(backGroundWorkerInputData);
                    }
                }
                catch
                {
                }
            }
            
            
            // Reselects the right tab whose Tag equals fdsg435hjghf56fgf of
            // dsfsdfs33qdcgdfds.ghdfg4534fgfdd when both are set; nothing is selected if no tab
            // matches.
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf != null)
            {
                for (int k = 0; k < allControls.dsfssdf34r23423.Items.Count; k++)
                {
                    if ((allControls.dsfssdf34r23423.Items[k] as SyleVia.Tab.Right.RightTabItem).Tag != null &&
                    (allControls.dsfssdf34r23423.Items[k] as SyleVia.Tab.Right.RightTabItem).Tag.ToString() == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                    {
                        allControls.dsfssdf34r23423.SelectedIndex = k;
                        break;
                    }
                }
            }


            // Every pass begins the same way: kjfgh34fgdhhgf on dsfoo32ro32o90s3, then
            // fghfgh443rfgrnuy56tgh on the matched top entry.
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    
                    int count = 0;

                    // Calls dfgdsfg454fdg454 on both the source and the target entries and stops
                    // once both are seen. If the Tag equals the source ID, both tests hit the same
                    // entry, which is called twice, and count reaches 2 at once.
                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();

                            count += 1;
                        }

                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.Tag.ToString())
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();

                            count += 1;
                        }

                        
                        if (count == 2)
                        {
                            break;
                        }
                    }
                    
   

                    break;
                }
            }
            

            // IDs in collected order; used both for highlighting and as the target entry's new
            // sdfs543234dsfds.
            List<string> dragRigntTabItemIDsList = new List<string>();

            for (int k = 0; k < RemovedRightItemsForMove.Count; k++)
            {
                dragRigntTabItemIDsList.Add(RemovedRightItemsForMove[k].dsf3r3d);
            }

            allControls.dsfssdf34r23423.HighLightTabItems(dragRigntTabItemIDsList);


            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.Tag.ToString())
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();

                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dsfsd3432df = true;

                            // sdfs543234dsfds is replaced, not merged, so after the drop it holds
                            // just the dropped IDs, and fdsg435hjghf56fgf becomes the last one: C
                            // for A, B, C.
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfs543234dsfds.Clear();

                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfs543234dsfds.AddRange(dragRigntTabItemIDsList);

                            if (dragRigntTabItemIDsList.Count > 0)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf
                                = dragRigntTabItemIDsList[dragRigntTabItemIDsList.Count - 1];
                            }

                            break;
                        }
                    }

                    break;
                }
            }


            // Cleared last, including any IDs that were never found in the source entry.
            SyleVia.Tab.Right.RightTabItem.MultiSelectedRightItem.Clear();
        }

        /// <summary>
        /// Raised through the synchronization context captured by RunWorkerAsync, so when the
        /// worker is started from WPF UI code it runs on the dispatcher thread and may edit the
        /// lists. For each [ID, path] pair it sets gfhfghfghg of the first item with that ID in the
        /// target entry; a null Result or an ID no longer present changes nothing.
        /// </summary>
        private void MoveFilesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackGroundWorkerOutputData backGroundWorkerOutputData = e.Result as BackGroundWorkerOutputData;

            if (backGroundWorkerOutputData != null)
            {
                if (backGroundWorkerOutputData.InfoPairs.Count > 0)
                {
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                            {
                                // The entries are matched by the IDs captured at drop time, not by
                                // y4543dsfs3432dfd or adf4ygfgh54fg as they are now.
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == backGroundWorkerOutputData.SelectedTopCatID)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                    
                                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                                    {
                                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == backGroundWorkerOutputData.SelectedSubCatID)
                                        {
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();

                                            for (int k = 0; k < backGroundWorkerOutputData.InfoPairs.Count; k++)
                                            {
                                                for (int m = 0;
                                                m < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count;
                                                m++)
                                                {
                                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].
                                                    sdf34dsfsd[m].dsf3r3d == backGroundWorkerOutputData.InfoPairs[k][0])
                                                    {
                                                        // Only the file-name part is stored: a pair path
                                                        // root/T/U/name.ext gives name.ext.
                                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].
                                                        sdf34dsfsd[m].gfhfghfghg
                                                        = System.IO.Path.GetFileName(backGroundWorkerOutputData.InfoPairs[k][1]);

                                                        break;
                                                    }
                                                }
                                            }



                                            break;
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and touches only the file system and the input object. For
        /// each [source, target, ID] triple it deletes any file at the target, moves the source
        /// there (or copies it when IsCopyNPaste is set), copies instead when the move throws and
        /// left no complete target, and as a last step copies to a name from StrongSafeFileName.
        /// Only files saved under that last name are reported back, as [ID, new target path].
        /// </summary>
        private void MoveFilesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackGroundWorkerInputData backGroundWorkerInputData =
            e.Argument as BackGroundWorkerInputData;

            BackGroundWorkerOutputData backGroundWorkerOutputData = new BackGroundWorkerOutputData();

            backGroundWorkerOutputData.SelectedTopCatID = backGroundWorkerInputData.SelectedTopCatID;

            backGroundWorkerOutputData.SelectedSubCatID = backGroundWorkerInputData.SelectedSubCatID;

            if (backGroundWorkerInputData != null)
            {
                List<string[]> fileInfoPairs = backGroundWorkerInputData.FileInfoPairs;

                List<string[]> newFileInfoPairs = new List<string[]>();

                if (fileInfoPairs != null)
                {
                    for (int i = 0; i < fileInfoPairs.Count; i++)
                    {
                        // Deleting first clears the way for MoveTo, which throws if the
                        // destination exists; a failed delete is ignored and the move then lands
                        // in the catch below.
                        FileInfo targetFile = new FileInfo(fileInfoPairs[i][1]);

                        try
                        {
                            if (targetFile != null)
                            {
                                if (targetFile.Exists)
                                {
                                    targetFile.Delete();
                                }
                            }
                        }
                        catch
                        {
                        }


                        FileInfo sourceFile = null;

                        try
                        {
                            sourceFile = new FileInfo(fileInfoPairs[i][0]);
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (sourceFile != null && sourceFile.Exists && fileInfoPairs[i][1] != null)
                            {
                                // A drop sets IsCopyNPaste to false, so files are moved; the copy
                                // branch overwrites any target.
                                if (!backGroundWorkerInputData.IsCopyNPaste)
                                {
                                    sourceFile.MoveTo(targetFile.FullName);
                                }
                                else
                                {
                                    sourceFile.CopyTo(targetFile.FullName, true);
                                }
                            }
                        }
                        catch
                        {
                            // A new FileInfo is made because FileInfo caches Exists and Length
                            // once read. If the failed move still left a target of the same
                            // length, nothing more is done; otherwise the file is copied and the
                            // source stays in place.
                            FileInfo onlyTestTargetFile = new FileInfo(fileInfoPairs[i][1]);

                            if (!onlyTestTargetFile.Exists || sourceFile.Length != onlyTestTargetFile.Length)
                            {
                                try
                                {
                                    if (sourceFile != null && sourceFile.Exists && fileInfoPairs[i][1] != null)
                                    {
                                        sourceFile.CopyTo(onlyTestTargetFile.FullName, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        

                        // Again a new FileInfo, for the same caching reason, to see whether any
                        // attempt above produced the target.
                        FileInfo yesOrNoTargetFile = new FileInfo(fileInfoPairs[i][1]);

                        bool IsFileRenamed = false;

                         

                        // Last attempt: the target name without extension goes through
                        // StrongSafeFileName and the file is copied there, so dir/name.ext becomes
                        // dir/ plus the returned name plus .ext. Slot 1 is rewritten in place so
                        // the reported path is the one used.
                        if (!yesOrNoTargetFile.Exists)
                        {
                            try
                            {
                                if (sourceFile != null && sourceFile.Exists && fileInfoPairs[i][1] != null)
                                {
                                    string NewFileDirectoryPath = System.IO.Path.GetDirectoryName(fileInfoPairs[i][1]);

                                    string NewFileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileInfoPairs[i][1]);

                                    string NewFileExtension = System.IO.Path.GetExtension(fileInfoPairs[i][1]);

                                    fileInfoPairs[i][1] = System.IO.Path.Combine(NewFileDirectoryPath,
                                    SyleVia.Utilities.Utilities.StrongSafeFileName(NewFileNameWithoutExtension) + NewFileExtension);

                                    sourceFile.CopyTo(fileInfoPairs[i][1], true);


                                    IsFileRenamed = true;
                                }
                            }
                            catch
                            {
                            }
                        }



                        // Only files saved under the rewritten name are reported; files that
                        // reached their planned target need no write-back.
                        if (new FileInfo(fileInfoPairs[i][1]).Exists && IsFileRenamed)
                        {
                            string[] newPair = new string[2];

                            newPair[0] = fileInfoPairs[i][2];

                            newPair[1] = fileInfoPairs[i][1];

                            backGroundWorkerOutputData.InfoPairs.Add(newPair);
                        }

                        
                    }
                    

                    // Set only when the pair list is non-null; otherwise Result stays null and the
                    // completion handler does nothing.
                    e.Result = backGroundWorkerOutputData;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the header text to #F6F6F6 when IsSelected and to black otherwise, but only once
        /// allControls and its saddasdweqwewqeqwe exist; allControls is fetched lazily from the
        /// main window. OnUnselected repeats the same logic, so the colour follows whichever event
        /// fires.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            BrushConverter bc = new BrushConverter();

            var SelectedTextColor = (SolidColorBrush)bc.ConvertFromString("#F6F6F6");

            // A frozen brush can no longer be changed and can be shared between threads.
            SelectedTextColor.Freeze();

            var NonSelectedTextColor = (SolidColorBrush)bc.ConvertFromString("#000000");

            SelectedTextColor.Freeze();

            if (allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
            }

            if (allControls != null)
            {
                if (allControls.saddasdweqwewqeqwe != null)
                {
                    if (IsSelected)
                    {
                        TabItemTextBlock.Foreground = SelectedTextColor;
                    }
                    else
                    {
                        TabItemTextBlock.Foreground = NonSelectedTextColor;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as OnSelected; TabItem raises this after IsSelected has turned false, so the
        /// black brush is applied.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            BrushConverter bc = new BrushConverter();

            var SelectedTextColor = (SolidColorBrush)bc.ConvertFromString("#F6F6F6");

            SelectedTextColor.Freeze();

            var NonSelectedTextColor = (SolidColorBrush)bc.ConvertFromString("#000000");

            SelectedTextColor.Freeze();

            if (allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
            }

            if (allControls != null)
            {
                if (allControls.saddasdweqwewqeqwe != null)
                {
                    if (IsSelected)
                    {
                        TabItemTextBlock.Foreground = SelectedTextColor;
                    }
                    else
                    {
                        TabItemTextBlock.Foreground = NonSelectedTextColor;
                    }
                }
            }
        }

        

        /// <summary>
        /// Both drag-leave handlers only take the insertion marker away; a later drag-enter puts it
        /// back.
        /// </summary>
        private void LeftTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            this.RemoveInsertionAdorner();
        }

        private void CustomTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            this.RemoveInsertionAdorner();
        }

        private void CustomTabItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();

            // The marker appears only while an internal tab drag is running, and never on the tab
            // being dragged itself.
            if (IsDragging && DraggedCustomTabItem != this)
            {
                this.CreateInsertionAdorner(sender);
            }
        }

        /// <summary>
        /// Walks up the visual tree from sender to the element named PART_TabPanel and adds a
        /// LeftCustomTabItemInsertPreviewAdorner for this tab, with 0.35, to that panel's adorner
        /// layer. Any marker this tab already shows is removed first; with no such ancestor or
        /// layer nothing is shown.
        /// </summary>
        private void CreateRightTabItemInsertionAdorner(object sender)
        {
            this.RemoveInsertionAdorner();

            FrameworkElement element = sender as FrameworkElement;

            while (element != null && !element.Name.Equals("PART_TabPanel"))
            {
                element = VisualTreeHelper.GetParent(element) as FrameworkElement;
            }

            if (element == null) return;
            if (!element.Name.Equals("PART_TabPanel")) return;

            _adornerLayer = AdornerLayer.GetAdornerLayer(element);

            if (_adornerLayer != null)
            {
                _CustomRightTabInsertPreviewAdorner = new SyleVia.Tab.Left.LeftCustomTabItemInsertPreviewAdorner(this, 0.35, _adornerLayer);

                if (_CustomRightTabInsertPreviewAdorner != null)
                {
                    _adornerLayer.Add(_CustomRightTabInsertPreviewAdorner);
                }
            }
        }

        /// <summary>
        /// Same walk as CreateRightTabItemInsertionAdorner, but adds a CustomTabInsertAdorner,
        /// which is also given the panel element.
        /// </summary>
        private void CreateInsertionAdorner(object sender)
        {
            this.RemoveInsertionAdorner();

            FrameworkElement element = sender as FrameworkElement;

            while (element != null && !element.Name.Equals("PART_TabPanel"))
            {
                element = VisualTreeHelper.GetParent(element) as FrameworkElement;
            }

            if (element == null) return;
            if (!element.Name.Equals("PART_TabPanel")) return;

            _adornerLayer = AdornerLayer.GetAdornerLayer(element);

            if (_adornerLayer != null)
            {
                _customTabInsertAdorner = new CustomTabInsertAdorner(this, 0.35, _adornerLayer, element);

                if (_customTabInsertAdorner != null)
                {
                    _adornerLayer.Add(_customTabInsertAdorner);
                }
            }
        }

        /// <summary>
        /// First removes every adorner of either marker type that the layer returns for this tab,
        /// including any no longer held in the fields, then removes the stored ones and nulls all
        /// three fields so the next Create starts afresh. With no stored layer only the clearing
        /// happens.
        /// </summary>
        private void RemoveInsertionAdorner()
        {
            if (_adornerLayer != null)
            {
                Adorner[] insertionAdorners = _adornerLayer.GetAdorners(this);
                if (insertionAdorners != null)
                {
                    foreach (Adorner adorner in insertionAdorners)
                    {
                        if (adorner != null)
                        {
                            if (adorner is CustomTabInsertAdorner || adorner is SyleVia.Tab.Left.LeftCustomTabItemInsertPreviewAdorner)
                            {
                                _adornerLayer.Remove(adorner);
                            }
                        }
                    }
                }
            }

            if (_customTabInsertAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_customTabInsertAdorner);
                _customTabInsertAdorner = null;
                _adornerLayer = null;
            }


            if (_CustomRightTabInsertPreviewAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_CustomRightTabInsertPreviewAdorner);
                _CustomRightTabInsertPreviewAdorner = null;
                _adornerLayer = null;
            }



            // The fields are cleared in any case, even when a block above has already nulled
            // _adornerLayer.
            _CustomRightTabInsertPreviewAdorner = null;

            _customTabInsertAdorner = null;

            _adornerLayer = null;
        }
        

        /// <summary>
        /// A press counts as a drag start only when the pressed element is, or contains, the
        /// element named TopBdCustomTabItem; sender is then stored in DraggedCustomTabItem, which
        /// CustomTabItem_PreviewDragEnter compares against.
        /// </summary>
        private void CustomTabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Visual visual = e.OriginalSource as Visual;

            FrameworkElement E = null;

            if (visual != null)
            {
                E = visual as FrameworkElement;

                if (IsChildName(E, "TopBdCustomTabItem"))
                {
                    DraggedCustomTabItem = sender as FrameworkElement;

                    this.Template.FindName("TopBdCustomTabItem", this);               
                }
            }
        }

        /// <summary>
        /// Depth-first search of obj and its visual descendants for an element with this Name;
        /// children that are not FrameworkElements are skipped along with their subtrees, and null
        /// gives false. It searches downward only, so pressing an element nested inside the named
        /// one does not match.
        /// </summary>
        private bool IsChildName(FrameworkElement obj, string name)
        {
            FrameworkElement innerE = null;

            if (obj != null)
            {
                innerE = obj;

                if (obj.Name.Equals(name)) return true;

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(innerE); i++)
                {
                    FrameworkElement innerElement = VisualTreeHelper.GetChild(innerE, i) as FrameworkElement;

                    if (innerElement != null)
                    {
                        if (IsChildName(innerElement, name)) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Leaving the tab clears its tooltip and MouseMoveCurrentCustomTabItemID. A running
        /// LoadBookTimer is stopped with IsFirstTimeLoadBook set to true and IsEnterLoadBookTimer
        /// to false; a timer that is not running leaves both flags as they are.
        /// </summary>
        private void CustomTabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            this.ToolTip = null;

            MouseMoveCurrentCustomTabItemID = null;

            if (LoadBookTimer != null && LoadBookTimer.IsEnabled)
            {
                IsFirstTimeLoadBook = true;

                IsEnterLoadBookTimer = false;

                LoadBookTimer.Stop();

                LoadBookTimer.IsEnabled = false;
            }
        }

        
    }
}
