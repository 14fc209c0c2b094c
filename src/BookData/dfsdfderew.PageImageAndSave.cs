/*
 * Renders single pages of a book's PDF into image data through a PDF library, delays and writes
 * saves of this object's state to an XML file, and builds an outline tree from the library's
 * bookmark handles. Rendering runs under a lock. It opens either the whole source file or a
 * segment file whose page range comes from a sorted list of split points, then renders at a size
 * capped at 200 and reduced by the view size. Save requests put this object in a shared static
 * queue and start a five-second DispatcherTimer; the save runs when a tick counter reaches a limit
 * that later requests push back. A background worker runs a note-loading handler and sets a done
 * flag that makes later calls return early.
 */
namespace SyleVia.BookData
{
    public partial class dfsdfderew : System.IDisposable
    {
        #region Methods

        /// <summary>
        /// Returns null when there is no file name, when
        /// sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false after the setup calls, when the
        /// source file is missing, or when page lookup or rendering fails. Otherwise it returns a
        /// new image object holding the rendered data and copies of four identifying strings.
        /// IsLoadSuper2 selects the Super2 image type and the larger scale factor of 324 instead of
        /// 256.
        /// </summary>
        public sdfjmsi3io2jijdkfjds shdfhjkk23983748237jdshfjsdhu7832sd(int PgNum, bool IsLoadSuper2)
        {
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }
            // Setup runs only while dfgdffdlgfdpp32mrbvcomo4er is false, but
            // asdjnjui83289sj3998893248udfhuh32 runs on every call, and the flag tested next must
            // be true afterwards for rendering to go on.
            if (!dfgdffdlgfdpp32mrbvcomo4er) fgddgmopo45io300dfgbvcvji9045i34();
            asdjnjui83289sj3998893248udfhuh32();
            if (!sdfuh8u38294832jdsfijf8932949jdfijij328udf2) return null;

            sdfjmsi3io2jijdkfjds pageImage = new sdfjmsi3io2jijdkfjds();

            // The library instance, the file handle and the segment range are fields shared by
            // calls, so the whole open, find and render sequence is kept under one lock and one
            // call cannot replace them while another is using them.
            lock (dfgdf45435dfgg43)
            {

                // The cache root is built only when all three path parts are set; with any of them
                // null, the block below is skipped and the method falls through to the final
                // return null.
                string bookCachePath = null;
                if (kyuhj5efdrkj43234df23 != null && jkhjhk54x45342543fdg3nyhj != null && jkhjg43543s435u6fhrf != null)
                    bookCachePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf);

