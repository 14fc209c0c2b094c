using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SyleVia.Tab.FileMerge;
using SyleVia.Tab.Right;

namespace SyleVia.Controls
{
    /// <summary>
    /// The merge dialog: the selected books in a FileMergeTabControl, where they can be put in
    /// order or taken out, and the folder to write into. OK merges the books, in that order, into
    /// one PDF there. Show returns that folder followed by the book IDs in the chosen order, or
    /// null when cancelled.
    /// </summary>
    public class MergeFileFolderBrowserWindow : Window
    {
        private FileMergeTabControl MergeTabControl = new FileMergeTabControl();
        private List<string> RecentFiles;
        private List<string> Result = null;

        /// <summary>
        /// TobeMergedFiles holds book IDs. Each is shown by the text of the first book-strip tab
        /// whose Tag equals it. With no such tab, or no strip, the ID itself is the name.
        /// </summary>
        public MergeFileFolderBrowserWindow(List<string> recentFiles, List<string> TobeMergedFiles)
        {
            RecentFiles = recentFiles;
            Title = SyleVia.Resources.Languages.Strings.Merge;
            Width = 320;
            Height = 420;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // WPF rejects an owner window that has not been shown yet, so Owner is set only when
            // the main window is visible.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible) Owner = Application.Current.MainWindow;

            // The names come from the book strip's tabs, whose Tag is the book ID.
            List<SyleVia.BookData.sdf3423dsfsd> books = new List<SyleVia.BookData.sdf3423dsfsd>();
            RightTabControl bookStrip = (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423;
            for (int i = 0; i < TobeMergedFiles.Count; i++)
            {
                string name = TobeMergedFiles[i];
                for (int j = 0; bookStrip != null && j < bookStrip.Items.Count; j++)
                {
                    RightTabItem tab = bookStrip.Items[j] as RightTabItem;
                    if (tab != null && tab.Tag != null && tab.Tag.ToString() == TobeMergedFiles[i] && tab.TabItemTextBlock != null)
                    {
                        name = tab.TabItemTextBlock.Text;
                        break;
                    }
                }
                books.Add(new SyleVia.BookData.sdf3423dsfsd(name, TobeMergedFiles[i]));
            }
            MergeTabControl.LoadBookList(books);

            // IsDefault and IsCancel bind Enter to OK and Escape to closing. Closing without a
            // written merge leaves Result null.
            Button ok = new Button() { Content = SyleVia.Resources.Languages.Strings.OK, Width = 80, Margin = new Thickness(4), IsDefault = true };
            Button cancel = new Button() { Content = SyleVia.Resources.Languages.Strings.Cancel, Width = 80, Margin = new Thickness(4), IsCancel = true };
            ok.Click += Ok_Click;
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            // Added last, the tab control fills whatever space the bottom-docked buttons leave.
            root.Children.Add(MergeTabControl);
            Content = root;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // With no books left, OK does nothing and the dialog stays open.
            if (MergeTabControl.Items.Count == 0) return;
            List<string> folder = FolderBrowserWindow.ShowFolder(FolderBrowserWindow.FirstExistingFolder(RecentFiles));
            if (folder == null) return;
            // Result holds the folder at index 0 and the book IDs from index 1 on, which is why
            // the merge loop starts at 1.
            Result = new List<string>(folder);
            for (int i = 0; i < MergeTabControl.Items.Count; i++)
            {
                Result.Add((MergeTabControl.Items[i] as FileMergeTabItem).Tag.ToString());
            }

            // The books, in the order shown, are merged into one file in the chosen folder; each
            // is opened by its file path and password, as the viewer opens it.
            string output = Path.Combine(folder[0], SyleVia.Resources.Languages.Strings.MergedFiles + ".pdf");
            // The output name is fixed, so an earlier merge into the same folder stops this one.
            // Nothing is overwritten.
            if (File.Exists(output))
            {
                MySimpleMessageBox.Show(this, this, SyleVia.Resources.Languages.Strings.OutputFileExists, true);
                Result = null;
                return;
            }
            string message = SyleVia.Resources.Languages.Strings.Failed;
            bool written = false;
            DebenuPDFLibraryDLL1114.PDFLibrary library = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
            library.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
            // When the library does not unlock, nothing is merged and the message stays Failed.
            if (library.Unlocked() == 1)
            {
                // The books are looked up where the Merge menu checked them.
                SyleVia.BookData.adsdsae21q323 ml = (Application.Current.MainWindow as mainWindow).allLibs;
                SyleVia.BookData.dsfgsedfsdfds343 shelf = ml.dsfoo32ro32o90s3 != null && ml.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null ? ml.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd : null;
                int first = 0;
                bool merged = true;
                // The loop stops at the first book that fails to load or to merge.
                for (int i = 1; i < Result.Count && merged; i++)
                {
                    SyleVia.BookData.dfsdfderew book = shelf == null ? null : shelf.sdf34dsfsd.Find(b => b.dsf3r3d == Result[i]);
                    int documentID = 0;
                    if (book != null)
                    {
                        // Loading holds the book's own lock, so it does not overlap other code
                        // that takes that lock.
                        lock (book.dfgdf45435dfgg43)
                        {
                            documentID = library.LoadFromFile(book.fgh5654gfhfgh45, book.dfg345dfgdf);
                        }
                    }
                    if (documentID == 0)
                    {
                        message = library.LastErrorCode() == 404 ? SyleVia.Resources.Languages.Strings.OneOfFileIsEncrypted : SyleVia.Resources.Languages.Strings.InvalidFile;
                        merged = false;
                    }
                    else if (first == 0)
                    {
                        // The first loaded book becomes the base that the later books are merged
                        // into, so the output follows the list order.
                        first = documentID;
                    }
                    else
                    {
                        library.SelectDocument(first);
                        merged = library.MergeDocument(documentID) == 1;
                    }
                }
                // A single book is never merged, only saved again under the output name.
                if (merged && library.SelectDocument(first) == 1 && library.SaveToFile(output) == 1)
                {
                    message = SyleVia.Resources.Languages.Strings.MergedFiles + ": " + output;
                    written = true;
                }
                library.ReleaseLibrary();
            }
            MySimpleMessageBox.Show(this, this, message, true);
            if (!written)
            {
                // The dialog stays open; Show still returns null if it is then cancelled.
                Result = null;
                return;
            }
            // Setting DialogResult closes the dialog, and Show then returns Result.
            DialogResult = true;
        }

        public static List<string> Show(List<string> recentFiles, List<string> TobeMergedFiles)
        {
            MergeFileFolderBrowserWindow window = new MergeFileFolderBrowserWindow(recentFiles, TobeMergedFiles);
            window.ShowDialog();
            return window.Result;
        }
    }
}
