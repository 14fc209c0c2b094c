/*
 * Runs a tab control for the right-hand pane that keeps its up and down repeat buttons enabled and
 * coloured according to the selected index, and wires mouse, keyboard and drag handlers onto its
 * template panel. It also drives a 0.3-second DispatcherTimer. The timer is created on the first
 * MouseEnter and stopped on MouseLeave, when the control is hidden, or when nothing is left to
 * queue. Each tick hands at most one entry of the main window's current category to dfsdfderew.
 * Multi-selection lives in the static RightTabItem.MultiSelectedRightItem and is cleared, with
 * item highlights reset, when the control is disabled or loses focus while no item is under the
 * mouse.
 */
namespace SyleVia.Tab.Right
{
    using Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.ComponentModel;
    using System.Windows.Threading;
    using Interface.Tab;
    using BookData;
    using SyleVia.Interface.LeftTopTab;
    using System.Windows.Media.Animation;
    using SyleVia.Tab.Left;
    using System.Management;
    using Lucene.Net.Index;

    [TemplatePart(Name = "PART_RightScrollViewer", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_NewRightTabButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_RightTabRepeatRight", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_RightTabRepeatLeft", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_RightTabDropDown", Type = typeof(ToggleButton))]
    public partial class RightTabControl : TabControl, IDisposable
    {
        #region Public Fields

        /// <summary>
        /// Assigned from outside this class. Loaded and MouseEnter return early while either button
        /// is null, and Loaded returns before wiring any panel or control handlers, so nothing
        /// below the check runs until both buttons are set.
        /// </summary>
        public RepeatButton repeatUp;
        public RepeatButton repeatDown;
        /// <summary>
        /// Refreshed from the main window on Loaded, on MouseEnter and when the control becomes
        /// enabled. LoadFirstPageImageTimer_Tick reads the main window's allLibs directly rather
        /// than this field.
        /// </summary>
        private fdserwezdsfe allControls;
        private adsdsae21q323 allLibs;
        /// <summary>
        /// Set in Loaded to the inverse of the tab panel's fitChildrenNoReSizing flag.
        /// </summary>
        public bool showTips;
        /// <summary>
        /// Captured from SelectedItem each time the control is loaded.
        /// </summary>
        private RightTabItem prevTabItem;
        public TabInfo MyTabInfo = new TabInfo(TabControlType.RightTabControl);
        /// <summary>
        /// These copy and cut fields are static, so every RightTabControl instance reads and writes
        /// the same values.
        /// </summary>
        public static List<string> ToBeCopiedList = new List<string>();
        public static string CopiedSubCatID = null;
        public static string CopiedTopCatID = null;
        public static string CopiedLibID = null;
        public static System.Boolean IsThereACopy = false;
        public static System.Boolean IsThereACut = false;
        public static string CutLibID = null;
        public static string CutSubCatID = null;
        public static string CutTopCatID = null;
        public static List<string> ToBeCutList = new List<string>();
        /// <summary>
        /// Static and shared by all instances; it is cleared when Up or Down is released and on any
        /// mouse press over the control.
        /// </summary>
        public static bool IsKeying = false;
        /// <summary>
        /// Each of the four size properties runs OnMinMaxChanged when it changes and its own coerce
        /// callback. The minimums default to 10 and 18, and the maximums to positive infinity,
        /// which leaves the item size unbounded above.
        /// </summary>
        public static readonly DependencyProperty TabItemMinWidthProperty = DependencyProperty.Register("TabItemMinWidth", typeof(double), typeof(RightTabControl), new FrameworkPropertyMetadata(10.0, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMinWidth)));
        public static readonly DependencyProperty TabItemMinHeightProperty = DependencyProperty.Register("TabItemMinHeight", typeof(double), typeof(RightTabControl), new FrameworkPropertyMetadata(18.0, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMinHeight)));
        public static readonly DependencyProperty TabItemMaxWidthProperty = DependencyProperty.Register("TabItemMaxWidth", typeof(double), typeof(RightTabControl), new FrameworkPropertyMetadata(double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMaxWidth)));
        public static readonly DependencyProperty TabItemMaxHeightProperty = DependencyProperty.Register("TabItemMaxHeight", typeof(double), typeof(RightTabControl), new FrameworkPropertyMetadata(double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged), new CoerceValueCallback(CoerceMaxHeight)));
        public bool IsGoingToLoadBook = true;
        public bool IsWorkingOnData = false;
        /// <summary>
        /// Store the Name of all selected TabItems, if you long press current selected
        /// Item, then all items that in this list are selected.
        /// Since the panel will be Virtualized, so we save all the item name which
        /// have selected, and if the control got refreshed (TabControl's Items Changed
        /// Event), then we re-select all the item inside of the control that contains the saved Name
        /// </summary>
        public List<string> ToBeHighLightItemList = new List<string>();
        public int PreviousMouseOverIndex = -1;
        /// <summary>
        /// Stays null until the first MouseEnter creates it, so every use of it checks for null
        /// first.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer LoadFirstPageImageTimer = null;
        private bool IsPasteAtTheEndORightTabControl = false;
        private BackgroundWorker MoveFileBackgroundWorker = null;
        private BackgroundWorker CutAndPasteDirectoryBackgroundWorker;
        private BackgroundWorker MoveFilesBackgroundWorker;
        public string PrevSideTab;
        public bool IsWorkingOnBackgroundUI = false;
        long PrevTime = 0;
        private FrameworkElement _dragElement;
        private Point _startPoint;
        private bool _isMouseDown;
        private bool OnlyOneDragAllow;
        private AdornerLayer _adornerLayer;
        private RightTabItemPreviewAdorner _adorner;
        public Direction KeyingDirection;
        #endregion

        #region Events

        public event EventHandler<RightTabItemEventArgs> TabItemAdded;
        public event EventHandler<RightTabItemCancelEventArgs> TabItemClosing;
        public event EventHandler<RightTabItemEventArgs> TabItemClosed;
        public event EventHandler<RightTabItemEventArgs> TabItemChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Overrides the default style key so WPF looks up a style keyed on RightTabControl rather
        /// than the base TabControl style.
        /// </summary>
        static RightTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RightTabControl), new FrameworkPropertyMetadata(typeof(RightTabControl)));
        }

        // CONSTRUCTOR.
        public RightTabControl()
        {
            // Loaded attaches the rest of the handlers. Each Loaded runs it again, so it detaches
            // each handler before attaching it, leaving one copy when the control is reloaded.
            IsVisibleChanged += RightTabControl_IsVisibleChanged;
            SelectionChanged += RightTabControl_SelectionChanged;
            Loaded += RightTabControl_Loaded;
        }

        /// <summary>
        /// Runs Dispose(false) when the object is collected without Dispose having been called.
        /// </summary>
        ~RightTabControl()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns true only when the control is visible and under the mouse, and either its own
        /// first-page timer is running or some visible, hovered item with a Tag has an enabled
        /// LoadBookTimer. For example, if the control is hovered, its timer is stopped and no item
        /// timer runs, the result is false.
        /// </summary>
        public bool IsTimerWorking
        {
            get
            {
                bool isItemTimerWorking = false;
                // The scan stops at the first item that qualifies; non-RightTabItem entries and
                // items with a null Tag are skipped.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i] != null && this.Items[i] is RightTabItem && (this.Items[i] as RightTabItem).Tag != null && (this.Items[i] as RightTabItem).IsVisible && (this.Items[i] as RightTabItem).IsMouseOver && (this.Items[i] as RightTabItem).LoadBookTimer != null && (this.Items[i] as RightTabItem).LoadBookTimer.IsEnabled)
                    {
                        isItemTimerWorking = true;
                        break;
                    }
                }
                if (this.IsVisible && this.IsMouseOver)
                {
                    if ((LoadFirstPageImageTimer != null && LoadFirstPageImageTimer.IsEnabled) || isItemTimerWorking)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// SuppressFinalize stops the finalizer from running Dispose(false) again after the workers
        /// have already been disposed here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Misc Functions

        /// <summary>
        /// Returns false for a hidden or empty control even when the pointer is over it. Otherwise
        /// it returns true if the control itself or any FrameworkElement item reports IsMouseOver.
        /// </summary>
        public bool IsMouseInside()
        {
            if (!this.IsVisible || this.Items.Count == 0)
            {
                return false;
            }

            if (this.IsVisible)
            {
                if (this.IsMouseOver)
                {
                    return true;
                }

                // Items that are not FrameworkElements are never tested, so data items cannot make
                // this return true.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i] is FrameworkElement && (this.Items[i] as FrameworkElement).IsMouseOver)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Protected Methods

        /// <summary>
        /// Disposes each background worker that is not null; the disposing argument does not change
        /// what is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (CutAndPasteDirectoryBackgroundWorker != null)
            {
                CutAndPasteDirectoryBackgroundWorker.Dispose();
            }
            if (MoveFileBackgroundWorker != null)
            {
                MoveFileBackgroundWorker.Dispose();
            }
            if (MoveFilesBackgroundWorker != null)
            {
                MoveFilesBackgroundWorker.Dispose();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only stops the timer. Showing the control again does not restart it; the next MouseEnter
        /// does.
        /// </summary>
        private void RightTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsVisible && LoadFirstPageImageTimer != null)
            {
                LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// The guards run in order and return without stopping the timer: the control is hidden or
        /// not hovered, any hovered item's LoadBookTimer is running, the main window sets
        /// IsSkipTimer, or ValidateLicenseWindow.IsValidWindowOpen is set. In each of these cases
        /// the timer keeps ticking and the work is tried again 0.3 seconds later.
        /// </summary>
        private void LoadFirstPageImageTimer_Tick(object sender, EventArgs e)
        {
            if (!this.IsVisible || !this.IsMouseOver)
            {
                return;
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] != null && this.Items[i] is RightTabItem && (this.Items[i] as RightTabItem).Tag != null && (this.Items[i] as RightTabItem).IsVisible && (this.Items[i] as RightTabItem).IsMouseOver && (this.Items[i] as RightTabItem).LoadBookTimer != null && (this.Items[i] as RightTabItem).LoadBookTimer.IsEnabled)
                {
                    return;
                }
            }
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
                return;
            }

            if (ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }

            // If any link in this chain is null, the tick ends silently and the timer stays
            // running.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
            {
                adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                {
                    dsfgsedfsdfds343 category = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                    // An empty entry list stops the timer; only a later MouseEnter starts it
                    // again.
                    if (category.sdf34dsfsd.Count == 0)
                    {
                        LoadFirstPageImageTimer.Stop();
                        return;
                    }
                    System.Boolean isImageQueued = false;

                    // Entries are queued only when this control's Tag string equals
                    // category.fdgs4dfgdfg. Otherwise nothing is queued, the stop below is
                    // skipped, and the timer keeps running.
                    if (this.Tag != null && this.Tag.ToString() == category.fdgs4dfgdfg)
                    {
                        for (int i = 0; i < category.sdf34dsfsd.Count; i++)
                        {
                            System.Boolean isAlreadyQueued = false;
                            // An entry is eligible only when gfhgf5645654fghgf is not null,
                            // dgf43543fdgfdf and dfg435fdgdf43 are both false, and fdg43gjhgf5 is
                            // false.
                            if (category.sdf34dsfsd[i].gfhgf5645654fghgf != null && category.sdf34dsfsd[i].dgf43543fdgfdf == false && category.sdf34dsfsd[i].dfg435fdgdf43 == false)
                            {
                                if (category.sdf34dsfsd[i].fdg43gjhgf5 == false)
                                {
                                    // An entry counts as already queued when some queue element's
                                    // sdfsdf3432fdsvre matches its dsf3r3d and its
                                    // sdfasd34234dfds43 matches its dfg43dfg4534dfg; both pairs
                                    // must match.
                                    for (int j = 0; j < dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or.Count; j++)
                                    {
                                        if (dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[j].sdfsdf3432fdsvre == category.sdf34dsfsd[i].dsf3r3d && dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[j].sdfasd34234dfds43 == category.sdf34dsfsd[i].dfg43dfg4534dfg)
                                        {
                                            isAlreadyQueued = true;
                                            break;
                                        }
                                    }
                                    if (isAlreadyQueued == false)
                                    {
                                        isImageQueued = true;
                                        // Hands over one entry and breaks, so each tick queues at
                                        // most one entry. For example, if entries 0 and 1 are
                                        // eligible and 0 is already queued, this tick queues 1.
                                        // The next tick, if both are still queued, queues nothing
                                        // and stops the timer.
                                        dfsdfderew.aadko23o40090993489dk992kdsd(category.sdf34dsfsd[i]);
                                        break;
                                    }
                                }
                            }
                        }
                        // When no entry was queued on this tick, the timer stops, which ends the
                        // polling until the next MouseEnter.
                        if (isImageQueued == false && LoadFirstPageImageTimer != null)
                        {
                            LoadFirstPageImageTimer.Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every load; the unsubscribe-then-subscribe pairs below keep this safe to repeat.
        /// </summary>
        private void RightTabControl_Loaded(object sender, RoutedEventArgs e)
        {

            this.FocusVisualStyle = null;
            prevTabItem = this.SelectedItem as RightTabItem;

            if (repeatDown == null || repeatUp == null)
            {
                return;
            }

            repeatUp.IsEnabled = true;
            repeatDown.IsEnabled = true;
            // Down is disabled on the last index and Up on index 0. With 3 items and SelectedIndex
            // 2, Down is off and Up is on. With SelectedIndex -1 and some items, neither test
            // matches, so both stay enabled.
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatDown.IsEnabled = false;
            }
            else
            {
                repeatDown.IsEnabled = true;
            }
            if (this.SelectedIndex == 0)
            {
                repeatUp.IsEnabled = false;
            }
            else
            {
                repeatUp.IsEnabled = true;
            }

            // With no items, SelectedIndex is -1, which equals Count - 1, so Down is already off;
            // this check is what also turns Up off.
            if (this.Items.Count == 0)
            {
                repeatUp.IsEnabled = false;
                repeatDown.IsEnabled = false;
            }

            if (Application.Current.MainWindow is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            // The arrow Path found by FindName gets one frozen brush for enabled and another for
            // disabled, on both Stroke and Fill. If no Path with that name is found, the colour is
            // left unchanged.
            if (repeatUp.IsEnabled)
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    myBrush.Freeze();
                    path.Stroke = myBrush;
                    path.Fill = myBrush;
                }

            }
            else
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    myBrush.Freeze();
                    path.Fill = myBrush;
                    path.Stroke = myBrush;
                }
            }

            if (repeatDown.IsEnabled)
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    myBrush.Freeze();
                    path.Stroke = myBrush;
                    path.Fill = myBrush;
                }
            }
            else
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    myBrush.Freeze();
                    path.Fill = myBrush;
                    path.Stroke = myBrush;
                }
            }

            // The panel is looked up by name in the control's template, and the drag and mouse
            // handlers below attach to it.
            VirtualizingRightTabPanel tabPanel = this.Template.FindName("PART_RightTabPanel", this) as VirtualizingRightTabPanel;

            if (tabPanel != null)
            {
                showTips = !tabPanel.fitChildrenNoReSizing;
            }

            this.Focusable = true;
            this.IsTabStop = false;

            if (Application.Current.MainWindow is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            // Preview events tunnel, so these handlers see presses, moves and drops on the panel
            // before the tab items under the pointer do.
            tabPanel.PreviewMouseLeftButtonDown -= sv_PreviewMouseLeftButtonDown;
            tabPanel.PreviewMouseLeftButtonDown += sv_PreviewMouseLeftButtonDown;
            tabPanel.PreviewMouseLeftButtonUp -= sv_PreviewMouseLeftButtonUp;
            tabPanel.PreviewMouseLeftButtonUp += sv_PreviewMouseLeftButtonUp;
            tabPanel.PreviewMouseMove -= sv_PreviewMouseMove;
            tabPanel.PreviewMouseMove += sv_PreviewMouseMove;
            tabPanel.PreviewDrop -= sv_PreviewDrop;
            tabPanel.PreviewDrop += sv_PreviewDrop;
            tabPanel.PreviewDragEnter -= sv_PreviewDragEnter;
            tabPanel.PreviewDragEnter += sv_PreviewDragEnter;
            tabPanel.PreviewDragLeave -= sv_PreviewDragLeave;
            tabPanel.PreviewDragLeave += sv_PreviewDragLeave;
            tabPanel.PreviewDragOver -= sv_PreviewDragOver;
            tabPanel.PreviewDragOver += sv_PreviewDragOver;

            this.PreviewKeyDown -= RightTabControl_PreviewKeyDown;
            this.PreviewKeyDown += RightTabControl_PreviewKeyDown;
            this.PreviewMouseLeftButtonDown -= RightTabControl_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonDown += RightTabControl_PreviewMouseLeftButtonDown;
            this.LostFocus -= RightTabControl_LostFocus;
            this.LostFocus += RightTabControl_LostFocus;
            this.PreviewMouseRightButtonUp -= RightTabControl_PreviewMouseRightButtonUp;
            this.PreviewMouseRightButtonUp += RightTabControl_PreviewMouseRightButtonUp;
            this.IsEnabledChanged -= RightTabControl_IsEnabledChanged;
            this.IsEnabledChanged += RightTabControl_IsEnabledChanged;
            this.PreviewMouseDown -= RightTabControl_PreviewMouseDown;
            this.PreviewMouseDown += RightTabControl_PreviewMouseDown;
            this.KeyUp -= RightTabControl_KeyUp;
            this.KeyUp += RightTabControl_KeyUp;
            this.MouseEnter -= RightTabControl_MouseEnter;
            this.MouseEnter += RightTabControl_MouseEnter;
            this.MouseLeave -= RightTabControl_MouseLeave;
            this.MouseLeave += RightTabControl_MouseLeave;
        }

        /// <summary>
        /// Stops first-page polling as soon as the pointer leaves the control; MouseEnter restarts
        /// it.
        /// </summary>
        private void RightTabControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.LoadFirstPageImageTimer != null)
            {
                this.LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// Creates the timer once and restarts it on every entry. The repeat button states are
        /// recomputed here only when both buttons are disabled, for example when the control was
        /// empty at Loaded; if either button is enabled, the method returns early.
        /// </summary>
        private void RightTabControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.LoadFirstPageImageTimer == null)
            {
                // DispatcherTimer raises Tick on the UI thread that created it, so the tick
                // handler can read Items and IsMouseOver directly.
                this.LoadFirstPageImageTimer = new DispatcherTimer();
                this.LoadFirstPageImageTimer.Interval = TimeSpan.FromSeconds(0.3);
                this.LoadFirstPageImageTimer.Tick += new System.EventHandler(this.LoadFirstPageImageTimer_Tick);
                this.LoadFirstPageImageTimer.Start();
            }
            // A newly created timer is already running, so this branch only restarts a timer that
            // MouseLeave, hiding or the tick handler stopped.
            if (this.LoadFirstPageImageTimer != null && !this.LoadFirstPageImageTimer.IsEnabled)
            {
                this.LoadFirstPageImageTimer.Start();
            }
            if (repeatDown == null || repeatUp == null)
            {
                return;
            }
            if (repeatDown.IsEnabled || repeatUp.IsEnabled)
            {
                return;
            }
            repeatUp.IsEnabled = true;
            repeatDown.IsEnabled = true;
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatDown.IsEnabled = false;
            }
            else
            {
                repeatDown.IsEnabled = true;
            }
            if (this.SelectedIndex == 0)
            {
                repeatUp.IsEnabled = false;
            }
            else
            {
                repeatUp.IsEnabled = true;
            }

            if (this.Items.Count == 0)
            {
                repeatUp.IsEnabled = false;
                repeatDown.IsEnabled = false;
            }

            if (Application.Current.MainWindow is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            if (repeatUp.IsEnabled)
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    myBrush.Freeze();
                    path.Stroke = myBrush;
                    path.Fill = myBrush;
                }

            }
            else
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    myBrush.Freeze();
                    path.Fill = myBrush;
                    path.Stroke = myBrush;
                }
            }

            if (repeatDown.IsEnabled)
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    myBrush.Freeze();
                    path.Stroke = myBrush;
                    path.Fill = myBrush;
                }
            }
            else
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    myBrush.Freeze();
                    path.Fill = myBrush;
                    path.Stroke = myBrush;
                }
            }
        }

        /// <summary>
        /// Releasing Up or Down ends keyboard navigation and runs UpdateBookUI. Other keys do
        /// nothing here.
        /// </summary>
        private void RightTabControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                IsKeying = false;
                UpdateBookUI();
            }
        }

        /// <summary>
        /// A press inside a TextBox named AdornedTextBox gives that box keyboard focus, sets the
        /// main window's key target to None and returns. Any other press makes this control the
        /// keyboard target and clears the editing and keying flags of every tab control type.
        /// </summary>
        private void RightTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement el = e.OriginalSource as FrameworkElement;
            if (el != null)
            {
                // Only a TextBox returned by FindParentControl for the pressed element, and named
                // AdornedTextBox, takes the text-editing path.
                TextBox ListViewTextName = FindParentControl<TextBox>(el);
                if (ListViewTextName != null && ListViewTextName.Name == "AdornedTextBox")
                {
                    ListViewTextName.Focus();
                    Keyboard.Focus(ListViewTextName);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                    return;
                }
            }

            // Both the main window's KeyFocus and LeftTabControl.PrevTab record this pane as the
            // last one pressed.
            mainWindow.KeyFocus = FocusTarget.RightTabControl;
            mainWindow.IsFirstTimeKeyDown = false;
            this.Focus();
            Keyboard.Focus(this);
            LeftTabControl.PrevTab = "Right";
            CustomTabItem.IsEditingText = false;
            LeftTabItem.IsEditingText = false;
            LeftTopTabItem.IsEditingText = false;
            LeftTopTabControl.IsKeying = false;
            LeftTabControl.IsKeying = false;
            CustomTabControl.IsKeying = false;
            IsKeying = false;
        }

        private void RightTabControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The references are refreshed only on the change to enabled; a change to disabled
            // keeps the old ones.
            if (this.IsEnabled && Application.Current.MainWindow is mainWindow)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }

            //since if the right tab control is disabled, then there's no areason to
            // maintain its multi selected items list, we need to clear it
            if (!this.IsEnabled && RightTabItem.MultiSelectedRightItem.Count > 0)
            {
                ReSetRightTabItems();
            }
        }

        /// <summary>
        /// Returns at once when the multi-selection set is empty. Otherwise the selected item, its
        /// two neighbours, or any hovered item keeps the highlight; only when no item is under the
        /// mouse is the selection reset.
        /// </summary>
        private void RightTabControl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (RightTabItem.MultiSelectedRightItem != null && RightTabItem.MultiSelectedRightItem.Count == 0)
            {
                return;
            }

            int OldSelectedIndex = this.SelectedIndex;

            //if the Next item is still mouse overed
            //then we don't erase the highlight, this is becaus if the mouse is over the
            // thing one of the root and it have no padding between itself and the next
            //item, since item have a margin, when we pass item, we might passed into the next
            // item but it's margin part, then this will cause it to lost focus
            //but this lost focus is not the result we wanted, so we need to do this to
            //make sure that it is REALLY lost focus
            if (OldSelectedIndex >= 0 && OldSelectedIndex < this.Items.Count)
            {
                if (OldSelectedIndex + 1 < this.Items.Count && (this.Items[OldSelectedIndex + 1] as RightTabItem).IsMouseOver)
                {
                    return;
                }
                else if (OldSelectedIndex >= 0 && OldSelectedIndex < this.Items.Count && (this.Items[OldSelectedIndex] as RightTabItem).IsMouseOver)
                {
                    return;
                }
                else if (OldSelectedIndex - 1 >= 0 && OldSelectedIndex - 1 < this.Items.Count && (this.Items[OldSelectedIndex - 1] as RightTabItem).IsMouseOver)
                {
                    return;
                }
            }


            // This full pass covers hovered items away from the selected index, which the
            // neighbour checks above do not reach.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as RightTabItem).IsMouseOver)
                {
                    return;
                }
            }

            ReSetRightTabItems();
        }

        /// <summary>
        /// For each item whose Tag string is in the multi-selection set, this sets the RightTabBd
        /// background to the reset brush, dims TopBdCustomTabItem to opacity 0.1, and removes the
        /// tag from the set. For example, with the set {A, C} and items A, B, C, D: A is reset, B
        /// is skipped because C remains, C is reset, and the loop breaks at D.
        /// </summary>
        public void ReSetRightTabItems()
        {
            if (RightTabItem.MultiSelectedRightItem.Count == 0)
            {
                return;
            }
            BrushConverter bc = new BrushConverter();
            SolidColorBrush myBrush = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
            // The brush is frozen only when CanFreeze allows it, so the same instance can be
            // shared by every reset border.
            if (myBrush.CanFreeze)
            {
                myBrush.Freeze();
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (RightTabItem.MultiSelectedRightItem.Contains((this.Items[i] as RightTabItem).Tag.ToString()))
                {
                    Border bd = UIChildFinder.FindChild(this.Items[i] as RightTabItem, "RightTabBd") as Border;
                    Border TopBd = UIChildFinder.FindChild(this.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;

                    if (bd != null)
                    {
                        //change the border color to gray
                        bd.Background = myBrush;
                    }

                    if (TopBd != null)
                    {
                        TopBd.Opacity = 0.1;
                    }

                    RightTabItem.MultiSelectedRightItem.Remove((this.Items[i] as RightTabItem).Tag.ToString());
                }
                else
                {
                    //if the multi item dictionary is empty, then we can stop the loop
                    //this will greately reduce the lagging since the un_need_to_be_processed item
                    //are pretty lengthy
                    if (RightTabItem.MultiSelectedRightItem.Count == 0)
                    {
                        break;
                    }
                }
            }

            // After the borders change, the virtualizing panel found through RightHelper is asked
            // to run its layout pass at once.
            VirtualizingRightTabPanel virtualPanel = RightHelper.FindVirtualizingTabPanel(this);
            if (virtualPanel != null)
            {
                virtualPanel.UpdateLayout();
            }

            // Clear drops any tags that matched no item in Items, so the set is always empty when
            // this returns.
            RightTabItem.MultiSelectedRightItem.Clear();
        }
        #endregion
    }
}
