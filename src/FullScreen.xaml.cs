/*
 * Shows one book page at a time in a maximized window, turns pages from clicks, the wheel and the
 * keyboard, and lays an ink canvas over the page whose strokes are stored per page. Page bitmaps
 * live in a small pool of Image elements (imgList). Each element's Tag records the book, page and
 * ImageType it holds, and UpdateBookPage either brings a cached element to the front or decodes
 * the page into a free or evicted element. Two DispatcherTimers finish the work once input
 * settles: UpdateImageFirstTimer replaces a Tiny image with one tagged Big and prefetches nearby
 * pages in the direction of travel, one page per tick, while UpdateCurrentImageTimer does a
 * quicker replacement after a wheel turn. LoadNoteInk and SaveNoteInk move strokes between the
 * canvas and the book's note, rescaling by the canvas size the strokes were saved at, and CleanIt
 * stops the timers, unhooks handlers and drops the bitmaps.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Threading;
using System.IO;
using SyleVia.Resources.Languages;
using SyleVia.Controls;
using System.IO.Packaging;
using System.Runtime;
using System.Windows.Markup;


namespace SyleVia
{
    public partial class FullScreen : Window, IDisposable
    {
        /// <summary>
        /// The book being shown. The page and ink handlers test it for null before use, and CleanIt
        /// sets it to null so handlers that still fire after cleanup return early.
        /// </summary>
        public BookData.dfsdfderew LoadedBook;
        public InkCanvas MyInkCanvas;
        /// <summary>
        /// Pool of page Image elements gathered by name in the Loaded handler. An element with a
        /// null Tag is a free slot; otherwise its Tag is a Controls.TagInfo giving the book id,
        /// page number and ImageType it holds. The code keeps only the element at
        /// SelectedImageIndex visible and the rest hidden.
        /// </summary>
        public List<Image> imgList = new List<Image>();
        /// <summary>
        /// Number of names, img0 to img6, that the Loaded handler tries; names that are not found
        /// are skipped, so imgList can end up shorter than this.
        /// </summary>
        private int TotalNumberOfImages = 7;
        /// <summary>
        /// When true, the window-level click handlers stop before turning a page, and only the
        /// BottomGrid handlers turn pages.
        /// </summary>
        public bool IsWorkingOnInkPen = false;
        public Zoom.ToolType ActiveTool = Zoom.ToolType.ZoomPlus;
        public System.Windows.Forms.Screen CurrentScreen;
        double InkCanvasWidth;
        double InkCanvasHeight;
        /// <summary>
        /// When true, moving over the toolbar stops the auto-hide timer instead of starting it, so
        /// the toolbar stays as it is.
        /// </summary>
        public bool IsPinToolBar = false;
        public bool IsPinPageNumberControl = false;
        /// <summary>
        /// Re-entrancy guard. It is set while strokes are changed in code, so
        /// Strokes_StrokesChanged does not save partial state, and SaveNoteInk sets it while it
        /// runs so it cannot start a second save.
        /// </summary>
        bool IsSavingNoteInk = false;
        /// <summary>
        /// Ink is loaded and saved only while this is true; HideInk saves before it clears the
        /// flag.
        /// </summary>
        public bool IsShowInk = false;
        /// <summary>
        /// Set only inside ResetInkAndNoteCanvas, so the Clear done there is not saved as an empty
        /// page.
        /// </summary>
        bool IsResetting = false;
        /// <summary>
        /// Book and page that the strokes now on the canvas belong to. LoadNoteInk compares it with
        /// the note to skip reloading a page that is already shown, and resets it to null whenever
        /// the canvas is emptied.
        /// </summary>
        Controls.PageInfo pageInfo;
        /// <summary>
        /// Index in imgList of the element on screen. It is used as an index without a range check,
        /// so it has to stay below imgList.Count.
        /// </summary>
        public int SelectedImageIndex = 0;


        /// <summary>
        /// Set while UpdateCurrentImageTimer_Tick does its work, so a tick that arrives meanwhile
        /// returns at once.
        /// </summary>
        bool IsWorkingOnUpdateCurrentImage = false;
        /// <summary>
        /// Short-interval timer that UpdateBookPage starts when the shown element holds a Tiny
        /// image; it loads a replacement tagged Big and then stops itself.
        /// </summary>
        public DispatcherTimer UpdateCurrentImageTimer;
        /// <summary>
        /// Direction of the latest UpdateBookPage call. UpdateImageFirstTimer_Tick reads it to
        /// choose which cached pages to evict and which neighbours to prefetch.
        /// </summary>
        Direction CurrentDirection;
        /// <summary>
        /// Counts UpdateImageFirstTimer ticks that reach the load-or-prefetch branch. Count 1
        /// reloads the current page, counts 2 and up prefetch, and at 15 the timer stops; it is
        /// reset to 0 whenever the timer is started again or a page is requested.
        /// </summary>
        int TimerEntryCounter = 0;
        /// <summary>
        /// DateTime.Now ticks of the latest wheel page turn. The initial -1 makes the 0.15 second
        /// check pass on the first timer tick.
        /// </summary>
        public long RecentMouseWheelingTick = -1;
        /// <summary>
        /// DateTime.Now ticks of the latest wheel event, recorded before the page turn; the Tiny
        /// branch of UpdateImageFirstTimer_Tick waits 0.15 seconds after it.
        /// </summary>
        public long RecentMouseTick = -1;
        /// <summary>
        /// Held by both timer tick handlers and by CleanIt while it stops and drops the timers.
        /// </summary>
        object TimerLock = new object();
        Random rd = new Random();


        /// <summary>
        /// Called with true from Dispose and with false from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        /// <summary>
        /// Runs the dispose logic, then suppresses finalization so the finalizer does not run it a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was not called; passes false to show that the call comes from the
        /// finalizer.
        /// </summary>
        ~FullScreen()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only stores the inputs and hooks the window's lifetime events; the page is first drawn
        /// in the Loaded handler, once the named Image elements exist. IsShowInkNotes decides
        /// whether the first UpdateImageFirstTimer tick sets up and shows the ink layer. width and
        /// height are kept in InkCanvasWidth and InkCanvasHeight.
        /// </summary>
        public FullScreen(BookData.dfsdfderew book, bool IsShowInkNotes, double width, double height)
        {
            InitializeComponent();

            this.Loaded += FullScreen_Loaded;

            LoadedBook = book;


            this.SourceInitialized += FullScreen_SourceInitialized;
            this.Unloaded += FullScreen_Unloaded;

            IsShowInk = IsShowInkNotes;
            InkCanvasWidth = width;
            InkCanvasHeight = height;

        }

        /// <summary>
        /// Unloading runs CleanIt. Escape also calls CleanIt before Close, so CleanIt can run
        /// twice; each of its steps tests for null or cleared state first, so the second run finds
        /// little to do.
        /// </summary>
        private void FullScreen_Unloaded(object sender, RoutedEventArgs e)
        {
            CleanIt();
        }

        /// <summary>
        /// Moves the window onto CurrentScreen's working area as soon as its native handle exists,
        /// before it is first shown; the Loaded handler repeats the same steps. CurrentScreen is a
        /// public field, so the caller has to set it before showing the window; when it is null or
        /// the area is empty, the window keeps its default placement.
        /// </summary>
        private void FullScreen_SourceInitialized(object sender, EventArgs e)
        {
            if (CurrentScreen != null)
            {
                var screenBounds = CurrentScreen.WorkingArea;
                if (!screenBounds.IsEmpty)
                {
                    this.Left = screenBounds.Left;
                    this.Top = screenBounds.Top;
                    this.Width = screenBounds.Width;
                    this.Height = screenBounds.Height;
                    // Left and Top are set first, so the window already sits on the chosen screen
                    // when it is switched to Maximized.
                    this.WindowState = WindowState.Maximized;
                }
            }
        }

        /// <summary>
        /// Prepares the window once its elements exist: places it on the screen, gathers the Image
        /// pool, hooks input, shows the stored page, wires the ink canvas, then rotates the page
        /// grid to match the main window and starts the deferred image update.
        /// </summary>
        private void FullScreen_Loaded(object sender, RoutedEventArgs e)
        {
            if (CurrentScreen != null)
            {
                var screenBounds = CurrentScreen.WorkingArea;
                if (!screenBounds.IsEmpty)
                {
                    this.Left = screenBounds.Left;
                    this.Top = screenBounds.Top;
                    this.Width = screenBounds.Width;
                    this.Height = screenBounds.Height;
                    this.WindowState = WindowState.Maximized;
                }
            }

            Image pageImage = null;
            // Looks up img0 to img6 by name. Names that return null and elements already in the
            // list are skipped, and since this is the only place that adds to imgList, the list
            // never holds null or the same element twice.
            for (int i = 0; i < TotalNumberOfImages; i++)
            {
                pageImage = this.FindName("img" + i.ToString()) as Image;
                if (pageImage != null && !imgList.Contains(pageImage))
                {
                    imgList.Add(pageImage);
                }
            }

            // Input handlers are attached here rather than in the constructor, and CleanIt removes
            // each of them again.
            this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(FullScreen_PreviewKeyDown);
            this.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(FullScreen_PreviewKeyUp);
            this.PreviewMouseMove += FullScreen_PreviewMouseMove;
            this.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(FullScreen_PreviewMouseLeftButtonDown);
            this.MouseUp += FullScreen_MouseUp;
            this.PreviewMouseRightButtonDown += FullScreen_PreviewMouseRightButtonDown;

            if (LoadedBook != null)
            {
                // Shows the page number stored in dfg43dfg4534dfg with IsKeying false, so the
                // book's asfdsajiu32488dsfjij3i4j238udsfu32423df method also runs, and with
                // Direction.None, so a full pool evicts whichever cached page lies farthest away.
                UpdateBookPage(LoadedBook.dfg43dfg4534dfg, false, false, false, Direction.None);
            }

            MyInkCanvas = FullScreenBookmyInkCanvas;
            fullScreenToolBar.fullScreenWindow = this;
            if (MyInkCanvas != null)
            {
                MyInkCanvas.PreviewMouseRightButtonDown += MyInkCanvas_PreviewMouseRightButtonDown;
                // The canvas starts without hit testing, so clicks reach the page-turn handlers;
                // ShowInk turns hit testing on.
                MyInkCanvas.IsHitTestVisible = false;
                MyInkCanvas.SelectionMoving += MyInkCanvas_SelectionMoveAndResizing;
                MyInkCanvas.SelectionResizing += MyInkCanvas_SelectionMoveAndResizing;
                MyInkCanvas.SelectionMoved += MyInkCanvas_SelectionMovedOrResized;
                MyInkCanvas.SelectionResized += MyInkCanvas_SelectionMovedOrResized;
                // The handler belongs to this particular Strokes collection. LoadNoteInk replaces
                // the collection and hooks the handler again, because a handler on the old
                // collection would not see changes to the new one.
                MyInkCanvas.Strokes.StrokesChanged += new StrokeCollectionChangedEventHandler(Strokes_StrokesChanged);
                // Sizes the ink canvas to the element now on screen and clears any strokes, with
                // saving suppressed.
                UpdateCanvas();
            }

            double angle = 0;
            mainWindow main = Application.Current.MainWindow as mainWindow;
            // If the main window or any link in this chain is missing, the handler stops here, so
            // the rotation, SetUpdateStatus and the product name text are all skipped.
            if (main == null || main.allControls == null || main.allControls.dsfwsdrfr3432 == null ||
                main.allControls.dsfwsdrfr3432.ew4r324dsfsd == null || main.allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            // Brings the angle into 0 to 359 for inputs above -360: -90 gives 270 % 360 = 270, and
            // 450 gives 810 % 360 = 90.
            angle = (main.allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd + 360) % 360;
            RotateTransform rotate = new RotateTransform(angle);
            // LayoutTransform rather than RenderTransform, so layout measures the rotated grid; a
            // 90 degree turn swaps its width and height for layout.
            FullScreenBookGrid.LayoutTransform = rotate;
            SetUpdateStatus();
            ProductName.Text = main.ProductName.Text;
        }

        /// <summary>
        /// Starts UpdateImageFirstTimer when the window is visible and the book's gfhgf5645654fghgf
        /// is set and its dfgd43vcbv65435fg34 flag is true, creating the timer with the
        /// TimerDuration interval on first use. A timer that is already running is left alone, so
        /// its TimerEntryCounter keeps counting.
        /// </summary>
        private void SetUpdateStatus()
        {
            if (this.IsVisible && LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null && LoadedBook.dfgd43vcbv65435fg34)
            {
                if (UpdateImageFirstTimer == null || !UpdateImageFirstTimer.IsEnabled)
                {
                    if (UpdateImageFirstTimer == null)
                    {
                        UpdateImageFirstTimer = new DispatcherTimer();
                        UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
                        UpdateImageFirstTimer.Tick += UpdateImageFirstTimer_Tick;
                    }

                    try
                    {
                        if (UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
                        {
                            // The counter is reset before the timer starts, so the tick sequence
                            // begins again at its first step: reload the current page, then
                            // prefetch.
                            TimerEntryCounter = 0;
                            UpdateImageFirstTimer.IsEnabled = true; UpdateImageFirstTimer.Start();
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Makes UpdateCurrentImageTimer wait one extra tick. It is set true on each start and
        /// after each replacement; the first tick that gets past the key and wheel checks only
        /// clears it, and the next such tick does the load.
        /// </summary>
        bool IsFirstTry = true;
        /// <summary>
        /// Page number passed to the latest accepted UpdateBookPage call, stored before clamping,
        /// and -1 before the first call. The prefetch code in UpdateImageFirstTimer_Tick uses it as
        /// the centre page.
        /// </summary>
        int CurrentUpdatePageNum = -1;
        /// <summary>
        /// Puts page pgnum on screen. IsKeying true accepts any cached element for the page, even a
        /// Tiny one, and skips the book's asfdsajiu32488dsfjij3i4j238udsfu32423df call. dr is
        /// stored for eviction here and for prefetch in the timer. The outer catch swallows every
        /// exception, so a failure partway through returns without telling the caller.
        /// </summary>
        public void UpdateBookPage(int pgnum, bool IsKeying, bool IsFastForward, bool IsKeyPressed, Direction dr)
        {
            try
            {
                // The direction is stored before the early returns, so even a repeated request for
                // the same page updates it.
                CurrentDirection = dr;

                if (LoadedBook == null || LoadedBook.gfhgf5645654fghgf == null)
                {
                    return;
                }
                // A second request for the page just handled does nothing. For example, at page 1
                // a wheel turn up asks for page 1 again and returns here.
                if (CurrentUpdatePageNum == pgnum)
                {
                    return;
                }


                if (this.IsVisible && this.LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null)
                {
                    TimerEntryCounter = 0;
                    // While an arrow, Page Up or Page Down key is held, the deferred timer is not
                    // started here; FullScreen_PreviewKeyUp starts it when the key is released, so
                    // holding a key only swaps cached or freshly decoded images.
                    if (!Keyboard.IsKeyDown(Key.Up) && !Keyboard.IsKeyDown(Key.Down) &&
                        !Keyboard.IsKeyDown(Key.Left) && !Keyboard.IsKeyDown(Key.Right) &&
                        !Keyboard.IsKeyDown(Key.Next) && !Keyboard.IsKeyDown(Key.Prior))
                    {
                        if (LoadedBook.dfgd43vcbv65435fg34)
                        {
                            if (UpdateImageFirstTimer == null || !UpdateImageFirstTimer.IsEnabled)
                            {
                                if (UpdateImageFirstTimer == null)
                                {
                                    UpdateImageFirstTimer = new DispatcherTimer();
                                    UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
                                    UpdateImageFirstTimer.Tick += UpdateImageFirstTimer_Tick;
                                }

                                try
                                {
                                    if (UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
                                    {
                                        TimerEntryCounter = 0;
                                        UpdateImageFirstTimer.IsEnabled = true; UpdateImageFirstTimer.Start();
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
                // CurrentUpdatePageNum records the number as the caller passed it, before the
                // clamp below.
                CurrentUpdatePageNum = pgnum;

                bool IsAlreadyInImageControl = false;
                // Clamps into 1 to dfg435dfg345dfg43: with that bound at 120, a request for 0
                // becomes 1 and a request for 130 becomes 120.
                pgnum = Math.Min(pgnum, LoadedBook.dfg435dfg345dfg43);
                pgnum = Math.Max(1, pgnum);
                // The clamped number is written back to the book, and every page-turn handler
                // computes its next request from this field.
                LoadedBook.dfg43dfg4534dfg = pgnum;
                // Non-keying requests, such as Home, End, BottomGrid clicks and TryReload, also
                // call the book's asfdsajiu32488dsfjij3i4j238udsfu32423df method.
                if (!IsKeying)
                {
                    LoadedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
                // With no Image elements there is nothing to show; the page number is still stored
                // on the book.
                if (imgList.Count == 0)
                {
                    return;
                }
                // Cache lookup by the book's dsf3r3d id and page number. When not keying, a match
                // holding a Tiny image does not count, so the page is decoded again into another
                // slot; when keying, any match is used.
                for (int i = 0; i < imgList.Count; i++)
                {
                    if (imgList[i].Tag != null && (imgList[i].Tag as Controls.TagInfo).BookID == LoadedBook.dsf3r3d &&
                        (imgList[i].Tag as Controls.TagInfo).PageNum == pgnum)
                    {
                        if (IsKeying)
                        {
                            IsAlreadyInImageControl = true;
                        }
                        else
                        {
                            if ((imgList[i].Tag as Controls.TagInfo).imgType != Controls.ImageType.Tiny)
                            {
                                IsAlreadyInImageControl = true;
                            }
                        }

                        // Brings the match to the front: the old element drops to z-index 1 and is
                        // hidden, the match goes to 9999 and is shown, and the inner loop hides
                        // every other element.
                        if (IsAlreadyInImageControl)
                        {
                            if (SelectedImageIndex != i)
                            {
                                Panel.SetZIndex(imgList[SelectedImageIndex], 1);
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
                                Panel.SetZIndex(imgList[i], 9999);
                                SelectedImageIndex = i;
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;

                                for (int c = 0; c < imgList.Count; c++)
                                {
                                    if (c != SelectedImageIndex)
                                    {
                                        imgList[c].Visibility = System.Windows.Visibility.Hidden;
                                    }
                                }
                            }
                        }
                        if (IsAlreadyInImageControl)
                        {
                            break;
                        }
                    }
                }


                // Not cached. The first free slot (null Tag) is used if there is one; otherwise
                // the eviction below frees one.
                if (!IsAlreadyInImageControl)
                {
                    bool IsOneOfTheImageSourceIsNull = false;
                    for (int i = 0; i < imgList.Count; i++)
                    {
                        if (imgList[i].Tag == null)
                        {
                            IsOneOfTheImageSourceIsNull = true;
                            if (imgList[i].Source != null && imgList[i].Source is BitmapImage)
                            {
                                if ((imgList[i].Source as BitmapImage).CanFreeze)
                                {
                                    (imgList[i].Source as BitmapImage).Freeze();
                                }
                            }
                            imgList[i].Source = null;


                            // The free slot becomes the shown element before its bitmap is
                            // decoded.
                            if (i != SelectedImageIndex)
                            {
                                Panel.SetZIndex(imgList[SelectedImageIndex], 1);
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
                                Panel.SetZIndex(imgList[i], 9999);
                                SelectedImageIndex = i;
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;

                                for (int c = 0; c < imgList.Count; c++)
                                {
                                    if (c != SelectedImageIndex)
                                    {
                                        imgList[c].Visibility = System.Windows.Visibility.Hidden;
                                    }
                                }
                            }


                            if (imgList[SelectedImageIndex].Source != null && imgList[SelectedImageIndex].Source is BitmapImage)
                            {
                                if ((imgList[SelectedImageIndex].Source as BitmapImage).CanFreeze)
                                {
                                    (imgList[SelectedImageIndex].Source as BitmapImage).Freeze();
                                }
                                imgList[SelectedImageIndex].Source = null;
                                imgList[SelectedImageIndex].Tag = null;
                            }



                            // Fetches the page data for the clamped pgnum from the book's
                            // afdsahi32ijdsnfjn3287864723hdfh72 method.
                            BookData.sdfjmsi3io2jijdkfjds img = null;
                            if (img == null)
                            {
                                img = LoadedBook.afdsahi32ijdsnfjn3287864723hdfh72(pgnum);
                            }
                            if (img != null)
                            {
                                // CacheOption.OnLoad makes BitmapImage read the whole stream
                                // during EndInit, so the MemoryStream can be disposed when the
                                // using block ends and StreamSource can be cleared afterwards.
                                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                {
                                    BitmapImage thisImage = new BitmapImage();
                                    thisImage.BeginInit();
                                    thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                    thisImage.CreateOptions = BitmapCreateOptions.None;
                                    thisImage.StreamSource = stream;
                                    thisImage.EndInit();
                                    if (thisImage != null)
                                    {
                                        imgList[SelectedImageIndex].Source = thisImage;

                                        if (imgList[SelectedImageIndex].Source != null)
                                        {
                                            // The Tag is written only after Source is set, so on
                                            // this path a tagged slot always has a bitmap. The
                                            // third TagInfo value, sdf3432dsfsdfds, fills the slot
                                            // that other calls fill with ImageType.Big.
                                            imgList[SelectedImageIndex].Tag = new Controls.TagInfo(LoadedBook.dsf3r3d, pgnum, img.sdf3432dsfsdfds);
                                        }

                                        // The raw bytes are dropped once decoded. Freeze makes the
                                        // bitmap unmodifiable.
                                        img.sdfsd34235fgrs33 = null;
                                        img = null;

                                        thisImage.StreamSource = null;
                                        if (thisImage.CanFreeze)
                                        {
                                            thisImage.Freeze();
                                        }
                                    }
                                }


                                if (imgList[SelectedImageIndex].Visibility != System.Windows.Visibility.Visible)
                                {
                                    imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;
                                    for (int c = 0; c < imgList.Count; c++)
                                    {
                                        if (c != SelectedImageIndex)
                                        {
                                            imgList[c].Visibility = System.Windows.Visibility.Hidden;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No data for the page: the not-found overlay is shown and the
                                // method returns before the Tiny check below.
                                ShowPageNotFound();
                                return;
                            }
                            // Only the first free slot is used.
                            break;
                        }
                    }
                    // Every slot is tagged, so one is evicted. Distances are measured from Page,
                    // the clamped new page, and the shown slot is never chosen because it still
                    // holds the previous page.
                    if (!IsOneOfTheImageSourceIsNull)
                    {
                        int DeleteItemIndex = -1;
                        int abs = 1;
                        int Page = LoadedBook.dfg43dfg4534dfg;
                        // Direction.None evicts the page farthest away in either direction, but
                        // only if it is at least 2 pages away, since abs starts at 1 and the test
                        // is strict. Ties keep the first slot found. With Page 10 and pages 9, 11
                        // and 6 cached, page 6 (distance 4) is evicted.
                        if (dr == Direction.None)
                        {
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (i != SelectedImageIndex && imgList[i].Tag != null &&
                                    Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - Page) > abs)
                                {
                                    abs = Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - Page);
                                    DeleteItemIndex = i;
                                }
                            }
                        }
                        else if (dr == Direction.DecreasePageNum)
                        {
                            // Going back a page evicts the page farthest ahead that is at least 1
                            // ahead; because of >=, ties go to the later slot. With Page 10 and
                            // 11, 12, 13 cached, abs goes 1, 2, 3, so 13 is evicted.
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (i != SelectedImageIndex && imgList[i].Tag != null &&
                                    (imgList[i].Tag as Controls.TagInfo).PageNum - Page >= abs)
                                {
                                    abs = (imgList[i].Tag as Controls.TagInfo).PageNum - Page;
                                    DeleteItemIndex = i;
                                }
                            }
                            // Nothing is ahead, so the page farthest behind is evicted, provided
                            // it is at least 2 behind. With Page 10 and 7, 8, 9 cached, 7 gives -3
                            // < -1, 8 gives -2, which is not < -3, and 9 fails, so 7 is evicted.
                            if (DeleteItemIndex == -1)
                            {
                                abs = -1;
                                for (int i = 0; i < imgList.Count; i++)
                                {
                                    if (i != SelectedImageIndex && imgList[i].Tag != null &&
                                        (imgList[i].Tag as Controls.TagInfo).PageNum - Page < abs)
                                    {
                                        abs = (imgList[i].Tag as Controls.TagInfo).PageNum - Page;
                                        DeleteItemIndex = i;
                                    }
                                }
                            }
                        }
                        else if (dr == Direction.IncreasePageNum)
                        {
                            // Going forward mirrors this: the page farthest behind, at least 2
                            // behind, is evicted first. With Page 10 and 7, 8, 9 cached, page 7 is
                            // evicted.
                            abs = -1;
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (i != SelectedImageIndex && imgList[i].Tag != null && (imgList[i].Tag as Controls.TagInfo).PageNum - Page < abs)
                                {
                                    abs = (imgList[i].Tag as Controls.TagInfo).PageNum - Page;
                                    DeleteItemIndex = i;
                                }
                            }
                            // Nothing is 2 or more behind, so the page farthest ahead, at least 1
                            // ahead, is evicted.
                            if (DeleteItemIndex == -1)
                            {
                                abs = 1;
                                for (int i = 0; i < imgList.Count; i++)
                                {
                                    if (i != SelectedImageIndex && imgList[i].Tag != null &&
                                        (imgList[i].Tag as Controls.TagInfo).PageNum - Page >= abs)
                                    {
                                        abs = (imgList[i].Tag as Controls.TagInfo).PageNum - Page;
                                        DeleteItemIndex = i;
                                    }
                                }
                            }
                        }

                        // Neither direction found a slot, so the None rule is used: the page
                        // farthest away, at least 2 pages in either direction.
                        if (DeleteItemIndex == -1)
                        {
                            abs = 1;
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (i != SelectedImageIndex && imgList[i].Tag != null &&
                                    Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - Page) > abs)
                                {
                                    abs = Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - Page);
                                    DeleteItemIndex = i;
                                }
                            }
                        }

                        if (DeleteItemIndex != -1)
                        {
                            if (DeleteItemIndex != SelectedImageIndex)
                            {
                                if (imgList[DeleteItemIndex].Source != null && imgList[DeleteItemIndex].Source is BitmapImage)
                                {
                                    if ((imgList[DeleteItemIndex].Source as BitmapImage).CanFreeze)
                                    {
                                        (imgList[DeleteItemIndex].Source as BitmapImage).Freeze();
                                    }
                                }

                                imgList[DeleteItemIndex].Source = null;


                                // The evicted slot becomes the shown element and receives the new
                                // page below.
                                if (DeleteItemIndex != SelectedImageIndex)
                                {
                                    Panel.SetZIndex(imgList[SelectedImageIndex], 1);
                                    imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
                                    Panel.SetZIndex(imgList[DeleteItemIndex], 9999);
                                    SelectedImageIndex = DeleteItemIndex;
                                    imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;

                                    for (int c = 0; c < imgList.Count; c++)
                                    {
                                        if (c != SelectedImageIndex)
                                        {
                                            imgList[c].Visibility = System.Windows.Visibility.Hidden;
                                        }
                                    }
                                }

                                // Same fetch and decode as the free-slot path above, writing into
                                // the evicted slot.
                                BookData.sdfjmsi3io2jijdkfjds img = null;
                                if (img == null)
                                {
                                    img = LoadedBook.afdsahi32ijdsnfjn3287864723hdfh72(pgnum);
                                }
                                if (img != null)
                                {
                                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                    {
                                        BitmapImage thisImage = new BitmapImage();
                                        thisImage.BeginInit();
                                        thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                        thisImage.CreateOptions = BitmapCreateOptions.None;
                                        thisImage.StreamSource = stream;
                                        thisImage.EndInit();
                                        if (thisImage != null)
                                        {
                                            imgList[SelectedImageIndex].Source = thisImage;

                                            if (imgList[SelectedImageIndex].Source != null)
                                            {
                                                imgList[SelectedImageIndex].Tag = new Controls.TagInfo(LoadedBook.dsf3r3d, pgnum, img.sdf3432dsfsdfds);
                                            }

                                            img.sdfsd34235fgrs33 = null;
                                            img = null;

                                            thisImage.StreamSource = null;
                                            if (thisImage.CanFreeze)
                                            {
                                                thisImage.Freeze();
                                            }
                                        }
                                    }



                                    if (imgList[SelectedImageIndex].Visibility != System.Windows.Visibility.Visible)
                                    {
                                        imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;
                                        for (int c = 0; c < imgList.Count; c++)
                                        {
                                            if (c != SelectedImageIndex)
                                            {
                                                imgList[c].Visibility = System.Windows.Visibility.Hidden;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ShowPageNotFound();
                                    return;
                                }
                            }
                        }
                    }
                }

                // Whichever path ran, if the shown slot now holds a Tiny image, the book's
                // dfgd43vcbv65435fg34 flag is set and the window is enabled, the 0.04 second timer
                // is started to replace it; IsFirstTry makes it wait one extra tick.
                if (LoadedBook.dfgd43vcbv65435fg34 && this.IsEnabled && imgList[SelectedImageIndex].Tag != null && (imgList[SelectedImageIndex].Tag as Controls.TagInfo).imgType == ImageType.Tiny)
                {
                    if (UpdateCurrentImageTimer == null)
                    {
                        UpdateCurrentImageTimer = new DispatcherTimer();
                        UpdateCurrentImageTimer.Interval = TimeSpan.FromSeconds(0.04);
                        UpdateCurrentImageTimer.Tick += UpdateCurrentImageTimer_Tick;
                    }

                    try
                    {
                        if (UpdateCurrentImageTimer != null && !UpdateCurrentImageTimer.IsEnabled)
                        {
                            IsFirstTry = true;
                            UpdateCurrentImageTimer.IsEnabled = true;
                            UpdateCurrentImageTimer.Start();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces a Tiny or untagged image on screen with data from the book's
        /// sdjfhj32829389dsfjhji2384df32dsf for the current page, tags it Big, and stops the timer.
        /// It waits while a navigation key is held or within 0.15 seconds of the latest wheel page
        /// turn, and skips the first tick that gets past those checks after each start.
        /// </summary>
        private void UpdateCurrentImageTimer_Tick(object sender, EventArgs e)
        {
            if (IsWorkingOnUpdateCurrentImage)
            {
                return;
            }
            lock (TimerLock)
            {
                // Held navigation keys postpone the work; the timer keeps running and tries again
                // next tick.
                if (Keyboard.IsKeyDown(Key.Prior) || Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Left) ||
                    Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
                {
                    return;
                }
                DateTime now = DateTime.Now;
                long tik = now.Ticks;
                // A negative difference, meaning the clock moved backwards, counts as too recent.
                // With a wheel turn at T, a tick at T + 0.10 s returns and a tick at T + 0.16 s
                // goes on.
                if (tik - RecentMouseWheelingTick < 0 || System.TimeSpan.FromTicks(tik - RecentMouseWheelingTick).TotalSeconds < 0.15)
                {
                    IsWorkingOnUpdateCurrentImage = false;
                    return;
                }

                // Marked busy from here on; the flag is cleared again before the method ends on
                // the normal paths.
                IsWorkingOnUpdateCurrentImage = true;
                if (imgList.Count == 0)
                {
                    return;
                }
                if (this.IsVisible && LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null && LoadedBook.dfgd43vcbv65435fg34)
                {
                    // The first tick that reaches this point only clears IsFirstTry in the else
                    // branch; the next one does the replacement.
                    if (!IsFirstTry && UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
                    {
                        try
                        {
                            // Works only when the shown slot has no TagInfo or holds a Tiny image.
                            // A slot tagged with another type skips the load and just stops the
                            // timer below.
                            if (!(imgList[SelectedImageIndex].Tag is Controls.TagInfo) || imgList[SelectedImageIndex].Tag is Controls.TagInfo && (imgList[SelectedImageIndex].Tag as Controls.TagInfo).imgType == Controls.ImageType.Tiny)
                            {
                                BookData.sdfjmsi3io2jijdkfjds img = null;
                                if (img == null)
                                {
                                    img = LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(LoadedBook.dfg43dfg4534dfg, true, true, false, false, false, false, false);

                                }
                                if (img != null)
                                {
                                    if (imgList[SelectedImageIndex].Source != null && imgList[SelectedImageIndex].Source is BitmapImage)
                                    {
                                        if ((imgList[SelectedImageIndex].Source as BitmapImage).CanFreeze)
                                        {
                                            (imgList[SelectedImageIndex].Source as BitmapImage).Freeze();
                                        }
                                        imgList[SelectedImageIndex].Source = null;
                                        imgList[SelectedImageIndex].Tag = null;
                                    }

                                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                    {
                                        BitmapImage thisImage = new BitmapImage();
                                        thisImage.BeginInit();
                                        thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                        thisImage.CreateOptions = BitmapCreateOptions.None;
                                        thisImage.StreamSource = stream;
                                        thisImage.EndInit();
                                        if (thisImage != null)
                                        {
                                            imgList[SelectedImageIndex].Source = thisImage;

                                            if (imgList[SelectedImageIndex].Source != null)
                                            {
                                                // The slot is tagged ImageType.Big for the book's
                                                // current page.
                                                imgList[SelectedImageIndex].Tag = new Controls.TagInfo(LoadedBook.dsf3r3d, LoadedBook.dfg43dfg4534dfg, ImageType.Big);
                                            }

                                            img.sdfsd34235fgrs33 = null;
                                            img = null;

                                            thisImage.StreamSource = null;
                                            if (thisImage.CanFreeze)
                                            {
                                                thisImage.Freeze();
                                            }
                                        }
                                    }

                                }
                                LoadedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                            }

                            // IsFirstTry is set back to true for the next start, and the timer
                            // stops itself after one replacement.
                            IsFirstTry = true;
                            UpdateCurrentImageTimer.Stop();
                            UpdateCurrentImageTimer.IsEnabled = false;
                        }
                        catch
                        { }
                    }
                    else
                    {
                        IsFirstTry = false;
                    }
                }
                IsWorkingOnUpdateCurrentImage = false;
            }
            IsWorkingOnUpdateCurrentImage = false;
        }

        /// <summary>
        /// Releasing a mouse button also resets the key auto-repeat counter used by
        /// FullScreen_PreviewKeyDown.
        /// </summary>
        void FullScreen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            HoldDownCount = 0;
        }
        /// <summary>
        /// With no button pressed, moving the mouse over the left three quarters of the window
        /// calls DigitalRuler.Detach.
        /// </summary>
        void FullScreen_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsMouseOver)
            {
                return;
            }
            if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed || Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }
            Point cord = e.GetPosition(this);
            double width = this.ActualWidth;
            if (cord.X < 0 || width < 0)
            {
                return;
            }
            // For a window 1600 wide, any x below 1200 counts.
            if (cord.X < width * 3 / 4)
            {
                DigitalRuler.Detach();
            }
        }
        /// <summary>
        /// Saves the page's ink after a stroke change made by the user; changes made in code are
        /// screened out by the guard flags below.
        /// </summary>
        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {

            if (LoadedBook == null || !IsShowInk)
            {
                return;
            }
            // In straight-line drawing (Shift held, or the straight pen or straight highlighter in
            // use), nothing is saved until StraightLineInkCanvas reports IsDoneWithNewStroke.
            if ((Controls.StraightLineInkCanvas.IsShiftKeyPressed ||
               (Controls.StraightLineInkCanvas.IsStraightPen &&
               Controls.StraightLineInkCanvas.IsUsingPen) ||
               (Controls.StraightLineInkCanvas.IsStraightHighlighter && Controls.StraightLineInkCanvas.IsUsingHighlighter)))
            {
                if (!Controls.StraightLineInkCanvas.IsDoneWithNewStroke)
                {
                    return;
                }
            }
            // Changes made while saving, deleting selected strokes or resetting the canvas are not
            // saved from here; those paths save once themselves or not at all.
            if (IsSavingNoteInk || IsResetting)
            {
                return;
            }


            // Set to true before saving.
            Controls.StraightLineInkCanvas.IsDoneWithNewStroke = true;

            SaveNoteInk();
        }

        /// <summary>
        /// Keeps a selection that is being moved or resized inside the canvas by shifting the new
        /// rectangle; width and height are never changed. On a canvas 800 wide, a 100-wide
        /// selection dragged to left 750 has right 850 &gt; 800, so l becomes 700; dragged to left
        /// -20, l becomes 1.
        /// </summary>
        private void MyInkCanvas_SelectionMoveAndResizing(object sender, InkCanvasSelectionEditingEventArgs e)
        {
            Rect newRect = e.NewRectangle;
            Rect oldRect = e.OldRectangle;
            double left = newRect.Left;
            double top = newRect.Top;
            double right = newRect.Right;
            double bottom = newRect.Bottom;
            if (newRect.Top < 0 || newRect.Left < 0 ||
                newRect.Bottom > MyInkCanvas.ActualHeight || newRect.Right > MyInkCanvas.ActualWidth)
            {
                double l = newRect.Left;
                double t = newRect.Top;
                double r = newRect.Right;
                double b = newRect.Bottom;
                if (newRect.Bottom > MyInkCanvas.ActualHeight)
                {
                    t = MyInkCanvas.ActualHeight - newRect.Height;
                }

                if (newRect.Right > MyInkCanvas.ActualWidth)
                {
                    l = MyInkCanvas.ActualWidth - newRect.Width;
                }

                // The top and left tests use the original rectangle and run after the bottom and
                // right tests, so an edge that went negative is placed at 1.
                if (newRect.Top < 0)
                {
                    t = 1;
                }

                if (newRect.Left < 0)
                {
                    l = 1;
                }

                Rect newRectNow = new Rect(l, t, newRect.Width, newRect.Height);
                e.NewRectangle = newRectNow;
            }
        }

        // The finished move or resize is saved here, because StrokesChanged does not fire for a
        // selection edit.
        private void MyInkCanvas_SelectionMovedOrResized(object sender, EventArgs e)
        {
            SaveNoteInk();
        }
        /// <summary>
        /// Offers a one-item Delete menu only when the right-click lands inside the bounds of the
        /// selected strokes on a visible, hit-testable canvas. In every other case on such a
        /// canvas, ContextMenu is cleared so no stale menu opens.
        /// </summary>
        private void MyInkCanvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MyInkCanvas.IsHitTestVisible && MyInkCanvas.IsVisible)
            {
                if (MyInkCanvas.Strokes.Count > 0 && MyInkCanvas.GetSelectedStrokes().Count > 0)
                {
                    if (MyInkCanvas.GetSelectionBounds().Contains(e.GetPosition(MyInkCanvas)))
                    {
                        // The menu is built fresh on each right-click inside the selection, and
                        // e.Handled stops further routing of this click.
                        ContextMenu cm = new ContextMenu();
                        cm.PlacementTarget = this;
                        cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                        cm.HorizontalOffset = 15;
                        cm.VerticalOffset = -20;
                        cm.Margin = new Thickness(20, 0, 0, 0);
                        cm.MaxHeight = 200;
                        cm.Style = Application.Current.TryFindResource("TabMenuItemStyle2") as Style;
                        MenuItem mi1 = new MenuItem();
                        mi1.Header = SyleVia.Resources.Languages.Strings.Delete;
                        mi1.Tag = "delete";
                        mi1.PreviewMouseLeftButtonDown += it0_PreviewMouseLeftButtonDown;
                        cm.Items.Add(mi1);
                        MyInkCanvas.ContextMenu = cm;
                        e.Handled = true;
                    }
                    else
                    {
                        MyInkCanvas.ContextMenu = null;
                    }
                }
                else
                {
                    MyInkCanvas.ContextMenu = null;
                }
            }
        }
        /// <summary>
        /// Delete menu item: removes the selected strokes, saves once, then drops the menu from the
        /// canvas.
        /// </summary>
        private void it0_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MyInkCanvas != null && MyInkCanvas.IsVisible && MyInkCanvas.IsHitTestVisible)
            {
                if (MyInkCanvas.GetSelectedStrokes().Count > 0)
                {
                    // Each Remove would raise StrokesChanged and save; with IsSavingNoteInk set
                    // those saves are skipped, and one SaveNoteInk afterwards stores the result.
                    IsSavingNoteInk = true;
                    foreach (Stroke stroke in MyInkCanvas.GetSelectedStrokes())
                    {
                        MyInkCanvas.Strokes.Remove(stroke);
                    }
                    IsSavingNoteInk = false;
                    e.Handled = true;
                    SaveNoteInk();
                }
            }
            // The menu is cleared in every case, so the next right-click decides again whether to
            // show it.
            MyInkCanvas.ContextMenu = null;
        }


        /// <summary>
        /// Writes the canvas strokes into the book's note for the page, if ink is shown and no save
        /// is already running.
        /// </summary>
        public void SaveNoteInk()
        {
            if (IsShowInk && !IsSavingNoteInk)
            {
                // Nothing is saved unless the book's sfashio32iu9423ijdisjfi239sdfjn898934d method
                // returns true.
                if (!LoadedBook.sfashio32iu9423ijdisjfi239sdfjn898934d())
                {
                    return;
                }
                IsSavingNoteInk = true;
                BookData.dfdsfds332 note = LoadedBook.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                // Writes only when the canvas Tag names the same book (sdfsdfdsfd) and page
                // (sdf34324) as the note, so one page's strokes are not stored into another page's
                // note while pages change.
                if (note != null && MyInkCanvas != null && MyInkCanvas.Tag != null &&
                    MyInkCanvas.Tag is Controls.PageInfo && (MyInkCanvas.Tag as Controls.PageInfo).BookID == note.sdfsdfdsfd &&
                    (MyInkCanvas.Tag as Controls.PageInfo).PageNum == note.sdf34324)
                {
                    if (MyInkCanvas.Strokes.Count > 0)
                    {
                        // Copies the strokes into a new collection and records the canvas size;
                        // LoadNoteInk later divides the current canvas size by this stored size to
                        // rescale.
                        note.sdf324dfsdds = new StrokeCollection(MyInkCanvas.Strokes);
                        note.sdf3432dsfsd = MyInkCanvas.Width;
                        note.dsfsdfsdfds = MyInkCanvas.Height;
                    }
                    else
                    {
                        // An empty canvas clears the stored strokes but leaves the stored size as
                        // it was.
                        note.sdf324dfsdds.Clear();
                    }
                    // Passes the note to the book's sdfhhju32h4i2392942893jddsjfjj32u4823u8df,
                    // then sets the note's dfa32423dfds flag and calls its dsf322 method.
                    LoadedBook.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(note);

                    note.dfa32423dfds = true;
                    note.dsf322();
                }
                IsSavingNoteInk = false;
            }
        }

        /// <summary>
        /// Empties the canvas and forgets which page it belonged to, without saving.
        /// </summary>
        public void ResetInkAndNoteCanvas()
        {
            // Both flags are raised so the StrokesChanged event from Clear saves nothing.
            IsResetting = true;
            IsSavingNoteInk = true;
            MyInkCanvas.Strokes.Clear();
            pageInfo = null;
            MyInkCanvas.Tag = null;
            IsSavingNoteInk = false;
            IsResetting = false;
        }

        /// <summary>
        /// Makes the canvas visible and drawable, then sizes it to the page on screen.
        /// </summary>
        public void ShowInk()
        {
            MyInkCanvas.Visibility = System.Windows.Visibility.Visible;
            MyInkCanvas.IsHitTestVisible = true;
            IsShowInk = true;
            UpdateCanvaSize();
        }

        /// <summary>
        /// Saves before clearing IsShowInk, because SaveNoteInk does nothing once the flag is
        /// false.
        /// </summary>
        public void HideInk()
        {
            MyInkCanvas.Visibility = System.Windows.Visibility.Hidden;
            MyInkCanvas.IsHitTestVisible = false;
            SaveNoteInk();
            IsShowInk = false;
        }

        /// <summary>
        /// Puts the stored strokes of the current page's note on the canvas, scaled to the canvas
        /// size. If the same note is already shown it only makes the canvas visible; otherwise it
        /// resets, loads and tags the canvas with the page, with StrokesChanged unhooked meanwhile
        /// so loading is not saved back.
        /// </summary>
        public void LoadNoteInk()
        {
            UpdateCanvaSize();
            if (imgList.Count == 0 || imgList[SelectedImageIndex] == null || imgList[SelectedImageIndex].Tag == null)
            {
                return;
            }
            // The page element has not been laid out yet (size 0 or NaN), so nothing is loaded;
            // later calls, such as the first counted timer tick, try again.
            if (imgList[SelectedImageIndex].ActualHeight <= 0 || imgList[SelectedImageIndex].ActualWidth <= 0)
            {
                return;
            }
            if (Double.IsNaN(imgList[SelectedImageIndex].ActualHeight) || Double.IsNaN(imgList[SelectedImageIndex].ActualWidth))
            {
                return;
            }
            if (LoadedBook != null && IsShowInk)
            {
                IsSavingNoteInk = true;
                BookData.dfdsfds332 note =
                    LoadedBook.sdfjkj3299dsfjijdsikfj3924823df32423(false);
                // Fast path: the canvas already holds this note's page (the same PageInfo object
                // in both pageInfo and Tag) with the same stroke count, so it is only made
                // visible.
                if (note != null && pageInfo != null && pageInfo.BookID == note.sdfsdfdsfd && pageInfo.PageNum == note.sdf34324 && MyInkCanvas != null &&
                    MyInkCanvas.IsVisible && MyInkCanvas.IsHitTestVisible &&
                    note.sdf324dfsdds != null && MyInkCanvas.Strokes != null && note.sdf324dfsdds.Count == MyInkCanvas.Strokes.Count
                    && MyInkCanvas.Tag != null && MyInkCanvas.Tag is Controls.PageInfo && (MyInkCanvas.Tag as Controls.PageInfo) == pageInfo)
                {
                    IsSavingNoteInk = false;
                    MyInkCanvas.IsHitTestVisible = true;
                    MyInkCanvas.Visibility = System.Windows.Visibility.Visible;
                    return;
                }
                // From here the canvas is rebuilt from the note.
                ResetInkAndNoteCanvas();
                pageInfo = null;
                // When the note's dsfsdfds34324dfds flag is false, its sdf3242dsfsds method is
                // called before its strokes are read.
                if (note != null && !note.dsfsdfds34324dfds)
                {
                    note.sdf3242dsfsds();
                }
                // Unhooked so replacing the strokes does not trigger a save of what is being
                // loaded; every path below hooks it again.
                MyInkCanvas.Strokes.StrokesChanged -= new StrokeCollectionChangedEventHandler(Strokes_StrokesChanged);
                InkCanvasEditingMode el = MyInkCanvas.EditingMode;

                if (note != null)
                {
                    if (note.sdf324dfsdds.Count > 0)
                    {
                        // w1 and h1 are the canvas size now; w2 and h2 are the size recorded when
                        // the note was saved.
                        double w1 = MyInkCanvas.Width;
                        double h1 = MyInkCanvas.Height;
                        double w2 = note.sdf3432dsfsd;
                        double h2 = note.dsfsdfsdfds;
                        // Any size that is zero, NaN or infinite makes scaling impossible: the
                        // handler is hooked again and the method returns without loading strokes.
                        if (double.IsNaN(h1) || double.IsInfinity(h1) || h1 == 0 || double.IsNaN(h2) || double.IsInfinity(h2) || h2 == 0 || double.IsNaN(w1) || double.IsInfinity(w1) || w1 == 0 || double.IsNaN(w2) || double.IsInfinity(w2) || w2 == 0)
                        {
                            MyInkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
                            IsSavingNoteInk = false;
                            if (w1 == 0 || h1 == 0)
                            {
                                pageInfo = null;
                            }

                            // Only when the canvas itself has a usable size does the code look at
                            // the stored size.
                            if (w1 != 0 && h1 != 0 && !double.IsNaN(w1) && !double.IsNaN(h1))
                            {
                                // The canvas is usable but the stored size is missing, so the
                                // stored strokes are discarded and the canvas is tagged with the
                                // page, which lets SaveNoteInk store new strokes for it.
                                if (double.IsNaN(w2) || w2 == 0 || double.IsNaN(h2) || h2 == 0)
                                {
                                    MyInkCanvas.Strokes.Clear();
                                    note.sdf324dfsdds.Clear();
                                    pageInfo = new Controls.PageInfo();
                                    pageInfo.BookID = note.sdfsdfdsfd;
                                    pageInfo.PageNum = note.sdf34324;
                                    MyInkCanvas.Tag = pageInfo;
                                }
                            }
                            return;
                        }
                        if (!(double.IsNaN(h1) || double.IsInfinity(h1) || h1 == 0 || double.IsNaN(h2) || double.IsInfinity(h2) || h2 == 0 || double.IsNaN(w1) || double.IsInfinity(w1) || w1 == 0 || double.IsNaN(w2) || double.IsInfinity(w2) || w2 == 0))
                        {
                            // Scales the stored strokes to the current canvas. Saved on a 600 by
                            // 800 canvas and shown on 900 by 1200, both factors are 1.5, so a
                            // point at (100, 200) lands at (150, 300).
                            Matrix matrix = new Matrix();
                            matrix.Scale(w1 / w2, h1 / h2);
                            // The clone is transformed, so the note keeps its strokes at the saved
                            // size.
                            StrokeCollection strCopy = note.sdf324dfsdds.Clone();
                            strCopy.Transform(matrix, false);
                            MyInkCanvas.Strokes = new StrokeCollection(strCopy);
                            MyInkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
                        }
                    }
                    else
                    {
                        // The note has no strokes: the canvas is emptied and the handler hooked
                        // again.
                        MyInkCanvas.Strokes.Clear();
                        MyInkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
                    }
                    // The canvas is tagged with a new PageInfo for the note's book and page;
                    // SaveNoteInk writes only when this tag matches the note.
                    pageInfo = new Controls.PageInfo();
                    pageInfo.PageNum = note.sdf34324;
                    pageInfo.BookID = note.sdfsdfdsfd;
                    MyInkCanvas.Tag = pageInfo;
                }
                else
                {
                    // No note: the canvas stays empty with a null Tag, so SaveNoteInk writes
                    // nothing for this page.
                    pageInfo = null;
                    MyInkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
                }
                // Selects all strokes and then clears the selection, leaving none selected;
                // EditingMode was kept in el and is put back afterwards.
                MyInkCanvas.Select(MyInkCanvas.Strokes);
                MyInkCanvas.Select(null, null);
                MyInkCanvas.EditingMode = el;
                IsSavingNoteInk = false;
            }
        }

        /// <summary>
        /// A left click on the page turns to the next page; clicks on controls, the toolbar and the
        /// ruler are left to those elements.
        /// </summary>
        void FullScreen_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Clicks on the reload label, its text or the reload radio button return at once and
            // are left to that control.
            if (e.OriginalSource != null)
            {
                if (e.OriginalSource is TextBlock)
                {
                    TextBlock tb = e.OriginalSource as TextBlock;
                    if (tb != null && tb.Name == "ReloadLabel" || tb.Text == SyleVia.Resources.Languages.Strings.Reload)
                    {
                        return;
                    }
                }
                if (e.OriginalSource is Label)
                {
                    Label tb = e.OriginalSource as Label;
                    if (tb != null && tb.Name == "ReloadLabel")
                    {
                        return;
                    }
                }
                if (e.OriginalSource is RadioButton)
                {
                    RadioButton tb = e.OriginalSource as RadioButton;
                    if (tb != null && tb.Name == "ReloadRadio")
                    {
                        return;
                    }
                }
            }
            // Buttons, radio buttons, the toolbar and the page-number ruler keep their own clicks;
            // both Source and OriginalSource are tested.
            if (e.Source is Button || e.Source is RadioButton ||
                e.Source is Interface.FullScreenToolBar || e.Source is Zoom.PageNumberRulerAdorner)
            {
                return;
            }

            if (e.OriginalSource is Button || e.OriginalSource is RadioButton ||
                e.OriginalSource is Interface.FullScreenToolBar || e.OriginalSource is Zoom.PageNumberRulerAdorner)
            {
                return;
            }

            // Every other click closes the toolbar's setup popups, even when ink pen mode stops
            // the page turn below.
            fullScreenToolBar.HideSetUp();

            // In ink pen mode a left click draws on the canvas instead of turning the page.
            if (IsWorkingOnInkPen)
            {

                return;
            }
            if (!this.IsMouseOver)
            {
                return;
            }

            if (LoadedBook == null)
            {
                return;
            }


            // With the bound dfg435dfg345dfg43 at 120: from page 119 the request is 120; from 120
            // it is 121, capped to 120, and UpdateBookPage returns at its repeat check.
            int pg = LoadedBook.dfg43dfg4534dfg + 1;
            if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }


            // IsKeying true accepts a cached Tiny image; the short timer then replaces it.
            UpdateBookPage(pg, true, false, false, Direction.IncreasePageNum);
            if (IsShowInk)
            {
                LoadNoteInk();
            }

            if (LoadedBook != null)
            {
                LoadedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
            // Alternates on the static BookControl.GcCounter: 0 is raised to 1, and the next turn
            // finds 1, calls
            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34 and resets to
            // 0, so the call happens on every second page turn. The keyboard paths use this
            // window's own GcCounter instead.
            if (Controls.BookControl.GcCounter > 0)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                Controls.BookControl.GcCounter = 0;
            }
            else
            {
                Controls.BookControl.GcCounter++;
            }
            e.Handled = true;
        }

        /// <summary>
        /// A right click on the page turns to the previous page, with the same exclusions for
        /// controls as the left click.
        /// </summary>
        void FullScreen_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is Button || e.Source is Interface.FullScreenToolBar || e.OriginalSource is RadioButton ||
                e.Source is Zoom.PageNumberRulerAdorner)
            {
                return;
            }

            if (e.OriginalSource is Button || e.OriginalSource is RadioButton ||
                e.OriginalSource is Interface.FullScreenToolBar || e.OriginalSource is Zoom.PageNumberRulerAdorner)
            {
                return;
            }

            if (IsWorkingOnInkPen)
            {

                return;
            }
            // Marked handled before the mouse-over and book checks, so the right-click is consumed
            // even when those checks return.
            e.Handled = true;

            if (!this.IsMouseOver)
            {
                return;
            }

            if (LoadedBook == null)
            {
                return;
            }

            // From page 1 the request is 0, raised to 1, and UpdateBookPage returns at its repeat
            // check.
            int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
            if (pg < 1) { pg = 1; }

            UpdateBookPage(pg, true, false, false, Direction.DecreasePageNum);
            if (IsShowInk)
            {
                LoadNoteInk();
            }


            if (LoadedBook != null)
            {
                LoadedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
            e.Handled = true;
            if (Controls.BookControl.GcCounter > 0)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                Controls.BookControl.GcCounter = 0;
            }
            else
            {
                Controls.BookControl.GcCounter++;
            }
        }



        /// <summary>
        /// Close button: ends pen and highlighter use, copies the ink visibility back to the main
        /// window's objects and refreshes its page image, then closes; the Unloaded handler then
        /// runs CleanIt.
        /// </summary>
        private void Button_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            Controls.StraightLineInkCanvas.IsUsingPen = false;
            Controls.StraightLineInkCanvas.IsUsingHighlighter = false;
            e.Handled = true;
            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = IsShowInk;
                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, true);
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 = IsShowInk;
                }
            }

            Close();
        }


        /// <summary>
        /// Tears the window down: stops the timers, unhooks and empties the ink canvas, cleans the
        /// toolbar and ruler, drops the bitmaps and removes the input handlers added in the Loaded
        /// handler.
        /// </summary>
        public void CleanIt()
        {
            // Timers are stopped and set to null under TimerLock before anything else, so no tick
            // runs against the state being dismantled below.
            lock (TimerLock)
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                if (UpdateImageFirstTimer != null)
                {
                    UpdateImageFirstTimer.Stop();
                    UpdateImageFirstTimer = null;
                }
                if (UpdateCurrentImageTimer != null)
                {
                    UpdateCurrentImageTimer.Stop();
                    UpdateCurrentImageTimer = null;
                }
            }
            #region TryClean

            // MyInkCanvas and FullScreenBookmyInkCanvas refer to the same element once the Loaded
            // handler has run. An exception in this block stops the rest of it and is swallowed.
            if (MyInkCanvas != null)
            {
                try
                {
                    MyInkCanvas.PreviewMouseRightButtonDown -= MyInkCanvas_PreviewMouseRightButtonDown;
                    MyInkCanvas.SelectionMoving -= (MyInkCanvas_SelectionMoveAndResizing);
                    MyInkCanvas.SelectionResizing -= (MyInkCanvas_SelectionMoveAndResizing);
                    MyInkCanvas.SelectionMoved -= MyInkCanvas_SelectionMovedOrResized;
                    MyInkCanvas.SelectionResized -= MyInkCanvas_SelectionMovedOrResized;
                    MyInkCanvas.Strokes.StrokesChanged -= new StrokeCollectionChangedEventHandler(Strokes_StrokesChanged);
                    MyInkCanvas.Strokes.Clear();
                    MyInkCanvas.EditingMode = InkCanvasEditingMode.None;
                    MyInkCanvas.DataContext = null;
                    MyInkCanvas.DefaultDrawingAttributes = new DrawingAttributes();
                    MyInkCanvas.IsEnabled = false;
                    MyInkCanvas = null;


                    // The same steps are applied through the named field, which still holds the
                    // element after MyInkCanvas was set to null.
                    if (FullScreenBookmyInkCanvas != null)
                    {
                        FullScreenBookmyInkCanvas.PreviewMouseRightButtonDown -= MyInkCanvas_PreviewMouseRightButtonDown;
                        FullScreenBookmyInkCanvas.SelectionMoving -= (MyInkCanvas_SelectionMoveAndResizing);
                        FullScreenBookmyInkCanvas.SelectionResizing -= (MyInkCanvas_SelectionMoveAndResizing);
                        FullScreenBookmyInkCanvas.Strokes.StrokesChanged -= new StrokeCollectionChangedEventHandler(Strokes_StrokesChanged);
                        FullScreenBookmyInkCanvas.Strokes.Clear();
                        FullScreenBookmyInkCanvas.EditingMode = InkCanvasEditingMode.None;
                        FullScreenBookmyInkCanvas.DataContext = null;
                        FullScreenBookmyInkCanvas.DefaultDrawingAttributes = new DrawingAttributes();
                        FullScreenBookmyInkCanvas.IsEnabled = false;
                    }
                    FullScreenBookmyInkCanvas = null;
                }
                catch { }
            }
            #endregion

            #region TryClean
            // The toolbar's mouse handlers are removed before it cleans itself up.
            if (fullScreenToolBar != null)
            {
                fullScreenToolBar.PreviewMouseMove -= fullScreenToolBar_PreviewMouseMove_1;
                fullScreenToolBar.MouseLeave -= fullScreenToolBar_MouseLeave_1;
                fullScreenToolBar.CleanIt();
            }
            #endregion


            if (DigitalRuler != null)
            {
                DigitalRuler.CleanIt();
            }


            // The book reference is dropped first, so handlers that still arrive return at their
            // null checks; then each bitmap is detached and the pool is emptied.
            LoadedBook = null;
            for (int i = 0; i < imgList.Count; i++)
            {
                if (imgList[i] != null)
                {
                    if (imgList[i].Source != null && imgList[i].Source is BitmapImage)
                    {
                        if ((imgList[i].Source as BitmapImage).CanFreeze)
                        {
                            (imgList[i].Source as BitmapImage).Freeze();
                        }
                    }
                    imgList[i].Source = null;
                }
            }
            imgList.Clear();


            // Removes the handlers hooked in the constructor and in the Loaded handler.
            this.Loaded -= FullScreen_Loaded;
            this.SourceInitialized -= FullScreen_SourceInitialized;
            this.Unloaded -= FullScreen_Unloaded;

            this.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(FullScreen_PreviewKeyDown);
            this.PreviewKeyUp -= new System.Windows.Input.KeyEventHandler(FullScreen_PreviewKeyUp);
            this.PreviewMouseMove -= FullScreen_PreviewMouseMove;
            this.MouseUp -= FullScreen_MouseUp;
            this.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(FullScreen_PreviewMouseLeftButtonDown);
            this.PreviewMouseRightButtonDown -= FullScreen_PreviewMouseRightButtonDown;

            if (DigitalRuler != null)
            {
                DigitalRuler.Detach();
            }

            // Releases any mouse capture still held.
            Mouse.Capture(null);


        }
        /// <summary>
        /// Clears the canvas with saving suppressed, then sizes it to the RenderSize of the element
        /// on screen; a zero size, before layout, leaves the old size in place.
        /// </summary>
        private void UpdateCanvas()
        {
            IsSavingNoteInk = true;
            FullScreenBookmyInkCanvas.Strokes.Clear();
            if (FullScreenBookmyInkCanvas != null)
            {
                int index = SelectedImageIndex;
                double w = imgList[index].RenderSize.Width;
                double h = imgList[index].RenderSize.Height;
                if (h > 0)
                {
                    FullScreenBookmyInkCanvas.Height = h;
                }
                if (w > 0)
                {
                    FullScreenBookmyInkCanvas.Width = w;
                }
            }
            IsSavingNoteInk = false;
        }
        /// <summary>
        /// Created on first use by SetUpdateStatus, UpdateBookPage or FullScreen_PreviewKeyUp, with
        /// the TimerDuration interval; CleanIt stops it and sets it to null.
        /// </summary>
        DispatcherTimer UpdateImageFirstTimer;
        /// <summary>
        /// This window's own alternation counter, used by the keyboard and BottomGrid handlers; it
        /// is separate from the static BookControl.GcCounter used by mouse clicks and the wheel.
        /// </summary>
        int GcCounter = 0;
        /// <summary>
        /// True until the first UpdateImageFirstTimer tick; with ink shown, that first tick sets up
        /// the ink layer once.
        /// </summary>
        bool IsFirstTime = true;
        /// <summary>
        /// Interval of UpdateImageFirstTimer, in seconds.
        /// </summary>
        double TimerDuration = 0.6;
        /// <summary>
        /// Deferred work after a page turn, one step per tick: replace a Tiny or untagged image,
        /// then on the first counted tick reload the current page, then on later ticks evict far
        /// pages and prefetch one neighbour per tick in CurrentDirection. Ticks during mouse
        /// presses, held keys or hovering over the toolbar or ruler do nothing and are not counted.
        /// </summary>
        private void UpdateImageFirstTimer_Tick(object sender, EventArgs e)
        {
            lock (TimerLock)
            {
                if (!IsShowInk)
                {
                    IsFirstTime = false;
                }
                // One-time ink set-up on the first tick: reset, size the canvas, show it, load the
                // note, then clear any selection.
                if (IsFirstTime && IsShowInk)
                {
                    ResetInkAndNoteCanvas();
                    IsFirstTime = false;
                    UpdateCanvas();
                    ShowInk();
                    LoadNoteInk();
                    FullScreenBookmyInkCanvas.Select(null, null);
                }
                // Stop conditions. TimerEntryCounter reaches 15 only after 15 counted ticks, about
                // 9 seconds at 0.6 seconds each, unless a page request resets it sooner.
                if (TimerEntryCounter >= 15 || !this.IsVisible || !this.IsEnabled || LoadedBook == null || LoadedBook.gfhgf5645654fghgf == null || !LoadedBook.dfgd43vcbv65435fg34)
                {
                    if (UpdateImageFirstTimer != null)
                    {
                        TimerEntryCounter = 0;
                        UpdateImageFirstTimer.Stop();
                        UpdateImageFirstTimer.IsEnabled = false;
                    }
                    return;
                }
                // These guards return without counting, so the timer simply tries again on the
                // next tick.
                if (fullScreenToolBar != null && fullScreenToolBar.IsMouseOver)
                {
                    return;
                }

                if (DigitalRuler != null && DigitalRuler.IsMouseOver)
                {
                    return;
                }
                if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed || Mouse.MiddleButton == MouseButtonState.Pressed)
                {
                    return;
                }
                if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) ||
                 Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) ||
                 Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Prior))
                {
                    return;
                }
                if (imgList.Count == 0)
                {
                    return;
                }

                // The shown slot has no TagInfo or holds a Tiny image: replace it first and end
                // this tick without counting it.
                if (!(imgList[SelectedImageIndex].Tag is Controls.TagInfo) || imgList[SelectedImageIndex].Tag is Controls.TagInfo && (imgList[SelectedImageIndex].Tag as Controls.TagInfo).imgType == Controls.ImageType.Tiny)
                {
                    DateTime now = DateTime.Now;
                    long tik = now.Ticks;
                    // Waits until 0.15 seconds have passed since the latest wheel event.
                    if (tik - RecentMouseTick < 0 || System.TimeSpan.FromTicks(tik - RecentMouseTick).TotalSeconds < 0.15)
                    {
                        return;
                    }

                    if (imgList.Count > 0 && imgList[SelectedImageIndex].Source != null && imgList[SelectedImageIndex].Source is BitmapImage)
                    {
                        if ((imgList[SelectedImageIndex].Source as BitmapImage).CanFreeze)
                        {
                            (imgList[SelectedImageIndex].Source as BitmapImage).Freeze();
                        }
                        imgList[SelectedImageIndex].Source = null;
                        imgList[SelectedImageIndex].Tag = null;
                    }
                    BookData.sdfjmsi3io2jijdkfjds img = null;
                    if (img == null)
                    {
                        img = LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(LoadedBook.dfg43dfg4534dfg, true, true, false, false, false, false, false);
                    }
                    // If nothing was fetched, the slot stays empty and untagged, so the next tick
                    // enters this branch again and retries.
                    if (img != null && img.sdfsd34235fgrs33 != null)
                    {
                        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                        {
                            BitmapImage thisImage = new BitmapImage();
                            thisImage.BeginInit();
                            thisImage.CacheOption = BitmapCacheOption.OnLoad;
                            thisImage.CreateOptions = BitmapCreateOptions.None;
                            thisImage.StreamSource = stream;
                            thisImage.EndInit();
                            if (thisImage != null)
                            {
                                imgList[SelectedImageIndex].Source = thisImage;

                                img.sdfsd34235fgrs33 = null;
                                img = null;

                                thisImage.StreamSource = null;
                                if (thisImage.CanFreeze)
                                {
                                    thisImage.Freeze();
                                }
                            }
                        }
                    }

                    // The Tag is set only once a bitmap is in place.
                    if (imgList.Count > 0 && imgList[SelectedImageIndex].Source != null)
                    {

                        imgList[SelectedImageIndex].Tag = new Controls.TagInfo(LoadedBook.dsf3r3d, LoadedBook.dfg43dfg4534dfg, ImageType.Big);

                    }
                    return;
                }
                else if (this.IsVisible && this.IsEnabled && LoadedBook != null && LoadedBook.dfgd43vcbv65435fg34 && LoadedBook.gfhgf5645654fghgf != null && !LoadedBook.fdgfds4536437564gfdfg433)
                {
                    if (DigitalRuler.IsMouseOver)
                    {
                        return;
                    }
                    // Only ticks in this branch are counted.
                    TimerEntryCounter++;
                    // The first counted tick reloads the current page, choosing the book's
                    // shdfhjkk23983748237jdshfjsdhu7832sd or
                    // asdfhji932894jksdfj9293jdfjsj32uhuihdf by its fdgdfb98433fb4 flag, tags it
                    // Big, clears the book's dfg435fdgdf43 and dgf43543fdgfdf flags, and loads the
                    // page's ink.
                    if (TimerEntryCounter == 1)
                    {
                        if (imgList.Count > 0 && imgList[SelectedImageIndex].Source != null && imgList[SelectedImageIndex].Source is BitmapImage)
                        {
                            if ((imgList[SelectedImageIndex].Source as BitmapImage).CanFreeze)
                            {
                                (imgList[SelectedImageIndex].Source as BitmapImage).Freeze();
                            }
                            imgList[SelectedImageIndex].Source = null;
                            imgList[SelectedImageIndex].Tag = null;
                            imgList[SelectedImageIndex].InvalidateArrange();
                            imgList[SelectedImageIndex].UpdateLayout();
                        }

                        BookData.sdfjmsi3io2jijdkfjds img = null;
                        if (img == null && LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null)
                        {
                            // With fdgdfb98433fb4 set, the page comes from
                            // shdfhjkk23983748237jdshfjsdhu7832sd with false; otherwise from
                            // asdfhji932894jksdfj9293jdfjsj32uhuihdf.
                            if (LoadedBook.fdgdfb98433fb4)
                            {
                                img = LoadedBook.shdfhjkk23983748237jdshfjsdhu7832sd(LoadedBook.dfg43dfg4534dfg, false);
                            }
                            else
                            {
                                img = LoadedBook.asdfhji932894jksdfj9293jdfjsj32uhuihdf(LoadedBook.dfg43dfg4534dfg);
                            }
                        }
                        if (img != null && img.sdfsd34235fgrs33 != null)
                        {
                            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                            {
                                BitmapImage thisImage = new BitmapImage();
                                thisImage.BeginInit();
                                thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                thisImage.CreateOptions = BitmapCreateOptions.None;
                                thisImage.StreamSource = stream;
                                thisImage.EndInit();
                                if (thisImage != null)
                                {
                                    if (imgList.Count > 0)
                                    {
                                        imgList[SelectedImageIndex].Source = thisImage;
                                    }
                                    if (img != null)
                                    {
                                        img.sdfsd34235fgrs33 = null;
                                    }
                                    img = null;
                                    if (thisImage != null)
                                    {
                                        thisImage.StreamSource = null;
                                    }

                                    if (thisImage.CanFreeze)
                                    {
                                        thisImage.Freeze();
                                    }
                                }
                            }
                        }

                        // The Tag and the two book flags are set only when the slot actually
                        // received a bitmap.
                        if (imgList.Count > 0 && imgList[SelectedImageIndex].Source != null)
                        {

                            imgList[SelectedImageIndex].Tag = new Controls.TagInfo(LoadedBook.dsf3r3d, LoadedBook.dfg43dfg4534dfg, ImageType.Big);
                            if (LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null)
                            {
                                LoadedBook.dfg435fdgdf43 = false;
                                LoadedBook.dgf43543fdgfdf = false;
                            }
                        }

                        LoadNoteInk();

                        return;
                    }
                    else
                    {
                        // Later ticks, moving forward: evict at most one far page, then load at
                        // most one missing page ahead.
                        if (CurrentDirection == Direction.IncreasePageNum)
                        {
                            // Frees the first slot holding a page more than 4 ahead or more than 2
                            // behind; the scan stops at the first empty slot. With centre page 10,
                            // pages 15 and 7 are evicted, while 14 and 8 stay.
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i] == null || imgList[i].Tag == null)
                                {
                                    break;
                                }
                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo)
                                {
                                    if (i != SelectedImageIndex && (imgList[i].Tag as Controls.TagInfo).PageNum > CurrentUpdatePageNum && Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - CurrentUpdatePageNum) > 4)
                                    {
                                        imgList[i].Source = null;
                                        imgList[i].Tag = null;
                                        break;
                                    }
                                    if (i != SelectedImageIndex && (imgList[i].Tag as Controls.TagInfo).PageNum < CurrentUpdatePageNum && Math.Abs(CurrentUpdatePageNum - (imgList[i].Tag as Controls.TagInfo).PageNum) > 2)
                                    {
                                        imgList[i].Source = null;
                                        imgList[i].Tag = null;
                                        break;
                                    }
                                }
                            }


                            // Lists the distinct cached pages, and IsAnyNull notes whether any
                            // slot is free.
                            List<int> PageNumberList = new List<int>();
                            bool IsAnyNull = false;
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i].Source == null || imgList[i].Tag == null)
                                {
                                    IsAnyNull = true;
                                }

                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo && !PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                {
                                    PageNumberList.Add((imgList[i].Tag as Controls.TagInfo).PageNum);
                                }

                            }
                            // If the pool is full but the page just before or just after is
                            // missing, the first slot holding none of the centre, before and after
                            // pages is freed. At page 1, BeforePage is Math.Max(1, 0) = 1, the
                            // centre page itself.
                            if (!IsAnyNull)
                            {
                                int BeforePage = Math.Max(1, CurrentUpdatePageNum - 1);
                                int AfterPage = Math.Min(LoadedBook.dfg435dfg345dfg43, CurrentUpdatePageNum + 1);
                                if (!PageNumberList.Contains(BeforePage) || !PageNumberList.Contains(AfterPage))
                                {
                                    for (int i = 0; i < imgList.Count; i++)
                                    {
                                        if (imgList[i].Source == null || imgList[i].Tag == null)
                                        {
                                            IsAnyNull = true;
                                            break;
                                        }
                                        if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != CurrentUpdatePageNum &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != BeforePage &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != AfterPage)
                                        {
                                            if (PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                            {
                                                PageNumberList.Remove((imgList[i].Tag as Controls.TagInfo).PageNum);
                                            }
                                            imgList[i].Tag = null;
                                            imgList[i].Source = null;
                                            IsAnyNull = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Fills one free slot. Scanning up from the centre, the first page not
                            // cached and within 4 is fetched into the first untagged slot, and the
                            // tick ends.
                            if (IsAnyNull)
                            {
                                // With centre 10 and pages 10 to 12 cached, this tick loads 13,
                                // the next loads 14, and then 15, 5 away, ends the scan.
                                for (int i = CurrentUpdatePageNum; i <= LoadedBook.dfg435dfg345dfg43; i++)
                                {
                                    if (!PageNumberList.Contains(i) && Math.Abs(i - CurrentUpdatePageNum) <= 4)
                                    {
                                        BookData.sdfjmsi3io2jijdkfjds img = null;
                                        if (img == null)
                                        {
                                            img = LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(
                                                i, true, true, false, false, false, false, false);
                                        }

                                        if (img != null && img.sdfsd34235fgrs33 != null)
                                        {
                                            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                            {

                                                BitmapImage thisImage = new BitmapImage();
                                                thisImage.BeginInit();
                                                thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                                thisImage.CreateOptions = BitmapCreateOptions.None;
                                                thisImage.StreamSource = stream;
                                                thisImage.EndInit();
                                                if (thisImage != null)
                                                {
                                                    for (int c = 0; c < imgList.Count; c++)
                                                    {
                                                        if (imgList[c].Tag == null)
                                                        {
                                                            imgList[c].Source = thisImage;
                                                            // The TagInfo comes from the fetched record itself:
                                                            // sdfsdf3432fdsvre copied with string.Copy,
                                                            // sdfasd34234dfds43 and sdf3432dsfsdfds.
                                                            imgList[c].Tag = new Controls.TagInfo(
                                                    (string.Copy(img.sdfsdf3432fdsvre)),
                                                    img.sdfasd34234dfds43, img.sdf3432dsfsdfds);
                                                            break;
                                                        }
                                                    }

                                                    img.sdfsd34235fgrs33 = null;
                                                    img = null;

                                                    thisImage.StreamSource = null;
                                                    if (thisImage.CanFreeze)
                                                    {
                                                        thisImage.Freeze();
                                                    }
                                                }
                                                // One page at most per tick: once a page has been
                                                // decoded, the tick ends here.
                                                return;
                                            }
                                        }
                                    }
                                    // Pages more than 4 away end the scan.
                                    if (Math.Abs(i - CurrentUpdatePageNum) > 4)
                                    {
                                        break;
                                    }
                                }

                                return;
                            }
                        }
                        else if (CurrentDirection == Direction.DecreasePageNum)
                        {
                            // Moving backward mirrors the forward case: frees the first slot
                            // holding a page more than 4 behind or more than 2 ahead. With centre
                            // 10, pages 5 and 13 are evicted, while 6 and 12 stay.
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i] == null || imgList[i].Tag == null)
                                {
                                    break;
                                }
                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo)
                                {
                                    if (i != SelectedImageIndex && (imgList[i].Tag as Controls.TagInfo).PageNum < CurrentUpdatePageNum && Math.Abs(CurrentUpdatePageNum - (imgList[i].Tag as Controls.TagInfo).PageNum) > 4)
                                    {
                                        imgList[i].Source = null;
                                        imgList[i].Tag = null;
                                        break;
                                    }
                                    if (i != SelectedImageIndex && (imgList[i].Tag as Controls.TagInfo).PageNum > CurrentUpdatePageNum && Math.Abs((imgList[i].Tag as Controls.TagInfo).PageNum - CurrentUpdatePageNum) > 2)
                                    {
                                        imgList[i].Source = null;
                                        imgList[i].Tag = null;
                                        break;
                                    }
                                }
                            }
                            // Same cache listing and neighbour check as the forward case.
                            List<int> PageNumberList = new List<int>();
                            bool IsAnyNull = false;
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i].Source == null || imgList[i].Tag == null)
                                {
                                    IsAnyNull = true;
                                }
                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo && !PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                {
                                    PageNumberList.Add((imgList[i].Tag as Controls.TagInfo).PageNum);
                                }
                            }

                            // Pool full but a neighbour missing: free the first slot holding none
                            // of the centre, before and after pages.
                            if (!IsAnyNull)
                            {
                                int BeforePage = Math.Max(1, CurrentUpdatePageNum - 1);
                                int AfterPage = Math.Min(LoadedBook.dfg435dfg345dfg43, CurrentUpdatePageNum + 1);
                                if (!PageNumberList.Contains(BeforePage) || !PageNumberList.Contains(AfterPage))
                                {
                                    for (int i = 0; i < imgList.Count; i++)
                                    {
                                        if (imgList[i].Source == null || imgList[i].Tag == null)
                                        {
                                            IsAnyNull = true;
                                            break;
                                        }
                                        if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != CurrentUpdatePageNum &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != BeforePage &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != AfterPage)
                                        {
                                            if (PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                            {
                                                PageNumberList.Remove((imgList[i].Tag as Controls.TagInfo).PageNum);
                                            }
                                            imgList[i].Tag = null;
                                            imgList[i].Source = null;
                                            IsAnyNull = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (IsAnyNull)
                            {
                                // Scans downward from the centre to page 1, loading the first
                                // missing page within 4. With centre 10 and 8 to 10 cached, page 7
                                // loads this tick, then 6, and page 5, 5 away, ends the scan.
                                for (int i = CurrentUpdatePageNum; i >= 1; i--)
                                {
                                    if (!PageNumberList.Contains(i) && Math.Abs(i - CurrentUpdatePageNum) <= 4)
                                    {
                                        BookData.sdfjmsi3io2jijdkfjds img = null;
                                        if (img == null)
                                        {
                                            img = LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(i, true, true, false, false, false, false, false);
                                        }

                                        if (img != null && img.sdfsd34235fgrs33 != null)
                                        {
                                            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                            {
                                                BitmapImage thisImage = new BitmapImage();
                                                thisImage.BeginInit();
                                                thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                                thisImage.CreateOptions = BitmapCreateOptions.None;
                                                thisImage.StreamSource = stream;
                                                thisImage.EndInit();
                                                if (thisImage != null)
                                                {
                                                    for (int c = 0; c < imgList.Count; c++)
                                                    {
                                                        if (imgList[c].Tag == null)
                                                        {
                                                            imgList[c].Source = thisImage;
                                                            imgList[c].Tag = new Controls.TagInfo(
                                                    (string.Copy(img.sdfsdf3432fdsvre)),
                                                    img.sdfasd34234dfds43, img.sdf3432dsfsdfds);
                                                            break;
                                                        }
                                                    }

                                                    img.sdfsd34235fgrs33 = null;
                                                    img = null;

                                                    thisImage.StreamSource = null;
                                                    if (thisImage.CanFreeze)
                                                    {
                                                        thisImage.Freeze();
                                                    }
                                                }
                                                return;
                                            }
                                        }
                                        // A record that came back without bytes is dropped, and
                                        // the scan goes on to the next page.
                                        if (img != null)
                                        {
                                            if (img.sdfsd34235fgrs33 != null)
                                            {
                                                img.sdfsd34235fgrs33 = null;
                                            }
                                            img = null;
                                        }
                                    }
                                    if (Math.Abs(i - CurrentUpdatePageNum) > 4)
                                    {
                                        break;
                                    }
                                }
                                return;
                            }
                        }
                        else
                        {
                            // No direction: frees the first slot holding a page more than 3 away
                            // from the centre.
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i] == null || imgList[i].Tag == null)
                                {
                                    break;
                                }
                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo && (i != SelectedImageIndex && Math.Abs(CurrentUpdatePageNum - (imgList[i].Tag as Controls.TagInfo).PageNum) > 3))
                                {
                                    imgList[i].Source = null;
                                    imgList[i].Tag = null;
                                    break;
                                }
                            }
                            // Same cache listing and neighbour check as the directional cases.
                            List<int> PageNumberList = new List<int>();
                            bool IsAnyNull = false;
                            for (int i = 0; i < imgList.Count; i++)
                            {
                                if (imgList[i].Source == null || imgList[i].Tag == null)
                                {
                                    IsAnyNull = true;
                                }
                                if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo && !PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                {
                                    PageNumberList.Add((imgList[i].Tag as Controls.TagInfo).PageNum);
                                }
                            }

                            // Pool full but a neighbour missing: free the first slot holding none
                            // of the centre, before and after pages.
                            if (!IsAnyNull)
                            {
                                int BeforePage = Math.Max(1, CurrentUpdatePageNum - 1);
                                int AfterPage = Math.Min(LoadedBook.dfg435dfg345dfg43, CurrentUpdatePageNum + 1);
                                if (!PageNumberList.Contains(BeforePage) || !PageNumberList.Contains(AfterPage))
                                {
                                    for (int i = 0; i < imgList.Count; i++)
                                    {
                                        if (imgList[i].Source == null || imgList[i].Tag == null)
                                        {
                                            IsAnyNull = true;
                                            break;
                                        }
                                        if (imgList[i] != null && imgList[i].Tag != null && imgList[i].Tag is Controls.TagInfo &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != CurrentUpdatePageNum &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != BeforePage &&
                                            (imgList[i].Tag as Controls.TagInfo).PageNum != AfterPage)
                                        {
                                            if (PageNumberList.Contains((imgList[i].Tag as Controls.TagInfo).PageNum))
                                            {
                                                PageNumberList.Remove((imgList[i].Tag as Controls.TagInfo).PageNum);
                                            }
                                            imgList[i].Tag = null;
                                            imgList[i].Source = null;
                                            IsAnyNull = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (IsAnyNull)
                            {
                                // Alternates around the current page: for i from 1 to 3 it tries
                                // the page i behind, or the page i ahead if that one is cached.
                                for (int i = 1; i < 4; i++)
                                {
                                    // With page 10 and page 9 cached, i = 1 tries 9, finds it
                                    // cached and switches to 11; if 11 is missing and 1 < 4 away,
                                    // it is fetched. If 11 is also cached, i = 2 tries 8, and so
                                    // on.
                                    int increase = Math.Max(1, (LoadedBook.dfg43dfg4534dfg) - i);
                                    if (PageNumberList.Contains(increase))
                                    {
                                        increase = Math.Min((LoadedBook.dfg43dfg4534dfg) + i, LoadedBook.dfg435dfg345dfg43);
                                    }
                                    // A candidate is fetched only when it is not cached and less
                                    // than 4 pages from the centre.
                                    if (!PageNumberList.Contains(increase) && Math.Abs(increase - CurrentUpdatePageNum) < 4)
                                    {
                                        BookData.sdfjmsi3io2jijdkfjds img = null;
                                        if (img == null)
                                        {
                                            img = LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(increase, true, true, false, false, false, false, false);
                                        }

                                        if (img != null && img.sdfsd34235fgrs33 != null)
                                        {
                                            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                            {
                                                BitmapImage thisImage = new BitmapImage();
                                                thisImage.BeginInit();
                                                thisImage.CacheOption = BitmapCacheOption.OnLoad;
                                                thisImage.CreateOptions = BitmapCreateOptions.None;
                                                thisImage.StreamSource = stream;
                                                thisImage.EndInit();
                                                if (thisImage != null)
                                                {
                                                    for (int c = 0; c < imgList.Count; c++)
                                                    {
                                                        if (imgList[c].Tag == null)
                                                        {
                                                            imgList[c].Source = thisImage;
                                                            imgList[c].Tag = new Controls.TagInfo(
                                                    (string.Copy(img.sdfsdf3432fdsvre)),
                                                    img.sdfasd34234dfds43, img.sdf3432dsfsdfds);
                                                            break;
                                                        }
                                                    }

                                                    img.sdfsd34235fgrs33 = null;
                                                    img = null;

                                                    thisImage.StreamSource = null;
                                                    if (thisImage.CanFreeze)
                                                    {
                                                        thisImage.Freeze();
                                                    }
                                                }
                                                return;
                                            }
                                        }
                                        if (img != null)
                                        {
                                            if (img.sdfsd34235fgrs33 != null)
                                            {
                                                img.sdfsd34235fgrs33 = null;
                                            }
                                            img = null;
                                        }

                                    }
                                    // A candidate 4 or more pages away ends the loop.
                                    if (Math.Abs(increase - CurrentUpdatePageNum) >= 4)
                                    {
                                        break;
                                    }
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A wheel turn up (positive Delta) goes back a page and a turn down goes forward, clamped
        /// to 1 and the book's upper bound, and the page's ink is reloaded.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (this.IsMouseOver)
            {
                if (LoadedBook == null)
                {
                    return;
                }

                if (e.Delta > 0)
                {
                    if (LoadedBook != null)
                    {
                        DateTime now = DateTime.Now;
                        long tik = now.Ticks;
                        // RecentMouseTick is recorded before the page turn and
                        // RecentMouseWheelingTick after it; both timers wait 0.15 seconds after
                        // these, so steady wheeling keeps postponing the replacement of Tiny
                        // images.
                        RecentMouseTick = tik;
                        int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
                        if (pg <= 1) { pg = 1; }

                        UpdateBookPage(pg, true, false, false, Direction.DecreasePageNum);
                        // Recorded after UpdateBookPage, so the short timer that call may start
                        // waits 0.15 seconds from here.
                        RecentMouseWheelingTick = now.Ticks;
                        if (IsShowInk)
                        {
                            LoadNoteInk();
                        }

                        e.Handled = true;

                        if (Controls.BookControl.GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            Controls.BookControl.GcCounter = 0;
                        }
                        else
                        {
                            Controls.BookControl.GcCounter++;
                        }
                    }
                }
                else
                {
                    if (LoadedBook != null)
                    {

                        DateTime now = DateTime.Now;
                        long tik = now.Ticks;
                        RecentMouseTick = tik;
                        int pg = (LoadedBook.dfg43dfg4534dfg) + 1;
                        if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }

                        UpdateBookPage(pg, true, false, false, Direction.IncreasePageNum);
                        RecentMouseWheelingTick = now.Ticks;
                        if (IsShowInk)
                        {
                            LoadNoteInk();
                        }

                        e.Handled = true;


                        if (Controls.BookControl.GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            Controls.BookControl.GcCounter = 0;
                        }
                        else
                        {
                            Controls.BookControl.GcCounter++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Releasing a key resets the auto-repeat count, reloads ink, and starts the deferred image
        /// timer that UpdateBookPage does not start while keys are held.
        /// </summary>
        void FullScreen_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            HoldDownCount = 0;
            if (LoadedBook == null || LoadedBook.gfhgf5645654fghgf == null)
            {
                return;
            }

            // Releasing Shift ends straight-line drawing.
            if (e.Key == Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
            {
                Controls.StraightLineInkCanvas.IsShiftKeyPressed = false;
            }

            // Key presses do not reload ink themselves; it is reloaded here, once the key is
            // released.
            if (IsShowInk)
            {
                LoadNoteInk();
            }

            if (LoadedBook != null)
            {
                LoadedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
            }
            // Alternates this window's GcCounter: every second release calls
            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34.
            if (GcCounter > 0)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                GcCounter = 0;
            }
            else
            {
                GcCounter++;
            }


            // Starts the deferred image work if the timer is not already running, resetting its
            // counter first.
            if (UpdateImageFirstTimer == null)
            {
                UpdateImageFirstTimer = new DispatcherTimer();
                UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
                UpdateImageFirstTimer.Tick += UpdateImageFirstTimer_Tick;
            }

            try
            {
                if (UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
                {
                    TimerEntryCounter = 0;
                    UpdateImageFirstTimer.IsEnabled = true; UpdateImageFirstTimer.Start();
                }
            }
            catch { }


            // The key release is marked handled.
            e.Handled = true;
        }
        /// <summary>
        /// Counts KeyDown events since the last key or mouse button release, to thin out
        /// auto-repeat.
        /// </summary>
        private int HoldDownCount = 0;
        void FullScreen_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is marked handled at once, so it is not routed on to elements inside
            // the window, including presses the throttle below skips.
            e.Handled = true;
            if (e.IsDown)
            {
                HoldDownCount++;
            }

            // Repeat throttle: presses 1 to 4 are handled, then only every third one (7, 10, 13,
            // ...), since those leave remainder 1 when divided by 3. Presses 5, 6, 8 and 9 return
            // here.
            if (HoldDownCount > 4 && (HoldDownCount % 3) != 1)
            {
                return;
            }
            // Escape ends pen and highlighter use, pushes the ink visibility back to the main
            // window and refreshes its page image, then cleans up and closes.
            if (e.Key == Key.Escape)
            {
                Controls.StraightLineInkCanvas.IsUsingPen = false;
                Controls.StraightLineInkCanvas.IsUsingHighlighter = false;
                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = IsShowInk;
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, true);
                }
                // CleanIt runs here and again from the Unloaded handler that Close triggers.
                CleanIt();
                Close();
            }

            // Holding Shift switches the ink canvas to straight-line drawing until the key is
            // released.
            if (e.Key == Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
            {
                Controls.StraightLineInkCanvas.IsShiftKeyPressed = true;
            }

            // While the ink canvas is visible and drawable, Delete or Backspace removes the
            // selected strokes and saves once, with saving suppressed during the removal.
            if (FullScreenBookmyInkCanvas != null && FullScreenBookmyInkCanvas.IsVisible && FullScreenBookmyInkCanvas.IsHitTestVisible)
            {
                if (e.Key == Key.Delete || e.Key == Key.Back)
                {
                    if (FullScreenBookmyInkCanvas.GetSelectedStrokes().Count > 0)
                    {
                        IsSavingNoteInk = true;
                        foreach (Stroke stroke in FullScreenBookmyInkCanvas.GetSelectedStrokes())
                        {
                            FullScreenBookmyInkCanvas.Strokes.Remove(stroke);
                        }
                        IsSavingNoteInk = false;
                        SaveNoteInk();
                        e.Handled = true;
                    }
                }
            }

            // Home and End pass IsKeying false, so the book's
            // asfdsajiu32488dsfjij3i4j238udsfu32423df runs and a cached Tiny image is not
            // accepted.
            if (e.Key == Key.Home)
            {
                if (LoadedBook != null)
                {
                    UpdateBookPage(1, false, false, false, Direction.IncreasePageNum);
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.End)
            {
                // End uses DecreasePageNum and Home uses IncreasePageNum, so after a jump the
                // prefetch works inward from the end of the book.
                if (LoadedBook != null)
                {
                    UpdateBookPage(LoadedBook.dfg435dfg345dfg43, false, false, false, Direction.DecreasePageNum);
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Left)
            {
                // Left, Up and Page Up go back one page, and Right, Down and Page Down go forward,
                // each clamped to 1 and the upper bound; ink is reloaded only on key release.
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
                    if (pg <= 1) { pg = 1; }

                    UpdateBookPage(pg, true, false, false, Direction.DecreasePageNum);
                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Right)
            {
                // Forward step, capped at the upper bound dfg435dfg345dfg43.
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) + 1;
                    if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }

                    UpdateBookPage(pg, true, false, false, Direction.IncreasePageNum);

                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Up)
            {
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
                    if (pg <= 1) { pg = 1; }

                    UpdateBookPage(pg, true, false, false, Direction.DecreasePageNum);

                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Down)
            {
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) + 1;
                    if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }

                    UpdateBookPage(pg, true, false, false, Direction.IncreasePageNum);

                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Prior)
            {
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
                    if (pg <= 1) { pg = 1; }

                    UpdateBookPage(pg, true, false, false, Direction.DecreasePageNum);

                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Next)
            {
                if (LoadedBook != null)
                {
                    int pg = (LoadedBook.dfg43dfg4534dfg) + 1;
                    if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }

                    UpdateBookPage(pg, true, false, false, Direction.IncreasePageNum);

                    if (GcCounter > 0)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        GcCounter = 0;
                    }
                    else
                    {
                        GcCounter++;
                    }
                }
                e.Handled = true;
                return;
            }
        }



        /// <summary>
        /// Fades the hovered panel in to 0.9 opacity; leaving it fades it back to 0.02.
        /// </summary>
        private void StackPanel_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
            if (sender is StackPanel)
            {
                if ((sender as StackPanel).IsMouseOver)
                {
                    (sender as StackPanel).Opacity = 0.9;
                }
            }
        }
        /// <summary>
        /// Nearly transparent, yet the panel still receives mouse movement.
        /// </summary>
        private void StackPanel_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (sender is StackPanel)
            {
                (sender as StackPanel).Opacity = 0.02;
            }
        }

        /// <summary>
        /// Moving over the toolbar shows it fully and restarts the auto-hide countdown; when the
        /// toolbar is pinned, the countdown is stopped instead.
        /// </summary>
        private void fullScreenToolBar_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
            if (IsPinToolBar)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                waitNum = 0;
                ToWait = 5;
                timer = null;
                return;
            }
            if (!IsPinToolBar && sender is Interface.FullScreenToolBar && (sender as Interface.FullScreenToolBar).IsMouseOver)
            {

                (sender as Interface.FullScreenToolBar).Opacity = 1;
                StartHideToolbar();
            }
        }



        /// <summary>
        /// Auto-hide timer for the toolbar, ticking once per second; it is null while no countdown
        /// is running.
        /// </summary>
        DispatcherTimer timer;
        /// <summary>
        /// Seconds counted since the last mouse movement over the toolbar; the toolbar hides once
        /// this reaches ToWait.
        /// </summary>
        int waitNum = 0;

        /// <summary>
        /// Starts the auto-hide countdown at 1 if no timer is running; if one is running, it resets
        /// the count to 0, so each mouse movement postpones the hide.
        /// </summary>
        public void StartHideToolbar()
        {
            if (timer == null || !timer.IsEnabled)
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                }
                timer.Interval = TimeSpan.FromSeconds(1);
                timer.Tick += timer_Tick;
                waitNum = 1;
                try
                {
                    timer.Start();
                }
                catch
                {
                }
            }
            else if (timer != null && timer.IsEnabled && waitNum > 0)
            {
                // Restarting from 0 adds one tick before the toolbar hides.
                waitNum = 0;
            }
        }

        /// <summary>
        /// Count at which the toolbar hides, in one-second ticks.
        /// </summary>
        int ToWait = 5;

        /// <summary>
        /// Counts seconds and then hides the toolbar. Started at 1 with no further movement, ticks
        /// at 1 to 4 seconds raise the count to 5, and the tick at 5 seconds hides it.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (IsPinToolBar)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                waitNum = 0;
                ToWait = 5;
                timer = null;
                return;
            }
            // A tick from a timer that is already stopped or dropped ends the countdown.
            if (timer == null || !timer.IsEnabled)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                waitNum = 0;
                ToWait = 5;
                timer = null;
                return;
            }
            // At the limit, the toolbar stays while the mouse is over it or over an open pen or
            // highlighter setup popup, and the count starts again.
            if (waitNum >= ToWait)
            {
                if (fullScreenToolBar.IsMouseOver || ((fullScreenToolBar.PenSetup != null && fullScreenToolBar.PenSetup.IsOpen && fullScreenToolBar.PenSetup.IsMouseOver) ||
                    (fullScreenToolBar.HighlighterSetup != null && fullScreenToolBar.HighlighterSetup.IsOpen && fullScreenToolBar.HighlighterSetup.IsMouseOver)))
                {
                    waitNum = 0;
                    ToWait = 5;
                    return;
                }
                timer.Stop();
                waitNum = 0;
                ToWait = 5;
                timer = null;
                // Hidden by setting opacity to 0.01 and closing the setup popups.
                if (!IsPinToolBar)
                {
                    fullScreenToolBar.Opacity = 0.01;
                    fullScreenToolBar.HideSetUp();


                }
            }
            else if (timer.IsEnabled)
            {
                // Counts one more second.
                waitNum++;
            }
        }

        /// <summary>
        /// Leaving the toolbar resets a running count, so the toolbar hides a full countdown after
        /// the mouse leaves.
        /// </summary>
        private void fullScreenToolBar_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (timer != null && timer.IsEnabled && waitNum > 0)
            {
                waitNum = 0;
            }
        }

        /// <summary>
        /// Hovering over an unchecked radio button shows the element named "TopImage" followed by
        /// the button's Tag; the Tag must not be null.
        /// </summary>
        private void RadioButton_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = (sender as RadioButton);
                if (rb != null)
                {
                    FrameworkElement p1 = rb.FindName("TopImage" + rb.Tag.ToString()) as FrameworkElement;
                    if (p1 != null && rb.IsChecked == false)
                    {
                        p1.Opacity = 1;
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Leaving the button hides that element again, whether or not the button is checked.
        /// </summary>
        private void RadioButton_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = (sender as RadioButton);
                if (rb != null)
                {
                    FrameworkElement p1 = rb.FindName("TopImage" + rb.Tag.ToString()) as FrameworkElement;
                    if (p1 != null)
                    {
                        p1.Opacity = 0;
                    }
                }
            }
            e.Handled = true;
        }



        /// <summary>
        /// Each mouse movement over the CloseButton01 radio button pushes the ink visibility to the
        /// main window and refreshes its page image.
        /// </summary>
        private void RadioButton_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Name == "CloseButton01")
                {
                    if (rb.IsMouseOver)
                    {
                        e.Handled = true;
                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf343drfsfs = IsShowInk;
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.UpdateBookPageImage(false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BottomGrid turns pages only in ink pen mode, the case in which the window-level click
        /// handlers stop; a left click goes back a page.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            // Radio buttons, toolbars and the full-screen toolbar keep their own clicks.
            if (!IsWorkingOnInkPen || (e.OriginalSource is RadioButton) || (e.OriginalSource is ToolBar) || e.Source is Interface.FullScreenToolBar
                 || e.Source is RadioButton)
            {
                return;
            }
            if (sender is Grid)
            {
                Grid MyGrid = sender as Grid;
                if (MyGrid != null && MyGrid.Name == "BottomGrid")
                {
                    e.Handled = true;
                    if (LoadedBook != null)
                    {
                        int pg = (LoadedBook.dfg43dfg4534dfg) - 1;
                        if (pg <= 1) { pg = 1; }

                        // IsKeying false here, unlike the window-level click handlers.
                        UpdateBookPage(pg, false, false, false, Direction.DecreasePageNum);
                        if (IsShowInk)
                        {
                            LoadNoteInk();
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
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// In ink pen mode a right click on BottomGrid goes forward a page.
        /// </summary>
        private void Grid_PreviewMouseRightButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            if (!IsWorkingOnInkPen || (e.OriginalSource is RadioButton) || (e.OriginalSource is ToolBar) || e.Source is Interface.FullScreenToolBar
                 || e.Source is RadioButton)
            {
                return;
            }
            if (sender is Grid)
            {
                Grid MyGrid = sender as Grid;
                if (MyGrid != null && MyGrid.Name == "BottomGrid")
                {
                    e.Handled = true;
                    if (LoadedBook != null)
                    {
                        int pg = (LoadedBook.dfg43dfg4534dfg) + 1;
                        if (pg >= LoadedBook.dfg435dfg345dfg43) { pg = LoadedBook.dfg435dfg345dfg43; }

                        // Forward step with IsKeying false.
                        UpdateBookPage(pg, false, false, false, Direction.IncreasePageNum);
                        if (IsShowInk)
                        {
                            LoadNoteInk();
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
                    }
                }
            }
        }



        /// <summary>
        /// Sizes the ink canvas to the RenderSize of the element on screen, provided it is visible
        /// and tagged, skipping zero or NaN sizes, and shows the canvas when ink is on.
        /// </summary>
        public void UpdateCanvaSize()
        {
            #region MyRegion
            if (LoadedBook == null || LoadedBook.gfhgf5645654fghgf == null || !LoadedBook.dfgd43vcbv65435fg34)
            {
                return;
            }


            // The shown element has to be visible and hold a page, or the canvas keeps its size.
            int index = SelectedImageIndex;
            if (imgList[index].Visibility != System.Windows.Visibility.Visible || imgList[index].Tag == null)
            {
                return;
            }
            double w = imgList[index].RenderSize.Width;
            double h = imgList[index].RenderSize.Height;

            if (h > 0 && !double.IsNaN(h) && MyInkCanvas != null)
            {
                MyInkCanvas.Height = h;
            }
            if (w > 0 && !double.IsNaN(w) && MyInkCanvas != null)
            {
                MyInkCanvas.Width = w;
            }
            #endregion
            // Only makes the canvas visible; hit testing is left as it is.
            if (IsShowInk)
            {
                MyInkCanvas.Visibility = System.Windows.Visibility.Visible;
            }

        }

        /// <summary>
        /// Hides the page and the ink, then shows the opps overlay at z-index 10001, above the 9999
        /// given to the shown page.
        /// </summary>
        public void ShowPageNotFound()
        {
            if (imgList.Count > 0)
            {
                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
                Panel.SetZIndex(imgList[SelectedImageIndex], 1);
            }
            if (MyInkCanvas != null)
            {
                MyInkCanvas.Visibility = System.Windows.Visibility.Hidden;
                MyInkCanvas.IsHitTestVisible = false;
            }
            // The overlay becomes hit-testable, so clicks reach its reload control.
            opps.Visibility = System.Windows.Visibility.Visible;
            Panel.SetZIndex(opps, 10001);
            opps.IsHitTestVisible = true;
        }

        /// <summary>
        /// Retries after a page failed to load, if the book's sdfhj3298837428ujdhfjhs8723 method
        /// returns true.
        /// </summary>
        private void TryReload(object sender, MouseButtonEventArgs e)
        {
            if (LoadedBook == null || LoadedBook.gfhgf5645654fghgf == null)
            {
                return;
            }
            // On success the overlay is hidden and sent back to z-index 1, and the book's
            // asdjnjui83289sj3998893248udfhuh32 is called and its two flags cleared.
            if (LoadedBook.sdfhj3298837428ujdhfjhs8723())
            {
                opps.Visibility = System.Windows.Visibility.Collapsed;
                Panel.SetZIndex(opps, 1);
                opps.IsHitTestVisible = false;
                if (LoadedBook != null && LoadedBook.gfhgf5645654fghgf != null)
                {
                    LoadedBook.asdjnjui83289sj3998893248udfhuh32();
                    LoadedBook.dfg435fdgdf43 = false;
                    LoadedBook.dgf43543fdgfdf = false;
                }
                // Requests the stored page again with Direction.None, then forces the shown
                // element visible at z-index 10001 and hides the others.
                UpdateBookPage(LoadedBook.dfg43dfg4534dfg, false, false, false, Direction.None);
                if (imgList.Count > 0)
                {
                    imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;
                    Panel.SetZIndex(imgList[SelectedImageIndex], 10001);
                }
                for (int i = 0; i < imgList.Count; i++)
                {
                    if (i != SelectedImageIndex)
                    {
                        imgList[i].Visibility = System.Windows.Visibility.Hidden;
                    }
                }

            }
        }
    }
}
