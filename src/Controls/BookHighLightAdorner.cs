/*
 * Shows a brief highlight over a UI element by drawing a light border around a black inner panel,
 * both sized to the element, then removes itself from its AdornerLayer. Loading starts a 500 ms
 * DispatcherTimer; the first tick raises cnt from 1 to 2, stops the timer and calls Detach, which
 * releases mouse capture and removes the adorner. Setting Left or Top asks the layer to lay the
 * adorner out again, and GetDesiredTransform adds that offset to the usual placement. The single
 * child grid is exposed through the visual tree overrides so WPF measures, arranges and renders
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;




namespace SyleVia.Controls
{
    public class BookHighLightAdorner : Adorner
    {
        /// <summary>
        /// The only visual child; measuring, arranging and GetVisualChild all go through it.
        /// </summary>
        private UIElement _child;    
        private double _left, _top;
        private Grid AdornerGrid;
        /// <summary>
        /// Layer supplied by the caller; Detach removes the adorner from this one.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private UIElement _adornedElement;
        /// <summary>
        /// Timer interval in milliseconds.
        /// </summary>
        public const int TICK_DURATION = 500;
        public DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Setting Top or Left calls UpdatePosition, which re-runs layout so the new offset reaches
        /// GetDesiredTransform.
        /// </summary>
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
        /// Tick counter starting at 1; the first tick takes it to 2, which ends the highlight.
        /// </summary>
        int cnt = 1;
        /// <summary>
        /// The grid is built once from the element's current RenderSize, so an element not yet laid
        /// out gives a zero-size outer border and a 1 by 1 inner one.
        /// </summary>
        public BookHighLightAdorner(UIElement adornedElement, AdornerLayer layer)
            : base(adornedElement)
        {

            _adornedElement = adornedElement;
            _adornerLayer = layer;
            AdornerGrid = new Grid();
            Border aa = new Border();
            Border bb = new Border();
            aa.Width = adornedElement.RenderSize.Width;
            // The inner panel is 16 smaller in each direction and centered, leaving an 8-unit
            // frame of the light brush; Math.Max keeps it at least 1, so a 10-wide element gets a
            // 1-wide panel.
            bb.Width = Math.Max(1, adornedElement.RenderSize.Width - 16);
            bb.Height = Math.Max(1, adornedElement.RenderSize.Height - 16);
            aa.Height = adornedElement.RenderSize.Height;
            bb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bb.Opacity = 0.8;
            // Opacities multiply down the tree: the inner panel shows at about 0.8 × 0.8 × 0.9 ≈
            // 0.58.
            aa.Opacity = 0.8;
            aa.CornerRadius = new CornerRadius(1);
            bb.CornerRadius = new CornerRadius(1);
 
            var converter = new System.Windows.Media.BrushConverter();
            var brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString("#E8FDF9");
            // Freezing makes the brush immutable, so WPF need not track changes to it.
            brush.Freeze();
            bb.Background = System.Windows.Media.Brushes.Black;
            aa.Background = brush;
            AdornerGrid.Children.Add(aa);
            AdornerGrid.Children.Add(bb);
            AdornerGrid.Opacity = 0.8;
            this.Opacity = 0.9;
            _child = AdornerGrid;
            // Registering the grid as a visual child is what lets it be rendered and hit-tested.
            AddVisualChild(_child);
            Panel.SetZIndex(this, 1000);
            // The timer starts only once the adorner is loaded, so the 500 ms count begins when it
            // enters the visual tree.
            this.Loaded += new RoutedEventHandler(BookHighLightAdorner_Loaded);
        }
        void BookHighLightAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            SetUpTimer();
        }
        void BookHighLightAdorner_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsMouseDirectlyOver)
            {
                if (dispatcherTimer != null)
                {
                    dispatcherTimer.Stop();
                    dispatcherTimer = null;
                }
                Detach();
            }
        }

        void SetUpTimer()
        {

                dispatcherTimer = new DispatcherTimer();
                dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
                dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_DURATION);
                dispatcherTimer.Start();
       
        }

        /// <summary>
        /// With cnt starting at 1, the first tick makes it 2, so the highlight disappears about 500
        /// ms after loading; the timer is stopped and released first so it fires no more.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            cnt++;
            if (cnt == 2)
            {
                dispatcherTimer.Stop();
                dispatcherTimer = null;
                Detach();
            }
            else
            {

                Border aa = new Border();
                Border bb = new Border();
                aa.Width = _adornedElement.RenderSize.Width;
                bb.Width = Math.Max(1, _adornedElement.RenderSize.Width - 16);
                bb.Height = Math.Max(1, _adornedElement.RenderSize.Height - 16);
                aa.Height = _adornedElement.RenderSize.Height;
                bb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                bb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bb.Opacity = 0.8/cnt;
                aa.Opacity = 0.8/cnt;
                aa.CornerRadius = new CornerRadius(1);
                bb.CornerRadius = new CornerRadius(1);
    
                var converter = new System.Windows.Media.BrushConverter();
                var brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString("#E8FDF9");
                brush.Freeze();
                bb.Background = System.Windows.Media.Brushes.Black;
                aa.Background = brush;
                AdornerGrid.Children.Add(aa);
                AdornerGrid.Children.Add(bb);
                AdornerGrid.Opacity =0.8/cnt;
                this.Opacity = 0.9/cnt;
                _child = AdornerGrid;
                Panel.SetZIndex(this, 1000);
            }
        }

        /// <summary>
        /// Does nothing while the element is disabled or either reference is null, and any
        /// exception from the two layer calls is swallowed.
        /// </summary>
        private void UpdatePosition()
        {
           
                if (_adornerLayer != null && _adornedElement != null && _adornedElement.IsEnabled )
                {
                    AdornerLayer myAdornerLayer = null;
                    try
                    {
                        myAdornerLayer = AdornerLayer.GetAdornerLayer(_adornedElement);
                    }
                    catch { }

                    try
                    {
                        if (myAdornerLayer != null && _adornedElement!=null)
                        {
                            // Update on the stored layer re-arranges the adorners of
                            // _adornedElement, which calls GetDesiredTransform again with the
                            // current Left and Top.
                            _adornerLayer.Update(_adornedElement);
                        }
                    }
                    catch { }
                }
            

        }
        /// <summary>
        /// The size comes entirely from the grid, which the fixed border sizes determine.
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
        /// Returns the grid for any index, matching a VisualChildrenCount of 1.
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
        /// A transparent fill over the full size makes the whole adorner area hit-testable, not
        /// only the borders.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The translation is applied after the base transform, so Left = 10 shifts the
            // highlight 10 units right of where the layer would place it.
            return new GeneralTransformGroup { Children = { base.GetDesiredTransform(transform), new TranslateTransform(Left, Top) } };
        }
        /// <summary>
        /// Releases any mouse capture in the application and removes the adorner from the stored
        /// layer; with a null layer only the capture is released.
        /// </summary>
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
