/*
 * Draws combo box entries itself. Entries wrapped in ImageComboBoxItem are indented by IndentWidth
 * per level and, when their image index fits the shared ImageList, get an icon before the text;
 * any other entry is drawn as its ToString text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenneNor.Forms
{
    public class ImageComboBox : ComboBox
    {
        public ImageList ImageList { get; set; }

        public int IndentWidth { get; set; }

        public ImageComboBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            e.DrawBackground();
            e.DrawFocusRectangle();
            // Index is -1 when there is no item to draw, so only the background and focus are
            // painted.
            if (-1 < e.Index)
            {
                int itemLeft = 1;

                ImageComboBoxItem item = this.Items[e.Index] as ImageComboBoxItem;
                if (null != item)
                {
                    // Example: IndentWidth 10, IndentLevel 2 and 16-pixel images give itemLeft 21
                    // for the image and 38 for the text after it.
                    itemLeft += this.IndentWidth * item.IndentLevel;
                    if (0 <= item.ImageIndex && null != this.ImageList
                      && item.ImageIndex < this.ImageList.Images.Count)
                    {
                        this.ImageList.Draw(e.Graphics, itemLeft, e.Bounds.Top, item.ImageIndex);
                        itemLeft += this.ImageList.ImageSize.Width + 1;
                    }
                }

                e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font
                  , new SolidBrush(e.ForeColor), e.Bounds.Left + itemLeft, e.Bounds.Top);
            }
        }

        public class ImageComboBoxItem
        {
            public object Item { get; set; }

            public int ImageIndex { get; set; }

            public int IndentLevel { get; set; }

            public string Text { get; set; }

            /// <summary>
            /// ImageIndex stays 0 here, so with a non-empty ImageList this item shows the first
            /// image; a null item throws on ToString.
            /// </summary>
            public ImageComboBoxItem(object item)
            {
                this.Item = item;
                this.Text = item.ToString();
            }

            public ImageComboBoxItem(int imageIndex, string text, int indentLevel)
            {
                this.ImageIndex = imageIndex;
                this.Text = text;
                this.IndentLevel = indentLevel;
            }

            public override string ToString()
            {
                return this.Text;
            }
        }
    }
}
