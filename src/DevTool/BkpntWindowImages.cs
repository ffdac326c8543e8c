/*
 * Builds one 64×16 composite icon for every combination of breakpoint kind, enabled/disabled/done
 * state and chain position, once, when the class is first used. The icons go into a shared
 * ImageList, and a parallel list of ImageInfo records ties each image index back to its three
 * values. GetIndex maps the three values to an index, and GetImageInfo maps an index back to its
 * record. CreateBitmap lays the pieces of each icon side by side and checks that the result
 * matches the ImageList size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevTool.Properties;

namespace DevTool
{
    internal static class BkpntWindowImages
    {
        /// <summary>
        /// One entry per image, appended in the same order as imageList, so an entry's ImageIndex
        /// is also its position in this list.
        /// </summary>
        private static List<ImageInfo> imageInfoList;
        private static ImageList imageList;

        public static ImageList ImageList
        {
            get { return imageList; }
        }

        /// <summary>
        /// Runs before any static member is used, so GetIndex and GetImageInfo always see fully
        /// loaded lists.
        /// </summary>
        static BkpntWindowImages()
        {
            imageList = new ImageList();
            imageInfoList = new List<ImageInfo>();

            imageList.ColorDepth = ColorDepth.Depth24Bit;
            // Must match the 64×16 size that CreateBitmap checks each composite against.
            imageList.ImageSize = new Size(64, 16);
            imageList.TransparentColor = Color.Transparent;
            LoadImageList();
        }

        public static int GetImageCount()
        {
            return imageList.Images.Count;
        }

        /// <summary>
        /// Searches the records in order and returns the first match. If there is no match, it
        /// passes the three values to Gasket.Bug and returns 0, so the caller still gets a usable
        /// index, showing the first icon.
        /// </summary>
        public static int GetIndex(ComplexBkpntType type, BkpntEnDisDone enabledDisabled, BkpntMasterSlave masterSlave)
        {
            int imageIndex = -1;
            foreach(ImageInfo imageInfo in imageInfoList)
            {
                if (imageInfo.Type == type &&
                    imageInfo.EnabledDisabledHit == enabledDisabled &&
                    imageInfo.MasterSlave == masterSlave)
                {
                    imageIndex = imageInfo.ImageIndex;
                    break;
                }
            }
            if (imageIndex < 0)
            {
                imageIndex = 0;
                Gasket.Bug("Unable to find a breakpoint image." + Environment.NewLine +
                           "Type: " + type.ToString() + Environment.NewLine +
                           "En/Dis: " + enabledDisabled.ToString() + Environment.NewLine +
                           "Master/Slave: " + masterSlave.ToString() + Environment.NewLine);
            }
            return imageIndex;
        }

        /// <summary>
        /// Searches for the record with this image index. If there is none, it passes a message to
        /// Gasket.Bug and returns the first record instead of null.
        /// </summary>
        public static ImageInfo GetImageInfo(int index)
        {
            foreach (ImageInfo imageInfo in imageInfoList)
            {
                if (imageInfo.ImageIndex == index)
                {
                    return imageInfo;
                }
            }
            Gasket.Bug("Unable to retreive the image information");
            return imageInfoList[0];
        }

        /// <summary>
        /// The loops nest kind, then state, then chain position, so the innermost value changes
        /// fastest. With three positions, for example, the second state of the first kind starts at
        /// index 3. The image and its record are added together on each pass, so the counter stays
        /// equal to the image's position in imageList.
        /// </summary>
        private static void LoadImageList()
        {
            int index = 0;
            List<Bitmap> bitmapList = new List<Bitmap>();

            foreach (ComplexBkpntType type in Enum.GetValues(typeof(ComplexBkpntType)))
            {
                foreach (BkpntEnDisDone endis in Enum.GetValues(typeof(BkpntEnDisDone)))
                {
                    foreach (BkpntMasterSlave masterSlave in Enum.GetValues(typeof(BkpntMasterSlave)))
                    {
                        // The outer frame for expressions, blank for bottom and middle slaves so
                        // those rows look indented under their master, and the complex frame
                        // otherwise.
                        Bitmap extraBitmapA = (type == ComplexBkpntType.CbcExpression) ? Resources.BkpntExpressionOuter :
                                              (masterSlave == BkpntMasterSlave.BottomSlave) ? Resources.BkpntBlank :
                                              (masterSlave == BkpntMasterSlave.MiddleSlave) ? Resources.BkpntBlank :
                                              Resources.BkpntComplex;

                        // Kinds without a dedicated picture get the unknown picture. Any kind not
                        // listed here gives null, and that piece is then left out, which makes the
                        // composite narrower.
                        Bitmap bitmapA = (type == ComplexBkpntType.CbcInputOutputPin) ? Resources.BkpntIOPin :
                                         (type == ComplexBkpntType.CbcAngle) ? Resources.BkpntAngle :
                                         (type == ComplexBkpntType.CbcThread) ? Resources.BkpntThread :
                                         (type == ComplexBkpntType.CbcVariable) ? Resources.BkpntVar :
                                         (type == ComplexBkpntType.CbcEvent) ? Resources.BkpntEvent :
                                         (type == ComplexBkpntType.CBC_TCRCLK_PIN) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_OUTPUT_PIN) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_INPUT_PIN) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_GLOBAL_PRAM1) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_GLOBAL_PRAM24) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_CHAN_FLAG) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_ENTRY) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_HSR) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_ACTIVE_CHAN) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CBC_PROGRAM_COUNTER) ? Resources.BkpntUnknown :
                                         (type == ComplexBkpntType.CbcCurrent) ? Resources.BkpntCurrent :
                                         (type == ComplexBkpntType.CbcVoltage) ? Resources.BkpntVoltage :
                                         (type == ComplexBkpntType.CbcSourceLine) ? Resources.BkpntSource :
                                         null;

                        // Slave rows show a blank instead of a state mark, so only the master
                        // shows the chain's state.
                        Bitmap bitmapB = (masterSlave == BkpntMasterSlave.BottomSlave) ? Resources.BkpntBlank :
                                         (masterSlave == BkpntMasterSlave.MiddleSlave) ? Resources.BkpntBlank :
                                         (endis == BkpntEnDisDone.Done) ? Resources.BkpntStateDone :
                                         (endis == BkpntEnDisDone.Disabled) ? Resources.BkpntDisabled :
                                         Resources.BkpntStateEnabled; ;

                        // Expressions get no chain-order marker. Any position not listed also
                        // gives null.
                        Bitmap bitmapC = (type == ComplexBkpntType.CbcExpression) ? null :
                                         (masterSlave == BkpntMasterSlave.BottomSlave) ? Resources.BkpntOrderBottomSlave :
                                         (masterSlave == BkpntMasterSlave.MiddleSlave) ? Resources.BkpntOrderMiddleSlave :
                                         (masterSlave == BkpntMasterSlave.TopMaster) ? Resources.BkpntOrderTopMaster :
                                         (masterSlave == BkpntMasterSlave.OnlyMaster) ? Resources.BkpntOrderOnlyMaster :
                                         null; ;

                        // One list is reused for every combination, so it is cleared before the
                        // pieces are added in left-to-right order: state, frame, order marker,
                        // then kind.
                        bitmapList.Clear();
                        if (bitmapB != null) 
                        {
                            bitmapList.Add(bitmapB);
                        }
                        if (extraBitmapA != null)
                        {
                            bitmapList.Add(extraBitmapA);
                        }
                        if (bitmapC != null)
                        {
                            bitmapList.Add(bitmapC);
                        }
                        if (bitmapA != null)
                        {
                            bitmapList.Add(bitmapA);
                        }
                        Bitmap bitmap = CreateBitmap(bitmapList);
                        imageList.Images.Add(bitmap);
                        ImageInfo imageInfo = new ImageInfo(index++, type, endis, masterSlave);
                        imageInfoList.Add(imageInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Width is the sum of the piece widths and height is the tallest piece. For example, four
        /// pieces each 16×16 give 64×16. Pieces are placed left to right with their tops aligned.
        /// </summary>
        public static Bitmap CreateBitmap(List<Bitmap> bitmapList)
        {
            int totalWidth = 0;
            int maxHeight = 0;
            foreach (Bitmap bitmap in bitmapList)
            {
                totalWidth += bitmap.Width;
                maxHeight = Math.Max(maxHeight, bitmap.Height);
            }

            Bitmap combinedBitmap = new Bitmap(totalWidth, maxHeight);
            using (Graphics graphics = Graphics.FromImage(combinedBitmap))
            {
                int xPos = 0; // 0 based from the left
                foreach (Bitmap bitmapA in bitmapList)
                {
                    Image image;
                    // Each piece is copied into a new Bitmap and then drawn from the copy at the
                    // current x position.
                    image = new Bitmap(bitmapA);
                    graphics.DrawImage(image, xPos, 0 /* 0 based from the top */);
                    // Advances by the width of the piece just drawn, so the next piece starts
                    // right after it with no gap.
                    xPos += image.Width;
                }
            }
            // A composite of any other size is still returned. Only the mismatch is passed to
            // Gasket.Bug, because the ImageList expects 64×16 images.
            if (combinedBitmap.Width != 64)
            {
                Gasket.Bug("Bad combined Image Witdth, CreateBitmap()");
            }
            if (combinedBitmap.Height != 16)
            {
                Gasket.Bug("Bad combined Image Height, CreateBitmap()");
            }
            return combinedBitmap;
        }

    }
}
