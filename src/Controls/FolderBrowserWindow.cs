using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SyleVia.Controls
{
    /// <summary>
    /// The import dialog: PDF files or a folder, as the path type asks. The first existing entry
    /// of the recent list is where it opens. Returns the chosen paths, or null when cancelled.
    /// </summary>
    public static class FolderBrowserWindow
    {
        public static List<string> Show(List<string> recentFiles, PathType fileType)
        {
            string startDir = FirstExistingFolder(recentFiles);
            if (fileType == PathType.SinglePDFFile || fileType == PathType.MultiplePDFFiles || fileType == PathType.MixFolderAndPDFFiles)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "PDF (*.pdf)|*.pdf";
                    dialog.Multiselect = fileType != PathType.SinglePDFFile;
                    if (startDir != null) dialog.InitialDirectory = startDir;
                    if (dialog.ShowDialog() != DialogResult.OK) return null;
                    return new List<string>(dialog.FileNames);
                }
            }
            return ShowFolder(startDir);
        }

        internal static List<string> ShowFolder(string startDir)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (startDir != null) dialog.SelectedPath = startDir;
                if (dialog.ShowDialog() != DialogResult.OK) return null;
                return new List<string>() { dialog.SelectedPath };
            }
        }

        internal static string FirstExistingFolder(List<string> recentFiles)
        {
            if (recentFiles == null) return null;
            for (int i = 0; i < recentFiles.Count; i++)
            {
                if (string.IsNullOrEmpty(recentFiles[i])) continue;
                if (Directory.Exists(recentFiles[i])) return recentFiles[i];
                if (File.Exists(recentFiles[i])) return Path.GetDirectoryName(recentFiles[i]);
            }
            return null;
        }
    }

    /// <summary>
    /// The save-as dialog: the folder to save into, or null when cancelled.
    /// </summary>
    public static class SaveFileFolderBrowserWindow
    {
        public static List<string> Show(List<string> recentFiles)
        {
            return FolderBrowserWindow.ShowFolder(FolderBrowserWindow.FirstExistingFolder(recentFiles));
        }
    }

    /// <summary>
    /// The split/extract dialog: the folder to put the parts into, or null when cancelled.
    /// </summary>
    public static class SplitFileFolderBrowserWindow
    {
        public static List<string> Show(List<string> recentFiles)
        {
            return FolderBrowserWindow.ShowFolder(FolderBrowserWindow.FirstExistingFolder(recentFiles));
        }
    }
}
