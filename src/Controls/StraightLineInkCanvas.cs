/*
 * Straightens ink to a horizontal or vertical line while straight mode is on, which means
 * IsShiftKeyPressed, or IsStraightPen with IsUsingPen, or IsStraightHighlighter with
 * IsUsingHighlighter. FilterPlugin sees live input first: it picks a direction once the pen has
 * moved at least 3 units and snaps each packet's points to it. CustomDynamicRenderer then flags
 * the stroke as in progress on stylus down. When the stroke is collected, StraightLineInkCanvas
 * either rebuilds it from snapped points or drops it when no direction was picked. All of this
 * state lives in static fields, so every instance shares one mode and one direction.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Input.StylusPlugIns;

namespace SyleVia.Controls
{
	/// <summary>
	/// Inherit the InkCanvas and replace the stylus point with new point which has been aligned to horizontal or vertical direction
	/// </summary>
    public class StraightLineInkCanvas : InkCanvas
    {
        
        /// <summary>
        /// These mode flags are static and read by both plugins, so changing them affects every
        /// StraightLineInkCanvas at once.
        /// </summary>
        public static bool IsShiftKeyPressed = false;//indicates move direction
        /// <summary>
        /// Gets a new value on each application run, so it can't match data written in an earlier
        /// run.
        /// </summary>
        public static Guid STRAIGHTLINEINKCANVAS_STROKE_INDEX_PROPERTY = Guid.NewGuid();
        /// <summary>
        /// While true, OnStrokeCollected passes strokes through unchanged. CustomDynamicRenderer
        /// sets it to false on stylus down in straight mode, and it goes back to true once the
        /// rebuilt stroke is added.
        /// </summary>
        public static bool IsDoneWithNewStroke = true;//indicates a new stroke input start

        public static bool IsStraightPen = true;//indicates straight pen
        public static bool IsUsingPen = false;//indicates pen
        public static bool IsUsingHighlighter = false;//indicates highlighter
        public static bool IsStraightHighlighter = true;//indicates straight highlighter

		/// <summary>
		/// The dynamic renderer. use this to deal with input points
		/// </summary>
        private CustomDynamicRenderer customRenderer = new CustomDynamicRenderer();

        /// <summary>
        /// Swaps in customRenderer and inserts the filter at the renderer's index, which shifts the
        /// renderer one place later. For example, with the renderer at index 0, the filter goes to
        /// 0 and the renderer moves to 1.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            

            //only add FilterPlugin
            FilterPlugin Filter = new FilterPlugin();
            //custom dynamic renderer must be after filterplugin, so deal the points filter from FilterPlugin firstly 
            DynamicRenderer = customRenderer;
            int indexDynamicRenderer = this.StylusPlugIns.IndexOf(DynamicRenderer);
            this.StylusPlugIns.Insert(indexDynamicRenderer, Filter);


        }


        /// <summary>
        /// StylusPoint is a struct, so the argument is a copy; callers must store the returned
        /// value back into the collection for the change to stick.
        /// </summary>
        private static StylusPoint WithPosition(StylusPoint point, double x, double y)
        {
            point.X = x;
            point.Y = y;
            return point;
        }

        protected override void OnStrokeCollected(InkCanvasStrokeCollectedEventArgs e)
        {
            // In straight mode, a stroke for which FilterPlugin never chose a direction is taken
            // out of Strokes and not passed to the base, so it is discarded.
            if (IsShiftKeyPressed ||
                ((IsStraightPen && IsUsingPen) || (IsStraightHighlighter && IsUsingHighlighter)))
            {
                if (!FilterPlugin.IsHorizontalDirection && !FilterPlugin.IsVerticalDirection)
                {
                    if (this.Strokes.Contains(e.Stroke))
                    {
                        this.Strokes.Remove(e.Stroke);
                    }
                    return;
                }
            }

            if (IsDoneWithNewStroke)
            {
                base.OnStrokeCollected(e);
                return;
            }
            // Snaps a clone of the points, so the collected stroke's own points are left
            // untouched.
            StylusPointCollection stylusPoints = e.Stroke.StylusPoints.Clone();
            double x = Math.Abs(stylusPoints[0].X - stylusPoints[stylusPoints.Count - 1].X);
            double y = Math.Abs(stylusPoints[0].Y - stylusPoints[stylusPoints.Count - 1].Y);
            if (IsShiftKeyPressed ||
                ((IsStraightPen && IsUsingPen) || (IsStraightHighlighter && IsUsingHighlighter)))
            {
                // Horizontal keeps each X and uses the first point's Y; for example, (0,5),
                // (10,7), (20,6) become (0,5), (10,5), (20,5). Vertical does the same with X.
                if (FilterPlugin.IsHorizontalDirection)
                {
                    for (int i = 0; i < stylusPoints.Count; i++)
                    {
                        stylusPoints[i] = WithPosition(stylusPoints[i], stylusPoints[i].X, stylusPoints[0].Y);
                    }
                }
                else if (FilterPlugin.IsVerticalDirection)
                {
                    for (int i = 0; i < stylusPoints.Count; i++)
                    {
                        stylusPoints[i] = WithPosition(stylusPoints[i], stylusPoints[0].X, stylusPoints[i].Y);
                    }
                }
                else if (x > y)
                {
                    for (int i = 0; i < stylusPoints.Count; i++)
                    {
                        stylusPoints[i] = WithPosition(stylusPoints[i], stylusPoints[i].X, stylusPoints[0].Y);
                    }
                }
                else
                {
                    for (int i = 0; i < stylusPoints.Count; i++)
                    {
                        stylusPoints[i] = WithPosition(stylusPoints[i], stylusPoints[0].X, stylusPoints[i].Y);
                    }
                }
            }
            // Builds a new Stroke with the original DrawingAttributes and replaces the collected
            // stroke with it. Base handlers are then raised with args for the new stroke, so they
            // see the straightened line.
            if (stylusPoints != null)
            {
                Stroke stroke = new Stroke(stylusPoints);
                stroke.DrawingAttributes = e.Stroke.DrawingAttributes;
                if (this.Strokes.Contains(e.Stroke))
                {
                    this.Strokes.Remove(e.Stroke);
                }
                IsDoneWithNewStroke = true;
                this.Strokes.Add(stroke);
                InkCanvasStrokeCollectedEventArgs newArgs = new InkCanvasStrokeCollectedEventArgs(stroke);
                base.OnStrokeCollected(newArgs);
            }
        }
    }
    /// <summary>
    /// Use this to filter the input points for horizontal or vertical direction
    /// </summary>
    class CustomDynamicRenderer : DynamicRenderer
    {
        /// <summary>
        /// Marks a new stroke as in progress only in straight mode, so OnStrokeCollected rebuilds
        /// only strokes that began in that mode.
        /// </summary>
        protected override void OnStylusDown(RawStylusInput rawStylusInput)
        {
            if (StraightLineInkCanvas.IsShiftKeyPressed ||
                ((StraightLineInkCanvas.IsStraightPen && StraightLineInkCanvas.IsUsingPen) || (StraightLineInkCanvas.IsStraightHighlighter && StraightLineInkCanvas.IsUsingHighlighter)))
            {
                StraightLineInkCanvas.IsDoneWithNewStroke = false;
            }
            base.OnStylusDown(rawStylusInput);
        }
    }

    /// <summary>
    /// Deal with input points
    /// </summary>
    class FilterPlugin : StylusPlugIn
    {
        /// <summary>
        /// Static, reset on every stylus down, and read by StraightLineInkCanvas.OnStrokeCollected
        /// once the stroke is finished.
        /// </summary>
        public static bool IsHorizontalDirection = false;
        public static bool IsVerticalDirection = false;
        protected override void OnStylusDown(RawStylusInput rawStylusInput)
        {
            IsHorizontalDirection = false;
            IsVerticalDirection = false;
            // The first point of the down packet becomes the anchor for direction detection and
            // for snapping.
            startPoint = rawStylusInput.GetStylusPoints()[0];
            base.OnStylusDown(rawStylusInput);
            StraitLineFilter(rawStylusInput);
        }
        protected override void OnStylusMove(RawStylusInput rawStylusInput)
        {
            // Only the first point of each move packet is compared with startPoint.
            StylusPoint currentPoint = rawStylusInput.GetStylusPoints()[0];
            double deltaX = Math.Abs(currentPoint.X - startPoint.X);
            double deltaY = Math.Abs(currentPoint.Y - startPoint.Y);
            if (StraightLineInkCanvas.IsShiftKeyPressed ||
                ((StraightLineInkCanvas.IsStraightPen && StraightLineInkCanvas.IsUsingPen) || (StraightLineInkCanvas.IsStraightHighlighter && StraightLineInkCanvas.IsUsingHighlighter)))
            {
                if (!IsHorizontalDirection && !IsVerticalDirection)
                {
                    // The direction is chosen at most once per stroke. Vertical wins if deltaY ≥
                    // 2·deltaX, horizontal if deltaX ≥ 1.2·deltaY. For example, dx 6 and dy 2 give
                    // horizontal; dx 4 and dy 5 satisfy neither rule, so the direction stays
                    // undecided and is checked again on the next move.
                    if ((deltaX >= 3) || (deltaY >= 3))
                    {
                        if (deltaY >= 2 * deltaX)
                        {
                            IsVerticalDirection = true;
                            theX = startPoint.X;
                        }
                        else if (deltaX >= 1.2 * deltaY)
                        {
                            IsHorizontalDirection = true;
                            theY = startPoint.Y;
                        }

                    }
                }
            }
            // Call the base-class implementation
            base.OnStylusMove(rawStylusInput);
            StraitLineFilter(rawStylusInput);
        }

        private double theX = 0;
        private double theY = 0;
        private StylusPoint startPoint;

        /// <summary>
        /// The final packet is snapped too, so the last points also follow the chosen line.
        /// </summary>
        protected override void OnStylusUp(RawStylusInput rawStylusInput)
        {
            base.OnStylusUp(rawStylusInput);
            StraitLineFilter(rawStylusInput);
        }

        /// <summary>
        /// Snaps every point in the packet. With a vertical direction X is fixed at theX, with a
        /// horizontal one Y is fixed at theY, and with no direction yet every point collapses onto
        /// startPoint, so the live ink stays a dot until a direction is picked. Points are edited
        /// as copies and written back with SetStylusPoints.
        /// </summary>
        private void StraitLineFilter(RawStylusInput rawStylusInput)
        {
            StylusPointCollection points = rawStylusInput.GetStylusPoints();
            for (int i = 0; i < points.Count; i++)
            {
                StylusPoint p = points[i];
                if (StraightLineInkCanvas.IsShiftKeyPressed ||
                    ((StraightLineInkCanvas.IsStraightPen && StraightLineInkCanvas.IsUsingPen) || (StraightLineInkCanvas.IsStraightHighlighter && StraightLineInkCanvas.IsUsingHighlighter)))
                {
                    if (IsVerticalDirection)
                    {
                        p.X = theX;
                    }
                    else if (IsHorizontalDirection)
                    {
                        p.Y = theY;
                    }
                    else
                    {
                        p.X = startPoint.X;
                        p.Y = startPoint.Y;
                    }

                }
                points[i] = p;
            }
            rawStylusInput.SetStylusPoints(points);
        }
    }
}
