/*
 * Hosts a book's page view in a ScrollViewer and scales and rotates its Grid content through a
 * LayoutTransform built from the shared ScaleTransform sct plus a RotateTransform; the setters
 * keep ZmRate, in percent, equal to value times 100. Toggle buttons found by name in the template
 * are wired to handlers, most of which first test flags on the main window's
 * allControls.dsfwsdrfr3432.ew4r324dsfsd and uncheck themselves when blocked. The wheel turns
 * pages at low zoom and scrolls otherwise. Left press, move and release pan the view or start
 * zoom, snapshot, lens and selection adorners. Zoom, angle and offsets are written back to
 * ew4r324dsfsd except while IsUpDatingUI is set.
 */
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using SyleVia.Interface;
using System.Windows.Threading;

namespace SyleVia.Zoom
{
    using System.Runtime;

    using Path = System.Windows.Shapes.Path;
    using Point = System.Windows.Point;

    public class Zoom : ScrollViewer, INotifyPropertyChanged, IDisposable
    {
        private const double NearZero = 0.0000001;
        /// <summary>
        /// This class sets it to true when the pointer scrolls the view, when a hand pan moves it,
        /// and when a percentage zoom is applied. Nothing in this class sets it back to false, so
        /// it records that such a change has happened since whoever reads it last cleared it.
        /// </summary>
        public bool izdmeiw;
        /// <summary>
        /// When true, nearly every handler and public method returns at once. The zoom setters then
        /// skip writing into ew4r324dsfsd and take the rotation from
        /// MyFastLoadingBookControl.LoadedBook instead.
        /// </summary>
        public bool sikiwoow;
        /// <summary>
        /// Scale factor applied to sct, where 1 means 100%. The percentage setters assign it
        /// directly, zoomItNow multiplies it by the same clamped factor as ZmRate, and the rotate
        /// handlers read it to build their own scale.
        /// </summary>
        private double value = 0;
        /// <summary>
        /// Pointer position relative to this control at the previous pan step. Each move scrolls by
        /// the difference from it and then replaces it, so the offset follows the pointer step by
        /// step without drifting.
        /// </summary>
        private Point panLastPoint;
        /// <summary>
        /// Set on a left press when the Pan tool is active, or when Space is held with ZoomPlus. It
        /// is cleared on left release together with skopowsooens.
        /// </summary>
        private bool isPanDown = false;
        /// <summary>
        /// True while a hand pan is in progress. It turns left-button moves into scrolling and
        /// keeps the zoom-plus and selector drag branches of the move handler from running.
        /// </summary>
        public bool skopowsooens;
        /// <summary>
        /// Cursor that was showing when a pan started, stored just before the hand cursor replaces
        /// it.
        /// </summary>
        private Cursor lastCursor;

        /// <summary>
        /// Position of the most recent wheel event over this control, relative to the control.
        /// </summary>
        private Point wheelPoint = default(System.Windows.Point);
        /// <summary>
        /// Combo box found as PART_ZmComboBox. Every zoom setter that changes ZmRate writes the
        /// rounded percentage into it, such as "125%", when it is present.
        /// </summary>
        public myComboBox srwerwerewre = null;
        /// <summary>
        /// FullScreen window while it is shown. It is set to null once ShowDialog returns and also
        /// by the Closed handler, which runs before ShowDialog returns.
        /// </summary>
        private FullScreen fullscreen = null;

        /// <summary>
        /// Template parts looked up by name in OnApplyTemplate and again in Zoom_StateChanged. Any
        /// of them is null if the template lacks that part, which is why most uses test them first.
        /// </summary>
        private ToggleButton FitHeightButton;
        private ToggleButton FitWidthButton;
        /// <summary>
        /// Its Checked and Unchecked handlers show or hide the ink canvas and the note canvas of
        /// the book control.
        /// </summary>
        public ToggleButton ShowNoteButton;
        public ToggleButton RotateLeftButton;
        public ToggleButton RotateRightButton;
        public ToggleButton SummaryButton;
        public ToggleButton HidePanelButton;
        public ToggleButton FitViewButton;
        /// <summary>
        /// Set when a wheel event over this control starts being handled, and cleared when that
        /// handling runs to its end.
        /// </summary>
        public bool IsWheeling = false;

        /// <summary>
        /// Counts wheel notches for page turning. Above 102% zoom a turn needs ct to reach a
        /// multiple of 5 while the view sits at a scroll edge. Both wheel directions share this
        /// counter.
        /// </summary>
        private int ct = 0;
        /// <summary>
        /// Tick of the previous upward or downward page turn at low zoom. A new turn in the same
        /// direction less than 0.1 s later is treated as super scrolling.
        /// </summary>
        long prevTimeUp = 0;
        long prevTimeDown = 0;

        /// <summary>
        /// Counts presses that armed a snapshot or zoom-plus drag. An adorner that starts resets it
        /// to 0, and three presses without one switch the tool back to Selector.
        /// </summary>
        int PanSnapShotCounter = 0;
        /// <summary>
        /// Screen position, from Win32GetCursorPos, where the current left press started. Both
        /// release handlers set it to null. IsDragEnough measures pointer travel from it.
        /// </summary>
        Point? DragEnoughPoint = default(Point?);

        /// <summary>
        /// Gesture flags set by the left press and read by the move handler. The left release
        /// clears the zoom-plus pair but not the snapshot pair.
        /// </summary>
        public bool IsSnapShotDown;
        public bool IsZoomPlusDown;
        public bool IsZoomPlusDragged;
        /// <summary>
        /// Press position relative to the current page image, handed to ZoomAdorner as its start.
        /// </summary>
        private Point ZoomPlusMinusStartPoin;
        /// <summary>
        /// Press position relative to this control, handed to every adorner as its start point.
        /// </summary>
        private Point AdornerStartPoint;
        /// <summary>
        /// Press position relative to this control, handed to SnapShotAdorner.
        /// </summary>
        private Point SnapShotStartPoin;
        public bool IsSnapShotDragged;
        /// <summary>
        /// Set once a ZoomLensAdorner has been added, so later moves do not add a second lens.
        /// Nothing in this class clears it.
        /// </summary>
        public bool IsLenAdornerWorking;
        /// <summary>
        /// Set while a saved view is restored or a rectangle zoom runs. It stops the zoom setters,
        /// the rotate handlers and Zoom_ScrollChanged from writing intermediate rate, angle and
        /// offsets back into ew4r324dsfsd.
        /// </summary>
        public bool IsUpDatingUI;

        /// <summary>
        /// The disposing flag is not consulted: both the explicit and the finalizer path dispose
        /// the full-screen window when one is held.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (fullscreen != null)
            {
                fullscreen.Dispose();
            }
        }

        /// <summary>
        /// Runs the shared cleanup, then removes this object from the finalizer queue so the
        /// cleanup does not run a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Finalizer path, reached only when Dispose was never called.
        /// </summary>
        ~Zoom()
        {
            Dispose(false);
        }
        /// <summary>
        /// Zoom setters change this instance's ScaleX and ScaleY and place this same instance in
        /// each new TransformGroup. The rotate handlers build their own ScaleTransform from value
        /// instead.
        /// </summary>
        public ScaleTransform sct = new System.Windows.Media.ScaleTransform();

        public double zdfoowos = 0.1;
        public bool zoowenmosow = true;
        DispatcherTimer slowTimer = new DispatcherTimer();
        List<long> keyingTimesUp = new List<long>();
        List<long> keyingTimesDown = new List<long>();

        /// <summary>
        /// Outside the designer, the constructor hooks the input handlers and subscribes to the
        /// main window's StateChanged. That needs Application.Current.MainWindow to already be a
        /// mainWindow, because the cast would otherwise give null.
        /// </summary>
        public Zoom()
            : base()
        {
            // The designer skips all wiring, so the control shows there without needing the
            // application's main window.
            if (!IsInDesignerMode)
            {
                // Clipping keeps a scaled or rotated page from painting outside the viewer's
                // bounds.
                this.ClipToBounds = true;
                VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                MinHeight = 5;
                MinWidth = 5;
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;
                // Scrolling, left press and release, right press, move, bubbling mouse-up and key
                // preview all route into this class, which builds its gesture handling on top of
                // ScrollViewer.
                ScrollChanged += new ScrollChangedEventHandler(Zoom_ScrollChanged);
                PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Zoom_PreviewMouseLeftButtonDown);
                PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Zoom_PreviewMouseLeftButtonUp);
                PreviewMouseRightButtonDown += new MouseButtonEventHandler(Zoom_PreviewMouseRightButtonDown);

                PreviewMouseMove += new System.Windows.Input.MouseEventHandler(Zoom_PreviewMouseMove);
                MouseUp += new MouseButtonEventHandler(Zoom_MouseUp);
                PreviewKeyDown += new KeyEventHandler(Zoom_PreviewKeyDown);
                (Application.Current.MainWindow as mainWindow).StateChanged += new EventHandler(Zoom_StateChanged);

                // Scale 1 matches the registered ZmRate default of 100.
                value = 1f;

                // On first load the fit-height button is clicked, so the page opens sized to the
                // viewport height.
                Loaded += new RoutedEventHandler(Zoom_Loaded);

