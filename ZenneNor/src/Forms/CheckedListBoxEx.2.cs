using System.Drawing;
using System.Windows.Forms;

namespace ZenneNor.Forms
{
    /// <summary>
    /// Control that extends the CheckedListBox.
    /// Right now it only implements the option for disabling entries.
    /// </summary>
    public class CheckedListBoxEx : CheckedListBox
    {
        /// <summary>
        /// To be used instead of simple objects when disabling an entry
        /// is needed.
        /// </summary>
        public class CheckedListBoxItem
        {
            public object Item { get; set; }
            public bool Enabled { get; set; }

            public CheckedListBoxItem(object item)
                : this(item, true)
            {
            }

            public CheckedListBoxItem(object item, bool enabled)
            {
                this.Item = item;
                this.Enabled = enabled;
            }

            public override string ToString()
            {
                string s = (Item == null) ? base.ToString() : Item.ToString();
                return (s != null) ? s : string.Empty;
            }
        }


        /// <summary>
        /// Only CheckedListBoxItem entries with Enabled false are drawn differently; every other
        /// item draws as usual.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            CheckedListBoxItem item = null;
            // Index can be -1, for example in an empty list, so it is checked before Items is
            // read.
            if (0 <= e.Index && e.Index < Items.Count)
                item = Items[e.Index] as CheckedListBoxItem;

            // need to change the forecolor if it's an item that has been disabled
            DrawItemEventArgs args = e;
            if (item != null && !item.Enabled)
                args = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State, SystemColors.InactiveCaptionText, e.BackColor);

            base.OnDrawItem(args);
        }
    }
}
