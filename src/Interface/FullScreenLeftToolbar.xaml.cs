/*
 * Runs the toolbar shown over a full-screen page view. Its radio buttons switch the ink canvas of
 * the FullScreen window in fullScreenWindow between hidden ink, selection, pen, highlighter and
 * two erasers, and its popups set pen and highlighter colour, size and straight-line drawing.
 * OnChecked is the central dispatcher and is keyed on each radio button's Tag string. Mode tags
 * set the canvas editing mode, z-order, cursor and ink visibility, while attribute tags edit the
 * static PenAttributes and HighLightAttributes objects and reassign them to the canvas. Tool state
 * lives in statics shared by every toolbar instance and with StraightLineInkCanvas. The owner sets
 * fullScreenWindow before the control is used, because the handlers read it, and calls CleanIt to
 * drop it and detach the handlers.
 */
using SyleVia.Controls;
using SyleVia.Interface;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.ServiceModel;

namespace SyleVia.Interface
{
    /// <summary>
    /// Interaction logic for FullScreenLeftToolbar.xaml
    /// </summary>
    public partial class FullScreenToolBar : UserControl
    {

      /// <summary>
      /// The full-screen window this toolbar drives. Tool changes read its canvases, page images
      /// and flags through this reference, and CleanIt sets it back to null.
      /// </summary>
      public FullScreen fullScreenWindow;
      /// <summary>
      /// Editing mode last chosen in OnChecked. It is static, so every toolbar instance shares it,
      /// and the mode branches write it to the canvas again after ShowInk, HideInk or LoadNoteInk
      /// have run.
      /// </summary>
      public static InkCanvasEditingMode MyInkCanvasEditingMode = InkCanvasEditingMode.None;
      public static double NoteFontSize = 12;
      public static Brush NoteFontForeground = Brushes.Black;

      /// <summary>
      /// Highlighter stroke settings shared by every instance. Each constructor call replaces the
      /// object with fresh defaults through InitializeAttributes, and the highlighter colour and
      /// size branches of OnChecked change it in place and assign it to the canvas again.
      /// </summary>
      public static DrawingAttributes HighLightAttributes;
        /// <summary>
        /// Pen stroke settings, shared and reset the same way as HighLightAttributes and edited by
        /// the pen colour and size branches of OnChecked.
        /// </summary>
        public static DrawingAttributes PenAttributes;
        /// <summary>
        /// InitializeComponent runs first so the named buttons and popups exist. The shared
        /// attributes are then built before the Loaded handler checks the default colour and size
        /// buttons.
        /// </summary>
        public FullScreenToolBar()
        {
            InitializeComponent();
            InitializeAttributes();
            this.Loaded += new RoutedEventHandler(FullScreenToolBar_Loaded);
        }

        /// <summary>
        /// Picks the starting mode button from the window's ink visibility: ShowInk when ink is
        /// shown, otherwise Selector. With no window set it also falls back to Selector. It then
        /// checks the default colour, size and straight-line buttons and restores the straight-line
        /// choice read beforehand.
        /// </summary>
        void FullScreenToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            if (fullScreenWindow != null)
            {
                if (fullScreenWindow.IsShowInk == true)
                { 
                btShowInk.IsChecked = true;
                }
                else
                {
                  btSelector.IsChecked = true;
                }
            }
            else
            {
                btSelector.IsChecked = true;
            }
            // Red, small, straight pen and yellow, medium, straight highlighter are the defaults
            // each time the toolbar loads. They match the values InitializeAttributes just set.
            // Checking the straight buttons sets the shared flags, so the user's choice is read
            // first.
            bool straightPen = StraightLineInkCanvas.IsStraightPen;
            bool straightHighlighter = StraightLineInkCanvas.IsStraightHighlighter;
            btPenRed.IsChecked = true;

            btSmallPen.IsChecked = true;
            btStraightPen.IsChecked = true;
            btHighlighterYellow.IsChecked = true;
            btMediumHighlighter.IsChecked = true;
            btStraightHighlighter.IsChecked = true;
            // Both usage flags are cleared after the defaults are checked, so neither pen nor
            // highlighter counts as in use until the user picks one.
            StraightLineInkCanvas.IsUsingPen = false;
            StraightLineInkCanvas.IsUsingHighlighter = false;
             
