/*
 * Copies a book-like object field by field, holds static collections and settings shared by every
 * instance of that class, and defines small data holders for rectangles, text blocks, trees and
 * image records. PDFCSVReader turns a text dump of PDF text blocks into PDFTextBlock objects. The
 * dump holds pairs of lines: a header with font, color, size, four corner points and text, then a
 * line of per-character widths. ReadPDFTextBlock maps points and widths onto a canvas of the given
 * size, and ReadPDFTextBlockOrigin keeps PDF units and only flips the y axis.
 */
namespace SyleVia.BookData {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Windows.Documents;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Linq;
    using System.ServiceModel;
    using System.Management;
    using System.Runtime;
    using System.Windows.Threading;
    using SyleVia.BookData;
    using SyleVia.Controls;
    public partial class dfsdfderew : System.IDisposable {
        /// <summary>
        /// Builds and returns a new dfsdfderew from this one. Strings go through String.Copy, lists
        /// are rebuilt as new lists, and value fields are assigned directly. A fixed set of state
        /// flags is then forced on the copy.
        /// </summary>
        public dfsdfderew afsaji324923989sdfjkjjksdjf93942()
        {
            // When dfgdffdlgfdpp32mrbvcomo4er is false, fgddgmopo45io300dfgbvcvji9045i34 runs on
            // the source before anything is read. The copy always has that flag set to true
            // further down.
            if ((this.dfgdffdlgfdpp32mrbvcomo4er == false))
            {
                this.fgddgmopo45io300dfgbvcvji9045i34();
            }
            // The constructor receives four source fields, and every assignment below overwrites
            // or adds to what it set.
            dfsdfderew book = new dfsdfderew(this.sdfsdfe, this.dsf3r3d, this.fdgdf45345, this.vbcvrtre);
            // Nullable strings are copied only when present, so a null source field leaves the
            // copy's field as the constructor left it.
            if ((this.gfhgf5645654fghgf != null))
            {
                book.adfsji234i23uidf9834892ijdf = String.Copy(this.gfhgf5645654fghgf);
            }
            if ((this.dsf3r3d != null))
            {
                // dsf3r3d is copied into a differently named field of the copy, in addition to
                // being passed to the constructor.
                book.dfsdf432fdkgfnmskjsndfu893u849u2398928 = String.Copy(this.dsf3r3d);
            }
            book.dfg43dfg4534dfg = this.dfg43dfg4534dfg;
            book.fgh5776gf33 = this.fgh5776gf33;
            book.dfg4543ghgfhfgf = this.dfg4543ghgfhfgf;
            book.fgh43486bgrd4 = this.fgh43486bgrd4;
            book.fdg43gjhgf5 = this.fdg43gjhgf5;
            book.ghfgh45643gfdg = this.ghfgh45643gfdg;
            book.sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = this.sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd;
            book.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = this.sdfuh8u38294832jdsfijf8932949jdfijij328udf2;
            book.fdg43534dfg34 = this.fdg43534dfg34;
            if ((this.dfg345dfgdf != null))
            {
                book.dfg345dfgdf = String.Copy(this.dfg345dfgdf);
            }
            book.dfg435dfg345dfg43 = this.dfg435dfg345dfg43;
            book.dgf43543fdgfdf = this.dgf43543fdgfdf;
            if ((this.kyuhj5efdrkj43234df23 != null))
            {
                book.kyuhj5efdrkj43234df23 = String.Copy(this.kyuhj5efdrkj43234df23);
            }
            if ((this.jkhjhk54x45342543fdg3nyhj != null))
            {
                book.jkhjhk54x45342543fdg3nyhj = String.Copy(this.jkhjhk54x45342543fdg3nyhj);
            }
            if ((this.jkhjg43543s435u6fhrf != null))
            {
                book.jkhjg43543s435u6fhrf = String.Copy(this.jkhjg43543s435u6fhrf);
            }
            // These three strings are copied with no null check, and String.Copy throws
            // ArgumentNullException on null, so the source must have them set.
            book.fgfdgdfgfddf = String.Copy(this.fgfdgdfgfddf);
            book.ghjntytyertre = String.Copy(this.ghjntytyertre);
            book.ghfghfg545 = String.Copy(this.ghfghfg545);
            if ((this.fdgdf45345 != null))
            {
                book.fdgdf45345 = String.Copy(this.fdgdf45345);
            }
            if ((this.gfhfghfghg != null))
            {
                book.gfhfghfghg = String.Copy(this.gfhfghfghg);
            }
            // Each list is a new instance, so adding to or removing from the copy's list does not
            // change the source's list.
            book.dfgrd534543 = new List<dfgdf45dgdd>(this.dfgrd534543);
            book.dfgsdf354fdsgg45645564 = new List<int>(this.dfgsdf354fdsgg45645564);
            book.fdgh45634876645fgh454 = new List<int>(this.fdgh45634876645fgh454);
            book.ghtry456gd4339878656fv5 = this.ghtry456gd4339878656fv5;
            book.gfddf4578hnbv454ghfgd = this.gfddf4578hnbv454ghfgd;
            // A zero value is replaced with 100 on the source itself before it is copied, so
            // neither object keeps 0 afterwards.
            if ((this.fdg4357i7nbvn23865 == 0))
            {
                this.fdg4357i7nbvn23865 = 100;
            }
            book.fdg4357i7nbvn23865 = this.fdg4357i7nbvn23865;
            book.dfgdf546bvca6554ghf = this.dfgdf546bvca6554ghf;
            book.fgdhdfg43bvsaiunve43 = this.fgdhdfg43bvsaiunve43;
            book.gfgfhfdd43jg5434vbcxx = this.gfgfhfdd43jg5434vbcxx;
            book.dsfg43587564fdghd3 = this.dsfg43587564fdghd3;
            book.dfgsdf354fdsgg45645564 = new List<int>(this.dfgsdf354fdsgg45645564);
            book.dgdf4534fdg768456fdg43 = new List<String>(this.dgdf4534fdg768456fdg43);
            book.dfg43dfg4534dfg = this.dfg43dfg4534dfg;
            book.fdgdfb98433fb4 = this.fdgdfb98433fb4;
            book.dfg435fgddfg45754dfg343 = this.dfg435fgddfg45754dfg343;
            book.fghfdg54645ghfg = this.fghfdg54645ghfg;
            book.afdano9o32i4dgfoo32423odfs = this.afdano9o32i4dgfoo32423odfs;
            book.gfhf546hgnbvn34354 = this.gfhf546hgnbvn34354;
            book.sdjfo32i4ujijsdfikjij32ijsdf = this.sdjfo32i4ujijsdfikjij32ijsdf;
            book.dfgt457645dfgd43 = this.dfgt457645dfgd43;
            book.dfgdf4534dfg7456bv43534dfg345re = this.dfgdf4534dfg7456bv43534dfg345re;
            book.fdgdf4534 = this.fdgdf4534;
            if ((this.rdg6453gfh345 != null))
            {
                book.rdg6453gfh345 = String.Copy(this.rdg6453gfh345);
            }
            book.dfgdgd43534fdgdf = new List<String>(this.dfgdgd43534fdgdf);
            book.fghd345dfg345334 = new List<int>(this.fghd345dfg345334);
            // Merges the source items into the copy's list and skips any item already there,
            // including ones the constructor may have added. For example, a source of [a, b, a]
            // and an empty copy list gives [a, b]. Each Contains is a linear scan.
            for (
            int i = 0
            ; (i < this.dfgs43534hfg.Count)
            ; i = (i + 1))
            {
                if ((book.dfgs43534hfg.Contains(this.dfgs43534hfg[i]) == false))
                {
                    book.dfgs43534hfg.Add(this.dfgs43534hfg[i]);
                }
            }
            // These four flags take fixed values on the copy, whatever the source holds.
            book.fdgdfg34 = true;
            book.dfgdffdlgfdpp32mrbvcomo4er = true;
            book.fgh43486bgrd4 = false;
            book.fgh5776gf33 = false;
            book.dfg435fgddfg45754dfg343 = this.dfg435fgddfg45754dfg343;
            // The copy keeps dfg435fgddfg45754dfg343 only when
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is true and dgf43543fdgfdf is false.
            // Otherwise it is cleared.
            if (((book.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false) || book.dgf43543fdgfdf))
            {
                book.dfg435fgddfg45754dfg343 = false;
            }
            return book;
        }
        /// <summary>
        /// Static, so one dictionary keyed by string is shared by every dfsdfderew. XmlIgnore keeps
        /// it out of the XML form.
        /// </summary>
        [XmlIgnore()]
        public static Dictionary<String, sdfjmsi3io2jijdkfjds> hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd = new Dictionary<String, sdfjmsi3io2jijdkfjds>();
        [XmlIgnore()]
        public static List<sdfjmsi3io2jijdkfjds> jdfsgoo4o43ofdgofgdoo43oo43or = new List<sdfjmsi3io2jijdkfjds>(100);
        [XmlIgnore()]
        public static List<sdfjmsi3io2jijdkfjds> llfdolpop3ep340fdklklf030fl030klf = new List<sdfjmsi3io2jijdkfjds>(5);
        [XmlIgnore()]
        public static List<sdfjmsi3io2jijdkfjds> ksdkfoo23490004959432jdf902kd = new List<sdfjmsi3io2jijdkfjds>();
        [XmlIgnore()]
        private static System.Object sdafsio0234023jkdgfs092xhnhnedf923 = new object();
        [XmlIgnore()]
        private static System.Windows.Threading.DispatcherTimer sdfi324oi2ojdfs992j39sf9s = null;
        public static System.Object dfgko4353o4i0fdg4543dfg34 = new object();
        /// <summary>
        /// Built once, when the type is initialized, and shared. FromTypes returns one serializer
        /// per requested type, and index 0 is the serializer for dfsdfderew.
        /// </summary>
        public static XmlSerializer serializer = XmlSerializer.FromTypes(new Type[] {typeof(dfsdfderew)})[0];
        [XmlIgnore()]
        private static Int32 djfsoo3ei3848jdsfsakjksdajfi32u89423u = 0;
        [XmlIgnore()]
        private static long dsfhajhi382387dfjh3u4u328dsisfjjksdfh832 = 0;
        private static Int32 sdfs82389899dsfu32jhusduf879298sdfs = 50;
    }
    /// <summary>
    /// Groups one rectangle with a list of rectangles and a list of lists of text blocks.
    /// </summary>
    public class asdfji3j2ijijsdfiji234 {
        public System.Windows.Rect sdf32423dfsd32423sdfd;
        public List<System.Windows.Rect> asdf32423432dsf32423df = new List<System.Windows.Rect>();
        public List<List<PDFTextBlock>> sdfasdf34234dfe3434df34 = new List<List<PDFTextBlock>>();
    }
    public class sdfadshjdsfjh9384903289dsfjkji3423 {
        public List<int> sdf32432dsfsd;
        public dfsdfderew adfsa34jkdsfjkiji32;
        /// <summary>
        /// The list is copied, so later changes to the caller's list do not reach this object. The
        /// book is kept by reference.
        /// </summary>
        public sdfadshjdsfjh9384903289dsfjkji3423(List<int> lst, dfsdfderew bk) {
            this.sdf32432dsfsd = new List<int>(lst);
            this.adfsa34jkdsfjkiji32 = bk;
        }
    }
    /// <summary>
    /// Tree node that holds a string, an int and a list of child nodes of the same type.
    /// sdfs3432fds starts at -1 rather than 0.
    /// </summary>
    public class sdfji324ikjksdjfss {
        public String asdf3423dsfsd;
        public int sdfs3423dsfsdfds;
        public List<sdfji324ikjksdjfss> asdfs4523432df32 = new List<sdfji324ikjksdjfss>();
        public int sdfs3432fds = -1;
        public bool sdf3423432drdf;
    }
    /// <summary>
    /// Record of five strings, an int, an image type that defaults to Tiny, a byte buffer and five
    /// flags. It supports disposal and a field-by-field copy.
    /// </summary>
    public class sdfjmsi3io2jijdkfjds : System.IDisposable {
        public String sdf343wdsfsdfds;
        public String sdas4324dsfsd;
        public String dsfsd3423dfsdfd;
        public String sdfsdf3432fdsvre;
        public String dsfsd43234dgfsdf343;
        public int sdfasd34234dfds43;
        public SyleVia.Controls.ImageType sdf3432dsfsdfds = SyleVia.Controls.ImageType.Tiny;
        public byte[] sdfsd34235fgrs33;
        public Boolean sdfsdfds4332df;
        public Boolean sdfsji324u89ujsidjfijsij343;
        public Boolean ndsjfj83788d8sii32ju8dfs;
        public Boolean dsfcnbvjhuj883u8jhdsf;
        public Boolean sdfsdf4325234dsfsd34232;
        /// <summary>
        /// Set by the first Dispose call, so later calls do nothing.
        /// </summary>
        private bool disposed;
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing true, the only action is to drop the byte buffer reference. The finalizer
        /// passes false, so it leaves the buffer alone and only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                if (disposing) {
                    this.sdfsd34235fgrs33 = null;
                }
                this.disposed = true;
            }
        }
        ~sdfjmsi3io2jijdkfjds() {
            this.Dispose(false);
        }
        /// <summary>
        /// Returns a new record with every string copied when non-null, the byte buffer copied
        /// element by element, and the enum, int and four flags carried over. The disposed state is
        /// not carried.
        /// </summary>
        public sdfjmsi3io2jijdkfjds sdfsdjkji3288dsfjji3489u89dsfjsd() {
            sdfjmsi3io2jijdkfjds copy = new sdfjmsi3io2jijdkfjds();
            if ((this.sdf343wdsfsdfds != null))
            {
                copy.sdf343wdsfsdfds = String.Copy(this.sdf343wdsfsdfds);
            }
            if ((this.sdas4324dsfsd != null))
            {
                copy.sdas4324dsfsd = String.Copy(this.sdas4324dsfsd);
            }
            if ((this.dsfsd3423dfsdfd != null))
            {
                copy.dsfsd3423dfsdfd = String.Copy(this.dsfsd3423dfsdfd);
            }
            if ((this.dsfsd43234dgfsdf343 != null))
            {
                copy.dsfsd43234dgfsdf343 = String.Copy(this.dsfsd43234dgfsdf343);
            }
            if ((this.sdfsdf3432fdsvre != null))
            {
                copy.sdfsdf3432fdsvre = String.Copy(this.sdfsdf3432fdsvre);
            }
            copy.sdfasd34234dfds43 = sdfasd34234dfds43;
            // A null or zero-length buffer is not copied, so the copy's buffer stays null in both
            // cases.
            if (((this.sdfsd34235fgrs33 != null) 
                        && (this.sdfsd34235fgrs33.Length != 0)))
            {
                copy.sdfsd34235fgrs33 = new byte[this.sdfsd34235fgrs33.Length];
                for (
                int i = 0
                ; (i < this.sdfsd34235fgrs33.Length)
                ; i = (i + 1))
                {
                    copy.sdfsd34235fgrs33[i] = this.sdfsd34235fgrs33[i];
                }
            }
            copy.sdf3432dsfsdfds = this.sdf3432dsfsdfds;
            copy.sdfsdfds4332df = this.sdfsdfds4332df;
            copy.sdfsji324u89ujsidjfijsij343 = this.sdfsji324u89ujsidjfijsij343;
            copy.ndsjfj83788d8sii32ju8dfs = this.ndsjfj83788d8sii32ju8dfs;
            copy.dsfcnbvjhuj883u8jhdsf = this.dsfcnbvjhuj883u8jhdsf;
            // Set to true on every copy, whatever the source holds.
            copy.sdfsdf4325234dsfsd34232 = true;
            return copy;
        }
    }
    /// <summary>
    /// One positioned run of text. p1 to p4 are the four corner points in the order the reader
    /// finds them in fields 3 to 10. CharacterWidthList holds one width per entry of the width line
    /// that follows the header.
    /// </summary>
    public class PDFTextBlock {
        public List<double> CharacterWidthList = new List<double>();
        public string Font;
        public string TextColor;
        public double TextSize;
        public System.Windows.Point p1;
        public System.Windows.Point p2;
        public System.Windows.Point p3;
        public System.Windows.Point p4;
        public string Text;
    }
    public class PDFCSVReader {
        /// <summary>
        /// Fields are split on commas only. Quotes do not protect commas inside a field, which is
        /// why the text is taken separately after the eleventh comma.
        /// </summary>
        private char delimiter = ',';
        /// <summary>
        /// Returns the index of the n-th occurrence of t in s, or -1 when s has fewer. For example,
        /// GetNthIndex("a,b,c", ',', 2) returns 3. An n of 0 or less also returns -1, because count
        /// is incremented before it is compared.
        /// </summary>
        public int GetNthIndex(string s, char t, int n) {
            int count = 0;
            for (int i = 0; i < s.Length; i++) {
                if (s[i] == t) {
                    count++;
                    if (count == n) {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Parses pairs of lines into blocks whose points and widths are in canvas units. ht and wd
        /// are the page height and width in the units of the input, and CanvasHeight and
        /// CanvasWidth are the target size. A block is added only after its width line has been
        /// read.
        /// </summary>
        public List<PDFTextBlock> ReadPDFTextBlock(string text, double ht, double wd, double CanvasHeight, double CanvasWidth) {
            List<PDFTextBlock> lst = new List<PDFTextBlock>();
            // Page size is a divisor below, so zero or negative sizes return an empty list.
            if (ht <= 0 || wd <= 0) return lst;
            using (StringReader sr = new StringReader(text)) {
                string line;
                int ncount = 1;
                PDFTextBlock b = null;
                mainWindow mainw = Application.Current.MainWindow as mainWindow;
                // Returns an empty list unless the main window's allControls chain leads to a
                // TextSelectCanvas.
                if (mainw.allControls == null || mainw.allControls.dsfwsdrfr3432 == null || mainw.allControls.dsfwsdrfr3432.TextSelectCanvas == null) return lst;
                if (CanvasHeight <= 0 || CanvasWidth <= 0) return lst;
                while ((line = sr.ReadLine()) != null) {
                    line.Trim();
                    // One leading and one trailing quote are stripped. A line of a single
                    // character is left as it is.
                    if (line.Length > 1 && line[0] == '"') line = line.Remove(0, 1);
                    if (line.Length > 1 && line[line.Length - 1] == '"') line = line.Remove(line.Length - 1, 1);
                    // ncount counts from 1, so odd lines are headers and even lines are width
                    // lists.
                    if (ncount % 2 == 1) {
                        b = new PDFTextBlock();
                        string[] splitted = line.Split(delimiter);
                        // A header needs at least 12 fields: font, color, size, eight coordinates
                        // and text.
                        if (splitted.Length < 12) continue;
                        b.Font = splitted[0];
                        b.TextColor = splitted[1];
                        // TryParse sets ts to 0 when it fails, so an unreadable or non-positive
                        // size falls back to 8.
                        double ts = 8;
                        double.TryParse(splitted[2], out ts);
                        if (ts > 0) {
                            b.TextSize = ts;
                        }
                        else {
                            b.TextSize = 8;
                        }
                        double x, y;
                        if (!double.TryParse(splitted[3], out x) || !double.TryParse(splitted[4], out y)) continue;
                        // Scales x by CanvasWidth/wd and flips y from a bottom-up page to a
                        // top-down canvas, clamped at 0. With ht 800, wd 600 and a 1200x1600
                        // canvas, the point (300, 200) becomes (600, 1600 - 400) = (600, 1200).
                        b.p1 = new Point(x * CanvasWidth / wd, Math.Max(0, CanvasHeight - y * CanvasHeight / ht));
                        if (!double.TryParse(splitted[5], out x) || !double.TryParse(splitted[6], out y)) continue;
                        b.p2 = new Point(x * CanvasWidth / wd, Math.Max(0, CanvasHeight - y * CanvasHeight / ht));
                        if (!double.TryParse(splitted[7], out x) || !double.TryParse(splitted[8], out y)) continue;
                        b.p3 = new Point(x * CanvasWidth / wd, Math.Max(0, CanvasHeight - y * CanvasHeight / ht));
                        if (!double.TryParse(splitted[9], out x) || !double.TryParse(splitted[10], out y)) continue;
                        b.p4 = new Point(x * CanvasWidth / wd, Math.Max(0, CanvasHeight - y * CanvasHeight / ht));
                        // The text is everything after the eleventh comma, so commas inside the
                        // text are kept. It is skipped when that comma is missing or at index 0.
                        int nn = GetNthIndex(line, ',', 11);
                        if (nn <= 0 || nn >= line.Length) continue;
                        string ss = line.Substring(nn + 1);
                        ss.Trim();
                        if (ss.Length > 1 && ss[0] == '"') ss = ss.Remove(0, 1);
                        if (ss.Length > 1 && ss[ss.Length - 1] == '"') ss = ss.Remove(ss.Length - 1, 1);
                        // Turns the escaped form \" back into a plain quote.
                        if (ss.Contains("\\\"")) ss = ss.Replace("\\\"", "\"");
                        b.Text = ss;
                    }
                    else {
                        // Width line. Each comma field becomes one width, and the line is ignored
                        // when no header is pending.
                        string[] splitted = line.Split(delimiter);
                        bool isUnknown = false;
                        for (int i = 0; i < splitted.Length; i++) {
                            if (b != null) {
                                double cv = 0;
                                if (double.TryParse(splitted[i], out cv)) {
                                    b.CharacterWidthList.Add(cv);
                                }
                                else {
                                    // -1 marks a width that did not parse, and the code below
                                    // treats any negative entry as unknown.
                                    isUnknown = true;
                                    b.CharacterWidthList.Add(-1);
                                }
                            }
                        }
                        if (isUnknown && b != null) {
                            // Handle unknown item.
                            double total_width = 0;
                            int count = 0;
                            for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                if (b.CharacterWidthList[i] >= 0) {
                                    total_width += b.CharacterWidthList[i];
                                    count++;
                                }
                            }
                            double avg_width = 6;
                            if (count > 0) {
                                // Unknown widths take the average of the known ones, and then
                                // every width in the list is rescaled. This happens only when at
                                // least one width parsed.
                                avg_width = total_width / count;
                                total_width = 0;
                                for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                    if (b.CharacterWidthList[i] < 0) {
                                        b.CharacterWidthList[i] = avg_width;
                                    }
                                    total_width += b.CharacterWidthList[i];
                                }
                                // The expected total width is the distance between p1.X and p2.X,
                                // turned back from canvas units into page units.
                                double expect_width = Math.Abs(b.p1.X - b.p2.X) * wd / CanvasWidth;
                                // A zero span falls back to 30 page units, and a zero total is set
                                // equal to the expected width to avoid dividing by zero.
                                if (expect_width == 0) expect_width = 30;
                                if (total_width == 0) total_width = expect_width;
                                for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                    // Scales the widths so they add up to the expected width. For
                                    // example, "5,x,7" becomes [5,6,7] with a total of 18. With an
                                    // expected width of 36, each width is multiplied by 2, giving
                                    // [10,12,14].
                                    b.CharacterWidthList[i] = b.CharacterWidthList[i] / total_width * expect_width;
                                }
                            }
                        }
                        // Scale up.
                        for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                            // Converts page units to canvas units with the same x factor used for
                            // the points. For example, with wd 600 and a canvas width of 1200, 10
                            // becomes 20.
                            b.CharacterWidthList[i] = b.CharacterWidthList[i] * (CanvasWidth) / wd;
                        }
                        // Clearing b after the add means a second width line with no header in
                        // between adds nothing.
                        if (b != null) {
                            lst.Add(b);
                            b = null;
                        }
                    }
                    ncount++;
                }
            }
            return lst;
        }
        /// <summary>
        /// Same pairing, field rules and width repair as ReadPDFTextBlock, but coordinates and
        /// widths stay in page units and no main window is consulted.
        /// </summary>
        public List<PDFTextBlock> ReadPDFTextBlockOrigin(string text, double ht, double wd) {
            List<PDFTextBlock> lst = new List<PDFTextBlock>();
            if (ht <= 0 || wd <= 0) return lst;
            using (StringReader sr = new StringReader(text)) {
                string line;
                int ncount = 1;
                PDFTextBlock b = null;
                while ((line = sr.ReadLine()) != null) {
                    line.Trim();
                    if (line.Length > 1 && line[0] == '"') line = line.Remove(0, 1);
                    if (line.Length > 1 && line[line.Length - 1] == '"') line = line.Remove(line.Length - 1, 1);
                    if (ncount % 2 == 1) {
                        b = new PDFTextBlock();
                        string[] splitted = line.Split(delimiter);
                        if (splitted.Length < 12) continue;
                        b.Font = splitted[0];
                        b.TextColor = splitted[1];
                        double ts = 8;
                        double.TryParse(splitted[2], out ts);
                        if (ts > 0) {
                            b.TextSize = ts;
                        }
                        else {
                            b.TextSize = 8;
                        }
                        double x, y;
                        if (!double.TryParse(splitted[3], out x) || !double.TryParse(splitted[4], out y)) continue;
                        // Only flips y against the page height, clamped at 0. With ht 800, the
                        // point (300, 200) becomes (300, 600).
                        b.p1 = new Point(x, Math.Max(0, ht - y));
                        if (!double.TryParse(splitted[5], out x) || !double.TryParse(splitted[6], out y)) continue;
                        b.p2 = new Point(x, Math.Max(0, ht - y));
                        if (!double.TryParse(splitted[7], out x) || !double.TryParse(splitted[8], out y)) continue;
                        b.p3 = new Point(x, Math.Max(0, ht - y));
                        if (!double.TryParse(splitted[9], out x) || !double.TryParse(splitted[10], out y)) continue;
                        b.p4 = new Point(x, Math.Max(0, ht - y));
                        int nn = GetNthIndex(line, ',', 11);
                        if (nn <= 0 || nn >= line.Length) continue;
                        string ss = line.Substring(nn + 1);
                        ss.Trim();
                        if (ss.Length > 1 && ss[0] == '"') ss = ss.Remove(0, 1);
                        if (ss.Length > 1 && ss[ss.Length - 1] == '"') ss = ss.Remove(ss.Length - 1, 1);
                        if (ss.Contains("\\\"")) ss = ss.Replace("\\\"", "\"");
                        b.Text = ss;
                    }
                    else {
                        string[] splitted = line.Split(delimiter);
                        bool isUnknown = false;
                        for (int i = 0; i < splitted.Length; i++) {
                            if (b != null) {
                                double cv = 0;
                                if (double.TryParse(splitted[i], out cv)) {
                                    b.CharacterWidthList.Add(cv);
                                }
                                else {
                                    isUnknown = true;
                                    b.CharacterWidthList.Add(-1);
                                }
                            }
                        }
                        if (isUnknown && b != null) {
                            // Handle unknown item.
                            double total_width = 0;
                            int count = 0;
                            for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                if (b.CharacterWidthList[i] >= 0) {
                                    total_width += b.CharacterWidthList[i];
                                    count++;
                                }
                            }
                            double avg_width = 6;
                            if (count > 0) {
                                avg_width = total_width / count;
                                total_width = 0;
                                for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                    if (b.CharacterWidthList[i] < 0) {
                                        b.CharacterWidthList[i] = avg_width;
                                    }
                                    total_width += b.CharacterWidthList[i];
                                }
                                // The points are already in page units here, so the p1 to p2 span
                                // is used directly as the expected total width.
                                double expect_width = Math.Abs(b.p1.X - b.p2.X);
                                if (expect_width == 0) expect_width = 30;
                                if (total_width == 0) total_width = expect_width;
                                for (int i = 0; i < b.CharacterWidthList.Count; i++) {
                                    b.CharacterWidthList[i] = b.CharacterWidthList[i] / total_width * expect_width;
                                }
                            }
                        }
                        // No final scaling step follows, so the widths keep the page units of the
                        // input.
                        if (b != null) {
                            lst.Add(b);
                            b = null;
                        }
                    }
                    ncount++;
                }
            }
            return lst;
        }
    }
}
