// Stand-in for DebenuPDFLibraryDLL1114.PDFLibrary, the Debenu PDF library (a native Windows
// component that can't be had). It holds only the members the program calls, with the same
// names and argument types, and hands the work on to two packages:
//   PdfPig 0.1.16  - page count, page sizes, page text with positions (the CSV that PDFCSVReader
//                    in BookData/OCRCenter.cs reads), plain page text, title and author, outline,
//                    password open, whether a file is encrypted (EncryptionStatus);
//   PDFsharp 6.2.4 - ExtractPages, MergeDocument and SaveToFile, password open for change,
//                    Encrypt, Decrypt.
// Page rendering is a renderer and is not handed on: DARenderPageToString returns a blank white
// bitmap (BMP) of the page's real size at the asked resolution.
// UnlockKey/Unlocked is the library's licence check and stays in force: this stand-in knows no
// key, so no key passes UnlockKey, and every member below does nothing while the library is
// locked. Only a test can unlock it, through the internal UnlockForTests (visible to the
// SyleVia.Tests assembly alone); the program never calls it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Outline;

[assembly: InternalsVisibleTo("SyleVia.Tests")]

namespace DebenuPDFLibraryDLL1114
{
    public class PDFLibrary
    {
        // Set only by a test's own call; nothing in the program sets it.
        private static bool unlockedForTests;

        // Error code the program reads after a failed open: 404 means a password is needed
        // (or the one given is wrong); 400 means the file could not be read as a PDF.
        private const int ErrorPasswordNeeded = 404;
        private const int ErrorCannotOpen = 400;

        private bool released;
        private int lastErrorCode;
        private int nextId = 1;

        // Direct-access files (DAOpenFile/DAOpenFileReadOnly): handle -> open document.
        private readonly Dictionary<int, UglyToad.PdfPig.PdfDocument> daFiles = new Dictionary<int, UglyToad.PdfPig.PdfDocument>();
        // Loaded documents (LoadFromFile): id -> document; one of them is selected.
        private readonly Dictionary<int, LoadedDocument> documents = new Dictionary<int, LoadedDocument>();
        private int selectedDocument;

        private class LoadedDocument
        {
            public byte[] Data;
            public string Password;
            public UglyToad.PdfPig.PdfDocument Reader;
            public PdfSharp.Pdf.PdfDocument Writer;
            // Encrypted: as loaded, then as Encrypt/Decrypt set it. Changed: Encrypt or Decrypt
            // was called, so SaveToFile writes Writer rather than the loaded bytes.
            public bool Encrypted;
            public bool Changed;
            // Outline items in reading order; a handle is the index + 1.
            public List<OutlineItem> Outlines;
        }

        private class OutlineItem
        {
            public string Title;
            public int Page;
            public int FirstChild;
            public int Next;
        }

        /// <summary>
        /// The real library loads its DLL from dllFileName; the stand-in needs no DLL.
        /// </summary>
        public PDFLibrary(string dllFileName)
        {
        }

        /// <summary>
        /// Lets a test unlock every instance in its own process. The program never calls it.
        /// </summary>
        internal static void UnlockForTests()
        {
            unlockedForTests = true;
        }

        /// <summary>
        /// The licence check: returns 1 when the key unlocks the library. The stand-in holds no
        /// key to check one against, so no key unlocks it and the answer is always 0.
        /// </summary>
        public int UnlockKey(string licenseKey)
        {
            return 0;
        }

        public int Unlocked()
        {
            return IsReady ? 1 : 0;
        }

        private bool IsReady
        {
            get { return unlockedForTests && !released; }
        }

        public string LibraryVersion()
        {
            return "11.14";
        }

        /// <summary>
        /// Frees the instance: every open file and loaded document is dropped, and the instance
        /// does nothing afterwards.
        /// </summary>
        public int ReleaseLibrary()
        {
            foreach (UglyToad.PdfPig.PdfDocument file in daFiles.Values)
            {
                file.Dispose();
            }
            daFiles.Clear();
            foreach (LoadedDocument document in documents.Values)
            {
                Close(document);
            }
            documents.Clear();
            selectedDocument = 0;
            lastPage = null;
            lastPageDocument = null;
            released = true;
            return 1;
        }

        public int LastErrorCode()
        {
            return lastErrorCode;
        }

        // ---- Direct access ---------------------------------------------------------------

