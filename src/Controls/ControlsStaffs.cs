/*
 * Declares enums used across the controls namespace, plus two data holders, SearchData and
 * HighlightData, whose public fields carry values with no logic of their own.
 */
namespace SyleVia.Controls
{
    #region using directives
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using Microsoft.Win32;
    #endregion

    #region enum ImageType
    public enum ImageType
    {
        Super,
        Big,
        Small,
        Tiny,
        Super2
    }
    #endregion

    #region enum Directory Type
    /// <summary>
    /// Internal, so only this assembly can name it, unlike the public enums around it.
    /// </summary>
    internal enum DirectoryType
    {
        Lib,
        TopCat,
        SubCat,
        None
    }
    #endregion

    #region enum Direction
    public enum Direction
    {
        None,
        DecreasePageNum,
        IncreasePageNum,
    }
    #endregion

    #region enum PageUpdateStatus
    /// <summary>
    /// Values count up from 0 in declaration order, so Nothing is 0, None is 1, First is 2 and
    /// Twelfth is 13; inserting or reordering members renumbers every one after it wherever values
    /// are stored or cast.
    /// </summary>
    public enum PageUpdateStatus
    {
        Nothing,
        None,
        First,
        Second,
        Third,
        Forth,
        Fifth,
        Sixth,
        Seventh,
        Eighth,
        Nineth,
        Tenth,
        Eleventh,
        Twelfth
    }
    #endregion

    #region enum SearchOption
    public enum SearchOption
    {
        Page,
        Book,
        Library,
        Note,
        Web,
        Advanced,
        None,
    }
    #endregion

    #region enum PathType
    public enum PathType
    {
        SinglePDFFile,
        MultiplePDFFiles,
        MixFolderAndPDFFiles,
        FoldersOnly,
        LibraryFoldersOnly,
        TopCatFoldersOnly,
        SubCatFoldersOnly,
        GoUp,
        None,
    }
    #endregion

    #region enum TabControlType
    /// <summary>
    /// Control kinds and item kinds share one numbering: LeftTopTabControl is 0, LeftTopTabItem is
    /// 4, BookControl is 8 and None is 9.
    /// </summary>
    public enum TabControlType
    {
        LeftTopTabControl,
        LeftTabControl,
        CustomTabControl,
        RightTabControl,

        LeftTopTabItem,
        LeftTabItem,
        CustomTabItem,
        RightTabItem,
        BookControl,

        None,
    }
    #endregion

    public class SearchData
    {
        public string Text;
        public SearchControl sc;
        public bool IsNewSearch;
        /// <summary>
        /// Starts true, so a new SearchData is limited unless a caller sets this to false.
        /// </summary>
        public bool IsLimitedNumberOfResults = true;
    }

    public class HighlightData
    {
        public MyHighlight mhl;
        public BookControl bkc;
    }
}
