using SyleVia.Controls;

namespace SyleVia
{
    /// <summary>
    /// 主要功能是以Hash存倒页面的定位
    /// </summary>
    public class TabInfo
    {
        #region tab hash info

        public TabControlType TabTybe = TabControlType.None;
        /// <summary>
        /// for hashing library tabitem info
        /// </summary>
        public string LibID;
        /// <summary>
        /// for hashing library tabitem info
        /// </summary>
        public string TopCatID;
        /// <summary>
        /// for hashing library tabitem info
        /// </summary>
        public string SubCatID;
        /// <summary>
        /// for hashing library tabitem info
        /// </summary>
        public string BookID;

        /// <summary>
        /// Only the tab type is set here; the ID fields stay null until assigned.
        /// </summary>
        public TabInfo(TabControlType tt)
        {
            TabTybe = tt;
        }
        #endregion
    }
}
