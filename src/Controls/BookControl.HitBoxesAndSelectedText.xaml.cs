/*
 * Draws search-hit highlights and drag-selection highlights on two canvases laid over a page's
 * text layout, and collects the selected text. dtrrererhdctret clears the last search marks,
 * matches each term location's token against its term, and for each match adds a blue word box, a
 * green-yellow bar across the block's width and a black frame, skipping near-duplicate rectangles.
 * usdfjerjewotxtrewrew checks the state of ew4r324dsfsd, finds the blocks and lines the drag
 * rectangle touches, and repaints TextSelectCanvas with boxes on touched tokens. Only on mouse up
 * does it build the text, store it in sdveretexte and return it. Both methods read the same block
 * list of ew4r324dsfsd.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SyleVia.BookData;
using System.Text;
using Lucene.Net.Search.Highlight;
using System.Windows.Shapes;

namespace SyleVia.Controls
{
    /// <summary>
    /// BookControl.xaml 的交互逻辑
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        #region 搜索结果高亮
        /// <summary>
        /// Each location addresses one token through BlockNum, LineNum and TokenNum in
        /// ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf, so the indexes must be valid for the
        /// current block list.
        /// </summary>
        private void dtrrererhdctret(List<TermLocString> termLocs)
        {
            #region  查重、排除
            //1、先去掉画布中的
            for (int i = SearchHighlightCanvas.Children.Count - 1; i >= 0; i--)//去掉上次的高亮
            {
                // Borders, tagged line bars and tagged word boxes from the previous call are
                // removed. Iterating backwards keeps RemoveAt from
                // shifting the indexes still to visit.
                if (SearchHighlightCanvas.Children[i] is Border)
                {
                    SearchHighlightCanvas.Children.RemoveAt(i);
                }
                else if(SearchHighlightCanvas.Children[i] is Rectangle
                    && (SearchHighlightCanvas.Children[i] as Rectangle).Tag != null
                    && ((SearchHighlightCanvas.Children[i] as Rectangle).Tag.ToString() == "linehighlighter"
                    || (SearchHighlightCanvas.Children[i] as Rectangle).Tag.ToString() == "wordhighlighter"))
                {
                    SearchHighlightCanvas.Children.RemoveAt(i);
                }
            }

            //2、查找相同项
            for (int i = 0; i < termLocs.Count; i++)
            {
                // A location with both counts at zero draws nothing.
                if (termLocs[i].FreqCount == 0 && termLocs[i].PerfectMatchCount == 0)
                {
                    continue;
                }
                //2.1、先判断内容是否一样
                string strCurrentTxt = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[termLocs[i].BlockNum].sdfasdf34234dfe3434df34[termLocs[i].LineNum][termLocs[i].TokenNum].Text;
                // For example, the token "Apple," becomes "apple". The comparison below is against
                // Term as stored and is case-sensitive, so a Term holding capitals never matches
                // exactly here.
                strCurrentTxt = strCurrentTxt.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                bool bIsSame = false;
                if (strCurrentTxt == termLocs[i].Term)
                {
                    bIsSame = true;
                }
                if (!bIsSame)
                {
                    // When there is no exact match, containment in either direction leads to a
                    // finer test that uses the trimmed, lowercased HitTerm instead of Term. That
                    // test only runs when the token text is longer than HitTerm; otherwise bIsSame
                    // stays false.
                    if (termLocs[i].Term.Contains(strCurrentTxt) || strCurrentTxt.Contains(termLocs[i].Term))
                    {
                        string strterm = termLocs[i].HitTerm.Trim().ToLower();
                        if (strCurrentTxt.Length > strterm.Length)
                        {
                            if (strCurrentTxt.Contains(strterm))
                            {
                                int index = strCurrentTxt.IndexOf(strterm);
                                // The hit counts only when it is preceded by punctuation or starts
                                // the token. For "(apple)" and "apple", the index is 1 and '(' is
                                // punctuation, so the test passes. For "pineapple", the index is 4
                                // and 'e' is not punctuation, so it fails.
                                if (index - 1 >= 0 && char.IsPunctuation(strCurrentTxt[index - 1]))
                                {
                                    bIsSame = true;
                                    //后面2条件:后面相等长度的字符串非-标点符号或者是字母或数字
                                    if (index + strterm.Length < strCurrentTxt.Length
                                        && (!char.IsPunctuation(strCurrentTxt[index + strterm.Length])
                                        || char.IsLetterOrDigit(strCurrentTxt[index + strterm.Length])))
                                    {
                                        bIsSame = false;
                                    }
                                }
                                else if (index == 0)
                                {
                                    bIsSame = true;
                                    // At the token's start the same trailing rule applies.
                                    // "apple-pie" matches because '-' is punctuation, while
                                    // "apples" fails on 's'.
                                    if (index + strterm.Length < strCurrentTxt.Length)
                                    {
                                        if (!char.IsPunctuation(strCurrentTxt[index + strterm.Length])
                                        || char.IsLetterOrDigit(strCurrentTxt[index + strterm.Length]))
                                        {
                                            bIsSame = false;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                if (bIsSame)
                {
                    PDFTextBlock tt = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[termLocs[i].BlockNum].sdfasdf34234dfe3434df34[termLocs[i].LineNum][termLocs[i].TokenNum];
                    // The token's box spans the smaller and larger of the point coordinates taken
                    // here, whatever their order in the token.
                    double X1 = Math.Min(tt.p1.X, tt.p4.X);
                    double Y1 = Math.Min(tt.p4.Y, tt.p3.Y);


                    double X2 = Math.Max(tt.p2.X, tt.p3.X);
                    double Y2 = Math.Max(tt.p1.Y, tt.p2.Y);

                    Rectangle rect = new System.Windows.Shapes.Rectangle();
                    rect.Fill = Brushes.Blue;

                    rect.Opacity = 0.75;//不透明区域
                    rect.Tag = "wordhighlighter";
                    // A 2-pixel pad is used only when the coordinate is above 2, so the padded box
                    // never starts left of or above zero.
                    double Y = 0;
                    if (Y1 - 2 > 0)
                    {
                        Y = 2;
                    }
                    double X = 0;
                    if (X1 - 2 > 0)
                    {
                        X = 2;
                    }
                    // The width gains the pad on both sides. For example, X1 10 and X2 40 give X
                    // 2, a width of 34 and a left of 8. With X1 at 1 the pad is 0 and the left
                    // stays 1.
                    rect.Width = Math.Abs(X2 - X1) + 2 * X;
                    rect.Height = Math.Abs(Y2 - Y1) + 2 * X;
                    rect.RadiusX = 1;
                    rect.RadiusY = 1;
                    Canvas.SetLeft(rect, Math.Max(0, X1 - X));
                    Canvas.SetTop(rect, Math.Max(0, Y1 - Y));
                    bool bIsHave = false;
                    // Any rectangle within 2 pixels in size and position is treated as a
                    // duplicate. This includes word boxes already added in this call, which
                    // keeps repeated hits from stacking identical boxes.
                    for (int j = 0; j < SearchHighlightCanvas.Children.Count; j++)
                    {
                        Rectangle rectObject = SearchHighlightCanvas.Children[j] as System.Windows.Shapes.Rectangle;
                        if (rectObject != null && Math.Abs(rectObject.Width - rect.Width) <= 2 && Math.Abs(rect.Height - rectObject.Height) <= 2
                            && Math.Abs(Canvas.GetLeft(rectObject) - Canvas.GetLeft(rect)) <= 2
                            && Math.Abs(Canvas.GetTop(rectObject) - Canvas.GetTop(rect)) <= 2)
                        {
                            bIsHave = true;
                            break;
                        }
                    }
                    if (!bIsHave)
                    {
                        SearchHighlightCanvas.Children.Add(rect);
                        // ZIndex 10000 lifts the word box above canvas children that keep the
                        // default ZIndex of 0, including the line bars added below.
                        Panel.SetZIndex(rect, 10000);
                    }

                    //标记行块
                    Rectangle rect2 = new System.Windows.Shapes.Rectangle();
                    rect2.Fill = Brushes.GreenYellow;

                    rect2.Opacity = 0.75;//不透明区域

                    rect2.Height = Math.Abs(Y2 - Y1) + 2 * X;
                    // The bar spans the whole block bounds in sdf32423dfsd32423sdfd horizontally
                    // and shares the word box's top and height.
                    rect2.Width = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[termLocs[i].BlockNum].sdf32423dfsd32423sdfd.Width;
                    rect2.RadiusX = 2;
                    rect2.RadiusY = 2;
                    rect2.Tag = "linehighlighter";
                    Canvas.SetLeft(rect2, ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[termLocs[i].BlockNum].sdf32423dfsd32423sdfd.Left);
                    Canvas.SetTop(rect2, Math.Max(0, Y1 - Y));
                    bIsHave = false;
                    // Several hits on one line yield one bar, because a later bar of the same size
                    // and position finds the earlier one and is dropped.
                    for (int j = 0; j < SearchHighlightCanvas.Children.Count; j++)
                    {
                        Rectangle rectObject = SearchHighlightCanvas.Children[j] as System.Windows.Shapes.Rectangle;
                        if (rectObject != null && Math.Abs(rectObject.Width - rect2.Width) <= 2 && Math.Abs(rect2.Height - rectObject.Height) <= 2
                            && Math.Abs(Canvas.GetLeft(rectObject) - Canvas.GetLeft(rect2)) <= 2
                            && Math.Abs(Canvas.GetTop(rectObject) - Canvas.GetTop(rect2)) <= 2)
                        {
                            bIsHave = true;
                            break;
                        }
                    }
                    if (!bIsHave)
                    {
                        // The frame is created only together with a new bar, so a line gets at
                        // most one frame per call.
                        SearchHighlightCanvas.Children.Add(rect2);
                        //标记块
                        Border bordermark = new Border();

                        bordermark.Background = Brushes.Transparent;
                        bordermark.BorderBrush = Brushes.Black;
                        bordermark.BorderThickness = new Thickness(3);
                        bordermark.Opacity = 1;
                        // A 3-pixel border on a box 6 pixels larger, shifted up and left by 3,
                        // draws the frame just outside the bar. When the bar's top is 0, the
                        // frame's top is -3.
                        bordermark.Height = rect2.Height + 6;
                        bordermark.Width = rect2.Width + 6;

                        Panel.SetZIndex(bordermark, 10000);
                        Canvas.SetLeft(bordermark, ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[termLocs[i].BlockNum].sdf32423dfsd32423sdfd.Left - 3);
                        Canvas.SetTop(bordermark, Math.Max(0, Y1 - Y) - 3);
                        SearchHighlightCanvas.Children.Add(bordermark);
                    }
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// 获得根据点击坐标计算得到的文本内容
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        public StringBuilder usdfjerjewotxtrewrew(System.Windows.Point startPoint, System.Windows.Point endPoint, bool IsMouseUp)
        {
            // The method returns null when ew4r324dsfsd or its gfhgf5645654fghgf is null, when
            // either of the first two flags is set, or when the third flag is clear.
            if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null
                || ew4r324dsfsd.dfg435fdgdf43 || ew4r324dsfsd.dgf43543fdgfdf ||
                      !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return null;
            }
            // A canvas with no laid-out size yet gives no selection.
            if (TextSelectCanvas.ActualHeight == 0 || TextSelectCanvas.ActualWidth == 0)
            {
                return null;
            }

            // This call receives -1 and the canvas size before the block list is read. The
            // emptiness check reads the list as that call leaves it.
            ew4r324dsfsd.sdfhjsu3429ui23ujdfij92rudsf(-1, TextSelectCanvas.ActualHeight, TextSelectCanvas.ActualWidth);
            if (ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf.Count == 0)
            {
                return null;
            }
            StringBuilder sbout = new StringBuilder();

            //拉框，
            Rect rectF;
            //左上角

            double StartX = startPoint.X;
            double EndX = endPoint.X;
            double StartY = startPoint.Y;
            double EndY = endPoint.Y;
            // WPF builds the smallest Rect holding both points, so a drag toward the upper left
            // gives the same box as one toward the lower right.
            rectF = new Rect(new System.Windows.Point(StartX, StartY),
                new System.Windows.Point(EndX, EndY));

            //确定包围框中包含的所有的行
            List<asdfji3j2ijijsdfiji234> lstRowT = new List<asdfji3j2ijijsdfiji234>();
            for (int i = 0; i < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf.Count; i++)
            {
                // A block is kept when its bounds and the drag box overlap or one holds the other.
                // WPF IntersectsWith counts touching edges, so a zero-size box from a plain click
                // still selects the block under it.
                if (rectF.Contains(ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[i].sdf32423dfsd32423sdfd)
                    || ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[i].sdf32423dfsd32423sdfd.IntersectsWith(rectF)
                || ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[i].sdf32423dfsd32423sdfd.Contains(rectF))
                {
                    if (!lstRowT.Contains(ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[i]))
                    {
                        lstRowT.Add(ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[i]);
                    }
                }
            }
            //行按Y轴上到下排序
            if (lstRowT.Count == 0)
            {
                return null;
            }

            //快速通过行块定位
            List<asdfji3j2ijijsdfiji234> lstSortedY = new List<asdfji3j2ijijsdfiji234>();
            // This is an insertion sort by block Top. A block goes before the first entry with a
            // strictly greater Top, so equal tops keep their input order. Tops 50, 10, 30 become
            // 10, 30, 50.
            lstSortedY.Add(lstRowT[0]);
            for (int i = 1; i < lstRowT.Count; i++)
            {
                bool bIsLocalAdd = false;
                for (int j = 0; j < lstSortedY.Count; j++)
                {
                    if (lstSortedY[j].sdf32423dfsd32423sdfd.Top > lstRowT[i].sdf32423dfsd32423sdfd.Top)
                    {
                        if (!lstSortedY.Contains(lstRowT[i]))
                        {
                            lstSortedY.Insert(j, lstRowT[i]);
                        }
                        bIsLocalAdd = true;
                        break;
                    }
                }
                if (!bIsLocalAdd)
                {
                    if (!lstSortedY.Contains(lstRowT[i]))
                    {
                        lstSortedY.Add(lstRowT[i]);
                    }
                }
            }


            List<Rect> lstRect = new List<Rect>();
            List<int> lstIndex = new List<int>();
            // Each line's tokens are appended in the same order as its Rect in lstRect, so an
            // index into lstRect addresses the matching tokens later. The block's
            // asdf32423432dsf32423df must hold an entry for every line.
            ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s.Clear();

            //遍历所有的行块中的起始Y轴高度
            for (int i = 0; i < lstSortedY.Count; i++)
            {
                for (int j = 0; j < lstSortedY[i].sdfasdf34234dfe3434df34.Count; j++)
                {
                    ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s.Add(lstSortedY[i].sdfasdf34234dfe3434df34[j]);
                    // A line's box takes the block's left and width with that line's own Y and
                    // height, so a line counts as touched anywhere across the block's width.
                    lstRect.Add(new Rect(lstSortedY[i].sdf32423dfsd32423sdfd.Left, lstSortedY[i].asdf32423432dsf32423df[j].Y, lstSortedY[i].sdf32423dfsd32423sdfd.Width, lstSortedY[i].asdf32423432dsf32423df[j].Height));
                }
            }

            //从Rect区域的行中找出意思内容
            for (int i = 0; i < lstRect.Count; i++)
            {
                // Line selection uses the same overlap-or-containment test as block selection.
                if (rectF.IntersectsWith(lstRect[i]) || rectF.Contains(lstRect[i]) || lstRect[i].Contains(rectF))//选择框，
                {
                    lstIndex.Add(i);
                }
            }

            // Every child of TextSelectCanvas is removed, so each call repaints the selection from
            // scratch while the mouse moves.
            TextSelectCanvas.Children.Clear();
            for (int i = 0; i < lstIndex.Count; i++)
            {
                int index = lstIndex[i];
                //遍历行,计分宽
                for (int j = 0; j < ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index].Count; j++)
                {
                    //设置位置
                    double X2 = Math.Min(ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p1.X, ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p4.X);
                    double Y2 = Math.Min(ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p4.Y, ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p3.Y);


                    double X3 = Math.Max(ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p2.X, ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p3.X);
                    double Y3 = Math.Max(ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p1.Y, ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].p2.Y);

                    Rect rT = new Rect(new System.Windows.Point(X2, Y2), new System.Windows.Point(X3, Y3));
                    // Each token must itself touch the drag box. With a box from X 100 to 200, a
                    // token spanning 250 to 300 on a touched line is neither boxed nor copied.
                    if (rectF.IntersectsWith(rT) || rectF.Contains(rT) || rT.Contains(rectF))//选择框，
                    {
                        Rectangle rect = new System.Windows.Shapes.Rectangle();
                        rect.Fill = Brushes.Blue;

                        // These are drawn at 0.65 opacity against 0.75 for search hits.
                        rect.Opacity = 0.65;//不透明区域
                        double Y = 0;
                        if (Y2 - 2 > 0)
                        {
                            Y = 2;
                        }
                        double X = 0;
                        if (X2 - 2 > 0)
                        {
                            X = 2;
                        }
                        rect.Width = Math.Abs(X3 - X2) + 2 * X;
                        rect.Height = Math.Abs(Y3 - Y2) + 2 * X;
                        rect.RadiusX = 1;
                        rect.RadiusY = 1;
                        Canvas.SetLeft(rect, Math.Max(0, X2 - X));
                        Canvas.SetTop(rect, Math.Max(0, Y2 - Y));
                        TextSelectCanvas.Children.Add(rect);

                        if (IsMouseUp)
                        {
                            // Tokens are joined with a trailing space, so each copied line ends
                            // with one.
                            sbout.Append(ew4r324dsfsd.sdfhsjjdfsh8328483u2jdfjkcxnm22s[index][j].Text + " ");
                        }
                    }
                }
                // Each touched line adds a line break even when none of its tokens met the drag
                // box, which gives an empty line in the text.
                if (IsMouseUp)
                {
                    sbout.AppendLine();
                }
            }
            if (IsMouseUp && sbout != null)
            {
                // The text is kept in sdveretexte as well as returned.
                sdveretexte = sbout.ToString();
            }
            if (IsMouseUp)
            {
                return sbout;
            }
            // While dragging, only the highlight is drawn and null is returned, so callers get
            // text only on mouse up.
            return null;
        }
    }
}