                // Focusable lets the wheel and move handlers give this control keyboard focus, so
                // Ctrl+plus and Ctrl+minus reach Zoom_PreviewKeyDown. A null FocusVisualStyle
                // shows no focus rectangle.
                Focusable = true;
                FocusVisualStyle = null;
            }
        }


        void Zoom_Loaded(object sender, RoutedEventArgs e)
        {
            // The part is null when the template had no PART_ZmFitHeightToggleButton.
            if (this.FitHeightButton != null)
            {
                // Raises the button's Click routed event, which runs the Click handlers attached
                // to that button. The fit-height logic in this class is attached to
                // PreviewMouseLeftButtonDown.
                FitHeightButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
        }

        /// <summary>
        /// A right press anywhere except inside a TextBox makes the book control the keyboard
        /// target, the same bookkeeping the left-button handlers do.
        /// </summary>
        void Zoom_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is TextBox)
            {
                return;
            }
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;
        }


        /// <summary>
        /// Reads the default value of the design-mode property metadata, which a designer host sets
        /// to true. At run time it is false.
        /// </summary>
        public static bool IsInDesignerMode
        {
            get { return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue; }
        }

        /// <summary>
        /// Template parts are looked up again each time the main window state changes. Each handler
        /// is removed before it is added, so a click runs it only once.
        /// </summary>
        private void Zoom_StateChanged(object sender, EventArgs e)
        {
            // ShowNoteButton is not looked up again here, so its Checked and Unchecked handlers
            // stay the ones attached in OnApplyTemplate.
            srwerwerewre = this.Template.FindName("PART_ZmComboBox", this) as myComboBox;
            FitHeightButton = this.Template.FindName("PART_ZmFitHeightToggleButton", this) as ToggleButton;
            if (FitHeightButton != null)
            {
                // Removing a newly created delegate works because delegates compare equal when
                // target and method match, so a handler attached in OnApplyTemplate is removed
                // first and not doubled.
                FitHeightButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(FitHeightButton_PreviewMouseLeftButtonDown);
                FitHeightButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitHeightButton_PreviewMouseLeftButtonDown);
            }
            FitWidthButton = this.Template.FindName("PART_ZmFitWidthToggleButton", this) as ToggleButton;
            if (FitWidthButton != null)
            {
                FitWidthButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(FitWidthButton_PreviewMouseLeftButtonDown);
                FitWidthButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitWidthButton_PreviewMouseLeftButtonDown);
            }
            FitViewButton = this.Template.FindName("PART_ZmFitViewToggleButton", this) as ToggleButton;
            if (FitViewButton != null)
            {
                FitViewButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(FitViewButton_PreviewMouseLeftButtonDown);
                FitViewButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitViewButton_PreviewMouseLeftButtonDown);
            }
            ToggleButton PlusButton = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
            if (PlusButton != null)
            {
                PlusButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ZmPlusButton_PreviewMouseLeftButtonDown);
                PlusButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZmPlusButton_PreviewMouseLeftButtonDown);
            }
            ToggleButton MinusButton = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
            if (MinusButton != null)
            {
                MinusButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ZmMinusButton_PreviewMouseLeftButtonDown);
                MinusButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZmMinusButton_PreviewMouseLeftButtonDown);
            }
            RotateLeftButton = this.Template.FindName("PART_RotateLeftButton", this) as ToggleButton;
            if (RotateLeftButton != null)
            {
                RotateLeftButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(RotateLeftButton_PreviewMouseLeftButtonDown);
                RotateLeftButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(RotateLeftButton_PreviewMouseLeftButtonDown);
            }
            RotateRightButton = this.Template.FindName("PART_RotateRightButton", this) as ToggleButton;
            if (RotateRightButton != null)
            {
                RotateRightButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(RotateRightButton_PreviewMouseLeftButtonDown);
                RotateRightButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(RotateRightButton_PreviewMouseLeftButtonDown);
            }
            HidePanelButton = this.Template.FindName("PART_HidePanelButton", this) as ToggleButton;
            if (HidePanelButton != null)
            {
                HidePanelButton.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(HidePanelButton_PreviewMouseLeftButtonDown);
                HidePanelButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HidePanelButton_PreviewMouseLeftButtonDown);
            }
            System.Windows.Controls.Primitives.ToggleButton fullScreen = this.Template.FindName("fullScreen", this) as System.Windows.Controls.Primitives.ToggleButton;
            if (fullScreen != null)
            {
                fullScreen.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(FullScreenButton_PreviewMouseLeftButtonDown);
                fullScreen.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FullScreenButton_PreviewMouseLeftButtonDown);
            }
        }
        /// <summary>
        /// Sizes the ink canvas sdfsdf3432dfsdfds and NoteCanvas to the render size of the current
        /// page image igosooerweoowg[slsooejgoemg]. The full-screen path calls it so that the
        /// canvas size it passes along matches the page.
        /// </summary>
        public void sdferweuiwp()
        {
            if (sikiwoow)
            {
                return;
            }
            // The whole chain is tested before any use, and the page list must hold at least one
            // image, because slsooejgoemg indexes it.
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
            {
                int pageIndex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                double width = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[pageIndex].RenderSize.Width;
                double height = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[pageIndex].RenderSize.Height;
                // Height and width are checked on their own. A page rendered as 800 wide by 0 high
                // sets only the widths to 800, and a NaN size from an unmeasured image is skipped.
                if (height > 0 && !double.IsNaN(height))
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Height = height;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Height = height;
                }
                if (width > 0 && !double.IsNaN(width))
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Width = width;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Width = width;
                }
            }
        }
        /// <summary>
        /// Opens a modal FullScreen window on the monitor under the cursor. The order matters:
        /// canvases are sized first, then the main window's Topmost is turned off, then the window
        /// is built, its close handlers attached, and finally shown.
        /// </summary>
        private void FullScreenButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }

            // Returns when no book is open (gfhgf5645654fghgf is null) or the chain to it is
            // missing.
            if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            // Only a ToggleButton sender goes on. A press that arrives while the pointer is not
            // over the button is ignored.
            if (!(sender is ToggleButton))
            {
                return;
            }
            ToggleButton thetogglebutton = sender as ToggleButton;
            if (thetogglebutton != null)
            {
                if (!thetogglebutton.IsMouseOver)
                {
                    return;
                }
            }
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                // The common blocking test used throughout this class: the action proceeds only
                // when sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is true and both dgf43543fdgfdf
                // and dfg435fdgdf43 are false.
                if (!(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                {
                    return;
                }
            }
            // Canvas sizes must be current before their Width and Height are read below and passed
            // to FullScreen.
            sdferweuiwp();
            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
            (Application.Current.MainWindow as mainWindow).Topmost = false;
            (Application.Current.MainWindow as mainWindow).idfisfer = true;

            Point curPos = e.GetPosition(this);
            // Win32GetCursorPos gives screen pixels. They are truncated to ints because
            // Screen.FromPoint takes a System.Drawing.Point, so (1920.7, 40.2) becomes (1920, 40),
            // which selects the screen containing that pixel.
            Point cursorPos = SyleVia.Utilities.Utilities.Win32GetCursorPos();
            System.Drawing.Point point = new System.Drawing.Point((int)cursorPos.X, (int)cursorPos.Y);
            var myScreen = System.Windows.Forms.Screen.FromPoint(point);
            fullscreen = null;
            if (!(Application.Current.MainWindow is mainWindow))
            {
                return;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls == null)
            {
                return;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null)
            {
                return;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds == null)
            {
                return;
            }
            double inkcanvasWidth = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Width;
            double inkcanvasHeight = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Height;

            // The second FullScreen argument is true only when the note button exists and is
            // checked. In every other case it is false.
            if (ShowNoteButton != null)
            {
                if (ShowNoteButton.IsChecked == true)
                {
                    fullscreen = new FullScreen((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd, true, inkcanvasWidth, inkcanvasHeight);
                }
                else
                {
                    fullscreen = new FullScreen((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd, false, inkcanvasWidth, inkcanvasHeight);
                }
            }
            else
            {
                fullscreen = new FullScreen((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd, false, inkcanvasWidth, inkcanvasHeight);
            }
            // The window shows on the chosen screen, stays above others, and is owned by the main
            // window, so it closes with its owner.
            fullscreen.CurrentScreen = myScreen;
            fullscreen.Topmost = true;
            fullscreen.Owner = (Application.Current.MainWindow as mainWindow);

            (sender as ToggleButton).IsChecked = false;
            if (fullscreen != null)
            {
                (Application.Current.MainWindow as mainWindow).idfisfer = true;
                // The handlers must be attached before ShowDialog, because that call blocks until
                // the window has closed.
                fullscreen.Closing += new System.ComponentModel.CancelEventHandler(fullscreen_Closing);
                fullscreen.Closed += new EventHandler(fullscreen_Closed);
            }

            if (fullscreen != null)
            {
                // ShowDialog blocks here. Closing and Closed both fire before it returns, so
                // fullscreen_Closed still finds the field set and does its cleanup.
                fullscreen.ShowDialog();
            }
            // Runs after the dialog has fully closed. The Closed handler has normally cleared the
            // field already.
            fullscreen = null;
        }

        /// <summary>
        /// Detaches both handlers, clears the window's references, and then makes the same static
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks call that the wheel handler makes every second
        /// page turn.
        /// </summary>
        void fullscreen_Closed(object sender, EventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            if (!(Application.Current.MainWindow is mainWindow))
            {
                return;
            }
            // The flag idfisfer is true while the full-screen window is open and is set back to
            // false here.
            if (fullscreen != null)
            {
                (Application.Current.MainWindow as mainWindow).idfisfer = false;
                // Unsubscribing a new delegate instance removes the one added when the window
                // opened, since delegate equality compares target and method.
                fullscreen.Closing -= new System.ComponentModel.CancelEventHandler(fullscreen_Closing);
                fullscreen.Closed -= new EventHandler(fullscreen_Closed);
                fullscreen.CurrentScreen = null;
                fullscreen.Topmost = false;
                fullscreen.CleanIt();
                fullscreen.Close();
                fullscreen.DigitalRuler = null;
                fullscreen.fullScreenToolBar = null;
                fullscreen.FullScreenNoteCanvas = null;
                fullscreen.FullScreenBookmyInkCanvas = null;
                fullscreen = null;
            }
            // Runs whether or not fullscreen was still set.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
        }

        /// <summary>
        /// Runs before Closed. When the closing window had ink shown (IsShowInk), it restores the
        /// main ink canvas and note canvas to visible and editable, using the current left toolbar
        /// tool, and reloads the notes.
        /// </summary>
        void fullscreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            if (!(Application.Current.MainWindow is mainWindow))
            {
                return;
            }
            // The is-check confirms the type, so the following as-cast never yields null here.
            if (sender is FullScreen)
            {
                FullScreen closingScreen = sender as FullScreen;
                if (closingScreen != null)
                {
                    (Application.Current.MainWindow as mainWindow).idfisfer = false;
                    closingScreen.Closing -= new System.ComponentModel.CancelEventHandler(fullscreen_Closing);
                    fullscreen.CurrentScreen = null;
                    fullscreen.Topmost = false;
                    fullscreen.CleanIt();
                }
                // Restoring is skipped when the full-screen window did not show ink, leaving the
                // main canvases as they were.
                if (closingScreen != null && closingScreen.IsShowInk)
                {
                    bool need = true;
                    if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                    {
                        need = false;
                    }
                    if (need && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.EditingMode = Interface.LeftToolBar.MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.DefaultDrawingAttributes = Interface.LeftToolBar.HighLightAttributes;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Visibility = Visibility.Visible;
                        // The note canvas takes hits only with the Selector or Text tool. With any
                        // other tool it lets input through to the ink canvas.
                        // ShowNoteButton_Checked and CheckShowNoteButton follow the same rule.
                        if (Interface.LeftToolBar.ActiveTool == ToolType.Selector || Interface.LeftToolBar.ActiveTool == ToolType.Text)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = true;
                        }
                        else
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = false;
                        }
                        (Application.Current.MainWindow as mainWindow).myLeftToolBar.UpdateDrawingAttributes();
                        // Marks notes as shown (dfg435fgddfg45754dfg343), drops the cached
                        // pageInfo, and reloads notes through ldfdsaovueronote.
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 = true;
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.pageInfo = null;
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl with plus or minus, on either the main keyboard or the numpad, zooms by 10% of the
        /// current rate, provided a book is open and not blocked.
        /// </summary>
        void Zoom_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            // These guards dereference allControls without testing it for null. They use the same
            // blocking flags as the button handlers.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            // Worked example: from 100%, Ctrl+plus gives 110%, then 121%. Ctrl+minus from 110%
            // gives 99%, not 100%, because 1.1 and 0.9 do not cancel.
            if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    zoomItNow(1.1);
                    // Marking the key handled stops the ScrollViewer and later handlers from also
                    // acting on it.
                    e.Handled = true;
                }
            }
            if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    zoomItNow(0.9);
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Bubbling mouse-up for either button. It settles keyboard focus and closes the
        /// page-number popup when the release lands on the page area.
        /// </summary>
        void Zoom_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared first, before any early return, so the next gesture always measures its drag
            // from its own press.
            DragEnoughPoint = null;
            if (e.OriginalSource is TextBox)
            {
                return;
            }

            if (sikiwoow)
            {
                return;
            }
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            // The search starts at the element's parent, so the match must be an ancestor named
            // PART_EditableTextBox. Such a click hands keyboard focus to that text box and marks
            // no key target.
            if (element != null && FindParentControl((FrameworkElement)element, "PART_EditableTextBox"))
            {
                // Finds the nearest TextBox ancestor through the visual tree.
                TextBox tx = this.FindParentControl<System.Windows.Controls.TextBox>((DependencyObject)element);
                if (tx != null)
                {
                    tx.Focus();
                    Keyboard.Focus(tx);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                }
                return;
            }
            if (element != null && FindParentControl((FrameworkElement)element, "PART_ZmComboBox"))
            {
                return;
            }

            // Any other release ends typing in the resize combo and makes the book control the
            // keyboard target again.
            myComboBox.IsResizeComboTextBoxInputing = false;
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;

            _isMouseDown = false;

            FrameworkElement MouseUpElement = e.OriginalSource as FrameworkElement;
            // Walks up visual parents until one is named mainCanvasContentPresenter. The walk
            // stops with null at the root or at the first parent that is not a FrameworkElement.
            while (MouseUpElement != null && MouseUpElement.Name != "mainCanvasContentPresenter")
            {
                MouseUpElement = VisualTreeHelper.GetParent(MouseUpElement) as FrameworkElement;
            }

            if (MouseUpElement == null)
                return;
            if (MouseUpElement.Name != "mainCanvasContentPresenter")
                return;

            // The popup is closed only for releases on the page area, so clicks on the toolbar
            // leave it open.
            SyleVia.Zoom.PageNumberDigitsControl PageNumberDigitsControlForClose = this.Template.FindName("PART_PageNumberDigitsControl", this) as SyleVia.Zoom.PageNumberDigitsControl;
            if (PageNumberDigitsControlForClose != null)
            {
                PageNumberDigitsControlForClose.ClosePopup();
            }
        }


        /// <summary>
        /// Looks up the named template parts and attaches their PreviewMouseLeftButtonDown
        /// handlers. Zoom_StateChanged repeats this, removing before adding.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            srwerwerewre = this.Template.FindName("PART_ZmComboBox", this) as myComboBox;
            FitHeightButton = this.Template.FindName("PART_ZmFitHeightToggleButton", this) as ToggleButton;
            if (FitHeightButton != null)
            {
                FitHeightButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitHeightButton_PreviewMouseLeftButtonDown);
            }
            FitWidthButton = this.Template.FindName("PART_ZmFitWidthToggleButton", this) as ToggleButton;
            if (FitWidthButton != null)
            {
                FitWidthButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitWidthButton_PreviewMouseLeftButtonDown);
            }
            FitViewButton = this.Template.FindName("PART_ZmFitViewToggleButton", this) as ToggleButton;
            if (FitViewButton != null)
            {
                FitViewButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FitViewButton_PreviewMouseLeftButtonDown);
            }
            ToggleButton PlusButton = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
            if (PlusButton != null)
            {
                PlusButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZmPlusButton_PreviewMouseLeftButtonDown);
            }
            ToggleButton MinusButton = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
            if (MinusButton != null)
            {
                MinusButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ZmMinusButton_PreviewMouseLeftButtonDown);
            }
            // PART_NoteButton is used without a null test, so the template must contain it. Its
            // Checked and Unchecked handlers are attached only here.
            ShowNoteButton = this.Template.FindName("PART_NoteButton", this) as ToggleButton;
            ShowNoteButton.Checked += new RoutedEventHandler(ShowNoteButton_Checked);
            ShowNoteButton.Unchecked += new RoutedEventHandler(ShowNoteButton_Unchecked);

            RotateLeftButton = this.Template.FindName("PART_RotateLeftButton", this) as ToggleButton;
            if (RotateLeftButton != null)
            {
                RotateLeftButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(RotateLeftButton_PreviewMouseLeftButtonDown);
            }
            RotateRightButton = this.Template.FindName("PART_RotateRightButton", this) as ToggleButton;
            if (RotateRightButton != null)
            {
                RotateRightButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(RotateRightButton_PreviewMouseLeftButtonDown);
            }
            HidePanelButton = this.Template.FindName("PART_HidePanelButton", this) as ToggleButton;
            if (HidePanelButton != null)
            {
                HidePanelButton.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HidePanelButton_PreviewMouseLeftButtonDown);
            }
            System.Windows.Controls.Primitives.ToggleButton fullScreen = this.Template.FindName("fullScreen", this) as System.Windows.Controls.Primitives.ToggleButton;
            if (fullScreen != null)
            {
                fullScreen.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FullScreenButton_PreviewMouseLeftButtonDown);
            }
        }

        /// <summary>
        /// Zooms out by 10%. The press is marked handled first, so the toggle never flips by
        /// itself, and every refusal path unchecks the button explicitly.
        /// </summary>
        private void ZmMinusButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (sikiwoow)
            {
                return;
            }
            // Each guard finds the button again by name rather than using sender, then unchecks it
            // and stops.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            // With no BookControl ancestor the zoom still runs below. Only the image refresh is
            // skipped.
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl != null)
            {
                if (booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    ToggleButton zmmin = this.Template.FindName("PART_ZmMinusButton", this) as ToggleButton;
                    if (zmmin != null)
                    {
                        zmmin.IsChecked = false;
                    }
                    return;
                }
            }

            (sender as ToggleButton).IsChecked = false;
            // zoomItNow clamps the result to MinZoom, so repeated clicks settle at 4% by default.
            zoomItNow(0.9);
            // Below 150% the whole page image is refreshed. For example, 160% times 0.9 gives
            // 144%, which triggers it, while 200% times 0.9 gives 180%, which does not.
            if (ZmRate < 150)
            {
                if (booKControl != null)
                {
                    booKControl.UpdateBookPageImage(false, true);
                }
            }
        }

        /// <summary>
        /// Zooms in by 10% under the same guards as the minus button, then lets usrfewrwesdfewrwe
        /// pick the refresh that fits the new rate.
        /// </summary>
        private void ZmPlusButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (sikiwoow)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                ToggleButton zmmin = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
                if (zmmin != null)
                {
                    zmmin.IsChecked = false;
                }
                return;
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl != null)
            {
                if (booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    ToggleButton zmmin = this.Template.FindName("PART_ZmPlusButton", this) as ToggleButton;
                    if (zmmin != null)
                    {
                        zmmin.IsChecked = false;
                    }
                    return;
                }
            }

            (sender as ToggleButton).IsChecked = false;
            // Clamped at MaxZoom. From 1500%, the factor becomes 1600/1500, so the rate lands
            // exactly on 1600%.
            zoomItNow(1.1);
            usrfewrwesdfewrwe();
        }

        /// <summary>
        /// Shows or hides the main window's panel and flips the tooltip between the two localized
        /// texts. The comparison casts ToolTip to string, so it must hold a string or null.
        /// </summary>
        private void HidePanelButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            if (Application.Current.MainWindow is mainWindow)
            {
                (Application.Current.MainWindow as mainWindow).HideShowPanel();
                // The tooltip text is the only record of the current state. Any other value,
                // including null, is treated as shown and becomes HidePanel.
                if ((string)HidePanelButton.ToolTip == Strings.HidePanel)
                {
                    HidePanelButton.ToolTip = Strings.ShowPanel;
                }
                else
                {
                    HidePanelButton.ToolTip = Strings.HidePanel;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rotates the page 90 degrees clockwise, keeping the current scale, then centres the
        /// scroll position, turns the notes, and saves the new angle.
        /// </summary>
        private void RotateRightButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            double angle = 0;
            e.Handled = true;

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                if (RotateRightButton != null)
                {
                    RotateRightButton.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                if (RotateRightButton != null)
                {
                    RotateRightButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                if (RotateRightButton != null)
                {
                    RotateRightButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (RotateRightButton != null)
                {
                    RotateRightButton.IsChecked = false;
                }
                return;
            }
            if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (RotateRightButton != null)
                {
                    RotateRightButton.IsChecked = false;
                }
                return;
            }

            // Adding 360 before the modulo keeps the result in 0 to 359. From 270 it gives
            // (270+90+360)%360 = 0, and from 0 it gives 90.
            angle = ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd + 90 + 360) % 360;

            if (RotateRightButton != null)
            {
                RotateRightButton.IsChecked = false;
                // A new ScaleTransform built from value replaces the group that held sct. A
                // uniform scale and a rotation commute, so the scale-then-rotate order here
                // matches the rotate-then-scale order of the zoom setters.
                ScaleTransform st = new ScaleTransform();
                st.ScaleX = value;
                st.ScaleY = value;
                TransformGroup tg = new TransformGroup();
                tg.Children.Add(st);
                RotateTransform rt = new RotateTransform(angle);
                tg.Children.Add(rt);
                (this.Content as Grid).LayoutTransform = tg;
                // Scrolls to the middle of the scrollable range; a ScrollableWidth of 400 gives an
                // offset of 200. These values come from the last layout pass, before the new
                // transform is measured.
                if (ScrollableWidth > 0)
                {
                    ScrollToHorizontalOffset(ScrollableWidth / 2);
                }
                if (ScrollableHeight > 0)
                {
                    ScrollToVerticalOffset(ScrollableHeight / 2);
                }
                // Notes are turned to the same angle as the page.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.SetNoteAngleRightUp(angle);
                }
                // The angle is saved and the save method called only outside a restore, so
                // replaying a saved view does not write back into itself.
                if (!IsUpDatingUI && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd = angle;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
            }

            // dfg435fgddfg45754dfg343 is true while notes are shown. Notes are then pulled back
            // inside the rotated canvas.
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343)
            {
                NoteCanvas nc = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas;
                if (nc != null)
                {
                    nc.PutNoteInsideCanvas();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Rotates 90 degrees counter-clockwise. It mirrors the right-rotation handler except that
        /// it leaves the scroll offsets unchanged.
        /// </summary>
        private void RotateLeftButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            double angle = 0;
            e.Handled = true;

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                if (RotateLeftButton != null)
                {
                    RotateLeftButton.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                if (RotateLeftButton != null)
                {
                    RotateLeftButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                if (RotateLeftButton != null)
                {
                    RotateLeftButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (RotateLeftButton != null)
                {
                    RotateLeftButton.IsChecked = false;
                }
                return;
            }
            if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (RotateLeftButton != null)
                {
                    RotateLeftButton.IsChecked = false;
                }
                return;
            }

            // Adding 360 keeps the result positive: from 0 it gives (0-90+360)%360 = 270, and from
            // 90 it gives 0.
            angle = ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd - 90 + 360) % 360;
            if (RotateLeftButton != null)
            {
                // Unchecked first, so the toggle never stays pressed after a rotation.
                RotateLeftButton.IsChecked = false;
                ScaleTransform st = new ScaleTransform();
                st.ScaleX = value;
                st.ScaleY = value;
                TransformGroup tg = new TransformGroup();
                tg.Children.Add(st);
                RotateTransform rt = new RotateTransform(angle);
                tg.Children.Add(rt);
                (this.Content as Grid).LayoutTransform = tg;
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.SetNoteAngleRightUp(angle);
                }
                if (!IsUpDatingUI && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd = angle;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343)
            {
                NoteCanvas nc = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas;
                if (nc != null)
                {
                    nc.PutNoteInsideCanvas();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Hides the ink and note canvases, returns the tool to Selector when this is the book's
        /// own zoom control, and clears both note-shown flags.
        /// </summary>
        private void ShowNoteButton_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                // In these guard paths the button is already unchecked, so setting false again
                // raises no further event.
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }
            // Only a visible control with an open book changes the canvases. Otherwise the button
            // stays unchecked and nothing else happens.
            if (this.IsVisible && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.IsHitTestVisible = false;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Visibility = Visibility.Collapsed;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = false;
                // Compared by reference, so another Zoom instance hiding notes does not reset the
                // shared left toolbar tool.
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom == this)
                {
                    SyleVia.Interface.LeftToolBar.ActiveTool = ToolType.Selector;
                    (Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
                }
                ShowNoteButton.IsChecked = false;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svserwemnooqwomnsfew();
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 = false;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = false;
            }
        }

        /// <summary>
        /// Shows the ink and note canvases ready for drawing, marks notes shown, and loads them.
        /// Refusal paths uncheck the button.
        /// </summary>
        void ShowNoteButton_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                // Setting false here raises Unchecked. That handler meets the same guard, sets
                // false again without a further event, and returns, so the two handlers do not
                // loop.
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                ShowNoteButton.IsChecked = false;
                return;
            }

            // When the control is hidden the button stays checked but nothing is shown.
            if (!this.IsVisible)
            {
                return;
            }

            // need is false when any object in the chain, including allControls.fgdf8567546, is
            // missing. The button is then unchecked and no canvases change.
            bool need = true;
            if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                need = false;
                ShowNoteButton.IsChecked = false;
            }
            if (this.IsVisible & need && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                if (ShowNoteButton != null)
                {
                    ShowNoteButton.IsChecked = true;
                }
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.EditingMode = Interface.LeftToolBar.MyInkCanvasEditingMode;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.DefaultDrawingAttributes = Interface.LeftToolBar.HighLightAttributes;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Visibility = Visibility.Visible;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.IsHitTestVisible = true;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Visibility = Visibility.Visible;
                if (Interface.LeftToolBar.ActiveTool == ToolType.Selector || Interface.LeftToolBar.ActiveTool == ToolType.Text)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = true;
                }
                else
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = false;
                }
                (Application.Current.MainWindow as mainWindow).myLeftToolBar.UpdateDrawingAttributes();
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = true;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 = true;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                }
            }
        }

        /// <summary>
        /// Shows notes from code rather than from a click. Setting IsChecked to true first raises
        /// Checked when the button was unchecked, so ShowNoteButton_Checked has already done the
        /// same work before this method repeats it.
        /// </summary>
        public void CheckShowNoteButton()
        {
            if (sikiwoow)
            {
                return;
            }
            // ShowNoteButton is used without a null test, so OnApplyTemplate must already have
            // found it.
            ShowNoteButton.IsChecked = true;
            bool need = true;
            if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                need = false;
                ShowNoteButton.IsChecked = false;
            }
            if (this.IsVisible & need && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                if (ShowNoteButton != null)
                {
                    ShowNoteButton.IsChecked = true;
                }
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.EditingMode = Interface.LeftToolBar.MyInkCanvasEditingMode;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.DefaultDrawingAttributes = Interface.LeftToolBar.HighLightAttributes;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Visibility = Visibility.Visible;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.IsHitTestVisible = true;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Visibility = Visibility.Visible;
                if (Interface.LeftToolBar.ActiveTool == ToolType.Selector || Interface.LeftToolBar.ActiveTool == ToolType.Text)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = true;
                }
                else
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsHitTestVisible = false;
                }
                (Application.Current.MainWindow as mainWindow).myLeftToolBar.UpdateDrawingAttributes();
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = true;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 = true;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                }
            }
        }

        /// <summary>
        /// Fits the whole current page into the viewport by taking the smaller of the width and
        /// height ratios, so neither side overflows.
        /// </summary>
        void FitViewButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (sikiwoow)
            {
                return;
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl == null || booKControl.igosooerweoowg.Count == 0)
            {
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                if (FitViewButton != null)
                {
                    FitViewButton.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                if (FitViewButton != null)
                {
                    FitViewButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                if (FitViewButton != null)
                {
                    FitViewButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (FitViewButton != null)
                {
                    FitViewButton.IsChecked = false;
                }
                return;
            }

            if (booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (FitViewButton != null)
                {
                    FitViewButton.IsChecked = false;
                }
                return;
            }

            // Unchecked on success too, since the button acts as a one-shot command.
            if (FitViewButton != null)
            {
                FitViewButton.IsChecked = false;
            }

            // A 5-pixel margin is taken off each side of the viewport. An unmeasured or tiny
            // viewport ends the method with no change.
            double vpWidth = ViewportWidth - 5;
            double vpHeight = ViewportHeight - 5;
            if (vpWidth <= 0 || vpHeight <= 0)
            {
                return;
            }

            double actualPageWidth = 0;
            double actualPageHeight = 0;

            double ratioW = 0;
            double ratioH = 0;
            // At 0 or 180 degrees the page image keeps its width and height. At 90 or 270 they
            // swap, because ActualWidth and ActualHeight ignore the layout rotation.
            if (booKControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd % 180 == 0)
            {
                actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
                actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
                ratioW = vpWidth / actualPageWidth;
                ratioH = vpHeight / actualPageHeight;
            }
            else
            {
                actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
                actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
                ratioW = vpWidth / actualPageWidth;
                ratioH = vpHeight / actualPageHeight;
            }

            if (ratioW <= 0 || ratioH <= 0)
            {
                return;
            }

            // Worked example: a viewport of 1005 by 705 gives 1000 by 700. A 500 by 1000 page at 0
            // degrees gives ratios 2 and 0.7, so 70%. At 90 degrees it counts as 1000 by 500,
            // giving 1 and 1.4, so 100%.
            double percentage = Math.Min(ratioW, ratioH);
            zerewrewewreww(percentage);
            usrfewrwesdfewrwe();
        }

        /// <summary>
        /// Passes the shared guards, then delegates to FitWidth, which also checks the book and
        /// page list.
        /// </summary>
        void FitWidthButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (sikiwoow)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                if (FitWidthButton != null)
                {
                    FitWidthButton.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                if (FitWidthButton != null)
                {
                    FitWidthButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                if (FitWidthButton != null)
                {
                    FitWidthButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (FitWidthButton != null)
                {
                    FitWidthButton.IsChecked = false;
                }
                return;
            }
            // FitWidth finds the BookControl itself and returns quietly when there is none.
            FitWidth();
        }

        /// <summary>
        /// Fits the page height to the viewport. The fit itself already refreshes the page image,
        /// and usrfewrwesdfewrwe then refreshes as the new rate requires.
        /// </summary>
        private void FitHeightButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (sikiwoow)
            {
                return;
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl == null)
            {
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                if (FitHeightButton != null)
                {
                    FitHeightButton.IsChecked = false;
                }
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                if (FitHeightButton != null)
                {
                    FitHeightButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                if (FitHeightButton != null)
                {
                    FitHeightButton.IsChecked = false;
                }
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (FitHeightButton != null)
                {
                    FitHeightButton.IsChecked = false;
                }
                return;
            }
            // The BookControl's own book state is checked too, apart from the main window's,
            // because FitHeight reads its rotation and pages.
            if (booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (FitHeightButton != null)
                {
                    FitHeightButton.IsChecked = false;
                }
                return;
            }
            // FitHeightButton was used in the guards above, so it is known to exist here.
            FitHeightButton.IsChecked = false;
            FitHeight();
            usrfewrwesdfewrwe();
        }
        /// <summary>
        /// Scales so that the current page width, minus a 5-pixel margin, fills the viewport. At 90
        /// or 270 degrees the page height counts as its width.
        /// </summary>
        void FitWidth()
        {
            if (sikiwoow)
            {
                return;
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl == null)
            {
                return;
            }
            if (booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null || booKControl.igosooerweoowg.Count == 0)
            {
                if (FitWidthButton != null)
                {
                    FitWidthButton.IsChecked = false;
                }
                return;
            }
            if (FitWidthButton != null)
            {
                FitWidthButton.IsChecked = false;
            }
            // The margin keeps the page edge from touching the viewport border. A viewport of 5
            // pixels or less means no fit.
            double vpWidth = ViewportWidth - 5;
            if (vpWidth <= 0)
            {
                return;
            }
            double actualPageWidth = 0;
            if (booKControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd % 180 == 0)
            {
                actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
            }
            else
            {
                actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
            }

            if (actualPageWidth <= 0)
            {
                return;
            }
            // Worked example: a viewport 805 wide gives 800. A page 400 wide gives 800/400 = 2,
            // applied as 200% and clamped to the MinZoom to MaxZoom range.
            double ratio = vpWidth / actualPageWidth;
            zerewrewewreww(ratio);
            usrfewrwesdfewrwe();
        }

        /// <summary>
        /// Public fit-to-height, also reached through the fit-height button on first load. It uses
        /// FitWidthButton without a null test.
        /// </summary>
        public void FitHeight()
        {
            if (sikiwoow)
            {
                return;
            }
            // The two fit modes are exclusive, so fitting the height clears the fit-width toggle.
            FitWidthButton.IsChecked = false;
            double vpHeight = ViewportHeight - 5;
            if (vpHeight <= 0)
            {
                return;
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl == null || booKControl.ew4r324dsfsd == null || booKControl.igosooerweoowg.Count == 0)
            {
                return;
            }
            double actualPageHeight = 0;
            if (booKControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd % 180 == 0)
            {
                actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
            }
            else
            {
                actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
            }

            if (actualPageHeight <= 0)
            {
                return;
            }
            // Worked example: a viewport 705 high gives 700. A page 1400 high gives 0.5, which is
            // 50%. At 90 degrees the page width is used in its place.
            double ratio = vpHeight / actualPageHeight;
            zerewrewewreww(ratio);
            // Refreshes the page image directly, whatever the new rate.
            booKControl.UpdateBookPageImage(false, true);
        }

        /// <summary>
        /// Returns the nearest visual ancestor of type T, or null. The search starts at the parent,
        /// so outerDepObj itself never matches, and it must be a Visual or Visual3D for
        /// VisualTreeHelper.GetParent to accept it.
        /// </summary>
        public T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            // A null parent means the object has no visual parent, so there is nothing to find.
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null)
            {
                return null;
            }

            if (dObj is T)
            {
                return dObj as T;
            }

            // Climbs one visual parent at a time until the root, whose parent is null.
            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                {
                    return dObj as T;
                }
            }
            return null;
        }
        private FrameworkElement FindElement(FrameworkElement obj, string name)
        {
            if (obj != null)
            {
                FrameworkElement fe = obj as FrameworkElement;
                if (obj.Name.Equals(name))
                {
                    return obj;
                }
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(fe); i++)
                {
                    FrameworkElement child = VisualTreeHelper.GetChild(fe, i) as FrameworkElement;
                    if (child != null && child.Name.Equals(name))
                        return child;
                    if (child != null)
                    {
                        FrameworkElement findChild = FindElement(child, name);
                        if (findChild != null)
                            return findChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Records scroll offsets in ew4r324dsfsd only while the pointer is over the control, so
        /// scrolls raised while the pointer is elsewhere are not stored.
        /// </summary>
        void Zoom_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // izdmeiw is set even when no book is open, before the guard below returns.
            if (this.IsMouseOver && !sikiwoow)
            {
                izdmeiw = true;
                if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
                // During a restore the intermediate offsets are not written back, which keeps the
                // saved values intact until the restore completes.
                if (!IsUpDatingUI)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgdf546bvca6554ghf = this.VerticalOffset;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgdhdfg43bvsaiunve43 = this.HorizontalOffset;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one named property. With no subscribers it does nothing.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// A null property name tells listeners that all properties may have changed.
        /// </summary>
        public void NotifyPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Same as NotifyPropertyChanged(string), but reads the event once into a local so an
        /// unsubscribe between the test and the call cannot leave it null.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first means the null test and the call see the same subscriber
            // list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Wheel input turns pages. At 102% zoom or less each notch moves one page; above that the
        /// view scrolls and turns a page only after five notches at the top or bottom edge. base is
        /// not called here, so ScrollViewer's bubbling wheel scrolling still runs unless this
        /// handler marks the event handled.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            // Wheel input is ignored while a note text box is being edited.
            if (SyleVia.Controls.NoteTextBox.IsNoteTextBoxWorking || sikiwoow)
            {
                return;
            }

            // Same blocking flags as the buttons. A blocked or empty book gets no wheel handling
            // here at all.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }

            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }
            if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            // Wheel use makes the book control the keyboard target, and Keyboard.Focus then lets
            // Ctrl+plus and Ctrl+minus reach this control.
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;

            Keyboard.Focus(this);


            if (this.IsMouseOver)
            {
                // Wheel handling only happens with the pointer over the control, and IsWheeling
                // marks the span of that handling.
                wheelPoint = e.GetPosition(this);
                IsWheeling = true;

                BookControl booKControl = this.FindParentControl<BookControl>(this);
                if (booKControl == null || booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }

                // Before turning, the state in df45324654rdfgddfgd is stamped with the current
                // time, book and page, all taken before the turn.
                if (this.IsVisible && this.IsEnabled)
                {
                    // For the same book only a page change resets updatestatus. A different book
                    // replaces BookID and resets both.
                    if (booKControl.ew4r324dsfsd.dsf3r3d == booKControl.df45324654rdfgddfgd.BookID)
                    {
                        booKControl.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        if (booKControl.df45324654rdfgddfgd.PageNum != booKControl.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            booKControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            booKControl.df45324654rdfgddfgd.PageNum = booKControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        booKControl.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        booKControl.df45324654rdfgddfgd.BookID = booKControl.ew4r324dsfsd.dsf3r3d;
                        booKControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        booKControl.df45324654rdfgddfgd.PageNum = booKControl.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }

                // A positive Delta means the wheel turned away from the user and goes to the
                // previous page. Zero and negative values take the next-page branch below.
                if (e.Delta > 0)
                {
                    // The same static jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks call is made with
                    // the book before each wheel action in both directions.
                    if (booKControl.ew4r324dsfsd != null && booKControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xcvnjnj3e88348isjfk3s(booKControl.ew4r324dsfsd);
                    }
                    // At 102% or less the page fits roughly on screen, so each notch turns a page.
                    if (booKControl.ew4r324dsfsd != null && ZmRate <= 102)
                    {
                        // ct becomes at least 1, so this branch runs on every notch and resets ct
                        // to 0.
                        ct++;
                        if (ct >= 1)
                        {
                            ct = 0;

                            DateTime dt = DateTime.Now;
                            long nowTick = dt.Ticks;
                            bool IsSupperScrolling = false;
                            // Worked example: turns at t and t+0.05 s give 0.05 s, which is under
                            // 0.1, so super scrolling is set. That flag skips svserwemnooqwomnsfew
                            // below and becomes upsdkoeorweosdjmsieg's second argument unless
                            // fdgdfb98433fb4 forces true.
                            TimeSpan ts = TimeSpan.FromTicks(nowTick - prevTimeUp);
                            if (ts.TotalSeconds < 0.1)
                            {
                                IsSupperScrolling = true;
                            }

                            booKControl.RecentMouseTick = nowTick;
                            booKControl.RecentMouseWheelingTick = nowTick;
                            prevTimeUp = nowTick;
                            // With notes shown, the ink and note canvases are collapsed during a
                            // turn from any page that is neither page 1 nor dfg435dfg345dfg43, the
                            // value used as the upper page bound.
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != 1 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                booKControl.sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                                booKControl.NoteCanvas.Visibility = Visibility.Collapsed;
                            }
                            // Page floored at 1. From page 1, 1-1 = 0 becomes 1, so an upward
                            // notch on the first page loads page 1 again.
                            int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg - 1;
                            if (page <= 1)
                            {
                                page = 1;
                            }
                            // Recording the direction lets the page loader know which way the
                            // reader is moving.
                            booKControl.df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && !IsSupperScrolling)
                            {
                                booKControl.svserwemnooqwomnsfew();
                            }
                            // When fdgdfb98433fb4 is set, the second argument is always true,
                            // whatever the timing.
                            if (booKControl.ew4r324dsfsd.fdgdfb98433fb4)
                            {
                                booKControl.upsdkoeorweosdjmsieg(page, true, true);
                            }
                            else
                            {
                                booKControl.upsdkoeorweosdjmsieg(page, IsSupperScrolling, true);
                            }
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                            {
                                booKControl.ldfdsaovueronote();
                            }
                            e.Handled = true;
                            // GcCounter is static, so all book controls share it. The call runs on
                            // every second turn: the counter goes 0 to 1 without a call, then from
                            // 1 it calls and resets to 0.
                            if (BookControl.GcCounter > 0)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                BookControl.GcCounter = 0;
                            }
                            else
                            {
                                BookControl.GcCounter++;
                            }
                        }
                    }
                    else if (booKControl.ew4r324dsfsd != null)
                    {
                        // Above 102%, an upward notch counts toward a turn only at the very top of
                        // the scroll range.
                        if (this.VerticalOffset == 0)
                        {
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != 1 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                booKControl.sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                                booKControl.NoteCanvas.Visibility = Visibility.Collapsed;
                            }
                            // ct is shared with the downward branch. Three notches at the bottom,
                            // then two at the top, reach 5 and turn back a page.
                            ct++;
                            if (ct != 0 && ct % 5 == 0)
                            {
                                ct = 0;
                                // From page 1 this gives 0, and the page != 0 test below leaves
                                // the view where it is.
                                int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg - 1;
                                booKControl.df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
                                if (page != 0)
                                {
                                    if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                    {
                                        booKControl.svserwemnooqwomnsfew();
                                    }
                                    bool isImageExist = false;
                                    // Searches loaded images for one tagged with this book and
                                    // page at type Super or Super2. When found, udppeloowoowemj
                                    // reuses it; otherwise upsdkoeorweosdjmsieg loads the page.
                                    for (int i = 0; i < booKControl.igosooerweoowg.Count; i++)
                                    {
                                        if (booKControl.igosooerweoowg[i].Tag != null)
                                        {
                                            TagInfo ti = booKControl.igosooerweoowg[i].Tag as TagInfo;
                                            if (ti != null)
                                            {
                                                if (ti.BookID == booKControl.ew4r324dsfsd.dsf3r3d && ti.PageNum == page)
                                                {
                                                    if (ti.imgType == ImageType.Super || ti.imgType == ImageType.Super2)
                                                    {
                                                        isImageExist = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The second argument false means a normal, not a
                                    // super-scrolling, load.
                                    if (!isImageExist)
                                    {
                                        booKControl.upsdkoeorweosdjmsieg(page, false, true);
                                    }
                                    else
                                    {
                                        booKControl.udppeloowoowemj(page);
                                    }
                                    // Going back lands at the bottom of the previous page, so
                                    // reading continues upward without a jump.
                                    ScrollToBottom();
                                    if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                    {
                                        booKControl.ldfdsaovueronote();
                                    }
                                }
                            }
                            e.Handled = true;
                            if (BookControl.GcCounter > 0)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                BookControl.GcCounter = 0;
                            }
                            else
                            {
                                BookControl.GcCounter++;
                            }
                        }
                        else
                        {
                            // Away from the top edge, the ScrollViewer scrolls normally, since
                            // Handled stays false, and pjkdiiwiisklllllo is called with the
                            // previous page number when it is not 0.
                            int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg - 1;
                            if (page != 0)
                            {
                                booKControl.pjkdiiwiisklllllo(page);
                            }
                        }
                    }
                }
                else
                {
                    // The downward path mirrors the upward one, with the page capped at
                    // dfg435dfg345dfg43 instead of floored at 1.
                    if (booKControl.ew4r324dsfsd != null && booKControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xcvnjnj3e88348isjfk3s(booKControl.ew4r324dsfsd);
                    }
                    if (booKControl.ew4r324dsfsd != null && ZmRate <= 102)
                    {
                        ct++;
                        if (ct >= 1)
                        {
                            ct = 0;

                            DateTime dt = DateTime.Now;
                            long nowTick = dt.Ticks;
                            bool IsSupperScrolling = false;
                            TimeSpan ts = TimeSpan.FromTicks(nowTick - prevTimeDown);
                            if (ts.TotalSeconds < 0.1)
                            {
                                IsSupperScrolling = true;
                            }

                            booKControl.RecentMouseTick = nowTick;
                            booKControl.RecentMouseWheelingTick = nowTick;
                            prevTimeDown = nowTick;
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != 1 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                booKControl.sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                                booKControl.NoteCanvas.Visibility = Visibility.Collapsed;
                            }
                            // Capped at the upper bound. On the last page a notch reloads that
                            // same page.
                            int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg + 1;
                            if (page >= booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                page = booKControl.ew4r324dsfsd.dfg435dfg345dfg43;
                            }
                            booKControl.df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && !IsSupperScrolling)
                            {
                                booKControl.svserwemnooqwomnsfew();
                            }
                            if (booKControl.ew4r324dsfsd.fdgdfb98433fb4)
                            {
                                booKControl.upsdkoeorweosdjmsieg(page, true, true);
                            }
                            else
                            {
                                booKControl.upsdkoeorweosdjmsieg(page, IsSupperScrolling, true);
                            }
                            e.Handled = true;
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                            {
                                booKControl.ldfdsaovueronote();
                            }
                            if (BookControl.GcCounter > 0)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                BookControl.GcCounter = 0;
                            }
                            else
                            {
                                BookControl.GcCounter++;
                            }
                        }
                    }
                    else if (booKControl.ew4r324dsfsd != null)
                    {
                        // At the bottom edge. When the page fits vertically, VerticalOffset and
                        // ScrollableHeight are both 0, so both the top and the bottom tests hold.
                        if (this.VerticalOffset == this.ScrollableHeight)
                        {
                            if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != 1 && booKControl.ew4r324dsfsd.dfg43dfg4534dfg != booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                booKControl.sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                                booKControl.NoteCanvas.Visibility = Visibility.Collapsed;
                            }
                            ct++;
                            if (ct != 0 && ct % 5 == 0)
                            {
                                ct = 0;
                                int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg + 1;
                                booKControl.df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
                                if (page <= booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                                {
                                    if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                    {
                                        booKControl.svserwemnooqwomnsfew();
                                    }
                                    bool isImageExist = false;
                                    for (int i = 0; i < booKControl.igosooerweoowg.Count; i++)
                                    {
                                        if (booKControl.igosooerweoowg[i].Tag != null)
                                        {
                                            TagInfo ti = booKControl.igosooerweoowg[i].Tag as TagInfo;
                                            if (ti != null)
                                            {
                                                if (ti.BookID == booKControl.ew4r324dsfsd.dsf3r3d && ti.PageNum == page)
                                                {
                                                    if (ti.imgType == ImageType.Super || ti.imgType == ImageType.Super2)
                                                    {
                                                        isImageExist = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (!isImageExist)
                                    {
                                        booKControl.upsdkoeorweosdjmsieg(page, false, true);
                                    }
                                    else
                                    {
                                        booKControl.udppeloowoowemj(page);
                                    }
                                    if (booKControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                                    {
                                        booKControl.ldfdsaovueronote();
                                    }
                                    // After moving to the next page, the view starts at its top.
                                    ScrollToTop();
                                }
                            }
                            e.Handled = true;
                            if (BookControl.GcCounter > 0)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                BookControl.GcCounter = 0;
                            }
                            else
                            {
                                BookControl.GcCounter++;
                            }
                        }
                        else
                        {
                            // Away from the bottom edge, pjkdiiwiisklllllo gets the next page
                            // number only when it exists.
                            int page = booKControl.ew4r324dsfsd.dfg43dfg4534dfg + 1;
                            if (page <= booKControl.ew4r324dsfsd.dfg435dfg345dfg43)
                            {
                                booKControl.pjkdiiwiisklllllo(page);
                            }
                        }
                    }
                }
                // Reached on every path that did not return early.
                IsWheeling = false;
            }
        }
        /// <summary>
        /// Tells whether any visual ancestor has the given Name. The walk stops at the first parent
        /// that is not a FrameworkElement, so an ancestor above such a visual is not found.
        /// </summary>
        public bool FindParentControl(FrameworkElement outerDepObj, string name)
        {
            // The search starts at the parent, so outerDepObj's own Name never counts.
            FrameworkElement dObj = VisualTreeHelper.GetParent(outerDepObj) as FrameworkElement;
            if (dObj == null)
            {
                return false;
            }

            if (dObj.Name == name)
            {
                return true;
            }

            // Each step casts with as, so a non-FrameworkElement parent ends the loop with false.
            while ((dObj = VisualTreeHelper.GetParent(dObj) as FrameworkElement) != null)
            {
                if (dObj.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a left-button gesture. It clears the text selection, settles focus, and then
        /// either arms a snapshot or zoom-plus drag, starts a pan, or prepares the text-selection
        /// canvas for a selector drag.
        /// </summary>
        private void Zoom_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }
            // Only these four tools take part. Any other tool leaves the press to other handlers.
            if (Interface.LeftToolBar.ActiveTool != ToolType.Selector && Interface.LeftToolBar.ActiveTool != ToolType.Pan && Interface.LeftToolBar.ActiveTool != ToolType.ZoomPlus && Interface.LeftToolBar.ActiveTool != ToolType.Snapshot)
            {
                return;
            }

            // The text selection is cleared on every qualifying press, before the note and TextBox
            // checks, so even a click on a note drops it.
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas != null)
            {
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Children.Clear();
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdveretexte = null;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.ContextMenu = null;
            }
            // Notes and note text boxes handle their own presses.
            if (e.OriginalSource is SyleVia.Controls.MyNote || e.Source is SyleVia.Controls.MyNote || e.Source is SyleVia.Controls.NoteTextBox || e.OriginalSource is SyleVia.Controls.NoteTextBox)
            {
                return;
            }
            if (e.OriginalSource is TextBox)
            {
                return;
            }
            // With no book open, the press is left alone.
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                if (!(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                {
                    return;
                }
            }
            BookControl booKControl = this.FindParentControl<BookControl>(this);
            if (booKControl == null || booKControl.ew4r324dsfsd == null || booKControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            if (booKControl != null)
            {
                // While the error image is visible the page takes no gestures.
                if (booKControl.imgSomethingWrong != null && booKControl.imgSomethingWrong.Visibility == Visibility.Visible)
                {
                    return;
                }
            }

            FrameworkElement element = e.OriginalSource as FrameworkElement;
            // A press in the combo's editable text sends keyboard focus there and marks no key
            // target, so typed digits go to the combo.
            if (element != null && FindParentControl((FrameworkElement)element, "PART_EditableTextBox"))
            {
                TextBox tx = this.FindParentControl<System.Windows.Controls.TextBox>((DependencyObject)element);
                if (tx != null)
                {
                    tx.Focus();
                    Keyboard.Focus(tx);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                }
                return;
            }
            if (element != null && FindParentControl((FrameworkElement)element, "PART_ZmComboBox"))
            {
                return;
            }


            // Any other press ends combo text input and makes the book control the keyboard
            // target.
            myComboBox.IsResizeComboTextBoxInputing = false;
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;

            // A manual gesture clears both fit toggles.
            if (FitWidthButton != null)
            {
                FitWidthButton.IsChecked = false;
            }
            if (FitHeightButton != null)
            {
                FitHeightButton.IsChecked = false;
            }

            // dsfsdfrewr is set true by the zoom setters and cleared here, so it stays true only
            // until the next press.
            dsfsdfrewr = false;
            if (this.IsMouseOver)
            {
                // Only presses inside mainCanvasContentPresenter start gestures. Presses on
                // toolbars or scroll bars stop at the tests below.
                FrameworkElement MouseDownElement = e.OriginalSource as FrameworkElement;
                while (MouseDownElement != null && MouseDownElement.Name != "mainCanvasContentPresenter")
                {
                    MouseDownElement = VisualTreeHelper.GetParent(MouseDownElement) as FrameworkElement;
                }

                if (MouseDownElement == null)
                    return;
                if (MouseDownElement.Name != "mainCanvasContentPresenter")
                    return;


                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.TextSelector && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Cursor = System.Windows.Input.Cursors.IBeam;
                }
                // The press point is stored in screen coordinates, matching what IsDragEnough
                // receives from Win32GetCursorPos on each move.
                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector)
                {
                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();

                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }



                // A snapshot press records its start points and sets IsSnapShotDown. The adorner
                // starts only once the move handler sees enough travel.
                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Snapshot && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    Image image1 = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];
                    // Both start points are the same screen cursor position, converted into this
                    // control's coordinates.
                    SnapShotStartPoin = this.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos());
                    AdornerStartPoint = this.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos());

                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();
                    IsSnapShotDown = true;

                    e.Handled = true;
                    // Worked example: three snapshot presses in a row that never become a drag
                    // reach 3 and switch the tool back to Selector. A started adorner resets the
                    // count to 0 in the move handler.
                    PanSnapShotCounter++;
                    if (PanSnapShotCounter >= 3)
                    {
                        PanSnapShotCounter = 0;
                        if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus || SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Snapshot)
                        {
                            SyleVia.Interface.LeftToolBar.ActiveTool = ToolType.Selector;
                            (Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
                        }
                    }

                    return;
                }
                // Zoom-plus arms a drag only without Space. With Space held the same press pans
                // instead, below.
                if (!Keyboard.IsKeyDown(Key.Space) && SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    System.Windows.Controls.Image zoomPlusImage = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];
                    // The start is kept relative to the page image, so ZoomAdorner works in page
                    // coordinates.
                    ZoomPlusMinusStartPoin = zoomPlusImage.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos());
                    AdornerStartPoint = this.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos());

                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();
                    IsZoomPlusDown = true;

                    e.Handled = true;
                    PanSnapShotCounter++;
                    if (PanSnapShotCounter >= 3)
                    {
                        PanSnapShotCounter = 0;
                        if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus || SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Snapshot)
                        {
                            SyleVia.Interface.LeftToolBar.ActiveTool = ToolType.Selector;
                            (Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
                        }
                    }

                    return;
                }

                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Pointer || SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    System.Windows.Controls.Image page = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];
                }

                // The Pan tool, or Space with ZoomPlus, arms a pan.
                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Pan || (Keyboard.IsKeyDown(Key.Space) && SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus))
                {
                    isPanDown = true;
                }


                // Space with Selector also pans. A double-click, where ClickCount is 2 or more,
                // does not start a pan and falls through to the selection setup.
                if (isPanDown || (Keyboard.IsKeyDown(Key.Space) && (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus || SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Pointer || SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector)))
                {
                    // Starting a pan stores the point, swaps in the hand cursor, and marks the
                    // press handled, so the ScrollViewer does not also act on it.
                    if (e.ClickCount < 2)
                    {
                        isPanDown = true;
                        skopowsooens = true;
                        this.panLastPoint = e.GetPosition(this);
                        this.lastCursor = this.Cursor;
                        this.Cursor = Cursors.Hand;
                        e.Handled = true;
                        return;
                    }
                }



                // Selection setup: the text-selection canvas is shown above everything at z-index
                // 10000 and sized to the page, the ink selection is cleared, and cursors are set
                // to Arrow.
                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    Canvas drawCanvas = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas;
                    drawCanvas.Visibility = Visibility.Visible;
                    drawCanvas.IsHitTestVisible = true;

                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                    {
                        int i = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                        double width = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Width;
                        double height = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Height;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.IsHitTestVisible = true;
                        // The large z-index places the canvas above the ink and note layers for
                        // hit testing during the drag.
                        Panel.SetZIndex((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas, 10000);

                        // Select(null, null) clears any selected strokes and elements on the ink
                        // canvas.
                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Select(null, null);
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.ForceCursor = false;
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdfsdf3432dfsdfds.Cursor = Cursors.Arrow;
                        }
                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.Cursor = Cursors.Arrow;
                        }
                        if (SyleVia.Interface.LeftToolBar.ActiveTool != ToolType.TextSelector)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Cursor = Cursors.Arrow;
                            // The cursor is forced to Arrow at once, without waiting for the next
                            // move.
                            System.Windows.Input.Mouse.SetCursor(Cursors.Arrow);
                        }
                        // A zero size from an unmeasured image leaves that dimension as it was.
                        if (height > 0)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Height = height;
                        }
                        if (width > 0)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.Width = width;
                        }
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                        {
                            // ActualHeight and ActualWidth still hold the last layout's values,
                            // not the size just assigned, until the next layout pass runs.
                            double ah = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.ActualHeight;
                            double aw = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas.ActualWidth;
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfhjsu3429ui23ujdfij92rudsf(-1, ah, aw);
                        }
                    }
                }

                // Set only here, after the selection setup. The move handler's selector drag needs
                // it, and both release handlers clear it.
                _isMouseDown = true;
            }
        }
        /// <summary>
        /// Tells whether the pointer has moved far enough from DragEnoughPoint, in screen pixels,
        /// to count as a drag. The Selector tool needs twice the system distance, so with a system
        /// value of 4 it needs more than 8 pixels on either axis, while other tools need more than
        /// 4.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            // With no press point recorded, nothing counts as a drag.
            if (!DragEnoughPoint.HasValue || DragEnoughPoint.Value == null)
                return false;
            // Either axis alone is enough. A pure horizontal move of 9 pixels passes for Selector
            // even with no vertical travel.
            if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector)
            {
                bool xChange = Math.Abs(point.X - DragEnoughPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance * 2;
                bool yChange = Math.Abs(point.Y - DragEnoughPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance * 2;
                return xChange || yChange;
            }
            else
            {
                bool xChange = Math.Abs(point.X - DragEnoughPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance;
                bool yChange = Math.Abs(point.Y - DragEnoughPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance;
                return xChange || yChange;
            }

        }
        /// <summary>
        /// True from a qualifying selector press until the left button is released.
        /// </summary>
        bool _isMouseDown = false;
        /// <summary>
        /// Drives the armed gestures in a fixed order: zoom lens, zoom-plus drag, snapshot drag,
        /// selector drag. It then handles focus and, during a pan, scrolls by the pointer's travel.
        /// </summary>
        private void Zoom_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sikiwoow)
            {
                return;
            }

            // With Selector active, moves over notes belong to the notes.
            if (Interface.LeftToolBar.ActiveTool == ToolType.Selector)
            {
                if (e.OriginalSource is SyleVia.Controls.MyNote || e.Source is SyleVia.Controls.MyNote || e.Source is SyleVia.Controls.NoteTextBox || e.OriginalSource is SyleVia.Controls.NoteTextBox)
                {
                    return;
                }
            }

            if (!(this.IsMouseOver))
            {
                return;
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                if (!(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                {
                    return;
                }
            }

            // Only moves over mainCanvasContentPresenter count, found the same way as in the press
            // handler.
            FrameworkElement MouseMoveElement = e.OriginalSource as FrameworkElement;
            while (MouseMoveElement != null && MouseMoveElement.Name != "mainCanvasContentPresenter")
            {
                MouseMoveElement = VisualTreeHelper.GetParent(MouseMoveElement) as FrameworkElement;
            }

            if (MouseMoveElement == null)
                return;
            if (MouseMoveElement.Name != "mainCanvasContentPresenter")
                return;


            // Without the left button down, only the ZoomLens tool gets past this point.
            if (e.LeftButton != MouseButtonState.Pressed && Interface.LeftToolBar.ActiveTool != ToolType.ZoomLens)
            {
                return;
            }

            // The lens starts on a plain hover, with no button pressed, only when no lens is
            // already running.
            if (!IsLenAdornerWorking && Interface.LeftToolBar.ActiveTool == ToolType.ZoomLens && e.LeftButton != MouseButtonState.Pressed && e.RightButton != MouseButtonState.Pressed && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
            {
                int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                Image imageAdorner = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];
                if (imageAdorner != null && imageAdorner.ActualHeight > 0 && imageAdorner.ActualWidth > 0)
                {
                    Point start = System.Windows.Input.Mouse.GetPosition(imageAdorner);
                    // A 4-pixel tolerance around the page image. For a 600 by 800 image, a point
                    // at (-3, 100) starts the lens and (605, 100) does not.
                    if (start.X >= -4 && start.Y >= -4 && start.X <= (imageAdorner.ActualWidth + 4) && start.Y < (imageAdorner.ActualHeight + 4))
                    {
                        AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                        if (adornerLayer != null)
                        {
                            // AdornerStartPoint is whatever the latest snapshot or zoom-plus press
                            // stored.
                            ZoomLensAdorner zoomLensAdorner = new ZoomLensAdorner(imageAdorner, this, AdornerStartPoint);
                            if (zoomLensAdorner != null)
                            {
                                e.Handled = true;
                                adornerLayer.Add(zoomLensAdorner);
                                // Capturing the mouse to the adorner sends further mouse input to
                                // it until capture is released.
                                Mouse.Capture(zoomLensAdorner);
                                IsLenAdornerWorking = true;
                                return;
                            }
                        }
                    }
                }

                e.Handled = true;
                return;
            }

            // A zoom-plus drag needs the armed press, the held button, and no pan in progress.
            if (!skopowsooens && Interface.LeftToolBar.ActiveTool == ToolType.ZoomPlus && IsZoomPlusDown && e.LeftButton == MouseButtonState.Pressed)
            {
                if (!DragEnoughPoint.HasValue || DragEnoughPoint.Value == null)
                {
                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();
                }
                // Marked as dragged on any move with the button down, even before the threshold is
                // reached.
                IsZoomPlusDragged = true;

                // Below the threshold the move is swallowed without an adorner, so small jitters
                // do not start a zoom rectangle.
                if (IsDragEnough(SyleVia.Utilities.Utilities.Win32GetCursorPos()) && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    System.Windows.Controls.Image zoomPlusImage = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];

                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        // The boolean argument true is passed with the page image, the start point
                        // in page coordinates and the start point in control coordinates.
                        ZoomAdorner zoomAdorner = new ZoomAdorner(zoomPlusImage, this, ZoomPlusMinusStartPoin, true, AdornerStartPoint);
                        if (zoomAdorner != null)
                        {
                            // A started drag resets the counter, so only presses that never drag
                            // count toward reverting the tool.
                            PanSnapShotCounter = 0;
                            e.Handled = true;
                            adornerLayer.Add(zoomAdorner);
                            return;
                        }
                    }
                }

                e.Handled = true;
                return;
            }

            // A snapshot drag follows the same pattern as zoom-plus, creating a SnapShotAdorner
            // once the travel is large enough.
            if (Interface.LeftToolBar.ActiveTool == ToolType.Snapshot && IsSnapShotDown && e.LeftButton == MouseButtonState.Pressed)
            {
                IsSnapShotDragged = true;

                if (!DragEnoughPoint.HasValue || DragEnoughPoint.Value == null)
                {
                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();
                }
                if (IsDragEnough(SyleVia.Utilities.Utilities.Win32GetCursorPos()) && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    Image image1 = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];

                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        SnapShotAdorner snapShotAdorner = new SnapShotAdorner(image1, this, SnapShotStartPoin, AdornerStartPoint);
                        if (snapShotAdorner != null)
                        {
                            PanSnapShotCounter = 0;
                            e.Handled = true;
                            adornerLayer.Add(snapShotAdorner);
                            return;
                        }
                    }

                }

                e.Handled = true;
                return;
            }

            // A selector drag adds a SelectionAdorner over the text-selection canvas once the
            // travel is beyond twice the system drag distance. Unlike the branches above, it falls
            // through to the focus and pan code.
            if (Interface.LeftToolBar.ActiveTool == ToolType.Selector && !skopowsooens && _isMouseDown && e.LeftButton == MouseButtonState.Pressed)
            {
                if (!DragEnoughPoint.HasValue || DragEnoughPoint.Value == null)
                {
                    DragEnoughPoint = SyleVia.Utilities.Utilities.Win32GetCursorPos();
                }
                if (IsDragEnough(SyleVia.Utilities.Utilities.Win32GetCursorPos()) && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count > 0)
                {
                    int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                    Image image1 = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];

                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    Canvas textCanvas = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.TextSelectCanvas;
                    if (adornerLayer != null)
                    {
                        // Each move past the threshold adds a new SelectionAdorner while the state
                        // stays as it is.
                        SelectionAdorner selectionAdorner = new SelectionAdorner(textCanvas, this, image1);
                        if (selectionAdorner != null)
                        {
                            adornerLayer.Add(selectionAdorner);
                            e.Handled = true;
                        }
                    }

                }
            }

            // Holding Space keeps focus on this control. Otherwise focus moves to the main window
            // and keyboard focus is cleared.
            System.Windows.Input.Keyboard.Focus(this);
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.Space))
            {
                this.Focus();
            }
            else
            {
                Application.Current.MainWindow.Focus();
                Keyboard.Focus(null);
            }

            Point curPos = e.GetPosition(this);

            // Pan: the offset moves by the pointer's travel in the opposite direction. Dragging
            // right from x 100 to 130 lowers the horizontal offset by 30, so the page follows the
            // hand.
            if (skopowsooens && e.LeftButton == MouseButtonState.Pressed)
            {
                dsfsdfrewr = false;
                Point curPos_v = e.GetPosition(this);
                // ScrollInfo holds the current offsets, and the ScrollViewer keeps the requested
                // values within the scrollable range.
                double newHorizontal = ScrollInfo.HorizontalOffset + (panLastPoint.X - curPos_v.X);
                double newVertical = ScrollInfo.VerticalOffset + (panLastPoint.Y - curPos_v.Y);
                ScrollToVerticalOffset(newVertical);
                ScrollToHorizontalOffset(newHorizontal);
                panLastPoint = curPos_v;
                izdmeiw = true;
                dsfsdfrewr = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ends a left-button gesture. It restores the arrow cursor after a pan, releases capture
        /// when held, and clears the press, zoom-plus and drag-start state.
        /// </summary>
        void Zoom_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared even when sikiwoow causes an early return, so no stale start point survives.
            DragEnoughPoint = null;
            if (sikiwoow)
            {
                return;
            }
            if (isPanDown || skopowsooens)
            {
                this.Cursor = Cursors.Arrow;
                // Capture is released only when this control holds it.
                if (IsMouseCaptured)
                {
                    ReleaseMouseCapture();
                }
                isPanDown = false;
                skopowsooens = false;
                e.Handled = true;
            }
            // Cleared for every release, including those that were not pans.
            _isMouseDown = false;
            IsZoomPlusDragged = false;
            IsZoomPlusDown = false;
        }

        /// <summary>
        /// Multiplies the zoom by byFactor, clamped to MinZoom and MaxZoom, applies it through sct
        /// together with the book's rotation, and saves the new rate.
        /// </summary>
        public void zoomItNow(double byFactor)
        {
            // Worked example: 1500 times 1.1 is 1650, which is at least MaxZoom, so byFactor
            // becomes 1600/1500 and the rate lands on 1600. From 4.2, 4.2 times 0.9 is 3.78, so
            // byFactor becomes 4/4.2 and the rate lands on 4.
            double newRate = ZmRate * byFactor;
            if (newRate >= MaxZoom)
            {
                byFactor = MaxZoom / ZmRate;
            }
            else if (newRate <= MinZoom)
            {
                byFactor = MinZoom / ZmRate;
            }

            // The clamped rate stays at or above MinZoom, which is positive, so the ZmRate
            // validation accepts it.
            ZmRate *= byFactor;
            if (srwerwerewre != null)
            {
                // Math.Round uses round-half-to-even, so 112.5 shows as "112%".
                srwerwerewre.updateText(Math.Round(ZmRate).ToString() + "%");
            }

            // value is scaled by the same factor as ZmRate, so the two stay in step.
            value = byFactor * value;
            // While sct sits in the current LayoutTransform, these lines rescale the view even if
            // the guard below returns. After a rotate button has replaced the transform, they do
            // not.
            sct.ScaleX = value;
            sct.ScaleY = value;
            if (!sikiwoow)
            {
                // Without an open book the method stops after updating the rate and sct. The whole
                // guard is skipped when sikiwoow is true.
                if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
            }
            TransformGroup transGrp = new TransformGroup();
            // The angle is read from ew4r324dsfsd first, so that chain must exist even when
            // sikiwoow is true and LoadedBook supplies the angle.
            double working = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;

            if (sikiwoow)
            {
                if ((Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null && (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.LoadedBook != null)
                {
                    working = (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.LoadedBook.gfddf4578hnbv454ghfgd;
                }
            }
            // Rotation comes before scale. For a uniform scale the order does not change the
            // result.
            RotateTransform rotateTransform = new RotateTransform(working);
            transGrp.Children.Add(rotateTransform);
            transGrp.Children.Add(sct);
            (Content as Grid).LayoutTransform = transGrp;

            // dsfsdfrewr stays true until the next left press or pan clears it.
            dsfsdfrewr = true;

            if (!IsUpDatingUI && !sikiwoow)
            {
                // The rate is stored in fdg4357i7nbvn23865 only when
                // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is true. The save call runs either
                // way outside a restore.
                if (ZmRate > 0 && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdg4357i7nbvn23865 = ZmRate;
                }
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
            if (!sikiwoow)
            {
                usrfewrwesdfewrwe();
            }
        }

        /// <summary>
        /// Sets an absolute zoom, where percentage is a factor and 1.25 means 125%, and an explicit
        /// angle. Both are stored in ew4r324dsfsd unless a restore is in progress.
        /// </summary>
        public void zoomItNowToPercentageWithAngle(double percentage, double angle)
        {
            // Worked example: 20 becomes 2000, which is at least MaxZoom, so it is clamped to 16,
            // which is 1600%. A factor of 0.01 gives 1, which is clamped to 0.04.
            double newRate = percentage * 100;
            if (newRate >= MaxZoom)
            {
                percentage = MaxZoom / 100;
            }
            else if (newRate <= MinZoom)
            {
                percentage = MinZoom / 100;
            }

            ZmRate = percentage * 100;
            if (srwerwerewre != null)
            {
                srwerwerewre.updateText(Math.Round(ZmRate).ToString() + "%");
            }

            // value is set directly, not multiplied, so it always equals ZmRate/100 afterwards.
            value = percentage;
            sct.ScaleX = value;
            sct.ScaleY = value;

            TransformGroup transGrp = new TransformGroup();

            if (!sikiwoow)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
            }
            RotateTransform rotateTransform = new RotateTransform(angle);
            transGrp.Children.Add(rotateTransform);
            transGrp.Children.Add(sct);
            (Content as Grid).LayoutTransform = transGrp;
            // Both flags are set only when the transform was applied, that is, after the book
            // guard.
            izdmeiw = true;
            dsfsdfrewr = true;

            // The angle is saved only outside IsUpDatingUI. ReSetAccordingToSavedSizeAndScroll
            // calls this with that flag set, so replayed values are not saved again.
            if (!IsUpDatingUI && !sikiwoow && (Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd = angle;
                if (ZmRate > 0 && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdg4357i7nbvn23865 = ZmRate;
                }
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
        }

        /// <summary>
        /// Returns to 100% and 0 degrees without touching ew4r324dsfsd or calling its save method.
        /// Content must be a Grid or null.
        /// </summary>
        public void ResetZoomAndRotation()
        {
            ZmRate = 100;
            if (srwerwerewre != null)
            {
                srwerwerewre.updateText(Math.Round(ZmRate).ToString() + "%");
            }

            value = 1;
            if (sct != null)
            {
                sct.ScaleX = value;
                sct.ScaleY = value;
            }
            // A fresh group with rotation 0 and the shared sct replaces whatever transform was
            // set.
            TransformGroup transGrp = new TransformGroup();
            double working = 0;
            RotateTransform rotateTransform = new RotateTransform(working);
            transGrp.Children.Add(rotateTransform);
            transGrp.Children.Add(sct);
            if (Content != null)
            {
                (Content as Grid).LayoutTransform = transGrp;
            }
        }
        /// <summary>
        /// Sets an absolute zoom factor while keeping the book's current rotation. It is the common
        /// path for fit width, fit height, fit view, the combo box and rectangle zoom.
        /// </summary>
        public void zerewrewewreww(double percentage)
        {
            // Worked example: 0.03 gives 3, which is at most MinZoom 4, so the factor becomes
            // 0.04. A factor of 2.5 gives 250 and passes unchanged.
            double newRate = percentage * 100;
            if (newRate >= MaxZoom)
            {
                percentage = MaxZoom / 100;
            }
            else if (newRate <= MinZoom)
            {
                percentage = MinZoom / 100;
            }

            ZmRate = percentage * 100;
            if (srwerwerewre != null)
            {
                srwerwerewre.updateText(Math.Round(ZmRate).ToString() + "%");
            }

            value = percentage;
            sct.ScaleX = value;
            sct.ScaleY = value;

            TransformGroup transGrp = new TransformGroup();

            if (!sikiwoow)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
            }

            // As in zoomItNow, the ew4r324dsfsd chain must exist before sikiwoow can switch the
            // angle to LoadedBook's.
            double working11 = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;

            if (sikiwoow)
            {
                if ((Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null && (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.LoadedBook != null)
                {
                    working11 = (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.LoadedBook.gfddf4578hnbv454ghfgd;
                }
            }

            RotateTransform rotateTransform = new RotateTransform(working11);
            transGrp.Children.Add(rotateTransform);
            transGrp.Children.Add(sct);
            (Content as Grid).LayoutTransform = transGrp;
            izdmeiw = true;
            dsfsdfrewr = true;

            if (!IsUpDatingUI && !sikiwoow && (Application.Current.MainWindow is mainWindow) && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                if (ZmRate > 0 && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdg4357i7nbvn23865 = ZmRate;
                }
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
        }

        /// <summary>
        /// Scrolls to absolute offsets equal to lastP minus curtP on each axis, not by a relative
        /// amount. A negative result leaves that axis at its start.
        /// </summary>
        public void panItNowbyPointsB(Point lastP, Point curtP)
        {
            double scrolluvy = lastP.Y - curtP.Y;
            double scrolluvx = lastP.X - curtP.X;
            ScrollToVerticalOffset(scrolluvy);
            ScrollToHorizontalOffset(scrolluvx);
        }

        /// <summary>
        /// Replays a saved view: zoom in percent, angle, and then offsets. IsUpDatingUI is held for
        /// the whole replay so none of it is saved back.
        /// </summary>
        public void ReSetAccordingToSavedSizeAndScroll(double ZoomRate, double verticalOffset, double horizontalOffset, double angle, bool IsCallingFromFastLoadingPage)
        {
            // The blocking flags are checked only when fgh43486bgrd4 is true. A missing book
            // always stops the replay.
            if (!sikiwoow)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    return;
                }
                // When fgh43486bgrd4 is false, a replay goes on even in states where the buttons
                // would refuse.
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgh43486bgrd4)
                {
                    if (!(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                    {
                        return;
                    }
                }
            }
            // Must be set before the zoom call so that it skips saving the rate and angle.
            IsUpDatingUI = true;

            // The stored rate is in percent, and the zoom call takes a factor, so 150 becomes 1.5.
            zoomItNowToPercentageWithAngle(ZoomRate / 100, angle);
            // Offsets are applied only when they differ from the current ones, so an unchanged
            // view does not scroll.
            if (HorizontalOffset != horizontalOffset)
            {
                ScrollToHorizontalOffset(horizontalOffset);
            }
            if (VerticalOffset != verticalOffset)
            {
                ScrollToVerticalOffset(verticalOffset);
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                if (sikiwoow || IsCallingFromFastLoadingPage)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, true);
                }
                else
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, true);
                }
            }
            // The fast-loading caller handles its own refresh, so the rate-based one runs only for
            // other callers.
            if (!sikiwoow && !IsCallingFromFastLoadingPage)
            {
                usrfewrwesdfewrwe();
            }
            // Cleared last, after every nested call that reads the flag has run.
            IsUpDatingUI = false;
        }

        /// <summary>
        /// Turns the combo box text into a zoom and returns the text the combo should show. It
        /// accepts the localized fit width and fit height labels or a number with an optional
        /// trailing percent sign.
        /// </summary>
        public string ComboBoxZoom(string cmbZoom)
        {
            // Without an open book, or in a blocked state, the rate resets to 100 and "100%" is
            // returned without changing the transform.
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                ZmRate = 100;
                return (ZmRate).ToString() + "%";
            }

            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                if (!(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                {
                    ZmRate = 100;
                    return (ZmRate).ToString() + "%";
                }
            }

            // Empty input keeps the current zoom and echoes it rounded, such as "125%".
            if (cmbZoom == null || cmbZoom.Length == 0 || String.Empty == cmbZoom)
            {

                return Math.Round(ZmRate).ToString() + "%";

            }
            cmbZoom = cmbZoom.Trim();
            double percentage = 0;
            // The fit paths compute the same ratios as FitWidth and FitHeight. Their failure
            // returns give the raw rate without a percent sign.
            if (cmbZoom == Strings.FitWidth)
            {
                BookControl booKControl = this.FindParentControl<BookControl>(this);
                if (booKControl == null)
                {
                    return ZmRate.ToString();
                }
                if (booKControl.igosooerweoowg == null || booKControl.igosooerweoowg.Count == 0)
                {
                    return ZmRate.ToString();
                }
                double vpWidth = ViewportWidth - 5;
                if (vpWidth <= 0)
                {
                    return ZmRate.ToString();
                }
                double actualPageWidth = 0;
                if (booKControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd % 180 == 0)
                {
                    actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
                }
                else
                {
                    actualPageWidth = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
                }

                if (actualPageWidth <= 0)
                {
                    return ZmRate.ToString();
                }
                // Worked example: a viewport 1005 wide gives 1000. A page 500 wide gives 2.0,
                // which is 200%.
                percentage = vpWidth / actualPageWidth;
            }
            else if (cmbZoom == Strings.FitHeight)
            {
                double vpHeight = ViewportHeight - 5;
                if (vpHeight <= 0)
                {
                    return ZmRate.ToString();
                }
                BookControl booKControl = this.FindParentControl<BookControl>(this);
                if (booKControl == null)
                {
                    return ZmRate.ToString();
                }
                if (booKControl.igosooerweoowg == null || booKControl.igosooerweoowg.Count == 0)
                {
                    return ZmRate.ToString();
                }
                double actualPageHeight = 0;
                if (booKControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd % 180 == 0)
                {
                    actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualHeight;
                }
                else
                {
                    actualPageHeight = booKControl.igosooerweoowg[booKControl.slsooejgoemg].ActualWidth;
                }

                if (actualPageHeight <= 0)
                {
                    return ZmRate.ToString();
                }
                percentage = vpHeight / actualPageHeight;
            }
            else
            {
                // validString strips a trailing percent sign or returns the current rate's text
                // when parsing fails. "250%" becomes 250, and "abc" replays the current rate.
                percentage = (double)decimal.Parse(validString(cmbZoom));
                if (percentage > MaxZoom)
                {
                    percentage = MaxZoom;
                }
                if (percentage < MinZoom)
                {
                    percentage = MinZoom;
                }
                // Clamping happens in percent before dividing. "2000" becomes 1600, then 16.
                percentage = percentage / 100;
            }
            zerewrewewreww(percentage);
            if (!sikiwoow)
            {
                usrfewrwesdfewrwe();
            }
            // The returned text is rounded to a whole percent, so 2.5 gives "250%".
            string strForCombobox = Math.Round((percentage * 100)).ToString() + "%";
            return strForCombobox;
        }

        /// <summary>
        /// Zooms so that the rectangle between p1 and p2 fills the viewport on its tighter axis,
        /// then centres it. It returns the chosen percentage as text.
        /// </summary>
        public string zerwerwezge(Point p1, Point p2)
        {
            // The points are first mapped through ConvertPoint for the current page rotation.
            p1 = ConvertPoint(p1);
            p2 = ConvertPoint(p2);
            IsUpDatingUI = true;
            double h = ViewportHeight;
            double w = ViewportWidth;
            double yDistance = Math.Abs(p2.Y - p1.Y);
            double xDistance = Math.Abs(p2.X - p1.X);
            // Worked example: a 1000 by 800 viewport and a rectangle 250 wide and 100 tall give w
            // 4 and h 8. The smaller, 4, is used, so the zoom is 400%.
            double hPercentage = h / yDistance;
            double wPercentage = w / xDistance;
            double percentageToUse = 1;
            // Choosing the smaller ratio keeps the whole rectangle in view.
            if (hPercentage > 0 && wPercentage > 0)
            {
                if (hPercentage >= wPercentage)
                {
                    percentageToUse = wPercentage;
                    zerewrewewreww(wPercentage);
                }
                else
                {
                    percentageToUse = hPercentage;
                    zerewrewewreww(hPercentage);
                }
            }
            // Cleared after the zoom, which had set it to true.
            dsfsdfrewr = false;

            double a = ViewportHeight;
            double b = ViewportWidth;
            // The rectangle's midpoint, scaled to the new zoom. Points (100, 200) and (300, 400)
            // at scale 2 give (400, 600).
            double relativeOffside = (p2.Y + p1.Y) * sct.ScaleY;
            double relativeOffwide = (p2.X + p1.X) * sct.ScaleX;
            Point p3 = new Point(relativeOffwide / 2, relativeOffside / 2);
            Point p4 = new Point(b / 2, a / 2);
            // Scrolls so the scaled midpoint sits at the viewport centre. With a 1000 by 800
            // viewport the offsets are 400-500 and 600-400, so the horizontal one stays at its
            // start and the vertical one becomes 200.
            panItNowbyPointsB(p3, p4);
            IsUpDatingUI = false;
            if (!sikiwoow)
            {
                usrfewrwesdfewrwe();
            }
            return Math.Round(percentageToUse * 100).ToString() + "%";
        }

        /// <summary>
        /// Maps a point for the book's current rotation, using the unrotated size of the current
        /// page image. It returns the point unchanged when there is no book, no image or no
        /// measured size, and for angles that are not multiples of 90.
        /// </summary>
        public Point ConvertPoint(Point pt)
        {
            if (!(Application.Current.MainWindow is mainWindow))
            {
                return pt;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return pt;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg == null || (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count == 0)
            {
                return pt;
            }
            int myindex = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
            System.Windows.Controls.Image page1 = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[myindex];
            double width = 0;
            double height = 0;
            if (page1 != null)
            {
                width = page1.ActualWidth;
                height = page1.ActualHeight;
            }
            if (width == 0 || height == 0)
            {
                return pt;
            }

            double angle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
            // The angle is normalised into 0 to 359, so -90 becomes 270 and 450 becomes 90.
            angle = Math.Abs((angle + 360) % 360);
            Point convertedAngle = new Point();

            if (angle == 0)
            {
                return pt;
            }
            else if (angle == 90)
            {
                // Worked example for a page 600 wide and 800 high: at 90 degrees, (100, 50)
                // becomes (800-50, 100) = (750, 100).
                convertedAngle.X = height - pt.Y;
                convertedAngle.Y = pt.X;
            }
            else if (angle == 180)
            {
                // Same page at 180 degrees: (100, 50) becomes (500, 750).
                convertedAngle.X = width - pt.X;
                convertedAngle.Y = height - pt.Y;
            }
            else if (angle == 270)
            {
                // Same page at 270 degrees: (100, 50) becomes (50, 500).
                convertedAngle.X = pt.Y;
                convertedAngle.Y = width - pt.X;
            }
            else
            {
                // Any other angle, such as 45, leaves the point as it was.
                convertedAngle = pt;
            }
            return convertedAngle;
        }

        /// <summary>
        /// Refreshes the page after a zoom change. Below 150% it redraws the whole page image, and
        /// at 150% or more it calls udppeloowoowemj for the current page dfg43dfg4534dfg.
        /// </summary>
        public void usrfewrwesdfewrwe()
        {
            if (sikiwoow)
            {
                return;
            }
            // 149.9 takes the full-image path, while exactly 150 takes the current-page path.
            if (ZmRate < 150)
            {
                BookControl booKControl = this.FindParentControl<BookControl>(this);
                if (booKControl != null)
                {
                    booKControl.UpdateBookPageImage(false, true);
                }
                return;
            }
            BookControl booKControl2 = this.FindParentControl<BookControl>(this);
            if (booKControl2 == null)
            {
                return;
            }
            // The current-page path needs an open book. Without one nothing is refreshed.
            if (booKControl2.ew4r324dsfsd != null && booKControl2.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                booKControl2.udppeloowoowemj(booKControl2.ew4r324dsfsd.dfg43dfg4534dfg);
            }
        }


        /// <summary>
        /// Lower zoom bound in percent, 4 by default. Positive values only, as
        /// ValidateIsPositiveNonZero requires.
        /// </summary>
        private static readonly DependencyProperty MinZoomProperty = DependencyProperty.Register(
            "MinZoom", typeof(double), typeof(Zoom),
            new FrameworkPropertyMetadata(4.0,
            FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Journal),
            ValidateIsPositiveNonZero);

        public double MinZoom
        {
            get { return (double)GetValue(MinZoomProperty); }
            set { SetValue(MinZoomProperty, value); }
        }

        /// <summary>
        /// Upper zoom bound in percent, 1600 by default, checked by every zoom setter and by
        /// ComboBoxZoom.
        /// </summary>
        private static readonly DependencyProperty MaxZoomProperty = DependencyProperty.Register(
            "MaxZoom", typeof(double), typeof(Zoom),
            new FrameworkPropertyMetadata(1600.0,
            FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Journal),
            ValidateIsPositiveNonZero);

        public double MaxZoom
        {
            get { return (double)GetValue(MaxZoomProperty); }
            set { SetValue(MaxZoomProperty, value); }
        }

        /// <summary>
        /// Current zoom in percent, 100 by default. Setting 0, a negative value or NaN fails
        /// validation, and SetValue throws ArgumentException.
        /// </summary>
        private static readonly DependencyProperty ZmRateProperty = DependencyProperty.Register(
            "ZmRate", typeof(double), typeof(Zoom),
            new FrameworkPropertyMetadata(100.0,
            FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Journal),
            ValidateIsPositiveNonZero);

        /// <summary>
        /// Read by every zoom method as the base for the next change and shown in the combo box.
        /// </summary>
        public double ZmRate
        {
            get { return (double)GetValue(ZmRateProperty); }
            set { SetValue(ZmRateProperty, value); }
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style for Zoom supplies the
        /// template whose named parts OnApplyTemplate looks up.
        /// </summary>
        static Zoom()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Zoom),
                     new FrameworkPropertyMetadata(typeof(Zoom)));
        }

        #region "Validation"
        /// <summary>
        /// Validation callback for all three zoom properties.
        /// </summary>
        private static bool ValidateIsPositiveNonZero(object value)
        {
            // The negated form also rejects NaN, because NaN > 0 is false.
            if (!((double)value > 0))
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Set to true by the zoom setters, and to false by a left press, a pan move and
        /// zerwerwezge after its zoom.
        /// </summary>
        public bool dsfsdfrewr = false;
        public bool sdfewzerewr;

        /// <summary>
        /// Returns tx's number text without a trailing percent sign, or the current ZmRate text
        /// when it does not parse as a decimal in the current culture. "125%" gives "125", "abc"
        /// gives the current rate's text, and "12%3" gives it too, because "12%" does not parse.
        /// </summary>
        private string validString(string tx)
        {
            bool IsValid = true;
            try
            {
                decimal parsed;
                // Only the last character is removed, on the assumption that the percent sign is
                // the last character.
                if (tx.Contains("%"))
                {
                    if (!decimal.TryParse(tx.Substring(0, tx.Length - 1), out parsed))
                    {
                        IsValid = false;
                    }
                    else
                    {
                        decimal.Parse(tx.Substring(0, tx.Length - 1));
                    }
                }
                else
                {
                    if (!decimal.TryParse(tx, out parsed))
                    {
                        IsValid = false;
                    }
                    else
                    {
                        decimal.Parse(tx);
                    }
                }
            }
            catch
            {
                IsValid = false;
            }

            // On failure the caller re-applies the current rate, so bad input leaves the zoom
            // unchanged.
            if (!IsValid)
            {
                return ZmRate.ToString();
            }
            // Valid input is returned trimmed of its last character only when it contains a
            // percent sign, the same rule the parse above used.
            if (tx.Contains("%"))
            {
                return tx.Substring(0, tx.Length - 1);
            }
            return tx;
        }
    }
}
