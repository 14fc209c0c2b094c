/*
 * A faint insertion marker drawn as an adorner: two 2-pixel bars stacked in one StackPanel child,
 * as wide as the adorned element and shifted by Left and Top through a translate transform. Each
 * setter of Top, Left, ReachDownLast, ReachUpFirst and tOpacity calls UpdatePosition.
 * UpdatePosition puts the adorner back into its layer if it is missing and asks the layer to
 * update, so every change is redrawn at once. Detach releases mouse capture and removes the marker
 * from its layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using SyleVia.Tab.Left;
using System.Windows.Controls;
using SyleVia.Tab.FileMerge;

namespace SyleVia.Tab.FileMerge
{
    public class FileMergeTabInsertAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private bool _reachDownLast; //E.g. in a Down Hand drag and drop operation this variable is True when mouse goes to the last item
        private bool _reachUpFirst;
        private double _top;
        private double _opacity;

        StackPanel stp;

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
        /// Each set to true moves Left 4 to the left, and setting false does not undo it; starting
        /// from Left 100, two true sets give 92.
        /// </summary>
        public bool ReachDownLast
        {
            get
            {
                return _reachDownLast;
            }
            set
            {
                _reachDownLast = value;
                if (_reachDownLast)
                {
                    _left -= 4;
                }
                UpdatePosition();
            }
        }

        /// <summary>
        /// Mirror of ReachDownLast: each set to true moves Left 4 to the right.
        /// </summary>
        public bool ReachUpFirst
        {
            get
            {
                return _reachUpFirst;
            }
            set
            {
                _reachUpFirst = value;
                if (_reachUpFirst)
                {
                    _left += 4;
                }
                UpdatePosition();
            }
        }

        /// <summary>
        /// Sets the adorner's own Opacity, which multiplies with the StackPanel's fixed 0.40; a
        /// value of 1 renders at 0.40.
        /// </summary>
        public double tOpacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                this.Opacity = value;
                UpdatePosition();
            }
        }

        /// <summary>
        /// Bar widths are taken from the adorned element's RenderSize once, so they do not follow
        /// later resizing. The adorner starts almost invisible at 0.01 until tOpacity is set, and
        /// ZIndex 1000 raises it above sibling adorners.
        /// </summary>
        public FileMergeTabInsertAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;

            stp = new StackPanel();
            stp.Orientation = Orientation.Vertical;

            Border brd = new Border();
            Border brd2 = new Border();
            brd.Width = adornedElement.RenderSize.Width;
            brd2.Width = adornedElement.RenderSize.Width;
            brd2.Height =2;
            brd.Height = 2;
            brd.CornerRadius = new CornerRadius(2, 2, 0, 0);
            brd2.CornerRadius = new CornerRadius(0, 0, 2, 2);
            BrushConverter bc = new BrushConverter();
            SolidColorBrush clr = (SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            clr.Freeze();


            brd2.Background = clr;
            brd.Background = clr;

            stp.Children.Add(brd);
            stp.Children.Add(brd2);

            stp.Opacity = 0.40;
            this.Opacity = 0.01;

            _child = stp;
            AddVisualChild(_child);

            Panel.SetZIndex(this, 1000);

        }

        #region Private
        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                // An empty array stands in when the element has no adorners, so the scan below
                // always runs and re-adds this marker if it is absent.
                Adorner[] adorners = _adornerLayer.GetAdorners(_adornedElement) ?? new Adorner[0];
              
                if (adorners != null)
                {
                    bool adornerExist = false;
                    foreach (Adorner item in adorners)
                    {
                        if (item != null && item == this)
                        {
                            adornerExist = true;
                        }
                    }
                    if (!adornerExist)
                    {
                        _adornerLayer.Add(this);
                    }

                }
                AdornerLayer myAdorner = null;

                // Failures from GetAdornerLayer are swallowed; the layer is refreshed only when
                // the element still has one.
                try
                {
                    myAdorner = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch { }
                if (myAdorner != null)
                {
                    _adornerLayer.Update(_adornedElement);
                }
            }
        }
        #endregion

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
        /// The translation is applied after the base transform, so the marker is offset by Left and
        /// Top from the adorned element's position.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.Left, this.Top));
            return result;
        }

        public void Detach()
        {
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }
}
