using System.Windows;
using System.Windows.Documents;
using SyleVia.Tab.Right;

namespace SyleVia.Tab.Left
{
    /// <summary>
    /// The fading highlight of RightTabItemHighLightAdorner over a top category tab, as wide as
    /// the top category strip.
    /// </summary>
    public class LeftTabItemHighLightAdorner : RightTabItemHighLightAdorner
    {
        public LeftTabItemHighLightAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement, opacity, layer)
        {
        }

        protected override FrameworkElement StripOf(fdserwezdsfe all)
        {
            return all.dfd967856dfg;
        }
    }
}
