/*
 * Lets the user move note controls around a WPF Canvas with the left mouse button, and pulls notes
 * back inside a bounding area. A preview left-button press on a MyNote's toggleButton records the
 * cursor and the note's starting offset, choosing Left or Right and Top or Bottom as the anchor.
 * Later preview mouse moves past the system drag threshold shift that offset and clamp it to the
 * canvas edges unless AllowDragOutOfView is set. The next preview mouse-up hands the move to
 * objects reached through Application.Current.MainWindow and ends the drag. The two
 * PutNoteInsideCanvas overloads clamp Canvas.Left/Top of one note or of each MyNote child, picking
 * rules by the value read into imageAngle.
 */
using SyleVia.BookData;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Controls
{
    public class NoteCanvas : Canvas
    {
        /// <summary>
        /// The canvas child being moved; set by a qualifying press and cleared on every mouse-up.
        /// </summary>
        UIElement elementBeingDragged;
        /// <summary>
        /// Cursor position at the press, in this canvas's coordinates; each move measures its delta
        /// from here.
        /// </summary>
        Point origCursorLocation;
        /// <summary>
        /// Starting offsets from the anchored sides, as resolved by ResolveOffset at the press.
        /// </summary>
        double origHorizOffset, origVertOffset;
        /// <summary>
        /// True means the offset is Canvas.Left (or Top); false means Canvas.Right (or Bottom),
        /// where a positive cursor delta shrinks the offset.
        /// </summary>
        bool modifyLeftOffset, modifyTopOffset;
        /// <summary>
        /// Turns true only after the cursor passes the system drag distance with the button held,
        /// and is reset by the next press, so a plain click never moves the note.
        /// </summary>
        bool isDragInProgress;
        /// <summary>
        /// Skips only the edge clamping during a drag; negative or NaN offsets are still rejected.
        /// </summary>
        public bool AllowDragOutOfView;

        public string CurrentPageBookID;
        public int CurrentPageNum = -1;

        public NoteCanvas()
        {
            // A non-null Background makes the whole canvas area hit-testable, so presses and moves
            // on empty space still raise its mouse events.
            Background = Brushes.Red;
            Opacity = 1.0;
        }

        /// <summary>
        /// Set on a qualifying left-button press and set to null on mouse-up; OnPreviewMouseMove
        /// drags nothing while it is null.
        /// </summary>
        public UIElement ElementBeingDragged
        {
            get { return elementBeingDragged; }
            set { elementBeingDragged = value; }
        }

        /// <summary>
        /// Climbs from depObj toward the root, through the visual tree for Visual objects and the
        /// logical tree otherwise, and stops at the first UIElement that is directly in Children.
        /// Reaching the root leaves depObj null, so the result is null when the start is not inside
        /// this canvas.
        /// </summary>
        public UIElement FindCanvasChild(DependencyObject depObj)
        {
            while (depObj != null)
            {
                UIElement element = depObj as UIElement;
                // If the element's parent is this canvas...

                if (element != null && Children.Contains(element))

                    // Then we've found the element we're looking for
                    break; // so stop climbing the tree

                // Otherwise, go up another level in the tree
                if (depObj is System.Windows.Media.Visual) depObj = System.Windows.Media.VisualTreeHelper.GetParent(depObj);
                else depObj = LogicalTreeHelper.GetParent(depObj);
            }

            // Return the found item (if any)
            return depObj as UIElement;
        }

        /// <summary>
        /// Strictly more than the system minimum on either axis counts; with a 4-pixel threshold, a
        /// move of 5 right and 0 down qualifies, but 4 right and 4 down does not.
        /// </summary>
        bool IsDragEnough(Point point)
        {
            bool isHorizDragSufficient = Math.Abs(point.X - origCursorLocation.X) > SystemParameters.MinimumHorizontalDragDistance;
            bool isVertDragSufficient = Math.Abs(point.Y - origCursorLocation.Y) > SystemParameters.MinimumVerticalDragDistance;
            return isHorizDragSufficient || isVertDragSufficient;
        }

        /// <summary>
        /// Preview handling runs on the tunnelling pass, before the note's own controls handle the
        /// press.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            if (!(e.Source is MyNote && (e.Source as MyNote).toggleButton.IsMouseOver)) return; //캔버스에서 마우스 다운했다면 여기서 리턴

            // A new press always starts below the threshold, even if the previous drag ended
            // mid-move.
            isDragInProgress = false;

            origCursorLocation = e.GetPosition(this);
            // e.Source can be an inner part of the note; climbing to the direct child of this
            // canvas makes its attached offsets the ones that move.
            ElementBeingDragged = FindCanvasChild(e.Source as DependencyObject);

            if (ElementBeingDragged == null) return;

            // Unset attached offsets read back as NaN, which ResolveOffset uses to choose the
            // anchored side.
            double left = GetLeft(ElementBeingDragged);
            double right = GetRight(ElementBeingDragged);
            double top = GetTop(ElementBeingDragged);
            double bottom = GetBottom(ElementBeingDragged);

            // Example: Left unset and Right 40 gives origHorizOffset 40 with modifyLeftOffset
            // false; both unset gives 0 with Left as the anchor.
            origHorizOffset = ResolveOffset(left, right, out modifyLeftOffset);
            origVertOffset = ResolveOffset(top, bottom, out modifyTopOffset);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            // The button must still be pressed, so a move after a release outside the window does
            // not start a drag.
            if (ElementBeingDragged != null && !isDragInProgress &&
                e.MouseDevice.LeftButton == MouseButtonState.Pressed &&
                IsDragEnough(e.GetPosition(this)))
            {
                isDragInProgress = true;
            }

            if (ElementBeingDragged == null ||
                !isDragInProgress ||
                e.MouseDevice.LeftButton != MouseButtonState.Pressed) return;

            (ElementBeingDragged as MyNote).IsDragged = true;

            // Offsets are recomputed from the press each time rather than accumulated, so rejected
            // moves leave no drift.
            Point cursorLocation = e.GetPosition(this);
            double newLeftOffset, newTopOffset;

            // Example: origHorizOffset 100 and cursor 30 pixels right of the press gives 130 from
            // the left, or 70 when anchored by Right.
            if (modifyLeftOffset)
                newLeftOffset = origHorizOffset + (cursorLocation.X - origCursorLocation.X);
            else
                newLeftOffset = origHorizOffset - (cursorLocation.X - origCursorLocation.X);

            if (modifyTopOffset)
                newTopOffset = origVertOffset + (cursorLocation.Y - origCursorLocation.Y);
            else
                newTopOffset = origVertOffset - (cursorLocation.Y - origCursorLocation.Y);

            // A negative or NaN offset drops this move entirely, leaving the note where the last
            // accepted move put it.
            if (newLeftOffset < 0 || newTopOffset < 0 || newLeftOffset.Equals(Double.NaN) || newTopOffset.Equals(Double.NaN)) return;

            // Clamping replaces only the offset on the axis whose computed rectangle crosses an
            // edge.
            if (!AllowDragOutOfView)
            {
                double imageAngle = 0;

                // Each link is null-checked; if any is missing the angle stays 0.
                if (Application.Current.MainWindow is mainWindow
                    && (Application.Current.MainWindow as mainWindow).allControls != null
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    imageAngle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                }

                // Values from -360 upward end in [0, 360); e.g. -90 becomes 270. A value other
                // than exactly 0, 90, 180 or 270 matches no branch below, so no clamping happens.
                imageAngle = (imageAngle + 360) % 360;

                // The rectangle is in left/top canvas coordinates whichever side is anchored, so
                // the edge tests below need no anchor check.
                Rect newRect = CalculateDragElementRect(newLeftOffset, newTopOffset);

                bool isOutOfLeft = newRect.Left < 0;
                bool isOutOfRight = newRect.Right > ActualWidth;

                // Each angle picks whether the button's width or height, or the full canvas width,
                // sets the replacement offset, and the anchor picks the side it is measured from.
                if (isOutOfLeft)
                {
                    if (imageAngle == 0) newLeftOffset = modifyLeftOffset ? 0 : ActualWidth - newRect.Width;
                    else if (imageAngle == 90) newLeftOffset = modifyLeftOffset ? 0 : ActualWidth - newRect.Height;
                    else if (imageAngle == 180) newLeftOffset = modifyLeftOffset ? newRect.Width : ActualWidth - newRect.Width;
                    else if (imageAngle == 270) newLeftOffset = modifyLeftOffset ? newRect.Height : ActualWidth - newRect.Height;
                }
                else if (isOutOfRight)
                {
                    // Example at angle 0, anchored left: ActualWidth 500, button 23 wide, left 490
                    // makes Right 513, so the offset becomes 477.
                    if (imageAngle == 0) newLeftOffset = modifyLeftOffset ? ActualWidth - newRect.Width : 0;
                    else if (imageAngle == 90) newLeftOffset = modifyLeftOffset ? ActualWidth - newRect.Height : newRect.Height;
                    else if (imageAngle == 180) newLeftOffset = modifyLeftOffset ? ActualWidth : 0;
                    else if (imageAngle == 270) newLeftOffset = modifyLeftOffset ? ActualWidth : 0;
                }

                // Vertical edges are tested against the same rectangle, computed before any
                // horizontal change.
                bool isOutOfTop = newRect.Top < 0;
                bool isOutOfBottom = newRect.Bottom > ActualHeight;

                if (isOutOfTop)
                {
                    if (imageAngle == 0) newTopOffset = modifyTopOffset ? 0 : ActualHeight - newRect.Height;
                    else if (imageAngle == 90) newTopOffset = modifyTopOffset ? newRect.Width : ActualHeight - newRect.Width;
                    else if (imageAngle == 180) newTopOffset = modifyTopOffset ? newRect.Height : ActualHeight - newRect.Height;
                    else if (imageAngle == 270) newTopOffset = modifyTopOffset ? 0 : ActualHeight - newRect.Width;
                }
                else if (isOutOfBottom)
                {
                    if (imageAngle == 0) newTopOffset = modifyTopOffset ? ActualHeight - newRect.Height : 0;
                    else if (imageAngle == 90) newTopOffset = modifyTopOffset ? ActualHeight : 0;
                    else if (imageAngle == 180) newTopOffset = modifyTopOffset ? ActualHeight : 0;
                    else if (imageAngle == 270) newTopOffset = modifyTopOffset ? ActualHeight - newRect.Width : 0;
                }
            }

            // Clamping can itself produce a negative offset, e.g. when the canvas is narrower than
            // the button, so the check is repeated before writing.
            if (newLeftOffset < 0 || newTopOffset < 0 || newLeftOffset.Equals(Double.NaN) || newTopOffset.Equals(Double.NaN)) return;

            // Only the anchored side is written, so the other attached property stays unset.
            if (modifyLeftOffset)
                SetLeft(ElementBeingDragged, newLeftOffset);
            else
                SetRight(ElementBeingDragged, newLeftOffset);

            if (modifyTopOffset)
                SetTop(ElementBeingDragged, newTopOffset);
            else
                SetBottom(ElementBeingDragged, newTopOffset);
        }

        /// <summary>
        /// The bounds come from the RenderSize of igosooerweoowg[slsooejgoemg] when allControls and
        /// dsfwsdrfr3432 are present; otherwise this canvas's own size is used.
        /// </summary>
        public void PutNoteInsideCanvas(MyNote myNote)
        {
            double actWidth = ActualWidth, actHeight = ActualHeight;
            
            if (((Application.Current.MainWindow as mainWindow)).allControls != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {                
                int activeImageCnt = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;

                actWidth = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[activeImageCnt].RenderSize.Width; 
                actHeight = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[activeImageCnt].RenderSize.Height;               
            }

            // An unmeasured or collapsed bounding element gives zero or NaN size, and nothing is
            // moved.
            if (actWidth <= 0 || actHeight <= 0 || actWidth.Equals(Double.NaN) || actHeight.Equals(Double.NaN)) return;

            double imageAngle = 0;

            if (Application.Current.MainWindow is mainWindow
                && (Application.Current.MainWindow as mainWindow).allControls != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                imageAngle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
            }

            imageAngle = (imageAngle + 360) % 360;

            {
                // The null check comes after the bounds and angle lookups, so those run even for a
                // null note.
                if (myNote == null) return;

                // Only Left and Top are read and written; a note placed through Right or Bottom
                // reads NaN here and is left untouched.
                double myNoteLeft = GetLeft(myNote);
                double myNoteTop = GetTop(myNote);

                if (myNoteLeft < 0 || myNoteTop < 0 || myNoteLeft.Equals(Double.NaN) || myNoteTop.Equals(Double.NaN)) return;

                // The overload used here substitutes 23 for an unmeasured button side.
                Rect newRect = CalculateDragElementRect(myNote, myNoteLeft, myNoteTop);

                // Example at angle 0: bounds 300 wide, note at Left 290 with a 23-wide button
                // gives Right 313, so Left becomes 277.
                if (imageAngle == 0)
                {
                    if (newRect.Left < 0)
                        myNoteLeft = 0; //정렬
                    else if (newRect.Right > actWidth)
                        myNoteLeft = actWidth - newRect.Width; //정렬

                    if (newRect.Top < 0) // 정렬
                        myNoteTop = 0;
                    else if (newRect.Bottom > actHeight)
                        myNoteTop = actHeight - newRect.Height; //정렬
                }
                else if (imageAngle == 90)
                {
                    // At 90 the horizontal rule matches angle 0, but Top must lie between the
                    // button's width and the full height.
                    if (newRect.Left < 0)
                        myNoteLeft = 0; //정렬
                    else if (newRect.Right > actWidth)
                        myNoteLeft = actWidth - newRect.Width; //정렬

                    if (newRect.Top < newRect.Width) // 정렬
                        myNoteTop = newRect.Width;
                    else if (newRect.Top > actHeight)
                        myNoteTop = actHeight; //정렬
                }
                else if (imageAngle == 180)
                {
                    // At 180 both lower limits are the button's own size and both upper limits are
                    // the full bounds.
                    if (newRect.Left < newRect.Width)
                        myNoteLeft = newRect.Width; //정렬
                    else if (newRect.Left > actWidth)
                        myNoteLeft = actWidth; //정렬

                    if (newRect.Top < newRect.Height) // 정렬
                        myNoteTop = newRect.Height;
                    else if (newRect.Top > actHeight)
                        myNoteTop = actHeight; //정렬
                }
                else if (imageAngle == 270)
                {
                    // At 270 Left lies between the button's height and the full width; Top's upper
                    // limit subtracts the width, not the height.
                    if (newRect.Left < newRect.Height)
                        myNoteLeft = newRect.Height; //정렬
                    else if (newRect.Left > actWidth)
                        myNoteLeft = actWidth; //정렬

                    if (newRect.Top < 0) // 정렬
                        myNoteTop = 0;
                    else if (newRect.Bottom > actHeight)
                        myNoteTop = actHeight - newRect.Width; //정렬
                }

                // A clamp that turns negative, as with bounds smaller than the button, leaves the
                // note unchanged.
                if (myNoteLeft < 0 || myNoteTop < 0 || myNoteTop.Equals(Double.NaN) || myNoteLeft.Equals(Double.NaN)) return;

                SetLeft(myNote, myNoteLeft);
                SetTop(myNote, myNoteTop);
            }
        }

        /// <summary>
        /// Applies the same bounds, angle lookup and per-angle limits as the single-note overload,
        /// to the MyNote children in Children order.
        /// </summary>
        public void PutNoteInsideCanvas()
        {
            MyNote data = null;

            double actWidth = ActualWidth, actHeight = ActualHeight;

            if (((Application.Current.MainWindow as mainWindow)).allControls != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {                
                int activeImageCnt = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.slsooejgoemg;

                actWidth = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[activeImageCnt].RenderSize.Width;
                actHeight = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.igosooerweoowg[activeImageCnt].RenderSize.Height;         
            }

            if (actWidth <= 0 || actHeight <= 0 || actWidth.Equals(Double.NaN) || actHeight.Equals(Double.NaN)) return;
                        
            double imageAngle = 0;

            if (Application.Current.MainWindow is mainWindow
                && (Application.Current.MainWindow as mainWindow).allControls != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null
                && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                imageAngle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
            }

            imageAngle = (imageAngle + 360) % 360;

            for (int i = 0; i < Children.Count; i++)
            {                
                // data keeps the last MyNote seen, so a non-note child reuses the previous note.
                if (Children[i] is MyNote) data = Children[i] as MyNote;

                if (data == null) return;
                {
                    double myNoteLeft = GetLeft(data);
                    double myNoteTop = GetTop(data);

                    // Left and Top are not checked for NaN first; NaN fails every comparison, so
                    // such a note reaches the final check unchanged.
                    Rect newRect = CalculateDragElementRect(data, myNoteLeft, myNoteTop);

                    if (imageAngle == 0)
                    {
                        if (newRect.Left < 0)
                            myNoteLeft = 0; //정렬
                        else if (newRect.Right > actWidth)
                            myNoteLeft = actWidth - newRect.Width; //정렬

                        if (newRect.Top < 0) // 정렬
                            myNoteTop = 0;
                        else if (newRect.Bottom > actHeight)
                            myNoteTop = actHeight - newRect.Height; //정렬
                    }
                    else if (imageAngle == 90)
                    {
                        if (newRect.Left < 0)
                            myNoteLeft = 0; //정렬
                        else if (newRect.Right > actWidth)
                            myNoteLeft = actWidth - newRect.Width; //정렬

                        if (newRect.Top < newRect.Width) // 정렬
                            myNoteTop = newRect.Width;
                        else if (newRect.Top > actHeight)
                            myNoteTop = actHeight; //정렬
                    }
                    else if (imageAngle == 180)
                    {
                        if (newRect.Left < newRect.Width)
                            myNoteLeft = newRect.Width; //정렬
                        else if (newRect.Left > actWidth)
                            myNoteLeft = actWidth; //정렬

                        if (newRect.Top < newRect.Height) // 정렬
                            myNoteTop = newRect.Height;
                        else if (newRect.Top > actHeight)
                            myNoteTop = actHeight; //정렬
                    }
                    else if (imageAngle == 270)
                    {
                        if (newRect.Left < newRect.Height)
                            myNoteLeft = newRect.Height; //정렬
                        else if (newRect.Left > actWidth)
                            myNoteLeft = actWidth; //정렬

                        if (newRect.Top < 0) // 정렬
                            myNoteTop = 0;
                        else if (newRect.Bottom > actHeight)
                            myNoteTop = actHeight - newRect.Width; //정렬
                    }

                    if (myNoteLeft < 0 || myNoteTop < 0 || myNoteTop.Equals(Double.NaN) || myNoteLeft.Equals(Double.NaN)) return;

                    SetLeft(data, myNoteLeft);
                    SetTop(data, myNoteTop);
                }
            }
        }

        /// <summary>
        /// PreviewMouseUp fires for any button, so releasing any button ends the drag.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            // ElementBeingDragged is set by the press alone, so a click with no movement also
            // reaches this reporting.
            if (ElementBeingDragged != null)
            {
                // Read after the last accepted move; offsets held in Right or Bottom read NaN
                // here.
                double left = GetLeft(ElementBeingDragged), top = GetTop(ElementBeingDragged);

                if (Application.Current.MainWindow is mainWindow
                    && (Application.Current.MainWindow as mainWindow).allControls != null
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    // The page returned by sdfjkj3299dsfjijdsikfj3924823df32423(true) gets
                    // sdf3242dsfsds() when its dsfsdfds34324dfds flag is false and becomes
                    // CurrentPage if it is not already. MovedNoteItemForUndoRedo then gets the
                    // note, its Left/Top and the cursor position from the press, IsNoteInkDirty is
                    // set, and svsfmlerloewxcrne() runs.
                    dfsdfderew book = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;

                    if (book != null)
                    {
                        dfdsfds332 page = book.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                        if (page != null)
                        {
                            if (!page.dsfsdfds34324dfds) page.sdf3242dsfsds();

                            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage != page)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.CurrentPage = page;
                            }
                        }
                    }

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.MovedNoteItemForUndoRedo(ElementBeingDragged as MyNote, new Point(left, top), origCursorLocation);

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.IsNoteInkDirty = true;

                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.svsfmlerloewxcrne();
                }
            }

            // Cleared unconditionally, so further mouse moves do nothing until the next qualifying
            // press.
            ElementBeingDragged = null;
        }
        /// <summary>
        /// For a right or bottom anchor the offset is converted back to a left/top corner; e.g.
        /// ActualWidth 500, Right offset 40, button 23 wide gives Left 437.
        /// </summary>
        Rect CalculateDragElementRect(double newHorizOffset, double newVertOffset)
        {
            Size elementSize = (ElementBeingDragged as MyNote).toggleButton.RenderSize;

            double newLeft, newTop;

            if (modifyLeftOffset)
                newLeft = newHorizOffset;
            else
                newLeft = ActualWidth - newHorizOffset - elementSize.Width;

            if (modifyTopOffset)
                newTop = newVertOffset;
            else
                newTop = ActualHeight - newVertOffset - elementSize.Height;

            return new Rect(new Point(newLeft, newTop), elementSize);
        }

        /// <summary>
        /// Offsets are taken as Left and Top as given, and a zero button side becomes 23 so an
        /// unmeasured note still has a size to clamp with.
        /// </summary>
        Rect CalculateDragElementRect(MyNote myNote, double newHorizOffset, double newVertOffset)
        {
            Size elementSize = myNote.toggleButton.RenderSize;

            if (elementSize.Width == 0) elementSize.Width = 23;
            if (elementSize.Height == 0) elementSize.Height = 23;

            double newLeft, newTop;

            newLeft = newHorizOffset;
            newTop = newVertOffset;

            return new Rect(new Point(newLeft, newTop), elementSize);
        }

        /// <summary>
        /// Prefers side1; side2 is used only when side1 is NaN, and when both are NaN the result is
        /// 0 with side1 still chosen as the anchor.
        /// </summary>
        static double ResolveOffset(double side1, double side2, out bool useSide1)
        {
            useSide1 = true;
            double result;
            if (double.IsNaN(side1))
            {
                if (double.IsNaN(side2))
                    result = 0;
                else
                {
                    result = side2;
                    useSide1 = false;
                }
            }

            else
                result = side1;

            return result;
        }
    }
}
