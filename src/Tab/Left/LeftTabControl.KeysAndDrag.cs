/*
 * Gives the left tab strip its keyboard navigation and its drag-to-reorder behaviour.
 * PreviewKeyDown first sends the key back to whichever control last took keyboard focus (tracked
 * in PrevTab and mainWindow.KeyFocus), then handles Ctrl and Alt chords that move focus to other
 * controls, and only then moves the selection with Up, Down, Home and End. A drag begins with the
 * mouse-down handler, which records a start point, and the mouse-move handler, which calls
 * DragStarted once the pointer has moved far enough. DragStarted blocks inside DoDragDrop while
 * the scroll viewer preview handlers move the preview adorner. When DoDragDrop returns,
 * DragStarted reads the static drop state on LeftTabItem and either reorders Items and enqueues a
 * ChangeOrderTopCatCommandItem, or resets that state.
 */
using SyleVia.BookData;
using System;
using System.Collections.Generic;

using System.Linq;

using System.Windows;
using System.Windows.Media;

using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Early returns run in a fixed order: key-repeat reset, Tab, text editing, redirection to
        /// another focused control, and only then this strip's own navigation.
        /// </summary>
        private void LeftTabControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Up or Down clears IsKeying on all four tab controls, so the
            // fast-repeat state set further down ends as soon as another key is pressed.
            if (!(e.Key == Key.Up || e.Key == Key.Down))
            {
                SyleVia.Interface.LeftTopTab.LeftTopTabControl.IsKeying = false;
                IsKeying = false;
                SyleVia.Interface.Tab.CustomTabControl.IsKeying = false;

                SyleVia.Tab.Right.RightTabControl.IsKeying = false;
            }
            // Tab is swallowed so that WPF's Tab focus traversal never moves focus out of this
            // strip.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
            // While any of the four tab item types is editing its text, the method returns without
            // setting Handled, so the key reaches the editor unchanged.
            if (LeftTabItem.IsEditingText || SyleVia.Interface.Tab.CustomTabItem.IsEditingText || SyleVia.Tab.Right.RightTabItem.IsEditingText || SyleVia.Interface.LeftTopTab.LeftTopTabItem.IsEditingText)
            {
                return;
            }
            // When another control was the last keyboard target, focus is pushed back to it and
            // the key is handled, so this strip ignores the key. If that control has no items, the
            // chain falls through to this strip's own handling.
            if (PrevTab == "Custom")
            {
                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                {

                    // Focus is reset only when the control does not already hold keyboard focus,
                    // but the key is handled in both cases.
                    if (!allControls.saddasdweqwewqeqwe.IsKeyboardFocused)
                    {
                        Keyboard.ClearFocus();
                        Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                    }

                    e.Handled = true;
                    return;
                }
            }
            else if (PrevTab == "Right")
            {
                if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                {
                    // Focus() is called before Keyboard.Focus, so the control is given both
                    // logical focus and keyboard focus.
                    allControls.dsfssdf34r23423.Focus();
                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dsfssdf34r23423);

                    e.Handled = true;
                    return;
                }
            }
            else if (PrevTab == "LeftTop")
            {
                // The top-left control is found by name on the main window on every call, not
                // through allControls.
                SyleVia.Interface.LeftTopTab.LeftTopTabControl cntt = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                if (cntt != null && cntt.Items.Count > 0)
                {
                    cntt.Focus();

                    Keyboard.ClearFocus();

                    Keyboard.Focus(cntt);

                    e.Handled = true;
                    return;
                }
            }
            else if (mainWindow.KeyFocus == FocusTarget.BookControl)
            {
                // The book branch tests mainWindow.KeyFocus instead of PrevTab, and redirects only
                // while dsfwsdrfr3432 has a non-null ew4r324dsfsd.
                if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {

                    allControls.dsfwsdrfr3432.Focus();

                    Keyboard.ClearFocus();
                    Keyboard.Focus(allControls.dsfwsdrfr3432);

                    e.Handled = true;
                    return;
                }
            }
            // Navigation needs a selected tab, no data work in progress and no editing adorner on
            // the selected item. Because SelectedItem is not null here, Items holds at least one
            // entry in every branch below.
            if (SelectedItem != null && !IsWorkingOnData && (SelectedItem as LeftTabItem).adornerLayer == null && (SelectedItem as LeftTabItem).editableTextBlockAdorner == null)
            {
                
               // The template panel is needed to scroll the selection into view. Without it the
               // method returns and leaves the key unhandled.
               VirtualizingLeftTabPanel mytabpanel = this.Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;
               if (mytabpanel == null) {return;}

                Keyboard.ClearFocus();
                Keyboard.Focus(this);
                // allControls is reloaded from the main window so the chord branches below use its
                // current controls.
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                // The chord is detected by polling the key state with Keyboard.IsKeyDown rather
                // than reading e.Key, so it matches whenever Ctrl and Right are both held while
                // this event fires.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Right))
                    {
                        if (allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                        {

                            // Setting PrevTab and KeyFocus makes later key presses take the
                            // redirection branch above until the focus returns to this strip.
                            PrevTab = "Custom";
                            mainWindow.KeyFocus = FocusTarget.CustomTabControl;
                            allControls.saddasdweqwewqeqwe.Focus();

                            Keyboard.ClearFocus();
                            Keyboard.Focus(allControls.saddasdweqwewqeqwe);

                            SyleVia.Interface.Tab.CustomVirtualizingTabPanel mytabpanel33 = allControls.saddasdweqwewqeqwe.Template.FindName("PART_TabPanel", allControls.saddasdweqwewqeqwe) as SyleVia.Interface.Tab.CustomVirtualizingTabPanel;

                            if (mytabpanel33 != null)
                            {
                                // Highlight adorners go on the items from FirstVisibleIndex to at
                                // most ten items past it, capped at the last index. With 30 items
                                // and FirstVisibleIndex 5 that is items 5 to 15; with 8 items and
                                // FirstVisibleIndex 2 it is items 2 to 7.
                                int endindex = allControls.saddasdweqwewqeqwe.Items.Count - 1;
                                if (mytabpanel33.FirstVisibleIndex + 10 < endindex)
                                {
                                    endindex = mytabpanel33.FirstVisibleIndex + 10;
                                }
                                for (int i = mytabpanel33.FirstVisibleIndex; i <= endindex; i++)
                                {
                                    (allControls.saddasdweqwewqeqwe.Items[i] as SyleVia.Interface.Tab.CustomTabItem).CreateHighLightAdorner();
                                }
                            }

                            (allControls.saddasdweqwewqeqwe.SelectedItem as SyleVia.Interface.Tab.CustomTabItem).CreateHighLightAdorner();



                            e.Handled = true;
                            return;
                        }
                    }
                }

                // Ctrl+Up or Ctrl+Left moves focus to the top-left control and highlights its
                // selected item before focusing it.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Left))
                    {

                        SyleVia.Interface.LeftTopTab.LeftTopTabControl cntt = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                        if (cntt != null && cntt.Items.Count > 0)
                        {
                            (cntt.SelectedItem as SyleVia.Interface.LeftTopTab.LeftTopTabItem).CreateHighLightAdorner();


                            PrevTab = "LeftTop";
                            mainWindow.KeyFocus = FocusTarget.TopLeft;
                            cntt.Focus();


                            Keyboard.ClearFocus();

                            Keyboard.Focus(cntt);

                            e.Handled = true;
                            return;
                        }
                    }
                }
                // Alt+Right hands focus to dsfwsdrfr3432. The key is handled even when
                // ew4r324dsfsd is null and nothing is focused.
                if (Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftAlt))
                {
                    if (Keyboard.IsKeyDown(Key.Right))
                    {
                        if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                        {
                            PrevTab = "Book";
                            allControls.dsfwsdrfr3432.CreateHighLightAdorner();
                            // Focusable is set before Focus() because WPF does not focus an
                            // element that is not focusable.
                            allControls.dsfwsdrfr3432.Focusable = true;

                            allControls.dsfwsdrfr3432.Focus();

                            Keyboard.ClearFocus();
                            Keyboard.Focus(allControls.dsfwsdrfr3432);
                            
                            allControls.dsfwsdrfr3432.IsFocus=true;
                            
                            mainWindow.KeyFocus = FocusTarget.BookControl;
                        }
                        e.Handled = true;
                        return;
                    }
                }
                // Without Ctrl, arrow keys that come from another control's item are sent back to
                // that control, and the method returns without Handled so the item still gets the
                // key. The Right control keeps Up and Down, while the Custom and LeftTop controls
                // keep Left and Right.
                if (!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    if (PrevTab == "Right")
                    {
                        if (e.Key == Key.Up || e.Key == Key.Down)
                        {
                            if (e.OriginalSource is SyleVia.Tab.Right.RightTabItem)
                            {
                                if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.Items.Count > 0)
                                {

                                    if (!allControls.dsfssdf34r23423.IsKeyboardFocused)
                                    {
                                        Keyboard.ClearFocus();
                                        Keyboard.Focus(allControls.dsfssdf34r23423);
                                    }
                                   
                                    return;
                                }
                            }
                        }
                    }
                    if (PrevTab == "Custom")
                    {
                        if (e.Key == Key.Left || e.Key == Key.Right)
                        {
                            if (e.OriginalSource is SyleVia.Interface.Tab.CustomTabItem)
                            {
                                if (allControls != null && allControls.saddasdweqwewqeqwe != null && allControls.saddasdweqwewqeqwe.Items.Count > 0)
                                {
                                   
                                    if (!allControls.saddasdweqwewqeqwe.IsKeyboardFocused)
                                    {
                                        Keyboard.ClearFocus();
                                        Keyboard.Focus(allControls.saddasdweqwewqeqwe);
                                    }

                                    return;
                                }
                            }
                        }
                    }
                    if (PrevTab == "LeftTop")
                    {
                        if (e.Key == Key.Left || e.Key == Key.Right)
                        { 
                            if (e.OriginalSource is SyleVia.Interface.LeftTopTab.LeftTopTabItem)
                            {
                                SyleVia.Interface.LeftTopTab.LeftTopTabControl cntt = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as SyleVia.Interface.LeftTopTab.LeftTopTabControl;
                                if (cntt != null && cntt.Items.Count > 0)
                                {
                                    if (!cntt.IsKeyboardFocused)
                                    {
                                        Keyboard.ClearFocus();
                                        Keyboard.Focus(cntt);
                                    }

                                    return;
                                }
                            }
                        }
                    }
                    // For the book control the key is handled here as well as refocused, unlike
                    // the three tab cases above.
                    if (mainWindow.KeyFocus == FocusTarget.BookControl)
                    {
                        if (e.OriginalSource is SyleVia.Controls.BookControl)
                        {
                            if (allControls != null && allControls.dsfwsdrfr3432 != null && allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                            {

                                allControls.dsfwsdrfr3432.Focus();

                                Keyboard.ClearFocus();
                                Keyboard.Focus(allControls.dsfwsdrfr3432);
                                e.Handled = true;
                                return;
                            }
                        }

                        
                    }
                }
                // Reaching this line means the key belongs to this strip. Setting PrevTab to
                // "Left" stops the redirection branches from firing on the next press.
                PrevTab = "Left";



      
                // PrevTime holds the ticks of the previous Up or Down press, and 0 means there has
                // been no press yet. Presses under 0.2 s apart set IsKeying and tear down the
                // highlight timers. Presses at 0 s and 0.15 s set IsKeying to true, and a next
                // press at 0.5 s sets it back to false.
                if (e.Key == Key.Up)
                {
                    DateTime dd = System.DateTime.Now;
                    if (PrevTime == 0)
                    {
                        PrevTime = dd.Ticks;
                    }
                    else
                    {

                        if (TimeSpan.FromTicks(dd.Ticks - PrevTime).TotalSeconds < 0.2)
                        {
                            PrevTime = dd.Ticks;
                            IsKeying = true;

                            // The cleanup runs only when the selected item has a highlight
                            // adorner. Within it, only adorners with a live dispatcherTimer are
                            // stopped and detached.
                            if ((SelectedItem as LeftTabItem)._LeftTabHighLightAdorner != null)
                            {
                                for (int i=0;i<Items.Count;i++)
                                {
                                    if ((Items[i] as LeftTabItem)._LeftTabHighLightAdorner != null)
                                    {
                                        if ((Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer != null)
                                        {
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer.Stop();
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer = null;
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.Detach();
                                        }
                  
                                    }

                                }
                            }

                        }
                        else
                        {
                            PrevTime = dd.Ticks;
                           
                            IsKeying = false;

                        }
                      
                    }


                    // At index 0, newSk is -1 and the selection stays put. Otherwise the panel
                    // scrolls one line, and MakeVisible then makes sure the new item is fully in
                    // view.
                    int newSk = this.SelectedIndex - 1;
                    if (newSk >= 0)
                    {

                        SelectedIndex = newSk;
                        mytabpanel.LineUp();

                        mytabpanel.MakeVisible(Items[this.SelectedIndex] as Visual, Rect.Empty);
                        
                    }

                    // This call runs after every Up press, whether or not the selection moved.
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                    e.Handled = true;
                }


                else if (e.Key == Key.Down)
                {
                    DateTime dd = System.DateTime.Now;
                    if (PrevTime == 0)
                    {
                        PrevTime = dd.Ticks;
                    }
                    else
                    {

                        // The Down branch uses the same 0.2 s repeat rule and adorner cleanup as
                        // the Up branch.
                        if (TimeSpan.FromTicks(dd.Ticks - PrevTime).TotalSeconds < 0.2)
                        {
                            PrevTime = dd.Ticks;
                            IsKeying = true;

                            if ((SelectedItem as LeftTabItem)._LeftTabHighLightAdorner != null)
                            {
                                for (int i = 0; i < Items.Count; i++)
                                {
                                    if ((Items[i] as LeftTabItem)._LeftTabHighLightAdorner != null)
                                    {
                                        if ((Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer != null)
                                        {
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer.Stop();
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.dispatcherTimer = null;
                                            (Items[i] as LeftTabItem)._LeftTabHighLightAdorner.Detach();
                                        }

                                    }

                                }
                            }

                        }
                        else
                        {
                            PrevTime = dd.Ticks;
                          
                            IsKeying = false;

                        }

                    }



                    // On the last item, newSk equals Items.Count and the selection does not
                    // change.
                    int newSk = this.SelectedIndex + 1;
                    if (newSk < this.Items.Count)
                    {

                        this.SelectedIndex = newSk;

                        mytabpanel.LineDown();

                        if (this.SelectedIndex >= 0)
                        {
                            mytabpanel.MakeVisible(this.Items[this.SelectedIndex] as Visual, Rect.Empty);
                        }
                    }

                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                    e.Handled = true;
                }
                else if (e.Key == Key.Home)
                {

                    // Home selects the first item and scrolls it into view. Items is non-empty
                    // here because a selection exists.
                    SelectedIndex = 0;

                    mytabpanel.MakeVisible(this.Items[this.SelectedIndex] as Visual, Rect.Empty);

                    e.Handled = true;
                }
                else if (e.Key == Key.End)
                {

                    // End selects the last index, which is Items.Count - 1.
                    this.SelectedIndex = this.Items.Count - 1;

                    if (this.SelectedIndex >= 0)
                    {
                        mytabpanel.MakeVisible(this.Items[this.SelectedIndex] as Visual, Rect.Empty);
                    }

                    e.Handled = true;
                }

                else if (e.Key == Key.Right)
                {
                    // Left and Right are only marked handled, so no later handler changes the
                    // selection with them.
                    e.Handled = true;
                }
                else if (e.Key == Key.Left)
                {
                    e.Handled = true;
                }
            }
           




        }
        #region Element Drag

        #region Outer scrollviewer preview behaviors

        /// <summary>
        /// The preview adorner is removed first on every drop. The rest runs only for a drag from
        /// this strip that carries the "LeftTabItem" format.
        /// </summary>
        void sv_PreviewDrop(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();
           

            if (!LeftTabItem.IsDragging)
                return;

            // Check if valid data provided
            string[] formats = e.Data.GetFormats();
            bool IsValidDrag = false;

            // The format name matches the one that DragStarted puts into its DataObject.
            foreach (string format in formats)
            {
                if (format.Equals("LeftTabItem"))
                {
                    IsValidDrag = true;
                    break;
                }
            }

            if (!IsValidDrag)
                return;


            // The position is taken relative to the same main window content as _startPoint, so
            // the difference is the drag offset. A start of (40,120) and a current point of
            // (45,300) give Left 5 and Top 180.
            Point p = e.GetPosition(GetTopContainer());

            if (_adorner != null)
            {

                _adorner.Left = p.X - _startPoint.X;
                _adorner.Top = p.Y - _startPoint.Y;
            }
        }
        /// <summary>
        /// Data without the "LeftTabItem" format gets the None effect, so the cursor shows that no
        /// drop is possible.
        /// </summary>
        void sv_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Check if valid data provided
            string[] formats = e.Data.GetFormats();
            bool IsValidDrag = false;

            foreach (string format in formats)
            {
                if (format.Equals("LeftTabItem"))
                {
                    IsValidDrag = true;
                    break;
                }
            }

            if (!IsValidDrag)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            if (!LeftTabItem.IsDragging)
                return;

            Point p = e.GetPosition(GetTopContainer());


            if (_adorner != null)
            {
                // Notice vertical position follows the cursor, 
                // but the horizontal position stays at the left edge
                _adorner.Left = 0;
                // Top is the cursor's vertical distance from the start point. A start Y of 120 and
                // a current Y of 300 put the adorner at 180.
                _adorner.Top = p.Y - _startPoint.Y;
            }
        }
        /// <summary>
        /// Leaving the scroll viewer removes the preview adorner.
        /// </summary>
        void sv_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemovePreviewAdorner();

        }
        /// <summary>
        /// Entering starts the visual drag state: every unselected item's border is dimmed to
        /// opacity 0.1, the preview adorner is created and LeftTabItem.IsDragging is set. The drop
        /// and drag-over handlers check IsDragging.
        /// </summary>
        void sv_PreviewDragEnter(object sender, DragEventArgs e)
        {

            foreach (LeftTabItem ti in Items)
            {

                Border br = ti.Template.FindName("TopBdCustomTabItem", ti) as Border;
                if (br != null)
                {
                    if (ti != this.SelectedItem)
                    {
                        br.Opacity = 0.1;
                    }
                }

            }
            CreatePreviewAdorner(sender);


            LeftTabItem.IsDragging = true;

        }
        /// <summary>
        /// A drag starts only after a mouse-down on this strip, once the pointer passes the system
        /// drag threshold with the left button held, the pointer over the strip and a
        /// DraggedLeftTabItem set. DragStarted then blocks until the drag ends.
        /// </summary>
        void sv_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                if (IsDragEnough(e.GetPosition(GetTopContainer())))
                    if (LeftTabItem.DraggedLeftTabItem != null && IsMouseOver && e.LeftButton == MouseButtonState.Pressed )
                    {

                        DragStarted(sender);
                    }
            }

            // Each mouse move over the strip copies state from ew4r324dsfsd into
            // df45324654rdfgddfgd and marks the event handled.
            if (IsMouseOver )
            {

                if (Application.Current.MainWindow is mainWindow)
                {
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        SyleVia.Controls.BookControl cc = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        if (cc != null)
                        {
                            if (cc.IsVisible == true && cc.IsEnabled == true)
                            {
                                if (cc.ew4r324dsfsd != null)
                                {
                                    // If BookID already equals dsf3r3d, only ctime is refreshed.
                                    // PageNum is copied and updatestatus reset to None only when
                                    // the page differs.
                                    if (cc.ew4r324dsfsd.dsf3r3d == (cc.df45324654rdfgddfgd.BookID))
                                    {

                                        DateTime dt = System.DateTime.Now;
                                        cc.df45324654rdfgddfgd.ctime = dt.Ticks;
                                        if (cc.df45324654rdfgddfgd.PageNum != cc.ew4r324dsfsd.dfg43dfg4534dfg)
                                        {
                                            cc.df45324654rdfgddfgd.updatestatus = SyleVia.Controls.PageUpdateStatus.None;
                                            cc.df45324654rdfgddfgd.PageNum = cc.ew4r324dsfsd.dfg43dfg4534dfg;
                                        }
                              


                                    }
                                    else
                                    {
                                        // For a different book, BookID, updatestatus and PageNum
                                        // are all replaced, together with ctime.
                                        DateTime dt = System.DateTime.Now;
                                        cc.df45324654rdfgddfgd.ctime = dt.Ticks;
                                        cc.df45324654rdfgddfgd.BookID = cc.ew4r324dsfsd.dsf3r3d;


                                        cc.df45324654rdfgddfgd.updatestatus = SyleVia.Controls.PageUpdateStatus.None;
                                        cc.df45324654rdfgddfgd.PageNum = cc.ew4r324dsfsd.dfg43dfg4534dfg;



                                    }
                                }
                            }
                        }
                    }
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Releasing the button drops the drag candidate and the mouse-down flag, so a later move
        /// cannot start a drag.
        /// </summary>
        void sv_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LeftTabItem.DraggedLeftTabItem = null;
            _isMouseDown = false;
            RemovePreviewAdorner();


        }
        /// <summary>
        /// The start point uses the same container as the move and drop handlers, so their offsets
        /// can be compared.
        /// </summary>
        void sv_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragElement = e.Source as FrameworkElement;
            _startPoint = e.GetPosition(GetTopContainer());
            _isMouseDown = true;
        }
       
        /// <summary>
        /// CheckNeighbors returns UpHandNeighbor when DragOverItem sits directly after DraggedItem,
        /// and DownHandNeighbor when it sits directly before. Dragged at 3 and over at 4 gives
        /// UpHandNeighbor, and dragged at 3 and over at 2 gives DownHandNeighbor. It returns None
        /// if either item is missing from Items.
        /// </summary>
        public TabItemNeighbors CheckNeighbors(LeftTabItem DraggedItem, LeftTabItem DragOverItem)
        {

            int draggedindex = Items.IndexOf(DraggedItem);
            int dragover = Items.IndexOf(DragOverItem);
            if (draggedindex >= 0 && dragover >= 0)
            {
                if (dragover == draggedindex + 1)
                {
                    return TabItemNeighbors.UpHandNeighbor;
                }

                if (dragover == draggedindex - 1)
                {
                    return TabItemNeighbors.DownHandNeighbor;
                }

            }

            return TabItemNeighbors.None;
        }
        private FrameworkElement GetTopContainer()
        {
            return Application.Current.MainWindow.Content as FrameworkElement;
        }
        /// <summary>
        /// Movement on either axis beyond the system minimum is enough. With a 4 px threshold, 5 px
        /// sideways with no vertical movement returns true.
        /// </summary>
        private bool IsDragEnough(Point point)
        {
            bool result = false;

            // Not too close to the starting point
            if ((Math.Abs(point.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                  (Math.Abs(point.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                result = true;

            return result;
        }

        /// <summary>
        /// DragStarted runs the whole drag synchronously: it checks guards, runs the blocking
        /// DoDragDrop, then applies or discards the reorder and clears the shared static state.
        /// </summary>
        private void DragStarted(object uiObject)
        {
            // Shift and Ctrl held on the same side of the keyboard prevent the drag. A left Shift
            // with a right Ctrl does not.
            if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl))||(Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                return;
            }

            // OnlyOneDragAllow is a re-entrancy guard. Every exit path after it is set resets it
            // to false.
            if (OnlyOneDragAllow == true)
            {
                return;
            }
            OnlyOneDragAllow = true;



            if (LeftTabItem.DraggedLeftTabItem is LeftTabItem)
            {
               
                // An item whose text is being edited cannot be dragged, and the drag candidate is
                // dropped.
                if ((LeftTabItem.DraggedLeftTabItem as LeftTabItem).adornerLayer != null && (LeftTabItem.DraggedLeftTabItem as LeftTabItem).editableTextBlockAdorner != null)
                {
                    OnlyOneDragAllow = false;
                    LeftTabItem.DraggedLeftTabItem = null;
                    return;
                }
                
           
            }

            // _isMouseDown is cleared so that mouse moves during the drag cannot start a second
            // one.
            _isMouseDown = false;
            Mouse.Capture(_dragElement);

            DataObject data = new DataObject("LeftTabItem", uiObject);

            DragDropEffects de = DragDropEffects.Link;

            // DoDragDrop blocks until the drop or the cancel. Everything after it works from the
            // LeftTabItem static fields as the drag left them.
            DragDrop.DoDragDrop(_dragElement, data, de);

            EndDragDrop();


            // No drop target or no dragged item means there is nothing to move.
            if (LeftTabItem.DropedTabItem == null || LeftTabItem.DraggedLeftTabItem == null)
            {
                LeftTabItem.DropedTabItem = null;
                LeftTabItem.DraggedLeftTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // Dropping an item on itself leaves the order unchanged.
            if (LeftTabItem.DropedTabItem == LeftTabItem.DraggedLeftTabItem)
            {
                LeftTabItem.DropedTabItem = null;
                LeftTabItem.DraggedLeftTabItem = null;
                OnlyOneDragAllow = false;
                return;
            }

            // With CheckNeighbors' meaning, dropping on the left section of the item directly
            // after the dragged one, or on the right section of the item directly before it, would
            // reinsert it at its current index. Such drops are discarded.
            if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.LeftSection)
            {
                if (LeftTabItem.DragItemRelatedToDropItem == TabItemNeighbors.UpHandNeighbor)
                {
                    LeftTabItem.DropedTabItem = null;
                    LeftTabItem.DraggedLeftTabItem = null;
                    OnlyOneDragAllow = false;
                    return;
                }
            }
            if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.RightSection)
            {
                if (LeftTabItem.DragItemRelatedToDropItem == TabItemNeighbors.DownHandNeighbor)
                {
                    LeftTabItem.DropedTabItem = null;
                    LeftTabItem.DraggedLeftTabItem = null;
                    OnlyOneDragAllow = false;
                    return;
                }
            }

            // If the dragged item's Tag is in the multi-selection, the whole selection is moved.
            // Otherwise a single item is moved, unless IsDoubleClicked is set.
            if (LeftTabItem.MultiSelectedLeftItem.Count > 0 && LeftTabItem.MultiSelectedLeftItem.Contains(LeftTabItem.DraggedLeftTabItem.Tag.ToString()))
            {
                DragNDropMultiLeftTabItems();
            }
            else if (!LeftTabItem.IsDoubleClicked)
            {
                // newTopCat and the da list of text and Tag pairs are captured before RemoveItem,
                // so the command receives the order as it was before the move.
                drfreew newTopCat = null;
                if (allLibs != null)
                {
                    newTopCat = allLibs.dsfoo32ro32o90s3;
                }
                List<sdf3423dsfsd> da = new List<sdf3423dsfsd>();
                for (int ii = 0; ii < Items.Count; ii++)
                {
                     sdf3423dsfsd cda = new sdf3423dsfsd((Items[ii] as LeftTabItem).TabItemTextBlock.Text, (Items[ii] as LeftTabItem).Tag.ToString());
                    da.Add(cda);
                }

                // The dragged and dropped items are resolved to the instances held in Items. Tag
                // is an object, so == compares references.
                for (int index =0;index <Items.Count;index ++ )
                {
                    if ((Items[index] as LeftTabItem).Tag == (LeftTabItem.DraggedLeftTabItem as LeftTabItem).Tag)
                    {
                        LeftTabItem.DraggedLeftTabItem = Items[index] as LeftTabItem;
                        break;
                    }
                }

                for (int index = 0; index < Items.Count; index++)
                {
                    if ((Items[index] as LeftTabItem).Tag == LeftTabItem.DropedTabItem.Tag)
                    {
                        LeftTabItem.DropedTabItem = Items[index] as LeftTabItem;
                        break;
                    }
                }


                // The drop index is read after the removal. For A B C D with A dropped on D's
                // right section, A is removed, D is at 2 and A is inserted at 3, giving B C D A.
                // Dropping A on C's left section inserts it at 1, giving B A C D.
                RemoveItem(LeftTabItem.DraggedLeftTabItem as LeftTabItem);
                int dropindex = Items.IndexOf(LeftTabItem.DropedTabItem);
                if (dropindex >= 0)
                {
                    if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.LeftSection)
                    {
                            Items.Insert(dropindex, LeftTabItem.DraggedLeftTabItem as LeftTabItem);
                    }
                    else if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.RightSection)
                    {
                            Items.Insert(dropindex+1, LeftTabItem.DraggedLeftTabItem as LeftTabItem);
                    }


                    // The moved item is selected, scrolled into view and focused before
                    // TabItemChanged is raised with it.
                    SelectedItem = LeftTabItem.DraggedLeftTabItem as LeftTabItem;
                    VirtualizingLeftTabPanel mytabpanel = FindVirtualizingTabPanel(this);
                    if (mytabpanel != null)
                    {
                        mytabpanel.MakeVisible(LeftTabItem.DraggedLeftTabItem as LeftTabItem, Rect.Empty);
                    }
                    (LeftTabItem.DraggedLeftTabItem as LeftTabItem).Focus();
                    if (this.TabItemChanged != null)
                    {
                        this.TabItemChanged(this, new LeftTabItemEventArgs(LeftTabItem.DraggedLeftTabItem as LeftTabItem));

                    }

                    allLibs.dsfoo32ro32o90s3.rte4rtertre();
                    // IsWorkingOnFiles stays true while the command is built and enqueued, and is
                    // cleared once it is on MyFileCommandStack.
                    SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = true;
                    SyleVia.Controls.ChangeOrderTopCatCommandItem cfi = new SyleVia.Controls.ChangeOrderTopCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, newTopCat,da);
                    cfi.TabType = SyleVia.Controls.TabControlType.LeftTabControl;

                    cfi.CreatedTimeTick = System.DateTime.Now.Ticks;
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            // TabControlID is filled only when the main window has allControls.
                            // Otherwise it keeps the command's default.
                            cfi.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;

                        }
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(cfi);

                    SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = false;

                }
            }
            
            // These resets also cover the multi-item and double-click paths, which reach the end
            // without an early return.
            OnlyOneDragAllow = false;
            LeftTabItem.DraggedLeftTabItem = null;
            LeftTabItem.DropedTabItem = null;
        }

        /// <summary>
        /// EndDragDrop runs right after DoDragDrop returns. It releases the mouse capture taken
        /// before the drag and removes the preview adorner.
        /// </summary>
        private void EndDragDrop()
        {
            //Reset the capture just in case
            Mouse.Capture(null);
            RemovePreviewAdorner();
        }
        #endregion

        #endregion
    }
}
