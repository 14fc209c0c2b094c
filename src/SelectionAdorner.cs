using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia
{
    /// <summary>
    /// Adorner over a Zoom control for a drag with the selector tool. It selects the page text
    /// under the dragged box, like TextSelectionAdorner does for the text tool, with the points
    /// mapped into the text canvas.
    /// </summary>
    public class SelectionAdorner : Adorner
    {
        private Point? StartPoint;
        private Point? EndPoint;
        private Canvas canvas;
        private Zoom.Zoom zm;
        private Image img;

        /// <summary>
        /// The start point is the cursor position when the Zoom recognises the drag, a few pixels
        /// from the press.
        /// </summary>
        public SelectionAdorner(Canvas canvs, Zoom.Zoom zm, Image img)
            : base(zm)
        {
            canvas = canvs;
            this.zm = zm;
            this.img = img;
            if (canvas != null)
            {
                StartPoint = canvas.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
            }
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    CaptureMouse();
                }
                if (canvas != null)
                {
                    EndPoint = canvas.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());
                }
                InvalidateVisual();
                UpdateSelection();
            }
            else
            {
                if (IsMouseCaptured) ReleaseMouseCapture();
            }
            e.Handled = true;
        }

        /// <summary>
        /// The last update is flagged as mouse up, which keeps the selected text; then the adorner
        /// removes itself.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            UpdateSelection(true);

            InvalidateVisual();
            if (IsMouseCaptured) ReleaseMouseCapture();

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(zm);
            if (adornerLayer != null)
                adornerLayer.Remove(this);

            StartPoint = null;
            EndPoint = null;
            e.Handled = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // without a background the OnMouseMove event would not be fired !
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }

        private void UpdateSelection(bool IsMouseUp = false)
        {
            if ((!StartPoint.HasValue) || (!EndPoint.HasValue))
            {
                return;
            }

            SyleVia.Controls.BookControl bookControl = ((System.Windows.Application.Current.MainWindow) as mainWindow).allControls.dsfwsdrfr3432;
            if (bookControl != null && bookControl.ew4r324dsfsd != null)
            {
                bookControl.usdfjerjewotxtrewrew(StartPoint.Value, EndPoint.Value, IsMouseUp);
            }
        }
    }
}
