using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;


namespace SyleVia.Controls {
    /// <summary>
    /// BookControl
    /// </summary>
    public partial class BookControl : System.Windows.Controls.UserControl, System.IDisposable {
        
        public void upsdkoeorweosdjmsieg(int pgnum, bool IsKeying, bool IsJustShowImage) {
            
            if (sdfs3432dfgsdfsfd32sfds || ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null || 
                !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 || ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }
            
            if (igosooerweoowg == null || igosooerweoowg.Count == 0)
            {
                return;
            }
            
            try
            {
                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
                {
                    sdferwerwes3ed3();
                    return;
                }
                
                ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
                
                if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5 && !ew4r324dsfsd.dgf43543fdgfdf && 
                    !ew4r324dsfsd.dfg435fdgdf43)
                {
                    sdferwerews();
                    return;
                }
                
                if (ew4r324dsfsd != null && ew4r324dsfsd.dgf43543fdgfdf)
                {
                    dsfsdfjowpdsfnow();
                    return;
                }
                
                if (this.IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                    {
                        SyleVia.BookData.drfreew allbooks = (Application.Current.MainWindow as mainWindow).allLibs.dsfoo32ro32o90s3;
                        if (allbooks != null && allbooks.dsfsdfs33qdcgdfds != null && allbooks.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null &&  
                            allbooks.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf != null && !ew4r324dsfsd.dfgd43vcbv65435fg34 &&   
                            ew4r324dsfsd.dsf3r3d == allbooks.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf)
                        {
                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = ew4r324dsfsd.dsf3r3d;
                            }
                            
                            ew4r324dsfsd.dfgd43vcbv65435fg34 = true;
                        }
                    }
                    
                    TimerEntryCounter = 0;
                    
                    if (!(Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) || Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Next) || Keyboard.IsKeyDown(Key.Prior)) && 
                        ew4r324dsfsd.dfgd43vcbv65435fg34)
                    {
                        if (UpdateImageFirstTimer == null || !UpdateImageFirstTimer.IsEnabled)
                        {
                            if (UpdateImageFirstTimer == null)
                            {
                                UpdateImageFirstTimer = new System.Windows.Threading.DispatcherTimer();
                                UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
                                UpdateImageFirstTimer.Tick += new System.EventHandler(UpdateImageFirstTimer_Tick);
                            }
                            
                            try
                            {
                                if (UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
                                {
                                    TimerEntryCounter = 0;
                                    UpdateImageFirstTimer.IsEnabled = true;
                                    UpdateImageFirstTimer.Start();
                                }
                            }
                            catch { }
                        }
                    }
                }
                
                if (UpdateCurrentImageTimer != null && UpdateCurrentImageTimer.IsEnabled)
                {
                    IsFirstTime = true;
                    UpdateCurrentImageTimer.IsEnabled = false;
                    UpdateCurrentImageTimer.Stop();
                }
                
