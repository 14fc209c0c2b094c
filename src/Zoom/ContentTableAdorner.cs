/*
 * Shows a half-transparent gray panel beside a ContentTable, with one button per entry of the
 * enclosing BookControl's afdsji3i42u3i98897482823jhdfsuhu23432() list, and collapses the strip
 * while the panel is open. A left press on a button parses its Tag as a page number and passes it
 * to the BookControl. A right press offers hide options that set the strip's visibility and, for
 * the permanent choice, the static ContentTable.ShowContentTable flag. Leaving the panel drops the
 * mouse capture taken in the constructor, restores the strip and calls ContentTable.Detach, which
 * removes this adorner from the layer.
 */
using SyleVia.Utilities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SyleVia.Controls;
using SyleVia.Resources.Languages;

namespace SyleVia.Zoom
{
    public class ContentTableAdorner : Adorner
    {
        private readonly Pen p = new Pen(Brushes.Black, 0.7);
        private readonly Pen ThinPen = new Pen(Brushes.Black, 0.35);
        private readonly Pen BorderPen = new Pen(Brushes.Black, 0.5);
        private readonly Pen ChipPen = new Pen(Brushes.Black, 0.7);
        private readonly Pen TransparentPen = new Pen(Brushes.Transparent, 0.7);

        /// <summary>
        /// Holds the single StackPanel so that GetVisualChild and VisualChildrenCount can expose it
        /// to layout, rendering and hit testing.
        /// </summary>
        VisualCollection visualChildren;
         StackPanel _child = new StackPanel();
        private AdornerLayer adornerLayer;
        private FrameworkElement clone;
        /// <summary>
        /// The strip this panel belongs to; the constructor needs a ContentTable whose ZmBox is
        /// set, since it reads ZmBox.ViewportHeight.
        /// </summary>
        private ContentTable pgnr;

        public ContentTableAdorner(FrameworkElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {


            this.adornerLayer = adornerLayer;
            visualChildren = new VisualCollection(this);
            visualChildren.Add(_child);
            this.clone = adornedElement;
            pgnr = adornedElement as ContentTable;
            // The panel is at most 400 high, or the viewport height when that is smaller, e.g. a
            // 300-high viewport gives 300; it is 100 wide and starts 200 below the top.
            Height = Math.Min(pgnr.ZmBox.ViewportHeight,400);
            Width = 100;
            Margin = new Thickness(0, 200, 0, 0);
          
            BookControl bkitem = pgnr.FindParentControl<BookControl>(pgnr);
            _child.Background = Brushes.Gray;
            _child.Opacity = 0.5;
            // SubTree capture keeps mouse input going to the panel and its buttons even when the
            // pointer is outside them; Detach releases it with Mouse.Capture(null).
            Mouse.Capture(_child, CaptureMode.SubTree);
            if (bkitem != null && bkitem.ew4r324dsfsd != null && bkitem.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432() != null)
            {
                // Each entry becomes a button that shows asdf3423dsfsd and carries sdfs3432fds in
                // its Tag, which the click handler later reads as the page number.
                for (int i = 0; i < bkitem.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432().Count; i++)
                {
                    Button lb = new Button();
                    lb.Background = Brushes.GreenYellow;
                    lb.Margin = new Thickness(2);
                    lb.Content = bkitem.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432()[i].asdf3423dsfsd;
                    lb.Tag = bkitem.ew4r324dsfsd.afdsji3i42u3i98897482823jhdfsuhu23432()[i].sdfs3432fds;
                    lb.PreviewMouseLeftButtonDown += lb_PreviewMouseLeftButtonDown;
                    _child.Children.Add(lb);
                }
            }
            this.MouseLeave += TableContentAdorner_MouseLeave;
            this.MouseRightButtonDown += TableContentAdorner_MouseRightButtonDown;
            // The strip stays collapsed while the panel shows; Detach sets it back to Visible.
            pgnr.Visibility = System.Windows.Visibility.Collapsed;
        }

        void lb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Button itsender = sender as Button;
            if(itsender != null && itsender.Tag != null)
            {
                // int.Parse throws if the tag text is not a whole number, so each Tag must hold
                // one.
                int pagenum = int.Parse(itsender.Tag.ToString());
                BookControl bkitem = pgnr.FindParentControl<BookControl>(pgnr);
                if (bkitem != null && bkitem.ew4r324dsfsd != null)
                {
                    // When dfg435fgddfg45754dfg343 is set, the page change is bracketed by
                    // svserwemnooqwomnsfew before it and ldfdsaovueronote after it; the flag is
                    // read again after the move.
                    if (bkitem.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                    {
                        bkitem.svserwemnooqwomnsfew();
                    }
                    bkitem.upsdkoeorweosdjmsieg(pagenum, false, true);
                    if (bkitem.ew4r324dsfsd.dfg435fgddfg45754dfg343)
                    {
                        bkitem.ldfdsaovueronote();
                    }
                    // At a zoom rate of 150 or more, with gfhgf5645654fghgf present,
                    // udppeloowoowemj is called with dfg43dfg4534dfg after the page change.
                    if (bkitem.myZoom.ZmRate >= 150 && bkitem.ew4r324dsfsd != null && bkitem.ew4r324dsfsd.gfhgf5645654fghgf != null)
                    {
                        bkitem.udppeloowoowemj(bkitem.ew4r324dsfsd.dfg43dfg4534dfg);
                    }
                }
            }
        }

        void TableContentAdorner_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new menu replaces ContextMenu on every right press, and marking the event handled
            // keeps it from bubbling further.
            ContextMenu ct = new ContextMenu();
            ct.PlacementTarget = this;
            ct.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            ct.MaxHeight = 300;
            ct.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
            MenuItem it10 = new MenuItem();
            it10.Header = Strings.Hide;
            it10.Click += new RoutedEventHandler(it10_Click);
            it10.Tag = "Hide";
            ct.Items.Add(it10);
            MenuItem it20 = new MenuItem();
            it20.Header = Strings.HideForEver;
            // Both items share one handler, which tells them apart by their Tag strings.
            it20.Click += new RoutedEventHandler(it10_Click);
            it20.Tag = "HideForEver";
            ct.Items.Add(it20);
            this.ContextMenu = ct;
            e.Handled = true;
        }

