/*
 * Renders one page of a book's PDF to image data held in a new sdfjmsi3io2jijdkfjds, or returns
 * null when any step fails. When dfg4543ghgfhfgf is true and fdg43gjhgf5 is false, the book is
 * read from split PDFs, each covering a page range bounded by neighbouring entries of the sorted
 * list dfgs43534hfg, and the requested page is mapped into the part that holds it. Otherwise, and
 * as a fallback when a page is not found in a part, the whole file under the
 * mcmnjernj3948dfjisjdkjj3s3d root is used. All work on the library instance in qp and its file
 * handle runs under a lock, and after a render the library is released, so the next call builds it
 * again.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using SyleVia.Controls;
using DebenuPDFLibraryDLL1114;



namespace SyleVia.BookData
{
    public partial class dfsdfderew
    {
        #region Page Rendering
        /// <summary>
        /// PgNum is a page number for the whole book; in split mode it is turned into a page number
        /// inside the part file. Null means the name was missing, a gate flag was false, a file was
        /// missing, the page was not found, or rendering failed.
        /// </summary>
        public sdfjmsi3io2jijdkfjds asdfhji932894jksdfj9293jdfjsj32uhuihdf(int PgNum)
        {
            // gfhgf5645654fghgf is the last segment of every PDF path built below, so nothing can
            // be located without it.
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }

            // The two calls run before sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is read, so the
            // gate below sees any state those calls leave.
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            asdjnjui83289sj3998893248udfhuh32();

            if (sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                return null;
            }

            // The page object is created before the lock, but it is only returned after image data
            // and the four text fields have been filled in.
            sdfjmsi3io2jijdkfjds page = new sdfjmsi3io2jijdkfjds();

            // The lock serializes access to qp, the handle in kpdpgp34pdfggpo34p5r0p340fgd43, the
            // page range fields and the memory counters, which are all read and replaced during
            // one call.
            lock (dfgdf45435dfgg43)
            {
                string bookFolder = null;

                // The folder is built only when all three path segments are set; if any is null,
                // bookFolder stays null and the method falls through to the final return null.
                if (kyuhj5efdrkj43234df23 != null && jkhjhk54x45342543fdg3nyhj != null && jkhjg43543s435u6fhrf != null)
                {
                    bookFolder = Path.Combine(Path.Combine(Path.Combine(
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, 
                        kyuhj5efdrkj43234df23), 
                        jkhjhk54x45342543fdg3nyhj), 
                        jkhjg43543s435u6fhrf);
                }

                if (bookFolder != null && gfhgf5645654fghgf != null)
                {
                    if (dfg4543ghgfhfgf == true && fdg43gjhgf5 == false)
                    {
                        // The range setup is called when there are no bounds yet, or when start
                        // equals end (an empty range); the same check is repeated before each
                        // later use of the range.
                        if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                        {
                            asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                        }

                        // The range is recomputed only when PgNum lies outside start..end,
                        // inclusive. A handle opened on the old part is closed first, so it cannot
                        // point at the wrong file.
                        if (PgNum < gfgfhfdd43jg5434vbcxx || PgNum > dsfg43587564fdghd3)
                        {
                            if (qp != null)
                            {
                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                {
                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                }
                            }

                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                            // Bounds are sorted so that neighbouring entries form ascending,
                            // non-overlapping ranges.
                            dfgs43534hfg.Sort();

                            for (int i = 0; i < dfgs43534hfg.Count - 1; i++)
                            {
                                // Each range is (lower, upper]. With bounds [0, 50, 100] and PgNum
                                // 73, i = 1 matches, so start = 51 and end = 100. If PgNum is at
                                // or below the first bound or above the last, nothing matches and
                                // the old range is kept.
                                if (PgNum > dfgs43534hfg[i] && PgNum <= dfgs43534hfg[i + 1])
                                {
                                    gfgfhfdd43jg5434vbcxx = dfgs43534hfg[i] + 1;
                                    dsfg43587564fdghd3 = dfgs43534hfg[i + 1];

                                    break;
                                }
                            }
                        }
                    }


                    // A library kept by an earlier call is released before the new one is made.
                    if (qp != null)
                    {
                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                        qp.ReleaseLibrary();
                    }
                    // A new library instance is created on every call, using the value in
                    // sadfj3ij9w9sd9jk399dmk3, and must be unlocked before any file call.
                    qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                    if (qp == null)
                    {
                        return null;
                    }

                    if (qp != null)
                    {
                        qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                    }

                    // Unlocked() returning 1 is the only state in which files are opened. In any
                    // other state the instance is released and qp set to null, which skips all
                    // later steps.
                    if (qp != null && qp.Unlocked() == 1)
                    {
                        string pdfPath = null;

                        if (dfg4543ghgfhfgf == true && fdg43gjhgf5 == false)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }

                            // The split-mode path is root/seg1/seg2/seg3/dsf3r3d/start_end_name.
                            // With start 51, end 100 and name N, the last segment is "51_100_N".
                            pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                                kyuhj5efdrkj43234df23),
                                jkhjhk54x45342543fdg3nyhj),
                                jkhjg43543s435u6fhrf),
                                dsf3r3d.ToString());
                            pdfPath = Path.Combine(pdfPath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + 
                                dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                        }
                        else
                        {
                            // The whole-book path uses a different root but the same three
                            // segments and the bare name.
                            pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                kyuhj5efdrkj43234df23),
                                jkhjhk54x45342543fdg3nyhj),
                                jkhjg43543s435u6fhrf),
                                gfhgf5645654fghgf);
                        }

                        if (pdfPath != null)
                        {
                            FileInfo fi = new FileInfo(pdfPath);
                            if (fi != null)
                            {
                                // A missing file sets dgf43543fdgfdf and ends the call; no open is
                                // attempted.
                                if (!fi.Exists)
                                {
                                    dgf43543fdgfdf = true;

                                    return null;
                                }
                            }
                        }

                        // The open result is kept as the handle; 0 means the open failed, and the
                        // next block tests for exactly that.
                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(pdfPath, dfg345dfgdf);
                    }
                    else if (qp != null)
                    {
                        // The handle is cleared along with the library, so no later step uses a
                        // handle from a released instance.
                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                        }

                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                        qp.LibraryVersion();
                        qp.ReleaseLibrary();
                        qp = null;
                    }

                    // This is a second attempt at opening. It runs only when the library is still
                    // unlocked but the first open left the handle at 0, and it builds the same
                    // path as before.
                    if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                    {
                        string pdfPath = null;

                        if (dfg4543ghgfhfgf == true && fdg43gjhgf5 == false)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }

                            pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                                kyuhj5efdrkj43234df23),
                                jkhjhk54x45342543fdg3nyhj),
                                jkhjg43543s435u6fhrf),
                                dsf3r3d.ToString());
                            pdfPath = Path.Combine(pdfPath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + 
                                dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                        }
                        else
                        {
                            pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                kyuhj5efdrkj43234df23),
                                jkhjhk54x45342543fdg3nyhj),
                                jkhjg43543s435u6fhrf),
                                gfhgf5645654fghgf);
                        }

                        if (pdfPath != null)
                        {
                            FileInfo fi = new FileInfo(pdfPath);
                            if (fi != null)
                            {
                                if (!fi.Exists)
                                {
                                    dgf43543fdgfdf = true;

                                    return null;
                                }
                            }
                        }

                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(pdfPath, dfg345dfgdf);
                    }

                    // The per-book folder for dsf3r3d is created if it does not exist, even when
                    // no file is open.
                    string exportFolder = bookFolder;
                    if (exportFolder != null)
                    {
                        exportFolder = Path.Combine(exportFolder, dsf3r3d.ToString());
                    }

                    if (exportFolder != null)
                    {
                        DirectoryInfo di = new DirectoryInfo(exportFolder);
                        if (di != null)
                        {
                            if (!di.Exists)
                            {
                                di.Create();
                            }
                        }
                    }

                    // Rendering needs both a live library and a non-zero handle; otherwise control
                    // goes straight to the final return null.
                    if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                    {
                        int scale = 180;
                        int nPageNumber = 0;

                        if (dfg4543ghgfhfgf == true && fdg43gjhgf5 == false)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }

                            // The whole-book page is shifted into the part. With start 51 and
                            // PgNum 73, the part page is 73 - 51 + 1 = 23.
                            nPageNumber = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum -
                                gfgfhfdd43jg5434vbcxx + 1);
                        }
                        else
                        {
                            nPageNumber = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                        }


                        // A result of 0 means the page was not found. The library is rebuilt and
                        // the whole-book file is opened, and there PgNum is looked up without any
                        // shift.
                        if (nPageNumber == 0)
                        {
                            try
                            {
                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                {
                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                }

                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                                qp.LibraryVersion();
                                qp.ReleaseLibrary();
                                qp = null;

                                qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                                if (qp != null)
                                {
                                    qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                                    if (qp.Unlocked() == 1)
                                    {
                                        // The fallback always uses the whole-book root, whatever
                                        // the split-mode flags say.
                                        string fallbackPath = Path.Combine(Path.Combine(Path.Combine( Path.Combine(
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                            kyuhj5efdrkj43234df23),
                                            jkhjhk54x45342543fdg3nyhj),
                                            jkhjg43543s435u6fhrf),
                                            gfhgf5645654fghgf);

                                        if (fallbackPath != null)
                                        {
                                            FileInfo fi = new FileInfo(fallbackPath);
                                            if (fi != null)
                                            {
                                                if (!fi.Exists)
                                                {
                                                    dgf43543fdgfdf = true;

                                                    return null;
                                                }
                                            }
                                        }

                                        // If this open fails, nPageNumber stays 0 and the render
                                        // block below is skipped. Exceptions in this recovery are
                                        // swallowed, with the same effect.
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(fallbackPath, dfg345dfgdf);

                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                        {
                                            nPageNumber = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (nPageNumber != 0)
                        {
                            try
                            {
                                // Width and height are read from the found page and used only to
                                // scale the render so that it fits the view.
                                double document_page_cropbox_height = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, nPageNumber);
                                double document_page_cropbox_width = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, nPageNumber);

                                int scale2 = scale;
                                // Each axis scale is view size / page size * 180, and the smallest
                                // of 180, the width scale and the height scale is used. With
                                // ViewWidth 1000 and page width 612, 1000 / 612 * 180 ≈ 294. With
                                // ViewHeight 700 and page height 792, 700 / 792 * 180 ≈ 159. So
                                // 159 is used. Convert.ToInt32 rounds to the nearest integer, and
                                // the result never exceeds 180.
                                int scale_width = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth
                                    / document_page_cropbox_width * 180.0);
                                int scale_heigth = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight
                                    / document_page_cropbox_height * 180.0);

                                page.sdf3432dsfsdfds = ImageType.Big;

                                if (scale_width < scale2)
                                {
                                    scale2 = scale_width;
                                }
                                if (scale_heigth < scale2)
                                {
                                    scale2 = scale_heigth;
                                }

                                // The render call takes the handle, the page found above, 0 and
                                // the scale, and returns the image data as a string; null means no
                                // image was made.
                                page.sdfsd34235fgrs33 = qp.DARenderPageToString(kpdpgp34pdfggpo34p5r0p340fgd43, nPageNumber, 0, scale2);

                                // A null render releases the library and ends the call before the
                                // render counter is incremented, so failed renders do not count
                                // toward the memory check.
                                if (page.sdfsd34235fgrs33 == null)
                                {
                                    try
                                    {
                                        if (qp != null)
                                        {
                                            qp.LibraryVersion();
                                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                            qp.ReleaseLibrary();
                                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                            qp = null;
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    return null;
                                }

                                djfsoo3ei3848jdsfsakjksdajfi32u89423u++;

                                // After each non-null render the counter goes up. When it passes
                                // 20, that is on the 21st render since the last reset, it returns
                                // to 0 and memory is checked.
                                if (djfsoo3ei3848jdsfsakjksdajfi32u89423u > 20)
                                {
                                    djfsoo3ei3848jdsfsakjksdajfi32u89423u = 0;

                                    long filez = GC.GetTotalMemory(false);

                                    long procMem = filez;

                                    bool collect = false;

                                    // The managed heap is checked first, with a limit of
                                    // 350,000,000 bytes. Only if it is under that limit is the
                                    // process paged memory read and compared with 200,000,000
                                    // bytes. Failure to read it is ignored.
                                    if (filez > 350000000)
                                    {
                                        collect = true;
                                    }

                                    if (collect == false)
                                    {
                                        try
                                        {
                                            Process proc = Process.GetCurrentProcess();

                                            if (proc != null)
                                            {
                                                procMem = proc.PagedMemorySize64;
                                                if (procMem > 200000000)
                                                {
                                                    collect = true;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    if (collect == true)
                                    {
                                        // When the check was triggered by the heap alone, procMem
                                        // still holds the heap figure. The stored baseline is
                                        // lowered whenever procMem is between 200,000,000 and the
                                        // baseline, so it follows memory back down.
                                        if (procMem > 200000000 && procMem < dsfhajhi382387dfjh3u4u328dsisfjjksdfh832)
                                        {
                                            dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = procMem;
                                        }

                                        // The library is released only when memory has grown more
                                        // than 20,000,000 bytes above the baseline, and the
                                        // baseline is then raised. With a baseline of 250,000,000
                                        // and procMem of 275,000,000, the gap is 25,000,000, so
                                        // the library is released and the baseline becomes
                                        // 275,000,000.
                                        if (collect == true && procMem - dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 > 20000000)
                                        {
                                            dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = procMem;

                                            if (qp != null)
                                            {
                                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                {
                                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                                }

                                                qp.LibraryVersion();
                                                qp.ReleaseLibrary();

                                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                                                qp = null;

                                                fdgfds4536437564gfdfg433 = false;
                                            }
                                        }

                                        // This static call runs on every check that found memory
                                        // over a limit, whether or not the library was released
                                        // just above.
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                    }
                                }

                                // After rendering, the library is released on every path; the
                                // image data in the page object no longer depends on it.
                                if (qp != null)
                                {
                                    if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                    {
                                        qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                    }

                                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                                    qp.LibraryVersion();
                                    qp.ReleaseLibrary();
                                    qp = null;
                                }

                                if (page != null && page.sdfsd34235fgrs33 != null)
                                {
                                    // string.Copy throws on a null source. So if any of these four
                                    // fields is null, the catch below runs and the call ends in
                                    // null, even though the image was made.
                                    page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                                    page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                                    page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                                    page.sdfsdf3432fdsvre = string.Copy(dsf3r3d);

                                    return page;
                                }
                            }
                            catch
                            {
                                // Any failure during measuring, rendering or filling the page
                                // releases the library, with its own errors swallowed, and control
                                // falls to the final return null.
                                try
                                {
                                    if (qp != null)
                                    {
                                        qp.LibraryVersion();
                                        qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                        qp.ReleaseLibrary();
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                        qp = null;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }


            // Every path that does not return a filled page ends here with null: no book folder,
            // no name, no handle, page not found, or a caught exception.
            return null;
        }
        #endregion
    }
}
