/*
 * Draws a faint two-strip bar in an adorner layer over the adorned element, moved by an offset.
 * The bar is two 2-pixel borders stacked vertically, the top one with rounded upper corners and
 * the lower one with rounded lower corners. Each setter stores its value and calls UpdatePosition,
 * which adds this adorner to the layer if it is absent and asks the layer to update.
 * GetDesiredTransform then shifts the bar by Left and Top. Detach releases mouse capture and takes
 * the adorner off the layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Tab.Right
{
    public class RightTabInsertAdorner : Adorner
    {

        #region UIElement
        //因为你调用AdornerLayer.Add()方法时传入的参数，你描画的是UIElement，而不是Adorner
        private UIElement _child;
        private double _left;
        private bool _reachDownLast;
        private bool _reachUpFirst;
        private double _top;
        private double _opacity;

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
        public bool ReachDownLast
        {
            get { return _reachDownLast; }
            set
            {
                _reachDownLast = value;
                // Each set to true moves _left 4 left, and setting false does not undo it, so two
                // true sets move it 8. For example, Left 100 becomes 96.
                if (_reachDownLast) _left -= 4;
                UpdatePosition();
            }
        }
        public bool ReachUpFirst
        {
            get { return _reachUpFirst; }
            set
            {
                _reachUpFirst = value;
                // This is the mirror of ReachDownLast: each set to true moves _left 4 right, and
                // it is never reversed.
                if (_reachUpFirst) _left += 4;
                UpdatePosition();
            }
        }
        public double tOpacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                // The constructor starts Opacity at 0.01, so the bar is almost invisible until
                // this is set.
                this.Opacity = value;
                UpdatePosition();
            }
        }
        private StackPanel stp;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;
        public RightTabInsertAdorner(UIElement adornedElement, double opacity, AdornerLayer layer) : base(adornedElement)
        {
            this._adornedElement = adornedElement;
            this._adornerLayer = layer;

            stp = new StackPanel();
            stp.Orientation = System.Windows.Controls.Orientation.Vertical;
            Border k = new Border();
            Border k1 = new Border();
            // The width is read from RenderSize only here, so later resizes of the element are not
            // followed.
            k.Width = adornedElement.RenderSize.Width; k1.Width=adornedElement.RenderSize.Width;
            k1.Height = 2; k.Height = 2;
            k.CornerRadius = new CornerRadius(2, 2, 0, 0); k1.CornerRadius=new CornerRadius(0,0,2,2);
            
            System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
            var brush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            // One frozen brush is shared by both strips.
            brush.Freeze();
            k1.Background = brush; k.Background = brush;
            stp.Children.Add(k); stp.Children.Add(k1);
            // Opacities multiply, so the bar shows at 0.4 times the adorner's own Opacity.
            stp.Opacity = 0.4;
            this.Opacity = 0.01;
            _child = stp;
            // Registering stp as a visual child is what lets GetVisualChild and
            // VisualChildrenCount expose it for rendering.
            AddVisualChild(_child);
            Panel.SetZIndex(this, 1000);
        }

        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                // GetAdorners returns null when the element has no adorners, so an empty array is
                // used instead.
                var ar = _adornerLayer.GetAdorners(_adornedElement) ?? new Adorner[0];
                if (ar != null)
                {
                    bool o = false;
                    foreach (Adorner a in ar)
                    {
                        if (a != null && a == (Adorner)this)
                        {
                            o = true;
                        }
                    }
                    // The adorner is added only when absent, so repeated setter calls never add it
                    // twice.
                    if (!o) { _adornerLayer.Add(this); }
                }
                AdornerLayer p = null;
                try
                {
                    p = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch { }
                if (p != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            // The result is the element's width by 4 high, the two 2-pixel strips.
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

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation comes after the base transform, so Left 96 and Top 20 move the bar
            // 96 right and 20 down from its normal place.
            result.Children.Add(new TranslateTransform(this.Left, this.Top));
            return result;
        }

        public void Detach()
        {
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                //不释放鼠标焦点，会导致禁用掉窗体拖动
                _adornerLayer.Remove(this);
            }
        }
        #endregion
    }
}
