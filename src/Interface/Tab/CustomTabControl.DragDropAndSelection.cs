/*
 * Reorders this control's tabs when one or several selected tabs are dropped on another tab or
 * moved to either end, and writes the chosen tab back into the data when the selection changes.
 * Both reorder paths find the sdf34e23fds entry whose adfs234dfsdfd equals y4543dsfs3432dfd. They
 * pull the IDs in CustomTabItem.MultiSelectedCustomItem out of its dfg434dgdf list, reinsert them
 * as one block and rebuild Items from that list. They then enqueue a ChangeOrderSubCatCommandItem
 * with the old and new orders on the main window's MyFileCommandStack. IsWorkingOnData stays true
 * meanwhile, so CustomTabControl_SelectionChanged returns early while Items is cleared and
 * refilled. Drag previews share one adorner-layer field, which is set on creation and cleared on
 * removal.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Input;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        #region Drag Drop Tab Item

        /// <summary>
        /// Handles a drop of the multi-selection onto CustomTabItem.DropedTabItem. It does nothing
        /// when the drop target is itself selected, because the target would be removed with the
        /// block and there would be no anchor left to insert beside.
        /// </summary>
        private void DragNDropMultiCustomTabItem()
        {
            if (!CustomTabItem.MultiSelectedCustomItem.Contains(CustomTabItem.DropedTabItem.Tag.ToString()))
            {
                // Gathers the removed entries in the order of MultiSelectedCustomItem, not in tab
                // order. For example, with tabs A B C D, selection [D, B] and a drop on A's left
                // section, removal leaves A C and insertion at A's index gives D B A C.
                List<sdf3423dsfsd> MultiSearchResultItemList = new List<sdf3423dsfsd>();
                // Set before Items is touched so the selection handler does not write half-rebuilt
                // state into the data.
                IsWorkingOnData = true;
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // The previous dsfsdfs33qdcgdfds and its adf4ygfgh54fg are kept for the undo
                // record; both stay null when either link is missing.
                fds43r45342dd MyUndoRedoCustomSubCategoryOrders = null;
                List<sdf3423dsfsd> MyUndoRedoCurrentSubCategoryOrders = new List<sdf3423dsfsd>();
                string oldNewID = null;
                if (allLibs != null)
                {
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            MyUndoRedoCustomSubCategoryOrders = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                            oldNewID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        }
                    }
                }
                // Snapshots the tab order before the move as text and Tag pairs; this is the order
                // an undo needs. Every entry in Items is cast to CustomTabItem.
                for (int t = 0; t < Items.Count; t++)
                {
                    sdf3423dsfsd newItemName = new sdf3423dsfsd((Items[t] as CustomTabItem).TabItemTextBlock.Text, (Items[t] as CustomTabItem).Tag.ToString());
                    MyUndoRedoCurrentSubCategoryOrders.Add(newItemName);
                }
                for (int m = 0; m < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; m++)
                {
                    // Only the first entry whose adfs234dfsdfd equals the current y4543dsfs3432dfd
                    // is reordered; the break at the end of this block stops the outer loop.
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)//Match search query
                    {
                        // fghfgh443rfgrnuy56tgh is called on the entry before its list is changed,
                        // and fhfg546hggfh5654gfg is called on it afterwards; the two calls
                        // bracket the change.
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].fghfgh443rfgrnuy56tgh();

                        // For each selected ID, only the first entry with that ID is removed. The
                        // break right after RemoveAt keeps the shifted indexes from being read
                        // again, and IDs not found in the list are skipped.
                        for (int k = 0; k < CustomTabItem.MultiSelectedCustomItem.Count; k++)
                        {
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.Count; i++)
                            {
                                if (CustomTabItem.MultiSelectedCustomItem[k] == allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[i].ID)
                                {
                                    MultiSearchResultItemList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[i]);
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.RemoveAt(i);
                                    break;
                                }
                            }

                        }
                        // When no selected ID matched, nothing is reinserted, Items is not rebuilt
                        // and no undo entry is queued.
                        if (MultiSearchResultItemList.Count > 0)
                        {
                            // Looks up the drop target's position after the removals. LeftSection
                            // inserts the block before the target and RightSection inserts it
                            // after, so dropping [D, B] on A's right section with A C remaining
                            // gives A D B C.
                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.Count; j++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[j].ID == CustomTabItem.DropedTabItem.Tag.ToString())
                                {
                                    if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.InsertRange(j, MultiSearchResultItemList);
                                        break;

                                    }
                                    else if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.RightSection)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.InsertRange(j + 1, MultiSearchResultItemList);
                                        break;

                                    }
                                    else
                                    {
                                        break;
                                    }


                                }
                            }
                            // Marks the dragged tab as the entry's current one, so the rebuild
                            // below passes true for that ID only.
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].adf4ygfgh54fg = (CustomTabItem.DraggedCustomTabItem as CustomTabItem).Tag.ToString();

                            // Items is cleared and refilled from the reordered list, which is the
                            // source of truth for tab order here.
                            this.Items.Clear();
                            for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.Count; k++)
                            {
                                string Name = allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[k].Name;
                                string ID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[k].ID;

                                if (ID == allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].adf4ygfgh54fg)
                                {
                                    AddNewUIOnlySecondaryCat(Name, ID, true);
                                }
                                else
                                {
                                    AddNewUIOnlySecondaryCat(Name, ID, false);
                                }

                            }
                            FileCommandStack.IsWorkingOnFiles = true;
                            // The command receives the earlier dsfsdfs33qdcgdfds, its
                            // adf4ygfgh54fg and the pre-move snapshot, while IsWorkingOnFiles is
                            // held true around creating and queuing it.
                            ChangeOrderSubCatCommandItem newOrder = new ChangeOrderSubCatCommandItem(((Application.Current.MainWindow) as mainWindow).MyFileCommandStack, MyUndoRedoCustomSubCategoryOrders, oldNewID, MyUndoRedoCurrentSubCategoryOrders);
                            newOrder.TabType = TabControlType.CustomTabControl;
                            newOrder.CreatedTimeTick = DateTime.Now.Ticks;
                            if (((Application.Current.MainWindow) is mainWindow) && (((Application.Current.MainWindow) as mainWindow).allControls != null))
                            {
                                // TabControlID is only set when the main window is a mainWindow
                                // with allControls present; otherwise it keeps its default.
                                newOrder.TabControlID = ((Application.Current.MainWindow) as mainWindow).allControls.sada5643543;
                            }
                            ((Application.Current.MainWindow) as mainWindow).MyFileCommandStack.Enqueue(newOrder);
                            FileCommandStack.IsWorkingOnFiles = false;
                        }
                        IsWorkingOnData = false;
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].fhfg546hggfh5654gfg();
                        break;

                    }
                }
                IsWorkingOnData = false;
                // The selection is copied before being cleared, so HighLightTabItems still
                // receives the moved IDs.
                HighLightTabItems(new List<String>(CustomTabItem.MultiSelectedCustomItem));
                CustomTabItem.MultiSelectedCustomItem.Clear();

            }
        }


        /// <summary>
        /// Moves the multi-selected tabs as one block to the front when IsMoveToFirst is true and
        /// to the end otherwise, keeping selection order. With tabs A B C D and selection [C, A],
        /// removal leaves B D; moving to the front gives C A B D, and moving to the end gives B D C
        /// A.
        /// </summary>
        public void MoveMultiCustomTabItem(bool IsMoveToFirst)
        {
            List<sdf3423dsfsd> MultiSearchResultItemList = new List<sdf3423dsfsd>();
            IsWorkingOnData = true;

            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            fds43r45342dd MyUndoRedoCustomSubCategoryOrders = null;
            List<sdf3423dsfsd> MyUndoRedoCurrentSubCategoryOrders = new List<sdf3423dsfsd>();
            string oldNewID = null;
            if (allLibs != null)
            {
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        MyUndoRedoCustomSubCategoryOrders = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                        oldNewID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                    }
                }
            }
            for (int t = 0; t < Items.Count; t++)
            {
                sdf3423dsfsd newItemName = new sdf3423dsfsd((Items[t] as CustomTabItem).TabItemTextBlock.Text, (Items[t] as CustomTabItem).Tag.ToString());
                MyUndoRedoCurrentSubCategoryOrders.Add(newItemName);
            }
            for (int m = 0; m < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; m++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)//Match search query
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].fghfgh443rfgrnuy56tgh();

                    for (int k = 0; k < CustomTabItem.MultiSelectedCustomItem.Count; k++)
                    {
                        for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.Count; i++)
                        {
                            if (CustomTabItem.MultiSelectedCustomItem[k] == allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[i].ID)
                            {
                                MultiSearchResultItemList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[i]);
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.RemoveAt(i);
                                break;
                            }
                        }

                    }
                    if (MultiSearchResultItemList.Count > 0)
                    {
                        if (IsMoveToFirst == true)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.InsertRange(0, MultiSearchResultItemList);

                        }
                        else
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.AddRange(MultiSearchResultItemList);

                        }

                    }

                    // Unlike the drop path, Items is rebuilt and an undo entry is queued even when
                    // none of the selected IDs matched.
                    this.Items.Clear();
                    for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf.Count; k++)
                    {
                        string Name = allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[k].Name;
                        string ID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].dfg434dgdf[k].ID;

                        if (ID == allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].adf4ygfgh54fg)
                        {
                            AddNewUIOnlySecondaryCat(Name, ID, true);
                        }
                        else
                        {
                            AddNewUIOnlySecondaryCat(Name, ID, false);
                        }

                    }
                    FileCommandStack.IsWorkingOnFiles = true;
                    ChangeOrderSubCatCommandItem newOrder = new ChangeOrderSubCatCommandItem(((Application.Current.MainWindow) as mainWindow).MyFileCommandStack, MyUndoRedoCustomSubCategoryOrders, oldNewID, MyUndoRedoCurrentSubCategoryOrders);
                    newOrder.TabType = TabControlType.CustomTabControl;
                    newOrder.CreatedTimeTick = DateTime.Now.Ticks;
                    if (((Application.Current.MainWindow) is mainWindow) && (((Application.Current.MainWindow) as mainWindow).allControls != null))
                    {
                        newOrder.TabControlID = ((Application.Current.MainWindow) as mainWindow).allControls.sada5643543;
                    }
                    ((Application.Current.MainWindow) as mainWindow).MyFileCommandStack.Enqueue(newOrder);
                    FileCommandStack.IsWorkingOnFiles = false;

                    IsWorkingOnData = false;
                    // Scrolls the virtualizing panel so that the moved block is in view: for a
                    // move to the front the first tab becomes the first visible one.
                    var TabPanel = Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
                    if (TabPanel != null)
                    {
                        if (IsMoveToFirst)
                        {
                            TabPanel.FirstVisibleIndex = 0;
                        }
                        else
                        {
                            // For a move to the end, FirstVisibleIndex is stepped forward until
                            // LastVisibleIndex reaches the last item; nothing changes when the
                            // last item is already visible.
                            if (TabPanel.LastVisibleIndex < this.Items.Count - 1)
                            {
                                TabPanel.FirstVisibleIndex++;
                                while (TabPanel.LastVisibleIndex < this.Items.Count - 1)
                                {
                                    TabPanel.FirstVisibleIndex++;
                                }
                            }


                        }
                    }
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[m].fhfg546hggfh5654gfg();
                    break;
                }
            }
            IsWorkingOnData = false;
            HighLightTabItems(new List<String>(CustomTabItem.MultiSelectedCustomItem));
            CustomTabItem.MultiSelectedCustomItem.Clear();
        }


        /// <summary>
        /// Ends a drag by releasing mouse capture and taking any preview adorners off the layer.
        /// </summary>
        private void EndDragDrop()
        {
            Mouse.Capture(null);
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Builds the drag preview on the tab panel only; senders with any other name are ignored.
        /// Any earlier preview is removed first, so at most one _adorner is on the layer.
        /// CustomTabItem.IsDragging is set only once an adorner has actually been added.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            RemovePreviewAdorner();

            FrameworkElement itemsHolder = sender as FrameworkElement;
            if (itemsHolder != null && (itemsHolder.Name.Equals("PART_TabPanel")))
            {
                // Kept in a field so RemovePreviewAdorner can take the adorner off the same layer
                // later.
                _adornerLayer = AdornerLayer.GetAdornerLayer(itemsHolder);

                if (_adornerLayer != null)
                {
                    // A multi-tab preview is built only when the dragged tab is part of the
                    // non-empty multi-selection; otherwise only the dragged tab is previewed at
                    // the same 0.65 value.
                    if (CustomTabItem.DraggedCustomTabItem != null && CustomTabItem.MultiSelectedCustomItem.Count > 0 && CustomTabItem.MultiSelectedCustomItem.Contains((CustomTabItem.DraggedCustomTabItem as CustomTabItem).Tag.ToString()))
                    {
                        List<UIElement> multiSelectUIElements = new List<UIElement>();
                        // Collects the selected tabs' elements in selection order. The j > 5 check
                        // runs after each pass, so at most seven selected IDs are examined:
                        // indexes 0 to 6.
                        for (int j = 0; j < CustomTabItem.MultiSelectedCustomItem.Count; j++)
                        {
                            for (int i = 0; i < Items.Count; i++)
                            {
                                if ((Items[i] as CustomTabItem).Tag.ToString() == CustomTabItem.MultiSelectedCustomItem[j])
                                {
                                    multiSelectUIElements.Add((Items[i] as CustomTabItem));
                                    break;
                                }
                            }
                            if (j > 5)
                            {
                                break;
                            }
                        }
                        // When none of the selected IDs are present in Items, the preview falls
                        // back to the single dragged tab.
                        if (multiSelectUIElements.Count > 0)
                        {
                            _adorner = new CustomTabItemPreviewAdorner(CustomTabItem.DraggedCustomTabItem, multiSelectUIElements, 0.65, _adornerLayer);

                        }
                        else
                        {
                            _adorner = new CustomTabItemPreviewAdorner(CustomTabItem.DraggedCustomTabItem, null, 0.65, _adornerLayer);

                        }
                    }
                    else if (CustomTabItem.DraggedCustomTabItem != null)
                    {
                        _adorner = new CustomTabItemPreviewAdorner(CustomTabItem.DraggedCustomTabItem, null, 0.65, _adornerLayer);
                    }
                    if (_adorner != null)
                    {


                        _adornerLayer.Add(_adorner);
                        CustomTabItem.IsDragging = true;

                    }


                }
            }

        }

        /// <summary>
        /// Clears _adorner and _RightItemAdorner, taking them off the layer when a layer is held.
        /// It then forgets the layer, so the next CreatePreviewAdorner looks it up again. Calling
        /// it when nothing is shown changes nothing.
        /// </summary>
        private void RemovePreviewAdorner()
        {
            if (_adorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_adorner);
                _adorner = null;
            }
            if (_adorner != null)
            {

                _adorner = null;
            }

            if (_RightItemAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_RightItemAdorner);
                _RightItemAdorner = null;
            }
            if (_RightItemAdorner != null)
            {

                _RightItemAdorner = null;
            }
            if (_adornerLayer != null)
            {
                _adornerLayer = null;
            }
        }

        #endregion

        #region Select event

        /// <summary>
        /// Writes the newly selected tab's Tag into the matching sdf34e23fds entry and its
        /// dfgdf43dfg433 item, then refreshes the scroll buttons, their arrow colours and showTips.
        /// It returns early without a Tag, when disabled, when another control is the active one,
        /// during a reorder, for a repeat of the same item or for an empty selection.
        /// </summary>
        private void CustomTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (this.Tag == null)
            {
                return;
            }
            if (this.IsEnabled == false)
            {
                return;
            }
            // Returns when allControls.saddasdweqwewqeqwe names a different control than this one;
            // a null value lets the handler continue.
            if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe != this)
            {
                return;
            }

            if (IsWorkingOnData)
            {
                // prevTabItem is reset so that the first selection after a rebuild is not dropped
                // by the repeat check below.
                prevTabItem = null;
                return;
            }
            if (prevTabItem != null && this.SelectedItem != null && prevTabItem == this.SelectedItem)
            {
                return;
            }
            // Recorded before the null check, so a selection cleared to null is remembered as null
            // too.
            prevTabItem = this.SelectedItem as CustomTabItem;

            if (this.SelectedItem == null)
            {
                return;
            }
            // allControls and allLibs are refreshed from the main window on every real selection
            // change.
            if ((Application.Current.MainWindow) is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }
            if (allLibs == null)
            {
                return;
            }
            if (allLibs.dsfoo32ro32o90s3 == null)
            {
                return;

            }
            string currentQuery = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // First pass: the matching entry's adf4ygfgh54fg takes the selected Tag. Then the
                // dfgdf43dfg433 item whose fdgs4dfgdfg equals it gets dfgshgddfgd called, but only
                // when its dfgsdgdfgf is false.
                for (int l = 0; l < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; l++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adfs234dfsdfd == currentQuery)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].fghfgh443rfgrnuy56tgh();
                        if (this.IsEnabled && (this.SelectedItem as CustomTabItem).Tag != null)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adf4ygfgh54fg = (this.SelectedItem as CustomTabItem).Tag.ToString();
                        }
                        if (allLibs.dsfoo32ro32o90s3 == null)
                        {
                            break;
                        }
                        // Only the matching sub-category is loaded, and it is loaded lazily.
                        for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433.Count; k++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adf4ygfgh54fg)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].dfgshgddfgd();
                                }
                                break;
                            }
                        }
                        break;
                    }

                }
            }

            // Second pass: it compares each dfgdf43dfg433 item with the selected Tag directly. It
            // also copies the Tag into allControls.dsfds86745vbcvcx, and into
            // allControls.dsfssdf34r23423.Tag only when that Tag is still null.
            if (this.SelectedItem is CustomTabItem && (this.SelectedItem as CustomTabItem).Tag != null)
            {
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int l = 0; l < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; l++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].fghfgh443rfgrnuy56tgh();
                            for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433.Count; k++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].fdgs4dfgdfg == (this.SelectedItem as CustomTabItem).Tag.ToString())
                                {
                                    if (this.IsEnabled)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adf4ygfgh54fg = (this.SelectedItem as CustomTabItem).Tag.ToString();
                                    }
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].dfgdf43dfg433[k].dfgshgddfgd();
                                    }
                                    if (allControls.dsfssdf34r23423.Tag == null)
                                    {
                                        allControls.dsfssdf34r23423.Tag = (this.SelectedItem as CustomTabItem).Tag.ToString();
                                    }
                                    allControls.dsfds86745vbcvcx =( this.SelectedItem as CustomTabItem).Tag.ToString();
                                    break;
                                }
                            }
                            break;

                        }

                    }
                }
            }

            // The scroll buttons are only adjusted once both have been found.
            if (repeatRight == null || repeatLeft == null)
            {
                return;
            }

            // The right button is disabled on the last tab and the left button on the first. With
            // 0 items SelectedIndex is -1, which equals Items.Count - 1, so the right button is
            // disabled. The left button is briefly enabled, and the empty-list check below then
            // disables both.
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatRight.IsEnabled = false;
            }
            else
            {
                repeatRight.IsEnabled = true;
            }
            if (this.SelectedIndex == 0)
            {
                repeatLeft.IsEnabled = false;
            }
            else
            {
                repeatLeft.IsEnabled = true;
            }

            if (this.Items.Count == 0)
            {
                repeatLeft.IsEnabled = false;
                repeatRight.IsEnabled = false;
            }

            // Each arrow path gets one frozen brush while its button is enabled and another while
            // it is disabled. The path is looked up by name, and nothing changes when it is not
            // found.
            if (repeatLeft.IsEnabled)
            {

                var rpath3 = (repeatLeft.FindName("LeftRepeatPath") as Path);
                if (rpath3 != null)
                {
                    var bc13 = new BrushConverter();
                    var brush13 = (SolidColorBrush)bc13.ConvertFromString("#D9D9D9");
                    brush13.Freeze();
                    rpath3.Stroke = brush13;
                    rpath3.Fill = brush13;

                }
            }
            else
            {

                var rpath4 = (repeatLeft.FindName("LeftRepeatPath") as Path);
                if (rpath4 != null)
                {
                    var bc14 = new BrushConverter();
                    var brush14 = (SolidColorBrush)bc14.ConvertFromString("#ACACAC");
                    brush14.Freeze();
                    rpath4.Fill = brush14;
                    rpath4.Stroke = brush14;

                }
            }

            if (repeatRight.IsEnabled)
            {

                var rpath3 = (repeatRight.FindName("RightRepeatPath") as Path);
                if (rpath3 != null)
                {
                    var bc13 = new BrushConverter();
                    var brush13 = (SolidColorBrush)bc13.ConvertFromString("#D9D9D9");
                    brush13.Freeze();
                    rpath3.Stroke = brush13;
                    rpath3.Fill = brush13;

                }
            }
            else
            {

                var rpath4 = (repeatRight.FindName("RightRepeatPath") as Path);
                if (rpath4 != null)
                {
                    var bc14 = new BrushConverter();
                    var brush14 = (SolidColorBrush)bc14.ConvertFromString("#ACACAC");
                    brush14.Freeze();
                    rpath4.Fill = brush14;
                    rpath4.Stroke = brush14;

                }
            }
            // Tips are shown only when the panel's fitChildrenNoReSizing flag is false.
            var TabPanel = Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
            if (TabPanel != null)
            {

                showTips = !TabPanel.fitChildrenNoReSizing;
            }
            // The only fhfg546hggfh5654gfg call in this handler is made here on the matching
            // entry, after each of the two passes above called fghfgh443rfgrnuy56tgh on it.
            if (allLibs.dsfoo32ro32o90s3 != null)
            {

                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int l = 0; l < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; l++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[l].fhfg546hggfh5654gfg();
                        break;
                    }

                }
            }
            // Runs last, after the buttons and the data have been updated; none of the early
            // returns above reach it.
            UpdateRightTabControlUI();
        }
        #endregion
    }
}
