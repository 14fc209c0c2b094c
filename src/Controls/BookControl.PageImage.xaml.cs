/*
 * Keeps a pool of image controls (igosooerweoowg) so that one of them shows the current page of
 * the book object ew4r324dsfsd, and later swaps a Tiny image for a Big one. UpdateBookPageImage
 * clamps the page number and reuses a control already tagged for this book and page where it can.
 * Otherwise it picks a slot, decodes the page bytes into a frozen BitmapImage and tags the control
 * with a TagInfo. Only the control at index slsooejgoemg is shown, at Z-index 9999, while the rest
 * are hidden at Z-index 1. Timers started here lead to UpdateCurrentImageTimer_Tick, which loads
 * the Big image once keys and the mouse wheel go quiet.
 */
#pragma warning disable 1591

namespace SyleVia.Controls
{
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Documents;
    using Lucene.Net.Index;
    using Lucene.Net.QueryParsers;
    using Lucene.Net.Search;
    using Lucene.Net.Util;
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Management;
    using System.Printing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Media3D;
    using System.Windows.Threading;
    using System.Windows.Xps.Packaging;
    using Lucene.Net.Store;
    using Lucene.Net.Analysis.TokenAttributes;
    using System.Windows.Annotations.Storage;
    using System.Windows.Annotations;
    using SyleVia;
    using SyleVia.BookData;
    using SyleVia.Zoom;
    using System.Windows.Controls.Primitives;
    using SyleVia.Controls;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Animation;
    using Microsoft.Win32.SafeHandles;
    using System.ServiceModel.Syndication;
    using ProgressBar = System.Windows.Controls.ProgressBar;
    using System.Drawing.Imaging;
    using Lucene.Net.Search.VectorHighlight;

    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// IsKeying and IsJustShowImage pick the quick path. A cached image of any type is reused,
        /// bytes come from afdsahi32ijdsnfjn3287864723hdfh72 and the TagInfo type is taken from the
        /// loaded data. A Tiny result then starts UpdateCurrentImageTimer. With both false, a
        /// cached Tiny image is not reused, the page is loaded through
        /// sdjfhj32829389dsfjhji2384df32dsf, and the result is tagged Big.
        /// </summary>
        public void UpdateBookPageImage(bool IsKeying, bool IsJustShowImage)
        {
            // Returns before touching any control or timer when the flag is set or no book data is
            // loaded.
            if (sdfs3432dfgsdfsfd32sfds || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                return;

            // imgSomethingWrong is dropped to Z-index 1 so the page control raised to 9999 below
            // always draws above it.
            if (imgSomethingWrong.Visibility != Visibility.Hidden)
            {
                imgSomethingWrong.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgSomethingWrong, (int)1);
            }
            // Runs on the book object before its flags are read on the next line, so the flag test
            // sees whatever state this call leaves.
            ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
            // For this flag combination, sdferwerews takes over the display and no image control
            // is changed.
            if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5 && !ew4r324dsfsd.dgf43543fdgfdf && !ew4r324dsfsd.dfg435fdgdf43)
            {
                sdferwerews();
                return;
            }

            // Every index into igosooerweoowg below, including slsooejgoemg, assumes at least one
            // control exists.
            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
                return;

            int iint = ew4r324dsfsd.dfg43dfg4534dfg;
            // The catch at the end is empty: any exception stops the rest of the update silently
            // and leaves the controls as they were at that point.
            try
            {
                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    sdferwerwes3ed3();
                    return;
                }

                // When dgf43543fdgfdf is set, the page goes to dsfsdfjowpdsfnow instead.
                // UpdateCurrentImageTimer_Tick clears this flag after it loads a Big image.
                if (ew4r324dsfsd != null && ew4r324dsfsd.dgf43543fdgfdf)
                {
                    dsfsdfjowpdsfnow();
                    return;
                }

