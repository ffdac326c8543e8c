/*
 * A PictureBox that shows a loaded image scaled by its ZoomTabPage parent's zoom factor and keeps
 * itself centered on a point in unzoomed image coordinates. ReadFromFile loads the image and calls
 * ZoomImage, which scales it and reuses recently produced sizes from a small most-recently-used
 * cache. AdjustPosition then places the box through the parent's coordinate mapping. The parent
 * must be a ZoomTabPage, and ZoomImage and GetUnZoomedSize need an image loaded first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class ZoomPictureBox : PictureBox
    {
        private const int NUM_STORED_IMAGES = 15;
        public Point _absoluteCenter = new Point(0, 0);
        /// <summary>
        /// The least recently used entry is at index 0 and the most recently used at the end.
        /// </summary>
        private List<Image> _recentResizeList = new List<Image>();
        private Image _unZoomedImage;

        private ZoomTabPage _zoomTabPage { get { return (ZoomTabPage)Parent; } }

        public Point AbsoluteCenter { get { return 	_absoluteCenter; } }

        public void ReadFromFile(FileName fileName)
        {
            try
            {
                // The center starts at the image's middle, for example (400, 300) for an 800x600
                // image; any failure while loading or zooming is reported through Gasket.Error.
                _unZoomedImage = Image.FromFile(fileName.Read());
                Size size = _unZoomedImage.Size;
                _absoluteCenter = new Point(size.Width / 2, size.Height / 2);
                ZoomImage();
            }
            catch
            {
                Gasket.Error("Unable to read image file:" + Environment.NewLine + Environment.NewLine + "    " + fileName.Read());
            }
        }

        public void ZoomImage()
        {
            ZoomTabPage zoomTabPage = Parent as ZoomTabPage;
            float zoomFactor = zoomTabPage.ZoomFactor;

            Image resizedImage = null;

            // Sizes truncate toward zero, so 800x600 at factor 1.5 gives 1200x900.
            int width = (int)(_unZoomedImage.Width * zoomFactor);
            int height = (int)(_unZoomedImage.Height * zoomFactor);
            Size size = new Size(width, height);

            if (zoomTabPage == null)
            {
                Gasket.Bug("ZoomPictureBox's parent is not a ZoomTabPage");
            }
            else if (FindRecentResize(size, out resizedImage) == PASSFAIL.FAIL)
            {
                resizedImage = DoResizeImage(_unZoomedImage, new Size(width, height));
                // The first zoom made while no image is shown yet is not cached.
                if (Image != null) // don't store the initial image
                {
                    AddRecentResize(resizedImage);
                }
            }

            // A new Bitmap is built from the result, so the box never displays the cached instance
            // itself, and the box is resized to fit it.
            Image = new Bitmap(resizedImage);
            Size = resizedImage.Size;
        }

        public Size GetUnZoomedSize()
        {
            return _unZoomedImage.Size;
        }

        public void AdjustPosition()
        {
            Point center = _zoomTabPage.AbsoluteToScreen(_absoluteCenter);
            Left = center.X - (Width / 2);
            Top = center.Y - (Height / 2);
        }

        private static Image DoResizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            // The smaller ratio is used so the aspect ratio is kept: for an 800x600 source and a
            // 400x400 target, ratios 0.5 and 0.67 give 400x300.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap newImage = new Bitmap(destWidth, destHeight);
            Graphics gr = Graphics.FromImage(newImage);
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gr.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            gr.Dispose();
            return newImage;
        }

        private PASSFAIL FindRecentResize(Size size, out Image image)
        {
            PASSFAIL ret = PASSFAIL.FAIL;
            image = null;

            Image foundImage = null;
            foreach (Image recentImage in _recentResizeList)
            {
                Size chkSize = recentImage.Size;
                int widthDiff = Math.Abs(size.Width - chkSize.Width);
                // Sizes within one pixel in each dimension count as a match, so a request for
                // 1200x900 reuses a cached 1201x899.
                if (Math.Abs(size.Height - chkSize.Height) < 2 && widthDiff < 2)
                {
                    foundImage = recentImage;
                    break;
                }
            }

            if (foundImage != null)
            {
                _recentResizeList.Remove(foundImage);
                _recentResizeList.Add(foundImage); // put at front of LRU queue
                image = foundImage;
                ret = PASSFAIL.PASS;
            }
            return ret;
        }

        private void AddRecentResize(Image image)
        {
            Image foundImage;
            // An image of nearly the same size is not stored twice; the check also marks that
            // existing entry as recently used.
            if (FindRecentResize(image.Size, out foundImage) == PASSFAIL.PASS)
            {
                return;
            }
            // Oldest entries are removed from index 0 while the count exceeds NUM_STORED_IMAGES,
            // before the new image is appended.
            while (_recentResizeList.Count > NUM_STORED_IMAGES)
            {
                _recentResizeList.RemoveAt(0);
            }

            _recentResizeList.Add(image);
        }
    }
}
