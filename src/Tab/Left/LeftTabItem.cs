/*
 * Represents one entry of the left tab list, identified by its Tag string, and drives its
 * selection, context menu, drag-and-drop and hover preloading. Shift and Ctrl clicks build a
 * multi-selection in the static MultiSelectedLeftItem list, which every instance shares and which
 * menu commands then act on. Menu choices run through ContextMenuItem_Click. Deletes and reorders
 * update allLib.dsfoo32ro32o90s3, queue RemoveFileInfo records and enqueue undo commands on the
 * main window's MyFileCommandStack. Folder imports copy on a BackgroundWorker and finish in its
 * completed handler. Drag state and adorners are static so one drag spans items, and
 * LeftTabItem_Loaded must first take allLib and allControl from the main window.
 */
using System;
using System.Windows.Threading;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Documents;
using System.Xml;
using System.Xml.Serialization;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.Interface.Tab;
using SyleVia.Utilities;

namespace SyleVia.Tab.Left
{
    /// <summary>
    /// Each instance is one entry in allControl.dfd967856dfg, identified by Tag.ToString(). Nearly
    /// every handler calls Tag.ToString() without a null test, so Tag must be set before the item
    /// receives input. IDisposable here covers only the three BackgroundWorker fields.
    /// </summary>
    public class LeftTabItem: TabItem,IDisposable
    {
        #region Variables and Properties

        public TabInfo MyTabInfo;

        /// <summary>
        /// Holds the TextBlock that shows the item's name. OnSelected and OnUnselected set its
        /// Foreground, and the reorder and sort code reads its Text as the display name for undo
        /// snapshots. It must therefore be assigned before the item is selected or reordered; the
        /// registered default is null.
        /// </summary>
        public static readonly DependencyProperty TabItemTextBlockProperty =
                   DependencyProperty.Register("TabItemTextBlock", typeof(TextBlock),
                   typeof(LeftTabItem), new UIPropertyMetadata(null));

        public TextBlock TabItemTextBlock
        {
            get { return (TextBlock)GetValue(TabItemTextBlockProperty); }
            set { SetValue(TabItemTextBlockProperty, value); }
        }

        /// <summary>
        /// Library state taken from the main window's allLibs in LeftTabItem_Loaded, or on demand
        /// in ImportPDFFile. Most handlers read allLib.dsfoo32ro32o90s3 with no null test, so they
        /// rely on Loaded having run while the main window was a mainWindow.
        /// </summary>
        adsdsae21q323 allLib;
        /// <summary>
        /// UI state taken from the main window's allControls. This class treats dfd967856dfg as the
        /// LeftTabControl whose Items are all LeftTabItem, saddasdweqwewqeqwe as holding
        /// CustomTabItem entries and dsfssdf34r23423 as holding RightTabItem entries. The casts in
        /// the loops assume no other item types.
        /// </summary>
        fdserwezdsfe allControl;

        /// <summary>
        /// Tag strings of the items picked with Shift or Ctrl, shared by every instance. After each
        /// modifier click it is rewritten in tab order. A plain click on an unselected item, most
        /// menu actions and every delete clear it. Entries are painted with the #748085 background
        /// and a 0.05 top-border opacity; removal paints #7E7F7F and 0.3.
        /// </summary>
        public static List<string> MultiSelectedLeftItem = new List<string>();
        /// <summary>
        /// Anchor for Ctrl+Shift range selection. It is set to the clicked Tag after a same-side
        /// Ctrl+Shift click. It is cleared by a plain click, by a single-modifier click, and
        /// whenever the selection is empty at click time.
        /// </summary>
        public static string PrevMultiSelectedLeftTabItemID = null;
        /// <summary>
        /// Ticks of this instance's last modifier click, zero until the first one. A modifier click
        /// that comes less than 0.2 seconds after the previous one is ignored, but the stamp still
        /// moves forward.
        /// </summary>
        private long PrevTime;

        #region For LeftTabItem
        /// <summary>
        /// The item ID recorded at load from allLib.dsfoo32ro32o90s3.y4543dsfs3432dfd.
        /// LeftTabItem_MouseLeftButtonUp calls rte4rtertre only when the release is on a different
        /// item, then moves this value to that item. While it stays null, that handler does
        /// nothing.
        /// </summary>
        private String prevTopId = null;

        /// <summary>
        /// Layer and adorner for in-place renaming, set by the double-click handler and cleared by
        /// RemoveAdorner. They belong to the instance, unlike the static drag adorner fields
        /// further down.
        /// </summary>
        public AdornerLayer adornerLayer;
        public LeftEditableTextBoxAdorner editableTextBlockAdorner;

        /// <summary>
        /// Static hand-off from a double-click on a multi-selected item to the MouseUp that follows
        /// it. That MouseUp rebuilds the tab list, clears the multi-selection and resets this flag.
        /// </summary>
        public static bool IsDoubleClicked = false;
        /// <summary>
        /// Set to true when a double-click opens the rename adorner; the static constructor starts
        /// it at false.
        /// </summary>
        public static bool IsEditingText = false;
        #endregion 

        //reference to owning control
        public LeftTabControl MyLeftTabControl;
        #endregion

        #region Background Workers
        /// <summary>
        /// Copies imported folders. If it is busy, ImportPDFFile replaces it with a fresh worker,
        /// so the older worker runs on with its own batch and only the newest is kept here for
        /// Dispose.
        /// </summary>
        BackgroundWorker MoveFileBackgroundWorker;
        /// <summary>
        /// Workers that move top-category folders into the hidden Temp folder. Each is created once
        /// and reused, and RemoveAllTopCat or RemoveSomeTopCats does nothing while its worker is
        /// busy.
        /// </summary>
        BackgroundWorker RemoveAllFileBackgroundWorker;
        BackgroundWorker RemoveSomeFileBackgroundWorker;
        #endregion

        #region For Drag and Drop
        /// <summary>
        /// Drop target recorded by LeftTabItem_PreviewDrop. This class writes it, together with
        /// tabItemClickedSection and DragItemRelatedToDropItem, but moves nothing on its own.
        /// </summary>
        public static LeftTabItem DropedTabItem;

        /// <summary>
        /// Which half of the drop target's border the drop landed in: LeftSection for the upper
        /// half, including the exact middle, and RightSection for the lower half.
        /// </summary>
        public static LeftTabItemClickedSection tabItemClickedSection;

        /// <summary>
        /// Result of allControl.dfd967856dfg.CheckNeighbors for the dragged item against the drop
        /// target, taken at drop time.
        /// </summary>
        public static TabItemNeighbors DragItemRelatedToDropItem;

        /// <summary>
        /// One adorner layer reference that all instances share for the drag insertion adorners and
        /// the highlight adorner. Each remove method ends by setting it to null, so every new
        /// adorner fetches the layer again.
        /// </summary>
        private static AdornerLayer _adornerLayer;

        /// <summary>
        /// The insertion line shown during a drag. Because it is static, only one exists at a time
        /// across all items, and entering a new item removes the old one first.
        /// </summary>
        private static LeftTabInsertAdorner _customTabInsertAdorner;
        private static LeftCustomTabItemInsertPreviewAdorner _LeftTopTabItemInsertPreviewAdorner;

        /// <summary>
        /// Per-instance highlight adorner. IsHighLighted requests it. If the item is not loaded
        /// yet, CreateHighLightAdorner leaves the flag set, and LeftTabItem_Loaded later builds the
        /// adorner and clears the flag.
        /// </summary>
        public LeftTabItemHighLightAdorner _LeftTabHighLightAdorner = null;
        public bool IsHighLighted = false;

        /// <summary>
        /// True while a left item is being dragged. MouseUp resets it, and so does a drop inside
        /// the target border. PreviewDragEnter and PreviewDrop act only while it is true.
        /// </summary>
        public static bool IsDragging = false;

        /// <summary>
        /// Element the drag began on, set in PreviewMouseDown when the press lands on a
        /// TopBdCustomTabItem part. Drag-enter ignores the item that is itself being dragged.
        /// </summary>
        public static FrameworkElement DraggedLeftTabItem = null;
        #endregion

        #region For hover loading
        /// <summary>
        /// Per-instance hover timer with a 0.35-second interval, created on the first MouseEnter.
        /// Because the first tick is skipped, a preload needs about 0.7 seconds of hovering.
        /// </summary>
        public DispatcherTimer LoadBookTimer;
        /// <summary>
        /// Tag of the item under the mouse, shared by all instances and cleared on MouseLeave. A
        /// tick preloads only if its own item's Tag still equals this value, so moving to another
        /// item retargets every pending timer.
        /// </summary>
        public static string MouseMoveCurrentLeftTabItemID;
        /// <summary>
        /// ID of the last item a hover preload was issued for; hovering that same item again does
        /// not preload until another item has been preloaded. Example: hovering A preloads it and
        /// this becomes A. Leaving and returning to A is skipped. Hovering B preloads B. Returning
        /// to A then preloads A again.
        /// </summary>
        public static string PreviousMouseMoveCurrentLeftTabItemID;
        #endregion

