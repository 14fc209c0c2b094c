#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

#endregion

namespace SyleVia
{
    /// <summary>
    /// Adorner over a Zoom control for the zoom-plus tool: draws the drag rectangle and, on mouse
    /// up, zooms so the dragged part of the page fills the view, then removes itself.
    /// </summary>
    public class ZoomAdorner : Adorner
    {
        #region Variables

        // Drag points in page image coordinates
        private Point? startPoint;
        private Point? endPoint;

        // Drag points in Zoom coordinates, for the drawn rectangle
        Point? AdornerStartPoint = null;
        Point? AdornerEndPoint = null;
        Pen SelectionPen;
        Zoom.Zoom zm;
        Image img;
        bool IsZoomIn;

        VisualCollection _Visuals;
        ContentPresenter _ContentPresenter;
        #endregion

        /// <summary>
        /// dragStartPoint is in img coordinates, StartPoint in Zoom coordinates. Only IsZoomIn true
        /// zooms on mouse up.
        /// </summary>
        public ZoomAdorner(Image img, Zoom.Zoom zm, Point? dragStartPoint, bool IsZoomIn, Point? StartPoint)
            : base(zm)
        {
            this._Visuals = new VisualCollection(this);

            _ContentPresenter = new ContentPresenter();
            _Visuals.Add(_ContentPresenter);

            this.zm = zm;
            this.img = img;
            this.IsZoomIn = IsZoomIn;

            this.startPoint = dragStartPoint;
            this.AdornerStartPoint = StartPoint;

            SelectionPen = new Pen(Brushes.LightSlateGray, 1);
            SelectionPen.DashStyle = new DashStyle(new double[] { (Int32)2.00 }, 1);

            this.CaptureMouse();

            Rectangle vw = new Rectangle();
            vw.Width = this.zm.RenderSize.Width;
            vw.Height = this.zm.RenderSize.Height;
            vw.Fill = Brushes.Transparent;
            this.Content = vw;
        }

        #region Override

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    CaptureMouse();
                }

                endPoint = img.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                AdornerEndPoint = zm.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());

                InvalidateVisual();
            }
            else
            {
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
        /// A click with no movement leaves endPoint null, so nothing is zoomed.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured) ReleaseMouseCapture();

            if (endPoint.HasValue && startPoint.HasValue && AdornerStartPoint.HasValue && AdornerEndPoint.HasValue)
            {
                ZoomToSelection();
            }

            zm.IsZoomPlusDragged = false;
            zm.IsZoomPlusDown = false;

            AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(zm);
            if (myAdornerLayer != null)
            {
                myAdornerLayer.Remove(this);
            }
            e.Handled = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // without a background the OnMouseMove event would not be fired
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(this.RenderSize));

            if (AdornerStartPoint.HasValue && AdornerEndPoint.HasValue)
            {
                SolidColorBrush scb = new SolidColorBrush(Colors.Gray);
                scb.Opacity = 0.35;
                dc.DrawRectangle(scb, SelectionPen, new Rect(AdornerStartPoint.Value, AdornerEndPoint.Value));
            }
        }
        #endregion

        #region Zoom

        /// <summary>
        /// The box is handed to the Zoom in page image coordinates; zerwerwezge zooms it to fill
        /// the view and centres it.
        /// </summary>
        private void ZoomToSelection()
        {
            if (IsZoomIn)
            {
                zm.zerwerwezge(startPoint.Value, endPoint.Value);
            }
        }
        #endregion
    }
}
