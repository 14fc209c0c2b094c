/*
 * Shows a magnifier over a page image: an adorner on zm that follows the cursor and draws an
 * enlarged crop of img's bitmap inside a box, rotated with the page. Each mouse move, wheel turn
 * or click runs UpdatePosition, which places the box in viewport coordinates and maps its corners
 * into image coordinates. ImageCrop then cuts the matching pixels and passes them to
 * ShowThisImage, which makes them the adorner's new content. A 50 ms timer fades the lens while
 * the cursor travels and restores it at rest. Leaving the viewport or image calls Detach, which
 * removes the adorner and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using SyleVia.Zoom;
using SyleVia.Utilities;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace SyleVia
{
    /// <summary>
    /// Magnifying lens shown over the current page.
    /// </summary>
    public class ZoomLensAdorner : Adorner
    {
        /// <summary>
        /// startPoint comes only from the constructor. endPoint is the cursor in img coordinates,
        /// set by UpdatePosition, and ImageCrop uses it as the crop centre. Both must be non-null
        /// before any crop runs.
        /// </summary>
        Point? startPoint;
        Point? endPoint;
        /// <summary>
        /// Lens box corners in zm coordinates, kept inside the viewport by UpdatePosition; OnRender
        /// and ShowThisImage both draw from them.
        /// </summary>
        Point? AdornerStartPoint;
        Point? AdornerEndPoint;
        /// <summary>
        /// Outline pen: its thickness is fixed in the constructor from zm.ZmRate, and its brush is
        /// reset to gray on every position update.
        /// </summary>
        Pen SelectionPen;
        Zoom.Zoom zm;
        Image img;
        /// <summary>
        /// Screen DPI read in the constructor; being static, each new lens overwrites the values.
        /// </summary>
        private static double s_dpiX;
        private static double s_dpiY;
        /// <summary>
        /// The adorner has exactly one visual child, _ContentPresenter, held in _Visuals; the
        /// Content property swaps what it shows.
        /// </summary>
        private VisualCollection _Visuals;
        private ContentPresenter _ContentPresenter;
        /// <summary>
        /// Created lazily on the first qualifying mouse move and set back to null by Detach.
        /// </summary>
        System.Windows.Threading.DispatcherTimer OpacityTimer;
        //添加这两个变量用于记录鼠标、放大镜的上一个位置。
        Point? PreviousPoint;
        /// <summary>
        /// Cursor in img coordinates at the previous opacity check; (0,0) means not yet recorded.
        /// </summary>
        private Point LastOpacityPoint = new Point(0, 0);
        //这两个变量用于描述可以调整放大镜的大小。
        private static double ZmRate = 1;
        /// <summary>
        /// ZmRate (wheel, 0.5 to 1.5) scales the magnification and BoxSizeRate (clicks, 0.65 to
        /// 1.35) scales the box. Both are static, so they are shared by all lenses and kept after
        /// one closes. ZmRate is separate from zm.ZmRate, the page zoom that the code divides by
        /// 100.
        /// </summary>
        private static double BoxSizeRate = 1;

        /// <summary>
        /// The Type Of Circumstance.
        /// </summary>
        private enum ShowType
        {
            /// <summary>
            /// None holds only until the first timer tick. After that the tick keeps the lens in
            /// ShowAll (opacity 1) or Transparent (opacity 0.3).
            /// </summary>
            None,
            ShowAll,
            Transparent
        }

        /// <summary>
        /// Consecutive ticks at rest (ShowAllCounter) and in motion (TransparentCounter); they give
        /// hysteresis so a brief pause or twitch does not flip the opacity.
        /// </summary>
        int ShowAllCounter = 0;
        int TransparentCounter = 0;
        ShowType CurrentState = ShowType.None;

        /// <summary>
        /// Builds the single-child visual and captures the mouse at once, so moves anywhere reach
        /// PreviewMouseMove. It fills the adorner with a transparent rectangle the size of zm until
        /// the first crop replaces it.
        /// </summary>
        public ZoomLensAdorner(Image img, Zoom.Zoom zm, Point? StartPoint) : base(zm)
        {
            _Visuals = new VisualCollection(this);
            _ContentPresenter = new ContentPresenter();
            _Visuals.Add(_ContentPresenter);

            // Graphics.FromHwnd(IntPtr.Zero) gives a desktop Graphics, whose DpiX and DpiY are the
            // screen DPI.
            System.Drawing.Graphics temp = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            s_dpiX = temp.DpiX;
            s_dpiY = temp.DpiY;

            this.zm = zm;
            this.img = img;
            this.startPoint = StartPoint;
            AdornerStartPoint = StartPoint;
            this.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(ZoomLensAdorner_PreviewMouseMove);

            // Pen width is 1.2 divided by the page zoom fraction: zm.ZmRate 200 gives 1.2 / 2 =
            // 0.6. A zero or negative zoom falls back to 0.1.
            double pt = 0.1d;
            if (zm.ZmRate > 0)
            {
                pt = (1.2d) / ((double)zm.ZmRate / 100.0d);
            }
            SelectionPen = new Pen(Brushes.LightSlateGray, pt);

            this.CaptureMouse();

            Rectangle bkRect = new Rectangle();
            bkRect.RadiusX = 5;
            bkRect.RadiusY = 5;
            bkRect.Width = zm.RenderSize.Width;
            bkRect.Height = zm.RenderSize.Height;
            bkRect.Opacity = 0.2;
            bkRect.Fill = Brushes.Transparent;
            this.Content = bkRect;
            // Until Loaded fires, left and right presses do not resize the box.
            this.Loaded += new RoutedEventHandler(ZoomLensAdorner_Loaded);
        }

        void ZoomLensAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler(ZoomLensAdorner_MouseLeftButtonDown);
            this.MouseRightButtonDown += new MouseButtonEventHandler(ZoomLensAdorner_MouseRightButtonDown);
        }

        /// <summary>
        /// Each wheel notch up multiplies ZmRate by 1.1 and each notch down divides it, clamped to
        /// 0.5 to 1.5; from 1, two notches up give 1.21. Update redraws at once without the 5-unit
        /// movement filter. The wheel is consumed only while the cursor is over the lens.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (this.IsMouseOver)
            {
                if (e.Delta > 0)
                {
                    ZmRate *= 1.1;
                    if (ZmRate > 1.5)
                    {
                        ZmRate = 1.5;
                    }
                }
                else
                {
                    ZmRate /= 1.1;
                    if (ZmRate < 0.5)
                    {
                        ZmRate = 0.5;
                    }
                }
                Update();
                //event router must stop here.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Grows the box by 1.1 per click up to 1.35: from 1 the clicks give 1.1, 1.21, 1.331, then
        /// 1.35 on the fourth.
        /// </summary>
        void ZoomLensAdorner_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsMouseOver)
            {
                BoxSizeRate *= 1.1;
                if (BoxSizeRate > 1.35)
                {
                    BoxSizeRate = 1.35;
                }
                Update();
                //event router must stop here.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shrinks the box by 1.1 per click down to 0.65: from 1 the clicks give 0.909, 0.826,
        /// 0.751, 0.683, then 0.65 on the fifth.
        /// </summary>
        void ZoomLensAdorner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsMouseOver)
            {
                BoxSizeRate /= 1.1;
                if (BoxSizeRate < 0.65)
                {
                    BoxSizeRate = 0.65;
                }
                Update();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Passes true so UpdatePosition recomputes the box even when the cursor has not moved,
        /// which a rate change needs.
        /// </summary>
        private void Update()
        {
            UpdatePosition(true);
            if (endPoint != null && startPoint != null)
            {
                ImageCrop();
            }
            this.InvalidateVisual();
        }

        void ZoomLensAdorner_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Marking the preview event handled keeps the move from routing further to elements
            // under the lens.
            e.Handled = true;

            //更新放大镜和鼠标的位置。
            UpdatePosition(false);
            if (endPoint != null && startPoint != null)
            {
                //图像的显示更新  
                ImageCrop();
            }
            this.InvalidateVisual();

            //移动时改变放大镜的透明度刷新时间器
            Point pt = img.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
            // (0,0) stands for "never sampled", so the first move only records a baseline and
            // starts no timer. A cursor exactly on the image origin is treated the same way.
            if (LastOpacityPoint.X == 0 && LastOpacityPoint.Y == 0)
            {
                LastOpacityPoint = pt;
                return;
            }
            // Once Detach has removed the adorner it has no parent, so a late move returns here
            // instead of creating a new timer.
            if (VisualTreeHelper.GetParent(this) == null)
                return;
            if (OpacityTimer == null)
            {
                OpacityTimer = new System.Windows.Threading.DispatcherTimer();
                OpacityTimer.Interval = TimeSpan.FromSeconds(0.05);
                OpacityTimer.Tick += new EventHandler(UpdateImageTimer_Tick);
            }
            // Only a stopped timer is started, so repeated moves do not restart it and ticks keep
            // a steady 50 ms cadence.
            try
            {
                if (OpacityTimer != null && !OpacityTimer.IsEnabled)
                {
                    OpacityTimer.IsEnabled = true;
                    OpacityTimer.Start();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Each tick compares the cursor with the previous tick's position. A distance of 16 img
        /// units or more within one 50 ms tick counts as moving.
        /// </summary>
        void UpdateImageTimer_Tick(object sender, EventArgs e)
        {
            Point pt = img.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
            double subX = Math.Abs(LastOpacityPoint.X - pt.X);
            double subY = Math.Abs(LastOpacityPoint.Y - pt.Y);
            // Moving: a lens in ShowAll that rested fewer than 4 ticks fades on the first moving
            // tick. One that rested 4 or more stays opaque until TransparentCounter reaches 4, so
            // it fades on the fifth moving tick (counter 0, 1, 2, 3, then 4). From None or
            // Transparent it fades at once.
            if (Math.Sqrt(subX * subX + subY * subY) >= 16)
            {
                //如果鼠标移动的距离大于设置值。
                if (CurrentState == ShowType.ShowAll)
                {
                    //当前状态是显示所有
                    if (ShowAllCounter < 4)
                    {
                        ShowAllCounter = 0;
                        CurrentState = ShowType.Transparent;
                        this.Opacity = 0.3;
                    }
                    else
                    {
                        if (TransparentCounter >= 4)
                        {
                            ShowAllCounter = 0;
                            CurrentState = ShowType.Transparent;
                            this.Opacity = 0.3;
                        }
                    }
                    TransparentCounter++;
                }
                else
                {
                    //当前状态是淡化后
                    CurrentState = ShowType.Transparent;
                    TransparentCounter++;
                    ShowAllCounter = 0;
                    this.Opacity = 0.3;
                }
            }
            else
            {
                //如果鼠标移动的距离小于设置值。
                if (CurrentState == ShowType.Transparent)
                {
                    //当前状态是淡化后
                    if (TransparentCounter < 2)
                    {
                        // If the lens moved for only one tick, the first still tick restores full
                        // opacity.
                        TransparentCounter = 0;
                        CurrentState = ShowType.ShowAll;
                        this.Opacity = 1;
                    }
                    else
                    {
                        // After longer motion ShowAllCounter must reach 2, so the lens turns
                        // opaque on the third still tick (counter 0, 1, then 2).
                        if (ShowAllCounter >= 2)
                        {
                            TransparentCounter = 0;
                            CurrentState = ShowType.ShowAll;
                            this.Opacity = 1;
                        }
                    }
                    ShowAllCounter++;
                }
                else
                {
                    //当前状态是全部显示
                    CurrentState = ShowType.ShowAll;
                    ShowAllCounter++;
                    TransparentCounter = 0;
                    this.Opacity = 1;
                }
            }
            //记录这次的位置。
            LastOpacityPoint = pt;
        }

        /// <summary>
        /// Task: To update these parameters by mouse.
        /// 需要更新如下变量startPoint, endPoint, AdornerStartPoint, AdornerEndPoint。
        /// </summary>
        private void UpdatePosition(bool IsJustUpdate)
        {
            //确保鼠标铺获。
            if (!this.IsMouseCaptured)
            {
                // Capture is taken again on every update so moves keep arriving even when the
                // cursor is off the adorner.
                this.CaptureMouse();
            }

            //通过判断是否在当前显示的图像内，来确定放大镜是否显示。
            if (img == null || img.ActualHeight <= 1 || img.ActualWidth <= 1 || zm.ViewportHeight <= 0)
            {
                // An image not yet laid out (size of 1 or less) or an empty viewport leaves every
                // position unchanged.
                return;
            }
            // Viewport test in zm coordinates with a 7-unit margin; outside it the lens detaches.
            Point AtCur = zm.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
            if (AtCur.X < 0 - 7 || AtCur.Y < 0 - 7 || AtCur.X > zm.ViewportWidth + 7 || AtCur.Y > zm.ViewportHeight + 7)
            {
                Detach();
                return;
            }

            //确定鼠标坐标
            endPoint = img.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
            // Jitter filter for plain moves: within 5 units on both axes of the last processed
            // point, it returns before resizing. endPoint is already updated but PreviousPoint is
            // not, so slow drift triggers once it adds up to more than 5. The caller's ImageCrop
            // still crops around the new endPoint.
            if (PreviousPoint != null && !IsJustUpdate)
            {
                if (Math.Abs(endPoint.Value.X - PreviousPoint.Value.X) <= 5)
                {
                    if (Math.Abs(endPoint.Value.Y - PreviousPoint.Value.Y) <= 5)
                    {
                        return;
                    }
                }
            }
            //记录这次的位置。
            PreviousPoint = endPoint;

            //获取放大镜的宽和高。
            double height = zm.ViewportHeight * 0.5 / 2.25;
            // height is the horizontal half-extent and width the vertical one. Start from the
            // viewport height / 4.5, cap it at a third of the zoomed image width, then scale by
            // BoxSizeRate. The vertical half is two thirds of that, capped at a third of the
            // zoomed height. Example: a viewport 900 high, a large image and BoxSizeRate 1 give
            // 200 and 133.3, so the box is 400 × 266.7.
            height = Math.Min(height, img.ActualWidth * (zm.ZmRate / 100) / 3);
            height *= BoxSizeRate;
            double width = height * 0.6666666666666666;
            width = Math.Min(width, img.ActualHeight * (zm.ZmRate / 100) / 3);

            //初始化放大镜的左上、右下坐标
            double AdornerStartPointX = 0;
            double AdornerStartPointY = 0;
            double AdornerEndPointX = 0;
            double AdornerEndPointY = 0;

            // The box is centred on the cursor in zm coordinates.
            AdornerStartPointX = AtCur.X - height;
            AdornerEndPointX = AtCur.X + height;
            AdornerStartPointY = AtCur.Y - width;
            AdornerEndPointY = AtCur.Y + width;

            //调整放大框坐标，以符合规定。
            if (AdornerStartPointX < 0)
            {
                // A box crossing an edge is shifted back inside with its size kept; a cursor at X
                // 50 with half-extent 200 gives 0 to 400 instead of -150 to 250.
                AdornerStartPointX = 0;
                AdornerEndPointX = height * 2;
            }
            if (AdornerStartPointY < 0)
            {
                AdornerStartPointY = 0;
                AdornerEndPointY = 2 * width;
            }
            // The right and bottom shifts run after left and top, so a box larger than the
            // viewport ends flush with the far edge; the Min/Max below then clip any negative
            // start.
            if (AdornerEndPointX > zm.ViewportWidth)
            {
                AdornerStartPointX = zm.ViewportWidth - height * 2;
                AdornerEndPointX = zm.ViewportWidth;
            }
            if (AdornerEndPointY > zm.ViewportHeight)
            {
                AdornerStartPointY = zm.ViewportHeight - width * 2;
                AdornerEndPointY = zm.ViewportHeight;
            }
            AdornerEndPoint = new Point(Math.Min(AdornerEndPointX, zm.ViewportWidth), Math.Min(zm.ViewportHeight, AdornerEndPointY));
            AdornerStartPoint = new Point(Math.Max(0, AdornerStartPointX), Math.Max(0, AdornerStartPointY));

            //更新放大镜中图像的坐标
            currentStartPoint = AdornerStartPoint.Value;
            currentEndPoin = AdornerEndPoint.Value;
            // Corners are mapped into img space for ImageCrop, whose magnification comes from
            // their distance.
            currentStartPoint = zm.TranslatePoint(currentStartPoint, img);
            currentEndPoin = zm.TranslatePoint(currentEndPoin, img);

            //根据鼠标的位置设置放大镜是否可见。
            if (endPoint.Value.X < 0 - 7 || endPoint.Value.Y < 0 - 7 || endPoint.Value.X > img.ActualWidth + 7 || endPoint.Value.Y > img.ActualHeight + 7)
            {
                // Second exit test, in img coordinates with the same 7-unit margin: a cursor
                // inside the viewport but off the image also detaches.
                Detach();
                return;
            }

            SelectionPen.Brush = Brushes.Gray;
            this.InvalidateVisual();


            this.UpdateLayout();
        }

        /// <summary>
        /// Lens corners in img coordinates, written by UpdatePosition and read by ImageCrop.
        /// </summary>
        Point currentStartPoint;
        Point currentEndPoin;
        BitmapSource CurrentBitmap;
        /// <summary>
        /// 通过将鼠标位置的图像放大到固定倍数来进行相切割，以在放大镜中达到显示的效果。
        /// </summary>
        public void ImageCrop()
        {
            //通过放大镜大小的比例来确定需要显示的图像的大小。
            //获取放大镜第一象限顶点的坐标变化值。 
            double rr = Math.Abs(currentEndPoin.X - currentStartPoint.X) / (3 * 2 * ZmRate);
            // rr and rr1 are half the source region: the lens size in img units divided by 6 ×
            // ZmRate. The region is therefore a third of the lens divided by ZmRate, shown 3 ×
            // ZmRate times larger. Example: a lens 400 wide with ZmRate 1 gives rr 66.7, a
            // 133.3-wide region enlarged 3×; ZmRate 1.5 gives 4.5×.
            double rr1 = Math.Abs(currentEndPoin.Y - currentStartPoint.Y) / (3 * 2 * ZmRate);

            //获取实际图像中的区域。放大镜在图像中的位置。
            Point crpLT = new Point();
            Point crpRB = new Point();
            // The crop is centred on the cursor, not on the box centre, so it stays under the
            // cursor even when the box is pushed off-centre at an edge.
            Point zoomLens = endPoint.Value;

            //Rotate
            if (Application.Current.MainWindow is mainWindow
                && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                )
            {

            }
            else
            {
                // Without that chain of main-window objects there is no angle, and nothing is
                // cropped.
                return;
            }

            if (img.ActualWidth == 0 || img.ActualHeight == 0)
            {
                return;
            }

            double angle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
            // Adding 360 and taking the remainder maps common inputs into 0 to 359: -90 becomes
            // 270 and 450 becomes 90. The exact tests below then pick the case.
            angle = Math.Abs((angle + (360)) % (360));

            //根据旋转放大镜动作更新放大镜内图像
            BitmapSource bmps = img.Source as BitmapSource;
            if (bmps != null && bmps.CanFreeze)
                bmps.Freeze();
            int w1 = 0;
            int H1 = 0;
            int w2 = 0;
            int H2 = 0;
            // At 90 and 270 the half-extents swap, because the rotated lens shows the region
            // turned a quarter. Any other angle leaves both corners at (0,0), an empty rectangle
            // that the size check below rejects, so the lens keeps its previous picture.
            if (angle == 0)
            {
                crpLT.X = zoomLens.X - rr;
                crpLT.Y = zoomLens.Y - rr1;
                crpRB.X = zoomLens.X + rr;
                crpRB.Y = zoomLens.Y + rr1;
            }
            else if (angle == 90)
            {
                crpLT.X = zoomLens.X - rr1;
                crpLT.Y = zoomLens.Y - rr;
                crpRB.X = zoomLens.X + rr1;
                crpRB.Y = zoomLens.Y + rr;
            }
            else if (angle == 180)
            {
                crpLT.X = zoomLens.X - rr;
                crpLT.Y = zoomLens.Y - rr1;
                crpRB.X = zoomLens.X + rr;
                crpRB.Y = zoomLens.Y + rr1;
            }
            else if (angle == 270)
            {
                crpLT.X = zoomLens.X - rr1;
                crpLT.Y = zoomLens.Y - rr;
                crpRB.X = zoomLens.X + rr1;
                crpRB.Y = zoomLens.Y + rr;
            }
            //处理放大镜超出页面大小的情况。
            if (crpLT.X < 0)
            {
                // A region past an edge slides back inside, keeping its size where the image
                // allows. A cursor at X 10 with rr 66.7 gives -56.7 to 76.7, which becomes 0 to
                // 133.3.
                crpRB.X = Math.Min(img.ActualWidth, crpRB.X + Math.Abs(crpLT.X));
                crpLT.X = 0;
            }
            if (crpLT.Y < 0)
            {
                crpRB.Y = Math.Min(img.ActualHeight, crpRB.Y + Math.Abs(crpLT.Y));
                crpLT.Y = 0;
            }
            if (crpRB.X > img.ActualWidth)
            {
                crpLT.X = Math.Max(0, crpLT.X - Math.Abs(crpRB.X - img.ActualWidth));
                crpRB.X = img.ActualWidth;
            }
            if (crpRB.Y > img.ActualHeight)
            {
                crpLT.Y = Math.Max(0, crpLT.Y - Math.Abs(crpRB.Y - img.ActualHeight));
                crpRB.Y = img.ActualHeight;
            }
            // Rect built from two points normalises itself, so width and height are never
            // negative; the check below keeps the origin non-negative.
            Rect aaa = new Rect(crpLT, crpRB);
            if (aaa.X < 0 || aaa.Y < 0)
            {
                aaa.X = Math.Max(aaa.X, 0);
                aaa.Y = Math.Max(aaa.Y, 0);
            }

            // Img units are scaled to bitmap pixels by PixelWidth / ActualWidth. For an image
            // shown 800 wide from a 1600-pixel bitmap, X 100 and width 133.3 become pixel X 200
            // and width 266; the int cast truncates.
            w1 = (int)(aaa.Width / img.ActualWidth * bmps.PixelWidth);
            H1 = (int)(aaa.Height / img.ActualHeight * bmps.PixelHeight);
            w2 = (int)(crpLT.X / img.ActualWidth * bmps.PixelWidth);
            H2 = (int)(crpLT.Y / img.ActualHeight * bmps.PixelHeight);

            Int32Rect imageSize = new Int32Rect(w2, H2, w1, H1);

            // A region of one pixel or less is skipped, so the previous picture stays.
            if (imageSize.Height <= 1 || imageSize.Width <= 1)
            {
                return;
            }
            BitmapSource bitmap = new CroppedBitmap(img.Source as BitmapSource, imageSize);
            if (bitmap != null && bitmap.CanFreeze)
                bitmap.Freeze();
            CurrentBitmap = bitmap;
            ShowThisImage(bitmap);
        }

        #region Visual

        /// <summary>
        /// Layout passes straight through to the single presenter. Arrange gives it the adorner's
        /// full size, so content places itself by margins.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            _ContentPresenter.Measure(constraint);
            return _ContentPresenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _ContentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return _ContentPresenter.RenderSize;
        }

        /// <summary>
        /// These overrides expose _Visuals as the visual children; without them the presenter would
        /// not be rendered or hit-tested.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _Visuals[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _Visuals.Count; }
        }


        /// <summary>
        /// Setting Content replaces the whole lens picture; ShowThisImage sets a new Border on
        /// every crop.
        /// </summary>
        public object Content
        {
            get { return _ContentPresenter.Content; }
            set { _ContentPresenter.Content = value; }
        }

        #endregion Visual

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // A transparent fill, unlike a null one, is hit-testable, so the whole adorner area
            // receives wheel and clicks.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));

            if (AdornerStartPoint != null && AdornerEndPoint != null
                 && AdornerStartPoint != null && AdornerEndPoint != null)
            {
                SolidColorBrush brushes = new SolidColorBrush(Colors.Transparent);
                brushes.Opacity = 1;

                //Rotate
                if (Application.Current.MainWindow is mainWindow
                   && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                   )
                {

                }
                else
                {
                    // With no angle source, no outline is drawn.
                    return;
                }

                double angle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                angle = Math.Abs((angle + (360)) % (360));

                // Rect.Transform returns the axis-aligned bounds of the rotated rectangle. At 90
                // or 270 the outline becomes the box with width and height swapped about its
                // centre, matching the Border rotated in ShowThisImage.
                Rect rect = new Rect(AdornerStartPoint.Value, AdornerEndPoint.Value);
                Matrix startmatrix = new Matrix();
                startmatrix.RotateAt(angle, rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                rect.Transform(startmatrix);
                dc.DrawRoundedRectangle(brushes, SelectionPen, rect, 0, 0);
            }
        }

        /// <summary>
        /// 显示放大镜中的图像。
        /// </summary>
        private void ShowThisImage(BitmapSource bmps)
        {
            // Every call builds a fresh set of elements; nothing from the previous crop is reused.
            if (bmps == null)
            {
                return;
            }
            if (bmps.CanFreeze)
            {
                bmps.Freeze();
            }

            //Rotate
            if (Application.Current.MainWindow is mainWindow
                    && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null
                    )
            {

            }
            else
            {
                return;
            }

            double angle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
            angle = Math.Abs((angle + (360)) % (360));

            // Lens rectangle in zm coordinates; the Rectangle bk carries its size and top-left
            // margin to the grid and border.
            Rect myRect = new Rect(AdornerStartPoint.Value, AdornerEndPoint.Value);
            Rectangle bk = new Rectangle();
            bk.Fill = Brushes.White;
            bk.Width = myRect.Width;
            bk.Height = myRect.Height;
            bk.Margin = new Thickness(myRect.Left, myRect.Top, 0, 0);

            //把图片的大小约束在指定的范围内
            Grid _Maingrid = new Grid();
            // Image's default Uniform stretch fits the crop into the grid keeping its aspect, and
            // the gray grid background shows in any leftover space.
            Image imgV = new System.Windows.Controls.Image();
            imgV.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            imgV.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            if (imgV.Source != null && imgV.Source.CanFreeze)
            {
                imgV.Source.Freeze();
            }
            //放大镜内的当前图像。
            imgV.Source = bmps;
            _Maingrid.Width = bk.Width;
            _Maingrid.Height = bk.Height;
            _Maingrid.Margin = new Thickness(0);

            //设置放大镜的颜色。
            _Maingrid.Background = Brushes.Gray;
            _Maingrid.Children.Add(imgV);
            //设置放大镜的显示效果。
            Border bd = new Border();
            bd.CornerRadius = new CornerRadius(5);
            bd.BorderBrush = Brushes.Gray;
            bd.BorderThickness = new Thickness(1);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bd.Padding = new Thickness(0);
            bd.Margin = new Thickness(bk.Margin.Left, bk.Margin.Top, 0, 0);
            bd.Child = _Maingrid;
            // Rotating about the box centre, the same centre OnRender uses, keeps the picture
            // inside the drawn outline; layout still uses the unrotated box.
            bd.RenderTransform = new RotateTransform(angle, bk.Width / 2, bk.Height / 2);
            this.Content = bd;
        }

        /// <summary>
        /// 调用放大镜的消失函数。
        /// </summary>
        public void Detach()
        {
            // Called from UpdatePosition when the cursor leaves the viewport or image. Removal,
            // the IsLenAdornerWorking reset and capture release happen only when zm has an adorner
            // layer; the timer is stopped either way.
            System.Windows.Documents.AdornerLayer layer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(zm);
            if (layer != null && zm != null)
            {
                layer.Remove(this);
                zm.IsLenAdornerWorking = false;
                if (this.IsMouseCaptured)
                {
                    this.ReleaseMouseCapture();
                }
            }
            if (OpacityTimer != null)
            {
                OpacityTimer.IsEnabled = false;
                OpacityTimer.Stop();
                // With the timer null, a later move would have to build a new one, which the
                // parent check in PreviewMouseMove prevents once the adorner is removed.
                OpacityTimer = null;
            }
        }
    }
}
