/*
 * Lets the user pick a page of the enclosing BookControl one decimal digit at a time, from a popup
 * that holds one column of digit toggle buttons per place of the page total. A left press on the
 * control reads the total and the selected page from the ancestor BookControl's state, and
 * DrawDigits rebuilds the columns. The template's toggle button opens and closes the popup.
 * Hovering a digit forms a candidate page and passes it to the BookControl once per new value.
 * Clicking a digit makes that page the selected one, redraws the columns and passes the page to
 * the BookControl. The handlers share SelectedPageNumber, TotalPageNumber and the popup flag, and
 * DrawDigits builds nothing until OnApplyTemplate has found the digits panel.
 */
namespace SyleVia.Zoom
{
    using SyleVia.Controls;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// Works with three named template parts: a Popup "DigitPopup2", a ToggleButton
    /// "PART_RulerDigitsToggleButton" and a StackPanel "DigitsStackPanel". A part missing from the
    /// template leaves its field null.
    /// </summary>
    public class PageNumberDigitsControl : Button
    {
        /// <summary>
        /// The nearest BookControl above this control in the visual tree. It is cached on Loaded
        /// and looked up again lazily by the handlers while still null, and its ew4r324dsfsd state
        /// supplies the total and selected page numbers.
        /// </summary>
        private Controls.BookControl bkc = null;
        /// <summary>
        /// Last page number handed to the BookControl on hover. Comparing against it stops repeated
        /// mouse-move events over the same digit from repeating the call, and the start value of -1
        /// lets the first positive hovered page through.
        /// </summary>
        private int PreLoadingPageNum = -1;
        /// <summary>
        /// Page formed from the hovered digit. A hover on a button whose tag matches no place
        /// leaves the previous value in place.
        /// </summary>
        private int MouseOverNum = -1;
        /// <summary>
        /// Copied from the BookControl on each press of the control. It caps every hovered or
        /// clicked page and decides how many digit columns appear.
        /// </summary>
        private int TotalPageNumber = 1;
        /// <summary>
        /// The page whose digits are highlighted, and whose other places are kept when a single
        /// digit is hovered or clicked. A click changes it locally without reading the BookControl
        /// back, and the next press of the control reloads it.
        /// </summary>
        private int SelectedPageNumber = 1;
        /// <summary>
        /// Set when a mouse press lands inside the digits panel, so that ClosePopup, reached
        /// through LostFocus, leaves the popup open. ClosePopup and the digit click handler clear
        /// it again.
        /// </summary>
        private bool IsClickedOnPopup = false;

        /// <summary>
        /// The template parts found in OnApplyTemplate: the popup, the toggle that shows it and the
        /// panel that DrawDigits fills with columns.
        /// </summary>
        Popup pp = null;
        ToggleButton tgbt = null;
        StackPanel stp = null;


        public PageNumberDigitsControl()
            : base()
        {
            LostFocus += PageNumberDigitsControl_LostFocus;
            // The general PreviewMouseDown handler only records whether the press came from inside
            // the digits panel. The left-button handler does its own check of the same panel
            // before rebuilding.
            PreviewMouseDown += PageNumberDigitsControl_PreviewMouseDown;
            PreviewMouseLeftButtonDown += PageNumberDigitsControl_PreviewMouseLeftButtonDown;
            Loaded += PageNumberDigitsControl_Loaded;
        }

