/*
 * Draws a thin rounded strip along the left of a book view and, after the pointer rests on it,
 * opens a ContentTableAdorner listing the book's entries. On Loaded it finds the enclosing
 * BookControl, takes its zoom box, and hooks size, load and window state events so the strip is
 * redrawn to the viewport height. Opening on hover runs through a shared counter, waitNum:
 * MouseEnter starts a 10 ms DispatcherTimer whose ticks raise it, PreviewMouseMove opens the panel
 * once it reaches 15, and the tick handler opens it itself at 22. Detach, called back from the
 * adorner, removes the panel and clears the adorner field so the next hover can create another.
 */
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using SyleVia.Resources.Languages;
using System.Windows.Input;
using SyleVia.Interface;
using SyleVia.Controls;

namespace SyleVia.Zoom
{
    public class ContentTable : Control
    {
        static ContentTable()
        {
            // The control's default height becomes 16 device-independent units; a Height set on an
            // instance still takes precedence over this metadata default.
            HeightProperty.OverrideMetadata(typeof(ContentTable), new FrameworkPropertyMetadata(16.00));
        }

        public int TotalBookPageNum = 1;
        public int SelectedPageNum = 1;

        private AdornerLayer adornerLayer;
        /// <summary>
        /// Non-null only while a panel is on show; the mouse-move and tick paths create one only
        /// when this is null, and Detach clears it.
        /// </summary>
        private ContentTableAdorner adorner;
        public Zoom ZmBox;
        /// <summary>
        /// Guards the zoom box and main window subscriptions so that a second Loaded does not add
        /// those handlers again.
        /// </summary>
        private bool isSetup;
        /// <summary>
        /// Exists only from MouseEnter until the hover delay ends or the pointer leaves, and is set
        /// back to null in each of those cases.
        /// </summary>
        private DispatcherTimer timer;
        public BookControl bkc = null;
        /// <summary>
        /// Count of timer ticks since the pointer entered; PreviewMouseMove needs at least 15 and
        /// timer_Tick opens the panel itself at 22, so with the 10 ms interval the delays are
        /// nominally about 150 and 220 ms.
        /// </summary>
        private int waitNum = 0;
        /// <summary>
        /// Cleared by the panel's "hide for ever" item; while false, mouse moves do not open it.
        /// </summary>
        public static bool ShowContentTable = true;

        public ContentTable()
        {
            Loaded += new RoutedEventHandler(TableContent_Loaded);
            PreviewMouseMove += ContentTable_PreviewMouseMove;
        }

