using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.BookData;

namespace SyleVia.Tab.Right
{
   /// <summary>
   /// RightTabControl
   /// </summary>
   public partial class RightTabControl : TabControl, IDisposable
   {
      /// <summary>
      /// Handles creating a new item.
      /// </summary>
      public void AddNewItem(dfsdfderew bk, int pos)
      {
         // allLibs and allControls are copied from the main window only when either field is still
         // unset, so later calls reuse the cached references instead of reading the window again.
         if (allLibs == null || allControls == null)
         {
            var currentMainWindow = Application.Current.MainWindow as mainWindow;
            allControls = currentMainWindow.allControls;
            allLibs = currentMainWindow.allLibs;
         }

         // If the main window supplies no data even after the lookup, the method adds nothing and
         // returns quietly.
         if (allLibs == null || allControls == null)
            return;

         if (bk == null)
            return;

         // Duplicate guard: if any tab's Tag string already equals bk.dsf3r3d, the call returns,
         // so one record never gets two tabs; the Tag string is the identity the rest of this
         // class compares against.
         for (int i = 0; i < Items.Count; i++)
         {
            if (Items[i] != null && Items[i] is RightTabItem && (Items[i] as RightTabItem).Tag != null && (Items[i] as RightTabItem).Tag.ToString() == bk.dsf3r3d)
            {
               return;
            }
         }

         // When allLibs.sdfer3wer is empty, the left tab control, looked up by the name
         // MyLeftTopTabControl, is asked to AddNewLib. The resulting sdfsdf32343232sdf32 is then
         // stored both as dfd967856dfg's Tag and in xfsdfbngrteer. If that control cannot be
         // found, the add is abandoned.
         if (allLibs.sdfer3wer.Count == 0)
         {
            var LeftTabControlName = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as Interface.LeftTopTab.LeftTopTabControl;
            if (LeftTabControlName == null)
               return;
            LeftTabControlName.AddNewLib();
            allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
            allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
         }

         // kjfgh34fgdhhgf runs on dsfoo32ro32o90s3 before its sdf34e23fds list and
         // y4543dsfs3432dfd value are read below.
         if (allLibs.dsfoo32ro32o90s3 != null)
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
         // With an empty sdf34e23fds or no y4543dsfs3432dfd, AddNewTopCat is called, and the
         // resulting y4543dsfs3432dfd is copied into saddasdweqwewqeqwe's Tag and sada5643543,
         // mirroring the pairing done for the lib above.
         if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
         {
            allControls.dfd967856dfg.AddNewTopCat();
            allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
         }

         // Looks for the sdf34e23fds entry whose adfs234dfsdfd equals y4543dsfs3432dfd. If that
         // entry has no dfgdf43dfg433 items or no adf4ygfgh54fg, AddNewSubCat runs and the new
         // adf4ygfgh54fg goes into dsfssdf34r23423's Tag and dsfds86745vbcvcx. The break stops the
         // loop at the first match.
         for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
         {
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
            {
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
               if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 || allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
               {
                  allControls.saddasdweqwewqeqwe.AddNewSubCat();
                  allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                  allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
               }

               break;
            }
         }

         // Header TextBlock stays on one line and is clipped with an ellipsis rather than wrapped,
         // so long names cannot grow the tab's height.
         RightTabItem newTabItem = new RightTabItem();
         newTabItem.TabItemTextBlock = new TextBlock();
         newTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
         newTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
         newTabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
         newTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
         newTabItem.TabItemTextBlock.FontSize = 10.3;
         // The brush is frozen, which makes it read-only and shareable. It is applied only when
         // IsWorkingOnData is false; otherwise the header keeps its default foreground.
         var bc = new BrushConverter();
         var brush = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
         brush.Freeze();
         if (!IsWorkingOnData)
         {
            newTabItem.TabItemTextBlock.Foreground = brush;
         }

         // The Tag holds bk.dsf3r3d, which the duplicate check and UpdateAllBooks compare against.
         // The TextBlock's Name reuses it, and WPF accepts only valid element names there, so the
         // id must meet that rule.
         newTabItem.Tag = bk.dsf3r3d;
         newTabItem.TabItemTextBlock.Name = newTabItem.Tag.ToString();
         newTabItem.TabItemTextBlock.Text = bk.sdfsdfe;
         newTabItem.Header = newTabItem.TabItemTextBlock;
         newTabItem.MyRightTabControl = this;
         // Clamps pos into the range 0 to Items.Count so Insert never gets an index out of range.
         // For example, pos 7 with 3 tabs becomes 3, which appends, and pos -2 becomes 0, which
         // puts the tab first.
         pos = Math.Min(pos, this.Items.Count);
         pos = Math.Max(0, pos);
         this.Items.Insert(pos, newTabItem);
         // Selection, focus and the foreground colour are all skipped while IsWorkingOnData is
         // set, so adding tabs during data work does not move the user's selection.
         if (!IsWorkingOnData)
         {
            this.SelectedItem = newTabItem;
         }
         // Scrolls the virtualizing panel so the inserted tab is on screen; when no panel is
         // found, only the scroll is skipped.
         var panelName = RightHelper.FindVirtualizingTabPanel(this);
         if (panelName != null)
         {
            panelName.MakeVisible(newTabItem, Rect.Empty);
         }

         if (!IsWorkingOnData)
         {
            newTabItem.Focus();
         }

         // Listeners are told about the tab only after it is inserted and selected, so they see it
         // in Items.
         if (this.TabItemAdded != null)
         {
            this.TabItemAdded(this, new RightTabItemEventArgs(newTabItem));
         }
         
         // UpdateWidth runs on every tab, not just the new one, with each item cast to
         // RightTabItem.
         for (int i = 0; i < this.Items.Count; i++)
         {
            (this.Items[i] as RightTabItem).UpdateWidth();
         }
      }

