/*
 * Partial part of a WPF tab control whose tabs mirror the sub-category list of the currently
 * selected top category in allLibs, keeping the tabs and that data in step in both directions.
 * AddNewItem and AddNewUIOnlySecondaryCat create tabs, UpdateAllSubCats writes the tab order back
 * into the data, DoubleCheckItems rebuilds the tabs when the data differs, and
 * UpdateSelectedItemName pushes a renamed header into the data and queues a rename command. Tabs
 * are matched to data entries by their Tag, which holds the entry's ID. Keyboard, dropdown-menu
 * and scroll-into-view handling share FindVirtualizingTabPanel, and allLibs and allControls are
 * read from the main window when they are not yet set.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Interface.LeftTopTab;
using SyleVia.Tab.Left;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Finds the entry in tpc.dfgdf43dfg433 whose fdgs4dfgdfg equals id. It then lists that
        /// entry's folder for PDF files and passes each file to the entry through fgdfgfddgfd. It
        /// returns silently if tpc is null, if the library objects can't be obtained, if no entry
        /// matches, or if the folder does not exist.
        /// </summary>
        public void ImportChildrenOfSubCat(string name, string id, string OriginalFileName, fds43r45342dd tpc)
        {
            if (tpc == null)
                return;
            // allLibs and allControls are fetched from the main window on first use. If the window
            // still has none, the method stops rather than dereferencing them below.
            if (allLibs == null || allControls == null)
            {
                this.allLibs = ((mainWindow)App.Current.MainWindow).allLibs;
                this.allControls = ((mainWindow)App.Current.MainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return;
            }
            dsfgsedfsdfds343 sb = null;
            if (tpc != null)
            {
                // This call on tpc always runs before its list is searched; UpdateAllSubCats and
                // UpdateSelectedItemName follow the same order before reading lists.
                tpc.fghfgh443rfgrnuy56tgh();
                for (int i = 0; i < tpc.dfgdf43dfg433.Count; i++)
                {
                    // The first match wins, so if IDs repeat, later entries with the same ID are
                    // never imported into.
                    if (tpc.dfgdf43dfg433[i].fdgs4dfgdfg == id)
                    {
                        sb = tpc.dfgdf43dfg433[i];
                        break;
                    }
                }
            }
            if (sb != null)
            {
                // Calls on sb are wrapped by dfgshgddfgd before and dfgdsfg454fdg454 after.
                // UpdateSelectedItemName uses the same pair around its change to an entry.
                sb.dfgshgddfgd();
                // The folder is the root path joined with sdfsfd34dsfds and dsfsdf34dsdsfd, then
                // with dfsgrd4534fdg56435fgfd. Path.Combine throws if any of them is null.
                var PermittedLibraryLocationDir = new DirectoryInfo(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, sb.sdfsfd34dsfds, sb.dsfsdf34dsdsfd), sb.dfsgrd4534fdg56435fgfd));
                if ((PermittedLibraryLocationDir != null) && (PermittedLibraryLocationDir.Exists))
                {
                    // GetFiles with a pattern and no SearchOption looks only in this folder, not
                    // in its subfolders.
                    var SubBookFiles = PermittedLibraryLocationDir.GetFiles("*.pdf");
                    if (SubBookFiles != null)
                    {
                        for (int i = 0; i < SubBookFiles.Length; i++)
                        {
                            // For a file named Report.pdf, OriginalFileName1 is "Report" and id1
                            // is "Report.pdf"; both are passed so the entry receives the name with
                            // and without its extension.
                            var OriginalFileName1 = Path.GetFileNameWithoutExtension(SubBookFiles[i].FullName);
                            var id1 = Path.GetFileName(SubBookFiles[i].FullName);

                            dfsdfderew SubBookInfo1 = sb.fgdfgfddgfd(OriginalFileName1, id1);
                            if (SubBookInfo1 != null)
                            {
                                // Called only on a non-null result; a null return for a file just
                                // skips that file.
                                SubBookInfo1.mnvjjewnj8328477328774328hdsjjs(false);
                            }
                        }
                        // Runs once after the loop, and only when the folder existed, so the
                        // closing call pairs with the opening one only on that path.
                        sb.dfgdsfg454fdg454();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a tab for sb and inserts it at PosInt. It first makes sure a library and a
        /// current top category exist, creating them through other controls if needed. A tab whose
        /// Tag already equals sb.fdgs4dfgdfg is never added twice, and no event is raised in that
        /// case.
        /// </summary>
        public void AddNewItem(dsfgsedfsdfds343 sb, int PosInt)
        {
            if (sb == null)
                return;
            if (allLibs == null || allControls == null)
            {
                this.allLibs = ((mainWindow)App.Current.MainWindow).allLibs;
                this.allControls = ((mainWindow)App.Current.MainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return;
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] != null)
                    && (this.Items[i] is CustomTabItem)
                    && ((this.Items[i] as CustomTabItem).Tag != null)
                    && ((this.Items[i] as CustomTabItem).Tag.ToString() == sb.fdgs4dfgdfg))
                    return;
            }
            // With no libraries, or no current top category, the left-top tab control is looked up
            // by name in the main window and asked to add a library; if that control is not found,
            // nothing is added.
            if ((allLibs.sdfer3wer.Count == 0) || (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null))
            {
                LeftTopTabControl tc = App.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
                if (tc == null)
                    return;
                tc.AddNewLib();
            }
            //refreshing violation treatment, or wrong user input
            if (allLibs != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            }
            // When there are no top categories, or the current one has no adfs234dfsdfd, a top
            // category is added first. Its ID then becomes this control's Tag and is copied into
            // allControls.sada5643543, so the tab strip and the data point at the same top
            // category.
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd == null)
            {
                allControls.dfd967856dfg.AddNewTopCat();
                this.Tag = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                //sync UI and Data
                allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
            }
            // The header TextBlock keeps text on one line and trims it with an ellipsis.
            // AddNewUIOnlySecondaryCat builds the same header so tabs from both paths look alike.
            CustomTabItem item = new CustomTabItem();
            item.TabItemTextBlock = new TextBlock();
            item.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            item.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            item.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            item.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            item.TabItemTextBlock.FontSize = 10.3;
            BrushConverter bc = new BrushConverter();
            System.Windows.Media.SolidColorBrush brush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            // Freezing makes the brush read-only, so it can be shared and does not need change
            // notification.
            brush.Freeze();
            // During bulk work (IsWorkingOnData) the new tab is not coloured, selected or focused,
            // so a batch of inserts does not move the selection on every insert.
            if (!IsWorkingOnData)
                item.TabItemTextBlock.Foreground = brush;
            item.Tag = sb.fdgs4dfgdfg;
            // The TextBlock is named after the ID; UpdateSelectedItemName later finds it by that
            // name through UIChildFinder.FindChild.
            item.TabItemTextBlock.Name = item.Tag.ToString();
            item.IsTabStop = false;

            item.TabItemTextBlock.Text = sb.fdg4dfsgdfgfd;
            item.Header = item.TabItemTextBlock;
            // PosInt is clamped to the valid insert range. With 3 tabs, 7 becomes 3 (append) and
            // -2 becomes 0 (front).
            PosInt = Math.Min(PosInt, this.Items.Count);
            PosInt = Math.Max(0, PosInt);
            this.Items.Insert(PosInt, (object)item);
            if (!IsWorkingOnData)
                this.SelectedItem = item;

            // MakeVisible asks the virtualizing panel to scroll the new tab into view; if the
            // template holds no such panel, this step is skipped.
            CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(this);
            if (panel != null)
            {
                panel.MakeVisible(item, Rect.Empty);
            }
            if (!IsWorkingOnData)
                item.Focus();

            // TabItemAdded is raised even during bulk work, after the tab is in Items.
            if (TabItemAdded != null)
            {
                TabItemAdded(this, new TabItemEventArgs(item));
            }
        }

        /// <summary>
        /// Adds a tab for id with the given header text, touching only the UI, never allLibs. It
        /// always appends. Unlike AddNewItem it leaves IsTabStop at its default and raises no
        /// TabItemAdded. A tab whose Tag already equals id is skipped. DoubleCheckItems uses it to
        /// rebuild the strip from data.
        /// </summary>
        public void AddNewUIOnlySecondaryCat(string name, string id, bool IsSelected)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if ((this.Items[i] != null)
                    && (this.Items[i] is CustomTabItem)
                    && ((this.Items[i] as CustomTabItem).Tag != null)
                    && ((this.Items[i] as CustomTabItem).Tag.ToString() == id))
                    return;
            }

            CustomTabItem item = new CustomTabItem();
            item.TabItemTextBlock = new TextBlock();
            item.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            item.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            item.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            item.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            item.TabItemTextBlock.FontSize = 10.3;
            BrushConverter bc = new BrushConverter();
            System.Windows.Media.SolidColorBrush brush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            brush.Freeze();
            // Only the selected tab gets the brush and the selection; other rebuilt tabs keep the
            // default foreground.
            if (IsSelected)
                item.TabItemTextBlock.Foreground = brush;
            item.Tag = id;
            item.TabItemTextBlock.Name = item.Tag.ToString();
            item.TabItemTextBlock.Text = name;
            item.Header = item.TabItemTextBlock;
            this.Items.Add((object)item);
            if (IsSelected)
                this.SelectedItem = item;
        }

        /// <summary>
        /// Writes the current tab order back into the current top category's dfg434dgdf list. It
        /// returns without change while either this control or allControls.dfd967856dfg is busy
        /// with data, or when there is no current top category.
        /// </summary>
        public void UpdateAllSubCats()
        {
            List<sdf3423dsfsd> RemovedSubCats = new List<sdf3423dsfsd>();
            if (allControls.dfd967856dfg.IsWorkingOnData || IsWorkingOnData)
                return;
            //refreshing violation treatment, or wrong user input
            if (allLibs == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null)
                return;
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
            }

            //delete all items in current ui cat because it is empty
            if (this.Items.Count == 0)
            {
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd != null)
                {
                    string SelectedID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;

                    for (int o = 0; o < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; o++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[o].adfs234dfsdfd == SelectedID)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[o].dfg434dgdf.Clear();
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[o].dfgdf43dfg433.Clear();
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[o].adf4ygfgh54fg = null;
                        }
                    }
                }
                return;
            }
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd != null)
            {
                string EverRedGoesDeep = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;

                for (int p = 0; p < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; p++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[p].adfs234dfsdfd == EverRedGoesDeep)
                    {
                        // If the tab count differs from the data list count, the two are not
                        // describing the same set, and the method stops without reordering
                        // anything.
                        if (this.Items.Count != allLibs.dsfoo32ro32o90s3.sdf34e23fds[p].dfg434dgdf.Count)
                        {
                            return;
                        }
                    }
                }
            }

            string Rainbow = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;

            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
            {
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == Rainbow)
                {
                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                    //delete those items user removed
                    //loop thru SubtCat Obj and remove SubCat Obj
                    //use SubCat market ID of the ui items to remove the SubCat Obj
                    for (int x = 0; x < this.Items.Count; x++)
                    {
                        for (int y = 0; y < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfg434dgdf.Count; y++)
                        {
                            if ((this.Items[x] as CustomTabItem).Tag != null
                                && allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfg434dgdf[y].ID == (this.Items[x] as CustomTabItem).Tag.ToString())
                            {
                                RemovedSubCats.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfg434dgdf[y]);
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfg434dgdf.RemoveAt(y);
                                break;
                            }
                        }
                    }
                    // Only the first top category with the current ID is processed.
                    break;
                }
            }

            // The collected entries replace the list, so it now follows the tab order, as in
            // [A,B,C] becoming [C,A,B]. When no tab matched anything, this step is skipped and the
            // list keeps whatever the loop left.
            if (RemovedSubCats.Count > 0 && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd != null)
            {
                string Raaainbow = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == Raaainbow)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.Clear();
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.AddRange(RemovedSubCats);
                        break;
                    }
                }
            }

            // fhfg546hggfh5654gfg is then called on every top category whose ID matches, not just
            // the first.
            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd != null)
            {
                string ss = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd;
                for (int s = 0; s < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; s++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].adfs234dfsdfd == ss)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].fghfgh443rfgrnuy56tgh();
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].fhfg546hggfh5654gfg();
                    }
                }
            }

        }

        /// <summary>
        /// Moves the selection one tab forward when direction is positive and one back otherwise,
        /// so zero also moves back. There is no wrap: at the last or first tab nothing happens. The
        /// newly selected tab is scrolled into view and focused when it is a CustomTabItem.
        /// </summary>
        private void shuffSelectedItem(int direction)
        {
            if (direction > 0)
            {
                if (this.SelectedIndex < this.Items.Count - 1)
                {
                    this.SelectedIndex++;
                    if (this.Items[this.SelectedIndex] as CustomTabItem != null)
                    {
                        CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(this);
                        if (panel != null)
                        {
                            panel.MakeVisible(this.Items[this.SelectedIndex] as CustomTabItem, Rect.Empty);
                        }
                        (this.Items[this.SelectedIndex] as CustomTabItem).Focus();
                    }
                }
            }
            else
            {
                if (this.SelectedIndex > 0)
                {
                    this.SelectedIndex--;
                    if (this.Items[this.SelectedIndex] as CustomTabItem != null)
                    {
                        CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(this);
                        if (panel != null)
                        {
                            panel.MakeVisible(this.Items[this.SelectedIndex] as CustomTabItem, Rect.Empty);
                        }
                        (this.Items[this.SelectedIndex] as CustomTabItem).Focus();
                    }
                }
            }
        }

        /// <summary>
        /// CustomTabItem objects are used as their own containers. Any other item is wrapped in a
        /// new CustomTabItem by GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Check for your custom UIElement types here.
            return (item is CustomTabItem);
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CustomTabItem();
        }

        /// <summary>
        /// Rebuilds the dropdown's context menu each time the button is checked, with one entry per
        /// tab. Each entry's Tag holds the tab's index as a string, which ContextMenuItem_Click
        /// parses back.
        /// </summary>
        private void DropdownButton_Checked(object sender, RoutedEventArgs e)
        {
            if (_toggleButton == null)
                return;
            // Clearing first keeps entries from a previous opening from piling up.
            _toggleButton.ContextMenu.Items.Clear();

            _toggleButton.ContextMenu.Placement = PlacementMode.Left;
            _toggleButton.ContextMenu.VerticalOffset = 18;
            _toggleButton.ContextMenu.HorizontalOffset = 16;

            //Populate each of the TabItem headers into the dropdown menu.
            for (int x = 0; x < this.Items.Count; x++)
            {
                CustomTabItem item = this.Items[x] as CustomTabItem;
                // At the first item that is not a CustomTabItem, the method stops and keeps only
                // the entries added so far.
                if (item == null)
                    return;

                // The header and icon are copied rather than reused, because a WPF element can
                // have only one visual parent and already sits in the tab.
                object header = SyleVia.Interface.Tab.CustomTabControl.CloneElement(item.Header);
                object icon = null;
                if (item.Icon != null)
                {
                    icon = SyleVia.Interface.Tab.CustomTabControl.CloneElement(item.Icon);
                }
                MenuItem newMenuItem;
                if (icon != null)
                {
                    newMenuItem = new MenuItem { Header = header, Icon = icon, Tag = x.ToString() };
                }
                else
                {
                    newMenuItem = new MenuItem { Header = header, Tag = x.ToString() };
                }
                newMenuItem.Click += ContextMenuItem_Click;
                _toggleButton.ContextMenu.Items.Add(newMenuItem);
            }
        }

        /// <summary>
        /// Handles End (last tab), Home (first tab) and Ctrl+Tab or Ctrl+Shift+Tab (next or
        /// previous visible, enabled tab, with wrap-around). Any other key, or a case where no tab
        /// gets focus, is passed on to the base handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.Items.Count == 0)
                return;
            CustomTabItem newSelected = null;

            switch (e.Key)
            {
                case Key.End:
                    {
                        newSelected = this.Items[this.Items.Count - 1] as CustomTabItem;
                        break;
                    }
                case Key.Home:
                    {
                        newSelected = this.Items[0] as CustomTabItem;
                        break;
                    }
                case Key.Tab:
                    {
                        // Without Ctrl, Tab leaves newSelected null and falls through to the base
                        // handler.
                        if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                        {
                            int index = this.SelectedIndex;
                            int direction = 1;
                            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                            {
                                direction = -1;
                            }
                            while (true)
                            {
                                //Navigate
                                index += direction;

                                //Wrap
                                if (index < 0)
                                {
                                    index = this.Items.Count - 1;
                                }
                                else if (index > this.Items.Count - 1)
                                {
                                    index = 0;
                                }

                                //Loop until a tabitem is found that is visible and enabled
                                var item = this.Items[index] as FrameworkElement;
                                // Hidden or disabled tabs are stepped over, so the search
                                // continues until a usable tab is reached.
                                if ((item.Visibility == System.Windows.Visibility.Visible)
                                    && (item.IsEnabled))
                                {
                                    break;
                                }
                            }
                            newSelected = this.Items[index] as CustomTabItem;
                        }
                        break;
                    }

            }
            // Selection only changes when the panel is found. The key counts as handled only if
            // focusing the tab succeeds, so a failed Focus still lets the base control see the
            // key.
            CustomVirtualizingTabPanel panel2 = FindVirtualizingTabPanel(this);
            if ((panel2 != null) && (newSelected != null))
            {
                panel2.MakeVisible(newSelected, Rect.Empty);
                this.SelectedItem = newSelected;
                e.Handled = newSelected.Focus();
            }

            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// Selects the tab whose index was stored in the clicked menu entry's Tag, scrolls it into
        /// view and focuses it. The index is set only when the panel is found, but focus is tried
        /// either way.
        /// </summary>
        private void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem clickedItem = sender as MenuItem;
            if (clickedItem == null)
                return;

            int index;
            // A Tag that does not parse as an integer leaves the selection unchanged.
            if (int.TryParse(clickedItem.Tag.ToString(), out index))
            {
                CustomTabItem item = this.Items[index] as CustomTabItem;
                if (item != null)
                {
                    CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(this);
                    if (panel != null)
                    {
                        this.SelectedIndex = index;
                        panel.MakeVisible(item, Rect.Empty);
                    }
                    item.Focus();
                }
            }
        }

        /// <summary>
        /// Raises TabItemClosing with the tab as sender. If no handler sets Cancel, it removes the
        /// tab and then raises TabItemClosed with this control as sender, so handlers can veto a
        /// close but only see the closed event once the tab is gone.
        /// </summary>
        internal void RemoveItem(CustomTabItem item)
        {
            TabItemCancelEventArgs cea = new TabItemCancelEventArgs(item);
            if (TabItemClosing != null)
            {
                TabItemClosing(item, cea);
            }
            if (cea.Cancel)
                return; // stop the item from closing
            this.Items.Remove(item); // Continue with closing the item

            if (TabItemClosed != null)
            {
                TabItemClosed(this, new TabItemEventArgs(item));
            }
        }

        #region Static Functions

        /// <summary>
        /// Finds the parent control of the given dependency object by walking up the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the control to look for</typeparam>
        /// <param name="outerDepObj">The DependencyObject to start the search from.</param>
        /// <returns>The parent DependencyObject, or default(T) if no parent was found.</returns>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            // The search starts at the parent, so outerDepObj itself is never returned even when
            // it is of type T. Reaching the root of the visual tree returns null.
            DependencyObject dependencyObject = VisualTreeHelper.GetParent(outerDepObj);
            if (dependencyObject == null) return null;

            if (dependencyObject is T)
                return dependencyObject as T;

            while (!(dependencyObject is T))
            {
                if (dependencyObject is T)
                    return dependencyObject as T;

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                if (dependencyObject == null) return null;
            }
            return dependencyObject as T;
        }
        /// <summary>
        /// Finds the virtualizing tab panel.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <returns></returns>
        public static CustomVirtualizingTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            // Depth-first search through visual children in index order. The first
            // CustomVirtualizingTabPanel found at any depth is returned, so a panel in an earlier
            // child branch wins over one in a later branch.
            if (visual == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                var child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is CustomVirtualizingTabPanel)
                    {
                        return child as CustomVirtualizingTabPanel;
                    }
                    CustomVirtualizingTabPanel childSearch = FindVirtualizingTabPanel(child);
                    if (childSearch != null)
                        return childSearch;
                }
            }
            return null;
        }

        public static object CloneElement(object elementToClone)
        {
            // Copies an object by writing it to XAML and reading it back, which gives a new object
            // with no parent. Only what XamlWriter serializes is carried over, so event handlers
            // are not copied.
            var clone = XamlReader.Load(new XmlTextReader(new StringReader(XamlWriter.Save(elementToClone))));
            return clone;
        }
        #endregion

        /// <summary>
        /// Applies the name edited in tab lti to the current top category's data. It trims
        /// over-long names, makes the name distinct with FindNextName, and stores it in both
        /// dfgdf43dfg433 and dfg434dgdf. It also queues a RenameSubCatCommandItem that records the
        /// old and new names. Nothing happens without lti, allLibs or a current top category.
        /// </summary>
        public void UpdateSelectedItemName(string OldName, CustomTabItem lti)
        {
            if (lti != null
                    && allLibs != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();

                // The header TextBlock is found by the name AddNewItem gave it, which is the tab's
                // Tag.
                TextBlock newName = UIChildFinder.FindChild(lti, lti.Tag.ToString()) as TextBlock;
                if (newName != null && lti.Tag != null)
                {
                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; j++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                            // Distinct names already in dfgdf43dfg433 are collected, including the
                            // renamed entry's own stored name, for FindNextName to compare
                            // against.
                            List<string> StringInFile = new List<string>();
                            for (int x = 0; x < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; x++)
                            {
                                if (!StringInFile.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[x].fdg4dfsgdfgfd))
                                    StringInFile.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[x].fdg4dfsgdfgfd);
                            }

                            // An over-long name keeps its first MAX_NAME_LENGTH - 20 characters,
                            // then "...", then its last 17 characters. That totals (MAX - 20) + 3
                            // + 17 = MAX_NAME_LENGTH, and it requires MAX_NAME_LENGTH to be at
                            // least 20.
                            if (newName.Text.Length > Utilities.Utilities.MAX_NAME_LENGTH)
                            {
                                newName.Text = newName.Text.Substring(0, Utilities.Utilities.MAX_NAME_LENGTH - 20) + "..." + newName.Text.Substring(newName.Text.Length - 17, 17);
                            }
                            newName.Text = Utilities.Utilities.FindNextName(newName.Text, StringInFile);

                            for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == lti.Tag.ToString())
                                {
                                    // The name change is wrapped in the same dfgshgddfgd and
                                    // dfgdsfg454fdg454 pair that ImportChildrenOfSubCat uses
                                    // around its changes.
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].fdg4dfsgdfgfd = newName.Text;
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();
                                    // IsWorkingOnFiles is held true only while the rename command
                                    // is built and enqueued.
                                    SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = true;
                                    RenameSubCatCommandItem renamecommand = new RenameSubCatCommandItem(((mainWindow)App.Current.MainWindow).MyFileCommandStack);
                                    renamecommand.TabType = TabControlType.CustomTabControl;
                                    renamecommand.CreatedTimeTick = DateTime.Now.Ticks;
                                    renamecommand.LibID = allLibs.sdfsdf32343232sdf32;
                                    renamecommand.TopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[j].adfs234dfsdfd;
                                    renamecommand.SubCatID = lti.Tag.ToString();
                                    renamecommand.RenamedName = newName.Text;
                                    // An empty or null old name is stored as a single space rather
                                    // than as empty.
                                    if (string.IsNullOrEmpty(OldName))
                                        renamecommand.OrigName = " ";
                                    else
                                        renamecommand.OrigName = OldName;
                                    if (this.Tag != null)
                                        renamecommand.TabControlID = this.Tag.ToString();
                                    if (lti.Tag != null)
                                        renamecommand.TabItemID = lti.Tag.ToString();
                                    ((mainWindow)App.Current.MainWindow).MyFileCommandStack.Enqueue(renamecommand);
                                    SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = false;

                                    break;
                                }
                            }
                            break;
                        }
                    }
                    // The ID-keyed list dfg434dgdf is updated separately with the same final name;
                    // fhfg546hggfh5654gfg runs on the first matching top category and then the
                    // method returns.
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adfs234dfsdfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.Count; j++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf[j].ID == lti.Tag.ToString())
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf[j].Name = newName.Text;
                                    break;
                                }
                            }
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First clears any multi-selection: tabs whose Tag is in
        /// CustomTabItem.MultiSelectedCustomItem are restyled and the set is emptied. Then it
        /// rebuilds the tab strip from the dfg434dgdf list of the top category TopCatID whenever
        /// the tabs' IDs differ from that list in count or order.
        /// </summary>
        public void DoubleCheckItems(string TopCatID)
        {
            if (CustomTabItem.MultiSelectedCustomItem.Count > 0)
            {
                BrushConverter bc = new BrushConverter();
                System.Windows.Media.SolidColorBrush brush = (System.Windows.Media.SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (brush.CanFreeze)
                    brush.Freeze();

                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Each matched tab gets the shared brush on its "Bd" border and opacity 0.1 on
                    // its "TopBdCustomTabItem" border, and its Tag is removed from the set. The
                    // scan stops early once the set is empty.
                    if (CustomTabItem.MultiSelectedCustomItem.Contains((this.Items[i] as CustomTabItem).Tag.ToString()))
                    {
                        Border targetbd = UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "Bd") as Border;
                        Border targetTopbd = UIChildFinder.FindChild(this.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border;
                        if (targetbd != null)
                        {
                            targetbd.Background = brush;
                        }

                        if (targetTopbd != null)
                        {
                            targetTopbd.Opacity = 0.1;
                        }

                        CustomTabItem.MultiSelectedCustomItem.Remove((this.Items[i] as CustomTabItem).Tag.ToString());
                    }
                    else
                    {
                        if (CustomTabItem.MultiSelectedCustomItem.Count == 0)
                        {
                            break;
                        }
                    }
                }
                CustomVirtualizingTabPanel panel = FindVirtualizingTabPanel(this);
                if (panel != null)
                {
                    panel.UpdateLayout();
                }
                // Tags that matched no tab are dropped here too, so the set is always empty
                // afterwards.
                CustomTabItem.MultiSelectedCustomItem.Clear();
            }

            if (allLibs != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && TopCatID != null)
            {
                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                for (int s = 0; s < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; s++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].adfs234dfsdfd == TopCatID)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].fghfgh443rfgrnuy56tgh();

                        bool ItemsUpToDate = true;
                        // The comparison is by position. Data IDs [a,b] with tabs [b,a] have equal
                        // counts but differ at index 0, so the strip is rebuilt.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf.Count != this.Items.Count)
                        {
                            ItemsUpToDate = false;
                        }

                        if (ItemsUpToDate)
                        {
                            for (int i = 0; i < this.Items.Count; i++)
                            {
                                if ((this.Items[i] as CustomTabItem).Tag.ToString() != allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf[i].ID)
                                {
                                    ItemsUpToDate = false;
                                    break;
                                }
                            }
                        }
                        if (ItemsUpToDate == false)
                        {
                            // All tabs are replaced through AddNewUIOnlySecondaryCat. Only the
                            // entry whose ID equals adf4ygfgh54fg is marked selected, so if none
                            // matches, no tab is selected by this rebuild.
                            this.Items.Clear();
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf.Count; i++)
                            {
                                string name = allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf[i].Name;
                                string id = allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf[i].ID;
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].dfg434dgdf[i].ID == allLibs.dsfoo32ro32o90s3.sdf34e23fds[s].adf4ygfgh54fg)
                                {
                                    AddNewUIOnlySecondaryCat(name, id, true);
                                }
                                else
                                {
                                    AddNewUIOnlySecondaryCat(name, id, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
