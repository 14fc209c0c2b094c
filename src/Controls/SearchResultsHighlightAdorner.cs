using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;

namespace SyleVia.Controls
{
    /// <summary>
    /// Adorner that shades each search hit from mhl over the NoteTextBox in translucent blue.
    /// Registering itself on the text box and hiding on any click lets the shading be dismissed by
    /// the user.
    /// </summary>
    public class SearchResultsHighlightAdorner : Adorner
    {
        private NoteTextBox _noteTextBox;
        private AdornerLayer adornerLayer;
        public GeometryGroup HighlightGeometry = new GeometryGroup();
        public MyHighlight mhl;

        public SearchResultsHighlightAdorner(NoteTextBox editor, AdornerLayer adornerLayer)
            : base(editor)
        {
            this.adornerLayer = adornerLayer;
            _noteTextBox = editor;
            _noteTextBox.HighlightAdorner = this;
            // Preview fires before the adorned text box sees the click, so the shading is gone by
            // the time the caret moves.
            this.PreviewMouseDown += new MouseButtonEventHandler(SelectionHighlightAdorner_PreviewMouseDown);
        }

        void SelectionHighlightAdorner_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            HideHighlightAdorner();
        }

        public void HideHighlightAdorner()
        {
            HighlightGeometry.Children.Clear(); // clear all the rectangles
            this.Visibility = Visibility.Hidden;
            // Turning off hit testing lets later clicks reach the text box instead of being caught
            // by the invisible adorner.
            this.IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {

            if (HighlightGeometry.Children.Count > 0 && !_noteTextBox.ShouldSuppressSelectionHighlightAdorner)
            {
                // clip the highlight so it can't overflow textbox borders
                drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, _noteTextBox.ActualWidth, _noteTextBox.ActualHeight)));

                // make the transparency of the higtlight same as the one of the default TextBox SelectionBrush
                drawingContext.PushOpacity(0.2);

                drawingContext.DrawGeometry(Brushes.Blue, null, HighlightGeometry);
                drawingContext.Pop(); // opacity
                drawingContext.Pop(); // clip
            }

            // The geometry is rebuilt from mhl on every render, so anything added from outside is
            // drawn once by the block above and then discarded.
            HighlightGeometry = new GeometryGroup(); // reset the geometry for next rendering pass

            if (!_noteTextBox.ShouldSuppressSelectionHighlightAdorner)
            {

                // clip the highlight so it can't overflow textbox borders
                drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, _noteTextBox.ActualWidth, _noteTextBox.ActualHeight)));

                if (mhl != null)
                {

                    for (int k = 0; k < mhl.hitTerms.Count; ++k)
                    {

                        int startIndex = mhl.hitTerms[k].startPos;
                        // endPos is treated as inclusive, so one is added to reach the character
                        // after the hit; clamping to Text.Length keeps a hit ending at the last
                        // character from indexing past the text.
                        int endIndex = Math.Min(_noteTextBox.Text.Length, mhl.hitTerms[k].endPos + 1);

                        Rect startRect = _noteTextBox.GetRectFromCharacterIndex(startIndex);
                        Rect endRect = _noteTextBox.GetRectFromCharacterIndex(endIndex);

                        // start and end are on the same line
                        if (Math.Abs(startRect.Top - endRect.Top) < 0.1)
                        {
                            HighlightGeometry.Children.Add(new RectangleGeometry(new Rect(startRect.TopLeft, endRect.BottomRight)));
                        }
                        // start and end are on different lines -> we draw one rectangle for each line
                        else
                        {
                            int firstVisibleLine = _noteTextBox.GetFirstVisibleLineIndex();
                            int lastVisibleLine = _noteTextBox.GetLastVisibleLineIndex();

                            // the start of text selection is not visible => start the first line
                            if (_noteTextBox.GetLineIndexFromCharacterIndex(startIndex) < firstVisibleLine)
                            {
                                startIndex = _noteTextBox.GetCharacterIndexFromLineIndex(firstVisibleLine - 1);
                                startRect = _noteTextBox.GetRectFromCharacterIndex(startIndex);
                            }

                            // the end of text selection is not visible => end the last line
                            if (_noteTextBox.GetLineIndexFromCharacterIndex(endIndex) > lastVisibleLine)
                            {
                                endIndex = _noteTextBox.GetCharacterIndexFromLineIndex(lastVisibleLine + 1);
                                endRect = _noteTextBox.GetRectFromCharacterIndex(endIndex);
                            }

                            double lineHeight = startRect.Height;
                            // Line count comes from the vertical distance over one line height,
                            // e.g. tops at 0 and 48 with height 16 give 3, so the loop below runs
                            // 4 times, one box per line.
                            int numberOfLines = (int)Math.Round((endRect.Top - startRect.Top) / lineHeight);

                            double left = startRect.Left;
                            double top = startRect.Top;
                            int lastEnd = startIndex;
                            // iterate throw all the lines
                            for (int i = 0; i <= numberOfLines; ++i)
                            {
                                // calculate the visible part of the selection and create a rectangle for the line
                                int lineIndex = _noteTextBox.GetLineIndexFromCharacterIndex(lastEnd);
                                int lineStart = _noteTextBox.GetCharacterIndexFromLineIndex(lineIndex);
                                int lineLength = _noteTextBox.GetLineLength(lineIndex);

                                // Last character of this line; clamped to endIndex so the final
                                // line stops at the hit's end rather than the line's end.
                                int lineEnd = lineStart + lineLength - 1;
                                // if end of the text selection is at least partially visible
                                if (lineEnd > endIndex) lineEnd = endIndex;
                                Rect lineEndRect = _noteTextBox.GetRectFromCharacterIndex(lineEnd);
                                double width = lineEndRect.Right - left;
                                // An empty or blank line would give no visible box, so a minimum
                                // width of 5 keeps every spanned line marked.
                                if (Math.Round(width) <= 0)
                                {
                                    width = 5;
                                }
                                HighlightGeometry.Children.Add(new RectangleGeometry(new Rect(left, top, width, lineHeight)));

                                // move the point to the next line
                                lastEnd = lineStart + lineLength;
                                Rect lastEndRect = _noteTextBox.GetRectFromCharacterIndex(lastEnd);
                                left = lastEndRect.Left;
                                top = lastEndRect.Top;
                            }

                        }


                    }
                }

                drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, _noteTextBox.ActualWidth, _noteTextBox.ActualHeight)));

                // make the transparency of the higtlight same as the one of the default TextBox SelectionBrush
                drawingContext.PushOpacity(0.2);

                drawingContext.DrawGeometry(Brushes.Blue, null, HighlightGeometry);
                HighlightGeometry = new GeometryGroup();



            }
        }

        //So that you can remove the HighlightAdorner externally
        public void Detach()
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(this);
            }
        }

    }
}
