/*
 * Manages the ink and sticky-note layers laid over a book page in reading mode. ldfdsaovueronote
 * loads the strokes and notes of the page object returned by
 * ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423 and scales them from the canvas size they were
 * saved at to the current canvas size. The three save methods copy edits back into that page
 * object and record the canvas size they were made at, so a later load can scale them again. A
 * PageInfo with book ID and page number is kept in pageInfo and set as the Tag of both the ink
 * canvas sdfsdf3432dfsdfds and NoteCanvas; a load creates it only once the layers are filled,
 * resets clear it, and saves run only while the tags they check still match it. IsNoteInkDirty,
 * set by a left press on the ink canvas, gates every save, and isdcoerowo is raised while a load
 * or save is writing.
 */
namespace SyleVia.Controls {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using SyleVia.BookData;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Threading;
    using SyleVia.Utilities;
    using System.Windows.Input;
    using SyleVia.Interface;
    using SyleVia.Zoom;
    using System.Runtime;
    using System.Timers;

    public partial class BookControl : UserControl, IDisposable {

        #region 方法

        /// <summary>
        /// Fills the page label with the current and total page numbers, for example "3 /10" for
        /// page 3 of 10. Under the three ew4r324dsfsd flags tested below, or when the page source
        /// is missing, it only empties the label.
        /// </summary>
        public void UpdatePageNumLabel() {
            if (pgeNumLabel != null &&
                ew4r324dsfsd != null &&
                ew4r324dsfsd.gfhgf5645654fghgf != null) {

                // Any one of these three conditions blanks the label and returns without changing
                // its Visibility. The same flag combination also stops ldfdsaovueronote from
                // loading a page.
                if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 ||
                    ew4r324dsfsd.dfg435fdgdf43 ||
                    ew4r324dsfsd.dgf43543fdgfdf) {
                    pgeNumLabel.Content = null;
                    return;
                }

                pgeNumLabel.Visibility = Visibility.Visible;

                pgeNumLabel.Content = ew4r324dsfsd.dfg43dfg4534dfg.ToString() + " /" + ew4r324dsfsd.dfg435dfg345dfg43.ToString();
                return;
            }
            if (pgeNumLabel != null) {
                pgeNumLabel.Content = null;
            }
        }

        /// <summary>
        /// Despite its name, this leaves the label visible and only clears its text.
        /// </summary>
        public void HidePageNumLabel() {
            if (pgeNumLabel != null) {
                pgeNumLabel.Visibility = Visibility.Visible;//默认为显示
                pgeNumLabel.Content = null;
            }
        }

        /// <summary>
        /// Resets all per-page state before another page or book is shown. It drops CurrentPage,
        /// clears the page tags, calls dsferwerewr, hides the secured text and both annotation
        /// layers, unchecks the zoom control's note button, stops all three image timers and clears
        /// the page status held in df45324654rdfgddfgd.
        /// </summary>
        public void rewrwe() {

            CurrentPage = null;

            sdf343drfsfs = false;//set to false
            sdfs3432dfgsdfsfd32sfds = false;

            IsWorkingOnUpdateCurrentImage = false;

            // Clearing pageInfo and both Tags makes the tag match in ldfdsaovueronote fail, so the
            // next load rebuilds the layers instead of keeping them.
            pageInfo = null;
            if (sdfsdf3432dfsdfds != null) {
                sdfsdf3432dfsdfds.Tag = null;
            }
            if (NoteCanvas != null) {
                NoteCanvas.Tag = null;
            }

            dsferwerewr();

            if (SecuredText != null) {
                SecuredText.Visibility = Visibility.Hidden;//默认为隐藏
            }
            if (NoteCanvas != null) {
                NoteCanvas.Visibility = Visibility.Hidden;
            }
            if (sdfsdf3432dfsdfds != null) {
                sdfsdf3432dfsdfds.Visibility = Visibility.Hidden;
            }
            
            if (myZoom != null && myZoom.ShowNoteButton != null) {
                myZoom.ShowNoteButton.IsChecked = false;
            }
            

            // Each timer is stopped and also disabled so a pending tick cannot refresh an image
            // for the page being left.
            if (UpdateImageTimer != null) {
                UpdateImageTimer.Stop();
                UpdateImageTimer.IsEnabled = false;
            }
            
            if (UpdateImageFirstTimer != null) {
                // The entry counter returns to zero so the first-image timer counts from the start
                // the next time it runs.
                TimerEntryCounter = 0;
                UpdateImageFirstTimer.Stop();
                UpdateImageFirstTimer.IsEnabled = false;
            }
            if (UpdateCurrentImageTimer != null) {
                UpdateCurrentImageTimer.Stop();
                UpdateCurrentImageTimer.IsEnabled = false;
            }

            if (df45324654rdfgddfgd != null) {
                df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                df45324654rdfgddfgd.BookID = null;
            }
        }

