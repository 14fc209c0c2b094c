/*
 * Keeps a pool of CustomTabControl containers (dfgdf345435) bound to requested sub IDs and fills
 * them from the entries in sf4ewrasdf4e, using a capped pool of BackgroundWorker objects.
 * sdfsdfsdfsdf works out which containers already show current data, cancels and unbinds the rest,
 * picks containers for the IDs still needed and starts one worker per ID. DoWork only queues
 * UpDateCustomTabControlTabUI on the UI dispatcher, which builds the CustomTabItem headers;
 * RunWorkerCompleted then sets visibility and frees the worker. Shared state: a container's Tag is
 * the ID it is bound to, erwerwer3423 lists IDs with a load in flight, dfgdsfdsfg65445 maps each
 * of those IDs to a worker index, dsfsf3423 holds free worker indexes and
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs holds workers with a load started, so
 * every start or stop must update all of them together. IsWorkingOnBackgroundUI is each
 * container's cancel flag: clearing it makes a queued or running UI build return early.
 */
using SyleVia;
using SyleVia.BookData;
using SyleVia.Interface.Tab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Handles a new set of requested IDs. Each pair in lctData.ToBeLoadedCustomTabControlIDs
        /// is [top ID, sub ID]: index 0 is matched against sdfer3wer[].dsfsfsdf, and index 1
        /// against sdf34e23fds[].adfs234dfsdfd and used as the container Tag. Pairs whose index 1
        /// is null are ignored. Must run on the UI thread, because it changes controls directly and
        /// shares bookkeeping with RunWorkerCompleted.
        /// </summary>
        public void sdfsdfsdfsdf(LoadCustomTabControlInputData lctData)
        {
            // Cleared first so every early return leaves no container marked as the one being
            // selected; it is set again only once there is work to do.
            SelectedLoadingCustomTabControlID = null;

            // With no containers there is nothing to bind or reset.
            if (dfgdf345435.Count == 0)
            {
                return;
            }

            // A null request resets only the container at index dsfsfsrewe545: it becomes visible,
            // enabled, empty, topmost and unbound, and sada5643543 is cleared.
            if (lctData == null || lctData.ToBeLoadedCustomTabControlIDs == null)
            {
                dfgdf345435[dsfsfsrewe545].IsHitTestVisible = true;
                dfgdf345435[dsfsfsrewe545].IsEnabled = true;
                dfgdf345435[dsfsfsrewe545].Visibility = Visibility.Visible;
                // IsWorkingOnData is raised just around Items.Clear, the same bracket used on
                // every path that empties Items.
                dfgdf345435[dsfsfsrewe545].IsWorkingOnData = true;
                dfgdf345435[dsfsfsrewe545].Items.Clear();
                dfgdf345435[dsfsfsrewe545].IsWorkingOnData = false;
                System.Windows.Controls.Panel.SetZIndex(dfgdf345435[dsfsfsrewe545], 9999);
                dfgdf345435[dsfsfsrewe545].IsWorkingOnBackgroundUI = false;
                dfgdf345435[dsfsfsrewe545].Tag = null;

                sada5643543 = null;
                return;
            }

            // Indexes of containers chosen to receive a new load, in the order they will be handed
            // out.
            List<int> NewCallWorkerIndex = new List<int>();

            List<string[]> LoadedIDPairs = null;

            if (lctData != null && lctData.ToBeLoadedCustomTabControlIDs != null)
            {
                // A new list holding the same pair arrays as the caller's list.
                LoadedIDPairs = new List<string[]>(lctData.ToBeLoadedCustomTabControlIDs);
            }

            List<string> ToUIThreadCatsIDs = null;

            if (LoadedIDPairs != null && LoadedIDPairs.Count > 0)
            {
                // Only the sub IDs (index 1) are collected, and duplicates are kept, so Show below
                // counts each copy.
                ToUIThreadCatsIDs = new List<string>();
                for (int i = 0; i < LoadedIDPairs.Count; i++)
                {
                    if (LoadedIDPairs[i][1] != null)
                    {
                        ToUIThreadCatsIDs.Add(LoadedIDPairs[i][1]);
                    }
                }
            }

            // No usable sub ID: saddasdweqwewqeqwe is emptied, shown on top and unbound,
            // sada5643543 is cleared, and no load starts.
            if (ToUIThreadCatsIDs == null || ToUIThreadCatsIDs.Count == 0 || dfgdf345435.Count == 0)
            {
                if (ToUIThreadCatsIDs == null || ToUIThreadCatsIDs.Count == 0)
                {
                    if (dfgdf345435.Count > 0)
                    {
                        saddasdweqwewqeqwe.IsWorkingOnData = true;
                        saddasdweqwewqeqwe.Items.Clear();
                        saddasdweqwewqeqwe.IsWorkingOnData = false;
                        saddasdweqwewqeqwe.IsHitTestVisible = true;
                        saddasdweqwewqeqwe.IsEnabled = true;
                        saddasdweqwewqeqwe.Visibility = Visibility.Visible;
                        System.Windows.Controls.Panel.SetZIndex(saddasdweqwewqeqwe, 9999);
                        saddasdweqwewqeqwe.Tag = null;
                        sada5643543 = null;
                    }
                }
                return;
            }

            // Read by RunWorkerCompleted and UpDateCustomTabControlTabUI to decide which finished
            // container goes to the front.
            SelectedLoadingCustomTabControlID = lctData.SelectedCustomTabControlID;

            // Requested IDs whose bound container already matches the data and is kept as is; each
            // ID appears once.
            List<string> ApplyUIThreadCatsIDs = new List<string>();

            // Containers whose load in flight was cancelled here; they are appended last to the
            // candidate list further down.
            List<int> NeedToRestart = new List<int>();

            for (int j = 0; j < dfgdf345435.Count; j++)
            {
                // Only containers already bound to a requested ID are checked here; all others are
                // left for the selection passes below.
                if (dfgdf345435[j].Tag != null && ToUIThreadCatsIDs.Contains(dfgdf345435[j].Tag.ToString()))
                {
                    // Starts as keep, so if the pair, top entry or sub entry is not found the
                    // loops break and the container stays as it is.
                    bool IsApply = true;

                    // Filter Customtabcontrol that already loaded and locked
                    if (LoadedIDPairs != null && sf4ewrasdf4e != null)
                    {
                        for (int pairIndex = 0; pairIndex < LoadedIDPairs.Count; pairIndex++)
                        {
                            if (LoadedIDPairs[pairIndex][1] != null && LoadedIDPairs[pairIndex][1] == dfgdf345435[j].Tag.ToString())
                            {
                                // kjfgh34fgdhhgf is called on the matching top entry and
                                // fghfgh443rfgrnuy56tgh on the sub entry before their lists are
                                // read, the same order the start loop uses.
                                for (int topIndex = 0; topIndex < sf4ewrasdf4e.sdfer3wer.Count; topIndex++)
                                {
                                    if (sf4ewrasdf4e.sdfer3wer[topIndex].dsfsfsdf == LoadedIDPairs[pairIndex][0])
                                    {
                                        sf4ewrasdf4e.sdfer3wer[topIndex].kjfgh34fgdhhgf();

                                        for (int subIndex = 0; subIndex < sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds.Count; subIndex++)
                                        {
                                            if (sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].adfs234dfsdfd == LoadedIDPairs[pairIndex][1])
                                            {
                                                sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].fghfgh443rfgrnuy56tgh();
                                                // On a count mismatch, a container with a load still
                                                // running is kept and left to finish, otherwise it
                                                // is rebuilt. Example: the entry lists 5 items and
                                                // the container shows 3; with
                                                // IsWorkingOnBackgroundUI true the ID goes to the
                                                // keep list, with it false IsApply becomes false.
                                                if (sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].dfg434dgdf.Count != dfgdf345435[j].Items.Count)
                                                {
                                                    if (dfgdf345435[j].IsWorkingOnBackgroundUI)
                                                    {
                                                        goto FilterDone;
                                                    }
                                                    IsApply = false;
                                                    goto FilterDone;
                                                }
                                                // Item by item, ID must equal the item's Tag text
                                                // and Name its header text, and an item with a null
                                                // Tag matches only an entry whose ID is null. Counts
                                                // are equal at this point, so Items[itemIndex] is in
                                                // range.
                                                for (int itemIndex = 0; itemIndex < sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].dfg434dgdf.Count; itemIndex++)
                                                {
                                                    if ((dfgdf345435[j].Items[itemIndex] as CustomTabItem).Tag != null)
                                                    {
                                                        if (sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].dfg434dgdf[itemIndex].ID != (dfgdf345435[j].Items[itemIndex] as CustomTabItem).Tag.ToString() || sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].dfg434dgdf[itemIndex].Name != (dfgdf345435[j].Items[itemIndex] as CustomTabItem).TabItemTextBlock.Text)
                                                        {
                                                            IsApply = false;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].dfg434dgdf[itemIndex].ID != null)
                                                        {
                                                            IsApply = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Even when all items match, a selected tab whose
                                                // Tag differs from the sub entry's adf4ygfgh54fg
                                                // forces a rebuild, and the new load selects by that
                                                // value.
                                                if (IsApply && (dfgdf345435[j].SelectedIndex >= 0 && dfgdf345435[j].Items[dfgdf345435[j].SelectedIndex] is CustomTabItem &&
                                                    (dfgdf345435[j].Items[dfgdf345435[j].SelectedIndex] as CustomTabItem).Tag != null && (dfgdf345435[j].Items[dfgdf345435[j].SelectedIndex] as CustomTabItem).Tag.ToString() !=
                                                    sf4ewrasdf4e.sdfer3wer[topIndex].sdf34e23fds[subIndex].adf4ygfgh54fg))
                                                {
                                                    IsApply = false;
                                                }

                                                goto FilterDone;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                // A kept container adds its ID to the keep list once. A rejected one is unbound
                // (Tag null), which lets the first selection pass reuse it.
                FilterDone:
                    if (IsApply)
                    {
                        if (!ApplyUIThreadCatsIDs.Contains(dfgdf345435[j].Tag.ToString()))
                        {
                            ApplyUIThreadCatsIDs.Add(dfgdf345435[j].Tag.ToString());
                        }
                    }
                    else
                    {
                        dfgdf345435[j].IsWorkingOnBackgroundUI = false;

                        try
                        {
                            // Only a container with a load in flight (an entry in dfgdsfdsfg65445)
                            // is cancelled. Its queued dispatcher operation is aborted and
                            // dropped, the worker gets a cancel request, leaves the running list
                            // and returns to the free list, and the ID leaves erwerwer3423 and the
                            // map.
                            if (dfgdsfdsfg65445.ContainsKey(dfgdf345435[j].Tag.ToString()))
                            {
                                if (!NeedToRestart.Contains(j))
                                {
                                    NeedToRestart.Add(j);
                                }

                                // The worker index is read before the map entry is removed a few
                                // lines below, which keeps the index available for the cleanup in
                                // between.
                                int bookDataLoadingWorkerIndex = (int)dfgdsfdsfg65445[dfgdf345435[j].Tag.ToString()];

                                if (DispacthOperationPairs.ContainsKey(dfgdf345435[j].Tag.ToString()))
                                {
                                    (DispacthOperationPairs[dfgdf345435[j].Tag.ToString()] as DispatcherOperation).Abort();
                                    DispacthOperationPairs.Remove(dfgdf345435[j].Tag.ToString());
                                }

                                // CancelAsync only requests a stop, so the worker may still be
                                // busy; that is why reuse below checks IsBusy.
                                dfsdfsdf[bookDataLoadingWorkerIndex].CancelAsync();

                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(dfsdfsdf[bookDataLoadingWorkerIndex]))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(dfsdfsdf[bookDataLoadingWorkerIndex]);
                                }
                                if (erwerwer3423.Contains(dfgdf345435[j].Tag.ToString()))
                                {
                                    erwerwer3423.Remove(dfgdf345435[j].Tag.ToString());
                                }
                                if (!dsfsf3423.Contains(bookDataLoadingWorkerIndex))
                                {
                                    dsfsf3423.Add(bookDataLoadingWorkerIndex);
                                }
                                dfgdsfdsfg65445.Remove(dfgdf345435[j].Tag.ToString());
                                // sada5643543 is cleared when it names the ID being dropped.
                                if (dfgdf345435[j].Tag.ToString() == sada5643543)
                                {
                                    sada5643543 = null;
                                }
                            }
                        }
                        catch
                        {
                        }
                        dfgdf345435[j].IsWorkingOnBackgroundUI = false;
                        dfgdf345435[j].Tag = null;
                    }
                }
            }

            // Number of containers still needed, which is the requested IDs minus the kept ones.
            // Example: requested [A, B, C] with A kept gives Show = 2. A duplicated requested ID
            // counts twice here but only once in the keep list.
            int Show = Math.Max(0, ToUIThreadCatsIDs.Count - ApplyUIThreadCatsIDs.Count);
            // Everything requested is already shown correctly, so the only thing that may change
            // is the selected tab of saddasdweqwewqeqwe.
            if (Show == 0)
            {
                // Customtabcontrol Selected Currently
                if (saddasdweqwewqeqwe != null && saddasdweqwewqeqwe.Tag != null &&
                    saddasdweqwewqeqwe.Tag.ToString() == lctData.SelectedCustomTabControlID
                    && saddasdweqwewqeqwe.SelectedItem is CustomTabItem)
                {
                    CustomTabItem SelectedTab = saddasdweqwewqeqwe.SelectedItem as CustomTabItem;

                    // If that container is bound to the selected ID but its selected tab is not
                    // lctData.SelectedSubCatID, the first tab with that Tag is selected; if no tab
                    // has that Tag, the selection stays as it is.
                    if (SelectedTab != null && SelectedTab.Tag != null && SelectedTab.Tag.ToString() != lctData.SelectedSubCatID)
                    {
                        for (int itemIndex = 0; itemIndex < saddasdweqwewqeqwe.Items.Count; itemIndex++)
                        {
                            if ((saddasdweqwewqeqwe.Items[itemIndex] as CustomTabItem).Tag != null && (saddasdweqwewqeqwe.Items[itemIndex] as CustomTabItem).Tag.ToString() == lctData.SelectedSubCatID)
                            {
                                saddasdweqwewqeqwe.SelectedIndex = itemIndex;
                                break;
                            }
                        }
                    }
                }
                return;
            }

            // First pass: unbound containers, in index order, until Show are chosen. This includes
            // containers unbound by the filter above.
            for (int j = 0; j < dfgdf345435.Count; j++)
            {
                if (NewCallWorkerIndex.Count >= Show)
                {
                    break;
                }

                if (dfgdf345435[j].Tag == null && !NewCallWorkerIndex.Contains(j))
                {
                    NewCallWorkerIndex.Add(j);
                }
            }
            // Second pass: containers bound to IDs no longer requested that have no load in
            // flight; their cancel flag is cleared so any queued UI build for them returns early.
            for (int j = 0; j < dfgdf345435.Count; j++)
            {
                if (NewCallWorkerIndex.Count >= Show)
                {
                    break;
                }

                if (dfgdf345435[j].Tag != null && !ToUIThreadCatsIDs.Contains(dfgdf345435[j].Tag.ToString()) && !erwerwer3423.Contains(dfgdf345435[j].Tag.ToString()))
                {
                    dfgdf345435[j].IsWorkingOnBackgroundUI = false;

                    if (!NewCallWorkerIndex.Contains(j))
                    {
                        NewCallWorkerIndex.Add(j);
                    }
                }
            }

            // Abort all unapplied customtabcontrol in worker to create new worker
            for (int j = 0; j < dfgdf345435.Count; j++)
            {
                if (NewCallWorkerIndex.Count >= Show)
                {
                    break;
                }

                // Third pass, reached only while still short: any bound container whose ID is not
                // in the keep list, including one still loading an ID that is no longer requested.
                // Its load is cancelled and its worker freed, the same way as in the filter.
                if (dfgdf345435[j].Tag != null && !ApplyUIThreadCatsIDs.Contains(dfgdf345435[j].Tag.ToString()))
                {
                    dfgdf345435[j].IsWorkingOnBackgroundUI = false;

                    if (!NewCallWorkerIndex.Contains(j))
                    {
                        NewCallWorkerIndex.Add(j);
                    }

                    try
                    {
                        if (dfgdsfdsfg65445.ContainsKey(dfgdf345435[j].Tag.ToString()))
                        {
                            if (!NeedToRestart.Contains(j))
                            {
                                NeedToRestart.Add(j);
                            }
                            // Same order as in the filter: the index is read first, then the map
                            // entry is removed.
                            int bookDataLoadingWorkerIndex = (int)dfgdsfdsfg65445[dfgdf345435[j].Tag.ToString()];

                            if (DispacthOperationPairs.ContainsKey(dfgdf345435[j].Tag.ToString()))
                            {
                                (DispacthOperationPairs[dfgdf345435[j].Tag.ToString()] as DispatcherOperation).Abort();
                                DispacthOperationPairs.Remove(dfgdf345435[j].Tag.ToString());
                            }

                            dfsdfsdf[bookDataLoadingWorkerIndex].CancelAsync();
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(dfsdfsdf[bookDataLoadingWorkerIndex]))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(dfsdfsdf[bookDataLoadingWorkerIndex]);
                            }
                            if (erwerwer3423.Contains(dfgdf345435[j].Tag.ToString()))
                            {
                                erwerwer3423.Remove(dfgdf345435[j].Tag.ToString());
                            }
                            if (!dsfsf3423.Contains(bookDataLoadingWorkerIndex))
                            {
                                dsfsf3423.Add(bookDataLoadingWorkerIndex);
                            }
                            dfgdsfdsfg65445.Remove(dfgdf345435[j].Tag.ToString());
                            if (dfgdf345435[j].Tag.ToString() == sada5643543)
                            {
                                sada5643543 = null;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Kept IDs need no load and are removed; List.Remove drops only the first copy of a
            // duplicated ID.
            for (int i = 0; i < ApplyUIThreadCatsIDs.Count; i++)
            {
                if (ToUIThreadCatsIDs.Contains(ApplyUIThreadCatsIDs[i]))
                {
                    ToUIThreadCatsIDs.Remove(ApplyUIThreadCatsIDs[i]);
                }
            }

            // Stops when all requested IDs are kept or no container was chosen.
            if (ToUIThreadCatsIDs.Count == 0 || dfgdf345435.Count == 0 || NewCallWorkerIndex.Count == 0)
            {
                return;
            }

            // Cancelled containers are moved to the end of the candidate list, and added even if
            // no pass chose them, so idle unbound containers are handed out first.
            for (int i = 0; i < NeedToRestart.Count; i++)
            {
                if (NewCallWorkerIndex.Contains(NeedToRestart[i]))
                {
                    NewCallWorkerIndex.Remove(NeedToRestart[i]);
                }
            }
            if (NeedToRestart.Count > 0)
            {
                NewCallWorkerIndex.AddRange(NeedToRestart);
            }

            // Rebuilds the free list: each worker index not mapped to an ID in flight is added to
            // dsfsf3423 once. Example: with three workers and only index 1 mapped, indexes 0 and 2
            // become free.
            List<int> UIThreadLoadingWorkerInUse = new List<int>();
            foreach (int WorkerID in dfgdsfdsfg65445.Values)
            {
                if (!UIThreadLoadingWorkerInUse.Contains(WorkerID))
                {
                    UIThreadLoadingWorkerInUse.Add(WorkerID);
                }
            }

            for (int i = 0; i < dfsdfsdf.Count; i++)
            {
                if (!UIThreadLoadingWorkerInUse.Contains(i) && !dsfsf3423.Contains(i))
                {
                    dsfsf3423.Add(i);
                }
            }

            // Customtab Selected First
            for (int i = 0; i < ToUIThreadCatsIDs.Count; i++)
            {
                // The ID equal to lctData.SelectedTopCatID, if any, is moved to the front so it
                // gets the first worker and container.
                if (lctData != null && ToUIThreadCatsIDs[i] != null)
                {
                    if (ToUIThreadCatsIDs[i] == lctData.SelectedTopCatID)
                    {
                        string SelectedID = ToUIThreadCatsIDs[i];
                        ToUIThreadCatsIDs.RemoveAt(i);
                        ToUIThreadCatsIDs.Insert(0, SelectedID);
                        break;
                    }
                }
            }

            // A container still bound to an ID that is about to load is unbound and its UI build
            // stopped, so each ID ends up bound only to the container chosen below.
            for (int i = 0; i < ToUIThreadCatsIDs.Count; i++)
            {
                for (int j = 0; j < dfgdf345435.Count; j++)
                {
                    if (dfgdf345435[j].Tag != null && dfgdf345435[j].Tag.ToString() == ToUIThreadCatsIDs[i])
                    {
                        dfgdf345435[j].IsWorkingOnBackgroundUI = false;
                        dfgdf345435[j].Tag = null;
                    }
                }
            }

            // The container at dsfsfsrewe545 is moved to the end of the candidates, so it is used
            // only after every other candidate.
            if (NewCallWorkerIndex.Contains(dsfsfsrewe545))
            {
                NewCallWorkerIndex.Remove(dsfsfsrewe545);
                NewCallWorkerIndex.Add(dsfsfsrewe545);
            }
            // workerIndex carries over between iterations, but whenever worker is non-null it
            // names the worker picked in the current iteration.
            int workerIndex = 0;
            BackgroundWorker worker = null;

            for (int i = 0; i < ToUIThreadCatsIDs.Count; i++)
            {
                if (NewCallWorkerIndex.Count == 0)
                {
                    break;
                }

                // An ID with a load already in flight is skipped and keeps its container.
                if (!erwerwer3423.Contains(ToUIThreadCatsIDs[i]) && NewCallWorkerIndex.Count > 0)
                {
                    worker = null;

                    // Reuse a free worker
                    if (dfsdfsdf.Count > 0 && dsfsf3423.Count > 0)
                    {
                        for (int freeIndex = 0; freeIndex < dsfsf3423.Count; freeIndex++)
                        {
                            workerIndex = dsfsf3423[freeIndex];
                            if (workerIndex >= 0 && workerIndex < dfsdfsdf.Count && dfsdfsdf[workerIndex] != null && !dfsdfsdf[workerIndex].IsBusy)
                            {
                                worker = dfsdfsdf[workerIndex];
                                dsfsf3423.RemoveAt(freeIndex);

                                break;
                            }
                        }
                    }

                    // Create new worker
                    if (worker == null && dfsdfsdf.Count < edrfr3w34)
                    {
                        // A new worker is created only when no free worker is idle and the pool is
                        // smaller than edrfr3w34, and both handlers are attached once, when it is
                        // created. If the pool is full and every free worker is busy, the loop
                        // stops and the remaining IDs are not loaded.
                        dfsdfsdf.Add(new BackgroundWorker());
                        workerIndex = dfsdfsdf.Count - 1;
                        dfsdfsdf[workerIndex].DoWork += LoadCustomTabControlUIBackgroundWorker_DoWork;
                        dfsdfsdf[workerIndex].RunWorkerCompleted += LoadCustomTabControlUIBackgroundWorker_RunWorkerCompleted;
                        dfsdfsdf[workerIndex].WorkerSupportsCancellation = true;
                        worker = dfsdfsdf[workerIndex];
                    }

                    if (worker == null)
                    {
                        break;
                    }

                    // Get a Customtab Container
                    int j = NewCallWorkerIndex[0];
                    if (NewCallWorkerIndex.Count > 0)
                    {
                        NewCallWorkerIndex.RemoveAt(0);
                    }

                    // Finds the top ID paired with this sub ID; the first matching pair wins.
                    string ToBeLoadTopCatGrid = null;
                    for (int k = 0; k < LoadedIDPairs.Count; k++)
                    {
                        if (LoadedIDPairs[k][1] == ToUIThreadCatsIDs[i])
                        {
                            ToBeLoadTopCatGrid = LoadedIDPairs[k][0];
                            break;
                        }
                    }
                    if (ToBeLoadTopCatGrid != null)
                    {
                        for (int k = 0; k < sf4ewrasdf4e.sdfer3wer.Count; k++)
                        {
                            if (sf4ewrasdf4e.sdfer3wer[k].dsfsfsdf == ToBeLoadTopCatGrid)
                            {
                                sf4ewrasdf4e.sdfer3wer[k].kjfgh34fgdhhgf();

                                for (int subIndex = 0; subIndex < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds.Count; subIndex++)
                                {
                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].adfs234dfsdfd == ToUIThreadCatsIDs[i])
                                    {
                                        sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].fghfgh443rfgrnuy56tgh();

                                        // No cats Need to Load
                                        if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].dfg434dgdf.Count == 0)
                                        {
                                            // A sub entry with no items needs no worker: the
                                            // worker index goes back to the free list, and the
                                            // container is emptied and bound to the ID.
                                            if (!dsfsf3423.Contains(workerIndex))
                                            {
                                                dsfsf3423.Add(workerIndex);
                                            }

                                            dfgdf345435[j].IsWorkingOnData = true;
                                            dfgdf345435[j].Items.Clear();
                                            dfgdf345435[j].IsWorkingOnData = false;
                                            dfgdf345435[j].Tag = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].adfs234dfsdfd;
                                        }
                                        else
                                        // Customtab has Cats need to Load
                                        {
                                            try
                                            {
                                                // The worker is registered as running, and the
                                                // container is tagged and its cancel flag set before
                                                // RunWorkerAsync, because DoWork and the UI build
                                                // both return early when the flag is clear.
                                                if (worker != null && !worker.IsBusy)
                                                {
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(worker))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(worker);
                                                    }
                                                    LoadCustomTabControlUIBackGroundWorkerInputData LCTUIBGWID = new LoadCustomTabControlUIBackGroundWorkerInputData();

                                                    // Load Undefined Data
                                                    if (!(sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].hb4523dsdfds))
                                                    {
                                                        // When hb4523dsdfds is false, fghfgh443rfgrnuy56tgh
                                                        // is called again before the entry's list is copied.
                                                        sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].fghfgh443rfgrnuy56tgh();
                                                    }

                                                    LCTUIBGWID.TopCatID = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].adfs234dfsdfd;
                                                    dfgdf345435[j].Tag = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].adfs234dfsdfd;
                                                    dfgdf345435[j].IsWorkingOnBackgroundUI = true;

                                                    LCTUIBGWID.ToBeLoadedCustomTabControl = dfgdf345435[j];
                                                    LCTUIBGWID.SelectedSubCatID = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].adf4ygfgh54fg;
                                                    // SimpleCats is a new list, so a later change to the
                                                    // entry's list does not change what the UI build
                                                    // iterates; the entry objects themselves are shared.
                                                    LCTUIBGWID.SimpleCats = new List<sdf3423dsfsd>(sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[subIndex].dfg434dgdf);

                                                    // Selected Custom Tabcontrol Selected Sub-Cat
                                                    if (dfgdf345435[j].Tag != null && lctData.SelectedCustomTabControlID != null && lctData.SelectedCustomTabControlID == dfgdf345435[j].Tag.ToString())
                                                    {
                                                        // Marks the load whose container should come to the
                                                        // front; DoWork also uses it to choose a higher
                                                        // dispatcher priority.
                                                        LCTUIBGWID.IsSelected = true;
                                                    }
                                                    // When lctData.IsSelectSubCat is set, its
                                                    // SelectedSubCatID replaces the entry's own
                                                    // selection value.
                                                    if (lctData.IsSelectSubCat)
                                                    {
                                                        LCTUIBGWID.IsSelectSubCat = true;
                                                        LCTUIBGWID.SelectedSubCatID = lctData.SelectedSubCatID;
                                                    }

                                                    // After the start, the ID is marked as in flight and
                                                    // mapped to its worker index. RunWorkerCompleted and
                                                    // the cancel paths rely on both to free the worker.
                                                    worker.RunWorkerAsync(LCTUIBGWID);

                                                    if (!erwerwer3423.Contains(ToUIThreadCatsIDs[i]))
                                                    {
                                                        erwerwer3423.Add(ToUIThreadCatsIDs[i]);
                                                    }

                                                    dfgdsfdsfg65445.Add(ToUIThreadCatsIDs[i], workerIndex);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        // Once the matching sub entry is handled, the loop moves
                                        // to the next ID. If no entry matches, the inner loops
                                        // just end and the ID is left unloaded.
                                        goto NextCat;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }

            NextCat:
                ;
            }
        }

        /// <summary>
        /// Runs when a worker finishes, after DoWork has queued the UI build. The result is the
        /// input object DoWork passed through; a null result ends here with no bookkeeping.
        /// Otherwise it sets the container's front or back state and frees the worker for the ID.
        /// </summary>
        private void LoadCustomTabControlUIBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadCustomTabControlUIBackGroundWorkerInputData LoadResult = e.Result as LoadCustomTabControlUIBackGroundWorkerInputData;
            if (LoadResult == null)
            {
                return;
            }
            // An unbound container has no load left, so its flag is lowered.
            if (LoadResult.ToBeLoadedCustomTabControl != null && LoadResult.ToBeLoadedCustomTabControl.Tag == null)
            {
                LoadResult.ToBeLoadedCustomTabControl.IsWorkingOnBackgroundUI = false;
            }
            string TopCatID = LoadResult.TopCatID;
            // The container comes to the front only if this load was marked selected, the
            // container is still bound to the same ID, and that ID is still
            // SelectedLoadingCustomTabControlID. If a newer request changed any of these, the
            // container goes to the back, hidden and not hit-testable.
            if (LoadResult.ToBeLoadedCustomTabControl.Tag != null && LoadResult.IsSelected && LoadResult.TopCatID == LoadResult.ToBeLoadedCustomTabControl.Tag.ToString() && SelectedLoadingCustomTabControlID == LoadResult.ToBeLoadedCustomTabControl.Tag.ToString())
            {
                System.Windows.Controls.Panel.SetZIndex(LoadResult.ToBeLoadedCustomTabControl, 9999);
                LoadResult.ToBeLoadedCustomTabControl.Visibility = Visibility.Visible;
                LoadResult.ToBeLoadedCustomTabControl.IsHitTestVisible = true;
            }
            else
            {
                System.Windows.Controls.Panel.SetZIndex(LoadResult.ToBeLoadedCustomTabControl, 1);
                LoadResult.ToBeLoadedCustomTabControl.Visibility = Visibility.Hidden;
                LoadResult.ToBeLoadedCustomTabControl.IsHitTestVisible = false;
            }

            // Frees by the ID the load started with, not by the container's current Tag, so a
            // container rebound in between still has its old worker released.
            if (TopCatID != null)
            {
                if (erwerwer3423.Contains(TopCatID))
                {
                    erwerwer3423.Remove(TopCatID);
                }

                try
                {
                    // The worker index goes back to the free list and the worker leaves the
                    // running list; the map entry is removed after the index is read.
                    if (dfgdsfdsfg65445.ContainsKey(TopCatID))
                    {
                        int bookDataLoadingWorkerIndex = (int)dfgdsfdsfg65445[TopCatID];
                        if (!dsfsf3423.Contains(bookDataLoadingWorkerIndex))
                        {
                            dsfsf3423.Add(bookDataLoadingWorkerIndex);
                        }
                        dfgdsfdsfg65445.Remove(TopCatID);
                        // freeing worker
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(dfsdfsdf[bookDataLoadingWorkerIndex]))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(dfsdfsdf[bookDataLoadingWorkerIndex]);
                        }
                    }
                }
                catch
                {
                }

                // The dispatcher entry is removed only once its operation has completed; a pending
                // one stays so a later cancel can abort it.
                if (DispacthOperationPairs.ContainsKey(TopCatID) && (DispacthOperationPairs[TopCatID] as DispatcherOperation).Status == DispatcherOperationStatus.Completed)
                {
                    DispacthOperationPairs.Remove(TopCatID);
                }
            }
        }

        /// <summary>
        /// Runs on the worker's thread and loads nothing itself. It passes the input through as the
        /// result and, if the container still wants the build, queues UpDateCustomTabControlTabUI
        /// on the container's dispatcher. A null input or TopCatID gives a null result.
        /// </summary>
        private void LoadCustomTabControlUIBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadCustomTabControlUIBackGroundWorkerInputData LCTUIBGWID = e.Argument as LoadCustomTabControlUIBackGroundWorkerInputData;
            if (LCTUIBGWID == null || LCTUIBGWID.TopCatID == null)
            {
                e.Result = null;
                return;
            }
            e.Result = LCTUIBGWID;
            CustomTabControl LoadThisTopCatGrid = LCTUIBGWID.ToBeLoadedCustomTabControl;
            if (LoadThisTopCatGrid == null)
            {
                return;
            }
            // A container cancelled before the start gets nothing queued, but RunWorkerCompleted
            // still receives the input.
            if (!LoadThisTopCatGrid.IsWorkingOnBackgroundUI)
            {
                return;
            }

            Dispatcher DispatcherCallBack = LoadThisTopCatGrid.Dispatcher;

            if (DispatcherCallBack != null)
            {
                // The selected container's build is queued at Send priority, the highest, so it
                // runs ahead of Normal work on that dispatcher; all others use Normal.
                UpdateCustomTabControlProgressDelegate UpdateCallback = UpDateCustomTabControlTabUI;
                if (LCTUIBGWID.IsSelected)
                {
                    DispatcherOperation DO = DispatcherCallBack.BeginInvoke(UpdateCallback, DispatcherPriority.Send, LCTUIBGWID);
                }
                else
                {
                    DispatcherOperation DO = DispatcherCallBack.BeginInvoke(UpdateCallback, DispatcherPriority.Normal, LCTUIBGWID);
                }
            }
        }

        /// <summary>
        /// Builds the tabs on the UI thread. Before touching Items it checks, in order, that the
        /// input has a TopCatID, that the container is still bound, that it is bound to this
        /// TopCatID, and that its cancel flag is still set; any failed check returns.
        /// </summary>
        private void UpDateCustomTabControlTabUI(LoadCustomTabControlUIBackGroundWorkerInputData TopbkData)
        {
            LoadCustomTabControlUIBackGroundWorkerInputData LoadThisTopCatGrid = TopbkData;
            if (LoadThisTopCatGrid == null || LoadThisTopCatGrid.TopCatID == null)
            {
                if (LoadThisTopCatGrid != null && LoadThisTopCatGrid.ToBeLoadedCustomTabControl != null)
                {
                    LoadThisTopCatGrid.ToBeLoadedCustomTabControl.Tag = null;
                    LoadThisTopCatGrid.ToBeLoadedCustomTabControl.IsWorkingOnBackgroundUI = false;
                    LoadThisTopCatGrid.ToBeLoadedCustomTabControl.IsWorkingOnData = false;
                }

                return;
            }

            List<sdf3423dsfsd> cabin = LoadThisTopCatGrid.SimpleCats;
            CustomTabControl TargetTabControl = LoadThisTopCatGrid.ToBeLoadedCustomTabControl;
            // An unbound container only has its flags lowered.
            if (TargetTabControl == null || TargetTabControl.Tag == null)
            {
                if (TargetTabControl != null)
                {
                    TargetTabControl.IsWorkingOnData = false;
                    TargetTabControl.IsWorkingOnBackgroundUI = false;
                }

                return;
            }
            // A control reused for another ID belongs to its newer load.
            if (TargetTabControl.Tag.ToString() != LoadThisTopCatGrid.TopCatID)
            {
                return;
            }
            // For a cancelled load the flags are lowered and no items are built.
            if (!TargetTabControl.IsWorkingOnBackgroundUI)
            {
                if (TargetTabControl != null)
                {
                    TargetTabControl.IsWorkingOnData = false;
                    TargetTabControl.IsWorkingOnBackgroundUI = false;
                }
                return;
            }

            // The same front/back rule as in RunWorkerCompleted, applied before the items are
            // built.
            if (TargetTabControl.Tag != null && LoadThisTopCatGrid.IsSelected && SelectedLoadingCustomTabControlID == TargetTabControl.Tag.ToString())
            {
                System.Windows.Controls.Panel.SetZIndex(TargetTabControl, 9999);
                TargetTabControl.Visibility = Visibility.Visible;
                TargetTabControl.IsHitTestVisible = true;
            }
            else
            {
                System.Windows.Controls.Panel.SetZIndex(TargetTabControl, 1);
                TargetTabControl.Visibility = Visibility.Hidden;
                TargetTabControl.IsHitTestVisible = false;
            }

            // Old items are cleared under IsWorkingOnData, which stays raised until the loop ends
            // or stops early.
            TargetTabControl.IsWorkingOnData = true;
            TargetTabControl.Items.Clear();

            for (int catIndex = 0; catIndex < cabin.Count; catIndex++)
            {
                // Checked on every entry, so clearing the cancel flag stops the build, leaving
                // only the items added so far.
                if (!TargetTabControl.IsWorkingOnBackgroundUI)
                {
                    TargetTabControl.IsWorkingOnData = false;
                    return;
                }
                CustomTabItem NewTabItem = new CustomTabItem();
                {
                    NewTabItem.TabItemTextBlock = new TextBlock();
                    {
                        NewTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);

                        NewTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                        NewTabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
                        NewTabItem.TabItemTextBlock.FontStretch = System.Windows.FontStretches.ExtraExpanded;
                        NewTabItem.TabItemTextBlock.FontSize = 10.3;

                        //Create Brush for hightlight
                        BrushConverter BrushConv = new BrushConverter();
                        // A frozen, unmodifiable brush, created once per item, used as the
                        // foreground of the highlighted tab.
                        SolidColorBrush colorH = (SolidColorBrush)BrushConv.ConvertFromString("#F6F6F6");
                        colorH.Freeze();

                        NewTabItem.TabItemTextBlock.Text = cabin[catIndex].Name;

                        NewTabItem.Header = NewTabItem.TabItemTextBlock;
                        // Tag holds the entry's ID and the header text holds its Name, which are
                        // exactly the values the keep check in sdfsdfsdfsdf compares.
                        NewTabItem.Tag = cabin[catIndex].ID;
                        NewTabItem.TabItemTextBlock.Name = NewTabItem.Tag.ToString();
                        TargetTabControl.Items.Add(NewTabItem);

                        // The entry matching SelectedSubCatID is highlighted and selected, and it
                        // is scrolled into view when the tab panel is found.
                        if (LoadThisTopCatGrid.SelectedSubCatID == cabin[catIndex].ID)
                        {
                            NewTabItem.TabItemTextBlock.Foreground = colorH;
                            TargetTabControl.SelectedItem = NewTabItem;

                            CustomVirtualizingTabPanel CTVTP = CustomTabControl.FindVirtualizingTabPanel(TargetTabControl) as CustomVirtualizingTabPanel;
                            if (CTVTP != null)
                            {
                                CTVTP.MakeVisible(NewTabItem, Rect.Empty);
                            }
                        }
                    }
                }
            }
            // The build is done: both flags are lowered, which also tells later keep checks that
            // this container has no load in progress.
            TargetTabControl.IsWorkingOnData = false;
            TargetTabControl.IsWorkingOnBackgroundUI = false;
        }
    }
}
