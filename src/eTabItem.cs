using System.Windows;
using System.Windows.Controls;

namespace SyleVia
{
    public class eTabItem : TabItem
    {

        /// <summary>
        /// Makes WPF look up a default style keyed to eTabItem instead of TabItem's.
        /// </summary>
        static eTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(eTabItem), new FrameworkPropertyMetadata(typeof(eTabItem)));
        }

    }
}
