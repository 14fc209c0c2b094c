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
        /// Routes key presses for the page view before child controls see them. Each branch that
        /// acts sets e.Handled and returns, so the first matching branch wins. The order of the
        /// checks below is therefore part of the behaviour.
        /// </summary>
        private void BookControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With more than 400 page images held, every key is swallowed and nothing else in this
            // handler runs. That includes the ink and note shortcuts.
            if (PageImages.Count > 400)
            {
                e.Handled = true;
            }
            else
            {
                // The four checks below read the main window's BookView book, which is not
                // necessarily CurrentBook. If that book is unopened, loading, busy or has no
                // document, keys fall through unhandled to other controls.
                if (CurrentBook == null)
                    return;
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.BookView != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook != null && !(Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook.IsOpened)
                    return;
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.BookView != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook.IsLoading)
                    return;
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.BookView != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook.IsBusy)
                    return;
                if (Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.BookView != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook != null && (Application.Current.MainWindow as mainWindow).allControls.BookView.CurrentBook.Document == null)
                    return;
                if (!CurrentBook.IsOpened)
                    return;
                // Keys typed into a text box must reach it, so they are neither turned into page
                // moves nor marked handled.
                if (e.OriginalSource is TextBox)
                    return;

                // Reading state is refreshed on every key press while the view is visible and
                // enabled. This happens before any branch runs, so it is recorded even for keys
                // that end up doing nothing.
                if (this.IsVisible && this.IsEnabled)
                {
                    // For the same book, the update status is reset only when the page has changed
                    // since the last record. Otherwise the existing status is kept and only the
                    // timestamp moves.
                    if (CurrentBook.BookID == ReadingState.BookID)
                    {
                        DateTime dt = DateTime.Now;
                        ReadingState.ctime = dt.Ticks;

                        if (ReadingState.PageNum != CurrentBook.CurrentPage)
                        {
                            ReadingState.updatestatus = PageUpdateStatus.None;
                            ReadingState.PageNum = CurrentBook.CurrentPage;
                        }
                    }
                    else
                    {
                        // Switching to another book always starts a fresh record: new ID, status
                        // None, current page.
                        DateTime dt = DateTime.Now;
                        ReadingState.ctime = dt.Ticks;

                        ReadingState.BookID = CurrentBook.BookID;
                        ReadingState.updatestatus = PageUpdateStatus.None;
                        ReadingState.PageNum = CurrentBook.CurrentPage;
                    }
                }


                // Pressing Shift only sets the flag here, and the key is not marked handled. This
                // lets Shift still combine with other keys.
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    StraightLineInkCanvas.IsShiftKeyPressed = true;
                }


                // Delete or Backspace removes ink only when the ink canvas can take input and
                // something is selected. With no selection the key falls through to the checks
                // below.
                if (myInkCanvas != null && myInkCanvas.IsVisible && myInkCanvas.IsHitTestVisible)
                {
                    if (e.Key == Key.Delete || e.Key == Key.Back)
                    {
                        if (myInkCanvas.GetSelectedStrokes().Count > 0)
                        {

                            myInkCanvas.Strokes.Remove(myInkCanvas.GetSelectedStrokes());
                            e.Handled = true;

                        }
                    }
                }


                // This fires whether Ctrl is pressed first or the letter is pressed first. The
                // live key state is checked instead of e.Key, so either key order triggers it.
                // Redo is tested before undo.
                if (myInkCanvas != null && myInkCanvas.IsVisible && myInkCanvas.IsHitTestVisible)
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


                // The note canvas uses the same undo and redo commands as the ink canvas. It is
                // only reached when the ink block above did not already return.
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

                // Counts repeated key-down events while a key is held. The throttling and
                // quick-turn rules below depend on this count.
                HoldDownCount++;

                // This cast assumes the main window is a mainWindow. The guards above only checked
                // that when a BookView book exists.
                var controls = (Application.Current.MainWindow as mainWindow).allControls;

                // Ctrl or Alt with Right moves focus to the right tab panel. The modifier is read
                // from live key state, so holding Ctrl while pressing Right is enough.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Right))
                    {

                        if (controls == null || controls.RightTabControl == null || controls.RightTabControl.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }

                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.RightTabControl);
                        controls.RightTabControl.Focus();



                        // Highlights at most 11 tabs, starting at the first visible index. For
                        // example, with FirstVisibleIndex 3 and 30 items, tabs 3 through 13 get
                        // adorners. With 8 items, tabs 3 through 7 get adorners.
                        VirtualizingRightTabPanel vipanel = controls.RightTabControl.Template.FindName("PART_RightTabPanel", controls.RightTabControl) as VirtualizingRightTabPanel;

                        if (vipanel != null)
                        {
                            int count = controls.RightTabControl.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.RightTabControl.Items[index] as RightTabItem).CreateHighLightAdorner();
                            }

                        }

                        (controls.RightTabControl.SelectedItem as RightTabItem).CreateHighLightAdorner();


                        // PrevTab and KeyFocus record which panel now owns keyboard focus.
                        LeftTabControl.PrevTab = "Right";
                        mainWindow.KeyFocus = FocusTarget.RightTabControl;
                        e.Handled = true;
                        return;

                    }
                }



                // Ctrl or Alt with Left targets the left top tab panel. This uses the same 11-tab
                // highlight window as the right panel.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Left))
                    {

                        if (controls.LeftTopTabControl == null || controls.LeftTopTabControl.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }


                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.LeftTopTabControl);
                        controls.LeftTopTabControl.Focus();


                        SyleVia.Tab.Left.VirtualizingLeftTabPanel vipanel = controls.LeftTopTabControl.Template.FindName("PART_LeftTabPanel", controls.LeftTopTabControl) as SyleVia.Tab.Left.VirtualizingLeftTabPanel;

                        if (vipanel != null)
                        {
                            int count = controls.LeftTopTabControl.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.LeftTopTabControl.Items[index] as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();
                            }
                        }

                        (controls.LeftTopTabControl.SelectedItem as SyleVia.Tab.Left.LeftTabItem).CreateHighLightAdorner();



                        SyleVia.Tab.Left.LeftTabControl.PrevTab = "Left";
                        mainWindow.KeyFocus = FocusTarget.LeftTabControl;
                        e.Handled = true;
                        return;

                    }
                }


                // Ctrl or Alt with Up targets the custom tab panel. Here the focus state is
                // recorded before the adorners are drawn, and focus is moved last.
                if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.Up))
                    {

                        if (controls.CustomTabControl == null || controls.CustomTabControl.Items.Count <= 0)
                            return;

                        if (Application.Current.MainWindow is mainWindow )
                        {
                            if ((Application.Current.MainWindow as mainWindow).RightTopTabControl != null)
                                (Application.Current.MainWindow as mainWindow).RightTopTabControl.SelectTitleTab();
                        }

                        LeftTabControl.PrevTab = "Custom";
                        mainWindow.KeyFocus = FocusTarget.CustomTabControl;


                        CustomVirtualizingTabPanel vipanel = controls.CustomTabControl.Template.FindName("PART_TabPanel", controls.CustomTabControl) as CustomVirtualizingTabPanel;

                        if (vipanel != null)
                        {
                            int count = controls.CustomTabControl.Items.Count - 1;


                            if (vipanel.FirstVisibleIndex + 10 < count)
                            {
                                count = vipanel.FirstVisibleIndex + 10;
                            }
                            for (int index = vipanel.FirstVisibleIndex; index <= count; index++)
                            {
                                (controls.CustomTabControl.Items[index] as CustomTabItem).CreateHighLightAdorner();
                            }

                        }

                        (controls.CustomTabControl.SelectedItem as CustomTabItem).CreateHighLightAdorner();



                        Keyboard.ClearFocus();
                        Keyboard.Focus(controls.CustomTabControl);
                        controls.CustomTabControl.Focus();
                        e.Handled = true;
                        return;

                    }
                }


                // Ctrl with plus zooms in by a factor of 1.1. This is checked before the Home, End
                // and arrow branches, so a zoom never also turns a page.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) )
                {
                    if ( e.Key == Key.OemPlus || e.Key == Key.Add )
                    {
                        myZoom.zoomItNow(1.1);
                        e.Handled = true;
                        return;
                    }
                }


                // Ctrl with minus zooms out by a factor of 0.9. Minus without Ctrl falls through
                // to the branches below.
                if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        myZoom.zoomItNow(0.9);
                        e.Handled = true;
                        return;
                    }
                }


                // Rendering of the current page is stopped before jumping, so it does not compete
                // with loading page 1.
                if (e.Key == Key.Home)
                {

                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }

                    if (CurrentBook != null)
                    {
                        // The note overlay is hidden only when the page will actually change.
                        // Notes are still saved on every Home press.
                        if (CurrentBook.IsNoteMode && CurrentBook.CurrentPage != 1)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode)
                        {
                            SaveNotes();
                        }


                        GoToPage(1, false, true);
                        myZoom.ScrollToTop();
                    }


                    e.Handled = true;
                    return;
                }

                // End mirrors Home but targets the last page. It saves notes before jumping.
                if (e.Key == Key.End)
                {
                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }

                    if (CurrentBook != null)
                    {
                        if (CurrentBook != null &&  CurrentBook.IsNoteMode && CurrentBook.CurrentPage != CurrentBook.PageCount)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode)
                        {
                            SaveNotes();
                        }

                        GoToPage(CurrentBook.PageCount, false, true);
                        myZoom.ScrollToTop();
                    }

                    e.Handled = true;
                    return;
                }

                // When the page fits the view (zoom rate 102 or less), the arrow keys turn pages
                // instead of scrolling.
                if (e.Key == Key.Left && myZoom.ZmRate <= 102)
                {
                    // While a key is held past its fourth repeat, only every third event acts. For
                    // example, counts 7, 10 and 13 turn a page, while 5, 6, 8 and 9 are swallowed
                    // unhandled.
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }

                    if (CurrentBook != null)
                    {
                        if (CurrentBook.IsNoteMode && CurrentBook.CurrentPage != 1)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }


                        // Notes are saved only on the first press or first repeat. This avoids
                        // repeating the save on every turn while a key is held down.
                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        // The target page is clamped to 1, so on page 1 this re-shows page 1.
                        int newvalue = CurrentBook.CurrentPage - 1;

                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        // The first two events follow the book's quick-turn setting. After that, a
                        // held key always uses quick turn.
                        if (HoldDownCount < 3)
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }
                        // Collects memory on every second turn. The counter alternates 0, 1, 0, so
                        // the collection runs on the turn after a skipped one.
                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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

                if (e.Key == Key.Right && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }

                    // This branch reads CurrentBook before its null check below.
                    if (CurrentBook.IsNoteMode && CurrentBook.CurrentPage != CurrentBook.PageCount)
                    {
                        BorderBoid.Visibility = Visibility.Collapsed;
                        NoteCanvas.Visibility = Visibility.Collapsed;
                    }

                    if (CurrentBook != null)
                    {
                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        // Clamped to PageCount, so on the last page this re-shows the last page.
                        int newvalue = CurrentBook.CurrentPage + 1;

                        if (newvalue >= CurrentBook.PageCount)
                        {
                            newvalue = CurrentBook.PageCount;
                        }

                        if (HoldDownCount < 3)
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }


                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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

                if (e.Key == Key.Up && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }



                    if (CurrentBook != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);

                        if (CurrentBook != null && CurrentBook.IsNoteMode && CurrentBook.CurrentPage != 1)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage - 1;

                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        // Up also forces a quick turn while the left mouse button is held.
                        if (HoldDownCount < 3 && Mouse.LeftButton == MouseButtonState.Released )
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }


                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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

                // When zoomed in, Up scrolls the page. It only turns to the previous page once the
                // view is already at the top.
                if (e.Key == Key.Up)
                {
                    BookRenderHelper.StopRendering(CurrentBook);

                    if (myZoom.VerticalOffset == 0)
                    {
                        if (CurrentBook != null && CurrentBook.IsNoteMode && CurrentBook.CurrentPage != 1)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage - 1;

                        // On page 1 there is no previous page, so nothing is shown. The
                        // garbage-collection counter still advances, and the key is still marked
                        // handled.
                        if (newvalue != 0)
                        {
                            // A cached thumbnail or Super2 image of the target page is reused if
                            // one exists. Otherwise the page is loaded through GoToPage.
                            bool isFind = false;
                            for (int i = 0; i < PageImages.Count; i++)
                            {
                                if (PageImages[i].Tag != null)
                                {
                                    TagInfo zzz = PageImages[i].Tag as TagInfo;

                                    if (zzz != null && zzz.BookID == CurrentBook.BookID && zzz.PageNum == newvalue)
                                    {
                                        if (zzz.imgType == ImageType.Thumbnail || zzz.imgType == ImageType.Super2)
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isFind)
                            {
                                GoToPage(newvalue, false, true);
                            }
                            else
                            {
                                ShowCachedPage(newvalue);
                            }

                            // The view lands at the bottom of the previous page, so reading
                            // continues upward without a jump.
                            myZoom.ScrollToBottom();
                        }

                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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
                        // While there is still room to scroll, the previous page is preloaded, and
                        // the key is left unhandled so the default scrolling happens.
                        int newvalue = CurrentBook.CurrentPage - 1;

                        if (newvalue != 0)
                        {
                            PreloadPage(newvalue);
                        }
                    }
                }


                if (e.Key == Key.Down && myZoom.ZmRate <= 102)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }

                    if (CurrentBook != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);

                        if (CurrentBook != null && CurrentBook.IsNoteMode && CurrentBook.CurrentPage != CurrentBook.PageCount)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage + 1;

                        if (newvalue >= CurrentBook.PageCount)
                        {
                            newvalue = CurrentBook.PageCount;
                        }

                        if (HoldDownCount < 3)
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }


                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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

                // When zoomed in, Down turns to the next page only once the view is scrolled to
                // the bottom. Until then it preloads the next page and lets the view scroll.
                if (e.Key == Key.Down)
                {
                    if (myZoom.VerticalOffset == myZoom.ScrollableHeight)
                    {
                        if (CurrentBook != null && CurrentBook.IsNoteMode && CurrentBook.CurrentPage != CurrentBook.PageCount)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage + 1;

                        // On the last page no turn happens, but the key is still marked handled.
                        if (newvalue <= CurrentBook.PageCount)
                        {
                            bool isFind = false;
                            for (int i = 0; i < PageImages.Count; i++)
                            {
                                if (PageImages[i].Tag != null)
                                {
                                    TagInfo zzz = PageImages[i].Tag as TagInfo;

                                    if (zzz != null && zzz.BookID == CurrentBook.BookID && zzz.PageNum == newvalue)
                                    {
                                        if (zzz.imgType == ImageType.Thumbnail || zzz.imgType == ImageType.Super2)
                                        {
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isFind)
                            {
                                GoToPage(newvalue, false, true);
                            }
                            else
                            {
                                ShowCachedPage(newvalue);
                            }

                            // The view lands at the top of the next page, so reading continues
                            // downward.
                            myZoom.ScrollToTop();
                        }

                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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
                        int newvalue = CurrentBook.CurrentPage + 1;

                        if (newvalue <= CurrentBook.PageCount)
                        {

                            PreloadPage(newvalue);
                        }


                    }

                }

                // Page Up always turns a page, regardless of the zoom rate. It uses the same
                // throttling, clamping and garbage-collection rules as the arrow keys.
                if (e.Key == Key.Prior)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }



                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }


                    if (CurrentBook != null)
                    {

                        if (CurrentBook.IsNoteMode && CurrentBook.CurrentPage != 1)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }


                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage - 1;

                        if (newvalue <= 1)
                        {
                            newvalue = 1;
                        }

                        if (HoldDownCount < 3)
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }


                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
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

                // Page Down always turns a page, regardless of the zoom rate.
                if (e.Key == Key.Next)
                {
                    if (HoldDownCount > 4 && HoldDownCount % 3 != 1)
                    {
                        return;
                    }


                    if (CurrentBook != null && CurrentBook.Document != null)
                    {
                        BookRenderHelper.StopRendering(CurrentBook);
                    }


                    if (CurrentBook != null)
                    {
                        if (CurrentBook.IsNoteMode && CurrentBook.CurrentPage != CurrentBook.PageCount)
                        {
                            BorderBoid.Visibility = Visibility.Collapsed;
                            NoteCanvas.Visibility = Visibility.Collapsed;
                        }

                        if (CurrentBook != null && CurrentBook.IsNoteMode && HoldDownCount < 2)
                        {
                            SaveNotes();
                        }

                        int newvalue = CurrentBook.CurrentPage + 1;

                        if (newvalue >= CurrentBook.PageCount)
                        {
                            newvalue = CurrentBook.PageCount;
                        }

                        if (HoldDownCount < 3)
                        {
                            if (CurrentBook.UseQuickTurn)
                                GoToPage(newvalue, true, true);
                            else
                                GoToPage(newvalue, false, true);
                        }
                        else
                        {
                            GoToPage(newvalue, true, true);
                        }


                        if (GcCounter > 0)
                        {
                            BookRenderHelper.CollectMemory();
                            GcCounter = 0;
                        }
                        else
                        {
                            GcCounter += 1;
                        }

                    }

                    // This is the last branch, so marking the key handled is enough and no return
                    // is needed.
                    e.Handled = true;
                }


            }
        }

        #endregion

    }
}
