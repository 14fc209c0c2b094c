/*
 * Declares ToolType, numbered from None (0) to ZoomLens (16); Max, last at 17, follows every other
 * member.
 */
namespace SyleVia.Zoom
{
    public enum ToolType
    {
        None,
        Pointer,
        Selector,
        PointSelector,
        Rectangle,
        Ellipse,
        Line,
        PolyLine,
        TextSelector,
        Text,
        Pen,
        HighLighter,
        Eraser,
        Snapshot,
        Pan,
        ZoomPlus,
        ZoomLens,
        Max
    }
}
