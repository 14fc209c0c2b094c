/*
 * Turns a WPF ComboBox into an editable zoom-percentage box whose typed or picked value goes
 * through the ancestor Zoom's ComboBoxZoom, and the returned text becomes the shown text. Almost
 * every mouse, keyboard and selection handler first finds the Zoom ancestor named "myZoom" and
 * then the BookControl above it. The handler gives up and marks the event handled unless that
 * control's ew4r324dsfsd state passes the same multi-field check. A static flag,
 * IsResizeComboTextBoxInputing, records that the user is typing into the editable text box; it
 * holds back selection-driven zoom changes until focus leaves, Return is pressed, or the control
 * is hidden or disabled. The template parts (editable TextBox and Popup) are hooked in
 * OnApplyTemplate and Loaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SyleVia.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
namespace SyleVia.Zoom
{
    /// <summary>
    /// Depends on being placed inside a Zoom element named "myZoom" and, for any action to happen,
    /// on a BookControl above that Zoom.
    /// </summary>
    public class myComboBox : ComboBox
    {
        /// <summary>
        /// Text pinned by OnTextChanged: while it is non-null, any other change to Text is reverted
        /// to this value.
        /// </summary>
        public string displayText;
        /// <summary>
        /// Cached Zoom ancestor; if it is still null, each handler searches the visual tree again
        /// before using it.
        /// </summary>
        public Zoom ZmBox;
        /// <summary>
        /// The template's PART_EditableTextBox, set in OnApplyTemplate; updateText dereferences it,
        /// so it must be set before updateText runs.
        /// </summary>
        private TextBox combTextBox;
        /// <summary>
        /// Drop-down popup, looked up both in OnApplyTemplate and again in Loaded; both lookups
        /// re-anchor it above the control.
        /// </summary>
        public Popup pp = null;
        /// <summary>
        /// Set when the mouse goes down inside the popup, so that the next SelectionChanged is
        /// applied even while the text box is marked as being typed into; SelectionChanged clears
        /// it.
        /// </summary>
        private bool ppClicked = false;
        /// <summary>
        /// Static, so one flag is shared by every myComboBox instance; true means the editable text
        /// box is being typed into.
        /// </summary>
        public static bool IsResizeComboTextBoxInputing = false;
        public myComboBox()
        {
            // Watches the Text dependency property so OnTextChanged can restore displayText after
            // the base ComboBox rewrites Text.
            DependencyPropertyDescriptor.FromProperty(myComboBox.TextProperty, typeof(myComboBox)).AddValueChanged(this, OnTextChanged);
            this.SelectionChanged += new SelectionChangedEventHandler(myComboBox_SelectionChanged);
            this.Loaded += myComboBox_Loaded;
            this.LostFocus += new RoutedEventHandler(myComboBox_LostFocus);
            this.IsVisibleChanged += MyComboBox_IsVisibleChanged;
            FrameworkElement ParentFE = this;
            // Walks up visual parents until an element named "myZoom" is found or the chain ends;
            // at construction there is usually no parent yet, which is why the same walk is
            // repeated in the handlers.
            while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
            if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
            {
                this.ZmBox = (Zoom)ParentFE;
            }
        }

        /// <summary>
        /// Leaving the visual tree or being hidden ends any pending text input for all instances.
        /// </summary>
        private void MyComboBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsVisible)
            {
                myComboBox.IsResizeComboTextBoxInputing = false;
            }
        }

        /// <summary>
        /// Losing focus ends typing mode.
        /// </summary>
        void myComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            myComboBox.IsResizeComboTextBoxInputing = false;
        }

        void myComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts on the "100%" item if the list contains one; with no such item the selection
            // is left as is.
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].ToString() == "100%")
                {
                    this.SelectedIndex = i;
                    break;
                }
            }
            // Key and mouse preview hooks are attached only after loading, once the template's
            // parts exist.
            this.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(myComboBox_PreviewMouseDown);
            this.PreviewKeyDown += new KeyEventHandler(myComboBox_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(myComboBox_PreviewKeyUp);

            // FindChild searches the loaded visual tree by name, so the popup is found even if
            // OnApplyTemplate did not find it.
            pp = FindChild(this, "Popup") as Popup;
            if (pp != null)
            {
                pp.PreviewKeyDown += new KeyEventHandler(pp_PreviewKeyDown);
                pp.PlacementTarget = this;
                pp.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                // Briefly made Visible and then Hidden, so the popup ends up Hidden.
                pp.Visibility = Visibility.Visible;
                pp.Visibility = Visibility.Hidden;
            }

            // Hovering the drop-down toggle refreshes the book's page record and reloads the zoom
            // list.
            ToggleButton tb = FindChild(this, "ToggleButton") as ToggleButton;
            if (tb != null)
            {
                tb.MouseEnter += new System.Windows.Input.MouseEventHandler(tb_MouseEnter);

            }
        }

        /// <summary>
        /// Before the drop-down opens, copies the current book and page from ew4r324dsfsd into
        /// df45324654rdfgddfgd and stamps ctime with the current tick count.
        /// </summary>
        void tb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender != null && sender is ToggleButton)
            {
                if (ZmBox != null)
                {
                    BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
                    if (bc != null && bc.IsVisible && bc.IsEnabled && bc.ew4r324dsfsd != null && bc.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        DateTime dt = DateTime.Now;
                        // Same book: only the page is updated, and updatestatus is reset only if
                        // the page actually changed; e.g. a stored PageNum of 4 and a
                        // dfg43dfg4534dfg of 7 sets PageNum to 7 and resets updatestatus to None.
                        if (bc.ew4r324dsfsd.dsf3r3d == bc.df45324654rdfgddfgd.BookID)
                        {
                            dt = DateTime.Now;
                            bc.df45324654rdfgddfgd.ctime = dt.Ticks;

                            if (bc.df45324654rdfgddfgd.PageNum != bc.ew4r324dsfsd.dfg43dfg4534dfg)
                            {
                                bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                            }
                        }
                        else
                        {
                            // Different book: BookID and PageNum are both copied and updatestatus
                            // is reset.
                            dt = DateTime.Now;
                            bc.df45324654rdfgddfgd.ctime = dt.Ticks;
                            bc.df45324654rdfgddfgd.BookID = bc.ew4r324dsfsd.dsf3r3d;
                            bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    // Reassigns ItemsSource with a new list on every hover while ZmBox is found,
                    // even when the BookControl check fails.
                    this.ItemsSource = new ZoomList().getZoomList();
                }
            }
        }

        /// <summary>
        /// Swallows key-up only while Up or Down is still held and the control has mouse-over,
        /// keyboard focus and mouse capture together.
        /// </summary>
        void myComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!this.IsMouseOver || !this.IsKeyboardFocused || !this.IsMouseCaptureWithin)
                return; 
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.Up) || System.Windows.Input.Keyboard.IsKeyDown(Key.Down))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Blocks all keys when the BookControl check fails; otherwise swallows held arrow keys
        /// under the same focus and capture conditions as key-up.
        /// </summary>
        void myComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            // Check repeated across the handlers: stop when there is no BookControl, its
            // ew4r324dsfsd or ew4r324dsfsd.gfhgf5645654fghgf is null,
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false, or dgf43543fdgfdf or
            // dfg435fdgdf43 is true.
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            if (!this.IsMouseOver || !this.IsKeyboardFocused || !this.IsMouseCaptureWithin)
                return;
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.Up) || System.Windows.Input.Keyboard.IsKeyDown(Key.Down))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Inside the popup every key is swallowed, but only when mouse-over, keyboard focus and
        /// mouse capture all hold.
        /// </summary>
        void pp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!this.IsMouseOver || !this.IsKeyboardFocused || !this.IsMouseCaptureWithin)
                return;
            e.Handled = true;
        }

        /// <summary>
        /// Performs the same page-record refresh as tb_MouseEnter, then puts keyboard focus in the
        /// editable text box and enters typing mode.
        /// </summary>
        void myComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // When the main window's allControls exists but its dsfwsdrfr3432 chain is incomplete,
            // the click is swallowed before any lookup; if allControls itself is null, this check
            // is skipped.
            if(System.Windows.Application.Current.MainWindow is mainWindow)
            {
                if((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    if((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            // ZmBox and bc are known to be non-null here; bc is looked up again and must also be
            // visible and enabled before the record is touched.
            if (ZmBox != null)
            {
                bc = ZmBox.FindParentControl<BookControl>(ZmBox);
                if (bc != null && bc.IsVisible && bc.IsEnabled && bc.ew4r324dsfsd != null && bc.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    DateTime dt = DateTime.Now;
                    if (bc.ew4r324dsfsd.dsf3r3d == bc.df45324654rdfgddfgd.BookID)
                    {
                        dt = DateTime.Now;
                        bc.df45324654rdfgddfgd.ctime = dt.Ticks;

                        if (bc.df45324654rdfgddfgd.PageNum != bc.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        dt = DateTime.Now;
                        bc.df45324654rdfgddfgd.ctime = dt.Ticks;
                        bc.df45324654rdfgddfgd.BookID = bc.ew4r324dsfsd.dsf3r3d;
                        bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
            }

            // Enters typing mode only on the first click while the mouse is over the control;
            // later clicks leave focus alone.
            if (this.IsMouseOver && !myComboBox.IsResizeComboTextBoxInputing)
            {
                TextBox tb = combTextBox;
                if (tb != null)
                {
                    myComboBox.IsResizeComboTextBoxInputing = true;
                    tb.Focus();
                    System.Windows.Input.Keyboard.Focus(tb);
                }
            }
                    
        }
 
        /// <summary>
        /// Left clicks are swallowed when the BookControl check fails or while the book's
        /// imgSomethingWrong indicator is visible; only otherwise does the base ComboBox handle
        /// them.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            if (bc.imgSomethingWrong != null && bc.imgSomethingWrong.Visibility == Visibility.Visible)
            {
                e.Handled = true;
                return;
            }
            // Reached only when both checks pass, so the base ComboBox sees the click, for example
            // to open the drop-down.
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Acts only in typing mode with the mouse over the control; otherwise the key goes to the
        /// base ComboBox without any check.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (!this.IsMouseOver)
                return;
            if (!myComboBox.IsResizeComboTextBoxInputing)
                return;
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            // Pulls keyboard focus back into the text box so keys typed while hovering reach the
            // zoom entry.
            if (combTextBox != null)
            {
                if (!combTextBox.IsKeyboardFocused)
                {
                    combTextBox.Focus(); 
                    System.Windows.Input.Keyboard.Focus(this.combTextBox);
                }
            }
            
            
            if (!this.IsMouseCaptureWithin && !this.IsKeyboardFocused)
                return;

            // Up and Down are swallowed so the base ComboBox cannot step the selection and apply a
            // zoom while the user types.
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                e.Handled = true;
                
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Hooks the template parts each time a template is applied; handlers are added to the new
        /// part instances.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no PART_EditableTextBox, combTextBox stays null and none of the
            // text box hooks are attached.
            combTextBox = this.Template.FindName("PART_EditableTextBox", this) as TextBox;
            pp = this.Template.FindName("Popup", this) as Popup;
            if (pp != null)
            {
                pp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(pp_PreviewMouseLeftButtonDown);
                pp.PlacementTarget = this;
                pp.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                pp.Closed += new EventHandler(Pp_Closed);
                pp.Opened += new EventHandler(Pp_Opened);
            }
            if (combTextBox != null)
            {
                combTextBox.KeyDown += new KeyEventHandler(combTextBox_KeyDown);
                combTextBox.LostFocus += new RoutedEventHandler(combTextBox_LostFocus);
                
                combTextBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(combTextBox_IsEnabledChanged);
                combTextBox.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(combTextBox_PreviewMouseLeftButtonDown);
                // Input is capped at 12 characters on a single line, and the context menu is
                // removed.
                combTextBox.MaxLength = 12;
                combTextBox.MaxLines = 1;
                combTextBox.PreviewTextInput += new TextCompositionEventHandler(combTextBox_TextInput);
                combTextBox.ContextMenu = null;
            }
           
        }

        /// <summary>
        /// Sets the static mainWindow.sdfikioeorowe while this drop-down is open.
        /// </summary>
        private void Pp_Opened(object sender, EventArgs e)
        {
            mainWindow.sdfikioeorowe = true;
        }

        /// <summary>
        /// Clears the flag when the drop-down closes; with several instances, any closing popup
        /// clears it.
        /// </summary>
        private void Pp_Closed(object sender, EventArgs e)
        {
            mainWindow.sdfikioeorowe = false;
        }

        /// <summary>
        /// First click into the text box enters typing mode and captures the mouse; the click is
        /// swallowed when the BookControl check fails.
        /// </summary>
        void combTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            if (this.IsMouseOver && !myComboBox.IsResizeComboTextBoxInputing)
            {
                myComboBox.IsResizeComboTextBoxInputing = true;
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    if (!tb.IsKeyboardFocused)
                    {
                        // Mouse capture on the text box also makes IsMouseCaptureWithin true,
                        // which the arrow-key handlers require.
                        tb.CaptureMouse();
                        System.Windows.Input.Keyboard.Focus(tb);
                    }
                }
                
            }
        }

        /// <summary>
        /// Clears typing mode when this control, not only the text box, is disabled.
        /// </summary>
        void combTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsEnabled)
            {
                myComboBox.IsResizeComboTextBoxInputing = false;
            }
        }

        /// <summary>
        /// Marks that the next selection came from a click inside the popup.
        /// </summary>
        void pp_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ppClicked = true;
        }
        /// <summary>
        /// Any character typed while the text box has focus turns typing mode back on.
        /// </summary>
        void combTextBox_TextInput(object sender, TextCompositionEventArgs e)
        {
            if (combTextBox.IsFocused)
            {
                myComboBox.IsResizeComboTextBoxInputing = true;
            }
        }

        /// <summary>
        /// Leaving the text box applies whatever was typed: ComboBoxZoom receives the raw text and
        /// its result replaces the shown text.
        /// </summary>
        void combTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            myComboBox.IsResizeComboTextBoxInputing = false;
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            // Reached only after ZmBox is found and the BookControl check passes; otherwise the
            // typed text stays unapplied.
            updateText(ZmBox.ComboBoxZoom(combTextBox.Text));
          
        }

        /// <summary>
        /// Same as combTextBox_LostFocus, but it also skips applying while ZmBox.IsUpDatingUI is
        /// true.
        /// </summary>
        void combTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            myComboBox.IsResizeComboTextBoxInputing = false;
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null || ZmBox.IsUpDatingUI) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            updateText(ZmBox.ComboBoxZoom(combTextBox.Text));
        }

        /// <summary>
        /// Return applies the typed zoom; other keys only go through the checks.
        /// </summary>
        void combTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // An incomplete dsfwsdrfr3432 chain marks the key handled but does not return, so the
            // checks below still run.
            if (System.Windows.Application.Current.MainWindow is mainWindow)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (ZmBox == null)
            {
                FrameworkElement ParentFE = this;
                while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                    ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                {
                    this.ZmBox = (Zoom)ParentFE;
                }
            }
            if (ZmBox == null) return;
            BookControl bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
            // Return ends typing mode and applies the text, for example "150" typed and Return
            // pressed gives ComboBoxZoom("150").
            if (e.Key == Key.Return)
            {
                myComboBox.IsResizeComboTextBoxInputing = false;
                if (ZmBox == null)
                {
                    FrameworkElement ParentFE = this;
                    while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                        ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                    if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                    {
                        this.ZmBox = (Zoom)ParentFE;
                    }
                }
                if (ZmBox == null) return;
                updateText(ZmBox.ComboBoxZoom(combTextBox.Text));
            }
        }

        /// <summary>
        /// Applies a zoom chosen from the list, with guards so typed input, programmatic UI updates
        /// and bubbled events do not trigger it.
        /// </summary>
        void myComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With an incomplete dsfwsdrfr3432 chain, the selection is forced back to "100%" and
            // nothing is applied; setting SelectedIndex raises this handler again, which ends in
            // the same reset.
            if (System.Windows.Application.Current.MainWindow is mainWindow)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                    {
                        if (!(sender is ComboBox)) return;
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            if (this.Items[i].ToString() == "100%")
                            {
                                this.SelectedIndex = i;
                                break;
                            }
                        }
                        return;
                    }
                }
            }
            // While ZmBox is pushing its own state into the UI, selection changes are ignored to
            // avoid feeding the zoom back into itself.
            if (ZmBox != null && ZmBox.IsUpDatingUI) return;
            BookControl bc = null;
            if (ZmBox != null) bc = ZmBox.FindParentControl<BookControl>(ZmBox);
            if (bc == null || (bc != null && (bc.ew4r324dsfsd == null || bc.ew4r324dsfsd.gfhgf5645654fghgf == null || !bc.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bc.ew4r324dsfsd.dgf43543fdgfdf || bc.ew4r324dsfsd.dfg435fdgdf43)))
            {
                e.Handled = true;
                return;
            }
           
            // While typing, only a selection made by clicking in the popup is applied; ppClicked
            // is cleared after that.
            if (myComboBox.IsResizeComboTextBoxInputing && !ppClicked)  return;
            // SelectionChanged is a routed event, so selections bubbling from other sources are
            // ignored.
            if (!(e.Source is myComboBox)) return;
            ppClicked = false;
            if (sender != null)
            {
                // Only string items are applied; any other item type gives null and is skipped.
                string item = ((ComboBox)sender).SelectedItem as String;

                if (ZmBox == null)
                {
                    FrameworkElement ParentFE = this;
                    while ((ParentFE != null) && (ParentFE.Name != "myZoom"))
                        ParentFE = VisualTreeHelper.GetParent(ParentFE) as FrameworkElement;
                    if ((ParentFE != null) && ParentFE.Name == "myZoom" && ParentFE is Zoom)
                    {
                        this.ZmBox = (Zoom)ParentFE;
                    }
                }
                if (ZmBox != null && ZmBox.IsUpDatingUI) return;
                if (item != null && ZmBox != null)
                {
                    // ComboBoxZoom applies the picked zoom and gives back the text to show.
                    string str = item;
                    updateText(ZmBox.ComboBoxZoom(str));
                }
            }
        }
        /// <summary>
        /// Stores the text in displayText first so that OnTextChanged, triggered by the following
        /// writes, keeps it rather than reverting to an older value.
        /// </summary>
        public void updateText(string tx)
        {
            displayText = tx;
            combTextBox.Text = tx;
            Text = tx;
        }

        /// <summary>
        /// Whenever Text changes, it is forced back to displayText; assigning the same value does
        /// not raise a second change, so this does not loop.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            if (displayText != null)
            {
                Text = displayText;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search by Name under reference that returns the first match or
        /// null; children that are not FrameworkElements are skipped along with their subtrees.
        /// </summary>
        public FrameworkElement FindChild(FrameworkElement reference, string childName)
        {
            FrameworkElement rtnChild = null;

            // if null is passed in return immediately
            if (reference != null)
            {
                // get the number of childs
                int nbrChilds = VisualTreeHelper.GetChildrenCount(reference);

                // loop through the childs
                for (int i = 0; i < nbrChilds; i++)
                {

                    // get the child element
                    FrameworkElement child = VisualTreeHelper.GetChild(reference, i) as FrameworkElement;

                    // see if the element name match, return the child if it matches
                    if (child != null && child.Name == childName)
                    {
                        return child;
                    }
                    // Recurses before moving to the next sibling, so a match deep in the first
                    // branch wins over a matching later sibling; for example, a Grid whose first
                    // child Border contains "Popup" returns that one.
                    if(child!=null)
                        rtnChild = FindChild(child, childName);

                    // return rtnChild if its not NULL (a matching child has been found)
                    if (rtnChild != null)
                        return rtnChild;
                }
            }
            return rtnChild;
        }
    }

}
