/*
 * Controls which overlay layers of the book view are shown: the ink canvas, note canvas and search
 * highlights, and the password, error, file-missing, opps and background images. It does this by
 * setting Visibility, IsHitTestVisible and Panel z-index according to flags on ew4r324dsfsd. When
 * myZoom loads, the ink canvas is sized and its events are wired. Stroke changes, selection moves
 * and resizes, and note edits then become CanvasCommandItem entries queued on
 * CurrentPage.sdf32sdfsdes, and the Undo and Redo command handlers replay that queue. CurrentPage
 * caches a page from ew4r324dsfsd and refetches it when its keys no longer match.
 * InkCanvasEditingOperationCount, bumped on every ink mouse-up, stamps each queued item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Media;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using SyleVia.BookData;
using SyleVia.Interface;
using SyleVia.Tab.Right;
using SyleVia.Zoom;
using Control = System.Windows.Controls.Control;
using Brushes = System.Windows.Media.Brushes;
using Clipboard = System.Windows.Clipboard;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DragDrop = System.Windows.DragDrop;
using DragDropEffects = System.Windows.DragDropEffects;
using IDataObject = System.Windows.IDataObject;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;

namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Leaves every layer untouched when ew4r324dsfsd has dgf43543fdgfdf set, has dfg435fdgdf43
        /// set, or has sdfuh8u38294832jdsfijf8932949jdfijij328udf2 clear. When ew4r324dsfsd is
        /// null, all three checks pass and the layers are shown.
        /// </summary>
        public void ShowAnnotationLayers()
        {
            if (ew4r324dsfsd != null && ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }

            if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }

            if (ew4r324dsfsd != null && !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }

            if (sdfsdf3432dfsdfds != null)
            {
                sdfsdf3432dfsdfds.IsHitTestVisible = true;
                sdfsdf3432dfsdfds.Visibility = Visibility.Visible;
            }
            if (NoteCanvas != null)
            {
                // NoteCanvas is always made visible but takes mouse input only under the Selector
                // or Text tool. With any other tool, clicks pass through it to the ink canvas,
                // which sits one z-index below it (see myZoom_Loaded).
                if (LeftToolBar.ActiveTool == ToolType.Selector ||
                    LeftToolBar.ActiveTool == ToolType.Text)
                    NoteCanvas.IsHitTestVisible = true;
                else
                    NoteCanvas.IsHitTestVisible = false;
                NoteCanvas.Visibility = Visibility.Visible;
            }
            updfjkerwepos();
        }

        /// <summary>
        /// Removes every highlight shape and hides the canvas at z-index 1. The error, password and
        /// background paths call this so highlights are not left over their overlay images.
        /// </summary>
        public void hdooweoseerc()
        {
            if (SearchHighlightCanvas != null)
            {
                Panel.SetZIndex(SearchHighlightCanvas, 1);
                SearchHighlightCanvas.Children.Clear();
                SearchHighlightCanvas.IsHitTestVisible = false;
                SearchHighlightCanvas.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides both the password and error images and drops them to z-index 1. It touches no
        /// other layer.
        /// </summary>
        public void erewrweerw()
        {   
            imgPassword.Visibility = Visibility.Hidden;
            Panel.SetZIndex(imgPassword, 1);
            imgSomethingWrong.Visibility = Visibility.Hidden;
            Panel.SetZIndex(imgSomethingWrong, 1);
        }

        /// <summary>
        /// Puts the view into the error state. It hides the current page image, raises
        /// imgSomethingWrong to 9999, and hides the text-select, ink and note layers. It then
        /// chooses between the password prompt, the file-missing image and the opps image from
        /// ew4r324dsfsd's flags.
        /// </summary>
        public void dsfsdfjowpdsfnow()
        {
            if (igosooerweoowg != null && igosooerweoowg.Count>0)
            {
                // slsooejgoemg must be a valid index into igosooerweoowg, because only emptiness
                // is checked here.
                igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;
                Panel.SetZIndex(igosooerweoowg[slsooejgoemg], 1);
            }

            if (imgPassword != null)
            {
                imgPassword.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgPassword, 1);
            }

            if (imgSomethingWrong != null)
            {
                imgSomethingWrong.Visibility = Visibility.Visible;
                Panel.SetZIndex(imgSomethingWrong, 9999);
            }

            if (TextSelectCanvas != null)
            {
                TextSelectCanvas.Visibility=Visibility.Hidden;
                TextSelectCanvas.IsHitTestVisible = false;
            }
            if (sdfsdf3432dfsdfds != null)
            {
                sdfsdf3432dfsdfds.Visibility = Visibility.Hidden;
                sdfsdf3432dfsdfds.IsHitTestVisible = false;
            }
            if (NoteCanvas != null)
            {
                NoteCanvas.Visibility = Visibility.Hidden;
                NoteCanvas.IsHitTestVisible = false;
            }
                

            if (ew4r324dsfsd != null) ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();

            // Password case. It applies when gfhgf5645654fghgf is set,
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is clear, fdg43gjhgf5 is set, and
            // neither dgf43543fdgfdf nor dfg435fdgdf43 is set. Both other overlays are collapsed
            // and sdferwerews shows the password image. The return skips the clean-up calls at the
            // end, which sdferwerews makes itself.
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2 && ew4r324dsfsd.fdg43gjhgf5 && !ew4r324dsfsd.dgf43543fdgfdf && !ew4r324dsfsd.dfg435fdgdf43)
            {
                if (filemissing != null && opps != null)
                {
                    filemissing.Visibility = Visibility.Collapsed;
                    Panel.SetZIndex(filemissing, 1);
                    opps.Visibility = Visibility.Collapsed;
                    Panel.SetZIndex(opps, 1);
                }
                sdferwerews();
                return;
            }
            else
                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && ew4r324dsfsd.dgf43543fdgfdf)
                {
                    // dgf43543fdgfdf is set, so filemissing goes to z-index 10001, above the error
                    // image at 9999, and opps is collapsed.
                    if (filemissing != null && opps != null)
                    {
                        filemissing.Visibility = Visibility.Visible;
                        Panel.SetZIndex(filemissing, 10001);
                        opps.Visibility = Visibility.Collapsed;
                        Panel.SetZIndex(opps, 1);
                    }
                }
                else
                    if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.dgf43543fdgfdf && opps != null && filemissing != null)
                    {
                        // Otherwise opps is raised above the error image and dfg435fdgdf43 is set.
                        // From then on this makes ShowAnnotationLayers return early and excludes
                        // the password case above, until TryReloadPage clears the flag.
                        opps.Visibility = Visibility.Visible;
                        Panel.SetZIndex(opps, 10001);
                        filemissing.Visibility = Visibility.Collapsed;
                        Panel.SetZIndex(filemissing, 1);
                        ew4r324dsfsd.dfg435fdgdf43 = true;
                    }

            // This clean-up runs for the file-missing and opps branches, and also when no branch
            // matches.
            hdooweoseerc();
            sdfserwerwesfewr();
            HidePageNumLabel();
        }

        /// <summary>
        /// Collapses the note and ink layers and turns off their hit testing. The tool is reset to
        /// Selector only while this control is visible, and then the main window's selector button
        /// is checked to match. The note button is always unchecked and sdf343drfsfs is cleared.
        /// </summary>
        public void sdfserwerwesfewr()
        {
            if (NoteCanvas != null)
            {
                NoteCanvas.IsHitTestVisible = false;
                NoteCanvas.Visibility = Visibility.Collapsed;
            }
                

            if (sdfsdf3432dfsdfds != null)
            {
                sdfsdf3432dfsdfds.IsHitTestVisible = false;
                sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
            }

            if (this.IsVisible)
            {
                LeftToolBar.ActiveTool = ToolType.Selector;
                (Application.Current.MainWindow as mainWindow).myLeftToolBar.btSelector.IsChecked = true;
            }

            myZoom.ShowNoteButton.IsChecked = false;
            sdf343drfsfs = false;
        }

        /// <summary>
        /// Shows imgBackground at z-index 9999 over everything else, hides the error and password
        /// images, hides the ink, note, page-number and highlight layers, and removes the context
        /// menu. HideBackground reverses the background part.
        /// </summary>
        public void sdferwerwes3ed3()
        {   
            imgSomethingWrong.Visibility = Visibility.Hidden;
            Panel.SetZIndex(imgSomethingWrong, 1);
            imgPassword.Visibility = Visibility.Hidden;
            Panel.SetZIndex(imgPassword, 1);
            imgBackground.Visibility = Visibility.Visible;
            Panel.SetZIndex(imgBackground, 9999);
            sdfserwerwesfewr();
            HidePageNumLabel();
            hdooweoseerc();
            this.ContextMenu = null;
        }

        /// <summary>
        /// Switches to the password prompt. It returns at once when there are no page images.
        /// Otherwise it hides the current page image and raises imgPassword to 9999. It also hides
        /// the error image, the text-select canvas, the background and opps, and runs the same
        /// layer clean-up as dsfsdfjowpdsfnow. filemissing is not touched here.
        /// </summary>
        public void sdferwerews()
        {   
            if (igosooerweoowg.Count == 0)
                return;

            if (igosooerweoowg != null && igosooerweoowg.Count > 0)
            {
                igosooerweoowg[slsooejgoemg].Visibility = Visibility.Hidden;
                Panel.SetZIndex(igosooerweoowg[slsooejgoemg], 1);
            }

            if (imgSomethingWrong != null)
            {
                imgSomethingWrong.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgSomethingWrong, 1);
            }

            if (imgPassword != null)
            {
                imgPassword.Visibility = Visibility.Visible;
                Panel.SetZIndex(imgPassword, 9999);
            }

            hdooweoseerc();
            sdfserwerwesfewr();
            HidePageNumLabel();

            if (TextSelectCanvas != null)
            {
                TextSelectCanvas.Visibility = Visibility.Collapsed;
                Panel.SetZIndex(TextSelectCanvas, 1);
            }
            if (imgBackground != null)
            {
                imgBackground.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgBackground, 1);
            }

            if (opps != null)
            {
                opps.Visibility = Visibility.Hidden;
                Panel.SetZIndex(opps, 1);
            }

            if (myZoom != null && myZoom.ShowNoteButton != null)
            {
                myZoom.ShowNoteButton.IsChecked = false;
            }
        }

        /// <summary>
        /// Hides the password image, empties the typed password and hides the failure label, so the
        /// next prompt starts blank.
        /// </summary>
        public void dsferwerewr()
        {
            if (imgPassword != null)
            {
                imgPassword.Visibility = Visibility.Hidden;                
            }
            Panel.SetZIndex(imgPassword, 1);

            if (passwordBox != null)
            {
                passwordBox.Password = null;
            }
            
            if (failedLabel != null)
            {
                failedLabel.Visibility = Visibility.Hidden;                
            }
        }

        /// <summary>
        /// Acts only when imgBackground is Visible or Collapsed, so repeated calls do nothing. It
        /// hides the image at z-index 0 and drops the control's context menu.
        /// </summary>
        public void HideBackground()
        {
            if (imgBackground.Visibility != Visibility.Hidden)
            {
                imgBackground.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgBackground, 0);

                this.ContextMenu = null;
            }
        }

        /// <summary>
        /// Depth-first search for the first FrameworkElement whose Name equals childName. It
        /// returns null when reference is null or nothing matches. Children that are not
        /// FrameworkElements are skipped along with their subtrees. For example, if child A has a
        /// grandchild named "x" and a later child B is also named "x", A's grandchild is returned,
        /// because A's whole subtree is searched before B.
        /// </summary>
        public FrameworkElement FindChild(FrameworkElement reference, string childName)
        {
            FrameworkElement child = null;

            if (reference != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(reference);

                for (int i = 0; i < childrenCount; i++)
                {
                    var element = VisualTreeHelper.GetChild(reference, i) as FrameworkElement;

                    if (element != null && element.Name == childName)
                    {
                        return element;
                    }
                    else if (element != null)
                    {
                        child = FindChild(element, childName);
                    }

                    // A hit from any subtree ends the loop at once. When child is null here, the
                    // next sibling is tried.
                    if (child != null)
                    {
                        return child;
                    }
                }
            }

            return child;
        }

        private void myZoom_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Zoom.Zoom)
            {
                double width = (sender as Zoom.Zoom).ViewportWidth;
                double height = (sender as Zoom.Zoom).ViewportHeight;

                // Each page image is capped at the viewport width and at 18 less than its height.
                // For example, a 1000×800 viewport gives images at most 1000 wide and 782 high.
                for (int i = 0; i < igosooerweoowg.Count; i++)
                {
                    igosooerweoowg[i].MaxHeight = height - 18;
                    igosooerweoowg[i].MaxWidth = width;
                }                

                // From here on, the ink layer is used through sdfsdf3432dfsdfds.
                sdfsdf3432dfsdfds = myInkCanvas;
                if (sdfsdf3432dfsdfds != null)
                {
                    sdfsdf3432dfsdfds.HorizontalAlignment = HorizontalAlignment.Center;
                    sdfsdf3432dfsdfds.VerticalAlignment = VerticalAlignment.Center;
                    sdfsdf3432dfsdfds.Visibility = Visibility.Collapsed;
                    // Every handler is removed before it is added. Loaded can fire more than once,
                    // and this keeps each handler attached a single time.
                    sdfsdf3432dfsdfds.PreviewMouseRightButtonDown -= MyInkCanvas_PreviewMouseRightButtonDown;
                    sdfsdf3432dfsdfds.PreviewMouseRightButtonDown += MyInkCanvas_PreviewMouseRightButtonDown;                    
                    sdfsdf3432dfsdfds.IsHitTestVisible = false;

                    sdfsdf3432dfsdfds.SelectionMoving -= MyInkCanvas_SelectionMoveAndResizing;
                    sdfsdf3432dfsdfds.SelectionMoving += MyInkCanvas_SelectionMoveAndResizing;
                    sdfsdf3432dfsdfds.SelectionResizing -= MyInkCanvas_SelectionMoveAndResizing;
                    sdfsdf3432dfsdfds.SelectionResizing += MyInkCanvas_SelectionMoveAndResizing;
                    sdfsdf3432dfsdfds.MouseUp -= MyInkCanvas_MouseUp;
                    sdfsdf3432dfsdfds.MouseUp += MyInkCanvas_MouseUp;
                    sdfsdf3432dfsdfds.Strokes.StrokesChanged -= Strokes_StrokesChanged;
                    sdfsdf3432dfsdfds.Strokes.StrokesChanged += Strokes_StrokesChanged;                    

                    // NoteCanvas is centred the same way as the ink canvas, so both layers overlap
                    // exactly.
                    NoteCanvas.HorizontalAlignment = HorizontalAlignment.Center;
                    NoteCanvas.VerticalAlignment = VerticalAlignment.Center;
                    
                    if (sdfsdf3432dfsdfds != null)
                    {
                        sdfsdf3432dfsdfds.Width = 400;
                        // Math.Max keeps a viewport shorter than 18 from giving a negative Height,
                        // which WPF rejects. The note canvas gets the same 400-wide size.
                        sdfsdf3432dfsdfds.Height = Math.Max(0, height - 18);

                        

                        NoteCanvas.Width = 400;
                        NoteCanvas.Height = Math.Max(0, height - 18);

                        // The ink canvas ends up visible and hit-testable, even though it was
                        // collapsed above.
                        sdfsdf3432dfsdfds.Visibility = Visibility.Visible;
                        sdfsdf3432dfsdfds.IsHitTestVisible = true;
                        // A transparent brush, unlike a null background, lets the whole canvas
                        // area receive mouse input.
                        sdfsdf3432dfsdfds.Background = Brushes.Transparent;
                        // The ink canvas sits at 10000 and NoteCanvas at 10001, so notes stay
                        // above the ink.
                        Panel.SetZIndex(sdfsdf3432dfsdfds, 10000);
                        Panel.SetZIndex(NoteCanvas, 10001);
                    }
                }
            }
        }

        /// <summary>
        /// A new one-item Delete menu is built on each right press that lands inside the current
        /// selection bounds. A press elsewhere, or one with nothing selected, clears the menu so
        /// none opens.
        /// </summary>
        private void MyInkCanvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (myInkCanvas.IsHitTestVisible && myInkCanvas.IsVisible)
            {
                if (myInkCanvas.Strokes.Count > 0 && myInkCanvas.GetSelectedStrokes().Count > 0)
                {
                    if (myInkCanvas.GetSelectionBounds().Contains(e.GetPosition(myInkCanvas)))
                    {
                        var tabcm = new ContextMenu();

                        tabcm.PlacementTarget = this;
                        tabcm.Placement = PlacementMode.Top;
                        tabcm.HorizontalOffset = 0 + 15;
                        tabcm.VerticalOffset = -0 - 20;
                        tabcm.Margin = new Thickness(20, 0, 0, 0);
                        tabcm.MaxHeight = 200;
                        tabcm.Style = Application.Current.TryFindResource("TabMenuItemStyle2") as Style;
                        tabcm.IsVisibleChanged += Tabcm_IsVisibleChanged;

                        var it0 = new MenuItem();
                        it0.Header = SyleVia.Resources.Languages.Strings.Delete;
                        it0.Tag = "delete";
                        it0.PreviewMouseLeftButtonDown += it0_PreviewMouseLeftButtonDown;
                        tabcm.Items.Add(it0);

                        myInkCanvas.ContextMenu = tabcm;
                        // The press is marked handled only when the menu is attached.
                        e.Handled = true;
                    }
                    else
                    {
                        myInkCanvas.ContextMenu = null;
                    }
                }
                else
                {
                    myInkCanvas.ContextMenu = null;
                }
            }
        }

        /// <summary>
        /// Uses the same page prologue as the selection and stroke handlers. It resolves the page
        /// with a true argument, calls sdf3242dsfsds when dsfsdfds34324dfds is false, and stores
        /// the page into CurrentPage, so the delete is queued on the right page.
        /// </summary>
        void it0_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ew4r324dsfsd != null)
            {               

                var newPage = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                if (newPage != null)
                {
                    if (!newPage.dsfsdfds34324dfds)
                        newPage.sdf3242dsfsds();

                    if (CurrentPage != newPage)
                        CurrentPage = newPage;
                }
            }

            if (myInkCanvas != null && myInkCanvas.IsVisible && myInkCanvas.IsHitTestVisible && myInkCanvas.GetSelectedStrokes().Count > 0)
            {
                // Removing the strokes raises StrokesChanged, so Strokes_StrokesChanged records
                // this removal on the undo queue.
                myInkCanvas.Strokes.Remove(myInkCanvas.GetSelectedStrokes());

                e.Handled = true;

                IsNoteInkDirty = true;                
                svserewrewrew();
            }

            // The menu is always cleared, so the next right press builds a new one.
            myInkCanvas.ContextMenu = null;
        }
        // Note Relevanted
        public BookData.dfdsfds332 CurrentPage
        {
            // Returns null before the control is loaded, or while ew4r324dsfsd is missing, has no
            // gfhgf5645654fghgf, has dgf43543fdgfdf set, or has
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 clear.
            get
            {
                if (!IsLoaded)
                    return null;

                if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null
                    || ew4r324dsfsd.dgf43543fdgfdf || !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    return null;
                // The cached page is reused only while its sdfsdfdsfd and sdf34324 equal
                // ew4r324dsfsd.dsf3r3d and dfg43dfg4534dfg. If either differs, a page is fetched
                // again with a false argument and cached.
                if (theCurrentPage == null || theCurrentPage.sdfsdfdsfd != ew4r324dsfsd.dsf3r3d
                    || theCurrentPage.sdf34324 != ew4r324dsfsd.dfg43dfg4534dfg)
                {
                    theCurrentPage = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(false);
                    return theCurrentPage;
                }
                else if (theCurrentPage.sdfsdfdsfd == ew4r324dsfsd.dsf3r3d
                    && theCurrentPage.sdf34324 == ew4r324dsfsd.dfg43dfg4534dfg)
                {
                    return theCurrentPage;
                }
                return null;
                
            }

            // Stores the value as given. The getter replaces it on the next read if its keys do
            // not match ew4r324dsfsd.
            set
            {
                theCurrentPage = value;
            }
        }
        
        private void MyInkCanvas_SelectionMoveAndResizing(object sender, InkCanvasSelectionEditingEventArgs e)
        {
            if (ew4r324dsfsd != null)
            {
                var newPage = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                if (newPage != null)
                {
                    if (!newPage.dsfsdfds34324dfds)
                        newPage.sdf3242dsfsds();

                    if (CurrentPage != newPage)
                        CurrentPage = newPage;
                }
            }

            var newRect = e.NewRectangle;
            var oldRect = e.OldRectangle;

            // Keeps the moved or resized selection inside the canvas by changing e.NewRectangle.
            // For example, on a 400×782 canvas, a 100×50 selection dragged to Left 350 has Right
            // 450, so left becomes 300. A selection dragged to Top −10 gets top 1. Edges snap to
            // 1, not 0. The size is never changed, and the negative checks test the rectangle as
            // it arrived.
            if (newRect.Top < 0 || newRect.Left < 0 ||
                newRect.Bottom > sdfsdf3432dfsdfds.ActualHeight ||
                newRect.Right > sdfsdf3432dfsdfds.ActualWidth)
            {
                var left = newRect.Left;
                var top = newRect.Top;
                var bottom = newRect.Bottom;
                var right = newRect.Right;

                if (newRect.Bottom > sdfsdf3432dfsdfds.ActualHeight)
                {
                    top = sdfsdf3432dfsdfds.ActualHeight - newRect.Height;
                }

                if (newRect.Right > sdfsdf3432dfsdfds.ActualWidth)
                {
                    left = sdfsdf3432dfsdfds.ActualWidth - newRect.Width;
                }

                if (newRect.Top < 0)
                {
                    top = 1;
                }

                if (newRect.Left < 0)
                {
                    left = 1;
                }

                Rect newRect2 = new Rect(left, top, newRect.Width, newRect.Height);
                e.NewRectangle = newRect2;
            }

            if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null)
            {
                // The item is built from the event's rectangle after any clamping and from oldRect.
                // The operation count lets strokes touched by one gesture be grouped.
                CanvasCommandItem commandItem = new SelectionMovedOrResizedCommandItem(CurrentPage.sdf32sdfsdes,
                                                        sdfsdf3432dfsdfds.GetSelectedStrokes(), e.NewRectangle, oldRect, InkCanvasEditingOperationCount);
                CurrentPage.sdf32sdfsdes.Enqueue(commandItem);
            }

            // The ink is marked changed even when no page or queue was available to record the
            // edit.
            IsNoteInkDirty = true;            
            svserewrewrew();
        }

        /// <summary>
        /// Queues a NotesRemovedCommandItem for the note at (x, y) on NoteCanvas. Nothing is
        /// recorded when there is no current page or queue.
        /// </summary>
        public void AddNoteItemForUndoRedo(MyNote note, double x, double y)
        {
            if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null)
            {
                CanvasCommandItem commandItem = new NotesRemovedCommandItem(CurrentPage.sdf32sdfsdes,
                                                        this.NoteCanvas, note, new Point(x, y), InkCanvasEditingOperationCount);
                CurrentPage.sdf32sdfsdes.Enqueue(commandItem);
            }
        }

        /// <summary>
        /// Queues the move with the new point first and the old point second, tagged with the
        /// current operation count.
        /// </summary>
        public void MovedNoteItemForUndoRedo(MyNote note, Point newPoint, Point oldPoint)
        {
            if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null)
            {
                CanvasCommandItem commandItem = new NotesMovedCommandItem(CurrentPage.sdf32sdfsdes,
                                                        note, newPoint, oldPoint, InkCanvasEditingOperationCount);
                CurrentPage.sdf32sdfsdes.Enqueue(commandItem);
            }
        }

        /// <summary>
        /// Runs once per mouse-up on the ink canvas, so every item queued between two mouse-ups
        /// carries the same value.
        /// </summary>
        private void MyInkCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            InkCanvasEditingOperationCount++;
        }

        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            // Stroke changes are ignored entirely unless ew4r324dsfsd.dfg435fgddfg45754dfg343 is
            // set.
            if (ew4r324dsfsd == null || !ew4r324dsfsd.dfg435fgddfg45754dfg343)
            {
                return;
            }

            if (StraightLineInkCanvas.IsShiftKeyPressed ||
                (StraightLineInkCanvas.IsStraightPen && StraightLineInkCanvas.IsUsingPen) ||
                (StraightLineInkCanvas.IsStraightHighlighter && StraightLineInkCanvas.IsUsingHighlighter))
            {               
                
                if (!StraightLineInkCanvas.IsDoneWithNewStroke)
                {
                    return;
                }
            }

            if (ew4r324dsfsd != null)
            {
                var newPage = ew4r324dsfsd.sdfjkj3299dsfjijdsikfj3924823df32423(true);

                if (newPage != null)
                {
                    if (!newPage.dsfsdfds34324dfds)
                        newPage.sdf3242dsfsds();

                    if (CurrentPage != newPage)
                        CurrentPage = newPage;
                }
            }

            // Nothing is queued while resetting, while isdcoerowo is set, or while the queue is
            // replaying an undo or redo. Otherwise a replay would push its own changes back onto
            // the queue.
            if (IsResetting || isdcoerowo || (CurrentPage != null && CurrentPage.sdf32sdfsdes != null && CurrentPage.sdf32sdfsdes.IsWorkingOnUndoRedoNow))
            {
                return;
            }            

            // New collections are made from the event's strokes, so the command item holds its own
            // lists.
            var added = new StrokeCollection(e.Added);

            // Added strokes get their position and two id properties before the item is queued.
            IndexAllStrokes(e.Added);

            var removed = new StrokeCollection(e.Removed);

            if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null)
            {
                CanvasCommandItem commandItem = new StrokesAddedOrRemovedCommandItem(CurrentPage.sdf32sdfsdes,
                                                        sdfsdf3432dfsdfds.EditingMode, added, removed, InkCanvasEditingOperationCount);
                CurrentPage.sdf32sdfsdes.Enqueue(commandItem);
            }

            StraightLineInkCanvas.IsDoneWithNewStroke = true;

            if (isdcoerowo)
            {
                return;
            }

            IsNoteInkDirty = true;            
            svserewrewrew();
        }

        /// <summary>
        /// Each added stroke that is still on the canvas gets its position, a time-based id
        /// (DateTime.Now.Ticks plus rd2.Next(100000000)) and an integer id (rd1.Next(1000000000)).
        /// Each is set only if absent, so a stroke keeps its first values. Strokes not found (index
        /// −1) get nothing. Any exception is swallowed and leaves the properties added so far.
        /// </summary>
        void IndexAllStrokes(StrokeCollection added)
        {
            foreach (var item in added)
            {
                var index = sdfsdf3432dfsdfds.Strokes.IndexOf(item);

                if (index != -1)
                {
                    try
                    {
                        if (!item.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_INDEX_PROPERTY))
                            item.AddPropertyData(CanvasCommandItem.INKCANVAS_STROKE_INDEX_PROPERTY, index);

                        if (!item.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY))
                            item.AddPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_TIME_PROPERTY, (ulong)DateTime.Now.Ticks + (ulong)rd2.Next(100000000));

                        if (!item.ContainsPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY))
                            item.AddPropertyData(CanvasCommandItem.INKCANVAS_STROKE_UID_INT_PROPERTY, rd1.Next(1000000000));
                        
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// With no current page, CanExecute keeps its default of false. The event is always marked
        /// handled, so it goes no further up the route.
        /// </summary>
        private void UndoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (CurrentPage != null)
            {
                e.CanExecute = CurrentPage.sdf32sdfsdes != null && CurrentPage.sdf32sdfsdes.CanUndo;
            }
            e.Handled = true;
        }

        public void UndoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Undo runs only when the current page's queue reports CanUndo.
            if (CurrentPage != null && CurrentPage.sdf32sdfsdes != null && CurrentPage.sdf32sdfsdes.CanUndo)
            {
                CurrentPage.sdf32sdfsdes.Undo();
            }
        }

        /// <summary>
        /// Mirrors UndoCommandCanExecute, using CanRedo.
        /// </summary>
        private void RedoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (CurrentPage != null)
            {
                e.CanExecute = CurrentPage.sdf32sdfsdes != null && CurrentPage.sdf32sdfsdes.CanRedo;
            }
            e.Handled = true;
        }

        public void RedoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {            
            if (CurrentPage.sdf32sdfsdes != null && CurrentPage.sdf32sdfsdes.CanRedo)
            {
                CurrentPage.sdf32sdfsdes.Redo();
            }
        }

        /// <summary>
        /// Runs only for RadioButton senders and a book whose gfhgf5645654fghgf is set. When
        /// sdfhj3298837428ujdhfjhs8723 returns true, the background, password and error images are
        /// hidden. Clearing dfg435fdgdf43 and dgf43543fdgfdf lets ShowAnnotationLayers show the
        /// layers again. The page image is then redrawn.
        /// </summary>
        private void TryReloadPage(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is System.Windows.Controls.RadioButton))
            {
                return;
            }

            if (ew4r324dsfsd == null || ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }

            if (ew4r324dsfsd.sdfhj3298837428ujdhfjhs8723())
            {                
                HideBackground();
                imgPassword.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgPassword, 1);
                imgSomethingWrong.Visibility = Visibility.Hidden;
                Panel.SetZIndex(imgSomethingWrong, 1);

                if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
                {
                    ew4r324dsfsd.asdjnjui83289sj3998893248udfhuh32();
                    ew4r324dsfsd.dfg435fdgdf43 = false;
                    ew4r324dsfsd.dgf43543fdgfdf = false;
                }

                // The two conditions differ only in the first flag (fgh43486bgrd4 or fgh5776gf33).
                // Either one passes the same single-book ImportFileArg, and only when hjhgfu7yu
                // and fghfdg54645ghfg are both clear.
                if (ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.fgh43486bgrd4 && !ew4r324dsfsd.hjhgfu7yu && !ew4r324dsfsd.fghfdg54645ghfg)
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg { BookList = { ew4r324dsfsd } });
                else
                    if (ew4r324dsfsd.gfhgf5645654fghgf != null && !ew4r324dsfsd.fgh5776gf33 && !ew4r324dsfsd.hjhgfu7yu && !ew4r324dsfsd.fghfdg54645ghfg)
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg { BookList = { ew4r324dsfsd } });

                
                UpdateBookPageImage(false, true);
            }
        }
        
        /// <summary>
        /// Gives the clicked box keyboard focus and sets mainWindow.sdfioeroweosdofe. A visibility
        /// handler clears that flag once the box is hidden. The note button is unchecked.
        /// </summary>
        private void passwordBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement)
            {
                Keyboard.Focus(sender as FrameworkElement);

                mainWindow.sdfioeroweosdofe = true;

                (sender as FrameworkElement).IsVisibleChanged += BookControl_IsVisibleChanged1;
            }
            if (myZoom != null)
            {
                myZoom.ShowNoteButton.IsChecked = false;
            }
        }

        /// <summary>
        /// Clears the flag only on the change to not visible. Becoming visible leaves it unchanged.
        /// </summary>
        void BookControl_IsVisibleChanged1(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is FrameworkElement && !(sender as FrameworkElement).IsVisible)
            {
                mainWindow.sdfioeroweosdofe = false;
            }
        }
        /// <summary>
        /// Unchecks the note button whenever the password box is about to take focus.
        /// </summary>
        private void passwordBox_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {   
            if (myZoom != null)
            {
                myZoom.ShowNoteButton.IsChecked = false;
            }
        }

        /// <summary>
        /// A double click also forces focus onto the box and unchecks the note button.
        /// </summary>
        private void passwordBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement)
            {
                Keyboard.Focus(sender as FrameworkElement);
            }


            if (myZoom != null)
            {
                myZoom.ShowNoteButton.IsChecked = false;
            }
        }

        private void PasswordSubmit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The press is marked handled before SubmitPassword runs, so it goes no further down
            // the route.
            e.Handled = true;

            SubmitPassword();
        }
    }
}
