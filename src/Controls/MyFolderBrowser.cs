/*
 * Static entry points for the dialogs that pick files or folders for importing, saving, splitting
 * and merging, and for the license check window. The import, save, split and merge methods each
 * forward through a private helper to the matching window class's static Show method and return
 * its list unchanged. ShowLicense calls its window directly and returns its status.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace SyleVia.Controls
{
    public static class MyFolderBrowser
    {

        #region Import PDF file
        /// <summary>
        /// The path type is passed through unchanged, so the caller chooses which kind of path the
        /// window should offer.
        /// </summary>
        public static List<string> ShowImportFile(List<string> recentFiles, PathType ptype)
        {
            return ShowImportFileCore(recentFiles, ptype);
        }


        private static List<string> ShowImportFileCore(List<string> recentFiles, PathType fileType)
        {
            return FolderBrowserWindow.Show(recentFiles, fileType);
        }
        #endregion

        #region Save PDF file
        public static List<string> ShowSaveFile(List<string> recentFiles)
        {
            return ShowSaveFileCore(recentFiles);
        }


        private static List<string> ShowSaveFileCore(List<string> recentFiles)
        {
            return SaveFileFolderBrowserWindow.Show(recentFiles);
        }
        #endregion

        #region Split PDF file
        public static List<string> ShowSplitFile(List<string> recentFiles)
        {
            return ShowSplitFileCore(recentFiles);
        }


        private static List<string> ShowSplitFileCore(List<string> recentFiles)
        {
            return SplitFileFolderBrowserWindow.Show(recentFiles);
        }
        #endregion

        #region Merge selected PDF files
        /// <summary>
        /// Both lists go to the merge window; what comes back is whatever that window returns.
        /// </summary>
        public static List<string> ShowMergeFile(List<string> recentFiles, List<string> TobeMergedFiles)
        {
            return ShowMergeFileCore(recentFiles, TobeMergedFiles);
        }


        private static List<string> ShowMergeFileCore(List<string> recentFiles, List<string> TobeMergedFiles)
        {
            return MergeFileFolderBrowserWindow.Show(recentFiles, TobeMergedFiles);
        }
        #endregion

        #region show modal window for checking license
        /// <summary>
        /// IsValid is handed to the window as it is, and the window's LicenseStatus result goes
        /// straight back to the caller.
        /// </summary>
        public static License.LicenseStatus ShowLicense(bool IsValid)
        {
            return ValidateLicenseWindow.Show(IsValid);
        }
        #endregion
    }
}
