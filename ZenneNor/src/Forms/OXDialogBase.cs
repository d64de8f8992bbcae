/*
 * Serves as a base dialog with a top panel holding header labels, OK and Cancel buttons, and a
 * logo drawn at the panel's right edge. The static constructor loads the logo and icon once for
 * all instances. The paint handler draws the logo, and each size change forces a repaint so the
 * logo follows the right edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenneNor.Forms
{
    public partial class OXDialogBase : Form
    {
        static private readonly Image panelTopImage;
        static private readonly Icon icon;

        static OXDialogBase()
        {
            panelTopImage = Utils.GetImage(@"logotop.bmp");

            if (panelTopImage == null)
            {
                Logger.Error("Unable to get image 'logotop.bmp'");
                //To avoid getting null pointer exception in OnPanelTopPaint()
                panelTopImage = new Bitmap(1, 1);
            }

            // A missing icon is only logged and stays null.
            icon = Utils.GetIcon(@"app.ico");

            if (icon == null)
            {
                Logger.Error("Unable to get icon 'app.ico'");
            }
        }

        public OXDialogBase()
        {
            this.InitializeComponent();

            // Failures while assigning the icon or reading the product name are swallowed, leaving
            // the designer's values in place.
            try
            {
                this.Icon = icon;
                this.Name = ZenneNor.Configuration.Settings.ProductName;
                this.Text = ZenneNor.Configuration.Settings.ProductName;

            }
            catch (Exception)
            {
            }
        }

        private void OnPanelTopPaint(object sender, PaintEventArgs e)
        {
            // The logo keeps its native size, with its top-right corner pinned to the panel's
            // top-right corner.
            Rectangle imageRect = new Rectangle(
                this.panelTop.Width - panelTopImage.Width,
                0,
                panelTopImage.Width,
                panelTopImage.Height);

            e.Graphics.DrawImage(panelTopImage, imageRect);
        }

        private void OnPanelTopSizeChanged(object sender, EventArgs e)
        {
            this.panelTop.Refresh();
        }
    }
}
