/*
 * Draws an insertion marker over an adorned element. The marker is a vertical StackPanel of two
 * 2-unit bars as wide as the element, rounded on their outer corners so they form one 4-unit
 * strip. GetDesiredTransform places the marker by translating it by Left and Top. Each position or
 * opacity setter calls UpdatePosition, which adds the adorner to its layer if it is absent and
 * asks the layer to refresh. Detach releases mouse capture and takes the adorner off the layer.
 */
namespace SyleVia.Tab.Left
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Documents;
    using System.Windows.Controls;
    using System.Windows.Input;
    public class LeftTabInsertAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private bool _reachDownLast;
        private bool _reachUpFirst;
        private double _top;
        private double _opacity;
        private StackPanel stp;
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
        /// Setting this to true shifts the marker 4 units left, and ReachUpFirst shifts it 4 units
        /// right. The shift adds up on each true assignment, and setting false does not undo it.
        /// </summary>
        public bool ReachDownLast {
            get { return _reachDownLast; }
            set {
                _reachDownLast = value;
                if (_reachDownLast)
                    _left -= 4;
                UpdatePosition();
            }
        }

        public bool ReachUpFirst {
            get { return _reachUpFirst; }
            set {
                _reachUpFirst = value;
                if (_reachUpFirst)
                    _left += 4;
                UpdatePosition();
            }
        }

        public double tOpacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                this.Opacity = value; // base.Opacity is a double ranged from 0 to 1
                UpdatePosition();
            }
        }

        public LeftTabInsertAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;
            // Bar widths come from the element's RenderSize at construction and do not follow
            // later resizes. The panel's own 0.4 opacity multiplies with the adorner's, which
            // starts at 0.01 until tOpacity is set.
            stp = new StackPanel();
            stp.Orientation = Orientation.Vertical;
            Border bdr1 = new Border();
            Border bdr2 = new Border();

            bdr1.Width = adornedElement.RenderSize.Width;
            bdr2.Width = adornedElement.RenderSize.Width;
            bdr2.Height = 2;
            bdr1.Height = 2;
            bdr1.CornerRadius = new CornerRadius(2, 2, 0, 0);
            bdr2.CornerRadius = new CornerRadius(0, 0, 2, 2);
            BrushConverter bc = new BrushConverter();
            SolidColorBrush scb = (SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            scb.Freeze();
            bdr2.Background = scb;
            bdr1.Background = scb;
            stp.Children.Add(bdr1);
            stp.Children.Add(bdr2);
            stp.Opacity = 0.4;
            this.Opacity = 0.01;
            _child = stp;
            // AddVisualChild registers the panel so the VisualChildrenCount and GetVisualChild
            // overrides below can expose it as the single child.
            AddVisualChild(_child);

            StackPanel.SetZIndex(this, 1000);
        }

        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {

                // Scans the adorners already on the element so this adorner is added to the layer
                // at most once. Any setter can therefore attach it on first use.
                Adorner[] adorners = _adornerLayer.GetAdorners(_adornedElement) ?? new Adorner[0];
                if (adorners != null)
                {
                    bool alreadyThere = false;
                    foreach (Adorner ad in adorners)
                    {
                        if (ad != null && ad == this)
                        {
                            alreadyThere = true;
                        }
                    }
                    if (!alreadyThere)
                        _adornerLayer.Add(this);
                }

                // Update runs only when the element still resolves to an adorner layer. A failed
                // lookup is swallowed and skips the refresh.
                AdornerLayer test = null;
                try
                {
                    test = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch
                {
                }
                if (test != null)
                    _adornerLayer.Update(_adornedElement);
            }

        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner's size is the panel's desired size: two bars of the element's width, 4
            // units high in total.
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
            get
            {
                return 1;
            }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The translation is appended after the layer's own transform, so Left and Top move
            // the marker from its normal place over the element.
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.Left, this.Top));
            return result;
        }

        // Be sure to call this method when the user drags the adorner.
        public void Detach()
        {
            // Mouse.Capture(null) releases capture from whichever element holds it, not only from
            // this adorner.
            Mouse.Capture(null);
            if (_adornerLayer != null)
                _adornerLayer.Remove(this);
        }
    }
}
