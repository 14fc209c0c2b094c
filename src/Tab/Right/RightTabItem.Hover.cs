/*
 * Handles hovering over a right-hand tab item, draws and clears its highlight adorner, and
 * provides two static visual-tree helpers. On mouse enter the handler runs three blocks in order.
 * First it sets the tooltip from the matching sdf34dsfsd entry. Then it queues a thumbnail and a
 * preload request for the fast-loading control behind a 0.35 s timer. Last it syncs the page
 * record of the main book control. Entries are matched by comparing a tab's Tag string with
 * dsf3r3d, and the strip's PreviousMouseOverIndex carries state from one hover to the next to tell
 * which way the pointer is moving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SyleVia.Tab.Right
{
    public partial class RightTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Returns early if the pointer has already left by the time the handler runs. The three
        /// blocks below do not depend on each other's guards; the only early exit after this is a
        /// missing tab strip in the second block, which also skips the third.
        /// </summary>
        private void RightTabItem_MouseEnter2(object sender, MouseEventArgs e)
        {
            //once MouseEnter, calculate the necessary info to prepare for load book

            if (this.IsMouseOver == false)
                return;

            // Every link of the allControls and allLibs chains is checked first, so a missing
            // piece just skips the tooltip update.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null && allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
            {
                BookData.dsfgsedfsdfds343 tabInfos = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                BookData.dfsdfderew sWightTabInfo = null;

                RightTabItem rightTab = sender as RightTabItem;
                if (rightTab != null && rightTab.Tag != null)
                {
                    // The loop does not stop at a match, so if several entries share the Tag, the
                    // last one decides the tooltip.
                    for (int j = 0; j < tabInfos.sdf34dsfsd.Count; j++)
                    {
                        if (tabInfos.sdf34dsfsd[j].dsf3r3d == rightTab.Tag.ToString())
                        {
                            sWightTabInfo = tabInfos.sdf34dsfsd[j];

                            // The Secured tooltip needs all four conditions: gfhgf5645654fghgf
                            // set, dgf43543fdgfdf false, and both
                            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 and fdg43gjhgf5 true.
                            // Any other matching entry clears a tooltip left by an earlier hover.
                            if (sWightTabInfo != null && sWightTabInfo.gfhgf5645654fghgf != null && sWightTabInfo.dgf43543fdgfdf == false && sWightTabInfo.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && sWightTabInfo.fdg43gjhgf5)
                            {
                                rightTab.ToolTip = SyleVia.Resources.Languages.Strings.Secured;
                            }
                            else
                            {
                                rightTab.ToolTip = null;
                            }
                        }
                    }
                }
            }

            // Unlike the tooltip block, this block matches on this.Tag rather than on the sender,
            // and it stops at the first entry whose dsf3r3d equals it.
            if ((Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null && this.Tag != null && allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
            {
                Controls.FastLoadingBookControl fastLoadingBCont = (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl;

                BookData.dsfgsedfsdfds343 tabInfos = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                BookData.dfsdfderew sWightTabInfo = null;

                for (int j = 0; j < tabInfos.sdf34dsfsd.Count; j++)
                {
                    if (tabInfos.sdf34dsfsd[j].dsf3r3d == this.Tag.ToString())
                    {
                        sWightTabInfo = tabInfos.sdf34dsfsd[j];
                        break;
                    }
                }

                // Thumbnail and preload work runs only for an entry with gfhgf5645654fghgf set and
                // both dfgd43vcbv65435fg34 and dgf43543fdgfdf false. Otherwise control goes
                // straight to the book-control block at the end.
                if (sWightTabInfo != null && sWightTabInfo.gfhgf5645654fghgf != null && sWightTabInfo.dfgd43vcbv65435fg34 == false && sWightTabInfo.dgf43543fdgfdf == false)
                {
                    //set thumbnail image
                    BookData.sdfjmsi3io2jijdkfjds aBookImage = sWightTabInfo.adfsh92394uidsjfij328983724832ushdfjhu2783(sWightTabInfo.dfg43dfg4534dfg);

                    if (fastLoadingBCont != null && aBookImage != null)
                    {
                        // The image comes from the entry's own method, given dfg43dfg4534dfg. It
                        // is queued with the entry's four IDs and that same value; a null image
                        // queues nothing.
                        fastLoadingBCont.AddThisPage(aBookImage, sWightTabInfo.fgfdgdfgfddf, sWightTabInfo.ghjntytyertre, sWightTabInfo.ghfghfg545, sWightTabInfo.dsf3r3d, sWightTabInfo.dfg43dfg4534dfg);
                    }


                    //keep the bookControl Prepared to be the MouseOverRightTabItem is reckless, we need to set a timer, and only when time is up, we let the bookControl to load one book
                    if (LoadBookTimer == null)
                    {
                        // The timer is created once per item and reused; after the start below,
                        // LoadBookTimer_Tick first fires 0.35 s later.
                        LoadBookTimer = new System.Windows.Threading.DispatcherTimer();
                        LoadBookTimer.Interval = TimeSpan.FromSeconds(0.35);
                        LoadBookTimer.Tick += LoadBookTimer_Tick;
                    }
                    try
                    {
                        if (LoadBookTimer != null)
                        {
                            // A running timer is left alone, so quick hovers over several tabs do
                            // not push its tick back. Each fresh start first resets
                            // IsFirstTimeLoadBook to true and IsEnterLoadBookTimer to false.
                            if (LoadBookTimer.IsEnabled == false)
                            {
                                IsFirstTimeLoadBook = true;
                                IsEnterLoadBookTimer = false;
                                LoadBookTimer.IsEnabled = true;
                                LoadBookTimer.Start();
                            }
                        }
                    }
                    catch
                    {

                    }




                    //main logic:
                    int myIndex = -1;
                    RightTabControl rtc = null;
                    // myIndex becomes the position of the first strip item whose Tag string equals
                    // this item's. It stays -1 when the strip is missing or no item matches.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                    {
                        rtc = (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423;
                        for (int i = 0; i < rtc.Items.Count; i++)
                        {
                            if ((rtc.Items[i] as RightTabItem).Tag != null && (rtc.Items[i] as RightTabItem).Tag.ToString() == this.Tag.ToString())
                            {
                                myIndex = i;
                                break;
                            }
                        }
                    }

                    Controls.Direction direct = Controls.Direction.None;

                    // Without the strip the handler returns here, leaving PreviousMouseOverIndex
                    // untouched and skipping the book-control update at the end.
                    if (rtc == null)
                        return;

                    // Direction comes from comparing with the index hovered last: with
                    // PreviousMouseOverIndex 5, hovering index 3 gives DecreasePageNum and index 7
                    // gives IncreasePageNum. Equal indexes leave direct at None; then neither
                    // branch below runs and TobePreloadedBookInputData keeps its earlier value.
                    if (rtc.PreviousMouseOverIndex >= 0 && myIndex >= 0)
                    {
                        if (myIndex < rtc.PreviousMouseOverIndex)
                        {
                            direct = Controls.Direction.DecreasePageNum;
                        }
                        else if (myIndex > rtc.PreviousMouseOverIndex)
                        {
                            direct = Controls.Direction.IncreasePageNum;
                        }

                        if (direct == Controls.Direction.DecreasePageNum)
                        {
                            //prepare this page and the previous one
                            string sss = null;
                            LoadBookControlInputData sicd = null;
                            List<string[]> passer = new List<string[]>();

                            sicd = new LoadBookControlInputData();
                            sicd.IsKeying = true;

                            // i = 0 adds this item and i = 1 adds the one before it, which is
                            // skipped at index 0; for myIndex 3 the list holds the ID arrays of
                            // items 3 then 2. The single-value fields of sicd are overwritten on
                            // each pass, so they end with the last item added (item 2 here), while
                            // MouseOverRightTabItemTag always names the hovered item.
                            for (int i = 0; i <= 1; i++)
                            {
                                if (myIndex - i >= 0)
                                {
                                    sss = (rtc.Items[myIndex - i] as RightTabItem).Tag.ToString();

                                    sWightTabInfo = null;
                                    for (int j = 0; j < tabInfos.sdf34dsfsd.Count; j++)
                                    {
                                        if (tabInfos.sdf34dsfsd[j].dsf3r3d == sss)
                                        {
                                            sWightTabInfo = tabInfos.sdf34dsfsd[j];
                                            break;
                                        }
                                    }

                                    // Each ID array holds four values in a fixed order:
                                    // fgfdgdfgfddf, ghjntytyertre, ghfghfg545, then dsf3r3d.
                                    string[] eachSelIDs = new string[4] { sWightTabInfo.fgfdgdfgfddf, sWightTabInfo.ghjntytyertre, sWightTabInfo.ghfghfg545, sWightTabInfo.dsf3r3d };

                                    sicd.WorkingLibID = sWightTabInfo.fgfdgdfgfddf;
                                    sicd.SelectedTopCatID = sWightTabInfo.ghjntytyertre;
                                    sicd.SelectedSubCatID = sWightTabInfo.ghfghfg545;
                                    sicd.SelectedBookID = null;
                                    sicd.IsMouseOverRightTabItem = true;
                                    sicd.IsPreLoadingOne = true;
                                    sicd.MouseOverRightTabItemTag = this.Tag.ToString();

                                    passer.Add(eachSelIDs);
                                }
                            }

                            // The request is published only when at least one item was collected,
                            // and it replaces any earlier request.
                            if (passer.Count > 0)
                            {
                                sicd.ToBeLoadedBookControlIDs = passer;
                                TobePreloadedBookInputData = sicd;
                            }
                        }
                        else if (direct == Controls.Direction.IncreasePageNum)
                        {
                            //prepare this page and the next one
                            string sss = null;
                            LoadBookControlInputData sicd = null;
                            List<string[]> passer = new List<string[]>();

                            sicd = new LoadBookControlInputData();
                            sicd.IsKeying = true;

                            // This mirrors the branch above, adding this item and then the next
                            // one unless myIndex is the last index; for myIndex 3 in a strip of 4
                            // items, only item 3 is added.
                            for (int i = 0; i <= 1; i++)
                            {
                                if (myIndex + i < rtc.Items.Count)
                                {
                                    sss = (rtc.Items[myIndex + i] as RightTabItem).Tag.ToString();

                                    sWightTabInfo = null;
                                    for (int j = 0; j < tabInfos.sdf34dsfsd.Count; j++)
                                    {
                                        if (tabInfos.sdf34dsfsd[j].dsf3r3d == sss)
                                        {
                                            sWightTabInfo = tabInfos.sdf34dsfsd[j];
                                            break;
                                        }
                                    }

                                    string[] eachSelIDs = new string[4] { sWightTabInfo.fgfdgdfgfddf, sWightTabInfo.ghjntytyertre, sWightTabInfo.ghfghfg545, sWightTabInfo.dsf3r3d };

                                    sicd.WorkingLibID = sWightTabInfo.fgfdgdfgfddf;
                                    sicd.SelectedTopCatID = sWightTabInfo.ghjntytyertre;
                                    sicd.SelectedSubCatID = sWightTabInfo.ghfghfg545;
                                    sicd.SelectedBookID = null;
                                    sicd.IsMouseOverRightTabItem = true;
                                    sicd.IsPreLoadingOne = true;
                                    sicd.MouseOverRightTabItemTag = this.Tag.ToString();

                                    passer.Add(eachSelIDs);
                                }
                            }

                            if (passer.Count > 0)
                            {
                                sicd.ToBeLoadedBookControlIDs = passer;
                                TobePreloadedBookInputData = sicd;
                            }
                        }
                    }
                    else
                    {
                        //if no direction, just load itself
                        List<string[]> passer = new List<string[]>();

                        // This path is reached when there is no earlier hover index or this item
                        // was not found in the strip. The request then holds only the entry found
                        // for this.Tag above, so passer always has exactly one element here.
                        LoadBookControlInputData sicd = new LoadBookControlInputData();
                        sicd.IsKeying = true;

                        string[] eachSelIDs = new string[4] { sWightTabInfo.fgfdgdfgfddf, sWightTabInfo.ghjntytyertre, sWightTabInfo.ghfghfg545, sWightTabInfo.dsf3r3d };

                        sicd.WorkingLibID = sWightTabInfo.fgfdgdfgfddf;
                        sicd.SelectedTopCatID = sWightTabInfo.ghjntytyertre;
                        sicd.SelectedSubCatID = sWightTabInfo.ghfghfg545;
                        sicd.SelectedBookID = null;
                        sicd.IsMouseOverRightTabItem = true;
                        sicd.IsPreLoadingOne = true;
                        sicd.MouseOverRightTabItemTag = this.Tag.ToString();

                        passer.Add(eachSelIDs);

                        if (passer.Count > 0)
                        {
                            sicd.ToBeLoadedBookControlIDs = passer;
                            TobePreloadedBookInputData = sicd;
                        }
                    }





                    // The index is stored even when it is -1, in which case the next hover takes
                    // the no-direction path.
                    rtc.PreviousMouseOverIndex = myIndex;
                }
            }

            // This block does not depend on the hovered tab: it syncs the book control's
            // df45324654rdfgddfgd record with the control's own ew4r324dsfsd entry, and only while
            // the control is visible and enabled.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
            {
                SyleVia.Controls.BookControl myBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (myBookControl != null && myBookControl.IsVisible && myBookControl.IsEnabled && myBookControl.ew4r324dsfsd != null && myBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    // For the same book, ctime is refreshed with the current tick count on every
                    // hover, but updatestatus is reset to None only when the page number actually
                    // changes.
                    if (myBookControl.ew4r324dsfsd.dsf3r3d == myBookControl.df45324654rdfgddfgd.BookID)
                    {
                        //only update pagenum
                        DateTime aNow = DateTime.Now;
                        myBookControl.df45324654rdfgddfgd.ctime = aNow.Ticks;

                        if (myBookControl.df45324654rdfgddfgd.PageNum != myBookControl.ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            myBookControl.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                            myBookControl.df45324654rdfgddfgd.PageNum = myBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        // For a different book, the record takes the new BookID and page and is
                        // reset to None unconditionally.
                        DateTime aNow = DateTime.Now;
                        myBookControl.df45324654rdfgddfgd.ctime = aNow.Ticks;

                        myBookControl.df45324654rdfgddfgd.BookID = myBookControl.ew4r324dsfsd.dsf3r3d;
                        myBookControl.df45324654rdfgddfgd.updatestatus = Controls.PageUpdateStatus.None;
                        myBookControl.df45324654rdfgddfgd.PageNum = myBookControl.ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
            }
        }

        /// <summary>
        /// IsHighLighted is true only while the adorner is being built and returns to false at the
        /// end. If the item is not yet loaded, nothing is drawn and the flag is left true.
        /// </summary>
        public void CreateHighLightAdorner()
        {
            IsHighLighted = true;
            if (this.IsLoaded && IsHighLighted)
            {
                RemoveRightTabHighLightAdorner();

                // The layer belongs to the strip, not to this item. It is kept in _adornerLayer so
                // that RemoveRightTabHighLightAdorner later searches the same layer, and clearing
                // first means repeated calls never stack highlights.
                _adornerLayer = AdornerLayer.GetAdornerLayer(allControls.dsfssdf34r23423);
                if (_adornerLayer != null)
                {
                    _RightTabHighLightAdorner = new RightTabItemHighLightAdorner(this, 0.35, _adornerLayer);

                    if (_RightTabHighLightAdorner != null)
                    {
                        _adornerLayer.Add(_RightTabHighLightAdorner);
                    }
                }

                IsHighLighted = false;
            }
        }
        /// <summary>
        /// Removes every RightTabItemHighLightAdorner attached to this item in the stored layer,
        /// not just the tracked one, then clears both fields regardless. With no stored layer,
        /// which is the state after any earlier call, it does nothing.
        /// </summary>
        private void RemoveRightTabHighLightAdorner()
        {
            if (_adornerLayer != null)
            {
                Adorner[] adorners = _adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (var v in adorners)
                    {
                        if (v != null && v is RightTabItemHighLightAdorner)
                        {
                            _adornerLayer.Remove(v);
                        }
                    }
                }
            }


            if (_RightTabHighLightAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_RightTabHighLightAdorner);
                _RightTabHighLightAdorner = null;
                _adornerLayer = null;
            }

            _RightTabHighLightAdorner = null;
            _adornerLayer = null;
        }

        /// <summary>
        /// Makes a deep copy by saving the element to a XAML string and parsing it back. Anything
        /// XamlWriter does not serialize, such as event handlers, is missing from the copy, and the
        /// caller must cast the result.
        /// </summary>
        public static object CloneElement(object elementToClone)
        {
            return System.Windows.Markup.XamlReader.Load(new System.Xml.XmlTextReader(new System.IO.StringReader(System.Windows.Markup.XamlWriter.Save(elementToClone))));
        }
        /// <summary>
        /// The walk starts from the parent, so the element itself is never returned even if it is a
        /// T. The result is the nearest visual ancestor of type T, or null once the walk passes the
        /// root.
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;

            while (dObj != null)
            {
                if (dObj is T)
                    return dObj as T;

                dObj = VisualTreeHelper.GetParent(dObj);
            }

            return null;
        }
    }
}
