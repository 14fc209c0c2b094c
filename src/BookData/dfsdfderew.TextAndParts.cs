/*
 * Reads the text of one PDF page, groups its text blocks into rectangular regions, and splits PDFs
 * of 300 or more pages into part files so only one part is opened per read.
 * sdfhjsu3429ui23ujdfij92rudsf checks its cache and picks the part or the whole file. It then
 * opens the file read-only through a fresh PDF library instance under the lock dfgdf45435dfgg43,
 * extracts and cleans the blocks, and merges nearby rectangles into
 * sadfsjfjk32898432jdfjj328hdsfuh82. asfshfjshj2ui34uijhdfsiu823883djijdisjf computes part
 * boundaries into dfgs43534hfg, writes the missing part files and turns split mode on only when
 * every part exists. Both methods share the part range gfgfhfdd43jg5434vbcxx..dsfg43587564fdghd3,
 * the boundary list, the library qp and its handle, and both set dgf43543fdgfdf when a needed file
 * is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace SyleVia.BookData
{
    public partial class dfsdfderew : IDisposable
    {
        /// <summary>
        /// PDFのテキスト情報を更新
        /// </summary>
        /// <param name="asfsdnu323">頁番号（負の値は選択中のページ）</param>
        /// <param name="sdafsdf324g3">画像幅</param>
        /// <param name="dsfsdh8328hdf">画像高さ</param>
        public void sdfhjsu3429ui23ujdfij92rudsf(int asfsdnu323, double sdafsdf324g3, double dsfsdh8328hdf)
        {
            // Runs fgddgmopo45io300dfgbvcvji9045i34 when dfgdffdlgfdpp32mrbvcomo4er is false,
            // before any of the fields read below are used.
            if (!dfgdffdlgfdpp32mrbvcomo4er)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }


            // A zero image width or height gives nothing to lay out, so the call returns before
            // the cached page or the block lists are touched.
            if (sdafsdf324g3 == 0 || dsfsdh8328hdf == 0)
            {
                return;
            }
            // gfhgf5645654fghgf is the file name that goes into every path built below; without it
            // no file can be located.
            if (gfhgf5645654fghgf == null)
            {
                return;
            }

            // Cache check: if the same positive page is asked for again with the same image height
            // and width, and safnjhdsjfhui3287948u28dushfuh2dsf still holds items, the earlier
            // result is kept. Page 5 at 800 by 600 asked for twice is processed once.
            if (asfsdnu323 > 0
                && sdfasnfiu23i9ujdisf93294ujdsjfnuh82 == asfsdnu323
                && dsfsdh8328hdf == sdhfujjhuj3299ugvfnmncvjmnjhjsdikjaa9832jjnfdsgjh
                && sdafsdf324g3 == asdfhjdfhu23njadsnf82udsfw
                && safnjhdsjfhui3287948u28dushfuh2dsf.Count > 0)
            {
                return;
            }

            // Same cache check for a negative page number, which stands for the selected page and
            // is compared through dfg43dfg4534dfg instead of the argument.
            if (asfsdnu323 < 0
                && sdfasnfiu23i9ujdisf93294ujdsjfnuh82 == dfg43dfg4534dfg
                && dsfsdh8328hdf == sdhfujjhuj3299ugvfnmncvjmnjhjsdikjaa9832jjnfdsgjh
                && sdafsdf324g3 == asdfhjdfhu23njadsnf82udsfw
                && safnjhdsjfhui3287948u28dushfuh2dsf.Count > 0)
            {
                return;
            }


            // The requested page and image size are stored before any work is done, so they form
            // the cache key even if a later step returns early.
            if (asfsdnu323 < 0)
            {
                sdfasnfiu23i9ujdisf93294ujdsjfnuh82 = dfg43dfg4534dfg;
            }
            else
            {
                sdfasnfiu23i9ujdisf93294ujdsjfnuh82 = asfsdnu323;
            }
            sdhfujjhuj3299ugvfnmncvjmnjhjsdikjaa9832jjnfdsgjh = dsfsdh8328hdf;
            asdfhjdfhu23njadsnf82udsfw = sdafsdf324g3;

            // All result lists are emptied up front, so a call that returns early leaves no blocks
            // or regions from the previous page.
            if (sadfjhsdkjf32jr8923udskfj893289isjnf32 != null && sadfjhsdkjf32jr8923udskfj893289isjnf32.Count > 0)
            {
                sadfjhsdkjf32jr8923udskfj893289isjnf32.Clear();
            }
            sdfsdjdsjk88328yuhdfuy327y37uhdfuh72.Clear();
            sdfhsjjdfsh8328483u2jdfjkcxnm22s.Clear();
            sadfsjfjk32898432jdfjj328hdsfuh82.Clear();
            safnjhdsjfhui3287948u28dushfuh2dsf.Clear();

            // pageNumber is the absolute page in the whole document: the argument, or
            // dfg43dfg4534dfg when the argument is negative. A zero argument is passed through as
            // page 0.
            int pageNumber = 0;
            if (asfsdnu323 < 0)
            {
                pageNumber = dfg43dfg4534dfg;
            }
            else
            {
                pageNumber = asfsdnu323;
            }


            // The split method takes the same lock around loading the source. Monitor locks are
            // reentrant, so calling it from inside this block on the same thread does not block.
            lock (dfgdf45435dfgg43)
            {
                // Split mode is on when dfg4543ghgfhfgf is true and fdg43gjhgf5 is false. An empty
                // boundary list, or a range whose first and last page are equal, counts as parts
                // not yet prepared.
                if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                {
                    if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                    {
                        asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                    }
                    // If pageNumber lies outside the current part range, any open handle belongs
                    // to another part file. The handle is closed and the range is moved to the
                    // part that holds the page.
                    if (pageNumber < gfgfhfdd43jg5434vbcxx || pageNumber > dsfg43587564fdghd3)
                    {
                        if (qp != null)
                        {
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                        }
                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

                        dfgs43534hfg.Sort();
                        // Boundaries are cumulative last pages starting at 0, for example [0, 150,
                        // 300, 450]. Page 320 meets 300 < 320 <= 450, which gives the range
                        // 301..450.
                        for (int i = 0; i < dfgs43534hfg.Count; i++)
                        {
                            if (pageNumber > dfgs43534hfg[i] && pageNumber <= dfgs43534hfg[i + 1])
                            {
                                gfgfhfdd43jg5434vbcxx = dfgs43534hfg[i] + 1;
                                dsfg43587564fdghd3 = dfgs43534hfg[i + 1];
                                break;
                            }
                        }
                    }
                }
                // A new library instance is created for every call and released at the end, so no
                // handle stays open between calls. One kept by another call is released first.
                if (qp != null)
                {
                    if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                    qp.ReleaseLibrary();
                }
                // The constructor argument and the key given to UnlockKey both come from
                // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks. No file is opened unless Unlocked()
                // returns 1.
                qp = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                if (qp == null)
                {
                    return;
                }
                qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                if (qp.Unlocked() == 1)
                {
                    string filePath = null;
                    if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                    {
                        if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                        {
                            asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                        }

                        // Part files are stored under asdfsajk3jkjisjdfij3jkjskdfs, then the three
                        // folder names and dsf3r3d, and are named first_last_ followed by
                        // gfhgf5645654fghgf, for example 301_450_. This is the pattern the split
                        // method writes.
                        filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                        filePath = Path.Combine(filePath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                    }
                    else if (gfhgf5645654fghgf != null)
                    {
                        // Outside split mode the whole file at fgh5654gfhfgh45 is read.
                        filePath = fgh5654gfhfgh45;
                    }

                    if (filePath == null)
                    {
                        return;
                    }

                    FileInfo fileInfo = new FileInfo(filePath);
                    // A missing file sets dgf43543fdgfdf and ends the call. A FileInfo built from
                    // a path is not null, so Exists alone decides.
                    if (fileInfo != null && !fileInfo.Exists)
                    {
                        dgf43543fdgfdf = true;
                        return;
                    }

                    // The returned handle is kept in kpdpgp34pdfggpo34p5r0p340fgd43; 0 means no
                    // file is open, which the next block checks.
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

                // Second open attempt, made when the library is unlocked but the first open left
                // the handle at 0. The path is built the same way as above.
                if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 && qp.Unlocked() == 1)
                {
                    string filePath = null;
                    if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                    {
                        if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                        {
                            asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                        }

                        filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                        filePath = Path.Combine(filePath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                    }
                    else
                    {
                        filePath = fgh5654gfhfgh45;
                    }

                    if (filePath == null)
                    {
                        return;
                    }

                    FileInfo fileInfo = new FileInfo(filePath);
                    if (fileInfo != null && !fileInfo.Exists)
                    {
                        dgf43543fdgfdf = true;
                        return;
                    }

                    kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);

                }

                if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                {
                    int page = 0;
                    if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                    {
                        if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                        {
                            asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                        }
                        // In split mode the page number is made relative to the part. With the
                        // range 301..450, absolute page 320 becomes 320 - 301 + 1 = 20.
                        page = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, pageNumber - gfgfhfdd43jg5434vbcxx + 1);
                    }
                    else
                    {
                        page = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, pageNumber);
                    }

                    // DAFindPage returns 0 when the page was not found in the open file. The
                    // library is then rebuilt, the complete source under
                    // mcmnjernj3948dfjisjdkjj3s3d is opened, and the absolute pageNumber is looked
                    // up there.
                    if (page == 0)
                    {
                        // Any exception in this fallback is caught and ignored, which leaves page
                        // at 0 so that no text is extracted.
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

                            qp = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                            if (qp == null)
                            {
                                return;
                            }
                            qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                            if (qp.Unlocked() == 1)
                            {

                                string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                                if (filePath == null)
                                {
                                    return;
                                }

                                FileInfo fileInfo = new FileInfo(filePath);
                                if (fileInfo != null && !fileInfo.Exists)
                                {
                                    dgf43543fdgfdf = true;
                                    return;
                                }

                                kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(filePath, dfg345dfgdf);

                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                {
                                    page = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, pageNumber);
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                    if (page != 0)
                    {
                        // The origin is set to option 1 and the extraction area to all zeros
                        // before the page text is taken with option 6. The page height and width
                        // read next go, together with the image size, to the block reader.
                        qp.SetOrigin(1);
                        qp.DASetTextExtractionArea(0, 0, 0, 0);
                        string pageText = qp.DAExtractPageText(kpdpgp34pdfggpo34p5r0p340fgd43, page, 6);
                        double pageHeight = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, page);      //PDFの高さ
                        double pageWidth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, page);            //PDFの幅

                        PDFCSVReader lookupCSV = new PDFCSVReader();

                        if (pageText != null)
                        {
                            // ReadPDFTextBlock turns the extracted text into PDFTextBlock items,
                            // using both the PDF page size and the image size from the arguments.
                            sadfjhsdkjf32jr8923udskfj893289isjnf32 = lookupCSV.ReadPDFTextBlock(pageText, pageHeight, pageWidth, sdafsdf324g3, dsfsdh8328hdf);

                            if (sadfjhsdkjf32jr8923udskfj893289isjnf32 != null && sadfjhsdkjf32jr8923udskfj893289isjnf32.Count > 0)
                            {
                                // Only blocks whose Text has at least one character that is not
                                // white space are kept, in their original order.
                                List<PDFTextBlock> nonEmptyBlocks = new List<PDFTextBlock>(sadfjhsdkjf32jr8923udskfj893289isjnf32.Count);
                                int nonEmptyCount = 0;
                                for (int i = 0; i < sadfjhsdkjf32jr8923udskfj893289isjnf32.Count; i++)
                                {
                                    if (!string.IsNullOrEmpty(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].Text)
                                        && !string.IsNullOrWhiteSpace(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].Text)
                                        && sadfjhsdkjf32jr8923udskfj893289isjnf32[i].Text.Length > 0)
                                    {
                                        nonEmptyBlocks.Add(sadfjhsdkjf32jr8923udskfj893289isjnf32[i]);
                                        nonEmptyCount++;
                                    }
                                }

                                List<PDFTextBlock> trimmedBlocks = new List<PDFTextBlock>(nonEmptyCount);
                                for (int i = 0; i < nonEmptyCount; i++)
                                {
                                    trimmedBlocks.Add(nonEmptyBlocks[i]);
                                }
                                // Line breaks and tabs become spaces and the ends are trimmed, so
                                // "ab\r\ncd\t" becomes "ab  cd" with two spaces. These assignments
                                // change the block objects in place.
                                for (int i = 0; i < nonEmptyCount; i++)
                                {
                                    trimmedBlocks[i].Text = trimmedBlocks[i].Text.Replace("\r", " ");
                                    trimmedBlocks[i].Text = trimmedBlocks[i].Text.Replace("\n", " ");
                                    trimmedBlocks[i].Text = trimmedBlocks[i].Text.Replace("\t", " ");
                                    trimmedBlocks[i].Text = trimmedBlocks[i].Text.Trim();
                                }

                                // The cleaned list replaces sadfjhsdkjf32jr8923udskfj893289isjnf32
                                // as the page's block list.
                                sadfjhsdkjf32jr8923udskfj893289isjnf32 = new List<PDFTextBlock>(trimmedBlocks);

                                sadfsjfjk32898432jdfjj328hdsfuh82.Clear();

                                // First pass: each block's bounding rectangle joins the first
                                // region in sadfsjfjk32898432jdfjj328hdsfuh82 that touches the
                                // block grown by 20 on every side. If no region touches it, the
                                // block starts a new region.
                                for (int i = 0; i < sadfjhsdkjf32jr8923udskfj893289isjnf32.Count; i++)
                                {
                                    //クライアント座標変換用にRectを変換する
                                    Rect blockRect = new Rect();
                                    // p1 and p4 give the left edge, p2 and p3 the right edge, p3
                                    // and p4 the smaller Y and p1 and p2 the larger Y. With p1
                                    // (10,50), p2 (60,50), p3 (60,30) and p4 (10,30), the
                                    // rectangle is X 10, Y 30, width 50, height 20.
                                    blockRect.X = Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p1.X, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p4.X);
                                    blockRect.Y = Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p3.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p4.Y);
                                    blockRect.Width = Math.Abs(Math.Max(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p2.X, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p3.X) - Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p1.X, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p4.X));
                                    blockRect.Height = Math.Abs(Math.Max(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p1.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p2.Y) - Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p3.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[i].p4.Y));

                                    Rect marginRect = new Rect();
                                    // The margin rectangle is 40 wider and taller than the block,
                                    // with X and Y floored at 0 and width and height capped at the
                                    // page size. On a larger page the block above gives X 0, Y 10,
                                    // width 90, height 60.
                                    marginRect.X = Math.Max(0, blockRect.X - 20);
                                    marginRect.Y = Math.Max(0, blockRect.Y - 20);
                                    marginRect.Width = Math.Min(pageWidth, blockRect.Width + 40);
                                    marginRect.Height = Math.Min(pageHeight, blockRect.Height + 40);

                                    bool merged = false;

                                    for (int j = 0; j < sadfsjfjk32898432jdfjj328hdsfuh82.Count; j++)
                                    {
                                        if (sadfsjfjk32898432jdfjj328hdsfuh82[j].IntersectsWith(marginRect))
                                        {
                                            // Only the block itself, not its margin, is united
                                            // into the region, so a region grows by the real text
                                            // extent.
                                            sadfsjfjk32898432jdfjj328hdsfuh82[j] = Rect.Union(sadfsjfjk32898432jdfjj328hdsfuh82[j], blockRect);
                                            merged = true;
                                            break;
                                        }
                                    }
                                    if (!merged)
                                    {
                                        sadfsjfjk32898432jdfjj328hdsfuh82.Add(blockRect);
                                    }

                                }


                                // Second pass: the first pass compares each block only with the
                                // first touching region, so regions can overlap after they grow.
                                // Each region is united with every already-rebuilt region it
                                // intersects, and the union replaces them.
                                List<Rect> rects = new List<Rect>();
                                rects.AddRange(sadfsjfjk32898432jdfjj328hdsfuh82);
                                sadfsjfjk32898432jdfjj328hdsfuh82.Clear();

                                List<Rect> overlapping = new List<Rect>();
                                for (int i = 0; i < rects.Count; i++)
                                {
                                    overlapping.Clear();
                                    for (int j = 0; j < sadfsjfjk32898432jdfjj328hdsfuh82.Count; j++)
                                    {
                                        if (sadfsjfjk32898432jdfjj328hdsfuh82[j].IntersectsWith(rects[i]))
                                        {
                                            overlapping.Add(sadfsjfjk32898432jdfjj328hdsfuh82[j]);
                                        }
                                    }


                                    if (overlapping.Count > 0)
                                    {
                                        for (int j = 0; j < overlapping.Count; j++)
                                        {
                                            for (int k = 0; k < sadfsjfjk32898432jdfjj328hdsfuh82.Count; k++)
                                            {
                                                if (overlapping[j] == sadfsjfjk32898432jdfjj328hdsfuh82[k])
                                                {
                                                    sadfsjfjk32898432jdfjj328hdsfuh82.RemoveAt(k);
                                                }
                                            }
                                        }


                                        // The union starts from the current region and takes in
                                        // each overlapping one. For example, (0,0,50,20) and
                                        // (40,10,30,30) give (0,0,70,40).
                                        Rect unionRect = rects[i];
                                        for (int j = 0; j < overlapping.Count; j++)
                                        {
                                            unionRect = Rect.Union(unionRect, overlapping[j]);
                                        }
                                        // The Contains check stops an identical rectangle from
                                        // being listed twice.
                                        if (!sadfsjfjk32898432jdfjj328hdsfuh82.Contains(unionRect))
                                        {
                                            sadfsjfjk32898432jdfjj328hdsfuh82.Add(unionRect);
                                        }

                                    }
                                    else
                                    {
                                        sadfsjfjk32898432jdfjj328hdsfuh82.Add(rects[i]);
                                    }
                                }
                                // Called once the final regions are in
                                // sadfsjfjk32898432jdfjj328hdsfuh82. It is reached only when the
                                // reader returned at least one block.
                                sdfjjkfhgmnjdfg8832832y8723jsfjhdsj322();

                            }
                        }
                    }

                    // This path closes the handle, releases the library and clears qp, so the next
                    // call starts with neither. fdgfds4536437564gfdfg433 is then reset to false.
                    if (qp != null)
                    {
                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                        }
                        qp.LibraryVersion();

                        qp.ReleaseLibrary();
                    }
                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                    qp = null;

                    fdgfds4536437564gfdfg433 = false;
                }
            }
        }

        /// <summary>
        /// PDFファイルをマルチページスキャンモードにするための
        /// ファイルを用意
        /// </summary>
        private void asfshfjshj2ui34uijhdfsiu823883djijdisjf()
        {
            if (gfhgf5645654fghgf == null) { return; }
            // Runs fgddgmopo45io300dfgbvcvji9045i34 when dfgdffdlgfdpp32mrbvcomo4er is false, as
            // the page reader does.
            if (!dfgdffdlgfdpp32mrbvcomo4er)
            {
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            // All three folder fields and the file name go into the source path under
            // mcmnjernj3948dfjisjdkjj3s3d, so any null stops the preparation.
            if (kyuhj5efdrkj43234df23 == null
                || jkhjhk54x45342543fdg3nyhj == null
                || jkhjg43543s435u6fhrf == null
                || gfhgf5645654fghgf == null)
            {
                return;
            }

            string filePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
            FileInfo fileInfo = new FileInfo(filePath);
            // A missing source sets dgf43543fdgfdf, the same flag the page reader sets for a
            // missing file.
            if (fileInfo != null && !fileInfo.Exists)
            {
                dgf43543fdgfdf = true;
                return;
            }
            // asdjnjui83289sj3998893248udfhuh32 runs before the two flags are read. When
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false and
            // sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd is true, no parts are made.
            asdjnjui83289sj3998893248udfhuh32();
            if (!sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd)
            {
                return;
            }
            // When fdg43gjhgf5 is true, split mode is turned off; the page reader also treats this
            // flag as disabling parts.
            if (fdg43gjhgf5)
            {
                dfg4543ghgfhfgf = false;
                return;
            }
            DebenuPDFLibraryDLL1114.PDFLibrary library = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
            if (library == null)
            {
                return;
            }
            library.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
            if (library.Unlocked() == 1)
            {
                // The source is loaded under the same lock that page reading uses.
                lock (dfgdf45435dfgg43)
                {
                    int document = library.LoadFromFile(filePath, dfg345dfgdf);
                    if (document != 0)
                    {
                        library.SelectDocument(document);

                        // dfg435dfg345dfg43 holds the total page count. Below 300 pages nothing is
                        // split, and dfg4543ghgfhfgf keeps its previous value.
                        dfg435dfg345dfg43 = library.PageCount();
                        if (dfg435dfg345dfg43 >= 300)
                        {

                            // A file of 450 pages gives ceil(450/200) = 3 parts of 450/3 = 150
                            // pages. A file of 301 pages gives 2 parts of 150 pages, and the last
                            // part takes the remainder, 151..301.
                            int partCount = (int)Math.Ceiling((double)dfg435dfg345dfg43 / (double)200);
                            int pagesPerPart = (int)((double)dfg435dfg345dfg43 / (double)partCount);

                            // The range starts at the first part, 1..pagesPerPart.
                            gfgfhfdd43jg5434vbcxx = 1;
                            dsfg43587564fdghd3 = pagesPerPart;

                            // Boundaries start at 0, then hold pagesPerPart times 1 up to
                            // partCount - 1, then the total. For 450 pages this gives [0, 150,
                            // 300, 450]; the Contains checks keep a value from repeating.
                            dfgs43534hfg.Clear();
                            dfgs43534hfg.Add(0);
                            for (int i = 1; i <= partCount; i++)
                            {
                                if (i != partCount && !dfgs43534hfg.Contains(pagesPerPart * i))
                                {
                                    dfgs43534hfg.Add(pagesPerPart * i);
                                }
                                else if (!dfgs43534hfg.Contains(dfg435dfg345dfg43))
                                {
                                    dfgs43534hfg.Add(dfg435dfg345dfg43);
                                }
                            }

                            // The range is then moved to the part that holds the selected page
                            // dfg43dfg4534dfg, using the same search as the page reader.
                            int currentPage = dfg43dfg4534dfg;
                            if (currentPage < gfgfhfdd43jg5434vbcxx || currentPage > dsfg43587564fdghd3)
                            {
                                dfgs43534hfg.Sort();
                                for (int i = 0; i < dfgs43534hfg.Count; i++)
                                {
                                    if (currentPage > dfgs43534hfg[i] && currentPage <= dfgs43534hfg[i + 1])
                                    {
                                        gfgfhfdd43jg5434vbcxx = dfgs43534hfg[i] + 1;
                                        dsfg43587564fdghd3 = dfgs43534hfg[i + 1];
                                        break;
                                    }
                                }
                            }

                            // The part folder is the page reader's part path without the file
                            // name, and it is created if it does not exist.
                            string partFolder = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                            DirectoryInfo folder = new DirectoryInfo(partFolder);
                            if (!folder.Exists)
                            {
                                folder.Create();
                            }

                            // The document is removed and loaded again here, and again before
                            // every missing part. Each ExtractPages call therefore works on a
                            // freshly loaded copy of the whole file, not on what the previous
                            // extraction left.
                            library.RemoveDocument(document);
                            document = library.LoadFromFile(filePath, dfg345dfgdf);
                            if (document == 0)
                            {
                                if (library != null)
                                {
                                    library.ReleaseLibrary();
                                    library.LibraryVersion();
                                    library = null;
                                }
                                return;
                            }
                            int createdCount = 0;
                            for (int i = 0; i < dfgs43534hfg.Count - 1; i++)
                            {
                                int firstPage = dfgs43534hfg[i] + 1;
                                int pageCount = dfgs43534hfg[i + 1] - dfgs43534hfg[i];

                                // Part names give the first and last page, for example 151_300_
                                // followed by gfhgf5645654fghgf for the second of three 150-page
                                // parts.
                                string partPath = Path.Combine(partFolder, firstPage.ToString() + "_" + (firstPage + pageCount - 1).ToString() + "_" + gfhgf5645654fghgf);

                                FileInfo partFile = new FileInfo(partPath);
                                // A part already on disk is counted without being written again. A
                                // new part is counted once ExtractPages returns nonzero, before
                                // SaveToFile.
                                if (!partFile.Exists)
                                {
                                    library.RemoveDocument(document);
                                    document = library.LoadFromFile(filePath, dfg345dfgdf);
                                    if (document == 0)
                                    {
                                        // If reloading fails, split mode is turned off before
                                        // returning.
                                        dfg4543ghgfhfgf = false;

                                        if (library != null)
                                        {
                                            library.ReleaseLibrary();
                                            library.LibraryVersion();
                                            library = null;
                                        }
                                        return;
                                    }

                                    if (document != 0)
                                    {
                                        if (library.ExtractPages(firstPage, pageCount) != 0)
                                        {
                                            createdCount++;
                                            library.SaveToFile(partPath);
                                        }
                                    }
                                }
                                else
                                {
                                    createdCount++;
                                }
                            }

                            // Split mode is only turned on when this count equals the number of
                            // parts. Otherwise the reader falls back to opening the
                            // whole file.
                            if (createdCount == dfgs43534hfg.Count - 1)
                            {
                                dfg4543ghgfhfgf = true;
                            }
                            else
                            {
                                dfg4543ghgfhfgf = false;
                            }
                        }

                        // The selected document is removed whether or not the file was split.
                        library.RemoveDocument(library.SelectedDocument());
                        document = 0;
                    }
                }
            }

            if (library != null)
            {
                library.ReleaseLibrary();
                library.LibraryVersion();
                library = null;
            }

            // asfdsajiu32488dsfjij3i4j238udsfu32423df is called only at the end of this path,
            // after the library is released; the early returns above skip it.
            asfdsajiu32488dsfjij3i4j238udsfu32423df();
        }
    }
}
