/*
 * Flashes a fading highlight frame over a UI element, then removes itself from its adorner layer.
 * The constructor builds a grid with a light outer border and a black inner border. Once the
 * adorner is loaded, a 500 ms timer starts. Each tick stacks another border pair onto the same
 * grid and divides the starting opacities by a counter. The seventh tick, or any mouse movement
 * over the adorner, stops the timer and detaches it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace SyleVia.Interface.Tab
{
    public class CustomTabItemHighLightAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private double _top;
        /// <summary>
        /// Single visual child; the constructor and each timer tick add border pairs to it, so its
        /// children only grow until the adorner is detached.
        /// </summary>
        Grid AdornerGrid;
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;

        public DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Tick interval in milliseconds; with the stop at cnt == 8 the highlight runs seven ticks,
        /// about 3.5 seconds after loading.
        /// </summary>
        public const int TICK_DURATION = 500;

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
        /// Fade divisor; it starts at 1 for the constructor's opacities and is incremented before
        /// use, so the first tick divides by 2.
        /// </summary>
        private int cnt = 1;


        public CustomTabItemHighLightAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;
            AdornerGrid = new Grid();
            Border brd = new Border();
            Border brd1 = new Border();
            brd.Height = adornedElement.RenderSize.Height ;
            // The inner border is 4 pixels smaller each way and centered, leaving a 2-pixel ring
            // of the outer border on every side. The element needs a render size of at least 4 by
            // 4, or these sizes turn negative.
            brd1.Height = adornedElement.RenderSize.Height - 4;
            brd1.Width = adornedElement.RenderSize.Width - 4;
            brd.Width = adornedElement.RenderSize.Width;
           
            brd1.HorizontalAlignment = HorizontalAlignment.Center;
            brd1.VerticalAlignment = VerticalAlignment.Center;
            brd1.Opacity = 0.8;
            brd.Opacity = 0.8;

            brd.CornerRadius = new CornerRadius(1, 8, 1, 1);
            brd1.CornerRadius = new CornerRadius(1, 8, 1, 1);

            BrushConverter conv = new BrushConverter();
            SolidColorBrush brsh = (SolidColorBrush)conv.ConvertFromString("#E8FDF9");
            brsh.Freeze();
            brd1.Background = Brushes.Black;
            brd.Background = brsh;
            AdornerGrid.Children.Add(brd);
            AdornerGrid.Children.Add(brd1);
            AdornerGrid.Opacity = 0.4;
            // Opacities multiply down the tree, so the first border pair shows at 0.8 × 0.4 × 0.5
            // = 0.16 of full strength.
            this.Opacity = 0.5;
            _child = AdornerGrid;
            AddVisualChild(_child);
            Panel.SetZIndex(this, 1000);
            // The timer starts only on Loaded, once the adorner is in the visual tree.
            this.Loaded += new RoutedEventHandler(CustomTabItemHighLightAdorner_Loaded);
            this.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(CustomTabItemHighLightAdorner_PreviewMouseMove);
        }

        /// <summary>
        /// Marks the event handled so later tunnel handlers skip it, and stops and clears the timer
        /// so no further tick runs before detaching.
        /// </summary>
        private void CustomTabItemHighLightAdorner_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.IsMouseOver) {
                e.Handled = true;
                if (dispatcherTimer != null) {
                    dispatcherTimer.Stop();
                    dispatcherTimer = null;
                }
                this.Detach();
            }
        }

        private void CustomTabItemHighLightAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            SetUpTimer();
        }

        private void SetUpTimer() {
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_DURATION);
            dispatcherTimer.Start();
        }

        /// <summary>
        /// For cnt 2 to 7 it adds a border pair and rescales; at cnt 4 the new borders get 0.2, the
        /// grid 0.1 and the adorner 0.125. The grid and adorner values apply to every stacked pair,
        /// so earlier pairs fade too. At cnt 8 the timer stops and the adorner detaches.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            cnt++;
            if (cnt == 8)
            {
                dispatcherTimer.Stop();
                dispatcherTimer = null;
                this.Detach();
            }
            else {
                Border brd = new Border();
                Border brd1 = new Border();
                brd.Width = _adornedElement.RenderSize.Width;
                brd1.Width = _adornedElement.RenderSize.Width - 4;
                brd1.Height = _adornedElement.RenderSize.Height - 4;
                brd.Height = _adornedElement.RenderSize.Height;
                brd1.HorizontalAlignment = HorizontalAlignment.Center;
                brd1.VerticalAlignment = VerticalAlignment.Center;
                brd1.Opacity = 0.8 / cnt;
                brd.Opacity = 0.8 / cnt;

                brd.CornerRadius = new CornerRadius(1, 8, 1, 1);
                brd1.CornerRadius = new CornerRadius(1, 8, 1, 1);
                BrushConverter conv = new BrushConverter();
                SolidColorBrush brsh = (SolidColorBrush)conv.ConvertFromString("#E8FDF9");
                brsh.Freeze();
                brd1.Background = Brushes.Black;
                brd.Background = brsh;
                AdornerGrid.Children.Add(brd);
                AdornerGrid.Children.Add(brd1);
                AdornerGrid.Opacity = 0.4 / cnt;
                this.Opacity = 0.5 / cnt;
                _child = AdornerGrid;
                Panel.SetZIndex(this, 1000);
            }
        }

        /// <summary>
        /// Asks the layer to re-render so a new Left/Top offset takes effect. Nothing happens when
        /// no layer was given, the element is disabled, or it has no adorner layer.
        /// </summary>
        private void UpdatePosition()
        {
            if (_adornerLayer != null)
            {
                if (_adornedElement != null && _adornedElement.IsEnabled)
                {
                    AdornerLayer adl = null;
                    try
                    {   
                        adl = AdornerLayer.GetAdornerLayer(_adornedElement);
                    }
                    catch (Exception e) {

                    }
                    try
                    {
                        if (adl != null && _adornedElement != null)
                        {
                            _adornerLayer.Update(_adornedElement);
                        }
                    }
                    catch (Exception e) {

                    }
                    
                }
            }
        }

        /// <summary>
        /// A transparent fill over the whole render size makes the adorner hit-testable, which lets
        /// IsMouseOver and PreviewMouseMove fire over it.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));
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
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Appends a translation by Left and Top after the base transform, shifting the highlight
        /// by that offset.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }

        /// <summary>
        /// Releases mouse capture, then removes the adorner from the layer given to the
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