        /// <summary>
        /// Rebuilds the digit columns on each press of the control from freshly read total and
        /// selected values, so the popup reflects the BookControl's current page. Four checks on
        /// main window state come first. Each returns without redrawing and without touching the
        /// toggle.
        /// </summary>
        private void PageNumberDigitsControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Returns when the main window's dsfwsdrfr3432.ew4r324dsfsd exists and its
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 flag is false. If the main window is not
            // a mainWindow, or either object is null, this check and the next three all let the
            // press through.
            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && !(System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                return;
            // Same chain, returning when dfg435fdgdf43 is true.
            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                return;
            // Same chain, returning when dgf43543fdgfdf is true.
            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
                return;
            // Returns when the main window's gfhgf5645654fghgf is null. The BookControl's own copy
            // of that member is checked again below.
            if (System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow is mainWindow
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                return;

            // A press whose original source sits inside the digits panel belongs to a digit
            // button. That button's own handler updates the page and calls DrawDigits itself, so
            // nothing is rebuilt here.
            if (FindParentControl(e.OriginalSource as FrameworkElement, "DigitsStackPanel"))
                return;

            // Looked up on every press, so the nearest current ancestor is used rather than only
            // the one cached on Loaded.
            bkc = this.FindParentControl<Controls.BookControl>(this);

            // Without a BookControl and its state there is no page count to show. The toggle is
            // unchecked, which through tgbt_Unchecked closes the popup when the main window is a
            // mainWindow with dsfwsdrfr3432 set.
            if (bkc == null || bkc.ew4r324dsfsd == null || bkc.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (tgbt != null)
                    tgbt.IsChecked = false;
                return;
            }

            // Only here are the total and the selected page loaded from the BookControl state. The
            // digit handlers afterwards change SelectedPageNumber locally.
            TotalPageNumber = bkc.ew4r324dsfsd.dfg435dfg345dfg43;
            SelectedPageNumber = bkc.ew4r324dsfsd.dfg43dfg4534dfg;

            DrawDigits();
        }

        /// <summary>
        /// Splits the total and the selected page into decimal places up to ten-thousands. It fills
        /// the digits panel with one vertical column per place, highest place first. The leading
        /// column runs from the total's leading digit down to 0. A lower column is capped at the
        /// total's digit at that place only when the selected page matches the total in every
        /// higher place; otherwise it offers 9 down to 0. Example: total 1234 and selected 1225
        /// give columns 1..0, 2..0, 3..0 and 9..0, because the selected tens digit 2 differs from
        /// 3.
        /// </summary>
        private void DrawDigits()
        {
            // The split uses floor division and subtraction. For 1234 it gives 0 ten-thousands, 1
            // thousand, 2 hundreds, 3 tens and 4 ones. Anything at or above 100000 stays in
            // tenThousands as a value above 9.
            int total = TotalPageNumber;
            int tenThousands = (int)Math.Floor(total / 10000.0);
            int restThousands = total - tenThousands * 10000;
            int Thousands = (int)Math.Floor(restThousands / 1000.0);
            int restHundreds = restThousands - Thousands * 1000;
            int Hundreds = (int)Math.Floor(restHundreds / 100.0);
            int restTens = restHundreds - 100 * Hundreds;
            int Tens = (int)Math.Floor(restTens / 10.0);
            int Ones = restTens - 10 * Tens;


            // The selected page is split the same way but stops at tens. The ones column is the
            // lowest, so no place below it needs the comparison.
            int selected = SelectedPageNumber;
            int h_tenThousands = (int)Math.Floor(selected / 10000.0);
            int h_restThousands = selected - h_tenThousands * 10000;
            int h_Thousands = (int)Math.Floor(h_restThousands / 1000.0);
            int h_restHundreds = h_restThousands - h_Thousands * 1000;
            int h_Hundreds = (int)Math.Floor(h_restHundreds / 100.0);
            int h_restTens = h_restHundreds - 100 * h_Hundreds;
            int h_Tens = (int)Math.Floor(h_restTens / 10.0);

            // Every digit button is a fixed 24 by 24 square.
            var w = 24;
            var h = 24;

            // Before OnApplyTemplate, or with a template lacking the panel, nothing is drawn.
            if (stp != null)
            {
                // Old columns are discarded on every call. The new buttons carry fresh handlers,
                // and their Loaded event applies the selection highlight.
                stp.Children.Clear();
                stp.Orientation = Orientation.Horizontal;
                stp.FlowDirection = FlowDirection.LeftToRight;

                // The ten-thousands column appears only for totals of 10000 or more. A value above
                // 9 in it is ignored by the hover and click handlers, which reject digits outside
                // 0..9.
                if (tenThousands > 0)
                {
                    StackPanel tenThousandsPanel = new StackPanel();
                    tenThousandsPanel.Orientation = Orientation.Vertical;
                    tenThousandsPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    // The descending loop puts the largest digit at the top of the vertical column
                    // and 0 at the bottom.
                    for (int i = tenThousands; i >= 0; i--)
                    {
                        var tg = new ToggleButton();
                        // TryFindResource returns null when the style is not found, which leaves
                        // the button with its default look.
                        tg.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                        tg.Content = i;
                        // The tag names the place value. bt_Loaded, the hover handler and the
                        // click handler all dispatch on these exact strings, so they must stay
                        // identical everywhere.
                        tg.Tag = "d10000";
                        tg.Loaded += bt_Loaded;
                        tg.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                        tg.PreviewMouseMove += bt_PreviewMouseMove;
                        tg.VerticalAlignment = VerticalAlignment.Bottom;
                        tg.HorizontalAlignment = HorizontalAlignment.Center;
                        tg.Width = w;
                        tg.Height = h;
                        tenThousandsPanel.Children.Add(tg);
                    }
                    stp.Children.Add(tenThousandsPanel);
                }

                // With a ten-thousands column present, the thousands cap depends only on the
                // ten-thousands digit. For total 23456, selected 21000 gives 3..0, while selected
                // 15000 gives 9..0.
                if (tenThousands > 0)
                {
                    StackPanel thousandsPanel = new StackPanel();
                    thousandsPanel.Orientation = Orientation.Vertical;
                    thousandsPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    if (h_tenThousands == tenThousands)
                    {
                        for (int i = Thousands; i >= 0; i--)
                        {
                            var nt = new ToggleButton();
                            nt.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            nt.Content = i;
                            nt.Loaded += bt_Loaded;
                            nt.Tag = "d1000";
                            nt.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            nt.PreviewMouseMove += bt_PreviewMouseMove;
                            nt.VerticalAlignment = VerticalAlignment.Bottom;
                            nt.Width = w;
                            nt.Height = h;
                            thousandsPanel.Children.Add(nt);
                        }
                    }
                    else
                    {
                        // A different leading digit means the selected page can range over all ten
                        // thousands without passing the total's leading place, so 9..0 is offered.
                        for (int i = 9; i >= 0; i--)
                        {
                            var nt = new ToggleButton();
                            nt.Content = i;
                            nt.Loaded += bt_Loaded;
                            nt.Tag = "d1000";
                            nt.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            nt.PreviewMouseMove += bt_PreviewMouseMove;
                            nt.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            nt.VerticalAlignment = VerticalAlignment.Bottom;
                            nt.Width = w;
                            nt.Height = h;
                            thousandsPanel.Children.Add(nt);
                        }
                    }
                    stp.Children.Add(thousandsPanel);
                }
                else if (Thousands > 0)
                {
                    // Here thousands is the leading place (totals 1000 to 9999), so it runs from
                    // the total's thousands digit down to 0 with no comparison.
                    StackPanel thousandsPanel = new StackPanel();
                    thousandsPanel.Orientation = Orientation.Vertical;
                    thousandsPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    for (int i = Thousands; i >= 0; i--)
                    {
                        var tg = new ToggleButton();
                        tg.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                        tg.Content = i;
                        tg.Loaded += bt_Loaded;
                        tg.Tag = "d1000";
                        tg.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                        tg.PreviewMouseMove += bt_PreviewMouseMove;
                        tg.VerticalAlignment = VerticalAlignment.Bottom;
                        tg.Width = w;
                        tg.Height = h;
                        thousandsPanel.Children.Add(tg);
                    }
                    stp.Children.Add(thousandsPanel);
                }

                // Hundreds is a lower place whenever a higher place is nonzero. It is capped only
                // if both the ten-thousands and the thousands digits of the selected page equal
                // the total's.
                if (tenThousands > 0 || Thousands > 0)
                {
                    StackPanel hundredsPanel = new StackPanel();
                    hundredsPanel.Orientation = Orientation.Vertical;
                    hundredsPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    if (h_tenThousands == tenThousands && h_Thousands == Thousands)
                    {
                        for (int i = Hundreds; i >= 0; i--)
                        {
                            var hb = new ToggleButton();
                            hb.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            hb.Content = i;
                            hb.Loaded += bt_Loaded;
                            hb.Tag = "d100";
                            hb.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            hb.PreviewMouseMove += bt_PreviewMouseMove;
                            hb.VerticalAlignment = VerticalAlignment.Bottom;
                            hb.Width = w;
                            hb.Height = h;
                            hundredsPanel.Children.Add(hb);
                        }
                    }
                    else
                    {
                        for (int i = 9; i >= 0; i--)
                        {
                            var th = new ToggleButton();
                            th.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            th.Content = i;
                            th.Loaded += bt_Loaded;
                            th.Tag = "d100";
                            th.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            th.PreviewMouseMove += bt_PreviewMouseMove;
                            th.VerticalAlignment = VerticalAlignment.Bottom;
                            th.Width = w;
                            th.Height = h;
                            hundredsPanel.Children.Add(th);
                        }
                    }
                    stp.Children.Add(hundredsPanel);
                }
                else if (Hundreds > 0)
                {
                    // Leading hundreds column, for totals 100 to 999.
                    StackPanel hundredsPanel = new StackPanel();
                    hundredsPanel.Orientation = Orientation.Vertical;
                    hundredsPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    for (int i = Hundreds; i >= 0; i--)
                    {
                        var tg = new ToggleButton();
                        tg.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                        tg.Content = i;
                        tg.Loaded += bt_Loaded;
                        tg.Tag = "d100";
                        tg.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                        tg.PreviewMouseMove += bt_PreviewMouseMove;
                        tg.VerticalAlignment = VerticalAlignment.Bottom;
                        tg.Width = w;
                        tg.Height = h;
                        hundredsPanel.Children.Add(tg);
                    }
                    stp.Children.Add(hundredsPanel);
                }

                // Tens is capped only on a match in all three higher places.
                if (tenThousands > 0 || Thousands > 0 || Hundreds > 0)
                {
                    StackPanel tensPanel = new StackPanel();
                    tensPanel.Orientation = Orientation.Vertical;
                    tensPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    // Example: total 1234 with selected 1225 matches in thousands and hundreds, so
                    // tens runs 3..0. With selected 57 the thousands already differ, so tens
                    // offers 9..0.
                    if (h_tenThousands == tenThousands && h_Thousands == Thousands && h_Hundreds == Hundreds)
                    {
                        for (int i = Tens; i >= 0; i--)
                        {
                            var tth = new ToggleButton();
                            tth.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            tth.Content = i;
                            tth.Loaded += bt_Loaded;
                            tth.Tag = "d10";
                            tth.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            tth.PreviewMouseMove += bt_PreviewMouseMove;
                            tth.VerticalAlignment = VerticalAlignment.Bottom;
                            tth.Width = w;
                            tth.Height = h;
                            tensPanel.Children.Add(tth);
                        }
                    }
                    else
                    {
                        for (int i = 9; i >= 0; i--)
                        {
                            var tth = new ToggleButton();
                            tth.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            tth.Content = i;
                            tth.Loaded += bt_Loaded;
                            tth.Tag = "d10";
                            tth.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            tth.PreviewMouseMove += bt_PreviewMouseMove;
                            tth.VerticalAlignment = VerticalAlignment.Bottom;
                            tth.Width = w;
                            tth.Height = h;
                            tensPanel.Children.Add(tth);
                        }
                    }
                    stp.Children.Add(tensPanel);
                }
                else if (Tens > 0)
                {
                    // Leading tens column, for totals 10 to 99.
                    StackPanel tensPanel = new StackPanel();
                    tensPanel.Orientation = Orientation.Vertical;
                    tensPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    for (int i = Tens; i >= 0; i--)
                    {
                        var tg = new ToggleButton();
                        tg.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                        tg.Content = i;
                        tg.Loaded += bt_Loaded;
                        tg.Tag = "d10";
                        tg.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                        tg.PreviewMouseMove += bt_PreviewMouseMove;
                        tg.VerticalAlignment = VerticalAlignment.Bottom;
                        tg.Width = w;
                        tg.Height = h;
                        tensPanel.Children.Add(tg);
                    }
                    stp.Children.Add(tensPanel);
                }

                if (tenThousands > 0 || Thousands > 0 || Hundreds > 0 || Tens > 0)
                {
                    StackPanel onesPanel = new StackPanel();
                    onesPanel.Orientation = Orientation.Vertical;
                    onesPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    // Requires a match in all four higher places. Total 1234 with selected 1233
                    // gives a ones column of 4..0, while selected 1225 gives 9..0.
                    if (h_tenThousands == tenThousands && h_Thousands == Thousands && h_Hundreds == Hundreds && h_Tens == Tens)
                    {
                        for (int i = Ones; i >= 0; i--)
                        {
                            var th = new ToggleButton();
                            th.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            th.Content = i;
                            th.Loaded += bt_Loaded;
                            th.Tag = "d1";
                            th.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            th.PreviewMouseMove += bt_PreviewMouseMove;
                            th.VerticalAlignment = VerticalAlignment.Bottom;
                            th.Width = w;
                            th.Height = h;
                            onesPanel.Children.Add(th);
                        }
                    }
                    else
                    {
                        for (int i = 9; i >= 0; i--)
                        {
                            var th = new ToggleButton();
                            th.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                            th.Content = i;
                            th.Loaded += bt_Loaded;
                            th.Tag = "d1";
                            th.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                            th.PreviewMouseMove += bt_PreviewMouseMove;
                            th.VerticalAlignment = VerticalAlignment.Bottom;
                            th.Width = w;
                            th.Height = h;
                            onesPanel.Children.Add(th);
                        }
                    }
                    stp.Children.Add(onesPanel);
                }
                else if (Ones > 0)
                {
                    StackPanel onesPanel = new StackPanel();
                    onesPanel.Orientation = Orientation.Vertical;
                    onesPanel.VerticalAlignment = VerticalAlignment.Bottom;
                    // Reached only for totals 1 to 9. This column runs from the total down to 1
                    // and has no 0 button, unlike every other column. A total of 0 or less leaves
                    // the panel empty.
                    for (int i = Ones; i > 0; i--)
                    {
                        var th = new ToggleButton();
                        th.Content = i;
                        th.Tag = "d1";
                        th.Loaded += bt_Loaded;
                        th.PreviewMouseLeftButtonDown += bt_PreviewMouseLeftButtonDown;
                        th.PreviewMouseMove += bt_PreviewMouseMove;
                        th.Style = Application.Current.TryFindResource("DigtialToggleButtonStyle") as Style;
                        th.VerticalAlignment = VerticalAlignment.Bottom;
                        th.Width = w;
                        th.Height = h;
                        onesPanel.Children.Add(th);
                    }
                    stp.Children.Add(onesPanel);
                }
            }
        }

        /// <summary>
        /// Turns a hovered digit into a candidate page: the selected page with the hovered button's
        /// place replaced by that digit, capped at the total. It hands the result to the
        /// BookControl when it is new and positive. Each tag branch repeats the same split of
        /// SelectedPageNumber and differs only in which place p replaces. Hovering never changes
        /// SelectedPageNumber itself.
        /// </summary>
        private void bt_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is ToggleButton))
                return;
            // Moves reported while the button is not under the pointer are ignored, so only the
            // button actually hovered sets MouseOverNum.
            if (!(sender as ToggleButton).IsMouseOver)
                return;

