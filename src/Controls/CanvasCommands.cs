/*
 * Keeps the note canvas, the main window's note lists and the note search index in step when
 * adding or moving a note is undone or redone. NotesAddedCommandItem holds the added note control,
 * its canvas and its position. Its Undo takes the note, matched by NoteID, off the canvas and out
 * of every list the main window reaches through allControls.dsfwsdrfr3432, MyNoteViewControl and
 * SearchControl.MyNoteSearcher. Its Redo may first switch dsfwsdrfr3432 to the note's page, then
 * puts the note back and rebuilds the dfgdf45dgdd records for those lists. NotesMovedCommandItem
 * only swaps a note's position between the old and new point. After their changes both set
 * IsNoteInkDirty and call svsfmlerloewxcrne.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using SyleVia.BookData;
using SyleVia.Resources.Languages;

namespace SyleVia.Controls
{
    /// <summary>
    /// One undo-stack entry for a single note insertion; it keeps the note control itself so that
    /// Redo can put the same instance back when no matching child is found on the canvas.
    /// </summary>
    public class NotesAddedCommandItem : CanvasCommandItem
    {
        /// <summary>
        /// Undo and Redo find canvas children and list entries by this note's NoteID, not by
        /// reference, so any other control with the same NoteID is treated as this note.
        /// </summary>
        MyNote _added;
        /// <summary>
        /// Canvas coordinates used for Canvas.SetLeft/SetTop on Redo and as the position stored in
        /// the rebuilt dfgdf45dgdd records.
        /// </summary>
        Point _addedPoint;

        /// <summary>
        /// Undo and Redo do nothing at all when this canvas is null.
        /// </summary>
        Canvas _noteCanvas;

        int _editingOperationCount;
        public NotesAddedCommandItem(MyCanvasCommandStack commandStack, Canvas noteCanvas, MyNote added, Point addedPoint, int editingOperationCount)
            : base(commandStack)
        {
            _added = added;
            _addedPoint = addedPoint;
            _noteCanvas = noteCanvas;
            _editingOperationCount = editingOperationCount;
            // Localized labels from the Strings resources for this entry's redo and undo actions.
            RedoHint = Strings.RedoAddNote;
            UndoHint = Strings.UndoAddNote;
        }

        /// <summary>
        /// Returns false for any newitem, so this method never combines another command into this
        /// entry.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Works only when _added, _commandStack and _noteCanvas are all non-null. Every list
        /// removal below stops at the first entry with a matching NoteID, so a later duplicate with
        /// the same id stays where it is.
        /// </summary>
        public override void Undo()
        {
            if (_added != null && _commandStack != null)
            {
                if (_noteCanvas != null)
                {
                    MyNote myNote = null;
                    // Linear search for the first MyNote child with the note's NoteID; children
                    // that are not MyNote fail the is check and are skipped.
                    for (int j = 0; j < _noteCanvas.Children.Count; j++)
                    {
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
                    // sdf324sdfsfdsfds may hold the matched child, the original _added, or both
                    // when they are different instances, so each is checked and removed
                    // separately.
                    if (myNote != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Contains(myNote))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Remove(myNote);
                    }
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Contains(_added))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Remove(_added);
                    }

                    
                    // Removes the note's entry from dfgrd534543 by NoteID; nothing is removed when
                    // no entry matches.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        dfsdfderew myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                        for (int i = 0; i < myBooks.dfgrd534543.Count; i++)
                        {
                            if (myBooks.dfgrd534543[i].NoteID == _added.NoteID)
                            {
                                myBooks.dfgrd534543.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    // Same NoteID-based removal for the note view's AllNotes.Notes, skipped when
                    // MyNoteViewControl is null.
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

                    // When the canvas has no children left and the current page is the note's
                    // page with no ink strokes, that page is dropped from both BookmarkPages and
                    // NotePages. This checks the main render control's NoteCanvas, not _noteCanvas.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count == 0
                        && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                        && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg == _added.PageNumber)
                    {
                        dfsdfderew myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                        // A null result counts as no ink. For example, with the canvas empty and 0
                        // entries in sdf324dfsdds, the page number is removed from both lists;
                        // with 3 entries it stays in both.
                        dfdsfds332 curPage = myBooks.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                        bool hasInk = curPage != null && curPage.sdf324dfsdds.Count > 0;
                        if (!hasInk && myBooks.dfgsdf354fdsgg45645564.Contains(myBooks.dfg43dfg4534dfg))
                        {
                            myBooks.dfgsdf354fdsgg45645564.Remove(myBooks.dfg43dfg4534dfg);

                        }
                        if (!hasInk && myBooks.fdgh45634876645fgh454.Contains(myBooks.dfg43dfg4534dfg))
                        {
                            myBooks.fdgh45634876645fgh454.Remove(myBooks.dfg43dfg4534dfg);
                        }
                    }

                    // DeleteNotes takes a list of ids, so a one-element list holding this note's
                    // NoteID is built for it.
                    if (SearchControl.MyNoteSearcher != null)
                    {
                        List<string> g = new List<string>();
                        g.Add(_added.NoteID);
                        SearchControl.MyNoteSearcher.DeleteNotes(g);


                    }


                    // Second page cleanup, based on the page record and not on the canvas. It runs
                    // only when sinBook.sdf34324 equals the note's PageNumber, and it removes the
                    // note from dfsdf32423dfds. If that leaves both dfsdf32423dfds and
                    // sdf324dfsdds empty, the current page number is dropped from both lists. The
                    // Contains guards make this a no-op when the earlier block has already removed
                    // it.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        dfsdfderew myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                        if (myBooks != null)
                        {
                            dfdsfds332 sinBook = myBooks.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                            if (sinBook != null && sinBook.sdf34324 == _added.PageNumber)
                            {
                                for (int i = 0; i < sinBook.dfsdf32423dfds.Count; i++)
                                {
                                    if (sinBook.dfsdf32423dfds[i].NoteID == _added.NoteID)
                                    {
                                        sinBook.dfsdf32423dfds.RemoveAt(i);
                                        break;
                                    }
                                }

                                if (sinBook.dfsdf32423dfds.Count == 0 && sinBook.sdf324dfsdds.Count == 0)
                                {
                                    if (myBooks.dfgsdf354fdsgg45645564.Contains(myBooks.dfg43dfg4534dfg))
                                    {
                                        myBooks.dfgsdf354fdsgg45645564.Remove(myBooks.dfg43dfg4534dfg);

                                    }
                                    if (myBooks.fdgh45634876645fgh454.Contains(myBooks.dfg43dfg4534dfg))
                                    {
                                        myBooks.fdgh45634876645fgh454.Remove(myBooks.dfg43dfg4534dfg);
                                    }
                                }
                            }
                        }
                    }

                    // Marks dsfwsdrfr3432 with IsNoteInkDirty and then calls svsfmlerloewxcrne;
                    // Redo ends the same way.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                    }
                }
            }
        }

        /// <summary>
        /// Returns early without changes unless _added, _commandStack, _noteCanvas, allControls,
        /// dsfwsdrfr3432 and ew4r324dsfsd are all non-null.
        /// </summary>
        public override void Redo()
        {
            if (_added != null && _commandStack != null)
            {
                if (_noteCanvas != null)
                {

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null || (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null)
                        return;
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null)
                        return;

                    // For example, if the note is on page 12 while dfg43dfg4534dfg is 5, this
                    // calls upsdkoeorweosdjmsieg(12, false, true), then ldfdsaovueronote, then
                    // myZoom.zerewrewewreww(1), all before the canvas is searched. From here on,
                    // the page number is read from dfg43dfg4534dfg, not from _added.PageNumber.
                    if (_added.PageNumber != (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(_added.PageNumber, false, true);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1);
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
                    // If a control with this NoteID is already on the canvas, it is only moved to
                    // _addedPoint; otherwise _added itself is added. This keeps the canvas from
                    // holding two children with the same NoteID.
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

                    // The current page number is added to each of the two lists only when it is
                    // missing, so repeated Redo calls leave it there once.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        if (!((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgsdf354fdsgg45645564.Contains((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgsdf354fdsgg45645564.Add((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg);
                        }
                        if (!((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdgh45634876645fgh454.Contains((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdgh45634876645fgh454.Add((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg);
                        }
                    }

                    //save changes
                    dfgdf45dgdd myInsert = new dfgdf45dgdd("", _addedPoint);
                    // Text is read from noteTextBox at Redo time, so the record holds whatever the
                    // box contains now. The ids and BookTitle are copied from ew4r324dsfsd.
                    myInsert.NoteID = _added.NoteID;
                    myInsert.LibID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgfdgdfgfddf;
                    myInsert.TopCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghjntytyertre;
                    myInsert.SubCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghfghfg545;
                    myInsert.BookID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                    myInsert.BookTitle = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.rdg6453gfh345;
                    myInsert.Text = _added.noteTextBox.Text;
                    myInsert.position = new Point(_addedPoint.X, _addedPoint.Y);
                    myInsert.PageNumber = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;

                    
                        if (SearchControl.MyNoteSearcher != null)
                        {
                            // Clears PreviousIndexNoteID and PreviousIndexText and takes the id
                            // out of DeletedNoteIDs before IndexNote, so the note is no longer
                            // listed there as deleted when it is indexed again.
                            SearchControl.MyNoteSearcher.PreviousIndexNoteID = null;
                            SearchControl.MyNoteSearcher.PreviousIndexText = null;
                            if (SearchControl.MyNoteSearcher.DeletedNoteIDs.Contains(myInsert.NoteID))
                            {
                                SearchControl.MyNoteSearcher.DeletedNoteIDs.Remove(myInsert.NoteID);
                            }
                            SearchControl.MyNoteSearcher.IndexNote(myInsert);
                        }

                    


                    // Passes the book id dsf3r3d together with the rebuilt record to the note
                    // view.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.AddMyNotes((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d, myInsert);
                    }

                    //allBookmarks xml file
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        // A separate record from myInsert that also sets BookName, so dfgrd534543
                        // and the page's dfsdf32423dfds end up holding different objects for the
                        // same note.
                        dfgdf45dgdd note = new dfgdf45dgdd("", _addedPoint);
                        note.Text = _added.noteTextBox.Text;
                        note.NoteID = _added.NoteID;
                        note.LibID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgfdgdfgfddf;
                        note.TopCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghjntytyertre;
                        note.SubCatID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghfghfg545;
                        note.BookID = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                        note.BookTitle = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.rdg6453gfh345;
                        note.BookName = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfsdfe;
                        note.position = new Point(_addedPoint.X, _addedPoint.Y);
                        note.PageNumber = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;

                        if (!(System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgrd534543.Contains(note))
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgrd534543.Add(note);
                        }
                    }

                    //allSingleBookmarks xml file
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                    {
                        dfsdfderew myBooks = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                        if (myBooks != null)
                        {
                            dfdsfds332 sinBook = myBooks.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                            // Only when the page record matches the note's page. An entry with the
                            // same NoteID gets its Text and position overwritten in place;
                            // otherwise myInsert is appended. For example, after Undo removed the
                            // entry it is appended again, and if it is still present it is only
                            // updated.
                            if (sinBook != null && sinBook.sdf34324 == myInsert.PageNumber)
                            {
                                bool isNoteChanged = false;
                                //we mostly want to change the text of note when we add
                                for (int i = 0; i < sinBook.dfsdf32423dfds.Count; i++)
                                {
                                    if (sinBook.dfsdf32423dfds[i].NoteID == myInsert.NoteID)
                                    {
                                        isNoteChanged = true;
                                        sinBook.dfsdf32423dfds[i].Text = myInsert.Text;
                                        sinBook.dfsdf32423dfds[i].position = myInsert.position;
                                        break;
                                    }
                                }
                                if (!isNoteChanged)
                                {
                                    sinBook.dfsdf32423dfds.Add(myInsert);
                                }

                            }
                        }
                    }

                    // Same closing step as Undo: set IsNoteInkDirty, then call svsfmlerloewxcrne.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                    }
                }
            }

        }

    }

    
    /// <summary>
    /// Undo entry for moving one note: Redo places the note at _newPoint and Undo places it at
    /// _oldPoint. The note is looked up by NoteID on dsfwsdrfr3432.NoteCanvas, not on a stored
    /// canvas. If no child matches, the position is left alone, but the dirty flag and
    /// svsfmlerloewxcrne still run.
    /// </summary>
    public class NotesMovedCommandItem : CanvasCommandItem
    {
        /// <summary>
        /// Only this note's NoteID is read; the stored control is never repositioned directly.
        /// </summary>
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
        /// Returns false for any newitem, so successive moves stay separate undo steps as far as
        /// this method decides.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Returns without changes if allControls, dsfwsdrfr3432 or its NoteCanvas is null.
        /// </summary>
        public override void Redo()
        {
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas == null)
                return;

            MyNote myNote = null;
            for (int j = 0; j < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count; j++)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] is MyNote &&
                    ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] as MyNote).NoteID == _selection.NoteID)
                {
                    myNote = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] as MyNote;
                    break;
                }
            }
            // For example, after a move from (10, 20) to (150, 80), Redo sets Left 150 and Top 80,
            // and Undo sets Left 10 and Top 20.
            if (myNote != null)
            {
                Canvas.SetLeft(myNote, _newPoint.X);
                Canvas.SetTop(myNote, _newPoint.Y);
            }
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
            }

        }

        /// <summary>
        /// Mirror of Redo that applies _oldPoint; it has the same guards and the same lookup by
        /// NoteID.
        /// </summary>
        public override void Undo()
        {
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 == null ||
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas == null)
                return;

            MyNote myNote = null;
            for (int j = 0; j < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count; j++)
            {
                if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] is MyNote &&
                    ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] as MyNote).NoteID == _selection.NoteID)
                {
                    myNote = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children[j] as MyNote;
                    break;
                }
            }
            if (myNote != null)
            {
                Canvas.SetLeft(myNote, _oldPoint.X);
                Canvas.SetTop(myNote, _oldPoint.Y);
            }
            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
            }

        }

    }

}
