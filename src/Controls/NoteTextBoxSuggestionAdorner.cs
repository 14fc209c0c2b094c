using System.Collections;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace SyleVia.Controls
{
    /// <summary>
    /// Adorner that hosts a single suggestion element over a NoteTextBox and shifts it by
    /// OffsetLeft and OffsetTop relative to the adorned element.
    /// </summary>
    public class NoteTextBoxSuggestionAdorner : Adorner
    {

        UIElement _child;
        private double offsetLeft;
        private double offsetTop;
        NoteTextBox ntext;
        public NoteTextBoxSuggestionAdorner(UIElement adornedElement, UIElement elemment)
            : base(adornedElement)
        {

            ntext = adornedElement as NoteTextBox;
            _child = elemment;
            // Registering the element as both logical and visual child lets it take part in
            // layout, rendering, input and inherited properties.
            AddLogicalChild(elemment);
            AddVisualChild(elemment);
            Opacity = 0.9;
        }

        // This overriden method has the job of adding the translation transform
        // applied by the OffsetLeft and OffsetTop properties to the standard
        // transform that positions the Adorner on top of the AdornedElement.
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup g = new GeneralTransformGroup();
            g.Children.Add(base.GetDesiredTransform(transform));
            // Applied after the base transform, so offsets are in the adorned element's
            // coordinates, e.g. (10, 20) moves the element 10 right and 20 down from the text
            // box's top-left.
            g.Children.Add(new TranslateTransform(offsetLeft, offsetTop));
            return g;
        }

        // Expose OffsetLeft as a settable property.
        // Set method updates the Adorner's position on the screen.
        public double OffsetLeft
        {
            get { return offsetLeft; }
            set { offsetLeft = value; UpdateLocation(); }
        }
        // Sets both offsets at once and updates the Adorner's position on the screen.
        public void SetOffsets(double left, double top)
        {
            // Both fields are set before one UpdateLocation, so moving in two axes costs a single
            // layer update instead of two.
            offsetLeft = left;
            offsetTop = top;
            UpdateLocation();
        }

        // Expose OffsetTop as a settable property.
        // Set method updates the Adorner's position on the screen.
        public double OffsetTop
        {
            get { return offsetTop; }
            set { offsetTop = value; UpdateLocation(); }
        }

        protected override int VisualChildrenCount
        {
            // Exactly one visual child; GetVisualChild ignores the index and always returns that
            // child.
            get { return 1; }
        }
        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }
        protected override IEnumerator LogicalChildren
        {
            get
            {
                ArrayList list = new ArrayList();
                list.Add(_child);
                return list.GetEnumerator();
            }
        }
        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner sizes itself to whatever the child asks for, so the suggestion element
            // controls its own size.
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        // Helper method to instantiate the corresponding transform
        // as well as update the Adorner's position in the adorner layer.
        private void UpdateLocation()
        {
            // Before the adorner is added to a layer there is no parent, so offset changes are
            // only stored and take effect on the next layout.
            AdornerLayer adornerLayer = Parent as AdornerLayer;
            if (adornerLayer != null)
                adornerLayer.Update(AdornedElement);
        }
    }
}
