using System.Collections.Generic;
using SyleVia.Resources.Languages;

namespace SyleVia.Zoom
{
    /// <summary>
    /// The entries of the zoom combo box: the two fit labels, which ComboBoxZoom understands, then
    /// fixed rates from 25% to 400%, "100%" among them.
    /// </summary>
    public class ZoomList
    {
        public List<string> getZoomList()
        {
            List<string> lst = new List<string>();
            lst.Add(Strings.FitWidth);
            lst.Add(Strings.FitHeight);
            lst.Add("25%");
            lst.Add("50%");
            lst.Add("75%");
            lst.Add("100%");
            lst.Add("125%");
            lst.Add("150%");
            lst.Add("200%");
            lst.Add("300%");
            lst.Add("400%");
            return lst;
        }
    }
}
