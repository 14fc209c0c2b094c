/*
 * Shows search results as paragraphs in the textflow document read through flowReader, and maps
 * arrow, Page and Home keys to that reader's page commands. Pages found by a search wait in
 * MySearchTextBox.TobeSavePages. A 0.3-second DispatcherTimer drains that queue up to two new
 * entries per tick, and only once 0.3 s have passed since the last recorded activity with no mouse
 * button or navigation key held. Mouse, wheel and key activity in this control or the main window
 * rewrites SearchResultsPageUpdateStatus.ctime, the shared activity timestamp, and StopTimer sets
 * it to -1, which the tick treats as stopped. Radio buttons pick the SearchOption from their
 * content text and usually rerun the search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SyleVia.BookData;
using SyleVia.Zoom;
using SyleVia.Resources.Languages;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Printing;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for SearchControl.xaml
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Static, so every SearchControl instance shares one searcher; once SearchControl_Closing
        /// has run it is null for all of them.
        /// </summary>
        static public MyNoteSearch MyNoteSearcher = new MyNoteSearch();
        /// <summary>
        /// Created lazily by PreSaveSearchResultBookPage, so it stays null until the first call;
        /// StopTimer and IsTimerWorking check for that.
        /// </summary>
        DispatcherTimer UpdateImageTimer;
        /// <summary>
        /// Only ctime is read here: it holds DateTime.Now.Ticks of the latest activity or batch,
        /// and -1 once StopTimer has run.
        /// </summary>
        public SearchPagePreSaveUpdateStatus SearchResultsPageUpdateStatus = new SearchPagePreSaveUpdateStatus();
        /// <summary>
        /// Each entry is a list of strings taken from the queue; its first five are compared to
        /// skip repeats. Clear does not empty it, so an entry handled once is skipped for the life
        /// of the control.
        /// </summary>
        List<List<String>> SavedPages = new List<List<string>>();

        /// <summary>
        /// Hooks this control's own input events for paging and hiding suggestions, and hooks the
        /// main window's preview mouse events so that activity anywhere in the window delays the
        /// background page work.
        /// </summary>
        public SearchControl()
        {
            InitializeComponent();
            PreviewMouseLeftButtonDown += SearchControl_PreviewMouseLeftButtonDown;
            PreviewMouseRightButtonDown += SearchControl_PreviewMouseRightButtonDown;
            this.MouseDown += SearchControl_MouseDown;
            PreviewMouseDown += SearchControl_PreviewMouseDown;
            PreviewMouseMove += SearchControl_PreviewMouseMove;
            this.IsVisibleChanged += SearchControl_IsVisibleChanged;
            this.PreviewKeyDown += SearchControl_PreviewKeyDown;
            // The main-window hooks are made only if the main window is a mainWindow at
            // construction time; otherwise only activity inside this control resets the timestamp.
            if (Application.Current.MainWindow is mainWindow)
            {
                (Application.Current.MainWindow as mainWindow).PreviewMouseMove += mainWindow_PreviewMouseMove;
                (Application.Current.MainWindow as mainWindow).PreviewMouseDown += mainWindow_MouseDown;
                (Application.Current.MainWindow as mainWindow).PreviewMouseWheel += SearchControl_PreviewMouseWheel;
            }
        }
        /// <summary>
        /// Home goes to the first page, Left, Up and PageUp to the previous page, and Right, Down
        /// and PageDown to the next. These keys are marked handled even when flowReader is null, so
        /// they never reach other elements; all other keys pass through untouched.
        /// </summary>
        void SearchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Home)
            {
                e.Handled = true;
                if (flowReader != null)
                    NavigationCommands.FirstPage.Execute(null, flowReader);
            }
            else
               if (e.Key == Key.Left)
            {
                e.Handled = true;
                if (flowReader != null && NavigationCommands.PreviousPage != null)
                    NavigationCommands.PreviousPage.Execute(null, flowReader);
            }
            else
                if (e.Key == Key.Right)
                {
                    e.Handled = true;
                    if (flowReader != null && NavigationCommands.NextPage != null)
                        NavigationCommands.NextPage.Execute(null, flowReader);
                }
                else
                if (e.Key == Key.Up || e.Key == Key.PageUp)
                {
                    e.Handled = true;
                    if (flowReader != null && NavigationCommands.PreviousPage != null)
                        NavigationCommands.PreviousPage.Execute(null, flowReader);
                }
                else
                    if (e.Key == Key.Down || e.Key == Key.PageDown)
                    {
                        e.Handled = true;
                        if (flowReader != null && NavigationCommands.NextPage != null)
                            NavigationCommands.NextPage.Execute(null, flowReader);
                    }
        }
        /// <summary>
        /// Because the searcher is static, disposing it here affects every instance, and the null
        /// check keeps a second call from disposing twice.
        /// </summary>
        void SearchControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (MyNoteSearcher != null)
            {
                MyNoteSearcher.Dispose();
                MyNoteSearcher = null;
            }
        }
        /// <summary>
        /// Removes the result paragraphs whose note highlight has a NoteID in lst, along with the
        /// previous summary line. If nothing is left it shows a placeholder. It then appends a new
        /// summary giving the hit count, the number of distinct books and the elapsed time.
        /// </summary>
        public void UpDateNoteSearchResultsByNoteID(List<string> lst)
        {

            // A null or empty list returns at once and leaves the results and the old summary as
            // they are.
            if (lst == null || lst.Count == 0)
                return;
            MySearchTextBox.PrevSearchOption = SearchOption.None;
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // Matches are collected first and removed afterwards, because removing from
            // textflow.Blocks inside the foreach over it would throw InvalidOperationException.
            List<Paragraph> ParaList = new List<Paragraph>();
            foreach (Paragraph p in textflow.Blocks)
            {
                if (p != null && p.Tag != null)
                {
                    MyHighlight mh = p.Tag as MyHighlight;
                    // Note highlights are matched by NoteID. Any other tagged paragraph is removed
                    // only if its tag text is "timer", which is the summary line this method
                    // appends at its end.
                    if (mh != null && mh.IsNoteHighlight)
                    {
                        if (mh.NoteID != null && lst.Contains(mh.NoteID) && !ParaList.Contains(p))
                            ParaList.Add(p);
                    }
                    else
                        if (p.Tag != null && p.Tag.ToString() == "timer" && !ParaList.Contains(p))
                            ParaList.Add(p);
                }
            }
            for (int i = 0; i < ParaList.Count; i++)
                textflow.Blocks.Remove(ParaList[i]);
            // When every paragraph was removed, tp has length 0, so the copy and the removal loop
            // below do nothing. The placeholder Strings.SearchResults paragraph is added and the
            // reader jumps to page one. The block count is then 1, so the summary below is still
            // appended, reading 0 results and 0 articles because the placeholder has no tag.
            if (textflow.Blocks.Count == 0)
            {
                Block[] tp = new Block[textflow.Blocks.Count];
                textflow.Blocks.CopyTo(tp, 0);
                Paragraph p = new Paragraph();
                p.KeepTogether = true;
                p.Padding = new Thickness(5, 4, 5, 4);
                Run r = new Run(Strings.SearchResults);
                p.Inlines.Add(r);
                textflow.Blocks.Add(p);
                NavigationCommands.FirstPage.Execute(null, flowReader);
                for (int i = 0; i < tp.Length; i++)
                    textflow.Blocks.Remove(tp[i]);
            }
            timer.Stop();
            // Times only the removal step, rounded to two decimals; for example 1234 ms becomes
            // 1.234 s and then 1.23.
            double diff = Math.Round(TimeSpan.FromMilliseconds(timer.ElapsedMilliseconds).TotalSeconds, 2);
            if (textflow.Blocks.Count > 0)
            {
                // For example, three remaining note paragraphs with 2, 1 and 4 hit terms spread
                // over two BookIDs give "7 Results, 2 articles". A null BookID still adds hits but
                // is not counted as an article.
                int totalhits = 0;
                List<string> badids = new List<string>();
                foreach (Paragraph p in textflow.Blocks)
                {
                    if (p != null && p.Tag != null)
                    {
                        MyHighlight mh = p.Tag as MyHighlight;
                        if (mh != null && mh.IsNoteHighlight)
                        {
                            if (mh.BookID != null && !badids.Contains(mh.BookID))
                                badids.Add(mh.BookID);
                            totalhits += mh.hitTerms.Count;
                        }
                    }
                }
                Paragraph p1 = new Paragraph();
                p1.KeepTogether = true;
                p1.Padding = new Thickness(5, 4, 5, 4);
                Run r1 = new Run(totalhits.ToString() + " " + Strings.Results + ", " + badids.Count.ToString() + " " + Strings.articles + " (" + diff.ToString() + " " + Strings.Seconds + ")");
                r1.FontSize = 12;
                r1.Foreground = Brushes.LightGray;
                p1.Inlines.Add(r1);
                // The "timer" tag lets the next call find and remove this line first, so only one
                // summary sits at the end.
                p1.Tag = "timer";
                textflow.Blocks.Add(p1);
            }
        }

        /// <summary>
        /// The wheel, mouse-down and mouse-move hooks on the main window, and
        /// SearchControl_KeyDown, all call ResetTimer, which pushes back the quiet moment the tick
        /// waits for.
        /// </summary>
        void SearchControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ResetTimer();
        }
        public void SearchControl_KeyDown()
        {
            ResetTimer();
        }
        void mainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetTimer();
        }
        void mainWindow_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            ResetTimer();
        }
        /// <summary>
        /// Overwrites ctime even when it holds the -1 stop value. The timer itself is not restarted
        /// here; only PreSaveSearchResultBookPage starts it.
        /// </summary>
        public void ResetTimer()
        {
            long now = DateTime.Now.Ticks;
            SearchResultsPageUpdateStatus.ctime = now;
        }
        /// <summary>
        /// Starts draining the queue, or stops the timer when the queue is empty. The Tick handler
        /// is attached only when the timer is created, so repeated calls do not stack handlers.
        /// Setting ctime to now means the first batch runs only after 0.3 s of quiet.
        /// </summary>
        public void PreSaveSearchResultBookPage()
        {
            if (MySearchTextBox.TobeSavePages.Count == 0)
            {
                StopTimer();
                return;
            }
            if (UpdateImageTimer == null)
            {
                UpdateImageTimer = new DispatcherTimer();
                UpdateImageTimer.Interval = TimeSpan.FromSeconds(0.3);
                UpdateImageTimer.Tick += UpdateImageTimer_Tick;
            }
            // Any exception thrown while starting the timer is discarded here, so callers never
            // see it.
            try
            {
                if (UpdateImageTimer != null)
                {
                    long now = DateTime.Now.Ticks;
                    SearchResultsPageUpdateStatus.ctime = now;
                    UpdateImageTimer.IsEnabled = true;
                    UpdateImageTimer.Start();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// True only while the control is visible, the pointer is over it, and the timer exists and
        /// is enabled. It is therefore false while the pointer is outside, even if the timer is
        /// running.
        /// </summary>
        public bool IsTimerWorking
        {
            get
            {
                if (this.IsVisible && this.IsMouseOver && UpdateImageTimer != null && UpdateImageTimer.IsEnabled )
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Guards run in order. An empty queue stops the timer. A held mouse button, a held
        /// navigation key, the main window's IsSkipTimer, or an open license window each skip this
        /// tick without touching ctime. Work then needs a ctime above 1 and more than 0.3 s since
        /// that stamp.
        /// </summary>
        void UpdateImageTimer_Tick(object sender, EventArgs e)
        {
            if (MySearchTextBox.TobeSavePages.Count == 0)
            {
                StopTimer();
                return;
            }
            if (Mouse.LeftButton == MouseButtonState.Pressed ||
                Mouse.RightButton == MouseButtonState.Pressed ||
                Mouse.MiddleButton == MouseButtonState.Pressed
                )
                return;
            if (Keyboard.IsKeyDown(Key.Up) ||
                Keyboard.IsKeyDown(Key.Down) ||
               Keyboard.IsKeyDown(Key.Left) ||
                Keyboard.IsKeyDown(Key.Right) ||
                Keyboard.IsKeyDown(Key.PageDown) ||
                Keyboard.IsKeyDown(Key.PageUp)
                )
                return;
            if (Application.Current.MainWindow is mainWindow &&
          (Application.Current.MainWindow as mainWindow).IsSkipTimer)
                return;
            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;
            long now = DateTime.Now.Ticks;
            // The ctime > 1 test rules out the -1 written by StopTimer, and the positive
            // difference rules out a clock set backwards. For example, with ctime stamped at t=0,
            // a tick at t=0.6 s passes.
            if (SearchResultsPageUpdateStatus.ctime > 1 && now - SearchResultsPageUpdateStatus.ctime > 0)
            {
                TimeSpan delta = TimeSpan.FromTicks(now - SearchResultsPageUpdateStatus.ctime);
                if (delta.TotalSeconds > 0.3)
                {
                    // The stamp is refreshed before the batch, so any ResetTimer during the batch
                    // still counts, and the next batch waits at least another 0.3 s.
                    SearchResultsPageUpdateStatus.ctime = now;
                    if (MySearchTextBox != null && MySearchTextBox.TobeSavePages.Count > 0)
                    {
                        if (Application.Current.MainWindow is mainWindow &&
                            (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            BookControl bc = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                            bc.rseorowoeooose();
                        }
                        // lineid counts new entries handled in this tick and stops the loop at 2.
                        // For example, with the queue [A, A-again, B, C], A is handled, the second
                        // A matches A just added to SavedPages and is skipped, B is handled, and C
                        // waits for the next tick.
                        bool exist = false;
                        int lineid = 0;
                        int loopcount = 0;
                        int TotalCount = MySearchTextBox.TobeSavePages.Count;
                        try
                        {
                        int totalcount = 0;
                        while (lineid < 2 && MySearchTextBox.TobeSavePages.Count > 0)
                        {
                            // The entry leaves the queue before it is processed, so one that
                            // throws is not retried. The catch then abandons the rest of this
                            // batch.
                            List<string> lst = MySearchTextBox.TobeSavePages[0];
                            MySearchTextBox.TobeSavePages.RemoveAt(0);
                            exist = false;
                            // String == compares values, so two separate lists with equal first
                            // five strings count as the same page. Entries are expected to hold at
                            // least five strings; an index past the end throws into the catch
                            // below.
                            for (int i = 0; i < SavedPages.Count; i++)
                            {
                                if (SavedPages[i][0] == lst[0] &&
                                   SavedPages[i][1] == lst[1] &&
                                   SavedPages[i][2] == lst[2] &&
                                   SavedPages[i][3] == lst[3] &&
                                   SavedPages[i][4] == lst[4])
                                {
                                    exist = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ++totalcount;
                                if (totalcount > 50) break;
                                // Walks four nested collections under allLibs, matching lst[0]
                                // through lst[3] against a string key at each level. Where that
                                // level's flag is false, a method is called before the inner
                                // collection is read. Each level breaks after its first match, so
                                // only the first matching item is used.
                                adsdsae21q323 alllib = null;
                                if (Application.Current.MainWindow is mainWindow)  
                            alllib = (Application.Current.MainWindow as mainWindow).allLibs;
                                if (alllib != null)
                                {
                                    for (int i = 0; i < alllib.sdfer3wer.Count; i++)
                                    {
                                        if (alllib.sdfer3wer[i].dsfsfsdf == lst[0])
                                        {
                                            if (!alllib.sdfer3wer[i].sdfsdfsd)
                                                alllib.sdfer3wer[i].kjfgh34fgdhhgf();
                                            for (int j = 0; j < alllib.sdfer3wer[i].sdf34e23fds.Count; j++)
                                            {
                                                if (alllib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == lst[1])
                                                {
                                                    if (!alllib.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                                        alllib.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                                    for (int w = 0; w < alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; w++)
                                                    {
                                                        if (alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].fdgs4dfgdfg == lst[2])
                                                        {
                                                            if (!alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].dfgsdgdfgf)
                                                                alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].dfgshgddfgd();
                                                            for (int z = 0; z < alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].sdf34dsfsd.Count; z++)
                                                            {
                                                                if (alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].sdf34dsfsd[z].dsf3r3d == lst[3])
                                                                {
                                                                    if (!alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].sdf34dsfsd[z].dfgdffdlgfdpp32mrbvcomo4er)
                                                                        alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].sdf34dsfsd[z].fgddgmopo45io300dfgbvcvji9045i34();
                                                                    dfsdfderew bb = alllib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[w].sdf34dsfsd[z];
                                                                    int pn = -1;
                                                                    // lst[4] is read as a page number and used only when
                                                                    // it lies from 1 to bb.dfg435dfg345dfg43 inclusive.
                                                                    // Values such as "0", "-1", "abc" or one above that
                                                                    // bound are ignored.
                                                                    if (int.TryParse(lst[4], out pn) && pn != -1)
                                                                    {
                                                                        if (pn > 0 && pn <= bb.dfg435dfg345dfg43)
                                                                        {
                                                                            // The object returned for the page is passed on to
                                                                            // dfsdfderew.afoo23kjdsf00932sdfjk00234cvsc only
                                                                            // when it is non-null and its sdfsdfds4332df flag is
                                                                            // false.
                                                                            sdfjmsi3io2jijdkfjds sdd = bb.sdjfhj32829389dsfjhji2384df32dsf(pn, false, true);
                                                                            if (sdd != null && !sdd.sdfsdfds4332df)
                                                                            {
                                                                                dfsdfderew.afoo23kjdsf00932sdfjk00234cvsc(sdd);
                                                                            }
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
                                            break;
                                        }
                                    }
                                }
                                // The entry is recorded whether or not a library item or valid
                                // page was found, so unmatched entries are not retried either.
                                SavedPages.Add(lst);
                                ++lineid;
                            }
                            ++loopcount;
                            if (loopcount > TotalCount + 5)
                                break;
                        }
                        }
                        catch
                        {
                        }
                    }
                    else
                    if (MySearchTextBox != null && MySearchTextBox.TobeSavePages.Count == 0)
                    {
                        StopTimer();
                    }
                    // now was taken at the start of the tick, so time spent on the batch counts
                    // toward the next 0.3-second wait.
                    SearchResultsPageUpdateStatus.ctime = now;
                }
            }
        }

        /// <summary>
        /// Does nothing if the timer was never created, in which case ctime is left unchanged.
        /// Otherwise the -1 stamp makes any tick already queued fail the ctime &gt; 1 check.
        /// </summary>
        public void StopTimer()
        {
            if (UpdateImageTimer != null)
            {
                SearchResultsPageUpdateStatus.ctime = -1;
                UpdateImageTimer.Stop();
                UpdateImageTimer.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reruns the search only when the control becomes visible and the box holds non-blank
        /// text; becoming hidden does nothing.
        /// </summary>
        void SearchControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible && MySearchTextBox != null && MySearchTextBox.Text != null && !string.IsNullOrWhiteSpace(MySearchTextBox.Text))
                MySearchTextBox.SearchIt();
        }

        /// <summary>
        /// Acts only when the main window's BookControl is visible and enabled, and ew4r324dsfsd
        /// and its gfhgf5645654fghgf are set. It always refreshes df45324654rdfgddfgd.ctime. With
        /// the same book (dsf3r3d equals BookID), only a changed page number resets updatestatus to
        /// None. With a different book, BookID, updatestatus and PageNum are all replaced.
        /// </summary>
        void SearchControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Application.Current.MainWindow is mainWindow &&
                     (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                BookControl bc = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (bc != null && bc.IsVisible && bc.IsEnabled && bc.ew4r324dsfsd != null && bc.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (bc.ew4r324dsfsd.dsf3r3d == bc.df45324654rdfgddfgd.BookID)
                    {
                        long now = DateTime.Now.Ticks;
                        bc.df45324654rdfgddfgd.ctime = now;
                        if (bc.df45324654rdfgddfgd.PageNum != bc.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        long now = DateTime.Now.Ticks;
                        bc.df45324654rdfgddfgd.ctime = now;
                        bc.df45324654rdfgddfgd.BookID = bc.ew4r324dsfsd.dsf3r3d;
                        bc.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        bc.df45324654rdfgddfgd.PageNum = bc.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
            }
        }
        /// <summary>
        /// Empties the results and the pending queue and clears the static highlight. SavedPages
        /// and the timer are left alone; the running timer stops itself on its next tick because
        /// the queue is now empty.
        /// </summary>
        public void Clear()
        {
            textflow.Blocks.Clear();
            MySearchTextBox.TobeSavePages.Clear();
            SearchTextBox.myHighlight = null;
            if (MySearchTextBox != null)            MySearchTextBox.ResetSearchTextBox();
        }
       
        /// <summary>
        /// Any mouse press inside the control makes the search box the static key-focus target and
        /// clears the combo box's resize-input flag.
        /// </summary>
        void SearchControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            mainWindow.KeyFocus = FocusTarget.SearchTextBox;
            myComboBox.IsResizeComboTextBoxInputing = false;
        }

        void SearchControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MySearchTextBox.HideSuggestions();
        }

        void SearchControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            MySearchTextBox.HideSuggestions();
            mainWindow.KeyFocus = FocusTarget.SearchTextBox;
        }

        void SearchControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MySearchTextBox.HideSuggestions();
        }

        /// <summary>
        /// Hovered borders go fully opaque; leaving restores 0.65.
        /// </summary>
        private void theBorder_MouseEnter_1(object sender, MouseEventArgs e)
        {
            if (sender is Border)
            {
                Border b = sender as Border;
                if (b != null && b.IsMouseOver)
                    b.Opacity = 1;
            }
        }


        private void theBorder_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (sender is Border)
            {
                Border b = sender as Border;
                if (b != null)
                    b.Opacity = 0.65;
            }
        }

        /// <summary>
        /// The option is chosen by exact content text: "Page", "Book", "Library", "Note" or "Web".
        /// Any other text leaves mySearchOption unchanged. Page and Book rerun the search only when
        /// the BookControl chain is present with dgf43543fdgfdf and dfg435fdgdf43 false and
        /// sdfuh8u38294832jdsfijf8932949jdfijij328udf2 true. Library and Note always rerun it, and
        /// Web only sets the option.
        /// </summary>
        private void RadioButton_Checked_1(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null)
                {
                    if (rb.Content != null && rb.Content.ToString() == "Page")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Page;
                        if (MySearchTextBox != null
                            &&  Application.Current.MainWindow is mainWindow
                            &&  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                          && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                         && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                     && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true
                  )
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Book")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Book;
                        if (MySearchTextBox != null
                            && Application.Current.MainWindow  is mainWindow
                             &&(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                          && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                        && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                     && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true
                  )
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Library")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Library;
                        if (MySearchTextBox != null)
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Note")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Note;
                        if (MySearchTextBox != null)
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Web")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Web;
                    }
                }
            }
        }

        /// <summary>
        /// Clicking an already-checked RadioButton raises no Checked event. Because this preview
        /// handler runs before the click changes IsChecked, IsChecked being true here means the
        /// button was checked already, and the same selection logic runs again so a re-click still
        /// reruns the search.
        /// </summary>
        private void RadioButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.IsChecked == true)
                {
                    if (rb.Content != null && rb.Content.ToString() == "Page")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Page;
                        if (MySearchTextBox != null
                            && Application.Current.MainWindow is mainWindow
                            && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                          && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                         && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                     && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true
                  )
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Book")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Book;
                        if (MySearchTextBox != null
                           && Application.Current.MainWindow is mainWindow
                              && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                          && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                         && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                     && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 == false
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true
                  )
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Library")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Library;
                        if (MySearchTextBox != null)
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Note")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Note;
                        if (MySearchTextBox != null)
                            MySearchTextBox.SearchIt();
                    }
                    else if (rb.Content != null && rb.Content.ToString() == "Web")
                    {
                        SearchTextBox.mySearchOption = SearchOption.Web;
                    }
                }
            }
        }
    }
    /// <summary>
    /// In this file only ctime is used; BookID starts null and PageNum starts at 1.
    /// </summary>
    public class  SearchPagePreSaveUpdateStatus
    {
        public String BookID;
        /// <summary>
        /// Starting at -1, the same value StopTimer writes, makes the tick do nothing until some
        /// caller records a timestamp.
        /// </summary>
        public long ctime = -1;
        public int PageNum = 1;
        public SearchPagePreSaveUpdateStatus()
        {
        }
    }
}
