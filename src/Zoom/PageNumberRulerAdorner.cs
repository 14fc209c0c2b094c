/*
 * Draws a page-number ruler as an adorner along the right edge of myFullScreen, with a magnifier
 * panel to its left for picking a single page, and opens the picked page when the left button goes
 * down. The constructor hides the adorned PageNumberRuler and captures the mouse. Mouse handlers
 * store the pointer state in shared fields (ptCurrent, CurrentPosition, Prev_Top_hp,
 * IsMoveMostRight) and call UpdatePosition, which makes the adorner layer redraw; OnRender then
 * draws the ruler and panel from those fields. DrawRuler runs before DrawDigits because it sets
 * offset, which DrawDigits and the next MouseMove use for clamping, and DrawDigits leaves the page
 * to open in pgn3 for the preview click handler. Two DispatcherTimers remove the adorner after the
 * pointer leaves and briefly hold the selection while the pointer slides from the strip toward the
 * panel; Detach undoes the capture, the timers, the handlers and the ruler's hidden state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SyleVia.Controls;
using System.Globalization;
using System.IO;
namespace SyleVia.Zoom
{
    /// <summary>
    /// PageNumberRulerAdorner は、ページ番号ルーラーの描画とマウス操作への応答などを行う、
    /// Adorner 派生クラスです。
    /// </summary>
    public class PageNumberRulerAdorner : Adorner
    {
        /// <summary>
        /// Number of 30 ms ticks timer2 has counted since the first held leftward move off the
        /// strip; reset to 0 whenever the selection is allowed to follow the pointer again.
        /// </summary>
        int NotMoveCount = 0;
        /// <summary>
        /// Width in pixels of the ruler strip, measured leftward from myFullScreen's right edge, so
        /// the strip starts at ActualWidth - 44.
        /// </summary>
        double FirstWidth = 44;
        /// <summary>
        /// Margin above and below the ruler; the constructor subtracts it twice, so the adorner is
        /// 240 px shorter than myFullScreen.
        /// </summary>
        double FirstOffset = 120;
        /// <summary>
        /// Space inside the adorner that holds no ticks: 25 px above page 1 and 25 px below the
        /// last page, so the usable scale is ActualHeight - 50.
        /// </summary>
        double PreOffset = 50;
        /// <summary>
        /// Centering padding set by DrawRuler on every render; only the densest tier makes it
        /// non-zero. DrawDigits and MouseMove read it for clamping, so it reflects the last render.
        /// </summary>
        double offset = 0;
        /// <summary>
        /// Width of the magnifier panel drawn just left of the strip.
        /// </summary>
        double SecondWidth = 44;
        /// <summary>
        /// Length of the longest ticks; shorter ticks use a third or two thirds of it.
        /// </summary>
        double SegmentWidth = 23;
        /// <summary>
        /// Pens for ticks and outlines: WhitePen and ChipPen are black at 0.7 px like this one, and
        /// ThinPen draws minor ticks and borders.
        /// </summary>
        private readonly Pen p = new Pen(Brushes.Black, 0.7);
        private readonly Pen ThinPen = new Pen(Brushes.Black, 0.35);
        private readonly Pen BorderPen = new Pen(Brushes.Black, 0.5);
        private readonly Pen WhitePen = new Pen(Brushes.Black, 0.7);
        private readonly Pen ChipPen = new Pen(Brushes.Black, 0.7);
        private readonly Pen TransparentPen = new Pen(Brushes.Transparent, 0.7);
        /// <summary>
        /// Page under the pointer while it is over the strip, computed in DrawDigits; the panel's
        /// scale is centred on it.
        /// </summary>
        int pgn = 1;
        /// <summary>
        /// Page a left click opens: pgn while the pointer is over the strip, or the page picked
        /// inside the panel.
        /// </summary>
        int pgn3 = 1;
        /// <summary>
        /// X of the last accepted pointer position over the strip; MouseMove compares the next X
        /// with it to detect a leftward move. A value of 0 means none is recorded.
        /// </summary>
        double PreRightX = 0;

        /// <summary>
        /// Pointer position at the last left button press, relative to the ruler's parent.
        /// </summary>
        private Point StartDragPoint { get; set; }
        private AdornerLayer adornerLayer { get; set; }
        private FrameworkElement clone { get; set; }
        /// <summary>
        /// The adorned element cast to PageNumberRuler; the constructor reads pgnr.myFullScreen at
        /// once, so the adorned element has to be a PageNumberRuler.
        /// </summary>
        private PageNumberRuler pgnr { get; set; }
        /// <summary>
        /// Ticks counted by timer since the pointer left; timer_Tick compares it with 50 and 3000.
        /// </summary>
        public int waitNum = 0;
        /// <summary>
        /// 10 ms timer started on MouseLeave that removes the adorner if the pointer stays away.
        /// </summary>
        DispatcherTimer timer;
        /// <summary>
        /// 30 ms timer that counts NotMoveCount while a leftward move off the strip is being held.
        /// </summary>
        DispatcherTimer timer2;
        /// <summary>
        /// Pointer Y relative to the ruler's parent from the last accepted MouseMove; DrawDigits
        /// turns it into the page under the pointer or the pick inside the panel.
        /// </summary>
        double CurrentPosition;
        /// <summary>
        /// True while the pointer is on the strip and the selection follows it; false while it is
        /// over the panel or further left.
        /// </summary>
        bool IsMoveMostRight = false;
        /// <summary>
        /// Pointer Y at the last accepted move over the strip, clamped to the scale; it anchors the
        /// panel's centre and stays fixed while the pointer moves inside the panel.
        /// </summary>
        double Prev_Top_hp = 0;
        /// <summary>
        /// Last pointer position relative to the ruler's parent; DrawDigits uses its X to choose
        /// the hover shading.
        /// </summary>
        Point ptCurrent = new Point();
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="adornedElement">装飾される側の要素。</param>
        /// <param name="adornerLayer">この Adorner を挿入する AdornerLayer インスタンス。</param>
        public PageNumberRulerAdorner(FrameworkElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            //クライアント情報
            this.adornerLayer = adornerLayer;
            //クライアント
            this.clone = adornedElement;
            //変換
            pgnr = adornedElement as PageNumberRuler;

            // Math.Max keeps the height at least 1 when myFullScreen is not laid out yet or is
            // shorter than 240 px.
            this.Height = Math.Max(1, pgnr.myFullScreen.ActualHeight - FirstOffset * 2);
            this.Width = 55;

            //let adorner control capture mouse
            Mouse.Capture(this);

            // Every handler added here is removed in Detach with the same method, so any new
            // handler needs a matching removal there.
            this.MouseEnter += new MouseEventHandler(PageNumberRulerAdorner_MouseEnter);
            this.MouseLeave += new MouseEventHandler(DockPanelSplitterAdorner_MouseLeave);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(DockPanelSplitterAdorner_MouseLeftButtonDown);
            this.MouseMove += new MouseEventHandler(DockPanelSplitterAdorner_MouseMove);
            this.PreviewMouseLeftButtonDown += PageNumberRulerAdorner_PreviewMouseLeftButtonDown;

            // The plain ruler stays collapsed while the adorner draws in its place; Detach makes
            // it visible again.
            pgnr.Visibility = System.Windows.Visibility.Collapsed;
            // Unloaded leads to Detach, so capture, timers and handlers end when the adorner
            // leaves the visual tree.
            this.Unloaded += new RoutedEventHandler(PageNumberRulerAdorner_Unloaded);
        }

        void PageNumberRulerAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
            Detach();
        }

        /// <summary>
        /// Opens page pgn3 when the left button goes down anywhere on the adorner. As a tunnelling
        /// preview event it runs before the MouseLeftButtonDown handler. Ink notes for the old page
        /// are saved before the page changes and loaded after it, so that order has to stay.
        /// </summary>
        void PageNumberRulerAdorner_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (pgnr.myFullScreen != null)
            {
                // Without a loaded book the click changes nothing.
                if (pgnr.myFullScreen.LoadedBook != null)
                {
                    //
                    // アノテーションを保存する
                    //----------------------------------
                    if (pgnr.myFullScreen.IsShowInk)
                        pgnr.myFullScreen.SaveNoteInk();
                    //----------------------------------

                    pgnr.myFullScreen.LoadedBook.dfg43dfg4534dfg = pgn3;
                    //
                    // 指定したページを表示する
                    //----------------------------------
                    pgnr.myFullScreen.UpdateBookPage(pgn3, false, false, false, Direction.None);
                    //----------------------------------
                    //
                    // アノテーションを読み込む
                    //----------------------------------
                    if (pgnr.myFullScreen.IsShowInk)
                        pgnr.myFullScreen.LoadNoteInk();
                    //----------------------------------

                    if ((pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Tag == null) || (pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Tag != null && (pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Tag as TagInfo).imgType != ImageType.Big))
                    {
                        // Reached when the selected image has no tag or its TagInfo imgType is not
                        // Big; an image already tagged Big is left as it is. The old bitmap is
                        // frozen and released before the new page is decoded.
                        if (pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source != null && pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source is System.Windows.Media.Imaging.BitmapImage)
                        {
                            if ((pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source as System.Windows.Media.Imaging.BitmapImage).CanFreeze)
                                (pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();

                            // Source and tag are both cleared, so if decoding below yields nothing
                            // the image stays empty and untagged.
                            pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source = null;
                            pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Tag = null;
                        }

                        // Fetches data for the page just stored in dfg43dfg4534dfg, which equals
                        // pgn3 at this point.
                        SyleVia.BookData.sdfjmsi3io2jijdkfjds pgData = pgnr.myFullScreen.LoadedBook.sdjfhj32829389dsfjhji2384df32dsf(pgnr.myFullScreen.LoadedBook.dfg43dfg4534dfg, true, true, false, false, false, false, false);

                        if (pgData != null)
                        {
                            // A null byte array leaves the image without a source, and then no Big
                            // tag is set below.
                            if (pgData.sdfsd34235fgrs33 != null)
                            {
                                // The stream is disposed at the end of this block;
                                // BitmapCacheOption.OnLoad makes EndInit read all of it first, so
                                // the bitmap stays usable after disposal.
                                using (MemoryStream strm = new MemoryStream(pgData.sdfsd34235fgrs33))
                                {
                                    BitmapImage bmpImg = new BitmapImage();
                                    bmpImg.BeginInit();
                                    bmpImg.CacheOption = BitmapCacheOption.OnLoad;
                                    bmpImg.CreateOptions = BitmapCreateOptions.None;
                                    bmpImg.StreamSource = strm;
                                    bmpImg.EndInit();
                                    if (bmpImg != null)
                                    {
                                        pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source = bmpImg;
                                        // Dropping the byte array and the StreamSource reference
                                        // lets the encoded bytes be collected while the decoded
                                        // bitmap stays; Freeze then makes the bitmap read-only and
                                        // usable across threads.
                                        pgData.sdfsd34235fgrs33 = null;
                                        pgData = null;
                                        bmpImg.StreamSource = null;
                                        if (bmpImg.CanFreeze)
                                            bmpImg.Freeze();
                                    }
                                }
                            }
                        }
                        // Only an image that actually received a source is tagged Big, with the
                        // book's dsf3r3d and the current page.
                        if (pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Source != null)
                        {
                            pgnr.myFullScreen.imgList[pgnr.myFullScreen.SelectedImageIndex].Tag = new TagInfo(pgnr.myFullScreen.LoadedBook.dsf3r3d, pgnr.myFullScreen.LoadedBook.dfg43dfg4534dfg, ImageType.Big);
                        }
                    }
                    //
                    // 不要になったページのキャッシュを削除する
                    //----------------------------------
                    if (pgnr.myFullScreen.LoadedBook != null)
                    {
                        pgnr.myFullScreen.LoadedBook.kd3ppdfsgkm2wfdsg345k34efjhns();
                    }
                    //----------------------------------
                    if (BookControl.GcCounter > 0)
                    {

                        // GcCounter alternates here: a click that finds it at 0 only increments
                        // it, and the next click finds 1, calls sdafsoijk34io3o0i909dfgijk34 and
                        // resets it, so counted from this handler alone the call runs on every
                        // second click.
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                        BookControl.GcCounter = 0;
                    }
                    else
                        BookControl.GcCounter++;
                }
            }
        }

        /// <summary>
        /// adorner要素を描画します。
        /// </summary>
        /// <param name="drawingContext">DrawingContext。</param>
        private void DrawRuler(DrawingContext drawingContext)
        {
             // Picks one of four tick layouts by len, the scale's height in pixels per 100 pages,
             // and draws ticks for pages 1 to TotalBookPageNum. Page i sits at FirstOffset +
             // PreOffset / 2 + offset + its distance along the scale. offset is reset first so
             // that only the densest tier centres the scale.
             offset = 0;
             // Under 300 px tall nothing is drawn, not even the background, and offset stays 0.
             if (this.ActualHeight < 300)
                return;
            
            //backgound
            var bg = new SolidColorBrush(Colors.WhiteSmoke);bg.Opacity = 0.6;
            // Transparent but hit-testable rectangle spanning the panel and strip columns, from
            // ActualWidth - 88 to 30 px past the right edge, so mouse events over that area reach
            // the adorner.
            drawingContext.DrawRoundedRectangle(Brushes.Transparent, TransparentPen, new Rect(
    new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - (FirstWidth + SecondWidth)), FirstOffset),
    new Point(pgnr.myFullScreen.ActualWidth + 30, Math.Max(1, pgnr.myFullScreen.ActualHeight - FirstOffset))),
    2, 2);
            // The visible strip: a 60% opaque WhiteSmoke rounded rectangle 44 px wide with a thin
            // border, extending 10 px past the right edge.
            drawingContext.DrawRoundedRectangle(bg, ThinPen , new Rect(
    new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - FirstWidth), FirstOffset),
    new Point(pgnr.myFullScreen.ActualWidth + 10, Math.Max(1, pgnr.myFullScreen.ActualHeight - FirstOffset))),
    2, 2);
            // Example with ActualHeight 600, a 550 px scale: 20 pages give len 2750, 100 pages
            // 550, 200 pages 275, 500 pages 110. For that height the tiers below cover up to 48,
            // 145, 291 and 1018 pages, and more pages detach the adorner.
            var len = ((this.ActualHeight-PreOffset)/pgnr.TotalBookPageNum)*100;
            len = Math.Max(1,len);
            
            // Densest tier, at least 11.34 px per page: every page gets a tick. Page 1 and
            // multiples of 100 get a long tick labelled at 9.33 px (7 pt × 4/3), multiples of 10 a
            // labelled tick at 8 px, multiples of 5 a medium unlabelled tick, other pages a short
            // thin one.
            if (len >= 1134.0)
            {

                // Spacing is capped at 15 px per page. Example: 550 px and 20 pages give min(550 /
                // 19 ≈ 28.9, 15) = 15.
                double section = Math.Min((this.ActualHeight - PreOffset) / (pgnr.TotalBookPageNum - 1), 15.0);
                // A capped scale shorter than the space is centred: with the numbers above, 15 ×
                // 20 = 300 ≤ 550, so offset = (550 - 15 × 19) / 2 = 132.5.
                if (section * pgnr.TotalBookPageNum <= (this.ActualHeight - PreOffset))
                {
                    offset = (this.ActualHeight - PreOffset - section * (pgnr.TotalBookPageNum - 1)) / 2;
                }
                for (int i = 1; i <= pgnr.TotalBookPageNum;i++ ) 
            {
                if (i % 100 == 0 || i == 1)
                {
                    drawingContext.DrawLine(ChipPen,
                                    new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - FirstWidth), section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                    new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth - 2)), section * (i - 1) + offset + FirstOffset + PreOffset / 2));
                    // Labels are drawn 4 px below their tick.
                    var text22 = new FormattedText(((int)i).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };

                    text22.SetFontWeight(FontWeights.Regular);
                    text22.TextAlignment = TextAlignment.Center;

                    drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), (section * (i - 1) + offset + FirstOffset + PreOffset / 2 + 4)));
                }
                else if (i % 10 == 0)
                {
                    drawingContext.DrawLine(ChipPen,
                                    new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                    new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 1.5 - SegmentWidth * 2 / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));
                    var text22 = new FormattedText(((int)i ).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 6 * 4.0 / 3.0, Brushes.Black) { };
                    text22.SetFontWeight(FontWeights.Regular);
                    text22.TextAlignment = TextAlignment.Center;

                    drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), (section * (i - 1) + offset + FirstOffset + PreOffset / 2 + 4)));
                }
                else if (i % 5 == 0)
                {
                    drawingContext.DrawLine(ChipPen,
                                    new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                    new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 3 - SegmentWidth / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));
                }
                else
                {
                    drawingContext.DrawLine(ThinPen,
                                    new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                    new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                    // The last page, when it is not a multiple of 5 (those take the branches
                    // above), gets a long tick and a label unless one of the five pages before it
                    // is a multiple of 10.
                    if (i == pgnr.TotalBookPageNum)
                    {
                        for (int j=1;j<=5;j++)
                        {
                            if (i - j >= 1)
                            {
                                // return leaves DrawRuler entirely, which only skips the end label
                                // because i is the last page. Example: with 23 pages, 20 lies in
                                // 18 to 22 and no end label is drawn; with 27 pages, 22 to 26
                                // holds no multiple of 10, so 27 is labelled.
                                if ((i - j) % 10 == 0)
                                    return;
                            }
                        }
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth - 2), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                            var text22 = new FormattedText(((int)(i)).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };
                        
                            text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        // The end label sits 6 px above its tick, the opposite side from the other
                        // labels.
                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), section * (i - 1) + offset + FirstOffset + PreOffset / 2 - text22.Height - 3 * 2));
                    }
                }
            }
            }
            else if (len >= 378.0)
            {
                        // Second tier, 3.78 to 11.34 px per page: the same tick scheme, but the
                        // scale always fills the full height without centering, and multiples of
                        // 10 show i % 100, so page 230 is labelled 30.
                        offset = 0;
                    
                        // Spreads pages 1 to N so the last page lands at the bottom of the scale.
                        // Example: 550 px and 100 pages give 550 / 99 ≈ 5.56 px per page.
                        var section = (this.ActualHeight - PreOffset) / (pgnr.TotalBookPageNum - 1) ;
                        for (int i = 1; i <= pgnr.TotalBookPageNum; i++)
                {
                    if (i % 100 == 0 || i == 1)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - FirstWidth), section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                        new Point(Math.Max(1, pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth - 2)), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                        var text22 = new FormattedText(((int)i).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };
                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), (section * (i - 1) + offset + FirstOffset + PreOffset / 2 + 4)));
                    }
                    else if (i % 10 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 1.5 - SegmentWidth * 2 / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                        var text22 = new FormattedText(((int)i % (100)).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 6 * 4.0 / 3.0, Brushes.Black) { };
                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), (section * (i - 1) + offset + FirstOffset + PreOffset / 2 + 4)));
                    }
                    else if (i % 5 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 3 - SegmentWidth / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));
                    }
                    else
                    {
                        drawingContext.DrawLine(ThinPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth / 3), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                        if (i == pgnr.TotalBookPageNum)
                        {
                            for (int j = 1; j <= 5; j++)
                            {
                                if (i - j >= 1)
                                {
                                    if ((i - j) % 10 == 0)
                                        return;
                                }
                            }
                            drawingContext.DrawLine(ChipPen,
                                            new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) + offset + FirstOffset + PreOffset / 2),
                                            new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth - 2), section * (i - 1) + offset + FirstOffset + PreOffset / 2));

                            var text22 = new FormattedText(((int)(i)).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };
                            text22.SetFontWeight(FontWeights.Regular);
                            text22.TextAlignment = TextAlignment.Center;

                            drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth + 4), section * (i - 1) + offset + FirstOffset + PreOffset / 2 - text22.Height - 3 * 2));
                        }
                    }
                }
            }
            else if (len >= 189.0)
            {
                        // Third tier, 1.89 to 3.78 px per page: page 1 and multiples of 100 get a
                        // long labelled tick, multiples of 20 a tick labelled with i % 100,
                        // multiples of 10 a shorter unlabelled tick, other even pages a thin tick,
                        // and odd pages none.
                        offset = 0;
                    
                        // section is the spacing of two pages, and page i sits at section × (i -
                        // 1) / 2. Example: 550 px and 200 pages give 550 / 198 × 2 ≈ 5.56, so page
                        // 101 sits 277.8 px down the scale.
                        var section = (this.ActualHeight - PreOffset) / (pgnr.TotalBookPageNum - 2) * 2.0;
                        for (int i = 1; i <= pgnr.TotalBookPageNum; i++)
                {
                    if (i % 100 == 0 || i==1)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * ((i-1)*1.0/2) + offset + FirstOffset + PreOffset / 2),
                                        new Point(Math.Max(1,pgnr.myFullScreen.ActualWidth - (FirstWidth - SegmentWidth - 2)), section * ((i-1)*1.0/2) + offset + FirstOffset + PreOffset / 2));

                        var text22 = new FormattedText(((int)i).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };
                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth + 3, section * ((i - 1) * 1.0 / 2)  + 3 + offset + FirstOffset + PreOffset / 2));
                    }
                    else if (i % 20 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * ((i - 1) * 1.0 / 2) + offset + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - ( SegmentWidth * 2 / 3), section * ((i - 1) * 1.0 / 2) + offset + FirstOffset + PreOffset / 2));

                        var text22 = new FormattedText(((int)i % (100)).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 6 * 4.0 / 3.0, Brushes.Black) { };
                        text22.SetFontWeight(FontWeights.Regular);
                        // These labels are left-aligned, starting 10 px left of the long tick's
                        // end.
                        text22.TextAlignment = TextAlignment.Left;

                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth -10, (section * ((i - 1) * 1.0 /2) + 3  + offset + PreOffset / 2 + FirstOffset)));
                    }
                    else if (i % 10 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * ((i - 1) * 1.0 / 2) + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth / 3 + 2, section * ((i - 1) * 1.0 / 2) + FirstOffset + PreOffset / 2));
                    }
                    else if (i % 2 == 0)
                    {
                        drawingContext.DrawLine(ThinPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section *((i-1)*1.0/2) + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth / 3, section * ((i - 1) * 1.0 / 2)  + FirstOffset + PreOffset / 2));
                    }
                }
            }
            else if (len >= 54)
            {                    
                        // Fourth tier, 0.54 to 1.89 px per page: only page 1 and multiples of 5
                        // get ticks. Page 1 and multiples of 100 get a long labelled tick,
                        // multiples of 50 a long unlabelled one, multiples of 25 a medium one, and
                        // other multiples of 5 a thin one.
                        offset = 0;
                  
                        // section spans five pages, and page i sits at section × (i - 1) / 5.
                        // Example: 550 px and 500 pages give 550 / 495 × 5 ≈ 5.56 px per five
                        // pages.
                        var section = (this.ActualHeight - PreOffset) / (pgnr.TotalBookPageNum - 5) * 5.0;
                        for (int i = 1; i <= pgnr.TotalBookPageNum; i++)
                {
                    if (i % 100 == 0 || i == 1)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) / 5 + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth, section * (i - 1) / 5 + FirstOffset + PreOffset / 2));

                        var text22 = new FormattedText(((int)i).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };
                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Left;

                        drawingContext.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth - 3, (section * (i - 1) / 5 + offset + PreOffset / 2 + FirstOffset + 4)));
                    }
                    else if (i % 50 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) / 5 + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth + 0 + 1.5, section * (i - 1) / 5 + FirstOffset + PreOffset / 2));
                    }
                    else if (i % 25 == 0)
                    {
                        drawingContext.DrawLine(ChipPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) / 5 + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth / 3 + 3, section * (i - 1) / 5 + FirstOffset + PreOffset / 2));
                    }
                    else if (i % 5 == 0)
                    {
                        drawingContext.DrawLine(ThinPen,
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, section * (i - 1) / 5 + FirstOffset + PreOffset / 2),
                                        new Point(pgnr.myFullScreen.ActualWidth - FirstWidth + SegmentWidth / 3, section * (i - 1) / 5 + FirstOffset + PreOffset / 2));
                    }
                }
            }
            else
            {
                // Below 0.54 px per page no ruler is drawn; the adorner removes itself and the
                // plain ruler is shown again.
                Detach();
            }
        }

        /// <summary>
        /// Starts the 10 ms leave timer unless one is already running with a non-zero count, stops
        /// any running timer2 and clears NotMoveCount; timer_Tick then decides whether the adorner
        /// goes away.
        /// </summary>
        private void DockPanelSplitterAdorner_MouseLeave(object sender, MouseEventArgs e)
        {
            if (timer == null || ((timer != null && !timer.IsEnabled) || waitNum == 0))
            {
                if (timer == null)
                    timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(10);
                timer.Tick += new EventHandler(timer_Tick);
                waitNum = 0;
                timer.Start();
            }
            if (timer2 != null && timer2.IsEnabled)
            {
                timer2.Stop();
                timer2 = null;
            }
            NotMoveCount = 0;
        }

        /// <summary>
        /// Counts ticks after the pointer left. At 50 ticks (about 0.5 s at 10 ms, as far as
        /// dispatcher timing allows) it discards the timer and detaches only if the pointer is
        /// still not over the adorner; a count of 3000 detaches regardless. The timer is stopped
        /// and cleared on either branch, so a new MouseLeave starts a fresh one.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // A tick arriving after MouseEnter or Detach stopped or cleared the timer only resets
            // the state.
            if (timer == null || (timer != null && !timer.IsEnabled))
            {
                if (timer != null)
                    timer.Stop();
                waitNum = 0;
                timer = null;
                return;
            }
            if (waitNum >= 30 * 100)
            {
                timer.Stop();
                waitNum = 0;
                timer = null;
                Detach();
                if (this.IsMouseCaptured)
                {
                    this.ReleaseMouseCapture();
                }
            }
            else if (waitNum >= 5 * 10)
            {
                timer.Stop();
                waitNum = 0;
                timer = null;
                // If the pointer is back over the adorner it stays, and only the timer is
                // discarded.
                if (!IsMouseOver)
                {
                    Detach();
                    if (this.IsMouseCaptured)
                    {
                        this.ReleaseMouseCapture();
                    }
                }
            }
            else if (timer.IsEnabled)
            {
                waitNum++;
            }
        }

        /// <summary>
        /// Cancels a pending removal and any held move when the pointer comes back. Entries less
        /// than 100 px from myFullScreen's left edge are ignored, leaving the leave timer running.
        /// </summary>
        private void PageNumberRulerAdorner_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!IsMouseOver)
                return;
            var  pt = e.GetPosition(pgnr.myFullScreen);
            if (pt.X < 100)
            {
                return;
            }
            if (timer != null && timer.IsEnabled)
            {
                timer.Stop();
                timer = null;
                waitNum = 0;
            }
            if (timer2 != null && timer2.IsEnabled)
            {
                timer2.Stop();
                timer2 = null;
            }
            NotMoveCount = 0;
        }

        /// <summary>
        /// Splits the pointer X by myFullScreen width W into three bands: left of W - 48 (the panel
        /// and beyond), right of W - 42 (the strip), and a 6 px band between them in which moves
        /// change nothing. Each accepted move stores the position and asks the adorner layer to
        /// redraw.
        /// </summary>
        private void DockPanelSplitterAdorner_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsMouseOver)
                return;
           
            IsMoveMostRight = false;
            ptCurrent = e.GetPosition(pgnr.Parent as IInputElement);
            CurrentPosition = ptCurrent.Y;

            // Panel side: IsMoveMostRight becomes false, so DrawDigits picks a page relative to
            // Prev_Top_hp, which is not updated here and keeps the panel where it was.
            if (ptCurrent.X < (pgnr.myFullScreen.ActualWidth - (FirstWidth + 4)))
            {
                IsMoveMostRight = false;
                if (timer2 != null && timer2.IsEnabled)
                {
                    timer2.Stop();
                    timer2 = null;
                }
                NotMoveCount = 0;
                PreRightX = 0;
                base.OnMouseMove(e);
                UpdatePosition();
            }
            else if (ptCurrent.X > (pgnr.myFullScreen.ActualWidth - (FirstWidth - 2)))
            {
                // A move is held, not followed, when a previous right X is recorded, the pointer
                // moved at least 2 px left of it, and timer2 has counted at most 7 ticks (about
                // 240 ms). This keeps the selected page while the pointer slides from the strip
                // toward the panel. Example: PreRightX 1900 and a new X of 1896 with NotMoveCount
                // 0 is held; X 1901 is followed.
                if (!(NotMoveCount <= 7 && PreRightX > 0 && ((Math.Abs(PreRightX - ptCurrent.X) >= 2) && (PreRightX > ptCurrent.X))))
                {
                    if (timer2 != null && timer2.IsEnabled)
                    {
                        timer2.Stop();
                        timer2 = null;
                    }
                    NotMoveCount = 0;
                    PreRightX = ptCurrent.X;
                    IsMoveMostRight = true;
                    // The panel centre follows the pointer, clamped to the scale ends: with
                    // ActualHeight 600 and offset 0, to 145 through 695.
                    Prev_Top_hp = Math.Min(Math.Max(FirstOffset + offset + PreOffset / 2, CurrentPosition), this.ActualHeight + FirstOffset - offset - PreOffset / 2);
                    base.OnMouseMove(e);
                    UpdatePosition();
                }
                else
                {
                    // timer2 starts only on the first held move; later held moves let it keep
                    // counting.
                    if (NotMoveCount == 0)
                    {
                        if (timer2 == null || (timer2 != null && !timer2.IsEnabled))
                        {
                            if (timer2 == null)
                                timer2 = new DispatcherTimer();
                            timer2.Interval = TimeSpan.FromMilliseconds(30);
                            timer2.Tick += new EventHandler(timer_Tick2);
                            timer2.Start();
                        }
                    }
                }
            }
        }
        private void timer_Tick2(object sender, EventArgs e)
        {
            NotMoveCount++;
        }

        /// <summary>
        /// Draws an arrow at the strip, the magnifier panel covering pgn - 5 to pgn + 5, and the
        /// chosen page number in a box above the panel, setting pgn or pgn3 along the way. It
        /// relies on the offset set by the DrawRuler call just before it in OnRender.
        /// </summary>
        private void DrawDigits(DrawingContext dc)
        {
            FormattedText text;
            double Top_hp = Math.Max(1, CurrentPosition);
            // Top_hp is CurrentPosition clamped to the scale: at least FirstOffset + offset + 25
            // and, once the adorner has a height, at most ActualHeight + FirstOffset - offset -
            // 25.
            Top_hp = Math.Max(Top_hp, FirstOffset + offset + PreOffset / 2);
            // With no height yet nothing is drawn, and pgn and pgn3 keep their values.
            if (this.ActualHeight > 0)
            {
                Top_hp = Math.Min(Top_hp, this.ActualHeight + FirstOffset - offset - PreOffset / 2);

                if (IsMoveMostRight)
                {
                    // Maps Top_hp to a page by its fraction along the scale, rounded up. Example:
                    // ActualHeight 600, offset 0, 200 pages and Top_hp 420 give (420 - 145) / 550
                    // × 200 = 100; the top end gives 0, which is clamped to 1.
                    pgn = (int)Math.Ceiling(((Top_hp - FirstOffset - PreOffset / 2 - offset) / (this.ActualHeight - PreOffset - 2 * offset) * pgnr.TotalBookPageNum));
                    pgn = Math.Min(Math.Max(1, pgn), pgnr.TotalBookPageNum);
                    // On the strip, the page to open is the page under the pointer.
                    pgn3 = pgn;
                }
                //Draw Next or Previous
                SolidColorBrush brush = new SolidColorBrush(Colors.White);
                SolidColorBrush brush2 = new SolidColorBrush(Colors.White);
                brush2.Opacity = 0.35;

                // point2, the panel's vertical centre, is Prev_Top_hp clamped the same way as
                // Top_hp.
                var point2 = Math.Min(Math.Max(Prev_Top_hp, PreOffset / 2 + FirstOffset + offset), this.ActualHeight + FirstOffset - PreOffset / 2 - offset);
                // These lines draw an arrow at point2 pointing left: a 10 px tall body from
                // ActualWidth - 36 to ActualWidth - 16, and a head from ±11 px at ActualWidth - 36
                // to a tip at the strip's left edge.
                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 28), point2 - 5), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth - 28)), point2 + 5));

                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 8), point2 - 5 - 6), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth - 8)), point2 - 5));
                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 8), point2 + 5), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth - 8)), point2 + 5 + 6));

                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 28), point2 - 5), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth - 8)), point2 - 5));
                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 8), point2 + 5), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth - 28)), point2 + 5));


                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 8), point2 - 5 - 6), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth)), point2));
                dc.DrawLine(ChipPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth - 8), point2  +5 + 6), new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth)), point2));

                var  pt = ptCurrent;
                // When the pointer is within 38 px of the right edge and 40 px of point2, the
                // strip highlight becomes more opaque and the panel less; otherwise the reverse.
                if (pt.X > pgnr.myFullScreen.ActualWidth - (FirstWidth - 6) && pt.Y > point2 - 40 && pt.Y < point2 + 40)
                {
                    brush2.Opacity = 0.2;
                    brush.Opacity = 0.52;

                }
                else
                {
                    brush2.Opacity = 0.1; brush.Opacity =0.65;
                }
                // Borderless transparent rectangles here and before the panel enlarge the hit area
                // 10 px around the strip highlight and the panel, whose hit area also reaches
                // point2 ± 120.
                dc.DrawRoundedRectangle(
                   Brushes.Transparent,
                    null,
                    new Rect(
                        new Point(pgnr.myFullScreen.ActualWidth + 10, point2 - 40),
                        new Point(pgnr.myFullScreen.ActualWidth - (
                       FirstWidth + 10
                       ), point2 + 40)), 2, 2);
                // Strip highlight, 80 px tall, centred on point2.
                dc.DrawRoundedRectangle(
                    brush2,
                   ThinPen,
                   new Rect(new Point(pgnr.myFullScreen.ActualWidth, point2 - 40),
                   new Point(pgnr.myFullScreen.ActualWidth - (
                   FirstWidth
                   ), point2 + 40)), 2, 2);

                dc.DrawRoundedRectangle(
                    Brushes.Transparent,
                    null,
                    new Rect(new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, point2 - 120),
                    new Point(pgnr.myFullScreen.ActualWidth - (
                    FirstWidth + SecondWidth + 10
                    ), point2 + 120)), 3, 3);
                // The panel, 44 px wide and 200 px tall, directly left of the strip.
                dc.DrawRoundedRectangle(
                    brush,
                    ThinPen,
                    new Rect(new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, point2 - 100),
                    new Point(pgnr.myFullScreen.ActualWidth - (
                    FirstWidth + SecondWidth
                    ), point2 + 100)), 3, 3);
                var bg2 = new SolidColorBrush(Colors.White); bg2.Opacity = 0.65;
                // Header box, 23 px tall from point2 - 123 to point2 - 100, that holds the page
                // number.
                dc.DrawRoundedRectangle(
                    bg2,
                   ThinPen,
                    new Rect(new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, point2 - 100),
                   new Point(pgnr.myFullScreen.ActualWidth - (
                   FirstWidth + SecondWidth
                   ), point2 - 123)),
                   2, 2);

                // The panel range is pgn - 5 to pgn + 5, cut at 1 and TotalBookPageNum: pgn 3
                // gives 1 to 8, and pgn 198 of 200 gives 193 to 200.
                var s = Math.Max(1, pgn - 5);
                var t = Math.Min(pgn + 5, pgnr.TotalBookPageNum);
                // Draws three long ticks at point2 - 88, point2 and point2 + 88, and four thin
                // ticks every 17.6 px in each of the two gaps, giving ten equal steps. The top
                // tick is labelled with s below it, the bottom tick with t above it.
                for (double i = 0; i <= 2; i += 1)
                {
                    double j = 0;
                    j = i * (11 * 8) + point2 - 100 + 12;
                    if (i <= 1)
                    {
                        for (int k = 1; k <= 4; k++)
                        {
                            var g = j + 11 * 8 / 5.0 * k;
                            dc.DrawLine(ThinPen, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth + SecondWidth), g),
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + SecondWidth) - SegmentWidth / 3), g));
                        }
                    }
                    {
                        dc.DrawLine(p, new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth + SecondWidth), j),
                        new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + SecondWidth) - SegmentWidth), j));
                    }
                    if (i == 0)
                    {
                        var text22 = new FormattedText((s).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };

                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        dc.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + SecondWidth) - (SegmentWidth) + 4), j+4));
                    }
                    else if (i == 2 )
                    {
                        var text22 = new FormattedText((t).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 7 * 4.0 / 3.0, Brushes.Black) { };

                        text22.SetFontWeight(FontWeights.Regular);
                        text22.TextAlignment = TextAlignment.Center;

                        dc.DrawText(text22, new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + SecondWidth) - (SegmentWidth) + 4), j-(4+text22.Height)));
                    }
                }
                if (IsMoveMostRight)
                {
                    text = new FormattedText((pgn).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 11.5, Brushes.Black) { };
                    text.SetFontWeight(FontWeights.Bold);
                }
                else
                {
                    // Pointer in the panel: the pick is the panel midpoint shifted by whole 17.6
                    // px steps away from point2, rounded away from zero and capped at five steps
                    // either way.
                    var diff = CurrentPosition - Prev_Top_hp;
                    var dens = 0;
                    // Example: 30 px below point2 gives 30 / 17.6 ≈ 1.7, rounded up to 2; 5 px
                    // above gives -0.28, rounded down to -1; exactly at point2 gives 0.
                    if (diff > 0)
                        dens = (int)Math.Ceiling(diff / (8 * 11 / 5.0));
                    else
                        dens = (int)Math.Floor(diff / (8 * 11 / 5.0));

                    if (dens > 5)
                        dens = 5;
                    else if (dens < -5)
                        dens = -5;

                    var middle_n = (s + t) / 2.0;
                    var length = Math.Abs(t - s);

                    // Each step moves a tenth of the panel range. Example: pgn 50 gives s 45, t
                    // 55, midpoint 50 and length 10, so two steps give 52 and -1 gives 49; at pgn
                    // 3 (1 to 8, midpoint 4.5, length 7) five steps give 8 and minus five give 1.
                    var resultNum = (int)(middle_n + length * dens / 10.0);
                    if (resultNum < 1)
                        resultNum = 1;
                    if (resultNum > pgnr.TotalBookPageNum)
                        resultNum = pgnr.TotalBookPageNum;
                    // A click now opens this page instead of pgn.
                    pgn3 = resultNum;
                    // Drawn slightly larger than the 11.5 used for the strip page (11.5 × 10/9 ≈
                    // 12.8).
                    text = new FormattedText((resultNum).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 11.5 * 10.0 / 9.0, Brushes.Black) { };
                    text.SetFontWeight(FontWeights.Bold);
                   
                    // The marker line follows the pointer but stays between the panel's top and
                    // bottom long ticks, point2 ± 88.
                    var white_y = Math.Min(Math.Max(CurrentPosition, point2 - 11 * 8), point2 + 11 * 8);

                    // Four 11 px dashes with 2 px gaps across the 44 px panel, drawn with
                    // WhitePen, which is declared with a black brush.
                    var  segmentlength = SecondWidth / 4;
                    
                        dc.DrawLine(WhitePen,
                            new Point(pgnr.myFullScreen.ActualWidth - FirstWidth, white_y), 
                            new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth + (segmentlength - 1)), white_y));

                        dc.DrawLine(WhitePen,
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (segmentlength + 1))), white_y),
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (2 * segmentlength - 1))), white_y));
                       
                        dc.DrawLine(WhitePen, 
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (2 * segmentlength + 1))), white_y), 
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (3 * segmentlength - 1))), white_y));
                        
                        dc.DrawLine(WhitePen, 
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (3 * segmentlength +1))), white_y), 
                            new Point(pgnr.myFullScreen.ActualWidth - ((FirstWidth + (4 * segmentlength))), white_y));
                        
                                          
                }
                // The number is centred on the panel's middle, ActualWidth - 66, and vertically
                // within the 23 px header box.
                text.TextAlignment = TextAlignment.Center;

                dc.DrawText(
                    text,

                    new Point(pgnr.myFullScreen.ActualWidth - (FirstWidth + SecondWidth) + SecondWidth / 2,
                      point2 - 123 + (23 - text.Height) / 2)
                    );
            }
        }

        /// <summary>
        /// Only records the press position; the page change happens in the preview handler.
        /// </summary>
        private void DockPanelSplitterAdorner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.StartDragPoint = e.GetPosition(pgnr.Parent as IInputElement);
        }

        /// <summary>
        /// adorner要素を描画します。UI要素をAdornerで描画する場合、この中で行います。
        /// </summary>
        /// <param name="dc">DrawingContext。</param>
        protected override void OnRender(DrawingContext dc)
        {
            // The transparent fill makes the whole RenderSize hit-testable, so mouse events reach
            // the adorner between the drawn shapes. DrawRuler has to run before DrawDigits because
            // it sets offset.
            base.OnRender(dc);
            //背景だけを描画するために、RenderSizeの領域を矩形で描画します
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));
            DrawRuler(dc);
            DrawDigits(dc);
        }

        /// <summary>
        /// UI上に配置されるべき位置を更新します。
        /// </summary>
        private void UpdatePosition()
        {
            // AdornerLayer.Update re-lays out and redraws the adorners bound to the element, which
            // runs OnRender again with the new pointer fields.
            if (this.adornerLayer != null && this.AdornedElement != null)
            {
                this.adornerLayer.Update(this.AdornedElement);
            }
        }

        /// <summary>
        /// この Adorner を邪魔な場所から取り除きます。
        /// </summary>
        public void Detach()
        {
            // Reached from Unloaded, timer_Tick and DrawRuler; mouse capture is released first,
            // even when pgnr is null.
            Mouse.Capture(null);
            //lets restore the mouse after adorner control removed

            if (pgnr != null)
            {
                // The plain ruler is shown again where the adorner drew.
                pgnr.Visibility = Visibility.Visible;
                // A running timer is stopped and its Tick handler removed; both timer fields and
                // NotMoveCount are cleared afterwards either way.
                if (timer != null && timer.IsEnabled)
                {
                    timer.Stop();
                    timer.Tick -= new EventHandler(timer_Tick);
                    timer = null;
                    waitNum = 0;
                }
                if (timer2 != null && timer2.IsEnabled)
                {
                    timer2.Stop();
                    timer2.Tick -= new EventHandler(timer_Tick2);
                    timer2 = null;
                }
                timer = null;
                timer2 = null;
                NotMoveCount = 0;
                // Removes the constructor's handlers with the same methods; in C# removing a
                // handler that is not attached does nothing.
                this.MouseEnter -= new MouseEventHandler(PageNumberRulerAdorner_MouseEnter);
                this.MouseLeave -= new MouseEventHandler(DockPanelSplitterAdorner_MouseLeave);
                this.MouseLeftButtonDown -= new MouseButtonEventHandler(DockPanelSplitterAdorner_MouseLeftButtonDown);
                this.MouseMove -= new MouseEventHandler(DockPanelSplitterAdorner_MouseMove);
                this.PreviewMouseLeftButtonDown -= PageNumberRulerAdorner_PreviewMouseLeftButtonDown;
                this.Unloaded -= new RoutedEventHandler(PageNumberRulerAdorner_Unloaded);

                // pgnr.Detach runs last, after this adorner has cleared its own state.
                pgnr.Detach();
            }
        }
    }
}
