/*
 * Shows a semi-transparent snapshot on an adorner layer over an element. The snapshot is either a
 * vertical stack of the given elements, one element-sized row each, or the adorned element itself.
 * Left and Top offset the picture through GetDesiredTransform, each change asks the layer to
 * update, and Detach removes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SyleVia.Tab.Right
{
    public class RightTabItemPreviewAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private double _top;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public double Top
        {
            get { return _top; }
            set
            {
                _top = value;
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

        /// <summary>
        /// With a non-empty list, each element is painted by its own VisualBrush into an
        /// element-sized rectangle, the rectangles are stacked vertically, and the stack is painted
        /// by one more VisualBrush. A 120 × 30 element with three list entries gives a 120 × 90
        /// picture.
        /// </summary>
        public RightTabItemPreviewAdorner(UIElement adornedElement, List<UIElement> lst, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;

            if (lst != null && lst.Count > 0)
            {
                StackPanel panel = new StackPanel();
                panel.Orientation = Orientation.Vertical;
                panel.Width = adornedElement.RenderSize.Width;
                panel.Height = adornedElement.RenderSize.Height * lst.Count;

                for (int i = 0; i < lst.Count; i++)
                {
                    Rectangle tempRec = new Rectangle();
                    tempRec.Width = adornedElement.RenderSize.Width;
                    tempRec.Height = adornedElement.RenderSize.Height;

                    // Opacity is applied to each row's brush and again to the outer brush, so the
                    // rows show at its square: 0.5 gives 0.25.
                    VisualBrush tempVisBrush = new VisualBrush(lst[i]);
                    tempVisBrush.Opacity = opacity;
                    // Stretch.None draws each element at its own size instead of scaling it to fit
                    // the rectangle.
                    tempVisBrush.Stretch = Stretch.None;
                    tempRec.Fill = tempVisBrush;

                    panel.Children.Add(tempRec);
                }

                Rectangle rec = new Rectangle();
                rec.Width = panel.Width;
                rec.Height = panel.Height;

                VisualBrush brush = new VisualBrush(panel);
                brush.Opacity = opacity;
                brush.Stretch = Stretch.None;

                rec.Fill = brush;
                _child = rec;
                AddVisualChild(_child);
            }
            else
            {
                // A null or empty list falls back to a single rectangle painted from the adorned
                // element itself. A VisualBrush follows its source, so this copy changes along
                // with the element.
                Rectangle rec = new Rectangle();
                rec.Width = adornedElement.RenderSize.Width;
                rec.Height = adornedElement.RenderSize.Height;

                VisualBrush brush = new VisualBrush(adornedElement);
                brush.Opacity = opacity;
                brush.Stretch = Stretch.None;

                rec.Fill = brush;
                _child = rec;
                AddVisualChild(_child);
            }
        }

        /// <summary>
        /// Asks the layer to re-lay out the adorned element's adorners so a new Left or Top
        /// applies. It is skipped when the element is disabled or has no adorner layer, and
        /// exceptions are ignored.
        /// </summary>
        private void UpdatePosition()
        {
            if (_adornerLayer != null && _adornedElement != null && _adornedElement.IsEnabled)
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
                    try
                    {
                        _adornerLayer.Update(_adornedElement);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// The rectangle's set width and height, limited by the constraint, become the adorner's
        /// size.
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

        /// <summary>
        /// There is exactly one visual child, so the index is ignored.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Appends a translation by Left and Top after the base placement on the element.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            List<GeneralTransform> collection = new List<GeneralTransform>()
            {
                base.GetDesiredTransform(transform),
                new TranslateTransform(Left, Top)
            };
            result.Children = new GeneralTransformCollection(collection);
            return result;
        }

        /// <summary>
        /// Releases mouse capture held by any element, then removes the preview from the layer
        /// passed to the constructor.
        /// </summary>
        public void Detach()
        {
            Mouse.Capture(null);
            if (_adornerLayer != null)
                _adornerLayer.Remove(this);
        }
    }
}
