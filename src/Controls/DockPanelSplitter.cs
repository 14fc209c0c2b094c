/*
 * A draggable splitter that resizes the sibling placed just before it in its parent panel, which
 * it keeps as Target. Size changes come in through AdjustWidth and AdjustHeight: each adds the
 * delta to the running width or height field, and SetTargetWidth or SetTargetHeight then clamps
 * the result to the target's limits and the room left in the parent. On Loaded it hooks the
 * parent's SizeChanged to scale the height in proportion, hooks the main window's StateChanged,
 * and attaches a DockPanelSplitterAdorner that follows the splitter's visibility. The Dock value
 * sets the orientation, and a vertical grip dragged below 70 pixels hides its side panel and
 * switches the main window to a floating view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace SyleVia.Controls
{
    public class DockPanelSplitter : System.Windows.Controls.Control
    {
        /// <summary>
        /// Set by UpdateTargetElement to the sibling directly before the splitter, and left
        /// unchanged when there is no such sibling.
        /// </summary>
        public FrameworkElement Target;

        public static readonly DependencyProperty ProportionalResizeProperty;

        public static readonly DependencyProperty IsPressedProperty;

        public static readonly DependencyProperty IsMouseEnterProperty;

        public static readonly DependencyProperty ThicknessProperty;

        /// <summary>
        /// Running target width. AdjustWidth adds each signed delta to it and passes the sum to
        /// SetTargetWidth. If it starts at 0, a first 5-pixel drag asks for width 5, which is then
        /// raised to Target.MinWidth.
        /// </summary>
        public double width;

        public double height;

        /// <summary>
        /// Parent height at the last resize, used as the divisor for the proportional scale in
        /// ParentSizeChanged.
        /// </summary>
        private double prevParentWidth;

        private double prevParentHeight;

        /// <summary>
        /// Raised by UpdateMouseState with no arguments, so handlers have to read the splitter's
        /// state themselves.
        /// </summary>
        public event MouseUpdateHandler OnMouseUpdateStatus;
        public delegate void MouseUpdateHandler();

        //------------------------------------------------------------
        //
        // Constructors
        //
        //------------------------------------------------------------
        #region Constructors

        static DockPanelSplitter()
        {
            // ProportionalResize defaults to true, so ParentSizeChanged scales the target unless
            // it is turned off.
            ProportionalResizeProperty =
                DependencyProperty.Register("ProportionalResize", typeof(bool), typeof(DockPanelSplitter),
                                            new UIPropertyMetadata(true));

            IsPressedProperty =
                DependencyProperty.Register("IsPressed", typeof(bool), typeof(DockPanelSplitter),
                                            new UIPropertyMetadata(false));

            IsMouseEnterProperty =
                DependencyProperty.Register("IsMouseEnter", typeof(bool), typeof(DockPanelSplitter),
                                            new UIPropertyMetadata(false));

            // Changing Thickness reruns UpdateHeightWidth so the bar's cross dimension follows it;
            // the default is 4 device-independent pixels.
            ThicknessProperty =
                DependencyProperty.Register("Thickness", typeof(double), typeof(DockPanelSplitter),
                                            new UIPropertyMetadata(4.0, ThicknessChanged));

            // The default template is looked up under this type's own key, so a theme style for
            // DockPanelSplitter supplies its look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DockPanelSplitter),
                    new FrameworkPropertyMetadata(typeof(DockPanelSplitter)));

            BackgroundProperty.OverrideMetadata(
                typeof(DockPanelSplitter), new FrameworkPropertyMetadata(Brushes.Transparent));

            // Overriding the attached Dock metadata gives splitters a default of Left (vertical)
            // and reruns UpdateHeightWidth whenever Dock is set on one.
            DockPanel.DockProperty.OverrideMetadata(
                typeof(DockPanelSplitter), new FrameworkPropertyMetadata(Dock.Left, DockChanged));
        }
        #endregion Constructors

        //------------------------------------------------------------
        //
        // Public Properties
        //
        //------------------------------------------------------------
        #region Public Properties

        public bool ProportionalResize
        {
            get { return (bool)GetValue(ProportionalResizeProperty); }
            set { SetValue(ProportionalResizeProperty, value); }
        }

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        public bool IsMouseEnter
        {
            get { return (bool)GetValue(IsMouseEnterProperty); }
            set { SetValue(IsMouseEnterProperty, value); }
        }
        
        public double Thickness
        {
            get { return (double)GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }
        #endregion Public Properties

        public DockPanelSplitter()
        {
            Loaded += DockPanelSplitterLoaded;
            Unloaded += DockPanelSplitterUnloaded;
            // Sizes the bar for the default Left dock before any Dock value is applied: Width
            // becomes Thickness (4) and Height stays NaN, that is Auto.
            UpdateHeightWidth();
        }

        private void DockPanelSplitterLoaded(object sender, RoutedEventArgs e)
        {
            // Everything below needs a Panel parent; a splitter hosted elsewhere gets no size
            // tracking, adorner or visibility handling.
            var panel = Parent as Panel;

            if (panel == null)
                return;

            panel.SizeChanged += ParentSizeChanged;
            // Seeds the previous size so the first ParentSizeChanged compares against the loaded
            // size rather than 0.
            prevParentWidth = panel.ActualWidth;
            prevParentHeight = panel.ActualHeight;

            if (Application.Current.MainWindow is mainWindow)
                ((mainWindow)Application.Current.MainWindow).StateChanged += DockPanelSplitter_StateChanged;

            UpdateTargetElement();

            if (IsEnabled)
            {
                // A splitter named RightGrip gets its own margin, other vertical splitters share
                // one, and horizontal ones keep their margin.
                if(Name == "RightGrip")
                    Margin = new Thickness(0, 40, -1, 150);
                else if (!IsHorizontal)
                    Margin = new Thickness(-2, 30, 2, 40);

                Background = Brushes.Transparent;

                // GetAdornerLayer returns null when no adorner layer exists above the control in
                // the visual tree, so the adorner is created only when a layer is found.
                adornerLayer = AdornerLayer.GetAdornerLayer(this);

                if (adornerLayer != null)
                {
                    adorner = new DockPanelSplitterAdorner(this, adornerLayer);

                    if (adorner != null)
                    {
                        IsMouseEnter = true;
                        UpdateTargetElement();
                        adornerLayer.Add(adorner);
                    }
                }

                // Only enabled splitters hook visibility changes, since only they get an adorner.
                this.IsVisibleChanged += DockPanelSplitter_IsVisibleChanged;
            }
        }
        /// <summary>
        /// Both stay null when the splitter is disabled or no layer was found, and the visibility
        /// and window-state handlers then do nothing.
        /// </summary>
        DockPanelSplitterAdorner adorner;
        AdornerLayer adornerLayer;
        /// <summary>
        /// Copies the splitter's visibility onto its adorner and turns hit testing off on both when
        /// hidden, so a hidden grip cannot be grabbed through its adorner.
        /// </summary>
        private void DockPanelSplitter_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                if (adorner != null)
                {
                    this.IsHitTestVisible = true;
                    adorner.Visibility = Visibility.Visible;
                    adorner.IsHitTestVisible = true;
                }
            }
            else
            {
                if (adorner != null)
                {
                    this.IsHitTestVisible = false;
                    adorner.Visibility = Visibility.Hidden;
                    adorner.IsHitTestVisible = false;
                }
            }
        }

        /// <summary>
        /// On any window state other than Minimized, the existing adorner is removed and a new one
        /// is built on a freshly fetched adorner layer. Nothing happens if no adorner was ever
        /// created.
        /// </summary>
        private void DockPanelSplitter_StateChanged(object sender, EventArgs e)
        {
            if (Application.Current.MainWindow.WindowState != WindowState.Minimized)
            {
                if (adorner != null)
                {
                    if (adornerLayer != null)
                    {
                        UpdateTargetElement();
                        adornerLayer.Remove(adorner);

                        adornerLayer = AdornerLayer.GetAdornerLayer(this);

                        if (adornerLayer != null)
                        {
                            adorner = new DockPanelSplitterAdorner(this, adornerLayer);

                            if (adorner != null)
                            {
                                IsMouseEnter = true;
                                UpdateTargetElement();
                                adornerLayer.Add(adorner);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises OnMouseUpdateStatus only when it has subscribers; the sender argument is not
        /// used.
        /// </summary>
        public void UpdateMouseState(object sender)
        {
            if (OnMouseUpdateStatus != null)
            { 
                OnMouseUpdateStatus();
            }
        }

        /// <summary>
        /// Detaches only from the parent's SizeChanged; the StateChanged and IsVisibleChanged
        /// handlers stay attached.
        /// </summary>
        private void DockPanelSplitterUnloaded(object sender, RoutedEventArgs e)
        {
            var panel = Parent as Panel;

            if (panel == null)
                return;

            panel.SizeChanged -= ParentSizeChanged;
        }

        private static void DockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DockPanelSplitter)d).UpdateHeightWidth();
        }

        private static void ThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DockPanelSplitter)d).UpdateHeightWidth();
        }

        private void UpdateHeightWidth()
        {
            // A horizontal bar takes Thickness as its height and a vertical bar takes it as its
            // width. NaN leaves the other dimension on Auto so the DockPanel stretches it.
            if (IsHorizontal)
            {
                Height = Thickness;
                Width = double.NaN;
            }
            else
            {
                Width = Thickness;
                Height = double.NaN;
            }
        }

        public bool IsHorizontal
        {
            get
            {
                var dock = DockPanel.GetDock(this);
                return dock == Dock.Top || dock == Dock.Bottom;
            }
        }
        
        /// <summary>
        /// Returns true whenever Target is non-null. This can be a Target kept from an earlier call
        /// when the splitter is now first in the panel (IndexOf gives 0) or not among its children
        /// (-1).
        /// </summary>
        public bool UpdateTargetElement()
        {
            var panel = Parent as Panel;

            if (panel == null)
                return false;

            var ndx = panel.Children.IndexOf(this);

            if (ndx > 0 && panel.Children.Count > 0)
                Target = panel.Children[ndx - 1] as FrameworkElement;

            if (Target != null)
                return true;

            return false;
        }

        private void SetTargetWidth(double newWidth)
        {
            // Clamps to the target's MinWidth and MaxWidth first, so with MinWidth 50 a request of
            // 30 becomes 50.
            if (newWidth < Target.MinWidth)
                newWidth = Target.MinWidth;

            if (newWidth > Target.MaxWidth)
                newWidth = Target.MaxWidth;

            var parent = Parent as Panel;
            var dock = DockPanel.GetDock(this);

            var offsetX = Target.TransformToAncestor(parent) as MatrixTransform;

            // For a Left dock the width is also capped by the room to the parent's right edge
            // minus the splitter. A parent 1000 wide, a target at x 200 and Thickness 4 give a cap
            // of 796.
            if (dock == Dock.Left)
            {
                if (newWidth > (parent.ActualWidth - offsetX.Matrix.OffsetX - Thickness))
                    newWidth = (parent.ActualWidth - offsetX.Matrix.OffsetX - Thickness);
            }

            Target.Width = newWidth;
            // The left grip stores the new width in two places before the float check, so when the
            // panel floats the stored width is the value under 70.
            if (Name == "LeftGrip")
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoowd = newWidth;
                ((mainWindow)Application.Current.MainWindow).MyLeftTopTabControl.prevLeftWidth = newWidth;
                // press to float
                if (newWidth < 70)
                {
                    // The MinWidth clamp runs first, so this float branch can fire only when
                    // Target.MinWidth is below 70. It swaps the side panel for its cover elements,
                    // hides this grip and calls ShowLeftFloat.
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        ((mainWindow)Application.Current.MainWindow).LeftPanel.Visibility = Visibility.Hidden;
                        ((mainWindow)Application.Current.MainWindow).LeftCover.Visibility = Visibility.Visible;
                        ((mainWindow)Application.Current.MainWindow).LeftGrip.Visibility = Visibility.Hidden;
                        ((mainWindow)Application.Current.MainWindow).LeftCoverBottom.Visibility = Visibility.Visible;
                        ((mainWindow)Application.Current.MainWindow).LeftCoverBottom.IsHitTestVisible = true;

                        // The center grid is hidden only when the opposite side panel is also not
                        // visible.
                        if (((mainWindow)Application.Current.MainWindow).RightPanel.Visibility != Visibility.Visible && ((mainWindow)Application.Current.MainWindow).centerGrid1.Visibility == Visibility.Visible)
                        {
                            ((mainWindow)Application.Current.MainWindow).centerGrid1.Visibility = Visibility.Hidden;
                        }

                        this.IsHitTestVisible = false;
                        this.Visibility = Visibility.Hidden;

                        ((mainWindow)Application.Current.MainWindow).ShowLeftFloat();
                    }
                }
            }
            else if (IsHorizontal == false)
            {
                // Every vertical splitter not named LeftGrip takes this branch and updates the
                // right-side width values.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.regfowoed = newWidth;
                ((mainWindow)Application.Current.MainWindow).RightTopTabControl.prevRightWidth = newWidth;


                // press to float
                if (newWidth < 70)
                {
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        ((mainWindow)Application.Current.MainWindow).RightPanel.Visibility = Visibility.Hidden;
                        ((mainWindow)Application.Current.MainWindow).RightCover.Visibility = Visibility.Visible;
                        ((mainWindow)Application.Current.MainWindow).RightGrip.Visibility = Visibility.Hidden;
                        ((mainWindow)Application.Current.MainWindow).RightCoverBottom.Visibility = Visibility.Visible;
                        ((mainWindow)Application.Current.MainWindow).RightCoverBottom.IsHitTestVisible = true;

                        if (((mainWindow)Application.Current.MainWindow).LeftPanel.Visibility != Visibility.Visible && ((mainWindow)Application.Current.MainWindow).centerGrid1.Visibility == Visibility.Visible)
                        {
                            ((mainWindow)Application.Current.MainWindow).centerGrid1.Visibility = Visibility.Hidden;
                        }

                        this.IsHitTestVisible = false;
                        this.Visibility = Visibility.Hidden;

                        ((mainWindow)Application.Current.MainWindow).ShowRightFloat();
                    }
                }
            }
        }
        
        private void SetTargetHeight(double newHeight)
        {
            if (newHeight < Target.MinHeight)
                newHeight = Target.MinHeight;

            if (newHeight > Target.MaxHeight)
                newHeight = Target.MaxHeight;

            var parent = Parent as Panel;
            var dock = DockPanel.GetDock(this);

            var offsetY = Target.TransformToAncestor(parent) as MatrixTransform;

            // Only a Top dock caps the height by the space left below the target; other docks are
            // limited only by MinHeight and MaxHeight.
            if (dock == Dock.Top)
            {
                if (newHeight > (parent.ActualHeight - offsetY.Matrix.OffsetY - Thickness))
                    newHeight = (parent.ActualHeight - offsetY.Matrix.OffsetY - Thickness);
            }

            Target.Height = newHeight;
        }
        
        /// <summary>
        /// Scales the target's height by the ratio of the parent's new height to its old one; the
        /// width is not scaled. For example, a parent growing from 600 to 900 gives rY 1.5, so a
        /// target 200 high asks for 300 before clamping. When the previous height was 0 the ratio
        /// is infinite and scaling is skipped, but the new size is still recorded.
        /// </summary>
        private void ParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ProportionalResize == false)
                return;

            // Unlike the Loaded handler, which accepts any Panel, this needs the parent to be a
            // DockPanel.
            var parent = Parent as DockPanel;

            if (parent == null)
                return;

            var rY = parent.ActualHeight / prevParentHeight;

            if (!double.IsInfinity(rY))
                SetTargetHeight(Target.Height * rY);

            prevParentWidth = parent.ActualWidth;
            prevParentHeight = parent.ActualHeight;
        }
        
        /// <summary>
        /// For Dock.Right the delta is negated, so a move of +5 shrinks a running width of 200 to
        /// 195. Returns the signed delta that was applied.
        /// </summary>
        public double AdjustWidth(double dx, Dock dock)
        {
            if (dock == Dock.Right)
                dx = -dx;

            width += dx;

            SetTargetWidth(width);

            return dx;
        }

        /// <summary>
        /// For Dock.Bottom the delta is negated, the same way AdjustWidth treats Dock.Right.
        /// Returns the signed delta that was applied.
        /// </summary>
        public double AdjustHeight(double dy, Dock dock)
        {
            if (dock == Dock.Bottom)
                dy = -dy;

            height += dy;

            SetTargetHeight(height);

            return dy;
        }
    }
}
