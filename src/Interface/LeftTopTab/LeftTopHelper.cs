/*
 * Static visual-tree helpers for the tab control. They find an ancestor of a given type, find a
 * descendant LeftTopVirtualizingTabPanel, and copy an element by writing it out as XAML and
 * reading it back.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;


namespace SyleVia.Interface.LeftTopTab
{
    public class LeftTopHelper
    {

        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            // The search starts at the parent, so the passed object itself is never returned even
            // if it is a T. The result is null when no ancestor matches or the object has no
            // visual parent.
            DependencyObject dependencyObject =
                VisualTreeHelper.GetParent(outerDepObj);
            if (dependencyObject == null) return null;

            if (dependencyObject is T)
                return dependencyObject as T;

            while (dependencyObject != null)
            {
                if (dependencyObject is T)
                    return dependencyObject as T;

                dependencyObject =
                   VisualTreeHelper.GetParent(dependencyObject);
            }

            return null;
        }




        public static Object CloneElement(Object elementToClone)
        {

            // The copy is a new object tree rebuilt from the serialized markup string rather than
            // a reference to the original.
            string badXaml = System.Windows.Markup.XamlWriter.Save(elementToClone);


            StringReader stringReader = new StringReader(badXaml);
            System.Xml.XmlReader xmlReader = new System.Xml.XmlTextReader(stringReader);
            return System.Windows.Markup.XamlReader.Load(xmlReader);
        }

        public static LeftTopVirtualizingTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            if (visual == null)
                return null;

            // Searches depth-first in child order: each child is tested and then searched in full
            // before the next sibling, so the first panel met in that order is returned. The
            // passed visual itself is not tested.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); ++i)
            {
                Visual childNode = VisualTreeHelper.GetChild(visual, i) as Visual;
                // Children that are not Visual, such as 3D visuals, are skipped along with
                // everything below them.
                if (childNode == null)
                    continue;

                if (childNode is LeftTopVirtualizingTabPanel)
                {
                    return (LeftTopVirtualizingTabPanel)childNode;
                }
                else
                {
                    LeftTopVirtualizingTabPanel result = LeftTopHelper.FindVirtualizingTabPanel(childNode);
                    if (result != null)
                        return (LeftTopVirtualizingTabPanel)result;
                }
            }
            return null;
        }
    }

}
