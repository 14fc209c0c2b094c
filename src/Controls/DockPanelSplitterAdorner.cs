/*
 * Gives a DockPanelSplitter a wider, almost invisible grab area in the adorner layer and turns
 * mouse drags on that area into resize calls on the splitter. The constructor sizes a single gray
 * Rectangle child from the splitter's size, orientation and Name, and the SizeChanged handler
 * keeps it in step. Mouse enter and leave widen and narrow the area. Mouse down records a start
 * point and captures the mouse, each move hands the delta to AdjustHeight or AdjustWidth, and
 * mouse up releases the capture. When the condition held in spytunnel is true, entering also
 * starts a one-second DispatcherTimer whose ticks step TimerCounter through a fixed sequence of
 * visibility changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;

namespace SyleVia.Controls
{
    public class DockPanelSplitterAdorner : Adorner
    {
        /// <summary>
        /// Layer refreshed after each mouse move; Detach removes this adorner from it.
        /// </summary>
        private AdornerLayer adornerLayer;
        /// <summary>
        /// Pointer position in the coordinates of the splitter's parent; MouseMove advances or
        /// resets it after each step so the next delta is measured from it.
        /// </summary>
        private Point StartDragPoint;
        /// <summary>
        /// The only visual child; MeasureOverride returns its desired size, so its Width, Height
        /// and Margin decide the grab area.
        /// </summary>
        private Rectangle _child = null;
        /// <summary>
        /// The same reference as the adorned element, read for ActualWidth and ActualHeight when
        /// sizing.
        /// </summary>
        private FrameworkElement clone = null;
        private DockPanelSplitter dsp = null;
        private System.Windows.Threading.DispatcherTimer Timer;
        /// <summary>
        /// Step of the sequence run by Timer_Tick: 0 means idle and 1 to 6 mean a sequence is in
        /// progress. MouseEnter starts a sequence only at 0.
        /// </summary>
        private int TimerCounter;
        public DockPanelSplitterAdorner(FrameworkElement adornedElement, AdornerLayer adornerLayer)
             : base(adornedElement)
        {
            this.adornerLayer = adornerLayer;
            TimerCounter = 0;

            clone = adornedElement;
            // Later steps read dsp.IsHorizontal and dsp.Name directly, so the adorned element must
            // be a DockPanelSplitter.
            dsp = adornedElement as DockPanelSplitter;
            if (dsp != null)
            {
                dsp.SizeChanged += dsp_SizeChanged;
            }
            #region Margins
            // Vertical splitters get a negative left margin that shifts the grab area leftward;
            // the one named RightGrip is also inset 70 at top and bottom.
            if (dsp != null && dsp.IsHorizontal == false)
            {
                if (dsp.Name == "RightGrip")
                {
                    this.Margin = new Thickness(-1, 70, 0, 70);
                }
                else
                {
                    this.Margin = new Thickness(-3, 5, 0, 20);
                }
            }
            #endregion
            #region Second Rectangle

            _child = new Rectangle();
            AddVisualChild(_child);
            // The rectangle copies the adorner's margin so the two stay aligned.
            _child.Margin = this.Margin;
            if (dsp.IsHorizontal)
            {
                // A horizontal splitter's area spans its width and is 6 taller than it; a 4-high
                // splitter yields a 10-high strip.
                this.Width = clone.ActualWidth;
                _child.Width = clone.ActualWidth;
                this.Height = clone.ActualHeight+6;
                _child.Height = clone.ActualHeight+6;
                _child.HorizontalAlignment = HorizontalAlignment.Stretch;
                _child.VerticalAlignment = VerticalAlignment.Center;
            }
            else
            {
                // A vertical splitter's area is 10 wider. Its height is cut by 100 when that
                // leaves a positive value, so 400 becomes 300 while 80 stays 80.
                this.Width = clone.ActualWidth + 10;
                _child.Width = clone.ActualWidth + 10;

                if (clone.ActualHeight - 100 > 0)
                {
                    _child.Height = clone.ActualHeight - 100; 
                }
                else
                {
                    _child.Height = clone.ActualHeight;
                }
                _child.VerticalAlignment = VerticalAlignment.Stretch;

            }
            // At 0.02 opacity the gray fill is nearly invisible but still takes part in hit
            // testing; the transparent stroke adds nothing visible.
            _child.StrokeThickness = 8;
            _child.Stroke = Brushes.Transparent;
            _child.Fill = Brushes.Gray;
            _child.Opacity = .02;
            #endregion

            // Horizontal splitters resize vertically, so they get the north-south cursor; vertical
            // ones get west-east.
            Cursor = dsp.IsHorizontal ? Cursors.SizeNS : Cursors.SizeWE;

            MouseLeave += DockPanelSplitterAdorner_MouseLeave;
            MouseLeftButtonDown += DockPanelSplitterAdorner_MouseLeftButtonDown;
            MouseMove += DockPanelSplitterAdorner_MouseMove;
            MouseEnter += DockPanelSplitterAdorner_MouseEnter;
        }
        /// <summary>
        /// Horizontal splitters only follow width. Vertical ones take the splitter height, minus 90
        /// for RightGrip, but never less than 200: a RightGrip at 500 gives 410, and one at 250
        /// gives 200.
        /// </summary>
        void dsp_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (dsp != null && dsp.IsHorizontal == true)
            {
                this.Width = dsp.ActualWidth;
                _child.Width = dsp.ActualWidth;
                return;
            }

            if (dsp.Name == "RightGrip")
            {
                this.Height = Math.Max(200, dsp.ActualHeight - 90);
                _child.Height = Math.Max(200, dsp.ActualHeight - 90);
            }
            else
            {
                this.Height = Math.Max(200, dsp.ActualHeight);
                _child.Height = Math.Max(200, dsp.ActualHeight);
            }
        }

        /// <summary>
        /// Widens the grab area while the pointer is over it. For a vertical splitter with
        /// spytunnel set and TimerCounter at 0, it also starts the tick sequence.
        /// </summary>
        void DockPanelSplitterAdorner_MouseEnter(object sender, MouseEventArgs e)
        {
            if (clone != null)
            {
                // spytunnel becomes true only if each object in the allControls chain is present
                // and myZoom.ZmRate exceeds 100. MouseLeave computes it the same way.
                bool spytunnel = false;
                if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.myZoom.ZmRate > 100)
                            {
                                spytunnel = true;
                            }
                        }
                    }
                }

                if (dsp != null && dsp.IsHorizontal == true)
                {
                    // Horizontal: the height grows to the splitter height plus 12, and MouseLeave
                    // shrinks it back to plus 6.
                    this.Height = clone.ActualHeight + 12;

                    _child.Height = clone.ActualHeight + 12;
                }
                else
                {
                    if (TimerCounter == 0 && spytunnel == true)
                    {
                        // A timer left over from an earlier sequence is reused; Timer_Tick sets
                        // Timer to null when a sequence ends.
                        if (Timer == null)
                        {
                            Timer = new System.Windows.Threading.DispatcherTimer();
                            Timer.Interval = TimeSpan.FromSeconds(1);
                            Timer.Tick += new EventHandler(Timer_Tick);
                        }
                        try
                        {
                            if (Timer != null)
                            {
                                Timer.IsEnabled = true;
                                Timer.Start();
                            }
                        }
                        catch { }
                    }
                    // RightGrip becomes 70 wider and keeps a left margin of -1 when spytunnel
                    // holds, -20 otherwise. Other vertical splitters become 60 wider and reach 30
                    // to the left.
                    if (dsp.Name == "RightGrip")
                    {
                        if (spytunnel == true)
                        {
                            this.Margin = new Thickness(-1, 120, 0, 120);
                        }
                        else
                        {
                            this.Margin = new Thickness(-20, 120, 0, 120);
                        }
                        this.Width = clone.ActualWidth + 70;
                        _child.Width = clone.ActualWidth + 70;
                        
                    }
                    else
                    {
                        this.Margin = new Thickness(-30, 0, 0, 0);
                        this.Width = clone.ActualWidth + 60;
                        _child.Width = clone.ActualWidth + 60;
                    }
                }
            }
        }
        /// <summary>
        /// Advances the sequence only when no drag is under way, that is when the mouse is not
        /// captured or the button is up; during a drag the timer keeps ticking without changing
        /// TimerCounter. Each step stops the current timer and starts a new one. Traced from 0:
        /// ticks 1, 3 and 5 collapse a RightGrip adorner, ticks 2, 4 and 6 show it, and tick 7
        /// finds 6, resets it and stops, about seven seconds in all.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            if (this.IsMouseCaptured == false || Mouse.LeftButton == MouseButtonState.Released)
            {
                if (TimerCounter == 1 || TimerCounter == 3 || TimerCounter == 5)
                {
                    // Odd counts move to the next even count, and the adorner is shown.
                    TimerCounter++;
                    if (Timer != null)
                    {
                        Timer.Stop();
                    }
                    Timer = null;

                    if (Timer == null)
                    {
                        Timer = new System.Windows.Threading.DispatcherTimer();
                        Timer.Interval = TimeSpan.FromSeconds(1);
                        Timer.Tick += new EventHandler(Timer_Tick);
                    }
                    try
                    {
                        if (Timer != null)
                        {
                            Timer.IsEnabled = true;
                            Timer.Start();
                        }
                    }
                    catch { }

                    this.Visibility = Visibility.Visible;



                }
                else if (TimerCounter == 0 || TimerCounter == 2 || TimerCounter == 4)
                {
                    // Even counts below 6 move to the next odd count. Only RightGrip is collapsed
                    // here, so other splitters see no visibility change during the sequence.
                    TimerCounter++;
                    if (Timer != null)
                    {
                        Timer.Stop();
                    }
                    Timer = null;

                    if (Timer == null)
                    {
                        Timer = new System.Windows.Threading.DispatcherTimer();
                        Timer.Interval = TimeSpan.FromSeconds(1);
                        Timer.Tick += new EventHandler(Timer_Tick);
                    }
                    try
                    {
                        if (Timer != null)
                        {
                            Timer.IsEnabled = true;
                            Timer.Start();
                        }
                    }
                    catch { }
                    if (dsp.Name == "RightGrip")
                    {
                        this.Visibility = Visibility.Collapsed;
                    }
                }
                else if (TimerCounter >= 6)
                {
                    // Ends the sequence. Resetting TimerCounter to 0 lets the next MouseEnter
                    // start another, and the width drops back to plus 6 for RightGrip or plus 9
                    // for others.
                    this.Visibility = Visibility.Visible;
                    TimerCounter = 0;
                    if (Timer != null)
                    {
                        Timer.Stop();
                    }
                    Timer = null;



                    if (dsp.Name == "RightGrip")
                    {
                        this.Margin = new Thickness(-1, 120, 0, 120);
                        this.Width = clone.ActualWidth + 6;
                        _child.Width = clone.ActualWidth + 6;
                    }
                    else
                    {
                        this.Margin = new Thickness(-3, 0, 0, 0);
                        this.Width = clone.ActualWidth + 9;
                        _child.Width = clone.ActualWidth + 9;
                    }
                }
            }
        }
        /// <summary>
        /// Restores the resting size. Horizontal height goes back to plus 6; vertical width goes to
        /// plus 6 with a left margin of -3, or -1 for RightGrip when spytunnel holds.
        /// </summary>
        void DockPanelSplitterAdorner_MouseLeave(object sender, MouseEventArgs e)
        {
            if (clone != null)
            {
                bool spytunnel = false;
                if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.myZoom.ZmRate > 100)
                            {
                                spytunnel = true;
                            }
                        }
                    }
                }
                if (dsp != null && dsp.IsHorizontal == true)
                {
                    this.Height = clone.ActualHeight + 6;

                    _child.Height = clone.ActualHeight + 6;
                }
                else
                {
                    if (dsp.Name == "RightGrip")
                    {
                        if (spytunnel == true)
                        {
                            this.Margin = new Thickness(-1, 120, 0, 120);
                        }
                        else
                        {
                            this.Margin = new Thickness(-3, 120, 0, 120);
                        }
                    }
                    else
                    {
                        this.Margin = new Thickness(-3, 0, 0, 0);
                    }
                    this.Width = clone.ActualWidth + 6;
                    _child.Width = clone.ActualWidth + 6;
                }
            }
            // Leaving also releases any capture, which ends a drag in progress.
            if (this.IsMouseCaptured)
                this.ReleaseMouseCapture();
        }
        /// <summary>
        /// While captured, measures how far the pointer moved within the splitter's parent since
        /// StartDragPoint and lets the splitter apply it along its one axis. The value AdjustHeight
        /// or AdjustWidth returns replaces that component of the delta.
        /// </summary>
        void DockPanelSplitterAdorner_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseCaptured)
            {
                Point p = e.GetPosition(dsp.Parent as IInputElement);
                Point diffPoint = new Point(p.X - StartDragPoint.X, p.Y - StartDragPoint.Y);

                Dock dock = DockPanel.GetDock(dsp);
                if (dsp.IsHorizontal)
                    diffPoint.Y = dsp.AdjustHeight(diffPoint.Y, dock);
                else
                    diffPoint.X = dsp.AdjustWidth(diffPoint.X, dock);

                // For right and bottom docking, the next delta is measured from the current
                // pointer. Otherwise the start moves only by the returned amount: if AdjustWidth
                // returns 20 for a move from X 100 to 130, the start becomes 120 and the remaining
                // 10 appears again in the next delta.
                if (dock == Dock.Right || dock == Dock.Bottom)
                    StartDragPoint = e.GetPosition(dsp.Parent as IInputElement);
                else
                    StartDragPoint = new Point(StartDragPoint.X + diffPoint.X, StartDragPoint.Y + diffPoint.Y);

            }
            base.OnMouseMove(e);
            // The layer refresh runs on every move, captured or not.
            UpdatePosition();
        }
        /// <summary>
        /// Starts a drag only if UpdateTargetElement returns true. It then copies the target's
        /// current size to the splitter, sets IsPressed, and captures the mouse so move events keep
        /// arriving here when the pointer leaves the area.
        /// </summary>
        void DockPanelSplitterAdorner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StartDragPoint = e.GetPosition(dsp.Parent as IInputElement);
            if (dsp != null && dsp.UpdateTargetElement())
            {
                dsp.width = dsp.Target.ActualWidth;
                dsp.height = dsp.Target.ActualHeight;
                dsp.IsPressed = true;
                if (IsMouseCaptured == false)
                    CaptureMouse();
                
            }
        }

        /// <summary>
        /// Ends a drag: clears IsPressed, releases the capture and lets the splitter update its
        /// mouse state. Marking the event handled stops it from bubbling further.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            InvalidateVisual();

            dsp.IsPressed = false;
            if (this.IsMouseCaptured)
                ReleaseMouseCapture();

            if (dsp != null)
                dsp.UpdateMouseState(null);

            e.Handled = true;
        }
        /// <summary>
        /// Depth-first search of the visual tree under obj, obj included, for the first
        /// FrameworkElement with the given Name. Returns null when obj is null or nothing matches;
        /// children that are not FrameworkElements are skipped together with their subtrees.
        /// </summary>
        FrameworkElement FindElement(FrameworkElement obj, string name)
        {
            if (obj != null)
            {
                FrameworkElement pnl = obj;
                
                if (obj.Name.Equals(name))
                {
                    return obj;
                }
                

                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(pnl); i++)
                {
                    FrameworkElement child = System.Windows.Media.VisualTreeHelper.GetChild(pnl, i) as FrameworkElement;

                    if (child != null && child.Name.Equals(name))
                    {
                        return child;
                    }
                    if (child != null)
                    {
                        FrameworkElement result = FindElement(child, name);

                        if (result != null)
                        {
                            return result;
                        }
                    }
                }

            }
            return null;
        }
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // without a background the OnMouseMove event would not be fired !
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }

        /// <summary>
        /// Makes the adorner layer update the adorners of the adorned element.
        /// </summary>
        void UpdatePosition()
        {
            if (this.adornerLayer != null && AdornedElement != null)
            {
                this.adornerLayer.Update(AdornedElement);
            }
        }

        /// <summary>
        /// The adorner asks for exactly the rectangle's desired size.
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
        /// The index is ignored because VisualChildrenCount is 1 and the rectangle is the only
        /// child.
        /// </summary>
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
        /// <summary>
        /// Takes the adorner out of the layer passed to the constructor.
        /// </summary>
        public void Detach()
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(this);
            }
        }
    }
}
