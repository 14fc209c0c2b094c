/*
 * Plain data types with public fields and no behaviour: removal records, delete-task records, list
 * wrappers that each hold a single AllList, a page-range token and two status flags. The XmlIgnore
 * attributes show these types are meant for System.Xml serialization, and the marked fields are
 * left out of the written form.
 */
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
        /// Excluded from XML, so after a round trip through XmlSerializer this flag and IsReloaded
        /// come back as their default false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public   bool IsCatchException = false;
          [System.Xml.Serialization.XmlIgnore]
        public   bool IsReloaded = false;
       /// <summary>
       /// Stays None until a caller sets which kind of item the record refers to.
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
         public string ID;
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns a list.
        /// </summary>
        public List< string> IDs;
        public TaskType taskType = TaskType.None;
    }
    public class gffdggsfdgds4543fgdfd
    {
        public string dfg4543fgdfgfd;
        public string dfgdfg454fdgdf;
        public string  dfgd45dfgdfgdf;
        public string dfgd454fdgfd;
    }
    public class jdfkodsjo3jkijdskfji3
    {
        public string dsfsd343dfsdfds;
        public string sdf3432dfds3432;
        public string sdfs3432ddfsdfsdfdsdsfs;
        public string dsfsre43dsfsdfsd;
        public int  sfdsdfsdfsdfd;
        public int dsfsdr345464rgfgdf;
    }
    public class dfgsdjko459oolkfgdko94d
    {
        public List<gffdggsfdgds4543fgdfd> AllList;
    }
    public class sfgdkol4ko5kkfdgklkk4dfgd
    {
        public List<jdfkodsjo3jkijdskfji3> AllList;
    }
    public class dfgsko45iokfdglkko9o4fg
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
        /// Both bounds start at 1, not 0.
        /// </summary>
        public int startNum =1;
        public int endNum=1;
    }
    public class ApplicationStatus
    {
        public bool IsSafelyClosed = false;
        public bool  IsFileOpened = false;
    }
}
