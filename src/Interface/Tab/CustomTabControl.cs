/*
 * Extends the WPF TabControl with four tab-size limit dependency properties, attaches mouse,
 * keyboard, focus and drag-and-drop handlers once the template is loaded, and runs a hover-driven
 * DispatcherTimer that hands at most one pending entry per tick to a static method on dfsdfderew.
 * Loaded and IsEnabledChanged copy allControls and allLibs from the main window, and later
 * handlers such as the timer tick and the right-click menu read that data. Cut and copy state
 * lives in static fields shared by every instance. The right-click handler clears that state
 * together with the matching state of LeftTabControl and RightTabControl whenever the clipboard
 * holds files. Dispose releases whichever of the two background workers exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Xml.Serialization;
using SyleVia.Resources.Languages;
using SyleVia;
using SyleVia.BookData;

using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.Interface.LeftTopTab;
using SyleVia.Controls;

using System.Security.Cryptography;

using System.Printing;
using System.ComponentModel;
using Lucene.Net;
using Lucene.Net.Support;

using System.Windows.Threading;

using SyleVia.Tab;

namespace SyleVia.Interface.Tab {
    public partial class CustomTabControl : TabControl, IDisposable {
        /// <summary>
        /// Registers the four size limits with defaults of 90 and 15 for the minimums and positive
        /// infinity for the maximums. All four share the OnMinMaxChanged callback, and each has its
        /// own coerce callback.
        /// </summary>
        static CustomTabControl() {
            TabItemMinWidthProperty = DependencyProperty.Register("TabItemMinWidth",
                typeof(double), typeof(CustomTabControl),
                    new FrameworkPropertyMetadata(90.0,
                        OnMinMaxChanged, CoerceMinWidth));

            TabItemMinHeightProperty = DependencyProperty.Register("TabItemMinHeight",
                typeof(double), typeof(CustomTabControl),
                    new FrameworkPropertyMetadata(15.0,
                        OnMinMaxChanged, CoerceMinHeight));

            TabItemMaxWidthProperty = DependencyProperty.Register("TabItemMaxWidth",
                typeof(double), typeof(CustomTabControl),
                    new FrameworkPropertyMetadata(Double.PositiveInfinity,
                        OnMinMaxChanged, CoerceMaxWidth));

            TabItemMaxHeightProperty = DependencyProperty.Register("TabItemMaxHeight",
                typeof(double), typeof(CustomTabControl),
                    new FrameworkPropertyMetadata(Double.PositiveInfinity,
                        OnMinMaxChanged, CoerceMaxHeight));

            // Without this override the control would keep TabControl's default style key, so the
            // theme style keyed by CustomTabControl would not be applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTabControl),
                new FrameworkPropertyMetadata(typeof(CustomTabControl)));



        }

        public TabInfo MyTabInfo = new TabInfo(TabControlType.CustomTabControl);


        #region Free Drag & Drop
        private CustomVirtualizingTabPanel cvt;
        Grid gd;
        private ToggleButton _toggleButton;
        public RepeatButton repeatLeft = null;
        public RepeatButton repeatRight = null;
        ScrollViewer scrollViewer;
        public bool showTips = false;
        CustomTabItem prevTabItem;

        public List<string> ToBeHighLightItemList = new List<string>();

        /// <summary>
        /// Both handlers are attached before any template exists. Making the control a focus scope
        /// gives it its own logical focus, separate from the rest of the window.
        /// </summary>
        public CustomTabControl() {
            this.SelectionChanged += CustomTabControl_SelectionChanged;
            this.Loaded += CustomTabControl_Loaded;
            this.Focusable = true;
            FocusManager.SetIsFocusScope(this, true);
        }

        /// <summary>
        /// Set to true only for the duration of the Items.Clear call in IsEnabledChanged, so other
        /// code can check it while that clear is running.
        /// </summary>
        public bool IsWorkingOnData = false;

        /// <summary>
        /// Loaded can fire again each time the control rejoins the visual tree, which is why every
        /// subscription below is removed before it is added.
        /// </summary>
        void CustomTabControl_Loaded(object sender, RoutedEventArgs e) {

            this.FocusVisualStyle = null;
            // Is null when nothing is selected or when the selected item is not a CustomTabItem.
            prevTabItem = this.SelectedItem as CustomTabItem;

            // The repeat buttons are public fields filled in from outside. If either is still
            // null, the handler returns here, and all the event wiring further down is skipped for
            // this load.
            if (repeatRight == null || repeatLeft == null)
                return;

            // With 5 items and SelectedIndex 4, the right button is disabled. With no items,
            // SelectedIndex -1 equals Count - 1 (also -1), so the right button is disabled here as
            // well.
            if (this.SelectedIndex == this.Items.Count - 1)
                repeatRight.IsEnabled = false;
            else
                repeatRight.IsEnabled = true;

            if (this.SelectedIndex == 0)
                repeatLeft.IsEnabled = false;
            else
                repeatLeft.IsEnabled = true;

            // For an empty control, the index checks above disable only the right button (-1 is
            // not 0, so the left stays enabled). This block turns both off.
            if (this.Items.Count == 0) {
                repeatLeft.IsEnabled = false;
                repeatRight.IsEnabled = false;
            }

            // An enabled arrow is drawn in #D9D9D9 and a disabled one in #ACACAC. If the named
            // path is not found, the colour is left unchanged. Freezing the brush makes it
            // read-only and skips WPF change tracking.
            if (repeatLeft.IsEnabled) {
                Path repeatButtonLeftPath = repeatLeft.FindName("LeftRepeatPath") as Path;
                if (repeatButtonLeftPath != null) {
                    BrushConverter bc = new BrushConverter();
                    System.Windows.Media.SolidColorBrush colorBrush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    colorBrush.Freeze();
                    repeatButtonLeftPath.Stroke = colorBrush;
                    repeatButtonLeftPath.Fill = colorBrush;
                }
            }
            else {
                Path repeatButtonLeftPath = repeatLeft.FindName("LeftRepeatPath") as Path;
                if (repeatButtonLeftPath != null) {
                    BrushConverter bc = new BrushConverter();
                    System.Windows.Media.SolidColorBrush colorBrush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    colorBrush.Freeze();
                    repeatButtonLeftPath.Fill = colorBrush;
                    repeatButtonLeftPath.Stroke = colorBrush;
                }
            }

            // Does the same for the right button, looking up its path by the name RightRepeatPath.
            if (repeatRight.IsEnabled) {
                Path repeatButtonLeftPath = repeatRight.FindName("RightRepeatPath") as Path;
                if (repeatButtonLeftPath != null) {
                    BrushConverter bc = new BrushConverter();
                    System.Windows.Media.SolidColorBrush colorBrush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#D9D9D9");
                    colorBrush.Freeze();
                    repeatButtonLeftPath.Stroke = colorBrush;
                    repeatButtonLeftPath.Fill = colorBrush;
                }
            }
            else {
                Path repeatButtonLeftPath = repeatRight.FindName("RightRepeatPath") as Path;
                if (repeatButtonLeftPath != null) {
                    BrushConverter bc = new BrushConverter();
                    System.Windows.Media.SolidColorBrush colorBrush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#ACACAC");
                    colorBrush.Freeze();
                    repeatButtonLeftPath.Fill = colorBrush;
                    repeatButtonLeftPath.Stroke = colorBrush;
                }
            }

            // If the main window is some other type, both cached references keep whatever values
            // they already had.
            if (Application.Current.MainWindow is mainWindow) {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }


            // A local variable that shadows the cvt field; the handlers below are attached to it
            // only when it is not null.
            CustomVirtualizingTabPanel cvt = this.Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
            // showTips is the inverse of the panel's fitChildrenNoReSizing flag. It stays
            // unchanged when the template has no PART_TabPanel of this panel type.
            if (cvt != null)
                showTips = !cvt.fitChildrenNoReSizing;




            // IsTabStop false keeps Tab-key navigation from stopping on the control itself.
            // Focusable stays true so PreviewMouseDown can still give it keyboard focus.
            this.Focusable = true;
            this.IsTabStop = false;

            if (cvt != null) {
                // Mouse and drag events are taken in their preview phase on the tab panel, so
                // these handlers run before any tab item handles the same event.
                cvt.PreviewMouseLeftButtonDown -= sv_PreviewMouseLeftButtonDown;
                cvt.PreviewMouseLeftButtonDown += sv_PreviewMouseLeftButtonDown;
                cvt.PreviewMouseLeftButtonUp -= sv_PreviewMouseLeftButtonUp;
                cvt.PreviewMouseLeftButtonUp += sv_PreviewMouseLeftButtonUp;
                cvt.PreviewMouseMove -= sv_PreviewMouseMove;
                cvt.PreviewMouseMove += sv_PreviewMouseMove;

                cvt.PreviewDrop -= sv_PreviewDrop;
                cvt.PreviewDrop += sv_PreviewDrop;
                cvt.PreviewDragEnter -= sv_PreviewDragEnter;
                cvt.PreviewDragEnter += sv_PreviewDragEnter;
                cvt.PreviewDragLeave -= sv_PreviewDragLeave;
                cvt.PreviewDragLeave += sv_PreviewDragLeave;
                cvt.PreviewDragOver -= sv_PreviewDragOver;
                cvt.PreviewDragOver += sv_PreviewDragOver;
            }

            // Uses the same remove-then-add pattern, so repeated Loaded events leave exactly one
            // subscription per handler.
            this.PreviewKeyDown -= CustomTabControl_PreviewKeyDown;
            this.PreviewKeyDown += CustomTabControl_PreviewKeyDown;
            this.PreviewMouseLeftButtonDown -= CustomTabControl_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonDown += CustomTabControl_PreviewMouseLeftButtonDown;

            this.LostFocus -= CustomTabControl_LostFocus;
            this.LostFocus += CustomTabControl_LostFocus;
            this.PreviewMouseRightButtonUp -= CustomTabControl_PreviewMouseRightButtonUp;
            this.PreviewMouseRightButtonUp += CustomTabControl_PreviewMouseRightButtonUp;
            this.IsEnabledChanged -= CustomTabControl_IsEnabledChanged;
            this.IsEnabledChanged += CustomTabControl_IsEnabledChanged;
            this.PreviewMouseDown -= CustomTabControl_PreviewMouseDown;
            this.PreviewMouseDown += CustomTabControl_PreviewMouseDown;

            this.IsVisibleChanged -= CustomTabControl_IsVisibleChanged;
            this.IsVisibleChanged += CustomTabControl_IsVisibleChanged;

            this.MouseEnter -= CustomTabControl_MouseEnter;
            this.MouseEnter += CustomTabControl_MouseEnter;
            this.MouseLeave -= CustomTabControl_MouseLeave;
            this.MouseLeave += CustomTabControl_MouseLeave;
        }

        /// <summary>
        /// Only pauses the timer. The next MouseEnter starts it again.
        /// </summary>
        void CustomTabControl_MouseLeave(object sender, MouseEventArgs e) {
            if (LoadFirstPageImageTimer != null)
                LoadFirstPageImageTimer.Stop();
        }

        /// <summary>
        /// The timer is created on the first entry, with a 0.3-second interval, and started
        /// straight away. On later entries the second check restarts it if MouseLeave,
        /// IsVisibleChanged or the tick stopped it.
        /// </summary>
        void CustomTabControl_MouseEnter(object sender, MouseEventArgs e) {


            if (LoadFirstPageImageTimer == null) {
                LoadFirstPageImageTimer = new System.Windows.Threading.DispatcherTimer();
                LoadFirstPageImageTimer.Interval = TimeSpan.FromSeconds(0.3);
                LoadFirstPageImageTimer.Tick += LoadFirstPageImageTimer_Tick;
                LoadFirstPageImageTimer.Start();
            }

            if (LoadFirstPageImageTimer != null && !LoadFirstPageImageTimer.IsEnabled)
                LoadFirstPageImageTimer.Start();
        }

        /// <summary>
        /// Runs every 0.3 seconds while the pointer stays over the control. On each tick it either
        /// defers, hands off one entry, or stops the timer once there is nothing left to hand off.
        /// </summary>
        private void LoadFirstPageImageTimer_Tick(object sender, EventArgs e) {


            // IsMouseOver is checked again here because the pointer can leave between ticks before
            // MouseLeave has stopped the timer.
            if (!this.IsVisible || !this.IsMouseOver)
                return;

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;


            // If a hovered, visible tab item with a Tag has its own LoadBookTimer running, this
            // tick returns without stopping the control's timer, so the check simply repeats 0.3
            // seconds later.
            for (int i = 0; i < this.Items.Count; i++) {
                if (this.Items[i] != null && this.Items[i] is CustomTabItem
                 && (this.Items[i] as CustomTabItem).Tag != null
                 && (this.Items[i] as CustomTabItem).IsVisible
                 && (this.Items[i] as CustomTabItem).IsMouseOver
                 && (this.Items[i] as CustomTabItem).LoadBookTimer != null
                 && (this.Items[i] as CustomTabItem).LoadBookTimer.IsEnabled) {
                    return;
                }
            }


            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer == true)
                return;

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;




            // If allLibs or any object in the dsfoo32ro32o90s3.dsfsdfs33qdcgdfds chain is null,
            // the tick does nothing and the timer keeps running.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null) {
                SyleVia.BookData.adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null) {

                    SyleVia.BookData.fds43r45342dd blob = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                    // An empty dfgdf43dfg433 list stops the timer at once.
                    if (blob.dfgdf43dfg433.Count == 0) {
                        LoadFirstPageImageTimer.Stop();
                        return;
                    }
                    // Becomes true only when an entry is handed off during this tick. Its value
                    // decides below whether the timer keeps running.
                    bool IsNothingToLoad = false;

                    // Entries are considered only when this control's Tag string equals
                    // blob.adfs234dfsdfd. On a mismatch the flag stays false and the timer is
                    // stopped below.
                    if (this.Tag != null && this.Tag.ToString() == blob.adfs234dfsdfd) {
                        for (int i = 0; i < blob.dfgdf43dfg433.Count; i++) {
                            // An entry qualifies only if its sdf34dsfsd list is non-empty and both
                            // nested objects are present.
                            if (blob.dfgdf43dfg433[i].sdf34dsfsd.Count > 0 && blob.dfgdf43dfg433[i].sdfgfds54fggdfgdfg454fgf != null && blob.dfgdf43dfg433[i].sdfgfds54fggdfgdfg454fgf.gfhgf5645654fghgf != null) {
                                SyleVia.BookData.dfsdfderew bb = blob.dfgdf43dfg433[i].sdfgfds54fggdfgdfg454fgf;


                                // All three flags on the entry must be false before it is compared
                                // against the static list.
                                if (!bb.dgf43543fdgfdf && !bb.dfg435fdgdf43 && !bb.fdg43gjhgf5) {
                                    bool alreadyHave = false;
                                    // Scans the static list for a match on both the dsf3r3d and
                                    // dfg43dfg4534dfg values, so the cost grows with the list size
                                    // for each candidate entry.
                                    for (int j = 0; j < SyleVia.BookData.dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or.Count; j++) {
                                        if (SyleVia.BookData.dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[j].sdfsdf3432fdsvre == bb.dsf3r3d &&
                                            SyleVia.BookData.dfsdfderew.jdfsgoo4o43ofdgofgdoo43oo43or[j].sdfasd34234dfds43 == bb.dfg43dfg4534dfg
                                            ) {
                                            alreadyHave = true;
                                            break;
                                        }
                                    }

                                    // Only the first entry not yet in the static list is handed
                                    // off, and then the loop breaks. Three pending entries
                                    // therefore take three ticks, about 0.9 seconds in all.
                                    if (!alreadyHave) {
                                        IsNothingToLoad = true;
                                        SyleVia.BookData.dfsdfderew.aadko23o40090993489dk992kdsd(bb);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The timer stops once a tick finds nothing to hand off, whether because every
                    // entry is already present, none qualifies, or the Tag did not match.
                    if (!IsNothingToLoad && LoadFirstPageImageTimer != null)
                        LoadFirstPageImageTimer.Stop();
                }
            }
        }


        /// <summary>
        /// Becoming visible again does not restart the timer; only a later MouseEnter does.
        /// </summary>
        void CustomTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (!this.IsVisible)
                if (LoadFirstPageImageTimer != null)
                    LoadFirstPageImageTimer.Stop();
        }




        /// <summary>
        /// Uses the same per-item criteria as the tick's deferral check. It returns true only while
        /// the control is visible and under the pointer, and either its own timer or some hovered
        /// item's LoadBookTimer is enabled.
        /// </summary>
        public bool IsTimerWorking {
            get {
                bool isAnytimerActive = false;
                for (int i = 0; i < this.Items.Count; i++) {
                    if (this.Items[i] != null && this.Items[i] is CustomTabItem
                   && (this.Items[i] as CustomTabItem).Tag != null
                   && (this.Items[i] as CustomTabItem).IsVisible
                   && (this.Items[i] as CustomTabItem).IsMouseOver
                   && (this.Items[i] as CustomTabItem).LoadBookTimer != null
                   && (this.Items[i] as CustomTabItem).LoadBookTimer.IsEnabled) {
                        isAnytimerActive = true;
                        break;
                    }
                }

                if (this.IsVisible && this.IsMouseOver) {
                    if ((LoadFirstPageImageTimer != null && LoadFirstPageImageTimer.IsEnabled) || isAnytimerActive) {
                        return true;
                    }
                }
                return false;
            }
        }




        /// <summary>
        /// Returns false for a hidden or empty control even when the pointer is over it. Otherwise
        /// it checks the control first and then every item that is a FrameworkElement.
        /// </summary>
        public bool IsMouseInside() {
            if (!this.IsVisible || this.Items.Count == 0)
                return false;


            if (this.IsVisible) {
                if (this.IsMouseOver) {
                    return true;
                }
                for (int i = 0; i < this.Items.Count; i++) {
                    if (this.Items[i] is FrameworkElement &&
                        (this.Items[i] as FrameworkElement).IsMouseOver) {
                        return true;
                    }
                }
            }
            return false;
        }












        /// <summary>
        /// A press inside an ancestor TextBox named AdornedTextBox gives that box keyboard focus
        /// and sets KeyFocus to None. Any other press claims keyboard focus for this control and
        /// resets the static editing and keying flags of the other tab controls and of this one.
        /// </summary>
        void CustomTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            FrameworkElement fe = e.OriginalSource as FrameworkElement;

            if (fe != null) {
                TextBox parent = FindParentControl<TextBox>(fe);
                if (parent != null && parent.Name == "AdornedTextBox") {
                    parent.Focus();
                    Keyboard.Focus(parent);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                    return;
                }
            }

            mainWindow.KeyFocus = FocusTarget.CustomTabControl;
            mainWindow.IsFirstTimeKeyDown = false;
            this.Focus();
            Keyboard.Focus(this);
            // Records "Custom" as the last tab area the user pressed in.
            LeftTabControl.PrevTab = "Custom";


            RightTabItem.IsEditingText = false;
            LeftTabItem.IsEditingText = false;
            LeftTopTabItem.IsEditingText = false;
            LeftTopTabControl.IsKeying = false;
            LeftTabControl.IsKeying = false;


            IsKeying = false;
            RightTabControl.IsKeying = false;
        }

        #region
        /// <summary>
        /// When the control is re-enabled and any of the three allLibs members is null, the control
        /// that allControls.saddasdweqwewqeqwe points to is emptied and untagged, and
        /// allControls.sada5643543 is cleared. allLibs must already be set at this point, either by
        /// the block above or by Loaded.
        /// </summary>
        void CustomTabControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (this.IsEnabled == true) {

                if (Application.Current.MainWindow is mainWindow) {
                    allControls = (Application.Current.MainWindow as mainWindow).allControls;
                    allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                }

                if (allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null) {

                    if (this.Tag != null && this == allControls.saddasdweqwewqeqwe) {
                        // IsWorkingOnData is true only while the clear runs, so code reacting to
                        // the item removals can tell the change was programmatic.
                        IsWorkingOnData = true;
                        this.Items.Clear();
                        IsWorkingOnData = false;

                        this.Tag = null;
                        allControls.sada5643543 = null;
                    }

                }

            }


            // Disabling the control drops any multi-selection, but only when the static
            // MultiSelectedCustomItem list has entries.
            if (this.IsEnabled == false) {
                if (CustomTabItem.MultiSelectedCustomItem.Count > 0)
                    ReSetCustomTabItems();
            }
        }

        /// <summary>
        /// Acts only when the release lands on the template border named PART_TopTabBottomStrip. A
        /// new menu is built on every such release and placed above the control, with its height
        /// capped at 200.
        /// </summary>
        void CustomTabControl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            if (e.OriginalSource is Border && sender is CustomTabControl && (e.OriginalSource as Border).Name == "PART_TopTabBottomStrip") {

                ContextMenu cm = new ContextMenu();
                cm.PlacementTarget = this;
                cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                cm.MaxHeight = 200;
                cm.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
                // Keeps mainWindow.sdfikioeorowe in step with whether this menu is currently
                // shown.
                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                // Set when an undo or redo item is added, so that one separator goes in before the
                // next group. It is cleared once that separator is added, so only one separator
                // appears.
                bool isRequireSeparate = false;



                // Undo - Redo 옵션 경우를 체크한다.
                if (Application.Current.MainWindow is mainWindow
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null) {


                    // Undo is offered only when the command stack can undo, its hint names
                    // CustomTabControl, and its UndoTabControlID equals this control's Tag. Each
                    // instance therefore shows only its own undo. The header falls back to the
                    // localized Strings.Undo when UndoHint is empty.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo
                               && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.CustomTabControl
                 && this.Tag != null
                 && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == (this.Tag.ToString())
                 ) {
                        isRequireSeparate = true;
                        MenuItem cmitUndo = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint)) {
                            cmitUndo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;

                        }
                        else {
                            cmitUndo.Header = Strings.Undo;
                        }


                        // Every item uses ContextMenuItem_Click2, and the Tag string is what tells
                        // that handler which item was chosen.
                        cmitUndo.Click += ContextMenuItem_Click2;
                        cmitUndo.Tag = "undo";
                        cm.Items.Add(cmitUndo);
                    }

                    // Follows the same rules as undo, using the redo hint, ID and header.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo
                        && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.CustomTabControl
                 && this.Tag != null
                 && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == (this.Tag.ToString())
                 ) {
                        isRequireSeparate = true;
                        MenuItem cmitRedo = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint)) {
                            cmitRedo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;

                        }
                        else {
                            cmitRedo.Header = Strings.Redo;
                        }

                        cmitRedo.Click += ContextMenuItem_Click2;
                        cmitRedo.Tag = "redo";
                        cm.Items.Add(cmitRedo);
                    }

                }




                // Only a clipboard holding a non-empty file-drop list reaches the paste-from-files
                // logic and the reset of cut/copy state below.
                if (Clipboard.ContainsFileDropList()) {
                    System.Collections.Specialized.StringCollection sc = Clipboard.GetFileDropList();
                    if (sc.Count > 0) {



                        // hasPDF ends true only if every path passes IsSubCatDirectory. For
                        // example, a folder of PDFs followed by a plain file path sets it to false
                        // and stops the loop.
                        bool hasPDF = false;
                        for (int i = 0; i < sc.Count; i++) {
                            if (IsSubCatDirectory(sc[i]))
                                hasPDF = true;
                            else {
                                hasPDF = false;
                                break;
                            }
                        }

                        // Adds the Paste2 item, with the pending separator placed in front of it
                        // when undo or redo items are already in the menu.
                        if (hasPDF) {

                            if (isRequireSeparate) {
                                isRequireSeparate = false;
                                Separator sp = new Separator();
                                sp.Opacity = 0.8;
                                cm.Items.Add(sp);
                            }


                            // Clearing these flags keeps the in-app Paste item at the end of the
                            // menu from appearing alongside Paste2.
                            IsThereACut = false;
                            IsThereACopy = false;



                            MenuItem cmitSaveFileToIOS3 = new MenuItem();
                            cmitSaveFileToIOS3.Header = Strings.Paste;
                            cmitSaveFileToIOS3.Click += ContextMenuItem_Click2;
                            cmitSaveFileToIOS3.Tag = "Paste2";
                            cm.Items.Add(cmitSaveFileToIOS3);




                        }

                        // This runs whenever the file-drop list is non-empty, even when hasPDF is
                        // false. Files on the clipboard therefore cancel any pending in-app cut or
                        // copy in all three tab controls, and the Paste check below then fails.
                        RightTabControl.IsThereACopy = false;
                        RightTabControl.IsThereACut = false;
                        RightTabControl.ToBeCutList.Clear();
                        RightTabControl.ToBeCopiedList.Clear();
                        RightTabControl.CutLibID = null;
                        RightTabControl.CutTopCatID = null;
                        RightTabControl.CutSubCatID = null;
                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.ToBeCopiedList.Clear();
                        LeftTabControl.IsThereACopy = false;
                        LeftTabControl.IsThereACut = false;
                        LeftTabControl.ToBeCutList.Clear();
                        LeftTabControl.ToBeCopiedList.Clear();




                    }
                }




                // If no Paste2 item used up the pending separator, it goes in front of the items
                // that are always shown.
                if (isRequireSeparate) {
                    isRequireSeparate = false;
                    Separator sp = new Separator();
                    sp.Opacity = 0.8;
                    cm.Items.Add(sp);
                }

                // Create New Item and Import are added on every qualifying right-click.
                MenuItem cmitSaveFileToIOS = new MenuItem();
                cmitSaveFileToIOS.Header = Strings.CreateNewItem;
                cmitSaveFileToIOS.Click += ContextMenuItem_Click2;
                cmitSaveFileToIOS.Tag = "CreateNewItem";
                cm.Items.Add(cmitSaveFileToIOS);

                MenuItem cmitImport = new MenuItem();
                cmitImport.Header = Strings.Import;
                cmitImport.Click += ContextMenuItem_Click2;
                cmitImport.Tag = "Import";
                cm.Items.Add(cmitImport);

                // kjfgh34fgdhhgf is called before the scan. The loop stops at the first
                // sdf34e23fds entry whose ID equals y4543dsfs3432dfd. A pending cut enables Paste
                // only when CutTopCatID is set and differs from that ID, so cut items are not
                // offered for pasting back where they came from.
                bool HaveCutEnableCAtegory = false;
                if (IsThereACut) {

                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++) {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd) {
                            if (ToBeCutList.Count > 0 && CutTopCatID != null && allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != CutTopCatID) {
                                HaveCutEnableCAtegory = true;
                            }
                            break;

                        }
                    }
                }

                // Paste appears for a pending copy that has items, or for a cut that the scan
                // above enabled.
                if ((IsThereACopy && ToBeCopiedList.Count > 0) || HaveCutEnableCAtegory) {
                    MenuItem cmitSaveFileToIOS2 = new MenuItem();
                    cmitSaveFileToIOS2.Header = Strings.Paste;
                    cmitSaveFileToIOS2.Click += ContextMenuItem_Click2;
                    cmitSaveFileToIOS2.Tag = "Paste";
                    cm.Items.Add(cmitSaveFileToIOS2);
                }

                // Replaces any menu left over from an earlier right-click.
                this.ContextMenu = cm;
                if (this.ContextMenu != null)
                    this.ContextMenu.Focus();
            }
        }

        /// <summary>
        /// Only instances of ContextMenu reach the flag update, so other senders leave
        /// mainWindow.sdfikioeorowe unchanged.
        /// </summary>
        void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (sender is ContextMenu) {
                ContextMenu cm = sender as ContextMenu;
                if (cm != null) {

                    if (cm.IsVisible) {
                        mainWindow.sdfikioeorowe = true;

                    }
                    else {
                        mainWindow.sdfikioeorowe = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for an existing directory that has no subdirectories and at least one
        /// *.pdf file directly inside it. A file path or a missing path gives false, because
        /// DirectoryInfo.Exists is false for both.
        /// </summary>
        public bool IsSubCatDirectory(string fileName) {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(fileName);
            if (di != null && di.Exists) {
                System.IO.DirectoryInfo[] subDirs = di.GetDirectories();
                System.IO.FileInfo[] pdfFiles = di.GetFiles("*.pdf");
                if (subDirs.Length == 0 && pdfFiles.Length != 0)
                    return true;
                return false;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Static copy state shared by every instance. The right-click handler clears it whenever
        /// the clipboard holds files.
        /// </summary>
        public static string CopiedTopCatID = null;
        public static string CopiedLibID = null;
        public static List<string> ToBeCopiedList = new List<string>();

        public static bool IsThereACopy = false;
        /// <summary>
        /// Both are refreshed from the main window in Loaded and again whenever the control becomes
        /// enabled.
        /// </summary>
        private fdserwezdsfe allControls;
        private SyleVia.BookData.adsdsae21q323 allLibs;

        /// <summary>
        /// Static cut state. Paste uses CutTopCatID to refuse pasting cut items back into the ID
        /// they were cut from.
        /// </summary>
        public static bool IsThereACut = false;
        public static string CutTopCatID = null;
        public static string CutLibID = null;
        public static List<string> ToBeCutList = new List<string>();

        public bool IsWorkingOnBackgroundUI = false;



        /// <summary>
        /// Stays null until the first MouseEnter, which is why MouseLeave, IsVisibleChanged and
        /// IsTimerWorking all check it for null first.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer LoadFirstPageImageTimer;

        #region        
        public bool IsIncrease = false;

        /// <summary>
        /// Disposes whichever of the two background workers have been created.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
      
            if (CutAndPasteDirectoryBackgroundWorker != null)
                CutAndPasteDirectoryBackgroundWorker.Dispose();

            if (MoveDirectoryBackgroundWorker != null)
                MoveDirectoryBackgroundWorker.Dispose();
        }

        /// <summary>
        /// SuppressFinalize prevents the finalizer from running Dispose a second time after an
        /// explicit call.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CustomTabControl() {
            Dispose(false);
        }

        BackgroundWorker MoveDirectoryBackgroundWorker;
        BackgroundWorker CutAndPasteDirectoryBackgroundWorker;
        public long PrevTime = 0;

        /// <summary>
        /// Static keying flag, reset to false on every mouse press that gives this control focus.
        /// </summary>
        public static bool IsKeying = false;



        private FrameworkElement _dragElement = null;
        private Point _startPoint;
        private bool _isMouseDown = false;
        private bool OnlyOneDragAllow;
        #endregion



        #region Draggable Item Previews

        #region Right Tab Preview
        CustomRightTabItemPreviewAdorner _RightItemAdorner;
        AdornerLayer _adornerLayer;
        #endregion

        CustomTabItemPreviewAdorner _adorner;
        #endregion Draggable Item Previews
        #endregion

        #region CustomTabControl

        #region public double TabItemMinWidth
        /// <summary>
        /// These four property fields are assigned in the static constructor rather than at their
        /// declarations.
        /// </summary>
        public static readonly DependencyProperty TabItemMinWidthProperty;
        #endregion MinWidth

        #region public double TabItemMinHeight
        public static readonly DependencyProperty TabItemMinHeightProperty;
        #endregion MinHeight

        #region MaxWidth
        public static readonly DependencyProperty TabItemMaxWidthProperty;
        #endregion MaxWidth

        #region MaxHeight
        public static readonly DependencyProperty TabItemMaxHeightProperty;
        #endregion MaxHeight

        public event EventHandler<TabItemEventArgs> TabItemAdded;
        public event EventHandler<TabItemEventArgs> TabItemChanged;
        public event EventHandler<TabItemCancelEventArgs> TabItemClosing;
        public event EventHandler<TabItemEventArgs> TabItemClosed;



        #endregion CustomTabControl



    }


}
