/*
 * Looks up the image of one page of a book, first in collections held in memory whose entries are
 * named "{dsf3r3d}_{page}_big.bmp" or "{dsf3r3d}_{page}_tiny.bmp". The first method checks the big
 * list, the tiny dictionary and two tiny lists, and only then renders the page from the PDF. To
 * render, it works under a lock, creates the shared PDFLibrary anew and opens either the whole PDF
 * or, when the book is split, the piece file that covers the page. It then finds the page, renders
 * it at a DPI fitted to the view and fills in the new page's fields. The second method checks the
 * same four collections in another order and never opens the PDF. Both methods return null when a
 * precondition is missing, a file is absent or an exception is thrown, and both run the same two
 * calls and flag test before looking.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DebenuPDFLibraryDLL1114;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using SyleVia.BookData;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Security.Cryptography;
using SyleVia.Controls;

namespace SyleVia.BookData
{
    /// <summary>
    /// A PDF stored in a book
    /// </summary>
    public partial class dfsdfderew : System.IDisposable
    {
        #region Public methods

        /// <summary>
        /// Find the requested page in the book. 
        /// A big page is the main picture on the right.
        /// A tiny page is similar to a big page, but is a bit smaller.
        /// A big page already in memory is returned first, otherwise a tiny page,
        /// which is rendered from the PDF when it is not in memory.
        /// </summary>
        /// <param Name="PgNum">The page to find</param>
        /// <returns>A page found in the book.</returns>
        public sdfjmsi3io2jijdkfjds afdsahi32ijdsnfjn3287864723hdfh72(int PgNum)
        {
            // Without gfhgf5645654fghgf there is nothing to look up or render; the same field is
            // also the last part of every PDF path built below.
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }
            if (!dfgdffdlgfdpp32mrbvcomo4er)
            {
                // Runs only while dfgdffdlgfdpp32mrbvcomo4er is false.
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            // Runs on every call just before sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is
            // tested, so anything it changes counts for that test.
            asdjnjui83289sj3998893248udfhuh32();

            // When the flag is false, the method gives up before touching any cache or the PDF.
            if (!sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return null;
            }

            // Any exception from the searches or from rendering lands in the empty catch at the
            // end, and the method returns null.
            try
            {
                sdfjmsi3io2jijdkfjds page = null;

                if (page == null)
                {
                    // Big names join dsf3r3d and the page number: dsf3r3d "7" with page 12 gives
                    // "7_12_big.bmp".
                    string fileName = dsf3r3d.ToString() + "_" + PgNum.ToString() + "_big.bmp";

                    for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                    {
                        // An entry counts only if it holds rendered data in sdfsd34235fgrs33 and
                        // belongs to this book, so empty entries or another book's entry with the
                        // same name are passed over.
                        if (llfdolpop3ep340fdklklf030fl030klf[i] != null && llfdolpop3ep340fdklklf030fl030klf[i].sdfsd34235fgrs33 != null
                            && llfdolpop3ep340fdklklf030fl030klf[i].sdfsdf3432fdsvre == dsf3r3d && llfdolpop3ep340fdklklf030fl030klf[i].dsfsd43234dgfsdf343 == fileName)
                        {
                            // A big page wins over every tiny one. The result of
                            // sdfsdjkji3288dsfjji3489u89dsfjsd is returned rather than the list
                            // entry, and its three string fields are left as they are.
                            return llfdolpop3ep340fdklklf030fl030klf[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                        }
                    }
                }


                // Unlike the second method, this does not test the dictionary for null; a null
                // dictionary throws, and the catch returns null.
                if (hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > 0 && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"))
                {
                    page = hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd[dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"];
                    if (page != null)
                    {
                        // The dictionary value is not handed out directly. The three string fields
                        // are then overwritten from fgfdgdfgfddf, ghjntytyertre and ghfghfg545
                        // with string.Copy, so the page gets its own string instances.
                        page = page.sdfsdjkji3288dsfjji3489u89dsfjsd();
                        page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                        page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                        page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                        return page;
                    }
                }

                for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                {
                    if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsd34235fgrs33 != null
                       && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == dsf3r3d && jdfsgoo4o43ofdgofgdoo43oo43or[i].dsfsd43234dgfsdf343 == dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp")
                    {
                        // sdfsdjkji3288dsfjji3489u89dsfjsd is applied to the entry and then again
                        // to its result before the fields are set.
                        page = jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                        if (page != null)
                        {
                            page = page.sdfsdjkji3288dsfjji3489u89dsfjsd();
                            page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                            page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                            page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                            return page;
                        }

                    }
                }

                if (page == null)
                {
                    // This is the last source in memory, searched with the same tiny name.
                    string fileName = dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp";

                    for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                    {
                        if (sfdko3o43030fmmb003mf003od[i] != null && sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 != null &&
                             sfdko3o43030fmmb003mf003od[i].sdfsdf3432fdsvre == dsf3r3d && sfdko3o43030fmmb003mf003od[i].dsfsd43234dgfsdf343 == fileName)
                        {
                            page = sfdko3o43030fmmb003mf003od[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                            // Stops at the first match in list order.
                            break;
                        }
                    }

                    if (page != null)
                    {
                        // what it gets is really small right now, not really big enough for a tiny picture.
                        page = page.sdfsdjkji3288dsfjji3489u89dsfjsd();
                        // Marked as a Tiny image with sdfsdfds4332df true; a page freshly rendered
                        // below gets false instead.
                        page.sdf3432dsfsdfds = SyleVia.Controls.ImageType.Tiny;
                        page.sdfsdfds4332df = true;
                        page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                        page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                        page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                        return page;
                    }
                }

                // Stays null unless all three path parts are set, and the block under the lock
                // then does nothing, so the method returns null.
                string BookFolderString = null;

                if (kyuhj5efdrkj43234df23 != null && jkhjhk54x45342543fdg3nyhj != null && jkhjg43543s435u6fhrf != null)
                {
                    BookFolderString = Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf);
                }

                // The lock serializes all use of the shared PDFLibrary and the file handle
                // kpdpgp34pdfggpo34p5r0p340fgd43, since each call closes, recreates and reopens
                // them.
                lock (dfgdf45435dfgg43)
                {
                    if (BookFolderString != null && gfhgf5645654fghgf != null)
                    {
                        if (!fgh43486bgrd4)
                        {
                            // The page count is read only while dfg435dfg345dfg43 holds 1 and
                            // fgh43486bgrd4 is false. It uses a separate short-lived library on
                            // the whole PDF under mcmnjernj3948dfjisjdkjj3s3d.
                            if (dfg435dfg345dfg43 == 1)
                            {

                                PDFLibrary countLibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);

                                if (countLibrary == null)
                                {
                                    return null;
                                }

                                // Loading is attempted only when Unlocked() reports 1 after this
                                // key is applied.
                                countLibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                                string pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                                if (countLibrary.Unlocked() == 1 && countLibrary.LoadFromFile(pdfPath, dfg345dfgdf) != 0)
                                {
                                    // The count is stored before
                                    // asfdsajiu32488dsfjij3i4j238udsfu32423df runs, so that call
                                    // sees the new value.
                                    dfg435dfg345dfg43 = countLibrary.PageCount();

                                    asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                    // Released on both branches, so the counting library never
                                    // outlives this block.
                                    countLibrary.ReleaseLibrary();
                                    countLibrary.LibraryVersion();
                                    countLibrary = null;
                                }
                                else
                                {
                                    countLibrary.ReleaseLibrary();
                                    countLibrary = null;
                                }
                            }
                        }


                        // With dfg4543ghgfhfgf set and fdg43gjhgf5 clear, the book is read from
                        // piece files, each covering pages gfgfhfdd43jg5434vbcxx through
                        // dsfg43587564fdghd3.
                        if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                        {
                            // An empty boundary list, or a range whose start equals its end, makes
                            // asfshfjshj2ui34uijhdfsiu823883djijdisjf run first; the same test is
                            // repeated before each later use of the range.
                            if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                            {
                                asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                            }


                            // Only a page outside the current range moves to another piece, and
                            // the handle of the old piece is closed first.
                            if (PgNum < gfgfhfdd43jg5434vbcxx || PgNum > dsfg43587564fdghd3)
                            {

                                if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                {
                                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                                }

                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                                // Sorting puts the boundaries in order so each adjacent pair
                                // bounds one range. With boundaries 0, 50, 100 and page 73, the
                                // pair 50 and 100 matches, giving start 51 and end 100. A page at
                                // or below the first boundary matches no pair and leaves the range
                                // as it was.
                                dfgs43534hfg.Sort();

                                for (int pb = 0; pb < dfgs43534hfg.Count; pb++)
                                {
                                    if (PgNum > dfgs43534hfg[pb] && PgNum <= dfgs43534hfg[pb + 1])
                                    {
                                        gfgfhfdd43jg5434vbcxx = dfgs43534hfg[pb] + 1;
                                        dsfg43587564fdghd3 = dfgs43534hfg[pb + 1];
                                        break;
                                    }
                                }

                            }
                        }

                        // Any library left from an earlier call is closed and released here, so
                        // each call works with a new PDFLibrary.
                        if (qp != null)
                        {
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            qp.ReleaseLibrary();
                            qp = null;
                        }
                        qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                        if (qp == null)
                        {
                            return null;
                        }
                        qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                        // If unlocking fails, the else branch below closes the handle and releases
                        // the library, and nothing is opened.
                        if (qp.Unlocked() == 1)
                        {
                            string pdfPath = null;
                            if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                            {
                                if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                {
                                    asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                }

                                pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                                // Piece files sit in a folder named by dsf3r3d and are named
                                // start_end_file, so range 51 to 100 gives "51_100_" followed by
                                // gfhgf5645654fghgf.
                                pdfPath = Path.Combine(pdfPath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                            }
                            else
                            {
                                pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                            }
                            // On this exit the library created above stays in place until the next
                            // call releases it at its start.
                            if (!(new FileInfo(pdfPath)).Exists)
                            {
                                // Without the file, just return.
                                dgf43543fdgfdf = true;
                                return null;
                            }


                            // The same second argument dfg345dfgdf is passed as when the page
                            // count was read. A return of 0 means the open failed, and the next
                            // block retries it.
                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(pdfPath, dfg345dfgdf);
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
                        }




                        // This second open attempt runs only if the handle is still 0 after the
                        // first, with the same path rules and the same exit when the file is
                        // missing.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                        {
                            string pdfPath = null;
                            if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                            {
                                if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                {
                                    asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                }
                                pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                                pdfPath = Path.Combine(pdfPath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                            }
                            else
                            {
                                pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                            }

                            if (pdfPath != null && !(new FileInfo(pdfPath)).Exists)
                            {
                                // Without the file, just return.
                                dgf43543fdgfdf = true;
                                return null;
                            }


                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(pdfPath, dfg345dfgdf);
                        }

                        // The page folder is the book folder plus dsf3r3d, and it is created if it
                        // does not exist.
                        string pageFolder = BookFolderString;

                        if (pageFolder != null)
                        {
                            pageFolder = Path.Combine(pageFolder, dsf3r3d.ToString());
                        }

                        if (pageFolder != null)
                        {
                            DirectoryInfo PdfPicSearch = new DirectoryInfo(pageFolder);
                            if (PdfPicSearch != null && !PdfPicSearch.Exists)
                            {
                                PdfPicSearch.Create();
                            }
                        }


                        // Rendering needs an open handle; without one the method returns null.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            int NewPage = 0;
                            if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                            {
                                if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                {
                                    asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                }

                                // Piece files number their pages from 1, so the book page is
                                // shifted: with start 51, book page 73 is page 23 of the piece.
                                NewPage = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum - gfgfhfdd43jg5434vbcxx + 1);

                            }
                            else
                            {
                                NewPage = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                            }

                            if (NewPage == 0)
                            {
                                /*
                                 * The page was not found.  Unload the library, reload it,
                                 * open the PDF again and retry finding the page, then
                                 * go forward from there to capture the image.
                                 */

                                // Can not find the selected page.
                                try
                                {
                                    // The whole PDF is reopened here, not the piece, so the page
                                    // is searched by its book number even in piece mode.
                                    // Exceptions in this retry are swallowed, so the code below
                                    // still sees NewPage.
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
                                        string pdfPath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                                        if (pdfPath != null && !(new FileInfo(pdfPath)).Exists)
                                        {
                                            // Without the file, just return.
                                            dgf43543fdgfdf = true;
                                            return null;
                                        }
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(pdfPath, dfg345dfgdf);
                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                        {
                                            NewPage = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                                        }
                                    }
                                }
                                catch { }

                            }
                            // NewPage is 0 when neither search found the page; the else branch
                            // then releases the library.
                            if (NewPage != 0)
                            {
                                try
                                {
                                    double pageHeight = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, NewPage);
                                    double pageWidth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, NewPage);

                                    // A page 1000 or more high, or 850 or more wide, sets
                                    // fdgdfb98433fb4, which this method never clears.
                                    if (pageHeight >= 1000 || pageWidth >= 850)
                                    {
                                        fdgdfb98433fb4 = true;
                                    }

                                    // Gives the DPI that fits the view in each direction: view
                                    // size divided by page size, times the base
                                    // sdfs34r8983284idsfjkjasjfd823dfh3. Convert.ToInt32 rounds to
                                    // the nearest integer.
                                    int widthDpi = Convert.ToInt32((jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / pageWidth * sdfs34r8983284idsfjkjasjfd823dfh3));
                                    int heightDpi = Convert.ToInt32((jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / pageHeight * sdfs34r8983284idsfjkjasjfd823dfh3));

                                    // The smallest of the base and the two fitted values is used,
                                    // so the base is a ceiling. With base 96, ViewWidth 400 and
                                    // width 600 give 64, ViewHeight 800 and height 800 give 96, so
                                    // 64 is used.
                                    int dpi = sdfs34r8983284idsfjkjasjfd823dfh3;

                                    if (widthDpi < dpi)
                                    {
                                        dpi = widthDpi;
                                    }
                                    if (heightDpi < dpi)
                                    {
                                        dpi = heightDpi;
                                    }

                                    if (page == null)
                                    {
                                        // page is always null here, since every earlier path that
                                        // found one has already returned.
                                        page = new sdfjmsi3io2jijdkfjds();
                                    }

                                    // The rendered data goes into sdfsd34235fgrs33, the field that
                                    // the cache searches require to be non-null.
                                    page.sdfsd34235fgrs33 = qp.DARenderPageToString(kpdpgp34pdfggpo34p5r0p340fgd43, NewPage, 0, dpi);

                                    // A failed render closes the file and releases the library
                                    // before returning null.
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
                                        catch { }
                                        return null;
                                    }

                                    // Counts successful renders.
                                    djfsoo3ei3848jdsfsakjksdajfi32u89423u++;

                                    // With dfgdf6745435hbvn4343bv clear, the file and library are
                                    // released right after rendering. When it is set, they stay
                                    // open after the return until the next call closes them at its
                                    // start.
                                    if (!dfgdf6745435hbvn4343bv && qp != null)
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
                                        // These fields make the page match the tiny lookups of
                                        // both methods: book from dsf3r3d, name
                                        // dsf3r3d_page_tiny.bmp, type Tiny and both flags false.
                                        page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                                        page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                                        page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                                        page.sdfsdf3432fdsvre = string.Copy(dsf3r3d);
                                        page.sdfasd34234dfds43 = PgNum;
                                        page.sdfsdfds4332df = false;
                                        page.sdfsji324u89ujsidjfijsij343 = false;
                                        page.sdf3432dsfsdfds = SyleVia.Controls.ImageType.Tiny;
                                        page.dsfsd43234dgfsdf343 = string.Copy(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp");
                                        return page;
                                    }
                                }
                                catch { try { if (qp != null) { if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0) { qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43); } kpdpgp34pdfggpo34p5r0p340fgd43 = 0; qp.LibraryVersion(); qp.ReleaseLibrary(); qp = null; } } catch { } }
                            }
                            else if (qp != null)
                            {
                                // The handle is set to 0 without DACloseFile before the library is
                                // released.
                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                qp.LibraryVersion();
                                qp.ReleaseLibrary();
                                qp = null;
                            }
                        }


                    }
                }


            }
            catch { }
            // Reached by every path that produced no page: missing folder parts, no open handle, a
            // page not found, or an exception.
            return null;
        }



        /// <summary> 
        /// This function only searches the memory for pages of the input page
        /// that are already available there.
        /// 
        /// A big page is the main picture on the right.
        /// A tiny page is similar to a big page, but is a bit smaller.
        /// A tiny page is looked for first, then a big page.
        /// </summary>
        /// <param Name="PgNum">The page to find</param>
        /// <returns>A page found in the book.</returns>
        public sdfjmsi3io2jijdkfjds adfsh92394uidsjfij328983724832ushdfjhu2783(int PgNum)
        {
            // Same guards as in the rendering lookup, plus the null checks on the collections
            // below.
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }
            if (!dfgdffdlgfdpp32mrbvcomo4er)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            asdjnjui83289sj3998893248udfhuh32();

            if (!sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return null;
            }
            // Null when sfdko3o43030fmmb003mf003od is null. The other lists are checked just
            // before they are searched, so a null later list ends the search at that point.
            if (sfdko3o43030fmmb003mf003od == null)
            {
                return null;
            }

            try
            {
                string fileName = dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp";

                // The dictionary is checked first here, while the rendering lookup checks the big
                // list first.
                if (hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd != null && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > 0 && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"))
                {
                    sdfjmsi3io2jijdkfjds page = hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd[dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"];
                    if (page != null)
                    {
                        // As in the rendering lookup, the copy gets its own string instances from
                        // fgfdgdfgfddf, ghjntytyertre and ghfghfg545.
                        page = page.sdfsdjkji3288dsfjji3489u89dsfjsd();
                        page.sdf343wdsfsdfds = string.Copy(fgfdgdfgfddf);
                        page.sdas4324dsfsd = string.Copy(ghjntytyertre);
                        page.dsfsd3423dfsdfd = string.Copy(ghfghfg545);
                        return page;
                    }
                }

                // List matches are returned as sdfsdjkji3288dsfjji3489u89dsfjsd gives them,
                // without the string fields or the Tiny marking that the rendering lookup sets.
                for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                {
                    if (sfdko3o43030fmmb003mf003od[i] != null && sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 != null && sfdko3o43030fmmb003mf003od[i].sdfsdf3432fdsvre == dsf3r3d && sfdko3o43030fmmb003mf003od[i].dsfsd43234dgfsdf343 == fileName)
                    {
                        return sfdko3o43030fmmb003mf003od[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                    }
                }


                // A null list here stops the search, so the big list is never reached.
                if (jdfsgoo4o43ofdgofgdoo43oo43or == null)
                {
                    return null;
                }

                for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                {
                    if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsd34235fgrs33 != null
                       && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == dsf3r3d && jdfsgoo4o43ofdgofgdoo43oo43or[i].dsfsd43234dgfsdf343 == fileName)
                    {
                        return jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                    }
                }

                if (llfdolpop3ep340fdklklf030fl030klf == null)
                {
                    return null;
                }

                // The big page is the last fallback here, unlike the rendering lookup, where it is
                // tried first.
                fileName = dsf3r3d.ToString() + "_" + PgNum.ToString() + "_big.bmp";

                for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                {
                    if (llfdolpop3ep340fdklklf030fl030klf[i] != null && llfdolpop3ep340fdklklf030fl030klf[i].sdfsd34235fgrs33 != null && llfdolpop3ep340fdklklf030fl030klf[i].sdfsdf3432fdsvre == dsf3r3d && llfdolpop3ep340fdklklf030fl030klf[i].dsfsd43234dgfsdf343 == fileName)
                    {
                        return llfdolpop3ep340fdklklf030fl030klf[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                    }
                }
            }
            catch { }
            // Null when nothing matched or a search threw; this method never renders.
            return null;



        }

        #endregion
    }
}
