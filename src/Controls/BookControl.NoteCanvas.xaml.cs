/*
 * Handles a left-button press on NoteCanvas before its child notes receive it, with three
 * outcomes. When ew4r324dsfsd is set and any of its three checked flags blocks input, nothing
 * happens. A double-click on the bare canvas with the Selector tool collapses every note and syncs
 * CurrentPage. With the Text tool, any click switches back to Selector, and a click off an
 * existing note creates a MyNote at the pointer. The new note is paired with a dfgdf45dgdd record,
 * registered in several collections, and queued as a NotesAddedCommandItem.
 */
using SyleVia.BookData;
using SyleVia.Interface;
using SyleVia.Zoom;
using System;
using System.Linq;
using System.Management;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace SyleVia.Controls
{
    public partial class BookControl : UserControl, IDisposable
    {
        private void NoteCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When ew4r324dsfsd is null these checks are skipped, but the Text path still returns
            // before creating a note.
            if(ew4r324dsfsd!=null)
            {
                if (ew4r324dsfsd.dgf43543fdgfdf || ew4r324dsfsd.dfg435fdgdf43 || (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2))
                {
                    return;
                }
            }
            // Both OriginalSource tests require the double-click to hit the canvas itself, so
            // double-clicks inside a note or its text box fall through.
            if (e.ClickCount == 2 && LeftToolBar.ActiveTool == ToolType.Selector && e.OriginalSource is NoteCanvas && e.OriginalSource == NoteCanvas)
            {
                // Every child is treated as a MyNote and left with its suggestions hidden, its
                // text box collapsed and its toggle unchecked.
                for (int i = 0; i < NoteCanvas.Children.Count; i++)
                {
                    ((UIElement)NoteCanvas.Children[i] as MyNote).noteTextBox.HideSuggestions();
                    ((UIElement)NoteCanvas.Children[i] as MyNote).noteTextBox.Visibility = Visibility.Collapsed;
                    ((UIElement)NoteCanvas.Children[i] as MyNote).toggleButton.IsChecked = false;
                }
                if (ew4r324dsfsd!=null)
                {
                    // The page returned for the argument true gets sdf3242dsfsds called on it
                    // while its dsfsdfds34324dfds flag is false, then becomes CurrentPage.
                    dfdsfds332 page = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                    if (page != null)
                    {
                        if(!page.dsfsdfds34324dfds)
                        {
                            page.sdf3242dsfsds();
                        }
                        if (CurrentPage != page)
                        {
                            CurrentPage = page;
                        }
                    }
                }
                svsfmlerloewxcrne();
                // Marking the preview event handled keeps the double-click from reaching the
                // canvas's ordinary mouse-down handlers.
                e.Handled = true;
                return;
            }
            // The Text tool acts once: the tool state and the main window's Selector toggle are
            // both reset, so the toolbar shows the same tool as the state.
            if (LeftToolBar.ActiveTool == ToolType.Text)
            {
                // A click on an existing note only switches the tool and leaves the event
                // unhandled, so the note still receives the click.
                if (e.Source is MyNote)
                {
                    LeftToolBar.ActiveTool = ToolType.Selector;
                    ((Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector as System.Windows.Controls.Primitives.ToggleButton).IsChecked = true;
                    return;
                }
                LeftToolBar.ActiveTool = ToolType.Selector;
                ((Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector as System.Windows.Controls.Primitives.ToggleButton).IsChecked = true;
                // The tool has already switched even when no note can be created here.
                if (ew4r324dsfsd == null)
                {
                    return;
                }
                MyNote mnote = new MyNote();
                // A "NoteID" prefix plus a new GUID gives one identifier, shared by the control,
                // its text box and the data record.
                mnote.NoteID = "NoteID" + Guid.NewGuid().ToString();
                mnote.PageNumber = ew4r324dsfsd.dfg43dfg4534dfg;
                if (ew4r324dsfsd != null)
                {
                    // The current page number is added to each of the two lists at most once.
                    if (!ew4r324dsfsd.dfgsdf354fdsgg45645564.Contains(ew4r324dsfsd.dfg43dfg4534dfg))
                    {
                        ew4r324dsfsd.dfgsdf354fdsgg45645564.Add(ew4r324dsfsd.dfg43dfg4534dfg);
                    }
                    if(!ew4r324dsfsd.fdgh45634876645fgh454.Contains(ew4r324dsfsd.dfg43dfg4534dfg))
                    {
                        ew4r324dsfsd.fdgh45634876645fgh454.Add(ew4r324dsfsd.dfg43dfg4534dfg);
                    }
                }
                mnote.MinWidth = 100d;
                mnote.noteTextBox.MinWidth = 100d;
                // Width equals MaxWidth, so the box stays 180 wide while wrapped text grows it
                // from 80 up to 600 high.
                mnote.noteTextBox.Width = 180d;
                mnote.noteTextBox.MaxWidth = 180d;
                mnote.noteTextBox.MinHeight = 80d;
                mnote.noteTextBox.MaxHeight = 600d;
                mnote.noteTextBox.AcceptsReturn = true;
                mnote.noteTextBox.TextAlignment = TextAlignment.Left;
                mnote.noteTextBox.Padding = new Thickness(3d);
                mnote.noteTextBox.TextWrapping = TextWrapping.Wrap;
                mnote.noteTextBox.FontSize = LeftToolBar.NoteFontSize;
                mnote.noteTextBox.Foreground = LeftToolBar.NoteFontForeground;
                mnote.noteTextBox.IsUndoEnabled = true;
                mnote.noteTextBox.BorderThickness = new Thickness(0.0);
                mnote.noteTextBox.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                mnote.noteTextBox.AcceptsReturn = true;
                mnote.noteTextBox.MaxLines = 200;
                mnote.noteTextBox.NoteID = mnote.NoteID;
                // The pointer position is read relative to NoteCanvas once and used both to place
                // the control and as the stored position.
                Point p = Mouse.GetPosition(NoteCanvas);
                Canvas.SetLeft(mnote, p.X);
                Canvas.SetTop(mnote, p.Y);
                NoteCanvas.Children.Add(mnote);
                sdf324sdfsfdsfds.Add(mnote);
                // The record starts with empty text and copies its identifying fields from
                // ew4r324dsfsd.
                dfgdf45dgdd noteData = new dfgdf45dgdd("", p);
                noteData.NoteID = mnote.NoteID;
                noteData.LibID = ew4r324dsfsd.fgfdgdfgfddf;
                noteData.TopCatID = ew4r324dsfsd.ghjntytyertre;
                noteData.SubCatID = ew4r324dsfsd.ghfghfg545;
                noteData.BookID = ew4r324dsfsd.dsf3r3d;
                noteData.BookTitle = ew4r324dsfsd.rdg6453gfh345;
                noteData.BookName = ew4r324dsfsd.sdfsdfe;
                noteData.PageNumber = ew4r324dsfsd.dfg43dfg4534dfg;
                noteData.position = new Point(p.X, p.Y);
                // The text box keeps a reference to the record.
                mnote.noteTextBox.mnote = noteData;
                if ((Application.Current.MainWindow as mainWindow).MyNoteViewControl!=null)
                {
                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AddMyNotes(ew4r324dsfsd.dsf3r3d, noteData);
                }
                if (ew4r324dsfsd!=null)
                {
                    if(!ew4r324dsfsd.dfgrd534543.Contains(noteData))
                    {
                        ew4r324dsfsd.dfgrd534543.Add(noteData);
                    }
                }
                dfdsfds332 page = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                if (page != null)
                {
                    if (!page.dsfsdfds34324dfds)
                    {
                        page.sdf3242dsfsds();
                    }
                    if (CurrentPage != page)
                    {
                        CurrentPage = page;
                    }
                }
                if (page != null)
                {
                    // The page list is re-sorted right after each insertion, so its order holds.
                    if (!page.dfsdf32423dfds.Contains(noteData))
                    {
                        page.dfsdf32423dfds.Add(noteData);
                        page.dfsdf32423dfds.Sort();
                    }
                }
                // Keyboard focus goes to the new text box, so typing fills the note at once.
                Keyboard.Focus(mnote.noteTextBox);
                this.Focus();
                if(CurrentPage!=null)
                {
                    if(CurrentPage.sdf32sdfsdes!=null)
                    {
                        // The addition is queued on the current page's sdf32sdfsdes together with
                        // the note, its position and the current InkCanvasEditingOperationCount.
                        CanvasCommandItem dotemp = new NotesAddedCommandItem(CurrentPage.sdf32sdfsdes, NoteCanvas, mnote, p, InkCanvasEditingOperationCount);
                        CurrentPage.sdf32sdfsdes.Enqueue(dotemp);
                    }
                }
                IsNoteInkDirty = true;
                svsfmlerloewxcrne();
                e.Handled = true;
                double mybookrotatevalue = 0;
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // Adding 360 before the modulo maps a negative angle into range: -90 becomes
                    // 270, and 450 becomes 90.
                    mybookrotatevalue = (ew4r324dsfsd.gfddf4578hnbv454ghfgd + 360.0) % 360.0;
                    SetNoteAngleRightUp(mybookrotatevalue);
                    // The note is repositioned only after its angle is set for the book's
                    // rotation.
                    NoteCanvas.PutNoteInsideCanvas();
                }
            }
        }
    }
}
