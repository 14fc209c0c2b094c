/*
 * Undoable canvas edits for ink strokes, moved or resized stroke selections, and deleted notes,
 * each kept as a CanvasCommandItem that works on the stroke collection of a shared
 * MyCanvasCommandStack. Each item has an Undo and a Redo that replay its change, and a Merge that
 * can fold a later item of the same kind into an earlier one so several edits undo as one step. A
 * stored Stroke may no longer be the instance held in the collection, so the stroke items also
 * look strokes up by two property values: a ulong time and an int. After each change the items set
 * IsNoteInkDirty on dsfwsdrfr3432 and call a method on it: svserewrewrew for strokes and
 * svsfmlerloewxcrne for notes. Note items also keep the active document's page lists, note
 * records, search index and note view in step with the canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace SyleVia.Controls
{
    /// <summary>
    /// Base of every undoable canvas step; subclasses keep what they need to replay their change
    /// against the stack given to the constructor.
    /// </summary>
    public abstract class CanvasCommandItem
    {
        /// <summary>
        /// Keys for extended property data on strokes: a stored insertion index and a two-part
        /// identity of time and int. Guid.NewGuid runs once per process, so data written under
        /// these keys is recognised only within the same run.
        /// </summary>
        public static Guid INKCANVAS_STROKE_INDEX_PROPERTY = Guid.NewGuid();
        public static Guid INKCANVAS_STROKE_UID_TIME_PROPERTY = Guid.NewGuid();
        public static Guid INKCANVAS_STROKE_UID_INT_PROPERTY = Guid.NewGuid();

        /// <summary>
        /// Display texts for the undo and redo actions; the subclass constructors fill them from
        /// the localized string resources.
        /// </summary>
        public string UndoHint = null;
        public string RedoHint = null;
        /// <summary>
        /// Owner of the StrokeCollection that every stroke item edits; the note item only tests it
        /// for null.
        /// </summary>
        protected MyCanvasCommandStack _commandStack = null;

        public abstract void Undo();
        public abstract void Redo();
        /// <summary>
        /// Returns true when newitem has been absorbed into this item, so the caller can drop
        /// newitem; false leaves both as separate steps.
        /// </summary>
        public abstract bool Merge(CanvasCommandItem newitem);
        protected CanvasCommandItem(MyCanvasCommandStack commandStack)
        {
            _commandStack = commandStack;
        }
    }

    /// <summary>
    /// Records one change to the stroke collection as the strokes it added and the strokes it
    /// removed; Undo takes the added ones out and puts the removed ones back, and Redo does the
    /// reverse.
    /// </summary>
    public class StrokesAddedOrRemovedCommandItem : CanvasCommandItem
    {
        private InkCanvasEditingMode _editingMode = InkCanvasEditingMode.None;
        private StrokeCollection _added = null;
        private StrokeCollection _removed = null;
        /// <summary>
        /// Counter value passed in at creation; Merge joins only items whose counts are equal.
        /// </summary>
        private int _editingOperationCount = 0;

        public StrokesAddedOrRemovedCommandItem(MyCanvasCommandStack commandStack, InkCanvasEditingMode editingMode, StrokeCollection added, StrokeCollection removed, int editingOperationCount)
            : base(commandStack)
        {
            _editingMode = editingMode;
            _added = added;
            _removed = removed;
            _editingOperationCount = editingOperationCount;

            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoStrokeChange; 
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoStrokeChange; 
        }

        /// <summary>
        /// Takes every added stroke out of the collection, then puts every removed stroke back at
        /// its stored index. Removing first means the stored indices apply to a collection that no
        /// longer holds the added strokes.
        /// </summary>
        public override void Undo()
        {
            foreach (Stroke s in _added)
            {
                // The stored instance is removed directly when it is still present; otherwise a
                // stroke with the same identity is searched for.
                if (_commandStack.StrokeCollection.Contains(s))
                {
                    _commandStack.StrokeCollection.Remove(s);
                }
                else
                {
                    // Zero time and -1 int mean the identity is missing, and the match test below
                    // rejects these values. A stroke without both properties can therefore never
                    // be matched by identity.
                    ulong sUID_time = 0;
                    int sUID_int = -1;
                    try
                    {
                        if (s.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                        {
                            sUID_time = (ulong)s.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                        }
                        if (s.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                        {
                            sUID_int = (int)s.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                        }

                        Stroke target = null;
                        foreach (Stroke c in _commandStack.StrokeCollection)
                        {
                            ulong cUID_time = 0;
                            int cUID_int = -1;
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                            {
                                cUID_time = (ulong)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                            }
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                            {
                                cUID_int = (int)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                            }
                            // A match needs both strokes to carry a nonzero time and a
                            // non-negative int and both values to be equal, e.g. time 5000 and int
                            // 3 on each; only the first such stroke is removed.
                            if (sUID_time != 0 && cUID_time != 0 && sUID_int >= 0 && cUID_int >= 0 && sUID_int == cUID_int &&
                                sUID_time == cUID_time)
                            {
                                target = c;
                                break;
                            }
                        }
                        if (target != null)
                        {
                            _commandStack.StrokeCollection.Remove(target);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Removed strokes go back at the positions recorded in their index property, not at
            // the end.
            AddAllStrokesAtOriginalIndex(_removed);

            // Marks the note ink as changed and calls svserewrewrew; nothing happens when
            // allControls or dsfwsdrfr3432 is null.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svserewrewrew();
            }
        }

        /// <summary>
        /// Inserts each stroke at the index in its INKCANVAS_STROKE_INDEX_PROPERTY, in enumeration
        /// order. Strokes without that property are skipped. Each insert shifts later items, so
        /// strokes with ascending stored indices, say 2 then 5, land back at 2 and 5.
        /// </summary>
        private void AddAllStrokesAtOriginalIndex( StrokeCollection toBeAdded )
        {
            foreach (Stroke s in toBeAdded)
            {
                if (s.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_INDEX_PROPERTY))
                {
                    int correctIndex = (int)s.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_INDEX_PROPERTY);

                    // An index past the end becomes an append. With stored index 7 and 4 strokes
                    // present, the stroke is inserted at 4.
                    if (correctIndex > _commandStack.StrokeCollection.Count) 
                    {
                        correctIndex = _commandStack.StrokeCollection.Count;
                    }

                    // A negative index skips the stroke, and so does a stroke already in the
                    // collection, so running this twice adds no duplicates.
                    if (correctIndex >= 0 && !_commandStack.StrokeCollection.Contains(s))
                        _commandStack.StrokeCollection.Insert(correctIndex, s);
                }
            }
        }
        /// <summary>
        /// Mirrors Undo in reverse: added strokes are reinserted at their stored indices first,
        /// then removed strokes are taken out, directly or by identity.
        /// </summary>
        public override void Redo()
        {
            // Strokes without an index property are not re-added here.
            AddAllStrokesAtOriginalIndex(_added);

            foreach (Stroke s in _removed)
            {
                if (_commandStack.StrokeCollection.Contains(s))
                {
                    _commandStack.StrokeCollection.Remove(s);
                }
                else
                {
                    ulong sUID_time = 0;
                    int sUID_int = -1;
                    try
                    {
                        if (s.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                        {
                            sUID_time = (ulong)s.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                        }
                        if (s.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                        {
                            sUID_int = (int)s.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                        }

                        Stroke target = null;
                        foreach (Stroke c in _commandStack.StrokeCollection)
                        {
                            ulong cUID_time = 0;
                            int cUID_int = -1;
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                            {
                                cUID_time = (ulong)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                            }
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                            {
                                cUID_int = (int)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                            }
                            // Same identity rule as in Undo; a stroke without both properties, or
                            // whose values differ, is left in place.
                            if (sUID_time != 0 && cUID_time != 0 && sUID_time == cUID_time && sUID_int >= 0 && cUID_int >= 0 && sUID_int == cUID_int)
                            {
                                target = c;
                                break;
                            }
                        }
                        if (target != null)
                        {
                            _commandStack.StrokeCollection.Remove(target);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svserewrewrew();
            }
        }
        /// <summary>
        /// Joins only two EraseByPoint items that have the same operation count; every other
        /// editing mode returns false. The later item's removed strokes are matched against this
        /// item's added strokes, and the later item's added strokes are appended.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            StrokesAddedOrRemovedCommandItem item = newitem as StrokesAddedOrRemovedCommandItem;
            if (item == null || item._editingMode != _editingMode || item._editingOperationCount != _editingOperationCount)
                return false;
            if (_editingMode != InkCanvasEditingMode.EraseByPoint)
                return false;
            if (item._editingMode != InkCanvasEditingMode.EraseByPoint)
                return false;
            // Removing a stroke that this item added cancels it out. Example: this item removed A
            // and added A1 and A2, and the next removed A1 and added A3. The merged item has
            // removed {A} and added {A2, A3}.
            foreach (Stroke s in item._removed)
            {
                if (_added.Contains(s))
                {
                    _added.Remove(s);
                }
                else
                {
                    _removed.Add(s);
                }
            }

            // StrokeCollection.Add with a collection appends all of its strokes, and an empty
            // collection adds nothing.
            _added.Add(item._added);

            return true;
        }

    }

    /// <summary>
    /// Records a move or resize of a set of strokes as the bounding rectangle before and after.
    /// Undo and Redo transform the strokes by the matrix that maps one rectangle onto the other.
    /// </summary>
    public class SelectionMovedOrResizedCommandItem : CanvasCommandItem
    {
        private StrokeCollection _selection = null;
        private Rect _newrect;
        private Rect _oldrect;
        /// <summary>
        /// Counter value from creation; Merge joins only items that carry the same value.
        /// </summary>
        private int _editingOperationCount = 0;

        public SelectionMovedOrResizedCommandItem(MyCanvasCommandStack commandStack, StrokeCollection selection, Rect newrect, Rect oldrect, int editingOperationCount) :
            base(commandStack)
        {
            _selection = selection;
            _newrect = newrect;
            _oldrect = oldrect;
            _editingOperationCount = editingOperationCount;

            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoMoveSelection; 
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoMoveSelection; 
        }

        /// <summary>
        /// Maps the old rectangle onto the new one and applies that matrix to the strokes of the
        /// selection that can still be found in the collection. A stroke counts as found either as
        /// the same instance or by matching UID time and int. Strokes that cannot be found are
        /// dropped and are not moved.
        /// </summary>
        public override void Redo()
        {
            // Built before the selection is rebuilt; it depends only on the two stored rectangles.
            Matrix trans = GetTransformFromRectToRect(_oldrect, _newrect);
            StrokeCollection newCollection = new StrokeCollection();
            for (int i = 0; i < _selection.Count; i++)
            {
                // Strokes present as the same instance are collected once; repeats in _selection
                // are ignored.
                if (_commandStack.StrokeCollection.Contains(_selection[i]))
                {
                    if (!newCollection.Contains(_selection[i]))
                        newCollection.Add(_selection[i]);
                }
                else
                {
                    ulong sUID_time = 0;
                    int sUID_int = -1;
                    try
                    {
                        if (_selection[i].ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                        {
                            sUID_time = (ulong)_selection[i].GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                        }
                        if (_selection[i].ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                        {
                            sUID_int = (int)_selection[i].GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                        }

                        Stroke target = null;
                        foreach (Stroke c in _commandStack.StrokeCollection)
                        {
                            ulong cUID_time = 0;
                            int cUID_int = -1;
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                            {
                                cUID_time = (ulong)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                            }
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                            {
                                cUID_int = (int)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                            }
                            // The scan breaks once a matching stroke is collected. When the match
                            // is already in newCollection, the scan keeps going and can add a
                            // later stroke with the same identity.
                            if (sUID_time != 0 && cUID_time != 0 && sUID_time == cUID_time && sUID_int >= 0 && cUID_int >= 0 && sUID_int == cUID_int)
                            {
                                target = c;
                                if (target != null && !newCollection.Contains(target))
                                {
                                    newCollection.Add(target);
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            // The rebuilt list replaces _selection, so later Undo, Redo and Merge calls work on
            // the instances now in the collection.
            _selection = newCollection;
            // The false argument leaves the stylus tip shape untransformed; only the stroke points
            // are mapped.
            _selection.Transform(trans, false);

            // Flags the note ink as changed and calls svserewrewrew, if allControls and
            // dsfwsdrfr3432 exist.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svserewrewrew();
            }
        }

        /// <summary>
        /// Same steps as Redo with the rectangles swapped, so the strokes go from the new bounds
        /// back to the old.
        /// </summary>
        public override void Undo()
        {
            // Maps _newrect onto _oldrect. Applied after Redo, it returns each point to where it
            // was, as long as neither rectangle has zero width or height.
            Matrix trans = GetTransformFromRectToRect(_newrect, _oldrect);
            StrokeCollection newCollection = new StrokeCollection();
            for (int i = 0; i < _selection.Count; i++)
            {
                if (_commandStack.StrokeCollection.Contains(_selection[i]))
                {
                    if (!newCollection.Contains(_selection[i]))
                        newCollection.Add(_selection[i]);
                }
                else
                {
                    ulong sUID_time = 0;
                    int sUID_int = -1;
                    try
                    {
                        if (_selection[i].ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                        {
                            sUID_time = (ulong)_selection[i].GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                        }
                        if (_selection[i].ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                        {
                            sUID_int = (int)_selection[i].GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                        }

                        Stroke target = null;
                        foreach (Stroke c in _commandStack.StrokeCollection)
                        {
                            ulong cUID_time = 0;
                            int cUID_int = -1;
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                            {
                                cUID_time = (ulong)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY);
                            }
                            if (c.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                            {
                                cUID_int = (int)c.GetPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY);
                            }
                            if (sUID_time != 0 && cUID_time != 0 && sUID_time == cUID_time && sUID_int >= 0 && cUID_int >= 0 && sUID_int == cUID_int)
                            {
                                target = c;                                
                                break;
                            }
                        }

                        // Unlike Redo, the match is found first and added only if not already
                        // collected, so at most one stroke per selection entry is taken.
                        if (target != null && !newCollection.Contains(target))
                        {
                            newCollection.Add(target);
                        }
                    }
                    catch
                    {

                    }
                }
            }
            // Replacing _selection keeps the selection that later Merge calls compare in step with
            // the strokes that were actually moved.
            _selection = newCollection;
            _selection.Transform(trans, false);

            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svserewrewrew();
            }
        }

        /// <summary>
        /// Joins a later move of the same strokes in the same order with the same operation count.
        /// The joined item keeps this item's old rectangle and takes the later item's new
        /// rectangle, so a drag made of several steps undoes in one go.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {
            SelectionMovedOrResizedCommandItem item = newitem as SelectionMovedOrResizedCommandItem;
            if (item == null || item._editingOperationCount != _editingOperationCount)
                return false;
            if (StrokeCollectionsAreEqual(item._selection, this._selection) == false)
                return false;
            // Example: moves from rect A to B and then from B to C merge into one step from A to
            // C.
            _newrect = item._newrect;
            return true;
        }

        /// <summary>
        /// Matrix.Translate and Scale append, so a point p becomes (p - src.TopLeft) * (dst.Size /
        /// src.Size) + dst.TopLeft. With src (10,10,20,20) and dst (0,0,40,40), point (30,30) goes
        /// to (20,20), then (40,40), then stays at (40,40).
        /// </summary>
        private static Matrix GetTransformFromRectToRect(Rect src, Rect dst)
        {
            Matrix retValue = Matrix.Identity;
            retValue.Translate(-src.X, -src.Y);
            // Scaling happens about the origin, after the first translation has placed src's
            // top-left corner there.
            retValue.Scale(dst.Width / src.Width, dst.Height / src.Height);
            retValue.Translate(dst.X, dst.Y);
            return retValue;
        }

        /// <summary>
        /// Ordered comparison by position. Two nulls are equal; one null, different counts or any
        /// differing entry make the collections unequal.
        /// </summary>
        private static bool StrokeCollectionsAreEqual(StrokeCollection a, StrokeCollection b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
            {
                // Stroke does not define == here, so this compares instances. The same strokes in
                // another order count as different.
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Purpose: make mynote delete undo and redoable
    /// 
    /// More detail:
    /// In undo, then the reader need to load the page that did the mynote operation, 
    /// and if the note is removed, put it back to the canvas
    /// 
    /// Need to index the note again when mynote are undoed,
    /// and unindex the note when mynote are redoed
    /// 
    /// </summary>
    public class NotesRemovedCommandItem : CanvasCommandItem
    {
        /// <summary>
        /// noteCanvas is the canvas the note is put back on or taken from. removedPoint is its
        /// Canvas left and top, and editingOperationCount is stored with the rest.
        /// </summary>
        public NotesRemovedCommandItem(MyCanvasCommandStack commandStack, Canvas noteCanvas, MyNote removed, Point removedPoint, int editingOperationCount) :
            base(commandStack)
        {
            _removed = removed;
            _removedPoint = removedPoint;
            _noteCanvas = noteCanvas;
            _editingOperationCount = editingOperationCount;

            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoRemoveNote; 
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoRemoveNote; 
        }

        /// <summary>
        /// The note control itself, reused on undo when the canvas has no note with its NoteID.
        /// </summary>
        private MyNote _removed = null;
        private Point _removedPoint;
        /// <summary>
        /// Searched for a note child by NoteID in both directions; Redo's emptiness check uses
        /// dsfwsdrfr3432.NoteCanvas instead.
        /// </summary>
        private Canvas _noteCanvas = null;
        private int _editingOperationCount = 0;

        /// <summary>
        /// Restores the note: loads its page when needed, places the note on the canvas,
        /// re-registers the page number, rebuilds the note record for the search index, the note
        /// view, the document list and the current page, and marks the notes as changed.
        /// </summary>
        public override void Undo()
        {
            // Any missing piece stops the undo before anything changes, including a null
            // ew4r324dsfsd, which Redo does not require.
            if (_removed == null || this._commandStack == null || _removedPoint == null || _noteCanvas == null || ((mainWindow)System.Windows.Application.Current.MainWindow).allControls == null || ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 == null || ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd == null)
                return;

            // If the note belongs to a page other than dfg43dfg4534dfg, the three calls run before
            // the canvas is touched. The later steps read the page number from dfg43dfg4534dfg,
            // not from _removed.PageNumber.
            if (_removed.PageNumber != ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(_removed.PageNumber, false, true);
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1);
            }

            // Finds the first note child with the same NoteID, so a note already back on the
            // canvas is not added twice.
            MyNote existingNote = null;
            for (int i = 0; i < this._noteCanvas.Children.Count; i++)
            {
                if (this._noteCanvas.Children[i] is MyNote && (this._noteCanvas.Children[i] as MyNote).NoteID == _removed.NoteID)
                {
                    existingNote = this._noteCanvas.Children[i] as MyNote;
                    break;
                }
            }

            // An existing note is only moved back to the saved position.
            if (existingNote != null)
            {
                Canvas.SetTop(existingNote, _removedPoint.Y);
                Canvas.SetLeft(existingNote, _removedPoint.X);
            }
            else
            {
                // The control is added before its position is set; Canvas.SetTop and SetLeft are
                // attached properties, so either order places it.
                this._noteCanvas.Children.Add(_removed);
                Canvas.SetTop(_removed, _removedPoint.Y);
                Canvas.SetLeft(_removed, _removedPoint.X);
            }
            
            //Add to document's note page lists if not yet before
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                // Both page-number lists get the current page once; Contains keeps them free of
                // duplicates.
                if (!((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdgh45634876645fgh454.Contains(((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg))
                    ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fdgh45634876645fgh454.Add(((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg);
                if (!((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgsdf354fdsgg45645564.Contains(((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg))
                    ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgsdf354fdsgg45645564.Add(((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg);
            }

            //Add to active document's mynote list if not yet before
            SyleVia.BookData.dfgdf45dgdd mynote = new SyleVia.BookData.dfgdf45dgdd("", _removedPoint);
                    // The record copies the identity and book fields from ew4r324dsfsd and the
                    // text from the note's text box. Position and page are the saved point and the
                    // current page.
                    mynote.NoteID = _removed.NoteID;
                    mynote.LibID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgfdgdfgfddf;
                    mynote.TopCatID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghjntytyertre;
                    mynote.SubCatID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghfghfg545;
                    mynote.BookID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                    mynote.BookTitle = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.rdg6453gfh345;
                    mynote.Text = _removed.noteTextBox.Text;
                    mynote.position = new Point( _removedPoint.X, _removedPoint.Y);
                    mynote.PageNumber = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
            // The searcher's previous note ID and text are cleared before indexing, and the ID is
            // taken off DeletedNoteIDs so the note can be indexed again.
            if (SearchControl.MyNoteSearcher != null)
            {
                SearchControl.MyNoteSearcher.PreviousIndexNoteID = null;
                SearchControl.MyNoteSearcher.PreviousIndexText = null;
                if (SearchControl.MyNoteSearcher.DeletedNoteIDs.Contains(mynote.NoteID))
                {
                    SearchControl.MyNoteSearcher.DeletedNoteIDs.Remove(mynote.NoteID);
                }
                SearchControl.MyNoteSearcher.IndexNote(mynote);
            }
            // The same mynote instance goes to the note view and, further down, may be added to
            // the current page, so both hold one object.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl != null)
                ((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl.AddMyNotes(((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d, mynote);


            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                // A second record with the same fields plus BookName goes to the document's note
                // list dfgrd534543.
                SyleVia.BookData.dfgdf45dgdd mynotedata = new SyleVia.BookData.dfgdf45dgdd("", _removedPoint);
                mynotedata.Text = this._removed.noteTextBox.Text;
                mynotedata.NoteID = this._removed.NoteID;
                mynotedata.LibID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.fgfdgdfgfddf;
                mynotedata.TopCatID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghjntytyertre;
                mynotedata.SubCatID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.ghfghfg545;
                mynotedata.BookID = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                mynotedata.BookTitle = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.rdg6453gfh345;
                mynotedata.BookName = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.sdfsdfe;
                mynotedata.position = new Point(_removedPoint.X, _removedPoint.Y);
                mynotedata.PageNumber = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
                // Contains on a fresh instance uses the equality defined by dfgdf45dgdd.
                if (!((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgrd534543.Contains(mynotedata))
                {
                    ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfgrd534543.Add(mynotedata);
                }
            }
            
            //Saved data of the current page
                if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
                {
                    SyleVia.BookData.dfsdfderew activedoc = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                    if (activedoc != null)
                    {
                        // The current page comes from sdfjkj3299dsfjijdsikfj3924823df32423(true)
                        // and is changed only when its sdf34324 equals the note's page number.
                        SyleVia.BookData.dfdsfds332 currentpage = activedoc.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                        if (currentpage != null && currentpage.sdf34324 == mynote.PageNumber)
                        {
                            bool added = false;
                            // An entry with the same NoteID is updated in place with the text and
                            // position; otherwise mynote is appended. Either way the page ends
                            // with one entry for the note.
                            for (int i = 0; i < currentpage.dfsdf32423dfds.Count; i++)
                            {
                                if (currentpage.dfsdf32423dfds[i].NoteID == mynote.NoteID)
                                {
                                    added = true;
                                    currentpage.dfsdf32423dfds[i].Text = mynote.Text;
                                    currentpage.dfsdf32423dfds[i].position = mynote.position;
                                    break;
                                }
                            }

                            if (!added)
                            {
                                currentpage.dfsdf32423dfds.Add(mynote);
                            }

                        }
                    }
                }
            // Notes use svsfmlerloewxcrne after the dirty flag, not svserewrewrew as the stroke
            // items do.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
            }
        }

        /// <summary>
        /// Deletes the note again: takes it off the canvas and out of sdf324sdfsfdsfds, the
        /// document list, the note view, the search index and the current page. A page number is
        /// dropped from both page lists once the page has neither notes nor ink.
        /// </summary>
        public override void Redo()
        {
            // Only this item's own fields are checked here; later steps call dsfwsdrfr3432 without
            // a null check.
            if (_removed == null || this._commandStack == null || _removedPoint == null || _noteCanvas == null)
                return;

            // The deletion must run on the note's own page, so that page is loaded first when
            // another page is shown.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null &&
                _removed.PageNumber != ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(_removed.PageNumber, false, true);
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.myZoom.zerewrewewreww(1);
            }

            // The note on the canvas may be a different instance with the same NoteID, so it is
            // looked up by ID first.
            MyNote existingNote = null;
            for (int i = 0; i < this._noteCanvas.Children.Count; i++)
            {
                if (this._noteCanvas.Children[i] is MyNote && (this._noteCanvas.Children[i] as MyNote).NoteID == _removed.NoteID)
                {
                    existingNote = this._noteCanvas.Children[i] as MyNote;
                    break;
                }
            }
            
            // With no child matching by ID, _removed itself is passed to Remove;
            // UIElementCollection.Remove does nothing when the element is absent.
            if (existingNote != null)
            {
                this._noteCanvas.Children.Remove(existingNote);
            }
            else
            {
                this._noteCanvas.Children.Remove(_removed);
            }
            // Removes the control instance from sdf324sdfsfdsfds if it is there.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Contains(_removed))
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.sdf324sdfsfdsfds.Remove(_removed);
            }

            // Only the first record with a matching NoteID is removed from dfgrd534543.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                SyleVia.BookData.dfsdfderew doc = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                //check to remove from doc's notes list
                for (int i = 0; i < doc.dfgrd534543.Count; i++)
                {
                    if (doc.dfgrd534543[i].NoteID == _removed.NoteID)
                    {
                        doc.dfgrd534543.RemoveAt(i);
                        break;
                    }
                }
            }
            // The note view loses at most one entry, the first whose NoteID matches.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl != null)
            {
                for (int i = 0; i < ((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl.AllNotes.Notes.Count; i++)
                {
                    if (((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl.AllNotes.Notes[i].NoteID == _removed.NoteID)
                    {
                        ((mainWindow)System.Windows.Application.Current.MainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(i);
                        break;
                    }
                }
            }

            // When the canvas has no children left and the page has no ink strokes, the current
            // page is taken out of both page lists.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.NoteCanvas.Children.Count == 0)
            {
                SyleVia.BookData.dfsdfderew doc = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                // Either no ink page from sdfjkj3299dsfjijdsikfj3924823df32423(true) or an empty
                // sdf324dfsdds counts as no ink.
                SyleVia.BookData.dfdsfds332 inkPage = doc != null ? doc.sdfjkj3299dsfjijdsikfj3924823df32423(true) : null;
                if (doc != null && (inkPage == null || inkPage.sdf324dfsdds.Count == 0))
                {
                    int pagenum = doc.dfg43dfg4534dfg;
                    //Maybe remove from noted page list
                    if (doc.fdgh45634876645fgh454.Contains(pagenum))
                    {
                        doc.fdgh45634876645fgh454.Remove(pagenum);
                    }
                    if (doc.dfgsdf354fdsgg45645564.Contains(pagenum))
                    {
                        doc.dfgsdf354fdsgg45645564.Remove(pagenum);
                    }
                }
            }

            // The search index is asked to delete this single NoteID through a one-item list.
            if (SearchControl.MyNoteSearcher != null)
            {
                List<string> deletingNoteIDs = new List<string>();
                deletingNoteIDs.Add(_removed.NoteID);
                SearchControl.MyNoteSearcher.DeleteNotes(deletingNoteIDs);
            }

            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null)
            {
                SyleVia.BookData.dfsdfderew activedoc = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                if (activedoc != null)
                {
                    SyleVia.BookData.dfdsfds332 currentpage = activedoc.sdfjkj3299dsfjijdsikfj3924823df32423(true);
                    // The page record is edited only when the current page is the note's page; its
                    // first entry with that NoteID is removed.
                    if (currentpage != null && currentpage.sdf34324 == this._removed.PageNumber)
                    {
                        for (int i = 0; i < currentpage.dfsdf32423dfds.Count; i++)
                        {
                            if (currentpage.dfsdf32423dfds[i].NoteID == _removed.NoteID)
                            {
                                currentpage.dfsdf32423dfds.RemoveAt(i);
                                break;
                            }
                        }

                        // Both lists on the page empty leads to the same page-list removal as
                        // above; the Contains checks make running both harmless.
                        if (currentpage.dfsdf32423dfds.Count == 0 && currentpage.sdf324dfsdds.Count == 0)
                        {
                            SyleVia.BookData.dfsdfderew doc = ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
                            if (doc != null)
                            {
                                int pagenum = doc.dfg43dfg4534dfg;
                                //Maybe remove from noted page list
                                if (doc.fdgh45634876645fgh454.Contains(pagenum))
                                {
                                    doc.fdgh45634876645fgh454.Remove(pagenum);
                                }
                                if (doc.dfgsdf354fdsgg45645564.Contains(pagenum))
                                {
                                    doc.dfgsdf354fdsgg45645564.Remove(pagenum);
                                }
                            }
                        }
                    }
                }
            }

            // Flags the notes as changed and calls svsfmlerloewxcrne, as Undo does.
            if (((mainWindow)System.Windows.Application.Current.MainWindow).allControls != null &&
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null) 
            {
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;
                ((mainWindow)System.Windows.Application.Current.MainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
            }
        }

        /// <summary>
        /// Always false, so every note deletion stays its own undo step.
        /// </summary>
        public override bool Merge(CanvasCommandItem newitem)
        {

            return false;
        }
    }
}
