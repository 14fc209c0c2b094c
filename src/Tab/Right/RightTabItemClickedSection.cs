namespace SyleVia.Tab.Right
{
    #region using directives
    using System.Windows.Forms;
    using System.Windows;
    using Utils;
    using Interface;
    using Controls;
    using Utils.Message;
    #endregion

    /// <summary>
    /// Which half of a right tab item received a click.
    /// </summary>
    public enum RightTabItemClickedSection
    {
        LeftSection,
        RightSection,
    }
}
