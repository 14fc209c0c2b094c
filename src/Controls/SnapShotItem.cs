/*
 * Holds one snapshot record: the library, category and book IDs, book title, page number,
 * rectangle, points, angle, zoom and scroll offsets for a page view, plus a bitmap. The public
 * fields are written to snapshot.xml by the SnapShots serializer. The bitmap is marked XmlIgnore
 * and is kept in a separate file named after SnapShotItemID in the SnapShot folder. New records
 * come from the BitmapSource constructor or from Clone, and each of them builds a fresh ID;
 * RemoveImage deletes the matching image file.
 */
using SyleVia.BookData;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml.Serialization;

namespace SyleVia.Controls
{
    public class SnapShotItem
    {
        [XmlIgnore]
        private BitmapImage _image;
        public string SnapShotItemID;
        public Rect ImageRect;
        public string LibID;
        public string TopCatID;
        public string SubCatID;
        public string BookID;
        public string BookTitle;
        public int PageNum;
        /// <summary>
        /// Starts true and is not serialized, so records read back from XML count as saved. Clone
        /// sets it false, which is what makes SnapShots.DoSaveThisSnapShot write the image file and
        /// then set it true again.
        /// </summary>
        [XmlIgnore]
        public bool IsImageSaved = true;
        public bool IsBookStillThere = true;
        public Point? startPoint;
        public Point? endPoint;
        public double Angle;
        public double ZoomRate;
        public double VerticalOffset;
        public double HorizontalOffset;
        public double X_OffSet;
        public double Y_OffSet;
        [XmlIgnore]
        public int UndoIndex;
        public SnapShotItem()
        {

        }
        [XmlIgnore]
        public BitmapImage Image
        {
            get { return _image; }
            set { _image = value; }
        }
        /// <summary>
        /// Copies every serialized field and shares the same Image object, then gives the copy its
        /// own ID from drfreew.NextRandomNumber and the current tick count, so the copy is saved
        /// under a separate image file.
        /// </summary>
        public SnapShotItem Clone()
        {
            SnapShotItem sp = new SnapShotItem()
            {
                IsImageSaved=false,
                Image = Image,
                IsBookStillThere=true,
                SnapShotItemID=null,
                ImageRect = ImageRect,
                LibID = LibID,
                TopCatID = TopCatID,
                SubCatID=SubCatID,
                BookID=BookID,
                BookTitle=BookTitle,
                PageNum=PageNum,
                startPoint=startPoint,
                endPoint=endPoint,
                Angle=Angle,
                ZoomRate=ZoomRate,
                VerticalOffset=VerticalOffset,
                HorizontalOffset=HorizontalOffset,
                X_OffSet=X_OffSet,
                Y_OffSet=Y_OffSet
            };
            DateTime d = DateTime.Now;
            sp.SnapShotItemID = "SnapShotItem" + drfreew.NextRandomNumber + d.Ticks.ToString() +
            drfreew.NextRandomNumber;
            return sp;
        }
        /// <summary>
        /// Deletes &lt;SnapShotItemID&gt;.bmp from the snapshot folder if it is present; a missing
        /// folder or file does nothing, and any IO error is swallowed.
        /// </summary>
        public void RemoveImage()
        {
            try
            {
                string strDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), "SnapShot");
                DirectoryInfo dirSnapShot = new DirectoryInfo(strDir);
                if (!dirSnapShot.Exists)
                {
                    return;
                }
                string strPicPath = SnapShotItemID + ".bmp";
                strPicPath = Path.Combine(strDir, strPicPath);
                FileInfo fiSaveShot = new FileInfo(strPicPath);

                if (fiSaveShot.Exists)
                {
                    fiSaveShot.Delete();
                }
            }
            catch
            {
            }

        }

        public SnapShotItem(BitmapSource image)
        {
            // With a null image the record keeps every default, including a null ID and a null
            // Image.
            if (image == null)
            {
                return;
            }
            if (image.CanFreeze)
            {
                image.Freeze();
            }
            DateTime d = DateTime.Now;
            SnapShotItemID = "SnapShotItem" + drfreew.NextRandomNumber + d.Ticks.ToString() +
                drfreew.NextRandomNumber;
            // Re-encodes the source as JPEG in memory and loads those bytes into a BitmapImage.
            // The image reads from a new MemoryStream over a copy of the bytes, so closing the
            // encoder's stream afterwards does not touch it.
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            MemoryStream stream = new MemoryStream();
            BitmapImage BtmapImage = null;
            encoder.Frames.Add(BitmapFrame.Create(image));
            encoder.Save(stream);
            BtmapImage = new BitmapImage();

            BtmapImage.BeginInit();
            BtmapImage.StreamSource = new MemoryStream(stream.ToArray());
            BtmapImage.EndInit();
            stream.Close();

            _image = BtmapImage;
        }

    }
}
