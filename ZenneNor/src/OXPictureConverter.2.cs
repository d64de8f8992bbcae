/*
 * Converts .NET images to OLE pictures and back by inheriting AxHost, whose protected static
 * helpers GetIPictureDispFromPicture and GetPictureFromIPicture do the conversion. SetImage puts a
 * bitmap on an Office command bar button. It scales the bitmap to a 16x16 8-bit image for Picture
 * and builds a black-and-white Mask from that image. The string and Image overloads only build a
 * Bitmap and pass it on.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using System.Windows.Forms;
using System.Drawing;
using stdole;
using Office = Microsoft.Office.Core;

namespace ZenneNor
{
    /// <summary>
    /// Converts images to and from OLE pictures, e.g. for Office command bar buttons.
    /// </summary>
    public sealed class OXPictureConverter : AxHost
    {
        #region Constructor

        /// <summary>
        /// The private constructor passes an empty string to AxHost, and nothing shown creates an
        /// instance.
        /// </summary>
        private OXPictureConverter()
            : base(string.Empty)
        {
        } 

        #endregion

        #region Public Functions

        public static IPictureDisp ImageToPictureDisp(Image image)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }

        public static IPictureDisp IconToPictureDisp(Icon icon)
        {
            // The icon becomes a Bitmap so that it follows the same Image path.
            return ImageToPictureDisp(icon.ToBitmap());
        }

        public static Image PictureDispToImage(IPictureDisp picture)
        {
            return GetPictureFromIPicture(picture);
        }

        /// <summary>
        /// Converts a Bitmap object to an "interop-able" icon image for adding in the Image property of a 
        /// Command Button.
        /// </summary>
        /// <param name="button"></param>
        /// <param name="bmp"></param>
        public static void SetImage(Microsoft.Office.Core.CommandBarButton button, Bitmap bmp)
        {
            try
            {
                IntPtr iconPtr = bmp.GetHicon();
                Icon icon = Icon.FromHandle(iconPtr);
                // The ImageList rescales the icon to 16x16, whatever the bitmap's original size.
                ImageList imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth8Bit;
                imageList.ImageSize = new System.Drawing.Size(16, 16);
                imageList.Images.Add(icon);
                button.Picture = ImageToPictureDisp(imageList.Images[0]);

                //Added for Backwards Compatibility
                Bitmap mask = (Bitmap)imageList.Images[0].Clone();
                // Pixels equal to Color.Transparent or whose Name is "0" turn white and every
                // other pixel turns black; the 16x16 bounds match the ImageList size.
                for (int i = 0; i < 16; i++)
                    for (int j = 0; j < 16; j++)
                        mask.SetPixel(i, j, (mask.GetPixel(i, j) == Color.Transparent || mask.GetPixel(i, j).Name == "0") ? Color.White : Color.Black);
                button.Mask = ImageToPictureDisp(mask);
            }
            catch (Exception ex)
            {
                // Failures go to a message box and are not rethrown.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void SetImage(Microsoft.Office.Core.CommandBarButton button, string icon)
        {
            // The string is used as an image file path.
            SetImage(button, new Bitmap(icon));
        }

        public static void SetImage(Microsoft.Office.Core.CommandBarButton button, Image icon)
        {
            SetImage(button, new Bitmap(icon));
        } 

        #endregion
    }
}
