/*
 * Handles keyboard navigation and drag-and-drop reordering for the right-hand tab strip. The
 * preview key handler first sends keys to whichever pane `LeftTabControl.PrevTab` or
 * `mainWindow.KeyFocus` names. It then handles Ctrl and Alt pane switching and Up/Down/Home/End
 * selection, and records "Right" as the pane last driven by keys. For dragging, mouse-down records
 * the source element and start point, and mouse-move calls `DragStarted` once the system drag
 * threshold is passed. Drag enter, over and drop move a preview adorner, all measured in
 * main-window-content coordinates. `DragStarted` runs the blocking `DoDragDrop`, then reads static
 * `RightTabItem` fields set during the drag to decide whether and where to reinsert the item, and
 * queues an undo-style command for the new order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SyleVia.Controls;
using System.Windows.Automation.Peers;
using SyleVia.BookData;
using System.Text.RegularExpressions;
using System.Management;
using SyleVia.Tab.Left;

namespace SyleVia.Tab.Right
{
    public partial class RightTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Tunneling key handler for the whole tab strip. It runs in four stages: redirect to the
        /// previously keyed pane, pane switching with Ctrl or Alt, keeping focus on another pane
        /// whose item raised the key, and finally this strip's own navigation. Any stage that
        /// consumes the key marks it handled and returns. Keys no stage handles fall through to the
        /// TabControl default.
        /// </summary>
        private void RightTabControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            #region TABS_FOCUS_KEY_BINDING

            // Any key other than Up or Down ends key-repeat mode on all four tab controls. Only
            // the Up and Down branches below set `IsKeying` back to true.
            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                Interface.LeftTopTab.LeftTopTabControl.IsKeying = false;
                Tab.Left.LeftTabControl.IsKeying = false;
                Interface.Tab.CustomTabControl.IsKeying = false;
                IsKeying = false;
            }

            // Tab is always swallowed, so the Tab key never moves focus out of or within this
            // strip.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }

            // While any tab item in any of the four strips is editing its text, the key is left
            // unhandled so the editor receives it.
            if (LeftTabItem.IsEditingText || Interface.Tab.CustomTabItem.IsEditingText || RightTabItem.IsEditingText || Interface.LeftTopTab.LeftTopTabItem.IsEditingText)
            {
                return;
            }

            // Redirect stage. If another pane was the last one driven by keys and it has items,
            // keyboard focus goes back to it and this key is consumed. The remaining stages only
            // run when no such pane is named or the named pane is unavailable. `allControls` may
            // still be null here because it is only refreshed further down, hence the null checks.
            if (LeftTabControl.PrevTab == "Custom")
            {
                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                {
                    if (!allControls.saddasdweqwewqeqwe.IsKeyboardFocused)
                    {
                        System.Windows.Input.Keyboard.ClearFocus();
                        System.Windows.Input.Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                    }
                    e.Handled = true;
                    return;
                }
            }
            else if (LeftTabControl.PrevTab == "Left")
            {
                if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                {
                    allControls.dfd967856dfg.Focus();
                    System.Windows.Input.Keyboard.ClearFocus();
                    System.Windows.Input.Keyboard.Focus(allControls.dfd967856dfg);
                    e.Handled = true;
                    return;
                }
            }
            else if (LeftTabControl.PrevTab == "LeftTop")
            {
                // The top-left tab control is looked up by its XAML name on the main window rather
                // than through `allControls`.
                SyleVia.Interface.LeftTopTab.LeftTopTabControl myLeftTopTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (myLeftTopTabControl != null && myLeftTopTabControl.Items.Count > 0)
                {
                    myLeftTopTabControl.Focus();
                    System.Windows.Input.Keyboard.ClearFocus();
                    System.Windows.Input.Keyboard.Focus(myLeftTopTabControl);
                    e.Handled = true;
                    return;
                }
            }
            else if (mainWindow.KeyFocus == FocusTarget.BookControl)
            {
                if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    allControls.dsfwsdrfr3432.Focus();
                    System.Windows.Input.Keyboard.ClearFocus();
                    System.Windows.Input.Keyboard.Focus(allControls.dsfwsdrfr3432);
                    e.Handled = true;
                    return;
                }
            }
 
            #endregion

            // Own navigation runs only with a selection and outside an item move
            // (`IsWorkingOnData` is true while `DragStarted` removes an item). The selected item
            // must also have neither adorner, which is the case when it is not in text editing. A
            // non-null selection also guarantees `Items` has at least one entry, which the Home
            // branch relies on.
            if (SelectedItem != null && IsWorkingOnData == false && (SelectedItem as RightTabItem).adornerLayer == null && (SelectedItem as RightTabItem).editableTextBlockAdorner == null)
            {
                // The virtualizing panel from the template supplies scrolling. Without it the key
                // is left unhandled.
                VirtualizingRightTabPanel panel = this.Template.FindName("PART_RightTabPanel", this) as VirtualizingRightTabPanel;
                if (panel == null)
                {
                    return;
                }

                Keyboard.ClearFocus();
                Keyboard.Focus(this);
 
                // Refreshes the cached control set from the main window before the pane-switching
                // checks that use it.
                allControls = (Application.Current.MainWindow as mainWindow).allControls;

                #region TABS_FOCUS_KEY_BINDING
               
                // Keyboard.IsKeyDown reads the physical key state, so these checks work whichever
                // key in the combination raised the event.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Left))
                    {
                        // Ctrl+Up or Ctrl+Left moves keyboard navigation to the custom tab
                        // control, provided it has items.
                        if (allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                        {
                            LeftTabControl.PrevTab = "Custom";
                            mainWindow.KeyFocus = FocusTarget.CustomTabControl;
                            Interface.Tab.CustomVirtualizingTabPanel panelCustomTab = allControls.saddasdweqwewqeqwe.Template.FindName("PART_TabPanel", allControls.saddasdweqwewqeqwe) as Interface.Tab.CustomVirtualizingTabPanel;
                            if (panelCustomTab != null)
                            {
                                // Highlights at most eleven items starting at the first visible
                                // one. For example, with 30 items and `FirstVisibleIndex` 5, items
                                // 5 through 15 get a highlight. With 8 items and
                                // `FirstVisibleIndex` 0, the end is clamped to 7. The selected
                                // item is highlighted as well, even when it lies outside that
                                // range.
                                int endIndex = allControls.saddasdweqwewqeqwe.Items.Count - 1;
                                if(panelCustomTab.FirstVisibleIndex + 10 < endIndex)
                                {
                                    endIndex = panelCustomTab.FirstVisibleIndex + 10;
                                }
                                for (int i = panelCustomTab.FirstVisibleIndex; i <= endIndex; i++)
                                {
                                    (allControls.saddasdweqwewqeqwe.Items[i] as Interface.Tab.CustomTabItem).CreateHighLightAdorner();
                                }
                            }

                            (allControls.saddasdweqwewqeqwe.SelectedItem as Interface.Tab.CustomTabItem).CreateHighLightAdorner();

                            allControls.saddasdweqwewqeqwe.Focus();
                            System.Windows.Input.Keyboard.ClearFocus();
                            System.Windows.Input.Keyboard.Focus(allControls.saddasdweqwewqeqwe);

                            e.Handled = true;
                            return;
                        }
                    }
                }

                // Alt+Left hands navigation to the book control. In WPF, Alt combinations arrive
                // with `e.Key` set to `Key.System`, so only the key-state check identifies Left
                // here. The key is consumed even when the book control is unavailable.
                if (Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftAlt))
                {
                    if (Keyboard.IsKeyDown(Key.Left))
                    {
                        if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                        {
                            // Besides taking focus, the book control is marked as the key target
                            // through `PrevTab`, its `IsFocus` flag and `mainWindow.KeyFocus`.
                            // This lets the redirect stage send later keys back to it.
                            Left.LeftTabControl.PrevTab = "Book";
                            allControls.dsfwsdrfr3432.CreateHighLightAdorner();
                            allControls.dsfwsdrfr3432.Focusable = true;
                            allControls.dsfwsdrfr3432.Focus();
                            System.Windows.Input.Keyboard.ClearFocus();
                            System.Windows.Input.Keyboard.Focus(allControls.dsfwsdrfr3432);
                            allControls.dsfwsdrfr3432.IsFocus = true;
                            mainWindow.KeyFocus = FocusTarget.BookControl;
                        }
                        e.Handled = true;
                        return;
                    }
                } 

                // Without Ctrl held, a key raised by an item of another pane keeps focus on that
                // pane instead of driving this strip. The region directive between this `if` and
                // its brace has no effect on the block.
                if(!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))

                #endregion
                {

                    #region TABS_FOCUS_KEY_BINDING

                    if (LeftTabControl.PrevTab == "Left")
                    {
                        // For the left pane only Up and Down are kept there. For the custom and
                        // top-left panes it is Left and Right. Other keys continue to this strip's
                        // own handling.
                        if (e.Key == Key.Up || e.Key == Key.Down)
                        {
                            if (e.OriginalSource is Tab.Left.LeftTabItem)
                            {
                                if (allControls.dfd967856dfg != null && allControls.dfd967856dfg.Items.Count > 0)
                                {
                                    if (!allControls.dfd967856dfg.IsKeyboardFocused)
                                    {
                                        System.Windows.Input.Keyboard.ClearFocus();
                                        System.Windows.Input.Keyboard.Focus(allControls.dfd967856dfg);
                                    }

                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                    }

                    if (LeftTabControl.PrevTab == "Custom")
                    {
                        if (e.Key == Key.Left || e.Key == Key.Right)
                        {
                            if (e.OriginalSource is Interface.Tab.CustomTabItem)
                            {
                                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                                {
                                    if (!allControls.saddasdweqwewqeqwe.IsKeyboardFocused)
                                    {
                                        System.Windows.Input.Keyboard.ClearFocus();
                                        System.Windows.Input.Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                                    }
                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                    }

                    if (LeftTabControl.PrevTab == "LeftTop")
                    {
                        if (e.Key == Key.Left || e.Key == Key.Right)
                        {
                            if (e.OriginalSource is SyleVia.Interface.LeftTopTab.LeftTopTabItem)
                            {
                                SyleVia.Interface.LeftTopTab.LeftTopTabControl myLeftTopTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                                if (myLeftTopTabControl != null && myLeftTopTabControl.Items.Count > 0)
                                {
                                    if (!myLeftTopTabControl.IsKeyboardFocused)
                                    {
                                        System.Windows.Input.Keyboard.ClearFocus();
                                        System.Windows.Input.Keyboard.Focus(myLeftTopTabControl);
                                    }

                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                    }

                    // A key raised by the book control while it is the key target goes back to
                    // that control.
                    if (mainWindow.KeyFocus == FocusTarget.BookControl)
                    {
                        if (e.OriginalSource is BookControl)
                        {
                            if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null && allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                            {
                                allControls.dsfwsdrfr3432.Focus();
                                System.Windows.Input.Keyboard.ClearFocus();
                                System.Windows.Input.Keyboard.Focus(allControls.dsfwsdrfr3432);
                                e.Handled = true;
                                return;
                            }
                        }
                    }

                    #endregion
                }

                // Every key that gets this far makes this strip the last keyed pane. The redirect
                // stage in the other strips reads this value.
                LeftTabControl.PrevTab = "Right";


                // Repeat detection for Up. A press within 0.2 seconds of the previous Up or Down
                // counts as rapid keying and sets `IsKeying`. For example, presses at 0.00 s and
                // 0.15 s set it true, and a next press at 0.50 s sets it false. `PrevTime` of 0
                // means no earlier press has been recorded, so the first press only stores the
                // time.
                if (e.Key == Key.Up)
                {
                    DateTime now = DateTime.Now;
                    if (PrevTime == 0)
                    {
                        PrevTime = now.Ticks;
                    }
                    else if (TimeSpan.FromTicks(now.Ticks - PrevTime).TotalSeconds < 0.2)
                    {
                        PrevTime = now.Ticks;
                        IsKeying = true;
                        // On rapid keying, every highlight adorner that still has a timer has that
                        // timer stopped and cleared and is detached. This is done only when the
                        // selected item has one.
                        if ((SelectedItem as RightTabItem)._RightTabHighLightAdorner != null)
                        {
                            for (int o = 0; o < Items.Count; o++)
                            {
                                if ((Items[o] as RightTabItem)._RightTabHighLightAdorner != null && (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer != null)
                                {
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer.Stop();
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer = null;
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.Detach();
                                }
                            }
                        }
                    }
                    else
                    {
                        PrevTime = now.Ticks;
                        IsKeying = false;
                    }

                    // Moves the selection up by one, stopping at index 0. The panel is scrolled
                    // one line and then asked to bring the new selection into view.
                    int prevIndex = this.SelectedIndex - 1;
                    if (prevIndex >= 0)
                    {
                        this.SelectedIndex = prevIndex;
                        panel.LineUp();
                        panel.MakeVisible(Items[this.SelectedIndex] as Visual, Rect.Empty);
                    }

                    // Focus is put back on the strip itself, so the next arrow key again arrives
                    // here.
                    System.Windows.Input.Keyboard.Focus(this);

                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.Down)
                {
                    // Same repeat detection as for Up, sharing `PrevTime`, so alternating Up and
                    // Down presses also count as rapid keying.
                    DateTime now = DateTime.Now;
                    if (PrevTime == 0)
                    {
                        PrevTime = now.Ticks;
                    }
                    else if (TimeSpan.FromTicks(now.Ticks - PrevTime).TotalSeconds < 0.2)
                    {
                        PrevTime = now.Ticks;
                        IsKeying = true;
                        if ((SelectedItem as RightTabItem)._RightTabHighLightAdorner != null)
                        {
                            for (int o = 0; o < Items.Count; o++)
                            {
                                if ((Items[o] as RightTabItem)._RightTabHighLightAdorner != null && (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer != null)
                                {
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer.Stop();
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.dispatcherTimer = null;
                                    (Items[o] as RightTabItem)._RightTabHighLightAdorner.Detach();
                                }
                            }
                        }
                    }
                    else
                    {
                        PrevTime = now.Ticks;
                        IsKeying = false;
                    }

                    // Moves the selection down by one, stopping at the last item.
                    int nextIndex = this.SelectedIndex + 1;
                    if (nextIndex < Items.Count)
                    {
                        this.SelectedIndex = nextIndex;
                        panel.LineDown();
                        if (this.SelectedIndex >= 0)
                        {
                            panel.MakeVisible(Items[this.SelectedIndex] as Visual, Rect.Empty);
                        }
                    }

                    System.Windows.Input.Keyboard.Focus(this);

                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.Home)
                {
                    // Home selects the first item. `Items` is non-empty because a selection
                    // exists.
                    this.SelectedIndex = 0;
                    panel.MakeVisible(Items[this.SelectedIndex] as Visual, Rect.Empty);
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.End)
                {
                    // End selects the last item.
                    this.SelectedIndex = Items.Count - 1;
                    if (this.SelectedIndex >= 0)
                    {
                        panel.MakeVisible(Items[this.SelectedIndex] as Visual, Rect.Empty);
                    }
                    e.Handled = true;
                    return;
                }
                else if (e.Key == Key.Left || e.Key == Key.Right)
                {
                    // Left and Right are consumed so the base TabControl does not change the
                    // selection with them.
                    e.Handled = true;
                    return;
                }
            }

        }

        /// <summary>
        /// Preview Drop effect
        /// </summary>
        private void sv_PreviewDrop(object sender, DragEventArgs e)
        {
            // Only acts while a drag has entered this strip (`IsDragging` is set in the drag-enter
            // handler).
            if (RightTabItem.IsDragging == false)
            {
                return;
            }

            //Check if the Item being dragged is a RightItem.
            string[] formats = e.Data.GetFormats();
            // Accepts only data carrying the "RightTabItem" format, which is the format
            // `DragStarted` puts into its DataObject.
            bool IsRightTabItemBeingDragged = false;

            foreach (string s in formats)
            {
                if (s.Equals("RightTabItem"))
                {
                    IsRightTabItemBeingDragged = true;
                    break;
                }
            }
            if (IsRightTabItemBeingDragged == false)
            {
                return;
            }

            //Real-time position of the mouse.
            Point p = e.GetPosition(GetTopContainer());

            // Places the preview adorner at the pointer offset from the press point. For example,
            // a press at (40, 100) and a drop at (60, 130) give Left 20 and Top 30.
            if (_adorner != null)
            {
                _adorner.Left = p.X - _startPoint.X;
                _adorner.Top = p.Y - _startPoint.Y;
            }
        }


        /// <summary>
        /// Preview drag over event
        /// </summary>
        private void sv_PreviewDragOver(object sender, DragEventArgs e)
        {
            //Check if the Item being dragged is a RightItem.
            string[] formats = e.Data.GetFormats();
            bool IsRightTabItemBeingDragged = false;

            foreach (string s in formats)
            {
                if (s.Equals("RightTabItem"))
                {
                    IsRightTabItemBeingDragged = true;
                    break;
                }
            }

            // Foreign data gets no allowed effect, so the system shows a no-drop cursor over this
            // strip.
            if (IsRightTabItemBeingDragged == false)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (RightTabItem.IsDragging == false)
            {
                return;
            }

            //Real-time position of the mouse.
            Point p = e.GetPosition(GetTopContainer());

            // While dragging, the preview follows the pointer only vertically. Left is pinned to
            // 0, and Top is the vertical distance from the press point, such as 130 − 100 = 30.
            if (_adorner != null)
            {
                _adorner.Left = 0;
                _adorner.Top = p.Y - _startPoint.Y;
            }
        }

        /// <summary>
        /// Preview drag leave event
        /// </summary>
        private void sv_PreviewDragLeave(object sender, DragEventArgs e)
        {
            // Removes the drag preview whenever the drag leaves the element.
            RemovePreviewAdorner();
        }

        /// <summary>
        /// Preview drag enter event
        /// </summary>
        private void sv_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Entering with a drag creates the preview adorner and sets the flag that the drop and
            // drag-over handlers check before moving it.
            CreatePreviewAdorner(sender);
            RightTabItem.IsDragging = true;
        }

        /// <summary>
        /// Preview mouse move event.
        /// </summary>
        private void sv_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            //Check for the drag threshold and if the drag can be
            //initiated from the visual element.
            if (_isMouseDown == true && IsDragEnough(e.GetPosition(GetTopContainer())) && RightTabItem.DraggedCustomTabItem != null && this.IsMouseOver && e.LeftButton == MouseButtonState.Pressed)
            {
                // A drag starts only if the left button went down in this strip and is still
                // pressed. The pointer must also have passed the system drag distance, an item
                // must be recorded as dragged, and the mouse must be over this strip.
                // `DragStarted` blocks until the drag-and-drop operation ends.
                DragStarted(sender);
                e.Handled = true;
            }

            if (!this.IsMouseOver)
            {
                return;
            }
            
            // Each mouse move over the strip also stamps the visible, enabled book control's
            // record with the current time in ticks.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 as BookControl;
                if (MyBookControl != null && MyBookControl.IsVisible && MyBookControl.IsEnabled && MyBookControl.ew4r324dsfsd != null && MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // If the record already refers to the shown book, only a changed page number
                    // is copied, and that resets `updatestatus` to None. Otherwise the book id and
                    // page number are both copied and the status is reset.
                    if (MyBookControl.ew4r324dsfsd.dsf3r3d == MyBookControl.df45324654rdfgddfgd.BookID)
                    {
                        DateTime now = DateTime.Now;
                        MyBookControl.df45324654rdfgddfgd.ctime = now.Ticks;

                        if (MyBookControl.df45324654rdfgddfgd.PageNum != MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            MyBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            MyBookControl.df45324654rdfgddfgd.PageNum = MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        DateTime now = DateTime.Now;
                        MyBookControl.df45324654rdfgddfgd.ctime = now.Ticks;
                        MyBookControl.df45324654rdfgddfgd.BookID = MyBookControl.ew4r324dsfsd.dsf3r3d;
                        MyBookControl.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        MyBookControl.df45324654rdfgddfgd.PageNum = MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
            }
            
            // Marking the tunneling event handled stops it reaching child elements. It also stops
            // MouseMove handlers registered without `handledEventsToo`.
            e.Handled = true;
        }

        /// <summary>
        /// Preview mouse left button up event.
        /// </summary>
        private void sv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button clears the dragged item and the press flag, so later mouse
            // moves cannot start a drag from this press.
            RightTabItem.DraggedCustomTabItem = null;
            _isMouseDown = false;
        }

        /// <summary>
        /// Preview mouse left button down event
        /// </summary>
        private void sv_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The start point is measured against the main window content, the same space used by
            // `IsDragEnough` and the adorner offsets.
            _dragElement = e.Source as FrameworkElement;
            _startPoint = e.GetPosition(GetTopContainer());
            _isMouseDown = true;
        }

        #region INFO_DISCOVERY_METHDOS

        /// <summary>
        /// Check if Draggitem is above or below Droppingitem
        /// </summary>
        public TabItemNeighbors CheckNeighbors(RightTabItem DraggedItem, RightTabItem DragOverItem)
        {
            // IndexOf returns −1 for an item not in this strip, which leads to None.
            int ItemPos = this.Items.IndexOf(DraggedItem);
            int ItemDraggedOverPos = this.Items.IndexOf(DragOverItem);

            if (ItemPos >= 0 && ItemDraggedOverPos >= 0)
            {
                // For example, with the dragged item at index 3, an item at 4 gives
                // UpHandNeighbor, an item at 2 gives DownHandNeighbor, and any other index gives
                // None.
                if (ItemDraggedOverPos == ItemPos + 1)
                {
                    return TabItemNeighbors.UpHandNeighbor;
                }
                if (ItemDraggedOverPos == ItemPos - 1)
                {
                    return TabItemNeighbors.DownHandNeighbor;
                }
            }
            return TabItemNeighbors.None;
        }

        /// <summary>
        /// Returns the top level container so that the preview adorner 
        /// can be ploughed over the virual tabitems.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            // Using the window content as the one reference element keeps press, move and drag
            // positions comparable across virtualized tab items.
            return Application.Current.MainWindow.Content as FrameworkElement;
        }

        /// <summary>
        /// Method that checks if the drag amount has 
        /// exceeded the preset horizontal and vertical limits.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            // The comparison is strict and either axis is enough. If the vertical minimum were 4,
            // a move from y 10 to 13 would not start a drag, while a move to 15 would.
            bool xDrag = Math.Abs(point.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            bool yDrag = Math.Abs(point.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance;

            return xDrag || yDrag;
        }

        #endregion

        #region DRAG DROP

        /// <summary>
        /// Runs the drag-and-drop for one tab item and then applies the result. `OnlyOneDragAllow`
        /// guards against reentry. Every exit path clears it together with the static dragged and
        /// dropped item fields.
        /// </summary>
        private void DragStarted(Object uiObject)
        {
            // Because `&&` binds tighter than `||`, the drag is refused only for left Shift with
            // left Ctrl, or right Shift with right Ctrl.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl))
            {
                return;
            }

            if (OnlyOneDragAllow)
            {
                return;
            }
            OnlyOneDragAllow = true;

            // An item whose text is being edited (both adorners present) cannot be dragged.
            if (RightTabItem.DraggedCustomTabItem is RightTabItem && (RightTabItem.DraggedCustomTabItem as RightTabItem).adornerLayer != null && (RightTabItem.DraggedCustomTabItem as RightTabItem).editableTextBlockAdorner != null)
            {
                RightTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Clearing the press flag first stops mouse moves during the drag from calling
            // `DragStarted` again.
            _isMouseDown = false;
            Mouse.Capture(_dragElement);
            // The "RightTabItem" format is what the drop and drag-over handlers look for, and the
            // payload is the element passed in as `uiObject`.
            DataObject data = new DataObject("RightTabItem", uiObject);
            DragDropEffects allowedEffects = DragDropEffects.Link;
            // DoDragDrop returns only after a drop or cancel. During that time the drop target is
            // expected to fill `RightTabItem.DropedTabItem` and the clicked section.
            DragDrop.DoDragDrop(_dragElement, data, allowedEffects);
            EndDragDrop();
            // No drop target, or a dragged item cleared during the drag, means nothing moves.
            if (RightTabItem.DropedTabItem == null || RightTabItem.DraggedCustomTabItem == null)
            {
                RightTabItem.DropedTabItem = null;
                RightTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            if (RightTabItem.DropedTabItem == RightTabItem.DraggedCustomTabItem)
            {
                RightTabItem.DropedTabItem = null;
                RightTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Dropping on the left section of the item directly after the dragged one would put it
            // back where it was. For example, dragging index 2 before item 3 lands again at 2, so
            // nothing is done.
            if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.LeftSection && RightTabItem.DragItemRelatedToDropItem == TabItemNeighbors.UpHandNeighbor)
            {
                RightTabItem.DropedTabItem = null;
                RightTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Likewise, dropping on the right section of the item directly before it would leave
            // the order unchanged.
            if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.RightSection && RightTabItem.DragItemRelatedToDropItem == TabItemNeighbors.DownHandNeighbor)
            {
                RightTabItem.DropedTabItem = null;
                RightTabItem.DraggedCustomTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // If the dragged item is among the multi-selected items (matched by `Tag` string), the
            // whole selection is moved by the multi-item routine instead.
            if (RightTabItem.MultiSelectedRightItem.Count > 0 && RightTabItem.MultiSelectedRightItem.Contains(RightTabItem.DraggedCustomTabItem.Tag.ToString()))
            {
                DragNDropMultiRightTabItems();
            }
            else if(RightTabItem.IsDoubleClicked == false)
            {
                // Captures each item's text and `Tag` in the current order before changing
                // anything. This list is handed to the command recorded below.
                dsfgsedfsdfds343 OrderBefore = null;
                List<sdf3423dsfsd> TabItemOrderBefore = new List<sdf3423dsfsd>();

                for (int i = 0; i < this.Items.Count; i++)
                {
                    sdf3423dsfsd tabitem = new sdf3423dsfsd((this.Items[i] as RightTabItem).TabItemTextBlock.Text, (this.Items[i] as RightTabItem).Tag.ToString());
                    TabItemOrderBefore.Add(tabitem);
                }

                // Items are matched by `Tag` string, not by reference. The dragged and dropped
                // fields are reassigned to the actual instances found in `Items`.
                int dInx = -1;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if ((this.Items[i] as RightTabItem).Tag.ToString() == (RightTabItem.DraggedCustomTabItem as RightTabItem).Tag.ToString())
                    {
                        RightTabItem.DraggedCustomTabItem = this.Items[i] as RightTabItem;
                        // `IsWorkingOnData` is true during the removal, which the key handler
                        // checks before navigating.
                        IsWorkingOnData = true;
                        this.Items.RemoveAt(i);
                        IsWorkingOnData = false;
                        break;            
                    }
                }

                // The drop index is searched after the removal, so it already reflects the
                // shortened list.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if ((this.Items[i] as RightTabItem).Tag.ToString() == RightTabItem.DropedTabItem.Tag.ToString())
                    {
                        RightTabItem.DropedTabItem = this.Items[i] as RightTabItem;
                        dInx = i;
                        break;
                    }
                }

                // The left section inserts before the drop target and the right section inserts
                // after it. For example, in A B C D E, dragging B to the right of D removes B to
                // give A C D E, finds D at 2 and inserts at 3, giving A C D B E. Dropping on the
                // left of D gives A C B D E.
                if (dInx >= 0)
                {
                    if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.LeftSection)
                    {
                        this.Items.Insert(dInx, RightTabItem.DraggedCustomTabItem as RightTabItem);
                    }
                    else if (RightTabItem.tabItemClickedSection == RightTabItemClickedSection.RightSection)
                    {
                        this.Items.Insert(dInx + 1, RightTabItem.DraggedCustomTabItem as RightTabItem);
                    }

                    // The moved item becomes selected, is scrolled into view and takes focus, and
                    // listeners of `TabItemChanged` are told about it.
                    this.SelectedItem = RightTabItem.DraggedCustomTabItem as RightTabItem;

                    VirtualizingRightTabPanel vpanel = FindVirtualizingTabPanel(this);
                    if (vpanel != null)
                    {
                        vpanel.MakeVisible(RightTabItem.DraggedCustomTabItem as RightTabItem, Rect.Empty);
                    }

                    (RightTabItem.DraggedCustomTabItem as RightTabItem).Focus();

                    if (TabItemChanged != null)
                    {
                        TabItemChanged(this, new RightTabItemEventArgs(RightTabItem.DraggedCustomTabItem as RightTabItem));
                    }

                    // Without this object no order change is recorded, and the drag state is
                    // reset.
                    if (allLibs.dsfoo32ro32o90s3 == null)
                    {
                        OnlyOneDragAllow = false;
                        RightTabItem.DraggedCustomTabItem = null;
                        RightTabItem.DropedTabItem = null;
                        return;
                    }
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    OrderBefore = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                    OrderBefore.dfgdsfg454fdg454();

                    #region RECORD_COMMAND_FILE

                    // `IsWorkingOnFiles` is raised while the command is built and enqueued, then
                    // lowered.
                    FileCommandStack.IsWorkingOnFiles = true;
                    // The command receives the command stack, the order object prepared just
                    // above, and the text/`Tag` snapshot taken before the move. It is tagged with
                    // this strip's type, the creation time in ticks and, when available, the tab
                    // control's id.
                    ChangeOrderBookCommandItem cItem = new ChangeOrderBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, OrderBefore, TabItemOrderBefore);

                    cItem.TabType = TabControlType.RightTabControl;
                    cItem.CreatedTimeTick = DateTime.Now.Ticks;
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        cItem.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.dsfds86745vbcvcx;
                    }

                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(cItem);

                    FileCommandStack.IsWorkingOnFiles = false;

                    #endregion
                }
            }

            // Final reset for the multi-item path, the double-clicked case, a drop target not
            // found after removal, and a completed single-item move.
            OnlyOneDragAllow = false;
            RightTabItem.DraggedCustomTabItem = null;
            RightTabItem.DropedTabItem = null;
        }

        #endregion

    }
}
