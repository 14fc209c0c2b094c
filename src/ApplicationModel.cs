using System.Collections.Generic;
using System.Windows;

namespace SyleVia
{
    public class RemoveFileInfo
    {
       public enum RemoveFileType
        {
            Book,
            SubCat,
            TopCat,
            Lib,
            SearchBook,
            SearchTopCat,
            SearchSubCat,
            SearchLib ,
            SearchNoteBook,
            SearchNoteSubCat,
            SearchNoteTopCat,
            SearchNoteLib ,
            Directory,
            File,
            None
        }
        /// <summary>
        /// XmlIgnore keeps this flag out of the serialized record, so after a reload it always
        /// comes back false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public   bool IsCatchException = false;
          [System.Xml.Serialization.XmlIgnore]
        public   bool IsReloaded = false;
       /// <summary>
       /// Defaults to None, so an entry read back without a type is not treated as any specific
       /// kind of removal.
       /// </summary>
       public  RemoveFileType fileType = RemoveFileType.None;
       public  string filename;
       public  string ID;
         public long TimeTick = 0; 
    }

    public class SearchEngineDeleteTaskInfo
    {
        public enum TaskType
        {
            DeleteMultiBook,
            DeleteBook,
            DeleteSubCat,
            DeleteTopCat,
            DeleteLib,
            None
        }
         /// <summary>
         /// ID serves the single-item task types; IDs holds the targets when several books go in
         /// one task.
         /// </summary>
         public string ID;
        public List< string> IDs;
        public TaskType taskType = TaskType.None;
    }
    public class TextEntry
    {
        public string Value1;
        public string Value2;
        public string  Value3;
        public string Value4;
    }
    public class TextRangeEntry
    {
        public string Text1;
        public string Text2;
        public string Text3;
        public string Text4;
        public int  Number1;
        public int Number2;
    }
    public class TextEntryList
    {
        public List<TextEntry> AllList;
    }
    public class TextRangeEntryList
    {
        public List<TextRangeEntry> AllList;
    }
    public class AllRemoveFileLists
    {
        public List<RemoveFileInfo> AllList;
    }
    public class AllSearchEngineDeleteTaskLists
    {
        public List<SearchEngineDeleteTaskInfo> AllList;
    }
    public class IndexBookToken
    {
        public BookData.dfsdfderew  indexBook;
        /// <summary>
        /// Both page bounds start at 1, so a token that is never set still covers the first page
        /// only.
        /// </summary>
        public int startNum =1;
        public int endNum=1;
    }
    public class ApplicationStatus
    {
        /// <summary>
        /// Starts false, so the close is counted as clean only after something explicitly sets it
        /// true.
        /// </summary>
        public bool IsSafelyClosed = false;
        public bool  IsFileOpened = false;
    }
}
