/*
 * Handles keystrokes that reach the book view before its children see them, and turns them into
 * page navigation, zoom, ink editing and focus moves to the surrounding tab controls. It first
 * filters the event: it swallows the key when igosooerweoowg holds more than 400 entries, and it
 * returns early when this control's ew4r324dsfsd or the main window's matching object rules input
 * out. It then stamps df45324654rdfgddfgd with the time, book and page, and tries the keys in a
 * fixed order: Shift, ink and note edits, Ctrl/Alt+arrow focus moves, Ctrl+plus/minus zoom, then
 * Home, End, the arrows and Page Up/Down; most matching branches mark the event handled and
 * return. HoldDownCount, raised once per keystroke past the editing branches, throttles repeated
 * page turns and picks the second argument of upsdkoeorweosdjmsieg, while GcCounter alternates so
 * that every other page turn calls
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using SyleVia.Controls;
using System.Windows.Threading;
using FontStyle = System.Drawing.FontStyle;
using FontFamily = System.Drawing.FontFamily;
using Color = System.Windows.Media.Color;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using SyleVia.Tab.Right;
using SyleVia.Tab.Left;
using SyleVia.Interface.Tab;

namespace SyleVia.Controls
{
    /// <summary>
    /// BookControl.xaml 的交互逻辑
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {

        #region 继续键盘等操作

        /// <summary>
        /// Each branch below reads shared fields (ew4r324dsfsd, HoldDownCount, GcCounter,
        /// igosooerweoowg) and ends with return, so at most one action runs per keystroke, apart
        /// from the Shift flag, which can be set before another branch acts.
        /// </summary>
        private void BookControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With more than 400 entries in igosooerweoowg the key is marked handled and nothing
            // else runs, so routing stops and no child control gets it either. This cap also
            // limits the linear page searches further down to at most 400 entries.
            if (igosooerweoowg.Count > 400)
            {
                e.Handled = true;
            }
            else
            {
                // Every later branch reads ew4r324dsfsd, so without it the key is left unhandled
                // and passes on normally.
                if (ew4r324dsfsd == null)
                    return;
                // These four checks read the ew4r324dsfsd of the main window's
                // allControls.dsfwsdrfr3432, each behind the same null and type chain, so a
                // missing main window or object skips the check instead of blocking the key. This
                // one returns when sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false there.
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && !(Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    return;
                // Returns, leaving the key unhandled, when dfg435fdgdf43 is true on the main
                // window's object.
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fdgdf43)
                    return;
                // Returns when dgf43543fdgfdf is true on the main window's object.
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dgf43543fdgfdf)
                    return;
                // Returns when gfhgf5645654fghgf is null on the main window's object.
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                    return;
                // The same flag tested on the main window's object must also be true on this
                // control's own ew4r324dsfsd.
                if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    return;
                // Keys that start in a TextBox are left alone, so Home, End, arrows, Delete and
                // Backspace edit the text instead of turning pages or deleting strokes.
                if (e.OriginalSource is TextBox)
                    return;

                // Only the tracking record depends on visibility and enabled state; the key
                // handling below runs either way.
                if (this.IsVisible && this.IsEnabled)
                {
                    // Same book: the timestamp is refreshed every time, but the page fields change
                    // only when the page really moved.
                    if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                    {
                        // ctime holds DateTime.Now.Ticks, the count of 100-nanosecond intervals
                        // since 1 January of year 1.
                        DateTime dt = DateTime.Now;
                        df45324654rdfgddfgd.ctime = dt.Ticks;

                        // updatestatus is reset to None only together with a page change, so
                        // pressing a key on the same page keeps its status.
                        if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        // Different book: the record is switched wholesale, with new book id,
                        // current page, status None and a fresh timestamp.
                        DateTime dt = DateTime.Now;
                        df45324654rdfgddfgd.ctime = dt.Ticks;

                        df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }


                // Sets a static flag on StraightLineInkCanvas; this handler never clears it and
                // does not mark the event handled, so the key still goes through the checks below.
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    StraightLineInkCanvas.IsShiftKeyPressed = true;
                }


                // Delete or Backspace removes the selected strokes, but only while the ink canvas
                // is visible and hit-testable; with no selection the key falls through to the
                // later branches unhandled.
                if (myInkCanvas != null && myInkCanvas.IsVisible && myInkCanvas.IsHitTestVisible)
                {
                    if (e.Key == Key.Delete || e.Key == Key.Back)
                    {
                        if (myInkCanvas.GetSelectedStrokes().Count > 0)
                        {

                            // StrokeCollection.Remove with a collection removes every stroke of
                            // that collection from Strokes.
                            myInkCanvas.Strokes.Remove(myInkCanvas.GetSelectedStrokes());
                            e.Handled = true;

                        }
                    }
                }


                if (myInkCanvas != null && myInkCanvas.IsVisible && myInkCanvas.IsHitTestVisible)
                {
                    // The pressed key only needs to be Ctrl, Z or Y; the chord is then read from
                    // Keyboard.IsKeyDown, so pressing Ctrl while Z is already held also undoes.
                    // Redo is tested first, so Ctrl with both Y and Z down performs redo.
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl || e.Key == Key.Z || e.Key == Key.Y)
                    {
                        if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            if (Keyboard.IsKeyDown(Key.Y))
                            {
                                // Both commands are invoked directly with null sender and
                                // arguments, not through command routing.
                                RedoCommand_Executed(null, null);
                                e.Handled = true;
                                return;
                            }
                        }

                        // Reached only when Y was not down; Ctrl+Z maps to undo and returns, so no
                        // later branch sees the keystroke.
                        if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            if (Keyboard.IsKeyDown(Key.Z))
                            {
                                UndoCommand_Executed(null, null);
                                e.Handled = true;
                                return;
                            }
                        }

                    }
                }


                // The note canvas gets the same Ctrl+Z/Ctrl+Y mapping to the same commands. When
                // the ink canvas is also active and the chord matched there, that branch has
                // already returned, so a single undo or redo runs per keystroke.
                if (NoteCanvas != null && NoteCanvas.IsVisible && NoteCanvas.IsHitTestVisible)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl || e.Key == Key.Z || e.Key == Key.Y)
                    {
                        if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            if (Keyboard.IsKeyDown(Key.Y))
                            {
                                RedoCommand_Executed(null, null);
                                e.Handled = true;
                                return;
                            }
                        }

                        if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            if (Keyboard.IsKeyDown(Key.Z))
                            {
                                UndoCommand_Executed(null, null);
                                e.Handled = true;
                                return;
                            }
                        }

                    }
                }

                // Counts every keystroke that reaches this point, not only page keys; the
                // page-turn branches compare it against 2, 3 and 4 and take it modulo 3, and
                // nothing in this handler resets it.
                HoldDownCount++;

                // controls comes from an as-cast of the main window and is used by all three focus
                // branches below.
                var controls = (Application.Current.MainWindow as mainWindow).allControls;

                // Ctrl or Alt held with Right moves keyboard focus into the tab control
                // dsfssdf34r23423 instead of turning a page.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Right))
                    {

                        // With no tab control or no items the method returns without marking the
                        // key handled.
                        if (controls == null || controls.dsfssdf34r23423 == null || controls.dsfssdf34r23423.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            // RightTopTabControl.SelectTitleTab is called before focus moves; the
                            // same step opens each of the three focus branches.
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }

                        // Focus is cleared first and then set both through Keyboard.Focus and the
                        // element's own Focus call.
                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.dsfssdf34r23423);
                        controls.dsfssdf34r23423.Focus();



                        // FindName searches the applied control template for the named part; the
                        // as-cast leaves vipanel null if the part is missing or of another type,
                        // and then only the selected tab gets a highlight.
                        VirtualizingRightTabPanel vipanel = controls.dsfssdf34r23423.Template.FindName("PART_RightTabPanel", controls.dsfssdf34r23423) as VirtualizingRightTabPanel;

                        if (vipanel != null)
                        {
                            // Tabs from FirstVisibleIndex through at most ten places after it are
                            // highlighted, clipped to the last index. Example: with 30 items and
                            // FirstVisibleIndex 5, count becomes 15 and items 5 to 15 are adorned;
                            // with 12 items, 15 is not below 11, so items 5 to 11 are adorned.
                            int count = controls.dsfssdf34r23423.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.dsfssdf34r23423.Items[index] as RightTabItem).CreateHighLightAdorner();
                            }

                        }

                        (controls.dsfssdf34r23423.SelectedItem as RightTabItem).CreateHighLightAdorner();


                        // The static PrevTab and mainWindow.KeyFocus both record the right tab
                        // control as the keyboard target, and the return keeps the arrow from also
                        // turning a page.
                        LeftTabControl.PrevTab = "Right";
                        mainWindow.KeyFocus = FocusTarget.RightTabControl;
                        e.Handled = true;
                        return;

                    }
                }



                // Ctrl or Alt with Left runs the same steps against the tab control dfd967856dfg.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Left))
                    {

                        // With no tab control or no items the method returns and the key stays
                        // unhandled.
                        if (controls.dfd967856dfg == null || controls.dfd967856dfg.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }


                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.dfd967856dfg);
                        controls.dfd967856dfg.Focus();


                        // This branch looks up the PART_LeftTabPanel template part and highlights
                        // the same window of up to eleven tabs.
                        SyleVia.Tab.Left.VirtualizingLeftTabPanel vipanel = controls.dfd967856dfg.Template.FindName("PART_LeftTabPanel", controls.dfd967856dfg) as SyleVia.Tab.Left.VirtualizingLeftTabPanel;

                        if (vipanel != null)
                        {
                            // Same clipping as the right branch: the highlight ends at
                            // FirstVisibleIndex + 10 or at the last item, whichever comes first.
                            int count = controls.dfd967856dfg.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.dfd967856dfg.Items[index] as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();
                            }
                        }

                        (controls.dfd967856dfg.SelectedItem as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();



                        // Records the left tab control as previous tab and keyboard target, then
                        // marks the key handled.
                        SyleVia.Tab.Left.LeftTabControl.PrevTab = "Left";
                        mainWindow.KeyFocus = FocusTarget.LeftTabControl;
                        e.Handled = true;
                        return;

                    }
                }


                // Ctrl or Alt with Up targets saddasdweqwewqeqwe. Unlike the other two focus
                // branches, PrevTab and KeyFocus are set before the highlights and focus moves
                // last.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Up))
                    {

                        if (controls.saddasdweqwewqeqwe == null || controls.saddasdweqwewqeqwe.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }

                        LeftTabControl.PrevTab = "Custom";
                        mainWindow.KeyFocus = FocusTarget.CustomTabControl;


                        // The custom control exposes its panel under PART_TabPanel; the highlight
                        // window is computed as in the other branches.
                        CustomVirtualizingTabPanel vipanel = controls.saddasdweqwewqeqwe.Template.FindName("PART_TabPanel", controls.saddasdweqwewqeqwe) as CustomVirtualizingTabPanel;

                        if (vipanel != null)
                        {
                            int count = controls.saddasdweqwewqeqwe.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.saddasdweqwewqeqwe.Items[index] as CustomTabItem).CreateHighLightAdorner();
                            }

                        }

                        (controls.saddasdweqwewqeqwe.SelectedItem as CustomTabItem).CreateHighLightAdorner();



                        // Focus is moved after the adorners are created, then the key is marked
                        // handled.
                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.saddasdweqwewqeqwe);
                        controls.saddasdweqwewqeqwe.Focus();
                        e.Handled = true;
                        return;

                    }
                }


                // Ctrl with the main or numeric-keypad plus key zooms by a factor of 1.1.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) )
                {
                    if ( e.Key == Key.OemPlus || e.Key == Key.Add )
                    {
                        myZoom.zoomItNow(1.1);
                        e.Handled = true;
                        return;
                    }
                }


                // Here the key is tested before Ctrl, but the result is the same rule: Ctrl with
                // either minus key zooms by 0.9.
                if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        myZoom.zoomItNow(0.9);
                        e.Handled = true;
                        return;
                    }
                }


                // Home jumps to page 1 and scrolls to the top.
                if (e.Key == Key.Home)
                {

                    // sadfji39o249290jiksdjfju9sduij3i2j4ijdisf runs only when gfhgf5645654fghgf
                    // is set; every page-change branch starts with this same step.
                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }

                    if (ew4r324dsfsd != null)
                    {
                        // When dfg435fgddfg45754dfg343 is set and the page is not already 1,
                        // sdfsdf3432dfsdfds and NoteCanvas are collapsed before the jump; staying
                        // on page 1 keeps them as they are.
                        if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        // svserwemnooqwomnsfew runs whenever the flag is set, even when the page
                        // does not change.
                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                        {
                            svserwemnooqwomnsfew();
                        }


                        // The second argument of upsdkoeorweosdjmsieg is false here, while the
                        // arrow branches may pass true.
                        upsdkoeorweosdjmsieg(1, false, true);
                        myZoom.ScrollToTop();
                    }


                    // The key is marked handled even when ew4r324dsfsd was null and no jump
                    // happened.
                    e.Handled = true;
                    return;
                }

                // End jumps to the page number held in dfg435dfg345dfg43 and scrolls to its top.
                if (e.Key == Key.End)
                {
                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }

                    if (ew4r324dsfsd != null)
                    {
                        // Collapsing happens only when the current page differs from
                        // dfg435dfg345dfg43, mirroring the page 1 test for Home.
                        if (ew4r324dsfsd != null &&  ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
                        {
                            svserwemnooqwomnsfew();
                        }

                        // Same call form as Home, with false as second argument.
                        upsdkoeorweosdjmsieg(ew4r324dsfsd.dfg435dfg345dfg43, false, true);
                        myZoom.ScrollToTop();
                    }

                    e.Handled = true;
                    return;
                }

                // Left turns back one page only while myZoom.ZmRate is at most 102; above that no
                // later branch matches Left, so the key goes on unhandled.
                if (e.Key == Key.Left && myZoom.ZmRate <= 102)
                {
                    // Auto-repeat throttle: counts 1 to 4 always act, and from 5 on only counts
                    // where HoldDownCount % 3 == 1 act, that is 7, 10, 13 and so on, so a held key
                    // turns every third repeat. Skipped counts return without marking the key
                    // handled.
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }

                    if (ew4r324dsfsd != null)
                    {
                        // Overlays are collapsed only when a move is possible, that is when not
                        // already on page 1.
                        if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }


                        // svserwemnooqwomnsfew runs only while HoldDownCount is below 2, so later
                        // repeats skip it.
                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        // The target is clamped at 1. Example: on page 1, newvalue 0 becomes 1 and
                        // page 1 is requested again.
                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg - 1;

                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        // For counts below 3 the second argument follows fdgdfb98433fb4; from
                        // count 3 on it is always true.
                        if (HoldDownCount < 3)
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }
                        // GcCounter is shared by all page branches: starting at 0, one turn sets
                        // it to 1, the next calls sdafsoijk34io3o0i909dfgijk34 and resets it to 0.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }


                    }


                    e.Handled = true;
                    return;
                }

                // Right turns forward one page under the same zoom limit, throttle and argument
                // rules as Left.
                if (e.Key == Key.Right && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }

                    // Overlays are collapsed unless the current page already equals
                    // dfg435dfg345dfg43.
                    if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                    {
                        sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                        NoteCanvas.Visibility = Visibility.Collapsed;
                    }

                    if (ew4r324dsfsd != null)
                    {
                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg + 1;

                        // Clamped at dfg435dfg345dfg43. Example: with that value 10, page 9 goes
                        // to 10 and page 10 requests 10 again.
                        if (newvalue >= ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            newvalue = ew4r324dsfsd.dfg435dfg345dfg43;
                        }

                        if (HoldDownCount < 3)
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }


                        // Same alternation of GcCounter as in the Left branch.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                    }


                    e.Handled = true;
                    return;
                }

                // Up at zoom 102 or less acts as a full page back, like Left.
                if (e.Key == Key.Up && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }



                    if (ew4r324dsfsd != null)
                    {
                        // Inside this block sadfji39o249290jiksdjfju9sduij3i2j4ijdisf is called
                        // again, whatever gfhgf5645654fghgf holds.
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg - 1;

                        // Clamped at 1 as for Left.
                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        // Besides the count rule, a pressed left mouse button also forces true as
                        // second argument.
                        if (HoldDownCount < 3 && Mouse.LeftButton == MouseButtonState.Released )
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }


                        // GcCounter alternation as in the other page branches.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }
                    }


                    e.Handled = true;
                    return;
                }

                // Up while zoomed above 102 scrolls inside the page; only at the top of the scroll
                // range does it move to the previous page.
                if (e.Key == Key.Up)
                {
                    // Called unconditionally here, without the gfhgf5645654fghgf check used by the
                    // other branches.
                    ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();

                    // VerticalOffset 0 means the viewer is at its top edge.
                    if (myZoom.VerticalOffset == 0)
                    {
                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        // On page 1 newvalue is 0, so no page is loaded, yet GcCounter still
                        // advances and the key is marked handled.
                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg - 1;

                        if (newvalue != 0)
                        {
                            // Scans igosooerweoowg for an entry whose TagInfo matches this book,
                            // the target page and an imgType of Super or Super2. A match routes
                            // the move through udppeloowoowemj, otherwise upsdkoeorweosdjmsieg is
                            // called with false.
                            bool isFind = false;
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                if (igosooerweoowg[i].Tag != null)
                                {
                                    TagInfo zzz = igosooerweoowg[i].Tag as TagInfo;

                                    if (zzz != null && zzz.BookID == ew4r324dsfsd.dsf3r3d && zzz.PageNum == newvalue)
                                    {
                                        if (zzz.imgType == ImageType.Super || zzz.imgType == ImageType.Super2)
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isFind)
                            {
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                            }
                            else
                            {
                                udppeloowoowemj(newvalue);
                            }

                            // Scrolling to the bottom places the newly shown page at its lower
                            // edge.
                            myZoom.ScrollToBottom();
                        }

                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Not at the top: pjkdiiwiisklllllo receives the previous page number, and
                        // the key is not marked handled, so routing continues.
                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg - 1;

                        if (newvalue != 0)
                        {
                            pjkdiiwiisklllllo(newvalue);
                        }
                    }
                }


                // Down at zoom 102 or less acts as a full page forward, like Right.
                if (e.Key == Key.Down && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }

                    if (ew4r324dsfsd != null)
                    {
                        // As in the Up branch, this second call happens regardless of
                        // gfhgf5645654fghgf.
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg + 1;

                        // Clamped at dfg435dfg345dfg43, as for Right.
                        if (newvalue >= ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            newvalue = ew4r324dsfsd.dfg435dfg345dfg43;
                        }

                        // Here only the count decides, without the mouse-button test of the Up
                        // branch.
                        if (HoldDownCount < 3)
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }


                        // GcCounter alternation as elsewhere.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }
                    }


                    e.Handled = true;
                    return;
                }

                // Down while zoomed above 102 scrolls inside the page; at the bottom of the scroll
                // range it moves to the next page.
                if (e.Key == Key.Down)
                {
                    // VerticalOffset equals ScrollableHeight only when the viewer is scrolled
                    // fully down.
                    if (myZoom.VerticalOffset == myZoom.ScrollableHeight)
                    {
                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg + 1;

                        // On the last page newvalue exceeds dfg435dfg345dfg43 and nothing loads,
                        // but GcCounter still advances and the key is handled.
                        if (newvalue <= ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            // Same search for a Super or Super2 entry of this book and page as in
                            // the Up branch, choosing udppeloowoowemj when found.
                            bool isFind = false;
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                if (igosooerweoowg[i].Tag != null)
                                {
                                    TagInfo zzz = igosooerweoowg[i].Tag as TagInfo;

                                    if (zzz != null && zzz.BookID == ew4r324dsfsd.dsf3r3d && zzz.PageNum == newvalue)
                                    {
                                        if (zzz.imgType == ImageType.Super || zzz.imgType == ImageType.Super2)
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isFind)
                            {
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                            }
                            else
                            {
                                udppeloowoowemj(newvalue);
                            }

                            // Scrolling to the top shows the next page from its upper edge.
                            myZoom.ScrollToTop();
                        }

                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Not at the bottom: pjkdiiwiisklllllo receives the next page number when
                        // it exists, and the key stays unhandled.
                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg + 1;

                        if (newvalue <= ew4r324dsfsd.dfg435dfg345dfg43)
                        {

                            pjkdiiwiisklllllo(newvalue);
                        }


                    }

                }

                // Page Up goes back one page at every zoom rate, with the throttle, clamping and
                // argument rules of the Left branch.
                if (e.Key == Key.Prior)
                {
                    // Same throttle: counts above 4 act only when HoldDownCount % 3 == 1.
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }



                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }


                    if (ew4r324dsfsd != null)
                    {

                        // Collapse only when not already on page 1.
                        if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != 1)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }


                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        // Clamped at 1.
                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg - 1;

                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        // The count rule picks the second argument as in the Left branch.
                        if (HoldDownCount < 3)
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }


                        // GcCounter alternation as elsewhere.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                    }


                    e.Handled = true;
                    return;
                }

                // Page Down goes forward one page at every zoom rate, with the rules of the Right
                // branch.
                if (e.Key == Key.Next)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        ew4r324dsfsd.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    }


                    if (ew4r324dsfsd != null)
                    {
                        // Collapse only when not already on the page in dfg435dfg345dfg43.
                        if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && ew4r324dsfsd.dfg43dfg4534dfg != ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343 && HoldDownCount < 2)
                        {
                            svserwemnooqwomnsfew();
                        }

                        int newvalue = ew4r324dsfsd.dfg43dfg4534dfg + 1;

                        // Clamped at dfg435dfg345dfg43.
                        if (newvalue >= ew4r324dsfsd.dfg435dfg345dfg43)
                        {
                            newvalue = ew4r324dsfsd.dfg435dfg345dfg43;
                        }

                        // The count rule picks the second argument as in the Right branch.
                        if (HoldDownCount < 3)
                        {
                            if (ew4r324dsfsd.fdgdfb98433fb4)
                                upsdkoeorweosdjmsieg(newvalue, true, true);
                            else
                                upsdkoeorweosdjmsieg(newvalue, false, true);
                        }
                        else
                        {
                            upsdkoeorweosdjmsieg(newvalue, true, true);
                        }


                        // GcCounter alternation as in the other page branches.
                        if (GcCounter > 0)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                    }

                    // Page Down is the last branch, so the method ends here with the key handled.
                    e.Handled = true;
                }


            }
        }

        #endregion

    }
}
