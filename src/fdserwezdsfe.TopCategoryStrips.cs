using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Search.Spans;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Interop;


using System.Windows.Documents;

using System.Xml.XPath;
using System.ComponentModel;
using SyleVia.Tab;
using SyleVia.Tab.Left;
using System.Management;
using System.Security.Permissions;


using System.Security.Principal;

using SyleVia;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Reconciles the controls with lftData.ToBeLoadedLeftTabControlIDs in stages: keep
        /// controls that already match, free stale ones, collect candidate controls, order the IDs
        /// so the selected library goes first, then start one worker per ID while both a candidate
        /// control and a worker are available. Example: 3 IDs requested and 1 control already
        /// matching means 2 controls are sought; if the free list and the limit edrfr3w34 yield
        /// only one worker, the third ID is not started in this call.
        /// </summary>
        public void dsfsdfrweewrwe(dsfs3423432sdfsad23423 lftData)
        {
            // Cleared first, so a build still finishing from an earlier request no longer counts
            // as selected unless this request sets the same ID again below; every early return
            // leaves it null.
            dsfdrw45w3rewre = null;
            if (sfsf3werwerew.Count == 0)//NO LeftTabControl to populate
            {
                return;
            }
            // Indexes of controls that will receive new loads, handed out from the front of this
            // list.
            List<int> toBecheckedLeftTabControlIndex = new List<int>();
            // A working copy, so IDs can be removed and reordered below without changing lftData's
            // own list.
            List<string> ToBeLoadedLeftTabControlIDs = null;
            if (lftData != null && lftData.ToBeLoadedLeftTabControlIDs != null)
            {
                ToBeLoadedLeftTabControlIDs = new List<string>(lftData.ToBeLoadedLeftTabControlIDs);
            }
            // With nothing to load, only dfd967856dfg is reset: emptied, shown on top, made
            // hit-testable and untagged, and xfsdfbngrteer is cleared. This path is also taken
            // when lftData is null.
            if (ToBeLoadedLeftTabControlIDs == null || ToBeLoadedLeftTabControlIDs.Count == 0 || sfsf3werwerew.Count == 0)
            {
                if (ToBeLoadedLeftTabControlIDs == null || ToBeLoadedLeftTabControlIDs.Count == 0)
                {
                    if (sfsf3werwerew.Count > 0)
                    {
                        this.dfd967856dfg.IsWorkingOnData = true;
                        this.dfd967856dfg.Items.Clear();
                        this.dfd967856dfg.IsWorkingOnData = false;
                        this.dfd967856dfg.IsHitTestVisible = true;
                        this.dfd967856dfg.IsEnabled = true;
                        this.dfd967856dfg.Visibility = Visibility.Visible;
                        System.Windows.Controls.Panel.SetZIndex(this.dfd967856dfg, 9999);
                        this.dfd967856dfg.Tag = null;
                        xfsdfbngrteer = null;
                    }
                }
                return;
            }
            // Set before any load starts, so the completion handler and the UI update of this
            // request's loads compare against it.
            dsfdrw45w3rewre = lftData.SelectedLeftTabControlID;
            List<string> reusedTabControlIDs = new List<string>();//already used LeftTabControl for this load request
            // Control indexes whose running loads this call cancels; they are moved to the end of
            // the candidate list later.
            List<int> releasedTabControlIndexes = new List<int>();
            int tabControlsNeeded = 0;
            // First pass: each control already tagged with a requested ID is checked against the
            // library's categories; a match is kept as is, anything else has its load cancelled
            // and is untagged.
            for (int i = 0; i < sfsf3werwerew.Count; i++)
            {
                if (sfsf3werwerew[i].Tag != null)
                {
                    if (ToBeLoadedLeftTabControlIDs.Contains(sfsf3werwerew[i].Tag.ToString()))
                    {
                        // Stays true when sf4ewrasdf4e is null or no library has this ID, so such
                        // a control is kept.
                        bool isUpToDate = true;
                        if (ToBeLoadedLeftTabControlIDs != null && sf4ewrasdf4e != null)
                        {
                            for (int j = 0; j < ToBeLoadedLeftTabControlIDs.Count; j++)
                            {
                                if (ToBeLoadedLeftTabControlIDs[j] != null && ToBeLoadedLeftTabControlIDs[j] == sfsf3werwerew[i].Tag.ToString())
                                {
                                    for (int libIndex = 0; libIndex < sf4ewrasdf4e.sdfer3wer.Count; libIndex++)
                                    {
                                        if (sf4ewrasdf4e.sdfer3wer[libIndex].dsfsfsdf == ToBeLoadedLeftTabControlIDs[j])
                                        {
                                            // Called before sdf3423dsfgefs is read, as it is again
                                            // before a load is started below.
                                            sf4ewrasdf4e.sdfer3wer[libIndex].kjfgh34fgdhhgf();
                                            // A count mismatch on a control whose build is still
                                            // pending is not treated as stale: the library loop is
                                            // left with isUpToDate still true, so the in-flight
                                            // build is kept and the item-by-item check is skipped.
                                            if (sf4ewrasdf4e.sdfer3wer[libIndex].sdf3423dsfgefs.Count != sfsf3werwerew[i].Items.Count)
                                            {
                                                if (sfsf3werwerew[i].IsWorkingOnBackgroundUI)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    isUpToDate = false;
                                                    break;
                                                }
                                            }
                                            // Counts are equal here, so Items[j2] is in range. The
                                            // check mirrors what UpDateLeftTabControlTabUI builds:
                                            // each LeftTabItem's Tag is the category ID and its
                                            // TextBlock text the category name. An untagged item
                                            // matches only a category whose ID is null.
                                            for (int j2 = 0; j2 < sf4ewrasdf4e.sdfer3wer[libIndex].sdf3423dsfgefs.Count; j2++)
                                            {
                                                if ((sfsf3werwerew[i].Items[j2] as LeftTabItem).Tag != null)
                                                {
                                                    if (sf4ewrasdf4e.sdfer3wer[libIndex].sdf3423dsfgefs[j2].ID != (sfsf3werwerew[i].Items[j2] as LeftTabItem).Tag.ToString() || sf4ewrasdf4e.sdfer3wer[libIndex].sdf3423dsfgefs[j2].Name != (sfsf3werwerew[i].Items[j2] as LeftTabItem).TabItemTextBlock.Text)
                                                    {
                                                        isUpToDate = false;
                                                        break;
                                                    }
                                                }
                                                else if (sf4ewrasdf4e.sdfer3wer[libIndex].sdf3423dsfgefs[j2].ID != null)
                                                {
                                                    isUpToDate = false;
                                                    break;
                                                }
                                            }
                                            if (!isUpToDate)
                                            {
                                                break;
                                            }
                                            // The selection must match too: the selected item's
                                            // Tag has to equal the library's y4543dsfs3432dfd,
                                            // otherwise the control is rebuilt, and the rebuild
                                            // selects that category.
                                            if (sfsf3werwerew[i].SelectedIndex >= 0 && (sfsf3werwerew[i].Items[sfsf3werwerew[i].SelectedIndex] as LeftTabItem).Tag != null)
                                            {
                                                if ((sfsf3werwerew[i].Items[sfsf3werwerew[i].SelectedIndex] as LeftTabItem).Tag.ToString() != sf4ewrasdf4e.sdfer3wer[libIndex].y4543dsfs3432dfd)
                                                {
                                                    isUpToDate = false;
                                                    break;
                                                }
                                            }
                                            // Only the first library with this ID is checked, and
                                            // the enclosing loop stops at the first matching
                                            // requested ID.
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        // reusedTabControlIDs keeps each ID once, so two controls with the same
                        // Tag count as a single reuse.
                        if (isUpToDate)
                        {
                            if (!reusedTabControlIDs.Contains(sfsf3werwerew[i].Tag.ToString()))
                            {
                                reusedTabControlIDs.Add(sfsf3werwerew[i].Tag.ToString());
                            }
                        }
                        else
                        {
                            // The pending flag is cleared first, so a UI update already queued for
                            // this control returns without building.
                            sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                            try
                            {
                                // Only an ID still mapped to a worker has a load to cancel; a
                                // finished load has already been unmapped by RunWorkerCompleted.
                                if (dsfsdf34123576456.ContainsKey(sfsf3werwerew[i].Tag.ToString()))
                                {
                                    if (!releasedTabControlIndexes.Contains(i))
                                    {
                                        releasedTabControlIndexes.Add(i);
                                    }
                                    // Cancelling undoes all of a load's bookkeeping: abort the
                                    // queued dispatcher operation, request worker cancellation,
                                    // drop the worker from
                                    // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs,
                                    // drop the ID from the loading set, return the worker index to
                                    // the free list and unmap the ID. The same steps recur in the
                                    // third candidate pass and, for a finished load, in
                                    // RunWorkerCompleted, so they must be changed together.
                                    int workerIndex = (int)dsfsdf34123576456[sfsf3werwerew[i].Tag.ToString()];
                                    if (DispacthOperationPairs.ContainsKey(sfsf3werwerew[i].Tag.ToString()))
                                    {
                                        (DispacthOperationPairs[sfsf3werwerew[i].Tag.ToString()] as System.Windows.Threading.DispatcherOperation).Abort();
                                        DispacthOperationPairs.Remove(sfsf3werwerew[i].Tag.ToString());
                                    }
                                    // CancelAsync only sets the worker's cancellation request and
                                    // the worker may still be busy afterwards, which is why the
                                    // start loop checks IsBusy before reusing an index from the
                                    // free list.
                                    fgxcvu6u5434[workerIndex].CancelAsync();
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(fgxcvu6u5434[workerIndex]))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(fgxcvu6u5434[workerIndex]);
                                    }
                                    if (dsfsdf34df5456sd.Contains(sfsf3werwerew[i].Tag.ToString()))
                                    {
                                        dsfsdf34df5456sd.Remove(sfsf3werwerew[i].Tag.ToString());
                                    }
                                    if (!dsfsd543r234.Contains(workerIndex))
                                    {
                                        dsfsd543r234.Add(workerIndex);
                                    }
                                    dsfsdf34123576456.Remove(sfsf3werwerew[i].Tag.ToString());
                                    if (sfsf3werwerew[i].Tag.ToString() == xfsdfbngrteer)
                                    {
                                        xfsdfbngrteer = null;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Untagged, the control becomes available to the first candidate pass
                            // below.
                            sfsf3werwerew[i].Tag = null;
                            sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                        }
                    }
                }
            }
            // Example: requests [A, B, C] with B reused give 3 - 1 = 2 controls to find. A
            // duplicate ID in the request counts twice here.
            tabControlsNeeded = Math.Max(0, ToBeLoadedLeftTabControlIDs.Count - reusedTabControlIDs.Count);//Max no. of LeftTabControl to be reloaded
            if (tabControlsNeeded == 0)//basically meanings that previous method would of covered all necessities
            {
                // When everything is reused, only dfd967856dfg is adjusted: if it carries the
                // selected control's ID but another tab is selected, the tab whose Tag equals
                // SelectedTopCatID is selected instead; with no such tab the selection stays as it
                // is.
                if (this.dfd967856dfg != null && this.dfd967856dfg.Tag != null && this.dfd967856dfg.Tag.ToString() == lftData.SelectedLeftTabControlID)
                {
                    LeftTabItem selectedItem = this.dfd967856dfg.SelectedItem as LeftTabItem;
                    if (selectedItem != null && selectedItem.Tag != null && selectedItem.Tag.ToString() != lftData.SelectedTopCatID)
                    {
                        for (int itemIndex = 0; itemIndex < this.dfd967856dfg.Items.Count; itemIndex++)
                        {
                            if ((selectedItem = this.dfd967856dfg.Items[itemIndex] as LeftTabItem).Tag != null && (selectedItem.Tag != null && selectedItem.Tag.ToString() == lftData.SelectedTopCatID))
                            {
                                this.dfd967856dfg.SelectedIndex = itemIndex;
                                break;
                            }
                        }
                    }
                }
                return;
            }
            // Candidates come from three passes, each stopping once tabControlsNeeded indexes are
            // collected: untagged controls (including those just freed), then controls holding an
            // unrequested ID with no load running, then controls still loading an unrequested ID.
            for (int freeIndex = 0; freeIndex < sfsf3werwerew.Count; freeIndex++)
            {
                //we already have found (tabControlsNeeded)no. of LeftTabControl| and tagged each of them with unique LeftTabControlID | these are already in use, now when we have to populate some other LibraryCategory we can't wait for the background process to complete it will be user waiting time, so we need to find (tabControlsNeeded)no. of other unused LeftTabControl, that's whats this loop for
                if (toBecheckedLeftTabControlIndex.Count >= tabControlsNeeded)
                {
                    break;
                }
                if (sfsf3werwerew[freeIndex].Tag == null && !toBecheckedLeftTabControlIndex.Contains(freeIndex))
                {
                    toBecheckedLeftTabControlIndex.Add(freeIndex);
                }
            }
            // Second pass: a control whose Tag is not requested and not in dsfsdf34df5456sd has no
            // load running, so it is taken with its old items and its pending flag cleared.
            for (int idleIndex = 0; idleIndex < sfsf3werwerew.Count; idleIndex++)
            {
                if (toBecheckedLeftTabControlIndex.Count >= tabControlsNeeded)
                {
                    break;
                }
                if (sfsf3werwerew[idleIndex].Tag != null)
                {
                    if (!ToBeLoadedLeftTabControlIDs.Contains(sfsf3werwerew[idleIndex].Tag.ToString()))
                    {
                        //IF THIS LeftTabControl is not getting reused, thats 100% for sure because "sfsf3werwerew[idleIndex].Tag" is not in "ToBeLoadedLeftTabControlIDs" collection  
                        if (!dsfsdf34df5456sd.Contains(sfsf3werwerew[idleIndex].Tag.ToString()))
                        {
                            sfsf3werwerew[idleIndex].IsWorkingOnBackgroundUI = false;
                            if (!toBecheckedLeftTabControlIndex.Contains(idleIndex))
                            {
                                toBecheckedLeftTabControlIndex.Add(idleIndex);
                            }
                        }
                    }
                }
            }
            // Third pass, reached only when the first two came up short: a control still loading
            // an unrequested ID is taken over and its running load cancelled with the same steps
            // as in the first pass.
            for (int loadingIndex = 0; loadingIndex < sfsf3werwerew.Count; loadingIndex++)
            {
                if (toBecheckedLeftTabControlIndex.Count >= tabControlsNeeded)
                {
                    break;
                }
                if (sfsf3werwerew[loadingIndex].Tag != null)
                {
                    if ((!ToBeLoadedLeftTabControlIDs.Contains(sfsf3werwerew[loadingIndex].Tag.ToString()) && dsfsdf34df5456sd.Contains(sfsf3werwerew[loadingIndex].Tag.ToString())))
                    {
                        sfsf3werwerew[loadingIndex].IsWorkingOnBackgroundUI = false;
                        if (!toBecheckedLeftTabControlIndex.Contains(loadingIndex))
                        {
                            toBecheckedLeftTabControlIndex.Add(loadingIndex);
                        }
                        try
                        {
                            if (dsfsdf34123576456.ContainsKey(sfsf3werwerew[loadingIndex].Tag.ToString()))
                            {
                                if (!releasedTabControlIndexes.Contains(loadingIndex))
                                {
                                    releasedTabControlIndexes.Add(loadingIndex);
                                }
                                int workerIndex = (int)dsfsdf34123576456[sfsf3werwerew[loadingIndex].Tag.ToString()];
                                if (DispacthOperationPairs.ContainsKey(sfsf3werwerew[loadingIndex].Tag.ToString()))
                                {
                                    (DispacthOperationPairs[sfsf3werwerew[loadingIndex].Tag.ToString()] as System.Windows.Threading.DispatcherOperation).Abort();
                                    DispacthOperationPairs.Remove(sfsf3werwerew[loadingIndex].Tag.ToString());
                                }
                                fgxcvu6u5434[workerIndex].CancelAsync();
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(fgxcvu6u5434[workerIndex]))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(fgxcvu6u5434[workerIndex]);
                                }
                                if (dsfsdf34df5456sd.Contains(sfsf3werwerew[loadingIndex].Tag.ToString()))
                                {
                                    dsfsdf34df5456sd.Remove(sfsf3werwerew[loadingIndex].Tag.ToString());
                                }
                                if (!dsfsd543r234.Contains(workerIndex))
                                {
                                    dsfsd543r234.Add(workerIndex);
                                }
                                dsfsdf34123576456.Remove(sfsf3werwerew[loadingIndex].Tag.ToString());
                                if (sfsf3werwerew[loadingIndex].Tag.ToString() == xfsdfbngrteer)
                                {
                                    xfsdfbngrteer = null;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Reused IDs need no load, so afterwards the list holds only IDs to start. List.Remove
            // drops only the first occurrence of a duplicate ID.
            for (int i = 0; i < reusedTabControlIDs.Count; i++)
            {
                if (ToBeLoadedLeftTabControlIDs.Contains(reusedTabControlIDs[i]))
                {
                    ToBeLoadedLeftTabControlIDs.Remove(reusedTabControlIDs[i]);
                }
            }
            // Nothing left to start, or no control to put it in: return without starting a worker.
            if (ToBeLoadedLeftTabControlIDs.Count == 0 || sfsf3werwerew.Count == 0 || toBecheckedLeftTabControlIndex.Count == 0)
            {
                return;
            }
            // Every released index ends up at the end of the list, including any that no pass
            // picked, so controls whose loads were just cancelled are handed out only after the
            // others.
            for (int i = 0; i < releasedTabControlIndexes.Count; i++)
            {
                if (toBecheckedLeftTabControlIndex.Contains(releasedTabControlIndexes[i]))
                {
                    toBecheckedLeftTabControlIndex.Remove(releasedTabControlIndexes[i]);
                }
            }
            if (releasedTabControlIndexes.Count > 0)
            {
                toBecheckedLeftTabControlIndex.AddRange(releasedTabControlIndexes);
            }
            // Refills the free list: every worker index not mapped to a loading ID is added to
            // dsfsd543r234 unless already there, so an unmapped worker is always offered to the
            // start loop.
            List<int> busyWorkerIndexes = new List<int>();
            foreach (int i in dsfsdf34123576456.Values)
            {
                if (!busyWorkerIndexes.Contains(i))
                {
                    busyWorkerIndexes.Add(i);
                }
            }
            for (int i = 0; i < fgxcvu6u5434.Count; i++)
            {
                if (!busyWorkerIndexes.Contains(i) && !dsfsd543r234.Contains(i))
                {
                    dsfsd543r234.Add(i);
                }
            }
            // The request's SelectedLibID is moved to the front, so it gets the first candidate
            // control and the first available worker.
            for (int i = 0; i < ToBeLoadedLeftTabControlIDs.Count; i++)
            {
                if (lftData != null && ToBeLoadedLeftTabControlIDs[i] != null && ToBeLoadedLeftTabControlIDs[i] == lftData.SelectedLibID)
                {
                    string selectedLibID = ToBeLoadedLeftTabControlIDs[i];
                    ToBeLoadedLeftTabControlIDs.RemoveAt(i);
                    ToBeLoadedLeftTabControlIDs.Insert(0, selectedLibID);
                    break;
                }
            }
            // A control still tagged with an ID about to be started is untagged and its pending
            // flag cleared, so after this step no control carries an ID the start loop is going to
            // assign.
            for (int j = 0; j < ToBeLoadedLeftTabControlIDs.Count; j++)
            {
                for (int i = 0; i < sfsf3werwerew.Count; i++)
                {
                    if (sfsf3werwerew[i].Tag != null && (sfsf3werwerew[i].Tag.ToString() == ToBeLoadedLeftTabControlIDs[j]))
                    {
                        sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                        sfsf3werwerew[i].Tag = null;
                    }
                }
            }
            // Index dfdsi7656 is moved to the end, so that control is the last one handed out.
            if (toBecheckedLeftTabControlIndex.Contains(this.dfdsi7656))
            {
                toBecheckedLeftTabControlIndex.Remove(this.dfdsi7656);
                toBecheckedLeftTabControlIndex.Add(this.dfdsi7656);
            }
            // Start loop: for each remaining ID not already loading, take a free idle worker or,
            // while the pool is below edrfr3w34 workers, create one; stop as soon as either
            // candidates or workers run out.
            int backgroundIndex = 0;
            BackgroundWorker currentUnusedBackgroundWorker = null;
            for (int i = 0; i < ToBeLoadedLeftTabControlIDs.Count; i++)
            {
                if (toBecheckedLeftTabControlIndex.Count == 0)
                {
                    break;
                }
                if (!dsfsdf34df5456sd.Contains(ToBeLoadedLeftTabControlIDs[i]) && toBecheckedLeftTabControlIndex.Count > 0)
                {
                    currentUnusedBackgroundWorker = null;
                    if (fgxcvu6u5434.Count > 0 && dsfsd543r234.Count > 0)
                    {
                        // The first free index whose worker exists and is not busy is removed from
                        // the free list and used; busy or out-of-range entries stay in the list.
                        for (int freeSlot = 0; freeSlot < dsfsd543r234.Count; freeSlot++)
                        {
                            backgroundIndex = dsfsd543r234[freeSlot];
                            if (backgroundIndex >= 0 && backgroundIndex < fgxcvu6u5434.Count && fgxcvu6u5434[backgroundIndex] != null && !fgxcvu6u5434[backgroundIndex].IsBusy)
                            {
                                currentUnusedBackgroundWorker = fgxcvu6u5434[backgroundIndex];
                                dsfsd543r234.RemoveAt(freeSlot);
                                break;
                            }
                        }
                    }
                    // A new worker gets both handlers and cancellation support; in this method the
                    // pool grows only here and only while it holds fewer than edrfr3w34 workers.
                    if (currentUnusedBackgroundWorker == null && fgxcvu6u5434.Count < edrfr3w34)
                    {
                        fgxcvu6u5434.Add(new BackgroundWorker());
                        backgroundIndex = fgxcvu6u5434.Count - 1;
                        fgxcvu6u5434[backgroundIndex].DoWork += LoadLeftTabControlUIBackgroundWorker_DoWork;
                        fgxcvu6u5434[backgroundIndex].RunWorkerCompleted += LoadLeftTabControlUIBackgroundWorker_RunWorkerCompleted;
                        fgxcvu6u5434[backgroundIndex].WorkerSupportsCancellation = true;
                        currentUnusedBackgroundWorker = fgxcvu6u5434[backgroundIndex];
                    }
                    if (currentUnusedBackgroundWorker == null)
                    {
                        break;
                    }
                    // Each started ID consumes the front candidate; the empty-list check at the
                    // top of the loop keeps index 0 in range.
                    int leftTabControlIndex = toBecheckedLeftTabControlIndex[0];//toBecheckedLeftTabControlIndex can never be 0 here
                    if (toBecheckedLeftTabControlIndex.Count > 0)
                    {
                        toBecheckedLeftTabControlIndex.RemoveAt(0);
                    }
                    // The first library whose dsfsfsdf equals the ID supplies the categories.
                    for (int j = 0; j < sf4ewrasdf4e.sdfer3wer.Count; j++)
                    {
                        if (sf4ewrasdf4e.sdfer3wer[j].dsfsfsdf == ToBeLoadedLeftTabControlIDs[i])
                        {
                            sf4ewrasdf4e.sdfer3wer[j].kjfgh34fgdhhgf();
                            // A library without categories needs no worker: its index goes back on
                            // the free list and the control is tagged and emptied directly, with
                            // no pending flag, so the next call finds it up to date (0 items for 0
                            // categories).
                            if (sf4ewrasdf4e.sdfer3wer[j].sdf3423dsfgefs.Count == 0)
                            {
                                if (!dsfsd543r234.Contains(backgroundIndex))
                                {
                                    dsfsd543r234.Add(backgroundIndex);
                                }
                                sfsf3werwerew[leftTabControlIndex].Tag = sf4ewrasdf4e.sdfer3wer[j].dsfsfsdf;
                                sfsf3werwerew[leftTabControlIndex].IsWorkingOnData = true;
                                sfsf3werwerew[leftTabControlIndex].Items.Clear();
                                sfsf3werwerew[leftTabControlIndex].IsWorkingOnData = false;
                                break;
                            }
                            try
                            {
                                if (currentUnusedBackgroundWorker != null && !currentUnusedBackgroundWorker.IsBusy)
                                {
                                    // The worker stays registered in
                                    // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs
                                    // while it runs; cancellation and RunWorkerCompleted remove
                                    // it.
                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(currentUnusedBackgroundWorker))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(currentUnusedBackgroundWorker);
                                    }
                                    LoadLeftTabControlUIBackGroundWorkerInputData inputData = new LoadLeftTabControlUIBackGroundWorkerInputData();
                                    if (!sf4ewrasdf4e.sdfer3wer[j].sdfsdfsd)
                                    {
                                        sf4ewrasdf4e.sdfer3wer[j].kjfgh34fgdhhgf();
                                    }
                                    inputData.LibID = sf4ewrasdf4e.sdfer3wer[j].dsfsfsdf;
                                    // Tag and pending flag are set before RunWorkerAsync, because
                                    // DoWork and UpDateLeftTabControlTabUI drop the work when the
                                    // flag is false or the Tag is null.
                                    sfsf3werwerew[leftTabControlIndex].Tag = sf4ewrasdf4e.sdfer3wer[j].dsfsfsdf;
                                    sfsf3werwerew[leftTabControlIndex].IsWorkingOnBackgroundUI = true;
                                    inputData.ToBeLoadedLeftTabControl = sfsf3werwerew[leftTabControlIndex];
                                    inputData.SelectedTopCatID = sf4ewrasdf4e.sdfer3wer[j].y4543dsfs3432dfd;
                                    inputData.IsSelectTopCat = lftData.IsSelectTopCat;
                                    // The category list is copied, so the worker and the UI update
                                    // read a snapshot that later changes to the library's list do
                                    // not affect.
                                    inputData.SimpleCats = new List<BookData.sdf3423dsfsd>(sf4ewrasdf4e.sdfer3wer[j].sdf3423dsfgefs);
                                    // IsSelected marks the load of the control the request
                                    // selected; it raises the UI update's dispatcher priority and
                                    // is required before the finished control is shown.
                                    if (sfsf3werwerew[leftTabControlIndex].Tag != null && lftData.SelectedLeftTabControlID != null && lftData.SelectedLeftTabControlID == sfsf3werwerew[leftTabControlIndex].Tag.ToString())
                                    {
                                        inputData.IsSelected = true;
                                    }
                                    currentUnusedBackgroundWorker.RunWorkerAsync(inputData);
                                    if (!dsfsdf34df5456sd.Contains(ToBeLoadedLeftTabControlIDs[i]))
                                    {
                                        dsfsdf34df5456sd.Add(ToBeLoadedLeftTabControlIDs[i]);
                                    }
                                    // The ID is recorded as loading and mapped to its worker only
                                    // after RunWorkerAsync returns; if that call throws, the empty
                                    // catch leaves neither entry.
                                    dsfsdf34123576456.Add(ToBeLoadedLeftTabControlIDs[i], backgroundIndex);
                                }
                            }
                            catch
                            {
                            }
                            // Leaves the library search only; the outer loop goes on to the next
                            // ID.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs when a worker finishes. e.Result is null when DoWork returned before storing its
        /// input (null input or null LibID), and then nothing is released here.
        /// </summary>
        private void LoadLeftTabControlUIBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadLeftTabControlUIBackGroundWorkerInputData topBookUiInputData = e.Result as LoadLeftTabControlUIBackGroundWorkerInputData;
            if (topBookUiInputData == null)
            {
                return;
            }
            string libID = topBookUiInputData.LibID;
            // A control untagged since the load started only has its pending flag cleared;
            // visibility and bookkeeping are left untouched on this path.
            if (topBookUiInputData.ToBeLoadedLeftTabControl == null || topBookUiInputData.ToBeLoadedLeftTabControl.Tag == null)
            {
                if (topBookUiInputData.ToBeLoadedLeftTabControl.Tag == null)
                {
                    topBookUiInputData.ToBeLoadedLeftTabControl.IsWorkingOnBackgroundUI = false;
                }
                return;
            }
            // The control's current Tag is looked up, which can differ from LibID once a later
            // request has reassigned the control.
            bool libraryExists = false;
            if (sf4ewrasdf4e != null)
            {
                for (int i = 0; i < sf4ewrasdf4e.sdfer3wer.Count; i++)
                {
                    if (sf4ewrasdf4e.sdfer3wer[i].dsfsfsdf == topBookUiInputData.ToBeLoadedLeftTabControl.Tag.ToString())
                    {
                        libraryExists = true;
                        break;
                    }
                }
            }
            // A control whose library is gone is untagged, so the loader treats it as free on its
            // next call.
            if (libraryExists == false)
            {
                topBookUiInputData.ToBeLoadedLeftTabControl.Tag = null;
                topBookUiInputData.ToBeLoadedLeftTabControl.IsWorkingOnData = false;
            }
            // Shown only when the library still exists, the control still carries this load's
            // LibID, the load was marked selected and that ID is still the latest request's
            // selection; every other case hides it at z-index 1. Example: a selected load for A
            // finishing after a newer request selected B is hidden.
            if ((libraryExists == true) && topBookUiInputData.ToBeLoadedLeftTabControl.Tag != null && topBookUiInputData.IsSelected && topBookUiInputData.LibID == topBookUiInputData.ToBeLoadedLeftTabControl.Tag.ToString() && dsfdrw45w3rewre == topBookUiInputData.ToBeLoadedLeftTabControl.Tag.ToString())
            {
                System.Windows.Controls.Panel.SetZIndex(topBookUiInputData.ToBeLoadedLeftTabControl, 9999);
                topBookUiInputData.ToBeLoadedLeftTabControl.Visibility = Visibility.Visible;
                topBookUiInputData.ToBeLoadedLeftTabControl.IsHitTestVisible = true;

            }
            else
            {
                System.Windows.Controls.Panel.SetZIndex(topBookUiInputData.ToBeLoadedLeftTabControl, 1);
                topBookUiInputData.ToBeLoadedLeftTabControl.Visibility = Visibility.Hidden;
                topBookUiInputData.ToBeLoadedLeftTabControl.IsHitTestVisible = false;
            }
            // Bookkeeping is released by the load's LibID: it leaves the loading set, its worker
            // index returns to the free list and is unmapped, and the worker leaves the
            // sdfaji34ijdsfs list, matching the cancel steps in the loader.
            if (libID != null)
            {
                if (dsfsdf34df5456sd.Contains(libID))
                {
                    dsfsdf34df5456sd.Remove(libID);
                }
                try
                {
                    if (dsfsdf34123576456.ContainsKey(libID))
                    {
                        int bkindex = (int)dsfsdf34123576456[libID];
                        if (!dsfsd543r234.Contains(bkindex))
                        {
                            dsfsd543r234.Add(bkindex);
                        }
                        dsfsdf34123576456.Remove(libID);
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(fgxcvu6u5434[bkindex]))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(fgxcvu6u5434[bkindex]);
                        }
                    }
                    // The dispatcher-operation entry is dropped only once that operation has
                    // completed; one still queued stays in DispacthOperationPairs.
                    if (DispacthOperationPairs.ContainsKey(libID) && (DispacthOperationPairs[libID] as
                        System.Windows.Threading.DispatcherOperation).Status == System.Windows.Threading.DispatcherOperationStatus.Completed)
                    {
                        DispacthOperationPairs.Remove(libID);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread and builds nothing itself: it hands the input back as e.Result
        /// and queues UpDateLeftTabControlTabUI on the control's dispatcher, because the tab items
        /// are WPF objects tied to that thread.
        /// </summary>
        private void LoadLeftTabControlUIBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadLeftTabControlUIBackGroundWorkerInputData inputData = e.Argument as LoadLeftTabControlUIBackGroundWorkerInputData;
            if (inputData == null || inputData.LibID == null)
            {
                return;
            }
            // Stored before the control checks, so RunWorkerCompleted receives the input and frees
            // the worker even when no UI update gets queued.
            e.Result = inputData;
            LeftTabControl tabControl = inputData.ToBeLoadedLeftTabControl;
            if (tabControl == null)
            {
                return;
            }
            // A load cancelled through the pending flag before the worker ran queues no UI update.
            if (tabControl.IsWorkingOnBackgroundUI == false)
            {
                return;
            }
            System.Windows.Threading.Dispatcher dispatcher = tabControl.Dispatcher;
            if (dispatcher != null)
            {
                // The selected control's update is queued at Send, the highest dispatcher
                // priority, so it runs ahead of other queued work; other controls use Normal.
                if (inputData.IsSelected)
                {
                    dispatcher.BeginInvoke(new UpdateLeftTabControlProgressDelegate(this.UpDateLeftTabControlTabUI), System.Windows.Threading.DispatcherPriority.Send, inputData);
                }
                else
                {
                    dispatcher.BeginInvoke(new UpdateLeftTabControlProgressDelegate(this.UpDateLeftTabControlTabUI), System.Windows.Threading.DispatcherPriority.Normal, inputData);
                }
            }
        }
        /// <summary>
        /// Runs on the control's dispatcher and rebuilds its tabs from inputData.SimpleCats. Every
        /// exit path that has a control clears IsWorkingOnData and IsWorkingOnBackgroundUI; the
        /// cancelled, null-Tag and missing-library paths also untag it so the loader treats it as
        /// free.
        /// </summary>
        public void UpDateLeftTabControlTabUI(LoadLeftTabControlUIBackGroundWorkerInputData TopbkData)
        {
            LoadLeftTabControlUIBackGroundWorkerInputData inputData = TopbkData;
            if (inputData == null || inputData.LibID == null)
            {
                var tabControl = inputData != null ? inputData.ToBeLoadedLeftTabControl : null;
                if (tabControl != null)
                {
                    tabControl.IsWorkingOnData = false;
                    tabControl.IsWorkingOnBackgroundUI = false;
                }
                return;
            }
            List<BookData.sdf3423dsfsd> cats = inputData.SimpleCats;
            LeftTabControl tcrDocTab = inputData.ToBeLoadedLeftTabControl;
            // A cleared pending flag means the loader cancelled this control after the update was
            // queued, so the update is dropped.
            if (tcrDocTab == null || tcrDocTab.Tag == null || !tcrDocTab.IsWorkingOnBackgroundUI)
            {
                if (tcrDocTab != null)
                {
                    tcrDocTab.IsWorkingOnData = false;
                    tcrDocTab.IsWorkingOnBackgroundUI = false;
                    tcrDocTab.Tag = null;
                }
                return;
            }
            // As in RunWorkerCompleted, the control's current Tag is looked up in sf4ewrasdf4e; if
            // the library is gone, the control is untagged and hidden instead of built.
            bool libraryExists = false;
            if (sf4ewrasdf4e != null && tcrDocTab.Tag != null)
            {
                for (int i = 0; i < sf4ewrasdf4e.sdfer3wer.Count; i++)
                {
                    if (sf4ewrasdf4e.sdfer3wer[i].dsfsfsdf == tcrDocTab.Tag.ToString())
                    {
                        libraryExists = true;
                        break;
                    }
                }
            }
            if (libraryExists == false && tcrDocTab != null)
            {
                // remove tcrDocTab 
                tcrDocTab.Tag = null;
                tcrDocTab.IsWorkingOnData = false;
                tcrDocTab.IsWorkingOnBackgroundUI = false;
                System.Windows.Controls.Panel.SetZIndex(tcrDocTab, 1);
                tcrDocTab.Visibility = Visibility.Hidden;
                tcrDocTab.IsHitTestVisible = false;
                return;
            }
            // Same visibility rule as RunWorkerCompleted without the LibID check: shown at z-index
            // 9999 only for a selected load whose Tag is the latest request's selection.
            if (tcrDocTab.Tag != null && inputData.IsSelected && dsfdrw45w3rewre == tcrDocTab.Tag.ToString())
            {
                System.Windows.Controls.Panel.SetZIndex(tcrDocTab, 9999);
                tcrDocTab.Visibility = Visibility.Visible;
                tcrDocTab.IsHitTestVisible = true;
            }
            else
            {
                System.Windows.Controls.Panel.SetZIndex(tcrDocTab, 1);
                tcrDocTab.Visibility = Visibility.Hidden;
                tcrDocTab.IsHitTestVisible = false;
            }
            // IsWorkingOnData stays true for the whole rebuild and is cleared again at every exit
            // below.
            tcrDocTab.IsWorkingOnData = true;
            tcrDocTab.Items.Clear();
            for (int i = 0; i < cats.Count; i++)
            {
                // The whole rebuild runs in one dispatcher call; the flag is checked before each
                // item, and a cleared flag stops the loop, keeping the items added so far.
                if (!tcrDocTab.IsWorkingOnBackgroundUI)
                {
                    tcrDocTab.IsWorkingOnBackgroundUI = false;
                    tcrDocTab.IsWorkingOnData = false;

                    return;
                }
                LeftTabItem tabItem = new LeftTabItem();
                tabItem.TabItemTextBlock = new TextBlock();
                tabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
                tabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                tabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
                tabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
                tabItem.TabItemTextBlock.FontSize = 10.3;
                // A new brush is parsed from the hex string and frozen for each item, but it is
                // applied only to an item matching SelectedTopCatID.
                BrushConverter brushConverter = new BrushConverter();
                System.Windows.Media.SolidColorBrush selectedBrush = (System.Windows.Media.SolidColorBrush)brushConverter.ConvertFromString("#F6F6F6");
                selectedBrush.Freeze();
                tabItem.TabItemTextBlock.Text = cats[i].Name;
                tabItem.Header = tabItem.TabItemTextBlock;
                // The Tag and the text set here are what the loader's up-to-date check compares
                // with the library's category ID and name.
                tabItem.Tag = cats[i].ID;
                if (tabItem.Tag != null)
                {
                    tabItem.TabItemTextBlock.Name = tabItem.Tag.ToString();
                }
                tcrDocTab.Items.Add(tabItem);

                // The matching category becomes the selected tab and, when the control has a
                // virtualizing tab panel, is brought into view; with several matches the last one
                // stays selected.
                if (inputData.SelectedTopCatID == cats[i].ID)
                {
                    tabItem.TabItemTextBlock.Foreground = selectedBrush;
                    tcrDocTab.SelectedItem = tabItem;
                    var tabPanel = SyleVia.Tab.Left.LeftTabControl.FindVirtualizingTabPanel(tcrDocTab);
                    if (tabPanel != null)
                    {
                        tabPanel.MakeVisible(tabItem, System.Windows.Rect.Empty);
                    }
                }
            }
            // Both flags are lowered only after the last item, so from then on the loader's checks
            // see the control as finished rather than pending.
            tcrDocTab.IsWorkingOnData = false;
            tcrDocTab.IsWorkingOnBackgroundUI = false;
        }
    }
}
