/*
 * Handles password entry for BookControl. Pressing Return in passwordBox runs SubmitPassword,
 * which passes the trimmed text to ew4r324dsfsd.adsfsjhjk3299999fej3jkjijdsfjhsdu. On a true
 * result it refreshes the page image, may pass the object on inside an ImportFileArg, and restores
 * zoom and scroll from values the object holds; on false it shows failedLabel. Two check box
 * handlers copy the check state into ew4r324dsfsd.ghfgh45643gfdg, and losing focus clears a flag
 * on mainWindow. The file also declares two progress delegates and small data holders for page
 * tags, image update status, page references and search term locations.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SyleVia.BookData;
using System.Windows.Interop;
using SyleVia.Tab.Right;
using System.Windows.Threading;
using System.Windows.Documents;
using SyleVia.Zoom;



namespace SyleVia.Controls
{
    /// <summary>
    /// Interaction logic for BookControl.xaml
    /// </summary>  
    public partial class BookControl : UserControl, IDisposable
    {

        #region En/dodeit
        
           /// <summary>
           /// Does nothing unless passwordBox holds non-whitespace text; after any such attempt the
           /// box is cleared, whether it was accepted or not, so a retry starts from an empty
           /// field.
           /// </summary>
           private void SubmitPassword()
        {
            if ((passwordBox != null) && (passwordBox.Password != null) && (!string.IsNullOrEmpty(passwordBox.Password)) && (!string.IsNullOrWhiteSpace(passwordBox.Password)))
            {
                // Leading and trailing spaces are dropped, so "  abc " is tested as "abc".
                string begraft = passwordBox.Password.Trim();
                if ((begraft != null) && (!string.IsNullOrEmpty(begraft)) && (!string.IsNullOrWhiteSpace(begraft))
                    && (ew4r324dsfsd != null)
                    )
                {
                    // Only a true result continues into the refresh steps; false falls through to
                    // showing the failure label.
                    if (ew4r324dsfsd.adsfsjhjk3299999fej3jkjijdsfjhsdu(begraft))
                    {
                        if ((ew4r324dsfsd == null) || (ew4r324dsfsd.gfhgf5645654fghgf == null))
                        {
                            // Leaves without clearing passwordBox or refreshing anything.
                            return;
                        }

                        dsferwerewr();


                        // Only one of the two branches can run, so the object reaches
                        // sfdsij34ijijdisfjij3432dfs at most once per submission; the collection
                        // initializer adds it to the BookList that the new ImportFileArg already
                        // exposes.
                        if ((ew4r324dsfsd.gfhgf5645654fghgf != null) && (ew4r324dsfsd.fgh43486bgrd4 == false))
                        {
                            ew4r324dsfsd.fghfdg54645ghfg = false;
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg() { BookList = { ew4r324dsfsd } });
                        }


                        else if ((ew4r324dsfsd.gfhgf5645654fghgf != null) && (ew4r324dsfsd.fgh5776gf33 == false))
                        {
                            ew4r324dsfsd.fghfdg54645ghfg = false;
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg() { BookList = { ew4r324dsfsd } });
                        }




                        // Runs on every accepted submission, before the zoom state is restored.
                        UpdateBookPageImage(false, true);

                        // A value of zero or less, such as 0 or -5, is replaced with 100 here, so
                        // the zoom restore below receives 100 instead.
                        if ((ew4r324dsfsd != null) && (ew4r324dsfsd.fdg4357i7nbvn23865 <= 0))
                        {
                            ew4r324dsfsd.fdg4357i7nbvn23865 = 100;
                        }
                        if ((ew4r324dsfsd != null) && (ew4r324dsfsd.gfhgf5645654fghgf!=null) && (ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2))
                        {
                            // Uses four values stored on ew4r324dsfsd; skipped when
                            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 is false.
                            myZoom.ReSetAccordingToSavedSizeAndScroll(ew4r324dsfsd.fdg4357i7nbvn23865, ew4r324dsfsd.dfgdf546bvca6554ghf, ew4r324dsfsd.fgdhdfg43bvsaiunve43, ew4r324dsfsd.gfddf4578hnbv454ghfgd, false);
                        }
                        ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                    }


                    else
                    {
                        // The entered text is still cleared below, so the user retypes from
                        // scratch.
                        failedLabel.Visibility = Visibility.Visible;
                    }

                }

                passwordBox.Password = null;


            }

        }




        public delegate void PreLoadSuperImageControlUIProgressDelegate(UpDateBookControlBackGroundWorkerInputData SubbkData);
        

        public delegate void UpdateSuperFineImageControlUIProgressDelegate(UpDateBookControlBackGroundWorkerInputData SubbkData);


        /// <summary>
        /// Acts only on key-up of Return; marking the event handled stops it routing further, and
        /// all other keys are left alone.
        /// </summary>
        private void passwordBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                SubmitPassword();
            }
        }
        /// <summary>
        /// The state is recorded only when ew4r324dsfsd and its gfhgf5645654fghgf are set;
        /// otherwise checking the box changes nothing in the data.
        /// </summary>
        private void PasswordCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                ew4r324dsfsd.ghfgh45643gfdg =true;
            }
        }

        /// <summary>
        /// Same guard as the Checked handler, writing false instead.
        /// </summary>
        private void PasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null)
            {
                ew4r324dsfsd.ghfgh45643gfdg = false;
            }
        }


        #endregion


        /// <summary>
        /// Clears sdfioeroweosdofe on mainWindow whenever the password field loses focus.
        /// </summary>
        private void passwordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            mainWindow.sdfioeroweosdofe = false;
        }

    }

    /// <summary>
    /// Identifies an image by book id, page number and ImageType; note the constructor takes them
    /// in that order, not the field order.
    /// </summary>
    public class TagInfo
    {
        public ImageType imgType;
        public int PageNum;
        public string BookID;
        public TagInfo(string bkid, int pgn, ImageType MyImageType)
        {
            imgType = MyImageType;
            PageNum = pgn;
            BookID = bkid;
        }
    }

    /// <summary>
    /// Mutable status record for page image updates; PageNum and RecentPreloadPageNum start at 1,
    /// ctime at -1 and updatestatus at None.
    /// </summary>
    public class ImageUpdateStatus
    {
        public long ctime = -1;
        public int PageNum = 1;
        public string BookID;
        public Direction direction ;
        public PageUpdateStatus updatestatus = PageUpdateStatus.None;
        public int RecentPreloadPageNum = 1;
        public int CahcePageCounter;
        public bool IsPause;

    }

    public class PageInfo
    {
        public int PageNum;
        public string BookID;
    }


    /// <summary>
    /// Search term hit record with block, line and token position plus counts; leftTokens and
    /// rightTokens start as empty lists so callers can add to them without a null check.
    /// </summary>
    public class TermLocString
    {
        public string HitTerm;
        public string Term;
        public int BlockNum = 0;
        public int LineNum = 0;
        public int TokenNum = 0;
        public int FreqCount = 0;
        public int PerfectMatchCount = 0;
        public bool IsMisMatched = false;
        public List<string> leftTokens = new List<string>();
        public List<string> rightTokens = new List<string>();
    }
}
