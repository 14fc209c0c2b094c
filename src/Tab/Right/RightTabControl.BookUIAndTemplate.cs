/*
 * Extends RightTabControl with the code that sends the selected book to the book display, wires
 * the template buttons, keeps the tab-item size limits consistent, and creates new book tabs.
 * UpdateBookUI and UpdateSelectedBookUI read the selection chain under allLibs, refresh each level
 * through its update call, and hand a LoadBookControlInputData to allControls. While this control
 * is keying, UpdateBookUI instead sends a FastTagInfo straight to the main window's fast loading
 * control. ImportNewItem and AddNewItem make sure a library, top category and sub category exist,
 * then build the book and its RightTabItem. Both read allLibs and allControls, which they fetch
 * from the main window when either is null.
 */
using SyleVia.BookData;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Documents;

namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Sends the current book of the selection chain to the book display. When this control is
        /// not keying, a full load request goes to allControls. While it is keying, a single page
        /// goes straight to the fast loading control instead. Nothing is sent when the current book
        /// ID matches no entry of the book list.
        /// </summary>
        public void UpdateBookUI()
        {
            // The IsKeying flags of the three other tab controls are static, so any of them being
            // set stops this update, whatever this control is doing.
            if ((SyleVia.Tab.Left.LeftTabControl.IsKeying == true) ||
                (SyleVia.Interface.LeftTopTab.LeftTopTabControl.IsKeying == true) ||
                (SyleVia.Interface.Tab.CustomTabControl.IsKeying == true))
                return;

            // A broken selection chain clears the display: allControls gets a null request and its
            // current ID is reset to null. Past this check, each level of the chain is non-null,
            // so the null guards below always pass.
            if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null ||
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null ||
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null)
            {
                allControls.dfsgwdsf45324234(null);
                allControls.fgdf8567546 = null;
                return;
            }
            // Non-keying path: this builds a full load request for the current book and returns,
            // so the fast path after this block runs only while this control is keying.
            if (IsKeying == false)
            {
                // IDs is filled below but nothing in this method reads it.
                List<string> IDs = new List<string>();
                List<string[]> Ls = new List<string[]>();
                LoadBookControlInputData Input = new LoadBookControlInputData();
                // The request is flagged as keying even though this branch runs only when this
                // control's own IsKeying is false.
                Input.IsKeying = true;

                string CurID = null;
                // Each level is refreshed top-down before it is read, so the book list and current
                // IDs below reflect the latest data.
                if (allLibs.dsfoo32ro32o90s3 != null)
                     allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                if(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();

                // Linear search for the book whose dsf3r3d equals the chain's current book ID. The
                // break stops it at the first match, so at most one entry is ever added to Ls.
                // Example: with three books where the second matches, one path is built and the
                // loop ends at i = 1.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[i].dsf3r3d ==
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                    {
                        // The path is four IDs in order: library, top category, sub category,
                        // book. The same IDs also go into the request's separate fields.
                        string[] nwq = new string[4];
                        nwq[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf; 
                        nwq[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd; 
                        nwq[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        nwq[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                        Input.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                        Input.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        Input.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        Input.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                        Ls.Add(nwq);
                        IDs.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf);
                        CurID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf
                            ;
                        break;
                    }
                }

                // With no match, Ls is empty, so neither the load request nor the current ID is
                // touched, and the display keeps whatever it showed before.
                if (Ls.Count > 0)
                {
                    Input.ToBeLoadedBookControlIDs = Ls;
                    allControls.dfsgwdsf45324234(Input);
                    allControls.fgdf8567546 = CurID;
                }
                return;
            }

            // Keying path: the same top-down refresh and linear search as above, but the match
            // goes to the fast loader as a FastTagInfo instead of a load request.
            if (allLibs.dsfoo32ro32o90s3 != null)
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[i].dsf3r3d ==
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                {
                    SyleVia.Controls.FastTagInfo tagInfo = new SyleVia.Controls.FastTagInfo();
                    tagInfo.LibCatID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                    tagInfo.TopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    tagInfo.SubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                    tagInfo.BookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                    // PageNum and LoadingBook both come from the book's sdfgfds54fggdfgdfg454fgf
                    // member, so the page shown is whatever that object currently holds.
                    tagInfo.PageNum = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                    tagInfo.LoadingBook = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf;
                    // The tab index and keying direction are passed along so the fast loader knows
                    // which tab is involved and which way the user is stepping.
                    tagInfo.IdxNum = this.SelectedIndex;
                    tagInfo.direction = this.KeyingDirection;
                    tagInfo.ZoomRate = tagInfo.LoadingBook.fdg4357i7nbvn23865;
                    // A stored zoom of 0 is treated as unset and replaced by 100.
                    if (tagInfo.ZoomRate == 0) tagInfo.ZoomRate = 100;

                    // The fast path runs under the same checks as the tab's hover preview
                    // (RightTabItem.Hover.cs); otherwise nothing is shown during keying.
                    if (tagInfo.LoadingBook.gfhgf5645654fghgf != null &&
                        tagInfo.LoadingBook.dfgd43vcbv65435fg34 == false &&
                        tagInfo.LoadingBook.dgf43543fdgfdf == false)
                    {
                        // The main window is cast with as, and its fast loading control is checked
                        // for null. If that control is missing, the keying step shows nothing.
                        if (((Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null))
                        {
                            SyleVia.Controls.FastLoadingBookControl MyBookControl =
                                (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl;
                            if (MyBookControl != null)
                            {
                                // LoadedBook is assigned before LoadThisPage, so the page load
                                // works on the book carried in tagInfo.
                                MyBookControl.LoadedBook = tagInfo.LoadingBook;
                                MyBookControl.LoadThisPage(tagInfo);
                            }
                        }
                    }
                    // The loop stops after the first match, whether or not the fast loader
                    // accepted it.
                    break;
                }
            }
        }
        /// <summary>
        /// This method updates the Book that is loaded
        /// </summary>
        public void UpdateSelectedBookUI()
        {
            // Same guard as UpdateBookUI. Unlike UpdateBookUI, there is no check of this control's
            // own IsKeying and no search of the book list.
            if ((SyleVia.Tab.Left.LeftTabControl.IsKeying == true) ||
                (SyleVia.Interface.LeftTopTab.LeftTopTabControl.IsKeying == true) ||
                (SyleVia.Interface.Tab.CustomTabControl.IsKeying == true))
                return;

            // Any null level in the chain leaves all four entries of nwq null. The path is still
            // added to Ls, and the current ID then becomes null.
            List<string[]> Ls = new List<string[]>();
            LoadBookControlInputData Input = new LoadBookControlInputData();

            string CurID = null;
            string[] nwq = new string[4];
            // Every level is null-checked here before it is refreshed, so a partly built chain
            // does not throw in this method.
            if (allLibs.dsfoo32ro32o90s3 != null)
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
            // The request fields are filled only when the whole chain exists. Otherwise they keep
            // their defaults, and the request carries only the all-null path.
            if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null
                && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
            {
                nwq[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf; 
                nwq[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd; 
                nwq[2] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                nwq[3] = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                Input.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                Input.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                Input.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                Input.SelectedBookID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
            }
            Ls.Add(nwq);
            CurID = nwq[3];

            // Ls always holds exactly one path at this point, so a request is always sent and the
            // current ID is always overwritten.
            if (Ls.Count > 0)
            {
                Input.ToBeLoadedBookControlIDs = Ls;
                allControls.dfsgwdsf45324234(Input);
                allControls.fgdf8567546 = CurID;
            }
        }

        #region Dependency Properties
        /// <summary>
        /// Lower bound for tab-item width. The coerce callbacks keep it at or below
        /// TabItemMaxWidth.
        /// </summary>
        public Double TabItemMinWidth
        {
            get { return (Double)GetValue(TabItemMinWidthProperty); }
            set { SetValue(TabItemMinWidthProperty, value); }
        }

        /// <summary>
        /// Clamps a proposed minimum width into [0, TabItemMaxWidth]. Example: 150 with a maximum
        /// of 120 becomes 120; -5 becomes 0. NaN fails the w &gt; 0 test, so it also becomes 0.
        /// </summary>
        private static object CoerceMinWidth(DependencyObject d, object value)
        {
            RightTabControl control = (RightTabControl)d;
            var w = (double)value;

            if (w > control.TabItemMaxWidth)
            {
                return control.TabItemMaxWidth;
            }
            // Because the maximum is checked first, a negative maximum would be returned as is,
            // without the zero floor.
            return w > 0 ? w : 0;
        }

        public Double TabItemMinHeight
        {
            get { return (Double)GetValue(TabItemMinHeightProperty); }
            set { SetValue(TabItemMinHeightProperty, value); }
        }
        /// <summary>
        /// Same clamping as CoerceMinWidth, applied to heights: a proposed minimum above
        /// TabItemMaxHeight becomes that maximum, and a value that is not positive becomes 0.
        /// </summary>
        private static object CoerceMinHeight(DependencyObject d, object value)
        {
            RightTabControl control = (RightTabControl)d;
            var w = (double)value;

            if (w > control.TabItemMaxHeight)
            {
                return control.TabItemMaxHeight;
            }
            return w > 0 ? w : 0;
        }

        public Double TabItemMaxWidth
        {
            get { return (Double)GetValue(TabItemMaxWidthProperty); }
            set { SetValue(TabItemMaxWidthProperty, value); }
        }

        /// <summary>
        /// Raises a proposed maximum width to at least TabItemMinWidth. Example: 50 with a minimum
        /// of 80 becomes 80. There is no upper limit, so any larger value, including infinity,
        /// passes through unchanged.
        /// </summary>
        private static object CoerceMaxWidth(DependencyObject d, object value)
        {
            RightTabControl control = (RightTabControl)d;
            var w = (double)value;

            if (w < control.TabItemMinWidth)
            {
                return control.TabItemMinWidth;
            }
            return w;
        }

        public Double TabItemMaxHeight
        {
            get { return (Double)GetValue(TabItemMaxHeightProperty); }
            set { SetValue(TabItemMaxHeightProperty, value); }
        }
        /// <summary>
        /// Height counterpart of CoerceMaxWidth: a proposed maximum below TabItemMinHeight is
        /// raised to it, and any other value is kept as is.
        /// </summary>
        private static object CoerceMaxHeight(DependencyObject d, object value)
        {
            RightTabControl control = (RightTabControl)d;
            var w = (double)value;

            if (w < control.TabItemMinHeight)
            {
                return control.TabItemMinHeight;
            }
            return w;
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Change callback shared by the size limits. It only re-measures the tab panel and has no
        /// effect until a template has been applied.
        /// </summary>
        private static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RightTabControl control = (RightTabControl)d;

            // DONT LOAD THE DP BEFORE A TEMPLATE IS APPLIED
            if (control.Template == null)
                return;

            // GET REFERENCE OF 'VirtualizingRightTabPanel'
            VirtualizingRightTabPanel panel = RightHelper.FindVirtualizingTabPanel(control);

            // CALL 'InvalidateMeasure' SO THAT TABITEMS RESPOND ACCORDING TO NEW DIMENSIONS
            if (panel != null)
            {
                // Re-measuring the panel makes it lay out the tab items again within the new
                // bounds.
                panel.InvalidateMeasure();
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Looks up named parts of the control template and attaches click handlers to the ones
        /// that exist; a template lacking a part simply loses that button. Handlers are attached
        /// again on every template application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // REFERENCE TO 'SCROLLVIEWER' TEMPLATEPART
            ScrollViewer rightScrollViewer = Template.FindName(@"PART_RightScrollViewer", this) as ScrollViewer;

            // A RepeatButton raises Click over and over while it is held down, so holding this
            // part steps the selection repeatedly.
            repeatUp = Template.FindName(@"PART_RightTabRepeatLeft", this) as RepeatButton;
            if (repeatUp != null)
            {
                // The lambda captures rightScrollViewer once, when the template is applied. The
                // selection moves back by one only if that viewer was found, but the call after it
                // runs on every click either way.
                repeatUp.Click +=
                    (sender, args) =>
                    {
                        if (rightScrollViewer != null)
                        {
                            shuffSelectedItem(-1);
                        }

                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    };
            }

            repeatDown = Template.FindName(@"PART_RightTabRepeatRight", this) as RepeatButton;
            if (repeatDown != null)
            {
                // Mirror of the left button: it moves the selection forward by one when the scroll
                // viewer part exists, then makes the same call on every click.
                repeatDown.Click +=
                    (sender, args) =>
                    {
                        if (rightScrollViewer != null)
                        {
                            shuffSelectedItem(1);
                        }

                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    };
            }

            ButtonBase rightbuttonBase = Template.FindName(@"PART_NewRightTabButton", this) as ButtonBase;
            if (rightbuttonBase != null)
            {
                // Calls the parameterless AddNewItem overload, not the two-argument one in this
                // file.
                rightbuttonBase.Click += (sender, args) =>
                {
                    AddNewItem();
                };
            }

            // REFERENCE TO 'IMPORT FILE' BUTTONBASE
            ButtonBase importFileBase = Template.FindName(@"PART_ImportFile", this) as ButtonBase;
            if (importFileBase != null)
            {
                importFileBase.Click += (sender, args) =>
                {
                    ImportFileFromButton();
                };
            }
        }

        /// <summary>
        /// Offers the folders listed in InfoString to the import dialog. Any PDF files the user
        /// picks are imported into this control, using Tag as the target ID when it is set. A null
        /// source gives the dialog an empty folder list. A null or empty result imports nothing.
        /// </summary>
        private void ImportFileFromButton()
        {
            List<string> Folders = new List<string>();
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
            {
                for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                {
                    Folders.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                }
            }
            List<string> Imp = SyleVia.Controls.MyFolderBrowser.ShowImportFile(Folders,
                SyleVia.Controls.PathType.MultiplePDFFiles);

            if (Imp != null && Imp.Count > 0)
            {
                // Tag is passed as a string when present. Otherwise null is passed, and
                // ImportPDFFile handles the untagged case.
                if (this.Tag != null)
                {
                    ImportPDFFile(Imp, true, SyleVia.Controls.TabControlType.RightTabControl, this.Tag.ToString());
                    return;
                }
                ImportPDFFile(Imp, true, SyleVia.Controls.TabControlType.RightTabControl, null); 
            }
        }
        #endregion
        #region RightTabItem Management
        /// <summary>
        /// Creates a book in the given sub category and a tab for it, and returns the book, or null
        /// when the libraries, controls, sub category, or new book are missing. Unlike AddNewItem,
        /// the book is made on subcat itself, and MyRightTabControl and the header color are not
        /// set here.
        /// </summary>
        public dfsdfderew ImportNewItem(string Name, string fileName, SyleVia.BookData.dsfgsedfsdfds343 subcat)
        {
            // Either reference missing triggers a refresh of both from the main window. If either
            // is still null afterwards, nothing is created.
            if ((allLibs == null) || (allControls == null))
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }
            if ((allLibs == null) || (allControls == null)) return null;
            if (subcat == null) return null;
            // With no library at all, one is added through the left top tab control. The new
            // library's ID is then recorded on allControls so the rest of the UI follows it. If
            // that control cannot be found by name, the method gives up and returns null.
            if (allLibs.sdfer3wer.Count == 0)
            {
                SyleVia.Interface.LeftTopTab.LeftTopTabControl leftTopTab =
                    Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (leftTopTab != null)
                {
                    leftTopTab.AddNewLib();
                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer =
                    allLibs.sdfsdf32343232sdf32;
                }
                else { return null; }
            }
            if (allLibs.dsfoo32ro32o90s3 != null)
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // A top category is added when there are none or none is current, and its ID is
            // recorded on allControls the same way as the library's.
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 ||
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
            {
                allControls.dfd967856dfg.AddNewTopCat();
                allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                allControls.sada5643543 =
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }
            // Finds the current top category. If it has no sub categories or none is current, a
            // sub category is added and recorded. Both branches break, so only the first match is
            // handled.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 ||
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
                    {
                        allControls.saddasdweqwewqeqwe.AddNewSubCat();
                        allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        allControls.dsfds86745vbcvcx =
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                    }
                    else { break; }
                    break;
                }
            }
            // CREATE NEW TABITEM
            RightTabItem newItem = new RightTabItem();

            // CREATE HEADER TEXTBLOCK FOR TABITEM
            newItem.TabItemTextBlock = new TextBlock();
            // Header styling: the text stays on one line and is cut with an ellipsis when the tab
            // is too narrow.
            newItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            newItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            newItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            newItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            // Font Height
            newItem.TabItemTextBlock.FontSize = 10.3;
            BrushConverter bc = new BrushConverter();
            Brush Brush64 = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            Brush64.Freeze();
            dfsdfderew targetBook = null;
            // The sub category is refreshed before the book is created in it. If creation returns
            // null, the method exits before any tab item is added to Items.
            subcat.dfgshgddfgd();
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                targetBook = subcat.fgdfgfddgfd(Name, fileName);
                if (targetBook == null) return null;
                newItem.Tag = targetBook.dsf3r3d;
            }
            // The header TextBlock is named after the book ID held in Tag.
            newItem.TabItemTextBlock.Name = newItem.Tag.ToString();
            string NW = Name;
            newItem.TabItemTextBlock.Text = NW;
            newItem.Header = newItem.TabItemTextBlock;
            // Add the new TabItem to the Items collection of the controller
            this.Items.Add(newItem);

            // While IsWorkingOnData is set, the new tab is neither selected nor focused, so adding
            // many tabs in one pass does not move the selection each time.
            if (IsWorkingOnData == false)
            {
                // Select it
                this.SelectedItem = newItem;
            }
            // Use the VirtualizingRightTabPanel to prepare and display newItem
            VirtualizingRightTabPanel panel = RightHelper.FindVirtualizingTabPanel(this);
            // MakeVisible with Rect.Empty asks the virtualizing panel to bring the whole new item
            // into view.
            if (panel != null)
            {
                panel.MakeVisible(newItem, Rect.Empty);
            }

            if (IsWorkingOnData == false)
            {
                // Give it keyboard focus
                newItem.Focus();
            }

            // Raise the TabItemAdded event
            if (TabItemAdded != null)
            {
                TabItemAdded(this, new RightTabItemEventArgs(newItem));
            }
            // The highlight adorner is created only after the item has been added, selected and
            // made visible.
            newItem.CreateHighLightAdorner();

            // After the tab exists, the current top category and the given sub category each get
            // their own follow-up call. For the top category, only the first entry matching the
            // current ID is used.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                    break;
                }
            }
            subcat.dfgdsfg454fdg454();
            return targetBook;
        }
        /// <summary>
        /// This method will add new RightTabItem
        /// </summary>
        public dfsdfderew AddNewItem(string Name, string OriginalFileName)
        {
            // Same two-step fetch as ImportNewItem: a missing reference refreshes both from the
            // main window, and a reference still missing afterwards ends the method.
            if ((allLibs == null) || (allControls == null))
            {
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            }
            if ((allLibs == null) || (allControls ==null)) return null;
            if (allLibs.sdfer3wer.Count == 0)
            {
                SyleVia.Interface.LeftTopTab.LeftTopTabControl leftTopTab =
                    Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (leftTopTab != null)
                {
                    leftTopTab.AddNewLib();
                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer =
                    allLibs.sdfsdf32343232sdf32;
                }
                else { return null; }
            }
            if (allLibs.dsfoo32ro32o90s3 != null)
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // Same top-category and sub-category setup as in ImportNewItem, so the new book always
            // has a current category pair to go into.
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 ||
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
            {
                allControls.dfd967856dfg.AddNewTopCat();
                allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                allControls.sada5643543 =
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 ||
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
                    {
                        allControls.saddasdweqwewqeqwe.AddNewSubCat();
                        allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                        allControls.dsfds86745vbcvcx =
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                    }
                    else { break; }
                    break;
                }
            }
            // CREATE NEW TABITEM
            RightTabItem newItem = new RightTabItem();

            // CREATE HEADER TEXTBLOCK FOR TABITEM
            newItem.TabItemTextBlock = new TextBlock();
            newItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            newItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            newItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            newItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            // Font Height
            newItem.TabItemTextBlock.FontSize = 10.3;
            // Set Color
            BrushConverter bc = new BrushConverter();
            // The brush is frozen, which makes it unmodifiable and shareable. It colors the header
            // only when IsWorkingOnData is false; otherwise the TextBlock keeps its default
            // foreground.
            Brush Brush64 = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            Brush64.Freeze();
            if (IsWorkingOnData == false)
            {
                newItem.TabItemTextBlock.Foreground = Brush64;
            }
            dfsdfderew targetBook = null;
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                // Unlike ImportNewItem, the book comes from the top-level object's own creation
                // call, and its result is not checked for null before dsf3r3d is read.
                targetBook = allLibs.dsfoo32ro32o90s3.dfgds43hgjh54(Name, OriginalFileName);
                newItem.Tag = targetBook.dsf3r3d;
            }
            // This back-reference lets the item reach the control that owns it.
            newItem.MyRightTabControl = this;
            newItem.TabItemTextBlock.Name = newItem.Tag.ToString();
            string NW = Name;
            newItem.TabItemTextBlock.Text = NW;
            newItem.Header = newItem.TabItemTextBlock;
            // Add the new TabItem to the Items collection of the controller
            this.Items.Add(newItem);

            // The select, reveal, focus and announce steps match ImportNewItem, including skipping
            // selection and focus while IsWorkingOnData is set.
            if (IsWorkingOnData == false)
            {
                // Select it
                this.SelectedItem = newItem;
            }
            // Use the VirtualizingRightTabPanel to prepare and display newItem
            VirtualizingRightTabPanel panel = RightHelper.FindVirtualizingTabPanel(this);
            if (panel != null)
            {
                panel.MakeVisible(newItem, Rect.Empty);
            }

            if (IsWorkingOnData == false)
            {
                // Give it keyboard focus
                newItem.Focus();
            }

            // Raise the TabItemAdded event
            if (TabItemAdded != null)
            {
                TabItemAdded(this, new RightTabItemEventArgs(newItem));
            }

            // For the current top category, this refreshes it and makes its follow-up call. It
            // then searches its sub categories for the one whose ID equals its current sub
            // category ID and makes the same follow-up call on that one only.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();
                            break;
                        }
                    }
                    break;
                }
            }

            // Every tab's width is recomputed, because adding an item changes how the space is
            // shared. The as cast assumes each entry in Items is a RightTabItem.
            for (int i = 0; i < this.Items.Count; i++)
            {
                (this.Items[i] as RightTabItem).UpdateWidth();
            }
            return targetBook;
        }
        #endregion
    }
}