                // Only a visible control with loaded data takes part in this block.
                if (this.IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (Application.Current.MainWindow is mainWindow
                        && ((Application.Current.MainWindow as mainWindow).allLibs) != null)
                    {
                        BookData.drfreew ee = (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3;
                        // When the main window's current library entry points to the same id as
                        // dsf3r3d, dfgd43vcbv65435fg34 is set and the id is copied to allControls.
                        // Nothing in this file sets that flag back to false, so the block runs
                        // once while the flag stays set.
                        if (ee != null && ee.dsfsdfs33qdcgdfds != null && ee.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null && ee.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf != null
                            && ew4r324dsfsd.dfgd43vcbv65435fg34 == false && ew4r324dsfsd.dsf3r3d == ee.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                        {
                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = ew4r324dsfsd.dsf3r3d;
                            }
                            // This flag gates every timer start further down and the work in
                            // UpdateCurrentImageTimer_Tick.
                            ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                        }
                    }

                    TimerEntryCounter = 0;

                    // Key.Next and Key.Prior are Page Down and Page Up. While any navigation key
                    // is held, UpdateImageFirstTimer is not started, so holding a key through the
                    // pages does not queue extra work.
                    if (!Keyboard.IsKeyDown(Key.Up) && !Keyboard.IsKeyDown(Key.Down) && !Keyboard.IsKeyDown(Key.Left)
                        && !Keyboard.IsKeyDown(Key.Right) && !Keyboard.IsKeyDown(Key.Next) && !Keyboard.IsKeyDown(Key.Prior)
                        && ew4r324dsfsd.dfgd43vcbv65435fg34)
                    {
                        if (this.UpdateImageFirstTimer == null || !UpdateImageFirstTimer.IsEnabled)
                        {
                            // The timer is created once and its Tick handler is attached only at
                            // creation, so later calls do not add duplicate handlers.
                            if (this.UpdateImageFirstTimer == null)
                            {
                                this.UpdateImageFirstTimer = new DispatcherTimer();
                                this.UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
                                this.UpdateImageFirstTimer.Tick += UpdateImageFirstTimer_Tick;
                            }
                            try
                            {
                                if (this.UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
                                {
                                    TimerEntryCounter = 0;
                                    UpdateImageFirstTimer.IsEnabled = true;
                                    UpdateImageFirstTimer.Start();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // A pending Tiny-to-Big upgrade is cancelled at each update. IsFirstTime goes back
                // to true, so if the timer is restarted near the end of this method, its two-tick
                // wait starts again.
                if (UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
                {
                    IsFirstTime = true;
                    UpdateCurrentImageTimer.IsEnabled = false;
                    UpdateCurrentImageTimer.Stop();
                }

                // The SecuredText overlay is shown only when the three flags hold and
                // fdg4357i7nbvn23865 is at most 150 (150 shows it, 151 hides it). Every other case
                // hides it.
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg4357i7nbvn23865 <= 150 && ew4r324dsfsd.fdg43gjhgf5)
                {
                    if (this.SecuredText != null)
                    {
                        this.SecuredText.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    if (this.SecuredText != null)
                    {
                        this.SecuredText.Visibility = Visibility.Hidden;
                    }
                }

                // Stays true unless the first pass finds a control it can show without reloading.
                // True means a slot is picked and the page bytes are decoded below.
                bool FindPgGetFromFile = true;
                // Clamps the page to the range 1 to dfg435dfg345dfg43 and writes it back. With 120
                // pages, 0 becomes 1 and 130 becomes 120. After this, iint and dfg43dfg4534dfg
                // agree for the rest of the method.
                iint = Math.Min(iint, ew4r324dsfsd.dfg435dfg345dfg43);
                iint = Math.Max(1, iint);
                ew4r324dsfsd.dfg43dfg4534dfg = iint;

                // UpdateImageTimer (0.8 s, UpdateBookImageTimer_Tick) is created lazily like the
                // other timers and enabled on each call that passes this gate.
                if (ew4r324dsfsd.dfgd43vcbv65435fg34 && this.IsEnabled)
                {
                    if (this.UpdateImageTimer == null)
                    {
                        this.UpdateImageTimer = new DispatcherTimer();
                        this.UpdateImageTimer.Interval = TimeSpan.FromSeconds(0.8);
                        this.UpdateImageTimer.Tick += UpdateBookImageTimer_Tick;
                    }
                    try
                    {
                        if (this.UpdateImageTimer != null)
                        {
                            UpdateImageTimer.IsEnabled = true;
                            UpdateImageTimer.Start();
                        }
                    }
                    catch
                    {
                    }
                }

                // Keeps the df45324654rdfgddfgd record in step with the book and page. ctime is
                // stamped each time. updatestatus is reset to None only when the page or the book
                // has changed, so staying on the same page keeps its status.
                if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                    {
                        df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                        df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }

                // The text selection and search highlights belong to the previous page. They are
                // cleared before the new image appears, and ShowPendingSearchHighlight redraws
                // them after a Big load.
                sdveretexte = null;
                TextSelectCanvas.Children.Clear();
                SearchHighlightCanvas.Children.Clear();

                // Skipped while keying. UpdateCurrentImageTimer_Tick makes this call after its own
                // load.
                if (!IsKeying)
                {
                    ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }

                // The label is looked up by name only once and cached in pgeNumLabel.
                if (pgeNumLabel == null)
                {
                    pgeNumLabel = FindChild(this, "PageNumLabel") as Label;
                }

                if (pgeNumLabel != null)
                {
                    // Shows the page and the total, for example "12 /240".
                    pgeNumLabel.Content = ew4r324dsfsd.dfg43dfg4534dfg.ToString() + " /" + ew4r324dsfsd.dfg435dfg345dfg43.ToString();
                }

                // First pass: find a control that already holds this book's page. A control
                // without a Source has its Tag cleared first, so a stale tag cannot match.
                for (int i = 0; i < igosooerweoowg.Count; i++)
                {
                    if (igosooerweoowg[i].Source == null)
                    {
                        igosooerweoowg[i].Tag = null;
                    }

                    if (igosooerweoowg[i].Source != null && igosooerweoowg[i].Tag != null && (igosooerweoowg[i].Tag as TagInfo).BookID == ew4r324dsfsd.dsf3r3d && (igosooerweoowg[i].Tag as TagInfo).PageNum == iint)
                    {
                        // The quick paths accept any stored image, including a Tiny one. A normal
                        // call accepts only a non-Tiny image, so a cached Tiny page falls through
                        // to the reload below while still being brought to the front here.
                        if (IsKeying == true || IsJustShowImage == true)
                        {
                            FindPgGetFromFile = false;
                        }
                        else if ((igosooerweoowg[i].Tag as TagInfo).imgType != ImageType.Tiny)
                        {
                            FindPgGetFromFile = false;
                        }

                        // Swaps the front control. The old one is hidden at Z-index 1, the match
                        // is raised to 9999 and its index is stored in slsooejgoemg. The other
                        // controls are hidden only when the match was not already visible.
                        Panel.SetZIndex(igosooerweoowg[slsooejgoemg], (int)1);

                        igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;

                        Panel.SetZIndex(igosooerweoowg[i], (int)9999);
                        slsooejgoemg = i;

                        if (igosooerweoowg[slsooejgoemg].Visibility != Visibility.Visible)
                        {
                            igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                            for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                            {
                                if (i2 != slsooejgoemg)
                                {
                                    igosooerweoowg[i2].Visibility = Visibility.Hidden;
                                }
                            }
                        }
                        break;
                    }
                }

                // Picks a slot in this order: a control already tagged for this page (such as the
                // Tiny one from the first pass), then the first untagged control, then the control
                // whose tagged page is farthest from the current one.
                if (FindPgGetFromFile)
                {
                    bool IsFindNewTextBoxImg = false;
                    for (int i = 0; i < igosooerweoowg.Count; i++)
                    {
                        if (igosooerweoowg[i].Tag != null)
                        {
                            TagInfo tgin = igosooerweoowg[i].Tag as TagInfo;
                            if (tgin != null && tgin.BookID == ew4r324dsfsd.dsf3r3d && tgin.PageNum == iint)
                            {
                                // The matching control is emptied before the reload so it never
                                // shows its old bitmap. InvalidateArrange and UpdateLayout make
                                // that empty state take effect now.
                                igosooerweoowg[i].Source = null;
                                igosooerweoowg[i].Tag = null;
                                igosooerweoowg[i].InvalidateArrange();
                                igosooerweoowg[i].UpdateLayout();
                                if (slsooejgoemg != i)
                                {
                                    Panel.SetZIndex(igosooerweoowg[slsooejgoemg], (int)1);

                                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;

                                    Panel.SetZIndex(igosooerweoowg[i], (int)9999);
                                    slsooejgoemg = i;

                                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                                    for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                                    {
                                        if (i2 != slsooejgoemg)
                                        {
                                            igosooerweoowg[i2].Visibility = Visibility.Hidden;
                                        }
                                    }
                                }
                                IsFindNewTextBoxImg = true;
                                break;
                            }
                        }
                    }

                    if (!IsFindNewTextBoxImg)
                    {
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            // An untagged control holds no page, so filling it costs no cached
                            // image.
                            if (igosooerweoowg[i].Tag == null)
                            {
                                if (slsooejgoemg != i)
                                {
                                    Panel.SetZIndex(igosooerweoowg[slsooejgoemg], (int)1);

                                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;

                                    Panel.SetZIndex(igosooerweoowg[i], (int)9999);
                                    slsooejgoemg = i;

                                    igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                                    for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                                    {
                                        if (i2 != slsooejgoemg)
                                        {
                                            igosooerweoowg[i2].Visibility = Visibility.Hidden;
                                        }
                                    }
                                }
                                IsFindNewTextBoxImg = true;
                                break;
                            }
                        }
                    }

                    // Eviction by distance. At page 10, with other controls tagged 8, 30 and 11,
                    // the distances are 2, 20 and 1, so the control holding 30 is chosen. The
                    // comparison is strict, so the first control wins a tie. If no other control
                    // is farther than 0, the current slot is overwritten.
                    if (!IsFindNewTextBoxImg)
                    {
                        int InoLgst = slsooejgoemg;
                        int numm = 0;
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            if (i != slsooejgoemg && igosooerweoowg[i].Tag != null)
                            {
                                if ((int)Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg) > numm)
                                {
                                    numm = (int)Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg);
                                    InoLgst = i;
                                }
                            }
                        }

                        if (InoLgst != slsooejgoemg)
                        {
                            Panel.SetZIndex(igosooerweoowg[slsooejgoemg], (int)1);

                            igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;

                            Panel.SetZIndex(igosooerweoowg[InoLgst], (int)9999);
                            slsooejgoemg = InoLgst;

                            igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                            for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                            {
                                if (i2 != slsooejgoemg)
                                {
                                    igosooerweoowg[i2].Visibility = Visibility.Hidden;
                                }
                            }
                        }
                    }

                    // A bitmap left in the chosen slot is frozen and released before the new one
                    // is decoded, and the slot's Tag is cleared with it.
                    if (igosooerweoowg[slsooejgoemg].Source != null && igosooerweoowg[slsooejgoemg].Source is BitmapImage)
                    {
                        if ((igosooerweoowg[slsooejgoemg].Source as BitmapImage).CanFreeze)
                            (igosooerweoowg[slsooejgoemg].Source as BitmapImage).Freeze();

                        igosooerweoowg[slsooejgoemg].Source = null;
                        igosooerweoowg[slsooejgoemg].Tag = null;
                        igosooerweoowg[slsooejgoemg].InvalidateArrange();
                        igosooerweoowg[slsooejgoemg].UpdateLayout();
                    }

                    // The quick path reads the page through
                    // afdsahi32ijdsnfjn3287864723hdfh72(iint). The normal path below calls
                    // sdjfhj32829389dsfjhji2384df32dsf(iint, true, false).
                    // UpdateCurrentImageTimer_Tick uses the same call with true as the last
                    // argument.
                    if (IsKeying == true || IsJustShowImage == true)
                    {
                        BookData.sdfjmsi3io2jijdkfjds lcd = ew4r324dsfsd.afdsahi32ijdsnfjn3287864723hdfh72(iint);
                        if (lcd != null && lcd.sdfsd34235fgrs33 != null)
                        {
                            using (MemoryStream s = new MemoryStream(lcd.sdfsd34235fgrs33))
                            {
                                BitmapImage bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                // OnLoad decodes the whole image during EndInit. That lets the
                                // using block dispose the MemoryStream and StreamSource be set to
                                // null afterwards without losing the picture.
                                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                bitmapImage.CreateOptions = BitmapCreateOptions.None;
                                bitmapImage.StreamSource = s;
                                bitmapImage.EndInit();

                                if (bitmapImage != null)
                                {
                                    this.igosooerweoowg[slsooejgoemg].Source = bitmapImage;

                                    if (lcd != null)
                                    {
                                        // Drops the reference to the raw byte array once the
                                        // bitmap holds the decoded pixels.
                                        lcd.sdfsd34235fgrs33 = null;
                                    }

                                    if (this.igosooerweoowg[slsooejgoemg].Source != null)
                                    {
                                        // The TagInfo records book, page and image type. The first
                                        // pass, the slot search and the timer tick all compare
                                        // against it.
                                        this.igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, iint, lcd.sdf3432dsfsdfds);
                                    }
                                    else
                                    {
                                        // dsfsdfjowpdsfnow is the same fallback used when
                                        // dgf43543fdgfdf is set, and it is also used when no bytes
                                        // come back.
                                        dsfsdfjowpdsfnow();
                                    }

                                    lcd = null;
                                    if (bitmapImage != null)
                                    {
                                        bitmapImage.StreamSource = null;
                                    }
                                    // A frozen bitmap cannot be changed again and can be used from
                                    // other threads.
                                    if (bitmapImage.CanFreeze)
                                        bitmapImage.Freeze();
                                }
                            }
                        }
                        else
                        {
                            dsfsdfjowpdsfnow();
                        }
                    }
                    else if (!IsKeying && !IsJustShowImage)
                    {
                        // On the normal path the result is always tagged Big, so a later normal
                        // call for this page reuses it.
                        BookData.sdfjmsi3io2jijdkfjds lcd = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(iint, true, false);
                        if (lcd != null && lcd.sdfsd34235fgrs33 != null)
                        {
                            using (MemoryStream s = new MemoryStream(lcd.sdfsd34235fgrs33))
                            {
                                BitmapImage bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                bitmapImage.CreateOptions = BitmapCreateOptions.None;
                                bitmapImage.StreamSource = s;
                                bitmapImage.EndInit();

                                if (bitmapImage != null)
                                {
                                    this.igosooerweoowg[slsooejgoemg].Source = bitmapImage;

                                    if (lcd != null)
                                    {
                                        lcd.sdfsd34235fgrs33 = null;
                                    }

                                    lcd = null;
                                    if (bitmapImage != null)
                                    {
                                        bitmapImage.StreamSource = null;
                                    }
                                    if (bitmapImage.CanFreeze)
                                        bitmapImage.Freeze();

                                    if (this.igosooerweoowg[slsooejgoemg].Source != null)
                                    {
                                        this.igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, iint, ImageType.Big);
                                    }
                                    else
                                    {
                                        dsfsdfjowpdsfnow();
                                    }
                                }
                            }
                        }
                        else
                        {
                            dsfsdfjowpdsfnow();
                        }
                    }

                    // Covers the case where the slot did not change but was hidden. The chosen
                    // control is made visible and all the others are hidden.
                    if (igosooerweoowg[slsooejgoemg].Visibility != Visibility.Visible)
                    {
                        igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                        for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                        {
                            if (i2 != slsooejgoemg)
                            {
                                igosooerweoowg[i2].Visibility = Visibility.Hidden;
                            }
                        }
                    }
                }

                // With sdf343drfsfs set, the note-button check goes through the main window's
                // allControls.dsfwsdrfr3432 zoom control instead of this one. Otherwise
                // sdfserwerwesfewr runs only when this control's own ShowNoteButton is checked.
                if (this.sdf343drfsfs && this.myZoom != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.myZoom.CheckShowNoteButton();
                }
                else if (this.myZoom != null && !this.sdf343drfsfs)
                {
                    if (this.myZoom.ShowNoteButton != null)
                    {
                        if (this.myZoom.ShowNoteButton.IsChecked == true)
                        {
                            sdfserwerwesfewr();
                        }
                    }
                }

                // A Tiny image shown by a quick-path call schedules the upgrade.
                // UpdateCurrentImageTimer ticks every 0.04 s and is started only if it is not
                // already running.
                if ((ew4r324dsfsd.dfgd43vcbv65435fg34 && this.IsEnabled) && (IsJustShowImage) && igosooerweoowg[slsooejgoemg].Tag != null && (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Tiny)
                {
                    if (this.UpdateCurrentImageTimer == null)
                    {
                        this.UpdateCurrentImageTimer = new DispatcherTimer();
                        this.UpdateCurrentImageTimer.Interval = TimeSpan.FromSeconds(0.04);
                        this.UpdateCurrentImageTimer.Tick += UpdateCurrentImageTimer_Tick;
                    }
                    try
                    {
                        if (this.UpdateCurrentImageTimer != null && !UpdateCurrentImageTimer.IsEnabled)
                        {
                            IsFirstTime = true;
                            UpdateCurrentImageTimer.IsEnabled = true;
                            UpdateCurrentImageTimer.Start();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Upgrades the shown page to its Big image once input is idle. Start sets IsFirstTime to
        /// true, so the first tick that passes the checks only clears it, and the next tick does
        /// the load and stops the timer. With no input, that is about 0.08 s after the start.
        /// </summary>
        private void UpdateCurrentImageTimer_Tick(object sender, EventArgs e)
        {
            // Skips a tick that arrives while an earlier one is still inside the locked section.
            if (IsWorkingOnUpdateCurrentImage)
                return;

            // While a navigation key is held, the tick does nothing, but the timer keeps running,
            // so the upgrade happens soon after the key is released.
            if (Keyboard.IsKeyDown(Key.Prior) || Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Left)
                || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
            {
                IsWorkingOnUpdateCurrentImage = false;
                return;
            }
            // No page work happens while the license validation window is open.
            if (ValidateLicenseWindow.IsValidWindowOpen)
                return;

            if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).idfisfer)
            {
                IsWorkingOnUpdateCurrentImage = false;
                return;
            }

            // Waits until 0.15 s after the last mouse-wheel step. A wheel step at time t followed
            // by a tick at t+0.1 s skips, and a tick at t+0.2 s goes on. A negative difference,
            // meaning the clock moved back, also skips.
            long ctime = DateTime.Now.Ticks;
            if (ctime - RecentMouseWheelingTick < 0 || TimeSpan.FromTicks(ctime - RecentMouseWheelingTick).TotalSeconds < 0.15)
            {
                IsWorkingOnUpdateCurrentImage = false;
                return;
            }

            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
                return;

            // Runs under the shared lock object, so this load cannot overlap other code that locks
            // the same object.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                this.IsWorkingOnUpdateCurrentImage = true;

                if (this.IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null
                    && ew4r324dsfsd.dfgd43vcbv65435fg34)
                {
                    // The two-step wait: a tick that finds IsFirstTime true only clears it in the
                    // else branch below.
                    if (!IsFirstTime && this.UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
                    {
                        try
                        {
                            // At a zoom rate of 150 or more, udppeloowoowemj renders the page
                            // instead, and the Big-image load is skipped.
                            if (myZoom.ZmRate >= 150.0)
                            {
                                udppeloowoowemj(ew4r324dsfsd.dfg43dfg4534dfg);
                            }
                            else if (igosooerweoowg[slsooejgoemg].Source == null
                                || !(igosooerweoowg[slsooejgoemg].Tag is TagInfo)
                                || (igosooerweoowg[slsooejgoemg].Tag is TagInfo
                                && ((igosooerweoowg[slsooejgoemg].Tag as TagInfo).PageNum != ew4r324dsfsd.dfg43dfg4534dfg
                                || (igosooerweoowg[slsooejgoemg].Tag as TagInfo).imgType == ImageType.Tiny)))
                            {
                                BookData.sdfjmsi3io2jijdkfjds lcd = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(ew4r324dsfsd.dfg43dfg4534dfg, true, true);
                                if (lcd != null && lcd.sdfsd34235fgrs33 != null)
                                {
                                    // The old bitmap is frozen and released before decoding, as in
                                    // UpdateBookPageImage.
                                    if (igosooerweoowg[slsooejgoemg].Source != null && igosooerweoowg[slsooejgoemg].Source is BitmapImage)
                                    {
                                        if ((igosooerweoowg[slsooejgoemg].Source as BitmapImage).CanFreeze)
                                            (igosooerweoowg[slsooejgoemg].Source as BitmapImage).Freeze();

                                        igosooerweoowg[slsooejgoemg].Source = null;
                                        igosooerweoowg[slsooejgoemg].Tag = null;
                                        igosooerweoowg[slsooejgoemg].InvalidateArrange();
                                        igosooerweoowg[slsooejgoemg].UpdateLayout();
                                    }

                                    using (MemoryStream s = new MemoryStream(lcd.sdfsd34235fgrs33))
                                    {
                                        BitmapImage bitmapImage = new BitmapImage();
                                        bitmapImage.BeginInit();
                                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                        bitmapImage.CreateOptions = BitmapCreateOptions.None;
                                        bitmapImage.StreamSource = s;
                                        bitmapImage.EndInit();

                                        if (bitmapImage != null)
                                        {
                                            this.igosooerweoowg[slsooejgoemg].Source = bitmapImage;

                                            if (lcd != null)
                                            {
                                                lcd.sdfsd34235fgrs33 = null;
                                            }

                                            lcd = null;
                                            bitmapImage.StreamSource = null;

                                            if (bitmapImage.CanFreeze)
                                                bitmapImage.Freeze();

                                            if (this.igosooerweoowg[slsooejgoemg].Source != null)
                                            {
                                                // Tagging the result Big makes the next check skip
                                                // this page. Clearing dgf43543fdgfdf stops
                                                // UpdateBookPageImage from taking its
                                                // dsfsdfjowpdsfnow branch for this book.
                                                this.igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, ew4r324dsfsd.dfg43dfg4534dfg, ImageType.Big);

                                                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                                                {
                                                    ew4r324dsfsd.dfg435fdgdf43 = false;
                                                    ew4r324dsfsd.dgf43543fdgfdf = false;
                                                    // The highlights were cleared when the page changed,
                                                    // so pending ones are drawn again on the Big image.
                                                    ShowPendingSearchHighlight();
                                                }
                                            }
                                        }
                                    }
                                }

                                // This call is made whenever the load branch was chosen, whether
                                // or not bytes came back.
                                ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                            }

                            // One-shot behaviour: the timer stops after its working tick, and
                            // IsFirstTime is reset for the next start.
                            IsFirstTime = true;
                            UpdateCurrentImageTimer.Stop();
                            UpdateCurrentImageTimer.IsEnabled = false;
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        IsFirstTime = false;
                    }
                }
                this.IsWorkingOnUpdateCurrentImage = false;
            }
            this.IsWorkingOnUpdateCurrentImage = false;

            // Afterwards, any other control that still holds an image is hidden, so only the front
            // slot can be seen.
            for (int i = 0; i < igosooerweoowg.Count; i++)
            {
                if (i != slsooejgoemg && igosooerweoowg[i].Tag != null && igosooerweoowg[i].Source != null)
                {
                    igosooerweoowg[i].Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
