/*
 * Keeps a pool of image controls, igosooerweoowg, filled with decoded page images of the book held
 * in ew4r324dsfsd, so that a page can be shown again without decoding it a second time. A request
 * for a page and size stops early when the book state rules it out or when the slot at
 * slsooejgoemg already shows that page. Otherwise the page number is clamped and the pool is
 * searched for a slot that already covers the request. If no slot covers it, the page is decoded
 * into the first untagged slot, or else a tagged slot is overwritten. That slot is chosen by its
 * page distance from ew4r324dsfsd.dfg43dfg4534dfg and by the paging direction. Each filled slot's
 * Tag is a TagInfo holding book, page and size, and df45324654rdfgddfgd gets a timestamp and the
 * book's current page along the way.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SyleVia.Controls
{
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Fills at most one slot of igosooerweoowg with page pgnum at size imgType. dr only
        /// matters when no slot is untagged and a tagged one must be overwritten. The method
        /// returns nothing, and every early exit or caught exception leaves the slots exactly as
        /// they were at that point.
        /// </summary>
        public void pdjoeworewodsjwig(int pgnum, ImageType imgType, Direction dr)
        {
            // A missing gfhgf5645654fghgf, a cleared sdfuh8u38294832jdsfijf8932949jdfijij328udf2,
            // or any of the other three flags set ends the call before any slot or
            // df45324654rdfgddfgd is touched.
            if (sdfs3432dfgsdfsfd32sfds
                || ew4r324dsfsd?.gfhgf5645654fghgf == null
                || ew4r324dsfsd.dgf43543fdgfdf
                || ew4r324dsfsd.dfg435fdgdf43
                || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }

            try
            {
                // re-check the book state
                if (ew4r324dsfsd?.gfhgf5645654fghgf == null
                    || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2
                    || ew4r324dsfsd.dgf43543fdgfdf
                    || ew4r324dsfsd.dfg435fdgdf43)
                {
                    return;
                }
                // With a missing or empty pool there is no slot to fill, so nothing below runs.
                if (igosooerweoowg == null || igosooerweoowg.Count == 0)
                    return;

                // cachedOk turns true once some slot already covers the request. newIndex is the
                // slot picked for reuse, where -1 means none has been picked yet.
                bool cachedOk = false;
                int newIndex = -1;

                // If the current image already shows this page in this type, skip
                if (
                    ew4r324dsfsd.dfg43dfg4534dfg == pgnum
                    && igosooerweoowg[slsooejgoemg].Tag != null
                    && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d
                    && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == imgType
                    && ew4r324dsfsd.dfg435dfg345dfg43 > 1
                    && ew4r324dsfsd.dfg43dfg4534dfg == (igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum
                )
                {
                    // This skip needs the requested page to equal dfg43dfg4534dfg and
                    // dfg435dfg345dfg43 to be above 1. The slot at slsooejgoemg must also carry a
                    // TagInfo with the same book, size and page. Here a Big image does not stand
                    // in for a Tiny request, unlike the later cache loop.
                    return;
                }

                // Bookkeeping runs only while the control is visible and enabled. It tracks the
                // book's own page dfg43dfg4534dfg, not the requested pgnum, and always refreshes
                // ctime with the current ticks.
                if (IsVisible && IsEnabled && ew4r324dsfsd != null &&
                                ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // For the same book, updatestatus is reset only when the tracked page changes,
                    // so repeated calls for one page keep the status already reached.
                    if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                    {
                        df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        // For a different book, every tracked field is replaced and the status
                        // starts over from None.
                        df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                // Clamps pgnum into 1..dfg435dfg345dfg43, and Math.Max runs last, so a bound of 0
                // still gives page 1. With a bound of 50, a request for 70 becomes 50 and a
                // request for 0 or -3 becomes 1.
                pgnum = Math.Min(pgnum, ew4r324dsfsd.dfg435dfg345dfg43);
                pgnum = Math.Max(1, pgnum);
                // Check if any image is already loaded for this PageNum
                for (int i = 0; i < igosooerweoowg.Count; i++)
                {
                    if (igosooerweoowg[i].Tag != null)
                    {
                        // The as cast gives null for a Tag that is not a TagInfo, and such a slot
                        // never counts as a match.
                        TagInfo tg = igosooerweoowg[i].Tag as TagInfo;
                        if (tg != null && tg.BookID == ew4r324dsfsd.dsf3r3d && tg.PageNum == pgnum)
                        {
                            if (tg.imgType == imgType)
                                cachedOk = true;

                            // A Big image of the same page also satisfies a Tiny request, so no
                            // smaller copy is loaded. The reverse does not hold: a Tiny slot never
                            // satisfies a Big request.
                            if (tg.imgType == ImageType.Big && imgType == ImageType.Tiny)
                                cachedOk = true;

                            if (cachedOk)
                                break;
                        }
                    }
                }

                // If not cached, we find the best slot or create new images
                if (!cachedOk)
                {
                    // 1) Load the page into the first empty slot, if any
                    for (int i = 0; i < igosooerweoowg.Count; i++)
                    {
                        // An untagged slot counts as free even when it still has a Source. That
                        // leftover image is frozen and detached before the new one goes in.
                        if (igosooerweoowg[i].Tag == null)
                        {
                            if (igosooerweoowg[i].Source != null && igosooerweoowg[i].Source is BitmapImage && (igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                            {
                                (igosooerweoowg[i].Source as BitmapImage).Freeze();
                            }
                            igosooerweoowg[i].Source = null;
                            igosooerweoowg[i].InvalidateArrange();
                            // InvalidateArrange and UpdateLayout run a layout pass on the emptied
                            // slot before a new image is assigned to it.
                            igosooerweoowg[i].UpdateLayout();

                            // Big and Tiny both go through sdjfhj32829389dsfjhji2384df32dsf and
                            // differ only in its second argument, while Super uses
                            // shdfhjkk23983748237jdshfjsdhu7832sd. While the control is hidden no
                            // branch runs, slotImg stays null and the slot stays empty.
                            BookData.sdfjmsi3io2jijdkfjds slotImg = null;
                            if (IsVisible && imgType == ImageType.Big)
                            {
                                slotImg = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(pgnum, true, true, false, false, false, false, false);
                            }
                            else if (IsVisible && imgType == ImageType.Tiny)
                            {
                                slotImg = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(pgnum, false, true, false, false, false, false, false);
                            }
                            else if (IsVisible && imgType == ImageType.Super)
                            {
                                slotImg = ew4r324dsfsd.shdfhjkk23983748237jdshfjsdhu7832sd(pgnum, false);
                            }
                            // sdfsd34235fgrs33 carries the encoded image bytes. If the result or
                            // its byte array is null, the slot gets no Source.
                            if (slotImg != null && slotImg.sdfsd34235fgrs33 != null)
                            {
                                using (MemoryStream ms = new MemoryStream(slotImg.sdfsd34235fgrs33))
                                {
                                    BitmapImage bitmapImage = new BitmapImage();

                                    bitmapImage.BeginInit();
                                    // OnLoad decodes the whole stream during EndInit, so the
                                    // bitmap stays usable after the using block disposes the
                                    // MemoryStream.
                                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bitmapImage.CreateOptions = BitmapCreateOptions.None;

                                    bitmapImage.StreamSource = ms;

                                    bitmapImage.EndInit();
                                    igosooerweoowg[i].Source = bitmapImage;
                                    // Dropping the byte array, the result and the stream reference
                                    // leaves nothing holding the encoded data. Freeze then makes
                                    // the bitmap read-only, so it can be shared across threads.
                                    slotImg.sdfsd34235fgrs33 = null;
                                    slotImg = null;
                                    bitmapImage.StreamSource = null;
                                    if (bitmapImage.CanFreeze)
                                    {
                                        bitmapImage.Freeze();
                                    }
                                }
                            }

                            // The slot is tagged only when an image was actually assigned, so a
                            // failed load leaves it untagged and free for a later call.
                            if (igosooerweoowg[i].Source != null)
                            {
                                igosooerweoowg[i].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, pgnum, imgType);
                            }
                            // The call ends after the first untagged slot whether or not the load
                            // worked, so it never spreads one request over two slots.
                            return;
                        }
                    }

                    // loopPageNum is the book's current page, not the requested pgnum, so slots
                    // are overwritten by distance from what is being viewed.
                    int largestDistance = 1;
                    int loopPageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    // For a Big request, a slot that already holds this page of this book at any
                    // size is reused first. A Tiny copy is thus upgraded in place rather than
                    // duplicated, and only slots that still have a Source qualify.
                    if (imgType == ImageType.Big)
                    {
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (igosooerweoowg[i].Source != null &&
                                igosooerweoowg[i].Tag != null &&
                                ew4r324dsfsd != null &&
                                (igosooerweoowg[i].Tag as TagInfo).PageNum == pgnum &&
                                (igosooerweoowg[i].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d)
                            {
                                newIndex = i;
                                break;
                            }
                        }
                    }
                    if (newIndex == -1)
                    {


                        // 2) Not found => find the slot farthest from the current page
                        if (dr == Direction.None)
                        {
                            // With no direction, the slot whose page lies farthest from the
                            // current page is overwritten, and the strict > with a start of 1
                            // never picks a slot within one page. With current page 10 and slots
                            // at 9, 11, 14 and 3, the distances are 1, 1, 4 and 7, so the slot
                            // with page 3 is taken.
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                                {
                                    if (Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum) > largestDistance)
                                    {
                                        largestDistance = Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum);
                                        newIndex = i;
                                    }
                                }
                            }
                        }
                        else if (dr == Direction.DecreasePageNum)
                        {
                            // decreasing
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                // When paging backwards, the slot farthest ahead is overwritten
                                // first: the largest offset of at least 1, where >= lets a later
                                // slot win a tie. With current page 10 and slots at 12, 15 and 8,
                                // the offsets are 2, 5 and -2, so the page 15 slot goes.
                                if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                                {
                                    if ((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum >= largestDistance)
                                    {
                                        largestDistance = (igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum;
                                        newIndex = i;
                                    }
                                }
                            }
                            if (newIndex == -1)
                            {
                                // If nothing lies ahead, the slot farthest behind is taken
                                // instead. The strict < against -1 skips a slot exactly one page
                                // behind.
                                largestDistance = -1;
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                                    {
                                        if ((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum < largestDistance)
                                        {
                                            largestDistance = (igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum;
                                            newIndex = i;
                                        }
                                    }
                                }
                            }
                        }
                        else if (dr == Direction.IncreasePageNum)
                        {
                            // Paging forwards mirrors this and overwrites the slot farthest
                            // behind, with an offset of -1 or less, first. With current page 10
                            // and slots at 4, 9 and 13, the offsets are -6, -1 and 3, so the page
                            // 4 slot goes.
                            largestDistance = -1;
                            for (int i = 0; i < igosooerweoowg.Count; i++)
                            {
                                if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                                {
                                    if ((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum <= largestDistance)
                                    {
                                        largestDistance = (igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum;
                                        newIndex = i;
                                    }
                                }
                            }
                            if (newIndex == -1)
                            {
                                // If nothing lies behind, the slot farthest ahead, with an offset
                                // of 1 or more, is taken.
                                largestDistance = 1;
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                                    {
                                        if ((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum >= largestDistance)
                                        {
                                            largestDistance = (igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum;
                                            newIndex = i;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (newIndex == -1)
                    {
                        // This runs only when no slot has been picked yet and applies the
                        // undirected rule, which needs a distance above 1. When every other tagged
                        // slot sits within one page of the current page, newIndex stays -1 and
                        // nothing is loaded.
                        largestDistance = 1;
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                            {
                                if (Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum) > largestDistance)
                                {
                                    largestDistance = Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - loopPageNum);
                                    newIndex = i;
                                }
                            }
                        }
                    }

                    // Reload that slot if found
                    if (newIndex != -1 && newIndex != slsooejgoemg)
                    {
                        // Only a BitmapImage source is frozen and detached here, and the slot's
                        // Tag is cleared together with it.
                        if (igosooerweoowg[newIndex].Source != null && igosooerweoowg[newIndex].Source is System.Windows.Media.Imaging.BitmapImage)
                        {
                            if ((igosooerweoowg[newIndex].Source as System.Windows.Media.Imaging.BitmapImage).CanFreeze)
                            {
                                (igosooerweoowg[newIndex].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                            }
                            igosooerweoowg[newIndex].Source = null;
                            igosooerweoowg[newIndex].Tag = null;
                            igosooerweoowg[newIndex].InvalidateArrange();
                            igosooerweoowg[newIndex].UpdateLayout();
                        }


                        // These load through the same calls as the free-slot pass, so a hidden
                        // control loads nothing into the chosen slot.
                        if (IsVisible && imgType == ImageType.Big)
                        {
                            var pageImg = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(pgnum, true, true, false, false, false, false, false);
                            if (pageImg != null && pageImg.sdfsd34235fgrs33 != null)
                            {
                                using (MemoryStream ms = new MemoryStream(pageImg.sdfsd34235fgrs33))
                                {
                                    BitmapImage bitmapImage = new BitmapImage();

                                    bitmapImage.BeginInit();
                                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bitmapImage.CreateOptions = BitmapCreateOptions.None;

                                    bitmapImage.StreamSource = ms;

                                    bitmapImage.EndInit();
                                    if (bitmapImage != null)
                                    {
                                        // The new bitmap replaces the slot's Source, then the
                                        // encoded bytes are released and the bitmap is frozen, as
                                        // in the free-slot pass.
                                        igosooerweoowg[newIndex].Source = bitmapImage;
                                        if (pageImg != null)
                                        {
                                            pageImg.sdfsd34235fgrs33 = null;
                                        }
                                        pageImg = null;
                                        if (bitmapImage != null)
                                        {
                                            bitmapImage.StreamSource = null;
                                        }
                                        if (bitmapImage.CanFreeze)
                                        {
                                            bitmapImage.Freeze();
                                        }
                                    }
                                }
                            }
                        }
                        else if (IsVisible && imgType == ImageType.Tiny)
                        {
                            var pageImg = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(pgnum, false, true, false, false, false, false, false);
                            if (pageImg != null && pageImg.sdfsd34235fgrs33 != null)
                            {
                                using (MemoryStream ms = new MemoryStream(pageImg.sdfsd34235fgrs33))
                                {
                                    BitmapImage bitmapImage = new BitmapImage();

                                    bitmapImage.BeginInit();
                                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bitmapImage.CreateOptions = BitmapCreateOptions.None;

                                    bitmapImage.StreamSource = ms;

                                    bitmapImage.EndInit();
                                    if (bitmapImage != null)
                                    {
                                        igosooerweoowg[newIndex].Source = bitmapImage;
                                        if (pageImg != null)
                                        {
                                            pageImg.sdfsd34235fgrs33 = null;
                                        }
                                        pageImg = null;
                                        if (bitmapImage != null)
                                        {
                                            bitmapImage.StreamSource = null;
                                        }
                                        if (bitmapImage.CanFreeze)
                                        {
                                            bitmapImage.Freeze();
                                        }
                                    }
                                }
                            }
                        }
                        else if (IsVisible && imgType == ImageType.Super)
                        {
                            // For Super, the slot is emptied a second time only after the Super
                            // bytes have arrived.
                            var pageImg = ew4r324dsfsd.shdfhjkk23983748237jdshfjsdhu7832sd(pgnum, false);
                            if (pageImg != null && pageImg.sdfsd34235fgrs33 != null)
                            {
                                if (igosooerweoowg[newIndex].Source != null && igosooerweoowg[newIndex].Source is System.Windows.Media.Imaging.BitmapImage && (igosooerweoowg[newIndex].Source as System.Windows.Media.Imaging.BitmapImage).CanFreeze)
                                {
                                    (igosooerweoowg[newIndex].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                                }
                                igosooerweoowg[newIndex].Source = null;
                                igosooerweoowg[newIndex].Tag = null;
                                igosooerweoowg[newIndex].InvalidateArrange();
                                igosooerweoowg[newIndex].UpdateLayout();

                                // As in the other branches, OnLoad decoding lets the stream be
                                // disposed while the frozen bitmap outlives it.
                                using (MemoryStream ms = new MemoryStream(pageImg.sdfsd34235fgrs33))
                                {
                                    BitmapImage bitmapImage = new BitmapImage();

                                    bitmapImage.BeginInit();
                                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bitmapImage.CreateOptions = BitmapCreateOptions.None;

                                    bitmapImage.StreamSource = ms;

                                    bitmapImage.EndInit();
                                    if (bitmapImage != null)
                                    {
                                        igosooerweoowg[newIndex].Source = bitmapImage;
                                        if (pageImg != null)
                                        {
                                            pageImg.sdfsd34235fgrs33 = null;
                                        }
                                        pageImg = null;
                                        if (bitmapImage != null)
                                        {
                                            bitmapImage.StreamSource = null;
                                        }
                                        if (bitmapImage.CanFreeze)
                                        {
                                            bitmapImage.Freeze();
                                        }
                                    }
                                }
                            }
                        }

                        // Tag the slot with the page it now shows
                        if (igosooerweoowg[newIndex].Source != null)
                        {
                            // The tag is written only when a Source is present. A slot whose image
                            // was cleared and not replaced stays untagged and counts as free in a
                            // later call.
                            igosooerweoowg[newIndex].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, pgnum, imgType);
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
