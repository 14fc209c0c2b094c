/*
 * Draws a short-lived highlight on an adorner layer over a tab item: a black panel framed by a
 * light ring, as wide as the tab strip and as tall as the item. Once loaded, it starts a 500 ms
 * timer whose ticks lower its opacity step by step and detach it when the count reaches 8. Moving
 * the pointer over it detaches it at once. Left and Top shift it through GetDesiredTransform, and
 * each change asks the layer to update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Tab.Right
{
    public class RightTabItemHighLightAdorner : Adorner
    {
        private UIElement _child;
        private double _left;
        private double _top;
        private Grid AdornerGrid;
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
        /// cnt counts timer ticks starting at 1, and the fade divides each opacity by it.
        /// </summary>
        private int cnt = 1;

        public RightTabItemHighLightAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;

            AdornerGrid = new Grid();
            // _child is set before any early return, so measure, arrange and the visual-child
            // getter always have the grid, even an empty one.
            _child = AdornerGrid;
            AddVisualChild(_child);

            // b2 fills the full size; b1 is 4 pixels smaller each way and centered on top, leaving
            // a 2-pixel ring of b2 around a black middle.
            Border b1 = new Border();
            Border b2 = new Border();

            mainWindow mw = Application.Current.MainWindow as mainWindow;
            fdserwezdsfe all = mw.allControls;

            // If the tab control is missing, the constructor returns before filling the child,
            // which stays an empty grid, and before Loaded is hooked, so no fade timer will start.
            if (all == null || StripOf(all) == null)
            {
                return;
            }

            if (StripOf(all) != null)
            {
                b2.Width = StripOf(all).ActualWidth;
                b1.Width = StripOf(all).ActualWidth - 4;
            }
            else
            {
                b2.Width = adornedElement.RenderSize.Width;
                b1.Width = adornedElement.RenderSize.Width - 4;
            }

            b1.Height = adornedElement.RenderSize.Height - 4;
            b2.Height = adornedElement.RenderSize.Height;

            b1.HorizontalAlignment = HorizontalAlignment.Center;
            b1.VerticalAlignment = VerticalAlignment.Center;

            // Opacities multiply down the tree: 0.8 on the borders, 0.4 on the grid and 0.5 on the
            // adorner give an effective 0.16.
            b1.Opacity = 0.8;
            b2.Opacity = 0.8;

            b2.CornerRadius = new CornerRadius(1, 8, 1, 1);
            b1.CornerRadius = new CornerRadius(1, 8, 1, 1);

            var converter = new System.Windows.Media.BrushConverter();
            var brush = (SolidColorBrush)converter.ConvertFromString("#FFE8FDF9");
            brush.Freeze();

            b1.Background = Brushes.Black;
            b2.Background = brush;

            AdornerGrid.Children.Add(b2);
            AdornerGrid.Children.Add(b1);
            AdornerGrid.Opacity = 0.4;

            this.Opacity = 0.5;

            _child = AdornerGrid;

            Panel.SetZIndex(this, 1000);

            // The fade timer starts only once the adorner is in the visual tree, through Loaded.
            this.Loaded += RightTabItemHighLightAdorner_Loaded;
            this.PreviewMouseMove += RightTabItemHighLightAdorner_PreviewMouseMove;
        }

        private void RightTabItemHighLightAdorner_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Any pointer move over the highlight marks the event handled, stops the fade and
            // removes the adorner. The transparent fill drawn in OnRender lets its whole area
            // receive these moves.
            if (this.IsMouseOver)
            {
                e.Handled = true;

                if (dispatcherTimer != null)
                {
                    dispatcherTimer.Stop();
                    dispatcherTimer = null;
                }

                Detach();
            }
        }

        private void RightTabItemHighLightAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            SetUpTimer();
        }

        /// <summary>
        /// The strip whose width the highlight spans: the book strip here.
        /// </summary>
        protected virtual FrameworkElement StripOf(fdserwezdsfe all)
        {
            return all.dsfssdf34r23423;
        }

        public const int TICK_DURATION = 500;
        public System.Windows.Threading.DispatcherTimer dispatcherTimer;

        private void SetUpTimer()
        {
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_DURATION);
            dispatcherTimer.Start();
        }
        /// <summary>
        /// cnt runs from 2 to 7 on the ticks that redraw; the tick that brings it to 8 stops the
        /// timer and detaches, seven ticks or about 3.5 s after start.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            cnt++;

            if (cnt == 8)
            {
                dispatcherTimer.Stop();
                dispatcherTimer = null;

                Detach();

                return;
            }

            // Each redraw adds a new pair of borders and keeps the ones already in the grid. The
            // grid and adorner opacities scale all of them and combine to 0.2 / cnt², for example
            // 0.05 at cnt 2 and about 0.004 at cnt 7.
            Border b1 = new Border();
            Border b2 = new Border();

            mainWindow mw = Application.Current.MainWindow as mainWindow;
            fdserwezdsfe all = mw.allControls;

            // If the strip is gone, this tick draws nothing, but cnt has already advanced, so the
            // fade still ends on schedule.
            if (all == null || StripOf(all) == null)
            {
                return;
            }

            if (StripOf(all) != null)
            {
                b2.Width = StripOf(all).ActualWidth;
                b1.Width = StripOf(all).ActualWidth - 4;
            }
            else
            {
                b2.Width = _adornedElement.RenderSize.Width;
                b1.Width = _adornedElement.RenderSize.Width - 4;
            }

            b1.Height = _adornedElement.RenderSize.Height - 4;
            b2.Height = _adornedElement.RenderSize.Height;

            b1.HorizontalAlignment = HorizontalAlignment.Center;
            b1.VerticalAlignment = VerticalAlignment.Center;

            b1.Opacity = 0.8 / cnt;
            b2.Opacity = 0.8 / cnt;

            b2.CornerRadius = new CornerRadius(1, 8, 1, 1);
            b1.CornerRadius = new CornerRadius(1, 8, 1, 1);

            var converter = new System.Windows.Media.BrushConverter();
            var brush = (SolidColorBrush)converter.ConvertFromString("#FFE8FDF9");
            brush.Freeze();

            b1.Background = Brushes.Black;
            b2.Background = brush;

            AdornerGrid.Children.Add(b2);
            AdornerGrid.Children.Add(b1);
            AdornerGrid.Opacity = 0.4 / cnt;

            this.Opacity = 0.5 / cnt;

            _child = AdornerGrid;

            Panel.SetZIndex(this, 1000);
        }
        /// <summary>
        /// Asks the layer to re-lay out the adorned element's adorners so a new Left or Top takes
        /// effect. It is skipped when the element is disabled or has no adorner layer, and any
        /// exception from either call is ignored.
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
                try
                {
                    if (parent != null && _adornedElement != null)
                    {
                        _adornerLayer.Update(_adornedElement);
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// A transparent brush, unlike no brush, takes part in hit testing, so the whole adorner
        /// area receives mouse events.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));
        }
        /// <summary>
        /// The adorner takes the grid's desired size and arranges the grid over whatever size it is
        /// given.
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
        /// The base transform places the adorner on its element, and the appended translation then
        /// shifts it by Left and Top.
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
        /// Releases mouse capture from whichever element holds it, then removes this adorner from
        /// the layer it was created with.
        /// </summary>
        public void Detach()
        {
            Mouse.Capture(null);
            if (_adornerLayer != null)
                _adornerLayer.Remove(this);
        }

    }
}
