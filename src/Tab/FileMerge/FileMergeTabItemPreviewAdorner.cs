/*
 * Draws a translucent snapshot of an element, or of a list of elements stacked vertically, as an
 * adorner that can be offset by Left and Top. The constructor builds one Rectangle filled with a
 * VisualBrush, and the layout and visual-child overrides expose that single child.
 * GetDesiredTransform adds the offset after the base transform, and setting Left or Top asks the
 * stored layer to update so the new offset is applied. Detach releases mouse capture and removes
 * the adorner from its layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SyleVia.Tab.FileMerge
{
    public class FileMergeTabItemPreviewAdorner : Adorner
    {
        /// <summary>
        /// The single visual child, created in the constructor and returned for every index.
        /// </summary>
        private UIElement _child;
        private double _left;
        private double _top;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public double Top
        {
            get
            {
                return this._top;
            }
            set
            {
                this._top = value;
                this.UpdatePosition();
            }
        }

        public double Left
        {
            get
            {
                return this._left;
            }
            set
            {
                this._left = value;
                this.UpdatePosition();
            }
        }

        public FileMergeTabItemPreviewAdorner(UIElement adornedElement, List<UIElement> lst, double opacity, AdornerLayer layer) : base(adornedElement)
        {
            // The layer is stored here so that UpdatePosition and Detach act on it later.
            _adornedElement = adornedElement;
            _adornerLayer = layer;

            //1、传入了元素列表时
            if (lst != null && lst.Count > 0)
            {
                StackPanel stackpan = new StackPanel();
                stackpan.Orientation = System.Windows.Controls.Orientation.Vertical;
                stackpan.Width = adornedElement.RenderSize.Width;
                // Each listed element gets a slot the size of the adorned element, so 3 elements
                // at 40 px give a 120 px stack.
                stackpan.Height = adornedElement.RenderSize.Height * lst.Count;
                for (int i = 0; i < lst.Count; i++)
                {
                    Rectangle rct = new Rectangle();
                    rct.Width = adornedElement.RenderSize.Width;
                    rct.Height = adornedElement.RenderSize.Height;
                    VisualBrush brush = new VisualBrush(lst[i] as Visual);
                    brush.Opacity = opacity;
                    // Stretch.None draws each snapshot at its natural size rather than scaling it
                    // to the rectangle.
                    brush.Stretch = Stretch.None;
                    rct.Fill = brush;
                    stackpan.Children.Add(rct);
                }

                //创建覆盖的控件
                Rectangle rct2 = new Rectangle();
                rct2.Width = stackpan.Width;
                rct2.Height = stackpan.Height;
                //用堆叠面板的画刷填充矩形
                VisualBrush brush2 = new VisualBrush(stackpan);
                brush2.Opacity = opacity;
                brush2.Stretch = Stretch.None;
                rct2.Fill = brush2;
                _child = rct2;
                AddVisualChild(_child);
            }
            else //2、没有元素列表时
            {
                //用被装饰元素自身的画刷填充矩形
                Rectangle rect = new Rectangle();
                rect.Width = adornedElement.RenderSize.Width;
                rect.Height = adornedElement.RenderSize.Height;
                VisualBrush brush = new VisualBrush(adornedElement as Visual);
                brush.Opacity = opacity;
                brush.Stretch = Stretch.None;
                rect.Fill = brush;
                _child = rect;
                AddVisualChild(_child);
            }
        }

        private void UpdatePosition()
        {
            // This only acts when a layer and an enabled element are set. Update makes the layer
            // re-query GetDesiredTransform, and any exceptions are swallowed.
            if (this._adornerLayer != null && this._adornedElement != null && this._adornedElement.IsEnabled)
            {
                AdornerLayer adornerLayer = null;
                try
                {
                    adornerLayer = AdornerLayer.GetAdornerLayer(this._adornedElement);
                }
                catch { }
                if (adornerLayer != null)
                {
                    try
                    {
                        this._adornerLayer.Update(this._adornedElement);
                    }
                    catch { }
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Layout passes straight through to the one child.
            this._child.Measure(constraint);
            return this._child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this._child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return this._child;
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
            // The offset is applied after the base transform, e.g. Left 10 and Top 25 shift the
            // snapshot 10 px right and 25 px down from the adorned element.
            return new GeneralTransformGroup
            {
                Children =
				{
					base.GetDesiredTransform(transform),
					new TranslateTransform(this.Left, this.Top)
				}
            };
        }

        public void Detach()
        {
            // Releases mouse capture held by any element, then removes this adorner from the
            // stored layer.
            Mouse.Capture(null);
            if (this._adornerLayer != null)
            {
                this._adornerLayer.Remove(this);
            }
        }
    }
}
