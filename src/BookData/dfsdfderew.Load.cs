/*
 * Handles three jobs for one book object: a static timer callback that turns queued image requests
 * into JPEG files on disk, a loader that restores the book's saved state from an XML file, and a
 * page cache that stays bounded as pages are added. The image writer and the loader build the same
 * folder chain under local application data from three book fields plus the book id, and both give
 * up when any of the three is null. The cache method runs the loader first whenever the loaded
 * flag is false, so a failed load is retried on a later page add until three attempts have been
 * made. Among the fields here, those marked XmlIgnore hold runtime state only, while the unmarked
 * public lists and numbers are written to the XML and read back.
 */
using System.Collections.Generic;
using System.Windows;
namespace SyleVia.BookData
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml.Serialization;
    public partial class dfsdfderew : IDisposable
    {
        /// <summary>
        /// Timer callback that handles at most one queued request per tick. Once the queue is empty
        /// it stops and disables the timer, so it does nothing more until the timer is enabled
        /// again. Each empty branch below means skip this tick and try on the next one: while a
        /// license or import window is open, while the main window asks to skip, while any listed
        /// control reports its own timer working, or while the user was active within the last 1.5
        /// seconds.
        /// </summary>
        private static void skdfop32ooksdf00230ksdf002dskf023(object sender, System.EventArgs e)
        {
            if (ksdkfoo23490004959432jdf902kd.Count == 0)
            {
                sdfi324oi2ojdfs992j39sf9s.Stop();
                sdfi324oi2ojdfs992j39sf9s.IsEnabled = false;
                return;
            }
            else if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
            }
            else if (mainWindow.IsImportFileWindowOpen)
            {
            }
            else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
            }
            else if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
            }
            else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && ((System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (System.Windows.Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking == true))
            {
            }
            else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking == true))
            {
            }
            else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking == true))
            {
            }
            else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking == true))
            {
            }
            else if (ksdkfoo23490004959432jdf902kd.Count > 0 && mainWindow.CurrentMouseKeyMoveTick >= 0L && System.TimeSpan.FromTicks(System.Math.Abs(System.DateTime.Now.Ticks - mainWindow.CurrentMouseKeyMoveTick)).TotalSeconds < 1.50)
            {
            }
            else if (ksdkfoo23490004959432jdf902kd.Count > 0 && mainWindow.CurrentMouseKeyMoveTick < 0L)
            {
                // A negative timestamp means no activity has been recorded yet. Setting it to now
                // makes the 1.5 second check above hold off work. For example, if the timer fires
                // every second, the next tick sees under 1.5 s elapsed and skips, and the tick
                // after that proceeds.
                mainWindow.CurrentMouseKeyMoveTick = System.DateTime.Now.Ticks;
            }
            else if (ksdkfoo23490004959432jdf902kd.Count > 0)
            {
                // Every path below ends by clearing the request's byte payload sdfsd34235fgrs33
                // and dropping the local reference, so the image data is not kept alive by this
                // method.
                sdfjmsi3io2jijdkfjds request = mmmsif93299230ska8992342jdsf9232();
                // A request already marked done through sdfsdfds4332df, or one that lacks bytes or
                // a target file name, is discarded without any work.
                if (request == null || request.sdfsdfds4332df || request.sdfsd34235fgrs33 == null || request.dsfsd43234dgfsdf343 == null)
                {
                    if (request != null)
                    {
                        request.sdfsd34235fgrs33 = null;
                    }
                    request = null;
                }
                else if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // The book is looked up through allLibs from copies of four request strings. A
                    // null result, or any of the three book flags checked next being set, drops
                    // the request.
                    dfsdfderew book = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(string.Copy(request.sdf343wdsfsdfds), string.Copy(request.sdas4324dsfsd), string.Copy(request.dsfsd3423dfsdfd), string.Copy(request.sdfsdf3432fdsvre));
                    if (book == null || book.dgf43543fdgfdf || book.fgfdgdfgfd || book.afdano9o32i4dgfoo32423odfs)
                    {
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else if (request.dsfsd43234dgfsdf343 == null || !request.dsfsd43234dgfsdf343.Contains(book.dsf3r3d))
                    {
                        // The target file name must contain the book id. For example, id 42
                        // accepts a name containing "42" and rejects one that does not.
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(book.dsf3r3d))
                    {
                        // This branch and the next three drop the request when the book id, or one
                        // of the other book fields, appears in the matching list held by
                        // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(book.fgfdgdfgfddf))
                    {
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(book.ghjntytyertre))
                    {
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(book.ghfghfg545))
                    {
                        request.sdfsd34235fgrs33 = null;
                        request = null;
                    }
                    else
                    {
                        // The output path is built level by level: the local application data
                        // folder, the fixed folder name, three book fields and then the book id.
                        // Each directory that does not exist yet is created along the way.
                        string folderPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
                        if (book.kyuhj5efdrkj43234df23 != null)
                        {
                            folderPath = System.IO.Path.Combine(folderPath, book.kyuhj5efdrkj43234df23);
                            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folderPath);
                            if (!directory.Exists)
                            {
                                directory.Create();
                            }
                        }
                        else
                        {
                            // A missing folder field ends the tick early. The payload is cleared
                            // here because the return skips the cleanup at the end of the method.
                            request.sdfsd34235fgrs33 = null;
                            request = null;
                            return;
                        }
                        if (book.jkhjhk54x45342543fdg3nyhj != null)
                        {
                            folderPath = System.IO.Path.Combine(folderPath, book.jkhjhk54x45342543fdg3nyhj);
                            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folderPath);
                            if (!directory.Exists)
                            {
                                directory.Create();
                            }
                        }
                        else
                        {
                            request.sdfsd34235fgrs33 = null;
                            request = null;
                            return;
                        }
                        if (book.jkhjg43543s435u6fhrf != null)
                        {
                            folderPath = System.IO.Path.Combine(folderPath, book.jkhjg43543s435u6fhrf);
                            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folderPath);
                            if (!directory.Exists)
                            {
                                directory.Create();
                            }
                        }
                        else
                        {
                            request.sdfsd34235fgrs33 = null;
                            request = null;
                            return;
                        }
                        folderPath = System.IO.Path.Combine(folderPath, book.dsf3r3d.ToString());
                        if (folderPath != null)
                        {
                            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(folderPath);
                            if (!directory.Exists)
                            {
                                directory.Create();
                            }
                        }
                        else
                        {
                            request.sdfsd34235fgrs33 = null;
                            request = null;
                            return;
                        }
                        // The request file name becomes the leaf file. The folder chain matches
                        // the one fgddgmopo45io300dfgbvcvji9045i34 uses, so the images sit in a
                        // folder named after the id, next to that book's id.xml file.
                        folderPath = System.IO.Path.Combine(folderPath, string.Copy(request.dsfsd43234dgfsdf343));
                        System.IO.FileInfo file = new System.IO.FileInfo(folderPath);
                        // An existing file is never replaced. The request is marked done through
                        // sdfsdfds4332df, and the check at the top of the branch treats a marked
                        // request as having nothing left to do.
                        if (file.Exists)
                        {
                            request.sdfsdfds4332df = true;
                            request.sdfsd34235fgrs33 = null;
                            request = null;
                        }
                        else
                        {
                            // Any decode, encode or file error is swallowed. In that case the
                            // request keeps its payload and falls through to the cleanup below,
                            // which clears it.
                            try
                            {
                                // An empty payload writes nothing and still reaches the cleanup at
                                // the end.
                                if (request != null && request.sdfsd34235fgrs33 != null && request.sdfsd34235fgrs33.Length > 0)
                                {
                                    using (System.IO.MemoryStream imageStream = new System.IO.MemoryStream(request.sdfsd34235fgrs33))
                                    {
                                        System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                                        image.BeginInit();
                                        // Only the width is set, so the decoder scales the height
                                        // to keep the aspect ratio. Tiny gives 160, Small 320 and
                                        // any other type 960 pixels wide. For example, a 1920x1080
                                        // source decoded as Small comes out at 320x180.
                                        if (request.sdf3432dsfsdfds == SyleVia.Controls.ImageType.Tiny)
                                        {
                                            image.DecodePixelWidth = 160;
                                        }
                                        else if (request.sdf3432dsfsdfds == SyleVia.Controls.ImageType.Small)
                                        {
                                            image.DecodePixelWidth = 320;
                                        }
                                        else
                                        {
                                            image.DecodePixelWidth = 960;
                                        }
                                        // With no cache option the bitmap keeps reading from
                                        // imageStream, so conversion, encoding and saving all stay
                                        // inside the using block while the stream is still open.
                                        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.None;
                                        image.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.None;
                                        image.StreamSource = (System.IO.Stream)imageStream;
                                        image.EndInit();
                                        // Converting to Pbgra32 and taking a writeable copy hands
                                        // the JPEG encoder one fixed pixel format, whatever format
                                        // the source used.
                                        System.Windows.Media.Imaging.BitmapSource convertedImage = new System.Windows.Media.Imaging.FormatConvertedBitmap(image, System.Windows.Media.PixelFormats.Pbgra32, null, 0);
                                        System.Windows.Media.Imaging.WriteableBitmap writeableImage = new System.Windows.Media.Imaging.WriteableBitmap(convertedImage);
                                        System.Windows.Media.Imaging.JpegBitmapEncoder encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                                        encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(writeableImage));
                                        // FileMode.Create would replace an existing file, but the
                                        // Exists check above means this runs only when no file is
                                        // there.
                                        using (System.IO.FileStream fileStream = new System.IO.FileStream(folderPath, System.IO.FileMode.Create))
                                        {
                                            encoder.Save(fileStream);
                                        }

                                        // The request is nulled here, so the flag reset and
                                        // cleanup at the end are skipped for a saved image. The
                                        // done flag sdfsdfds4332df is not set on this path.
                                        if (request != null)
                                        {
                                            request.sdfsd34235fgrs33 = null;
                                        }

                                        request = null;
                                        // Detaching the stream before Freeze leaves the frozen
                                        // bitmap with no link to the memory stream, which is
                                        // disposed when the using block ends.
                                        image.StreamSource = null;
                                        image.Freeze();
                                    }
                                }
                            }
                            catch
                            {
                            }

                        }
                    }
                }

                // Requests that get here still held (no main window library, an empty payload, or
                // an exception) have this flag and sdfsdf4325234dsfsd34232 cleared when
                // dsfcnbvjhuj883u8jhdsf is set.
                if (request != null && request.dsfcnbvjhuj883u8jhdsf)
                {
                    request.sdfsdf4325234dsfsd34232 = false;
                    request.dsfcnbvjhuj883u8jhdsf = false;
                }

                if (request != null)
                {
                    request.sdfsd34235fgrs33 = null;
                }

                request = null;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this field and the other marked fields out of the saved XML, so every
        /// new instance starts from the values given here, including instances the serializer
        /// creates.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int Position = -1;

        [System.Xml.Serialization.XmlIgnore()]
        public bool gfhfghgf545 = true;

        [System.Xml.Serialization.XmlIgnore()]
        public bool jl76h6554bvcnrtyr = true;

        /// <summary>
        /// Page numbers whose dfsdf32423dfds list was non-empty when the page was added to the
        /// cache. It is filled by sdfhhju32h4i2392942893jddsjfjj32u4823u8df.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public List<int> fdgh45634876645fgh454 = new List<int>();

        [System.Xml.Serialization.XmlIgnore()]
        public List<int> dfgredg43534gfh453634534 = new List<int>();

        /// <summary>
        /// Receives the same page numbers as the list above at the same moment. Because it is not
        /// marked XmlIgnore, it is written to the XML and survives a reload.
        /// </summary>
        public List<int> dfgsdf354fdsgg45645564 = new List<int>();

        /// <summary>
        /// Items from each cached page's dfsdf32423dfds, tagged by PageNumber and kept sorted. When
        /// a page is added again, its items are replaced rather than appended.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public List<dfgdf45dgdd> dfgrd534543 = new List<dfgdf45dgdd>();

        public List<string> dgdf4534fdg768456fdg43 = new List<string>();

        public List<int> dfgs43534hfg = new List<int>();

        public List<int> fghd345dfg345334 = new List<int>();

        public List<string> dfgdgd43534fdgdf = new List<string>();

        [System.Xml.Serialization.XmlIgnore()]
        public List<sdfji324ikjksdjfss> fdgds435sfg453 = new List<sdfji324ikjksdjfss>();

        public int gfgfhfdd43jg5434vbcxx = 1;

        public int dsfg43587564fdghd3 = 1;

        [System.Xml.Serialization.XmlIgnore()]
        public object dfgdf45435dfgg43 = new object();

        [System.Xml.Serialization.XmlIgnore()]
        public string dfg345dfgdf = string.Empty;

        [System.Xml.Serialization.XmlIgnore()]
        public List<int> dfg435dfg34fdg34 = new List<int>();

        public int dfg435dfg345dfg43 = 1;

        /// <summary>
        /// The page cache is rebuilt around this key, and the entry under it is always kept.
        /// </summary>
        public int dfg43dfg4534dfg = 1;

        /// <summary>
        /// Page cache keyed by the page number sdf34324. It is trimmed in
        /// sdfhhju32h4i2392942893jddsjfjj32u4823u8df once it grows past sdf32423sdf32423dsfsd
        /// entries.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Dictionary<int, dfdsfds332> dfgk34p0sd0034453dgfd = new Dictionary<int, dfdsfds332>();

        [System.Xml.Serialization.XmlIgnore()]
        public List<sdfjmsi3io2jijdkfjds> sfdko3o43030fmmb003mf003od = new List<sdfjmsi3io2jijdkfjds>(sdfs82389899dsfu32jhusduf879298sdfs);

        /// <summary>
        /// Cache size above which trimming starts. Past 200 entries, empty pages are dropped.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        private int sdf32423sdf32423dsfsd = 200;

        /// <summary>
        /// Lock object guarding the page cache and the load that the page-add method can trigger.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public object sdf32423ddfnoo2o3mdsfoo2o34iidfds = new object();

        [System.Xml.Serialization.XmlIgnore()]
        public List<System.Windows.Rect> sdfsdjdsjk88328yuhdfuy327y37uhdfuh72 = new List<System.Windows.Rect>();

        [System.Xml.Serialization.XmlIgnore()]
        public List<List<PDFTextBlock>> sdfhsjjdfsh8328483u2jdfjkcxnm22s = new List<List<PDFTextBlock>>();

        private int sdfasnfiu23i9ujdisf93294ujdsjfnuh82 = -1;

        [System.Xml.Serialization.XmlIgnore()]
        public List<System.Windows.Rect> sadfsjfjk32898432jdfjj328hdsfuh82 = new List<System.Windows.Rect>();

        [System.Xml.Serialization.XmlIgnore()]
        public List<asdfji3j2ijijsdfiji234> safnjhdsjfhui3287948u28dushfuh2dsf = new List<asdfji3j2ijijsdfiji234>();

        [System.Xml.Serialization.XmlIgnore()]
        private int jdsf329329898932nd88328jdf8832 = 145;

        public object afdsu34982893278dhfu3284328duf = new object();

        private int sdfs34r8983284idsfjkjasjfd823dfh3 = 4 * 7;

        [System.Xml.Serialization.XmlIgnore()]
        private int sdfjoik2j39i489udf8u823u4jdfuhu832 = 8;


        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs to create the instance it fills
        /// when reading the saved XML.
        /// </summary>
        public dfsdfderew()
            : base()
        {
        }


        /// <summary>
        /// Sets the name, id, source file name and color. The id is what both the XML file name and
        /// the image folder name are built from.
        /// </summary>
        public dfsdfderew(string Name, string Id, string OriginalFileName, string color)
            : base()
        {
            this.sdfsdfe = Name;
            this.dsf3r3d = Id;
            this.fdgdf45345 = OriginalFileName;
            this.vbcvrtre = color;
        }
        /// <summary>
        /// The guarded block runs only while qp is set. It passes kpdpgp34pdfggpo34p5r0p340fgd43 to
        /// DACloseFile only when that value is nonzero, then clears it, qp and
        /// fdgfds4536437564gfdfg433, so a repeated call skips the block. dsfe43rpofpogmop43o3dfgdf
        /// runs on every call.
        /// </summary>
        public void jkdfppo3por3kjldfksdf00342jdf00203()
        {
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

            dsfe43rpofpogmop43o3dfgdf();
        }
        public static string sfd3423gfndofsg093o24i23idfi9923(string text)
        {
            return new string(text.Where(ch => System.Xml.XmlConvert.IsXmlChar(ch)).ToArray());
        }

        /// <summary>
        /// dfgdffdlgfdpp32mrbvcomo4er is set before any work starts, so a nested call returns at
        /// once. It stays set when a path part is null, when the file is missing, or when the load
        /// succeeds. Only an exception can reset it, which lets the page-add method trigger another
        /// try.
        /// </summary>
        public void fgddgmopo45io300dfgbvcvji9045i34()
        {
            if (dfgdffdlgfdpp32mrbvcomo4er || afdano9o32i4dgfoo32423odfs || fgfdgdfgfd)
            {
                return;
            }
            else
            {
                dfgdffdlgfdpp32mrbvcomo4er = true;
                // Counts attempts across calls. Failures on attempts 1 and 2 reset the flag, while
                // a failure on attempt 3 leaves it set, so loading is not tried again.
                sdfsfo32o9093824u2389348238jdfsj = sdfsfo32o9093824u2389348238jdfsj + 1;
                try
                {
                    string xmlPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3);
                    if (kyuhj5efdrkj43234df23 != null)
                    {
                        xmlPath = System.IO.Path.Combine(xmlPath, kyuhj5efdrkj43234df23);
                    }
                    else
                    {
                        return;
                    }
                    if (jkhjhk54x45342543fdg3nyhj != null)
                    {
                        xmlPath = System.IO.Path.Combine(xmlPath, jkhjhk54x45342543fdg3nyhj);
                    }
                    else
                    {
                        return;
                    }
                    if (jkhjg43543s435u6fhrf != null)
                    {
                        xmlPath = System.IO.Path.Combine(xmlPath, jkhjg43543s435u6fhrf);
                    }
                    else
                    {
                        return;
                    }
                    xmlPath = System.IO.Path.Combine(xmlPath, dsf3r3d.ToString() + ".xml");

                    System.IO.FileInfo xmlFile = new System.IO.FileInfo(xmlPath);
                    if (!xmlFile.Exists)
                    {
                        // A missing file counts as loaded, so a book without saved state does not
                        // retry.
                        dfgdffdlgfdpp32mrbvcomo4er = true;
                        return;
                    }

                    lock (dfgko4353o4i0fdg4543dfg34)
                    {
                        using (System.IO.FileStream stream = new System.IO.FileStream(xmlPath, System.IO.FileMode.Open))
                        {
                            // An empty file or a null serializer skips loading without raising an
                            // error, and the flag remains set.
                            if (stream != null && stream.CanRead && stream.Length > 0)
                            {
                                if (serializer != null)
                                {
                                    // The XML is read into a separate instance and its data is
                                    // copied into this one by
                                    // sdfsdjhjk342r238dsfj2838dsfjijj3j242, because Deserialize
                                    // cannot fill an existing object.
                                    dfsdfderew loadedBook = (dfsdfderew)serializer.Deserialize(stream);
                                    if (loadedBook != null)
                                    {
                                        sdfsdjhjk342r238dsfj2838dsfjijj3j242(loadedBook);
                                        dfgdffdlgfdpp32mrbvcomo4er = true;
                                        if (!fgh43486bgrd4 || !fgh5776gf33)
                                        {
                                            if (this.gfhgf5645654fghgf != null && !hjhgfu7yu && !fghfdg54645ghfg)
                                            {
                                                // This runs only when fgh43486bgrd4 or fgh5776gf33
                                                // is false. The collection initializer adds this
                                                // book to the BookList that ImportFileArg already
                                                // holds, so a one-book list is passed on.
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg() { BookList = { this } });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // These follow-up steps run after the lock is released, and they also run when
                    // the file was empty or nothing was deserialized.
                    if (fdgdfg34)
                    {
                        afdsjj3289899fdg3jkjjdsfjjdsfu324239s();
                    }

                    if (fdgdf4534)
                    {
                        hasdfjh234huhsdfuhuh2873yhfjhh23432dfsd(false);
                    }

                    if (this.gfhfghfghg != null)
                    {
                        asdfsdajjj32492934892389dsjijsdfis();
                    }

                    dfgdffdlgfdpp32mrbvcomo4er = true;
                }
                catch
                {
                    // After three attempts the flag is left set, which stops further retries.
                    // Before that, it is cleared so the next page add tries again.
                    if (sdfsfo32o9093824u2389348238jdfsj >= 3)
                    {
                        return;
                    }
                    else
                    {
                        dfgdffdlgfdpp32mrbvcomo4er = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds or replaces page pg in the cache, loading the saved XML first if that has not
        /// succeeded yet. Everything runs under sdf32423ddfnoo2o3mdsfoo2o34iidfds, so the load and
        /// the cache edits do not interleave with other callers of this method.
        /// </summary>
        public void sdfhhju32h4i2392942893jddsjfjj32u4823u8df(dfdsfds332 pg)
        {
            lock (sdf32423ddfnoo2o3mdsfoo2o34iidfds)
            {
                if (dfgdffdlgfdpp32mrbvcomo4er == false)
                {
                    fgddgmopo45io300dfgbvcvji9045i34();
                }

                // Trimming happens before pg is inserted. The first pass drops pages whose
                // sdf324dfsdds, dfsdf32423dfds and sdf32sdfsdes all hold nothing. Keys are
                // gathered first because a Dictionary cannot be changed while it is being
                // enumerated.
                if (dfgk34p0sd0034453dgfd.Count > sdf32423sdf32423dsfsd)
                {
                    List<int> emptyPageKeys = new List<int>();
                    foreach (System.Collections.Generic.KeyValuePair<int, dfdsfds332> entry in dfgk34p0sd0034453dgfd)
                    {
                        if (entry.Value.sdf324dfsdds == null || entry.Value.sdf324dfsdds.Count == 0)
                        {
                            if (entry.Value.dfsdf32423dfds == null || entry.Value.dfsdf32423dfds.Count == 0)
                            {
                                if (entry.Value.sdf32sdfsdes == null || entry.Value.sdf32sdfsdes.IsStackEmpty)
                                {
                                    emptyPageKeys.Add(entry.Key);
                                }
                            }
                        }
                    }
                    for (int index = 0; index < emptyPageKeys.Count; index++)
                    {
                        dfgk34p0sd0034453dgfd.Remove(emptyPageKeys[index]);
                    }
                    // If more than 155 entries remain, each page gets fdgdsfg4342gf456435(false),
                    // and the cache is rebuilt from just the current page and the pages whose
                    // dfsd45342fg433 is set. For example, 210 entries with 40 empty leaves 170, so
                    // the rebuild runs; with 60 empty it stops at 150.
                    if (dfgk34p0sd0034453dgfd.Count > 155)
                    {
                        foreach (dfdsfds332 page in dfgk34p0sd0034453dgfd.Values)
                        {
                            if (page != null)
                            {
                                page.fdgdsfg4342gf456435(false);
                            }
                        }
                        dfdsfds332 currentPage = null;
                        if (dfgk34p0sd0034453dgfd.ContainsKey(this.dfg43dfg4534dfg))
                        {
                            currentPage = dfgk34p0sd0034453dgfd[this.dfg43dfg4534dfg];
                        }
                        List<dfdsfds332> keptPages = new List<dfdsfds332>();
                        foreach (System.Collections.Generic.KeyValuePair<int, dfdsfds332> pageEntry in dfgk34p0sd0034453dgfd)
                        {
                            if (pageEntry.Value.dfsd45342fg433 && !keptPages.Contains(pageEntry.Value))
                            {
                                keptPages.Add(pageEntry.Value);
                            }
                        }
                        this.dfgk34p0sd0034453dgfd.Clear();
                        if (currentPage != null)
                        {
                            dfgk34p0sd0034453dgfd.Add(dfg43dfg4534dfg, currentPage);
                        }
                        for (int index = 0; index < keptPages.Count; index++)
                        {
                            // The key check skips a kept page that was already added as the
                            // current page, since Add throws on a duplicate key.
                            if (!this.dfgk34p0sd0034453dgfd.Keys.Contains(keptPages[index].sdf34324))
                            {
                                this.dfgk34p0sd0034453dgfd.Add(keptPages[index].sdf34324, keptPages[index]);
                            }
                        }
                    }
                }

                // Removing and then adding makes the cache hold this pg object even when an older
                // object has the same page number.
                if (dfgk34p0sd0034453dgfd.ContainsKey(pg.sdf34324))
                {
                    dfgk34p0sd0034453dgfd.Remove(pg.sdf34324);
                }
                if (!dfgk34p0sd0034453dgfd.ContainsKey(pg.sdf34324))
                {

                    dfgk34p0sd0034453dgfd.Add(pg.sdf34324, pg);
                    // A page is recorded in both page-number lists only the first time it is added
                    // with a non-empty dfsdf32423dfds.
                    if (!fdgh45634876645fgh454.Contains(pg.sdf34324))
                    {
                        if (pg.dfsdf32423dfds.Count > 0)
                        {
                            fdgh45634876645fgh454.Add(pg.sdf34324);
                            if (!dfgsdf354fdsgg45645564.Contains(pg.sdf34324))
                            {
                                dfgsdf354fdsgg45645564.Add(pg.sdf34324);
                            }
                        }
                    }

                    if (pg.dfsdf32423dfds.Count > 0)
                    {
                        // Walking backwards lets RemoveAt drop every old item for this page
                        // without skipping the item that follows a removed one.
                        for (int i = dfgrd534543.Count - 1; i >= 0; i--)
                        {
                            if (dfgrd534543[i].PageNumber == pg.sdf34324)
                            {
                                dfgrd534543.RemoveAt(i);
                            }
                        }
                        // The page's items are copied into a new list before AddRange. Sort uses
                        // the default comparer for dfgdf45dgdd, so that type must supply a
                        // comparison or Sort throws InvalidOperationException.
                        dfgrd534543.AddRange(new List<dfgdf45dgdd>(pg.dfsdf32423dfds));
                        dfgrd534543.Sort();
                    }
                }
            }
        }
    }
}
