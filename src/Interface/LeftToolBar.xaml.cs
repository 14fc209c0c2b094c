/*
 * Runs the left-hand tool palette of the book viewer. Radio buttons carry Tag strings, and the
 * shared OnChecked handler turns each choice into static state: ActiveTool,
 * MyInkCanvasEditingMode, the pen and highlighter DrawingAttributes, the note font settings and
 * the StraightLineInkCanvas flags. It also sets the visibility, hit testing, z-order and cursors
 * of the main window's book control layers. The pen, highlighter and text buttons each own a
 * settings panel that opens when the button is checked or clicked and closes when it is unchecked
 * or focus leaves. UpdateDrawingAttributes sizes the ink and note canvases to the current page,
 * and mouse presses on the toolbar hand keyboard focus back to the book control. Construction runs
 * InitializeComponent, then InitializeAttributes, and Loaded then checks the default buttons.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using SyleVia.Zoom;

namespace SyleVia.Interface
{
    /// <summary>
    /// Interaction logic for LeftToolBar.xaml
    /// </summary>
    public partial class LeftToolBar : System.Windows.Controls.UserControl
    {
        #region Variables

        /// <summary>
        /// Shared highlighter stroke settings. InitializeAttributes builds a new object whenever a
        /// LeftToolBar is constructed, and OnChecked's colour and size options then change that
        /// same object in place. Because the field is static, constructing a second toolbar
        /// replaces the object the first one set up.
        /// </summary>
        public static DrawingAttributes HighLightAttributes;

        /// <summary>
        /// Shared pen stroke settings, created red, 1 by 1, with a rectangular tip. The PenBlack,
        /// PenGreen, PenRed, SmallPen, MediumPen and BigPen options change this object and then
        /// assign it as the ink canvas default.
        /// </summary>
        public static DrawingAttributes PenAttributes;

        /// <summary>
        /// أداة رسم الخطوط و التأشير لاستخدامها في أداة الرسم
        /// </summary>
        public static InkCanvasEditingMode MyInkCanvasEditingMode = InkCanvasEditingMode.None;

        /// <summary>
        /// حجم نص الملاحظات
        /// </summary>
        public static double NoteFontSize = 12;

        /// <summary>
        /// لون نص الملاحظات
        /// </summary>
        public static Brush NoteFontForeground = Brushes.Black;

        /// <summary>
        /// الأداة النشطة حاليا
        /// </summary>
        public static ToolType ActiveTool = ToolType.None;
        #endregion

        #region Constructors
        /// <summary>
        /// Connects the code-behind to its markup and attaches the settings-panel handlers. In the
        /// designer it returns before InitializeComponent, so no named child exists there and none
        /// of the handlers below is attached.
        /// </summary>
        public LeftToolBar()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) // ولا داعي لاستدعاء والتوابع المضمنة بها InitializeComponent التأكد من عدم وجود أخطاء في  الموجود بعد هذا القسم عند فتح مشروع الواجهة التي كنت تعمل عليها DataBinding عدم استدعاء  الحاوية المسؤولة عن الدفع باتجاه أخطاء عند عدم وجود وثيقة مفتوحة X + F7 قسم MainWindow عندما نقوم بفتح مشروع الواجهة باستخدام
            {
                return;
            }
            // InitializeComponent creates btPen, PenSetup and the other named elements, so it must
            // run before any handler is attached to them and before Loaded touches them.
            InitializeComponent();
            // Builds the default pen and highlighter attributes here, so they exist before Loaded
            // checks the default buttons and OnChecked starts changing them.
            InitializeAttributes();
            #region Events
            // The default tool and option choices are applied on Loaded, after the control has
            // joined the visual tree, rather than during construction.
            this.Loaded += LeftToolBar_Loaded;
            // The pen, highlighter and text buttons share one pattern. Checked opens the tool's
            // settings panel, and Unchecked or the button's LostFocus closes it. Click reopens it
            // if the button is still checked, and the panel's own GotFocus and LostFocus keep it
            // open only while focus is inside it.
            this.btPen.Checked += btPen_Checked;
            this.btPen.Unchecked += btPen_Unchecked;
            this.btPen.Click += btPen_Click;
            this.btPen.LostFocus += btPen_LostFocus;
            this.PenSetup.GotFocus += PenSetup_GotFocus;
            this.PenSetup.LostFocus += PenSetup_LostFocus;
            this.btHighlighter.Checked += btHighlighter_Checked;
            this.btHighlighter.Unchecked += btHighlighter_Unchecked;
            this.btHighlighter.Click += btHighlighter_Click;
            this.btHighlighter.LostFocus += btHighlighter_LostFocus;
            this.HighlighterSetup.GotFocus += HighlighterSetup_GotFocus;
            this.HighlighterSetup.LostFocus += HighlighterSetup_LostFocus;
            this.btText.Checked += btText_Checked;
            this.btText.Unchecked += btText_Unchecked;
            this.btText.Click += btText_Click;
            this.btText.LostFocus += btText_LostFocus;
            this.TextSetup.GotFocus += TextSetup_GotFocus;
            this.TextSetup.LostFocus += TextSetup_LostFocus;
            #endregion
        }

        /// <summary>
        /// Puts the palette in its starting state: selector tool, small red pen, medium yellow
        /// highlighter and black note text at the middle size. Setting IsChecked to true raises
        /// each button's Checked event, so any handlers attached in markup run in this order.
        /// </summary>
        private void LeftToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            btSelector.IsChecked = true;
            // These defaults match what InitializeAttributes gives the shared attributes (pen red
            // and 1 by 1, highlighter yellow at alpha 128 and 16 by 16) and NoteFontSize 12.
            // Changing one side without the other makes the checked buttons disagree with the
            // strokes drawn.
            btPenRed.IsChecked = true;
            btSmallPen.IsChecked = true;
            btHighlighterYellow.IsChecked = true;
            btMediumHighlighter.IsChecked = true;
            btTextBlack.IsChecked = true;
            btSizeAA.IsChecked = true;
            // Clears both drawing flags, so the straight-line canvas starts with neither pen nor
            // highlighter in use, which matches the selector tool checked above.
            StraightLineInkCanvas.IsUsingPen = false;
            StraightLineInkCanvas.IsUsingHighlighter = false;
            // The straight and free-hand buttons are set from the flags already stored on
            // StraightLineInkCanvas rather than from a fixed default, so the shape mode kept there
            // is what the palette shows.
            if (StraightLineInkCanvas.IsStraightHighlighter)
            {
                btStraightHighlighter.IsChecked = true;
            }
            else
            {
                btFreeHandHighlighter.IsChecked = true;
            }
            if (StraightLineInkCanvas.IsStraightPen)
            {
                btStraightPen.IsChecked = true;
            }
            else
            {
                btFreeHandPen.IsChecked = true;
            }
            // Subscribes only once the control has loaded, so mouse presses are redirected to the
            // book control only after the palette exists on screen.
            this.PreviewMouseDown += LeftToolBar_PreviewMouseDown;
        }

        /// <summary>
        /// Moves keyboard focus back to the book control whenever a mouse button goes down on the
        /// toolbar, so clicking a tool does not leave keyboard focus sitting on a toolbar button.
        /// </summary>
        private void LeftToolBar_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //If mouse is not over me then return.
            if (!IsMouseOver)
            {
                return;
            }
            // Tells mainWindow that key handling targets the book control, and clears its
            // IsFirstTimeKeyDown flag.
            mainWindow.KeyFocus = FocusTarget.BookControl;
            mainWindow.IsFirstTimeKeyDown = false;
            // Focus is cleared before it is moved. If the book control is not available, keyboard
            // focus stays cleared instead of remaining on the toolbar.
            Keyboard.ClearFocus();
            Keyboard.Focus(null);
            // Both allControls and bookControl must exist before focus can be given to the book
            // control; otherwise the method ends with nothing focused.
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null)
            {
                Keyboard.Focus((Application.Current.MainWindow as mainWindow).allControls.bookControl);
            }
        }

        #endregion
        /// <summary>
        /// Creates new pen and highlighter attribute objects with fixed defaults. Pressure is
        /// ignored, so stroke width stays constant, the tip is a rectangle, and FitToCurve smooths
        /// each stroke with Bezier fitting.
        /// </summary>
        private void InitializeAttributes()
        {
            PenAttributes = new DrawingAttributes();
            PenAttributes.Color = Colors.Red;
            PenAttributes.IgnorePressure = true;
            PenAttributes.StylusTip = StylusTip.Rectangle;
            // A 1 by 1 tip is the size the SmallPen option selects, and Loaded checks that option
            // by default.
            PenAttributes.Height = 1;
            PenAttributes.Width = 1;
            PenAttributes.IsHighlighter = false;
            PenAttributes.FitToCurve = true;

            HighLightAttributes = new DrawingAttributes();
            // ARGB 128,255,255,0 is yellow at alpha 128 of 255, about half opaque, so page content
            // shows through the stroke.
            HighLightAttributes.Color = Color.FromArgb(128, 255, 255, 0);//Colors.Yellow
            HighLightAttributes.IgnorePressure = true;
            HighLightAttributes.StylusTip = StylusTip.Rectangle;
            // A 16 by 16 tip is the size MediumHighlighter selects, the highlighter size Loaded
            // checks by default.
            HighLightAttributes.Height = 16;
            HighLightAttributes.Width = 16;
            HighLightAttributes.IsHighlighter = false;
            HighLightAttributes.FitToCurve = true;
        }
        /// <summary>
        /// Adds nothing beyond the base template handling.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        #region Event Handlers

        /// <summary>
        /// For a click that checks the button, Checked fires before Click, so the panel is already
        /// open by then. This only matters for clicks on a button that was already checked, for
        /// example after losing focus closed the panel.
        /// </summary>
        private void btText_Click(object sender, RoutedEventArgs e)
        {
            if (btText.IsChecked == true)
            {
                if (TextSetup.IsOpen == false)
                {
                    TextSetup.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Closes the text panel when focus leaves the button. If focus moves into the panel
        /// itself, TextSetup_GotFocus opens it again.
        /// </summary>
        private void btText_LostFocus(object sender, RoutedEventArgs e)
        {
            TextSetup.IsOpen = false;
        }

        /// <summary>
        /// Unchecking the text tool, for example by choosing another tool, always closes its panel.
        /// </summary>
        private void btText_Unchecked(object sender, RoutedEventArgs e)
        {
            TextSetup.IsOpen = false;
        }

        /// <summary>
        /// Opens the text settings whenever the text tool becomes checked, including when IsChecked
        /// is set from code.
        /// </summary>
        private void btText_Checked(object sender, RoutedEventArgs e)
        {
            TextSetup.IsOpen = true;
        }

        /// <summary>
        /// Closes the panel once focus leaves it. A GotFocus from another element inside the panel
        /// opens it again.
        /// </summary>
        private void TextSetup_LostFocus(object sender, RoutedEventArgs e)
        {
            TextSetup.IsOpen = false;
        }

        /// <summary>
        /// Keeps the panel open while any element inside it holds focus, because GotFocus bubbles
        /// up from the panel's children.
        /// </summary>
        private void TextSetup_GotFocus(object sender, RoutedEventArgs e)
        {
            TextSetup.IsOpen = true;
        }

        /// <summary>
        /// Pen panel counterpart of the text panel's LostFocus handling: the panel closes when
        /// focus leaves it.
        /// </summary>
        private void PenSetup_LostFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        /// <summary>
        /// Reopens the pen panel when focus lands inside it, undoing the close done by
        /// btPen_LostFocus when focus moves from the button into the panel.
        /// </summary>
        private void PenSetup_GotFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = true;
        }

        /// <summary>
        /// Reopens the pen panel when the already-checked pen button is clicked again. A click that
        /// checks the button has already opened it through btPen_Checked.
        /// </summary>
        private void btPen_Click(object sender, RoutedEventArgs e)
        {
            if (btPen.IsChecked == true)
            {
                if (PenSetup.IsOpen == false)
                {
                    PenSetup.IsOpen = true;
                }
            }


        }

        /// <summary>
        /// Focus leaving the pen button closes its panel, unless focus moved into the panel and
        /// PenSetup_GotFocus reopens it.
        /// </summary>
        private void btPen_LostFocus(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        /// <summary>
        /// Unchecking the pen, for example by choosing another tool, closes its panel.
        /// </summary>
        private void btPen_Unchecked(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = false;
        }

        /// <summary>
        /// Opens the pen panel whenever the pen button becomes checked, including when IsChecked is
        /// set from code.
        /// </summary>
        private void btPen_Checked(object sender, RoutedEventArgs e)
        {
            PenSetup.IsOpen = true;
        }

        /// <summary>
        /// Highlighter panel counterpart of the pen panel handling: the panel closes when focus
        /// leaves it.
        /// </summary>
        private void HighlighterSetup_LostFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        /// <summary>
        /// Reopens the highlighter panel when focus moves inside it after the button's LostFocus
        /// closed it.
        /// </summary>
        private void HighlighterSetup_GotFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = true;
        }

        /// <summary>
        /// Reopens the highlighter panel when the already-checked highlighter button is clicked
        /// again.
        /// </summary>
        private void btHighlighter_Click(object sender, RoutedEventArgs e)
        {
            if (btHighlighter.IsChecked == true)
            {
                if (HighlighterSetup.IsOpen == false)
                {
                    HighlighterSetup.IsOpen = true;
                }
            }

        }

        /// <summary>
        /// Focus leaving the highlighter button closes its panel, unless focus moves into the
        /// panel.
        /// </summary>
        private void btHighlighter_LostFocus(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        /// <summary>
        /// Unchecking the highlighter closes its panel.
        /// </summary>
        private void btHighlighter_Unchecked(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = false;
        }

        /// <summary>
        /// Opens the highlighter panel whenever the highlighter button becomes checked.
        /// </summary>
        private void btHighlighter_Checked(object sender, RoutedEventArgs e)
        {
            HighlighterSetup.IsOpen = true;
        }

        /// <summary>
        /// Shared Checked handler for the palette's radio buttons. The button's Tag string picks
        /// the branch, compared exactly and case-sensitively, so a Tag matching no literal below
        /// only sets e.Handled. Tool tags set ActiveTool, MyInkCanvasEditingMode and the book
        /// control's layers. Option tags only change colours, sizes, note font or the straight-line
        /// flags.
        /// </summary>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Starts true and turns false when allControls, bookControl, ew4r324dsfsd or
            // gfhgf5645654fghgf is missing. The steps that resize or reconfigure canvases test
            // this flag, while the steps that hide layers test only the controls they touch.
            bool IsMainWindowAvailable = true;

            // Returns without handling the event or changing anything when there is no
            // application, no main window, or the main window is not a mainWindow. Passing this
            // check makes every later "as mainWindow" cast in this handler non-null.
            if (Application.Current == null || Application.Current.MainWindow == null || !(Application.Current.MainWindow is mainWindow))
            {
                return;
            }
            if ((Application.Current.MainWindow as mainWindow).allControls == null || (Application.Current.MainWindow as mainWindow).allControls.bookControl == null || (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd == null || (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                IsMainWindowAvailable = false;
            }

            if (rb != null && rb.Tag != null)
            {
                #region Selector
                // Selector is handled before the check that follows it, so that check never blocks
                // it. It turns drawing off, hides text selection and search highlights, optionally
                // raises the note layer, resets cursors and returns.
                if (rb.Tag != null && rb.Tag.ToString() == "Selector")
                {
                    // Only the Pen branch sets IsUsingPen to true and only the HighLighter branch
                    // sets IsUsingHighlighter to true. Every other tool branch clears both, and
                    // option tags leave them as they are.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    ActiveTool = ToolType.Selector;
                    // Collapsed removes the text-selection layer from layout, while the
                    // search-highlight layer is only Hidden and keeps its layout space. Neither
                    // layer takes mouse input after this.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    // Notes are brought to the front only when
                    // ew4r324dsfsd.dfg435fgddfg45754dfg343 is true and the zoom control's
                    // ShowNoteButton is checked. Otherwise NoteCanvas keeps whatever state the
                    // previous tool left.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.dfg435fgddfg45754dfg343 == true)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.ShowNoteButton.IsChecked == true)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = true;
                            // ZIndex 10001 puts the note layer above siblings with lower values.
                            // The ink canvas stops taking hits, so clicks reach the notes instead
                            // of the ink.
                            Panel.SetZIndex((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas, 10001);
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                        }
                        
                    }
                    // Select(null, null) leaves no strokes or elements selected, so selection
                    // handles from the previous tool disappear. The arrow cursor is then set
                    // without being forced over the cursors of child elements.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Cursor = Cursors.Arrow;
                    }
                    // The zoom control also gets the arrow, so no tool cursor remains over the
                    // page area.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.Cursor = Cursors.Arrow;
                    }
                    // Mouse.SetCursor changes the cursor at once instead of waiting for the next
                    // mouse move to query each element's Cursor.
                    Mouse.SetCursor(Cursors.Arrow);
                    // Marks the event handled before the early return, because that return skips
                    // the common e.Handled at the end.
                    e.Handled = true;
                    return;
                }
                #endregion
                else
                {
                    // Every tag other than Selector, tools and options alike, is dropped when
                    // ew4r324dsfsd exists and either dgf43543fdgfdf or dfg435fdgdf43 is true, or
                    // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false. In that case the
                    // button still shows as checked but no state changes. When ew4r324dsfsd is
                    // null this check is skipped and the branches below run.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.dfg435fdgdf43 || ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false))
                        {
                            // Handling the event here stops it from routing further, even though
                            // nothing was applied.
                            e.Handled = true;
                            return;
                        }
                    }
                }
                #region Point Selector
                // Point selection puts the ink canvas in Select mode, so existing strokes can be
                // picked, moved and resized. The note layer stays visible but lets clicks through
                // to the ink.
                if (rb.Tag != null && rb.Tag.ToString() == "PointSelector")
                {
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.Select;
                    ActiveTool = ToolType.PointSelector;
                    // Each drawing or navigation tool starts by hiding the text-selection and
                    // search-highlight layers and turning off their hit testing, the same way the
                    // selector does.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    // CheckShowNoteButton and UpdateDrawingAttributes run only when the
                    // main-window check above passed, so the canvases are resized to the current
                    // page before the ink canvas is switched to the new mode.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }
                    // The ink canvas becomes visible and hit-testable with the stored Select mode,
                    // and the note layer is shown but does not take input.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                    }
                }
                #endregion
                #region Text Selector
                else if (rb.Tag != null && rb.Tag.ToString() == "TextSelector")
                {
                    // Text selection sizes TextSelectCanvas to the current page, shows it with an
                    // I-beam cursor and lifts it above the note layer. Drawing is turned off so
                    // dragging selects text.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    ActiveTool = ToolType.TextSelector;
                    // igosooerweoowg.Count > 0 only shows that the list is not empty. slsooejgoemg
                    // must also be a valid index into it.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg.Count > 0)
                    {
                        // Takes the size from the current page's RenderSize. For example, a page
                        // rendered at 600 by 800 gives a 600 by 800 text-selection canvas.
                        int pageNumber = (Application.Current.MainWindow as mainWindow).allControls.bookControl.slsooejgoemg;
                        double width = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[pageNumber].RenderSize.Width;
                        double height = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[pageNumber].RenderSize.Height;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Cursor = Cursors.IBeam;
                        // 10001 here, against the 10000 given to NoteCanvas below, keeps the
                        // text-selection layer above the notes.
                        Panel.SetZIndex((Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas, 10001);
                        // A size of zero, which RenderSize reports before the page has been laid
                        // out, is skipped. The canvas then keeps its previous Height instead of
                        // shrinking to nothing.
                        if (height > 0)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Height = height;
                        }
                        // Width follows the same rule: only a positive page width replaces the
                        // canvas width.
                        if (width > 0)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Width = width;
                        }

                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null)
                        {
                            // ActualHeight and ActualWidth come from the last layout pass. Right
                            // after Height and Width are assigned they can still hold the earlier
                            // size, and those values are what the call below receives, with -1 as
                            // its first argument.
                            double Height = (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.ActualHeight;
                            double Width = (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.ActualWidth;
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.sdfhjsu3429ui23ujdfij92rudsf(-1, Height, Width);
                        }
                        // The note layer goes below the text layer and stops taking input. The ink
                        // canvas loses its selection, is set to None mode and stops taking hits,
                        // so a drag selects text instead of drawing.
                        Panel.SetZIndex((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas, 10000);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "Pen")
                {
                    // Pen tells StraightLineInkCanvas that the pen is in use, opens the pen panel,
                    // and gives the ink canvas Ink mode with PenAttributes and a forced pen
                    // cursor.
                    StraightLineInkCanvas.IsUsingPen = true;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    // Opens the pen panel from this branch as well, so selecting a button tagged
                    // Pen shows the pen options even if its Checked handler is not btPen_Checked.
                    PenSetup.IsOpen = true;
                    // Ink mode is stored here and pushed to the ink canvas below, only when the
                    // main-window check passed.
                    MyInkCanvasEditingMode = InkCanvasEditingMode.Ink;
                    ActiveTool = ToolType.Pen;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }
                    ActiveTool = ToolType.Pen;
                    // Resizes the canvases, then switches the ink canvas to Ink mode with
                    // PenAttributes. ForceCursor makes the Pen cursor win over cursors requested
                    // by elements inside the canvas. The note layer stays visible but lets strokes
                    // through.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        UpdateDrawingAttributes();
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Cursor = Cursors.Pen;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "HighLighter")
                {
                    // Highlighter uses the same layer setup as the pen, but with
                    // HighLightAttributes and the IsUsingHighlighter flag.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = true;
                    // Highlighting also uses Ink mode. Only the attributes and the
                    // StraightLineInkCanvas flag tell it apart from the pen.
                    MyInkCanvasEditingMode = InkCanvasEditingMode.Ink;
                    ActiveTool = ToolType.HighLighter;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }
                    ActiveTool = ToolType.HighLighter;
                    // DefaultDrawingAttributes is assigned before UpdateDrawingAttributes runs.
                    // That call changes only the canvases' Height and Width, so the order does not
                    // affect the attributes. ForceCursor is off, so the ink canvas shows its own
                    // cursor instead of the pen cursor the pen tool forced.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        UpdateDrawingAttributes();
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "Text")
                {
                    // Text notes turn ink drawing off and let NoteCanvas take the clicks. The ink
                    // canvas stays visible, with no selection and no hit testing, so existing
                    // strokes stay on screen under the notes.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    ActiveTool = ToolType.Text;
                    // Opens the text settings panel so the note size and colour can be chosen
                    // right away.
                    TextSetup.IsOpen = true;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }

                    // The note layer is made hit-testable only when the main-window check passed.
                    // Otherwise notes keep their previous input state.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Cursor = Cursors.Arrow;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                    }
                }
                #endregion
                #region Camera
                else if (rb.Tag != null && rb.Tag.ToString() == "Camera")
                {
                    // The snapshot tool calls mainWindow.OpenRightTab(false), stops the ink and
                    // note layers from taking input, selects the snapshots tab and loads the
                    // preloaded snapshots.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    ActiveTool = ToolType.Snapshot;
                    (Application.Current.MainWindow as mainWindow).OpenRightTab(false);
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null)
                    {
                        // Hit testing is turned off only on layers that are visible, because a
                        // collapsed or hidden element takes no mouse input anyway.
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                        }
                    }

                    // Looks up the tab control by name in the main window's name scope. If it is
                    // absent the handler returns here, without selecting a tab, loading snapshots
                    // or marking the event handled.
                    TabControl myTabControl = Application.Current.MainWindow.FindName("RightTopTabControl") as TabControl;
                    if (myTabControl == null)
                    {
                        return;
                    }
                    // Picks the first tab whose TextBlock header text equals the localized
                    // Strings.Snapshots, so the match follows the current UI language. Tabs with
                    // any other kind of header are skipped.
                    foreach (TabItem titem in myTabControl.Items)
                    {
                        if (titem.Header is TextBlock)
                        {
                            TextBlock textBlock = titem.Header as TextBlock;
                            if (textBlock.Text != null && textBlock.Text == Strings.Snapshots)
                            {
                                myTabControl.SelectedItem = titem;
                                break;
                            }
                        }
                    }
                    // Preloaded snapshots are loaded only when mySnapShots exists.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.LoadPreLoadedSnapShots();
                    }
                }
                #endregion
                #region ImageMarkup BigEraser
                else if (rb.Tag != null && rb.Tag.ToString() == "BigEraser")
                {
                    // The whole-stroke eraser uses EraseByStroke, which removes any stroke the
                    // eraser touches.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.EraseByStroke;
                    ActiveTool = ToolType.Eraser;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }
                    // The ink canvas must be visible and hit-testable for erasing to reach the
                    // strokes. With ForceCursor off, InkCanvas shows the cursor of its own erase
                    // mode.
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                    }
                }
                #endregion
                #region ImageMarkup SmallEraser
                else if (rb.Tag != null && rb.Tag.ToString() == "SmallEraser")
                {
                    // The point eraser uses EraseByPoint, which removes only the touched part of a
                    // stroke and can split it in two. Both erasers set ActiveTool to Eraser, so
                    // MyInkCanvasEditingMode is what tells them apart.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.EraseByPoint;
                    ActiveTool = ToolType.Eraser;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.CheckShowNoteButton();
                        UpdateDrawingAttributes();
                    }
                    if (IsMainWindowAvailable && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.EditingMode = MyInkCanvasEditingMode;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        UpdateDrawingAttributes();
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = true;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility = Visibility.Visible;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                    }
                }
                #endregion
                #region ZoomPlus
                else if (rb.Tag != null && rb.Tag.ToString() == "ZoomPlus")
                {
                    // Zoom-in turns drawing and text selection off and makes the ink and note
                    // layers stop taking clicks. ActiveTool is set last, after the layers are
                    // adjusted.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }

                    // Both canvases must exist; a visible ink canvas also loses its selection and
                    // forced cursor.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        }
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                        }
                    }
                    ActiveTool = ToolType.ZoomPlus;
                }
                #endregion
                #region ZoomLens
                else if (rb.Tag != null && rb.Tag.ToString() == "ZoomLens")
                {
                    // The zoom lens gets the same layer handling as zoom-in, and the zoom
                    // percentage label is refreshed as well.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        }
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                        }
                    }
                    // The label shows ZmRate rounded with Math.Round's default rule, which rounds
                    // halves to even. For example, 137.6 gives "138%" and 136.5 gives "136%".
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.srwerwerewre.updateText(System.Math.Round((Application.Current.MainWindow as mainWindow).allControls.bookControl.myZoom.ZmRate).ToString() + "%");
                    }
                    ActiveTool = ToolType.ZoomLens;
                }
                #endregion
                #region Pan
                else if (rb.Tag != null && rb.Tag.ToString() == "Pan")
                {
                    // Pan gets the same layer handling as the zoom tools, with no label update.
                    // ActiveTool is set first here.
                    StraightLineInkCanvas.IsUsingPen = false;
                    StraightLineInkCanvas.IsUsingHighlighter = false;
                    MyInkCanvasEditingMode = InkCanvasEditingMode.None;
                    ActiveTool = ToolType.Pan;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.Visibility = Visibility.Collapsed;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.TextSelectCanvas.IsHitTestVisible = false;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.Visibility = Visibility.Hidden;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.SearchHighlightCanvas.IsHitTestVisible = false;
                    }
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Select(null, null);
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.IsHitTestVisible = false;
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.ForceCursor = false;
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Visibility == Visibility.Visible)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.IsHitTestVisible = false;
                        }
                    }
                }
                #endregion

                #region PenBlack PenGreen PenRed SmallPen MediumPen BigPen
                else if (rb.Tag != null && rb.Tag.ToString() == "PenBlack")
                {
                    // Pen colour options change PenAttributes in place and assign it as the ink
                    // canvas default. They do nothing when the book control or its ink canvas is
                    // missing, and the stored colour then stays as it was.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        PenAttributes.Color = Colors.Black;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "PenGreen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Colors.Green is 0,128,0 at full alpha, the standard named green rather
                        // than pure 0,255,0.
                        PenAttributes.Color = Colors.Green;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "PenRed")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Red matches the default InitializeAttributes gives the pen.
                        PenAttributes.Color = Colors.Red;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "SmallPen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Pen sizes are square tips: 1 unit for SmallPen, 3 for MediumPen and 5
                        // for BigPen, both wide and high.
                        PenAttributes.Width = 1;
                        PenAttributes.Height = 1;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "MediumPen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // MediumPen gives a 3 by 3 tip.
                        PenAttributes.Width = 3;
                        PenAttributes.Height = 3;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "BigPen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // BigPen gives a 5 by 5 tip.
                        PenAttributes.Width = 5;
                        PenAttributes.Height = 5;
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = PenAttributes;
                    }
                }
                #endregion
                #region Highlighter
                else if (rb.Tag != null && rb.Tag.ToString() == "HighlighterYellow")
                {
                    // Highlighter colours keep alpha 128 and change only the RGB channels, so
                    // every highlighter colour stays about half transparent.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Yellow uses the same 128,255,255,0 value that InitializeAttributes sets.
                        HighLightAttributes.Color = Color.FromArgb(128, 255, 255, 0);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "HighlighterGreen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Colors.Green is 0,128,0, so this gives ARGB 128,0,128,0.
                        HighLightAttributes.Color = Color.FromArgb(128, Colors.Green.R, Colors.Green.G, Colors.Green.B);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "HighlighterRed")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        // Colors.Red is 255,0,0, so this gives ARGB 128,255,0,0.
                        HighLightAttributes.Color = Color.FromArgb(128, Colors.Red.R, Colors.Red.G, Colors.Red.B);
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "SmallHighlighter")
                {
                    // Highlighter size options set square tips: 8 for small, 16 for medium and 24
                    // for big. Each then assigns HighLightAttributes as the ink canvas default.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        double dist = 0;
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null)
                        {
                            dist = (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                        }
                        dist %= 180;
                        if (dist == 0)
                        {
                            HighLightAttributes.Width = 8;
                            HighLightAttributes.Height = 8;
                        }
                        else
                        {
                            HighLightAttributes.Width = 8;
                            HighLightAttributes.Height = 8;
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "MediumHighlighter")
                {
                    // MediumHighlighter sets a 16 by 16 tip, the default size.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        double dist = 0;
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null)
                        {
                            dist = (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                        }
                        dist %= 180;
                        if (dist == 0)
                        {
                            HighLightAttributes.Width = 16;
                            HighLightAttributes.Height = 16;
                        }
                        else
                        {
                            HighLightAttributes.Width = 16;
                            HighLightAttributes.Height = 16;
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "BigHighlighter")
                {
                    // BigHighlighter sets a 24 by 24 tip.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        double dist = 0;
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd != null)
                        {
                            dist = (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                        }
                        dist %= 180;
                        if (dist == 0)
                        {
                            HighLightAttributes.Width = 24;
                            HighLightAttributes.Height = 24;
                        }
                        else
                        {
                            HighLightAttributes.Width = 24;
                            HighLightAttributes.Height = 24;
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.DefaultDrawingAttributes = HighLightAttributes;
                    }
                }
                #endregion
                #region Text Editor
                else if (rb.Tag != null && rb.Tag.ToString() == "SizeAAA")
                {
                    // Note font sizes are only stored: SizeAAA gives 10, SizeAA gives 12 (the
                    // NoteFontSize default and the Loaded choice), and SizeA gives 14. The value
                    // changes only when the ink canvas exists.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontSize = 10.0;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "SizeAA")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontSize = 12;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "SizeA")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontSize = 14;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "TextBlack")
                {
                    // Note text colours are stored in NoteFontForeground as shared Brushes
                    // instances. This handler does not apply them to notes that already exist.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontForeground = Brushes.Black;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "TextGreen")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontForeground = Brushes.Green;
                    }
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "TextRed")
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null)
                    {
                        NoteFontForeground = Brushes.Red;
                    }
                }
                #endregion
                else if (rb.Tag != null && rb.Tag.ToString() == "StraightHighlighter")
                {
                    StraightLineInkCanvas.IsStraightHighlighter = true;
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "FreeHandHighlighter")
                {
                    StraightLineInkCanvas.IsStraightHighlighter = false;
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "StraightPen")
                {
                    StraightLineInkCanvas.IsStraightPen = true;
                }
                else if (rb.Tag != null && rb.Tag.ToString() == "FreeHandPen")
                {
                    StraightLineInkCanvas.IsStraightPen = false;
                }
            }
            // Every path that reaches the end marks the Checked event handled, so it does not
            // route further up the element tree.
            e.Handled = true;
        }

        /// <summary>
        /// Sizes ImageMarkupDrawingCanvas and NoteCanvas to the rendered size of the current page,
        /// so ink and notes line up with it. It is public and is also called from OnChecked, and it
        /// assumes Application.Current.MainWindow is a mainWindow.
        /// </summary>
        public void UpdateDrawingAttributes()
        {
            // Does nothing unless both canvases exist and the page list igosooerweoowg has at
            // least one entry.
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas != null && (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg.Count > 0)
            {
                // slsooejgoemg must be a valid index into igosooerweoowg; the Count check only
                // rules out an empty list.
                int pageNumber = (Application.Current.MainWindow as mainWindow).allControls.bookControl.slsooejgoemg;
                double width = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[pageNumber].RenderSize.Width;
                double height = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[pageNumber].RenderSize.Height;
                // When the current page has no usable size, for example 0 by 0 because it has not
                // been laid out yet, the method falls back to the first page in the list that
                // belongs to the same book and has a positive size.
                if (width == 0 || height == 0 || double.IsNaN(width) || double.IsNaN(height))
                {
                    for (int i = 0; i < (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg.Count; i++)
                    {
                        // A page is skipped when its Tag is missing, is not a TagInfo, or has a
                        // BookID different from ew4r324dsfsd.dsf3r3d. This branch relies on
                        // ew4r324dsfsd being set.
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].Tag == null)
                        {
                            continue;
                        }
                        TagInfo tagInfo = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].Tag as TagInfo;
                        if (tagInfo == null || tagInfo.BookID != (Application.Current.MainWindow as mainWindow).allControls.bookControl.ew4r324dsfsd.dsf3r3d)
                        {
                            continue;
                        }
                        // Both dimensions must be positive; a page with only one usable side is
                        // passed over.
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].RenderSize.Width <= 0)
                        {
                            continue;
                        }
                        if ((Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].RenderSize.Height <= 0)
                        {
                            continue;
                        }
                        // Example: the current page is 0 by 0, page 2 of the same book is 600 by
                        // 800 and page 3 is 800 by 1000. Page 2 is found first, so both canvases
                        // become 600 by 800.
                        width = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].RenderSize.Width;
                        height = (Application.Current.MainWindow as mainWindow).allControls.bookControl.igosooerweoowg[i].RenderSize.Height;
                        break;
                    }
                }
                // If no page qualifies, width and height keep the current page's zero or NaN, and
                // these checks leave the canvases at their previous size.
                if (height > 0 && double.IsNaN(height) == false)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Height = height;
                    (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Height = height;
                }
                // Width is checked on its own, so a valid width is applied even if the height is
                // not.
                if (width > 0 && double.IsNaN(width) == false)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.bookControl.ImageMarkupDrawingCanvas.Width = width;
                    (Application.Current.MainWindow as mainWindow).allControls.bookControl.NoteCanvas.Width = width;
                }
            }
        }

        /// <summary>
        /// Shows hover feedback through an overlay named "TopImage" followed by the button's Tag,
        /// for example "TopImagePen", found in the button's name scope. The sender must be a
        /// RadioButton with a non-null Tag.
        /// </summary>
        private void RadioButton_MouseEnter(object sender, MouseEventArgs e)
        {
            RadioButton ChangeColor = sender as RadioButton;
            if (ChangeColor != null)
            {
                // FindName returns null when no such name exists, and the cast passes that null
                // through to the check below.
                FrameworkElement fe = (FrameworkElement)ChangeColor.FindName("TopImage" + ChangeColor.Tag.ToString());
                if (fe != null)
                {
                    // IsChecked == false excludes both true and null, so the overlay is raised
                    // only on buttons that are plainly unchecked.
                    if (ChangeColor.IsChecked == false)//if it's not checked then change the color
                    {
                        fe.Opacity = 1;
                    }
                }
            }
            if (((RadioButton)sender).Tag != null)
            {
                // Hovering either zoom tool refreshes the zoom percentage label, in the same
                // rounded form OnChecked uses, for example "138%".
                if (((RadioButton)sender).Tag.ToString() == "ZoomPlus" || ((RadioButton)sender).Tag.ToString() == "ZoomLens")
                {
                    // The book control comes from allControls without checking allControls itself;
                    // only the book control and its members are checked before the label is
                    // updated.
                    SyleVia.Controls.BookControl bookControl = (Application.Current.MainWindow as mainWindow).allControls.bookControl;
                    if (bookControl != null && bookControl.ew4r324dsfsd != null && bookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        bookControl.myZoom.srwerwerewre.updateText(System.Math.Round(bookControl.myZoom.ZmRate).ToString() + "%");
                    }
                }
            }
            // Handling the event keeps the hover from routing on to parent elements.
            e.Handled = true;
        }

        /// <summary>
        /// Hides the overlay when the mouse leaves, checked or not. Since MouseEnter never raises
        /// it on a checked button, the overlay is seen only while hovering an unchecked one.
        /// </summary>
        private void RadioButton_MouseLeave(object sender, MouseEventArgs e)
        {
            RadioButton ChangeColor = sender as RadioButton;
            if (ChangeColor != null)
            {
                FrameworkElement fe = (FrameworkElement)ChangeColor.FindName("TopImage" + ChangeColor.Tag.ToString());
                if (fe != null)
                {
                    fe.Opacity = 0;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Pressing a radio button that is already checked switches back to the selector:
        /// ActiveTool becomes Selector and btSelector is checked. Without this, a checked
        /// RadioButton could not be turned off by clicking it again.
        /// </summary>
        private void RadioButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton clickedRadioButton = sender as RadioButton;
            if (clickedRadioButton != null)
            {
                if (clickedRadioButton.IsChecked == true)
                {
                    // ActiveTool is set before IsChecked, so Checked handlers raised by the next
                    // line already read Selector.
                    ActiveTool = ToolType.Selector;
                    btSelector.IsChecked = true;
                    // Handling the preview press stops it from reaching the button, so the button
                    // neither raises Click nor processes the press itself.
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
