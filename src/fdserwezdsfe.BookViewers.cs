/*
 * Loads a page image into a BookControl across three steps that share state in this class. A
 * BackgroundWorker DoWork handler queues UpdateBookControlUI on the control's dispatcher and
 * records the queued DispatcherOperation in DispacthOperationPairs, keyed by book ID.
 * UpdateBookControlUI runs on the dispatcher thread: it clears the control's image list, decodes
 * page bytes into a frozen BitmapImage for the first image, tags it and sizes the overlay
 * canvases. RunWorkerCompleted restores z-order, visibility and zoom for the control matching
 * rt45674562, drops the book ID from sdfsaf3r234 and dsfsd45663454534, and prunes completed
 * operations. DoWork does not wait for the queued update, so the completion handler may run before
 * or after it; that is why both repeat the same restoration block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using SyleVia.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using SyleVia.BookData;
using SyleVia.Tab.Right;
namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Worker-thread half of a book load: touches no UI element directly and only queues
        /// UpdateBookControlUI onto the control's own dispatcher.
        /// </summary>
        private void LoadUIBookBackgroundWorkers_DoWork(object sender, DoWorkEventArgs e)
        {
            // The outer catch swallows every exception, so the worker finishes without an Error
            // and e.Result keeps whatever was assigned before the failure.
            try
            {
                
                // Without LoadBookControlUIBackGroundWorkerInputData there is nothing to load, and
                // a null Result tells RunWorkerCompleted to do nothing.
                LoadBookControlUIBackGroundWorkerInputData bkData = e.Argument as LoadBookControlUIBackGroundWorkerInputData;
                if (bkData == null)
                {
                    e.Result = null;
                    return;
                }
                // Result is set before the control checks below, so the completion handler still
                // runs its bookkeeping for this book ID even when no UI update gets queued.
                e.Result = bkData;
                BookControl bkControl = bkData.ToBeLoadedBookControl;
                // Skips queuing when the control is missing, its sdfs3432dfgsdfsfd32sfds flag is
                // already false or ew4r324dsfsd is null; UpdateBookControlUI clears that flag on
                // every path that reaches the control, so a finished or failed load is not queued
                // again from here.
                if (bkControl == null || 
                    !bkControl.sdfs3432dfgsdfsfd32sfds || 
                    bkControl.ew4r324dsfsd==null
                    ) return;
                
                // BeginInvoke on the control's dispatcher hands back a DispatcherOperation right
                // away without blocking this worker thread; that operation is what gets tracked
                // below.
                Dispatcher dispatcher = bkControl.Dispatcher;
                System.Windows.Threading.DispatcherOperation dispatcherOperationObject=null;
                if (dispatcher != null)
                {
                    UpdateBookControlUIProgressDelegate progressDele =
                        new UpdateBookControlUIProgressDelegate(this.UpdateBookControlUI);
                    // Send is the highest dispatcher priority, so the selected book's update runs
                    // ahead of queued Normal-priority updates for other books.
                    if (bkData.IsSelected)
                    {
                        dispatcherOperationObject=dispatcher.BeginInvoke(progressDele, System.Windows.Threading.DispatcherPriority.Send, new object[] { bkData });
                    }
                    else
                    { 
                        dispatcherOperationObject=dispatcher.BeginInvoke(progressDele, System.Windows.Threading.DispatcherPriority.Normal, new object[] { bkData });
                    }
                }
                try
                {
                    // DoWork runs on a worker thread while RunWorkerCompleted and
                    // UpdateBookControlUI touch DispacthOperationPairs from the UI thread, so the
                    // entry is recorded on the dispatcher's thread, without waiting for it; the
                    // empty catch keeps the worker from failing. Only the first queued operation
                    // per BookID is recorded, and later ones are not tracked.
                    if (dispatcherOperationObject != null)
                    {
                        dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                        {
                            if (!DispacthOperationPairs.ContainsKey(bkData.BookID))
                            {
                                DispacthOperationPairs.Add(bkData.BookID, dispatcherOperationObject);
                            }
                        }));
                    }
                }
                catch { }
            }
            catch
            { }
        }
        /// <summary>
        /// UI-side completion of a load: first reapplies visibility and zoom when the control
        /// belongs to rt45674562, then releases the book's slot in the shared pending collections.
        /// </summary>
        private void LoadUIBookBackgroundWorkers_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadBookControlUIBackGroundWorkerInputData bkData = e.Result as LoadBookControlUIBackGroundWorkerInputData;
            // A null Result comes from DoWork receiving no input data.
            if (bkData == null) return;
            string bookID = bkData.BookID;
            // Restoration only applies when rt45674562 equals both the document's dsf3r3d and the
            // control's Tag text and dfgd43vcbv65435fg34 is set; any other control keeps its
            // current z-order and visibility.
            if (
                rt45674562 != null
                && bkData.ToBeLoadedBookControl.Tag != null
                && bkData.ToBeLoadedBookControl.ew4r324dsfsd != null
                && bkData.ToBeLoadedBookControl.ew4r324dsfsd.dfgd43vcbv65435fg34
                && bkData.ToBeLoadedBookControl.ew4r324dsfsd.dsf3r3d != null
                && bkData.ToBeLoadedBookControl.ew4r324dsfsd.dsf3r3d == rt45674562
                && bkData.ToBeLoadedBookControl.Tag.ToString() == rt45674562
                )
            {
                // A z-index of 9999 puts this control above lower-indexed siblings in the same
                // panel.
                System.Windows.Controls.Panel.SetZIndex(bkData.ToBeLoadedBookControl, 9999);
                bkData.ToBeLoadedBookControl.Visibility = Visibility.Visible;
                // erewrweerw is only called when the document's gfhgf5645654fghgf is set.
                if (bkData.ToBeLoadedBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null) bkData.ToBeLoadedBookControl.erewrweerw();
                BookControl loadedControl = bkData.ToBeLoadedBookControl;
                // A stored fdg4357i7nbvn23865 of zero or less is replaced by 100 before being
                // passed on, e.g. 0 or -5 becomes 100, and the replacement stays on the document.
                if (loadedControl.ew4r324dsfsd != null && loadedControl.ew4r324dsfsd.fdg4357i7nbvn23865 <= 0) loadedControl.ew4r324dsfsd.fdg4357i7nbvn23865 = 100;
                loadedControl.myZoom.ReSetAccordingToSavedSizeAndScroll(
                    loadedControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                    loadedControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                    loadedControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                    loadedControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd,
                    false
                    );
            }
            // The bookkeeping below is keyed by book ID, so a null ID skips it.
            if (bookID != null)
            {
                // The static flag is cleared before StopLoadingSigns is called, so only the first
                // completion after it was set stops the loading signs.
                if (mainWindow.sifwoeroweosdf && System.Windows.Application.Current.MainWindow is SyleVia.mainWindow)
                {
                    mainWindow.sifwoeroweosdf = false;
                    (System.Windows.Application.Current.MainWindow as SyleVia.mainWindow).StopLoadingSigns();
                }
                // Removes the book ID from sdfsaf3r234; an ID not present there is ignored.
                if (sdfsaf3r234.Contains(bookID))
                {
                    sdfsaf3r234.Remove(bookID);
                }
                try
                {
                    // dsfsd45663454534 maps a book ID to an int slot. The slot goes back to
                    // dsfsdf45345 without duplicates, the mapping is dropped and the matching
                    // sadas3434543 entry leaves sdfaji34ijdsfs. An ID with no slot returns early
                    // and skips the pruning below.
                    if (dsfsd45663454534.ContainsKey(bookID))
                    {
                        int iterator = (int)dsfsd45663454534[bookID];
                        if (!dsfsdf45345.Contains(iterator))
                        {
                            dsfsdf45345.Add(iterator);
                        }
                        dsfsd45663454534.Remove(bookID);
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Contains(sadas3434543[iterator]))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfaji34ijdsfs.Remove(sadas3434543[iterator]);
                        }
                    }
                    else return;
                    // This book's own operation is removed only once it has completed; if it is
                    // still pending, the entry stays until a later completion's sweep finds it
                    // finished.
                    if (DispacthOperationPairs.ContainsKey(bookID) && (DispacthOperationPairs[bookID] as System.Windows.Threading.DispatcherOperation).Status == DispatcherOperationStatus.Completed)
                    {
                        DispacthOperationPairs.Remove(bookID);
                    }
                    // Keys are gathered first so DispacthOperationPairs is not modified while its
                    // Keys are being enumerated, which would throw.
                    List<string> DispacthOperationsCompletedKeys = new List<string>();
                    foreach (string key in DispacthOperationPairs.Keys)
                    {
                        if ((DispacthOperationPairs[key] as DispatcherOperation) != null && (DispacthOperationPairs[key] as DispatcherOperation).Status == DispatcherOperationStatus.Completed)
                        {
                            DispacthOperationsCompletedKeys.Add(key);
                        }
                    }
                    for (int index = 0; index < DispacthOperationsCompletedKeys.Count; index++)
                    {
                        // The inner loop breaks right after Remove, so the enumeration ends before
                        // it can step over the changed collection; each pass costs one scan of the
                        // keys.
                        foreach (string key in DispacthOperationPairs.Keys)
                        {
                            if (key == DispacthOperationsCompletedKeys[index])
                            {
                                DispacthOperationPairs.Remove(key);
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Runs on the control's dispatcher thread. It swaps the control's displayed page and then
        /// clears sdfs3432dfgsdfsfd32sfds on every path that gets past the control null check,
        /// including the catch.
        /// </summary>
        private void UpdateBookControlUI(LoadBookControlUIBackGroundWorkerInputData bkData)
        {
            try
            {
                if (bkData == null)
                {
                    return;
                }
                BookControl bkControl = bkData.ToBeLoadedBookControl;
                if (bkControl == null)
                {
                    return;
                }
                // A control with no Tag or an empty igosooerweoowg list has nothing to render
                // into, so the load is abandoned and the flag is cleared.
                if (bkControl == null || bkControl.Tag == null || bkControl.igosooerweoowg == null || bkControl.igosooerweoowg.Count == 0)
                {
                    if (bkControl != null) bkControl.sdfs3432dfgsdfsfd32sfds = false;
                    return;
                }
                // An update whose flag was already cleared by the time it runs is dropped.
                if (!bkControl.sdfs3432dfgsdfsfd32sfds)
                {
                    bkControl.sdfs3432dfgsdfsfd32sfds = false;
                    return;
                }
                // With no document, clearing Tag also makes the rt45674562 checks fail for this
                // control in the restoration blocks.
                dfsdfderew doc = bkData.LoadingBook;
                if (doc == null)
                {
                    bkControl.Tag = null;
                    bkControl.sdfs3432dfgsdfsfd32sfds = false;
                    return;
                }
                // fgddgmopo45io300dfgbvcvji9045i34 only runs when gfhgf5645654fghgf is set and
                // dfgdffdlgfdpp32mrbvcomo4er is false.
                if (doc.gfhgf5645654fghgf != null && !doc.dfgdffdlgfdpp32mrbvcomo4er)
                {
                    doc.fgddgmopo45io300dfgbvcvji9045i34();
                }
                // When neither fgh43486bgrd4 nor gfhf546hgnbvn34354 is set, the document is passed
                // on through an ImportFileArg, with fghfdg54645ghfg cleared first.
                if (!doc.fgh43486bgrd4 && !doc.gfhf546hgnbvn34354 && doc.gfhgf5645654fghgf != null)
                {
                    doc.fghfdg54645ghfg = false;
                    // The collection initializer calls Add on the BookList that ImportFileArg
                    // already holds, so that list must exist after construction; it ends up
                    // containing only this document.
                    ImportFileArg importArg = new ImportFileArg() { BookList = { doc } };
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(importArg);
                }
                bkControl.UpdatePageNumLabel();
                bkControl.HideBackground();
                doc.asdjnjui83289sj3998893248udfhuh32();
                // This combination calls sdferwerews and ends the load before any images are
                // cleared, so the previously shown images remain.
                if (!doc.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && doc.fdg43gjhgf5 && !doc.dgf43543fdgfdf && !doc.dfg435fdgdf43)
                {
                    bkControl.sdferwerews();
                    bkControl.sdfs3432dfgsdfsfd32sfds = false;
                    return;
                }
                // Every image in igosooerweoowg is frozen where possible, detached, untagged and
                // collapsed. Only index 0 is refilled below, so all other entries stay collapsed
                // after this method.
                for (int i = 0; i < bkControl.igosooerweoowg.Count; i++)
                {
                    if (bkControl.igosooerweoowg[i].Source != null && bkControl.igosooerweoowg[i].Source is BitmapImage && (bkControl.igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                    {
                        (bkControl.igosooerweoowg[i].Source as BitmapImage).Freeze();
                    }
                    bkControl.igosooerweoowg[i].Source = null;
                    bkControl.igosooerweoowg[i].Tag=null;
                    bkControl.igosooerweoowg[i].InvalidateArrange();
                    bkControl.igosooerweoowg[i].UpdateLayout();
                    bkControl.igosooerweoowg[i].Visibility = Visibility.Collapsed;
                }
                // No gfhgf5645654fghgf calls sdferwerwes3ed3 and sets sdf324sfd234dsfsd; otherwise
                // dgf43543fdgfdf calls dsfsdfjowpdsfnow. Both set gfhfg54645fghfg and leave every
                // image cleared.
                if (doc.gfhgf5645654fghgf == null || doc.dgf43543fdgfdf)
                {
                    if (doc.gfhgf5645654fghgf == null) bkControl.sdferwerwes3ed3();
                    else if (doc.dgf43543fdgfdf)
                    {
                        bkControl.dsfsdfjowpdsfnow();
                    }
                    bkControl.sdfs3432dfgsdfsfd32sfds = false;
                    doc.gfhfg54645fghfg = true;
                    if (doc.gfhgf5645654fghgf == null) bkControl.sdf324sfd234dsfsd = true;
                    return;
                }
                else
                {
                    // Normal path: both markers set by the branch above are reset before a page is
                    // loaded.
                    bkControl.sdf324sfd234dsfsd = false;
                    doc.gfhfg54645fghfg = false;
                    // Selected books fetch the page through afdsahi32ijdsnfjn3287864723hdfh72 and
                    // tag it with the page's own sdf3432dsfsdfds; unselected books use
                    // sdjfhj32829389dsfjhji2384df32dsf and a fixed ImageType tag.
                    if (bkData.IsSelected)
                    {
                        if (bkData.IsKeying)
                        {
                            // Selected and IsKeying: the control is shown at z-index 9999 if
                            // hidden, and image 0 is cleared again before decoding.
                            sdfjmsi3io2jijdkfjds keyingPage = doc.afdsahi32ijdsnfjn3287864723hdfh72(doc.dfg43dfg4534dfg);
                            if (bkControl.Visibility != Visibility.Visible)
                            {
                                bkControl.Visibility = Visibility.Visible;
                                System.Windows.Controls.Panel.SetZIndex(bkControl, 9999);
                            }
                            if (bkControl.igosooerweoowg[0].Source != null && bkControl.igosooerweoowg[0].Source is BitmapImage && (bkControl.igosooerweoowg[0].Source as BitmapImage).CanFreeze)
                            {
                                (bkControl.igosooerweoowg[0].Source as BitmapImage).Freeze();
                            }
                            bkControl.igosooerweoowg[0].Source = null;
                            bkControl.igosooerweoowg[0].Tag = null;
                            bkControl.igosooerweoowg[0].InvalidateArrange();
                            bkControl.igosooerweoowg[0].UpdateLayout();

                            // A missing page calls dsfsdfjowpdsfnow, but the code still continues
                            // to make the empty image 0 visible.
                            if (keyingPage == null)
                            {
                                bkControl.dsfsdfjowpdsfnow();
                            }
                            if (keyingPage != null && keyingPage.sdfsd34235fgrs33 != null)
                            {
                                // With OnLoad caching, EndInit reads the whole stream into the
                                // bitmap, so the MemoryStream can be disposed when the using block
                                // ends and the image keeps its pixels.
                                using (MemoryStream keyingStream = new MemoryStream(keyingPage.sdfsd34235fgrs33))
                                {
                                    BitmapImage keyingImage = new BitmapImage();
                                    keyingImage.BeginInit();
                                    keyingImage.CacheOption = BitmapCacheOption.OnLoad;
                                    keyingImage.CreateOptions = BitmapCreateOptions.None;
                                    keyingImage.StreamSource = keyingStream;
                                    keyingImage.EndInit();
                                    if (keyingImage != null)
                                    {
                                        bkControl.igosooerweoowg[0].Source = keyingImage;
                                        if (bkControl.igosooerweoowg[0].Source != null)
                                        {
                                            // The tag records the document's dsf3r3d, the page
                                            // index dfg43dfg4534dfg and the page's sdf3432dsfsdfds
                                            // for this image.
                                            bkControl.igosooerweoowg[0].Tag = new TagInfo(doc.dsf3r3d, doc.dfg43dfg4534dfg, keyingPage.sdf3432dsfsdfds);
                                        }
                                        else
                                        {
                                            bkControl.igosooerweoowg[0].Tag = null;
                                        }
                                        // Under OnLoad the bitmap holds its own decoded copy, so
                                        // the page's byte array and stream reference are released
                                        // here.
                                        keyingPage.sdfsd34235fgrs33 = null;
                                        keyingPage = null;
                                        keyingImage.StreamSource = null;
                                        if (keyingImage.CanFreeze)
                                        {
                                            // A frozen bitmap is immutable and can be read from
                                            // threads other than the one that created it.
                                            keyingImage.Freeze();
                                        }
                                    }
                                }
                            }
                            // slsooejgoemg is set to 0 so the canvas sizing below reads image 0.
                            bkControl.slsooejgoemg = 0;
                            bkControl.igosooerweoowg[bkControl.slsooejgoemg].Visibility = Visibility.Visible;
                            System.Windows.Controls.Panel.SetZIndex(bkControl.igosooerweoowg[bkControl.slsooejgoemg], 9999);
                            // keyingPage is still non-null here only when it had no bytes; the
                            // reference is dropped either way.
                            if (keyingPage != null)
                            {
                                if (keyingPage.sdfsd34235fgrs33 != null)
                                {
                                    keyingPage.sdfsd34235fgrs33 = null;
                                }
                                keyingPage = null;
                            }
                        }
                        // Selected without IsKeying: image 0 is re-cleared only when new bytes
                        // exist. Without bytes it stays cleared from the loop above,
                        // dsfsdfjowpdsfnow runs and slsooejgoemg keeps its previous value.
                        if (!bkData.IsKeying)
                        {
                            sdfjmsi3io2jijdkfjds selectedPage = doc.afdsahi32ijdsnfjn3287864723hdfh72(doc.dfg43dfg4534dfg);
                            if (selectedPage != null && selectedPage.sdfsd34235fgrs33 != null)
                            {
                                if (bkControl.igosooerweoowg[0].Source != null && bkControl.igosooerweoowg[0].Source is BitmapImage && (bkControl.igosooerweoowg[0].Source as BitmapImage).CanFreeze)
                                {
                                    (bkControl.igosooerweoowg[0].Source as BitmapImage).Freeze();
                                }
                                bkControl.igosooerweoowg[0].Source = null;
                                bkControl.igosooerweoowg[0].Tag = null;
                                bkControl.igosooerweoowg[0].InvalidateArrange();
                                bkControl.igosooerweoowg[0].UpdateLayout();
                                // Same decode as the IsKeying branch: OnLoad fills the bitmap
                                // during EndInit, so the page bytes and stream are released right
                                // after assignment.
                                using (MemoryStream selectedStream = new MemoryStream(selectedPage.sdfsd34235fgrs33))
                                {
                                    BitmapImage bi = new BitmapImage();
                                    bi.BeginInit();
                                    bi.CacheOption = BitmapCacheOption.OnLoad;
                                    bi.CreateOptions = BitmapCreateOptions.None;
                                    bi.StreamSource = selectedStream;
                                    bi.EndInit();
                                    if (bi != null)
                                    {
                                        bkControl.igosooerweoowg[0].Source = bi;

                                        if (bkControl.igosooerweoowg[0].Source != null)
                                        {
                                            bkControl.igosooerweoowg[0].Tag = new TagInfo(doc.dsf3r3d, doc.dfg43dfg4534dfg, selectedPage.sdf3432dsfsdfds);
                                        }
                                        selectedPage.sdfsd34235fgrs33 = null;
                                        selectedPage = null;
                                        bi.StreamSource = null;
                                        if (bi.CanFreeze)
                                        {
                                            bi.Freeze();
                                        }
                                    }
                                }
                                bkControl.slsooejgoemg = 0;
                                bkControl.igosooerweoowg[bkControl.slsooejgoemg].Visibility = Visibility.Visible;
                                System.Windows.Controls.Panel.SetZIndex(bkControl.igosooerweoowg[bkControl.slsooejgoemg], 9999);
                            }
                            else
                            {
                                bkControl.dsfsdfjowpdsfnow();
                            }
                        }

                    }
                    else
                    {
                        // Unselected books pass true as the second argument unless IsKeying is
                        // set, in which case they pass false.
                        sdfjmsi3io2jijdkfjds pageImage = null;
                        if (bkData.IsKeying)
                        {
                            pageImage = doc.sdjfhj32829389dsfjhji2384df32dsf(doc.dfg43dfg4534dfg, false, bkData.IsKeying);
                        }
                        else
                        {
                            pageImage = doc.sdjfhj32829389dsfjhji2384df32dsf(doc.dfg43dfg4534dfg, true, bkData.IsKeying);
                        }
                        // When the page or its bytes are missing, image 0 stays empty and
                        // dsfsdfjowpdsfnow is called instead.
                        if (pageImage != null && pageImage.sdfsd34235fgrs33 != null)
                        {
                            if (bkControl.igosooerweoowg[0].Source != null && bkControl.igosooerweoowg[0].Source is BitmapImage && (bkControl.igosooerweoowg[0].Source as BitmapImage).CanFreeze)
                            {
                                (bkControl.igosooerweoowg[0].Source as BitmapImage).Freeze();
                            }
                            bkControl.igosooerweoowg[0].Source = null;
                            bkControl.igosooerweoowg[0].Tag = null;
                            bkControl.igosooerweoowg[0].InvalidateArrange();
                            bkControl.igosooerweoowg[0].UpdateLayout();

                            using (MemoryStream pageStream = new MemoryStream(pageImage.sdfsd34235fgrs33))
                            {
                                BitmapImage bi = new BitmapImage();
                                bi.BeginInit();
                                bi.CacheOption = BitmapCacheOption.OnLoad;
                                bi.CreateOptions = BitmapCreateOptions.None;
                                bi.StreamSource = pageStream;
                                bi.EndInit();
                                if (bi != null)
                                {
                                    bkControl.igosooerweoowg[0].Source = bi;
                                    pageImage.sdfsd34235fgrs33 = null;
                                    pageImage = null;
                                    bi.StreamSource = null;
                                    if (bi.CanFreeze)
                                    {
                                        bi.Freeze();
                                    }
                                }
                            }
                        }
                        else
                        {
                            bkControl.dsfsdfjowpdsfnow();
                        }
                        // Image 0 is made visible even when nothing was decoded; its Tag then
                        // becomes null.
                        bkControl.slsooejgoemg = 0;
                        bkControl.igosooerweoowg[bkControl.slsooejgoemg].Visibility = Visibility.Visible;
                        if (bkControl.igosooerweoowg[0].Source != null)
                        {
                            // IsKeying tags the image ImageType.Tiny and any other load tags it
                            // ImageType.Big, matching the argument passed to
                            // sdjfhj32829389dsfjhji2384df32dsf above.
                            if (bkData.IsKeying)
                            {
                                bkControl.igosooerweoowg[0].Tag = new TagInfo(doc.dsf3r3d, doc.dfg43dfg4534dfg, ImageType.Tiny);
                            }
                            else
                            {
                                bkControl.igosooerweoowg[0].Tag = new TagInfo(doc.dsf3r3d, doc.dfg43dfg4534dfg, ImageType.Big);
                            }
                        }
                        else
                        {
                            bkControl.igosooerweoowg[0].Tag = null;
                        }
                    }
                
                }
                // The three overlay canvases are sized to the rendered size of the current image.
                // A zero or NaN size, for example 0 from an image with no layout yet, leaves the
                // canvases at their previous size.
                if (doc != null && bkControl != null && bkControl.slsooejgoemg >= 0)
                {
                    double imageWidth = bkControl.igosooerweoowg[bkControl.slsooejgoemg].ActualWidth;
                    double imageHeight = bkControl.igosooerweoowg[bkControl.slsooejgoemg].ActualHeight;
                    if (imageWidth > 0 && imageHeight > 0 && !(double.IsNaN(imageWidth)) && !(double.IsNaN(imageHeight)))
                    {
                        bkControl.TextSelectCanvas.Width = imageWidth;
                        bkControl.TextSelectCanvas.Height = imageHeight;
                        bkControl.NoteCanvas.Width = imageWidth;
                        bkControl.NoteCanvas.Height = imageHeight;
                        bkControl.SearchHighlightCanvas.Width = imageWidth;
                        bkControl.SearchHighlightCanvas.Height = imageHeight;
                    }
                }
                // Clearing the flag marks the load finished, so DoWork will not queue this control
                // again until the flag is set elsewhere.
                bkControl.sdfs3432dfgsdfsfd32sfds = false;
                // Same restoration as in RunWorkerCompleted, including replacing a
                // fdg4357i7nbvn23865 of zero or less with 100; running it here as well covers the
                // case where the completion handler already ran before this update.
                if (
                rt45674562 != null
                && bkControl.Tag != null
                && bkControl.ew4r324dsfsd != null
                && bkControl.ew4r324dsfsd.dfgd43vcbv65435fg34
                && bkControl.ew4r324dsfsd.dsf3r3d != null
                && bkControl.ew4r324dsfsd.dsf3r3d == rt45674562
                && bkControl.Tag.ToString() == rt45674562
                )
                {
                    System.Windows.Controls.Panel.SetZIndex(bkControl, 9999);
                    bkControl.Visibility = Visibility.Visible;
                    if (bkControl.ew4r324dsfsd.gfhgf5645654fghgf != null) bkControl.erewrweerw();
                    if (bkControl.ew4r324dsfsd != null && bkControl.ew4r324dsfsd.fdg4357i7nbvn23865 <= 0) bkControl.ew4r324dsfsd.fdg4357i7nbvn23865 = 100;
                    bkControl.myZoom.ReSetAccordingToSavedSizeAndScroll(
                        bkControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                        bkControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                        bkControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                        bkControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd,
                        false
                        );
                }
            }
            catch
            {
                // Any failure during the update still clears the control's flag when the input and
                // control exist, so this control is not left marked as loading.
                if (bkData == null)
                {
                    return;
                }
                BookControl bkControl = bkData.ToBeLoadedBookControl;
                if (bkControl == null)
                {
                    return;
                }
                if (bkControl != null)
                {
                    bkControl.sdfs3432dfgsdfsfd32sfds = false;
                }
            }
        }
    }
}
