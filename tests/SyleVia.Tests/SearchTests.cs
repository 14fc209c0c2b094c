/*
 * Unit tests that run the note and book search engines against in-memory Lucene indexes. Each test
 * points an engine's static writer at a fresh RAMDirectory, indexes or deletes through the engine,
 * then opens its own readers on that directory to count or inspect hits. The engines keep their
 * writer, reader, searcher and TaskList in static fields that all tests share, so each test resets
 * the parts it uses before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.VectorHighlight;
using Lucene.Net.Store;
using Lucene.Net.Util;
using SyleVia.BookData;
using Xunit;

namespace SyleVia.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Query text without a field prefix searches the "Text" field, and StandardAnalyzer
        /// lowercases and splits it, so "Apple" becomes the term "apple".
        /// </summary>
        private static Query Parse(string text)
        {
            return new QueryParser(LuceneVersion.LUCENE_48, "Text", new StandardAnalyzer(LuceneVersion.LUCENE_48)).Parse(text);
        }

        /// <summary>
        /// Takes ownership of the reader and disposes it, so every call needs a freshly opened
        /// reader. A document must match the exact field term and, when text is not null, the
        /// parsed query as well. TotalHits counts every match even though only 10 documents are
        /// collected.
        /// </summary>
        private static int Count(DirectoryReader reader, string text, string field, string value)
        {
            using (reader)
            {
                BooleanQuery query = new BooleanQuery();
                query.Add(new TermQuery(new Term(field, value)), Occur.MUST);
                if (text != null)
                    query.Add(Parse(text), Occur.MUST);
                return new IndexSearcher(reader).Search(query, 10).TotalHits;
            }
        }

        // The index folders hang off the static class, whose static data needs
        // PresentationCore; the tests hand the engines a writer on memory instead.
        private static IndexWriter NewWriter(RAMDirectory dir)
        {
            return new IndexWriter(dir, new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));
        }

        // One engine held for the run, as the program holds one: a dropped engine's finalizer
        // closes the shared writer while a later test is writing.
        private static readonly MyNoteSearch Notes = new MyNoteSearch();

        /// <summary>
        /// Clearing the cached reader and searcher keeps the engine from using ones opened on an
        /// earlier test's directory.
        /// </summary>
        private static RAMDirectory UseNewNoteIndex()
        {
            RAMDirectory dir = new RAMDirectory();
            MyNoteSearch.MyNoteWriter = NewWriter(dir);
            MyNoteSearch.MyNoteReader = null;
            MyNoteSearch.MyNoteSearcher = null;
            return dir;
        }

        private static dfgdf45dgdd NewNote(string text)
        {
            dfgdf45dgdd note = new dfgdf45dgdd(text, new Point(10, 20));
            note.SetLocation("L1", "T1", "S1", "B" + Guid.NewGuid().ToString("N"));
            note.RenewNoteId();
            note.PageNumber = 3;
            return note;
        }

        [Fact]
        public void NoteIsFoundWithTheOffsetsOfItsHits()
        {
            RAMDirectory dir = UseNewNoteIndex();
            dfgdf45dgdd note = NewNote("A red fox jumps over the red fence");
            Notes.DoIndexNote(note);

            using (DirectoryReader reader = DirectoryReader.Open(dir))
            {
                IndexSearcher searcher = new IndexSearcher(reader);
                ScoreDoc[] hits = searcher.Search(new TermQuery(new Term("NoteID", note.NoteID)), 10).ScoreDocs;
                Assert.Single(hits);
                Assert.Equal("3", searcher.Doc(hits[0].Doc).Get("PageNum"));
                // FieldTermStack reads the Text field's stored term vectors, so this needs them to
                // be indexed with offsets. Popping yields the hits in offset order: in "A red fox
                // jumps over the red fence", "red" starts at characters 2 and 25.
                FieldTermStack stack = new FieldTermStack(reader, hits[0].Doc, "Text", new FastVectorHighlighter(true, true).GetFieldQuery(Parse("red")));
                List<int> starts = new List<int>();
                while (!stack.IsEmpty)
                    starts.Add(stack.Pop().StartOffset);
                Assert.Equal(new[] { 2, 25 }, starts);
            }
        }

        [Fact]
        public void EditedNoteReplacesItsOldText()
        {
            RAMDirectory dir = UseNewNoteIndex();
            dfgdf45dgdd note = NewNote("green apple");
            Notes.DoIndexNote(note);
            // Keeps the reader the first indexing call left in the static field, so the test can
            // check that it is released after the edit.
            IndexReader firstReader = MyNoteSearch.MyNoteReader;
            note.Text = "blue sky";
            Notes.DoIndexNote(note);

            // The commit's refresh closes the reader that it replaces.
            Assert.Equal(0, firstReader.RefCount);

            // After the edit there is still one document for this NoteID, and it holds only the
            // new text.
            Assert.Equal(1, Count(DirectoryReader.Open(dir), null, "NoteID", note.NoteID));
            Assert.Equal(0, Count(DirectoryReader.Open(dir), "apple", "NoteID", note.NoteID));
            Assert.Equal(1, Count(DirectoryReader.Open(dir), "sky", "NoteID", note.NoteID));

            // An edit made while a search runs waits in the queue instead of being dropped.
            note.Text = "grey cloud";
            // With the search flag set, the call queues the note instead of writing it. The
            // assertion checks that the last queued task holds exactly this note.
            Notes.IsWorkingOnSearch = true;
            Notes.DoIndexNote(note);
            Notes.IsWorkingOnSearch = false;
            Assert.Same(note, MyNoteSearch.TaskList.Last().IndexNotes.Single());
        }

        [Fact]
        public void LongNoteIsFoundByItsWords()
        {
            RAMDirectory dir = UseNewNoteIndex();
            // The 6000 repeats of "words " add 36,000 characters after "zebra", and the first word
            // must still be searchable.
            dfgdf45dgdd note = NewNote("zebra " + string.Concat(Enumerable.Repeat("words ", 6000)));
            Notes.DoIndexNote(note);

            Assert.Equal(1, Count(DirectoryReader.Open(dir), "zebra", "NoteID", note.NoteID));
        }

        [Fact]
        public void DeletedBookLeavesTheIndexAndIsRemembered()
        {
            mdsiowoeroriee engine = new mdsiowoeroriee();
            mdsiowoeroriee.MyIndexWriter = NewWriter(new RAMDirectory());
            string bookID = "B" + Guid.NewGuid().ToString("N");
            Document page = new Document();
            page.Add(new StringField("BookID", bookID, Field.Store.YES));
            mdsiowoeroriee.MyIndexWriter.AddDocument(page);
            // GetReader(true) opens a near-real-time reader from the writer, so the uncommitted
            // page is visible without a commit.
            Assert.Equal(1, Count(mdsiowoeroriee.MyIndexWriter.GetReader(true), null, "BookID", bookID));

            // A delete that finds a search running waits in the queue instead of being dropped.
            engine.IsWorkingOnSearch = true;
            engine.dsferwerweserwe(bookID, IndexTask.TaskType.DeleteSingleBook);
            engine.IsWorkingOnSearch = false;
            // Still one hit, because the delete was only queued.
            Assert.Equal(1, Count(mdsiowoeroriee.MyIndexWriter.GetReader(true), null, "BookID", bookID));
            Assert.Contains(mdsiowoeroriee.TaskList, t => t.TobeDeletedSingleBookID == bookID);

            // A direct delete removes the book's documents and records its ID in debddsfe.
            engine.DeleteBooksFromIndex(new List<string> { bookID });

            Assert.Equal(0, Count(mdsiowoeroriee.MyIndexWriter.GetReader(true), null, "BookID", bookID));
            Assert.Contains(bookID, engine.debddsfe);
        }

        [Fact]
        public void PendingIndexTaskIsHandedOutBeforeOlderDeletes()
        {
            // TaskList is static and shared, so it is emptied under its lock before the test.
            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                mdsiowoeroriee.TaskList.Clear();
            IndexTask delete = new IndexTask { IndexTaskType = IndexTask.TaskType.DeleteSingleBook, TobeDeletedSingleBookID = "B1" };
            IndexTask index = new IndexTask { IndexTaskType = IndexTask.TaskType.Index };
            mdsiowoeroriee.AddOrGetTask(false, delete);
            mdsiowoeroriee.AddOrGetTask(false, index);
            mdsiowoeroriee.AddOrGetTask(false, index);

            // The same Index task added twice is kept only once, so the list holds the delete and
            // one Index task.
            Assert.Equal(2, mdsiowoeroriee.TaskList.Count);
            // The Index task is handed out first even though it was added after the delete. Once
            // the list is empty, the call returns null.
            Assert.Same(index, mdsiowoeroriee.AddOrGetTask(true, null));
            Assert.Same(delete, mdsiowoeroriee.AddOrGetTask(true, null));
            Assert.Null(mdsiowoeroriee.AddOrGetTask(true, null));
        }
    }
}
