/*
 * Assigns a pool of RightTabControl strips to the subcategory IDs requested in a
 * LoadRightTabControlInputData. Strips whose items still match the data in sf4ewrasdf4e are
 * reused, and the rest are filled through a capped pool of BackgroundWorkers. sdfdsfwqu65464dfg
 * decides which strips to keep, cancel or reuse and which worker and strip each missing ID gets,
 * and it records every load in flight in dsfsf34r23423, dfsdefdsrwe (ID to worker index), dfsdf3r
 * (free worker indices) and the sdfaji34ijdsfs collection. A worker's DoWork only queues
 * UpdateRightTabControlUI on the strip's dispatcher, which builds the items on the UI thread,
 * while RunWorkerCompleted sets the strip's z-order and visibility and hands the worker back. A
 * strip's Tag holds the ID it shows and IsWorkingOnBackgroundUI marks a pending load; clearing
 * either, or retagging the strip, makes a queued build give up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Printing;
using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Support;
using Lucene.Net.Documents;
using Lucene.Net.Util;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using SyleVia.BookData;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Reconciles the strip pool with the requested IDs in stages: collect the wanted IDs, keep
        /// strips whose items still match the data, cancel and untag stale ones, gather enough free
        /// strips, then start one worker per missing ID. Each entry of
        /// BkData.ToBeLoadedRightTabControlIDs is read by position: element 0 is matched against
        /// sdfer3wer items, element 1 against sdf34e23fds items, and element 2 against
        /// dfgdf43dfg433 items and strip Tags. The method returns early, at most fixing a book
        /// selection, when nothing needs loading.
        /// </summary>
        public void sdfdsfwqu65464dfg(LoadRightTabControlInputData BkData)
        {
            // Cleared first. On the two early returns before it is set below, it stays null, so
            // completions of earlier loads bring no strip to the front.
            SelectedLoadingRightTabControlID = null;
            // With no input, or an input without an ID list, the strip at index
            // dsfsdf3rwqevccvhbrt is reset to an empty, visible, topmost, untagged state and
            // dsfds86745vbcvcx is cleared. IsWorkingOnData is raised around Items.Clear, as around
            // the other clears in this file.
            if ((BkData == null && sfdsagrtytrytr.Count > 0) || BkData.ToBeLoadedRightTabControlIDs == null)
            {
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsHitTestVisible = true;
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsEnabled = true;
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Visibility = Visibility.Visible;
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = true;
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Items.Clear();
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = false;
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnBackgroundUI = false;
                // 9999 lifts this strip above the others; hidden strips are set to 1 by
                // RunWorkerCompleted and UpdateRightTabControlUI.
                Panel.SetZIndex(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt], 9999);
                sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Tag = null;
                dsfds86745vbcvcx = null;
                return;
            }

            // Indices of strips free to take a new ID. The passes below fill it up to the number
            // of IDs still missing.
            List<int> RemainingNotUsedTabControlIndices = new List<int>();
            List<string> ToBeLoadedRightTabControlIDs = null;
            // Only element 2 of each entry is kept as a wanted ID, and entries that are null or
            // have a null element 2 are skipped. If none remain, the list stays null.
            if (BkData.ToBeLoadedRightTabControlIDs != null)
            {
                List<string> ids = new List<string>();
                for (int i = 0; i < BkData.ToBeLoadedRightTabControlIDs.Count; i++)
                {
                    if (BkData.ToBeLoadedRightTabControlIDs[i] != null && BkData.ToBeLoadedRightTabControlIDs[i][2] != null)
                    {
                        ids.Add(BkData.ToBeLoadedRightTabControlIDs[i][2]);
                    }
                }
                if (ids.Count > 0)
                {
                    ToBeLoadedRightTabControlIDs = new List<string>(ids);
                }
            }
            // No usable ID resets the default strip the same way as above. An empty pool with IDs
            // simply returns.
            if (ToBeLoadedRightTabControlIDs == null || ToBeLoadedRightTabControlIDs.Count == 0 || sfdsagrtytrytr.Count == 0)
            {
                if (ToBeLoadedRightTabControlIDs == null || ToBeLoadedRightTabControlIDs.Count == 0)
                {
                    if (sfdsagrtytrytr.Count > 0)
                    {
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsHitTestVisible = true;
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsEnabled = true;
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Visibility = Visibility.Visible;
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = true;
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Items.Clear();
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = false;
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnBackgroundUI = false;
                        Panel.SetZIndex(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt], 9999);
                        sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Tag = null;
                        dsfds86745vbcvcx = null;
                    }
                }
                return;
            }
            // From here on, a strip tagged with this ID is brought to the front when its load
            // completes.
            SelectedLoadingRightTabControlID = BkData.SelectedRightTabControlID;

            // UsedIDs collects wanted IDs that are already shown correctly.
            // TabControlsToBeAbortTaskIndices collects strips whose running loads get cancelled
            // below.
            List<string> UsedIDs = new List<string>();
            List<int> TabControlsToBeAbortTaskIndices = new List<int>();

            // First pass: each strip already tagged with a wanted ID is checked against the
            // current data. It is either kept, with its ID going into UsedIDs, or cancelled and
            // untagged.
            for (int i = 0; i < sfdsagrtytrytr.Count; i++)
            {
                if (sfdsagrtytrytr[i].Tag != null && ToBeLoadedRightTabControlIDs.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                {
                    // A strip is kept unless a mismatch is found. If sf4ewrasdf4e is null, or any
                    // level of the lookup finds no match, paa stays true and the strip is kept as
                    // it is.
                    bool paa = true;


                    if (BkData != null && BkData.ToBeLoadedRightTabControlIDs != null && sf4ewrasdf4e != null)
                    {
                        for (int j = 0; j < BkData.ToBeLoadedRightTabControlIDs.Count; j++)
                        {
                            if (BkData.ToBeLoadedRightTabControlIDs[j][2] != null && BkData.ToBeLoadedRightTabControlIDs[j][2] == sfdsagrtytrytr[i].Tag.ToString())
                            {
                                for (int k = 0; k < sf4ewrasdf4e.sdfer3wer.Count; k++)
                                {
                                    if (sf4ewrasdf4e.sdfer3wer[k].dsfsfsdf == BkData.ToBeLoadedRightTabControlIDs[j][0])
                                    {
                                        // kjfgh34fgdhhgf, fghfgh443rfgrnuy56tgh and dfgshgddfgd
                                        // are each called on the matched item of their level
                                        // before its child list is read. The assignment loop below
                                        // uses the same sequence.
                                        sf4ewrasdf4e.sdfer3wer[k].kjfgh34fgdhhgf();
                                        for (int s = 0; s < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds.Count; s++)
                                        {
                                            if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].adfs234dfsdfd == BkData.ToBeLoadedRightTabControlIDs[j][1])
                                            {
                                                sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].fghfgh443rfgrnuy56tgh();
                                                for (int q = 0; q < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433.Count; q++)
                                                {
                                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdgs4dfgdfg == BkData.ToBeLoadedRightTabControlIDs[j][2])
                                                    {
                                                        sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].dfgshgddfgd();
                                                        // Different counts mean the items are stale, unless
                                                        // the strip's own load is still running, in which
                                                        // case it is kept and left to finish. Example: data
                                                        // with 5 items and a strip showing 3 keeps the strip
                                                        // while IsWorkingOnBackgroundUI is true; with the
                                                        // flag false, the strip is reloaded.
                                                        if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds.Count != sfdsagrtytrytr[i].Items.Count)
                                                        {
                                                            if (sfdsagrtytrytr[i].IsWorkingOnBackgroundUI)
                                                            {
                                                                // goto PAA leaves all nested lookup loops at once.
                                                                // Here paa is still true, so the loading strip is
                                                                // kept.
                                                                goto PAA;
                                                            }
                                                            paa = false;
                                                            goto PAA;
                                                        }
                                                        else
                                                        {
                                                            // With equal counts, items are compared by position.
                                                            // A tagged item must match both ID (against its Tag)
                                                            // and Name (against its header text), the two values
                                                            // UpdateRightTabControlUI puts on each item.
                                                            for (int w = 0; w < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds.Count; w++)
                                                            {
                                                                if ((sfdsagrtytrytr[i].Items[w] as RightTabItem).Tag != null)
                                                                {
                                                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds[w].ID != (sfdsagrtytrytr[i].Items[w] as RightTabItem).Tag.ToString())
                                                                    {
                                                                        paa = false;
                                                                        break;
                                                                    }
                                                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds[w].Name != (sfdsagrtytrytr[i].Items[w] as RightTabItem).TabItemTextBlock.Text)
                                                                    {
                                                                        paa = false;
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // An untagged item counts as matching only when the
                                                                    // ID at the same position in dfg434dgdf, read from
                                                                    // the sdf34e23fds level, is null.
                                                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfg434dgdf[w].ID != null)
                                                                    {
                                                                        paa = false;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Even when every item matches, a selected item
                                                            // whose Tag differs from fdsg435hjghf56fgf marks the
                                                            // strip stale, so it is loaded again with that item
                                                            // selected.
                                                            if (paa && sfdsagrtytrytr[i].SelectedIndex >= 0 && sfdsagrtytrytr[i].Items[sfdsagrtytrytr[i].SelectedIndex] is RightTabItem)
                                                            {
                                                                if ((sfdsagrtytrytr[i].Items[sfdsagrtytrytr[i].SelectedIndex] as RightTabItem).Tag != null)
                                                                {
                                                                    if ((sfdsagrtytrytr[i].Items[sfdsagrtytrytr[i].SelectedIndex] as RightTabItem).Tag.ToString() != sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdsg435hjghf56fgf)
                                                                    {
                                                                        paa = false;
                                                                        goto PAA;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // The matched leaf has been judged, so the outcome
                                                        // goes straight to PAA.
                                                        goto PAA;
                                                    }
                                                }
                                                goto PAA;
                                            }


                                        }
                                        goto PAA;
                                    }
                                }
                                // No sdfer3wer entry matched element 0, so the j loop stops and
                                // the strip is kept.
                                break;
                            }
                        }
                    }

                // A kept strip's ID is recorded once in UsedIDs. A stale strip has any running
                // load torn down and its Tag cleared, so the later passes treat it as free.
                PAA:
                    if (paa)
                    {
                        if (!UsedIDs.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                        {
                            UsedIDs.Add(sfdsagrtytrytr[i].Tag.ToString());
                        }
                    }
                    else
                    {
                        sfdsagrtytrytr[i].IsWorkingOnBackgroundUI = false;
                        // Any exception during the teardown is swallowed, and the strip is still
                        // untagged afterwards.
                        try
                        {
                            // Teardown of a load in flight, used here and for reclaimed strips
                            // below. The strip index is remembered, the stored dispatcher
                            // operation is aborted, the worker is asked to cancel and leaves
                            // sdfaji34ijdsfs, its index goes back to dfsdf3r, and the ID leaves
                            // dsfsf34r23423 and dfsdefdsrwe.
                            if (dfsdefdsrwe.ContainsKey(sfdsagrtytrytr[i].Tag.ToString()))
                            {
                                if (!TabControlsToBeAbortTaskIndices.Contains(i))
                                {
                                    TabControlsToBeAbortTaskIndices.Add(i);
                                }
                                // dfsdefdsrwe maps a loading ID to the index of its worker in
                                // edfssdfrqwer.
                                int icp = (int)dfsdefdsrwe[sfdsagrtytrytr[i].Tag.ToString()];
                                if (DispacthOperationPairs.ContainsKey(sfdsagrtytrytr[i].Tag.ToString()))
                                {
                                    (DispacthOperationPairs[sfdsagrtytrytr[i].Tag.ToString()] as DispatcherOperation).Abort();
                                    DispacthOperationPairs.Remove(sfdsagrtytrytr[i].Tag.ToString());
                                }
                                // CancelAsync only requests cancellation. The worker stays busy
                                // until it finishes, so the IsBusy checks in the worker picker
                                // keep it from being restarted before then.
                                edfssdfrqwer[icp].CancelAsync();
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(edfssdfrqwer[icp]))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(edfssdfrqwer[icp]);
                                }
                                if (dsfsf34r23423.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                                {
                                    dsfsf34r23423.Remove(sfdsagrtytrytr[i].Tag.ToString());
                                }

                                // The index returns to the free list even while the worker may
                                // still be busy. The picker below skips busy workers.
                                if (!dfsdf3r.Contains(icp))
                                {
                                    dfsdf3r.Add(icp);
                                }

                                dfsdefdsrwe.Remove(sfdsagrtytrytr[i].Tag.ToString());
                                // dsfds86745vbcvcx is cleared when it holds the ID being
                                // cancelled.
                                if (sfdsagrtytrytr[i].Tag.ToString() == dsfds86745vbcvcx)
                                {
                                    dsfds86745vbcvcx = null;
                                }
                            }
                        }
                        catch
                        {

                        }
                        // With the Tag gone, a queued UpdateRightTabControlUI for this strip
                        // returns without building, and RunWorkerCompleted hides the strip.
                        sfdsagrtytrytr[i].IsWorkingOnBackgroundUI = false;
                        sfdsagrtytrytr[i].Tag = null;
                    }
                }
            }
            // Number of strips still needed: wanted IDs minus those already shown. Example: 4
            // wanted and 1 kept gives 3. Math.Max keeps the result from going below 0.
            int RabesNotKofdatanahozdim = Math.Max(0, ToBeLoadedRightTabControlIDs.Count - UsedIDs.Count);
            // Nothing to load, because every wanted strip is already correct. The only fix left is
            // the book selection of dsfssdf34r23423, when it shows the selected subcategory but
            // has a different book selected.
            if (RabesNotKofdatanahozdim == 0)
            {
                if (dsfssdf34r23423 != null && dsfssdf34r23423.Tag != null
                    && dsfssdf34r23423.Tag.ToString() == BkData.SelectedRightTabControlID
                    && dsfssdf34r23423.SelectedItem is RightTabItem)
                {
                    RightTabItem SelectedItem = dsfssdf34r23423.SelectedItem as RightTabItem;
                    if (SelectedItem != null && SelectedItem.Tag != null
                        && SelectedItem.Tag.ToString() != BkData.SelectedBookID)
                    {
                        // Selects the first item whose Tag equals SelectedBookID. If none matches,
                        // the selection is left unchanged.
                        for (int i = 0; i < dsfssdf34r23423.Items.Count; i++)
                        {
                            if ((dsfssdf34r23423.Items[i] as RightTabItem).Tag != null
                                && (dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == BkData.SelectedBookID)
                            {
                                dsfssdf34r23423.SelectedIndex = i;
                                return;
                            }
                        }
                    }
                }

                return;
            }

            // Free strips are gathered in three passes, each stopping once enough are found. The
            // first pass takes untagged strips, including those untagged by the first
            // reconciliation pass.
            for (int i = 0; i < sfdsagrtytrytr.Count; i++)
            {
                if (RemainingNotUsedTabControlIndices.Count >= RabesNotKofdatanahozdim)
                {
                    break;
                }
                if (sfdsagrtytrytr[i].Tag == null)
                {
                    if (!RemainingNotUsedTabControlIndices.Contains(i))
                    {
                        RemainingNotUsedTabControlIndices.Add(i);
                    }
                }
            }

            // Second pass: strips tagged with an ID that is no longer wanted and has no load in
            // dsfsf34r23423. They keep their Tag and items until they are reassigned.
            for (int i = 0; i < sfdsagrtytrytr.Count; i++)
            {
                if (RemainingNotUsedTabControlIndices.Count >= RabesNotKofdatanahozdim)
                {
                    break;
                }
                if (sfdsagrtytrytr[i].Tag != null && !ToBeLoadedRightTabControlIDs.Contains(sfdsagrtytrytr[i].Tag.ToString())
                    && !dsfsf34r23423.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                {
                    sfdsagrtytrytr[i].IsWorkingOnBackgroundUI = false;
                    if (!RemainingNotUsedTabControlIndices.Contains(i))
                    {
                        RemainingNotUsedTabControlIndices.Add(i);
                    }
                }
            }

            // Last resort: strips with an unwanted ID whose load is still running. That load is
            // torn down as above, but the Tag stays until the strip is reassigned.
            for (int i = 0; i < sfdsagrtytrytr.Count; i++)
            {
                if (RemainingNotUsedTabControlIndices.Count >= RabesNotKofdatanahozdim)
                {
                    break;
                }
                if (sfdsagrtytrytr[i].Tag != null && !ToBeLoadedRightTabControlIDs.Contains(sfdsagrtytrytr[i].Tag.ToString()) && dsfsf34r23423.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                {
                    sfdsagrtytrytr[i].IsWorkingOnBackgroundUI = false;
                    if (!RemainingNotUsedTabControlIndices.Contains(i))
                    {
                        RemainingNotUsedTabControlIndices.Add(i);
                    }
                    try
                    {
                        if (dfsdefdsrwe.ContainsKey(sfdsagrtytrytr[i].Tag.ToString()))
                        {
                            if (!TabControlsToBeAbortTaskIndices.Contains(i))
                            {
                                TabControlsToBeAbortTaskIndices.Add(i);
                            }
                            int icp = (int)dfsdefdsrwe[sfdsagrtytrytr[i].Tag.ToString()];
                            if (DispacthOperationPairs.ContainsKey(sfdsagrtytrytr[i].Tag.ToString()))
                            {
                                (DispacthOperationPairs[sfdsagrtytrytr[i].Tag.ToString()] as DispatcherOperation).Abort();
                                DispacthOperationPairs.Remove(sfdsagrtytrytr[i].Tag.ToString());
                            }
                            edfssdfrqwer[icp].CancelAsync();
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(edfssdfrqwer[icp]))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(edfssdfrqwer[icp]);
                            }
                            if (dsfsf34r23423.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                            {
                                dsfsf34r23423.Remove(sfdsagrtytrytr[i].Tag.ToString());
                            }

                            if (!dfsdf3r.Contains(icp))
                            {
                                dfsdf3r.Add(icp);
                            }

                            dfsdefdsrwe.Remove(sfdsagrtytrytr[i].Tag.ToString());
                            if (sfdsagrtytrytr[i].Tag.ToString() == dsfds86745vbcvcx)
                            {
                                dsfds86745vbcvcx = null;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }

            // IDs already shown need no load, so what remains are the IDs to start.
            for (int i = 0; i < UsedIDs.Count; i++)
            {
                if (ToBeLoadedRightTabControlIDs.Contains(UsedIDs[i]))
                {
                    ToBeLoadedRightTabControlIDs.Remove(UsedIDs[i]);
                }
            }


            // Same exit as when nothing was missing. It is also taken when no free strip could be
            // found.
            if (ToBeLoadedRightTabControlIDs.Count == 0 || sfdsagrtytrytr.Count == 0 || RemainingNotUsedTabControlIndices.Count == 0)
            {
                if (dsfssdf34r23423 != null && dsfssdf34r23423.Tag != null
                    && dsfssdf34r23423.Tag.ToString() == BkData.SelectedRightTabControlID
                    && dsfssdf34r23423.SelectedItem is RightTabItem)
                {
                    RightTabItem SelectedItem = dsfssdf34r23423.SelectedItem as RightTabItem;
                    if (SelectedItem != null && SelectedItem.Tag != null
                        && SelectedItem.Tag.ToString() != BkData.SelectedBookID)
                    {
                        for (int i = 0; i < dsfssdf34r23423.Items.Count; i++)
                        {
                            if ((dsfssdf34r23423.Items[i] as RightTabItem).Tag != null
                                && (dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == BkData.SelectedBookID)
                            {
                                dsfssdf34r23423.SelectedIndex = i;
                                return;
                            }
                        }
                    }
                }

                return;
            }

            // Strips whose loads were cancelled move to the end of the free list, so idle strips
            // are handed out first. AddRange also appends stale strips from the first pass that
            // the gathering passes did not pick, so the list can exceed the needed count;
            // assignment takes from the front.
            for (int i = 0; i < TabControlsToBeAbortTaskIndices.Count; i++)
            {
                if (RemainingNotUsedTabControlIndices.Contains(TabControlsToBeAbortTaskIndices[i]))
                {
                    RemainingNotUsedTabControlIndices.Remove(TabControlsToBeAbortTaskIndices[i]);
                }
            }

            if (TabControlsToBeAbortTaskIndices.Count > 0)
            {
                RemainingNotUsedTabControlIndices.AddRange(TabControlsToBeAbortTaskIndices);
            }

            // Rebuilds the free worker list: every worker index not mapped to a loading ID in
            // dfsdefdsrwe is added to dfsdf3r if it is missing.
            List<int> RemainingNotUsedBackGrounders = new List<int>();
            foreach (int us in dfsdefdsrwe.Values)
            {
                if (!RemainingNotUsedBackGrounders.Contains(us))
                {
                    RemainingNotUsedBackGrounders.Add(us);
                }
            }
            for (int i = 0; i < edfssdfrqwer.Count; ++i)
            {
                if (!RemainingNotUsedBackGrounders.Contains(i) && !dfsdf3r.Contains(i))
                {
                    dfsdf3r.Add(i);
                }
            }

            // The selected subcategory moves to the front, so it gets the first worker and the
            // first free strip.
            for (int i = 0; i < ToBeLoadedRightTabControlIDs.Count; i++)
            {
                if (ToBeLoadedRightTabControlIDs[i] != null && ToBeLoadedRightTabControlIDs[i] == BkData.SelectedSubCatID)
                {
                    string kj = ToBeLoadedRightTabControlIDs[i];
                    ToBeLoadedRightTabControlIDs.RemoveAt(i);
                    ToBeLoadedRightTabControlIDs.Insert(0, kj);
                    break;
                }
            }

            // Untags any strip still carrying an ID that is about to be loaded, so the ID ends up
            // only on the strip picked for it below.
            for (int i = 0; i < sfdsagrtytrytr.Count; i++)
            {
                if (sfdsagrtytrytr[i] != null && sfdsagrtytrytr[i].Tag != null && ToBeLoadedRightTabControlIDs.Contains(sfdsagrtytrytr[i].Tag.ToString()))
                {
                    sfdsagrtytrytr[i].IsWorkingOnBackgroundUI = false;
                    sfdsagrtytrytr[i].Tag = null;
                }
            }

            int uuii = 0;

            // The strip at dsfsdf3rwqevccvhbrt, the one reset when nothing is requested, moves to
            // the end so it is handed out last.
            if (RemainingNotUsedTabControlIndices.Contains(dsfsdf3rwqevccvhbrt))
            {
                RemainingNotUsedTabControlIndices.Remove(dsfsdf3rwqevccvhbrt);
                RemainingNotUsedTabControlIndices.Add(dsfsdf3rwqevccvhbrt);
            }

            BackgroundWorker CurrentCookingBackGround = null;

            // Assignment loop: one worker and one free strip per remaining ID, stopping when no
            // free strips are left.
            for (int i = 0; i < ToBeLoadedRightTabControlIDs.Count; i++)
            {
                if (RemainingNotUsedTabControlIndices.Count == 0)
                {
                    break;
                }
                // IDs still listed as loading in dsfsf34r23423 are skipped, and their load is left
                // to finish.
                if (!dsfsf34r23423.Contains(ToBeLoadedRightTabControlIDs[i]))
                {
                    CurrentCookingBackGround = null;
                    // Worker choice: the first index in dfsdf3r that is in range and not busy is
                    // taken off the list. Failing that, a new worker is created while the pool is
                    // smaller than edrfr3w34. Example: with edrfr3w34 at 4, three busy workers and
                    // an empty free list, a fourth worker is made; with four busy, nothing is
                    // started.
                    if (edfssdfrqwer.Count > 0 && dfsdf3r.Count > 0)
                    {
                        for (int ww = 0; ww < dfsdf3r.Count; ++ww)
                        {

                            uuii = dfsdf3r[ww];
                            if (uuii >= 0 && uuii < edfssdfrqwer.Count && edfssdfrqwer[uuii] != null && !edfssdfrqwer[uuii].IsBusy)
                            {
                                CurrentCookingBackGround = edfssdfrqwer[uuii];
                                dfsdf3r.RemoveAt(ww);
                                break;
                            }
                        }
                    }

                    if (CurrentCookingBackGround == null && edfssdfrqwer.Count < edrfr3w34)
                    {
                        // New workers are wired to the shared DoWork and RunWorkerCompleted
                        // handlers and accept CancelAsync. They are never removed from
                        // edfssdfrqwer, so indices stay stable.
                        edfssdfrqwer.Add(new BackgroundWorker());
                        uuii = edfssdfrqwer.Count - 1;
                        edfssdfrqwer[uuii].DoWork +=
                                                                        new DoWorkEventHandler(LoadUIRightBackgroundWorkers_DoWork);
                        edfssdfrqwer[uuii].RunWorkerCompleted +=
                            new RunWorkerCompletedEventHandler(LoadUIRightBackgroundWorkers_RunWorkerCompleted);
                        edfssdfrqwer[uuii].WorkerSupportsCancellation = true;
                        CurrentCookingBackGround = edfssdfrqwer[uuii];

                    }


                    // No available worker ends the whole loop, not just this ID.
                    if (CurrentCookingBackGround == null)
                    {
                        break;
                    }

                    // Finds the first input entry whose element 2 is this ID and takes its
                    // elements 0 and 1. If none matches, nothing is started for this ID.
                    string SubCatIDD = null, CatIDD = null;
                    for (int j = 0; j < BkData.ToBeLoadedRightTabControlIDs.Count; j++)
                    {
                        if (BkData.ToBeLoadedRightTabControlIDs[j][2] == ToBeLoadedRightTabControlIDs[i])
                        {
                            SubCatIDD = BkData.ToBeLoadedRightTabControlIDs[j][0];
                            CatIDD = BkData.ToBeLoadedRightTabControlIDs[j][1];
                            break;
                        }
                    }

                    if (SubCatIDD != null && CatIDD != null && RemainingNotUsedTabControlIndices.Count > 0)
                    {
                        // Takes the first free strip, which is an idle one if any exists, after
                        // the reordering above.
                        int fppf = RemainingNotUsedTabControlIndices[0];
                        if (RemainingNotUsedTabControlIndices.Count > 0)
                        {
                            RemainingNotUsedTabControlIndices.RemoveAt(0);
                        }
                        for (int k = 0; k < sf4ewrasdf4e.sdfer3wer.Count; k++)
                        {
                            if (sf4ewrasdf4e.sdfer3wer[k].dsfsfsdf == SubCatIDD)
                            {
                                sf4ewrasdf4e.sdfer3wer[k].kjfgh34fgdhhgf();
                                for (int s = 0; s < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds.Count; s++)
                                {
                                    if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].adfs234dfsdfd == CatIDD)
                                    {
                                        sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].fghfgh443rfgrnuy56tgh();
                                        for (int q = 0; q < sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433.Count; q++)
                                        {
                                            if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdgs4dfgdfg == ToBeLoadedRightTabControlIDs[i])
                                            {
                                                sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].dfgshgddfgd();
                                                // An empty subcategory needs no worker. The worker
                                                // index returns to dfsdf3r, and the strip is cleared
                                                // and tagged directly without a load in flight.
                                                if (sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds.Count == 0)
                                                {
                                                    if (!dfsdf3r.Contains(uuii))
                                                    {
                                                        dfsdf3r.Add(uuii);
                                                    }
                                                    sfdsagrtytrytr[fppf].IsWorkingOnData = true;
                                                    sfdsagrtytrytr[fppf].Items.Clear();
                                                    sfdsagrtytrytr[fppf].IsWorkingOnData = false;
                                                    sfdsagrtytrytr[fppf].Tag = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdgs4dfgdfg;
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        // Guards against restarting a worker that is still
                                                        // running; RunWorkerAsync on a busy BackgroundWorker
                                                        // throws InvalidOperationException, which the catch
                                                        // would swallow.
                                                        if (CurrentCookingBackGround != null && !CurrentCookingBackGround.IsBusy)
                                                        {
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(CurrentCookingBackGround))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(CurrentCookingBackGround);
                                                            }
                                                            LoadRightTabControlUIBackGroundWorkerInputData SubBkData = new LoadRightTabControlUIBackGroundWorkerInputData();
                                                            // dfgshgddfgd is called again when dfgsdgdfgf is
                                                            // false, before the item list is copied.
                                                            if (!sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].dfgsdgdfgf)
                                                            {
                                                                sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].dfgshgddfgd();

                                                            }
                                                            // Tag and IsWorkingOnBackgroundUI are set before the
                                                            // worker starts. DoWork and UpdateRightTabControlUI
                                                            // give up if the flag is cleared or the Tag no
                                                            // longer equals SubCatID.
                                                            sfdsagrtytrytr[fppf].Tag = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdgs4dfgdfg;
                                                            sfdsagrtytrytr[fppf].IsWorkingOnBackgroundUI = true;
                                                            SubBkData.ToBeLoadedRightTabControl = sfdsagrtytrytr[fppf];
                                                            SubBkData.SelectedBookID = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdsg435hjghf56fgf;
                                                            // A copy of the item list goes to the worker, so
                                                            // later changes to the source list do not alter what
                                                            // this load builds.
                                                            SubBkData.SimpleCats = new List<sdf3423dsfsd>(sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].sdfsdf34dsfds);
                                                            SubBkData.SubCatID = sf4ewrasdf4e.sdfer3wer[k].sdf34e23fds[s].dfgdf43dfg433[q].fdgs4dfgdfg;
                                                            // IsSelected makes DoWork queue the build at Send
                                                            // priority, and lets the completion bring the strip
                                                            // to the front.
                                                            if (BkData.SelectedRightTabControlID != null && BkData.SelectedRightTabControlID == sfdsagrtytrytr[fppf].Tag.ToString())
                                                            {
                                                                SubBkData.IsSelected = true;
                                                            }

                                                            // With IsSelectBook, the requested book replaces the
                                                            // subcategory's own fdsg435hjghf56fgf as the item to
                                                            // select.
                                                            if (BkData.IsSelectBook)
                                                            {
                                                                SubBkData.IsSelectBook = true;
                                                                SubBkData.SelectedBookID = BkData.SelectedBookID;
                                                            }

                                                            // After the start, the ID is recorded as loading and
                                                            // mapped to its worker index. RunWorkerCompleted and
                                                            // the teardown use these records to release it.
                                                            CurrentCookingBackGround.RunWorkerAsync(SubBkData);
                                                            if (!dsfsf34r23423.Contains(ToBeLoadedRightTabControlIDs[i]))
                                                            {
                                                                dsfsf34r23423.Add(ToBeLoadedRightTabControlIDs[i]);
                                                            }

                                                            dfsdefdsrwe.Add(ToBeLoadedRightTabControlIDs[i], uuii);
                                                        }
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    // The matching leaf has been handled, so the loop
                                                    // moves on to the next ID.
                                                    goto JJ;
                                                }
                                            }
                                        }
                                        goto JJ;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            // JJ labels an empty statement at the end of the loop body, so jumping here continues
            // with the next ID.
            JJ:;
            }
        }

        /// <summary>
        /// Runs on the worker thread and does no loading itself. It returns its argument as the
        /// result and, if the strip still awaits this load, queues UpdateRightTabControlUI on the
        /// strip's dispatcher. BeginInvoke does not wait, so RunWorkerCompleted can run before the
        /// queued build.
        /// </summary>
        private void LoadUIRightBackgroundWorkers_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadRightTabControlUIBackGroundWorkerInputData RBkData = e.Argument as LoadRightTabControlUIBackGroundWorkerInputData;
            if (RBkData == null)
            {
                e.Result = null;
                return;
            }
            // The result is set before the checks, so RunWorkerCompleted can release the worker
            // even when nothing is queued.
            e.Result = RBkData;

            RightTabControl SubTabControl = RBkData.ToBeLoadedRightTabControl;
            // A strip that was already cancelled or finished gets no build queued.
            if (SubTabControl == null || !SubTabControl.IsWorkingOnBackgroundUI)
            {
                return;
            }
            Dispatcher dpc = SubTabControl.Dispatcher;
            if (dpc != null)
            {
                UpdateRightTabControlUIProgressDelegate SubTUI =
                    new UpdateRightTabControlUIProgressDelegate(UpdateRightTabControlUI);
                // The selected strip is queued at Send, the highest dispatcher priority, ahead of
                // other pending work; other strips use Normal.
                if (RBkData.IsSelected)
                {
                    dpc.BeginInvoke(SubTUI, DispatcherPriority.Send, RBkData);
                }
                else
                {
                    dpc.BeginInvoke(SubTUI, DispatcherPriority.Normal, RBkData);
                }
            }

        }

        /// <summary>
        /// Runs through the synchronization context captured by RunWorkerAsync after DoWork
        /// returns. It sets the strip's z-order and visibility, then releases the bookkeeping for
        /// the ID: the ID leaves dsfsf34r23423, its worker index returns to dfsdf3r, and the worker
        /// leaves sdfaji34ijdsfs.
        /// </summary>
        private void LoadUIRightBackgroundWorkers_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadRightTabControlUIBackGroundWorkerInputData SubBkData =
                        e.Result as LoadRightTabControlUIBackGroundWorkerInputData;
            if (SubBkData == null)
            {
                return;
            }

            // An untagged strip was cancelled, so its pending flag is cleared.
            if (SubBkData.ToBeLoadedRightTabControl != null)
            {
                if (SubBkData.ToBeLoadedRightTabControl.Tag == null)
                {
                    SubBkData.ToBeLoadedRightTabControl.IsWorkingOnBackgroundUI = false;
                }
            }

            string ui;
            ui = SubBkData.SubCatID;

            // The strip comes to the front only if it is still tagged with this load's ID, the
            // load was the selected one, and the ID equals SelectedLoadingRightTabControlID from
            // the latest call. Every other case hides it at z-order 1.
            if (SubBkData.ToBeLoadedRightTabControl.Tag != null &&
                SubBkData.IsSelected && SubBkData.SubCatID == SubBkData.ToBeLoadedRightTabControl.Tag.ToString()
                && SelectedLoadingRightTabControlID == SubBkData.ToBeLoadedRightTabControl.Tag.ToString())
            {
                Panel.SetZIndex(SubBkData.ToBeLoadedRightTabControl, 9999);
                SubBkData.ToBeLoadedRightTabControl.Visibility = Visibility.Visible;
            }
            else
            {
                Panel.SetZIndex(SubBkData.ToBeLoadedRightTabControl, 1);
                SubBkData.ToBeLoadedRightTabControl.Visibility = Visibility.Hidden;
            }

            // Release is keyed by SubCatID, not by the strip. If a teardown already removed the
            // mapping, the dictionary steps do nothing.
            if (ui != null)
            {
                if (dsfsf34r23423.Contains(ui))
                {
                    dsfsf34r23423.Remove(ui);
                }
                try
                {
                    if (dfsdefdsrwe.ContainsKey(ui))
                    {
                        int icp = (int)dfsdefdsrwe[ui];
                        if (!dfsdf3r.Contains(icp))
                        {
                            dfsdf3r.Add(icp);
                        }
                        dfsdefdsrwe.Remove(ui);
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(edfssdfrqwer[icp]))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(edfssdfrqwer[icp]);
                        }
                    }
                }
                catch
                {

                }
                // A stored dispatcher operation for the ID is dropped only once it has completed.
                if (DispacthOperationPairs.ContainsKey(ui) && (DispacthOperationPairs[ui] as DispatcherOperation).Status == DispatcherOperationStatus.Completed)
                {
                    DispacthOperationPairs.Remove(ui);
                }

            }
        }

        /// <summary>
        /// Runs on the strip's dispatcher, queued by DoWork. It rebuilds the strip's items from
        /// SimpleCats and selects and highlights the item whose ID equals SelectedBookID. It then
        /// clears both working flags, after which the first pass of sdfdsfwqu65464dfg no longer
        /// excuses a count mismatch for this strip.
        /// </summary>
        private void UpdateRightTabControlUI(LoadRightTabControlUIBackGroundWorkerInputData SubbkData)
        {
            if (SubbkData == null)
            {
                return;
            }
            RightTabControl ToBeLoadedRightTabControl = SubbkData.ToBeLoadedRightTabControl;
            // A strip now tagged with another subcategory belongs to a newer load and is left
            // untouched.
            if (ToBeLoadedRightTabControl != null && ToBeLoadedRightTabControl.Tag != null && ToBeLoadedRightTabControl.Tag.ToString() != SubbkData.SubCatID)
            {
                return;
            }
            // Missing, untagged or no longer pending strips are skipped, and the flag is cleared
            // so the strip counts as idle.
            if (ToBeLoadedRightTabControl == null || ToBeLoadedRightTabControl.Tag == null || !ToBeLoadedRightTabControl.IsWorkingOnBackgroundUI)
            {
                if (ToBeLoadedRightTabControl != null)
                {
                    ToBeLoadedRightTabControl.IsWorkingOnBackgroundUI = false;
                }
                return;
            }

            // Same front-or-hidden rule as RunWorkerCompleted; the Tag was already checked against
            // SubCatID above.
            if (ToBeLoadedRightTabControl.Tag != null &&
                 SubbkData.IsSelected && SelectedLoadingRightTabControlID == ToBeLoadedRightTabControl.Tag.ToString())
            {
                Panel.SetZIndex(ToBeLoadedRightTabControl, 9999);
                ToBeLoadedRightTabControl.Visibility = Visibility.Visible;
            }
            else
            {
                Panel.SetZIndex(ToBeLoadedRightTabControl, 1);
                ToBeLoadedRightTabControl.Visibility = Visibility.Hidden;
            }

            List<sdf3423dsfsd> SubCat = SubbkData.SimpleCats;

            // IsWorkingOnData stays raised for the whole rebuild and is lowered on both exits
            // below.
            ToBeLoadedRightTabControl.IsWorkingOnData = true;
            ToBeLoadedRightTabControl.Items.Clear();

            // One frozen, read-only brush is shared for highlighting the selected book.
            BrushConverter rrrrrrrrrrrrrrrrrrrrrrr = new BrushConverter();
            SolidColorBrush MyColo = (SolidColorBrush)rrrrrrrrrrrrrrrrrrrrrrr.ConvertFromString("#E5E5E5");
            MyColo.Freeze();

            // The pending flag is checked before each item. If it has been cleared, the rebuild
            // stops and the items already added stay in the strip.
            for (int i = 0; i < SubCat.Count; i++)
            {
                if (!ToBeLoadedRightTabControl.IsWorkingOnBackgroundUI)
                {
                    ToBeLoadedRightTabControl.IsWorkingOnData = false;
                    return;
                }
                RightTabItem LeftTaabItem = new RightTabItem();
                LeftTaabItem.TabItemTextBlock = new TextBlock();
                LeftTaabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
                LeftTaabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                LeftTaabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
                LeftTaabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
                LeftTaabItem.TabItemTextBlock.FontSize = 10.3;
                LeftTaabItem.TabItemTextBlock.Text = SubCat[i].Name;
                LeftTaabItem.Header = LeftTaabItem.TabItemTextBlock;
                // The item's Tag holds the ID and its header text holds the Name, the two values
                // the first pass compares. The TextBlock is also given the ID as its Name.
                LeftTaabItem.Tag = SubCat[i].ID;
                LeftTaabItem.TabItemTextBlock.Name = LeftTaabItem.Tag.ToString();
                ToBeLoadedRightTabControl.Items.Add(LeftTaabItem);

                // The item whose ID equals SelectedBookID gets the highlight brush, becomes
                // selected, and is scrolled into view through the virtualizing panel when one is
                // found.
                if (SubbkData.SelectedBookID == SubCat[i].ID)
                {
                    LeftTaabItem.TabItemTextBlock.Foreground = MyColo;
                    ToBeLoadedRightTabControl.SelectedItem = LeftTaabItem;
                    VirtualizingRightTabPanel tabPanel = RightTabControl.FindVirtualizingTabPanel(ToBeLoadedRightTabControl);
                    if (tabPanel != null)
                    {
                        tabPanel.MakeVisible(LeftTaabItem, Rect.Empty);
                    }
                }
                // Items are kept out of keyboard tab navigation.
                LeftTaabItem.IsTabStop = false;
            }
            // Both flags are lowered only after a complete rebuild, which marks the strip as idle
            // and fully loaded.
            ToBeLoadedRightTabControl.IsWorkingOnData = false;
            ToBeLoadedRightTabControl.IsWorkingOnBackgroundUI = false;
        }

        /// <summary>
        /// Releases the first strip in sfsf3werwerew tagged with id: it is untagged, both working
        /// flags are cleared, and its context menu is removed. A null id, or no match, does
        /// nothing.
        /// </summary>
        public void dfgdfgdfgr3(string id)
        {
            if (id == null)
            {
                return;
            }
            for (int i = 0; i < sfsf3werwerew.Count; i++)
            {
                if (sfsf3werwerew[i].Tag != null && sfsf3werwerew[i].Tag.ToString() == id)
                {
                    sfsf3werwerew[i].Tag = null;
                    sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                    sfsf3werwerew[i].IsWorkingOnData = false;
                    sfsf3werwerew[i].ContextMenu = null;
                    return;
                }
            }
        }
    }
}
