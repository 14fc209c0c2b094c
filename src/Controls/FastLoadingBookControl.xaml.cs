/*
 * Shows one book page at a time from a cache of five Image slots (img0 to img4), each tagged with
 * a FastTagInfo that names the library, categories, book and page it holds. LoadThisPage first
 * looks for a slot whose tag matches the request and brings it to the front. Otherwise it picks a
 * slot to reuse (an empty one, then one holding another book, then one chosen by IdxNum distance
 * and direction), decodes the page bytes into it and tags it. AddThisPage fills a slot the same
 * way without showing it, so a later LoadThisPage for that page finds it cached.
 * SelectedImageIndex marks the shown slot, and Visibility plus Panel ZIndex decide which slot or
 * overlay image (password, error, background) is on top. imgList is only filled in the Loaded
 * handler, so methods that use a slot return early or do nothing before then.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using SyleVia.BookData;

#endregion

namespace SyleVia.Controls
{
    public partial class FastLoadingBookControl : UserControl
    {
        /// <summary>
        /// Backing value for SelectedImageIndex; it may be out of range for imgList, which the
        /// getter hides by returning 0.
        /// </summary>
        int selectedImageIndex;

        /// <summary>
        /// Index in imgList of the slot currently shown; LoadThisPage and the Show and Hide methods
        /// lower and hide the slot at this index before changing it.
        /// </summary>
        public int SelectedImageIndex
        {
            get 
            {
                // Any stored value outside 0..Count-1 reads as 0, and that includes every read
                // before Loaded fills imgList (Count 0), so indexing imgList with it is only valid
                // once imgList has items.
                if (selectedImageIndex < 0)
                {
                    return 0;
                }
                if (selectedImageIndex >= imgList.Count)
                {
                    return 0;
                }
                return selectedImageIndex;
            }
            set 
            {
                // Out-of-range values are ignored rather than clamped: with five slots, setting 7
                // keeps the old index, and before Loaded every set is ignored because Count is 0.
                if (value >= 0 && value<imgList.Count)
                {
                    selectedImageIndex = value;
                }
            }
        }

        /// <summary>
        /// Filled with img0..img4 in FastLoadingBookControl_Loaded, so it is empty until the control has
        /// loaded. Code that indexes into it must check Count first.
        /// </summary>
        public List<System.Windows.Controls.Image> imgList = new List<System.Windows.Controls.Image>();

        public SyleVia.BookData.dfsdfderew LoadedBook;
        /// <summary>
        /// Found by name in the Loaded handler; it stays null if the visual tree has no element
        /// named PageNumLabel, which turns both page-label methods into no-ops.
        /// </summary>
        private Label pgeNumLabel;
        private RepeatButton pageDownButton;
        private RepeatButton pageUpButton;

        public FastLoadingBookControl()
        {
            // In the designer the constructor stops before InitializeComponent, so named parts
            // such as img0 and myZoom stay null and the Loaded handler is never attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) { return; }

            this.InitializeComponent();

            // FindChild walks the visual tree, so imgList and the named lookups are gathered on
            // Loaded rather than here.
            this.Loaded += new RoutedEventHandler(FastLoadingBookControl_Loaded);

            // Focusable lets the control take keyboard focus, and a null FocusVisualStyle stops
            // WPF from drawing its focus rectangle around it.
            this.Focusable = true;

            this.FocusVisualStyle = null;
        }

        /// <summary>
        /// Collapses every slot and the control itself and drops their ZIndex to 1; LoadThisPage
        /// raises the control and a slot again. The selected slot is handled first and then once
        /// more inside the loop over all slots.
        /// </summary>
        public void HideFastLoadingBookControl()
        {
            Panel.SetZIndex(this, 1);

            if (imgList.Count > 0)
            {
                Panel.SetZIndex(imgList[SelectedImageIndex], 1);
                imgList[SelectedImageIndex].Visibility = Visibility.Collapsed;
            }

            for (int i = 0; i < imgList.Count; i++)
            {
                Panel.SetZIndex(imgList[i], 1);
                imgList[i].Visibility = Visibility.Collapsed;
            }
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// 点击某一页
        /// </summary>
        /// <param name="lbdata"></param>
        public void LoadThisPage(FastTagInfo lbdata)
        {
            if (lbdata == null)
            {
                return;
            }
            // A request missing any of the four ids cannot be matched against slot tags, so the
            // call does nothing.
            if (lbdata.LibCatID == null || lbdata.TopCatID == null || lbdata.SubCatID == null || lbdata.BookID == null)
            {
                return;
            }
            if (!(Application.Current.MainWindow is SyleVia.mainWindow))
            {
                return;
            }

            // Sets the zoom viewer's sikiwoow flag and turns off both scroll bars before any slot
            // work, which still happens when the method then returns because imgList is empty.
            if (myZoom != null)
            {
                myZoom.sikiwoow = true;
                myZoom.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                myZoom.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }

            // Set when a cached slot already holds the requested page, which skips all decoding
            // below.
            bool flagHaveFound = false;

            if (imgList.Count == 0) { return; }

            #region isSavedByμ

            //如果在已经保存的页面集合里面存在，那么直接呈现出来
            for (int i = 0; i < imgList.Count; i++)
            {
                // All slots are hidden first so that only the slot picked below ends up visible.
                imgList[i].Visibility = System.Windows.Visibility.Hidden;
            }

            for (int i = 0; i < imgList.Count; i++)
            {
                if (imgList[i].Source != null)
                {
                    if (imgList[i].Tag != null)
                    {
                        FastTagInfo savedTag = imgList[i].Tag as FastTagInfo;
                        if (savedTag != null)
                        {
                            // A slot matches only when all four ids and the page number equal the
                            // request; IdxNum and the view settings are not compared.
                            if (savedTag.LibCatID == lbdata.LibCatID && savedTag.TopCatID == lbdata.TopCatID && savedTag.SubCatID == lbdata.SubCatID && savedTag.BookID == lbdata.BookID && savedTag.PageNum == lbdata.PageNum)
                            {
                                // The previously shown slot is lowered and hidden before
                                // SelectedImageIndex moves to the matching slot.
                                Panel.SetZIndex(imgList[SelectedImageIndex], 1);
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;

                                SelectedImageIndex = i;
                                myZoom.ResetZoomAndRotation();
                                // The zoom is reset and then the request's zoom rate, offsets and
                                // angle are applied; the same call is repeated after the control
                                // is made visible.
                                myZoom.ReSetAccordingToSavedSizeAndScroll(lbdata.ZoomRate, lbdata.verticalOffset, lbdata.horizontalOffset, lbdata.angle, true);

                                //图层提前,设置为可见
                                Panel.SetZIndex(imgList[SelectedImageIndex], 10000);
                                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;

                                {
                                    // The cached tag's total page count is refreshed from
                                    // LoadingBook.dfg435dfg345dfg43 before the label update, so
                                    // page 3 with a count of 120 shows "3 /120".
                                    if (lbdata.LoadingBook != null)
                                    {
                                        savedTag.TotalPageNum = lbdata.LoadingBook.dfg435dfg345dfg43;
                                    }
                                    UpdatePageNumLabel(savedTag.PageNum, savedTag.TotalPageNum);
                                    // Non-selected slots are collapsed here, whereas the decode
                                    // path below only hides them.
                                    for (int j = 0; j < imgList.Count; j++)
                                    {
                                        if (j != SelectedImageIndex)
                                        {
                                            imgList[j].Visibility = System.Windows.Visibility.Collapsed;
                                        }
                                    }
                                    this.Visibility = System.Windows.Visibility.Visible;
                                    // ZIndex 10000 raises the control within its parent panel; the
                                    // shown slot also got 10000 within the control.
                                    Panel.SetZIndex(this, 10000);
                                    myZoom.ReSetAccordingToSavedSizeAndScroll(lbdata.ZoomRate, lbdata.verticalOffset, lbdata.horizontalOffset, lbdata.angle, true);
                                }

                                flagHaveFound = true; 
                                break;
                            }
                        }
                    }
                }
            }
            // The method stops on a cache hit or when there is no book to decode from, and in both
            // cases the request's LoadingBook reference is cleared.
            if (flagHaveFound || lbdata.LoadingBook == null)
            {
                lbdata.LoadingBook = null;
                return;
            }
            #endregion

            #region 寻找可用页面，如果没有，那么就释放一个用掉紧接着一个可用页(Free烂显存!)

            // Slot to reuse, chosen by up to three rules in turn: the first empty slot, then the
            // first slot holding a different book, then one picked by IdxNum distance and
            // direction.
            int placeToUse = -1;
            for (int i = 0; i < imgList.Count; i++)
            {
                // A slot counts as empty when it has no image or no tag.
                if (imgList[i].Source == null || imgList[i].Tag == null)
                {
                    placeToUse = i;
                    break;
                }
            }
            //如果没有就清掉损掉某一本，但是其他的article是需要保留下来的
            if (placeToUse < 0)
            {
                for (int i = 0; i < imgList.Count; i++)
                {
                    if (imgList[i].Tag != null)
                    {
                        if (imgList[i].Tag is FastTagInfo)
                        {
                            // Only the four ids are compared, so a slot with another page of the
                            // same book is kept at this stage.
                            if ((imgList[i].Tag as FastTagInfo).LibCatID != lbdata.LibCatID || (imgList[i].Tag as FastTagInfo).TopCatID != lbdata.TopCatID || (imgList[i].Tag as FastTagInfo).SubCatID != lbdata.SubCatID || (imgList[i].Tag as FastTagInfo).BookID != lbdata.BookID)
                            {
                                placeToUse = i;
                                break;
                            }
                        }
                    }
                }
            }
            //如果还是没有新的可用位置，就根本方向，找之前的资源。否则就从最相关的位置出发
            if (placeToUse < 0)
            {
                // Reached only when every tagged slot belongs to the requested book. With no
                // direction the slot whose IdxNum is furthest from the request wins, and because
                // of >= a tie goes to the later slot: request 5 with slot values 3, 5, 7 gives
                // distances 2, 0, 2 and picks slot 2.
                if (lbdata.direction == Direction.None)//无需看是否前后滑动
                {
                    //找出一个和目前存储的RippleBook无冲突的槽位
                    int distance = 0;
                    for (int i = 0; i < imgList.Count; i++)
                    {
                        if (imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                        {
                            if ((Math.Abs((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum) >= distance))
                            {
                                distance = Math.Abs((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum);
                                placeToUse = i;
                            }
                        }
                    }
                }
                else if (lbdata.direction == Direction.DecreasePageNum)//向上平滑滑动
                {
                    //找出一个和目前存储的RippleBook无冲突的槽位
                    int distance = 0;
                    // When decreasing, the first pass keeps the slot with the largest non-negative
                    // IdxNum minus request, later slot on ties; request 5 with slots 4, 8, 6 gives
                    // -1, 3, 1 and picks slot 1.
                    for (int i = 0; i < imgList.Count; i++)
                    {
                        if (imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                        {
                            if ((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum >= distance)
                            {
                                distance = (imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum;
                                placeToUse = i;
                            }
                        }
                    }
                    // If every slot lies below the request, this pass takes the most negative
                    // difference instead, the slot furthest below.
                    if (placeToUse < 0)
                    {
                        distance = 0;
                        for (int i = 0; i < imgList.Count; i++)
                        {
                            if (imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                            {
                                if ((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum < distance)
                                {
                                    distance = (imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum;
                                    placeToUse = i;
                                }
                            }
                        }
                    }
                }
                else if (lbdata.direction == Direction.IncreasePageNum)//向下平滑滑动
                {
                    //找出一个和目前存储的RippleBook无冲突的槽位
                    int distance = 0;
                    // Increasing mirrors the decreasing case: the first pass keeps the most
                    // negative IdxNum minus request, so request 5 with slots 4, 6, 2 gives -1, 1,
                    // -3 and picks slot 2.
                    for (int i = 0; i < imgList.Count; i++)
                    {
                        if (imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                        {
                            if ((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum < distance)
                            {
                                distance = (imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum;
                                placeToUse = i;
                            }
                        }
                    }
                    // With no slot below the request, the fallback takes the largest non-negative
                    // difference.
                    if (placeToUse < 0)
                    {
                        distance = 0;
                        for (int i = 0; i < imgList.Count; i++)
                        {
                            if (imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                            {
                                if ((imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum >= distance)
                                {
                                    distance = (imgList[i].Tag as FastTagInfo).IdxNum - lbdata.IdxNum;
                                    placeToUse = i;
                                }
                            }
                        }
                    }
                }
            }
            // Slot 0 is the last resort, for example when no tag is a FastTagInfo or the direction
            // matches none of the three branches.
            if (placeToUse < 0) { placeToUse = 0; }
            //释放有空位的地方的资源(目前没有的，基本上为不存在的最差资源)

            Panel.SetZIndex(imgList[SelectedImageIndex], 1);
            imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;

            // The old slot is lowered and hidden before SelectedImageIndex moves, so it stays
            // hidden even if the checks below return without loading anything.
            SelectedImageIndex = placeToUse;

            if (lbdata.LoadingBook == null) { return; }
            // These three book fields gate decoding; when any of them fails, LoadingBook is
            // cleared and the newly selected slot stays hidden with its old content.
            if (lbdata.LoadingBook.gfhgf5645654fghgf == null || lbdata.LoadingBook.dgf43543fdgfdf || !lbdata.LoadingBook.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                lbdata.LoadingBook = null;
                return;
            }

            //只要有需要用到的位置，是已经装载着东西的位置，就要清掉之前装载的东西
            if (imgList[placeToUse].Source != null)
            {
                // Only a BitmapImage source is released: it is frozen if it can be, and both
                // Source and Tag are cleared so the slot counts as empty if decoding does not
                // follow.
                if (imgList[placeToUse].Source is System.Windows.Media.Imaging.BitmapImage)
                {
                    if ((imgList[placeToUse].Source as System.Windows.Media.Imaging.BitmapImage).CanFreeze)
                    {
                        (imgList[placeToUse].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                    }
                    imgList[placeToUse].Source = null;
                    imgList[placeToUse].Tag = null;
                }
            }

            //查到优先读取到的页面
            sdfjmsi3io2jijdkfjds mbi2 = lbdata.LoadingBook.adfsh92394uidsjfij328983724832ushdfjhu2783(lbdata.PageNum);
            // Three lookups on the book are tried in order, each only when the one before returned
            // null, all with the requested page number.
            if (mbi2 == null)
            {
                mbi2 = lbdata.LoadingBook.sdfjj39i289897384823dhfjhu287yrdhjnj878(lbdata.PageNum);
            }
            if (mbi2 == null)
            {
                mbi2 = lbdata.LoadingBook.afdsahi32ijdsnfjn3287864723hdfh72(lbdata.PageNum);
            }

            // The result is used only if it has bytes and its sdfsdf3432fdsvre and
            // sdfasd34234dfds43 equal the requested BookID and PageNum; otherwise nothing is shown
            // and the selected slot stays hidden.
            if (mbi2 != null && mbi2.sdfsd34235fgrs33 != null && mbi2.sdfsdf3432fdsvre == lbdata.BookID && mbi2.sdfasd34234dfds43 == lbdata.PageNum)
            {
                if (mbi2.sdfsd34235fgrs33 != null)
                {
                    using (MemoryStream stream = new MemoryStream(mbi2.sdfsd34235fgrs33))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad decodes the whole stream during EndInit, which lets the
                        // MemoryStream be disposed at the end of the using block while the image
                        // stays usable.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.CreateOptions = BitmapCreateOptions.None;
                        bitmapImage.StreamSource = stream;
                        bitmapImage.EndInit();

                        if (bitmapImage != null)
                        {
                            myZoom.ReSetAccordingToSavedSizeAndScroll(lbdata.ZoomRate, lbdata.verticalOffset, lbdata.horizontalOffset, lbdata.angle, true);

                            imgList[SelectedImageIndex].Source = bitmapImage;
                            // The encoded bytes are dropped from mbi2 once decoded, so the item no
                            // longer holds that copy.
                            mbi2.sdfsd34235fgrs33 = null;
                            mbi2 = null;
                            //必须做 否则读取某些文件会有异常
                            bitmapImage.StreamSource = null;

                            if (bitmapImage.CanFreeze)
                            {
                                // Freezing makes the bitmap immutable, which WPF requires before
                                // it can be shared across threads and which lets it skip change
                                // tracking.
                                bitmapImage.Freeze();
                            }
                        }
                    }
                    // The new tag records the request ids and IdxNum and copies zoom, offsets,
                    // angle and total page count from LoadingBook fields, so a later request can
                    // match the slot and label it.
                    FastTagInfo pageTag = new FastTagInfo();
                    pageTag.PageNum = lbdata.PageNum;
                    pageTag.BookID = lbdata.BookID;
                    pageTag.SubCatID = lbdata.SubCatID;
                    pageTag.TopCatID = lbdata.TopCatID;
                    pageTag.LibCatID = lbdata.LibCatID;
                    pageTag.IdxNum = lbdata.IdxNum;

                    if (lbdata.LoadingBook != null)
                    {
                        pageTag.ZoomRate = lbdata.LoadingBook.fdg4357i7nbvn23865;
                        pageTag.horizontalOffset = lbdata.LoadingBook.fgdhdfg43bvsaiunve43;
                        pageTag.verticalOffset = lbdata.LoadingBook.dfgdf546bvca6554ghf;
                        pageTag.angle = lbdata.LoadingBook.gfddf4578hnbv454ghfgd;
                        pageTag.TotalPageNum = lbdata.LoadingBook.dfg435dfg345dfg43;
                    }

                    imgList[SelectedImageIndex].Tag = pageTag;

                    UpdatePageNumLabel(pageTag.PageNum, pageTag.TotalPageNum);

                    lbdata.LoadingBook = null;
                }
                // The decoded slot is raised to 9999 and all others are hidden, while the
                // cache-hit path uses 10000.
                Panel.SetZIndex(imgList[SelectedImageIndex], 9999);
                imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Visible;

                for (int j = 0; j < imgList.Count; j++)
                {
                    if (j != SelectedImageIndex)
                    {
                        imgList[j].Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                myZoom.ResetZoomAndRotation();
                this.Visibility = System.Windows.Visibility.Visible;
                Panel.SetZIndex(this, 10000);
                myZoom.ReSetAccordingToSavedSizeAndScroll(lbdata.ZoomRate, lbdata.verticalOffset, lbdata.horizontalOffset, lbdata.angle, true);
            }
            // On the way out, any bytes still held by mbi2 are released.
            if (mbi2 != null)
            {
                if (mbi2.sdfsd34235fgrs33 != null)
                {
                    mbi2.sdfsd34235fgrs33 = null;
                }
                mbi2 = null;
            }
            #endregion
        }

        /// <summary>
        /// Decodes a page into a cache slot without changing SelectedImageIndex or any slot's
        /// visibility, so a later LoadThisPage with the same ids and page finds it as a cache hit.
        /// </summary>
        public void AddThisPage(SyleVia.BookData.sdfjmsi3io2jijdkfjds mbi2, string LibCatID, string TopCatID, string SubCatID, string BookID, int PageNum)
        {
            if (mbi2 == null || mbi2.sdfsd34235fgrs33==null)
            {
                return;
            }
            if (LibCatID == null || TopCatID ==null || SubCatID == null || BookID == null)
            {
                return;
            }
            // Bytes whose sdfsdf3432fdsvre or sdfasd34234dfds43 differ from the given BookID and
            // PageNum are rejected.
            if (mbi2.sdfsdf3432fdsvre != BookID || mbi2.sdfasd34234dfds43 != PageNum)
            {
                return;
            }
            if (imgList.Count == 0) { return; }

            //如果在已经保存的页面集合里面存在，那么直接呈现出来
                for (int i = 0; i < imgList.Count; i++)
                {
                    // A slot that already holds this exact page ends the call, so the same page is
                    // not decoded into a second slot.
                    if (imgList[i].Source != null)
                    {
                        if (imgList[i].Tag != null)
                        {
                            FastTagInfo savedTag = imgList[i].Tag as FastTagInfo;
                            if (savedTag != null)
                            {
                                if (savedTag.LibCatID == LibCatID && savedTag.TopCatID == TopCatID && savedTag.SubCatID == SubCatID && savedTag.BookID == BookID && savedTag.PageNum == PageNum)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

            #region 寻找可用页面，如果没有，那么就释放一个用掉紧接着一个可用页(Free烂显存!)

            int placeToUse = -1;
            
            if(placeToUse<0)
            {
                // These are the same first two reuse rules as in LoadThisPage; neither skips the
                // selected slot, so the shown slot can be chosen when it is empty or holds another
                // book.
                for (int i = 0; i < imgList.Count; i++)
                {
                    if (imgList[i].Source == null || imgList[i].Tag == null)
                    {
                        placeToUse = i;
                        break;
                    }
                }
            }
            //如果没有就清掉损掉某一本，但是其他的article是需要保留下来的
            if (placeToUse < 0)
            {
                for (int i = 0; i < imgList.Count; i++)
                {
                    if (imgList[i].Tag != null)
                    {
                        if (imgList[i].Tag is FastTagInfo)
                        {
                            if ((imgList[i].Tag as FastTagInfo).LibCatID != LibCatID || (imgList[i].Tag as FastTagInfo).TopCatID != TopCatID || (imgList[i].Tag as FastTagInfo).SubCatID != SubCatID || (imgList[i].Tag as FastTagInfo).BookID != BookID)
                            {
                                placeToUse = i;
                                break;
                            }
                        }
                    }
                }
            }

            // Position of the right-hand tab whose Tag text equals BookID, or -1; it stands in for
            // the request IdxNum that LoadThisPage uses.
            int indexOfBook = -1;
            //是当前显示的一本吗？
            if (((Application.Current.MainWindow as SyleVia.mainWindow).allControls != null && (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfssdf34r23423 != null))
            {
                SyleVia.Tab.Right.RightTabControl rtc = (Application.Current.MainWindow as SyleVia.mainWindow).allControls.dsfssdf34r23423;
                for (int i = 0; i < rtc.Items.Count; i++)
                {
                    if ((rtc.Items[i] as SyleVia.Tab.Right.RightTabItem).Tag != null && (rtc.Items[i] as SyleVia.Tab.Right.RightTabItem).Tag.ToString() == BookID)
                    {
                        indexOfBook = i;
                        break;
                    }
                }
            }
            
            //如果还是没有新的可用位置，就根本方向，找之前的资源。否则就从最相关的位置出发
            if (placeToUse < 0 && indexOfBook >= 0)
            {
                    //找出一个和目前存储的RippleBook无冲突的槽位
                    int distance = 0;
                    // Third rule: among slots other than the selected one, take the one whose
                    // IdxNum is furthest from indexOfBook, later slot on ties; with indexOfBook 2,
                    // slot 0 selected and IdxNums 2, 0, 4, slots 1 and 2 both give 2 and slot 2
                    // wins.
                    for (int i = 0; i < imgList.Count; i++)
                    {
                        if (i != SelectedImageIndex && imgList[i].Tag != null && imgList[i].Tag is FastTagInfo)
                        {
                            if ((Math.Abs((imgList[i].Tag as FastTagInfo).IdxNum - indexOfBook) >= distance))
                            {
                                distance = Math.Abs((imgList[i].Tag as FastTagInfo).IdxNum - indexOfBook);
                                placeToUse = i;
                            }
                        }
                    }
            }
            // When the book has no tab, nothing is decoded, so no slot is cleared below.
            if (placeToUse < 0) { placeToUse = 0; }
            //释放有空位的地方的资源(目前没有的，基本上为不存在的最差资源)
            //只要有需要用到的位置，是已经装载着东西的位置，就要清掉之前装载的东西
            if (indexOfBook >= 0 && imgList[placeToUse].Source != null)
            {
                if (imgList[placeToUse].Source is System.Windows.Media.Imaging.BitmapImage)
                {
                    if ((imgList[placeToUse].Source as System.Windows.Media.Imaging.BitmapImage).CanFreeze)
                    {
                        (imgList[placeToUse].Source as System.Windows.Media.Imaging.BitmapImage).Freeze();
                    }
                    imgList[placeToUse].Source = null;
                    imgList[placeToUse].Tag = null;
                }
            }

            if (mbi2 != null && mbi2.sdfsd34235fgrs33 != null && indexOfBook>=0)
            {
                using (MemoryStream stream = new MemoryStream(mbi2.sdfsd34235fgrs33))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.CreateOptions = BitmapCreateOptions.None;
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();

                    if (bitmapImage != null)
                    {
                        // The image goes into the slot without any change to its visibility or
                        // ZIndex.
                        imgList[placeToUse].Source = bitmapImage;
                        mbi2.sdfsd34235fgrs33 = null;
                        mbi2 = null;
                        //必须做 否则读取某些文件会有异常
                        bitmapImage.StreamSource = null;

                        // Unlike in LoadThisPage, the zoom, offsets, angle and total page count in
                        // this tag keep their defaults (100 and zeros), and IdxNum holds the tab
                        // index.
                        FastTagInfo pageTag = new FastTagInfo();
                        pageTag.PageNum = PageNum;

                        pageTag.BookID = BookID;
                        pageTag.SubCatID = SubCatID;
                        pageTag.TopCatID = TopCatID;
                        pageTag.LibCatID = LibCatID;
                        pageTag.IdxNum = indexOfBook;

                        imgList[placeToUse].Tag = pageTag;

                        if (bitmapImage.CanFreeze)
                        {
                            bitmapImage.Freeze();
                        }
                    }
                }

            }
            // Any bytes mbi2 still holds are released before returning.
            if (mbi2 != null)
            {
                if (mbi2.sdfsd34235fgrs33 != null)
                {
                    mbi2.sdfsd34235fgrs33 = null;
                }
                mbi2 = null;
            }
            #endregion
        }

        /// <summary>
        /// Adds the five named Image elements in a fixed order, so slot indices 0 to 4 map to img0
        /// to img4.
        /// </summary>
        void FastLoadingBookControl_Loaded(object sender, RoutedEventArgs e)
        {
            imgList.Add(img0);
            imgList.Add(img1);
            imgList.Add(img2);
            imgList.Add(img3);
            imgList.Add(img4);

            // The background image takes no mouse hits, so clicks reach whatever lies under it.
            imgBackground.IsHitTestVisible = false;

            // The page label and both repeat buttons are looked up by name and stay null when
            // absent.
            this.pgeNumLabel = this.FindChild(this, "PageNumLabel") as Label;
            this.pageDownButton = this.FindChild(this, "PageDownButton") as RepeatButton;
            this.pageUpButton = this.FindChild(this, "PageUpButton") as RepeatButton;


            // The zoom combo box, zoom-plus button and fit-width toggle are disabled here when
            // they exist.
            FrameworkElement PART_ZmComboBox = this.FindChild(this, "PART_ZmComboBox");
            if (PART_ZmComboBox != null)
            {
                PART_ZmComboBox.IsEnabled = false;
            }

            FrameworkElement PART_ZmPlusButton = this.FindChild(this, "PART_ZmPlusButton");
            if (PART_ZmPlusButton != null)
            {
                PART_ZmPlusButton.IsEnabled = false;
            }

            FrameworkElement PART_ZmFitWidthToggleButton = this.FindChild(this, "PART_ZmFitWidthToggleButton");
            if (PART_ZmFitWidthToggleButton != null)
            {
                PART_ZmFitWidthToggleButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// 提示页码信息
        /// </summary>
        /// <param name="CPageNum"></param>
        public void UpdatePageNumLabel(int CPageNum, int TotalPageNum)
        {
            // Does nothing until Loaded has found the label. The text is the page, a space, a
            // slash and the total, so 3 and 120 give "3 /120".
            if (pgeNumLabel != null)
            {
                pgeNumLabel.Visibility = System.Windows.Visibility.Visible;

                pgeNumLabel.Content = CPageNum.ToString() + " /" + TotalPageNum.ToString();
                return;
            }
        }

        /// <summary>
        /// 隐藏掉页码信息
        /// </summary>
        public void HidePageNumLabel()
        {
            // Blanks the label text and leaves the label visible.
            if (pgeNumLabel != null)
            {
                pgeNumLabel.Visibility = System.Windows.Visibility.Visible;
                pgeNumLabel.Content = null;
            }
        }

        /// <summary>
        /// Fits the page height only once the zoom viewer has loaded.
        /// </summary>
        public void FitHeight()
        {
            if (myZoom != null && myZoom.IsLoaded)
            {
                myZoom.FitHeight();
            }
        }

        public void ReSetZoomAndRotation()
        {
            if (myZoom != null)
            {
                myZoom.ResetZoomAndRotation();
            }
        }

        /// <summary>
        /// Lowers and hides the password and error overlays without touching the page slots.
        /// </summary>
        public void HideInstructionImages()
        {
            imgPassword.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgPassword, 1);

            imgSomethingWrong.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgSomethingWrong, 1);
        }

        /// <summary>
        /// Hides the shown slot and the password image, then raises the error image to 9999; it
        /// returns before Loaded because SelectedImageIndex needs a filled imgList.
        /// </summary>
        public void ShowPageNotFound()
        {
            if (imgList.Count == 0) { return; }
            imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgList[SelectedImageIndex], 1);

            imgPassword.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgPassword, 1);

            imgSomethingWrong.Visibility = System.Windows.Visibility.Visible;
            Panel.SetZIndex(imgSomethingWrong, 9999);
        }

        /// <summary>
        /// Raises the background image to 9999 above the two lowered overlays, blanks the page
        /// label and removes the context menu; the shown slot itself is not hidden here.
        /// </summary>
        public void ShowBackground()
        {
            imgSomethingWrong.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgSomethingWrong, 1);

            imgPassword.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgPassword, 1);

            imgBackground.Visibility = System.Windows.Visibility.Visible;
            Panel.SetZIndex(imgBackground, 9999);

            HidePageNumLabel();
            this.ContextMenu = null;
        }

        /// <summary>
        /// Works like ShowPageNotFound with the password image on top, and it also blanks the page
        /// label text.
        /// </summary>
        public void ShowPassword()
        {
            if (imgList.Count == 0) { return; }
            imgList[SelectedImageIndex].Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgList[SelectedImageIndex], 1);

            imgSomethingWrong.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgSomethingWrong, 1);

            imgPassword.Visibility = System.Windows.Visibility.Visible;
            Panel.SetZIndex(imgPassword, 9999);

            HidePageNumLabel();
        }

        /// <summary>
        /// ZIndex 0 puts the background below the slots and overlays, which sit at 1 or higher.
        /// </summary>
        public void HideBackground()
        {
            imgBackground.Visibility = System.Windows.Visibility.Hidden;
            Panel.SetZIndex(imgBackground, 0);
            this.ContextMenu = null;
        }

        /// <summary>
        /// Depth-first search below reference for the first FrameworkElement with the given Name.
        /// Each child is tested before its own descendants and before the next sibling, reference
        /// itself is never tested, and null comes back when nothing matches or reference is null.
        /// </summary>
        public System.Windows.FrameworkElement FindChild(System.Windows.FrameworkElement reference, string childName)
        {
            System.Windows.FrameworkElement child = null;
            if (reference != null)
            {
                var childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(reference);
                for (var i = 0; i < childrenCount; i++)
                {
                    var frameworkElement =
                      System.Windows.Media.VisualTreeHelper.GetChild(reference, i) as System.Windows.FrameworkElement;

                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        return frameworkElement;
                    }
                    if (frameworkElement != null)
                    {
                        // child is overwritten by every recursive call, so a miss in one subtree
                        // resets it to null before the next sibling is tried.
                        child = FindChild(frameworkElement, childName);
                    }
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return child;
        }

        /// <summary>
        /// Sizes the slots to the zoom viewer's viewport minus 18 from the height: an 800 by 600
        /// viewport gives MaxWidth 800 and MaxHeight 582. Only slots already in imgList at that
        /// moment are sized.
        /// </summary>
        private void myZoom_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is SyleVia.Zoom.Zoom)
            {
                (sender as SyleVia.Zoom.Zoom).sikiwoow = true;
                myZoom.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                myZoom.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                double ac0 = ((sender as SyleVia.Zoom.Zoom).ViewportWidth);
                double ac1 = ((sender as SyleVia.Zoom.Zoom).ViewportHeight);
                for (int i = 0; i < imgList.Count; i++)
                {
                    imgList[i].MaxHeight = ac1 - 18;
                    imgList[i].MaxWidth = ac0;
                }
            }
        }
    }

    /// <summary>
    /// Has two roles. As a request to LoadThisPage it carries the ids, page, IdxNum, LoadingBook,
    /// direction and saved view settings. As an Image Tag it identifies the cached page, and tags
    /// stored by this control leave LoadingBook and direction unset.
    /// </summary>
    public class FastTagInfo
    {
        /// <summary>
        /// Distance key for choosing which slot to reuse; AddThisPage stores the book's tab index
        /// here, while LoadThisPage copies the request's value.
        /// </summary>
        public int IdxNum;
        public int PageNum;
        public int TotalPageNum;
        public string BookID;
        public string SubCatID;
        public string TopCatID;
        public string LibCatID;

        public SyleVia.BookData.dfsdfderew LoadingBook;
        public Direction direction;
        /// <summary>
        /// Default view settings are zoom 100 with zero offsets and angle, and tags made by
        /// AddThisPage keep them.
        /// </summary>
        public double ZoomRate = 100;
        public double verticalOffset = 0;
        public double horizontalOffset = 0;
        public double angle = 0;

        public FastTagInfo()
        {

        }

        /// <summary>
        /// Leaves IdxNum, TotalPageNum, LoadingBook and direction at their defaults.
        /// </summary>
        public FastTagInfo(string bkid, string subcatid, string topcatid, string libcatid, int pgn)
        {
            this.PageNum = pgn;
            this.BookID = bkid;
            this.SubCatID = subcatid;
            this.TopCatID = topcatid;
            this.LibCatID = libcatid;
        }
    }
}