        /// <summary>
        /// Loads the current page's stored ink and notes into sdfsdf3432dfsdfds and NoteCanvas. If
        /// the layers already hold that page, it returns early and keeps them. Otherwise it clears
        /// the layers, rescales the stored strokes and note positions to the current canvas size,
        /// tags both canvases with a new PageInfo and shows them. It quits at the first sign of an
        /// unusable size, leaving pageInfo null so a later call tries again.
        /// </summary>
        public void ldfdsaovueronote() {

            //如果是阅读视频，那就退出不保存
            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.dgf43543fdgfdf) {
                return;
            }

            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.dfg435fdgdf43) {
                return;
            }

            if (ew4r324dsfsd != null &&
                !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2) {
                return;
            }

            // Canvas sizes are synced to the rendered page first, because the scaling below
            // divides the canvases' Width and Height by the stored sizes.
            updfjkerwepos();//20150831优化加入更新

            // The page element must exist and carry a Tag before its size can be trusted.
            if (igosooerweoowg == null || igosooerweoowg.Count == 0 ||
                igosooerweoowg[slsooejgoemg] == null ||
                igosooerweoowg[slsooejgoemg].Tag == null) {
                return;
            }

            //20150902优化，ActualHeight If the UIElement is new, this value will be 0.
            if (igosooerweoowg[slsooejgoemg].ActualHeight <= 0 ||
                igosooerweoowg[slsooejgoemg].ActualWidth <= 0) {
                return;
            }
            if (double.IsNaN(igosooerweoowg[slsooejgoemg].ActualHeight) ||
                double.IsNaN(igosooerweoowg[slsooejgoemg].ActualWidth)) {
                return;
            }
            
            //keep the loaded ink and note and bg image visual
            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.gfhgf5645654fghgf != null &&
                ew4r324dsfsd.dfg435fgddfg45754dfg343) {

                // With no current page there is nothing to show, so the layers are emptied and
                // untagged.
                if (CurrentPage == null) {
                    pageInfo = null;
                    sdfsdf3432dfsdfds.Tag = null;
                    NoteCanvas.Tag = null;
                    reowooswelwser();
                    return;
                }

                dfdsfds332 pi = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(false);
                // The page object is prepared with sdf3242dsfsds only while its dsfsdfds34324dfds
                // flag is false, so one already prepared is not reworked.
                if (pi != null && pi.dsfsdfds34324dfds == false) {
                    pi.sdf3242dsfsds();
                }

                // This is true only when pageInfo and both canvas Tags are the same PageInfo
                // instance and it names the same book and page as pi. That means the layers
                // already show this page and may be kept.
                if (pi != null &&
                    pageInfo != null &&
                    pageInfo.BookID == pi.sdfsdfdsfd &&
                    pageInfo.PageNum == pi.sdf34324 &&
                    sdfsdf3432dfsdfds != null &&
                    NoteCanvas != null &&
                    sdfsdf3432dfsdfds.Tag != null &&
                    NoteCanvas.Tag != null &&
                    NoteCanvas.Tag is PageInfo &&
                    sdfsdf3432dfsdfds.Tag is PageInfo &&
                    (NoteCanvas.Tag as PageInfo) == pageInfo &&
                    (sdfsdf3432dfsdfds.Tag as PageInfo) == pageInfo) {

                    ShowAnnotationLayers();

                    //20150831优化加入检测
                    if (CurrentPage != null &&
                        CurrentPage.sdf324dfsdds.Count == sdfsdf3432dfsdfds.Strokes.Count &&
                        CurrentPage.dfsdf32423dfds.Count == NoteCanvas.Children.Count) {

                        bool legal = false;
                        for (int i = 0; i < NoteCanvas.Children.Count; i++) {
                            if (Canvas.GetLeft(NoteCanvas.Children[i]) < 0 ||
                                Canvas.GetTop(NoteCanvas.Children[i]) < 0) {
                                legal = true;
                                break;
                            }
                        }
                        if (legal == false) {
                            return;
                        }
                    }
                }

                // Everything is cleared before reloading. isdcoerowo stays true until the load
                // finishes, and the left toolbar refreshes its drawing attributes for the emptied
                // canvas.
                pageInfo = null;
                sdfsdf3432dfsdfds.Tag = null;
                NoteCanvas.Tag = null;
                IsNoteInkDirty = false;
                isdcoerowo = true;
                reowooswelwser();
                if ((Application.Current.MainWindow as mainWindow).myLeftToolBar != null) {
                    (Application.Current.MainWindow as mainWindow).myLeftToolBar.UpdateDrawingAttributes();
                }
                sdfsdf3432dfsdfds.Visibility = System.Windows.Visibility.Hidden;
                NoteCanvas.Visibility = System.Windows.Visibility.Hidden;
                NoteCanvas.Children.Clear();

                if (pi !=null) {

                    CurrentPage = pi;

                    // The stroke handler is detached so that clearing and replacing the strokes
                    // does not fire it as if the user had drawn.
                    sdfsdf3432dfsdfds.Strokes.StrokesChanged -= Strokes_StrokesChanged;
                    if (pi.sdf324dfsdds.Count > 0) {
                        // New size is the ink canvas's current Width and Height; original size is
                        // the canvas size stored with the strokes when they were saved.
                        double newWidth = sdfsdf3432dfsdfds.Width;
                        double newHeight = sdfsdf3432dfsdfds.Height;
                        double originalWidth = pi.sdf3432dsfsd;
                        double originalHeight = pi.dsfsdfsdfds;

                        // Any NaN, infinite or zero dimension on either side makes a scale factor
                        // impossible, so the strokes are not loaded. Equals, unlike ==, reports
                        // NaN as equal to NaN.
                        if (double.IsNaN(newHeight) ||
                                double.IsInfinity(newHeight) ||
                                newHeight == 0 ||
                                double.IsNaN(originalHeight) ||
                                double.IsInfinity(originalHeight) ||
                                originalHeight == 0 ||
                                double.IsNaN(newWidth) ||
                                double.IsInfinity(newWidth) ||
                                newWidth == 0 ||
                                double.IsNaN(originalWidth) ||
                                double.IsInfinity(originalWidth) ||
                                originalWidth == 0 ||
                                newWidth.Equals(double.NaN) ||
                                newHeight.Equals(double.NaN)) {

                            // The handler is reattached before this early return because the
                            // normal reattach further down is skipped.
                            sdfsdf3432dfsdfds.Strokes.StrokesChanged += Strokes_StrokesChanged;
                            isdcoerowo = false;

                            // A zero current canvas size leaves pageInfo null, so the next call
                            // does not treat the page as loaded and retries.
                            if (newWidth == 0 ||
                                newHeight == 0) {
                                pageInfo = null;
                            }
                            if (newWidth != 0 &&
                                    newHeight != 0 &&
                                        double.IsNaN(newWidth) == false &&
                                            double.IsNaN(newHeight) == false) {
                                // With a usable current size but no usable stored size, the stored
                                // strokes cannot be placed, so they are dropped from both the
                                // canvas and pi. The page is then tagged as loaded in its empty
                                // state.
                                if (double.IsNaN(originalWidth) ||
                                    originalWidth == 0 ||
                                        double.IsNaN(originalHeight) ||
                                        originalHeight == 0) {
                                    sdfsdf3432dfsdfds.Strokes.Clear();
                                    pi.sdf324dfsdds.Clear();
                                    pageInfo = new PageInfo();
                                    pageInfo.BookID = pi.sdfsdfdsfd;
                                    pageInfo.PageNum = pi.sdf34324;
                                    sdfsdf3432dfsdfds.Tag = pageInfo;
                                    NoteCanvas.Tag = pageInfo;

                                }
                            }
                            return;
                        }

                        if (double.IsNaN(newHeight) ||
                                double.IsInfinity(newHeight) ||
                                newHeight == 0 ||
                                double.IsNaN(originalHeight) ||
                                double.IsInfinity(originalHeight) ||
                                originalHeight == 0 ||
                                double.IsNaN(newWidth) ||
                                double.IsInfinity(newWidth) ||
                                newWidth == 0 ||
                                double.IsNaN(originalWidth) ||
                                double.IsInfinity(originalWidth) ||
                                originalWidth == 0) {
                            return;
                        }

                        // Scales by the ratio of new to original size. For example, strokes saved
                        // on a 600x800 canvas and shown on a 900x1200 canvas get factors 1.5 and
                        // 1.5, so a point at (100,200) lands at (150,300).
                        Matrix mx = new Matrix();
                        mx.Scale(newWidth / originalWidth, newHeight / originalHeight);
                        // The stored strokes are cloned so pi keeps them in saved coordinates and
                        // only the copy is scaled. Passing false leaves each stylus tip's shape
                        // unscaled.
                        StrokeCollection clone = pi.sdf324dfsdds.Clone();
                        clone.Transform(mx, false);
                        sdfsdf3432dfsdfds.Strokes = new StrokeCollection(clone);
                    }
                    else {
                        sdfsdf3432dfsdfds.Strokes.Clear();
                    }

                    // Each stored note becomes a MyNote control with fixed text-box sizing and the
                    // toolbar's shared note font. The control is linked back to its stored note
                    // object and NoteID so saves can find it again.
                    if (pi.dfsdf32423dfds.Count > 0) {
                        for (int i = 0; i < pi.dfsdf32423dfds.Count; i++) {
                            MyNote mn = new MyNote();
                            mn.MinWidth = 100;

                            mn.noteTextBox.MinWidth = 100;
                            mn.noteTextBox.Width = 180;
                            mn.noteTextBox.MaxWidth = 180;
                            mn.noteTextBox.MinHeight = 80;
                            mn.noteTextBox.MaxHeight = 600;
                            mn.noteTextBox.AcceptsReturn = true;
                            mn.noteTextBox.TextAlignment = TextAlignment.Left;
                            mn.noteTextBox.Padding = new Thickness(3);
                            mn.noteTextBox.TextWrapping = TextWrapping.Wrap;
                            mn.noteTextBox.FontSize = LeftToolBar.NoteFontSize;
                            mn.noteTextBox.Foreground = LeftToolBar.NoteFontForeground;
                            mn.noteTextBox.IsUndoEnabled = true;
                            mn.noteTextBox.BorderThickness = new Thickness(0);
                            mn.noteTextBox.Background = Brushes.LightGoldenrodYellow;
                            mn.noteTextBox.AcceptsReturn = true;
                            mn.noteTextBox.MaxLines = 200;
                            mn.noteTextBox.mnote = pi.dfsdf32423dfds[i];
                            mn.noteTextBox.Text = pi.dfsdf32423dfds[i].Text;
                            mn.NoteID = pi.dfsdf32423dfds[i].NoteID;
                            mn.noteTextBox.NoteID = pi.dfsdf32423dfds[i].NoteID;
                            mn.PageNumber = pi.dfsdf32423dfds[i].PageNumber;

                            // Notes scale against NoteCanvas and the note-canvas size stored with
                            // the notes, which are kept apart from the stroke sizes.
                            double newWidth = NoteCanvas.Width;
                            double newHeight = NoteCanvas.Height;
                            double originalWidth = pi.sdfsdfdsfds;
                            double originalHeight = pi.sdfsdfsdfsdfds;

                            if (double.IsNaN(newHeight) ||
                                double.IsInfinity(newHeight) ||
                                newHeight == 0 ||
                                double.IsNaN(originalHeight) ||
                                double.IsInfinity(originalHeight) ||
                                originalHeight == 0 ||
                                double.IsNaN(newWidth) ||
                                double.IsInfinity(newWidth) ||
                                newWidth == 0 ||
                                double.IsNaN(originalWidth) ||
                                double.IsInfinity(originalWidth) ||
                                originalWidth == 0 ||
                                newWidth.Equals(double.NaN) ||
                                newHeight.Equals(double.NaN)) {
                                // Same rules as for strokes: a zero current size leaves pageInfo
                                // null for a retry. A usable current size with an unusable stored
                                // size drops all stored notes and tags the page as loaded.
                                isdcoerowo = false;
                                if (newWidth == 0 ||
                                    newHeight == 0) {
                                    pageInfo = null;
                                }
                                if (newWidth != 0 &&
                                    newHeight != 0 &&
                                        double.IsNaN(newWidth) == false &&
                                            double.IsNaN(newHeight) == false) {
                                    //第一次进入或报错，那就重新设置一次；
                                    if (double.IsNaN(originalWidth) ||
                                        originalWidth == 0 ||
                                        double.IsNaN(originalHeight) ||
                                        originalHeight == 0) {
                                        NoteCanvas.Children.Clear();
                                        pi.dfsdf32423dfds.Clear();
                                        pageInfo = new PageInfo();
                                        pageInfo.BookID = pi.sdfsdfdsfd;
                                        pageInfo.PageNum = pi.sdf34324;
                                        sdfsdf3432dfsdfds.Tag = pageInfo;
                                        NoteCanvas.Tag = pageInfo;
                                    }
                                }
                                return;
                            }

                            if (double.IsNaN(newHeight) ||
                                double.IsInfinity(newHeight) ||
                                newHeight == 0 ||
                                double.IsNaN(originalHeight) ||
                                double.IsInfinity(originalHeight) ||
                                originalHeight == 0 ||
                                double.IsNaN(newWidth) ||
                                double.IsInfinity(newWidth) ||
                                newWidth == 0 ||
                                double.IsNaN(originalWidth) ||
                                double.IsInfinity(originalWidth) ||
                                originalWidth == 0) {
                                return;
                            }

                            // Each saved position is scaled like the strokes. For example, a note
                            // saved at (300,400) on a 600x800 canvas lands at (150,200) on a
                            // 300x400 canvas.
                            Matrix mx = new Matrix();
                            mx.Scale(newWidth / originalWidth, newHeight / originalHeight);
                            Point p = new Point(pi.dfsdf32423dfds[i].position.X, pi.dfsdf32423dfds[i].position.Y);
                            p = mx.Transform(p);
                            // A negative or NaN position stops the load with pageInfo null, so the
                            // page is not tagged and a later call reloads it.
                            if (p.X < 0 || p.Y < 0 || p.X.Equals(double.NaN) || p.Y.Equals(double.NaN)) {
                                pageInfo = null;
                                return;
                            }

                            Canvas.SetLeft(mn, p.X);
                            Canvas.SetTop(mn, p.Y);
                            NoteCanvas.Children.Add(mn);

                            // Every created note is also kept in sdf324sdfsfdsfds, which
                            // reowooswelwser empties when the layers reset.
                            sdf324sdfsfdsfds.Add(mn);
                        }
                    }
                    // Reattaching after the strokes were replaced binds the handler to the
                    // collection now on the canvas. The press handler marks the layers dirty for
                    // the save methods.
                    sdfsdf3432dfsdfds.Strokes.StrokesChanged += Strokes_StrokesChanged;
                    sdfsdf3432dfsdfds.PreviewMouseLeftButtonDown += MyInkCanvas_PreviewMouseLeftButtonDown;

                    if (CurrentPage == null) {
                        if (false == CurrentPage.dsfsdfds34324dfds) {
                            CurrentPage.sdf3242dsfsds();
                        }
                        CurrentPage = pi;
                    }

                    // A new PageInfo shared by both canvases marks the load as complete. It is
                    // what lets the match above keep the layers next time and lets the save
                    // methods run.
                    pageInfo = new PageInfo();
                    pageInfo.BookID = pi.sdfsdfdsfd;
                    pageInfo.PageNum = pi.sdf34324;
                    sdfsdf3432dfsdfds.Tag = pageInfo;
                    NoteCanvas.Tag = pageInfo;
                }

                isdcoerowo = false;

                // The page's command stack is pointed at the canvas's current stroke collection,
                // or created for it, because the strokes may have just been replaced. Any
                // exception here is swallowed so the layers are still shown.
                try {
                    //equal the inkcanvasedit undo to new MyCanvasCommandStack.
                    if (pi.sdf32sdfsdes == null) {
                        pi.sdf32sdfsdes = new MyCanvasCommandStack(sdfsdf3432dfsdfds.Strokes);
                    }
                    else {
                        pi.sdf32sdfsdes.StrokeCollection = sdfsdf3432dfsdfds.Strokes;
                    }

                    IndexAllStrokes(sdfsdf3432dfsdfds.Strokes);
                }
                catch {
                }
                // The editing-operation count starts again at zero for the newly loaded page.
                InkCanvasEditingOperationCount = 0;

                sdfsdf3432dfsdfds.Visibility = System.Windows.Visibility.Visible;
                NoteCanvas.Visibility = System.Windows.Visibility.Visible;
                if (ew4r324dsfsd.dfg435fgddfg45754dfg343 && NoteCanvas != null) {
                    // The angle comes from the main window's reading control and stays 0 when any
                    // link in that chain is null.
                    double ReadingTemplateAngle = 0;
                    if ((Application.Current.MainWindow as mainWindow).allControls != null &&
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null &&
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd != null &&
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfhgf5645654fghgf != null) {

                        ReadingTemplateAngle = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ew4r324dsfsd.gfddf4578hnbv454ghfgd;
                    }
                    // Notes are counter-rotated by that angle and then moved inside the canvas
                    // bounds.
                    SetNoteAngleRightUp(ReadingTemplateAngle);

                    NoteCanvas.PutNoteInsideCanvas();
                }
            }
            else {

                // When the load branch does not apply, the layers are emptied and sdfserwerwesfewr
                // is called.
                reowooswelwser();
                sdfserwerwesfewr();
            }
        }

        /// <summary>
        /// Rotates every MyNote on NoteCanvas by the negative of angle. For example, 90 gives
        /// RotateTransform(-90), turning the notes back against a page shown at 90 degrees. A
        /// single transform instance is shared by all notes, and non-MyNote children are left
        /// alone.
        /// </summary>
        public void SetNoteAngleRightUp(double angle) {
            // IsVisible is also false when an ancestor is hidden, so nothing is rotated unless
            // both layers are actually on screen.
            if (!sdfsdf3432dfsdfds.IsVisible) {
                return;
            }
            if (!NoteCanvas.IsVisible) {
                return;
            }
            if (NoteCanvas.Children.Count == 0) {
                return;
            }
            System.Windows.Media.RotateTransform mx = new System.Windows.Media.RotateTransform(angle * -1);
            for (int i = 0; i < NoteCanvas.Children.Count; i++) {
                MyNote mn = NoteCanvas.Children[i] as MyNote;
                if (mn != null) {
                    mn.RenderTransform = mx;
                }
            }
        }

        /// <summary>
        /// Any left press on the ink canvas marks the layers dirty before the stroke is made; the
        /// save methods do nothing until this flag is set.
        /// </summary>
        private void MyInkCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            IsNoteInkDirty = true;
        }

        /// <summary>
        /// Saves both ink and notes from the canvases into the current page object, after checking
        /// that both canvases are still tagged with pageInfo's book and page. Unlike the other two
        /// save methods, it does not require pi's dsfsdfds34324dfds flag.
        /// </summary>
        public void svserwemnooqwomnsfew() {

            //If not in reading mode , should exit, because it means in editing mode.
            if (ew4r324dsfsd == null ||
                ew4r324dsfsd.gfhgf5645654fghgf == null ||
                ew4r324dsfsd.dgf43543fdgfdf ||
                !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2) {
                return;
            }

            //keep the loaded ink and note and bg image visual
            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.gfhgf5645654fghgf != null &&
                ew4r324dsfsd.dfg435fgddfg45754dfg343) {

                // Nothing was pressed since the last load or save, so there is nothing to write.
                if (IsNoteInkDirty == false) {
                    return;
                }

                if (!ew4r324dsfsd.sfashio32iu9423ijdisjfi239sdfjn898934d()) {
                    return;
                }//added by 20141221

                // Passing true here, while the load passes false, is how each save asks for the
                // current page object.
                dfdsfds332 pi = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                // Both canvas Tags must be PageInfo objects whose BookID and PageNum equal
                // pageInfo's. A reset clears those Tags, so a save after a reset or during a
                // half-finished load writes nothing.
                if (pi == null || pageInfo == null || sdfsdf3432dfsdfds == null || !(sdfsdf3432dfsdfds.Tag is PageInfo) ||
                    NoteCanvas == null || !(NoteCanvas.Tag is PageInfo)) {
                    return;
                }
                if (sdfsdf3432dfsdfds == null || pageInfo.BookID != (sdfsdf3432dfsdfds.Tag as PageInfo).BookID) {
                    return;
                }
                if (pageInfo.BookID != (NoteCanvas.Tag as PageInfo).BookID) {
                    return;
                }
                if (sdfsdf3432dfsdfds == null || pageInfo.PageNum != (sdfsdf3432dfsdfds.Tag as PageInfo).PageNum) {
                    return;
                }
                if (pageInfo.PageNum != (NoteCanvas.Tag as PageInfo).PageNum) {
                    return;
                }
                // The dirty flag is cleared before writing, and isdcoerowo stays true until the
                // write ends.
                IsNoteInkDirty = false;
                isdcoerowo = true;

                if (pi != null) {

                    // Marks the page object as changed.
                    pi.dfsd45342fg433 = true;//未改动过是false,可以用来检测是否改动过了

                    // A copy of the canvas strokes is stored with the canvas Width and Height they
                    // were drawn at. The load scales by those stored sizes. An empty canvas clears
                    // the stored strokes but keeps the old size.
                    if (sdfsdf3432dfsdfds.Strokes.Count > 0) {
                        pi.sdf324dfsdds = new StrokeCollection(sdfsdf3432dfsdfds.Strokes);
                        pi.sdf3432dsfsd = sdfsdf3432dfsdfds.Width;
                        pi.dsfsdfsdfds = sdfsdf3432dfsdfds.Height;
                    }
                    else {
                        pi.sdf324dfsdds.Clear();
                    }

                    // The note-canvas size is recorded only when notes exist, paired with the
                    // positions written below.
                    if (NoteCanvas.Children.Count > 0) {
                        pi.sdfsdfdsfds = NoteCanvas.Width;
                        pi.sdfsdfsdfsdfds = NoteCanvas.Height;
                    }

                    // Positions are stored in current canvas coordinates. Each child is matched by
                    // NoteID to its stored note and to the main window's note list, and both
                    // receive the text and position.
                    for (int i = 0; i < NoteCanvas.Children.Count; i++) {
                        double Left = Canvas.GetLeft(NoteCanvas.Children[i]);
                        double Top = Canvas.GetTop(NoteCanvas.Children[i]);

                        for (int j = 0; j < pi.dfsdf32423dfds.Count; j++) {
                            if (pi.dfsdf32423dfds[j].NoteID == (NoteCanvas.Children[i] as MyNote).NoteID) {
                                pi.dfsdf32423dfds[j].position = new Point(Left, Top);

                                pi.dfsdf32423dfds[j].Text = (NoteCanvas.Children[i] as MyNote).noteTextBox.Text;
                                break;
                            }
                        }

                        if ((Application.Current.MainWindow as mainWindow).MyNoteViewControl != null) {
                            for (int j = 0; j < (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Count; j++) {
                                if ((NoteCanvas.Children[i] as MyNote).NoteID ==
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].NoteID) {

                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].Text = (NoteCanvas.Children[i] as MyNote).noteTextBox.Text;
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].position = new Point(Left, Top);

                                    //20150510防止notecollection not sync 不关闭过文件也能保存到pdf中，你是否会发现，当你点坏笔记再点好了之后，文档不会动了呢？你知道为什么吗？

                                    dfgdf45dgdd temp1 = (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j];
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(j);
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Insert(j, temp1);
                                    break;
                                }
                            }
                        }
                    }
                    //这两行代码说明，必须要view页面了，所以不能后台运行OCR了
                    if (!ew4r324dsfsd.dfgsdf354fdsgg45645564.Contains(pi.sdf34324)) {
                        ew4r324dsfsd.dfgsdf354fdsgg45645564.Add(pi.sdf34324);
                    }
                    // The updated page object is handed back to ew4r324dsfsd. Two flags are set,
                    // and dsf322 is called on it after the data is in place.
                    ew4r324dsfsd.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(pi);

                    pi.dfsdfsd3432dfdd = true;

                    pi.dfa32423dfds = true;

                    pi.dsf322();
                }
                isdcoerowo = false;
            }
        }

        /// <summary>
        /// Saves only the ink layer. It checks only the ink canvas's tag, and writes only when pi's
        /// dsfsdfds34324dfds flag is true. It records strokes and their canvas size and never
        /// touches the notes or the page-number list.
        /// </summary>
        public void svserewrewrew() {

            //If not in reading mode , should exit, because it means in editing mode.
            if (ew4r324dsfsd == null ||
                ew4r324dsfsd.gfhgf5645654fghgf == null ||
                ew4r324dsfsd.dgf43543fdgfdf ||
                !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2) {
                return;
            }

            //keep the loaded ink and note and bg image visual
            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.gfhgf5645654fghgf != null &&
                ew4r324dsfsd.dfg435fgddfg45754dfg343) {

                if (IsNoteInkDirty == false) {
                    return;
                }

                if (!ew4r324dsfsd.sfashio32iu9423ijdisjfi239sdfjn898934d()) {
                    return;
                }//added by 20141221

                dfdsfds332 pi = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                // Only the ink canvas's Tag is compared with pageInfo, since only strokes are
                // written here.
                if (pi == null || pageInfo == null || sdfsdf3432dfsdfds == null || !(sdfsdf3432dfsdfds.Tag is PageInfo)) {
                    return;
                }
                if (sdfsdf3432dfsdfds == null || pageInfo.BookID != (sdfsdf3432dfsdfds.Tag as PageInfo).BookID) {
                    return;
                }
                if (sdfsdf3432dfsdfds == null || pageInfo.PageNum != (sdfsdf3432dfsdfds.Tag as PageInfo).PageNum) {
                    return;
                }

                IsNoteInkDirty = false;
                isdcoerowo = true;

                // When the flag is false, the dirty flag has already been cleared above, so these
                // edits are not written and wait for the next press.
                if (pi != null &&
                    pi.dsfsdfds34324dfds == true) {

                    pi.dfsd45342fg433 = true;//未改动过是false,可以用来检测是否改动过了

                    // Same snapshot rule as the combined save: strokes with their canvas size, or
                    // a cleared collection when the canvas is empty.
                    if (sdfsdf3432dfsdfds.Strokes.Count > 0) {
                        pi.sdf324dfsdds = new StrokeCollection(sdfsdf3432dfsdfds.Strokes);
                        pi.sdf3432dsfsd = sdfsdf3432dfsdfds.Width;
                        pi.dsfsdfsdfds = sdfsdf3432dfsdfds.Height;
                    }
                    else {
                        pi.sdf324dfsdds.Clear();
                    }

                    ew4r324dsfsd.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(pi);

                    pi.dfa32423dfds = true;

                    pi.dsf322();
                }
                isdcoerowo = false;
            }
        }

        /// <summary>
        /// Saves only the notes. It checks only NoteCanvas's tag, and writes positions and text
        /// into pi and into the main window's note list.
        /// </summary>
        public void svsfmlerloewxcrne() {

            //If not in reading mode , should exit, because it means in editing mode.
            if (ew4r324dsfsd == null ||
                ew4r324dsfsd.gfhgf5645654fghgf == null ||
                ew4r324dsfsd.dgf43543fdgfdf ||
                !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2) {
                return;
            }

            //keep the loaded ink and note and bg image visual
            if (ew4r324dsfsd != null &&
                ew4r324dsfsd.gfhgf5645654fghgf != null &&
                ew4r324dsfsd.dfg435fgddfg45754dfg343) {

                if (IsNoteInkDirty == false) {
                    return;
                }

                if (!ew4r324dsfsd.sfashio32iu9423ijdisjfi239sdfjn898934d()) {
                    return;
                }//added by 20141221

                dfdsfds332 pi = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                //20150619
                if (pi == null || pageInfo == null || NoteCanvas == null || !(NoteCanvas.Tag is PageInfo)) {
                    return;
                }

                if (pageInfo.BookID != (NoteCanvas.Tag as PageInfo).BookID) {
                    return;
                }

                if (pageInfo.PageNum != (NoteCanvas.Tag as PageInfo).PageNum) {
                    return;
                }

                IsNoteInkDirty = false;
                isdcoerowo = true;

                //20150619笔记区域的宽高必须在这里执行，原来是忘记在这里执行了
                if (NoteCanvas.Children.Count > 0) {
                    // The note-canvas size is stored before the flag check below. That way it is
                    // written even when the note loop is skipped, and every stored position has
                    // the canvas size it was taken on.
                    pi.sdfsdfdsfds = NoteCanvas.Width;
                    pi.sdfsdfsdfsdfds = NoteCanvas.Height;
                }

                if (pi != null &&
                    pi.dsfsdfds34324dfds == true) {

                    pi.dfsd45342fg433 = true;//未改动过是false,可以用来检测是否改动过了

                    // Each note is matched by NoteID exactly as in the combined save, and its text
                    // and position are copied into both lists.
                    for (int i = 0; i < NoteCanvas.Children.Count; i++) {
                        double Left = Canvas.GetLeft(NoteCanvas.Children[i]);
                        double Top = Canvas.GetTop(NoteCanvas.Children[i]);

                        for (int j = 0; j < pi.dfsdf32423dfds.Count; j++) {
                            if (pi.dfsdf32423dfds[j].NoteID == (NoteCanvas.Children[i] as MyNote).NoteID) {
                                pi.dfsdf32423dfds[j].position = new Point(Left, Top);

                                pi.dfsdf32423dfds[j].Text = (NoteCanvas.Children[i] as MyNote).noteTextBox.Text;
                                break;
                            }
                        }

                        if ((Application.Current.MainWindow as mainWindow).MyNoteViewControl != null) {
                            for (int j = 0; j < (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Count; j++) {
                                if ((NoteCanvas.Children[i] as MyNote).NoteID ==
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].NoteID) {

                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].Text = (NoteCanvas.Children[i] as MyNote).noteTextBox.Text;
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j].position = new Point(Left, Top);

                                    //20150510防止notecollection not sync 不关闭过文件也能保存到pdf中，你是否会发现，当你点坏笔记再点好了之后，文档不会动了呢？你知道为什么吗？

                                    dfgdf45dgdd temp1 = (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes[j];
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.RemoveAt(j);
                                    (Application.Current.MainWindow as mainWindow).MyNoteViewControl.AllNotes.Notes.Insert(j, temp1);
                                    break;
                                }
                            }
                        }
                    }
                    //这两行代码说明，必须要view页面了，所以不能后台运行OCR了
                    if (!ew4r324dsfsd.dfgsdf354fdsgg45645564.Contains(pi.sdf34324)) {
                        ew4r324dsfsd.dfgsdf354fdsgg45645564.Add(pi.sdf34324);
                    }
                    ew4r324dsfsd.sdfhhju32h4i2392942893jddsjfjj32u4823u8df(pi);

                    pi.dfsdfsd3432dfdd = true;

                    pi.dsf322();
                }
                isdcoerowo = false;
            }
        }

        #region deal(re)size update

        /// <summary>
        /// Fits the page to the height only once the zoom control is loaded, since a control that
        /// is not yet loaded has no layout to fit against.
        /// </summary>
        public void FitHeight() {

            if (myZoom != null && myZoom.IsLoaded) {
                myZoom.FitHeight();
            }
        }

        /// <summary>
        /// Puts the zoom control back to its default zoom and rotation.
        /// </summary>
        public void erwerwerewrwe() {

            if (myZoom != null) {
                myZoom.ResetZoomAndRotation();
            }
        }

        /// <summary>
        /// Empties both layers, the list of created notes and the tags, and drops pageInfo. Because
        /// of this, a save does nothing and a later load rebuilds everything. IsResetting is true
        /// only while the clearing runs.
        /// </summary>
        public void reowooswelwser() {

            IsResetting = true;

            // The dirty flag is cleared first so a save cannot write the emptied canvases over a
            // page's stored ink and notes.
            IsNoteInkDirty = false;

            isdcoerowo = false;

            if (sdfsdf3432dfsdfds != null &&
                sdfsdf3432dfsdfds.Strokes != null) {
                sdfsdf3432dfsdfds.Strokes.Clear();
            }

            if (NoteCanvas != null &&
                NoteCanvas.Children != null) {
                NoteCanvas.Children.Clear();
            }

            if(sdf324sdfsfdsfds != null) {
                sdf324sdfsfdsfds.Clear();
            }
            if(sdfsdf3432dfsdfds != null) {
                sdfsdf3432dfsdfds.Tag = null;
            }
            if(NoteCanvas != null) {
                NoteCanvas.Tag = null;
            }
            pageInfo = null;
            IsResetting = false;
        }

        /// <summary>
        /// Hides both annotation layers and turns off their hit testing, so they neither show nor
        /// take mouse input. Their content and tags are kept.
        /// </summary>
        public void sdferewdww() {

            if (sdfsdf3432dfsdfds != null) {
                sdfsdf3432dfsdfds.IsHitTestVisible = false;
                sdfsdf3432dfsdfds.Visibility = Visibility.Hidden;
            }

            if (NoteCanvas != null) {
                NoteCanvas.IsHitTestVisible = false;
                NoteCanvas.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sizes the ink, note, search-highlight and text-selection canvases to the rendered size
        /// of the current page element, so all overlays line up with the page. Width and height are
        /// applied independently, each only when positive and not NaN. For example, a render size
        /// of 800 by 0 sets only the widths.
        /// </summary>
        public void updfjkerwepos() {
            // Syncing only happens while the page source exists and its dfgd43vcbv65435fg34 flag
            // is true.
            if (ew4r324dsfsd == null ||
                ew4r324dsfsd.gfhgf5645654fghgf == null ||
                ew4r324dsfsd.dfgd43vcbv65435fg34 == false) {
                return;
            }

            // slsooejgoemg selects the displayed element within igosooerweoowg.
            int index = slsooejgoemg;

            //the following two lines must be there.判空代码写在这里，别在其它地方了
            if (igosooerweoowg == null ||
                igosooerweoowg.Count == 0 ||
                igosooerweoowg[index].Visibility != Visibility.Visible ||
                igosooerweoowg[index].Tag == null) {
                return;
            }

            // RenderSize is used rather than Width and Height, because it reflects the size the
            // element was actually laid out at.
            double newWidth = igosooerweoowg[index].RenderSize.Width;
            double newHeight = igosooerweoowg[index].RenderSize.Height;

            if (newHeight > 0 && !double.IsNaN(newHeight)) {
                if (sdfsdf3432dfsdfds != null) {
                    sdfsdf3432dfsdfds.Height = newHeight;
                }
                if (NoteCanvas != null) {
                    NoteCanvas.Height = newHeight;
                }
                if (SearchHighlightCanvas != null) {
                    SearchHighlightCanvas.Height = newHeight;
                }
                if (TextSelectCanvas != null) {
                    TextSelectCanvas.Height = newHeight;
                }
            }
            if (newWidth > 0 && !double.IsNaN(newWidth)) {
                if (sdfsdf3432dfsdfds != null) {
                    sdfsdf3432dfsdfds.Width = newWidth;
                }
                if (NoteCanvas != null) {
                    NoteCanvas.Width = newWidth;
                }
                if (SearchHighlightCanvas != null) {
                    SearchHighlightCanvas.Width = newWidth;
                }
                if (TextSelectCanvas != null) {
                    TextSelectCanvas.Width = newWidth;
                }
            }
        }
        #endregion
        #endregion

    }
}
