using System.Windows.Controls;
using SyleVia.Resources.Languages;

namespace SyleVia.Interface
{
    /// <summary>
    /// Tab control of the right panel: the Titles, Notes and Snapshots tabs, found by their
    /// header text.
    /// </summary>
    public class RightTopTabControl : TabControl
    {
        /// <summary>
        /// Width of the right panel at the last drag of its splitter.
        /// </summary>
        public double prevRightWidth = 0.0;

        /// <summary>
        /// Selects the tab headed Strings.Titles.
        /// </summary>
        public void SelectTitleTab()
        {
            foreach (object item in Items)
            {
                TabItem ti = item as TabItem;
                if (ti != null && ti.Header is TextBlock && (ti.Header as TextBlock).Text == Strings.Titles)
                {
                    SelectedItem = ti;
                    break;
                }
            }
        }
    }
}
