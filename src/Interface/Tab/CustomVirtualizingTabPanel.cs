using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.Specialized;

namespace SyleVia.Interface.Tab
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    /// <summary>
    /// 提供标签切换效果的自定义选项卡面板，避免标准 TabControl 中的巨大性能问题。
    /// </summary>
    /// <remarks>
    /// WPF TabControl 在单个选项卡中放置的任何单个虚拟化控件（例如 DataGriDataGrid）
    /// 都会导致内存泄漏和严重的性能问题，因为布局会迫使这些控件的所有虚拟化实例都保持活动状态，
    /// 不管它们在哪个选项卡中。 CustomVirtualizingTabPanel 选项卡面板旨在将控件
    /// 严格限制在单个选项卡中，并只生成/渲染一个选项卡内容，使其成为您尝试的任何内容的魅力！
    /// </remarks>
    public class CustomVirtualizingTabPanel : VirtualizingPanel, IScrollInfo
    {

        public CustomVirtualizingTabPanel()
        {
            // Starts with room for 10 tab rects. EnsureChildRects grows the list during measure
            // and never shrinks it, so entries past the item count can hold stale values.
            this._childRects = new List<Rect>(10);
            // Scrolling moves the whole panel through this transform instead of re-laying out
            // children. The transform is attached once here, and afterwards only its X and Y
            // change.
            this.RenderTransform = this._translateTransform;
        }

        /// <summary>
        /// Get the dock status (Top, Bottom, Left, Right) of our parent CustomTabControl
        /// </summary>
        private Dock TabStripPlacement
        {
            // The strip is always laid out along the top, so only the horizontal measure path is
            // used.
            get
            {
                return Dock.Top;
            }
        }

        /// <summary>
        /// If the templated parent is not a CustomTabControl, the minimum falls back to 0 and the
        /// maximum to infinity, so clamping has no effect.
        /// </summary>
        private double MinimumChildWidth
        {
            get
            {
                CustomTabControl tabControl = this.TemplatedParent as CustomTabControl;
                if (tabControl != null)
                {
                    return tabControl.TabItemMinWidth;
                }
                return 0.0f;
            }
        }
        /// <summary>
        /// Heights use the same fallbacks as widths: 0 for the minimum and infinity for the
        /// maximum.
        /// </summary>
        private double MinimumChildHeight
        {
            get
            {
                CustomTabControl tabControl = this.TemplatedParent as CustomTabControl;
                if (tabControl != null)
                {
                    return tabControl.TabItemMinHeight;
                }
                return 0.0f;
            }
        }
        private double MaximumChildWidth
        {
            get
            {
                CustomTabControl tabControl = this.TemplatedParent as CustomTabControl;
                if (tabControl != null)
                {
                    return tabControl.TabItemMaxWidth;
                }
                return double.PositiveInfinity;
            }
        }

        private double MaximumChildHeight
        {
            get
            {
                CustomTabControl tabControl = this.TemplatedParent as CustomTabControl;
                if (tabControl != null)
                {
                    return tabControl.TabItemMaxHeight;
                }
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Gets the index of the first visible tab
        /// </summary>
        public int FirstVisibleIndex
        {
            get { return this._firstVisibleIndex; }
            // A negative value is clamped to 0. Otherwise the setter calls itself one step lower
            // until the window first..first + _maxVisibleItems - 1 ends at or before the last
            // item. For example, with 10 items and 4 visible, setting 8 yields 6, showing tabs 6
            // to 9. The setter reads _maxVisibleItems and _actualChildCount, so assign those
            // first.
            set
            {
                if (value < 0)
                {
                    this._firstVisibleIndex = 0;
                }
                else
                {
                    this._firstVisibleIndex = value;
                    if (this.LastVisibleIndex > (this._actualChildCount - 1))
                    {
                        // This recursive call through the setter stops at 0, because the negative
                        // branch does no further check.
                        this.FirstVisibleIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the index of the last visible tab
        /// </summary>
        public int LastVisibleIndex
        {
            // Derived, not stored: first 3 with 5 visible gives 7. With fewer items than
            // _maxVisibleItems and first at 0, it can point past the last item.
            get { return this._firstVisibleIndex + this._maxVisibleItems - 1; }
        }

        /// <summary>
        /// Gets a value indicating whether we can scroll left to reveal hidden tabs
        /// </summary>
        internal static readonly DependencyProperty CanScrollLeftProperty =
            DependencyProperty.Register("CanScrollLeft", typeof(bool), typeof(CustomVirtualizingTabPanel),
                new UIPropertyMetadata(false));
        /// <summary>
        /// This is a dependency property so it can be bound and raise change notifications. It is
        /// true when tabs exist after LastVisibleIndex, which matches LineLeft moving the window
        /// forward.
        /// </summary>
        [Browsable(false)]
        internal bool CanScrollLeft
        {
            get { return (bool)GetValue(CustomVirtualizingTabPanel.CanScrollLeftProperty); }
            set { SetValue(CustomVirtualizingTabPanel.CanScrollLeftProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether we can scroll right to reveal hidden items
        /// </summary>
        internal static readonly DependencyProperty CanScrollRightProperty =
            DependencyProperty.Register("CanScrollRight", typeof(bool), typeof(CustomVirtualizingTabPanel),
                new UIPropertyMetadata(false));
        /// <summary>
        /// True when FirstVisibleIndex is above 0, which matches LineRight moving the window back.
        /// </summary>
        [Browsable(false)]
        internal bool CanScrollRight
        {
            get { return (bool)GetValue(CustomVirtualizingTabPanel.CanScrollRightProperty); }
            set { SetValue(CustomVirtualizingTabPanel.CanScrollRightProperty, value); }
        }

        /// <summary>
        /// Called when the Items collection associated with the containing ItemsControl changes.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="args">The event data.</param>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            // Precondition: the application's main window is a mainWindow. The as-cast gives null
            // for any other window type.
            var allContrls = (Application.Current.MainWindow as mainWindow).allControls;
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null) return;
            // The count is updated before the index clamping below, so FirstVisibleIndex checks
            // run against the new count.
            this._actualChildCount = itemsControl.Items.Count;
            CustomTabControl tabControl_stuff = this.TemplatedParent as CustomTabControl;
            // The sub-category refresh runs only while the panel is enabled, the data manager
            // exists and the manager is not working on data.
            if (IsEnabled == true && tabControl_stuff != null && allContrls != null && allContrls.dfd967856dfg != null)
            {
                if (!allContrls.dfd967856dfg.IsWorkingOnData)
                {
                    tabControl_stuff.UpdateAllSubCats();
                }
            }
            // Remove, Replace and Move drop the realized containers at the change position. Add
            // and Reset fall through, and the next measure generates what is needed.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    this.RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    // Slides the window back until it ends within the shorter list, stopping at 0.
                    while (this.FirstVisibleIndex > 0 && this.LastVisibleIndex > (itemsControl.Items.Count - 1))
                    {
                        this.FirstVisibleIndex--;
                    }
                    break;
            }
        }

        /// <summary>
        /// Measures the size that the Tab strip and its selected content would like to take given an infinite amount of space.
        /// </summary>
        /// <param name="availableSize">The maximum size that the tab panel and template content can be.</param>
        /// <returns>The size of the panel and container.</returns>
        /// <remarks>
        /// MeasureOverride may be called multiple times before the ArrangeOverride is called
        /// </remarks>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The strip width comes from instructedWidth minus otherWidth, not from
            // availableSize.Width. With the defaults that is 200 - 80 = 120, and a negative result
            // becomes 0.
            if (instructedWidth - this.otherWidth < 0)
            {
                this.myAvailableWidth = 0;
            }
            else
            {
                this.myAvailableWidth = this.instructedWidth - this.otherWidth;
            }
            // Our viewport orientation will depend on the tab strip placement (e.g. Top)
            this._viewPort = new Size(this.myAvailableWidth, availableSize.Height);

            // Find which dock orientation our parent tab control TabStrip has
            this._tabStripPlacement = this.TabStripPlacement;

            // Layout the size of the panel
            return this.MeasureHorizontal(availableSize);
        }

        /// <summary>
        /// Measures the size that the Tab strip and its selected content would like to take given
        /// an (essentially) infinite amount of horizontal space.
        /// </summary>
        /// <param name="availableSize">The maximum size that the tab panel and template content can be.</param>
        /// <returns>The size of the panel and container.</returns>
        private Size MeasureHorizontal(Size availableSize)
        {
            // Exit if no tab items exist - empty strips can't drag things!
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            // An empty strip returns a zero size without calling CleanUpItems, so any containers
            // already realized stay in InternalChildren.
            if (itemsControl == null || itemsControl.Items.Count == 0)
            {
                return new Size(0, 0);
            }

            if (instructedWidth - this.otherWidth < 0)
            {
                this.myAvailableWidth = 0;
            }
            else
            {
                this.myAvailableWidth = this.instructedWidth - this.otherWidth;
            }

            // Reset some variables...
            this._maxChildWidthOrHeight = 0.0f;

            // During MeasureOverride we may be called multiple times, so only reset
            // _actualChildCount just before we compute all child sizes - the
            // actual number of items in the ItemsControl / the actual number of child
            // UI elements - required to compute the % amount for each tab item!
            this._actualChildCount = itemsControl.Items.Count;

            // Ensure we have enough Rects to hold each item
            this.EnsureChildRects(this._actualChildCount);

            // 1st pass - iterate over all child items and clip the DesiredSize.Width of each child item between the minimum and maximum user-suppied widths.
            // The maximum desired child height is also used to determine how big the tab item height (width for vertical tabstrips) should be.
            double itemSize = 0.0f, totalItemWidth = 0.0f;
            // Indexed by item index, not child index. It covers every item so the generation loop
            // can look up the width of any visible item.
            double[] childWidthArr = new double[itemsControl.Items.Count];
            for (int i = 0; i < itemsControl.Items.Count; ++i)
            {
                FrameworkElement child = itemsControl.Items[i] as FrameworkElement;
                // Items are expected to be the tab elements themselves. A single item that is not
                // a FrameworkElement abandons the whole layout with a zero size.
                if (child == null) return new Size(0, 0);

                // This will effectively reset child.DesiredSize so MeasureOverride works properly
                child.BeginInit();
                child.Width = Double.NaN;
                child.MaxWidth = Double.PositiveInfinity;
                child.MinWidth = 0.0;
                child.Height = Double.NaN;
                child.MaxHeight = Double.PositiveInfinity;
                child.MinHeight = 0.0;
                child.EndInit();

                // Note, complexity for a single Measure is O(log n) for layouts with no Dependent relationships.
                // Unfortunately, TabItems have an interdependent relationship to their parent TabStrip for sizing, padding, background, etc. so O(log n) need not apply
                // It will be be closer to O(n!) - which for large tab counts means 3 and 5 seconds on my machine for 500 and 1000 tabs respectively!
                child.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                // The strip height follows the tallest tab, rounded up to a whole pixel.
                this._maxChildWidthOrHeight = Math.Max(_maxChildWidthOrHeight, Math.Ceiling(child.DesiredSize.Height));
                // The width is rounded up, then clamped to min..max. With min 60 and max 200, 45.3
                // becomes 60 and 250 becomes 200. Max is applied last, so it wins if min exceeds
                // max.
                childWidthArr[i] = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, Math.Ceiling(child.DesiredSize.Width)));

                totalItemWidth += childWidthArr[i];
            }

            // Now compute the actual tab item width...
            // NOTE: This is *clipped* between the minimum and maximum values set by the user. This means that future calls to MeasureOverride
            // may easily produce different values. Ideally, we'd cache this value and the _maxChildWidthOrHeight value above and just return them if called again.
            this._maxChildWidthOrHeight = Math.Max(MinimumChildHeight, Math.Min(MaximumChildHeight, this._maxChildWidthOrHeight));
            // The extent is the sum of the clamped natural widths. Passes 2 and 3 overwrite it
            // when they resize tabs.
            this._extent = new Size(totalItemWidth, this._maxChildWidthOrHeight);

            // 2nd pass - Measure the least amount of space necessary to display all selected items
            bool fitChildrenToAvailableSize = false;

            // Pass 1: every tab fits at its clamped natural width and no scrolling is needed. This
            // is the only place fitChildrenNoReSizing becomes true.
            if (totalItemWidth <= this.myAvailableWidth)
            {
                this.fitChildrenNoReSizing = true;
                fitChildrenToAvailableSize = true;
                // _maxVisibleItems is set before FirstVisibleIndex because the setter clamps
                // against it.
                this._maxVisibleItems = itemsControl.Items.Count;
                this.FirstVisibleIndex = 0;
                double accumulatedWidth = 0;
                // Rects are placed back to back from x 0. Widths of 80, 100 and 60 give x
                // positions 0, 80 and 180.
                for (int i = 0; i < this._actualChildCount; ++i)
                {
                    this._childRects[i] = new Rect(accumulatedWidth, 0, childWidthArr[i], this._maxChildWidthOrHeight);
                    accumulatedWidth += childWidthArr[i];
                }
                this.CanScrollLeft = false;
                this.CanScrollRight = false;
            }


            // If we are just Height (or Width) constrained
            if (!fitChildrenToAvailableSize)
            {
                this.fitChildrenNoReSizing = false;
                // The templated parent is a CustomTabControl or, in the library strip, a
                // LeftTopTabControl, read as their common Selector. A negative selection is
                // replaced with 0 and written back, which selects the first tab as a side effect.
                int selIndex9 = (this.TemplatedParent as Selector).SelectedIndex;
                if (selIndex9 < 0)
                {
                    selIndex9 = 0;
                    (this.TemplatedParent as Selector).SelectedIndex = 0;
                }

                // The selected tab is measured again at infinite size so it keeps its full clamped
                // width while the others share what is left.
                FrameworkElement child = itemsControl.Items[selIndex9] as FrameworkElement;
                if (child != null)
                {

                    // This will effectively reset child.DesiredSize so MeasureOverride works properly
                    child.BeginInit();
                    child.Width = Double.NaN;
                    child.MaxWidth = Double.PositiveInfinity;
                    child.MinWidth = 0.0;
                    child.Height = Double.NaN;
                    child.MaxHeight = Double.PositiveInfinity;
                    child.MinHeight = 0.0;
                    child.EndInit();

                    // Note, complexity for a single Measure is O(log n) for layouts with no Dependent relationships.
                    // Unfortunately, TabItems have an interdependent relationship to their parent TabStrip for sizing, padding, background, etc. so O(log n) need not apply
                    // It will be be closer to O(n!) - which for large tab counts means 3 and 5 seconds on my machine for 500 and 1000 tabs respectively!
                    child.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                    this._maxChildWidthOrHeight = Math.Max(_maxChildWidthOrHeight, Math.Ceiling(child.DesiredSize.Height));
                    itemSize = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, Math.Ceiling(child.DesiredSize.Width)));
                }

                double calcChildWidth;
                if (_actualChildCount > 1)
                {
                    // The remaining width is split evenly among the unselected tabs. For example,
                    // 520 available, a selected tab of 120 and 6 tabs gives (520 - 120) / 5 = 80
                    // each.
                    calcChildWidth = ((double)myAvailableWidth - itemSize) / ((double)_actualChildCount - 1);
                }
                else
                {
                    // With a single tab there is nothing to share, so it keeps its own width.
                    calcChildWidth = itemSize;
                }

                // Now see if we can fit all items into the available space when using the largest item width as the size for all items
                if (calcChildWidth >= this.MinimumChildWidth)
                {
                    this._maxVisibleItems = itemsControl.Items.Count;
                    this.FirstVisibleIndex = 0;

                    // We are constrained by width! - See if all c1hild items will fit into the vailable space given this._itemSize as each Child item's size
                    double accumulatedWidth = 0;
                    totalItemWidth = 0;
                    // The selected tab keeps itemSize and every other tab gets the shared width,
                    // still laid out back to back.
                    for (int i = 0; i < this._actualChildCount; ++i)
                    {
                        if (i == selIndex9)
                        {
                            totalItemWidth += itemSize;
                            childWidthArr[i] = itemSize;
                            this._childRects[i] = new Rect(accumulatedWidth, 0, childWidthArr[i], this._maxChildWidthOrHeight);
                            accumulatedWidth += childWidthArr[i];
                        }
                        else
                        {
                            totalItemWidth += calcChildWidth;
                            childWidthArr[i] = calcChildWidth;
                            this._childRects[i] = new Rect(accumulatedWidth, 0, childWidthArr[i], this._maxChildWidthOrHeight);
                            accumulatedWidth += childWidthArr[i];
                        }
                    }

                    this._extent = new Size(totalItemWidth, this._maxChildWidthOrHeight);
                    fitChildrenToAvailableSize = true;
                    this.CanScrollLeft = false;
                    this.CanScrollRight = false;
                }
            }

            // 3rd pass - Now see we can't fit al of the children using the maximum child size allowed (clipped by user to stay > MinimumChildWidthOrHeight)
            // We will need to figure out the most amount of items that we can fit without exceeding the available space...
            //          - then make those many chilren visible (the children before and after the selected the one get clipped)

            if (!fitChildrenToAvailableSize)
            {
                this.fitChildrenNoReSizing = false;
                int selIndex9 = (this.TemplatedParent as Selector).SelectedIndex;
                if (selIndex9 < 0)
                {
                    selIndex9 = 0;
                    (this.TemplatedParent as Selector).SelectedIndex = 0;
                }

                FrameworkElement child = itemsControl.Items[selIndex9] as FrameworkElement;
                if (child != null)
                {

                    // This will effectively reset child.DesiredSize so MeasureOverride works properly
                    child.BeginInit();
                    child.Width = Double.NaN;
                    child.MaxWidth = Double.PositiveInfinity;
                    child.MinWidth = 0.0;
                    child.Height = Double.NaN;
                    child.MaxHeight = Double.PositiveInfinity;
                    child.MinHeight = 0.0;
                    child.EndInit();

                    // Note, complexity for a single Measure is O(log n) for layouts with no Dependent relationships.
                    // Unfortunately, TabItems have an interdependent relationship to their parent TabStrip for sizing, padding, background, etc. so O(log n) need not apply
                    // It will be be closer to O(n!) - which for large tab counts means 3 and 5 seconds on my machine for 500 and 1000 tabs respectively!
                    child.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                    this._maxChildWidthOrHeight = Math.Max(_maxChildWidthOrHeight, Math.Ceiling(child.DesiredSize.Height));
                    // Unlike pass 2, the width is clamped here without first being rounded up.
                    itemSize = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, child.DesiredSize.Width));
                }

                // How many child UIElements will the available space permit?
                this._maxVisibleItems = (int)Math.Floor((this._viewPort.Width - itemSize) / this.MinimumChildWidth);
                if (this._maxVisibleItems > 0)
                {
                    // So not to compete with selected tab...
                    double calcChildWidth;
                    if (myAvailableWidth < 0)
                    {
                        calcChildWidth = 0 / this._maxVisibleItems;
                    }
                    else
                    {
                        // Unselected tabs share the remainder, which is then clamped to min..max.
                        // Here (520 - 120) / 6 ≈ 66.7.
                        calcChildWidth = ((double)myAvailableWidth - itemSize) / (double)this._maxVisibleItems;
                    }
                    calcChildWidth = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, calcChildWidth));

                    // Ensure the SelectedIndex tabItem is visible!
                    int selIndex = (this.TemplatedParent as Selector).SelectedIndex;
                    if (selIndex < 0)
                    {
                        selIndex = 0;
                        (this.TemplatedParent as Selector).SelectedIndex = 0;
                    }

                    // Adds the selected tab to the count, so 6 becomes 7 visible.
                    this._maxVisibleItems++;
                    // If the current FirstVisibleIndex is less than the newly selected index but [FirstVisibleIndex + _maxVisibleItems] can display it...
                    if (this._firstVisibleIndex <= selIndex && this._firstVisibleIndex + this._maxVisibleItems > selIndex)
                    {
                        this.FirstVisibleIndex = this._firstVisibleIndex;
                    }
                    else
                    {
                        // We don't have the first visible and the last selected at the same time - given available space, who comes first?
                        this.FirstVisibleIndex = selIndex - this._maxVisibleItems + 1;
                        if (this.FirstVisibleIndex < 0) this.FirstVisibleIndex = 0;
                    }

                    // Now layout each child tab using out best guess approach...
                    totalItemWidth = 0;
                    double accumulatedWidth = 0;
                    // Rects are computed for every item, not just the visible ones, so each x is
                    // an absolute position in the strip. ArrangeOverride then shifts by the first
                    // visible rect.
                    for (int i = 0; i < this._actualChildCount; ++i)
                    {
                        if (i == selIndex)
                        {
                            totalItemWidth += itemSize;
                            childWidthArr[i] = itemSize;
                            this._childRects[i] = new Rect(accumulatedWidth, 0, childWidthArr[i], this._maxChildWidthOrHeight);
                            accumulatedWidth += childWidthArr[i];
                        }
                        else
                        {
                            totalItemWidth += calcChildWidth;
                            childWidthArr[i] = calcChildWidth;
                            this._childRects[i] = new Rect(accumulatedWidth, 0, childWidthArr[i], this._maxChildWidthOrHeight);
                            accumulatedWidth += childWidthArr[i];
                        }
                    }
                }
                else
                {
                    // Only 1 tab can fit given the user-supplied constraints
                    int selIndex = (this.TemplatedParent as Selector).SelectedIndex;
                    if (selIndex < 0)
                    {
                        selIndex = 0;
                        (this.TemplatedParent as Selector).SelectedIndex = 0;
                    }
                    // Set before FirstVisibleIndex so the setter clamps with a one-tab window.
                    this._maxVisibleItems = 1;
                    this.FirstVisibleIndex = selIndex;

                    double accumulatedWidth = 0;
                    totalItemWidth = 0;

                    totalItemWidth = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, itemSize));
                    // Only the selected slot is written here. Rects for other indexes keep the values from
                    // earlier passes.
                    childWidthArr[selIndex] = Math.Min(this.MaximumChildWidth, Math.Max(this.MinimumChildWidth, itemSize));
                    this._childRects[selIndex] = new Rect(accumulatedWidth, 0, childWidthArr[selIndex], this._maxChildWidthOrHeight);
                    accumulatedWidth += childWidthArr[selIndex];
                }

                // Update the scrollability of the virtualizing stackpanel...
                this._extent = new Size(totalItemWidth, this._maxChildWidthOrHeight);
                // The flags describe the direction content moves. Left means tabs exist beyond
                // LastVisibleIndex; right means tabs exist before FirstVisibleIndex.
                this.CanScrollLeft = this.LastVisibleIndex < (this._actualChildCount - 1);
                this.CanScrollRight = this.FirstVisibleIndex > 0;
            }

            // Now generate all visible items - only items between FirstVisibleIndex and LastVisibleIndex!
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;
            // Generation starts at FirstVisibleIndex, so no containers are created for the items
            // before it.
            GeneratorPosition startPos = generator.GeneratorPositionFromIndex(this.FirstVisibleIndex);
            // An offset of 0 means the item is already realized at that child index. Otherwise the
            // new container goes right after the realized child at startPos.Index.
            int childIndex = ((startPos.Offset == 0) ? startPos.Index : (startPos.Index + 1));
            // Passing true lets the generator start on an item that is already realized instead of
            // skipping past it.
            using (generator.StartAt(startPos, GeneratorDirection.Forward, true))
            {
                for (int i = FirstVisibleIndex; i < (FirstVisibleIndex + _maxVisibleItems); ++i, ++childIndex)
                {
                    bool newlyRealized = false;

                    // Get or create the child
                    UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;
                    // Only new containers are inserted and prepared. Containers already realized
                    // are just measured again below.
                    if (newlyRealized && child != null)
                    {
                        // Figure out if we need to insert the child at the end or somewhere in the middle
                        if (childIndex >= children.Count)
                        {
                            this.AddInternalChild(child);
                        }
                        else
                        {
                            // Inserting in the middle keeps InternalChildren in item order.
                            // ArrangeOverride and CleanUpItems rely on that order when they map
                            // child i to generator position i.
                            this.InsertInternalChild(childIndex, child);
                        }
                        generator.PrepareItemContainer(child);
                    }

                    // Measure the child
                    if (child != null)
                    {
                        // Each child is measured with the width this pass chose, looked up by item
                        // index.
                        child.Measure(new Size(childWidthArr[i], this._maxChildWidthOrHeight));
                    }
                }
            }

            // Get rid of children that have gone out of view
            this.CleanUpItems();

            // The reported width never exceeds the available width, even when the extent is
            // larger. The overflow is the part that scrolling reveals.
            if (totalItemWidth <= myAvailableWidth)
            {
                return new Size(totalItemWidth, this._maxChildWidthOrHeight);
            }
            else
            {
                return new Size(myAvailableWidth, _maxChildWidthOrHeight);
            }
        }

        /// <summary>
        /// Arranges the content of a tab strip and its selected content.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>The actual size that the TabStrip and the selected content would take up on the screen.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Determine if either the extent or viewport is different from last time...
            if (this._oldExtent != this._extent)
            {
                // The scroll owner is told about any change in extent or arranged size so it can
                // refresh its scroll state.
                this._oldExtent = this._extent;
                if (this._scrollOwner != null)
                {
                    this._scrollOwner.InvalidateScrollInfo();
                }
            }
            if (finalSize != this._lastSize)
            {
                this._lastSize = finalSize;
                if (this._scrollOwner != null)
                {
                    this._scrollOwner.InvalidateScrollInfo();
                }
            }

            // If we are viewing all of the children, ensure that the translation is 0
            bool needToInvalidateMeasure = false;
            if ((this._extent.Width <= this._viewPort.Width) && (this._offset.X > 0.0f))
            {
                this._offset.X = 0;
                this._translateTransform.X = 0;
                if (this._scrollOwner != null)
                {
                    this._scrollOwner.InvalidateScrollInfo();
                }
                // Resetting the offset changes which children should be realized, so measure runs
                // again.
                needToInvalidateMeasure = true;
            }
            if ((this._extent.Height <= this._viewPort.Height) && (this._offset.Y > 0.0f))
            {
                this._offset.Y = 0;
                this._translateTransform.Y = 0;
                if (this._scrollOwner != null)
                {
                    this._scrollOwner.InvalidateScrollInfo();
                }
                needToInvalidateMeasure = true;
            }
            if (needToInvalidateMeasure)
            {
                this.InvalidateMeasure();
            }

            // Position each child based on the size that was previously computed during the MeasureOverride step and its index within the panel's children. 
            double accumulatedWidth = 0;
            // Each realized child is arranged at its absolute rect in the strip. The translation
            // set below then moves the first visible tab to x 0.
            for (int i = 0; i < this.InternalChildren.Count; ++i)
            {
                UIElement child = this.InternalChildren[i];

                // Create the childs position and compute its index in the child collection
                GeneratorPosition position = new GeneratorPosition(i, 0);
                // Child i maps to an item index through the generator, which is why
                // InternalChildren must stay in item order.
                int childIndex = this.ItemContainerGenerator.IndexFromGeneratorPosition(position);

                // Position the child without test for the translate transform - just render it as if it were the first visible child in the collection
                child.Arrange(this._childRects[childIndex]);
                accumulatedWidth += this._childRects[i].Width;
            }

            if (this.InternalChildren.Count > 0)
            {
                // Update the translated offset based on the starting child rect (the rect for FirstVisibleIndex). 
                this._offset = this._childRects[this.FirstVisibleIndex].TopLeft;
                this._translateTransform.X = -this._offset.X;
                this._translateTransform.Y = -this._offset.Y;
            }

            // Return the final arranged size
            return finalSize;
        }

        /// <summary>
        /// Removes child items that are no longer visible.
        /// </summary>
        private void CleanUpItems()
        {
            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;
            // Walks backwards so removing child i does not shift the children still to be checked.
            for (int i = children.Count - 1; i >= 0; --i)
            {
                GeneratorPosition childGeneratorPosition = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPosition);
                // A result of -1 means the child has no item mapping, and it is left in place.
                if (itemIndex != -1)
                {
                    if (itemIndex < this.FirstVisibleIndex || itemIndex > this.LastVisibleIndex)
                    {
                        // Remove the element from the generator and remove the element from the container's child UIElement collection
                        // supplied my the generated.GenerateNext method.
                        generator.Remove(childGeneratorPosition, 1);
                        // The generator entry is removed first, while position i still refers to
                        // this child, and then the UI element at the same index.
                        this.RemoveInternalChildRange(i, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures there are at least n Rects in the _childRects collection.
        /// </summary>
        /// <param name="items">The number of Rects to ensure exist.</param>
        private void EnsureChildRects(int items)
        {
            // Only grows. When the item count shrinks, the extra rects remain but are never
            // reached by item index.
            while (items > this._childRects.Count)
            {
                this._childRects.Add(new Rect());
            }
        }

        #region IScrollInfo implementation

        /// <summary>
        /// Gets a value that indicates whether scrolling on the horizontal axis is possible.
        /// </summary>
        public bool CanHorizontallyScroll
        {
            get { return this._canHScroll; }
            set { this._canHScroll = value; }
        }

        /// <summary>
        /// Gets a value that indicates whether scrolling on the vertical axis is possible.
        /// </summary>
        public bool CanVerticallyScroll
        {
            get { return this._canVScroll; }
            set { this._canVScroll = value; }
        }

        /// <summary>
        /// Gets the vertical size of the extent.
        /// </summary>
        public double ExtentHeight
        {
            get { return this._extent.Height; }
        }

        /// <summary>
        /// Gets the horizontal size of the extent.
        /// </summary>
        public double ExtentWidth
        {
            get { return this._extent.Width; }
        }

        /// <summary>
        /// Gets the horizontal offset of the scrolled content.
        /// </summary>
        public double HorizontalOffset
        {
            get { return this._offset.X; }
        }

        /// <summary>
        /// Scroll down one line.
        /// </summary>
        public void LineDown()
        {
        }

        /// <summary>
        /// Scroll left one line.
        /// </summary>
        public void LineLeft()
        {
            // Moves the window forward one tab, using the first rect's width as the offset step.
            // FirstVisibleIndex clamps at the end, and the next arrange recomputes the offset from
            // it.
            if (this._childRects.Count > 0)
            {
                this.FirstVisibleIndex++;
                this.SetHorizontalOffset(this.HorizontalOffset + this._childRects[0].Width);
            }
        }

        /// <summary>
        /// Scroll right one line.
        /// </summary>
        public void LineRight()
        {
            if (this._childRects.Count > 0)
            {
                // Moves the window back one tab. The setter stops at 0.
                this.FirstVisibleIndex--;
                this.SetHorizontalOffset(this.HorizontalOffset - this._childRects[0].Width);
            }
        }

        /// <summary>
        /// Scroll up one line.
        /// </summary>
        public void LineUp()
        {
        }

        /// <summary>
        /// Forces content to scroll until the coordinate space of a visual object in a scrolling panel.
        /// </summary>
        /// <param name="visual">A System.Windows.Media.Visual that becomes visible.</param>
        /// <param name="rectangle">A rectangle that is located in the coordinate space of the target System.Windows.Media.Visual.</param>
        /// <returns>A System.Windows.Rect that is visible.</returns>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null) return Rect.Empty;

            // Determine the item in the TemplatedParent that holds the visual we need to make visible - this needs to be visible for the call to MakeVisible
            int visualItemIndex = -1;
            for (int i = 0; i < itemsControl.Items.Count; ++i)
            {
                // Items are the containers themselves, so the visual is compared with each item
                // directly.
                if (visual.Equals(itemsControl.Items[i]))
                {
                    visualItemIndex = i;
                    break;
                }
            }

            if (visualItemIndex > -1)
            {
                // Make sure this item is visible within the constraints of the available view...
                if (visualItemIndex < this.FirstVisibleIndex)
                {
                    this.FirstVisibleIndex = visualItemIndex;
                }
                else if (visualItemIndex > this.LastVisibleIndex)
                {
                    // Steps one tab at a time. The setter keeps the window inside the list, so the
                    // loop ends once the item is at or before LastVisibleIndex.
                    while (visualItemIndex > this.LastVisibleIndex)
                    {
                        this.FirstVisibleIndex++;
                    }
                }

                // Update the child rectangles...
                this.InvalidateMeasure();
                // UpdateLayout runs measure and arrange immediately, so the new window is realized
                // before this method returns.
                this.UpdateLayout();
            }

            // Always returns an empty rect, whether or not the item was found.
            return Rect.Empty;
        }

        /// <summary>
        /// Scroll down on line.
        /// </summary>
        public void MouseWheelDown()
        {
            // LineDown and LineUp are empty, so vertical wheel scrolling does nothing.
            this.LineDown();
        }

        /// <summary>
        /// Scroll one line to the left.
        /// </summary>
        public void MouseWheelLeft()
        {
            this.LineLeft();
        }

        /// <summary>
        /// Scroll one line to the right.
        /// </summary>
        public void MouseWheelRight()
        {
            this.LineRight();
        }

        /// <summary>
        /// Scroll one line up.
        /// </summary>
        public void MouseWheelUp()
        {
            this.LineUp();
        }

        /// <summary>
        /// Scroll down one page.
        /// </summary>
        public void PageDown()
        {
        }

        /// <summary>
        /// Scroll left one page.
        /// </summary>
        public void PageLeft()
        {
        }

        /// <summary>
        /// Scroll right one page.
        /// </summary>
        public void PageRight()
        {
        }

        /// <summary>
        /// Scroll up one page.
        /// </summary>
        public void PageUp()
        {
        }

        /// <summary>
        /// Gets or sets a ScrollViewer element that controls scrolling behavior.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get { return this._scrollOwner; }
            set { this._scrollOwner = value; }
        }

        /// <summary>
        /// Sets the amount of horizontal offset.
        /// </summary>
        /// <param name="offset">The degree to which content is horizontally offset from the containing viewport.</param>
        public void SetHorizontalOffset(double offset)
        {
            // The offset is clamped to 0..extent - viewport. An extent of 900 and a viewport of
            // 520 allow at most 380, so 500 becomes 380. When everything fits, the offset is 0.
            if ((offset < 0) || (this._viewPort.Width >= this._extent.Width))
            {
                offset = 0;
            }
            else
            {
                if ((offset + this._viewPort.Width) > this._extent.Width)
                {
                    offset = this._extent.Width - this._viewPort.Width;
                }
            }
            this._offset.X = offset;

            if (this._scrollOwner != null)
            {
                this._scrollOwner.InvalidateScrollInfo();
            }

            // Content moves by the negative offset, and measure is invalidated so the realized
            // children match the new position.
            this._translateTransform.X = -offset;

            // Force us to realize the correct children
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Sets the amount of vertical offset.
        /// </summary>
        /// <param name="offset">The degree to which content is vertically offset from the containing viewport.</param>
        public void SetVerticalOffset(double offset)
        {
            // The same clamp applies to height. The offset becomes 0 whenever the extent fits
            // within the viewport height.
            if ((offset < 0) || (this._viewPort.Height >= this._extent.Height))
            {
                offset = 0;
            }
            else
            {
                if ((offset + this._viewPort.Height) > this._extent.Height)
                {
                    offset = this._extent.Height - this._viewPort.Height;
                }
            }
            this._offset.Y = offset;

            if (this._scrollOwner != null)
            {
                this._scrollOwner.InvalidateScrollInfo();
            }

            this._translateTransform.Y = -offset;

            // Force us to realize the correct children
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Gets the vertical offset of the scrolled content.
        /// </summary>
        public double VerticalOffset
        {
            get { return this._offset.Y; }
        }

        /// <summary>
        /// Gets the vertical size of the viewport for this content.
        /// </summary>
        public double ViewportHeight
        {
            get { return this._viewPort.Height; }
        }

        /// <summary>
        /// Gets the horizontal size of the viewport for this content.
        /// </summary>
        public double ViewportWidth
        {
            get { return this._viewPort.Width; }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// The index of the first visible tab in the tabstrip.
        /// </summary>
        private int _firstVisibleIndex;

        /// <summary>
        /// The location in which the tabstrip will translate its content.  This is done in our ArrangeOverride
        /// in one of two situations:  If the selected item is in the last maximum allowed to be visible in the viewport,
        /// then we translate left by the _childItemWidth * (selectedIndex - lastVisibleIndex).  If the selected item is
        /// the first visible item in the tabstrip, then we translate right by _childItemWidth * (firstVisibleIndex - selectedIndex)
        /// which is a negative value and therefore moves left.
        /// </summary>
        private readonly TranslateTransform _translateTransform = new TranslateTransform();

        /// <summary>
        /// Gets or sets whether this panel is allowed to scroll horizontally for IScrollInfo
        /// </summary>
        private bool _canHScroll;

        /// <summary>
        /// Gets or sets whether this panel is allowed to scroll vertically for IScrollInfo
        /// </summary>
        private bool _canVScroll;

        /// <summary>
        /// The size of the area this panel is showing to the user.
        /// </summary>
        private Size _viewPort = new Size(0, 0);

        /// <summary>
        /// The logical extents of this panel.  This is basically the DesiredSize of the panel after layout.
        /// </summary>
        private Size _extent = new Size(0, 0);

        /// <summary>
        /// The cached value of the last _extents.  If the extents change, we'll want to make sure that we
        /// adjust our _offset (if necessary) and make sure our scrollowner is aware of the change.
        /// </summary>
        private Size _oldExtent = new Size(0, 0);

        /// <summary>
        /// Gets or sets the last size used in our arrange, use that to compare against future arranges to see
        /// if we need to invalidate scroll info.
        /// </summary>
        private Size _lastSize = new Size(0, 0);

        /// <summary>
        /// Gets or sets the scroll offset of this panel.
        /// </summary>
        private Point _offset = new Point(0, 0);

        /// <summary>
        /// Gets or sets the scrolling container for this panel.
        /// </summary>
        private ScrollViewer _scrollOwner;

        /// <summary>
        /// Gets or sets the location of the tab strip (top, bottom, left, right)
        /// </summary>
        private Dock _tabStripPlacement;

        /// <summary>
        /// Gets or sets the maximum number of items that should be visible in the ViewPort - this is used by MeasureHorizontal/MeasureVertical
        /// to compute which children will be arranged inside the view port.
        /// </summary>
        private int _maxVisibleItems;

        /// <summary>
        /// Gets or sets the maximum child width or height...for Horizontal layouts this should be the maximum
        /// Child.Height after the items are all measured, whereas for Vertical layouts it should be the maximum
        /// Child.Width after measuring.
        /// </summary>
        private double _maxChildWidthOrHeight;

        /// <summary>
        /// Gets or sets a collection of rectangles that represent each tab.
        /// </summary>
        private List<Rect> _childRects;

        /// <summary>
        /// count variable：truly number of child item
        /// </summary>
        private int _actualChildCount;

        /// <summary>
        /// The strip's width budget. otherWidth is subtracted from it to get the space the tabs may
        /// use, which is 200 - 80 = 120 with the defaults.
        /// </summary>
        public double instructedWidth = 200;
        private double myAvailableWidth;

        /// <summary>
        /// True only after pass 1 fits every tab at its natural width; passes 2 and 3 set it back
        /// to false.
        /// </summary>
        public bool fitChildrenNoReSizing = false;

        private double otherWidth = 80;

        #endregion
    }
}
