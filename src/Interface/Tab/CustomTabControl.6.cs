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

        private void DragNDropMultiCustomTabItem()
        {
            // A drop onto one of the selected tabs does nothing, and the multi-selection is left
            // in place for the next gesture.
            if (!CustomTabItem.MultiSelectedCustomItem.Contains(CustomTabItem.DropedTabItem.Tag.ToString()))
            {
                List<CustomSearchResultItem> MultiSearchResultItemList = new List<CustomSearchResultItem>();
                IsWorkingOnData = true;
                allLibs.OrderManager.RefreshOrders();
                CustomSubCategoryOrder MyUndoRedoCustomSubCategoryOrders = null;
                List<CustomSearchResultItem> MyUndoRedoCurrentSubCategoryOrders = new List<CustomSearchResultItem>();
                string oldNewID = null;
                if (allLibs != null)
                {
                    if (allLibs.OrderManager != null)
                    {
                        if (allLibs.OrderManager.CurrentOrder != null)
                        {
                            // The undo command keeps this CurrentOrder object and its tabItemID as
                            // they were before the move.
                            MyUndoRedoCustomSubCategoryOrders = allLibs.OrderManager.CurrentOrder;
                            oldNewID = allLibs.OrderManager.CurrentOrder.tabItemID;
                        }
                    }
                }
                // The undo snapshot is taken from the tabs as they stand on screen, before the
                // stored order is changed, so undo can rebuild the strip exactly as it was.
                for (int t = 0; t < Items.Count; t++)
                {
                    CustomSearchResultItem newItemName = new CustomSearchResultItem((Items[t] as CustomTabItem).TabItemTextBlock.Text, (Items[t] as CustomTabItem).Tag.ToString());
                    MyUndoRedoCurrentSubCategoryOrders.Add(newItemName);
                }
                // Only the order entry whose searchQuery matches the current query is reordered.
                // The loop breaks after the first match, so any later entries with the same query
                // are left alone.
                for (int m = 0; m < allLibs.OrderManager.CustomSubCategoryOrders.Count; m++)
                {
                    if (allLibs.OrderManager.CustomSubCategoryOrders[m].searchQuery == allLibs.OrderManager.currentSearchQuery)//Match search query
                    {
                        allLibs.OrderManager.CustomSubCategoryOrders[m].GetCurrentOrderList();

                        // Selected tabs are pulled out in selection order, not strip order, so
                        // they are reinserted in the order the user picked them. For example, with
                        // strip A B C D E, selection [D, B] and a drop on the left of A, the
                        // result is D B A C E. A selected ID with no match in the list is skipped.
                        for (int k = 0; k < CustomTabItem.MultiSelectedCustomItem.Count; k++)
                        {
                            for (int i = 0; i < allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.Count; i++)
                            {
                                if (CustomTabItem.MultiSelectedCustomItem[k] == allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[i].ID)
                                {
                                    MultiSearchResultItemList.Add(allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[i]);
                                    // Removing the items before searching for the drop target
                                    // means later indexes already reflect the shortened list. The
                                    // drop target cannot be one of the removed items because of
                                    // the check at the top.
                                    allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.RemoveAt(i);
                                    break;
                                }
                            }

                        }
                        // The list is rebuilt and an undo entry is recorded only when at least one
                        // selected item was found. Otherwise the strip and the undo stack are left
                        // untouched.
                        if (MultiSearchResultItemList.Count > 0)
                        {
                            for (int j = 0; j < allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.Count; j++)
                            {
                                if (allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[j].ID == CustomTabItem.DropedTabItem.Tag.ToString())
                                {
                                    // The half of the target tab the mouse is over decides the
                                    // side: the left half inserts before the target, the right
                                    // half after it. With any other section, the removed items are
                                    // never reinserted.
                                    if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection)
                                    {
                                        allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.InsertRange(j, MultiSearchResultItemList);
                                        break;

                                    }
                                    else if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.RightSection)
                                    {
                                        allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.InsertRange(j + 1, MultiSearchResultItemList);
                                        break;

                                    }
                                    else
                                    {
                                        break;
                                    }


                                }
                            }
                            // The dragged tab becomes the current tab of this order, so it is the
                            // one shown selected after the rebuild.
                            allLibs.OrderManager.CustomSubCategoryOrders[m].tabItemID = (CustomTabItem.DraggedCustomTabItem as CustomTabItem).Tag.ToString();

                            // Every tab is recreated from the reordered list. Only the tab whose
                            // ID equals tabItemID is added as selected.
                            this.Items.Clear();
                            for (int k = 0; k < allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.Count; k++)
                            {
                                string Name = allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[k].Name;
                                string ID = allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[k].ID;

                                if (ID == allLibs.OrderManager.CustomSubCategoryOrders[m].tabItemID)
                                {
                                    AddNewUIOnlySecondaryCat(Name, ID, true);
                                }
                                else
                                {
                                    AddNewUIOnlySecondaryCat(Name, ID, false);
                                }

                            }
                            // IsWorkingOnFiles is raised for the whole time the command is built
                            // and enqueued, then lowered again.
                            FileCommandStack.IsWorkingOnFiles = true;
                            ChangeOrderSubCatCommandItem newOrder = new ChangeOrderSubCatCommandItem(((Application.Current.MainWindow) as mainWindow).MyFileCommandStack, MyUndoRedoCustomSubCategoryOrders, oldNewID, MyUndoRedoCurrentSubCategoryOrders);
                            newOrder.TabType = TabControlType.CustomTabControl;
                            // The creation ticks and the active tab control ID travel with the
                            // command, so undo can tell which strip and which moment it belongs
                            // to.
                            newOrder.CreatedTimeTick = DateTime.Now.Ticks;
                            if (((Application.Current.MainWindow) is mainWindow) && (((Application.Current.MainWindow) as mainWindow).allControls != null))
                            {
                                newOrder.TabControlID = ((Application.Current.MainWindow) as mainWindow).allControls.ActiveTabControlID;
                            }
                            ((Application.Current.MainWindow) as mainWindow).MyFileCommandStack.Enqueue(newOrder);
                            FileCommandStack.IsWorkingOnFiles = false;
                        }
                        // IsWorkingOnData must be false again before setCurrentListText runs. It
                        // is also reset after the loop, to cover the case where no order matched.
                        IsWorkingOnData = false;
                        allLibs.OrderManager.CustomSubCategoryOrders[m].setCurrentListText();
                        break;

                    }
                }
                IsWorkingOnData = false;
                // The selection is copied before it is cleared, so the highlight still gets the
                // full list of IDs.
                HighLightTabItems(new List<String>(CustomTabItem.MultiSelectedCustomItem));
                CustomTabItem.MultiSelectedCustomItem.Clear();

            }
        }


        /// <summary>
        /// Moves every selected tab to the start of the strip (true) or to the end (false), keeping
        /// selection order, and records one undo command. For example, with A B C D E, selection
        /// [B, D] and a move to the end, the result is A C E B D.
        /// </summary>
        public void MoveMultiCustomTabItem(bool IsMoveToFirst)
        {
            List<CustomSearchResultItem> MultiSearchResultItemList = new List<CustomSearchResultItem>();
            IsWorkingOnData = true;

            allLibs.OrderManager.RefreshOrders();
            CustomSubCategoryOrder MyUndoRedoCustomSubCategoryOrders = null;
            List<CustomSearchResultItem> MyUndoRedoCurrentSubCategoryOrders = new List<CustomSearchResultItem>();
            string oldNewID = null;
            if (allLibs != null)
            {
                if (allLibs.OrderManager != null)
                {
                    if (allLibs.OrderManager.CurrentOrder != null)
                    {
                        MyUndoRedoCustomSubCategoryOrders = allLibs.OrderManager.CurrentOrder;
                        oldNewID = allLibs.OrderManager.CurrentOrder.tabItemID;
                    }
                }
            }
            for (int t = 0; t < Items.Count; t++)
            {
                CustomSearchResultItem newItemName = new CustomSearchResultItem((Items[t] as CustomTabItem).TabItemTextBlock.Text, (Items[t] as CustomTabItem).Tag.ToString());
                MyUndoRedoCurrentSubCategoryOrders.Add(newItemName);
            }
            for (int m = 0; m < allLibs.OrderManager.CustomSubCategoryOrders.Count; m++)
            {
                if (allLibs.OrderManager.CustomSubCategoryOrders[m].searchQuery == allLibs.OrderManager.currentSearchQuery)//Match search query
                {
                    allLibs.OrderManager.CustomSubCategoryOrders[m].GetCurrentOrderList();

                    for (int k = 0; k < CustomTabItem.MultiSelectedCustomItem.Count; k++)
                    {
                        for (int i = 0; i < allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.Count; i++)
                        {
                            if (CustomTabItem.MultiSelectedCustomItem[k] == allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[i].ID)
                            {
                                MultiSearchResultItemList.Add(allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[i]);
                                allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.RemoveAt(i);
                                break;
                            }
                        }

                    }
                    // With an empty selection the strip is still rebuilt and an undo entry is
                    // still recorded, unlike the drag-and-drop path.
                    if (MultiSearchResultItemList.Count > 0)
                    {
                        if (IsMoveToFirst == true)
                        {
                            allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.InsertRange(0, MultiSearchResultItemList);

                        }
                        else
                        {
                            allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.AddRange(MultiSearchResultItemList);

                        }

                    }

                    this.Items.Clear();
                    for (int k = 0; k < allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory.Count; k++)
                    {
                        string Name = allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[k].Name;
                        string ID = allLibs.OrderManager.CustomSubCategoryOrders[m].CustomSubCategory[k].ID;

                        if (ID == allLibs.OrderManager.CustomSubCategoryOrders[m].tabItemID)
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
                        newOrder.TabControlID = ((Application.Current.MainWindow) as mainWindow).allControls.ActiveTabControlID;
                    }
                    ((Application.Current.MainWindow) as mainWindow).MyFileCommandStack.Enqueue(newOrder);
                    FileCommandStack.IsWorkingOnFiles = false;

                    IsWorkingOnData = false;
                    // After the rebuild, the visible window of the virtualizing panel is scrolled
                    // so that the moved tabs come into view.
                    var TabPanel = Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
                    if (TabPanel != null)
                    {
                        if (IsMoveToFirst)
                        {
                            TabPanel.FirstVisibleIndex = 0;
                        }
                        else
                        {
                            // Moving to the end shifts FirstVisibleIndex one step at a time until
                            // the last tab is visible. This assumes LastVisibleIndex is
                            // recalculated each time FirstVisibleIndex is set; if it is not, the
                            // loop never ends.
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
                    allLibs.OrderManager.CustomSubCategoryOrders[m].setCurrentListText();
                    break;
                }
            }
            HighLightTabItems(new List<String>(CustomTabItem.MultiSelectedCustomItem));
            CustomTabItem.MultiSelectedCustomItem.Clear();
        }


        private void EndDragDrop()
        {
            Mouse.Capture(null);
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Any previous preview is removed first, so at most one preview adorner ever sits on the
        /// layer. Only the element named PART_TabPanel gets a preview.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            RemovePreviewAdorner();

            FrameworkElement itemsHolder = sender as FrameworkElement;
            if (itemsHolder != null && (itemsHolder.Name.Equals("PART_TabPanel")))
            {
                _adornerLayer = AdornerLayer.GetAdornerLayer(itemsHolder);

                if (_adornerLayer != null)
                {
                    // The preview shows the group only when the dragged tab is itself one of the
                    // selected tabs. Otherwise only the dragged tab is shown.
                    if (CustomTabItem.DraggedCustomTabItem != null && CustomTabItem.MultiSelectedCustomItem.Count > 0 && CustomTabItem.MultiSelectedCustomItem.Contains((CustomTabItem.DraggedCustomTabItem as CustomTabItem).Tag.ToString()))
                    {
                        List<UIElement> multiSelectUIElements = new List<UIElement>();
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
                            // The check comes after the add, so the group preview holds at most
                            // seven tabs (j from 0 to 6).
                            if (j > 5)
                            {
                                break;
                            }
                        }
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
        /// Each reference is cleared even when the layer is already gone, so a later preview never
        /// reuses an adorner that is stale.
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
        /// Only the active tab control reacts to selection changes. Changes caused while tabs are
        /// being rebuilt are ignored, and prevTabItem is reset so the next real selection is not
        /// taken for a repeat.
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
            if (allControls != null && allControls.ActiveTabControl != null && allControls.ActiveTabControl != this)
            {
                return;
            }

            if (IsWorkingOnData)
            {
                prevTabItem = null;
                return;
            }
            // A repeated selection of the same tab skips the reload.
            if (prevTabItem != null && this.SelectedItem != null && prevTabItem == this.SelectedItem)
            {
                return;
            }
            prevTabItem = this.SelectedItem as CustomTabItem;

            if (this.SelectedItem == null)
            {
                return;
            }
            if ((Application.Current.MainWindow) is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }
            if (allLibs == null)
            {
                return;
            }
            if (allLibs.OrderManager == null)
            {
                return;

            }
            // The query is read before RefreshOrders, so the first pass matches against the query
            // as it was on entry.
            string currentQuery = allLibs.OrderManager.currentSearchQuery;
            if (allLibs.OrderManager != null)
            {
                allLibs.OrderManager.RefreshOrders();
                for (int l = 0; l < allLibs.OrderManager.CustomSubCategoryOrders.Count; l++)
                {
                    if (allLibs.OrderManager.CustomSubCategoryOrders[l].searchQuery == currentQuery)
                    {
                        allLibs.OrderManager.CustomSubCategoryOrders[l].GetCurrentOrderList();
                        if (this.IsEnabled && (this.SelectedItem as CustomTabItem).Tag != null)
                        {
                            allLibs.OrderManager.CustomSubCategoryOrders[l].tabItemID = (this.SelectedItem as CustomTabItem).Tag.ToString();
                        }
                        if (allLibs.OrderManager == null)
                        {
                            break;
                        }
                        // Only the matching result view is loaded, and it is loaded lazily. Its
                        // list box is rebuilt only if it is not already updating.
                        for (int k = 0; k < allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews.Count; k++)
                        {
                            if (allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].SubCategoryID == allLibs.OrderManager.CustomSubCategoryOrders[l].tabItemID)
                            {
                                if (allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].IsLoaded == false)
                                {
                                    allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].Load();
                                }

                                if (allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].SearchResultsListBox != null && allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].SearchResultsListBox.IsSearchResultsListboxUpdating == false)
                                {
                                    allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].SearchResultsListBox.RebuildListBox();
                                }
                                break;
                            }
                        }
                        break;
                    }

                }
            }

            if (this.SelectedItem is CustomTabItem && (this.SelectedItem as CustomTabItem).Tag != null)
            {
                if (allLibs.OrderManager != null)
                {
                    allLibs.OrderManager.RefreshOrders();
                    for (int l = 0; l < allLibs.OrderManager.CustomSubCategoryOrders.Count; l++)
                    {
                        if (allLibs.OrderManager.CustomSubCategoryOrders[l].searchQuery == allLibs.OrderManager.currentSearchQuery)
                        {
                            allLibs.OrderManager.CustomSubCategoryOrders[l].GetCurrentOrderList();
                            for (int k = 0; k < allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews.Count; k++)
                            {
                                if (allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].SubCategoryID == (this.SelectedItem as CustomTabItem).Tag.ToString())
                                {
                                    if (this.IsEnabled)
                                    {
                                        allLibs.OrderManager.CustomSubCategoryOrders[l].tabItemID = (this.SelectedItem as CustomTabItem).Tag.ToString();
                                    }
                                    if (allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].IsLoaded == false)
                                    {
                                        allLibs.OrderManager.CustomSubCategoryOrders[l].SubCategoryViews[k].Load();
                                    }
                                    // The tab host keeps the first sub-category it was given,
                                    // while SelectedSubCategoryID always follows the current
                                    // selection.
                                    if (allControls.SelectedTabHost.Tag == null)
                                    {
                                        allControls.SelectedTabHost.Tag = (this.SelectedItem as CustomTabItem).Tag.ToString();
                                    }
                                    allControls.SelectedSubCategoryID =( this.SelectedItem as CustomTabItem).Tag.ToString();
                                    break;
                                }
                            }
                            break;

                        }

                    }
                }
            }

            if (repeatRight == null || repeatLeft == null)
            {
                return;
            }

            // The scroll buttons are disabled at the ends of the strip. With zero tabs both are
            // disabled, even though SelectedIndex would be -1.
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

            if (repeatLeft.IsEnabled)
            {

                var rpath3 = (repeatLeft.FindName("LeftRepeatPath") as Path);
                if (rpath3 != null)
                {
                    var bc13 = new BrushConverter();
                    var brush13 = (SolidColorBrush)bc13.ConvertFromString("#D9D9D9");
                    // The brush is frozen because it is never changed after it is created.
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
            var TabPanel = Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
            if (TabPanel != null)
            {

                // Tooltips are shown only when the tabs cannot all fit without being resized.
                showTips = !TabPanel.fitChildrenNoReSizing;
            }
            if (allLibs.OrderManager != null)
            {

                allLibs.OrderManager.RefreshOrders();
                for (int l = 0; l < allLibs.OrderManager.CustomSubCategoryOrders.Count; l++)
                {
                    if (allLibs.OrderManager.CustomSubCategoryOrders[l].searchQuery == allLibs.OrderManager.currentSearchQuery)
                    {
                        allLibs.OrderManager.CustomSubCategoryOrders[l].setCurrentListText();
                        break;
                    }

                }
            }
            UpdateRightTabControlUI();
        }
        #endregion
    }
}
