/*
 * Handles selection coloring, clicks, double-click editing, the close button and header width for
 * a tab item in the right tab control. OnSelected and OnUnselected recolor the header text unless
 * the owning control reports IsWorkingOnData, and RightTabItem_MouseUp clears that flag again.
 * Both OnSelected and the left mouse-up handler write this tab's Tag into one nested entry under
 * allLibs.dsfoo32ro32o90s3 when it differs from prevBookId. A double-click places a
 * RightEditableTextBoxAdorner over the header text, and RemoveAdorner removes it. The close
 * handler wired in OnApplyTemplate asks for confirmation, removes the book from the model, queues
 * file, directory and search removals, purges pending index work, enqueues a RemoveBookCommandItem
 * and then removes the tab and empties every copy and cut buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using SyleVia.Tab.Left;
using SyleVia.Interface.Tab;
using SyleVia.Controls;
using System.IO;
using System.Windows.Threading;
using Microsoft.Win32;
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using static SyleVia.Controls.SearchControl;

namespace SyleVia.Tab.Right
{
    //Derived from Overrides of TabItem
    //See OnApplyTemplate for Template access
    public partial class RightTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Runs the base selection logic first, then recolors the header text and, when this tab
        /// holds a different book than prevBookId, stores its Tag in the model.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // Nothing is recolored or stored while the right tab control is marked
            // IsWorkingOnData; RightTabItem_MouseUp sets that flag back to false.
            if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.IsWorkingOnData)
                return;

            // A new converter and new brushes are created on every call. Freeze makes a WPF brush
            // unmodifiable, so one instance can be shared by many elements.
            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Media.SolidColorBrush selectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
            selectedBrush.Freeze();

            System.Windows.Media.SolidColorBrush unSelectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#000000");
            selectedBrush.Freeze();

            // The foreground follows the current IsSelected value: the light #F6F6F6 brush when
            // selected, the black brush otherwise.
            if (IsSelected)
            {
                TabItemTextBlock.Foreground = selectedBrush;
            }
            else
            {
                TabItemTextBlock.Foreground = unSelectedBrush;
            }


            // Runs only when a previous book id is known and differs from this tab's Tag.
            // Tag.ToString() is called, so Tag must be non-null whenever prevBookId is set.
            if (prevBookId != null && Tag.ToString() != prevBookId)
            {
                // kjfgh34fgdhhgf is called on the container before its sdf34e23fds list is
                // scanned.
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // Finds the first entry whose adfs234dfsdfd equals the container's
                // y4543dsfs3432dfd. If no entry matches, nothing in the model changes.
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        // fghfgh443rfgrnuy56tgh is called on the matched entry before its
                        // dfgdf43dfg433 children are read.
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                        {
                            // Looks for the first child whose fdgs4dfgdfg equals the entry's
                            // adf4ygfgh54fg.
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                            {
                                // The Tag is assigned to fdsg435hjghf56fgf between dfgshgddfgd and
                                // dfgdsfg454fdg454. The close handler uses the same call pair
                                // around its change to catItm.
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf = Tag.ToString();
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();
                                // Only the first matching child is updated.
                                break;
                            }
                        }
                        // Leaves the outer loop after the first matching entry, even if that entry
                        // had no matching child.
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors OnSelected's guard and brushes. Unlike OnSelected, it never writes to the model.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            if (allControls != null && allControls.dsfssdf34r23423 != null && allControls.dsfssdf34r23423.IsWorkingOnData)
                return;

            System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
            System.Windows.Media.SolidColorBrush selectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
            selectedBrush.Freeze();
            System.Windows.Media.SolidColorBrush unSelectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#000000");
            unSelectedBrush.Freeze();

            // If the item still reports IsSelected, it keeps the light brush and the method
            // returns early. Otherwise it falls through to the black brush.
            if (IsSelected)
            {
                TabItemTextBlock.Foreground = selectedBrush;
                return;
            }


            TabItemTextBlock.Foreground = unSelectedBrush;
        }


        /// <summary>
        /// Repeats the Tag update from OnSelected, with null checks on allLibs. A click on a tab
        /// that is already selected raises no new Selected event, but this handler still runs the
        /// update.
        /// </summary>
        private void RightTabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (prevBookId != null && Tag.ToString() != prevBookId)
            {
                // If allLibs or its container is null, the click changes nothing.
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf = Tag.ToString();
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgdsfg454fdg454();
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Removes only the RightEditableTextBoxAdorner instances from the header TextBlock; any
        /// other adorners on it remain. The TextBlock is whatever UIChildFinder.FindChild returns
        /// for this item and its Tag string.
        /// </summary>
        public void RemoveAdorner()
        {
            TextBlock textBlock = UIChildFinder.FindChild(this, Tag.ToString()) as TextBlock;

            if (textBlock != null && adornerLayer != null)
            {
                Adorner[] adorners = adornerLayer.GetAdorners(textBlock);
                // AdornerLayer.GetAdorners returns null when the element has no adorners, so this
                // check avoids iterating null.
                if(adorners != null)
                {
                    foreach (Adorner adorner in adorners)
                    {
                        if (adorner is RightEditableTextBoxAdorner)
                        {
                            adornerLayer.Remove(adorner);
                        }
                    }
                }
            }
            // Both fields are cleared even when no TextBlock or layer was found. The next
            // double-click therefore looks the layer up again.
            adornerLayer = null;
            editableTextBlockAdorner = null;
        }

        /// <summary>
        /// Starts inline editing of the tab header unless modifier keys are held or the item is
        /// part of a multi-selection.
        /// </summary>
        private void RightTabItem_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The event is marked handled before any check, so even ignored double-clicks do not
            // reach parent elements.
            e.Handled = true;

            // Double-clicks with Shift or Ctrl held do nothing else here.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                return;


            // For an item inside a non-empty multi-selection, only the static IsDoubleClicked flag
            // is set. RightTabItem_MouseUp then consumes the flag and clears the multi-selection.
            if (MultiSelectedRightItem != null && MultiSelectedRightItem.Count > 0 && MultiSelectedRightItem.Contains(Tag.ToString()))
            {
                RightTabItem.IsDoubleClicked = true;
                return;
            }

            // IsEditingText is set before the TextBlock lookup, so it is true even if no adorner
            // ends up being added.
            IsEditingText = true;

            TextBlock textBlock = UIChildFinder.FindChild(this, Tag.ToString()) as TextBlock;

            // Any earlier editing adorner and the stored layer are dropped first, so this item has
            // at most one editing adorner at a time.
            RemoveAdorner();
            

            if (textBlock != null)
            {
                // AdornerLayer.GetAdornerLayer returns null when no adorner layer exists above the
                // element; in that case no editor appears.
                adornerLayer = AdornerLayer.GetAdornerLayer(textBlock);
                if (adornerLayer != null)
                {
                    // The adorner gets the TextBlock, this item and the layer. AdornedRightTabItem
                    // records this item as the one being edited.
                    editableTextBlockAdorner = new RightEditableTextBoxAdorner(textBlock, this, adornerLayer);
                    AdornedRightTabItem = this;
                    if (editableTextBlockAdorner != null)
                    {
                        // Once added, the same adorner is also stored in the main window's
                        // rightEditableTextBoxAdorner field.
                        adornerLayer.Add(editableTextBlockAdorner);
                        (System.Windows.Application.Current.MainWindow as mainWindow).rightEditableTextBoxAdorner = editableTextBlockAdorner;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up PART_TabCloseButton in the applied template. If the template has no such
        /// button, the tab gets no close behavior.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ButtonBase button = Template.FindName("PART_TabCloseButton", this) as ButtonBase;
            if (button != null)
            {
                // The close flow runs in this order: confirm, validate ownership, update the
                // model, queue removals, purge index work, update snapshots, enqueue the command,
                // then remove the tab.
                button.Click += (s, args) =>
                {
                    // Any answer other than MessageBoxResult.No continues with the deletion.
                    var dialogResult = MyMessageBox.Show(Application.Current.MainWindow, button, Strings.AreSureDeleteThis);
                    if (dialogResult != MessageBoxResult.No)
                    {

                        //Make Sure that Itm belongs to allControls
                            RightTabControl rightTabControl = RightHelper.FindParentControl<RightTabControl>(this);
                            // Stops if the main window is not a mainWindow, before anything is
                            // changed.
                            if (Application.Current.MainWindow is mainWindow == false)
                                return;

                            // allControls is refreshed from the main window rather than relying on
                            // the cached field.
                            allControls = ((Application.Current.MainWindow as mainWindow).allControls);
                            if (allControls == null)
                                return;
                            // Proceeds only when the enclosing RightTabControl is the same
                            // instance as allControls.dsfssdf34r23423.
                            if (rightTabControl == null || rightTabControl != allControls.dsfssdf34r23423)
                                return;



                            // The item is dropped from the multi-selection before the model is
                            // checked, so this happens even if the later early return fires.
                            if (MultiSelectedRightItem != null && MultiSelectedRightItem.Contains(Tag.ToString()))
                            {
                                MultiSelectedRightItem.Remove(Tag.ToString());
                            }

                            // The index is captured before removal and later stored as the
                            // command's PosInt.
                            int tabItemPosition = rightTabControl.Items.IndexOf(this);
                            // Copy and cut buffers are emptied here and again after the tab is
                            // removed.
                            RightTabControl.ToBeCopiedList.Clear();
                            RightTabControl.ToBeCutList.Clear();
                            RightTabControl.IsThereACopy = false;
                            RightTabControl.IsThereACut = false;
                            // removedBook stays null unless the model lookup below finds an entry
                            // with this Tag.
                            dfsdfderew removedBook = null;

                        #region REMOVE FROM MODEL

                        // The same preparatory calls used by the selection path are made on the
                        // container and on dsfsdfs33qdcgdfds before catItm is read.
                        if(allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            if(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                            }

                        }


                        // The lookup runs only when every link from Tag down to ghdfg4534fgfdd is
                        // non-null.
                        if (Tag != null && allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            dsfgsedfsdfds343 catItm =allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                            catItm.dfgshgddfgd();
                            // Searches catItm.sdf34dsfsd for the first entry whose dsf3r3d equals
                            // the Tag.
                            for (int i = 0; i < catItm.sdf34dsfsd.Count; i++)
                            {
                                if (catItm.sdf34dsfsd[i].dsf3r3d == Tag.ToString())
                                {
                                    removedBook = catItm.sdf34dsfsd[i];
                                    if (removedBook == null)
                                        break;
                                    // jkdfppo3por3kjldfksdf00342jdf00203 is called on the entry,
                                    // then catItm.dgf43dfg435324fdgd receives its id. Both calls
                                    // sit between the dfgshgddfgd and dfgdsfg454fdg454 calls on
                                    // catItm.
                                    catItm.sdf34dsfsd[i].jkdfppo3por3kjldfksdf00342jdf00203();
                                    catItm.dgf43dfg435324fdgd(removedBook.dsf3r3d);
                                    catItm.dfgdsfg454fdg454();
                                    // When the last entry has been removed,
                                    // allControls.dfsgwdsf45324234 is passed null and fgdf8567546
                                    // is cleared.
                                    if (catItm.sdf34dsfsd.Count == 0)
                                    {
                                        allControls.dfsgwdsf45324234(null);
                                        allControls.fgdf8567546 = null;
                                    }
                                    break;
                                }
                            }
                        }
                        // With no match, the handler stops. At that point the multi-selection
                        // entry and the copy and cut buffers have already been cleared, but
                        // nothing else changes.
                        if (removedBook == null)
                            return;
                        #endregion REMOVE FROM MODEL

                            // Detaches the first sfsdrfsdfrerewr entry whose Tag matches this Tag.
                            // Entries with a null Tag are skipped.
                            if ((Application.Current.MainWindow) is mainWindow && ((Application.Current.MainWindow) as mainWindow).allControls != null)
                            {
                                //Remove reference to this CatItm in Model
                                for (int i = 0; i < allControls.sfsdrfsdfrerewr.Count; i++)
                                {
                                    // For the match, each igosooerweoowg child loses its Tag and
                                    // Source, then the entry's flag and Tag are reset.
                                    if (allControls.sfsdrfsdfrerewr[i].Tag != null && allControls.sfsdrfsdfrerewr[i].Tag.ToString() == Tag.ToString())
                                    {
                                        for (int j = 0; j < allControls.sfsdrfsdfrerewr[i].igosooerweoowg.Count; j++)
                                        {
                                            allControls.sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag = null;
                                            allControls.sfsdrfsdfrerewr[i].igosooerweoowg[j].Source = null;

                                        }

                                        allControls.sfsdrfsdfrerewr[i].sdfs3432dfgsdfsfd32sfds = false;
                                        allControls.sfsdrfsdfrerewr[i].Tag = null;
                                        break;
                                    }
                                }
                            }
                        //the path of this document
                        string id = removedBook.dsf3r3d;
                        // The book path starts at mcmnjernj3948dfjisjdkjj3s3d and appends three
                        // fields of removedBook with Path.Combine.
                        string path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                        path = System.IO.Path.Combine(path, removedBook.kyuhj5efdrkj43234df23);
                        path = System.IO.Path.Combine(path, removedBook.jkhjhk54x45342543fdg3nyhj);
                        path = System.IO.Path.Combine(path, removedBook.jkhjg43543s435u6fhrf);
                        // A Book removal is queued only when gfhgf5645654fghgf is set. With root
                        // R, parts A, B and C, and file F, the queued filename is R\A\B\C\F. The
                        // meta file, directory and search entries below are queued either way.
                        if (removedBook.gfhgf5645654fghgf != null)
                        {
                            path = System.IO.Path.Combine(path, removedBook.gfhgf5645654fghgf);

                            // Each queued removal carries the book id, a RemoveFileType and the
                            // current DateTime.Now.Ticks.
                            RemoveFileInfo rp = new RemoveFileInfo()
                            {
                                filename = path,
                                ID = id,
                                fileType = RemoveFileInfo.RemoveFileType.Book,
                                TimeTick  = DateTime.Now.Ticks
                            };
                            //Make sure there are no duplicates
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rp) == false)
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rp);
                        }


                        //the path of the meta file
                        path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                        // The meta path uses the root asdfsajk3jkjisjdfij3jkjskdfs instead. For id
                        // X it ends in A\B\C\X.xml under that root.
                        path = System.IO.Path.Combine(path, removedBook.kyuhj5efdrkj43234df23);
                        path = System.IO.Path.Combine(path, removedBook.jkhjhk54x45342543fdg3nyhj);
                        path = System.IO.Path.Combine(path, removedBook.jkhjg43543s435u6fhrf);
                        path = System.IO.Path.Combine(path, removedBook.dsf3r3d + ".xml");

                        // The meta file is queued as RemoveFileType.File.
                        RemoveFileInfo rp2 = new RemoveFileInfo()
                            {
                                filename = path,
                                ID = id,
                                fileType = RemoveFileInfo.RemoveFileType.File,
                                TimeTick = DateTime.Now.Ticks
                            };
                        //Make sure there are no duplicates
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rp2) == false)
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rp2);



                        //the directory to be removed where the book is located
                        path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                        // The directory path uses the same root and parts as the meta file but
                        // ends in the bare id, for example S\A\B\C\X.
                        path = System.IO.Path.Combine(path, removedBook.kyuhj5efdrkj43234df23);
                        path = System.IO.Path.Combine(path, removedBook.jkhjhk54x45342543fdg3nyhj);
                        path = System.IO.Path.Combine(path, removedBook.jkhjg43543s435u6fhrf);
                        path = System.IO.Path.Combine(path, removedBook.dsf3r3d);
                        // The directory is queued as RemoveFileType.Directory. The SearchBook and
                        // SearchNoteBook entries below carry a null filename and identify the book
                        // only by ID.
                        RemoveFileInfo rp3 = new RemoveFileInfo()
                        {
                            filename = path,
                            ID = id,
                            fileType = RemoveFileInfo.RemoveFileType.Directory,
                            TimeTick = DateTime.Now.Ticks
                        };
                        //Make sure there are no duplicates
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rp3) == false)
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rp3);

                        //the Book
                        RemoveFileInfo rp4 = new RemoveFileInfo()
                        {
                            filename = null,
                            ID = id,
                            fileType = RemoveFileInfo.RemoveFileType.SearchBook,
                            TimeTick = DateTime.Now.Ticks
                        };
                        //Make sure there are no duplicates
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rp4) == false)
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rp4);


                        // The id is also added once to asdfjiskjk3ijsdfs.debddsfe.
                        if(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(id) == false)
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(id);
                        //the Note
                        RemoveFileInfo rp5 = new RemoveFileInfo()
                        {
                            filename = null,
                            ID = id,
                            fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook,
                            TimeTick = DateTime.Now.Ticks
                        };
                        //Make sure there are no duplicates
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rp5) == false)
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rp5);
                      
                        // MyNoteSearcher.DeletedBookIDs receives the id once, alongside the
                        // SearchNoteBook entry.
                        if (MyNoteSearcher.DeletedBookIDs.Contains(id) == false)
                            MyNoteSearcher.DeletedBookIDs.Add(id);
                        

                            //Wipe original Timer
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                            {
                                // The shared DispatcherTimer is created only once. It ticks every
                                // 5 seconds, and its Tick handler is attached only at creation, so
                                // later deletions never add a second handler.
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }
                            else if(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                            {
                                // An existing but stopped timer is restarted. A running timer is
                                // left alone.
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }

                            // The main window's search control is cleared after every successful
                            // deletion.
                            if (((Application.Current.MainWindow) as mainWindow).mySearchControl != null)
                                ((Application.Current.MainWindow) as mainWindow).mySearchControl.Clear();

                            // The search-related calls on dsfwsdrfr3432 run only when allControls
                            // and dsfwsdrfr3432 exist.
                            if((Application.Current.MainWindow) is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow) is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                if ((Application.Current.MainWindow) is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                {
                                    //Clear Search Controls
                                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                                }
                                // mySnapShots.RefreshItems is called here, before the snapshot
                                // removal further down.
                                if ((Application.Current.MainWindow) is mainWindow && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                    (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();

                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }

                            #region remove all tasks containing this
                            // Under AddOrRemoveTaskLock, removes every queued Index task whose
                            // BookToken.indexBook id equals this id.
                            lock(mdsiowoeroriee.AddOrRemoveTaskLock)
                            {
                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                {
                                    // Iterating from the end keeps RemoveAt from shifting entries
                                    // that have not been visited yet. For example, with Count 3
                                    // and matches at 0 and 2: i=2 is removed, i=1 is kept, i=0 is
                                    // removed.
                                    for (int i = mdsiowoeroriee.TaskList.Count - 1; i >= 0; i--)
                                    {
                                        if (mdsiowoeroriee.TaskList[i].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[i].BookToken != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook != null && mdsiowoeroriee.TaskList[i].BookToken.indexBook.dsf3r3d == id)
                                        {
                                            mdsiowoeroriee.TaskList.RemoveAt(i);

                                        }
                                    }
                                }
                            }
                            // This second list is purged under its own lock and compares entries
                            // by dsf3r3d directly. The locks are taken one after another and never
                            // nested.
                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                {
                                    for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i >= 0; i--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i].dsf3r3d == id)
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i);
                                    }
                                }
                            }
                            // The third list compares through indexBook.dsf3r3d, again scanning
                            // backwards under its own lock.
                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                {
                                    for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i >= 0; i--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].indexBook.dsf3r3d == id)
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i);
                                    }
                                }
                            }
                            #endregion

                            #region Remove From Snapshots
                            // The list handed to the snapshot removal and the command holds just
                            // this one book.
                            List<dfsdfderew> removedBooks = new List<dfsdfderew>();

                            // removedBook is non-null here because of the earlier return. Its
                            // Position is set to the tab's current index.
                            if (removedBook != null)
                            {
                                removedBook.Position = rightTabControl.Items.IndexOf(this);
                                removedBooks.Add(removedBook);
                            }

                            // Builds a distinct id list for RemoveSnapshot.
                            List<string> dotRemoveIDs = new List<string>();
                            for (int i = 0; i < removedBooks.Count; i++)
                            {
                                if (dotRemoveIDs.Contains(removedBooks[i].dsf3r3d) == false)
                                    dotRemoveIDs.Add(removedBooks[i].dsf3r3d);
                            }



                            // Snapshots tied to the removed id are removed through
                            // mySnapShots.RemoveSnapshot.
                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(dotRemoveIDs);
                            #endregion Remove From Snapshots

                            #region Add Remove ActionItem
                            // FileCommandStack.IsWorkingOnFiles is true only while the command is
                            // built and enqueued.
                            FileCommandStack.IsWorkingOnFiles = true;
                            // The command records the removed books, the RightTabControl type, the
                            // creation tick and the position captured before removal.
                            RemoveBookCommandItem removeBookCommandItem = new RemoveBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, removedBooks) { TabType = TabControlType.RightTabControl, CreatedTimeTick = DateTime.Now.Ticks, PosInt = tabItemPosition };
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                            {
                            // TabControlID is copied from allControls.dsfds86745vbcvcx.
                            removeBookCommandItem.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.dsfds86745vbcvcx;
                            }
                            // TabItemID is the Tag of the removed tab.
                            removeBookCommandItem.TabItemID = Tag.ToString();
                            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(removeBookCommandItem);
                            // The flag is reset right after the command is enqueued on
                            // MyFileCommandStack.
                            FileCommandStack.IsWorkingOnFiles = false;
                            #endregion Add Remove ActionItem

                            // The tab is removed only after all model, file and index bookkeeping
                            // is done.
                            rightTabControl.RemoveItem(this);
                            RightTabControl.IsThereACopy = false;
                            RightTabControl.IsThereACut = false;
                            RightTabControl.ToBeCutList.Clear();
                            RightTabControl.ToBeCopiedList.Clear();
                            RightTabControl.CutLibID = null;
                            RightTabControl.CutTopCatID = null;
                            RightTabControl.CutSubCatID = null;

                            // Copy and cut state is reset on the custom and left tab controls too,
                            // not only on the right one.
                            CustomTabControl.IsThereACopy = false;
                            CustomTabControl.IsThereACut = false;
                            CustomTabControl.ToBeCutList.Clear();
                            CustomTabControl.ToBeCopiedList.Clear();

                            // After these lines, no copy or cut state is left pending in any of
                            // the three tab controls.
                            LeftTabControl.IsThereACopy = false;
                            LeftTabControl.IsThereACut = false;
                            LeftTabControl.ToBeCutList.Clear();
                            LeftTabControl.ToBeCopiedList.Clear();
                            // Ends the handler after the tab and all buffers have been cleared.
                            return;
                    }
                };



            }

        }

        
        /// <summary>
        /// Caches the parent RightTabControl on the first layout pass that finds it. The RightTabBd
        /// border's width then follows the scroll viewport.
        /// </summary>
        private void RightTabControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (MyRightTabControl == null)
            {
                // If no parent is found, the search is repeated on every layout update until one
                // is.
                var customTabControl = FindParentControl<RightTabControl>(this);
                if (customTabControl != null)
                {
                    MyRightTabControl = customTabControl;
                }
            }

            // Without the RightTabBd border in the template, the width is left unchanged.
            var bdLayout = Template.FindName("RightTabBd", this) as Border;
            if (MyRightTabControl != null && bdLayout != null)
            {
                
                // The width comes from the ScrollOwner of the control's VirtualizingTabPanel.
                var panel = RightHelper.FindVirtualizingTabPanel(MyRightTabControl);

                if (panel != null && panel.ScrollOwner != null)
                {
                    // Width is the viewport width minus 2, with 10 as the minimum. A 300 viewport
                    // gives 298; an 8 viewport gives 10.
                    bdLayout.Width = Math.Max(10, panel.ScrollOwner.ViewportWidth - 2);
                }
            }

        }
        
        /// <summary>
        /// A disabled item ignores the release entirely, including the IsWorkingOnData reset at the
        /// end.
        /// </summary>
        private void RightTabItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEnabled == false)
                return;

            // Any drag in progress is treated as finished on button release.
            RightTabItem.IsDragging = false;
            // allControls is read lazily from the main window if it is not cached yet.
            if (allControls == null)
                allControls = ((Application.Current.MainWindow) as mainWindow).allControls;

            if (allControls == null)
                return;

            // Runs only after the double-click path has set IsDoubleClicked for an item whose Tag
            // is in the multi-selection. The flag is reset at once.
            if (RightTabItem.IsDoubleClicked && RightTabItem.MultiSelectedRightItem != null && RightTabItem.MultiSelectedRightItem.Count > 0 && RightTabItem.MultiSelectedRightItem.Contains(Tag.ToString()))
            {
                RightTabItem.IsDoubleClicked = false;
                // The #7E7F7F brush is shared by all restyled items, so it is frozen when
                // possible.
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                System.Windows.Media.SolidColorBrush unSelectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#7E7F7F");
                if (unSelectedBrush.CanFreeze)
                {
                    unSelectedBrush.Freeze();
                }
                // Walks the items of dsfssdf34r23423. For each multi-selected item it resets the
                // RightTabBd background, sets TopBdCustomTabItem opacity to 0.1 and drops the
                // item's Tag from the set.
                for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
                {
                    if (RightTabItem.MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                    {
                        Border rightTabBd = UIChildFinder.FindChild((allControls.dsfssdf34r23423.Items[i] as RightTabItem), "RightTabBd") as Border;
                        Border topBdCustomTabItem = UIChildFinder.FindChild((allControls.dsfssdf34r23423.Items[i] as RightTabItem), "TopBdCustomTabItem") as Border;
                        if (rightTabBd != null)
                        {
                            rightTabBd.Background = unSelectedBrush;
                        }
                        if (topBdCustomTabItem != null)
                        {
                            topBdCustomTabItem.Opacity = 0.1;
                        }
                        RightTabItem.MultiSelectedRightItem.Remove((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                    }
                    else
                    {
                        // Stops once the set is empty. With items a, b, c, d and selection {a, b},
                        // a and b are cleared, and the loop breaks at c.
                        if (RightTabItem.MultiSelectedRightItem.Count == 0)
                        {
                            break;
                        }
                    }
                }
                // The panel's layout is refreshed so the restyled headers are measured again.
                VirtualizingRightTabPanel virtualizingTabPanel = RightHelper.FindVirtualizingTabPanel(allControls.dsfssdf34r23423);
                if (virtualizingTabPanel != null)
                {
                    virtualizingTabPanel.UpdateLayout();
                }


                // Any ids left without a matching item are discarded.
                RightTabItem.MultiSelectedRightItem.Clear();
            }

            // Clears the working flag so OnSelected and OnUnselected recolor headers again.
            allControls.dsfssdf34r23423.IsWorkingOnData = false;
        }

    }
}
