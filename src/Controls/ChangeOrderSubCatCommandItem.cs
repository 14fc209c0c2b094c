/*
 * Undoes and redoes a reordering of the dfg434dgdf list of one entry two levels below allLibs, and
 * rebuilds the matching tab control in allControls. The constructor keeps the UndoTopCat entry,
 * whose sdfsd32432ffd and adfs234dfsdfd locate the library and the entry, plus a copy of the order
 * Undo restores and the id of the tab to reselect. Undo and Redo walk the same path and save the
 * current order into the other's snapshot before writing back their own. They then rebuild the
 * tabs, reselect UndoSelectedSubCatID and call dfsdfrwerwe. Because each fills the list the other
 * reads, they must alternate, starting with Undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using P = SyleVia;

namespace SyleVia.Controls
{
    /// <summary>
    /// Works like ChangeOrderBookCommandItem one level higher, with two keys instead of three. Here
    /// dfsdfrwerwe is called whenever the entry is found, with null and -1 as fallback arguments.
    /// </summary>
    public class ChangeOrderSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Read on every call: sdfsd32432ffd and adfs234dfsdfd are the library and entry keys, and
        /// adf4ygfgh54fg marks which rebuilt tab is flagged. ghdfg4534fgfdd supplies the last two
        /// dfsdfrwerwe arguments when it and its sdfgfds54fggdfgdfg454fgf are set. A null value
        /// makes both methods do nothing.
        /// </summary>
        P.BookData.fds43r45342dd UndoTopCat = null;
        /// <summary>
        /// Order that Undo writes back; Redo replaces it with the order it finds before reapplying.
        /// </summary>
        List<P.BookData.sdf3423dsfsd> UndoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        /// <summary>
        /// Order that Redo writes back; it stays empty until the first Undo fills it.
        /// </summary>
        List<P.BookData.sdf3423dsfsd> RedoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        /// <summary>
        /// Tag text of the tab reselected after both Undo and Redo; it does not change between
        /// them.
        /// </summary>
        string UndoSelectedSubCatID = null;
        public int SelectedIndex = 0;

        /// <summary>
        /// Stores sb and undoSelectedSubCatID as given and copies undoSimpCats into a new list, so
        /// the caller's list can change without affecting the restore. A null undoSimpCats throws
        /// ArgumentNullException.
        /// </summary>
        public ChangeOrderSubCatCommandItem(FileCommandStack commandStack,
            P.BookData.fds43r45342dd sb,
            string undoSelectedSubCatID,
            List<P.BookData.sdf3423dsfsd> undoSimpCats) : base(commandStack)
        {

            this.UndoTopCat = sb;
            this.UndoSimpCats = new List<P.BookData.sdf3423dsfsd>(undoSimpCats);
            this.UndoSelectedSubCatID = undoSelectedSubCatID;
            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoChangeOrder;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoChangeOrder;
        }

        /// <summary>
        /// Returns false for every newitem.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }



        /// <summary>
        /// Nothing happens when _commandStack is null, when the main window is not a mainWindow, or
        /// when allLibs, UndoTopCat, allControls or either key is null. Only the first matching
        /// library and entry are used. A matching library ends the call even if no entry under it
        /// matches.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string Lib = null;
                string SubCat1 = null;

                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTopCat != null)
                {
                    P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    Lib = this.UndoTopCat.sdfsd32432ffd;
                    SubCat1 = this.UndoTopCat.adfs234dfsdfd;

                    P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                    if (Lib == null || SubCat1 == null || c == null)
                        return;

                    if (Lib != null && SubCat1 != null)
                    {
                        for (int l = 0; l < alllibs.sdfer3wer.Count; l++)
                        {
                            if (alllibs.sdfer3wer[l].dsfsfsdf == Lib)
                            {
                                // Before the list is touched, the library gets kjfgh34fgdhhgf when
                                // its sdfsdfsd is false and is made current through
                                // sdfsdf32343232sdf32 and dsfaszxcv232dsd. These steps run even if
                                // SubCat1 is then not found.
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
                                        // Likewise the entry gets fghfgh443rfgrnuy56tgh when
                                        // hb4523dsdfds is false, and the library's
                                        // y4543dsfs3432dfd is pointed at it before rte4rtertre
                                        // runs.
                                        if (alllibs.sdfer3wer[l].sdf34e23fds[i].hb4523dsdfds == false)
                                        {
                                            alllibs.sdfer3wer[l].sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                        }
                                        alllibs.sdfer3wer[l].y4543dsfs3432dfd = SubCat1;
                                        alllibs.sdfer3wer[l].rte4rtertre();

                                        // Save the current dfg434dgdf order into RedoSimpCats;
                                        // repeats are dropped, so [S1, S2, S1] is saved as [S1,
                                        // S2].
                                        RedoSimpCats.Clear();
                                        for (int x = 0; x < alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Count; x++)
                                        {
                                            if (!RedoSimpCats.Contains(alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf[x]))
                                            {
                                                RedoSimpCats.Add(alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf[x]);
                                            }
                                        }
                                        // The list is emptied in place and refilled in
                                        // UndoSimpCats order, skipping any entry that Contains
                                        // already finds.
                                        alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Clear();
                                        for (int y = 0; y < UndoSimpCats.Count; y++)
                                        {
                                            if (!alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Contains(UndoSimpCats[y]))
                                            {
                                                alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Add(UndoSimpCats[y]);
                                            }
                                        }


                                        // Rebuild only the first control in dfgdf345435 whose Tag
                                        // text equals SubCat1. IsWorkingOnData stays true from
                                        // Items.Clear until every AddNewUIOnlySecondaryCat call is
                                        // done. The third argument is true for entries whose ID
                                        // equals UndoTopCat.adf4ygfgh54fg.
                                        if (c != null)
                                        {
                                            for (int sd = 0; sd < c.dfgdf345435.Count; sd++)
                                            {
                                                if (c.dfgdf345435[sd].Tag != null && c.dfgdf345435[sd].Tag.ToString() == SubCat1)
                                                {
                                                    c.dfgdf345435[sd].IsWorkingOnData = true;
                                                    c.dfgdf345435[sd].Items.Clear();
                                                    for (int f = 0; f < UndoSimpCats.Count; f++)
                                                    {
                                                        string DispName = UndoSimpCats[f].Name;
                                                        string NodeID = UndoSimpCats[f].ID;
                                                        if (NodeID == UndoTopCat.adf4ygfgh54fg)
                                                        {
                                                            c.dfgdf345435[sd].AddNewUIOnlySecondaryCat(DispName, NodeID, true); //selectedid
                                                        }
                                                        else
                                                            c.dfgdf345435[sd].AddNewUIOnlySecondaryCat(DispName, NodeID, false);
                                                    }
                                                    c.dfgdf345435[sd].IsWorkingOnData = false;

                                                    // After the rebuild, select the first item that is a
                                                    // CustomTabItem with Tag text equal to
                                                    // UndoSelectedSubCatID; items of other types are
                                                    // skipped. With no match, SelectedIndex is not
                                                    // assigned here.
                                                    for (int q = 0; q < c.dfgdf345435[sd].Items.Count; q++)
                                                    {
                                                        if (c.dfgdf345435[sd].Items[q] is P.Interface.Tab.CustomTabItem &&
                                                            (c.dfgdf345435[sd].Items[q] as P.Interface.Tab.CustomTabItem).Tag != null &&
                                                            (c.dfgdf345435[sd].Items[q] as P.Interface.Tab.CustomTabItem).Tag.ToString() == UndoSelectedSubCatID)
                                                        {
                                                            c.dfgdf345435[sd].SelectedIndex = q;
                                                            break;
                                                        }
                                                    }

                                                    break;
                                                }
                                            }
                                        }

                                        // Both branches pass the library key, the entry key and
                                        // adf4ygfgh54fg. The last two arguments come from
                                        // ghdfg4534fgfdd and its sdfgfds54fggdfgdfg454fgf when
                                        // both are set, and are null and -1 otherwise. Example:
                                        // ghdfg4534fgfdd set but its sdfgfds54fggdfgdfg454fgf null
                                        // takes the null, -1 branch.
                                        if (UndoTopCat.ghdfg4534fgfdd != null && UndoTopCat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            c.dfsdfrwerwe(UndoTopCat.sdfsd32432ffd, UndoTopCat.adfs234dfsdfd,
        UndoTopCat.adf4ygfgh54fg, UndoTopCat.ghdfg4534fgfdd.fdsg435hjghf56fgf,
        UndoTopCat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                        }
                                        else
                                            c.dfsdfrwerwe(UndoTopCat.sdfsd32432ffd, UndoTopCat.adfs234dfsdfd,
        UndoTopCat.adf4ygfgh54fg, null, -1);

                                        // Ends the call once the entry is handled; the return
                                        // below ends it when the library matched but no entry did.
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
        /// Mirror of Undo with the same guards and path, but the order found now goes into
        /// UndoSimpCats, and RedoSimpCats is written back and shown. While RedoSimpCats is still
        /// empty, as before any Undo, the list and the tabs are left with no entries.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string Lib = null;
                string SubCat1 = null;

                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTopCat != null)
                {
                    P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    Lib = this.UndoTopCat.sdfsd32432ffd;
                    SubCat1 = this.UndoTopCat.adfs234dfsdfd;

                    P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                    if (Lib == null || SubCat1 == null || c == null)
                        return;

                    if (Lib != null && SubCat1 != null)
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

                                        // UndoSimpCats is overwritten here, so a later Undo
                                        // restores the order this Redo replaced rather than the
                                        // constructor's copy.
                                        UndoSimpCats.Clear();
                                        for (int x = 0; x < alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Count; x++)
                                        {
                                            if (!UndoSimpCats.Contains(alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf[x]))
                                            {
                                                UndoSimpCats.Add(alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf[x]);
                                            }
                                        }
                                        alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Clear();
                                        // Write back the order that Undo saved, skipping repeats.
                                        for (int y = 0; y < RedoSimpCats.Count; y++)
                                        {
                                            if (!alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Contains(RedoSimpCats[y]))
                                            {
                                                alllibs.sdfer3wer[l].sdf34e23fds[i].dfg434dgdf.Add(RedoSimpCats[y]);
                                            }
                                        }

                                        // Same rebuild as Undo, from RedoSimpCats, with the same
                                        // adf4ygfgh54fg flag rule.
                                        if (c != null)
                                        {
                                            for (int sd = 0; sd < c.dfgdf345435.Count; sd++)
                                            {
                                                if (c.dfgdf345435[sd].Tag != null && c.dfgdf345435[sd].Tag.ToString() == SubCat1)
                                                {
                                                    c.dfgdf345435[sd].IsWorkingOnData = true;
                                                    c.dfgdf345435[sd].Items.Clear();
                                                    for (int f = 0; f < RedoSimpCats.Count; f++)
                                                    {
                                                        string DispName = RedoSimpCats[f].Name;
                                                        string NodeID = RedoSimpCats[f].ID;
                                                        if (NodeID == UndoTopCat.adf4ygfgh54fg)
                                                        {
                                                            c.dfgdf345435[sd].AddNewUIOnlySecondaryCat(DispName, NodeID, true); //selectedid
                                                        }
                                                        else
                                                            c.dfgdf345435[sd].AddNewUIOnlySecondaryCat(DispName, NodeID, false);
                                                    }
                                                    c.dfgdf345435[sd].IsWorkingOnData = false;


                                                    // The reselected tab is the same
                                                    // UndoSelectedSubCatID that Undo uses, so both
                                                    // directions end on that tab when it is present.
                                                    for (int q = 0; q < c.dfgdf345435[sd].Items.Count; q++)
                                                    {
                                                        if (c.dfgdf345435[sd].Items[q] is P.Interface.Tab.CustomTabItem &&
                                                            (c.dfgdf345435[sd].Items[q] as P.Interface.Tab.CustomTabItem).Tag != null &&
                                                            (c.dfgdf345435[sd].Items[q] as P.Interface.Tab.CustomTabItem).Tag.ToString() == UndoSelectedSubCatID)
                                                        {
                                                            c.dfgdf345435[sd].SelectedIndex = q;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }

                                        // The dfsdfrwerwe call is identical to Undo's, as every
                                        // argument comes from UndoTopCat.
                                        if (UndoTopCat.ghdfg4534fgfdd != null && UndoTopCat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            c.dfsdfrwerwe(UndoTopCat.sdfsd32432ffd, UndoTopCat.adfs234dfsdfd,
        UndoTopCat.adf4ygfgh54fg, UndoTopCat.ghdfg4534fgfdd.fdsg435hjghf56fgf,
        UndoTopCat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                        }
                                        else
                                            c.dfsdfrwerwe(UndoTopCat.sdfsd32432ffd, UndoTopCat.adfs234dfsdfd,
        UndoTopCat.adf4ygfgh54fg, null, -1);

                                        // Same exit rules as Undo.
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