        /// <summary>
        /// Points DefaultStyleKey at LeftTabItem so the theme style for this type applies instead
        /// of the TabItem style. It also resets the static state to its starting values.
        /// </summary>
        static LeftTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LeftTabItem),
                    new FrameworkPropertyMetadata(typeof(SyleVia.Tab.Left.LeftTabItem)));

            PrevMultiSelectedLeftTabItemID = null;
            IsDoubleClicked = false;
            IsEditingText = false;
            DropedTabItem = null;

            IsDragging = false;
            DraggedLeftTabItem = null;

            MouseMoveCurrentLeftTabItemID = null;
            PreviousMouseMoveCurrentLeftTabItemID = null;
        }

        #region Dispose

        /// <summary>
        /// Disposes whichever workers exist. The disposing flag is not consulted, so the finalizer
        /// path runs the same steps.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (MoveFileBackgroundWorker != null)
            {
                MoveFileBackgroundWorker.Dispose();

            }

            if (RemoveAllFileBackgroundWorker != null)
            {
                RemoveAllFileBackgroundWorker.Dispose();
            }

            if (RemoveSomeFileBackgroundWorker != null)
            {
                RemoveSomeFileBackgroundWorker.Dispose();
            }
        }

        /// <summary>
        /// Public dispose. It suppresses finalization because the worker disposal has already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Finalizer path. It reaches the same worker disposal because Dispose(bool) ignores its
        /// argument.
        /// </summary>
        ~LeftTabItem()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Makes the first tick after the hover timer starts return at once. MouseEnter and
        /// MouseLeave set it back to true whenever they start or stop the timer.
        /// </summary>
        private Boolean IsFirstTimeLoadBook = true;

        /// <summary>
        /// Handlers are attached in LeftTabItem_Loaded, not here. AllowDrop must be true for the
        /// PreviewDrag and PreviewDrop handlers to receive drag events.
        /// </summary>
        public LeftTabItem()
        {
            //wire handler for Loaded event
            Loaded += new RoutedEventHandler(LeftTabItem_Loaded);
            AllowDrop = true;
        }

        /// <summary>
        /// Copies the context menu's visibility into the static mainWindow.sdfikioeorowe: true when
        /// the menu shows, false when it hides.
        /// </summary>
        void Tabcm_IsVisibleChanged(Object sender, DependencyPropertyChangedEventArgs e)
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
        /// Runs each time the item enters the visual tree. Every handler is removed before it is
        /// added, so repeated Loaded events leave one subscription per handler. It then fetches
        /// allLib and allControl, finds the owning control, sets the width, and builds any
        /// highlight that was requested before loading.
        /// </summary>
        void LeftTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusVisualStyle = null;

            this.MouseEnter -= new MouseEventHandler(LeftTabItem_MouseEnter);
            this.MouseEnter += new MouseEventHandler(LeftTabItem_MouseEnter);
            this.MouseLeave -= new MouseEventHandler(LeftTabItem_MouseLeave);
            this.MouseLeave += new MouseEventHandler(LeftTabItem_MouseLeave);

            // May be null when the template has no LeftTabBd part; the width step below is then
            // skipped.
            Border LeftTabBd = Template.FindName("LeftTabBd", this) as Border;
           
            //set dragging and dropping event handlers

            this.PreviewMouseDown -= new MouseButtonEventHandler(LeftTabItem_PreviewMouseDown);
            this.PreviewMouseDown += new MouseButtonEventHandler(LeftTabItem_PreviewMouseDown);
            this.MouseUp -= new MouseButtonEventHandler(LeftTabItem_MouseUp);
            this.MouseUp += new MouseButtonEventHandler(LeftTabItem_MouseUp);

            this.PreviewDragEnter -= new DragEventHandler(LeftTabItem_PreviewDragEnter);
            this.PreviewDragEnter += new DragEventHandler(LeftTabItem_PreviewDragEnter);
            this.PreviewDragLeave -= new DragEventHandler(LeftTabItem_PreviewDragLeave);
            this.PreviewDragLeave += new DragEventHandler(LeftTabItem_PreviewDragLeave);
            this.PreviewDragOver -= new DragEventHandler(LeftTabItem_PreviewDragOver);
            this.PreviewDragOver += new DragEventHandler(LeftTabItem_PreviewDragOver);

            MouseRightButtonDown -= new MouseButtonEventHandler(LeftTabItem_MouseRightButtonDown);
            MouseRightButtonDown += new MouseButtonEventHandler(LeftTabItem_MouseRightButtonDown);
            MouseLeftButtonUp -= new MouseButtonEventHandler(LeftTabItem_MouseLeftButtonUp);
            MouseLeftButtonUp += new MouseButtonEventHandler(LeftTabItem_MouseLeftButtonUp);
            PreviewMouseDoubleClick -= new MouseButtonEventHandler(LeftTabItem_PreviewMouseDoubleClick);
            PreviewMouseDoubleClick += new MouseButtonEventHandler(LeftTabItem_PreviewMouseDoubleClick);
            PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(LeftTabItem_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(LeftTabItem_PreviewMouseLeftButtonDown);

            this.FocusVisualStyle = null;

            this.PreviewDrop -= new DragEventHandler(LeftTabItem_PreviewDrop);
            this.PreviewDrop += new DragEventHandler(LeftTabItem_PreviewDrop);
            // Keeps the item out of the keyboard Tab order; the click handler sets focus
            // explicitly instead.
            IsTabStop = false;

            // allLib and allControl come only from a mainWindow. The next check reads allControl
            // without a null test, so the main window must be a mainWindow when this runs.
            if (Application.Current.MainWindow is mainWindow)
            {
                allLib = (Application.Current.MainWindow as mainWindow).allLibs;
                allControl = (Application.Current.MainWindow as mainWindow).allControls;
            }

            // prevTopId is captured only when the left control exists and the library has a
            // dsfoo32ro32o90s3. Otherwise it stays null and the left-button-up handler stays
            // inactive.
            if (allControl.dfd967856dfg != null)
            {
                if (allLib != null && allLib.dsfoo32ro32o90s3 !=null)
                    prevTopId = allLib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }

            #region calculate width
            // The owning control is found by walking visual parents, which works only because the
            // item is now in the visual tree.
            if (MyLeftTabControl == null)
            {
                LeftTabControl tempLeftTabControl = FindParentControl<SyleVia.Tab.Left.LeftTabControl>(this);
                if (tempLeftTabControl != null)
                {
                    MyLeftTabControl = tempLeftTabControl;
                }
            }

            if (MyLeftTabControl != null && LeftTabBd != null)
            {
                var myVirtualTabPanel = LeftHelper.FindVirtualizingTabPanel(MyLeftTabControl);

                if (myVirtualTabPanel != null && myVirtualTabPanel.ScrollOwner != null)
                {
                    // The border width is the scroll viewport width minus 2, but never below 10.
                    // Example: a viewport of 200 gives 198; a viewport of 8 gives 6, which is
                    // raised to 10.
                    LeftTabBd.Width =Math.Max(10.00, myVirtualTabPanel.ScrollOwner.ViewportWidth - 2);        //the width of margin is 1
                }

                // Subscribing to the owner's LayoutUpdated keeps the width in step with later
                // viewport changes; see _LeftTabControl_LayoutUpdated.
                MyLeftTabControl.LayoutUpdated += new EventHandler(_LeftTabControl_LayoutUpdated);
            }

            #endregion

            // Builds a highlight that CreateHighLightAdorner requested before the item was loaded.
            // Any older highlight is removed first, and the flag is cleared so later loads do not
            // repeat it.
            if (IsHighLighted && allControl != null && allControl.dfd967856dfg != null)       //check if the highlight adorner should be added (for redo and undo)
            {
                RemoveLeftTabHighLightAdorner();

                // The highlight uses the left tab control's adorner layer, stored in the shared
                // static _adornerLayer.
                _adornerLayer = AdornerLayer.GetAdornerLayer(allControl.dfd967856dfg as Visual);

                if (_adornerLayer != null)
                {
                    _LeftTabHighLightAdorner = new LeftTabItemHighLightAdorner(this, 0.35, _adornerLayer);
                    if (_LeftTabHighLightAdorner != null)
                        _adornerLayer.Add(_LeftTabHighLightAdorner);
                }

                IsHighLighted = false;
            }
        }

        /// <summary>
        /// Handles left presses for selection, in this order: drop presses that are not on this
        /// item; clear any multi-selection in the custom and right tab controls; select and focus
        /// this item. A plain click then clears the left multi-selection. A Shift or Ctrl click
        /// adds, toggles or range-selects IDs, keeps the list in tab order and repaints the
        /// borders.
        /// </summary>
        private void LeftTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region Check exit condition
            // Ignores presses routed from nested elements and presses outside the item's own
            // rectangle, meaning coordinates below 0 or beyond ActualWidth or ActualHeight.
            if (sender != this) return;         //Event is from TreeView elements
            if (e.Source != this) return;
            
            if (e.GetPosition(this).X > this.ActualWidth || e.GetPosition(this).Y > this.ActualHeight) return;

            if (e.GetPosition(this).X < 0 || e.GetPosition(this).Y < 0) return;

            #endregion

            #region Multilevel select/deselect handler
            // Clear selections from toptabs.
            if (CustomTabItem.MultiSelectedCustomItem.Count > 0 && allControl.saddasdweqwewqeqwe.Items.Count > 0)
            {
                // A left click ends any multi-selection in the custom tab control. Each selected
                // CustomTabItem gets the #7E7F7F background and 0.1 top-border opacity and is
                // removed from the list, and the loop stops early once the list is empty.
                // Processing then continues with this item.
                BrushConverter bc1 = new BrushConverter();
                SolidColorBrush secondaryBG = (SolidColorBrush)bc1.ConvertFromString("#7E7F7F");
                if (secondaryBG.CanFreeze) secondaryBG.Freeze();
                for (int i = 0; i < allControl.saddasdweqwewqeqwe.Items.Count; i++)
                {
                    if (CustomTabItem.MultiSelectedCustomItem.Contains((allControl.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()))
                    {
                        Border selectedBorder = UIChildFinder.FindChild(allControl.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "Bd") as Border;
                        Border TopBorder = UIChildFinder.FindChild(allControl.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border;
                        if (selectedBorder != null)
                            selectedBorder.Background = secondaryBG;
                        if (TopBorder != null)
                            TopBorder.Opacity = 0.1;
                        CustomTabItem.MultiSelectedCustomItem.Remove((allControl.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
                    }
                    else if (CustomTabItem.MultiSelectedCustomItem.Count == 0)
                    {
                        break;
                    }

                }
                // Forces the virtualizing panel to lay out again so the repainted borders show.
                SyleVia.Interface.Tab.CustomVirtualizingTabPanel myCustomTabPanel1 = CustomTabControl.FindVirtualizingTabPanel(allControl.saddasdweqwewqeqwe);
                if (myCustomTabPanel1 != null)
                    myCustomTabPanel1.UpdateLayout();
                CustomTabItem.MultiSelectedCustomItem.Clear();
            }

            // Clear selections from right item.
            if (RightTabItem.MultiSelectedRightItem.Count > 0)
            {
                // The same clearing for the right tab control, with its own border names. Unlike
                // the custom case this returns, so a click that clears a right-side
                // multi-selection neither selects this item nor changes the left selection.
                BrushConverter bc = new BrushConverter();
                SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (secondaryBG.CanFreeze) secondaryBG.Freeze();
                for (int i = 0; i < allControl.dsfssdf34r23423.Items.Count; i++)
                {
                    if (RightTabItem.MultiSelectedRightItem.Contains((allControl.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                    {
                        Border selectedBorder = UIChildFinder.FindChild(allControl.dsfssdf34r23423.Items[i] as RightTabItem, "RightTabBd") as Border;
                        Border TopBorder = UIChildFinder.FindChild(allControl.dsfssdf34r23423.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;
                        if (selectedBorder != null)
                            selectedBorder.Background = secondaryBG;
                        if (TopBorder != null)
                            TopBorder.Opacity = 0.1;
                        RightTabItem.MultiSelectedRightItem.Remove((allControl.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                    }
                    else if (RightTabItem.MultiSelectedRightItem.Count == 0)
                    {
                        break;
                    }

                }
                VirtualizingRightTabPanel myVirtualTabPanelRight = RightHelper.FindVirtualizingTabPanel(allControl.dsfssdf34r23423);
                if (myVirtualTabPanelRight != null)
                    myVirtualTabPanelRight.UpdateLayout();
                RightTabItem.MultiSelectedRightItem.Clear();

                return;
            }
            // Reached only when no right-side multi-selection existed. Marks the left control as
            // the last used side through LeftTabControl.PrevTab and gives this item keyboard
            // focus.
            IsSelected = true;
            LeftTabControl.PrevTab = "Left";
            Keyboard.Focus(this);


            #endregion 

            // An empty selection cannot keep a range anchor.
            if (MultiSelectedLeftItem.Count == 0)
            {
                PrevMultiSelectedLeftTabItemID = null;
            }

            #region Else: Select one item to highlight, and cancel other selections.
            // Plain click without Shift or Ctrl. If nothing is multi-selected, or this item is one
            // of the selected ones, the selection is kept, so a double-click or drag on a selected
            // group still sees it. Otherwise every selected border is repainted #7E7F7F with 0.3
            // opacity and the list is cleared.
            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                
                PrevMultiSelectedLeftTabItemID = null;
                if (MultiSelectedLeftItem.Count == 0) return;
                if (MultiSelectedLeftItem.Contains(this.Tag.ToString())) return;

                BrushConverter bc = new BrushConverter();
                SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (secondaryBG.CanFreeze) secondaryBG.Freeze();
                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                {
                    if (MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                    {
                        Border selectedBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "LeftTabBd") as Border;
                        Border TopBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;
                        if (selectedBorder != null)
                            selectedBorder.Background = secondaryBG;
                        if (TopBorder != null)
                            TopBorder.Opacity = 0.3;
                        MultiSelectedLeftItem.Remove((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                    }
                    else if (MultiSelectedLeftItem.Count == 0)
                    {
                        break;
                    }

                }
                VirtualizingLeftTabPanel myVirtualTabPanel = LeftHelper.FindVirtualizingTabPanel(allControl.dfd967856dfg);
                if (myVirtualTabPanel != null)
                    myVirtualTabPanel.UpdateLayout();
                MultiSelectedLeftItem.Clear();

                return;
            }
            #endregion

            #region Multilevel select/deselect: if control key is down, select/deselect one item.
            // Shift or Ctrl is held. Marking the preview event handled keeps the bubbling press
            // from reaching later handlers on its route.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                // hightlightIt paints only this item and deleteHightlight unpaints it.
                // rangeSelected repaints every selected item and then returns. shiftSelect blocks
                // the toggle-off step.
                bool hightlightIt = false, deleteHightlight = false, shiftSelect = false, rangeSelected = false;
                e.Handled = true;


                #region Control key is down
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    #region Handle fast multi clicks
                    // Avoid fast multi-clicks
                    DateTime dtnow = System.DateTime.Now;

                    // Debounce for modifier clicks. Example: with clicks at 0, 0.15 and 0.30
                    // seconds, the second is dropped and moves the stamp to 0.15, so the third,
                    // also 0.15 later, is dropped too. A click must come 0.2 seconds after the
                    // previous click of any kind.
                    if (PrevTime == 0)
                    {
                        PrevTime = dtnow.Ticks;
                    }
                    else
                    {
                        if (TimeSpan.FromTicks(dtnow.Ticks - PrevTime).TotalSeconds < 0.2)
                        {
                            PrevTime = dtnow.Ticks;
                            return;
                        }
                        PrevTime = dtnow.Ticks;
                        
                    }

                    #endregion
                    
                    #region Start select or deselect
                    // This item is not selected yet: add it, or add the range between the anchor
                    // and it.
                    if (!MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                    {
                        if (MultiSelectedLeftItem.Count == 0)
                        {
                            PrevMultiSelectedLeftTabItemID = null;
                        }

                        // && binds tighter than ||, so this reads as (LeftShift and LeftCtrl) or
                        // (RightShift and RightCtrl). Shift alone, Ctrl alone, or LeftShift with
                        // RightCtrl falls to the single-toggle branch.
                        if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            shiftSelect = true;
                            // Adds the range from the anchor to this item to what is already
                            // selected. The scan meets the earlier endpoint first, turns on start
                            // and adds it, then adds every item while start is on. It adds the
                            // later endpoint, sets end and breaks. Example: with tabs A B C D E
                            // and anchor B, a Ctrl+Shift click on D adds B, C and D.
                            if (PrevMultiSelectedLeftTabItemID != null && PrevMultiSelectedLeftTabItemID != this.Tag.ToString())
                            {
                                bool start = false, end = false;
                                rangeSelected = true;
                                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                                {
                                    if ((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString() == this.Tag.ToString() || (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString() == PrevMultiSelectedLeftTabItemID)
                                    {
                                        // Second endpoint: it is added before start is switched
                                        // off.
                                        if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                        {
                                            MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                        }
                                        if (start == true)
                                        {
                                            start = false;
                                            end = true;
                                        }
                                        else
                                        {
                                            start = true;
                                        }

                                        // First endpoint: it is added just after start is switched
                                        // on.
                                        if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                        {
                                            MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                        }

                                    }
                                    // Items between the endpoints. The Contains test keeps IDs
                                    // unique when the range overlaps the existing selection.
                                    if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                    {
                                        MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                    }

                                    if (end == true) break;
                                }

                            }
                            else
                            {
                                // There is no anchor yet, or the anchor is this item, so only this
                                // item is added; it becomes the anchor below.
                                if (!MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                                    MultiSelectedLeftItem.Add(this.Tag.ToString());
                                hightlightIt = true;
                            }
                            // The clicked item becomes the anchor for the next Ctrl+Shift click.
                            PrevMultiSelectedLeftTabItemID = this.Tag.ToString();

                        }
                        else
                        {
                            // Shift alone or Ctrl alone toggles this item on and drops the anchor,
                            // so the next Ctrl+Shift click starts fresh.
                            PrevMultiSelectedLeftTabItemID = null;
                            if (!MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                                MultiSelectedLeftItem.Add(this.Tag.ToString());
                            hightlightIt = true;
                        }


                    }
                    else
                    {
                        // This item is already selected. Ctrl+Shift adds the range from the anchor
                        // as above and never deselects. Any other modifier deselects this item and
                        // clears the anchor.
                        if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            shiftSelect = true;

                            if (PrevMultiSelectedLeftTabItemID != null && PrevMultiSelectedLeftTabItemID != this.Tag.ToString())
                            {
                                bool start = false, end = false;
                                rangeSelected = true;
                                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                                {
                                    if ((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString() == this.Tag.ToString() || (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString() == PrevMultiSelectedLeftTabItemID)
                                    {
                                        if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                        {
                                            MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                        }
                                        if (start == true)
                                        {
                                            start = false;
                                            end = true;
                                        }
                                        else
                                        {
                                            start = true;
                                        }

                                        if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                        {
                                            MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                        }
                                    }
                                    if (start == true && !MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                                    {
                                        MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                                    }
                                    if (end == true) break;
                                }
                            }
                            PrevMultiSelectedLeftTabItemID = this.Tag.ToString();
                        }
                        else
                        {
                            PrevMultiSelectedLeftTabItemID = null;
                        }

                        // shiftSelect keeps a Ctrl+Shift click on a selected item from toggling it
                        // off.
                        if (!shiftSelect && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                        {
                            MultiSelectedLeftItem.Remove(this.Tag.ToString());
                            deleteHightlight = true;
                        }

                    }
                    #endregion

                }
                #endregion

                #region Keep the order of the tab panel after the control and shift mode.
                // Rewrites MultiSelectedLeftItem in tab order by matching each tab's ID against a
                // working copy. Example: the list [D, B] with tabs A B C D becomes [B, D]. The
                // list is replaced only if every ID was found in the tabs; otherwise the click
                // order is kept.
                if (allControl.dfd967856dfg != null)
                {
                    List<string> tempSelectedID = new List<string>(MultiSelectedLeftItem);
                    List<string> resortedSelectedID = new List<string>();
                    for (int seleIndex = 0; seleIndex < allControl.dfd967856dfg.Items.Count; seleIndex++)
                    {
                        for (int index = 0; index < tempSelectedID.Count; index++)
                        {
                            if ((allControl.dfd967856dfg.Items[seleIndex]as LeftTabItem).Tag.ToString() == tempSelectedID[index])
                            {
                                resortedSelectedID.Add(tempSelectedID[index]);
                                tempSelectedID.RemoveAt(index);
                                break;
                            }
                        }
                        if(tempSelectedID.Count==0)break;
                    }
                    if (resortedSelectedID.Count == MultiSelectedLeftItem.Count)
                    {
                        MultiSelectedLeftItem.Clear();
                        MultiSelectedLeftItem.AddRange(resortedSelectedID);
                    }
                    
                }
                #endregion

                #region Update tab control UI
                // A range changed many items at once, so every selected tab is painted #748085
                // with 0.05 top-border opacity and the handler ends.
                if (rangeSelected)
                {
                    if(allControl.dfd967856dfg == null) return;
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#748085");

                    for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                    {
                        if (MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                        {
                            Border selectedBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "LeftTabBd") as Border;
                            Border TopBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;
                            if (selectedBorder != null)
                                selectedBorder.Background = secondaryBG;
                            if (TopBorder != null)
                                TopBorder.Opacity = 0.05;
                        }
                    }
                    return;
                }

                // Single add: only this item is painted as selected.
                if (hightlightIt == true)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#748085");

                    Border selectedBorder = UIChildFinder.FindChild(this, "LeftTabBd") as Border;
                    Border TopBorder = UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;
                    if (selectedBorder != null)
                        selectedBorder.Background = secondaryBG;
                    if (TopBorder != null)
                        TopBorder.Opacity = 0.05;
                }
                else if (deleteHightlight == true)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush primaryBG = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");

                    Border selectedBorder = UIChildFinder.FindChild(this, "LeftTabBd") as Border;
                    Border TopBorder = UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;
                    if (selectedBorder != null)
                        selectedBorder.Background = primaryBG;
                    if (TopBorder != null)
                        TopBorder.Opacity = 0.3;
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// After a left release on an enabled item that differs from the one last recorded, this
        /// records the item and calls rte4rtertre on the library. Releasing on the same item again
        /// does nothing.
        /// </summary>
        void LeftTabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEnabled && prevTopId != null && this.Tag.ToString() != prevTopId && allLib.dsfoo32ro32o90s3 != null)
            {
                prevTopId = this.Tag.ToString();
                allLib.dsfoo32ro32o90s3.rte4rtertre();
            }

        }



        /// <summary>
        /// Takes the rename adorner off this item's TextBlock, which is found by using the Tag
        /// string as the child name, and then drops both per-instance references. Only
        /// LeftEditableTextBoxAdorner instances are removed; other adorners on that TextBlock stay.
        /// </summary>
        public void RemoveAdorner()
        {
            TextBlock selectedTextBlock = UIChildFinder.FindChild(this, this.Tag.ToString()) as TextBlock;
            if (selectedTextBlock != null)
            {
                if (adornerLayer != null)
                {
                    Adorner[] MyAdorner = adornerLayer.GetAdorners(selectedTextBlock);
                    if (MyAdorner != null)
                    {

                        for (int i = 0; i < MyAdorner.Length; i++)
                        {
                            if (MyAdorner[i] is LeftEditableTextBoxAdorner)
                            {
                                adornerLayer.Remove(MyAdorner[i]);
                            }
                        }
                    }
                }
            }
            if (adornerLayer != null)
            {
                adornerLayer = null;
            }
            if (editableTextBlockAdorner != null)
            {
                editableTextBlockAdorner = null;
            }
        }

        /// <summary>
        /// Marks the double-click handled. With Shift or Ctrl held it then does nothing. On an item
        /// in the multi-selection it only sets IsDoubleClicked, so the next MouseUp collapses the
        /// selection. Otherwise it opens a LeftEditableTextBoxAdorner over the name for in-place
        /// editing.
        /// </summary>
        private void LeftTabItem_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                return;

            if (MultiSelectedLeftItem != null && MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
            {
                IsDoubleClicked = true;
                return;
            }

            IsEditingText = true;
            TextBlock selectedTextBlock = UIChildFinder.FindChild(this, this.Tag.ToString()) as TextBlock;
            // Any earlier rename adorner is removed before a new one is added, so at most one sits
            // on the TextBlock.
            RemoveAdorner();

            if (selectedTextBlock != null)
            {
                adornerLayer = AdornerLayer.GetAdornerLayer(selectedTextBlock);
                if (adornerLayer != null)
                {
                    editableTextBlockAdorner = new LeftEditableTextBoxAdorner(selectedTextBlock, this, adornerLayer);
                    if (editableTextBlockAdorner != null)
                    {
                        // The main window keeps a reference to the active rename adorner in
                        // leftEditableTextAdorner.
                        adornerLayer.Add(editableTextBlockAdorner);
                        (Application.Current.MainWindow as mainWindow).leftEditableTextAdorner = editableTextBlockAdorner;
                    }
                }
            }
        }

        /// <summary>
        /// Wires the close button that removes this top category.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();



            // The PART_TabCloseButton click deletes the single top category matching this Tag. It
            // queues file-removal records, drops pending background tasks for the ID, removes the
            // tab and enqueues a RemoveTopCatCommandItem for undo. It then refreshes dependent
            // views and resets all cut and copy state.
            ButtonBase button = Template.FindName("PART_TabCloseButton", this) as ButtonBase;

            if (button != null)
            {
                button.Click += (clickSender, clickArgs) =>
                {

                    // Only an explicit No cancels. Yes, or any other result, goes on with the
                    // delete.
                    MessageBoxResult mbResult = MyMessageBox.Show(Application.Current.MainWindow, button, SyleVia.Resources.Languages.Strings.AreSureDeleteThis);
                    if (mbResult == MessageBoxResult.Yes)
                    {
                    }
                    else if (mbResult == MessageBoxResult.No)
                    {
                        return;
                    }

                    // In case of ContentControl trigger when left tabitem is deleted before the trigger is defined.
                    if (this.Tag == null)
                    {
                        return;
                    }

                    // The ID leaves the multi-selection before the library is searched, even if no
                    // matching entry is found below.
                    if (MultiSelectedLeftItem != null && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                    {
                        MultiSelectedLeftItem.Remove(this.Tag.ToString());
                    }
                    // kjfgh34fgdhhgf is called before sdf34e23fds is searched for the entry whose
                    // adfs234dfsdfd equals this Tag, and fghfgh443rfgrnuy56tgh is called on the
                    // match.
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load
                    fds43r45342dd toBeRemovedTopCat = null;
                    for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.Tag.ToString())
                        {
                            toBeRemovedTopCat = allLib.dsfoo32ro32o90s3.sdf34e23fds[i];
                            allLib.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();     //load
                            break;
                        }
                    }

                    // With no matching entry nothing more happens: no files are queued and the tab
                    // stays.
                    if (toBeRemovedTopCat == null) return;
                    string thisID = toBeRemovedTopCat.adfs234dfsdfd;

                    //Remove the related records in the remove queue
                    for (int p = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; p >= 0; p--)
                    {
                        // Earlier removal records for this ID are dropped first. The loop walks
                        // backwards so RemoveAt does not shift entries not yet visited.
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[p].ID == thisID)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(p);
                        }
                    }

                    // First record: the directory at mcmnjernj3948dfjisjdkjj3s3d /
                    // sdafsad243523dfdfs / sdfsd324dvcv3. Each record carries the ID, a type and
                    // the current ticks, and the Contains test keeps an equal record from being
                    // added twice.
                    string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCat = new RemoveFileInfo();
                    rmSubCat.filename = filename;
                    rmSubCat.ID = thisID;
                    rmSubCat.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCat);
                    }

                    // Second record: the file named after the ID plus .xml, under
                    // asdfsajk3jkjisjdfij3jkjskdfs / sdafsad243523dfdfs. Example: with
                    // sdafsad243523dfdfs equal to L1 and ID T7, the path ends in folder L1 and
                    // file T7.xml.
                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.adfs234dfsdfd + ".xml");
                    RemoveFileInfo rmSubCatXML = new RemoveFileInfo();
                    rmSubCatXML.filename = filename;
                    rmSubCatXML.ID = thisID;
                    rmSubCatXML.fileType = RemoveFileInfo.RemoveFileType.File;
                    rmSubCatXML.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatXML))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatXML);
                    }

                    // Third record: the directory sdfsd324dvcv3 under asdfsajk3jkjisjdfij3jkjskdfs
                    // / sdafsad243523dfdfs. It has the same folder name as the first record but a
                    // different root.
                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedTopCat.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCatImg = new RemoveFileInfo();
                    rmSubCatImg.filename = filename;
                    rmSubCatImg.ID = thisID;
                    rmSubCatImg.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCatImg.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatImg))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatImg);
                    }



                    // Search records carry no file name, only the ID and the SearchTopCat type.
                    RemoveFileInfo rmSearchCat = new RemoveFileInfo();
                    rmSearchCat.filename = null;
                    rmSearchCat.ID = thisID;
                    rmSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                    rmSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSearchCat);
                    }

                    // The ID is also added to asdfjiskjk3ijsdfs.sdfsdferwe, at most once.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(thisID))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(thisID);
                    }

                    // A matching SearchNoteTopCat record follows, and the ID is added once to the
                    // note searcher's DeletedTopCatIDs.
                    RemoveFileInfo rmNoteSearchCat = new RemoveFileInfo();
                    rmNoteSearchCat.filename = null;
                    rmNoteSearchCat.ID = thisID;
                    rmNoteSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                    rmNoteSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmNoteSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmNoteSearchCat);
                    }

                    if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(thisID))
                    {
                        SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(thisID);
                    }

                    #region Remove Cache timer
                    // Makes sure the shared 5-second DispatcherTimer xjmnjje388dusfji343d is
                    // running. It is created and started on first use with
                    // skjkksdjfiiiii399dsf8934sdf as its Tick handler, restarted if stopped, and
                    // left alone if already running.
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                    }
                    else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                    }
                    #endregion Remove Cache timer

                    //remove from the tab control
                    int posInt = 0;
                    // Removes the tab whose Tag matches and stores its index in two places:
                    // posInt, for the command, and the entry's sdfsdf32432. If no tab matches,
                    // posInt stays 0.
                    LeftTabControl myLeftTabControl = allControl.dfd967856dfg;
                    for (int i = 0; i < myLeftTabControl.Items.Count; i++)
                    {
                        if (myLeftTabControl.Items[i] is LeftTabItem
                            && (myLeftTabControl.Items[i] as LeftTabItem).Tag != null
                            && (myLeftTabControl.Items[i] as LeftTabItem).Tag.ToString() == thisID)
                        {
                            posInt = i;
                            toBeRemovedTopCat.sdfsdf32432 = i;     //for redo and undo
                            myLeftTabControl.Items.RemoveAt(i);
                            break;
                        }
                    }

                    #region Remove the related index tasks in list first.
                    // Pending index tasks whose book token points at this ID are removed while
                    // AddOrRemoveTaskLock is held. Other code locking the same object therefore
                    // cannot change TaskList during the backward scan.
                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                    {
                        if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                        {
                            for (int i = mdsiowoeroriee.TaskList.Count - 1; i >= 0; i--)
                            {
                                if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[i].BookToken != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook.ghjntytyertre == this.Tag.ToString())
                                {
                                    mdsiowoeroriee.TaskList.RemoveAt(i);
                                }
                            }
                        }
                    }

                    #endregion Remove the related index tasks in list first.

                    // The same purge, under the jjjjds8iu3984u38dsjhfujhj34ud lock, for
                    // sdfasjij3i4jijsdikfjij34wsdfd entries whose ghjntytyertre is this ID.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i >= 0; i--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i].ghjntytyertre == this.Tag.ToString())
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i);
                                }
                            }
                        }
                    }

                    #region Remove the related book cover load tasks in list first.
                    // The same purge for sdfjj3ijijskdfjikji3j4isfjkj343dfd under its own lock,
                    // matched through indexBook.ghjntytyertre.
                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                        {
                            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i >= 0; i--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].indexBook.ghjntytyertre == this.Tag.ToString())
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i);
                                }
                            }
                        }
                    }
                    #endregion Remove the related book cover load tasks in list first.

                   
                    // The undo command receives the removed entry in a one-element list, along
                    // with posInt, the left control's ID xfsdfbngrteer and this Tag.
                    List<fds43r45342dd> toBeRemovedBookCoverINFOList = new List<fds43r45342dd>();
                    if(toBeRemovedTopCat!=null)
                        toBeRemovedBookCoverINFOList.Add(toBeRemovedTopCat);
                    
                    // FileCommandStack.IsWorkingOnFiles is raised only while the command is built
                    // and enqueued.
                    FileCommandStack.IsWorkingOnFiles = true;
                    RemoveTopCatCommandItem rmCmaCatCmd = new RemoveTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), toBeRemovedBookCoverINFOList);
                    rmCmaCatCmd.TabType = TabControlType.LeftTabControl;
                    rmCmaCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                    rmCmaCatCmd.PosInt = posInt;
                    if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls!=null)
                    {
                        rmCmaCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                    }
                    rmCmaCatCmd.TabItemID = this.Tag.ToString();
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(rmCmaCatCmd);
                    FileCommandStack.IsWorkingOnFiles = false;

                    
                    // Clears the search control. When the book control dsfwsdrfr3432 exists, it
                    // calls that control's ldfdsaovueronote, refreshes the snapshots, then calls
                    // hdooweoseerc and HideDigitPopup.
                    if (((Application.Current.MainWindow as mainWindow)).mySearchControl != null)
                    {
                         (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                    }

                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();  
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                    }

                    // Passes the removed ID to the library through dsfsdf32fhfdg, after the tab
                    // and queues have been updated.
                    allLib.dsfoo32ro32o90s3.dsfsdf32fhfdg(this.Tag.ToString());

                    // If the deleted item was the selected one, the custom and right selections
                    // and their copy and cut lists are cleared as well.
                    if (IsSelected)
                    {
                        CustomTabItem.MultiSelectedCustomItem.Clear();
                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCopiedList.Clear();
                        CustomTabControl.ToBeCutList.Clear();

                        RightTabControl.IsThereACopy = false;
                        RightTabControl.IsThereACut = false;
                        RightTabControl.ToBeCopiedList.Clear();
                        RightTabControl.ToBeCutList.Clear();
                        RightTabItem.MultiSelectedRightItem.Clear();
                       
                    }

                    //Refresh the UIs.
                    allControl.dfd967856dfg.RemoveItem(this);

                    // Calls rte4rtertre on the library after RemoveItem has updated the control.
                    allLib.dsfoo32ro32o90s3.rte4rtertre();
                    

                    //check if it is the last one--when it is last one, clear the right and center
                    if (allLib.dsfoo32ro32o90s3.sdf34e23fds.Count == 0)
                    {
                        // With no entries left in sdf34e23fds, the three dependent views are
                        // cleared by passing null, and their current values fgdf8567546,
                        // sada5643543 and dsfds86745vbcvcx are set to null.
                        allControl.dfsgwdsf45324234(null);
                        allControl.fgdf8567546 = null;

                        allControl.sdfsdfsdfsdf(null);
                        allControl.sada5643543 = null;

                        allControl.sdfdsfwqu65464dfg(null);
                        allControl.dsfds86745vbcvcx = null;
                    }

                    //Reset all the variables
                    RightTabControl.IsThereACopy = false;
                    // Every cut and copy state in the three controls is reset after the delete, so
                    // no pending paste remains.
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
                };
                
            }
        }
        
        /// <summary>
        /// Recomputes the border width on each layout pass of the owning control, with the same
        /// rule as Loaded: viewport width minus 2, at least 10.
        /// </summary>
        private void _LeftTabControl_LayoutUpdated(Object sender, EventArgs e)
        {
            Border LeftTabBd = Template.FindName("LeftTabBd", this) as Border;
            if (MyLeftTabControl == null)
            {
                LeftTabControl tempLeftTabControl = FindParentControl<SyleVia.Tab.Left.LeftTabControl>(this);
                if (tempLeftTabControl != null)
                {
                    MyLeftTabControl = tempLeftTabControl;
                }
            }

            if (MyLeftTabControl != null && LeftTabBd != null)
            {
                var myVirtualTabPanel = LeftHelper.FindVirtualizingTabPanel(MyLeftTabControl);

                if (myVirtualTabPanel != null && myVirtualTabPanel.ScrollOwner != null)
                {
                    LeftTabBd.Width =Math.Max(10.00, myVirtualTabPanel.ScrollOwner.ViewportWidth - 2);
                }
            }
        }
        /// <summary>
        /// Public form of the same width rule, for callers that need to apply it outside a layout
        /// pass.
        /// </summary>
        public void UpdateWidth()
        {
            Border LeftTabBd = Template.FindName("LeftTabBd", this) as Border;
            if (MyLeftTabControl == null)
            {
                LeftTabControl tempLeftTabControl = FindParentControl<SyleVia.Tab.Left.LeftTabControl>(this);
                if (tempLeftTabControl != null)
                {
                    MyLeftTabControl = tempLeftTabControl;
                }
            }

            if (MyLeftTabControl != null && LeftTabBd != null)
            {
                var myVirtualTabPanel = LeftHelper.FindVirtualizingTabPanel(MyLeftTabControl);

                if (myVirtualTabPanel != null && myVirtualTabPanel.ScrollOwner != null)
                {
                    LeftTabBd.Width =Math.Max(10.00, myVirtualTabPanel.ScrollOwner.ViewportWidth - 2);
                }
            }
        }

        /// <summary>
        /// Ends any drag marker, then completes a double-click on a multi-selected item. The tabs
        /// are rebuilt from sdf34e23fds with only this item passed true to AddNewUIOnlyLeftTabItem,
        /// then rte4rtertre runs and the multi-selection is cleared. IsWorkingOnData is true during
        /// the rebuild and is set false on every release.
        /// </summary>
        void LeftTabItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            IsDragging = false;//Reset

            if (allControl.dfd967856dfg != null)
            {
                if (IsDoubleClicked && MultiSelectedLeftItem != null && MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    IsDoubleClicked = false;
                    allControl.dfd967856dfg.IsWorkingOnData = true;
                    allControl.dfd967856dfg.Items.Clear();
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load
                    for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        string topcatname = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf;
                        string topcatid = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                        if (topcatid == this.Tag.ToString())
                        {
                            allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(topcatname, topcatid, true);
                        }
                        else
                        {
                            allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(topcatname, topcatid, false);
                        }
                    }
                    allLib.dsfoo32ro32o90s3.rte4rtertre();
                    allControl.dfd967856dfg.IsWorkingOnData = false;
                    MultiSelectedLeftItem.Clear();
                    return;
                }
                else
                {
                    allControl.dfd967856dfg.IsWorkingOnData = false;
                }
            }
        }

        /// <summary>
        /// Selected items get #F6F6F6 text and others get black. OnUnselected runs the same body
        /// and reads IsSelected, so both handlers pick the right color.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            BrushConverter conv = new BrushConverter();
            SolidColorBrush whiteBrush = (SolidColorBrush)conv.ConvertFromString("#F6F6F6");
            whiteBrush.Freeze();
            SolidColorBrush blackBrush = (SolidColorBrush)conv.ConvertFromString("#000000");
            whiteBrush.Freeze();

            if (IsSelected)
                TabItemTextBlock.Foreground = whiteBrush;
            else
                TabItemTextBlock.Foreground = blackBrush;
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            BrushConverter conv = new BrushConverter();
            SolidColorBrush whiteBrush = (SolidColorBrush)conv.ConvertFromString("#F6F6F6");
            whiteBrush.Freeze();
            SolidColorBrush blackBrush = (SolidColorBrush)conv.ConvertFromString("#000000");
            whiteBrush.Freeze();

            if (IsSelected)
                TabItemTextBlock.Foreground = whiteBrush;
            else
                TabItemTextBlock.Foreground = blackBrush;
        }

        /// <summary>
        /// A folder counts as a subcategory source only if it exists, has no subdirectories and has
        /// at least one *.pdf file directly inside. Example: a folder holding only a.pdf gives
        /// true; adding any subfolder gives false; a folder with only text files, or a missing
        /// path, gives false.
        /// </summary>
        public bool IsSubCatDirectory(string fileName)
        {
            DirectoryInfo folder = new DirectoryInfo(fileName);
            if (folder != null && folder.Exists)
            {
                DirectoryInfo[] subfolders = folder.GetDirectories();
                FileInfo[] subPDFFiles = folder.GetFiles("*.pdf");

                if (subfolders.Length == 0 && subPDFFiles.Length != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds and opens a new context menu on every right press. First it selects this item and
        /// releases mouse capture and keyboard focus so the menu can take them. It also drops the
        /// multi-selection if this item is not part of it, so menu actions apply to this item alone
        /// or to a selection that contains it.
        /// </summary>
        void LeftTabItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
                if (allControl == null)
                {
                    allControl = (Application.Current.MainWindow as mainWindow).allControls;
                }

                // Without the left tab control no menu is shown and the press is not marked
                // handled.
                if (allControl == null || allControl.dfd967856dfg==null ) return;

                e.Handled = true;
                Mouse.Capture(null);
                Keyboard.Focus(null);
                Keyboard.ClearFocus();

                IsSelected = true;

                #region clear the multi-selection when this item is not part of it
                // A multi-selection that lacks this item gets its borders restored to #7E7F7F and
                // 0.3 opacity, and the list is cleared.
                if (MultiSelectedLeftItem.Count > 0 && !MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                    if (secondaryBG.CanFreeze) secondaryBG.Freeze();
                    for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                    {
                        if (MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                        {
                            Border selectedBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "LeftTabBd") as Border;
                            Border TopBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;
                            if (selectedBorder != null)
                                selectedBorder.Background = secondaryBG;
                            if (TopBorder != null)
                                TopBorder.Opacity = 0.3;
                        }

                    }
                    VirtualizingLeftTabPanel myVirtualTabPanel = LeftHelper.FindVirtualizingTabPanel(allControl.dfd967856dfg);
                    if (myVirtualTabPanel != null)
                        myVirtualTabPanel.UpdateLayout();
                    MultiSelectedLeftItem.Clear();
                }
                #endregion



                #region create context menu cm

                // The menu opens above the item, at most 300 high, with the TabMenuItemStyle
                // resource. Each menu item's Tag string selects the branch in
                // ContextMenuItem_Click.
                ContextMenu cm = new ContextMenu();

                cm.PlacementTarget = this;
                cm.Placement = PlacementMode.Top;
                cm.MaxHeight = 300;
                cm.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
                cm.IsVisibleChanged += new DependencyPropertyChangedEventHandler(Tabcm_IsVisibleChanged);

                // needSplit records whether the group just added has any items, so a separator
                // goes only between non-empty groups.
                bool needSplit = false;
                #endregion


                #region add the element to the context menu

                // Undo and Redo options first, followed by a separator.

                if ((Application.Current.MainWindow as mainWindow)!=null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack !=null )
                {
                    // Undo and redo entries appear when the command stack's next step belongs to
                    // this left tab control, matched by allControl.xfsdfbngrteer, or to this very
                    // item (TabControlType.LeftTabItem with the ID equal to Tag). The header uses
                    // the stack's hint text, or the generic Undo or Redo string when the hint is
                    // empty.
                    if (allControl != null && allControl.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.LeftTabControl
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == allControl.xfsdfbngrteer)
                    {
                        needSplit = true;
                        MenuItem mi = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            mi.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            mi.Header = SyleVia.Resources.Languages.Strings.Undo;
                        }
                        mi.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        mi.Tag = "undo";
                        cm.Items.Add(mi);
                    }
                    if (allControl != null && allControl.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.LeftTabControl
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == allControl.xfsdfbngrteer)
                    {
                        needSplit = true;
                        MenuItem mi = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            mi.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            mi.Header = SyleVia.Resources.Languages.Strings.Redo;
                        }
                        mi.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        mi.Tag = "redo";
                        cm.Items.Add(mi);
                    }
                   

                    // Item-level undo. The Tag null test must come before Tag.ToString() in the
                    // same condition.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo
                      && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.LeftTabItem
                      && this.Tag != null //NOTA: this checking is important
                      && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                    {
                       

                        needSplit = true;
                        MenuItem mi = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            mi.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            mi.Header = SyleVia.Resources.Languages.Strings.Undo;
                        }
                        mi.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        mi.Tag = "undo";
                        cm.Items.Add(mi);
                    }
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.LeftTabItem
                       && this.Tag != null //NOTA: this checking is important
                       && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                    {
                        needSplit = true;
                        MenuItem mi = new MenuItem();
                        if (!String.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            mi.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            mi.Header = SyleVia.Resources.Languages.Strings.Redo;
                        }
                        mi.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        mi.Tag = "redo";
                        cm.Items.Add(mi);
                    }

                }

                if (needSplit)
                {
                    needSplit = false;
                    Separator separator = new Separator();
                    separator.Opacity = 0.8;
                    cm.Items.Add(separator);
                }



                // Cut and Copy are always present. Their Tags, "cut" and "Copy", must match the
                // casing tested in ContextMenuItem_Click.
                MenuItem item1 = new MenuItem();
                item1.Header = SyleVia.Resources.Languages.Strings.Cut;
                item1.Click += new RoutedEventHandler(ContextMenuItem_Click);
                item1.Tag = "cut";
                cm.Items.Add(item1);

                MenuItem item2 = new MenuItem();
                item2.Header = SyleVia.Resources.Languages.Strings.Copy;
                item2.Click += new RoutedEventHandler(ContextMenuItem_Click);
                item2.Tag = "Copy";
                cm.Items.Add(item2);

                // A file list on the system clipboard takes priority. Paste (tag paste2) is
                // offered only if every path passes IsSubCatDirectory, and one failing path
                // disables it. Example: [A with PDFs only, B with a subfolder] gives no paste2.
                // Whenever the list is non-empty, all internal cut and copy state is cleared,
                // whether or not paste2 was added.
                if (Clipboard.ContainsFileDropList())
                {
                    var fileCol = Clipboard.GetFileDropList();

                    if (fileCol.Count > 0)
                    {
                       // Only subcategory folders may be pasted; a top category among them disables pasting.
                        List<string> selectedPath = new List<string>();
                        bool isAllow = true;
                        for (int i = 0; i < fileCol.Count; i++)
                        {
                            if (IsSubCatDirectory(fileCol[i]))
                            {
                                if(!selectedPath.Contains(fileCol[i]))
                                   selectedPath.Add(fileCol[i]);
                            }
                            else
                            {
                                isAllow = false;
                                break;
                            }
                        }

                        if (isAllow && selectedPath.Count > 0)
                        {
                            #region import to an existing top cat
                            MenuItem item11 = new MenuItem();
                            item11.Header = SyleVia.Resources.Languages.Strings.Paste;
                            item11.Click += new RoutedEventHandler(ContextMenuItem_Click);
                            item11.Tag = "paste2";
                            cm.Items.Add(item11);
                            
                            CustomTabControl.IsThereACut = false;
                            CustomTabControl.IsThereACopy = false;
                            LeftTabControl.IsThereACopy = false;
                            LeftTabControl.IsThereACut = false;
                            #endregion
                        }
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


                // Custom-tab content may be pasted here: a cut only if it came from a different
                // top category (CutTopCatID differs from Tag), a copy always.
                bool hasCutTop = false;
                if (CustomTabControl.IsThereACut && CustomTabControl.ToBeCutList.Count > 0 && CustomTabControl.CutTopCatID != null && this.Tag.ToString() != CustomTabControl.CutTopCatID)
                {
                    hasCutTop = true;
                }
                if (!hasCutTop && CustomTabControl.IsThereACopy && CustomTabControl.ToBeCopiedList.Count > 0)
                {
                    hasCutTop = true;
                }
                //Add paste command
                if ((LeftTabControl.IsThereACut && LeftTabControl.ToBeCutList.Count > 0 && allLib.sdfsdf32343232sdf32 != LeftTabControl.CutLibID)
                    || (LeftTabControl.IsThereACopy && LeftTabControl.ToBeCopiedList.Count > 0)
                    || hasCutTop)
                {
                    // Paste is offered for a left cut only when the current library
                    // sdfsdf32343232sdf32 differs from CutLibID. It is also offered for any
                    // non-empty left copy and for the custom-tab cases above.
                    MenuItem item12 = new MenuItem();
                    item12.Header = SyleVia.Resources.Languages.Strings.Paste;
                    item12.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item12.Tag = "Paste";
                    cm.Items.Add(item12);
                }

                // Import is always offered, and the separator after it closes the clipboard group.
                MenuItem itemImport = new MenuItem();
                itemImport.Header = SyleVia.Resources.Languages.Strings.Import;
                itemImport.Click += new RoutedEventHandler(ContextMenuItem_Click);
                itemImport.Tag = "import";
                cm.Items.Add(itemImport);

                Separator separator1 = new Separator();
                separator1.Opacity = 0.8;
                cm.Items.Add(separator1);

                needSplit = false;
                // Ordering commands need at least two tabs.
                if (allControl.dfd967856dfg.Items.Count >= 2)
                {
                    needSplit = true;

                    MenuItem item21 = new MenuItem();
                    item21.Header = SyleVia.Resources.Languages.Strings.Sort;
                    item21.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item21.Tag = "sort";
                    cm.Items.Add(item21);

                    if (allControl.dfd967856dfg != null)
                    {
                        // Move to First needs the selection not to be the leading block already.
                        // With a multi-selection, which at this point contains this item, it
                        // appears only if one of the first N tabs is unselected, N being the
                        // selection size. Example: tabs A B C D with {A, B} selected hide it; {A,
                        // C} shows it. It never appears when everything is selected; with no
                        // selection, it appears unless this is the first tab.
                        int index = allControl.dfd967856dfg.Items.IndexOf(this);
                        bool allow = false;
                        if (MultiSelectedLeftItem.Count > 0)
                        {
                            if (MultiSelectedLeftItem.Count  == allControl.dfd967856dfg.Items.Count)
                            {
                                allow = false;
                            }
                            else if (allControl.dfd967856dfg.Items.Count >= MultiSelectedLeftItem.Count)
                            {
                                allow = false;
                                for (int i = 0; i < MultiSelectedLeftItem.Count; i++)
                                {
                                    if (MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString())==false)
                                    {
                                        allow = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (allow || (MultiSelectedLeftItem.Count == 0 && index != 0))
                        {
                            needSplit = true;
                            MenuItem item22 = new MenuItem();
                            item22.Header = SyleVia.Resources.Languages.Strings.Move_to_First;
                            item22.Click += new RoutedEventHandler(ContextMenuItem_Click);
                            item22.Tag = "first";
                            cm.Items.Add(item22);

                        }

                    }
                    if (allControl.dfd967856dfg != null)
                    {
                        // Move to Last uses the same test over the last N tabs. Example: with tabs
                        // A B C D, {C, D} selected hides it and {B, D} shows it. Without a
                        // selection it is offered unless this is the last tab.
                        int index = allControl.dfd967856dfg.Items.IndexOf(this);
                        bool allow = false;
                        if (MultiSelectedLeftItem.Count > 0)
                        {
                            if (MultiSelectedLeftItem.Count == allControl.dfd967856dfg.Items.Count)
                            {
                                allow = false;
                            }
                            else if (allControl.dfd967856dfg.Items.Count >= MultiSelectedLeftItem.Count)
                            {
                                allow = false;

                                for (int i = allControl.dfd967856dfg.Items.Count - MultiSelectedLeftItem.Count; i < allControl.dfd967856dfg.Items.Count; i++)
                                {
                                    if (MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()) == false)
                                    {
                                        allow = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (allow || (MultiSelectedLeftItem.Count == 0 && index != allControl.dfd967856dfg.Items.Count - 1))
                        {
                            needSplit = true;
                            MenuItem item23 = new MenuItem();
                            item23.Header = SyleVia.Resources.Languages.Strings.Move_to_Last;
                            item23.Click += new RoutedEventHandler(ContextMenuItem_Click);
                            item23.Tag = "last";
                            cm.Items.Add(item23);
                        }
                    }
                }

                if (needSplit)
                {
                    Separator separator2 = new Separator();
                    separator2.Opacity = 0.8;
                    cm.Items.Add(separator2);
                }

                needSplit = false;
                // Select All needs two or more tabs with at least one not yet selected. Delete All
                // needs two or more tabs, so a lone tab is removed through its close button.
                if (allControl.dfd967856dfg.Items.Count >= 2 && MultiSelectedLeftItem.Count < allControl.dfd967856dfg.Items.Count)
                {
                    needSplit = true;
                    MenuItem item3 = new MenuItem();
                    item3.Header = SyleVia.Resources.Languages.Strings.SelectAll;
                    item3.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item3.Tag = "SelectAll";
                    cm.Items.Add(item3);
                }

                if (allControl.dfd967856dfg.Items.Count >= 2)
                {
                    needSplit = true;
                    MenuItem item3 = new MenuItem();
                    item3.Header = SyleVia.Resources.Languages.Strings.DeleteAll;
                    item3.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item3.Tag = "DeleteAll";
                    cm.Items.Add(item3);
                }

                // Selection-wide commands appear only when the right-clicked item is in the
                // multi-selection.
                if (MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    needSplit = true;

                    MenuItem item7 = new MenuItem();
                    item7.Header = SyleVia.Resources.Languages.Strings.UndoSelection;
                    item7.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item7.Tag = "UndoSelection";
                    cm.Items.Add(item7);

                    MenuItem item9 = new MenuItem();
                    item9.Header = SyleVia.Resources.Languages.Strings.DeleteSelection;
                    item9.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    item9.Tag = "DeleteSelection";
                    cm.Items.Add(item9);
                }

                if (needSplit)
                {
                    Separator separator4 = new Separator();
                    separator4.Opacity = 0.8;
                    cm.Items.Add(separator4);
                }

                MenuItem item6 = new MenuItem();
                item6.Header = SyleVia.Resources.Languages.Strings.CreateNewItem;
                item6.Click += new RoutedEventHandler(ContextMenuItem_Click);
                item6.Tag = "CreateNewItem";
                cm.Items.Add(item6);
                #endregion

                #region Display it
                // The menu is assigned to this item and gets the event-swallowing mouse handlers
                // below. It is then opened explicitly, with focus and mouse capture given to it.
                this.ContextMenu = cm;

                if (ContextMenu != null)
                {
                    ContextMenu.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(ContextMenu_PreviewMouseMove);
                    ContextMenu.MouseEnter += new System.Windows.Input.MouseEventHandler(ContextMenu_MouseEnter);
                    ContextMenu.MouseLeave += new System.Windows.Input.MouseEventHandler(ContextMenu_MouseLeave);
                    ContextMenu.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(ContextMenu_PreviewMouseWheel);


                    // Focus and capture go to the menu so keyboard and mouse input reach it as
                    // soon as it opens.
                    ContextMenu.Focus();
                    ContextMenu.CaptureMouse();
                    ContextMenu.IsOpen = true;
                    Keyboard.Focus(ContextMenu);
                    Mouse.Capture(ContextMenu);
                    FocusManager.SetFocusedElement(ContextMenu, ContextMenu);
                }
                e.Handled = true;
                #endregion Display it
        }

        /// <summary>
        /// Marks mouse-wheel events over the menu handled. The three handlers below do the same for
        /// move, enter and leave, so these events end at the menu.
        /// </summary>
        void ContextMenu_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        void ContextMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        void ContextMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        void ContextMenu_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Dispatches on the menu item's Tag string. Equals on the boxed string compares text, so
        /// case matters ("Copy" but "cut"). Branches that change the left list or the library set
        /// isExecuted, and rte4rtertre is then called once at the end. Undo, redo, import, copy and
        /// cut do not set it.
        /// </summary>
        void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            bool isExecuted = false;

            MenuItem mi = sender as MenuItem;
            if (mi == null) return;

            //move first 
            if (mi.Tag.Equals("first"))
            {
                isExecuted = true;
                #region Fun 1
                // With a multi-selection that contains this item, the control moves the whole
                // selection.
                if (MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    allControl.dfd967856dfg.MoveMultiLeftTabItems(true);
                }
                else
                {
                    drfreew myLib = null;
                    if (allLib != null)
                    {
                        myLib = allLib.dsfoo32ro32o90s3;
                    }

                    // Snapshot of (name, ID) pairs in the current tab order, handed to
                    // ChangeOrderTopCatCommandItem so undo can restore it.
                    List<sdf3423dsfsd> previousOrder = new List<sdf3423dsfsd>();
                    for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                    {
                        sdf3423dsfsd element = new sdf3423dsfsd((allControl.dfd967856dfg.Items[i] as LeftTabItem).TabItemTextBlock.Text, (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                        previousOrder.Add(element);
                    }

                    // IsWorkingOnData is true only while the item is removed and reinserted at
                    // index 0.
                    allControl.dfd967856dfg.IsWorkingOnData = true;
                    allControl.dfd967856dfg.Items.Remove(this);
                    allControl.dfd967856dfg.Items.Insert(0, this);
                    allControl.dfd967856dfg.IsWorkingOnData = false;

                    //Correct the order in the library.
                    if (allLib != null && allControl.dfd967856dfg.Tag != null && allLib.dsfoo32ro32o90s3 != null && allLib.sdfsdf32343232sdf32 == allControl.dfd967856dfg.Tag.ToString())
                    {
                        // The library's sdf3423dsfgefs is rebuilt from the new tab order only when
                        // the working library sdfsdf32343232sdf32 equals the control's Tag.
                        // Otherwise only the tabs move.
                        allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();

                        for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                        {
                            string topitemname = (allControl.dfd967856dfg.Items[i] as LeftTabItem).TabItemTextBlock.Text;
                            string topitemID = (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString();
                            sdf3423dsfsd bkInfo = new sdf3423dsfsd(topitemname, topitemID);
                            if (!allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Contains(bkInfo))
                            {
                                allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Add(bkInfo);
                            }
                        }

                        allLib.dsfoo32ro32o90s3.rte4rtertre();
                    }

                    // Selects the moved item, scrolls the panel to it and highlights it.
                    allControl.dfd967856dfg.SelectedIndex = 0;


                    VirtualizingLeftTabPanel myVirtualTabPanel = allControl.dfd967856dfg.Template.FindName("PART_LeftTabPanel", allControl.dfd967856dfg) as VirtualizingLeftTabPanel;
                    if (myVirtualTabPanel != null && allControl.dfd967856dfg.SelectedIndex >= 0)
                    {
                        myVirtualTabPanel.MakeVisible(allControl.dfd967856dfg.Items[allControl.dfd967856dfg.SelectedIndex] as Visual, Rect.Empty);
                    }
                    (allControl.dfd967856dfg.Items[0] as LeftTabItem).CreateHighLightAdorner();

                    FileCommandStack.IsWorkingOnFiles = true;
                    // The undo command records the library and the order before the move.
                    // IsWorkingOnFiles is raised only while the command is built and enqueued.
                    ChangeOrderTopCatCommandItem ccoTopCatCmd = new ChangeOrderTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), myLib, previousOrder);
                    ccoTopCatCmd.TabType = TabControlType.LeftTabControl;
                    ccoTopCatCmd.CreatedTimeTick = DateTime.Now.Ticks;

                    if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls!=null)
                    {
                        ccoTopCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoTopCatCmd);
                    FileCommandStack.IsWorkingOnFiles = false;
                }
                #endregion

            }
            else if (mi.Tag.Equals("last"))
            {
                isExecuted = true;

                #region Fun 2
                // Mirror of Move to First, toward the end.
                if (MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    allControl.dfd967856dfg.MoveMultiLeftTabItems(false);
                }
                else
                {
                    drfreew myLib = null;
                    if (allLib != null)
                    {
                        myLib = allLib.dsfoo32ro32o90s3;
                    }

                    List<sdf3423dsfsd> previousOrder = new List<sdf3423dsfsd>();
                    for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                    {
                        sdf3423dsfsd element = new sdf3423dsfsd((allControl.dfd967856dfg.Items[i] as LeftTabItem).TabItemTextBlock.Text, (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                        previousOrder.Add(element);
                    }

                    allControl.dfd967856dfg.IsWorkingOnData = true;
                    allControl.dfd967856dfg.Items.Remove(this);
                    // After Remove, inserting at Items.Count appends the item. Example: with 5
                    // tabs, removal leaves 4, and inserting at index 4 puts the item last.
                    allControl.dfd967856dfg.Items.Insert(allControl.dfd967856dfg.Items.Count, this);
                    allControl.dfd967856dfg.IsWorkingOnData = false;

                    //Correct the order in the library.
                    if (allLib != null && allControl.dfd967856dfg.Tag != null && allLib.dsfoo32ro32o90s3 != null && allLib.sdfsdf32343232sdf32 == allControl.dfd967856dfg.Tag.ToString())
                    {
                        allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();

                        for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                        {
                            string topitemname = (allControl.dfd967856dfg.Items[i] as LeftTabItem).TabItemTextBlock.Text;
                            string topitemID = (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString();
                            sdf3423dsfsd bkInfo = new sdf3423dsfsd(topitemname, topitemID);
                            if (!allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Contains(bkInfo))
                            {
                                allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Add(bkInfo);
                            }
                        }

                        allLib.dsfoo32ro32o90s3.rte4rtertre();
                    }

                    // Selects the last tab, which is the moved item, then scrolls to it and
                    // highlights it.
                    allControl.dfd967856dfg.SelectedIndex = allControl.dfd967856dfg.Items.Count - 1;

                    VirtualizingLeftTabPanel myVirtualTabPanel = allControl.dfd967856dfg.Template.FindName("PART_LeftTabPanel", allControl.dfd967856dfg) as VirtualizingLeftTabPanel;
                    if (myVirtualTabPanel != null && allControl.dfd967856dfg.SelectedIndex >= 0)
                    {
                        myVirtualTabPanel.MakeVisible(allControl.dfd967856dfg.Items[allControl.dfd967856dfg.SelectedIndex] as Visual, Rect.Empty);
                    }

                    if (allControl.dfd967856dfg.SelectedIndex >= 0)
                        (allControl.dfd967856dfg.Items[allControl.dfd967856dfg.SelectedIndex] as LeftTabItem).CreateHighLightAdorner();

                    FileCommandStack.IsWorkingOnFiles = true;
                    ChangeOrderTopCatCommandItem ccoTopCatCmd = new ChangeOrderTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), myLib, previousOrder);
                    ccoTopCatCmd.TabType = TabControlType.LeftTabControl;
                    ccoTopCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                    if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        ccoTopCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoTopCatCmd);
                    FileCommandStack.IsWorkingOnFiles = false;
                }
                #endregion
            }
            else if (mi.Tag.Equals("undo"))
            {
                // Undo and redo pass to the main window's command stack when it can act. Neither
                // sets isExecuted.
                if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                }
            }
            else if (mi.Tag.Equals("redo"))
            {
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                }
            }
            else if (mi.Tag.Equals("import"))
            {
                #region Fun 3
                //invoke the expanded folder browser dialog
                List<string> invalidPool = new List<string>();
                // Each string in droelsooewo.InfoString goes to the folder browser in invalidPool,
                // along with PathType.FoldersOnly. ImportPDFFile then imports the chosen folders,
                // with this item's Tag as the command target.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                    {
                        invalidPool.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                    }
                }
                //Only subcategory folders are imported.
                List<string> filenames = MyFolderBrowser.ShowImportFile(invalidPool, PathType.FoldersOnly);

                if (filenames != null && filenames.Count > 0 && this.Tag != null)
                {
                    ImportPDFFile(filenames, TabControlType.LeftTabItem, this.Tag.ToString());
                }
                #endregion
            }
            else if (mi.Tag.Equals("sort"))
            {
                isExecuted = true;

                #region Command sort
                // Sort keeps the old order for undo, calls dfgdfgy54gnmnbvrter on the library,
                // then rebuilds the tabs from sdf3423dsfgefs, so the new order is whatever that
                // list holds afterwards. The item matching y4543dsfs3432dfd, read before the tabs
                // are cleared, is the one passed true.
                drfreew myLib = null;
                List<sdf3423dsfsd> previousOrder = new List<sdf3423dsfsd>();

                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                {
                    sdf3423dsfsd element = new sdf3423dsfsd((allControl.dfd967856dfg.Items[i] as LeftTabItem).TabItemTextBlock.Text, (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                    previousOrder.Add(element);
                }

                myLib = allLib.dsfoo32ro32o90s3;
                allLib.dsfoo32ro32o90s3.dfgdfgy54gnmnbvrter();
                allControl.dfd967856dfg.IsWorkingOnData = true;
                string SelectedTopCatID = allLib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                allControl.dfd967856dfg.Items.Clear();
                allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load
                for (int p = 0; p < allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; p++)
                {
                    if (allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[p].ID == SelectedTopCatID)
                    {
                        allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[p].Name, allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[p].ID, true);
                    }
                    else
                    {
                        allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[p].Name, allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[p].ID, false);
                    }
                }
                allControl.dfd967856dfg.IsWorkingOnData = false;


                MultiSelectedLeftItem.Clear();

                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderTopCatCommandItem ccoTopCatCmd = new ChangeOrderTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), myLib, previousOrder);
                ccoTopCatCmd.TabType = TabControlType.LeftTabControl;
                ccoTopCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    ccoTopCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                }
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoTopCatCmd);
                FileCommandStack.IsWorkingOnFiles = false;
                #endregion
            }
            else if (mi.Tag.Equals("DeleteAll"))
            {
                isExecuted = true;

                #region Delete All.
                // Delete All: only an explicit No cancels. posInt is the index of the
                // right-clicked item and is stored on the command.
                MessageBoxResult mbResult = MyMessageBox.Show(Application.Current.MainWindow, sender as FrameworkElement, SyleVia.Resources.Languages.Strings.AreSureDeleteAllItem);
                if (mbResult == MessageBoxResult.Yes)
                {

                }
                else if (mbResult == MessageBoxResult.No)
                {
                    return;
                }

                if (MultiSelectedLeftItem != null && MultiSelectedLeftItem.Count > 0)
                {
                    MultiSelectedLeftItem.Clear();
                }
                int posInt = allControl.dfd967856dfg.Items.IndexOf(this);
                List<string> needRemoveAdds = new List<string>();
                List<fds43r45342dd> toBeRemovedBookCoverINFOList = new List<fds43r45342dd>();

                if (allLib != null && allLib.dsfoo32ro32o90s3 != null)
                {
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();//load

                    // Collects each ID in sdf3423dsfgefs once, plus the first matching entry in
                    // sdf34e23fds, and stores the ID's position i in that entry's sdfsdf32432.
                    // Both lists and y4543dsfs3432dfd are then emptied and rte4rtertre is called.
                    for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
                    {
                        if (!needRemoveAdds.Contains(allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID))
                        {
                            needRemoveAdds.Add(allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID);

                            #region For Redo and Undo
                            for (int j = 0; j < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                            {
                                if (allLib.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == allLib.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID)
                                {
                                    if (toBeRemovedBookCoverINFOList.Contains(allLib.dsfoo32ro32o90s3.sdf34e23fds[j]))
                                    {
                                        break;
                                    }
                                    allLib.dsfoo32ro32o90s3.sdf34e23fds[j].sdfsdf32432 = i;     //NOTE
                                    toBeRemovedBookCoverINFOList.Add(allLib.dsfoo32ro32o90s3.sdf34e23fds[j]);
                                    break;
                                }
                            }
                            #endregion
                        }
                    }
                    allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();
                    allLib.dsfoo32ro32o90s3.sdf34e23fds.Clear();
                    allLib.dsfoo32ro32o90s3.y4543dsfs3432dfd = null;
                    allLib.dsfoo32ro32o90s3.rte4rtertre();
                }

                allControl.dfd967856dfg.Items.Clear();      //clear the left tabs.

                //Unbind the book control.
                if (allControl.dfgdf345435!=null && allControl.dfgdf345435.Count > 0)
                {
                    // Each entry of dfgdf345435 whose Tag matches a removed ID gets
                    // IsWorkingOnBackgroundUI set false and its Tag cleared. Only the first match
                    // per ID is changed.
                    for (int i = 0; i < needRemoveAdds.Count; i++)
                    {
                        for (int j = 0; j < allControl.dfgdf345435.Count; j++)
                        {
                            if (allControl.dfgdf345435[j].Tag != null && allControl.dfgdf345435[j].Tag.ToString() == needRemoveAdds[i])
                            {
                                allControl.dfgdf345435[j].IsWorkingOnBackgroundUI = false;
                                allControl.dfgdf345435[j].Tag = null;
                                
                                break;
                            }
                        }
                    }
                }

                #region Delete the related tasks waiting in the background lists

                // Pending background work for every removed ID is purged from the three queues,
                // each under its own lock. Each loop walks backwards so removals keep indices
                // valid.
                for (int i = 0; i < needRemoveAdds.Count; i++)
                {
                    string thisID = needRemoveAdds[i];
                    if (thisID != null)
                    {
                        lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                        {
                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int k = mdsiowoeroriee.TaskList.Count - 1; k >= 0; k--)
                                {
                                    if (mdsiowoeroriee.TaskList[k].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[k].BookToken != null && mdsiowoeroriee.TaskList[k].BookToken.indexBook != null && mdsiowoeroriee.TaskList[k].BookToken.indexBook.ghjntytyertre == thisID)
                                    {
                                        mdsiowoeroriee.TaskList.RemoveAt(k);
                                    }
                                }
                            }
                        }

                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                            {
                                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; k >= 0; k--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[k].ghjntytyertre == thisID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(k);
                                    }
                                }
                            }

                        }

                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; k >= 0; k--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[k].indexBook.ghjntytyertre == thisID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(k);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                
                // For each removed entry, the same five removal records and two ID lists are
                // filled as in the single delete from the close button.
                for(int k = 0; k < toBeRemovedBookCoverINFOList.Count; k++)
                {
                    //Files
                    fds43r45342dd toBeRemovedBookCoverINFO = toBeRemovedBookCoverINFOList[k];
                    string thisID = toBeRemovedBookCoverINFO.adfs234dfsdfd;

                    //Remove the related records in the remove queue
                    for (int p = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; p >= 0; p--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[p].ID == thisID)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(p);
                        }
                    }

                    string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCat = new RemoveFileInfo();
                    rmSubCat.filename = filename;
                    rmSubCat.ID = thisID;
                    rmSubCat.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCat);
                    }

                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.adfs234dfsdfd + ".xml");
                    RemoveFileInfo rmSubCatXML = new RemoveFileInfo();
                    rmSubCatXML.filename = filename;
                    rmSubCatXML.ID = thisID;
                    rmSubCatXML.fileType = RemoveFileInfo.RemoveFileType.File;
                    rmSubCatXML.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatXML))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatXML);
                    }

                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCatImg = new RemoveFileInfo();
                    rmSubCatImg.filename = filename;
                    rmSubCatImg.ID = thisID;
                    rmSubCatImg.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCatImg.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatImg))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatImg);
                    }

                    RemoveFileInfo rmSearchCat = new RemoveFileInfo();
                    rmSearchCat.filename = null;
                    rmSearchCat.ID = thisID;
                    rmSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                    rmSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSearchCat);
                    }

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(thisID))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(thisID);
                    }

                    RemoveFileInfo rmNoteSearchCat = new RemoveFileInfo();
                    rmNoteSearchCat.filename = null;
                    rmNoteSearchCat.ID = thisID;
                    rmNoteSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                    rmNoteSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmNoteSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmNoteSearchCat);
                    }

                    if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(thisID))
                    {
                        SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(thisID);
                    }
                   
                }
                #region Remove Cache timer
                // The same shared 5-second timer start as in the single delete, run once after all
                // records are queued.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                #endregion Remove Cache timer

                if (((Application.Current.MainWindow as mainWindow)).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }

                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }

                FileCommandStack.IsWorkingOnFiles = true;
                // The list is reversed before it goes into the command. Example: entries collected
                // in the order A, B, C reach RemoveTopCatCommandItem as C, B, A.
                toBeRemovedBookCoverINFOList.Reverse();
                RemoveTopCatCommandItem rmCmaCatCmd = new RemoveTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), toBeRemovedBookCoverINFOList);
                rmCmaCatCmd.TabType = TabControlType.LeftTabControl;
                rmCmaCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                rmCmaCatCmd.PosInt = posInt;
                if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    rmCmaCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                }
                rmCmaCatCmd.TabItemID = this.Tag.ToString();
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(rmCmaCatCmd);
                FileCommandStack.IsWorkingOnFiles = false;

                //Everything is gone: clear the right and center.
                allControl.sdfsdfsdfsdf(null);
                allControl.sdfdsfwqu65464dfg(null);
                allControl.dfsgwdsf45324234(null);
                allControl.fgdf8567546 = null;
                allControl.sada5643543 = null;
                allControl.dsfds86745vbcvcx = null;

                // The library lists are cleared again after the command is built, and rte4rtertre
                // runs again.
                allLib.dsfoo32ro32o90s3.y4543dsfs3432dfd = null;
                allLib.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();
                allLib.dsfoo32ro32o90s3.sdf34e23fds.Clear();
                allLib.dsfoo32ro32o90s3.rte4rtertre();

                #region Reset all the variables
                // Clears every selection list and every cut and copy state in the three controls.
                MultiSelectedLeftItem.Clear();
                CustomTabItem.MultiSelectedCustomItem.Clear();
                RightTabItem.MultiSelectedRightItem.Clear();

                LeftTabControl.ToBeCopiedList.Clear();
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.IsThereACut = false;

                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;

                CustomTabControl.ToBeCopiedList.Clear();
                CustomTabControl.ToBeCutList.Clear();
                CustomTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                #endregion
                #endregion
            }
            else if (mi.Tag.Equals("UndoSelection"))
            {
                isExecuted = true;

                #region UndoSelection
                // Undo Selection rebuilds the tabs from sdf34e23fds exactly as a double-click on a
                // selected item does, with this item passed true, then clears the multi-selection.
                allControl.dfd967856dfg.IsWorkingOnData = true;
                allControl.dfd967856dfg.Items.Clear();
                allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load

                for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    string topcatname = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf;
                    string topcatid = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                    if (topcatid == this.Tag.ToString())
                    {
                        allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(topcatname, topcatid, true);
                    }
                    else
                    {
                        allControl.dfd967856dfg.AddNewUIOnlyLeftTabItem(topcatname, topcatid, false);
                    }
                }
                allLib.dsfoo32ro32o90s3.rte4rtertre();
                allControl.dfd967856dfg.IsWorkingOnData = false;
                MultiSelectedLeftItem.Clear();
                #endregion
            }
            else if (mi.Tag.Equals("DeleteSelection"))
            {

                // Delete Selection: only an explicit No cancels, and isExecuted is set only after
                // confirmation.
                MessageBoxResult mbResult = MyMessageBox.Show(Application.Current.MainWindow, sender as FrameworkElement, SyleVia.Resources.Languages.Strings.AreYouSureToDeleteSelectedItems);
                if (mbResult == MessageBoxResult.Yes)
                {

                }
                else if (mbResult == MessageBoxResult.No)
                {
                    return;
                }
                isExecuted = true;

                #region Delete Multi-Selection
                int posInt = allControl.dfd967856dfg.Items.IndexOf(this);
                List<string> needRemoveAdds = new List<string>();
                List<fds43r45342dd> toBeRemovedBookCoverINFOList = new List<fds43r45342dd>();

                if (allLib != null && allLib.dsfoo32ro32o90s3 != null)
                {
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                }

                // Walks the tabs in order. Each selected ID is collected once along with its first
                // sdf34e23fds entry, the tab index goes into sdfsdf32432, and the ID leaves
                // MultiSelectedLeftItem. The walk stops once the list is empty. Example: tabs A B
                // C D with {B, D} collect B at index 1 and D at index 3, then stop.
                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                {
                    if (MultiSelectedLeftItem != null && MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                    {
                        if (!needRemoveAdds.Contains((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
                        {
                            needRemoveAdds.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());

                            #region For Redo and Undo
                            for (int j = 0; j < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                            {
                                if (allLib.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == (allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString())
                                {
                                    if (toBeRemovedBookCoverINFOList.Contains(allLib.dsfoo32ro32o90s3.sdf34e23fds[j]))
                                    {
                                        break;
                                    }
                                    allLib.dsfoo32ro32o90s3.sdf34e23fds[j].sdfsdf32432 = i;     //NOTE
                                    toBeRemovedBookCoverINFOList.Add(allLib.dsfoo32ro32o90s3.sdf34e23fds[j]);
                                    break;
                                }
                            }
                            #endregion
                        }

                        MultiSelectedLeftItem.Remove((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                    }

                    if (MultiSelectedLeftItem.Count == 0)
                    {
                        break;
                    }
                }


                // Each ID goes to dsfsdf32fhfdg, followed by a single rte4rtertre call.
                for (int i = 0; i < needRemoveAdds.Count; i++)
                {
                    allLib.dsfoo32ro32o90s3.dsfsdf32fhfdg(needRemoveAdds[i]);
                }
                allLib.dsfoo32ro32o90s3.rte4rtertre();


                #region Refresh the tabs.

                // Removes one tab per collected ID. Each search starts from the beginning because
                // indices shift after every removal.
                for (int i = 0; i < needRemoveAdds.Count; i++)
                {
                    for (int k = 0; k < allControl.dfd967856dfg.Items.Count; k++)
                    {
                        if ((allControl.dfd967856dfg.Items[k] as LeftTabItem).Tag.ToString() == needRemoveAdds[i])
                        {
                            allControl.dfd967856dfg.Items.RemoveAt(k);
                            break;
                        }
                    }
                }
                #endregion

                //Unbind the book control.
                if (allControl.dfgdf345435 !=null && allControl.dfgdf345435.Count > 0)
                {
                    // The same unbinding of dfgdf345435 entries as in Delete All.
                    for (int i = 0; i < needRemoveAdds.Count; i++)
                    {
                        for (int j = 0; j < allControl.dfgdf345435.Count; j++)
                        {
                            if (allControl.dfgdf345435[j].Tag != null && allControl.dfgdf345435[j].Tag.ToString() == needRemoveAdds[i])
                            {
                                allControl.dfgdf345435[j].IsWorkingOnBackgroundUI = false;
                                allControl.dfgdf345435[j].Tag = null;
                                
                                break;
                            }
                        }
                    }
                }

                #region Delete the related tasks waiting in the background lists
                // The same queue purge as in Delete All.
                for (int i = 0; i < needRemoveAdds.Count; i++)
                {
                    string thisID = needRemoveAdds[i];
                    if (thisID != null)
                    {
                        lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                        {
                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int k = mdsiowoeroriee.TaskList.Count - 1; k >= 0; k--)
                                {
                                    if (mdsiowoeroriee.TaskList[k].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[k].BookToken != null && mdsiowoeroriee.TaskList[k].BookToken.indexBook != null && mdsiowoeroriee.TaskList[k].BookToken.indexBook.ghjntytyertre == thisID)
                                    {
                                        mdsiowoeroriee.TaskList.RemoveAt(k);
                                    }
                                }
                            }
                        }

                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                            {
                                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; k >= 0; k--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[k].ghjntytyertre == thisID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(k);
                                    }
                                }
                            }
                        }

                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; k >= 0; k--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[k].indexBook.ghjntytyertre == thisID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(k);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                
                // The same removal records as in the other delete paths.
                for(int k = 0; k < toBeRemovedBookCoverINFOList.Count; k++)
                {
                    //Files
                    fds43r45342dd toBeRemovedBookCoverINFO = toBeRemovedBookCoverINFOList[k];
                    string thisID = toBeRemovedBookCoverINFO.adfs234dfsdfd;

                    //Remove the related records in the remove queue
                    for (int p = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; p >= 0; p--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[p].ID == thisID)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(p);
                        }
                    }

                    string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCat = new RemoveFileInfo();
                    rmSubCat.filename = filename;
                    rmSubCat.ID = thisID;
                    rmSubCat.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCat);
                    }

                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.adfs234dfsdfd + ".xml");
                    RemoveFileInfo rmSubCatXML = new RemoveFileInfo();
                    rmSubCatXML.filename = filename;
                    rmSubCatXML.ID = thisID;
                    rmSubCatXML.fileType = RemoveFileInfo.RemoveFileType.File;
                    rmSubCatXML.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatXML))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatXML);
                    }

                    filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdafsad243523dfdfs);
                    filename = System.IO.Path.Combine(filename, toBeRemovedBookCoverINFO.sdfsd324dvcv3);
                    RemoveFileInfo rmSubCatImg = new RemoveFileInfo();
                    rmSubCatImg.filename = filename;
                    rmSubCatImg.ID = thisID;
                    rmSubCatImg.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    rmSubCatImg.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSubCatImg))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSubCatImg);
                    }

                    RemoveFileInfo rmSearchCat = new RemoveFileInfo();
                    rmSearchCat.filename = null;
                    rmSearchCat.ID = thisID;
                    rmSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                    rmSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmSearchCat);
                    }

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(thisID))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(thisID);
                    }

                    RemoveFileInfo rmNoteSearchCat = new RemoveFileInfo();
                    rmNoteSearchCat.filename = null;
                    rmNoteSearchCat.ID = thisID;
                    rmNoteSearchCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                    rmNoteSearchCat.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmNoteSearchCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmNoteSearchCat);
                    }

                    if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(thisID))
                    {
                        SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(thisID);
                    }
                   
                }
                #region Remove Cache timer
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                #endregion Remove Cache timer

                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }

                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }

                FileCommandStack.IsWorkingOnFiles = true;
                // As in Delete All, the collected list is reversed for the command. posInt is the
                // right-clicked item's index before any removal.
                toBeRemovedBookCoverINFOList.Reverse();
                RemoveTopCatCommandItem rmCmaCatCmd = new RemoveTopCatCommandItem(((Application.Current.MainWindow as mainWindow).MyFileCommandStack), toBeRemovedBookCoverINFOList);
                rmCmaCatCmd.TabType = TabControlType.LeftTabControl;
                rmCmaCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                rmCmaCatCmd.PosInt = posInt;
                if ((Application.Current.MainWindow as mainWindow) != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    rmCmaCatCmd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                }
                rmCmaCatCmd.TabItemID = this.Tag.ToString();
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(rmCmaCatCmd);
                FileCommandStack.IsWorkingOnFiles = false;


                // If the selection covered every entry, the dependent views are cleared.
                if (allLib.dsfoo32ro32o90s3.sdf34e23fds.Count == 0)
                {
                    allControl.sdfsdfsdfsdf(null);
                    allControl.sada5643543 = null;
                    allControl.sdfdsfwqu65464dfg(null);
                    allControl.dsfds86745vbcvcx = null;
                    allControl.dfsgwdsf45324234(null);
                    allControl.fgdf8567546 = null;
                }

                // All selection, cut and copy state is reset, as after Delete All.
                MultiSelectedLeftItem.Clear();
                CustomTabItem.MultiSelectedCustomItem.Clear();
                RightTabItem.MultiSelectedRightItem.Clear();

                LeftTabControl.ToBeCopiedList.Clear();
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.IsThereACut = false;

                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;

                CustomTabControl.ToBeCopiedList.Clear();
                CustomTabControl.ToBeCutList.Clear();
                CustomTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                #endregion
            }
            else if(mi.Tag.Equals("CreateNewItem"))
            {
                isExecuted = true;

                // The left tab control's AddNewTopCat creates the new top category.
                allControl.dfd967856dfg.AddNewTopCat();
            }
            else if (mi.Tag.Equals("SelectAll"))
            {
                isExecuted = true;

                #region SelectAll
                // Paints every tab as selected (#748085 with 0.05 top-border opacity) and appends
                // each ID to MultiSelectedLeftItem.
                for (int i = 0; i < allControl.dfd967856dfg.Items.Count; i++)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush secondaryBG = (SolidColorBrush)bc.ConvertFromString("#748085");

                    Border selectedBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "LeftTabBd") as Border;
                    Border TopBorder = UIChildFinder.FindChild(allControl.dfd967856dfg.Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;
                    if (selectedBorder != null)
                        selectedBorder.Background = secondaryBG;
                    if (TopBorder != null)
                        TopBorder.Opacity = 0.05;
                    MultiSelectedLeftItem.Add((allControl.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
                }
                #endregion
            }
            else if (mi.Tag.Equals("Copy"))
            {
                // Copy clears the system clipboard and most pending copy and cut state in the
                // three controls. The copied IDs are the whole selection when it contains this
                // item, otherwise just this item. The library ID dsfsfsdf is stored in
                // CopiedLibID, and the copied tabs are highlighted.
                Clipboard.Clear();
                //Clear
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;

                LeftTabControl.ToBeCopiedList.Clear();
                LeftTabControl.IsThereACut = false;

                CustomTabControl.ToBeCopiedList.Clear();
                CustomTabControl.IsThereACut = false;
                CustomTabControl.IsThereACopy = false;
                CustomTabControl.ToBeCutList.Clear();

                if (MultiSelectedLeftItem.Count > 0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    LeftTabControl.ToBeCopiedList.AddRange(MultiSelectedLeftItem);
                }
                else
                {
                    LeftTabControl.ToBeCopiedList.Add(this.Tag.ToString());
                }
                LeftTabControl.IsThereACopy = true;
                LeftTabControl.CopiedLibID = allLib.dsfoo32ro32o90s3.dsfsfsdf;
                allControl.dfd967856dfg.HighLightTabItems(LeftTabControl.ToBeCopiedList);
            }
            else if (mi.Tag.Equals("Paste"))
            {
                // Paste uses the first pending source in this order: custom copy, custom cut, left
                // copy, then left cut when CutLibID differs from this Tag. Afterwards every cut
                // and copy state is cleared, so each pending paste runs at most once.
                isExecuted = true;

                MultiSelectedLeftItem.Clear();

                if (CustomTabControl.IsThereACopy && CustomTabControl.ToBeCopiedList.Count > 0)
                {
                    allControl.saddasdweqwewqeqwe.CopyAndPasteSomeCustomTabItems();
                    // After a custom paste this item is selected.
                    this.IsSelected = true;
                }
                else if (CustomTabControl.IsThereACut && CustomTabControl.ToBeCutList.Count > 0)
                {
                    allControl.saddasdweqwewqeqwe.CutAndPasteSomeCustomTabItems();
                    this.IsSelected = true;
                }
                else if (LeftTabControl.IsThereACopy && LeftTabControl.ToBeCopiedList.Count > 0)
                {
                    allControl.dfd967856dfg.CopyAndPasteLeftTabItems();
                }
                else if (LeftTabControl.IsThereACut && LeftTabControl.CutLibID != this.Tag.ToString())
                {
                    allControl.dfd967856dfg.CutAndPasteLeftTabItems();
                }

                //Reset all the variables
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

            else if (mi.Tag.Equals("paste2"))      //Obtain the folders from the clipboard and paste
            {
                // paste2 rereads the clipboard instead of reusing the check made when the menu
                // opened. It keeps only distinct paths that pass IsSubCatDirectory and imports
                // them through ImportPDFFile. Paths that fail are skipped rather than blocking the
                // paste.
                isExecuted = true;

                //Reset the selected items
                MultiSelectedLeftItem.Clear();

                if (allControl == null)
                {
                    allControl = (Application.Current.MainWindow as mainWindow).allControls;
                    if (allControl == null)
                    {
                        return;
                    }
                }

                var fileCol = Clipboard.GetFileDropList();

                if (fileCol.Count > 0)
                {
                    List<string> selectedPath = new List<string>();
                    for (int i = 0; i < fileCol.Count; i++)
                    {
                        if (IsSubCatDirectory(fileCol[i]) && !selectedPath.Contains(fileCol[i]))
                        {
                            selectedPath.Add(fileCol[i]);
                        }

                    }

                    if (selectedPath.Count > 0 && this.Tag != null)
                    {
                        ImportPDFFile(selectedPath, TabControlType.LeftTabItem, this.Tag.ToString());
                    }

                    

                    // The clipboard is cleared after the import, and so is all cut and copy state,
                    // so the same files are not offered again.
                    Clipboard.Clear();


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

            else if (mi.Tag.Equals("cut"))
            {
                // Cut mirrors Copy. The cut IDs are the selection when it contains this item,
                // otherwise just this item; the library ID goes into CutLibID and the items are
                // highlighted.
                Clipboard.Clear();
                //clear
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;

                LeftTabControl.ToBeCopiedList.Clear();
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.CopiedLibID = null;

                CustomTabControl.ToBeCopiedList.Clear();
                CustomTabControl.IsThereACut = false;
                CustomTabControl.IsThereACopy = false;
                CustomTabControl.ToBeCutList.Clear();

                if (MultiSelectedLeftItem.Count>0 && MultiSelectedLeftItem.Contains(this.Tag.ToString()))
                {
                    LeftTabControl.ToBeCutList.AddRange(MultiSelectedLeftItem);
                }
                else
                {
                    LeftTabControl.ToBeCutList.Add(this.Tag.ToString());
                }
                LeftTabControl.IsThereACut = true;
                LeftTabControl.CutLibID = allLib.dsfoo32ro32o90s3.dsfsfsdf;
                allControl.dfd967856dfg.HighLightTabItems(LeftTabControl.ToBeCutList);
            }
            
            // One rte4rtertre call here covers every branch that set isExecuted, including
            // branches that already called it.
            if (isExecuted)
            {
                allLib.dsfoo32ro32o90s3.rte4rtertre();
            }
        }

        /// <summary>
        /// Imports folders as new subcategories of the library's current top category
        /// dsfsdfs33qdcgdfds; tabID only labels the undo command. Steps: validate inputs, refuse
        /// library paths, keep folders holding only PDFs, and create a subcategory per folder with
        /// a unique name. It then enqueues an ImportSubCatCommandItem and copies the folders on a
        /// BackgroundWorker.
        /// </summary>
        public void ImportPDFFile(List<string> fullFileNames, TabControlType tabType, string tabID)
        {
            if (fullFileNames == null || fullFileNames.Count == 0)
            {
                return;
            }
            // allLib and allControl are taken from the main window only if they are not set yet. A
            // null library or a null dsfoo32ro32o90s3 ends the import.
            if (allLib == null)
            {
                allLib = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLib == null)
                {
                    return;
                }
                if(allLib.dsfoo32ro32o90s3 == null)
                {
                    return;
                }
            }
            if (allControl == null)
            {
                allControl = (Application.Current.MainWindow as mainWindow).allControls;
                if (allControl == null)
                {
                    return;
                }
            }

            // Destination root for the copies: mcmnjernj3948dfjisjdkjj3s3d / sdf3432gfsdf / the
            // current top category's sdfsd324dvcv3.
            string TopCatpath = System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, allLib.dsfoo32ro32o90s3.sdf3432gfsdf);
            TopCatpath = System.IO.Path.Combine(TopCatpath, allLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3);

            // NameList starts with the fdg4dfsgdfgfd values of the existing subcategories, so new
            // names are chosen against them.
            List<string> NameList = new List<string>();
            allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();  //load
            fds43r45342dd fds = allLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
            if (fds == null)
            {
                return;
            }
            fds.fghfgh443rfgrnuy56tgh();        //load
            for (int i = 0; i < fds.dfgdf43dfg433.Count; i++)
            {
                if (!NameList.Contains(fds.dfgdf43dfg433[i].fdg4dfsgdfgfd))
                {
                    NameList.Add(fds.dfgdf43dfg433[i].fdg4dfsgdfgfd);
                }
            }

            // If any selected path equals mcmnjernj3948dfjisjdkjj3s3d, the whole import ends.
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                if (fullFileNames[i] == jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d)
                {
                    return;//Cannot import the library.
                }
            }

            // check the relationship between the imported folder and the master library
            if (fullFileNames.Count > 0)
            {
                // Only the first path is checked for ancestry. Its folder and each parent up to
                // the root are compared with mcmnjernj3948dfjisjdkjj3s3d by exact string equality,
                // and a match ends the import. Example: with that root at C:\Lib, a first path of
                // C:\Lib\A\B stops at its second parent.
                DirectoryInfo dirInfo = new DirectoryInfo(fullFileNames[0]);
                if (dirInfo != null && dirInfo.Exists)
                {
                    string path = dirInfo.FullName;

                    while (path != null)
                    {
                        if (path == jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d)
                        {
                            return;
                        }
                        if (dirInfo != null && dirInfo.Parent != null && dirInfo.Parent.FullName != null)
                        {
                            dirInfo = new DirectoryInfo(dirInfo.Parent.FullName);
                            path = dirInfo.FullName;
                        }
                        else
                        {
                            path = null;
                        }
                    }


                }
            }

            //Only import folders without subfolders that contain PDF files.
            List<string> selectedPath = new List<string>();
            // Same rule as IsSubCatDirectory: folders with subfolders, or with no top-level PDF,
            // are dropped without notice.
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                DirectoryInfo selectedFolder = new DirectoryInfo(fullFileNames[i]);
                if (selectedFolder != null && selectedFolder.Exists)
                {
                    DirectoryInfo[] subfolders = selectedFolder.GetDirectories();
                    FileInfo[] subPDFFiles = selectedFolder.GetFiles("*.pdf");

                    if (subfolders.Length == 0 && subPDFFiles.Length != 0)
                    {
                        selectedPath.Add(fullFileNames[i]);
                    }
                }
            }

            List<string[]> files = new List<string[]>();

            List<dsfgsedfsdfds343> SubcatProperties = new List<dsfgsedfsdfds343>();
            if (allControl != null && allControl.saddasdweqwewqeqwe != null)
            {
                // IsWorkingOnData on the custom tab control is raised only while the subcategories
                // are created.
                allControl.saddasdweqwewqeqwe.IsWorkingOnData = true;
            }
            for (int i = 0; i < selectedPath.Count; i++)
            {
                // One row per folder for the worker: source, destination, new name, folder name,
                // library ID and top-category ID. The completed handler reads the two IDs only
                // from the first row, so all rows must share one target, which holds because fds
                // does not change in this loop.
                string[] arrString = new string[6];

                arrString[0] = selectedPath[i];   //From
                string onlyName = System.IO.Path.GetFileName(selectedPath[i]);


                // FindNextName picks a name against NameList and the result is added to it. A
                // second folder with the same name in this batch is therefore checked against the
                // first folder's result.
                string subcatID = Utilities.Utilities.FindNextName(onlyName, NameList);

                if (!NameList.Contains(subcatID))
                {
                    NameList.Add(subcatID);
                }

                // Collect the new subcategories for the import command (redo/undo).
                dsfgsedfsdfds343 fdtemp = allControl.saddasdweqwewqeqwe.ImportNewSubCat(subcatID, onlyName, fds);
                // A folder for which ImportNewSubCat returns null gets no row and is not copied.
                if (fdtemp != null)
                {
                    if (!SubcatProperties.Contains(fdtemp))
                    {
                        SubcatProperties.Add(fdtemp);
                    }

                    arrString[1] = System.IO.Path.Combine(TopCatpath, fdtemp.fdgs4dfgdfg);//destination folder
                    arrString[2] = subcatID;//subcat display name
                    arrString[3] = fdtemp.fdgs4dfgdfg;//destination folder name
                    arrString[4] = fds.sdfsd32432ffd;//library ID
                    arrString[5] = fds.adfs234dfsdfd;//top cat ID

                    files.Add(arrString);
                }
            }


            if (allControl != null && allControl.saddasdweqwewqeqwe != null)
            {
                allControl.saddasdweqwewqeqwe.IsWorkingOnData = false;
            }

            if (files.Count > 0)
            {
                // The undo command is enqueued before the copy starts. If the stored worker is
                // missing or still busy with an earlier batch, a new one is created, so batches
                // can run side by side. Each worker that starts is listed in sdfaji34ijdsfs and
                // the main window's loading signs start. Exceptions are swallowed.
                try
                {
                    // write the command first and then move the files
                    FileCommandStack.IsWorkingOnFiles = true;
                    ImportSubCatCommandItem importSubCatCmd = new ImportSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, SubcatProperties);
                    importSubCatCmd.TabType = tabType;
                    importSubCatCmd.TabItemID = tabID;
                    importSubCatCmd.TabControlID = tabID;
                    importSubCatCmd.CreatedTimeTick = DateTime.Now.Ticks;
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(importSubCatCmd);
                    // copy the files in the background worker
                    if (MoveFileBackgroundWorker == null || MoveFileBackgroundWorker.IsBusy)
                    {
                        MoveFileBackgroundWorker = new BackgroundWorker();
                        MoveFileBackgroundWorker.DoWork += new DoWorkEventHandler(MoveFileBackgroundWorker_DoWork);
                        MoveFileBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MoveFileBackgroundWorker_RunWorkerCompleted);
                    }

                    // If a copy is already running, a new worker is created above for this batch.
                    if (!MoveFileBackgroundWorker.IsBusy)
                    {
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFileBackgroundWorker))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFileBackgroundWorker);
                        }
                        if (Application.Current.MainWindow is mainWindow)
                        {
                            mainWindow.fdoeroweosdfjoerwo = true;
                            mainWindow.sifwoeroweosdf = true;
                            (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                        }
                        MoveFileBackgroundWorker.RunWorkerAsync(files);
                    }
                }
                catch
                {
                }
            }
            // fhfg546hggfh5654gfg is called as soon as the copy is queued, before the worker
            // finishes; the completed handler calls it again.
            if (files.Count > 0 && allLib !=null && allLib.dsfoo32ro32o90s3 !=null && allLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
            }
        }

        /// <summary>
        /// Runs on the UI thread after a copy worker ends, because the worker was started from it.
        /// It removes the worker from sdfaji34ijdsfs, finds the target top category from the first
        /// row's IDs and adds each folder's contents through ImportChildrenOfSubCat. It then opens
        /// the first new subcategory, stops the loading signs and clears IsWorkingOnFiles.
        /// </summary>
        void MoveFileBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            List<string[]> files = e.Result as List<string[]>;
            // An empty result means DoWork returned early, so only the IsWorkingOnFiles flag is
            // cleared.
            if (files == null || files.Count == 0)
            {
                FileCommandStack.IsWorkingOnFiles = false;
                return;
            }

            if (allControl == null || allControl.saddasdweqwewqeqwe == null)
            {
                FileCommandStack.IsWorkingOnFiles = false;
                return;
            }

            string destfilename, subcatdisplayname, ImgID;
            fds43r45342dd subCatToUse = null;
            // Searches allLib.sdfer3wer for the library whose dsfsfsdf equals row element 4,
            // calling kjfgh34fgdhhgf if sdfsdfsd is false. It then searches that library's
            // sdf34e23fds for the entry whose adfs234dfsdfd equals element 5. The outer break
            // means only the first library with that ID is searched.
            if (allLib != null && files.Count > 0)
            {
                for (int i = 0; i < allLib.sdfer3wer.Count; i++)
                {
                    if (allLib.sdfer3wer[i].dsfsfsdf == files[0][4])
                    {
                        if (!allLib.sdfer3wer[i].sdfsdfsd)
                        {
                            allLib.sdfer3wer[i].kjfgh34fgdhhgf();		//load
                        }
                        for (int j = 0; j < allLib.sdfer3wer[i].sdf34e23fds.Count; j++)
                        {
                            if (allLib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == files[0][5])
                            {
                                subCatToUse = allLib.sdfer3wer[i].sdf34e23fds[j];
                                if (!subCatToUse.hb4523dsdfds)
                                {
                                    subCatToUse.fghfgh443rfgrnuy56tgh();		//load
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            // If the target cannot be found, no contents are imported and only IsWorkingOnFiles is
            // cleared.
            if (subCatToUse == null)
            {
                FileCommandStack.IsWorkingOnFiles = false;
                return;
            }

            subCatToUse.fghfgh443rfgrnuy56tgh();		//load
            for (int i = 0; i < files.Count; i++)
            {
                if (files[i] != null)
                {
                    destfilename = files[i][0];
                    subcatdisplayname = files[i][2];    //is actually the subcat id
                    ImgID = files[i][3];
                    allControl.saddasdweqwewqeqwe.ImportChildrenOfSubCat(subcatdisplayname, ImgID, destfilename, subCatToUse);

                    // For the first row only, the main window is pointed at the new subcategory.
                    // Its entry in dfgdf43dfg433 is found by the folder name ImgID, and
                    // sdfsdf32343232sdf32, y4543dsfs3432dfd and the top category's adf4ygfgh54fg
                    // are set from it.
                    if (i == 0 && Application.Current != null && Application.Current.MainWindow != null)
                    {
                        mainWindow mw = (Application.Current.MainWindow as mainWindow);
                        if (mw != null)
                        {
                            dsfgsedfsdfds343 fds = null;
                            for (int j = 0; j < subCatToUse.dfgdf43dfg433.Count; j++)
                            {
                                if (subCatToUse.dfgdf43dfg433[j].fdgs4dfgdfg == ImgID)
                                {
                                    fds = subCatToUse.dfgdf43dfg433[j];
                                    if (fds.dfgsdgdfgf)
                                    {
                                        break;
                                    }
                                    fds.dfgshgddfgd();      //load
                                    break;
                                }
                            }

                            if (fds != null && mw.allLibs != null)
                            {
                                //Set the current branch to the TopCat
                                mw.allLibs.sdfsdf32343232sdf32 = fds.dfgsddfsgdgfd;
                                if (mw.allLibs.dsfoo32ro32o90s3 != null)
                                {
                                    if (!mw.allLibs.dsfoo32ro32o90s3.sdfsdfsd)
                                    {
                                        mw.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load library
                                    }
                                    mw.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = fds.dfgs4354fgdfgdfgfd;
                                }

                                if (mw.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                {
                                    if (!mw.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.hb4523dsdfds)
                                    {
                                        mw.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();       //load
                                    }
                                    mw.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = fds.fdgs4dfgdfg;
                                }

                                //Open the new Subcat.
                                fds.dfgshgddfgd();
                                // When the subcategory has items, fdsg435hjghf56fgf is set to the
                                // first item's dsf3r3d. If every needed value is present,
                                // dfsdfrwerwe is then called with it and dfg43dfg4534dfg.
                                if (fds.fdsg435hjghf56fgf != null && fds.sdf34dsfsd.Count > 0)
                                {
                                    fds.fdsg435hjghf56fgf = fds.sdf34dsfsd[0].dsf3r3d;
                                    if (mw.allControls != null && fds.dfgsddfsgdgfd != null && fds.dfgs4354fgdfgdfgfd !=null  && fds.fdsg435hjghf56fgf!=null && fds.sdfgfds54fggdfgdfg454fgf!=null)
                                    {
                                        if (!fds.sdfgfds54fggdfgdfg454fgf.dfgdffdlgfdpp32mrbvcomo4er)
                                        {
                                            fds.sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();       //load 
                                        }
                                        mw.allControls.dfsdfrwerwe(fds.dfgsddfsgdgfd,fds.dfgs4354fgdfgdfgfd,fds.fdgs4dfgdfg,fds.fdsg435hjghf56fgf,fds.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Calls fhfg546hggfh5654gfg on the current top category again now that the contents
            // are imported, then stops the loading signs.
            allLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
            if (Application.Current.MainWindow is mainWindow)
            {
                mainWindow.fdoeroweosdfjoerwo = false;
                (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
            }
            FileCommandStack.IsWorkingOnFiles = false;
        }

        /// <summary>
        /// Runs on the worker thread. It copies each source folder to its destination with
        /// CopyDirectory, then deletes every top-level file in the destination whose lowercased
        /// extension is not .pdf, so Report.PDF stays and notes.txt goes. Each failure is swallowed
        /// and the loop moves on to the next row.
        /// </summary>
        void MoveFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> files = e.Argument as List<string[]>;
            if (files == null || files.Count == 0)
            {
                return;
            }

            //Return the result otherwise when RunWorkerCompleted, the argument is lost.
            e.Result = e.Argument;

            for (int i = 0; i < files.Count; i++)
            {
                string[] fnames = new string[2];
                if (files != null)
                {
                    fnames[0] = files[i][0];
                    fnames[1] = files[i][1];
                    if (fnames[0] != null && fnames[1] != null)
                    {
                        try
                        {
                            DirectoryInfo dinfo = new DirectoryInfo(fnames[0]);
                            if (dinfo != null && dinfo.Exists)
                            {
                                try
                                {
                                    // CopyDirectory receives true as its third argument. An
                                    // exception from the copy or the cleanup skips the rest of
                                    // that row.
                                    Utilities.Utilities.CopyDirectory(fnames[0], fnames[1], true);
                                    DirectoryInfo ndinfo = new DirectoryInfo(fnames[1]);
                                    if (ndinfo != null && ndinfo.Exists)
                                    {
                                        FileInfo[] fileinfo = ndinfo.GetFiles();
                                        //keep only the PDF files
                                        for (int j = 0; j < fileinfo.Length; j++)
                                        {
                                            if (System.IO.Path.GetExtension(fileinfo[j].FullName).ToLower() != ".pdf")
                                            {
                                                try
                                                {
                                                    fileinfo[j].Delete();
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row for each sdf34e23fds entry whose sdfsd324dvcv3 and ID are both set. A row
        /// holds the folder path sdf3432gfsdf / sdfsd324dvcv3 and the target name ID_sdfsd324dvcv3;
        /// for example, ID T7 with folder F gives T7_F. The worker is created once, a call while it
        /// is busy is ignored, and exceptions are swallowed.
        /// </summary>
        private void RemoveAllTopCat()
        {
            try
            {
                if (RemoveAllFileBackgroundWorker == null)
                {
                    RemoveAllFileBackgroundWorker = new BackgroundWorker();
                    RemoveAllFileBackgroundWorker.DoWork += new DoWorkEventHandler(RemoveAllFileBackgroundWorker_DoWork);
                }

                if (!RemoveAllFileBackgroundWorker.IsBusy)
                {
                    List<string[]> topcatNames = new List<string[]>();
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load
                    for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        string[] destNames = new string[2];
                        if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3 != null && allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd != null)
                        {
                            destNames[0] = System.IO.Path.Combine(allLib.dsfoo32ro32o90s3.sdf3432gfsdf, allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);
                            destNames[1] = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd + "_" + allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3;
                            topcatNames.Add(destNames);
                        }
                    }

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveAllFileBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(RemoveAllFileBackgroundWorker);
                    }
                    RemoveAllFileBackgroundWorker.RunWorkerAsync(topcatNames);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Worker-thread body. It makes sure the Temp folder, named by the localized Strings.Temp,
        /// exists under asdfsajk3jkjisjdfij3jkjskdfs and is hidden, then moves each folder from
        /// mcmnjernj3948dfjisjdkjj3s3d into it under its new name. If MoveTo throws, for example
        /// across volumes, the folder is copied instead and the source stays in place.
        /// </summary>
        void RemoveAllFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> filelist = e.Argument as List<string[]>;
            if (filelist == null)
            {
                return;
            }

            // The hidden attribute is applied on every run, to an existing folder as well as a new
            // one.
            DirectoryInfo di = new DirectoryInfo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, SyleVia.Resources.Languages.Strings.Temp));
            if (!di.Exists)
            {
                di.Create();
                di.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.Directory;
            }
            if (di.Exists)
            {
                di.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.Directory;
            }

            for (int i = 0; i < filelist.Count; i++)
            {
                try
                {
                    // Rows with a missing part are skipped.
                    if (filelist[i][0] == null || filelist[i][1] == null)
                    {
                        continue;
                    }
                    DirectoryInfo dinfo = new DirectoryInfo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, filelist[i][0]));
                    if (dinfo.Exists)
                    {
                        try
                        {
                            dinfo.MoveTo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, System.IO.Path.Combine(SyleVia.Resources.Languages.Strings.Temp, filelist[i][1])));
                        }
                        catch
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, filelist[i][0]), System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, System.IO.Path.Combine(SyleVia.Resources.Languages.Strings.Temp, filelist[i][1])), true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // The worker removes itself from sdfaji34ijdsfs once every row has been tried.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveAllFileBackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(RemoveAllFileBackgroundWorker);
            }
        }

        /// <summary>
        /// Same as RemoveAllTopCat, but only for entries whose ID is in NameList. IDs not found in
        /// sdf34e23fds produce no row.
        /// </summary>
        private void RemoveSomeTopCats(List<string> NameList)
        {
            try
            {
                if (RemoveSomeFileBackgroundWorker == null)
                {
                    RemoveSomeFileBackgroundWorker = new BackgroundWorker();
                    RemoveSomeFileBackgroundWorker.DoWork += new DoWorkEventHandler(RemoveSomeFileBackgroundWorker_DoWork);
                }

                if (!RemoveSomeFileBackgroundWorker.IsBusy)
                {
                    List<string[]> topcatNames = new List<string[]>();
                    allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();       //load
                    for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd != null && NameList.Contains(allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd))
                        {
                            string[] destNames = new string[2];
                            if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3 != null && allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd != null)
                            {
                                destNames[0] = System.IO.Path.Combine(allLib.dsfoo32ro32o90s3.sdf3432gfsdf, allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);
                                destNames[1] = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd + "_" + allLib.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3;
                                topcatNames.Add(destNames);
                            }
                        }
                    }

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveSomeFileBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(RemoveSomeFileBackgroundWorker);
                    }
                    RemoveSomeFileBackgroundWorker.RunWorkerAsync(topcatNames);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same body as RemoveAllFileBackgroundWorker_DoWork, driven by the filtered rows.
        /// </summary>
        void RemoveSomeFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> filelist = e.Argument as List<string[]>;
            if (filelist == null)
            {
                return;
            }

            DirectoryInfo di = new DirectoryInfo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, SyleVia.Resources.Languages.Strings.Temp));
            if (!di.Exists)
            {
                di.Create();
                di.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.Directory;
            }
            if (di.Exists)
            {
                di.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.Directory;
            }

            for (int i = 0; i < filelist.Count; i++)
            {
                try
                {
                    if (filelist[i][0] == null || filelist[i][1] == null)
                    {
                        continue;
                    }
                    DirectoryInfo dinfo = new DirectoryInfo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, filelist[i][0]));
                    if (dinfo.Exists)
                    {
                        try
                        {
                            dinfo.MoveTo(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, System.IO.Path.Combine(SyleVia.Resources.Languages.Strings.Temp, filelist[i][1])));
                        }
                        catch
                        {
                            try
                            {
                                Utilities.Utilities.CopyDirectory(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, filelist[i][0]), System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, System.IO.Path.Combine(SyleVia.Resources.Languages.Strings.Temp, filelist[i][1])), true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(RemoveSomeFileBackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(RemoveSomeFileBackgroundWorker);
            }
        }

        /// <summary>
        /// Accepts only data that offers the "LeftTabItem" format. While a left item is dragged it
        /// positions the shared insertion line from the cursor within LeftTabBd. In the upper half
        /// the line goes at the top edge: 0 on the first tab, -4 otherwise. In the lower half it
        /// goes at ActualHeight - 4, and outside the border it is hidden. Example with height 40: Y
        /// 15 counts as upper, and Y 30 puts the line at 36.
        /// </summary>
        void LeftTabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            bool canDrop = false;
            foreach (string format in formats)
            {
                if (format.Equals("LeftTabItem"))
                {
                    canDrop = true;
                    break;
                }
            }
            if (!canDrop)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            #region PreviewDragOver
            // Opacity 0.01 hides the line but keeps the adorner, so the line can reappear without
            // being rebuilt.
            if (DraggedLeftTabItem != null && _customTabInsertAdorner != null)//Must exist this
            {
                _customTabInsertAdorner.Top = 5;//Show the red line.
                Border LeftTabBd = Template.FindName("LeftTabBd", this) as Border;
                if (LeftTabBd == null) return;
                // The position comes from the Win32 cursor position converted into the border's
                // coordinates, not from the drag event.
                Point realtabgrid = Utilities.Utilities.Win32GetCursorPos();
                realtabgrid = LeftTabBd.PointFromScreen(realtabgrid);
                TabItemNeighbors dragRelatedToDrop = allControl.dfd967856dfg.CheckNeighbors((DraggedLeftTabItem as LeftTabItem), this);
                if (realtabgrid.Y >= 0 && realtabgrid.Y <= (LeftTabBd.ActualHeight / 2))
                {
                    // The line is hidden when CheckNeighbors reports UpHandNeighbor in the upper
                    // half, or DownHandNeighbor in the lower half.
                    if (dragRelatedToDrop == TabItemNeighbors.UpHandNeighbor)
                    {
                        _customTabInsertAdorner.Opacity = 0.01;//Should not be shown
                    }
                    else
                    {
                        _customTabInsertAdorner.Opacity = 1;//Should be shown.
                    }


                    if (allControl.dfd967856dfg.Items.IndexOf(this) == 0)
                    {
                        _customTabInsertAdorner.Top = 0;
                    }
                    else
                    {
                        _customTabInsertAdorner.Top = -4;
                    }

                }
                else if (realtabgrid.Y > (LeftTabBd.ActualHeight / 2) && realtabgrid.Y <= LeftTabBd.ActualHeight)
                {
                    if (dragRelatedToDrop == TabItemNeighbors.DownHandNeighbor)
                    {
                        _customTabInsertAdorner.Opacity = 0.01;//Should not be shown.
                    }
                    else
                    {
                        _customTabInsertAdorner.Opacity = 1;//Should be shown.
                    }
                    if (allControl.dfd967856dfg.Items.IndexOf(this) == allControl.dfd967856dfg.Items.Count - 1)
                    {
                        _customTabInsertAdorner.Top = LeftTabBd.ActualHeight - 4;
                    }
                    else
                    {
                        _customTabInsertAdorner.Top = LeftTabBd.ActualHeight - 4;
                    }
                }
                else
                {
                    _customTabInsertAdorner.Opacity = 0.01;//Should not be shown.
                }
            }
            #endregion

        }

        /// <summary>
        /// Returns the main window's Content when it is a FrameworkElement, otherwise null.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return Application.Current.MainWindow.Content as FrameworkElement;
        }

        /// <summary>
        /// Handles a drop from another left item. It records this item as DropedTabItem. If the
        /// cursor is inside LeftTabBd, it also records the CheckNeighbors relation and which half
        /// was hit, resets IsDragging and removes the line. A drop outside the border returns after
        /// DropedTabItem is set, without resetting IsDragging. Example with height 40: Y 20 is the
        /// upper half and Y 20.5 the lower.
        /// </summary>
        void LeftTabItem_PreviewDrop(object sender, DragEventArgs e)
        {
            #region  init
            string[] formats = e.Data.GetFormats();
            bool canDrop = false;
            foreach (string format in formats)
            {
                if (format.Equals("LeftTabItem"))
                {
                    canDrop = true;
                    break;
                }
            }
            if (!canDrop)
            {
                e.Effects = System.Windows.DragDropEffects.None;
                return;
            }
            #endregion

            if (DraggedLeftTabItem != null && IsDragging == true )
            {
                DropedTabItem = this;//Set it

                Point realtabgrid = Utilities.Utilities.Win32GetCursorPos();
                Border LeftTabBd = Template.FindName("LeftTabBd", this) as Border;
                realtabgrid = LeftTabBd.PointFromScreen(realtabgrid);
                if (realtabgrid.X < 0 || realtabgrid.X > LeftTabBd.ActualWidth)
                {
                    return;
                }
                if (realtabgrid.Y < 0 || realtabgrid.Y > LeftTabBd.ActualHeight)
                {
                    return;
                }

                DragItemRelatedToDropItem = allControl.dfd967856dfg.CheckNeighbors((DraggedLeftTabItem as LeftTabItem), this);
                if (realtabgrid.Y <= (LeftTabBd.ActualHeight / 2))
                {
                    tabItemClickedSection = LeftTabItemClickedSection.LeftSection;
                }
                else
                {
                    tabItemClickedSection = LeftTabItemClickedSection.RightSection;
                }

                IsDragging = false;//Reset
                this.RemoveInsertionAdorner();//Remove the Adorner
                return;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Leaving any item removes the shared line, and entering the next item creates it again.
        /// </summary>
        void LeftTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemoveInsertionAdorner();
        }

        /// <summary>
        /// Creates the insertion line only while a drag is active and the entered item is not the
        /// dragged one.
        /// </summary>
        void LeftTabItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            #region Init
            string[] formats = e.Data.GetFormats();
            #endregion
            if (IsDragging == true && DraggedLeftTabItem !=this && DraggedLeftTabItem is LeftTabItem)
            {
                // Adorner
                CreateInsertionAdorner(sender);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Walks visual parents from the sender up to the element named PART_LeftTabPanel and adds
        /// a LeftTabInsertAdorner for this item to that panel's adorner layer. If no such ancestor
        /// exists, no adorner is made, and the old one has already been removed.
        /// </summary>
        private void CreateInsertionAdorner(object sender)
        {
            //Remove the old one
            RemoveInsertionAdorner();

            //Get the AdornerLayer from sender object
            FrameworkElement adornedObject = sender as FrameworkElement;
            while (adornedObject != null && !adornedObject.Name.Equals("PART_LeftTabPanel"))
            {
                adornedObject = VisualTreeHelper.GetParent(adornedObject) as FrameworkElement;
            }

            if (adornedObject == null || !adornedObject.Name.Equals("PART_LeftTabPanel"))
            {
                return;
            }

            _adornerLayer = AdornerLayer.GetAdornerLayer((Visual)adornedObject);

            if (_adornerLayer != null)
            {
                _customTabInsertAdorner = new LeftTabInsertAdorner(this, 0.35, _adornerLayer);
                if (_customTabInsertAdorner != null)
                    _adornerLayer.Add(_customTabInsertAdorner);
            }
        }

        /// <summary>
        /// Same as CreateInsertionAdorner, but adds a LeftCustomTabItemInsertPreviewAdorner.
        /// </summary>
        private void CreateTopTabItemInsertionAdorner(object sender)
        {
            RemoveInsertionAdorner();

            FrameworkElement adornedObject = sender as FrameworkElement;
            while (adornedObject != null && !adornedObject.Name.Equals("PART_LeftTabPanel"))
            {
                adornedObject = VisualTreeHelper.GetParent(adornedObject) as FrameworkElement;
            }

            if (adornedObject == null || !adornedObject.Name.Equals("PART_LeftTabPanel"))
            {
                return;
            }
            _adornerLayer = AdornerLayer.GetAdornerLayer((Visual)adornedObject);

            if (_adornerLayer != null)
            {
                _LeftTopTabItemInsertPreviewAdorner = new LeftCustomTabItemInsertPreviewAdorner(this, 0.35, _adornerLayer);
                if (_LeftTopTabItemInsertPreviewAdorner != null)
                    _adornerLayer.Add(_LeftTopTabItemInsertPreviewAdorner);
            }
        }

        /// <summary>
        /// Removes the existing insertion adorner
        /// </summary>
        private void RemoveInsertionAdorner()
        {
            // First removes any insertion or preview adorners attached to this item in the shared
            // layer. Then it removes the tracked static adorners, which may belong to another
            // item. Finally it sets all three statics to null regardless of what happened before.
            if (_adornerLayer != null)
            {
                Adorner[] customTabInsertAdorners = _adornerLayer.GetAdorners(this);
                if (customTabInsertAdorners != null)
                {
                    for (int i = 0; i < customTabInsertAdorners.Length; i++)
                    {
                        if (customTabInsertAdorners[i] != null)
                        {
                            if (customTabInsertAdorners[i] is LeftTabInsertAdorner || customTabInsertAdorners[i] is LeftCustomTabItemInsertPreviewAdorner)
                                _adornerLayer.Remove(customTabInsertAdorners[i]);
                        }
                    }
                }
            }
            if (_customTabInsertAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_customTabInsertAdorner);
                _customTabInsertAdorner = null;
                _adornerLayer = null;
            }

            if (_LeftTopTabItemInsertPreviewAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_LeftTopTabItemInsertPreviewAdorner);
                _LeftTopTabItemInsertPreviewAdorner = null;
                _adornerLayer = null;
            }

            _customTabInsertAdorner = null;
            _LeftTopTabItemInsertPreviewAdorner = null;
            _adornerLayer = null;
        }

        /// <summary>
        /// Sets IsHighLighted and refreshes allControl from the main window. If the item is loaded,
        /// any old highlight is removed, a LeftTabItemHighLightAdorner is added to the left
        /// control's adorner layer and the flag is cleared. If not, the flag stays set for
        /// LeftTabItem_Loaded.
        /// </summary>
        public  void CreateHighLightAdorner()
        {
            IsHighLighted = true;
            allControl = (Application.Current.MainWindow as mainWindow).allControls;
            if (allControl == null)
            {
                return;
            }



            if (this.IsLoaded && IsHighLighted)
            {
                RemoveLeftTabHighLightAdorner();

                _adornerLayer = AdornerLayer.GetAdornerLayer(allControl.dfd967856dfg as Visual);

                if (_adornerLayer != null)
                {
                    _LeftTabHighLightAdorner = new LeftTabItemHighLightAdorner(this, 0.35, _adornerLayer);
                    if (_LeftTabHighLightAdorner != null)
                        _adornerLayer.Add(_LeftTabHighLightAdorner);
                }

                IsHighLighted = false;
            }
        }

        /// <summary>
        /// Removes LeftTabItemHighLightAdorner instances on this item from the shared layer, then
        /// the tracked one. It nulls both the field and the shared _adornerLayer, which the drag
        /// code also uses.
        /// </summary>
        private void RemoveLeftTabHighLightAdorner()
        {
            if (_adornerLayer != null)
            {
                Adorner[] tabItemHighLightAdorners = _adornerLayer.GetAdorners(this);
                if (tabItemHighLightAdorners != null)
                {
                    for (int i = 0; i < tabItemHighLightAdorners.Length; i++)
                    {
                        if (tabItemHighLightAdorners[i] != null)
                        {
                            if (tabItemHighLightAdorners[i] is LeftTabItemHighLightAdorner)
                                _adornerLayer.Remove(tabItemHighLightAdorners[i]);
                        }
                    }
                }
            }
            if (_LeftTabHighLightAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_LeftTabHighLightAdorner);
                _LeftTabHighLightAdorner = null;
                _adornerLayer = null;
            }

            _LeftTabHighLightAdorner = null;
            _adornerLayer = null;
        }

        /// <summary>
        /// Marks this item as the drag source when the press lands on an element that is, or
        /// contains, an element named TopBdCustomTabItem. Any other press leaves DraggedLeftTabItem
        /// as it was.
        /// </summary>
        void LeftTabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Visual source = e.OriginalSource as Visual;
            FrameworkElement element = null;
            if (source != null)
            {
                element = source as FrameworkElement;
                if (IsChildName(element, "TopBdCustomTabItem"))
                {
                    DraggedLeftTabItem = sender as FrameworkElement;
                }
            }
        }

        /// <summary>
        /// Depth-first search of obj and its visual descendants for an element whose Name exactly
        /// equals the given name. Null gives false, and the first match ends the search.
        /// </summary>
        private bool IsChildName(FrameworkElement obj, string name)
        {
            FrameworkElement fe = null;
            if (obj != null)
            {
                fe = obj;
                if (obj.Name.Equals(name))
                {
                    return true;
                }
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(fe); i++)
                {
                    FrameworkElement feChild = VisualTreeHelper.GetChild(fe, i) as FrameworkElement;
                    if (feChild != null && IsChildName(feChild, name))
                        return true;
                }
            }
            return false;
        }
        #region Hover Label mouse event handler for LoadBooks
        /// <summary>
        /// Clears the tooltip and the shared hover ID. If this item's timer is running, it stops
        /// the timer and resets both tick flags, so a later enter starts the two-interval wait
        /// again. Marks the event handled.
        /// </summary>
        private void LeftTabItem_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.ToolTip = null;

            MouseMoveCurrentLeftTabItemID = null;
            if (LoadBookTimer != null && LoadBookTimer.IsEnabled)
            {
                IsFirstTimeLoadBook = true;

                IsEnterLoadBookTimer = false;
                LoadBookTimer.Stop();
                LoadBookTimer.IsEnabled = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// On entering, this first syncs the active book control's df45324654rdfgddfgd with its
        /// ew4r324dsfsd. If the book ID matches, it refreshes ctime and, when PageNum differs,
        /// copies the page and resets updatestatus. If the ID differs, it copies ID and page and
        /// resets the status. Then, for an unselected item with no mouse buttons down, it starts
        /// this item's hover timer and records the hover ID.
        /// </summary>
        private void LeftTabItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!this.IsMouseOver) return;

            //First to see if need to update or switch the page.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                BookControl activeBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (activeBookControl != null && activeBookControl.IsVisible && activeBookControl.IsEnabled)
                {
                    if (activeBookControl.ew4r324dsfsd != null && activeBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        if (activeBookControl.ew4r324dsfsd.dsf3r3d == activeBookControl.df45324654rdfgddfgd.BookID)
                        {
                            DateTime dtnow = System.DateTime.Now;
                            activeBookControl.df45324654rdfgddfgd.ctime = dtnow.Ticks;
                            if (activeBookControl.df45324654rdfgddfgd.PageNum != activeBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                            {
                                activeBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                activeBookControl.df45324654rdfgddfgd.PageNum = activeBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                            }
                        }
                        else
                        {
                            DateTime dtnow = System.DateTime.Now;
                            activeBookControl.df45324654rdfgddfgd.ctime = dtnow.Ticks;
                            activeBookControl.df45324654rdfgddfgd.BookID = activeBookControl.ew4r324dsfsd.dsf3r3d;
                            activeBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            activeBookControl.df45324654rdfgddfgd.PageNum = activeBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                }
            }

            // A selected item is not preloaded, and a pressed button, as during a drag, suppresses
            // the timer.
            if (IsSelected) return;

            if (e.LeftButton != MouseButtonState.Released || e.RightButton != MouseButtonState.Released || e.MiddleButton != MouseButtonState.Released)
            {
                return;
            }

            if (LoadBookTimer == null)
            {
                LoadBookTimer = new DispatcherTimer();
                LoadBookTimer.Interval = TimeSpan.FromSeconds(0.35);
                LoadBookTimer.Tick += new EventHandler(LoadBookTimer_Tick);
            }

            try
            {
                // A timer that is already running is left alone so its schedule continues. A fresh
                // start resets both tick flags.
                if (LoadBookTimer != null && !LoadBookTimer.IsEnabled)
                {
                    IsFirstTimeLoadBook = true;

                    IsEnterLoadBookTimer = false;
                    LoadBookTimer.IsEnabled = true;
                    LoadBookTimer.Start();
                }
            }
            catch
            {
            }

            // Recording the ID in the shared static redirects every other item's pending tick away
            // from its own item.
            if (this.Tag != null)
            {
                MouseMoveCurrentLeftTabItemID = this.Tag.ToString();
            }
            else
            {
                MouseMoveCurrentLeftTabItemID = null;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Guard against nested tick processing. It is set when a tick starts its checks and
        /// cleared on each exit.
        /// </summary>
        private Boolean IsEnterLoadBookTimer = false;
        /// <summary>
        /// Preloads the first item of this top category after a hover. The tick continues only if
        /// all of these hold: it is not the first tick; no ValidateLicenseWindow is open; the mouse
        /// is still over this item with no buttons down; the main window is not skipping timers.
        /// This Tag must also still be the shared hover ID and differ from the last preloaded ID.
        /// </summary>
        private void LoadBookTimer_Tick(Object sender, EventArgs e)
        {
            if (IsFirstTimeLoadBook)
            {
                IsFirstTimeLoadBook = false;
                return;
            }
            if (ValidateLicenseWindow.IsValidWindowOpen) return;
            if (IsEnterLoadBookTimer) return;
            IsEnterLoadBookTimer = true;
            if (!this.IsMouseOver)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (Mouse.LeftButton != MouseButtonState.Released || Mouse.RightButton != MouseButtonState.Released || Mouse.MiddleButton != MouseButtonState.Released)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            if (ValidateLicenseWindow.IsValidWindowOpen) return;
            if (this.Tag == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (MouseMoveCurrentLeftTabItemID == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (this.Tag.ToString() != MouseMoveCurrentLeftTabItemID)
            {
                IsEnterLoadBookTimer = false;
                return;
            }
            if (PreviousMouseMoveCurrentLeftTabItemID != null && PreviousMouseMoveCurrentLeftTabItemID == MouseMoveCurrentLeftTabItemID)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // Under the dsafjkji4387d8sfuuih3423dfdfs lock, the timer is stopped and the hover ID
            // consumed, so one hover gives at most one preload. A return inside the lock still
            // releases it.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                if (LoadBookTimer != null)
                {
                    IsEnterLoadBookTimer = false;
                    LoadBookTimer.Stop();
                    LoadBookTimer.IsEnabled = false;
                }

                PreviousMouseMoveCurrentLeftTabItemID = MouseMoveCurrentLeftTabItemID;
                MouseMoveCurrentLeftTabItemID = null;

                List<string[]> ToBeLoadedBookControl = new List<string[]>();
                LoadBookControlInputData inputObj = new LoadBookControlInputData();
                // The request is a single row with IsKeying and IsPreLoadingOne set and no
                // selected IDs. WorkingLibID is sdfsdf32343232sdf32.
                inputObj.IsKeying = true;

                if (allLib == null || allLib.dsfoo32ro32o90s3 == null || allLib.dsfoo32ro32o90s3.sdf34e23fds.Count == 0)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                string firstBookID = null;
                string firstBookLibID = null;

                allLib.dsfoo32ro32o90s3.kjfgh34fgdhhgf();//load
                // Finds the entry for this Tag. If its ghdfg4534fgfdd has items and a non-null
                // fdsg435hjghf56fgf, that value and the entry's adf4ygfgh54fg become the target.
                // Either break ends the scan at the first matching entry, and without both values
                // nothing is loaded.
                for (int i = 0; i < allLib.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd != null && allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.Tag.ToString())
                    {
                        allLib.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();//load
                        if (allLib.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd != null && allLib.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.sdf34dsfsd.Count > 0 && allLib.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.fdsg435hjghf56fgf != null)
                        {
                            firstBookLibID = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                            firstBookID = allLib.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            break;
                        }
                        break;
                    }
                }
                if (firstBookLibID == null || firstBookID == null)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }


                // Row layout: library ID dsfsfsdf, this top-category ID, the target's
                // adf4ygfgh54fg, then the target ID.
                string[] stringParametersList = new string[4];
                stringParametersList[0] = allLib.dsfoo32ro32o90s3.dsfsfsdf;//LibID
                stringParametersList[1] = this.Tag.ToString();//TopCat ID
                stringParametersList[2] = firstBookLibID;//New select BookLibID
                stringParametersList[3] = firstBookID;//New Select BookID

                inputObj.WorkingLibID = allLib.sdfsdf32343232sdf32;
                inputObj.SelectedTopCatID = null;
                inputObj.SelectedSubCatID = null;
                inputObj.SelectedBookID = null;
                inputObj.IsPreLoadingOne = true;
                ToBeLoadedBookControl.Add(stringParametersList);

                if (ToBeLoadedBookControl.Count > 0)
                {
                    //Need to judge whether the book is the current one.

                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        // Before the request is issued, the visible book control's
                        // df45324654rdfgddfgd is synced with ew4r324dsfsd by the same rule as in
                        // MouseEnter.
                        SyleVia.Controls.BookControl bookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        if (bookControl != null && bookControl.ew4r324dsfsd != null && bookControl.ew4r324dsfsd.gfhgf5645654fghgf != null && this.IsVisible && this.IsEnabled && bookControl.IsVisible)
                        {
                            {
                                //This is the current book control; only update when necessary.
                                if (bookControl.ew4r324dsfsd.dsf3r3d == bookControl.df45324654rdfgddfgd.BookID)
                                {
                                    DateTime dtnow = System.DateTime.Now;
                                    bookControl.df45324654rdfgddfgd.ctime = dtnow.Ticks;
                                    if (bookControl.df45324654rdfgddfgd.PageNum != bookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                                    {
                                        bookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                        bookControl.df45324654rdfgddfgd.PageNum = bookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                                    }
                                }
                                //Not the current book control.
                                else
                                {
                                    DateTime dtnow = System.DateTime.Now;
                                    bookControl.df45324654rdfgddfgd.ctime = dtnow.Ticks;
                                    bookControl.df45324654rdfgddfgd.BookID = bookControl.ew4r324dsfsd.dsf3r3d;
                                    bookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                    bookControl.df45324654rdfgddfgd.PageNum = bookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                                }
                            }
                        }

                    }
                    inputObj.ToBeLoadedBookControlIDs = ToBeLoadedBookControl;
                    // The request goes to dfsgwdsf45324234, the same member the delete paths call
                    // with null.
                    allControl.dfsgwdsf45324234(inputObj);
                }
            }
            IsEnterLoadBookTimer = false;
        }
        #endregion Hover Label mouse event handler for LoadBooks

        /// <summary>
        /// Deep-copies an element by writing it to XAML with XamlWriter and reading it back with
        /// XamlReader. Only what XAML serialization keeps is copied, so event handlers are not
        /// carried over.
        /// </summary>
        public static System.Object CloneElement(System.Object elementToClone)
        {
            return System.Windows.Markup.XamlReader.Load(new XmlTextReader(new StringReader(System.Windows.Markup.XamlWriter.Save(elementToClone))));
        }

        /// <summary>
        /// Walks visual parents, starting above outerDepObj, and returns the first one of type T,
        /// or null at the root. It works only for elements already in the visual tree.
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject obj = VisualTreeHelper.GetParent(outerDepObj);
            if (obj == null) return null;

            if (obj is T)
            {
                return obj as T;
            }
            while ((obj = VisualTreeHelper.GetParent(obj)) != null)
            {
                if (obj is T)
                {
                    return obj as T;
                }
            }

            return null;
        }
    }
}