                if (imgSomethingWrong.Visibility != Visibility.Hidden)
                {
                    imgSomethingWrong.Visibility = System.Windows.Visibility.Hidden;
                    Panel.SetZIndex(imgSomethingWrong, 1);
                }
                
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.fdg4357i7nbvn23865 <= 150 && 
                    ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5)
                {
                    if (SecuredText != null)
                        SecuredText.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    if (SecuredText != null)
                        SecuredText.Visibility = System.Windows.Visibility.Hidden;
                }
                
                DateTime dateTime = DateTime.Now;
                
                if (IsKeying && ew4r324dsfsd.fdgdfb98433fb4)
                {
                    long ticknow = dateTime.Ticks;
                    if (this.PrevUpdatePageKeyingTime > 0)
                    {
                        if (TimeSpan.FromTicks(ticknow - PrevUpdatePageKeyingTime).TotalSeconds < 0.08)
                        {
                            Direction d1 = Direction.None;
                            if (pgnum - ew4r324dsfsd.dfg43dfg4534dfg > 0)
                                d1 = Direction.IncreasePageNum;
                            if (pgnum - ew4r324dsfsd.dfg43dfg4534dfg < 0)
                                d1 = Direction.DecreasePageNum;
                            
                            pdjoeworewodsjwig(pgnum, ImageType.Tiny, d1);
                            
                            return;
                        }
                        else
                            PrevUpdatePageKeyingTime = ticknow;
                    }
                    
                    if (PrevUpdatePageKeyingTime < 0)
                    {
                        PrevUpdatePageKeyingTime = ticknow;
                    }
                }
                
                bool imgShown = false;
                
                pgnum = Math.Min(pgnum, ew4r324dsfsd.dfg435dfg345dfg43);
                
                pgnum = Math.Max(1, pgnum);
                
                Direction d2 = Direction.None;
                
                int currentpage = ew4r324dsfsd.dfg43dfg4534dfg;
                
                ew4r324dsfsd.dfg43dfg4534dfg = pgnum;
                
                if (currentpage - pgnum > 0)
                    d2 = Direction.DecreasePageNum;
                if (currentpage - pgnum < 0)
                    d2 = Direction.IncreasePageNum;
                
                sdveretexte = null;
                
                TextSelectCanvas.Children.Clear();
                
                SearchHighlightCanvas.Children.Clear();
                
                if (!IsKeying)
                {
                    ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                }
                
                if (pgeNumLabel == null)
                    pgeNumLabel = FindChild(this, "PageNumLabel") as Label;
                
                if (pgeNumLabel != null)
                    pgeNumLabel.Content = ew4r324dsfsd.dfg43dfg4534dfg + " /" + ew4r324dsfsd.dfg435dfg345dfg43;
                
                if (ew4r324dsfsd.dfgd43vcbv65435fg34 && this.IsEnabled)
                {
                    if (UpdateImageTimer == null)
                    {
                        UpdateImageTimer = new System.Windows.Threading.DispatcherTimer();
                        UpdateImageTimer.Interval = TimeSpan.FromSeconds(0.8);
                        UpdateImageTimer.Tick += new System.EventHandler(UpdateBookImageTimer_Tick);
                    }
                    
                    try
                    {
                        if (UpdateImageTimer != null)
                        {
                            UpdateImageTimer.IsEnabled = true;
                            UpdateImageTimer.Start();
                        }
                    }
                    catch { }
                }
                
                if (this.IsVisible && this.IsEnabled && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    if (ew4r324dsfsd.dsf3r3d == df45324654rdfgddfgd.BookID)
                    {
                        dateTime = DateTime.Now;
                        
                        df45324654rdfgddfgd.ctime = dateTime.Ticks;
                        
                        if (df45324654rdfgddfgd.PageNum != ew4r324dsfsd.dfg43dfg4534dfg)
                        {
                            df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                    else
                    {
                        dateTime = DateTime.Now;
                        
                        df45324654rdfgddfgd.ctime = dateTime.Ticks;
                        
                        df45324654rdfgddfgd.BookID = ew4r324dsfsd.dsf3r3d;
                        
                        df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                        
                        df45324654rdfgddfgd.PageNum = ew4r324dsfsd.dfg43dfg4534dfg;
                    }
                }
                
                for (int i = 0; i < igosooerweoowg.Count; i++)
                {
                    if (igosooerweoowg[i].Source == null)
                    {
                        igosooerweoowg[i].Tag = null;
                    }
                    
                    if (igosooerweoowg[i].Tag != null)
                    {
                        TagInfo t1 = igosooerweoowg[i].Tag as TagInfo;
                        
                        if (t1 != null && t1.BookID == ew4r324dsfsd.dsf3r3d && t1.PageNum == pgnum)
                        {
                            
                            if (IsKeying || IsJustShowImage)
                                imgShown = true;
                            
                            else if (t1.imgType != ImageType.Tiny)
                            {
                                imgShown = true;
                            }
                            
                            if (this.slsooejgoemg != i)
                            {
                                Panel.SetZIndex(igosooerweoowg[this.slsooejgoemg], 1);
                                igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Hidden;
                            }
                            
                            Panel.SetZIndex(igosooerweoowg[i], 9999);
                            
                            this.slsooejgoemg = i;
                            
                            igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Visible;
                            
                            for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                            {
                                
                                if (i2 != this.slsooejgoemg)
                                {
                                    igosooerweoowg[i2].Visibility = System.Windows.Visibility.Hidden;
                                }
                            }
                            
                            if (imgShown)
                                break;
                        }
                        
                        if (t1 != null && t1.BookID != ew4r324dsfsd.dsf3r3d)
                        {
                            
                            Panel.SetZIndex(igosooerweoowg[i], 1);
                            
                            igosooerweoowg[i].Visibility = System.Windows.Visibility.Hidden;
                            
                            igosooerweoowg[i].Tag = null;
                            
                            if (igosooerweoowg[i].Source != null && igosooerweoowg[i].Source is BitmapImage && (igosooerweoowg[i].Source as BitmapImage).CanFreeze)
                            {
                                (igosooerweoowg[i].Source as BitmapImage).Freeze();
                            }
                            
                            igosooerweoowg[i].Source = null;
                            
                            igosooerweoowg[i].InvalidateArrange();
                            
                            igosooerweoowg[i].UpdateLayout();
                        }
                    }
                }
                
                bool newindex = false;
                
                if (!imgShown)
                {
                    
                    for (int i = 0; i < igosooerweoowg.Count; i++)
                    {
                        
                        if (igosooerweoowg[i].Tag != null)
                        {
                            TagInfo t1 = igosooerweoowg[i].Tag as TagInfo;
                            
                            if (t1 != null && t1.BookID == ew4r324dsfsd.dsf3r3d && t1.PageNum == pgnum)
                            {
                                
                                igosooerweoowg[i].Source = null;
                                
                                igosooerweoowg[i].Tag = null;
                                
                                igosooerweoowg[i].InvalidateArrange();
                                
                                igosooerweoowg[i].UpdateLayout();
                                
                                if (this.slsooejgoemg != i)
                                {
                                    
                                    Panel.SetZIndex(igosooerweoowg[this.slsooejgoemg], 1);
                                    
                                    igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Hidden;
                                    
                                    Panel.SetZIndex(igosooerweoowg[i], 9999);
                                    
                                    this.slsooejgoemg = i;
                                    
                                    igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Visible;
                                    
                                    for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                                    {
                                        
                                        if (i2 != this.slsooejgoemg)
                                        {
                                            igosooerweoowg[i2].Visibility = System.Windows.Visibility.Hidden;
                                        }
                                    }
                                }
                                
                                newindex = true;
                                
                                break;
                            }
                        }
                    }
                    
                    if (!newindex)
                    {
                        
                        for (int i = 0; i < igosooerweoowg.Count; i++)
                        {
                            
                            if (igosooerweoowg[i].Tag == null)
                            {
                                
                                if (this.slsooejgoemg != i)
                                {
                                    
                                    Panel.SetZIndex(igosooerweoowg[this.slsooejgoemg], 1);
                                    
                                    igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Hidden;
                                    
                                    Panel.SetZIndex(igosooerweoowg[i], 9999);
                                    
                                    this.slsooejgoemg = i;
                                    
                                    igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Visible;
                                    
                                    for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                                    {
                                        
                                        if (i2 != this.slsooejgoemg)
                                        {
                                            igosooerweoowg[i2].Visibility = System.Windows.Visibility.Hidden;
                                        }
                                    }
                                }
                                
                                newindex = true;
                                
                                break;
                            }
                        }
                    }
                    
                    if (!newindex)
                    {
                            
                            int newi = this.slsooejgoemg;
                            
                            int diff = 0;
                            
                            int currentpg = ew4r324dsfsd.dfg43dfg4534dfg;
                            
                            if (d2 == Direction.None)
                            {
                                
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    
                                    if (i != this.slsooejgoemg)
                                    {
                                        
                                        if (igosooerweoowg[i].Tag != null && Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg) > diff)
                                        {
                                            
                                            diff = Math.Abs((igosooerweoowg[i].Tag as TagInfo).PageNum - ew4r324dsfsd.dfg43dfg4534dfg);
                                            
                                            newi = i;
                                        }
                                    }
                                }
                            }
                            
                            if (d2 == Direction.IncreasePageNum)
                            {
                                
                                newi = -1;
                                
                                diff = -1;
                                
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    
                                    if (i != this.slsooejgoemg)
                                    {
                                        
                                        if (igosooerweoowg[i].Tag != null && (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg < diff)
                                        {
                                            
                                            diff = (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg;
                                            
                                            newi = i;
                                        }
                                    }
                                }
                                
                                if (newi == -1)
                                {
                                    
                                    diff = 1;
                                    
                                    for (int i = 0; i < igosooerweoowg.Count; i++)
                                    {
                                        
                                        if (i != this.slsooejgoemg)
                                        {
                                            
                                            if (igosooerweoowg[i].Tag != null && (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg >= diff)
                                            {
                                                
                                                diff = (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg;
                                                
                                                newi = i;
                                            }
                                        }
                                    }
                                }
                            }
                            
                            if (d2 == Direction.DecreasePageNum)
                            {
                                
                                newi = -1;
                                
                                diff = 1;
                                
                                for (int i = 0; i < igosooerweoowg.Count; i++)
                                {
                                    
                                    if (i != this.slsooejgoemg)
                                    {
                                        
                                        if (igosooerweoowg[i].Tag != null && (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg >= diff)
                                        {
                                            
                                            diff = (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg;
                                            
                                            newi = i;
                                        }
                                    }
                                }
                                
                                if (newi == -1)
                                {
                                    
                                    diff = -1;
                                    
                                    for (int i = 0; i < igosooerweoowg.Count; i++)
                                    {
                                        
                                        if (i != this.slsooejgoemg)
                                        {
                                            
                                            if (igosooerweoowg[i].Tag != null && (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg < diff)
                                            {
                                                
                                                diff = (igosooerweoowg[i].Tag as TagInfo).PageNum - currentpg;
                                                
                                                newi = i;
                                            }
                                        }
                                    }
                                }
                            }
                            
                            if (newi == -1)
                            {
                                
                                newi = this.slsooejgoemg;
                            }
                            
                            if (newi != this.slsooejgoemg)
                            {
                                
                                Panel.SetZIndex(igosooerweoowg[this.slsooejgoemg], 1);
                                
                                igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Hidden;
                                
                                Panel.SetZIndex(igosooerweoowg[newi], 9999);
                                
                                this.slsooejgoemg = newi;
                                
                                igosooerweoowg[this.slsooejgoemg].Tag = null;
                                
                                igosooerweoowg[this.slsooejgoemg].Source = null;
                                
                                igosooerweoowg[this.slsooejgoemg].InvalidateArrange();
                                
                                igosooerweoowg[this.slsooejgoemg].UpdateLayout();
                                
                                igosooerweoowg[this.slsooejgoemg].Visibility = System.Windows.Visibility.Visible;
                                
                                for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                                {
                                    
                                    if (i2 != this.slsooejgoemg)
                                    {
                                        igosooerweoowg[i2].Visibility = System.Windows.Visibility.Hidden;
                                    }
                                }
                            }
                    }
                    
                    if (IsKeying || IsJustShowImage)
                    {
                        
                        SyleVia.BookData.sdfjmsi3io2jijdkfjds io = ew4r324dsfsd.afdsahi32ijdsnfjn3287864723hdfh72(pgnum);
                        
                        if (io != null && io.sdfsd34235fgrs33 != null)
                        {
                            
                            using (System.IO.MemoryStream st = new System.IO.MemoryStream(io.sdfsd34235fgrs33))
                            {
                                
                                var _img = new System.Windows.Media.Imaging.BitmapImage();
                                
                                _img.BeginInit();
                                
                                _img.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                                
                                _img.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.None;
                                
                                _img.StreamSource = st;
                                
                                _img.EndInit();
                                
                                if (_img != null)
                                {
                                    
                                    igosooerweoowg[this.slsooejgoemg].Source = _img;
                                    
                                    if (io != null)
                                    {
                                        io.sdfsd34235fgrs33 = null;
                                    }
                                    
                                    if (igosooerweoowg[this.slsooejgoemg].Source != null)
                                    {
                                        
                                        igosooerweoowg[this.slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, pgnum, io.sdf3432dsfsdfds);
                                    }
                                    
                                    io = null;
                                    
                                    if (_img != null)
                                    {
                                        _img.StreamSource = null;
                                    }
                                    
                                    if (_img.CanFreeze)
                                    {
                                        
                                        _img.Freeze();
                                    }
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
                        
                        if (igosooerweoowg[slsooejgoemg].Source != null && igosooerweoowg[slsooejgoemg].Source is BitmapImage && (igosooerweoowg[slsooejgoemg].Source as BitmapImage).CanFreeze)
                        {
                            (igosooerweoowg[slsooejgoemg].Source as BitmapImage).Freeze();
                        }
                        
                        igosooerweoowg[slsooejgoemg].Source = null;
                        
                        igosooerweoowg[slsooejgoemg].InvalidateArrange();
                        
                        igosooerweoowg[slsooejgoemg].UpdateLayout();
                        
                        SyleVia.BookData.sdfjmsi3io2jijdkfjds io = ew4r324dsfsd.sdjfhj32829389dsfjhji2384df32dsf(pgnum, true, false, false, false, false, false, false);
                        
                        if (io != null && io.sdfsd34235fgrs33 != null)
                        {
                            
                            using (System.IO.MemoryStream st = new System.IO.MemoryStream(io.sdfsd34235fgrs33))
                            {
                                
                                var _img = new System.Windows.Media.Imaging.BitmapImage();
                                
                                _img.BeginInit();
                                
                                _img.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                                
                                _img.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.None;
                                
                                _img.StreamSource = st;
                                
                                _img.EndInit();
                                
                                if (_img != null)
                                {
                                    
                                    igosooerweoowg[slsooejgoemg].Source = _img;
                                    
                                    if (io != null)
                                    {
                                        io.sdfsd34235fgrs33 = null;
                                    }
                                    
                                    io = null;
                                    
                                    if (igosooerweoowg[slsooejgoemg].Source != null)
                                    {
                                        
                                        igosooerweoowg[slsooejgoemg].Tag = new TagInfo(ew4r324dsfsd.dsf3r3d, pgnum, ImageType.Big);
                                    }
                                    else
                                    {
                                        
                                        dsfsdfjowpdsfnow();
                                    }
                                    
                                    if (_img != null)
                                    {
                                        
                                        _img.StreamSource = null;
                                    }
                                    
                                    if (_img.CanFreeze)
                                    {
                                        
                                        _img.Freeze();
                                    }
                                }
                            }
                        }
                        else
                        {
                            
                            dsfsdfjowpdsfnow();
                        }
                    }
                    
                    if (igosooerweoowg[slsooejgoemg].Visibility != System.Windows.Visibility.Visible)
                    {
                        igosooerweoowg[slsooejgoemg].Visibility = Visibility.Visible;
                        
                        for (int i2 = 0; i2 < igosooerweoowg.Count; i2++)
                        {
                            
                            if (i2 != this.slsooejgoemg)
                            {
                                igosooerweoowg[i2].Visibility = Visibility.Hidden;
                            }
                        }
                    }
                }
                
                if (ew4r324dsfsd.dfgd43vcbv65435fg34 && this.IsEnabled && IsJustShowImage && igosooerweoowg[this.slsooejgoemg].Tag != null && (igosooerweoowg[this.slsooejgoemg].Tag as TagInfo).imgType == ImageType.Tiny)
                {
                    
                    if (UpdateCurrentImageTimer == null)
                    {
                        UpdateCurrentImageTimer = new System.Windows.Threading.DispatcherTimer();
                        UpdateCurrentImageTimer.Interval = TimeSpan.FromSeconds(0.04);
                        UpdateCurrentImageTimer.Tick += new System.EventHandler(UpdateCurrentImageTimer_Tick);
                    }
                    
                    try
                    {
                        if (UpdateCurrentImageTimer != null && !UpdateCurrentImageTimer.IsEnabled)
                        {
                            IsFirstTime = true;
                            UpdateCurrentImageTimer.IsEnabled = true;
                            UpdateCurrentImageTimer.Start();
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
    }
}
