/*
 * Declares a two-value enum: LeftSection (0) and RightSection (1).
 */
namespace SyleVia.Tab.Right
{
    #region using directives
    using System.Windows.Forms;
    using System.Windows;
    using Interface;
    using Controls;
    #endregion

    public enum RightTabItemClickedSection
    {
        LeftSection,
        RightSection,
    }
}
