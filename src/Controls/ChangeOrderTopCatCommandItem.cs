/*
 * Records one reordering of the entries held by a named item in the main window's allLibs
 * collection, so that it can be undone and redone. The constructor keeps a copy of the order
 * before the change. Undo saves the current order into RedoSimpCats and writes the kept order
 * back; Redo does the same with the two lists swapped. Both then rebuild the matching tab control
 * from the restored list and call dfsdfrwerwe on allControls with whatever part of the UndoLib
 * chain is set. Redo relies on an earlier Undo, since RedoSimpCats starts empty and is only filled
 * there.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using System.Collections.Generic;
using System.Windows;

namespace SyleVia.Controls
{
    public class ChangeOrderTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Held by reference, so its name, ID and nested fields are read when Undo or Redo runs,
        /// not when the command is built.
        /// </summary>
        private drfreew UndoLib;
        public int SelectedIndex;
        /// <summary>
        /// Order to restore on Undo; Redo refills it from the live list each time it runs.
        /// </summary>
        private List<sdf3423dsfsd> UndoSimpCats = new List<sdf3423dsfsd>();
        /// <summary>
        /// Order to restore on Redo; it stays empty until the first Undo fills it.
        /// </summary>
        private List<sdf3423dsfsd> RedoSimpCats = new List<sdf3423dsfsd>();

        public ChangeOrderTopCatCommandItem(FileCommandStack commandStack, drfreew lb, List<sdf3423dsfsd> undoSimpCats)
            : base(commandStack)
        {
            UndoLib = lb;
            // Copies the list, so later changes to the caller's list do not alter the kept order,
            // though the entries themselves are shared.
            UndoSimpCats = new List<sdf3423dsfsd>(undoSimpCats);
            RedoHint = Strings.RedoChangeOrder;
            UndoHint = Strings.UndoChangeOrder;
        }

        public override bool Merge(FileCommandItem newitem)
        {
            // Returning false keeps every reorder as its own step on the stack.
            return false;
        }

        public override void Undo()
        {
            if (_commandStack != null)
            {
                string libname = null;
                // Nothing happens when _commandStack is null, or unless the main window is a
                // mainWindow with allLibs set and a library was given.
                if (Application.Current.MainWindow is mainWindow && ((mainWindow)Application.Current.MainWindow).allLibs != null && UndoLib != null)
                {
                    adsdsae21q323 libs = ((mainWindow)Application.Current.MainWindow).allLibs;
                    libname = UndoLib.dsfsfsdf;
                    fdserwezdsfe Controls = ((mainWindow)Application.Current.MainWindow).allControls;
                    // A null name or a missing allControls ends the call with no change.
                    if (libname == null || Controls == null) return;
                    if (libname != null)
                    {
                        // Only the first entry whose dsfsfsdf equals the name is changed; if none
                        // matches, the data and both lists stay as they are.
                        for (int i = 0; i < libs.sdfer3wer.Count; i++)
                        {
                            if (libs.sdfer3wer[i].dsfsfsdf == libname)
                            {
                                // kjfgh34fgdhhgf is called only while the sdfsdfsd flag is false,
                                // and this happens before the list is read.
                                if (!libs.sdfer3wer[i].sdfsdfsd) libs.sdfer3wer[i].kjfgh34fgdhhgf();
                                libs.sdfsdf32343232sdf32 = libname;
                                libs.dsfaszxcv232dsd();

                                // Saves the current order for Redo before overwriting it; Contains
                                // drops repeats, so a list read as [A, B, A] is saved as [A, B].
                                RedoSimpCats.Clear();
                                for (int j = 0; j < libs.sdfer3wer[i].sdf3423dsfgefs.Count; j++)
                                {
                                    if (!RedoSimpCats.Contains(libs.sdfer3wer[i].sdf3423dsfgefs[j])) RedoSimpCats.Add(libs.sdfer3wer[i].sdf3423dsfgefs[j]);
                                }

                                // Rewrites the live list in the kept order, again keeping only the
                                // first copy of any repeat.
                                libs.sdfer3wer[i].sdf3423dsfgefs.Clear();
                                for (int l = 0; l < UndoSimpCats.Count; l++)
                                {
                                    if (!libs.sdfer3wer[i].sdf3423dsfgefs.Contains(UndoSimpCats[l])) libs.sdfer3wer[i].sdf3423dsfgefs.Add(UndoSimpCats[l]);
                                }

                                if (Controls != null)
                                {
                                    for (int k = 0; k < Controls.sfsf3werwerew.Count; k++)
                                    {
                                        // Only the first control whose Tag text equals the name is
                                        // rebuilt; with no match the data still changes but no
                                        // tabs are redrawn.
                                        if (Controls.sfsf3werwerew[k].Tag != null && Controls.sfsf3werwerew[k].Tag.ToString() == libname)
                                        {
                                            // IsWorkingOnData stays true while Items is cleared
                                            // and refilled, and is set back to false once the loop
                                            // ends.
                                            Controls.sfsf3werwerew[k].IsWorkingOnData = true;
                                            Controls.sfsf3werwerew[k].Items.Clear();

                                            for (int m = 0; m < UndoSimpCats.Count; m++)
                                            {
                                                string nt = UndoSimpCats[m].Name;
                                                string nid = UndoSimpCats[m].ID;
                                                // The entry whose ID equals the library's
                                                // y4543dsfs3432dfd gets true as the third argument;
                                                // every other entry gets false.
                                                if (nid == UndoLib.y4543dsfs3432dfd) Controls.sfsf3werwerew[k].AddNewUIOnlyLeftTabItem(nt, nid, true);
                                                else Controls.sfsf3werwerew[k].AddNewUIOnlyLeftTabItem(nt, nid, false);
                                            }
                                            Controls.sfsf3werwerew[k].IsWorkingOnData = false;
                                            break;
                                        }
                                    }
                                }

                                // Passes as much of the dsfsdfs33qdcgdfds chain as is set: first
                                // all three values, then adf4ygfgh54fg with null and -1, then
                                // null, null and -1; when dsfsdfs33qdcgdfds itself is null,
                                // dfsdfrwerwe is not called.
                                if (UndoLib.dsfsdfs33qdcgdfds != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, UndoLib.dsfsdfs33qdcgdfds.adf4ygfgh54fg, UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf, UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                }
                                else if (UndoLib.dsfsdfs33qdcgdfds != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, UndoLib.dsfsdfs33qdcgdfds.adf4ygfgh54fg, null, -1);
                                }
                                else if (UndoLib.dsfsdfs33qdcgdfds != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, null, null, -1);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override void Redo()
        {
            // Mirrors Undo with the two lists swapped: the current order goes to UndoSimpCats so
            // that a later Undo can restore it, and RedoSimpCats is written back.
            if (_commandStack != null)
            {
                string libname = null;
                if (Application.Current.MainWindow is mainWindow && ((mainWindow)Application.Current.MainWindow).allLibs != null && UndoLib != null)
                {
                    adsdsae21q323 libs = ((mainWindow)Application.Current.MainWindow).allLibs;
                    libname = UndoLib.dsfsfsdf;
                    fdserwezdsfe Controls = ((mainWindow)Application.Current.MainWindow).allControls;
                    if (libname == null || Controls == null) return;
                    if (libname != null)
                    {
                        for (int i = 0; i < libs.sdfer3wer.Count; i++)
                        {
                            if (libs.sdfer3wer[i].dsfsfsdf == libname)
                            {
                                if (!libs.sdfer3wer[i].sdfsdfsd) libs.sdfer3wer[i].kjfgh34fgdhhgf();
                                libs.sdfsdf32343232sdf32 = libname;
                                libs.dsfaszxcv232dsd();

                                // Refreshing UndoSimpCats here lets Undo and Redo alternate any
                                // number of times, each restoring the order the other replaced.
                                UndoSimpCats.Clear();
                                for (int j = 0; j < libs.sdfer3wer[i].sdf3423dsfgefs.Count; j++)
                                {
                                    if (!UndoSimpCats.Contains(libs.sdfer3wer[i].sdf3423dsfgefs[j])) UndoSimpCats.Add(libs.sdfer3wer[i].sdf3423dsfgefs[j]);
                                }

                                libs.sdfer3wer[i].sdf3423dsfgefs.Clear();
                                for (int l = 0; l < RedoSimpCats.Count; l++)
                                {
                                    if (!libs.sdfer3wer[i].sdf3423dsfgefs.Contains(RedoSimpCats[l])) libs.sdfer3wer[i].sdf3423dsfgefs.Add(RedoSimpCats[l]);
                                }

                                if (Controls != null)
                                {
                                    for (int k = 0; k < Controls.sfsf3werwerew.Count; k++)
                                    {
                                        if (Controls.sfsf3werwerew[k].Tag != null && Controls.sfsf3werwerew[k].Tag.ToString() == libname)
                                        {
                                            Controls.sfsf3werwerew[k].IsWorkingOnData = true;
                                            Controls.sfsf3werwerew[k].Items.Clear();

                                            // Rebuilds the tabs from RedoSimpCats, again marking
                                            // the entry whose ID matches y4543dsfs3432dfd.
                                            for (int m = 0; m < RedoSimpCats.Count; m++)
                                            {
                                                string nt = RedoSimpCats[m].Name;
                                                string nid = RedoSimpCats[m].ID;
                                                if (nid == UndoLib.y4543dsfs3432dfd) Controls.sfsf3werwerew[k].AddNewUIOnlyLeftTabItem(nt, nid, true);
                                                else Controls.sfsf3werwerew[k].AddNewUIOnlyLeftTabItem(nt, nid, false);
                                            }
                                            Controls.sfsf3werwerew[k].IsWorkingOnData = false;
                                            break;
                                        }
                                    }
                                }

                                // Same three-way choice of arguments as in Undo, depending on
                                // which links of the chain are non-null.
                                if (UndoLib.dsfsdfs33qdcgdfds != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, UndoLib.dsfsdfs33qdcgdfds.adf4ygfgh54fg, UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf, UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                }
                                else if (UndoLib.dsfsdfs33qdcgdfds != null && UndoLib.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, UndoLib.dsfsdfs33qdcgdfds.adf4ygfgh54fg, null, -1);
                                }
                                else if (UndoLib.dsfsdfs33qdcgdfds != null)
                                {
                                    Controls.dfsdfrwerwe(UndoLib.dsfsfsdf, UndoLib.y4543dsfs3432dfd, null, null, -1);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