            if ((sender as ToggleButton).Tag.ToString() == "d10000")
            {
                // The digit is read back from Content, which DrawDigits set to an int. Parsing its
                // text and rejecting values outside 0..9 drops ten-thousands values above 9.
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * p + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * cu_Tens + cu_Ones;
                // Results at or above the total become the total. There is no lower cap, so a
                // result of 0 is stored and only the MouseOverNum > 0 check below stops it.
                if (s < TotalPageNumber)
                    MouseOverNum = s;
                else
                    MouseOverNum = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d1000")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * cu_tenThousands + 1000 * p + 100 * cu_Hundreds + 10 * cu_Tens + cu_Ones;
                if (s < TotalPageNumber)
                    MouseOverNum = s;
                else
                    MouseOverNum = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d100")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * p + 10 * cu_Tens + cu_Ones;
                if (s < TotalPageNumber)
                    MouseOverNum = s;
                else
                    MouseOverNum = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d10")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                // Example: selected 1225, total 1234. Hovering tens digit 3 gives 1235, which
                // exceeds the total and becomes 1234. Hovering tens digit 1 gives 1215.
                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * p + cu_Ones;
                if (s < TotalPageNumber)
                    MouseOverNum = s;
                else
                    MouseOverNum = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d1")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);

                // The ones digit is replaced outright, so no ones value of the selected page is
                // needed. Example: selected 7 with total 12 shows a ones column of 9..0, and
                // hovering its 0 gives page 0, which is kept from the BookControl.
                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * cu_Tens + p;
                if (s < TotalPageNumber)
                    MouseOverNum = s;
                else
                    MouseOverNum = TotalPageNumber;
            }
            // bkc may still be null when Loaded found no ancestor. It is retried here so hovering
            // works once the control sits under a BookControl.
            if (bkc == null)
                bkc = this.FindParentControl<Controls.BookControl>(this);
            // A call is made only for a positive page that differs from the last one sent, so
            // moving within one button, or between digits that give the same capped page, does not
            // repeat it.
            if (bkc != null && MouseOverNum > 0 && PreLoadingPageNum != MouseOverNum)
            {
                PreLoadingPageNum = MouseOverNum;
                // The hovered page goes to pdjoeworewodsjwig together with ImageType.Big and
                // Direction.None.
                bkc.pdjoeworewodsjwig(MouseOverNum, ImageType.Big, Controls.Direction.None);
            }
        }


        /// <summary>
        /// Highlights the button whose digit equals the selected page's digit at the same place, by
        /// restyling the element named rectangle inside its template. It runs on Loaded because the
        /// button's template has been applied by then, so its named parts can be found. Each column
        /// gets at most one highlighted digit.
        /// </summary>
        private void bt_Loaded(object sender, RoutedEventArgs e)
        {
            var me = sender as ToggleButton;

            if (me == null) return;

            // Same split of the selected page as in DrawDigits, this time including ones.
            // Comparison with the button is done on the text of the numbers.
            int selected = SelectedPageNumber;
            int h_tenThousands = (int)Math.Floor(selected / 10000.0);
            int h_restThousands = selected - h_tenThousands * 10000;
            int h_Thousands = (int)Math.Floor(h_restThousands / 1000.0);
            int h_restHundreds = h_restThousands - h_Thousands * 1000;
            int h_Hundreds = (int)Math.Floor(h_restHundreds / 100.0);
            int h_restTens = h_restHundreds - 100 * h_Hundreds;
            int h_Tens = (int)Math.Floor(h_restTens / 10.0);
            int h_Ones = h_restTens - 10 * h_Tens;

            // Both brushes are built per button and frozen, which makes them read-only. No brush
            // state is kept between buttons or redraws.
            BrushConverter fillConverter = new System.Windows.Media.BrushConverter();
            SolidColorBrush fillBrush = (SolidColorBrush)fillConverter.ConvertFromString("#737373");
            fillBrush.Freeze();

            BrushConverter strokeConverter = new System.Windows.Media.BrushConverter();
            SolidColorBrush strokeBrush = (SolidColorBrush)strokeConverter.ConvertFromString("#CACACA");
            strokeBrush.Freeze();

            // A style without an element named rectangle leaves the button unhighlighted.
            var r = FindChild(me, "rectangle") as Rectangle;

            if (r == null) return;

            // The checks are independent, and the tag selects which digit of the selected page the
            // content is compared with. For selected 1225 they highlight 1 in thousands, 2 in
            // hundreds, 2 in tens and 5 in ones.
            if (me.Tag.ToString() == "d10000" && me.Content.ToString() == h_tenThousands.ToString())
            {
                r.Stroke = strokeBrush;
                r.StrokeThickness = 0.5;
                r.Fill = fillBrush;
            }
            if (me.Tag.ToString() == "d1000" && me.Content.ToString() == h_Thousands.ToString())
            {
                r.Stroke = strokeBrush;
                r.StrokeThickness = 0.5;
                r.Fill = fillBrush;
            }
            if (me.Tag.ToString() == "d100" && me.Content.ToString() == h_Hundreds.ToString())
            {
                r.Stroke = strokeBrush;
                r.StrokeThickness = 0.5;
                r.Fill = fillBrush;
            }
            if (me.Tag.ToString() == "d10" && me.Content.ToString() == h_Tens.ToString())
            {
                r.Stroke = strokeBrush;
                r.StrokeThickness = 0.5;
                r.Fill = fillBrush;
            }
            if (me.Tag.ToString() == "d1" && me.Content.ToString() == h_Ones.ToString())
            {
                r.Stroke = strokeBrush;
                r.StrokeThickness = 0.5;
                r.Fill = fillBrush;
            }
        }
        /// <summary>
        /// Computes the new page the same way as the hover handler, with one place replaced and the
        /// result capped at the total, but stores it in SelectedPageNumber. It then redraws,
        /// because the caps of the lower columns depend on the higher digits just chosen, and
        /// passes the page to the BookControl.
        /// </summary>
        private void bt_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is ToggleButton))
                return;

            if ((sender as ToggleButton).Tag.ToString() == "d10000")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * p + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * cu_Tens + cu_Ones;
                if (s < TotalPageNumber)
                    SelectedPageNumber = s;
                else
                    SelectedPageNumber = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d1000")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                // Example: total 1234 with selected 57. Clicking thousands digit 1 gives 1057. In
                // the redraw, hundreds becomes capped at 2..0 because the thousands now match,
                // while tens stays 9..0 because hundreds 0 differs from 2.
                int s = 10000 * cu_tenThousands + 1000 * p + 100 * cu_Hundreds + 10 * cu_Tens + cu_Ones;

                if (s < TotalPageNumber)
                    SelectedPageNumber = s;
                else
                    SelectedPageNumber = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d100")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * p + 10 * cu_Tens + cu_Ones;

                if (s < TotalPageNumber)
                    SelectedPageNumber = s;
                else
                    SelectedPageNumber = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d10")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);
                int cu_Ones = cu_restTens - 10 * cu_Tens;

                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * p + cu_Ones;
                if (s < TotalPageNumber)
                    SelectedPageNumber = s;
                else
                    SelectedPageNumber = TotalPageNumber;
            }
            else if ((sender as ToggleButton).Tag.ToString() == "d1")
            {
                int p = int.Parse((sender as ToggleButton).Content.ToString());
                if (p > 9 || p < 0) return;

                int selected = SelectedPageNumber;
                int cu_tenThousands = (int)Math.Floor(selected / 10000.0);
                int cu_restThousands = selected - cu_tenThousands * 10000;
                int cu_Thousands = (int)Math.Floor(cu_restThousands / 1000.0);
                int cu_restHundreds = cu_restThousands - cu_Thousands * 1000;
                int cu_Hundreds = (int)Math.Floor(cu_restHundreds / 100.0);
                int cu_restTens = cu_restHundreds - 100 * cu_Hundreds;
                int cu_Tens = (int)Math.Floor(cu_restTens / 10.0);

                int s = 10000 * cu_tenThousands + 1000 * cu_Thousands + 100 * cu_Hundreds + 10 * cu_Tens + p;
                if (s < TotalPageNumber)
                    SelectedPageNumber = s;
                else
                    SelectedPageNumber = TotalPageNumber;
            }

            // The press came from inside the panel, so the flag set by the control's
            // PreviewMouseDown is cleared here. Nothing in this handler closes the popup, and the
            // columns are rebuilt around the new selection.
            IsClickedOnPopup = false;
            DrawDigits();

            if (bkc == null)
                bkc = this.FindParentControl<Controls.BookControl>(this);
            if (bkc != null)
            {
                // When the BookControl state's dfg435fgddfg45754dfg343 flag is set,
                // svserwemnooqwomnsfew runs before the page is passed on and ldfdsaovueronote runs
                // after it, in that order.
                if (bkc.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                    bkc.svserwemnooqwomnsfew();

                // The locally chosen page is passed on with the flags false and true.
                // SelectedPageNumber is not read back from the BookControl here.
                bkc.upsdkoeorweosdjmsieg(SelectedPageNumber, false, true);

                if (bkc.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                    bkc.ldfdsaovueronote();

                // At a zoom rate of 150 or more, udppeloowoowemj receives the page number held in
                // the BookControl state rather than the local SelectedPageNumber.
                if (bkc.myZoom.ZmRate >= 150 && bkc.ew4r324dsfsd != null && bkc.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    bkc.udppeloowoowemj(bkc.ew4r324dsfsd.dfg43dfg4534dfg);

                // Every click ends by resetting df45324654rdfgddfgd.direction to Direction.None.
                bkc.df45324654rdfgddfgd.direction = Direction.None;
            }
        }


        /// <summary>
        /// Depth-first search of the visual tree below reference. Each child's name is checked
        /// before its descendants, so the first match in child order wins. Visual children that are
        /// not FrameworkElements are neither matched nor searched, and a null reference returns
        /// null.
        /// </summary>
        public static FrameworkElement FindChild(FrameworkElement reference, string childName)
        {
            FrameworkElement retval = null;

            if (reference != null)
            {
                int count = VisualTreeHelper.GetChildrenCount(reference);

                for (int i = 0; i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(reference, i) as FrameworkElement;

                    if (child != null && child.Name == childName)
                        return child;

                    // retval is replaced for each child, and the loop stops at the first child
                    // whose subtree returned a match. A miss in one subtree leaves it null for the
                    // next iteration.
                    if (child != null)
                        retval = FindChild(child, childName);

                    if (retval != null)
                        break;
                }
            }
            return retval;
        }

        private void PageNumberDigitsControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Caches the ancestor BookControl once the control is in the visual tree. This is the
            // value tgbt_Checked relies on, since that handler never looks it up itself.
            bkc = this.FindParentControl<Controls.BookControl>(this);
        }
        private void PageNumberDigitsControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The flag ends true only for presses whose original source lies inside the digits
            // panel. ClosePopup reads it to keep the popup open when LostFocus follows such a
            // press.
            IsClickedOnPopup = false;
            if (FindParentControl(e.OriginalSource as FrameworkElement, "DigitsStackPanel"))
                IsClickedOnPopup = true;
        }
        /// <summary>
        /// Starts at the parent, so the object passed in is never returned even if it is a T. It
        /// climbs to the visual root and returns null when no ancestor matches.
        /// </summary>
        public T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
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
        /// <summary>
        /// Returns true when a FrameworkElement ancestor carries the given name. The climb stops at
        /// the first ancestor that is not a FrameworkElement, so names above such an element are
        /// never reached.
        /// </summary>
        public bool FindParentControl(FrameworkElement outerDepObj, string name)
        {
            FrameworkElement dObj = VisualTreeHelper.GetParent(outerDepObj) as FrameworkElement;

            if (dObj == null) return false;

            if (dObj.Name == name)
                return true;

            while ((dObj = VisualTreeHelper.GetParent(dObj) as FrameworkElement) != null)
            {

                if (dObj.Name == name)
                    return true;
            }

            return false;
        }

        private void PageNumberDigitsControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // IsDigitPopup is cleared whenever focus leaves, whatever IsClickedOnPopup says.
            // ClosePopup then decides whether the popup itself closes.
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                  && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsDigitPopup = false;
            ClosePopup();
        }

        public void ClosePopup()
        {
            // A press inside the digits panel keeps the popup open. Otherwise the popup closes and
            // the toggle is unchecked, which also runs tgbt_Unchecked.
            if (pp != null && !IsClickedOnPopup)
            {
                pp.IsOpen = false;
                tgbt.IsChecked = false;

                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                  && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsDigitPopup = false;
            }
            // Cleared on every call, so one press inside the panel protects only the next close
            // attempt.
            IsClickedOnPopup = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are looked up after base.OnApplyTemplate has built the template. Each
            // application of a template looks up its parts again and subscribes to them.
            pp = this.Template.FindName("DigitPopup2", this) as Popup;
            if (pp != null)
            {
                pp.Opened += Pp_Opened;
                pp.Closed += Pp_Closed;
            }
            tgbt = this.Template.FindName("PART_RulerDigitsToggleButton", this) as ToggleButton;
            if (tgbt != null)
            {
                tgbt.Unchecked += tgbt_Unchecked;
                tgbt.Checked += tgbt_Checked;
            }
            stp = this.Template.FindName("DigitsStackPanel", this) as StackPanel;
        }
        /// <summary>
        /// The popup's open state is mirrored in the static mainWindow.sdfikioeorowe: true while
        /// open and false after closing, whichever path opened or closed it.
        /// </summary>
        private void Pp_Closed(object sender, System.EventArgs e)
        {
            mainWindow.sdfikioeorowe = false;
        }
        private void Pp_Opened(object sender, System.EventArgs e)
        {
            mainWindow.sdfikioeorowe = true;
        }

        /// <summary>
        /// Opens the popup only when the main window's gfhgf5645654fghgf exists, and sets
        /// IsDigitPopup before opening.
        /// </summary>
        private void tgbt_Checked(object sender, RoutedEventArgs e)
        {

            if (pp != null && System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsDigitPopup = true;
                pp.IsOpen = true;
            }
            // If the cached BookControl or its state is missing, the toggle is unchecked again, so
            // it does not stay checked without them. That runs tgbt_Unchecked and closes any popup
            // opened just above.
            if (bkc == null || bkc.ew4r324dsfsd == null || bkc.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                if (tgbt != null)
                    tgbt.IsChecked = false;
            }
        }

        private void tgbt_Unchecked(object sender, RoutedEventArgs e)
        {
            // Closing through the toggle needs both the popup part and a mainWindow with
            // dsfwsdrfr3432. Without them, unchecking leaves the popup as it is.
            if (pp != null && System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                  && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsDigitPopup = false;
                pp.IsOpen = false;
            }
        }
    }
}
