/*
 * Shows the snapshot entries held in AllShots as a list and ties each one to the book data and
 * controls that the main window (mainWindow) exposes as allLibs and allControls. Hovering over an
 * entry starts a 0.24-second DispatcherTimer. Its tick either turns the book already in
 * allControls to the entry's page, or passes the entry's IDs to allControls in a
 * LoadBookControlInputData. A left click checks that the entry's book still exists, opens it at
 * the stored page, zoom, angle and scroll offsets, and lays a ShowSnapShotAdorner over myZoom. A
 * right-click menu built on each release offers copy, delete, undo, clear all, delete-removed and
 * print, with SavedShots holding what one undo restores. Snapshots load once on the first Loaded
 * event and are saved on the main window's Closing only after that load.
 */
namespace SyleVia.Controls
{
    /// <summary>
    /// SnapshotViewControl.xaml 的交互逻辑
    /// </summary>
    public partial class SnapshotViewControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created in the constructor and bound as LbxMenu's DataContext; the handlers below index
        /// AllShots.Shots with list-box indexes, so the list must show Shots in the same order.
        /// </summary>
        public SnapShots AllShots;
        /// <summary>
        /// XmlIgnore keeps this and the other marked members out of XmlSerializer output.
        /// SavedShots is the undo buffer: it holds the one entry removed by delete or the close
        /// button, or all entries dropped by clear all or delete-removed, and it is emptied after
        /// an undo.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private System.Collections.ObjectModel.ObservableCollection<SnapShotItem> SavedShots;
        /// <summary>
        /// Entries supplied by other code before LoadPreLoadedSnapShots runs; that method moves
        /// them into AllShots and then clears this collection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.ObjectModel.ObservableCollection<SnapShotItem> PreLoadedSnapShots;
        /// <summary>
        /// Set together with IsPreLoadedSnapShotsLoading once the merge starts and never reset
        /// here, so LoadPreLoadedSnapShots merges at most once per control instance.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private bool IsPreLoadedSnapShotsLoaded;
        [System.Xml.Serialization.XmlIgnore]
        private bool IsPreLoadedSnapShotsLoading;
        /// <summary>
        /// Becomes true on the first Loaded event; Closing saves only when it is true, so no save
        /// happens for a control whose snapshots were never loaded.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSnapShotLoaded;

        /// <summary>
        /// Entry under the pointer as found by Bd_MouseEnter_1, and null once the pointer leaves;
        /// both the timer tick and IsTimerWorking do nothing useful while it is null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private SnapShotItem MouseOverSnapItem;
        /// <summary>
        /// Last entry ID the tick acted on; an equal CurrentSnapItemID makes the tick return early,
        /// so hovering that same entry again has no effect.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private string PreviousSnapItemID;
        [System.Xml.Serialization.XmlIgnore]
        private string CurrentSnapItemID;

        /// <summary>
        /// Created lazily on the first hover and then reused; it is stopped on mouse leave and once
        /// the tick acts on an entry.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Windows.Threading.DispatcherTimer LoadBookTimer;
        /// <summary>
        /// Page of the hovered entry, compared with PreviousPageNum when the hovered entry belongs
        /// to the book already in allControls.fgdf8567546; the page is turned only when the two
        /// differ.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private int CurrentPageNum;
        [System.Xml.Serialization.XmlIgnore]
        private int PreviousPageNum;

        /// <summary>
        /// Entry under the pointer at the last left press on the list, or null when no generated
        /// container was under it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private SnapShotItem ClickedSnapItem;

        /// <summary>
        /// Set when any entry's book is found missing from allLibs and never cleared here; while
        /// true the context menu carries the delete-removed item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private bool FoundRemovedTitle;

