/*
 * Builds the book view's context menu when the right mouse button goes down, picking its items
 * from the control's current state. The preview handler runs a fixed cascade. It swallows the
 * click when igosooerweoowg holds more than 400 entries, and offers a Copy-only menu when the
 * click lands on an active text selection. It withholds or narrows the menu according to three
 * flags on ew4r324dsfsd, and ignores clicks while ink strokes are selected or outside
 * "mainCanvasContentPresenter". Otherwise it assembles Import, Paste, Print, Encrypt/Decrypt,
 * undo/redo, Copy, Save As, page navigation and Extract entries. Every menu hooks
 * Tabcm_IsVisibleChanged, and every item except the selection Copy sends its Click to it10_Click,
 * which tells items apart by their Tag string.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Resources;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.Utilities;
using Microsoft.Win32;
using SyleVia;
using SyleVia.Interface.Tab;
using System;
using System.Drawing;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Management;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Events handler for 'BookControl' controller.
        /// The 'BookControl' is displaying the content of a PDF(.book) file.
        /// </summary>
        private void BookControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When igosooerweoowg has more than 400 entries, the click is marked handled and
            // nothing else runs. ContextMenu is left as it was, and the bubbling
            // MouseRightButtonDown does not reach other handlers.
            if (igosooerweoowg.Count > 400)
            {
                e.Handled = true;
                return;
            }

            // The text-selection path applies only while TextSelectCanvas is shown and sdveretexte
            // holds non-empty text. Otherwise control goes straight to the ew4r324dsfsd checks.
            if (this.TextSelectCanvas.Visibility == System.Windows.Visibility.Visible && !string.IsNullOrEmpty(sdveretexte))
            {
                bool isInsideSelection = false;
                // The Win32 cursor position is in screen coordinates. It is mapped into
                // TextSelectCanvas space so it can be compared with each child's Canvas.Left/Top.
                System.Windows.Point cursorPosition = this.TextSelectCanvas.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                for (int ki = 0; ki < this.TextSelectCanvas.Children.Count; ki++)
                {
                    // Each child is read as a Rectangle and its box is grown by 2 px on every
                    // side, with left and top clamped at 0. For example, a highlight at (10,5)
                    // sized 100x12 tests against (8,3) sized 104x16, while one at (1,0) tests
                    // against (0,0) sized 104x16.
                    Rect selectionBounds = new System.Windows.Rect(Math.Max(0, Canvas.GetLeft(this.TextSelectCanvas.Children[ki]) - 2), Math.Max(0, Canvas.GetTop(this.TextSelectCanvas.Children[ki]) - 2), (this.TextSelectCanvas.Children[ki] as System.Windows.Shapes.Rectangle).Width + 4, (this.TextSelectCanvas.Children[ki] as System.Windows.Shapes.Rectangle).Height + 4);
                    if (selectionBounds.Contains(cursorPosition))
                    {
                        isInsideSelection = true;
                        break;
                    }
                }

                // A right click outside every highlight drops the selection: the rectangles, the
                // selected text and the canvas menu are cleared. The handler then continues with
                // the document checks below instead of returning.
                if (!isInsideSelection)
                {
                    this.TextSelectCanvas.Children.Clear();
                    sdveretexte = null;
                    this.TextSelectCanvas.ContextMenu = null;
                }
                else
                {
                    //Show menu
                    ContextMenu ui = new ContextMenu();
                    // This menu opens above the control, shifted 15 px right and 20 px up, and
                    // uses TabMenuItemStyle2 rather than the TabMenuItemStyle of the other menus.
                    ui.PlacementTarget = this;
                    ui.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                    ui.HorizontalOffset = 15; ui.VerticalOffset = -20;
                    ui.Margin = new Thickness(20, 0, 0, 0);
                    ui.MaxHeight = 200;
                    ui.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle2") as System.Windows.Style;
                    ui.IsVisibleChanged += Tabcm_IsVisibleChanged;

                    MenuItem it0a = new MenuItem();
                    it0a.Header = Strings.Copy;
                    it0a.Tag = "copy";
                    // This Copy item reacts on PreviewMouseLeftButtonDown through its own handler,
                    // not on Click through it10_Click like every other item in this file.
                    it0a.PreviewMouseLeftButtonDown += copyMenuItem_PreviewMouseLeftButtonDown;
                    ui.Items.Add(it0a);

                    // The menu is put on the control itself, not on TextSelectCanvas. Returning
                    // here keeps the document menus below from replacing it.
                    this.ContextMenu = ui;
                    e.Handled = true;
                    return;
                }
            }

            // With content loaded, any one of three states blocks the full menu: dfg435fdgdf43
            // set, dgf43543fdgfdf set, or sdfuh8u38294832jdsfijf8932949jdfijij328udf2 clear.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                if (ew4r324dsfsd.dfg435fdgdf43 || ew4r324dsfsd.dgf43543fdgfdf || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    // ContextMenu is cleared before any new menu is built, so a menu from an
                    // earlier right click is never reused in this state.
                    e.Handled = true;
                    this.ContextMenu = null;
                    // Only when dgf43543fdgfdf is set (the null content case is already excluded
                    // by the outer check) is an Import-only menu offered. Otherwise the click is
                    // consumed with no menu, and any previous ContextMenu is cleared.
                    if (ew4r324dsfsd != null)
                    {
                        if (ew4r324dsfsd.dgf43543fdgfdf || ew4r324dsfsd.gfhgf5645654fghgf == null)
                        {
                            // Import is offered only when the main window is a mainWindow whose
                            // allControls.dsfwsdrfr3432 is present. Otherwise ContextMenu stays
                            // null from above and the handler returns with the click handled.
                            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                ContextMenu cm = new ContextMenu();
                                // When allLibs is null the new menu stays empty, and the count
                                // check below then leaves ContextMenu null.
                                if ((System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null)
                                {
                                    cm.PlacementTarget = this;
                                    cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                                    cm.MaxHeight = 300;
                                    cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                                    cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                                    MenuItem it1 = new MenuItem();
                                    it1.Header = Strings.Import;
                                    it1.Click += it10_Click;
                                    it1.Tag = "import";
                                    cm.Items.Add(it1);
                                }

                                if (cm.Items.Count > 0)
                                {
                                    this.ContextMenu = cm;
                                }
                                else
                                {
                                    this.ContextMenu = null;
                                }
                            }
                            return;
                        }
                    }
                    return;
                }
            }
            // Past the blocking checks, the static focus state on mainWindow is updated: key focus
            // moves to BookControl and IsFirstTimeKeyDown is reset.
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;
            // While the ink canvas sdfsdf3432dfsdfds is hit-testable and visible, and has strokes
            // with at least one selected, the handler returns at once. The event stays unhandled
            // and the current ContextMenu is left untouched.
            if (sdfsdf3432dfsdfds.IsHitTestVisible && sdfsdf3432dfsdfds.IsVisible && sdfsdf3432dfsdfds.Strokes.Count > 0 && sdfsdf3432dfsdfds.GetSelectedStrokes().Count > 0)
            {
                return;
            }

            // This walks up the visual tree from the clicked element until it reaches one named
            // "mainCanvasContentPresenter". It stops at null when it hits the root or an ancestor
            // that is not a FrameworkElement.
            FrameworkElement tempOriginalSource = e.OriginalSource as FrameworkElement;
            while (tempOriginalSource != null && tempOriginalSource.Name != "mainCanvasContentPresenter")
            {
                tempOriginalSource = VisualTreeHelper.GetParent(tempOriginalSource) as FrameworkElement;
            }
            // A click outside the content presenter removes the menu and leaves the event
            // unhandled.
            if (tempOriginalSource == null || tempOriginalSource.Name != "mainCanvasContentPresenter")
            {
                this.ContextMenu = null;
                return;
            }

            // Mouse capture and keyboard focus are released from whatever held them before any
            // menu is built.
            Mouse.Capture(null);
            Keyboard.Focus(null);
            Keyboard.ClearFocus();

            // With no ew4r324dsfsd, a menu is built only when allControls.fgdf8567546 is null and
            // dsfwsdrfr3432 is present. The return at the end skips the final e.Handled, so this
            // path leaves the event unhandled.
            if (ew4r324dsfsd == null)
            {
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 == null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        ContextMenu cm = new ContextMenu();
                        // The two branches build the same Import menu; a file drop list on the
                        // clipboard adds Paste after it. Unlike the later branches, this path
                        // leaves the tab controls' copy/cut state unchanged.
                        if (Clipboard.ContainsFileDropList())
                        {
                            if ((Application.Current.MainWindow as mainWindow).allLibs != null)
                            {
                                cm.PlacementTarget = this;
                                cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                                cm.MaxHeight = 300;
                                cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                                MenuItem it0 = new MenuItem();
                                it0.Header = Strings.Import;
                                it0.Click += it10_Click;
                                it0.Tag = "import";
                                cm.Items.Add(it0);

                                MenuItem it1 = new MenuItem();
                                it1.Header = Strings.Paste;
                                it1.Click += it10_Click;
                                it1.Tag = "paste";
                                cm.Items.Add(it1);
                            }

                        }
                        else
                        {
                            if ((Application.Current.MainWindow as mainWindow).allLibs != null)
                            {
                                cm.PlacementTarget = this;
                                cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                                cm.MaxHeight = 300;
                                cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                                MenuItem it0 = new MenuItem();
                                it0.Header = Strings.Import;
                                it0.Click += it10_Click;
                                it0.Tag = "import";
                                cm.Items.Add(it0);
                            }
                        }

                        if (cm.Items.Count > 0)
                        {
                            this.ContextMenu = cm;
                        }
                        else
                        {
                            this.ContextMenu = null;
                        }
                    }
                }
                return;
            }
            else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                // This branch is reached only with content present and the three blocking checks
                // passed: dfg435fdgdf43 and dgf43543fdgfdf clear,
                // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 set. As a result, Print is always
                // the first item.
                ContextMenu cm = new ContextMenu();
                cm.PlacementTarget = this;
                cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                cm.MaxHeight = 300;
                cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    MenuItem it1p = new MenuItem();
                    it1p.Header = Strings.Print;
                    it1p.Click += it10_Click;
                    it1p.Tag = "print";
                    cm.Items.Add(it1p);
                }

                // With the same state, fdg43gjhgf5 picks the group. When it is set, a separator,
                // Logout and Decrypt follow Print; when it is clear, Encrypt follows with no
                // separator. Exactly one of the two groups is added.
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5)
                {
                    cm.Items.Add(new System.Windows.Controls.Separator() { Opacity = 0.8 });

                    MenuItem it1l = new MenuItem();
                    it1l.Header = Strings.Logout;
                    it1l.Click += it10_Click;
                    it1l.Tag = "logout";
                    cm.Items.Add(it1l);

                    MenuItem it1d = new MenuItem();
                    it1d.Header = Strings.Decrypt;
                    it1d.Click += it10_Click;
                    it1d.Tag = "decrypt";
                    cm.Items.Add(it1d);
                }
                else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.fdg43gjhgf5)
                {
                    MenuItem it1d = new MenuItem();
                    it1d.Header = Strings.Encrypt;
                    it1d.Click += it10_Click;
                    it1d.Tag = "encrypt";
                    cm.Items.Add(it1d);
                }

                // The flag records whether file-level undo/redo items were added. That way exactly
                // one separator goes in front of the first page-level undo/redo item in the ink
                // branch.
                bool isSeparatorNeeded = false;
                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    // File undo appears only when MyFileCommandStack can undo, its hint names
                    // BookControl, and UndoTabControlID equals this.Tag as a string; a null Tag
                    // hides it. The header is UndoHint, or Strings.Undo when UndoHint is null or
                    // empty. Redo below follows the same rules.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.BookControl && this.Tag != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                    {
                        isSeparatorNeeded = true; MenuItem it2 = new MenuItem();
                        if (!string.IsNullOrEmpty((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            it2.Header = (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            it2.Header = Strings.Undo;
                        }
                        it2.Click += it10_Click;
                        it2.Tag = "fileundo";
                        cm.Items.Add(it2);
                    }
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.BookControl && this.Tag != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                    {
                        isSeparatorNeeded = true; MenuItem it3 = new MenuItem();
                        if (!string.IsNullOrEmpty((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            it3.Header = (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            it3.Header = Strings.Redo;
                        }
                        it3.Click += it10_Click;
                        it3.Tag = "fileredo";
                        cm.Items.Add(it3);
                    }
                }

                // Page-level undo/redo comes from CurrentPage.sdf32sdfsdes. It is shown when
                // myInkCanvas is visible and hit-testable, or else when NoteCanvas is. Headers use
                // RedoHint/UndoHint directly, with no fallback text.
                if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null && myInkCanvas != null && myInkCanvas.IsVisible == true && myInkCanvas.IsHitTestVisible == true)
                {
                    //Redo is the first action here for 'Page in book'
                    if (CurrentPage.sdf32sdfsdes.CanRedo)
                    {
                        // Only the first page-level item adds the separator. The flag is reset so
                        // a following undo item does not add a second one.
                        if (isSeparatorNeeded)
                        {
                            isSeparatorNeeded = false;
                            System.Windows.Controls.Separator sp = new System.Windows.Controls.Separator();
                            sp.Opacity = 0.8;
                            cm.Items.Add(sp);
                        }

                        MenuItem it4 = new MenuItem();
                        it4.Header = CurrentPage.sdf32sdfsdes.RedoHint;
                        it4.Click += it10_Click;
                        it4.Tag = "redo";
                        cm.Items.Add(it4);
                    }
                    if (CurrentPage.sdf32sdfsdes.CanUndo)
                    {
                        if (isSeparatorNeeded)
                        {
                            isSeparatorNeeded = false;
                            System.Windows.Controls.Separator sp = new System.Windows.Controls.Separator();
                            sp.Opacity = 0.8;
                            cm.Items.Add(sp);
                        }

                        MenuItem it5 = new MenuItem();
                        it5.Header = CurrentPage.sdf32sdfsdes.UndoHint;
                        it5.Click += it10_Click;
                        it5.Tag = "undo";
                        cm.Items.Add(it5);
                    }
                }
                else if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null && this.NoteCanvas != null && this.NoteCanvas.IsVisible == true && this.NoteCanvas.IsHitTestVisible == true)
                {
                    // In the NoteCanvas case no separator is placed between file-level and
                    // page-level items, unlike the ink canvas case above.
                    if (CurrentPage.sdf32sdfsdes.CanRedo)
                    {
                        MenuItem it4 = new MenuItem();
                        it4.Header = CurrentPage.sdf32sdfsdes.RedoHint;
                        it4.Click += it10_Click;
                        it4.Tag = "redo";
                        cm.Items.Add(it4);
                    }
                    if (CurrentPage.sdf32sdfsdes.CanUndo)
                    {
                        MenuItem it5 = new MenuItem();
                        it5.Header = CurrentPage.sdf32sdfsdes.UndoHint;
                        it5.Click += it10_Click;
                        it5.Tag = "undo";
                        cm.Items.Add(it5);
                    }
                }

                // The separator before Copy is added whenever anything precedes it. Print is
                // always present on this path, so the separator always appears.
                if (cm.Items.Count > 0)
                {
                    cm.Items.Add(new System.Windows.Controls.Separator() { Opacity = 0.8 });
                }

                MenuItem it6 = new MenuItem();
                it6.Header = Strings.Copy;
                it6.Click += it10_Click;
                it6.Tag = "copy";
                cm.Items.Add(it6);
                // Paste is offered only for a file drop list. Building it also clears the static
                // copy/cut lists and flags of all three tab controls, plus the cut IDs of
                // RightTabControl, at the moment the menu is built and before any item is chosen.
                if (Clipboard.ContainsFileDropList())
                {
                    MenuItem it7 = new MenuItem();
                    it7.Header = Strings.Paste;
                    it7.Click += it10_Click;
                    it7.Tag = "paste";
                    cm.Items.Add(it7);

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
                MenuItem it9 = new MenuItem();
                it9.Header = Strings.SaveAs;
                it9.Click += it10_Click;
                it9.Tag = "saveas";
                cm.Items.Add(it9);

                // Both groups depend on dfg435dfg345dfg43 being above 1, and each brings its own
                // separator. With 1 neither appears; with 2 the tail reads separator, First, Last,
                // separator, Extract.
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dfg435dfg345dfg43 > 1)
                {
                    cm.Items.Add(new System.Windows.Controls.Separator() { Opacity = 0.8 });

                    MenuItem it9f = new MenuItem();
                    it9f.Header = Strings.Go_to_Frist_Page;
                    it9f.Click += it10_Click;
                    it9f.Tag = "first";
                    cm.Items.Add(it9f);

                    MenuItem it9l = new MenuItem();
                    it9l.Header = Strings.Go_to_Last_Page;
                    it9l.Click += it10_Click;
                    it9l.Tag = "last";
                    cm.Items.Add(it9l);
                }

                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dfg435dfg345dfg43 > 1)
                {
                    cm.Items.Add(new System.Windows.Controls.Separator() { Opacity = 0.8 });

                    MenuItem it1e = new MenuItem();
                    it1e.Header = Strings.Extract;
                    it1e.Click += it10_Click;
                    it1e.Tag = "extract";
                    cm.Items.Add(it1e);
                }
                // The menu is assigned without a count check because Copy and Save As are always
                // present, so it is never empty.
                this.ContextMenu = cm;
            }
            else if (Clipboard.ContainsFileDropList())
            {
                // This branch is reached when ew4r324dsfsd is set but its gfhgf5645654fghgf is
                // null, and the clipboard holds a file drop list. The menu offers Import and
                // Paste.
                bool shouldShowMenuInPlaceholder = false;
                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    shouldShowMenuInPlaceholder = true;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3 == null || (System.Windows.Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || (System.Windows.Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null || (System.Windows.Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf == null || (System.Windows.Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.gfhgf5645654fghgf == null)
                    {
                        shouldShowMenuInPlaceholder = true;
                    }
                }

                if (shouldShowMenuInPlaceholder)
                {
                    ContextMenu cm = new ContextMenu();
                    cm.PlacementTarget = this;
                    cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                    cm.MaxHeight = 300;
                    cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                    cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                    MenuItem it0 = new MenuItem();
                    it0.Header = Strings.Import;
                    it0.Click += it10_Click;
                    it0.Tag = "import";
                    cm.Items.Add(it0);

                    MenuItem it1 = new MenuItem();
                    it1.Header = Strings.Paste;
                    it1.Click += it10_Click;
                    it1.Tag = "paste";
                    cm.Items.Add(it1);

                    this.ContextMenu = cm;
                }

                // The three tab controls' copy/cut state is cleared on this path even when no menu
                // is built.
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
            else
            {
                // This is the remaining case, with no file drop list on the clipboard. The menu
                // offers Import, followed by file-level undo/redo for this tab when the command
                // stack allows it.
                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    ContextMenu cm = new ContextMenu();
                    cm.PlacementTarget = this;
                    cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Center;
                    cm.MaxHeight = 300;
                    cm.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle") as System.Windows.Style;
                    cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                    MenuItem it1 = new MenuItem();
                    it1.Header = Strings.Import;
                    it1.Click += it10_Click;
                    it1.Tag = "import";
                    cm.Items.Add(it1);

                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                    {
                        // isSep keeps a single separator between Import and the file history
                        // items. Undo only gives Import, separator, Undo; redo only gives Import,
                        // separator, Redo; both give Import, separator, Undo, Redo.
                        bool isSep = false;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == TabControlType.BookControl && this.Tag != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == this.Tag.ToString())
                        {
                            System.Windows.Controls.Separator sp = new System.Windows.Controls.Separator();
                            sp.Opacity = 0.8;
                            cm.Items.Add(sp);
                            isSep = true;
                            MenuItem it2 = new MenuItem();
                            if (!string.IsNullOrEmpty((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                            {
                                it2.Header = (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                            }
                            else
                            {
                                it2.Header = Strings.Undo;
                            }
                            it2.Click += it10_Click;
                            it2.Tag = "fileundo";
                            cm.Items.Add(it2);
                        }
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == TabControlType.BookControl && this.Tag != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == this.Tag.ToString())
                        {
                            if (!isSep)
                            {
                                System.Windows.Controls.Separator sp = new System.Windows.Controls.Separator();
                                sp.Opacity = 0.8;
                                cm.Items.Add(sp);
                            }
                            MenuItem it3 = new MenuItem();
                            if (!string.IsNullOrEmpty((System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                            {
                                it3.Header = (System.Windows.Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                            }
                            else
                            {
                                it3.Header = Strings.Redo;
                            }
                            it3.Click += it10_Click;
                            it3.Tag = "fileredo";
                            cm.Items.Add(it3);
                        }
                    }

                    this.ContextMenu = cm;

                    // Other branches only assign ContextMenu, but this one also opens the menu at
                    // once. It gives the menu focus and mouse capture, sets IsOpen, then repeats
                    // keyboard focus and capture and sets the menu as the focused element in its
                    // own focus scope.
                    if (this.ContextMenu != null)
                    {
                        this.ContextMenu.Focus();
                        this.ContextMenu.CaptureMouse();
                        this.ContextMenu.IsOpen = true;

                        Keyboard.Focus(this.ContextMenu);
                        Mouse.Capture(this.ContextMenu);

                        FocusManager.SetFocusedElement(this.ContextMenu, this.ContextMenu);
                    }
                }
            }
            // Only the content, clipboard and final branches reach this line. Every earlier path
            // returns having either handled the event itself or left it unhandled.
            e.Handled = true;
        }

        /// <summary>
        /// Every menu built in this file, including the selection Copy menu, reports here. While a
        /// menu is visible the static mainWindow.sdfikioeorowe is true, and it turns false when the
        /// menu hides. A sender that is not a ContextMenu leaves the flag unchanged.
        /// </summary>
        private void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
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
    }
}
