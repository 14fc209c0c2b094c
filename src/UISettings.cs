/*
 * Declares InterfaceSize, from Small (0) to Big (2), and FocusTarget, which lists None (0) and
 * nine targets.
 */
namespace SyleVia
{
    #region using directives
    using System.Windows.Forms;
    using SyleVia.Controls;
    #endregion

    #region enum InterfaceSize
    public enum InterfaceSize
    {
        Small,
        Medium,
        Big,
    }
    #endregion

    public enum FocusTarget
    {
        None,
        ResizeTextBox,
        SearchTextBox,
        BookControl,
        LeftTabControl,
        RightTabControl,
        CustomTabControl,
        TopRight,
        TopLeft,
        NoteBox
    }
}
