using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Resources.Languages;

namespace SyleVia
{
    /// <summary>
    /// The main window: holds the library, category, book and side panels, the controls list
    /// (allControls), the libraries (allLibs) and the undo/redo stack of the tree.
    /// </summary>
    public partial class mainWindow : Window
    {
        /// <summary>
        /// Tab and book controls of the window. Made before InitializeComponent, so controls
        /// built by the XAML already find it.
        /// </summary>
        public fdserwezdsfe allControls = new fdserwezdsfe();

        /// <summary>
        /// All libraries; loaded when the settings are read.
        /// </summary>
        public adsdsae21q323 allLibs = new adsdsae21q323();

        /// <summary>
        /// Undo/redo stack of every change to the tree.
        /// </summary>
        public FileCommandStack MyFileCommandStack = new FileCommandStack();

        /// <summary>
        /// Open editors of tab names; kept so code outside the tab can reach them.
        /// </summary>
        public Adorner rightEditableTextBoxAdorner;
        public Adorner leftEditableTextAdorner;
        public Adorner lftTopEditabbleTextBoxAdorner;
        public Adorner topEditableTextBoxAdorner;

        /// <summary>
        /// True makes the load and index timers skip their tick.
        /// </summary>
        public bool IsSkipTimer = false;

        /// <summary>
        /// True while the full-screen view is open.
        /// </summary>
        public bool idfisfer = false;

        /// <summary>
        /// True while the loading sign shows.
        /// </summary>
        public bool sigoeolwo = false;

        public bool IsSearchBoxActive = false;

        /// <summary>
        /// True while the search engine waiting sign shows.
        /// </summary>
        public bool IsSearchEngineWorking = false;

        /// <summary>
        /// An upgrade was downloaded while the window was minimised: the prompt shows when the
        /// window is restored.
        /// </summary>
        public bool IsShowUpGradeWindwow = false;
        public string downloaddestination;

        /// <summary>
        /// Which part of the window takes the arrow keys.
        /// </summary>
        public static FocusTarget KeyFocus = FocusTarget.None;
        public static bool IsFirstTimeKeyDown = true;
        public static bool IsImportFileWindowOpen = false;
        public static bool IsMouseInBookArea = false;
        public static bool IsSearchPending = false;

        /// <summary>
        /// Ticks of the last mouse or key input; negative until the first input. The idle
        /// checks of the background work read it.
        /// </summary>
        public static long CurrentMouseKeyMoveTick = -1;

        /// <summary>
        /// True while a context menu or popup is open.
        /// </summary>
        public static bool sdfikioeorowe = false;

        /// <summary>
        /// True while a modal dialog or password box is open.
        /// </summary>
        public static bool sdfioeroweosdofe = false;

        /// <summary>
        /// Busy pair set before StartLoadingSigns: data is loading / the loading sign is to be
        /// stopped when the load ends.
        /// </summary>
        public static bool fdoeroweosdfjoerwo = false;
        public static bool sifwoeroweosdf = false;

        public mainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Notes list in the Notes tab of the right panel.
        /// </summary>
        public NoteViewControl MyNoteViewControl
        {
            get { return myNotes; }
        }

        private void mainWindow_Closing(object sender, CancelEventArgs e)
        {
            // The selected library and the library list go into the settings the shutdown body
            // saves.
            allLibs.SaveLibrarySettings();
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafdsji3iuiijsdkofjoikjoi3j2ijsdfs();
        }

        /// <summary>
        /// Opens the licence window; closing it leaves the program running.
        /// </summary>
        private void LicenseButton_Click(object sender, RoutedEventArgs e)
        {
            MyFolderBrowser.ShowLicense(true);
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.Owner = this;
            about.ShowDialog();
        }

        private void mainWindow_PreviewMouseKeyInput(object sender, InputEventArgs e)
        {
            CurrentMouseKeyMoveTick = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Shows the upgrade prompt put off while the window was minimised.
        /// </summary>
        private void mainWindow_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized || !IsShowUpGradeWindwow)
            {
                return;
            }
            IsShowUpGradeWindwow = false;
            if (UpgradeWindow.Show(this, allControls.dsfwsdrfr3432, null) == MessageBoxResult.Yes)
            {
                try
                {
                    Process.Start(downloaddestination);
                    // Closing runs the shutdown body, then the application ends with its window.
                    Close();
                }
                catch
                {
                }
            }
        }

        #region signs
        public void StartLoadingSigns()
        {
            sigoeolwo = true;
            myLoading.Visibility = Visibility.Visible;
            myLoading.IsHitTestVisible = true;
        }

        public void StopLoadingSigns()
        {
            sigoeolwo = false;
            myLoading.IsHitTestVisible = false;
            myLoading.Visibility = Visibility.Collapsed;
        }