                if (bookCachePath != null && gfhgf5645654fghgf != null)
                {

                    string reopenPath;
                    // Segment mode applies when dfg4543ghgfhfgf is true and fdg43gjhgf5 is false;
                    // gfgfhfdd43jg5434vbcxx and dsfg43587564fdghd3 are then the first and last
                    // page held by the current segment file, and
                    // asfshfjshj2ui34uijhdfsiu823883djijdisjf is called first whenever the split
                    // list is empty or the range is a single value.
                    if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                    {
                        if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                        {
                            asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                        }
                        // Example: with split points {0, 50, 100} and PgNum 73 outside the current
                        // range, the pair (50, 100) matches, so the range becomes 51 to 100; the
                        // open handle is dropped first because it belongs to the old segment.
                        if (PgNum < gfgfhfdd43jg5434vbcxx || PgNum > dsfg43587564fdghd3)
                        {//close the previous cache file and then, open a better one
                            if (qp != null)
                            {
                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            // The scan checks only neighbouring pairs, so the points must be in
                            // ascending order; a PgNum not above the first point or above the last
                            // matches no pair and leaves the range unchanged.
                            dfgs43534hfg.Sort();
                            for (int i = 0; i + 1 < dfgs43534hfg.Count; i++)
                            {
                                if (PgNum > dfgs43534hfg[i] && PgNum <= dfgs43534hfg[i + 1])
                                {
                                    gfgfhfdd43jg5434vbcxx = dfgs43534hfg[i] + 1;
                                    dsfg43587564fdghd3 = dfgs43534hfg[i + 1];
                                    break;
                                }
                            }
                        }
                    }

                    // A new library instance is created on every call and released before this
                    // method returns, apart from the paths that keep it. One kept by an earlier
                    // call is released first.
                    if (qp != null)
                    {
                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                        qp.ReleaseLibrary();
                    }
                    // Opening goes ahead only when Unlocked() returns 1 after the key from the
                    // static settings is applied; otherwise the else branch below discards the
                    // instance.
                    qp = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                    if (qp == null) return null;
                    if (qp != null) qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                    string sourcePath;
                    if (qp != null && qp.Unlocked() == 1)
                    {
                        sourcePath = null;
                        if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }
                            sourcePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                            // With the range 51 to 100, the last path part is "51_100_" followed
                            // by the file name in gfhgf5645654fghgf, placed in a folder named
                            // after dsf3r3d under the cache root.
                            sourcePath = System.IO.Path.Combine(sourcePath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                        }
                        else
                            sourcePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                        // A missing source sets dgf43543fdgfdf and ends the call with null.
                        if (sourcePath != null && !(new System.IO.FileInfo(sourcePath).Exists))
                        {
                            dgf43543fdgfdf = true;
                            return null;
                        }
                        // A returned handle of 0 means the open failed; the retry block further
                        // down handles that case.
                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(sourcePath, dfg345dfgdf);
                    }
                    else
                    {
                        // Unlock failed: any open handle is closed and the instance is released
                        // and cleared, so every later step is skipped and the method returns null.
                        if (qp != null)
                        {
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            qp.LibraryVersion();
                            qp.ReleaseLibrary();
                            qp = null;
                        }
                    }


                    // Runs only when the open above gave handle 0 on an unlocked instance. It
                    // rebuilds the same path and tries once more; if the handle is still 0, the
                    // render block is skipped.
                    if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                    {
                        reopenPath = null;
                        if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }
                            reopenPath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                            reopenPath = System.IO.Path.Combine(reopenPath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                        }
                        else
                            reopenPath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                        if (reopenPath != null && !(new System.IO.FileInfo(reopenPath).Exists))
                        {
                            dgf43543fdgfdf = true;
                            return null;
                        }
                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(reopenPath, dfg345dfgdf);
                    }

                    string serCachedPath = bookCachePath;
                    // Creates the cache root's dsf3r3d folder when missing, which is the folder
                    // the segment paths above point into.
                    if (serCachedPath != null) serCachedPath = System.IO.Path.Combine(serCachedPath, dsf3r3d.ToString());
                    if (serCachedPath != null)
                    {
                        System.IO.DirectoryInfo dioCached = new System.IO.DirectoryInfo(serCachedPath);
                        if (dioCached != null && !(dioCached.Exists))
                        {
                            dioCached.Create();
                        }
                    }

