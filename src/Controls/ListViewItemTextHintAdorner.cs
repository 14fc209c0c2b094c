/*
 * Draws a small text label, a translucent rounded rectangle with the text centred on it, as an
 * adorner over an element, shifted by the Left and Top offsets. Setting either offset asks the
 * adorner layer passed to the constructor to update the element, and the layer then calls
 * GetDesiredTransform again to pick up the new shift. Detach removes the label from that same
 * layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;

namespace SyleVia.Controls
{
    public class ListViewItemTextHintAdorner : Adorner
    {
        /// <summary>
        /// Layer passed to the constructor, used by both UpdatePosition and Detach; when it is
        /// null, both do nothing.
        /// </summary>
        private AdornerLayer adornerLayer = null;
        private UIElement _child = null;
        private UIElement _adornedElement;
        double _left;
        double _top;

        public double Top
        {
            get { return _top; }
            set { _top = value; UpdatePosition(); }
        }

        public double Left
        {
            get { return _left; }
            set { _left = value; UpdatePosition(); }
        }
        /// <summary>
        /// Refreshes only when a layer was supplied and the adorned element can currently be found
        /// in a layer; any exception from the lookup or the update is swallowed, so an offset set
        /// on an element that has left the visual tree is stored and ignored for now.
        /// </summary>
        private void UpdatePosition()
        {
            if (adornerLayer != null)
            {
                AdornerLayer parentAdornerLayer = null;
                try
                {
                    parentAdornerLayer = AdornerLayer.GetAdornerLayer(_adornedElement);
                }
                catch { }
                if (parentAdornerLayer != null)
                {
                    try
                    {
                        adornerLayer.Update(_adornedElement);
                    }
                    catch { }
                }
            }
        }

        public ListViewItemTextHintAdorner(FrameworkElement adornedElement, string txt, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            this.adornerLayer = adornerLayer;
            // The text is measured in 10-point Arial to size the background: text 40 units wide
            // gives a border 50 wide and a fixed 20 high.
            FormattedText ftt = new FormattedText(txt, System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
            double w = ftt.Width;
            Border wRectangle = new Border() { CornerRadius = new CornerRadius(4), Background = Brushes.WhiteSmoke, Opacity = 0.3, Width = w + 10, Height = 20 };
            Grid panel = new Grid();
            panel.Children.Add(wRectangle);
            TextBlock t = new TextBlock() { Text = txt, FontSize = 10, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2) };
            panel.Children.Add(t);
            _child = panel;
            // Registers the panel as the only visual child; GetVisualChild and VisualChildrenCount
            // below must report this same element.
            AddVisualChild(_child);
            _adornedElement = adornedElement;
        }
        /// <summary>
        /// The label's size is the panel's desired size, not the adorned element's.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }
        /// <summary>
        /// The index is ignored because there is exactly one child.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }
        protected override int VisualChildrenCount { get { return 1; } }
        /// <summary>
        /// The translation is added after the base transform, so Left = 5 and Top = 3 move the
        /// label 5 right and 3 down from where the base transform places it.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(Left, Top));
            return result;
        }
        public void Detach()
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(this);
            }
        }
    }
}