        public int DAOpenFile(string inputFileName, string password)
        {
            return DAOpenFileReadOnly(inputFileName, password);
        }

        /// <summary>
        /// Opens a file and returns its handle, or 0 when it can't be opened (LastErrorCode says
        /// why). The file is read into memory, so it is not kept locked.
        /// </summary>
        public int DAOpenFileReadOnly(string inputFileName, string password)
        {
            if (!IsReady)
            {
                return 0;
            }
            byte[] data = ReadFile(inputFileName);
            if (data == null)
            {
                return 0;
            }
            UglyToad.PdfPig.PdfDocument document = OpenReader(data, password);
            if (document == null)
            {
                return 0;
            }
            int handle = nextId++;
            daFiles[handle] = document;
            return handle;
        }

        public int DACloseFile(int fileHandle)
        {
            UglyToad.PdfPig.PdfDocument document;
            if (!daFiles.TryGetValue(fileHandle, out document))
            {
                return 0;
            }
            daFiles.Remove(fileHandle);
            document.Dispose();
            return 1;
        }

        public int DAGetPageCount(int fileHandle)
        {
            UglyToad.PdfPig.PdfDocument document = GetFile(fileHandle);
            return document == null ? 0 : document.NumberOfPages;
        }

        /// <summary>
        /// Returns a reference to page pageNumber (from 1), or 0 when there is no such page. The
        /// reference is the page number itself.
        /// </summary>
        public int DAFindPage(int fileHandle, int pageNumber)
        {
            UglyToad.PdfPig.PdfDocument document = GetFile(fileHandle);
            if (document == null || pageNumber < 1 || pageNumber > document.NumberOfPages)
            {
                return 0;
            }
            return pageNumber;
        }

        public double DAGetPageWidth(int fileHandle, int pageRef)
        {
            Page page = GetPage(GetFile(fileHandle), pageRef);
            return page == null ? 0 : page.Width;
        }

        public double DAGetPageHeight(int fileHandle, int pageRef)
        {
            Page page = GetPage(GetFile(fileHandle), pageRef);
            return page == null ? 0 : page.Height;
        }

        /// <summary>
        /// The renderer stand-in: a blank white BMP of the page's size (points, 72 a inch) at dpi
        /// pixels a inch; null when the page is not there or dpi is not positive.
        /// </summary>
        public byte[] DARenderPageToString(int fileHandle, int pageRef, int options, int dpi)
        {
            Page page = GetPage(GetFile(fileHandle), pageRef);
            if (page == null || dpi <= 0)
            {
                return null;
            }
            int width = Math.Max(1, (int)Math.Round(page.Width * dpi / 72.0));
            int height = Math.Max(1, (int)Math.Round(page.Height * dpi / 72.0));
            return BlankBitmap(width, height, dpi);
        }

        /// <summary>
        /// The stand-in always extracts the whole page, which is what an empty area (all zeros,
        /// the only one the program sets) means.
        /// </summary>
        public int DASetTextExtractionArea(double left, double top, double width, double height)
        {
            return IsReady ? 1 : 0;
        }

        /// <summary>
        /// Page text with positions. Options 6 gives the CSV that PDFCSVReader reads, two lines a
        /// word: font, colour, size, the four corners (bottom left, bottom right, top right, top
        /// left; points, y up from the page bottom) and the quoted text; then one width a
        /// character. Other options give the plain text.
        /// </summary>
        public string DAExtractPageText(int fileHandle, int pageRef, int options)
        {
            Page page = GetPage(GetFile(fileHandle), pageRef);
            if (page == null)
            {
                return "";
            }
            return options == 6 ? PageTextCsv(page) : PlainText(page);
        }

        // ---- Loaded documents ------------------------------------------------------------

        /// <summary>
        /// Loads a file and selects it; returns the new document's id (1 for the first in an
        /// instance), or 0 when it can't be loaded.
        /// </summary>
        public int LoadFromFile(string fileName, string password)
        {
            if (!IsReady)
            {
                return 0;
            }
            byte[] data = ReadFile(fileName);
            if (data == null)
            {
                return 0;
            }
            UglyToad.PdfPig.PdfDocument reader = OpenReader(data, password);
            if (reader == null)
            {
                return 0;
            }
            int id = nextId++;
            documents[id] = new LoadedDocument { Data = data, Password = password ?? "", Reader = reader, Encrypted = reader.IsEncrypted };
            selectedDocument = id;
            return id;
        }

