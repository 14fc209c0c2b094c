/*
 * Produces the bitmap bytes for one page of a PDF document, in a small or a large size, wrapped in
 * an sdfjmsi3io2jijdkfjds object, or null when the page cannot be produced. The single method
 * first searches in-memory lists and a dictionary, then a bitmap file in a per-document folder on
 * disk, and finally renders the page through a PDF library instance held in qp, with its open-file
 * handle in kpdpgp34pdfggpo34p5r0p340fgd43. The whole method runs under one lock, and the
 * rendering stage takes a second, inner lock. Fields shared across calls include the page count,
 * the page range of split PDF files, a call counter with a memory baseline that can force the
 * library to be released, and a list of at most five large images that both the disk and render
 * stages append to. Large images that were read or rendered are stamped with document metadata and
 * added to that list; small ones are only returned.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using SyleVia.Controls;
using SyleVia.BookData;

namespace SyleVia.BookData
{
    public partial class dfsdfderew : IDisposable
    {
        /// <summary>
        /// Returns page PgNum as a small image when IsBigImage is false or a large one when true,
        /// trying memory, then disk, then rendering. IsKeying suppresses a follow-up call after a
        /// render, and IsCloseQuickPDFLib decides whether the library is released at once when the
        /// page cannot be found in the file.
        /// </summary>
        public sdfjmsi3io2jijdkfjds sdjfhj32829389dsfjhji2384df32dsf(int PgNum, bool IsBigImage, bool IsKeying, bool IsSaving = false, bool IsSuperFineImage = false, bool IsCloseQuickPDFLib = false, bool IsAddingBookmarkPage = false, bool IsPageImageTobeCached = false)
        {
            // The whole lookup runs inside this lock, so two calls of this method on the same
            // object never interleave their cache searches, counter updates or library handling;
            // the rendering stage then also locks dfgdf45435dfgg43, so any code that takes both
            // locks should take them in this order.
            lock (afdsu34982893278dhfu3284328duf)
            {
                // Without a PDF file name in gfhgf5645654fghgf no path to the document can be
                // built later, so the method gives up before searching anything.
                if (gfhgf5645654fghgf == null)
                {
                    return null;
                }
                // Page numbers are 1-based and run from 1 to dfg435dfg345dfg43 inclusive; with a
                // count of 12, page 12 passes, while 0, negatives and 13 return null.
                if (PgNum <= 0 || PgNum > dfg435dfg345dfg43)
                {
                    return null;
                }
                // fgddgmopo45io300dfgbvcvji9045i34 is called only while dfgdffdlgfdpp32mrbvcomo4er
                // is false.
                if (!dfgdffdlgfdpp32mrbvcomo4er)
                {
                    fgddgmopo45io300dfgbvcvji9045i34();
                }
                asdjnjui83289sj3998893248udfhuh32();
                // The flag is read after asdjnjui83289sj3998893248udfhuh32 has run, so that call
                // can change it; when it is false the method returns null before touching any
                // cache, file or library instance.
                if (!sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                {
                    return null;
                }
                // Exceptions from anywhere in the lookup, disk and render stages are caught at the
                // end of this block, where the library instance is released, and the method then
                // returns null.
                try
                {
                    // Image stays null through the memory lookups; the disk and render stages
                    // create a new object only when it is still null.
                    sdfjmsi3io2jijdkfjds Image = null;
                    // Small and large images are kept in different places: small ones in two lists
                    // and a dictionary, large ones only in the list
                    // llfdolpop3ep340fdklklf030fl030klf.
                    if (!IsBigImage)
                    {
                        for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                        {
                            // An entry matches only when it is non-null, has bytes set, belongs to
                            // the document dsf3r3d and carries the name
                            // "<dsf3r3d>_<PgNum>_tiny.bmp"; with dsf3r3d "abc" and PgNum 7 the
                            // name is "abc_7_tiny.bmp".
                            if (sfdko3o43030fmmb003mf003od[i] != null 
                                && sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 != null
                                && sfdko3o43030fmmb003mf003od[i].sdfsdf3432fdsvre == dsf3r3d
                                && sfdko3o43030fmmb003mf003od[i].dsfsd43234dgfsdf343
                                == dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp")
                            {
                                // The caller gets what sdfsdjkji3288dsfjji3489u89dsfjsd returns
                                // for the entry, not the list element itself.
                                Image = sfdko3o43030fmmb003mf003od[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                                // The result is returned only when it holds at least one byte; an
                                // empty result lets the loop move on to the next entry.
                                if (Image != null && Image.sdfsd34235fgrs33 != null
                                    && Image.sdfsd34235fgrs33.Length > 0)
                                {
                                    return Image;
                                }
                            }
                        }
                        // The second list is searched only after the first has no usable match,
                        // using the same key rule and the same non-empty check.
                        for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                        {
                            if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null
                                && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsd34235fgrs33 != null
                                && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == dsf3r3d
                                && jdfsgoo4o43ofdgofgdoo43oo43or[i].dsfsd43234dgfsdf343
                                == dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp")
                            {
                                Image = jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                                if (Image != null && Image.sdfsd34235fgrs33 != null
                                    && Image.sdfsd34235fgrs33.Length > 0)
                                {
                                    return Image;
                                }
                            }
                        }
                        // Image is reset here so that an empty result from either list is not
                        // carried into the dictionary or disk stages.
                        Image = null;
                        // The dictionary is keyed by the same file name, so one key test replaces
                        // the scan used for the lists.
                        if (hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > 0 
                            && hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(
                            dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"))
                        {
                            Image = hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd[
                                dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp"].sdfsdjkji3288dsfjji3489u89dsfjsd();

                            // An empty result from the dictionary falls through to the disk stage
                            // instead of being returned.
                            if (Image != null && Image.sdfsd34235fgrs33 != null && Image.sdfsd34235fgrs33.Length > 0)
                            {
                                return Image;
                            }
                        }
                    }
                    else
                    {
                        // Large images use the suffix "_big.bmp", for example "abc_7_big.bmp", and
                        // have no second list or dictionary to fall back on.
                        for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                        {
                            if (llfdolpop3ep340fdklklf030fl030klf[i] != null
                                && llfdolpop3ep340fdklklf030fl030klf[i].sdfsd34235fgrs33 != null
                                && llfdolpop3ep340fdklklf030fl030klf[i].sdfsdf3432fdsvre == dsf3r3d
                                && llfdolpop3ep340fdklklf030fl030klf[i].dsfsd43234dgfsdf343
                                == dsf3r3d.ToString() + "_" + PgNum.ToString() + "_big.bmp")
                            {
                                // As for small images, the returned object comes from
                                // sdfsdjkji3288dsfjji3489u89dsfjsd and is used only if it holds
                                // bytes.
                                Image = llfdolpop3ep340fdklklf030fl030klf[i].sdfsdjkji3288dsfjji3489u89dsfjsd();
                                if (Image != null && Image.sdfsd34235fgrs33 != null
                                    && Image.sdfsd34235fgrs33.Length > 0)
                                {
                                    return Image;
                                }
                            }
                        }
                    }
                    // Base folder for stored bitmaps, built from the root
                    // asdfsajk3jkjisjdfij3jkjskdfs and three levels below it; when any of the
                    // three level names is null it stays null, which skips both the disk stage and
                    // the whole render stage.
                    string LoadedImageFolName = null;
                    if (kyuhj5efdrkj43234df23 != null && jkhjhk54x45342543fdg3nyhj != null 
                        && jkhjg43543s435u6fhrf != null)
                    {
                        LoadedImageFolName = Path.Combine(Path.Combine(Path.Combine(
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, kyuhj5efdrkj43234df23), 
                            jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf);
                    }
                    
                    // Bitmaps of this document live one level deeper, in a folder named after
                    // dsf3r3d.
                    string DestFolName = LoadedImageFolName;
                    if (DestFolName != null)
                    {
                        DestFolName = Path.Combine(DestFolName,
                            dsf3r3d.ToString());
                    }
                    if (DestFolName != null)
                    {
                        // The disk lookup is skipped only when fdg43gjhgf5 is true and
                        // ghfgh45643gfdg is false; every other combination reads from disk.
                        if (!fdg43gjhgf5 || ghfgh45643gfdg)
                        {
                            DirectoryInfo DI = new DirectoryInfo(DestFolName);
                            // A missing folder skips the disk stage without error; the render
                            // stage creates the folder later.
                            if (DI != null && DI.Exists)
                            {
                                if (!IsBigImage)
                                {
                                    bool FileFoundFlag = false;
                                    // A file whose name starts with
                                    // dfsdf432fdkgfnmskjsndfu893u849u2398928 instead of dsf3r3d is
                                    // preferred when fdgdfg34 is set and that file exists; with
                                    // prefix "xyz" and page 7 the code checks "xyz_7_tiny.bmp"
                                    // before "abc_7_tiny.bmp".
                                    string PossiblePersonalNotesIncludedImageFilePath = DestFolName;
                                    if (fdgdfg34 && dfsdf432fdkgfnmskjsndfu893u849u2398928 != null)
                                    {
                                        PossiblePersonalNotesIncludedImageFilePath =
                                            Path.Combine(DestFolName,
                                            dfsdf432fdkgfnmskjsndfu893u849u2398928.ToString() +
                                            "_" + PgNum.ToString() + "_tiny.bmp");

                                        FileInfo FilePersonalNotesIncludedImage = new FileInfo(
                                            PossiblePersonalNotesIncludedImageFilePath);
                                        if (FilePersonalNotesIncludedImage != null &&
                                            FilePersonalNotesIncludedImage.Exists)
                                        {
                                            FileFoundFlag = true;
                                        }
                                    }
                                    // From here on DestFolName holds the full file path rather
                                    // than a folder.
                                    if (FileFoundFlag)
                                    {
                                        DestFolName = PossiblePersonalNotesIncludedImageFilePath;
                                    }
                                    else
                                    {
                                        DestFolName = Path.Combine(DestFolName,
                                            dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp");
                                    }
                                }
                                else
                                {
                                    // Same choice between the prefixed and the standard file as
                                    // for small images, using the "_big.bmp" suffix.
                                    bool FileFoundFlag = false;
                                    string PossiblePersonalNotesIncludedImageFilePath = DestFolName;
                                    if (fdgdfg34 && dfsdf432fdkgfnmskjsndfu893u849u2398928 != null)
                                    {
                                        PossiblePersonalNotesIncludedImageFilePath =
                                            Path.Combine(DestFolName,
                                            dfsdf432fdkgfnmskjsndfu893u849u2398928.ToString() +
                                            "_" + PgNum.ToString() + "_big.bmp");

                                        FileInfo FilePersonalNotesIncludedImage = new FileInfo(
                                            PossiblePersonalNotesIncludedImageFilePath);
                                        if (FilePersonalNotesIncludedImage != null &&
                                            FilePersonalNotesIncludedImage.Exists)
                                        {
                                            FileFoundFlag = true;
                                        }
                                    }
                                    if (FileFoundFlag)
                                    {
                                        DestFolName = PossiblePersonalNotesIncludedImageFilePath;
                                    }
                                    else
                                    {
                                        DestFolName = Path.Combine(DestFolName,
                                            dsf3r3d.ToString() + "_"
                                            + PgNum.ToString() + "_big.bmp");
                                    }
                                }
                                if (DestFolName != null)
                                {
                                    // Only a file that exists and holds at least one byte is read;
                                    // a zero-length file goes to the else branch below.
                                    FileInfo FI = new FileInfo(DestFolName);
                                    if (FI.Exists && FI.Length > 0)
                                    {
                                        try
                                        {
                                            #region SystemMemoryCaching
                                            // Memory check: the counter is shared with the
                                            // identical check after rendering, so reading from
                                            // disk and rendering together trigger one check on
                                            // every 30th counted call; a counter at 29 reaches 30
                                            // here, runs the check and starts again at 0.
                                            djfsoo3ei3848jdsfsakjksdajfi32u89423u++;
                                            if (djfsoo3ei3848jdsfsakjksdajfi32u89423u >= 30)
                                            {
                                                djfsoo3ei3848jdsfsakjksdajfi32u89423u = 0;

                                                // The managed heap size is tried first; paged
                                                // process memory is read only when the heap is at or
                                                // below 200,000,000 bytes, and any error reading it
                                                // leaves the flag false.
                                                long MemGC = GC.GetTotalMemory(false); //bytes
                                                long MemTotal = 0;
                                                bool MemoryIncreaseSignificatFlag = false;
                                                MemTotal = MemGC;
                                                //Measured in Bytes
                                                if (MemGC > 200000000)
                                                {
                                                    MemoryIncreaseSignificatFlag = true;
                                                }
                                                if (!MemoryIncreaseSignificatFlag)
                                                {
                                                    try
                                                    {
                                                        Process curProc = Process.GetCurrentProcess();
                                                        if (curProc != null)
                                                        {
                                                            MemTotal = curProc.PagedMemorySize64;
                                                            if (MemTotal > 200000000)
                                                            {
                                                                MemoryIncreaseSignificatFlag = true;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                if (MemoryIncreaseSignificatFlag)
                                                {
                                                    // The baseline follows memory downward: a reading
                                                    // above 200,000,000 but below the baseline becomes
                                                    // the new baseline, so a reading of 230,000,000
                                                    // against a baseline of 250,000,000 only lowers it
                                                    // to 230,000,000.
                                                    if (MemTotal > 200000000 && MemTotal < dsfhajhi382387dfjh3u4u328dsisfjjksdfh832)
                                                    {
                                                        dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = MemTotal;
                                                    }
                                                    // A rise of more than 20,000,000 bytes over the
                                                    // baseline moves the baseline up and releases the
                                                    // library; with a baseline of 250,000,000 a reading
                                                    // of 275,000,000 differs by 25,000,000, so the
                                                    // release runs and the baseline becomes 275,000,000.
                                                    if (MemoryIncreaseSignificatFlag && MemTotal - dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 > 20000000)
                                                    {
                                                        dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = MemTotal;
                                                        if (qp != null
                                                            && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                        {
                                                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                            {
                                                                qp.DACloseFile(
                                                                        kpdpgp34pdfggpo34p5r0p340fgd43);
                                                            }
                                                            // The handle is set to 0 after closing because every
                                                            // check in this method treats 0 as no open file.
                                                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                                            qp.LibraryVersion();
                                                            qp.ReleaseLibrary();
                                                            qp = null;
                                                            // fdgfds4536437564gfdfg433 is cleared whenever the
                                                            // library is released by this memory check.
                                                            fdgfds4536437564gfdfg433 = false;
                                                        }
                                                    }
                                                    // Called on every check where memory was over the
                                                    // threshold, whether or not the library was
                                                    // released.
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                                }
                                            }
                                            #endregion

                                            if (Image == null)
                                            {
                                                Image = new sdfjmsi3io2jijdkfjds();
                                            }
                                            // Any read error jumps to the catch below, which
                                            // deletes the file, so later calls render the page
                                            // instead of reading it.
                                            Image.sdfsd34235fgrs33 = File.ReadAllBytes(DestFolName);
                                            
                                            if (Image != null && Image.sdfsd34235fgrs33 != null
                                                && Image.sdfsd34235fgrs33.Length > 0)
                                            {

                                                // Images read from disk get the same document
                                                // metadata as rendered ones, but sdfsdfds4332df is
                                                // true here and false after rendering.
                                                Image.sdf343wdsfsdfds = String.Copy(fgfdgdfgfddf);
                                                Image.sdas4324dsfsd = String.Copy(ghjntytyertre);
                                                Image.dsfsd3423dfsdfd = String.Copy(ghfghfg545);
                                                Image.sdfsdf3432fdsvre = String.Copy(dsf3r3d);
                                                // The page number is stored with the image so the
                                                // cached entry can be tied back to PgNum.
                                                Image.sdfasd34234dfds43 = PgNum;
                                                Image.sdfsdfds4332df = true;
                                                // Only large images are kept in memory by this
                                                // stage; a small image read from disk is returned
                                                // without being added anywhere.
                                                if (IsBigImage)
                                                {
                                                    Image.sdf3432dsfsdfds = ImageType.Big;
                                                    Image.dsfsd43234dgfsdf343 = String.Copy(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_big.bmp");

                                                    // The duplicate test compares the document and the
                                                    // file name; when a match exists the list is left
                                                    // unchanged.
                                                    bool ImageContainedInCache = false;
                                                    for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                                                    {
                                                        if (llfdolpop3ep340fdklklf030fl030klf[i] != null)
                                                        {
                                                            if (llfdolpop3ep340fdklklf030fl030klf[i].sdfsdf3432fdsvre == Image.sdfsdf3432fdsvre && llfdolpop3ep340fdklklf030fl030klf[i].dsfsd43234dgfsdf343 == Image.dsfsd43234dgfsdf343)
                                                            {
                                                                ImageContainedInCache = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    if (!ImageContainedInCache)
                                                    {
                                                        // The list receives the result of
                                                        // sdfsdjkji3288dsfjji3489u89dsfjsd on Image, not
                                                        // Image itself.
                                                        llfdolpop3ep340fdklklf030fl030klf.Add(Image.sdfsdjkji3288dsfjji3489u89dsfjsd());
                                                    }
                                                    // At most one item is added per call, so removing
                                                    // the entry at index 0, the earliest added, holds
                                                    // the list at five; a sixth addition drops the first
                                                    // one.
                                                    if (llfdolpop3ep340fdklklf030fl030klf.Count > 5)
                                                    {
                                                        llfdolpop3ep340fdklklf030fl030klf.RemoveAt(0);
                                                    }
                                                }
                                                else
                                                {
                                                    Image.sdf3432dsfsdfds = ImageType.Tiny;
                                                    Image.dsfsd43234dgfsdf343 = 
                                                        String.Copy(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp");
                                                }
                                                // A read that produced bytes returns here and never
                                                // reaches the render stage.
                                                return Image;
                                            }
                                        }
                                        catch
                                        {
                                            // A file that failed to read or process is deleted;
                                            // errors from the delete are ignored and the method
                                            // continues to the render stage.
                                            try
                                            {
                                                if (FI.Exists)
                                                {
                                                    FI.Delete();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the file is missing or empty; an empty file
                                        // is deleted so it is not found again.
                                        try
                                        {
                                            if (FI.Exists)
                                            {
                                                FI.Delete();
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
                    // The render stage holds this second lock in addition to the outer one for its
                    // whole length.
                    lock (dfgdf45435dfgg43)
                    {
                        // Rendering needs both the base folder and the PDF file name; without
                        // either the method goes straight to the final cleanup and returns null.
                        if (LoadedImageFolName != null && gfhgf5645654fghgf != null)
                        {
                            #region Caching
                            DebenuPDFLibraryDLL1114.PDFLibrary PDFLibForPageCountRetrieval;
                            // When fgh43486bgrd4 is false and the stored page count is 1, a
                            // separate instance opens the full PDF to read its real page count;
                            // since PgNum passed the range check, it is 1 on this path.
                            if (!fgh43486bgrd4 && dfg435dfg345dfg43 == 1)
                            {
                                PDFLibForPageCountRetrieval = new DebenuPDFLibraryDLL1114.PDFLibrary(
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                                if (PDFLibForPageCountRetrieval == null)
                                {
                                    return null;
                                }
                                // The instance is unlocked with sdfajhj399sdfjkj3jijdifji3, and
                                // the file is loaded only when Unlocked() then returns 1.
                                PDFLibForPageCountRetrieval.UnlockKey(
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                                // The full PDF lives under the root mcmnjernj3948dfjisjdkjj3s3d
                                // with the same three level names as the bitmap folder, ending in
                                // the file name gfhgf5645654fghgf.
                                string PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                    kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), 
                                    gfhgf5645654fghgf);
                                if (PDFLibForPageCountRetrieval.Unlocked() == 1)
                                {
                                    int OpenStatus = PDFLibForPageCountRetrieval.LoadFromFile(
                                        PDFFilePath, dfg345dfgdf);
                                    // A zero result from LoadFromFile leaves the page count as it
                                    // was.
                                    if (OpenStatus != 0)
                                    {
                                        // The count replaces dfg435dfg345dfg43, and
                                        // asfdsajiu32488dsfjij3i4j238udsfu32423df runs right after
                                        // the update.
                                        dfg435dfg345dfg43 = PDFLibForPageCountRetrieval.PageCount();
                                        asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                        PDFLibForPageCountRetrieval.ReleaseLibrary();
                                        PDFLibForPageCountRetrieval.LibraryVersion();
                                        PDFLibForPageCountRetrieval = null;
                                    }
                                }
                            }
                            #endregion

                            #region hdfdf
                            // Split mode applies when dfg4543ghgfhfgf is true and fdg43gjhgf5 is
                            // false: the document is read from files that each cover the pages
                            // from gfgfhfdd43jg5434vbcxx to dsfg43587564fdghd3.
                            if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                            {
                                // asfshfjshj2ui34uijhdfsiu823883djijdisjf is called when the
                                // boundary list dfgs43534hfg is empty or the range start equals
                                // its end.
                                if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                {
                                    asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                }
                                // When PgNum is outside the current range, the sorted boundaries
                                // are scanned for the pair with boundary[i] < PgNum <=
                                // boundary[i+1], and the range becomes boundary[i]+1 to
                                // boundary[i+1]; boundaries 0, 50, 100 and page 73 give i = 1 and
                                // the range 51 to 100.
                                if (PgNum < gfgfhfdd43jg5434vbcxx || PgNum > dsfg43587564fdghd3)
                                {
                                    dfgs43534hfg.Sort();
                                    for (int i = 0; i < dfgs43534hfg.Count; i++)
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
                            #endregion

                            // Any instance left from an earlier call is closed and released first,
                            // so each render starts with a new instance and a fresh handle.
                            if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            }
                            if (qp != null)
                            {
                                qp.LibraryVersion();
                                qp.ReleaseLibrary();
                                qp = null;
                            }
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            // The new instance is built from sadfj3ij9w9sd9jk399dmk3 and unlocked
                            // with sdfajhj399sdfjkj3jijdifji3; a file is opened only when
                            // Unlocked() returns 1.
                            qp = new DebenuPDFLibraryDLL1114.PDFLibrary(
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                            if (qp == null)
                            {
                                return null;
                            }
                            qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                            if (qp.Unlocked() == 1)
                            {
                                string PDFFilePath = null;

                                #region hdfdf
                                // In split mode the file is "<start>_<end>_<gfhgf5645654fghgf>"
                                // inside the per-document bitmap folder, so the range above opens
                                // a file whose name begins "51_100_"; otherwise the full PDF under
                                // the mcmnjernj3948dfjisjdkjj3s3d root is used.
                                if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                                {
                                    if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                    {
                                        asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                    }
                                    PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                                        kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), dsf3r3d.ToString());
                                    PDFFilePath = Path.Combine(PDFFilePath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString() + "_" + gfhgf5645654fghgf);
                                }
                                else
                                {
                                    PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                        kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                }
                                #endregion

                                // A missing PDF sets dgf43543fdgfdf to true and returns null at
                                // once.
                                if (!new FileInfo(PDFFilePath).Exists)
                                {
                                    dgf43543fdgfdf = true;
                                    return null;
                                }
                                // The handle from DAOpenFileReadOnly is kept in
                                // kpdpgp34pdfggpo34p5r0p340fgd43; the later steps treat 0 as a
                                // failed open.
                                kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(
                                    PDFFilePath, dfg345dfgdf);
                            }
                            else if (qp != null)
                            {
                                // When the unlock fails, the instance is closed and released and
                                // the method returns null without rendering.
                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                {
                                    qp.DACloseFile(
                                            kpdpgp34pdfggpo34p5r0p340fgd43);
                                }
                                kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                qp.LibraryVersion();
                                qp.ReleaseLibrary();
                                qp = null;
                                return null;
                            }

                            // Retries the open once, using the same path rules, when the first
                            // attempt left the handle at 0 and the instance is still unlocked.
                            if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 == 0 
                                && qp.Unlocked() == 1)
                            {
                                string PDFFilePath = null;

                                #region hdfdf
                                if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                                {
                                    if (dfgs43534hfg.Count == 0 || gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                    {
                                        asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                    }
                                    PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,
                                        kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), 
                                        dsf3r3d.ToString());
                                    PDFFilePath = Path.Combine(PDFFilePath, gfgfhfdd43jg5434vbcxx.ToString() + "_" + dsfg43587564fdghd3.ToString()
                                        + "_" + gfhgf5645654fghgf);
                                }
                                else
                                {
                                    PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                        kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                }
                                #endregion

                                // As in the first attempt, a missing file sets dgf43543fdgfdf and
                                // returns null.
                                if (PDFFilePath != null && !new FileInfo(PDFFilePath).Exists)
                                {
                                    dgf43543fdgfdf = true;
                                    return null;
                                }
                                kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(
                                    PDFFilePath, dfg345dfgdf);
                            }

                            // Creates the per-document bitmap folder when it is missing; it is the
                            // same folder the disk stage reads from.
                            string LoadedPageImageFolder = LoadedImageFolName;
                            if (LoadedPageImageFolder != null)
                            {
                                LoadedPageImageFolder = Path.Combine(LoadedPageImageFolder, dsf3r3d.ToString());
                            }
                            if (LoadedPageImageFolder != null)
                            {
                                DirectoryInfo DIPgFold = new DirectoryInfo(LoadedPageImageFolder);
                                if (DIPgFold != null && !DIPgFold.Exists)
                                {
                                    DIPgFold.Create();
                                }
                            }

                            // Rendering proceeds only with an instance and a non-zero handle;
                            // otherwise the stage ends here and the final cleanup runs.
                            if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                // 28 is the cap for the small render value while fdgdfb98433fb4 is
                                // false.
                                int width = 28;

                                int PageIdx = 0;
                                #region hdfdf
                                // In split mode the page is asked for by its position inside the
                                // range file, PgNum - start + 1, so page 73 in the 51 to 100 file
                                // is page 23; otherwise PgNum is used as it stands.
                                if (dfg4543ghgfhfgf && !fdg43gjhgf5)
                                {
                                    if (dfgs43534hfg.Count == 0 ||
                                        gfgfhfdd43jg5434vbcxx == dsfg43587564fdghd3)
                                    {
                                        asfshfjshj2ui34uijhdfsiu823883djijdisjf();
                                    }
                                    PageIdx = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum - gfgfhfdd43jg5434vbcxx + 1);
                                }
                                else
                                {
                                    PageIdx = qp.DAFindPage(kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                                }
                                #endregion
                                // A page index of 0 is treated as no page found and starts the
                                // fallback below.
                                if (PageIdx == 0)
                                {
                                    #region PDF-Lib-Conflict-Resolving-Logic
                                    // The fallback releases the instance, creates and unlocks a
                                    // new one, opens the full PDF even in split mode and asks for
                                    // PgNum itself; any exception here is swallowed and leaves
                                    // PageIdx at 0.
                                    try
                                    {
                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                        {
                                            qp.DACloseFile(
                                                kpdpgp34pdfggpo34p5r0p340fgd43);
                                        }
                                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                        qp.LibraryVersion();
                                        qp.ReleaseLibrary();
                                        qp = null;
                                        qp = new
                                            DebenuPDFLibraryDLL1114.PDFLibrary(
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                                        if (qp == null)
                                        {
                                            return null;
                                        }
                                        qp.UnlockKey(
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                                        if (qp.Unlocked() == 1)
                                        {
                                            string PDFFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                                kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);
                                            // As in the main open, a missing full PDF sets
                                            // dgf43543fdgfdf and returns null.
                                            if (PDFFilePath != null && 
                                                !new FileInfo(PDFFilePath).Exists)
                                            {
                                                dgf43543fdgfdf = true;
                                                return null;
                                            }
                                            kpdpgp34pdfggpo34p5r0p340fgd43 = qp.DAOpenFileReadOnly(
                                                PDFFilePath, dfg345dfgdf);
                                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            {
                                                PageIdx = qp.DAFindPage(
                                                    kpdpgp34pdfggpo34p5r0p340fgd43, PgNum);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    #endregion
                                }
                                // With a page index the image is rendered; without one the else
                                // branch at the end of this stage decides whether to release the
                                // library.
                                if (PageIdx != 0)
                                {
                                    try
                                    {
                                        if (Image == null)
                                        {
                                            Image = new sdfjmsi3io2jijdkfjds();
                                        }
                                        // A page height of at least 1000.0 or a width of at least
                                        // 850.0 sets fdgdfb98433fb4, and nothing in this method
                                        // clears it, so the smaller caps stay in force for later
                                        // calls once one large page is seen.
                                        double PgHght = qp.DAGetPageHeight(kpdpgp34pdfggpo34p5r0p340fgd43, PageIdx);
                                        double PgWdth = qp.DAGetPageWidth(kpdpgp34pdfggpo34p5r0p340fgd43, PageIdx);
                                        if (PgHght >= 1000.0 || PgWdth >= 850.0)
                                        {
                                            fdgdfb98433fb4 = true;
                                        }
                                        int widthX = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / PgWdth * 52.0);
                                        int widthY = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / PgHght * 52.0);
                                        int AutomaticalyReducedWidth = 50;
                                        // The render value is the smallest of a cap and two
                                        // ratios, view width over page width and view height over
                                        // page height, each times 36 for small images or 144 for
                                        // large ones.
                                        if (!IsBigImage)
                                        {
                                            // Example: a view 800 wide and 600 high with a page
                                            // 600 wide and 800 high gives 800/600*36 = 48 and
                                            // 600/800*36 = 27; with cap 28 the value used is 27.
                                            widthX = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / PgWdth * 36.0);
                                            widthY = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / PgHght * 36.0);
                                            // Small images are capped at 28, or at 18 once a large
                                            // page has been seen.
                                            if (!fdgdfb98433fb4)
                                            {
                                                AutomaticalyReducedWidth = width;
                                            }
                                            else
                                            {
                                                AutomaticalyReducedWidth = 18;
                                            }
                                            if (widthX < AutomaticalyReducedWidth)
                                            {
                                                AutomaticalyReducedWidth = widthX;
                                            }
                                            if (widthY < AutomaticalyReducedWidth)
                                            {
                                                AutomaticalyReducedWidth = widthY;
                                            }
                                            // The page is rendered with option 0 and the computed
                                            // value as the last argument, and the returned bytes
                                            // become the image data.
                                            Image.sdfsd34235fgrs33 = qp.DARenderPageToString(
                                                kpdpgp34pdfggpo34p5r0p340fgd43, PageIdx, 0, AutomaticalyReducedWidth);
                                        }
                                        else
                                        {
                                            widthX = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewWidth / PgWdth * 144.0);
                                            widthY = Convert.ToInt32(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.ViewHeight / PgHght * 144.0);
                                            // Large images are capped at
                                            // jdsf329329898932nd88328jdf8832, or at 54 once a
                                            // large page has been seen, then reduced by the same
                                            // two ratios.
                                            if (!fdgdfb98433fb4)
                                            {
                                                AutomaticalyReducedWidth = jdsf329329898932nd88328jdf8832;
                                            }
                                            else
                                            {
                                                AutomaticalyReducedWidth = 54;
                                            }
                                            if (widthX < AutomaticalyReducedWidth)
                                            {
                                                AutomaticalyReducedWidth = widthX;
                                            }
                                            if (widthY < AutomaticalyReducedWidth)
                                            {
                                                AutomaticalyReducedWidth = widthY;
                                            }
                                            Image.sdfsd34235fgrs33 = qp.DARenderPageToString(
                                                kpdpgp34pdfggpo34p5r0p340fgd43, PageIdx, 0, AutomaticalyReducedWidth);
                                        }
                                        // A null render result closes and releases the library and
                                        // returns null; errors during that release are ignored.
                                        if (Image.sdfsd34235fgrs33 == null)
                                        {
                                            try
                                            {
                                                if (qp != null)
                                                {
                                                    qp.DACloseFile(
                                                        kpdpgp34pdfggpo34p5r0p340fgd43);
                                                    qp.ReleaseLibrary();
                                                    qp.LibraryVersion();
                                                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                                    qp = null;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            return null;
                                        }

                                        #region SystemMemoryCaching
                                        // The same memory check as in the disk stage, sharing its
                                        // counter, baseline and thresholds; a release here leaves
                                        // qp null, so the next section skips its own release.
                                        djfsoo3ei3848jdsfsakjksdajfi32u89423u++;
                                        if (djfsoo3ei3848jdsfsakjksdajfi32u89423u >= 30)
                                        {
                                            djfsoo3ei3848jdsfsakjksdajfi32u89423u = 0;

                                            long MemGC = GC.GetTotalMemory(false); //bytes
                                            long MemTotal = 0;
                                            bool MemoryIncreaseSignificatFlag = false;
                                            MemTotal = MemGC;
                                            //Measured in Bytes
                                            if (MemGC > 200000000)
                                            {
                                                MemoryIncreaseSignificatFlag = true;
                                            }
                                            if (!MemoryIncreaseSignificatFlag)
                                            {
                                                try
                                                {
                                                    Process curProc = Process.GetCurrentProcess();
                                                    if (curProc != null)
                                                    {
                                                        MemTotal = curProc.PagedMemorySize64;
                                                        if (MemTotal > 200000000)
                                                        {
                                                            MemoryIncreaseSignificatFlag = true;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            if (MemoryIncreaseSignificatFlag)
                                            {
                                                if (MemTotal > 200000000 && MemTotal < dsfhajhi382387dfjh3u4u328dsisfjjksdfh832)
                                                {
                                                    dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = MemTotal;
                                                }
                                                if (MemoryIncreaseSignificatFlag && MemTotal - dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 > 20000000)
                                                {
                                                    dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = MemTotal;
                                                    if (qp != null)
                                                    {
                                                        if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                        {
                                                            qp.DACloseFile(
                                                                    kpdpgp34pdfggpo34p5r0p340fgd43);
                                                        }
                                                        kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                                        qp.LibraryVersion();
                                                        qp.ReleaseLibrary();
                                                        qp = null;
                                                        fdgfds4536437564gfdfg433 = false;
                                                    }
                                                }
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                            }
                                        }
                                        #endregion

                                        #region PDF-Lib-NonConflict-Resolving-Logic
                                        // Both branches close the file, release the instance and
                                        // set qp to null, so no instance is kept after a
                                        // successful render; they differ only in the order of
                                        // calls.
                                        if (!dfgdf6745435hbvn4343bv && qp != null)
                                        {
                                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            {
                                                qp.DACloseFile(
                                                        kpdpgp34pdfggpo34p5r0p340fgd43);
                                            }
                                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                            qp.LibraryVersion();
                                            qp.ReleaseLibrary();
                                            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34
                                            // is skipped when the caller passed IsKeying as true.
                                            if (!IsKeying)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                            }
                                            qp = null;
                                        }
                                        else if (qp != null)
                                        {
                                            qp.LibraryVersion();
                                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            {
                                                qp.DACloseFile(
                                                    kpdpgp34pdfggpo34p5r0p340fgd43);
                                            }
                                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                            qp.LibraryVersion();
                                            qp.ReleaseLibrary();
                                            qp = null;
                                            if (!IsKeying)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                                            }
                                        }
                                        #endregion

                                        #region Caching
                                        // Rendered images get the same metadata as disk images,
                                        // but with sdfsdfds4332df and sdfsji324u89ujsidjfijsij343
                                        // false.
                                        if (Image != null && Image.sdfsd34235fgrs33 != null)
                                        {
                                            Image.sdf343wdsfsdfds = String.Copy(fgfdgdfgfddf);
                                            Image.sdas4324dsfsd = String.Copy(ghjntytyertre);
                                            Image.dsfsd3423dfsdfd = String.Copy(ghfghfg545);
                                            Image.sdfsdf3432fdsvre = String.Copy(dsf3r3d);
                                            Image.sdfasd34234dfds43 = PgNum;
                                            Image.sdfsdfds4332df = false;
                                            Image.sdfsji324u89ujsidjfijsij343 = false;
                                            // Large images join the five-entry list by the same
                                            // duplicate and trimming rules as in the disk stage;
                                            // small ones are only returned.
                                            if (IsBigImage)
                                            {
                                                Image.sdf3432dsfsdfds = ImageType.Big;
                                                Image.dsfsd43234dgfsdf343 = String.Copy(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_big.bmp");

                                                bool ImageContainedInCache = false;
                                                for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                                                {
                                                    if (llfdolpop3ep340fdklklf030fl030klf[i] != null)
                                                    {
                                                        if (llfdolpop3ep340fdklklf030fl030klf[i].sdfsdf3432fdsvre == Image.sdfsdf3432fdsvre && llfdolpop3ep340fdklklf030fl030klf[i].dsfsd43234dgfsdf343 == Image.dsfsd43234dgfsdf343)
                                                        {
                                                            ImageContainedInCache = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!ImageContainedInCache)
                                                {
                                                    llfdolpop3ep340fdklklf030fl030klf.Add(Image.sdfsdjkji3288dsfjji3489u89dsfjsd());
                                                }
                                                if (llfdolpop3ep340fdklklf030fl030klf.Count > 5)
                                                {
                                                    llfdolpop3ep340fdklklf030fl030klf.RemoveAt(0);
                                                }
                                            }
                                            else
                                            {
                                                Image.sdf3432dsfsdfds = ImageType.Tiny;
                                                Image.dsfsd43234dgfsdf343 = String.Copy(dsf3r3d.ToString() + "_" + PgNum.ToString() + "_tiny.bmp");
                                            }
                                            // Returned only when rendering produced bytes; the
                                            // lock is released on the way out.
                                            return Image;
                                        }
                                        #endregion
                                    }
                                    catch
                                    {
                                        // Any error during rendering or stamping closes the file
                                        // and releases the instance; errors from the release are
                                        // ignored, and the method then returns null.
                                        try
                                        {
                                            if(qp != null)
                                            {
                                                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                                {
                                                    qp.DACloseFile(
                                                        kpdpgp34pdfggpo34p5r0p340fgd43);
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
                                else
                                {
                                    // When no page was found even after the fallback, the library
                                    // is released here only if IsCloseQuickPDFLib is true.
                                    if (qp != null)
                                    {
                                        qp.LibraryVersion();
                                        if (IsCloseQuickPDFLib)
                                        {
                                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                                            {
                                                qp.DACloseFile(
                                                    kpdpgp34pdfggpo34p5r0p340fgd43);
                                            }
                                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                                            qp.LibraryVersion();
                                            qp.ReleaseLibrary();
                                            qp = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Outer catch for any exception in the lookup, disk or render stages; the
                    // library is closed and released, and errors from that are ignored.
                    try
                    {
                        if (qp != null)
                        {
                            if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                            {
                                qp.DACloseFile(
                                    kpdpgp34pdfggpo34p5r0p340fgd43);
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

                #region CacheWhenNoMemoryConstraintsUnderDebug
                // Reached by paths that produced no image and did not return earlier; any instance
                // still held is closed and released, and the handle reset to 0.
                if (qp != null)
                {
                    qp.LibraryVersion();
                    if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                    {
                        qp.DACloseFile(
                            kpdpgp34pdfggpo34p5r0p340fgd43);
                    }
                    qp.ReleaseLibrary();
                    kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                    qp = null;
                }
                #endregion
                // Every path that reaches this point returns null; images are returned only from
                // the lookup, disk and render stages above.
                return null;
            }
        }
    }
}
