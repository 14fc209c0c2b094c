/*
 * Loads sharper page images into the Image elements held in igosooerweoowg, keeps a highlight
 * adorner on the current one, and reacts to visibility changes, wheel and mouse movement.
 * UpdateSuperFineImageControlUI reads encoded page bytes through ew4r324dsfsd, decodes them into a
 * frozen BitmapImage and stamps the slot with a TagInfo carrying book ID, page number and
 * ImageType. Those TagInfo tags are the shared state that the visibility handler and ReduceSize
 * later read to decide which slots to empty. The visibility handler restores or saves the zoom and
 * scroll values kept on ew4r324dsfsd and starts or stops the image timers. Mouse movement stamps
 * df45324654rdfgddfgd with the current book, page and time through rseorowoeooose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Documents;
using SyleVia.Zoom;

namespace SyleVia.Controls
{
    public partial class BookControl : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Replaces the bitmap in slot slsooejgoemg of the control carried by bkData, choosing
        /// between two image types. Super2 is requested (second argument true) only when
        /// bkData.IsLoadSuper2 is set and the saved zoom rate fdg4357i7nbvn23865 is at least 300;
        /// otherwise Super is requested (false). For example, at zoom 250 a slot already tagged
        /// Super for the same book and page is left alone, while at zoom 300 with IsLoadSuper2 the
        /// same slot is reloaded as Super2. Any exception ends the method silently through the
        /// empty catch.
        /// </summary>
        private void UpdateSuperFineImageControlUI(UpDateBookControlBackGroundWorkerInputData bkData)
        {
            try
            {
                if (bkData == null)
                {
                    return;
                }
                BookControl bookControl = bkData.ToBeLoadedBookControl;

                if (bookControl is BookControl == false)
                {
                    return;
                }
                if (bookControl.Tag == null || bookControl.ew4r324dsfsd == null || bookControl.ew4r324dsfsd.gfhgf5645654fghgf == null ||
                    bookControl.ew4r324dsfsd.dgf43543fdgfdf == true)
                {
                    return;
                }
                // This call runs before the flag test below, so the test sees whatever state the
                // call leaves on ew4r324dsfsd.
                bookControl.ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
                // For this exact flag combination the control hands off to sdferwerews and no
                // image is touched; clearing the local reference does not affect the caller's
                // control.
                if (bookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false &&
                    bookControl.ew4r324dsfsd.fdg43gjhgf5 == true && bookControl.ew4r324dsfsd.dgf43543fdgfdf == false &&
                    bookControl.ew4r324dsfsd.dfg435fdgdf43 == false)
                {
                    bookControl.sdferwerews();
                    bookControl = null;
                    return;
                }

                // OrderNum picks which Image element in igosooerweoowg is replaced, and iPageNum
                // is both compared with and written into that element's TagInfo.
                int OrderNum = bookControl.slsooejgoemg;//之前图像的是排第几
                int iPageNum = bookControl.ew4r324dsfsd.dfg43dfg4534dfg;//图像的编码
                if (bookControl.igosooerweoowg == null || bookControl.igosooerweoowg.Count == 0)
                {
                    return;
                }
                //如果新的图像和已经有的图像相同则返回
                if (bookControl.igosooerweoowg[OrderNum].Tag != null && (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).imgType == ImageType.Super2 &&
                    (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).BookID == bookControl.ew4r324dsfsd.dsf3r3d &&
                    (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).PageNum == iPageNum)
                {
                    return;
                }
                // A Super image only counts as current below zoom 300; at 300 or more the method
                // carries on, so a Super slot can be upgraded to Super2, or reloaded as Super
                // again when IsLoadSuper2 is false.
                if (bookControl.igosooerweoowg[OrderNum].Tag != null && (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).imgType == ImageType.Super &&
                    bookControl.ew4r324dsfsd.fdg4357i7nbvn23865 < 300 &&
                    (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).BookID == bookControl.ew4r324dsfsd.dsf3r3d &&
                    (bookControl.igosooerweoowg[OrderNum].Tag as TagInfo).PageNum == iPageNum)
                {
                    return;
                }
                //避免新的图像加载后尺寸与界面不，导致错位扭曲
                if (bkData.IsLoadSuper2 == true && bookControl.ew4r324dsfsd.fdg4357i7nbvn23865 >= 300)
                {
                    // The returned object's sdfsd34235fgrs33 byte array is what gets decoded
                    // below; nothing changes on screen if either the object or its bytes are null.
                    BookData.sdfjmsi3io2jijdkfjds jbg = bookControl.ew4r324dsfsd.shdfhjkk23983748237jdshfjsdhu7832sd(iPageNum, true);
                    if (jbg != null)
                    {
                        if (jbg.sdfsd34235fgrs33 != null)
                        {
                            if (bookControl.igosooerweoowg[OrderNum].Source != null
                                && bookControl.igosooerweoowg[OrderNum].Source is BitmapImage
                                && (bookControl.igosooerweoowg[OrderNum].Source as BitmapImage).CanFreeze == true)
                            {
                                (bookControl.igosooerweoowg[OrderNum].Source as BitmapImage).Freeze();
                            }

                            // Source and Tag are cleared and layout forced before decoding, so if
                            // decoding throws the slot is left empty and untagged rather than
                            // holding the old image under a stale tag.
                            bookControl.igosooerweoowg[OrderNum].Source = null;
                            bookControl.igosooerweoowg[OrderNum].Tag = null;
                            bookControl.igosooerweoowg[OrderNum].InvalidateArrange();
                            bookControl.igosooerweoowg[OrderNum].UpdateLayout();

                            using (MemoryStream pngstm = new MemoryStream(jbg.sdfsd34235fgrs33))
                            {
                                System.Windows.Media.Imaging.BitmapImage _OriImg = new System.Windows.Media.Imaging.BitmapImage();
                                _OriImg.BeginInit();
                                // OnLoad makes the bitmap read the whole stream during EndInit,
                                // which is why the MemoryStream can be disposed at the end of the
                                // using block while the image stays valid.
                                _OriImg.CacheOption = BitmapCacheOption.OnLoad;
                                _OriImg.CreateOptions = BitmapCreateOptions.None;
                                _OriImg.StreamSource = pngstm;
                                _OriImg.EndInit();
                                if (_OriImg != null)
                                {
                                    bookControl.igosooerweoowg[OrderNum].Source = _OriImg;

                                    //原始图像删除掉
                                    if (jbg != null)
                                    {
                                        // Dropping the byte array reference here leaves only the
                                        // decoded bitmap in memory for this page.
                                        jbg.sdfsd34235fgrs33 = null;
                                    }
                                    jbg = null;
                                    // StreamSource must be cleared before Freeze, because a frozen
                                    // BitmapImage no longer accepts property changes.
                                    _OriImg.StreamSource = null;

                                    //freeze row image
                                    if (_OriImg.CanFreeze == true)
                                    {
                                        // Freezing makes the bitmap read-only, so WPF can share it
                                        // without change tracking.
                                        _OriImg.Freeze();
                                    }
                                }
                            }
                            // The tag is written only when a source is actually present, so a
                            // TagInfo on a slot always describes the image it is showing.
                            if (bookControl.igosooerweoowg[OrderNum].Source != null)
                            {
                                bookControl.igosooerweoowg[OrderNum].Tag = new TagInfo(bookControl.ew4r324dsfsd.dsf3r3d, iPageNum, ImageType.Super2);
                            }
                        }
                    }
                }
                else
                {
                    // Unlike the Super2 branch, this branch also forces the slot visible and
                    // enabled before assigning the new source.
                    BookData.sdfjmsi3io2jijdkfjds jbg = bookControl.ew4r324dsfsd.shdfhjkk23983748237jdshfjsdhu7832sd(iPageNum, false);

                    if (jbg != null)
                    {
                        if (jbg.sdfsd34235fgrs33 != null)
                        {
                            if (bookControl.igosooerweoowg[OrderNum].Source != null
                                && bookControl.igosooerweoowg[OrderNum].Source is BitmapImage
                                && (bookControl.igosooerweoowg[OrderNum].Source as BitmapImage).CanFreeze == true)
                            {
                                (bookControl.igosooerweoowg[OrderNum].Source as BitmapImage).Freeze();
                            }

                            bookControl.igosooerweoowg[OrderNum].Source = null;
                            bookControl.igosooerweoowg[OrderNum].Tag = null;
                            bookControl.igosooerweoowg[OrderNum].InvalidateArrange();
                            bookControl.igosooerweoowg[OrderNum].UpdateLayout();

                            using (MemoryStream pngstm = new MemoryStream(jbg.sdfsd34235fgrs33))
                            {
                                System.Windows.Media.Imaging.BitmapImage _OriImg = new System.Windows.Media.Imaging.BitmapImage();
                                _OriImg.BeginInit();
                                _OriImg.CacheOption = BitmapCacheOption.OnLoad;
                                _OriImg.CreateOptions = BitmapCreateOptions.None;
                                _OriImg.StreamSource = pngstm;
                                _OriImg.EndInit();
                                if (_OriImg != null)
                                {
                                    bookControl.igosooerweoowg[OrderNum].Visibility = Visibility.Visible;
                                    bookControl.igosooerweoowg[OrderNum].IsEnabled = true;

                                    bookControl.igosooerweoowg[OrderNum].Source = _OriImg;

                                    //原始图像删除掉
                                    if (jbg != null)
                                    {
                                        jbg.sdfsd34235fgrs33 = null;
                                    }
                                    jbg = null;
                                    _OriImg.StreamSource = null;

                                    //freeze row image
                                    if (_OriImg.CanFreeze == true)
                                    {
                                        _OriImg.Freeze();
                                    }
                                }
                            }
                            if (bookControl.igosooerweoowg[OrderNum].Source != null)
                            {
                                // Tagging as Super lets the duplicate checks above skip reloading
                                // this page while zoom stays below 300.
                                bookControl.igosooerweoowg[OrderNum].Tag = new TagInfo(bookControl.ew4r324dsfsd.dsf3r3d, iPageNum, ImageType.Super);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #region highlight adorner
        /// <summary>
        /// IsHighLighted is set first and stays true when the control is not loaded or has no
        /// images. When the adorner can be placed, any old one is removed, a BookHighLightAdorner
        /// is attached over the image at slsooejgoemg, and the flag is cleared again even if no
        /// adorner layer was found.
        /// </summary>
        public void CreateHighLightAdorner()
        {
            //mark the bookfile is highlighted
            IsHighLighted = true;

            if (this.IsLoaded == true && IsHighLighted == true)
            {
                if (igosooerweoowg != null && igosooerweoowg.Count > 0)
                {
                    RemoveHighLightAdorner();
                    _adornerLayer = AdornerLayer.GetAdornerLayer(igosooerweoowg[slsooejgoemg]);
                    if (_adornerLayer != null)
                    {
                        _BookHighLightAdorner = new BookHighLightAdorner(igosooerweoowg[slsooejgoemg], _adornerLayer);
                        if (_BookHighLightAdorner != null)
                        {
                            _adornerLayer.Add(_BookHighLightAdorner);
                        }
                    }
                    IsHighLighted = false;
                }
            }
        }
        /// <summary>
        /// Removes highlight adorners in two ways: any BookHighLightAdorner the layer reports for
        /// this control, then the instance tracked in _BookHighLightAdorner. Whatever path is
        /// taken, both fields end up null, so a following CreateHighLightAdorner always fetches a
        /// fresh layer.
        /// </summary>
        private void RemoveHighLightAdorner()
        {
            if (_adornerLayer != null)
            {
                Adorner[] singleAdors = _adornerLayer.GetAdorners(this);
                if (singleAdors != null)
                {
                    foreach (Adorner n in singleAdors)
                    {
                        if (n != null && n is BookHighLightAdorner)
                        {
                            _adornerLayer.Remove(n);
                        }
                    }
                }
            }
            if (_BookHighLightAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_BookHighLightAdorner);
                _BookHighLightAdorner = null;
                _adornerLayer = null;
            }
            _BookHighLightAdorner = null;
            _adornerLayer = null;
        }
        #endregion
        /// <summary>
        /// Handles three cases: becoming visible with a loaded, usable book restores zoom and
        /// overlays; becoming hidden saves zoom; becoming visible without a usable book resets zoom
        /// to 100. The final block then stops timers and releases bitmaps whenever the control is
        /// hidden and sdfs3432dfgsdfsfd32sfds is false.
        /// </summary>
        private void BookControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
            {
                return;
            }
            #region  hide the fastloadingbookcontrol
            if (this.IsVisible == true)
            {
                // The fast-loading control is hidden whenever this control becomes visible,
                // whatever state the book is in.
                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl != null &&
                    (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.Visibility == Visibility.Visible)
                {
                    (Application.Current.MainWindow as mainWindow).MyFastLoadingBookControl.HideFastLoadingBookControl();
                }
            }
            #endregion

            if (this.IsVisible == true && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null
                && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true &&
                ew4r324dsfsd.dgf43543fdgfdf == false && ew4r324dsfsd.dfg435fdgdf43 == false)
            {
                //decide if clear the note popup
                if (ew4r324dsfsd.dfg435fgddfg45754dfg343 == false)
                {
                    myZoom.ShowNoteButton.IsChecked = false;
                }
                //is reopen again
                if (sdfs3432dfgsdfsfd32sfds == false)
                {
                    // A zoom of 0.0 means none was saved, so it falls back to 100 before
                    // restoring; a book opened for the first time therefore shows at 100.
                    if (ew4r324dsfsd.fdg4357i7nbvn23865 == 0.0)
                    {
                        ew4r324dsfsd.fdg4357i7nbvn23865 = 100;
                    }
                    // Restores the zoom rate plus the vertical and horizontal offsets that the
                    // hidden branch below saved from myZoom.
                    myZoom.ReSetAccordingToSavedSizeAndScroll(ew4r324dsfsd.fdg4357i7nbvn23865, ew4r324dsfsd.dfgdf546bvca6554ghf, ew4r324dsfsd.fgdhdfg43bvsaiunve43, ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                }
                if (igosooerweoowg != null && igosooerweoowg.Count > 0 && slsooejgoemg >= 0)
                {
                    // The text-select, note and search-highlight canvases are sized to the current
                    // image's rendered size; this is skipped while ActualWidth or ActualHeight is
                    // 0 or NaN, as before the first layout pass.
                    double n = igosooerweoowg[slsooejgoemg].ActualWidth;
                    double _height = igosooerweoowg[slsooejgoemg].ActualHeight;
                    if (n > 0 && _height > 0 &&
                        Double.IsNaN(n) == false && Double.IsNaN(_height) == false)
                    {
                        TextSelectCanvas.Width = n;
                        TextSelectCanvas.Height = _height;
                        // The same dfgd43vcbv65435fg34 flag gates both the text-select canvas here
                        // and the image update timer below.
                        if (ew4r324dsfsd.dfgd43vcbv65435fg34 == true)
                        {
                            if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector ||
                                SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.TextSelector)
                            {
                                this.TextSelectCanvas.Visibility = Visibility.Visible;
                                if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.TextSelector)
                                {
                                    TextSelectCanvas.Cursor = System.Windows.Input.Cursors.IBeam;
                                }
                                else if (SyleVia.Interface.LeftToolBar.ActiveTool == ToolType.Selector)
                                {
                                    TextSelectCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
                                }
                            }
                        }
                        this.NoteCanvas.Width = n;
                        this.NoteCanvas.Height = _height;
                        this.SearchHighlightCanvas.Width = n;
                        this.SearchHighlightCanvas.Height = _height;
                    }
                }
                //update the super image
                if (ew4r324dsfsd.dfgd43vcbv65435fg34 == true && (UpdateImageTimer == null || UpdateImageTimer.IsEnabled == false))
                {
                    // The timer is created once with a 0.8 second interval and reused; it is only
                    // restarted when it is not already running.
                    if (UpdateImageTimer == null)
                    {
                        UpdateImageTimer = new DispatcherTimer();
                        UpdateImageTimer.Interval = TimeSpan.FromSeconds(0.8);
                        UpdateImageTimer.Tick += new EventHandler(this.UpdateBookImageTimer_Tick);
                    }
                    try
                    {
                        if (UpdateImageTimer != null)
                        {
                            UpdateImageTimer.IsEnabled = true;
                            UpdateImageTimer.Start();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (sdfs3432dfgsdfsfd32sfds == false && this.IsVisible == false)
            {
                // Saving the zoom rate and scroll offsets here is the counterpart of the restore
                // done when the control becomes visible again.
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (ew4r324dsfsd.dgf43543fdgfdf == false && ew4r324dsfsd.dfg435fdgdf43 == false
                        && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true)
                    {
                        ew4r324dsfsd.fdg4357i7nbvn23865 = myZoom.ZmRate;
                        ew4r324dsfsd.dfgdf546bvca6554ghf = myZoom.VerticalOffset;
                        ew4r324dsfsd.fgdhdfg43bvsaiunve43 = myZoom.HorizontalOffset;
                        ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                    }
                }
            }
            else if (sdfs3432dfgsdfsfd32sfds == false && this.IsVisible == true && ew4r324dsfsd != null)
            {
                // Any of these states means the book cannot be shown at its saved view, so zoom
                // and scroll go back to 100 and zero.
                if (ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf == true
                    || ew4r324dsfsd.dfg435fdgdf43 == true || ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
                {
                    //reset zoom,it is the most common book control
                    myZoom.ReSetAccordingToSavedSizeAndScroll(100, 0, 0, 0, false);
                }
            }

            // Hiding stops all three image timers; TimerEntryCounter is reset and IsFirstTime set
            // so the next start behaves as a first load.
            if (sdfs3432dfgsdfsfd32sfds == false && this.IsVisible == false)
            {
                if (UpdateImageTimer != null)
                {
                    UpdateImageTimer.Stop();
                    UpdateImageTimer.IsEnabled = false;
                }
                if (UpdateImageFirstTimer != null)
                {
                    TimerEntryCounter = 0;
                    UpdateImageFirstTimer.Stop();
                    UpdateImageFirstTimer.IsEnabled = false;
                }
                if (UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled == true)
                {
                    IsFirstTime = true;
                    UpdateCurrentImageTimer.IsEnabled = false;
                    UpdateCurrentImageTimer.Stop();
                }
                //the book is not loaded somehow still in background
                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    // With no book data, every slot holding a BitmapImage is emptied and untagged;
                    // slots whose source is not a BitmapImage are left as they are.
                    for (int r = 0; r < igosooerweoowg.Count; r++)
                    {
                        if (igosooerweoowg[r].Source != null && igosooerweoowg[r].Source is BitmapImage)
                        {
                            if ((igosooerweoowg[r].Source as BitmapImage).CanFreeze == true)
                            {
                                (igosooerweoowg[r].Source as BitmapImage).Freeze();
                            }
                            igosooerweoowg[r].Tag = null;
                            igosooerweoowg[r].Source = null;
                            igosooerweoowg[r].InvalidateArrange();
                            igosooerweoowg[r].UpdateLayout();
                        }
                    }
                }
                //the book is loaded,just show it now
                //or original shows it and the book is finished loading some where
                else if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null &&
                    ew4r324dsfsd.dgf43543fdgfdf == false && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true)
                {
                    // With the book loaded, slots tagged with this book's ID keep their bitmaps,
                    // while untagged slots or slots tagged with another book ID are emptied.
                    string ID1 = ew4r324dsfsd.dsf3r3d;
                    int iPageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    for (int r = 0; r < igosooerweoowg.Count; r++)
                    {
                        if (igosooerweoowg[r].Source != null && igosooerweoowg[r].Source is BitmapImage)
                        {
                            if ((igosooerweoowg[r].Source as BitmapImage).CanFreeze == true)
                            {
                                (igosooerweoowg[r].Source as BitmapImage).Freeze();
                            }
                            if (igosooerweoowg[r].Tag == null || (igosooerweoowg[r].Tag as TagInfo).BookID != ID1)
                            {
                                igosooerweoowg[r].Tag = null;
                                igosooerweoowg[r].Source = null;
                                igosooerweoowg[r].InvalidateArrange();
                                igosooerweoowg[r].UpdateLayout();
                            }
                        }
                    }
                }

                #region to hide the popup and search image.20140220
                // The loading indicator on the main window is stopped only when its sigoeolwo flag
                // is set.
                if (sdfs3432dfgsdfsfd32sfds == false)
                {
                    if (Application.Current.MainWindow is mainWindow)
                    {
                        if ((Application.Current.MainWindow as mainWindow).sigoeolwo == true)
                        {
                            (Application.Current.MainWindow as mainWindow).StopLoadingSigns();
                        }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Without a Tag or book data, every slot is emptied. Otherwise slots are emptied only when
        /// this control's Tag text equals id, and then only those untagged or tagged with a page
        /// other than the current one; with current page 5 and slots tagged 4, 5 and 6, only 4 and
        /// 6 are cleared. A Tag that is not a TagInfo is kept.
        /// </summary>
        public void ReduceSize(string id)
        {
            if (this.Tag == null || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                for (int i = 0; i < igosooerweoowg.Count; i++)
                {
                    igosooerweoowg[i].Source = null;
                    igosooerweoowg[i].Tag = null;
                    igosooerweoowg[i].InvalidateArrange();
                    igosooerweoowg[i].UpdateLayout();
                }
            }
            else
            {
                if (ew4r324dsfsd.gfhgf5645654fghgf != null && this.Tag.ToString() == id)
                {
                    for (int i = 0; i < igosooerweoowg.Count; i++)
                    {
                        if (igosooerweoowg[i].Tag == null)
                        {
                            igosooerweoowg[i].Source = null;
                            igosooerweoowg[i].Tag = null;
                            igosooerweoowg[i].InvalidateArrange();
                            igosooerweoowg[i].UpdateLayout();
                        }
                        else
                        {
                            TagInfo _tagInfo = igosooerweoowg[i].Tag as TagInfo;

                            if (_tagInfo != null && _tagInfo.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                            {
                                igosooerweoowg[i].Source = null;
                                igosooerweoowg[i].Tag = null;
                                igosooerweoowg[i].InvalidateArrange();
                                igosooerweoowg[i].UpdateLayout();
                            }
                        }
                    }
                }
            }
        }
        private void BookControl_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // With more than 400 image slots the wheel event is marked handled and returns at
            // once, so no further wheel handling runs for it.
            if (igosooerweoowg.Count > 400)
            {
                e.Handled = true;
                return;
            }
            if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf == true
                || ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                return;
            }
            // While the note text box is being edited, the digit popup is left open.
            if (NoteTextBox.IsNoteTextBoxWorking == true)
            {
                return;
            }

            if (this.IsMouseOver == true && e.Delta > 0)
            {
                long TickStart = DateTime.Now.Ticks;
            }
            HideDigitPopup();
        }
        /// <summary>
        /// Records the current time on df45324654rdfgddfgd. For the same book, a page change also
        /// stores the new page and resets updatestatus to None; for a different book, ID, page and
        /// status are all rewritten. Nothing happens if either object is null.
        /// </summary>
        public void rseorowoeooose()
        {
            if (ew4r324dsfsd != null && df45324654rdfgddfgd != null && ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
            {
                DateTime yy = DateTime.Now;
                df45324654rdfgddfgd.ctime = yy.Ticks;
                if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                {
                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                    df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }
            else
            {
                if (df45324654rdfgddfgd != null && ew4r324dsfsd != null)
                {
                    DateTime yy = DateTime.Now;
                    df45324654rdfgddfgd.ctime = yy.Ticks;
                    df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                    df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                    df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                }
            }
        }
        private void BookControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || ew4r324dsfsd.dgf43543fdgfdf == true
                || ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                return;
            }
            DateTime xx = DateTime.Now;
            long CurrentTicks = xx.Ticks;
            // A negative dfg43dfg345f43 means no start time is stored yet, so the first qualifying
            // move records the current ticks.
            if (ew4r324dsfsd.dfgd43vcbv65435fg34 == true && ew4r324dsfsd.dfg43dfg345f43 < 0)
            {
                DateTime x = DateTime.Now;
                ew4r324dsfsd.dfg43dfg345f43 = x.Ticks;
            }
            if (ew4r324dsfsd.dfg43dfg345f43 > 0)
            {
                // Once 10 seconds have passed since that stamp, every later move makes the call,
                // because the stamp is not reset here; Math.Abs keeps the test working if the
                // clock moves backwards. A move 9.9 seconds after the stamp does nothing, one at
                // 10 seconds makes the call.
                if (TimeSpan.FromTicks(Math.Abs(CurrentTicks - ew4r324dsfsd.dfg43dfg345f43)).TotalSeconds >= 10)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xcvnjnj3e88348isjfk3s(ew4r324dsfsd);
                }
            }
            // The page already matching UpdatedBookID and UpdatedBookPageNum needs no new stamp.
            if (ew4r324dsfsd.dsf3r3d == UpdatedBookID && UpdatedBookPageNum == ew4r324dsfsd.dfg43dfg4534dfg)
            {
                return;
            }
            // Moves made while a mouse button is held or a navigation key is down are ignored, so
            // only idle pointer movement refreshes the record.
            if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed
                || Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }
            if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) ||
                Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right)
                || Keyboard.IsKeyDown(Key.PageDown) || Keyboard.IsKeyDown(Key.PageUp))
            {
                return;
            }
            if (this.IsVisible == true && this.IsEnabled == true && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null
                && ew4r324dsfsd.dgf43543fdgfdf == false &&
                ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true)
            {
                rseorowoeooose();
            }
        }
    }
}
