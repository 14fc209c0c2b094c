/*
 * Declares a two-value enum: LeftSection (0) and RightSection (1).
 */
namespace SyleVia.Tab.FileMerge
{
    #region using directives
    using System.Windows.Forms;
    using Interface;
    using Controls;
    #endregion

    public enum FileMergeTabItemClickedSection
    {
        LeftSection,
        RightSection,
    }
}
