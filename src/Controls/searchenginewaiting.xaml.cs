/*
 * Shows a "search engine working" overlay with a rotating ring of dots and hover effects on a
 * cancel label. Visibility drives both interactivity and animation: when visible, the control
 * takes hit testing and a high Z-index and the timer rotates SRotate; when hidden or unloaded,
 * both stop. StopSearchEngineWaitingSign clears the main window's search flags and hides this
 * control along with the main window's border.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    public partial class SearchEngineWaiting : UserControl
    {
        /// <summary>
        /// The timer runs on this control's dispatcher, so Tick handlers can update SRotate
        /// directly.
        /// </summary>
        readonly DispatcherTimer aTimer;

        public SearchEngineWaiting()
        {
            InitializeComponent();
            // ContextIdle priority lets the animation yield to layout and input. With 60 ms ticks
            // of 36 degrees, one full turn takes 600 ms.
            aTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, Dispatcher);
            aTimer.Interval = new TimeSpan(0, 0, 0, 0, 60);

            Unloaded += Loading_Unloaded;
            Loaded += SearchEngineWaiting_Loaded;
            IsVisibleChanged += SearchEngineWaiting_IsVisibleChanged;
        }

        /// <summary>
        /// When shown, the overlay sits at Z-index 10002 and captures clicks. When hidden, it drops
        /// to 1 and lets clicks through.
        /// </summary>
        private void SearchEngineWaiting_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                IsHitTestVisible = true;
                Canvas.SetZIndex(this, 10002);
            }
            else
            {
                IsHitTestVisible = false;
                Canvas.SetZIndex(this, 1);
            }
        }

        private void SearchEngineWaiting_Loaded(object sender, RoutedEventArgs e)
        {
            IsHitTestVisible = true;
            Canvas.SetZIndex(this, 10002);
        }

        /// <summary>
        /// Stops the timer so it no longer ticks after the control leaves the tree.
        /// </summary>
        private void Loading_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Each Start adds one Tick subscription, and Stop removes one, so the two calls are
        /// expected to alternate.
        /// </summary>
        void Start()
        {
            if (aTimer == null)
            {
                return;
            }
            aTimer.Tick += HandleAnimationTick;
            aTimer.Start();
        }

        public void Stop()
        {
            if (aTimer == null)
            {
                return;
            }
            aTimer.Stop();
            aTimer.Tick -= HandleAnimationTick;
        }

        /// <summary>
        /// Adds 36 degrees per tick and wraps at 360. For example, 324 becomes 0.
        /// </summary>
        void HandleAnimationTick(object sender, EventArgs e)
        {
            SRotate.Angle = (SRotate.Angle + 36) % 360;
        }

        void HandleLoaded(object sender, RoutedEventArgs e)

        {
            // Places nine ellipses on ten 36-degree slots of a circle, starting at pi, which
            // leaves one slot empty.
            SetPosition(E0, Math.PI, 0, 2 * Math.PI / 10.0);
            SetPosition(E1, Math.PI, 1, 2 * Math.PI / 10.0);
            SetPosition(E2, Math.PI, 2, 2 * Math.PI / 10.0);
            SetPosition(E3, Math.PI, 3, 2 * Math.PI / 10.0);
            SetPosition(E4, Math.PI, 4, 2 * Math.PI / 10.0);
            SetPosition(E5, Math.PI, 5, 2 * Math.PI / 10.0);
            SetPosition(E6, Math.PI, 6, 2 * Math.PI / 10.0);
            SetPosition(E7, Math.PI, 7, 2 * Math.PI / 10.0);
            SetPosition(E8, Math.PI, 8, 2 * Math.PI / 10.0);
        }

        void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            // Uses centre (58, 58) and radius 58. For index 0, sin(pi) is 0 and cos(pi) is -1, so
            // Left is 58 and Top is 0. For index 1, Left is about 23.9 and Top about 11.1.
            ellipse.SetValue(Canvas.LeftProperty, 58 + Math.Sin(offset + posOffSet * step) * 58);
            ellipse.SetValue(Canvas.TopProperty, 58 + Math.Cos(offset + posOffSet * step) * 58);
        }

        /// <summary>
        /// Starts the animation when the control becomes visible and stops it when it is hidden.
        /// </summary>
        void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((Boolean)e.NewValue)
            { Start(); }
            else { Stop(); }
        }

        /// <summary>
        /// Does nothing unless the application's main window is a mainWindow. Otherwise it clears
        /// both the instance and static search flags before hiding.
        /// </summary>
        public void StopSearchEngineWaitingSign()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            mainWindow mainW = Application.Current.MainWindow as mainWindow;
            if (mainW == null)
            {
                return;
            }
            mainW.IsSearchEngineWorking = false;
            mainWindow.IsSearchPending = false;
            Stop();
            IsHitTestVisible = false;
            Visibility = Visibility.Collapsed;
            mainW.SearchEngineIsWorkingBorder.Visibility = Visibility.Collapsed;
            mainW.SearchEngineIsWorkingBorder.IsHitTestVisible = false;
        }

        /// <summary>
        /// Highlights the hovered text fully in white. CancelText_MouseLeave restores black at half
        /// opacity.
        /// </summary>
        private void TextBlock_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is TextBlock)
            {
                ((TextBlock)sender).Foreground = System.Windows.Media.Brushes.White;
                ((TextBlock)sender).Opacity = 1;
            }
        }

        private void CancelText_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is TextBlock)
            {
                ((TextBlock)sender).Foreground = System.Windows.Media.Brushes.Black;
                ((TextBlock)sender).Opacity = 0.5;
            }
        }

        /// <summary>
        /// Hovering the canvas makes the cancel label more visible. Leaving returns it to 0.5.
        /// </summary>
        private void Canvas_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CancelText.Opacity = 0.9;
        }

        private void Canvas_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CancelText.Opacity = 0.5;
        }
    }
}
