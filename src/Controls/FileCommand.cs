/*
 * Renames a second-level category or a book and can reverse the change; each class is a
 * FileCommandItem that holds both names plus the IDs it needs to find its target. Undo and Redo in
 * each class are the same walk: find the library, top category and sub category (and the book) by
 * ID in the main window's allLibs, write the name, mirror it into a parallel ID/Name list and into
 * the matching tab header in allControls, then push a selection to allControls and refresh
 * snapshots and search. Undo writes OrigName and Redo writes RenamedName. The callers must fill
 * the public ID and name fields before either method runs.
 */
using System.Security.Cryptography;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.Win32;

namespace SyleVia.Controls
{
    /// <summary>
    /// 重命名目录操作
    /// </summary>
    public class RenameSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// 原目录名称
        /// </summary>
        public string OrigName;
        /// <summary>
        /// 重命名后的名称
        /// </summary>
        public string RenamedName;
        /// <summary>
        /// 图书馆ID
        /// </summary>
        public string LibID;
        /// <summary>
        /// 一级目录ID
        /// </summary>
        public string TopCatID;
        /// <summary>
        /// 二级目录ID
        /// </summary>
        public string SubCatID;
        /// <summary>
        /// The stack is passed to the base constructor, and Undo and Redo check _commandStack; they
        /// do nothing when it is null.
        /// </summary>
        public RenameSubCatCommandItem(FileCommandStack commandStack)
            : base(commandStack)
        {
            // Both rename commands use the same pair of localized hint strings, so the hint does
            // not say whether a category or a book was renamed.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoRename;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoRename;
        }
        /// <summary>
        /// 重命名目录的命令不支持合并操作
        /// </summary>
        /// <param name="newitem"></param>
        /// <returns></returns>
        public override bool Merge(FileCommandItem newitem)
        {
            // Returns false for every newitem, even another rename of the same sub category, so no
            // rename is folded into another one.
            return false;
        }
        /// <summary>
        /// 撤销处理
        /// </summary>
        public override void Undo()
        {
            // Without a command stack the method returns without touching data or UI.
            if (_commandStack != null)
            {
                // These two values are only set when the sub category is found. If it is not
                // found, the selection update below receives a null book ID and page 0.
                string toSelectBookID = null;
                // Stays 0 when the sub category has no sdfgfds54fggdfgdfg454fgf object, because
                // the break below leaves before it is read.
                int toSelectPage = 0;
                // Everything else, including the selection and search updates, happens only when
                // the main window is a mainWindow with a non-null allLibs.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // app holds the library data and appControls holds the category tab controls;
                    // the walk below writes to both.
                    BookData.adsdsae21q323 app = (Application.Current.MainWindow as mainWindow).allLibs;
                    // May be null, in which case the rename walk is skipped but the selection
                    // update further down still runs (it rechecks allControls itself).
                    fdserwezdsfe appControls = (Application.Current.MainWindow as mainWindow).allControls;
                    // All three IDs must be set. If any is null, no name changes, but the
                    // selection update still runs with toSelectBookID null and toSelectPage 0.
                    if (LibID != null && TopCatID != null && SubCatID != null && appControls != null)
                    {
                        //更改目录名
                        for (int i = 0; i < app.sdfer3wer.Count; i++)
                        {
                            // Linear scan by ID; the break at the end of this block stops at the
                            // first library whose dsfsfsdf equals LibID, so a duplicate ID later
                            // in the list is never reached.
                            if (app.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                //注意：只能先加载图书馆，这样才能对二级目录属性进行调用
                                if (app.sdfer3wer[i].sdfsdfsd == false) app.sdfer3wer[i].kjfgh34fgdhhgf();
                                // The ID is stored on app before dsfaszxcv232dsd runs, which takes
                                // no arguments. The same pattern repeats at each level below: a
                                // field on the parent gets the child's ID, then a parameterless
                                // method on the parent is called.
                                app.sdfsdf32343232sdf32 = LibID;
                                // Runs on every Undo, even when this library was already the one
                                // stored in sdfsdf32343232sdf32.
                                app.dsfaszxcv232dsd();

                                // Scans the library's top categories; only the first one whose
                                // adfs234dfsdfd equals TopCatID is handled.
                                for (int j = 0; j < app.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // String == compares values, so IDs match by content, not by
                                    // reference.
                                    if (app.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == TopCatID)
                                    {
                                        // Same guard shape as for the library:
                                        // fghfgh443rfgrnuy56tgh is called only while hb4523dsdfds
                                        // is false, and before any of the top category's lists are
                                        // read.
                                        if (app.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false) app.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        // The library's y4543dsfs3432dfd is set to TopCatID before
                                        // rte4rtertre is called, matching the order used for the
                                        // library on app.
                                        app.sdfer3wer[i].y4543dsfs3432dfd = TopCatID;
                                        app.sdfer3wer[i].rte4rtertre();

                                        // Looks up the sub category among the top category's
                                        // dfgdf43dfg433 entries by fdgs4dfgdfg; the first match
                                        // wins.
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == SubCatID)
                                            {
                                                // The sub category gets the same flag-then-call
                                                // guard before its name field is written.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false) app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                                // The top category's adf4ygfgh54fg is set to
                                                // SubCatID, then fhfg546hggfh5654gfg is called,
                                                // completing the chain library → top category → sub
                                                // category.
                                                app.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = SubCatID;
                                                app.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                //执行要处理的事情
                                                app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdg4dfsgdfgfd = OrigName;
                                                // dfgdsfg454fdg454 runs after fdg4dfsgdfgfd has been
                                                // set to OrigName, so it sees the restored name.
                                                app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                                // The book ID to select comes from the sub category
                                                // itself, not from this command; it may be null if
                                                // the sub category holds none.
                                                toSelectBookID = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                // With no sdfgfds54fggdfgdfg454fgf the loop ends
                                                // here and toSelectPage keeps 0; the book ID taken
                                                // just before is still used.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf == null) break;
                                                // Example: if that object's dfg43dfg4534dfg is 7,
                                                // page 7 is passed with the book ID to dfsdfrwerwe.
                                                toSelectPage = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                // Leaves the sub-category loop once the match has
                                                // been handled.
                                                break;
                                            }
                                        }
                                        // dfg434dgdf is a second list whose items have ID and
                                        // Name. Its entry is updated separately from the sub
                                        // category object; if no entry has SubCatID, this list
                                        // keeps the old name.
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf.Count; k++)
                                        {
                                            // Compared by ID, not by position, so this list need
                                            // not be in the same order as dfgdf43dfg433.
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf[k].ID == SubCatID)
                                            {
                                                // Example: OrigName "A" and RenamedName "B". Undo
                                                // writes "A" here and in the two other places, Redo
                                                // writes "B".
                                                app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf[k].Name = OrigName;
                                                // Only the first entry with this ID is renamed.
                                                break;
                                            }
                                        }
                                        //需要更改目录界面中的名称
                                        for (int k = 0; k < appControls.dfgdf345435.Count; k++)
                                        {
                                            // Finds the tab control in dfgdf345435 whose Tag, as a
                                            // string, equals TopCatID; controls with a null Tag
                                            // are skipped.
                                            if (appControls.dfgdf345435[k].Tag != null && appControls.dfgdf345435[k].Tag.ToString() == TopCatID)
                                            {
                                                // Searches that control's items for the tab tagged
                                                // with SubCatID; only its TabItemTextBlock text
                                                // changes.
                                                for (int l = 0; l < appControls.dfgdf345435[k].Items.Count; l++)
                                                {
                                                    // Each item is cast with as to CustomTabItem, and
                                                    // the header text is set directly on
                                                    // TabItemTextBlock.
                                                    if ((appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).Tag != null && (appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).Tag.ToString() == SubCatID)
                                                    {
                                                        (appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).TabItemTextBlock.Text = OrigName;
                                                        // Stops at the first tab whose Tag matches.
                                                        break;
                                                    }
                                                }
                                                // Ends the scan after the first control tagged with
                                                // TopCatID, whether or not a matching tab was found
                                                // in it.
                                                break;
                                            }
                                        }
                                        // The first top category with TopCatID ends the scan, even
                                        // if the sub category was not found in it.
                                        break;
                                    }
                                }
                                // The first library with LibID ends the scan, even if nothing
                                // below it matched.
                                break;
                            }
                        }
                    }

                    //更新目录图书选择
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, SubCatID, toSelectBookID, toSelectPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = toSelectBookID;

                        //重绘快照工具栏上的所有按钮
                        if (((Application.Current.MainWindow as mainWindow).mySnapShots) != null) (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();

                        //清空所有搜索选择
                        try
                        {
                            //清空快速搜索依赖于选择当前的SubCategory
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            // Inside a try whose empty catch swallows any exception from the
                            // search clearing, so Undo returns normally. hdooweoseerc runs before
                            // HideDigitPopup, and both are skipped when dsfwsdrfr3432 is null.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// 重做处理
        /// </summary>
        public override void Redo()
        {
            // Mirrors Undo step for step; the only difference is that RenamedName is written
            // instead of OrigName.
            if (_commandStack != null)
            {
                // Same defaults as in Undo: a null book and page 0 when the sub category is not
                // found.
                string toSelectBookID = null;
                // Remains 0 when the sub category has no sdfgfds54fggdfgdfg454fgf.
                int toSelectPage = 0;
                // No main window of type mainWindow, or a null allLibs, means neither data nor UI
                // is touched.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // Same library data object as Undo uses, so Redo overwrites whatever name Undo
                    // restored.
                    BookData.adsdsae21q323 app = (Application.Current.MainWindow as mainWindow).allLibs;
                    // May be null; then the guard below skips the rename.
                    fdserwezdsfe appControls = (Application.Current.MainWindow as mainWindow).allControls;
                    // A null ID or a null appControls skips the rename, but the selection and
                    // search updates below still run.
                    if (LibID != null && TopCatID != null && SubCatID != null && appControls != null)
                    {
                        //更改目录名
                        for (int i = 0; i < app.sdfer3wer.Count; i++)
                        {
                            // First library whose dsfsfsdf equals LibID; later duplicates are
                            // ignored.
                            if (app.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                //注意：只能先加载图书馆，这样才能对二级目录属性进行调用
                                if (app.sdfer3wer[i].sdfsdfsd == false) app.sdfer3wer[i].kjfgh34fgdhhgf();
                                // Sets the ID on app before calling dsfaszxcv232dsd, in the same
                                // order as Undo.
                                app.sdfsdf32343232sdf32 = LibID;
                                // Called on every Redo, whether or not the library was already
                                // stored in sdfsdf32343232sdf32.
                                app.dsfaszxcv232dsd();

                                // Scans top categories for TopCatID; the break at the end of this
                                // block keeps only the first match.
                                for (int j = 0; j < app.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // Value comparison of the ID strings.
                                    if (app.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == TopCatID)
                                    {
                                        // fghfgh443rfgrnuy56tgh runs only while hb4523dsdfds is
                                        // false, before the top category's lists are read.
                                        if (app.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            app.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        // Stores TopCatID on the library before rte4rtertre runs.
                                        app.sdfer3wer[i].y4543dsfs3432dfd = TopCatID;
                                        // Called without arguments after the field assignment just
                                        // above it.
                                        app.sdfer3wer[i].rte4rtertre();

                                        //被修改的目录就是当前一级目录
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            // First sub category whose fdgs4dfgdfg equals
                                            // SubCatID.
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == SubCatID)
                                            {
                                                // dfgshgddfgd is called when dfgsdgdfgf is false,
                                                // before the name is written.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                                    app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                                // Stores SubCatID on the top category before
                                                // fhfg546hggfh5654gfg is called.
                                                app.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = SubCatID;
                                                // Completes the same chain as Undo before the name
                                                // changes.
                                                app.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                //执行要处理的事情
                                                app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdg4dfsgdfgfd = RenamedName;
                                                // dfgdsfg454fdg454 runs after fdg4dfsgdfgfd has been
                                                // set to RenamedName.
                                                app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                                // The selection target is whatever book ID the sub
                                                // category holds; it can be null.
                                                toSelectBookID = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                // Without sdfgfds54fggdfgdfg454fgf the page stays 0
                                                // and the loop ends.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf == null) break;
                                                // The page comes from that object's dfg43dfg4534dfg.
                                                toSelectPage = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                // Stops after the first matching sub category.
                                                break;
                                            }
                                        }
                                        // Updates the parallel ID/Name list dfg434dgdf; if no
                                        // entry has SubCatID, it keeps the old name.
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf.Count; k++)
                                        {
                                            // Matched by ID, not by index.
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf[k].ID == SubCatID)
                                            {
                                                // Example: OrigName "A", RenamedName "B". After Redo
                                                // this entry reads "B"; a following Undo sets it
                                                // back to "A".
                                                app.sdfer3wer[i].sdf34e23fds[j].dfg434dgdf[k].Name = RenamedName;
                                                // Only the first entry with this ID is changed.
                                                break;
                                            }
                                        }

                                        //需要更改目录界面中的名称
                                        for (int k = 0; k < appControls.dfgdf345435.Count; k++)
                                        {
                                            // Tab control whose Tag string equals TopCatID; a null
                                            // Tag is skipped.
                                            if (appControls.dfgdf345435[k].Tag != null && appControls.dfgdf345435[k].Tag.ToString() == TopCatID)
                                            {
                                                // Searches its items for the tab tagged with
                                                // SubCatID.
                                                for (int l = 0; l < appControls.dfgdf345435[k].Items.Count; l++)
                                                {
                                                    // Items are cast to CustomTabItem with as, and their
                                                    // Tag is compared as a string.
                                                    if ((appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).Tag != null && (appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).Tag.ToString() == SubCatID)
                                                    {
                                                        (appControls.dfgdf345435[k].Items[l] as Interface.Tab.CustomTabItem).TabItemTextBlock.Text = RenamedName;
                                                        // First matching tab only.
                                                        break;
                                                    }
                                                }
                                                // Stops after the first control tagged with
                                                // TopCatID.
                                                break;
                                            }
                                        }
                                        // The first top category with TopCatID ends the scan.
                                        break;
                                    }
                                }
                                // The first library with LibID ends the scan.
                                break;
                            }
                        }
                    }

                    //更新目录图书选择
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, SubCatID, toSelectBookID, toSelectPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = toSelectBookID;

                        //重绘快照工具栏上的所有按钮
                        if (((Application.Current.MainWindow as mainWindow).mySnapShots) != null) (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();

                        //清空所有搜索选择
                        try
                        {
                            //清空快速搜索依赖于选择当前的SubCategory
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            // Runs inside the try; any exception from clearing search is caught
                            // and ignored. Both popup calls are skipped when dsfwsdrfr3432 is
                            // null.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 重命名图书操作
    /// </summary>
    public class RenameBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// 原书名
        /// </summary>
        public string OrigName;
        /// <summary>
        /// 重命名后的名称
        /// </summary>
        public string RenamedName;
        /// <summary>
        /// 图书ID
        /// </summary>
        public string BookID;
        /// <summary>
        /// 图书馆ID
        /// </summary>
        public string LibID;
        /// <summary>
        /// 一级目录ID
        /// </summary>
        public string TopCatID;
        /// <summary>
        /// 二级目录ID
        /// </summary>
        public string SubCatID;
        /// <summary>
        /// Same stack handling as the sub-category command; Undo and Redo do nothing when
        /// _commandStack is null.
        /// </summary>
        public RenameBookCommandItem(FileCommandStack commandStack)
            : base(commandStack)
        {
            // Shares the rename hint strings with the sub-category command.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoRename;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoRename;
        }
        /// <summary>
        /// 重命名图书的命令不支持合并操作
        /// </summary>
        /// <param name="newitem"></param>
        /// <returns></returns>
        public override bool Merge(FileCommandItem newitem)
        {
            // Returns false for every newitem, so two renames of the same book are never folded
            // together.
            return false;
        }
        /// <summary>
        /// 重做处理
        /// </summary>
        public override void Redo()
        {
            // Redo writes RenamedName; Undo below is identical except that it writes OrigName.
            if (_commandStack != null)
            {
                // Only set when the book is found. Otherwise dfsdfrwerwe receives a null book and
                // page 0.
                string toSelectBookID = null;
                // Taken from the matched book, not from the sub category as in the category
                // command.
                int toSelectPage = 0;
                // The whole method, including the selection update, needs a mainWindow with a
                // non-null allLibs.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // The library data that holds the book and its parallel ID/Name list.
                    BookData.adsdsae21q323 app = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Needed below to find the book's tab by SubCatID and BookID.
                    fdserwezdsfe appControls = (Application.Current.MainWindow as mainWindow).allControls;
                    // Unlike the sub-category command, a null ID or a null appControls returns at
                    // once, so no selection, snapshot or search update happens. BookID is also
                    // required here.
                    if (LibID == null || TopCatID == null || SubCatID == null || BookID == null || appControls == null) return;
                    if (LibID != null && TopCatID != null && SubCatID != null)
                    {
                        //更改书名
                        for (int i = 0; i < app.sdfer3wer.Count; i++)
                        {
                            // First library whose dsfsfsdf equals LibID.
                            if (app.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                //注意：只能先加载图书馆，这样才能对二级目录属性进行调用
                                if (app.sdfer3wer[i].sdfsdfsd == false) app.sdfer3wer[i].kjfgh34fgdhhgf();
                                // The library ID is stored on app before dsfaszxcv232dsd runs, in
                                // the same order as the category command.
                                app.sdfsdf32343232sdf32 = LibID;
                                // Called with no arguments after the assignment.
                                app.dsfaszxcv232dsd();

                                // Scans top categories for TopCatID; only the first match is
                                // handled.
                                for (int j = 0; j < app.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // IDs are compared by string value.
                                    if (app.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == TopCatID)
                                    {
                                        // fghfgh443rfgrnuy56tgh runs only while hb4523dsdfds is
                                        // false.
                                        if (app.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            app.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        // Stores TopCatID on the library before rte4rtertre runs.
                                        app.sdfer3wer[i].y4543dsfs3432dfd = TopCatID;
                                        // Runs after the top category's guard call.
                                        app.sdfer3wer[i].rte4rtertre();

                                        //被修改的目录就是当前一级目录
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            // First sub category whose fdgs4dfgdfg equals
                                            // SubCatID.
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == SubCatID)
                                            {
                                                // The sub category's guard call runs before its book
                                                // list sdf34dsfsd is read.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                                    app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                                // Stores SubCatID on the top category before
                                                // fhfg546hggfh5654gfg runs.
                                                app.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = SubCatID;
                                                // The sub category is set on its parent before the
                                                // book is looked up.
                                                app.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                // Scans the sub category's books for the first whose
                                                // dsf3r3d equals BookID; if none matches, nothing is
                                                // renamed and the selection gets a null book.
                                                for (int l = 0; l < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                {
                                                    // String value comparison against BookID.
                                                    if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == BookID)
                                                    {
                                                        //执行要处理的事情
                                                        app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe = RenamedName;
                                                        // This method runs after sdfsdfe has been set to
                                                        // RenamedName.
                                                        app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                                        // sdfsdf34dsfds is a second list of ID/Name items.
                                                        // The book's entry there is renamed separately; if
                                                        // it has no entry with BookID, the old name stays.
                                                        for (int m = 0; m < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; m++)
                                                        {
                                                            // Stops at the first ID match.
                                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].ID == BookID) { app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].Name = RenamedName;break; }
                                                        }

                                                        //需要更改目录界面中的名称
                                                        toSelectBookID = BookID;
                                                        // The page to select is the book's own
                                                        // dfg43dfg4534dfg. Example: a book with
                                                        // dfg43dfg4534dfg of 12 passes page 12 together with
                                                        // BookID.
                                                        toSelectPage = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfg43dfg4534dfg;
                                                        // The book tabs sit in sfdsagrtytrytr. The control
                                                        // is matched by SubCatID, not by TopCatID as for
                                                        // category tabs.
                                                        for (int m = 0; m < appControls.sfdsagrtytrytr.Count; m++)
                                                        {
                                                            // Controls with a null Tag are skipped.
                                                            if (appControls.sfdsagrtytrytr[m].Tag != null && appControls.sfdsagrtytrytr[m].Tag.ToString() == SubCatID)
                                                            {
                                                                // Searches that control's items for the tab of this
                                                                // book.
                                                                for (int n = 0; n < appControls.sfdsagrtytrytr[m].Items.Count; n++)
                                                                {
                                                                    // The is check skips items that are not RightTabItem
                                                                    // before any cast, and a null Tag is skipped as
                                                                    // well.
                                                                    if (appControls.sfdsagrtytrytr[m].Items[n] is Tab.Right.RightTabItem && (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).Tag != null && (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).Tag.ToString() == BookID)
                                                                    {
                                                                        (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).TabItemTextBlock.Text = RenamedName;
                                                                        // First matching tab only.
                                                                        break;
                                                                    }
                                                                }
                                                                // Stops after the first control tagged with
                                                                // SubCatID, even if the book's tab was not in it.
                                                                break;
                                                            }
                                                        }
                                                        // Ends the book scan after the first book with
                                                        // BookID.
                                                        break;
                                                    }
                                                }
                                                // Ends the sub-category scan after the first match.
                                                break;
                                            }
                                        }
                                        // Ends the top-category scan after the first match.
                                        break;
                                    }
                                }
                                // Ends the library scan after the first match.
                                break;
                            }
                        }
                    }

                    //更新目录图书选择
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, SubCatID, toSelectBookID, toSelectPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = toSelectBookID;
                        // Only the book commands call ldfdsaovueronote. It runs outside the try
                        // below, so an exception from it is not caught here.
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();//改变目录下的图书
                        //重绘快照工具栏上的所有按钮
                        if (((Application.Current.MainWindow as mainWindow).mySnapShots) != null) (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();

                        //清空所有搜索选择
                        try
                        {
                            //清空快速搜索依赖于选择当前的SubCategory
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            // Inside the try with an empty catch; any exception from clearing
                            // search is swallowed. Both calls are skipped when dsfwsdrfr3432 is
                            // null.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// 撤销操作
        /// </summary>
        public override void Undo()
        {
            // Does the same walk as Redo but restores OrigName.
            if (_commandStack != null)
            {
                // Stays null if no book with BookID is found.
                string toSelectBookID = null;
                // Stays 0 in the same case.
                int toSelectPage = 0;
                // Needs a mainWindow with a non-null allLibs, or nothing happens.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // The same data object Redo wrote to.
                    BookData.adsdsae21q323 app = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Needed to find the book's tab.
                    fdserwezdsfe appControls = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returns before any change or UI update when any ID or appControls is null.
                    if (LibID == null || TopCatID == null || SubCatID == null || BookID == null || appControls == null) return;
                    if (LibID != null && TopCatID != null && SubCatID != null)
                    {
                        //更改书名
                        for (int i = 0; i < app.sdfer3wer.Count; i++)
                        {
                            // First library whose dsfsfsdf equals LibID.
                            if (app.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                //注意：只能先加载图书馆，这样才能对二级目录属性进行调用
                                if (app.sdfer3wer[i].sdfsdfsd == false) app.sdfer3wer[i].kjfgh34fgdhhgf();
                                // The ID is stored on app before dsfaszxcv232dsd runs.
                                app.sdfsdf32343232sdf32 = LibID;
                                // Called with no arguments after the assignment.
                                app.dsfaszxcv232dsd();

                                // First top category with TopCatID.
                                for (int j = 0; j < app.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // String value comparison.
                                    if (app.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == TopCatID)
                                    {
                                        // Guard call while hb4523dsdfds is false.
                                        if (app.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            app.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        // Stores TopCatID on the library before rte4rtertre runs.
                                        app.sdfer3wer[i].y4543dsfs3432dfd = TopCatID;
                                        // Called after the top-category guard.
                                        app.sdfer3wer[i].rte4rtertre();

                                        //被修改的目录就是当前一级目录
                                        for (int k = 0; k < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            // First sub category with SubCatID.
                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == SubCatID)
                                            {
                                                // The guard call runs before sdf34dsfsd is read.
                                                if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                                    app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                                // Stores SubCatID on the top category before
                                                // fhfg546hggfh5654gfg runs.
                                                app.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = SubCatID;
                                                // Runs before the book lookup.
                                                app.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                // First book whose dsf3r3d equals BookID.
                                                for (int l = 0; l < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                {
                                                    // String value comparison.
                                                    if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == BookID)
                                                    {
                                                        //执行要处理的事情
                                                        app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe = OrigName;
                                                        // Runs after sdfsdfe has been set back to OrigName.
                                                        // Example: after a Redo that set "B", this restores
                                                        // "A".
                                                        app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                                        // The parallel ID/Name list is restored separately;
                                                        // an entry with another ID is left alone.
                                                        for (int m = 0; m < app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; m++)
                                                        {
                                                            // First ID match only.
                                                            if (app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].ID == BookID) { app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[m].Name = OrigName; break; }
                                                        }

                                                        //需要更改目录界面中的名称
                                                        toSelectBookID = BookID;
                                                        // The page comes from the book's own
                                                        // dfg43dfg4534dfg.
                                                        toSelectPage = app.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfg43dfg4534dfg;
                                                        // Book tab controls are matched by SubCatID.
                                                        for (int m = 0; m < appControls.sfdsagrtytrytr.Count; m++)
                                                        {
                                                            // Controls with a null Tag are skipped.
                                                            if (appControls.sfdsagrtytrytr[m].Tag != null && appControls.sfdsagrtytrytr[m].Tag.ToString() == SubCatID)
                                                            {
                                                                // Searches the control's items for this book's tab.
                                                                for (int n = 0; n < appControls.sfdsagrtytrytr[m].Items.Count; n++)
                                                                {
                                                                    // Only RightTabItem items with a non-null Tag equal
                                                                    // to BookID are renamed.
                                                                    if (appControls.sfdsagrtytrytr[m].Items[n] is Tab.Right.RightTabItem && (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).Tag != null && (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).Tag.ToString() == BookID)
                                                                    {
                                                                        (appControls.sfdsagrtytrytr[m].Items[n] as Tab.Right.RightTabItem).TabItemTextBlock.Text = OrigName;
                                                                        // First matching tab only.
                                                                        break;
                                                                    }
                                                                }
                                                                // First control tagged with SubCatID only.
                                                                break;
                                                            }
                                                        }
                                                        // First book with BookID only.
                                                        break;
                                                    }
                                                }
                                                // First sub category only.
                                                break;
                                            }
                                        }
                                        // First top category only.
                                        break;
                                    }
                                }
                                // First library only.
                                break;
                            }
                        }
                    }

                    //更新目录图书选择
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, TopCatID, SubCatID, toSelectBookID, toSelectPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = toSelectBookID;
                        // Called outside the try, so an exception from ldfdsaovueronote is not
                        // caught here.
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();//改变目录下的图书
                        //重绘快照工具栏上的所有按钮
                        if (((Application.Current.MainWindow as mainWindow).mySnapShots) != null) (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();

                        //清空所有搜索选择
                        try
                        {
                            //清空快速搜索依赖于选择当前的SubCategory
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            // Inside the try; any exception from clearing search is caught and
                            // ignored, so Undo returns normally.
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                    }
                }
            }
        }
    }
}
