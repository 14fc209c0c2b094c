/*
 * Handles mouse input for the book view: a control-wide preview mouse-down that routes keyboard
 * focus, closes the page-number digit popup and skips chrome clicks, plus name- and type-based
 * visual-tree ancestor lookups. Loaded fills the digit image list igosooerweoowg and attaches the
 * handlers below. Mouse-enter on the page buttons and zoom parts refreshes the df45324654rdfgddfgd
 * record from ew4r324dsfsd, and clicks turn pages with clamped targets. The TextSelectCanvas
 * handlers share sdveretexte, DragEnoughPoint and _isMouseDown: left-down arms a drag, a long
 * enough move adds a TextSelectionAdorner, right-click offers Copy, and losing focus or
 * hit-testing clears the selection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using SyleVia.BookData;
using SyleVia.Interface;
using SyleVia.Resources.Languages;
using SyleVia.Zoom;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using System.Windows.Threading;
using mRect = System.Drawing.Rectangle;
using SyleVia.Utilities;

namespace SyleVia.Controls
{
    public partial class BookControl : UserControl, IDisposable
    {
        #region Digits

        /// <summary>
        /// Every test below looks at ancestors of the original source, so the order decides the
        /// outcome. An editable combo text box wins first. Digit-panel clicks leave the popup open.
        /// Any other click outside PART_PageNumberDigitsControl closes it. Clicks on the
        /// full-screen part, zoom combo, scroll bars or side stack panels return before
        /// ew4r324dsfsd.safdju932894sduf8u382usdfds is called.
        /// </summary>
        private void BookControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no ew4r324dsfsd, focus state and the digit popup are left exactly as they were.
            if (ew4r324dsfsd == null)
            {
                return;
            }

            // A direct hit on a TextBox keeps its own focus, so KeyFocus is not taken for the book
            // control.
            if (e.OriginalSource is System.Windows.Controls.TextBox)
            {
                return;
            }

            // Claims key routing for the book control. The editable-text-box branch below changes
            // it back to None.
            mainWindow.KeyFocus = FocusTarget.BookControl;

            mainWindow.IsFirstTimeKeyDown = false;

            FrameworkElement source = e.OriginalSource as FrameworkElement;
            bool inDigits = false;


            source = e.OriginalSource as FrameworkElement;
            // The original source is usually an inner element of the combo's text box, so matching
            // by ancestor name finds it.
            if (source != null && FindParentControl(source, "PART_EditableTextBox"))
            {
                // Focuses the nearest TextBox ancestor and sets KeyFocus to None so key presses
                // reach that box instead of the book control. The branch returns even when no
                // TextBox ancestor exists.
                var numericNode1tb = this.FindParentControl<System.Windows.Controls.TextBox>(source);
                if (numericNode1tb != null)
                {
                    numericNode1tb.Focus();
                    Keyboard.Focus(numericNode1tb);
                    mainWindow.IsFirstTimeKeyDown = false;
                    mainWindow.KeyFocus = FocusTarget.None;
                }

                return;
            }

            // Reached only for clicks outside the editable text box, which ends any pending
            // resize-combo text input.
            myComboBox.IsResizeComboTextBoxInputing = false;

            // Returning here keeps the digit popup open while the user clicks its digits. Because
            // the flag is set just before returning, inDigits is still false at the next test.
            if (source != null && FindParentControl(source, "DigitsStackPanel"))
            {
                inDigits = true;
                return;
            }

            // A null source also closes the popup, since nothing shows that the click was inside
            // the digits control.
            if (!inDigits && (source == null || !FindParentControl(source, "PART_PageNumberDigitsControl")))
            {
                HideDigitPopup();
            }

            // Clicks on window chrome return early so they do not trigger the final ew4r324dsfsd
            // call.
            if (source != null && FindParentControl(source, "fullScreen"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_ZmComboBox"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_HorizontalScrollBar"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_VerticalScrollBar"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_HorizontalLeftStackPanel"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_VerticalRightDownStackPanel"))
            {
                return;
            }

            if (source != null && FindParentControl(source, "PART_VerticalRightUpStackPanel"))
            {
                return;
            }

            // Reached only by clicks that passed every chrome test above, such as clicks on the
            // page area.
            if (ew4r324dsfsd != null)
            {
                ew4r324dsfsd.safdju932894sduf8u382usdfds();
            }

        }

        /// <summary>
        /// Does nothing while IsDigitPopup is false. The flag is cleared only when
        /// PART_PageNumberDigitsControl is found in myZoom's template, so a missing part leaves it
        /// true and a later call tries again.
        /// </summary>
        public void HideDigitPopup()
        {
            if (!IsDigitPopup)
            {
                return;
            }

            if (myZoom != null)
            {
                PageNumberDigitsControl digitsControl = null;
                digitsControl = myZoom.Template.FindName("PART_PageNumberDigitsControl", myZoom) as PageNumberDigitsControl;
                if (digitsControl != null)
                {
                    digitsControl.ClosePopup();
                    IsDigitPopup = false;
                }
            }
        }

        /// <summary>
        /// Returns the nearest ancestor of type T, starting from the parent and never the element
        /// itself, or null when the visual root is reached first. The argument must be a Visual or
        /// Visual3D, because VisualTreeHelper.GetParent rejects other objects.
        /// </summary>
        public T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObjParent = VisualTreeHelper.GetParent(outerDepObj);
            if (dObjParent == null)
            {
                return null;
            }

            if (dObjParent is T)
            {
                return dObjParent as T;
            }

            while (dObjParent != null)
            {
                if (dObjParent is T)
                {
                    return dObjParent as T;
                }

                dObjParent = VisualTreeHelper.GetParent(dObjParent);
            }

            return null;
        }

        /// <summary>
        /// Returns true when some ancestor's Name exactly equals name, again starting from the
        /// parent. The walk stops at the first ancestor that is not a FrameworkElement, so a name
        /// above such a node is not found. Example: a TextBlock inside a Button named
        /// PART_ZmPlusButton finds the match through ContentPresenter and Border.
        /// </summary>
        public bool FindParentControl(FrameworkElement outerDepObj, string name)
        {
            FrameworkElement dObjParent = VisualTreeHelper.GetParent(outerDepObj) as FrameworkElement;
            if (dObjParent == null)
            {
                return false;
            }

            if (dObjParent.Name == name)
            {
                return true;

            }

            while (dObjParent != null)
            {
                if (dObjParent.Name == name)
                {
                    return true;

                }

                dObjParent = VisualTreeHelper.GetParent(dObjParent) as FrameworkElement;
            }

            return false;
        }

        #endregion //Digits

        #region Event Handlers

        #region Page Buttons

        /// <summary>
        /// Adds img0 to img9 in that order, so position n in igosooerweoowg holds imgn. Index-based
        /// reads such as igosooerweoowg[slsooejgoemg] rely on that order.
        /// </summary>
        private void BookControl_Loaded(object sender, RoutedEventArgs e)
        {
            igosooerweoowg.Add(img0);
            igosooerweoowg.Add(img1);
            igosooerweoowg.Add(img2);
            igosooerweoowg.Add(img3);
            igosooerweoowg.Add(img4);
            igosooerweoowg.Add(img5);
            igosooerweoowg.Add(img6);
            igosooerweoowg.Add(img7);
            igosooerweoowg.Add(img8);
            igosooerweoowg.Add(img9);

            // Hit testing now skips the background image, so mouse events reach other elements at
            // the same point.
            imgBackground.IsHitTestVisible = false;

            // Template parts are looked up by name once the control is loaded. A part not found
            // stays null, and its handlers below are not attached.
            pgeNumLabel = FindChild(this, "PageNumLabel") as Label;

            pageDownButton = FindChild(this, "PageDownButton") as RepeatButton;

            pageUpButton = FindChild(this, "PageUpButton") as RepeatButton;

            if (NoteCanvas != null)
            {
                NoteCanvas.PreviewMouseLeftButtonDown += NoteCanvas_PreviewMouseLeftButtonDown;
            }

            if (myInkCanvas != null)
            {
                // The ink canvas cursor now overrides any cursor its child elements set.
                myInkCanvas.ForceCursor = true;
            }

            if (TextSelectCanvas != null)
            {
                // These handlers form the selection lifecycle: down arms a drag, move adds the
                // adorner, up disarms, and right-click offers Copy. Losing focus or hit-testing
                // discards the selection.
                TextSelectCanvas.Cursor = Cursors.IBeam;
                TextSelectCanvas.PreviewMouseLeftButtonDown += TextSelectCanvas_PreviewMouseLeftButtonDown;
                TextSelectCanvas.PreviewMouseLeftButtonUp += TextSelectCanvas_PreviewMouseLeftButtonUp;
                TextSelectCanvas.PreviewMouseMove += TextSelectCanvas_PreviewMouseMove;
                TextSelectCanvas.PreviewMouseRightButtonDown += TextSelectCanvas_PreviewMouseRightButtonDown;
                TextSelectCanvas.LostFocus += TextSelectCanvas_LostFocus;
                TextSelectCanvas.IsHitTestVisibleChanged += TextSelectCanvas_IsHitTestVisibleChanged;
            }

            if (SearchHighlightCanvas != null)
            {
                SearchHighlightCanvas.LostFocus += SearchHighlightCanvas_LostFocus;
                SearchHighlightCanvas.IsVisibleChanged += SearchHighlightCanvas_IsVisibleChanged;
            }

            if (pageDownButton != null)
            {
                pageDownButton.PreviewMouseLeftButtonDown += pageDownButton_PreviewMouseLeftButtonDown;
                pageDownButton.MouseEnter += pageDownButton_MouseEnter;
            }

            if (pageUpButton != null)
            {
                pageUpButton.PreviewMouseLeftButtonDown += pageUpButton_PreviewMouseLeftButtonDown;
                pageUpButton.MouseEnter += pageUpButton_MouseEnter;
            }

            // The zoom combo, plus button and fit-width toggle share one mouse-enter handler,
            // which refreshes the page record and calls pjkdiiwiisklllllo.
            FrameworkElement ufs = FindChild(this, "PART_ZmComboBox");
            if (ufs != null)
            {
                ufs.MouseEnter += fwk_MouseEnter;
            }

            FrameworkElement ufs2 = FindChild(this, "PART_ZmPlusButton");
            if (ufs2 != null)
            {
                ufs2.MouseEnter += fwk_MouseEnter;
            }

            FrameworkElement ufs3 = FindChild(this, "PART_ZmFitWidthToggleButton");
            if (ufs3 != null)
            {
                ufs3.MouseEnter += fwk_MouseEnter;
            }
        }

        /// <summary>
        /// The Visibility property is checked rather than IsVisible, so hiding the canvas itself
        /// clears its highlights. When it is shown, it takes the rendered size of image
        /// slsooejgoemg, which must be within 0 to Count-1 of igosooerweoowg.
        /// </summary>
        private void SearchHighlightCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (SearchHighlightCanvas.Visibility != Visibility.Visible)
            {
                SearchHighlightCanvas.Children.Clear();
                return;
            }

            if (igosooerweoowg.Count > 0)
            {
                SearchHighlightCanvas.Height = igosooerweoowg[slsooejgoemg].RenderSize.Height;
                SearchHighlightCanvas.Width = igosooerweoowg[slsooejgoemg].RenderSize.Width;
                // Forces a synchronous layout pass so the new size applies before anything is
                // drawn on the canvas.
                SearchHighlightCanvas.UpdateLayout();
                SearchHighlightCanvas.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Losing focus resets the canvas fully: highlights cleared, hidden, hit testing off and
        /// z-index back to 1.
        /// </summary>
        private void SearchHighlightCanvas_LostFocus(object sender, RoutedEventArgs e)
        {
            SearchHighlightCanvas.Children.Clear();
            SearchHighlightCanvas.Visibility = Visibility.Hidden;
            SearchHighlightCanvas.IsHitTestVisible = false;
            Panel.SetZIndex(SearchHighlightCanvas, 1);
        }

        /// <summary>
        /// The first block stamps df45324654rdfgddfgd.ctime with the current ticks. For the same
        /// book, PageNum and updatestatus change only when the page differs. Example: record BookID
        /// 7 page 12 with ew4r324dsfsd at page 13 gives PageNum 13 and updatestatus None. A
        /// different book overwrites all three values. The second block passes the current page to
        /// pjkdiiwiisklllllo unless fdgdfb98433fb4 is set.
        /// </summary>
        private void fwk_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf)
            {
                var time = DateTime.Now;
                if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                else
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                    df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }

            if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.dgf43543fdgfdf && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.fdgdfb98433fb4)
            {
                pjkdiiwiisklllllo(ew4r324dsfsd.dfg43dfg4534dfg);
            }

        }

        /// <summary>
        /// Refreshes the record as fwk_MouseEnter does. Then, when the zoom rate is at most 102 and
        /// fdgdfb98433fb4 is false, it passes the next page to pdjoeworewodsjwig with ImageType.Big
        /// and Direction.DecreasePageNum. This second test does not check IsVisible or IsEnabled,
        /// and it reads myZoom without a null test.
        /// </summary>
        private void pageUpButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf)
            {
                var time = DateTime.Now;
                if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                else
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                    df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }

            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.dgf43543fdgfdf && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && myZoom.ZmRate <= 102.0 && !ew4r324dsfsd.fdgdfb98433fb4)
            {
                // The page is clamped to dfg435dfg345dfg43. With 10 pages, page 9 gives 10, and
                // page 10 gives 11, which is clamped back to 10.
                int targetPage = ew4r324dsfsd.dfg43dfg4534dfg + 1;
                if (targetPage >= ew4r324dsfsd.dfg435dfg345dfg43)
                {
                    targetPage = (int)ew4r324dsfsd.dfg435dfg345dfg43;
                }

                pdjoeworewodsjwig(targetPage, ImageType.Big, Direction.DecreasePageNum);
            }

            // The event is marked handled whether or not a page was requested.
            e.Handled = true;
        }

        /// <summary>
        /// Mirrors the page-up hover handler with the previous page and Direction.IncreasePageNum.
        /// </summary>
        private void pageDownButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf)
            {
                var time = DateTime.Now;
                if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                else
                {
                    time = DateTime.Now;
                    df45324654rdfgddfgd.ctime = time.Ticks;
                    df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                    df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }

            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf && myZoom.ZmRate <= 102.0 && !ew4r324dsfsd.fdgdfb98433fb4)
            {
                // The page is clamped at 1: page 5 gives 4, and page 1 gives 0, which becomes 1.
                int targetPage = ew4r324dsfsd.dfg43dfg4534dfg - 1;
                if (targetPage <= 1)
                {
                    targetPage = 1;
                }

                pdjoeworewodsjwig(targetPage, ImageType.Big, Direction.IncreasePageNum);
            }

            e.Handled = true;
        }

        #region TextSelectCanvas

        /// <summary>
        /// The handler fires on both transitions but acts only when hit testing turns off. It then
        /// drops the rectangles, the selected text and the Copy menu together.
        /// </summary>
        private void TextSelectCanvas_IsHitTestVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (TextSelectCanvas.IsHitTestVisible == false)
            {
                TextSelectCanvas.Children.Clear();
                sdveretexte = null;
                TextSelectCanvas.ContextMenu = null;
            }
        }

        /// <summary>
        /// Losing focus discards the whole selection, so a Copy menu cannot outlive it.
        /// </summary>
        private void TextSelectCanvas_LostFocus(object sender, RoutedEventArgs e)
        {
            TextSelectCanvas.Children.Clear();
            sdveretexte = null;
            TextSelectCanvas.ContextMenu = null;
        }

        /// <summary>
        /// Decides whether a right-click lands on the current selection. Outside it, the selection
        /// is cleared and the event is left unhandled. On it, a fresh Copy menu is attached to the
        /// canvas, replacing any earlier one.
        /// </summary>
        private void TextSelectCanvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool isOnSelection = false;

            // Converts the screen-space cursor position into canvas coordinates so it can be
            // compared with the rectangles' Canvas.Left and Canvas.Top.
            var pos = TextSelectCanvas.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());

            for (int i = 0; i < TextSelectCanvas.Children.Count; i++)
            {
                // Each child must be a Rectangle, or the cast throws. The hit area grows by 2 px
                // on each side, with left and top clamped at 0. Example: Left 100, Top 50, 40x10
                // gives (98,48) 44x14. A child with no Left or Top gives NaN here and never
                // matches.
                var tempRect = new System.Windows.Rect(Math.Max(0, Canvas.GetLeft(TextSelectCanvas.Children[i]) - 2), Math.Max(0, Canvas.GetTop(TextSelectCanvas.Children[i]) - 2),
                    ((Rectangle)TextSelectCanvas.Children[i]).Width + 4, ((Rectangle)TextSelectCanvas.Children[i]).Height + 4);
                if (tempRect.Contains(pos))
                {
                    isOnSelection = true;
                    break;
                }
            }

            if (!isOnSelection)
            {
                TextSelectCanvas.Children.Clear();
                sdveretexte = null;
                TextSelectCanvas.ContextMenu = null;
                return;
            }

            var cmenu = new ContextMenu();
            cmenu.PlacementTarget = this;
            cmenu.Placement = PlacementMode.Top;
            cmenu.HorizontalOffset = 15;
            cmenu.VerticalOffset = -20;
            cmenu.Margin = new Thickness(20, 0, 0, 0);
            cmenu.MaxHeight = 200;
            // TryFindResource returns null when the style is missing, which leaves the menu with
            // its default style.
            cmenu.Style = System.Windows.Application.Current.TryFindResource("TabMenuItemStyle2") as Style;
            cmenu.IsVisibleChanged += Tabcm_IsVisibleChanged;

            MenuItem copyMenuItem = new MenuItem();
            copyMenuItem.Header = Strings.Copy;
            // The Tag is what the copy handler compares against. Every item built here sets it, so
            // Tag.Equals there has a value to call on.
            copyMenuItem.Tag = "copy";
            copyMenuItem.PreviewMouseLeftButtonDown += copyMenuItem_PreviewMouseLeftButtonDown;
            cmenu.Items.Add(copyMenuItem);

            TextSelectCanvas.ContextMenu = cmenu;

            e.Handled = true;
        }

        /// <summary>
        /// Copies only while the canvas is visible and hit-testable and some text is selected. The
        /// null check matters because Clipboard.SetText rejects null. The menu is detached
        /// afterwards on every path except a sender that is not a MenuItem.
        /// </summary>
        private void copyMenuItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TextSelectCanvas != null && TextSelectCanvas.IsVisible && TextSelectCanvas.IsHitTestVisible)
            {
                MenuItem menuItem = sender as MenuItem;
                if (menuItem == null)
                {
                    return;
                }

                if (menuItem.Tag.Equals("copy"))
                {
                    if (sdveretexte != null)
                    {
                        System.Windows.Clipboard.SetText(sdveretexte);
                    }
                }
            }

            TextSelectCanvas.ContextMenu = null;
        }

        /// <summary>
        /// Several conditions must all hold: no note under the Selector tool, the mouse over both
        /// this control and the canvas, a source inside mainCanvasContentPresenter, the left button
        /// pressed, TextSelector active and a drag armed. Each move that then passes IsDragEnough
        /// adds a TextSelectionAdorner to the canvas's adorner layer.
        /// </summary>
        private void TextSelectCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (LeftToolBar.ActiveTool == ToolType.Selector)
            {
                if (e.OriginalSource is MyNote || e.Source is MyNote || e.Source is NoteTextBox || e.OriginalSource is NoteTextBox)
                {
                    return;
                }
            }

            if (!this.IsMouseOver || !TextSelectCanvas.IsMouseOver)
            {
                return;
            }

            FrameworkElement flv = e.OriginalSource as FrameworkElement;
            // Walks up to the named presenter. The direct cast requires every ancestor below it to
            // be a FrameworkElement. A source that is not a FrameworkElement starts as null and
            // exits at the next test.
            while (flv != null && flv.Name != "mainCanvasContentPresenter")
            {
                flv = (FrameworkElement)VisualTreeHelper.GetParent(flv);
            }

            if (flv == null || flv.Name != "mainCanvasContentPresenter")
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (LeftToolBar.ActiveTool == ToolType.TextSelector && _isMouseDown && e.LeftButton == MouseButtonState.Pressed)
            {
                // Sets the anchor here only if left-down did not already set it.
                if (!this.DragEnoughPoint.HasValue)
                {
                    this.DragEnoughPoint = Utilities.Utilities.Win32GetCursorPos();
                }

                if (IsDragEnough(Utilities.Utilities.Win32GetCursorPos()))
                {
                    var layer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(TextSelectCanvas);
                    if (layer != null)
                    {
                        TextSelectionAdorner adorner = new TextSelectionAdorner(TextSelectCanvas);
                        if (adorner != null)
                        {
                            layer.Add(adorner);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drag starts only when the move exceeds the system minimum drag distance on either axis.
        /// Both points are screen-space cursor positions. Example: with a horizontal minimum of 4,
        /// a move of 5 px counts and 4 px does not. Without an anchor, the answer is false.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            if (!this.DragEnoughPoint.HasValue)
            {
                return false;
            }

            var horizontal = Math.Abs(point.X - this.DragEnoughPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance;
            var vertical = Math.Abs(point.Y - this.DragEnoughPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance;

            return horizontal || vertical;
        }

        /// <summary>
        /// Clears the anchor and the armed flag so later moves with the button up cannot start a
        /// selection.
        /// </summary>
        private void TextSelectCanvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.DragEnoughPoint = null;
            _isMouseDown = false;
        }

        /// <summary>
        /// Only the TextSelector and Selector tools act, and clicks on notes pass through. Inside
        /// the content presenter, the previous selection is cleared for both tools. Only
        /// TextSelector arms the drag and marks the event handled, so Selector clicks reach other
        /// handlers.
        /// </summary>
        private void TextSelectCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LeftToolBar.ActiveTool != ToolType.TextSelector && LeftToolBar.ActiveTool != ToolType.Selector)
            {
                return;
            }

            if (e.OriginalSource is MyNote || e.Source is MyNote || e.Source is NoteTextBox || e.OriginalSource is NoteTextBox)
            {
                return;
            }

            if (TextSelectCanvas.IsMouseOver)
            {
                FrameworkElement flv = e.OriginalSource as FrameworkElement;
                while (flv != null && flv.Name != "mainCanvasContentPresenter")
                {
                    flv = (FrameworkElement)VisualTreeHelper.GetParent(flv);
                }

                if (flv == null || flv.Name != "mainCanvasContentPresenter")
                {
                    return;
                }

                if (LeftToolBar.ActiveTool == ToolType.TextSelector)
                {
                    TextSelectCanvas.Cursor = Cursors.IBeam;
                }

                if (LeftToolBar.ActiveTool == ToolType.Selector)
                {
                    TextSelectCanvas.Cursor = Cursors.Arrow;
                }

                TextSelectCanvas.Children.Clear();
                sdveretexte = null;
                TextSelectCanvas.ContextMenu = null;

                if (LeftToolBar.ActiveTool == ToolType.TextSelector)
                {
                    this.DragEnoughPoint = Utilities.Utilities.Win32GetCursorPos();
                    _isMouseDown = true;
                    e.Handled = true;
                }
            }
        }

        #endregion //TextSelectCanvas

        /// <summary>
        /// The event is marked handled first so every early return below still swallows the click.
        /// The four guards read ew4r324dsfsd through the main window's allControls.dsfwsdrfr3432,
        /// which need not be this control's own field. Each guard lets the click through when the
        /// main window chain is absent.
        /// </summary>
        private void pageUpButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            // The page is clamped to dfg435dfg345dfg43, as in the hover handler.
            // upsdkoeorweosdjmsieg then receives the target with both flags true.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf && myZoom.ZmRate <= 102.0)
            {
                int targetPage = ew4r324dsfsd.dfg43dfg4534dfg + 1;
                if (targetPage >= ew4r324dsfsd.dfg435dfg345dfg43)
                {
                    targetPage = (int)ew4r324dsfsd.dfg435dfg345dfg43;
                }

                // When dfg435fgddfg45754dfg343 is set, svserwemnooqwomnsfew runs before the page
                // change and ldfdsaovueronote after it. The flag is read again afterwards, so the
                // second call follows its value at that point.
                if (ew4r324dsfsd.dfg435fgddfg45754dfg343)
                {
                    svserwemnooqwomnsfew();

                }

                upsdkoeorweosdjmsieg(targetPage, true, true);

                if (ew4r324dsfsd.dfg435fgddfg45754dfg343)
                {
                    ldfdsaovueronote();
                }

                // GcCounter alternates between 0 and 1, so sdafsoijk34io3o0i909dfgijk34 runs on
                // every second qualifying click. Example: 0 becomes 1 with no call, then 1
                // triggers the call and resets to 0.
                if (GcCounter > 0)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    GcCounter = 0;
                }
                else
                {
                    GcCounter++;
                }

                // Records the click time in RecentMouseTick and the direction on the shared page
                // record.
                var time = DateTime.Now;
                RecentMouseTick = time.Ticks;
                df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Mirrors the page-up click with the previous page clamped at 1 and
        /// Direction.IncreasePageNum. It uses the same guards, the same paired calls around
        /// upsdkoeorweosdjmsieg and the same GcCounter alternation.
        /// </summary>
        private void pageDownButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }

            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dgf43543fdgfdf && myZoom.ZmRate <= 102.0)
            {
                // The page is clamped at 1, so page 1 stays on page 1 and page 3 moves to 2.
                int targetPage = ew4r324dsfsd.dfg43dfg4534dfg - 1;
                if (targetPage <= 1)
                {
                    targetPage = 1;
                }

                if (ew4r324dsfsd.dfg435fgddfg45754dfg343)
                {
                    svserwemnooqwomnsfew();

                }

                upsdkoeorweosdjmsieg(targetPage, true, true);

                if (ew4r324dsfsd.dfg435fgddfg45754dfg343)
                {
                    ldfdsaovueronote();
                }

                if (GcCounter > 0)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    GcCounter = 0;
                }
                else
                {
                    GcCounter++;
                }

                var time = DateTime.Now;
                RecentMouseTick = time.Ticks;
                df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
            }

            e.Handled = true;
        }

        #endregion //Page Buttons

        #endregion //Event Handlers
    }
}
