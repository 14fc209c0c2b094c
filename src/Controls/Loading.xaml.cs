/*
 * Draws a spinning loading indicator: when it loads, nine ellipses are placed on a circle, and
 * while it is visible a dispatcher timer rotates them by 36 degrees every 60 ms, one full turn per
 * 600 ms. Visibility changes start and stop the timer, and unloading stops it.
 */
namespace SyleVia.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using System.Windows.Threading;

    public partial class Loading : UserControl
    {
        readonly DispatcherTimer aTimer;

        public Loading()
        {
            InitializeComponent();

            // ContextIdle means ticks run only after the dispatcher has finished higher-priority
            // work such as layout and input.
            aTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, Dispatcher)
            {
                Interval = new TimeSpan(0, 0, 0, 0, 60)
            };

            // Stopping on unload keeps a removed control from ticking on.
            Unloaded += Loading_Unloaded;
        }

        void Loading_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        void Start()
        {
            if (aTimer == null)
            {
                return;
            }

            // Start adds the tick handler and Stop removes it, so each Start needs a matching Stop
            // to keep a single handler attached.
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

        void HandleAnimationTick(object sender, EventArgs e)
        {
            // Steps one tenth of a turn and wraps, e.g. 324 + 36 = 360 becomes 0.
            SRotate.Angle = (SRotate.Angle + 36) % 360;
        }

        void HandleLoaded(object sender, RoutedEventArgs e)
        {
            const double offset = Math.PI;
            // 2π/10 is 36 degrees, the same step the tick uses; the nine ellipses fill slots 0 to
            // 8, leaving slot 9 empty.
            const double step = Math.PI * 2 / 10.0;

            SetPosition(E0, offset, 0.0, step);
            SetPosition(E1, offset, 1.0, step);
            SetPosition(E2, offset, 2.0, step);
            SetPosition(E3, offset, 3.0, step);
            SetPosition(E4, offset, 4.0, step);
            SetPosition(E5, offset, 5.0, step);
            SetPosition(E6, offset, 6.0, step);
            SetPosition(E7, offset, 7.0, step);
            SetPosition(E8, offset, 8.0, step);
        }

        void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            // Radius 58 around the centre (58, 58); with offset π, slot 0 gives sin π = 0 and cos
            // π = -1, so E0 sits at (58, 0), the top centre.
            ellipse.SetValue(Canvas.LeftProperty, 58 + Math.Sin(offset + posOffSet * step) * 58);
            ellipse.SetValue(Canvas.TopProperty, 58 + Math.Cos(offset + posOffSet * step) * 58);
        }

        void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                Start();
            }
            else
            {
                Stop();
            }
        }
    }
}