        public int SelectDocument(int documentID)
        {
            if (!IsReady || !documents.ContainsKey(documentID))
            {
                return 0;
            }
            selectedDocument = documentID;
            return 1;
        }

        public int SelectedDocument()
        {
            return IsReady ? selectedDocument : 0;
        }

        public int RemoveDocument(int documentID)
        {
            LoadedDocument document;
            if (!IsReady || !documents.TryGetValue(documentID, out document))
            {
                return 0;
            }
            Close(document);
            documents.Remove(documentID);
            if (selectedDocument == documentID)
            {
                selectedDocument = documents.Count > 0 ? documents.Keys.Max() : 0;
            }
            return 1;
        }

        public int PageCount()
        {
            LoadedDocument document = Selected;
            return document == null ? 0 : document.Reader.NumberOfPages;
        }

        /// <summary>
        /// Document information: 1 author, 2 title, 3 subject, 4 keywords, 5 creator, 6 producer,
        /// 0 the PDF version; "" when not set.
        /// </summary>
        public string GetInformation(int key)
        {
            LoadedDocument document = Selected;
            if (document == null)
            {
                return "";
            }
            var information = document.Reader.Information;
            string value;
            switch (key)
            {
                case 0: value = document.Reader.Version.ToString("0.0", CultureInfo.InvariantCulture); break;
                case 1: value = information.Author; break;
                case 2: value = information.Title; break;
                case 3: value = information.Subject; break;
                case 4: value = information.Keywords; break;
                case 5: value = information.Creator; break;
                case 6: value = information.Producer; break;
                default: value = null; break;
            }
            return value ?? "";
        }

        public int GetFirstOutline()
        {
            List<OutlineItem> outlines = SelectedOutlines;
            return outlines == null || outlines.Count == 0 ? 0 : 1;
        }

        public int GetFirstChildOutline(int outlineID)
        {
            OutlineItem item = GetOutline(outlineID);
            return item == null ? 0 : item.FirstChild;
        }

        public int GetNextOutline(int outlineID)
        {
            OutlineItem item = GetOutline(outlineID);
            return item == null ? 0 : item.Next;
        }

        public string OutlineTitle(int outlineID)
        {
            OutlineItem item = GetOutline(outlineID);
            return item == null ? "" : item.Title;
        }

        /// <summary>
        /// The page (from 1) an outline item leads to; 0 when it leads to no page here.
        /// </summary>
        public int GetOutlinePage(int outlineID)
        {
            OutlineItem item = GetOutline(outlineID);
            return item == null ? 0 : item.Page;
        }

