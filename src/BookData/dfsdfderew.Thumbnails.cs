/*
 * Renders single PDF pages into small bitmap records for one book, and prunes that book's cache
 * folder of bitmap and PDF files. The single-page method first checks a dictionary and two
 * in-memory lists and renders only on a miss. The range method renders every page in its range
 * that is not yet in the sfdko3o43030fmmb003mf003od list and appends the results to that list, up
 * to a size limit. Both rendering methods hold the same lock while they create, unlock and use the
 * PDFLibrary instance and the file handle kept in shared fields. They reopen the file once when a
 * page lookup fails and release the library afterwards unless dfgdf6745435hbvn4343bv is true. The
 * two cleanup methods delete a bounded number of files per call and clear their own flag once
 * there is nothing left to do, so later calls return at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Collections.Generic;
using SyleVia.Controls;
using DebenuPDFLibraryDLL1114;

namespace SyleVia.BookData
{
    public partial class dfsdfderew:IDisposable
    {
        /// <summary>
        /// Returns the Tiny record for page PageNum, whose source name must match dsf3r3d. It
        /// searches, in order, the hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd dictionary by file-name
        /// key, then the jdfsgoo4o43ofdgofgdoo43oo43or list, then the sfdko3o43030fmmb003mf003od
        /// list, and only then renders through the PDF library. It returns null when the source
        /// name is unset, sdfuh8u38294832jdsfijf8932949jdfijij328udf2 stays false, the file is
        /// missing, the page cannot be found or rendered, or an exception reaches the outer catch.
        /// </summary>
        public sdfjmsi3io2jijdkfjds sdfjj39i289897384823dhfjhu287yrdhjnj878(int PageNum)
        {
            // Without a source file name there is nothing to open or look up, so the method stops
            // before touching any cache or the library.
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }

            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            asdjnjui83289sj3998893248udfhuh32();

            // This flag is read only after the preparation calls above have run; if it is still
            // false, nothing is looked up or rendered and the caller gets null.
            if (sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                return null;
            }

            // Both lists are created here when absent, so the range method and later searches find
            // an existing list; the jdfsgoo4o43ofdgofgdoo43oo43or list starts empty.
            if (sfdko3o43030fmmb003mf003od == null)
            {
                //Check important page list
                sfdko3o43030fmmb003mf003od = new List<sdfjmsi3io2jijdkfjds>(sdfs82389899dsfu32jhusduf879298sdfs);
            }
            if (jdfsgoo4o43ofdgofgdoo43oo43or == null)
            {
                //Check important page list
                jdfsgoo4o43ofdgofgdoo43oo43or = new List<sdfjmsi3io2jijdkfjds>();
            }

            try
            {
                // The key joins dsf3r3d, an underscore, the page number and "_tiny.bmp"; with
                // dsf3r3d equal to X, page 7 gives "X_7_tiny.bmp". Rendered records get the same
                // pattern in dsfsd43234dgfsdf343, so dictionary entries and list records share one
                // naming rule.
                if (hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd != null && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > 0 && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(dsf3r3d.ToString() + "_" + PageNum.ToString() + ("_tiny.bmp")))
                {
                    sdfjmsi3io2jijdkfjds pageImage = hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd[dsf3r3d.ToString() + "_" + PageNum.ToString() + ("_tiny.bmp")];
                    
                    if (pageImage != null)
                    {
                        // The value returned is what sdfsdjkji3288dsfjji3489u89dsfjsd gives for
                        // the stored entry, with its three string fields then set to copies of
                        // this object's current values. A null entry under the key falls through
                        // to the list searches.
                        pageImage = pageImage.sdfsdjkji3288dsfjji3489u89dsfjsd();
                        pageImage.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                        pageImage.sdas4324dsfsd = string.Copy(ghjntytyertre);
                        pageImage.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                        return pageImage;
                    }
                }

                // A record matches only when its sdfsdf3432fdsvre equals dsf3r3d and its
                // sdfasd34234dfds43 equals PageNum; the first match in list order is returned
                // through sdfsdjkji3288dsfjji3489u89dsfjsd.
                if (jdfsgoo4o43ofdgofgdoo43oo43or != null)
                {
                    for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                    {
                        if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == dsf3r3d && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfasd34234dfds43 == PageNum)
                        {
                            return jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                        }
                    }
                }

                // The same match rule runs against the list the range method fills, so pages
                // rendered ahead of time are served without opening the PDF file.
                if (sfdko3o43030fmmb003mf003od != null)
                {
                    for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                    {
                        if (sfdko3o43030fmmb003mf003od[i] != null && sfdko3o43030fmmb003mf003od[i].sdfsdf3432fdsvre == dsf3r3d && sfdko3o43030fmmb003mf003od[i].sdfasd34234dfds43 == PageNum)
                        {
                            return sfdko3o43030fmmb003mf003od[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                        }
                    }
                }

                // The range method locks the same object, so only one of them at a time replaces,
                // opens, renders with or releases the library instance and handle held in the
                // shared fields.
                lock (dfgdf45435dfgg43)
                {
                    if (gfhgf5645654fghgf != null)
                    {
                        // A new library instance is created on every call and assigned to the
                        // shared field. Whatever instance the field held before is released
                        // here first, together with its open handle.
                        if (qp != null)
                        {
                            // A handle of 0 is read throughout both methods as no open file, so it
                            // is set back to 0 after every close to keep later checks correct.
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            qp.LibraryVersion();
                            qp.ReleaseLibrary();
                            qp = null;
                        }

                        // The instance must be unlocked with UnlockKey and report Unlocked() == 1
                        // before the source file is opened; otherwise the else branch below
                        // releases it.
                        qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);

                        if (qp == null)
                        {
                            return null;
                        }

                        qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                        if (qp.Unlocked() == 1)
                        {
                            string filePath = null;

                            // The source path is the mcmnjernj3948dfjisjdkjj3s3d root joined with
                            // three folder segments and the file name in gfhgf5645654fghgf; the
                            // same path is rebuilt at each reopen below.
                            filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                            // A missing source file sets dgf43543fdgfdf and ends the call with
                            // null before any handle is opened.
                            if (new FileInfo(filePath).Exists == false)
                            {
                                //No exists Document
                                dgf43543fdgfdf = true;
                                return null;
                            }

                            // The handle returned here is kept in the shared field; the checks
                            // below treat 0 as an open that produced no file.
                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);
                        }
                        else if (qp != null)
                        {
                            // When unlocking fails, the instance is closed and released and the
                            // field set to null, so both blocks below are skipped and the method
                            // reaches its final return of null.
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }

                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            qp.LibraryVersion();
                            qp.ReleaseLibrary();
                            qp = null;
                        }

                        // This second open runs only when the instance is unlocked but the first
                        // attempt left the handle at 0; it rebuilds the path and checks the file
                        // again before opening.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                        {
                            string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                            if (filePath != null && new FileInfo(filePath).Exists == false)
                            {
                                //No exists Document
                                dgf43543fdgfdf = true;
                                return null;
                            }

                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);
                        }

                        // Rendering proceeds only with a live instance and a non-zero handle;
                        // otherwise control leaves the lock and the method returns null at its
                        // end.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            Int32 pageId = 0;
                            sdfjmsi3io2jijdkfjds pageImage = new sdfjmsi3io2jijdkfjds();
                            // The page number is mapped to a page ID, and an ID of 0 is read as
                            // page not found.
                            pageId = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PageNum);

                            // On a failed lookup the file and instance are dropped, a fresh
                            // instance is built, unlocked and opened, and the lookup is tried one
                            // more time. Any exception during this retry is swallowed; pageId is
                            // only assigned by the last retry step, so it stays 0 and rendering is
                            // skipped.
                            if (pageId == 0)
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

                                    if (qp == null)
                                    {
                                        return null;
                                    }

                                    qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                                    if (qp.Unlocked() == 1)
                                    {
                                        string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                        if (filePath != null && new FileInfo(filePath).Exists == false)
                                        {
                                            //No exists Document
                                            dgf43543fdgfdf = true;
                                            return null;
                                        }
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);

                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                        {
                                            // The retry lookup runs only when the reopen produced
                                            // a handle; otherwise pageId stays 0.
                                            pageId = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PageNum);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            } 

                            // A page still not found after the retry leaves pageImage without
                            // image data, so the final return of this block yields null.
                            if (pageId != 0)
                            {
                                try
                                {
                                    // A page width or height of 0 makes the quotients below
                                    // infinite; Convert.ToInt32 then throws OverflowException, and
                                    // the catch releases the file and the instance.
                                    double pageHeight = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, pageId);
                                    double pageWidth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, pageId);

                                    // This method only sets fdgdfb98433fb4 to true, for any page
                                    // at least 1000 high or at least 850 wide in the library's
                                    // page units, and never clears it.
                                    if (pageHeight >= 1000 || pageWidth >= 850)
                                    {
                                        fdgdfb98433fb4 = true;
                                    }

                                    // Each axis gets the resolution that scales the page to the
                                    // view: view size divided by page size, times the base in
                                    // sdfs34r8983284idsfjkjasjfd823dfh3. With a base of 72, a view
                                    // width of 300 and a page width of 600, widthDpi is 36.
                                    // Convert.ToInt32 rounds halves to the nearest even integer.
                                    Int32 widthDpi = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / pageWidth * sdfs34r8983284idsfjkjasjfd823dfh3);
                                    Int32 heightDpi = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / pageHeight * sdfs34r8983284idsfjkjasjfd823dfh3);
                                    Int32 dpi = sdfs34r8983284idsfjkjasjfd823dfh3;

                                    // The smallest of the base, widthDpi and heightDpi is used, so
                                    // the page fits both view dimensions and is never rendered
                                    // above the base resolution; with widthDpi 36 and heightDpi 50
                                    // on a base of 72, the result is 36.
                                    if (widthDpi < dpi)
                                    {
                                        dpi = widthDpi;
                                    }

                                    if (heightDpi < dpi)
                                    {
                                        dpi = heightDpi;
                                    }

                                    if (pageImage == null)
                                    {
                                        pageImage = new sdfjmsi3io2jijdkfjds();
                                    }

                                    // The rendered output is stored in sdfsd34235fgrs33, and a
                                    // null result is treated as a render failure.
                                    pageImage.sdfsd34235fgrs33 = qp.DARenderPageToString(kpdpgp34pdfggpo34p5r0p340fgd43, pageId, 0, dpi);

                                    // A render failure closes the file, releases the instance and
                                    // returns null at once, whatever the value of
                                    // dfgdf6745435hbvn4343bv.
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
                                        {
                                        }
                                        return null;
                                    }





                                    // The record is stamped with copies of this object's string
                                    // fields, its source name and page number, both booleans set
                                    // false and the type Tiny, so the list searches here and in
                                    // the range method can match it later.
                                    if (pageImage != null && pageImage.sdfsd34235fgrs33 != null)
                                    {
                                        pageImage.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                                        pageImage.sdas4324dsfsd = string.Copy(ghjntytyertre);
                                        pageImage.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                                        pageImage.sdfsdf3432fdsvre = string.Copy(dsf3r3d);
                                        pageImage.sdfasd34234dfds43 = PageNum;
                                        pageImage.sdfsdfds4332df = false;
                                        pageImage.sdfsji324u89ujsidjfijsij343 = false;


                                        pageImage.sdf3432dsfsdfds = ImageType.Tiny;
                                        // The range method compares this name field to avoid
                                        // listing the same page twice.
                                        pageImage.dsfsd43234dgfsdf343 = string.Copy(dsf3r3d.ToString() + "_" + PageNum.ToString() + ("_tiny.bmp"));

                                        // Only the list's existence is ensured here; the record
                                        // itself is not added to it.
                                        if (sfdko3o43030fmmb003mf003od == null)
                                        {
                                            //Check important page list
                                            sfdko3o43030fmmb003mf003od = new List<sdfjmsi3io2jijdkfjds>(sdfs82389899dsfu32jhusduf879298sdfs);
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any exception while measuring, rendering or stamping closes
                                    // the file and releases the instance; a second exception
                                    // during that cleanup is swallowed.
                                    try
                                    {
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
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Unless dfgdf6745435hbvn4343bv is true, the file and instance are
                            // released after each render; when it is true, they stay in the shared
                            // fields until a later call releases or replaces them.
                            if (dfgdf6745435hbvn4343bv == false && qp != null)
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

                            // A record counts as a result only when it carries image data, so a
                            // page that was never found returns null here.
                            return (pageImage != null && pageImage.sdfsd34235fgrs33 != null) ? pageImage : null;
                        }
                    }

                }
            }
            catch
            {
            }

            // Reached when the lock block exits without returning, for example after a failed
            // unlock, or when the outer catch swallowed an exception.
            return null;
        }

        /// <summary>
        /// Renders Tiny records for pages PgNumStart to PgNumEnd inclusive and appends them to the
        /// sfdko3o43030fmmb003mf003od list, where the single-page method finds them. It uses the
        /// same preparation checks, lock, path, open and retry steps as that method and skips pages
        /// already listed. It stops without finishing the range when the file is missing, a render
        /// returns null, or an exception reaches the outer catch.
        /// </summary>
        public void asdfdsj32i4jiojdfsij9i2ds(int PgNumStart, int PgNumEnd)
        {
            if (gfhgf5645654fghgf == null)
            {
                return;
            }

            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            asdjnjui83289sj3998893248udfhuh32();

            if (sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                return;
            }

            if (sfdko3o43030fmmb003mf003od == null)
            {
                //Check important page list
                sfdko3o43030fmmb003mf003od = new List<sdfjmsi3io2jijdkfjds>(sdfs82389899dsfu32jhusduf879298sdfs);
            }

            if (sfdko3o43030fmmb003mf003od == null)
            {
                return;
            }

            // The range is clamped to page 1 through dfg435dfg345dfg43; a start of -3 and an end
            // of 500 with a limit of 120 process pages 1 to 120. A start above the end leaves the
            // loop with nothing to render.
            PgNumStart = Math.Max(0 + 1, PgNumStart);
            PgNumEnd = Math.Min(PgNumEnd, dfg435dfg345dfg43);


            try
            {
                lock (dfgdf45435dfgg43)
                {
                    if (gfhgf5645654fghgf != null)
                    {
                        qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);

                        if (qp == null)
                        {
                            return;
                        }

                        // As in the single-page method, the instance must report Unlocked() == 1
                        // before the file is opened; otherwise it is released here and no page is
                        // rendered.
                        qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                        if (qp.Unlocked() == 1)
                        {
                            string filePath = null;

                            filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                            if (new FileInfo(filePath).Exists == false)
                            {
                                //No exists Document
                                dgf43543fdgfdf = true;
                                return;
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);
                        }
                        else if (qp != null)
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

                        // A second open is attempted when the first left the handle at 0, with the
                        // same missing-file check.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                        {
                            string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                            if (filePath != null && new FileInfo(filePath).Exists == false)
                            {
                                //No exists Document
                                dgf43543fdgfdf = true;
                                return;
                            }

                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);
                        }

                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            Int32 pageId = 0;

                            for (Int32 i = PgNumStart; i <= PgNumEnd; i++)
                            {
                                Boolean alreadyCached = false;
                                sdfjmsi3io2jijdkfjds pageImage;

                                // A page is skipped when any listed record already has this source
                                // name and page number, so overlapping range calls render each
                                // page once, as long as it was listed.
                                if (sfdko3o43030fmmb003mf003od != null)
                                {
                                    for (int f = 0; f < sfdko3o43030fmmb003mf003od.Count; f++)
                                    {
                                        if (sfdko3o43030fmmb003mf003od[f] != null && sfdko3o43030fmmb003mf003od[f].sdfsdf3432fdsvre == dsf3r3d && sfdko3o43030fmmb003mf003od[f].sdfasd34234dfds43 == i)
                                        {
                                            alreadyCached = true;
                                            break;
                                        }
                                    }
                                }

                                if (alreadyCached == false)
                                {
                                    pageImage = new sdfjmsi3io2jijdkfjds();
                                    // pageId is declared outside the loop but assigned here for
                                    // every page that is rendered, so no ID carries over between
                                    // pages.
                                    pageId = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, i);

                                    // A failed lookup triggers the same one-time release,
                                    // recreate, unlock, reopen and retry as in the single-page
                                    // method. If the instance cannot be recreated or the file is
                                    // missing, the whole range call returns.
                                    if (pageId == 0)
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

                                            if (qp == null)
                                            {
                                                return;
                                            }

                                            qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                                            if (qp.Unlocked() == 1)
                                            {
                                                string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                                if (filePath != null && new FileInfo(filePath).Exists == false)
                                                {
                                                    //No exists Document
                                                    dgf43543fdgfdf = true;
                                                    return;
                                                }

                                                kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);

                                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                {
                                                    pageId = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, i);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // An ID of 0 after the retry skips this page, and the loop
                                    // moves on to the next one.
                                    if (pageId != 0)
                                    {
                                        try
                                        {

                                            double pageHeight = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, pageId);
                                            double pageWidth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, pageId);


                                            // The resolution is chosen as in the single-page
                                            // method, the smallest of the base and the two scaled
                                            // values. Unlike there, fdgdfb98433fb4 is not set
                                            // here.
                                            Int32 widthDpi = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / pageWidth * sdfs34r8983284idsfjkjasjfd823dfh3);
                                            Int32 heightDpi = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / pageHeight * sdfs34r8983284idsfjkjasjfd823dfh3);
                                            Int32 dpi = sdfs34r8983284idsfjkjasjfd823dfh3;

                                            if (widthDpi < dpi)
                                            {
                                                dpi = widthDpi;
                                            }

                                            if (heightDpi < dpi)
                                            {
                                                dpi = heightDpi;
                                            }

                                            pageImage.sdfsd34235fgrs33 = qp.DARenderPageToString(kpdpgp34pdfggpo34p5r0p340fgd43, pageId, 0, dpi);

                                            // A null render releases the instance and returns from
                                            // the whole call, so later pages in the range are not
                                            // rendered.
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
                                                {
                                                }
                                                return;
                                            }

                                            if (pageImage != null && pageImage.sdfsd34235fgrs33 != null)
                                            {
                                                pageImage.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                                                pageImage.sdas4324dsfsd = string.Copy(ghjntytyertre);
                                                pageImage.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                                                pageImage.sdfsdf3432fdsvre = string.Copy(dsf3r3d);
                                                pageImage.sdfasd34234dfds43 = i;
                                                pageImage.sdfsdfds4332df = false;
                                                pageImage.sdfsji324u89ujsidjfijsij343 = false;


                                                pageImage.sdf3432dsfsdfds = ImageType.Tiny;
                                                pageImage.dsfsd43234dgfsdf343 = string.Copy(dsf3r3d.ToString() + "_" + i.ToString() + ("_tiny.bmp"));

                                                // Duplicates are found by the
                                                // "<dsf3r3d>_<page>_tiny.bmp" name field rather than
                                                // by source name and page number, so a record whose
                                                // name is already listed is not added again.
                                                Boolean alreadyListed = false;

                                                if (sfdko3o43030fmmb003mf003od == null)
                                                {
                                                    //Check important page list
                                                    sfdko3o43030fmmb003mf003od = new List<sdfjmsi3io2jijdkfjds>(sdfs82389899dsfu32jhusduf879298sdfs);
                                                }

                                                if (sfdko3o43030fmmb003mf003od != null)
                                                {
                                                    for (int h = 0; h < sfdko3o43030fmmb003mf003od.Count; h++)
                                                    {
                                                        if (sfdko3o43030fmmb003mf003od[h] != null && sfdko3o43030fmmb003mf003od[h].dsfsd43234dgfsdf343 == pageImage.dsfsd43234dgfsdf343)
                                                        {
                                                            alreadyListed = true;
                                                            break;
                                                        }
                                                    }

                                                    if (alreadyListed == false && sfdko3o43030fmmb003mf003od != null)
                                                    {
                                                        // While sfdsjnj3iisndfjnj3sdf is true the list grows
                                                        // without limit. Otherwise a record is added only
                                                        // while the count is 50 or less, so the list can
                                                        // reach 51 entries: at 50 the add happens, at 51 it
                                                        // does not. A page left out is rendered again by the
                                                        // next call that covers it.
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsjnj3iisndfjnj3sdf == true || sfdko3o43030fmmb003mf003od.Count <= 50)
                                                        {
                                                            sfdko3o43030fmmb003mf003od.Add(pageImage);
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        catch
                                        {

                                            // A per-page exception releases the file and instance
                                            // and sets the field to null. The loop goes on, and
                                            // the next page that needs a lookup then reaches the
                                            // outer catch, which ends the call.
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



                            // After the loop the file and instance are released, unless
                            // dfgdf6745435hbvn4343bv keeps them open for later calls.
                            if (dfgdf6745435hbvn4343bv == false && qp != null)
                            {
                                qp.LibraryVersion();
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);

                                qp.ReleaseLibrary();
                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                qp = null;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return;
        }

        /// <summary>
        /// Deletes up to ten *.bmp files per call from this book's cache folder, and only files
        /// whose names do not contain dsf3r3d. It runs only while fdgdfg34 is true and
        /// dfsdf432fdkgfnmskjsndfu893u849u2398928 is set.
        /// </summary>
        public void afdsjj3289899fdg3jkjjdsfjjdsfu324239s()
        {
            if (fdgdfg34 == false)
            {
                return;
            }

            DirectoryInfo cacheDirectory;

            // The cache folder uses the same three segments as the source path, but under the
            // asdfsajk3jkjisjdfij3jkjskdfs root and with dsf3r3d as the last folder name.
            cacheDirectory = new DirectoryInfo(Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString()));
            if (cacheDirectory != null && cacheDirectory.Exists == true)
            {
                // Only .bmp files directly in this folder are considered; when there are none,
                // fdgdfg34 is left set, so the next call checks again.
                FileInfo[] bitmapFiles = cacheDirectory.GetFiles("*.bmp");

                if (bitmapFiles.Length != 0)
                {
                    if (dfsdf432fdkgfnmskjsndfu893u849u2398928 != null)
                    {
                        Int32 deletedCount = 0;

                        // Files are visited from the end of the array GetFiles returned; that
                        // order is not sorted here, so which files go first depends on the file
                        // system.
                        for (Int32 index = bitmapFiles.Length - 1; index >= 0; index--)
                        {
                            // Files whose names contain dsf3r3d are kept; with dsf3r3d equal to X,
                            // "X_3_tiny.bmp" stays while a file named for another source is
                            // deleted.
                            if (bitmapFiles[index].Exists == true && bitmapFiles[index].Name.Contains(dsf3r3d) == false)
                            {
                                try
                                {
                                    bitmapFiles[index].Delete();
                                    deletedCount++;
                                }
                                catch
                                {
                                }

                                // The limit of ten counts only successful deletes, because a
                                // failed delete is swallowed before the counter is incremented.
                                if (deletedCount >= 10)
                                {
                                    break;
                                }
                            }
                        }

                        // When nothing could be deleted, fdgdfg34 is cleared so later calls return
                        // at once; a call that deletes even one file keeps the flag set, so the
                        // next call continues.
                        if (deletedCount == 0)
                        {
                            fdgdfg34 = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties this book's cache folder of *.bmp and then *.pdf files, up to three of each per
        /// call unless IsCleanAll is true. It clears fdgdf4534 once both kinds are finished in the
        /// same call.
        /// </summary>
        public void hasdfjh234huhsdfuhuh2873yhfjhh23432dfsd(bool IsCleanAll)
        {
            if (fdgdf4534 == false)
            {
                return;
            }

            DirectoryInfo cacheDirectory;
            cacheDirectory = new DirectoryInfo(Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString()));
            bool RemoveCache1 = false;
            bool RemoveCache2 = false;
            if (cacheDirectory != null && cacheDirectory.Exists == true)
            {
                FileInfo[] bitmapFiles;
                bitmapFiles = cacheDirectory.GetFiles("*.bmp");
                if (bitmapFiles.Length != 0)
                {
                    //DeleteAllNum = 3
                    Int32 deletedCount = 0;

                    // Unlike the other cleanup method, no file name is kept, so every .bmp file in
                    // the folder is a candidate.
                    for (Int32 index = bitmapFiles.Length - 1; index >= 0; index--)
                    {
                        if (bitmapFiles[index].Exists == true)
                        {
                            try
                            {
                                bitmapFiles[index].Delete();
                                deletedCount++;
                            }
                            catch
                            {
                            }

                            // With IsCleanAll false the loop stops after three successful deletes;
                            // with it true, every file is tried.
                            if (deletedCount >= 3 && IsCleanAll == false)
                            {
                                break;
                            }
                        }
                    }

                    // A pass counts as finished when it deleted every file found or none at all.
                    // With five bitmaps and IsCleanAll false, the first call deletes three
                    // (neither 0 nor 5). The next call finds two and deletes both (2 equals 2),
                    // which finishes the pass. On finishing, this object leaves the
                    // sdfsjhj3489sdiokj3s3d collection and asfdsajiu32488dsfjij3i4j238udsfu32423df
                    // runs.
                    if (deletedCount == 0 || deletedCount == bitmapFiles.Length)
                    {

                        // Contains is checked before Remove, so when both passes finish in one
                        // call, the second finds this object already removed and skips the
                        // removal.
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Contains(this))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Remove(this);
                        }

                        asfdsajiu32488dsfjij3i4j238udsfu32423df();

                        RemoveCache1 = true;
                    }
                }
                else
                {
                    // An empty bitmap list counts as a finished bitmap pass.
                    RemoveCache1 = true;
                }


                FileInfo[] pdfFiles;
                // PDF files in the same folder get the same bounded delete and the same finishing
                // rule as the bitmaps.
                pdfFiles = cacheDirectory.GetFiles("*.pdf");
                if (pdfFiles.Length != 0)
                {
                    //DeleteAllNum = 3
                    Int32 deletedCount = 0;

                    for (Int32 index = pdfFiles.Length - 1; index >= 0; index--)
                    {
                        if (pdfFiles[index].Exists == true)
                        {
                            try
                            {
                                pdfFiles[index].Delete();
                                deletedCount++;
                            }
                            catch
                            {
                            }

                            if (deletedCount >= 3 && IsCleanAll == false)
                            {
                                break;
                            }
                        }
                    }

                    if (deletedCount == 0 || deletedCount == pdfFiles.Length)
                    {

                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Contains(this))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsjhj3489sdiokj3s3d.Remove(this);
                        }

                        asfdsajiu32488dsfjij3i4j238udsfu32423df();

                        RemoveCache2 = true;
                    }
                }
                else
                {
                    RemoveCache2 = true;
                }

                // fdgdf4534 is cleared only when both passes finish in the same call; if the
                // folder does not exist, the flag stays set and later calls look again.
                if (RemoveCache2 && RemoveCache1)
                {
                    fdgdf4534 = false;
                }
            }
        }
    }
}
