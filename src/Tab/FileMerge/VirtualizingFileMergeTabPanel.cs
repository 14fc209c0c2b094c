/*
 * Lays out the owning ItemsControl's items as a vertical list of fixed 21-unit rows spanning the
 * available width, and creates containers only for the rows from FirstVisibleIndex to
 * LastVisibleIndex. Measure fills _childRects and the extent, sizes that window, and creates or
 * discards containers. Arrange places each realized child at its row and shifts the whole panel up
 * with a TranslateTransform, so the first visible row sits at the top. The owning ScrollViewer
 * drives the panel through IScrollInfo: line and wheel calls in any direction step
 * FirstVisibleIndex by one, and a handler on the owner's vertical scroll bar maps the thumb
 * position to a first index.
 */
using SyleVia.Tab.Left;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SyleVia.Tab.FileMerge
{
    public class VirtualizingFileMergeTabPanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// Backs CanScrollLeftOrUp. Measure sets it to whether rows remain below the last visible
        /// one, and it stays false when every row fits.
        /// </summary>
        internal static readonly DependencyProperty CanScrollLeftOrUpProperty =
            DependencyProperty.Register("CanScrollLeftOrUp", typeof(bool), typeof(VirtualizingFileMergeTabPanel), new UIPropertyMetadata(false));

        /// <summary>
        /// Backs CanScrollRightOrDown. Measure sets it to whether rows lie above the first visible
        /// one, and it stays false when every row fits.
        /// </summary>
        internal static readonly DependencyProperty CanScrollRightOrDownProperty =
            DependencyProperty.Register("CanScrollRightOrDown", typeof(bool), typeof(VirtualizingFileMergeTabPanel), new UIPropertyMetadata(false));

        /// <summary>
        /// Assigned as RenderTransform in the constructor. Arrange sets it to the negated top-left
        /// of the first visible row, which slides the realized rows into view.
        /// </summary>
        private TranslateTransform _translateTransform = new TranslateTransform();
        /// <summary>
        /// Content size from the last measure: its width equals the available width and its height
        /// equals the item count times the row height.
        /// </summary>
        private Size _extent = new Size(0, 0);
        /// <summary>
        /// Last extent reported to the ScrollViewer. Arrange compares the current extent against it
        /// to decide whether the scroll info needs refreshing.
        /// </summary>
        private Size _oldExtent = new Size(0, 0);
        /// <summary>
        /// Size passed to the last measure. It serves as the viewport for IScrollInfo and for
        /// clamping offsets.
        /// </summary>
        private Size _viewPort = new Size(0, 0);
        /// <summary>
        /// Arrange size from the previous pass, compared to detect a resize.
        /// </summary>
        private Size _lastSize = new Size(0, 0);
        /// <summary>
        /// Scroll offset. The set methods clamp it, but arrange overwrites it with the top-left of
        /// the first visible row whenever there are children.
        /// </summary>
        private Point _offset = new Point(0, 0);
        /// <summary>
        /// Number of rows in the realized window. LastVisibleIndex and the FirstVisibleIndex clamp
        /// both depend on it, so measure sets it before reassigning the index.
        /// </summary>
        private int _maxVisibleItems;
        /// <summary>
        /// Row width for every child, reset to the available width on each measure.
        /// </summary>
        private double _maxChildWidthOrHeight;
        /// <summary>
        /// Layout rectangle for each item index. It grows in blocks of ten and never shrinks, so
        /// entries past the item count keep values from earlier measures.
        /// </summary>
        private List<Rect> _childRects;
        private bool _canHScroll = false;
        private bool _canVScroll = false;
        /// <summary>
        /// ScrollViewer hosting the panel. When it is set, offset and layout changes call
        /// InvalidateScrollInfo on it.
        /// </summary>
        private ScrollViewer _scrollOwner;

        public VirtualizingFileMergeTabPanel()
        {
            // Starts empty, so the line scroll methods do nothing until a measure with items has
            // filled at least one rectangle.
            _childRects = new List<Rect>(10);
            this.RenderTransform = _translateTransform;
            // The scroll bar hook needs ScrollOwner, which exists only once the panel sits inside
            // a ScrollViewer, so it is attached at load.
            this.Loaded += VirtualizingFileMergeTabPanel_Loaded;

        }







        /// <summary>
        /// True when the last measure found that every row fits in the available height.
        /// </summary>
        public bool fitChildrenNoReSizing;


        /// <summary>
        /// Backing value for FirstVisibleIndex. Write through the property so the range clamp runs.
        /// </summary>
        private int _firstVisibleIndex;

        /// <summary>
        /// Item count from the owner, refreshed on every measure and every item change.
        /// FirstVisibleIndex clamps against it.
        /// </summary>
        private int _actualChildCount;


        ScrollBar sb;
        /// <summary>
        /// Fixed row height used for every item in measure, in the scroll bar mapping and in the
        /// extent.
        /// </summary>
        double desiredHeight = 21;

        void VirtualizingFileMergeTabPanel_Loaded(object sender, RoutedEventArgs e)
        {
            if (ScrollOwner == null)
                return;
            // Looks up the owner's template part by name. When the as-cast yields no ScrollBar, no
            // handler is attached and only IScrollInfo calls scroll the panel.
            ScrollBar verticalScrollBar = UIChildFinder.FindChild(ScrollOwner, "PART_VerticalScrollBar") as ScrollBar;
            if (verticalScrollBar != null)
            {
                verticalScrollBar.Scroll += Sb_Scroll;
            }
        }

        private void Sb_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Nothing is mapped until the owner, its viewport and the sending scroll bar all have
            // nonzero sizes and a nonzero maximum, so the division below stays finite.
            if (ScrollOwner == null || ScrollOwner.ActualHeight == 0d || ScrollOwner.ViewportHeight == 0d)
            {
                return;
            }
            sb = sender as ScrollBar;
            if (sb == null || sb.ActualHeight == 0d || sb.Maximum == 0d)
            {
                return;
            }
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null || itemsControl.Items.Count == 0)
            {
                return;
            }

            int itemCount = itemsControl.Items.Count;

            // Maps the thumb's fraction of its range onto the indices a full window can start at.
            // Example: 50 items and a viewport of 210 give 10 visible rows and 40 start positions,
            // so a thumb at half its maximum sets FirstVisibleIndex to 20. The setter clamps any
            // result that would push the window past the end.
            int visibleCount = (int)Math.Floor(ScrollOwner.ViewportHeight / desiredHeight);
            itemCount -= visibleCount;


            FirstVisibleIndex = (int)Math.Floor(itemCount * (sb.Value / sb.Maximum));
            // Also records the thumb value as the vertical offset and requests a measure. Arrange
            // later replaces that offset with the top of the first visible row.
            SetVerticalOffset(sb.Value);
        }


        #region properties


        /// <summary>
        /// Minimum and maximum tab sizes come from the templated parent when it is a
        /// FileMergeTabControl. Otherwise the minimums fall back to 0 and the maximums to positive
        /// infinity.
        /// </summary>
        private double MinimumChildWidth
        {
            get
            {
                FileMergeTabControl custom = this.TemplatedParent as FileMergeTabControl;
                if (custom != null)
                {
                    return custom.TabItemMinWidth;
                }
                return 0;
            }
        }

        private double MinimumChildHeight
        {
            get
            {
                FileMergeTabControl custom = this.TemplatedParent as FileMergeTabControl;
                if (custom != null)
                {
                    return custom.TabItemMinHeight;
                }
                return 0;
            }
        }

        private double MaximumChildWidth
        {
            get
            {
                FileMergeTabControl custom = this.TemplatedParent as FileMergeTabControl;
                if (custom != null)
                {
                    return custom.TabItemMaxWidth;
                }
                return Double.PositiveInfinity;
            }
        }

        private double MaximumChildHeight
        {
            get
            {
                FileMergeTabControl custom = this.TemplatedParent as FileMergeTabControl;
                if (custom != null)
                {
                    return custom.TabItemMaxHeight;
                }
                return Double.PositiveInfinity;
            }
        }

        public int FirstVisibleIndex
        {
            get { return _firstVisibleIndex; }
            set
            {
                // A negative value becomes 0 with no further check.
                if (value < 0)
                {
                    _firstVisibleIndex = 0;
                    return;
                }
                _firstVisibleIndex = value;
                // Steps the index back one at a time through this same setter until the window
                // ends at or before the last item, or the index reaches 0. Example: with 15 items
                // and a 10-row window, setting 8 gives a last index of 17, so it steps down to 5,
                // where the last index is 14.
                if (LastVisibleIndex > _actualChildCount - 1)
                {
                    FirstVisibleIndex--;
                }
            }
        }

        public int LastVisibleIndex
        {
            // Index of the last row in the window. It equals FirstVisibleIndex minus 1 when the
            // window is empty.
            get { return _firstVisibleIndex + _maxVisibleItems - 1; }
        }

        [System.ComponentModel.Browsable(false)]
        internal bool CanScrollLeftOrUp
        {
            get { return (bool)GetValue(CanScrollLeftOrUpProperty); }
            set { SetValue(CanScrollLeftOrUpProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        internal bool CanScrollRightOrDown
        {
            get { return (bool)GetValue(CanScrollRightOrDownProperty); }
            set { SetValue(CanScrollRightOrDownProperty, value); }
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null)
            {
                return;
            }

            // Every action refreshes the count, but only removals, moves and replacements also
            // drop realized containers.
            _actualChildCount = itemsControl.Items.Count;


            switch (args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    {
                        // Drops the generated containers at the changed position so the next
                        // measure regenerates them for the new item order.
                        RemoveInternalChildRange(args.Position.Index, args.ItemUICount);

                        // Pulls the window back so it does not extend past the new end of the
                        // list.
                        while (FirstVisibleIndex > 0 && LastVisibleIndex > itemsControl.Items.Count - 1)
                        {
                            FirstVisibleIndex--;
                        }
                    }
                    break;
            }
        }


        #endregion
        #region MeasureOverride
        protected override Size MeasureOverride(Size availableSize)
        {

            // Kept as the viewport that IScrollInfo reports.
            _viewPort = availableSize;
            return MeasureVertical(availableSize);


        }

        private Size MeasureVertical(Size availableSize)
        {

            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            // With no owner or no items, measure reports zero size and realizes nothing.
            if (itemsControl == null || itemsControl.Items.Count == 0)
            {
                return new Size();
            }


            _maxChildWidthOrHeight = 0;
            
            _actualChildCount = itemsControl.Items.Count;

            // Makes sure a rectangle slot exists for every item index before the loops below write
            // to it.
            EnsureChildRects(_actualChildCount);
            double overallheight = 0;
            double[] itemHeights = new double[itemsControl.Items.Count];

            for (int child = 0; child < itemsControl.Items.Count; child++)
            {
                // Every item must itself be a FrameworkElement. One that is not makes the whole
                // measure return zero size without realizing anything.
                if (!(itemsControl.Items[child] is FrameworkElement))
                {
                    return new Size();
                }

                // Every row gets the same fixed height, so the extent height is the count times
                // 21; for example, 12 items give 252.
                itemHeights[child] = desiredHeight;
                overallheight += itemHeights[child];
            }




            _maxChildWidthOrHeight = availableSize.Width;
            _extent = new Size(_maxChildWidthOrHeight, overallheight);
            bool alreadyround = false;
            // All rows fit, so the window covers every item from index 0 and neither scroll flag
            // is set.
            if (overallheight <= availableSize.Height)
            {
                fitChildrenNoReSizing = true;
                _maxVisibleItems = itemsControl.Items.Count;
                FirstVisibleIndex = 0;

                double y = 0;
                for (int child = 0; child < _actualChildCount; child++)
                {
                    _childRects[child] = new Rect(0, y, _maxChildWidthOrHeight, itemHeights[child]);
                    y += itemHeights[child];
                }

                CanScrollLeftOrUp = false;
                CanScrollRightOrDown = false;
                alreadyround = true;
            }


            if (!alreadyround)
            {
                fitChildrenNoReSizing = false;

                // Otherwise the window holds as many whole rows as fit, capped at the item count.
                // A height of 100 fits 4 rows of 21, so indices 0 to 3 show when the window starts
                // at 0.
                _maxVisibleItems = (int)Math.Floor(availableSize.Height / desiredHeight);
                if (_maxVisibleItems > _actualChildCount)
                {
                    _maxVisibleItems = _actualChildCount;
                }
                double heightOfItemVis = desiredHeight;
                // Reassigning the index to itself reruns the setter's clamp against the new window
                // size and item count.
                FirstVisibleIndex = _firstVisibleIndex;
                overallheight = 0;
                double y = 0;
                // Rebuilds the rectangles and the extent with the same fixed row height as above.
                for (int child = 0; child < _actualChildCount; child++)
                {
                    overallheight += heightOfItemVis;

                    itemHeights[child] = heightOfItemVis;
                    _childRects[child] = new Rect(0, y, _maxChildWidthOrHeight, itemHeights[child]);
                    y += itemHeights[child];
                }
                _extent = new Size(_maxChildWidthOrHeight, overallheight);


                // CanScrollLeftOrUp reports rows below the window, and CanScrollRightOrDown
                // reports rows above it.
                CanScrollLeftOrUp = LastVisibleIndex < (_actualChildCount - 1);
                CanScrollRightOrDown = FirstVisibleIndex > 0;
            }
            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            // Finds where the first visible item falls among the realized containers. An offset of
            // 0 means it is already realized at startPos.Index; otherwise a new container goes
            // right after that realized one.
            GeneratorPosition startPos = generator.GeneratorPositionFromIndex(FirstVisibleIndex);
            int childIndex = (startPos.Offset == 0) ? startPos.Index : startPos.Index + 1;
            // Generation walks forward from the first visible item, and the true argument lets it
            // start at a container that is already realized.
            using (generator.StartAt(startPos, GeneratorDirection.Forward, true))
            {
                for (int itemIndex = FirstVisibleIndex; itemIndex <= LastVisibleIndex; itemIndex++, childIndex++)
                {
                    bool newlyRealized = false;
                    UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;
                    // Only newly created containers are inserted and prepared. Reused ones are
                    // already among the children and are simply measured again.
                    if (newlyRealized)
                    {
                        // Past the end of the children the container is appended; otherwise it is
                        // inserted, which keeps the children in item order.
                        if (childIndex >= children.Count)
                        {
                            AddInternalChild(child);
                        }
                        else
                        {
                            InsertInternalChild(childIndex, child);
                        }
                        generator.PrepareItemContainer(child);
                    }
                    // Each child is measured at exactly its row size.
                    child.Measure(new Size(_maxChildWidthOrHeight, itemHeights[itemIndex]));
                }
            }

            // Discards realized containers outside the new window, so only the visible rows stay
            // as children.
            CleanUpItems();
            // The panel asks for the full available height, however many rows it shows.
            return new Size(_maxChildWidthOrHeight, availableSize.Height);


        }


        #endregion
        #region ArrangeOverride
        protected override Size ArrangeOverride(Size finalSize)
        {
            bool invalidateScrollInfo = false;
            // A changed extent or arrange size leaves the ScrollViewer's cached values out of
            // date, so it is told to query them again.
            if (_oldExtent != _extent)
            {
                _oldExtent = _extent;


                if (_scrollOwner != null)
                {
                    _scrollOwner.InvalidateScrollInfo();
                }

            }

            if (finalSize != _lastSize)
            {
                _lastSize = finalSize;
                if (_scrollOwner != null)
                {
                    _scrollOwner.InvalidateScrollInfo();
                }
            }


            // When the content fits on an axis, any leftover offset on that axis is reset to 0,
            // and a new measure is requested so the window is rebuilt.
            if (_extent.Width <= _viewPort.Width && _offset.X > 0)
            {
                _offset.X = 0;
                _translateTransform.X = 0;
                if (_scrollOwner != null)
                {
                    _scrollOwner.InvalidateScrollInfo();
                }
                invalidateScrollInfo = true;

            }
            if (_extent.Height <= _viewPort.Height && _offset.Y > 0)
            {
                _offset.Y = 0;
                _translateTransform.Y = 0;
                if (_scrollOwner != null)
                {
                    _scrollOwner.InvalidateScrollInfo();
                }
                invalidateScrollInfo = true;
            }

            if (invalidateScrollInfo)
            {
                this.InvalidateMeasure();
            }
            // Each child's generator position gives its item index, which selects the row
            // rectangle computed in measure.
            for (int internalIndex = 0; internalIndex < this.InternalChildren.Count; internalIndex++)
            {
                UIElement child = this.InternalChildren[internalIndex];
                GeneratorPosition childGeneratorPos = new GeneratorPosition(internalIndex, 0);
                int itemIndex = this.ItemContainerGenerator.IndexFromGeneratorPosition(childGeneratorPos);
                if (itemIndex < _childRects.Count)
                {
                    child.Arrange(_childRects[itemIndex]);
                }

            }
            // The offset follows the first visible row rather than the last SetVerticalOffset
            // value. Example: FirstVisibleIndex 3 gives an offset of (0, 63), so the panel shifts
            // up by 63 and row 3 appears at the top.
            if (this.InternalChildren.Count > 0)
            {
                if (FirstVisibleIndex < _childRects.Count)
                {
                    _offset = _childRects[FirstVisibleIndex].TopLeft;
                }

                _translateTransform.X = -_offset.X;
                _translateTransform.Y = -_offset.Y;
            }
            return finalSize;

        }
        #endregion

        #region CustomMethods
        /// <summary>
        /// Walks the children from the end, so removing one does not shift the indices still to be
        /// visited.
        /// </summary>
        void CleanUpItems()
        {
            UIElementCollection children = this.InternalChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            for (int i = children.Count - 1; i >= 0; i--)
            {

                GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);
                // Children that the generator cannot map to an item (index -1) are left in place.
                if (itemIndex != -1)
                {
                    if (itemIndex < FirstVisibleIndex || itemIndex > LastVisibleIndex)
                    {
                        // Removes both the generator's record of the container and the child
                        // itself, so the item counts as unrealized on the next measure.
                        generator.Remove(childGeneratorPos, 1);
                        RemoveInternalChildRange(i, 1);
                    }

                }
            }
        }

        private void EnsureChildRects(int items)
        {
            // Grows in blocks of ten until every index below the requested count has a slot. For
            // example, 23 items on an empty list add 30 rectangles.
            while (items > _childRects.Count)
            {
                for (int i = 0; i < 10; ++i)
                {
                    _childRects.Add(new Rect());
                }
            }
        }
        #endregion

        #region IScrollInfo Members

        /// <summary>
        /// Gets or sets a value that indicates whether the panel can scroll horizontally.
        /// </summary>
        public bool CanHorizontallyScroll
        {
            // This flag and CanVerticallyScroll only store the value the ScrollViewer sets;
            // measure and arrange never read them.
            get
            {
                return _canHScroll;
            }
            set
            {
                _canHScroll = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the panel can scroll vertically.
        /// </summary>
        public bool CanVerticallyScroll
        {
            get
            {
                return _canVScroll;
            }
            set
            {
                _canVScroll = value;
            }
        }

        /// <summary>
        /// Gets the height of the panel's child, or content, area.
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                // After a measure this is the item count times the row height.
                return _extent.Height;
            }
        }

        /// <summary>
        /// Gets the width of the panel's child, or content, area.
        /// </summary>
        public double ExtentWidth
        {
            get
            {
                // Equals the available width from the last measure, which is also the viewport
                // width.
                return _extent.Width;
            }
        }

        /// <summary>
        /// Gets the horizontal offset in the panel's child, or content, area.
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                return _offset.X;
            }
        }

        /// <summary>
        /// Scrolls down within a panel's content by one logical unit.
        /// </summary>
        public void LineDown()
        {
            // Vertical line calls reuse the horizontal ones, and both step by whole rows.
            LineRight();
        }

        /// <summary>
        /// Scrolls left within a panel's content by one logical unit.
        /// </summary>
        public void LineLeft()
        {
            // Needs at least one measured rectangle. The setter clamps the index at 0, and the
            // offset moves by one row height, which SetVerticalOffset clamps before requesting a
            // new measure.
            if (_childRects.Count > 0)
            {
                FirstVisibleIndex -= 1;
                SetVerticalOffset(this.VerticalOffset - _childRects[0].Height);
            }
        }

        /// <summary>
        /// Scrolls right within a panel's content by one logical unit.
        /// </summary>
        public void LineRight()
        {
            if (_childRects.Count > 0)
            {
                FirstVisibleIndex += 1;
                // The setter keeps the window from running past the last item, and the offset
                // grows by one row before SetVerticalOffset clamps it.
                SetVerticalOffset(this.VerticalOffset + _childRects[0].Height);
            }
        }

        /// <summary>
        /// Scrolls up within a panel's content by one logical unit.
        /// </summary>
        public void LineUp()
        {
            LineLeft();
        }

        /// <summary>
        /// Forces content to scroll until the coordinate space of a System.Windows.Media.Visual object is visible.
        /// </summary>
        /// <param name="vs">A System.Windows.Media.Visual object that becomes visible.</param>
        /// <param name="rectangle">A bounding rectangle that identifies the coordinate space to make visible.</param>
        public Rect MakeVisible(System.Windows.Media.Visual vs, Rect rectangle)
        {
            // Returns Rect.Empty in every case, whether or not it scrolled.
            ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
            if (itemsControl == null)
            {
                return Rect.Empty;
            }

            int visualIndex = -1;
            // Items are compared with the visual itself, so this finds only containers that are
            // themselves the items.
            for (int child = 0; child < itemsControl.Items.Count; child++)
            {
                if (vs.Equals(itemsControl.Items[child]))
                {
                    visualIndex = child;
                    break;
                }
            }
            if (visualIndex > -1)
            {
                // An item above the window becomes the first row. An item below it advances the
                // window one row at a time until that item is at or before the last visible row.
                if (visualIndex < FirstVisibleIndex)
                {
                    FirstVisibleIndex = visualIndex;
                }
                else if (visualIndex > LastVisibleIndex)
                {
                    while (visualIndex > LastVisibleIndex)
                    {
                        FirstVisibleIndex += 1;
                    }
                }
                // Lays out again synchronously, so the new window is realized before the method
                // returns.
                this.InvalidateMeasure();
                this.UpdateLayout();
            }
            return Rect.Empty;
        }

        /// <summary>
        /// Scrolls down within a panel's content by one logical unit.
        /// </summary>
        public void MouseWheelDown()
        {
            // Each wheel notch moves one row by reusing the line methods.
            LineDown();
        }

        /// <summary>
        /// Scrolls left within a panel's content by one logical unit.
        /// </summary>
        public void MouseWheelLeft()
        {
            LineLeft();
        }

        /// <summary>
        /// Scrolls right within a panel's content by one logical unit.
        /// </summary>
        public void MouseWheelRight()
        {
            LineRight();
        }

        /// <summary>
        /// Scrolls up within a panel's content by one logical unit.
        /// </summary>
        public void MouseWheelUp()
        {
            LineUp();
        }

        public void PageDown()
        {
        }

        public void PageLeft()
        {
        }

        public void PageRight()
        {
        }

        public void PageUp()
        {
        }


        /// <summary>
        /// Gets or sets a System.Windows.Controls.ScrollViewer element that controls
        /// scrolling behavior.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get
            {
                return _scrollOwner;
            }
            set
            {
                // Set by the ScrollViewer. The Loaded handler reads it, so it must be set before
                // the panel loads for thumb dragging to work.
                _scrollOwner = value;
            }
        }

        /// <summary>
        /// Sets the amount of horizontal offset.
        /// </summary>
        /// <param name="offset">The degree to which content is horizontally offset from the containing viewport.</param>
        public void SetHorizontalOffset(double offset)
        {
            // Clamps to the range from 0 to extent width minus viewport width. Because measure
            // makes the extent width equal to the viewport width, the result after any measure is
            // 0.
            if (offset < 0 || _viewPort.Width >= _extent.Width)
            {
                offset = 0;
            }
            else
            {
                if (offset + _viewPort.Width > _extent.Width)
                {
                    offset = _extent.Width - _viewPort.Width;
                }
            }

            _offset.X = offset;

            if (_scrollOwner != null)
            {
                _scrollOwner.InvalidateScrollInfo();
            }

            _translateTransform.X = -offset;
            // Force us to realize the correct children
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Sets the amount of vertical offset.
        /// </summary>
        /// <param name="offset">The degree to which content is vertically offset from the containing viewport.</param>
        public void SetVerticalOffset(double offset)
        {
            // Clamps to the range from 0 to extent height minus viewport height. Example: an
            // extent of 252, a viewport of 100 and a request of 200 give 152; a negative request,
            // or content that fits, gives 0.
            if (offset < 0 || _viewPort.Height >= _extent.Height)
            {
                offset = 0;
            }
            else
            {
                if (offset + _viewPort.Height > _extent.Height)
                {
                    offset = _extent.Height - _viewPort.Height;
                }
            }

            _offset.Y = offset;

            if (_scrollOwner != null)
            {
                _scrollOwner.InvalidateScrollInfo();
            }

            _translateTransform.Y = -offset;
            // Force us to realize the correct children
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Gets the vertical offset of the scrolled content.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                return _offset.Y;
            }
        }

        /// <summary>
        /// Gets the vertical viewport size.
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                return _viewPort.Height;
            }
        }

        /// <summary>
        /// Gets the horizontal viewport size.
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                return _viewPort.Width;
            }
        }
        #endregion
    }
}