        /// <summary>
        /// AllShots is created and bound before the handlers are attached. Closing is hooked only
        /// if Application.Current.MainWindow is already a mainWindow when the control is built;
        /// otherwise this control never saves on close.
        /// </summary>
        public SnapshotViewControl()
        {
            this.InitializeComponent();
            this.AllShots = new SnapShots();
            LbxMenu.DataContext = AllShots;
            // LayoutUpdated fires after every layout pass of the list, so LbxMenu_LayoutUpdated
            // runs very often.
            LbxMenu.LayoutUpdated += this.LbxMenu_LayoutUpdated;
            // A preview (tunnelling) handler sees the press before the list item handles the
            // ordinary MouseLeftButtonDown.
            this.LbxMenu.PreviewMouseLeftButtonDown += this.LbxMenu_PreviewMouseLeftButtonDown;
            // Hooked on the whole control so the context menu is rebuilt whether or not the
            // release lands on an entry.
            this.PreviewMouseRightButtonUp += this.SnapshotViewControl_PreviewMouseRightButtonUp;

            this.Loaded += SnapshotViewControl_Loaded;

            // If MainWindow is null or another window type the test is false and no Closing
            // handler is added.
            if (System.Windows.Application.Current.MainWindow is mainWindow)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).Closing += SnapshotViewControl_Closing;
            }
        }

        /// <summary>
        /// DoSaveThisSnapShot runs only after LoadAllSnapShots has been started by the Loaded
        /// handler, so an unloaded, empty AllShots is never saved from here.
        /// </summary>
        private void SnapshotViewControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsSnapShotLoaded == true)
            {
                AllShots.DoSaveThisSnapShot();
            }
        }

        /// <summary>
        /// Loaded can fire more than once for a WPF element, for example each time it re-enters the
        /// visual tree; the flag makes LoadAllSnapShots run only the first time.
        /// </summary>
        void SnapshotViewControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (IsSnapShotLoaded == false)
            {
                IsSnapShotLoaded = true;
                AllShots.LoadAllSnapShots();
            }
        }

        /// <summary>
        /// Clearing MouseOverSnapItem and stopping the timer means a pending tick cannot act on an
        /// entry the pointer has already left.
        /// </summary>
        private void Bd_MouseLeave_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            MouseOverSnapItem = null;

            if (LoadBookTimer != null)
            {
                LoadBookTimer.Stop();
                LoadBookTimer.IsEnabled = false;
            }
        }
        /// <summary>
        /// Clearing MouseOverSnapItem first means every early return below leaves no stale entry
        /// for the timer tick.
        /// </summary>
        private void Bd_MouseEnter_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            MouseOverSnapItem = null;

            if (IsMouseOver == false)
            {
                return;
            }
            // A hover with any mouse button held, for example during a drag, neither tracks an
            // entry nor starts the timer.
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Released || e.RightButton != System.Windows.Input.MouseButtonState.Released || e.MiddleButton != System.Windows.Input.MouseButtonState.Released)
            {
                return;
            }

            // OriginalSource is the innermost element hit; walking up its visual parents reaches
            // the ListBoxItem that holds the entry.
            System.Windows.Controls.ListBoxItem tab = FindParentControl<System.Windows.Controls.ListBoxItem>(e.OriginalSource as System.Windows.FrameworkElement);
            if (tab != null)
            {
                if (tab.IsMouseOver == true)
                {
                    // The container's DataContext is the bound SnapShotItem; any other type gives
                    // null here.
                    MouseOverSnapItem = tab.DataContext as SnapShotItem;
                    if (System.Windows.Application.Current.MainWindow is mainWindow)
                    {
                        SyleVia.BookData.adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                        if (allLibs != null)
                        {
                            // Descends allLibs one level at a time: sdfer3wer by LibID,
                            // sdf34e23fds by TopCatID, dfgdf43dfg433 by SubCatID, and sdf34dsfsd
                            // by BookID.
                            for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                            {
                                if (allLibs.sdfer3wer[i].dsfsfsdf == MouseOverSnapItem.LibID)
                                {
                                    // kjfgh34fgdhhgf is called on the matched node before its
                                    // sdf34e23fds list is read; the next two levels call
                                    // fghfgh443rfgrnuy56tgh and dfgshgddfgd the same way before
                                    // their child lists are read.
                                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();

                                    for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == MouseOverSnapItem.TopCatID)
                                        {
                                            allLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                            for (int k = 0; k < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == MouseOverSnapItem.SubCatID)
                                                {
                                                    allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();

                                                    for (int l = 0; l < allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                    {
                                                        if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == MouseOverSnapItem.BookID)
                                                        {
                                                            // Only a non-blank sdfsdfe overwrites BookTitle, so
                                                            // a blank value in the library keeps the title
                                                            // already stored in the entry.
                                                            if (allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe != null && allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe != null && string.IsNullOrWhiteSpace(allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe.Trim()) == false)
                                                            {
                                                                MouseOverSnapItem.BookTitle = allLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].sdfsdfe;

                                                            }

                                                            // Each level breaks after its first match, so later
                                                            // nodes with a duplicate ID at that level are never
                                                            // looked at.
                                                            break;
                                                        }
                                                    }

                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // The tooltip reads as the localized page label, the page number and the
                    // title, e.g. label, " 12 -- ", title for page 12; with no title any earlier
                    // tooltip stays as it was.
                    if (MouseOverSnapItem.BookTitle != null)
                    {
                        tab.ToolTip = SyleVia.Resources.Languages.Strings.PageNum + " " + MouseOverSnapItem.PageNum + " -- " + MouseOverSnapItem.BookTitle;
                    }
                }
            }

            // The timer is started even when no entry was found; its tick then does nothing,
            // because MouseOverSnapItem is null.
            if (LoadBookTimer == null)
            {
                LoadBookTimer = new System.Windows.Threading.DispatcherTimer();
                // Delay between the hover and the tick acting on the entry.
                LoadBookTimer.Interval = System.TimeSpan.FromSeconds(0.24);
                LoadBookTimer.Tick += LoadBookTimer_Tick;
            }

            if (LoadBookTimer != null)
            {
                // Start is called only when the timer is not already running.
                if (LoadBookTimer.IsEnabled == false)
                {
                    LoadBookTimer.Start();
                }
            }
        }

        /// <summary>
        /// True only while the control is visible, the pointer is over it and an entry is being
        /// tracked.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsTimerWorking
        {
            get
            {
                if (IsVisible == true && IsMouseOver == true && MouseOverSnapItem != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Acts at most once per hovered entry. It checks for pressed buttons, IsSkipTimer,
        /// ValidateLicenseWindow.IsValidWindowOpen and a repeat of the last entry, then stops the
        /// timer. If the entry's BookID matches allControls.fgdf8567546 it only turns the page;
        /// otherwise it builds a LoadBookControlInputData and hands it to
        /// allControls.dfsgwdsf45324234.
        /// </summary>
        private void LoadBookTimer_Tick(object sender, System.EventArgs e)
        {
            if (MouseOverSnapItem != null)
            {
                // These guards return without stopping the timer, so it ticks again every 0.24 s
                // and acts once the pointer is back and every button is released.
                if (IsMouseOver == false)
                {
                    return;
                }
                if (System.Windows.Input.Mouse.LeftButton != System.Windows.Input.MouseButtonState.Released || System.Windows.Input.Mouse.RightButton != System.Windows.Input.MouseButtonState.Released || System.Windows.Input.Mouse.MiddleButton != System.Windows.Input.MouseButtonState.Released)
                {
                    return;
                }

                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer == true)
                {
                    return;
                }

                if (ValidateLicenseWindow.IsValidWindowOpen)
                {
                    return;
                }

                if (MouseOverSnapItem == null)
                { return; }

                CurrentSnapItemID = MouseOverSnapItem.SnapShotItemID;
                CurrentPageNum = MouseOverSnapItem.PageNum;
                // The repeat check comes before the timer is stopped, so hovering the entry
                // already acted on leaves the timer ticking with no effect until the pointer
                // leaves.
                if (PreviousSnapItemID != null)
                {
                    if (PreviousSnapItemID == CurrentSnapItemID)
                    {
                        return;
                    }
                }

                if (LoadBookTimer != null)
                {
                    LoadBookTimer.Stop();
                    LoadBookTimer.IsEnabled = false;
                }

                // PreviousSnapItemID is recorded before any loading, so the same entry is not
                // acted on again even when the branches below do nothing.
                PreviousSnapItemID = CurrentSnapItemID;
                System.Collections.Generic.List<string[]> idLst = new System.Collections.Generic.List<string[]>();
                LoadBookControlInputData data = new LoadBookControlInputData();
                data.IsKeying = true;
                fdserwezdsfe theControls = null;
                SyleVia.BookData.adsdsae21q323 theLibs = null;
                if (System.Windows.Application.Current.MainWindow is mainWindow)
                {
                    theLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                    theControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                }
                // Calls kjfgh34fgdhhgf on dsfoo32ro32o90s3 and fghfgh443rfgrnuy56tgh on its
                // dsfsdfs33qdcgdfds before the test below reads ghdfg4534fgfdd.
                if (theLibs != null && theLibs.dsfoo32ro32o90s3 != null)
                {
                    theLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                    if (theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                    }
                }
                // Everything below needs the whole chain down to ghdfg4534fgfdd; if any link is
                // null the tick ends having only stopped the timer.
                if (theLibs != null && theLibs.dsfoo32ro32o90s3 != null && theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                {
                    // Same book as fgdf8567546: only the page is turned, and only if it differs
                    // from the last page applied. Example: after page 5 was shown, a second entry
                    // for that book on page 5 does nothing, while one on page 9 calls
                    // pdjoeworewodsjwig(9, ImageType.Big, Direction.None).
                    if (theControls.fgdf8567546 == MouseOverSnapItem.BookID)
                    {
                        if (PreviousPageNum != CurrentPageNum)
                        {
                            if (theControls.dsfwsdrfr3432 != null)
                            {
                                theControls.dsfwsdrfr3432.pdjoeworewodsjwig(MouseOverSnapItem.PageNum, ImageType.Big, Direction.None);
                            }
                            // A ZoomRate of 150 or more also calls pjkdiiwiisklllllo for the page.
                            if (MouseOverSnapItem.ZoomRate >= 150)
                            {
                                theControls.dsfwsdrfr3432.pjkdiiwiisklllllo(MouseOverSnapItem.PageNum);
                            }

                            PreviousPageNum = CurrentPageNum;
                        }
                        return;
                    }
                    else
                    {
                        // Recording the page here means that if this book later matches
                        // fgdf8567546, a hovered entry with the same page number will not turn the
                        // page.
                        PreviousPageNum = CurrentPageNum;
                    }
                    // ID order is LibID, TopCatID, SubCatID, BookID; this one array becomes
                    // ToBeLoadedBookControlIDs.
                    string[] res0 = new string[] { MouseOverSnapItem.LibID, MouseOverSnapItem.TopCatID, MouseOverSnapItem.SubCatID, MouseOverSnapItem.BookID };

                    // Each level's method runs only while its flag is false: sdfsdfsd,
                    // hb4523dsdfds, dfgsdgdfgf, then dfgdffdlgfdpp32mrbvcomo4er after its two null
                    // checks.
                    if (theLibs.dsfoo32ro32o90s3.sdfsdfsd == false)
                    {
                        theLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    }
                    if (theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.hb4523dsdfds == false)
                    {
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                    }
                    if (theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgsdgdfgf == false)
                    {
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                    }
                    if (theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null &&
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.gfhgf5645654fghgf != null &&
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfgdffdlgfdpp32mrbvcomo4er == false)
                    {
                        theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.fgddgmopo45io300dfgbvcvji9045i34();
                    }

                    // WorkingLibID and the selected category IDs come from allLibs' own fields
                    // rather than from the hovered entry; the entry's IDs travel only in
                    // ToBeLoadedBookControlIDs, SelectedBookID stays null and TobePreLoadPageNum
                    // carries the entry's page.
                    data.WorkingLibID = theLibs.sdfsdf32343232sdf32;
                    data.SelectedTopCatID = theLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    data.SelectedSubCatID = theLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                    data.SelectedBookID = null;
                    data.TobePreLoadPageNum = MouseOverSnapItem.PageNum;
                    data.IsKeying = true;
                    data.IsPreLoadingOne = true;

                    idLst.Add(res0);
                    // The count is 1 right after the Add, so the call is always made.
                    if (idLst.Count > 0)
                    {
                        data.ToBeLoadedBookControlIDs = idLst;

                        theControls.dfsgwdsf45324234(data);
                    }
                }

            }
        }

        /// <summary>
        /// For each book, clones every entry whose BookID equals that book's
        /// dfsdf432fdkgfnmskjsndfu893u849u2398928 and points the clone at the book's dsf3r3d,
        /// fgfdgdfgfddf, ghjntytyertre, ghfghfg545 and sdfsdfe. Example: two entries on A and one
        /// book whose dfsdf432fdkgfnmskjsndfu893u849u2398928 is A add two entries under that book's
        /// dsf3r3d. Null or empty input does nothing.
        /// </summary>
        public void CopySnapshot(System.Collections.Generic.List<SyleVia.BookData.dfsdfderew> books)
        {
            if (books == null || books.Count == 0)
            {
                return;
            }

            System.Collections.Generic.List<SnapShotItem> snaps = new System.Collections.Generic.List<SnapShotItem>();

            for (int idx = 0; idx < books.Count; idx++)
            {
                for (int i = 0; i < AllShots.Shots.Count; i++)
                {
                    if (AllShots.Shots[i].BookID == books[idx].dfsdf432fdkgfnmskjsndfu893u849u2398928)
                    {
                        SnapShotItem snap = AllShots.Shots[i].Clone();
                        snap.BookID = books[idx].dsf3r3d;
                        snap.LibID = books[idx].fgfdgdfgfddf;
                        snap.TopCatID = books[idx].ghjntytyertre;
                        snap.SubCatID = books[idx].ghfghfg545;
                        snap.BookTitle = books[idx].sdfsdfe;
                        // Each clone starts with IsImageSaved false, as do entries that are
                        // deleted, restored or cleared elsewhere in this class.
                        snap.IsImageSaved = false;

                        // Contains uses SnapShotItem's equality: under reference equality every
                        // fresh clone is new, so the test filters only if SnapShotItem overrides
                        // Equals.
                        if (snaps.Contains(snap) == false)
                        {
                            snaps.Add(snap);
                        }
                    }
                }
            }

            // The clones are added only after both loops, so they stay out of the scan of
            // AllShots.Shots and are never copied again by a later book in the list.
            for (int i = 0; i < snaps.Count; i++)
            {
                AllShots.AddShot(snaps[i]);
            }

            LbxMenu.DataContext = AllShots;
            // The copy is saved at once; SavedShots is untouched, so the menu's undo cannot take
            // the copies back.
            AllShots.DoSaveThisSnapShot();

        }

        /// <summary>
        /// Null or empty lists are ignored; otherwise SnapShots.ReinstallSnapshot does the work and
        /// the list is rebound.
        /// </summary>
        public void ReinstallSnapshot(System.Collections.Generic.List<string> bookids)
        {
            if (bookids == null || bookids.Count == 0)
            {
                return;
            }

            AllShots.ReinstallSnapshot(bookids);
            LbxMenu.DataContext = AllShots;

        }

        /// <summary>
        /// Removes every entry whose BookID is in bookids. SavedShots is not filled, so the menu's
        /// undo cannot bring these entries back.
        /// </summary>
        public void RemoveSnapshot(System.Collections.Generic.List<string> bookids)
        {
            if (bookids == null || bookids.Count == 0)
            {
                return;
            }

            for (int i = 0; i < bookids.Count; i++)
            {
                // Walking Shots from the end keeps the indexes of entries not yet visited valid as
                // entries are taken out; e.g. with matches at 1 and 3, removing 3 first leaves
                // index 1 pointing at the right entry.
                for (int j = AllShots.Shots.Count - 1; j >= 0; j--)
                {
                    if (AllShots.Shots[j].BookID == bookids[i])
                    {
                        AllShots.RemoveShot(AllShots.Shots[j]);
                    }
                }
            }

            LbxMenu.DataContext = AllShots;

        }

        /// <summary>
        /// Marks each shown entry by whether its book still exists in allLibs. A missing book sets
        /// IsBookStillThere false, shows PART_BottomBorder and sets FoundRemovedTitle; a found book
        /// hides the border again. Nothing is checked unless allControls.dsfwsdrfr3432 exists.
        /// </summary>
        public void RefreshItems()
        {
            if (System.Windows.Application.Current.MainWindow is mainWindow == false)
            {
                return;
            }

            SnapShotItem theshot = null;

            for (int idx = 0; idx < LbxMenu.Items.Count; idx++)
            {
                // ContainerFromIndex returns null for items whose container has not been
                // generated, such as items scrolled out of a virtualized list, and those items are
                // skipped.
                System.Windows.Controls.ListBoxItem it = LbxMenu.ItemContainerGenerator.ContainerFromIndex(idx) as System.Windows.Controls.ListBoxItem;
                if (it != null)
                {
                    theshot = LbxMenu.Items[idx] as SnapShotItem;
                    if (theshot != null && System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        bool foundbook = false;

                        SyleVia.BookData.adsdsae21q323 theLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                        if (theLibs != null)
                        {
                            for (int i = 0; i < theLibs.sdfer3wer.Count; i++)
                            {
                                if (theLibs.sdfer3wer[i].dsfsfsdf == theshot.LibID)
                                {
                                    // The lookup runs a level's method only while that level's
                                    // flag is false (sdfsdfsd here, then hb4523dsdfds and
                                    // dfgsdgdfgf), then breaks after the first match at each
                                    // level.
                                    if (theLibs.sdfer3wer[i].sdfsdfsd == false)
                                    {
                                        theLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                    }

                                    for (int j = 0; j < theLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (theLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == theshot.TopCatID)
                                        {
                                            if (theLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            {
                                                theLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                            }

                                            for (int k = 0; k < theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == theshot.SubCatID)
                                                {
                                                    if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                                    {
                                                        theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                    }

                                                    for (int l = 0; l < theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                    {
                                                        if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == theshot.BookID)
                                                        {
                                                            foundbook = true;
                                                            break;
                                                        }
                                                    }

                                                    break;
                                                }
                                            }

                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        // The border is changed only when IsBookStillThere flips, so an entry
                        // already marked costs no tree search.
                        if (foundbook == false)
                        {
                            if (theshot.IsBookStillThere == true)
                            {
                                theshot.IsBookStillThere = false;
                                // FindChild searches the container's visual tree, so the border
                                // must be named PART_BottomBorder in the item's template.
                                System.Windows.Controls.Border bd = FindChild(it, "PART_BottomBorder") as System.Windows.Controls.Border;
                                if (bd != null)
                                {
                                    bd.Visibility = System.Windows.Visibility.Visible;
                                }
                                FoundRemovedTitle = true;
                            }
                        }
                        else
                        {
                            if (theshot.IsBookStillThere == false)
                            {
                                theshot.IsBookStillThere = true;
                                System.Windows.Controls.Border bd = FindChild(it, "PART_BottomBorder") as System.Windows.Controls.Border;
                                if (bd != null)
                                {
                                    bd.Visibility = System.Windows.Visibility.Hidden;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignored when the press lands inside any button, such as PART_TabCloseButton, so that
        /// button can act without also opening the entry. For the entry under the pointer it
        /// repeats RefreshItems' book lookup; a missing book marks the entry and stops. Otherwise
        /// it opens the book at the entry's page through allControls, applies zoom, angle and
        /// offsets, copies that state into ew4r324dsfsd and swaps in a new ShowSnapShotAdorner.
        /// </summary>
        private void LbxMenu_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (System.Windows.Application.Current.MainWindow is mainWindow == false)
            {
                return;
            }

            if (e.OriginalSource != null)
            {
                if (FindParentControl<System.Windows.Controls.Primitives.ButtonBase>(e.OriginalSource as System.Windows.FrameworkElement) != null)
                {
                    return;
                }
            }

            // Reset first, so a press that hits no generated container leaves ClickedSnapItem
            // null.
            ClickedSnapItem = null;

            for (int idx = 0; idx < LbxMenu.Items.Count; idx++)
            {
                System.Windows.Controls.ListBoxItem it = LbxMenu.ItemContainerGenerator.ContainerFromIndex(idx) as System.Windows.Controls.ListBoxItem;
                if (it != null)
                {
                    // Preview handlers run before the item handles the press, so SelectedIndex may
                    // still name the old item; the container under the pointer decides instead.
                    if (it.IsMouseOver == true)
                    {
                        ClickedSnapItem = LbxMenu.Items[idx] as SnapShotItem;

                        if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            bool foundbook = false;

                            SyleVia.BookData.adsdsae21q323 theLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                            if (theLibs != null)
                            {
                                for (int i = 0; i < theLibs.sdfer3wer.Count; i++)
                                {
                                    if (theLibs.sdfer3wer[i].dsfsfsdf == ClickedSnapItem.LibID)
                                    {
                                        if (theLibs.sdfer3wer[i].sdfsdfsd == false)
                                        {
                                            theLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                        }

                                        for (int j = 0; j < theLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                        {
                                            if (theLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == ClickedSnapItem.TopCatID)
                                            {
                                                if (theLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                                {
                                                    theLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                                }

                                                for (int k = 0; k < theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                                {
                                                    if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == ClickedSnapItem.SubCatID)
                                                    {
                                                        if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf == false)
                                                        {
                                                            theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                        }

                                                        for (int l = 0; l < theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                        {
                                                            if (theLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == ClickedSnapItem.BookID)
                                                            {
                                                                foundbook = true;
                                                                break;
                                                            }
                                                        }

                                                        break;
                                                    }
                                                }

                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            // IsBookStillThere is set from this search on every click, so an entry
                            // whose book came back is marked present again, though only a missing
                            // book changes the border.
                            ClickedSnapItem.IsBookStillThere = foundbook;

                            if (foundbook == false)
                            {
                                ClickedSnapItem.IsBookStillThere = false;
                                System.Windows.Controls.Border bd = FindChild(it, "PART_BottomBorder") as System.Windows.Controls.Border;
                                if (bd != null)
                                {
                                    bd.Visibility = System.Windows.Visibility.Visible;
                                }
                                FoundRemovedTitle = true;

                                // With its book missing, nothing is opened for the entry.
                                return;
                            }

                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(ClickedSnapItem.LibID, ClickedSnapItem.TopCatID, ClickedSnapItem.SubCatID, ClickedSnapItem.BookID, ClickedSnapItem.PageNum);
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(ClickedSnapItem.PageNum, false, true);
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = ClickedSnapItem.BookID;

                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                            // idxx is read after ldfdsaovueronote has run and indexes
                            // igosooerweoowg below. A null or empty list ends the click here,
                            // after the book and page have already been applied but before any
                            // zoom or adorner work.
                            int idxx = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count == 0)
                            {
                                return;
                            }
                            System.Windows.Controls.Image replacementImg = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[idxx];

                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.zoomItNowToPercentageWithAngle(ClickedSnapItem.ZoomRate / 100, ClickedSnapItem.Angle);

                            // The note angle is set and notes kept inside NoteCanvas only when
                            // ew4r324dsfsd.dfg435fgddfg45754dfg343 is true.
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.SetNoteAngleRightUp(ClickedSnapItem.Angle);
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.PutNoteInsideCanvas();
                            }

                            // Each scroll call is made only when the current offset differs from
                            // the entry's stored one; the vertical check below works the same way.
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.HorizontalOffset != ClickedSnapItem.HorizontalOffset)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.ScrollToHorizontalOffset(ClickedSnapItem.HorizontalOffset);
                            }

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.VerticalOffset != ClickedSnapItem.VerticalOffset)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.ScrollToVerticalOffset(ClickedSnapItem.VerticalOffset);
                            }

                            // ZoomRate, page, angle and both offsets of the entry are copied into
                            // ew4r324dsfsd before asfdsajiu32488dsfjij3i4j238udsfu32423df is
                            // called.
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdg4357i7nbvn23865 = ClickedSnapItem.ZoomRate;
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg = ClickedSnapItem.PageNum;
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd = ClickedSnapItem.Angle;
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgdf546bvca6554ghf = ClickedSnapItem.VerticalOffset;
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgdhdfg43bvsaiunve43 = ClickedSnapItem.HorizontalOffset;
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                            }

                            // GetAdornerLayer returns null when myZoom has no adorner layer above
                            // it; then no overlay is shown.
                            System.Windows.Documents.AdornerLayer aldr = System.Windows.Documents.AdornerLayer.GetAdornerLayer((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom);
                            if (aldr != null)
                            {
                                System.Windows.Documents.Adorner[] ads = aldr.GetAdorners((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom);
                                if (ads != null && ads.Length > 0)
                                {
                                    // Every earlier ShowSnapShotAdorner is detached and removed
                                    // first, so only one overlay added here sits on myZoom at a
                                    // time.
                                    foreach (System.Windows.Documents.Adorner ad in ads)
                                    {
                                        if (ad != null && ad is ShowSnapShotAdorner)
                                        {
                                            (ad as ShowSnapShotAdorner).Detach();
                                            aldr.Remove(ad);
                                        }
                                    }
                                }

                                // The overlay gets the entry, the page image at idxx, myZoom, the
                                // entry's own Image, and its startPoint and endPoint.
                                ShowSnapShotAdorner snap = new ShowSnapShotAdorner(ClickedSnapItem, replacementImg, (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom, ClickedSnapItem.Image, ClickedSnapItem.startPoint, ClickedSnapItem.endPoint);
                                if (snap != null)
                                {
                                    aldr.Add(snap);
                                }
                            }
                        }
                        // Only the first container under the pointer is handled.
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Turns off the focus rectangle and sets the tooltip of the first generated container,
        /// then returns, so one item is updated per layout pass. The item's data is read from
        /// AllShots.Shots by list index, with the title added only when BookTitle is not null.
        /// </summary>
        private void LbxMenu_LayoutUpdated(object sender, System.EventArgs e)
        {
            if (LbxMenu.Items.Count == 0)
            {
                return;
            }

            for (int idx = 0; idx < LbxMenu.Items.Count; idx++)
            {
                System.Windows.Controls.ListBoxItem it = LbxMenu.ItemContainerGenerator.ContainerFromIndex(idx) as System.Windows.Controls.ListBoxItem;
                if (it != null)
                {
                    it.FocusVisualStyle = null;

                    if (AllShots.Shots[idx].BookTitle != null)
                    {
                        it.ToolTip = SyleVia.Resources.Languages.Strings.PageNum + " " + AllShots.Shots[idx].PageNum + " -- " + AllShots.Shots[idx].BookTitle;
                    }
                    else
                    {
                        it.ToolTip = SyleVia.Resources.Languages.Strings.PageNum + " " + AllShots.Shots[idx].PageNum;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Moves PreLoadedSnapShots into AllShots once, in a fixed order: books in order of first
        /// appearance, each from highest PageNum to lowest, then any leftovers, and the book open
        /// in ew4r324dsfsd last. Example: A5, B2, A9, B7 with B open calls AddShot with A9, A5, B7,
        /// B2. The list selects index 0 afterwards.
        /// </summary>
        public void LoadPreLoadedSnapShots()
        {
            if (AllShots == null)
            {
                AllShots = new SnapShots();
            }
            if (AllShots != null)
            {
                // IsShotsLoaded is set to true even when the guard below returns at once.
                AllShots.IsShotsLoaded = true;
            }

            if (IsPreLoadedSnapShotsLoaded == true || IsPreLoadedSnapShotsLoading == true || PreLoadedSnapShots == null || PreLoadedSnapShots.Count <= 0)
            {
                return;
            }

            // Both flags are set before any work, so a call made during the merge returns at the
            // guard.
            IsPreLoadedSnapShotsLoading = true;
            IsPreLoadedSnapShotsLoaded = true;

            string workingBookID = null;
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                // fgddgmopo45io300dfgbvcvji9045i34 runs only while dfgdffdlgfdpp32mrbvcomo4er is
                // false, before dsf3r3d is read as the open book's ID.
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgdffdlgfdpp32mrbvcomo4er == false)
                {
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgddgmopo45io300dfgbvcvji9045i34();
                }

                workingBookID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
            }

            System.Collections.ObjectModel.ObservableCollection<SnapShotItem> workingBookSnaps = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>();

            if (workingBookID != null)
            {
                for (int i = 0; i < PreLoadedSnapShots.Count; i++)
                {
                    if (PreLoadedSnapShots[i].BookID == workingBookID)
                    {
                        workingBookSnaps.Add(PreLoadedSnapShots[i]);
                    }
                }

                // The open book's entries leave PreLoadedSnapShots here and are added only at the
                // end, after all other books.
                for (int i = 0; i < workingBookSnaps.Count; i++)
                {
                    if (PreLoadedSnapShots.Contains(workingBookSnaps[i]))
                    {
                        PreLoadedSnapShots.Remove(workingBookSnaps[i]);
                    }
                }
            }

            // nSafe3 caps the outer loop at 100 book groups and each inner pick loop at 99 picks.
            // Entries of a group past 99 picks were already taken out of PreLoadedSnapShots and
            // are not added; groups past the 100th stay there and are added by the plain loop
            // below.
            int nSafe = 0;
            int nSafe3 = 100;

            if (PreLoadedSnapShots.Count > 0)
            {
                while (PreLoadedSnapShots.Count > 0)
                {
                    nSafe++;
                    if (nSafe > nSafe3)
                    {
                        break;
                    }

                    System.Collections.ObjectModel.ObservableCollection<SnapShotItem> bookSnaps = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>();
                    // Each pass takes the book of the first remaining entry and pulls all of its
                    // entries out, so the loop ends once every book has been handled.
                    string bookID = PreLoadedSnapShots[0].BookID;
                    for (int i = 0; i < PreLoadedSnapShots.Count; i++)
                    {
                        if (PreLoadedSnapShots[i].BookID == bookID)
                        {
                            bookSnaps.Add(PreLoadedSnapShots[i]);
                        }
                    }

                    for (int i = 0; i < bookSnaps.Count; i++)
                    {
                        if (PreLoadedSnapShots.Contains(bookSnaps[i]))
                        {
                            PreLoadedSnapShots.Remove(bookSnaps[i]);
                        }
                    }

                    int nSafe2 = 0;
                    while (bookSnaps.Count > 0)
                    {
                        nSafe2++;
                        if (nSafe2 >= nSafe3)
                        {
                            break;
                        }

                        // With >=, the last of several entries sharing the highest page wins:
                        // pages 3, 8, 8 pick index 2 first. If every PageNum is negative none
                        // passes the test and index 0 is taken, so the group still shrinks.
                        int maxpage = 0;
                        int maxindex = 0;

                        for (int i = 0; i < bookSnaps.Count; i++)
                        {
                            if (bookSnaps[i].PageNum >= maxpage)
                            {
                                maxpage = bookSnaps[i].PageNum;
                                maxindex = i;
                            }
                        }

                        if (bookSnaps.Count > maxindex)
                        {
                            AllShots.AddShot(bookSnaps[maxindex]);
                            bookSnaps.RemoveAt(maxindex);
                        }
                    }

                }
            }

            // Adds whatever the capped loops left behind, in stored order.
            for (int i = 0; i < PreLoadedSnapShots.Count; i++)
            {
                AllShots.AddShot(PreLoadedSnapShots[i]);
            }

            int nSafe4 = 0;
            while (workingBookSnaps.Count > 0)
            {
                nSafe4++;
                if (nSafe4 >= nSafe3)
                {
                    break;
                }

                // Same highest-page-first pick as for the other books, with the same 99-pick cap.
                int maxpage = 0;
                int maxindex = 0;

                for (int i = 0; i < workingBookSnaps.Count; i++)
                {
                    if (workingBookSnaps[i].PageNum >= maxpage)
                    {
                        maxpage = workingBookSnaps[i].PageNum;
                        maxindex = i;
                    }
                }

                if (workingBookSnaps.Count > maxindex)
                {
                    AllShots.AddShot(workingBookSnaps[maxindex]);
                    workingBookSnaps.RemoveAt(maxindex);
                }
            }

            // Emptied so the entries are not merged again if the flags are reset elsewhere.
            PreLoadedSnapShots.Clear();

            // Selects the first list entry after the merge.
            LbxMenu.SelectedIndex = 0;
            LbxMenu.DataContext = AllShots;
        }

        /// <summary>
        /// Same as LoadPreLoadedSnapShots, with the same run-once guard.
        /// </summary>
        public void CreateSnapShots()
        {
            LoadPreLoadedSnapShots();
        }

        /// <summary>
        /// Runs on the preview of the release, before WPF opens the control's ContextMenu, so the
        /// menu built here is the one shown. Undo heads the menu when SavedShots has entries; with
        /// none, a menu is built only when the pointer is over the selected entry. All items share
        /// it0_PreviewMouseLeftButtonDown and are told apart by Tag.
        /// </summary>
        private void SnapshotViewControl_PreviewMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Cleared first so that an early return leaves no menu at all rather than the previous
            // one.
            this.ContextMenu = null;

            bool found = false;

            for (int idx = 0; idx < LbxMenu.Items.Count; idx++)
            {
                System.Windows.Controls.ListBoxItem lbi = LbxMenu.ItemContainerGenerator.ContainerFromIndex(idx) as System.Windows.Controls.ListBoxItem;
                if (lbi != null)
                {
                    // Only a right-click on the item that is already selected counts, because the
                    // menu actions work on SelectedIndex.
                    if (lbi.IsMouseOver == true && idx == LbxMenu.SelectedIndex)
                    {
                        found = true;
                        break;
                    }
                }
            }
            System.Windows.Controls.ContextMenu cm0 = new System.Windows.Controls.ContextMenu();
            // Tabcm_IsVisibleChanged keeps mainWindow.sdfikioeorowe in step with this menu's
            // visibility.
            cm0.IsVisibleChanged += Tabcm_IsVisibleChanged;

            if (this.SavedShots != null && this.SavedShots.Count > 0)
            {
                cm0.PlacementTarget = this;
                cm0.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;

                cm0.HorizontalOffset = 15;
                cm0.VerticalOffset = -20;
                cm0.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                cm0.MaxHeight = 200;
                cm0.Style = this.TryFindResource("EditableTextBlockMenuStyle2") as System.Windows.Style;

                System.Windows.Controls.MenuItem it0 = new System.Windows.Controls.MenuItem();
                it0.Header = SyleVia.Resources.Languages.Strings.Undo;
                it0.Tag = "undo";
                it0.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
                cm0.Items.Add(it0);

                System.Windows.Controls.Separator sep0 = new System.Windows.Controls.Separator();
                sep0.Opacity = 0.8;
                cm0.Items.Add(sep0);
            }
            else
            {
                if (found == false)
                {
                    return;
                }
            }

            cm0.PlacementTarget = this;
            cm0.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;

            cm0.HorizontalOffset = 15;
            cm0.VerticalOffset = -20;
            cm0.Margin = new System.Windows.Thickness(20, 0, 0, 0);
            cm0.MaxHeight = 200;
            cm0.Style = this.TryFindResource("EditableTextBlockMenuStyle2") as System.Windows.Style;

            System.Windows.Controls.MenuItem it = new System.Windows.Controls.MenuItem();
            it.Header = SyleVia.Resources.Languages.Strings.Copy;
            it.Tag = "copy";
            it.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
            cm0.Items.Add(it);

            System.Windows.Controls.MenuItem it01 = new System.Windows.Controls.MenuItem();
            it01.Header = SyleVia.Resources.Languages.Strings.Delete;
            it01.Tag = "delete";
            it01.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
            cm0.Items.Add(it01);

            System.Windows.Controls.Separator sep = new System.Windows.Controls.Separator();
            sep.Opacity = 0.8;
            cm0.Items.Add(sep);

            System.Windows.Controls.MenuItem it1 = new System.Windows.Controls.MenuItem();
            it1.Header = SyleVia.Resources.Languages.Strings.ClearAll;
            it1.Tag = "clearall";
            it1.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
            cm0.Items.Add(it1);

            // The delete-removed item, with its separator, appears only after RefreshItems or a
            // click has found an entry whose book is gone.
            if (FoundRemovedTitle == true)
            {
                System.Windows.Controls.MenuItem it12 = new System.Windows.Controls.MenuItem();
                it12.Header = SyleVia.Resources.Languages.Strings.DeleteRemovedItems;
                it12.Tag = "DeletedAllRemoved";
                it12.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
                cm0.Items.Add(it12);

                System.Windows.Controls.Separator sep2 = new System.Windows.Controls.Separator();
                sep2.Opacity = 0.8;
                cm0.Items.Add(sep2);
            }

            System.Windows.Controls.MenuItem it2 = new System.Windows.Controls.MenuItem();
            it2.Header = SyleVia.Resources.Languages.Strings.Print;
            it2.Tag = "print";
            it2.PreviewMouseLeftButtonDown += this.it0_PreviewMouseLeftButtonDown;
            cm0.Items.Add(it2);

            (sender as SnapshotViewControl).ContextMenu = cm0;
        }

        /// <summary>
        /// Sets the static mainWindow.sdfikioeorowe true while the menu is shown and false once it
        /// hides.
        /// </summary>
        private void Tabcm_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (sender is System.Windows.Controls.ContextMenu)
            {
                System.Windows.Controls.ContextMenu cm = sender as System.Windows.Controls.ContextMenu;
                if (cm != null)
                {
                    if (cm.IsVisible == true)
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
        /// Press position recorded by FileView_PreviewMouseLeftButtonDown, measured with
        /// GetPosition(null).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private System.Windows.Point start;
        private void FileView_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.start = e.GetPosition(null);
        }

        /// <summary>
        /// Acts by the item's Tag. Every branch, and an unknown Tag, ends with
        /// AllShots.SaveAllShots, and the press is marked handled. Copy, delete and print act only
        /// when SelectedIndex lies within 0..Shots.Count-1.
        /// </summary>
        private void it0_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.MenuItem mi = sender as System.Windows.Controls.MenuItem;
            if (mi == null)
            {
                return;
            }

            // The bitmap is frozen when it can be, then the clipboard is cleared before the image
            // is placed on it.
            if (mi.Tag.Equals("copy"))
            {
                if (LbxMenu.SelectedIndex >= 0 && LbxMenu.SelectedIndex < AllShots.Shots.Count)
                {
                    System.Windows.Media.Imaging.BitmapSource b = AllShots.Shots[LbxMenu.SelectedIndex].Image;
                    if (b != null)
                    {
                        if (b.CanFreeze == true)
                        {
                            b.Freeze();
                        }

                        System.Windows.Clipboard.Clear();
                        System.Windows.Clipboard.SetImage(b);
                    }
                }
            }
            else if (mi.Tag.Equals("delete"))
            {
                // Only one deleted entry is kept, because SavedShots is cleared first. UndoIndex
                // stores its position, so deleting index 3 of 5 lets undo put it back at 3; its
                // image is removed before it leaves the list.
                if (LbxMenu.SelectedIndex >= 0 && LbxMenu.SelectedIndex < AllShots.Shots.Count)
                {
                    if (this.SavedShots == null)
                    {
                        this.SavedShots = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>();
                    }
                    SavedShots.Clear();
                    AllShots.Shots[LbxMenu.SelectedIndex].UndoIndex = LbxMenu.SelectedIndex;
                    AllShots.Shots[LbxMenu.SelectedIndex].RemoveImage();
                    AllShots.Shots[LbxMenu.SelectedIndex].IsImageSaved = false;
                    SavedShots.Add(AllShots.Shots[LbxMenu.SelectedIndex]);
                    AllShots.Shots.RemoveAt(LbxMenu.SelectedIndex);
                    AllShots.DoSaveThisSnapShot();
                }

            }
            else if (mi.Tag.Equals("undo"))
            {
                // A single saved entry goes back at UndoIndex clamped to 0..Count and is selected
                // and scrolled into view; e.g. UndoIndex 4 with 2 entries left inserts at 2.
                // Several saved entries, from clear all or delete-removed, go through AddShot from
                // last to first.
                if (this.SavedShots != null && this.SavedShots.Count > 0)
                {
                    if (SavedShots.Count == 1)
                    {
                        SavedShots[0].IsImageSaved = false;
                        AllShots.Shots.Insert(System.Math.Max(0, System.Math.Min(SavedShots[0].UndoIndex, AllShots.Shots.Count)), SavedShots[0]);
                        LbxMenu.SelectedIndex = System.Math.Max(0, System.Math.Min(SavedShots[0].UndoIndex, AllShots.Shots.Count));
                        LbxMenu.ScrollIntoView(LbxMenu.SelectedItem);
                    }
                    else
                    {
                        for (int i = this.SavedShots.Count - 1; i >= 0; i--)
                        {
                            SavedShots[i].IsImageSaved = false;
                            AllShots.AddShot(SavedShots[i]);
                        }
                    }
                    SavedShots.Clear();
                    AllShots.DoSaveThisSnapShot();
                }
            }
            else if (mi.Tag.Equals("clearall"))
            {
                // The whole list is copied into SavedShots before each image is removed and the
                // list is emptied, so undo can return every entry, though without its image.
                this.SavedShots = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>(AllShots.Shots);
                for (int i = 0; i < AllShots.Shots.Count; i++)
                {
                    AllShots.Shots[i].RemoveImage();
                    AllShots.Shots[i].IsImageSaved = false;
                }
                AllShots.Shots.Clear();
                AllShots.DoSaveThisSnapShot();
            }
            else if (mi.Tag.Equals("DeletedAllRemoved"))
            {
                // The whole list is copied before the removed entries are deleted, and the shots
                // still present afterwards are dropped from it, so "undo" returns only the deleted ones.
                this.SavedShots = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>(AllShots.Shots);
                AllShots.DeleteRemovedItems();
                // Runs from the end so RemoveAt does not shift entries not yet checked.
                for (int i = this.SavedShots.Count - 1; i >= 0; i--)
                {
                    if (AllShots.Shots.Contains(this.SavedShots[i]))
                    {
                        this.SavedShots.RemoveAt(i);
                    }
                }
            }
            else if (mi.Tag.Equals("print"))
            {
                if (LbxMenu.SelectedIndex >= 0 && LbxMenu.SelectedIndex < AllShots.Shots.Count)
                {
                    // The image is frozen when possible and passed to Print, which does nothing
                    // for null.
                    System.Windows.Media.Imaging.BitmapImage bmp = AllShots.Shots[LbxMenu.SelectedIndex].Image;
                    if (bmp != null)
                    {
                        if (bmp.CanFreeze == true)
                        {
                            bmp.Freeze();
                        }

                        Print(bmp);
                    }
                }
            }

            // Runs after every branch, including an unknown Tag, after any DoSaveThisSnapShot
            // above.
            AllShots.SaveAllShots();
            e.Handled = true;
        }

        /// <summary>
        /// Shows a print dialog limited to one page and, on OK, prints the image on one FixedPage
        /// of the printable size. Margins are the imageable area's origin plus 10 on each side: an
        /// origin of 12 by 18 gives 22 left and right and 28 top and bottom.
        /// </summary>
        internal static void Print(System.Windows.Media.ImageSource bmp)
        {
            if (bmp == null)
            {
                return;
            }

            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();

            printDialog.UserPageRangeEnabled = false;
            printDialog.MaxPage = 1;
            printDialog.MinPage = 1;

            bool? dialogResult = printDialog.ShowDialog();

            // Cancel returns false and a dialog with no result returns null; both print nothing.
            if (dialogResult.HasValue)
            {
                if (dialogResult == true)
                {
                    printDialog.PrintTicket.PageBorderless = System.Printing.PageBorderless.None;
                    // PageScalingFactor is a percentage, so the ticket asks for the page at 85
                    // percent.
                    printDialog.PrintTicket.PageScalingFactor = 85;

                    System.Printing.PrintCapabilities pc = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);

                    // Without an imageable area there is no page size to use, so nothing is
                    // printed.
                    if (pc.PageImageableArea == null)
                    {
                        return;
                    }

                    System.Windows.Documents.FixedDocument doc = new System.Windows.Documents.FixedDocument();
                    // The document's page size is the imageable extent, while the Grid and
                    // FixedPage below take the dialog's printable width and height.
                    doc.DocumentPaginator.PageSize = new System.Windows.Size(pc.PageImageableArea.ExtentWidth, pc.PageImageableArea.ExtentHeight);

                    System.Windows.Thickness thk = new System.Windows.Thickness(15);
                    System.Windows.Size sz = new System.Windows.Size();

                    if (pc.PageImageableArea != null)
                    {
                        thk = new System.Windows.Thickness(pc.PageImageableArea.OriginWidth + 10, pc.PageImageableArea.OriginHeight + 10,
                            pc.PageImageableArea.OriginWidth + 10, pc.PageImageableArea.OriginHeight + 10
                            );
                        sz = new System.Windows.Size(pc.PageImageableArea.ExtentWidth, pc.PageImageableArea.ExtentHeight);
                    }

                    System.Windows.Controls.Image img = new System.Windows.Controls.Image { Source = bmp, Margin = thk };
                    System.Windows.Controls.Grid grid0 = new System.Windows.Controls.Grid { Width = printDialog.PrintableAreaWidth, Height = printDialog.PrintableAreaHeight };
                    grid0.Children.Add(img);

                    System.Windows.Documents.FixedPage page = new System.Windows.Documents.FixedPage { Width = printDialog.PrintableAreaWidth, Height = printDialog.PrintableAreaHeight };
                    page.Children.Add(grid0);

                    System.Windows.Documents.PageContent pageContent = new System.Windows.Documents.PageContent();

                    ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);

                    // A page built in code is not laid out by any window, so Measure, Arrange and
                    // UpdateLayout run before it is added to the document.
                    pageContent.Measure(sz);
                    pageContent.Arrange(new System.Windows.Rect(new System.Windows.Point(), sz));
                    pageContent.UpdateLayout();

                    doc.Pages.Add(pageContent);
                    // Strings.Snapshot is passed as the description of the print job.
                    printDialog.PrintDocument(doc.DocumentPaginator, SyleVia.Resources.Languages.Strings.Snapshot);
                }
            }
        }

        /// <summary>
        /// Raises the border's Opacity to 0.76 while the pointer is over it (the leave handler
        /// drops it to 0.01) and attaches a press handler to PART_TabCloseButton inside it. A new
        /// handler is attached each time the pointer enters.
        /// </summary>
        private void PART_TopBorder_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is System.Windows.Controls.Border)
            {
                System.Windows.Controls.Border bd = sender as System.Windows.Controls.Border;
                if (bd != null)
                {
                    if (bd.IsMouseOver == true)
                    {
                        bd.Opacity = 0.76;
                        System.Windows.Controls.Primitives.ButtonBase button = FindChild(bd, "PART_TabCloseButton") as System.Windows.Controls.Primitives.ButtonBase;
                        if (button != null)
                        {
                            // Finds the entry by matching list items against the container's
                            // DataContext and keeps it alone in SavedShots with its UndoIndex;
                            // unlike the menu's delete, this path calls neither DoSaveThisSnapShot
                            // nor SaveAllShots.
                            button.PreviewMouseLeftButtonDown += (a, b) =>
                            {
                                // Climbs from the button to the ListBoxItem that holds it.
                                System.Windows.Controls.ListBoxItem it = FindParentControl<System.Windows.Controls.ListBoxItem>(button);
                                if (it != null)
                                {
                                    for (int i = 0; i < LbxMenu.Items.Count; i++)
                                    {
                                        if (LbxMenu.Items[i] == it.DataContext)
                                        {
                                            if (this.SavedShots == null)
                                            {
                                                this.SavedShots = new System.Collections.ObjectModel.ObservableCollection<SnapShotItem>();
                                            }
                                            SavedShots.Clear();
                                            AllShots.Shots[i].UndoIndex = i;
                                            SavedShots.Add(AllShots.Shots[i]);
                                            AllShots.Shots[i].RemoveImage();
                                            AllShots.Shots[i].IsImageSaved = false;
                                            AllShots.Shots.RemoveAt(i);
                                            return;
                                        }
                                    }
                                }
                            };
                        }
                        // Marks the MouseEnter event as handled.
                        e.Handled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Fades the border back to 0.01 when the pointer leaves.
        /// </summary>
        private void PART_TopBorder_MouseLeave_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is System.Windows.Controls.Border)
            {
                System.Windows.Controls.Border bd = sender as System.Windows.Controls.Border;
                if (bd != null)
                {
                    bd.Opacity = 0.01;
                }
            }
        }

        #region find parent control

        /// <summary>
        /// Finds a parent of a given item on the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="outerDepObj">A direct or indirect child of the
        /// queried item.</param>
        /// <returns>The first parent item that matches the submitted
        /// type parameter. If not matching item can be found, a null
        /// reference is being returned.</returns>
        public static T FindParentControl<T>(System.Windows.DependencyObject outerDepObj) where T : System.Windows.DependencyObject
        {
            // The start element itself is never returned, only its ancestors, and only visual
            // parents are followed, so an element reached only through the logical tree is not
            // found.
            var dObj = System.Windows.Media.VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null)
            {
                return null;
            }

            while (dObj != null)
            {
                if (dObj is T)
                {
                    return dObj as T;
                }

                dObj = System.Windows.Media.VisualTreeHelper.GetParent(dObj);
            }

            return null;
        }

        /// <summary>
        /// Depth-first search below reference for the first FrameworkElement whose Name equals
        /// childName; each child is tested before its own descendants, so the first hit in that
        /// order wins. A null reference or no match returns null.
        /// </summary>
        public System.Windows.FrameworkElement FindChild(System.Windows.FrameworkElement reference, string childName)
        {
            System.Windows.FrameworkElement foundChild = null;

            if (reference != null)
            {
                // get the number of children for the element
                int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(reference);

                for (int i = 0; i < childrenCount; i++)
                {
                    System.Windows.FrameworkElement child = System.Windows.Media.VisualTreeHelper.GetChild(reference, i) as System.Windows.FrameworkElement;

                    if (child != null && child.Name == childName)
                    {
                        return child;
                    }

                    if (child != null)
                    {
                        // The recursion searches this child's whole subtree before the loop moves
                        // on to the next sibling.
                        foundChild = FindChild(child, childName);
                    }

                    if (foundChild != null)
                    {
                        return foundChild;
                    }
                }
            }

            return foundChild;
        }

        #endregion
    }
}
