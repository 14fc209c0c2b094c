/*
 * A WPF tab control whose tabs can be reordered by dragging them inside the template's
 * PART_RightTabPanel. When the control loads, it hooks preview mouse and drag events on that
 * panel. A left-button press records a start point. A move past the system drag threshold starts a
 * blocking DoDragDrop that carries a "RightTabItem" data object. Drag enter, over and leave show,
 * move and remove a translucent preview adorner. When DoDragDrop returns, DragStarted reads static
 * drag state on FileMergeTabItem (dragged tab, drop target, clicked section, neighbour relation,
 * double-click flag) to decide whether and where to reinsert the dragged tab, then clears that
 * state. Four coerced dependency properties bound tab size and remeasure the tab panel when they
 * change, and Home/End jump to the first or last tab.
 */
namespace SyleVia.Tab.FileMerge
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Win32;
    using SyleVia.Tab.Left;
    using SyleVia;
    using System.Windows.Media.Animation;
    using SyleVia.Tab.FileMerge;
    using System.Text.RegularExpressions;
    using System.Windows.Threading;
    using System.ComponentModel;
    using SyleVia.Controls;

    [TemplatePart(Name = "PART_RightTabDropDown", Type = typeof(ToggleButton)  )]
    [TemplatePart(Name = "PART_RightScrollViewer", Type = typeof(ScrollViewer) )]

    public class FileMergeTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Element under the pointer at the left-button press; it later becomes both the
        /// mouse-capture target and the drag source.
        /// </summary>
        private FrameworkElement _dragElement;
        /// <summary>
        /// Press position relative to the main window's content; it is used for the drag threshold
        /// and as the offset for the preview adorner.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// Set on press and cleared on release or when a drag begins, so one press can start at
        /// most one drag.
        /// </summary>
        private bool _isMouseDown;

        /// <summary>
        /// Re-entrancy guard for DragStarted, reset on every exit path that got past it.
        /// </summary>
        private bool OnlyOneDragAllow = false;

        /// <summary>
        /// Layer holding the preview adorner, and the adorner itself; _adorner is null whenever no
        /// preview is shown.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private FileMergeTabItemPreviewAdorner _adorner;

        public static bool IsKeying = false;

        public Controls.Direction KeyingDirection = SyleVia.Controls.Direction.None;

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {

        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        ~FileMergeTabControl()
        {
            this.Dispose(false);
        }

        #endregion

        /// <summary>
        /// Registers the four tab-size bounds, each with OnMinMaxChanged and a coerce callback.
        /// Minimums default to 10 and 18 and maximums to infinity. Overriding DefaultStyleKey makes
        /// the control look up a style keyed on its own type.
        /// </summary>
        static FileMergeTabControl()
        {

            TabItemMinWidthProperty = DependencyProperty.Register("TabItemMinWidth", typeof(double), typeof(FileMergeTabControl), new FrameworkPropertyMetadata((double)10, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMinWidth)));
            TabItemMinHeightProperty = DependencyProperty.Register("TabItemMinHeight", typeof(double), typeof(FileMergeTabControl), new FrameworkPropertyMetadata((double)18, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMinHeight)));

            TabItemMaxWidthProperty = DependencyProperty.Register("TabItemMaxWidth", typeof(double), typeof(FileMergeTabControl), new FrameworkPropertyMetadata((double)double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMaxWidth)));
            TabItemMaxHeightProperty = DependencyProperty.Register("TabItemMaxHeight", typeof(double), typeof(FileMergeTabControl), new FrameworkPropertyMetadata((double)double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMaxHeight)));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FileMergeTabControl), new FrameworkPropertyMetadata(typeof(FileMergeTabControl)));
        }
        public FileMergeTabControl()
        {
            // Handlers are attached on Loaded because the template part they need only exists once
            // the template is applied.
            this.Loaded += FileMergeTabControl_Loaded;
        }

        void FileMergeTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusVisualStyle = null;

            // The template must supply PART_RightTabPanel of this type; otherwise panel is null
            // and the subscriptions below throw.
            VirtualizingFileMergeTabPanel panel = this.Template.FindName("PART_RightTabPanel", this) as VirtualizingFileMergeTabPanel;
            this.Focusable = true;
            this.IsTabStop = false;
            // Each handler is removed before it is added, so a repeated Loaded event does not
            // subscribe twice; removal works with a new delegate because delegates compare by
            // target and method.
            panel.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown);
            panel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown);
            panel.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp);
            panel.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp);
            panel.PreviewMouseMove -= new MouseEventHandler(sv_PreviewMouseMove);
            panel.PreviewMouseMove += new MouseEventHandler(sv_PreviewMouseMove);
            panel.PreviewDrop -= new DragEventHandler(sv_PreviewDrop);
            panel.PreviewDrop += new DragEventHandler(sv_PreviewDrop);
            panel.PreviewDragEnter -= new DragEventHandler(sv_PreviewDragEnter);
            panel.PreviewDragEnter += new DragEventHandler(sv_PreviewDragEnter);
            panel.PreviewDragLeave -= new DragEventHandler(sv_PreviewDragLeave);
            panel.PreviewDragLeave += new DragEventHandler(sv_PreviewDragLeave);
            panel.PreviewDragOver -= new DragEventHandler(sv_PreviewDragOver);
            panel.PreviewDragOver += new DragEventHandler(sv_PreviewDragOver);
        }

        /// <summary>
        /// Rebuilds every tab from the list with none selected, then sizes the tabs in a second
        /// pass once all of them exist.
        /// </summary>
        public void LoadBookList(List<SyleVia.BookData.sdf3423dsfsd> Books)
        {
            this.Items.Clear();
            for (int i = 0; i < Books.Count; i++)
            {
                AddNewItemUIOnly(Books[i].Name, Books[i].ID, false);
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                (this.Items[i] as FileMergeTabItem).UpdateWidth();
            }

            
        }


        /// <summary>
        /// Acts only during a tab drag whose data carries the "RightTabItem" format. It moves the
        /// preview to the drop point minus the press point; for example, a press at (30,5) and a
        /// drop at (130,5) give Left 100.
        /// </summary>
        private void sv_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!FileMergeTabItem.IsDragging)
                return;
            string[] Formats = e.Data.GetFormats();

            bool formatOk = false;
            foreach (string format in Formats)
            {
                if (format.Equals("RightTabItem"))
                {
                    formatOk = true;
                    break;
                }
            }

            if (!formatOk) return;

            Point p = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {
                _adorner.Left = p.X - _startPoint.X;
                _adorner.Top = p.Y - _startPoint.Y;
            }

        }
        /// <summary>
        /// Foreign data is refused with DragDropEffects.None. For tab drags, Left is pinned to 0 so
        /// the preview follows only vertical movement, offset by the press point.
        /// </summary>
        private void sv_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] Formats = e.Data.GetFormats();

            bool formatOk = false;
            foreach (string format in Formats)
            {
                if (format.Equals("RightTabItem"))
                {
                    formatOk = true;
                    break;
                }
            }

            if (!formatOk)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (!FileMergeTabItem.IsDragging)
                return;
            Point p = e.GetPosition(GetTopContainer());
            if (_adorner != null)
            {
                _adorner.Left = 0;
                _adorner.Top = p.Y - _startPoint.Y;
            }
        }
        private void sv_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();
        }
        /// <summary>
        /// Entering the panel rebuilds the preview and marks a tab drag as active.
        /// </summary>
        private void sv_PreviewDragEnter(object sender, DragEventArgs e)
        {
            CreatePreviewAdorner(sender);
            FileMergeTabItem.IsDragging = true;
        }
        /// <summary>
        /// A drag starts only after a press, past the threshold, while a dragged tab is registered,
        /// the pointer is over the control and the left button is still down. Every move over the
        /// control is marked handled, whether or not a drag starts.
        /// </summary>
        private void sv_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown && IsDragEnough(e.GetPosition(GetTopContainer())))
            {
                if (FileMergeTabItem.DraggedCustomTabItem != null && this.IsMouseOver && e.LeftButton == MouseButtonState.Pressed)
                {
                    DragStarted(sender);
                    e.Handled = true;
                }
            } 
            if (!this.IsMouseOver) return;
            e.Handled = true;
        }
        /// <summary>
        /// Clearing the press flag and the dragged tab means a later move without a new press
        /// cannot start a drag.
        /// </summary>
        private void sv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FileMergeTabItem.DraggedCustomTabItem = null;
            _isMouseDown = false;
        }
        private void sv_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragElement = e.Source as FrameworkElement;
            _startPoint = e.GetPosition(GetTopContainer());
            _isMouseDown = true;
        }
        /// <summary>
        /// Compares positions in Items. The result is UpHandNeighbor when the drag-over tab sits
        /// right after the dragged one (indexes 2 and 3) and DownHandNeighbor when it sits right
        /// before (2 and 1). Otherwise, including when either tab is missing, it is None.
        /// </summary>
        public TabItemNeighbors CheckNeighbors(FileMergeTabItem DraggedItem, FileMergeTabItem DragOverItem)
        {
            int draggedIndex = this.Items.IndexOf(DraggedItem);
            int dragOverIndex = this.Items.IndexOf(DragOverItem);

            if (draggedIndex >= 0 && dragOverIndex >= 0)
            {
                if (dragOverIndex == draggedIndex + 1)
                    return TabItemNeighbors.UpHandNeighbor;
                if (dragOverIndex == draggedIndex - 1)
                    return TabItemNeighbors.DownHandNeighbor;
            }
            return TabItemNeighbors.None;
        }

        /// <summary>
        /// Press, move and drag positions are all measured against the main window's content so
        /// they share one coordinate frame; this returns null if that content is not a
        /// FrameworkElement.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return System.Windows.Application.Current.MainWindow.Content as FrameworkElement;
        }
        /// <summary>
        /// True when either axis strictly exceeds the system minimum; for example, with a minimum
        /// of 4, a move of 5 horizontally and 0 vertically counts.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            bool hor = Math.Abs(point.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            bool ver = Math.Abs(point.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance;
            return (hor || ver);
        }

        /// <summary>
        /// Runs the whole drag. DoDragDrop blocks until the drop or cancel, so everything after it
        /// handles the result with the shared static state already set.
        /// </summary>
        private void DragStarted(object uiObject)
        {
            
            // Holding Shift and Ctrl on the same side of the keyboard suppresses the drag.
            if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) || (Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
                return;
            
            if (OnlyOneDragAllow) return;
            OnlyOneDragAllow = true;
            // If the dragged tab already has its own adorner layer, the drag is abandoned and the
            // shared state is reset.
            if (FileMergeTabItem.DraggedCustomTabItem is FileMergeTabItem)
                if ((FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem).adornerLayer != null)
                {
                    FileMergeTabItem.DraggedCustomTabItem = null;
                    OnlyOneDragAllow = false;
                    return;
                }
            _isMouseDown = false;
            Mouse.Capture(_dragElement);
            DataObject dragData = new DataObject("RightTabItem", uiObject);
            // Only the Link effect is offered to drop targets.
            DragDropEffects effects = DragDropEffects.Link;
            DragDrop.DoDragDrop(_dragElement, dragData, effects);

            // Capture is released and the preview is removed before the result is inspected.
            EndDragDrop();

            // No reorder happens when there is no drop target or dragged tab, or when a tab is
            // dropped on itself.
            if (FileMergeTabItem.DropedTabItem == null ||
                FileMergeTabItem.DraggedCustomTabItem == null)
            {
                FileMergeTabItem.DropedTabItem = null;
                FileMergeTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            if (FileMergeTabItem.DropedTabItem == FileMergeTabItem.DraggedCustomTabItem)
            {
                FileMergeTabItem.DropedTabItem = null;
                FileMergeTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            // Dropping on the left section of the next tab, or on the right section of the
            // previous one, would put the tab back where it is. For example, with tabs A B C, A
            // dropped on B's left section gives UpHandNeighbor, so nothing moves.
            if (FileMergeTabItem.tabItemClickedSection == FileMergeTabItemClickedSection.LeftSection && FileMergeTabItem.DragItemRelatedToDropItem == TabItemNeighbors.UpHandNeighbor)
            {
                FileMergeTabItem.DropedTabItem = null;
                FileMergeTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            if (FileMergeTabItem.tabItemClickedSection == FileMergeTabItemClickedSection.RightSection && FileMergeTabItem.DragItemRelatedToDropItem == TabItemNeighbors.DownHandNeighbor)
            {
                FileMergeTabItem.DropedTabItem = null;
                FileMergeTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            // A double-click suppresses reordering.
            if (!FileMergeTabItem.IsDoubleClicked)
            {
                // Tabs are matched by their Tag string (the id). The dragged tab is removed first,
                // so the drop index is found in the shortened list.
                int dropIndex = -1;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if ((this.Items[i] as FileMergeTabItem).Tag.ToString() == (FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem).Tag.ToString())
                    {
                        FileMergeTabItem.DraggedCustomTabItem = this.Items[i] as FileMergeTabItem;
                        this.Items.RemoveAt(i);
                        break;
                    }
                }
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if ((this.Items[i] as FileMergeTabItem).Tag.ToString() == FileMergeTabItem.DropedTabItem.Tag.ToString())
                    {
                        FileMergeTabItem.DropedTabItem = this.Items[i] as FileMergeTabItem;
                        dropIndex = i;
                        break;
                    }
                }
                // A left-section drop inserts before the target and a right-section drop after it.
                // For example, with A B C D and A dropped on C's right section, removing A gives B
                // C D, C is at index 1, and inserting at 2 gives B C A D.
                if (dropIndex >= 0)
                {
                    if (FileMergeTabItem.tabItemClickedSection == FileMergeTabItemClickedSection.LeftSection)
                        this.Items.Insert(dropIndex, FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem);
                    else if (FileMergeTabItem.tabItemClickedSection == FileMergeTabItemClickedSection.RightSection)
                        this.Items.Insert(dropIndex + 1, FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem);

                    // The moved tab is selected, scrolled into view and focused.
                    this.SelectedItem = FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem;
                    VirtualizingFileMergeTabPanel itemsHost = FindVirtualizingTabPanel(this);
                    if (itemsHost != null)
                    {
                        itemsHost.MakeVisible(FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem, Rect.Empty);
                    }
                    (FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem).Focus();
                }
            }
            // Shared static drag state is cleared so the next drag starts fresh.
            OnlyOneDragAllow = false;
            FileMergeTabItem.DraggedCustomTabItem = null;
            FileMergeTabItem.DropedTabItem = null;


            return;

        }
        private void EndDragDrop()
        {
            Mouse.Capture(null);

            RemovePreviewAdorner();
        }
        /// <summary>
        /// Only the named tab panel gets a preview, drawn at 0.65 opacity and only when a dragged
        /// tab exists. Any earlier preview is removed first, so at most one is shown.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            RemovePreviewAdorner();

            FrameworkElement element = sender as FrameworkElement;
            if (element != null && element.Name.Equals("PART_RightTabPanel"))
            {
                _adornerLayer = AdornerLayer.GetAdornerLayer(element);
                if (_adornerLayer != null)
                {
                    if (FileMergeTabItem.DraggedCustomTabItem != null)
                    {
                        _adorner = new FileMergeTabItemPreviewAdorner(
                            FileMergeTabItem.DraggedCustomTabItem as FileMergeTabItem, null, 0.65, _adornerLayer);
                    }
                    if (_adorner != null)
                    {
                        _adornerLayer.Add(_adorner);
                        FileMergeTabItem.IsDragging = true;
                    }
                }
            }
        }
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
        }

        #region Public Properties

        #region TabItemMinWidth Property
        public double TabItemMinWidth
        {
            get
            {
                return (double)GetValue(TabItemMinWidthProperty);
            }
            set
            {
                SetValue(TabItemMinWidthProperty, value);
            }
        }

        public static readonly DependencyProperty TabItemMinWidthProperty;

        /// <summary>
        /// Clamps the minimum into the range from 0 to the current maximum; with a maximum of 80,
        /// 120 becomes 80 and -5 becomes 0.
        /// </summary>
        private static object CoerceMinWidth(DependencyObject d, object value)
        {
            FileMergeTabControl tabControl = (FileMergeTabControl)d;
            double newValue = (double)value;

            // Ensure that the max value is equal or greater than the min value.
            if (newValue > tabControl.TabItemMaxWidth)
            {
                return tabControl.TabItemMaxWidth;
            }
            else
            {
                return (double)value > 0 ? (double)value : 0;
            }
        }
        #endregion

        #region TabItemMinHeight Property
        public double TabItemMinHeight
        {
            get
            {
                return (double)GetValue(TabItemMinHeightProperty);
            }
            set
            {
                SetValue(TabItemMinHeightProperty, value);
            }
        }

        public static readonly DependencyProperty TabItemMinHeightProperty;

        /// <summary>
        /// Same clamp as the width minimum, against TabItemMaxHeight.
        /// </summary>
        private static object CoerceMinHeight(DependencyObject d, object value)
        {
            FileMergeTabControl tabControl = (FileMergeTabControl)d;
            double newValue = (double)value;

            // Ensure that the max value is equal or greater than the min value.
            if (newValue > tabControl.TabItemMaxHeight)
            {
                return tabControl.TabItemMaxHeight;
            }
            else
            {
                return (double)value > 0 ? (double)value : 0;
            }
        }
        #endregion

        #region TabItemMaxWidth Property
        public double TabItemMaxWidth
        {
            get
            {
                return (double)GetValue(TabItemMaxWidthProperty);
            }
            set
            {
                SetValue(TabItemMaxWidthProperty, value);
            }
        }

        public static readonly DependencyProperty TabItemMaxWidthProperty;

        /// <summary>
        /// Raises the maximum to at least the minimum; with a minimum of 10, 5 becomes 10. There is
        /// no upper bound, and the default is infinity.
        /// </summary>
        private static object CoerceMaxWidth(DependencyObject d, object value)
        {
            FileMergeTabControl tabControl = (FileMergeTabControl)d;
            double newValue = (double)value;

            // Ensure that the max value is equal or greater than the min value.
            if (newValue < tabControl.TabItemMinWidth)
            {
                return tabControl.TabItemMinWidth;
            }
            else
            {
                return (double)value;
            }
        }
        #endregion

        #region TabItemMaxHeight Property
        public double TabItemMaxHeight
        {
            get
            {
                return (double)GetValue(TabItemMaxHeightProperty);
            }
            set
            {
                SetValue(TabItemMaxHeightProperty, value);
            }
        }

        public static readonly DependencyProperty TabItemMaxHeightProperty;

        /// <summary>
        /// Same rule as the width maximum, against TabItemMinHeight.
        /// </summary>
        private static object CoerceMaxHeight(DependencyObject d, object value)
        {
            FileMergeTabControl tabControl = (FileMergeTabControl)d;
            double newValue = (double)value;

            // Ensure that the max value is equal or greater than the min value.
            if (newValue < tabControl.TabItemMinHeight)
            {
                return tabControl.TabItemMinHeight;
            }
            else
            {
                return (double)value;
            }
        }
        #endregion

        #region Property Changed Helpers
        /// <summary>
        /// Changes before the template is applied are ignored; afterwards the tab panel is
        /// remeasured so the new bounds take effect.
        /// </summary>
        private static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FileMergeTabControl tabControl = (FileMergeTabControl)d;

            if (tabControl.Template == null)
            {
                return;
            }

            VirtualizingFileMergeTabPanel itemsHost = FileMergeHelper.FindVirtualizingTabPanel(tabControl);
            if (itemsHost != null)
            {
                itemsHost.InvalidateMeasure();
            }
        }
        #endregion
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Builds one tab with a trimmed, non-wrapping TextBlock header and appends it to Items.
        /// The id is stored in Tag, which reordering uses to match tabs, and id must not be null
        /// because Tag.ToString() is called on it.
        /// </summary>
        public void AddNewItemUIOnly(string name, string id, bool isSelected)
        {
            FileMergeTabItem tabItem = new FileMergeTabItem();
            tabItem.TabItemTextBlock = new TextBlock();
            tabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tabItem.TabItemTextBlock.FontSize = 10.3;

            BrushConverter bc = new BrushConverter();
            SolidColorBrush clr = (SolidColorBrush)bc.ConvertFromString("#F6F6F6");
            clr.Freeze();

            // The frozen brush is applied only to the text of a tab created as selected.
            if (isSelected)
                tabItem.TabItemTextBlock.Foreground = clr;

            tabItem.Tag = id;
            tabItem.TabItemTextBlock.Name = tabItem.Tag.ToString();
            tabItem.TabItemTextBlock.Text = name;
            tabItem.Header = tabItem.TabItemTextBlock;

            tabItem.ThisMergeTabControl = this;
            this.Items.Add(tabItem);

            if (isSelected)
            {
                this.SelectedItem = tabItem;
            }
        }


        /// <summary>
        /// FileMergeTabItem instances are used directly as containers; any other item gets wrapped
        /// in a new FileMergeTabItem.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is FileMergeTabItem;
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FileMergeTabItem();
        }
        /// <summary>
        /// Home and End select, scroll to and focus the first or last tab. Other keys, and any case
        /// where focusing fails, fall through to the base handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.Items.Count == 0)
            {
                return;
            }

            FileMergeTabItem item = null;
            switch (e.Key)
            {
             
                case Key.End:
                    item = this.Items[this.Items.Count - 1] as FileMergeTabItem;
                    break;
                case Key.Home:
                    item = this.Items[0] as FileMergeTabItem;
                    break;
            }

            VirtualizingFileMergeTabPanel itemsHost = FileMergeHelper.FindVirtualizingTabPanel(this);
            if (itemsHost != null && item != null)
            {
                itemsHost.MakeVisible(item, Rect.Empty);
                this.SelectedItem = item;

                // If focusing the item failed, then let base try.
                e.Handled = item.Focus();
            }

            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that checks each child before descending into it
        /// and returns the first VirtualizingFileMergeTabPanel found, or null when visual is null
        /// or none exists.
        /// </summary>
        public static VirtualizingFileMergeTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            if (visual == null)
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is VirtualizingFileMergeTabPanel)
                    {
                        return (VirtualizingFileMergeTabPanel)child;
                    }

                    VirtualizingFileMergeTabPanel descendent = FindVirtualizingTabPanel(child);
                    if (descendent != null)
                    {
                        return (VirtualizingFileMergeTabPanel)descendent;
                    }
                }
            }

            return null;
        }



    }
}