        void it10_Click(object sender, RoutedEventArgs e)
        {
            MenuItem itsender = sender as MenuItem;
            if(itsender == null)
            {
                return;
            }
            // Hidden keeps the strip's layout space but stops drawing it; HideForEver also clears
            // ShowContentTable, which PreviewMouseMove checks before opening a panel.
            if (itsender.Tag.Equals("Hide"))
            {
                if (pgnr != null)
                {
                    pgnr.Visibility = System.Windows.Visibility.Hidden;
                   
                }
            }
            else if (itsender.Tag.Equals("HideForEver"))
            {
                if (pgnr != null)
                {
                    pgnr.Visibility = System.Windows.Visibility.Hidden;
                    ContentTable.ShowContentTable = false;
                }
            }
        }

        

        /// <summary>
        /// Leaving the panel closes it: Detach removes this adorner through the strip, then any
        /// capture still held by the adorner itself is released.
        /// </summary>
        void TableContentAdorner_MouseLeave(object sender, MouseEventArgs e)
        {
            Detach();
            if (this.IsMouseCaptured) this.ReleaseMouseCapture();
        }

        protected override Size MeasureOverride(Size constraint)
        {

            // The panel reports the StackPanel's desired size for the given constraint.
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {

            // The StackPanel fills the whole final size, so the buttons lay out within the Height
            // and Width set in the constructor.
            _child.Arrange(new Rect(finalSize));

            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return visualChildren.Count;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            Pen pn = new Pen(Brushes.Transparent, 0.7);
            // Fills the whole render size with gray beneath the StackPanel, which as a visual
            // child is drawn over this content.
            dc.DrawRectangle(Brushes.Gray, pn, new Rect(RenderSize));            
        }


        private void UpdatePosition()
        {
            if (adornerLayer != null && AdornedElement != null)
            {
                adornerLayer.Update(AdornedElement);
            }

        }

        public void Detach()
        {
            // Order matters: capture is dropped first, then the strip is made visible, then
            // ContentTable.Detach removes this adorner from the layer and clears its reference.
            Mouse.Capture(null);
            pgnr.Visibility = System.Windows.Visibility.Visible;
            pgnr.Detach();
        }

    }
}