            // The radio button is picked from the straight-line flag as read above, so the popup
            // shows the mode the canvas will actually use.
            if (straightHighlighter)
            {
              btStraightHighlighter.IsChecked = true;
            }else
            {
              btFreeHandHighlighter.IsChecked = true;
            }

            if (straightPen)
            {
              btStraightPen.IsChecked = true;
            }else
            {
              btFreeHandPen.IsChecked = true;
            }

// The right-click handler is attached on load rather than in the constructor, and CleanIt removes
// it.
this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(FullScreenToolBar_PreviewMouseRightButtonDown);
        }

        /// <summary>
        /// Sets the book canvas back to no editing before dropping the window reference, since the
        /// canvas can't be reached once the reference is null. It then detaches the handlers
        /// attached on load and in OnApplyTemplate. Each removal creates a new delegate for the
        /// same method, which still matches the earlier subscription because delegates compare by
        /// target and method.
        /// </summary>
        public void CleanIt()
        {
            if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
            {
                fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = InkCanvasEditingMode.None;
            }
            fullScreenWindow = null;

            this.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(FullScreenToolBar_PreviewMouseRightButtonDown);
            this.Loaded -= new RoutedEventHandler(FullScreenToolBar_Loaded);
            this.btPen.Checked -= new RoutedEventHandler(btPen_Checked);
            this.btPen.Unchecked -= new RoutedEventHandler(btPen_Unchecked);
            this.btPen.Click -= new RoutedEventHandler(btPen_Click);
            this.btPen.LostFocus -= new RoutedEventHandler(btPen_LostFocus);
            this.PenSetup.GotFocus -= new RoutedEventHandler(PenSetup_GotFocus);
            this.PenSetup.LostFocus -= new RoutedEventHandler(PenSetup_LostFocus);
            this.btHighlighter.Checked -= new RoutedEventHandler(btHighlighter_Checked);
            this.btHighlighter.Unchecked -= new RoutedEventHandler(btHighlighter_Unchecked);
            this.btHighlighter.Click-= new RoutedEventHandler(btHighlighter_Click);
            this.btHighlighter.LostFocus -= new RoutedEventHandler(btHighlighter_LostFocus);
            this.HighlighterSetup.GotFocus -= new RoutedEventHandler(HighlighterSetup_GotFocus);
            this.HighlighterSetup.LostFocus -= new RoutedEventHandler(HighlighterSetup_LostFocus);
            this.btShowInk.PreviewMouseDown -= new MouseButtonEventHandler(btShowInk_Click);
        }

        /// <summary>
        /// Builds a new one-item context menu on every right-click and places it above the toolbar.
        /// The item offers pinning when the toolbar isn't pinned and auto-hide when it is. Its Tag
        /// string, "pinIt" or "auto", is what it1_Click tests. Marking the event handled stops the
        /// press from reaching other handlers.
        /// </summary>
        void FullScreenToolBar_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
          e.Handled = true;
          ContextMenu contextMenu = new ContextMenu();

          contextMenu.PlacementTarget = this;
          contextMenu.Placement = PlacementMode.Top;
          contextMenu.MaxHeight = 200;
          // TryFindResource returns null when the resource is missing, and the as-cast gives null
          // for a resource that isn't a Style. In both cases the menu keeps its default look.
          contextMenu.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;

          MenuItem item = new MenuItem();

          if (!fullScreenWindow.IsPinToolBar)
          {
            item.Header = SyleVia.Resources.Languages.Strings.PinIt;
            item.Click += new RoutedEventHandler(it1_Click);
            item.Tag = "pinIt";
          }
          else
          {
            item.Header = SyleVia.Resources.Languages.Strings.Auto;
            item.Click += new RoutedEventHandler(it1_Click);
            item.Tag = "auto";
          }

          contextMenu.Items.Add(item);

