using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using SyleVia.Properties;
using SyleVia.BookData;
using SyleVia.Resources.Languages;

namespace SyleVia.Controls
{
    /// <summary>
    /// Undo entry for placing one sticky note on the page's note canvas. Undo takes the note out of
    /// the canvas, the annotation list, the bookmark and note lists and the search index. Redo puts
    /// it back in all of them.
    /// </summary>
    public class NotesAddedCommandItem : CanvasCommandItem
    {
        MyNote _added;
        Point _addedPoint;

        Canvas _noteCanvas;

        int _editingOperationCount;
        /// <summary>
        /// The canvas and the added note are kept by reference. Undo and Redo look the note up by
        /// NoteID, so a different MyNote instance with the same ID still counts as this note.
        /// </summary>
        public NotesAddedCommandItem(MyCanvasCommandStack commandStack, Canvas noteCanvas, MyNote added, Point addedPoint, int editingOperationCount)
            : base(commandStack)
        {
            _added = added;
            _addedPoint = addedPoint;
            _noteCanvas = noteCanvas;
            _editingOperationCount = editingOperationCount;
            RedoHint = Strings.RedoAddNote;
            UndoHint = Strings.UndoAddNote;
        }

        /// <summary>
        /// Add entries never merge, so each added note stays its own undo step.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Undo does nothing if the note, the command stack or the canvas is null. Every list is
        /// searched by NoteID rather than by reference, because the live objects may differ from
        /// _added.
        /// </summary>
        public override void Undo()
        {
            if (_added != null && _commandStack != null)
            {
                if (_noteCanvas != null)
                {
                    MyNote myNote = null;
                    for (int j = 0; j < _noteCanvas.Children.Count; j++)
                    {
                        // The search matches by NoteID because the child on the canvas may be a
                        // different MyNote instance than the one this command holds.
                        if (_noteCanvas.Children[j] is MyNote && (_noteCanvas.Children[j] as MyNote).NoteID == _added.NoteID)
                        {
                            myNote = _noteCanvas.Children[j] as MyNote;
                            break;
                        }
                    }
                    //as a fix sometimes app merge notes with series of add/remove command
                    //sometimes child is not the note that we added
                    if (myNote != null)
                        _noteCanvas.Children.Remove(myNote);
                    else if (myNote == null)
                        _noteCanvas.Children.Remove(_added);
                    // Both the found instance and _added are removed from annotations, since
                    // either one may be the entry that is stored there.
                    if (myNote != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.annotations.Contains(myNote))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.annotations.Remove(myNote);
                    }
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.annotations.Contains(_added))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.annotations.Remove(_added);
                    }

                    
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        BookmarksList myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks;
                        // Only the first entry with this NoteID is removed from AllNotes; the loop
                        // stops once it finds a match.
                        for (int i = 0; i < myBooks.AllNotes.Count; i++)
                        {
                            if (myBooks.AllNotes[i].NoteID == _added.NoteID)
                            {
                                myBooks.AllNotes.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                    {

                        for (int i = 0; i < (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Count; i++)
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[i].NoteID == _added.NoteID)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    // When the canvas has no children left, the current page is dropped from both
                    // BookmarkPages and NotePages. This checks the main render control's
                    // NoteCanvas, not _noteCanvas.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children.Count == 0
                        && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        BookmarksList myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks;
                        if (myBooks.BookmarkPages.Contains(myBooks.CurrentPageNumber))
                        {
                            myBooks.BookmarkPages.Remove(myBooks.CurrentPageNumber);

                        }
                        if (myBooks.NotePages.Contains(myBooks.CurrentPageNumber))
                        {
                            myBooks.NotePages.Remove(myBooks.CurrentPageNumber);
                        }
                    }

                    // The searcher takes a list of IDs, so the single ID is wrapped in a one-item
                    // list.
                    if (SearchControl.MyNoteSearcher != null)
                    {
                        List<string> g = new List<string>();
                        g.Add(_added.NoteID);
                        SearchControl.MyNoteSearcher.DeleteNotes(g);


                    }


                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        BookmarksList myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks;
                        if (myBooks != null)
                        {
                            // The single-bookmark record is only edited when it belongs to the
                            // note's own page.
                            SingleBookmark sinBook = myBooks.getSingleBookmark(true);
                            if (sinBook != null && sinBook.PageNumberInBook == _added.PageNumber)
                            {
                                for (int i = 0; i < sinBook.Notes.Count; i++)
                                {
                                    if (sinBook.Notes[i].NoteID == _added.NoteID)
                                    {
                                        sinBook.Notes.RemoveAt(i);
                                        break;
                                    }
                                }

                                // The page markers are cleared only when the page has neither
                                // notes nor bookmarks left. A page that still holds a bookmark
                                // keeps its entries.
                                if (sinBook.Notes.Count == 0 && sinBook.Bookmarks.Count == 0)
                                {
                                    if (myBooks.BookmarkPages.Contains(myBooks.CurrentPageNumber))
                                    {
                                        myBooks.BookmarkPages.Remove(myBooks.CurrentPageNumber);

                                    }
                                    if (myBooks.NotePages.Contains(myBooks.CurrentPageNumber))
                                    {
                                        myBooks.NotePages.Remove(myBooks.CurrentPageNumber);
                                    }
                                }
                            }
                        }
                    }

                    // Marking the note and ink dirty before UpdateNoteAndInk forces the changes to
                    // be written and redrawn.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.IsNoteInkDirty = true;
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.UpdateNoteAndInk();
                    }
                }
            }
        }

        /// <summary>
        /// Redo stops without changes if the render control or its Bookmarks is missing. Every
        /// later step reads the book and page IDs from Bookmarks.
        /// </summary>
        public override void Redo()
        {
            if (_added != null && _commandStack != null)
            {
                if (_noteCanvas != null)
                {

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 == null)
                        return;
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks == null)
                        return;

                    // If the note belongs to another page, the view first moves to that page and
                    // resets zoom to 1. After this, CurrentPageNumber equals the note's page, and
                    // the steps below rely on that.
                    if (_added.PageNumber != (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.MovePageToNote(_added.PageNumber, false, true);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.drawCanvasOfNote();
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.myZoom.setZoom(1);
                    }

                    MyNote myNote = null;
                    for (int j = 0; j < _noteCanvas.Children.Count; j++)
                    {
                        if (_noteCanvas.Children[j] is MyNote && (_noteCanvas.Children[j] as MyNote).NoteID == _added.NoteID)
                        {
                            myNote = _noteCanvas.Children[j] as MyNote;
                            break;
                        }
                    }
                    // If a note with this ID is already on the canvas, it is only moved back to
                    // the stored point. Adding _added again would put a second copy on the canvas.
                    if (myNote != null)
                    {
                        Canvas.SetTop(myNote, _addedPoint.Y);
                        Canvas.SetLeft(myNote, _addedPoint.X);
                    }
                    else
                    {
                        _noteCanvas.Children.Add(_added);
                        Canvas.SetTop(_added, _addedPoint.Y);
                        Canvas.SetLeft(_added, _addedPoint.X);
                    }

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        // Each page number is added only if it is missing, so repeated Redo calls
                        // do not create duplicates.
                        if (!((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookmarkPages.Contains((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber)))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookmarkPages.Add((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber);
                        }
                        if (!((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.NotePages.Contains((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber)))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.NotePages.Add((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber);
                        }
                    }

                    //save changes
                    MyInsertion myInsert = new MyInsertion("", _addedPoint);
                    // The insertion record takes its library, category and book IDs from the open
                    // book, and its page number from the current page.
                    myInsert.NoteID = _added.NoteID;
                    myInsert.LibID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.LibID;
                    myInsert.TopCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.TopCatID;
                    myInsert.SubCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.SubCatID;
                    myInsert.BookID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookID;
                    myInsert.BookTitle = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookTitle;
                    myInsert.Text = _added.noteTextBox.Text;
                    myInsert.position = new Point(_addedPoint.X, _addedPoint.Y);
                    myInsert.PageNumber = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber;

                    
                        if (SearchControl.MyNoteSearcher != null)
                        {
                            // The searcher's previous-index state is cleared, and the ID is taken
                            // out of DeletedNoteIDs before indexing. Otherwise an ID removed by
                            // Undo could stay marked as deleted.
                            SearchControl.MyNoteSearcher.PreviousIndexNoteID = null;
                            SearchControl.MyNoteSearcher.PreviousIndexText = null;
                            if (SearchControl.MyNoteSearcher.DeletedNoteIDs.Contains(myInsert.NoteID))
                            {
                                SearchControl.MyNoteSearcher.DeletedNoteIDs.Remove(myInsert.NoteID);
                            }
                            SearchControl.MyNoteSearcher.IndexNote(myInsert);
                        }

                    


                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AddMyNotes((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookID, myInsert);
                    }

                    //allBookmarks xml file
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        // A second record is built for AllNotes. Unlike myInsert, it also carries
                        // BookName.
                        MyInsertion note = new MyInsertion("", _addedPoint);
                        note.Text = _added.noteTextBox.Text;
                        note.NoteID = _added.NoteID;
                        note.LibID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.LibID;
                        note.TopCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.TopCatID;
                        note.SubCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.SubCatID;
                        note.BookID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookID;
                        note.BookTitle = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookTitle;
                        note.BookName = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.BookName;
                        note.position = new Point(_addedPoint.X, _addedPoint.Y);
                        note.PageNumber = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.CurrentPageNumber;

                        // This Contains check only blocks a duplicate if MyInsertion defines its
                        // own equality. A freshly created object is otherwise never equal to an
                        // existing one.
                        if (!(System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.AllNotes.Contains(note))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks.AllNotes.Add(note);
                        }
                    }

                    //allSingleBookmarks xml file
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks != null)
                    {
                        BookmarksList myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.Bookmarks;
                        if (myBooks != null)
                        {
                            SingleBookmark sinBook = myBooks.getSingleBookmark(true);
                            // If the note is already in the single-bookmark record, its text and
                            // position are refreshed in place. Otherwise it is appended.
                            if (sinBook != null && sinBook.PageNumberInBook == myInsert.PageNumber)
                            {
                                bool isNoteChanged = false;
                                //we mostly want to change the text of note when we add
                                for (int i = 0; i < sinBook.Notes.Count; i++)
                                {
                                    if (sinBook.Notes[i].NoteID == myInsert.NoteID)
                                    {
                                        isNoteChanged = true;
                                        sinBook.Notes[i].Text = myInsert.Text;
                                        sinBook.Notes[i].position = myInsert.position;
                                        break;
                                    }
                                }
                                if (!isNoteChanged)
                                {
                                    sinBook.Notes.Add(myInsert);
                                }

                            }
                        }
                    }

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.IsNoteInkDirty = true;
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.UpdateNoteAndInk();
                    }
                }
            }

        }

    }

    
    /// <summary>
    /// Undo entry for dragging a note. It stores only the old and new positions and looks the note
    /// up by NoteID on the main render control's NoteCanvas.
    /// </summary>
    public class NotesMovedCommandItem : CanvasCommandItem
    {
        MyNote _selection;
        Point _newPoint;
        Point _oldPoint;

        int _NoteEditingOperationCount;
        public NotesMovedCommandItem(MyCanvasCommandStack commandStack, MyNote selection, Point newPoint, Point oldPoint, int editingOperationCount)
            : base(commandStack)
        {
            _selection = selection;
            _newPoint = newPoint;
            _oldPoint = oldPoint;
            _NoteEditingOperationCount = editingOperationCount;
            RedoHint = Strings.RedoMoveNote;
            UndoHint = Strings.UndoMoveNote;
        }

        /// <summary>
        /// Moves never merge, so each drag stays its own undo step.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Redo sets the note to the new point. If no note with this ID is on the canvas, for
        /// example because its page is not shown, only the redraw happens.
        /// </summary>
        public override void Redo()
        {
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas == null)
                return;

            MyNote myNote = null;
            for (int j = 0; j < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children.Count; j++)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] is MyNote &&
                    ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] as MyNote).NoteID == _selection.NoteID)
                {
                    myNote = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] as MyNote;
                    break;
                }
            }
            if (myNote != null)
            {
                Canvas.SetLeft(myNote, _newPoint.X);
                Canvas.SetTop(myNote, _newPoint.Y);
            }
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.IsNoteInkDirty = true;
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.UpdateNoteAndInk();
            }

        }

        /// <summary>
        /// Undo sets the note back to the old point. The lookup and the redraw work the same way as
        /// in Redo.
        /// </summary>
        public override void Undo()
        {
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas == null)
                return;

            MyNote myNote = null;
            for (int j = 0; j < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children.Count; j++)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] is MyNote &&
                    ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] as MyNote).NoteID == _selection.NoteID)
                {
                    myNote = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.NoteCanvas.Children[j] as MyNote;
                    break;
                }
            }
            if (myNote != null)
            {
                Canvas.SetLeft(myNote, _oldPoint.X);
                Canvas.SetTop(myNote, _oldPoint.Y);
            }
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1 != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.IsNoteInkDirty = true;
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.renderPageControl1.UpdateNoteAndInk();
            }

        }

    }

}
