/*
 * Holds the state of one book. Fields marked XmlElement are written and read by XmlSerializer
 * under the Book root, while XmlIgnore fields exist only for the running session. The book's file
 * name and full path are worked out on demand from a root folder, three folder segments and the
 * book id, and working them out can rename the original file on disk to "<id>.pdf". Setting the
 * open flag drives each session: opening records a start time, may queue an import and creates a
 * PDFLibrary instance, while closing trims page caches, queues the last page and releases the
 * library. Page items go into static lists shared by every book, guarded by one lock, and a
 * four-second DispatcherTimer is started whenever the queue holds items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Drawing.Imaging;
using DebenuPDFLibraryDLL1114;
using System.Printing;
using System.Xml.Serialization;
using System.Xml;

namespace SyleVia.BookData
{
    [XmlRoot(ElementName = "Book", Namespace = "http://www.bookshelf.example", IsNullable = true)]
    public partial class dfsdfderew : IDisposable
    {
        public void Dispose()
        {
            // Runs the shared cleanup with disposing true, then suppresses finalization so the
            // finalizer does not run Dispose(false) on an object already cleaned up.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases nothing for either value of disposing. The PDF library instance and its handle
        /// are released by the close branch of dfgd43vcbv65435fg34 and by
        /// sdfgsdk3oo43odfgm003403jrfd0343534.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            
        }
        ~dfsdfderew()
        {
            // Runs on the finalizer thread with disposing false, so any override must not touch
            // other managed objects on this path.
            Dispose(false);
        }

        /// <summary>
        /// True for a trial book; the thumbnail batches of BookControl.ImageTimer run only for such a book.
        /// Nothing marks a book as a trial.
        /// </summary>
        [XmlIgnore]
        public bool isbooktrial;

        /// <summary>
        /// Removed flag for the book. Setting it pushes the same value to each cached page entry
        /// and then runs one of two book-level follow-up methods.
        /// </summary>
        [XmlIgnore]
        public bool fgfdgdfgfd
        {
            get { return isRemoved; }
            set
            {
                isRemoved = value;

                // Null entries in the dictionary are skipped. Each other entry gets the new state,
                // and on restore (false) it is also asked to run dsf322.
                foreach (dfdsfds332 mbI in dfgk34p0sd0034453dgfd.Values)
                {
                    if (mbI != null)
                    {
                        mbI.IsRemoved = value;
                        if (value == false) { mbI.dsf322(); }
                    }
                }

                // The book-level follow-up runs only after every entry is updated, so it sees all
                // of them already in the new state.
                if (value == false)
                {
                    asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
                else
                {
                    sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                }
            }
        }

        /// <summary>
        /// Resolves the book's file name, with side effects. A non-null gfhfghgfhg wins. Otherwise,
        /// when an original name is stored, the getter looks for "&lt;dsf3r3d&gt;.pdf" in the book
        /// folder and, if only the original is there, renames the original to that name. For
        /// dsf3r3d "42" and original "My Book.pdf", a successful call moves ".../My Book.pdf" to
        /// ".../42.pdf", sets gfhfghgf545 and returns "42.pdf". Later calls then return "42.pdf"
        /// from the flag without touching the disk.
        /// </summary>
        [XmlIgnore]
        public string gfhgf5645654fghgf
        {
            get
            {
                if (gfhfghfghg != null)
                {
                    return gfhfghfghg;
                }
                else if (fdgdf45345 != null)
                {
                    if (gfhfghgf545 == true)
                    {
                        return dsf3r3d.ToString() + ".pdf";
                    }
                    else
                    {
                        // The folder is root / kyuhj5efdrkj43234df23 / jkhjhk54x45342543fdg3nyhj /
                        // jkhjg43543s435u6fhrf. Path.Combine throws ArgumentNullException on a
                        // null segment, so all three must be set before this branch runs;
                        // fgh5654gfhfgh45 checks them first.
                        string dirPath = Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf);
                        string origFilePath = Path.Combine(dirPath, fdgdf45345);
                        string tempFilePath = Path.Combine(dirPath, dsf3r3d.ToString() + ".pdf");
                        System.IO.FileInfo tempFi = new System.IO.FileInfo(tempFilePath);
                        // A file already at the renamed path is taken as the book's file. The flag
                        // is set so later calls skip this folder lookup.
                        if (tempFi != null && tempFi.Exists == true)
                        {
                            gfhfghgf545 = true;
                            return dsf3r3d.ToString() + ".pdf";
                        }
                        System.IO.FileInfo fi = new System.IO.FileInfo(origFilePath);
                        // The move runs only when FileInfo reports that a file exists at the
                        // original path. Any exception from the move is swallowed, and the getter
                        // falls back to OriginalFileName.
                        if (fi != null && fi.Exists == true)
                        {
                            try
                            {
                                fi.MoveTo(tempFilePath);
                                System.IO.FileInfo tempFi2 = new System.IO.FileInfo(tempFilePath);
                                if (tempFi2 != null && tempFi2.Exists == true)
                                {
                                    gfhfghgf545 = true;
                                    return dsf3r3d.ToString() + ".pdf";
                                }
                            }
                            catch { }
                        }
                        // Reached when no original file exists or the rename did not produce the
                        // target, so the caller gets the original name unchanged.
                        return fdgdf45345;
                    }
                }
                else if (fgh43486bgrd4 == true)
                {
                    // With no original name but fgh43486bgrd4 set, only a file already renamed to
                    // "<dsf3r3d>.pdf" in the book folder is accepted.
                    string dirPath = Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf);
                    string tempFilePath = Path.Combine(dirPath, dsf3r3d.ToString() + ".pdf");
                    System.IO.FileInfo tempFi = new System.IO.FileInfo(tempFilePath);
                    if (tempFi != null && tempFi.Exists == true)
                    {
                        // Stores a non-null placeholder in fdgdf45345, so the next call takes the
                        // branch above, finds the renamed file and sets gfhfghgf545.
                        fdgdf45345 = "origFileName";
                        return dsf3r3d.ToString() + ".pdf";
                    }
                }
                // Null means no file could be resolved; fgh5654gfhfgh45 and the open setter both
                // treat null as no file.
                return null;
            }
            // Assigned values are discarded; the name always comes from the getter.
            set
            {

            }
        }

        [XmlIgnore]
        public string fgh5654gfhfgh45
        {
            get
            {
                // The three folder segments are checked before the file name getter runs, so a
                // missing segment returns null without reaching that getter's Path.Combine calls
                // or any rename.
                if (kyuhj5efdrkj43234df23 == null || jkhjhk54x45342543fdg3nyhj == null || jkhjg43543s435u6fhrf == null || gfhgf5645654fghgf == null)
                {
                    return null;
                }

                // For root "C:\Books", segments "a", "b" and "c" and name "42.pdf", the result is
                // "C:\Books\a\b\c\42.pdf".
                string result = Path.Combine(Path.Combine(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23), jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                return result;
            }
            // Assigned values are discarded, as in the file name setter.
            set
            {

            }
        }

        /// <summary>
        /// Open state setter. A true-to-false change runs the close steps; any assignment of true
        /// runs the open steps, even if the book is already open; false-to-false only stores the
        /// value.
        /// </summary>
        [XmlIgnore]
        public bool dfgd43vcbv65435fg34
        {
            get { return isOpen; }
            set
            {
                if (isOpen == true && value == false)
                {
                    // The close time is recorded before the close notification so the check below
                    // can compare it with the stored open time.
                    dfg43534dfg34 = DateTime.Now.Ticks;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cbnxjnj3e983894788ijdsfjs33s(this);
                    if (dfg43dfg345f43 > 0)
                    {
                        // A tick is 100 ns, so 10 seconds is 100,000,000 ticks. A book opened at T
                        // and closed at T+15 s gets the second notification; one closed at T+4 s
                        // does not. Math.Abs stops a clock set backwards from giving a negative
                        // span.
                        if (TimeSpan.FromTicks(Math.Abs(dfg43534dfg34 - dfg43dfg345f43)).TotalSeconds >= 10)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xcvnjnj3e88348isjfk3s(this);
                        }
                    }
                    // -1 marks that no session is being timed, so the > 0 check fails until the
                    // next open stores a time.
                    dfg43dfg345f43 = -1;
                    if (sfdko3o43030fmmb003mf003od != null)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsjnj3iisndfjnj3sdf)
                        {
                            // With the static setting on, entries are dropped from the front until
                            // 50 remain, and each one's data is released first; for example, 63
                            // entries lose the first 13. With the setting off, the list is
                            // emptied.
                            while (sfdko3o43030fmmb003mf003od.Count > 50)
                            {
                                if (sfdko3o43030fmmb003mf003od[0] != null)
                                {
                                    sfdko3o43030fmmb003mf003od[0].sdfsd34235fgrs33 = null;
                                    sfdko3o43030fmmb003mf003od[0] = null;
                                }
                                sfdko3o43030fmmb003mf003od.RemoveAt(0);
                            }
                        }
                        else
                        {
                            sfdko3o43030fmmb003mf003od.Clear();
                        }
                    }
                    // Exceptions from any step in this block are swallowed, so the state below
                    // still becomes closed even when a library call fails.
                    try
                    {
                        // Looks up the item for the current page number. It is queued only if it
                        // still holds data and sdfsdfds4332df is false, the same test
                        // afoo23kjdsf00932sdfjk00234cvsc repeats.
                        sdfjmsi3io2jijdkfjds lastPage = sdfjj39i289897384823dhfjhu287yrdhjnj878(dfg43dfg4534dfg);
                        if (lastPage != null && lastPage.sdfsd34235fgrs33 != null && lastPage.sdfsd34235fgrs33.Length != 0 && !lastPage.sdfsdfds4332df)
                        {
                            afoo23kjdsf00932sdfjk00234cvsc(lastPage);
                        }
                        // A handle of 0 means no file is open in the library. Closing and
                        // releasing are then skipped, and qp is kept for the next open.
                        if (qp != null && kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                        {
                            qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                            qp.LibraryVersion();
                            qp.ReleaseLibrary();
                            kpdpgp34pdfggpo34p5r0p340fgd43 = 0;
                            qp = null;
                            dfgdf6745435hbvn4343bv = false;
                        }
                        afdshjoi3298uidsjfiji32489dsfujhj23d = 0;
                    }
                    catch { }
                }
                else if (value == true)
                {
                    // Same lazy initialisation guard as in aadko23o40090993489dk992kdsd.
                    if (!dfgdffdlgfdpp32mrbvcomo4er)
                    {
                        fgddgmopo45io300dfgbvcvji9045i34();
                    }
                    // Open time used by the 10-second check on the next close.
                    dfg43dfg345f43 = DateTime.Now.Ticks;
                    afdsji3i42u3i98897482823jhdfsuhu23432();
                    afdshjoi3298uidsjfiji32489dsfujhj23d = 0;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cmjmnernjws9889378ujdhsjh33sdfsd(this);
                    // Queues at most one import per open: when a file resolves and fghfdg54645ghfg
                    // is false, the import runs if either fgh43486bgrd4 or fgh5776gf33 is false.
                    // Each read of gfhgf5645654fghgf here can touch the file system, because its
                    // getter may rename the file.
                    if (gfhgf5645654fghgf != null && !fgh43486bgrd4 && !fghfdg54645ghfg)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg() { BookList = { this } });
                    }
                    else if (gfhgf5645654fghgf != null && !fgh5776gf33 && !fghfdg54645ghfg)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg() { BookList = { this } });
                    }
                    if (gfhgf5645654fghgf != null)
                    {
                        try
                        {
                            // One library instance per session. It is created on the first open
                            // with a file and reused by later opens until a close that had a file
                            // handle, or sdfgsdk3oo43odfgm003403jrfd0343534, sets it to null.
                            if (qp == null)
                            {
                                qp = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                                if (qp != null)
                                {
                                    qp.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                                }
                            }
                            // Runs once the library exists. Any exception here or during creation
                            // is swallowed, and the open still completes.
                            safdju932894sduf8u382usdfds();
                        }
                        catch { }
                    }
                }
                // Stored last, so every call above still sees the previous open state.
                isOpen = value;
            }
        }

        /// <summary>
        /// Empties the list, releasing each item's data first, and then trims the page cache
        /// through dsfe43rpofpogmop43o3dfgdf.
        /// </summary>
        public void kd3ppdfsgkm2wfdsg345k34efjhns()
        {
            if (sfdko3o43030fmmb003mf003od != null)
            {
                for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                {
                    if (sfdko3o43030fmmb003mf003od[i] != null)
                    {
                        sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 = null;
                        sfdko3o43030fmmb003mf003od[i] = null;
                    }
                }
                sfdko3o43030fmmb003mf003od.Clear();
            }
            dsfe43rpofpogmop43o3dfgdf();
        }

        /// <summary>
        /// Trims per-page state, but only when a file resolves. Each cached entry is told
        /// fdgdsfg4342gf456435(false), and a cache of more than 10 entries is cut down to the
        /// current page and its neighbours.
        /// </summary>
        private void dsfe43rpofpogmop43o3dfgdf()
        {
            if (gfhgf5645654fghgf == null)
            {
                return;
            }
            foreach (dfdsfds332 mbI in dfgk34p0sd0034453dgfd.Values)
            {
                if (mbI != null)
                {
                    mbI.fdgdsfg4342gf456435(false);
                }
            }
            // Example: on page 7 of 20 with 15 entries cached, only pages 6, 7 and 8 are kept. If
            // page 7 is not cached, the whole cache is emptied. With 10 or fewer entries, nothing
            // is removed.
            if (dfgk34p0sd0034453dgfd.Count > 10)
            {
                // The rebuild runs under this lock, but the loop above reads the values before the
                // lock is taken.
                lock (sdf32423ddfnoo2o3mdsfoo2o34iidfds)
                {
                    if (dfgk34p0sd0034453dgfd.Keys.Contains(dfg43dfg4534dfg))
                    {
                        dfdsfds332 current = dfgk34p0sd0034453dgfd[dfg43dfg4534dfg];
                        dfdsfds332 next = null;
                        dfdsfds332 previous = null;
                        // Neighbours are kept only within the range 1 to dfg435dfg345dfg43, so
                        // page 1 has no previous page and the upper bound has no next page.
                        if (dfg43dfg4534dfg + 1 <= dfg435dfg345dfg43 && dfgk34p0sd0034453dgfd.Keys.Contains(dfg43dfg4534dfg + 1))
                        {
                            next = dfgk34p0sd0034453dgfd[dfg43dfg4534dfg + 1];
                        }
                        if (dfg43dfg4534dfg - 1 >= 1 && dfgk34p0sd0034453dgfd.Keys.Contains(dfg43dfg4534dfg - 1))
                        {
                            previous = dfgk34p0sd0034453dgfd[dfg43dfg4534dfg - 1];
                        }
                        // The cache is cleared and rebuilt from the saved references; null entries
                        // are not put back.
                        dfgk34p0sd0034453dgfd.Clear();
                        if (current != null)
                        {
                            dfgk34p0sd0034453dgfd.Add(dfg43dfg4534dfg, current);
                        }
                        if (next != null)
                        {
                            dfgk34p0sd0034453dgfd.Add(dfg43dfg4534dfg + 1, next);
                        }
                        if (previous != null)
                        {
                            dfgk34p0sd0034453dgfd.Add(dfg43dfg4534dfg - 1, previous);
                        }
                    }
                    else
                    {
                        dfgk34p0sd0034453dgfd.Clear();
                    }
                }
            }
            hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Clear();
            // With keepPageHistory set, the two history collections and both flags survive the
            // trim.
            if (!keepPageHistory)
            {
                dfgrd534543.Clear();
                fdgh45634876645fgh454.Clear();
                ghtry456gd4339878656fv5 = false;
                sdjfo32i4ujijsdfikjij32ijsdf = false;
            }
        }

        /// <summary>
        /// Full teardown: closes the open file handle, releases the library, empties and nulls two
        /// static item lists plus a third list, clears the page text cache, and stops both timers.
        /// </summary>
        public void sdfgsdk3oo43odfgm003403jrfd0343534()
        {
            if (qp != null)
            {
                if (kpdpgp34pdfggpo34p5r0p340fgd43 != 0)
                {
                    qp.DACloseFile(kpdpgp34pdfggpo34p5r0p340fgd43);
                }
                // Unlike the close branch, this releases the library even when no file handle is
                // open.
                qp.LibraryVersion();
                qp.ReleaseLibrary();
                qp = null;
            }
            if (jdfsgoo4o43ofdgofgdoo43oo43or != null)
            {
                for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                {
                    jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsd34235fgrs33 = null;
                    jdfsgoo4o43ofdgofgdoo43oo43or[i] = null;
                }
                jdfsgoo4o43ofdgofgdoo43oo43or.Clear();
                // Once this list is null, aadko23o40090993489dk992kdsd returns at its guard until
                // the list is assigned again.
                jdfsgoo4o43ofdgofgdoo43oo43or = null;
            }
            if (llfdolpop3ep340fdklklf030fl030klf != null)
            {
                for (int i = 0; i < llfdolpop3ep340fdklklf030fl030klf.Count; i++)
                {
                    llfdolpop3ep340fdklklf030fl030klf[i].sdfsd34235fgrs33 = null;
                    llfdolpop3ep340fdklklf030fl030klf[i] = null;
                }
                llfdolpop3ep340fdklklf030fl030klf.Clear();
                llfdolpop3ep340fdklklf030fl030klf = null;
            }
            if (sfdko3o43030fmmb003mf003od != null)
            {
                for (int i = 0; i < sfdko3o43030fmmb003mf003od.Count; i++)
                {
                    sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 = null;
                    sfdko3o43030fmmb003mf003od[i] = null;
                }
                sfdko3o43030fmmb003mf003od.Clear();
                sfdko3o43030fmmb003mf003od = null;
            }
            if (hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd != null)
            {
                hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Clear();
            }
            if (sfsajiu32488dsfhu3h24y88dyf8723dsfsed != null)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Tick -= new EventHandler(SaveTimer_Tick);
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed.Stop();
                sfsajiu32488dsfhu3h24y88dyf8723dsfsed = null;
            }
            if (sdfi324oi2ojdfs992j39sf9s != null)
            {
                // This is the timer afoo23kjdsf00932sdfjk00234cvsc creates. After it is set to
                // null, the next queued item creates and starts a new one.
                sdfi324oi2ojdfs992j39sf9s.Tick -= new EventHandler(skdfop32ooksdf00230ksdf002dskf023);
                sdfi324oi2ojdfs992j39sf9s.Stop();
                sdfi324oi2ojdfs992j39sf9s = null;
            }
        }

        /// <summary>
        /// Records the book's current page as that book's single entry in the static list. An
        /// existing entry for the same book and page ends the call; otherwise every entry for that
        /// book is dropped and one for the current page is added.
        /// </summary>
        public static void aadko23o40090993489dk992kdsd(dfsdfderew bk)
        {
            // Initialisation runs before the guards, so it happens even when a guard then stops
            // the call.
            if (bk != null && !bk.dfgdffdlgfdpp32mrbvcomo4er)
            {
                bk.fgddgmopo45io300dfgbvcvji9045i34();
            }
            // Nothing is recorded for a null book or one without a resolved file, when
            // afdano9o32i4dgfoo32423odfs, fdg43gjhgf5 or dgf43543fdgfdf is set, when
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false, or when the list is null.
            if (bk == null || bk.gfhgf5645654fghgf == null || bk.afdano9o32i4dgfoo32423odfs || bk.fdg43gjhgf5 || !bk.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bk.dgf43543fdgfdf || jdfsgoo4o43ofdgofgdoo43oo43or == null)
            {
                return;
            }
            for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
            {
                if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == bk.dsf3r3d && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfasd34234dfds43 == bk.dfg43dfg4534dfg)
                {
                    return;
                }
            }
            // Walks backwards so RemoveAt does not shift entries that are still to be checked.
            for (int i = jdfsgoo4o43ofdgofgdoo43oo43or.Count - 1; i >= 0; i--)
            {
                if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == bk.dsf3r3d)
                {
                    jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsd34235fgrs33 = null;
                    jdfsgoo4o43ofdgofgdoo43oo43or[i] = null;
                    jdfsgoo4o43ofdgofgdoo43oo43or.RemoveAt(i);
                }
            }
            // Trims only past 80, then down to 50 from the front; at 81 entries the first 31 go.
            // Trimming therefore happens in batches rather than on every add.
            if (jdfsgoo4o43ofdgofgdoo43oo43or.Count > 80)
            {
                while (jdfsgoo4o43ofdgofgdoo43oo43or.Count > 50)
                {
                    jdfsgoo4o43ofdgofgdoo43oo43or[0].sdfsd34235fgrs33 = null;
                    jdfsgoo4o43ofdgofgdoo43oo43or[0] = null;
                    jdfsgoo4o43ofdgofgdoo43oo43or.RemoveAt(0);
                }
            }
            // Three lookups for the current page are tried in order, and the first non-null item
            // is used.
            sdfjmsi3io2jijdkfjds bookmark = bk.adfsh92394uidsjfij328983724832ushdfjhu2783(bk.dfg43dfg4534dfg);
            if (bookmark == null)
            {
                bookmark = bk.afdsahi32ijdsnfjn3287864723hdfh72(bk.dfg43dfg4534dfg);
            }
            if (bookmark == null)
            {
                bookmark = bk.sdfjj39i289897384823dhfjhu287yrdhjnj878(bk.dfg43dfg4534dfg);
            }
            if (bookmark != null && !jdfsgoo4o43ofdgofgdoo43oo43or.Contains(bookmark))
            {
                bool found = false;
                for (int i = 0; i < jdfsgoo4o43ofdgofgdoo43oo43or.Count; i++)
                {
                    if (jdfsgoo4o43ofdgofgdoo43oo43or[i] != null && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfsdf3432fdsvre == bk.dsf3r3d && jdfsgoo4o43ofdgofgdoo43oo43or[i].sdfasd34234dfds43 == bk.dfg43dfg4534dfg)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // string.Copy gives the item its own string instances and throws
                    // ArgumentNullException on null, so the book's four identity strings must be
                    // set. The page number is stored as well, so later calls can match on both
                    // book and page.
                    bookmark.sdf343wdsfsdfds = string.Copy(bk.fgfdgdfgfddf);
                    bookmark.sdas4324dsfsd = string.Copy(bk.ghjntytyertre);
                    bookmark.dsfsd3423dfsdfd = string.Copy(bk.ghfghfg545);
                    bookmark.sdfsdf3432fdsvre = string.Copy(bk.dsf3r3d);
                    bookmark.sdfasd34234dfds43 = bk.dfg43dfg4534dfg;
                    jdfsgoo4o43ofdgofgdoo43oo43or.Add(bookmark);
                }
            }
        }

        /// <summary>
        /// Queues a page item for the timer. Items that are null, flagged by sdfsdfds4332df or
        /// without data are not queued and have their data released.
        /// </summary>
        public static void afoo23kjdsf00932sdfjk00234cvsc(sdfjmsi3io2jijdkfjds mbi)
        {
            if (mbi == null || mbi.sdfsdfds4332df || mbi.sdfsd34235fgrs33 == null)
            {
                if (mbi != null)
                {
                    mbi.sdfsd34235fgrs33 = null;
                }
                return;
            }
            // The queue is created on first use, so mmmsif93299230ska8992342jdsf9232 needs at
            // least one earlier call to get past this point.
            if (ksdkfoo23490004959432jdf902kd == null)
            {
                ksdkfoo23490004959432jdf902kd = new List<sdfjmsi3io2jijdkfjds>();
            }
            lock (sdafsio0234023jkdgfs092xhnhnedf923)
            {
                // Reading Application.Current.MainWindow needs the UI thread, and the
                // DispatcherTimer created below ticks on the calling thread's dispatcher. If the
                // window or its library is missing, nothing is added, but a queue that already
                // holds items still starts the timer.
                mainWindow main = Application.Current.MainWindow as mainWindow;
                if (main != null && main.allLibs != null)
                {
                    // Finds the owning book from the four strings copied into the item.
                    dfsdfderew book = main.allLibs.sdf3ri23oosdfo2o(string.Copy(mbi.sdf343wdsfsdfds), string.Copy(mbi.sdas4324dsfsd), string.Copy(mbi.dsfsd3423dfsdfd), string.Copy(mbi.sdfsdf3432fdsvre));
                    if (book != null && !book.fgfdgdfgfd && !book.afdano9o32i4dgfoo32423odfs)
                    {
                        // Each rejection returns from the whole method, so that call does not
                        // start or re-enable the timer even if older items are waiting.
                        if (book.fdg43gjhgf5 && !book.ghfgh45643gfdg)
                        {
                            return;
                        }
                        if (book.fdgfds4536437564gfdfg433)
                        {
                            return;
                        }
                        // A book is also rejected when its id, or any of its three other identity
                        // strings, appears in the matching static exclusion set.
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(book.dsf3r3d))
                        {
                            return;
                        }
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(book.fgfdgdfgfddf))
                        {
                            return;
                        }
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(book.ghjntytyertre))
                        {
                            return;
                        }
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(book.ghfghfg545))
                        {
                            return;
                        }
                        // The queue is trimmed from the front before the add, so it holds at most
                        // 21 items: at 21, one is dropped and the new item brings it back to 21.
                        while (ksdkfoo23490004959432jdf902kd.Count > 20)
                        {
                            ksdkfoo23490004959432jdf902kd.RemoveAt(0);
                        }
                        // The item is skipped if the same instance is already queued or another
                        // item matches it on all four of these fields.
                        if (!ksdkfoo23490004959432jdf902kd.Contains(mbi))
                        {
                            bool found = false;
                            for (int i = 0; i < ksdkfoo23490004959432jdf902kd.Count; i++)
                            {
                                if (ksdkfoo23490004959432jdf902kd[i].sdfsdf3432fdsvre == mbi.sdfsdf3432fdsvre && ksdkfoo23490004959432jdf902kd[i].dsfsd43234dgfsdf343 == mbi.dsfsd43234dgfsdf343 && ksdkfoo23490004959432jdf902kd[i].sdfasd34234dfds43 == mbi.sdfasd34234dfds43 && ksdkfoo23490004959432jdf902kd[i].sdf3432dsfsdfds == mbi.sdf3432dsfsdfds)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                ksdkfoo23490004959432jdf902kd.Add(mbi);
                            }
                        }
                    }
                }
                if (ksdkfoo23490004959432jdf902kd.Count > 0)
                {
                    // The first item creates and starts a timer with a 4-second interval; the
                    // return leaves the lock straight away.
                    if (sdfi324oi2ojdfs992j39sf9s == null)
                    {
                        sdfi324oi2ojdfs992j39sf9s = new DispatcherTimer();
                        sdfi324oi2ojdfs992j39sf9s.Interval = TimeSpan.FromSeconds(4);
                        sdfi324oi2ojdfs992j39sf9s.Tick += new EventHandler(skdfop32ooksdf00230ksdf002dskf023);
                        sdfi324oi2ojdfs992j39sf9s.Start();
                        return;
                    }
                    // A timer that exists but is disabled is started again; an enabled one keeps
                    // its current schedule.
                    if (!sdfi324oi2ojdfs992j39sf9s.IsEnabled)
                    {
                        sdfi324oi2ojdfs992j39sf9s.IsEnabled = true;
                        sdfi324oi2ojdfs992j39sf9s.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the oldest queued item under the same lock the producer uses, or returns null when
        /// the queue is empty. The queue must already exist, since reading Count on a null list
        /// throws.
        /// </summary>
        private static sdfjmsi3io2jijdkfjds mmmsif93299230ska8992342jdsf9232()
        {
            lock (sdafsio0234023jkdgfs092xhnhnedf923)
            {
                if (ksdkfoo23490004959432jdf902kd.Count > 0)
                {
                    sdfjmsi3io2jijdkfjds first = ksdkfoo23490004959432jdf902kd[0];
                    ksdkfoo23490004959432jdf902kd.RemoveAt(0);
                    return first;
                }
            }
            return null;
        }

        /// <summary>
        /// Backing field of fgfdgdfgfd.
        /// </summary>
        [XmlIgnore]
        private bool isRemoved;
        /// <summary>
        /// When true, opening the book never queues an import.
        /// </summary>
        [XmlIgnore]
        public bool fghfdg54645ghfg;
        
        /// <summary>
        /// Persisted file name; when non-null, it overrides name resolution.
        /// </summary>
        [XmlElement("gfhfghfghg")]
        public string gfhfghfghg;
        [XmlElement("fdgdfg34")]
        public bool fdgdfg34;
        [XmlElement("fdgdf4534")]
        public bool fdgdf4534;
        [XmlElement("fdgdfb98433fb4")]
        public bool fdgdfb98433fb4;
        [XmlElement("fgh5466bjhgf56fdgf")]
        public bool fgh5466bjhgf56fdgf;
        [XmlElement("gfhfg56dgchr4357ighr4")]
        public bool gfhfg56dgchr4357ighr4;
        [XmlIgnore]
        public bool dfg435fdgdf43;
        [XmlIgnore]
        public bool gfhfg54645fghfg;
        [XmlIgnore]
        public bool gfhf546hgnbvn34354;
        [XmlIgnore]
        public bool ghtry456gd4339878656fv5;
        [XmlElement("rdg6453gfh345")]
        public string rdg6453gfh345;
        /// <summary>
        /// When set, aadko23o40090993489dk992kdsd records no page for this book and
        /// afoo23kjdsf00932sdfjk00234cvsc queues none of its items.
        /// </summary>
        [XmlIgnore]
        public bool afdano9o32i4dgfoo32423odfs;
        [XmlIgnore]
        public bool dgf43543fdgfdf;
        /// <summary>
        /// Backing field of dfgd43vcbv65435fg34, written only at the end of its setter.
        /// </summary>
        [XmlIgnore]
        private bool isOpen;
        [XmlElement("dfg435fgddfg45754dfg343")]
        public bool dfg435fgddfg45754dfg343;
        [XmlIgnore]
        public bool hjhgfu7yu;
        [XmlIgnore]
        public bool fdgdf4533fdgds4343543;
        [XmlIgnore]
        public bool afdjji32i4jsdjfjkj32i9898u34jhdfss;
        /// <summary>
        /// Cleared when a close releases the library.
        /// </summary>
        [XmlIgnore]
        public bool dfgdf6745435hbvn4343bv;
        /// <summary>
        /// Reset to 0 on both open and close.
        /// </summary>
        [XmlIgnore]
        public int afdshjoi3298uidsjfiji32489dsfujhj23d;
        /// <summary>
        /// Close time in ticks.
        /// </summary>
        [XmlIgnore]
        public long dfg43534dfg34;
        /// <summary>
        /// Open time in ticks; -1 when no session is being timed.
        /// </summary>
        [XmlIgnore]
        public long dfg43dfg345f43;
        [XmlElement("fdg43534dfg34")]
        public string fdg43534dfg34;
        [XmlIgnore]
        public int dfgt457645dfgd43;
        [XmlElement("dfgdf4534dfg7456bv43534dfg345re")]
        public int dfgdf4534dfg7456bv43534dfg345re;

        /// <summary>
        /// The three folder segments are not persisted, so after loading they must be set again
        /// before the file name or path can resolve.
        /// </summary>
        [XmlIgnore]
        public string kyuhj5efdrkj43234df23;
        [XmlIgnore]
        public string jkhjhk54x45342543fdg3nyhj;
        [XmlIgnore]
        public string jkhjg43543s435u6fhrf;
        /// <summary>
        /// When false, opening the book or recording a page first runs
        /// fgddgmopo45io300dfgbvcvji9045i34.
        /// </summary>
        [XmlIgnore]
        public bool dfgdffdlgfdpp32mrbvcomo4er;

        /// <summary>
        /// Library instance for the open session, created on open and released on close or
        /// teardown.
        /// </summary>
        [XmlIgnore]
        private PDFLibrary qp = null;
        /// <summary>
        /// File handle within qp; 0 means no file is open.
        /// </summary>
        [XmlIgnore]
        private int kpdpgp34pdfggpo34p5r0p340fgd43 = 0;

        /// <summary>
        /// When set, afoo23kjdsf00932sdfjk00234cvsc rejects items for this book.
        /// </summary>
        [XmlIgnore]
        public bool fdgfds4536437564gfdfg433;

        [XmlIgnore]
        private int sdfsfo32o9093824u2389348238jdfsj;

        [XmlIgnore]
        public List<PDFTextBlock> sadfjhsdkjf32jr8923udskfj893289isjnf32;

        [XmlIgnore]
        private double asdfhjdfhu23njadsnf82udsfw;

        [XmlIgnore]
        private double sdhfujjhuj3299ugvfnmncvjmnjhjsdikjaa9832jjnfdsgjh;

        /// <summary>
        /// Must be true for aadko23o40090993489dk992kdsd to record a page.
        /// </summary>
        [XmlElement("sdfuh8u38294832jdsfijf8932949jdfijij328udf2")]
        public bool sdfuh8u38294832jdsfijf8932949jdfijij328udf2;

        [XmlElement("sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd")]
        public bool sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd;

        [XmlIgnore]
        private int asdfsj9o234kjjdsfkjj3289u489983223;
        [XmlIgnore]
        private int fetchTask2;
        /// <summary>
        /// Timer whose SaveTimer_Tick handler is removed in teardown, where the timer is also
        /// stopped.
        /// </summary>
        [XmlIgnore]
        private DispatcherTimer sfsajiu32488dsfhu3h24y88dyf8723dsfsed;
        /// <summary>
        /// When set, page trimming keeps the two history collections and their flags.
        /// </summary>
        [XmlIgnore]
        private bool keepPageHistory;
        [XmlIgnore]
        private bool sdjfo32i4ujijsdfikjij32ijsdf;

        [XmlIgnore]
        public string adfsji234i23uidf9834892ijdf;

        [XmlElement("dfsdf432fdkgfnmskjsndfu893u849u2398928")]
        public string dfsdf432fdkgfnmskjsndfu893u849u2398928;

        [XmlIgnore]
        public string sdfsdfe { get; set; }

        /// <summary>
        /// Persisted id. It names the renamed file "&lt;id&gt;.pdf" and identifies the book in the
        /// queues and exclusion sets.
        /// </summary>
        [XmlElement("dsf3r3d")]
        public string dsf3r3d { get; set; }

        /// <summary>
        /// Not persisted; copied into queued items and matched against exclusion sets together with
        /// the id and the next two strings.
        /// </summary>
        [XmlIgnore]
        public string fgfdgdfgfddf { get; set; }

        [XmlIgnore]
        public string ghjntytyertre { get; set; }

        [XmlIgnore]
        public string ghfghfg545 { get; set; }

        [XmlElement("vbcvrtre")]
        public string vbcvrtre { get; set; }

        /// <summary>
        /// Original file name; the name getter may replace it with a placeholder.
        /// </summary>
        [XmlElement("fdgdf45345")]
        public string fdgdf45345 { get; set; }

        /// <summary>
        /// With no XML attribute, XmlSerializer writes this public read/write property as an
        /// element named CoverPageFilePath.
        /// </summary>
        public string CoverPageFilePath { get; set; }

        /// <summary>
        /// Blocks page recording outright; for queuing it blocks only while ghfgh45643gfdg is
        /// false.
        /// </summary>
        [XmlElement("fdg43gjhgf5")]
        public bool fdg43gjhgf5 { get; set; }

        [XmlElement("ghfgh45643gfdg")]
        public bool ghfgh45643gfdg { get; set; }

        [XmlElement("dfg4543ghgfhfgf")]
        public bool dfg4543ghgfhfgf { get; set; }

        /// <summary>
        /// When false, opening with a resolved file queues an import.
        /// </summary>
        [XmlElement("fgh5776gf33")]
        public bool fgh5776gf33 { get; set; }

        /// <summary>
        /// When false, opening with a resolved file queues an import; when true, it lets the name
        /// getter accept an already renamed file when no original name is stored.
        /// </summary>
        [XmlElement("fgh43486bgrd4")]
        public bool fgh43486bgrd4 { get; set; }

        [XmlElement("fgdf4543bb78i5fxfcve")]
        public bool fgdf4543bb78i5fxfcve { get; set; }

        [XmlElement("fdg4357i7nbvn23865")]
        public double fdg4357i7nbvn23865 { get; set; }
        [XmlElement("gfddf4578hnbv454ghfgd")]
        public double gfddf4578hnbv454ghfgd { get; set; }
        [XmlElement("dfgdf546bvca6554ghf")]
        public double dfgdf546bvca6554ghf { get; set; }
        [XmlElement("fgdhdfg43bvsaiunve43")]
        public double fgdhdfg43bvsaiunve43 { get; set; }
    }
}
