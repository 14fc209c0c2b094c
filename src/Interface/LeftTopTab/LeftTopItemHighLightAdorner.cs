/*
 * Flashes a highlight over a tab element for a few seconds and then removes itself. The
 * constructor builds a grid with an outer rounded border sized to the element and a black inner
 * border 4 pixels smaller, and adds it as the single visual child. When the adorner loads, a 500
 * ms DispatcherTimer starts. Each tick stacks another pair of borders and divides the opacities by
 * a rising counter. On the tick that brings the counter to 8, the timer stops and Detach takes the
 * adorner off its layer. Setting Left or Top moves the adorner through GetDesiredTransform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SyleVia.Interface.LeftTopTab
{
    public class LeftTopItemHighLightAdorner : Adorner
    {
        /// <summary>
        /// Always the same grid, reported as the only visual child to layout and rendering.
        /// </summary>
        UIElement _child;
        /// <summary>
        /// Offsets applied by GetDesiredTransform. They are set through Left and Top, which also
        /// ask the layer to update.
        /// </summary>
        double _left;
        double _top;
        Grid AdornerGrid;
        /// <summary>
        /// The layer given by the creator. Detach removes the adorner from it, and UpdatePosition
        /// only acts when it is set.
        /// </summary>
        AdornerLayer _adornerLayer;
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

        //动画相关
        public const int TICK_DURATION = 500; //每帧长度 = 500毫秒
        /// <summary>
        /// Tick counter starting at 1. Ticks raise it to 2 through 7 to fade the highlight, and the
        /// tick that makes it 8 removes the adorner, so removal comes seven ticks, about 3.5
        /// seconds, after loading.
        /// </summary>
        private int cnt = 1;
        public DispatcherTimer dispatcherTimer;

        public LeftTopItemHighLightAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _adornerLayer = layer;
            AdornerGrid = new Grid();
            Border rectangle1 = new Border();
            Border rectangle2 = new Border();
            // Sizes come from the element's RenderSize at construction time. The inner border is 4
            // smaller each way and centered, leaving a 2-pixel rim of the outer border on every
            // side.
            rectangle1.Height = adornedElement.RenderSize.Height;
            rectangle2.Height = adornedElement.RenderSize.Height - 4;
            rectangle2.Width = adornedElement.RenderSize.Width - 4;
            rectangle1.Width = adornedElement.RenderSize.Width;
            rectangle2.HorizontalAlignment = HorizontalAlignment.Center;
            rectangle2.VerticalAlignment = VerticalAlignment.Center;
            rectangle2.Opacity = 0.8;
            rectangle1.Opacity = 0.8;
            // Only the top-right corner is rounded with radius 8; the other three corners have
            // radius 1.
            rectangle1.CornerRadius = new CornerRadius(1, 8, 1, 1);
            rectangle2.CornerRadius = new CornerRadius(1, 8, 1, 1);

            BrushConverter bc = new BrushConverter();
            // The brush is parsed from a hex color string and then frozen, so it cannot be
            // modified afterwards.
            SolidColorBrush brush1 = (SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            brush1.Freeze();
            rectangle2.Background = Brushes.Black;
            rectangle1.Background = brush1;
            AdornerGrid.Children.Add(rectangle1);
            AdornerGrid.Children.Add(rectangle2);
            // Opacities multiply down the tree: 0.8 on each border, 0.4 on the grid and 0.5 on the
            // adorner give 0.16 for each border.
            AdornerGrid.Opacity = (double)0.4;
            this.Opacity = (double)0.5;
            _child = AdornerGrid;
            AddVisualChild(_child);
            System.Windows.Controls.Panel.SetZIndex(this, 1000);

            //adorner到数zindex设置一定要大por adornedelement,或没有显示在另外一个tab item之上
            Loaded += LeftTopItemHighLightAdorner_Loaded;
        }
        //在无法获取拖拽消息时，通过add/remove 本Adorner类方式进行判断
        private void LeftTopItemHighLightAdorner_Loaded(object sender, RoutedEventArgs e)
        {
           
            SetUpTimer();
        }

        /// <summary>
        ///  启动timer
        /// </summary>
        private void SetUpTimer()
        {
            dispatcherTimer = new DispatcherTimer();
            //触发事件
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            // The interval is TICK_DURATION, 500 milliseconds. The timer ticks on the dispatcher
            // that created it, so the handler can change the visuals directly.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_DURATION);
            dispatcherTimer.Start();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
           

            cnt++;
            // The timer is stopped and released before Detach, so no further ticks run against a
            // removed adorner.
            if(cnt==8)
            {
                dispatcherTimer.Stop();
                dispatcherTimer = null;
                Detach();//自动remove 
               return;
            }
            // Each tick adds another pair of borders on top of the earlier ones, so the grid holds
            // 2 + 2 × (cnt − 1) children; at cnt 7 that is 14.
            Border rectangle1 = new Border();
            Border rectangle2 = new Border();
            rectangle1.Width = _adornedElement.RenderSize.Width ;
            rectangle2.Width = _adornedElement.RenderSize.Width - 4;
            rectangle2.Height = _adornedElement.RenderSize.Height - 4;
            rectangle1.Height = _adornedElement.RenderSize.Height;
            rectangle2.HorizontalAlignment = HorizontalAlignment.Center;
            rectangle2.VerticalAlignment = VerticalAlignment.Center;
            // Fades by 1/cnt. For example, at cnt 4 each border's opacity is 0.2, the grid's is
            // 0.1 and the adorner's is 0.125.
            rectangle2.Opacity = 0.8 / cnt;
            rectangle1.Opacity = 0.8 / cnt;
            rectangle1.CornerRadius = new CornerRadius(1, 8, 1, 1);
            rectangle2.CornerRadius = new CornerRadius(1, 8, 1, 1);

            BrushConverter bc = new BrushConverter();
            SolidColorBrush brush1 = (SolidColorBrush)bc.ConvertFromString("#E8FDF9");
            brush1.Freeze();
            rectangle2.Background = Brushes.Black;
            rectangle1.Background = brush1;
            AdornerGrid.Children.Add(rectangle1);
            AdornerGrid.Children.Add(rectangle2);
            AdornerGrid.Opacity = (double)0.4/cnt;
            this.Opacity = (double)0.5/cnt;
            _child = AdornerGrid;
            System.Windows.Controls.Panel.SetZIndex(this, 1000);


           
        }

        private void UpdatePosition()
        {


            // Only repositions while a layer is held and the element is enabled. Exceptions from
            // looking up or updating the layer are swallowed, so a failed attempt raises no error.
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
                    // The lookup of the element's current layer only checks that it still has one;
                    // the update itself goes to the layer given at construction.
                    if (parent != null && _adornedElement != null)

                        _adornerLayer.Update(_adornedElement);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Draws the custom trasparent rectangle behind all mouse activities. This allows for
        /// mouse activities to be caught by the custom tab item.
        /// </summary>
        /// <param name="dc"></param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            //Draws the custom trasparent rectangle
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }

        /// <summary>
        /// Determines the desired size of this child by evaluating its own content's 
        /// desired size.
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner's desired size is taken entirely from the grid's desired size.
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        /// <summary>
        /// Calculates the size of the elements in the adorner.
        /// </summary>
        /// <param name="finalSize">Default size of the child elements.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// Returns the child element at specifed index location
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because there is exactly one child.
            return _child;
        }

        /// <summary>
        /// Returns the number of child elements of the adorner.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Positions the visual representation of the custom tab item for 
        /// for drag and drop visual effects.
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation is added after the layer's own transform, so Left and Top shift the
            // adorner from where the layer would place it; for example, Left 10 moves it 10 to the
            // right.
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }

        /// <summary>
        /// Removes the highlight adorner from its adorner layer.
        /// </summary>
        public void Detach()
        {//如无法获得拖拽消息，在Dettach中detach
            // Mouse capture is released before removal, whether or not this adorner held it.
            Mouse.Capture(null);
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }
    }


}
