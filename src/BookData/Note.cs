/*
 * Represents a note on a page: its text, position, page number, and the library, category and book
 * ids it belongs to. The text field itself is not serialized. EncodeXML copies it into
 * TobeSavedEncodedText before the page is written, and DeCodeXML restores it after reading, both
 * with XmlConvert name escaping. Notes sort by page, then top to bottom, then left to right.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using SyleVia.Controls;
using System;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;

namespace SyleVia.BookData
{
    [Serializable()]
    public class dfgdf45dgdd : IComparable
    {
        public string BookName;
        public string BookTitle;
        public string LibID;
        public string TopCatID;
        public string SubCatID;
        public string BookID;
        public string NoteID;
        public int PageNumber;
        /// <summary>
        /// Position on the page; CompareTo uses Y before X.
        /// </summary>
        public Point position;
        [XmlIgnore()]
        private string text;
        [XmlIgnore]
        public string PrevText;
        /// <summary>
        /// Serialized form of the text, filled by EncodeXML. Null or whitespace-only text is stored
        /// as it is, without escaping.
        /// </summary>
        public string TobeSavedEncodedText;
        public dfgdf45dgdd()
        {

        }

        public dfgdf45dgdd(string txt, Point pt)
        {
            this.text = txt;
            this.position = pt;

        }

        /// <summary>
        /// The text goes through XmlConvert.DecodeName twice and then EncodeName once. EncodeName
        /// writes characters that are not allowed in an XML name as _xHHHH_ escapes.
        /// </summary>
        public void EncodeXML()
        {
            TobeSavedEncodedText = text;

            if (!String.IsNullOrEmpty(TobeSavedEncodedText)
                && !String.IsNullOrWhiteSpace(TobeSavedEncodedText))
            {
                TobeSavedEncodedText = System.Xml.XmlConvert.DecodeName(TobeSavedEncodedText);
                TobeSavedEncodedText = System.Xml.XmlConvert.DecodeName(TobeSavedEncodedText);
                TobeSavedEncodedText = System.Xml.XmlConvert.EncodeName(TobeSavedEncodedText);
            }



        }
        /// <summary>
        /// Reverses the stored form with two DecodeName calls and puts the result into the text.
        /// For empty or whitespace-only stored text the current text is left unchanged.
        /// </summary>
        public void DeCodeXML()
        {


            if (!String.IsNullOrEmpty(TobeSavedEncodedText)
               && !String.IsNullOrWhiteSpace(TobeSavedEncodedText))
            {
                TobeSavedEncodedText = System.Xml.XmlConvert.DecodeName(TobeSavedEncodedText);
                TobeSavedEncodedText = System.Xml.XmlConvert.DecodeName(TobeSavedEncodedText);
                text = TobeSavedEncodedText;
            }
        }
        public void SetLocation(string LibID, string TopCatID, string SubCatID, string BookID)
        {
            this.LibID = LibID;
            this.TopCatID = TopCatID;
            this.SubCatID = SubCatID;
            this.BookID = BookID;
        }
        /// <summary>
        /// Does nothing when SearchControl.MyNoteSearcher is null.
        /// </summary>
        public void IndexNote()
        {
            if (SearchControl.MyNoteSearcher != null)
            {
                SearchControl.MyNoteSearcher.IndexNote(this);
            }

        }
        public void RenewNoteId()
        {

            // A fresh GUID after the prefix gives a new id on every call.
            this.NoteID = "NoteID" + Guid.NewGuid().ToString();
        }
        public String Text
        {
            get { return text; }
            // The old text is kept in PrevText on every assignment, even when the value is the
            // same.
            set
            {

                PrevText = text;
                text = value;
            }
        }
        /// <summary>
        /// Orders by page number, then Y, then X. Two notes on page 3 at (40, 20) and (10, 50): the
        /// first sorts earlier because 20 is less than 50, whatever the X values. The argument is
        /// cast to this type, so comparing with another type throws.
        /// </summary>
        int IComparable.CompareTo(object x)
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            int page = PageNumber;
            int otherPage = ((dfgdf45dgdd)x).PageNumber;
            int result = 0;
            if ((page - otherPage) > 0)
            {
                result = 1;
            }
            else if ((page - otherPage) < 0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            if (result != 0)
                return result;
            Point point = this.position;
            double top = point.Y;
            Point otherPoint = ((dfgdf45dgdd)x).position;
            double otherTop = otherPoint.Y;
            if ((top - otherTop) > 0)
            {
                result = 1;
            }
            else if ((top - otherTop) < 0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            if (result != 0)
                return result;

            double left = this.position.X;
            double otherLeft = ((dfgdf45dgdd)x).position.X;
            if ((left - otherLeft) > 0)
            {
                result = 1;
            }
            else if ((left - otherLeft) < 0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }

            return result;
        }




    }
}