        /// <summary>
        /// Cuts the selected document down to pageCount pages from startPage (from 1); 1 when done.
        /// </summary>
        public int ExtractPages(int startPage, int pageCount)
        {
            LoadedDocument document = Selected;
            if (document == null || startPage < 1 || pageCount < 1 || startPage + pageCount - 1 > document.Reader.NumberOfPages)
            {
                return 0;
            }
            try
            {
                PdfSharp.Pdf.PdfDocument source;
                using (MemoryStream stream = new MemoryStream(document.Data))
                {
                    source = PdfReader.Open(stream, document.Password, PdfDocumentOpenMode.Import);
                }
                PdfSharp.Pdf.PdfDocument part = new PdfSharp.Pdf.PdfDocument();
                for (int i = startPage - 1; i < startPage - 1 + pageCount; i++)
                {
                    part.AddPage(source.Pages[i]);
                }
                return Replace(document, part);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Puts the built document in place of the loaded one (unencrypted, unchanged); 1 when done.
        /// </summary>
        private int Replace(LoadedDocument document, PdfSharp.Pdf.PdfDocument built)
        {
            byte[] data;
            using (MemoryStream stream = new MemoryStream())
            {
                built.Save(stream, false);
                data = stream.ToArray();
            }
            UglyToad.PdfPig.PdfDocument reader = OpenReader(data, "");
            if (reader == null)
            {
                return 0;
            }
            Close(document);
            document.Data = data;
            document.Password = "";
            document.Reader = reader;
            document.Encrypted = false;
            document.Changed = false;
            return 1;
        }

        /// <summary>
        /// Appends the pages of the loaded document documentID to the selected document, which
        /// stays selected; 1 when done. The other document stays loaded.
        /// </summary>
        public int MergeDocument(int documentID)
        {
            LoadedDocument document = Selected;
            LoadedDocument other;
            if (document == null || documentID == selectedDocument || !documents.TryGetValue(documentID, out other))
            {
                return 0;
            }
            try
            {
                PdfSharp.Pdf.PdfDocument merged = new PdfSharp.Pdf.PdfDocument();
                foreach (LoadedDocument part in new[] { document, other })
                {
                    PdfSharp.Pdf.PdfDocument source;
                    using (MemoryStream stream = new MemoryStream(part.Data))
                    {
                        source = PdfReader.Open(stream, part.Password, PdfDocumentOpenMode.Import);
                    }
                    foreach (PdfSharp.Pdf.PdfPage page in source.Pages)
                    {
                        merged.AddPage(page);
                    }
                }
                return Replace(document, merged);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes the selected document, with any encryption set or removed since it was loaded;
        /// 1 when written.
        /// </summary>
        public int SaveToFile(string outputFileName)
        {
            LoadedDocument document = Selected;
            if (document == null || string.IsNullOrEmpty(outputFileName))
            {
                return 0;
            }
            try
            {
                if (document.Changed && document.Writer != null)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        document.Writer.Save(stream, false);
                        File.WriteAllBytes(outputFileName, stream.ToArray());
                    }
                }
                else
                {
                    File.WriteAllBytes(outputFileName, document.Data);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The stand-in's text functions already take the origin at the page's bottom left and
        /// the whole page; these two only answer.
        /// </summary>
        public int SetOrigin(int origin)
        {
            return IsReady ? 1 : 0;
        }

        public int SetTextExtractionArea(double left, double top, double width, double height)
        {
            return IsReady ? 1 : 0;
        }

        /// <summary>
        /// Plain text of page pageNumber (from 1) of a file, without loading it as a document.
        /// </summary>
        public string ExtractFilePageText(string inputFileName, string password, int pageNumber, int options)
        {
            if (!IsReady)
            {
                return "";
            }
            byte[] data = ReadFile(inputFileName);
            if (data == null)
            {
                return "";
            }
            using (UglyToad.PdfPig.PdfDocument document = OpenReader(data, password))
            {
                Page page = GetPage(document, pageNumber);
                return page == null ? "" : PlainText(page);
            }
        }

        /// <summary>
        /// 0 when the selected document is not encrypted, otherwise 128. (PDFsharp drops the
        /// encryption of a file it opens, so the state is kept from the load on.)
        /// </summary>
        public int EncryptionStatus()
        {
            LoadedDocument document = Selected;
            return document != null && document.Encrypted ? 128 : 0;
        }

        /// <summary>
        /// Removes the encryption of the selected document (takes effect on SaveToFile).
        /// </summary>
        public int Decrypt()
        {
            PdfSharp.Pdf.PdfDocument writer = SelectedWriter;
            if (writer == null)
            {
                return 0;
            }
            writer.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            Selected.Encrypted = false;
            Selected.Changed = true;
            return 1;
        }

        /// <summary>
        /// Packs eight 0/1 flags (print, copy, change, add notes, fill fields, copy for
        /// accessibility, assemble, print at full quality) into one permissions value.
        /// </summary>
        public int EncodePermissions(int canPrint, int canCopy, int canChange, int canAddNotes, int canFillFields, int canCopyAccess, int canAssemble, int canPrintFull)
        {
            int[] flags = { canPrint, canCopy, canChange, canAddNotes, canFillFields, canCopyAccess, canAssemble, canPrintFull };
            int permissions = 0;
            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i] != 0)
                {
                    permissions |= 1 << i;
                }
            }
            return permissions;
        }

        /// <summary>
        /// Encrypts the selected document (takes effect on SaveToFile). Strength: 0 40-bit RC4,
        /// 1 128-bit RC4, 2 128-bit AES, 3 256-bit AES. Permissions from EncodePermissions.
        /// </summary>
        public int Encrypt(string owner, string user, int strength, int permissions)
        {
            PdfSharp.Pdf.PdfDocument writer = SelectedWriter;
            if (writer == null || strength < 0 || strength > 3)
            {
                return 0;
            }
            switch (strength)
            {
                case 0: writer.SecurityHandler.SetEncryptionToV1(); break;
                case 1: writer.SecurityHandler.SetEncryptionToV2With128Bits(); break;
                case 2: writer.SecurityHandler.SetEncryptionToV4UsingAES(); break;
                default: writer.SecurityHandler.SetEncryptionToV5(); break;
            }
            PdfSecuritySettings settings = writer.SecuritySettings;
            settings.UserPassword = user ?? "";
            settings.OwnerPassword = owner ?? "";
            settings.PermitPrint = (permissions & 1) != 0;
            settings.PermitExtractContent = (permissions & 2) != 0;
            settings.PermitModifyDocument = (permissions & 4) != 0;
            settings.PermitAnnotations = (permissions & 8) != 0;
            settings.PermitFormsFill = (permissions & 16) != 0;
            settings.PermitAssembleDocument = (permissions & 64) != 0;
            settings.PermitFullQualityPrint = (permissions & 128) != 0;
            Selected.Encrypted = true;
            Selected.Changed = true;
            return 1;
        }

        // ---- Helpers ---------------------------------------------------------------------

        private byte[] ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                lastErrorCode = ErrorCannotOpen;
                return null;
            }
            try
            {
                return File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                lastErrorCode = ErrorCannotOpen;
                return null;
            }
        }

