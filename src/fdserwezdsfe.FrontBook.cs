/*
 * Keeps one BookControl in sfsdrfsdfrerewr in front and the rest hidden, keyed by a string ID.
 * Setting fgdf8567546 to an ID looks for the control whose Tag and ew4r324dsfsd.dsf3r3d both equal
 * it. On a match it stores the ID in dsfsdaf34324 and the index in sdfsadrf4rwe, shows that
 * control at z-index 9999, and hides, disables and lowers the others. Setting null instead empties
 * the control at sdfsadrf4rwe and keeps it shown. Reading dsfwsdrfr3432 (or bookControl) returns
 * the control at sdfsadrf4rwe, but first reapplies the same front/back state if it has drifted.
 * Both paths share sdfsadrf4rwe and dsfsdaf34324.
 */
using SyleVia;
using SyleVia.Controls;
using SyleVia.Tab.Right;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        /// <summary>
        /// Front book ID. The getter only reads dsfsdaf34324, and all the work is in the setter.
        /// The setter does anything only when the application's main window is a mainWindow;
        /// otherwise the assignment is dropped and the stored ID stays as it was.
        /// </summary>
        public string fgdf8567546
        {
            get
            {
                return dsfsdaf34324;
            }
            set
            {
                if (System.Windows.Application.Current.MainWindow is mainWindow)
                {
                    // Each assignment switches the left tool bar to the selector tool, and checks
                    // its button when the button exists. This includes null and a repeat of the
                    // current ID.
                    SyleVia.Interface.LeftToolBar.ActiveTool = Zoom.ToolType.Selector;

                    if (System.Windows.Application.Current.MainWindow is mainWindow &&
                        (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar != null &&
                        (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
                    }

                    if (value != null)
                    {
                        // sdfsdf34234vf takes every non-null value, even one that matches no
                        // control below, so it can hold an ID that dsfsdaf34324 never receives.
                        sdfsdf34234vf = value;

                        // The timer is built once, lazily, with a 0.2 second interval and a single
                        // Tick handler. Later sets reuse it, so the handler is not attached twice.
                        if (UpDateLeftCustomRightTabSelectedItemsTimer == null)
                        {
                            UpDateLeftCustomRightTabSelectedItemsTimer = new DispatcherTimer();

                            UpDateLeftCustomRightTabSelectedItemsTimer.Interval = TimeSpan.FromSeconds(0.2);

                            UpDateLeftCustomRightTabSelectedItemsTimer.Tick += UpDateLeftCustomRightTabSelectedItemsTimer_Tick;
                        }

                        // The timer is restarted only when it is idle. EntryCounter goes back to 0
                        // each time the timer is switched on, while a set during a running cycle
                        // leaves both the counter and the timer alone. This runs before any
                        // matching, so the timer starts even when the ID is not found.
                        if (UpDateLeftCustomRightTabSelectedItemsTimer != null &&
                            !UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled)
                        {
                            EntryCounter = 0;

                            UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = true;

                            UpDateLeftCustomRightTabSelectedItemsTimer.Start();
                        }

                        // Fast path for re-setting the ID already in front: the current control's
                        // Tag text and its data's dsf3r3d must both equal value. It returns at the
                        // end without scanning and without the note view check. If the control is
                        // already visible, only the two data flags below are touched.
                        if (value == dsfsdaf34324 && sfsdrfsdfrerewr[sdfsadrf4rwe].Tag != null &&
                            sfsdrfsdfrerewr[sdfsadrf4rwe].Tag.ToString() == value &&
                            sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd != null &&
                            sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dsf3r3d == value)
                        {
                            // When fgh43486bgrd4 is false and gfhgf5645654fghgf is set,
                            // fghfdg54645ghfg is cleared. The book data is then passed on its own
                            // in an ImportFileArg to sfdsij34ijijdisfjij3432dfs.
                            if (sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.fgh43486bgrd4 ==
                                false && sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.gfhgf5645654fghgf != null)
                            {
                                sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.fghfdg54645ghfg = false;

                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(
                                    new ImportFileArg { BookList = { sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd } });
                            }

                            // dfgd43vcbv65435fg34 is raised here for the front book. The loops
                            // that hide the other controls lower it on their data.
                            if (sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dfgd43vcbv65435fg34 == false)
                            {
                                sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                            }

                            // Only a control that was not Visible gets the full re-show: it is
                            // enabled, its zoom is restored, it is raised, and the rest are
                            // hidden.
                            if (sfsdrfsdfrerewr[sdfsadrf4rwe].Visibility != Visibility.Visible)
                            {
                                sfsdrfsdfrerewr[sdfsadrf4rwe].IsHitTestVisible = true;

                                sfsdrfsdfrerewr[sdfsadrf4rwe].IsEnabled = true;

                                sfsdrfsdfrerewr[sdfsadrf4rwe].Visibility = Visibility.Visible;

                                BookControl theBookControl = sfsdrfsdfrerewr[sdfsadrf4rwe];

                                // Zoom is restored from the four values saved in the book data,
                                // with false as the last argument. This happens only when
                                // sdfs3432dfgsdfsfd32sfds is false and gfhgf5645654fghgf is
                                // present.
                                if (theBookControl.sdfs3432dfgsdfsfd32sfds == false && theBookControl != null &&
                                    theBookControl.ew4r324dsfsd != null && theBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                {
                                    theBookControl.myZoom.ReSetAccordingToSavedSizeAndScroll(theBookControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                                        theBookControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                                        theBookControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                                        theBookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                                }

                                // 9999 puts the front control above its siblings, which the loop
                                // below sets to 1.
                                Panel.SetZIndex(sfsdrfsdfrerewr[sdfsadrf4rwe],
                                    9999);

                                BookData.dfsdfderew theBookData = sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd;

                                // SecuredText is shown only when every listed data condition holds
                                // and fdg4357i7nbvn23865 is under 150. For example, 120 with all
                                // the flags met shows it, while 150, or any failed flag, hides it.
                                // Hidden rather than Collapsed keeps its layout space.
                                if (theBookData != null && theBookData.gfhgf5645654fghgf != null &&
                                    theBookData.dgf43543fdgfdf == false && theBookData.dfg435fdgdf43 == false &&
                                    theBookData.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 &&
                                    theBookData.fdg43gjhgf5 && theBookData.fdg4357i7nbvn23865 < 150d &&
                                    sfsdrfsdfrerewr[sdfsadrf4rwe].SecuredText != null)
                                {
                                    sfsdrfsdfrerewr[sdfsadrf4rwe].SecuredText.Visibility = Visibility.Visible;
                                }
                                else if (sfsdrfsdfrerewr[sdfsadrf4rwe].SecuredText != null)
                                {
                                    sfsdrfsdfrerewr[sdfsadrf4rwe].SecuredText.Visibility = Visibility.Hidden;
                                }

                                // Every other control is disabled, blocked from hit testing,
                                // stripped of its context menu, hidden and dropped to z-index 1,
                                // and its digit popup is hidden. Its current page image,
                                // igosooerweoowg[slsooejgoemg], is hidden and lowered too when it
                                // has any page images.
                                for (int i = 0; i < sfsdrfsdfrerewr.Count; i++)
                                {
                                    if (i != sdfsadrf4rwe)
                                    {
                                        sfsdrfsdfrerewr[i].IsHitTestVisible = false;

                                        sfsdrfsdfrerewr[i].IsEnabled = false;

                                        sfsdrfsdfrerewr[i].ContextMenu = null;

                                        sfsdrfsdfrerewr[i].HideDigitPopup();

                                        sfsdrfsdfrerewr[i].Visibility = Visibility.Hidden;

                                        if (sfsdrfsdfrerewr[i].igosooerweoowg.Count > 0)
                                        {
                                            Panel.SetZIndex(sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg], 1);

                                            sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg].Visibility = Visibility.Hidden;
                                        }

                                        Panel.SetZIndex(sfsdrfsdfrerewr[i], 1);
                                    }

                                    // The flag is lowered on the other books' data so that it
                                    // stays with the front book.
                                    if (i != sdfsadrf4rwe && sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34)
                                    {
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                    }
                                }
                            }

                            return;
                        }

                        // Full switch: the first control whose Tag, cast to string, and whose
                        // data's dsf3r3d both equal value becomes the front one. The cast requires
                        // a string Tag; any other type throws InvalidCastException. If nothing
                        // matches, dsfsdaf34324, sdfsadrf4rwe and every control keep their state.
                        for (int i = 0; i < sfsdrfsdfrerewr.Count; i++)
                        {
                            if (sfsdrfsdfrerewr[i].Tag != null && sfsdrfsdfrerewr[i].ew4r324dsfsd != null &&
                                    (System.String)sfsdrfsdfrerewr[i].Tag == value &&
                                sfsdrfsdfrerewr[i].ew4r324dsfsd.dsf3r3d == value)
                            {
                                // The ID and index are stored only on a match, before any later
                                // step reads sdfsadrf4rwe.
                                dsfsdaf34324 = value;

                                sdfsadrf4rwe = i;

                                sfsdrfsdfrerewr[i].IsHitTestVisible = true;

                                sfsdrfsdfrerewr[i].IsEnabled = true;

                                sfsdrfsdfrerewr[i].Visibility = Visibility.Visible;

                                BookControl theBookControl = sfsdrfsdfrerewr[i];

                                if (theBookControl.sdfs3432dfgsdfsfd32sfds == false && theBookControl != null &&
                                    theBookControl.ew4r324dsfsd != null && theBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                {
                                    theBookControl.myZoom.ReSetAccordingToSavedSizeAndScroll(theBookControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                                        theBookControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                                        theBookControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                                        theBookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                                }

                                Panel.SetZIndex(sfsdrfsdfrerewr[i],
                                    9999);

                                // With loaded content (gfhgf5645654fghgf set) and at least one
                                // page image, the image at slsooejgoemg is raised and shown. The
                                // others are hidden and lowered to 1.
                                if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null &&
                                    sfsdrfsdfrerewr[i].igosooerweoowg != null && sfsdrfsdfrerewr[i].igosooerweoowg.Count > 0)
                                {
                                    Panel.SetZIndex(sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg],
                                        9999);

                                    sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg].Visibility = Visibility.Visible;

                                    for (int j = 0; j < sfsdrfsdfrerewr[i].igosooerweoowg.Count; j++)
                                    {
                                        if (j != sfsdrfsdfrerewr[i].slsooejgoemg)
                                        {
                                            if (sfsdrfsdfrerewr[i].igosooerweoowg[j].Visibility == Visibility.Visible)
                                            {
                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].Visibility = Visibility.Hidden;
                                            }

                                            Panel.SetZIndex(sfsdrfsdfrerewr[i].igosooerweoowg[j], 1);


                                            // An image whose TagInfo names a BookID other than
                                            // this book's dsf3r3d loses its Tag and Source and is
                                            // laid out again at once. This empties a page that
                                            // still holds another book's image. Images without a
                                            // TagInfo Tag are left as they are.
                                            if (sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag != null &&
                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag is TagInfo &&
                                                (sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag as TagInfo).BookID !=
                                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dsf3r3d)
                                            {
                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag = null;

                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].Source = null;

                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].InvalidateArrange();

                                                sfsdrfsdfrerewr[i].igosooerweoowg[j].UpdateLayout();
                                            }
                                        }
                                    }
                                }


                                // At most one of four display methods runs, chosen in this order.
                                // sdferwerews runs when content is loaded,
                                // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false,
                                // fdg43gjhgf5 is true, and dgf43543fdgfdf and dfg435fdgdf43 are
                                // false. sdferwerwes3ed3 runs when gfhgf5645654fghgf is null,
                                // dsfsdfjowpdsfnow when dgf43543fdgfdf is true, and erewrweerw
                                // otherwise. For example, loaded data with dgf43543fdgfdf true
                                // fails the first test and reaches dsfsdfjowpdsfnow. With null
                                // data none of them runs.
                                if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.fdg43gjhgf5 &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dgf43543fdgfdf == false &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dfg435fdgdf43 == false)
                                {
                                    sfsdrfsdfrerewr[i].sdferwerews();
                                }
                                else if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf == null)
                                {
                                    sfsdrfsdfrerewr[i].sdferwerwes3ed3();
                                }
                                else if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dgf43543fdgfdf)
                                {
                                    sfsdrfsdfrerewr[i].dsfsdfjowpdsfnow();
                                }
                                else if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null)
                                {
                                    sfsdrfsdfrerewr[i].erewrweerw();
                                }

                                // The import call happens only when dfgd43vcbv65435fg34 was false,
                                // so re-selecting a book whose flag is still raised does not
                                // trigger it again. The flag is then raised.
                                if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 == false)
                                {
                                    if (sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.fgh43486bgrd4 == false)
                                    {
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.fghfdg54645ghfg = false;

                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(
                                            new ImportFileArg { BookList = { sfsdrfsdfrerewr[i].ew4r324dsfsd } });
                                    }

                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                                }

                                // This loop uses sdfsadrf4rwe, just set to i, to lower every other
                                // control. Unlike the fast path's loop, it checks igosooerweoowg
                                // for null before reading Count.
                                for (int j = 0; j < sfsdrfsdfrerewr.Count; j++)
                                {
                                    if (j != sdfsadrf4rwe)
                                    {
                                        sfsdrfsdfrerewr[j].IsHitTestVisible = false;

                                        sfsdrfsdfrerewr[j].IsEnabled = false;

                                        sfsdrfsdfrerewr[j].ContextMenu = null;

                                        sfsdrfsdfrerewr[j].HideDigitPopup();

                                        sfsdrfsdfrerewr[j].Visibility = Visibility.Hidden;

                                        if (sfsdrfsdfrerewr[j].igosooerweoowg != null && sfsdrfsdfrerewr[j].igosooerweoowg.Count > 0)
                                        {
                                            Panel.SetZIndex(sfsdrfsdfrerewr[j].igosooerweoowg[sfsdrfsdfrerewr[j].slsooejgoemg],
                                                1);
                                        }

                                        if (sfsdrfsdfrerewr[j].igosooerweoowg != null && sfsdrfsdfrerewr[j].igosooerweoowg.Count > 0)
                                        {
                                            sfsdrfsdfrerewr[j].igosooerweoowg[sfsdrfsdfrerewr[j].slsooejgoemg].Visibility = Visibility.Hidden;
                                        }

                                        Panel.SetZIndex(sfsdrfsdfrerewr[j], 1);
                                    }

                                    if (j != sdfsadrf4rwe && sfsdrfsdfrerewr[j].ew4r324dsfsd != null && sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34)
                                    {
                                        sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                    }
                                }

                                // The scan stops at the first match, so a later control carrying
                                // the same ID is never brought forward.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Null clears the front ID but keeps sdfsadrf4rwe, so the control in that
                        // slot is emptied in place and stays shown as the blank front control.
                        // sdfsadrf4rwe must index an existing control in sfsdrfsdfrerewr here.
                        dsfsdaf34324 = value;

                        if (sfsdrfsdfrerewr[sdfsadrf4rwe] != null)
                        {
                            sfsdrfsdfrerewr[sdfsadrf4rwe].IsHitTestVisible = true;

                            sfsdrfsdfrerewr[sdfsadrf4rwe].IsEnabled = true;

                            // With the Tag cleared, neither the setter's matching nor the getter's
                            // Tag test will take this control for any ID until it is tagged again.
                            sfsdrfsdfrerewr[sdfsadrf4rwe].Tag = null;

                            // The control is reset through its own methods in this order.
                            // erwerwerewrwe runs once here and again after the control is made
                            // visible below.
                            sfsdrfsdfrerewr[sdfsadrf4rwe].reowooswelwser();

                            sfsdrfsdfrerewr[sdfsadrf4rwe].erwerwerewrwe();

                            sfsdrfsdfrerewr[sdfsadrf4rwe].sdfs3432dfgsdfsfd32sfds = false;

                            sfsdrfsdfrerewr[sdfsadrf4rwe].hdooweoseerc();

                            sfsdrfsdfrerewr[sdfsadrf4rwe].HidePageNumLabel();

                            sfsdrfsdfrerewr[sdfsadrf4rwe].HideDigitPopup();

                            // The book data is detached in three steps: its flag is lowered,
                            // jkdfppo3por3kjldfksdf00342jdf00203 is called on it, and the
                            // reference is dropped. Every later step therefore sees ew4r324dsfsd
                            // as null.
                            if (sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd != null)
                            {
                                sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;

                                sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();

                                sfsdrfsdfrerewr[sdfsadrf4rwe].ew4r324dsfsd = null;
                            }

                            sfsdrfsdfrerewr[sdfsadrf4rwe].Visibility = Visibility.Visible;

                            sfsdrfsdfrerewr[sdfsadrf4rwe].erwerwerewrwe();

                            Panel.SetZIndex(sfsdrfsdfrerewr[sdfsadrf4rwe],
                                9999);

                            // Every page image is emptied: its Tag is cleared, a BitmapImage
                            // source is frozen before Source is set to null, the layout is
                            // refreshed, and the image is then hidden at z-index 1.
                            for (int i = 0; i < sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg.Count; i++)
                            {
                                sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Tag = null;

                                if (sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Source != null &&
                                    sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Source is System.Windows.Media.Imaging.BitmapImage)
                                {
                                    (sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                                }

                                sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Source = null;

                                sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].InvalidateArrange();

                                sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].UpdateLayout();

                                sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i].Visibility = Visibility.Hidden;

                                Panel.SetZIndex(sfsdrfsdfrerewr[sdfsadrf4rwe].igosooerweoowg[i], 1);
                            }

                            // The main window's fast-loading control is hidden, if present, only
                            // in this null path.
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.HideFastLoadingBookControl();
                            }

                            // This is the same method the matching path picks when
                            // gfhgf5645654fghgf is null.
                            sfsdrfsdfrerewr[sdfsadrf4rwe].sdferwerwes3ed3();

                            // Other controls are hidden and disabled as in the non-null path, but
                            // their z-index and page images are left as they were. The flag is
                            // cleared on all the remaining book data.
                            for (int i = 0; i < sfsdrfsdfrerewr.Count; i++)
                            {
                                if (i != sdfsadrf4rwe)
                                {
                                    sfsdrfsdfrerewr[i].IsHitTestVisible = false;

                                    sfsdrfsdfrerewr[i].IsEnabled = false;

                                    sfsdrfsdfrerewr[i].ContextMenu = null;

                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Hidden;

                                    sfsdrfsdfrerewr[i].HideDigitPopup();
                                }

                                if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34)
                                {
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                }
                            }
                        }
                    }


                    // This runs after both branches; the fast-path return and the non-mainWindow
                    // case skip it. The note view is reset when its CreatedBookNoteID differs from
                    // the front ID, or when both are null. For example, note ID A with front ID B
                    // resets, A with A keeps it, and null with null resets. After an unmatched ID
                    // the front ID is unchanged, so the comparison uses the previous one.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl != null)
                    {
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.CreatedBookNoteID != dsfsdaf34324)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.ReSetNoteViewControl();
                        }
                        else if (dsfsdaf34324 == null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).MyNoteViewControl.ReSetNoteViewControl();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The control in front under the name the tool bar uses (same as dsfwsdrfr3432).
        /// </summary>
        public BookControl bookControl
        {
            get { return dsfwsdrfr3432; }
        }

        /// <summary>
        /// Returns the front control. When a read finds the front/back state out of step, it
        /// reapplies that state, so reading this property can show, hide and re-enable controls,
        /// move sdfsadrf4rwe and start an import call.
        /// </summary>
        public BookControl dsfwsdrfr3432
        {
            get
            {
                // An empty list returns null before any indexing.
                if (sfsdrfsdfrerewr.Count == 0)
                {
                    return null;
                }

                // The front ID is read through fgdf8567546's getter, that is, dsfsdaf34324. When
                // it is null, everything below is skipped down to the final fallback, which after
                // a null set returns the emptied control.
                if (fgdf8567546 != null)
                {
                    // Only the Tag is compared here, not dsf3r3d. The search below and the setter
                    // compare both.
                    if (sfsdrfsdfrerewr[sdfsadrf4rwe].Tag != null &&
                    sfsdrfsdfrerewr[sdfsadrf4rwe].Tag.ToString() == fgdf8567546)
                    {
                        // The control counts as out of step if it is not Visible, not enabled or
                        // not hit-testable. Only then is the whole list rearranged; otherwise it
                        // is returned unchanged.
                        if (sfsdrfsdfrerewr[sdfsadrf4rwe].Visibility != Visibility.Visible ||
                            sfsdrfsdfrerewr[sdfsadrf4rwe].IsEnabled == false ||
                            sfsdrfsdfrerewr[sdfsadrf4rwe].IsHitTestVisible == false)
                        {
                            // One pass sets both sides. The other controls are hidden, disabled,
                            // blocked from hit testing, lowered to 1 and have their popups hidden
                            // and flags cleared, while the front one is shown, enabled and raised
                            // to 9999. Page images and context menus are not touched in this pass.
                            for (int i = 0; i < sfsdrfsdfrerewr.Count; i++)
                            {
                                if (i != sdfsadrf4rwe)
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Hidden;

                                    sfsdrfsdfrerewr[i].IsEnabled = false;

                                    sfsdrfsdfrerewr[i].IsHitTestVisible = false;

                                    sfsdrfsdfrerewr[i].HideDigitPopup();

                                    Panel.SetZIndex(sfsdrfsdfrerewr[i], 1);

                                    if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34)
                                    {
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                    }
                                }
                                else
                                {
                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Visible;

                                    sfsdrfsdfrerewr[i].IsEnabled = true;

                                    sfsdrfsdfrerewr[i].IsHitTestVisible = true;

                                    Panel.SetZIndex(sfsdrfsdfrerewr[i],
                                        9999);

                                    if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 == false)
                                    {
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                                    }

                                    // Here the import call depends only on gfhgf5645654fghgf and
                                    // fgh43486bgrd4. Whether dfgd43vcbv65435fg34 was already
                                    // raised does not matter, since it was raised just above.
                                    if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null &&
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.fgh43486bgrd4 == false)
                                    {
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.fghfdg54645ghfg = false;

                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(
                                            new ImportFileArg { BookList = { sfsdrfsdfrerewr[i].ew4r324dsfsd } });
                                    }

                                    BookControl theBookControl = sfsdrfsdfrerewr[i];

                                    if (theBookControl.sdfs3432dfgsdfsfd32sfds == false && theBookControl != null &&
                                        theBookControl.ew4r324dsfsd != null && theBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                    {
                                        theBookControl.myZoom.ReSetAccordingToSavedSizeAndScroll(theBookControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                                            theBookControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                                            theBookControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                                            theBookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                                    }
                                }
                            }
                        }

                        // The control is returned whether or not the repair above ran.
                        return sfsdrfsdfrerewr[sdfsadrf4rwe];
                    }
                    else
                    {
                        // A Tag mismatch means the index is stale. This scans for the control
                        // whose Tag text and data dsf3r3d both match the front ID, as the setter
                        // does.
                        if (fgdf8567546 != null)
                        {
                            for (int i = 0; i < sfsdrfsdfrerewr.Count; i++)
                            {
                                if (sfsdrfsdfrerewr[i].Tag != null &&
                                    sfsdrfsdfrerewr[i].Tag.ToString() == fgdf8567546 &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd != null &&
                                    sfsdrfsdfrerewr[i].ew4r324dsfsd.dsf3r3d == fgdf8567546)
                                {
                                    sfsdrfsdfrerewr[i].IsHitTestVisible = true;

                                    sfsdrfsdfrerewr[i].IsEnabled = true;

                                    sfsdrfsdfrerewr[i].Visibility = Visibility.Visible;

                                    Panel.SetZIndex(sfsdrfsdfrerewr[i],
                                        9999);


                                    // The index is moved to the found control, so reading the
                                    // getter can change sdfsadrf4rwe.
                                    sdfsadrf4rwe = i;

                                    // The import call, the flag raise and the zoom restore all
                                    // happen only when dfgd43vcbv65435fg34 was false.
                                    if (sfsdrfsdfrerewr[i].ew4r324dsfsd != null && sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 == false)
                                    {
                                        if (sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null &&
                                            sfsdrfsdfrerewr[i].ew4r324dsfsd.fgh43486bgrd4 == false)
                                        {
                                            sfsdrfsdfrerewr[i].ew4r324dsfsd.fghfdg54645ghfg = false;

                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(
                                                new ImportFileArg { BookList = { sfsdrfsdfrerewr[i].ew4r324dsfsd } });
                                        }

                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.dfgd43vcbv65435fg34 = true;

                                        BookControl theBookControl = sfsdrfsdfrerewr[i];

                                        if (theBookControl.sdfs3432dfgsdfsfd32sfds == false && theBookControl != null &&
                                            theBookControl.ew4r324dsfsd != null && theBookControl.ew4r324dsfsd.gfhgf5645654fghgf != null)
                                        {
                                            theBookControl.myZoom.ReSetAccordingToSavedSizeAndScroll(theBookControl.ew4r324dsfsd.fdg4357i7nbvn23865,
                                                theBookControl.ew4r324dsfsd.dfgdf546bvca6554ghf,
                                                theBookControl.ew4r324dsfsd.fgdhdfg43bvsaiunve43,
                                                theBookControl.ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                                        }
                                    }

                                    // Page images are handled as in the setter's match path,
                                    // except that a BitmapImage source of another book is frozen
                                    // before it is dropped.
                                    if (sfsdrfsdfrerewr[i].igosooerweoowg.Count > 0 && sfsdrfsdfrerewr[i].ew4r324dsfsd != null &&
                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.gfhgf5645654fghgf != null)
                                    {
                                        Panel.SetZIndex(sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg],
                                            9999);

                                        sfsdrfsdfrerewr[i].igosooerweoowg[sfsdrfsdfrerewr[i].slsooejgoemg].Visibility = Visibility.Visible;

                                        for (int j = 0; j < sfsdrfsdfrerewr[i].igosooerweoowg.Count; j++)
                                        {
                                            if (j != sfsdrfsdfrerewr[i].slsooejgoemg)
                                            {
                                                if (sfsdrfsdfrerewr[i].igosooerweoowg[j].Visibility == Visibility.Visible)
                                                {
                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].Visibility = Visibility.Hidden;
                                                }

                                                Panel.SetZIndex(sfsdrfsdfrerewr[i].igosooerweoowg[j], 1);


                                                if (sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag != null &&
                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag is TagInfo &&
                                                    (sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag as TagInfo).BookID !=
                                                        sfsdrfsdfrerewr[i].ew4r324dsfsd.dsf3r3d)
                                                {
                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].Tag = null;

                                                    if (sfsdrfsdfrerewr[i].igosooerweoowg[j].Source != null &&
                                                        sfsdrfsdfrerewr[i].igosooerweoowg[j].Source is System.Windows.Media.Imaging.BitmapImage)
                                                    {
                                                        (sfsdrfsdfrerewr[i].igosooerweoowg[j].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                                                    }

                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].Source = null;

                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].InvalidateArrange();

                                                    sfsdrfsdfrerewr[i].igosooerweoowg[j].UpdateLayout();
                                                }
                                            }
                                        }
                                    }


                                    // The other controls are hidden, disabled, stripped of context
                                    // menus and lowered, but their current page images are left as
                                    // they are, unlike in the setter.
                                    for (int j = 0; j < sfsdrfsdfrerewr.Count; j++)
                                    {
                                        if (j != sdfsadrf4rwe)
                                        {
                                            sfsdrfsdfrerewr[j].IsHitTestVisible = false;

                                            sfsdrfsdfrerewr[j].IsEnabled = false;

                                            sfsdrfsdfrerewr[j].ContextMenu = null;

                                            sfsdrfsdfrerewr[j].HideDigitPopup();

                                            sfsdrfsdfrerewr[j].Visibility = Visibility.Hidden;

                                            Panel.SetZIndex(sfsdrfsdfrerewr[j], 1);

                                            if (sfsdrfsdfrerewr[j].ew4r324dsfsd != null &&
                                                sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34)
                                            {
                                                sfsdrfsdfrerewr[j].ew4r324dsfsd.dfgd43vcbv65435fg34 = false;
                                            }
                                        }
                                    }

                                    return sfsdrfsdfrerewr[sdfsadrf4rwe];
                                }
                            }
                        }
                    }
                }

                // Fallback for a null front ID, or for an ID that no control matches: the control
                // at sdfsadrf4rwe is returned as it stands, with no rearranging.
                if (sfsdrfsdfrerewr[sdfsadrf4rwe] != null)
                {
                    return sfsdrfsdfrerewr[sdfsadrf4rwe];
                }

                // default(BookControl) is null.
                return default(BookControl);
            }
        }
    }
}
