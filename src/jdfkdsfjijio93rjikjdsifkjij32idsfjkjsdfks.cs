using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Right;
using SyleVia.BookData;
using System.Threading;
using System.Windows.Threading;
using SyleVia.Interface.LeftTopTab;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SyleVia
{
    /// <summary>
    /// Main Class for the application.
    /// </summary>
    static class jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks
    {
        /// <summary>
        /// Default "DebenuPDFLibraryDLL" dll name. 
        /// Later on, this will be actual dll file name in the same folder as application.
        /// </summary>
        
        public static string sadfj3ij9w9sd9jk399dmk3 = "DebenuPDFLibraryDLL1114.dll";

        /// <summary>
        /// Debenu License code is this default one.
        /// </summary>
        /// 
        public static string sdfajhj399sdfjkj3jijdifji3 = "YOUR-DEBENU-LICENSE-KEY";

        /// <summary>
        /// return true if all 4G RAM memory is available, for multi-threads processing.
        /// </summary>
        public static bool sfdsjnj3iisndfjnj3sdf = false;

        /// <summary>
        /// return true if drives have more than 50 G of available space, for multi-threads processing. 
        /// </summary>
        public static bool sdfjikj3jiksjdfik = true;

        /// <summary>
        /// Font Size for the Application interface.
        /// </summary>
        public static InterfaceSize MyInterfaceSize = InterfaceSize.Medium;

        /// <summary>
        /// Current settings object. LoadSettings and sdfsjik329i9sdfkok3sfs can replace it with a
        /// deserialized or rebuilt instance, so read it through this field each time rather than
        /// keeping a reference. SaveSettings and SaveAllOnClose serialize whatever it holds, and
        /// mcmnjernj3948dfjisjdkjj3s3d reads and writes its lbodirewowoerowe member.
        /// </summary>
        public static stieidngowe jjjsd883jisjf993s = new stieidngowe();

        /// <summary>
        /// USERID_PROPERTY is used for keeping track of user id in document information.
        /// </summary>
        public static Guid USERID_PROPERTY = Guid.NewGuid();

        /// <summary>
        /// TIMESTAMP_PROPERTY is used for keeping track of time stamp in document information.
        /// </summary>
        public static Guid TIMESTAMP_PROPERTY = Guid.NewGuid();

        /// <summary>
        /// List of search words' "Snapshot results", Text needed for displaying. 
        /// </summary>
        public static List<string> sdfjik3j9jsfi3sd = new List<string>();

        /// <summary>
        /// Background worker for indexing XMLs in Library.
        /// </summary>
        private static BackgroundWorker indexWorker = new BackgroundWorker();

        /// <summary>
        /// Background worker for reading applicationsettings.
        /// </summary>
        private static BackgroundWorker settingsWorker = new BackgroundWorker();

        /// <summary>
        /// Background worker for removing Files in TobeRemovedList.
        /// </summary>
        public static BackgroundWorker asdfnnmncnj34898sdfu3j438sd3 = new BackgroundWorker();

        /// <summary>
        /// Bool property if application settings setup read is completed.
        /// </summary>
        public static bool hhhhd883h4udhjjj3 = false;

        /// <summary>
        /// Width of PDF View.
        /// </summary>
        public static int ViewWidth = 600;

        /// <summary>
        /// Height of PDF View.
        /// </summary>
        public static int ViewHeight = 800;

        /// <summary>
        /// Sessions viewed recently.
        /// </summary>
        public static List<drfreew> shfj882hjshh120asjkas2 = new List<drfreew>();

        /// <summary>
        /// String key and value pair used to replace parameter in snapshot info text or title.
        /// </summary>
        public static List<fds43r45342dd> sdfaji3iuisdfj8838sdfse = new List<fds43r45342dd>();

        /// <summary>
        /// Sessions in the snapshot tree view.
        /// </summary>
        public static List<dsfgsedfsdfds343> asdfmmn883uijijsfd8834sd = new List<dsfgsedfsdfds343>();

        /// <summary>
        /// List of raw books imported.
        /// </summary>
        public static List<dfsdfderew> sdfbnhjh3j99iuisf343 = new List<dfsdfderew>();

        /// <summary>
        /// List of ntoebook.
        /// </summary>
        public static List<dfdsfds332> sdfmcmjje883478ijufsd3 = new List<dfdsfds332>();

        /// <summary>
        /// Text List for WPF text rectangles
        /// </summary>
        public static List<string> sdf3jjijsdfik3s = new List<string>();

        /// <summary>
        /// List of backgroundWorker for reading book toc and barcodes.
        /// </summary>
        public static List<BackgroundWorker> sdfaji34ijdsfs = new List<BackgroundWorker>();

        /// <summary>
        /// This object has some important class functions.
        /// </summary>
        public static mdsiowoeroriee safdjkj3ikjisdjfii32sd;

        /// <summary>
        /// Books currently open, released after a while.
        /// </summary>
        public static List<dfsdfderew> sdfanj3hjjdsfuu343s = new List<dfsdfderew>();
        /// <summary>
        /// Books that get cleanup calls during shutdown. Each entry whose fdgdf4534 is true gets
        /// sdfgsdk3oo43odfgm003403jrfd0343534, then hasdfjh234huhsdfuhuh2873yhfjhh23432dfsd(true),
        /// then mnvjjewnj8328477328774328hdsjjs(true). The entries stay in the list afterwards.
        /// </summary>
        public static List<dfsdfderew> sdfsjhj3489sdiokj3s3d = new List<dfsdfderew>();
        /// <summary>
        /// Books handled and removed during shutdown when their gfhfghfghg member is set. Each gets
        /// asdfsdajjj32492934892389dsjijsdfis followed by sdfgsdk3oo43odfgm003403jrfd0343534.
        /// </summary>
        public static List<dfsdfderew> asdfahjj34u8389ijks3d = new List<dfsdfderew>();

        /// <summary>
        /// Books waiting for toc and barcode reading.
        /// </summary>
        public static List<dfsdfderew> sdfasjij3i4jijsdikfjij34wsdfd = new List<dfsdfderew>();

        /// <summary>
        /// Page ranges waiting for indexing.
        /// </summary>
        public static List<IndexBookToken> sdfjj3ijijskdfjikji3j4isfjkj343dfd = new List<IndexBookToken>();
        /// <summary>
        /// Persisted form of queued page ranges, unique by file name, start page and end page.
        /// Entries are added when a range is queued or passed straight to the searcher.
        /// SaveAllOnClose writes the list to the TobeIndexTaskList file, and
        /// mnsuujj3uiuisdikdkj340990989fs3s folds it back into whole-book entries at the next
        /// start.
        /// </summary>
        public static List<jdfkodsjo3jkijdskfji3> sfasjiji3jijsdf99384kjsfds = new List<jdfkodsjo3jkijdskfji3>();
        /// <summary>
        /// Persisted form of the book queue, one entry per file name, held in dfgd454fdgfd.
        /// sdfsijj3u9843989dsjikj34u99sfd3 adds an entry when a book is queued.
        /// sdfsajk32j4kjijsdfijij3ijjdfksd removes every entry with that file name when the book is
        /// taken. SaveAllOnClose writes what remains to the TobeImportBookList file.
        /// </summary>
        public static List<gffdggsfdgds4543fgdfd> sdfasjkj34jijdsfji34sdf = new List<gffdggsfdgds4543fgdfd>();

        /// <summary>
        /// Files and search entries waiting to be removed.
        /// </summary>
        public static List<RemoveFileInfo> sdfajkj324993osoo3s = new List<RemoveFileInfo>();
        /// <summary>
        /// Search-engine delete tasks, read from their XML file and written back to it.
        /// LoadSettings turns each entry into an IndexTask, and both save methods rewrite the file
        /// from this list only when the list has entries.
        /// </summary>
        public static List<SearchEngineDeleteTaskInfo> asfdujh3u8dusfji3j4dsfs = new List<SearchEngineDeleteTaskInfo>();
        /// <summary>
        /// Key list checked by every filter in SaveAllOnClose. An item with a matching key gets no
        /// final call with true.
        /// </summary>
        public static List<string> asnmnjhj388d78fs8384sdf3 = new List<string>();
        /// <summary>
        /// Second key list for the SaveAllOnClose filters. It is checked against snapshot entries,
        /// sessions, raw books and notebooks.
        /// </summary>
        public static List<string> jsdfkjik93984329sfdj3fdsd = new List<string>();
        /// <summary>
        /// Key list checked in SaveAllOnClose against sessions, raw books and notebooks only.
        /// </summary>
        public static List<string> sdfjij3i43989sdifs = new List<string>();
        /// <summary>
        /// Key list checked in SaveAllOnClose against the file names of raw books and notebooks
        /// only.
        /// </summary>
        public static List<string> sdfsdjij3i4jjdfs = new List<string>();
        /// <summary>
        /// Recent entries kept by xcvnjnj3e88348isjfk3s, newest first. Each entry is a four-string
        /// list holding fgfdgdfgfddf, ghjntytyertre, ghfghfg545 and dsf3r3d from one book; every
        /// entry read by index must have all four strings.
        /// </summary>
        public static List<List<string>> sdfaji3jij993432 = new List<List<string>>();

        /// <summary>
        /// Lock guarding the book-queue file while mnsuujj3uiuisdikdkj340990989fs3s reads it or
        /// SaveAllOnClose writes it.
        /// </summary>
        public static object sdfajsij398989sjkj34jsdf = new object();
        /// <summary>
        /// Serializer for the book-queue file, built once with FromTypes and reused on every read
        /// and write under the lock above.
        /// </summary>
        public static XmlSerializer sdfsiji3jijksdjfk993849sdj = XmlSerializer.FromTypes(new Type[] { typeof(dfgsdjko459oolkfgdko94d) })[0];
        public static object kjdsncmnj3989sdfjkj3iksf343dfds = new object();
        /// <summary>
        /// Serializer for the pending-removal list file. Reads and writes of that file take
        /// sdfjknjnnji2300943932uxcj3324899, not the lock declared just above.
        /// </summary>
        public static XmlSerializer sdfasijikj324989fdjijsf3s = XmlSerializer.FromTypes(new Type[] { typeof(dfgsko45iokfdglkko9o4fg) })[0];
        /// <summary>
        /// Lock for the search-engine delete-task file, paired with the serializer on the next
        /// line. LoadSettings, SaveSettings and SaveAllOnClose take it.
        /// </summary>
        public static object sdfsdjiikj349sdfjisdkjij3sdf3 = new object();
        public static XmlSerializer asdfsamkj3ko2kmvc99893432ss = XmlSerializer.FromTypes(new Type[] { typeof(AllSearchEngineDeleteTaskLists) })[0];
        /// <summary>
        /// Set by LoadSettings when the settings file is missing and at least one PDF is found
        /// three folder levels below the library location. Once it is true, it also ends that scan
        /// early.
        /// </summary>
        public static bool sdfji3jijsdifj3sfds343 = false;
        /// <summary>
        /// Marks a fresh start. It is set when the settings file is missing, when it loads with no
        /// lobosoowewe.InfoString entries, when it points at a library folder with no subfolders,
        /// or when no PDF is found under the library. OnSettingsLoaded clears it again after a
        /// successful restore.
        /// </summary>
        public static bool sdfsj3i4jijdsf3sd = false;
        /// <summary>
        /// These four flags record that loading of one persisted list was attempted. SaveSettings
        /// and SaveAllOnClose delete and rewrite a list file only when its flag is set. So a save
        /// that runs before loading leaves that file as it is.
        /// </summary>
        private static bool isRemovedListLoaded = false;
        private static bool isDeleteTaskListLoaded = false;
        private static bool isImportListLoaded = false;
        private static bool isIndexTaskListLoaded = false;
        /// <summary>
        /// Runs CompactMemory off the UI thread. sdafsoijk34io3o0i909dfgijk34 starts it only when
        /// it is idle, and shutdown sets it to null so later requests do nothing.
        /// </summary>
        private static BackgroundWorker GCBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Memory size in bytes at the last forced collection; CompactMemory measures growth from
        /// this baseline. It starts at 0, so the first check above 200,000,000 bytes always
        /// collects.
        /// </summary>
        private static long lastCollectedMemory = 0;
        /// <summary>
        /// Lock shared by the page-range task file and the pending-removal list file, so reading or
        /// writing either file blocks the other.
        /// </summary>
        public static object sdfjknjnnji2300943932uxcj3324899 = new object();
        /// <summary>
        /// Serializer for the page-range task file, written from sfasjiji3jijsdf99384kjsfds.
        /// </summary>
        public static XmlSerializer sdfki3k20klkkfkok3o2kokdsf32 = XmlSerializer.FromTypes(new Type[] { typeof(sfgdkol4ko5kkfdgklkk4dfgd) })[0];
        /// <summary>
        /// Lock held around every read and write of the settings file, paired with the serializer
        /// on the next line.
        /// </summary>
        public static object asdfjiik3j4u89dfuui343sfd = new object();
        public static XmlSerializer asfdsjiijji34898dfji34dfd = XmlSerializer.FromTypes(new Type[] { typeof(stieidngowe) })[0];
        /// <summary>
        /// Lock for the book queue sdfasjij3i4jijsdikfjij34wsdfd and its persisted mirror
        /// sdfasjkj34jijdsfji34sdf. Enqueue and dequeue both take it; the import-pause path takes
        /// it last, after sdfji348u89disfjsfds3sf and sdfij3i4jijkdsfmkjk3j4sdfsd.
        /// </summary>
        public static object jjjjds8iu3984u38dsjhfujhj34ud = new object();
        /// <summary>
        /// File names of every book that sdfsijj3u9843989dsjikj34u99sfd3 has queued, each listed
        /// once. No code in this class removes entries.
        /// </summary>
        private static List<string> queuedBookFileNames = new List<string>();
        /// <summary>
        /// Lock for the page-range queue sdfjj3ijijskdfjikji3j4isfjkj343dfd and for the persisted
        /// range records added alongside it.
        /// </summary>
        public static object sdfij3i4jijkdsfmkjk3j4sdfsd = new object();
        public static DispatcherTimer afdsjkj3i4u8usd8f324fs = null;
        /// <summary>
        /// Pause flag set by adfjio34ijikjdsfkjkj34989iu9jidf3 while imports run.
        /// OnIndexQueueTimerTick returns while it is set. OnImportPauseTimerTick clears it when it
        /// hands control back to the regular timers.
        /// </summary>
        public static bool sdfjio3i4jkdsfjs = false;

        /// <summary>
        /// Object for safdjkj3ikjisdjfii32sd
        /// </summary>
        public static mdsiowoeroriee asdfjiskjk3ijsdfs
        {
            get
            {
                // Created on first read and kept afterwards. Because this getter never returns
                // null, null checks on the property elsewhere always pass. SaveAllOnClose tests
                // the backing field instead, to learn whether an instance was ever made.
                if (safdjkj3ikjisdjfii32sd == null)
                    safdjkj3ikjisdjfii32sd = new mdsiowoeroriee();

                return safdjkj3ikjisdjfii32sd;
            }
        }

        /// <summary>
        /// Application Setting FILE 
        /// </summary>
        public static string dfsjjsdijfji349993jsfs
        {
            get
            {
                // Settings file path: the local application data folder, then the folder named by
                // cvhjdfh99348jijfidsji34sf3, then "Settings" plus stieidngowe.sfsfebn and ".xml".
                // The path is rebuilt on every read, so it follows any change in the folder name.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), cvhjdfh99348jijfidsji34sf3), "Settings" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// TobeRemovedFileInfo List XML File Location
        /// </summary>
        public static string dsfjjkjdsifji93899ioisdfji3d
        {
            get
            {
                // Pending-removal list file, in the same folder and with the same sfsfebn suffix
                // as the settings file. Each list file below uses this pattern with its own
                // prefix.
                return System.IO.Path.Combine(
                    System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "TobeRemovedFileList" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// TobeIndexTaskList.xml FILE.
        /// </summary>
        public static string cnjkerjj9983jksdjf3dfd
        {
            get
            {
                // Page-range task file. Only SaveAllOnClose writes it;
                // mnsuujj3uiuisdikdkj340990989fs3s reads it back at start.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "TobeIndexTaskList" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// ApplicationStatus.xml FILE.
        /// </summary>
        public static string cnkjer998jksjfiji34nsfds
        {
            get
            {
                // Status file that sdjfkj3ikji0jidsfjkj3i4jijijdf3s deletes and writes again on
                // each call.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "ApplicationStatus" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// TobeImportBookList.xml FILE
        /// </summary>
        public static string cvnvjcnj3989dsfjjk3s
        {
            get
            {
                // Book-queue file. Only SaveAllOnClose writes it, and
                // mnsuujj3uiuisdikdkj340990989fs3s merges it back into the queue.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "TobeImportBookList" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// SearchEngineDeleteTaskListFileName.xml FILE
        /// </summary>
        public static string sdfjkjk3998fdjikjij342dfds
        {
            get
            {
                // Delete-task file for the search engine. LoadSettings reads it and both save
                // methods write it.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "SearchEngineDeleteTaskListFileName" + stieidngowe.sfsfebn.ToString() + ".xml");
            }
        }

        /// <summary>
        /// EnglishCustomDictionary.lex FILE
        /// </summary>
        public static string sjdfkjkj3i90dsfi3opodgfkj3
        {
            get
            {
                // Custom word list. Unlike the other files, its name has no sfsfebn suffix.
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                cvhjdfh99348jijfidsji34sf3), "EnglishCustomDictionary.lex");
            }
        }

        /// <summary>
        /// Sign up page address.
        /// </summary>
        public static string sadfsanjnvcjnu3u4sfj3
        {
            get
            {
                // The getter returns the same constant on every read and the setter discards its
                // value, so assignments have no effect.
                return "http://www.shelfapp.example/signup.cshtml";
            }
            set { ;}
        }

        /// <summary>
        /// Application Description
        /// </summary>
        public static string cvhjdfh99348jijfidsji34sf3
        {
            get
            {
                // Folder name used for both the application data folder and the default library
                // folder: the Strings.MyPDFBooks resource text, a space, then stieidngowe.sfsfebn.
                // Every path in this class is built on it, so changing either part moves all of
                // them. The setter discards values.
                return Strings.MyPDFBooks + " " + stieidngowe.sfsfebn.ToString();
            }
            set { ;}
        }

        /// <summary>
        /// Library saving location property.
        /// </summary>
        public static string mcmnjernj3948dfjisjdkjj3s3d
        {
            get
            {
                // Returns the location stored in the settings when there is one. Otherwise it
                // falls back to this folder name under the user's Personal folder. LoadSettings
                // can replace the settings object, so the result may change once settings have
                // been read.
                if (jjjsd883jisjf993s != null && jjjsd883jisjf993s.lbodirewowoerowe != null)
                    return jjjsd883jisjf993s.lbodirewowoerowe;

                // default save location
                return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                cvhjdfh99348jijfidsji34sf3);
            }
            // Writes into the current settings object. The new location is stored by the next
            // save, and is lost if the settings object is replaced before then.
            set
            { jjjsd883jisjf993s.lbodirewowoerowe = value; }
        }


        /// <summary>
        /// Update Information Exe saving location property.
        /// </summary>
        public static string asdfsajk3jkjisjdfij3jkjskdfs
        {
            // Same folder that holds the settings and list files. sdfsjik329i9sdfkok3sfs and
            // ReclaimLibrarySpace look for the lib*.xml files and lib* folders here.
            get
            {
                // default save location
                return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                cvhjdfh99348jijfidsji34sf3);
            }
        }

        /// <summary>
        /// Wire up background workers, create folders and check memory and disk space.
        /// </summary>
        static jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks()
        {
            // Runs once, on first use of any member of the class. The settings worker gets both
            // handlers here, so safdsakokk3okoksofd32 reads settings on a worker thread and then
            // runs OnSettingsLoaded.
            settingsWorker.DoWork += new DoWorkEventHandler(LoadSettings);
            settingsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnSettingsLoaded);
            GCBackgroundWorker.DoWork += new DoWorkEventHandler(CompactMemory);

            // Folders are created before any settings are read. The library folder therefore comes
            // from the settings object built by the field initializer, not from the saved
            // settings.
            CreateSettingsFolder();
            CreateLibraryFolder();

            try
            {
                // Reads available physical memory in megabytes from the Windows performance
                // counter. Below 4000 the flag is set to false.
                System.Diagnostics.PerformanceCounter memoryCounter = new System.Diagnostics.PerformanceCounter("Memory", "Available MBytes");
                if (memoryCounter.NextValue() < 4000f)
                {
                    sfdsjnj3iisndfjnj3sdf = false;
                }

                // Sums free space over every logical drive that reports ready. Drives that are not
                // ready are skipped, because reading their free space throws.
                System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
                long freeSpace = 0;
                foreach (System.IO.DriveInfo drive in drives)
                {
                    if (drive.IsReady)
                    {
                        freeSpace += drive.AvailableFreeSpace;
                    }
                }

                // 50,000,000,000 bytes is 50 GB in decimal units; a smaller total clears
                // sdfjikj3jiksjdfik. An exception anywhere in this block, such as a missing
                // counter, leaves any flag not yet reached at its initial value.
                if (freeSpace < 50000000000L)
                {
                    sdfjikj3jiksjdfik = false;
                }
            }
            catch
            { }
        }


        /// <summary>
        /// Add queue items to background worker threads.
        /// </summary>
        public static void xcvnjnj3e88348isjfk3s(dfsdfderew bk)
        {
            // Records only a non-null book with gfhgf5645654fghgf set, dgf43543fdgfdf false and
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 true.
            if (bk == null || bk.gfhgf5645654fghgf == null || bk.dgf43543fdgfdf || !bk.sdfuh8u38294832jdsfijf8932949jdfijij328udf2) return;

            if (sdfaji3jij993432 == null)
                sdfaji3jij993432 = new List<List<string>>();

            // Trims before inserting. Above 25 entries, it removes index 14 until 15 remain, which
            // keeps the 14 newest entries and the single oldest. Example: with 26 entries (indexes
            // 0 to 25), eleven removals take out the original entries 14 to 24, leaving 0 to 13
            // plus 25; the insert below then makes 16.
            if (sdfaji3jij993432.Count > 25)
            {
                while (sdfaji3jij993432.Count > 15)
                {
                    sdfaji3jij993432.RemoveAt(14);
                }
            }

            bool found = false;
            for (int i = 0; i < sdfaji3jij993432.Count; i++)
            {
                // The duplicate test compares all four strings by value. A match leaves the list
                // and its order untouched, so a repeated book does not move to the front.
                if (sdfaji3jij993432[i][0] == bk.fgfdgdfgfddf && sdfaji3jij993432[i][1] == bk.ghjntytyertre && sdfaji3jij993432[i][2] == bk.ghfghfg545 && sdfaji3jij993432[i][3] == bk.dsf3r3d)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                List<string> item = new List<string>();
                item.Add(bk.fgfdgdfgfddf);
                item.Add(bk.ghjntytyertre);
                item.Add(bk.ghfghfg545);
                item.Add(bk.dsf3r3d);

                if (!sdfaji3jij993432.Contains(item))
                {
                    // New entries go to index 0, so the list reads newest first.
                    sdfaji3jij993432.Insert(0, item);
                }
            }
        }

        public static void cbnxjnj3e983894788ijdsfjs33s(dfsdfderew bk)
        {
            // Registers a book as open and makes sure the 10-second release timer runs. bk must
            // not be null. A book whose dsf3r3d file name is already listed is not added twice,
            // and a book with dfg435fdgdf43 set is never tracked here.
            if (bk.gfhgf5645654fghgf == null || bk.dgf43543fdgfdf || !bk.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || bk.dfg435fdgdf43) return;

            if (sdfanj3hjjdsfuu343s == null)
                sdfanj3hjjdsfuu343s = new List<dfsdfderew>();
            bool found = false;
            for (int i = 0; i < sdfanj3hjjdsfuu343s.Count; i++)
            {
                if (sdfanj3hjjdsfuu343s[i].dsf3r3d == bk.dsf3r3d)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                sdfanj3hjjdsfuu343s.Add(bk);
            }

            if (sdfanj3hjjdsfuu343s.Count > 0)
            {
                // The timer is created once and restarted if it has been stopped. Shutdown sets
                // the field to null, and a later call here builds a new timer.
                if (cjuwerhuu38837jisjf343 == null)
                {
                    cjuwerhuu38837jisjf343 = new DispatcherTimer();
                    cjuwerhuu38837jisjf343.Interval = TimeSpan.FromSeconds(10);
                    cjuwerhuu38837jisjf343.Tick += new EventHandler(OnOpenBooksTimerTick);
                    cjuwerhuu38837jisjf343.Start();
                }
                if (cjuwerhuu38837jisjf343 != null && !cjuwerhuu38837jisjf343.IsEnabled)
                {
                    cjuwerhuu38837jisjf343.Start();
                }
            }
        }

        public static void cmjmnernjws9889378ujdhsjh33sdfsd(dfsdfderew bk)
        {
            // Drops the first entry with the same file name. Unlike the timer release, it does not
            // call kd3ppdfsgkm2wfdsg345k34efjhns, so nothing is released here. bk must not be null
            // once the list has entries.
            if (sdfanj3hjjdsfuu343s == null)
                return;

            for (int i = 0; i < sdfanj3hjjdsfuu343s.Count; i++)
            {
                if (sdfanj3hjjdsfuu343s[i].dsf3r3d == bk.dsf3r3d)
                {
                    sdfanj3hjjdsfuu343s.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Release timer for open books. It ticks every 10 seconds once
        /// cbnxjnj3e983894788ijdsfjs33s has created it.
        /// </summary>
        public static DispatcherTimer cjuwerhuu38837jisjf343 = null;
        /// <summary>
        /// Timer for the pending-removal list. It ticks every 5 seconds from OnSettingsLoaded until
        /// skjkksdjfiiiii399dsf8934sdf finds the list empty and stops it.
        /// </summary>
        public static DispatcherTimer xjmnjje388dusfji343d = null;
        private static void OnOpenBooksTimerTick(object sender, EventArgs e)
        {
            // Each guard below returns without work while the main window asks timers to skip,
            // while the license window is open, or while any listed control reports its own timer
            // busy. This tick therefore does nothing while any of them is working.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
                return;

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.dfg435dfgfdfg45f4dfgrf)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null && (Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null && (Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null && (Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking)
                {
                    return;
                }
            }

            // One timestamp serves the whole tick, so every age below is measured from the same
            // moment.
            DateTime now = DateTime.Now;
            long currentTick = now.Ticks;

            // The first pass walks backward so RemoveAt does not skip entries. A book is released
            // when sfdko3o43030fmmb003mf003od is null; when that list holds 20 or more items and
            // dfg43534dfg34 is at least 20 seconds old; or when dfg43534dfg34 is at least 40
            // seconds old. Because && binds tighter than ||, a book with 25 items idle for 25
            // seconds is released, while one with 5 items waits until 40 seconds.
            for (int i = (sdfanj3hjjdsfuu343s.Count - 1); i >= 0; i--)
            {
                if (sdfanj3hjjdsfuu343s[i].sfdko3o43030fmmb003mf003od == null
                    || sdfanj3hjjdsfuu343s[i].sfdko3o43030fmmb003mf003od.Count >= 20 && TimeSpan.FromTicks(Math.Abs(currentTick - sdfanj3hjjdsfuu343s[i].dfg43534dfg34)).TotalSeconds >= 20
                    || TimeSpan.FromTicks(Math.Abs(currentTick - sdfanj3hjjdsfuu343s[i].dfg43534dfg34)).TotalSeconds >= 40)
                {
                    // The file name is read before release and removal, because the entry is gone
                    // afterwards and the name is still needed to find its control.
                    string filename = sdfanj3hjjdsfuu343s[i].dsf3r3d;
                    sdfanj3hjjdsfuu343s[i].kd3ppdfsgkm2wfdsg345k34efjhns();
                    sdfanj3hjjdsfuu343s.RemoveAt(i);

                    // Finds the first control in sfsdrfsdfrerewr whose Tag text equals the
                    // released file name and calls ReduceSize on it. When fg.fgdf8567546 holds
                    // that same name, no control is touched.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        fdserwezdsfe fg = (Application.Current.MainWindow as mainWindow).allControls;
                        for (int x = 0; x < fg.sfsdrfsdfrerewr.Count; x++)
                        {
                            if (fg.sfsdrfsdfrerewr[x].Tag != null && fg.sfsdrfsdfrerewr[x].Tag.ToString() == filename && fg.fgdf8567546 != filename)
                            {
                                fg.sfsdrfsdfrerewr[x].ReduceSize(filename);
                                break;
                            }
                        }
                    }

                }
            }

            // The second stage caps the list. While five or more books are open, it first releases
            // any idle for 30 seconds or longer, stopping as soon as fewer than five remain. If
            // five or more are still open, it then releases the one idle longest. Each outer pass
            // releases at least one book, so the loop ends. Example: six books, all idle under 30
            // seconds, lose their two oldest, leaving four.
            int maxBkCt = 5;
            while (sdfanj3hjjdsfuu343s.Count >= maxBkCt)
            {
                for (int i = (sdfanj3hjjdsfuu343s.Count - 1); i >= 0; i--)
                {
                    if (TimeSpan.FromTicks(Math.Abs(currentTick - sdfanj3hjjdsfuu343s[i].dfg43534dfg34)).TotalSeconds >= 30)
                    {
                        string filename = sdfanj3hjjdsfuu343s[i].dsf3r3d;
                        sdfanj3hjjdsfuu343s[i].kd3ppdfsgkm2wfdsg345k34efjhns();
                        sdfanj3hjjdsfuu343s.RemoveAt(i);

                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            fdserwezdsfe fg = (Application.Current.MainWindow as mainWindow).allControls;
                            for (int x = 0; x < fg.sfsdrfsdfrerewr.Count; x++)
                            {
                                if (fg.sfsdrfsdfrerewr[x].Tag != null && fg.sfsdrfsdfrerewr[x].Tag.ToString() == filename && fg.fgdf8567546 != filename)
                                {
                                    fg.sfsdrfsdfrerewr[x].ReduceSize(filename);
                                    break;
                                }
                            }
                        }
                    }

                    if (sdfanj3hjjdsfuu343s.Count < maxBkCt)
                    {
                        break;
                    }
                }
                if (sdfanj3hjjdsfuu343s.Count >= maxBkCt)
                {
                    long maxTick = 0;
                    int closeInd = 0;
                    for (int i = (sdfanj3hjjdsfuu343s.Count - 1); i >= 0; i--)
                    {
                        // Ages use Math.Abs, so a clock set backward still gives a positive age.
                        // Because the walk is backward and the test is >=, ties go to the lowest
                        // index.
                        if (Math.Abs(currentTick - sdfanj3hjjdsfuu343s[i].dfg43534dfg34) >= maxTick)
                        {
                            closeInd = i;
                            maxTick = Math.Abs(currentTick - sdfanj3hjjdsfuu343s[i].dfg43534dfg34);
                        }
                    }
                    string filename = sdfanj3hjjdsfuu343s[closeInd].dsf3r3d;
                    sdfanj3hjjdsfuu343s[closeInd].kd3ppdfsgkm2wfdsg345k34efjhns();
                    sdfanj3hjjdsfuu343s.RemoveAt(closeInd);

                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        fdserwezdsfe fg = (Application.Current.MainWindow as mainWindow).allControls;
                        for (int x = 0; x < fg.sfsdrfsdfrerewr.Count; x++)
                        {
                            if (fg.sfsdrfsdfrerewr[x].Tag != null && fg.sfsdrfsdfrerewr[x].Tag.ToString() == filename && fg.fgdf8567546 != filename)
                            {
                                fg.sfsdrfsdfrerewr[x].ReduceSize(filename);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private static void OnSettingsLoaded(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set before anything else. SaveSettings, the settings write in SaveAllOnClose and the
            // removal tick all stay idle until it is true.
            hhhhd883h4udhjjj3 = true;

            // LoadSettings found no settings file: restore it from its backup (or rebuild it from
            // the library files) here on the UI thread, before the libraries load from it. Its
            // last step re-imports library folders through the window. Restored settings are not
            // a first run, so the guide is not imported then.
            if (!System.IO.File.Exists(dfsjjsdijfji349993jsfs) && sdfsjik329i9sdfkok3sfs())
            {
                sdfsj3i4jijdsf3sd = false;
            }

            // Subscribers are called with a null sender and null arguments. The call comes after
            // any restore, so they see the settings that will stay in effect.
            if (bncjhh388djjj34328usf3s != null)
            {
                bncjhh388djjj34328usf3s(null, null);
            }

            // The removal timer is created only once; later completions do not add another.
            if (xjmnjje388dusfji343d == null)
            {
                xjmnjje388dusfji343d = new DispatcherTimer();
                xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                xjmnjje388dusfji343d.Tick += new EventHandler(skjkksdjfiiiii399dsf8934sdf);
                xjmnjje388dusfji343d.Start();
            }
        }

        public static void sfajk3j249ifsokk3jkd9fisfs()
        {
            // Deletes the pending-removal list file and ignores errors. The list in memory is
            // untouched, so the next save writes the file again if the list still has entries and
            // its load flag is set.
            System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
            if (removedListFile != null && removedListFile.Exists)
            {
                try
                {
                    removedListFile.Delete();
                }
                catch (Exception) { ;}
            }
        }

        /// <summary>
        /// Remove entries in TobeRemovedFileInfo List when source directory does not exist. Make sure the list is really removable.
        /// </summary>
        public static void skjkksdjfiiiii399dsf8934sdf(object sender, EventArgs e)
        {
            // The guards shared with the other ticks come first. After them, nothing happens until
            // settings are read, or while any book or page range waits. So removals never run
            // alongside queued indexing work.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
                return;

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.dfg435dfgfdfg45f4dfgrf)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null && (Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null && (Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null && (Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking)
                {
                    return;
                }
            }

            if (!hhhhd883h4udhjjj3)
                return;

            if (sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                return;

            // Reached only when both queues are empty, so this branch means the removal list is
            // empty. Its file is deleted and the timer is stopped, and no code in this class
            // starts it again.
            if (sdfajkj324993osoo3s.Count == 0 && sdfasjij3i4jijsdikfjij34wsdfd.Count == 0 && sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count == 0)
            {
                if (sdfajkj324993osoo3s.Count == 0)
                {
                    try
                    {
                        System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                        if (removedListFile != null && removedListFile.Exists)
                        {
                            removedListFile.Delete();
                        }
                    }
                    catch (Exception) { ;}

                    if (xjmnjje388dusfji343d != null)
                    {
                        xjmnjje388dusfji343d.Stop();
                        xjmnjje388dusfji343d.IsEnabled = false;
                    }
                }
            }
            else
            {
                long currentTick = DateTime.Now.Ticks;

                // The flag stays false in this method, so every wait below applies.
                bool isSkipWaiting = false;

                if (Application.Current.MainWindow is mainWindow)
                {
                    // CurrentMouseKeyMoveTick is shared with the index-queue and import-pause
                    // ticks. A removal runs only when that value is at least half a minute old,
                    // and then resets it to now. So at most one item is handled per 30 seconds,
                    // and the other ticks see a fresh timestamp.
                    if (mainWindow.CurrentMouseKeyMoveTick >= 0)
                    {
                        if (isSkipWaiting || TimeSpan.FromTicks(Math.Abs(currentTick - mainWindow.CurrentMouseKeyMoveTick)).TotalMinutes >= 0.5)
                        {
                            mainWindow.CurrentMouseKeyMoveTick = currentTick;

                            if (sdfajkj324993osoo3s.Count > 0)
                            {
                                RemoveFileInfo removeItem = null;

                                // Takes the first item that was loaded from the saved file
                                // (IsReloaded) or was queued at least 0.75 hours ago by its
                                // TimeTick. Example: an item queued 30 minutes into this session
                                // waits, while one loaded at startup is taken at once.
                                for (int index = 0; index < sdfajkj324993osoo3s.Count; index++)
                                {
                                    if (isSkipWaiting || sdfajkj324993osoo3s[index].IsReloaded || TimeSpan.FromTicks(Math.Abs(currentTick - sdfajkj324993osoo3s[index].TimeTick)).TotalHours >= 0.75)
                                    {
                                        removeItem = sdfajkj324993osoo3s[index];
                                        break;
                                    }
                                }

                                if (removeItem != null)
                                {
                                    try
                                    {
                                        // An item that failed before is moved to the end, so the
                                        // next pick finds other items first. The type checks
                                        // further down start a fresh if. So this hold-back only
                                        // covers File and Directory items; any other type still
                                        // runs its branch after the move.
                                        if (removeItem.IsCatchException)
                                        {
                                            if (removeItem != null && sdfajkj324993osoo3s.Contains(removeItem))
                                                sdfajkj324993osoo3s.Remove(removeItem);

                                            if (removeItem != null && !sdfajkj324993osoo3s.Contains(removeItem))
                                                sdfajkj324993osoo3s.Add(removeItem);
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.File)
                                        {
                                            // Each branch removes the item only after its work
                                            // succeeds. An item whose filename or ID is null
                                            // matches no action and stays in the list.
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(removeItem.filename);
                                                if (fileInfo.Exists)
                                                {
                                                    fileInfo.Delete();
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Directory)
                                        {
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                                if (directoryInfo.Exists)
                                                {
                                                    directoryInfo.Delete(true);
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }

                                        // Book items delete one file. Lib, TopCat and SubCat items
                                        // delete a folder with everything in it.
                                        if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Book)
                                        {
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(removeItem.filename);
                                                if (fileInfo.Exists)
                                                {
                                                    fileInfo.Delete();
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Lib)
                                        {
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                                if (directoryInfo.Exists)
                                                {
                                                    directoryInfo.Delete(true);
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.TopCat)
                                        {
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                                if (directoryInfo.Exists)
                                                {
                                                    directoryInfo.Delete(true);
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SubCat)
                                        {
                                            if (removeItem.filename != null)
                                            {
                                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                                if (directoryInfo.Exists)
                                                {
                                                    directoryInfo.Delete(true);
                                                }
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchBook)
                                        {
                                            // Search items ask asdfjiskjk3ijsdfs to delete by the
                                            // stored ID, with the task type matching SearchBook,
                                            // SearchSubCat, SearchTopCat or SearchLib. The note
                                            // variants below do the same through MyNoteSearcher.
                                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                                            {
                                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteSingleBook);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchSubCat)
                                        {
                                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                                            {
                                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteBySubCatID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchTopCat)
                                        {
                                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                                            {
                                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteByTopCatID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchLib)
                                        {
                                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                                            {
                                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteByLibID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteBook)
                                        {
                                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                                            {
                                                // The note searcher takes a list, so each single ID
                                                // is wrapped in a one-element list.
                                                List<string> DeleteBookIDs = new List<string>();
                                                DeleteBookIDs.Add(removeItem.ID);
                                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByBookID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteSubCat)
                                        {
                                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                                            {
                                                List<string> DeleteBookIDs = new List<string>();
                                                DeleteBookIDs.Add(removeItem.ID);
                                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteBySubCatID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteTopCat)
                                        {
                                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                                            {
                                                List<string> DeleteBookIDs = new List<string>();
                                                DeleteBookIDs.Add(removeItem.ID);
                                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByTopCatID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteLib)
                                        {
                                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                                            {
                                                List<string> DeleteBookIDs = new List<string>();
                                                DeleteBookIDs.Add(removeItem.ID);
                                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByLibID);
                                                sdfajkj324993osoo3s.Remove(removeItem);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // On any exception, the item is moved to the end of the
                                        // list and flagged IsCatchException. For File and
                                        // Directory items this sets the item aside until
                                        // SaveSettings clears the flag.
                                        if (removeItem != null && sdfajkj324993osoo3s != null
                                            && sdfajkj324993osoo3s.Contains(removeItem))
                                            sdfajkj324993osoo3s.Remove(removeItem);

                                        if (removeItem != null && sdfajkj324993osoo3s != null
                                            && !sdfajkj324993osoo3s.Contains(removeItem))
                                        {
                                            removeItem.IsCatchException = true;
                                            sdfajkj324993osoo3s.Add(removeItem);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                                if (removedListFile != null && removedListFile.Exists)
                                {
                                    removedListFile.Delete();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A negative timestamp is replaced by now, so the first half-minute wait
                        // starts at this tick.
                        mainWindow.CurrentMouseKeyMoveTick = DateTime.Now.Ticks;
                    }
                }
            }
        }

        /// <summary>
        /// Populate tobebookgmarksing list.
        /// </summary>
        public static void mnsuujj3uiuisdikdkj340990989fs3s()
        {
            // Rebuilds the book queue from the two files SaveAllOnClose leaves behind. Page-range
            // tasks are first folded into one entry per file name. Those entries are merged with
            // the saved book entries into sdfasjkj34jijdsfji34sdf, skipping duplicate file names.
            // Each entry is then looked up in the library and either queued again or dropped.
            List<gffdggsfdgds4543fgdfd> tmpList = new List<gffdggsfdgds4543fgdfd>();
            try
            {
                // Set before reading, so the file is rewritten at close even if reading fails.
                isIndexTaskListLoaded = true;

                lock (sdfjknjnnji2300943932uxcj3324899)
                {
                    if (sdfki3k20klkkfkok3o2kokdsf32 == null)
                    {
                        // This return leaves the whole method, so the book-queue part below is
                        // skipped as well.
                        return;
                    }
                    System.IO.FileInfo taskListFile = new System.IO.FileInfo(cnjkerjj9983jksdjf3dfd);
                    if (taskListFile != null && taskListFile.Exists)
                    {
                        using (System.IO.Stream reader = new System.IO.FileStream(cnjkerjj9983jksdjf3dfd, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        {
                            try
                            {
                                if (reader != null && reader.CanRead)
                                {
                                    if (reader.Length > 0)
                                    {
                                        sfgdkol4ko5kkfdgklkk4dfgd taskLists = (sfgdkol4ko5kkfdgklkk4dfgd)sdfki3k20klkkfkok3o2kokdsf32.Deserialize(reader);
                                        if (taskLists != null)
                                        {
                                            // Only the location strings of each range are kept.
                                            // All ranges of one file collapse into one entry, so
                                            // the whole book is queued again later, not just the
                                            // missing ranges. Example: ranges 1-30 and 31-60 of
                                            // one file become a single entry.
                                            List<jdfkodsjo3jkijdskfji3> tmpIBTList = new List<jdfkodsjo3jkijdskfji3>(taskLists.AllList);
                                            for (int i = 0; i < tmpIBTList.Count; i++)
                                            {
                                                bool found = false;
                                                for (int j = 0; j < tmpList.Count; j++)
                                                {
                                                    if (tmpList[j].dfgd454fdgfd == tmpIBTList[i].sdfs3432ddfsdfsdfdsdsfs)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                if (!found)
                                                {
                                                    gffdggsfdgds4543fgdfd bmk = new gffdggsfdgds4543fgdfd();
                                                    bmk.dfg4543fgdfgfd = tmpIBTList[i].dsfsd343dfsdfds;
                                                    bmk.dfgdfg454fdgdf = tmpIBTList[i].sdf3432dfds3432;
                                                    bmk.dfgd45dfgdfgdf = tmpIBTList[i].dsfsre43dsfsdfsd;
                                                    bmk.dfgd454fdgfd = tmpIBTList[i].sdfs3432ddfsdfsdfdsdsfs;
                                                    tmpList.Add(bmk);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // for TobeImporrtedBookList
            try
            {
                // Same pattern for the book-queue file. A failed read leaves prevBkInfos null, and
                // only the entries built from ranges are merged.
                isImportListLoaded = true;

                dfgsdjko459oolkfgdko94d importList = null;
                List<gffdggsfdgds4543fgdfd> prevBkInfos = null;
                lock (sdfajsij398989sjkj34jsdf)
                {
                    if (sdfsiji3jijksdjfk993849sdj == null)
                    {
                        return;
                    }
                    System.IO.FileInfo importListFile = new System.IO.FileInfo(cvnvjcnj3989dsfjjk3s);
                    if (importListFile != null && importListFile.Exists)
                    {
                        using (System.IO.Stream reader = new System.IO.FileStream(cvnvjcnj3989dsfjjk3s, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        {
                            try
                            {
                                if (reader != null && reader.CanRead)
                                {
                                    if (reader.Length > 0)
                                    {
                                        importList = (dfgsdjko459oolkfgdko94d)sdfsiji3jijksdjfk993849sdj.Deserialize(reader);
                                        if (importList != null)
                                        {
                                            prevBkInfos = new List<gffdggsfdgds4543fgdfd>(importList.AllList);
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                    }
                }
                if (sdfasjkj34jijdsfji34sdf == null)
                {
                    sdfasjkj34jijdsfji34sdf = new List<gffdggsfdgds4543fgdfd>();
                }

                if (sdfasjkj34jijdsfji34sdf != null)
                {
                    if (prevBkInfos != null)
                    {
                        // Saved book entries are merged first, then the entries built from ranges.
                        // Each one is skipped when its file name is already present.
                        for (int i = 0; i < prevBkInfos.Count; i++)
                        {
                            bool found = false;
                            for (int j = 0; j < sdfasjkj34jijdsfji34sdf.Count; j++)
                            {
                                if (prevBkInfos[i].dfgd454fdgfd == sdfasjkj34jijdsfji34sdf[j].dfgd454fdgfd)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                sdfasjkj34jijdsfji34sdf.Add(prevBkInfos[i]);
                            }
                        }
                    }
                    if (tmpList != null)
                    {
                        for (int i = 0; i < tmpList.Count; i++)
                        {
                            bool found = false;
                            for (int j = 0; j < sdfasjkj34jijdsfji34sdf.Count; j++)
                            {
                                if (tmpList[i].dfgd454fdgfd == sdfasjkj34jijdsfji34sdf[j].dfgd454fdgfd)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                sdfasjkj34jijdsfji34sdf.Add(tmpList[i]);
                            }
                        }
                    }
                }

                List<dfsdfderew> bmkList = new List<dfsdfderew>();
                if (sdfasjkj34jijdsfji34sdf != null)
                {
                    // Walks backward because entries are removed in place. Each entry is resolved
                    // from its four location strings. If the main window or its allLibs is
                    // missing, the entry is kept unchanged.
                    for (int i = (sdfasjkj34jijdsfji34sdf.Count - 1); i >= 0; i--)
                    {
                        string top = sdfasjkj34jijdsfji34sdf[i].dfg4543fgdfgfd;
                        string sub = sdfasjkj34jijdsfji34sdf[i].dfgdfg454fdgdf;
                        string fn = sdfasjkj34jijdsfji34sdf[i].dfgd454fdgfd;
                        string libname = sdfasjkj34jijdsfji34sdf[i].dfgd45dfgdfgdf;
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                        {
                            dfsdfderew bk = (Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(top, sub, libname, fn);
                            if (bk != null)
                            {
                                // Check bk in Library
                                if (bk.fgh43486bgrd4 && bk.fgh5776gf33)
                                { ;}
                                else
                                {
                                    if (bk.hjhgfu7yu == false && bk.fghfdg54645ghfg == false)
                                    {
                                        // Clears dfg435dfg34fdg34 and zeroes both counters so the
                                        // book starts over. The continue skips the RemoveAt, so
                                        // its entry stays as the persisted record.
                                        bk.dfg435dfg34fdg34.Clear();
                                        bk.dfgt457645dfgd43 = 0;
                                        bk.dfgdf4534dfg7456bv43534dfg345re = 0;
                                        if (!bmkList.Contains(bk))
                                            bmkList.Add(bk);
                                        continue;
                                    }
                                    else
                                    { ;}
                                }
                            }
                            sdfasjkj34jijdsfji34sdf.RemoveAt(i);
                        }
                    }
                }

                if (bmkList.Count > 0)
                {
                    // Passes the books through sfdsij34ijijdisfjij3432dfs. It accepts them because
                    // both of their flags are false here, and it starts the index-queue timer.
                    ImportFileArg impFileArg = new ImportFileArg();
                    impFileArg.BookList.AddRange(bmkList);
                    sfdsij34ijijdisfjij3432dfs(impFileArg);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Backgroundworker DoWork managing function for Init loading library.
        /// </summary>
        private static void LoadSettings(object sender, DoWorkEventArgs e)
        {
            // Runs on the settings worker thread. It reads the settings, then the pending-removal
            // list, then the delete-task list, then the custom dictionary, each inside its own try
            // so one failure does not block the rest. The early returns inside the locks, however,
            // end the whole method.
            try
            {
                lock (asdfjiik3j4u89dfuui343sfd)
                {
                    if (asfdsjiijji34898dfji34dfd == null)
                    {
                        return;
                    }
                    System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
                    // A missing settings file marks a fresh start. The folder scan further down
                    // decides it again.
                    if (settingsFile == null || !settingsFile.Exists)
                    {
                        sdfsj3i4jijdsf3sd = true;
                    }
                    if (settingsFile != null && settingsFile.Exists)
                    {
                        // backup previous...
                        try
                        {
                            // A backup is copied only for files over 1000 bytes. CopyTo without
                            // overwrite fails when a backup already exists, and that failure is
                            // ignored, so an existing backup is left as it is.
                            if (settingsFile.Length > 1000)
                            {
                                settingsFile.CopyTo(settingsFile.FullName + ".backup");
                            }
                        }
                        catch {
                        }

                        // FileShare.Read lets other readers open the file during the read, but no
                        // writer.
                        using (System.IO.Stream reader = new System.IO.FileStream(dfsjjsdijfji349993jsfs, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        {
                            try
                            {
                                if (reader != null && reader.CanRead)
                                {
                                    if (reader.Length > 0)
                                    {
                                        // A successful read replaces the settings object outright.
                                        // A failed read keeps the object built at start-up.
                                        stieidngowe settings = (stieidngowe)asfdsjiijji34898dfji34dfd.Deserialize(reader);
                                        if (settings != null)
                                        {
                                            jjjsd883jisjf993s = settings;
                                        }
                                        // A file whose lobosoowewe.InfoString has no entries
                                        // counts as a fresh start, even though the file exists.
                                        if (jjjsd883jisjf993s == null || jjjsd883jisjf993s.lobosoowewe == null
                                            || jjjsd883jisjf993s.lobosoowewe.InfoString == null
                                            || jjjsd883jisjf993s.lobosoowewe.InfoString.Length == 0)
                                        {
                                            sdfsj3i4jijdsf3sd = true;
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                        // Settings that loaded but point at a library folder with no subfolders
                        // also count as a fresh start. A missing library folder does not.
                        if (!sdfsj3i4jijdsf3sd)
                        {
                            try
                            {
                                // Check whether library folders exist out there or not
                                System.IO.DirectoryInfo libraryFolder = new System.IO.DirectoryInfo(mcmnjernj3948dfjisjdkjj3s3d);
                                if (libraryFolder.Exists)
                                {
                                    System.IO.DirectoryInfo[] libraryFolders = libraryFolder.GetDirectories();
                                    if (libraryFolders != null && libraryFolders.Length == 0)
                                    {
                                        sdfsj3i4jijdsf3sd = true;
                                    }
                                }
                            }
                            catch (Exception)
                            { ;}
                        }
                    }
                    else if (settingsFile != null && !settingsFile.Exists)
                    {
                        try
                        {
                            // Check whether pdf file exist out there or not
                            System.IO.DirectoryInfo libraryFolder = new System.IO.DirectoryInfo(mcmnjernj3948dfjisjdkjj3s3d);
                            if (libraryFolder.Exists)
                            {
                                System.IO.DirectoryInfo[] libraryFolders = libraryFolder.GetDirectories();
                                if (libraryFolders != null && libraryFolders.Length == 0)
                                { ;}
                                else
                                {
                                    for (int i = 0; i < libraryFolders.Length; i++)
                                    {
                                        if (sdfji3jijsdifj3sfds343)
                                        {
                                            break;
                                        }

                                        if (libraryFolders[i] != null && libraryFolders[i].Exists)
                                        {
                                            System.IO.DirectoryInfo[] topFolders = libraryFolders[i].GetDirectories();
                                            if (topFolders != null && topFolders.Length > 0)
                                            {
                                                for (int j = 0; j < topFolders.Length; j++)
                                                {
                                                    if (sdfji3jijsdifj3sfds343)
                                                    {
                                                        break;
                                                    }

                                                    System.IO.DirectoryInfo[] subFolders = topFolders[j].GetDirectories();
                                                    if (subFolders != null && subFolders.Length > 0)
                                                    {
                                                        for (int k = 0; k < subFolders.Length; k++)
                                                        {
                                                            System.IO.FileInfo[] pdfFiles = subFolders[k].GetFiles("*.pdf");
                                                            if (pdfFiles != null && pdfFiles.Length > 0)
                                                            {
                                                                sdfji3jijsdifj3sfds343 = true;
                                                                // This break leaves only the innermost loop. The
                                                                // flag checks at the top of the two outer loops end
                                                                // the others.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (!sdfji3jijsdifj3sfds343)
                                {
                                    sdfsj3i4jijdsf3sd = true;
                                }
                            }
                        }
                        catch (Exception)
                        { ;}
                    }
                }
            }
            catch
            { ;}

            // Load Removed File Info List from XML File.
            try
            {
                // Set before reading, as for the other lists.
                isRemovedListLoaded = true;

                lock (sdfjknjnnji2300943932uxcj3324899)
                {
                    if (sdfasijikj324989fdjijsf3s == null)
                    {
                        return;
                    }
                    System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                    if (removedListFile != null && removedListFile.Exists)
                    {
                        using (System.IO.Stream reader = new System.IO.FileStream(dsfjjkjdsifji93899ioisdfji3d, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        {
                            try
                            {
                                if (reader != null && reader.CanRead)
                                {
                                    if (reader.Length > 0)
                                    {
                                        dfgsko45iokfdglkko9o4fg removedLists = (dfgsko45iokfdglkko9o4fg)sdfasijikj324989fdjijsf3s.Deserialize(reader);
                                        if (removedLists != null)
                                        {
                                            // The loaded list replaces the field outright, so any
                                            // item added before this point is dropped.
                                            sdfajkj324993osoo3s = new List<RemoveFileInfo>(removedLists.AllList);

                                            if (sdfajkj324993osoo3s != null)
                                            {
                                                for (int i = 0; i < sdfajkj324993osoo3s.Count; i++)
                                                {
                                                    // Every loaded item is marked IsReloaded, so the
                                                    // removal tick takes it without the 45-minute wait.
                                                    // Search items also have their ID added once to the
                                                    // ID list for their type on asdfjiskjk3ijsdfs or
                                                    // MyNoteSearcher. An exception part way through,
                                                    // such as from a null MyNoteSearcher, leaves the
                                                    // list loaded but the later items unmarked.
                                                    sdfajkj324993osoo3s[i].IsReloaded = true;

                                                    if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchBook)
                                                    {
                                                        if (!asdfjiskjk3ijsdfs.debddsfe.Contains(sdfajkj324993osoo3s[i].ID))
                                                            asdfjiskjk3ijsdfs.debddsfe.Add(sdfajkj324993osoo3s[i].ID);
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchNoteBook)
                                                    {
                                                        if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(sdfajkj324993osoo3s[i].ID))
                                                            SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedBookIDs.Add(sdfajkj324993osoo3s[i].ID); 
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchSubCat)
                                                    {
                                                        if (!asdfjiskjk3ijsdfs.dsferwer.Contains(sdfajkj324993osoo3s[i].ID))
                                                            asdfjiskjk3ijsdfs.dsferwer.Add(sdfajkj324993osoo3s[i].ID);
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchNoteSubCat)
                                                    {
                                                        if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(sdfajkj324993osoo3s[i].ID))
                                                            SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(sdfajkj324993osoo3s[i].ID); 
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchTopCat)
                                                    {
                                                        if (!asdfjiskjk3ijsdfs.sdfsdferwe.Contains(sdfajkj324993osoo3s[i].ID))
                                                            asdfjiskjk3ijsdfs.sdfsdferwe.Add(sdfajkj324993osoo3s[i].ID);
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchNoteTopCat)
                                                    {
                                                        if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(sdfajkj324993osoo3s[i].ID))
                                                            SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(sdfajkj324993osoo3s[i].ID); 
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchLib)
                                                    {
                                                        if (!asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(sdfajkj324993osoo3s[i].ID))
                                                            asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(sdfajkj324993osoo3s[i].ID);
                                                    }
                                                    else if (sdfajkj324993osoo3s[i].fileType == RemoveFileInfo.RemoveFileType.SearchNoteLib)
                                                    {
                                                        if (!SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedLibIDs.Contains(sdfajkj324993osoo3s[i].ID))
                                                            SyleVia.Controls.SearchControl.MyNoteSearcher.DeletedLibIDs.Add(sdfajkj324993osoo3s[i].ID); 
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // Load Search Engine Task List Info from XML File.
            try
            {
                // Set before reading, as above.
                isDeleteTaskListLoaded = true;

                lock (sdfsdjiikj349sdfjisdkjij3sdf3)
                {
                    if (asdfsamkj3ko2kmvc99893432ss == null)
                    {
                        return;
                    }
                    System.IO.FileInfo deleteTaskFile = new System.IO.FileInfo(sdfjkjk3998fdjikjij342dfds);
                    if (deleteTaskFile != null && deleteTaskFile.Exists)
                    {
                        using (System.IO.Stream reader = new System.IO.FileStream(sdfjkjk3998fdjikjij342dfds, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        {
                            try
                            {
                                if (reader != null && reader.CanRead)
                                {
                                    if (reader.Length > 0)
                                    {
                                        AllSearchEngineDeleteTaskLists deleteTaskLists = (AllSearchEngineDeleteTaskLists)asdfsamkj3ko2kmvc99893432ss.Deserialize(reader);
                                        if (deleteTaskLists != null)
                                        {
                                            asfdujh3u8dusfji3j4dsfs = new List<SearchEngineDeleteTaskInfo>(deleteTaskLists.AllList);

                                            if (asdfjiskjk3ijsdfs != null)
                                            {
                                                for (int i = 0; i < asfdujh3u8dusfji3j4dsfs.Count; i++)
                                                {
                                                    SearchEngineDeleteTaskInfo taskInfo = asfdujh3u8dusfji3j4dsfs[i];
                                                    if (taskInfo != null)
                                                    {
                                                        // Each saved entry becomes an IndexTask added with
                                                        // AddOrGetTask(false, ...), and its IDs are recorded
                                                        // once in the matching ID list on asdfjiskjk3ijsdfs.
                                                        // A DeleteMultiBook entry with no IDs adds no task.
                                                        IndexTask itask = new IndexTask();

                                                        if (taskInfo.taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteBook)
                                                        {
                                                            itask.IndexTaskType = IndexTask.TaskType.DeleteSingleBook;
                                                            itask.TobeDeletedSingleBookID = taskInfo.ID;
                                                            mdsiowoeroriee.AddOrGetTask(false, itask);

                                                            if (taskInfo.ID != null && !asdfjiskjk3ijsdfs.debddsfe.Contains(taskInfo.ID))
                                                                asdfjiskjk3ijsdfs.debddsfe.Add(taskInfo.ID);
                                                        }
                                                        else if (taskInfo.taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteMultiBook)
                                                        {
                                                            itask.IndexTaskType = IndexTask.TaskType.DeleteMultiBooks;

                                                            if (itask.DeleteSearchIDs == null)
                                                            {
                                                                itask.DeleteSearchIDs = new List<string>();
                                                            }
                                                            
                                                            if (taskInfo != null && taskInfo.IDs != null)
                                                            {
                                                                itask.DeleteSearchIDs.AddRange(taskInfo.IDs);
                                                                mdsiowoeroriee.AddOrGetTask(false, itask);

                                                                for (int idIndex = 0; idIndex < taskInfo.IDs.Count; idIndex++)
                                                                {
                                                                    if (!asdfjiskjk3ijsdfs.debddsfe.Contains(taskInfo.IDs[idIndex]))
                                                                        asdfjiskjk3ijsdfs.debddsfe.Add(taskInfo.IDs[idIndex]);
                                                                }
                                                            }
                                                        }
                                                        else if (taskInfo.taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteLib)
                                                        {
                                                            itask.IndexTaskType = IndexTask.TaskType.DeleteByLibID;
                                                            itask.TobeDeletedID = taskInfo.ID;
                                                            mdsiowoeroriee.AddOrGetTask(false, itask);

                                                            if (taskInfo.ID != null && !asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(taskInfo.ID))
                                                                asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(taskInfo.ID);
                                                        }
                                                        else if (taskInfo.taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteTopCat)
                                                        {
                                                            itask.IndexTaskType = IndexTask.TaskType.DeleteByTopCatID;
                                                            itask.TobeDeletedID = taskInfo.ID;
                                                            mdsiowoeroriee.AddOrGetTask(false, itask);

                                                            if (taskInfo.ID != null && !asdfjiskjk3ijsdfs.sdfsdferwe.Contains(taskInfo.ID))
                                                                asdfjiskjk3ijsdfs.sdfsdferwe.Add(taskInfo.ID);
                                                        }
                                                        else if (taskInfo.taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteSubCat)
                                                        {
                                                            itask.IndexTaskType = IndexTask.TaskType.DeleteBySubCatID;
                                                            itask.TobeDeletedID = taskInfo.ID;
                                                            mdsiowoeroriee.AddOrGetTask(false, itask);

                                                            if (taskInfo.ID != null && !asdfjiskjk3ijsdfs.dsferwer.Contains(taskInfo.ID))
                                                                asdfjiskjk3ijsdfs.dsferwer.Add(taskInfo.ID);
                                                        }
                                                    }
                                                }

                                                if (mdsiowoeroriee.IndexTimer != null && !mdsiowoeroriee.IndexTimer.IsEnabled)
                                                {
                                                    mdsiowoeroriee.IndexTimer.IsEnabled = true;
                                                    mdsiowoeroriee.IndexTimer.Start();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // Load Custom Dictionary Path...

            try
            {
                // Pairs with kksk3ijdsij9034893jijfij3242, which writes a header line before the
                // words. The words are appended to whatever sdf3jjijsdfik3s already holds.
                System.IO.FileInfo dictionaryFile = new System.IO.FileInfo(sjdfkjkj3i90dsfi3opodgfkj3);
                if (dictionaryFile != null && dictionaryFile.Exists)
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(sjdfkjkj3i90dsfi3opodgfkj3))
                    {
                        int count = 0;
                        string line;
                        // Skip the header line and collect the remaining words.
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (count != 0)
                            {
                                sdf3jjijsdfik3s.Add(line);
                            }
                            count++;
                        }
                    }
                }
            }
            catch
            { ;}
        }

        /// <summary>
        /// Reload Apllication Settings File when it is deleted..
        /// </summary>
        public static bool sdfsjik329i9sdfkok3sfs()
        {
            // Set first, whichever path follows. ReclaimLibrarySpace checks it and deletes nothing
            // in any session where a restore was attempted.
            sdfdskk3okodsf343dfsdfds = true;

            bool shouldRecreate = false;
            // Path 1 copies the backup over the settings file. It accepts the result only if the
            // lobosoowewe.InfoString count equals both the number of lib*.xml files and the number
            // of lib* folders in the application data folder. Example: three IDs with three files
            // and three folders returns true; with only two folders it falls through.
            System.IO.FileInfo backupFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs + ".backup");

            if (backupFile != null && backupFile.Exists)
            {
                try
                {
                    backupFile.CopyTo(dfsjjsdijfji349993jsfs, true);
                    lock (asdfjiik3j4u89dfuui343sfd)
                    {
                        if (asfdsjiijji34898dfji34dfd != null)
                        {
                            System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
                            if (settingsFile != null && settingsFile.Exists)
                            {
                                using (System.IO.Stream reader = new System.IO.FileStream(dfsjjsdijfji349993jsfs, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                                {
                                    try
                                    {
                                        if (reader != null && reader.CanRead)
                                        {
                                            if (reader.Length > 0)
                                            {
                                                stieidngowe settings = (stieidngowe)asfdsjiijji34898dfji34dfd.Deserialize(reader);
                                                // A read that yields null keeps the previous
                                                // settings object, and the count check below runs on
                                                // that object.
                                                if (settings != null)
                                                {
                                                    jjjsd883jisjf993s = settings;
                                                }

                                                if (jjjsd883jisjf993s.lobosoowewe != null
                                                    && jjjsd883jisjf993s.lobosoowewe.InfoString != null
                                                    && jjjsd883jisjf993s.lobosoowewe.InfoString.Length > 0)
                                                {
                                                    System.IO.DirectoryInfo settingsFolder = new System.IO.DirectoryInfo(asdfsajk3jkjisjdfij3jkjskdfs);
                                                    System.IO.FileInfo[] libFiles = settingsFolder.GetFiles("lib*.xml");
                                                    System.IO.DirectoryInfo[] libFolders = settingsFolder.GetDirectories("lib*");

                                                    if (libFiles.Length == jjjsd883jisjf993s.lobosoowewe.InfoString.Length && libFolders.Length == jjjsd883jisjf993s.lobosoowewe.InfoString.Length)
                                                    {
                                                        return true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    finally
                                    {
                                        if (reader != null)
                                        {
                                            reader.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { ;}
            }

            // Path 2 rebuilds the settings from the lib*.xml files when there is at least one and
            // there are as many lib* folders. IDs are the file names without extension. Names are
            // Strings.Untitled followed by 0, 1, 2 and so on. The first file returned becomes
            // slfoelewlboiid, and GetFiles does not promise any order.
            System.IO.DirectoryInfo appDataFolder = new System.IO.DirectoryInfo(asdfsajk3jkjisjdfij3jkjskdfs);
            System.IO.FileInfo[] libXmlFiles = appDataFolder.GetFiles("lib*.xml");
            System.IO.DirectoryInfo[] libDataFolders = appDataFolder.GetDirectories("lib*");

            if (libXmlFiles.Length > 0 && libXmlFiles.Length == libDataFolders.Length)
            {
                jjjsd883jisjf993s = new stieidngowe();

                string[] libIds = new string[libXmlFiles.Length];
                string[] libNames = new string[libXmlFiles.Length];
                string firstLib = null;

                for (int i = 0; i < libXmlFiles.Length; i++)
                {
                    libIds[i] = System.IO.Path.GetFileNameWithoutExtension(libXmlFiles[i].Name);
                    libNames[i] = Strings.Untitled + i.ToString();

                    if (i == 0)
                    {
                        firstLib = libIds[0];
                    }
                }

                jjjsd883jisjf993s.slfoelewlboiid = firstLib;

                // A member that is null on a new settings object stays null, and its array is not
                // stored.
                if (jjjsd883jisjf993s.lobosoowewe != null)
                {
                    jjjsd883jisjf993s.lobosoowewe.InfoString = libIds;
                }

                if (jjjsd883jisjf993s.lbosnneow != null)
                {
                    jjjsd883jisjf993s.lbosnneow.InfoString = libNames;
                }

                // Called from OnSettingsLoaded, after the settings-loaded flag is set, so
                // SaveSettings writes the rebuild.
                SaveSettings();
                return true;
            }

            // Path 3 runs when the settings file is missing or at most 1000 bytes. Every folder
            // directly under the library location is handed to the left top tab for import. This
            // path always returns false, so OnSettingsLoaded leaves sdfsj3i4jijdsf3sd as it was.
            if (shouldRecreate == false)
            {
                if (!System.IO.File.Exists(dfsjjsdijfji349993jsfs))
                {
                    shouldRecreate = true;
                }
                else
                {
                    System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
                    if (settingsFile != null && settingsFile.Exists && settingsFile.Length <= 1000)
                    {
                        shouldRecreate = true;
                    }
                }

                if (shouldRecreate)
                {
                    // Check whether pdf file exist out there or not
                    System.IO.DirectoryInfo libraryFolder = new System.IO.DirectoryInfo(mcmnjernj3948dfjisjdkjj3s3d);
                    if (libraryFolder != null && libraryFolder.Exists)
                    {
                        System.IO.DirectoryInfo[] libraryFolders = libraryFolder.GetDirectories();
                        List<string> folderPaths = new List<string>();
                        for (int i = 0; i < libraryFolders.Length; i++)
                        {
                            folderPaths.Add(libraryFolders[i].FullName);
                        }

                        if (folderPaths.Count > 0 && Application.Current.MainWindow is mainWindow)
                        {
                            LeftTopTabControl leftTopTab = ((Application.Current.MainWindow as mainWindow).FindName("MyLeftTopTabControl")) as LeftTopTabControl;
                            if (leftTopTab == null)
                            {
                                return false;
                            }
                            leftTopTab.ImportPDFFile(folderPaths, true);
                        }
                    }

                    // Also returns false when no library folder exists or when nothing needs
                    // rebuilding.
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Garbace collection to manage memory. Add queue items to background worker threads.
        /// </summary>
        public static void sdafsoijk34io3o0i909dfgijk34()
        {
            // Starts a compaction pass on the worker unless the license window is open, the main
            // window asks to skip timers, or a pass is still running. After shutdown the worker is
            // null and the call does nothing.
            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            if ((Application.Current.MainWindow is mainWindow) && !(Application.Current.MainWindow as mainWindow).IsSkipTimer && GCBackgroundWorker != null && !GCBackgroundWorker.IsBusy)
            {
                GCBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Set value of memory compaction.
        /// </summary>
        private static void CompactMemory(object sender, DoWorkEventArgs e)
        {
            // Measures the managed heap first. It falls back to the process's paged memory size
            // only when the heap is at most 200,000,000 bytes.
            long managedMemory = GC.GetTotalMemory(false);
            long memorySize = 0;
            bool memHandle = false;

            if (managedMemory > 200000000)
            {
                memorySize = managedMemory;
                memHandle = true;
            }

            if (memHandle == false)
            {
                try
                {
                    var process = System.Diagnostics.Process.GetCurrentProcess();
                    if (process != null)
                    {
                        memorySize = process.PagedMemorySize64;
                        if (memorySize > 200000000)
                        {
                            memHandle = true;
                        }
                    }
                }
                catch { }
            }

            // Lowers the baseline when memory has fallen below it but is still over the threshold,
            // so later growth is measured from the lower value.
            if (memorySize > 200000000 && memorySize < lastCollectedMemory)
            {
                lastCollectedMemory = memorySize;
            }

            // Collects only after growth of more than 20,000,000 bytes since the last collection.
            // Example: from a baseline of 0, 250 MB collects and sets the baseline to 250 MB; 265
            // MB waits; 280 MB collects; a later 230 MB lowers the baseline to 230 MB, and 255 MB
            // then collects.
            if (memHandle && memorySize - lastCollectedMemory > 20000000)
            {
                lastCollectedMemory = memorySize;
                GC.Collect();
                // The large object heap compaction setting applies at the next blocking full
                // collection and then resets itself. So it affects a later pass, not the Collect
                // call just above.
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode
            = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Save English Custom Dictionary path so that it could serve as English wordbreaker in Lucene.Net IndexWriter.
        /// </summary>
        public static void kksk3ijdsij9034893jijfij3242()
        {
            // Rewrites the custom word list from sdf3jjijsdfik3s. The old file is deleted first,
            // so the append-mode writer starts from an empty file; it writes a header line and
            // then one word per line. Any error is ignored and can leave a partial file.
            System.IO.FileInfo dictionaryFile = new System.IO.FileInfo(sjdfkjkj3i90dsfi3opodgfkj3);
            try
            {
                if (dictionaryFile.Exists)
                {
                    dictionaryFile.Delete();
                }

                using (System.IO.StreamWriter w = new System.IO.StreamWriter(dictionaryFile.FullName, true))
                {
                    w.WriteLine("#LID 1033");
                    for (int i = 0; i < sdf3jjijsdfik3s.Count; i++)
                    {
                        w.WriteLine(sdf3jjijsdfik3s[i].ToString());
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Save Stie object after serialization.
        /// </summary>
        private static void SaveAllOnClose()
        {
            // Shutdown save. It writes the settings, then the page-range, book-queue,
            // pending-removal and delete-task lists, then the custom dictionary. It then gives
            // each remaining item its final call, clears those collections, waits for the contents
            // workers and disposes the index writer. Everything sits in one try, so an exception
            // stops every step after it.
            System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
            try
            {
                // If settings were never read, the existing file is neither deleted nor rewritten.
                if (hhhhd883h4udhjjj3 && settingsFile.Exists)
                {
                    settingsFile.Delete();
                }

                if (hhhhd883h4udhjjj3)
                lock (asdfjiik3j4u89dfuui343sfd)
                {
                    using (System.IO.Stream fileStreamM = new System.IO.FileStream(dfsjjsdijfji349993jsfs, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                        try
                        {
                            if (asfdsjiijji34898dfji34dfd != null)
                            {
                                // This write uses UTF-16 through an XmlTextWriter, while
                                // SaveSettings uses the serializer's default. Deserializing from a
                                // stream detects the encoding either way.
                                System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(fileStreamM, Encoding.Unicode);
                                if (writer != null && jjjsd883jisjf993s != null)
                                    asfdsjiijji34898dfji34dfd.Serialize(writer, jjjsd883jisjf993s);
                            }
                        }
                        catch
                        { }
                    }
                }

                // Each list file is deleted and then written only when its list has entries. An
                // empty list therefore leaves no file, and the loaders find nothing pending.
                if (isIndexTaskListLoaded)
                {
                    System.IO.FileInfo taskListFile = new System.IO.FileInfo(cnjkerjj9983jksdjf3dfd);
                    if (taskListFile != null && taskListFile.Exists)
                    {
                        taskListFile.Delete();
                    }

                    lock (sdfjknjnnji2300943932uxcj3324899)
                    {
                        if (sfasjiji3jijsdf99384kjsfds != null && sfasjiji3jijsdf99384kjsfds.Count > 0)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(cnjkerjj9983jksdjf3dfd, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    sfgdkol4ko5kkfdgklkk4dfgd taskLists = new sfgdkol4ko5kkfdgklkk4dfgd();
                                    taskLists.AllList = new List<jdfkodsjo3jkijdskfji3>(sfasjiji3jijsdf99384kjsfds);

                                    if (sdfki3k20klkkfkok3o2kokdsf32 != null
                                        && fileStreamM != null && taskLists != null && taskLists.AllList.Count > 0)
                                        sdfki3k20klkkfkok3o2kokdsf32.Serialize(fileStreamM, taskLists);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }

                if (isImportListLoaded)
                {
                    System.IO.FileInfo importListFile = new System.IO.FileInfo(cvnvjcnj3989dsfjjk3s);
                    if (importListFile != null && importListFile.Exists)
                    {
                        importListFile.Delete();
                    }

                    lock (sdfajsij398989sjkj34jsdf)
                    {
                        if (sdfasjkj34jijdsfji34sdf != null && sdfasjkj34jijdsfji34sdf.Count > 0)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(cvnvjcnj3989dsfjjk3s, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    dfgsdjko459oolkfgdko94d importList = new dfgsdjko459oolkfgdko94d();
                                    importList.AllList = new List<gffdggsfdgds4543fgdfd>(sdfasjkj34jijdsfji34sdf);

                                    if (sdfsiji3jijksdjfk993849sdj != null
                                        && fileStreamM != null && importList != null && importList.AllList.Count > 0)
                                        sdfsiji3jijksdjfk993849sdj.Serialize(fileStreamM, importList);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }

                if (isRemovedListLoaded)
                {
                    System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                    if (removedListFile != null && removedListFile.Exists)
                    {
                        removedListFile.Delete();
                    }

                    lock (sdfjknjnnji2300943932uxcj3324899)
                    {
                        if (sdfajkj324993osoo3s != null && sdfajkj324993osoo3s.Count > 0)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(dsfjjkjdsifji93899ioisdfji3d, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    dfgsko45iokfdglkko9o4fg removedLists = new dfgsko45iokfdglkko9o4fg();
                                    removedLists.AllList = new List<RemoveFileInfo>(sdfajkj324993osoo3s);

                                    if (sdfasijikj324989fdjijsf3s != null
                                        && fileStreamM != null && removedLists != null && removedLists.AllList.Count > 0)
                                        sdfasijikj324989fdjijsf3s.Serialize(fileStreamM, removedLists);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }

                if (isDeleteTaskListLoaded)
                {
                    System.IO.FileInfo deleteTaskFile = new System.IO.FileInfo(sdfjkjk3998fdjikjij342dfds);
                    if (deleteTaskFile != null && deleteTaskFile.Exists)
                    {
                        deleteTaskFile.Delete();
                    }

                    lock (sdfsdjiikj349sdfjisdkjij3sdf3)
                    {
                        if (asfdujh3u8dusfji3j4dsfs != null && asfdujh3u8dusfji3j4dsfs.Count > 0)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(sdfjkjk3998fdjikjij342dfds, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    AllSearchEngineDeleteTaskLists deleteTaskLists = new AllSearchEngineDeleteTaskLists();
                                    deleteTaskLists.AllList = new List<SearchEngineDeleteTaskInfo>(asfdujh3u8dusfji3j4dsfs);

                                    if (asdfsamkj3ko2kmvc99893432ss != null
                                        && fileStreamM != null && deleteTaskLists != null && deleteTaskLists.AllList.Count > 0)
                                        asdfsamkj3ko2kmvc99893432ss.Serialize(fileStreamM, deleteTaskLists);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }

                kksk3ijdsij9034893jijfij3242();                

                // Each item whose own flag is false and whose keys appear in none of the checked
                // key lists receives its method call with true. Filtered items get no call. The
                // collections are cleared afterwards either way.
                for (int i = 0; i < sdfaji3iuisdfj8838sdfse.Count; i++)
                {
                    if (sdfaji3iuisdfj8838sdfse[i] != null && !sdfaji3iuisdfj8838sdfse[i].asdf32fgdsfgfd
                        && !jsdfkjik93984329sfdj3fdsd.Contains(sdfaji3iuisdfj8838sdfse[i].adfs234dfsdfd)
                        && !asnmnjhj388d78fs8384sdf3.Contains(sdfaji3iuisdfj8838sdfse[i].sdfsd32432ffd))
                    {
                        sdfaji3iuisdfj8838sdfse[i].fgdhfg545654867hhgfhfgf(true);
                    }
                }
                for (int i = 0; i < asdfmmn883uijijsfd8834sd.Count; i++)
                {
                    if (asdfmmn883uijijsfd8834sd[i] != null && !asdfmmn883uijijsfd8834sd[i].dfg4354gdfgfd
                        && !sdfjij3i43989sdifs.Contains(asdfmmn883uijijsfd8834sd[i].fdgs4dfgdfg)
                        && !asnmnjhj388d78fs8384sdf3.Contains(asdfmmn883uijijsfd8834sd[i].dfgsddfsgdgfd)
                        && !jsdfkjik93984329sfdj3fdsd.Contains(asdfmmn883uijijsfd8834sd[i].dfgs4354fgdfgdfgfd))
                    {
                        asdfmmn883uijijsfd8834sd[i].dfgdsgdgff(true);
                    }
                }
                for (int i = 0; i < shfj882hjshh120asjkas2.Count; i++)
                {
                    if (shfj882hjshh120asjkas2[i] != null && !shfj882hjshh120asjkas2[i].h45324ewdfsd
                        && !asnmnjhj388d78fs8384sdf3.Contains(shfj882hjshh120asjkas2[i].dsfsfsdf))
                    {
                        shfj882hjshh120asjkas2[i].j45643543fgfdfdg43(true);
                    }
                }
                for (int i = 0; i < sdfbnhjh3j99iuisf343.Count; i++)
                {
                    if (sdfbnhjh3j99iuisf343[i] != null && !sdfbnhjh3j99iuisf343[i].fgfdgdfgfd
                        && !sdfsdjij3i4jjdfs.Contains(sdfbnhjh3j99iuisf343[i].dsf3r3d)
                        && !asnmnjhj388d78fs8384sdf3.Contains(sdfbnhjh3j99iuisf343[i].fgfdgdfgfddf)
                        && !jsdfkjik93984329sfdj3fdsd.Contains(sdfbnhjh3j99iuisf343[i].ghjntytyertre)
                        && !sdfjij3i43989sdifs.Contains(sdfbnhjh3j99iuisf343[i].ghfghfg545))
                    {
                        sdfbnhjh3j99iuisf343[i].mnvjjewnj8328477328774328hdsjjs(true);
                    }
                }
                for (int i = 0; i < sdfmcmjje883478ijufsd3.Count; i++)
                {
                    // Notebooks need dfsd45342fg433 set and IsRemoved false, whereas the other
                    // types need their flag to be false.
                    if (sdfmcmjje883478ijufsd3[i] != null && sdfmcmjje883478ijufsd3[i].dfsd45342fg433 && !sdfmcmjje883478ijufsd3[i].IsRemoved
                        && !sdfsdjij3i4jjdfs.Contains(sdfmcmjje883478ijufsd3[i].sdfsdfdsfd)
                        && !asnmnjhj388d78fs8384sdf3.Contains(sdfmcmjje883478ijufsd3[i].dfer3234dfdsf)
                        && !jsdfkjik93984329sfdj3fdsd.Contains(sdfmcmjje883478ijufsd3[i].dsfsdf34dfdsfds)
                        && !sdfjij3i43989sdifs.Contains(sdfmcmjje883478ijufsd3[i].dfsdf34324dffds))
                    {
                        sdfmcmjje883478ijufsd3[i].fdgdsfg4342gf456435(true);
                    }
                }

                sdfaji3iuisdfj8838sdfse.Clear();
                asdfmmn883uijijsfd8834sd.Clear();
                shfj882hjshh120asjkas2.Clear();
                sdfbnhjh3j99iuisf343.Clear();
                sdfmcmjje883478ijufsd3.Clear();
                // Waits up to 180 seconds for the contents workers before disposing the index
                // writer below.
                if (sdfaji34ijdsfs.Count > 0)
                {
                    safdaji3jijkosdjfkj0934090kolkdkf3xcx();
                }
                // Tests the backing field rather than the property, because reading the property
                // would create an instance.
                if (safdjkj3ikjisdjfii32sd != null && mdsiowoeroriee.MyIndexWriter != null)
                {
                    mdsiowoeroriee.MyIndexWriter.Dispose(false);
                    mdsiowoeroriee.MyIndexWriter = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Wait for all BackgroundWorker to complete their task.
        /// BackgroundWorker used to extract BookToc and Barcode.
        /// </summary>
        public static void safdaji3jijkosdjfkj0934090kolkdkf3xcx()
        {
            // Waits for the contents workers. Each worker gets a completion handler and
            // cancellation support; the latter is needed because CancelAsync throws unless
            // WorkerSupportsCancellation is true. The loop ends after 180 seconds by cancelling
            // all of them, when the completed count reaches the watched count, or when none is
            // busy. The list is cleared on every exit.
            for (int i = 0; i < sdfaji34ijdsfs.Count; i++)
            {
                if (sdfaji34ijdsfs[i] != null)
                {
                    sdfaji34ijdsfs[i].RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnBookWorkerCompleted);
                    sdfaji34ijdsfs[i].WorkerSupportsCancellation = true;
                    // Both counters add up across calls. A worker that had already finished never
                    // raises the new handler, so the IsBusy check is what ends the wait for it.
                    watchedWorkerCount++;
                }
            }
            DateTime start = DateTime.Now;

            while (true)
            {
                TimeSpan elapsed = DateTime.Now - start;
                if (elapsed.TotalSeconds > 180)
                {
                    for (int i = 0; i < sdfaji34ijdsfs.Count; i++)
                    {
                        if (sdfaji34ijdsfs[i] != null)
                        {
                            try
                            {
                                sdfaji34ijdsfs[i].CancelAsync();
                            }
                            catch {;}
                        }
                    }
                    sdfaji34ijdsfs.Clear();
                    return;
                }
                else if (completedWorkerCount == watchedWorkerCount)
                {
                    sdfaji34ijdsfs.Clear();
                    return;
                }
                else
                {
                    bool isAnyBusy = false;
                    for (int j = 0; j < sdfaji34ijdsfs.Count; j++)
                    {
                        if (sdfaji34ijdsfs[j] != null && sdfaji34ijdsfs[j].IsBusy)
                        {
                            isAnyBusy = true;
                            break;
                        }
                    }
                    if (!isAnyBusy)
                    {
                        break;
                    }
                }
            }
            sdfaji34ijdsfs.Clear();
        }

        /// <summary>
        /// Worker completion event for decrementing number of BackgroundWorkers.
        /// </summary>
        private static void OnBookWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Counts completions for the wait loop in safdaji3jijkosdjfkj0934090kolkdkf3xcx.
            completedWorkerCount++;
        }

        /// <summary>
        /// Start reading application settings.
        /// </summary>
        public static void safdsakokk3okoksofd32()
        {
            // Public entry that starts the settings read. A call while the worker is busy, or
            // after shutdown has set it to null, does nothing.
            StartSettingsWorker();
        }

        /// <summary>
        /// Completion count and watched count used by safdaji3jijkosdjfkj0934090kolkdkf3xcx.
        /// </summary>
        private static int completedWorkerCount = 0;
        private static int watchedWorkerCount = 0;

        /// <summary>
        /// Run the background worker that reads application settings.
        /// </summary>
        private static void StartSettingsWorker()
        {
            try
            {
                // RunWorkerAsync throws if the worker is busy. The IsBusy check avoids that, and
                // the catch covers any other failure.
                if (settingsWorker != null && !settingsWorker.IsBusy)
                {
                    settingsWorker.RunWorkerAsync();
                }
            }
            catch {;}
        }

        /// <summary>
        /// Set by sdfsjik329i9sdfkok3sfs. While it is true, ReclaimLibrarySpace returns without
        /// deleting anything.
        /// </summary>
        public static bool sdfdskk3okodsf343dfsdfds = false;
        /// <summary>
        /// Set at the start of shutdown. The index-queue and import-pause ticks return while it is
        /// true.
        /// </summary>
        public static bool sdfs3432dsf34sfsdfsdfd = false;

        /// <summary>
        /// Stop all Index related threads before importing new books by user.
        /// </summary>
        public static void sdafdsji3iuiijsdkofjoikjoi3j2ijsdfs()
        {
            // Full shutdown. Under the index lock and sdfsdkjo34sdfse, it stops the index-queue
            // timer, closes the searcher, cleans up two book lists and runs every pending removal
            // once. It then writes the status file, saves everything, shuts down dispatchers,
            // disposes the note searcher, drops the workers and timers, and finally deletes unused
            // library folders.
            lock (sdfji348u89disfjsfds3sf)
            {
                lock (sdfsdkjo34sdfse)
                {
                    // Set before anything else, so timer ticks that fire later return straight
                    // away.
                    sdfs3432dsf34sfsdfsdfd = true;

                    if (sdfasiji32j4ijisdfji34sfsd != null)
                    {
                        sdfasiji32j4ijisdfji34sfsd.Stop();
                        sdfasiji32j4ijisdfji34sfsd.IsEnabled = false;
                    }

                    if (asdfjiskjk3ijsdfs != null)
                    {
                        asdfjiskjk3ijsdfs.Close();
                    }

                    // Walks backward; matching entries are cleaned up but stay in the list.
                    for (int i = sdfsjhj3489sdiokj3s3d.Count - 1; i >= 0; i--)
                    {
                        if (sdfsjhj3489sdiokj3s3d[i] != null && sdfsjhj3489sdiokj3s3d[i].fdgdf4534 == true)
                        {
                            dfsdfderew bk = sdfsjhj3489sdiokj3s3d[i];
                            if (bk != null)
                                bk.sdfgsdk3oo43odfgm003403jrfd0343534();

                            sdfsjhj3489sdiokj3s3d[i].hasdfjh234huhsdfuhuh2873yhfjhh23432dfsd(true);

                            if (bk != null)
                                bk.mnvjjewnj8328477328774328hdsjjs(true);
                        }
                    }

                    // Walks backward because matching entries are removed.
                    for (int i = asdfahjj34u8389ijks3d.Count - 1; i >= 0; i--)
                    {
                        if (asdfahjj34u8389ijks3d[i] != null && asdfahjj34u8389ijks3d[i].gfhfghfghg != null)
                        {
                            asdfahjj34u8389ijks3d[i].asdfsdajjj32492934892389dsjijsdfis();

                            if (asdfahjj34u8389ijks3d[i] != null)
                                asdfahjj34u8389ijks3d[i].sdfgsdk3oo43odfgm003403jrfd0343534();

                            asdfahjj34u8389ijks3d.RemoveAt(i);
                        }
                    }

                    // Runs inside both locks, so no index tick can take work while removals are
                    // being applied.
                    ProcessRemovedFiles();
                }
            }

            // Writes the status file with the opened flag false and the closed flag true, before
            // anything is saved.
            sdjfkj3ikji0jidsfjkj3i4jijijdf3s(false, true);

            // Save Removed File ID List and Task List to XML
            SaveAllOnClose();
            // Dispose Dispatcher for WPF objects.
            ShutdownDispatchers();

            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null)
            {
                SyleVia.Controls.SearchControl.MyNoteSearcher.Dispose();
                SyleVia.Controls.SearchControl.MyNoteSearcher = null;
            }

            // Setting the workers to null makes sdafsoijk34io3o0i909dfgijk34 and
            // safdsakokk3okoksofd32 do nothing from here on.
            GCBackgroundWorker = null;
            asdfnnmncnj34898sdfu3j438sd3 = null;
            settingsWorker = null;
            indexWorker = null;
            
            // Each timer has its handler removed, is stopped and is set to null.
            if (cjuwerhuu38837jisjf343 != null)
            {
                cjuwerhuu38837jisjf343.Tick -= new EventHandler(OnOpenBooksTimerTick);
                cjuwerhuu38837jisjf343.Stop();
                cjuwerhuu38837jisjf343 = null;
            }

            if (sdfasiji32j4ijisdfji34sfsd != null)
            {
                sdfasiji32j4ijisdfji34sfsd.Tick -= new EventHandler(OnIndexQueueTimerTick);
                sdfasiji32j4ijisdfji34sfsd.Stop();
                sdfasiji32j4ijisdfji34sfsd = null;
            }
            if (saveTimer != null)
            {
                saveTimer.Tick -= new EventHandler(OnSaveTimerTick);
                saveTimer.Stop();
                saveTimer = null;
            }
            if (sdfsij3i4jijdsfi98834983df != null)
            {
                sdfsij3i4jijdsfi98834983df.Tick -= new EventHandler(OnImportPauseTimerTick);
                sdfsij3i4jijdsfi98834983df.Stop();
                sdfsij3i4jijdsfi98834983df = null;
            }

            // Runs last, after the settings save, because its size checks read that file.
            ReclaimLibrarySpace();
        }

        /// <summary>
        /// Reclaim space for Libraries beign deleted.
        /// </summary>
        private static void ReclaimLibrarySpace()
        {
             // Deletes Lib* folders that no library uses, both in the library location and in the
             // application data folder. It returns first if a settings restore was attempted this
             // session, if the settings file is missing, or if the file is at most 1200 bytes.
             // Library IDs come from allLibs.sdfer3wer. Any Lib* folder whose name is not one of
             // those IDs is deleted with all its contents, and a folder that cannot be deleted is
             // skipped.
             if (sdfdskk3okodsf343dfsdfds)
                return;

             if (!System.IO.File.Exists(dfsjjsdijfji349993jsfs))
                 return;

             System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
             if (settingsFile != null && settingsFile.Exists && settingsFile.Length <= 1200)
                 return;

             if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
             {
                 adsdsae21q323 allLibsObject = (Application.Current.MainWindow as mainWindow).allLibs;
                 if (allLibsObject == null)
                 {
                     return;
                 }

                 List<string> Libs = new List<string>();
                 // If sdfer3wer is empty, every Lib* folder becomes a candidate for deletion, and
                 // the size checks above are the only guard.
                 for (int i = 0; i < allLibsObject.sdfer3wer.Count; i++)
                 {
                     if (allLibsObject.sdfer3wer[i].sdf3432gfsdf != null && !Libs.Contains(allLibsObject.sdfer3wer[i].sdf3432gfsdf))
                     {
                         Libs.Add(allLibsObject.sdfer3wer[i].sdf3432gfsdf);
                     }
                 }

                 System.IO.DirectoryInfo libraryFolder = new System.IO.DirectoryInfo(mcmnjernj3948dfjisjdkjj3s3d);
                 if (libraryFolder != null)
                 {
                     System.IO.DirectoryInfo[] libFolders = libraryFolder.GetDirectories("Lib*");

                     if (libFolders != null && libFolders.Length > 0)
                     {
                         for (int i = 0; i < libFolders.Length; i++)
                         {
                             if (libFolders[i].Name != null && !Libs.Contains(libFolders[i].Name))
                             {
                                 try
                                 {
                                     libFolders[i].Delete(true);
                                 }
                                 catch { ;}
                             }
                         }
                     }
                 }

                 System.IO.DirectoryInfo appDataFolder = new System.IO.DirectoryInfo(asdfsajk3jkjisjdfij3jkjskdfs);
                 if (appDataFolder != null)
                 {
                     System.IO.DirectoryInfo[] libFolders = appDataFolder.GetDirectories("Lib*");

                     // If the application data folder has no Lib* folder, the method ends here.
                     if (libFolders != null && libFolders.Length > 0)
                     { ;  }
                     else
                         return;

                     if (libFolders != null && libFolders.Length > 0)
                     {
                         for (int i = 0; i < libFolders.Length; i++)
                         {
                             if (libFolders[i].Name != null && !Libs.Contains(libFolders[i].Name))
                             {
                                 try
                                 {
                                     libFolders[i].Delete(true);
                                 }
                                 catch { ;}
                             }
                         }
                     }
                 }
             }

        }

        /// <summary>
        /// Re-populate Removed File Info List
        /// </summary>
        private static void ProcessRemovedFiles()
        {
            // Applies every pending removal once, at shutdown. Items that fail, and items already
            // flagged IsCatchException, are collected and put back at the end of the list. If none
            // failed, the list file is deleted; SaveAllOnClose later writes the list again if
            // entries remain.
            List<RemoveFileInfo> tmpList = new List<RemoveFileInfo>();

            // Walks backward, since Remove shrinks the list.
            for (int i = (sdfajkj324993osoo3s.Count - 1); i >= 0; i--)
            {
                RemoveFileInfo removeItem = null;

                removeItem = sdfajkj324993osoo3s[i];
                if (removeItem != null)
                {
                    try
                    {
                        // As in the timer, the type checks below restart with a plain if, so this
                        // only holds back File and Directory items.
                        if (removeItem.IsCatchException)
                        {
                            sdfajkj324993osoo3s.Remove(removeItem);
                            if (!tmpList.Contains(removeItem))
                                tmpList.Add(removeItem);
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.File)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(removeItem.filename);
                                if (fileInfo.Exists)
                                {
                                    fileInfo.Delete();
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Directory)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                if (directoryInfo.Exists)
                                {
                                    directoryInfo.Delete(true);
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }

                        if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Book)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(removeItem.filename);
                                if (fileInfo.Exists)
                                {
                                    fileInfo.Delete();
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.Lib)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                if (directoryInfo.Exists)
                                {
                                    directoryInfo.Delete(true);
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.TopCat)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                if (directoryInfo.Exists)
                                {
                                    directoryInfo.Delete(true);
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SubCat)
                        {
                            if (removeItem.filename != null)
                            {
                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(removeItem.filename);
                                if (directoryInfo.Exists)
                                {
                                    directoryInfo.Delete(true);
                                }
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchBook)
                        {
                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                            {
                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteSingleBook);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchSubCat)
                        {
                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                            {
                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteBySubCatID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchTopCat)
                        {
                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                            {
                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteByTopCatID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchLib)
                        {
                            if (asdfjiskjk3ijsdfs != null && removeItem.ID != null)
                            {
                                asdfjiskjk3ijsdfs.erwerweserwe(removeItem.ID, IndexTask.TaskType.DeleteByLibID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteBook)
                        {
                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                            {
                                List<string> DeleteBookIDs = new List<string>();
                                DeleteBookIDs.Add(removeItem.ID);
                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByBookID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteSubCat)
                        {
                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                            {
                                List<string> DeleteBookIDs = new List<string>();
                                DeleteBookIDs.Add(removeItem.ID);
                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteBySubCatID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteTopCat)
                        {
                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                            {
                                List<string> DeleteBookIDs = new List<string>();
                                DeleteBookIDs.Add(removeItem.ID);
                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByTopCatID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                        else if (removeItem.fileType == RemoveFileInfo.RemoveFileType.SearchNoteLib)
                        {
                            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null && removeItem.ID != null)
                            {
                                List<string> DeleteBookIDs = new List<string>();
                                DeleteBookIDs.Add(removeItem.ID);
                                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(DeleteBookIDs, IndexTask.TaskType.DeleteNoteByLibID);
                                sdfajkj324993osoo3s.Remove(removeItem);
                            }
                        }
                    }
                    catch
                    {
                        // An item that failed was not removed, so it is still in the list. Adding
                        // it to tmpList stops the list file from being deleted. Unlike the timer,
                        // this does not flag the item IsCatchException.
                        if (removeItem != null && !tmpList.Contains(removeItem))
                            tmpList.Add(removeItem);
                    }
                }
            }

            if (tmpList.Count > 0)
            {
                for (int i = 0; i < tmpList.Count; i++)
                {
                    if (!sdfajkj324993osoo3s.Contains(tmpList[i]))
                        sdfajkj324993osoo3s.Add(tmpList[i]);
                }
            }
            else
            {
                System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                if (removedListFile != null && removedListFile.Exists)
                {
                    removedListFile.Delete();
                }
            }
        }

        /// <summary>
        /// Stop and dispose all UI display related objects.
        /// </summary>
        private static void ShutdownDispatchers()
        {
            // Shuts down the dispatcher of every element in the two control lists, so they stop
            // processing work. Returns at once if the main window or its controls are missing.
            if (!(Application.Current.MainWindow is mainWindow))
                return;

            fdserwezdsfe allControls = (Application.Current.MainWindow as mainWindow).allControls;
            if (allControls == null)
                return;

            for (int i = 0; i < allControls.dfgdf345435.Count; i++)
            {
                System.Windows.Threading.Dispatcher d = allControls.dfgdf345435[i].Dispatcher;
                if (d != null)
                    d.InvokeShutdown();
            }

            for (int i = 0; i < allControls.sfdsagrtytrytr.Count; i++)
            {
                System.Windows.Threading.Dispatcher d = allControls.sfdsagrtytrytr[i].Dispatcher;
                if (d != null)
                    d.InvokeShutdown();
            }
        }

        /// <summary>
        /// Index-queue timer with a 1.5-second interval. sfdsij34ijijdisfjij3432dfs creates it; it
        /// stops when both queues are empty or while imports pause it.
        /// </summary>
        public static DispatcherTimer sdfasiji32j4ijisdfji34sfsd = null;
        /// <summary>
        /// Import-pause timer with a 0.5-second interval, created by
        /// adfjio34ijikjdsfkjkj34989iu9jidf3.
        /// </summary>
        public static DispatcherTimer sdfsij3i4jijdsfi98834983df = null;
        /// <summary>
        /// Lock taken around queue work by the index tick, the import-pause path and shutdown. The
        /// index tick takes dsafjkji4387d8sfuuih3423dfdfs before this lock. The pause path takes
        /// this lock before sdfij3i4jijkdsfmkjk3j4sdfsd and jjjjds8iu3984u38dsjhfujhj34ud.
        /// </summary>
        public static object sdfji348u89disfjsfds3sf = new object();
        /// <summary>
        /// Lock taken together with sdfji348u89disfjsfds3sf during shutdown, and inside
        /// mdsiowoeroriee.AddOrRemoveTaskLock when imports pause indexing.
        /// </summary>
        public static object sdfsdkjo34sdfse = new object();
        /// <summary>
        /// Outer lock taken only by OnIndexQueueTimerTick.
        /// </summary>
        public static object dsafjkji4387d8sfuuih3423dfdfs = new object();
        /// <summary>
        /// Raised by OnSettingsLoaded once settings are read, with a null sender and null
        /// arguments.
        /// </summary>
        public static event EventHandler bncjhh388djjj34328usf3s;
        /// <summary>
        /// Number of pages in each range when a book is split for indexing.
        /// </summary>
        private static int PagesTobeIndexed = 30;

        /// <summary>
        /// Add task for UI display refreshing.
        /// </summary>
        public static void asdfjjkj348u98usdfiji34dfds()
        {
            // Schedules a delayed settings save. saveTimerElapsed counts seconds, in steps of 2
            // per tick, against saveTimerLimit, which starts at 8. Example: the first call sets
            // the count to 1; ticks at 2, 4, 6 and 8 seconds raise it to 3, 5, 7 and 9; the tick
            // at 10 seconds sees 9 ≥ 8 and saves. Two more calls while the save is pending raise
            // the limit to 10 and push the save to 12 seconds.
            if (saveTimer != null && saveTimer.IsEnabled && saveTimerElapsed > 0)
            {
                // The limit grows only while it is at most 8 above the current count. So a burst
                // of calls can push the save back only a little, never indefinitely.
                if (saveTimerLimit - saveTimerElapsed <= 2 * 4)
                {
                    saveTimerLimit += 1;
                }
                return;
            }
            else if (saveTimer == null || saveTimer.IsEnabled == false || saveTimerElapsed == 0)
            {
                if (saveTimer == null)
                    saveTimer = new DispatcherTimer();

                // The 2-second interval matches the step of 2 that OnSaveTimerTick adds on each
                // tick.
                saveTimer.Interval = TimeSpan.FromSeconds(2);
                saveTimer.Tick += new EventHandler(OnSaveTimerTick);
                saveTimerElapsed = 1;
                saveTimer.Start();
                return;
            }
        }

        /// <summary>
        /// Delay timer and its two counters. OnSaveTimerTick resets all three after each save.
        /// </summary>
        private static DispatcherTimer saveTimer = null;
        private static int saveTimerElapsed = 0;
        private static int saveTimerLimit = 2 * 4;

        /// <summary>
        /// UI display refreshing function.
        /// </summary>
        private static void OnSaveTimerTick(object sender, EventArgs e)
        {
            // A timer that was stopped from outside resets the state without saving.
            if (saveTimer == null || saveTimer.IsEnabled == false)
            {
                if (saveTimer != null)
                    saveTimer.Stop();
                saveTimerElapsed = 0;
                saveTimerLimit = 2 * 4;
                saveTimer = null;
                return;
            }

            // The counters are reset and the field cleared before SaveSettings runs, so a call
            // made during the save starts a fresh cycle.
            if (saveTimerElapsed >= saveTimerLimit)
            {
                saveTimer.Stop();
                saveTimerElapsed = 0;
                saveTimerLimit = 2 * 4;
                saveTimer = null;
                SaveSettings();
                return;
            }

            if (saveTimer.IsEnabled)
            {
                saveTimerElapsed += 2;
            }
        }

        /// <summary>
        /// Save Removed File Info List, Application Settings and Task List to XML.
        /// </summary>
        private static void SaveSettings()
        {
            // Writes the settings and, when they were loaded, the pending-removal and delete-task
            // lists. The page-range and book-queue lists are written only by SaveAllOnClose. Does
            // nothing until settings have been read.
            if (!hhhhd883h4udhjjj3)
                return;

            System.IO.FileInfo settingsFile = new System.IO.FileInfo(dfsjjsdijfji349993jsfs);
            try
            {
                // The file is deleted before it is written. A failure in between leaves no
                // settings file, so the next start is treated as fresh and OnSettingsLoaded tries
                // the backup.
                if (settingsFile.Exists)
                {
                    settingsFile.Delete();
                }
            }
            catch { }

            try
            {
                lock (asdfjiik3j4u89dfuui343sfd)
                {
                    // FileShare.None blocks every other open of the file until the write finishes.
                    using (System.IO.Stream fileStreamM = new System.IO.FileStream(dfsjjsdijfji349993jsfs, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                        try
                        {
                            if (asfdsjiijji34898dfji34dfd != null && fileStreamM != null && jjjsd883jisjf993s != null)
                                asfdsjiijji34898dfji34dfd.Serialize(fileStreamM, jjjsd883jisjf993s);
                        }
                        catch
                        { }
                    }
                }

                if (isRemovedListLoaded)
                {
                    System.IO.FileInfo removedListFile = new System.IO.FileInfo(dsfjjkjdsifji93899ioisdfji3d);
                    if (removedListFile != null && removedListFile.Exists)
                    {
                        removedListFile.Delete();
                    }

                    if (sdfajkj324993osoo3s.Count > 0)
                    {
                        lock (sdfjknjnnji2300943932uxcj3324899)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(dsfjjkjdsifji93899ioisdfji3d, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    // Clearing IsCatchException on every item lets failed items be
                                    // tried again later in this session as well as after a
                                    // restart.
                                    for (int i = 0; i < sdfajkj324993osoo3s.Count; i++)
                                    {
                                        if (sdfajkj324993osoo3s[i] != null)
                                            sdfajkj324993osoo3s[i].IsCatchException = false;
                                    }

                                    dfgsko45iokfdglkko9o4fg removedLists = new dfgsko45iokfdglkko9o4fg();
                                    removedLists.AllList = new List<RemoveFileInfo>(sdfajkj324993osoo3s);

                                    if (sdfasijikj324989fdjijsf3s != null
                                        && fileStreamM != null && removedLists != null && removedLists.AllList.Count > 0)
                                        sdfasijikj324989fdjijsf3s.Serialize(fileStreamM, removedLists);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }

                if (isDeleteTaskListLoaded)
                {
                    System.IO.FileInfo deleteTaskFile = new System.IO.FileInfo(sdfjkjk3998fdjikjij342dfds);
                    if (deleteTaskFile != null && deleteTaskFile.Exists)
                    {
                        deleteTaskFile.Delete();
                    }

                    lock (sdfsdjiikj349sdfjisdkjij3sdf3)
                    {
                        if (asfdujh3u8dusfji3j4dsfs.Count > 0)
                        {
                            using (System.IO.Stream fileStreamM = new System.IO.FileStream(sdfjkjk3998fdjikjij342dfds, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                            {
                                try
                                {
                                    AllSearchEngineDeleteTaskLists deleteTaskLists = new AllSearchEngineDeleteTaskLists();
                                    deleteTaskLists.AllList = new List<SearchEngineDeleteTaskInfo>(asfdujh3u8dusfji3j4dsfs);

                                    if (asdfsamkj3ko2kmvc99893432ss != null
                                        && fileStreamM != null && deleteTaskLists != null && deleteTaskLists.AllList.Count > 0)
                                        asdfsamkj3ko2kmvc99893432ss.Serialize(fileStreamM, deleteTaskLists);
                                }
                                catch
                                { ;}
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public static void sdjfkj3ikji0jidsfjkj3i4jijijdf3s(bool IsFileOPened, bool IsClosed)
        {
            // Replaces the status file with the two flags given. The delete sits outside the try,
            // so an error there reaches the caller; errors while writing are ignored.
            System.IO.FileInfo statusFile = new System.IO.FileInfo(cnkjer998jksjfiji34nsfds);
            if (statusFile.Exists)
            {
                statusFile.Delete();
            }

            try
            {
                ApplicationStatus status = new ApplicationStatus();
                status.IsFileOpened = IsFileOPened;
                status.IsSafelyClosed = IsClosed;

                System.Xml.Serialization.XmlSerializer serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new Type[] { typeof(ApplicationStatus) })[0];

                using (System.IO.Stream fileStreamM = new System.IO.FileStream(cnkjer998jksjfiji34nsfds, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    try
                    {
                        if (serializer != null && fileStreamM != null && status != null)
                            serializer.Serialize(fileStreamM, status);
                    }
                    catch
                    {
                        ;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Add pdf documents to documents EventReaderView, normally used when reading XMLs in "the Library".
        /// </summary>
        public static void sdfsijj3u9843989dsjikj34u99sfd3(dfsdfderew bk)
        {
            // Queues a book for contents reading and range indexing. bk must not be null. Books
            // with fgh5776gf33 set, or with either in-progress flag set, are ignored, as are
            // duplicates by reference or by file name. Queuing sets hjhgfu7yu and fghfdg54645ghfg,
            // which stops later calls from queuing the book again. It also adds a persisted entry
            // unless one with the same file name exists.
            lock (jjjjds8iu3984u38dsjhfujhj34ud)
            {
                if (sdfasjij3i4jijsdikfjij34wsdfd == null)
                {
                    sdfasjij3i4jijsdikfjij34wsdfd = new List<dfsdfderew>();
                }
                if (!bk.fgh5776gf33 && !bk.fghfdg54645ghfg && !bk.hjhgfu7yu && !sdfasjij3i4jijsdikfjij34wsdfd.Contains(bk))
                {
                    bool alreadyQueued = false;
                    for (int i = 0; i < sdfasjij3i4jijsdikfjij34wsdfd.Count; i++)
                    {
                        if (sdfasjij3i4jijsdikfjij34wsdfd[i].dsf3r3d == bk.dsf3r3d)
                        {
                            alreadyQueued = true;
                            break;
                        }
                    }

                    if (!alreadyQueued)
                    {
                        bk.hjhgfu7yu = true;
                        bk.fghfdg54645ghfg = true;
                        sdfasjij3i4jijsdikfjij34wsdfd.Add(bk);

                        if (!queuedBookFileNames.Contains(bk.dsf3r3d))
                        {
                            queuedBookFileNames.Add(bk.dsf3r3d);
                        }

                        gffdggsfdgds4543fgdfd bookInfo = new gffdggsfdgds4543fgdfd();
                        bookInfo.dfgd454fdgfd = bk.dsf3r3d;
                        bookInfo.dfgd45dfgdfgdf = bk.ghfghfg545;
                        bookInfo.dfgdfg454fdgdf = bk.ghjntytyertre;
                        bookInfo.dfg4543fgdfgfd = bk.fgfdgdfgfddf;

                        if (!sdfasjkj34jijdsfji34sdf.Contains(bookInfo))
                        {
                            bool infoFound = false;
                            for (int i = 0; i < sdfasjkj34jijdsfji34sdf.Count; i++)
                            {
                                if (sdfasjkj34jijdsfji34sdf[i].dfgd454fdgfd == bookInfo.dfgd454fdgfd)
                                {
                                    infoFound = true;
                                    break;
                                }
                            }

                            if (!infoFound)
                                sdfasjkj34jijdsfji34sdf.Add(bookInfo);
                        }
                    }
                }
            }
        }

        public static dfsdfderew sdfsajk32j4kjijsdfijij3ijjdfksd(int ct)
        {
            // Takes the book at index ct, or returns null when ct is past the end; ct must not be
            // negative. Every persisted entry with that file name is removed. A book taken but not
            // finished is then restored at the next start only through its saved page ranges.
            lock (jjjjds8iu3984u38dsjhfujhj34ud)
            {
                if (sdfasjij3i4jijsdikfjij34wsdfd.Count > ct)
                {
                    dfsdfderew bk = sdfasjij3i4jijsdikfjij34wsdfd[ct];
                    sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(ct);

                    for (int i = (sdfasjkj34jijdsfji34sdf.Count - 1); i >= 0; i--)
                    {
                        if (sdfasjkj34jijdsfji34sdf[i].dfgd454fdgfd == bk.dsf3r3d)
                        {
                            sdfasjkj34jijdsfji34sdf.RemoveAt(i);
                        }
                    }

                    return bk;
                }
                return null;
            }
        }

        /// <summary>
        /// Add task to read toc and barcode for search engine.
        /// </summary>
        public static void kkkjdsifjij39898898dsfjik3j43dfesd(IndexBookToken bkt)
        {
            // Queues one page range. A range with the same file, start page and end page already
            // waiting is skipped, as is any range whose book has fgh5776gf33 set. A queued range
            // is also recorded once in sfasjiji3jijsdf99384kjsfds, so it survives a restart.
            lock (sdfij3i4jijkdsfmkjk3j4sdfsd)
            {
                if (sdfjj3ijijskdfjikji3j4isfjkj343dfd == null)
                {
                    sdfjj3ijijskdfjikji3j4isfjkj343dfd = new List<IndexBookToken>();
                }
                bool tokenFound = false;
                for (int i = 0; i < sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count; i++)
                {
                    if (sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].indexBook.dsf3r3d == bkt.indexBook.dsf3r3d && sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].startNum == bkt.startNum && sdfjj3ijijskdfjikji3j4isfjkj343dfd[i].endNum == bkt.endNum)
                    {
                        tokenFound = true;
                        break;
                    }
                }
                if (!tokenFound)
                {
                    if (bkt.indexBook != null && bkt.indexBook.fgh5776gf33 == false)
                    {
                        sdfjj3ijijskdfjikji3j4isfjkj343dfd.Add(bkt);

                        jdfkodsjo3jkijdskfji3 ibt = new jdfkodsjo3jkijdskfji3();
                        ibt.dsfsd343dfsdfds = bkt.indexBook.fgfdgdfgfddf;
                        ibt.sdf3432dfds3432 = bkt.indexBook.ghjntytyertre;
                        ibt.sdfs3432ddfsdfsdfdsdsfs = bkt.indexBook.dsf3r3d;
                        ibt.dsfsre43dsfsdfsd = bkt.indexBook.ghfghfg545;
                        ibt.sfdsdfsdfsdfd = bkt.startNum;
                        ibt.dsfsdr345464rgfgdf = bkt.endNum;
                        if (!sfasjiji3jijsdf99384kjsfds.Contains(ibt))
                        {
                            bool taskFound = false;
                            for (int i = 0; i < sfasjiji3jijsdf99384kjsfds.Count; i++)
                            {
                                if (sfasjiji3jijsdf99384kjsfds[i].sdfs3432ddfsdfsdfdsdsfs == ibt.sdfs3432ddfsdfsdfdsdsfs
                                    && sfasjiji3jijsdf99384kjsfds[i].sfdsdfsdfsdfd == ibt.sfdsdfsdfsdfd
                                    && sfasjiji3jijsdf99384kjsfds[i].dsfsdr345464rgfgdf == ibt.dsfsdr345464rgfgdf)
                                {
                                    taskFound = true;
                                    break;
                                }
                            }

                            if (!taskFound)
                                sfasjiji3jijsdf99384kjsfds.Add(ibt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add task to read toc and barcode for search engine - Retrieve queue items.
        /// </summary>
        public static IndexBookToken asdfsjij3i4jijsdfkjiji3j4sfs(int ct)
        {
            // Takes the range at index ct, or returns null. Its persisted record in
            // sfasjiji3jijsdf99384kjsfds is left in place.
            lock (sdfij3i4jijkdsfmkjk3j4sdfsd)
            {
                if (sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > ct)
                {
                    IndexBookToken bkt = sdfjj3ijijskdfjikji3j4isfjkj343dfd[ct];
                    sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(ct);
                    return bkt;
                }
                return null;
            }
        }

        /// <summary>
        /// Schedule books for Indexing - toc and barcodes.
        /// </summary>
        public static void sfdsij34ijijdisfjij3432dfs(ImportFileArg impFileArg)
        {
            // Queues each book whose two in-progress flags are false, then makes sure the
            // index-queue timer is running. The UI calls at the end sit in a try, so a main window
            // of another type only skips them.
            if (impFileArg == null || impFileArg.BookList.Count == 0)
                return;

            if (sdfasjij3i4jijsdikfjij34wsdfd == null)
            {
                sdfasjij3i4jijsdikfjij34wsdfd = new List<dfsdfderew>();
            }

            for (int i = 0; i < impFileArg.BookList.Count; i++)
            {
                if (impFileArg.BookList[i].fghfdg54645ghfg == false && impFileArg.BookList[i].hjhgfu7yu == false)
                {
                    sdfsijj3u9843989dsjikj34u99sfd3(impFileArg.BookList[i]);
                }
            }

            if (sdfasiji32j4ijisdfji34sfsd == null)
            {
                sdfasiji32j4ijisdfji34sfsd = new DispatcherTimer();
                sdfasiji32j4ijisdfji34sfsd.Interval = TimeSpan.FromSeconds(1.5);
                sdfasiji32j4ijisdfji34sfsd.Tick += new EventHandler(OnIndexQueueTimerTick);
                sdfasiji32j4ijisdfji34sfsd.Start();
            }
            else
            {
                if (sdfasiji32j4ijisdfji34sfsd.IsEnabled == false)
                {
                    sdfasiji32j4ijisdfji34sfsd.IsEnabled = true;
                    sdfasiji32j4ijisdfji34sfsd.Start();
                }
            }

            try
            {
                (Application.Current.MainWindow as mainWindow).StopLoadingSigns();

                if ((Application.Current.MainWindow as mainWindow).allControls != null
                    && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }
            }
            catch { }
        }

        /// <summary>
        /// Timer event for reading toc and barcode. Tasks stored in a queue.
        /// </summary>
        private static void OnIndexQueueTimerTick(object sender, EventArgs e)
        {
            // important.
            if (mainWindow.IsImportFileWindowOpen || sdfs3432dsf34sfsdfsdfd || sdfjio3i4jkdsfjs)
            {
                // Returns while the import window is open, during shutdown, or while imports have
                // paused this timer.
                return;
            }

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
                return;

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
            {
                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.dfg435dfgfdfg45f4dfgrf)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null && (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe != null && (Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null && (Application.Current.MainWindow as mainWindow).mySearchControl.IsTimerWorking)
                {
                    return;
                }

                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null && (Application.Current.MainWindow as mainWindow).mySnapShots.IsTimerWorking)
                {
                    return;
                }


            }

            // The locks are taken in this order here. The other paths in this class take
            // sdfji348u89disfjsfds3sf without the outer lock, and none takes the two in reverse
            // order.
            lock (dsafjkji4387d8sfuuih3423dfdfs)
            {
                lock (sdfji348u89disfjsfds3sf)
                {
                    // With nothing queued, the timer stops. sfdsij34ijijdisfjij3432dfs, or the end
                    // of an import pause, starts it again.
                    if (sdfasjij3i4jijsdikfjij34wsdfd.Count == 0 && sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count == 0)
                    {
                        sdfasiji32j4ijisdfji34sfsd.Stop();
                        sdfasiji32j4ijisdfji34sfsd.IsEnabled = false;
                        return;
                    }

                    if (sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                    {
                        long nowTick = DateTime.Now.Ticks;
                        
                        // Work waits until 1.5 seconds have passed since CurrentMouseKeyMoveTick,
                        // then resets that value to now. Example: a value set 1 second ago makes
                        // this tick return, and the next tick, 1.5 seconds later, proceeds. A
                        // negative value skips the wait.
                        if (mainWindow.CurrentMouseKeyMoveTick >= 0)
                        {
                            if (TimeSpan.FromTicks(Math.Abs(nowTick - mainWindow.CurrentMouseKeyMoveTick)).TotalSeconds >= 1.5)
                            {
                                mainWindow.CurrentMouseKeyMoveTick = nowTick;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    
                    // Books come before page ranges, and each tick handles one book or one range.
                    if (sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                    {
                        dfsdfderew book = sdfsajk32j4kjijsdfijij3ijjdfksd(0);
                        // A book that fails these checks has already left the queue and is
                        // dropped. Its in-progress flags stay set, so
                        // sdfsijj3u9843989dsjikj34u99sfd3 will not queue it again.
                        if (book == null || book.kyuhj5efdrkj43234df23 == null || book.jkhjhk54x45342543fdg3nyhj == null || book.jkhjg43543s435u6fhrf == null
                            || book.gfhgf5645654fghgf == null || book.dgf43543fdgfdf || book.fdgfds4536437564gfdfg433)
                        {
                            return;
                        }

                        // A book the library no longer resolves is dropped the same way.
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(book.fgfdgdfgfddf, book.ghjntytyertre, book.ghfghfg545, book.dsf3r3d) == null)
                        {
                            return;
                        }

                        // check toc items 1st
                        if (book.fgh43486bgrd4 == false)
                        {
                            book.afdsaj23498284238usdijij32i42388usdf343();
                        }

                        if (book.fgh5776gf33 == false)
                        {
                            // Splits the pages into ranges of PagesTobeIndexed pages and queues
                            // each new range by its start page. Example with 75 pages: 1-30,
                            // 31-60, then 61-75, after which endNum equals the page count and the
                            // loop stops. With 61 pages the last range is 61-61; with 0 pages
                            // nothing is queued.
                            int startNum = 1, endNum = Math.Min(PagesTobeIndexed, book.dfg435dfg345dfg43);
                            book.dfgt457645dfgd43 = 0;
                            book.dfgdf4534dfg7456bv43534dfg345re += 1;

                            while (startNum <= book.dfg435dfg345dfg43)
                            {
                                if (endNum <= book.dfg435dfg345dfg43)
                                {
                                    // Start pages already recorded in dfgredg43534gfh453634534 are
                                    // skipped, so running this again for the same book queues only
                                    // new ranges.
                                    if (!book.dfgredg43534gfh453634534.Contains(startNum))
                                    {
                                        kkkjdsifjij39898898dsfjik3j43dfesd(
                                            new IndexBookToken()
                                            {
                                                indexBook = book,
                                                startNum = startNum,
                                                endNum = endNum
                                            });

                                        book.dfgredg43534gfh453634534.Add(startNum);
                                    }
                                    if (endNum < book.dfg435dfg345dfg43)
                                    {
                                        startNum += PagesTobeIndexed;
                                        endNum += PagesTobeIndexed;
                                        startNum = Math.Min(startNum, book.dfg435dfg345dfg43);
                                        endNum = Math.Min(endNum, book.dfg435dfg345dfg43);
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                    {
                        // queue of books - search words
                        IndexBookToken indexbk = asdfsjij3i4jijsdfkjiji3j4sfs(0);
                        if (indexbk != null && indexbk.indexBook != null)
                        {
                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(indexbk.indexBook.fgfdgdfgfddf, indexbk.indexBook.ghjntytyertre, indexbk.indexBook.ghfghfg545, indexbk.indexBook.dsf3r3d) == null)
                            {
                                return;
                            }

                            // Passes one range to the searcher per tick.
                            asdfjiskjk3ijsdfs.exxerwesed(indexbk);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Disable running of indexing, reading toc and barcode, before importing new books.
        /// </summary>
        public static void adfjio34ijikjdsfkjkj34989iu9jidf3()
        {
            // Pauses regular indexing for an import. The flag is set first, so ticks return even
            // before the timers stop. The index-queue timer and IndexTimer are then stopped under
            // their locks, and the 0.5-second pause timer is started or re-enabled.
            sdfjio3i4jkdsfjs = true;
            lock (sdfji348u89disfjsfds3sf)
            {
                lock (sdfij3i4jijkdsfmkjk3j4sdfsd)
                {
                    lock (jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        if (sdfasiji32j4ijisdfji34sfsd != null)
                        {
                            sdfasiji32j4ijisdfji34sfsd.Stop();
                            sdfasiji32j4ijisdfji34sfsd.IsEnabled = false;
                        }
                    }
                }
            }

            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
            {
                lock (sdfsdkjo34sdfse)
                {
                    if (mdsiowoeroriee.IndexTimer != null)
                    {
                        mdsiowoeroriee.IndexTimer.Stop();
                        mdsiowoeroriee.IndexTimer.IsEnabled = false;
                    }
                }
            }

            if (sdfsij3i4jijdsfi98834983df == null)
            {
                sdfsij3i4jijdsfi98834983df = new DispatcherTimer();
                sdfsij3i4jijdsfi98834983df.Interval = TimeSpan.FromSeconds(0.5);
                sdfsij3i4jijdsfi98834983df.Tick += new EventHandler(OnImportPauseTimerTick);
                sdfsij3i4jijdsfi98834983df.Start();
                return;
            }
            else
            {
                if (sdfsij3i4jijdsfi98834983df.IsEnabled == false)
                {
                    sdfsij3i4jijdsfi98834983df.IsEnabled = true;
                    sdfsij3i4jijdsfi98834983df.Start();
                }
            }
        }

        /// <summary>
        /// Work through the queues while regular indexing is paused, then resume the timers.
        /// </summary>
        private static void OnImportPauseTimerTick(object sender, EventArgs e)
        {
            // Unlike the index tick, this guard does not test the pause flag; the condition below
            // uses it to decide when to resume.
            if (mainWindow.IsImportFileWindowOpen || sdfs3432dsf34sfsdfsdfd)
            {
                return;
            }

            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            lock (sdfji348u89disfjsfds3sf)
            {
                lock (sdfij3i4jijkdsfmkjk3j4sdfsd)
                {
                    lock (jjjjds8iu3984u38dsjhfujhj34ud)
                    {
                        // Because && binds tighter than ||, this resumes when all three queues are
                        // empty, or when the pause flag has been cleared. Resuming stops this
                        // timer, restarts the index-queue timer and IndexTimer, stops the waiting
                        // sign, reruns the current search if nothing is left, and clears the flag.
                        if (sdfasjij3i4jijsdikfjij34wsdfd.Count == 0 && sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count == 0 && mdsiowoeroriee.TaskList.Count == 0 || sdfjio3i4jkdsfjs == false)
                        {
                            sdfsij3i4jijdsfi98834983df.Stop();
                            sdfsij3i4jijdsfi98834983df.IsEnabled = false;

                            if (sdfasiji32j4ijisdfji34sfsd != null)
                            {
                                sdfasiji32j4ijisdfji34sfsd.IsEnabled = true;
                                sdfasiji32j4ijisdfji34sfsd.Start();
                            }
                            if (mdsiowoeroriee.IndexTimer != null)
                            {
                                mdsiowoeroriee.IndexTimer.IsEnabled = true;
                                mdsiowoeroriee.IndexTimer.Start();
                            }

                            if (Application.Current.MainWindow is mainWindow)
                            {
                                (Application.Current.MainWindow as mainWindow).StopSearchEngineWaitingSign();

                                if (sdfasjij3i4jijsdikfjij34wsdfd.Count == 0 && sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count
                                    == 0 && mdsiowoeroriee.TaskList.Count == 0 && (Application.Current.MainWindow as mainWindow).mySearchControl != null &&
                                    (Application.Current.MainWindow as mainWindow).mySearchControl.MySearchTextBox != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySearchControl.MySearchTextBox.ReSearchIt();
                                }
                            }

                            sdfjio3i4jkdsfjs = false;
                            return;
                        }

                        if (sdfasjij3i4jijsdikfjij34wsdfd.Count > 0 || sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0 || mdsiowoeroriee.TaskList.Count > 0)
                        {
                            // Waits only while CurrentMouseKeyMoveTick is less than half a second
                            // old. This path never updates that value, so it yields only to recent
                            // writes from elsewhere.
                            long nowTick = DateTime.Now.Ticks;

                            if (mainWindow.CurrentMouseKeyMoveTick >= 0)
                            {
                                if (TimeSpan.FromTicks(Math.Abs(nowTick - mainWindow.CurrentMouseKeyMoveTick)).TotalSeconds < 0.5)
                                {
                                    return;
                                }
                            }
                        }

                        // The book cannot be null here, because the count was checked under the
                        // same lock. Ranges are split as in the index tick, but go straight to the
                        // searcher and to sfasjiji3jijsdf99384kjsfds instead of the range queue.
                        if (sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            dfsdfderew book = sdfsajk32j4kjijsdfijij3ijjdfksd(0);
                            if (book.kyuhj5efdrkj43234df23 == null || book.jkhjhk54x45342543fdg3nyhj == null || book.jkhjg43543s435u6fhrf == null
                                || book.gfhgf5645654fghgf == null || book.dgf43543fdgfdf || book.fdgfds4536437564gfdfg433)
                            {
                                return;
                            }

                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(book.fgfdgdfgfddf, book.ghjntytyertre, book.ghfghfg545, book.dsf3r3d) == null)
                            {
                                return;
                            }

                            // check toc items 1st
                            if (book.fgh43486bgrd4 == false)
                            {
                                book.afdsaj23498284238usdijij32i42388usdf343();
                            }

                            if (book.fgh5776gf33 == false)
                            {
                                int startNum = 1, endNum = Math.Min(PagesTobeIndexed, book.dfg435dfg345dfg43);
                                book.dfgt457645dfgd43 = 0;
                                book.dfgdf4534dfg7456bv43534dfg345re += 1;
                                // Unlike the index tick, this path also clears dfg435dfg34fdg34
                                // before splitting.
                                book.dfg435dfg34fdg34.Clear();

                                while (startNum <= book.dfg435dfg345dfg43)
                                {
                                    if (endNum <= book.dfg435dfg345dfg43)
                                    {
                                        if (!book.dfgredg43534gfh453634534.Contains(startNum))
                                        {
                                            IndexBookToken bookToken = new IndexBookToken();
                                            bookToken.indexBook = book;
                                            bookToken.startNum = startNum;
                                            bookToken.endNum = endNum;

                                            jdfkodsjo3jkijdskfji3 ibt = new jdfkodsjo3jkijdskfji3();
                                            ibt.dsfsd343dfsdfds = bookToken.indexBook.fgfdgdfgfddf;
                                            ibt.sdf3432dfds3432 = bookToken.indexBook.ghjntytyertre;
                                            ibt.sdfs3432ddfsdfsdfdsdsfs = bookToken.indexBook.dsf3r3d;
                                            ibt.dsfsre43dsfsdfsd = bookToken.indexBook.ghfghfg545;
                                            ibt.sfdsdfsdfsdfd = bookToken.startNum;
                                            ibt.dsfsdr345464rgfgdf = bookToken.endNum;
                                            if (!sfasjiji3jijsdf99384kjsfds.Contains(ibt))
                                            {
                                                bool taskFound = false;
                                                for (int i = 0; i < sfasjiji3jijsdf99384kjsfds.Count; i++)
                                                {
                                                    if (sfasjiji3jijsdf99384kjsfds[i].sdfs3432ddfsdfsdfdsdsfs == ibt.sdfs3432ddfsdfsdfdsdsfs
                                                        && sfasjiji3jijsdf99384kjsfds[i].sfdsdfsdfsdfd == ibt.sfdsdfsdfsdfd
                                                        && sfasjiji3jijsdf99384kjsfds[i].dsfsdr345464rgfgdf == ibt.dsfsdr345464rgfgdf)
                                                    {
                                                        taskFound = true;
                                                        break;
                                                    }
                                                }

                                                if (!taskFound)
                                                    sfasjiji3jijsdf99384kjsfds.Add(ibt);
                                            }

                                            // Each range is sent to the searcher at once, then its
                                            // start page is recorded so it is not sent again.
                                            asdfjiskjk3ijsdfs.exxerwesed(bookToken);

                                            book.dfgredg43534gfh453634534.Add(startNum);
                                        }
                                        if (endNum < book.dfg435dfg345dfg43)
                                        {
                                            startNum += PagesTobeIndexed;
                                            endNum += PagesTobeIndexed;
                                            startNum = Math.Min(startNum, book.dfg435dfg345dfg43);
                                            endNum = Math.Min(endNum, book.dfg435dfg345dfg43);
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                // queue of books - search words
                                // For VIEW filecheck. Max is 30.
                                for (int d = 0; d < Math.Min(30, sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count); d++)
                                {
                                    IndexBookToken indexbk = asdfsjij3i4jijsdfkjiji3j4sfs(0);
                                    if (indexbk != null && indexbk.indexBook != null)
                                    {
                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && (Application.Current.MainWindow as mainWindow).allLibs.sdf3ri23oosdfo2o(indexbk.indexBook.fgfdgdfgfddf, indexbk.indexBook.ghjntytyertre, indexbk.indexBook.ghfghfg545, indexbk.indexBook.dsf3r3d) == null)
                                        {
                                            // A range the library no longer resolves ends the tick
                                            // at once. Ranges already taken in this tick stay
                                            // handled.
                                            return;
                                        }
                                        asdfjiskjk3ijsdfs.exxerwesed(indexbk);
                                    }

                                    if (indexbk == null)
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (mdsiowoeroriee.TaskList.Count > 0)
                            {
                                // check Search Engine Task List
                                if (asdfjiskjk3ijsdfs.IsWorkingOnTask == true)
                                {
                                    return;
                                }

                                IndexTask indexTask = null;
                                asdfjiskjk3ijsdfs.IsWorkingOnTask = true;

                                indexTask = mdsiowoeroriee.AddOrGetTask(true, null);

                                try
                                {
                                    if (indexTask != null)
                                    {
                                        if (indexTask.IndexTaskType == IndexTask.TaskType.Index)
                                        {
                                            if (indexTask.BookToken != null)
                                            {
                                                asdfjiskjk3ijsdfs.IndexBookPages(indexTask.BookToken);
                                            }
                                        }
                                        else if (indexTask.IndexTaskType == IndexTask.TaskType.DeleteMultiBooks)
                                        {
                                            if (indexTask.DeleteSearchIDs != null)
                                            {
                                                asdfjiskjk3ijsdfs.DeleteBooksFromIndex(indexTask.DeleteSearchIDs);
                                            }
                                        }
                                        else if (indexTask.IndexTaskType == IndexTask.TaskType.DeleteSingleBook)
                                        {
                                            if (indexTask.TobeDeletedSingleBookID != null)
                                            {
                                                asdfjiskjk3ijsdfs.dsferwerweserwe(indexTask.TobeDeletedSingleBookID, indexTask.IndexTaskType);
                                            }
                                        }
                                        else if (indexTask.IndexTaskType == IndexTask.TaskType.DeleteByLibID)
                                        {
                                            if (indexTask.TobeDeletedID != null)
                                            {
                                                asdfjiskjk3ijsdfs.dsferwerweserwe(indexTask.TobeDeletedID, indexTask.IndexTaskType);
                                            }
                                        }
                                        else if (indexTask.IndexTaskType == IndexTask.TaskType.DeleteByTopCatID)
                                        {
                                            if (indexTask.TobeDeletedID != null)
                                            {
                                                asdfjiskjk3ijsdfs.dsferwerweserwe(indexTask.TobeDeletedID, indexTask.IndexTaskType);
                                            }
                                        }
                                        else if (indexTask.IndexTaskType == IndexTask.TaskType.DeleteBySubCatID)
                                        {
                                            if (indexTask.TobeDeletedID != null)
                                            {
                                                asdfjiskjk3ijsdfs.dsferwerweserwe(indexTask.TobeDeletedID, indexTask.IndexTaskType);
                                            }
                                        }
                                    }

                                    asdfjiskjk3ijsdfs.IsWorkingOnTask = false;
                                    return;
                                }
                                catch
                                {
                                    if (indexTask != null)
                                        mdsiowoeroriee.AddOrGetTask(false, indexTask);

                                    asdfjiskjk3ijsdfs.IsWorkingOnTask = false;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create the hidden application data folder.
        /// </summary>
        private static void CreateSettingsFolder()
        {
            // Creates the settings folder as hidden when it does not exist; an existing folder
            // keeps its attributes. Errors are only traced.
            try
            {
                System.IO.DirectoryInfo settingsFolder = new System.IO.DirectoryInfo(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), cvhjdfh99348jijfidsji34sf3));
                if (!settingsFolder.Exists)
                {
                    settingsFolder.Create();
                    settingsFolder.Attributes = System.IO.FileAttributes.Directory | System.IO.FileAttributes.Hidden;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Create the hidden library folder, which holds the imported books.
        /// </summary>
        private static void CreateLibraryFolder()
        {
            // An existing library folder is set hidden on every run. A new folder is created after
            // that check, so it is not hidden until the next start. Errors are only traced.
            try
            {
                System.IO.DirectoryInfo libraryFolder;
                if (mcmnjernj3948dfjisjdkjj3s3d != null)
                    libraryFolder = new System.IO.DirectoryInfo(mcmnjernj3948dfjisjdkjj3s3d);
                else
                    libraryFolder = new System.IO.DirectoryInfo(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                cvhjdfh99348jijfidsji34sf3));
                
                // do not show.     
                if (libraryFolder != null && libraryFolder.Exists)
                {
                    libraryFolder.Attributes = System.IO.FileAttributes.Directory | System.IO.FileAttributes.Hidden;
                }

                if (!libraryFolder.Exists)
                {
                    libraryFolder.Create();
                }

            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
    }
}