        private void ContentTable_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // IsMouseOver filters out previews that arrive while the pointer is elsewhere, and
            // ShowContentTable lets the permanent hide choice stop this path.
            if (this.IsMouseOver && ShowContentTable)
            {
                // When ew4r324dsfsd exists but its gfhgf5645654fghgf member is null, no panel is
                // offered; timer_Tick makes the same test.
                if (bkc != null && bkc.ew4r324dsfsd != null && bkc.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
                if (LeftToolBar.ActiveTool != ToolType.Selector)
                {
                    return;
                }
                this.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                if (ZmBox == null)
                {
                    return;
                }
                // Movement alone does not open the panel: the timer started in MouseEnter must
                // first have ticked 15 times. Passing this point resets the count, so the
                // tick-driven opening at 22 starts again from zero.
                if (waitNum < 15)
                {
                    return;
                }
                waitNum = 0;
                // An absent or empty list would give a panel without buttons, so nothing is shown.
                if (bkc.ew4r324dsfsd == null || bkc.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432() == null || bkc.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432().Count == 0)
                {
                    return;
                }
                // GetAdornerLayer returns null when no ancestor supplies an adorner layer, and in
                // that case the hover does nothing.
                adornerLayer = AdornerLayer.GetAdornerLayer(this);
                if (adornerLayer != null)
                {
                    // The null check keeps repeated mouse moves from stacking several panels on
                    // the strip.
                    if (adorner == null)
                    {
                        adorner = new ContentTableAdorner(this, adornerLayer);
                        if (adorner != null)
                        {
                            adornerLayer.Add(adorner);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Called from ContentTableAdorner.Detach after the pointer leaves the panel. It removes
        /// every ContentTableAdorner on this element, not only the one held in the field, then
        /// clears the field so the next hover can build a new panel.
        /// </summary>
        public void Detach()
        {
            // Undoes the Collapsed state that the adorner constructor sets.
            this.Visibility = System.Windows.Visibility.Visible;
            if (adornerLayer != null)
            {
                Adorner[] adorners = adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (Adorner a in adorners)
                    {       
                        if (a is ContentTableAdorner)
                        {
                            adornerLayer.Remove(a);
                        }
                    }
                }
            }
            adorner = null;
        }

        

        private void TableContent_Loaded(object sender, RoutedEventArgs e)
        {
            // Outside a BookControl (FastLoadingBookControl) there are no contents to list.
            bkc = FindParentControl<BookControl>(this);
            if (bkc == null)
            {
                return;
            }
            // ZmBox must be set before any panel is built, because the adorner constructor reads
            // its ViewportHeight.
            ZmBox = bkc.myZoom;

            this.MouseEnter += this.ContentTable_MouseEnter;
            this.MouseLeave += this.ContentTable_MouseLeave;

            if (!isSetup && ZmBox != null)
            {
                isSetup = true;
                ZmBox.SizeChanged += new SizeChangedEventHandler(ZmBox_SizeChanged);
                ZmBox.Loaded += new RoutedEventHandler(ZmBox_Loaded);
                Application.Current.MainWindow.SizeChanged += new SizeChangedEventHandler(MainWindow_SizeChanged);
                Application.Current.MainWindow.Loaded += new RoutedEventHandler(MainWindow_Loaded);
            }

            (Application.Current.MainWindow as SyleVia.mainWindow).StateChanged += new EventHandler(ContentTable_StateChanged);
           
        }

        void ContentTable_StateChanged(object sender, EventArgs e)
        {
            // Repaints after the main window is minimized, maximized or restored.
            this.InvalidateVisual();
        }

        /// <summary>
        /// Stops the hover delay and drops the timer so a later MouseEnter counts from zero; an
        /// open panel is closed by its own MouseLeave instead.
        /// </summary>
        private void ContentTable_MouseLeave(object sender, MouseEventArgs e)
        {
            if(timer == null)
            {
                return;
            }
            timer.IsEnabled = false;
            timer = null;
            waitNum = 0;
        }

        private void ContentTable_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!this.IsMouseOver)
            {
                return;
            }
            // A repeated MouseEnter while a timer is already counting returns, so the delay is not
            // restarted; a running timer whose count is still zero is set up again.
            if (timer != null && timer.IsEnabled)
            {
                if (waitNum != 0)
                {
                    return;
                }
            }
            if (timer == null)
            {
                timer = new DispatcherTimer();
            }
            // With a 10 ms interval, waitNum measures the hover delay in ticks.
            timer.Interval = TimeSpan.FromMilliseconds(10);
            timer.Tick += new EventHandler(timer_Tick);
            waitNum = 0;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // A stopped or dropped timer can still deliver a queued tick, so this branch clears
            // the state instead of counting.
            if(timer == null || !timer.IsEnabled)
            {
                if(timer != null)
                {
                    timer.Stop();
                }
                waitNum = 0;
                timer = null;
                return;
            }
            if (waitNum >= 200)
            {
                timer.Stop();
                waitNum = 0;
                timer = null;
                return;
            }
            // At 22 ticks the delay is over: the timer is stopped and dropped before the checks,
            // so counting ends here whatever they decide.
            if (waitNum >= 22)
            {
                timer.Stop();
                waitNum = 0;
                timer = null;
                if (LeftToolBar.ActiveTool != ToolType.Selector)
                {
                    return;
                }
                if (bkc != null && bkc.ew4r324dsfsd != null && bkc.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
                this.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                if (ZmBox == null)
                {
                    return;
                }
                // Opens the panel only if the pointer is still over the strip when the delay ends;
                // the checks above mirror those in PreviewMouseMove.
                if (this.IsMouseOver)
                {
                    if (bkc.ew4r324dsfsd == null || bkc.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432() == null || bkc.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432().Count == 0)
                    {
                        return;
                    }
                    adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        if (adorner == null)
                        {
                            adorner = new ContentTableAdorner(this, adornerLayer);
                            if (adorner != null)
                            {
                                adornerLayer.Add(adorner);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Counting continues only while the timer runs.
                if (timer.IsEnabled)
                {
                    waitNum++;
                }
            }

        }

        /// <summary>
        /// Starts from the parent, so the element passed in is never returned itself; it climbs the
        /// visual tree to the nearest ancestor of type T, or gives null at the root. For a
        /// ContentTable inside a BookControl, T = BookControl returns that BookControl.
        /// </summary>
        public T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null)
            {
                return null;
            }

            if (dObj is T)
            {
                return dObj as T;
            }
            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                {
                    return dObj as T;
                }
            }
            return null;
        }

        private void ZmBox_Loaded(object sender, RoutedEventArgs e)
        {
            updateContentTable();
        }

        private void ZmBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            updateContentTable();
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            updateContentTable();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            updateContentTable();
        }

        /// <summary>
        /// Before the zoom box has been laid out its viewport size is zero, so the redraw waits
        /// until there is a real size for OnRender to use.
        /// </summary>
        private void updateContentTable()
        {
            if (ZmBox.ViewportHeight <= 0 || ZmBox.ViewportWidth <= 0)
            {
                return;
            }
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (ZmBox == null)
            {
                return;
            }
            // The rectangle runs from (1, 40) to (12, ViewportHeight - 30); a viewport 500 high
            // gives a strip 11 wide spanning y 40 to 470. Math.Max keeps the lower corner at y 1
            // or more, and below 70 the corners swap because Rect normalizes two points, so 50
            // gives y 20 to 40.
            Pen bdrpen = new Pen(Brushes.Red, 0.7);
            drawingContext.DrawRoundedRectangle(Brushes.Aquamarine, bdrpen, new Rect(new System.Windows.Point(1, 40), new System.Windows.Point(12, Math.Max(1, (ZmBox.ViewportHeight - 30)))), 2.0, 2.0);
        }
    }
}
