/*
 * Lets the user drag a rectangle over the Zoom control, draws it as a dashed, translucent box, and
 * on mouse up copies that area of the rendered zoom control to the clipboard and the snapshot
 * list. The constructor records the start points and captures the mouse. OnMouseMove updates the
 * end points and redraws. OnMouseUp either runs ImageCrop or removes the adorner straight away.
 * ImageCrop renders, crops and stores CurrentBitmap, then calls UpdateSnapshotTab and
 * AnimationThisImage, and a flash animation's Completed handler finally removes the adorner from
 * the zoom control's adorner layer. The static DPI values are shared by all instances and
 * overwritten by each constructor.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using SyleVia.Utilities;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Zoom;

#endregion

namespace SyleVia
{
    public class SnapShotAdorner : Adorner
    {
        #region Variables

        // 选择绘制边界的点，矩形绘制根据它们确定
        private Point? startPoint;
        /// <summary>
        /// Stays null until a mouse move with the left button held, so a click without dragging
        /// skips the crop in OnMouseUp.
        /// </summary>
        private Point? endPoint;

        // Line
        Point? AdornerStartPoint = null;
        /// <summary>
        /// The Adorner pair drives drawing, the flash animation's position and the stored snapshot;
        /// its start comes from a separate constructor argument, while its end is the same cursor
        /// point as endPoint.
        /// </summary>
        Point? AdornerEndPoint = null;
        Pen SelectionPen;
        Zoom.Zoom zm;
        Image img;

        /// <summary>
        /// Read once per construction from the screen and used both to size the render bitmap and
        /// to convert DIPs to pixels in UnitsToPx.
        /// </summary>
        private static double s_dpiX;
        private static double s_dpiY;

        // 支持 Visual 的集合
        VisualCollection _Visuals;

        // Contentpresenter
        ContentPresenter _ContentPresenter;

        /// <summary>
        /// Holds the last cropped bitmap so UpdateSnapshotTab, called right after it is set, can
        /// wrap it in a SnapShotItem.
        /// </summary>
        private BitmapSource CurrentBitmap;
        #endregion



        public SnapShotAdorner(Image img, Zoom.Zoom zm, Point? dragStartPoint, Point? StartPoint)
            : base(zm)
        {
            // Parenting the collection to this adorner makes the content presenter a real visual
            // child, reported through GetVisualChild and VisualChildrenCount.
            this._Visuals = new VisualCollection(this);

            _ContentPresenter = new ContentPresenter();
            _Visuals.Add(_ContentPresenter);

            // aquire screen dpi values
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            // Desktop graphics DPI, e.g. 96 at 100% scaling and 144 at 150%.
            s_dpiX = g.DpiX;
            s_dpiY = g.DpiY;

            this.zm = zm;
            this.img = img;

            this.startPoint = dragStartPoint;
            this.AdornerStartPoint = StartPoint;

            double borderThickness = 1;
            // The pen width is scaled against ZmRate as a percentage: at 200 it is 1.2 / 2 = 0.6,
            // at 50 it is 2.4; a zero or negative rate keeps width 1.
            if (this.zm.ZmRate > 0)
            {
                borderThickness = 1.2 / (this.zm.ZmRate / 100);
            }
            SelectionPen = new Pen(Brushes.LightSlateGray, borderThickness);
            // The dash array {2} with offset 1 gives dashes and gaps two pen widths long.
            SelectionPen.DashStyle = new DashStyle(new double[] { (Int32)2.00 }, 1);

            // Capturing keeps move and up events coming here even when the cursor leaves the
            // adorner.
            this.CaptureMouse();

            // A transparent rectangle as big as the zoom control becomes the content, so measuring
            // the presenter gives the adorner the whole zoom area.
            Rectangle vw = new Rectangle();
            vw.Width = this.zm.RenderSize.Width;
            vw.Height = this.zm.RenderSize.Height;
            vw.Opacity = 0.2;
            vw.Fill = Brushes.Transparent;
            this.Content = vw;
        }



        #region Override


        // 鼠标移动事件
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    CaptureMouse(); 
                }

                // Update the drag rectangle being defined
                endPoint = zm.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                // Both end points are the same cursor position converted from screen to zoom
                // control coordinates.
                AdornerEndPoint = zm.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());

                // The brush alternates with the dragged distance modulo 3, giving a flicker while
                // dragging: distance 4.5 leaves 1.5, so slate gray; distance 6 leaves 0, so light
                // gray.
                if ((endPoint.Value - startPoint.Value).Length % 3 > 1)
                {
                    this.SelectionPen.Brush = Brushes.LightSlateGray;
                }
                else
                {
                    this.SelectionPen.Brush = Brushes.LightGray;
                }


                // Force redraw
                InvalidateVisual();
            }
            else
            {
                // Release the mouse capture and stop tracking it
                if (IsMouseCaptured) ReleaseMouseCapture();
            }

            e.Handled = true;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _ContentPresenter.Measure(constraint);
            return _ContentPresenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Content is always arranged from the origin over the full size, so the margins of the
            // flash grid place it in adorner coordinates.
            _ContentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return _ContentPresenter.RenderSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _Visuals[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _Visuals.Count; }
        }

        public Object Content
        {
            get { return _ContentPresenter.Content; }

            set { _ContentPresenter.Content = value; }
        }

        /// <summary>
        /// 鼠标抬起时退出选择状态
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            InvalidateVisual();

            // Without a prior drag move there is no end point, so the adorner is just removed.
            if (endPoint.HasValue && startPoint.HasValue)
            {
                ImageCrop();
            }
            else
            {
                myDoubleAnimation_Completed(this, EventArgs.Empty);
            }


            if (IsMouseCaptured) ReleaseMouseCapture();

            // The zoom control's snapshot flags are cleared on every mouse up, whether or not a
            // crop happened.
            zm.IsSnapShotDragged = false;
            zm.IsSnapShotDown = false;

            e.Handled = true;

        }

        /// <summary>
        /// 处理线条显示
        /// </summary>
        /// <param name="dc"></param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // without a background the OnMouseMove event would not be fired
            // Alternative: implement a Canvas as a child of this adorner, like
            // the ContentPresenter
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));


            if (AdornerStartPoint.HasValue && AdornerEndPoint.HasValue)
            {
                if (AdornerStartPoint.HasValue && AdornerEndPoint.HasValue)
                {
                    SolidColorBrush scb = new SolidColorBrush(Colors.Gray);
                    scb.Opacity = 0.35;
                    // Rect accepts the two corners in any order, so dragging up or left still
                    // draws a normal box.
                    dc.DrawRectangle(scb, SelectionPen, new Rect(AdornerStartPoint.Value, AdornerEndPoint.Value));
                }
            }
        }
        #endregion



        #region Image crop

        public void ImageCrop()
        {
            Thickness mg = ImageMargin();

            Rect newZm = new Rect(startPoint.Value, endPoint.Value);
            // Only the origin is moved to 0; Width and Height stay as dragged, and the clamp
            // against the image size below trims any overrun.
            if (newZm.X < 0 || newZm.Y < 0)
            {
                newZm.X = Math.Max(newZm.X, 0);
                newZm.Y = Math.Max(newZm.Y, 0);
            }
            Point unitsSelectedSize = UnitsToPx(newZm.Width, newZm.Height);
            // The image margin is added so locations are measured against the bitmap rendered from
            // the zoom control; all values become device pixels, e.g. 100 DIPs at 144 DPI is 150
            // pixels.
            Point unitsSelectedLocation = UnitsToPx(newZm.Left + mg.Left, newZm.Top + mg.Top);
            Point unitsImageSize = UnitsToPx(zm.RenderSize.Width + mg.Left, zm.RenderSize.Height + mg.Top);

            // Keeps the crop inside the rendered bitmap and non-negative: image width 900,
            // location 850, selected 100 gives 50.
            unitsSelectedSize.X = Math.Max(Math.Min(unitsImageSize.X - unitsSelectedLocation.X, unitsSelectedSize.X), 0);
            unitsSelectedSize.Y = Math.Max(Math.Min(unitsImageSize.Y - unitsSelectedLocation.Y, unitsSelectedSize.Y), 0);
            // An empty selection ends without touching the clipboard.
            if (unitsSelectedSize.X == 0 || unitsSelectedSize.Y == 0)
            {
                myDoubleAnimation_Completed(this, EventArgs.Empty);
                return;
            }

            Int32Rect cropRect = new Int32Rect((int)unitsSelectedLocation.X, (int)unitsSelectedLocation.Y,
                    (int)unitsSelectedSize.X, (int)unitsSelectedSize.Y);

            // Rendering at screen DPI with a pixel-sized bitmap makes its pixels line up with the
            // pixel crop rectangle.
            RenderTargetBitmap rerfbdBmp = new RenderTargetBitmap(
                                (int)unitsImageSize.X,
                                (int)unitsImageSize.Y,
                                s_dpiX, s_dpiY, PixelFormats.Default);

            rerfbdBmp.Render(zm);

            BitmapSource bmpSource = new CroppedBitmap(rerfbdBmp, cropRect);

            //when zoom  scale  is too low, crop image may be overlappd
            if (bmpSource != null && bmpSource.CanFreeze)
            {
                bmpSource.Freeze();
            }


            Clipboard.Clear();
            Clipboard.SetImage(bmpSource);

            // CurrentBitmap must be set before UpdateSnapshotTab, which reads it; the animation
            // runs last because its completion removes this adorner.
            this.CurrentBitmap = bmpSource;
            this.UpdateSnapshotTab();

            AnimationThisImage(bmpSource);
        }

        #endregion

        #region update snapshot UI
        public void UpdateSnapshotTab()
        {
            // Each missing piece (tab control, snapshot tab, view control, bitmap) makes the
            // method return silently.
            TabControl myrighttabctr = Application.Current.MainWindow.FindName("RightTopTabControl") as TabControl;
            if (myrighttabctr == null)
            {
                return;
            }
            foreach(TabItem ti in myrighttabctr.Items)
            {
                // The snapshot tab is found by comparing a TextBlock header with the localized
                // Snapshots string; the first match is selected.
                if (ti.Header is TextBlock)
                {
                    TextBlock headerText = ti.Header as TextBlock;
                    if (headerText.Text != null && headerText.Text == SyleVia.Resources.Languages.Strings.Snapshots)
                    {
                        myrighttabctr.SelectedItem = ti;
                        break;
                    }
                }
            }
            if (myrighttabctr.SelectedItem == null)
            {
                return;
            }
            SnapshotViewControl mySnapShots = ((myrighttabctr.SelectedItem as TabItem)
                                        .FindName("mySnapShots")) as SnapshotViewControl;
            if (mySnapShots == null)
            {
                return;
            }

            if (mySnapShots.AllShots == null)
            {
                // The shot collection is created on first use.
                mySnapShots.AllShots = new SnapShots();
            }

            if (this.CurrentBitmap == null)
            {
                return;
            }
            if (CurrentBitmap.CanFreeze)
            {
                CurrentBitmap.Freeze();
            }


            double wdth = CurrentBitmap.Width;
            double hght = CurrentBitmap.Height;
            // Zero-sized bitmaps are not added.
            if (wdth <= 0 || hght <= 0)
            {
                return;
            }
            SnapShotItem snapshot1 = new SnapShotItem(CurrentBitmap);

            dfsdfderew bottomrightItem = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd;
            // Book, page and view metadata are copied only when the current item is present;
            // otherwise the shot holds just the bitmap.
            if (bottomrightItem != null)
            {
                snapshot1.BookID = bottomrightItem.dsf3r3d; 
                snapshot1.PageNum = bottomrightItem.dfg43dfg4534dfg;

                snapshot1.LibID = bottomrightItem.fgfdgdfgfddf;
                snapshot1.TopCatID = bottomrightItem.ghjntytyertre;
                snapshot1.SubCatID = bottomrightItem.ghfghfg545;

                snapshot1.BookTitle = bottomrightItem.sdfsdfe;

                snapshot1.startPoint = this.AdornerStartPoint;
                snapshot1.endPoint = this.AdornerEndPoint;
                snapshot1.Angle = bottomrightItem.gfddf4578hnbv454ghfgd;
                snapshot1.ZoomRate = zm.ZmRate;
                snapshot1.VerticalOffset = zm.VerticalOffset;
                snapshot1.HorizontalOffset = zm.HorizontalOffset;
                snapshot1.IsImageSaved = false;
                //zm mapped to scrollviewer
                snapshot1.X_OffSet = img.TranslatePoint(new System.Windows.Point(0, 0), zm).X;
                snapshot1.Y_OffSet = img.TranslatePoint(new System.Windows.Point(0, 0), zm).Y;
            }
            (System.Windows.Application.Current.MainWindow as mainWindow).OpenRightTab(false);
            mySnapShots.AllShots.AddShot(snapshot1);

            // After adding, the first list entry is selected and scrolled into view, and the list
            // is rebound to the collection.
            mySnapShots.LbxMenu.SelectedIndex = 0;

            mySnapShots.LbxMenu.ScrollIntoView(mySnapShots.LbxMenu.Items[0]);
            mySnapShots.LbxMenu.DataContext = mySnapShots.AllShots;
        }

        #endregion


        #region Animation

        /// <summary>
        /// 闪烁
        /// </summary>
        /// <param name="bmps"></param>
        private void AnimationThisImage(BitmapSource bmps)
        {
            SnapShotAdorner ai = this;
            Rect myRect = new Rect(AdornerStartPoint.Value, AdornerEndPoint.Value);

            Rectangle shadow = new Rectangle();
            shadow.Fill = Brushes.White;
            shadow.Width = myRect.Width;
            shadow.Height = myRect.Height;
            shadow.Margin = new Thickness(myRect.Left, myRect.Top, 0, 0);

            // A gray grid holding the snapshot, inset by 1, is placed exactly over the selection
            // and replaces the transparent content.
            Grid gd = new Grid();
            Image img1 = new Image();
            img1.HorizontalAlignment = HorizontalAlignment.Stretch;
            img1.VerticalAlignment = VerticalAlignment.Stretch;
            img1.Margin = new Thickness(1);
            if (img1.Source != null && img1.Source.CanFreeze)
            {
                img1.Source.Freeze();
            }
            img1.Source = bmps;

            gd.Width = myRect.Width;
            gd.Height = myRect.Height;
            gd.Margin = new Thickness(myRect.Left, myRect.Top, 0, 0);
            gd.Background = Brushes.Gray;
            gd.Children.Add(img1);

            ai.Content = gd;

            // Opacity goes 1 to 0 in 0.08 s and back, a 0.16 s flash.
            DoubleAnimation animation1 = new DoubleAnimation 
            {
                From = 1,
                To = 0,
                Duration = new Duration(TimeSpan.FromSeconds(0.08)),
                AutoReverse = true
            };
            // Completion removes the adorner, so every mouse-up path ends with this handler,
            // directly or after the flash.
            animation1.Completed += new EventHandler(myDoubleAnimation_Completed);

            Storyboard stb1 = new Storyboard
            {
                Children = {animation1}
            };

            Storyboard.SetTarget(stb1, img1);
            Storyboard.SetTargetProperty(animation1, new PropertyPath(UIElement.OpacityProperty));
            // Beginning with this adorner as the containing object ties the storyboard to it.
            stb1.Begin(ai);

        }

        private void myDoubleAnimation_Completed(System.Object sender, System.EventArgs e)
        {
            // The layer can be null when the zoom control is not under an adorner decorator; then
            // nothing is removed.
            AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(zm);
            if (myAdornerLayer != null)
            {
                myAdornerLayer.Remove(this);
            }
        }

        #endregion

        #region Other method

        /// <summary>
        /// 算上图片imgbox的边框相对zoom位置
        /// </summary>
        /// <returns></returns>
        private Thickness ImageMargin()
        {
            Thickness m = new Thickness(0);
            if (img != null)
            {
                // The image's margin is its offset inside the zoom control; without an image the
                // offset is zero.
                m = img.Margin;
            }
            return m;
        }
        private Point UnitsToPx(double x, double y)
        {
            // Converts DIPs (1/96 inch) to device pixels and truncates: 33 at 120 DPI is 41.25,
            // stored as 41.
            return new Point((int)(x * s_dpiX / 96), (int)(y * s_dpiY / 96));
        }
        #endregion
    }
}
