/*
 * Draws a progress bar by hand, filling it in ForeColor in proportion to Value and centring the
 * PasswordStrength text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenneNor
{
    public class PasswordStrengthBar : ProgressBar
    {
        public String PasswordStrength;
        public PasswordStrengthBar() : base()
        {
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rec = this.ClientRectangle;
            // Fill width scales with Value over Maximum, less a 4-pixel inset: width 200, Value
            // 50, Maximum 100 gives 100 - 4 = 96.
            rec.Width = (int)(rec.Width * ((double)Value / Maximum)) - 4;
            if (ProgressBarRenderer.IsSupported)
                ProgressBarRenderer.DrawHorizontalBar(e.Graphics, this.ClientRectangle);
            rec.Height = rec.Height - 4;
            SolidBrush brush = new SolidBrush(this.ForeColor);
            e.Graphics.FillRectangle(brush, 2, 2, rec.Width, rec.Height);
            Font f = new Font("Verdana", 12, FontStyle.Bold);
            SizeF len = e.Graphics.MeasureString(this.PasswordStrength, f);
            // Text is centred horizontally using its measured width.
            e.Graphics.DrawString(this.PasswordStrength, f, new SolidBrush(Color.Black), (Width - len.Width) / 2, 1);
        }
    }
}
