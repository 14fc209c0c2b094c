namespace SyleVia
{
    /// <summary>
    /// The settings kept in Settings{sfsfebn}.xml: the libraries as parallel arrays of ids, names
    /// and colours, the selected library, the panel widths, the library folder and the folders
    /// left out of imports.
    /// </summary>
    public class stieidngowe
    {
        /// <summary>
        /// Number carried by the data folder's and the data files' names.
        /// </summary>
        public static int sfsfebn = 1;

        public StringArrayInfo lobosoowewe = new StringArrayInfo();
        public StringArrayInfo lbosnneow = new StringArrayInfo();
        public StringArrayInfo lodfowerewo = new StringArrayInfo();
        public StringArrayInfo droelsooewo = new StringArrayInfo();

        public string slfoelewlboiid = null;
        public double slfoowd = 0;
        public double regfowoed = 0;
        public string lbodirewowoerowe = null;
    }

    public class StringArrayInfo
    {
        public string[] InfoString = new string[0];
    }
}