        private UglyToad.PdfPig.PdfDocument OpenReader(byte[] data, string password)
        {
            try
            {
                UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(data, new ParsingOptions { Password = password ?? "" });
                lastErrorCode = 0;
                return document;
            }
            catch (UglyToad.PdfPig.Exceptions.PdfDocumentEncryptedException)
            {
                lastErrorCode = ErrorPasswordNeeded;
                return null;
            }
            catch (Exception)
            {
                lastErrorCode = ErrorCannotOpen;
                return null;
            }
        }

        private UglyToad.PdfPig.PdfDocument GetFile(int fileHandle)
        {
            UglyToad.PdfPig.PdfDocument document;
            if (!IsReady || !daFiles.TryGetValue(fileHandle, out document))
            {
                return null;
            }
            return document;
        }

        // The last page read, kept because the program asks for a page's height, width, image
        // and text one after another.
        private UglyToad.PdfPig.PdfDocument lastPageDocument;
        private Page lastPage;

        private Page GetPage(UglyToad.PdfPig.PdfDocument document, int pageNumber)
        {
            if (document == null || pageNumber < 1 || pageNumber > document.NumberOfPages)
            {
                return null;
            }
            if (lastPage != null && lastPageDocument == document && lastPage.Number == pageNumber)
            {
                return lastPage;
            }
            try
            {
                lastPage = document.GetPage(pageNumber);
                lastPageDocument = document;
                return lastPage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private LoadedDocument Selected
        {
            get
            {
                LoadedDocument document;
                if (!IsReady || !documents.TryGetValue(selectedDocument, out document))
                {
                    return null;
                }
                return document;
            }
        }

        /// <summary>
        /// The selected document opened for change with PDFsharp (with its password), or null.
        /// </summary>
        private PdfSharp.Pdf.PdfDocument SelectedWriter
        {
            get
            {
                LoadedDocument document = Selected;
                if (document == null)
                {
                    return null;
                }
                if (document.Writer == null)
                {
                    try
                    {
                        using (MemoryStream stream = new MemoryStream(document.Data))
                        {
                            document.Writer = PdfReader.Open(stream, document.Password, PdfDocumentOpenMode.Modify);
                        }
                    }
                    catch (Exception)
                    {
                        lastErrorCode = ErrorPasswordNeeded;
                        return null;
                    }
                }
                return document.Writer;
            }
        }

        private List<OutlineItem> SelectedOutlines
        {
            get
            {
                LoadedDocument document = Selected;
                if (document == null)
                {
                    return null;
                }
                if (document.Outlines == null)
                {
                    document.Outlines = new List<OutlineItem>();
                    Bookmarks bookmarks;
                    try
                    {
                        if (document.Reader.TryGetBookmarks(out bookmarks))
                        {
                            AddOutlines(document.Outlines, bookmarks.Roots);
                        }
                    }
                    catch (Exception)
                    {
                        document.Outlines.Clear();
                    }
                }
                return document.Outlines;
            }
        }

        // Adds nodes as siblings; returns the handle of the first (0 when there are none).
        private static int AddOutlines(List<OutlineItem> items, IReadOnlyList<BookmarkNode> nodes)
        {
            int first = 0;
            OutlineItem previous = null;
            foreach (BookmarkNode node in nodes)
            {
                OutlineItem item = new OutlineItem { Title = node.Title ?? "" };
                DocumentBookmarkNode documentNode = node as DocumentBookmarkNode;
                item.Page = documentNode != null ? documentNode.PageNumber : 0;
                items.Add(item);
                int handle = items.Count;
                if (previous != null)
                {
                    previous.Next = handle;
                }
                else
                {
                    first = handle;
                }
                previous = item;
                item.FirstChild = AddOutlines(items, node.Children);
            }
            return first;
        }

        private OutlineItem GetOutline(int outlineID)
        {
            List<OutlineItem> outlines = SelectedOutlines;
            if (outlines == null || outlineID < 1 || outlineID > outlines.Count)
            {
                return null;
            }
            return outlines[outlineID - 1];
        }

        private static void Close(LoadedDocument document)
        {
            if (document.Reader != null)
            {
                document.Reader.Dispose();
            }
            document.Writer = null;
            document.Outlines = null;
        }

        private static string PlainText(Page page)
        {
            try
            {
                return ContentOrderTextExtractor.GetText(page);
            }
            catch (Exception)
            {
                return string.Join(" ", page.GetWords().Select(w => w.Text));
            }
        }

        private static string PageTextCsv(Page page)
        {
            StringBuilder csv = new StringBuilder();
            foreach (Word word in page.GetWords())
            {
                if (word.Letters.Count == 0 || string.IsNullOrEmpty(word.Text))
                {
                    continue;
                }
                Letter firstLetter = word.Letters[0];
                string color = "#000000";
                if (firstLetter.Color != null)
                {
                    var rgb = firstLetter.Color.ToRGBValues();
                    color = "#" + ToByte(rgb.r).ToString("X2") + ToByte(rgb.g).ToString("X2") + ToByte(rgb.b).ToString("X2");
                }
                var box = word.BoundingBox;
                string text = word.Text.Replace("\r", " ").Replace("\n", " ").Replace("\"", "\\\"");
                csv.Append(Clean(word.FontName)).Append(',')
                   .Append(color).Append(',')
                   .Append(Number(firstLetter.PointSize)).Append(',')
                   .Append(Number(box.BottomLeft.X)).Append(',').Append(Number(box.BottomLeft.Y)).Append(',')
                   .Append(Number(box.BottomRight.X)).Append(',').Append(Number(box.BottomRight.Y)).Append(',')
                   .Append(Number(box.TopRight.X)).Append(',').Append(Number(box.TopRight.Y)).Append(',')
                   .Append(Number(box.TopLeft.X)).Append(',').Append(Number(box.TopLeft.Y)).Append(',')
                   .Append('"').Append(text).Append('"')
                   .Append("\r\n");
                csv.Append(string.Join(",", word.Letters.Select(l => Number(l.Width)))).Append("\r\n");
            }
            return csv.ToString();
        }

        private static int ToByte(double value)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }

        private static string Clean(string value)
        {
            return (value ?? "").Replace(",", " ").Replace("\"", "").Replace("\r", "").Replace("\n", "");
        }

        private static string Number(double value)
        {
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }

        // A 24-bit white bottom-up BMP.
        private static byte[] BlankBitmap(int width, int height, int dpi)
        {
            int rowSize = (width * 3 + 3) & ~3;
            int imageSize = rowSize * height;
            int pixelsPerMetre = (int)Math.Round(dpi / 0.0254);
            byte[] bmp = new byte[54 + imageSize];
            using (MemoryStream stream = new MemoryStream(bmp))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write((byte)'B');
                writer.Write((byte)'M');
                writer.Write(bmp.Length);
                writer.Write(0);
                writer.Write(54);
                writer.Write(40);
                writer.Write(width);
                writer.Write(height);
                writer.Write((short)1);
                writer.Write((short)24);
                writer.Write(0);
                writer.Write(imageSize);
                writer.Write(pixelsPerMetre);
                writer.Write(pixelsPerMetre);
                writer.Write(0);
                writer.Write(0);
            }
            for (int i = 54; i < bmp.Length; i++)
            {
                bmp[i] = 0xFF;
            }
            return bmp;
        }
    }
}
