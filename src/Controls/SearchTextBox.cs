/*
 * Provides a WPF text box that runs full-text searches and offers spelling suggestions for the
 * word at the caret. Enter, or a click on the elements named "SearchBorder" or "SearchRectangle",
 * calls SearchIt, which checks the state and hands a SearchData to a BackgroundWorker. That
 * worker's DoWork only posts UpDateSearchUI back to the SearchControl's dispatcher, so the search
 * and all rendering run on the UI thread. UpDateSearchUI runs the library, book, page or note
 * searcher chosen by the static mySearchOption, filters and groups the hits, and writes them as
 * clickable paragraphs into the SearchControl's flow document; a click on one goes through
 * ShowHighlight to open that page. The Prev* fields remember the last query so an identical one is
 * skipped unless IsNewSearch is set, and a ListBox hosted in an adorner lists spelling
 * corrections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SyleVia.BookData;

namespace SyleVia.Controls
{
    /// <summary>
    /// Most handlers read Application.Current.MainWindow as SyleVia.mainWindow and walk
    /// allControls.dsfwsdrfr3432 and its ew4r324dsfsd member, so the class works against that
    /// window's state. Disposal only disposes the two BackgroundWorker fields; the event handlers
    /// attached in the constructor stay attached.
    /// </summary>
    public class SearchTextBox : TextBox, IDisposable
    {
        /// <summary>
        /// Backing field for AreSuggestionsVisible. ShowSuggestions sets it true only after the
        /// adorner has been added, and HideSuggestions sets it false after removing it, so these
        /// two methods keep the flag and the adorner layer in step.
        /// </summary>
        bool areSuggestionsVisible;
        /// <summary>
        /// Built once in the constructor around suggestionList; it is added to the adorner layer
        /// each time suggestions open and removed each time they close, never rebuilt.
        /// </summary>
        readonly NoteTextBoxSuggestionAdorner adorner;
        /// <summary>
        /// Its ItemsSource is null while hidden and is filled by TryToShowSuggestions with the
        /// spelling error's suggestions, or with a one-entry placeholder when there are none.
        /// </summary>
        readonly ListBox suggestionList;
        /// <summary>
        /// Static, so it is shared by every SearchTextBox instance. ShowHighlight stores the hit
        /// the user clicked here before navigating, and it keeps that value after the page is
        /// shown.
        /// </summary>
        public static MyHighlight myHighlight = null;
        /// <summary>
        /// Static mode read by SearchIt and UpDateSearchUI to pick the library, book, page or note
        /// search. This class never assigns it, so until it is set from outside it holds the enum's
        /// zero value.
        /// </summary>
        public static SearchOption mySearchOption;
        
        /// <summary>
        /// Registered with a change callback that copies the new Style onto the private
        /// suggestionList, which lets a style setter reach the list inside the adorner.
        /// </summary>
        public static readonly DependencyProperty SuggestionListBoxStyleProperty =
      DependencyProperty.Register(
        "SuggestionListBoxStyle", typeof(Style), typeof(SearchTextBox),
        new UIPropertyMetadata(null, OnSuggestionListBoxStyleChanged));

        // Background workers
        private BackgroundWorker DoSearchBackgroundWorker;

        /// <summary>
        /// SearchIt compares this with 2; when equal, it clears the remembered query and sets the
        /// counter back to 0.
        /// </summary>
        private int NumberOfTries;
        /// <summary>
        /// Book id of the last Book or Page search. With PrevSearchText, PrevSearchOption and
        /// PrevSearchedPageNum it lets UpDateSearchUI skip an identical query; null means no book
        /// is remembered and the book and page repeat checks cannot match.
        /// </summary>
        private string PrevSearchedBookID;
        /// <summary>
        /// Trimmed text of the last search that ran. Any path that sets it to null makes the next
        /// UpDateSearchUI call search again, whatever the mode.
        /// </summary>
        private string PrevSearchText;
        
        /// <summary>
        /// Mode of the last search that ran. ResetSearchTextBox sets it back to Library while
        /// ReSearchIt and the blank-text path use None; in each case PrevSearchText becomes null,
        /// so the repeat check fails either way.
        /// </summary>
        public SearchOption PrevSearchOption = SearchOption.Library;
        /// <summary>
        /// The SearchData most recently passed to UpDateSearchUI, kept so the "show more" link can
        /// rerun the same request with the result cap lifted.
        /// </summary>
        public SearchData PrevSearchData = null;
        /// <summary>
        /// -1 stands for no remembered page; the Page repeat check in UpDateSearchUI requires a
        /// value of 0 or more before it can skip a search.
        /// </summary>
        private int PrevSearchedPageNum = -1; // This is "this" page num in search page mode

        /// <summary>
        /// UpDateSearchUI fills this with at most ten distinct pages taken from the shown results
        /// and empties it when a search finds nothing; SearchControl.PreSaveSearchResultBookPage is
        /// called once the list has been updated.
        /// </summary>
        public List<List<string>> TobeSavePages = new List<List<string>>(); // Contain, 0-LibID, 1-TopCatID, 2-SubCatID, 3-BookID, 4-PageNum

        /// <summary>
        /// False while the list shows only the NoSpellingSuggestion placeholder, which stops
        /// ApplySelectedSuggestion from writing that placeholder into the text.
        /// </summary>
        bool IsThereSuggestion = true;

        /// <summary>
        /// Hooks the text box and list handlers, builds the adorner and creates the search worker.
        /// The body sits in an empty catch, so an exception part-way is swallowed and the remaining
        /// setup steps are skipped.
        /// </summary>
        public SearchTextBox()
        {
            try
            {
                // Spell checking has to be on for TextBox.GetSpellingError to report errors, and
                // every suggestion method below starts from that call.
                SpellCheck.SetIsEnabled(this, true);
                suggestionList = new ListBox();
                PreviewMouseDown += new MouseButtonEventHandler(SearchTextBox_PreviewMouseDown);
                LostFocus += new RoutedEventHandler(SearchTextBox_LostFocus);
                IsVisibleChanged += new DependencyPropertyChangedEventHandler(SearchTextBox_IsVisibleChanged);
                PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NoteTextBox_PreviewMouseLeftButtonDown);
                MouseDoubleClick += new MouseButtonEventHandler(NoteTextBox_MouseDoubleClick);
                Loaded += new RoutedEventHandler(NoteTextBox_Loaded);
                PreviewKeyDown += new KeyEventHandler(NoteTextBox_PreviewKeyDown);
                // Only the list's vertical scroll bar is hidden; ShowSuggestions measures the list
                // at unbounded size, so it takes the height its items need.
                ScrollViewer.SetVerticalScrollBarVisibility(suggestionList, ScrollBarVisibility.Hidden);
                suggestionList.IsKeyboardFocusWithinChanged += new DependencyPropertyChangedEventHandler(suggestionList_IsKeyboardFocusWithinChanged);
                suggestionList.ItemContainerGenerator.StatusChanged += new EventHandler(suggestionList_ItemContainerGenerator_StatusChanged);
                suggestionList.MouseLeftButtonUp += new MouseButtonEventHandler(suggestionList_MouseLeftButtonUp);
                suggestionList.Loaded += new RoutedEventHandler(suggestionList_Loaded);
                suggestionList.PreviewKeyDown += new KeyEventHandler(suggestionList_PreviewKeyDown);
                suggestionList.PreviewMouseMove += new MouseEventHandler(suggestionList_PreviewMouseMove);
                
                // Created after suggestionList exists because the adorner is given the list when
                // it is constructed.
                adorner = new NoteTextBoxSuggestionAdorner(this, suggestionList);

                // Only DoWork is hooked and there is no RunWorkerCompleted handler, so the worker
                // returns nothing to this class. SearchIt re-creates the worker if it is ever
                // null.
                DoSearchBackgroundWorker = new BackgroundWorker();
                if (DoSearchBackgroundWorker != null) { DoSearchBackgroundWorker.DoWork += new DoWorkEventHandler(DoSearchBackgroundWorker_DoWork); DoSearchBackgroundWorker.WorkerSupportsCancellation = true; }
            }
            catch { }
        }

        /// <summary>
        /// Hiding the box clears the main window's IsSearchBoxActive flag, the same as losing focus
        /// does; becoming visible changes nothing here.
        /// </summary>
        void SearchTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsVisible)
            {
                if (Application.Current.MainWindow is SyleVia.mainWindow)
                {
                    (Application.Current.MainWindow as SyleVia.mainWindow).IsSearchBoxActive = false;
                }
            }
        }

        /// <summary>
        /// Empties the text and forgets the last query so the next search always runs; results
        /// already written into the SearchControl are left as they are.
        /// </summary>
        public void ResetSearchTextBox()
        {
            Clear();

            PrevSearchText = null;
            PrevSearchOption = SearchOption.Library;
            PrevSearchedBookID = null;
            PrevSearchedPageNum = -1;
        }

        /// <summary>
        /// Focus leaving the box clears IsSearchBoxActive; only a mouse press in
        /// SearchTextBox_PreviewMouseDown sets it true again.
        /// </summary>
        void SearchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is SyleVia.mainWindow)
            {
                (Application.Current.MainWindow as SyleVia.mainWindow).IsSearchBoxActive = false;
            }
        }

        /// <summary>
        /// Any press on the box marks it active and routes key focus to it through the static
        /// mainWindow.KeyFocus. Nothing happens when the main window is some other type.
        /// </summary>
        void SearchTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current.MainWindow is SyleVia.mainWindow)
            {
                (Application.Current.MainWindow as SyleVia.mainWindow).IsSearchBoxActive = true;
                mainWindow.KeyFocus = FocusTarget.SearchTextBox;
            }
        }

        /// <summary>
        /// A left press captures the mouse to the box and gives it keyboard focus. The press's
        /// OriginalSource then decides whether a search starts, by element type and by the Name
        /// given in markup, since these elements are not created in this class.
        /// </summary>
        private void NoteTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsMouseOver)
            {
                Mouse.Capture(this);
                Keyboard.Focus(this);
            }

            // Only a Border named "SearchBorder" or a Rectangle named "SearchRectangle" starts a
            // search; a press anywhere else in the box just focuses it.
            if (e.OriginalSource is Border)
            {
                Border b = e.OriginalSource as Border;
                if (b != null)
                {
                    if (b.Name == "SearchBorder")
                    {
                        SearchIt();
                    }
                }
            }
            else if (e.OriginalSource is Rectangle)
            {
                Rectangle r = e.OriginalSource as Rectangle;
                if (r != null)
                {
                    if (r.Name == "SearchRectangle")
                    {
                        SearchIt();
                    }
                }
            }
        }

        /// <summary>
        /// When a file exists at the path held in
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sjdfkjkj3i90dsfi3opodgfkj3, it is added to the
        /// box's custom spelling dictionaries; without the file only the default dictionary is
        /// used.
        /// </summary>
        private void NoteTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (new FileInfo(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sjdfkjkj3i90dsfi3opodgfkj3).Exists) { this.SpellCheck.CustomDictionaries.Add(new Uri(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sjdfkjkj3i90dsfi3opodgfkj3)); }
        }

        /// <summary>
        /// Word-ending keys (space, period, comma, Tab and the three OEM keys listed) check the
        /// word just typed: if it has a spelling error and the ignore list
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdf3jjijsdfik3s holds it, IgnoreAll removes
        /// that error throughout the box.
        /// </summary>
        private void NoteTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.OemPeriod || e.Key == Key.Oem2 || e.Key == Key.Oem7 || e.Key == Key.OemComma || e.Key == Key.Oem1 || e.Key == Key.Tab)
            {
                // Read in the preview event, before the key's character is inserted, so the caret
                // still sits at the end of the word; "foo bar" with the caret at 7 yields "bar".
                string CurWord = GetCurrentWord();
                if (GetSpellingError() != null)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdf3jjijsdfik3s.Contains(CurWord))
                    {
                        GetSpellingError().IgnoreAll();
                    }
                }
            }
            else if (e.Key == Key.Return)
            {
                // When suggestions are open, OnPreviewKeyDown marks the key handled first and this
                // instance handler does not receive it, so Enter then closes the list instead of
                // searching.
                SearchIt();
            }
        }

        /// <summary>
        /// Forces a fresh run of the current text: it empties the result document, forgets the last
        /// query so UpDateSearchUI cannot treat the text as a repeat, calls hdooweoseerc on
        /// dsfwsdrfr3432 and then calls SearchIt.
        /// </summary>
        public void ReSearchIt()
        {
            SearchControl myC = (Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl;
            if (myC != null)
            {
                myC.textflow.Blocks.Clear();

                // Setting the option to None and the text to null guarantees the repeat check in
                // UpDateSearchUI fails for every mode.
                PrevSearchedBookID = null;
                PrevSearchOption = SearchOption.None;
                PrevSearchText = null;
                PrevSearchedPageNum = -1;
                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    }
                }
            }
            SearchIt();
        }

        /// <summary>
        /// Starts a search from the UI thread. It validates the mode's preconditions, clears the
        /// results on blank text, shows a busy notice while the index is being built, and finally
        /// passes a SearchData holding the trimmed text and the SearchControl to the worker.
        /// </summary>
        public void SearchIt()
        {
            // In Page or Book mode the search needs dsfwsdrfr3432.ew4r324dsfsd to exist with
            // gfhgf5645654fghgf set, dgf43543fdgfdf and dfg435fdgdf43 false, and
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 true; otherwise it returns without
            // touching the results.
            if (mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book)
            {
                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null)
                {
                    return;
                }
                else
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null || (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf || (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 || !(Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    {
                        return;
                    }
                }
            }

            if (Application.Current.MainWindow is SyleVia.mainWindow)
            {
                mainWindow.CurrentMouseKeyMoveTick = DateTime.Now.Ticks; // Staying active, so that the application doesnt go in sleeping
            }

            // Trimmed once here and stored trimmed in SearchData, so UpDateSearchUI treats " cat "
            // and "cat" as the same query.
            string searchText = Text.Trim();
            // Blank text empties the document, forgets the last query and calls hdooweoseerc, so
            // entering the same words later does search again; nothing is sent to the worker.
            if (string.IsNullOrEmpty(searchText) || string.IsNullOrWhiteSpace(searchText))
            {
                SearchControl myC = (Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl;
                if (myC != null)
                {
                    myC.textflow.Blocks.Clear();

                    PrevSearchedBookID = null;
                    PrevSearchOption = SearchOption.None;
                    PrevSearchText = null;
                    PrevSearchedPageNum = -1;
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                    {
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                        }
                    }
                }
                return;
            }

            // Starting a new search, backwork up data
            if (NumberOfTries == 2)
            {
                // Clears the same four fields as the blank-text path so the repeat check in
                // UpDateSearchUI cannot skip the next search.
                NumberOfTries = 0;
                PrevSearchedBookID = null;
                PrevSearchOption = SearchOption.None;
                PrevSearchText = null;
                PrevSearchedPageNum = -1;
            }
            
            // Library, Book and Page searches go through asdfjiskjk3ijsdfs. While it reports
            // IsWorkingOnIndexing the document is swapped for a single SearchEngineBusy line; the
            // method does not return, so the search still proceeds and its output later replaces
            // the notice.
            if (mySearchOption != SearchOption.Note && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs != null)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.IsWorkingOnIndexing)
                {
                    SearchControl myC = (Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl;
                    if (myC != null)
                    {
                        // The old blocks are copied out first and removed only after the notice is
                        // added, so the document always has content and the reader can be moved to
                        // page one while the notice is the only page.
                        Block[] blocks = new Block[myC.textflow.Blocks.Count];
                        myC.textflow.Blocks.CopyTo(blocks, 0);
                        Paragraph p = new Paragraph();
                        p.KeepTogether = true;
                        p.Padding = new Thickness(5, 4, 5, 4);
                        Run r = new Run(SyleVia.Resources.Languages.Strings.SearchEngineBusy);
                        p.Inlines.Add(r);
                        myC.textflow.Blocks.Add(p);

                        // Move reader to first page
                        NavigationCommands.FirstPage.Execute(null, myC.flowReader);

                        // Remove blocks
                        for (int i = 0; i < blocks.Length; i++)
                        {
                            myC.textflow.Blocks.Remove(blocks[i]);
                        }

                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(searchText) && !string.IsNullOrWhiteSpace(searchText) && searchText.Length > 0)
            {
                try
                {
                    // While the worker is busy a new request is dropped, not queued. Because
                    // DoWork only posts to the dispatcher, the busy window is short, but a search
                    // started inside it is lost.
                    if (DoSearchBackgroundWorker == null)
                    {
                        DoSearchBackgroundWorker = new BackgroundWorker();
                        if (DoSearchBackgroundWorker != null) { DoSearchBackgroundWorker.DoWork += new DoWorkEventHandler(DoSearchBackgroundWorker_DoWork); DoSearchBackgroundWorker.WorkerSupportsCancellation = true; }
                        if (DoSearchBackgroundWorker != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl != null)
                            {
                                SearchControl myC = (Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl;
                                if (myC != null)
                                {
                                    // Only Text and sc are set here; IsNewSearch and
                                    // IsLimitedNumberOfResults keep whatever defaults SearchData
                                    // gives them, and UpDateSearchUI reads both.
                                    SearchData searchData = new SearchData();
                                    searchData.Text = searchText;
                                    searchData.sc = myC;
                                    DoSearchBackgroundWorker.RunWorkerAsync(searchData);
                                }
                            }
                        }
                    }
                    else if (!DoSearchBackgroundWorker.IsBusy)
                    {
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl != null)
                        {
                            SearchControl myC = (Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl;
                            if (myC != null)
                            {
                                SearchData searchData = new SearchData();
                                searchData.Text = searchText;
                                searchData.sc = myC;
                                DoSearchBackgroundWorker.RunWorkerAsync(searchData);
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and touches no UI: it checks the argument and posts
        /// UpDateSearchUI to the SearchControl's dispatcher at Send priority. BeginInvoke returns
        /// at once, so the worker completes before the search itself has run.
        /// </summary>
        private void DoSearchBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SearchData searchData = e.Argument as SearchData;
            if (searchData == null) { return; }

            string searchText = searchData.Text;
            if (searchText == null) { return; }
            if (string.IsNullOrEmpty(searchText) || string.IsNullOrWhiteSpace(searchText)) { return; }

            SearchControl searchControl = searchData.sc;
            if (searchControl == null) { return; }

            // The dispatcher of the SearchControl is the one its document and reader belong to,
            // which is why every change to them happens inside UpDateSearchUI.
            System.Windows.Threading.Dispatcher disp = searchControl.Dispatcher;
            if (disp != null)
            {
                UpdateLeftTabControlProgressDelegate UpdateSearchProgress = new UpdateLeftTabControlProgressDelegate(UpDateSearchUI);
                disp.BeginInvoke(UpdateSearchProgress, System.Windows.Threading.DispatcherPriority.Send, searchData);
            }
        }

        /// <summary>
        /// Delegate shape that lets UpDateSearchUI be posted through Dispatcher.BeginInvoke with
        /// the SearchData as its single argument.
        /// </summary>
        public delegate void UpdateLeftTabControlProgressDelegate(SearchData searchData);
        /// <summary>
        /// Does the whole search on the UI thread: skips a repeat of the last query, calls the
        /// searcher for the mode and times it, drops excluded hits and hits of books missing from
        /// allLibs, then writes either a no-results block or the grouped hits with a summary line.
        /// The outer empty catch swallows any exception, leaving the document as far as it got.
        /// </summary>
        public void UpDateSearchUI(SearchData searchData)
        {
            try
            {
                // Stored before the null checks, so the "show more" link reruns exactly this
                // request even if this call returned early.
                PrevSearchData = searchData;
                if (searchData == null) { return; }
                if (searchData.Text == null) { return; }
                if (searchData.sc == null) { return; }

                // Starts true and becomes false when the open ew4r324dsfsd, with gfhgf5645654fghgf
                // set, has fgh5776gf33 false. In Page and Book modes a false value adds the
                // SearchResultNotInclude link to the output.
                bool IsNoteExisting = true;
                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            if (!(Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgh5776gf33)
                            {
                                IsNoteExisting = false;
                            }
                        }
                    }
                }

                // Called before the repeat check, so ResetTimer runs even when the search is then
                // skipped.
                searchData.sc.ResetTimer();

                string searchText = searchData.Text;
                // Unless IsNewSearch is set, the same text in the same mode returns without
                // touching the document. Library and Note need only text and mode to match; Page
                // also needs the same book and page number. Example: searching "cat" on page 5,
                // turning to page 6 and pressing Enter runs again, because dfg43dfg4534dfg is now
                // 6 and PrevSearchedPageNum is 5.
                if (!searchData.IsNewSearch && mySearchOption == PrevSearchOption && PrevSearchText == searchText && (mySearchOption == SearchOption.Library)) { return; }
                if (!searchData.IsNewSearch && mySearchOption == PrevSearchOption && PrevSearchText == searchText && (mySearchOption == SearchOption.Note)) { return; }
                if (!searchData.IsNewSearch && mySearchOption == PrevSearchOption && PrevSearchText == searchText && (mySearchOption == SearchOption.Page) && PrevSearchedPageNum >= 0)
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls == null) { return; }
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 == null) { return; }

                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        string CurBkID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg == PrevSearchedPageNum && PrevSearchedBookID == CurBkID && CurBkID!=null) { return; }
                    }
                }
                // Book mode skips only when the current book id equals PrevSearchedBookID and
                // ew4r324dsfsd passes the same flag checks SearchIt makes; a null current id never
                // counts as a match.
                if (!searchData.IsNewSearch && mySearchOption == PrevSearchOption && PrevSearchText == searchText && (mySearchOption == SearchOption.Book))
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls == null) { return; }
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 == null) { return; }

                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null && !(Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf && !(Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43 && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    {
                        string CurBkID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                        if (PrevSearchedBookID == CurBkID && CurBkID != null) { return; }
                    }
                }

                // Recorded before the searcher runs, so an identical request arriving later is
                // treated as a repeat even if this call fails further down; each mode branch sets
                // them again together with its book or page.
                PrevSearchText = searchText;
                PrevSearchOption = mySearchOption;
                                
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs != null)
                {
                    // The stopwatch spans only the searcher call chosen below, not the filtering
                    // or building of paragraphs.
                    List<MyHighlight> myHitTermList = null;
                    System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                    stopWatch.Start();
                    if (mySearchOption == SearchOption.Library)
                    {
                        // Library mode passes null for both the book and the page, so the whole
                        // index is searched, and any remembered book id is dropped.
                        myHitTermList = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.Search(searchText, null, null);
                        PrevSearchText = searchText;
                        PrevSearchOption = mySearchOption;
                        if (mySearchOption != SearchOption.Book && mySearchOption != SearchOption.Page) { PrevSearchedBookID = null; }
                    }
                    else if (mySearchOption == SearchOption.Book)
                    {
                        // Book mode searches within the book whose id is ew4r324dsfsd.dsf3r3d. If
                        // any link of that chain is null no search runs and myHitTermList stays
                        // null, which the code below handles as no results.
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                {
                                    if (!(Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgh5776gf33)
                                    {
                                        IsNoteExisting = false;
                                    }

                                    string CurrentBookID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;

                                    PrevSearchText = searchText;
                                    PrevSearchOption = mySearchOption;
                                    PrevSearchedBookID = CurrentBookID;

                                    myHitTermList = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.Search(searchText, (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d, null);
                                }
                            }
                        }
                    }
                    else if (mySearchOption == SearchOption.Page)
                    {
                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                {
                                    // Page mode passes both the book id and the page number as
                                    // text; page 12 of book "b1" becomes Search(text, "b1", "12").
                                    myHitTermList = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.Search(searchText, (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d, (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg.ToString());
                                }

                                // Recorded whenever ew4r324dsfsd exists, even if the search above
                                // did not run; PrevSearchedPageNum feeds the Page repeat check.
                                string CurrentBookID = null;
                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                                {
                                    CurrentBookID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                                    PrevSearchedPageNum = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
                                }

                                PrevSearchText = searchText;
                                PrevSearchOption = mySearchOption;
                                PrevSearchedBookID = CurrentBookID;
                            }
                        }
                    }
                    else if (mySearchOption == SearchOption.Note)
                    {
                        // Note mode uses the static SearchControl.MyNoteSearcher with no scope; if
                        // it is null the hit list stays null and the no-results output follows.
                        if ((Application.Current.MainWindow as SyleVia.mainWindow) != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).mySearchControl != null)
                            {
                                if (SearchControl.MyNoteSearcher != null)
                                {
                                    myHitTermList = SearchControl.MyNoteSearcher.Search(searchText, null);
                                }
                            }
                        }
                    }

                    stopWatch.Stop();
                    // Holds seconds, not milliseconds, rounded to two places: an elapsed 1,234 ms
                    // gives 1.23. The value only appears in the summary line.
                    double finalTimeMs = Math.Round(TimeSpan.FromMilliseconds(stopWatch.ElapsedMilliseconds).TotalSeconds, 2);

                    // Remove highlights from public library
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Count > 0)
                    {
                        // Eight exclusion lists are consulted, four on asdfjiskjk3ijsdfs and four
                        // directly on jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks; a hit goes if its
                        // LibID, TopCatID, SubCatID or BookID is in the matching list. The loop
                        // runs backwards so RemoveAt does not skip the element that moves into the
                        // freed slot.
                        if (myHitTermList != null)
                        {
                            if (myHitTermList.Count >= 0)
                            {
                                for (int i = myHitTermList.Count - 1; i >= 0; i--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(myHitTermList[i].LibID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(myHitTermList[i].TopCatID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(myHitTermList[i].SubCatID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(myHitTermList[i].BookID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(myHitTermList[i].LibID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(myHitTermList[i].TopCatID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(myHitTermList[i].SubCatID) || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(myHitTermList[i].BookID))
                                    {
                                        myHitTermList.RemoveAt(i);
                                    }
                                }
                            }
                        }
                    }

                    // Builds one [LibID, TopCatID, SubCatID, BookID] entry per distinct book among
                    // the hits by comparing all four ids as strings; hits from books A, A and B
                    // give two entries.
                    List<List<string>> myBookIDList = new List<List<string>>();
                    if (myHitTermList != null)
                    {
                        if (myHitTermList.Count > 0)
                        {
                            for (int i = 0; i < myHitTermList.Count; i++)
                            {
                                bool Found = false;
                                for (int j = 0; j < myBookIDList.Count; j++)
                                {
                                    if (myBookIDList[j][0] == myHitTermList[i].LibID && myBookIDList[j][1] == myHitTermList[i].TopCatID && myBookIDList[j][2] == myHitTermList[i].SubCatID && myBookIDList[j][3] == myHitTermList[i].BookID)
                                    {
                                        Found = true;
                                        break;
                                    }
                                }

                                if (!Found)
                                {
                                    List<string> myBookInfoStringList = new List<string>(4);
                                    myBookInfoStringList.Add(myHitTermList[i].LibID);
                                    myBookInfoStringList.Add(myHitTermList[i].TopCatID);
                                    myBookInfoStringList.Add(myHitTermList[i].SubCatID);
                                    myBookInfoStringList.Add(myHitTermList[i].BookID);
                                    if (!myBookIDList.Contains(myBookInfoStringList))
                                    {
                                        myBookIDList.Add(myBookInfoStringList);
                                    }
                                }
                            }
                        }
                    }

                    // Remove book from search if user has decided to permantly remove it
                    BookData.adsdsae21q323 myAllBooks = (Application.Current.MainWindow as SyleVia.mainWindow).allLibs;
                    // An entry whose book is found under its library, top category and sub
                    // category in allLibs is removed from myBookIDList, so afterwards the list
                    // holds only books missing from that tree. At each level a node whose flag
                    // (sdfsdfsd, hb4523dsdfds, dfgsdgdfgf) is false first has its method called
                    // before its children are read.
                    if (myAllBooks != null)
                    {
                        for (int x = myBookIDList.Count - 1; x >= 0; x--)
                        {
                            bool PassTest = false;
                            for (int l = 0; l < myAllBooks.sdfer3wer.Count; l++)
                            {
                                if (myAllBooks.sdfer3wer[l].dsfsfsdf == myBookIDList[x][0])
                                {
                                    if (!myAllBooks.sdfer3wer[l].sdfsdfsd)
                                    {
                                        myAllBooks.sdfer3wer[l].kjfgh34fgdhhgf();
                                    }

                                    for (int k = 0; k < myAllBooks.sdfer3wer[l].sdf34e23fds.Count; k++)
                                    {
                                        if (myAllBooks.sdfer3wer[l].sdf34e23fds[k].adfs234dfsdfd == myBookIDList[x][1])
                                        {
                                            if (!myAllBooks.sdfer3wer[l].sdf34e23fds[k].hb4523dsdfds)
                                            {
                                                myAllBooks.sdfer3wer[l].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                            }

                                            for (int h = 0; h < myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433.Count; h++)
                                            {
                                                if (myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433[h].fdgs4dfgdfg == myBookIDList[x][2])
                                                {
                                                    if (!myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433[h].dfgsdgdfgf)
                                                    {
                                                        myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433[h].dfgshgddfgd();
                                                    }

                                                    for (int g = 0; g < myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433[h].sdf34dsfsd.Count; g++)
                                                    {
                                                        if (myAllBooks.sdfer3wer[l].sdf34e23fds[k].dfgdf43dfg433[h].sdf34dsfsd[g].dsf3r3d == myBookIDList[x][3])
                                                        {
                                                            PassTest = true;
                                                            break;
                                                        }
                                                    }
                                                    break; // Done subbook
                                                }
                                            }
                                            break; // Done subcat
                                        }
                                    }
                                    // Only the first node with a matching id at each level is
                                    // searched; these breaks end the walk there whether or not the
                                    // book was found.
                                    break; // Done TopCat too
                                }
                            }

                            if (PassTest)
                            {
                                myBookIDList.RemoveAt(x);
                            }
                        }
                    }

                    // Every hit of a book left in myBookIDList is removed, matching on BookID
                    // alone. myHitTermList is non-null here whenever the list has entries, because
                    // entries are built only from hits.
                    if (myBookIDList != null)
                    {
                        if (myBookIDList.Count > 0)
                        {
                            for (int i = 0; i < myBookIDList.Count; i++)
                            {
                                for (int j = myHitTermList.Count - 1; j >= 0; j--)
                                {
                                    if (myHitTermList[j].BookID == myBookIDList[i][3])
                                    {
                                        myHitTermList.RemoveAt(j);
                                    }
                                }
                            }
                        }
                    }

                    // No hits at all: TobeSavePages is emptied, the document is replaced by the
                    // SearchResults string, the SearchResultNotInclude link is added in the cases
                    // tested below, the reader returns to page one and hdooweoseerc runs.
                    if (myHitTermList == null || myHitTermList.Count == 0)
                    {
                        if (searchData.sc != null)
                        {
                            TobeSavePages.Clear();
                            if (searchData.sc != null) { searchData.sc.textflow.Blocks.Clear(); }

                            Paragraph p = new Paragraph();
                            p.KeepTogether = true;
                            p.Padding = new Thickness(5, 4, 5, 4);
                            Run r = new Run(SyleVia.Resources.Languages.Strings.SearchResults);

                            p.Inlines.Add(r);
                            if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p); }
                            // The link is offered in Library mode when either
                            // sdfasjij3i4jijsdikfjij34wsdfd or sdfjj3ijijskdfjikji3j4isfjkj343dfd
                            // is non-empty or an Index task is queued, and in Page or Book mode
                            // when IsNoteExisting is false. Clicking it runs
                            // para2_MouseLeftButtonDown.
                            if (mySearchOption == SearchOption.Library || ((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting))
                            {
                                bool IsIndexing = false;
                                // IsIndexing becomes true at the first task in
                                // mdsiowoeroriee.TaskList whose type is Index; a list whose second
                                // task is Index gives true at index 1 and stops there.
                                if (mdsiowoeroriee.TaskList.Count > 0)
                                {
                                    for (int i = 0; i < mdsiowoeroriee.TaskList.Count; i++)
                                    {
                                        if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index)
                                        {
                                            IsIndexing = true;
                                            break;
                                        }
                                    }
                                }

                                if (((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting) || (mySearchOption == SearchOption.Library && (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0 || IsIndexing)))
                                {
                                    Paragraph p3 = new Paragraph();
                                    p3.KeepTogether = true;
                                    p3.Padding = new Thickness(5, 4, 5, 4);
                                    p3.MouseEnter += new MouseEventHandler(para_MouseEnter);
                                    p3.MouseLeave += new MouseEventHandler(para_MouseLeave);
                                    p3.MouseLeftButtonDown += new MouseButtonEventHandler(para2_MouseLeftButtonDown);
                                    p3.Tag = "timer";

                                    BrushConverter bc2 = new BrushConverter();
                                    // The link colour #06157B is the same one udl_MouseLeave
                                    // restores after the #0638FF hover colour; freezing makes the
                                    // brush read-only.
                                    System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc2.ConvertFromString("#06157B");
                                    linkBrush.Freeze();
                                    Run r3 = new Run(SyleVia.Resources.Languages.Strings.SearchResultNotInclude);

                                    Underline udl3 = new Underline();
                                    udl3.MouseEnter += new MouseEventHandler(udl_MouseEnter);
                                    udl3.MouseLeave += new MouseEventHandler(udl_MouseLeave);
                                    udl3.BaselineAlignment = BaselineAlignment.Baseline;
                                    udl3.Inlines.Add(r3);
                                    udl3.Foreground = linkBrush;

                                    p3.Inlines.Add(udl3);
                                    if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p3); }
                                }
                            }

                            // Move reader to first page
                            NavigationCommands.FirstPage.Execute(null, searchData.sc.flowReader);
                        }

                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            }
                        }
                    }
                    else
                    {
                        #region Remove highlights that are not in the same bookpage already being display in the viewer
                        // Page mode keeps only hits whose BookID and PageNum equal the current
                        // book id and page number, whatever the searcher returned. PageNum is
                        // compared as text, so "7" and "07" do not match.
                        if (mySearchOption == SearchOption.Page)
                        {
                            // These returns happen before anything is cleared, so the previous
                            // results stay in the document.
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls == null) { return; }
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 == null) { return ; }
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null) { return; }
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null) { return; }

                            string prevPageBookID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                            string prevPageNum = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg.ToString();

                            for (int i = myHitTermList.Count - 1; i >= 0; i--)
                            {
                                if (myHitTermList[i].BookID != prevPageBookID || myHitTermList[i].PageNum != prevPageNum)
                                {
                                    myHitTermList.RemoveAt(i);
                                }
                            }

                            PrevSearchText = searchText;
                            PrevSearchOption = mySearchOption;
                            PrevSearchedBookID = prevPageBookID;
                            PrevSearchedPageNum = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                        else if (mySearchOption == SearchOption.Book)
                        {
                            // Book mode keeps only hits whose BookID equals the current book id
                            // and records that id for the repeat check.
                            string prevBookID = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;

                            for (int i = myHitTermList.Count - 1; i >= 0; i--)
                            {
                                if (myHitTermList[i].BookID != prevBookID)
                                {
                                    myHitTermList.RemoveAt(i);
                                }
                            }

                            PrevSearchText = searchText;
                            PrevSearchOption = mySearchOption;
                            PrevSearchedBookID = prevBookID;
                        }
                        else if (mySearchOption != SearchOption.Book && mySearchOption != SearchOption.Page)
                        {
                            PrevSearchText = searchText;
                            PrevSearchOption = mySearchOption;
                            PrevSearchedBookID = null;
                        }
                        #endregion

                        // Filtering emptied the list: the same no-results output as above is
                        // written, PreSaveSearchResultBookPage runs, and the method returns, so
                        // the call at the very end is not made a second time.
                        if (myHitTermList.Count == 0)
                        {
                            try
                            {
                                if (searchData.sc != null)
                                {
                                    TobeSavePages.Clear();
                                    if (searchData.sc != null) { searchData.sc.textflow.Blocks.Clear(); }

                                    Paragraph p = new Paragraph();
                                    p.KeepTogether = true;
                                    p.Padding = new Thickness(5, 4, 5, 4);
                                    Run r = new Run(SyleVia.Resources.Languages.Strings.SearchResults);

                                    p.Inlines.Add(r);
                                    if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p); }
                                    if (mySearchOption == SearchOption.Library || ((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting))
                                    {
                                        bool IsIndexing = false;
                                        if (mdsiowoeroriee.TaskList.Count > 0)
                                        {
                                            for (int i = 0; i < mdsiowoeroriee.TaskList.Count; i++)
                                            {
                                                if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index)
                                                {
                                                    IsIndexing = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting) || (mySearchOption == SearchOption.Library && (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0 || IsIndexing)))
                                        {
                                            Paragraph p3 = new Paragraph();
                                            p3.KeepTogether = true;
                                            p3.Padding = new Thickness(5, 4, 5, 4);
                                            p3.MouseEnter += new MouseEventHandler(para_MouseEnter);
                                            p3.MouseLeave += new MouseEventHandler(para_MouseLeave);
                                            p3.MouseLeftButtonDown += new MouseButtonEventHandler(para2_MouseLeftButtonDown);
                                            p3.Tag = "timer";

                                            BrushConverter bc2 = new BrushConverter();
                                            System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc2.ConvertFromString("#06157B");
                                            linkBrush.Freeze();
                                            Run r3 = new Run(SyleVia.Resources.Languages.Strings.SearchResultNotInclude);

                                            Underline udl3 = new Underline();
                                            udl3.MouseEnter += new MouseEventHandler(udl_MouseEnter);
                                            udl3.MouseLeave += new MouseEventHandler(udl_MouseLeave);
                                            udl3.BaselineAlignment = BaselineAlignment.Baseline;
                                            udl3.Inlines.Add(r3);
                                            udl3.Foreground = linkBrush;

                                            p3.Inlines.Add(udl3);
                                            if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p3); }
                                        }
                                    }

                                    // Move reader to first page
                                    NavigationCommands.FirstPage.Execute(null, searchData.sc.flowReader);
                                }

                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                                {
                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                                    {
                                        (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                    }
                                }

                                if (searchData != null)
                                {
                                    if (searchData.sc != null)
                                    {
                                        searchData.sc.PreSaveSearchResultBookPage();
                                    }
                                }
                            }
                            catch { }
                            return ;
                        }

                        #region Prepare search results
                        try
                        {
                            if (searchData.sc != null)
                            {
                                if (searchData.sc != null) { searchData.sc.textflow.Blocks.Clear(); }
                                // Books are listed in the order their first hit appears in the
                                // filtered list, and results are written book by book in that
                                // order.
                                List<string> bookIDList = new List<string>();
                                for (int k = 0; k < myHitTermList.Count; k++)
                                {
                                    if (!bookIDList.Contains(myHitTermList[k].BookID))
                                    {
                                        bookIDList.Add(myHitTermList[k].BookID);
                                    }
                                }
                                
                                List<MyHighlight> UniquesearchResults = new List<MyHighlight>();
                                 for (int k = 0; k < bookIDList.Count; k++)
                                    {
                                        // An exception while grouping one book is swallowed; that
                                        // book then adds nothing and the next book is processed.
                                        try
                                        {
                                            
                                            // Within a book, hits are deduplicated with
                                            // MyHighlight's equality, sorted by its own ordering,
                                            // grouped by page in the order pages first appear, and
                                            // each page group ordered with HitTermComparer. Sorted
                                            // pages 3, 1, 3 give the groups [3, 3] and then [1].
                                            List<MyHighlight> myHitTermPerBookList = new List<MyHighlight>();
                                            for (int i = 0; i < myHitTermList.Count; i++)
                                            {
                                                if (myHitTermList[i].BookID == bookIDList[k])
                                                {
                                                    if (!myHitTermPerBookList.Contains(myHitTermList[i])) { myHitTermPerBookList.Add(myHitTermList[i]); }
                                                }
                                            }
                                            myHitTermPerBookList.Sort();

                                            List<string> pageNumList = new List<string>();
                                            for (int i = 0; i < myHitTermPerBookList.Count; i++)
                                            {
                                                if (!pageNumList.Contains(myHitTermPerBookList[i].PageNum))
                                                {
                                                    pageNumList.Add(myHitTermPerBookList[i].PageNum);
                                                }
                                            }

                                            List<MyHighlight> uniqueResults = new List<MyHighlight>();
                                            HitTermComparer myHitTermComparer = new HitTermComparer();
                                            List<MyHighlight> tempResults = new List<MyHighlight>();
                                            for (int i = 0; i < pageNumList.Count; i++)
                                            {
                                                tempResults.Clear();
                                                // Walking backwards lets RemoveAt shrink
                                                // myHitTermPerBookList safely as each page's hits
                                                // are taken out; the reversed order is undone by the
                                                // sort that follows.
                                                for (int j = myHitTermPerBookList.Count - 1; j >= 0; j--)
                                                {
                                                    if (pageNumList[i] == myHitTermPerBookList[j].PageNum)
                                                    {
                                                        if (!tempResults.Contains(myHitTermPerBookList[j])) { tempResults.Add(myHitTermPerBookList[j]); myHitTermPerBookList.RemoveAt(j); }
                                                    }
                                                }

                                                // Sort this term list based on where the start index is located inside this small paragraph
                                                tempResults.Sort(myHitTermComparer);
                                                // AddRange copies the references before tempResults
                                                // is cleared for the next page, so the clear does
                                                // not affect uniqueResults.
                                                uniqueResults.AddRange(tempResults);
                                            }

                                            UniquesearchResults.AddRange(uniqueResults);
                                        }
                                        catch { }
                                    }

                                

                                // Caps the number of rendered paragraphs: 1,000 when
                                // IsLimitedNumberOfResults is set, else LimitCount, 10,000. With
                                // 2,500 results and the cap on, 1,000 are drawn and the "show
                                // more" link is added.
                                int count =UniquesearchResults.Count;
                                int LimitCount = 10000;
                                if (searchData.IsLimitedNumberOfResults)
                                {
                                    count = Math.Min(count, 1000); // 1000 when the limited button is displayed in the last part, or else 10000
                                }
                                else
                                {
                                    count = Math.Min(count, LimitCount);
                                }
                                for (int i = 0; i < count; i++)
                                {
                                    try
                                    {
                                        // hitTermsList collects this result's hit terms in
                                        // ascending startPos order.
                                        List<HitTerm> hitTermsList = new List<HitTerm>();

                                        int SpaceTaken = 0;
                                        // Leading whitespace is trimmed and its length kept in
                                        // SpaceTaken, and hit positions are later mapped into the
                                        // trimmed text using it; "  the cat" gives Paragraph2 "the
                                        // cat" and SpaceTaken 2.
                                        string Paragraph2 = UniquesearchResults[i].Paragraph;
                                        try
                                        {
                                            string R = Paragraph2.TrimStart();
                                            SpaceTaken = Paragraph2.Length - R.Length;
                                            Paragraph2 = R;
                                            if (UniquesearchResults[i].hitTerms.Count > 0)
                                            {
                                                hitTermsList.Add(UniquesearchResults[i].hitTerms[0]);
                                            }
                                        }
                                        catch { }

                                        // Rearrage positions
                                        for (int j = 1; j < UniquesearchResults[i].hitTerms.Count; j++)
                                        {
                                            try
                                            {
                                                // Insertion sort by startPos: each later term goes
                                                // before the first listed term that starts after it,
                                                // else at the end. Starts 40, 10, 25 build [40],
                                                // then [10, 40], then [10, 25, 40]; equal starts
                                                // keep arrival order. Later terms are copied into
                                                // new HitTerm objects while the first is added as
                                                // is.
                                                bool Added = false;
                                                for (int k = 0; k < hitTermsList.Count; k++)
                                                {
                                                    if (hitTermsList[k].startPos > UniquesearchResults[i].hitTerms[j].startPos)
                                                    {
                                                        HitTerm myHitTerm = new HitTerm();
                                                        myHitTerm.endPos = UniquesearchResults[i].hitTerms[j].endPos;
                                                        myHitTerm.startPos = UniquesearchResults[i].hitTerms[j].startPos;
                                                        myHitTerm.term = UniquesearchResults[i].hitTerms[j].term;
                                                        hitTermsList.Insert(k, myHitTerm);
                                                        Added = true;
                                                        break;
                                                    }
                                                }

                                                if (!Added)
                                                {
                                                    HitTerm myHitTerm = new HitTerm();
                                                    myHitTerm.endPos = UniquesearchResults[i].hitTerms[j].endPos;
                                                    myHitTerm.startPos = UniquesearchResults[i].hitTerms[j].startPos;
                                                    myHitTerm.term = UniquesearchResults[i].hitTerms[j].term;
                                                    hitTermsList.Add(myHitTerm);
                                                }
                                            }
                                            catch { }
                                        }

                                        int lastPos = 0; // Always start at zero
                                        int prevPos = 0;
                                        Paragraph p2 = new Paragraph();
                                        try
                                        {
                                            p2.KeepTogether = true;
                                            p2.Padding = new Thickness(5, 4, 5, 4);
                                            p2.MouseEnter += new MouseEventHandler(para_MouseEnter);
                                            p2.MouseLeave += new MouseEventHandler(para_MouseLeave);
                                            p2.MouseLeftButtonDown += new MouseButtonEventHandler(para_MouseLeftButtonDown);
                                            // The MyHighlight is put in Tag on both the paragraph
                                            // and the underlined title, so either click handler
                                            // can pass it to ShowHighlight.
                                            p2.Tag = UniquesearchResults[i];

                                            BrushConverter bc2 = new BrushConverter();
                                            System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc2.ConvertFromString("#06157B");
                                            linkBrush.Freeze();

                                            Run r = null;

                                            // The title uses BookName, falling back to BookTitle;
                                            // with neither only the localized Page word and the
                                            // number are shown, otherwise six spaces separate the
                                            // page number from the name.
                                            string BookDisplayName = null;
                                            if (!string.IsNullOrEmpty(UniquesearchResults[i].BookName) && !string.IsNullOrWhiteSpace(UniquesearchResults[i].BookName))
                                            {
                                                BookDisplayName = UniquesearchResults[i].BookName;
                                            }
                                            else if (!string.IsNullOrEmpty(UniquesearchResults[i].BookTitle) && !string.IsNullOrWhiteSpace(UniquesearchResults[i].BookTitle))
                                            {
                                                BookDisplayName = UniquesearchResults[i].BookTitle;
                                            }

                                            if (string.IsNullOrEmpty(BookDisplayName) || string.IsNullOrWhiteSpace(BookDisplayName))
                                            {
                                                r = new Run(SyleVia.Resources.Languages.Strings.Page + " " + UniquesearchResults[i].PageNum);
                                            }
                                            else
                                            {
                                                r = new Run(SyleVia.Resources.Languages.Strings.Page + " " + UniquesearchResults[i].PageNum + "      " + BookDisplayName);
                                            }
                                            
                                            Underline udl = new Underline();
                                            udl.MouseEnter += new MouseEventHandler(udl_MouseEnter);
                                            udl.MouseLeave += new MouseEventHandler(udl_MouseLeave);
                                            udl.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(udl_PreviewMouseLeftButtonDown);
                                            udl.BaselineAlignment = BaselineAlignment.Baseline;
                                            udl.Inlines.Add(r);
                                            udl.Foreground = linkBrush;
                                            udl.Tag = UniquesearchResults[i];

                                            LineBreak r2 = new LineBreak();

                                            p2.Inlines.Add(udl);
                                            p2.Inlines.Add(r2);

                                            // lastPos is taken as the absolute offset of
                                            // Paragraph2's first character, HighlightStartPos plus
                                            // the trimmed spaces, so startPos minus lastPos is an
                                            // index into Paragraph2. With HighlightStartPos 100
                                            // and SpaceTaken 2, a hit at 106 to 108 maps to 4 to
                                            // 6, "cat" in "the cat".
                                            lastPos = UniquesearchResults[i].HighlightStartPos + SpaceTaken;
                                            prevPos = 0;
                                        }
                                        catch { }

                                        // Writes the text between terms as normal runs and each
                                        // term in bold; prevPos is the index in Paragraph2 just
                                        // after the last term written. For "the cat" the gap is
                                        // Substring(0, 4), "the ", the term Substring(4, 3), and
                                        // prevPos becomes 7. Each term is in its own try, so a
                                        // failing term is skipped.
                                        for (int j = 0; j < hitTermsList.Count; j++)
                                        {
                                            try
                                            {
                                                if (hitTermsList[j].startPos - lastPos != 0)
                                                {
                                                    // The gap length is startPos - lastPos - prevPos,
                                                    // floored at 0, so a term overlapping the previous
                                                    // one adds no gap text. RemoveSpace returns null for
                                                    // blank text, which the checks below skip.
                                                    string MyText2 = RemoveSpace(Paragraph2.Substring(prevPos, Math.Max(0, hitTermsList[j].startPos - lastPos - prevPos)));
                                                    if (!string.IsNullOrEmpty(MyText2) && !string.IsNullOrWhiteSpace(MyText2))
                                                    {
                                                        MyText2 = MyText2.Replace(Environment.NewLine, " ");
                                                        if (!string.IsNullOrEmpty(MyText2) && !string.IsNullOrWhiteSpace(MyText2))
                                                        {
                                                            Run r3 = new Run(MyText2);
                                                            r3.FontSize = 13;
                                                            p2.Inlines.Add(r3);
                                                        }
                                                    }
                                                }

                                                Bold b = new Bold();
                                                b.Foreground = Brushes.Black;
                                                // endPos is inclusive, so a term from 106 to 108 has
                                                // length 3; the length is then clipped to what
                                                // remains of Paragraph2, so Substring cannot run
                                                // past its end.
                                                int Length = hitTermsList[j].endPos - hitTermsList[j].startPos + 1;
                                                Length = Math.Max(0, Math.Min(Length, Paragraph2.Length - (hitTermsList[j].startPos - lastPos)));
                                                string MyText = RemoveSpace(Paragraph2.Substring(Math.Max(0, hitTermsList[j].startPos - lastPos), Length));
                                                if (!string.IsNullOrEmpty(MyText) && !string.IsNullOrWhiteSpace(MyText))
                                                {
                                                    MyText = MyText.Replace(Environment.NewLine, " ");
                                                    if (!string.IsNullOrEmpty(MyText) && !string.IsNullOrWhiteSpace(MyText))
                                                    {
                                                        Run r4 = new Run(MyText);
                                                        r4.FontSize = 13;
                                                        b.Inlines.Add(r4);
                                                    }
                                                    // The bold element is added whenever the first blank
                                                    // check passes, even if the inner check leaves it
                                                    // without a run.
                                                    p2.Inlines.Add(b);
                                                }
                                                // Floored at 0, so a term reported before lastPos
                                                // starts the next gap at the beginning of
                                                // Paragraph2.
                                                prevPos = Math.Max(0, hitTermsList[j].endPos - lastPos + 1);
                                            }
                                            catch { }
                                        }

                                        // Text after the last term becomes a final normal run; a
                                        // term ending exactly at the paragraph end leaves prevPos
                                        // equal to the length and adds nothing.
                                        if (prevPos < Paragraph2.Length)
                                        {
                                            string MyText2 = RemoveSpace(Paragraph2.Substring(prevPos, Paragraph2.Length - prevPos));
                                            if (!string.IsNullOrEmpty(MyText2) && !string.IsNullOrWhiteSpace(MyText2))
                                            {
                                                MyText2 = MyText2.Replace(Environment.NewLine, " ");
                                                if (!string.IsNullOrEmpty(MyText2) && !string.IsNullOrWhiteSpace(MyText2))
                                                {
                                                    Run r3 = new Run(MyText2);
                                                    r3.FontSize = 13;
                                                    p2.Inlines.Add(r3);
                                                }
                                            }
                                        }

                                        // Added even if parts of its content failed above, so
                                        // every result within the cap yields one paragraph.
                                        if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p2); }
                                    }
                                    catch { }
                                }

                                // Walks up to LimitCount results, adding each new (lib, top, sub,
                                // book, page) tuple to TobeSavePages and stopping once ten are
                                // stored. YCount sums the hit terms of the results walked until
                                // then, and the summary shows the larger of YCount and the result
                                // count; three results with two terms each give 6.
                                if (UniquesearchResults.Count > 0)
                                {
                                    int YCount = 0;
                                    TobeSavePages.Clear();
                                    for (int i = 0; i < Math.Min(UniquesearchResults.Count,LimitCount); i++)
                                    {
                                        try
                                        {
                                            YCount += UniquesearchResults[i].hitTerms.Count;

                                            bool Added = false;
                                            MyHighlight tempHighlight = UniquesearchResults[i];
                                            for (int x = 0; x < TobeSavePages.Count; x++)
                                            {
                                                if (TobeSavePages[x][0] == tempHighlight.LibID && TobeSavePages[x][1] == tempHighlight.TopCatID && TobeSavePages[x][2] == tempHighlight.SubCatID && TobeSavePages[x][3] == tempHighlight.BookID && TobeSavePages[x][4] == tempHighlight.PageNum)
                                                {
                                                    Added = true;
                                                    break;
                                                }
                                            }

                                            if (!Added)
                                            {
                                                List<string> tempStrList = new List<string>();
                                                tempStrList.Add(tempHighlight.LibID);
                                                tempStrList.Add(tempHighlight.TopCatID);
                                                tempStrList.Add(tempHighlight.SubCatID);
                                                tempStrList.Add(tempHighlight.BookID);
                                                tempStrList.Add(tempHighlight.PageNum);
                                                TobeSavePages.Add(tempStrList);
                                            }
                                        }
                                        catch { }

                                        // Checked after each result, so TobeSavePages never holds
                                        // more than ten pages and later results are not walked.
                                        if (TobeSavePages.Count >= 10) { break; }
                                    }

                                    // The "show more" link appears only when there are more than
                                    // 1,000 results and the cap is on; its click reruns
                                    // PrevSearchData with the cap off.
                                    if (UniquesearchResults.Count > 1000 && searchData.IsLimitedNumberOfResults)
                                    {
                                        BrushConverter bc2 = new BrushConverter();
                                        System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc2.ConvertFromString("#06157B");
                                        linkBrush.Freeze();

                                        Run r = new Run(SyleVia.Resources.Languages.Strings.ShowingMoreSearchResults.ToString() + " " + searchText);

                                        Underline udl = new Underline();
                                        udl.MouseEnter += new MouseEventHandler(udl_MouseEnter);
                                        udl.MouseLeave += new MouseEventHandler(udl_MouseLeave);
                                        udl.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Udl9_PreviewMouseLeftButtonDown);
                                        udl.BaselineAlignment = BaselineAlignment.Baseline;
                                        udl.Inlines.Add(r);
                                        udl.Foreground = linkBrush;
                                        Paragraph p7 = new Paragraph();
                                        p7.KeepTogether = true;
                                        p7.Padding = new Thickness(5, 4, 5, 4);
                                        p7.Inlines.Add(udl);
                                        p7.Tag = "timer";

                                        if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p7); }
                                    }

                                    // Above 10,000 results without the cap, the summary starts
                                    // with ShowingFirst10000Results. Otherwise it reads count,
                                    // bookIDList.Count as the number of articles and the time,
                                    // e.g. 12 terms in 2 books in 0.34 s gives "12 Results, 2
                                    // articles (0.34 Seconds)" with the localized words.
                                    if (UniquesearchResults.Count > LimitCount && !searchData.IsLimitedNumberOfResults)
                                    {
                                        Paragraph p = new Paragraph();
                                        p.KeepTogether = true;
                                        p.Padding = new Thickness(5, 4, 5, 4);
                                        Run r = new Run(SyleVia.Resources.Languages.Strings.ShowingFirst10000Results + " " + Math.Max(YCount,UniquesearchResults.Count).ToString() + " " + SyleVia.Resources.Languages.Strings.Results + ", " + bookIDList.Count.ToString() + " " + SyleVia.Resources.Languages.Strings.articles + " (" + finalTimeMs.ToString() + " " + SyleVia.Resources.Languages.Strings.Seconds + ")");

                                        r.FontSize = 12;
                                        r.Foreground = Brushes.LightGray;
                                        p.Inlines.Add(r);
                                        p.Tag = "timer";

                                        if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p); }
                                    }
                                    else
                                    {
                                        Paragraph p = new Paragraph();
                                        p.KeepTogether = true;
                                        p.Padding = new Thickness(5, 4, 5, 4);
                                        Run r = new Run(Math.Max(YCount, UniquesearchResults.Count).ToString() + " " + SyleVia.Resources.Languages.Strings.Results + ", " + bookIDList.Count.ToString() + " " + SyleVia.Resources.Languages.Strings.articles + " (" + finalTimeMs.ToString() + " " + SyleVia.Resources.Languages.Strings.Seconds + ")");

                                        r.FontSize = 12;
                                        r.Foreground = Brushes.LightGray;
                                        p.Inlines.Add(r);
                                        p.Tag = "timer";

                                        if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p); }
                                    }

                                    if (mySearchOption == SearchOption.Library || ((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting))
                                    {
                                        bool IsIndexing = false;
                                        if (mdsiowoeroriee.TaskList.Count > 0)
                                        {
                                            for (int i = 0; i < mdsiowoeroriee.TaskList.Count; i++)
                                            {
                                                if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index)
                                                {
                                                    IsIndexing = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (((mySearchOption == SearchOption.Page || mySearchOption == SearchOption.Book) && !IsNoteExisting) || (mySearchOption == SearchOption.Library && (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0 || IsIndexing)))
                                        {
                                            Paragraph p3 = new Paragraph();
                                            p3.KeepTogether = true;
                                            p3.Padding = new Thickness(5, 4, 5, 4);
                                            p3.MouseEnter += new MouseEventHandler(para_MouseEnter);
                                            p3.MouseLeave += new MouseEventHandler(para_MouseLeave);
                                            p3.MouseLeftButtonDown += new MouseButtonEventHandler(para2_MouseLeftButtonDown);
                                            p3.Tag = "timer";

                                            BrushConverter bc2 = new BrushConverter();
                                            System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc2.ConvertFromString("#06157B");
                                            linkBrush.Freeze();
                                            Run r3 = new Run(SyleVia.Resources.Languages.Strings.SearchResultNotInclude);

                                            Underline udl3 = new Underline();
                                            udl3.MouseEnter += new MouseEventHandler(udl_MouseEnter);
                                            udl3.MouseLeave += new MouseEventHandler(udl_MouseLeave);
                                            udl3.BaselineAlignment = BaselineAlignment.Baseline;
                                            udl3.Inlines.Add(r3);
                                            udl3.Foreground = linkBrush;

                                            p3.Inlines.Add(udl3);
                                            if (searchData.sc != null) { searchData.sc.textflow.Blocks.Add(p3); }
                                        }
                                    }
                                }

                                // Move reader to first page
                                NavigationCommands.FirstPage.Execute(null, searchData.sc.flowReader);
                                // Switching ViewingMode to Scroll and then to Page leaves the
                                // reader in page mode, whatever mode it had, after the jump to
                                // page one.
                                searchData.sc.flowReader.ViewingMode = FlowDocumentReaderViewingMode.Scroll;
                                searchData.sc.flowReader.ViewingMode = FlowDocumentReaderViewingMode.Page;
                            }
                        }
                        catch { }
                        #endregion

                    }
                }

                // Reached after the results path and also when asdfjiskjk3ijsdfs is null and no
                // search ran, so PreSaveSearchResultBookPage runs once for each call that got this
                // far.
                if (searchData != null)
                {
                    if (searchData.sc != null)
                    {
                        searchData.sc.PreSaveSearchResultBookPage();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reruns the last request with the cap cleared and IsNewSearch set, which gets it past the
        /// repeat check and renders up to 10,000 results. IsNewSearch stays true on that SearchData
        /// afterwards.
        /// </summary>
        void Udl9_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (PrevSearchData != null)
            {
                PrevSearchData.IsLimitedNumberOfResults = false; 
                PrevSearchData.IsNewSearch = true;
                UpDateSearchUI(PrevSearchData);
            }
        }

        /// <summary>
        /// Click on the SearchResultNotInclude link: calls adfjio34ijikjdsfkjkj34989iu9jidf3,
        /// captures the mouse to the main window and calls its StartSearchEngineWaitingSign; the
        /// capture is not released here.
        /// </summary>
        void para2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.adfjio34ijikjdsfkjkj34989iu9jidf3();

            if (Application.Current != null)
            {
                if (Application.Current.MainWindow != null)
                {
                    mainWindow mw = Application.Current.MainWindow as SyleVia.mainWindow;
                    if (mw != null)
                    {
                        Mouse.Capture(mw);
                        mw.StartSearchEngineWaitingSign();
                    }
                }
            }
        }

        /// <summary>
        /// Counts non-overlapping, case-insensitive matches of term after trimming both strings.
        /// "Banana" with "an" finds index 1, then index 3, and returns 2; blank input returns 0.
        /// </summary>
        private int CountStringFrequncy(string orig, string term)
        {
            if (string.IsNullOrEmpty(orig) || string.IsNullOrWhiteSpace(orig)) { return 0; }
            if (string.IsNullOrEmpty(term) || string.IsNullOrWhiteSpace(term)) { return 0; }
            int k = 0;
            int n = 0;
            orig = orig.Trim().ToLower();
            term = term.Trim().ToLower();

            if (!orig.Contains(term)) { return 0; }

            int i = orig.IndexOf(term);
            // k and n rise together, so the loop ends after 200 matches and the result is at most
            // 200.
            while (i >= 0 && n < 200)
            {
                k++;
                n++;
                i = orig.IndexOf(term, i + term.Length);

                if (n > 200) { break; }
            }

            return k;
        }

        /// <summary>
        /// Restores a transparent background once the pointer has really left the paragraph;
        /// IsMouseOver guards against a leave reported while it is still over it.
        /// </summary>
        void para_MouseLeave(object sender, MouseEventArgs e)
        {
            BrushConverter bc = new BrushConverter();
            System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc.ConvertFromString("#06157B");
            if (sender is Paragraph)
            {
                if (sender as Paragraph != null)
                {
                    if (!(sender as Paragraph).IsMouseOver)
                    {
                        Paragraph p = sender as Paragraph;
                        if (p != null)
                        {
                            p.Background = Brushes.Transparent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paints the paragraph #E4E4E4 while the pointer is over it; para_MouseLeave sets it back
        /// to transparent.
        /// </summary>
        void para_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Paragraph)
            {
                if (sender is Paragraph)
                {
                    if ((sender as Paragraph) != null)
                    {
                        if ((sender as Paragraph).IsMouseOver)
                        {
                            BrushConverter bc = new BrushConverter();
                            System.Windows.Media.Brush hoverBrush = (System.Windows.Media.Brush)bc.ConvertFromString("#E4E4E4");
                            Paragraph p = sender as Paragraph;
                            if (p != null)
                            {
                                p.Background = hoverBrush;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A click anywhere in a result paragraph opens its hit; marking it handled stops the click
        /// from going further up the tree.
        /// </summary>
        void para_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Paragraph)
            {
                if (sender is Paragraph)
                {
                    if ((sender as Paragraph) != null && (sender as Paragraph).Tag != null)
                    {
                        MyHighlight mhl = (sender as Paragraph).Tag as MyHighlight;
                        ShowHighlight(mhl);
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Handling the preview press also marks the bubbling press handled, so the paragraph's own
        /// handler does not run and ShowHighlight is called once per click on the title.
        /// </summary>
        void udl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Underline)
            {
                if (sender is Underline)
                {
                    if ((sender as Underline) != null && (sender as Underline).Tag != null)
                    {
                        MyHighlight mhl = (sender as Underline).Tag as MyHighlight;
                        ShowHighlight(mhl);
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Opens the page of a hit: walks allLibs down to the hit's book, records the selection and
        /// page, calls allControls.dfsdfrwerwe, moves dsfwsdrfr3432 to the page and shows the
        /// highlight canvas. When allControls.fgdf8567546 equals the hit's BookID, note hits then
        /// open their note and other hits get UpdateHighlightDetail.
        /// </summary>
        void ShowHighlight(MyHighlight mhl)
        {
            if (mhl != null)
            {
                if (Application.Current.MainWindow is SyleVia.mainWindow)
                {
                    // Nothing happens unless all five ids are set, the hit has at least one term,
                    // and PageNum parses to an int above 0; "0" or "x" end the call silently.
                    if (mhl.LibID != null && mhl.TopCatID != null && mhl.SubCatID != null && mhl.BookID != null && mhl.PageNum != null && mhl.hitTerms.Count > 0)
                    {
                        int myPageNum = -1;
                        if (int.TryParse(mhl.PageNum, out myPageNum))
                        {
                            if (myPageNum > 0)
                            {
                                if (Application.Current.MainWindow is SyleVia.mainWindow)
                                {
                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null && (Application.Current.MainWindow as SyleVia.mainWindow).allLibs != null)
                                    {
                                        BookData.adsdsae21q323 myBook = (Application.Current.MainWindow as SyleVia.mainWindow).allLibs;
                                        myHighlight = mhl;

                                        // The same four-level walk as in UpDateSearchUI: at each
                                        // level a node whose flag is false first has its method
                                        // called, and only the first matching node is followed.
                                        for (int i = 0; i < myBook.sdfer3wer.Count; i++)
                                        {
                                            if (myBook.sdfer3wer[i].dsfsfsdf == mhl.LibID)
                                            {
                                                if (!myBook.sdfer3wer[i].sdfsdfsd)
                                                {
                                                    myBook.sdfer3wer[i].kjfgh34fgdhhgf();
                                                }

                                                // Each level records the matched id on its parent
                                                // node (sdfsdf32343232sdf32, y4543dsfs3432dfd,
                                                // adf4ygfgh54fg, fdsg435hjghf56fgf) before
                                                // descending.
                                                myBook.sdfsdf32343232sdf32 = mhl.LibID;

                                                for (int j = 0; j < myBook.sdfer3wer[i].sdf34e23fds.Count; j++)
                                                {
                                                    if (myBook.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == mhl.TopCatID)
                                                    {
                                                        if (!myBook.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                                        {
                                                            myBook.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                                        }

                                                        myBook.sdfer3wer[i].y4543dsfs3432dfd = mhl.TopCatID;

                                                        for (int k = 0; k < myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                                        {
                                                            if (myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == mhl.SubCatID)
                                                            {
                                                                if (!myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                                {
                                                                    myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                                }

                                                                myBook.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = mhl.SubCatID;

                                                                for (int l = 0; l < myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; l++)
                                                                {
                                                                    if (myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dsf3r3d == mhl.BookID)
                                                                    {
                                                                        if (!myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfgdffdlgfdpp32mrbvcomo4er)
                                                                        {
                                                                            myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].fgddgmopo45io300dfgbvcvji9045i34();
                                                                        }

                                                                        myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf = mhl.BookID;
                                                                        // The page number is stored on the book node before
                                                                        // dfsdfrwerwe is called with the same five values.
                                                                        myBook.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[l].dfg43dfg4534dfg = myPageNum;

                                                                        (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dfsdfrwerwe(mhl.LibID, mhl.TopCatID, mhl.SubCatID, mhl.BookID, myPageNum);
                                                                        break;
                                                                    }
                                                                }
                                                                break; // Done subbook
                                                            }
                                                        }
                                                        break; // Done subcat
                                                    }
                                                }
                                                break; // Done TopCat too
                                            }
                                        }

                                        if (Application.Current.MainWindow is SyleVia.mainWindow)
                                        {
                                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
                                            {
                                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                                                {
                                                    (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(myPageNum, false, true);

                                                    // The page size is read from the element at index
                                                    // slsooejgoemg of igosooerweoowg, taken right after
                                                    // upsdkoeorweosdjmsieg moved to the page.
                                                    int CurRenderIndex = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;

                                                    double PageWidth = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Width;
                                                    double PageHeight = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Height;
                                                    (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ShowSearchHighlight();

                                                    // If that element has no size yet, the first element
                                                    // tagged with a TagInfo for the current book and
                                                    // having a positive width and height supplies the
                                                    // size, after a layout pass and a second
                                                    // ShowSearchHighlight.
                                                    if (PageWidth == 0d || PageHeight == 0d)
                                                    {
                                                        for (int i = 0; i < (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count; i++)
                                                        {
                                                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Tag != null)
                                                            {
                                                                TagInfo myTg = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Tag as TagInfo;
                                                                if (myTg != null)
                                                                {
                                                                    if (myTg.BookID == (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d)
                                                                    {
                                                                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Width > 0)
                                                                        {
                                                                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Height > 0)
                                                                            {
                                                                                PageWidth = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Width;
                                                                                PageHeight = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Height;

                                                                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.UpdateLayout();
                                                                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ShowSearchHighlight();
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Show results
                                                    if (!mhl.IsNoteHighlight)
                                                    {
                                                        // For hits that are not note hits the canvas is
                                                        // shown, made hit-testable, raised to z-index 9999
                                                        // and sized to the page; a size still 0 leaves the
                                                        // canvas size as it was.
                                                        if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas != null)
                                                        {
                                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas.Visibility = Visibility.Visible;
                                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas.IsHitTestVisible = true;
                                                            Panel.SetZIndex((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas, 9999);
                                                            if (PageHeight > 0) { (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas.Height = PageHeight; }
                                                            if (PageWidth > 0) { (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas.Width = PageWidth; }
                                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.SearchHighlightCanvas.UpdateLayout();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Check here, if search note, then show the note only! 
                                if (Application.Current.MainWindow is SyleVia.mainWindow)
                                {
                                    // Runs only when allControls.fgdf8567546 equals the hit's
                                    // BookID; otherwise nothing more happens after the page has
                                    // been opened.
                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.fgdf8567546 == mhl.BookID)
                                    {
                                        myHighlight = mhl;
                                        // int.Parse cannot throw here because TryParse already
                                        // succeeded on the same PageNum above.
                                        if (mhl.IsNoteHighlight)
                                        {
                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(int.Parse(mhl.PageNum), false, true);
                                            int CurRenderIndex = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                                            double PageWidth = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Width;
                                            double PageHeight = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Height;

                                            // Same size fallback as above, without the extra
                                            // layout pass inside the loop; the layout pass and
                                            // highlight follow right after.
                                            if (PageWidth == 0d || PageHeight == 0d)
                                            {
                                                for (int i = 0; i < (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg.Count; i++)
                                                {
                                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Tag != null)
                                                    {
                                                        TagInfo myTg = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].Tag as TagInfo;
                                                        if (myTg != null)
                                                        {
                                                            if (myTg.BookID == (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d)
                                                            {
                                                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Width > 0)
                                                                {
                                                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Height > 0)
                                                                    {
                                                                        PageWidth = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Width;
                                                                        PageHeight = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[i].RenderSize.Height;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.UpdateLayout();
                                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ShowSearchHighlight();

                                            // Note hit on a page that is already laid out: the
                                            // zoom is set back to 100%, and the matching note is
                                            // opened and highlighted. If the note canvas has no
                                            // size yet, or the page is not laid out, the timer
                                            // retries instead.
                                            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.IsLoaded && PageWidth > 0 && PageHeight > 0)
                                            {

                                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.UpdateLayout();
                                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ShowSearchHighlight();

                                                // For good measure, set zoom back to fit to page
                                                (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1.0);

                                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null)
                                                {
                                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).myLeftToolBar != null) { (Application.Current.MainWindow as SyleVia.mainWindow).myLeftToolBar.UpdateDrawingAttributes(); }
                                                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.ActualWidth > 0 && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.ActualHeight > 0)
                                                    {
                                                        for (int i = 0; i < (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count; i++)
                                                        {
                                                            // Each child is read as a MyNote; the first one
                                                            // whose NoteID equals the hit's is opened and given
                                                            // the hit to highlight, and the loop stops.
                                                            if ((((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote).NoteID == mhl.NoteID))
                                                            {
                                                                (((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote)).ShowMyNote(true);
                                                                (((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote)).HighlightSearchResults(mhl);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            // The timer is created on demand and discarded (set
                                                            // to null) when it finishes. A new request while one
                                                            // is waiting reuses it, resets ct and replaces
                                                            // noteMhl, so only the latest note is opened.
                                                            if (ShowNoteTimer == null)
                                                            {
                                                                ShowNoteTimer = new System.Windows.Threading.DispatcherTimer();
                                                                ShowNoteTimer.Interval = TimeSpan.FromSeconds(0.2);
                                                                ShowNoteTimer.Tick += new EventHandler(ShowNoteTimer_Tick);
                                                            }

                                                            if (ShowNoteTimer != null)
                                                            {
                                                                this.noteMhl = mhl;
                                                                ct = 0;
                                                                ShowNoteTimer.IsEnabled = true;
                                                                ShowNoteTimer.Start();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (ShowNoteTimer == null)
                                                    {
                                                        ShowNoteTimer = new System.Windows.Threading.DispatcherTimer();
                                                        ShowNoteTimer.Interval = TimeSpan.FromSeconds(0.2);
                                                        ShowNoteTimer.Tick += new EventHandler(ShowNoteTimer_Tick);
                                                    }

                                                    if (ShowNoteTimer != null)
                                                    {
                                                        this.noteMhl = mhl;
                                                        ct = 0;
                                                        ShowNoteTimer.IsEnabled = true;
                                                        ShowNoteTimer.Start();
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        else // Highlight existing book!
                                        {
                                            UpdateHighlightDetail(mhl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tick counter for ShowNoteTimer, reset to 0 each time the timer is started.
        /// </summary>
        int ct = 0;

        /// <summary>
        /// Null whenever no note is waiting; ShowNoteTimer_Tick sets it back to null when it stops.
        /// </summary>
        System.Windows.Threading.DispatcherTimer ShowNoteTimer = null;

        /// <summary>
        /// The note hit waiting for its page to be laid out, read by ShowNoteTimer_Tick.
        /// </summary>
        MyHighlight noteMhl;
        
        /// <summary>
        /// Each 0.2 s tick, while dsfwsdrfr3432 is loaded, moves to the note's page and reads its
        /// size. Once both sides are positive the timer is stopped and dropped, then the page is
        /// laid out, the zoom is set to 1.0, and the note with the matching NoteID is opened and
        /// highlighted.
        /// </summary>
        void ShowNoteTimer_Tick(object sender, EventArgs e)
        {
            ct++;
            if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null)
            {
                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.IsLoaded)
                    {
                        (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(int.Parse(noteMhl.PageNum), false, true);
                        int CurRenderIndex = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;
                        double PageWidth = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Width;
                        double PageHeight = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[CurRenderIndex].RenderSize.Height;

                        if (PageWidth > 0 && PageHeight > 0)
                        {
                            if ((Application.Current.MainWindow as SyleVia.mainWindow).myLeftToolBar != null) { (Application.Current.MainWindow as SyleVia.mainWindow).myLeftToolBar.UpdateDrawingAttributes(); }

                            // The timer is stopped and detached before the work below, so an
                            // exception there cannot make it fire again.
                            if (ShowNoteTimer != null) { ShowNoteTimer.Stop(); ShowNoteTimer.IsEnabled = false; ShowNoteTimer.Tick -= new EventHandler(ShowNoteTimer_Tick); ShowNoteTimer = null; }


                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.UpdateLayout();
                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.ShowSearchHighlight();

                            // For good measure, set zoom back to fit to page
                            (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1.0);

                            if (noteMhl != null)
                            {
                                if ((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null)
                                {
                                    NoteCanvas MyNoteCV = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas;
                                    for (int i = 0; i < MyNoteCV.Children.Count; i++)
                                    {
                                        if ((((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote).NoteID == noteMhl.NoteID))
                                        {
                                            (((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote)).ShowMyNote(true);
                                            (((Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i] as MyNote)).HighlightSearchResults(noteMhl);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Ticks are counted whether or not the page was ready; after 100 the timer is stopped
            // even if the note never appeared.
            if (ct >= 100) // this is 20sec
            {
                if (ShowNoteTimer != null) { ShowNoteTimer.Stop(); ShowNoteTimer.IsEnabled = false; ShowNoteTimer.Tick -= new EventHandler(ShowNoteTimer_Tick); ShowNoteTimer = null; }
            }
        }

        /// <summary>
        /// Worker whose DoWork only posts DoHighlight to the dispatcher of dsfwsdrfr3432; created
        /// on first use by UpdateHighlightDetail.
        /// </summary>
        private BackgroundWorker UpdateHighlightDetailBackgroundWorker;
        /// <summary>
        /// For non-note hits on the book already open: packs the hit and dsfwsdrfr3432 into
        /// HighlightData and starts the worker. A call while the worker is busy is dropped.
        /// </summary>
        private void UpdateHighlightDetail(MyHighlight mhl)
        {
            try
            {
                if (UpdateHighlightDetailBackgroundWorker == null)
                {
                    UpdateHighlightDetailBackgroundWorker = new BackgroundWorker(); UpdateHighlightDetailBackgroundWorker.WorkerSupportsCancellation = true; UpdateHighlightDetailBackgroundWorker.DoWork += new DoWorkEventHandler(UpdateHighlightDetailBackgroundWorker_DoWork);
                }

                if (UpdateHighlightDetailBackgroundWorker != null)
                {
                    if (!UpdateHighlightDetailBackgroundWorker.IsBusy)
                    {
                        HighlightData hld = new HighlightData();
                        hld.mhl = mhl;
                        hld.bkc = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfwsdrfr3432;
                        UpdateHighlightDetailBackgroundWorker.RunWorkerAsync(hld);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Delegate shape for posting DoHighlight through Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void UpdateHighlightProgressDelegate(HighlightData hld);
        /// <summary>
        /// Runs on a thread-pool thread: rejects incomplete data and posts DoHighlight at Send
        /// priority; BeginInvoke does not wait for it.
        /// </summary>
        private void UpdateHighlightDetailBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            HighlightData hl = e.Argument as HighlightData;
            if (hl == null || hl.mhl == null || hl.bkc == null) { return; }
            System.Windows.Threading.Dispatcher disp = hl.bkc.Dispatcher;
            if (disp != null)
            {
                UpdateHighlightProgressDelegate UpH = new UpdateHighlightProgressDelegate(DoHighlight);
                disp.BeginInvoke(UpH, System.Windows.Threading.DispatcherPriority.Send, hl);
            }
        }

        /// <summary>
        /// Back on the UI thread, calls ShowSearchHighlight on the control stored in hld.bkc; the
        /// worker has already returned early when bkc was null.
        /// </summary>
        public void DoHighlight(HighlightData hld)
        {
            if (hld == null || hld.mhl == null) { return; }
            hld.bkc.ShowSearchHighlight();
        }

        /// <summary>
        /// Puts the link colour #06157B back when the pointer leaves an underlined link.
        /// </summary>
        void udl_MouseLeave(object sender, MouseEventArgs e)
        {
            BrushConverter bc = new BrushConverter();
            System.Windows.Media.Brush linkBrush = (System.Windows.Media.Brush)bc.ConvertFromString("#06157B");
            if (sender is Underline) { Underline udl = sender as Underline; if (udl != null) { udl.Foreground = linkBrush; } }
        }

        /// <summary>
        /// Shows the hover colour #0638FF only while the link still reports IsMouseOver.
        /// </summary>
        void udl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Underline)
            {
                if (sender is Underline)
                {
                    if ((sender as Underline) != null)
                    {
                        if ((sender as Underline).IsMouseOver)
                        {
                            BrushConverter bc = new BrushConverter();
                            System.Windows.Media.Brush hoverBrush = (System.Windows.Media.Brush)bc.ConvertFromString("#0638FF");
                            Underline udl = sender as Underline;
                            if (udl != null) { udl.Foreground = hoverBrush; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shades the list's "IgnoreBorder" grey #BDBDBD while the pointer is over it and white
        /// otherwise. FindChild walks the list's visual tree on every mouse move, and nothing
        /// happens if no such element exists.
        /// </summary>
        private void suggestionList_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Border IgnoreBorder = FindChild(suggestionList, "IgnoreBorder") as Border;
            BrushConverter bc = new BrushConverter();
            SolidColorBrush suggestionBkColor = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#BDBDBD");
            suggestionBkColor.Freeze();
            
            if (IgnoreBorder != null)
            {
                if (IgnoreBorder.IsMouseOver)
                { IgnoreBorder.Background = suggestionBkColor;  }
                else
                { IgnoreBorder.Background = Brushes.White; }
            }
        }

        /// <summary>
        /// The "IgnoreSeperate" and "IgnoreBorder" elements are made visible only when the word at
        /// the caret has a spelling error when the list loads; nothing here collapses them again.
        /// </summary>
        void suggestionList_Loaded(object sender, RoutedEventArgs e)
        {
            Border IgnoreBorder = FindChild(suggestionList, "IgnoreBorder") as Border;
            Rectangle IgnoreSeperate = FindChild(suggestionList, "IgnoreSeperate") as Rectangle;
            if (IgnoreBorder != null && IgnoreSeperate != null && GetSpellingError() != null)
            {
                IgnoreSeperate.Visibility = Visibility.Visible; IgnoreBorder.Visibility = Visibility.Visible; 
            }
        }

        /// <summary>
        /// A double-click opens suggestions for the word under the caret and preselects the first
        /// entry, so a later click applies something.
        /// </summary>
        void NoteTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TryToShowSuggestions();
            if (AreSuggestionsVisible)
                suggestionList.SelectedIndex = 0;
        }

        /// <summary>
        /// Mouse up over "IgnoreBorder" adds the misspelled word to the shared ignore list, calls
        /// kksk3ijdsij9034893jijfij3242 if the word was new, ignores all its errors and closes the
        /// list; anywhere else in the list the selected suggestion is applied.
        /// </summary>
        void suggestionList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Border IgnoreBorder = FindChild(suggestionList, "IgnoreBorder") as Border;
            if (IgnoreBorder != null && IgnoreBorder.IsMouseOver)
            {
                GetCurrentWord();
                // The word comes from the spelling error at the character nearest the caret;
                // "helo" with the caret at 4 uses index 3, and the error covering it gives start 0
                // and length 4.
                int start = GetSpellingErrorStart(FindClosestCharacterInCurrentWord());
                int len = GetSpellingErrorLength(start);
                string word = Text.Substring(start, len);
                // Ignore what ever is in that box by adding to ignore list
                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdf3jjijsdfik3s.Contains(word))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdf3jjijsdfik3s.Add(word);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.kksk3ijdsij9034893jijfij3242();
                }

                // IgnoreAll hides every occurrence of the word's error in this box; the ignore
                // list keeps it ignored later through NoteTextBox_PreviewKeyDown.
                GetSpellingError().IgnoreAll();
                HideSuggestions();
            }
            else
            {
                ApplySelectedSuggestion();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Gets a value indicating whether suggestions are visible.
        /// </summary>
        public bool AreSuggestionsVisible
        {
            // Read by every show and hide path before acting, so repeated calls do nothing.
            get { return areSuggestionsVisible; }
        }

        /// <summary>
        /// Gets the SpellingError for the current word or null if there is no SpellingError.
        /// </summary>
        public SpellingError GetSpellingError()
        {
            // Uses the character just before the caret when the caret follows a non-space, so a
            // caret at the end of "helo" still finds its error; an index below 0 gives null.
            int index = FindClosestCharacterInCurrentWord();
            if (index < 0)
                return null;
            else
                return base.GetSpellingError(index);
        }

        /// <summary>
        /// Clears ItemsSource so the next show rebuilds the list, removes the adorner if an adorner
        /// layer exists, and returns focus to the text box; nothing happens when suggestions are
        /// already hidden.
        /// </summary>
        public void HideSuggestions()
        {
            if (AreSuggestionsVisible == false)
                return;

            suggestionList.ItemsSource = null;

            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);
            if (aLayer != null)
                aLayer.Remove(adorner);

            this.Focus();

            areSuggestionsVisible = false;
        }

        /// <summary>
        /// Gets a value indicating whether the spelling of the current word is wrong.
        /// </summary>
        public bool IsCurrentWordMisspelled
        {
            // True exactly when GetSpellingError finds an error at the character nearest the
            // caret.
            get { return GetSpellingError() != null; }
        }

        /// <summary>
        /// Shows nothing for a correctly spelled word. With no ItemsSource it goes through
        /// TryToShowSuggestions, which fills the list and calls back here; the second pass finds
        /// ItemsSource set, so the recursion stops after one round.
        /// </summary>
        public void ShowSuggestions()
        {
            // If suggestions are already visible or if the input is not misspelled, then don't bother.
            if (AreSuggestionsVisible || IsCurrentWordMisspelled == false)
                return;

            // This path is taken when ShowSuggestions is called directly; the list is only filled
            // by TryToShowSuggestions.
            if (suggestionList.ItemsSource == null)
            {
                TryToShowSuggestions();
                return;
            }

            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);

            // If AdornerLayer is not available, then just return.
            if (aLayer == null)
                return;

            // Make sure the spell checker is positioned correctly and
            // then add it to the adorner layer.
            int spellingErrorStartPos = FindBeginningOfCurrentWord();
            // Places the list at the left edge of the word's first character and 2 units below its
            // bottom; a character rectangle from (30, 4) to (38, 20) puts it at (30, 22). The
            // offset is not updated later, which is why a size change closes the list.
            Rect spellingErrorRect = GetRectFromCharacterIndex(spellingErrorStartPos);
            adorner.SetOffsets(spellingErrorRect.Left, spellingErrorRect.Bottom + 2);
            aLayer.Add(adorner);

            // Measuring at unbounded size and arranging at the desired size gives the list its
            // natural size before it is flagged visible.
            suggestionList.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            suggestionList.Arrange(new Rect(suggestionList.DesiredSize));

            areSuggestionsVisible = true;
        }

        /// <summary>
        /// A press on the box itself closes open suggestions after the base handling has run.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // If the user clicked on some neutral area
            // hide the suggestions.
            if (AreSuggestionsVisible)
                HideSuggestions();
        }

        /// <summary>
        /// While the list is open any key closes it and is marked handled without calling the base
        /// method, so the instance PreviewKeyDown handler added in the constructor does not receive
        /// that key.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (AreSuggestionsVisible)
            {
                HideSuggestions(); e.Handled = true;
                return;
            }

            base.OnPreviewKeyDown(e);

            // As the user types along, look to see if
            // the current word is misspelled.
            if (AreSuggestionsVisible)
            {
                // Something change, lets hide suggestions if any was being displayed.
                HideSuggestions();
            }
        }

        /// <summary>
        /// The adorner's offset was computed when it opened, so any size change closes the list.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // If the size of the textbox changes, this is probably
            // a good indication we need to hide suggestions. 
            if (AreSuggestionsVisible)
                HideSuggestions();
        }

        /// <summary>
        /// While the list is open, editing closes it only once the word at the caret is no longer
        /// misspelled.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (AreSuggestionsVisible)
                AttemptToHideSuggestions();
        }

        /// <summary>
        /// Keyboard focus leaving the list closes it, and HideSuggestions then puts focus back on
        /// the text box.
        /// </summary>
        private void suggestionList_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool hasKeyboardFocus = (bool)e.NewValue;
            if (hasKeyboardFocus == false)
                HideSuggestions();
        }

        /// <summary>
        /// Once the list has generated its containers while shown, the first item takes keyboard
        /// focus, which moves focus into the list; focus leaving it later triggers the handler
        /// above.
        /// </summary>
        private void suggestionList_ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (AreSuggestionsVisible && suggestionList.ItemContainerGenerator.Status ==
                System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                // First item will always be what we will probably want to highlight
                // so set focus to that by default.
                ListBoxItem item = suggestionList.ItemContainerGenerator.ContainerFromIndex(0) as ListBoxItem;
                if (item != null)
                    item.Focus();
            }
        }

        /// <summary>
        /// Escape closes the list only when an item is selected; with no selection the handler
        /// returns before checking the key.
        /// </summary>
        private void suggestionList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (suggestionList.SelectedIndex <  0 )
                return;

            if (e.Key == Key.Escape)
            {
                HideSuggestions();
            }
        }

        /// <summary>
        /// Writes the selected suggestion over the misspelled word with SpellingError.Correct,
        /// moves the caret to the end of the current word and closes the list. It does nothing
        /// while hidden, with no selection, or while only the placeholder is shown.
        /// </summary>
        private void ApplySelectedSuggestion()
        {
            if (AreSuggestionsVisible == false || suggestionList.SelectedIndex < 0 || IsThereSuggestion == false)
                return;

            SpellingError error = GetSpellingError();
            if (error != null)
            {
                string suggestion = suggestionList.SelectedItem as string;
                error.Correct(suggestion);
                CaretIndex = FindEndOfCurrentWord();
                this.Focus();
            }

            HideSuggestions();
        }

        /// <summary>
        /// Fills the list from the error's suggestions; with none it shows the single
        /// NoSpellingSuggestion entry and sets IsThereSuggestion false, then calls ShowSuggestions.
        /// </summary>
        private void TryToShowSuggestions()
        {
            if (AreSuggestionsVisible)
                return;

            SpellingError error = GetSpellingError();
            if (error == null)
                return;

            suggestionList.ItemsSource = error.Suggestions;

            IsThereSuggestion = true;
            // Items reflects the new ItemsSource, so an empty suggestion sequence gives a count of
            // 0 here.
            if (suggestionList.Items.Count == 0)
            {
                suggestionList.ItemsSource = new string[] { SyleVia.Resources.Languages.Strings.NoSpellingSuggestion };
                IsThereSuggestion = false; 
            }
            else
            {
                if (suggestionList.IsEnabled == false)
                {
                    suggestionList.IsEnabled = true;
                }
            }

            ShowSuggestions();
        }

        /// <summary>
        /// Used on text changes: hides only when the word at the caret is no longer misspelled.
        /// </summary>
        private void AttemptToHideSuggestions()
        {
            if (AreSuggestionsVisible == false)
                return;

            if (IsCurrentWordMisspelled == false)
                HideSuggestions();
        }

        /// <summary>
        /// Moves left from the caret until the previous character is whitespace or punctuation;
        /// "foo bar" with the caret at 7 gives 4, and a caret at 0 gives 0. An apostrophe counts as
        /// punctuation, so "don't" is split at it.
        /// </summary>
        private int FindBeginningOfCurrentWord()
        {
            if (Text == null)
                return -1;

            int index = CaretIndex;

            for (; index > 0; index--)
            {
                char ch = Text[index - 1];
                if (char.IsWhiteSpace(ch) || char.IsPunctuation(ch))
                    break;
            }

            return index;
        }

        /// <summary>
        /// Steps back one character when the caret follows a non-space: "helo " with the caret at 4
        /// gives 3, while the caret at 5, after the space, stays 5.
        /// </summary>
        private int FindClosestCharacterInCurrentWord()
        {
            if (Text == null)
                return -1;

            int index = CaretIndex;
            // In case we are at the end of the word,
            // this way we can properly find the word
            if (index > 0 && !char.IsWhiteSpace(Text[index - 1]))
                index--;

            return index;
        }

        /// <summary>
        /// Returns the text between FindBeginningOfCurrentWord and FindEndOfCurrentWord; "foo bar"
        /// with the caret at 5 gives 4 to 7, "bar". Both bounds stop at whitespace, so the word
        /// contains none.
        /// </summary>
        private string GetCurrentWord()
        {
            int indexStart = FindBeginningOfCurrentWord();
            int indexEnd = FindEndOfCurrentWord();
            int length = indexEnd - indexStart;
            string word = Text.Substring(indexStart, length);
            word.Trim();
            return word;
        }

        /// <summary>
        /// Moves right from the caret to the first whitespace or punctuation, or to the end; "foo
        /// bar," with the caret at 5 gives 7.
        /// </summary>
        private int FindEndOfCurrentWord()
        {
            if (Text == null)
                return -1;

            int index = CaretIndex;

            for (; index < Text.Length; index++)
            {
                char ch = Text[index];
                if (char.IsWhiteSpace(ch) || char.IsPunctuation(ch))
                    break;
            }

            return index;
        }

        /// <summary>
        /// Runs only when Dispose() was not called, because Dispose suppresses finalization.
        /// </summary>
        ~SearchTextBox()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes both workers whether or not disposing is true, and can be called more than
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (DoSearchBackgroundWorker != null) { DoSearchBackgroundWorker.Dispose(); }
            if (UpdateHighlightDetailBackgroundWorker != null) { UpdateHighlightDetailBackgroundWorker.Dispose(); }
        }

        /// <summary>
        /// Disposes the workers and suppresses the finalizer so cleanup does not run twice.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        // Summary:
        //     The System.Windows.Style of the System.Windows.Controls.ListBox
        //     within the suggestion adorner. This is a dependency property.
        public Style SuggestionListBoxStyle
        {
            // Reads and writes SuggestionListBoxStyleProperty; a change reaches the list through
            // OnSuggestionListBoxStyleChanged.
            get { return (Style)GetValue(SuggestionListBoxStyleProperty); }
            set { SetValue(SuggestionListBoxStyleProperty, value); }
        }

        /// <summary>
        /// Applies the new Style to the private list; a null value clears its explicitly set style.
        /// </summary>
        private static void OnSuggestionListBoxStyleChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs
          e)
        {
            (depObj as SearchTextBox).suggestionList.Style =
              e.NewValue as Style;
        }

        
        /// <summary>
        /// Collapse repeated spaces and turn line breaks into spaces
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public string RemoveSpace(string txt)
        {
            // Null, empty and whitespace-only input return null, not an empty string, so callers
            // test the result before building a Run.
            if (txt == null || string.IsNullOrEmpty(txt) || string.IsNullOrWhiteSpace(txt)) { return null; }

            if (txt != null)
            {                
                // Runs of spaces collapse to one, each CR or LF becomes one space (so CRLF gives
                // two), a space right after a line break is dropped, and other control characters
                // such as tab are kept. "a  b\r\nc" becomes "a b  c" and "a\n b" becomes "a b".
                char[] charArr = new char[txt.Length];
                char[] txtar = txt.ToArray();
                bool WasLastSpace = false;

                int count = 0;
                for (int i = 0; i < txtar.Length; i++)
                {
                    // CR and LF are control characters, so they are handled in this branch and
                    // always add a space, even right after another space.
                    if (char.IsControl(txtar[i]))
                    {
                        if (txtar[i] == '\r' || txtar[i] == '\n')
                        {
                            // add one space
                            charArr[count++] = ' ';
                            WasLastSpace = true;
                        }
                        else
                        {
                            charArr[count++] = txtar[i];
                            WasLastSpace = false;
                        }
                    }
                    else if (txtar[i] == ' ')
                    {
                        // WasLastSpace is set by a space or a line break, so only the first space
                        // of a run is written.
                        if (!WasLastSpace)
                        {
                            charArr[count++] = txtar[i];
                        }
                        WasLastSpace = true;
                    }
                    else if (txtar[i] == '\r' || txtar[i] == '\n')
                    {
                        charArr[count++] = ' ';
                        WasLastSpace = true;
                    }
                    else
                    {
                        charArr[count++] = txtar[i];
                        WasLastSpace = false;
                    }
                }
                
                // Each input character adds at most one output character, so count never exceeds
                // the input length and the buffer holds exactly the written part.
                char[] buffer = new char[count];
                for (int i = 0; i < count; i++)
                {
                    buffer[i] = charArr[i];
                }

                return new string(buffer);                
            }
            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search below reference for the first FrameworkElement with the
        /// given Name; reference itself is not tested, and null comes back when nothing matches,
        /// for example before the list's template has been applied.
        /// </summary>
        public FrameworkElement FindChild(FrameworkElement reference, string childName)
        {
            FrameworkElement child = null;
            if (reference != null)
            {
                int childrenNumber = VisualTreeHelper.GetChildrenCount(reference);

                for (int i = 0; i < childrenNumber; i++)
                {
                    FrameworkElement subReference = VisualTreeHelper.GetChild(reference, i) as FrameworkElement;

                    if (subReference != null)
                    {
                        // A child's name is tested before its own subtree, so a match nearer the
                        // top of the current branch wins.
                        if (subReference.Name == childName)
                        { return subReference; }
                    }

                    // Recursion into each child; the first non-null result ends the search at
                    // every level.
                    if (subReference != null)
                    { child = FindChild(subReference, childName); }

                    if (child != null) { return child; }
                }
            }
            return child;
        }
    }
}
