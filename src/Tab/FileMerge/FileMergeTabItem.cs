/*
 * Provides the tab items of a merge-tab control. Each item keeps its templated "RightTabBd" border
 * as wide as the tab panel's scroll viewport, colors its header text by selection, removes itself
 * when its close button is clicked, and takes part in drag-to-reorder. Drag state is shared
 * through static fields. A preview mouse down on "TopBdCustomTabItem" records the pressed item as
 * the drag source. While IsDragging is true, entering another item adds one insertion marker to
 * the "PART_RightTabPanel" adorner layer. Drag-over positions and shows or hides that marker by
 * which half of the border the cursor is in. Drop records the target, the half and the neighbor
 * relation, then clears IsDragging and the marker.
 */
using SyleVia.Controls;
using SyleVia.Tab.Left;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace SyleVia.Tab.FileMerge
{
    public class FileMergeTabItem : TabItem,IDisposable
    {
        /// <summary>
        /// Dispose pattern: the finalizer calls Dispose(false) and the public Dispose calls
        /// Dispose(true); the base Dispose(bool) does nothing, so a subclass overrides it to
        /// release what it holds.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
        public void Dispose()
        {
            Dispose(true);
        }
        ~FileMergeTabItem()
        {
            Dispose(false);
        }

        static FileMergeTabItem()
        {
            // The default style key points at this type, so WPF looks up a theme style for
            // FileMergeTabItem instead of TabItem; the named template parts used below
            // (RightTabBd, PART_TabCloseButton) come from that style's template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FileMergeTabItem), new FrameworkPropertyMetadata(typeof(FileMergeTabItem)));
        }

        public FileMergeTabItem()
        {
            this.Loaded += FileMergeTabItem_Loaded;
            this.Unloaded += FileMergeTabItem_Unloaded;
            // AllowDrop must be true for the item to receive the Preview drag and drop events
            // hooked in Loaded.
            this.AllowDrop = true;
        }

        #region TabItemTextBlock

        /// <summary>
        /// Header text element whose Foreground OnSelected and OnUnselected set; it defaults to
        /// null, so it must be assigned before the selection changes.
        /// </summary>
        public static readonly DependencyProperty TabItemTextBlockProperty
            = DependencyProperty.Register("TabItemTextBlock", typeof(TextBlock), typeof(FileMergeTabItem),
                new UIPropertyMetadata(null));

        public TextBlock TabItemTextBlock
        {
            get { return (TextBlock)GetValue(TabItemTextBlockProperty); }
            set { SetValue(TabItemTextBlockProperty, value); }
        }

        #endregion

        /// <summary>
        /// Owning control; it must be assigned before Loaded for width tracking, and must be
        /// non-null for drag-over and drop, which call CheckNeighbors and read Items on it.
        /// </summary>
        public FileMergeTabControl ThisMergeTabControl = null;
        private void FileMergeTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Each handler is removed before it is added because Loaded can fire again when the
            // item re-enters the visual tree; this keeps every handler attached once.
            this.MouseEnter -= new System.Windows.Input.MouseEventHandler(FileMergeTabItem_MouseEnter2);
            this.MouseEnter += new System.Windows.Input.MouseEventHandler(FileMergeTabItem_MouseEnter2);
            this.MouseLeave -= new System.Windows.Input.MouseEventHandler(FileMergeTabItem_MouseLeave2);
            this.MouseLeave += new System.Windows.Input.MouseEventHandler(FileMergeTabItem_MouseLeave2);
            // If the template has no RightTabBd, the width sync below is skipped.
            Border RightTabBd = this.Template.FindName("RightTabBd", this) as Border;

            this.PreviewMouseDown -= FileMergeTabItem_PreviewMouseDown;
            this.PreviewMouseDown += FileMergeTabItem_PreviewMouseDown;
            this.PreviewDragEnter -= FileMergeTabItem_PreviewDragEnter;
            this.PreviewDragEnter += FileMergeTabItem_PreviewDragEnter;
            this.PreviewDragLeave -= FileMergeTabItem_PreviewDragLeave;
            this.PreviewDragLeave += FileMergeTabItem_PreviewDragLeave;
            this.PreviewDragOver -= FileMergeTabItem_PreviewDragOver;
            this.PreviewDragOver += FileMergeTabItem_PreviewDragOver;
            this.PreviewDrop -= FileMergeTabItem_PreviewDrop;
            this.PreviewDrop += FileMergeTabItem_PreviewDrop;
            // With IsTabStop false and no focus visual, keyboard focus does not stop on the item
            // and no focus rectangle is drawn.
            this.IsTabStop = false;
            this.FocusVisualStyle = null;

            if (ThisMergeTabControl != null && RightTabBd != null)
            {
                VirtualizingFileMergeTabPanel thispanel = FileMergeHelper.FindVirtualizingTabPanel(ThisMergeTabControl);
                if (thispanel != null && thispanel.ScrollOwner != null)
                {
                    // The border takes the viewport width, e.g. a 320 px viewport gives a 320 px
                    // border, so each item spans the visible panel width.
                    RightTabBd.Width = thispanel.ScrollOwner.ViewportWidth;
                }

                // LayoutUpdated keeps the width in step when the viewport resizes; Unloaded
                // detaches it.
                ThisMergeTabControl.LayoutUpdated -= FileMergeTabControl_LayoutUpdated;
                ThisMergeTabControl.LayoutUpdated += FileMergeTabControl_LayoutUpdated;
            }
        }



        #region public func
        /// <summary>
        /// 更新宽度
        /// </summary>
        public void UpdateWidth()
        {
            // Performs the same width sync as Loaded and LayoutUpdated, so callers can force it on
            // demand.
            Border RightTabBd = this.Template.FindName("RightTabBd", this) as Border;

            if (ThisMergeTabControl != null && RightTabBd != null)
            {
                VirtualizingFileMergeTabPanel thispanel = FileMergeHelper.FindVirtualizingTabPanel(ThisMergeTabControl);
                if (thispanel != null && thispanel.ScrollOwner != null)
                {
                    RightTabBd.Width = thispanel.ScrollOwner.ViewportWidth;
                }
            }
        }
        #endregion

        #region override functions

        /// <summary>
        /// 切换当前标签时调用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // The brushes are rebuilt on every call: light #F6F6F6 text when IsSelected is true,
            // black otherwise.
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Media.SolidColorBrush activeBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
            activeBrush.Freeze();
            System.Windows.Media.SolidColorBrush deactiveBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#000000");
            activeBrush.Freeze();

            if (this.IsSelected)
            {
                //当前选中为活动状态TabItem
                this.TabItemTextBlock.Foreground = activeBrush;
            }
            else
            {
                this.TabItemTextBlock.Foreground = deactiveBrush;
            }
        }

        /// <summary>
        /// 切换选项卡到不活动状态时调用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            // After unselection IsSelected is false, so this path sets the black brush.
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Media.SolidColorBrush activeBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
            activeBrush.Freeze();
            System.Windows.Media.SolidColorBrush deactiveBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#000000");
            activeBrush.Freeze();

            if (this.IsSelected)
            {

                this.TabItemTextBlock.Foreground = activeBrush;
            }
            else
            {

                this.TabItemTextBlock.Foreground = deactiveBrush;
            }
        }

        /// <summary>
        /// 代码创建时调用，绑定事件在此
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The close button removes this item from the nearest FileMergeTabControl ancestor
            // found in the tree, not from ThisMergeTabControl.
            ButtonBase btnCloseTab = this.Template.FindName("PART_TabCloseButton", this) as ButtonBase;
            if (btnCloseTab != null)
            {
                btnCloseTab.Click += (a, b) =>
                {
                        FileMergeTabControl CurrentControl = FileMergeHelper.FindParentControl<FileMergeTabControl>(this) as FileMergeTabControl;
                        CurrentControl.Items.Remove(this);
                };

            }
        }
        #endregion

        private void FileMergeTabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching here stops the control's layout passes from calling back into an item that
            // has left the tree.
            if (ThisMergeTabControl != null)
            {
                ThisMergeTabControl.LayoutUpdated -= FileMergeTabControl_LayoutUpdated;
            }
        }

        private void FileMergeTabControl_LayoutUpdated(object sender, EventArgs e)
        {
            // This runs on every layout pass and re-reads the current viewport width each time.
            Border RightTabBd = this.Template.FindName("RightTabBd", this) as Border;

            if (ThisMergeTabControl != null && RightTabBd != null)
            {
                VirtualizingFileMergeTabPanel thispanel = FileMergeHelper.FindVirtualizingTabPanel(ThisMergeTabControl);
                if (thispanel != null && thispanel.ScrollOwner != null)
                {
                    RightTabBd.Width = thispanel.ScrollOwner.ViewportWidth;
                }
            }
        }

        #region  DragDrop TabItem

        public static FileMergeTabItem AdornedRightTabItem = null;

        public static bool IsDoubleClicked = false;

        public AdornerLayer adornerLayer = null;
        public RightEditableTextBoxAdorner editableTextBlockAdorner = null;

        /// <summary>
        /// 放置的目标项
        /// </summary>
        public static FileMergeTabItem DropedTabItem = null;
        /// <summary>
        /// 记录当前拖拽项要放置到放置项的上半部分还是下半部分
        /// </summary>
        public static FileMergeTabItemClickedSection tabItemClickedSection;
        /// <summary>
        /// The CheckNeighbors result taken at drop time, describing how the dragged item sits
        /// relative to the drop target.
        /// </summary>
        public static TabItemNeighbors DragItemRelatedToDropItem;



        /// <summary>
        /// These are static, so only one insertion marker exists across all items;
        /// RemoveInsertionAdorner clears both.
        /// </summary>
        private static AdornerLayer _adornerLayer = null;

        private static FileMergeTabInsertAdorner RightTabInsertAdorner = null;
        /// <summary>
        /// 放置需要时间,当2个控件设置了DragDrop.DoDragDrop()的时候,会自动覆盖默认的窗口UI操作,所以需要用标识位来记录
        /// </summary>
        public static bool IsDragging = false;

        /// <summary>
        /// 拖拽的源控件
        /// </summary>
        public static FrameworkElement DraggedCustomTabItem = null;

        /// <summary>
        /// 控件的dragover效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileMergeTabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Only data offering the "RightTabItem" format is accepted; anything else gets
            // DragDropEffects.None and leaves the marker untouched.
            string[] formats = e.Data.GetFormats();
            bool isDragValid = false;
            foreach (string format in formats)
            {
                if (format.Equals("RightTabItem"))
                {
                    isDragValid = true;
                    break;
                }
            }

            if (!isDragValid)
            {
                e.Effects = System.Windows.DragDropEffects.None;
                return;
            }

            if (DraggedCustomTabItem != null && RightTabInsertAdorner != null)
            {
                // Top starts at 5 and is overwritten in both halves below; it stays at 5 only when
                // the cursor is outside the border vertically, and the marker is then nearly
                // hidden.
                RightTabInsertAdorner.Top = 5;
                Border RightTabBd = this.Template.FindName("RightTabBd", this) as Border;
                if (RightTabBd == null) return;
                System.Windows.Point p = Utilities.Utilities.Win32GetCursorPos();
                // The cursor is read in screen coordinates and converted into border-local
                // coordinates, so p.Y runs from 0 at the border's top edge.
                p = RightTabBd.PointFromScreen(p);


                // The relation between the dragged item and this item decides whether the marker
                // shows: opacity 0.01 leaves it in place but nearly invisible.
                TabItemNeighbors thisTabItemNeighbors = this.ThisMergeTabControl.CheckNeighbors(DraggedCustomTabItem as FileMergeTabItem, this);

                //移动到项的上面时
                if (p.Y >= 0 && p.Y <= RightTabBd.ActualHeight / 2)
                {
                    // Upper half, e.g. height 30 and p.Y from 0 to 15. The marker hides for
                    // UpHandNeighbor. It sits at Top 0 on the first item and at -4 on the others,
                    // 4 px above the top edge.
                    if (thisTabItemNeighbors == TabItemNeighbors.UpHandNeighbor)
                    {
                        RightTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        RightTabInsertAdorner.Opacity = 1;
                    }
                    if (this.ThisMergeTabControl.Items.IndexOf(this) == 0)
                    {
                        RightTabInsertAdorner.Top = 0;
                    }
                    else
                    {
                        RightTabInsertAdorner.Top = -4;
                    }
                }
                else if (p.Y > RightTabBd.ActualHeight / 2 && p.Y <= RightTabBd.ActualHeight)
                {
                    // Lower half, e.g. p.Y from 16 to 30 with height 30. The marker hides for
                    // DownHandNeighbor and is placed at ActualHeight - 4, which is 26 here.
                    if (thisTabItemNeighbors == TabItemNeighbors.DownHandNeighbor)
                    {
                        RightTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        RightTabInsertAdorner.Opacity = 1;
                    }
                    if (this.ThisMergeTabControl.Items.IndexOf(this) == this.ThisMergeTabControl.Items.Count - 1)
                    {
                        RightTabInsertAdorner.Top = RightTabBd.ActualHeight - 4;
                    }
                    else
                    {
                        RightTabInsertAdorner.Top = RightTabBd.ActualHeight - 4;
                    }
                }
                else
                {
                    // The cursor is above or below the border, e.g. p.Y -2 or 31, so the marker is
                    // nearly hidden.
                    RightTabInsertAdorner.Opacity = 0.01;
                }
            }
        }

        /// <summary>
        /// 控件的Drop效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileMergeTabItem_PreviewDrop(object sender, DragEventArgs e)
        {
            // The same "RightTabItem" format filter as drag-over.
            string[] formats = e.Data.GetFormats();
            bool isDragValid = false;
            foreach (string format in formats)
            {
                if (format.Equals("RightTabItem"))
                {
                    isDragValid = true;
                    break;
                }
            }

            if (!isDragValid)
            {
                e.Effects = System.Windows.DragDropEffects.None;
                return;
            }

            //this是要被放置的Tabitem，DraggedCustomTabItem是放置的Tabitem
            if (DraggedCustomTabItem != null && IsDragging == true)
            {
                // The target is recorded before the bounds checks, so it stays set even when the
                // drop falls outside the border and the method returns early.
                DropedTabItem = this;

                //获取鼠标位置
                System.Windows.Point p = Utilities.Utilities.Win32GetCursorPos();
                Border RightTabBd = this.Template.FindName("RightTabBd", this) as Border;
                p = RightTabBd.PointFromScreen(p);
                // A drop outside the border's width or height returns without recording a section
                // or clearing IsDragging.
                if (p.X < 0 || p.X > RightTabBd.ActualWidth)
                {
                    return;
                }
                if (p.Y < 0 || p.Y > RightTabBd.ActualHeight)
                {
                    return;
                }

                // The drop result is stored in the static fields and left set after this handler
                // returns.
                DragItemRelatedToDropItem = this.ThisMergeTabControl.CheckNeighbors(DraggedCustomTabItem as FileMergeTabItem, this);
                // Upper half maps to LeftSection and lower half to RightSection, e.g. with height
                // 30, p.Y 15 gives LeftSection and 16 gives RightSection.
                if (p.Y <= RightTabBd.ActualHeight / 2)
                {
                    tabItemClickedSection = FileMergeTabItemClickedSection.LeftSection;
                }
                else
                {
                    tabItemClickedSection = FileMergeTabItemClickedSection.RightSection;
                }

                // The drag ends here: IsDragging is cleared and the marker is removed.
                IsDragging = false;
                RemoveInsertionAdorner();
                return;
            }
        }

        /// <summary>
        /// 控件的DragLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileMergeTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            // Leaving an item removes the shared marker; entering the next item creates a new one.
            RemoveInsertionAdorner();
        }

        /// <summary>
        /// 控件DragEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileMergeTabItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            //判断插入标记线
            if (IsDragging == true && DraggedCustomTabItem != this && DraggedCustomTabItem is FileMergeTabItem)
            {
                // A marker is only made while a drag is running, on an item other than the dragged
                // one, and only when the dragged item is a FileMergeTabItem.
                CreateInsertionAdorner(sender);
            }
        }

        /// <summary>
        /// 创建插入标记线
        /// </summary>
        /// <param name="sender"></param>
        private void CreateInsertionAdorner(object sender)
        {
            RemoveInsertionAdorner();  //移除现有的装饰
            FrameworkElement obj = sender as FrameworkElement;

            // The walk climbs visual parents until it reaches the element named
            // "PART_RightTabPanel"; if none is found, no marker is created.
            while (obj != null && !obj.Name.Equals("PART_RightTabPanel"))
            {
                obj = System.Windows.Media.VisualTreeHelper.GetParent(obj) as FrameworkElement;
            }
            if (obj == null) return;
            if (!obj.Name.Equals("PART_RightTabPanel")) return;

            // GetAdornerLayer returns null when no adorner decorator sits above the panel, and
            // nothing is then added.
            _adornerLayer = AdornerLayer.GetAdornerLayer(obj as Visual);
            if (_adornerLayer != null)
            {
                // The marker adorns this item but is placed in the panel's layer.
                RightTabInsertAdorner = new FileMergeTabInsertAdorner(this, 0.35, _adornerLayer);
                if (RightTabInsertAdorner != null)
                {
                    _adornerLayer.Add(RightTabInsertAdorner);
                }
            }
        }

        /// <summary>
        /// AR:移除插入标记线
        /// </summary>
        private void RemoveInsertionAdorner()
        {
            if (_adornerLayer != null)
            {
                // Insert adorners attached to this item are removed first. The static marker,
                // which may belong to another item, is then removed, and both statics end up null
                // even when nothing existed.
                Adorner[] ads = _adornerLayer.GetAdorners(this);
                if (ads != null)
                {
                    foreach (Adorner ad in ads)
                    {
                        if (ad != null && ad is FileMergeTabInsertAdorner)
                        {
                            _adornerLayer.Remove(ad);
                        }
                    }
                }
            }

            if (RightTabInsertAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(RightTabInsertAdorner);
                RightTabInsertAdorner = null;
                _adornerLayer = null;
            }
            RightTabInsertAdorner = null;
            _adornerLayer = null;


        }

        /// <summary>
        /// AR:比拖拽事件优先立刻响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileMergeTabItem_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A preview (tunneling) mouse down runs before child handlers. The press marks this
            // item as the drag source when the pressed element is named "TopBdCustomTabItem" or
            // contains a descendant with that name.
            Visual visual = e.OriginalSource as Visual;
            FrameworkElement ele = null;
            if (visual != null)
            {
                ele = visual as FrameworkElement;
                if (IsChildName(ele, "TopBdCustomTabItem"))
                {
                    DraggedCustomTabItem = sender as FrameworkElement;
                }
            }
        }

        /// <summary>
        /// This is a depth-first search from obj down the visual tree. It returns false for null,
        /// and children that are not FrameworkElements are skipped together with their descendants.
        /// </summary>
        private bool IsChildName(FrameworkElement obj, string name)//判断obj下属视觉树下是否有目标子元素
        {

            FrameworkElement childEle = null;
            if (obj != null)
            {
                childEle = obj;
                if (obj.Name.Equals(name))
                {
                    return true;
                }
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(childEle); i++)
                {
                    FrameworkElement childObj = System.Windows.Media.VisualTreeHelper.GetChild(childEle, i) as FrameworkElement;
                    if (childObj != null && IsChildName(childObj, name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        private void FileMergeTabItem_MouseLeave2(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the item clears the tooltip set on enter.
            this.ToolTip = null;
        }

        private void FileMergeTabItem_MouseEnter2(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The IsMouseOver check skips setting the tooltip when the pointer is no longer over
            // the item; otherwise the localized reorder hint is shown.
            if (!this.IsMouseOver)
                return;

            this.ToolTip = SyleVia.Resources.Languages.Strings.DragToReorder;
        }
    }
}
