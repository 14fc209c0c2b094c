/*
 * Shows a translucent, live picture of one or more elements as an adorner over a target element,
 * shifted by a Left/Top offset. The constructor builds one Rectangle child. With a non-empty list,
 * that child paints the list's elements side by side, one element-sized slot each. Otherwise it
 * paints the adorned element itself. Setting Left or Top re-renders the layer so
 * GetDesiredTransform applies the new offset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SyleVia.Interface.Tab
{
    public class CustomTabItemPreviewAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private double _top;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public double Top
        {
            get { return _top; }
            set { _top = value; UpdatePosition(); }
        }

        public double Left
        {
            get { return _left; }
            set { _left = value; UpdatePosition(); }
        }

        /// <summary>
        /// Each slot takes the adorned element's render size, and Stretch is None, so list items
        /// are shown unscaled and clipped to that slot. For three items over a 100×30 element, the
        /// strip is 300×30.
        /// </summary>
        public CustomTabItemPreviewAdorner(UIElement adornedElement, List<UIElement> lst, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
             _adornedElement = adornedElement;
             _adornerLayer = layer;

            if (lst != null && lst.Count > 0)
            {
                System.Windows.Controls.StackPanel g = new System.Windows.Controls.StackPanel();
                g.Orientation = System.Windows.Controls.Orientation.Horizontal;
                g.Width = adornedElement.RenderSize.Width * lst.Count;
                g.Height = adornedElement.RenderSize.Height;

                for (int i = 0; i < lst.Count; i++)
                {
                    Rectangle r1 = new Rectangle();
                    r1.Width = adornedElement.RenderSize.Width;
                    r1.Height = adornedElement.RenderSize.Height;
                    VisualBrush vb = new VisualBrush(lst[i]);
                    vb.Opacity = opacity;
                    vb.Stretch = Stretch.None;
                    r1.Fill = vb;
                    g.Children.Add(r1);
                }

                Rectangle r = new Rectangle();
                r.Width = g.Width;
                r.Height = g.Height;
                VisualBrush brush = new VisualBrush(g);
                // Opacity is applied to each item's brush and again to this outer brush, so items
                // show at its square; 0.6 gives 0.36.
                brush.Opacity = opacity;
                brush.Stretch = Stretch.None;
                r.Fill = brush;
                _child = r;
                AddVisualChild(_child);
            }
            else
            {
                Rectangle rectangle = new Rectangle();
                rectangle.Width = adornedElement.RenderSize.Width;
                rectangle.Height = adornedElement.RenderSize.Height;
                // Without a list, the brush mirrors the adorned element itself, so the preview
                // follows its current appearance.
                VisualBrush brush = new VisualBrush(adornedElement);
                brush.Opacity = opacity;
                brush.Stretch = Stretch.None;
                rectangle.Fill = brush;
                _child = rectangle;
                AddVisualChild(_child);
            }
        }
        /// <summary>
        /// Refreshes only when a layer was given and the element currently has an adorner layer;
        /// unlike the highlight adorner, it does not check IsEnabled.
        /// </summary>
        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                AdornerLayer adl = null;
                try
                {   
                    adl = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch(Exception e) {

                }
                if (adl != null)
                {
                    try
                    {
                        _adornerLayer.Update(_adornedElement);
                    }
                    catch (Exception e) {

                    }
                }
            }
        }

        /// <summary>
        /// The desired size is the child rectangle's fixed width and height set in the constructor.
        /// </summary>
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
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Adds a translation by Left and Top after the base transform, so the preview is drawn at
        /// that offset.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }

        /// <summary>
        /// Releases mouse capture, then removes the adorner from the layer passed to the
        /// constructor.
        /// </summary>
        public void Detach()
        {
            System.Windows.Input.Mouse.Capture(null);

            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }

    }
}
