/*
 * Draws a pale two-part vertical bar over a tab item and moves it by adding an offset to its
 * render transform. Setting Top, Left, either edge flag or tOpacity calls UpdatePosition, which
 * adds this adorner to the stored layer if it is not already there and then refreshes the layer.
 * The marker therefore appears on the first such assignment and follows later ones. Detach
 * releases mouse capture and takes the adorner off the layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace SyleVia.Interface.Tab
{
    public class CustomTabInsertAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private bool _reachRightLast;
        private bool _reachLeftFirst;
        private double _top;
        private double _opacity;

        private StackPanel stp = new StackPanel();

        private AdornerLayer _adornerLayer;
        private CustomTabItem _adornedElement;
        private FrameworkElement layerParent;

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

        public bool ReachRightLast
        {
            get { return _reachRightLast; }
            set
            {
                _reachRightLast = value;
                if (_reachRightLast)
                {
                    // Each true assignment moves the marker 4 more units left, and setting false
                    // does not undo it: Left 100 then ReachRightLast = true gives 96.
                    _left -= 4;
                }
                UpdatePosition();
            }
        }

        public bool ReachLeftFirst
        {
            get { return _reachLeftFirst; }
            set
            {
                _reachLeftFirst = value;
                if (_reachLeftFirst)
                {
                    // Mirrors ReachRightLast: each true assignment adds 4 to the offset, so Left 0
                    // becomes 4.
                    _left += 4;
                }
                UpdatePosition();
            }
        }


        public double tOpacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                // The constructor starts Opacity at 0.01, so the marker stays almost invisible
                // until this setter runs.
                this.Opacity = value;
                UpdatePosition();
            }
        }

        public CustomTabInsertAdorner(CustomTabItem adornedElement, double opacity, AdornerLayer layer, FrameworkElement layerParent)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;
            this.layerParent = layerParent;
            stp.Orientation = Orientation.Horizontal;
            Border b0 = new Border();
            Border b1 = new Border();
            // Both heights come from the tab's RenderSize when the adorner is built and do not
            // follow later resizes.
            b0.Height = adornedElement.RenderSize.Height - 4;
            b1.Height = adornedElement.RenderSize.Height - 4;
            b1.Width = 4;
            // The bars sit side by side in the horizontal panel, 5 + 4 = 9 units wide in total,
            // and their rounded top corners meet in the middle.
            b0.Width = 5;
            b0.CornerRadius = new CornerRadius(1,6,0,1);
            b1.CornerRadius = new CornerRadius(6, 1, 1, 0);
            BrushConverter bc = new BrushConverter();
            SolidColorBrush scb = (SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            // Freezing makes the brush immutable, and both borders share it.
            scb.Freeze();
            b1.Background = scb;
            b0.Background = scb;
            stp.Children.Add(b0);
            stp.Children.Add(b1);
            // This panel opacity multiplies with the adorner's own Opacity, so tOpacity = 1 gives
            // an effective 0.4.
            stp.Opacity = 0.4;
            this.Opacity = 0.01;
            _child = stp;
            // The panel becomes the single visual child reported by GetVisualChild and
            // VisualChildrenCount.
            AddVisualChild(stp);
        }

        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                // GetAdorners returns null when the element has no adorners, so an empty array
                // stands in. The reference check below stops this adorner from being added twice.
                Adorner[] adorns = _adornerLayer.GetAdorners(_adornedElement) ?? new Adorner[0];
                if (adorns != null)
                {
                    bool found = false;
                    foreach (Adorner ad in adorns)
                    {
                        if (ad != null && ad == this)
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        _adornerLayer.Add(this);
                    }
                }

                AdornerLayer myadlayer = null;
                try
                {
                    // Any exception from the lookup is ignored. The stored layer is refreshed only
                    // when the element currently has a layer.
                    myadlayer = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch
                {
                }
                if (myadlayer != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            // Desired size is the panel's size, 9 wide by the tab height minus 4.
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index) { return _child; }

        protected override int VisualChildrenCount { get { return 1; } }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation follows the base transform, so Left and Top shift the marker by that
            // many units from its usual position; Left 96 moves it 96 units right.
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }

        public void Detach()
        {
            // Passing null clears mouse capture whichever element holds it.
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }
}
