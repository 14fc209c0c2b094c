/*
 * Implements a WPF tab for the left-top tab strip, where each tab keeps a library ID in Tag and
 * its display name in TabItemTextBlock. A right-click builds a fresh context menu, and every menu
 * item routes to it4_Click. it4_Click reorders the tabs, then rebuilds allLibs.sdf3ersdsd from the
 * new UI order and enqueues an undo command on the main window's MyFileCommandStack. Import and
 * folder paste go through ImportPDFFile, which registers folders on the UI thread, copies them on
 * a BackgroundWorker, and finishes the import in RunWorkerCompleted. Hovering starts a
 * DispatcherTimer that preloads the library's current book. Drag-and-drop reordering shares its
 * state with the tab control through static fields, and the close button queues removal work and
 * an undo item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO;
using System.Text.RegularExpressions;
using SyleVia.Tab.Left;
using SyleVia.Controls;
using System.Timers;
using System.Management; 
using SyleVia.BookData;
using System.ComponentModel;
using SyleVia.Interface.Tab;

namespace SyleVia.Interface.LeftTopTab
{
    /// <summary>
    /// One tab per library; the Tag string is used as the library ID when matching against
    /// allLibs.sdfer3wer, CutLibID, the undo stack IDs and the hover IDs, so most handlers need Tag
    /// to be non-null. IDisposable exists only to dispose the import worker.
    /// </summary>
    public class LeftTopTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Untyped icon content registered with a null default; this class never reads or writes it
        /// itself.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(object), typeof(LeftTopTabItem), new UIPropertyMetadata(null));

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Holds the TextBlock whose Text is read as the library name whenever the tab order is
        /// captured or rebuilt, and whose Foreground is recolored on selection. It must be assigned
        /// before the tab is selected or reordered, because those paths dereference it without a
        /// null check.
        /// </summary>
        public static readonly DependencyProperty TabItemTextBlockProperty = DependencyProperty.Register(
            "TabItemTextBlock", typeof(TextBlock), typeof(LeftTopTabItem), new UIPropertyMetadata(null));

        public TextBlock TabItemTextBlock
        {
            get { return (TextBlock)GetValue(TabItemTextBlockProperty); }
            set { SetValue(TabItemTextBlockProperty, value); }
        }

        /// <summary>
        /// Redirects the default style lookup to a style keyed by this type, so the template must
        /// provide the named parts this class looks up later: "Bd", "PART_TabCloseButton",
        /// "TopBdCustomTabItem" and an ancestor panel named "PART_TabPanel".
        /// </summary>
        static LeftTopTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LeftTopTabItem), new FrameworkPropertyMetadata(typeof(LeftTopTabItem)));
        }

        /// <summary>
        /// Taken from the main window on Loaded. Several handlers fetch it again when it is still
        /// null, because events can arrive before Loaded has run.
        /// </summary>
        fdserwezdsfe allControls;
        /// <summary>
        /// Copies imported folders in the background; created lazily in ImportPDFFile and replaced
        /// when still busy, so only the most recent worker is referenced here for disposal.
        /// </summary>
        BackgroundWorker MoveFileBackgroundWorker;
        adsdsae21q323 allLibs;

        /// <summary>
        /// The disposing flag is not consulted, so both the explicit Dispose path and the finalizer
        /// path dispose the worker if one exists.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (MoveFileBackgroundWorker != null)
            {
                MoveFileBackgroundWorker.Dispose();
            }
        }

        /// <summary>
        /// Standard dispose pattern: after explicit disposal the finalizer is suppressed, so
        /// Dispose(false) does not run a second time for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public static bool IsEditingText = false;
        /// <summary>
        /// Cached LeftTopTabControl found by walking up the visual tree in the drag handlers.
        /// Because it is static, the first tab that finds the control serves every tab afterwards.
        /// </summary>
        static LeftTopTabControl _LeftTopTabControl = null;

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~LeftTopTabItem()
        {
            Dispose(false);
        }

        /// <summary>
        /// Makes the first tick of LoadBookTimer a no-op, so the hover preload starts on the second
        /// tick rather than the first.
        /// </summary>
        bool IsFirstTimeLoadBook = true;
        /// <summary>
        /// Event handlers are attached in Loaded rather than here; AllowDrop lets the tab receive
        /// the Preview drag events used for reordering tabs.
        /// </summary>
        public LeftTopTabItem()
        {
            this.Loaded += LeftTopTabItem_Loaded;
            this.AllowDrop = true;
        }

        /// <summary>
        /// Mirrors the context menu's visibility into the static mainWindow.IsMouseInBookArea flag:
        /// true while the menu is shown, false once it closes. It is attached to each menu built on
        /// right-click.
        /// </summary>
        private void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ContextMenu)
            {
                ContextMenu cm = sender as ContextMenu;
                if (cm != null)
                {
                    if (cm.IsVisible == true)
                    {
                        mainWindow.IsMouseInBookArea = true;
                    }
                    else
                    {
                        mainWindow.IsMouseInBookArea = false;
                    }
                }
            }
        }

        /// <summary>
        /// Loaded can fire more than once for the same tab, for example after it is removed from
        /// and re-inserted into Items. Each handler is therefore removed before being added, which
        /// keeps exactly one subscription per event.
        /// </summary>
        private void LeftTopTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            this.FocusVisualStyle = null;

            this.MouseEnter -= LeftTopTabItem_MouseEnter;
            this.MouseEnter += LeftTopTabItem_MouseEnter;
            this.MouseLeave -= LeftTopTabItem_MouseLeave;
            this.MouseLeave += LeftTopTabItem_MouseLeave;
            this.PreviewMouseDown -= LeftTopTabItem_PreviewMouseDown;
            this.PreviewMouseDown += LeftTopTabItem_PreviewMouseDown;

            this.PreviewDragEnter -= LeftTopTabItem_PreviewDragEnter;
            this.PreviewDragEnter += LeftTopTabItem_PreviewDragEnter;
            this.PreviewDragLeave -= LeftTopTabItem_PreviewDragLeave;
            this.PreviewDragLeave += LeftTopTabItem_PreviewDragLeave;
            this.PreviewDragOver -= LeftTopTabItem_PreviewDragOver;
            this.PreviewDragOver += LeftTopTabItem_PreviewDragOver;

            this.PreviewMouseLeftButtonDown -= LeftTopTabItem_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonDown += LeftTopTabItem_PreviewMouseLeftButtonDown;
            this.PreviewMouseRightButtonDown -= LeftTopTabItem_PreviewMouseRightButtonDown;
            this.PreviewMouseRightButtonDown += LeftTopTabItem_PreviewMouseRightButtonDown;
            this.PreviewDrop -= LeftTopTabItem_PreviewDrop;
            this.PreviewDrop += LeftTopTabItem_PreviewDrop;
            this.PreviewMouseDoubleClick -= LeftTopTabItem_PreviewMouseDoubleClick;
            this.PreviewMouseDoubleClick += LeftTopTabItem_PreviewMouseDoubleClick;

            // Disabling the focus visual and tab stop keeps keyboard focus from landing on the tab
            // itself.
            this.FocusVisualStyle = null;
            this.IsTabStop = false;
            // The cast assumes Application.Current.MainWindow is a mainWindow; any other main
            // window makes this member access throw.
            allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            allControls = (Application.Current.MainWindow as mainWindow).allControls;
        }

        /// <summary>
        /// 书架右键菜单
        /// </summary>
        private void LeftTopTabItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            LeftTopTabControl TopLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            if (TopLeftTabControl == null || TopLeftTabControl.Items.Count == 0)
            {
                return;
            }

            // Marking the event handled stops the default TabItem processing. Releasing mouse
            // capture and keyboard focus lets the new menu take both further down.
            e.Handled = true;
            Mouse.Capture(null);
            Keyboard.Focus(null);
            Keyboard.ClearFocus();
            // Selecting the tab first means every menu action works on the visible tab and
            // triggers OnSelected's recoloring.
            this.IsSelected = true;

            ContextMenu contextmenu = new ContextMenu();
            contextmenu.PlacementTarget = this;
            contextmenu.Placement = PlacementMode.Top;
            contextmenu.MaxHeight = 300;
            contextmenu.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
            // Each menu gets its own handler, and the menu is replaced on the next right-click, so
            // the handler does not build up on a single menu.
            contextmenu.IsVisibleChanged += Tabcm_IsVisibleChanged;

            // Set by any undo/redo item below and read once to decide whether a separator follows
            // them.
            bool IsMenuItemAdded = false;

            //undo和redo
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
            {
                // First pair: the undo or redo action is offered here only when the stack's hint
                // names the whole LeftTopTabControl, which is how the reorder and close actions in
                // this class register themselves. The header uses the stack's hint text when it is
                // non-empty, otherwise the localized Undo or Redo string.
                if (allControls != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == Controls.TabControlType.LeftTopTabControl)
                {
                    IsMenuItemAdded = true;

                    MenuItem itemundo2 = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                    {
                        itemundo2.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                    }
                    else
                    {
                        itemundo2.Header = SyleVia.Resources.Languages.Strings.Undo;
                    }
                    itemundo2.Click += it4_Click;
                    itemundo2.Tag = "undo";
                    contextmenu.Items.Add(itemundo2);
                }
                if (allControls != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == Controls.TabControlType.LeftTopTabControl)
                {
                    IsMenuItemAdded = true;

                    MenuItem itemredo2 = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                    {
                        itemredo2.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                    }
                    else
                    {
                        itemredo2.Header = SyleVia.Resources.Languages.Strings.Redo;
                    }
                    itemredo2.Click += it4_Click;
                    itemredo2.Tag = "redo";
                    contextmenu.Items.Add(itemredo2);
                }
            }
            //undo和redo
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
            {
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == Controls.TabControlType.LeftTopTabItem
                    && this.Tag != null
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                {
                    IsMenuItemAdded = true;

                    MenuItem itemundo2 = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                    {
                        itemundo2.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                    }
                    else
                    {
                        itemundo2.Header = SyleVia.Resources.Languages.Strings.Undo;
                    }
                    itemundo2.Click += it4_Click;
                    itemundo2.Tag = "undo";
                    contextmenu.Items.Add(itemundo2);
                }
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == Controls.TabControlType.LeftTopTabItem
                    && this.Tag != null
                    && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                {
                    IsMenuItemAdded = true;

                    MenuItem itemredo2 = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                    {
                        itemredo2.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                    }
                    else
                    {
                        itemredo2.Header = SyleVia.Resources.Languages.Strings.Redo;
                    }
                    itemredo2.Click += it4_Click;
                    itemredo2.Tag = "redo";
                    contextmenu.Items.Add(itemredo2);
                }
            }
            // Resetting the flag here has no effect on the rest of the method; it only gates this
            // one separator.
            if (IsMenuItemAdded)
            {
                IsMenuItemAdded = false;

                Separator sp = new Separator();
                sp.Opacity = 0.8;
                contextmenu.Items.Add(sp);
            }

            #region Import
            // Import is always offered; the tab's Tag becomes the target ID when the dialog
            // returns folders.
            MenuItem item2 = new MenuItem();
            item2.Header = SyleVia.Resources.Languages.Strings.Import;
            item2.Click += it4_Click;
            item2.Tag = "import";
            contextmenu.Items.Add(item2);
            #endregion Import

            #region Paste folder
            // Folder paste is offered only when every clipboard path passes IsTopCatDirectory, and
            // duplicates are dropped. Example: [A, B, A] with A and B qualifying gives
            // tmpFileNames [A, B] and a "paste2" item; [A, notes.txt] breaks out on the second
            // path and adds nothing.
            if (Clipboard.ContainsFileDropList())
            {
                System.Collections.Specialized.StringCollection pathList = Clipboard.GetFileDropList();
                if (pathList.Count > 0)
                {
                    List<string> tmpFileNames = new List<string>();
                    bool IsAllFolders = true;
                    for (int j = 0; j < pathList.Count; j++)
                    {
                        if (Utilities.Utilities.IsTopCatDirectory(pathList[j]))
                        {
                            if (!tmpFileNames.Contains(pathList[j]))
                            {
                                tmpFileNames.Add(pathList[j]);
                            }
                        }
                        else
                        {
                            IsAllFolders = false;
                            break;
                        }
                    }
                    if (IsAllFolders && tmpFileNames.Count > 0)
                    {
                        MenuItem mi2 = new MenuItem();
                        mi2.Header = SyleVia.Resources.Languages.Strings.Paste;
                        mi2.Click += it4_Click;
                        mi2.Tag = "paste2";
                        contextmenu.Items.Add(mi2);


                        // Clearing the left control's cut and copy flags here keeps the internal
                        // "paste" item below from appearing as well, so only one Paste entry is
                        // shown.
                        SyleVia.Tab.Left.LeftTabControl.IsThereACut = false;
                        SyleVia.Tab.Left.LeftTabControl.ToBeCutList.Clear();
                        SyleVia.Tab.Left.LeftTabControl.CutLibID = null;
                        SyleVia.Tab.Left.LeftTabControl.IsThereACopy = false;
                    }
                    // This runs for any non-empty file drop list, even one that did not qualify
                    // for paste. A file list on the system clipboard therefore discards pending
                    // internal cut/copy state in the right, custom and left tab controls.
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
            #endregion Paste folder

            #region Paste
            // Internal paste: a copy can be pasted onto any tab, but a cut is offered only on a
            // tab whose Tag differs from CutLibID, so pasting a cut back onto its own source tab
            // is never offered.
            if (SyleVia.Tab.Left.LeftTabControl.IsThereACopy)
            {
                MenuItem mi3 = new MenuItem();
                mi3.Header = SyleVia.Resources.Languages.Strings.Paste;
                mi3.Click += it4_Click;
                mi3.Tag = "paste";
                contextmenu.Items.Add(mi3);
            }
            else if (SyleVia.Tab.Left.LeftTabControl.IsThereACut && this.Tag != null && this.Tag.ToString() != SyleVia.Tab.Left.LeftTabControl.CutLibID)
            {
                MenuItem mi3 = new MenuItem();
                mi3.Header = SyleVia.Resources.Languages.Strings.Paste;
                mi3.Click += it4_Click;
                mi3.Tag = "paste";
                contextmenu.Items.Add(mi3);
            }
            #endregion Paste

            #region Sort
            // Sorting needs at least two tabs. Move to First is hidden for the first tab and Move
            // to Last for the last; for example, with three tabs the tab at index 0 gets Sort and
            // Move to Last only.
            if (TopLeftTabControl.Items.Count >= 2)
            {
                Separator sp = new Separator();
                sp.Opacity = 0.8;
                contextmenu.Items.Add(sp);

                #region Sort
                MenuItem menuitemSort = new MenuItem();
                menuitemSort.Header = SyleVia.Resources.Languages.Strings.Sort;
                menuitemSort.Click += it4_Click;
                menuitemSort.Tag = "sort";
                contextmenu.Items.Add(menuitemSort);
                #endregion Sort

                int index = TopLeftTabControl.Items.IndexOf(this);
                if (index != 0)
                {
                    MenuItem menuitemFirst = new MenuItem();
                    menuitemFirst.Header = SyleVia.Resources.Languages.Strings.Move_to_First;
                    menuitemFirst.Click += it4_Click;
                    menuitemFirst.Tag = "first";
                    contextmenu.Items.Add(menuitemFirst);
                }

                if (index != TopLeftTabControl.Items.Count - 1)
                {
                    MenuItem menuitemLast = new MenuItem();
                    menuitemLast.Header = SyleVia.Resources.Languages.Strings.Move_to_Last;
                    menuitemLast.Click += it4_Click;
                    menuitemLast.Tag = "last";
                    contextmenu.Items.Add(menuitemLast);
                }
            }
            #endregion Sort

            // The menu is assigned as this tab's ContextMenu, given focus and capture in several
            // ways, then opened programmatically instead of relying on the default right-click
            // opening.
            this.ContextMenu = contextmenu;
            this.ContextMenu.Focus();
            this.ContextMenu.CaptureMouse();
            Keyboard.Focus(this.ContextMenu);
            Mouse.Capture(this.ContextMenu);
            FocusManager.SetFocusedElement(this.ContextMenu, this.ContextMenu);
            this.ContextMenu.IsOpen = true;
            e.Handled = true;
        }

        /// <summary>
        /// 书架右键菜单事件处理
        /// </summary>
        private void it4_Click(object sender, RoutedEventArgs e)
        {
            #region LeftTopTabControl TopLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            // Looked up again by name because the menu can stay open while tabs change; an empty
            // or missing control ends the click with nothing done.
            LeftTopTabControl TopLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            if (TopLeftTabControl == null || TopLeftTabControl.Items.Count == 0)
            {
                return;
            }
            #endregion LeftTopTabControl TopLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            #region MenuItem item = sender as MenuItem;
            MenuItem item = sender as MenuItem;
            if (item == null)
            {
                return;
            }
            #endregion MenuItem item = sender as MenuItem;

            #region item.Tag.Equals("first")
            // Tag is an object, so Equals compares string content; every item built in the menu
            // method sets a string Tag, so this never runs on null.
            if (item.Tag.Equals("first"))
            {
                #region List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                // The snapshot casts every item to LeftTopTabItem and reads Tag and the TextBlock
                // text, so all items must be LeftTopTabItems with both set.
                List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                {
                    sdf3423dsfsd libItem = new sdf3423dsfsd((TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text, (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString());
                    oldOrder.Add(libItem);
                }
                #endregion List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();

                #region string WorkingLibID = null;
                // The working library ID is the value the left-click handler stores from a tab's
                // Tag; the undo command receives it alongside the old order.
                string WorkingLibID = null;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs != null)
                {
                    WorkingLibID = allLibs.sdfsdf32343232sdf32;
                }
                #endregion string WorkingLibID = null;

                #region put current item in the first place
                // WorkingOnData is true only across the Remove/Insert pair, so anything on the tab
                // control that checks it sees true only while this tab is detached and re-added.
                TopLeftTabControl.WorkingOnData = true;
                TopLeftTabControl.Items.Remove(this);
                TopLeftTabControl.Items.Insert(0, this);
                TopLeftTabControl.WorkingOnData = false;

                #region Update AllLibs
                if (allLibs != null)
                {
                    // The list is cleared and refilled in UI order. The Contains check skips a
                    // (name, ID) pair already present, based on whatever equality sdf3423dsfsd
                    // defines. dsfaszxcv232dsd is called only after the list is complete.
                    allLibs.sdf3ersdsd.Clear();
                    for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                    {
                        string libName = (TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text;
                        string libID = (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString();
                        sdf3423dsfsd nameID = new sdf3423dsfsd(libName, libID);
                        if (!allLibs.sdf3ersdsd.Contains(nameID))
                        {
                            allLibs.sdf3ersdsd.Add(nameID);
                        }
                    }
                    allLibs.dsfaszxcv232dsd();
                }
                #endregion Update AllLibs

                // The moved tab is now at index 0; selecting it and adding the highlight adorner
                // makes the move visible.
                TopLeftTabControl.SelectedIndex = 0;
                (TopLeftTabControl.SelectedItem as LeftTopTabItem).CreateHighLightAdorner();
                #endregion put current item in the first place

                #region 增加Undo的操作项目
                // IsWorkingOnFiles is raised only around building and enqueueing the command.
                // TabType LeftTopTabControl with a null TabControlID makes the right-click menu
                // offer its undo in the first, tab-control-wide pair.
                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderLibCommandItem ccoa = new ChangeOrderLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, oldOrder, WorkingLibID);
                ccoa.TabType = Controls.TabControlType.LeftTopTabControl;
                ccoa.CreatedTimeTick = System.DateTime.Now.Ticks;
                ccoa.TabControlID = null; //for undo histroy
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoa);
                FileCommandStack.IsWorkingOnFiles = false;
                #endregion 增加Undo的操作项目
            }
            #endregion item.Tag.Equals("first")

            #region item.Tag.Equals("last")
            else if (item.Tag.Equals("last"))
            {
                #region List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                // Same sequence as "first", but the tab is appended to the end.
                List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                {
                    sdf3423dsfsd libItem = new sdf3423dsfsd((TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text, (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString());
                    oldOrder.Add(libItem);
                }
                #endregion List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();

                #region string WorkingLibID = null;
                string WorkingLibID = null;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs != null)
                {
                    WorkingLibID = allLibs.sdfsdf32343232sdf32;
                }
                #endregion string WorkingLibID = null;

                #region put current item in the last place
                TopLeftTabControl.WorkingOnData = true;
                TopLeftTabControl.Items.Remove(this);
                // After Remove, Count is one smaller, so inserting at Count appends. Example:
                // moving index 1 of four tabs leaves Count 3, Insert(3) puts it last, and
                // SelectedIndex becomes 3.
                TopLeftTabControl.Items.Insert(TopLeftTabControl.Items.Count, this);
                TopLeftTabControl.WorkingOnData = false;

                #region Update AllLibs
                if (allLibs != null)
                {
                    allLibs.sdf3ersdsd.Clear();
                    for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                    {
                        string libName = (TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text;
                        string libID = (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString();
                        sdf3423dsfsd nameID = new sdf3423dsfsd(libName, libID);
                        if (!allLibs.sdf3ersdsd.Contains(nameID))
                        {
                            allLibs.sdf3ersdsd.Add(nameID);
                        }
                    }
                    allLibs.dsfaszxcv232dsd();
                }
                #endregion Update AllLibs

                TopLeftTabControl.SelectedIndex = TopLeftTabControl.Items.Count - 1;
                (TopLeftTabControl.SelectedItem as LeftTopTabItem).CreateHighLightAdorner();
                #endregion put current item in the last place

                #region 增加Undo的操作项目
                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderLibCommandItem ccoa = new ChangeOrderLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, oldOrder, WorkingLibID);
                ccoa.TabType = Controls.TabControlType.LeftTopTabControl;
                ccoa.CreatedTimeTick = System.DateTime.Now.Ticks;
                ccoa.TabControlID = null; //for undo histroy
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoa);
                FileCommandStack.IsWorkingOnFiles = false;
                #endregion 增加Undo的操作项目
            }
            #endregion item.Tag.Equals("last")

            #region if (item.Tag.Equals("undo"))
            else if (item.Tag.Equals("undo"))
            {
                // The stack is checked again at click time because its state can change between
                // opening the menu and clicking.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                }
            }
            #endregion if (item.Tag.Equals("undo"))
            #region else if (item.Tag.Equals("redo"))
            else if (item.Tag.Equals("redo"))
            {
                // The redo check does not test the main window's type first; the cast assumes a
                // mainWindow just as the undo branch's first check does.
                if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                {
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                }
            }
            #endregion else if (item.Tag.Equals("redo"))

            #region if (item.Tag.Equals("sort"))
            else if (item.Tag.Equals("sort"))
            {
                // Sorting needs the library collection itself, not just the UI, so the branch
                // stops early when allLibs is null.
                adsdsae21q323 sortLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (sortLibs == null)
                {
                    return;
                }
                #region List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();
                for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                {
                    sdf3423dsfsd libItem = new sdf3423dsfsd((TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text, (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString());
                    oldOrder.Add(libItem);
                }
                #endregion List<sdf3423dsfsd> oldOrder = new List<sdf3423dsfsd>();

                #region string WorkingLibID = null;
                string WorkingLibID = null;
                if (sortLibs != null)
                {
                    WorkingLibID = sortLibs.sdfsdf32343232sdf32;
                }
                #endregion string WorkingLibID = null;

                if (sortLibs != null)
                {
                    // Reorders the library collection; the tabs are then recreated from sdf3ersdsd
                    // in whatever order this call leaves it.
                    sortLibs.sdfs22sdf232d();
                }

                TopLeftTabControl.WorkingOnData = true;

                #region add lib info in UI
                // Every tab is cleared and recreated through AddLibUIOnly. The third argument is
                // true only for the entry whose ID matches the current working library ID.
                TopLeftTabControl.Items.Clear();
                for (int i = 0; i < sortLibs.sdf3ersdsd.Count; i++)
                {
                    if (sortLibs.sdf3ersdsd[i].ID == sortLibs.sdfsdf32343232sdf32)
                    {
                        TopLeftTabControl.AddLibUIOnly(sortLibs.sdf3ersdsd[i].Name, sortLibs.sdf3ersdsd[i].ID, true);
                    }
                    else
                    {
                        TopLeftTabControl.AddLibUIOnly(sortLibs.sdf3ersdsd[i].Name, sortLibs.sdf3ersdsd[i].ID, false);
                    }
                }
                #endregion add lib info in UI
                TopLeftTabControl.WorkingOnData = false;

                #region Update AllLibs
                // Rebuilding the list from the recreated tabs keeps the saved order identical to
                // what the UI shows.
                if (sortLibs != null)
                {
                    sortLibs.sdf3ersdsd.Clear();
                    for (int i = 0; i < TopLeftTabControl.Items.Count; i++)
                    {
                        string libName = (TopLeftTabControl.Items[i] as LeftTopTabItem).TabItemTextBlock.Text;
                        string libID = (TopLeftTabControl.Items[i] as LeftTopTabItem).Tag.ToString();
                        sdf3423dsfsd nameID = new sdf3423dsfsd(libName, libID);
                        if (!sortLibs.sdf3ersdsd.Contains(nameID))
                        {
                            sortLibs.sdf3ersdsd.Add(nameID);
                        }
                    }
                    sortLibs.dsfaszxcv232dsd();
                }
                #endregion Update AllLibs

                #region 增加Undo的操作项目
                // The undo command holds the pre-sort order, so undo restores exactly what was on
                // screen before Sort.
                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderLibCommandItem ccoa = new ChangeOrderLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, oldOrder, WorkingLibID);
                ccoa.TabType = Controls.TabControlType.LeftTopTabControl;
                ccoa.CreatedTimeTick = System.DateTime.Now.Ticks;
                ccoa.TabControlID = null; //for undo histroy
                (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ccoa);
                FileCommandStack.IsWorkingOnFiles = false;
                #endregion 增加Undo的操作项目
            }
            #endregion if (item.Tag.Equals("sort"))

            #region item.Tag.Equals("paste")
            else if (item.Tag.Equals("paste"))
            {
                // A cut takes precedence over a copy when both flags are set and this tab is not
                // the cut's source. Afterwards every cut/copy list and flag in the right, custom
                // and left controls is cleared, so an internal paste happens at most once.
                fdserwezdsfe myAllControls = (Application.Current.MainWindow as mainWindow).allControls;

                if (myAllControls != null && SyleVia.Tab.Left.LeftTabControl.IsThereACut &&
                    this.Tag.ToString() != SyleVia.Tab.Left.LeftTabControl.CutLibID)
                {
                    myAllControls.dfd967856dfg.CutAndPasteLeftTabItems();
                }
                else if (myAllControls != null && SyleVia.Tab.Left.LeftTabControl.IsThereACopy)
                {
                    myAllControls.dfd967856dfg.CopyAndPasteLeftTabItems();
                }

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
            #endregion item.Tag.Equals("paste")

            #region if (item.Tag.Equals("paste2"))
            else if (item.Tag.Equals("paste2"))
            {
                // The clipboard is read again at click time. Unlike the menu check, paths that
                // fail IsTopCatDirectory are skipped here rather than cancelling the paste, and
                // the clipboard is cleared after the import is started.
                System.Collections.Specialized.StringCollection pathList = System.Windows.Clipboard.GetFileDropList();
                if (pathList.Count > 0)
                {
                    List<string> tmpFileNames = new List<string>();
                    for (int j = 0; j < pathList.Count; j++)
                    {
                        if (SyleVia.Utilities.Utilities.IsTopCatDirectory(pathList[j]))
                        {
                            if (!tmpFileNames.Contains(pathList[j]))
                            {
                                tmpFileNames.Add(pathList[j]);
                            }
                        }
                    }
                    if (tmpFileNames.Count > 0 && this.Tag != null)
                    {
                        ImportPDFFile(tmpFileNames, TabControlType.LeftTopTabItem, this.Tag.ToString());
                    }
                    Clipboard.Clear();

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
            #endregion if (item.Tag.Equals("paste2"))

            #region else if (item.Tag.Equals("import"))
            else if (item.Tag.Equals("import"))
            {
                // The dialog's InfoString argument is copied element by element from a static
                // array; when that source or its array is null, an empty list is passed. Only
                // folders can be chosen.
                List<string> InfoString = new List<string>();
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                    {
                        InfoString.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                    }
                }

                List<string> fullPathFileNames = MyFolderBrowser.ShowImportFile(InfoString, PathType.FoldersOnly);
                if (fullPathFileNames != null && fullPathFileNames.Count > 0 && this.Tag != null)
                {
                    ImportPDFFile(fullPathFileNames, TabControlType.LeftTopTabItem, this.Tag.ToString());
                }
            }
            #endregion else if (item.Tag.Equals("import"))

            e.Handled = true;
        }

        /// <summary>
        /// OnSelected and OnUnselected share the same body and branch on IsSelected, so each one
        /// sets the right color whichever event fires. The selected text gets the #F6F6F6 brush and
        /// unselected text the #000000 brush, both parsed on every call.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            BrushConverter convertFromString = new BrushConverter();
            SolidColorBrush colorSelected = (SolidColorBrush)convertFromString.ConvertFromString("#F6F6F6");
            colorSelected.Freeze();
            SolidColorBrush colorUnselected = (SolidColorBrush)convertFromString.ConvertFromString("#000000");
            colorSelected.Freeze();
            if (this.IsSelected)
            {
                this.TabItemTextBlock.Foreground = colorSelected;
            }
            else
            {
                this.TabItemTextBlock.Foreground = colorUnselected;
            }
        }

        /// <summary>
        /// Mirrors OnSelected; the IsSelected test picks the unselected brush once the tab has lost
        /// selection.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            BrushConverter convertFromString = new BrushConverter();
            SolidColorBrush colorSelected = (SolidColorBrush)convertFromString.ConvertFromString("#F6F6F6");
            colorSelected.Freeze();
            SolidColorBrush colorUnselected = (SolidColorBrush)convertFromString.ConvertFromString("#000000");
            colorSelected.Freeze();
            if (this.IsSelected)
            {
                this.TabItemTextBlock.Foreground = colorSelected;
            }
            else
            {
                this.TabItemTextBlock.Foreground = colorUnselected;
            }
        }

        /// <summary>
        /// External import
        /// </summary>
        public void ImportPDFFile(List<string> fullFileNames, TabControlType TabType, string TabID)
        {
            if (fullFileNames == null || fullFileNames.Count == 0)
            {
                return;
            }

            // This static flag is set at entry and cleared again in RunWorkerCompleted.
            mainWindow.fdoeroweosdfjoerwo = true;

            // allLibs and allControls are fetched lazily. dsfoo32ro32o90s3 must be non-null for
            // libdir, newid and ImportNewTopCat below.
            if (allLibs == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null)
                {
                    return;
                }
            }
            if (allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allControls == null)
                {
                    return;
                }
            }
            // Destination root for this import: the static root directory combined with the
            // current library's sdf3432gfsdf. It is created if missing, and each folder is copied
            // into a subfolder named after its new ID.
            string libdir = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf);
            List<string> newid = new List<string>();

            // newid starts with every distinct non-null sdf32432dsfsdf value in the library,
            // calling kjfgh34fgdhhgf first when sdfsdfsd is false. FindNextName later compares
            // candidate names against this list.
            drfreew newLibInfo = allLibs.dsfoo32ro32o90s3;
            if (!newLibInfo.sdfsdfsd)
            {
                newLibInfo.kjfgh34fgdhhgf();
            }
            for (int i = 0; i < newLibInfo.sdf34e23fds.Count; i++)
            {
                if (newLibInfo.sdf34e23fds[i].sdf32432dsfsdf != null && !newid.Contains(newLibInfo.sdf34e23fds[i].sdf32432dsfsdf))
                {
                    newid.Add(newLibInfo.sdf34e23fds[i].sdf32432dsfsdf);
                }
            }

            DirectoryInfo drlibdir = new DirectoryInfo(libdir);
            if (drlibdir != null && !drlibdir.Exists)
            {
                drlibdir.Create();
            }

            // check there is a library under import folder
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                // import book folder is in dir folder
                if (fullFileNames[i] == jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d)
                {
                    // A selected path equal to the root directory itself aborts the whole import
                    // before anything is registered.
                    return;
                }
            }
            // Only the first path's ancestors are walked, using an exact string comparison at each
            // level. Example: root C:\Data and first path C:\Data\X\Y are checked as Y, then X,
            // then C:\Data, which matches and returns; a later path inside the root is only
            // compared by the exact test above.
            if (fullFileNames.Count > 0)
            {
                DirectoryInfo drd = new DirectoryInfo(fullFileNames[0]);
                if (drd != null && drd.Exists)
                {
                    string fnd = drd.FullName;
                    while (fnd != null)
                    {
                        // import book folder is in dir folder
                        if (fnd == jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d)
                        {
                            return;
                        }
                        //get the next path up
                        if (drd != null && drd.Parent != null && drd.Parent.FullName != null)
                        {
                            drd = new DirectoryInfo(drd.Parent.FullName);
                            fnd = drd.FullName;
                        }
                        else
                        {
                            fnd = null;
                        }
                    }
                }
            }

            // Keeps input order and filters with IsTopCatDirectory; duplicates are not removed
            // here, so a folder listed twice is imported twice under different names.
            List<string> newFiles = new List<string>();
            for (int i = 0; i < fullFileNames.Count; i++)
            {
                if (SyleVia.Utilities.Utilities.IsTopCatDirectory(fullFileNames[i]))
                {
                    newFiles.Add(fullFileNames[i]);
                }
            }

            List<string[]> fileInfoArray = new List<string[]>();
            List<List<string>> AddInfoList = new List<List<string>>();

            // IsWorkingOnData on dfd967856dfg brackets only the registration loop and is lowered
            // before any copying starts.
            if (allControls != null && allControls.dfd967856dfg != null)
            {
                allControls.dfd967856dfg.IsWorkingOnData = true;
            }
            for (int i = 0; i < newFiles.Count; i++)
            {
                // Each entry is laid out as [0] source folder, [1] destination libdir\id, [2]
                // unique name, [3] ID. DoWork reads [0] and [1]; RunWorkerCompleted reads [0], [2]
                // and [3].
                string[] fileinfo = new string[4];
                fileinfo[0] = newFiles[i];
                string tmpname = Path.GetFileName(newFiles[i]);
                // The chosen name is added to newid right away, so a second folder with the same
                // file name in the same batch is checked against the first one's new name.
                string name = SyleVia.Utilities.Utilities.FindNextName(tmpname, newid);
                if (!newid.Contains(name))
                {
                    newid.Add(name);
                }

                // A null ID from ImportNewTopCat drops that folder entirely: it gets no undo entry
                // and no copy.
                string id = allControls.dfd967856dfg.ImportNewTopCat(name, tmpname, allLibs.dsfoo32ro32o90s3);

                if (id != null)
                {
                    List<string> info = new List<string>();
                    // Each undo entry is [working library ID, new ID], one per registered folder.
                    info.Add(allLibs.sdfsdf32343232sdf32);
                    info.Add(id);
                    AddInfoList.Add(info);

                    fileinfo[1] = Path.Combine(libdir, id);
                    fileinfo[2] = name;
                    fileinfo[3] = id;
                    fileInfoArray.Add(fileinfo);
                }
            }
            if (allControls != null && allControls.dfd967856dfg != null)
            {
                allControls.dfd967856dfg.IsWorkingOnData = false;
            }

            //后台文件操作
            if (fileInfoArray.Count > 0)
            {
                try
                {
                    #region 用于Undo界面的Queue的操作
                    // The undo command is enqueued before any file is copied. TabID is stored as
                    // both TabControlID and TabItemID, which is what lets the per-tab undo item on
                    // that tab's menu match it. IsWorkingOnFiles is not lowered here;
                    // RunWorkerCompleted lowers it.
                    FileCommandStack.IsWorkingOnFiles = true;

                    ImportTopCatCommandItem ctcf = new ImportTopCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, AddInfoList);
                    ctcf.TabType = TabType;
                    ctcf.TabControlID = TabID;
                    ctcf.TabItemID = TabID;
                    ctcf.CreatedTimeTick = System.DateTime.Now.Ticks;

                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(ctcf);
                    #endregion 用于Undo界面的Queue的操作

                    #region 后台复制文件
                    // A worker is created on first use and reused while idle; a new one is made
                    // when it is still busy. While it runs, it is listed in Globals.BackgroundWorkers.
                    if (MoveFileBackgroundWorker == null || MoveFileBackgroundWorker.IsBusy)
                    {
                        MoveFileBackgroundWorker = new BackgroundWorker();
                        MoveFileBackgroundWorker.DoWork += MoveFileBackgroundWorker_DoWork;
                        MoveFileBackgroundWorker.RunWorkerCompleted += MoveFileBackgroundWorker_RunWorkerCompleted;
                    }

                    // While it runs, the worker is listed in the static sdfaji34ijdsfs list;
                    // RunWorkerCompleted removes it. The loading signs started here are stopped
                    // there as well.
                    if (!MoveFileBackgroundWorker.IsBusy)
                    {
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(MoveFileBackgroundWorker))
                        { jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(MoveFileBackgroundWorker); }

                        if (Application.Current.MainWindow is mainWindow)
                        {
                            mainWindow.fdoeroweosdfjoerwo = true;
                        }
                        if (Application.Current.MainWindow is mainWindow)
                        {
                            (Application.Current.MainWindow as mainWindow).StartLoadingSigns();
                        }
                        // The same list object is passed as the argument, and DoWork hands it back
                        // as the result.
                        MoveFileBackgroundWorker.RunWorkerAsync(fileInfoArray);
                    }
                    #endregion 后台复制文件
                }
                catch
                { }
            }

            // Runs right after RunWorkerAsync returns, so rte4rtertre is called while the copies
            // may still be in progress.
            if (fileInfoArray.Count > 0)
            {
                allLibs.dsfoo32ro32o90s3.rte4rtertre();
            }
        }

        /// <summary>
        /// 后台文件操作结束
        /// Background file operations
        /// </summary>
        private void MoveFileBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sender as BackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sender as BackgroundWorker);
            }

            List<string[]> fileInArray = e.Result as List<string[]>;
            // With no result list or missing state, the method only resets IsWorkingOnFiles and
            // returns; the flag and loading signs touched later in the method are left as they
            // are.
            if (fileInArray == null || fileInArray.Count == 0 || allLibs == null || allLibs.dsfoo32ro32o90s3 == null || allControls == null)
            {
                FileCommandStack.IsWorkingOnFiles = false;
                return;
            }

            if (allControls != null && allControls.dfd967856dfg != null)
            {
                allControls.dfd967856dfg.IsWorkingOnData = true;
            }
            for (int i = 0; i < fileInArray.Count; i++)
            {
                if (fileInArray[i] != null)
                {
                    string path = fileInArray[i][0];
                    string tmpname = fileInArray[i][2];
                    string id = fileInArray[i][3];
                    // ImportChildrenOfTopCat runs once for every non-null entry, using the
                    // original source path, the unique name and the new ID.
                    allControls.dfd967856dfg.ImportChildrenOfTopCat(tmpname, id, path, allLibs.dsfoo32ro32o90s3);

                    // Only the first imported folder becomes current. The library is reloaded, the
                    // entry whose adfs234dfsdfd equals the ID is found, and it is set as
                    // y4543dsfs3432dfd and prepared. dfsdfrwerwe is then called with its IDs and
                    // dfg43dfg4534dfg. Example: importing [A, B] leaves A as the one passed to
                    // dfsdfrwerwe.
                    if (i == 0)
                    {
                        fds43r45342dd tocat = null;

                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == id)
                            {
                                tocat = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j];
                                break;
                            }
                        }
                        if (tocat != null)
                        {
                            tocat.fghfgh443rfgrnuy56tgh();
                            allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = tocat.adfs234dfsdfd;
                            if (tocat.ghdfg4534fgfdd != null)
                            {
                                tocat.ghdfg4534fgfdd.dfgshgddfgd();
                                if (tocat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    tocat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();
                                }
                            }
                            // dfsdfrwerwe is called only when the found entry, its ghdfg4534fgfdd
                            // and that object's sdfgfds54fggdfgdfg454fgf are all non-null.
                            if (tocat.adfs234dfsdfd != null && tocat.ghdfg4534fgfdd != null && tocat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                allControls.dfsdfrwerwe(allLibs.sdfsdf32343232sdf32, tocat.adfs234dfsdfd, tocat.adf4ygfgh54fg, tocat.ghdfg4534fgfdd.fdsg435hjghf56fgf, tocat.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                            }
                        }
                    }
                }
            }
            if (allControls != null && allControls.dfd967856dfg != null)
            {
                allControls.dfd967856dfg.IsWorkingOnData = false;
            }

            // The flag set when the import started is cleared and the loading signs are stopped.
            // IsWorkingOnFiles is reset last, after all UI work is finished.
            if (Application.Current.MainWindow is mainWindow)
            {
                mainWindow.fdoeroweosdfjoerwo = false;
                (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
            }
            SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = false;
        }

        /// <summary>
        /// 快速复制文件
        /// </summary>
        private void MoveFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> fileAddShadowInfList = e.Argument as List<string[]>;
            if (fileAddShadowInfList == null || fileAddShadowInfList.Count == 0)
            {
                return;
            }

            e.Result = e.Argument;
            for (int i = 0; i < fileAddShadowInfList.Count; i++)
            {
                // Copies entries [0] and [1] of the import entry into a fresh two-slot array, so
                // entries [2] and [3] are not used here.
                string[] fileinfo = new string[2];
                if (fileAddShadowInfList != null)
                {
                    fileinfo[0] = fileAddShadowInfList[i][0];
                    fileinfo[1] = fileAddShadowInfList[i][1];
                    if (fileinfo[0] != null && fileinfo[1] != null)
                    {
                        try
                        {
                            DirectoryInfo di = new DirectoryInfo(fileinfo[0]);
                            if (di != null && di.Exists)
                            {
                                try
                                {
                                    SyleVia.Utilities.Utilities.CopyDirectory(fileinfo[0], fileinfo[1], true);
                                }
                                catch
                                { }
                            }
                        }
                        catch
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// 单击
        /// </summary>
        private void LeftTopTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.IsSelected = true;

            if (allLibs == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }
            if (allControls == null)
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
            }

            if (allLibs != null)
            {
                for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                {
                    if (allLibs.sdfer3wer[i].dsfsfsdf == this.Tag.ToString())
                    {
                        allLibs.sdfsdf32343232sdf32 = this.Tag.ToString();
                    }
                }
            }
            // Records on LeftTabControl that the left-top tab strip was the last one clicked.
            SyleVia.Tab.Left.LeftTabControl.PrevTab = "LeftTop";
        }

        /// <summary>
        /// remove Adorner
        /// </summary>
        public void RemoveAdorner()
        {
            TextBlock obr = UIChildFinder.FindChild(this, this.Tag.ToString()) as TextBlock;
            if (obr != null && adornerLayer != null)
            {
                Adorner[] adorners = adornerLayer.GetAdorners(obr);
                if (adorners != null)
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner is LeftTopEditableTextBoxAdorner)
                        {
                            adornerLayer.Remove(adorner);
                        }
                    }
                }
            }
            adornerLayer = null;
            editableTextBlockAdorner = null;
        }

        /// <summary>
        /// 双击
        /// </summary>
        private void LeftTopTabItem_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // The name TextBlock is looked up before RemoveAdorner runs, but both use the same
            // Tag-based lookup, so the order does not change which element is found.
            TextBlock obrr = UIChildFinder.FindChild(this, this.Tag.ToString()) as TextBlock;
            RemoveAdorner();

            if (obrr != null)
            {
                adornerLayer = AdornerLayer.GetAdornerLayer(obrr);
                if (adornerLayer != null)
                {
                    editableTextBlockAdorner = new LeftTopEditableTextBoxAdorner(obrr, this, adornerLayer);
                    if (editableTextBlockAdorner != null)
                    {
                        adornerLayer.Add(editableTextBlockAdorner);
                        (Application.Current.MainWindow as mainWindow).lftTopEditabbleTextBoxAdorner = editableTextBlockAdorner;
                    }
                }
            }
        }

        /// <summary>
        /// DragDrop
        /// </summary>
        private void LeftTopTabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            bool IsValidDrag = false;
            foreach (string str in formats)
            {
                if (str.Equals("LeftTopTabItem"))
                {
                    IsValidDrag = true;
                    break;
                }
            }

            if (!IsValidDrag)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // Needs both a drag started from a tab (set in PreviewMouseDown) and an insertion
            // marker created in PreviewDragEnter; otherwise it changes nothing.
            if (LeftTopTabItem.DraggedLeftTopTabItem != null && LeftTopTabItem._LeftTopTabInsertAdorner != null)
            {
                LeftTopTabItem._LeftTopTabInsertAdorner.Top = 1;

                Border b = this.Template.FindName("Bd", this) as Border;

                if (b == null)
                {
                    return;
                }

                Point pos = Utilities.Utilities.Win32GetCursorPos();
                pos = b.PointFromScreen(pos);

                if (LeftTopTabItem._LeftTopTabControl == null)
                {
                    FrameworkElement par = (FrameworkElement)this;
                    while (par != null)
                    {
                        if (par is LeftTopTabControl)
                        {
                            break;
                        }
                        else
                        {
                            par = VisualTreeHelper.GetParent(par) as FrameworkElement;
                        }
                    }
                    if (par is LeftTopTabControl)
                    {
                        LeftTopTabItem._LeftTopTabControl = par as LeftTopTabControl;
                    }
                }
                if (LeftTopTabItem._LeftTopTabControl == null)
                {
                    return;
                }
                // CheckNeighbors relates the dragged tab to this one. The marker is faded to
                // opacity 0.01, not removed, when the cursor is on the side where the dragged tab
                // is already the reported neighbor.
                TabItemNeighbors relation = LeftTopTabItem._LeftTopTabControl.CheckNeighbors(LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem, this);

                // Left half: the marker sits at -2 for the first tab and -4 otherwise. Right half:
                // at ActualWidth-9 for the last tab and ActualWidth-4 otherwise. Example: a
                // 120-wide border with the cursor at x=80 on a middle tab puts it at 116; x=130
                // falls outside and fades it.
                if (pos.X >= 0 && pos.X <= b.ActualWidth / 2)
                {
                    if (relation == TabItemNeighbors.LeftHandNeighbor)
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Opacity = 1;
                    }
                    if (LeftTopTabItem._LeftTopTabControl.Items.IndexOf(this) == 0)
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Left = -2;
                    }
                    else
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Left = -4;
                    }
                }
                else if (pos.X > b.ActualWidth / 2 && pos.X <= b.ActualWidth)
                {
                    if (relation == TabItemNeighbors.RightHandNeighbor)
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Opacity = 1;
                    }
                    if (LeftTopTabItem._LeftTopTabControl.Items.IndexOf(this) == LeftTopTabItem._LeftTopTabControl.Items.Count - 1)
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Left = b.ActualWidth - 9;
                    }
                    else
                    {
                        LeftTopTabItem._LeftTopTabInsertAdorner.Left = b.ActualWidth - 4;
                    }
                }
                else
                {
                    LeftTopTabItem._LeftTopTabInsertAdorner.Opacity = 0.01;
                }

            }
        }

        /// <summary>
        /// DragDrop
        /// </summary>
        private void LeftTopTabItem_PreviewDrop(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            bool IsValidDrag = false;
            foreach (string str in formats)
            {
                if (str.Equals("LeftTopTabItem"))
                {
                    IsValidDrag = true;
                    break;
                }
            }

            if (!IsValidDrag)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (LeftTopTabItem.DraggedLeftTopTabItem != null && IsDragging)
            {
                DropedTabItem = this;

                Point pos = Utilities.Utilities.Win32GetCursorPos();

                Border b = this.Template.FindName("Bd", this) as Border;
                pos = b.PointFromScreen(pos);
                if (pos.X < 0 || pos.X > b.ActualWidth)
                {
                    return;
                }
                if (pos.Y < 0 || pos.Y > b.ActualHeight)
                {
                    return;
                }

                if (LeftTopTabItem._LeftTopTabControl == null)
                {
                    FrameworkElement par = (FrameworkElement)this;
                    while (par != null)
                    {
                        if (par is LeftTopTabControl)
                        {
                            break;
                        }
                        else
                        {
                            par = VisualTreeHelper.GetParent(par) as FrameworkElement;
                        }
                    }
                    if (par is LeftTopTabControl)
                    {
                        LeftTopTabItem._LeftTopTabControl = par as LeftTopTabControl;
                    }
                }
                if (LeftTopTabItem._LeftTopTabControl == null)
                {
                    return;
                }
                DragItemRelatedToDropItem = LeftTopTabItem._LeftTopTabControl.CheckNeighbors(LeftTopTabItem.DraggedLeftTopTabItem as LeftTopTabItem, this);

                // The exact midpoint counts as the left section. Example: width 100, x=50 gives
                // LeftSection, x=50.5 gives RightSection.
                if (pos.X <= b.ActualWidth / 2)
                {
                    tabItemClickedSection = TabItemClickedSection.LeftSection;
                }
                else
                {
                    tabItemClickedSection = TabItemClickedSection.RightSection;
                }

                IsDragging = false;

                RemoveInsertionAdorner();
            }
        }

        /// <summary>
        /// The adorner needs a loaded tab. If the tab control is missing or the tab is not loaded,
        /// IsHighLighted stays true and nothing is added; otherwise any earlier highlight is
        /// replaced with a new one at 0.35 on the tab control's adorner layer, and the flag is
        /// reset.
        /// </summary>
        public void CreateHighLightAdorner()
        {
            this.IsHighLighted = true;
            LeftTopTabControl TopLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            if (TopLeftTabControl == null || TopLeftTabControl.Items.Count == 0)
            {
                return;
            }

            if (this.IsLoaded && this.IsHighLighted)
            {
                RemoveLeftTabHighLightAdorner();
                LeftTopTabItem._adornerLayer = AdornerLayer.GetAdornerLayer(TopLeftTabControl);
                if (LeftTopTabItem._adornerLayer != null)
                {
                    this.LeftTopTabHighLightAdorner = new LeftTopItemHighLightAdorner(this, 0.35, LeftTopTabItem._adornerLayer);
                    if (this.LeftTopTabHighLightAdorner != null)
                    {
                        LeftTopTabItem._adornerLayer.Add(this.LeftTopTabHighLightAdorner);
                    }
                }
                this.IsHighLighted = false;
            }
        }

        /// <summary>
        /// Clears highlight adorners found on this tab, then the stored one, and nulls the static
        /// layer shared with the insertion marker. Creating a highlight while a drag marker exists
        /// therefore makes this tab forget the marker's layer.
        /// </summary>
        private void RemoveLeftTabHighLightAdorner()
        {
            if (LeftTopTabItem._adornerLayer != null)
            {
                Adorner[] adorners = LeftTopTabItem._adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner != null && adorner is LeftTopItemHighLightAdorner)
                        {
                            LeftTopTabItem._adornerLayer.Remove(adorner);
                        }
                    }
                }
            }
            if (this.LeftTopTabHighLightAdorner != null && LeftTopTabItem._adornerLayer != null)
            {
                LeftTopTabItem._adornerLayer.Remove(this.LeftTopTabHighLightAdorner);
                this.LeftTopTabHighLightAdorner = null;
                LeftTopTabItem._adornerLayer = null;
            }
            this.LeftTopTabHighLightAdorner = null;
            LeftTopTabItem._adornerLayer = null;
        }

        /// <summary>
        /// A marker is shown only on tabs other than the one being dragged, and only while
        /// IsDragging is set.
        /// </summary>
        private void LeftTopTabItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            if (IsDragging && LeftTopTabItem.DraggedLeftTopTabItem != this)
            {
                CreateInsertionAdorner(sender);
            }
        }

        private void LeftTopTabItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemoveInsertionAdorner();
        }

        /// <summary>
        /// Walks up from the sender to the element named "PART_TabPanel" and places the single
        /// shared insertion marker on that element's adorner layer. The previous marker is removed
        /// first, so at most one exists across all tabs.
        /// </summary>
        private void CreateInsertionAdorner(object sender)
        {
            RemoveInsertionAdorner();

            FrameworkElement e = sender as FrameworkElement;
            while (e != null && !e.Name.Equals("PART_TabPanel"))
            {
                e = VisualTreeHelper.GetParent(e) as FrameworkElement;
            }
            if (e == null || !e.Name.Equals("PART_TabPanel"))
            {
                return;
            }

            LeftTopTabItem._adornerLayer = AdornerLayer.GetAdornerLayer(e);
            if (LeftTopTabItem._adornerLayer != null)
            {
                LeftTopTabItem._LeftTopTabInsertAdorner = new LeftTopTabInsertAdorner(this, 0.35, LeftTopTabItem._adornerLayer, e as FrameworkElement);
                if (LeftTopTabItem._LeftTopTabInsertAdorner != null)
                {
                    LeftTopTabItem._adornerLayer.Add(LeftTopTabItem._LeftTopTabInsertAdorner);
                }
            }
        }

        /// <summary>
        /// Removes insertion adorners attached to this tab, then the stored marker through the
        /// stored layer, and nulls both statics whether or not anything was found.
        /// </summary>
        private void RemoveInsertionAdorner()
        {
            if (LeftTopTabItem._adornerLayer != null)
            {
                Adorner[] adorners = LeftTopTabItem._adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner != null && adorner is LeftTopTabInsertAdorner)
                        {
                            LeftTopTabItem._adornerLayer.Remove(adorner);
                        }
                    }
                }
            }
            if (LeftTopTabItem._LeftTopTabInsertAdorner != null && LeftTopTabItem._adornerLayer != null)
            {
                LeftTopTabItem._adornerLayer.Remove(LeftTopTabItem._LeftTopTabInsertAdorner);
                LeftTopTabItem._LeftTopTabInsertAdorner = null;
                LeftTopTabItem._adornerLayer = null;
            }
            LeftTopTabItem._LeftTopTabInsertAdorner = null;
            LeftTopTabItem._adornerLayer = null;
        }

        /// <summary>
        /// Per-tab state for the rename editor; set in the double-click handler and cleared by
        /// RemoveAdorner.
        /// </summary>
        public AdornerLayer adornerLayer;
        public LeftTopEditableTextBoxAdorner editableTextBlockAdorner;
        /// <summary>
        /// Written by PreviewDrop for the tab control to read after a drop; shared by all tabs.
        /// </summary>
        public static LeftTopTabItem DropedTabItem = null;
        public static TabItemClickedSection tabItemClickedSection;
        public static TabItemNeighbors DragItemRelatedToDropItem = TabItemNeighbors.None;

        LeftTopItemHighLightAdorner LeftTopTabHighLightAdorner;
        public bool IsHighLighted = false;
        /// <summary>
        /// One adorner layer reference shared by highlight and insertion adorners; each remove
        /// method sets it to null.
        /// </summary>
        static AdornerLayer _adornerLayer;
        static LeftTopTabInsertAdorner _LeftTopTabInsertAdorner = null;

        /// <summary>
        /// IsDragging is read in the enter and drop handlers and cleared on drop.
        /// DraggedLeftTopTabItem is set on mouse-down over the draggable border.
        /// </summary>
        public static bool IsDragging = false;
        public static FrameworkElement DraggedLeftTopTabItem = null;

        /// <summary>
        /// Marks the sender as the dragged tab when the pressed element, or something inside it, is
        /// named "TopBdCustomTabItem". Any other press leaves the previous value in place.
        /// </summary>
        private void LeftTopTabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Visual v = e.OriginalSource as Visual;
            FrameworkElement fv = null;
            if (v != null)
            {
                fv = v as FrameworkElement;
                if (IsChildName(fv, "TopBdCustomTabItem"))
                {
                    LeftTopTabItem.DraggedLeftTopTabItem = sender as FrameworkElement;

                    this.Template.FindName("TopBdCustomTabItem", this);
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks obj itself, then each visual child. Children that are not
        /// FrameworkElements are skipped along with their subtrees, and a null obj gives false.
        /// </summary>
        private bool IsChildName(FrameworkElement obj, string name)
        {
            FrameworkElement fv = null;
            if (obj != null)
            {
                fv = obj;
                if (obj.Name.Equals(name))
                {
                    return true;
                }
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(fv); i++)
                {
                    FrameworkElement fv2 = VisualTreeHelper.GetChild(fv, i) as FrameworkElement;
                    if (fv2 != null && IsChildName(fv2, name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Current holds the Tag of the tab under the mouse, cleared on leave and after a preload.
        /// Previous holds the last library preloaded, so hovering the same tab again does not
        /// reload it until a different tab has been preloaded.
        /// </summary>
        public static string MouseMoveCurrentTopLeftTabItemID = null;
        public static string PreviousMouseMoveCurrentTopLeftTabItemID = null;

        /// <summary>
        /// Leaving the tab cancels a pending preload and resets both timer flags, so re-entering
        /// starts the two-tick delay from scratch.
        /// </summary>
        private void LeftTopTabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID = null;
            if (LoadBookTimer != null && LoadBookTimer.IsEnabled)
            {
                IsFirstTimeLoadBook = true;
                IsEnterLoadBookTimer = false;
                LoadBookTimer.Stop();
                LoadBookTimer.IsEnabled = false;
            }
            this.ToolTip = null;
        }

        /// <summary>
        /// 鼠标进入顶级目录 Entry Library Icon
        /// </summary>
        private void LeftTopTabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!this.IsMouseOver)
            {
                return;
            }

            //将当前页放入历史快照
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                BookControl currBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (currBookControl != null && currBookControl.IsVisible && currBookControl.IsEnabled && currBookControl.ew4r324dsfsd != null)
                {
                    if (currBookControl.ew4r324dsfsd.dsf3r3d == currBookControl.df45324654rdfgddfgd.BookID)
                    {
                        DateTime tm1 = DateTime.Now;
                        currBookControl.df45324654rdfgddfgd.ctime = tm1.Ticks;
                        if (currBookControl.df45324654rdfgddfgd.PageNum != currBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            currBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            currBookControl.df45324654rdfgddfgd.PageNum = currBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        DateTime tm1 = DateTime.Now;
                        currBookControl.df45324654rdfgddfgd.ctime = tm1.Ticks;
                        currBookControl.df45324654rdfgddfgd.BookID = currBookControl.ew4r324dsfsd.dsf3r3d;
                        currBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        currBookControl.df45324654rdfgddfgd.PageNum = currBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
            }

            if (IsSelected)
            {
                return;
            }
            if (e.LeftButton != MouseButtonState.Released || e.RightButton != MouseButtonState.Released || e.MiddleButton != MouseButtonState.Released)
            {
                return;
            }
            // The timer is created once per tab; it is started only when not already running, so
            // repeated enter events do not restart the delay.
            if (LoadBookTimer == null)
            {
                LoadBookTimer = new DispatcherTimer();
                LoadBookTimer.Interval = TimeSpan.FromSeconds(0.35);

                LoadBookTimer.Tick += LoadBookTimer_Tick;
            }
            try
            {
                if (LoadBookTimer != null && !LoadBookTimer.IsEnabled)
                {
                    IsFirstTimeLoadBook = true;
                    IsEnterLoadBookTimer = false;
                    LoadBookTimer.IsEnabled = true;
                    LoadBookTimer.Start();
                }
            }
            catch
            { }
            if (this.Tag != null)
            {
                LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID = this.Tag.ToString();
            }
            else
            {
                LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID = null;
            }
        }

        public DispatcherTimer LoadBookTimer = null;
        bool IsEnterLoadBookTimer = false;
        /// <summary>
        /// Timer ticks: the first is swallowed, so with the 0.35 s interval the preload runs about
        /// 0.7 s after entering. Failed checks return without stopping the timer, so it retries on
        /// each tick until the mouse leaves. IsEnterLoadBookTimer keeps a second tick from entering
        /// while one is still running.
        /// </summary>
        private void LoadBookTimer_Tick(object sender, EventArgs e)
        {
            if (IsFirstTimeLoadBook)
            {
                IsFirstTimeLoadBook = false;
                return;
            }

            if (IsEnterLoadBookTimer)
            {
                return;
            }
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

            // While the license window is open, the tick returns with IsEnterLoadBookTimer still
            // true, so later ticks return at the guard above.
            if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }

            if (this.Tag == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            if (LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The hover ID must still be this tab's Tag, since another tab's enter handler may
            // have replaced it.
            if (this.Tag.ToString() != LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The shared static lock is held for the whole lookup and load request. The timer is
            // stopped first, so at most one preload is attempted per hover.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                if (LoadBookTimer != null)
                {
                    LoadBookTimer.Stop();
                    LoadBookTimer.IsEnabled = false;
                }

                if (PreviousMouseMoveCurrentTopLeftTabItemID != null && PreviousMouseMoveCurrentTopLeftTabItemID == LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                // The hover ID is cleared after being copied, so a later tick cannot repeat this
                // preload without a new enter.
                PreviousMouseMoveCurrentTopLeftTabItemID = LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID;
                LeftTopTabItem.MouseMoveCurrentTopLeftTabItemID = null;

                List<string[]> tobeLoadedBookControlIDs = new List<string[]>();
                LoadBookControlInputData inputDataNotes = new LoadBookControlInputData();
                inputDataNotes.IsKeying = true;

                string bookID = null;
                string subCatID = null;
                string topCatID = null;

                if (allLibs == null || allLibs.sdfer3wer.Count == 0)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                #region book info
                // Finds the library whose dsfsfsdf equals the Tag and refreshes its nested
                // objects. It takes y4543dsfs3432dfd, adf4ygfgh54fg and fdsg435hjghf56fgf as the
                // top, sub and book IDs; if any one is null the preload is abandoned.
                for (int j = 0; j < allLibs.sdfer3wer.Count; j++)
                {
                    if (allLibs.sdfer3wer[j].dsfsfsdf != null && allLibs.sdfer3wer[j].dsfsfsdf == this.Tag.ToString())
                    {
                        allLibs.sdfer3wer[j].kjfgh34fgdhhgf();
                        if (allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds != null)
                        {
                            allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                            if (allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                            }
                        }
                        if (allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds != null && allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf != null)
                        {
                            allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();
                            topCatID = allLibs.sdfer3wer[j].y4543dsfs3432dfd;
                            subCatID = allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            bookID = allLibs.sdfer3wer[j].dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                        }
                        break;
                    }
                }
                if (topCatID == null || subCatID == null || bookID == null)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }
                // The load request is laid out as [library ID, top ID, sub ID, book ID].
                string[] fileinfoNote = new string[4];
                fileinfoNote[0] = this.Tag.ToString();
                fileinfoNote[1] = topCatID;
                fileinfoNote[2] = subCatID;
                fileinfoNote[3] = bookID;
                #endregion book info

                // All selection IDs are null and IsPreLoadingOne is set, so the request names the
                // book only through ToBeLoadedBookControlIDs.
                inputDataNotes.WorkingLibID = null;
                inputDataNotes.SelectedTopCatID = null;
                inputDataNotes.SelectedSubCatID = null;
                inputDataNotes.SelectedBookID = null;
                inputDataNotes.IsPreLoadingOne = true;

                //最优先加载
                tobeLoadedBookControlIDs.Add(fileinfoNote);

                #region Preload
                if (tobeLoadedBookControlIDs.Count > 0)
                {
                    #region 记入快照
                    // The current page is recorded again just before the load request, because
                    // time has passed since MouseEnter.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        BookControl currBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        if (currBookControl != null && currBookControl.ew4r324dsfsd != null && this.IsVisible && this.IsEnabled && currBookControl.IsVisible)
                        {
                            if (currBookControl.ew4r324dsfsd.dsf3r3d == currBookControl.df45324654rdfgddfgd.BookID)
                            {
                                DateTime tm1 = DateTime.Now;
                                currBookControl.df45324654rdfgddfgd.ctime = tm1.Ticks;
                                if (currBookControl.df45324654rdfgddfgd.PageNum != currBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                                {
                                    currBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                    currBookControl.df45324654rdfgddfgd.PageNum = currBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                                }
                            }
                            else
                            {
                                DateTime tm1 = DateTime.Now;
                                currBookControl.df45324654rdfgddfgd.ctime = tm1.Ticks;
                                currBookControl.df45324654rdfgddfgd.BookID = currBookControl.ew4r324dsfsd.dsf3r3d;
                                currBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                currBookControl.df45324654rdfgddfgd.PageNum = currBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                            }
                        }
                    }
                    #endregion 记入快照
                    inputDataNotes.ToBeLoadedBookControlIDs = tobeLoadedBookControlIDs;
                    allControls.dfsgwdsf45324234(inputDataNotes);
                }
                #endregion
            }
            IsEnterLoadBookTimer = false;
        }

        /// <summary>
        /// Wires the template's close button to delete this library. After confirmation it queues
        /// file and index removals, removes the tab, enqueues a RemoveLibCommandItem for undo,
        /// refreshes the book views, removes the library from allLibs and clears cut/copy state.
        /// Any message box result other than No goes ahead.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Get a reference to our close button
            ButtonBase button = this.Template.FindName("PART_TabCloseButton", this) as ButtonBase;

            // If we have found this item, 
            if (button != null)
            {
                // add a handler to our close button and the code to clean up, 
                // when this button is clicked.
                button.Click += (s, args) =>
                {
                    System.Windows.MessageBoxResult result = SyleVia.Controls.MyMessageBox.Show(Application.Current.MainWindow, button, SyleVia.Resources.Languages.Strings.AreSureDeleteThis);
                    if (result != System.Windows.MessageBoxResult.No)
                    {
                        if (this.Tag == null)
                        {
                            return;
                        }
                        // The owning tab control is found through the visual tree, not by name, so
                        // a tab outside a LeftTopTabControl cannot be deleted.
                        LeftTopTabControl TopLeftTabControl = FindParentControl<LeftTopTabControl>(this);
                        if (TopLeftTabControl == null)
                        {
                            return;
                        }

                        if (allLibs == null)
                        {
                            allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                        }

                        //undo
                        drfreew libInfo = null;
                        // The library entry is needed both for its folder name and for the undo
                        // command; if no entry's dsfsfsdf equals the Tag, nothing is deleted.
                        if (allLibs != null)
                        {
                            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                            {
                                if (allLibs.sdfer3wer[i].dsfsfsdf == this.Tag.ToString())
                                {
                                    libInfo = allLibs.sdfer3wer[i];
                                    break;
                                }
                            }
                        }
                        if (libInfo == null)
                        {
                            return;
                        }
                        string libID = libInfo.dsfsfsdf;
                        // Earlier queued removal entries with this ID are dropped first. The loop
                        // runs backwards so RemoveAt does not shift entries that are still to be
                        // checked.
                        for (int ti = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; ti >= 0; ti--)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[ti].ID == libID)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(ti);
                            }
                        }

                        #region 添加后台文件任务

                        #region Directory of library
                        // Queued removal entries: the library folder under the root, the history
                        // XML named after the ID, the history folder named like the library
                        // folder, and two search-index entries with no filename. The Contains
                        // checks depend on RemoveFileInfo's equality.
                        string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;        //Directory of library
                        filename = Path.Combine(filename, libInfo.sdf3432gfsdf);
                        RemoveFileInfo finf2 = new RemoveFileInfo();
                        finf2.filename = filename;
                        finf2.ID = libID;
                        finf2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                        finf2.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(finf2))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(finf2);
                        }
                        #endregion Directory of library

                        #region History files
                        filename = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, libInfo.dsfsfsdf + ".xml");
                        RemoveFileInfo finf3 = new RemoveFileInfo();
                        finf3.filename = filename;
                        finf3.ID = libID;
                        finf3.fileType = RemoveFileInfo.RemoveFileType.File;
                        finf3.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(finf3))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(finf3);
                        }

                        filename = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, libInfo.sdf3432gfsdf);
                        RemoveFileInfo finf4 = new RemoveFileInfo();
                        finf4.filename = filename;
                        finf4.ID = libID;
                        finf4.fileType = RemoveFileInfo.RemoveFileType.Directory;
                        finf4.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(finf4))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(finf4);
                        }
                        #endregion History files

                        #region NoteBooks
                        RemoveFileInfo finfLib = new RemoveFileInfo();
                        finfLib.filename = null;
                        finfLib.ID = libID;
                        finfLib.fileType = RemoveFileInfo.RemoveFileType.SearchLib;
                        finfLib.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(finfLib))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(finfLib);
                        }
                        // The ID is also recorded in two deleted-library lists, one static and one
                        // on MyNoteSearcher.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(libID))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(libID);
                        }
                        //Note
                        RemoveFileInfo finfLibNote = new RemoveFileInfo();
                        finfLibNote.filename = null;
                        finfLibNote.ID = libID;
                        finfLibNote.fileType = RemoveFileInfo.RemoveFileType.SearchNoteLib;
                        finfLibNote.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(finfLibNote))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(finfLibNote);
                        }

                        if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedLibIDs.Contains(libID))
                        {
                            SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedLibIDs.Add(libID);
                        }
                        #endregion NoteBooks
                        #endregion 添加后台文件任务

                        // A static five-second DispatcherTimer is created on first use and
                        // restarted if it was stopped, so it is running after every delete.
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                        }
                        else
                        {
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }
                        }

                        // The tab's index is kept for undo, both on the command and in
                        // libInfo.sdfs454325fgf. If no tab matches, it stays 0 and nothing is
                        // removed from the UI.
                        int posInt = 0;
                        //remove UI
                        for (int j = 0; j < TopLeftTabControl.Items.Count; j++)
                        {
                            if (TopLeftTabControl.Items[j] is LeftTopTabItem)
                            {
                                if ((TopLeftTabControl.Items[j] as LeftTopTabItem).Tag != null && (TopLeftTabControl.Items[j] as LeftTopTabItem).Tag.ToString() == libID)
                                {
                                    posInt = j;
                                    libInfo.sdfs454325fgf = j;

                                    TopLeftTabControl.Items.RemoveAt(j);
                                    break;
                                }
                            }
                        }

                        // Queued Index tasks for this library are dropped under the task lock.
                        // Monitor.Enter with a ref flag means Exit runs only when the lock was
                        // actually taken; the next two blocks follow the same pattern for two more
                        // static lists.
                        object obj = mdsiowoeroriee.AddOrRemoveTaskLock;
                        bool gotLock = false;
                        try
                        {
                            System.Threading.Monitor.Enter(obj, ref gotLock);
                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int i = mdsiowoeroriee.TaskList.Count - 1; i >= 0; i--)
                                {
                                    if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index &&
                                        mdsiowoeroriee.TaskList[i].BookToken != null &&
                                        mdsiowoeroriee.TaskList[i].BookToken.indexBook != null &&
                                        mdsiowoeroriee.TaskList[i].BookToken.indexBook.fgfdgdfgfddf == libID)
                                    {
                                        mdsiowoeroriee.TaskList.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (gotLock)
                            {
                                System.Threading.Monitor.Exit(obj);
                            }
                        }

                        object obj2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud;
                        bool gotLock2 = false;
                        try
                        {
                            System.Threading.Monitor.Enter(obj2, ref gotLock2);
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                            {
                                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i >= 0; i--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i].fgfdgdfgfddf == libID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (gotLock2)
                            {
                                System.Threading.Monitor.Exit(obj2);
                            }
                        }

                        object obj3 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd;
                        bool gotLock3 = false;
                        try
                        {
                            System.Threading.Monitor.Enter(obj3, ref gotLock3);
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i >= 0; i--)
                                {
                                    // Unlike the task filter above, this comparison dereferences
                                    // indexBook without a null check, so each entry in this list
                                    // needs a non-null indexBook.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].indexBook.fgfdgdfgfddf == libID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (gotLock3)
                            {
                                System.Threading.Monitor.Exit(obj3);
                            }
                        }

                        #region 增加Undo的操作项目
                        // The undo command gets the removed library entry and its former index.
                        // TabControlID is the library ID and TabItemID is the Tag, which hold the
                        // same value here.
                        List<drfreew> libsInfo = new List<drfreew>();
                        if (libInfo != null)
                        {
                            libsInfo.Add(libInfo);
                        }

                        FileCommandStack.IsWorkingOnFiles = true;

                        RemoveLibCommandItem rlci = new RemoveLibCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, libsInfo);
                        rlci.TabType = Controls.TabControlType.LeftTopTabControl;
                        rlci.CreatedTimeTick = System.DateTime.Now.Ticks;
                        rlci.PosInt = posInt;
                        if (libInfo != null)
                        {
                            rlci.TabControlID = libInfo.dsfsfsdf;
                        }
                        rlci.TabItemID = this.Tag.ToString();
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(rlci);

                        FileCommandStack.IsWorkingOnFiles = false;
                        #endregion 增加Undo的操作项目


                        // Views that may still show the deleted library are cleared or refreshed:
                        // the search results, notes, snapshots and the current book control's
                        // popups.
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

                        // The library is removed from allLibs by Tag, then dsfaszxcv232dsd is
                        // called. When no libraries remain, four allControls selections are
                        // cleared by passing null and their four fields are set to null.
                        adsdsae21q323 myAllLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                        if (myAllLibs != null)
                        {
                            myAllLibs.sdfsfdsf322xzcv(this.Tag.ToString());
                            myAllLibs.dsfaszxcv232dsd();
                        }

                        if (myAllLibs.sdfer3wer.Count == 0)
                        {
                            fdserwezdsfe myAllControls = (Application.Current.MainWindow as mainWindow).allControls;
                            if (myAllControls != null)
                            {
                                myAllControls.dsfsdfrweewrwe(null);
                                myAllControls.xfsdfbngrteer = null;
                                myAllControls.sdfsdfsdfsdf(null);
                                myAllControls.sada5643543 = null;
                                myAllControls.sdfdsfwqu65464dfg(null);
                                myAllControls.dsfds86745vbcvcx = null;
                                myAllControls.dfsgwdsf45324234(null);
                                myAllControls.fgdf8567546 = null;
                            }
                        }

                        // Pending cut/copy state in all three tab controls is discarded, since it
                        // could refer to the deleted library.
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
                };
            }
        }

        /// <summary>
        /// 获取上层目录控件
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            FrameworkElement _topContainer = null;

            if ((Application.Current.MainWindow).Content is FrameworkElement)
                _topContainer = (FrameworkElement)(Application.Current.MainWindow).Content;

            return _topContainer;
        }

        /// <summary>
        /// Find ParentControl
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="outerDepObj"></param>
        /// <returns></returns>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;

            if (dObj is T)
                return dObj as T;

            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                    return dObj as T;
            }

            return null;
        }
    }
}
