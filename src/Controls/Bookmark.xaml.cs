/*
 * Shows the bookmark entries of the book open in the main window's BookControl as a tree and turns
 * clicks, keys, selection and hovering into page navigation. CreateBookmarks fills the top level
 * on Loaded and GotFocus, and skips rebuilding while the book ID stored in CreatedBookID is
 * unchanged. A node whose entry has children gets a placeholder child. That placeholder is swapped
 * for real child nodes when the node is expanded or hovered. The handlers that use the BookControl
 * reach it through Application.Current.MainWindow and return early when that chain or the book's
 * state flags fail the checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SyleVia.BookData;
using System.IO;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for Bookmark.xaml
    /// </summary>
    public partial class Bookmark : UserControl
    {
        /// <summary>
        /// Placeholder child added under nodes whose entry has children, so the tree draws an
        /// expander before the children exist. Since it is null, every test of Items[0] ==
        /// dummyNode matches a null first child.
        /// </summary>
        object dummyNode = null;

        /// <summary>
        /// Last list instance used to build the top level. CreateBookmarks compares it by
        /// reference, not by content, to decide whether to rebuild.
        /// </summary>
        private List<sdfji324ikjksdjfss> myBookmarkList;

        /// <summary>
        /// Book ID (dsf3r3d) the tree was last built for. It is reset to null when the book state
        /// fails the checks, which forces the next CreateBookmarks call to rebuild.
        /// </summary>
        public string CreatedBookID;
        /// <summary>
        /// InitializeComponent must run first so the named BookmarkTree element exists before its
        /// SelectedItemChanged handler is attached.
        /// </summary>
        public Bookmark()
        {
            InitializeComponent();
        
            this.Loaded += new RoutedEventHandler(Bookmark_Loaded);
            this.GotFocus += new RoutedEventHandler(Bookmark_GotFocus);
            if (BookmarkTree!=null)
            {
                BookmarkTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<Object>(BookmarkTree_SelectedItemChanged);
            }
        }

        /// <summary>
        /// Moves the book to the selected entry's page (sdfs3432fds). When dfg435fgddfg45754dfg343
        /// is set, the jump is wrapped between svserwemnooqwomnsfew and ldfdsaovueronote, in that
        /// order.
        /// </summary>
        void BookmarkTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // SelectedItem is cast straight to TreeViewItem because this control adds TreeViewItem
            // objects to the tree rather than bare data items.
            TreeViewItem tvi = (TreeViewItem)((TreeView)sender).SelectedItem;
            if (tvi == null || tvi.Tag == null)
                return;
            sdfji324ikjksdjfss mysdfji = tvi.Tag as sdfji324ikjksdjfss;
            if (mysdfji == null)
                return;

            if (!(Application.Current.MainWindow is mainWindow))
                return;

            if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                return;
            BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
            // This five-part state check (objects present, dgf43543fdgfdf false,
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 true) is repeated in CreateBookmarks and
            // item_Expanded. Keep the copies in step when changing it.
            if (MyBookControl == null || MyBookControl.ew4r324dsfsd == null || MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf == null || MyBookControl.ew4r324dsfsd.dgf43543fdgfdf || !MyBookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                return;
            
            if (MyBookControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                MyBookControl.svserwemnooqwomnsfew();
            MyBookControl.upsdkoeorweosdjmsieg(mysdfji.sdfs3432fds, true,true);

            if (MyBookControl.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                MyBookControl.ldfdsaovueronote();

            // At zoom 150 or above, an extra call is made after the jump with dfg43dfg4534dfg. For
            // example, 150 takes this path and 149 does not.
            if (MyBookControl.myZoom.ZmRate >= 150)
            {
                if (MyBookControl.ew4r324dsfsd != null && MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf!=null)
                    MyBookControl.udppeloowoowemj(MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg);
                
            }



        }

        /// <summary>
        /// Rebuilds on focus with false, so the page-number list is not passed on. The book-ID
        /// check also makes this a no-op while the same book stays open.
        /// </summary>
        void Bookmark_GotFocus(object sender, RoutedEventArgs e)
        {
            CreateBookmarks(false);
            
        }



        /// <summary>
        /// Only the Loaded path passes true, which lets the top-level page numbers be handed to the
        /// book.
        /// </summary>
        void Bookmark_Loaded(object sender, RoutedEventArgs e)
        {
            CreateBookmarks(true);
        }

        /// <summary>
        /// Rebuilds only the top level. Children are created later by item_Expanded or by hovering.
        /// IsLoadingBookmarkpage controls whether the distinct top-level page numbers go to
        /// asfdsaj32842838sdjfjkjiu3298usfs32.
        /// </summary>
        public void CreateBookmarks(bool IsLoadingBookmarkpage)
        {
         
            if (!(Application.Current.MainWindow is mainWindow))
                return;

            if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                return;
            BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
            // When no usable book is open, the tree and both cached fields are cleared, so a later
            // book always triggers a full rebuild.
            if (MyBookControl == null || MyBookControl.ew4r324dsfsd==null||  MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf == null || MyBookControl.ew4r324dsfsd.dgf43543fdgfdf || !MyBookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                BookmarkTree.Items.Clear();
                myBookmarkList = null;
                CreatedBookID = null;
                return;
            }
            // This early return comes before any work. If the tree was built for book "A" and "A"
            // is still open, nothing changes. A null dsf3r3d never matches, so such a book
            // rebuilds on every call.
            if (CreatedBookID != null && MyBookControl.ew4r324dsfsd.dsf3r3d != null && CreatedBookID == MyBookControl.ew4r324dsfsd.dsf3r3d)
                return;
            // The ID is recorded before the list is fetched. If the list turns out empty, later
            // calls for the same book still return at the check above.
            CreatedBookID = MyBookControl.ew4r324dsfsd.dsf3r3d;

            List<sdfji324ikjksdjfss> RetBook = MyBookControl.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432();
            
            // An empty or null list clears the tree. CreatedBookID stays set, so the empty state
            // persists until the book changes.
            if(RetBook==null || RetBook.Count==0)
            {
                myBookmarkList = null;
                BookmarkTree.Items.Clear();
                 return;
            }
            if (RetBook != null && RetBook.Count > 0)
            {
                // Collects distinct page numbers in first-seen order. For example, entries on
                // pages 5, 5 and 9 give [5, 9]. Contains is a linear scan, so cost grows with the
                // square of the entry count.
                List<int> CachedPages = new List<int>();
                for (int i = 0; i < RetBook.Count; i++)
                {
                    if(!CachedPages.Contains(RetBook[i].sdfs3432fds))
                        CachedPages.Add(RetBook[i].sdfs3432fds);
                }
                if (CachedPages.Count > 0 & IsLoadingBookmarkpage)
                    MyBookControl.ew4r324dsfsd.asfdsaj32842838sdjfjkjiu3298usfs32(CachedPages);


            }
            // If the book returns the very same list instance that is already shown, the tree is
            // left as it is.
            if (ReferenceEquals(RetBook, myBookmarkList))
                return;
            myBookmarkList = RetBook;
            BookmarkTree.Items.Clear();
            // Each node shows asdf3423dsfsd and keeps its entry in Tag. The other handlers read
            // Tag to find the page and the children (asdfs4523432df32).
            for (int i = 0; i < myBookmarkList.Count; i++)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = myBookmarkList[i].asdf3423dsfsd;
                item.Tag = myBookmarkList[i];
                item.FontWeight = FontWeights.Normal;
                item.Expanded += new RoutedEventHandler(item_Expanded);
                // A resource reference, rather than a one-time lookup, lets the node pick up the
                // "MyTreeViewItem" style even if the resource is defined or replaced later.
                item.SetResourceReference(TreeViewItem.StyleProperty, "MyTreeViewItem");
                if(myBookmarkList[i].asdfs4523432df32.Count>0)
                    item.Items.Add(dummyNode);
                BookmarkTree.Items.Add(item);
            }

        }

        /// <summary>
        /// Expanded bubbles, and every node subscribes. One expansion can therefore run this once
        /// per subscribed ancestor. Reading e.OriginalSource instead of sender keeps each run on
        /// the node that actually expanded.
        /// </summary>
        void item_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)e.OriginalSource;
            if (item == null || item.Tag == null)
                return;
            // First expansion: the lone placeholder is replaced by real child nodes, each with its
            // own placeholder when it has children.
            if (item.Items.Count == 1 && item.Items[0] == dummyNode)
            {
                // The placeholder is removed before Tag is checked. A node whose Tag is not a
                // bookmark entry is left with no children.
                item.Items.Clear();
                try
                {
                    sdfji324ikjksdjfss bd = item.Tag as sdfji324ikjksdjfss;
                    if (bd == null)
                        return;

                    item.Items.Clear();
                    // Gathers the distinct pages of the new children so they can be passed to the
                    // book in one call.
                    List<int> CachedPages = new List<int>();
                    for (int i = 0; i < bd.asdfs4523432df32.Count; i++)
                    {
                        TreeViewItem bk = new TreeViewItem();
                        bk.Header = bd.asdfs4523432df32[i].asdf3423dsfsd;
                        bk.Tag = bd.asdfs4523432df32[i];
                        if (!CachedPages.Contains(bd.asdfs4523432df32[i].sdfs3432fds))
                            CachedPages.Add(bd.asdfs4523432df32[i].sdfs3432fds);

                        bk.FontWeight = FontWeights.Normal;
                        bk.Expanded += new RoutedEventHandler(item_Expanded);
                        bk.SetResourceReference(TreeViewItem.StyleProperty, "MyTreeViewItem");
                        if (bd.asdfs4523432df32[i].asdfs4523432df32.Count > 0)
                            bk.Items.Add(dummyNode);
                        item.Items.Add(bk);
                    }

                    // The children are already built at this point. A failed book check only skips
                    // the page-list call.
                    if (!(Application.Current.MainWindow is mainWindow))
                        return;

                    if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                        return;
                    BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                    if (MyBookControl == null || MyBookControl.ew4r324dsfsd == null || MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf == null || MyBookControl.ew4r324dsfsd.dgf43543fdgfdf || !MyBookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                        return;
                    if (CachedPages.Count > 0)
                        MyBookControl.ew4r324dsfsd.asfdsaj32842838sdjfjkjiu3298usfs32(CachedPages);




                }
                catch (Exception)
                {




                }
            }
            else if (item.Items.Count>=1 && item.Items[0] != dummyNode)
            {
                // Children already exist, for example from hovering or an earlier expansion, so
                // only the page list is recomputed and sent. Hover-built children reach the book
                // this way on their first expansion.
                try
                {
                    sdfji324ikjksdjfss bd = item.Tag as sdfji324ikjksdjfss;
                    if (bd == null)
                        return;
                    List<int> CachedPages = new List<int>();
                    for (int i = 0; i < bd.asdfs4523432df32.Count; i++)
                    {
                        if (!CachedPages.Contains(bd.asdfs4523432df32[i].sdfs3432fds))
                            CachedPages.Add(bd.asdfs4523432df32[i].sdfs3432fds);
                    }

                    if (!(Application.Current.MainWindow is mainWindow))
                        return;

                    if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                        return;
                    BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                    if (MyBookControl == null || MyBookControl.ew4r324dsfsd == null || MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf == null || MyBookControl.ew4r324dsfsd.dgf43543fdgfdf || !MyBookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                        return;
                    if(CachedPages.Count>0)
                        MyBookControl.ew4r324dsfsd.asfdsaj32842838sdjfjkjiu3298usfs32(CachedPages);
                


                }

                
                catch (Exception)
                {




                }
            }


        }

        /// <summary>
        /// When the pointer is over an entry, a small image of its page is loaded into one of the
        /// slots in igosooerweoowg, unless a slot already holds that page. A collapsed node's
        /// placeholder is also replaced by its real children here.
        /// </summary>
        private void BookmarkTree_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                TreeViewItem tvi = e.Source as TreeViewItem;
                if (tvi != null && tvi.IsMouseOver && tvi.Tag != null)
                {
                    sdfji324ikjksdjfss mysdfji = tvi.Tag as sdfji324ikjksdjfss;
                    if (mysdfji != null)
                    {
                        int PageNum = mysdfji.sdfs3432fds;

                        if (!(Application.Current.MainWindow is mainWindow))
                            return;

                        if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                            return;
                        BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        bool IsExist = false;
                        for (int i = 0; i < MyBookControl.igosooerweoowg.Count; i++)
                        {
                            if (MyBookControl.igosooerweoowg[i].Tag != null)
                            {
                                TagInfo MyTagInfo = MyBookControl.igosooerweoowg[i].Tag as TagInfo;
                                if (MyTagInfo != null)
                                {
                                    // A slot counts as holding the page only if its TagInfo
                                    // matches both the current book ID and the page, so images
                                    // left over from another book are ignored.
                                    if (MyTagInfo.BookID == MyBookControl.ew4r324dsfsd.dsf3r3d && MyTagInfo.PageNum == PageNum)
                                    {
                                        IsExist = true;
                                        break;
                                    }
                                }
                            }
                        }


                        if (!IsExist)
                        {

                            for (int i = 0; i < MyBookControl.igosooerweoowg.Count; i++)
                            {
                                // Picks the first slot that is not slsooejgoemg. The slot at
                                // slsooejgoemg is taken only when its Tag is empty. The loop
                                // always stops at the first slot it picks, whether or not loading
                                // succeeds.
                                if (i != MyBookControl.slsooejgoemg || MyBookControl.igosooerweoowg[i].Tag == null)
                                {
                                        if (MyBookControl.igosooerweoowg[i].Source != null && MyBookControl.igosooerweoowg[i].Source is BitmapImage)
                                        {
                                            if ((MyBookControl.igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                                                (MyBookControl.igosooerweoowg[i].Source as BitmapImage).Freeze();
                                        }

                                        // The slot is emptied before loading, so a failed load
                                        // leaves it blank rather than showing a stale page under a
                                        // stale tag.
                                        MyBookControl.igosooerweoowg[i].Source = null;
                                        MyBookControl.igosooerweoowg[i].Tag = null;



                                        SyleVia.BookData.sdfjmsi3io2jijdkfjds ret3 = MyBookControl.ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(PageNum, false, false, false, false, false, true, false);

                                        // On failure the slot stays cleared and no other slot is
                                        // tried.
                                        if (ret3 == null || ret3.sdfsd34235fgrs33 == null)
                                            break;

                                        using (MemoryStream mStreamret = new MemoryStream(ret3.sdfsd34235fgrs33))
                                        {
                                            BitmapImage myBitmapret = new BitmapImage();
                                            myBitmapret.BeginInit();
                                            // OnLoad decodes the whole image during EndInit. That
                                            // lets the MemoryStream be disposed at the end of the
                                            // using block while the bitmap keeps working.
                                            myBitmapret.CacheOption = BitmapCacheOption.OnLoad;
                                            myBitmapret.CreateOptions = BitmapCreateOptions.None;


                                            myBitmapret.StreamSource = mStreamret;
                                            myBitmapret.EndInit();
                                            if (myBitmapret != null)
                                            {
                                                MyBookControl.igosooerweoowg[i].Source = myBitmapret;
                                                ret3.sdfsd34235fgrs33 = null;
                                                ret3 = null;

                                                // Detaching the stream and freezing the bitmap drop
                                                // its tie to the buffer and make it read-only.
                                                myBitmapret.StreamSource = null;
                                                if (myBitmapret.CanFreeze)
                                                    myBitmapret.Freeze();

                                            }

                                        }

                                        if (MyBookControl.igosooerweoowg[i].Source == null)
                                            break;

                                        // The Tiny TagInfo is what the lookup above matches on
                                        // later hovers, so the same page is not loaded twice.
                                        MyBookControl.igosooerweoowg[i].Tag = new TagInfo(MyBookControl.ew4r324dsfsd.dsf3r3d, PageNum, ImageType.Tiny);



                                        break;
                                }
                            }
                        }
                    }

                    // Hovering fills in a collapsed node's children just as expansion does, and
                    // also sets sdf3423432drdf on the entry. Unlike item_Expanded, it sends no
                    // page list. The else branch there does that on the first real expansion.
                    if (tvi.Items.Count == 1 && tvi.Items[0] == dummyNode)
                    {
                        tvi.Items.Clear();
                        try
                        {
                            sdfji324ikjksdjfss bd = tvi.Tag as sdfji324ikjksdjfss;
                            if (bd == null)
                                return;


                            bd.sdf3423432drdf = true;

                            tvi.Tag = bd;



                            tvi.Items.Clear();
                            for (int i = 0; i < bd.asdfs4523432df32.Count; i++)
                            {
                                TreeViewItem bk = new TreeViewItem();
                                bk.Header = bd.asdfs4523432df32[i].asdf3423dsfsd;
                                bk.Tag = bd.asdfs4523432df32[i];
                                bk.FontWeight = FontWeights.Normal;
                                bk.Expanded += new RoutedEventHandler(item_Expanded);
                                bk.SetResourceReference(TreeViewItem.StyleProperty, "MyTreeViewItem");
                                if (bd.asdfs4523432df32[i].asdfs4523432df32.Count > 0)
                                    bk.Items.Add(dummyNode);
                                tvi.Items.Add(bk);



                            }
                        }
                        catch (Exception)
                        {




                        }
                    }


                }
            }
        }

        /// <summary>
        /// On key release over an entry, IsFirstTimeKeyDown is cleared first. The main image slot
        /// (slsooejgoemg) is then refreshed for the book's current page, dfg43dfg4534dfg, not for
        /// the entry's own page.
        /// </summary>
        private void BookmarkTree_KeyUp_1(object sender, KeyEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                mainWindow.IsFirstTimeKeyDown = false;
                TreeViewItem tvi = e.Source as TreeViewItem;
                if (tvi != null && tvi.Tag != null)
                {
                    sdfji324ikjksdjfss mysdfji = tvi.Tag as sdfji324ikjksdjfss;
                    if (mysdfji != null)
                    {
                        int PageNum = mysdfji.sdfs3432fds;
                        if (!(Application.Current.MainWindow is mainWindow))
                            return;

                        if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                            return;
                        BookControl MyBookControl = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        // At zoom 150 or above, the slot reload is skipped entirely. The extra
                        // call is made only when the book state passes the checks.
                        if (MyBookControl.myZoom.ZmRate >= 150)
                        {
                            if (MyBookControl.ew4r324dsfsd != null && MyBookControl.ew4r324dsfsd.gfhgf5645654fghgf!=null && !MyBookControl.ew4r324dsfsd.dgf43543fdgfdf && MyBookControl.ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                                MyBookControl.udppeloowoowemj(MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg);

                            return;
                        }
                        // The main slot is cleared before the reload. If the page bytes are
                        // missing, it stays empty with no tag.
                        if (MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source != null && MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source is BitmapImage)
                        {
                            if ((MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source as BitmapImage).CanFreeze)
                                (MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source as BitmapImage).Freeze();
                        }

                        MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source = null;
                        MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Tag = null;
                        SyleVia.BookData.sdfjmsi3io2jijdkfjds ret3 = MyBookControl.ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg, true, false, false, false, false, false, false);
                        if (ret3 != null && ret3.sdfsd34235fgrs33 != null)
                        {
                            using (MemoryStream mStream = new MemoryStream(ret3.sdfsd34235fgrs33))
                            {
                                BitmapImage myBitmap = new BitmapImage();
                                myBitmap.BeginInit();
                                myBitmap.CacheOption = BitmapCacheOption.OnLoad;
                                myBitmap.CreateOptions = BitmapCreateOptions.None;


                                myBitmap.StreamSource = mStream;
                                myBitmap.EndInit();
                                if (myBitmap != null)
                                {
                                    MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source = myBitmap;
                                    ret3.sdfsd34235fgrs33 = null;
                                    ret3 = null;

                                    myBitmap.StreamSource = null;
                                    if (myBitmap.CanFreeze)
                                        myBitmap.Freeze();


                                }
                            }
                            // The Big TagInfo is set only when a bitmap was actually assigned.
                            if (MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Source != null)
                                MyBookControl.igosooerweoowg[MyBookControl.slsooejgoemg].Tag = new TagInfo(MyBookControl.ew4r324dsfsd.dsf3r3d, MyBookControl.ew4r324dsfsd.dfg43dfg4534dfg, ImageType.Big);


                        }
                        // This covers the path where ret3 came back without bytes or the
                        // assignment branch was skipped. Either way, the buffer reference is
                        // released.
                        if (ret3 != null)
                        {
                            if (ret3.sdfsd34235fgrs33 != null)
                                ret3.sdfsd34235fgrs33 = null;
                            ret3 = null;

                        }



                        // Runs after the reload attempt whether or not an image was loaded.
                        MyBookControl.ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();



                    }
                }
            }
        }

        /// <summary>
        /// Navigates to the entry's page on mouse release. It passes false as the second argument,
        /// where the selection handler passes true. The IsMouseOver check ignores a release whose
        /// source node is no longer under the pointer.
        /// </summary>
        private void BookmarkTree_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is TreeViewItem)
            {
                mainWindow.IsFirstTimeKeyDown = false;
                TreeViewItem tvi = e.Source as TreeViewItem;
                if (tvi != null && tvi.IsMouseOver && tvi.Tag != null)
                {

                    sdfji324ikjksdjfss mysdfji = tvi.Tag as sdfji324ikjksdjfss;
                    if (mysdfji != null)
                    {
                        int PageNum = mysdfji.sdfs3432fds;
                        if (!(Application.Current.MainWindow is mainWindow))
                            return;

                        if ((Application.Current.MainWindow as mainWindow).allControls == null ||  (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432==null) 
                            return;
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.upsdkoeorweosdjmsieg(PageNum,false,true);



                    }


                }
            }
        }
  

        
    }
}