      /// <summary>
      /// Handles creating a new item.
      /// </summary>
      public void AddNewItem()
      {
         // Same lazy fetch of allLibs and allControls as the positional overload.
         if (allLibs == null || allControls == null)
         {
            var currentMainWindow = Application.Current.MainWindow as mainWindow;
            allControls = currentMainWindow.allControls;
            allLibs = currentMainWindow.allLibs;
         }

         if (allLibs == null || allControls == null)
            return;

         // Same fallback as the positional overload: if allLibs.sdfer3wer is empty, AddNewLib runs
         // on the left tab control and the Tag and field of dfd967856dfg and xfsdfbngrteer are
         // updated, or the method returns if that control is missing.
         if (allLibs.sdfer3wer.Count == 0)
         {
            var LeftTabControlName = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as Interface.LeftTopTab.LeftTopTabControl;
            if (LeftTabControlName == null)
               return;
            LeftTabControlName.AddNewLib();
            allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
            allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
         }

         //##Start Adding
         List<dfsdfderew> allAddedBooks = new List<dfsdfderew>();

         // Same preparation and AddNewTopCat and AddNewSubCat fallbacks as the positional
         // overload, so the lookups below find a selected entry.
         if (allLibs.dsfoo32ro32o90s3 != null)
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
         if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0 || allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == null)
         {
            allControls.dfd967856dfg.AddNewTopCat();
            allControls.saddasdweqwewqeqwe.Tag = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
         }

         for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
         {
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
            {
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
               if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0 || allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg == null)
               {
                  allControls.saddasdweqwewqeqwe.AddNewSubCat();
                  allControls.dsfssdf34r23423.Tag = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                  allControls.dsfds86745vbcvcx = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
               }

               break;
            }
         }

         // Header is styled as in the positional overload, but its Tag, Name and text are set only
         // after the record has been created.
         RightTabItem newTabItem = new RightTabItem();
         newTabItem.TabItemTextBlock = new TextBlock();
         newTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
         newTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
         newTabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
         newTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
         newTabItem.TabItemTextBlock.FontSize = 10.3;
         newTabItem.MyRightTabControl = this;

         // bookTab gathers LibID, TopCatID, SubCatID and, once the record exists, BookID; it is
         // attached to the tab as MyTabInfo.
         TabInfo bookTab = new TabInfo(SyleVia.Controls.TabControlType.RightTabItem);
         var bc = new BrushConverter();
         ((SolidColorBrush)bc.ConvertFromString("#E5E5E5")).Freeze();

         // idCounter stays 0 unless a matching dfgdf43dfg433 entry is found, in which case its
         // fdsg456345fgdggdfdf result becomes the number in the default name.
         int idCounter = 0;
         var topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
         bookTab.LibID = allLibs.sdfsdf32343232sdf32;
         bookTab.TopCatID = topCatId;

