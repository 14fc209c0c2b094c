/*
 * Undoes and redoes a reordering of the list alllibs.sdf3ersdsd held directly on allLibs, and
 * rebuilds the tab control that the main window finds by the name MyLeftTopTabControl. The
 * constructor takes a copy of the order Undo restores and the id of the tab to reselect
 * afterwards. Undo and Redo each save the current order into the other's snapshot before writing
 * their own, so they must alternate, starting with Undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using P = SyleVia;

namespace SyleVia.Controls
{
    /// <summary>
    /// Unlike the other reorder items, it keeps no path into the data: it works on the list held by
    /// allLibs. It needs the named tab control to exist and to hold at least one item.
    /// </summary>
    public class ChangeOrderLibCommandItem : FileCommandItem
    {
        List<P.BookData.sdf3423dsfsd> UndoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        List<P.BookData.sdf3423dsfsd> RedoSimpCats = new List<P.BookData.sdf3423dsfsd>();
        /// <summary>
        /// Tag text of the tab that is reselected and focused after both Undo and Redo. With null
        /// or an unknown id, no tab is selected by this item.
        /// </summary>
        public string SelectedLibID = null;


        /// <summary>
        /// Copies undoSimpCats, so the caller's list can change afterwards without effect; a null
        /// argument throws ArgumentNullException. selectedLibID is stored unchanged.
        /// </summary>
        public ChangeOrderLibCommandItem(FileCommandStack commandStack, List<P.BookData.sdf3423dsfsd> undoSimpCats, string selectedLibID) : base(commandStack)
        {
            this.UndoSimpCats = new List<P.BookData.sdf3423dsfsd>(undoSimpCats);
            this.SelectedLibID = selectedLibID;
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
        /// Nothing changes, data included, when the tab control is missing or has no items. The
        /// data swap happens only after that check and the allLibs and allControls guards all pass.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                P.Interface.LeftTopTab.LeftTopTabControl mylefttopControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as P.Interface.LeftTopTab.LeftTopTabControl;
                if (mylefttopControl != null && mylefttopControl.Items.Count > 0)
                {
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                    {
                        P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;
                        P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                        if (alllibs == null || c == null)
                            return;
                        // Save the current order into RedoSimpCats, skipping repeats, then empty
                        // sdf3ersdsd in place and refill it from UndoSimpCats. Example: stored
                        // [L1, L2] with the data at [L2, L1] leaves RedoSimpCats [L2, L1] and the
                        // data [L1, L2].
                        RedoSimpCats.Clear();
                        for (int g = 0; g < alllibs.sdf3ersdsd.Count; g++)
                        {
                            if (!RedoSimpCats.Contains(alllibs.sdf3ersdsd[g]))
                            {
                                RedoSimpCats.Add(alllibs.sdf3ersdsd[g]);
                            }
                        }
                        alllibs.sdf3ersdsd.Clear();
                        for (int h = 0; h < UndoSimpCats.Count; h++)
                        {
                            if (!alllibs.sdf3ersdsd.Contains(UndoSimpCats[h]))
                            {
                                alllibs.sdf3ersdsd.Add(UndoSimpCats[h]);
                            }
                        }

                        // Tabs are rebuilt from UndoSimpCats with WorkingOnData raised for the
                        // whole rebuild. The third argument to AddLibUIOnly is true for entries
                        // whose ID equals alllibs.sdfsdf32343232sdf32.
                        mylefttopControl.WorkingOnData = true;
                        mylefttopControl.Items.Clear();
                        for (int i = 0; i < UndoSimpCats.Count; i++)
                        {
                            string DispName = UndoSimpCats[i].Name;
                            string NodeID = UndoSimpCats[i].ID;
                            if (NodeID == alllibs.sdfsdf32343232sdf32)
                            {
                                mylefttopControl.AddLibUIOnly(DispName, NodeID, true);
                            }
                            else
                                mylefttopControl.AddLibUIOnly(DispName, NodeID, false);
                        }
                        mylefttopControl.WorkingOnData = false;

                        // Select and focus the first tab whose Tag text equals SelectedLibID, then
                        // stop; tabs with a null Tag are skipped. With no match, SelectedIndex is
                        // not assigned here.
                        for (int j = 0; j < mylefttopControl.Items.Count; j++)
                        {
                            if ((mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Tag != null &&
                                (mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == this.SelectedLibID)
                            {
                                mylefttopControl.SelectedIndex = j;
                                (mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Focus();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of Undo: the order found now goes into UndoSimpCats, and RedoSimpCats is written
        /// back and shown. RedoSimpCats stays empty until Undo has run once, and an empty snapshot
        /// leaves both the list and the tabs empty.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                P.Interface.LeftTopTab.LeftTopTabControl mylefttopControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as P.Interface.LeftTopTab.LeftTopTabControl;
                if (mylefttopControl != null && mylefttopControl.Items.Count > 0)
                {
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                    {
                        P.BookData.adsdsae21q323 alllibs = (Application.Current.MainWindow as mainWindow).allLibs;
                        P.fdserwezdsfe c = (Application.Current.MainWindow as mainWindow).allControls;
                        if (alllibs == null || c == null)
                            return;
                        // UndoSimpCats is replaced here, so the next Undo restores the order that
                        // this Redo overwrote rather than the constructor's copy.
                        UndoSimpCats.Clear();
                        for (int g = 0; g < alllibs.sdf3ersdsd.Count; g++)
                        {
                            if (!UndoSimpCats.Contains(alllibs.sdf3ersdsd[g]))
                            {
                                UndoSimpCats.Add(alllibs.sdf3ersdsd[g]);
                            }
                        }
                        alllibs.sdf3ersdsd.Clear();
                        for (int h = 0; h < RedoSimpCats.Count; h++)
                        {
                            if (!alllibs.sdf3ersdsd.Contains(RedoSimpCats[h]))
                            {
                                alllibs.sdf3ersdsd.Add(RedoSimpCats[h]);
                            }
                        }

                        mylefttopControl.WorkingOnData = true;
                        mylefttopControl.Items.Clear();
                        for (int i = 0; i < RedoSimpCats.Count; i++)
                        {
                            string DispName = RedoSimpCats[i].Name;
                            string NodeID = RedoSimpCats[i].ID;
                            if (NodeID == alllibs.sdfsdf32343232sdf32)
                            {
                                mylefttopControl.AddLibUIOnly(DispName, NodeID, true);
                            }
                            else
                                mylefttopControl.AddLibUIOnly(DispName, NodeID, false);
                        }
                        mylefttopControl.WorkingOnData = false;

                        for (int j = 0; j < mylefttopControl.Items.Count; j++)
                        {
                            if ((mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Tag != null &&
                                (mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == this.SelectedLibID)
                            {
                                mylefttopControl.SelectedIndex = j;
                                (mylefttopControl.Items[j] as P.Interface.LeftTopTab.LeftTopTabItem).Focus();
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
}
