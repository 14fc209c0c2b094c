/*
 * Public-field data holders for loading a RightTabControl. The first names one target control with
 * its category and book IDs. The second adds the working library, the selected control ID and a
 * list of string-array IDs.
 */
using SyleVia.BookData;
using SyleVia.Tab.Right;
using System.Collections.Generic;

namespace SyleVia
{
    public class LoadRightTabControlUIBackGroundWorkerInputData
    {

        public bool IsSelectBook = false;

        public RightTabControl ToBeLoadedRightTabControl;

        public string TopCatID = null;

        public string SubCatID = null;

        public string SelectedBookID;

        /// <summary>
        /// This list defaults to null, so an unset list can be told apart from an empty one.
        /// </summary>
        public List<sdf3423dsfsd> SimpleCats = null;

        public bool IsSelected = false;

    }

    public class LoadRightTabControlInputData
    {

        public bool IsSelectBook = false;

        public RightTabControl ToBeLoadedRightTabControl;

        public string WorkingLibID;

        public string SelectedTopCatID;

        public string SelectedSubCatID;

        public string SelectedBookID;

        public List<sdf3423dsfsd> SimpleCats;

        public string SelectedRightTabControlID;

        public List<string[]> ToBeLoadedRightTabControlIDs;

        public bool IsSelected;

    }
}
