using System;
using System.Collections.Generic;

namespace SyleVia
{
    /// <summary>
    /// One search hit: the snippet (Paragraph) with its start and inclusive end in the page's
    /// text (or the note's text), the hit terms inside it and where it was found.
    /// </summary>
    public class MyHighlight : IComparable
    {
        public List<HitTerm> hitTerms = new List<HitTerm>();
        public string Paragraph;
        public int HighlightStartPos;
        public int HighlightEndPos;
        public string LibID;
        public string TopCatID;
        public string SubCatID;
        public string BookID;
        public string BookName;
        public string BookTitle;
        public string PageNum;
        public string NoteID;
        public bool IsNoteHighlight;

        /// <summary>
        /// Orders by page number, then by where the snippet starts on the page.
        /// </summary>
        public int CompareTo(object obj)
        {
            MyHighlight other = obj as MyHighlight;
            if (other == null) return 1;
            int a, b;
            int result = (int.TryParse(PageNum, out a) && int.TryParse(other.PageNum, out b)) ? a.CompareTo(b) : string.Compare(PageNum, other.PageNum, StringComparison.Ordinal);
            return result != 0 ? result : HighlightStartPos.CompareTo(other.HighlightStartPos);
        }
    }

    /// <summary>
    /// A term found in a snippet; startPos and endPos (inclusive) are offsets in the same text.
    /// </summary>
    public class HitTerm
    {
        public string term;
        public int startPos;
        public int endPos;
    }

    /// <summary>
    /// Orders the snippets of one page by where they start.
    /// </summary>
    public class HitTermComparer : IComparer<MyHighlight>
    {
        public int Compare(MyHighlight x, MyHighlight y)
        {
            return x.HighlightStartPos.CompareTo(y.HighlightStartPos);
        }
    }
}
