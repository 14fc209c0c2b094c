/*
 * Reverses and reapplies a reordering of one entry list that sits three levels down in the main
 * window's allLibs, and redraws the matching list control in allControls. The constructor keeps
 * the dsfgsedfsdfds343 entry and a copy of the order that Undo is to restore. That entry's three
 * string fields name the library, the middle entry and the innermost entry to search for. Undo and
 * Redo walk the same path down to the list, swap its contents with one of two snapshot lists,
 * rebuild the control and then may call dfsdfrwerwe. Each call refills the snapshot the other one
 * reads, so the two must alternate, starting with Undo.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using P = SyleVia;

namespace SyleVia.Controls
{
    /// <summary>
    /// Undo/redo item for a change in the order of the books of a subcategory.
    /// ChangeOrderLibCommandItem does the same for libraries,
    /// ChangeOrderSubCatCommandItem for subcategories.
    /// </summary>
    public class ChangeOrderBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// Entry whose fields dfgsddfsgdgfd, dfgs4354fgdfgdfgfd and fdgs4dfgdfg give the three
        /// string keys matched level by level in Undo and Redo. Its fdsg435hjghf56fgf marks which
        /// rebuilt item is flagged, and its sdfgfds54fggdfgdfg454fgf decides whether dfsdfrwerwe is
        /// called. Both methods do nothing while it is null.
        /// </summary>
        P.BookData.dsfgsedfsdfds343 UndoSubCat = null;
        /// <summary>
        /// Order that Undo writes back. Redo overwrites it with the order it finds in the data just
        /// before reapplying, so a later Undo restores that order.
        /// </summary>
        List<P.BookData.sdf3423dsfsd> UndoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        /// <summary>
        /// Order that Redo writes back; it starts empty and is filled only by Undo. Example: with
        /// UndoSimpCats [A, B, C] and the data holding [C, A, B], Undo sets this to [C, A, B] and
        /// the data to [A, B, C]. Redo then sets UndoSimpCats to [A, B, C] and the data back to [C,
        /// A, B].
        /// </summary>
        List<P.BookData.sdf3423dsfsd> RedoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        public int SelectedIndex = 0;

        /// <summary>
        /// Keeps the sb reference as given but copies undoBookIDs into a new list, so later edits
        /// to the caller's list do not change the order Undo restores. A null undoBookIDs makes the
        /// List constructor throw ArgumentNullException. Both hints come from the localized string
        /// resources.
        /// </summary>
        public ChangeOrderBookCommandItem(FileCommandStack commandStack,
            P.BookData.dsfgsedfsdfds343 sb,
            List<P.BookData.sdf3423dsfsd> undoBookIDs) : base(commandStack)
        {

            this.UndoSubCat = sb;

            this.UndoSimpCats = new List<P.BookData.sdf3423dsfsd>(undoBookIDs);

            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoChangeOrder;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoChangeOrder;
        }

        /// <summary>
        /// Returns false for any newitem, so this item never absorbs another one.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }



        /// <summary>
        /// Restores the UndoSimpCats order. The walk matches a library by dsfsfsdf, then an
        /// sdf34e23fds entry by adfs234dfsdfd, then a dfgdf43dfg433 entry by fdgs4dfgdfg, taking
        /// the first match at each level. Once a library matches, the method returns whether or not
        /// the deeper levels match. Nothing happens when _commandStack is null, when the main
        /// window is not a mainWindow, or when allLibs or UndoSubCat is null.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string Lib = null;
                string SubCat1 = null;
                string SubCat2 = null;

                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoSubCat != null)
                {
                    P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    // The three keys are read from UndoSubCat on every call, so they reflect its
                    // fields at undo time, not at construction.
                    Lib = this.UndoSubCat.dfgsddfsgdgfd;
                    SubCat1 = this.UndoSubCat.dfgs4354fgdfgdfgfd;
                    SubCat2 = this.UndoSubCat.fdgs4dfgdfg;

                    P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                    // A missing key or a null allControls ends the call before any data is
                    // touched.
                    if (Lib == null || SubCat1 == null || SubCat2 == null || c == null)
                        return;

                    if (Lib != null && SubCat1 != null && SubCat2 != null)
                    {
                        for (int l = 0; l < alllibs.sdfer3wer.Count; l++)
                        {
                            if (alllibs.sdfer3wer[l].dsfsfsdf == Lib)
                            {
                                // The matched library gets kjfgh34fgdhhgf first when its sdfsdfsd
                                // is false. It is then made current through sdfsdf32343232sdf32
                                // and dsfaszxcv232dsd. These steps run as soon as the library
                                // matches, even if the inner entries are then not found.
                                if (alllibs.sdfer3wer[l].sdfsdfsd == false)
                                {
                                    alllibs.sdfer3wer[l].kjfgh34fgdhhgf();
                                }
                                alllibs.sdfsdf32343232sdf32 = Lib;
                                alllibs.dsfaszxcv232dsd();

                                for (int i = 0; i < alllibs.sdfer3wer[l].sdf34e23fds.Count; i++)
                                {
                                    if (alllibs.sdfer3wer[l].sdf34e23fds[i].adfs234dfsdfd == SubCat1)
                                    {
                                        // Same pattern one level down: fghfgh443rfgrnuy56tgh runs
                                        // when hb4523dsdfds is false, then the library's
                                        // y4543dsfs3432dfd is set to SubCat1 and rte4rtertre is
                                        // called.
                                        if (alllibs.sdfer3wer[l].sdf34e23fds[i].hb4523dsdfds == false)
                                        {
                                            alllibs.sdfer3wer[l].sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                        }
                                        alllibs.sdfer3wer[l].y4543dsfs3432dfd = SubCat1;
                                        alllibs.sdfer3wer[l].rte4rtertre();

                                        for (int j = 0; j < alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                                        {
                                            if (alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == SubCat2)
                                            {
                                                // Snapshot the current order into RedoSimpCats
                                                // before overwriting it; the Clear keeps an earlier
                                                // snapshot from being appended to. Entries that
                                                // Contains already finds are skipped, so data
                                                // holding [A, B, A] is saved as [A, B].
                                                RedoSimpCats.Clear();
                                                for (int x = 0; x < alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Count; x++)
                                                {
                                                    if (!RedoSimpCats.Contains(alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[x]))
                                                    {
                                                        RedoSimpCats.Add(alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[x]);
                                                    }
                                                }
                                                // The data list is emptied in place and refilled in
                                                // UndoSimpCats order, again skipping entries already
                                                // present. Because the same list object is kept,
                                                // anything else holding it sees the new order.
                                                alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Clear();
                                                for (int y = 0; y < UndoSimpCats.Count; y++)
                                                {
                                                    if (!alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Contains(UndoSimpCats[y]))
                                                    {
                                                        alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Add(UndoSimpCats[y]);
                                                    }
                                                }

                                                // Only the first control in sfdsagrtytrytr whose Tag
                                                // text equals SubCat2 is rebuilt, and controls with
                                                // a null Tag are passed over. Its items come from
                                                // UndoSimpCats directly, not from the data list.
                                                if (c != null)
                                                {
                                                    for (int sd = 0; sd < c.sfdsagrtytrytr.Count; sd++)
                                                    {
                                                        if (c.sfdsagrtytrytr[sd].Tag != null && c.sfdsagrtytrytr[sd].Tag.ToString() == SubCat2)
                                                        {
                                                            // IsWorkingOnData is raised before Items.Clear and
                                                            // lowered only after the last AddNewItemUIOnly call.
                                                            // Any early exit added between these steps would
                                                            // leave it true.
                                                            c.sfdsagrtytrytr[sd].IsWorkingOnData = true;
                                                            c.sfdsagrtytrytr[sd].Items.Clear();
                                                            for (int f = 0; f < UndoSimpCats.Count; f++)
                                                            {
                                                                // Each item shows its Name and carries its ID. The
                                                                // third argument is true for every item whose ID
                                                                // equals UndoSubCat.fdsg435hjghf56fgf.
                                                                string DispName = UndoSimpCats[f].Name;
                                                                string NodeID = UndoSimpCats[f].ID;
                                                                if (NodeID == UndoSubCat.fdsg435hjghf56fgf) // selectedid
                                                                {
                                                                    c.sfdsagrtytrytr[sd].AddNewItemUIOnly(DispName, NodeID, true);
                                                                }
                                                                else
                                                                    c.sfdsagrtytrytr[sd].AddNewItemUIOnly(DispName, NodeID, false);
                                                            }
                                                            c.sfdsagrtytrytr[sd].IsWorkingOnData = false;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // dfsdfrwerwe receives the three keys,
                                                // fdsg435hjghf56fgf and the dfg43dfg4534dfg of
                                                // sdfgfds54fggdfgdfg454fgf; when that object is null
                                                // the call is skipped. It is reached only when the
                                                // innermost entry was found.
                                                if (UndoSubCat.sdfgfds54fggdfgdfg454fgf != null)
                                                {
                                                    c.dfsdfrwerwe(UndoSubCat.dfgsddfsgdgfd, UndoSubCat.dfgs4354fgdfgdfgfd,
            UndoSubCat.fdgs4dfgdfg, UndoSubCat.fdsg435hjghf56fgf,
            UndoSubCat.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                                }
                                                // Returning here ends the call after the first
                                                // innermost match. The two returns below end it when
                                                // a middle entry or a library matched but nothing
                                                // deeper did.
                                                return;
                                            }
                                        }
                                        return;
                                    }
                                }
                                return;
                            }
                        }
                    }

                }
            }
        }



        /// <summary>
        /// Mirror of Undo with the snapshot roles swapped: it walks the same path under the same
        /// guards, saves the current order into UndoSimpCats and writes RedoSimpCats back. Before
        /// any Undo has run, RedoSimpCats is empty, so the data list and the rebuilt control end
        /// with no entries.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string Lib = null;
                string SubCat1 = null;
                string SubCat2 = null;

                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoSubCat != null)
                {
                    P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    Lib = this.UndoSubCat.dfgsddfsgdgfd;
                    SubCat1 = this.UndoSubCat.dfgs4354fgdfgdfgfd;
                    SubCat2 = this.UndoSubCat.fdgs4dfgdfg;

                    P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                    if (Lib == null || SubCat1 == null || SubCat2 == null || c == null)
                        return;

                    if (Lib != null && SubCat1 != null && SubCat2 != null)
                    {
                        for (int l = 0; l < alllibs.sdfer3wer.Count; l++)
                        {
                            if (alllibs.sdfer3wer[l].dsfsfsdf == Lib)
                            {
                                if (alllibs.sdfer3wer[l].sdfsdfsd == false)
                                {
                                    alllibs.sdfer3wer[l].kjfgh34fgdhhgf();
                                }
                                alllibs.sdfsdf32343232sdf32 = Lib;
                                alllibs.dsfaszxcv232dsd();

                                for (int i = 0; i < alllibs.sdfer3wer[l].sdf34e23fds.Count; i++)
                                {
                                    if (alllibs.sdfer3wer[l].sdf34e23fds[i].adfs234dfsdfd == SubCat1)
                                    {
                                        if (alllibs.sdfer3wer[l].sdf34e23fds[i].hb4523dsdfds == false)
                                        {
                                            alllibs.sdfer3wer[l].sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                        }
                                        alllibs.sdfer3wer[l].y4543dsfs3432dfd = SubCat1;
                                        alllibs.sdfer3wer[l].rte4rtertre();

                                        for (int j = 0; j < alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                                        {
                                            if (alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == SubCat2)
                                            {
                                                // Saves the order found now into UndoSimpCats,
                                                // replacing the copy taken at construction; the next
                                                // Undo restores this snapshot.
                                                UndoSimpCats.Clear();
                                                for (int x = 0; x < alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Count; x++)
                                                {
                                                    if (!UndoSimpCats.Contains(alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[x]))
                                                    {
                                                        UndoSimpCats.Add(alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds[x]);
                                                    }
                                                }
                                                // Write back RedoSimpCats, the order Undo found
                                                // before it restored, skipping duplicates as Undo
                                                // does.
                                                alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Clear();
                                                for (int y = 0; y < RedoSimpCats.Count; y++)
                                                {
                                                    if (!alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Contains(RedoSimpCats[y]))
                                                    {
                                                        alllibs.sdfer3wer[l].sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Add(RedoSimpCats[y]);
                                                    }
                                                }

                                                // The control is rebuilt from RedoSimpCats, flagging
                                                // items against the same fdsg435hjghf56fgf as Undo;
                                                // only the first matching control is touched.
                                                if (c != null)
                                                {
                                                    for (int sd = 0; sd < c.sfdsagrtytrytr.Count; sd++)
                                                    {
                                                        if (c.sfdsagrtytrytr[sd].Tag != null && c.sfdsagrtytrytr[sd].Tag.ToString() == SubCat2)
                                                        {
                                                            c.sfdsagrtytrytr[sd].IsWorkingOnData = true;
                                                            c.sfdsagrtytrytr[sd].Items.Clear();
                                                            for (int f = 0; f < RedoSimpCats.Count; f++)
                                                            {
                                                                string DispName = RedoSimpCats[f].Name;
                                                                string NodeID = RedoSimpCats[f].ID;
                                                                if (NodeID == UndoSubCat.fdsg435hjghf56fgf) // selectedid
                                                                {
                                                                    c.sfdsagrtytrytr[sd].AddNewItemUIOnly(DispName, NodeID, true);
                                                                }
                                                                else
                                                                    c.sfdsagrtytrytr[sd].AddNewItemUIOnly(DispName, NodeID, false);
                                                            }
                                                            c.sfdsagrtytrytr[sd].IsWorkingOnData = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Same conditional dfsdfrwerwe call as in Undo, with
                                                // identical arguments, since both read only from
                                                // UndoSubCat.
                                                if (UndoSubCat.sdfgfds54fggdfgdfg454fgf != null)
                                                {
                                                    c.dfsdfrwerwe(UndoSubCat.dfgsddfsgdgfd, UndoSubCat.dfgs4354fgdfgdfgfd,
            UndoSubCat.fdgs4dfgdfg, UndoSubCat.fdsg435hjghf56fgf,
            UndoSubCat.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                                }
                                                // Same exit rule as Undo: the first library match
                                                // ends the call.
                                                return;
                                            }
                                        }
                                        return;
                                    }
                                }
                                return;
                            }
                        }
                    }

                }
            }
        }

    }

}
