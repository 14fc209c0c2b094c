/*
 * Hosts a book page viewer: it keeps a list of page images, a clamped current index into that
 * list, an ink canvas for markup, and three dispatcher timers plus two background workers used for
 * image updates. The constructor wires mouse, keyboard, focus and visibility handlers, but only
 * outside the designer. A double-click handler switches the shared toolbar to the selector tool
 * when two double clicks land close together. One teardown method clears image sources and unhooks
 * and drops the timers and workers. A read-only flag reports whether any update timer is running
 * while the control is visible and under the mouse.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using Microsoft.Win32;
using SyleVia.Zoom;
using System.Collections.Generic;
using Lucene.Net.Search;
using System.Windows.Controls.Primitives;
using System.Management;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Threading;
using System.Printing;
using SyleVia.BookData;
namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        public bool IsProtectedFile;
        public SyleVia.BookData.dfsdfderew ew4r324dsfsd;
        public InkCanvas sdfsdf3432dfsdfds;
        /// <summary>
        /// Returns the same InkCanvas instance held in sdfsdf3432dfsdfds, so assigning that field
        /// changes what this property returns.
        /// </summary>
        public InkCanvas ImageMarkupDrawingCanvas { get { return sdfsdf3432dfsdfds; } }
        public bool IsPageLoaded;
        private int currentImageIndex;
        public bool IsNoteEditing;
        public bool sdf343drfsfs;
        public bool sdfs3432dfgsdfsfd32sfds;
        public string sdveretexte;
        public bool sdf324sfd234dsfsd;
        private bool isdcoerowo;
        #region initialize

        /// <summary>
        /// The getter clamps the stored index to the range 0 to Count - 1 of igosooerweoowg, so a
        /// stale index is never returned. For example, an index of 7 with 5 images gives 4. With an
        /// empty list, Min(index, -1) is -1 and Max(0, -1) gives 0, even though there is no image
        /// 0.
        /// </summary>
        public int slsooejgoemg
        {
            get
            {
                return Math.Max(0, Math.Min(currentImageIndex, igosooerweoowg.Count - 1));
            }
            set
            {
                // Out-of-range values are ignored without an error, and the previous index is
                // kept. Because of this, callers can't tell from the setter whether the page
                // actually changed.
                if (value >= 0 && value < igosooerweoowg.Count)
                {
                    currentImageIndex = value;
                }
            }
        }

        /// <summary>
        /// The disposing flag is not consulted. Each worker is disposed on both the explicit path
        /// and the finalizer path, but only if it is not null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (UpdateSuperFineImageBackgroundWorker != null)
            {
                UpdateSuperFineImageBackgroundWorker.Dispose();
            }
            if (PreLoadSuperImageBackgroundWorker != null)
            {
                PreLoadSuperImageBackgroundWorker.Dispose();
            }
        }
        /// <summary>
        /// Suppressing finalization stops the finalizer from running Dispose(false) a second time
        /// after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        ~BookControl()
        {
            Dispose(false);
        }
        /// <summary>
        /// These page images are what slsooejgoemg indexes into. Teardown clears the Tag and Source
        /// of each one.
        /// </summary>
        public List<Image> igosooerweoowg = new List<Image>();
        public List<MyNote> sdf324sdfsfdsfds = new List<MyNote>();
        public ImageUpdateStatus df45324654rdfgddfgd = new ImageUpdateStatus();
        public bool IsModified;
        public static int GcCounter = 0;
        private double TimerDuration = 0.25;
        /// <summary>
        /// Holds the DateTime ticks of the last double click. A value of 0 means no double click
        /// has been recorded yet.
        /// </summary>
        private long PreviouseDoubleClickTime = 0;

        private long PrevUpdatePageKeyingTime = -1;
        private int TimerEntryCounter = 0;
        private bool IsFirstTime = true;
        private Direction CurrentDirection = Direction.None;
        public System.Windows.Threading.DispatcherTimer UpdateImageFirstTimer;
        private bool IsEnteredUpdateImagFirstTimer;

        private bool IsWorkingOnUpdateCurrentImage = false;

        public long RecentMouseWheelingTick = -1;
        public long RecentMouseTick = -1;
        public List<string> SuperFineImageList = new List<string>();
        Random rd1 = new Random();
        Random rd2 = new Random();
        int SampleSize = 20;

        #endregion

        #region BackgroundWork

        private static string Originaldownloadhashcode;

        private static string downloaddestination;
        private static string updatevs;

        private BackgroundWorker PreLoadSuperImageBackgroundWorker;
        private BackgroundWorker UpdateSuperFineImageBackgroundWorker;
        public BookHighLightAdorner _BookHighLightAdorner;
        public bool IsHighLighted = false;
        public AdornerLayer _adornerLayer;

        #endregion        
        private static DispatcherTimer DisableStartTimer;
        private static DispatcherTimer DisableTimer;

        public System.Windows.Threading.DispatcherTimer UpdateImageTimer;
        public System.Windows.Threading.DispatcherTimer UpdateCurrentImageTimer;
        private PageUpdateStatus WorkingStatus = PageUpdateStatus.Nothing;
        private string UpdatedBookID;
        private int UpdatedBookPageNum;
        public bool IsFocus = false;
        private int HoldDownCount = 0;
        public bool IsDigitPopup = false;

        #region simplify toolbar navigation

        private Label pgeNumLabel;
        private RepeatButton pageDownButton;
        private RepeatButton pageUpButton;

        #endregion

        #region UI event

        #region LeftButtonDown
        private bool _isMouseDown = false;
        private Point? DragEnoughPoint = null;
        #endregion
        #endregion

        #region page navigation

        public string PageText;
        public PageInfo pageInfo;
        /// <summary>
        /// This page information...
        /// </summary>
        public BookData.dfdsfds332 theCurrentPage;
        private bool isPageChanging = false;

        #endregion

        #region Note

        public bool IsNoteInkDirty = false;
        private bool IsResetting = false;
        public MyCanvasCommandStack CanvasCmdStack;
        public int InkCanvasEditingOperationCount = 0;

        #endregion

        #region Method

        #region Change Page
        /// <summary>Initialize componet ...</summary>
        public BookControl()
        {
            // In the designer the constructor returns before InitializeComponent and before any
            // handlers are attached, so the designer shows a bare control.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return; 
            InitializeComponent();
            #region FocusControl
            this.Loaded += new RoutedEventHandler(BookControl_Loaded);
            this.PreviewMouseDown += new MouseButtonEventHandler(BookControl_PreviewMouseDown);
            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(BookControl_PreviewMouseDoubleClick);
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(BookControl_PreviewMouseLeftButtonDown);
            this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(BookControl_PreviewMouseRightButtonDown);
            this.PreviewKeyDown += new KeyEventHandler(BookControl_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(BookControl_PreviewKeyUp);
            this.LostFocus += new RoutedEventHandler(BookControl_LostFocus);
            this.MouseMove += new MouseEventHandler(BookControl_MouseMove);
            this.PreviewMouseWheel += new MouseWheelEventHandler(BookControl_PreviewMouseWheel);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(BookControl_IsVisibleChanged);
            // Lets the control itself take keyboard focus. Clearing FocusVisualStyle hides the
            // focus rectangle WPF would otherwise draw.
            this.Focusable = true;

            this.FocusVisualStyle = null;
            #endregion

        }

        /// <summary>
        /// Double click the book control to switch the current tool to the selector.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BookControl_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Check to see if the double click is in the given time limit.
            if (PreviouseDoubleClickTime != 0)
            {
                // The first double click only records its time. A later one acts only if it comes
                // within 1.5 seconds of the previous one. For example, double clicks at 0 s and
                // 1.2 s switch the tool, but one at 3.0 s (1.8 s after 1.2 s) does not. Math.Abs
                // means a clock that moves backward still yields a positive gap.
                var x = DateTime.Now;
                if (TimeSpan.FromTicks(Math.Abs(x.Ticks - PreviouseDoubleClickTime)).TotalSeconds <= 1.5)
                {
                    // The active tool is set on the static toolbar state in every case. The button
                    // is checked only when the main window is a mainWindow whose toolbar and
                    // selector button both exist.
                    SyleVia.Interface.LeftToolBar.ActiveTool = SyleVia.Zoom.ToolType.Selector;
                    if (Application.Current.MainWindow is mainWindow && ((Application.Current.MainWindow as mainWindow).myLeftToolBar != null) && ((Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector != null))
                    {
                        (Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
                    }
                }

                // The timestamp is updated whether or not the tool switched, so each check
                // compares against the immediately preceding double click.
                PreviouseDoubleClickTime = x.Ticks;
            }
            else
            {
                var x = DateTime.Now;
                PreviouseDoubleClickTime = x.Ticks;
            }
            return;
        }

        /// <summary>
        /// Dispose the resources used in the control.
        /// </summary>
        public void dfgdgdfg4df4534dfgdf()
        {
            #region garbage  collection

            // Clearing Source and Tag removes each image's references to its bitmap and its
            // attached object, so they can be collected while the Image elements remain in the
            // list.
            for (int i = 0; i < igosooerweoowg.Count; i++)
            {
                igosooerweoowg[i].Tag = null;
                igosooerweoowg[i].Source = null;
            }

            #region 3. FirstTimer

            if (UpdateImageFirstTimer != null)
            {
                // Removing the Tick handler before stopping and nulling the timer means the timer
                // no longer refers back to this control. Removing it with a new delegate works
                // because delegate equality compares the target and the method.
                TimerEntryCounter = 0;
                UpdateImageFirstTimer.Tick -= new EventHandler(UpdateImageFirstTimer_Tick);
                UpdateImageFirstTimer.Stop();
                UpdateImageFirstTimer = null;
            }

            #endregion
            #region 2. UpdateCurrentImage Timer

            // Follows the same unhook, stop and drop order as the first timer.
            if (UpdateCurrentImageTimer != null)
            {
                (UpdateCurrentImageTimer as DispatcherTimer).Tick -= new EventHandler(UpdateCurrentImageTimer_Tick);
                (UpdateCurrentImageTimer as DispatcherTimer).Stop();
                UpdateCurrentImageTimer = null;
            }
            #endregion

            if (UpdateImageTimer != null)
            {
                (UpdateImageTimer as DispatcherTimer).Tick -= new EventHandler(UpdateBookImageTimer_Tick);
                (UpdateImageTimer as DispatcherTimer).Stop();
                UpdateImageTimer = null;
            }

            // The workers are only dropped here, not disposed. Dispose(bool) skips null fields, so
            // after this runs it no longer touches them.
            PreLoadSuperImageBackgroundWorker = null;
            UpdateSuperFineImageBackgroundWorker = null;
            #endregion
        }

        /// <summary>
        /// Returns true only when ew4r324dsfsd and its gfhgf5645654fghgf member are both set, the
        /// control is visible with the mouse over it, and at least one of the three update timers
        /// exists and is enabled. After teardown all three timers are null, so this reports false.
        /// </summary>
        public bool dfg435dfgfdfg45f4dfgrf
        {
            get
            {
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && this.IsVisible && this.IsMouseOver)
                {
                    if ((UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
                        || (UpdateImageFirstTimer != null && UpdateImageFirstTimer.IsEnabled)
                         || (UpdateImageTimer != null && UpdateImageTimer.IsEnabled)
                        )

                        return true;
                }
                return false;
            }
        }
        #endregion
        #endregion
    }
}
