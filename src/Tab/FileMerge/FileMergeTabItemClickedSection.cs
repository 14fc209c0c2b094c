namespace SyleVia.Tab.FileMerge
{
    #region using directives
    using System.Windows.Forms;
    using Utils;
    using Interface;
    using Controls;
    using Utils.Message;
    #endregion

    /// <summary>
    /// Which half of a file-merge tab item received a click.
    /// </summary>
    public enum FileMergeTabItemClickedSection
    {
        LeftSection,
        RightSection,
    }
}
