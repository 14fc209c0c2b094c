/*
 * Builds a semi-transparent drag preview over a right tab item: one dark rounded label for a
 * single dragged tab, or a horizontal row of labels when more than one right tab is
 * multi-selected. The constructor builds the whole visual tree once and keeps it as the adorner's
 * only visual child. Afterwards, callers move the preview with Left and Top and fade it with
 * tOpacity. Each setter asks the adorner layer to update, and GetDesiredTransform then turns Left
 * and Top into an offset. Detach releases mouse capture and removes the preview from its layer.
 */
using SyleVia.Tab.Right;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Interface.Tab
{
    public class CustomRightTabItemPreviewAdorner : Adorner
    {
        /// <summary>
        /// The one visual child: either the StackPanel of labels or a single label grid; measure,
        /// arrange and visual-child lookup all go through it.
        /// </summary>
        private UIElement _child;
        /// <summary>
        /// Left and top are offsets in pixels from the adorned element's origin, applied in
        /// GetDesiredTransform.
        /// </summary>
        private double _left;
        private double _top;
        private double _opacity;
        /// <summary>
        /// In the multi-select branch this is reassigned for each label, so after construction it
        /// holds only the last grid built.
        /// </summary>
        private Grid AdornerGrid;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public CustomRightTabItemPreviewAdorner(UIElement adornedElement, double opacity, AdornerLayer layer) : base(adornedElement)
        {
            this._adornedElement = adornedElement;
            this._adornerLayer = layer;
            // The row of labels is used only when two or more tabs are multi-selected; otherwise
            // the text of DraggedCustomTabItem is shown.
            if (RightTabItem.MultiSelectedRightItem != null && RightTabItem.MultiSelectedRightItem.Count > 1)
            {
                StackPanel stackPanel = new StackPanel();
                stackPanel.Orientation = Orientation.Horizontal;
                List<string> tabItemNameList = new List<string>();
                var allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allControls == null || allControls.dsfssdf34r23423 == null)
                {
                    return;
                }
                // With five or more selected, the preview is trimmed to the first two matching
                // tabs, a "......" marker and the last two. For example, with 6 selected the
                // matches at positions 0 and 1 are added, then the marker, then positions 4 (6-2)
                // and 5 (6-1), giving 5 entries.
                if (RightTabItem.MultiSelectedRightItem.Count > 4)
                {
                    int tabItemCount = 0;
                    for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
                    {
                        // Five entries means the trimmed list is complete (two names, the marker,
                        // two names), so scanning stops.
                        if (tabItemNameList.Count == 5)
                        {
                            break;
                        }
                        else if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag != null && RightTabItem.MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                        {
                            // Names already in the list are skipped, so two selected tabs with the
                            // same text produce one label and the row can be shorter than five.
                            if (tabItemCount == 0 && !tabItemNameList.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text))
                            {
                                tabItemNameList.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text);
                            }
                            if (tabItemCount == 1 && !tabItemNameList.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text))
                            {
                                tabItemNameList.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text);
                                tabItemNameList.Add("......");
                            }
                            // With exactly 5 selected, positions 3 and 4 are the last two, so the
                            // labels are positions 0, 1, the marker, 3 and 4, and position 2 is
                            // hidden.
                            if (tabItemCount == RightTabItem.MultiSelectedRightItem.Count - 2 || tabItemCount == RightTabItem.MultiSelectedRightItem.Count - 1)
                            {
                                if (!tabItemNameList.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text))
                                {
                                    tabItemNameList.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text);
                                }
                            }
                            ++tabItemCount;
                        }
                    }
                }
                else
                {
                    // With two to four selected, every matching tab is listed in Items order
                    // without de-duplication; the scan stops once the list length equals the
                    // selection count.
                    for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
                    {
                        if (tabItemNameList.Count == RightTabItem.MultiSelectedRightItem.Count)
                        {
                            break;
                        }
                        else if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag != null && RightTabItem.MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                        {
                            tabItemNameList.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).TabItemTextBlock.Text);
                        }
                    }
                }
                // The row is as wide as one tab per label; for example, a 100-pixel tab with 5
                // labels gives a 500-pixel panel.
                stackPanel.Width = adornedElement.RenderSize.Width * tabItemNameList.Count;
                stackPanel.Height = adornedElement.RenderSize.Height;

                for (int i = 0; i < tabItemNameList.Count; i++)
                {
                    // Each label is a grid that stacks an outer dark-gray border, an inner black
                    // border 4 pixels narrower and 2 pixels shorter, and the tab text.
                    this.AdornerGrid = new Grid();
                    Border border = new Border();
                    Border border2 = new Border();
                    border.Width = adornedElement.RenderSize.Width;
                    // The inner border is 4 pixels narrower, which leaves a 2-pixel edge of the
                    // outer border on each side.
                    border2.Width = adornedElement.RenderSize.Width - 4;
                    border2.Height = 20;
                    border.Height = 22;
                    border2.HorizontalAlignment = HorizontalAlignment.Center;
                    border2.VerticalAlignment = VerticalAlignment.Center;
                    border2.Opacity = 0.3;
                    border.Opacity = 0.5;
                    border.CornerRadius = new CornerRadius(1, 8, 1, 1);
                    border2.CornerRadius = new CornerRadius(1, 8, 1, 1);
                    border2.Background = Brushes.Black;
                    border.Background = Brushes.DarkGray;
                    this.AdornerGrid.Children.Add(border);
                    this.AdornerGrid.Children.Add(border2);
                    this.AdornerGrid.Opacity = 0.6;
                    TextBlock textBlock = new TextBlock();
                    textBlock.Text = tabItemNameList[i];
                    textBlock.Foreground = Brushes.White;
                    textBlock.FontSize = 11;
                    // The text is 10 pixels narrower than the tab and starts 4 pixels from the
                    // left, so long names are clipped inside the label.
                    textBlock.Width = adornedElement.RenderSize.Width - 10;
                    textBlock.Height = 16;
                    textBlock.Margin = new Thickness(4, 0, 0, 0);
                    this.AdornerGrid.Children.Add(textBlock);
                    stackPanel.Children.Add(this.AdornerGrid);
                }
                // The preview starts almost invisible; it only becomes readable once tOpacity is
                // assigned.
                this.Opacity = 0.01;
                _child = stackPanel;
                AddVisualChild(_child);
            }
            else
            {
                this.AdornerGrid = new Grid();
                Border border = new Border();
                Border border2 = new Border();
                border.Width = adornedElement.RenderSize.Width;
                border2.Width = adornedElement.RenderSize.Width - 4;
                border2.Height = 20;
                border.Height = 22;
                border2.HorizontalAlignment = HorizontalAlignment.Center;
                border2.VerticalAlignment = VerticalAlignment.Center;
                border2.Opacity = 0.3;
                border.Opacity = 0.5;
                border.CornerRadius = new CornerRadius(1, 8, 1, 1);
                border2.CornerRadius = new CornerRadius(1, 8, 1, 1);
                border2.Background = Brushes.Black;
                border.Background = Brushes.DarkGray;
                this.AdornerGrid.Children.Add(border);
                this.AdornerGrid.Children.Add(border2);
                this.AdornerGrid.Opacity = 0.6;
                TextBlock textBlock = new TextBlock();
                textBlock.Text = (RightTabItem.DraggedCustomTabItem as RightTabItem).TabItemTextBlock.Text;
                textBlock.Foreground = Brushes.White;
                textBlock.FontSize = 11;
                textBlock.Width = adornedElement.RenderSize.Width - 10;
                textBlock.Height = 16;
                textBlock.Margin = new Thickness(4, 0, 0, 0);
                this.AdornerGrid.Children.Add(textBlock);
                this.Opacity = 0.01;
                _child = AdornerGrid;
                AddVisualChild(_child);
            }
            // The high z-index keeps the preview above sibling elements in the adorner layer.
            Panel.SetZIndex(this, 1000);
        }
        public double Top
        {
            get { return _top; }
            set
            {
                _top = value;
                // Position changes only take effect once the layer re-queries GetDesiredTransform,
                // which Update triggers.
                UpdatePosition();
            }
        }

        public double Left
        {
            get { return _left; }
            set
            {
                _left = value;
                UpdatePosition();
            }
        }

        public double tOpacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                // Writes to the real Opacity as well, replacing the near-invisible 0.01 set in the
                // constructor.
                this.Opacity = value;
                UpdatePosition();
            }
        }

        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                // The update is skipped when the adorned element no longer has an adorner layer;
                // any exception from the lookup is swallowed and treated the same way.
                AdornerLayer newParent = null;
                try { newParent = AdornerLayer.GetAdornerLayer(_adornedElement); }
                catch { }
                if (newParent != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }

            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner sizes itself to whatever the child wants, so the multi-select row can
            // extend past the adorned tab's own width.
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because VisualChildrenCount is always 1.
            return _child;
        }

        protected override int VisualChildrenCount { get { return 1; } }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The translation is applied after the base transform, so Left and Top shift the
            // preview relative to where the adorned element is drawn.
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.Left, this.Top));
            return result;
        }

        public void Detach()
        {
            // Mouse capture is released before removal.
            Mouse.Capture(null);
            if (_adornerLayer != null) { _adornerLayer.Remove(this); }
        }
    }
}
