namespace SyleVia.Interface.CustomWindows {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Resources;

    using System.CodeDom.Compiler;


    /// <summary>
    /// Interaction logic for CustomWindowResource.xaml
    /// </summary>
    public partial class CustomWindowResource : ResourceDictionary {
        #region Events

        /// <summary>
        /// Custom Title Bar event handler -
        /// which allows the user to drag the window using the title bar
        /// - similar to the standard WndProc method 'HTCAPTION'
        /// </summary>
        /// <param name="sender">Title bar grid</param>
        /// <param name="e">Mouse left down</param>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // DragMove works only while the left mouse button is down, which holds inside this
            // handler. It always moves the main window, not the window that owns the title bar.
            if (null != Application.Current.MainWindow) {
                Application.Current.MainWindow.DragMove();
            }
        }

        /// <summary>
        /// Enable popup flag when popup is opened
        /// </summary>
        /// <param name="sender">The popup control</param>
        /// <param name="e">The event argument</param>
        private void Popup_Opened(object sender, EventArgs e) {
            // One shared flag, not a count: any popup closing sets it back to false, even while
            // another popup is still open.
            mainWindow.sdfikioeorowe = true;
        }

        /// <summary>
        /// Disable popup flag when popup is closed
        /// </summary>
        /// <param name="sender">The popup control</param>
        /// <param name="e">The event argument</param>
        private void Popup_Closed(object sender, EventArgs e) {
            mainWindow.sdfikioeorowe = false;
        }

        #endregion
    }
}
