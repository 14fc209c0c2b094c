/*
 * Plain data holders with public fields and no behaviour, grouping the inputs for loading and
 * updating book controls. The second and third classes each carry one target BookControl, and the
 * first two share flags such as IsKeying and IsPreLoadingOne.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using System.Collections.Generic;

namespace SyleVia
{
    public class LoadBookControlInputData
    {

        public string WorkingLibID;

        public string SelectedTopCatID;

        public string SelectedSubCatID;

        public string SelectedBookID;

        public int TobePreLoadPageNum;

        public bool IsKeying;

        public bool IsPreLoadingOne;

        public bool IsMouseOverRightTabItem;

        public string MouseOverRightTabItemTag;

        public string PreviousPreloadingBookID;

        /// <summary>
        /// This list is null until assigned, unlike the list fields of
        /// UpDateBookControlBackGroundWorkerInputData, so readers must check it before iterating.
        /// </summary>
        public List<string[]> ToBeLoadedBookControlIDs;
       
    }

    public class LoadBookControlUIBackGroundWorkerInputData
    {

        public BookControl ToBeLoadedBookControl;

        public string LibID;

        public string TopCatID;

        public string SubCatID;

        public string BookID;

        public string SelectedPageID;

        public int TobePreloadPageNum;

        public bool IsKeying;

        public dfsdfderew LoadingBook;

        public bool IsPreLoadingOne;

        public bool IsSelected;

        public bool IsMouseOverRightTabItem;

        public string MouseOverRightTabItemTag;

    }

    public class UpDateBookControlBackGroundWorkerInputData
    {

        public BookControl ToBeLoadedBookControl;

        /// <summary>
        /// Both page numbers default to 1 rather than the int default of 0.
        /// </summary>
        public int CurrentPageNum = 1;

        public int PreLoadPageNum = 1;

        /// <summary>
        /// These lists start empty rather than null, so a fresh instance can be added to or
        /// iterated without a null check.
        /// </summary>
        public List<int> OtherPageNums = new List<int>();

        public List<int> OtherBigImagePageNums = new List<int>();

        public List<int> FastLoadingPageNums = new List<int>();

        public List<int> LoadingImageList = new List<int>();

        public FullScreen fullScreen;

        public bool IsLoadSuper2;

        public bool IsFastLoading;

    }
}
