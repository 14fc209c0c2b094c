#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using SyleVia.Controls;

#endregion

namespace SyleVia
{
    /// <summary>
    /// Adorner over a Zoom control that shows where a snapshot was taken: its image in its
    /// rectangle with a dashed border, fading out over about two seconds, then removed. It takes
    /// no input, so the page stays usable under it.
    /// </summary>
    public class ShowSnapShotAdorner : Adorner
    {
        #region Variables

        private SnapShotItem item;
        private Image img;
        private Zoom.Zoom zm;
        private BitmapImage image;
        private Point? startPoint;
        private Point? endPoint;
        private Pen SelectionPen;
        private System.Windows.Threading.DispatcherTimer FadeTimer;

        #endregion

        /// <summary>
        /// startPoint and endPoint are the snapshot's rectangle in Zoom coordinates, valid once the
        /// zoom, angle and scroll of the snapshot are restored.
        /// </summary>
        public ShowSnapShotAdorner(SnapShotItem item, Image img, Zoom.Zoom zm, BitmapImage image, Point? startPoint, Point? endPoint)
            : base(zm)
        {
            this.item = item;
            this.img = img;
            this.zm = zm;
            this.image = image;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            IsHitTestVisible = false;

            SelectionPen = new Pen(Brushes.LightSlateGray, 1);
            SelectionPen.DashStyle = new DashStyle(new double[] { (Int32)2.00 }, 1);

            FadeTimer = new System.Windows.Threading.DispatcherTimer();
            FadeTimer.Interval = TimeSpan.FromMilliseconds(100);
            FadeTimer.Tick += FadeTimer_Tick;
            FadeTimer.Start();
        }

        /// <summary>
        /// Twenty ticks of 0.1 s take the opacity from 1 down to 0; the adorner then detaches and
        /// leaves the layer.
        /// </summary>
        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            Opacity = Math.Max(0, Opacity - 0.05);
            if (Opacity > 0)
            {
                return;
            }
            Detach();
            AdornerLayer myAdornerLayer = AdornerLayer.GetAdornerLayer(zm);
            if (myAdornerLayer != null)
            {
                myAdornerLayer.Remove(this);
            }
        }

        /// <summary>
        /// Stops the fade timer and drops the references, so a removed adorner keeps nothing alive.
        /// </summary>
        public void Detach()
        {
            if (FadeTimer != null)
            {
                FadeTimer.Stop();
                FadeTimer.Tick -= FadeTimer_Tick;
                FadeTimer = null;
            }
            item = null;
            img = null;
            image = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (startPoint.HasValue && endPoint.HasValue)
            {
                Rect myRect = new Rect(startPoint.Value, endPoint.Value);
                if (image != null)
                {
                    dc.DrawImage(image, myRect);
                }
                dc.DrawRectangle(null, SelectionPen, myRect);
            }
        }
    }
}
