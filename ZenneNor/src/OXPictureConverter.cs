using System;
using System.Drawing;
using System.Windows.Forms;

using stdole;

using Microsoft.Office.Core;

namespace ZenneNor
{
    /// <summary>
    /// A utility class that converts System.Drawing.Image into IPictureDisp and vice versa.
    /// </summary>
    public sealed class OXPictureConverter : AxHost
    {
        /// <summary>
        /// Derives from AxHost only to reach its protected static picture helpers. The private
        /// constructor prevents instances.
        /// </summary>
        private OXPictureConverter() : base(string.Empty) { }

        /// <summary>
        /// Converts an Image to an IPictureDisp.
        /// </summary>
        public static IPictureDisp ImageToPictureDisp(Image image)
        {
            return (IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }

        /// <summary>
        /// Converts an Icon to an IPictureDisp.
        /// </summary>
        public static IPictureDisp IconToPictureDisp(Icon icon)
        {
            // ToBitmap creates a new bitmap, which is not disposed here.
            return ImageToPictureDisp(icon.ToBitmap());
        }

        /// <summary>
        /// Converts an IPictureDisp to an Image.
        /// </summary>
        public static Image PictureDispToImage(IPictureDisp picture)
        {
            return AxHost.GetPictureFromIPicture(picture);
        }

        public static void SetImage(CommandBarButton button, System.Drawing.Bitmap bmp)
        {
            try
            {
                IntPtr someObj = bmp.GetHicon();

                System.Drawing.Icon ic = System.Drawing.Icon.FromHandle(someObj);


                System.Windows.Forms.ImageList ilist = new System.Windows.Forms.ImageList();
                ilist.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
                // Button faces are forced to 16x16 at 8-bit colour, and the ImageList scales other
                // sizes to fit.
                ilist.ImageSize = new System.Drawing.Size(16, 16);

                //Add an Image object to the ImageList.
                ilist.Images.Add(ic);
                //convert the system.drawing.image to a stdole.ipicturedisp object and set the button face to it
                button.Picture = ImageToPictureDisp(ilist.Images[0]);

                //draw a mask in the shape of the image
                System.Drawing.Bitmap bmpmask = (Bitmap)ilist.Images[0].Clone();
                // Builds the button mask: opaque pixels black, transparent ones white. A pixel
                // whose ARGB is 0 has Name "0" and does not equal Color.Transparent, so it is
                // tested separately.
                for (int i = 0; i < 16; i++)
                {
                    for (int j = 0; j < 16; j++)
                    {
                        //set colored pixels black, all others white
                        bmpmask.SetPixel(i, j, bmpmask.GetPixel(i, j) != System.Drawing.Color.Transparent && bmpmask.GetPixel(i, j).Name != "0" ? System.Drawing.Color.Black : System.Drawing.Color.White);
                    }
                }
                //finaly converting it to the proper format (as peer microsoft.office.core)
                button.Mask = ImageToPictureDisp(bmpmask);
            }
            catch (System.Exception oEr)
            {
                // Errors are shown in a message box and not rethrown. The button keeps whatever
                // was set before the failure.
                System.Windows.Forms.MessageBox.Show(oEr.Message);
            }
        }

        public static void SetImage(CommandBarButton button, string icon)
        {
            // The string is loaded as an image file path.
            SetImage(button, new System.Drawing.Bitmap(icon));
        }

        public static void SetImage(CommandBarButton button, System.Drawing.Image icon)
        {
            SetImage(button, new System.Drawing.Bitmap(icon));
        }

    }
}