          // The new menu replaces whatever menu the previous right-click assigned.
          this.ContextMenu = contextMenu;
          if (this.ContextMenu != null)
          {
              ContextMenu.Focus();
          }
        }

        /// <summary>
        /// Tag "pinIt" pins the toolbar. Tag "auto" unpins it and calls StartHideToolbar at once.
        /// Any other sender or tag does nothing, and nothing happens when no window is set.
        /// </summary>
        void it1_Click(object sender, RoutedEventArgs e)
        {
          if (!(sender is MenuItem)) return;

          if (((MenuItem)sender).Tag != null && ((MenuItem)sender).Tag.Equals("pinIt"))
          {
            if (fullScreenWindow != null)
            {
              fullScreenWindow.IsPinToolBar = true;
            }
          }
          else if (((MenuItem)sender).Tag != null && ((MenuItem)sender).Tag.Equals("auto"))
          {
              if (fullScreenWindow != null)
            {
              fullScreenWindow.IsPinToolBar = false;
              fullScreenWindow.StartHideToolbar();
            }
          }
        }
        /// <summary>
        /// Default pen: opaque red with a 1 by 1 rectangular tip. IgnorePressure keeps the width
        /// constant, and FitToCurve smooths strokes into curves. Default highlighter: yellow with
        /// alpha 128 of 255, about half transparent, so the page shows through. Its tip is 6 wide
        /// and 16 tall, so a horizontal stroke leaves a band 16 units high. IsHighlighter is false,
        /// so the transparency comes only from the alpha value. These values match the PenRed,
        /// SmallPen, HighlighterYellow and MediumHighlighter branches of OnChecked, which are the
        /// buttons checked on load.
        /// </summary>
        private void InitializeAttributes()
        {
            PenAttributes = new DrawingAttributes();
            PenAttributes.Color = Colors.Red;
            PenAttributes.IgnorePressure = true;
            PenAttributes.StylusTip = StylusTip.Rectangle;
            PenAttributes.Height = 1;
            PenAttributes.Width = 1;
            PenAttributes.IsHighlighter = false;
            PenAttributes.FitToCurve = true;

            HighLightAttributes = new DrawingAttributes();
            HighLightAttributes.Color = Color.FromArgb(128, 255, 255, 0);
            HighLightAttributes.IgnorePressure = true;
            HighLightAttributes.StylusTip = StylusTip.Rectangle;
            HighLightAttributes.Height = 16;
            HighLightAttributes.Width = 6;
            HighLightAttributes.IsHighlighter = false;
            HighLightAttributes.FitToCurve = true;
        }

        /// <summary>
        /// Attaches the handlers that open and close the pen and highlighter popups and the handler
        /// that lets ShowInk toggle off. CleanIt removes this same set.
        /// </summary>
        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();

            this.btPen.Checked += new RoutedEventHandler(btPen_Checked);
            this.btPen.Unchecked += new RoutedEventHandler(btPen_Unchecked);
            this.btPen.Click += new RoutedEventHandler(btPen_Click);
            this.btPen.LostFocus += new RoutedEventHandler(btPen_LostFocus);
            this.PenSetup.GotFocus += new RoutedEventHandler(PenSetup_GotFocus);
            this.PenSetup.LostFocus += new RoutedEventHandler(PenSetup_LostFocus);
            this.btHighlighter.Checked += new RoutedEventHandler(btHighlighter_Checked);
            this.btHighlighter.Unchecked += new RoutedEventHandler(btHighlighter_Unchecked);
            this.btHighlighter.Click+= new RoutedEventHandler(btHighlighter_Click);
            this.btHighlighter.LostFocus += new RoutedEventHandler(btHighlighter_LostFocus);
            this.HighlighterSetup.GotFocus += new RoutedEventHandler(HighlighterSetup_GotFocus);
            this.HighlighterSetup.LostFocus += new RoutedEventHandler(HighlighterSetup_LostFocus);
            // PreviewMouseDown tunnels before the radio button handles the press, so
            // btShowInk_Click can cancel the press before the button toggles.
            this.btShowInk.PreviewMouseDown += new MouseButtonEventHandler(btShowInk_Click);
        }

        /// <summary>
        /// When ShowInk is already on, a press switches to Selector and is marked handled, so the
        /// radio button never processes it. This lets the button work as an on/off toggle. When
        /// ShowInk is off, the press passes through and the button checks normally.
        /// </summary>
        private void btShowInk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (btShowInk.IsChecked == true)
            {
                btShowInk.IsChecked = false;
                btSelector.IsChecked = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The pen popup closes when it loses focus, when the pen button loses focus, and when the
        /// pen is unchecked. It opens when it gets focus or the pen is checked.
        /// </summary>
        void PenSetup_LostFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        void PenSetup_GotFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = true;
        }

        /// <summary>
        /// Checked fires only when the button changes from unchecked to checked. Clicking the pen
        /// button while it is already active would therefore not reopen a closed popup, and this
        /// handler covers that case.
        /// </summary>
        void btPen_Click(object sender, RoutedEventArgs e)
        {
          if (btPen.IsChecked == true && !PenSetup.IsOpen)
          {
            PenSetup.IsOpen = true;
          }
        }

        void btPen_LostFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        void btPen_Unchecked(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        void btPen_Checked(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = true;
        }

        /// <summary>
        /// The highlighter popup follows the same open and close rules as the pen popup.
        /// </summary>
        void HighlighterSetup_LostFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        void HighlighterSetup_GotFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = true;

        }

        /// <summary>
        /// Reopens the highlighter popup when the already-checked highlighter button is clicked,
        /// because Checked doesn't fire again in that case.
        /// </summary>
        void btHighlighter_Click(object sender, RoutedEventArgs e)
        {
          if (btHighlighter.IsChecked == true && !HighlighterSetup.IsOpen)
          {
            HighlighterSetup.IsOpen = true;
            }
        }

        void btHighlighter_LostFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        void btHighlighter_Unchecked(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        void btHighlighter_Checked(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = true;
        }

        /// <summary>
        /// Closes both popups whatever has focus.
        /// </summary>
        public void HideSetUp()
        {
            HighlighterSetup.IsOpen = false;
            PenSetup.IsOpen = false;
        }

        /// <summary>
        /// Dispatches on the Tag string of the checked radio button and ignores buttons without a
        /// Tag. Mode tags are Exit, ShowInk, Selector, PointSelector, Pen, HighLighter, BigEraser
        /// and SmallEraser. They set the StraightLineInkCanvas usage flags, the window's
        /// IsWorkingOnInkPen and ActiveTool, and the book canvas. The other tags change the shared
        /// attributes or the straight-line flags. Tags must match exactly: "Highlighter" matches no
        /// branch, because the mode tag is spelled "HighLighter". An unknown tag only marks the
        /// event handled.
        /// </summary>
        void OnChecked(object sender, RoutedEventArgs e)
        {
            if ((sender as RadioButton).Tag == null)
                return;

            FrameworkElement control = (FrameworkElement)sender;
            if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "Exit")
            {
              //释放笔和橡皮擦的点击属性
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

              // Before the window closes, the main window's dsfwsdrfr3432 receives the window's
              // IsShowInk in sdf343drfsfs, and UpdateBookPageImage(false, false) is called on it.
              if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
              {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = fullScreenWindow.IsShowInk;
                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, false);
                }
              }

                // Close comes last because the lines above still read fullScreenWindow.IsShowInk.
                fullScreenWindow.Close();
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "ShowInk")
            {
              //释放笔和橡皮擦的点击属性
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

                if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = false;
                }

                // In this mode mouse input goes to the book canvas rather than MyInkCanvas.
                fullScreenWindow.MyInkCanvas.IsHitTestVisible = false;

                // Showing ink uses Select editing and the PointSelector tool, so strokes on the
                // page can be selected at once.
                MyInkCanvasEditingMode = InkCanvasEditingMode.Select;
                fullScreenWindow.ActiveTool = Zoom.ToolType.PointSelector;

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;

                    // The z-index of 9999 against 1 puts the ink canvas above the text-selection
                    // canvas, so it gets the mouse first. Every tool that edits ink sets the same
                    // pair.
                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);
                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);

                    // The canvas is sized to the current page image before ink is shown and
                    // loaded.
                    UpdateCanvasSize();

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = true;
                    fullScreenWindow.FullScreenBookmyInkCanvas.Cursor = Cursors.Arrow;

                    fullScreenWindow.Cursor = Cursors.Arrow;

                    fullScreenWindow.IsShowInk = true;
                    fullScreenWindow.ShowInk();
                    fullScreenWindow.LoadNoteInk();

                    // Select(null, null) clears any current selection. The editing mode is then
                    // written again, so the mode stored in MyInkCanvasEditingMode is the one left
                    // in effect after ShowInk and LoadNoteInk.
                    fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "Selector")
            {
              //释放笔和橡皮擦的点击属性
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

              if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = false;
                }
                // None editing mode makes the canvas take no ink input, so clicks act on the page
                // instead.
                MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                if (fullScreenWindow != null)
                {
                    fullScreenWindow.ActiveTool = Zoom.ToolType.Selector;
                }

                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    UpdateCanvasSize();
                    fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                    
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = true;
                    fullScreenWindow.FullScreenBookmyInkCanvas.Cursor = Cursors.Arrow;
                    fullScreenWindow.Cursor = Cursors.Arrow;

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;

                    // Choosing Selector also hides ink when it is showing, so ShowInk and Selector
                    // act as the shown and hidden pair.
                    if (fullScreenWindow.IsShowInk == true)
                    {
                        fullScreenWindow.IsShowInk = false;
                        fullScreenWindow.HideInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    }
                }

              // Mouse.SetCursor changes the cursor at once instead of on the next mouse move. It
              // runs even when no window is set.
              Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);

            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "PointSelector")
            {
              //释放笔和橡皮擦的点击属性
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

                if (fullScreenWindow != null)
                {
                    // Unlike ShowInk, point selection counts as working with ink, so
                    // IsWorkingOnInkPen is true.
                    fullScreenWindow.IsWorkingOnInkPen = true;
                }

                MyInkCanvasEditingMode = InkCanvasEditingMode.Select;
                fullScreenWindow.ActiveTool = Zoom.ToolType.PointSelector;

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;

                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);
                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);

                    UpdateCanvasSize();

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    // ForceCursor false lets the canvas show the cursor that belongs to its
                    // editing mode.
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = false;

                    // Ink is shown and note ink loaded only when ink was hidden. When ink is
                    // already visible it is not reloaded.
                    if (fullScreenWindow.IsShowInk == false)
                    {

                        fullScreenWindow.IsShowInk = true;
                        fullScreenWindow.ShowInk();
                        fullScreenWindow.LoadNoteInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    }
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "Pen")
            {
              // Exactly one usage flag is true in the Pen branch. The highlighter branch sets the
              // opposite pair, and every other mode clears both.
              StraightLineInkCanvas.IsUsingPen = true;
              StraightLineInkCanvas.IsUsingHighlighter = false;

              if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = true;
                }
                // Choosing the pen also opens its settings popup.
                PenSetup.IsOpen = true;
                MyInkCanvasEditingMode = InkCanvasEditingMode.Ink;
                fullScreenWindow.ActiveTool = Zoom.ToolType.Pen;  

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;
                    UpdateCanvasSize();

                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);
                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    // The shared PenAttributes object itself is assigned. The colour and size
                    // branches edit that object and assign it again.
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                    
                    // The pen cursor is forced over the canvas, unlike the highlighter and
                    // erasers, which let the canvas choose its cursor.
                    fullScreenWindow.FullScreenBookmyInkCanvas.Cursor = Cursors.Pen;
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = true;

                    if (fullScreenWindow.IsShowInk == false)
                    {
                        fullScreenWindow.IsShowInk = true;
                        fullScreenWindow.ShowInk();
                        fullScreenWindow.LoadNoteInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;

                    }
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "HighLighter")
            {
              StraightLineInkCanvas.IsUsingPen = false;
              // Sets only the highlighter usage flag, the reverse of the Pen branch.
              StraightLineInkCanvas.IsUsingHighlighter = true;

              if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = true;
                }

                MyInkCanvasEditingMode = InkCanvasEditingMode.Ink;
                fullScreenWindow.ActiveTool = Zoom.ToolType.HighLighter;  

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;

                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);
                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    // Highlighter strokes draw with the shared HighLightAttributes, which the
                    // highlighter colour and size branches edit.
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = false;

                    UpdateCanvasSize();

                    if (fullScreenWindow.IsShowInk == false)
                    {
                        fullScreenWindow.IsShowInk = true;
                        fullScreenWindow.ShowInk();
                        fullScreenWindow.LoadNoteInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;

                    }
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "BigEraser")
            {
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

              if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = true;
                }

                // EraseByStroke removes each stroke the eraser touches as a whole.
                MyInkCanvasEditingMode = InkCanvasEditingMode.EraseByStroke;
                fullScreenWindow.ActiveTool = Zoom.ToolType.Eraser;  

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;

                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);
                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);
                    UpdateCanvasSize();

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = false;

                    if (fullScreenWindow.IsShowInk == false)
                    {
                        fullScreenWindow.IsShowInk = true;
                        fullScreenWindow.ShowInk();
                        fullScreenWindow.LoadNoteInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    }
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "SmallEraser")
            {
              StraightLineInkCanvas.IsUsingPen = false;
              StraightLineInkCanvas.IsUsingHighlighter = false;

              if (fullScreenWindow != null)
                {
                    fullScreenWindow.IsWorkingOnInkPen = true;
                }

                // EraseByPoint removes only the touched part of a stroke and splits what remains
                // into separate strokes.
                MyInkCanvasEditingMode = InkCanvasEditingMode.EraseByPoint;
                fullScreenWindow.ActiveTool = Zoom.ToolType.Eraser;  

                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.IsHitTestVisible = true;

                    
                    Panel.SetZIndex(fullScreenWindow.FullScreenTextSelectCanvas, 1);
                    Panel.SetZIndex(fullScreenWindow.FullScreenBookmyInkCanvas, 9999);

                    fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    fullScreenWindow.FullScreenBookmyInkCanvas.ForceCursor = false;
                    UpdateCanvasSize();

                    if (fullScreenWindow.IsShowInk == false)
                    {
                        fullScreenWindow.IsShowInk = true;
                        fullScreenWindow.ShowInk();
                        fullScreenWindow.LoadNoteInk();

                        fullScreenWindow.FullScreenBookmyInkCanvas.Select(null, null);
                        fullScreenWindow.FullScreenBookmyInkCanvas.EditingMode = MyInkCanvasEditingMode;
                    }
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "PenBlack")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // The pen colour branches change the shared object's colour and assign it to
                    // the canvas. Strokes already drawn keep their own attributes.
                    PenAttributes.Color = Colors.Black;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "PenGreen")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    PenAttributes.Color = Colors.Green;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "PenRed")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    PenAttributes.Color = Colors.Red;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "SmallPen")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // Pen tips are always square: 1 for small, 3 for medium and 5 for big.
                    PenAttributes.Width = 1;
                    PenAttributes.Height = 1;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }


            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "MediumPen")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    PenAttributes.Width = 3;
                    PenAttributes.Height = 3;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "BigPen")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    PenAttributes.Width = 5;
                    PenAttributes.Height = 5;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = PenAttributes;
                }
            }

            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "HighlighterYellow")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // All three highlighter colours use alpha 128. Yellow is written out as RGB,
                    // and green and red take their RGB values from the named WPF colours.
                    HighLightAttributes.Color = Color.FromArgb(128, 255, 255, 0);
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "HighlighterGreen")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // Keeps the RGB of Colors.Green but replaces its full alpha with 128, the same
                    // transparency as the yellow default.
                    HighLightAttributes.Color = Color.FromArgb(128, Colors.Green.R, Colors.Green.G, Colors.Green.B);
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "HighlighterRed")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    HighLightAttributes.Color = Color.FromArgb(128, Colors.Red.R, Colors.Red.G, Colors.Red.B);
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "SmallHighlighter")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // Highlighter tips are taller than wide: small 5 by 8, medium 6 by 16, big 10
                    // by 24.
                    HighLightAttributes.Width = 5;
                    HighLightAttributes.Height = 8;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }


            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "MediumHighlighter")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    HighLightAttributes.Width = 6;
                    HighLightAttributes.Height = 16;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "BigHighlighter")
            {
                if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    HighLightAttributes.Width = 10;
                    HighLightAttributes.Height = 24;
                    fullScreenWindow.FullScreenBookmyInkCanvas.DefaultDrawingAttributes = HighLightAttributes;
                }
            }

            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "StraightHighlighter")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    // The straight-line flags are static on StraightLineInkCanvas, and the Loaded
                    // handler reads them to restore the popup's radio buttons. This branch sets
                    // the flag only when a window and its canvas exist.
                    StraightLineInkCanvas.IsStraightHighlighter = true;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "FreeHandHighlighter")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    StraightLineInkCanvas.IsStraightHighlighter = false;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "StraightPen")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    StraightLineInkCanvas.IsStraightPen = true;
                }
            }
            else if (((RadioButton)sender).Tag != null && ((RadioButton)sender).Tag.ToString() == "FreeHandPen")
            {
                if (fullScreenWindow != null && fullScreenWindow.FullScreenBookmyInkCanvas != null)
                {
                    StraightLineInkCanvas.IsStraightPen = false;
                }
            }

            // Marking the event handled stops the Checked event from bubbling past this toolbar.
            e.Handled = true;
        }


        /// <summary>
        /// Sizes the book canvas to the rendered size of the current page image, selected by
        /// SelectedImageIndex from imgList. For example, an image rendered at 800 by 1130 gives a
        /// canvas of 800 by 1130. Before layout, RenderSize is 0 by 0, and then the canvas keeps
        /// its previous size. Each dimension is checked on its own, so a valid height is applied
        /// even when the width isn't.
        /// </summary>
        public void UpdateCanvasSize()
        {
            if (fullScreenWindow.FullScreenBookmyInkCanvas != null)
            {
                int index = fullScreenWindow.SelectedImageIndex;
                double width = fullScreenWindow.imgList[index].RenderSize.Width;
                double height = fullScreenWindow.imgList[index].RenderSize.Height;

                if (height > 0 && !double.IsNaN(height))
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.Height = height;
                }

                if (width > 0 && !double.IsNaN(width))
                {
                    fullScreenWindow.FullScreenBookmyInkCanvas.Width = width;
                }
            }
        }

        /// <summary>
        /// Shows the hover overlay named "TopImage" plus the Tag; for example, Tag "Pen" looks up
        /// "TopImagePen". The overlay goes to full opacity only when the button isn't checked.
        /// Hovering Exit also performs the same main-window update as the Exit branch of OnChecked.
        /// </summary>
        private void RadioButton_MouseEnter(object sender, MouseEventArgs e)
        {
            RadioButton control = sender as RadioButton;
            if (control != null)
            {
                FrameworkElement topImage = (FrameworkElement)control.FindName("TopImage" + control.Tag.ToString());

                if (topImage != null)
                {
                    if (control.IsChecked == false)
                    {
                        topImage.Opacity = 1;
                    }
                }
                if (control.Tag != null && control.Tag.ToString() == "Exit")
                {
                  if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                  {
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                      (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = fullScreenWindow.IsShowInk;
                      (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, false);
                    }
                  }
                }

            }
            e.Handled = true;
        }

        /// <summary>
        /// Hides the hover overlay whether or not the button is checked.
        /// </summary>
        private void RadioButton_MouseLeave(object sender, MouseEventArgs e)
        {
            RadioButton control = sender as RadioButton;
            if (control != null)
            {
                FrameworkElement topImage = (FrameworkElement)control.FindName("TopImage" + control.Tag.ToString());
                if (topImage != null)
                    topImage.Opacity = 0;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Runs before the radio button handles the press. Pressing a button that is already
        /// checked switches to Selector and swallows the press, so a second click on the active
        /// tool turns it off. Pressing an unchecked button goes through as normal.
        /// </summary>
        private void RadioButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton control = sender as RadioButton;
            if (control != null)
            {
                if (control.IsChecked == true)
                {
                    btSelector.IsChecked = true;
                    e.Handled = true;
                }

            }
        }
     
    }
}