                    if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                    {
                        // Upper bound for the rendered size; the view-based values below can only
                        // lower it.
                        int renderWidthHeight = 200;
                        int pageHandle = 0;
                        if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                        {
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }
                            // A segment file holds only its own range, so the page number is made
                            // relative to it: PgNum 73 in segment 51 to 100 becomes page 73 - 51 +
                            // 1 = 23.
                            pageHandle = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum - gfgfhfdd43jg5434vbcxx + 1);
                        }
                        else
                            pageHandle = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);

                        // Fallback when the page was not found: a fresh library instance opens the
                        // whole source under the other root and looks up the absolute PgNum.
                        // Exceptions are swallowed; if one comes before the lookup finishes,
                        // pageHandle stays 0 and the method returns null.
                        if (pageHandle == 0)
                        {
                            try
                            {
                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                qp.LibraryVersion();
                                qp.ReleaseLibrary();
                                qp = null;

                                qp = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);

                                if (qp == null) return null;
                                qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                                if (qp.Unlocked() == 1)
                                {
                                    sourcePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                    if (sourcePath != null && !(new System.IO.FileInfo(sourcePath).Exists))
                                    {
                                        dgf43543fdgfdf = true;
                                        return null;
                                    }
                                    kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(sourcePath, dfg345dfgdf);
                                    if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                    {
                                        pageHandle = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                                    }
                                }
                            }
                            catch { }
                        }

                        if (pageHandle != 0)
                        {
                            try
                            {
                                double pageHeight = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, pageHandle);
                                double pageWidth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, pageHandle);

                                int renderH = renderWidthHeight;
                                // Example: ViewWidth 800 and pageWidth 612 give 800 / 612 * 256 ≈
                                // 334.6, rounded to 335; ViewHeight 600 and pageHeight 792 give
                                // 600 / 792 * 256 ≈ 193.9, rounded to 194. Note that h is taken
                                // from the widths and w from the heights, as written.
                                int  h = System.Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / pageWidth * 256);
                                int w = System.Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / pageHeight * 256);
                                pageImage.sdf3432dsfsdfds = SyleVia.Controls.ImageType.Super;

                                if (IsLoadSuper2)
                                {
                                    pageImage.sdf3432dsfsdfds = SyleVia.Controls.ImageType.Super2;
                                    // With the same sizes and factor 324, h ≈ 423.5 rounds to 424
                                    // and w ≈ 245.5 rounds to 245, so both stay above 200 and the
                                    // cap of 200 is used.
                                    h = System.Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / pageWidth * 324);
                                    w = System.Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / pageHeight * 324);
                                }

                                // renderH ends as the smallest of 200, h and w; in the 256 example
                                // above that is min(200, 335, 194) = 194.
                                if (h < renderH)
                                {
                                    renderH = h;
                                }
                                if (w < renderH)
                                {
                                    renderH = w;
                                }
                                pageImage.sdfsd34235fgrs33 = qp.DARenderPageToString(kpdpgp34pdfggpo34p5r0p340fgd43, pageHandle, 0, renderH);
                                // A null render result releases the library and returns null;
                                // errors during that cleanup are ignored.
                                if (pageImage.sdfsd34235fgrs33 == null)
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
                                    { }
                                    return null;
                                }
                                else
                                {
                                    // Counts successful renders; when the count goes from 20 to
                                    // 21, the memory check runs and the count restarts at 0, so
                                    // the check runs on every 21st successful render.
                                    afdshjoi3298uidsjfiji32489dsfujhj23d++;
                                    if (afdshjoi3298uidsjfiji32489dsfujhj23d > 20)
                                    {
                                        #region memory overflow check
                                        afdshjoi3298uidsjfiji32489dsfujhj23d = 0;
                                        // The GC heap above 350,000,000 bytes counts as high;
                                        // otherwise the process's paged memory above 200,000,000
                                        // bytes does. memorySize keeps whichever reading was
                                        // compared last, and failures reading process information
                                        // are ignored.
                                        long totalMemory = System.GC.GetTotalMemory(false);
                                        long memorySize = totalMemory;

                                        bool memoryHigh = false;
                                        if (totalMemory > 350000000)
                                            memoryHigh = true;

                                        if (!memoryHigh)
                                        {
                                            try
                                            {
                                                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                                                if (currentProcess != null)
                                                {
                                                    if ((memorySize = currentProcess.PagedMemorySize64) > 200000000)
                                                        memoryHigh = true;
                                                }
                                            }
                                            catch { }

                                        }
                                        if (memoryHigh)
                                        {
                                            // dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 works as a
                                            // baseline. It is lowered to any reading between
                                            // 200,000,000 and its current value, and the library
                                            // is released only when a reading exceeds it by more
                                            // than 20,000,000. Example: baseline 250,000,000 and
                                            // reading 275,000,000 cause a release and set the
                                            // baseline to 275,000,000, so a later reading of
                                            // 280,000,000 does not.
                                            if (memorySize > 200000000 && memorySize < dsfhajhi382387dfjh3u4u328dsisfjjksdfh832)
                                                dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = memorySize;
                                            if (memoryHigh && memorySize - dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 > 20000000)
                                            {
                                                dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = memorySize;

                                                if (qp != null)
                                                {
                                                    if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                        qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);

                                                    qp.LibraryVersion();
                                                    qp.ReleaseLibrary();
                                                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                                    qp = null;

                                                    fdgfds4536437564gfdfg433 = false;
                                                }
                                            }
                                            // This static call runs whenever memory counted as
                                            // high, whether or not the library was released just
                                            // before.
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                        }
                                        #endregion
                                    }

                                    // After a successful render, dfgdf6745435hbvn4343bv decides
                                    // the cleanup: when it is false, the library is fully released
                                    // and the reference cleared; otherwise the file is closed and
                                    // ReleaseLibrary is called, but the reference in the field is
                                    // not cleared.
                                    if (!dfgdf6745435hbvn4343bv && qp != null)
                                    {
                                        qp.LibraryVersion();
                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                        qp.ReleaseLibrary();
                                        qp = null;
                                    }
                                    else if (qp != null)
                                    {
                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);

                                        qp.ReleaseLibrary();
                                        qp.LibraryVersion();
                                    }
                                    if (pageImage != null && pageImage.sdfsd34235fgrs33 != null)
                                    {
                                        // String.Copy gives the image its own string instances of
                                        // the four identifying values.
                                        pageImage.sdf343wdsfsdfds = System.String.Copy(fgfdgdfgfddf);
                                        pageImage.sdas4324dsfsd = System.String.Copy(ghjntytyertre);
                                        pageImage.dsfsd3423dfsdfd = System.String.Copy(ghfghfg545);
                                        pageImage.sdfsdf3432fdsvre = System.String.Copy(dsf3r3d);

                                        return pageImage;
                                    }
                                    return null;
                                }

                            }
                            catch
                            {
                                // Any exception while reading page sizes or rendering releases the
                                // library and returns null; a failure during that cleanup is
                                // ignored as well.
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
                                { }
                                return null;
                            }

                        }
                        return null;

                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True when the page dictionary has an entry under the current key dfg43dfg4534dfg.
        /// </summary>
        public bool sfashio32iu9423ijdisjfi239sdfjn898934d()
        {
            if (dfgk34p0sd0034453dgfd.ContainsKey(dfg43dfg4534dfg))
                return true;
            return false;
        }

        /// <summary>
        /// A cached entry is loaded through sdf3242dsfsds when its dsfsdfds34324dfds flag is false
        /// and is then returned. Without an entry, the work and the OnlyCachedPage choice go to
        /// dfsgkdsk03429903428dui8382jdsfn832.
        /// </summary>
        public dfdsfds332 sdfjkj3299dsfjijdsikfj3924823df32423(bool OnlyCachedPage)
        {
            if (dfgk34p0sd0034453dgfd.ContainsKey(dfg43dfg4534dfg))
            {
                if (!dfgk34p0sd0034453dgfd[dfg43dfg4534dfg].dsfsdfds34324dfds)
                {
                    dfgk34p0sd0034453dgfd[dfg43dfg4534dfg].sdf3242dsfsds();
                }
                return dfgk34p0sd0034453dgfd[dfg43dfg4534dfg];
            }

            return dfsgkdsk03429903428dui8382jdsfn832(dfg43dfg4534dfg, OnlyCachedPage);

        }

        public void asfdsajiu32488dsfjij3i4j238udsfu32423df()
        {
            // These are the same guards as in the save method below: if any of the four static
            // lists holds this object's matching value, or either flag is set, no save is
            // scheduled.
            if (!dfgdffdlgfdpp32mrbvcomo4er) return;

            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(fgfdgdfgfddf))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(ghjntytyertre))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(ghfghfg545))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(dsf3r3d))
                return;

            if (fgfdgdfgfd || afdano9o32i4dgfoo32423odfs)
            {
                return;
            }
            // Set as soon as the guards pass, before either timer branch runs.
            afdjji32i4jsdjfjkj32i9898u34jhdfss = true;

            // Timer already running: other queue entries with the same dsf3r3d are removed, this
            // object is added if missing, and the save limit is pushed back.
            if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed != null && sfsajiu32488dsfhu3h24y88dyf8723dsfsed.IsEnabled && asdfsj9o234kjjdsfkjj3289u489983223 > 0)
            {
                bool isQueued = false;

                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i].dsf3r3d == dsf3r3d && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i] != this)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.RemoveAt(i);
                    }
                }

                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i] == this)
                    {
                        isQueued = true;
                        break;
                    }
                }

                if (!isQueued)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Add(this);
                }
                // Example: counter 3 and limit 8 give 8 - 3 = 5, which is no more than 8, so the
                // limit becomes 9 and the save waits longer; once the limit is more than 8 ahead
                // of the counter, further requests no longer extend it.
                if (sdfjoik2j39i489udf8u823u4jdfuhu832 - asdfsj9o234kjjdsfkjj3289u489983223 <= 8)
                    sdfjoik2j39i489udf8u823u4jdfuhu832++;
            }

            else if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed == null || !sfsajiu32488dsfhu3h24y88dyf8723dsfsed.IsEnabled || asdfsj9o234kjjdsfkjj3289u489983223 == 0)
            {
                // Starts a new wait when there is no timer, the timer is stopped, or the counter
                // is 0.
                if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed == null)
                    sfsajiu32488dsfhu3h24y88dyf8723dsfsed = new System.Windows.Threading.DispatcherTimer();

                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Interval = System.TimeSpan.FromSeconds(5);
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Tick += new System.EventHandler(SaveTimer_Tick);

                asdfsj9o234kjjdsfkjj3289u489983223 = 1;

                try
                {
                    bool isQueued = false;

                    // Every entry with this dsf3r3d is removed, this object included, and this
                    // object is then added back, so the queue ends with exactly one entry for this
                    // id, namely this object.
                    for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Count - 1; i >= 0; i--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i].dsf3r3d == dsf3r3d)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.RemoveAt(i);
                        }
                    }

                    if (!isQueued && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Contains(this))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Add(this);
                    }
                    // Exceptions while editing the queue or starting the timer are ignored; the
                    // counter has already been set to 1.
                    sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Start();

                }
                catch
                { }
            }
        }

        /// <summary>
        /// Each five-second tick either drops a stale timer, runs the save once the counter reaches
        /// the limit, or adds 2 to the counter.
        /// </summary>
        void SaveTimer_Tick(object sender, System.EventArgs e)
        {
            // A missing or disabled timer resets the counter to 0 and the limit to 8 and drops the
            // timer without saving.
            if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed == null || !sfsajiu32488dsfhu3h24y88dyf8723dsfsed.IsEnabled)
            {
                if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed != null)
                    sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Stop();

                asdfsj9o234kjjdsfkjj3289u489983223 = 0;
                sdfjoik2j39i489udf8u823u4jdfuhu832 = 8;

                sfsajiu32488dsfhu3h24y88dyf8723dsfsed = null;
                return;
            }
            else if (asdfsj9o234kjjdsfkjj3289u489983223 >= sdfjoik2j39i489udf8u823u4jdfuhu832)
            {
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Stop();


                asdfsj9o234kjjdsfkjj3289u489983223 = 0;
                sdfjoik2j39i489udf8u823u4jdfuhu832 = 8;

                sfsajiu32488dsfhu3h24y88dyf8723dsfsed = null;
                // Passing false makes the save also remove this object and same-id entries from
                // the queue.
                mnvjjewnj8328477328774328hdsjjs(false);

                return;
            }
            else if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed.IsEnabled)
            {
                asdfsj9o234kjjdsfkjj3289u489983223 += 2;


            }
        }

        /// <summary>
        /// Cancels a pending save: only entries that are this very object leave the queue, not
        /// others with the same id; the timer is then stopped and the counter and limit reset.
        /// </summary>
        public void sadfji39o249290jiksdjfju9sduij3i2j4ijdisf()
        {
            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Count - 1; i >= 0; i--)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i] == this)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.RemoveAt(i);
                }
            }

            if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed != null)
            {
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Stop();


                asdfsj9o234kjjdsfkjj3289u489983223 = 0;
                sdfjoik2j39i489udf8u823u4jdfuhu832 = 8;

                sfsajiu32488dsfhu3h24y88dyf8723dsfsed = null;
            }


        }

        /// <summary>
        /// Writes this object's state to an XML file named after dsf3r3d. With
        /// IsCalledBySettingManger true, the shared queue is left untouched.
        /// </summary>
        public void mnvjjewnj8328477328774328hdsjjs(bool IsCalledBySettingManger)
        {
            if (!dfgdffdlgfdpp32mrbvcomo4er) return;

            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(fgfdgdfgfddf))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(ghjntytyertre))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(ghfghfg545))
                return;
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(dsf3r3d))
                return;


            if (fgfdgdfgfd || afdano9o32i4dgfoo32423odfs)
            {
                return;
            }

            // The path is LocalApplicationData, then the cvhjdfh99348jijfidsji34sf3 folder, then
            // the three book path parts, each folder created if missing. A null part ends the call
            // before deeper folders are made and before anything is written.
            string ssdirectoryBookCachePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
            if (kyuhj5efdrkj43234df23 != null)
                ssdirectoryBookCachePath = System.IO.Path.Combine(ssdirectoryBookCachePath, kyuhj5efdrkj43234df23);
            else return;
            System.IO.DirectoryInfo bookDirectory = new System.IO.DirectoryInfo(ssdirectoryBookCachePath);
            if (!(bookDirectory.Exists))
            {
                bookDirectory.Create();
            }
            if (jkhjhk54x45342543fdg3nyhj != null)
                ssdirectoryBookCachePath = System.IO.Path.Combine(ssdirectoryBookCachePath, jkhjhk54x45342543fdg3nyhj);
            else return;
            System.IO.DirectoryInfo subBookDirectory = new System.IO.DirectoryInfo(ssdirectoryBookCachePath);
            if (!(subBookDirectory.Exists))
            {
                subBookDirectory.Create();
            }
            if (jkhjg43543s435u6fhrf != null)
                ssdirectoryBookCachePath = System.IO.Path.Combine(ssdirectoryBookCachePath, jkhjg43543s435u6fhrf);
            else return;
            System.IO.DirectoryInfo subBookSubDirectory = new System.IO.DirectoryInfo(ssdirectoryBookCachePath);
            if (!(subBookSubDirectory.Exists))
            {
                subBookSubDirectory.Create();
            }
            ssdirectoryBookCachePath = System.IO.Path.Combine(ssdirectoryBookCachePath, dsf3r3d.ToString() + ".xml");


            // The old file is deleted before the lock is taken; when serializer is null, the call
            // goes on without writing a new file.
            System.IO.FileInfo bookFile = new System.IO.FileInfo(ssdirectoryBookCachePath);
            if (bookFile.Exists)
            {
                bookFile.Delete();
            }

            // Writers that share this lock object cannot interleave their serialization.
            lock (dfgko4353o4i0fdg4543dfg34)
            {
                if (serializer != null)
                {
                    System.IO.Stream writer = new System.IO.FileStream(ssdirectoryBookCachePath, System.IO.FileMode.Create);
                    if (writer != null)
                    {
                        // Encoding.Unicode writes UTF-16, and closing the XmlTextWriter also
                        // closes the FileStream under it.
                        System.Xml.XmlWriter wtr = new System.Xml.XmlTextWriter(writer, System.Text.Encoding.Unicode);
                        //write to stream
                        if (wtr != null)
                        {
                            serializer.Serialize(wtr, this);
                            wtr.Close();
                        }
                    }
                }
            }


            if (!IsCalledBySettingManger)
            {
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Contains(this))
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Remove(this);
                }
            }
            if (!IsCalledBySettingManger)
            {
                // Also clears any other queue entry with the same dsf3r3d, so none of them
                // triggers a second save of this id.
                for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.Count - 1; i >= 0; i--)
                {
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343[i].dsf3r3d == dsf3r3d)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfbnhjh3j99iuisf343.RemoveAt(i);
                    }
                }
            }


            // Each non-null page in the dictionary gets fdgdsfg4342gf456435(false) after the save,
            // whether or not the file was written.
            foreach (dfdsfds332 page in dfgk34p0sd0034453dgfd.Values)
            {
                if (page != null)
                {
                    page.fdgdsfg4342gf456435(false);
                }
            }

        }

        /// <summary>
        /// Trims the ends, then drops every control character; for example "  Ch\t1\n " becomes
        /// "Ch\t1" after Trim and "Ch1" after the loop. A null input returns null.
        /// </summary>
        public static string adfsjkj329327487disuisfdjn34299sdf23(string inString)
        {
            if (inString == null) return null;
            inString = inString.Trim();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char item in inString)
            {
                if (!System.Char.IsControl(item))
                {
                    sb.Append(item);
                }
            }
            return sb.ToString();

        }

        /// <summary>
        /// Walks the outline below the handle sf324sdf23sdf depth-first and appends one node per
        /// titled entry to the given list, recursing into each node's child list. Nothing is added
        /// unless the library reports Unlocked() == 1; a null list returns at once, so a node whose
        /// child list is null gets no children.
        /// </summary>
        public void asfjkji32u43298f98983423jhjjds2sd(ref System.Collections.Generic.List<sdfji324ikjksdjfss> sdf3423fs, DebenuPDFLibraryDLL1114.PDFLibrary asdf324sdfsd, int sf324sdf23sdf)
        {
            if (sdf3423fs == null) return;
            if (asdf324sdfsd.Unlocked() == 1)
            {
                int outlineFirstChildHandle = asdf324sdfsd.GetFirstChildOutline(sf324sdf23sdf);
                if (outlineFirstChildHandle != 0)
                {
                    string s = asdf324sdfsd.OutlineTitle(outlineFirstChildHandle);

                    sdfji324ikjksdjfss node = new sdfji324ikjksdjfss();
                    // An entry whose title is null is skipped together with its whole subtree.
                    if (s != null)
                    {
                        // The title is cleaned of control characters, passed through
                        // sfd3423gfndofsg093o24i23idfi9923, and then XML-escaped, which replaces
                        // &, <, >, " and ' with entities.
                        node.asdf3423dsfsd = System.Security.SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(s)));
                        node.sdfs3432fds = asdf324sdfsd.GetOutlinePage(outlineFirstChildHandle);
                        node.sdfs3423dsfsdfds = outlineFirstChildHandle;

                        asfjkji32u43298f98983423jhjjds2sd(ref node.asdfs4523432df32, asdf324sdfsd, outlineFirstChildHandle);

                        sdf3423fs.Add(node);
                    }

                    // countTip stops the sibling walk after 200 siblings, so each level holds at
                    // most 201 nodes and a sibling chain that never returns 0 still ends.
                    for (int outlineNext = asdf324sdfsd.GetNextOutline(outlineFirstChildHandle), countTip = 0; outlineNext != 0 && countTip < 200; outlineNext = asdf324sdfsd.GetNextOutline(outlineNext), countTip++)
                    {
                        string s3 = asdf324sdfsd.OutlineTitle(outlineNext);

                        sdfji324ikjksdjfss node3 = new sdfji324ikjksdjfss();
                        if (s3 != null)
                        {
                            node3.asdf3423dsfsd = System.Security.SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(s3)));
                            node3.sdfs3432fds = asdf324sdfsd.GetOutlinePage(outlineNext);
                            node3.sdfs3423dsfsdfds = outlineNext;
                            asfjkji32u43298f98983423jhjjds2sd(ref node3.asdfs4523432df32, asdf324sdfsd, outlineNext);
                            sdf3423fs.Add(node3);
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Starts the note-loading handler on a background worker with this object as its argument,
        /// unless loading has already completed or is already running.
        /// </summary>
        public void safdju932894sduf8u382usdfds()
        {
            if (!dfgdffdlgfdpp32mrbvcomo4er) fgddgmopo45io300dfgbvcvji9045i34();

            if (ghtry456gd4339878656fv5 || sdjfo32i4ujijsdfikjij32ijsdf)
            { return; }

            sdjfo32i4ujijsdfikjij32ijsdf = true;

            System.ComponentModel.BackgroundWorker LoadAllNotesBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            if (LoadAllNotesBackgroundWorker != null)
            {
                LoadAllNotesBackgroundWorker.WorkerSupportsCancellation = true;
                LoadAllNotesBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(asdfsj234j899sdf98u832hjdshfujh3u2423s);
                LoadAllNotesBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(LoadAllNotesBackgroundWorker_RunWorkerCompleted);

                if (!LoadAllNotesBackgroundWorker.IsBusy)
                    LoadAllNotesBackgroundWorker.RunWorkerAsync(this);
            }
        }

        /// <summary>
        /// RunWorkerCompleted fires even when the DoWork handler threw, with the error in e.Error,
        /// so the done flag is set either way and later start calls return early.
        /// </summary>
        private void LoadAllNotesBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            sdjfo32i4ujijsdfikjij32ijsdf = false;

            ghtry456gd4339878656fv5 = true;
        }

        #endregion
    }
}
