/*
 * Builds the drag preview for tab items. With more than one entry in MultiSelectedCustomItem, it
 * stacks one labeled row per selected tab, taking the texts in the order of the items in the list
 * held by allControls; otherwise it shows one row labeled with DraggedCustomTabItem's text. More
 * than four selections are summarized as the first two texts, a "......" row and the last two. The
 * adorner starts at opacity 0.01, so tOpacity is the way to make it visible, and Detach releases
 * mouse capture and removes it from the given layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;

namespace SyleVia.Tab.Left
{
    public class LeftCustomTabItemPreviewAdorner : Adorner
    {
        /// <summary>
        /// Root visual: the row stack for a multi-selection, or a single row grid.
        /// </summary>
        private UIElement _child;
        private double _left;
        private double _top;
        private double _opacity;
        /// <summary>
        /// Refers to the last row grid the constructor built.
        /// </summary>
        Grid AdornerGrid;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public double Top
        {
            get { return _top; }
            set { _top = value; this.UpdatePosition(); }
        }

        public double Left
        {
            get { return _left; }
            set { _left = value; this.UpdatePosition(); }
        }

        public double tOpacity
        {
            get { return _opacity; }
            set { _opacity = value; this.Opacity = value; this.UpdatePosition(); }
        }

        public LeftCustomTabItemPreviewAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {

            _adornedElement = adornedElement;
            _adornerLayer = layer;

            // The multi-row path runs only when more than one item is selected.
            if (SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem != null 
                && SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count > 1)
            {

                
                StackPanel stpForAdorner = new StackPanel();
                stpForAdorner.Orientation = Orientation.Vertical;

                // Row texts in display order.
                List<string> stlstItems = new List<string>();

                fdserwezdsfe allControlsHolder = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;

                // Without the main window's holder or its list, the constructor stops here, with
                // no child visual built and no z-index set.
                if (allControlsHolder == null || allControlsHolder.saddasdweqwewqeqwe == null)
                {
                    return;
                }

                // Five or more selections are summarized instead of listed in full.
                if (SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count > 4)
                {
                    int actItems = 0;
                    for (int itemIndex = 0; itemIndex < allControlsHolder.saddasdweqwewqeqwe.Items.Count; itemIndex++)
                    {
                        // Stops once five texts are collected: the first two, the ellipsis and the
                        // last two.
                        if (stlstItems.Count == 5)
                        {
                            break;
                        }
                        // An item matches when the string form of its Tag is in
                        // MultiSelectedCustomItem. actItems counts the matches in item order.
                        if ((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).Tag != null
                            && SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Contains((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString()))
                        {
                            if (actItems == 0)
                            {
                                // Each summary step skips a text that is already listed. If the
                                // second match repeats the first text, its "......" row is skipped
                                // along with it.
                                if (!stlstItems.Contains((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text))
                                {
                                    stlstItems.Add((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text);
                                }
                            }
                            if (actItems == 1)
                            {
                                if (!stlstItems.Contains((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text))
                                {
                                    stlstItems.Add((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text);
                                    stlstItems.Add("......");
                                }
                            }
                            
                            // The last two matches by count complete the summary. Example: with 7
                            // selected, matches 0 and 1 give A, B and "......", and matches 5 and
                            // 6 add F and G, making five rows.
                            if (actItems == SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count - 2
                            || actItems == SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count - 1)
                            {
                                if (!stlstItems.Contains((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text))
                                {
                                    stlstItems.Add((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text);
                                }
                            }
                            actItems += 1;
                        }
                    }
                }
                else
                {
                    // Two to four selections list every matching text in item order, stopping at
                    // one text per selected entry. No duplicate check applies on this path.
                    for (int itemIndex = 0; itemIndex < allControlsHolder.saddasdweqwewqeqwe.Items.Count; itemIndex++)
                    {
                        if (stlstItems.Count == SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count)
                        {
                            break;
                        }
                        if ((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).Tag != null
                            && SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Contains((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString()))
                        {
                            stlstItems.Add((allControlsHolder.saddasdweqwewqeqwe.Items[itemIndex] as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text);
                        }
                    }
                }



                stpForAdorner.Width = adornedElement.RenderSize.Width ;
                // The stack is one element height per row, while each row's borders have fixed
                // heights of 22 and 20.
                stpForAdorner.Height = adornedElement.RenderSize.Height * stlstItems.Count;

                for (int index = 0; index < stlstItems.Count; index++)
                {
                    AdornerGrid = new Grid();
                    Border AdornerBorder = new Border();
                    Border AdornerBorderForeGround = new Border();
                    AdornerBorder.Width = adornedElement.RenderSize.Width;
                    AdornerBorderForeGround.Width = adornedElement.RenderSize.Width - 4;
                    // The inner border is 2 shorter and 4 narrower than the outer one and is
                    // centered over it.
                    AdornerBorderForeGround.Height = 20;
                    AdornerBorder.Height = 22;
                    AdornerBorderForeGround.HorizontalAlignment = HorizontalAlignment.Center;
                    AdornerBorderForeGround.VerticalAlignment = VerticalAlignment.Center;
                    AdornerBorderForeGround.Opacity = 0.3;
                    AdornerBorder.Opacity = 0.5;
                    AdornerBorder.CornerRadius = new CornerRadius(1, 8, 1, 1);
                    AdornerBorderForeGround.CornerRadius = new CornerRadius(1, 8, 1, 1);
                    AdornerBorderForeGround.Background = Brushes.Black;
                    AdornerBorder.Background = Brushes.DarkGray;

                    AdornerGrid.Children.Add(AdornerBorder);
                    AdornerGrid.Children.Add(AdornerBorderForeGround);
                    AdornerGrid.Opacity = 0.6;

                    TextBlock AdornerTb = new TextBlock();
                    AdornerTb.Text = stlstItems[index];
                    AdornerTb.Foreground = Brushes.White;
                    AdornerTb.FontSize = 11;
                    // The label is 10 narrower than the element and has a 4-unit left margin, so
                    // it fits inside the row.
                    AdornerTb.Width = adornedElement.RenderSize.Width - 10;
                    AdornerTb.Height = 16;
                    AdornerTb.Margin = new Thickness(4, 0, 0, 0);
                    AdornerGrid.Children.Add(AdornerTb);



                    stpForAdorner.Children.Add(AdornerGrid);
                }
                // The adorner's 0.01 opacity multiplies with the row opacities, leaving the
                // preview nearly invisible until tOpacity raises it.
                this.Opacity = 0.01;
                _child = stpForAdorner;
                AddVisualChild(_child);
            }
            else
            {





                AdornerGrid = new Grid();
                Border AdornerBorder = new Border();
                Border AdornerBorderForeGround = new Border();
                AdornerBorder.Width = adornedElement.RenderSize.Width;
                AdornerBorderForeGround.Width = adornedElement.RenderSize.Width - 4;
                AdornerBorderForeGround.Height = 20;
                AdornerBorder.Height = 22;
                AdornerBorderForeGround.HorizontalAlignment = HorizontalAlignment.Center;
                AdornerBorderForeGround.VerticalAlignment = VerticalAlignment.Center;
                AdornerBorderForeGround.Opacity = 0.3;
                AdornerBorder.Opacity = 0.5;
                AdornerBorder.CornerRadius = new CornerRadius(1, 8, 1, 1);
                AdornerBorderForeGround.CornerRadius = new CornerRadius(1, 8, 1, 1);
                AdornerBorderForeGround.Background = Brushes.Black;
                AdornerBorder.Background = Brushes.DarkGray;

                AdornerGrid.Children.Add(AdornerBorder);
                AdornerGrid.Children.Add(AdornerBorderForeGround);
                AdornerGrid.Opacity = 0.6;

                TextBlock AdornerTb = new TextBlock();
                // The single-row path labels the row with the dragged tab's text, after casting
                // DraggedCustomTabItem to CustomTabItem.
                AdornerTb.Text = (SyleVia.Interface.Tab.CustomTabItem.DraggedCustomTabItem as SyleVia.Interface.Tab.CustomTabItem).TabItemTextBlock.Text;
                AdornerTb.Foreground = Brushes.White;
                AdornerTb.FontSize = 11;
                AdornerTb.Width = adornedElement.RenderSize.Width - 10;
                AdornerTb.Height = 16;
                AdornerTb.Margin = new Thickness(4, 0, 0, 0);
                AdornerGrid.Children.Add(AdornerTb);
                this.Opacity = 0.01;
                _child = AdornerGrid;
                AddVisualChild(_child);
            }

            
            Panel.SetZIndex(this, 1000);


        }

        private void UpdatePosition()
        {

            // Updates placement only while the adorned element still has an adorner layer. An
            // exception from the lookup is treated as no layer.
            if (_adornerLayer != null)
            {
                AdornerLayer parent = null;
                try
                {
                    parent = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch
                {
                }
                if (parent != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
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
            // Returns the one child for any index.
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The layer's transform comes first, then the Left and Top offset, so the preview
            // follows those values relative to the adorned element.
            GeneralTransformGroup result = new GeneralTransformGroup() { Children = { base.GetDesiredTransform(transform), new TranslateTransform(this.Left, this.Top) } };

            return result;
        }

        public void Detach()
        {
            // Releases mouse capture, then removes the adorner from the layer given at
            // construction.
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }

}
