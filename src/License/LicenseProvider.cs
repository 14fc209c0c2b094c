namespace SyleVia.License
{
    #region using directives
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.IO.Compression;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using Path = System.IO.Path;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using ListBox = System.Windows.Controls.ListBox;
    using Brush = System.Windows.Media.Brush;
    using Brushes = System.Windows.Media.Brushes;
    using Color = System.Windows.Media.Color;
    using ColorConverter = System.Windows.Media.ColorConverter;
    using Cursors = System.Windows.Input.Cursors;
    using FontFamily = System.Windows.Media.FontFamily;
    using Keyboard = System.Windows.Input.Keyboard;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using Utils;
    using Libraries;
    using WcfServiceSyleVia;
    #endregion

    /// <summary>
    /// Description gives each member its display text. Professional is 0, the default value.
    /// </summary>
    public enum ProductType
    {
        [Description("Professional")] Professional, [Description("CommunityPlus")] CommunityPlus, [Description("Community")] Community
    }

    public enum LicenseTypes
    {
        /// <summary>
        /// Unknown is 0, so an unset license type reads as Unknown.
        /// </summary>
        [Description("Unknown")] Unknown, [Description("Single")] Single, [Description("Volume")] Volume
    }

    public enum LicenseStatus
    {
        /// <summary>
        /// CRACKED is set explicitly to 4, leaving 3 unused. UNDEFINED is 0, the default, and
        /// casting the integer 3 yields an unnamed value.
        /// </summary>
        UNDEFINED, VALID, INVALID, CRACKED = 4
    }
}
