/*
 * Sends selection IDs from the allLibs model to allControls, where they feed the right tab control
 * and the book control. It also clamps the minimum and maximum tab-item sizes against each other,
 * wires the template parts in OnApplyTemplate, and creates sub-category tabs, either from the
 * new-tab button or during an import. The allLibs and allControls fields are shared by every
 * method here, and when one of them is null the code takes it from the main window. Before the
 * code reads dsfoo32ro32o90s3 or its nested objects, it first calls kjfgh34fgdhhgf or
 * fghfgh443rfgrnuy56tgh on them, and every lookup below keeps that order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Left;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Builds a LoadRightTabControlInputData and a LoadBookControlInputData, then passes them
        /// to allControls.sdfdsfwqu65464dfg and allControls.dfsgwdsf45324234. When IsKeying is set,
        /// the IDs come directly from dsfsdfs33qdcgdfds. Otherwise the method finds the sdf34e23fds
        /// entry whose adfs234dfsdfd equals y4543dsfs3432dfd and takes its IDs from there.
        /// </summary>
        private void UpdateRightTabControlUI()
        {
            // Nothing is sent to allControls while either left control's static IsKeying flag is
            // true, and the current right-side state stays as it is.
            if (SyleVia.Tab.Left.LeftTabControl.IsKeying || LeftTopTab.LeftTopTabControl.IsKeying)
            {
                return;
            }

            // In the keyed path, the selected sub-category is dsfsdfs33qdcgdfds.adf4ygfgh54fg, so
            // the method does not search sdf34e23fds.
            if (IsKeying)
            {
                // Collect data input to RightTabControl and BookControl
                List<string[]> ToBeLoadedRightTabControlIDs = new List<string[]>();

                // Stays null if no entry in dfgdf43dfg433 matches. In that case allControls
                // receives a null selected ID and an empty ID list.
                string SelectedRightTabControlID = null;

                // Both input objects start empty and are filled only inside the matching loop
                // iteration.
                LoadRightTabControlInputData tpcInputData = new LoadRightTabControlInputData();
                LoadBookControlInputData bookControlInputData = new LoadBookControlInputData();
                var allBooksIDs = new List<string[]>();

                // Returns before allControls is touched if any link of this chain is null. This
                // lets the loop below dereference the chain directly.
                if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null 
                    || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null) return;

                // Find SelectedRightTabControl
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                {
                    // kjfgh34fgdhhgf and fghfgh443rfgrnuy56tgh run before dfgdf43dfg433 is read,
                    // following the call order used throughout this file.
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                    }
                }
                // Linear search for the first entry whose fdgs4dfgdfg equals adf4ygfgh54fg. The
                // break below means each ID list gets at most one array.
                for (int g = 0; g < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; g++)
                {
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[g].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                    {
                        // LoadTabControlInputData
                        tpcInputData.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                        // The top and sub IDs are the current selections of dsfoo32ro32o90s3 and
                        // dsfsdfs33qdcgdfds, not values read from entry g.
                        tpcInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        tpcInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                        // SelectedBookID is left null when sdfgfds54fggdfgdfg454fgf is null.
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                        {
                            tpcInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                        }

                        // Right-tab ID triple, ordered as dsfsfsdf, y4543dsfs3432dfd,
                        // adf4ygfgh54fg. For example, IDs "L", "T" and "S" give {"L","T","S"}.
                        String[] r = new string[3];
                        r[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                        r[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        r[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        ToBeLoadedRightTabControlIDs.Add(r);
                        // Same value as r[2], which makes the single loaded right tab also the
                        // selected one.
                        SelectedRightTabControlID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                        // LoadBookControlInputData
                        String[] t = new string[4];
                        // The book array has the same three leading IDs as r plus a fourth slot.
                        // That slot stays null when there is no sdfgfds54fggdfgdfg454fgf.
                        t[0]= allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                        t[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        t[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                        {
                            t[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                        }

                        allBooksIDs.Add(t);

                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                        {
                            bookControlInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;//For restoring
                        }
                        
                        // The book control's top and sub IDs match the ones set on tpcInputData.
                        bookControlInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        bookControlInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        // The book data's WorkingLibID comes from dsfoo32ro32o90s3.dsfsfsdf, while
                        // tpcInputData.WorkingLibID above comes from allLibs.sdfsdf32343232sdf32.
                        bookControlInputData.WorkingLibID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null 
                            && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                        {
                            // TobePreLoadPageNum keeps its default when sdfgfds54fggdfgdfg454fgf
                            // is null.
                            bookControlInputData.TobePreLoadPageNum = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                        }

                        break;
                    }
                }
                    
                // Assigned even when no entry matched, so the receiver gets an empty list rather
                // than null.
                tpcInputData.ToBeLoadedRightTabControlIDs = ToBeLoadedRightTabControlIDs;
                tpcInputData.SelectedRightTabControlID = SelectedRightTabControlID;

                // The input data is passed first, and only afterwards is dsfds86745vbcvcx updated
                // to the same selected ID.
                allControls.sdfdsfwqu65464dfg(tpcInputData);
                allControls.dsfds86745vbcvcx = SelectedRightTabControlID;
                
                // IsKeying is set to true only in this branch. The non-keyed branch leaves the
                // LoadBookControlInputData default.
                bookControlInputData.IsKeying = true;
                bookControlInputData.ToBeLoadedBookControlIDs = allBooksIDs;
                allControls.dfsgwdsf45324234(bookControlInputData);
                // fgdf8567546 mirrors the book ID just sent, which is null when no book was found.
                allControls.fgdf8567546 = bookControlInputData.SelectedBookID;
                return;
            }
            else
            {
                // Update Book
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    // Non-keyed path: the matching sdf34e23fds entry supplies the sub-category,
                    // rather than dsfsdfs33qdcgdfds.
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    // Finds the first sdf34e23fds entry whose adfs234dfsdfd equals the selected
                    // y4543dsfs3432dfd. If none matches, the method ends without calling
                    // allControls.
                    for (int v = 0; v < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; v++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].fghfgh443rfgrnuy56tgh();
                            // An entry with no sub-categories clears both targets. Null input data
                            // goes to both load methods, both mirror fields become null, and the
                            // method returns.
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433.Count == 0)
                            {
                                allControls.sdfdsfwqu65464dfg(null);
                                allControls.dsfds86745vbcvcx = null;
                                allControls.dfsgwdsf45324234(null);
                                allControls.fgdf8567546 = null;
                                return;
                            }

                            // Looks for the sub-category whose fdgs4dfgdfg equals the entry's own
                            // adf4ygfgh54fg.
                            for (int w = 0; w < allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433.Count; w++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adf4ygfgh54fg)
                                {
                                    // Collect data input to RightTabControl and BookControl
                                    List<string[]> ToBeLoadedRightTabControlIDs = new List<string[]>();

                                    // Same three-ID layout as the keyed path. Here the second and
                                    // third IDs come from sdf34e23fds[v] and its matching
                                    // sub-category.
                                    String[] t = new string[3];
                                    t[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                    t[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd;
                                    t[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;

                                    ToBeLoadedRightTabControlIDs.Add(t);

                                    // Set here and again after sdfdsfwqu65464dfg is called below,
                                    // both times to the same ID.
                                    allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;
                                    // Unlike the keyed path, WorkingLibID is not set on this
                                    // tpcInputData.
                                    LoadRightTabControlInputData tpcInputData = new LoadRightTabControlInputData();
                                    tpcInputData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd;
                                    tpcInputData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;

                                    // Takes the first item in sdf34dsfsd whose ghfghfg545 equals
                                    // the sub-category's fdgs4dfgdfg. If none matches,
                                    // SelectedBookID stays null.
                                    for (int q = 0; q < allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].sdf34dsfsd.Count; q++)
                                    {
                                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].sdf34dsfsd[q].ghfghfg545 == allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg)
                                        {
                                            tpcInputData.SelectedBookID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].sdf34dsfsd[q].dsf3r3d;
                                            break;
                                        }
                                    }

                                    // LoadBookControlInputData
                                    LoadBookControlInputData bookControlData = new LoadBookControlInputData();
                                    var allBooksIDs = new List<string[]>();

                                    // The first three slots come from the matched sub-category.
                                    // The fourth slot and the restore ID are read from
                                    // dsfsdfs33qdcgdfds instead.
                                    String[] r = new string[4];
                                    r[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                    r[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd;
                                    r[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;

                                    // fghfgh443rfgrnuy56tgh is called on dsfsdfs33qdcgdfds before
                                    // its ghdfg4534fgfdd is read on the next lines.
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                    {
                                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                    }

                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        r[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                    }

                                    allBooksIDs.Add(r);

                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        // For restoring
                                        bookControlData.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                    }

                                    // SelectedSubCatID is taken from
                                    // dsfsdfs33qdcgdfds.adf4ygfgh54fg, while SelectedTopCatID
                                    // comes from sdf34e23fds[v].
                                    bookControlData.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                    bookControlData.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd;
                                    bookControlData.WorkingLibID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null
                                        && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        bookControlData.TobePreLoadPageNum = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }

                                    // Collect data for RightTabControl
                                    tpcInputData.ToBeLoadedRightTabControlIDs = ToBeLoadedRightTabControlIDs;
                                    tpcInputData.SelectedRightTabControlID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;

                                    // The right tab control gets exactly one ID array, and its
                                    // selected ID is that array's sub-category.
                                    allControls.sdfdsfwqu65464dfg(tpcInputData);

                                    allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[w].fdgs4dfgdfg;
                                    // Collect data for BookControl
                                    bookControlData.ToBeLoadedBookControlIDs = allBooksIDs;

                                    allControls.dfsgwdsf45324234(bookControlData);
                                    // As in the keyed path, fgdf8567546 mirrors whatever book ID
                                    // was set, which can be null.
                                    allControls.fgdf8567546 = bookControlData.SelectedBookID;
                                    return;
                                }
                            }
                            // The top category was found but none of its sub-categories matched,
                            // so allControls keeps its earlier values.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CLR wrapper that reads and writes TabItemMinWidthProperty through GetValue and SetValue.
        /// </summary>
        public double TabItemMinWidth
        {
            get { return (double)GetValue(TabItemMinWidthProperty); }
            set { SetValue(TabItemMinWidthProperty, value); }
        }
        /// <summary>
        /// Clamps a requested minimum width into 0..TabItemMaxWidth. With a max of 200, 250 gives
        /// 200, -5 gives 0.0, and 120 stays 120. NaN fails both comparisons and becomes 0.0.
        /// </summary>
        private static object CoerceMinWidth(DependencyObject d, object value)
        {
            CustomTabControl tabControl = (CustomTabControl)d;
            double newValue = (double)value;
            if (newValue > tabControl.TabItemMaxWidth)
                return tabControl.TabItemMaxWidth;
            return newValue > 0 ? newValue : 0.0;
        }

        public double TabItemMinHeight
        {
            get { return (double)GetValue(TabItemMinHeightProperty); }
            set { SetValue(TabItemMinHeightProperty, value); }
        }
        /// <summary>
        /// Same clamping as CoerceMinWidth, but against TabItemMaxHeight. With a max of 30, 40
        /// gives 30 and -1 gives 0.0.
        /// </summary>
        private static object CoerceMinHeight(DependencyObject d, object value)
        {
            CustomTabControl tabControl = (CustomTabControl)d;
            double newValue = (double)value;
            if (newValue > tabControl.TabItemMaxHeight)
                return tabControl.TabItemMaxHeight;
            return newValue > 0 ? newValue : 0.0;
        }

        public double TabItemMaxWidth
        {
            get { return (double)GetValue(TabItemMaxWidthProperty); }
            set { SetValue(TabItemMaxWidthProperty, value); }
        }
        /// <summary>
        /// Raises a requested maximum width up to TabItemMinWidth but never lowers it. With a min
        /// of 100, 80 gives 100 and 300 stays 300.
        /// </summary>
        private static object CoerceMaxWidth(DependencyObject d, object value)
        {
            CustomTabControl tabControl = (CustomTabControl)d;
            double newValue = (double)value;
            if (newValue < tabControl.TabItemMinWidth)
                return tabControl.TabItemMinWidth;
            return newValue;
        }

        public double TabItemMaxHeight
        {
            get { return (double)GetValue(TabItemMaxHeightProperty); }
            set { SetValue(TabItemMaxHeightProperty, value); }
        }
        /// <summary>
        /// Raises a requested maximum height up to TabItemMinHeight. With a min of 20, 10 gives 20.
        /// </summary>
        private static object CoerceMaxHeight(DependencyObject d, object value)
        {
            CustomTabControl tabControl = (CustomTabControl)d;
            double newValue = (double)value;
            if (newValue < tabControl.TabItemMinHeight)
                return tabControl.TabItemMinHeight;
            return newValue;
        }

        /// <summary>
        /// Any min/max change re-measures the tab panel so the new limits take effect. Before a
        /// template exists there is no panel, so the change is only stored.
        /// </summary>
        private static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomTabControl tabControl = (CustomTabControl)d;
            if (tabControl.Template == null)
                return;
            CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(tabControl);
            if (panel != null)
                panel.InvalidateMeasure();
        }

        /// <summary>
        /// base.OnApplyTemplate runs first so the template's named parts exist before
        /// Template.FindName is called.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The drop-down part is optional. Without it, no tab menu is built.
            _toggleButton = Template.FindName("PART_TabDropDown", this) as ToggleButton;
            if (_toggleButton != null)
            {
                ContextMenu cm = new ContextMenu();
                cm.PlacementTarget = _toggleButton;
                cm.Placement = PlacementMode.Bottom;
                // Caps the menu at 45% of the primary screen's full height. For example, 1040
                // gives 468.
                cm.MaxHeight = SystemParameters.FullPrimaryScreenHeight * 0.45;
                // TryFindResource returns null when TabMenuStyle is absent, and the menu then
                // keeps its default style.
                cm.Style = Application.Current.TryFindResource("TabMenuStyle") as Style;
                cm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                // The two-way binding keeps ContextMenu.IsOpen and ToggleButton.IsChecked in step.
                // Checking the button opens the menu, and closing the menu unchecks the button.
                Binding b = new Binding();
                b.Source = _toggleButton;
                b.Mode = BindingMode.TwoWay;
                b.Path = new PropertyPath(ToggleButton.IsCheckedProperty);
                cm.SetBinding(ContextMenu.IsOpenProperty, b);
                
                _toggleButton.ContextMenu = cm;
                _toggleButton.Checked += DropdownButton_Checked;
            }

            // Each of these fields is looked up only while it is null. A later template
            // application therefore keeps the element found the first time.
            if (scrollViewer == null)
            {
                scrollViewer = Template.FindName("PART_TabScrollViewer", this) as ScrollViewer;
            }

            if (repeatLeft == null)
            {
                repeatLeft = Template.FindName("PART_TabRepeatLeft", this) as RepeatButton;
                // Click handlers are attached only when repeatLeft is first found. Each click
                // calls shuffSelectedItem(-1) and then sdafsoijk34io3o0i909dfgijk34.
                if (repeatLeft != null)
                    repeatLeft.Click += (a, b) => { shuffSelectedItem(-1); jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34(); };
            }

            if (repeatRight == null)
            {
                repeatRight = Template.FindName("PART_TabRepeatRight", this) as RepeatButton;
                // Mirror of the left button: shuffSelectedItem(1), then the same follow-up call.
                if (repeatRight != null)
                    repeatRight.Click += (a, b) => { shuffSelectedItem(1); jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34(); };
            }

            if (cvt == null)
            {
                cvt = Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
            }

            if (gd == null)
            {
                gd = Template.FindName("PART_CustTabGrid", this) as Grid;
            }

            if (gd != null)
            {
                // Passes the grid's actual width to cvt.instructedWidth and re-measures. The width
                // is used only when finite and positive, so a width of 0 while collapsed keeps the
                // last value.
                gd.SizeChanged += (a, b) => {
                    if (cvt != null && !double.IsNaN(gd.ActualWidth) && !double.IsInfinity(gd.ActualWidth) && gd.ActualWidth > 0)
                    {
                        cvt.instructedWidth = gd.ActualWidth;
                        cvt.InvalidateMeasure();
                    }
                };
            }

            // The new-tab and import buttons are looked up on every template application. The
            // new-tab button calls AddNewSubCat.
            var PART_TabNewTabButton = Template.FindName("PART_TabNewTabButton", this) as ButtonBase;
            if (PART_TabNewTabButton != null)
            {
                PART_TabNewTabButton.Click += (a, b) => { AddNewSubCat(); };
            }

            var PART_ImportFile = Template.FindName("PART_ImportFile", this) as ButtonBase;
            if (PART_ImportFile != null)
            {
                PART_ImportFile.Click += (a, b) => 
                {
                    ImportFileFromButton();
                };
            }
        }

        /// <summary>
        /// Shows the import dialog with the already-opened files and asks for sub-category folders
        /// only. It makes sure a library and a top category exist, hands the chosen files to the
        /// selected LeftTabItem, and then saves dsfoo32ro32o90s3 and dsfsdfs33qdcgdfds.
        /// </summary>
        private void ImportFileFromButton()
        {
            List<string> OpendFiles = new List<string>();
            // OpendFiles stays empty when droelsooewo or its InfoString is null. In that case the
            // dialog receives an empty list.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
            {
                for (int m = 0; m < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; m++)
                {
                    OpendFiles.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[m]);
                }
            }
            var myPDFFile = SyleVia.Controls.MyFolderBrowser.ShowImportFile(OpendFiles, SyleVia.Controls.PathType.SubCatFoldersOnly);
            
            // An empty or null result ends the method without changes.
            if (myPDFFile != null && myPDFFile.Count > 0)
            {
                // Falls back to the main window's allLibs. The method returns if that is also
                // null.
                if (allLibs == null)
                {
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    }
                    if (allLibs == null) return;
                }
                
                // With no entries in sdfer3wer, a library is added through MyLeftTopTabControl.
                // The new sdfsdf32343232sdf32 is then stored both as the Tag of dfd967856dfg and
                // as xfsdfbngrteer.
                if (allLibs.sdfer3wer.Count == 0)
                {
                    SyleVia.Interface.LeftTopTab.LeftTopTabControl y = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                    if (y == null) return;
                    y.AddNewLib();
                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;

                    allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                }
                
                if (allLibs.dsfoo32ro32o90s3 == null) return;
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // A top category is created when none exists or none is selected. Its
                // y4543dsfs3432dfd is copied to dsfssdf34r23423.Tag and sada5643543.
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                {
                    allControls.dfd967856dfg.AddNewTopCat();
                    allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                    allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                }

                // The import runs only when the selected left item is a LeftTabItem and this
                // control has a Tag. Tag.ToString() is passed as the target.
                if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.SelectedItem != null 
                    && myPDFFile != null && myPDFFile.Count > 0 && allControls.dfd967856dfg.SelectedItem is LeftTabItem && Tag != null)
                {
                    (allControls.dfd967856dfg.SelectedItem as LeftTabItem).ImportPDFFile(myPDFFile,
                            SyleVia.Controls.TabControlType.CustomTabControl, Tag.ToString());
                }
                    
                // Save imported data
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    // rte4rtertre and fhfg546hggfh5654gfg run whenever files were chosen, even if
                    // the guard above skipped ImportPDFFile.
                    allLibs.dsfoo32ro32o90s3.rte4rtertre();
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a sub-category named with Strings.Untitled and a number, and shows it as a new tab.
        /// It creates its two folders, selects and focuses the tab, raises TabItemAdded and
        /// enqueues a NewSubCatCommandItem on MyFileCommandStack.
        /// </summary>
        public void AddNewSubCat()
        {
            // Reads both fields from the main window when either one is null. If either is still
            // null, the method returns before touching any tabs.
            if (allLibs == null || allControls == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                {
                    return;
                }
            }
            
            // Adds a library first when sdfer3wer is empty or there is no dsfoo32ro32o90s3, using
            // the same path as the import.
            if (allLibs.sdfer3wer.Count == 0 || allLibs.dsfoo32ro32o90s3 == null)
            {
                SyleVia.Interface.LeftTopTab.LeftTopTabControl y = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (y == null) return;
                y.AddNewLib();
            }

            // Collects the new sub-category object for the command item built at the end.
            List<dsfgsedfsdfds343> myAfds = new List<dsfgsedfsdfds343>();

            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // Unlike the import path, the new top category's ID goes to this control's Tag and
                // to sada5643543.
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
                {
                    allControls.dfd967856dfg.AddNewTopCat();
                    this.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                    allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                }
            }
            
            CustomTabItem TmpCreatedTabItem = new CustomTabItem();

            TmpCreatedTabItem.TabItemTextBlock = new TextBlock();

            TmpCreatedTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);

            TmpCreatedTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            TmpCreatedTabItem.TabItemTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            TmpCreatedTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;

            // Same text styling as ImportNewSubCat, plus a fixed foreground brush.
            TmpCreatedTabItem.TabItemTextBlock.FontSize = 10.3;
            BrushConverter bc = new BrushConverter();
            SolidColorBrush b = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            // Freezing makes the brush read-only, so WPF can share it without tracking changes.
            b.Freeze();
            TmpCreatedTabItem.TabItemTextBlock.Foreground = b;

            // Both keep their defaults, 0 and null, when no sdf34e23fds entry matches the selected
            // top category.
            String WorkingSubFolder = null; int kindex = 0;
            string SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == SelectedTopCatID)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                    // kindex comes from fdkhgj546gfdhgh43df on the matching entry, and
                    // WorkingSubFolder from its sdfsd324dvcv3.
                    kindex = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fdkhgj546gfdhgh43df();
                    WorkingSubFolder = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3;
                    break;
                }
            }
            
            // Joins the localized text and the number with a space. For example, kindex 3 gives
            // Strings.Untitled followed by " 3".
            String NewSubFolderName = Strings.Untitled + " " + kindex.ToString();

            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                // As in ImportNewSubCat, the ID that dfghfgd54654gfhfgf returns becomes the tab's
                // Tag. The Tag then names both the text block and the folders below.
                TmpCreatedTabItem.Tag = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfghfgd54654gfhfgf(NewSubFolderName);
            }

            TmpCreatedTabItem.TabItemTextBlock.Name = TmpCreatedTabItem.Tag.ToString();
            TmpCreatedTabItem.IsTabStop = false;
            TmpCreatedTabItem.TabItemTextBlock.Text = NewSubFolderName;

            TmpCreatedTabItem.Header = TmpCreatedTabItem.TabItemTextBlock;

            // The item is added to Items before its folders are created. A folder failure
            // therefore still leaves the tab in place.
            Items.Add(TmpCreatedTabItem);

            try
            {
                // Path is root, then sdf3432gfsdf, then WorkingSubFolder, then the new Tag. The
                // same path is created under a second root on the next lines. DirectoryInfo.Create
                // is called only when the folder does not exist yet.
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf), WorkingSubFolder), TmpCreatedTabItem.Tag.ToString()));
                if (!di.Exists)
                {
                    di.Create();
                }
                System.IO.DirectoryInfo di2 = new System.IO.DirectoryInfo(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf), WorkingSubFolder), TmpCreatedTabItem.Tag.ToString()));
                if (!di2.Exists)
                {
                    di2.Create();
                }
            }
            catch
            {
            }

            // Selects the new tab, scrolls the panel so it is visible, then gives it focus.
            this.SelectedItem = TmpCreatedTabItem;

            CustomVirtualizingTabPanel cvtp = FindVirtualizingTabPanel(this);
            if (cvtp != null)
                cvtp.MakeVisible(TmpCreatedTabItem, Rect.Empty);

            TmpCreatedTabItem.Focus();

            // Fire Event
            if (TabItemAdded != null)
            {
                // Raised only when a handler is attached, with the new item as the argument.
                TabItemAdded(this, new TabItemEventArgs(TmpCreatedTabItem));
            }

            // Finds the sub-category just created under the selected top category by matching its
            // fdgs4dfgdfg to the new Tag, and keeps it for the command item.
            string cmpSelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            for (int v = 0; v < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; v++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].adfs234dfsdfd == cmpSelectedTopCatID)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].fghfgh443rfgrnuy56tgh();
                    for (int n = 0; n < allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433.Count; n++)
                    {
                        if (TmpCreatedTabItem.Tag != null && TmpCreatedTabItem.Tag as String == allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[n].fdgs4dfgdfg)
                        {
                            myAfds.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].dfgdf43dfg433[n]);
                            break;
                        }
                    }

                    // fhfg546hggfh5654gfg runs on the matching top-category entry even when no
                    // sub-category matched.
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[v].fhfg546hggfh5654gfg();
                    break;
                }
            }
            // IsWorkingOnFiles stays true while the command item is built and enqueued, and is set
            // back to false right after Enqueue.
            SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = true;
            SyleVia.Controls.NewSubCatCommandItem myCommandItem = new SyleVia.Controls.NewSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, myAfds);
            myCommandItem.TabType = SyleVia.Controls.TabControlType.CustomTabControl;

            myCommandItem.CreatedTimeTick = DateTime.Now.Ticks;
            // PosInt records the new tab's index in Items. For example, it is 4 when four tabs
            // were already present.
            myCommandItem.PosInt = Items.IndexOf(TmpCreatedTabItem);

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
            {
                // TabControlID stays unset unless the main window is a mainWindow with
                // allControls.
                myCommandItem.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
            }

            myCommandItem.TabItemID = TmpCreatedTabItem.Tag.ToString();

            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(myCommandItem);
            SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = false;
        }

        /// <summary>
        /// Creates a sub-category named name inside tpc and adds a matching tab with a highlight
        /// adorner. It then stores OriginalFileName on the new dsfgsedfsdfds343 and returns it.
        /// Unlike AddNewSubCat, it creates no folders, does not select the tab, raises no event and
        /// enqueues no command.
        /// </summary>
        public dsfgsedfsdfds343 ImportNewSubCat(String name, String OriginalFileName, fds43r45342dd tpc)
        {
            // A null tpc returns null before any tab is created.
            if (tpc == null) return null;
            // Takes allLibs and allControls from the main window when either is null. If either
            // stays null, it returns null.
            if (allLibs == null || allControls == null)
            {
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                {
                    return null;
                }
            }

            CustomTabItem TmpCreatedTabItem = new CustomTabItem();

            TmpCreatedTabItem.TabItemTextBlock = new TextBlock();

            TmpCreatedTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);

            TmpCreatedTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            TmpCreatedTabItem.TabItemTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            TmpCreatedTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;

            TmpCreatedTabItem.TabItemTextBlock.FontSize = 10.3;

            // The sub-category is created in the top category, and its ID becomes the tab's Tag.
            TmpCreatedTabItem.Tag = tpc.dfghfgd54654gfhfgf(name);

            // The text block's Name is the same ID string that is used as the tab's Tag.
            TmpCreatedTabItem.TabItemTextBlock.Name = TmpCreatedTabItem.Tag.ToString();
            TmpCreatedTabItem.IsTabStop = false;
            TmpCreatedTabItem.TabItemTextBlock.Text = name;

            TmpCreatedTabItem.Header = TmpCreatedTabItem.TabItemTextBlock;

            Items.Add(TmpCreatedTabItem);
            // The adorner is created after Items.Add, once the item belongs to this control.
            TmpCreatedTabItem.CreateHighLightAdorner();

            dsfgsedfsdfds343 deltreeNode = null;

            if (tpc != null)
            {
                // fghfgh443rfgrnuy56tgh is called on tpc before dfgdf43dfg433 is searched for the
                // new ID.
                tpc.fghfgh443rfgrnuy56tgh();
                for (int v = 0; v < tpc.dfgdf43dfg433.Count; v++)
                {
                    // Takes the first entry whose fdgs4dfgdfg equals the new Tag string. If none
                    // matches, deltreeNode stays null and nothing is saved.
                    if (tpc.dfgdf43dfg433[v].fdgs4dfgdfg == TmpCreatedTabItem.Tag.ToString())
                    {
                        deltreeNode = tpc.dfgdf43dfg433[v];
                        break;
                    }
                }
            }

            if (deltreeNode != null)
            {
                // sdfsty456gfhftgh receives OriginalFileName.
                deltreeNode.sdfsty456gfhftgh = OriginalFileName;
                // The sub-category is saved after its original folder name is set.
                deltreeNode.dfgdsfg454fdg454();
            }

            // Returns deltreeNode whenever the tab has a Tag. That value is null when no entry
            // matched.
            if (TmpCreatedTabItem != null && TmpCreatedTabItem.Tag != null)
                return deltreeNode;
            return null;
        }
    }
}
