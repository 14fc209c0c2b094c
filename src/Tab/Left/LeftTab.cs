/*
 * Declares two enums: a left or right section, and the four neighbour directions plus None.
 */
namespace SyleVia.Tab.Left
{
    #region using directives
    using System.Windows.Forms;
    using Interface;
    using Controls;
    #endregion

    public enum LeftTabItemClickedSection
    {
        LeftSection,
        RightSection,
    }

    public enum TabItemNeighbors
    {
        LeftHandNeighbor,
        RightHandNeighbor,
        UpHandNeighbor,
        DownHandNeighbor,
        /// <summary>
        /// Last member, value 4.
        /// </summary>
        None,
    }
}
