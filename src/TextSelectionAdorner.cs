/*
 * A transparent overlay on a canvas that follows a left-button drag and records its start and end
 * points in canvas coordinates. On each drag move, and once more on mouse up, it passes those
 * points to the main window's BookControl. On mouse up it also removes itself from the adorner
 * layer and clears both points.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Utilities;
using SyleVia.Interface;
 
namespace SyleVia
{
    /// <summary>
    /// An adorner for performing a text selection
    /// </summary>
    public class TextSelectionAdorner : Adorner
    {
        private Point? StartPoint;
        private Point? EndPoint;
        private Pen SelectionPen;
        private Canvas canvas;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="canvs">The element being adorned</param>
        public TextSelectionAdorner(Canvas canvs)
            : base(canvs)
        {
            canvas = canvs;
               double thickness = 1;
            SelectionPen = new Pen(Brushes.LightSlateGray, thickness);
            SelectionPen.DashStyle = new DashStyle(new double[] { 2 }, 1);
            Cursor = Cursors.IBeam;
        }

     
        protected override void OnMouseMove(MouseEventArgs e)
        {
         
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    CaptureMouse();
                }

                // Only the first move with the button down sets the anchor. Later moves update
                // only EndPoint.
                if (!StartPoint.HasValue)
                {
                    // The cursor is read in screen coordinates through Win32GetCursorPos and
                    // converted into the canvas's space, so both points are relative to the canvas
                    // rather than to the adorner.
                    StartPoint = canvas.PointFromScreen( Utilities.Utilities.Win32GetCursorPos());
                }
                EndPoint = canvas.PointFromScreen(Utilities.Utilities.Win32GetCursorPos());

                InvalidateVisual();
                UpdateSelection();
            }
            else
            {
                // A move without the button down releases any leftover capture, so mouse events go
                // back to the element under the cursor.
                if (IsMouseCaptured) ReleaseMouseCapture();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Event raised on mouse up
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Passing true marks the final update. It must run before StartPoint and EndPoint are
            // cleared below, because UpdateSelection returns early when either point is null.
            UpdateSelection(true);
        
            // Release the mouse capture and stop tracking it.
            InvalidateVisual();
            if (IsMouseCaptured) ReleaseMouseCapture();

            // Remove the adorner from the adorner layer.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(canvas);
            if (adornerLayer != null)
                adornerLayer.Remove(this);

            StartPoint = null;
            EndPoint = null;
             // The IBeam cursor is restored on the canvas only while the text selector tool is
             // active.
             if (LeftToolBar.ActiveTool == Zoom.ToolType.TextSelector )
             {
                 canvas.Cursor = Cursors.IBeam;
             }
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
            // This covers a mouse up with no drag move before it, where StartPoint was never set.
            if ((!StartPoint.HasValue) || (!EndPoint.HasValue))
            {
                return;
            }

     SyleVia.Controls.BookControl  BookOpenClosedRenderer = ((System.Windows.Application.Current.MainWindow) as mainWindow).allControls.dsfwsdrfr3432;

        

            if (null != BookOpenClosedRenderer)
            {

                if (BookOpenClosedRenderer.ew4r324dsfsd != null
                                && StartPoint.HasValue
                                && StartPoint.HasValue
                                && EndPoint.HasValue
                                && EndPoint.HasValue)
                {


                    BookOpenClosedRenderer.usdfjerjewotxtrewrew(

StartPoint.Value, EndPoint.Value, IsMouseUp);
                }
              
            }
        }
    }
}
