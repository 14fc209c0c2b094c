/*
 * Declares TabItemClickedSection, an enum naming a left or right section. The aliases above pick
 * WPF or Windows Forms types for names both define, such as MessageBox and Control.
 */
namespace SyleVia.Interface.Tab
{
    #region using directives
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using WpfApplication = System.Windows.Application;
    using WpfButton = System.Windows.Controls.Button;
    using WpfPanel = System.Windows.Controls.Panel;
    using WpfTabControl = System.Windows.Controls.TabControl;
    using WpfUserControl = System.Windows.Controls.UserControl;
    using WpfToolTip = System.Windows.Controls.ToolTip;
    using MessageBox = System.Windows.MessageBox;
    using Control = System.Windows.Controls.Control;
    using Application = System.Windows.Application;
    using DataFormat = System.Windows.Forms.DataFormats.Format;
    using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
    using MessageBoxOptions = System.Windows.Forms.MessageBoxOptions;
    #endregion

    /// <summary>
    /// LeftSection is 0 and RightSection is 1.
    /// </summary>
    public enum TabItemClickedSection
    {
        LeftSection,
        RightSection,
    }
}
