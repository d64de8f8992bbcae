/*
 * Draws items that are wrapped in CheckedListBoxItem with Enabled false in the inactive caption
 * text color; plain items and enabled wrappers keep the colors Windows supplies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenneNor.Forms {
	#region "CheckedListBoxEx"

	/// <summary>
	/// A CheckedListBox which draws disabled items grayed out
	/// </summary>
	public class CheckedListBoxEx : CheckedListBox {

		protected override void OnDrawItem(DrawItemEventArgs e) {
			CheckedListBoxItem item = null;
			// The index is range-checked because the event can carry an index outside the item
			// list.
			if (e.Index >= 0 && e.Index < this.Items.Count)
				item = this.Items[e.Index] as CheckedListBoxItem;
			DrawItemEventArgs ex = e;
			if (item != null && !item.Enabled) {
				ex = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State,
					SystemColors.InactiveCaptionText, e.BackColor);
			}
			base.OnDrawItem(ex);
		}

		public class CheckedListBoxItem {

			public object Item { get; set; }
			public bool Enabled { get; set; }

			public CheckedListBoxItem(object item)
				: this(item, true) {
			}

			public CheckedListBoxItem(object item, bool enabled) {
				Item = item;
				Enabled = enabled;
			}

			/// <summary>
			/// Converts the value of this instance to a System.String.
			/// </summary>
			public override string ToString() {
				// A null Item shows the wrapper's type name, and a null string from Item becomes
				// empty.
				string s = (Item == null) ? base.ToString() : Item.ToString();
				if (s != null) return s;
				else return String.Empty;
			}
		}
	}

	#endregion
}
