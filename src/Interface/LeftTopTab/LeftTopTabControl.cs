/*
 * Shows a scrolling strip of LeftTopTabItem tabs whose Tag strings are matched against the
 * dsfsfsdf values of the entries in the main window's allLibs.sdfer3wer. When the selection
 * changes, the chosen ID is written to allLibs.sdfsdf32343232sdf32 and load requests are passed
 * down through the main window's allControls, with each lower level cleared when nothing below it
 * matches. Tabs can be reordered by drag and drop, created, imported from folders or pasted from a
 * clipboard file list, and each of these changes also enqueues a command item on the main window's
 * MyFileCommandStack. Folder imports create their tabs at once, copy the directories on a
 * BackgroundWorker, and finish wiring the new entries on the UI thread when the worker completes.
 * Keyboard and mouse handlers share focus with the sibling tab controls through static flags such
 * as LeftTabControl.PrevTab, the IsKeying flags and mainWindow.KeyFocus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Collections.Specialized;
using SyleVia.Interface.Tab;
using System.Windows.Input;
using SyleVia.BookData;
using SyleVia.Utilities;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Media.Effects;
using System.Collections.Concurrent;
using System.Windows.Data;
using System.Xml;
using System.Windows.Markup;


namespace SyleVia.Interface.LeftTopTab
{
    /// <summary>
    /// TabControl that supports drag and drop operations to reorder tab items.
    /// </summary>
    public class LeftTopTabControl: TabControl, IDisposable
    {

     
        /// <summary>
        /// Template part PART_TabPanel, looked up in OnApplyTemplate only while still null. The
        /// LeftPanel width handler reads it; most other methods look the panel up again into a
        /// local variable of the same name, which hides this field inside those methods.
        /// </summary>
        private LeftTopVirtualizingTabPanel cvt;

      
        /// <summary>
        /// First set from the template part PART_CustTabGrid and then replaced in OnApplyTemplate
        /// by the main window child named LeftPanel. Width changes of that grid are forwarded to
        /// the tab panel.
        /// </summary>
        private Grid gd;

     

        /// <summary>
        /// PART_TabDropDown. Its ContextMenu is bound to IsChecked and is rebuilt with one entry
        /// per tab each time the button becomes checked.
        /// </summary>
        private ToggleButton _toggleButton;

        /// <summary>
        /// Template scroll buttons. Their enabled state and arrow brushes follow whether the
        /// selection is on the first or last tab, and clicking them moves the selection by one tab.
        /// </summary>
        public RepeatButton repeatLeft;
        
        public RepeatButton repeatRight;

       

        
        /// <summary>
        /// PART_TabScrollViewer, looked up only while the field is still null, so a later template
        /// keeps the first one found.
        /// </summary>
        private ScrollViewer scrollViewer;

      
        /// <summary>
        /// Set to the inverse of the panel's fitChildrenNoReSizing flag on Loaded and on each
        /// selection change that has a panel and a selected tab.
        /// </summary>
        public bool showTips = false;

       
        /// <summary>
        /// Last tab seen by the SelectionChanged handler. It lets a repeat selection of the same
        /// tab be ignored, and it tells which tab is being left when the left control's
        /// multi-selection has to be reset. It is set to null while WorkingOnData is true.
        /// </summary>
        private LeftTopTabItem prevTabItem;
        

        /// <summary>
        /// Created on the first MouseEnter with a 0.3 second interval. It is stopped on MouseLeave,
        /// when the control is hidden, and by its own tick when allLibs.sdfer3wer is empty or a
        /// full pass finds nothing to hand over.
        /// </summary>
        public DispatcherTimer LoadFirstPageImageTimer;

        
        /// <summary>
        /// True while ImportPDFFile is adding tabs. During that time SelectionChanged only clears
        /// prevTabItem, UpdateAllLibs returns at once, and PreviewKeyDown skips its arrow-key
        /// handling.
        /// </summary>
        public bool WorkingOnData = false;

        /// <summary>
        /// Made on demand by ImportPDFFile and replaced by a new worker when the old one is still
        /// busy. Dispose releases whichever worker the field holds at that moment.
        /// </summary>
        private BackgroundWorker MoveFileBackgroundWorker;

        public double prevLeftWidth = 0.0;
        /// <summary>
        /// Static and shared by every instance. Any mouse press on this control, and any key other
        /// than Left or Right, clears it together with the IsKeying flags of the three sibling tab
        /// controls.
        /// </summary>
        public static bool IsKeying = false;
        /// <summary>
        /// Cached copies of the main window's allControls and allLibs. They are filled on first
        /// need by the import methods; several handlers read the main window into locals of the
        /// same names instead.
        /// </summary>
        private fdserwezdsfe allControls;
        private BookData.adsdsae21q323 allLibs;

        public string PrevSideTab;

        public double favLeftWidth = 240.0;

        #region dependency properties

        /// <summary>
        /// Raised after a drag-and-drop reorder, with the moved tab in the event args.
        /// </summary>
        public event EventHandler<LeftTopTabItemEventArgs> TabItemChanged;


        /// <summary>
        /// Raised by RemoveItem before a tab is removed, with the tab as sender. A handler that
        /// sets Cancel on the args keeps the tab in Items.
        /// </summary>
        public event EventHandler<LeftTopTabItemCancelEventArgs> TabItemClosing;


        /// <summary>
        /// Raised by RemoveItem after the tab has left Items.
        /// </summary>
        public event EventHandler<LeftTopTabItemEventArgs> TabItemClosed;


      
        /// <summary>
        /// Minimum tab width, default 15. CoerceMinWidth keeps it between 0 and TabItemMaxWidth,
        /// and any change re-measures the tab panel through OnMinMaxChanged.
        /// </summary>
        public static readonly DependencyProperty TabItemMinWidthProperty =
            DependencyProperty.Register(
                "TabItemMinWidth",
                typeof(double),
                typeof(LeftTopTabControl),
                new FrameworkPropertyMetadata(15.0,
                    OnMinMaxChanged,
                    CoerceMinWidth));

     
        /// <summary>
        /// Minimum tab height, default 15. CoerceMinHeight keeps it between 0 and TabItemMaxHeight,
        /// and changes re-measure the panel.
        /// </summary>
        public static readonly DependencyProperty TabItemMinHeightProperty =
            DependencyProperty.Register(
                "TabItemMinHeight",
                typeof(double),
                typeof(LeftTopTabControl),
                new FrameworkPropertyMetadata(15.0,
                    OnMinMaxChanged,
                    CoerceMinHeight));

      
        /// <summary>
        /// Maximum tab width, default positive infinity, so tabs are not capped unless a value is
        /// set. CoerceMaxWidth keeps it at or above TabItemMinWidth.
        /// </summary>
        public static readonly DependencyProperty TabItemMaxWidthProperty =
            DependencyProperty.Register(
                "TabItemMaxWidth",
                typeof(double),
                typeof(LeftTopTabControl),
                new FrameworkPropertyMetadata(double.PositiveInfinity,
                    OnMinMaxChanged,
                    CoerceMaxWidth));

     
        /// <summary>
        /// Maximum tab height, default positive infinity. CoerceMaxHeight keeps it at or above
        /// TabItemMinHeight.
        /// </summary>
        public static readonly DependencyProperty TabItemMaxHeightProperty =
            DependencyProperty.Register(
                "TabItemMaxHeight",
                typeof(double),
                typeof(LeftTopTabControl),
                new FrameworkPropertyMetadata(double.PositiveInfinity,
                    OnMinMaxChanged,
                    CoerceMaxHeight));
        #endregion

        static LeftTopTabControl()
        {
            // Makes WPF look up the theme style keyed by LeftTopTabControl rather than the base
            // TabControl style, so the template parts named PART_ can be found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LeftTopTabControl), new FrameworkPropertyMetadata(typeof(LeftTopTabControl)));
        }

        /// <summary>
        /// Releases the import worker if one has been created. Both Dispose and the finalizer call
        /// this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (MoveFileBackgroundWorker != null)
            {
                MoveFileBackgroundWorker.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer would only repeat the same disposal, so it is suppressed once Dispose
            // has run.
            GC.SuppressFinalize(this);
        }

        ~LeftTopTabControl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the selection and Loaded handlers are attached here. The input handlers are
        /// attached in Loaded, once the template panel exists.
        /// </summary>
        public LeftTopTabControl()
            : base()
        { 
            this.SelectionChanged += LeftTopTabControl_SelectionChanged;
            this.Loaded += LeftTopTabControl_Loaded;
            
        }

        /// <summary>
        /// Records the first selection, sets the scroll buttons from the selection, and attaches
        /// the panel and control handlers. Each handler is removed before it is added, so a
        /// repeated Loaded event, which WPF raises again when an element is reloaded, leaves only
        /// one copy attached.
        /// </summary>
        private void LeftTopTabControl_Loaded(object sender, RoutedEventArgs e)
        {
           
            this.Focusable = true;
            this.FocusVisualStyle = null;

            // Seeding prevTabItem means a SelectionChanged that reports the tab already selected
            // at load time returns early.
            prevTabItem = this.SelectedItem as LeftTopTabItem;

            // Returning here also skips the handler wiring further down. A template without both
            // scroll buttons therefore leaves the panel without its drag and key handlers.
            if (repeatRight == null || repeatLeft == null) return;
            
            
            // Right is disabled on the last tab and left on the first. Example: 3 tabs with
            // SelectedIndex 2 gives right off and left on. With no tabs SelectedIndex is -1, which
            // disables right but would leave left on, so the empty case below switches off both.
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatRight.IsEnabled = false;
            }
            else
            {
                repeatRight.IsEnabled = true;
            }

            if (this.SelectedIndex == 0)
            {
                repeatLeft.IsEnabled = false;
            }
            else
            {
                repeatLeft.IsEnabled = true;
            }

            if (this.Items.Count == 0)
            {
                repeatLeft.IsEnabled = false;
                repeatRight.IsEnabled = false;
            }
           
            // Colours each arrow Path by the button's enabled state, with one brush for enabled
            // and another for disabled. The brush is frozen because it is never changed after
            // creation, which makes it read-only and shareable.
            if (repeatLeft != null)
            {
                if (repeatLeft.IsEnabled)
                {
                    // FindName searches the button's name scope. If no LeftRepeatPath is
                    // registered there, the arrow keeps its current colour.
                    System.Windows.Shapes.Path p = repeatLeft.FindName("LeftRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#D9D9D9");
                        ss.Freeze();
                        p.Stroke = ss;
                        p.Fill = ss;
                    }
                }
                else
                {
                    System.Windows.Shapes.Path p = repeatLeft.FindName("LeftRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#ACACAC");
                        ss.Freeze();
                        p.Fill = ss;
                        p.Stroke = ss;
                    }
                }
            }

            if (repeatRight != null)
            {
                if (repeatRight.IsEnabled)
                {
                    // Same colouring for the right arrow, looked up by the name RightRepeatPath.
                    System.Windows.Shapes.Path p = repeatRight.FindName("RightRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#D9D9D9");
                        ss.Freeze();
                        p.Stroke = ss;
                        p.Fill = ss;
                    }
                }
                else
                {
                    System.Windows.Shapes.Path p = repeatRight.FindName("RightRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#ACACAC");
                        ss.Freeze();
                        p.Fill = ss;
                        p.Stroke = ss;
                    }
                }

            }
            
            // The template's tab panel. showTips becomes the inverse of the panel's
            // fitChildrenNoReSizing flag.
            LeftTopVirtualizingTabPanel LeftTopTabPanel = this.Template.FindName("PART_TabPanel", this) as LeftTopVirtualizingTabPanel;

            if (LeftTopTabPanel != null) showTips = !LeftTopTabPanel.fitChildrenNoReSizing;
            
            // Keeps the control itself out of the Tab order; keyboard movement goes through
            // PreviewKeyDown instead.
            this.IsTabStop = false;

            // The drag handlers go on the panel, so drag and drop is tracked only over the strip
            // of tabs and not over the whole control.
            LeftTopTabPanel.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown);
            LeftTopTabPanel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown);
            LeftTopTabPanel.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp);
            LeftTopTabPanel.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp);
            LeftTopTabPanel.PreviewMouseMove -= new MouseEventHandler(sv_PreviewMouseMove);
            LeftTopTabPanel.PreviewMouseMove += new MouseEventHandler(sv_PreviewMouseMove);
            LeftTopTabPanel.PreviewDrop -= new DragEventHandler(sv_PreviewDrop);
            LeftTopTabPanel.PreviewDrop += new DragEventHandler(sv_PreviewDrop);
            LeftTopTabPanel.PreviewDragEnter -= new DragEventHandler(sv_PreviewDragEnter);
            LeftTopTabPanel.PreviewDragEnter += new DragEventHandler(sv_PreviewDragEnter);
            LeftTopTabPanel.PreviewDragLeave -= new DragEventHandler(sv_PreviewDragLeave);
            LeftTopTabPanel.PreviewDragLeave += new DragEventHandler(sv_PreviewDragLeave);
            LeftTopTabPanel.PreviewDragOver -= new DragEventHandler(sv_PreviewDragOver);
            LeftTopTabPanel.PreviewDragOver += new DragEventHandler(sv_PreviewDragOver);
            // Handlers on the control itself: focus claiming, key routing, the right-click menu
            // and the hover timer.
            this.PreviewMouseDown -= LeftTopTabControl_PreviewMouseDown;
            this.PreviewMouseDown += LeftTopTabControl_PreviewMouseDown;
            this.PreviewKeyDown -= LeftTopTabControl_PreviewKeyDown;
            this.PreviewKeyDown += LeftTopTabControl_PreviewKeyDown;
            this.PreviewMouseRightButtonDown -= LeftTopTabControl_PreviewMouseRightButtonDown;
            this.PreviewMouseRightButtonDown += LeftTopTabControl_PreviewMouseRightButtonDown;
            this.IsVisibleChanged -= LeftTopTabControl_IsVisibleChanged;
            this.IsVisibleChanged += LeftTopTabControl_IsVisibleChanged;
            this.MouseEnter -= LeftTopTabControl_MouseEnter;
            this.MouseEnter += LeftTopTabControl_MouseEnter;
            this.MouseLeave -= LeftTopTabControl_MouseLeave;
            this.MouseLeave += LeftTopTabControl_MouseLeave;
        }

        /// <summary>
        /// Pauses the hover timer when the pointer leaves; MouseEnter starts it again.
        /// </summary>
        void LeftTopTabControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (LoadFirstPageImageTimer != null)
            {
                LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// Does nothing while the license validation window is open. Otherwise it creates and
        /// starts the timer on first use, or restarts a timer that has been stopped.
        /// </summary>
        void LeftTopTabControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Controls.ValidateLicenseWindow.IsValidWindowOpen) return;

            if (LoadFirstPageImageTimer == null)
            {
                LoadFirstPageImageTimer = new DispatcherTimer();
                LoadFirstPageImageTimer.Interval = TimeSpan.FromSeconds(0.3);
                LoadFirstPageImageTimer.Tick += new EventHandler(LoadFirstPageImageTimer_Tick);
                LoadFirstPageImageTimer.Start();
            }
            if (LoadFirstPageImageTimer != null &&
                !LoadFirstPageImageTimer.IsEnabled)
            {
                LoadFirstPageImageTimer.Start();
            }
        }


        /// <summary>
        /// Each tick hands at most one qualifying object to
        /// dfsdfderew.aadko23o40090993489dk992kdsd, so the work is spread over successive 0.3
        /// second ticks while the pointer stays over the control. The timer stops itself when
        /// allLibs.sdfer3wer is empty or when a pass finds nothing left to hand over.
        /// </summary>
        private void LoadFirstPageImageTimer_Tick(object sender, EventArgs e)
        {
            // A tick while hidden or not hovered returns without stopping the timer, so work
            // resumes on the next hovered tick.
            if (!this.IsVisible || !this.IsMouseOver) return;

            // A visible, hovered tab with a Tag whose own LoadBookTimer is running takes
            // precedence, and this tick does nothing.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] != null && this.Items[i] is LeftTopTabItem &&
                    ((this.Items[i] as LeftTopTabItem).Tag != null) &&
                    (this.Items[i] as LeftTopTabItem).IsVisible && (this.Items[i] as LeftTopTabItem).IsMouseOver
                    && (this.Items[i] as LeftTopTabItem).LoadBookTimer != null && (this.Items[i] as LeftTopTabItem).LoadBookTimer.IsEnabled)
                {
                    return;
                }
            }

            if (Application.Current.MainWindow is mainWindow)
            {
                var mw = Application.Current.MainWindow as mainWindow;

                // The main window can suspend this work through IsSkipTimer without stopping the
                // timer.
                if (mw.IsSkipTimer)
                {
                    return;
                }
            }

            // Checked again because the validation window may have opened since MouseEnter started
            // the timer.
            if (Controls.ValidateLicenseWindow.IsValidWindowOpen) return;

            if (Application.Current.MainWindow is mainWindow)
            {
                var mw = Application.Current.MainWindow as mainWindow;
                if (mw.allLibs != null)
                {
                    var allLibs = mw.allLibs;
                    if (allLibs != null)
                    {

                        

                        // With no entries there is nothing to process, so the timer stops instead
                        // of polling.
                        if(allLibs.sdfer3wer.Count == 0)
                        {
                            LoadFirstPageImageTimer.Stop();
                            return;
                        }

                        // dd records whether this pass handed anything over. When it stays false,
                        // the timer is stopped after the loop.
                        bool dd = false;
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            // Follows three nested references, each checked for null, down to sg.
                            // sg qualifies only when its gfhgf5645654fghgf is set and its three
                            // boolean flags are all false.
                            if (allLibs.sdfer3wer[i].dsfsdfs33qdcgdfds != null && allLibs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                var sg = allLibs.sdfer3wer[i].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf;
                                if (sg.gfhgf5645654fghgf != null && (!sg.dgf43543fdgfdf) && (!sg.dfg435fdgdf43) && (!sg.fdg43gjhgf5))
                                {
                                    bool p = false;
                                    // sg is skipped when dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or
                                    // already holds an entry whose sdfsdf3432fdsvre equals
                                    // sg.dsf3r3d and whose sdfasd34234dfds43 equals
                                    // sg.dfg43dfg4534dfg. Both values must match.
                                    for (int h = 0; h < dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or.Count; h++)
                                    {
                                        if (dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[h].sdfsdf3432fdsvre == sg.dsf3r3d && dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[h].sdfasd34234dfds43 == sg.dfg43dfg4534dfg)
                                        {
                                            p = true;
                                            break;
                                        }
                                    }
                                    if (!p)
                                    {
                                        dd = true;
                                        // Only the first unmatched sg is handed over, and the
                                        // break ends this tick's scan of allLibs.sdfer3wer.
                                        dfsdfderew.aadko23o40090993489dk992kdsd(sg);
                                        break;
                                    }
                                }
                            }
                        }

                        if(!dd  && LoadFirstPageImageTimer != null)
                        {
                            LoadFirstPageImageTimer.Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hiding the control stops the timer; it starts again only through MouseEnter.
        /// </summary>
        void LeftTopTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsVisible && LoadFirstPageImageTimer != null)
            {
                LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// True only when the control is visible and hovered, and either the first-page timer is
        /// running or some visible, hovered tab with a Tag has its LoadBookTimer running.
        /// </summary>
        public bool IsTimerWorking
        {
            get
            {
                bool p = false;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i] != null && this.Items[i] is LeftTopTabItem &&
                        ((this.Items[i] as LeftTopTabItem).Tag != null) &&
                        (this.Items[i] as LeftTopTabItem).IsVisible && (this.Items[i] as LeftTopTabItem).IsMouseOver
                        && (this.Items[i] as LeftTopTabItem).LoadBookTimer != null && (this.Items[i] as LeftTopTabItem).LoadBookTimer.IsEnabled)
                    {
                        p = true;
                        break;
                    }
                }
                if (this.IsVisible && this.IsMouseOver)
                {
                    if ((LoadFirstPageImageTimer != null && LoadFirstPageImageTimer.IsEnabled) || p)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Shared by the right-click menu and the dropdown menu. It copies the menu's visibility
        /// into the static mainWindow.sdfikioeorowe flag.
        /// </summary>
        private void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ContextMenu)
            {
                ContextMenu tabcm = sender as ContextMenu;
                if (tabcm != null)
                {
                    if (tabcm.IsVisible)
                    {
                        mainWindow.sdfikioeorowe = true;
                    }
                    else
                    {
                        mainWindow.sdfikioeorowe = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh context menu on every right press. The items come in this order: undo and
        /// redo when the command stack allows them, Paste when every clipboard path passes
        /// IsLibaryDirectory, then Import and CreateNewItem. Each item's Tag is the string that
        /// ContextMenuItem_Click2 dispatches on.
        /// </summary>
        private void LeftTopTabControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is LeftTopTabControl)
            {
                ContextMenu cm = new ContextMenu();

                cm.PlacementTarget = this;
                cm.Placement = PlacementMode.Top;
                // The menu opens above the control and is capped at 200 pixels high.
                cm.MaxHeight = 200;
               

                cm.Style =
                    Application.Current.TryFindResource("TabMenuItemStyle")
                        as Style;
                // Lets the main window's flag follow this menu's open state.
                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                bool hasL = false;
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    // Undo and redo are offered only when the stack's hint, cast to int, is 0. The
                    // header uses the stack's hint text when it has one and the localized word
                    // otherwise.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo && (int)(Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == 0)
                    {
                        hasL = true;
                        MenuItem ie = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            ie.Header =
                                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            ie.Header = SyleVia.Resources.Languages.Strings.Undo;
                        }

                        ie.Click += ContextMenuItem_Click2;
                        ie.Tag = "undo";
                       
                        cm.Items.Add(ie);
                    }
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo && (int)(Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == 0)
                    {
                        hasL = true;
                        MenuItem ie1 = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            ie1.Header =
                                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            ie1.Header = SyleVia.Resources.Languages.Strings.Redo;
                        }

                        ie1.Click += ContextMenuItem_Click2;
                        ie1.Tag = "redo";
                        cm.Items.Add(ie1);
                    }

                }


                // Paste depends on the clipboard holding a file drop list.
                if (System.Windows.Clipboard.ContainsFileDropList())
                {
                    StringCollection libDir = Clipboard.GetFileDropList();

                    if (libDir.Count > 0)
                    {
                        // IsLibDir ends true only when every path passes IsLibaryDirectory; the
                        // first path that fails sets it false and stops the loop. Example: [a, b]
                        // where b fails gives false, so no Paste item is added.
                        bool IsLibDir = false;
                        for (int i = 0; i < libDir.Count; i++)
                        {
                            if (IsLibaryDirectory(libDir[i]))
                            {
                                IsLibDir = true;
                            }
                            else
                            {
                                IsLibDir = false;
                                break;
                            }
                        }

                        if (IsLibDir)
                        {
                            // hasL is reset after this separator so the check further down does
                            // not add a second one.
                            if (hasL)
                            {
                                hasL = false;
                                Separator sep = new Separator();
                                sep.Opacity = 0.8;
                                cm.Items.Add(sep);
                            }
                            MenuItem ie3 = new MenuItem();
                            ie3.Header = SyleVia.Resources.Languages.Strings.Paste;                            
                            ie3.Click += ContextMenuItem_Click2;
                            ie3.Tag = "Paste";
                            cm.Items.Add(ie3);
                        }

                        // Whenever the clipboard holds a file drop list with at least one path,
                        // the in-app copy and cut state of the three sibling tab controls is
                        // cleared, whether or not Paste was offered.
                        SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                        SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                        SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                        SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                        SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                        SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                        SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;

                        SyleVia.Interface.Tab.CustomTabControl.IsThereACopy = false;
                        SyleVia.Interface.Tab.CustomTabControl.IsThereACut = false;
                        SyleVia.Interface.Tab.CustomTabControl.ToBeCutList.Clear();
                        SyleVia.Interface.Tab.CustomTabControl.ToBeCopiedList.Clear();

                        SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
                        SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;
                        SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
                        SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();
                    }
                }

                // A separator between the undo/redo group and Import is added only if that group
                // produced an item and no Paste separator was added.
                if (hasL)
                {
                    hasL = false;
                    Separator sep = new Separator();
                    sep.Opacity = 0.8;
                    cm.Items.Add(sep);
                }

                MenuItem ie2 = new MenuItem();
                ie2.Header = SyleVia.Resources.Languages.Strings.Import;
                ie2.Click += ContextMenuItem_Click2;
                ie2.Tag = "Import";
                cm.Items.Add(ie2);

                MenuItem ie21 = new MenuItem();
                ie21.Header = SyleVia.Resources.Languages.Strings.CreateNewItem;
                ie21.Click += ContextMenuItem_Click2;
                ie21.Tag = "CreateNewItem";
                cm.Items.Add(ie21);
               
                // Replaces any previous menu. WPF opens the assigned ContextMenu on the
                // right-button release that follows this press.
                this.ContextMenu = cm;

                if (this.ContextMenu != null)
                {
                    this.ContextMenu.Focus();
                }
            }
        }

        /// <summary>
        /// Returns true when lbd exists, has at least one subdirectory, and every existing
        /// subdirectory passes Utilities.IsTopCatDirectory. A null or missing path, or a folder
        /// with no subdirectories, gives false. Example: subfolders A and B both passing give true;
        /// if B fails, the loop sets c back to false and breaks, even though A passed.
        /// </summary>
        private bool IsLibaryDirectory(string lbd)
        {
            if (lbd == null) return false;

            bool c = false;
            DirectoryInfo libdi = new DirectoryInfo(lbd);
            if (libdi != null && libdi.Exists)
            {
                DirectoryInfo[] subdir = libdi.GetDirectories();
                if (subdir != null && subdir.Length > 0)
                {
                    for (int s = 0; s < subdir.Length; s++)
                    {
                        if (subdir[s].Exists && (!Utilities.Utilities.IsTopCatDirectory(subdir[s].FullName)))
                        {
                            c = false;
                            break;
                        }
                        else if (subdir[s].Exists && Utilities.Utilities.IsTopCatDirectory(subdir[s].FullName))
                        {
                            c = true;
                        }
                    }
                }
            }

            return c;
        }

        /// <summary>
        /// Dispatches on the menu item's Tag string. Only CreateNewItem and Import set c, which
        /// leads to the two calls on allLibs at the end; undo, redo and paste rely on the code they
        /// call.
        /// </summary>
        private void ContextMenuItem_Click2(object sender, RoutedEventArgs e)
        {
            var source = sender as MenuItem;
            bool c = false;
            if (source == null) return;
            var allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            if (allLibs == null) return;

            if (source.Tag.Equals("CreateNewItem"))
            {
                c = true;
                AddNewLib();
            }
            else if (source.Tag.Equals("undo"))
            {

                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                }
            }
            else if (source.Tag.Equals("redo"))
            {
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                }
            }
            else if (source.Tag.Equals("Import"))
            {
                c = true;
                var libfiles = new List<string>();
                // Fills the folder browser's starting list from droelsooewo.InfoString when it is
                // present; the browser is limited to folders.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString !=
                    null)
                {
                    for (int i = 0;
                        i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length;
                        i++)
                    {
                        libfiles.Add(
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[
                                i]);
                    }
                }

                // The dialog returns the chosen folders. A null or empty result imports nothing.
                List<string> pdfFiles = Controls.MyFolderBrowser.ShowImportFile(
                    libfiles, Controls.PathType.FoldersOnly);
                if (!(Application.Current.MainWindow is mainWindow)) return;

                if (pdfFiles != null && pdfFiles.Count > 0)
                {
                    ImportPDFFile(pdfFiles, false);
                }
            }
            else if (source.Tag.Equals("Paste"))
            {
                // Paste checks the clipboard again, since it may have changed after the menu was
                // built. It imports each distinct path that passes IsLibaryDirectory and then
                // clears the clipboard. With no file list present, the sibling controls' copy and
                // cut state is reset instead.
                if (System.Windows.Clipboard.ContainsFileDropList())
                {
                    StringCollection libDir = Clipboard.GetFileDropList();


                    if (libDir.Count > 0)
                    {
                        List<string> pp = new List<string>();
                        for (int i = 0; i < libDir.Count; i++)
                        {
                            // pp.Contains drops repeated paths. Example: [X, X, Y] imports X once
                            // and Y once.
                            if (IsLibaryDirectory(libDir[i]) &&
                                !pp.Contains(libDir[i]))
                            {
                                pp.Add(libDir[i]);
                            }
                        }

                        if (pp.Count > 0)
                        {
                            ImportPDFFile(pp, false);
                        }
                    }
                    System.Windows.Clipboard.Clear();
                }
                else
                {
                    SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                    SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                    SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                    SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                    SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                    SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                    SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;

                    SyleVia.Interface.Tab.CustomTabControl.IsThereACopy = false;
                    SyleVia.Interface.Tab.CustomTabControl.IsThereACut = false;
                    SyleVia.Interface.Tab.CustomTabControl.ToBeCutList.Clear();
                    SyleVia.Interface.Tab.CustomTabControl.ToBeCopiedList.Clear();

                    SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
                    SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;
                    SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
                    SyleVia.Tab.Left.LeftTabControl.ToBeCopiedList.Clear();
                }
            }

            // Runs only after a create or import, and only when allLibs.dsfoo32ro32o90s3 is set.
            if (c && allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfaszxcv232dsd();
                allLibs.dsfoo32ro32o90s3.rte4rtertre();
            }

        }

        /// <summary>
        /// Imports each library folder in fullFileNames. Each one gets a unique name and, through
        /// ImportNewLib, a tab and entry; an ImportLibCommandItem is enqueued, and a background
        /// worker copies each folder to the directory mcmnjernj3948dfjisjdkjj3s3d under the new
        /// tag. Paths that fail IsLibaryDirectory are dropped without notice. IsRecover skips only
        /// the check on the first path's ancestors.
        /// </summary>
        public void ImportPDFFile(List<string> fullFileNames, bool IsRecover)
        {
            if (fullFileNames == null || fullFileNames.Count == 0) return;
            // Set here and cleared at the end of MoveFileBackgroundWorker_RunWorkerCompleted, or
            // before returning when no copy starts.
            mainWindow.fdoeroweosdfjoerwo = true;

            if (allLibs == null)
            {
                // The cached allLibs is filled from the main window on first use; without it
                // nothing is imported and the busy flag is cleared.
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs == null) { mainWindow.fdoeroweosdfjoerwo = false; return; }
            }

            // tpp is the directory that every imported folder is copied into, one subfolder per
            // new tag.
            string tpp = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

            // ecc holds the distinct sdf3423dsfsdf values of existing entries, which FindNextName
            // avoids. Each new name is added to it, so two folders with the same name imported in
            // one call still get different names.
            List<string> ecc = new List<string>();
            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].sdf3423dsfsdf != null && !ecc.Contains(allLibs.sdfer3wer[i].sdf3423dsfsdf))
                {
                    ecc.Add(allLibs.sdfer3wer[i].sdf3423dsfsdf);
                }
            }

            // The target directory is created if missing, before any copy is queued.
            DirectoryInfo tempFolderdi = new DirectoryInfo(tpp);
            if (tempFolderdi != null && !tempFolderdi.Exists)
            {
                tempFolderdi.Create();
            }

            for (int i = 0; i < fullFileNames.Count; i++)
            {
                // A list that contains tpp itself is refused as a whole.
                if (fullFileNames[i] == tpp) { mainWindow.fdoeroweosdfjoerwo = false; return; }
            }

            // Walks from the first path up through its parents. If any ancestor string equals tpp,
            // the import is refused, which keeps a folder that already lies inside the target from
            // being copied into it again. Only the first path is checked, and only when it exists.
            if (!IsRecover && fullFileNames.Count > 0)
            {
                DirectoryInfo d0 = new DirectoryInfo(fullFileNames[0]);
                if (d0 != null && d0.Exists)
                {
                    string n0 = d0.FullName.ToString();

                    while (n0 != null)
                    {
                        if (n0 == tpp)
                        {
                            mainWindow.fdoeroweosdfjoerwo = false;
                            return;
                        }
                        else
                        {
                            if (d0 != null && d0.Parent != null && d0.Parent.FullName != null)
                            {
                                d0 = new DirectoryInfo(d0.Parent.FullName);
                                n0 = d0.FullName.ToString();
                            }
                            else
                            {
                                n0 = null;
                            }
                        }
                    }
                }
            }

            List<string> LibDir = new List<string>();
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                // Keeps only the paths that IsLibaryDirectory accepts, in their given order.
                if (IsLibaryDirectory(fullFileNames[i]))
                {
                    LibDir.Add(fullFileNames[i]);
                }
            }

            // Each uio row has four strings: [0] the source folder, [1] the destination tpp/tag,
            // [2] the unique display name and [3] the tag. DoWork reads [0] and [1];
            // RunWorkerCompleted reads [3].
            List<string[]> uio = new List<string[]>();
            WorkingOnData = true;
            List<string> llll = new List<string>();
            for (int j = 0; j < LibDir.Count; j++)
            {
                string[] m3 = new string[4];
                m3[0] = LibDir[j];

                string pdfFN = System.IO.Path.GetFileName(LibDir[j]);

                pdfFN = Utilities.Utilities.FindNextName(pdfFN, ecc);
                if (!ecc.Contains(pdfFN))
                {
                    ecc.Add(pdfFN);
                }

                // The tab and entry exist from this point on; the folder contents arrive only once
                // the worker has copied them and RunWorkerCompleted has run.
                string tg = ImportNewLib(pdfFN);
               
                m3[1] = System.IO.Path.Combine(tpp, tg);
                m3[2] = pdfFN;
                m3[3] = tg;
                llll.Add(tg);

                uio.Add(m3);
            }

            WorkingOnData = false;

            if (uio.Count > 0)
            {
                // IsWorkingOnFiles stays set until RunWorkerCompleted clears it.
                Controls.FileCommandStack.IsWorkingOnFiles = true;
                // The command item receives only the list of new tags (llll), not the source
                // paths.
                Controls.ImportLibCommandItem dt = new Controls.ImportLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, llll);
                dt.TabType = Controls.TabControlType.LeftTopTabControl;
                dt.CreatedTimeTick = DateTime.Now.Ticks;

                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(dt);

                try
                {
                    // A busy worker is not reused; a new one is made so this batch can start at
                    // once. The earlier worker keeps running and is removed from sdfaji34ijdsfs by
                    // its own completion handler.
                    if (MoveFileBackgroundWorker == null || MoveFileBackgroundWorker.IsBusy)
                    {
                        MoveFileBackgroundWorker = new BackgroundWorker();
                        MoveFileBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFileBackgroundWorker_DoWork);
                        MoveFileBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFileBackgroundWorker_RunWorkerCompleted);
                    }
                    if (!MoveFileBackgroundWorker.IsBusy)
                    {
                        // Registers the worker in sdfaji34ijdsfs; RunWorkerCompleted removes it
                        // again.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFileBackgroundWorker))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFileBackgroundWorker);
                        }
                        mainWindow.fdoeroweosdfjoerwo = true;

                        if (Application.Current.MainWindow is mainWindow)
                        {
                            var main34 = Application.Current.MainWindow as mainWindow;
                            // The loading indicator stays on until RunWorkerCompleted calls
                            // StopLoadingSigns.
                            main34.StartLoadingSigns();
                        }

                        MoveFileBackgroundWorker.RunWorkerAsync(uio);
                    }
                }
                catch (Exception) { }
            }

            if (uio.Count > 0 && allLibs != null)
            {
                allLibs.dsfaszxcv232dsd();
            }

            // When nothing qualified, no worker runs, so the flag set at the top is cleared here.
            if (uio.Count == 0)
            {
                mainWindow.fdoeroweosdfjoerwo = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the copy finishes, because the worker was started from it.
        /// For each row it finds the entry whose dsfsfsdf equals the tag in [3] and rebuilds its
        /// children from the copied folders. For the first row only, it also makes that entry the
        /// selection and passes its nested IDs to allControls.dfsdfrwerwe. Finally it clears the
        /// busy flags and stops the loading indicator.
        /// </summary>
        private void MoveFileBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // The cached references are filled here if ImportPDFFile never set them.
            if (allLibs == null || allControls == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null) return;
            }

            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            // The Result is the same list that DoWork received. It is null when DoWork returned
            // before setting it, and the handler then stops here.
            List<string[]> ttd = e.Result as List<string[]>;

            if (ttd == null || ttd.Count == 0 || allLibs == null) return;

            for (int i = 0; i < ttd.Count; i++)
            {
                if (ttd[i] != null)
                {
                    // [3] is the tag that ImportNewLib returned, which equals the entry's
                    // dsfsfsdf.
                    string p = ttd[i][3];
                    BookData.drfreew lbb = null;
                    for (int h = 0; h < allLibs.sdfer3wer.Count; h++)
                    {
                        if (allLibs.sdfer3wer[h].dsfsfsdf == p)
                        {
                            lbb = allLibs.sdfer3wer[h];
                            break;
                        }
                    }

                    if (lbb != null)
                    {
                        // The children are read from the folder copied under tpp, so this has to
                        // run after the copy is done.
                        ImportChildrenOfLib(lbb);

                        lbb.kjfgh34fgdhhgf();
                        // Only the first imported entry becomes the selected one. Example: after
                        // importing three folders, the first of them is selected and shown.
                        if (i == 0)
                        {
                            allLibs.sdfsdf32343232sdf32 = lbb.dsfsfsdf;
                            if (lbb.dsfsdfs33qdcgdfds != null)
                            {
                                lbb.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                if (lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                }
                                if (lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    // fgddgmopo45io300dfgbvcvji9045i34 is called only when the
                                    // dfgdffdlgfdpp32mrbvcomo4er flag is false.
                                    if (!lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfgdffdlgfdpp32mrbvcomo4er)
                                    {
                                        lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();
                                    }
                                }
                            }
                            if (lbb.dsfsdfs33qdcgdfds != null && lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                // Needs the whole chain down to sdfgfds54fggdfgdfg454fgf. It
                                // passes the entry ID, y4543dsfs3432dfd, adf4ygfgh54fg,
                                // fdsg435hjghf56fgf and dfg43dfg4534dfg, in that order.
                                allControls.dfsdfrwerwe(lbb.dsfsfsdf, lbb.y4543dsfs3432dfd, lbb.dsfsdfs33qdcgdfds.adf4ygfgh54fg, lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf, lbb.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                            }
                        }
                    }
                }
            }

            if (Application.Current.MainWindow is mainWindow)
            {
                // The static busy flag that ImportPDFFile set is cleared only when the main window
                // is a mainWindow.
                mainWindow.fdoeroweosdfjoerwo = false;

                var main34 = Application.Current.MainWindow as mainWindow;
                main34.StopLoadingSigns();
            }
            Controls.FileCommandStack.IsWorkingOnFiles = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread and only touches the file system. Each source folder in [0]
        /// is copied to its destination in [1] through Utilities.CopyDirectory, with the third
        /// argument true. An error on one folder is swallowed, so the remaining folders are still
        /// copied.
        /// </summary>
        private void MoveFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> tteeeh = e.Argument as List<string[]>;

            if (tteeeh == null || tteeeh.Count == 0) return;

            // e.Result is set before the loop, so RunWorkerCompleted receives the rows even if
            // some copies fail.
            e.Result = e.Argument;

            for (int i = 0; i < tteeeh.Count; i++)
            {
                string[] m2 = new string[2];

                if (tteeeh == null) return;

                m2[0] = tteeeh[i][0];
                m2[1] = tteeeh[i][1];

                if (m2[0] != null && m2[1] != null)
                {
                    try
                    {
                        DirectoryInfo di = new DirectoryInfo(m2[0]);
                        if (di != null && di.Exists)
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(m2[0], m2[1], true);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Creates a tab labelled nm, takes its Tag from allLibs.sdf3423sddf32sfd(nm), appends it,
        /// and returns the tag as a string. It returns null when allLibs or allControls cannot be
        /// obtained. The text block's Name is set to the tag so that UpdateSelectedItemName can
        /// find it later through UIChildFinder.
        /// </summary>
        public string ImportNewLib(string nm)
        {
            if (allLibs == null || allControls == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null) return null;
            }

            LeftTopTabItem ste = new LeftTopTabItem();
            ste.TabItemTextBlock = new TextBlock();
            ste.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            ste.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            ste.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            ste.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            // The same text block settings as the tabs built by AddNewLib and AddLibUIOnly, so all
            // tabs look alike.
            ste.TabItemTextBlock.FontSize = 10.3;
            
            ste.TabItemTextBlock.Text = nm;
            ste.Header = ste.TabItemTextBlock;
            ste.Tag = allLibs.sdf3423sddf32sfd(nm);
            ste.TabItemTextBlock.Name = ste.Tag.ToString();
            this.Items.Add(ste);
            ste.CreateHighLightAdorner();

            allLibs.dsfaszxcv232dsd();

            if (ste == null) return null;
            return ste.Tag.ToString();
        }

        /// <summary>
        /// Matches the folder tree copied under tpp/lb.sdf3432gfsdf against lb's own lists. Level
        /// one folders are renamed to the name from lb.kjfdgdaa43456fgh, and level two folders of
        /// each matched item are moved to tpp/cat.sdfsd324dvcv3/rud. In level three, each .pdf file
        /// is registered through bk.fgdfgfddgfd. Levels one and two are walked only when they hold
        /// folders and no loose files; level three only when it holds files and no folders.
        /// </summary>
        public void ImportChildrenOfLib(BookData.drfreew lb)
        {

            // A null lb also causes allLibs and allControls to be read again before the null check
            // on lb below.
            if (allLibs == null || allControls == null || lb == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null) return;
            }

            if (lb != null)
            {
                lb.kjfgh34fgdhhgf();
                try
                {

                    string tpp = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    tpp = System.IO.Path.Combine(tpp, lb.sdf3432gfsdf);

                    DirectoryInfo di = new DirectoryInfo(tpp);
                    if (di != null && di.Exists)
                    {
                        DirectoryInfo[] ds = di.GetDirectories();
                        FileInfo[] subfiles = di.GetFiles();
                        // A folder holding any loose file at its top level is left alone entirely.
                        if (ds.Length > 0 && subfiles.Length == 0)
                        {

                            for (int i = 0; i < ds.Length; i++)
                            {


                                string dn = System.IO.Path.GetFileName(ds[i].FullName);

                                // nd is the name that lb.kjfdgdaa43456fgh returns for the folder
                                // name dn. The item in lb.sdf34e23fds whose adfs234dfsdfd equals
                                // nd is matched, and its sdfads3432fdsfsd holds dn until the
                                // rename succeeds.
                                string nd = lb.kjfdgdaa43456fgh(dn);

                                BookData.fds43r45342dd cat = null;
                                for (int h = 0; h < lb.sdf34e23fds.Count; h++)
                                {
                                    if (lb.sdf34e23fds[h].adfs234dfsdfd == nd)
                                    {
                                        cat = lb.sdf34e23fds[h];
                                        cat.sdfads3432fdsfsd = dn;
                                        break;
                                    }
                                }

                                if (nd != null)
                                {
                                    try
                                    {
                                        string fg = System.IO.Path.Combine(tpp, nd);
                                        // Renames the folder to nd inside the same parent.
                                        // DirectoryInfo.MoveTo also updates ds[i] to the new path,
                                        // so the scan of its subfolders below reads the renamed
                                        // folder. If the move fails, sdfads3432fdsfsd keeps the
                                        // original folder name.
                                        ds[i].MoveTo(fg);
                                        DirectoryInfo fgdi = new DirectoryInfo(fg);

                                        if (cat != null && fgdi != null && fgdi.Exists)
                                        {
                                            cat.sdfads3432fdsfsd = null;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                if (cat != null)
                                {
                                    // fghfgh443rfgrnuy56tgh is called before the item's own list
                                    // is searched, and fhfg546hggfh5654gfg is called after its
                                    // folders have been processed.
                                    cat.fghfgh443rfgrnuy56tgh();
                                    try
                                    {
                                        DirectoryInfo[] seds = ds[i].GetDirectories();
                                        FileInfo[] files = ds[i].GetFiles();
                                        if (seds.Length > 0 && files.Length == 0)
                                        {
                                            for (int j = 0; j < seds.Length; j++)
                                            {
                                                string udp = System.IO.Path.GetFileName(seds[j].FullName);

                                                // rud is the name cat.dfghfgd54654gfhfgf returns for
                                                // the subfolder name udp. The entry in
                                                // cat.dfgdf43dfg433 whose fdgs4dfgdfg equals rud is
                                                // matched, and its sdfsty456gfhftgh holds udp until
                                                // the move succeeds.
                                                string rud = cat.dfghfgd54654gfhfgf(udp);
                                                BookData.dsfgsedfsdfds343 bk = null;
                                                for (int l = 0; l < cat.dfgdf43dfg433.Count; l++)
                                                {
                                                    if (cat.dfgdf43dfg433[l].fdgs4dfgdfg == rud)
                                                    {
                                                        bk = cat.dfgdf43dfg433[l];
                                                        bk.sdfsty456gfhftgh = udp;
                                                        break;
                                                    }
                                                }

                                                if (rud != null)
                                                {

                                                    // The destination is tpp/cat.sdfsd324dvcv3/rud,
                                                    // built from tpp rather than from the folder being
                                                    // scanned.
                                                    string fgf = System.IO.Path.Combine(tpp, cat.sdfsd324dvcv3);
                                                    fgf = System.IO.Path.Combine(fgf, rud);
                                                    try
                                                    {
                                                        seds[j].MoveTo(fgf);
                                                        DirectoryInfo fgdi = new DirectoryInfo(fgf);
                                                        if (bk != null && fgdi != null && fgdi.Exists)
                                                        {
                                                            bk.sdfsty456gfhftgh = null;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                if (bk != null)
                                                {
                                                    // dfgshgddfgd is called before the files are
                                                    // scanned, and dfgdsfg454fdg454 after.
                                                    bk.dfgshgddfgd();

                                                    DirectoryInfo[] fdsf = seds[j].GetDirectories();
                                                    FileInfo[] subblfiles = seds[j].GetFiles();
                                                    if (fdsf.Length == 0 && subblfiles.Length > 0)
                                                    {
                                                        for (int k = 0; k < subblfiles.Length; k++)
                                                        {
                                                            try
                                                            {
                                                                // The extension is compared in lower case, so .PDF
                                                                // and .Pdf files are registered too; other files are
                                                                // skipped.
                                                                if (System.IO.Path.GetExtension(subblfiles[k].FullName).ToLower() == ".pdf")
                                                                {
                                                                    string fileN = System.IO.Path.GetFileNameWithoutExtension(subblfiles[k].FullName);
                                                                    string fileNE = System.IO.Path.GetFileName(subblfiles[k].FullName);
                                                                    bk.fgdfgfddgfd(fileN, fileNE).asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }

                                                    bk.dfgdsfg454fdg454();
                                                }
                                            }

                                        }
                                    }
                                    catch
                                    {
                                    }

                                    cat.fhfg546hggfh5654gfg();
                                }
                            }

                        }
                    }
                }
                catch
                {
                }
                // Runs even when the scan stopped part-way, since every failure is caught above.
                lb.sdfsdfsd = true;
                lb.rte4rtertre();
            }

            allLibs.dsfaszxcv232dsd();
        }

        /// <summary>
        /// A press inside the rename box named AdornedTextBox only gives that box keyboard focus
        /// and sets KeyFocus to None. Any other press claims key focus for this control: it marks
        /// LeftTop as the previous tab, clears the editing and keying flags of all four tab
        /// controls, and calls BringRightPanelFront(false) on allControls.dfd967856dfg.
        /// </summary>
        private void LeftTopTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement OriginalSource = e.OriginalSource as FrameworkElement;
            if (OriginalSource != null)
            {
                // Walks up from the element that was hit, so a press on any part of the text box
                // counts.
                TextBox sc = FindParentControl<TextBox>(OriginalSource);
                if (sc != null && sc.Name == "AdornedTextBox")
                {
                    sc.Focus();
                    Keyboard.Focus(sc);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                    return;
                }
            }

            mainWindow.KeyFocus = FocusTarget.TopLeft;
            mainWindow.IsFirstTimeKeyDown = false;
            this.Focus();
            Keyboard.Focus(this);
            // Later key presses use PrevTab to decide which control should receive them.
            SyleVia.Tab.Left.LeftTabControl.PrevTab = "LeftTop";
            CustomTabItem.IsEditingText = false;
            RightTabItem.IsEditingText = false;
            LeftTabItem.IsEditingText = false;
            IsKeying = false;
            SyleVia.Tab.Left.LeftTabControl.IsKeying = false;
            SyleVia.Interface.Tab.CustomTabControl.IsKeying = false;
            SyleVia.Tab.Right.RightTabControl.IsKeying = false;

            var allControls = (Application.Current.MainWindow as mainWindow).allControls;
            allControls.dfd967856dfg.BringRightPanelFront(false);
        }

        /// <summary>
        /// Routes keys between this control and its siblings according to LeftTabControl.PrevTab
        /// and mainWindow.KeyFocus, and ignores keys while any tab is being renamed. If the
        /// previous tab names another control that has items, focus goes back to it and the key is
        /// consumed. Otherwise Ctrl with Right or Down moves into the left tab control, Left and
        /// Right move the selection, Home and End jump to either end, and Up and Down are
        /// swallowed.
        /// </summary>
        private void LeftTopTabControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Any key other than Left or Right ends keyboard navigation in all four tab controls.
            if (e.Key != Key.Left && e.Key != Key.Right)
            {
                IsKeying = false;

                SyleVia.Tab.Left.LeftTabControl.IsKeying = false;
                SyleVia.Interface.Tab.CustomTabControl.IsKeying = false;
                SyleVia.Tab.Right.RightTabControl.IsKeying = false;
            }

            // The Tab key is marked handled here and does nothing else.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }

            // While a rename is in progress, keys are left to the text box.
            if (LeftTabItem.IsEditingText
                || CustomTabItem.IsEditingText
                || RightTabItem.IsEditingText
                || LeftTopTabItem.IsEditingText) return;

            var allControls = (Application.Current.MainWindow as mainWindow).allControls;

            if (allControls == null) return;


            // The first matching branch hands focus back to the previous control and returns.
            // While PrevTab names a control that still has items, keys pressed here go to that
            // control.
            if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Custom")
            {

                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                {
                    if (!allControls.saddasdweqwewqeqwe.IsKeyboardFocused)
                    {
                        Keyboard.ClearFocus();
                        Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                    }
                    e.Handled = true;
                    return;
                }
            }
            else if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Left")
            {
                if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                {
                    allControls.dfd967856dfg.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dfd967856dfg);
                    e.Handled = true;
                    return;
                }
            }
            else if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Right")
            {
                if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                {
                    allControls.dsfssdf34r23423.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dsfssdf34r23423);
                    e.Handled = true;
                    return;
                }
            }
            else if (mainWindow.KeyFocus == FocusTarget.BookControl && allControls != null && allControls.dsfwsdrfr3432 != null &&
                allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                allControls.dsfwsdrfr3432.Focus();
                Keyboard.ClearFocus();
                Keyboard.Focus(allControls.dsfwsdrfr3432);
                e.Handled = true;
                return;
            }


            // Arrow handling needs a selected tab, no import in progress, and no rename adorner on
            // the selected tab.
            if (this.SelectedItem != null && !WorkingOnData &&
                (this.SelectedItem as LeftTopTabItem).adornerLayer == null
                && (this.SelectedItem as LeftTopTabItem).editableTextBlockAdorner == null)
            {
                // The panel is needed to scroll and to bring tabs into view; without it the key is
                // not handled here.
                LeftTopVirtualizingTabPanel LeftTopTabPanel = this.Template.FindName("PART_TabPanel", this) as LeftTopVirtualizingTabPanel;
                if (LeftTopTabPanel == null) return;
                Keyboard.ClearFocus();
                Keyboard.Focus(this);

                if (allControls == null) return;

                // Ctrl with Right or Down moves into the left tab control. It adds a highlight
                // adorner to up to eleven items from FirstVisibleIndex, plus the selected one.
                // Example: 30 items with FirstVisibleIndex 5 gives items 5 to 15; 8 items with
                // FirstVisibleIndex 0 gives items 0 to 7.
                if ((Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)) &&
                    (Keyboard.IsKeyDown(System.Windows.Input.Key.Right) || Keyboard.IsKeyDown(System.Windows.Input.Key.Down)))
                {
                    if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                    {
                        var ca = allControls.dfd967856dfg.Template.FindName("PART_LeftTabPanel",
                            allControls.dfd967856dfg) as SyleVia.Tab.Left.VirtualizingLeftTabPanel;
                        if(ca != null)
                        {
                            int ebb = allControls.dfd967856dfg.Items.Count - 1;
                            if(ca.FirstVisibleIndex + 10 < ebb)
                            {
                                ebb = ca.FirstVisibleIndex + 10;
                            }
                            for (int i = ca.FirstVisibleIndex; i <= ebb; i++)
                            {
                                (allControls.dfd967856dfg.Items[i] as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();
                            }
                        }
                        (allControls.dfd967856dfg.SelectedItem as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();

                        // The left control becomes both the previous tab and the key focus target,
                        // so later keys go to it.
                        SyleVia.Tab.Left.LeftTabControl.PrevTab = "Left";
                        mainWindow.KeyFocus = FocusTarget.LeftTabControl;
                        allControls.dfd967856dfg.Focus();
                        Keyboard.ClearFocus();
                        Keyboard.Focus(allControls.dfd967856dfg);
                        e.Handled = true;
                        return;
                    }
                }
                else if (!Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) && !Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                {
                    if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Right")
                    {
                        if (e.Key == Key.Up || e.Key == Key.Down)
                        {
                            if (e.OriginalSource is RightTabItem)
                            {
                                
                                if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                                {
                                    Keyboard.ClearFocus();
                                    Keyboard.Focus(allControls.dsfssdf34r23423);
                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                    }
                    if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Custom")
                    {
                        if (e.Key == Key.Left || e.Key == Key.Right)
                        {
                            if (e.OriginalSource is CustomTabItem)
                            {
                                
                                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                                {
                                    Keyboard.ClearFocus();
                                    Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                                    e.Handled = true;
                                    return;
                                }
                            }
                        }                        
                    }
                    if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "Left")
                    {
                        if (e.Key == Key.Up || e.Key == Key.Down)
                        {
                            if (e.OriginalSource is LeftTabItem)
                            {
                                if(allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                                {
                                    Keyboard.ClearFocus();
                                    Keyboard.Focus(allControls.dfd967856dfg);
                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                    }
                    // Down pressed on one of this control's own tabs is swallowed.
                    if (SyleVia.Tab.Left.LeftTabControl.PrevTab == "LeftTop" && e.Key == Key.Down && e.OriginalSource is LeftTopTabItem)
                    {
                        e.Handled = true;
                        return;
                    }
                    if (mainWindow.KeyFocus == FocusTarget.BookControl && e.OriginalSource is Controls.BookControl && allControls != null && allControls.dsfwsdrfr3432 != null &&
                        allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        allControls.dsfwsdrfr3432.Focus();
                        Keyboard.ClearFocus();
                        Keyboard.Focus(allControls.dsfwsdrfr3432);
                        e.Handled = true;
                        return;
                    }
                }

                // Past all the redirects, this control becomes the previous tab.
                SyleVia.Tab.Left.LeftTabControl.PrevTab = "LeftTop";

                if (e.Key == Key.Up || e.Key == Key.Down) { e.Handled = true; return;}

                // Left steps back one tab, scrolls the panel by one line and brings the new tab
                // into view. At index 0 nothing moves, but sdafsoijk34io3o0i909dfgijk34 still runs
                // and the key is still handled.
                if (e.Key == Key.Left)
                {
                    int Indx = this.SelectedIndex - 1;

                    if (Indx >= 0)
                    {
                        this.SelectedIndex = Indx;

                        LeftTopTabPanel.LineLeft();
                        LeftTopTabPanel.MakeVisible(this.Items[this.SelectedIndex] as System.Windows.Media.Visual, Rect.Empty);
                    }
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    e.Handled = true;

                    return;
                }
                else if (e.Key == Key.Right)
                {
                    // Right works the same way forward and stops at the last tab. Example: 5 tabs
                    // with index 4 selected gives Indx 5, which is not below 5, so the selection
                    // stays.
                    int Indx = this.SelectedIndex + 1;

                    if (Indx < this.Items.Count)
                    {
                        this.SelectedIndex = Indx;
                        LeftTopTabPanel.LineRight();
                        if (this.SelectedIndex >= 0)
                        {

                            LeftTopTabPanel.MakeVisible(this.Items[this.SelectedIndex] as System.Windows.Media.Visual, Rect.Empty);
                        }
                    }

                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    e.Handled = true;

                    return;
                }
                else if (e.Key == Key.Home)
                {
                    // Home and End select the first or last tab and bring it into view; the
                    // selected-tab check above ensures Items is not empty.
                    this.SelectedIndex = 0;

                    LeftTopTabPanel.MakeVisible(this.Items[this.SelectedIndex] as System.Windows.Media.Visual, Rect.Empty);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.End)
                {
                    this.SelectedIndex = this.Items.Count - 1;

                    LeftTopTabPanel.MakeVisible(this.Items[this.SelectedIndex] as System.Windows.Media.Visual, Rect.Empty);
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The preview adorner is removed first. The reorder itself happens in DragStarted once
        /// DoDragDrop returns, using the static LeftTopTabItem fields.
        /// </summary>
        void sv_PreviewDrop(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();

            if (!LeftTopTabItem.IsDragging) return;

            // Only data offered under the LeftTopTabItem format, as DragStarted packages it, is
            // considered.
            string[] formats = e.Data.GetFormats();
            bool bFoundFormat = false;
            foreach (string format in formats)
                if (format.Equals("LeftTopTabItem"))
                {
                    bFoundFormat = true;
                    break;
                }
            if (!bFoundFormat)
                return;

            Point tabDragCenter = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {
                _adorner.Left = tabDragCenter.X - _startPoint.X;
                _adorner.Top = 0;
            }
        }

        /// <summary>
        /// Other formats get no drop effect. For a tab drag, the preview follows the pointer
        /// horizontally: Left is the pointer's X in the main window content minus the X of the
        /// original press, and Top stays 0. Example: a press at X 120 and the pointer now at X 200
        /// give Left 80.
        /// </summary>
        void sv_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            bool bFoundFormat = false;
            foreach (string format in formats)
                if (format.Equals("LeftTopTabItem"))
                {
                    bFoundFormat = true;
                    break;
                }
            if (!bFoundFormat)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // The preview is moved only while IsDragging is set.
            if (!LeftTopTabItem.IsDragging) return;

            // update the position of the preview adorner
            Point tabDragCenter = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {
                _adorner.Left = tabDragCenter.X - _startPoint.X;
                _adorner.Top = 0;
            }
        }

        /// <summary>
        /// Leaving the panel removes the preview; entering it again creates a new one.
        /// </summary>
        void sv_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Entering the panel creates a preview of the dragged tab and sets IsDragging, which the
        /// drop and drag-over handlers check.
        /// </summary>
        void sv_PreviewDragEnter(object sender, DragEventArgs e)
        {
            CreatePreviewAdorner(sender);
            LeftTopTabItem.IsDragging = true;
        }

        /// <summary>
        /// Starts a drag once the left button has stayed down since a press on the panel, the
        /// pointer has moved beyond the system drag distance, and a tab has been stored as
        /// DraggedLeftTopTabItem. Every move over the control also updates
        /// allControls.dsfwsdrfr3432.df45324654rdfgddfgd with the current ticks, and copies the
        /// book ID and page when they differ.
        /// </summary>
        void sv_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown && IsDragEnough(e.GetPosition(GetTopContainer())) && LeftTopTabItem.DraggedLeftTopTabItem != null && this.IsMouseOver && e.LeftButton == MouseButtonState.Pressed)
            {
                DragStarted(sender);
            }

            if (!this.IsMouseOver) return;


            if (Application.Current.MainWindow is mainWindow)
            {
                var mw = Application.Current.MainWindow as mainWindow;
                if (mw.allControls != null && mw.allControls.dsfwsdrfr3432 != null)
                {
                    var d = mw.allControls.dsfwsdrfr3432;

                    if (d != null && d.IsVisible && d.IsEnabled)
                    {
                        if (d.ew4r324dsfsd != null && d.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            // When the book ID is unchanged, updatestatus is reset only if the
                            // page changed. A different book ID always copies both ID and page and
                            // resets updatestatus to None.
                            if (d.ew4r324dsfsd.dsf3r3d == d.df45324654rdfgddfgd.BookID)
                            {
                                DateTime kkk = DateTime.Now;
                                d.df45324654rdfgddfgd.ctime = kkk.Ticks;

                                if (d.df45324654rdfgddfgd.PageNum != d.ew4r324dsfsd.dfg43dfg4534dfg)
                                {
                                    d.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                                    d.df45324654rdfgddfgd.PageNum = d.ew4r324dsfsd.dfg43dfg4534dfg;
                                }
                            }
                            else
                            {
                                DateTime kkk = DateTime.Now;
                                d.df45324654rdfgddfgd.ctime = kkk.Ticks;

                                d.df45324654rdfgddfgd.BookID = d.ew4r324dsfsd.dsf3r3d;
                                d.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                                d.df45324654rdfgddfgd.PageNum = d.ew4r324dsfsd.dfg43dfg4534dfg;
                            }

                        }
                    }
                }
            }

            // The move is marked handled whenever the pointer is over the control, so it goes no
            // further along the route.
            e.Handled = true;
        }

        /// <summary>
        /// Releasing the button ends any pending drag before it starts and removes the preview.
        /// </summary>
        void sv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = false;
            LeftTopTabItem.DraggedLeftTopTabItem = null;
            RemovePreviewAdorner();
        }
        /// <summary>
        /// Records the press point in main window content coordinates, the same space IsDragEnough
        /// and the drag preview use, and claims key focus for this control.
        /// </summary>
        void sv_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mainWindow.KeyFocus = FocusTarget.TopLeft;
            mainWindow.IsFirstTimeKeyDown = false;
            _dragElement = e.Source as FrameworkElement;
            _startPoint = e.GetPosition(GetTopContainer());
            _isMouseDown = true;
        }

        /// <summary>
        /// Reports where DragOverItem sits relative to DraggedItem. One index to the right gives
        /// LeftHandNeighbor, one to the left gives RightHandNeighbor, and anything else, including
        /// an item not found in Items, gives None. Example: dragged at 2 and over 3 gives
        /// LeftHandNeighbor.
        /// </summary>
        public TabItemNeighbors CheckNeighbors(LeftTopTabItem DraggedItem, LeftTopTabItem DragOverItem)
        {
            int Item1 = this.Items.IndexOf(DraggedItem);
            int Item2 = this.Items.IndexOf(DragOverItem);

            if (Item1 >= 0 && Item2 >= 0)
            {
                if (Item2 == Item1 + 1)
                {
                    return TabItemNeighbors.LeftHandNeighbor;
                }
                else if (Item2 == Item1 - 1)
                {
                    return TabItemNeighbors.RightHandNeighbor;
                }
            }
            return TabItemNeighbors.None;
        }

        /// <summary>
        /// All drag coordinates are taken relative to the main window's content, so press and move
        /// points can be compared.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return Application.Current.MainWindow.Content as FrameworkElement;
        }

        /// <summary>
        /// True when the movement on either axis exceeds the system minimum drag distance. Example:
        /// if that minimum were 4 pixels, a move of 5 pixels right and 0 down would start a drag.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            var xDrag = Math.Abs(point.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            var yDrag = Math.Abs(point.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance;
            return xDrag || yDrag;
        }

        /// <summary>
        /// Guards DragStarted against re-entry. DoDragDrop runs a nested message loop, so mouse
        /// moves during a drag could otherwise start a second one. Every return after it is set
        /// true resets it.
        /// </summary>
        private bool OnlyOneDragAllow = false;
        /// <summary>
        /// Runs the whole drag. DoDragDrop blocks until the drop, and the reorder is then applied
        /// from the static LeftTopTabItem fields. Nothing changes when there is no drop tab or
        /// dragged tab, when both are the same tab, or when dropping on the near half of an
        /// adjacent tab would keep the order. Otherwise the dragged tab moves before or after the
        /// drop tab, allLibs.sdf3ersdsd is rebuilt, and a ChangeOrderLibCommandItem is enqueued.
        /// </summary>
        private void DragStarted(object uiObject)
        {

            // Ctrl with Shift on the same side of the keyboard suppresses the drag.
            if ((Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) && Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
                || (Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift) && Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)))
            {
                return;
            }

            if (OnlyOneDragAllow) return;

            OnlyOneDragAllow = true;
            // A tab in rename mode, with both its adorner layer and editable adorner present, is
            // not dragged.
            if (LeftTopTabItem.DraggedLeftTopTabItem is LeftTopTabItem &&
                (LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem).adornerLayer != null
                && (LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem).editableTextBlockAdorner != null)
            {
                LeftTopTabItem.DraggedLeftTopTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Cleared before the drag so mouse moves during DoDragDrop do not meet the start
            // condition again.
            _isMouseDown = false;

            // Captures the mouse to the pressed element so it keeps receiving events while the
            // drag runs.
            Mouse.Capture(_dragElement);

            var data = new DataObject("LeftTopTabItem", uiObject);
            var e = DragDropEffects.Link;
            DragDrop.DoDragDrop(_dragElement, data, e);

            // Releases the capture and removes the preview once DoDragDrop has returned.
            EndDragDrop();

            if (LeftTopTabItem.DropedTabItem == null || LeftTopTabItem.DraggedLeftTopTabItem == null)
            {
                LeftTopTabItem.DraggedLeftTopTabItem = null;

                LeftTopTabItem.DropedTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            if (LeftTopTabItem.DropedTabItem == LeftTopTabItem.DraggedLeftTopTabItem)
            {
                LeftTopTabItem.DraggedLeftTopTabItem = null;

                LeftTopTabItem.DropedTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Example: dragging tab 2 onto the left half of tab 3 would put it back at index 2, so
            // nothing is done. The right half of the tab just before the dragged one is the mirror
            // case.
            if (LeftTopTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection && LeftTopTabItem.DragItemRelatedToDropItem == TabItemNeighbors.LeftHandNeighbor)
            {
                LeftTopTabItem.DraggedLeftTopTabItem = null;

                LeftTopTabItem.DropedTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            if (LeftTopTabItem.tabItemClickedSection == TabItemClickedSection.RightSection && LeftTopTabItem.DragItemRelatedToDropItem == TabItemNeighbors.RightHandNeighbor)
            {

                LeftTopTabItem.DraggedLeftTopTabItem = null;

                LeftTopTabItem.DropedTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }
            // The order before the move, as (text, tag) pairs, passed to the command item queued
            // below.
            List<BookData.sdf3423dsfsd> oldL = new List<BookData.sdf3423dsfsd>();
            for (int i = 0; i < this.Items.Count; i++)
            {
                BookData.sdf3423dsfsd fio = new BookData.sdf3423dsfsd((this.Items[i] as LeftTopTabItem).TabItemTextBlock.Text, (this.Items[i] as LeftTopTabItem).Tag.ToString());
                oldL.Add(fio);
            }

            string intid = null;

            allLibs = (Application.Current.MainWindow as mainWindow).allLibs;


            // Tags are compared as strings so that the dragged reference is resolved to the
            // instance actually held in Items. Its tag becomes both the selected ID and intid.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as LeftTopTabItem).Tag.ToString() == (LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem).Tag.ToString())
                {

                    LeftTopTabItem.DraggedLeftTopTabItem = this.Items[i] as LeftTopTabItem;
                    allLibs.sdfsdf32343232sdf32 = (LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem).Tag.ToString();


                    if (allLibs == null) break;
                    intid = allLibs.sdfsdf32343232sdf32;
                    break;
                }
            }


            // The drop reference is resolved to the instance in Items by its Tag.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as LeftTopTabItem).Tag == LeftTopTabItem.DropedTabItem.Tag)
                {
                    LeftTopTabItem.DropedTabItem = this.Items[i] as LeftTopTabItem;
                    break;
                }
            }
            // The drag tab is removed first, so newIndex is read after the indexes have shifted.
            // Example: with tabs A B C D, dragging A onto the right half of C leaves B C D, C is
            // at index 1, and A is inserted at 2, giving B C A D.
            RemoveItem(LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem);
            int newIndex = this.Items.IndexOf(LeftTopTabItem.DropedTabItem);


            if (newIndex >= 0)
            {
                if (LeftTopTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection)
                {
                    this.Items.Insert(newIndex, LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem);
                }
                else if (LeftTopTabItem.tabItemClickedSection == TabItemClickedSection.RightSection)
                {
                    this.Items.Insert(newIndex + 1, LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem);
                }

                // The moved tab is selected, scrolled into view and focused before listeners are
                // told about the change.
                this.SelectedItem = LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem;
                var cvt = FindVirtualizingTabPanel(this);
                if (cvt != null)
                {
                    cvt.MakeVisible(LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem, Rect.Empty);
                }

                (LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem).Focus();

                if (TabItemChanged != null)
                {
                    TabItemChanged(this,
                        new LeftTopTabItemEventArgs(LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem));
                }

                


                // allLibs.sdf3ersdsd is rebuilt in the new tab order, and the tab whose tag equals
                // the selected ID is selected again.
                allLibs.sdf3ersdsd.Clear();


                
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if ((this.Items[i] as LeftTopTabItem).Tag.ToString() == allLibs.sdfsdf32343232sdf32)
                    {
                        this.SelectedIndex = i;
                        (this.Items[i] as LeftTopTabItem).Focus();
                    }

                    string tg = (this.Items[i] as LeftTopTabItem).Tag.ToString();
                    BookData.sdf3423dsfsd fio3 =
                        new BookData.sdf3423dsfsd((this.Items[i] as LeftTopTabItem)
                            .TabItemTextBlock.Text, tg);
                    allLibs.sdf3ersdsd.Add(fio3);
                }

                var fg = (Application.Current.MainWindow as mainWindow).allLibs;
                if(fg != null)
                {
                    fg.dsfaszxcv232dsd();
                }

                // IsWorkingOnFiles is set only while the command is enqueued.
                Controls.FileCommandStack.IsWorkingOnFiles = true;
                Controls.ChangeOrderLibCommandItem eef = new Controls.ChangeOrderLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, oldL, intid);
                eef.TabType = Controls.TabControlType.LeftTopTabControl;
                eef.CreatedTimeTick = DateTime.Now.Ticks;
                eef.TabControlID = null;
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(eef);
                Controls.FileCommandStack.IsWorkingOnFiles = false;
            }

            // Resets the drag state for the next drag, whatever the outcome.
            OnlyOneDragAllow = false;
            LeftTopTabItem.DraggedLeftTopTabItem = null;

            LeftTopTabItem.DropedTabItem = null;
        }

        private void EndDragDrop()
        {
            // Releases the mouse capture taken in DragStarted.
            Mouse.Capture(null);
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Only the template panel named PART_TabPanel gets a preview. The adorner for
        /// DraggedLeftTopTabItem is created with the value 0.65 and added to that panel's adorner
        /// layer.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            RemovePreviewAdorner();

            FrameworkElement elem = sender as FrameworkElement;
            if (elem != null && elem.Name.Equals("PART_TabPanel"))
            {
                _adornerLayer = AdornerLayer.GetAdornerLayer(elem as Visual);
                if (_adornerLayer != null)
                {
                    if (LeftTopTabItem.DraggedLeftTopTabItem != null)
                    {
                        // create the preview adorner
                        _adorner = new LeftTopTabItemPreviewAdorner(LeftTopTabItem.DraggedLeftTopTabItem,
                            0.65,
                            _adornerLayer);
                    }
                    if (_adorner != null)
                    {
                        _adornerLayer.Add(_adorner);
                        LeftTopTabItem.IsDragging = true;
                    }
                }
            }
        }

        /// <summary>
        /// Can be called when no preview is shown; both fields then simply end up null.
        /// </summary>
        private void RemovePreviewAdorner()
        {
            if (_adorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_adorner);
                _adorner = null;
            }

            if (_adorner != null)
            {
                _adorner = null;
            }

            if (_adornerLayer != null)
            {
                _adornerLayer = null;
            }
        }

        /// <summary>
        /// The element under the pointer at the last left press. It receives the mouse capture and
        /// is the drag source.
        /// </summary>
        private FrameworkElement _dragElement;
        /// <summary>
        /// Press position in main window content coordinates.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// Set on press; cleared on release and when a drag starts.
        /// </summary>
        private bool _isMouseDown;
        private AdornerLayer _adornerLayer;
        private LeftTopTabItemPreviewAdorner _adorner;

    
        /// <summary>
        /// Makes the chosen tab the selected entry in allLibs, then passes load requests down the
        /// chain held by allLibs.dsfoo32ro32o90s3. allControls.dsfsdfrweewrwe comes first, then a
        /// LoadCustomTabControlInputData to sdfsdfsdfsdf, a LoadRightTabControlInputData to
        /// sdfdsfwqu65464dfg, and a LoadBookControlInputData to dfsgwdsf45324234. When a level has
        /// nothing to show, that level and every level below it get null and their ID fields are
        /// cleared.
        /// </summary>
        private void LeftTopTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (!this.IsEnabled) return;
             var allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            var allControls = (Application.Current.MainWindow as mainWindow).allControls;
            // During an import prevTabItem is forgotten, so the next real selection is not taken
            // for a repeat.
            if (WorkingOnData)
            {
                prevTabItem = null;
                return;
            }
            if (allLibs == null || allControls == null) return;

            if (this.SelectedItem == null) return;

            // Choosing the tab that is already selected does nothing further.
            if (prevTabItem != null && this.SelectedItem != null && prevTabItem == this.SelectedItem) return;

            // Leaving a tab while items of the left tab control are multi-selected resets those
            // items for the tab being left and clears the multi-selection.
            if (prevTabItem != null && LeftTabItem.MultiSelectedLeftItem != null && LeftTabItem.MultiSelectedLeftItem.Count > 0 &&  allControls != null && allControls.dfd967856dfg != null)
            {
                    allControls.dfd967856dfg.ReSetLeftTabItems(prevTabItem.Tag.ToString());
                    LeftTabItem.MultiSelectedLeftItem.Clear();
            }      

            prevTabItem = this.SelectedItem as LeftTopTabItem;


            // When the matching entry's sdfsdfsd flag is false, kjfgh34fgdhhgf is called on it
            // before its ID is stored as the selection.
            if (this.SelectedItem != null && (this.SelectedItem as LeftTopTabItem).Tag != null)
            {
                for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                {
                    if (allLibs.sdfer3wer[i].dsfsfsdf == (this.SelectedItem as LeftTopTabItem).Tag.ToString())
                    {
                        if (!allLibs.sdfer3wer[i].sdfsdfsd)
                        {
                            allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                        }

                        allLibs.sdfsdf32343232sdf32 = (this.SelectedItem as LeftTopTabItem).Tag.ToString();
                        break;
                    }
                }
                // The left control's Tag is set only when it is still empty.
                if (allControls.dfd967856dfg.Tag == null)
                {
                    allControls.dfd967856dfg.Tag = (this.SelectedItem as LeftTopTabItem).Tag.ToString(); 
                }
                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
            }

            // dsfoo32ro32o90s3 gets the same call when its sdfsdfsd flag is false.
            if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && !allLibs.dsfoo32ro32o90s3.sdfsdfsd)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            }

            // The scroll buttons are updated the same way as in Loaded. Without them the method
            // stops here, before any load requests.
            if (repeatRight == null || repeatLeft == null) return;

            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatRight.IsEnabled = false;
            }
            else
            {
                repeatRight.IsEnabled = true;
            }

            if (this.SelectedIndex == 0)
            {
                repeatLeft.IsEnabled = false;
            }
            else
            {
                repeatLeft.IsEnabled = true;
            }

            if (this.Items.Count == 0)
            {
                repeatLeft.IsEnabled = false;
                repeatRight.IsEnabled = false;
            }

            if (repeatLeft != null)
            {
                if (repeatLeft.IsEnabled)
                {
                    System.Windows.Shapes.Path p = repeatLeft.FindName("LeftRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#D9D9D9");
                        ss.Freeze();
                        p.Stroke = ss;
                        p.Fill = ss;
                    }
                }
                else
                {
                    System.Windows.Shapes.Path p = repeatLeft.FindName("LeftRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#ACACAC");
                        ss.Freeze();
                        p.Fill = ss;
                        p.Stroke = ss;
                    }
                }
            }

            if (repeatRight != null)
            {
                if (repeatRight.IsEnabled)
                {
                    System.Windows.Shapes.Path p = repeatRight.FindName("RightRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#D9D9D9");
                        ss.Freeze();
                        p.Stroke = ss;
                        p.Fill = ss;
                    }
                }
                else
                {
                    System.Windows.Shapes.Path p = repeatRight.FindName("RightRepeatPath") as System.Windows.Shapes.Path;
                    if (p != null)
                    {
                        BrushConverter bcc = new BrushConverter();
                        SolidColorBrush ss = (SolidColorBrush)bcc.ConvertFromString("#ACACAC");
                        ss.Freeze();
                        p.Fill = ss;
                        p.Stroke = ss;
                    }

                }
            }

            // Brings the new selection into view and refreshes showTips.
            LeftTopVirtualizingTabPanel cvt =
                 this.Template.FindName("PART_TabPanel", this) as LeftTopVirtualizingTabPanel;

            if (cvt != null && this.SelectedItem != null)
            {
                showTips = !cvt.fitChildrenNoReSizing;
                cvt.MakeVisible(this.Items[this.SelectedIndex] as System.Windows.Media.Visual, Rect.Empty);
            }

            allLibs.dsfaszxcv232dsd();

          
            
            // The first selection after startup stops after the UI update and starts no loads. The
            // flag is cleared so later selections go further.
            if (allControls.IsFirstTimeLoadLeftTopTabControl)
            {
                allControls.IsFirstTimeLoadLeftTopTabControl = false;
                return;
            }

            // With no items in dsfoo32ro32o90s3.sdf34e23fds, the three lower panels are cleared
            // first. The method then goes on.
            if(allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0)
            {
                allControls.sdfsdfsdfsdf(null);
                allControls.sada5643543 = null;
                allControls.sdfdsfwqu65464dfg(null);
                allControls.dsfds86745vbcvcx = null;
                allControls.dfsgwdsf45324234(null);
                allControls.fgdf8567546 = null;
            }

            // actIDL holds the selected ID only when that ID appears in allLibs.sdf3ersdsd;
            // otherwise every panel is cleared and the method returns.
            List<string> actIDL = new List<string>();
            for(int i = 0; i< allLibs.sdf3ersdsd.Count; i++)
            {
                if (allLibs.sdf3ersdsd[i].ID == allLibs.sdfsdf32343232sdf32)
                {
                    actIDL.Add(allLibs.sdfsdf32343232sdf32);
                    break;
                }
            }

            if (actIDL.Count > 0)
            {
                dsfs3423432sdfsad23423 dsmwer = new dsfs3423432sdfsad23423();

                dsmwer.ToBeLoadedLeftTabControlIDs = actIDL;
                dsmwer.SelectedLibID = allLibs.sdfsdf32343232sdf32;
                dsmwer.SelectedLeftTabControlID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                allControls.dsfsdfrweewrwe(dsmwer);
                allControls.xfsdfbngrteer = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
            }
            else
            {
                allControls.dsfsdfrweewrwe(null);
                allControls.xfsdfbngrteer = null;

                allControls.sdfsdfsdfsdf(null);
                allControls.sada5643543 = null;
                allControls.sdfdsfwqu65464dfg(null);
                allControls.dsfds86745vbcvcx = null;
                allControls.dfsgwdsf45324234(null);
                allControls.fgdf8567546 = null;
                return;

            }



            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                // An empty sdf3423dsfgefs list clears the lower panels and ends the method.
                if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count == 0)
                {
                    allControls.sdfsdfsdfsdf(null);
                    allControls.sada5643543 = null;
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.dsfds86745vbcvcx = null;
                    allControls.dfsgwdsf45324234(null);
                    allControls.fgdf8567546 = null;
                    return;
                }

                LoadCustomTabControlInputData kjio = new LoadCustomTabControlInputData();
                kjio.WorkingLibID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;

                List<string[]> dda = new List<string[]>();

                if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count == 0)
                {
                    kjio.SelectedTopCatID = null;

                }
                // Example: with dsfsfsdf L1 and a matching y4543dsfs3432dfd of T3, dda becomes
                // [[L1, T3]] and SelectedCustomTabControlID becomes T3. If T3 is not in the list,
                // dda stays empty and both selected IDs are null.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        List<string> sec = new List<string>();
                        sec.Add(allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd);
                        allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        kjio.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                        string[] m = new string[2];
                        m[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                        m[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        dda.Add(m);
                        break;
                    }
                }

                kjio.ToBeLoadedCustomTabControlIDs = dda;
                kjio.SelectedCustomTabControlID = kjio.SelectedTopCatID;

                allControls.sdfsdfsdfsdf(kjio);
                allControls.sada5643543 = kjio.SelectedTopCatID;
            }

            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // Finds the item whose adfs234dfsdfd equals y4543dsfs3432dfd and loads it if its
                // hb4523dsdfds flag is false.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        if (!allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].hb4523dsdfds)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                        }
                        // An item with an empty dfg434dgdf list clears the two lowest panels and
                        // ends the method.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.Count == 0)
                        {
                            allControls.sdfdsfwqu65464dfg(null);
                            allControls.dsfds86745vbcvcx = null;
                            allControls.dfsgwdsf45324234(null);
                            allControls.fgdf8567546 = null;
                            return;
                        }
                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.Count; j++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf[j].ID ==
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                            {

                                // Each row m holds the entry ID, the item ID and the selected
                                // child ID. The book ID comes from the entry in dfgdf43dfg433
                                // whose fdgs4dfgdfg equals that child ID.
                                List<string> inv = new List<string>();
                                List<string[]> m44 = new List<string[]>();
                                string[] m = new string[3];
                                m[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                m[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                m[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                inv.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg);
                                allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                m44.Add(m);

                                LoadRightTabControlInputData graa =
                                new LoadRightTabControlInputData();
                                graa.SelectedTopCatID =
                                    allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                graa.SelectedSubCatID =
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;

                                for (int h = 0; h < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; h++)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdgs4dfgdfg ==
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                                    {
                                        if (!allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].dfgsdgdfgf)
                                        {
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].dfgshgddfgd();
                                        }
                                        graa.SelectedBookID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdsg435hjghf56fgf;
                                        break;
                                    }
                                }
                              

                                
                                graa.ToBeLoadedRightTabControlIDs = m44;
                                graa.SelectedRightTabControlID = graa.SelectedSubCatID;


                                allControls.sdfdsfwqu65464dfg(graa);
                                allControls.dsfds86745vbcvcx = graa.SelectedSubCatID;
                                break;
                            }
                        }

                        // The search is repeated for the book level. The row ppp holds the four
                        // IDs from the entry down to the book, and the book panel is loaded only
                        // when the book ID is found in sdfsdf34dsfds.
                        for (int h = 0; h < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; h++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdgs4dfgdfg ==
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                            {
                                if (!allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].dfgsdgdfgf)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].dfgshgddfgd();
                                }

                                for (int j = 0;
                                    j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].sdfsdf34dsfds.Count;
                                    j++)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].sdfsdf34dsfds[j].ID ==
                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdsg435hjghf56fgf)
                                    {
                                        LoadBookControlInputData sdsaasda
                                            = new LoadBookControlInputData();
                                        sdsaasda.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                                        sdsaasda.SelectedBookID =
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdsg435hjghf56fgf;
                                        sdsaasda.SelectedSubCatID =
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                        sdsaasda.SelectedTopCatID =
                                            allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                        List<string[]> mbb = new List<string[]>();
                                        string[] ppp = new string[4];
                                        ppp[0] = allLibs.sdfsdf32343232sdf32;
                                        ppp[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                        ppp[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                        ppp[3] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].fdsg435hjghf56fgf;
                                        mbb.Add(ppp);
                                        sdsaasda.ToBeLoadedBookControlIDs = mbb;

                                        allControls.dfsgwdsf45324234(sdsaasda);
                                        allControls.fgdf8567546 = sdsaasda.SelectedBookID;
                                        break;
                                    }
                                }

                                // When the matched entry's sdf34dsfsd list is empty, the book
                                // panel is given null, which replaces any load requested just
                                // above.
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[h].sdf34dsfsd.Count == 0)
                                {
                                    allControls.dfsgwdsf45324234(null);
                                }

                                break;
                            }
                        }

                        break;
                    }
                }

                // No items at this level means both lower panels are cleared.
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0)
                { 
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.dsfds86745vbcvcx = null;
                    allControls.dfsgwdsf45324234(null);
                    allControls.fgdf8567546 = null;
                }
            }


        }


        #region tab sizing

        /// <summary>
        /// Gets/sets the minimum width of the tab items.
        /// </summary>
        ///
        public double TabItemMinWidth
        {
            get { return (double)GetValue(TabItemMinWidthProperty); }
            set { SetValue(TabItemMinWidthProperty, value); }
        }

        /// <summary>
        /// Keeps the value between 0 and TabItemMaxWidth; negative values and NaN become 0.
        /// Example: with a maximum of 100, 150 gives 100 and -5 gives 0.
        /// </summary>
        private static object CoerceMinWidth(DependencyObject d, object value)
        {
            LeftTopTabControl ltc = (LeftTopTabControl)d;
            double v = (double)value;
            if (v > ltc.TabItemMaxWidth)
            {
                return ltc.TabItemMaxWidth;
            }

            return (v > 0) ? v : 0.0;
        }

        /// <summary>
        /// Gets/sets the minimum height of the tab items.
        /// </summary>
        ///
        public double TabItemMinHeight
        {
            get { return (double)GetValue(TabItemMinHeightProperty); }
            set { SetValue(TabItemMinHeightProperty, value); }
        }

        /// <summary>
        /// Same rule for heights: between 0 and TabItemMaxHeight.
        /// </summary>
        private static object CoerceMinHeight(DependencyObject d, object value)
        {
            LeftTopTabControl ltc = (LeftTopTabControl)d;
            double v = (double)value;
            if (v > ltc.TabItemMaxHeight)
            {
                return ltc.TabItemMaxHeight;
            }

            return (v > 0) ? v : 0.0;
        }

        /// <summary>
        /// Gets/sets the maximum width constraint for the tab items.
        /// </summary>
        ///
        public double TabItemMaxWidth
        {
            get { return (double)GetValue(TabItemMaxWidthProperty); }
            set { SetValue(TabItemMaxWidthProperty, value); }
        }

        /// <summary>
        /// Raises a value below TabItemMinWidth to that minimum. Example: minimum 15 and value 10
        /// give 15; infinity is kept.
        /// </summary>
        private static object CoerceMaxWidth(DependencyObject d, object value)
        {
            LeftTopTabControl ltc = (LeftTopTabControl)d;
            double v = (double)value;
            if (v < ltc.TabItemMinWidth)
            {
                return ltc.TabItemMinWidth;
            }

            return v;
        }

        /// <summary>
        /// Gets/sets the maximum height constraint for the tab items.
        /// </summary>
        ///
        public double TabItemMaxHeight
        {
            get { return (double)GetValue(TabItemMaxHeightProperty); }
            set { SetValue(TabItemMaxHeightProperty, value); }
        }

        /// <summary>
        /// Raises a value below TabItemMinHeight to that minimum.
        /// </summary>
        private static object CoerceMaxHeight(DependencyObject d, object value)
        {
            LeftTopTabControl ltc = (LeftTopTabControl)d;
            double v = (double)value;
            if (v < ltc.TabItemMinHeight)
            {
                return ltc.TabItemMinHeight;
            }

            return v;
        }


        /// <summary>
        /// Before a template exists there is no panel to update. After that, the panel is found by
        /// walking the visual tree and measured again, so the new limits take effect.
        /// </summary>
        private static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LeftTopTabControl ltc = (LeftTopTabControl)d;
            if (ltc.Template == null)
            {
                return;
            }

            LeftTopVirtualizingTabPanel LeftTopTabPanel = FindVirtualizingTabPanel(ltc);
            if (LeftTopTabPanel != null)
            {
                LeftTopTabPanel.InvalidateMeasure();
            }
        }

        #endregion



        #region override functions
    
        /// <summary>
        /// Wires the template parts once the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();

            // The dropdown's menu is bound two-way to the toggle's IsChecked, so checking the
            // toggle opens the menu and closing the menu unchecks the toggle. Its height is capped
            // at 45 percent of the primary screen height.
            _toggleButton = this.Template.FindName("PART_TabDropDown", this) as ToggleButton;
            if (_toggleButton != null)
            {
                ContextMenu cm = new ContextMenu();
                cm.PlacementTarget = _toggleButton;
                cm.Placement = PlacementMode.Bottom;
                cm.MaxHeight = SystemParameters.FullPrimaryScreenHeight * 0.45;

                

                cm.Style =
                    Application.Current.TryFindResource("TabMenuStyle")
                        as Style;
                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                Binding b = new Binding();
                b.Source = _toggleButton;
                b.Mode = BindingMode.TwoWay;
                b.Path
                    = new PropertyPath(ToggleButton.IsCheckedProperty);

                cm.SetBinding(System.Windows.Controls.ContextMenu.IsOpenProperty,
                              b);

                _toggleButton.ContextMenu = cm;

                // The menu's items are rebuilt on each check, so the list matches the current
                // tabs.
                _toggleButton.Checked += DropdownButton_Checked;
            }

            if (scrollViewer == null)
            {
                scrollViewer =
                   this.Template.FindName("PART_TabScrollViewer", this) as ScrollViewer;

            }

            // Click handlers are attached only while the field is still null, so applying the
            // template again does not add a second handler. Each click moves the selection by one
            // tab and then calls sdafsoijk34io3o0i909dfgijk34.
            if (repeatLeft == null)
            {
                repeatLeft =
                    this.Template.FindName("PART_TabRepeatLeft", this) as RepeatButton;
                if (repeatLeft != null)
                {
                    repeatLeft.Click += (a, b) =>
                    {
                        shuffSelectedItem(-1);
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    };
                }
            }
            
            if (repeatRight == null)
            {
                repeatRight =
                    this.Template.FindName("PART_TabRepeatRight", this) as RepeatButton;
                if (repeatRight != null)
                {
                    repeatRight.Click += (a, b) =>
                    {
                        shuffSelectedItem(1);
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    };
                }
            }

           

            if (cvt == null)
            {
                cvt =
                    this.Template.FindName("PART_TabPanel", this) as LeftTopVirtualizingTabPanel;
            }

            if (gd == null)
            {
                gd =
                    this.Template.FindName("PART_CustTabGrid", this) as Grid;
            }

            // gd is replaced by the main window's LeftPanel grid. When its width is a finite
            // positive number, that width becomes the panel's instructedWidth and the panel is
            // measured again.
            gd = UIChildFinder.FindChild(Application.Current.MainWindow as mainWindow, "LeftPanel") as Grid;
            if (gd != null)
            {
                gd.SizeChanged += (a, b) =>
                    {
                        if (cvt != null)
                        {
                            if (!double.IsNaN(gd.ActualWidth) && !double.IsInfinity(gd.ActualWidth) && gd.ActualWidth > 0 )
                            {
                                cvt.instructedWidth = gd.ActualWidth;
                                cvt.InvalidateMeasure();
                            }
                        }
                    };
            }
   

            // The new-tab button creates an untitled entry, and the import button opens the folder
            // browser.
            ButtonBase n = this.Template.FindName("PART_TabNewTabButton", this) as ButtonBase;
            if (n != null)
            {
                n.Click += (a, b) =>
                {
                    AddNewLib();   
                };
            }

            ButtonBase n2 = this.Template.FindName("PART_ImportFile", this) as ButtonBase;
            if (n2 != null)
            {
                n2.Click += (a, b) =>
                {                   
                    ImportFileFromButton();
                };
            }
        }

        /// <summary>
        /// Same folder import as the Import menu item, started from the template's import button.
        /// </summary>
        private void ImportFileFromButton()
        {
            List<string> libfiles = new List<string>();
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
            {
                for (int i = 0;
                    i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length;
                    i++)
                {
                    libfiles.Add(
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[
                            i]);
                }
            }

            List<string> pdfFiles = Controls.MyFolderBrowser.ShowImportFile(
                        libfiles, Controls.PathType.FoldersOnly);

            if (pdfFiles != null && pdfFiles.Count > 0)
            {
                ImportPDFFile(pdfFiles, false);
            }

        }


        /// <summary>
        /// Adds a tab for an existing entry lb at position Pos without touching allLibs or the
        /// command stack. Nothing is added when a tab with lb.dsfsfsdf as its Tag already exists.
        /// Pos is clamped to the range 0 to Items.Count: with 4 tabs, 9 inserts at 4, the end, and
        /// -1 inserts at 0.
        /// </summary>
        public void AddNewLib(BookData.drfreew lb, int Pos)
        {
            if (lb == null) return;

            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] is LeftTopTabItem &&
                    ((this.Items[i] as LeftTopTabItem).Tag != null &&
                    ((this.Items[i] as LeftTopTabItem).Tag.ToString() == lb.dsfsfsdf)))
                {
                    return;
                }
            }
            LeftTopTabItem tbi = new LeftTopTabItem();
            tbi.TabItemTextBlock = new TextBlock();
            tbi.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tbi.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tbi.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tbi.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tbi.TabItemTextBlock.FontSize = 10.3;
            
            BrushConverter bm = new BrushConverter();
            SolidColorBrush of = (SolidColorBrush)bm.ConvertFromString("#E5E5E5");
            of.Freeze();
            tbi.TabItemTextBlock.Foreground = of;

            tbi.TabItemTextBlock.Text = lb.sdf3423dsfsdf;
            tbi.Header = tbi.TabItemTextBlock;
            tbi.Tag = lb.dsfsfsdf;
            tbi.TabItemTextBlock.Name = tbi.Tag.ToString();

            Pos = Math.Min(Pos, this.Items.Count);
            Pos = Math.Max(Pos, 0);

            this.Items.Insert(Pos, tbi);
            var cvt = LeftTopHelper.FindVirtualizingTabPanel(this);
            if (cvt != null)
            {
                cvt.MakeVisible(tbi, Rect.Empty);
            }

            // The tab stays out of the Tab order and is focused.
            tbi.IsTabStop = false;
            tbi.Focus();
        }

        /// <summary>
        /// Creates a new untitled entry. Its name is the localized Untitled text plus the number
        /// from allLibs.sdf3r23432sded, and its tag comes from allLibs.sdf3423sddf32sfd. Two
        /// directories named after the tag are created under mcmnjernj3948dfjisjdkjj3s3d and
        /// asdfsajk3jkjisjdfij3jkjskdfs, the tab is selected, and a NewLibCommandItem holding the
        /// position and tag is enqueued.
        /// </summary>
        public void AddNewLib()
        {
            var allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            if (allLibs == null) return;

            List<BookData.drfreew> ioPPI = new List<BookData.drfreew>();
            LeftTopTabItem tbi = new LeftTopTabItem();
            tbi.TabItemTextBlock = new TextBlock();
            tbi.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tbi.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tbi.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tbi.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tbi.TabItemTextBlock.FontSize = 10.3;
            BrushConverter bc = new BrushConverter();
            SolidColorBrush ss = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            ss.Freeze();
            tbi.TabItemTextBlock.Foreground = ss;
            tbi.TabItemTextBlock.Text = SyleVia.Resources.Languages.Strings.Untitled + " " + allLibs.sdf3r23432sded().ToString();
            tbi.Header = tbi.TabItemTextBlock;
            tbi.Tag = allLibs.sdf3423sddf32sfd(tbi.TabItemTextBlock.Text);
            tbi.TabItemTextBlock.Name = tbi.Tag.ToString();
            this.Items.Add(tbi);
            // Setting SelectedItem runs SelectionChanged at once, before the directories below
            // have been created.
            this.SelectedItem = tbi;
            var cvt = LeftTopHelper.FindVirtualizingTabPanel(this);
            if (cvt != null)
            {
                cvt.MakeVisible(tbi, Rect.Empty);
            }
            tbi.IsTabStop = false;
            tbi.Focus();

            

            // Errors while creating the directories are ignored; the tab and the command are still
            // recorded.
            try
            {
                

                string rootPath = System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                          tbi.Tag.ToString());

                DirectoryInfo di = new DirectoryInfo(rootPath);
                if (!di.Exists)
                {
                    di.Create();
                }

                string rootPath2 = System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                          tbi.Tag.ToString());

                DirectoryInfo di2 = new DirectoryInfo(rootPath2);
                if (!di2.Exists)
                {
                    di2.Create();
                }

            }
            catch { }

            // ioPPI holds the entry whose dsfsfsdf matches the new tag, if one is found.
            if (tbi.Tag != null)
            {
                for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                {
                    if (allLibs.sdfer3wer[i].dsfsfsdf == tbi.Tag.ToString())
                    {
                        ioPPI.Add(allLibs.sdfer3wer[i]);
                        break;
                    }
                }
            }

            allLibs.dsfaszxcv232dsd();

            Controls.FileCommandStack.IsWorkingOnFiles = true;
            Controls.NewLibCommandItem pier = new Controls.NewLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, ioPPI);
            pier.TabType = Controls.TabControlType.LeftTopTabControl;
            pier.CreatedTimeTick = DateTime.Now.Ticks;

            // The command records the tab's index and tag at the time of creation.
            pier.PosInt = this.Items.IndexOf(tbi);
            pier.TabControlID = null;

            pier.TabItemID = tbi.Tag.ToString();
            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(pier);
            Controls.FileCommandStack.IsWorkingOnFiles = false;
        }

        /// <summary>
        /// Appends a tab for id with the given name, skipping an id that is already present. Only
        /// when IsSelected is true does the text get the explicit foreground brush and the tab
        /// become selected, scrolled into view and focused.
        /// </summary>
        public void AddLibUIOnly(string name, string id, bool IsSelected)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] is LeftTopTabItem &&
                    ((this.Items[i] as LeftTopTabItem).Tag != null &&
                    ((this.Items[i] as LeftTopTabItem).Tag.ToString() == id)))
                {
                    return;
                }
            }

            LeftTopTabItem tbi = new LeftTopTabItem();
            tbi.TabItemTextBlock = new TextBlock();
            tbi.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tbi.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tbi.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tbi.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tbi.TabItemTextBlock.FontSize = 10.3;
            
            if (IsSelected)
            {
                BrushConverter bc = new BrushConverter();
                SolidColorBrush ss = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
                ss.Freeze();
                tbi.TabItemTextBlock.Foreground = ss;
            }

            tbi.TabItemTextBlock.Text = name;
            tbi.Header = tbi.TabItemTextBlock;
            tbi.Tag = id;
            tbi.TabItemTextBlock.Name = tbi.Tag.ToString();
            this.Items.Add(tbi);
            
            tbi.IsTabStop = false;
            if (IsSelected)
            {
                this.SelectedItem = tbi;
                var cvt = LeftTopHelper.FindVirtualizingTabPanel(this);
                if (cvt != null)
                {
                    cvt.MakeVisible(tbi, Rect.Empty);
                }

                tbi.Focus();
            }
        }

        /// <summary>
        /// Reorders allLibs.sdf3ersdsd to match the current tab order, dropping entries whose ID
        /// matches no tab. Example: the list [B, A, C] with tabs A, B, C becomes [A, B, C]; an
        /// entry D with no tab is lost. With no tabs, both lists and the selected ID are cleared.
        /// </summary>
        public void UpdateAllLibs()
        {
            List<BookData.sdf3423dsfsd> kl = new List<BookData.sdf3423dsfsd>();
            var allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            if (allLibs == null) return;
            if (WorkingOnData) return;

            if (this.Items.Count == 0)
            {
                allLibs.sdf3ersdsd.Clear();
                allLibs.sdfer3wer.Clear();
                allLibs.sdfsdf32343232sdf32 = null;
                return;
            }

            // Skipped when a selection exists and the number of tabs differs from the number of
            // entries in allLibs.sdfer3wer.
            if (allLibs.sdfsdf32343232sdf32 != null && this.Items.Count != allLibs.sdfer3wer.Count) return;

            for (int i = 0; i < this.Items.Count; i++)
            {
                for (int j = 0; j < allLibs.sdf3ersdsd.Count; j++)
                {
                    if ((this.Items[i] as LeftTopTabItem).Tag != null &&
                        allLibs.sdf3ersdsd[j].ID == (this.Items[i] as LeftTopTabItem).Tag.ToString())
                    {

                        kl.Add(allLibs.sdf3ersdsd[j]);
                        // Removing the matched entry lets a repeated ID in the list pair with a
                        // second tab that has the same tag.
                        allLibs.sdf3ersdsd.RemoveAt(j);
                        break;
                    }
                }
            }

            allLibs.sdf3ersdsd.Clear();
            allLibs.sdf3ersdsd.AddRange(kl);

            allLibs.dsfaszxcv232dsd();

        }

        /// <summary>
        /// Moves the selection by one tab according to the sign of direction, stopping at either
        /// end, then brings the new tab into view and focuses it.
        /// </summary>
        private void shuffSelectedItem(int direction)
        {
            if (direction > 0)
            {
                if (this.SelectedIndex < this.Items.Count - 1)
                {
                    this.SelectedIndex++;
                    var tabItem = this.Items[this.SelectedIndex] as LeftTopTabItem;
                    if (tabItem != null)
                    {
                        var cvt = FindVirtualizingTabPanel(this);
                        if (cvt != null)
                        {
                            cvt.MakeVisible(tabItem, Rect.Empty);
                        }

                        tabItem.Focus();
                    }
                }
            }
            else
            {
                if (this.SelectedIndex > 0)
                {
                    this.SelectedIndex--;
                    var tabItem = this.Items[this.SelectedIndex] as LeftTopTabItem;
                    if (tabItem != null)
                    {
                        var cvt = FindVirtualizingTabPanel(this);
                        if (cvt != null)
                        {
                            cvt.MakeVisible(tabItem, Rect.Empty);
                        }

                        tabItem.Focus();
                    }
                }
            }

        }

        /// <summary>
        /// Items that are already LeftTopTabItem serve as their own containers; any other item gets
        /// a new LeftTopTabItem.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is LeftTopTabItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LeftTopTabItem();
        }

        /// <summary>
        /// Rebuilds the dropdown list each time it opens, with one menu item per tab that holds a
        /// cloned header and icon and is tagged with the tab's index. Cloning is needed because a
        /// WPF element can have only one logical parent, so the tab's own header cannot also sit in
        /// the menu. A non-LeftTopTabItem stops the build at that point.
        /// </summary>
        private void DropdownButton_Checked(object sender, RoutedEventArgs e)
        {
            if (_toggleButton == null) return;

            _toggleButton.ContextMenu.Items.Clear();
            _toggleButton.ContextMenu.Placement = PlacementMode.Left;
            _toggleButton.ContextMenu.VerticalOffset = 18;
            _toggleButton.ContextMenu.HorizontalOffset = 16;

            for (int i = 0; i < this.Items.Count; i++)
            {
                LeftTopTabItem tabItem = this.Items[i] as LeftTopTabItem;

                if (tabItem == null) return;

                object header = CloneElement(tabItem.Header);

                object icon = null;
                if (tabItem.Icon != null)
                {
                    icon = CloneElement(tabItem.Icon);
                }

                MenuItem mi = null;

                if (icon != null)
                {
                    mi = new MenuItem
                    {
                        Header = header,
                        Icon = icon,
                        Tag = i.ToString()
                    };
                }
                else
                {
                    mi = new MenuItem
                    {
                        Header = header,
                        Tag = i.ToString()
                    };
                }


                mi.Click += new RoutedEventHandler(ContextMenuItem_Click);

                _toggleButton.ContextMenu.Items.Add(mi);
            }
        }

        /// <summary>
        /// End and Home pick the last or first tab, and Ctrl+Tab cycles forward to the next
        /// visible, enabled tab, wrapping round. The chosen tab is selected and focused, and the
        /// key counts as handled only if focusing succeeded; otherwise base handling runs.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.Items.Count == 0) return;

            LeftTopTabItem tabItem = null;

            switch (e.Key)
            {
                case Key.End:


                    tabItem = this.Items[this.Items.Count - 1] as LeftTopTabItem;
                    break;

                case Key.Home:
                    tabItem = this.Items[0] as LeftTopTabItem;
                    break;

                case Key.Tab:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                    {
                        int nextItemIndex = this.SelectedIndex;
                        int searchDirection = 1;
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                        {
                            searchDirection = -1;
                        }

                        FrameworkElement prospectiveItem;
                        do
                        {
                            // Example: with 4 tabs and index 3 selected, the next step wraps to 0;
                            // if tab 0 is hidden, the loop moves on to 1.
                            nextItemIndex += searchDirection;
                            if (nextItemIndex < 0)
                            {
                                nextItemIndex = this.Items.Count - 1;
                            }
                            else if (nextItemIndex > this.Items.Count - 1)
                            {
                                nextItemIndex = 0;
                            }

                            prospectiveItem = this.Items[nextItemIndex] as FrameworkElement;
                        } while (prospectiveItem.Visibility != Visibility.Visible || !prospectiveItem.IsEnabled );

                        tabItem = this.Items[nextItemIndex] as LeftTopTabItem;
                    }
                    break;
            }

            var cvt = FindVirtualizingTabPanel(this);
            if (cvt != null && tabItem != null)
            {
                cvt.MakeVisible(tabItem, Rect.Empty);

                this.SelectedItem = tabItem;

                e.Handled = tabItem.Focus();
            }

            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// The menu item's Tag holds the tab index as text, and that tab is selected and brought
        /// into view. Indexes come from the last dropdown build, so they match only while Items has
        /// not changed since.
        /// </summary>
        private void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var source = sender as MenuItem;
            if (source == null) return;

            int i = 0;

            if (Int32.TryParse(source.Tag.ToString(), out i))
            {
                LeftTopTabItem tabItem = this.Items[i] as LeftTopTabItem;
                if (tabItem != null)
                {
                    var cvt = FindVirtualizingTabPanel(this);
                    if (cvt != null)
                    {
                        this.SelectedIndex = i;
                        cvt.MakeVisible(tabItem, Rect.Empty);
                    }
                    tabItem.Focus();

                }
            }
        }


        #endregion



        #region protected functions

     

        /// <summary>
        /// Raises TabItemClosing, lets it cancel the removal, then removes the tab and raises
        /// TabItemClosed. DragStarted uses this to take the dragged tab out before inserting it
        /// again.
        /// </summary>
        internal void RemoveItem(LeftTopTabItem item)
        {
            LeftTopTabItemCancelEventArgs args = new LeftTopTabItemCancelEventArgs(item);

            if (TabItemClosing != null)
            {
                TabItemClosing(item, args);
            }

            if (args.Cancel) return;

            this.Items.Remove(item);

            if (TabItemClosed != null)
            {
                TabItemClosed(this, new LeftTopTabItemEventArgs(item));
            }
        }
        #endregion


        #region static functions
        /// <summary>
        /// Walks up the visual tree starting from the parent of outerDepObj and returns the first
        /// ancestor of type T, or null. The start object itself is not tested.
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;

            if (dObj is T) return dObj as T;

            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                    return dObj as T;
            }

            return null;
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested before its own children are
        /// searched, and the first LeftTopVirtualizingTabPanel found is returned.
        /// </summary>
        public static LeftTopVirtualizingTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            if (visual == null)
            {
                return null;
            }

            int count = VisualTreeHelper.GetChildrenCount(visual);
            for (int i = 0; i < count; i++)
            {
                Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is LeftTopVirtualizingTabPanel)
                    {
                        return child as LeftTopVirtualizingTabPanel;
                    }

                    LeftTopVirtualizingTabPanel panel = FindVirtualizingTabPanel(child);
                    if (panel != null)
                    {
                        return panel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Deep copy made by a round trip through XAML: XamlWriter serializes the element and
        /// XamlReader builds a new one. Handlers attached in code are not carried over.
        /// </summary>
        public static object CloneElement(object elementToClone)
        {
            return XamlReader.Load(new XmlTextReader(new StringReader(XamlWriter.Save(elementToClone))));
        }

        #endregion





        #region helper

        /// <summary>
        /// Applies a rename typed into lti's text block. The block is found by lti's tag, shortened
        /// if too long, and made unique against existing names. The name is then written to the
        /// matching entry and to allLibs.sdf3ersdsd, and a RenameLibCommandItem with the old and
        /// new names is enqueued.
        /// </summary>
        public void UpdateSelectedItemName(string OldName, LeftTopTabItem lti)
        {
            TextBlock ti = UIChildFinder.FindChild(lti, lti.Tag.ToString()) as TextBlock;
            var allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            if (allLibs == null) return;

            // currentorigname holds the distinct sdf3423dsfsdf values of all entries, which
            // FindNextName checks the new text against.
            List<string> currentorigname = new List<string>();
            for (int j = 0; j < allLibs.sdfer3wer.Count; j++)
            {
                if (!currentorigname.Contains(allLibs.sdfer3wer[j].sdf3423dsfsdf))
                {
                    currentorigname.Add(allLibs.sdfer3wer[j].sdf3423dsfsdf);
                }
            }

            // A long name keeps its first MAX_NAME_LENGTH minus 20 characters, then three dots,
            // then its last 17 characters. If MAX_NAME_LENGTH were 100, a 150 character name would
            // become 80 + 3 + 17 = 100 characters.
            if (ti.Text.Length > Utilities.Utilities.MAX_NAME_LENGTH)
            {
                ti.Text = ti.Text.Substring(0, Utilities.Utilities.MAX_NAME_LENGTH - 20) + "..." + ti.Text.Substring(ti.Text.Length - 17, 17);
            }

            ti.Text = Utilities.Utilities.FindNextName(ti.Text, currentorigname);

            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == lti.Tag.ToString())
                {
                    // When the entry's sdfsdfsd flag is false, kjfgh34fgdhhgf is called on it
                    // before the name is changed.
                    if (!allLibs.sdfer3wer[i].sdfsdfsd)
                    {
                        allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    }
                    allLibs.sdfer3wer[i].sdf3423dsfsdf = ti.Text;
                    allLibs.sdfer3wer[i].rte4rtertre();

                    Controls.FileCommandStack.IsWorkingOnFiles = true;
                    Controls.RenameLibCommandItem eee = new Controls.RenameLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack);
                    eee.TabType = Controls.TabControlType.LeftTopTabControl;
                    eee.CreatedTimeTick = DateTime.Now.Ticks;

                    eee.LibID = lti.Tag.ToString();
                    eee.RenamedName = ti.Text;

                    if (string.IsNullOrEmpty(OldName))
                    {
                        // An empty or null old name is stored as a single space.
                        eee.OrigName = " ";
                    }
                    else
                    {
                        eee.OrigName = OldName;
                    }

                    if (this.Tag != null)
                    {
                        eee.TabControlID = this.Tag.ToString();
                    }

                    if (lti.Tag != null)
                    {
                        eee.TabItemID = lti.Tag.ToString();
                    }

                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(eee);
                    Controls.FileCommandStack.IsWorkingOnFiles = false;
                    break;
                }
            }

            // The matching entry in allLibs.sdf3ersdsd gets the new name too.
            for (int i = 0; i < allLibs.sdf3ersdsd.Count; i++)
            {
                if (allLibs.sdf3ersdsd[i].ID == lti.Tag.ToString())
                {
                    allLibs.sdf3ersdsd[i].Name = ti.Text;
                    break;
                }
            }

            allLibs.dsfaszxcv232dsd();
        }

        /// <summary>
        /// Depth-first search by Name, starting with obj itself; returns the first match or null.
        /// </summary>
        private FrameworkElement FindElement(FrameworkElement obj, string name)
        {
            if (obj != null)
            {
                FrameworkElement element = obj;
                if (obj.Name.Equals(name))
                    return obj;

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                {
                    FrameworkElement child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                    if (child != null && child.Name.Equals(name))
                    {
                        return child;
                    }
                    if (child != null)
                    {
                        FrameworkElement subChild = FindElement(child, name);
                        if (subChild != null)
                        {
                            return subChild;
                        }
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
