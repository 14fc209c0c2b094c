/*
 * Draws a translucent rounded box the size of the adorned element as an insertion preview, moved
 * by Left and Top through GetDesiredTransform. The constructor builds the visual but does not add
 * the adorner to any layer. Setting Left, Top or tOpacity asks the given layer to refresh
 * placement, and Detach releases mouse capture and removes the adorner from that layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;

namespace SyleVia.Tab.Left
{
    public class LeftCustomTabItemInsertPreviewAdorner : Adorner
    {
        /// <summary>
        /// Sole visual child: a grid holding a background border with a smaller dark border over
        /// it.
        /// </summary>
        private UIElement _child;
        private double _left;
        private double _top;
        private double _opacity;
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

        public LeftCustomTabItemInsertPreviewAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {

            _adornedElement = adornedElement;
            _adornerLayer = layer;

            AdornerGrid = new Grid();
            Border AdornerBorder = new Border();
            Border AdornerBorderForeGround = new Border();
            AdornerBorder.Width = adornedElement.RenderSize.Width;
            // The inner border is 4 smaller in each direction and centered, leaving a 2-unit rim
            // of the outer border visible.
            AdornerBorderForeGround.Width = adornedElement.RenderSize.Width - 4;
            AdornerBorderForeGround.Height = adornedElement.RenderSize.Height - 4;
            AdornerBorder.Height = adornedElement.RenderSize.Height;
            AdornerBorderForeGround.HorizontalAlignment = HorizontalAlignment.Center;
            AdornerBorderForeGround.VerticalAlignment = VerticalAlignment.Center;
            AdornerBorderForeGround.Opacity = 0.8;
            AdornerBorder.Opacity = 0.8;
            AdornerBorder.CornerRadius = new CornerRadius(1, 8, 1, 1);
            AdornerBorderForeGround.CornerRadius = new CornerRadius(1, 8, 1, 1);
            // The brush is parsed from a hex string and frozen, which makes it read-only.
            BrushConverter BrushConv = new BrushConverter();
            SolidColorBrush backgroundBrush = (SolidColorBrush)BrushConv.ConvertFromString("#E8FDF9");
            backgroundBrush.Freeze();
            AdornerBorderForeGround.Background = Brushes.Black;
            AdornerBorder.Background = backgroundBrush;

            AdornerGrid.Children.Add(AdornerBorder);
            AdornerGrid.Children.Add(AdornerBorderForeGround);
            // Opacities multiply: 0.8 on each border, 0.4 on the grid and 0.5 on the adorner leave
            // each border about 16 percent opaque.
            AdornerGrid.Opacity = 0.4;
            this.Opacity = 0.5;
            _child = AdornerGrid;
            AddVisualChild(_child);
            Panel.SetZIndex(this, 1000);


        }

        private void UpdatePosition()
        {

            // Refreshes only while the adorned element still has an adorner layer. A failed lookup
            // counts as having none.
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
            // The index is ignored because there is only ever one child.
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
            // Applies the layer's own transform first, then shifts by Left and Top relative to the
            // adorned element.
            GeneralTransformGroup result = new GeneralTransformGroup() { Children = { base.GetDesiredTransform(transform), new TranslateTransform(this.Left, this.Top) } };

            return result;
        }

        public void Detach()
        {
            // Releases any mouse capture before leaving the layer.
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }
}
