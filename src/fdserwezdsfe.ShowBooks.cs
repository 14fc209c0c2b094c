/*
 * Assigns requested books to a pool of reusable book controls in sfsdrfsdfrerewr and starts
 * background loading for the ones that are not already displayed. The single method reads the
 * request and finds which requested IDs some control already shows. It then frees enough controls
 * by releasing flagged books, evicting controls that hold unrequested books and cancelling their
 * in-flight loads. Finally it pairs each remaining book ID with a free control and with an idle or
 * newly created BackgroundWorker. Shared state links these steps: dsfsd45663454534 maps a book ID
 * to the index of its worker, sdfsaf3r234 holds IDs that have been handed to a worker, dsfsdf45345
 * lists reusable worker indexes, and DispacthOperationPairs holds a dispatcher operation per book
 * ID. Both cancellation paths update all of these together, so a later call sees consistent
 * ownership.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using SyleVia.BookData;
using System.Windows;
using System.Windows.Media.Effects;
using System.ComponentModel;
using System.Windows.Threading;
using System.Xml.Linq;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Handles one load request. A null BkData, or one without ToBeLoadedBookControlIDs, only
        /// resets state and returns. Otherwise each entry of ToBeLoadedBookControlIDs is read as a
        /// four-element path, and that path is matched level by level against
        /// sf4ewrasdf4e.sdfer3wer. IsPreLoadingOne switches off releasing, hiding, selection flags
        /// and the immediate clearing of evicted controls. A preload therefore claims controls
        /// without resetting them; they are reset only when a book is assigned to them in the final
        /// loop.
        /// </summary>
        public void dfsgwdsf45324234(LoadBookControlInputData BkData)
        {
            // With no request, the left toolbar falls back to the selector tool. The tool setting
            // and the button check are both set so that they agree.
            if (BkData == null)
            {
                SyleVia.Interface.LeftToolBar.ActiveTool = SyleVia.Zoom.ToolType.Selector;
                (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
            }
            // rt45674562 is cleared on every call and set again below only when the request names
            // a selected book.
            rt45674562 = null;
            // When BkData is null, the first operand is true and the ||
            // short-circuits, so BkData is never dereferenced.
            if (BkData == null || BkData.ToBeLoadedBookControlIDs == null)
            {
                // A request with no book list acts as a clear. fgdf8567546 is forgotten, and
                // dsfwsdrfr3432, if present, gets its three calls before the early return, so none
                // of the slot bookkeeping below runs.
                fgdf8567546 = null;
                if (dsfwsdrfr3432 != null)
                {
                    dsfwsdrfr3432.rewrwe();
                    dsfwsdrfr3432.erwerwerewrwe();
                    dsfwsdrfr3432.reowooswelwser();
                }
                return;
            }
            // This step runs only outside a preload, and only when dsfwsdrfr3432 is visible,
            // enabled and holds a book with gfhgf5645654fghgf set. Its df45324654rdfgddfgd record
            // is then brought in line with that book before any slots are reassigned, and ctime is
            // stamped with the current tick count in both branches.
            if (dsfwsdrfr3432 != null && dsfwsdrfr3432.IsVisible && dsfwsdrfr3432.IsEnabled && dsfwsdrfr3432.ew4r324dsfsd != null && dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null && !BkData.IsPreLoadingOne)
            {
                // Same book: PageNum and updatestatus change only when the page actually differs,
                // so an unchanged page keeps its current status.
                if (dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d == dsfwsdrfr3432.df45324654rdfgddfgd.BookID)
                {
                    DateTime now = DateTime.Now;
                    dsfwsdrfr3432.df45324654rdfgddfgd.ctime = now.Ticks;
                    if (dsfwsdrfr3432.df45324654rdfgddfgd.PageNum != dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg)
                    {
                        dsfwsdrfr3432.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                        dsfwsdrfr3432.df45324654rdfgddfgd.PageNum = dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                else
                {
                    // Different book: BookID, status and page are all overwritten from the
                    // attached book, and updatestatus returns to None before PageNum is set.
                    DateTime now = DateTime.Now;
                    dsfwsdrfr3432.df45324654rdfgddfgd.ctime = now.Ticks;
                    dsfwsdrfr3432.df45324654rdfgddfgd.BookID = dsfwsdrfr3432.ew4r324dsfsd.dsf3r3d;
                    dsfwsdrfr3432.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                    dsfwsdrfr3432.df45324654rdfgddfgd.PageNum = dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }
            if (BkData.SelectedBookID != null)
            {
                rt45674562 = BkData.SelectedBookID;
            }
            // freeIndexes collects the control indexes that will receive books. Its order decides
            // placement, because the final loop always takes the first free index for the next
            // remaining ID.
            List<int> freeIndexes = new List<int>();
            List<string> bookIDs = null;
            if (BkData.ToBeLoadedBookControlIDs != null)
            {
                // Element 3 of each entry is the ID compared with control Tags. Null entries, and
                // entries with a null element 3, are skipped. Duplicates are kept, so a repeated
                // ID counts twice toward missingCount.
                List<string> requestedIDs = new List<string>();
                for (int i = 0; i < BkData.ToBeLoadedBookControlIDs.Count; i++)
                {
                    if (BkData.ToBeLoadedBookControlIDs[i] != null && BkData.ToBeLoadedBookControlIDs[i][3] != null)
                    {
                        requestedIDs.Add(BkData.ToBeLoadedBookControlIDs[i][3]);
                    }
                }
                // bookIDs stays null when no usable ID was found, and the next check turns that
                // into an early return.
                if (requestedIDs.Count > 0)
                {
                    bookIDs = new List<string>(requestedIDs);
                }
            }
            // Nothing to place, or no controls to place it in.
            if (bookIDs == null || bookIDs.Count == 0 || sfsdrfsdfrerewr.Count == 0)
            {
                return;
            }
            // shownBookIDs lists IDs that some control already displays, each listed once.
            // cancelledIndexes collects controls whose in-flight load was cancelled; near the end
            // they are moved to the back of freeIndexes.
            List<string> shownBookIDs = new List<string>();
            List<int> cancelledIndexes = new List<int>();
            // First pass. A control with a null Tag is free. A control tagged with a requested ID,
            // whose book is present and not flagged gfhfg54645fghfg, counts as shown only when its
            // current igosooerweoowg entry (at index slsooejgoemg) carries a TagInfo for that same
            // book. A control tagged with a requested ID that fails that check is neither free nor
            // shown.
            for (int j = 0; j < sfsdrfsdfrerewr.Count; j++)
            {
                if (sfsdrfsdfrerewr[j].Tag == null)
                {
                    freeIndexes.Add(j);
                }
                else if (bookIDs.Contains(sfsdrfsdfrerewr[j].Tag.ToString()) && sfsdrfsdfrerewr[j].ew4r324dsfsd != null && !sfsdrfsdfrerewr[j].ew4r324dsfsd.gfhfg54645fghfg)
                {
                    if (!shownBookIDs.Contains(sfsdrfsdfrerewr[j].Tag.ToString()) && sfsdrfsdfrerewr[j].igosooerweoowg != null && sfsdrfsdfrerewr[j].igosooerweoowg.Count > 0 && sfsdrfsdfrerewr[j].igosooerweoowg[sfsdrfsdfrerewr[j].slsooejgoemg].Tag != null)
                    {
                        Controls.TagInfo tagInfo = sfsdrfsdfrerewr[j].igosooerweoowg[sfsdrfsdfrerewr[j].slsooejgoemg].Tag as Controls.TagInfo;
                        if (tagInfo != null && tagInfo.BookID == sfsdrfsdfrerewr[j].ew4r324dsfsd.dsf3r3d)
                        {
                            shownBookIDs.Add(sfsdrfsdfrerewr[j].Tag.ToString());
                        }
                    }
                    // Outside a preload, dfgd43vcbv65435fg34 is set true where the Tag equals
                    // SelectedBookID and false on the other controls that passed the check above.
                    if (!BkData.IsPreLoadingOne)
                    {
                        if (BkData.SelectedBookID != null && BkData.SelectedBookID == sfsdrfsdfrerewr[j].Tag.ToString())
                        {
                            sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                        }
                        else
                        {
                            sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                        }
                    }
                }
            }
            // Example: bookIDs A, B, C with A already shown gives 3 - 1 = 2 controls needed.
            // shownBookIDs holds distinct members of bookIDs, so the difference cannot go below
            // zero here.
            int missingCount = Math.Max(0, bookIDs.Count - shownBookIDs.Count);
            if (missingCount == 0)
            {
                // When everything is already shown, a request for a single book with a nonzero
                // TobePreLoadPageNum still sends the control tagged with that book to that page,
                // as a Big image with no direction. The method then returns without touching any
                // slots.
                if (BkData.TobePreLoadPageNum != 0 && BkData.ToBeLoadedBookControlIDs != null && BkData.ToBeLoadedBookControlIDs.Count == 1)
                {
                    string firstBookID = null;
                    if (BkData.ToBeLoadedBookControlIDs[0] != null && BkData.ToBeLoadedBookControlIDs[0][3] != null)
                    {
                        firstBookID = BkData.ToBeLoadedBookControlIDs[0][3];
                        if (firstBookID != null)
                        {
                            for (int k = 0; k < sfsdrfsdfrerewr.Count; k++)
                            {
                                if (sfsdrfsdfrerewr[k].Tag != null && sfsdrfsdfrerewr[k].Tag.ToString() == firstBookID)
                                {
                                    sfsdrfsdfrerewr[k].pdjoeworewodsjwig(BkData.TobePreLoadPageNum, Controls.ImageType.Big, Controls.Direction.None);
                                    break;
                                }
                            }
                        }
                    }
                }
                return;
            }
            // releasedIndexes gathers controls whose book is flagged gfhfg54645fghfg. Outside a
            // preload these controls lose their book, have any running load cancelled, and join
            // freeIndexes later.
            List<int> releasedIndexes = new List<int>();
            for (int l = 0; l < sfsdrfsdfrerewr.Count; l++)
            {
                if (!BkData.IsPreLoadingOne && sfsdrfsdfrerewr[l].ew4r324dsfsd != null && sfsdrfsdfrerewr[l].ew4r324dsfsd.gfhfg54645fghfg)
                {
                    sfsdrfsdfrerewr[l].sdfs3432dfgsdfsfd32sfds = false;
                    if (!releasedIndexes.Contains(l))
                    {
                        releasedIndexes.Add(l);
                    }
                    if (sfsdrfsdfrerewr[l].ew4r324dsfsd != null)
                    {
                        sfsdrfsdfrerewr[l].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                        sfsdrfsdfrerewr[l].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                        // The same teardown appears in several places: the two flags are cleared,
                        // jkdfppo3por3kjldfksdf00342jdf00203 is called on the book, then the book
                        // is detached and SuperFineImageList and ContextMenu are cleared. The
                        // book's method has to run before the reference is set to null.
                        sfsdrfsdfrerewr[l].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                        sfsdrfsdfrerewr[l].ew4r324dsfsd = null;
                        sfsdrfsdfrerewr[l].SuperFineImageList.Clear();
                        sfsdrfsdfrerewr[l].ContextMenu = null;
                    }
                    // Cancelling a load aborts and forgets the pending DispatcherOperation and
                    // asks the worker to cancel. It then drops the worker from sdfaji34ijdsfs,
                    // removes the book from sdfsaf3r234, returns the worker index to dsfsdf45345,
                    // and finally removes the book's entry from dsfsd45663454534. Any exception is
                    // swallowed, so the Tag below is still cleared.
                    try
                    {
                        if (dsfsd45663454534.ContainsKey(sfsdrfsdfrerewr[l].Tag.ToString()))
                        {
                            if (!cancelledIndexes.Contains(l))
                            {
                                cancelledIndexes.Add(l);
                            }
                            int workerIdx = (int)dsfsd45663454534[sfsdrfsdfrerewr[l].Tag.ToString()];
                            if (SyleVia.fdserwezdsfe.DispacthOperationPairs.ContainsKey(sfsdrfsdfrerewr[l].Tag.ToString()))
                            {
                                (DispacthOperationPairs[sfsdrfsdfrerewr[l].Tag.ToString()] as DispatcherOperation).Abort();
                                DispacthOperationPairs.Remove(sfsdrfsdfrerewr[l].Tag.ToString());
                            }
                            // CancelAsync only requests cancellation, so the worker may still be
                            // running when its index goes back to dsfsdf45345. That is why the
                            // reuse step below checks IsBusy before taking a worker.
                            sadas3434543[workerIdx].CancelAsync();
                            if (SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sadas3434543[workerIdx]))
                            {
                                SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sadas3434543[workerIdx]);
                            }
                            if (sdfsaf3r234.Contains(sfsdrfsdfrerewr[l].Tag.ToString()))
                            {
                                sdfsaf3r234.Remove(sfsdrfsdfrerewr[l].Tag.ToString());
                            }
                            if (!dsfsdf45345.Contains(workerIdx))
                            {
                                dsfsdf45345.Add(workerIdx);
                            }
                            dsfsd45663454534.Remove(sfsdrfsdfrerewr[l].Tag.ToString());
                        }
                    }
                    catch
                    {
                    }
                    sfsdrfsdfrerewr[l].sdfs3432dfgsdfsfd32sfds = false;
                    sfsdrfsdfrerewr[l].Tag = null;
                }
                // A preload leaves visibility alone.
                if (BkData.IsPreLoadingOne)
                {
                    continue;
                }
                // Outside a preload, every control that holds no requested book is collapsed and
                // set to z-index 1. Controls that hold requested books keep their current
                // visibility.
                if (sfsdrfsdfrerewr[l].Tag == null || !bookIDs.Contains(sfsdrfsdfrerewr[l].Tag.ToString()))
                {
                    sfsdrfsdfrerewr[l].Visibility = Visibility.Collapsed;
                    Panel.SetZIndex(sfsdrfsdfrerewr[l], 1);
                }
            }
            // candidateIndexes are eviction candidates, tried in list order. First come all
            // controls whose book's ghfghfg545 differs from SelectedSubCatID; then, depending on
            // the keying direction, controls that match other tabs.
            List<int> candidateIndexes = new List<int>();
            for (int m = 0; m < sfsdrfsdfrerewr.Count; m++)
            {
                if (sfsdrfsdfrerewr[m].ew4r324dsfsd != null && sfsdrfsdfrerewr[m].ew4r324dsfsd.ghfghfg545 != BkData.SelectedSubCatID)
                {
                    candidateIndexes.Add(m);
                }
            }
            // A missing dsfssdf34r23423, or Direction.None, adds no tab-based candidates.
            Controls.Direction direction = Controls.Direction.None;
            if (dsfssdf34r23423 != null && bookIDs.Count > 0)
            {
                direction = dsfssdf34r23423.KeyingDirection;
                if (direction == Controls.Direction.IncreasePageNum)
                {
                    // Tabs are walked from first to last, skipping the selected tab and untagged
                    // tabs. Each tab adds at most the first control carrying its Tag.
                    for (int tabIndex = 0; tabIndex < dsfssdf34r23423.Items.Count; tabIndex++)
                    {
                        if (tabIndex != dsfssdf34r23423.SelectedIndex && (dsfssdf34r23423.Items[tabIndex] as SyleVia.Tab.Right.RightTabItem).Tag != null)
                        {
                            for (int controlIndex = 0; controlIndex < sfsdrfsdfrerewr.Count; controlIndex++)
                            {
                                if (sfsdrfsdfrerewr[controlIndex].Tag != null && sfsdrfsdfrerewr[controlIndex].Tag.ToString() == (dsfssdf34r23423.Items[tabIndex] as SyleVia.Tab.Right.RightTabItem).Tag.ToString())
                                {
                                    // !(Tag != fgdf8567546) means the Tag equals fgdf8567546. Such
                                    // a control, or one already listed, ends the inner search
                                    // without being added.
                                    if (!(sfsdrfsdfrerewr[controlIndex].Tag.ToString() != fgdf8567546) || candidateIndexes.Contains(controlIndex))
                                    {
                                        break;
                                    }
                                    candidateIndexes.Add(controlIndex);
                                    break;
                                }
                            }
                        }
                        // Scanning stops once the list reaches missingCount, capped at 5. The
                        // count includes the sub category candidates added above: with
                        // missingCount 2 and two such candidates already listed, the loop stops
                        // after the first tab.
                        if (candidateIndexes.Count >= Math.Min(missingCount, 5))
                        {
                            break;
                        }
                    }
                }
                else if (direction == Controls.Direction.DecreasePageNum)
                {
                    // Same as the loop above, but walking tabs from last to first, so later tabs
                    // are listed first.
                    for (int tabIndex = dsfssdf34r23423.Items.Count - 1; tabIndex >= 0; tabIndex--)
                    {
                        if (tabIndex != dsfssdf34r23423.SelectedIndex && (dsfssdf34r23423.Items[tabIndex] as SyleVia.Tab.Right.RightTabItem).Tag != null)
                        {
                            for (int controlIndex = 0; controlIndex < sfsdrfsdfrerewr.Count; controlIndex++)
                            {
                                if (sfsdrfsdfrerewr[controlIndex].Tag != null && sfsdrfsdfrerewr[controlIndex].Tag.ToString() == (dsfssdf34r23423.Items[tabIndex] as SyleVia.Tab.Right.RightTabItem).Tag.ToString())
                                {
                                    if (!(sfsdrfsdfrerewr[controlIndex].Tag.ToString() != fgdf8567546) || candidateIndexes.Contains(controlIndex))
                                    {
                                        break;
                                    }
                                    candidateIndexes.Add(controlIndex);
                                    break;
                                }
                            }
                        }
                        if (candidateIndexes.Count >= Math.Min(missingCount, 5))
                        {
                            break;
                        }
                    }
                }
            }
            // First eviction step. A candidate is taken only when its book is not requested, is
            // not in sdfsaf3r234 and is not mapped in dsfsd45663454534, so controls with a load in
            // flight are left for the next step. The step stops as soon as freeIndexes reaches
            // missingCount.
            for (int c = 0; c < candidateIndexes.Count; c++)
            {
                if (freeIndexes.Count >= missingCount)
                {
                    break;
                }
                int candidate = candidateIndexes[c];
                if (freeIndexes.Count < missingCount && sfsdrfsdfrerewr[candidate].Tag != null && !bookIDs.Contains(sfsdrfsdfrerewr[candidate].Tag.ToString()) && !sdfsaf3r234.Contains(sfsdrfsdfrerewr[candidate].Tag.ToString()) && !dsfsd45663454534.ContainsKey(sfsdrfsdfrerewr[candidate].Tag.ToString()) && !freeIndexes.Contains(candidate))
                {
                    // During a preload, the index in sdfsadrf4rwe is never claimed here and
                    // nothing is cleared. The control keeps its Tag until the final loop assigns
                    // it a book.
                    if (BkData.IsPreLoadingOne)
                    {
                        if (candidate != sdfsadrf4rwe)
                        {
                            freeIndexes.Add(candidate);
                        }
                    }
                    else if (!BkData.IsPreLoadingOne)
                    {
                        freeIndexes.Add(candidate);
                    }
                    if (!BkData.IsPreLoadingOne)
                    {
                        sfsdrfsdfrerewr[candidate].sdfs3432dfgsdfsfd32sfds = false;
                        if (sfsdrfsdfrerewr[candidate].ew4r324dsfsd != null)
                        {
                            sfsdrfsdfrerewr[candidate].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                            sfsdrfsdfrerewr[candidate].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                            sfsdrfsdfrerewr[candidate].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                            sfsdrfsdfrerewr[candidate].ew4r324dsfsd = null;
                            sfsdrfsdfrerewr[candidate].SuperFineImageList.Clear();
                            sfsdrfsdfrerewr[candidate].ContextMenu = null;
                        }
                        sfsdrfsdfrerewr[candidate].sdfs3432dfgsdfsfd32sfds = false;
                        sfsdrfsdfrerewr[candidate].Tag = null;
                    }
                }
            }
            // Second eviction step, run only if still short. Controls that hold an unrequested
            // book found in sdfsaf3r234 are claimed, and outside a preload their load is cancelled
            // with the same bookkeeping as in the release step.
            if (freeIndexes.Count < missingCount)
            {
                for (int controlIndex = 0; controlIndex < sfsdrfsdfrerewr.Count; controlIndex++)
                {
                    if (freeIndexes.Count == missingCount)
                    {
                        break;
                    }
                    if (freeIndexes.Count < missingCount && sfsdrfsdfrerewr[controlIndex].Tag != null && !bookIDs.Contains(sfsdrfsdfrerewr[controlIndex].Tag.ToString()) && sfsdrfsdfrerewr[controlIndex].Tag != null && sdfsaf3r234.Count > 0 && sdfsaf3r234.Contains(sfsdrfsdfrerewr[controlIndex].Tag.ToString()) && !freeIndexes.Contains(controlIndex))
                    {
                        if (BkData.IsPreLoadingOne)
                        {
                            if (controlIndex != sdfsadrf4rwe)
                            {
                                freeIndexes.Add(controlIndex);
                            }
                        }
                        else if (!BkData.IsPreLoadingOne)
                        {
                            freeIndexes.Add(controlIndex);
                        }
                        // In a preload, only the entry in cancelledIndexes is recorded, which
                        // affects ordering alone; the teardown and cancellation below are skipped.
                        if (BkData.IsPreLoadingOne && controlIndex != sdfsadrf4rwe && !cancelledIndexes.Contains(controlIndex))
                        {
                            cancelledIndexes.Add(controlIndex);
                        }
                        else if (!BkData.IsPreLoadingOne && !cancelledIndexes.Contains(controlIndex))
                        {
                            cancelledIndexes.Add(controlIndex);
                        }
                        if (!BkData.IsPreLoadingOne)
                        {
                            sfsdrfsdfrerewr[controlIndex].sdfs3432dfgsdfsfd32sfds = false;
                            if (sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd != null)
                            {
                                sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                                sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                                sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd = null;
                                sfsdrfsdfrerewr[controlIndex].SuperFineImageList.Clear();
                                sfsdrfsdfrerewr[controlIndex].ContextMenu = null;
                            }
                            try
                            {
                                if (dsfsd45663454534.ContainsKey(sfsdrfsdfrerewr[controlIndex].Tag.ToString()))
                                {
                                    int workerIdx = (int)dsfsd45663454534[sfsdrfsdfrerewr[controlIndex].Tag.ToString()];
                                    if (SyleVia.fdserwezdsfe.DispacthOperationPairs.ContainsKey(sfsdrfsdfrerewr[controlIndex].Tag.ToString()))
                                    {
                                        (DispacthOperationPairs[sfsdrfsdfrerewr[controlIndex].Tag.ToString()] as DispatcherOperation).Abort();
                                        DispacthOperationPairs.Remove(sfsdrfsdfrerewr[controlIndex].Tag.ToString());
                                    }
                                    sadas3434543[workerIdx].CancelAsync();
                                    if (SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sadas3434543[workerIdx]))
                                    {
                                        SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sadas3434543[workerIdx]);
                                    }
                                    if (sdfsaf3r234.Contains(sfsdrfsdfrerewr[controlIndex].Tag.ToString()))
                                    {
                                        sdfsaf3r234.Remove(sfsdrfsdfrerewr[controlIndex].Tag.ToString());
                                    }
                                    if (!dsfsdf45345.Contains(workerIdx))
                                    {
                                        dsfsdf45345.Add(workerIdx);
                                    }
                                    dsfsd45663454534.Remove(sfsdrfsdfrerewr[controlIndex].Tag.ToString());
                                }
                            }
                            catch
                            {
                            }
                            sfsdrfsdfrerewr[controlIndex].sdfs3432dfgsdfsfd32sfds = false;
                            sfsdrfsdfrerewr[controlIndex].Tag = null;
                        }
                    }
                }
            }
            // Released controls join the free list only now, after both eviction steps, so those
            // steps do not count them. The list can therefore end up longer than missingCount.
            for (int r = 0; r < releasedIndexes.Count; r++)
            {
                if (!freeIndexes.Contains(releasedIndexes[r]))
                {
                    freeIndexes.Add(releasedIndexes[r]);
                }
            }
            // Last resort. Any index other than sdfsadrf4rwe is claimed in index order, whatever
            // it holds, until the count is met. These controls are not cleared here but when the
            // final loop assigns them a book.
            if (freeIndexes.Count < missingCount)
            {
                for (int controlIndex = 0; controlIndex < sfsdrfsdfrerewr.Count; controlIndex++)
                {
                    if (freeIndexes.Count == missingCount)
                    {
                        break;
                    }
                    if (controlIndex != sdfsadrf4rwe && !freeIndexes.Contains(controlIndex))
                    {
                        freeIndexes.Add(controlIndex);
                    }
                }
            }
            // Cancelled controls are moved to the end of freeIndexes in the order they were
            // cancelled, so controls that were free, or evicted without a running load, are used
            // first. Released controls whose load was cancelled also end up at the back.
            if (cancelledIndexes.Count > 0)
            {
                for (int q = 0; q < cancelledIndexes.Count; q++)
                {
                    if (freeIndexes.Contains(cancelledIndexes[q]))
                    {
                        freeIndexes.Remove(cancelledIndexes[q]);
                    }
                }
                freeIndexes.AddRange(cancelledIndexes);
            }
            // IDs that are already shown need no control. List.Remove drops only the first
            // occurrence, so a requested ID that appeared twice keeps one entry.
            if (shownBookIDs.Count > 0)
            {
                for (int s = 0; s < shownBookIDs.Count; s++)
                {
                    if (bookIDs.Contains(shownBookIDs[s]))
                    {
                        bookIDs.Remove(shownBookIDs[s]);
                    }
                }
            }
            // Outside a preload, if no control could be freed and the selected book differs from
            // fgdf8567546, the control at sdfsadrf4rwe is taken over and the request shrinks to
            // the selected book alone. With no selected book there is nothing left to do.
            if (!BkData.IsPreLoadingOne && freeIndexes.Count == 0 && BkData.SelectedBookID != fgdf8567546)
            {
                freeIndexes.Add(sdfsadrf4rwe);
                if (sfsdrfsdfrerewr[sdfsadrf4rwe] != null && sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd != null)
                {
                    sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                    sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                    sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                    sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd = null;
                    sfsdrfsdfrerewr[sdfsadrf4rwe].SuperFineImageList.Clear();
                    sfsdrfsdfrerewr[sdfsadrf4rwe].ContextMenu = null;
                }
                bookIDs.Clear();
                if (BkData.SelectedBookID != null)
                {
                    bookIDs.Add(BkData.SelectedBookID);
                }
                if (bookIDs.Count == 0)
                {
                    return;
                }
            }
            // Rebuilds the idle worker list. Every worker index not mapped to a book in
            // dsfsd45663454534 is added to dsfsdf45345 if absent, so any worker no longer tied to
            // a book becomes reusable.
            List<int> usedWorkerIndexes = new List<int>();
            foreach (int usedIndex in dsfsd45663454534.Values)
            {
                if (!usedWorkerIndexes.Contains(usedIndex))
                {
                    usedWorkerIndexes.Add(usedIndex);
                }
            }
            for (int w = 0; w < sadas3434543.Count; w++)
            {
                if (!usedWorkerIndexes.Contains(w) && !dsfsdf45345.Contains(w))
                {
                    dsfsdf45345.Add(w);
                }
            }
            // Outside a preload, the selected book moves to the front, so it gets the first free
            // control and the first available worker.
            if (!BkData.IsPreLoadingOne)
            {
                for (int b = 0; b < bookIDs.Count; b++)
                {
                    if (bookIDs[b] != null && bookIDs[b] == BkData.SelectedBookID)
                    {
                        string selectedID = bookIDs[b];
                        bookIDs.RemoveAt(b);
                        bookIDs.Insert(0, selectedID);
                        break;
                    }
                }
            }
            // Drops from bookIDs any ID that a control already displays, judged by the TagInfo of
            // its current entry as in the first pass. The book checks used there are not applied
            // here, and each control removes at most one ID.
            for (int controlIndex = 0; controlIndex < sfsdrfsdfrerewr.Count; controlIndex++)
            {
                for (int b = 0; b < bookIDs.Count; b++)
                {
                    if (sfsdrfsdfrerewr[controlIndex].igosooerweoowg != null && sfsdrfsdfrerewr[controlIndex].igosooerweoowg.Count > 0 && sfsdrfsdfrerewr[controlIndex].Tag != null && sfsdrfsdfrerewr[controlIndex].Tag.ToString() == bookIDs[b] && sfsdrfsdfrerewr[controlIndex].igosooerweoowg[sfsdrfsdfrerewr[controlIndex].slsooejgoemg].Tag != null)
                    {
                        Controls.TagInfo currentTagInfo = sfsdrfsdfrerewr[controlIndex].igosooerweoowg[sfsdrfsdfrerewr[controlIndex].slsooejgoemg].Tag as Controls.TagInfo;
                        if (currentTagInfo != null && currentTagInfo.BookID == bookIDs[b])
                        {
                            bookIDs.RemoveAt(b);
                            break;
                        }
                    }
                }
            }
            // In a preload whose only free control is sdfsadrf4rwe, if that control already holds
            // the selected book as both its Tag and its attached book, the call stops instead of
            // handing the control to another book.
            if (BkData.IsPreLoadingOne && freeIndexes.Count == 1 && freeIndexes.Contains(sdfsadrf4rwe) && sfsdrfsdfrerewr[sdfsadrf4rwe] != null && sfsdrfsdfrerewr[sdfsadrf4rwe].Tag != null && sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd != null && sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dsf3r3d == sfsdrfsdfrerewr[sdfsadrf4rwe].Tag.ToString() && BkData.SelectedBookID == sfsdrfsdfrerewr[sdfsadrf4rwe].Tag.ToString())
            {
                return;
            }
            // A preload fills controls in ascending index order; otherwise the order built above
            // is kept.
            if (BkData.IsPreLoadingOne)
            {
                freeIndexes.Sort();
            }
            // The control at sdfsadrf4rwe goes to the end, so it receives a book only after every
            // other free control has been assigned one.
            if (freeIndexes.Contains(sdfsadrf4rwe))
            {
                freeIndexes.Remove(sdfsadrf4rwe);
                freeIndexes.Add(sdfsadrf4rwe);
            }
            // workerIndex and backgroundWorker carry the chosen worker from the selection step
            // into the tree walk for the current ID.
            int workerIndex = 0;
            BackgroundWorker backgroundWorker = null;
            // Main loop: pairs each remaining ID with the first free control and a worker, and
            // ends when either runs out, leaving any extra IDs unloaded in this call. Example:
            // bookIDs B, C with freeIndexes 1, 2 gives B to control 1 and C to control 2, each on
            // its own worker.
            for (int b = 0; b < bookIDs.Count; b++)
            {
                backgroundWorker = null;
                if (freeIndexes.Count == 0)
                {
                    break;
                }
                // An ID already in sdfsaf3r234 has been handed to a worker, so it is not started
                // again.
                if (sdfsaf3r234.Contains(bookIDs[b]))
                {
                    continue;
                }
                // An idle worker is reused first. The first index in dsfsdf45345 that is in range
                // and not IsBusy is taken and removed from the list; busy ones stay listed for
                // later.
                if (sadas3434543.Count > 0 && dsfsdf45345.Count > 0)
                {
                    for (int f = 0; f < dsfsdf45345.Count; f++)
                    {
                        workerIndex = dsfsdf45345[f];
                        if (workerIndex >= 0 && workerIndex < sadas3434543.Count && sadas3434543[workerIndex] != null && !sadas3434543[workerIndex].IsBusy)
                        {
                            backgroundWorker = sadas3434543[workerIndex];
                            dsfsdf45345.RemoveAt(f);
                            break;
                        }
                    }
                }
                // Otherwise a new worker is created while the pool is below edrfr3w34. Its
                // handlers are attached once, here, and cancellation support is switched on,
                // because CancelAsync in the eviction paths throws without it.
                if (backgroundWorker == null && sadas3434543.Count < edrfr3w34)
                {
                    sadas3434543.Add(new BackgroundWorker());
                    workerIndex = sadas3434543.Count - 1;
                    sadas3434543[workerIndex].DoWork += LoadUIBookBackgroundWorkers_DoWork;
                    sadas3434543[workerIndex].RunWorkerCompleted += LoadUIBookBackgroundWorkers_RunWorkerCompleted;
                    sadas3434543[workerIndex].WorkerSupportsCancellation = true;
                    backgroundWorker = sadas3434543[workerIndex];
                }
                // With no idle worker and a full pool, the remaining IDs wait for a later call.
                if (backgroundWorker == null)
                {
                    break;
                }
                string rootID = null;
                string topCatID = null;
                string subCatID = null;
                string bookID = null;
                // The first entry whose element 3 matches supplies the four path parts. If any
                // part is missing, the worker index goes back to dsfsdf45345 before moving on.
                for (int g = 0; g < BkData.ToBeLoadedBookControlIDs.Count; g++)
                {
                    if (BkData.ToBeLoadedBookControlIDs[g] != null && BkData.ToBeLoadedBookControlIDs[g][3] == bookIDs[b])
                    {
                        rootID = BkData.ToBeLoadedBookControlIDs[g][0];
                        topCatID = BkData.ToBeLoadedBookControlIDs[g][1];
                        subCatID = BkData.ToBeLoadedBookControlIDs[g][2];
                        bookID = BkData.ToBeLoadedBookControlIDs[g][3];
                        break;
                    }
                }
                if (rootID == null || topCatID == null || subCatID == null || bookID == null)
                {
                    if (!dsfsdf45345.Contains(workerIndex))
                    {
                        dsfsdf45345.Add(workerIndex);
                    }
                    continue;
                }
                if (freeIndexes.Count <= 0)
                {
                    continue;
                }
                // Walks sf4ewrasdf4e.sdfer3wer level by level, calling kjfgh34fgdhhgf,
                // fghfgh443rfgrnuy56tgh and dfgshgddfgd on each matched level before descending
                // into its child list. Only the first match at each level is tried. The breaks
                // after each inner loop end the search even when a deeper level has no match, and
                // in that case no control is used for this ID.
                for (int rootIndex = 0; rootIndex < sf4ewrasdf4e.sdfer3wer.Count; rootIndex++)
                {
                    if (sf4ewrasdf4e.sdfer3wer[rootIndex].dsfsfsdf != rootID)
                    {
                        continue;
                    }
                    sf4ewrasdf4e.sdfer3wer[rootIndex].kjfgh34fgdhhgf();
                    for (int topIndex = 0; topIndex < sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds.Count; topIndex++)
                    {
                        if (sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].adfs234dfsdfd != topCatID)
                        {
                            continue;
                        }
                        sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].fghfgh443rfgrnuy56tgh();
                        for (int subIndex = 0; subIndex < sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433.Count; subIndex++)
                        {
                            if (sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg != subCatID)
                            {
                                continue;
                            }
                            sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfgshgddfgd();
                            for (int bookIndex = 0; bookIndex < sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd.Count; bookIndex++)
                            {
                                if (sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex].dsf3r3d != bookID)
                                {
                                    continue;
                                }
                                // fgddgmopo45io300dfgbvcvji9045i34 runs only while the book's
                                // dfgdffdlgfdpp32mrbvcomo4er is false. The same check is repeated
                                // after the book is attached to the control.
                                if (!sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex].dfgdffdlgfdpp32mrbvcomo4er)
                                {
                                    sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex].fgddgmopo45io300dfgbvcvji9045i34();
                                }
                                // Any failure while preparing or starting the load is swallowed,
                                // and the break below still ends the search for this ID.
                                try
                                {
                                    // RunWorkerAsync throws on a busy worker, so a busy one is
                                    // passed over without starting anything.
                                    if (backgroundWorker != null && !backgroundWorker.IsBusy)
                                    {
                                        if (!SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(backgroundWorker))
                                        {
                                            SyleVia.jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Add(backgroundWorker);
                                        }
                                        // The control is taken from the front of freeIndexes, so
                                        // the ordering built earlier decides placement.
                                        int controlIndex = freeIndexes[0];
                                        if (freeIndexes.Count > 0)
                                        {
                                            freeIndexes.RemoveAt(0);
                                        }
                                        // Any book still attached, for example to a control
                                        // claimed by the last-resort step, is torn down as in the
                                        // eviction paths before the control is reset.
                                        if (sfsdrfsdfrerewr[controlIndex] != null && sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd != null)
                                        {
                                            sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                                            sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                            sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                                            sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd = null;
                                            sfsdrfsdfrerewr[controlIndex].SuperFineImageList.Clear();
                                            sfsdrfsdfrerewr[controlIndex].ContextMenu = null;
                                        }
                                        sfsdrfsdfrerewr[controlIndex].rewrwe();
                                        sfsdrfsdfrerewr[controlIndex].reowooswelwser();
                                        sfsdrfsdfrerewr[controlIndex].erwerwerewrwe();
                                        LoadBookControlUIBackGroundWorkerInputData inputData = new LoadBookControlUIBackGroundWorkerInputData();
                                        inputData.TobePreloadPageNum = BkData.TobePreLoadPageNum;
                                        // Tag is set to the book ID before the worker starts, so
                                        // the next call sees this control as holding the book.
                                        sfsdrfsdfrerewr[controlIndex].Tag = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex].dsf3r3d;
                                        sfsdrfsdfrerewr[controlIndex].sdfs3432dfgsdfsfd32sfds = true;
                                        sfsdrfsdfrerewr[controlIndex].SuperFineImageList.Clear();
                                        inputData.ToBeLoadedBookControl = sfsdrfsdfrerewr[controlIndex];
                                        inputData.BookID = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex].dsf3r3d;
                                        inputData.SubCatID = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].fdgs4dfgdfg;
                                        inputData.LoadingBook = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].sdf34dsfsd[bookIndex];
                                        // The control and inputData refer to the same book object,
                                        // so the worker and the control work on one instance.
                                        sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd = inputData.LoadingBook;
                                        if (!sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.dfgdffdlgfdpp32mrbvcomo4er)
                                        {
                                            sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.fgddgmopo45io300dfgbvcvji9045i34();
                                        }
                                        sfsdrfsdfrerewr[controlIndex].ew4r324dsfsd.fdgdf4533fdgds4343543 = false;
                                        sfsdrfsdfrerewr[controlIndex].reowooswelwser();
                                        sfsdrfsdfrerewr[controlIndex].sdferewdww();
                                        // Three values from the matched root, top and sub levels
                                        // are copied onto the book before loading starts.
                                        inputData.LoadingBook.kyuhj5efdrkj43234df23 = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf3432gfsdf;
                                        inputData.LoadingBook.jkhjhk54x45342543fdg3nyhj = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].sdfsd324dvcv3;
                                        inputData.LoadingBook.jkhjg43543s435u6fhrf = sf4ewrasdf4e.sdfer3wer[rootIndex].sdf34e23fds[topIndex].dfgdf43dfg433[subIndex].dfsgrd4534fdg56435fgfd;
                                        // The load is marked selected only outside a preload, and
                                        // only when the book, sub category and top category all
                                        // match the request's selection. The same book reached
                                        // through another path is loaded unselected.
                                        if (!BkData.IsPreLoadingOne && BkData.SelectedBookID != null && BkData.SelectedBookID == bookID && BkData.SelectedSubCatID == subCatID && BkData.SelectedTopCatID == topCatID)
                                        {
                                            inputData.IsSelected = true;
                                            inputData.LoadingBook.dfgd43vcbv65435fg34 = true;
                                        }
                                        // The ID is recorded in sdfsaf3r234 and mapped to its
                                        // worker in dsfsd45663454534 before RunWorkerAsync, so the
                                        // eviction paths in a later call can find and cancel this
                                        // load.
                                        if (!sdfsaf3r234.Contains(bookIDs[b]))
                                        {
                                            sdfsaf3r234.Add(bookIDs[b]);
                                        }
                                        dsfsd45663454534.Add(bookIDs[b], workerIndex);
                                        inputData.IsKeying = BkData.IsKeying;
                                        inputData.IsPreLoadingOne = BkData.IsPreLoadingOne;
                                        // For workers created above, this runs
                                        // LoadUIBookBackgroundWorkers_DoWork with inputData as its
                                        // argument, and completion goes to
                                        // LoadUIBookBackgroundWorkers_RunWorkerCompleted.
                                        backgroundWorker.RunWorkerAsync(inputData);
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                            break;
                        }
                        break;
                    }
                    break;
                }
            }
        }
    }
}
