/*
 * Drives a cascading selection through four levels (a library, a top category, a subcategory and a
 * book) and mirrors each choice onto a chain of tab controls. Each data level is loaded on demand
 * before use. The chosen IDs are recorded in instance fields, and a request object is handed to
 * that level's loader method. A timer-driven retry applies pending tab selections until each
 * control can take them, or until ten ticks have passed. Another method gathers numbered controls
 * from the main window and, when a license file is present, removes trailing book controls
 * according to product type and available memory. Plain request and result classes carry data
 * between these steps and background workers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.IO;


using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Interface.Tab;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;
using System.ComponentModel;
using SyleVia.Interface.LeftTopTab;
using System.Windows;
using SyleVia.Interface;
using System.ServiceModel.Channels;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Walks down the hierarchy: it finds the library whose dsfsfsdf equals libID, then inside
        /// it the top category, then the subcategory, then the book. At each level it loads the
        /// data object if its loaded flag is false, moves the matching tab control's selection,
        /// calls that level's loader and records the chosen ID. A null ID at any level clears the
        /// deeper recorded IDs and calls dfsgwdsf45324234(null). A final block then re-applies the
        /// selections to the controls held at that moment.
        /// </summary>
        public void dfsdfrwerwe(string libID, string topCatID, string subCatID, string bookID, int pageNum)
        {
            // Without a main window of type mainWindow the method returns silently, leaving every
            // recorded ID as it was.
            if (Application.Current == null || Application.Current.MainWindow == null || !(Application.Current.MainWindow is mainWindow))
                return;
            if ((Application.Current.MainWindow as mainWindow).allLibs == null)
                return;

            // Both locals come from the same allLibs object: one is used to record the chosen
            // library, the other is the list that is searched.
            adsdsae21q323 allLibraries = (Application.Current.MainWindow as mainWindow).allLibs;
            List<drfreew> Libs = (Application.Current.MainWindow as mainWindow).allLibs.sdfer3wer;

            // With no libraries, all four recorded IDs are cleared and the method returns before
            // any control or loader is touched.
            if (Libs == null || Libs.Count == 0)
            {
                xfsdfbngrteer = null;
                sada5643543 = null;
                dsfds86745vbcvcx = null;
                fgdf8567546 = null;
                return;
            }

            // If the named control is missing, the method returns here without clearing anything.
            LeftTopTabControl MyLeftTopTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
            if (MyLeftTopTabControl == null)
                return;
            if (libID != null)
            {
                // This is a linear search, and the break at the end of the match block means only
                // the first library with this ID is used. If nothing matches, no ID is recorded,
                // and the method falls through to the final re-selection passes.
                for (int i = 0; i < Libs.Count; i++)
                {
                    if (Libs[i].dsfsfsdf == libID)
                    {
                        // Lazy load: kjfgh34fgdhhgf runs only while sdfsdfsd is false, so that
                        // sdf34e23fds is filled before it is counted and searched below.
                        if (!Libs[i].sdfsdfsd)
                            Libs[i].kjfgh34fgdhhgf();

                        // WorkingOnData is true only while SelectedIndex is changed. If no item's
                        // Tag matches libID, the index stays unchanged.
                        MyLeftTopTabControl.WorkingOnData = true;
                        for (int j = 0; j < MyLeftTopTabControl.Items.Count; j++)
                        {
                            if ((MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag != null && (MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag.ToString() == libID)
                            {
                                MyLeftTopTabControl.SelectedIndex = j;
                                break;
                            }
                        }
                        MyLeftTopTabControl.WorkingOnData = false;

                        // The loader request names this single library as the one to load, and
                        // uses libID as both the selected library and the selected left tab
                        // control. It also passes topCatID with IsSelectTopCat set.
                        List<string> ToBeLoadedLeftTabControlIDs = new List<string>();
                        ToBeLoadedLeftTabControlIDs.Add( Libs[i].dsfsfsdf);
                        dsfs3423432sdfsad23423 inputData = new dsfs3423432sdfsad23423();
                        inputData.ToBeLoadedLeftTabControlIDs = ToBeLoadedLeftTabControlIDs;
                        inputData.SelectedLibID = libID;
                        inputData.SelectedLeftTabControlID = libID;
                        inputData.SelectedTopCatID = topCatID;
                        inputData.IsSelectTopCat = true;
                        dsfsdfrweewrwe( inputData);

                        // This is recorded before the checks below. The guard at the left tab
                        // control compares this field with libID, so this assignment is what lets
                        // that guard pass.
                        xfsdfbngrteer = libID;

                        // The chosen ID is stored on the library collection before dsfaszxcv232dsd
                        // is called on it.
                        allLibraries.sdfsdf32343232sdf32 = libID;
                        allLibraries.dsfaszxcv232dsd();

                        // A library with no top categories clears the deeper IDs and returns. That
                        // return also skips the final re-selection passes at the end of the
                        // method.
                        if (Libs[i].sdf34e23fds.Count == 0)
                        {
                            fgdf8567546 = null;
                            sada5643543 = null;
                            dsfds86745vbcvcx = null;

                            return;
                        }

                        // A null topCatID takes the else branch further down: the deeper IDs are
                        // cleared and the book loader gets null.
                        if (topCatID != null)
                        {
                            for (int j = 0; j < Libs[i].sdf34e23fds.Count; j++)
                            {
                                if (Libs[i].sdf34e23fds[j].adfs234dfsdfd == topCatID)
                                {

                                    // The category's contents are loaded on demand, so
                                    // dfgdf43dfg433 is filled before it is counted below.
                                    if (!Libs[i].sdf34e23fds[j].hb4523dsdfds)
                                        Libs[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                    // The left tab control is changed only if it is a
                                    // LeftTabControl that is loaded, is not busy with data or
                                    // background UI, and has a Tag equal to libID. Otherwise it is
                                    // left alone here, and the final pass checks the same
                                    // conditions again.
                                    if (xfsdfbngrteer == libID && dfd967856dfg is SyleVia.Tab.Left.LeftTabControl && (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Tag != null && (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).IsLoaded && !(dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).IsWorkingOnData && !(dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).IsWorkingOnBackgroundUI && (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Tag.ToString() == libID)
                                    {
                                        (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).IsWorkingOnData = true;
                                        // IsWorkingOnData is held true while items are scanned for
                                        // a Tag equal to topCatID. When nothing matches, the
                                        // selection is left unchanged.
                                        for (int k = 0; k < (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Items.Count; k++)
                                        {
                                            if ((dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Items[k] is LeftTabItem && ((dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Items[k] as LeftTabItem).Tag != null && ((dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).Items[k] as LeftTabItem).Tag.ToString() == topCatID)
                                            {
                                                (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).SelectedIndex = k;
                                                break;
                                            }
                                        }
                                        (dfd967856dfg as SyleVia.Tab.Left.LeftTabControl).IsWorkingOnData = false;
                                    }

                                    // The custom-tab loader receives a single path of [library ID,
                                    // top category ID]. For example, library "L" and category "T"
                                    // give the single entry {"L","T"}.
                                    List<string[]> ToBeLoadedCustomTabControlIDs = new List<string[]>();
                                    string[] ids = new string[2];
                                    ids[0] = Libs[i].dsfsfsdf;
                                    ids[1] = Libs[i].sdf34e23fds[j].adfs234dfsdfd;
                                    ToBeLoadedCustomTabControlIDs.Add(ids);

                                    LoadCustomTabControlInputData inputData1 = new LoadCustomTabControlInputData();
                                    inputData1.ToBeLoadedCustomTabControlIDs = ToBeLoadedCustomTabControlIDs;
                                    inputData1.SelectedCustomTabControlID = topCatID;
                                    inputData1.SelectedSubCatID = subCatID;
                                    inputData1.IsSelectSubCat = true;
                                    sdfsdfsdfsdf( inputData1);

                                    // The custom tab guard further down compares this recorded
                                    // value with topCatID.
                                    sada5643543 = topCatID;

                                    // The selected category is stored on the library object before
                                    // rte4rtertre runs.
                                    Libs[i].y4543dsfs3432dfd = topCatID;
                                    Libs[i].rte4rtertre();

                                    // If the category has no subcategories, the subcategory and
                                    // book IDs are cleared and the method returns. Unlike the
                                    // null-ID branches, this return does not call
                                    // dfsgwdsf45324234(null), and it skips the final passes.
                                    if (Libs[i].sdf34e23fds[j].dfgdf43dfg433.Count == 0)
                                    {
                                        fgdf8567546 = null;
                                        dsfds86745vbcvcx = null;

                                        return;
                                    }

                                    // A null subCatID falls to the else branch, which clears the
                                    // subcategory and book IDs and calls the book loader with
                                    // null.
                                    if (subCatID != null)
                                    {
                                        for (int u = 0; u < Libs[i].sdf34e23fds[j].dfgdf43dfg433.Count; u++)
                                        {
                                            if (Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdgs4dfgdfg == subCatID)
                                            {

                                                // Lazy load of the subcategory, so its book list
                                                // sdf34dsfsd is filled before it is searched below.
                                                if (!Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].dfgsdgdfgf)
                                                    Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].dfgshgddfgd();

                                                // The subcategory choice is stored on the category
                                                // object before fhfg546hggfh5654gfg runs.
                                                Libs[i].sdf34e23fds[j].adf4ygfgh54fg = subCatID;
                                                Libs[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                // This uses the same readiness guard as the left
                                                // control. The control must be a CustomTabControl,
                                                // topCatID must just have been recorded, and the
                                                // control must be loaded, idle and tagged with
                                                // topCatID.
                                                if (saddasdweqwewqeqwe is SyleVia.Interface.Tab.CustomTabControl && sada5643543 == topCatID && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Tag != null && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Tag.ToString() == topCatID && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsLoaded && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnBackgroundUI)
                                                {
                                                    (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData = true;
                                                    for (int kl = 0; kl < (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items.Count; kl++)
                                                    {
                                                        if ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[kl] is CustomTabItem && ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[kl] as CustomTabItem).Tag != null && ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[kl] as CustomTabItem).Tag.ToString() == subCatID)
                                                        {
                                                            (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).SelectedIndex = kl;
                                                            break;
                                                        }
                                                    }
                                                    (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData = false;
                                                }

                                                // The right-tab request carries the three-part path
                                                // [library, top category, subcategory] and bookID,
                                                // which may be null, with IsSelectBook set.
                                                LoadRightTabControlInputData inputData2 = new LoadRightTabControlInputData();
                                                inputData2.SelectedTopCatID = Libs[i].sdf34e23fds[j].adfs234dfsdfd;
                                                inputData2.SelectedSubCatID = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdgs4dfgdfg;
                                                inputData2.SelectedBookID = bookID;
                                                List<string[]> ToBeLoadedRightTabControlIDs = new List<string[]>();
                                                string[] ids2 = new string[3];
                                                ids2[0] = Libs[i].dsfsfsdf;
                                                ids2[1] = Libs[i].sdf34e23fds[j].adfs234dfsdfd;
                                                ids2[2] = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdgs4dfgdfg;
                                                ToBeLoadedRightTabControlIDs.Add(ids2);
                                                inputData2.ToBeLoadedRightTabControlIDs = ToBeLoadedRightTabControlIDs;
                                                inputData2.SelectedRightTabControlID = subCatID;
                                                inputData2.IsSelectBook = true;
                                                sdfdsfwqu65464dfg( inputData2);

                                                // The right tab guards compare this recorded value
                                                // with subCatID.
                                                dsfds86745vbcvcx = subCatID;

                                                // Books are matched on dsf3r3d. If bookID is null or
                                                // not present, the loop ends without loading a book,
                                                // and the null check below decides what is cleared.
                                                for (int k = 0; k < Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd.Count; k++)
                                                {
                                                    if (Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dsf3r3d == bookID)
                                                    {
                                                        // The selected book ID is stored on the subcategory
                                                        // before the book itself is loaded.
                                                        Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdsg435hjghf56fgf = bookID;
                                                        
                                                        // The book is loaded on demand before pageNum is
                                                        // written to it. The value written is then read back
                                                        // into the request as TobePreLoadPageNum.
                                                        if(!Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dfgdffdlgfdpp32mrbvcomo4er)
                                                            Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].fgddgmopo45io300dfgbvcvji9045i34();
                                                        Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dfg43dfg4534dfg = pageNum;

                                                        // IsGoingToLoadBook is false only while
                                                        // SelectedIndex is changed, and is set back to true
                                                        // afterwards.
                                                        if (dsfssdf34r23423 is SyleVia.Tab.Right.RightTabControl && dsfds86745vbcvcx == subCatID && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Tag != null && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Tag.ToString() == subCatID && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsLoaded && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnData && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnBackgroundUI)
                                                        {
                                                            (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsGoingToLoadBook = false;

                                                            for (int kl = 0; kl < (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items.Count; kl++)
                                                            {
                                                                if ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] is RightTabItem && ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] as RightTabItem).Tag != null && ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] as RightTabItem).Tag.ToString() == bookID)
                                                                {
                                                                    (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).SelectedIndex = kl;
                                                                    break;
                                                                }

                                                            }
                                                            (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsGoingToLoadBook = true;
                                                        }

                                                        Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].dfgdsfg454fdg454();
                                                        Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                                        // The book request preloads exactly one book
                                                        // (IsPreLoadingOne true, IsKeying false). It uses
                                                        // the page just stored on the book and a four-part
                                                        // path [library, top category, subcategory, book].
                                                        LoadBookControlInputData inputData3 = new LoadBookControlInputData();
                                                        inputData3.IsPreLoadingOne = true;
                                                        inputData3.IsKeying = false;
                                                        inputData3.SelectedBookID = bookID;
                                                        inputData3.SelectedSubCatID = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdgs4dfgdfg;
                                                        inputData3.SelectedTopCatID = Libs[i].sdf34e23fds[j].adfs234dfsdfd;
                                                        inputData3.WorkingLibID = Libs[i].dsfsfsdf;
                                                        inputData3.TobePreLoadPageNum = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dfg43dfg4534dfg;
                                                        List<string[]> ToBeLoadedBookControlIDs = new List<string[]>();
                                                        string[] ids3 = new string[4];
                                                        ids3[0] = Libs[i].dsfsfsdf;
                                                        ids3[1] = Libs[i].sdf34e23fds[j].adfs234dfsdfd;
                                                        ids3[2] = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].fdgs4dfgdfg;
                                                        ids3[3] = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dsf3r3d;
                                                        if(!ToBeLoadedBookControlIDs.Contains(ids3))
                                                            ToBeLoadedBookControlIDs.Add(ids3);
                                                        inputData3.ToBeLoadedBookControlIDs = ToBeLoadedBookControlIDs;
                                                        dfsgwdsf45324234( inputData3);

                                                        // The recorded book ID is taken from the matched
                                                        // book object, which equals bookID at this point.
                                                        fgdf8567546 = Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdf34dsfsd[k].dsf3r3d;

                                                        // If dsfwsdrfr3432, its ew4r324dsfsd or that
                                                        // object's gfhgf5645654fghgf is null, the call below
                                                        // is skipped. The book loop ends either way.
                                                        if (dsfwsdrfr3432 == null || dsfwsdrfr3432.ew4r324dsfsd == null || dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf == null)
                                                            break;

                                                        // The page passed here is the one held by
                                                        // dsfwsdrfr3432.ew4r324dsfsd, not the pageNum
                                                        // argument.
                                                        dsfwsdrfr3432.upsdkoeorweosdjmsieg(dsfwsdrfr3432.ew4r324dsfsd.dfg43dfg4534dfg, false, true);

                                                        break;
                                                    }
                                                }
                                                // Only a null bookID clears the book controls and
                                                // the recorded book ID. A non-null bookID that
                                                // matched no book leaves the previous recorded ID in
                                                // place.
                                                if (bookID == null)
                                                {
                                                    dfsgwdsf45324234(null);
                                                    fgdf8567546 = null;
                                                }
                                                // If sdfsdf34dsfds is empty, the method returns and
                                                // skips the final re-selection passes. Otherwise the
                                                // break lets the method continue to them.
                                                if (Libs[i].sdf34e23fds[j].dfgdf43dfg433[u].sdfsdf34dsfds.Count == 0)
                                                {
                                                    return;
                                                }

                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when subCatID is null: the subcategory and book
                                        // IDs are cleared and the book loader gets null.
                                        dsfds86745vbcvcx = null;
                                        fgdf8567546 = null;
                                        dfsgwdsf45324234(null);
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Reached when topCatID is null: every ID below the library is
                            // cleared.
                            sada5643543 = null;
                            dsfds86745vbcvcx = null;
                            fgdf8567546 = null;
                            dfsgwdsf45324234(null);
                        }
                        break;
                    }
                }
            }
            else
            {
                // When libID is null, all four recorded IDs are cleared and the book loader gets
                // null. The final passes still run, but no item can match a null ID, because a
                // null Tag is excluded.
                xfsdfbngrteer = null;
                sada5643543 = null;
                dsfds86745vbcvcx = null;
                fgdf8567546 = null;
                dfsgwdsf45324234(null);
            }

            // These passes run after a full descent, after a null ID at any level, or when no
            // library matched. Each one re-applies a selection only if the control held at this
            // moment passes its readiness guard and the recorded ID equals the argument. For
            // example, the custom pass runs only while sada5643543 equals topCatID.
            MyLeftTopTabControl.WorkingOnData = true;
            for (int j = 0; j < MyLeftTopTabControl.Items.Count; j++)
            {
                if ((MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag != null && (MyLeftTopTabControl.Items[j] as LeftTopTabItem).Tag.ToString() == libID)
                {
                    MyLeftTopTabControl.SelectedIndex = j;
                    break;
                }
            }
            MyLeftTopTabControl.WorkingOnData = false;

            if (dfd967856dfg is LeftTabControl && xfsdfbngrteer == libID && (dfd967856dfg as LeftTabControl).Tag != null && (dfd967856dfg as LeftTabControl).Tag.ToString() == libID && (dfd967856dfg as LeftTabControl).IsLoaded && !(dfd967856dfg as LeftTabControl).IsWorkingOnData && !(dfd967856dfg as LeftTabControl).IsWorkingOnBackgroundUI)
            {
                (dfd967856dfg as LeftTabControl).IsWorkingOnData = true;
                for (int k = 0; k < (dfd967856dfg as LeftTabControl).Items.Count; k++)
                {
                    if ((dfd967856dfg as LeftTabControl).Items[k] is LeftTabItem && ((dfd967856dfg as LeftTabControl).Items[k] as LeftTabItem).Tag != null && ((dfd967856dfg as LeftTabControl).Items[k] as LeftTabItem).Tag.ToString() == topCatID)
                    {
                        (dfd967856dfg as LeftTabControl).SelectedIndex = k;
                        break;
                    }
                }
                (dfd967856dfg as LeftTabControl).IsWorkingOnData = false;
            }

            if (saddasdweqwewqeqwe is SyleVia.Interface.Tab.CustomTabControl && sada5643543 == topCatID && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Tag != null && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Tag.ToString() == topCatID && (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsLoaded && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnBackgroundUI)
            {
                (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData = true;
                for (int k = 0; k < (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items.Count; k++)
                {
                    if ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[k] is CustomTabItem && ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[k] as CustomTabItem).Tag != null && ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[k] as CustomTabItem).Tag.ToString() == subCatID)
                    {
                        (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).SelectedIndex = k;
                        break;
                    }
                }
                (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData = false;
            }

            // The same IsGoingToLoadBook bracketing as inside the descent is applied while the
            // right control's selection is set to bookID.
            if (dsfssdf34r23423 is SyleVia.Tab.Right.RightTabControl && dsfds86745vbcvcx == subCatID && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Tag != null && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Tag.ToString() == subCatID && (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsLoaded && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnData && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnBackgroundUI)
            {
                (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsGoingToLoadBook = false;
                for (int kl = 0; kl < (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items.Count; kl++)
                {
                    if ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] is RightTabItem && ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] as RightTabItem).Tag != null && ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[kl] as RightTabItem).Tag.ToString() == bookID)
                    {
                        (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).SelectedIndex = kl;
                        break;
                    }
                }
                (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsGoingToLoadBook = true;
            }
        }

        /// <summary>
        /// Each tick first tries to apply the pending selections and only then checks whether to
        /// stop. The 11th tick therefore still makes an attempt: EntryCounter becomes 11, which is
        /// greater than 10, and then the timer stops and all pending IDs are discarded. The timer
        /// also stops as soon as no ID is pending.
        /// </summary>
        private void UpDateLeftCustomRightTabSelectedItemsTimer_Tick(object sender, EventArgs e)
        {
            EntryCounter++;
            UpdateLeftCustomRightTabSelectedItems();

            if (EntryCounter > 10 || (dsfsdf3423dfdg == null && dfsdf3224gj566453 == null && dfsdfsdf3e3 == null && sdfsdf34234vf == null))
            {
                UpDateLeftCustomRightTabSelectedItemsTimer.Stop();
                UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = false;
                EntryCounter = 0;
                dsfsdf3423dfdg = null;
                dfsdf3224gj566453 = null;
                dfsdfsdf3e3 = null;
                sdfsdf34234vf = null;
                return;
            }
        }

        /// <summary>
        /// Applies up to four pending IDs, one for each control level. Each pending field is
        /// cleared only when a matching Tag is found, so unmatched IDs stay pending for the next
        /// timer tick. A level counts as done when nothing was pending or its ID was applied. When
        /// all four are done, the timer is stopped and reset.
        /// </summary>
        public void UpdateLeftCustomRightTabSelectedItems()
        {
            bool lefttopempry = true;
            if (dsfsdf3423dfdg != null)
            {
                lefttopempry = false;
                // The top control is taken from the mainWindow property rather than by name, and a
                // selection is attempted only once it IsLoaded.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                {
                    LeftTopTabControl MyLeftTopTabControl = (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl;
                    if (MyLeftTopTabControl.IsLoaded)
                    {
                        for (int k = 0; k < MyLeftTopTabControl.Items.Count; k++)
                        {
                            if ((MyLeftTopTabControl.Items[k] as LeftTopTabItem).Tag != null && (MyLeftTopTabControl.Items[k] as LeftTopTabItem).Tag.ToString() == dsfsdf3423dfdg)
                            {
                                MyLeftTopTabControl.SelectedIndex = k;
                                dsfsdf3423dfdg = null;
                                lefttopempry = true;
                                break;
                            }
                        }
                    }
                }
            }

            bool lefttabempty = true;
            if (dfsdf3224gj566453 != null)
            {
                lefttabempty = false;

                // The left, custom and right controls require only that they are not busy with
                // data or background UI. Unlike the top control, they are not checked for
                // IsLoaded.
                if (dfd967856dfg is LeftTabControl && !(dfd967856dfg as LeftTabControl).IsWorkingOnBackgroundUI && !(dfd967856dfg as LeftTabControl).IsWorkingOnData)
                {
                    for (int k = 0; k < (dfd967856dfg as LeftTabControl).Items.Count; k++)
                    {
                        if (((dfd967856dfg as LeftTabControl).Items[k] as LeftTabItem).Tag != null && ((dfd967856dfg as LeftTabControl).Items[k] as LeftTabItem).Tag.ToString() == dfsdf3224gj566453)
                        {
                            (dfd967856dfg as LeftTabControl).SelectedIndex = k;
                            dfsdf3224gj566453 = null;
                            lefttabempty = true;
                            break;
                        }
                    }
                }
            }

            bool customtabempty = true;
            if (dfsdfsdf3e3 != null)
            {
                customtabempty = false;

                if (saddasdweqwewqeqwe is SyleVia.Interface.Tab.CustomTabControl && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnBackgroundUI && !(saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).IsWorkingOnData)
                {
                    for (int k = 0; k < (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items.Count; k++)
                    {
                        if (((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[k] as CustomTabItem).Tag != null && ((saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).Items[k] as CustomTabItem).Tag.ToString() == dfsdfsdf3e3)
                        {
                            (saddasdweqwewqeqwe as SyleVia.Interface.Tab.CustomTabControl).SelectedIndex = k;
                            dfsdfsdf3e3 = null;
                            customtabempty = true;
                            break;
                        }
                    }

                }
            }

            bool righttabempty = true;
            if (sdfsdf34234vf != null)
            {
                righttabempty = false;

                if (dsfssdf34r23423 is SyleVia.Tab.Right.RightTabControl && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnBackgroundUI && !(dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).IsWorkingOnData)
                {
                    for (int k = 0; k < (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items.Count; k++)
                    {
                        if (((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[k] as RightTabItem).Tag != null && ((dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).Items[k] as RightTabItem).Tag.ToString() == sdfsdf34234vf)
                        {
                            (dsfssdf34r23423 as SyleVia.Tab.Right.RightTabControl).SelectedIndex = k;
                            sdfsdf34234vf = null;
                            righttabempty = true;
                            break;
                        }
                    }
                }
            }
            // The null check lets this method be called directly when the timer does not exist.
            // Stopping the timer here also resets EntryCounter.
            if (UpDateLeftCustomRightTabSelectedItemsTimer != null && lefttopempry && lefttabempty && customtabempty && righttabempty)
            {
                UpDateLeftCustomRightTabSelectedItemsTimer.Stop();
                UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = false;
                EntryCounter = 0;
                dsfsdf3423dfdg = null;
                dfsdf3224gj566453 = null;
                dfsdfsdf3e3 = null;
                sdfsdf34234vf = null;
                return;
            }
        }

        /// <summary>
        /// Collects controls named with a numeric suffix from 1 up to a limit, such as
        /// "MyCustomTabControl1", into four lists. Missing names are skipped and controls already
        /// in a list are not added again. It then reads the license file and may trim the book
        /// control list.
        /// </summary>
        public void erewrwerwerwe()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // The method returns early once every list already holds its full count. After
            // trimming, the book list is shorter than defd242342342, so this check does not stop
            // later calls.
            if (dfgdf345435.Count == sdasd2343fgsdf && sfdsagrtytrytr.Count == sdasd2343fgsdf && sfsf3werwerew.Count == sdasd2343fgsdf && sfsdrfsdfrerewr.Count == defd242342342)
                return;

            CustomTabControl MyCustomTabControl = null;
            RightTabControl MyRightTabControl = null;
            LeftTabControl MyLeftTabControl = null;
            BookControl MyBookControl = null;

            // The custom, right and left lists share one limit, and the book controls use their
            // own limit in the next loop.
            for (int l = 1; l <= sdasd2343fgsdf; l++)
            {
                MyCustomTabControl = Application.Current.MainWindow.FindName("MyCustomTabControl" + l.ToString()) as CustomTabControl;
                if (MyCustomTabControl != null && !dfgdf345435.Contains(MyCustomTabControl))
                    dfgdf345435.Add(MyCustomTabControl);
                MyRightTabControl = Application.Current.MainWindow.FindName("MyRightTabControl" + l.ToString()) as RightTabControl;
                if (MyRightTabControl != null && !sfdsagrtytrytr.Contains(MyRightTabControl))
                    sfdsagrtytrytr.Add(MyRightTabControl);
                MyLeftTabControl = Application.Current.MainWindow.FindName("MyLeftTabControl" + l.ToString()) as LeftTabControl;
                if (MyLeftTabControl != null && !sfsf3werwerew.Contains(MyLeftTabControl))
                    sfsf3werwerew.Add(MyLeftTabControl);
            }

            for (int l = 1; l <= defd242342342; l++)
            {
                MyBookControl = Application.Current.MainWindow.FindName("MyBookControl" + l.ToString()) as BookControl;
                if (MyBookControl != null && !sfsdrfsdfrerewr.Contains(MyBookControl))
                    sfsdrfsdfrerewr.Add(MyBookControl);
            }

            // With no license file in that folder, no book controls are removed.
            if (File.Exists(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs,"licenseinfo.inf")))
            {
                License.LicenseStatus licenseStatus = License.LicenseStatus.UNDEFINED;
                License.LicenseInfo licensess = null;
                // Deserializes the file text into a LicenseInfo and reports a status through the
                // out parameter.
                licensess = (License.LicenseInfo) License.slofowosdoeew.dsgerwereewrwedsfew(typeof(License.LicenseInfo), File.ReadAllText(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, "licenseinfo.inf")), out licenseStatus);

                if (licensess != null)
                {
                    // A parsed license is downgraded to INVALID when IsValid is false or
                    // FailedAttemps exceeds 3. For example, 4 failed attempts make it invalid.
                    if (!licensess.IsValid || licensess.FailedAttemps > 3)
                    {
                        licenseStatus = License.LicenseStatus.INVALID;
                    }
                }

                // Trimming needs both the parsed license's IsValid and a VALID status. With any
                // other outcome, every collected book control is kept.
                if (licensess != null && licensess.IsValid && licenseStatus == License.LicenseStatus.VALID)
                {
                    if (licenseStatus == License.LicenseStatus.VALID)
                    {
                        // The "Memory"/"Available MBytes" counter reports free physical memory in
                        // megabytes. It is read once, and only the CommunityPlus and Professional
                        // branches use it.
                        System.Diagnostics.PerformanceCounter perfomanceCounter = new System.Diagnostics.PerformanceCounter("Memory", "Available MBytes");
                        float mem = perfomanceCounter.NextValue();

                        if (licensess.PType == License.ProductType.Community)
                        {
                            // Community trimming happens only when exactly 5 + 3 = 8 book controls
                            // were collected. The loop removes indices 7, 6, 5 and 4, leaving 4.
                            // Each control is collapsed, disabled, has ew4r324dsfsd cleared and
                            // dfgdgdfg4df4534dfgdf called before removal. Removing from the end
                            // keeps the lower indices valid during the loop.
                            if (sfsdrfsdfrerewr.Count == 5 + 3)
                            {
                                for (int i = 5 + 2; i >= 4; i--)
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Collapsed;
                                    sfsdrfsdfrerewr[i].IsEnabled = false;
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd = null;
                                    sfsdrfsdfrerewr[i].dfgdgdfg4df4534dfgdf();
                                    sfsdrfsdfrerewr.RemoveAt(i);
                                }
                                return;
                            }
                        }
                        else if (licensess.PType == License.ProductType.CommunityPlus)
                        {
                            // With CommunityPlus and less than 1000 MB free, the same four
                            // controls are removed as for Community, leaving 4.
                            if (licensess.PType == License.ProductType.CommunityPlus && mem < 1000 && sfsdrfsdfrerewr.Count == 5 + 3)
                            {
                                for (int i = 5 + 2; i >= 4; i--)
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Collapsed;
                                    sfsdrfsdfrerewr[i].IsEnabled = false;
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd = null;
                                    sfsdrfsdfrerewr[i].dfgdgdfg4df4534dfgdf();
                                    sfsdrfsdfrerewr.RemoveAt(i);
                                }
                                return;
                            }
                            else if (sfsdrfsdfrerewr.Count == 5 + 3)
                            {
                                // With CommunityPlus and at least 1000 MB free, only indices 7 and
                                // 6 are removed, leaving 6 of the 8.
                                for (int i = 5 + 2; i >= 5 + 1; i--)
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Collapsed;
                                    sfsdrfsdfrerewr[i].IsEnabled = false;
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd = null;
                                    sfsdrfsdfrerewr[i].dfgdgdfg4df4534dfgdf();
                                    sfsdrfsdfrerewr.RemoveAt(i);
                                }
                                return;
                            }
                        }
                        else if (licensess.PType == License.ProductType.Professional)
                        {
                            // Professional trims only when less than 1000 MB is free, removing
                            // indices 7 and 6 and leaving 6. With more memory, all 8 are kept. No
                            // other product type removes anything.
                            if (licensess.PType == License.ProductType.Professional && mem < 1000 && sfsdrfsdfrerewr.Count == 5 + 3)
                            {
                                for (int i = 5 + 2; i >= 5 + 1; i--)
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Collapsed;
                                    sfsdrfsdfrerewr[i].IsEnabled = false;
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd = null;
                                    sfsdrfsdfrerewr[i].dfgdgdfg4df4534dfgdf();
                                    sfsdrfsdfrerewr.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each of these delegate types takes a single background-worker input object of the
        /// matching level and returns nothing.
        /// </summary>
        public delegate void UpdateLeftTabControlProgressDelegate(LoadLeftTabControlUIBackGroundWorkerInputData TopbkData);
        public delegate void UpdateCustomTabControlProgressDelegate(LoadCustomTabControlUIBackGroundWorkerInputData TopbkData);
        public delegate void UpdateRightTabControlUIProgressDelegate(LoadRightTabControlUIBackGroundWorkerInputData SubbkData);
        public delegate void UpdateBookControlUIProgressDelegate(LoadBookControlUIBackGroundWorkerInputData SubbkData);
        /// <summary>
        /// Being static, this one table is shared by every instance. Hashtable is untyped, so keys
        /// and values are stored as object.
        /// </summary>
        public  static Hashtable DispacthOperationPairs = new Hashtable();


        /// <summary>
        /// These static strings start as null and are shared across all instances rather than held
        /// per window.
        /// </summary>
        static string dsfdrw45w3rewre = null;
        static string SelectedLoadingCustomTabControlID = null;
        static string SelectedLoadingRightTabControlID = null;
        static string rt45674562 = null;
    }

    /// <summary>
    /// Every list field starts as an empty list, so code that fills the object can add entries
    /// without null checks. IsCopyNPaste defaults to true.
    /// </summary>
    public class BackGroundWorkerInputData
    {
        public string SelectedTopCatID;
        public string SelectedSubCatID;
        public string SelectedLibID;
        public bool IsCopyNPaste = true;
        public List<string[]> FileInfoPairs = new List<string[]>();
        public List<string[]> DataInfoPairs = new List<string[]>();
        public List<string> TobeCutBookList = new List<string>();
        public List<string> TobeCopiedBookList = new List<string>();
        public List<string> FailedDocumentIDs = new List<string>();
        public List<string> FailedDataIDs = new List<string>();

        public List<dfsdfderew> TobeCopiedBooks = new List<dfsdfderew>();
    }
    /// <summary>
    /// Pairs an image ID with the image object to be saved.
    /// </summary>
    public class BackGroundWorkerSaveImageInputData
    {
        public string ImageID;
        public sdfjmsi3io2jijdkfjds TobeSavedImage;
    }
    /// <summary>
    /// Results start out as a success (IsRunSuccess true) with empty lists.
    /// </summary>
    public class BackGroundWorkerOutputData
    {
        public string SelectedLibID;
        public string SelectedTopCatID;
        public string SelectedSubCatID;
        public bool IsRunSuccess = true;
        public List<string[]> InfoPairs = new List<string[]>();
        public List<string> TobeCutBookList = new List<string>();
        public List<string> TobeCopiedBookList = new List<string>();

        public List<dfsdfderew> TobeCopiedBooks = new List<dfsdfderew>();
    }
    /// <summary>
    /// Unlike the request classes elsewhere in this file, this one holds the CustomTabControl
    /// itself as well as the IDs. SimpleCats is not initialized and stays null until assigned.
    /// </summary>
    public class LoadCustomTabControlUIBackGroundWorkerInputData
    {
        public bool IsSelectSubCat;
        public CustomTabControl ToBeLoadedCustomTabControl;
        public string TopCatID;
        public string SelectedSubCatID;

        public List<sdf3423dsfsd> SimpleCats;

        public bool IsSelected;
    }

    /// <summary>
    /// dfsdfrwerwe fills ToBeLoadedCustomTabControlIDs with [library, top category] pairs and sets
    /// SelectedCustomTabControlID to the top category ID. Its list fields are not initialized.
    /// </summary>
    public class LoadCustomTabControlInputData
    {
        public bool IsSelectSubCat;
        public RightTabControl ToBeLoadedCustomTabControl;
        public string WorkingLibID;

        public string SelectedTopCatID;
        public string SelectedSubCatID;

        public List<sdf3423dsfsd> SimpleCats;

        public List<string[]> ToBeLoadedCustomTabControlIDs;
        public string SelectedCustomTabControlID;
        public bool IsSelected;
    }

    /// <summary>
    /// dfsdfrwerwe fills this with a single library ID to load. It sets both SelectedLibID and
    /// SelectedLeftTabControlID to that ID, and passes the top category to select.
    /// </summary>
    public class dsfs3423432sdfsad23423
    {
        public bool IsSelectTopCat;
        public string SelectedLibID;

        public string SelectedTopCatID;

        public List<string> ToBeLoadedLeftTabControlIDs;
        public string SelectedLeftTabControlID;
    }

    /// <summary>
    /// Background-worker input for a left tab control: the control itself, the library ID, the top
    /// category to select and the category list, which is null until assigned.
    /// </summary>
    public class LoadLeftTabControlUIBackGroundWorkerInputData
    {
        public bool IsSelectTopCat;
        public LeftTabControl ToBeLoadedLeftTabControl;
        public string LibID;
        public string SelectedTopCatID;

        public List<sdf3423dsfsd> SimpleCats;

        public bool IsSelected;
    }
}