         //##make sure all lists in books are populated and not null:
         List<string> allBookNames = new List<string>();
         // Walks from the sdf34e23fds entry matching topCatId to its dfgdf43dfg433 entry matching
         // adf4ygfgh54fg. It collects each distinct sdfsdfe from that entry's sdf34dsfsd list, and
         // these are the names the new default name is checked against.
         for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
         {
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == topCatId)
            {
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
               var subCatId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
               bookTab.SubCatID = subCatId;

               for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
               {
                  if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == subCatId)
                  {
                     allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                     idCounter = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg456345fgdggdfdf();

                     for (int v = 0; v < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Count; v++)
                     {
                        if (!allBookNames.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[v].sdfsdfe))
                        {
                           allBookNames.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd[v].sdfsdfe);
                        }
                     }
                     break;
                  }
               }
               break;
            }
         }

         // The candidate is Strings.Untitled, a space and idCounter; with idCounter 3 it ends in "
         // 3". FindNextName receives it together with allBookNames to produce the name actually
         // used.
         var newBookDisplayName = Utilities.Utilities.FindNextName(SyleVia.Resources.Languages.Strings.Untitled + " " + idCounter.ToString(), allBookNames);

         //##2 Create New Book
         if (allLibs.dsfoo32ro32o90s3 != null)
         {
            // dfgds43hgjh54 gets the chosen name and null. A non-null result provides the id
            // stored in the tab's Tag and is kept in allAddedBooks for the command queued at the
            // end.
            var newBook = allLibs.dsfoo32ro32o90s3.dfgds43hgjh54(newBookDisplayName, null);
            if (newBook != null)
            {
               newTabItem.Tag = newBook.dsf3r3d;
               allAddedBooks.Add(newBook);
            }
            bookTab.BookID = newTabItem.Tag.ToString();
            if (newTabItem.Tag == null)
            {
               return;
            }
            newTabItem.MyTabInfo = bookTab;
         }
         //##End Create New Book

         newTabItem.TabItemTextBlock.Name = newTabItem.Tag.ToString();
         newTabItem.TabItemTextBlock.Text = newBookDisplayName;
         newTabItem.Header = newTabItem.TabItemTextBlock;
         // Unlike the positional overload, the new tab is always appended at the end of Items.
         this.Items.Add(newTabItem);

         if (!IsWorkingOnData)
         {
            this.SelectedItem = newTabItem;
         }
         var panel = RightHelper.FindVirtualizingTabPanel(this);
         if (panel != null)
         {
            panel.MakeVisible(newTabItem, Rect.Empty);
         }

         if (!IsWorkingOnData)
         {
            newTabItem.Focus();
         }

         //##Create Directory
         try
         {
            // The folder path joins
            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, three values
            // taken from dsfoo32ro32o90s3 and the tab's Tag, so each new id gets its own folder.
            // An existing folder is left alone. Any exception here is caught and ignored, so the
            // tab stays added whether or not the folder was made.
            var bookDir = new System.IO.DirectoryInfo(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf), allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.sdfsd324dvcv3), allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfsgrd4534fdg56435fgfd), newTabItem.Tag.ToString()));
            if (!bookDir.Exists)
            {
               bookDir.Create();
            }
         }
         catch
         {
         }
         //##End Create Directory

         if (this.TabItemAdded != null)
         {
            // Raised after the folder step, so handlers run with the tab already in place.
            this.TabItemAdded(this, new RightTabItemEventArgs(newTabItem));
         }

         // After the add, the selected sdf34e23fds entry runs fghfgh443rfgrnuy56tgh and
         // fhfg546hggfh5654gfg, and its selected dfgdf43dfg433 entry runs dfgdsfg454fdg454;
         // UpdateAllBooks ends with the same dfgdsfg454fdg454 call.
         for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
         {
            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
            {
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
               for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
               {
                  if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                  {
                     allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();
                     break;
                  }
               }

               break;
            }
         }

         for (int i = 0; i < this.Items.Count; i++)
         {
            (this.Items[i] as RightTabItem).UpdateWidth();
         }

         //##This is where the save FileCommandStack should kick in >>
         Controls.FileCommandStack.IsWorkingOnFiles = true;
         { 
            // The command records the created items, the tab type, the creation time in ticks, the
            // tab's index, dsfds86745vbcvcx as TabControlID and the Tag as TabItemID, then is
            // enqueued on the main window's MyFileCommandStack while IsWorkingOnFiles is true.
            var myComm = new Controls.NewBookCommandItem(
               (Application.Current.MainWindow as mainWindow).MyFileCommandStack, allAddedBooks);
            myComm.TabType = SyleVia.Controls.TabControlType.RightTabControl;
            myComm.CreatedTimeTick = DateTime.Now.Ticks;
            // The index is read after the append and after TabItemAdded handlers have run.
            myComm.PosInt = this.Items.IndexOf(newTabItem);
            if (Application.Current.MainWindow is mainWindow &&
               (Application.Current.MainWindow as mainWindow).allControls != null)
            {
               myComm.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.dsfds86745vbcvcx;
            }
            myComm.TabItemID = newTabItem.Tag.ToString();
            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(myComm);
         }
         // Cleared once the command is queued, ending the window opened just before the command
         // was built.
         Controls.FileCommandStack.IsWorkingOnFiles = false;
         //##This is where the save FileCommandStack should kick in <<
      }

      /// <summary>
      /// Handles creating a new item.
      /// </summary>
      public void AddNewItemUIOnly(string name, string id, bool isSelected)
      {
         // Builds only the visible tab: no data records, folders or commands are created and
         // TabItemAdded is not raised. The same Tag duplicate check means a second call with the
         // same id does nothing.
         for (int i = 0; i < Items.Count; i++)
         {
            if (Items[i] != null && Items[i] is RightTabItem && (Items[i] as RightTabItem).Tag != null && (Items[i] as RightTabItem).Tag.ToString() == id)
            {
               return;
            }
         }

         RightTabItem rightTopTabItem = new RightTabItem();
         rightTopTabItem.TabItemTextBlock = new TextBlock();
         rightTopTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
         rightTopTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
         rightTopTabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
         rightTopTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
         rightTopTabItem.TabItemTextBlock.FontSize = 10.3;
         var bc = new BrushConverter();
         // This path uses its own colour and applies it only when isSelected, whereas the add
         // overloads tie the colour to IsWorkingOnData.
         var brush = (SolidColorBrush)bc.ConvertFromString("#F6F6F6");
         brush.Freeze();
         if (isSelected)
         {
            rightTopTabItem.TabItemTextBlock.Foreground = brush;
         }

         rightTopTabItem.Tag = id;
         rightTopTabItem.TabItemTextBlock.Name = rightTopTabItem.Tag.ToString();
         rightTopTabItem.TabItemTextBlock.Text = name;
         rightTopTabItem.Header = rightTopTabItem.TabItemTextBlock;
         rightTopTabItem.MyRightTabControl = this;

         // Always appended at the end; selection changes only when isSelected is true, and all
         // widths are then recomputed as in the add methods.
         this.Items.Add(rightTopTabItem);
         if (isSelected)
         {
            this.SelectedItem = rightTopTabItem;
         }

         for (int i = 0; i < this.Items.Count; i++)
         {
            (this.Items[i] as RightTabItem).UpdateWidth();
         }
      }

      /// <summary>
      /// Updates all books
      /// </summary>
      public void UpdateAllBooks()
      {
         // allItemsInTab collects the sdfsdf34dsfds entries in tab order, and that order is then
         // written back to the list.
         List<sdf3423dsfsd> allItemsInTab = new List<sdf3423dsfsd>();
         // Unlike the add methods, this refreshes allControls and allLibs from the main window on
         // every call.
         if (Application.Current.MainWindow is mainWindow)
         {
            allControls = (Application.Current.MainWindow as mainWindow).allControls;
            allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
         }

         if (allControls == null)
            return;

         // Does nothing while any of three controls is missing, or while dfd967856dfg,
         // saddasdweqwewqeqwe or this control reports IsWorkingOnData, so no reordering happens
         // during their data work.
         if (allControls.saddasdweqwewqeqwe == null || allControls.dfd967856dfg == null || allControls.dsfssdf34r23423 == null)
            return;

         if (allControls.dfd967856dfg.IsWorkingOnData || allControls.saddasdweqwewqeqwe.IsWorkingOnData || this.IsWorkingOnData)
            return;

         //##make sure all lists in books are populated and not null:
         if (allLibs.dsfoo32ro32o90s3 != null)
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

         // With no tabs, both the sdfsdf34dsfds and sdf34dsfsd lists of the selected sub entry are
         // cleared, leaving the data as empty as the tab strip.
         if (Items.Count == 0)
         {
            if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != null)
            {
               var topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
               for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
               {
                  if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == topCatId)
                  {
                     allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh(); 
                     var subCatId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                     for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                     {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == subCatId)
                        {
                           allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Clear();
                           allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdf34dsfsd.Clear();
                           break;
                        }
                     }

                     break;
                  }
               }
            }
         }
         else
         {
            // With tabs present, the method stops here if the tab count differs from the selected
            // sub entry's sdfsdf34dsfds count; for example, 4 tabs against 5 entries returns with
            // nothing reordered.
            if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != null)
            {
               var topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
               for (var i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
               {
                  if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == topCatId)
                  {
                     allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                     var subCatId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                     for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                     {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == subCatId)
                        {
                           allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                           //##if the tab items no longer match the sub category's items, return
                           if (Items.Count != allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].sdfsdf34dsfds.Count)
                           {
                              return;
                           }
                        }
                     }
                     break;
                  }
               }
            }

            // For each tab in order, finds the entry whose ID equals the tab's Tag, appends it to
            // allItemsInTab and removes it from the list so it cannot match twice. For example,
            // tabs [B, A] over list [A, B] give [B, A], leaving the list empty.
            var topCatIDHere = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            // topCatIndex and subCatIndex remember where the matched list lives so it can be
            // rewritten after the loops; they stay 0 if nothing matches.
            int subCatIndex = 0;
            int topCatIndex = 0;
            int i3;
            for (i3 = 0; i3 < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i3++)
            {
               if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].adfs234dfsdfd == topCatIDHere)
               {
                  allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].fghfgh443rfgrnuy56tgh();
                  var subCatIDHere = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].adf4ygfgh54fg;
                  topCatIndex = i3;
                  for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433.Count; j++)
                  {
                     if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].fdgs4dfgdfg == subCatIDHere)
                     {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].dfgshgddfgd();
                        subCatIndex = j;
                        for (var j2 = 0; j2 < Items.Count; j2++)
                        {
                           for (var j3 = 0; j3 < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].sdfsdf34dsfds.Count; j3++)
                           {
                              if ((Items[j2] as RightTabItem).Tag != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].sdfsdf34dsfds[j3].ID == (Items[j2] as RightTabItem).Tag.ToString())
                              {
                                 allItemsInTab.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].sdfsdf34dsfds[j3]);
                                 allLibs.dsfoo32ro32o90s3.sdf34e23fds[i3].dfgdf43dfg433[j].sdfsdf34dsfds.RemoveAt(j3);
                                 break;
                              }
                           }
                        }

                        break;
                     }
                  }
                  break;
               }
            }
            // The list is replaced only when at least one entry matched, and any entry left
            // without a matching tab is dropped by the Clear.
            if (allItemsInTab.Count > 0)
            {
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[topCatIndex].dfgdf43dfg433[subCatIndex].sdfsdf34dsfds.Clear();
               allLibs.dsfoo32ro32o90s3.sdf34e23fds[topCatIndex].dfgdf43dfg433[subCatIndex].sdfsdf34dsfds.AddRange(allItemsInTab);
            }

            // Finishes by running dfgdsfg454fdg454 on each dfgdf43dfg433 entry of the matching
            // sdf34e23fds entry that matches its adf4ygfgh54fg.
            if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != null)
            {
               var topCatId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
               for (var i4 = 0; i4 < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i4++)
               {
                  if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].adfs234dfsdfd == topCatId)
                  {
                     allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].fghfgh443rfgrnuy56tgh();
                     var subCatId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].adf4ygfgh54fg;
                     for (var j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].dfgdf43dfg433.Count; j++)
                     {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].dfgdf43dfg433[j].fdgs4dfgdfg == subCatId)
                        {
                           allLibs.dsfoo32ro32o90s3.sdf34e23fds[i4].dfgdf43dfg433[j].dfgdsfg454fdg454();
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Changes the selected item
      /// </summary>
      /// <param name="direction"></param>
      private void shuffSelectedItem(int direction)
      {
         // A positive direction moves one tab right; zero or negative moves one tab left. There is
         // no wrap-around: with 5 tabs and SelectedIndex 4, a direction of 1 leaves it at 4. The
         // newly selected tab is scrolled into view through this class's own panel search and then
         // focused.
         if (direction > 0)
         {
            if (this.SelectedIndex < this.Items.Count - 1)
            {
               this.SelectedIndex++;
               RightTabItem selectedTabItem = this.Items[this.SelectedIndex] as RightTabItem;
               if (selectedTabItem != null)
               {
                  var panel = FindVirtualizingTabPanel(this);
                  if (panel != null)
                  {
                     panel.MakeVisible(selectedTabItem, Rect.Empty);
                  }

                  selectedTabItem.Focus();
               }
            }
         }
         else
         {
            if (this.SelectedIndex > 0)
            {
               this.SelectedIndex--;
               RightTabItem selectedTabItem = this.Items[this.SelectedIndex] as RightTabItem;
               if (selectedTabItem != null)
               {
                  var panel = FindVirtualizingTabPanel(this);
                  if (panel != null)
                  {
                     panel.MakeVisible(selectedTabItem, Rect.Empty);
                  }

                  selectedTabItem.Focus();
               }
            }
         }
      }

      /// <summary>
      /// Determines if item is it's own container
      /// </summary>
      /// <param name="item">Item to test</param>        
      /// <returns>True if it is own item, false otherwise</returns>
      protected override bool IsItemItsOwnContainerOverride(object item)
      {
         // Lets the RightTabItem objects the add methods put directly into Items act as their own
         // containers; any other item gets a fresh RightTabItem from GetContainerForItemOverride.
         return item is RightTabItem;
      }

      protected override DependencyObject GetContainerForItemOverride()
      {
         return new RightTabItem();
      }

      /// <summary>
      /// Handles the preview keydown event.
      /// </summary>
      /// <param name="e">Key event arguments.</param>        
      protected override void OnPreviewKeyDown(KeyEventArgs e)
      {
         // With no tabs the method returns without calling base, so TabControl's own key handling
         // is skipped too.
         if (this.Items.Count == 0)
         {
            return;
         }

         RightTabItem tabItem = null;

         // Only Home and End pick a target tab: the first or last item. Every other key leaves
         // tabItem null and falls through to base handling.
         switch (e.Key)
         {
            case Key.End:
               tabItem = this.Items[Items.Count - 1] as RightTabItem;
               break;
            case Key.Home:
               tabItem = this.Items[0] as RightTabItem;
               break;
         }

         // The target is scrolled into view and selected only when a panel exists. The key counts
         // as handled only if focusing the tab succeeds, and base handling runs otherwise.
         VirtualizingRightTabPanel panel = RightHelper.FindVirtualizingTabPanel(this);
         if (panel != null && tabItem != null)
         {
            panel.MakeVisible(tabItem, Rect.Empty);
            this.SelectedItem = tabItem;
            e.Handled = tabItem.Focus();
         }

         if (!e.Handled)
         {
            base.OnPreviewKeyDown(e);
         }
      }

      /// <summary>
      /// Finds a Parent of a given item on the visual tree.
      /// </summary>
      /// <typeparam name="T">The type of the queried item.</typeparam>
      /// <param name="outerDepObj">A direct parent of the queried item.</param>
      /// <returns>The first parent item that matches the submitted type parameter.
      /// If not matching item can be found,
      /// a null parent is being returned.
      /// </returns>
      public static T FindParentControl<T>(DependencyObject outerDepObj)
          where T : DependencyObject
      {
         // The search starts at the parent, not at outerDepObj itself, and climbs VisualTreeHelper
         // parents until one is a T, returning null at the root. Every path inside the while(true)
         // returns, so its body runs once.
         DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
         if (dObj == null) return null;

         while (true)
         {
            if (dObj is T)
            {
               return dObj as T;
            }

            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
               if (dObj is T)
               {
                  return dObj as T;
               }
            }

            return null;
         }
      }

      public static VirtualizingRightTabPanel FindVirtualizingTabPanel(Visual visual)
      {
         if (visual == null)
         {
            return null;
         }

         // Depth-first search: each child is tested, and if it is not a VirtualizingRightTabPanel
         // its whole subtree is searched before the next sibling, so the first panel in that order
         // is returned; a null argument or a tree without a panel gives null.
         int numVisuals = VisualTreeHelper.GetChildrenCount(visual);
         for (int i = 0; i < numVisuals; i++)
         {
            Visual childVisual = VisualTreeHelper.GetChild(visual, i) as Visual;

            if (childVisual != null)
            {
               if (childVisual is VirtualizingRightTabPanel)
               {
                  return (VirtualizingRightTabPanel)childVisual;
               }
               else
               {
                  VirtualizingRightTabPanel tabPanel = FindVirtualizingTabPanel(childVisual);
                  if (tabPanel != null)
                  {
                     return (VirtualizingRightTabPanel)tabPanel;
                  }
               }
            }
         }

         return null;
      }

   }
}
