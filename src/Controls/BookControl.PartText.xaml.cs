/*
 * Turns a mouse drag over the book canvas into translucent blue highlight rectangles on
 * TextSelectCanvas and, when the mouse is released, into the selected text. ReDrawPartText reads
 * page and line geometry from leiBook after calling FillVisualTextLinePos. It keeps the page under
 * the start point plus pages that share no vertical band with another page, orders them top to
 * bottom, and flattens their lines into one indexed list. Lines hit by the drag rectangle are then
 * walked item by item: items fully inside the span are highlighted whole, and an item holding a
 * drag end is split per character using CharacterWidthList. leiBook.VisualPageTextLinePositions is
 * cleared and rebuilt on each call that passes the guards, so later readers see only the lines of
 * the pages kept here.
 */
using SyleVia.BookData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    //主控件。
    public partial class BookControl : UserControl, IDisposable
    {
        //局部更新。
        public StringBuilder ReDrawPartText(Point startPoint, Point endPoint, bool IsMouseUp)
        {
            // While there is no book or page list, while leiBook reports HandlingPage or Drawing,
            // or while IsSelecting is false, the method returns null before touching the canvas,
            // so the highlights from the previous call stay visible.
            if (leiBook == null || leiBook.Pages == null || leiBook.HandlingPage || leiBook.Drawing ||
                !leiBook.IsSelecting)
                return null;
            // A canvas with zero width or height has no usable size for the line-position pass
            // below, so the method stops here rather than compute geometry against an empty area.
            if (TextSelectCanvas.ActualHeight == 0 || TextSelectCanvas.ActualWidth == 0)
                return null;
            // The canvas height and width are passed in so that the VisualPageTextInfos read next
            // are filled against the current canvas size; the -1 is passed as it stands.
            leiBook.FillVisualTextLinePos(-1, TextSelectCanvas.ActualHeight, TextSelectCanvas.ActualWidth);
            // With no visible page info there is nothing to hit-test, and IntersectsPageInfos[0]
            // further down would have nothing to read.
            if (leiBook.VisualPageTextInfos.Count == 0)
                return null;
            // Characters, words, spaces and newlines are appended here only when IsMouseUp is
            // true; during a drag the builder stays empty and is discarded.
            var resultStr = new StringBuilder();
            // Rect(Point, Point) normalizes its corners, so the drag direction does not matter.
            // For example, start (200,300) and end (100,150) both give X 100, Y 150, Width 100,
            // Height 150.
            Rect selectRect = new Rect(new Point(startPoint.X, startPoint.Y), new Point(endPoint.X, endPoint.Y));
            AsPageTextInfo startPage = null;
            List<AsPageTextInfo> IntersectsPageInfos = new List<AsPageTextInfo>();
            // One pass does two jobs: it remembers the page containing startPoint, where the last
            // match wins if pages overlap, and it collects every page touching the selection.
            // IntersectsWith counts shared edges, and startPoint is a corner of selectRect, so any
            // page containing startPoint is also added to the list.
            for (int i = 0; i < leiBook.VisualPageTextInfos.Count; i++)
            {
                if (leiBook.VisualPageTextInfos[i].PageRealRect.Contains(startPoint))
                    startPage = leiBook.VisualPageTextInfos[i];
                if (leiBook.VisualPageTextInfos[i].PageRealRect.IntersectsWith(selectRect) ||
                    leiBook.VisualPageTextInfos[i].PageRealRect.Contains(selectRect) ||
                    selectRect.Contains(leiBook.VisualPageTextInfos[i].PageRealRect))
                {
                    if (!IntersectsPageInfos.Contains(leiBook.VisualPageTextInfos[i]))
                        IntersectsPageInfos.Add(leiBook.VisualPageTextInfos[i]);
                }
            }
            // The drag began outside every page, for example in the gap between pages, so the
            // intersecting page closest to startPoint becomes the start page.
            if (startPage == null && IntersectsPageInfos.Count > 0)
            {
                double minD = double.MaxValue;
                for (int i = 0; i < IntersectsPageInfos.Count; i++)
                {
                    double d = double.MaxValue;
                    // The distance is measured per axis, not diagonally: d is the smallest of the
                    // X gaps to the left and right edges and the Y gaps to the top and bottom
                    // edges. For startPoint (50,300), a page with Left 60, Right 500, Top 0 and
                    // Bottom 800 gives min(10, 450, 300, 500) = 10. That page then wins over
                    // another whose nearest edge is 350 away.
                    d = Math.Min(Math.Abs(startPoint.X - IntersectsPageInfos[i].PageRealRect.Left), d);
                    d = Math.Min(Math.Abs(startPoint.X - IntersectsPageInfos[i].PageRealRect.Right), d);
                    d = Math.Min(Math.Abs(startPoint.Y - IntersectsPageInfos[i].PageRealRect.Top), d);
                    d = Math.Min(Math.Abs(startPoint.Y - IntersectsPageInfos[i].PageRealRect.Bottom), d);
                    if (d < minD)
                    {
                        minD = d;
                        startPage = IntersectsPageInfos[i];
                    }
                }
            }
            // With no start page or no touched page, nothing can be highlighted. The method
            // returns null, and the canvas keeps its old children.
            if (startPage == null || IntersectsPageInfos.Count == 0)
                return null;
            // notStartPage serves as a scratch list of pages to drop from IntersectsPageInfos. It
            // is filled and applied twice, and cleared in between.
            List<AsPageTextInfo> notStartPage = new List<AsPageTextInfo>();
            for (int i = 0; i < IntersectsPageInfos.Count; i++)
            {
                if (!IntersectsPageInfos[i].PageRealRect.IntersectsWith(selectRect) && !IntersectsPageInfos[i].PageRealRect.Contains(selectRect) &&
                    !selectRect.Contains(IntersectsPageInfos[i].PageRealRect) && IntersectsPageInfos[i] != startPage)
                {
                    if (IntersectsPageInfos[i].PageRealRect.Left > startPage.PageRealRect.Right ||
                        IntersectsPageInfos[i].PageRealRect.Right < startPage.PageRealRect.Left)
                    {
                        if (!notStartPage.Contains(IntersectsPageInfos[i]))
                            notStartPage.Add(IntersectsPageInfos[i]);
                    }
                }
            }
            for (int i = 0; i < notStartPage.Count; i++)
                IntersectsPageInfos.Remove(notStartPage[i]);
            // Cleared so that the vertical-overlap pass below starts with an empty drop list.
            notStartPage.Clear();
            // Every page other than the start page is compared with every other such page. Any two
            // whose vertical ranges overlap are both dropped. For example, with the start page at
            // Top 0 and pages B (Top 0, Bottom 800) and C (Top 0, Bottom 800) beside it, B and C
            // overlap each other and are removed, while the start page stays. Pages stacked with
            // clear gaps survive.
            for (int i = 0; i < IntersectsPageInfos.Count; i++)
            {
                for (int j = 0; j < IntersectsPageInfos.Count; j++)
                {
                    if (IntersectsPageInfos[i] != startPage && IntersectsPageInfos[j] != startPage && IntersectsPageInfos[i] != IntersectsPageInfos[j])
                    {
                        // The four tests cover i's top inside j, i's bottom inside j, j's top
                        // inside i, and j's bottom inside i. Together they catch any vertical
                        // overlap, including ranges that only touch at an edge, such as i.Bottom
                        // equal to j.Top.
                        if (IntersectsPageInfos[i].PageRealRect.Top >= IntersectsPageInfos[j].PageRealRect.Top &&
                            IntersectsPageInfos[i].PageRealRect.Top <= IntersectsPageInfos[j].PageRealRect.Bottom)
                        {
                            if (!notStartPage.Contains(IntersectsPageInfos[i]))
                                notStartPage.Add(IntersectsPageInfos[i]);
                            if (!notStartPage.Contains(IntersectsPageInfos[j]))
                                notStartPage.Add(IntersectsPageInfos[j]);
                        }
                        else if (IntersectsPageInfos[i].PageRealRect.Bottom >= IntersectsPageInfos[j].PageRealRect.Top &&
                            IntersectsPageInfos[i].PageRealRect.Bottom <= IntersectsPageInfos[j].PageRealRect.Bottom)
                        {
                            if (!notStartPage.Contains(IntersectsPageInfos[i]))
                                notStartPage.Add(IntersectsPageInfos[i]);
                            if (!notStartPage.Contains(IntersectsPageInfos[j]))
                                notStartPage.Add(IntersectsPageInfos[j]);
                        }
                        else if (IntersectsPageInfos[j].PageRealRect.Top >= IntersectsPageInfos[i].PageRealRect.Top &&
                            IntersectsPageInfos[j].PageRealRect.Top <= IntersectsPageInfos[i].PageRealRect.Bottom)
                        {
                            if (!notStartPage.Contains(IntersectsPageInfos[i]))
                                notStartPage.Add(IntersectsPageInfos[i]);
                            if (!notStartPage.Contains(IntersectsPageInfos[j]))
                                notStartPage.Add(IntersectsPageInfos[j]);
                        }
                        else if (IntersectsPageInfos[j].PageRealRect.Bottom >= IntersectsPageInfos[i].PageRealRect.Top &&
                            IntersectsPageInfos[j].PageRealRect.Bottom <= IntersectsPageInfos[i].PageRealRect.Bottom)
                        {
                            if (!notStartPage.Contains(IntersectsPageInfos[i]))
                                notStartPage.Add(IntersectsPageInfos[i]);
                            if (!notStartPage.Contains(IntersectsPageInfos[j]))
                                notStartPage.Add(IntersectsPageInfos[j]);
                        }
                    }
                }
            }
            // The start page is never added to notStartPage and is always in IntersectsPageInfos,
            // so at least one entry remains for the sort below.
            for (int i = 0; i < notStartPage.Count; i++)
                IntersectsPageInfos.Remove(notStartPage[i]);
            // This is an insertion sort by PageRealRect.Top, ascending. Each page goes in before
            // the first page that has a strictly greater Top, so pages with equal tops keep the
            // order they had in IntersectsPageInfos. The start page does not have to end up first.
            List<AsPageTextInfo> sortPageInfos = new List<AsPageTextInfo>();
            sortPageInfos.Add(IntersectsPageInfos[0]);
            for (int i = 1; i < IntersectsPageInfos.Count; i++)
            {
                bool IsInsert = false;
                for (int j = 0; j < sortPageInfos.Count; j++)
                {
                    if (sortPageInfos[j].PageRealRect.Top > IntersectsPageInfos[i].PageRealRect.Top)
                    {
                        if (!sortPageInfos.Contains(IntersectsPageInfos[i]))
                            sortPageInfos.Insert(j, IntersectsPageInfos[i]);
                        IsInsert = true;
                        break;
                    }
                }
                if (!IsInsert)
                    if (!sortPageInfos.Contains(IntersectsPageInfos[i]))
                        sortPageInfos.Add(IntersectsPageInfos[i]);
            }
            // VisualLineRect and leiBook.VisualPageTextLinePositions are filled in step, so the
            // same index refers to the same line in both. The indices stored in selectIndex rely
            // on this pairing.
            List<Rect> VisualLineRect = new List<Rect>();
            List<int> selectIndex = new List<int>();
            // The shared line list is rebuilt from scratch so that its indices match only the
            // pages kept in this call.
            leiBook.VisualPageTextLinePositions.Clear();
            for (int i = 0; i < sortPageInfos.Count; i++)
            {
                for (int j = 0; j < sortPageInfos[i].VisualTextLineRealPos.Count; j++)
                {
                    leiBook.VisualPageTextLinePositions.Add(sortPageInfos[i].VisualTextLineRealPos[j]);
                    // Each hit-test band spans the full page width at the line's Y and height, so
                    // a line counts as hit whenever the drag rectangle crosses its height anywhere
                    // on the page. This assumes VisualTextLinesPos has at least as many entries as
                    // VisualTextLineRealPos for each page.
                    VisualLineRect.Add(new Rect(sortPageInfos[i].PageRealRect.Left, sortPageInfos[i].VisualTextLinesPos[j].Y,
                        sortPageInfos[i].PageRealRect.Width, sortPageInfos[i].VisualTextLinesPos[j].Height));
                }
            }
            // VisualLineRect is in page-then-line order, so selectIndex lists the hit lines from
            // top to bottom. The first and last entries are the lines where the drag's upper and
            // lower ends lie.
            for (int i = 0; i < VisualLineRect.Count; i++)
            {
                if (selectRect.IntersectsWith(VisualLineRect[i]))
                {
                    selectIndex.Add(i);
                }
            }
            // The old highlights are removed before any new ones are drawn, so each call shows
            // only the current selection. If none of the branches below matches, the canvas is
            // left empty.
            TextSelectCanvas.Children.Clear();
            // With exactly one line hit, direction is decided by X alone, with an 8-unit Y
            // tolerance. When the X values are equal, neither branch runs. When no line is hit, or
            // several lines are hit and the Y values are equal, none of the Y branches below runs
            // either, so only the cleared canvas results.
            if (selectIndex.Count == 1)
            {
                // This is a forward drag on one line. startY up to 8 below endY still counts, so
                // small vertical jitter does not cancel it; for example, startY 110 and endY 104
                // passes because 110 <= 112.
                if (startPoint.X < endPoint.X && (startPoint.Y <= endPoint.Y + 8))
                {
                    int iindex = selectIndex[0];
                    for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                    {//x向前选择。
                        // The corner reads treat p1 and p4 as the left corners, p2 and p3 as the
                        // right, p3 and p4 as the top, and p1 and p2 as the bottom. tlx, tly, brx
                        // and bry form the item's axis-aligned bounding box.
                        double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                        double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                        double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                        double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                        // An item lying wholly between the two X positions is highlighted as one
                        // block and contributes its whole Text followed by a space.
                        if (tlx >= startPoint.X && brx <= endPoint.X)
                        {
                            Rectangle rect = new Rectangle();
                            rect.Fill = Brushes.Blue;
                            rect.Opacity = 0.65;
                            // Padding of 2 is added on each side only when the edge is more than 2
                            // units from the canvas origin. Together with the Math.Max clamps,
                            // this keeps the highlight from starting at a negative canvas
                            // position.
                            double tmpy = 0;
                            if (tly - 2 > 0)
                                tmpy = 2;
                            double tmpx = 0;
                            if (tlx - 2 > 0)
                                tmpx = 2;
                            rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                            rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                            rect.RadiusX = 1;
                            rect.RadiusY = 1;
                            Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                            Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                            TextSelectCanvas.Children.Add(rect);
                            if (IsMouseUp)
                                resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                        }
                        else if (tlx <= startPoint.X && brx >= startPoint.X)
                        {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                            // The item straddles startPoint.X, which also covers an item
                            // containing both drag ends. xx walks the character left edges from
                            // tlx, adding each absolute width, so the characters are assumed to
                            // sit side by side with no gaps.
                            double xx = tlx;
                            for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                            {
                                // A character is taken if a third of its width reaches startX and
                                // its right edge is within endX. With tlx 100, widths of 10 and
                                // startX 115, character 1 (110 to 120) gives 113.3, below 115, so
                                // it is skipped. Character 2 gives 123.3, so it is taken if its
                                // right edge, 130, is not past endX.
                                if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) / 3 >= startPoint.X &&
                            xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) <= endPoint.X)
                                {
                                    Rectangle rect = new Rectangle();
                                    rect.Fill = Brushes.Blue;
                                    rect.Opacity = 0.65;
                                    double tmpy = 0;
                                    if (tly - 2 > 0)
                                        tmpy = 2;
                                    double tmpx = 0;
                                    if (tlx - 1 > 0)
                                        tmpx = 1;
                                    rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                    rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                    rect.RadiusX = 1;
                                    rect.RadiusY = 1;
                                    Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                    Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                    TextSelectCanvas.Children.Add(rect);
                                    if (IsMouseUp)
                                        resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                }
                                // xx advances for every character, selected or not, so later
                                // characters keep the correct left edge.
                                xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                            }
                            if (IsMouseUp)
                                resultStr.Append(" ");
                        }
                        else if (tlx <= endPoint.X && brx >= endPoint.X)
                        {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                            // The item straddles only the end X. A character is taken if two
                            // thirds of its width lie left of endX. With tlx 100, widths of 10 and
                            // endX 117, character 0 gives 106.7 and character 1 gives 116.7, so
                            // both are taken, while character 2 gives 126.7 and is not.
                            double xx = tlx;
                            for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                            {
                                if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) * 2 / 3
                                    <= endPoint.X)
                                {
                                    Rectangle rect = new Rectangle();
                                    rect.Fill = Brushes.Blue;
                                    rect.Opacity = 0.65;
                                    double tmpy = 0;
                                    if (tly - 2 > 0)
                                        tmpy = 2;
                                    double tmpx = 0;
                                    if (tlx - 1 > 0)
                                        tmpx = 1;
                                    rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                    rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                    rect.RadiusX = 1;
                                    rect.RadiusY = 1;
                                    Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                    Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                    TextSelectCanvas.Children.Add(rect);
                                    if (IsMouseUp)
                                        resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                }
                                xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                            }
                            if (IsMouseUp)
                                resultStr.Append(" ");
                        }
                    }
                }
                else if (startPoint.X > endPoint.X && (startPoint.Y > endPoint.Y - 8))
                {
                    // This is a leftward drag on one line: startX is greater than endX, and startY
                    // is more than 8 above endY or lower. Here startPoint is the right-hand end of
                    // the span and endPoint the left-hand end.
                    int iindex = selectIndex[0];
                    for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                    {//x向后选择。
                        double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                        double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                           leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                        double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                        double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                        // An item lying between endX on the left and startX on the right is
                        // highlighted and collected whole.
                        if (brx <= startPoint.X && tlx >= endPoint.X)
                        {
                            Rectangle rect = new Rectangle();
                            rect.Fill = Brushes.Blue;
                            rect.Opacity = 0.65;
                            double tmpy = 0;
                            if (tly - 2 > 0)
                                tmpy = 2;
                            double tmpx = 0;
                            if (tlx - 2 > 0)
                                tmpx = 2;
                            rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                            rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                            rect.RadiusX = 1;
                            rect.RadiusY = 1;
                            Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                            Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                            TextSelectCanvas.Children.Add(rect);
                            if (IsMouseUp)
                                resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                        }
                        else if (tlx <= startPoint.X && brx >= startPoint.X)
                        {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                            // The item straddles the start X, which is now the right end of the
                            // span. A character is taken if two thirds of it lies left of startX
                            // and its left edge is at or right of endX. Characters are still
                            // emitted left to right, so the collected text reads in normal order.
                            double xx = tlx;
                            for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                            {
                                if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) * 2 / 3 <= startPoint.X &&
                            (xx >= endPoint.X))
                                {
                                    Rectangle rect = new Rectangle();
                                    rect.Fill = Brushes.Blue;
                                    rect.Opacity = 0.65;
                                    double tmpy = 0;
                                    if (tly - 2 > 0)
                                        tmpy = 2;
                                    double tmpx = 0;
                                    if (tlx - 1 > 0)
                                        tmpx = 1;
                                    rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                    rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                    rect.RadiusX = 1;
                                    rect.RadiusY = 1;
                                    Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                    Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                    TextSelectCanvas.Children.Add(rect);
                                    if (IsMouseUp)
                                        resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                }
                                xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                            }
                            if (IsMouseUp)
                                resultStr.Append(" ");
                        }
                        else if (tlx <= endPoint.X && brx >= endPoint.X)
                        {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                            double xx = tlx;
                            for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                            {
                                // The item straddles only the end X, which is the left end here. A
                                // character is taken if a third of its width reaches endX. With
                                // tlx 100, widths of 10 and endX 115, character 1 gives 113.3 and
                                // is skipped, while character 2 gives 123.3 and is taken.
                                if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) / 3
                                    >= endPoint.X)
                                {
                                    Rectangle rect = new Rectangle();
                                    rect.Fill = Brushes.Blue;
                                    rect.Opacity = 0.65;
                                    double tmpy = 0;
                                    if (tly - 2 > 0)
                                        tmpy = 2;
                                    double tmpx = 0;
                                    if (tlx - 1 > 0)
                                        tmpx = 1;
                                    rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                    rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                    rect.RadiusX = 1;
                                    rect.RadiusY = 1;
                                    Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                    Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                    TextSelectCanvas.Children.Add(rect);
                                    if (IsMouseUp)
                                        resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                }
                                xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                            }
                            if (IsMouseUp)
                                resultStr.Append(" ");
                        }
                    }
                }
                // The single selected line ends with a newline in the returned text.
                if (IsMouseUp)
                    resultStr.AppendLine();
            }
            else if (startPoint.Y < endPoint.Y)
            {
                // A downward drag across several lines: the first hit line holds startPoint, the
                // last holds endPoint, and the lines between are taken whole.
                for (int i = 0; i < selectIndex.Count; i++)
                {
                    int iindex = selectIndex[i];
                    if (i == 0)
                    {//x向前选择。
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            // On the first line, every item starting at or right of startX runs to
                            // the end of the line, so it is taken whole.
                            if (tlx >= startPoint.X)
                            {
                                Rectangle rect = new Rectangle();
                                rect.Fill = Brushes.Blue;
                                rect.Opacity = 0.65;
                                double tmpy = 0;
                                if (tly - 2 > 0)
                                    tmpy = 2;
                                double tmpx = 0;
                                if (tlx - 2 > 0)
                                    tmpx = 2;
                                rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                                rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                rect.RadiusX = 1;
                                rect.RadiusY = 1;
                                Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                                Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                TextSelectCanvas.Children.Add(rect);
                                if (IsMouseUp)
                                    resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                            }
                            else if (tlx <= startPoint.X && brx >= startPoint.X)
                            {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                                // The item under startX is split per character using the one-third
                                // rule. No endX check applies here, because the selection
                                // continues onto later lines.
                                double xx = tlx;
                                for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                                {
                                    if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) / 3 >= startPoint.X)
                                    {
                                        Rectangle rect = new Rectangle();
                                        rect.Fill = Brushes.Blue;
                                        rect.Opacity = 0.65;
                                        double tmpy = 0;
                                        if (tly - 2 > 0)
                                            tmpy = 2;
                                        double tmpx = 0;
                                        if (tlx - 1 > 0)
                                            tmpx = 1;
                                        rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                        rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                        rect.RadiusX = 1;
                                        rect.RadiusY = 1;
                                        Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                        Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                        TextSelectCanvas.Children.Add(rect);
                                        if (IsMouseUp)
                                            resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                    }
                                    xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                                }
                                if (IsMouseUp)
                                    resultStr.Append(" ");
                            }
                        }
                    }
                    else if (selectIndex.Count > 1 && i == selectIndex.Count - 1)
                    {//向后选择到此为止。
                        // On the last line, every item ending at or left of endX is taken whole.
                        // Items further right are left out.
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            if (brx <= endPoint.X)
                            {
                                Rectangle rect = new Rectangle();
                                rect.Fill = Brushes.Blue;
                                rect.Opacity = 0.65;
                                rect.RadiusX = 1;
                                rect.RadiusY = 1;
                                double tmpy = 0;
                                if (tly - 2 > 0)
                                    tmpy = 2;
                                double tmpx = 0;
                                if (tlx - 2 > 0)
                                    tmpx = 2;
                                rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                                rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                rect.RadiusX = 1;
                                rect.RadiusY = 1;
                                Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                                Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                TextSelectCanvas.Children.Add(rect);
                                if (IsMouseUp)
                                    resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                            }
                            else if (tlx <= endPoint.X && brx >= endPoint.X)
                            {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                                // The item under endX is split per character using the two-thirds
                                // rule. Characters are kept only if their left edge plus two
                                // thirds of their width is at or before endX.
                                double xx = tlx;
                                for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                                {
                                    if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) * 2 / 3
                                        <= endPoint.X)
                                    {
                                        Rectangle rect = new Rectangle();
                                        rect.Fill = Brushes.Blue;
                                        rect.Opacity = 0.65;
                                        double tmpy = 0;
                                        if (tly - 2 > 0)
                                            tmpy = 2;
                                        double tmpx = 0;
                                        if (tlx - 1 > 0)
                                            tmpx = 1;
                                        rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                        rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                        rect.RadiusX = 1;
                                        rect.RadiusY = 1;
                                        Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                        Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                        TextSelectCanvas.Children.Add(rect);
                                        if (IsMouseUp)
                                            resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                    }
                                    xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                                }
                                if (IsMouseUp)
                                    resultStr.Append(" ");
                            }
                        }
                    }
                    else
                    {//整行选择。
                        // Lines strictly between the first and last hit lines are highlighted item
                        // by item with no X test.
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            Rectangle rect = new Rectangle();
                            rect.Fill = Brushes.Blue;
                            rect.Opacity = 0.65;
                            double tmpy = 0;
                            if (tly - 2 > 0)
                                tmpy = 2;
                            double tmpx = 0;
                            if (tlx - 2 > 0)
                                tmpx = 2;
                            rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                            rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                            rect.RadiusX = 1;
                            rect.RadiusY = 1;
                            Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                            Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                            TextSelectCanvas.Children.Add(rect);
                            if (IsMouseUp)
                                resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                        }
                    }
                    // Each line in a multi-line selection ends with a newline, so the returned
                    // text keeps the line breaks of the page.
                    if (IsMouseUp)
                        resultStr.AppendLine();
                }
            }
            else if (startPoint.Y > endPoint.Y)
            {
                // An upward drag across several lines. selectIndex still runs from top to bottom,
                // so the first line now holds endPoint and the last holds startPoint, and the text
                // is collected top to bottom either way.
                for (int i = 0; i < selectIndex.Count; i++)
                {
                    int iindex = selectIndex[i];
                    if (i == 0)
                    {//x向前选择。
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            // On the topmost line, the selection runs from endX to the end of the
                            // line. Every item starting at or right of endX is taken whole.
                            if (tlx >= endPoint.X)
                            {
                                Rectangle rect = new Rectangle();
                                rect.Fill = Brushes.Blue;
                                rect.Opacity = 0.65;
                                double tmpy = 0;
                                if (tly - 2 > 0)
                                    tmpy = 2;
                                double tmpx = 0;
                                if (tlx - 2 > 0)
                                    tmpx = 2;
                                rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                                rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                rect.RadiusX = 1;
                                rect.RadiusY = 1;
                                Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                                Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                TextSelectCanvas.Children.Add(rect);
                                if (IsMouseUp)
                                    resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                            }
                            else if (tlx <= endPoint.X && brx >= endPoint.X)
                            {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                                // The item under endX on the top line is split per character using
                                // the one-third rule against endX.
                                double xx = tlx;
                                for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                                {
                                    if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) / 3 >= endPoint.X)
                                    {
                                        Rectangle rect = new Rectangle();
                                        rect.Fill = Brushes.Blue;
                                        rect.Opacity = 0.65;
                                        double tmpy = 0;
                                        if (tly - 2 > 0)
                                            tmpy = 2;
                                        double tmpx = 0;
                                        if (tlx - 1 > 0)
                                            tmpx = 1;
                                        rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                        rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                        rect.RadiusX = 1;
                                        rect.RadiusY = 1;
                                        Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                        Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                        TextSelectCanvas.Children.Add(rect);
                                        if (IsMouseUp)
                                            resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                    }
                                    xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                                }
                                if (IsMouseUp)
                                    resultStr.Append(" ");
                            }
                        }
                    }
                    else if (selectIndex.Count > 1 && i == selectIndex.Count - 1)
                    {//向后选择到此为止。
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            // On the bottom line, the selection runs from the line start to
                            // startX. Items ending at or left of startX are taken whole.
                            if (brx <= startPoint.X)
                            {
                                Rectangle rect = new Rectangle();
                                rect.Fill = Brushes.Blue;
                                rect.Opacity = 0.65;
                                double tmpy = 0;
                                if (tly - 2 > 0)
                                    tmpy = 2;
                                double tmpx = 0;
                                if (tlx - 2 > 0)
                                    tmpx = 2;
                                rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                                rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                rect.RadiusX = 1;
                                rect.RadiusY = 1;
                                Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                                Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                TextSelectCanvas.Children.Add(rect);
                                if (IsMouseUp)
                                    resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                            }
                            else if (tlx <= startPoint.X && brx >= startPoint.X)
                            {//仅最后一个需要，从左往右循环，不然会出问题，尽量精确选择。
                                // The item under startX on the bottom line is split per character
                                // using the two-thirds rule against startX.
                                double xx = tlx;
                                for (int l = 0; l < leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList.Count; l++)
                                {
                                    if (xx + Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) * 2 / 3 <= startPoint.X)
                                    {
                                        Rectangle rect = new Rectangle();
                                        rect.Fill = Brushes.Blue;
                                        rect.Opacity = 0.65;
                                        double tmpy = 0;
                                        if (tly - 2 > 0)
                                            tmpy = 2;
                                        double tmpx = 0;
                                        if (tlx - 1 > 0)
                                            tmpx = 1;
                                        rect.Width = Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]) + 2 * tmpx;
                                        rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                                        rect.RadiusX = 1;
                                        rect.RadiusY = 1;
                                        Canvas.SetLeft(rect, Math.Max(0, xx - tmpx));
                                        Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                                        TextSelectCanvas.Children.Add(rect);
                                        if (IsMouseUp)
                                            resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text[l]);
                                    }
                                    xx += Math.Abs(leiBook.VisualPageTextLinePositions[iindex][j].CharacterWidthList[l]);
                                }
                                if (IsMouseUp)
                                    resultStr.Append(" ");
                            }
                        }
                    }
                    else
                    {//整行选择。
                        // The middle lines of an upward drag are taken whole, the same as in the
                        // downward case.
                        for (int j = 0; j < leiBook.VisualPageTextLinePositions[iindex].Count; j++)
                        {
                            double tlx = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p1.X,
                            leiBook.VisualPageTextLinePositions[iindex][j].p4.X);
                            double tly = Math.Min(leiBook.VisualPageTextLinePositions[iindex][j].p4.Y,
                            leiBook.VisualPageTextLinePositions[iindex][j].p3.Y);
                            double brx = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p2.X,
                                leiBook.VisualPageTextLinePositions[iindex][j].p3.X);
                            double bry = Math.Max(leiBook.VisualPageTextLinePositions[iindex][j].p1.Y,
                                leiBook.VisualPageTextLinePositions[iindex][j].p2.Y);
                            Rectangle rect = new Rectangle();
                            rect.Fill = Brushes.Blue;
                            rect.Opacity = 0.65;
                            double tmpy = 0;
                            if (tly - 2 > 0)
                                tmpy = 2;
                            double tmpx = 0;
                            if (tlx - 2 > 0)
                                tmpx = 2;
                            rect.Width = Math.Abs(brx - tlx) + 2 * tmpx;
                            rect.Height = Math.Abs(bry - tly) + 2 * tmpx;
                            rect.RadiusX = 1;
                            rect.RadiusY = 1;
                            Canvas.SetLeft(rect, Math.Max(0, tlx - tmpx));
                            Canvas.SetTop(rect, Math.Max(0, tly - tmpy));
                            TextSelectCanvas.Children.Add(rect);
                            if (IsMouseUp)
                                resultStr.Append(leiBook.VisualPageTextLinePositions[iindex][j].Text + " ");
                        }
                    }
                    // A newline follows each line, so the returned text keeps its line breaks.
                    if (IsMouseUp)
                        resultStr.AppendLine();
                }
            }
            // On mouse-up, the collected text is stored in selectedTextString as well as returned,
            // so it is still available after this call.
            if (IsMouseUp && resultStr != null)
                selectedTextString = resultStr.ToString();
            // Only a mouse-up returns the builder. During a drag, callers get null even though the
            // highlights were redrawn.
            if (IsMouseUp)
                return resultStr;
            return null;
        }
    }
}
