/*
 * Two routines gather sub-category folder paths from the `allLibs` data on the calling thread.
 * Each hands them to its own lazily created `BackgroundWorker`, which moves every folder out of
 * the `mcmnjernj3948dfjisjdkjj3s3d` root into a hidden Temp folder under
 * `asdfsajk3jkjisjdfij3jkjskdfs`, copying instead when the move fails. While a worker runs it sits
 * in the shared list `sdfaji34ijdsfs`, and its own `DoWork` handler takes it out again at the end.
 * The drag handlers cover two kinds of drops. For another `CustomTabItem` they position an
 * insertion marker on the left or right half of this tab and record the drop target, neighbour
 * relation and half. A `RightTabItem` dropped on an unselected, enabled tab sends the dragged
 * right-hand items across with `DragNDropSomeRightTabItems`.
 */
#region Using directives

using SyleVia.BookData;
using SyleVia.Resources;
using SyleVia.Resources.Languages;
using SyleVia.Tab;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;

#endregion

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Queues every sub-category folder of the first matching `sdf34e23fds` entry for moving.
        /// The folder work runs on a background thread, so the tab is not blocked by disk I/O.
        /// </summary>
        private void RemoveAllSubCat()
        {
            try
            {
                // The worker is created once and reused, and the `DoWork` handler is attached only
                // at creation, so later calls never subscribe it twice.
                if (RemoveAllSubCatBackgroundWorker == null)
                {
                    this.RemoveAllSubCatBackgroundWorker = new BackgroundWorker();
                    this.RemoveAllSubCatBackgroundWorker.DoWork += RemoveAllSubCatBackgroundWorker_DoWork;
                }

                // A call made while the previous run is still busy is silently dropped; nothing is
                // queued for later.
                if (!this.RemoveAllSubCatBackgroundWorker.IsBusy)
                {
                    // Each entry is a pair: index 0 is the folder path relative to the content
                    // root, and index 1 is the folder name it gets inside Temp.
                    List<string[]> DirectoryList = new List<string[]>();

                    if (this.allLibs != null && this.allLibs.dsfoo32ro32o90s3 != null)
                    {
                        // `kjfgh34fgdhhgf` is called before the scan so that the collections read
                        // below are the ones it leaves in place.
                        this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                        {
                            // Only the entry whose `adfs234dfsdfd` equals `y4543dsfs3432dfd` is
                            // used, and the `break` below stops at the first such match.
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                // For example, with `sdf3432gfsdf` "A" and `sdfsd324dvcv3` "B",
                                // `FolderPath` is "A\B".
                                string FolderPath = Path.Combine(this.allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);

                                for (int j = 0; j < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                                {
                                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd != null)
                                    {
                                        // Continuing the example, with `dfsgrd4534fdg56435fgfd`
                                        // "C" and `fdgs4dfgdfg` "N", the pair is {"A\B\C", "N_C"}.
                                        // Prefixing the name keeps two items that share the same
                                        // folder name "C" apart in Temp. Items with a null folder
                                        // name are skipped.
                                        DirectoryList.Add(new string[2] { Path.Combine(FolderPath, this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd), this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg + "_" + this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd });
                                    }
                                }

                                break;
                            }
                        }
                    }

                    // The worker is registered in the shared list before it starts, and `DoWork`
                    // removes it when it finishes. Code that reads `sdfaji34ijdsfs` can therefore
                    // see which workers are still running.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.RemoveAllSubCatBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(this.RemoveAllSubCatBackgroundWorker);
                    }

                    // The list travels to `DoWork` as `e.Argument`. It may be empty, and the
                    // worker still runs and ensures the Temp folder exists.
                    this.RemoveAllSubCatBackgroundWorker.RunWorkerAsync(DirectoryList);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a worker thread. For each pair it moves `mcmnjernj3948dfjisjdkjj3s3d\pair[0]` to
        /// `asdfsajk3jkjisjdfij3jkjskdfs\Temp\pair[1]`.
        /// </summary>
        private void RemoveAllSubCatBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing or wrongly typed argument ends the run right away, and in that case the
            // worker is not removed from `sdfaji34ijdsfs`.
            List<string[]> DirectoryList = e.Argument as List<string[]>;
            if (DirectoryList == null)
            {
                return;
            }

            // The Temp folder is created on demand and marked hidden both when it is created and
            // when it already exists, so an existing visible Temp folder is hidden as well.
            DirectoryInfo tempDirectory = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Strings.Temp));
            if (!tempDirectory.Exists)
            {
                tempDirectory.Create();
                tempDirectory.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            if (tempDirectory.Exists)
            {
                tempDirectory.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            // Every pair has its own `try`, so one failing folder does not stop the rest from
            // being processed.
            for (int j = 0; j < DirectoryList.Count; j++)
            {
                try
                {
                    // Pairs with a null part are skipped instead of being combined into a path.
                    if (DirectoryList[j][0] == null || DirectoryList[j][1] == null)
                    {
                        continue;
                    }

                    // Folders that do not exist are ignored, so a pair whose folder was already
                    // moved or deleted costs nothing.
                    DirectoryInfo subCatDirectory = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, DirectoryList[j][0]));
                    if (subCatDirectory.Exists)
                    {
                        // Move folder from ContentStorage to Temp.
                        try
                        {
                            subCatDirectory.MoveTo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(Strings.Temp, DirectoryList[j][1])));
                        }
                        catch
                        {
                            // When the move fails, the folder is copied into Temp instead. An
                            // error during the copy is swallowed too, so that folder may stay in
                            // place or be only partly copied.
                            try
                            {
                                /*
                                 * If this (subCatDirectory) is opended (escpecial after image extracting in pdf book) this will be unauthorized exception.
                                 */
                                Utilities.Utilities.CopyDirectory(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, DirectoryList[j][0]), Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(Strings.Temp, DirectoryList[j][1])), true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // Removal happens after the loop has finished, so the worker stays listed for the
            // whole time its folders are being moved.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.RemoveAllSubCatBackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(this.RemoveAllSubCatBackgroundWorker);
            }
        }

        /// <summary>
        /// Same flow as `RemoveAllSubCat`, but it only queues items whose `fdgs4dfgdfg` appears in
        /// `NameList`. It shares no worker with that method, so both kinds of run can overlap.
        /// </summary>
        private void RemoveSomeSubCats(List<string> NameList)
        {
            // A null or empty list returns before any worker is created or registered.
            if (NameList == null || NameList.Count == 0)
            {
                return;
            }

            try
            {
                if (RemoveSomeSubCatBackgroundWorker == null)
                {
                    this.RemoveSomeSubCatBackgroundWorker = new BackgroundWorker();
                    this.RemoveSomeSubCatBackgroundWorker.DoWork += RemoveSomeSubCatBackgroundWorker_DoWork;
                }

                // As in `RemoveAllSubCat`, a request made while this worker is busy is dropped
                // without notice.
                if (!this.RemoveSomeSubCatBackgroundWorker.IsBusy)
                {
                    List<string[]> DirectoryList = new List<string[]>();

                    if (this.allLibs != null && this.allLibs.dsfoo32ro32o90s3 != null)
                    {
                        this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                string FolderPath = Path.Combine(this.allLibs.dsfoo32ro32o90s3.sdf3432gfsdf, this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdfsd324dvcv3);

                                for (int j = 0; j < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                                {
                                    // `List<string>.Contains` compares exactly and is
                                    // case-sensitive, so names must match `fdgs4dfgdfg` character
                                    // for character. Null names are excluded before the lookup.
                                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg != null && NameList.Contains(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg))
                                    {
                                        if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd != null)
                                        {
                                            // The pair has the same shape as in `RemoveAllSubCat`:
                                            // {"A\B\C", "N_C"} for folder "C" of item "N" under
                                            // "A\B".
                                            DirectoryList.Add(new string[2] { Path.Combine(FolderPath, this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd), this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg + "_" + this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfsgrd4534fdg56435fgfd });
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.RemoveSomeSubCatBackgroundWorker))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(this.RemoveSomeSubCatBackgroundWorker);
                    }

                    // The filtered pairs go to `RemoveSomeSubCatBackgroundWorker_DoWork`; an empty
                    // list still starts the worker.
                    this.RemoveSomeSubCatBackgroundWorker.RunWorkerAsync(DirectoryList);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the selected folders into Temp in the same way as the other `DoWork` handler. Here
        /// the copy fallback has no inner `try`, so a copy error is caught by the per-pair `try`
        /// and the loop moves on to the next pair.
        /// </summary>
        private void RemoveSomeSubCatBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> DirectoryList = e.Argument as List<string[]>;
            if (DirectoryList == null)
            {
                return;
            }

            // The Temp folder is created if missing and is marked hidden in both cases, as in the
            // other handler.
            DirectoryInfo tempDirectory = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Strings.Temp));
            if (!tempDirectory.Exists)
            {
                tempDirectory.Create();
                tempDirectory.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            if (tempDirectory.Exists)
            {
                tempDirectory.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            // Each pair is handled in isolation; a failure in one does not stop the others.
            for (int j = 0; j < DirectoryList.Count; j++)
            {
                try
                {
                    if (DirectoryList[j][0] == null || DirectoryList[j][1] == null)
                    {
                        continue;
                    }

                    DirectoryInfo subCatDirectory = new DirectoryInfo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, DirectoryList[j][0]));
                    if (subCatDirectory.Exists)
                    {
                        // Move folder from ContentStorage to Temp.
                        try
                        {
                            subCatDirectory.MoveTo(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(Strings.Temp, DirectoryList[j][1])));
                        }
                        catch
                        {
                            /*
                                 * If this (subCatDirectory) is opended (escpecial after image extracting in pdf book) this will be unauthorized exception.
                                 */
                            Utilities.Utilities.CopyDirectory(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, DirectoryList[j][0]), Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, Path.Combine(Strings.Temp, DirectoryList[j][1])), true);
                        }
                    }
                }
                catch
                {
                }
            }

            // Unregisters this worker only after every pair has been attempted.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(this.RemoveSomeSubCatBackgroundWorker))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(this.RemoveSomeSubCatBackgroundWorker);
            }
        }

        #region Drag

        /// <summary>
        /// Drag-over feedback. Right-hand chapter items are refused here, while another
        /// `CustomTabItem` gets an insertion marker on whichever half of this tab the cursor is
        /// over.
        /// </summary>
        private void CustomTabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Checks are made on the format names, so the dragged object itself is not read during
            // drag-over.
            string[] Formats = e.Data.GetFormats();

            bool ReceivedDataIsTabItemFromChapter = false;
            for (int i = 0; i < Formats.Length; i++)
            {
                if (Formats[i].Equals("RightTabItem"))
                {
                    ReceivedDataIsTabItemFromChapter = true;
                    break;
                }
            }

            // "RightTabItem" data is rejected during drag-over even though
            // `CustomTabItem_PreviewDrop` handles it, so the refusal only affects the cursor
            // effect and not whether the drop event is raised.
            if (ReceivedDataIsTabItemFromChapter)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            bool ReceivedDataIsCustomTabItem = false;
            for (int i = 0; i < Formats.Length; i++)
            {
                if (Formats[i].Equals("CustomTabItem"))
                {
                    ReceivedDataIsCustomTabItem = true;
                    break;
                }
            }

            // Any data without the "CustomTabItem" format gets no drop effect.
            if (!ReceivedDataIsCustomTabItem)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // The marker is only adjusted while this class tracks a dragged tab and an adorner
            // exists. `Top` is reset to 1 on every pass.
            if (DraggedCustomTabItem != null && _customTabInsertAdorner != null)
            {
                _customTabInsertAdorner.Top = 1;

                // "Bd" is the border named in the tab's control template; without it there is
                // nothing to measure against.
                Border DropBorder = this.Template.FindName("Bd", this) as Border;
                if (DropBorder == null)
                {
                    return;
                }
                // The screen cursor position is read through Win32 and converted into the border's
                // coordinates, so X runs from 0 to `ActualWidth` across this tab.
                Point DropCursorPoint = Utilities.Utilities.Win32GetCursorPos();
                DropCursorPoint = DropBorder.PointFromScreen(DropCursorPoint);

                if (allControls.saddasdweqwewqeqwe == null)
                {
                    return;
                }
                // `CheckNeighbors` reports how the dragged tab sits relative to this one, and the
                // result decides whether the marker is shown on that side.
                TabItemNeighbors dragItemNeighbors = allControls.saddasdweqwewqeqwe.CheckNeighbors(DraggedCustomTabItem as CustomTabItem, this);
                // With `ActualWidth` 100, X from 0 to 50 counts as the left half and X from 51 to
                // 100 as the right half.
                if (DropCursorPoint.X >= 0 && DropCursorPoint.X <= DropBorder.ActualWidth / 2)
                {
                    // If the dragged tab is reported as the left-hand neighbour, the marker is
                    // made almost transparent (0.01) instead of being removed.
                    if (dragItemNeighbors == TabItemNeighbors.LeftHandNeighbor)
                    {
                        _customTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        _customTabInsertAdorner.Opacity = 1.00;
                    }

                    // The first tab gets its marker at -2 and any other at -4, so the first tab's
                    // marker lies 2 units further right.
                    if (allControls.saddasdweqwewqeqwe.Items.IndexOf(this) == 0)
                    {
                        _customTabInsertAdorner.Left = -2;
                    }
                    else
                    {
                        _customTabInsertAdorner.Left = -4;
                    }
                }
                else if (DropCursorPoint.X > DropBorder.ActualWidth / 2 && DropCursorPoint.X <= DropBorder.ActualWidth)
                {
                    // The right-half rule mirrors the left: a right-hand neighbour makes the
                    // marker almost transparent.
                    if (dragItemNeighbors == TabItemNeighbors.RightHandNeighbor)
                    {
                        _customTabInsertAdorner.Opacity = 0.01;
                    }
                    else
                    {
                        _customTabInsertAdorner.Opacity = 1.00;
                    }

                    // With `ActualWidth` 100, the last tab's marker goes to 91 and any other tab's
                    // to 96.
                    if (allControls.saddasdweqwewqeqwe.Items.IndexOf(this) == allControls.saddasdweqwewqeqwe.Items.Count - 1)
                    {
                        _customTabInsertAdorner.Left = DropBorder.ActualWidth - 9;
                    }
                    else
                    {
                        _customTabInsertAdorner.Left = DropBorder.ActualWidth - 4;
                    }
                }
                else
                {
                    // A cursor outside the border's width fades the marker out.
                    _customTabInsertAdorner.Opacity = 0.01;
                }
            }
        }

        /// <summary>
        /// The main window's content is returned as a `FrameworkElement`, or null when that content
        /// is some other kind of object.
        /// </summary>
        private FrameworkElement GetTopContainer()
        {
            return Application.Current.MainWindow.Content as FrameworkElement;
        }

        /// <summary>
        /// Handles drops in two stages. Right-hand items are sent across first, and then the
        /// custom-tab check runs on the same data.
        /// </summary>
        private void CustomTabItem_PreviewDrop(object sender, DragEventArgs e)
        {
            string[] Formats = e.Data.GetFormats();

            bool ReceivedDataIsTabItemFromChapter = false;
            for (int i = 0; i < Formats.Length; i++)
            {
                if (Formats[i].Equals("RightTabItem"))
                {
                    ReceivedDataIsTabItemFromChapter = true;
                    break;
                }
            }

            // Chapter items are processed here, but control then falls through to the custom-tab
            // check. Unless the data also carries "CustomTabItem", `Effects` ends as `None`.
            if (ReceivedDataIsTabItemFromChapter)
            {
                e.Effects = DragDropEffects.Link;
                this.RemoveInsertionAdorner();

                // A disabled tab or the tab already selected takes no chapter drop, although the
                // insertion marker has already been removed.
                if (!this.IsEnabled || this.IsSelected)
                {
                    return;
                }

                // If the dragged item belongs to the current multi-selection (matched by its `Tag`
                // text), the whole selection is transferred.
                if (RightTabItem.DraggedCustomTabItem != null && RightTabItem.MultiSelectedRightItem.Count > 0 && RightTabItem.MultiSelectedRightItem.Contains((RightTabItem.DraggedCustomTabItem as RightTabItem).Tag.ToString()))
                {
                    DragNDropSomeRightTabItems();
                }
                else
                {
                    // Otherwise the selection is replaced by the dragged item alone, so only that
                    // item is transferred.
                    if (RightTabItem.MultiSelectedRightItem.Count > 0)
                    {
                        RightTabItem.MultiSelectedRightItem.Clear();
                    }
                    RightTabItem.MultiSelectedRightItem.Add((RightTabItem.DraggedCustomTabItem as RightTabItem).Tag.ToString());
                    DragNDropSomeRightTabItems();
                }

                // When `sdfsdf34dsfds` is empty after the transfer, `dfsgwdsf45324234` is called
                // with null and `fgdf8567546` is cleared.
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Count == 0)
                {
                    this.allControls.dfsgwdsf45324234(null);
                    this.allControls.fgdf8567546 = null;
                }
            }

            bool ReceivedDataIsCustomTabItem = false;
            for (int i = 0; i < Formats.Length; i++)
            {
                if (Formats[i].Equals("CustomTabItem"))
                {
                    ReceivedDataIsCustomTabItem = true;
                    break;
                }
            }

            if (!ReceivedDataIsCustomTabItem)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            // This handler records the drop but does not reorder the tabs itself. It acts only
            // while `IsDragging` is set and a dragged tab is tracked.
            if (DraggedCustomTabItem != null && IsDragging)
            {
                DropedTabItem = this;
                Point DropCursorPoint = Utilities.Utilities.Win32GetCursorPos();
                Border DropBorder = this.Template.FindName("Bd", this) as Border;
                DropCursorPoint = DropBorder.PointFromScreen(DropCursorPoint);

                // A drop outside the border's bounds returns before anything is recorded.
                // `IsDragging` and the marker are then left as they were.
                if (DropCursorPoint.X < 0 || DropCursorPoint.X > DropBorder.ActualWidth)
                {
                    return;
                }

                if (DropCursorPoint.Y < 0 || DropCursorPoint.Y > DropBorder.ActualHeight)
                {
                    return;
                }

                if (allControls.saddasdweqwewqeqwe == null)
                {
                    return;
                }

                // The neighbour relation is stored in `DragItemRelatedToDropItem` so the code that
                // later reorders the tabs can read it.
                DragItemRelatedToDropItem = allControls.saddasdweqwewqeqwe.CheckNeighbors(DraggedCustomTabItem as CustomTabItem, this);

                // The boundary matches the drag-over test: with width 100, X 50 counts as
                // `LeftSection` and X 50.5 as `RightSection`.
                if (DropCursorPoint.X <= DropBorder.ActualWidth / 2)
                {
                    tabItemClickedSection = TabItemClickedSection.LeftSection;
                }
                else
                {
                    tabItemClickedSection = TabItemClickedSection.RightSection;
                }

                // The drag is ended before the marker is removed, so later drag-over events do not
                // show the marker again for this drag.
                IsDragging = false;
                this.RemoveInsertionAdorner();
            }
        }

        #endregion Drag
    }
}
