/*
 * Handles keyboard navigation and drag-and-drop reordering for the custom tab strip. The preview
 * key handler first checks whether the key belongs to another tab control, using the shared
 * LeftTabControl.PrevTab string and mainWindow.KeyFocus. If it does not, the handler moves the
 * selection or hands focus to the left, right or book control, updating those same shared values.
 * The mouse handlers record a start point on button down, start a drag in DragStarted once the
 * pointer moves past the system drag threshold, and track a preview adorner while the drag is over
 * the strip. DragStarted blocks in DoDragDrop, then reads the static dragged and dropped items on
 * CustomTabItem to reorder Items and enqueue an order-change command, clearing that static state
 * on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Controls;
using SyleVia.BookData;
using sysio=System.IO;
using System.Windows.Threading;
using SyleVia.Interface.Tab;
using SyleVia.Tab.Left;
using SyleVia.Interface.LeftTopTab;
using SyleVia.Tab.Right;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Runs before the control's own key handling, so marking the event handled here keeps
        /// TabControl's built-in arrow and Home/End behaviour from also moving the selection. The
        /// checks run in a fixed order: editing guard, then redirect to the previously active tab
        /// control, then Ctrl and Alt shortcuts, then plain navigation.
        /// </summary>
        private void CustomTabControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key other than Left or Right ends a rapid arrow sequence, so the repeat flag is
            // cleared on all four tab controls; the flags are reached through the class names, so
            // one control's keys reset them all.
            if ((e.Key != Key.Left) && (e.Key != Key.Right))
            {
                LeftTopTabControl.IsKeying = false;
                LeftTabControl.IsKeying = false;
                CustomTabControl.IsKeying = false;
                RightTabControl.IsKeying = false;
            }

            // Tab is swallowed so focus never leaves the strip by tabbing.
            if(e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }

            // While a tab item in any of the four controls is editing its text, the event is left
            // unhandled so the text editor receives the keys, including arrows and Home/End.
            if (LeftTabItem.IsEditingText || CustomTabItem.IsEditingText || RightTabItem.IsEditingText || LeftTopTabItem.IsEditingText)
            {
                return;
            }

            // PrevTab records which control last took keyboard input. If it names another control
            // that has items, focus is sent back to that control and the key is consumed instead
            // of acting here. If the target control is empty, handling falls through to the code
            // below.
            if (LeftTabControl.PrevTab == "Left")
            {
                if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                {
                    // The same Focus, ClearFocus, Keyboard.Focus sequence is used for every
                    // hand-off in this file; it drops the current keyboard focus and places it
                    // directly on the target control.
                    allControls.dfd967856dfg.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dfd967856dfg);
                    e.Handled = true;
                    return;
                }
            }
            else if (LeftTabControl.PrevTab == "Right")
            {
                if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                {
                    allControls.dsfssdf34r23423.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dsfssdf34r23423);
                    e.Handled = true;
                    return;
                }
            }
            else if (LeftTabControl.PrevTab == "LeftTop")
            {
                // The left-top control is looked up by name on the main window rather than through
                // allControls. The cast yields null if no element of that name and type exists,
                // and the check below then skips the redirect.
                LeftTopTabControl MyLeftTopTabControl = System.Windows.Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
                if (MyLeftTopTabControl != null && MyLeftTopTabControl.Items.Count>0)
                {
                    MyLeftTopTabControl.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(MyLeftTopTabControl);
                    e.Handled = true;
                    return;
                }
            }
            else if (mainWindow.KeyFocus == FocusTarget.BookControl && e.OriginalSource is BookControl)
            {
                // Reached only when PrevTab names none of the three other controls. Focus goes
                // back to the book control when it was the shared focus target, the key came from
                // a BookControl, and the whole chain
                // allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf is non-null.
                if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    allControls.dsfwsdrfr3432.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dsfwsdrfr3432);
                    e.Handled = true;
                    return;
                }
            }


            // Nothing happens while IsWorkingOnData is set or no tab is selected; in those cases
            // the key is not marked handled.
            if (this.SelectedItem != null && IsWorkingOnData == false)
            {

                // Both adorner fields of the selected tab must be null. Otherwise the key is
                // consumed by the final e.Handled below without any movement.
                if ((this.SelectedItem as CustomTabItem).adornerLayer == null && (this.SelectedItem as CustomTabItem).editableTextBlockAdorner == null)
                {
                    // The scrolling panel comes from the template part PART_TabPanel; without it
                    // the method returns and leaves the key unhandled.
                    CustomVirtualizingTabPanel MypdfTab = this.Template.FindName("PART_TabPanel", this) as CustomVirtualizingTabPanel;
                    if (MypdfTab == null)
                        return;

                    // Keyboard focus is pulled onto this control before the shortcut checks, so a
                    // key that ends up handled as plain navigation leaves focus here.
                    Keyboard.ClearFocus();
                    Keyboard.Focus(this);

                    // allControls is refreshed from the main window here; the redirect checks
                    // above used the field's earlier value.
                    allControls = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls;
                    // Modifier and arrow state is read with Keyboard.IsKeyDown rather than from
                    // e.Key, so a combination is detected whichever of its keys raised this event.
                    bool IsCtrlDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
                    // Ctrl+Right moves control to the right tab control dsfssdf34r23423 when it
                    // has items. It selects the right-top control's title tab and moves focus
                    // over. It draws a highlight adorner on up to eleven visible items and on the
                    // selected one, then sets the shared PrevTab and KeyFocus so later keys on
                    // this control are redirected there.
                    if (IsCtrlDown && Keyboard.IsKeyDown(Key.Right))
                    {
                        if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                        {
                            if (System.Windows.Application.Current.MainWindow is mainWindow == true && (System.Windows.Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                            }

                            allControls.dsfssdf34r23423.Focus();
                            Keyboard.ClearFocus();
                            Keyboard.Focus(allControls.dsfssdf34r23423);

                            VirtualizingRightTabPanel MypdfTab1 = allControls.dsfssdf34r23423.Template.FindName("PART_RightTabPanel", allControls.dsfssdf34r23423) as VirtualizingRightTabPanel;
                            if (MypdfTab1 != null)
                            {
                                // EndCount is capped at both FirstVisibleIndex + 10 and the last
                                // index. With FirstVisibleIndex 5 and 30 items, 15 < 29, so items
                                // 5 to 15 are highlighted. With 8 items and FirstVisibleIndex 2,
                                // 12 is not below 7, so items 2 to 7 are highlighted.
                                int EndCount = allControls.dsfssdf34r23423.Items.Count - 1;
                                if (MypdfTab1.FirstVisibleIndex + 10 < EndCount)
                                {
                                    EndCount = MypdfTab1.FirstVisibleIndex + 10;
                                }

                                for (int i = MypdfTab1.FirstVisibleIndex; i <= EndCount; i++)
                                {
                                    (allControls.dsfssdf34r23423.Items[i] as RightTabItem).CreateHighLightAdorner();
                                }
                            }

                            (allControls.dsfssdf34r23423.SelectedItem as RightTabItem).CreateHighLightAdorner();

                            // Recording Right as the previous tab is what makes the PrevTab checks
                            // at the top of this method send later keys to the right control.
                            LeftTabControl.PrevTab = "Right";
                            mainWindow.KeyFocus = FocusTarget.RightTabControl;

                            e.Handled = true;
                            return;
                        }
                    }
                    else if (IsCtrlDown && Keyboard.IsKeyDown(Key.Left))
                    {
                        // Ctrl+Left mirrors the Ctrl+Right branch for the left tab control
                        // dfd967856dfg, using PART_LeftTabPanel and LeftTabItem highlights,
                        // without the title-tab selection step.
                        if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                        {
                            allControls.dfd967856dfg.Focus();
                            Keyboard.ClearFocus();
                            Keyboard.Focus(allControls.dfd967856dfg);

                            VirtualizingLeftTabPanel MypdfTab1 = allControls.dfd967856dfg.Template.FindName("PART_LeftTabPanel", allControls.dfd967856dfg) as VirtualizingLeftTabPanel;
                            if (MypdfTab1 != null)
                            {
                                int EndCount = allControls.dfd967856dfg.Items.Count - 1;
                                if (MypdfTab1.FirstVisibleIndex + 10 < EndCount)
                                {
                                    EndCount = MypdfTab1.FirstVisibleIndex + 10;
                                }

                                for (int i = MypdfTab1.FirstVisibleIndex; i <= EndCount; i++)
                                {
                                    (allControls.dfd967856dfg.Items[i] as LeftTabItem).CreateHighLightAdorner();
                                }
                            }

                            (allControls.dfd967856dfg.SelectedItem as LeftTabItem).CreateHighLightAdorner();

                            LeftTabControl.PrevTab = "Left";
                            mainWindow.KeyFocus = FocusTarget.LeftTabControl;

                            e.Handled = true;
                            return;
                        }
                    }
                    else if ((Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftAlt)) && Keyboard.IsKeyDown(Key.Down))
                    {
                        // Alt+Down hands focus to the book control. While Alt is held, WPF reports
                        // e.Key as Key.System, so the arrow is detected through
                        // Keyboard.IsKeyDown. The key is consumed even when the book control is
                        // not ready, so Alt+Down never reaches the navigation below.
                        if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            LeftTabControl.PrevTab = "Book";
                            allControls.dsfwsdrfr3432.CreateHighLightAdorner();
                            // Focusable is set first because Focus has no effect on an element
                            // whose Focusable is false.
                            allControls.dsfwsdrfr3432.Focusable = true;
                            allControls.dsfwsdrfr3432.Focus();
                            Keyboard.ClearFocus();
                            Keyboard.Focus(allControls.dsfwsdrfr3432);
                            allControls.dsfwsdrfr3432.IsFocus = true;

                            mainWindow.KeyFocus = FocusTarget.BookControl;
                        }

                        e.Handled = true;
                        return;
                    }


                    // A key that reaches this point is acted on by this strip, so PrevTab becomes
                    // Custom, which stops the checks at the top from redirecting later keys
                    // elsewhere.
                    LeftTabControl.PrevTab = "Custom";
                    // Up and Down are consumed without changing the selection.
                    if (e.Key == Key.Up || e.Key == Key.Down)
                    {
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Left)
                    {
                        // PrevTime holds the tick count of the last arrow press, with 0 meaning
                        // none yet. A press within 0.2 seconds of the previous one sets the static
                        // IsKeying flag and sets IsIncrease for the direction; a slower press only
                        // restarts the clock and clears IsKeying. For example, presses 0.15 s
                        // apart mark keying, while a press 0.3 s after the last clears it.
                        if (PrevTime == 0)
                        {
                            PrevTime = System.DateTime.Now.Ticks;
                        }
                        else
                        {
                            // DateTime ticks are 100-nanosecond units, so wrapping the difference
                            // in a TimeSpan gives the gap in seconds.
                            long ElapsedTicks = System.DateTime.Now.Ticks - PrevTime;
                            TimeSpan elapsedSpan = new TimeSpan(ElapsedTicks);
                            if (elapsedSpan.TotalSeconds < 0.2)
                            {
                                PrevTime = System.DateTime.Now.Ticks;

                                CustomTabControl.IsKeying = true;
                                IsIncrease = false;

                                // On a fast repeat, and only while the selected tab has a
                                // highlight adorner, each item whose highlight adorner still holds
                                // a timer has that timer stopped and set to null, and the adorner
                                // is detached.
                                if (this.SelectedItem is CustomTabItem && (this.SelectedItem as CustomTabItem)._CustomTabHighLightAdorner != null)
                                {
                                    for (int i = 0; i < this.Items.Count; i++)
                                    {
                                        if ((this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner != null && (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer != null)
                                        {
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer.Stop();
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer = null;
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.Detach();
                                        }
                                    }
                                }


                            }
                            else
                            {
                                PrevTime = System.DateTime.Now.Ticks;
                                CustomTabControl.IsKeying = false;
                            }
                        }

                        // Left on the first tab leaves the selection unchanged but still runs the
                        // call below and consumes the key.
                        int PreviousItemIndex = this.SelectedIndex - 1;
                        if (PreviousItemIndex >= 0)
                        {
                            this.SelectedIndex = PreviousItemIndex;
                            // LineLeft scrolls the panel one step, then MakeVisible brings the
                            // newly selected tab fully into view if one step was not enough.
                            MypdfTab.LineLeft();
                            MypdfTab.MakeVisible(this.Items[this.SelectedIndex] as Visual, System.Windows.Rect.Empty);
                        }

                        // Called after every Left press, whether or not the selection moved.
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                        e.Handled = true;

                    }
                    else if (e.Key == Key.Right)
                    {
                        // Right uses the same 0.2 second repeat test as Left, with IsIncrease set
                        // to true.
                        if (PrevTime == 0)
                        {
                            PrevTime = System.DateTime.Now.Ticks;
                        }
                        else
                        {
                            long ElapsedTicks = System.DateTime.Now.Ticks - PrevTime;
                            TimeSpan elapsedSpan = new TimeSpan(ElapsedTicks);
                            if (elapsedSpan.TotalSeconds < 0.2)
                            {
                                PrevTime = System.DateTime.Now.Ticks;

                                CustomTabControl.IsKeying = true;
                                IsIncrease = true;

                                if (this.SelectedItem is CustomTabItem && (this.SelectedItem as CustomTabItem)._CustomTabHighLightAdorner != null)
                                {
                                    for (int i = 0; i < this.Items.Count; i++)
                                    {
                                        if ((this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner != null && (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer != null)
                                        {
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer.Stop();
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.dispatcherTimer = null;
                                            (this.Items[i] as CustomTabItem)._CustomTabHighLightAdorner.Detach();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                PrevTime = System.DateTime.Now.Ticks;
                                CustomTabControl.IsKeying = false;
                            }
                        }

                        // Right on the last tab leaves the selection unchanged because the next
                        // index would equal Items.Count.
                        int NextItemIndex = this.SelectedIndex + 1;
                        if (NextItemIndex < this.Items.Count)
                        {
                            this.SelectedIndex = NextItemIndex;
                            MypdfTab.LineRight();
                            if (this.SelectedIndex >= 0)
                            {
                                MypdfTab.MakeVisible(this.Items[this.SelectedIndex] as Visual, System.Windows.Rect.Empty);
                            }

                        }

                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                        e.Handled = true;

                    }
                    else if (e.Key == Key.Home)
                    {
                        // SelectedItem is non-null here, so Items has at least one entry and index
                        // 0 exists.
                        this.SelectedIndex = 0;
                        MypdfTab.MakeVisible(this.Items[this.SelectedIndex] as Visual, System.Windows.Rect.Empty);

                        e.Handled = true;
                    }
                    else if (e.Key == Key.End)
                    {
                        // End selects the last tab; the guard keeps MakeVisible from indexing with
                        // -1.
                        this.SelectedIndex = this.Items.Count - 1;
                        if (this.SelectedIndex >= 0)
                        {
                            MypdfTab.MakeVisible(this.Items[this.SelectedIndex] as Visual, System.Windows.Rect.Empty);
                        }

                        e.Handled = true;
                    }
                }

                // Every key that reaches this point with a selected tab is consumed, including
                // keys no branch above handles, so TabControl's own key handling never runs for
                // them.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes the drag preview on every drop. Only for a drag carrying the CustomTabItem
        /// format does it then move the preview adorner to the drop point. The reorder itself
        /// happens in DragStarted after DoDragDrop returns.
        /// </summary>
        private void sv_PreviewDrop(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();

            if (CustomTabItem.IsDragging == false)
                return;

            // The data is accepted only if one of its formats is exactly CustomTabItem, the format
            // name DragStarted registers.
            string[] AllFormats = e.Data.GetFormats();
            bool HasFormat = false;
            foreach (string FormatName in AllFormats)
            {
                if (FormatName.Equals("CustomTabItem"))
                {
                    HasFormat = true;
                    break;
                }
            }
            if (!HasFormat)
                return;


            Point currentPosition = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {
                // The adorner follows only horizontal movement: Left is the pointer's offset from
                // the press point and Top stays 0. With a press at X 120 and the pointer at X 200,
                // Left becomes 80.
                _adorner.Left = currentPosition.X - _startPoint.X;
                _adorner.Top = 0;
            }
        }

        /// <summary>
        /// For data without the CustomTabItem format, Effects is set to None to tell the drag
        /// source this target does not accept it. For tab drags the preview adorner moves as it
        /// does in the drop handler.
        /// </summary>
        private void sv_PreviewDragOver(object sender, DragEventArgs e)
        {
            string[] AllFormats = e.Data.GetFormats();
            bool HasFormat = false;
            foreach (string FormatName in AllFormats)
            {
                if (FormatName.Equals("CustomTabItem"))
                {
                    HasFormat = true;
                    break;
                }
            }
            if (!HasFormat)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // IsDragging is set true by sv_PreviewDragEnter; until then the adorner is not moved.
            if (CustomTabItem.IsDragging == false)
                return;

            Point currentPosition = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {
                _adorner.Left = currentPosition.X - _startPoint.X;
                _adorner.Top = 0;
            }
        }

        /// <summary>
        /// Leaving the strip removes the preview so it is not left over other controls.
        /// </summary>
        void sv_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Entering the strip during a drag creates the preview adorner from the sender and sets
        /// IsDragging, which the drag-over and drop handlers require.
        /// </summary>
        void sv_PreviewDragEnter(object sender, DragEventArgs e)
        {
            CreatePreviewAdorner(sender);
            CustomTabItem.IsDragging = true;
        }

        /// <summary>
        /// Starts a drag once the button is held and the pointer has moved past the system
        /// threshold, and only when a tab has been recorded as the dragged item and the pointer is
        /// over this control.
        /// </summary>
        void sv_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                if (IsDragEnough(e.GetPosition(GetTopContainer())))
                {
                    if (((CustomTabItem.DraggedCustomTabItem != null) && IsMouseOver == true))
                        if (e.LeftButton == MouseButtonState.Pressed)
                            DragStarted(sender);
                }
            }

            // The rest runs on every move over the strip. It stamps the book control's
            // df45324654rdfgddfgd record with the current time and brings its BookID and PageNum
            // in line with ew4r324dsfsd.
            if (this.IsMouseOver == false)
                return;

            if (System.Windows.Application.Current.MainWindow is mainWindow
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                BookControl MyBookControl = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (MyBookControl != null && MyBookControl.IsVisible == true && MyBookControl.IsEnabled == true && MyBookControl.ew4r324dsfsd != null && MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // When the IDs already match, only ctime is always refreshed; PageNum and
                    // updatestatus change only if the page differs. Otherwise BookID, PageNum and
                    // ctime are all overwritten and updatestatus is reset to None.
                    if (MyBookControl.ew4r324dsfsd.dsf3r3d == MyBookControl.df45324654rdfgddfgd.BookID)
                    {
                        DateTime dt1 = System.DateTime.Now;
                        MyBookControl.df45324654rdfgddfgd.ctime = dt1.Ticks;
                        if (MyBookControl.df45324654rdfgddfgd.PageNum != MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            MyBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            MyBookControl.df45324654rdfgddfgd.PageNum = MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        DateTime dt1 = System.DateTime.Now;
                        MyBookControl.df45324654rdfgddfgd.ctime = dt1.Ticks;
                        MyBookControl.df45324654rdfgddfgd.BookID = MyBookControl.ew4r324dsfsd.dsf3r3d;
                        MyBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        MyBookControl.df45324654rdfgddfgd.PageNum = MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }

            }

            // Move events over the strip are always marked handled, even when nothing was updated.
            e.Handled = true;
        }

        /// <summary>
        /// Releasing the button cancels any pending drag start and clears the static dragged tab,
        /// so a later move without a new press cannot start a drag.
        /// </summary>
        void sv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = false;

            CustomTabItem.DraggedCustomTabItem = null;

            RemovePreviewAdorner();
        }

        /// <summary>
        /// The press point is recorded in main-window content coordinates, the same reference
        /// GetTopContainer gives the move and drop handlers, so their differences line up.
        /// </summary>
        void sv_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragElement = e.Source as FrameworkElement;
            _startPoint = e.GetPosition(GetTopContainer());
            _isMouseDown = true;
        }


        /// <summary>
        /// Returns LeftHandNeighbor when the dragged tab sits immediately left of the hovered tab
        /// and RightHandNeighbor when it sits immediately right. Otherwise it returns None,
        /// including when either item is not in Items and IndexOf gives -1. With the dragged tab at
        /// index 3 and the hovered tab at 4, the result is LeftHandNeighbor.
        /// </summary>
        public TabItemNeighbors CheckNeighbors(CustomTabItem DraggedItem, CustomTabItem DragOverItem)
        {
            int oldPosition = this.Items.IndexOf(DraggedItem);
            int newPosition = this.Items.IndexOf(DragOverItem);


            if (oldPosition >= 0 && newPosition >= 0)
            {
                if (newPosition == oldPosition + 1)
                    return TabItemNeighbors.LeftHandNeighbor;

                if (newPosition == oldPosition - 1)
                    return TabItemNeighbors.RightHandNeighbor;
            }

            return TabItemNeighbors.None;
        }

        /// <summary>
        /// All drag positions are measured against the main window's content, so start, move and
        /// drop points share one coordinate space; the result is null if that content is not a
        /// FrameworkElement.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return System.Windows.Application.Current.MainWindow.Content as FrameworkElement;
        }

        /// <summary>
        /// True when the pointer has moved strictly more than the system minimum drag distance on
        /// either axis from the press point; enough movement on one axis alone is sufficient.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            bool result = false;

            bool bHorizontal = Math.Abs(point.X - _startPoint.X) >
                SystemParameters.MinimumHorizontalDragDistance;

            bool bVertical = Math.Abs(point.Y - _startPoint.Y) >
            SystemParameters.MinimumVerticalDragDistance;

            result = bHorizontal || bVertical;

            return result;
        }

        /// <summary>
        /// Runs the whole drag. It blocks in DragDrop.DoDragDrop until the drag ends, then uses the
        /// static DraggedCustomTabItem, DropedTabItem, tabItemClickedSection and
        /// DragItemRelatedToDropItem to decide the move. Every exit after OnlyOneDragAllow is set
        /// clears that flag and both static items, so the next drag starts clean.
        /// </summary>
        private void DragStarted(Object uiObject)
        {
            // && binds tighter than ||, so this aborts when Shift and Ctrl are both held on the
            // same side of the keyboard; left Shift with right Ctrl does not abort.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl) == true || Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl) == true)
            {
                return;
            }

            // OnlyOneDragAllow stops a second drag from starting while one is in progress, since
            // mouse moves can still be handled during the blocking DoDragDrop call.
            if (OnlyOneDragAllow == true)
                return;

            OnlyOneDragAllow = true;

            // A tab that has both an adorner layer and an editable text adorner is not dragged;
            // the pending drag is discarded and the flag released.
            if (CustomTabItem.DraggedCustomTabItem is CustomTabItem == true)
            {
                if (((CustomTabItem)CustomTabItem.DraggedCustomTabItem).adornerLayer != null)
                {
                    if (((CustomTabItem)CustomTabItem.DraggedCustomTabItem).editableTextBlockAdorner != null)
                    {
                        CustomTabItem.DraggedCustomTabItem = null;
                        OnlyOneDragAllow = false;
                        return;
                    }
                }
            }

            // Clearing _isMouseDown first keeps sv_PreviewMouseMove from calling DragStarted again
            // for the same press.
            _isMouseDown = false;

            Mouse.Capture(_dragElement);

            // The payload is registered under the format name CustomTabItem, the one the drag-over
            // and drop handlers test for, and the only effect offered is Link.
            DataObject data = new DataObject("CustomTabItem", uiObject);

            DragDropEffects de = DragDropEffects.Link;
            DragDrop.DoDragDrop(_dragElement, data, de);

            EndDragDrop();

            // With no drop target or no dragged tab recorded, nothing moves.
            if (CustomTabItem.DropedTabItem == null || CustomTabItem.DraggedCustomTabItem == null)
            {
                CustomTabItem.DraggedCustomTabItem = null;
                CustomTabItem.DropedTabItem = null;

                OnlyOneDragAllow = false;
                return;
            }

            // Dropping a tab on itself changes nothing.
            if (CustomTabItem.DropedTabItem == CustomTabItem.DraggedCustomTabItem)
            {
                CustomTabItem.DraggedCustomTabItem = null;
                CustomTabItem.DropedTabItem = null;

                OnlyOneDragAllow = false;
                return;
            }

            // These two checks skip drops that would leave the order unchanged. Take a tab at
            // index 3 dropped on the left half of the tab at 4: after removal that tab is at 3,
            // and inserting at 3 restores the same order. Take a tab at 4 dropped on the right
            // half of the tab at 3: after removal that tab is still at 3, and inserting at 4 gives
            // the same order again.
            if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection && CustomTabItem.DragItemRelatedToDropItem == TabItemNeighbors.LeftHandNeighbor)
            {
                CustomTabItem.DraggedCustomTabItem = null;
                CustomTabItem.DropedTabItem = null;

                OnlyOneDragAllow = false;
                return;
            }


            if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.RightSection && CustomTabItem.DragItemRelatedToDropItem == TabItemNeighbors.RightHandNeighbor)
            {
                CustomTabItem.DraggedCustomTabItem = null;
                CustomTabItem.DropedTabItem = null;

                OnlyOneDragAllow = false;
                return;
            }

            // When the dragged tab's Tag string is among the multi-selected tabs,
            // DragNDropMultiCustomTabItem moves the whole selection instead of using this
            // single-tab path.
            if (CustomTabItem.MultiSelectedCustomItem.Count > 0 && CustomTabItem.MultiSelectedCustomItem.Contains(CustomTabItem.DraggedCustomTabItem.Tag.ToString()))
            {
                DragNDropMultiCustomTabItem();

            }
            else
            {
                    // A drag flagged as a double click does not reorder anything.
                    if (CustomTabItem.IsDoubleClicked == false)
                    {
                        // LastCommand and CurrentSubCatID are read from allLibs before the move
                        // and stay null when that chain is missing; both go into the command built
                        // below.
                        fds43r45342dd LastCommand = null;
                        List<sdf3423dsfsd> AllExpandedTabItems = new List<sdf3423dsfsd>();

                        string CurrentSubCatID = null;
                        if (this.allLibs != null
                                    && this.allLibs.dsfoo32ro32o90s3 != null
                                    && this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            LastCommand = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                            CurrentSubCatID = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        }


                        // AllExpandedTabItems snapshots each tab's text and Tag in the order
                        // before the move and is handed to the command below.
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            sdf3423dsfsd NewItem = new sdf3423dsfsd((this.Items[i] as CustomTabItem).TabItemTextBlock.Text, (this.Items[i] as CustomTabItem).Tag.ToString());
                            AllExpandedTabItems.Add(NewItem);
                        }

                        // Both static items are re-resolved to the instances held in this
                        // control's Items by matching Tag, so the removal and IndexOf calls below
                        // work on the control's own items. If no tab matches, the static value is
                        // kept.
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            if ((this.Items[i] as CustomTabItem).Tag == (CustomTabItem.DraggedCustomTabItem as CustomTabItem).Tag)
                            {
                                CustomTabItem.DraggedCustomTabItem = this.Items[i] as CustomTabItem;
                                break;
                            }
                        }


                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            if ((this.Items[i] as CustomTabItem).Tag == CustomTabItem.DropedTabItem.Tag)
                            {
                                CustomTabItem.DropedTabItem = this.Items[i] as CustomTabItem;
                                break;
                            }
                        }

                        // The drop index is taken after the removal, so it already accounts for
                        // the gap. With tabs A B C D E and B dropped on the right half of D,
                        // removal gives A C D E, D is at 2, and B is inserted at 3, giving A C D B
                        // E.
                        RemoveItem(CustomTabItem.DraggedCustomTabItem as CustomTabItem);

                        int index2 = this.Items.IndexOf(CustomTabItem.DropedTabItem);
                        if (index2 >= 0)
                        {
                            if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.LeftSection)
                            {
                                this.Items.Insert(index2, CustomTabItem.DraggedCustomTabItem as CustomTabItem);

                            }
                            else if (CustomTabItem.tabItemClickedSection == TabItemClickedSection.RightSection)
                            {
                                this.Items.Insert(index2 + 1, CustomTabItem.DraggedCustomTabItem as CustomTabItem);
                            }

                            // The moved tab becomes selected, is scrolled into view and focused,
                            // and then TabItemChanged is raised with it.
                            this.SelectedItem = CustomTabItem.DraggedCustomTabItem as CustomTabItem;

                            CustomVirtualizingTabPanel MypdfTab1 = FindVirtualizingTabPanel(this);
                            if (MypdfTab1 != null)
                            {
                                MypdfTab1.MakeVisible(CustomTabItem.DraggedCustomTabItem as CustomTabItem, System.Windows.Rect.Empty);
                            }

                            (CustomTabItem.DraggedCustomTabItem as CustomTabItem).Focus();


                            if (TabItemChanged != null)
                            {
                                TabItemChanged(this, new TabItemEventArgs(CustomTabItem.DraggedCustomTabItem as CustomTabItem));
                            }


                            // Calls kjfgh34fgdhhgf on allLibs.dsfoo32ro32o90s3, then calls
                            // fhfg546hggfh5654gfg on the first entry of sdf34e23fds whose
                            // adfs234dfsdfd equals y4543dsfs3432dfd.
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                                    break;
                                }
                            }
                            // FileCommandStack.IsWorkingOnFiles stays true only while the
                            // order-change command is built and enqueued on the main window's
                            // MyFileCommandStack. The command carries the previous command, the
                            // sub-category ID, the pre-move tab list, this control's type, the
                            // creation time and, when allControls is present, sada5643543 as
                            // TabControlID.
                            FileCommandStack.IsWorkingOnFiles = true;
                            ChangeOrderSubCatCommandItem NewCommandItem = new ChangeOrderSubCatCommandItem(((mainWindow)System.Windows.Application.Current.MainWindow).MyFileCommandStack, LastCommand, CurrentSubCatID, AllExpandedTabItems);
                            NewCommandItem.TabType = TabControlType.CustomTabControl;
                            NewCommandItem.CreatedTimeTick = System.DateTime.Now.Ticks;
                            if (System.Windows.Application.Current.MainWindow is mainWindow == true && ((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null)
                            {
                                NewCommandItem.TabControlID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.sada5643543;
                            }

                            ((mainWindow)System.Windows.Application.Current.MainWindow).MyFileCommandStack.Enqueue(NewCommandItem);

                            FileCommandStack.IsWorkingOnFiles = false;


                        }

                    }
            }


            // Normal completion, including the multi-tab and double-click paths, clears the flag
            // and both static items the same way the early exits do.
            OnlyOneDragAllow = false;

            CustomTabItem.DraggedCustomTabItem = null;
            CustomTabItem.DropedTabItem = null;
        }


    }
}
