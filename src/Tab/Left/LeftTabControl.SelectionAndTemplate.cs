/*
 * Keeps a vertical tab control in step with the shared data held by the main window. When the
 * selection changes, the handler matches the selected tab's Tag against the entries of
 * allLibs.dsfoo32ro32o90s3.sdf34e23fds and records the matched id. It then sets the enabled state
 * and colour of the up and down repeat buttons, and UpdateLoadCustomNRightTabControl builds load
 * inputs for the three loaders on allControls. allLibs and allControls are fetched from mainWindow
 * and shared by every method here, and prevTabItem stops the same selection from being handled
 * twice. OnApplyTemplate connects the template's buttons, and the control's width follows the
 * window's LeftPanel.
 */
using System;
using System.Collections.Generic;
 
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using SyleVia.Controls;
using SyleVia.Interface.LeftTopTab;
namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Runs a chain of early exits before doing any work, and their order matters.
        /// IsWorkingOnData must be checked before the repeat test, so that prevTabItem is cleared
        /// even when the same item would count as a repeat. Nothing is loaded unless allLibs and
        /// allControls are both available.
        /// </summary>
        private void LeftTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A control whose Tag has not been set is ignored, because the lookups below depend on
            // the selected item's Tag and on this control being bound.
            if (this.Tag == null)
            {
                return;
            }
            
            if (this.IsEnabled == false) { return; }


            // When allControls names a different instance in dfd967856dfg, only that instance
            // reacts. On the first call allControls may still be null, because it is fetched
            // further down, so this test is skipped then.
            if (allControls != null && allControls.dfd967856dfg != null && allControls.dfd967856dfg != this) {  return; }
            // Clearing prevTabItem while data is being worked on means the first selection made
            // afterwards is not mistaken for a repeat of the last handled item.
            if (IsWorkingOnData)
            {
                prevTabItem = null;
                return;
            }
            // Selecting the item that was handled last does nothing, so the same entry is not
            // loaded twice in a row.
            if (prevTabItem != null && this.SelectedItem != null && prevTabItem == this.SelectedItem)
            {
                
                return;
            }
            if (this.SelectedItem == null) 
            { 
                return;
            
            }
            // allControls and allLibs are refreshed from the main window on every pass. If the
            // main window is not a mainWindow, the values fetched earlier are kept.
            if (Application.Current.MainWindow is mainWindow)
            {

                allControls = (Application.Current.MainWindow as mainWindow).allControls;
                allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                
            }
            if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null || allControls == null) 
            { 
                return;

            }


            // The item is recorded before any loading starts, so further events for the same item
            // stop at the repeat check above.
            prevTabItem = this.SelectedItem as LeftTabItem;


            // Every scan of sdf34e23fds in this file is preceded by a call to kjfgh34fgdhhgf.
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

            // The Tag is compared as a string with adfs234dfsdfd, and the first match ends the
            // scan. If no entry matches, y4543dsfs3432dfd keeps its earlier value, and that old
            // value is still copied into allControls.xfsdfbngrteer below.
            if ((this.SelectedItem as LeftTabItem).Tag != null)
            {
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == (this.SelectedItem as LeftTabItem).Tag.ToString())
                    {
                        // kjfgh34fgdhhgf is called a second time only when sdfsdfsd is false, and
                        // this happens before the matched id is stored.
                        if (allLibs.dsfoo32ro32o90s3.sdfsdfsd == false)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        }
                        allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = (this.SelectedItem as LeftTabItem).Tag.ToString();

                        // When dsfsdfs33qdcgdfds is null or its hb4523dsdfds flag is set,
                        // fghfgh443rfgrnuy56tgh is skipped. In both cases the scan stops at this
                        // first match.
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.hb4523dsdfds) { break; }

                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                        break;
                    }
                }

                allControls.xfsdfbngrteer = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
            }


            // A second pass runs only when an id is recorded and sdfsdfsd is false. It finds the
            // entry for that id and calls fghfgh443rfgrnuy56tgh on it, unless the entry's own
            // hb4523dsdfds flag is set.
            if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != null && allLibs.dsfoo32ro32o90s3.sdfsdfsd == false)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].hb4523dsdfds) { break; }
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                        break;
                    }

                }
            }




            // repeatUp and repeatDown are only set in OnApplyTemplate. Until the template is
            // applied, everything below is skipped, including the call to
            // UpdateLoadCustomNRightTabControl.
            if (repeatDown == null || repeatUp == null) { return; }

            // With 3 items and index 2 selected, down is disabled and up stays enabled. With 1
            // item at index 0, both are disabled. The empty-list test comes last, so it overrides
            // the two tests before it.
            repeatUp.IsEnabled = true; repeatDown.IsEnabled = true;
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                repeatDown.IsEnabled = false;
            }
            else { repeatDown.IsEnabled = true; }

            if (this.SelectedIndex == 0)
            {
                repeatUp.IsEnabled = false;
            }
            else { repeatUp.IsEnabled = true; }

            if (this.Items.Count == 0)
            {
                repeatUp.IsEnabled = false; repeatDown.IsEnabled = false;
            }

            // Each arrow Path is found by name inside its button. If it is found, both stroke and
            // fill get one frozen brush: #D9D9D9 when enabled and #ACACAC when disabled. If the
            // Path is missing, its colour is left as it was.
            if (repeatUp.IsEnabled)
            {
                Path tmpPath = repeatUp.FindName("UpRepeatPath") as Path;
                if (tmpPath != null)
                {
                    BrushConverter tmpc = new BrushConverter();
                    SolidColorBrush tmpbrush = (SolidColorBrush)tmpc.ConvertFromString("#D9D9D9");
                    tmpbrush.Freeze(); tmpPath.Stroke = tmpbrush;
                    tmpPath.Fill = tmpbrush;
                }
            }
            else
            {
                Path tmpPath = repeatUp.FindName("UpRepeatPath") as Path;
                if (tmpPath != null)
                {
                    BrushConverter tmpc = new BrushConverter();
                    SolidColorBrush tmpbrush = (SolidColorBrush)tmpc.ConvertFromString("#ACACAC");
                    tmpbrush.Freeze();
                    tmpPath.Fill = tmpbrush; tmpPath.Stroke = tmpbrush;
                }
            }

            if (repeatDown.IsEnabled)
            {
                Path tmpPath = repeatDown.FindName("DownRepeatPath") as Path;
                if (tmpPath != null)
                {
                    BrushConverter tmpc = new BrushConverter();
                    SolidColorBrush tmpbrush = (SolidColorBrush)tmpc.ConvertFromString("#D9D9D9");
                    tmpbrush.Freeze(); tmpPath.Stroke = tmpbrush;
                    tmpPath.Fill = tmpbrush;
                }
            }
            else
            {
                Path tmpPath = repeatDown.FindName("DownRepeatPath") as Path;
                if (tmpPath != null)
                {
                    BrushConverter tmpc = new BrushConverter();
                    SolidColorBrush tmpbrush = (SolidColorBrush)tmpc.ConvertFromString("#ACACAC");
                    tmpbrush.Freeze(); tmpPath.Fill = tmpbrush;
                    tmpPath.Stroke = tmpbrush;
                }
            }


            // showTips is the inverse of the panel's fitChildrenNoReSizing flag. It is left
            // unchanged when the panel part cannot be found.
            VirtualizingLeftTabPanel tmpPanel = this.Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;
            if (tmpPanel != null) { showTips = !tmpPanel.fitChildrenNoReSizing; }
       
            // rte4rtertre runs before the loaders are refreshed.
            allLibs.dsfoo32ro32o90s3.rte4rtertre();



            UpdateLoadCustomNRightTabControl();


        }

        /// <summary>
        /// Works in two phases, and both read y4543dsfs3432dfd, which the selection handler has
        /// set. The first phase clears all three loaders when there are no entries, or else builds
        /// the inputs according to IsKeying. When IsKeying is true, all three loaders are fed and
        /// the method returns. Otherwise only the custom tab loader is fed here, and the second
        /// phase feeds the right tab and book loaders. allLibs and allControls are used without
        /// null checks; the selection handler checks both before calling this method.
        /// </summary>
        public void UpdateLoadCustomNRightTabControl()
        {
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // With no entries, each of the three loaders receives null and each stored id is
                // set to null. The method then returns before the second phase.
                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0) {

                    allControls.sdfsdfsdfsdf(null);
                    allControls.xfsdfbngrteer = null;
                    allControls.sdfdsfwqu65464dfg(null);
                    allControls.sada5643543 = null;
                    allControls.dfsgwdsf45324234(null);
                    allControls.dsfds86745vbcvcx = null;

                    return; }

                if (IsKeying == true)
                {

                    List<string> toBeLoadedTopCatIDs = new List<string>();
                    List<string> toBeLoadedSubCatIDs = new List<string>();
                    List<string[]> toBeLoadedCustomTabControlIDs = new List<string[]>();
                    List<string[]> toBeLoadedRightTabControlIDs = new List<string[]>();

                    string SelectedSubCatID = null;
                    string SelectedTopCatID = null;


                    // Both the custom tab input and the book input carry sdfsdf32343232sdf32 as
                    // WorkingLibID. The book input is also marked IsKeying.
                    LoadCustomTabControlInputData input = new LoadCustomTabControlInputData();
                    input.WorkingLibID = allLibs.sdfsdf32343232sdf32;

                    LoadRightTabControlInputData input2 = new LoadRightTabControlInputData();

                    LoadBookControlInputData input3 = new LoadBookControlInputData();
                    input3.IsKeying = true;

                    List<string[]> toBeLoadedBookControlIDs = new List<string[]>();
                    input3.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                    // The outer scan only finds out whether any entry matches. The inner scan
                    // starts again at index 0 with the same test, so u lands on the same first
                    // match as i, and both scans then stop.
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            for (int u = 0; u < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; u++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                                {
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].fghfgh443rfgrnuy56tgh();

                                    // This two-slot array holds dsfsfsdf and the matched id, and
                                    // it is the only item in ToBeLoadedCustomTabControlIDs.
                                    string[] tmpArray = new string[2];
                                    tmpArray[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                    tmpArray[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    toBeLoadedCustomTabControlIDs.Add(tmpArray);
                                    toBeLoadedTopCatIDs.Add(allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd);
                                    input2.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    input.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    // The four slots are sdfsdf32343232sdf32, the matched id,
                                    // adf4ygfgh54fg, and the fdsg435hjghf56fgf of a matching
                                    // child. The fourth slot is filled and the array added to the
                                    // list only when a child matches below.
                                    string[] tmpArray2 = new string[4];
                                    tmpArray2[0] = allLibs.sdfsdf32343232sdf32;
                                    tmpArray2[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    tmpArray2[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].adf4ygfgh54fg;
                                    input3.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                    input3.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].adf4ygfgh54fg;

                                    // The first child whose fdgs4dfgdfg equals the entry's
                                    // adf4ygfgh54fg supplies the sub id, a three-slot array for
                                    // the right tab list, and SelectedBookID. TobePreLoadPageNum
                                    // is set only when the child's sdfgfds54fggdfgdfg454fgf is not
                                    // null; otherwise it keeps its default.
                                    for (int y = 0; y < allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433.Count; y++)
                                    {
                                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].adf4ygfgh54fg)
                                        {
                                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].dfgshgddfgd();
                                            toBeLoadedSubCatIDs.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdgs4dfgdfg);
                                            string[] tmpArray3 = new string[3];
                                            tmpArray3[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                            tmpArray3[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                            tmpArray3[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdgs4dfgdfg;
                                            input2.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdgs4dfgdfg;
                                            SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdgs4dfgdfg;
                                            toBeLoadedRightTabControlIDs.Add(tmpArray3);
                                            tmpArray2[3] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdsg435hjghf56fgf;
                                            input3.SelectedBookID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].fdsg435hjghf56fgf;
                                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                input3.TobePreLoadPageNum = allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433[y].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                            if (!toBeLoadedBookControlIDs.Contains(tmpArray2))
                                            {

                                                toBeLoadedBookControlIDs.Add(tmpArray2);
                                            }
                                            break;
                                        }
                                    }

                                    // An entry with no children leaves no sub id selected.
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[u].dfgdf43dfg433.Count == 0)
                                    {
                                        input2.SelectedSubCatID = null;
                                        SelectedSubCatID = null;
                                    }
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // Each loader call is followed by storing its selected id on allControls. If
                    // no entry matched, the lists are empty and the selected ids are null.
                    input.ToBeLoadedCustomTabControlIDs = toBeLoadedCustomTabControlIDs;
                    input.SelectedCustomTabControlID = SelectedTopCatID;
                    allControls.sdfsdfsdfsdf(input);
                    allControls.xfsdfbngrteer = SelectedTopCatID;

                    input2.ToBeLoadedRightTabControlIDs = toBeLoadedRightTabControlIDs;
                    input2.SelectedRightTabControlID = SelectedSubCatID;
                    allControls.sdfdsfwqu65464dfg(input2);
                    allControls.sada5643543 = SelectedSubCatID;


                    input3.ToBeLoadedBookControlIDs = toBeLoadedBookControlIDs;
                    allControls.dfsgwdsf45324234(input3);
                    // dsfds86745vbcvcx is null when no child supplied a book id.
                    allControls.dsfds86745vbcvcx = input3.SelectedBookID;




                    return;
                }
                else
                {
                    // Only the custom tab loader is fed in this branch. The right tab and book
                    // loaders are fed by the second phase below.
                    LoadCustomTabControlInputData input = new LoadCustomTabControlInputData();
                    input.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 0) { input.SelectedTopCatID = null; }
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {

                            List<String> toBeLoadedIDs = new List<string>();
                            toBeLoadedIDs.Add(allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd);
                            // The id is written to xfsdfbngrteer both before and after
                            // sdfsdfsdfsdf, so after the call it again equals y4543dsfs3432dfd,
                            // whatever the call did.
                            allControls.xfsdfbngrteer = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            List<string[]> toBeLoadedCustomTabControlIDs = new List<string[]>();
                            string[] tmpArray = new string[2];
                            tmpArray[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                            tmpArray[1] = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            toBeLoadedCustomTabControlIDs.Add(tmpArray);
                            input.ToBeLoadedCustomTabControlIDs = toBeLoadedCustomTabControlIDs;
                            input.SelectedCustomTabControlID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;


                            allControls.sdfsdfsdfsdf(input);                          
                            allControls.xfsdfbngrteer = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            break;
                        }
                    }
                }
            }






            // The second phase is reached only when IsKeying is false, because the keying branch
            // and the empty case both return. It handles the first entry whose adfs234dfsdfd
            // equals y4543dsfs3432dfd and returns after it.
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                        // An entry with no children clears the right tab and book loaders and
                        // their stored ids, then ends the method.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0) {

                            allControls.sdfdsfwqu65464dfg(null);
                            allControls.sada5643543 = null;
                            allControls.dfsgwdsf45324234(null);
                            allControls.dsfds86745vbcvcx = null;
                            return; }


                        LoadRightTabControlInputData input2 = new LoadRightTabControlInputData();
                        List<string> toBeLoadedTopCatIDs = new List<string>();
                        List<string[]> input2ToBeLoadedCustomTabControlIDs = new List<string[]>();
                        string input2SelectedTopCatID = null;

                        LoadBookControlInputData input3;
                        List<string[]> toBeLoadedBookControlIDs;



                        // The first child whose fdgs4dfgdfg equals adf4ygfgh54fg yields one
                        // three-slot array: dsfsfsdf, adfs234dfsdfd and adf4ygfgh54fg.
                        // input2SelectedTopCatID holds that adf4ygfgh54fg value and becomes
                        // SelectedRightTabControlID.
                        for (int y = 0; y < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; y++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[y].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                            {
                                string[] tmpArray2 = new string[3];
                                tmpArray2[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                tmpArray2[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                tmpArray2[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;


                                toBeLoadedTopCatIDs.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg);
                                allControls.sada5643543 = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                input2.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                                input2.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                input2SelectedTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;

                                // This inner scan repeats the same test from index 0, so it
                                // reaches the same child as y. That child's fdsg435hjghf56fgf
                                // becomes SelectedBookID.
                                for (int r = 0; r < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; r++)
                                {

                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[r].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                                    {

                                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[r].dfgshgddfgd();

                                        input2.SelectedBookID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[r].fdsg435hjghf56fgf;
                                        break;
                                    }
                                }

                                input2ToBeLoadedCustomTabControlIDs.Add(tmpArray2);

                                break;


                            }
                        }

                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0)
                        {
                            input2.SelectedSubCatID = null;
                            input2SelectedTopCatID = null;
                        }



                        // If no child matched, the list is empty and SelectedRightTabControlID is
                        // null.
                        input2.ToBeLoadedRightTabControlIDs = input2ToBeLoadedCustomTabControlIDs;
                        input2.SelectedRightTabControlID = input2SelectedTopCatID;
                        allControls.sdfdsfwqu65464dfg(input2);

                        allControls.sada5643543 = input2SelectedTopCatID;



                        input3 = new LoadBookControlInputData();
                        input3.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                        toBeLoadedBookControlIDs = new List<string[]>();

                        // If any link in this chain is null, break leaves the entry loop. The book
                        // loader is then not called, dsfds86745vbcvcx keeps its old value, and the
                        // method ends.
                        if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null) { break; }

                        // There is no break in this scan, so every item in sdf34dsfsd whose
                        // dsf3r3d equals fdsg435hjghf56fgf adds its own four-slot array. The
                        // selected ids are overwritten with the same values each time.
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                        for (int p = 0; p < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count; p++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[p].dsf3r3d == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                            {

                                string[] temparr3 = new string[4];
                                temparr3[0] = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                                temparr3[1] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                temparr3[2] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                temparr3[3] = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                input3.SelectedBookID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                input3.SelectedSubCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                input3.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                toBeLoadedBookControlIDs.Add(temparr3);
                            }
                        }



                        // When the sdf34dsfsd list of the entry's ghdfg4534fgfdd is empty, no book
                        // id is selected.
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].ghdfg4534fgfdd.sdf34dsfsd.Count == 0)
                        {
                            input3.SelectedBookID = null;
                        }


                        // The book loader receives the collected arrays, and its selected id is
                        // stored in dsfds86745vbcvcx.
                        input3.ToBeLoadedBookControlIDs = toBeLoadedBookControlIDs;
                        allControls.dfsgwdsf45324234(input3);
                        allControls.dsfds86745vbcvcx = input3.SelectedBookID;

                        return;
                    }
                }
            }

        }




        #region Custom DependencyProperties

        #region MinWidth & MaxWidth

        /// <summary>
        /// Reads and writes go through the dependency property system, so a value set here is
        /// clamped by CoerceMinWidth.
        /// </summary>
        public double TabItemMinWidth
        {
            get { return (double)GetValue(TabItemMinWidthProperty); }
            set { SetValue(TabItemMinWidthProperty, value); }
        }

        /// <summary>
        /// Clamps the new minimum into the range from 0 to TabItemMaxWidth. With a maximum of 200,
        /// setting 250 gives 200 and setting -5 gives 0. NaN fails both comparisons, so it also
        /// gives 0.
        /// </summary>
        static Object CoerceMinWidth(DependencyObject d, Object value)
        {
            LeftTabControl leftTabControl = (LeftTabControl)d;

            double newTabItemMinWidth = (double)value;
            if (newTabItemMinWidth > leftTabControl.TabItemMaxWidth)
                return leftTabControl.TabItemMaxWidth;


            return (newTabItemMinWidth > 0) ? newTabItemMinWidth : 0;
        }

        public double TabItemMinHeight
        {
            get { return (double)GetValue(TabItemMinHeightProperty); }
            set { SetValue(TabItemMinHeightProperty, value); }
        }

        /// <summary>
        /// Works the same way as CoerceMinWidth, using TabItemMaxHeight as the upper bound.
        /// </summary>
        static Object CoerceMinHeight(DependencyObject d, Object value)
        {
            LeftTabControl leftTabControl = (LeftTabControl)d;

            double newTabItemMinHeight = (double)value;
            if (newTabItemMinHeight > leftTabControl.TabItemMaxHeight)
                return leftTabControl.TabItemMaxHeight;


            return (newTabItemMinHeight > 0) ? newTabItemMinHeight : 0;
        }

        public double TabItemMaxWidth
        {
            get { return (double)GetValue(TabItemMaxWidthProperty); }
            set { SetValue(TabItemMaxWidthProperty, value); }
        }

        /// <summary>
        /// A maximum below the current minimum is raised to it. With a minimum of 40, setting 30
        /// gives 40. There is no other bound, so whichever of the pair is set is the one that gets
        /// clamped, and the minimum never ends up above the maximum.
        /// </summary>
        static Object CoerceMaxWidth(DependencyObject d, Object value)
        {
            LeftTabControl leftTabControl = (LeftTabControl)d;

            double newTabItemMaxWidth = (double)value;
            if (newTabItemMaxWidth < leftTabControl.TabItemMinWidth)
                return leftTabControl.TabItemMinWidth;

            return newTabItemMaxWidth;
        }

        public double TabItemMaxHeight
        {
            get { return (double)GetValue(TabItemMaxHeightProperty); }
            set { SetValue(TabItemMaxHeightProperty, value); }
        }

        /// <summary>
        /// Works the same way as CoerceMaxWidth, using TabItemMinHeight as the lower bound.
        /// </summary>
        static Object CoerceMaxHeight(DependencyObject d, Object value)
        {
            LeftTabControl leftTabControl = (LeftTabControl)d;

            double newTabItemMaxHeight = (double)value;
            if (newTabItemMaxHeight < leftTabControl.TabItemMinHeight)
                return leftTabControl.TabItemMinHeight;

            return newTabItemMaxHeight;
        }

        /// <summary>
        /// Before the template is applied there is no panel to update. Afterwards, the virtualizing
        /// panel's measure is invalidated so its items are laid out again under the new limits.
        /// </summary>
        static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LeftTabControl leftTabControl = (LeftTabControl)d;

            if (leftTabControl.Template == null)
                return;

            VirtualizingLeftTabPanel tabPanel = LeftHelper.FindVirtualizingTabPanel(leftTabControl);
            if (tabPanel != null) tabPanel.InvalidateMeasure();
        }

        #endregion






        #endregion


















        /// <summary>
        /// Looks up each named template part and attaches handlers only to the parts that exist.
        /// The repeatUp and repeatDown fields set here are what the selection handler later enables
        /// and recolours.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ScrollViewer scrollViewer = this.Template.FindName("PART_LeftScrollViewer", this) as ScrollViewer;

            repeatUp = this.Template.FindName("PART_LeftTabRepeatLeft", this) as RepeatButton;
            if (repeatUp != null)
            {
                // The up button moves the selection back one step, but only when the scroll viewer
                // part exists. sdafsoijk34io3o0i909dfgijk34 is called on every click either way.
                repeatUp.Click += delegate
                {
                    if (scrollViewer != null) { this.shuffSelectedItem(-1); }
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
                };
            }

            repeatDown = this.Template.FindName("PART_LeftTabRepeatRight", this) as RepeatButton;
            if (repeatDown != null)
            {
                // Mirrors the up button and moves the selection forward one step.
                repeatDown.Click += delegate
                {

                    if (scrollViewer != null) { this.shuffSelectedItem(1); }
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();

                };
            }


            #region LeftTabControl & RightTabControl Width setting
            // The control's width is kept equal to the window's LeftPanel. The update runs on each
            // layout pass of that panel, not only once.
            mainWindow window1 = Application.Current.MainWindow as mainWindow;



            if (window1 != null)
            {
                FrameworkElement tmpContainerB = window1.FindName("LeftPanel") as FrameworkElement;
                if (tmpContainerB != null)
                {
                    tmpContainerB.LayoutUpdated += new EventHandler(tmpContainerB_LayoutUpdated);
                }

            }
            #endregion

            // The new-tab button calls AddNewTopCat and the import button calls
            // ImportFileFromButton. Each handler is attached only when its part is present.
            ButtonBase newLeftTabButton = this.Template.FindName("PART_NewLeftTabButton", this) as ButtonBase;

            if (newLeftTabButton != null)
            {
                newLeftTabButton.Click += delegate
                {
                    AddNewTopCat();
                   
                };
            }

            ButtonBase ImportFile = this.Template.FindName("PART_ImportFile", this) as ButtonBase;

            if (ImportFile != null)
            {
                ImportFile.Click += delegate
                {
                    ImportFileFromButton();
                   
                };
            }
        }

        /// <summary>
        /// The entries of InfoString, when present, are passed to the folder browser, which is
        /// limited to TopCatFoldersOnly. Nothing happens when no paths come back. If sdfer3wer is
        /// empty, a new lib is first created through MyLeftTopTabControl, and the import is
        /// abandoned if that control is missing. The import is then handed to the selected
        /// LeftTopTabItem with this control's Tag.
        /// </summary>
        private void ImportFileFromButton() {
            #region Import File
            List<string> HASHs = new List<string>();
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
            {
                for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                {
                    HASHs.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                }
            }
            List<string> NewFilePathS = MyFolderBrowser.ShowImportFile(HASHs, PathType.TopCatFoldersOnly);
            if (NewFilePathS != null && NewFilePathS.Count > 0)
            {
                LeftTopTabControl MyLeftTopTabControl = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;

                if (allLibs == null)
                {
                    if (Application.Current.MainWindow is mainWindow)
                    {

                        allLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    }
                    if (allLibs == null) { return; }
                }

                if (allLibs.sdfer3wer.Count == 0)
                {
                    if (MyLeftTopTabControl == null) { return; }

                    MyLeftTopTabControl.AddNewLib();

                    // The newly added lib's id becomes the Tag of dfd967856dfg and is stored in
                    // xfsdfbngrteer.
                    allControls.dfd967856dfg.Tag = allLibs.sdfsdf32343232sdf32;
                    allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
                }

                if (allLibs.dsfoo32ro32o90s3 == null) { return; }


                if (MyLeftTopTabControl != null && MyLeftTopTabControl.SelectedItem != null && MyLeftTopTabControl.SelectedItem is LeftTopTabItem && NewFilePathS != null && this.Tag != null)
                {
                  

                    (MyLeftTopTabControl.SelectedItem as LeftTopTabItem).ImportPDFFile(NewFilePathS, TabControlType.LeftTabControl, this.Tag.ToString());
                 
                }
            }
            #endregion
        }
        /// <summary>
        /// Layout passes can report a width of 0 before the first arrange, or a width that is not
        /// finite. Only a width that is positive and finite is copied, so the control never takes
        /// on one of those values.
        /// </summary>
        private void tmpContainerB_LayoutUpdated(object sender, EventArgs e)
        {
            mainWindow window1 = Application.Current.MainWindow as mainWindow;
            if (window1 != null)
            {
                FrameworkElement tmpContainerC = window1.FindName("LeftPanel") as FrameworkElement;
                if (tmpContainerC != null && tmpContainerC.ActualWidth > 0 && !double.IsInfinity(tmpContainerC.ActualWidth) && !double.IsNaN(tmpContainerC.ActualWidth))
                {
                    this.Width = tmpContainerC.ActualWidth;

                }
            }


        }

        /// <summary>
        /// If any existing item has a Tag whose string equals Id, the method returns without adding
        /// anything. The header text is trimmed with an ellipsis and kept on a single line.
        /// </summary>
        public void AddNewUIOnlyLeftTabItem(string Name, string Id, bool IsSelected)
        {

            #region UIOnlyLeft Tab
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i] != null && this.Items[i] is LeftTabItem)
                {
                    LeftTabItem tmpLeftTabItem = this.Items[i] as LeftTabItem;
                    if (tmpLeftTabItem.Tag != null)
                    {
                        if (tmpLeftTabItem.Tag.ToString() == Id)
                        {
                            return;
                        }
                    }
                }
            }




            LeftTabItem myLeftTabItem = new LeftTabItem();


            myLeftTabItem.TabItemTextBlock = new TextBlock();
            myLeftTabItem.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            myLeftTabItem.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            myLeftTabItem.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            myLeftTabItem.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            myLeftTabItem.TabItemTextBlock.FontSize = 10.3;

            BrushConverter tmpc = new BrushConverter();
            SolidColorBrush tmpb = (SolidColorBrush)tmpc.ConvertFromString("#E5E5E5");

            tmpb.Freeze();
            // The #E5E5E5 foreground is applied only when the item starts out selected. Otherwise
            // the TextBlock keeps its inherited colour.
            if (IsSelected) { myLeftTabItem.TabItemTextBlock.Foreground = tmpb; }
            myLeftTabItem.TabItemTextBlock.Text = Name;
            myLeftTabItem.Header = myLeftTabItem.TabItemTextBlock;

            myLeftTabItem.Tag = Id;
            // The TextBlock's Name is set to Id, and WPF accepts only valid element names there,
            // so Id must be one; an invalid Id throws at this line.
            myLeftTabItem.TabItemTextBlock.Name = myLeftTabItem.Tag.ToString();
            this.Items.Add(myLeftTabItem);

            // UpdateWidth is called only after the item has been added to Items.
            myLeftTabItem.UpdateWidth();



            // Setting SelectedItem raises SelectionChanged on this control.
            if (IsSelected) { this.SelectedItem = myLeftTabItem; }

            #endregion


        }
    }
}
