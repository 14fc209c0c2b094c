/*
 * A note widget on the note canvas: a toggle button opens or collapses its text box, a close
 * button and a right-click menu delete it, and the menu can also open or collapse every note at
 * once. Pressing the button or the text box raises the note above its siblings and selects its
 * entry in the notes list of the right-hand tab control. Deleting records the position for undo
 * and then removes the note from the canvas, the search index, the document list, the current
 * page's list when the page matches, and the notes view, before marking note ink dirty. Search
 * highlighting waits on a DispatcherTimer until the control and its text box are loaded. All
 * shared state is reached through Application.Current.MainWindow cast to mainWindow.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace SyleVia.Controls
{
    /// <summary>
    /// Interaktionslogik für MyNote.xaml
    /// </summary>
    public partial class MyNote : UserControl
    {
        /// <summary>
        /// Read by the toggle button's release handler so that a release after a drag keeps an open
        /// note open; that handler resets it to false after every release.
        /// </summary>
        public bool IsDragged = false;

        /// <summary>
        /// Key used to find this note in the notes list, the search index, the document and page
        /// note lists and the notes view; each lookup compares by equality and stops at the first
        /// match, so a duplicate ID leaves later entries in place.
        /// </summary>
        public string NoteID;
        /// <summary>
        /// Created lazily by HighlightSearchResults and set back to null once it stops, so a later
        /// search builds a new timer.
        /// </summary>
        private DispatcherTimer ShowNoteTimer = null;
        /// <summary>
        /// Compared with the current page's sdf34324 on deletion; only when they are equal is the
        /// note removed from that page's dfsdf32423dfds list.
        /// </summary>
        public int PageNumber = 0;
        /// <summary>
        /// Tick counter for ShowNoteTimer, reset to 0 by each HighlightSearchResults call; at 100
        /// ticks of 0.2 s, about 20 seconds, the timer gives up.
        /// </summary>
        private int ct = 0;
        /// <summary>
        /// Highlight kept for the timer to apply once the text box is loaded; a second call before
        /// then replaces it, so only the latest one is applied.
        /// </summary>
        private MyHighlight mhl2 = null;

        public MyNote()
        {
            // Must run before the handlers below are attached, because it creates toggleButton and
            // noteTextBox.
            InitializeComponent();

            this.toggleButton.PreviewMouseLeftButtonUp += toggleButton_PreviewMouseLeftButtonUp;

            this.noteTextBox.PreviewMouseLeftButtonDown += noteTextBox_PreviewMouseLeftButtonDown;
            this.toggleButton.PreviewMouseLeftButtonDown += toggleButton_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Raises the note first, then syncs the notes list only while the text box is still
        /// hidden, that is on the press whose release will open the note. The first tab of
        /// RightTopTabControl whose TextBlock header equals Strings.Notes is used; if it is not
        /// selected or holds no "myNotes" control nothing changes, otherwise the first dfgdf45dgdd
        /// item with this NoteID is scrolled into view and selected.
        /// </summary>
        void toggleButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BringToFront();
            if (this.noteTextBox.Visibility != System.Windows.Visibility.Visible)
            {
                // Returns quietly when the main window has no element of that name or it is not a
                // TabControl.
                TabControl tmp = System.Windows.Application.Current.MainWindow.FindName("RightTopTabControl") as TabControl;

                if (tmp == null)
                    return;

                foreach (TabItem ti in tmp.Items)
                {
                    if (ti.Header is TextBlock)
                    {
                        TextBlock it2 = ti.Header as TextBlock;
                        if (it2.Text != null && it2.Text == Strings.Notes)
                        {
                            // Leaves the list untouched when the Notes tab is not in front; the
                            // outer loop ends here too, so only the first Notes tab is ever
                            // examined.
                            if (ti.IsSelected == false)
                                break;

                            NoteViewControl MyNotes = ti.FindName("myNotes") as NoteViewControl;

                            if (MyNotes == null)
                                break;
                            // Linear scan; items of other types are skipped and the search stops
                            // at the first item whose NoteID matches.
                            for (int i = 0; i < MyNotes.LbxMenu.Items.Count; i++)
                            {
                                if (MyNotes.LbxMenu.Items[i] is dfgdf45dgdd)
                                {
                                    dfgdf45dgdd tmp2 = MyNotes.LbxMenu.Items[i] as dfgdf45dgdd;

                                    if (tmp2.NoteID == NoteID)
                                    {
                                        MyNotes.LbxMenu.ScrollIntoView(MyNotes.LbxMenu.Items[i]);
                                        MyNotes.LbxMenu.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Example: three notes at Z 1, 9999 and 1; pressing the first sets all three to 1 and then
        /// the first to 9999, so among the canvas children only this note holds 9999 afterwards.
        /// Returns at once if this note already has 9999, and does nothing while NoteCanvas is
        /// missing or hidden.
        /// </summary>
        public void BringToFront()
        {
            if (Panel.GetZIndex(this) == 9999)
                return;
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null &&
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsVisible)
            {
                for (int i = 0; i < ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count); i++)
                {
                    // Resetting every child, this note included, to 1 before raising keeps the
                    // values from growing and puts the previous front note level with the rest.
                    Panel.SetZIndex((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[i], 1);
                }
                Panel.SetZIndex(this, 9999);
            }
        }
        /// <summary>
        /// Same list sync as the toggle button's press handler, but done on every press whether or
        /// not the text box is visible.
        /// </summary>
        private void noteTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BringToFront();

            TabControl tmp = System.Windows.Application.Current.MainWindow.FindName("RightTopTabControl") as TabControl;

            if (tmp == null)
                return;

            foreach (TabItem ti in tmp.Items)
            {
                if (ti.Header is TextBlock)
                {
                    TextBlock it2 = ti.Header as TextBlock;
                    if (it2.Text != null && it2.Text == Strings.Notes)
                    {
                        if (ti.IsSelected == false)
                            break;

                        NoteViewControl MyNotes = ti.FindName("myNotes") as NoteViewControl;

                        if (MyNotes == null)
                            break;

                        for (int i = 0; i < MyNotes.LbxMenu.Items.Count; i++)
                        {
                            if (MyNotes.LbxMenu.Items[i] is dfgdf45dgdd)
                            {
                                dfgdf45dgdd tmp2 = MyNotes.LbxMenu.Items[i] as dfgdf45dgdd;

                                if (tmp2.NoteID == NoteID)
                                {
                                    MyNotes.LbxMenu.ScrollIntoView(MyNotes.LbxMenu.Items[i]);
                                    MyNotes.LbxMenu.SelectedIndex = i;
                                    break;
                                }
                            }
                        }

                        break;
                    }
                }
            }
        }
        /// <summary>
        /// A hidden text box is shown and the close button made fully visible and enabled. A
        /// visible one is collapsed, its suggestions hidden and the close button faded to 0.01 and
        /// disabled, unless IsDragged is true, in which case it stays open so that releasing after
        /// a drag never collapses the note.
        /// </summary>
        private void toggleButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.noteTextBox.Visibility != System.Windows.Visibility.Visible)
            {
                toggleButton.IsChecked = true;
                this.noteTextBox.Visibility = System.Windows.Visibility.Visible;

                PART_TabCloseButton.Opacity = 1;
                PART_TabCloseButton.IsEnabled = true;

            }
            else
            {
                if (IsDragged == false)
                {
                    toggleButton.IsChecked = false;
                    this.noteTextBox.Visibility = System.Windows.Visibility.Collapsed;
                    this.noteTextBox.HideSuggestions();

                    // Opacity 0.01 rather than Collapsed keeps the button's space in the layout,
                    // so the note does not change size when it closes.
                    PART_TabCloseButton.Opacity = 0.01;
                    PART_TabCloseButton.IsEnabled = false;
                }
                else if (IsDragged == true)
                {
                    toggleButton.IsChecked = true;
                    this.noteTextBox.Visibility = System.Windows.Visibility.Visible;
                }
            }
            // Cleared on every release, whichever branch ran.
            IsDragged = false;
        }



        /// <summary>
        /// Builds a new context menu on each right-button release and assigns it to the sending
        /// toggle button. The three action items carry Tag strings that
        /// it0_PreviewMouseLeftButtonDown compares exactly, so a tag changed here must be changed
        /// there too, spelling included. The sender is cast to ToggleButton without a check, so
        /// this handler must only be attached to one.
        /// </summary>
        private void toggleButton_MouseRightButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            {
                ContextMenu tabcm = new System.Windows.Controls.ContextMenu();

                tabcm.PlacementTarget = this;
                // Opens above the note, shifted 15 right and 20 up, at most 200 high.
                tabcm.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
                tabcm.HorizontalOffset = 15;
                tabcm.VerticalOffset = -20;
                tabcm.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                tabcm.MaxHeight = 200;
                // TryFindResource returns null when the key is missing, leaving the default menu
                // style.
                tabcm.Style = Application.Current.TryFindResource("TabMenuItemStyle2") as Style;
                // Mirrors the menu's visibility into mainWindow.sdfikioeorowe; see
                // Tabcm_IsVisibleChanged.
                tabcm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                MenuItem mi22 = new System.Windows.Controls.MenuItem();
                mi22.Header = Strings.OpenAllNotes;

                mi22.Tag = "openAllNotes";

                mi22.PreviewMouseLeftButtonDown += it0_PreviewMouseLeftButtonDown;

                tabcm.Items.Add(mi22);


                MenuItem mi = new System.Windows.Controls.MenuItem();
                mi.Header = Strings.CollapseAllNotes;
                mi.Tag = "collapsAllNotes";

                mi.PreviewMouseLeftButtonDown += it0_PreviewMouseLeftButtonDown;

                tabcm.Items.Add(mi);


                // Separates the two bulk actions from Delete.
                System.Windows.Controls.Separator tmpSeperator = new System.Windows.Controls.Separator();
                tmpSeperator.Opacity = 0.8;

                tabcm.Items.Add(tmpSeperator);

                MenuItem mi2 = new System.Windows.Controls.MenuItem();
                mi2.Header = Strings.Delete;
                mi2.Tag = "delete";



                mi2.PreviewMouseLeftButtonDown += it0_PreviewMouseLeftButtonDown;

                tabcm.Items.Add(mi2);


                (sender as System.Windows.Controls.Primitives.ToggleButton).ContextMenu = tabcm;
            }
        }
        /// <summary>
        /// Keeps the static mainWindow.sdfikioeorowe true exactly while the menu is visible and
        /// false once it hides; being static, the flag is shared by all notes.
        /// </summary>
        void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ContextMenu)
            {
                ContextMenu tmp = sender as ContextMenu;

                if (tmp == null)
                    return;
                if (tmp.IsVisible)
                {
                    {
                        mainWindow.sdfikioeorowe = true;
                    }
                }
                else
                {

                    mainWindow.sdfikioeorowe = false;
                }
            }
        }


        /// <summary>
        /// Dispatches on the pressed item's Tag. The two bulk actions change every child of
        /// NoteCanvas and then refresh the current page, while "delete" removes only this note.
        /// </summary>
        void it0_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {


            MenuItem tmp = sender as MenuItem;
            if (tmp == null)
                return;

            if (tmp.Tag != null && tmp.Tag.Equals("openAllNotes"))
            {
                // Runs only when the main window is a mainWindow with allControls, dsfwsdrfr3432
                // and myLeftToolBar all set.
                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar != null)
                {
                    NoteCanvas NoteCanvasTmp = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas;

                    if (NoteCanvasTmp != null)
                    {
                        // Each child is treated as a MyNote; suggestions are hidden before its
                        // text box is shown and its toggle checked.
                        for (int i = 0; i < NoteCanvasTmp.Children.Count; i++)
                        {
                            (NoteCanvasTmp.Children[i] as MyNote).noteTextBox.HideSuggestions();

                            (NoteCanvasTmp.Children[i] as MyNote).noteTextBox.Visibility = System.Windows.Visibility.Visible;
                            (NoteCanvasTmp.Children[i] as MyNote).toggleButton.IsChecked = true;

                        }

                        if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            dfsdfderew CurrentPdf = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                            if (CurrentPdf != null)
                            {
                                // The page comes from sdfjkj3299dsfjijdsikfj3924823df32423(true);
                                // sdf3242dsfsds is called when its dsfsdfds34324dfds is false, and
                                // the page is stored as dsfwsdrfr3432.CurrentPage only when it
                                // differs. svsfmlerloewxcrne runs afterwards whenever the canvas
                                // exists, even if no page was found.
                                dfdsfds332 CurrentPage = CurrentPdf.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                                if (CurrentPage != null)
                                {
                                    if (!CurrentPage.dsfsdfds34324dfds)
                                    {
                                        CurrentPage.sdf3242dsfsds();
                                    }
                                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage != CurrentPage)
                                    {
                                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage = CurrentPage;
                                    }
                                }
                            }
                        }
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                    }
                }



            }



            else if (tmp.Tag != null && tmp.Tag.Equals("collapsAllNotes"))
            {
                // Same steps as the open branch, except that every text box is collapsed and every
                // toggle unchecked.
                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar != null)
                {
                    NoteCanvas NoteCanvasTmp = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas;

                    if (NoteCanvasTmp != null)
                    {

                        for (int i = 0; i < NoteCanvasTmp.Children.Count; i++)
                        {
                            (NoteCanvasTmp.Children[i] as MyNote).noteTextBox.HideSuggestions();

                            (NoteCanvasTmp.Children[i] as MyNote).noteTextBox.Visibility = System.Windows.Visibility.Collapsed;
                            (NoteCanvasTmp.Children[i] as MyNote).toggleButton.IsChecked = false;
                        }
                        if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            dfsdfderew CurrentPdf = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                            if (CurrentPdf != null)
                            {
                                dfdsfds332 CurrentPage = CurrentPdf.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                                if (CurrentPage != null)
                                {
                                    if (!CurrentPage.dsfsdfds34324dfds)
                                    {
                                        CurrentPage.sdf3242dsfsds();
                                    }
                                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage != CurrentPage)
                                    {
                                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage = CurrentPage;
                                    }
                                }
                            }
                        }
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                    }
                }
            }
            else if (tmp.Tag != null && tmp.Tag.Equals("delete"))
            {
                // Deletion runs only while NoteCanvas exists and is visible; otherwise the press
                // does nothing.
                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null &&
                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsVisible)
                {
                    // The position is read for the undo record before removal; the order is
                    // record, drop from sdf324sdfsfdsfds, then detach from the canvas.
                    // Canvas.GetLeft returns NaN when Left was never set.
                    double tmpLeft = Canvas.GetLeft(this);
                    double tmpTop = Canvas.GetTop(this);

                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.AddNoteItemForUndoRedo(this, tmpLeft, tmpTop);
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Remove(this);
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Remove(this);
                    

                    // Marks the press handled so it is not routed further after the note is gone.
                    e.Handled = true;


                    // The search index is updated only when MyNoteSearcher exists; DeleteNotes
                    // takes a list, here holding just this ID.
                    if (SearchControl.MyNoteSearcher != null)
                    {
                        List<string> NotesToDelete = new List<string>();
                        NotesToDelete.Add(this.NoteID);


                        SearchControl.MyNoteSearcher.DeleteNotes(NotesToDelete);
                    }

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        dfsdfderew CurrentPdf = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                        if (CurrentPdf != null)
                        {
                            // Removes only the first document-level entry with this NoteID.
                            for (int i = 0; i < CurrentPdf.dfgrd534543.Count; i++)
                            {
                                if (CurrentPdf.dfgrd534543[i].NoteID == this.NoteID)
                                {
                                    CurrentPdf.dfgrd534543.RemoveAt(i);
                                    break;
                                }
                            }
                            // The page is fetched, and prepared with sdf3242dsfsds when
                            // dsfsdfds34324dfds is false, before its note list is searched.
                            dfdsfds332 CurrentPage = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                            if (CurrentPage != null && !CurrentPage.dsfsdfds34324dfds)
                            {
                                CurrentPage.sdf3242dsfsds();
                            }

                            // Page entries are removed only when the current page is the note's
                            // page; a note on another page stays in that page's list.
                            if (CurrentPage != null && CurrentPage.sdf34324 == this.PageNumber)
                            {
                                for (int i = 0; i < CurrentPage.dfsdf32423dfds.Count; i++)
                                {
                                    if (CurrentPage.dfsdf32423dfds[i].NoteID == this.NoteID)
                                    {
                                        CurrentPage.dfsdf32423dfds.RemoveAt(i);
                                        break;
                                    }

                                }

                            }


                            // The page is fetched again after the removal. When both its
                            // dfsdf32423dfds and sdf324dfsdds lists are empty, dfg43dfg4534dfg is
                            // taken out of dfgsdf354fdsgg45645564 and fdgh45634876645fgh454, each
                            // Remove guarded by Contains. Example: a page holding one note and
                            // nothing in sdf324dfsdds; deleting that note empties both lists and
                            // triggers the removal.
                            dfdsfds332 CurrentPage2 = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                            if (CurrentPage2 != null && CurrentPage2.dfsdf32423dfds.Count == 0 && CurrentPage2.sdf324dfsdds.Count == 0)
                            {
                                if (CurrentPdf.dfgsdf354fdsgg45645564.Contains(CurrentPdf.dfg43dfg4534dfg))
                                {
                                    CurrentPdf.dfgsdf354fdsgg45645564.Remove(CurrentPdf.dfg43dfg4534dfg);
                                }
                                if (CurrentPdf.fdgh45634876645fgh454.Contains(CurrentPdf.dfg43dfg4534dfg))
                                {
                                    CurrentPdf.fdgh45634876645fgh454.Remove(CurrentPdf.dfg43dfg4534dfg);
                                }
                            }
                        }
                    }

                    #region 20.11.2018

                    // The notes view drops its first entry with this ID; skipped when
                    // MyNoteViewControl is null. IsNoteInkDirty is then set and svsfmlerloewxcrne
                    // called as the last steps.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                    {

                        for (int i = 0; i < (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Count; i++)
                        {

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[i].NoteID == this.NoteID)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(i);

                                break;

                            }

                        }

                    }
                    #endregion


                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                }
            }
        }

        /// <summary>
        /// Runs the same removal as the Delete menu entry, step by step and with the same
        /// visibility precondition; a change to one sequence should be copied to the other.
        /// </summary>
        void PART_TabCloseButton_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas != null &&
                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.IsVisible)
            {
                // Position recorded for undo before the note leaves sdf324sdfsfdsfds and the
                // canvas.
                double tmpLeft = Canvas.GetLeft(this);
                double tmpTop = Canvas.GetTop(this);
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.AddNoteItemForUndoRedo(this, tmpLeft, tmpTop);

                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Remove(this);
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Remove(this);
                

                // Stops the press from routing on to the button once the note is removed.
                e.Handled = true;


                // Index update is skipped when MyNoteSearcher is null.
                if (SearchControl.MyNoteSearcher != null)
                {
                    List<string> NotesToDelete = new List<string>();
                    NotesToDelete.Add(this.NoteID);


                    SearchControl.MyNoteSearcher.DeleteNotes(NotesToDelete);
                }
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    dfsdfderew CurrentPdf = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                    if (CurrentPdf != null)
                    {

                        // Only the first document-level entry with this NoteID is removed.
                        for (int i = 0; i < CurrentPdf.dfgrd534543.Count; i++)
                        {
                            if (CurrentPdf.dfgrd534543[i].NoteID == this.NoteID)
                            {
                                CurrentPdf.dfgrd534543.RemoveAt(i);
                                break;
                            }

                        }

                        // Page prepared with sdf3242dsfsds when dsfsdfds34324dfds is false, as in
                        // the menu path.
                        dfdsfds332 CurrentPage = CurrentPdf.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                        if (CurrentPage != null && !CurrentPage.dsfsdfds34324dfds)
                        {
                            CurrentPage.sdf3242dsfsds();
                        }

                        // The page list is touched only when sdf34324 equals this note's
                        // PageNumber.
                        if (CurrentPage != null && CurrentPage.sdf34324 == this.PageNumber)
                        {
                            for (int i = 0; i < CurrentPage.dfsdf32423dfds.Count; i++)
                            {
                                if (CurrentPage.dfsdf32423dfds[i].NoteID == this.NoteID)
                                {
                                    CurrentPage.dfsdf32423dfds.RemoveAt(i);
                                    break;
                                }

                            }

                        }

                        // Same emptiness test as the menu path: with both page lists empty,
                        // dfg43dfg4534dfg leaves both document lists.
                        dfdsfds332 CurrentPage2 = CurrentPdf.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                        if (CurrentPage2 != null && CurrentPage2.dfsdf32423dfds.Count == 0 && CurrentPage2.sdf324dfsdds.Count == 0)
                        {
                            if (CurrentPdf.dfgsdf354fdsgg45645564.Contains(CurrentPdf.dfg43dfg4534dfg))
                            {
                                CurrentPdf.dfgsdf354fdsgg45645564.Remove(CurrentPdf.dfg43dfg4534dfg);
                            }
                            if (CurrentPdf.fdgh45634876645fgh454.Contains(CurrentPdf.dfg43dfg4534dfg))
                            {
                                CurrentPdf.fdgh45634876645fgh454.Remove(CurrentPdf.dfg43dfg4534dfg);
                            }
                        }
                    }
                }

                #region 20.11.2018

                // The notes view drops its first entry with this ID; the dirty flag and
                // svsfmlerloewxcrne follow.
                if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                {

                    for (int i = 0; i < (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Count; i++)
                    {

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[i].NoteID == this.NoteID)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(i);

                            break;

                        }

                    }

                }
                #endregion


                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
            }
        }

        /// <summary>
        /// Returns when mhl is null. Otherwise stores mhl and starts or restarts the timer only
        /// when allControls, fgdf8567546, dsfwsdrfr3432, ew4r324dsfsd and its gfhgf5645654fghgf are
        /// all set; if any is missing the highlight is dropped. The work is deferred to the timer
        /// because the text box may not be loaded yet.
        /// </summary>
        public void HighlightSearchResults(MyHighlight mhl)
        {
            if (mhl == null)
                return;

            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    mhl2 = mhl;


                    try
                    {
                        if (ShowNoteTimer == null)
                        {
                            ShowNoteTimer = new DispatcherTimer();
                            // 2.0 / 10 gives one tick every 0.2 seconds.
                            ShowNoteTimer.Interval = TimeSpan.FromSeconds(2.0 / 10);
                            ShowNoteTimer.Tick += ShowNoteTimer_Tick;
                        }
                        if (ShowNoteTimer != null)
                        {
                            // Resetting ct restarts the 100-tick budget on each call; an existing
                            // timer is reused, so no second Tick handler is added.
                            ct = 0;

                            ShowNoteTimer.IsEnabled = true;
                            ShowNoteTimer.Start();

                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Each tick counts up; once this control and noteTextBox are both loaded, the timer is
        /// stopped, unhooked and discarded, and then mhl2 is applied if the text has any
        /// non-whitespace content. Example: loaded by the third tick, the highlight appears after
        /// about 0.6 s.
        /// </summary>
        void ShowNoteTimer_Tick(object sender, EventArgs e)
        {
            ct++;

            if (IsLoaded && noteTextBox.IsLoaded)
            {
                if (ShowNoteTimer != null)
                {
                    ShowNoteTimer.Stop();
                    ShowNoteTimer.IsEnabled = false;

                    ShowNoteTimer.Tick -= ShowNoteTimer_Tick;

                    ShowNoteTimer = null;
                }
                // Empty or whitespace-only text skips highlighting, and since the timer is already
                // gone nothing retries.
                if (mhl2 != null && noteTextBox != null && noteTextBox.Text != null && !string.IsNullOrWhiteSpace(noteTextBox.Text))
                {
                    noteTextBox.HighlightSearchResults(mhl2);


                }
            }
            // After the loaded branch ShowNoteTimer is null, so this only acts when loading never
            // happened, stopping the timer on the 100th tick without highlighting.
            if (ct >= 100)
            {
                if (ShowNoteTimer != null)
                {
                    ShowNoteTimer.Stop();
                    ShowNoteTimer.IsEnabled = false;

                    ShowNoteTimer.Tick -= ShowNoteTimer_Tick;

                    ShowNoteTimer = null;
                }
            }
        }

        /// <summary>
        /// Opens the note, raises it and, unless IsShowSearchResults is true, flashes it. When
        /// MyNoteViewControl exists, a missing allControls, fgdf8567546 or dsfwsdrfr3432 returns
        /// before anything is shown; when MyNoteViewControl is null these checks are skipped and
        /// the note opens anyway.
        /// </summary>
        public void ShowMyNote(bool IsShowSearchResults)
        {
            if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null)
                    return;

                // Stays true only when ew4r324dsfsd and its gfhgf5645654fghgf are set; only then
                // is myZoom.CheckShowNoteButton called.
                bool IsHighlight = true;
                if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                }
                else
                {
                    IsHighlight = false;
                }



                if (IsHighlight)
                {
                    if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.CheckShowNoteButton();
                    }
                }
            }




            // Shows the text box without changing the close button, which the hover handlers
            // manage.
            this.toggleButton.IsChecked = true;
            this.noteTextBox.Visibility = System.Windows.Visibility.Visible;



            BringToFront();

            if (IsShowSearchResults == false)
            {
                // Opacity runs from 1 to 0 in 0.32 s and AutoReverse brings it back, so one flash
                // lasts 0.64 s and ends at 1.
                DoubleAnimation tmp3 = new DoubleAnimation();

                tmp3.From = 1;
                tmp3.To = 0;
                tmp3.Duration = TimeSpan.FromSeconds(0.32);
                tmp3.AutoReverse = true;


                Storyboard sto = new Storyboard();

                sto.Children.Add(tmp3);

                Storyboard.SetTarget(sto, this);
                // Canvas.OpacityProperty is the Opacity property every UIElement inherits, so the
                // target is this note's own Opacity.
                Storyboard.SetTargetProperty(tmp3, new PropertyPath(Canvas.OpacityProperty));

                // With the default HoldEnd fill behavior the animation keeps Opacity held at 1
                // after it finishes, so a later direct Opacity assignment on the note does not
                // show.
                sto.Begin(this);
            }
        }

        /// <summary>
        /// Shows and enables the close button on hover, but only while the text box is visible and
        /// enabled; a collapsed note keeps it faded.
        /// </summary>
        private void StackPanel_MouseEnter_1(object sender, MouseEventArgs e)
        {
            {
                if (sender is StackPanel)
                {
                    StackPanel tmp = sender as StackPanel;

                    if (tmp != null && tmp.IsMouseOver)
                    {
                        if (this.noteTextBox.IsVisible && this.noteTextBox.IsEnabled)
                        {
                            this.PART_TabCloseButton.Opacity = 1;
                            this.PART_TabCloseButton.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fades and disables the close button whenever the pointer leaves, whether or not the note
        /// is open.
        /// </summary>
        private void StackPanel_MouseLeave_1(object sender, MouseEventArgs e)
        {

            if (sender is StackPanel)
            {
                if (sender is StackPanel)
                {
                    this.PART_TabCloseButton.Opacity = 0.01;
                    this.PART_TabCloseButton.IsEnabled = false;
                }
            }


        }
    }
}