        public void StartSearchEngineWaitingSign()
        {
            IsSearchEngineWorking = true;
            IsSearchPending = true;
            SearchEngineIsWorkingBorder.Visibility = Visibility.Visible;
            SearchEngineIsWorkingBorder.IsHitTestVisible = true;
            mySearchEngineWaiting.Visibility = Visibility.Visible;
            mySearchEngineWaiting.IsHitTestVisible = true;
        }

        public void StopSearchEngineWaitingSign()
        {
            mySearchEngineWaiting.StopSearchEngineWaitingSign();
            // The mouse was captured to the window when the sign was started.
            if (Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }
        }
        #endregion

        #region side panels
        /// <summary>
        /// Brings the right panel back when it is hidden; IsFloat leaves it floating behind its
        /// cover instead.
        /// </summary>
        public void OpenRightTab(bool IsFloat)
        {
            if (RightPanel.Visibility == Visibility.Visible)
            {
                return;
            }
            if (IsFloat)
            {
                ShowRightFloat();
                return;
            }
            ShowRightPanel();
        }

        /// <summary>
        /// Brings both side panels back.
        /// </summary>
        public void OpenTabs()
        {
            if (LeftPanel.Visibility != Visibility.Visible)
            {
                ShowLeftPanel();
            }
            if (RightPanel.Visibility != Visibility.Visible)
            {
                ShowRightPanel();
            }
        }

        /// <summary>
        /// Hides both side panels, or shows them when both are hidden.
        /// </summary>
        public void HideShowPanel()
        {
            if (LeftPanel.Visibility == Visibility.Visible || RightPanel.Visibility == Visibility.Visible)
            {
                LeftPanel.Visibility = Visibility.Collapsed;
                LeftGrip.Visibility = Visibility.Collapsed;
                RightPanel.Visibility = Visibility.Collapsed;
                RightGrip.Visibility = Visibility.Collapsed;
                centerGrid1.Visibility = Visibility.Visible;
            }
            else
            {
                OpenTabs();
            }
        }

        /// <summary>
        /// The left panel was pressed below its smallest width: its cover strips take clicks to
        /// bring it back.
        /// </summary>
        public void ShowLeftFloat()
        {
            LeftCover.ToolTip = Strings.ShowPanel;
            LeftCover.Visibility = Visibility.Visible;
            LeftCover.IsHitTestVisible = true;
            LeftCoverBottom.Visibility = Visibility.Visible;
            LeftCoverBottom.IsHitTestVisible = true;
        }

        public void ShowRightFloat()
        {
            RightCover.ToolTip = Strings.ShowPanel;
            RightCover.Visibility = Visibility.Visible;
            RightCover.IsHitTestVisible = true;
            RightCoverBottom.Visibility = Visibility.Visible;
            RightCoverBottom.IsHitTestVisible = true;
        }

        private void ShowLeftPanel()
        {
            if (LeftPanel.Width < 70)
            {
                LeftPanel.Width = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoowd > 75 ? jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.slfoowd : 260;
            }
            LeftPanel.Visibility = Visibility.Visible;
            LeftGrip.Visibility = Visibility.Visible;
            LeftGrip.IsHitTestVisible = true;
            LeftCover.Visibility = Visibility.Collapsed;
            LeftCoverBottom.Visibility = Visibility.Collapsed;
            LeftCoverBottom.IsHitTestVisible = false;
            centerGrid1.Visibility = Visibility.Visible;
        }

        private void ShowRightPanel()
        {
            if (RightPanel.Width < 70)
            {
                RightPanel.Width = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.regfowoed > 75 ? jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.regfowoed : 260;
            }
            RightPanel.Visibility = Visibility.Visible;
            RightGrip.Visibility = Visibility.Visible;
            RightGrip.IsHitTestVisible = true;
            RightCover.Visibility = Visibility.Collapsed;
            RightCoverBottom.Visibility = Visibility.Collapsed;
            RightCoverBottom.IsHitTestVisible = false;
            centerGrid1.Visibility = Visibility.Visible;
        }

        private void LeftCover_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowLeftPanel();
            e.Handled = true;
        }

        private void RightCover_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowRightPanel();
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Shows the licensed edition in the title row after an activation.
        /// </summary>
        public void UpdateVersion(License.LicenseInfo li)
        {
            if (li == null)
            {
                return;
            }
            if (li.PType == License.ProductType.Professional)
            {
                ProductName.Text = Strings.SyleViaPro;
            }
            else if (li.PType == License.ProductType.CommunityPlus)
            {
                ProductName.Text = Strings.SyleViaCommunityPlus;
            }
            else
            {
                ProductName.Text = Strings.SyleViaCommunity;
            }
        }

        /// <summary>
        /// Prints the page shown in the book view in front (its page menu's Print), as the
        /// snapshot list prints its image.
        /// </summary>
        public void Print()
        {
            if (allControls == null || allControls.dsfwsdrfr3432 == null)
            {
                return;
            }
            SnapshotViewControl.Print(allControls.dsfwsdrfr3432.igosooerweoowg[allControls.dsfwsdrfr3432.slsooejgoemg].Source);
        }
    }
}
