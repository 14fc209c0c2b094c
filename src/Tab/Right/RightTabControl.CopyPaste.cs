/*
 * Pastes books from a remembered source sub category into the selected sub category of the current
 * library, then copies their files and folders on a background worker.
 * CopyAndPasteSomeRightTabItems makes sure a library, a top category and a sub category exist. It
 * collects the source books named in ToBeCopiedList, rewrites them to point at the target, inserts
 * them into the target's two parallel lists and rebuilds the tab items from the model. It queues
 * path pairs in a BackGroundWorkerInputData, which MoveFilesBackgroundWorker_DoWork handles off
 * the UI thread. MoveFilesBackgroundWorker_RunWorkerCompleted then finds the pasted books again by
 * the returned IDs and passes them to sfdsij34ijijdisfjij3432dfs for reloading. RemoveItem raises
 * a cancelable closing event before removing a tab, and the two small classes only carry data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.IO;
using SyleVia;
using SyleVia.Controls;
using SyleVia.BookData;

namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        public void CopyAndPasteSomeRightTabItems()
        {
            // Find Current Right Control
            if (allLibs == null || allControls == null)
            {
                // Both cached fields are filled together from the main window when either is
                // missing, so later pastes reuse them instead of looking them up again.
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            // If the main window still supplies nothing, the method returns before any flag is
            // raised or any selection is cleared.
            if (allLibs == null || allControls == null)
                return;

            // IsWorkingOnData is raised for the whole paste and lowered near the end, after the
            // tab items have been rebuilt.
            this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
            // The multi selection is emptied here and again after the pasted items are
            // highlighted, so no selection from before the paste survives it.
            RightTabItem.MultiSelectedRightItem.Clear();

            // This list will keep all books that need to be copied
            List<dfsdfderew> CopiedList = new List<dfsdfderew>();
            // This list keeps list of book IDs
            List<string> BookIDList = new List<string>();
            // BG_Args gathers the target IDs, the path pairs and the pasted books; it is the
            // single argument handed to the worker through RunWorkerAsync.
            BackGroundWorkerInputData BG_Args = new BackGroundWorkerInputData();

            // SrcUniqueLibFolder stays null when the source library is not found, and that null
            // skips the whole insert block further down.
            string SrcUniqueLibFolder = null;
            string TgtUniqueLibFolder = null;
            // BookIndex is where the pasted books are inserted; it stays 0 (the start of the list)
            // when no current book is matched.
            int BookIndex = 0;

            // if No lib exists, creates a new one
            if (allLibs.sdfer3wer.Count == 0)
            {
                // With no library at all, a new one is made through the left top tab control; if
                // that control cannot be found, nothing is pasted.
                SyleVia.Interface.LeftTopTab.LeftTopTabControl LeftTopTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (LeftTopTabControl == null)
                    return;
                LeftTopTabControl.AddNewLib();
                // The ID of the new library, read from sdfsdf32343232sdf32, is stored both as the
                // control's Tag and in xfsdfbngrteer.
                this.allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                this.allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
            }

            // if there is no topcategory selected, use the first one
            this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // kjfgh34fgdhhgf is called on the current library before its top categories are read;
            // each level below follows the same pattern with fghfgh443rfgrnuy56tgh and
            // dfgshgddfgd. When there is no top category or none is selected, AddNewTopCat makes
            // one and its ID becomes the selection.
            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
            {
                this.allControls.dfd967856dfg.AddNewTopCat();
                this.allControls.saddasdweqwewqeqwe.Tag = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                this.allControls.sada5643543 = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }

            // First pass over the top categories: it finds the selected one and, if it has no sub
            // category or none is selected, creates one so the paste always has a target.
            for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 ||
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
                    {
                        this.allControls.saddasdweqwewqeqwe.AddNewSubCat();
                        this.allControls.dsfssdf34r23423.Tag = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        this.allControls.dsfds86745vbcvcx = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                    }
                    break;
                }
            }

            // Second pass over the same path: it records the target IDs in BG_Args, finds the
            // insert position and gathers the book IDs already in the target.
            for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    BG_Args.SelectedLibID = this.allLibs.sdfsdf32343232sdf32;
                    BG_Args.SelectedTopCatID = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    for (int j = 0; j < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                        {
                            this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                            BG_Args.SelectedSubCatID = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                            // Find Book's Prev ID and its index
                            for (int k = 0; k < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Count; k++)
                            {
                                // Example: if sdfsdf34dsfds holds IDs A, B and C and
                                // fdsg435hjghf56fgf is B, BookIndex becomes 2, so the pasted books
                                // go right after B.
                                if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[k].ID ==
                                   this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf)
                                { BookIndex = k + 1; break; }
                            }
                            // BookIDList gets each existing dsf3r3d once; new IDs are later
                            // checked against it so they don't clash with the books already in the
                            // target.
                            for (int k = 0; k < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count; k++)
                            { if (!BookIDList.Contains(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].dsf3r3d)) BookIDList.Add(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].dsf3r3d); }
                            break;
                        }
                    }
                    break;
                }
            }

            // find source folder
            for (int LibIndex = 0; LibIndex < this.allLibs.sdfer3wer.Count; LibIndex++)
            {
                // The source is found through CopiedLibID, CopiedTopCatID and CopiedSubCatID, and
                // SrcUniqueLibFolder grows level by level: library folder, then top category
                // folder, then sub category folder.
                if (this.allLibs.sdfer3wer[LibIndex].dsfsfsdf == CopiedLibID)
                {
                    this.allLibs.sdfer3wer[LibIndex].kjfgh34fgdhhgf();
                    SrcUniqueLibFolder = this.allLibs.sdfer3wer[LibIndex].sdf3432gfsdf;
                    // find src topcat
                    for (int TopCatIndex = 0; TopCatIndex < this.allLibs.sdfer3wer[LibIndex].sdf34e23fds.Count; TopCatIndex++)
                    {
                        if (this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].adfs234dfsdfd == CopiedTopCatID)
                        {
                            this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].fghfgh443rfgrnuy56tgh();
                            SrcUniqueLibFolder = Path.Combine(SrcUniqueLibFolder, this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].sdfsd324dvcv3);
                            // find src subcat
                            for (int SubCatIndex = 0; SubCatIndex < this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433.Count; SubCatIndex++)
                            {
                                if (this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].fdgs4dfgdfg == CopiedSubCatID)
                                {
                                    this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].dfgshgddfgd();
                                    SrcUniqueLibFolder = Path.Combine(SrcUniqueLibFolder, this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].dfsgrd4534fdg56435fgfd);
                                    // collect books to copy
                                    for (int BookCount = 0; BookCount < this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Count; BookCount++)
                                    {
                                        // Only books whose dsf3r3d appears in ToBeCopiedList are
                                        // taken, and CopiedList follows the source list's order
                                        // rather than ToBeCopiedList's order.
                                        if (ToBeCopiedList.Contains(this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookCount].dsf3r3d))
                                        {
                                            CopiedList.Add(this.allLibs.sdfer3wer[LibIndex].sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookCount].afsaji324923989sdfjkjjksdjf93942());
                                            // The scan stops once every requested ID is matched;
                                            // for example, with three IDs requested it stops at
                                            // the third match and skips the rest of the source
                                            // list.
                                            if (CopiedList.Count == ToBeCopiedList.Count)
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

            // this is current selected subcategory
            TgtUniqueLibFolder = Path.Combine(this.allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3);
            // The target path is relative, built from the current library's selected top category
            // folder and then its sub category folder, the same way the source path was built.
            TgtUniqueLibFolder = Path.Combine(TgtUniqueLibFolder, this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd);

            // Change Directory
            DirectoryInfo Dest_info = null;
            // The target folder under the asdfsajk3jkjisjdfij3jkjskdfs root is created if missing;
            // a failure here is swallowed, and each copy into it can still fail on its own later
            // in the worker.
            try
            {
                Dest_info = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, TgtUniqueLibFolder));
                if (!Dest_info.Exists) Dest_info.Create();
            }
            catch { ;}

            // keeps the copied FileName in arraylist
            List<string> copied_myfilenames = new List<string>();
            if (CopiedList != null && CopiedList.Count > 0)
            {
                for (int i = 0; i < CopiedList.Count; i++)
                {
                    if (!copied_myfilenames.Contains(CopiedList[i].dsf3r3d))
                        copied_myfilenames.Add(CopiedList[i].dsf3r3d);
                }
            }

            // tedd is the running insert position and grows by one per pasted book, so the books
            // keep their order; for example, BookIndex 2 with three books places them at 2, 3 and
            // 4.
            int tedd = BookIndex;
            // Both indices stay -1 when nothing is inserted in place; they tell the scroll step
            // below which items to bring into view.
            int myfirstindex = -1;
            int mylastindex = -1;
            // Each entry in Tags holds four strings per book (library ID, top category ID, sub
            // category ID and new book ID) and is handed to the undo command item.
            List<List<string>> Tags = new List<List<string>>();
            // Books are inserted only when the source was found and at least one book was
            // collected; otherwise the model is left unchanged.
            if (CopiedList != null && CopiedList.Count > 0 &&
                SrcUniqueLibFolder != null && TgtUniqueLibFolder != null)
            {
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int TopCatIndex = 0; TopCatIndex < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; TopCatIndex++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].fghfgh443rfgrnuy56tgh();
                        for (int SubCatIndex = 0; SubCatIndex < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433.Count; SubCatIndex++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].fdgs4dfgdfg == this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].adf4ygfgh54fg)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].dfgshgddfgd();
                                List<string> filenames = new List<string>();
                                // Base names taken in the target folder, by its files and by its
                                // books, as the drop onto a sub category collects them.
                                List<string> takenNames = new List<string>();
                                // File names already in the target folder under the
                                // mcmnjernj3948dfjisjdkjj3s3d root count as taken; if that folder
                                // is missing, the exception is swallowed and only the books' own
                                // names are counted.
                                try
                                {
                                    foreach (FileInfo fi in new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, TgtUniqueLibFolder)).GetFiles())
                                        takenNames.Add(Path.GetFileNameWithoutExtension(fi.Name));
                                }
                                catch { }
                                // Each existing book adds its file base name to takenNames and its
                                // dsf3r3d to filenames, and both lists keep growing as pasted
                                // books are processed.
                                for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Count; i++)
                                {
                                    takenNames.Add(Path.GetFileNameWithoutExtension(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[i].gfhgf5645654fghgf));
                                    if (!filenames.Contains(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[i].dsf3r3d))
                                        filenames.Add(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[i].dsf3r3d);
                                }
                                for (int i = 0; i < CopiedList.Count; i++)
                                {
                                    string[] CroppedFileNameList = new string[3];
                                    string[] filesname = new string[3];
                                    dfsdfderew item = CopiedList[i];

                                    // The old dsf3r3d is kept here because the source path below
                                    // has to use it, while the target path uses the value left
                                    // after sdfsji3249839809dsjjfikjj32894dsfs runs.
                                    string UpzipFilePath = item.dsf3r3d;

                                    // Load Boook Data
                                    item.sdfsji3249839809dsjjfikjj32894dsfs(filenames);
                                    // sdfsji3249839809dsjjfikjj32894dsfs receives the running
                                    // filenames list, and the item's dsf3r3d is added to it
                                    // afterwards so the next pasted book sees it as taken.
                                    item.hjhgfu7yu = false;

                                    if (!filenames.Contains(item.dsf3r3d)) filenames.Add(item.dsf3r3d);

                                    // Change Book Data into new One
                                    CopiedList[i].dsf3r3d = item.dsf3r3d;
                                    CopiedList[i].fgfdgdfgfd = false;

                                    // The pasted book is rewritten to carry the target library,
                                    // top category and sub category IDs along with their folder
                                    // names, so it now belongs to the target.
                                    CopiedList[i].fgfdgdfgfddf = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                    CopiedList[i].kyuhj5efdrkj43234df23 = allLibs.dsfoo32ro32o90s3.sdf3432gfsdf;
                                    CopiedList[i].ghjntytyertre = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                                    CopiedList[i].jkhjhk54x45342543fdg3nyhj = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3;
                                    CopiedList[i].ghfghfg545 = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdgs4dfgdfg;
                                    CopiedList[i].jkhjg43543s435u6fhrf = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd;

                                    // Without the source book's file name, slot 0 stays null and
                                    // the pair below is not queued.
                                    if (item.adfsji234i23uidf9834892ijdf != null)
                                        CroppedFileNameList[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(SrcUniqueLibFolder, item.adfsji234i23uidf9834892ijdf));
                                    else
                                        CroppedFileNameList[0] = null;

                                    // Every pasted book gets a DataInfoPairs entry of the form
                                    // [source, target] under the asdfsajk3jkjisjdfij3jkjskdfs
                                    // root, even one without a file name.
                                    filesname[0] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(SrcUniqueLibFolder, UpzipFilePath));
                                    filesname[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(TgtUniqueLibFolder, item.dsf3r3d));

                                    // The worker treats DataInfoPairs entries as folders: it
                                    // deletes the target folder and then copies or moves the whole
                                    // source folder into its place.
                                    BG_Args.DataInfoPairs.Add(filesname);

                                    // A file name taken in the target gets the next free one, kept in
                                    // FileName, so the worker never deletes another book's PDF or
                                    // the source itself.
                                    string baseName = Path.GetFileNameWithoutExtension(item.gfhgf5645654fghgf);
                                    // The name check ignores case; for example, if the base name
                                    // is "Book" and "book" is already taken, the name from
                                    // FindNextName plus the original extension is stored in
                                    // gfhfghfghg.
                                    if (baseName != null && takenNames.Exists(n => string.Equals(n, baseName, StringComparison.OrdinalIgnoreCase)))
                                        item.gfhfghfghg = SyleVia.Utilities.Utilities.FindNextName(baseName, takenNames, true) + Path.GetExtension(item.gfhgf5645654fghgf);
                                    // The pasted book's own base name is added as well, so a later
                                    // book in the same batch with the same name is also treated as
                                    // taken.
                                    takenNames.Add(Path.GetFileNameWithoutExtension(item.gfhgf5645654fghgf));

                                    // FileInfoPairs entries are [source file, target file, book
                                    // ID], and the worker handles them as single files.
                                    CroppedFileNameList[1] = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, Path.Combine(TgtUniqueLibFolder, item.gfhgf5645654fghgf));

                                    if (item.gfhgf5645654fghgf != null && CroppedFileNameList[0] != null &&
                                        CroppedFileNameList[1] != null)
                                    {
                                        // Slot 2 holds dsf3r3d as it stands at this point; the
                                        // worker returns it in InfoPairs, and the completion
                                        // handler matches books by it.
                                        CroppedFileNameList[2] = item.dsf3r3d;
                                        BG_Args.FileInfoPairs.Add(CroppedFileNameList);
                                    }

                                    // The new ID is picked against BookIDList and then added to
                                    // it, so two books in one batch never receive the same ID.
                                    item.dsf3r3d = SyleVia.Utilities.Utilities.FindNextName(item.dsf3r3d, BookIDList);
                                    if (!BookIDList.Contains(item.dsf3r3d)) BookIDList.Add(item.dsf3r3d);

                                    List<string> TagItem = new List<string>();
                                    TagItem.Add(CopiedList[i].fgfdgdfgfddf);
                                    TagItem.Add(CopiedList[i].ghjntytyertre);
                                    TagItem.Add(CopiedList[i].ghfghfg545);
                                    TagItem.Add(CopiedList[i].dsf3r3d);
                                    Tags.Add(TagItem);

                                    // When pasting at the end, both parallel lists are appended to
                                    // (Insert at Count is the same as Add). Otherwise both get an
                                    // insert at tedd, which keeps the book list and the ID list
                                    // index-aligned.
                                    if (IsPasteAtTheEndORightTabControl)
                                    {
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Insert(
                                            this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Count, CopiedList[i]);
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdfsdf34dsfds.Insert(
                                            this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdfsdf34dsfds.Count,
                                            new sdf3423dsfsd(item.dsf3r3d, item.dsf3r3d));
                                    }
                                    else
                                    {
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Insert(tedd, CopiedList[i]);
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdfsdf34dsfds.Insert(tedd, new sdf3423dsfsd(item.dsf3r3d, item.dsf3r3d));

                                        // With a single book only myfirstindex is set, because the
                                        // else branch is reached only for a later book that is
                                        // also the last one.
                                        if (i == 0) myfirstindex = tedd;
                                        else if (i == CopiedList.Count - 1) mylastindex = tedd;
                                    }
                                    // The last pasted book becomes the sub category's current book
                                    // (fdsg435hjghf56fgf), and the rebuild below uses that to pick
                                    // the selected tab.
                                    if (i == CopiedList.Count - 1)
                                    {
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].fdsg435hjghf56fgf = item.dsf3r3d;
                                    }
                                    tedd++;
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
                // The pasted books travel to the worker and come back unchanged in its result.
                BG_Args.TobeCopiedBooks.AddRange(CopiedList);
            }

            // BackGround Move
            if (BG_Args.FileInfoPairs.Count > 0)
            {
                // The worker starts only when at least one file pair was queued; books without a
                // file name are already in the model either way.
                try
                {
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(CopiedList);

                    // IsWorkingOnFiles is cleared in the completion handler, which runs only if
                    // the worker really starts.
                    SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = true;
                    // The command item holds the Tags and is stamped with the current ticks; the
                    // control's Tag string serves as both the tab control ID and the tab item ID.
                    CopyAndPasteBookCommandItem myitem = new CopyAndPasteBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, Tags);
                    myitem.TabType = TabControlType.RightTabControl;
                    myitem.CreatedTimeTick = DateTime.Now.Ticks;
                    if (this.Tag != null)
                    {
                        myitem.TabControlID = this.Tag.ToString();
                        myitem.TabItemID = this.Tag.ToString();
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(myitem);

                    // The worker is reused when idle; a new one is made when none exists or the
                    // last one is still busy. Handlers are attached only at creation.
                    if (this.MoveFilesBackgroundWorker == null || this.MoveFilesBackgroundWorker.IsBusy)
                    {
                        // A new worker gets its DoWork and RunWorkerCompleted handlers only here,
                        // so a reused idle worker is never given duplicate handlers.
                        MoveFilesBackgroundWorker = new BackgroundWorker();
                        MoveFilesBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFilesBackgroundWorker_DoWork);
                        MoveFilesBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFilesBackgroundWorker_RunWorkerCompleted);
                    }
                    // The worker chosen above is idle, so this batch's files are copied by it.
                    if (!this.MoveFilesBackgroundWorker.IsBusy)
                    {
                        // The worker is listed in sdfaji34ijdsfs at most once, even when it is
                        // reused for several pastes.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFilesBackgroundWorker))
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFilesBackgroundWorker);
                        // BG_Args is passed as the worker's argument, and DoWork runs on a thread
                        // pool thread while this method goes on to rebuild the UI.
                        this.MoveFilesBackgroundWorker.RunWorkerAsync(BG_Args);
                        // Loading signs appear only for large pastes: four books show none, while
                        // five or more set both flags and start the signs.
                        if (Application.Current.MainWindow is mainWindow && CopiedList.Count >= 5)
                        {
                            mainWindow.fdoeroweosdfjoerwo = true;
                            mainWindow.sifwoeroweosdf = true;

                            (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                        }
                    }
                }
                catch { ;}
            }

            // The tab items are cleared and rebuilt from the model, and IsWorkingOnData brackets
            // the clear.
            this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
            this.allControls.dsfssdf34r23423.Items.Clear();
            this.allControls.dsfssdf34r23423.IsWorkingOnData = false;

            this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // To Add All New Items
            for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                // The same top category and sub category lookup as above runs again, this time
                // adding one UI item per ID entry in sdfsdf34dsfds.
                if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    for (int j = 0; j < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                        {
                            for (int k = 0; k < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Count; k++)
                            {
                                string ItemName = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[k].Name;
                                string UniqueID = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[k].ID;
                                // The check indexes sdf34dsfsd with k while looping over
                                // sdfsdf34dsfds, which relies on the two lists being
                                // index-aligned, as the inserts above keep them. When pasting at
                                // the end, the last index is selected; otherwise the book whose
                                // dsf3r3d equals fdsg435hjghf56fgf is selected.
                                if ((IsPasteAtTheEndORightTabControl && k == (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count - 1) ||
                                    !IsPasteAtTheEndORightTabControl && this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[k].dsf3r3d ==
                                   this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf))
                                {
                                    this.allControls.dsfssdf34r23423.AddNewItemUIOnly(ItemName, UniqueID, true);
                                }
                                else
                                { this.allControls.dsfssdf34r23423.AddNewItemUIOnly(ItemName, UniqueID, false); }
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            VirtualizingRightTabPanel myvpanel = null;
            // Find Virtulizing WrapPanel
            myvpanel = RightHelper.FindVirtualizingTabPanel(this);
            // For an in-place paste, the first and the last pasted positions are scrolled into
            // view; for an end paste, the selected item is brought into view instead.
            if (myvpanel != null)
            {
                if (!IsPasteAtTheEndORightTabControl)
                {
                    if (myfirstindex >= 0)
                    { myvpanel.MakeVisible(this.Items[myfirstindex] as Visual, Rect.Empty); }
                    if (mylastindex >= 0)
                    { myvpanel.MakeVisible(this.Items[mylastindex] as Visual, Rect.Empty); }
                }
                else
                {
                    myvpanel.MakeVisible(this.SelectedItem as Visual, Rect.Empty);
                }
            }

            // After an end paste, the last tab is selected and the flag is cleared, so the next
            // paste inserts after the current book unless the flag is set again.
            if (IsPasteAtTheEndORightTabControl)
            {
                if (this.Items.Count > 0)
                {
                    (this.Items[this.Items.Count - 1] as RightTabItem).IsSelected = true;
                }
                IsPasteAtTheEndORightTabControl = false;
            }
            this.allControls.dsfssdf34r23423.IsWorkingOnData = false;

            // Save in XML
            this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgdsfg454fdg454();

            // Find Virtulizing WrapPanel
            VirtualizingRightTabPanel myvp = this.Template.FindName("PART_RightTabPanel", this) as VirtualizingRightTabPanel;

            // A second scroll uses the template part PART_RightTabPanel and brings the selected
            // index into view, but only when something is selected.
            if (myvp != null && this.SelectedIndex >= 0)
            {
                myvp.MakeVisible(this.Items[this.SelectedIndex] as Visual, Rect.Empty);
            }

            List<string> mytabitems = new List<string>();
            // The pasted items are highlighted by their new IDs, which are the values stored after
            // the FindNextName step.
            for (int i = 0; i < CopiedList.Count; i++)
            {
                mytabitems.Add(CopiedList[i].dsf3r3d);
            }
            this.allControls.dsfssdf34r23423.HighLightTabItems(mytabitems);            
            RightTabItem.MultiSelectedRightItem.Clear();
        }

        /// <summary>
        /// Runs after DoWork has finished and reads its output from e.Result. A null result, which
        /// happens when there was no file list, skips the reload but still clears the flags below.
        /// </summary>
        private void MoveFilesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackGroundWorkerOutputData MyResult = e.Result as BackGroundWorkerOutputData;

            if (allLibs == null)
                return;

            // The target is looked up again by the IDs saved at paste time, so changing the
            // selection while the files are being copied does not change which sub category is
            // reloaded.
            if (MyResult != null && MyResult.InfoPairs.Count > 0)
            {
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                drfreew TgtMyLib = null;
                // get target library
                for (int LibIndex = 0; LibIndex < this.allLibs.sdfer3wer.Count; LibIndex++)
                {
                    if (this.allLibs.sdfer3wer[LibIndex].dsfsfsdf == MyResult.SelectedLibID)
                    {
                        TgtMyLib = this.allLibs.sdfer3wer[LibIndex];
                        break;
                    }
                }
                if (TgtMyLib != null)
                {
                    // First Tell Xml that Data is Not Loaded
                    ImportFileArg IAG = new ImportFileArg();
                    // IsStopLoading is set on the argument that sfdsij34ijijdisfjij3432dfs
                    // receives, together with every matched book.
                    IAG.IsStopLoading = true;

                    for (int TopCatIndex = 0; TopCatIndex < TgtMyLib.sdf34e23fds.Count; TopCatIndex++)
                    {
                        if (TgtMyLib.sdf34e23fds[TopCatIndex].adfs234dfsdfd == MyResult.SelectedTopCatID)
                        {
                            TgtMyLib.sdf34e23fds[TopCatIndex].fghfgh443rfgrnuy56tgh();
                            for (int SubCatIndex = 0; SubCatIndex < TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433.Count; SubCatIndex++)
                            {
                                if (TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].fdgs4dfgdfg == MyResult.SelectedSubCatID)
                                {
                                    TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].dfgshgddfgd();
                                    for (int MoveIndex = 0; MoveIndex < MyResult.InfoPairs.Count; MoveIndex++)
                                    {
                                        for (int BookIndex = 0; BookIndex < TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd.Count; BookIndex++)
                                        {
                                            // For each returned entry, only the first book whose
                                            // dsf3r3d equals slot 0 is taken; an entry that
                                            // matches no book adds nothing.
                                            if (TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookIndex].dsf3r3d ==
                                                MyResult.InfoPairs[MoveIndex][0])
                                            {
                                                // For each matched book the order is fixed:
                                                // kd3ppdfsgkm2wfdsg345k34efjhns first, then the flag
                                                // is cleared, then the book is added to the list,
                                                // and jkdfppo3por3kjldfksdf00342jdf00203 runs last.
                                                TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookIndex].kd3ppdfsgkm2wfdsg345k34efjhns();
                                                TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookIndex].hjhgfu7yu = false;
                                                IAG.BookList.Add(TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookIndex]);
                                                TgtMyLib.sdf34e23fds[TopCatIndex].dfgdf43dfg433[SubCatIndex].sdf34dsfsd[BookIndex].jkdfppo3por3kjldfksdf00342jdf00203();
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
                    // Need to load Data Again
                   jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(IAG);
                }
            }

            // The file-work flag and the loading signs are reset whether or not any book was
            // matched or reloaded.
            FileCommandStack.IsWorkingOnFiles = false;
            if (Application.Current.MainWindow is mainWindow)
            {
                //set back the flags to false...
                mainWindow.fdoeroweosdfjoerwo = false;
                (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
            }
        }

        private void MoveFilesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The IDs and book lists are copied into Result so the completion handler knows which
            // sub category and books the files belong to.
            BackGroundWorkerInputData BG_Args = e.Argument as BackGroundWorkerInputData;
            BackGroundWorkerOutputData Result = new BackGroundWorkerOutputData();
            Result.TobeCutBookList.AddRange(BG_Args.TobeCutBookList);
            Result.SelectedLibID = BG_Args.SelectedLibID;
            Result.SelectedTopCatID = BG_Args.SelectedTopCatID;
            Result.SelectedSubCatID = BG_Args.SelectedSubCatID;
            Result.TobeCopiedBooks.AddRange(BG_Args.TobeCopiedBooks);

            if (BG_Args != null)
            {
                // FileInfoPairs are handled as single files and DataInfoPairs as whole folders;
                // each list is processed in the order the paste queued it.
                List<string[]> MylistArray = BG_Args.FileInfoPairs;
                List<string[]> MylistArraycroppedFileNameList = BG_Args.DataInfoPairs;
                List<string[]> MyInfoOfTobeChanged = new List<string[]>();

                if (MylistArray != null)
                {
                    for (int i = 0; i < MylistArray.Count; i++)
                    {
                        // Slot 2 of every file pair goes into InfoPairs, even when its copy fails,
                        // so the completion handler reloads every queued book.
                        string[] filesname = new string[1];
                        filesname[0] = MylistArray[i][2];
                        MyInfoOfTobeChanged.Add(filesname);

                        // first delete exising ones
                        FileInfo fi = new FileInfo(MylistArray[i][1]);
                        // The target file is deleted first so the move or copy does not run into
                        // an existing file; a failed delete is ignored.
                        try
                        {
                            if (fi != null && fi.Exists)
                            { fi.Delete(); }
                        }
                        catch { }

                        // copy to modified sub cat
                        FileInfo currentfi = new FileInfo(MylistArray[i][0]);
                        try
                        {
                            // IsCopyNPaste chooses between the two actions: when it is false the
                            // file is moved, and when it is true it is copied with overwrite.
                            if (currentfi != null && currentfi.Exists && MylistArray[i][1] != null)
                            {
                                if (!BG_Args.IsCopyNPaste)
                                { currentfi.MoveTo(MylistArray[i][1]); }
                                else
                                { currentfi.CopyTo(MylistArray[i][1], true); }
                            }
                        }
                        catch
                        {
                            // check if it doesnt exist again
                            fi = new FileInfo(MylistArray[i][1]);
                            // If the move or copy threw, the file is copied again with overwrite,
                            // but only when the target is missing or its length differs from the
                            // source.
                            if (!fi.Exists || fi.Length != currentfi.Length)
                            {
                                try { currentfi.CopyTo(MylistArray[i][1], true); }
                                catch { }
                            }
                        }
                    }

                    // Output
                    Result.InfoPairs = MyInfoOfTobeChanged;
                    // e.Result is set only in this branch, so when there is no file list the
                    // completion handler gets null.
                    e.Result = Result;
                }

                if (MylistArraycroppedFileNameList != null)
                {
                    for (int i = 0; i < MylistArraycroppedFileNameList.Count; i++)
                    {
                        // first delete exising ones
                        DirectoryInfo TfromDirInfo = new DirectoryInfo(MylistArraycroppedFileNameList[i][1]);
                        // DirectoryInfo.Delete with no argument removes only an empty folder; a
                        // folder that still has contents throws, and that exception is dropped
                        // here.
                        try
                        {
                            if (TfromDirInfo != null && TfromDirInfo.Exists)
                            { TfromDirInfo.Delete(); }
                        }
                        catch { }

                        // copy to modified sub cat
                        DirectoryInfo DirInfo = new DirectoryInfo(MylistArraycroppedFileNameList[i][0]);
                        // When IsCopyNPaste is false the folder is moved; when it is true
                        // CopyDirectory copies it into the target path, with true passed as its
                        // last argument.
                        try
                        {
                            if (DirInfo != null && DirInfo.Exists)
                            {
                                if (!BG_Args.IsCopyNPaste)
                                { DirInfo.MoveTo(MylistArraycroppedFileNameList[i][1]); }
                                else
                                { SyleVia.Utilities.Utilities.CopyDirectory(DirInfo.FullName, TfromDirInfo.FullName, true); }
                            }
                        }
                        catch
                        {
                            // check if it dies not exist again
                            TfromDirInfo = new DirectoryInfo(MylistArraycroppedFileNameList[i][1]);
                            // The fallback copy runs only when the target folder does not exist
                            // after the failure; an existing folder is left as it is.
                            if (!TfromDirInfo.Exists)
                            {
                                try { SyleVia.Utilities.Utilities.CopyDirectory(DirInfo.FullName, TfromDirInfo.FullName, true); }
                                catch { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// TabItemClosing handlers receive the tab as sender and can set Cancel, which keeps the
        /// tab; TabItemClosed is raised with this control as sender only after the tab has been
        /// removed.
        /// </summary>
        internal void RemoveItem(RightTabItem item)
        {
            RightTabItemCancelEventArgs e = new RightTabItemCancelEventArgs(item);

            if (TabItemClosing != null)
                TabItemClosing(item, e);

            if (e.Cancel)
                return;

            Items.Remove(item);

            if (TabItemClosed != null)
                TabItemClosed(this, new RightTabItemEventArgs(item));
        }
    }

    /// <summary>
    /// Carries the books and file arrays that sfdsij34ijijdisfjij3432dfs receives; the completion
    /// handler sets IsStopLoading and fills BookList.
    /// </summary>
    public class ImportFileArg
    {
        public bool IsLoadFirst = false;
        public bool IsStopLoading = false;
        public List<dfsdfderew> BookList = new List<dfsdfderew>();
        public List<string[]> FileList = new List<string[]>();
    }

    /// <summary>
    /// Has the same two flags as ImportFileArg, but holds a list of MoveFilePair entries instead of
    /// books and file arrays.
    /// </summary>
    public class MoveFileArg
    {
        public bool IsLoadFirst = false;
        public bool IsStopLoading = false;

        public List<MoveFilePair> TobeMovedList = new List<MoveFilePair>();
    }
}
