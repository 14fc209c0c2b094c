/*
 * Reorders the multi-selected tabs of the right tab control, either by an explicit move to the
 * front or end or by drag and drop onto another tab. It also manages the drag preview adorner and
 * reacts to selection changes. Both reorder paths follow one sequence: set IsWorkingOnData, find
 * the allLibs.dsfoo32ro32o90s3.sdf34e23fds entry whose adfs234dfsdfd matches y4543dsfs3432dfd and,
 * inside it, the dfgdf43dfg433 item whose fdgs4dfgdfg matches adf4ygfgh54fg, rearrange that item's
 * sdfsdf34dsfds list, rebuild Items from it, and enqueue a ChangeOrderBookCommandItem on the main
 * window's MyFileCommandStack. The static RightTabItem.MultiSelectedRightItem list carries the
 * selected tab IDs (their Tag strings) between the tab items and these methods. IsWorkingOnData
 * lets RightTabControl_SelectionChanged skip the selection changes caused by clearing and
 * refilling Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SyleVia.Controls;
using SyleVia.Zoom;
using System.Windows.Documents;
using System.Windows.Input;
using SyleVia.Tab.Left;
using System.Windows.Shapes;


namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Moves the IDs in RightTabItem.MultiSelectedRightItem to the front (IsMoveToFirst true)
        /// or to the end of the sdfsdf34dsfds list, in selection order rather than their old list
        /// order. For example, list [A,B,C,D] with selection [C,A] becomes [C,A,B,D] for the front
        /// or [B,D,C,A] for the end. The selection is highlighted again and then cleared at the
        /// end.
        /// </summary>
        public void MoveMultiRightTabItem(bool IsMoveToFirst)
        {
            List<BookData.sdf3423dsfsd> OriTabItemList = new List<BookData.sdf3423dsfsd>();

            // Set before any change so RightTabControl_SelectionChanged returns early while Items
            // is cleared and refilled below.
            IsWorkingOnData = true;

            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }

            SyleVia.BookData.dsfgsedfsdfds343 ParentParagraphItem = null;
            List<SyleVia.BookData.sdf3423dsfsd> ChangedOrderTabItems = new List<SyleVia.BookData.sdf3423dsfsd>();
            
            // Snapshot of the order currently shown, pairing each tab's text with its Tag, taken
            // before the data changes; it is handed to the ChangeOrderBookCommandItem below.
            for (int y = 0; y < Items.Count; y++)
            {
                SyleVia.BookData.sdf3423dsfsd item = new SyleVia.BookData.sdf3423dsfsd(((RightTabItem)this.Items[y]).TabItemTextBlock.Text, ((RightTabItem)this.Items[y]).Tag.ToString());
                ChangedOrderTabItems.Add(item);
            }

            // Only the first entry whose adfs234dfsdfd matches y4543dsfs3432dfd is handled; the
            // break after its block ends the scan, whether or not an inner item matched.
            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                    for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adf4ygfgh54fg)
                        {
                            ParentParagraphItem = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k];

                            // dfgshgddfgd here is paired with dfgdsfg454fdg454 at the end of this
                            // block, after the list has been rearranged and the tabs rebuilt.
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                            // For each selected ID, the first matching item is taken out and
                            // appended to OriTabItemList. The inner break is needed because
                            // RemoveAt shifts later items down. IDs with no match are ignored, and
                            // a repeated ID finds nothing the second time because its item is
                            // already gone.
                            for (int x = 0; x < RightTabItem.MultiSelectedRightItem.Count; x++)
                            {
                                for (int y = 0; y < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; y++)
                                {
                                    if (RightTabItem.MultiSelectedRightItem[x] == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[y].ID)
                                    {
                                        OriTabItemList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[y]);
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.RemoveAt(y);
                                        break;
                                    }
                                }
                            }

                            // When nothing was collected the list keeps its order, but the tabs
                            // are still rebuilt and a command is still enqueued below.
                            if (OriTabItemList.Count > 0)
                            {

                                if (IsMoveToFirst == true)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.InsertRange(0, OriTabItemList);
                                }
                                else
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.AddRange(OriTabItemList);
                                }

                            }

                            // Items is rebuilt from the data list so the UI order matches it;
                            // AddNewItemUIOnly gets true only for the item whose ID equals
                            // fdsg435hjghf56fgf.
                            this.Items.Clear();

                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; i++)
                            {
                                string DisplayedName = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[i].Name;

                                string TabID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[i].ID;

                                if (TabID == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf)
                                {
                                    this.AddNewItemUIOnly(DisplayedName, TabID, true);
                                }
                                else
                                {
                                    this.AddNewItemUIOnly(DisplayedName, TabID, false);
                                }
                            }

                            // Cleared here, before the command is built, and again after the loops
                            // for the path where no entry matched.
                            IsWorkingOnData = false;

                            // IsWorkingOnFiles is held true only while the command is created and
                            // enqueued.
                            FileCommandStack.IsWorkingOnFiles = true;
                            
                            ChangeOrderBookCommandItem management1 = null;

                            // The command gets the parent item found above and the pre-move
                            // snapshot, so it carries the old order while the data already holds
                            // the new one.
                            management1 = new ChangeOrderBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, ParentParagraphItem, ChangedOrderTabItems);

                            management1.TabType = TabControlType.RightTabControl;

                            // Creation time in DateTime ticks, which are 100-nanosecond units.
                            management1.CreatedTimeTick = DateTime.Now.Ticks;

                            // TabControlID is set only when the main window is a mainWindow with
                            // allControls present; otherwise it keeps the value left by the
                            // constructor.
                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                            {
                                management1.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.dsfds86745vbcvcx;
                            }

                            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(management1);

                            FileCommandStack.IsWorkingOnFiles = false;

                            // Scrolls the panel so the moved items are visible: to the top after a
                            // move to the front, or forward one step at a time until the last item
                            // is visible after a move to the end.
                            VirtualizingRightTabPanel DynamicStackPanel = this.Template.FindName("PART_RightTabPanel", this) as VirtualizingRightTabPanel;

                            if (DynamicStackPanel != null)
                            {
                                if (IsMoveToFirst == true)
                                {
                                    DynamicStackPanel.FirstVisibleIndex = 0;
                                }
                                else
                                {
                                    if (DynamicStackPanel.LastVisibleIndex < this.Items.Count - 1)
                                    {
                                        DynamicStackPanel.FirstVisibleIndex += 1;

                                        // Relies on the panel advancing LastVisibleIndex each time
                                        // FirstVisibleIndex is raised. For example, with 20 items
                                        // and LastVisibleIndex 14, FirstVisibleIndex keeps rising
                                        // until LastVisibleIndex reaches 19.
                                        while (DynamicStackPanel.LastVisibleIndex < this.Items.Count - 1)
                                        {
                                            DynamicStackPanel.FirstVisibleIndex += 1;
                                        }
                                    }
                                }
                            }

                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();
                            break;
                        }
                    }
                    break;
                }

            }

            IsWorkingOnData = false;

            // A copy is passed because the shared list is cleared on the next line.
            HighLightTabItems(new List<string>(RightTabItem.MultiSelectedRightItem));

            RightTabItem.MultiSelectedRightItem.Clear();

        }

        /// <summary>
        /// Drops the multi-selected tabs next to RightTabItem.DropedTabItem: before it when the
        /// drop hit its LeftSection, after it for RightSection. For example, list [A,B,C,D,E] with
        /// selection [D,B] dropped on A leaves [A,C,E] after removal, then LeftSection gives
        /// [D,B,A,C,E] and RightSection gives [A,D,B,C,E].
        /// </summary>
        private void DragNDropMultiRightTabItems()
        {
            if (RightTabItem.MultiSelectedRightItem.Count == 0)
            {
                return;
            }

            // A drop onto one of the selected tabs falls outside this block, so nothing is moved
            // or highlighted.
            if (!RightTabItem.MultiSelectedRightItem.Contains(RightTabItem.DropedTabItem.Tag.ToString()))
            {
                // The selection is copied before the shared list is cleared, and the rest of the
                // method works from this copy.
                List<string> PrevHighLightedTabItemQueue = new List<string>(RightTabItem.MultiSelectedRightItem);

                RightTabItem.MultiSelectedRightItem.Clear();

                List<BookData.sdf3423dsfsd> OriTabItemList = new List<BookData.sdf3423dsfsd>();


                IsWorkingOnData = true;

                SyleVia.BookData.dsfgsedfsdfds343 ParentParagraphItem = null;
                List<SyleVia.BookData.sdf3423dsfsd> ChangedOrderTabItems = new List<SyleVia.BookData.sdf3423dsfsd>();

                // Pre-move order as displayed, used for the command below, the same way as in
                // MoveMultiRightTabItem.
                for (int y = 0; y < Items.Count; y++)
                {
                    SyleVia.BookData.sdf3423dsfsd item = new SyleVia.BookData.sdf3423dsfsd(((RightTabItem)this.Items[y]).TabItemTextBlock.Text, ((RightTabItem)this.Items[y]).Tag.ToString());
                    ChangedOrderTabItems.Add(item);
                }

                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                }

                for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                        for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adf4ygfgh54fg)
                            {
                                ParentParagraphItem = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k];

                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                // Copy of the list taken before any removal, used to put the
                                // original order back when the count check below fails.
                                List<BookData.sdf3423dsfsd> OriDataOrderList = new List<BookData.sdf3423dsfsd>(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds);

                                // Same removal as in MoveMultiRightTabItem: the first match per ID
                                // is taken, with a break after RemoveAt because the following
                                // items shift down.
                                for (int x = 0; x < PrevHighLightedTabItemQueue.Count; x++)
                                {
                                    for (int y = 0; y < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; y++)
                                    {
                                        if (PrevHighLightedTabItemQueue[x] == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[y].ID)
                                        {
                                            OriTabItemList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[y]);
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.RemoveAt(y);
                                            break;
                                        }
                                    }
                                }

                                if (OriTabItemList.Count > 0)
                                {
                                    // The move goes ahead only when the remaining plus removed
                                    // items equal the count of sdf34dsfsd. Otherwise the else
                                    // branch restores the saved order and no command is enqueued.
                                    // For example, 5 items in sdf34dsfsd with 3 left and 2 removed
                                    // gives 5, so the insert proceeds.
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count + OriTabItemList.Count == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count)
                                    {
                                        for (int x = 0; x < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; x++)
                                        {
                                            // The drop target is searched among the remaining
                                            // items, so x is its position in the already shortened
                                            // list.
                                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[x].ID == RightTabItem.DropedTabItem.Tag.ToString())
                                            {

                                                if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.LeftSection)
                                                {
                                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.InsertRange(x, OriTabItemList);
                                                }
                                                else if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.RightSection)
                                                {
                                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.InsertRange(x + 1, OriTabItemList);
                                                }
                                                break;
                                            }
                                        }

                                        // The dragged tab's ID is stored in fdsg435hjghf56fgf, so
                                        // in the rebuild below that tab is the one added with
                                        // true.
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf = ((RightTabItem)RightTabItem.DraggedCustomTabItem).Tag.ToString();

                                        this.Items.Clear();

                                        for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count; i++)
                                        {
                                            string DisplayedName = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[i].Name;

                                            string TabID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds[i].ID;

                                            if (TabID == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf)
                                            {
                                                this.AddNewItemUIOnly(DisplayedName, TabID, true);
                                            }
                                            else
                                            {
                                                this.AddNewItemUIOnly(DisplayedName, TabID, false);
                                            }
                                        }

                                        // Same command construction as in MoveMultiRightTabItem,
                                        // using the pre-move snapshot taken at the start.
                                        FileCommandStack.IsWorkingOnFiles = true;

                                        ChangeOrderBookCommandItem management1 = null;

                                        management1 = new ChangeOrderBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, ParentParagraphItem, ChangedOrderTabItems);

                                        management1.TabType = TabControlType.RightTabControl;

                                        management1.CreatedTimeTick = DateTime.Now.Ticks;

                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                        {
                                            management1.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.dsfds86745vbcvcx;
                                        }

                                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(management1);

                                        FileCommandStack.IsWorkingOnFiles = false;

                                    }
                                    else
                                    {
                                        // Restores the order saved in OriDataOrderList; the tabs
                                        // are not rebuilt in this branch.
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Clear();
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.AddRange(OriDataOrderList);
                                    }
                                }

                                // Called whether or not the move was applied, pairing with
                                // dfgshgddfgd above.
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();
                                break;
                            }
                        }
                        break;
                    }
                }

                IsWorkingOnData = false;

                // The copied selection is highlighted whether or not the move went through.
                HighLightTabItems(new List<string>(PrevHighLightedTabItemQueue));

            }
        }



        /// <summary>
        /// Releases mouse capture and takes the drag preview off the adorner layer.
        /// </summary>
        private void EndDragDrop()
        {
            Mouse.Capture(null);
            RemovePreviewAdorner();
        }


        /// <summary>
        /// Builds the drag preview over PART_RightTabPanel, removing any earlier preview before a
        /// new one is added. When the dragged tab is among the multi-selected IDs, the preview gets
        /// the matching tab elements; otherwise it shows the dragged tab alone with a null element
        /// list.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            RemovePreviewAdorner();

            FrameworkElement _container = sender as FrameworkElement;

            if (_container != null)
            {
                if (_container.Name.Equals("PART_RightTabPanel"))
                {
                    // The layer is kept in _adornerLayer so RemovePreviewAdorner can later take
                    // the preview off.
                    _adornerLayer = AdornerLayer.GetAdornerLayer(_container);

                    if (_adornerLayer != null)
                    {
                        if (RightTabItem.DraggedCustomTabItem != null)
                        {
                            if (RightTabItem.MultiSelectedRightItem.Count > 0 && RightTabItem.MultiSelectedRightItem.Contains(((RightTabItem)RightTabItem.DraggedCustomTabItem).Tag.ToString()))
                            {
                                List<UIElement> _draggedElements = new List<UIElement>();

                                // Elements are gathered in selection order. The check below stops
                                // after index 6, so at most 7 selected IDs are examined; for
                                // example, 10 selected tabs give at most 7 preview elements. IDs
                                // with no tab in Items are skipped.
                                for (int i = 0; i < RightTabItem.MultiSelectedRightItem.Count; i++)
                                {
                                    for (int j = 0; j < this.Items.Count; j++)
                                    {
                                        if (((RightTabItem)this.Items[j]).Tag.ToString() == RightTabItem.MultiSelectedRightItem[i])
                                        {
                                            _draggedElements.Add(this.Items[j] as UIElement);
                                            break;
                                        }
                                    }

                                    if (i > 5)
                                    {
                                        break;
                                    }
                                }

                                // When none of the selected IDs matched a tab, the single-item
                                // preview is used.
                                if (_draggedElements.Count > 0)
                                {
                                    // The opacity value 0.65 is passed to the adorner together
                                    // with the layer.
                                    _adorner = new RightTabItemPreviewAdorner(RightTabItem.DraggedCustomTabItem, _draggedElements, 0.65d, _adornerLayer);
                                }
                                else
                                {
                                    _adorner = new RightTabItemPreviewAdorner(RightTabItem.DraggedCustomTabItem, null, 0.65d, _adornerLayer);
                                }
                            }
                            else
                            {
                                _adorner = new RightTabItemPreviewAdorner(RightTabItem.DraggedCustomTabItem, null, 0.65d, _adornerLayer);
                            }
                        }

                        // RemovePreviewAdorner leaves _adorner null, so it is non-null here only
                        // when a preview was just created; IsDragging is set only in that case.
                        if (_adorner != null)
                        {
                            _adornerLayer.Add(_adorner);
                            RightTabItem.IsDragging = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Helper to remove a adorner from the adorner layer
        /// </summary>
        private void RemovePreviewAdorner()
        {
            // Detaches the preview only when the layer is known; in every case _adorner ends up
            // null, while _adornerLayer is kept.
            if (_adorner != null)
            {
                if (_adornerLayer != null)
                {
                    _adornerLayer.Remove(_adorner);
                    _adorner = null;
                }
            }

            if (_adorner != null)
            {
                _adorner = null;
            }
        }



        /// <summary>
        /// Handles a new selection only when this control has a Tag, is enabled and has a selected
        /// item, and when allControls.dsfssdf34r23423, if set, is this control. It recolors tab
        /// text, derives KeyingDirection from the previous and new index, updates the up and down
        /// repeat buttons, closes the page-number digit popup, and writes the selected tab's ID
        /// into the data.
        /// </summary>
        private void RightTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Tag == null)
            {
                return;
            }

            if (this.SelectedItem != null)
            {
                string CurrRightTabID = ((RightTabItem)this.SelectedItem).Tag.ToString();
            }

            if (this.IsEnabled == false)
            {
                return;
            }

            if (this.SelectedItem == null)
            {
                return;
            }


            if (this.allControls != null)
            {
                if (this.allControls.dsfssdf34r23423 != null)
                {
                    if (this.allControls.dsfssdf34r23423 != this)
                    {
                        return;
                    }
                }
            }


            // During a reorder the rebuilt Items raise selection changes, which are skipped here.
            // prevTabItem is dropped, so the next real change yields Direction.None.
            if (IsWorkingOnData == true)
            {
                prevTabItem = null;
                return;
            }

            // The brushes are frozen so one instance can be set on every tab's text block.
            BrushConverter brushConverter = new BrushConverter();
            SolidColorBrush WhiteSolid = (SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
            WhiteSolid.Freeze();

            SolidColorBrush BlackSolid = (SolidColorBrush)brushConverter.ConvertFromString("#000000");
            BlackSolid.Freeze();

            // The selected tab's text gets #F6F6F6 and the others get #000000; items that are not
            // RightTabItem are left alone.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] is RightTabItem) && (((RightTabItem)this.Items[i]).IsSelected == false))
                {
                    ((RightTabItem)this.Items[i]).TabItemTextBlock.Foreground = BlackSolid;
                }
                else if ((this.Items[i] is RightTabItem) && (((RightTabItem)this.Items[i]).IsSelected == true))
                {
                    ((RightTabItem)this.Items[i]).TabItemTextBlock.Foreground = WhiteSolid;
                }
            }

            // prevIndex stays -1 when there is no previous tab or it is no longer in Items, which
            // leaves KeyingDirection at None.
            int prevIndex = -1;

            if (prevTabItem != null)
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i] == prevTabItem)
                    {
                        prevIndex = i;
                        break;
                    }
                }
            }

            KeyingDirection = Direction.None;

            // A lower new index gives DecreasePageNum, a higher one gives IncreasePageNum, and the
            // same index gives None. For example, prevIndex 4 and SelectedIndex 2 give 2 > 0, so
            // DecreasePageNum.
            if (prevIndex >= 0)
            {
                if (prevIndex - this.SelectedIndex > 0)
                {
                    KeyingDirection = Direction.DecreasePageNum;
                }
                else if (prevIndex - this.SelectedIndex < 0)
                {
                    KeyingDirection = Direction.IncreasePageNum;
                }
            }

            prevTabItem = this.SelectedItem as RightTabItem;

            // Without both repeat buttons the method ends here, so the popup closing and the data
            // update below are skipped as well.
            if (repeatDown == null || repeatUp == null)
            {
                return;
            }

            // Down is disabled on the last tab and up on the first; with a single tab both end up
            // disabled.
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatDown.IsEnabled = false;
            }
            else
            {
                repeatDown.IsEnabled = true;
            }

            if (this.SelectedIndex == 0)
            {
                repeatUp.IsEnabled = false;
            }
            else
            {
                repeatUp.IsEnabled = true;
            }

            if (this.Items.Count == 0)
            {
                repeatUp.IsEnabled = false;
                repeatDown.IsEnabled = false;
            }

            // allControls and allLibs are refreshed from the main window here, before they are
            // used below.
            if (Application.Current.MainWindow is mainWindow)
            {
                allControls = ((mainWindow)Application.Current.MainWindow).allControls;
                allLibs = ((mainWindow)Application.Current.MainWindow).allLibs;
            }

            // The arrow paths show #D9D9D9 when their button is enabled and #ACACAC when disabled,
            // with fill and stroke set to the same brush.
            if (repeatUp.IsEnabled == true)
            {
                Path UpRepeatPath = repeatUp.FindName("UpRepeatPath") as Path;

                if (UpRepeatPath != null)
                {
                    BrushConverter Brushbrushconverter = new BrushConverter();

                    SolidColorBrush UpBrush = (SolidColorBrush)Brushbrushconverter.ConvertFromString("#D9D9D9");

                    UpBrush.Freeze();

                    UpRepeatPath.Stroke = UpBrush;

                    UpRepeatPath.Fill = UpBrush;
                }
            }
            else
            {
                Path UpRepeatPath = repeatUp.FindName("UpRepeatPath") as Path;

                if (UpRepeatPath != null)
                {
                    BrushConverter Brushbrushconverter = new BrushConverter();

                    SolidColorBrush UpBrush = (SolidColorBrush)Brushbrushconverter.ConvertFromString("#ACACAC");

                    UpBrush.Freeze();
                    UpRepeatPath.Fill = UpBrush;

                    UpRepeatPath.Stroke = UpBrush;
                }
            }

            if (repeatDown.IsEnabled == true)
            {
                Path DownRepeatPath = repeatDown.FindName("DownRepeatPath") as Path;

                if (DownRepeatPath != null)
                {
                    BrushConverter Brushbrushconverter = new BrushConverter();

                    SolidColorBrush DownBrush = (SolidColorBrush)Brushbrushconverter.ConvertFromString("#D9D9D9");

                    DownBrush.Freeze();

                    DownRepeatPath.Stroke = DownBrush;

                    DownRepeatPath.Fill = DownBrush;
                }
            }
            else
            {
                Path DownRepeatPath = repeatDown.FindName("DownRepeatPath") as Path;

                if (DownRepeatPath != null)
                {
                    BrushConverter Brushbrushconverter = new BrushConverter();

                    SolidColorBrush DownBrush = (SolidColorBrush)Brushbrushconverter.ConvertFromString("#ACACAC");

                    DownBrush.Freeze();
                    DownRepeatPath.Fill = DownBrush;

                    DownRepeatPath.Stroke = DownBrush;
                }
            }


            // The digits control is looked up under allControls.dsfwsdrfr3432.myZoom by the name
            // PART_PageNumberDigitsControl; when it is found, its popup is closed and IsDigitPopup
            // is cleared.
            PageNumberDigitsControl MyPageNumberDigitsControl = null;

            if (allControls != null)
            {
                if (allControls.dsfwsdrfr3432 != null)
                {
                    if (allControls.dsfwsdrfr3432.myZoom != null)
                    {
                        MyPageNumberDigitsControl = SyleVia.Tab.Left.UIChildFinder.FindChild<PageNumberDigitsControl>(allControls.dsfwsdrfr3432.myZoom, "PART_PageNumberDigitsControl") as PageNumberDigitsControl;
                    }
                }
            }

            if (MyPageNumberDigitsControl != null)
            {
                allControls.dsfwsdrfr3432.IsDigitPopup = false;
                MyPageNumberDigitsControl.ClosePopup();
            }

            // showTips is set to the inverse of the panel's fitChildrenNoReSizing.
            VirtualizingRightTabPanel DynamicStackPanel = (this as RightTabControl).Template.FindName("PART_RightTabPanel", this) as VirtualizingRightTabPanel;

            if (DynamicStackPanel != null)
            {
                showTips = !DynamicStackPanel.fitChildrenNoReSizing;
            }

            allLibs = ((mainWindow)Application.Current.MainWindow).allLibs;

            if (this.allLibs != null)
            {
                // CurrBookName is read once before kjfgh34fgdhhgf can run, and the first loop
                // matches against it.
                string CurrBookName = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                // kjfgh34fgdhhgf runs only when sdfsdfsd is false. fghfgh443rfgrnuy56tgh and
                // dfgshgddfgd below follow the same pattern with hb4523dsdfds and dfgsdgdfgf,
                // whereas the move methods call them unconditionally.
                if (allLibs.dsfoo32ro32o90s3.sdfsdfsd == false)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                }

                for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == CurrBookName)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].hb4523dsdfds == false)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                        }

                        for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adf4ygfgh54fg)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                }

                                // The selected tab's Tag is stored in fdsg435hjghf56fgf only when
                                // the list is non-empty. fgddgmopo45io300dfgbvcvji9045i34 then
                                // runs on sdfgfds54fggdfgdfg454fgf when that object exists and its
                                // dfgdffdlgfdpp32mrbvcomo4er flag is false.
                                if (this.SelectedItem != null && ((RightTabItem)this.SelectedItem).Tag != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfsdf34dsfds.Count > 0)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf = ((RightTabItem)this.SelectedItem).Tag.ToString();

                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.dfgdffdlgfdpp32mrbvcomo4er == false)
                                    {
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();
                                    }

                                }

                                break;
                            }
                        }
                        break;
                    }
                }

                // A second pass finds the entry again, this time matching y4543dsfs3432dfd read
                // directly, and calls dfgdsfg454fdg454 on the matching dfgdf43dfg433 item, as the
                // move methods do at the end of their work.
                for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].hb4523dsdfds == false)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                        }

                        for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adf4ygfgh54fg)
                            {

                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                break;
                            }
                        }
                        break;
                    }

                }

                // UpdateBookUI runs only when IsGoingToLoadBook is set; IsKeying is reset only on
                // this path, after allLibs was found non-null.
                if (IsGoingToLoadBook == true)
                {
                    UpdateBookUI();
                }

                IsKeying = false;

            }
        }
    }
}
