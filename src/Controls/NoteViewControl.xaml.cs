/*
 * Keeps a per-book list of notes in a ListBox, and links each entry to the page view reached
 * through the main window's allControls.dsfwsdrfr3432. CreateMyNotes and AddMyNotes fill
 * MyNotes.Notes for the book held in CreatedBookNoteID; the ListBox reads it through its
 * DataContext, and LayoutUpdated then sets page tooltips on the realized items. Clicking an entry
 * walks allLibs down to the note's book and then jumps to its page. Hovering an entry can request
 * that page's image. The hover-armed delete button removes the note from the canvas, from the page
 * collections, from the searcher and from the list. Ctrl+Z and Ctrl+Y are routed to the same
 * object's undo and redo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.BookData;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for NoteViewControl.xaml
    /// </summary>
    public partial class NoteViewControl : UserControl
    {
        /// <summary>
        /// Bound as LbxMenu's DataContext. Several handlers use a LbxMenu item's index directly as
        /// an index into AllNotes.Notes, so both must stay in the same order.
        /// </summary>
        public MyNotes AllNotes;
        /// <summary>
        /// ID of the book whose notes are in AllNotes; null after ReSetNoteViewControl. Switching
        /// to another ID clears the list in CreateMyNotes and AddMyNotes.
        /// </summary>
        public string CreatedBookNoteID;
        /// <summary>
        /// Held only by CreateMyNotes while it rebuilds and re-sorts the list; AddMyNotes and the
        /// delete handler do not take it.
        /// </summary>
        private object NoteLock = new object();
        /// <summary>
        /// Cap used by AddMyNotes: once Notes.Count exceeds 1000, the bottom entry is dropped
        /// before each insert, so the list holds at most 1001 notes.
        /// </summary>
        private int MaxPageNum = 1000;
        /// <summary>
        /// The single delete handler currently attached, together with the button it is attached
        /// to, so the next mouse enter can detach it first.
        /// </summary>
        private MouseButtonEventHandler DeleteHandler;
        private ButtonBase DeleteButton;


        /// <summary>
        /// The list is bound and every handler wired here, so the control is usable as soon as it
        /// is built; AllNotes must exist before it becomes the DataContext.
        /// </summary>
        public NoteViewControl()
        {
            InitializeComponent();
            AllNotes = new MyNotes();
            LbxMenu.DataContext = AllNotes;
            LbxMenu.LayoutUpdated += LbxMenu_LayoutUpdated;
            LbxMenu.PreviewMouseLeftButtonDown += LbxMenu_PreviewMouseLeftButtonDown;
            this.PreviewKeyDown += NoteViewControl_PreviewKeyDown;
            this.PreviewMouseLeftButtonDown += NoteViewControl_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Any left press inside the control reaches the zoom object's CheckShowNoteButton. The one
        /// exception is when dfg435fgddfg45754dfg343 is true and ShowNoteButton is already checked,
        /// in which case nothing is done.
        /// </summary>
        void NoteViewControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each link of the main-window chain is null-checked before any deeper member is read,
            // because any of them may not exist yet.
            if (Application.Current.MainWindow is mainWindow && ((Application.Current.MainWindow as mainWindow)).allControls != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom.ShowNoteButton != null)
            {
                if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg435fgddfg45754dfg343 == true && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom.ShowNoteButton.IsChecked == true)
                {
                    return;
                }
                ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom.CheckShowNoteButton();
            }
        }

        /// <summary>
        /// Ctrl+Y and Ctrl+Z pressed anywhere in the control go to redo and undo on dsfwsdrfr3432;
        /// the key is marked handled so the focused element does not also process it.
        /// </summary>
        void NoteViewControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 == null)
            {
                return;
            }
            // Ctrl itself is in the filter, so the shortcut fires whichever key of the pair is
            // pressed last, for example holding Z and then pressing Ctrl.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl || e.Key == Key.Z || e.Key == Key.Y)
            {
                // Redo is tested first, so if both Y and Z are down with Ctrl, only redo runs.
                if ((Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl)) && Keyboard.IsKeyDown(Key.Y))
                {
                    ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.RedoCommand_Executed(null, null);
                    e.Handled = true;
                    return;
                }
                if ((Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl)) && Keyboard.IsKeyDown(Key.Z))
                {
                    ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.UndoCommand_Executed(null, null);
                    e.Handled = true;
                    return;
                }
            }
        }
        #region MyNotes

        #region LbxMenu_PreviewMouseLeftButtonDown Event
        //ListBoxItem MouseLeftButtonDown Event      
        private void LbxMenu_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Presses that land inside any button, such as the delete button, are left alone here.
            // Preview events tunnel from the ListBox to the button, so this handler sees them
            // first and must not navigate.
            if (e.OriginalSource != null)
            {
                ButtonBase btn = FindParentControl<ButtonBase>(e.OriginalSource as FrameworkElement);
                if (btn != null)
                {
                    return;
                }
            }
            // Resolves the ListBoxItem from the visual that was hit, because the press usually
            // lands on a template part rather than on the item itself.
            ListBoxItem item = FindParentControl<ListBoxItem>(e.OriginalSource as FrameworkElement);


            if (item != null)
            {
                // Finds the item's index by comparing references with the item's DataContext, then
                // selects it and scrolls it into view.
                for (int i = 0; i < LbxMenu.Items.Count; i++)
                {
                    if (LbxMenu.Items[i] == item.DataContext)
                    {
                        LbxMenu.ScrollIntoView(LbxMenu.Items[i]);
                        LbxMenu.SelectedIndex = i;

                        dfgdf45dgdd nt2 = item.DataContext as dfgdf45dgdd;
                        // Without the page-view chain there is nowhere to navigate, so the search
                        // stops after the item has been selected.
                        if (!(Application.Current.MainWindow is mainWindow) || ((Application.Current.MainWindow as mainWindow)).allControls == null || ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 == null || ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd == null || ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                        {
                            break;
                        }

                        // Notes from a book other than the open one (allControls.fgdf8567546) are
                        // only selected, never navigated to.
                        if (((Application.Current.MainWindow as mainWindow)).allControls.fgdf8567546 != nt2.BookID)
                        {
                            return;
                        }
                        // exit becomes true only when every level matches in turn: library by
                        // LibID, top category by TopCatID, sub category by SubCatID, then book by
                        // BookID. At each matched level, the level's parameterless method is
                        // called first when its boolean flag is false, so the next collection is
                        // ready before it is searched.
                        bool exit = false;
                        adsdsae21q323 all = (Application.Current.MainWindow as mainWindow).allLibs;
                        if (all != null)
                        {
                            for (int j = 0; j < all.sdfer3wer.Count; j++)
                            {
                                if (all.sdfer3wer[j].dsfsfsdf == nt2.LibID)
                                {
                                    if (all.sdfer3wer[j].sdfsdfsd == false)
                                    {
                                        all.sdfer3wer[j].kjfgh34fgdhhgf();
                                    }
                                    for (int k = 0; k < all.sdfer3wer[j].sdf34e23fds.Count; k++)
                                    {
                                        if (all.sdfer3wer[j].sdf34e23fds[k].adfs234dfsdfd == nt2.TopCatID)
                                        {
                                            if (all.sdfer3wer[j].sdf34e23fds[k].hb4523dsdfds == false)
                                            {
                                                all.sdfer3wer[j].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                            }
                                            for (int l = 0; l < all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433.Count; l++)
                                            {
                                                if (all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].fdgs4dfgdfg == nt2.SubCatID)
                                                {
                                                    if (all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].dfgsdgdfgf == false)
                                                    {
                                                        all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].dfgshgddfgd();
                                                    }
                                                    for (int m = 0; m < all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd.Count; m++)
                                                    {
                                                        if (all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].dsf3r3d == nt2.BookID)
                                                        {
                                                            if (all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].dfgdffdlgfdpp32mrbvcomo4er == false)
                                                            {
                                                                all.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[l].sdf34dsfsd[m].fgddgmopo45io300dfgbvcvji9045i34();
                                                            }
                                                            exit = true;
                                                            break;
                                                        }
                                                    }
                                                    // Each break stops after the first match at its
                                                    // level, so a failed inner search leaves exit false
                                                    // instead of trying sibling entries.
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
                        // When the book was not found in allLibs, the item's PART_BottomBorder is
                        // shown instead of navigating.
                        if (exit == false)
                        {
                            Border bottomBorder = FindChild(item, "PART_BottomBorder") as Border;
                            if (bottomBorder != null)
                            {
                                bottomBorder.Visibility = System.Windows.Visibility.Visible;
                            }
                            return;
                        }

                        // On a successful lookup the border is hidden. The view then moves to the
                        // note's page (upsdkoeorweosdjmsieg with PageNumber, false, true), calls
                        // ldfdsaovueronote and resets zoom to 1.0, in that order, so the canvas
                        // holds the page's notes before the search below.
                        Border border = FindChild(item, "PART_BottomBorder") as Border;
                        if (border != null)
                        {
                            border.Visibility = System.Windows.Visibility.Hidden;
                        }

                        ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(nt2.PageNumber, false, true);
                        ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1.0);
                        if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas == null)
                        {
                            break;
                        }
                        NoteCanvas nt = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas;
                        // Each canvas child is read as a MyNote. The one with the clicked note's
                        // NoteID gets ShowMyNote(false), and the handler returns after the first
                        // match.
                        for (int k = 0; k < nt.Children.Count; k++)
                        {
                            if ((nt.Children[k] as MyNote).NoteID == nt2.NoteID)
                            {
                                (nt.Children[k] as MyNote).ShowMyNote(false);
                                return;
                            }
                        }
                        return;

                    }
                }
            }

        }
        #endregion
        #region LbxMenu_LayoutUpdated Event
        // LbxMenu_LayoutUpdated Event
        void LbxMenu_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires very often, so the empty case returns at once.
            if (LbxMenu.Items.Count == 0)
            {
                return;
            }
            // Containers that have not been generated, for example virtualized rows, come back
            // null and get no tooltip. Item i reads AllNotes.Notes[i], which relies on the list
            // and the collection sharing one order.
            for (int i = 0; i < LbxMenu.Items.Count; i++)
            {
                System.Windows.Controls.ListBoxItem item = LbxMenu.ItemContainerGenerator.ContainerFromIndex(i) as System.Windows.Controls.ListBoxItem;
                if (item != null)
                {
                    // The tooltip is the localized Page word plus the number, e.g. "Page 12" for
                    // PageNumber 12.
                    item.ToolTip = SyleVia.Resources.Languages.Strings.Page + " " + AllNotes.Notes[i].PageNumber;
                }
            }
        }
        #endregion

        #region Delete

        /// <summary>
        /// Hovering the item's button makes it fully opaque, raises the item's LeftTopBorder to
        /// 0.75 opacity, and arms the delete handler for this one button.
        /// </summary>
        private void PART_TopBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is ButtonBase)
            {
                ButtonBase button = sender as ButtonBase;
                if (button != null && button.IsMouseOver == true)
                {
                    button.Opacity = 1;
                    ListBoxItem item = FindParentControl<ListBoxItem>(button);
                    if (item != null)
                    {
                        Border Ind = FindChild(item, "LeftTopBorder") as Border;
                        if (Ind != null)
                        {
                            Ind.Opacity = 0.75;
                        }
                    }
                    // The delete logic runs on the button's own PreviewMouseLeftButtonDown, which
                    // is subscribed here on mouse enter. The previous subscription is removed
                    // first, so only one is active at a time.
                    if (DeleteButton != null && DeleteHandler != null)
                    {
                        DeleteButton.PreviewMouseLeftButtonDown -= DeleteHandler;
                    }
                    DeleteButton = button;
                    // The handler captures button, so it always acts on the item that owns the
                    // button, whatever the sender is at click time.
                    DeleteHandler = (s, args) =>
                    {
                        ListBoxItem item2 = FindParentControl<ListBoxItem>(button);
                        if (item2 == null)
                        {
                            return;
                        }
                        dfgdf45dgdd nt2 = item2.DataContext as dfgdf45dgdd;
                        if (nt2 == null)
                        {
                            return;
                        }
                        if (item2 != null)
                        {
                            if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas != null)
                            {
                                NoteCanvas Canvas = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas;
                                dfsdfderew nv = null;
                                if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                                {
                                    nv = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                                }
                                // If the view shows another page, it first moves to the note's
                                // page with the same three calls as a click does, so the note can
                                // be found among NoteCanvas's children.
                                if (nv != null && nv.dfg43dfg4534dfg != nt2.PageNumber)
                                {
                                    ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(nt2.PageNumber, false, true);
                                    ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                                    ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1.0);
                                }
                                for (int i = 0; i < Canvas.Children.Count; i++)
                                {
                                    if ((Canvas.Children[i] as MyNote).NoteID == nt2.NoteID)
                                    {
                                        // The note and its Canvas.Left and Canvas.Top are passed
                                        // to AddNoteItemForUndoRedo before the element is taken
                                        // off the canvas.
                                        double dSrcLeft = System.Windows.Controls.Canvas.GetLeft(Canvas.Children[i] as MyNote);
                                        double dSrcTop = System.Windows.Controls.Canvas.GetTop(Canvas.Children[i] as MyNote);
                                        ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.AddNoteItemForUndoRedo(Canvas.Children[i] as MyNote, dSrcLeft, dSrcTop);
                                        Canvas.Children.RemoveAt(i);
                                        // The searcher gets the deleted ID as a one-element list.
                                        if (SearchControl.MyNoteSearcher != null)
                                        {
                                            List<string> names = new List<string>();
                                            names.Add(nt2.NoteID);
                                            SearchControl.MyNoteSearcher.DeleteNotes(names);
                                        }

                                        // Without the page view, only the canvas element and the
                                        // searcher entry are removed, and the page-collection
                                        // updates are skipped.
                                        if (nv == null)
                                        {
                                            break;
                                        }

                                        // The page object from
                                        // sdfjkj3299dsfjijdsikfj3924823df32423(true) loses the
                                        // note's entry only when its sdf34324 equals the note's
                                        // PageNumber.
                                        dfdsfds332 Page = nv.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                                        if (Page != null)
                                        {
                                            if (Page.sdf34324 == nt2.PageNumber)
                                            {
                                                for (int j = 0; j < Page.dfsdf32423dfds.Count; j++)
                                                {
                                                    if (Page.dfsdf32423dfds[j].NoteID == nt2.NoteID)
                                                    {
                                                        Page.dfsdf32423dfds.RemoveAt(j);
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        dfdsfds332 bookCurrentPage = nv.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                                        if (bookCurrentPage == null)
                                        {
                                            break;
                                        }
                                        // If the current page now has no entries in either
                                        // dfsdf32423dfds or sdf324dfsdds, the current page number
                                        // dfg43dfg4534dfg is dropped from both page-number
                                        // collections.
                                        if (bookCurrentPage.dfsdf32423dfds.Count == 0 && bookCurrentPage.sdf324dfsdds.Count == 0)
                                        {
                                            if (nv.dfgsdf354fdsgg45645564.Contains(nv.dfg43dfg4534dfg))
                                            {
                                                nv.dfgsdf354fdsgg45645564.Remove(nv.dfg43dfg4534dfg);
                                            }
                                            if (nv.fdgh45634876645fgh454.Contains(nv.dfg43dfg4534dfg))
                                            {
                                                nv.fdgh45634876645fgh454.Remove(nv.dfg43dfg4534dfg);
                                            }
                                        }
                                        // The page is handed to
                                        // sdfhhju32h4i2392942893jddsjfjj32u4823u8df, flagged
                                        // through dfsdfsd3432dfdd, and then dsf322 is called.
                                        nv.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(bookCurrentPage);
                                        bookCurrentPage.dfsdfsd3432dfdd = true;
                                        bookCurrentPage.dsf322();                                       
                                        break;
                                    }
                                }
                            }
                            #region MyNote
                            // This step runs whether or not the canvas step ran. It removes the
                            // note from dfgrd534543, and it removes the page from
                            // dfgsdf354fdsgg45645564 only when no remaining note shares its
                            // PageNumber. For example, deleting one of two notes on page 4 keeps
                            // 4, and deleting the last one removes it.
                            if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                            {
                                dfsdfderew nv = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                                for (int j = 0; j < nv.dfgrd534543.Count; j++)
                                {
                                    if (nv.dfgrd534543[j].NoteID == nt2.NoteID)
                                    {
                                        nv.dfgrd534543.RemoveAt(j);
                                        break;
                                    }
                                }
                                if (nv.dfgsdf354fdsgg45645564.Contains(nt2.PageNumber))
                                {
                                    bool exit = false;
                                    for (int j = 0; j < nv.dfgrd534543.Count; j++)
                                    {
                                        if (nv.dfgrd534543[j].PageNumber == nt2.PageNumber)
                                        {
                                            exit = true;
                                            break;
                                        }
                                    }
                                    if (exit == false)
                                    {
                                        nv.dfgsdf354fdsgg45645564.Remove(nt2.PageNumber);
                                    }
                                }

                                nv.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                            }
                            #endregion

                            // Removes by the index the item has in LbxMenu.Items, which assumes
                            // AllNotes.Notes has the same order. The DataContext is then assigned
                            // again.
                            for (int j = 0; j < LbxMenu.Items.Count; j++)
                            {
                                if (LbxMenu.Items[j] == item2.DataContext)
                                {

                                    AllNotes.Notes.RemoveAt(j);

                                    LbxMenu.DataContext = AllNotes;
                                    return;
                                }
                            }
                        }
                    };
                    // Attached after the old subscription was removed, so one press deletes one
                    // note.
                    button.PreviewMouseLeftButtonDown += DeleteHandler;
                    // Marks the mouse-enter event handled once the button has been armed.
                    e.Handled = true;

                }
            }
        }

        /// <summary>
        /// Leaving the button fades it and LeftTopBorder to 0.01 opacity. The delete subscription
        /// stays attached until another button is entered.
        /// </summary>
        private void PART_TopBorder_MouseLeave_1(object sender, MouseEventArgs e)
        {
            if (sender is ButtonBase)
            {
                ButtonBase button = sender as ButtonBase;
                if (button != null)
                {
                    // 0.01 rather than 0 keeps the button faintly drawn until it is hovered again.
                    button.Opacity = 0.01;
                    ListBoxItem item = FindParentControl<ListBoxItem>(button);
                    if (item != null)
                    {
                        Border Ind = FindChild(item, "LeftTopBorder") as Border;
                        if (Ind != null)
                        {
                            Ind.Opacity = 0.01;
                        }
                    }                 
                }
            }
        }
        #endregion
        #region CreateAndAddMyNotes
        /// <summary>
        /// A null BookID clears everything. An empty or null list only resets when the book
        /// changes, and it records the new ID. Otherwise the incoming notes are merged into the
        /// list and the whole list is re-sorted.
        /// </summary>
        public void CreateMyNotes(string BookID, List<dfgdf45dgdd> lst)
        {
            if (BookID == null)
            {
                ReSetNoteViewControl();
                return;
            }
            if (lst == null || lst.Count == 0)
            {
                if (this.CreatedBookNoteID != BookID)
                {
                    ReSetNoteViewControl();
                    this.CreatedBookNoteID = BookID;
                }
                return;
            }
            // Everything that reads or replaces AllNotes in this method is done under NoteLock.
            lock (NoteLock)
            {
                // When the book is the same and the count matches, the contents are assumed
                // unchanged and nothing is rebuilt.
                if (this.CreatedBookNoteID == BookID && this.AllNotes.Notes.Count == lst.Count)
                {
                    return;
                }
                if (this.CreatedBookNoteID != BookID)
                {
                    this.AllNotes.Notes.Clear();
                }
                this.CreatedBookNoteID = BookID;

                // Existing notes whose NoteID appears in lst are collected first and removed
                // afterwards, so the collection is not changed while it is being indexed. All of
                // lst is then added, which means a note with a repeated ID replaces the old one
                // and notes not in lst stay.
                List<SyleVia.BookData.dfgdf45dgdd> RemoveNoteWithBookID = new List<dfgdf45dgdd>();

                for (int j = 0; j < this.AllNotes.Notes.Count; j++)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        if (this.AllNotes.Notes[j].NoteID == lst[i].NoteID)
                        {
                            RemoveNoteWithBookID.Add(this.AllNotes.Notes[j]);
                            break;
                        }
                    }
                }
                for (int i = 0; i < RemoveNoteWithBookID.Count; i++)
                {
                    this.AllNotes.RemoveNote(RemoveNoteWithBookID[i]);
                }

                for (int i = 0; i < lst.Count; i++)
                {
                    this.AllNotes.Notes.Add(lst[i]);
                }

                // Selection sort into ascending page order. Each pass takes the highest
                // PageNumber, where >= picks the last of equal ones, and inserts it at index 0.
                // Pages [3a,1,3b] go to [3b], then [3a,3b], then [1,3a,3b], so equal pages keep
                // their input order.
                List<dfgdf45dgdd> nt3 = new List<dfgdf45dgdd>(this.AllNotes.Notes);
                this.AllNotes.Notes.Clear();
                int cnt2 = 0;
                int min = 0;
                int pos = 0;
                while (nt3.Count > 0)
                {
                    cnt2++;
                    // At most 1000 passes: any notes still in nt3 after that are left out of the
                    // list. If every remaining page number is negative, pos stays 0 and the first
                    // one is taken.
                    if (cnt2 > 1000)
                    {
                        break;
                    }
                    min = 0;
                    pos = 0;
                    for (int i = 0; i < nt3.Count; i++)
                    {
                        if (nt3[i].PageNumber >= min)
                        {
                            min = nt3[i].PageNumber;
                            pos = i;
                        }
                    }
                    this.AllNotes.InsertNote(nt3[pos]);
                    nt3.RemoveAt(pos);
                }
                // The DataContext is assigned again after the collection is cleared and refilled.
                LbxMenu.DataContext = this.AllNotes;
                this.CreatedBookNoteID = BookID;
            }

        }
        /// <summary>
        /// Adds one note at the top of the list, adopting BookID if none is set and resetting first
        /// if the book has changed.
        /// </summary>
        public void AddMyNotes(string BookID, dfgdf45dgdd nt2)
        {
            if (this.CreatedBookNoteID == null)
            {
                this.CreatedBookNoteID = BookID;
            }
            else if (this.CreatedBookNoteID != BookID)
            {
                this.ReSetNoteViewControl();
                this.CreatedBookNoteID = BookID;
            }
            // When more than MaxPageNum notes exist, the bottom entry is removed from the canvas,
            // the page collections and the list before the new note goes in, so the count stays at
            // 1001.
            if (this.AllNotes.Notes.Count > this.MaxPageNum)
            {
                // InsertNote always puts notes at index 0, so the last element is the one that has
                // been in the list longest since the latest re-sort.
                dfgdf45dgdd nt = this.AllNotes.Notes[this.AllNotes.Notes.Count - 1];

                #region NoteCanvas
                if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas != null)
                {
                    NoteCanvas Canvas = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.NoteCanvas;

                    dfsdfderew nv = null;

                    if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        nv = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                    }

                    for (int i = 0; i < Canvas.Children.Count; i++)
                    {
                        if ((Canvas.Children[i] as MyNote).NoteID == nt.NoteID)
                        {
                            Canvas.Children.RemoveAt(i);
                            // The page leaves dfgsdf354fdsgg45645564 only if the canvas is now
                            // empty and the page is in that collection.
                            if (nv == null || Canvas.Children.Count != 0 || !nv.dfgsdf354fdsgg45645564.Contains(nt.PageNumber))
                            {
                                break;
                            }
                            nv.dfgsdf354fdsgg45645564.Remove(nt.PageNumber);
                            break;
                        }
                    }
                }
                #endregion

                #region MyNote
                // The same cleanup as delete: remove from dfgrd534543, drop the page number when
                // no note remains on it, then remove the note's entry from its page object, which
                // is looked up by number through dfsgkdsk03429903428dui8382jdsfn832, and flag that
                // page.
                if (((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    dfsdfderew nv = ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                    for (int i = 0; i < nv.dfgrd534543.Count; i++)
                    {
                        if (nv.dfgrd534543[i].NoteID == nt.NoteID)
                        {
                            nv.dfgrd534543.RemoveAt(i);
                            break;
                        }
                    }
                    if (nv.dfgsdf354fdsgg45645564.Contains(nt.PageNumber))
                    {
                        bool exit = false;
                        for (int i = 0; i < nv.dfgrd534543.Count; i++)
                        {
                            if (nv.dfgrd534543[i].PageNumber == nt.PageNumber)
                            {
                                exit = true;
                                break;
                            }
                        }
                        if (exit == false)
                        {
                            nv.dfgsdf354fdsgg45645564.Remove(nt.PageNumber);
                        }
                    }

                    dfdsfds332 notePage = nv.dfsgkdsk03429903428dui8382jdsfn832(nt.PageNumber, true);
                    if (notePage != null)
                    {
                        for (int i = 0; i < notePage.dfsdf32423dfds.Count; i++)
                        {
                            if (notePage.dfsdf32423dfds[i].NoteID == nt.NoteID)
                            {
                                notePage.dfsdf32423dfds.RemoveAt(i);
                                nv.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(notePage);
                                notePage.dfsdfsd3432dfdd = true;
                                notePage.dsf322();
                                break;
                            }
                        }
                    }

                    nv.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
                #endregion

                // The trimmed note leaves the list only after its canvas and page entries are
                // gone.
                this.AllNotes.RemoveNote(nt);
            }
            // InsertNote ignores null and notes already present.
            this.AllNotes.InsertNote(nt2);
            LbxMenu.DataContext = this.AllNotes;
        }
        /// <summary>
        /// Leaves the control with no book: the list is emptied, CreatedBookNoteID is null, and
        /// LbxMenu has no DataContext.
        /// </summary>
        public void ReSetNoteViewControl()
        {
            if (this.AllNotes.Notes != null && this.AllNotes.Notes.Count > 0)
            {
                this.AllNotes.Notes.Clear();
            }
            // Items.Clear is reached only when the ListBox still shows entries after Notes was
            // cleared.
            if (LbxMenu != null && LbxMenu.Items != null && LbxMenu.Items.Count > 0)
            {
                LbxMenu.Items.Clear();
            }
            this.CreatedBookNoteID = null;

            if (LbxMenu != null && LbxMenu.DataContext != null)
            {
                LbxMenu.DataContext = null;

            }
        }
        /// <summary>
        /// Walks up the visual tree and returns the nearest ancestor of type T, or null. The search
        /// starts at the parent, so the element itself is never returned even if it is a T.
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;
            if (dObj is T) return dObj as T;

            // Climbs one parent at a time until a T is found or the root's null parent ends the
            // loop.
            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T) return dObj as T;
            }
            return null;
        }
        /// <summary>
        /// Depth-first, pre-order search for a descendant FrameworkElement with the given Name. It
        /// returns the first match, and null for a null reference or when nothing matches.
        /// </summary>
        public FrameworkElement FindChild(FrameworkElement reference, string childName)
        {
            FrameworkElement foundChild = null;
            if (reference != null)
            {
                int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(reference);
                // A child is tested by name before its own children are searched, and the loop
                // stops as soon as any subtree returns a match. Children that are not
                // FrameworkElement are neither tested nor searched.
                for (int i = 0; i < childrenCount; i++)
                {
                    FrameworkElement child = VisualTreeHelper.GetChild(reference, i) as FrameworkElement;
                    if (child != null && child.Name == childName)
                    {
                        return child;
                    }
                    else
                    {
                        if (child != null)
                        {
                            foundChild = FindChild(child, childName);
                        }
                    }
                    if (foundChild != null)
                    {
                        break;
                    }
                }
            }
            return foundChild;
        }
        #endregion


     
        #region MouseEnter_PageImage
        /// <summary>
        /// Page of the last note hovered, so that moving across several notes on one page requests
        /// that page only once; it starts at 0.
        /// </summary>
        private int previousPageNum;

        /// <summary>
        /// Hovering a note of the open book with no mouse button pressed requests its page via
        /// pdjoeworewodsjwig with ImageType.Big. Pages 5, 5, 7 hovered in turn cause two requests.
        /// </summary>
        private void Bd_MouseEnter_1(object sender, MouseEventArgs e)
        {
            if (this.IsMouseOver == false)
            {
                return;
            }
            // Any pressed button cancels the request, so dragging across the list does not trigger
            // it.
            if (e.LeftButton != MouseButtonState.Released || e.RightButton != MouseButtonState.Released || e.MiddleButton != MouseButtonState.Released)
            {
                return;
            }
            ListBoxItem item = FindParentControl<ListBoxItem>(e.OriginalSource as FrameworkElement);
            if (item != null && item.IsMouseOver == true)
            {
                dfgdf45dgdd nt2 = item.DataContext as dfgdf45dgdd;
                if (nt2 == null)
                {
                    return;
                }

                if (Application.Current.MainWindow is mainWindow && ((Application.Current.MainWindow as mainWindow)).allControls != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432 != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // Notes of a book other than the open one are ignored.
                    if (((Application.Current.MainWindow as mainWindow)).allControls.fgdf8567546 != nt2.BookID)
                    {
                        return;
                    }
                    if (previousPageNum != nt2.PageNumber)
                    {
                        ((Application.Current.MainWindow as mainWindow)).allControls.dsfwsdrfr3432.pdjoeworewodsjwig(nt2.PageNumber, ImageType.Big, Direction.None);
                    }
                    previousPageNum = nt2.PageNumber;
                }
            }
        }
        #endregion
        #endregion

   
    }



    #region MyNotes Class
    /// <summary>
    /// Holds the bound note collection. New notes go on top, and duplicates and nulls are ignored.
    /// </summary>
    public class MyNotes
    {
        ObservableCollection<dfgdf45dgdd> _notes;
        public ObservableCollection<dfgdf45dgdd> Notes
        {
            set { _notes = value; }
            get { return _notes; }
        }

        public MyNotes()
        {
            _notes = new ObservableCollection<dfgdf45dgdd>();
        }
        /// <summary>
        /// Insert at index 0 puts the newest note first. Contains uses the collection's equality,
        /// so adding the same object a second time does nothing.
        /// </summary>
        public void InsertNote(dfgdf45dgdd nt)
        {
            if (nt == null)
            {
                return;
            }
            if (!_notes.Contains(nt))
            {
                _notes.Insert(0, nt);
            }
        }

        /// <summary>
        /// Removing a null or absent note is a no-op.
        /// </summary>
        public void RemoveNote(dfgdf45dgdd nt)
        {
            if (nt == null)
            {
                return;
            }
            if (_notes.Contains(nt))
            {
                _notes.Remove(nt);
            }
        }
    }
    #endregion
}
