/*
 * Provides the left-hand tab strip as a WPF TabControl. It finds its template panel and the
 * up/down repeat buttons, wires mouse, keyboard, focus and drag handlers, and hands books to a
 * static list while the pointer is over it. Loaded calls SetUp, which copies allControls and
 * allLibs from the main window and attaches the handlers. MouseEnter creates or restarts a
 * 0.3-second DispatcherTimer, and each Tick passes at most one not-yet-listed book onward.
 * ReSetLeftTabItems rebuilds the items of whichever instance carries a given library ID in its
 * Tag, then clears the shared multi-selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Documents;
using SyleVia.Controls;
using SyleVia.BookData;

namespace SyleVia.Tab.Left
{
    [TemplatePart(Name = "PART_LeftTabRepeatRight", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_LeftScrollViewer", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_LeftTabRepeatLeft", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_NewLeftTabButton", Type = typeof(ButtonBase))]
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// SetUp and MouseEnter enable these buttons and recolour their arrow paths; both methods
        /// return early while either button is null.
        /// </summary>
        public RepeatButton repeatUp = null;
        public RepeatButton repeatDown = null;
        public bool showTips;// if items can fit in area, not show tips

        /// <summary>
        /// Holds the item that was selected when SetUp ran.
        /// </summary>
        LeftTabItem prevTabItem = null;
        /// <summary>
        /// Copied from the main window in SetUp. ReSetLeftTabItems reads it again on every call, so
        /// a stale copy here does not affect that method.
        /// </summary>
        public fdserwezdsfe allControls = null;
        public adsdsae21q323 allLibs = null;
        /// <summary>
        /// Set true just before Items is cleared or rebuilt in bulk, and set false once the rebuild
        /// is done.
        /// </summary>
        public bool IsWorkingOnData = false;
        /// <summary>
        /// These copy/cut fields are static, so every LeftTabControl instance shares one clipboard
        /// state.
        /// </summary>
        public static string CopiedLibID = null; public static string CutLibID = null;
        public static List<string> ToBeCopiedList = new List<string>(); public static List<string> ToBeCutList = new List<string>();
        public static bool IsThereACopy = false; public static bool IsThereACut = false;
        /// <summary>
        /// Identifies this control to TabInfo as the LeftTabControl kind.
        /// </summary>
        public TabInfo MyTabInfo = new TabInfo(SyleVia.Controls.TabControlType.LeftTabControl);
        public List<string> ToBeHighLightItemList = new List<string>();
        public bool IsWorkingOnBackgroundUI = false;
        /// <summary>
        /// Stays null until the first MouseEnter. It is stopped on MouseLeave, when the control is
        /// hidden, and by Tick itself when it has nothing to hand off.
        /// </summary>
        public DispatcherTimer LoadFirstPageImageTimer = null;
        /// <summary>
        /// Both workers are released in Dispose(bool) whenever they are non-null.
        /// </summary>
        private BackgroundWorker CutAndPasteDirectoryBackgroundWorker = null;
        private BackgroundWorker MoveDirectoryBackgroundWorker = null;
        /// <summary>
        /// Static and shared, so it records which kind of tab control last took focus by mouse.
        /// This control writes "Left" in PreviewMouseDown.
        /// </summary>
        public static string PrevTab = null;
        /// <summary>
        /// IsKeying is static. PreviewMouseDown clears it along with the IsKeying flags of the
        /// other tab control types.
        /// </summary>
        private long PrevTime = 0; public static bool IsKeying = false;

        /// <summary>
        /// Disposes whichever background workers exist. The disposing flag is not consulted, so the
        /// finalizer path does the same work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (CutAndPasteDirectoryBackgroundWorker != null)
            {
                CutAndPasteDirectoryBackgroundWorker.Dispose();
            }
            if (MoveDirectoryBackgroundWorker != null)
            {
                MoveDirectoryBackgroundWorker.Dispose();
            }
        }

        /// <summary>
        /// SuppressFinalize stops the finalizer from running Dispose(false) again after an explicit
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose() was never called, because Dispose() suppresses finalization.
        /// </summary>
        ~LeftTabControl()
        {
            Dispose(false);

        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF apply the theme style keyed by LeftTabControl
        /// instead of TabControl's. That style's template supplies the PART_ elements SetUp looks
        /// up.
        /// </summary>
        static LeftTabControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LeftTabControl), new FrameworkPropertyMetadata(typeof(LeftTabControl)));

         
        }

        /// <summary>
        /// Only SelectionChanged and Loaded are wired here. All other handlers need the applied
        /// template, so they wait for SetUp.
        /// </summary>
        public LeftTabControl()
        {
            this.SelectionChanged += new SelectionChangedEventHandler(LeftTabControl_SelectionChanged);
            this.Loaded += new RoutedEventHandler(LeftTabControl_Loaded);
        }

        /// <summary>
        /// Loaded can fire more than once, for example when the control is re-added to the visual
        /// tree, so the handler is removed before it is added to avoid double subscription.
        /// </summary>
        void LeftTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusVisualStyle = null;
            SetUp();

            this.MouseLeave -= new MouseEventHandler(LeftTabControl_MouseLeave);
            this.MouseLeave += new MouseEventHandler(LeftTabControl_MouseLeave);
        }



        /// <summary>
        /// Stopping the timer here limits book hand-off to the time the pointer is over the strip.
        /// MouseEnter starts it again.
        /// </summary>
        void LeftTabControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (LoadFirstPageImageTimer != null)
            {
                LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// Returns true only if the control is visible and under the mouse, and either its own
        /// timer is enabled or some visible, hovered LeftTabItem with a non-null Tag has an enabled
        /// LoadBookTimer. Example: the control is hovered, its own timer is stopped, and item 3 is
        /// hovered with LoadBookTimer running, so the result is true. If the pointer has left the
        /// control, the result is false even though that item's timer is still running.
        /// </summary>
        public bool IsTimerWorking
        {
            get
            {
                bool IsAnyTimerWorking = false;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i] != null && this.Items[i] is LeftTabItem && (this.Items[i] as LeftTabItem).Tag != null && (this.Items[i] as LeftTabItem).IsVisible && (this.Items[i] as LeftTabItem).IsMouseOver && (this.Items[i] as LeftTabItem).LoadBookTimer != null && (this.Items[i] as LeftTabItem).LoadBookTimer.IsEnabled)
                    {
                        IsAnyTimerWorking = true;
                        break;
                    }
                }

                if (this.IsVisible && this.IsMouseOver)
                {
                    if ((LoadFirstPageImageTimer != null && LoadFirstPageImageTimer.IsEnabled) || IsAnyTimerWorking)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false when the control is hidden or has no items. Otherwise it returns true if
        /// the control itself or any item that is a FrameworkElement reports IsMouseOver. Items
        /// that are not FrameworkElements are skipped.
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

        /// <summary>
        /// Copies a context menu's visibility into the static mainWindow.sdfikioeorowe flag: true
        /// while the menu is shown, false once it hides.
        /// </summary>
        void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ContextMenu)
            {
                ContextMenu cm = sender as ContextMenu;
                if (cm != null)
                {
                    if (cm.IsVisible)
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
        /// Safe to call again, because every handler is removed before it is added. If the template
        /// has no PART_LeftTabPanel, the method returns before any handler is wired or any button
        /// state is set.
        /// </summary>
        public void SetUp()
        {
            if (System.Windows.Application.Current.MainWindow is mainWindow)
            {
                allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
            }

            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            prevTabItem = this.SelectedItem as LeftTabItem;
            VirtualizingLeftTabPanel panel = this.Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;

            if (panel == null)
            {
                return;
            }

            if (panel != null)
            {
                // showTips is the inverse of the panel's fitChildrenNoReSizing flag.
                showTips = !panel.fitChildrenNoReSizing;
            }

            panel.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown); panel.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp); panel.PreviewMouseMove -= new MouseEventHandler(sv_PreviewMouseMove);
            panel.PreviewDrop -= new DragEventHandler(sv_PreviewDrop); panel.PreviewDragEnter -= new DragEventHandler(sv_PreviewDragEnter); panel.PreviewDragLeave -= new DragEventHandler(sv_PreviewDragLeave); panel.PreviewDragOver -= new DragEventHandler(sv_PreviewDragOver);
            this.PreviewKeyDown -= new KeyEventHandler(LeftTabControl_PreviewKeyDown); this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(LeftTabControl_PreviewMouseLeftButtonDown); this.LostFocus -= new RoutedEventHandler(LeftTabControl_LostFocus);
            this.PreviewMouseRightButtonUp -= new MouseButtonEventHandler(LeftTabControl_PreviewMouseRightButtonUp); this.PreviewMouseDown -= new MouseButtonEventHandler(LeftTabControl_PreviewMouseDown);
            this.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(LeftTabControl_IsEnabledChanged); this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(LeftTabControl_IsVisibleChanged); this.MouseEnter -= new MouseEventHandler(LeftTabControl_MouseEnter);
            // IsTabStop=false keeps the strip out of Tab-key navigation, while Focusable=true
            // still lets PreviewMouseDown give it keyboard focus.
            this.Focusable = true; this.IsTabStop = false; panel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonDown);
            panel.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(sv_PreviewMouseLeftButtonUp); panel.PreviewMouseMove += new MouseEventHandler(sv_PreviewMouseMove);
            panel.PreviewDrop += new DragEventHandler(sv_PreviewDrop); panel.PreviewDragEnter += new DragEventHandler(sv_PreviewDragEnter); panel.PreviewDragLeave +=
            new DragEventHandler(sv_PreviewDragLeave); panel.PreviewDragOver += new DragEventHandler(sv_PreviewDragOver);
            this.AllowDrop = true; this.PreviewKeyDown += new KeyEventHandler(LeftTabControl_PreviewKeyDown);

            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(LeftTabControl_PreviewMouseLeftButtonDown);




            this.LostFocus += new RoutedEventHandler(LeftTabControl_LostFocus);


            this.PreviewMouseRightButtonUp += new MouseButtonEventHandler(LeftTabControl_PreviewMouseRightButtonUp);

            this.PreviewMouseDown += new MouseButtonEventHandler(LeftTabControl_PreviewMouseDown);
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(LeftTabControl_IsEnabledChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(LeftTabControl_IsVisibleChanged);

            this.MouseEnter += new MouseEventHandler(LeftTabControl_MouseEnter);

            // Example with 5 items: SelectedIndex 4 disables down and enables up, and
            // SelectedIndex 0 does the reverse. With no items, SelectedIndex is -1. The first test
            // matches because Count-1 is also -1, the second does not, and the Count==0 line then
            // disables both buttons.
            if (repeatDown == null || repeatUp == null)
            {
                return;
            }

            repeatUp.IsEnabled = true; repeatDown.IsEnabled = true;
            if (this.SelectedIndex == this.Items.Count - 1) { repeatDown.IsEnabled = false; } else { repeatDown.IsEnabled = true; }
            if (this.SelectedIndex == 0) { repeatUp.IsEnabled = false; } else { repeatUp.IsEnabled = true; }
            if (this.Items.Count == 0) { repeatUp.IsEnabled = false; repeatDown.IsEnabled = false; }

            // Enabled arrows are painted #D9D9D9 and disabled ones #ACACAC. Each brush is frozen
            // so it becomes immutable. If the named Path is not found, the arrow keeps its current
            // colours.
            if (repeatUp.IsEnabled)
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#D9D9D9");
                    br.Freeze();
                    path.Stroke = br;
                    path.Fill = br;
                }
            }
            else
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#ACACAC");
                    br.Freeze();
                    path.Fill = br;
                    path.Stroke = br;
                }
            }

            if (repeatDown.IsEnabled)
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#D9D9D9");
                    br.Freeze();
                    path.Stroke = br;
                    path.Fill = br;
                }
            }
            else
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#ACACAC");
                    br.Freeze();
                    path.Fill = br;
                    path.Stroke = br;
                }
            }
        }

        /// <summary>
        /// Each guard that returns without stopping the timer is retried on the next tick. These
        /// cover: the control hidden or not hovered, the license window open, any item's
        /// LoadBookTimer running, or the main window's IsSkipTimer set.
        /// </summary>
        void LoadFirstPageImageTimer_Tick(object sender, EventArgs e)
        {
            if (!this.IsVisible || !this.IsMouseOver)
            {
                return;
            }

            if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }


            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] != null && this.Items[i] is LeftTabItem && (this.Items[i] as LeftTabItem).Tag != null && (this.Items[i] as LeftTabItem).IsVisible && (this.Items[i] as LeftTabItem).IsMouseOver && (this.Items[i] as LeftTabItem).LoadBookTimer != null && (this.Items[i] as LeftTabItem).LoadBookTimer.IsEnabled)
                {
                    return;
                }
            }

            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
                return;
            }

            if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null)
            {
                adsdsae21q323 myLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                if (myLibs != null && myLibs.dsfoo32ro32o90s3 != null && myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    drfreew lib = myLibs.dsfoo32ro32o90s3;
                    List<dfsdfderew> libBooks = lib.dsfsdfs33qdcgdfds.fgh5465967hhj445();
                    // An empty top category has nothing to preload, so the timer stops instead of
                    // ticking every 0.3 seconds.
                    if (libBooks.Count == 0)
                    {
                        LoadFirstPageImageTimer.Stop();
                        return;
                    }

                    bool bLoad = false;
                    // Books are scanned only when this control's Tag equals the library's
                    // dsfsfsdf. Otherwise bLoad stays false and the timer is stopped below.
                    if (this.Tag != null && this.Tag.ToString() == lib.dsfsfsdf)
                    {
                        for (int i = 0; i < libBooks.Count; i++)
                        {
                            if (libBooks[i] != null)
                            {
                                dfsdfderew matchBook = libBooks[i];
                                // A book is a candidate only if all three of its flags are false.
                                // The first candidate whose dsf3r3d is not yet in the static list
                                // is passed on, and the loop ends, so at most one book goes per
                                // tick. Example: A has a flag set, B is already listed, and C is
                                // neither, so C is passed and the timer keeps running.
                                if (!matchBook.fgh5776gf33 && !matchBook.fghfdg54645ghfg && !matchBook.hjhgfu7yu)
                                {
                                    bool bfound = false;
                                    for (int j = 0; j < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count; j++)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[j].dsf3r3d == matchBook.dsf3r3d)
                                        {
                                            bfound = true;
                                            break;
                                        }
                                    }

                                    if (!bfound)
                                    {
                                        bLoad = true;
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsijj3u9843989dsjikj34u99sfd3(matchBook);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Reached with bLoad false when every candidate is already listed or no book
                    // qualifies. Stopping here ends the polling until the next MouseEnter.
                    if (!bLoad && LoadFirstPageImageTimer != null)
                    {
                        LoadFirstPageImageTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Stops the timer whenever the control becomes hidden. Showing the control again does not
        /// restart it; only MouseEnter does.
        /// </summary>
        void LeftTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsVisible && LoadFirstPageImageTimer != null)
            {
                LoadFirstPageImageTimer.Stop();
            }
        }

        /// <summary>
        /// The timer is created lazily on the first entry and started immediately. On later entries
        /// it is restarted only if it is stopped.
        /// </summary>
        void LeftTabControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (LoadFirstPageImageTimer == null)
            {
                LoadFirstPageImageTimer = new DispatcherTimer();
                LoadFirstPageImageTimer.Interval = TimeSpan.FromSeconds(0.3);
                LoadFirstPageImageTimer.Tick += new EventHandler(LoadFirstPageImageTimer_Tick);
                LoadFirstPageImageTimer.Start();
            }

            if (LoadFirstPageImageTimer != null && !LoadFirstPageImageTimer.IsEnabled)
            {
                LoadFirstPageImageTimer.Start();
            }





            if (repeatDown == null || repeatUp == null)
            {
                return;
            }

            // The repeat buttons are refreshed here only when both are disabled. If either is
            // enabled, their current state is kept. The refresh repeats SetUp's index and colour
            // rules.
            if (repeatDown.IsEnabled || repeatUp.IsEnabled)
            {
                return;
            }

            repeatUp.IsEnabled = true; repeatDown.IsEnabled = true;
            if (this.SelectedIndex == this.Items.Count - 1) { repeatDown.IsEnabled = false; } else { repeatDown.IsEnabled = true; }
            if (this.SelectedIndex == 0) { repeatUp.IsEnabled = false; } else { repeatUp.IsEnabled = true; }
            if (this.Items.Count == 0) { repeatUp.IsEnabled = false; repeatDown.IsEnabled = false; }

            if (repeatUp.IsEnabled)
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#D9D9D9");
                    br.Freeze();
                    path.Stroke = br;
                    path.Fill = br;
                }
            }
            else
            {
                Path path = repeatUp.FindName("UpRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#ACACAC");
                    br.Freeze();
                    path.Fill = br;
                    path.Stroke = br;
                }
            }

            if (repeatDown.IsEnabled)
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#D9D9D9");
                    br.Freeze();
                    path.Stroke = br;
                    path.Fill = br;
                }
            }
            else
            {
                Path path = repeatDown.FindName("DownRepeatPath") as Path;
                if (path != null)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#ACACAC");
                    br.Freeze();
                    path.Fill = br;
                    path.Stroke = br;
                }
            }
        }

        /// <summary>
        /// When the control is disabled with a multi-selection pending, the list is rebuilt, which
        /// drops that selection. When it is re-enabled and the library data in allLibs is gone, the
        /// control empties itself and clears Tag so it is no longer tied to any library. This
        /// branch assumes SetUp has already filled allLibs.
        /// </summary>
        void LeftTabControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsEnabled)
            {
                if (LeftTabItem.MultiSelectedLeftItem.Count > 0 && this.Tag != null)
                {
                    ReSetLeftTabItems(this.Tag.ToString());
                }
            }
            else
            {
                if (allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null)
                {
                    if (this.Tag != null)
                    {
                        this.IsWorkingOnData = true;
                        this.Items.Clear();
                        this.IsWorkingOnData = false;
                        this.Tag = null;
                    }
                }
            }
        }


        /// <summary>
        /// A click inside the header's TextBox named AdornedTextBox gives that box keyboard focus
        /// and sets KeyFocus to None, then returns without touching the other editing flags. Any
        /// other click claims key focus for this control and clears the editing and keying flags of
        /// every tab control type, so that later keystrokes reach this strip.
        /// </summary>
        void LeftTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement ele = e.OriginalSource as FrameworkElement;
            if (ele != null)
            {
                TextBox tabheaderTextbox = FindParentControl<TextBox>(ele);
                if (tabheaderTextbox != null && tabheaderTextbox.Name == "AdornedTextBox")
                {
                    tabheaderTextbox.Focus();
                    Keyboard.Focus(tabheaderTextbox);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                    return;
                }
            }

            mainWindow.KeyFocus = FocusTarget.LeftTabControl;
            mainWindow.IsFirstTimeKeyDown = false;
            PrevTab = "Left";
            this.Focus();
            Keyboard.Focus(this);

            SyleVia.Interface.Tab.CustomTabItem.IsEditingText = false;
            SyleVia.Tab.Right.RightTabItem.IsEditingText = false;
            SyleVia.Interface.LeftTopTab.LeftTopTabItem.IsEditingText = false;

            SyleVia.Interface.LeftTopTab.LeftTopTabControl.IsKeying = false;

            IsKeying = false;

            SyleVia.Interface.Tab.CustomTabControl.IsKeying = false;
            SyleVia.Tab.Right.RightTabControl.IsKeying = false;
        }

        /// <summary>
        /// With no multi-selection there is nothing to undo. While the pointer is over any item,
        /// focus loss is treated as part of a click on the strip and the selection is kept. The
        /// list is rebuilt only when the pointer is outside every item and Tag is set.
        /// </summary>
        void LeftTabControl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (LeftTabItem.MultiSelectedLeftItem != null && LeftTabItem.MultiSelectedLeftItem.Count == 0)
            {
                return;
            }

            int index = this.SelectedIndex;
            if (index >= 0 && index < this.Items.Count)
            {
                if (index + 1 < this.Items.Count && (this.Items[index + 1] as LeftTabItem).IsMouseOver)
                {
                    return;
                }

                if (index >= 0 && index < this.Items.Count && (this.Items[index] as LeftTabItem).IsMouseOver)
                {
                    return;
                }

                if (index - 1 >= 0 && index - 1 < this.Items.Count && (this.Items[index - 1] as LeftTabItem).IsMouseOver)
                {
                    return;
                }
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] as LeftTabItem).IsMouseOver)
                {
                    return;
                }
            }

            if (this.Tag != null)
            {
                ReSetLeftTabItems(this.Tag.ToString());
            }
        }


        /// <summary>
        /// The control to rebuild is looked up by Tag in allControls.sfsf3werwerew, so it may be a
        /// different instance from this one. Early returns leave the multi-selection intact: an
        /// empty selection, a null allControls, or no control with a matching Tag.
        /// </summary>
        public void ReSetLeftTabItems(string ResetLibID)
        {
            if (LeftTabItem.MultiSelectedLeftItem.Count == 0)
            {
                return;
            }

            this.allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
            if (this.allControls == null)
            {
                return;
            }

            LeftTabControl leftTabControl = null;
            for (int i = 0; i < this.allControls.sfsf3werwerew.Count; i++)
            {
                if (this.allControls.sfsf3werwerew[i].Tag != null && this.allControls.sfsf3werwerew[i].Tag.ToString() == ResetLibID)
                {
                    leftTabControl = this.allControls.sfsf3werwerew[i];
                    break;
                }
            }

            if (leftTabControl == null)
            {
                return;
            }

            // The target is cleared before allLibs is checked. If no entry in sdfer3wer matches
            // ResetLibID, the control stays empty, but IsWorkingOnData is still reset and the
            // selection cleared.
            leftTabControl.IsWorkingOnData = true;
            leftTabControl.Items.Clear();

            if (this.allLibs == null)
            {
                this.allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
            }

            if (allLibs == null)
            {
                return;
            }

            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
            {
                if (allLibs.sdfer3wer[i].dsfsfsdf == ResetLibID)
                {
                    // kjfgh34fgdhhgf is called on the matched library before its sdf3423dsfgefs
                    // list is read.
                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf3423dsfgefs.Count; j++)
                    {
                        string pdfTitle = allLibs.sdfer3wer[i].sdf3423dsfgefs[j].Name;
                        string pdfID = allLibs.sdfer3wer[i].sdf3423dsfgefs[j].ID;
                        // Passes true only for the entry whose ID equals the library's
                        // y4543dsfs3432dfd. Example: IDs "a", "b", "c" with y4543dsfs3432dfd equal
                        // to "b" add three items, and only the second gets true.
                        if (pdfID == allLibs.sdfer3wer[i].y4543dsfs3432dfd)
                        {
                            leftTabControl.AddNewUIOnlyLeftTabItem(pdfTitle, pdfID, true);
                        }
                        else
                        {
                            leftTabControl.AddNewUIOnlyLeftTabItem(pdfTitle, pdfID, false);
                        }
                    }
                    break;
                }
            }

            leftTabControl.IsWorkingOnData = false;
            // Clearing the shared selection here makes repeated ReSetLeftTabItems calls no-ops,
            // through the Count==0 check at the top, until a new multi-selection is made.
            LeftTabItem.MultiSelectedLeftItem.Clear();
        }

        #region Dependency

        /// <summary>
        /// Each size limit registers its own coerce callback and the shared OnMinMaxChanged
        /// callback. The defaults are a minimum of 10 wide by 18 high and no maximum in either
        /// direction.
        /// </summary>
        public static readonly DependencyProperty TabItemMinWidthProperty =
            DependencyProperty.Register("TabItemMinWidth",
            typeof(double), typeof(LeftTabControl),
            new FrameworkPropertyMetadata(10.0, new PropertyChangedCallback(OnMinMaxChanged),
            new CoerceValueCallback(CoerceMinWidth)));
        public static readonly DependencyProperty TabItemMinHeightProperty =
            DependencyProperty.Register("TabItemMinHeight",
            typeof(double), typeof(LeftTabControl),
            new FrameworkPropertyMetadata(18.0, new PropertyChangedCallback(OnMinMaxChanged),
            new CoerceValueCallback(CoerceMinHeight)));
        public static readonly DependencyProperty TabItemMaxWidthProperty =
            DependencyProperty.Register("TabItemMaxWidth",
            typeof(double), typeof(LeftTabControl),
            new FrameworkPropertyMetadata(double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged),
            new CoerceValueCallback(CoerceMaxWidth)));
        public static readonly DependencyProperty TabItemMaxHeightProperty =
            DependencyProperty.Register("TabItemMaxHeight",
            typeof(double), typeof(LeftTabControl),
            new FrameworkPropertyMetadata(double.PositiveInfinity, new PropertyChangedCallback(OnMinMaxChanged),
            new CoerceValueCallback(CoerceMaxHeight)));

        #endregion

        #region events
        /// <summary>
        /// Each event carries a LeftTabItemEventArgs, except TabItemClosing, which uses a
        /// cancelable LeftTabItemCancelEventArgs.
        /// </summary>
        public event EventHandler<LeftTabItemEventArgs> TabItemAdded;
        public event EventHandler<LeftTabItemCancelEventArgs> TabItemClosing;
        public event EventHandler<LeftTabItemEventArgs> TabItemClosed;
        public event EventHandler<LeftTabItemEventArgs> TabItemChanged;
        #endregion
        #region 拖拽

        /// <summary>
        /// 存储拖拽元素
        /// </summary>
        private FrameworkElement _dragElement;
        /// <summary>
        /// 鼠标开始拖拽位置（用于确定是否达到拖拽临界值）
        /// </summary>
        private Point _startPoint;

        /// <summary>
        /// Drag state fields, alongside _dragElement and _startPoint above.
        /// </summary>
        private bool _isMouseDown;
        /// <summary>
        /// 只允许一个拖拽
        /// </summary>
        private bool OnlyOneDragAllow;
        /// <summary>
        /// This preview adorner uses the left-side adorner type, while _adorner below uses the
        /// right tab control's RightTabItemPreviewAdorner type.
        /// </summary>
        private LeftCustomTabItemPreviewAdorner _TopItemAdorner;

        //拖拽源预览
        private AdornerLayer _adornerLayer;
        //插入点预览layer
        private SyleVia.Tab.Right.RightTabItemPreviewAdorner _adorner;


        #endregion
    }
}
