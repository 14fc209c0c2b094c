/*
 * Runs one timer-tick handler of this control that, once per qualifying tick, does staged
 * background work for the page currently shown and keeps that page's image loaded at full size.
 * The tick first stops UpdateImageTimer or returns early when the control, the book object
 * ew4r324dsfsd, user input, other timers or other controls are not ready. It then takes a shared
 * lock and steps the record df45324654rdfgddfgd, keyed by book ID and page number, through the
 * stages First to Nineth, at most one stage per tick and at least one second apart. The last of
 * those stages checks the license files and the online service, may start DisableStartTimer, moves
 * the record to Tenth and stops UpdateImageTimer. WorkingStatus marks the stage in progress so
 * that a re-entered tick returns instead of repeating it, and any change of book or page resets
 * the record to None.
 */
using SyleVia.BookData;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SyleVia.Controls
{

    /// <summary>
    /// BookControl.xaml 的交互逻辑
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Each call does at most one stage of work, so the staged sequence for a page spreads over
        /// many ticks. Most exits are plain returns that leave the timer running for a retry. Only
        /// the first guard and the three exits that move the record to Tenth stop UpdateImageTimer.
        /// </summary>
        private void UpdateBookImageTimer_Tick(object sender, EventArgs e)
        {
            // When the control is hidden or disabled, or the book object or its gfhgf5645654fghgf
            // member is missing, or the listed flags are in the wrong state, the timer is stopped
            // as well as disabled, so ticking ends until other code starts it again.
            if (!IsVisible || !IsEnabled || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || !ew4r324dsfsd.dfgd43vcbv65435fg34)
            {
                if (UpdateImageTimer != null)
                {
                    UpdateImageTimer.Stop();
                    UpdateImageTimer.IsEnabled = false;
                }
                return;
            }
            // These two checks return without stopping the timer, so the work is only put off
            // until a later tick.
            if (mainWindow.sdfioeroweosdofe)
            {
                return;
            }
            if (ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                // This runs on every tick that gets past the checks above, even when a check
                // further down returns early. It is called again after the lock is taken.
                ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
            }
            // The note button is switched on only when it is not already checked, so a tick that
            // finds it checked does not call CheckShowNoteButton or ldfdsaovueronote again.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dfgd43vcbv65435fg34 && ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dfg435fdgdf43 && !ew4r324dsfsd.dgf43543fdgfdf && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && !ew4r324dsfsd.dfg435fdgdf43 && myZoom != null && myZoom.ShowNoteButton != null)
            {
                if (myZoom.ShowNoteButton.IsChecked != true)
                {
                    myZoom.CheckShowNoteButton();
                    ldfdsaovueronote();
                }
            }
            // SecuredText is shown only while fdg4357i7nbvn23865 is at most 150 and both named
            // flags are true. For example, a value of 151 hides it. Hidden keeps the element's
            // layout space, unlike Collapsed.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg4357i7nbvn23865 <= 150 && ew4r324dsfsd.fdg43gjhgf5)
            {
                if (SecuredText != null)
                {
                    SecuredText.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (SecuredText != null)
                {
                    SecuredText.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            // While any mouse button is held, the tick does nothing more, so no loading or staged
            // work competes with a drag or click in progress.
            if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed || Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }
            // Key.Next and Key.Prior are Page Down and Page Up, so holding an arrow or paging key
            // also puts off the work until the key is released.
            if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) || Keyboard.IsKeyDown(Key.Left) ||
                Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Prior))
            {
                return;
            }
            // The tick needs the application's main window to be a mainWindow. A window of any
            // other type, or IsSkipTimer being set, ends the tick.
            if (!(System.Windows.Application.Current.MainWindow is mainWindow) ||
                (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
                return;
            }
            // While either of this control's other image timers is enabled, this tick does nothing
            // and the other timer is left to finish its work.
            if (UpdateImageFirstTimer != null && UpdateImageFirstTimer.IsEnabled)
            {
                return;
            }
            if (UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
            {
                return;
            }
            // With no image elements there is nothing to show or load, and everything below reads
            // the element at index slsooejgoemg.
            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
            {
                return;
            }
            // The tick yields to any listed control whose own timer is working. A null control is
            // simply skipped, and the whole check is skipped when allControls is null.
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null && (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking)
                {
                    return;
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null && (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking)
                {
                    return;
                }
            }
            // Everything below runs while this lock is held, so it never overlaps with other code
            // that locks the same object.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                // All the staged work and the image loading need the control to be visible and
                // enabled, the book object to be ready, and no current-image update to be running.
                // If any of these fails, the tick ends without work.
                if (IsVisible && IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.dfgd43vcbv65435fg34 && ew4r324dsfsd.gfhgf5645654fghgf != null && !IsWorkingOnUpdateCurrentImage)
                {
                    // This applies only when the record already belongs to the shown book and page
                    // and has moved past None and First. In that case the displayed image is
                    // refreshed when it is stale.
                    if (df45324654rdfgddfgd.updatestatus != PageUpdateStatus.None && df45324654rdfgddfgd.updatestatus != PageUpdateStatus.First &&
                        df45324654rdfgddfgd.BookID == ew4r324dsfsd.dsf3r3d && df45324654rdfgddfgd.PageNum == ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        // Three cases call upsdkoeorweosdjmsieg for the current page: the element
                        // has no Tag, its Tag names another page, or its Tag names this page but
                        // with a Tiny image. For example, a Tag for page 12 while page 13 is shown
                        // takes the second case.
                        if (igosooerweoowg[slsooejgoemg].Tag == null)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && igosooerweoowg[slsooejgoemg].Tag != null && ew4r324dsfsd.dfg43dfg4534dfg != (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && igosooerweoowg[slsooejgoemg].Tag != null && ew4r324dsfsd.dfg43dfg4534dfg == (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Tiny)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                    }
                    // A matching record still at None gets its one-time move to First: the UI is
                    // updated as the selected book control, the page counter is cleared and the
                    // image is refreshed if needed. The tick then returns, so no stage runs in the
                    // same tick.
                    if (ew4r324dsfsd != null && df45324654rdfgddfgd.BookID == ew4r324dsfsd.dsf3r3d && df45324654rdfgddfgd.PageNum == ew4r324dsfsd.dfg43dfg4534dfg && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.None)
                    {
                        // This is the re-entry guard that each block below repeats. A block first
                        // sets WorkingStatus to its own stage, and a nested tick that finds that
                        // value returns at once. Setting WorkingStatus back to Nothing when the
                        // block is done lets the next stage run.
                        if (WorkingStatus == PageUpdateStatus.None)
                        {
                            return;
                        }
                        WorkingStatus = PageUpdateStatus.None;
                        UpdateUIAsSelectedBookControl(true, false);
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.First;
                        df45324654rdfgddfgd.CahcePageCounter = 0;
                        if (igosooerweoowg[slsooejgoemg].Tag == null)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && igosooerweoowg[slsooejgoemg].Tag != null && ew4r324dsfsd.dfg43dfg4534dfg != (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        WorkingStatus = PageUpdateStatus.Nothing;
                        return;
                    }

                    // Taking the lock may have waited, so the skip flag and the license window are
                    // checked again before any staged work starts.
                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer)
                    {
                        return;
                    }
                    if (ValidateLicenseWindow.IsValidWindowOpen)
                    {
                        return;
                    }
                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
                    }
                    var dt = DateTime.Now;
                    long nowtimetick = dt.Ticks;
                    bool IsUpdate = true;
                    // IsUpdate turns false within 0.8 seconds of CurrentMouseKeyMoveTick on either
                    // side, because the difference is taken as an absolute value. A negative tick
                    // skips the test. For example, a tick 0.5 s after the last move leaves
                    // IsUpdate false.
                    if (mainWindow.CurrentMouseKeyMoveTick >= 0)
                    {
                        TimeSpan ts2 = TimeSpan.FromTicks(System.Math.Abs(nowtimetick - mainWindow.CurrentMouseKeyMoveTick));
                        if (ts2.TotalSeconds < 0.8)
                        {
                            IsUpdate = false;
                        }
                    }
                    // A stage may run only when ctime is set (greater than 1), lies in the past,
                    // and is at least one second old. A record that does not match the shown book
                    // or page goes to the reset branch below instead.
                    if (ew4r324dsfsd != null && df45324654rdfgddfgd.BookID == ew4r324dsfsd.dsf3r3d && df45324654rdfgddfgd.PageNum == ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        if (df45324654rdfgddfgd.ctime > 1 && nowtimetick - df45324654rdfgddfgd.ctime > 0)
                        {

                            var ts = TimeSpan.FromTicks(nowtimetick - df45324654rdfgddfgd.ctime);
                            if (ts.TotalSeconds >= 1)
                            {
                                if (IsUpdate)
                                {
                                    // Moving both ctime and CurrentMouseKeyMoveTick to now makes
                                    // the next stage wait at least one more second. For example, a
                                    // stage at T+1.2 s allows the next one no sooner than T+2.2 s.
                                    // With IsUpdate false, neither value moves and no stage runs.
                                    df45324654rdfgddfgd.ctime = nowtimetick;
                                    mainWindow.CurrentMouseKeyMoveTick = nowtimetick;

                                }
                                if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.First)
                                {
                                    if (WorkingStatus == PageUpdateStatus.First)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.First;
                                    if (ew4r324dsfsd != null)
                                    {
                                        // The counter is cleared here and then raised once by each
                                        // of the first four stages whose page-count limit is met.
                                        // The Fifth stage later uses it to pick its range.
                                        df45324654rdfgddfgd.CahcePageCounter = 0;
                                    }
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Second;
                                    }

                                    // Books with fewer than 10 pages skip the call but still move
                                    // on to Second. For a book of 100 pages shown at page 95, the
                                    // range passed is 95 to 100, because the end is capped at the
                                    // page count.
                                    if (IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.dfg435dfg345dfg43 >= 10)
                                    {
                                        df45324654rdfgddfgd.CahcePageCounter++;
                                        var endidx = System.Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 10);
                                        if (IsVisible && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.First)
                                            ew4r324dsfsd.asdfdsj32i4jiojdfsij9i2ds(ew4r324dsfsd.dfg43dfg4534dfg, endidx);
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Second;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Second)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Second)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Second;
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Third;
                                    }
                                    // This covers up to 10 pages before the current one, with a
                                    // lower limit of 1. For example, page 5 gives 1 to 5 and page
                                    // 40 gives 30 to 40. Books under 20 pages skip the call.
                                    if (IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.dfg435dfg345dfg43 >= 20)
                                    {
                                        df45324654rdfgddfgd.CahcePageCounter++;
                                        var startidx = System.Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 10);
                                        if (IsVisible && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Second)
                                            ew4r324dsfsd.asdfdsj32i4jiojdfsij9i2ds(startidx, ew4r324dsfsd.dfg43dfg4534dfg);
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Third;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Third)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Third)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Third;
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Forth;
                                    }
                                    // This covers pages 11 to 20 after the current one, with both
                                    // ends capped at the page count. For example, page 40 of 100
                                    // gives 50 to 60, while page 95 gives 100 to 100.
                                    if (IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.dfg435dfg345dfg43 >= 30)
                                    {
                                        df45324654rdfgddfgd.CahcePageCounter++;
                                        var endidx = System.Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 20);
                                        var startidx = System.Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, ew4r324dsfsd.dfg43dfg4534dfg + 10);
                                        if (IsVisible && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Third)
                                            ew4r324dsfsd.asdfdsj32i4jiojdfsij9i2ds(startidx, endidx);
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Forth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Forth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Forth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Forth;
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Fifth;
                                    }
                                    // The smaller value is passed first, so the range runs from 20
                                    // to 10 pages before the current page, with a lower limit of
                                    // 1. For example, page 40 gives 20 to 30 and page 15 gives 1
                                    // to 5.
                                    if (IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.dfg435dfg345dfg43 >= 40)
                                    {
                                        df45324654rdfgddfgd.CahcePageCounter++;
                                        var startidx = System.Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 10);
                                        var endidx = System.Math.Max(1, ew4r324dsfsd.dfg43dfg4534dfg - 20);
                                        if (IsVisible && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Forth)
                                            ew4r324dsfsd.asdfdsj32i4jiojdfsij9i2ds(endidx, startidx);
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Fifth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Fifth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Fifth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Fifth;
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Sixth;
                                    }
                                    // Unlike the earlier stages, the counter rises here whatever
                                    // the page count. With at least 50 pages, each of the first
                                    // four stages has raised it, so it reaches 5, and a trial book
                                    // is passed the range 45 to 50, capped at the page count.
                                    // Non-trial books skip the call.
                                    df45324654rdfgddfgd.CahcePageCounter++;
                                    if (IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.isbooktrial && ew4r324dsfsd.dfg435dfg345dfg43 >= 50)
                                    {
                                        var endidx = System.Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, 10 * df45324654rdfgddfgd.CahcePageCounter);
                                        var startidx = System.Math.Min(ew4r324dsfsd.dfg435dfg345dfg43, 9 * df45324654rdfgddfgd.CahcePageCounter);
                                        if (IsVisible && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Fifth)
                                            ew4r324dsfsd.asdfdsj32i4jiojdfsij9i2ds(startidx, endidx);
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Sixth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Sixth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Sixth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Sixth;

                                    if (ew4r324dsfsd != null)
                                    {
                                        // The result is used only if it exists, is not marked by
                                        // sdfsdfds4332df, the record is still at Sixth and the
                                        // control is still visible. Otherwise the stage advances
                                        // without handing it on.
                                        BookData.sdfjmsi3io2jijdkfjds nimg = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(ew4r324dsfsd.dfg43dfg4534dfg, true, false, true, false, false, false, false);
                                        if (nimg != null && !nimg.sdfsdfds4332df && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Sixth 
                                            && IsVisible)
                                        {
                                            BookData.dfsdfderew.afoo23kjdsf00932sdfjk00234cvsc(nimg);
                                        }
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Seventh;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Seventh)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Seventh)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Seventh;

                                    // This stage fetches through another book method and uses the
                                    // same result checks as Sixth. It then calls
                                    // safdju932894sduf8u382usdfds whatever that result was.
                                    BookData.sdfjmsi3io2jijdkfjds nimg = ew4r324dsfsd.sdfjj39i289897384823dhfjhu287yrdhjnj878(ew4r324dsfsd.dfg43dfg4534dfg);
                                    if (nimg != null && !nimg.sdfsdfds4332df && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Seventh && IsVisible)
                                    {
                                        BookData.dfsdfderew.afoo23kjdsf00932sdfjk00234cvsc(nimg);
                                    }
                                    if (ew4r324dsfsd != null)
                                    {
                                        ew4r324dsfsd.safdju932894sduf8u382usdfds();
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Eighth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Eighth)
                                {
                                    if (WorkingStatus == PageUpdateStatus.Eighth)
                                    {
                                        return;
                                    }
                                    WorkingStatus = PageUpdateStatus.Eighth;
                                    if (ew4r324dsfsd == null)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Nineth;
                                    }
                                    // Here the stage does not advance every time. It calls
                                    // afdsjj3289899fdg3jkjjdsfjjdsfu324239s while fdgdfg34 is set,
                                    // and otherwise hands false to the first entry of
                                    // sdfsjhj3489sdiokj3s3d.
                                    if (ew4r324dsfsd != null && ew4r324dsfsd.fdgdfg34)
                                    {
                                        ew4r324dsfsd.afdsjj3289899fdg3jkjjdsfjjdsfu324239s();
                                    }
                                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Count > 0)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d[0].hasdfjh234huhsdfuhuh2873yhfjhh23432dfsd(false);
                                    }
                                    // The record moves to Nineth only once fdgdfg34 is clear and
                                    // the list is empty. Until then, this stage runs again on
                                    // every qualifying tick, at least a second apart.
                                    if (ew4r324dsfsd != null && !ew4r324dsfsd.fdgdfg34 && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Count == 0)
                                    {
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Nineth;
                                    }
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                }
                                else if (IsUpdate && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.Nineth)
                                {
                                    // While a renewal prompt from this stage is open,
                                    // WorkingStatus is Nineth, so a tick that arrives then returns
                                    // here.
                                    if (WorkingStatus == PageUpdateStatus.Nineth)
                                    {
                                        return;
                                    }

                                    License.MyLicense lic = null;
                                    License.LicenseStatus licstatus = License.LicenseStatus.UNDEFINED;


                                    var curday = DateTime.Today.DayOfYear;

                                    // The remainders 0, 2 and 4 of a division by 6 are exactly the
                                    // even day numbers, so on every even day of the year the
                                    // license check is skipped. For example, day 42 skips it and
                                    // day 43 runs it. Either way the record goes to Tenth and the
                                    // timer stops.
                                    if (curday % 6 == 0 || curday % 6 == 2 || curday % 6 == 4)
                                    {
                                        WorkingStatus = PageUpdateStatus.Nineth;
                                        WorkingStatus = PageUpdateStatus.Nothing;
                                        if (UpdateImageTimer != null)
                                        {
                                            UpdateImageTimer.Stop();
                                        }
                                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Tenth;
                                        WorkingStatus = PageUpdateStatus.Nothing;
                                        return;
                                    }

                                    // Both license files are read from the folder in
                                    // asdfsajk3jkjisjdfij3jkjskdfs. A missing license.lic makes
                                    // the status INVALID; see the final else branch.
                                    if (File.Exists(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")))
                                    {
                                        lic = License.slofowosdoeew.dsgerwereewrwedsfew(typeof(License.MyLicense), File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")), out licstatus) as License.MyLicense;

                                        // For a Single Community license, the status from
                                        // deserialization is replaced by the result of
                                        // lic.IsValid(). For any other license, the
                                        // deserialization status is kept.
                                        if (lic != null && lic.LType == License.LicenseTypes.Single && lic.PType == License.ProductType.Community)
                                        {
                                            licstatus = lic.IsValid();
                                        }
                                        if (licstatus == License.LicenseStatus.VALID)
                                        {
                                            if (File.Exists(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")))
                                            {
                                                // Deserializing the info file overwrites licstatus
                                                // with that file's own status, and the VALID test
                                                // below relies on that value.
                                                License.LicenseInfo info = License.slofowosdoeew.dsgerwereewrwedsfew(typeof(License.LicenseInfo), File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out licstatus) as License.LicenseInfo;
                                                // TimeSpan.Days counts whole days only, so a check
                                                // 47 hours ago gives 1 and skips the rest, while 49
                                                // hours gives 2 and continues. A CheckTime in the
                                                // future gives a negative value and also skips. A
                                                // trial skips as well, then stops the timer and sets
                                                // Tenth.
                                                if ((System.DateTime.Now - info.CheckTime).Days <= 1 || info.IsTrial)
                                                {
                                                    WorkingStatus = PageUpdateStatus.Nineth;
                                                    WorkingStatus = PageUpdateStatus.Nothing;
                                                    if (UpdateImageTimer != null)
                                                    {
                                                        UpdateImageTimer.Stop();
                                                    }
                                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Tenth;
                                                    WorkingStatus = PageUpdateStatus.Nothing;
                                                    return;
                                                }
                                                // The new check time is only in memory at this
                                                // point. It reaches licenseinfo.inf only in the
                                                // periodic online branch below.
                                                info.CheckTime = DateTime.Now;

                                                if (licstatus == License.LicenseStatus.VALID && info != null && info.IsValid)
                                                {
                                                    // The renewal prompt and the update lookup happen
                                                    // only for Community, CommunityPlus and UNKNOWN
                                                    // products. The renewal prompt is limited further to
                                                    // subscription CommunityPlus or UNKNOWN licenses
                                                    // that have passed their expiry date.
                                                    if (info.PType == License.ProductType.Community || info.PType == License.ProductType.CommunityPlus || info.PType == License.ProductType.UNKNOWN)
                                                    {
                                                        if (info.PType == License.ProductType.CommunityPlus || info.PType == License.ProductType.UNKNOWN)
                                                        {
                                                            if (info.IsSubscription)
                                                            {
                                                                if ((info.ExpiredDateTime - DateTime.Now).TotalDays < 0)
                                                                {
                                                                    // Renewed online only within 15 days of the expiry; otherwise the renewal
                                                                    // prompt opens (its OK opens the renewal page). WorkingStatus is set first
                                                                    // so a tick under the modal prompt does not run this check again.
                                                                    if (Math.Abs((info.ExpiredDateTime - DateTime.Now).TotalDays) > 15 ||
                                                                        !jdfooeoopw003kkio(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"))))
                                                                    {
                                                                        WorkingStatus = PageUpdateStatus.Nineth;
                                                                        RenewLicenseMessageBoxWindow.Show(Application.Current.MainWindow, this, SyleVia.Resources.Languages.Strings.LicenseExpired, true);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        bool isonline = false;
                                                        try
                                                        {

                                                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                            // Any reply equal to "ok" in any letter case counts
                                                            // as online. An exception from creating the client
                                                            // or from Ping is swallowed and leaves the service
                                                            // offline.
                                                            if (client != null && client.Ping().ToLower() == "ok")
                                                            {
                                                                isonline = true;
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                        if (isonline)
                                                        {
                                                            try
                                                            {

                                                                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                                if (client != null)
                                                                {
                                                                    if (client.IsLicenseValid(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"))))
                                                                    {
                                                                        string version = client.GetCurrentVersion(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")));
                                                                        if (!string.IsNullOrEmpty(version))
                                                                        {
                                                                            // A version string that System.Version cannot parse
                                                                            // throws here. The catch below absorbs the
                                                                            // exception, so the update step is skipped for this
                                                                            // check.
                                                                            System.Version localver = new System.Version(version);
                                                                            string verstr = info.CurrentVersion;
                                                                            if (String.IsNullOrEmpty(verstr))
                                                                            {
                                                                                verstr = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                                                                            }
                                                                            System.Version currentver = new System.Version(verstr);
                                                                            if (localver > currentver)
                                                                            {
                                                                                // The download is requested again unless
                                                                                // DownloadUpgradeFile names an existing file whose
                                                                                // path contains the new version text.
                                                                                if (string.IsNullOrEmpty(info.DownloadUpgradeFile) || !File.Exists(info.DownloadUpgradeFile) || !info.DownloadUpgradeFile.Contains(version))
                                                                                {
                                                                                    string downloadurl = string.Empty;
                                                                                    string md5 = string.Empty;

                                                                                    downloadurl = client.GetDownloadUrl(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")));
                                                                                    md5 = client.GetMyHashCode(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic")));
                                                                                    // updatevs is set before DownloadUpdate is called,
                                                                                    // and only when the service returned both a download
                                                                                    // URL and a hash. An empty reply for either skips
                                                                                    // the download.
                                                                                    if (!string.IsNullOrEmpty(downloadurl) && !string.IsNullOrEmpty(md5))
                                                                                    {

                                                                                        updatevs = version;
                                                                                        DownloadUpdate(downloadurl, md5);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                }

                                                            }
                                                            catch
                                                            {
                                                            }

                                                        }

                                                    }
                                                    // This block runs only on days whose day of year
                                                    // divided by 28 leaves info.RandDay. For example,
                                                    // day 60 leaves 4, so it runs when RandDay is 4. It
                                                    // applies to every product type that reached this
                                                    // point.
                                                    if (DateTime.Today.DayOfYear % 28 == info.RandDay)
                                                    {
                                                        bool isonline = false;
                                                        try
                                                        {

                                                            SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                            if (client != null && client.Ping().ToLower() == "ok")
                                                            {
                                                                isonline = true;
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                        if (isonline)
                                                        {
                                                            try
                                                            {
                                                                SyleVia.WcfServiceSyleVia.ServiceSyleViaClient client = new SyleVia.WcfServiceSyleVia.ServiceSyleViaClient();
                                                                if (client != null)
                                                                {
                                                                    if (!client.IsLicenseValid(File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "license.lic"))))
                                                                    {
                                                                        // FailedAttemps counts consecutive online
                                                                        // rejections, and one acceptance resets it to 0. The
                                                                        // sixth rejection in a row (a count above 5) makes
                                                                        // the status INVALID. When the service cannot be
                                                                        // reached, the count is left unchanged.
                                                                        info.FailedAttemps++;
                                                                    }
                                                                    else
                                                                    {
                                                                        info.FailedAttemps = 0;
                                                                    }
                                                                    if (info.FailedAttemps > 5)
                                                                    {
                                                                        licstatus = License.LicenseStatus.INVALID;
                                                                    }
                                                                    // Only this path saves the info. CheckTime and
                                                                    // FailedAttemps are serialized and written as UTF-8,
                                                                    // but only when serialization returned non-empty
                                                                    // text.
                                                                    info.CheckTime = DateTime.Now;
                                                                    var txt2 = License.slofowosdoeew.dsferwereser(info);
                                                                    if (txt2 != null && !string.IsNullOrEmpty(txt2))
                                                                    {
                                                                        File.WriteAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf"), txt2, Encoding.UTF8);
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }


                                                    }
                                                }

                                                // Besides an invalid info record, an expiry more
                                                // than 30 days past makes the status INVALID. For
                                                // example, 31 days past fails, while 20 days past
                                                // leaves the status as it was.
                                                if (!info.IsValid ||
                                                    ((info.ExpiredDateTime - DateTime.Now).TotalDays < 0 &&
                                                     Math.Abs((info.ExpiredDateTime - DateTime.Now).TotalDays) > 30))
                                                {
                                                    licstatus = License.LicenseStatus.INVALID;
                                                }
                                            }
                                            else
                                            {
                                                licstatus = License.LicenseStatus.INVALID;
                                            }
                                        }
                                        else
                                        {
                                            licstatus = License.LicenseStatus.INVALID;
                                        }
                                    }
                                    else
                                    {
                                        // A missing license.lic, a license that is not VALID, or a
                                        // missing licenseinfo.inf each make the status INVALID,
                                        // and each leads to the same DisableStartTimer start
                                        // below.
                                        licstatus = License.LicenseStatus.INVALID;
                                    }
                                    if (licstatus != License.LicenseStatus.VALID)
                                    {
                                        // A DisableStartTimer that is already running is left
                                        // alone, so its countdown is not restarted by a later
                                        // check.
                                        if (DisableStartTimer == null || !DisableStartTimer.IsEnabled)
                                        {
                                            long interval = 900;
                                            Random ran = new Random();
                                            // Random.Next(1, 4) returns 1, 2 or 3, so the delay is
                                            // 1125, 1350 or 1575 seconds.
                                            interval = (long)(interval * (1 + (double)(ran.Next(1, 4)) / 4));
                                            // The interval is applied only when the timer is first
                                            // created. A timer that exists but is stopped is
                                            // restarted with its first interval, and the newly
                                            // drawn value is not used.
                                            if (DisableStartTimer == null)
                                            {
                                                DisableStartTimer = new DispatcherTimer();
                                                DisableStartTimer.Interval = TimeSpan.FromSeconds(interval);
                                                DisableStartTimer.Tick += DisableStartTimer_Tick;

                                            }
                                            try
                                            {
                                                if (DisableStartTimer != null)
                                                {
                                                    DisableStartTimer.IsEnabled = true;
                                                    DisableStartTimer.Start();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    // Every path that completes the license check ends here.
                                    // Because no branch handles Tenth, the staged work for this
                                    // page stops until the book or page changes and the record is
                                    // reset.
                                    WorkingStatus = PageUpdateStatus.Nineth;
                                    WorkingStatus = PageUpdateStatus.Nothing;
                                    if (UpdateImageTimer != null)
                                    {
                                        UpdateImageTimer.Stop();
                                    }
                                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.Tenth;
                                    WorkingStatus = PageUpdateStatus.Nothing;

                                }


                            }
                        }

                    }
                    else
                    {
                        // A record for another book or page is reset to None for the shown page
                        // with ctime set to now. The None-to-First block further down then moves
                        // it to First in this same tick.
                        df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                        df45324654rdfgddfgd.ctime = nowtimetick;

                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.CahcePageCounter = 0;
                        WorkingStatus = PageUpdateStatus.Nothing;

                    }

                    // A Big image is loaded when the element has no Source, has a Tag that is not
                    // TagInfo, or shows a Tiny image.
                    if (igosooerweoowg[slsooejgoemg].Source == null || !(igosooerweoowg[slsooejgoemg].Tag is TagInfo) || (igosooerweoowg[slsooejgoemg].Tag is TagInfo) && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Tiny)
                    {

                        dt = DateTime.Now;
                        nowtimetick = dt.Ticks;

                        // The load waits until 0.2 seconds after RecentMouseTick. A
                        // RecentMouseTick that lies in the future also returns, so nothing loads
                        // until the clock passes it.
                        if (nowtimetick - RecentMouseTick >= 0)
                        {
                            TimeSpan ts = TimeSpan.FromTicks(nowtimetick - RecentMouseTick);

                            if (ts.TotalSeconds < 0.2)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }

                        // At a zoom rate of 150 or more this tick loads nothing, and the Tiny or
                        // missing image stays as it is.
                        if (myZoom.ZmRate < 150)
                        {
                            if (igosooerweoowg[slsooejgoemg].Source != null && igosooerweoowg[slsooejgoemg].Source is BitmapImage)
                            {
                                // The old bitmap is frozen and detached, and the Tag is cleared
                                // before the layout is refreshed. This way the element never pairs
                                // the new image with the old page's Tag.
                                if ((igosooerweoowg[slsooejgoemg].Source as BitmapImage).CanFreeze)
                                {
                                    (igosooerweoowg[slsooejgoemg].Source as BitmapImage).Freeze();
                                }
                                igosooerweoowg[slsooejgoemg].Source = null;

                                igosooerweoowg[slsooejgoemg].Tag = null;
                                igosooerweoowg[slsooejgoemg].InvalidateArrange();
                                igosooerweoowg[slsooejgoemg].UpdateLayout();
                            }
                            BookData.sdfjmsi3io2jijdkfjds img = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(ew4r324dsfsd.dfg43dfg4534dfg, true, true, false, false, false, false, false);
                            if (img != null && img.sdfsd34235fgrs33 != null)
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(img.sdfsd34235fgrs33))
                                {
                                    BitmapImage image = new BitmapImage();
                                    image.BeginInit();
                                    // OnLoad reads the whole image during EndInit, so the memory
                                    // stream can be disposed when the using block ends without
                                    // losing the picture.
                                    image.CacheOption = BitmapCacheOption.OnLoad;
                                    image.CreateOptions = BitmapCreateOptions.None;
                                    image.StreamSource = ms;

                                    image.EndInit();
                                    if (image != null)
                                    {
                                        igosooerweoowg[slsooejgoemg].Source = image;

                                        if (img != null)
                                        {
                                            // Once the image is decoded, the page bytes are
                                            // dropped from the fetched object and the local
                                            // reference is cleared.
                                            img.sdfsd34235fgrs33 = null;
                                        }
                                        img = null;

                                        image.StreamSource = null;
                                        if (image.CanFreeze)
                                        {
                                            image.Freeze();
                                        }
                                        if (igosooerweoowg[slsooejgoemg].Source != null)
                                        {
                                            // The Big tag records the book and page, so the checks
                                            // above stop treating this element as stale or Tiny on
                                            // later ticks. The two book flags are cleared and any
                                            // pending search highlight is then shown on the new
                                            // image.
                                            igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, ew4r324dsfsd.dfg43dfg4534dfg, ImageType.Big);

                                            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                                            {
                                                ew4r324dsfsd.dfg435fdgdf43 = false;
                                                ew4r324dsfsd.dgf43543fdgfdf = false;
                                                ShowPendingSearchHighlight();
                                            }
                                        }

                                    }
                                }
                            }
                        }

                    }
                    // If the Tag still names a page other than the one shown, for example after a
                    // page change during this tick, the image for the shown page is requested.
                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && igosooerweoowg[slsooejgoemg].Tag != null && ew4r324dsfsd.dfg43dfg4534dfg != (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum)
                    {
                        upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                    }
                    // This is reached with status None only when the reset branch above ran in
                    // this tick. A matching record that was already None returned earlier. Here it
                    // gets the same one-time move to First.
                    if (df45324654rdfgddfgd.BookID == ew4r324dsfsd.dsf3r3d && df45324654rdfgddfgd.PageNum == ew4r324dsfsd.dfg43dfg4534dfg && df45324654rdfgddfgd.updatestatus == PageUpdateStatus.None)
                    {
                        if (WorkingStatus == PageUpdateStatus.None)
                        {
                            return;
                        }
                        WorkingStatus = PageUpdateStatus.None;
                        UpdateUIAsSelectedBookControl(true, false);
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.First;
                        df45324654rdfgddfgd.CahcePageCounter = 0;

                        if (igosooerweoowg[slsooejgoemg].Tag == null)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && igosooerweoowg[slsooejgoemg].Tag != null && ew4r324dsfsd.dfg43dfg4534dfg != (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum)
                        {
                            upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg43dfg4534dfg, false, false);
                        }
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        WorkingStatus = PageUpdateStatus.Nothing;

                    }
                    // This runs on every tick that gets this far inside the lock, whichever stage
                    // ran, if any.
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();


                }
            }
        }
    }
}
