using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SyleVia.Tab.FileMerge;
using SyleVia.Tab.Right;

namespace SyleVia.Controls
{
    /// <summary>
    /// The merge dialog: the selected books in a FileMergeTabControl, where they can be put in
    /// order or taken out, and the folder to write into. Show returns that folder followed by the
    /// book IDs in the chosen order, or null when cancelled.
    /// </summary>
    public class MergeFileFolderBrowserWindow : Window
    {
        private FileMergeTabControl MergeTabControl = new FileMergeTabControl();
        private List<string> RecentFiles;
        private List<string> Result = null;

        public MergeFileFolderBrowserWindow(List<string> recentFiles, List<string> TobeMergedFiles)
        {
            RecentFiles = recentFiles;
            Title = SyleVia.Resources.Languages.Strings.Merge;
            Width = 320;
            Height = 420;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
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

            Button ok = new Button() { Content = SyleVia.Resources.Languages.Strings.OK, Width = 80, Margin = new Thickness(4), IsDefault = true };
            Button cancel = new Button() { Content = SyleVia.Resources.Languages.Strings.Cancel, Width = 80, Margin = new Thickness(4), IsCancel = true };
            ok.Click += Ok_Click;
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(MergeTabControl);
            Content = root;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            if (MergeTabControl.Items.Count == 0) return;
            List<string> folder = FolderBrowserWindow.ShowFolder(FolderBrowserWindow.FirstExistingFolder(RecentFiles));
            if (folder == null) return;
            Result = new List<string>(folder);
            for (int i = 0; i < MergeTabControl.Items.Count; i++)
            {
                Result.Add((MergeTabControl.Items[i] as FileMergeTabItem).Tag.ToString());
            }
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
