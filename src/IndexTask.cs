/*
 * Holds the data for one indexing or deletion task: a task kind that defaults to None, plus the
 * book token, ID lists, notes and target IDs that a given kind may use. The class has no behaviour
 * of its own.
 */
using System;
using System.Collections.Generic;
using Lucene.Net.Search;
using Lucene.Net.Documents;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Store;


namespace SyleVia
{
    public class IndexTask
    {
        public enum TaskType
        {
            DeleteNote,
            DeleteNoteByBookID,
            Index,
            None,
            DeleteSingleBook,
            DeleteBySubCatID,
            DeleteByTopCatID,
            DeleteByLibID,
            DeleteMultiBooks,
            DeleteNoteByTopCatID,
            DeleteNoteBySubCatID,
            DeleteNoteByLibID,

        }

        public int NumberOfTry;
        /// <summary>
        /// Starts as None, so a task whose kind is never set stays apart from every real operation.
        /// </summary>
        public IndexTask.TaskType IndexTaskType = IndexTask.TaskType.None;
        public IndexBookToken BookToken;
        /// <summary>
        /// Both ID lists start empty rather than null, so callers can add to them directly.
        /// </summary>
        public List<string> DeleteSearchIDs = new List<string>();
        public List<string> DeleteNoteIDs = new List<string>();

        public List<SyleVia.BookData.dfgdf45dgdd> IndexNotes = new List<SyleVia.BookData.dfgdf45dgdd>();

        /// <summary>
        /// Stays null until set; nothing here ties it to a task kind.
        /// </summary>
        public string TobeDeletedSingleBookID;

        public string TobeDeletedID;

    }

}
