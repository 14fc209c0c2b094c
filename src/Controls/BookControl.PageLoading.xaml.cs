/*
 * Fills a fixed set of page image slots (igosooerweoowg) around the current page
 * ew4r324dsfsd.dfg43dfg4534dfg, doing one step of work per timer tick; the slot at index
 * slsooejgoemg holds that current page. UpdateImageFirstTimer_Tick first backs off while another
 * timer, the license window, another panel's timer, a mouse button, a navigation key or recent
 * mouse movement is active, and then does its work while holding a shared lock. An empty slot, a
 * slot with an unknown Tag or a slot tagged Tiny is upgraded to a Big image first. On the second
 * counted pass the current slot is reloaded, brought to the front and the notes are refreshed. On
 * the other passes at most one far page is freed and at most one nearby page is loaded, biased by
 * CurrentDirection, and after eleven counted passes the timer stops itself.
 */
using SyleVia.BookData;
using SyleVia.Zoom;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        #region UpdateImageFirstTimer_Tick
        /// <summary>
        /// Runs on each tick of UpdateImageFirstTimer and does at most one unit of loading work.
        /// IsEnteredUpdateImagFirstTimer blocks re-entry while a tick is in progress.
        /// TimerEntryCounter counts the passes that reach the page-filling stage and decides both
        /// when to recenter (value 2) and when to stop (11 or more).
        /// </summary>
        void UpdateImageFirstTimer_Tick(object sender, EventArgs e)
        {
            // A tick that arrives while an earlier one is still inside the work below returns at
            // once. The flag is set inside the lock and cleared on the exit paths after it.
            if (IsEnteredUpdateImagFirstTimer == true)
            {
                return;
            }
            // While UpdateCurrentImageTimer is running, this timer yields to it and tries again on
            // a later tick.
            if (UpdateCurrentImageTimer is { IsEnabled: true })
            {
                return;
            }
            // No pages are loaded while the license window reports itself open.
            if (ValidateLicenseWindow.IsValidWindowOpen == true)
            {
                return;
            }
            // With no slots there is nothing to fill or hide, so the tick ends before any other
            // state is read.
            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
            {
                return;
            }
            // When the main window and its control collection exist, any listed panel whose
            // IsTimerWorking is true makes this tick return without doing any work; the next tick
            // checks again.
            if (((Application.Current.MainWindow as mainWindow) != null
                        && ((Application.Current.MainWindow as mainWindow).allControls != null)) == true)
            {
                if (((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                    && ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking
                    == true))
                {
                    return;
                }
                if (((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null)
                    && ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking
                    == true))
                {
                    return;
                }
                if (((Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null)
                    && ((Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking
                    == true))
                {
                    return;
                }
                if (((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                    && ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking
                    == true))
                {
                    return;
                }
                if (((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                    && ((Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking == true))
                {
                    return;
                }
                if (((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    && ((Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking == true))
                {
                    return;
                }
            }
            // CurrentDirection is taken from df45324654rdfgddfgd only when its BookID matches the
            // open book's dsf3r3d; otherwise the previous direction is kept. The direction later
            // selects which branch frees and loads neighbour pages.
            if (df45324654rdfgddfgd != null
                && ew4r324dsfsd != null
                && ew4r324dsfsd.gfhgf5645654fghgf != null
                && df45324654rdfgddfgd.BookID == ew4r324dsfsd.dsf3r3d)
            {
                CurrentDirection = df45324654rdfgddfgd.direction;
            }

            // Everything up to the closing brace runs while holding this lock object, so any other
            // code that locks the same object waits until the slot changes in this tick are
            // finished.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                IsEnteredUpdateImagFirstTimer = true;
                #region CheckStop
                // Stops the timer once the counter has reached 11, or as soon as the control is
                // hidden or disabled, the book state or its gfhgf5645654fghgf is missing, or
                // dfgd43vcbv65435fg34 is false. The counter is reset to 0 here, so a restarted
                // timer begins a fresh series of passes.
                if (TimerEntryCounter >= 11 || (IsVisible == false
                  || IsEnabled == false || ew4r324dsfsd == null
                  || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dfgd43vcbv65435fg34 == false))
                {
                    if (UpdateImageFirstTimer != null)
                    {
                        TimerEntryCounter = 0;
                        UpdateImageFirstTimer.Stop();
                        UpdateImageFirstTimer.IsEnabled = false;
                    }
                    IsEnteredUpdateImagFirstTimer = false;
                    return;
                }
                #endregion

                #region MouseCheck
                // While the pointer is over the page-number digits in the zoom control's template,
                // loading is postponed. If FindName finds no such part it returns null, and this
                // check is skipped.
                if (myZoom != null)
                {
                    PageNumberDigitsControl lgog = null;
                    lgog =
                    myZoom.Template.FindName("PART_PageNumberDigitsControl",
                    myZoom) as PageNumberDigitsControl;
                    if (lgog != null && lgog.IsMouseOver == true)
                    {
                        IsEnteredUpdateImagFirstTimer = false;
                        return;
                    }
                }
                // Any pressed mouse button postpones the work to a later tick, so images are not
                // swapped in the middle of a click or drag.
                if (Mouse.LeftButton == MouseButtonState.Pressed ||
                    Mouse.RightButton == MouseButtonState.Pressed ||
                    Mouse.MiddleButton == MouseButtonState.Pressed)
                {
                    IsEnteredUpdateImagFirstTimer = false;
                    return;
                }
                // Holding an arrow key, Page Up or Page Down also postpones loading; Key.Next and
                // Key.Prior are the Page Down and Page Up keys.
                if (Keyboard.IsKeyDown(Key.Up) ||
                    Keyboard.IsKeyDown(Key.Down) ||
                    Keyboard.IsKeyDown(Key.Left) ||
                    Keyboard.IsKeyDown(Key.Right) ||
                    Keyboard.IsKeyDown(Key.Next) ||
                    Keyboard.IsKeyDown(Key.Prior))
                {
                    IsEnteredUpdateImagFirstTimer = false;
                    return;
                }
                // Requires at least 0.2 seconds (2,000,000 ticks of 100 ns) since RecentMouseTick.
                // A negative difference, where RecentMouseTick is later than DateTime.Now, also
                // counts as too recent. Example: a mouse tick 1,500,000 ticks (0.15 s) ago skips
                // this tick, while one 2,500,000 ticks (0.25 s) ago lets it go on.
                DateTime Now = DateTime.Now;
                long CurentTicks = Now.Ticks;
                if (CurentTicks - RecentMouseTick < 0 || TimeSpan.FromTicks(CurentTicks - RecentMouseTick).TotalSeconds < 0.2)
                {
                    IsEnteredUpdateImagFirstTimer = false;
                    return;
                }
                #endregion

                if (igosooerweoowg == null || igosooerweoowg.Count == 0)
                {
                    return;
                }
                // First priority goes to the current slot. If it has no image, has a Tag that is
                // not a TagInfo, or holds a Tiny image, it is replaced by a full page image and
                // the tick ends here without adding to TimerEntryCounter.
                if (igosooerweoowg[slsooejgoemg].Source is null ||
                    igosooerweoowg[slsooejgoemg].Tag is not TagInfo
                   ||
                   (igosooerweoowg[slsooejgoemg].Tag is TagInfo tif1 && tif1.imgType == ImageType.Tiny))
                {

                    // Releases the old bitmap: it is frozen when possible, then Source and Tag are
                    // cleared and the layout is refreshed before the new image is built.
                    if (igosooerweoowg[slsooejgoemg].Source != null &&
                        igosooerweoowg[slsooejgoemg].Source is BitmapImage bind1)
                    {
                        if (bind1.CanFreeze)
                        {
                            bind1.Freeze();
                        }
                        igosooerweoowg[slsooejgoemg].Source = null;
                        igosooerweoowg[slsooejgoemg].Tag = null;
                        igosooerweoowg[slsooejgoemg].InvalidateArrange();
                        igosooerweoowg[slsooejgoemg].UpdateLayout();
                    }
                    sdfjmsi3io2jijdkfjds bogi = null;
                    if (bogi == null)
                    {
                        // Fetches the current page's data; its sdfsd34235fgrs33 holds the encoded
                        // image bytes decoded below. A null result or null bytes leaves the slot
                        // empty, and the Tiny check then retries on the next tick.
                        bogi = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(
                        ew4r324dsfsd.dfg43dfg4534dfg,
                        true, true, false, false, false, false, false);
                    }
                    if (bogi != null
                       && bogi.sdfsd34235fgrs33 != null)
                    {
                        // BitmapCacheOption.OnLoad makes EndInit read the whole stream, so the
                        // MemoryStream can be disposed at the end of this using block while the
                        // bitmap stays usable. CreateOptions None asks for no delayed creation, so
                        // decoding happens inside EndInit.
                        using (MemoryStream ms =
                            new MemoryStream(bogi.sdfsd34235fgrs33))
                        {
                            BitmapImage bi = new BitmapImage();
                            bi.BeginInit();
                            bi.CacheOption = BitmapCacheOption.OnLoad;
                            bi.CreateOptions = BitmapCreateOptions.None;
                            bi.StreamSource = ms;
                            bi.EndInit();
                            if (bi != null)
                            {
                                // After the bitmap is assigned, the byte array is dropped and the
                                // bitmap is frozen; a frozen bitmap cannot be changed afterwards.
                                igosooerweoowg[slsooejgoemg].Source = bi;
                                if (bogi != null)
                                {
                                    bogi.sdfsd34235fgrs33 = null;
                                }
                                bogi = null;
                                if (bi != null)
                                {
                                    bi.StreamSource = null;
                                }
                                if (bi.CanFreeze)
                                {
                                    bi.Freeze();
                                }
                            }
                        }
                    }
                    // Only a slot that actually received an image is tagged Big, which stops the
                    // Tiny branch from running for it on later ticks. The two flags on
                    // ew4r324dsfsd are then cleared and any pending search highlight is drawn over
                    // the new page.
                    if (igosooerweoowg[slsooejgoemg].Source != null)
                    {
                        igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, ew4r324dsfsd.dfg43dfg4534dfg, ImageType.Big);
                        if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            ew4r324dsfsd.dfg435fdgdf43 = false;
                            ew4r324dsfsd.dgf43543fdgfdf = false;
                            ShowPendingSearchHighlight();
                        }
                    }
                    IsEnteredUpdateImagFirstTimer = false;
                    return;
                }
                // Counted passes happen only while the control is visible and enabled, the book
                // state is loaded, dfgd43vcbv65435fg34 is true and fdgfds4536437564gfdfg433 is
                // false. Otherwise the tick goes straight to the final hiding loop without
                // counting.
                if (IsVisible == true
                    && IsEnabled == true
                    && ew4r324dsfsd != null
                    && ew4r324dsfsd.dfgd43vcbv65435fg34 == true
                    && ew4r324dsfsd.gfhgf5645654fghgf != null
                    && ew4r324dsfsd.fdgfds4536437564gfdfg433 == false)
                {
                    // Example: starting from 0, the first counted pass raises the counter to 1 and
                    // loads a neighbour page, and the next raises it to 2 and runs this
                    // recentering block. Later passes go back to loading neighbours until the
                    // counter reaches 11 and the stop check above ends the timer.
                    TimerEntryCounter++;
                    if (TimerEntryCounter == 2)
                    {
                        #region ViewCenter
                        // Clears the current slot in the same way as the Tiny case before it is
                        // reloaded.
                        if (igosooerweoowg[slsooejgoemg].Source != null &&
                      igosooerweoowg[slsooejgoemg].Source is BitmapImage bind1)
                        {
                            if (bind1.CanFreeze)
                            {
                                bind1.Freeze();
                            }
                            igosooerweoowg[slsooejgoemg].Source = null;
                            igosooerweoowg[slsooejgoemg].Tag = null;
                            igosooerweoowg[slsooejgoemg].InvalidateArrange();
                            igosooerweoowg[slsooejgoemg].UpdateLayout();
                        }
                        sdfjmsi3io2jijdkfjds bogi = null;
                        if (bogi == null
                            && ew4r324dsfsd != null
                            && ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            // Unlike the Tiny case, the current page is fetched with
                            // asdfhji932894jksdfj9293jdfjsj32uhuihdf, which takes only the page
                            // number.
                            bogi = ew4r324dsfsd.asdfhji932894jksdfj9293jdfjsj32uhuihdf(
                            ew4r324dsfsd.dfg43dfg4534dfg);
                        }
                        if (bogi != null
                                && bogi.sdfsd34235fgrs33 != null)
                        {
                            using (MemoryStream ms =
                                new MemoryStream(bogi.sdfsd34235fgrs33))
                            {
                                BitmapImage bi = new BitmapImage();
                                bi.BeginInit();
                                bi.CacheOption = BitmapCacheOption.OnLoad;
                                bi.CreateOptions = BitmapCreateOptions.None;
                                bi.StreamSource = ms;
                                bi.EndInit();
                                if (bi != null)
                                {
                                    igosooerweoowg[slsooejgoemg].Source = bi;
                                    if (bogi != null)
                                    {
                                        bogi.sdfsd34235fgrs33 = null;
                                    }
                                    bogi = null;
                                    if (bi != null)
                                    {
                                        bi.StreamSource = null;
                                    }
                                    if (bi.CanFreeze)
                                    {
                                        bi.Freeze();
                                    }
                                }
                            }
                        }
                        // The reloaded slot is tagged Big, made visible and raised to ZIndex 9999,
                        // and every other slot is hidden, so after recentering only the current
                        // page is shown.
                        if (igosooerweoowg[slsooejgoemg].Source != null)
                        {
                            igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, ew4r324dsfsd.dfg43dfg4534dfg, ImageType.Big);
                            igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                            igosooerweoowg[slsooejgoemg].SetValue(Panel.ZIndexProperty,
              9999);
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                if (i != slsooejgoemg)
                                {
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                }
                            }
                            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                            {
                                ew4r324dsfsd.dfg435fdgdf43 = false;
                                ew4r324dsfsd.dgf43543fdgfdf = false;
                                ShowPendingSearchHighlight();
                            }
                        }
                        IsEnteredUpdateImagFirstTimer = false;
                        #endregion

                        // Notes are refreshed only when the main window has a note view. With
                        // ghtry456gd4339878656fv5 false, the book object's
                        // safdju932894sduf8u382usdfds is called.
                        if (((Application.Current.MainWindow as mainWindow).MyNoteViewControl != null))
                        {
                            if (IsVisible == true
                     && ew4r324dsfsd != null
                     && ew4r324dsfsd.dfgd43vcbv65435fg34 == true
                     && ew4r324dsfsd.gfhgf5645654fghgf != null
                     && ew4r324dsfsd.ghtry456gd4339878656fv5 == false)
                            {
                                ew4r324dsfsd.safdju932894sduf8u382usdfds();
                            }
                            // With ghtry456gd4339878656fv5 true and a non-empty dfgrd534543, those
                            // entries are passed to CreateMyNotes together with the book's
                            // dsf3r3d.
                            if (IsVisible == true
                     && ew4r324dsfsd != null
                     && ew4r324dsfsd.dfgd43vcbv65435fg34 == true
                     && ew4r324dsfsd.gfhgf5645654fghgf != null
                     && ew4r324dsfsd.ghtry456gd4339878656fv5 == true
                     && ew4r324dsfsd.dfgrd534543 != null
                     && ew4r324dsfsd.dfgrd534543.Count > 0)
                            {
                                (Application.Current.MainWindow as mainWindow).
                MyNoteViewControl.CreateMyNotes(
               ew4r324dsfsd.dsf3r3d, ew4r324dsfsd.dfgrd534543);
                            }
                        }
                        // The recentering pass ends after ldfdsaovueronote; it loads no neighbour
                        // page and skips the final hiding loop below.
                        ldfdsaovueronote();
                        return;
                    }
                    #region LoadOtherPages
                    // On neighbour-loading passes, ldfdsaovueronote runs before any slot is freed
                    // or filled.
                    ldfdsaovueronote();
                    // Moving toward higher page numbers, pages ahead are kept while fewer than 7
                    // pages away, and pages behind only while at most 2 pages away.
                    if (CurrentDirection == Direction.IncreasePageNum)
                    {
                        // Scans slots from index 0 and stops at the first slot with no Tag, so
                        // tagged slots after a gap are not examined. At most one slot is freed per
                        // pass, and the current slot is never freed.
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i] == null || igosooerweoowg[i]
                        .Tag == null)
                            {
                                break;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                         && igosooerweoowg[i].Tag is TagInfo)
                            {
                                // Example with current page 10: a slot on page 17 (distance 7) is
                                // freed and one on page 16 is kept; a slot on page 7 (distance 3)
                                // is freed and one on page 8 is kept.
                                if (i != slsooejgoemg && (igosooerweoowg[i].Tag as
                            TagInfo).PageNum > ew4r324dsfsd.dfg43dfg4534dfg
                             &&
                             Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum
                              - ew4r324dsfsd.dfg43dfg4534dfg) >= 7)
                                {
                                    igosooerweoowg[i].Source = null;
                                    igosooerweoowg[i].Tag = null;
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                    igosooerweoowg[i].InvalidateArrange();
                                    igosooerweoowg[i].UpdateLayout();

                                    break;
                                }
                                if (i != slsooejgoemg && (igosooerweoowg[i].Tag as
                                    TagInfo).PageNum < ew4r324dsfsd.dfg43dfg4534dfg
                                     &&
                                     Math.Abs(ew4r324dsfsd.dfg43dfg4534dfg - (igosooerweoowg[i].Tag as TagInfo).PageNum)
                                      > 2)
                                {
                                    igosooerweoowg[i].Source = null;
                                    igosooerweoowg[i].Tag = null;
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                    igosooerweoowg[i].InvalidateArrange();
                                    igosooerweoowg[i].UpdateLayout();
                                    break;
                                }
                            }
                        }
                        // PagesInBook gathers the distinct page numbers held by tagged slots. The
                        // flag becomes true when any slot lacks a Source or a Tag, which means a
                        // slot is free for a new page.
                        List<int> PagesInBook = new List<int>();
                        bool IsSomeImageControlNeedsUpdate = false;
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                            {
                                IsSomeImageControlNeedsUpdate = true;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                            && igosooerweoowg[i].Tag is TagInfo && !PagesInBook.Contains(
                         (igosooerweoowg[i].Tag as TagInfo).PageNum))
                            {
                                PagesInBook.Add(
                                (igosooerweoowg[i].Tag as TagInfo).PageNum);
                            }
                        }
                        // When every slot is full but the two direct neighbours are not both
                        // loaded, one slot holding a page other than the current page, PrevNum or
                        // NextNum is emptied, so that a page can be loaded into it on this pass.
                        if (IsSomeImageControlNeedsUpdate == false)
                        {
                            // PrevNum is clamped to 1 and NextNum to dfg435dfg345dfg43. Example
                            // with dfg435dfg345dfg43 = 200: current page 1 gives PrevNum 1 and
                            // NextNum 2, and current page 200 gives PrevNum 199 and NextNum 200.
                            int PrevNum = Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 1);
                            int NextNum = Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 1);
                            if (!(PagesInBook.Contains(PrevNum) && PagesInBook.Contains(NextNum)))
                            {
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                                    {
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                    // The first qualifying slot is emptied and its page is removed
                                    // from PagesInBook, so the loading loop below can choose that
                                    // page again if it falls in range.
                                    if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                              && igosooerweoowg[i].Tag is TagInfo
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              ew4r324dsfsd.dfg43dfg4534dfg
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (PrevNum)
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (NextNum))
                                    {
                                        if (PagesInBook.Contains((igosooerweoowg[i].Tag as TagInfo).PageNum))
                                        {
                                            PagesInBook.Remove((igosooerweoowg[i].Tag as TagInfo).PageNum);
                                        }
                                        igosooerweoowg[i].Tag = null;
                                        igosooerweoowg[i].Source = null;
                                        igosooerweoowg[i].Visibility = Visibility.Hidden;
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Scans upward from the current page and loads the first page not already
                        // held, no more than 7 pages ahead and not past dfg435dfg345dfg43.
                        // Example: with current page 10 and slots holding 10, 11 and 12, page 13
                        // is loaded.
                        if (IsSomeImageControlNeedsUpdate == true)
                        {
                            for (int PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                             PageNum <= ew4r324dsfsd.dfg435dfg345dfg43; PageNum++)
                            {
                                if (Math.Abs(PageNum - ew4r324dsfsd.dfg43dfg4534dfg)
                              > 7)
                                {
                                    break;
                                }
                                if (!PagesInBook.Contains(PageNum)
                                 && Math.Abs(PageNum - ew4r324dsfsd.dfg43dfg4534dfg)
                              <= 7)
                                {

                                    sdfjmsi3io2jijdkfjds bogi = null;
                                    if (bogi == null)
                                    {
                                        // A page whose data or bytes come back null is skipped,
                                        // and the scan moves on to the next page number.
                                        bogi = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(PageNum,
                                            true, true, false, false, false, false, false);
                                    }
                                    if (bogi != null && bogi.sdfsd34235fgrs33 != null)
                                    {
                                        using (MemoryStream ms =
                                              new MemoryStream(bogi.sdfsd34235fgrs33))
                                        {
                                            BitmapImage bi = new BitmapImage();
                                            bi.BeginInit();
                                            bi.CacheOption = BitmapCacheOption.OnLoad;
                                            bi.CreateOptions = BitmapCreateOptions.None;
                                            bi.StreamSource = ms;
                                            bi.EndInit();
                                            if (bi != null)
                                            {
                                                // The decoded page goes into the first slot with a
                                                // null Tag. Its TagInfo is built from the fetched
                                                // object's fields, using a copy of the
                                                // sdfsdf3432fdsvre string, before the reference to
                                                // that object is dropped. If no slot has a null Tag,
                                                // the bitmap is only frozen.
                                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                                {
                                                    if (igosooerweoowg[i].Tag == null)
                                                    {
                                                        igosooerweoowg[i].Source = bi;
                                                        if (bogi != null)
                                                        {
                                                            bogi.sdfsd34235fgrs33 = null;
                                                        }
                                                        igosooerweoowg[i].Tag =
                                                            new TagInfo(
                                                            string.Copy(bogi.sdfsdf3432fdsvre),
                                                            bogi.sdfasd34234dfds43,
                                                            bogi.sdf3432dsfsdfds
                                                            );
                                                        bogi = null;
                                                        if (bi == null)
                                                        {
                                                            break;
                                                        }
                                                        bi.StreamSource = null;
                                                        break;
                                                    }
                                                }
                                                if (bi.CanFreeze)
                                                {
                                                    bi.Freeze();
                                                }
                                            }
                                            // This break leaves the page scan itself, so at most
                                            // one page is loaded per pass.
                                            break;
                                        }
                                    }
                                }
                                if (Math.Abs(PageNum - ew4r324dsfsd.dfg43dfg4534dfg)
                              > 7)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (CurrentDirection == Direction.DecreasePageNum)
                    {
                        // Moving toward lower page numbers mirrors the increasing case. Pages
                        // behind are kept while at most 7 away and pages ahead while at most 2
                        // away. Example with current page 10: page 2 (distance 8) is freed and
                        // page 3 is kept; page 13 is freed and page 12 is kept.
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i] == null || igosooerweoowg[i]
                        .Tag == null)
                            {
                                break;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                         && igosooerweoowg[i].Tag is TagInfo)
                            {
                                if (i != slsooejgoemg && (igosooerweoowg[i].Tag as
                            TagInfo).PageNum < ew4r324dsfsd.dfg43dfg4534dfg
                             &&
                             Math.Abs(ew4r324dsfsd.dfg43dfg4534dfg
                             - (igosooerweoowg[i].Tag as TagInfo)
                             .PageNum)
                              > 7)
                                {
                                    igosooerweoowg[i].Source = null;
                                    igosooerweoowg[i].Tag = null;
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                    igosooerweoowg[i].InvalidateArrange();
                                    igosooerweoowg[i].UpdateLayout();

                                    break;
                                }
                                if (i != slsooejgoemg && (igosooerweoowg[i].Tag as
                                    TagInfo).PageNum > ew4r324dsfsd.dfg43dfg4534dfg
                                     &&
                                     Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum
                                      - ew4r324dsfsd.dfg43dfg4534dfg)
                                      > 2)
                                {
                                    igosooerweoowg[i].Source = null;
                                    igosooerweoowg[i].Tag = null;
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                    igosooerweoowg[i].InvalidateArrange();
                                    igosooerweoowg[i].UpdateLayout();
                                    break;
                                }
                            }
                        }
                        // Uses the same occupancy scan as the increasing branch: distinct held
                        // pages, plus whether any slot is free.
                        List<int> PagesInBook = new List<int>();
                        bool IsSomeImageControlNeedsUpdate = false;
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                            {
                                IsSomeImageControlNeedsUpdate = true;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                          && igosooerweoowg[i].Tag is TagInfo && !
                          PagesInBook.Contains(
                         (igosooerweoowg[i].Tag as TagInfo).PageNum))
                            {
                                PagesInBook.Add(
                                (igosooerweoowg[i].Tag as TagInfo).PageNum);
                            }
                        }
                        if (IsSomeImageControlNeedsUpdate == false)
                        {
                            int PrevNum = Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 1);
                            int NextNum = Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 1);
                            // Example: for current page 10 the pair checked is 9 and 11. If either
                            // is missing, the first slot holding a page outside 9 to 11 is
                            // emptied.
                            if (!(PagesInBook.Contains(PrevNum) && PagesInBook.Contains(NextNum)))
                            {
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                                    {
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                    if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                              && igosooerweoowg[i].Tag is TagInfo
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              ew4r324dsfsd.dfg43dfg4534dfg
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (PrevNum)
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (NextNum))
                                    {
                                        if (PagesInBook.Contains((igosooerweoowg[i].Tag as TagInfo).PageNum))
                                        {
                                            PagesInBook.Remove((igosooerweoowg[i].Tag as TagInfo).PageNum);
                                        }
                                        igosooerweoowg[i].Tag = null;
                                        igosooerweoowg[i].Source = null;
                                        igosooerweoowg[i].Visibility = Visibility.Hidden;
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (IsSomeImageControlNeedsUpdate == true)
                        {
                            // Scans downward from the current page toward page 1 and loads the
                            // first page not already held, at most 7 pages back. Example: with
                            // current page 10 and slots holding 10, 9 and 8, page 7 is loaded.
                            for (int PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                             PageNum >= 1; PageNum--)
                            {
                                if (!PagesInBook.Contains(PageNum)
                                  && Math.Abs(PageNum - ew4r324dsfsd.dfg43dfg4534dfg)
                              <= 7)
                                {
                                    sdfjmsi3io2jijdkfjds bogi = null;
                                    if (bogi == null)
                                    {
                                        bogi = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(PageNum, true, true, false, false, false, false, false);
                                    }
                                    if (bogi != null && bogi.sdfsd34235fgrs33 != null)
                                    {
                                        using (MemoryStream ms =
                                              new MemoryStream(bogi.sdfsd34235fgrs33))
                                        {
                                            BitmapImage bi = new BitmapImage();
                                            bi.BeginInit();
                                            bi.CacheOption = BitmapCacheOption.OnLoad;
                                            bi.CreateOptions = BitmapCreateOptions.None;
                                            bi.StreamSource = ms;
                                            bi.EndInit();
                                            if (bi != null)
                                            {
                                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                                {
                                                    if (igosooerweoowg[i].Tag == null)
                                                    {
                                                        igosooerweoowg[i].Source = bi;
                                                        if (bogi != null)
                                                        {
                                                            bogi.sdfsd34235fgrs33 = null;
                                                        }
                                                        igosooerweoowg[i].Tag =
                                                            new TagInfo(
                                                            string.Copy(bogi.sdfsdf3432fdsvre),
                                                            bogi.sdfasd34234dfds43, bogi.sdf3432dsfsdfds
                                                            );
                                                        bogi = null;
                                                        if (bi == null)
                                                        {
                                                            break;
                                                        }
                                                        bi.StreamSource = null;
                                                        break;
                                                    }
                                                }
                                                if (bi.CanFreeze)
                                                {
                                                    bi.Freeze();
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                if (Math.Abs(PageNum - ew4r324dsfsd.dfg43dfg4534dfg)
                             > 7)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no direction set, any slot other than the current one whose page is
                        // more than 5 away in either direction is freed. As before, at most one
                        // slot is freed per pass, and only among the slots before the first
                        // untagged one.
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i] == null || igosooerweoowg[i]
                        .Tag == null)
                            {
                                break;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                         && igosooerweoowg[i].Tag is TagInfo)
                            {
                                if (i != slsooejgoemg
                             &&
                             Math.Abs(ew4r324dsfsd.dfg43dfg4534dfg - (igosooerweoowg[i].Tag as TagInfo)
                              .PageNum)
                              > 5)
                                {
                                    igosooerweoowg[i].Source = null;
                                    igosooerweoowg[i].Tag = null;
                                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                                    igosooerweoowg[i].InvalidateArrange();
                                    igosooerweoowg[i].UpdateLayout();

                                    break;
                                }
                            }
                        }
                        // The occupancy scan and neighbour check match those of the two
                        // directional branches.
                        List<int> PagesInBook = new List<int>();
                        bool IsSomeImageControlNeedsUpdate = false;
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                            {
                                IsSomeImageControlNeedsUpdate = true;
                            }
                            if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                         && igosooerweoowg[i].Tag is TagInfo && !
                         PagesInBook.Contains(
                         (igosooerweoowg[i].Tag as TagInfo).PageNum))
                            {
                                PagesInBook.Add(
                                (igosooerweoowg[i].Tag as TagInfo).PageNum);
                            }
                        }
                        if (IsSomeImageControlNeedsUpdate == false)
                        {
                            int PrevNum = Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 1);
                            int NextNum = Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 1);
                            // Here a freed slot is refilled by the alternating search below, which
                            // tries the nearest missing page on either side.
                            if (!(PagesInBook.Contains(PrevNum) && PagesInBook.Contains(NextNum)))
                            {
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    if (igosooerweoowg[i].Source == null || igosooerweoowg[i].Tag == null)
                                    {
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                    if (igosooerweoowg[i] != null && igosooerweoowg[i].Tag != null
                              && igosooerweoowg[i].Tag is TagInfo
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              ew4r324dsfsd.dfg43dfg4534dfg
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (PrevNum)
                              && (igosooerweoowg[i].Tag as TagInfo).PageNum !=
                              (NextNum))
                                    {
                                        if (PagesInBook.Contains((igosooerweoowg[i].Tag as TagInfo).PageNum))
                                        {
                                            PagesInBook.Remove((igosooerweoowg[i].Tag as TagInfo).PageNum);
                                        }
                                        igosooerweoowg[i].Tag = null;
                                        igosooerweoowg[i].Source = null;
                                        igosooerweoowg[i].Visibility = Visibility.Hidden;
                                        IsSomeImageControlNeedsUpdate = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (IsSomeImageControlNeedsUpdate == true)
                        {
                            // For each distance i from 1 to 4, tries page current−i (clamped to
                            // 1). If that page is already held, it tries current+i (clamped to
                            // dfg435dfg345dfg43), and it loads the first candidate not held.
                            // Example: with current page 10 and pages 10 and 9 held, page 11 is
                            // loaded; if 11 is held too, i=2 tries page 8.
                            for (int i = 1; i < 5; i++)
                            {
                                int TryPageNumberPrev = Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - i);
                                if (PagesInBook.Contains(TryPageNumberPrev))
                                {
                                    TryPageNumberPrev = Math.Min(ew4r324dsfsd.dfg43dfg4534dfg + i,
                           ew4r324dsfsd.dfg435dfg345dfg43);
                                }
                                // The distance limit of 4 keeps clamped candidates near the
                                // current page. For current page 1, current−i clamps to 1, so once
                                // page 1 is held only pages above it are tried.
                                if (!PagesInBook.Contains(TryPageNumberPrev)
                                 
                               && Math.Abs(TryPageNumberPrev - ew4r324dsfsd.dfg43dfg4534dfg)
                              <= 4)
                                {
                                    sdfjmsi3io2jijdkfjds bogi = null;
                                    if (bogi == null)
                                    {
                                        bogi = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(TryPageNumberPrev,
                                            true, true, false, false, false, false, false
                                            );
                                    }
                                    if (bogi != null && bogi.sdfsd34235fgrs33 != null)
                                    {
                                        using (MemoryStream ms =
                                                new MemoryStream(bogi.sdfsd34235fgrs33))
                                        {
                                            BitmapImage bi = new BitmapImage();
                                            bi.BeginInit();
                                            bi.CacheOption = BitmapCacheOption.OnLoad;
                                            bi.CreateOptions = BitmapCreateOptions.None;
                                            bi.StreamSource = ms;
                                            bi.EndInit();
                                            if (bi != null)
                                            {
                                                for (int i1 = 0; i1 < igosooerweoowg.Count; i1++)
                                                {
                                                    if (igosooerweoowg[i1].Tag == null)
                                                    {
                                                        // The image goes into the first slot with a null
                                                        // Tag, and the slot's TagInfo is taken from the
                                                        // fetched object's fields while that object is still
                                                        // referenced.
                                                        igosooerweoowg[i1].Source = bi;
                                                        if (bogi != null)
                                                        {
                                                            bogi.sdfsd34235fgrs33 = null;
                                                            igosooerweoowg[i1].Tag =
                                                            new TagInfo(
                                                            string.Copy(bogi.sdfsdf3432fdsvre),
                                                            bogi.sdfasd34234dfds43, bogi.sdf3432dsfsdfds
                                                            );
                                                        }
                                                        bogi = null;
                                                        if (bi == null)
                                                        {
                                                            break;
                                                        }
                                                        bi.StreamSource = null;
                                                        break;
                                                    }
                                                }
                                                if (bi.CanFreeze)
                                                {
                                                    bi.Freeze();
                                                }
                                            }
                                            // As in the other branches, this ends the search, so
                                            // at most one page is loaded per pass.
                                            break;
                                        }
                                    }
                                }
                                if (Math.Abs(TryPageNumberPrev - ew4r324dsfsd.dfg43dfg4534dfg)
                          > 5)
                                {
                                    break;
                                }
                            }
                        }
                        #endregion
                    }
                }
                // Clears the re-entry flag before the lock is released; the line after the block
                // clears it again outside the lock.
                IsEnteredUpdateImagFirstTimer = false;
            }
            IsEnteredUpdateImagFirstTimer = false;
            // Hides every slot other than the current one that holds both an image and a Tag, so
            // loaded neighbour pages stay in memory but out of view. This loop runs only when the
            // tick reaches the end, and the early returns above skip it.
            for (int i = 0; i < igosooerweoowg.Count; i++)
            {
                if (i != slsooejgoemg &&
                    (igosooerweoowg[i].Tag != null &&
                    igosooerweoowg[i].Source != null))
                {
                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion
    }
}
