/*
 * Handles mouse interaction for one tab in the custom tab strip. A double-click opens an inline
 * edit adorner over the tab's text, and a highlight adorner can be drawn over the strip. A
 * mouse-up either dissolves a multi-selection or writes the tab's Tag into an entry of
 * allLibs.dsfoo32ro32o90s3. A right-click builds a fresh context menu. State is shared through
 * MultiSelectedCustomItem, a collection of the Tag strings of selected tabs, and through static
 * cut and copy fields on CustomTabControl, RightTabControl and LeftTabControl. A double-click on a
 * multi-selected tab only sets IsDoubleClicked, and the MouseUp that follows is what clears the
 * selection. Every menu entry is routed to ContextMenuItem_Click, which tells the entries apart by
 * their Tag string.
 */
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using SyleVia.Tab;
using SyleVia.Tab.Left;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SyleVia.BookData;
using System.ComponentModel;
using Microsoft.Win32;
using SyleVia.Tab.Right;
using SyleVia.Interface.Tab;
using System.Collections.Specialized;
using Clipboard = System.Windows.Clipboard;
using Control = System.Windows.Controls.Control;
using DataObject = System.Windows.DataObject;
using DragDeltaEventArgs = System.Windows.Controls.Primitives.DragDeltaEventArgs;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabItem : System.Windows.Controls.TabItem, IDisposable
    {
        /// <summary>
        /// Double-clicking a tab starts inline renaming, unless a modifier key is held or the tab
        /// belongs to the current multi-selection.
        /// </summary>
        void CustomTabItem_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The event is marked handled before any early return, so even an ignored double-click
            // goes no further along its route.
            e.Handled = true;
            // With Shift or Ctrl held on either side of the keyboard, the double-click does
            // nothing at all.
            if (Keyboard.IsKeyDown(Key.LeftShift)
                || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) ||
                Keyboard.IsKeyDown(Key.RightCtrl))
                return;
            if (MultiSelectedCustomItem != null && MultiSelectedCustomItem.Count > 0)
            {
                // Inside a multi-selection no edit box opens; IsDoubleClicked makes the next
                // CustomTabItem_MouseUp clear the selection instead.
                if (MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                {
                    IsDoubleClicked = true;
                    return;
                }
            }
            // The flag is set before the text block is looked up, so it stays true even when no
            // edit box can be created below.
            IsEditingText = true;

            // The text block is found by element name equal to the tab's Tag string, so Tag must
            // match a name inside the tab's visual tree; a non-null Tag is assumed.
            var txltxtTextBlock = UIChildFinder.FindChild(this, Tag.ToString()) as TextBlock;
            
            // Any earlier edit adorner is removed first, so repeated double-clicks never stack two
            // edit boxes.
            RemoveAdorner();
            
            if (txltxtTextBlock != null)
            {
                // GetAdornerLayer returns null when no adorner layer lies above the text block,
                // and in that case nothing is shown.
                adornerLayer = AdornerLayer.GetAdornerLayer(txltxtTextBlock);
                if (adornerLayer != null)
                {
                    // The adorner is given the text block, this tab and the layer, so it can edit
                    // the text and remove itself from that layer later.
                    editableTextBlockAdorner = new CustomEditableTextBoxAdorner(txltxtTextBlock,this,this.adornerLayer);
                    if (editableTextBlockAdorner != null)
                    {
                        // After the adorner is added it is also stored on the main window; the
                        // cast assumes the application's main window is a mainWindow.
                        adornerLayer.Add(editableTextBlockAdorner);
                        (Application.Current.MainWindow as mainWindow).topEditableTextBoxAdorner = editableTextBlockAdorner;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a highlight over this tab. IsHighLighted is raised first and lowered after the
        /// work, so a call made before the tab is loaded leaves the flag true and adds nothing.
        /// </summary>
        public void CreateHighLightAdorner()
        {
            IsHighLighted = true;
            if (IsLoaded && IsHighLighted)
            {
                // Any previous highlight is removed first, so repeated calls leave at most one
                // highlight adorner in the tracked field.
                RemoveCustomTabHighLightAdorner();
                // The layer is taken from the whole tab control allControls.saddasdweqwewqeqwe
                // rather than from this tab, while the adorner itself wraps this tab with the
                // value 0.35.
                _adornerLayer = AdornerLayer.GetAdornerLayer(allControls.saddasdweqwewqeqwe);
                if (_adornerLayer != null)
                {
                    _CustomTabHighLightAdorner = new CustomTabItemHighLightAdorner(this, 0.35, _adornerLayer);
                    if (_CustomTabHighLightAdorner != null)
                        _adornerLayer.Add(_CustomTabHighLightAdorner);
                }

                // The flag is lowered only on the loaded path, after the adorner has been added or
                // skipped.
                IsHighLighted = false;
            }
        }
        /// <summary>
        /// Removes highlight adorners in two passes. The first pass removes every
        /// CustomTabItemHighLightAdorner attached to this tab in the stored layer. The second
        /// removes the tracked instance. Both fields are then cleared, so the next
        /// CreateHighLightAdorner looks up a fresh layer.
        /// </summary>
        private void RemoveCustomTabHighLightAdorner()
        {
            if (_adornerLayer != null)
            {
                // GetAdorners returns null when this tab has no adorners in the layer, which is
                // why the result is checked.
                Adorner[] adorners = _adornerLayer.GetAdorners(this);

                if (adorners != null)
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner != null && adorner is CustomTabItemHighLightAdorner)
                        {
                            _adornerLayer.Remove(adorner);
                        }
                    }
                }
            }
            // This pass covers the tracked adorner when it is held in the field, whether or not
            // the type scan above found it.
            if (_CustomTabHighLightAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_CustomTabHighLightAdorner);
                _CustomTabHighLightAdorner = null;
                _adornerLayer = null;
            }
            // The fields are cleared unconditionally, covering the case where only one of the two
            // was set.
            _CustomTabHighLightAdorner = null;
            _adornerLayer = null;
        }

        /// <summary>
        /// Mouse-up ends a drag and then takes one of two paths. After a double-click on a selected
        /// tab it dissolves the whole multi-selection and returns. Otherwise it hands this tab's
        /// Tag to the active entry of allLibs.dsfoo32ro32o90s3.
        /// </summary>
        void CustomTabItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            IsDragging = false;
            // This path runs only when IsDoubleClicked was set by
            // CustomTabItem_PreviewMouseDoubleClick and this tab is still in the selection.
            if ((IsDoubleClicked) && MultiSelectedCustomItem != null && MultiSelectedCustomItem.Count > 0)
            {
                if (MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                {
                    IsDoubleClicked = false;

                    // A single brush built from "#7E7F7F" is frozen, so every deselected tab can
                    // share it without a per-tab copy.
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush scbGrey = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                    if (scbGrey.CanFreeze) scbGrey.Freeze();

                    // Each selected tab gets its "Bd" border background reset and its
                    // "TopBdCustomTabItem" border dimmed to 0.1 opacity, and its Tag is removed
                    // from the set. The loop ends at the first unselected tab met after the set
                    // has become empty.
                    for (int a = 0; a < allControls.saddasdweqwewqeqwe.Items.Count; a++)
                    {
                        if (MultiSelectedCustomItem.Contains(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[a])
                            .Tag.ToString()))
                        {
                            var border = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[a] as CustomTabItem, "Bd") as Border;
                            var topBorder = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[a] as CustomTabItem, "TopBdCustomTabItem") as Border;
                            if (border != null)
                            {
                                border.Background = scbGrey;
                            }
                            if (topBorder != null)
                                topBorder.Opacity = 0.1;
                            MultiSelectedCustomItem
                                .Remove(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[a])
                                    .Tag.ToString());
                        }
                        else if (MultiSelectedCustomItem.Count == 0)
                            break;
                    }

                    // The virtualizing panel is re-laid out so the restored tab visuals show at
                    // once.
                    CustomVirtualizingTabPanel panel = CustomTabControl.FindVirtualizingTabPanel(allControls.saddasdweqwewqeqwe);
                    if (panel != null)
                        panel.UpdateLayout();

                    // Clear also drops any Tag in the set that matched no tab in Items.
                    MultiSelectedCustomItem.Clear();
                    // Returning here skips the Tag hand-off and leaves IsWorkingOnData untouched.
                    return;
                }
            }

            if (allLibs != null)
            {

                // kjfgh34fgdhhgf is called before the scan. The first entry of sdf34e23fds whose
                // adfs234dfsdfd equals y4543dsfs3432dfd then receives this tab's Tag in
                // adf4ygfgh54fg and has fhfg546hggfh5654gfg called. A disabled tab skips every
                // entry.
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int x = 0; x < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; x++)
                    {
                        if (IsEnabled && allLibs.dsfoo32ro32o90s3.sdf34e23fds[x].adfs234dfsdfd ==
                            allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[x].adf4ygfgh54fg = this.Tag.ToString();
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[x].fhfg546hggfh5654gfg();
                            // Only the first matching entry is updated.
                            break;
                        }
                    }
                }
            }


            // The tab control's IsWorkingOnData is lowered at the end of every path that does not
            // return early.
            allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
        }

        /// <summary>
        /// A right-click selects this tab, may dissolve a multi-selection this tab is not part of,
        /// and then builds a new context menu. Each entry's visibility depends on the undo stack,
        /// the clipboard, the static cut and copy state, the tab count and the selection.
        /// </summary>
        private void CustomTabItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsSelected = true;
            bool isDeselectedMultiSelection = false;
            e.Handled = true;
            // Mouse capture and keyboard focus are released first, so the menu opened at the end
            // can take both.
            Mouse.Capture(null);
            Keyboard.Focus(null);
            Keyboard.ClearFocus();
            // Right-clicking a tab outside an existing multi-selection dissolves it with the same
            // visual reset as CustomTabItem_MouseUp, and isDeselectedMultiSelection records that.
            // MultiSelectedCustomItem is read here without a null check.
            if (MultiSelectedCustomItem.Count > 0 && !MultiSelectedCustomItem.Contains(Tag.ToString()))
            {
                isDeselectedMultiSelection = true;
                BrushConverter bc = new BrushConverter();

                SolidColorBrush scbGrey = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (scbGrey.CanFreeze) scbGrey.Freeze();

                for (int a = 0; a < allControls.saddasdweqwewqeqwe.Items.Count; a++)
                {
                    if (MultiSelectedCustomItem.Contains(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[a])
                        .Tag.ToString()))
                    {
                        var border = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[a] as CustomTabItem, "Bd") as Border;
                        var topBorder = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[a] as CustomTabItem, "TopBdCustomTabItem") as Border;
                        if (border != null)
                        {
                            border.Background = scbGrey;
                        }
                        if (topBorder != null)
                            topBorder.Opacity = 0.1;
                        MultiSelectedCustomItem
                            .Remove(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[a])
                                .Tag.ToString());
                    }
                    else if (MultiSelectedCustomItem.Count == 0)
                        break;
                }

                CustomVirtualizingTabPanel panel = CustomTabControl.FindVirtualizingTabPanel(allControls.saddasdweqwewqeqwe);
                if (panel != null)
                    panel.UpdateLayout();

                MultiSelectedCustomItem.Clear();
            }


            // The menu is rebuilt on every right-click, opens above the tab and is capped at 300
            // units high.
            ContextMenu ct = new ContextMenu();
            ct.PlacementTarget = this;
            ct.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            ct.MaxHeight = 300;
            
            // TryFindResource returns null if "TabMenuItemStyle" is missing, and the menu then
            // keeps its default style.
            ct.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
            ct.IsVisibleChanged += Tabcm_IsVisibleChanged;
            // separated records whether the current group added any item, so a separator appears
            // only after a non-empty group.
            bool separated = false;
            if (Application.Current.MainWindow is mainWindow mainWindow)
            {
                if (mainWindow.MyFileCommandStack != null)
                {

                    if (allControls != null && allControls.saddasdweqwewqeqwe != null)
                    {
                        // Undo is offered here when the last undoable command was on a
                        // CustomTabControl whose ID equals allControls.sada5643543. Since
                        // TabControlUndoHint holds one value, this check and the per-tab one below
                        // never both pass, so at most one undo item is added.
                        if (mainWindow.MyFileCommandStack.CanUndo == true && mainWindow.MyFileCommandStack.TabControlUndoHint ==
                            TabControlType.CustomTabControl && mainWindow.MyFileCommandStack.UndoTabControlID ==
                            allControls.sada5643543)
                        {
                            separated = true;
                            MenuItem mis = new MenuItem();
                            // The stack's UndoHint text is used as the label when it is non-empty,
                            // with Strings.Undo as the fallback.
                            if (!string.IsNullOrEmpty(mainWindow.MyFileCommandStack.UndoHint))
                            {
                                mis.Header = mainWindow.MyFileCommandStack.UndoHint;
                            }
                            else
                                mis.Header = Strings.Undo;
                            mis.Click += ContextMenuItem_Click;
                            mis.Tag = "undo";
                            ct.Items.Add(mis);
                        }

                        // Same rule as undo, for redo: at most one redo item comes from this check
                        // and the per-tab one below.
                        if (mainWindow.MyFileCommandStack.CanRedo == true && mainWindow.MyFileCommandStack.TabControlRedoHint ==
                            TabControlType.CustomTabControl && mainWindow.MyFileCommandStack.RedoTabControlID ==
                            allControls.sada5643543)
                        {
                            separated = true;
                            MenuItem mis = new MenuItem();
                            if (!string.IsNullOrEmpty(mainWindow.MyFileCommandStack.RedoHint))
                            {
                                mis.Header = mainWindow.MyFileCommandStack.RedoHint;
                            }
                            else
                                mis.Header = Strings.Redo;
                            mis.Click += ContextMenuItem_Click;
                            mis.Tag = "redo";
                            ct.Items.Add(mis);
                        }
                    }

                    // This check covers undo entries recorded against a single tab, matched by
                    // this tab's Tag string.
                    if (mainWindow.MyFileCommandStack.CanUndo == true && mainWindow.MyFileCommandStack.TabControlUndoHint ==
                        TabControlType.CustomTabItem &&
                        Tag != null && mainWindow.MyFileCommandStack.UndoTabControlID == Tag.ToString())
                    {
                        separated = true;
                        MenuItem mis = new MenuItem();
                        if (!string.IsNullOrEmpty(mainWindow.MyFileCommandStack.UndoHint))
                        {
                            mis.Header = mainWindow.MyFileCommandStack.UndoHint;
                        }
                        else
                            mis.Header = Strings.Undo;
                        mis.Click += ContextMenuItem_Click;
                        mis.Tag = "undo";
                        ct.Items.Add(mis);
                    }

                    // This check covers redo entries recorded against this tab, matched by its Tag
                    // string.
                    if (mainWindow.MyFileCommandStack.CanRedo == true && mainWindow.MyFileCommandStack.TabControlRedoHint ==
                        TabControlType.CustomTabItem &&
                        Tag != null && mainWindow.MyFileCommandStack.RedoTabControlID == Tag.ToString())
                    {
                        separated = true;
                        MenuItem mis = new MenuItem();
                        if (!string.IsNullOrEmpty(mainWindow.MyFileCommandStack.RedoHint))
                        {
                            mis.Header = mainWindow.MyFileCommandStack.RedoHint;
                        }
                        else
                            mis.Header = Strings.Redo;
                        mis.Click += ContextMenuItem_Click;
                        mis.Tag = "redo";
                        ct.Items.Add(mis);
                    }
                }
            }

            if (separated)
            {
                separated = false;
                Separator sep = new Separator();
                sep.Opacity = 0.8;
                ct.Items.Add(sep);
            }


            MenuItem mi12 = new MenuItem();
            mi12.Header = Strings.Cut;
            mi12.Click += ContextMenuItem_Click;
            mi12.Tag = "Cut";
            ct.Items.Add(mi12);

            MenuItem mi1 = new MenuItem();
            mi1.Header = Strings.Copy;
            mi1.Click += ContextMenuItem_Click;
            mi1.Tag = "Copy";
            ct.Items.Add(mi1);
            bool pasted = false;

            // Only clipboard file paths with a ".pdf" extension, in any letter case, are kept, and
            // duplicates are dropped. For example "a.PDF", "a.PDF" and "b.txt" give one entry,
            // which adds the "Paste2" item.
            if (Clipboard.ContainsFileDropList())
            {
                StringCollection fileDropList = Clipboard.GetFileDropList();
                if (fileDropList.Count > 0)
                {
                    List<string> PDFListItems = new List<string>();
                    for (int i = 0; i < fileDropList.Count; i++)
                    {
                        if (fileDropList[i].ToLower().Contains(".pdf") && PDFListItems.Contains(fileDropList[i]) == false && Path.GetExtension(fileDropList[i]).ToLower() == ".pdf")
                        {
                            PDFListItems.Add(fileDropList[i]);
                        }
                    }

                    if (PDFListItems.Count > 0)
                    {
                        MenuItem mi = new MenuItem();
                        mi.Header = Strings.Paste;
                        mi.Click += ContextMenuItem_Click;
                        mi.Tag = "Paste2";
                        ct.Items.Add(mi);
                        // External PDFs take over pasting, so the custom control's own cut and
                        // copy state is cleared.
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.CutLibID = null;
                        CustomTabControl.CutTopCatID = null;
                        CustomTabControl.IsThereACopy = false;
                    }
                    // Any non-empty file-drop list clears the cut and copy lists of all three tab
                    // controls, even with no PDF in it, so the internal "Paste" item cannot be
                    // enabled below.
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
            }

            // Pasting a cut is offered only into a different top category. A cut taken from top
            // category A shows Paste while y4543dsfs3432dfd is B, and shows nothing while it is
            // still A.
            if (CustomTabControl.IsThereACut)
            {
                if (allLibs != null)
                {
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        for (int x = 0; x < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; x++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[x].adfs234dfsdfd ==
                                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                            {
                                if (CustomTabControl.ToBeCutList.Count > 0)
                                    if (CustomTabControl.CutTopCatID != null)
                                        if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd !=
                                           CustomTabControl.CutTopCatID)
                                        {
                                            pasted = true;
                                        }
                                // The scan stops at the first matching entry whether or not
                                // pasting was enabled.
                                break;
                            }
                        }
                    }
                }
            }

            // The remaining paste sources are tried in order and the first one that qualifies
            // wins: a custom-control copy, then a right-control copy, then a right-control cut.
            if (pasted == false)
            {
                if (CustomTabControl.IsThereACopy &&
                    CustomTabControl.ToBeCopiedList.Count > 0)
                {
                    pasted = true;
                }
            }
            if (pasted == false)
            {
                if (RightTabControl.IsThereACopy &&
                    RightTabControl.ToBeCopiedList.Count > 0)
                {
                    pasted = true;
                }
            }
            if (pasted == false)
            {
                // A cut from the right control may be pasted onto any tab except the one whose Tag
                // equals CutSubCatID.
                if (RightTabControl.IsThereACut &&
                    RightTabControl.ToBeCutList.Count > 0 && Tag.ToString() != RightTabControl.CutSubCatID)
                {
                    pasted = true;
                }
            }

            if (pasted)
            {
                MenuItem mi = new MenuItem();
                mi.Header = Strings.Paste;
                mi.Click += ContextMenuItem_Click;
                mi.Tag = "Paste";
                ct.Items.Add(mi);
            }

            // Import is always offered, followed by a separator.
            MenuItem mi2 = new MenuItem();
            mi2.Header = Strings.Import;
            mi2.Click += ContextMenuItem_Click;
            mi2.Tag = "import";
            ct.Items.Add(mi2);

            Separator sep13 = new Separator();
            sep13.Opacity = 0.8;
            ct.Items.Add(sep13);

            separated = false;
            // Sort, move-to-first and move-to-last need at least two tabs.
            if (allControls.saddasdweqwewqeqwe.Items.Count >= 2)
            {
                
                separated = true;
                MenuItem mi3 = new MenuItem();
                mi3.Header = Strings.Sort;
                mi3.Click += ContextMenuItem_Click;
                mi3.Tag = "sort";
                ct.Items.Add(mi3);

                if (allControls.saddasdweqwewqeqwe != null)
                {
                    // With no selection, Move to First appears unless this tab is already at index
                    // 0. A selection covering every tab hides it. Otherwise the first Count
                    // positions are checked, and any unselected tab there means the selection is
                    // not yet at the front. For example, with five tabs and the selection at
                    // indexes 0 and 1 it is hidden, while a selection at 0 and 3 shows it.
                    int index = allControls.saddasdweqwewqeqwe.Items.IndexOf(this);
                    bool hasTabItemWillMove = false;
                    if (MultiSelectedCustomItem.Count > 0)
                    {
                        if (MultiSelectedCustomItem.Count ==
                            allControls.saddasdweqwewqeqwe.Items.Count)
                        {
                            hasTabItemWillMove = false;
                        }
                        else if (allControls.saddasdweqwewqeqwe.Items.Count >=
                                 MultiSelectedCustomItem.Count)
                        {
                            hasTabItemWillMove = false;

                            // i runs over positions 0 to Count minus one of Items, not over the
                            // selection itself.
                            for (int i = 0; i < MultiSelectedCustomItem.Count; i++)
                            {
                                if (!MultiSelectedCustomItem.Contains(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[i])
                                    .Tag.ToString()))
                                {
                                    hasTabItemWillMove = true;
                                    break;
                                }
                            }
                        }
                    }
                    // When a selection exists, this tab's own index plays no part in the decision.
                    if ((hasTabItemWillMove == true) || (MultiSelectedCustomItem.Count == 0 && index != 0))
                    {
                        MenuItem mi5 = new MenuItem();
                        mi5.Header = Strings.Move_to_First;
                        mi5.Click += ContextMenuItem_Click;
                        mi5.Tag = "first";
                        ct.Items.Add(mi5);
                    }
                }

                if (allControls.saddasdweqwewqeqwe != null)
                {
                    // Move to Last mirrors Move to First but checks the last Count positions. With
                    // five tabs and two selected, positions 3 and 4 are tested.
                    int index = allControls.saddasdweqwewqeqwe.Items.IndexOf(this);
                    bool hasTabItemWillMove = false;
                    if (MultiSelectedCustomItem.Count > 0)
                    {
                        if (MultiSelectedCustomItem.Count ==
                            allControls.saddasdweqwewqeqwe.Items.Count)
                        {
                            hasTabItemWillMove = false;
                        }
                        else if (allControls.saddasdweqwewqeqwe.Items.Count >=
                                 MultiSelectedCustomItem.Count)
                        {
                            hasTabItemWillMove = false;

                            for (int i = allControls.saddasdweqwewqeqwe.Items.Count - MultiSelectedCustomItem.Count; i < allControls.saddasdweqwewqeqwe.Items.Count;
                                i++)
                            {
                                if (!MultiSelectedCustomItem.Contains(((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[i])
                                    .Tag.ToString()))
                                {
                                    hasTabItemWillMove = true;
                                    break;
                                }
                            }
                        }
                    }
                    if ((hasTabItemWillMove == true) || (MultiSelectedCustomItem.Count == 0 &&
                        index != allControls.saddasdweqwewqeqwe.Items.Count - 1))
                    {
                        MenuItem mi6 = new MenuItem();
                        mi6.Header = Strings.Move_to_Last;
                        mi6.Click += ContextMenuItem_Click;
                        mi6.Tag = "last";
                        ct.Items.Add(mi6);
                    }
                }
            }

            if (separated)
            {
                Separator sep2 = new Separator();
                sep2.Opacity = 0.8;
                ct.Items.Add(sep2);
            }
            separated = false;

            // Select All is hidden once every tab is already selected.
            if(allControls.saddasdweqwewqeqwe.Items.Count >= 2 && MultiSelectedCustomItem.Count < allControls.saddasdweqwewqeqwe.Items.Count)
            {
                separated = true;
                MenuItem mi4 = new MenuItem();
                mi4.Header = Strings.SelectAll;
                mi4.Click += ContextMenuItem_Click;
                mi4.Tag = "SelectAll";
                ct.Items.Add(mi4);

                
            }
            if (allControls.saddasdweqwewqeqwe.Items.Count >= 2)
            {
                separated = true;
                MenuItem mi7 = new MenuItem();
                mi7.Header = Strings.DeleteAll;
                mi7.Click += ContextMenuItem_Click;
                mi7.Tag = "DeleteAll";
                ct.Items.Add(mi7);
            }
            // Undo Selection and Delete Selection appear only when the right-clicked tab is part
            // of the selection. After the dissolve above the set is empty, so they are skipped.
            if (MultiSelectedCustomItem.Count > 0)
            {
                if (MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                {
                    
                    separated = true;
                    MenuItem mi13 = new MenuItem();
                    mi13.Header = Strings.UndoSelection;
                    mi13.Click += ContextMenuItem_Click;
                    mi13.Tag = "UndoSelection";
                    ct.Items.Add(mi13);

                    MenuItem mi9 = new MenuItem();
                    mi9.Header = Strings.DeleteSelection;
                    mi9.Click += ContextMenuItem_Click;
                    mi9.Tag = "DeleteSelection";
                    ct.Items.Add(mi9);
                }
            }

            if (separated)
            {
                Separator sep3 = new Separator();
                sep3.Opacity = 0.8;
                ct.Items.Add(sep3);
            }
            // Create New Item is always the last entry.
            MenuItem mi10 = new MenuItem();
            mi10.Header = Strings.CreateNewItem;
            mi10.Click += ContextMenuItem_Click;
            mi10.Tag = "CreateNewItem";
            ct.Items.Add(mi10);

            // After a dissolve, the menu is attached to the tab in Items whose Tag matches this
            // one, which is then selected, given focus and mouse capture, and given the move
            // handler.
            if (isDeselectedMultiSelection)
            {
                for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
                {
                    if (((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[i]).Tag.ToString() ==
                        Tag.ToString())
                    {
                        ((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[i]).ContextMenu = ct;
                        ((CustomTabItem)allControls.saddasdweqwewqeqwe.Items[i]).IsSelected = true;
                        ((CustomTabItem) allControls.saddasdweqwewqeqwe.Items[i]).ContextMenu.PreviewMouseMove 
                            += ContextMenu_PreviewMouseMove;
                        (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).ContextMenu.Focus();
                        (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).ContextMenu.CaptureMouse();
                        break;
                    }
                }
            }
            else
            {
                ContextMenu = ct;
            }
            // The menu gets handlers that swallow wheel, enter, leave and preview-move events. It
            // then takes focus and mouse capture, opens, and becomes the focused element within
            // its own focus scope.
            if (ContextMenu != null)
            {
                ContextMenu.PreviewMouseMove += ContextMenu_PreviewMouseMove;
                ContextMenu.MouseEnter += ContextMenu_MouseEnter;
                ContextMenu.MouseLeave += ContextMenu_MouseLeave;
                ContextMenu.PreviewMouseWheel += ContextMenu_PreviewMouseWheel;
                ContextMenu.Focus();
                ContextMenu.CaptureMouse();
                // Setting IsOpen makes the menu visible, which raises the Tabcm_IsVisibleChanged
                // handler attached earlier.
                ContextMenu.IsOpen = true;
                Keyboard.Focus(ContextMenu);
                Mouse.Capture(ContextMenu);
                FocusManager.SetFocusedElement(ContextMenu, ContextMenu);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Marking the wheel event handled stops it from travelling on from the open menu.
        /// </summary>
        private void ContextMenu_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Leaving the menu is marked handled, so its routing stops at the menu.
        /// </summary>
        void ContextMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Entering the menu is marked handled, so its routing stops at the menu.
        /// </summary>
        void ContextMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The tunnelling move event is marked handled at the menu, so its routing goes no further.
        /// </summary>
        void ContextMenu_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }
    }
}
