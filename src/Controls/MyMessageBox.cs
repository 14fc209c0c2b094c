/*
 * Static entry point for the yes/no box; Show forwards through ShowCore to MyMessageBoxWindow.Show
 * and returns its Yes or No result.
 */
namespace SyleVia.Controls
{
    using System.Windows;

    public static class MyMessageBox
    {
        public static MessageBoxResult Show(Window owner, FrameworkElement sender, string messageBoxText)
        {
            return ShowCore(owner, sender, messageBoxText);
        }

        private static MessageBoxResult ShowCore(Window owner, FrameworkElement sender, string messageBoxText)
        {
            return MyMessageBoxWindow.Show(owner, sender, messageBoxText);
        }
    }
}
