/*
 * Static entry point for the simple message box; Show forwards through ShowCore to
 * MySimpleMessageBoxWindow.Show, where IsWindowCenter chooses centring on the owner over placing
 * above the sender.
 */
namespace SyleVia.Controls
{
    using System.Windows;

    public static class MySimpleMessageBox
    {
        public static MessageBoxResult Show(Window owner, FrameworkElement sender, string messageBoxText, bool IsWindowCenter)
        {
            return ShowCore(owner, sender, messageBoxText, IsWindowCenter);
        }

        private static MessageBoxResult ShowCore(Window owner, FrameworkElement sender, string messageBoxText, bool IsWindowCenter)
        {
            return MySimpleMessageBoxWindow.Show(owner, sender, messageBoxText, IsWindowCenter);
        }
    }
}
