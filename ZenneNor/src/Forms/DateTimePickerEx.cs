/*
 * Adds an empty state to DateTimePicker. The base control stays in Custom format, and
 * base.CustomFormat holds either the culture pattern picked by the new Format property or a single
 * space while empty. In that state Value returns DateTime.MinValue's date. Delete or Backspace
 * empties the control, and setting a date or closing the drop-down fills it again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace ZenneNor.Forms {
	/// <summary>
	/// A replacement for the default DateTimePicker, allows to set a "null" value
	/// </summary>
	public class DateTimePickerEx : DateTimePicker {
		private static readonly DateTime DateTimeNull = DateTime.MinValue;
		private static readonly string NullValue = " "; // a space is used

		private bool isNull;
		private DateTimePickerFormat format = DateTimePickerFormat.Long;
		private string customFormat;
		private string formatAsString;

		public DateTimePickerEx() {
			base.Format = DateTimePickerFormat.Custom;
			Format = DateTimePickerFormat.Long;
		}

		public new DateTime Value {
			get {
				if (!isNull) {
					return base.Value.Date;
				}
				return DateTimeNull.Date;
			}
			set {
				// MinValue, or any date outside MinDate..MaxDate, empties the control instead of
				// reaching the base setter.
				if ((DateTimeNull.Date == value) || (MinDate > value) || (MaxDate < value)) {
					SetToNullValue();
				}
				else {
					base.Value = value;
					// ValueChanged is raised here only when leaving the empty state; other changes
					// are raised by the base setter.
					SetToDateTimeValue();
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(DateTimePickerFormat.Long), TypeConverter(typeof(System.Enum))]
		public new DateTimePickerFormat Format {
			get {
				return format;
			}
			set {
				format = value;
				SetFormat();
				OnFormatChanged(EventArgs.Empty);
			}
		}

		public new string CustomFormat {
			get {
				return customFormat;
			}
			set {
				// Stored only; it takes effect the next time Format is set to Custom.
				customFormat = value;
			}
		}

		private string FormatAsString {
			get {
				return formatAsString;
			}
			set {
				formatAsString = value;
				base.CustomFormat = value;
			}
		}

		private void SetFormat() {
			DateTimeFormatInfo format = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
			switch (this.format) {
				case DateTimePickerFormat.Long:
					FormatAsString = format.LongDatePattern;
					break;
				case DateTimePickerFormat.Short:
					FormatAsString = format.ShortDatePattern;
					break;
				case DateTimePickerFormat.Time:
					FormatAsString = format.ShortTimePattern;
					break;
				case DateTimePickerFormat.Custom:
					FormatAsString = CustomFormat;
					break;
			}
		}

		private void SetToNullValue() {
			if (!isNull) {
				isNull = true;
				// Raises no ValueChanged, which is why OnKeyUp raises it itself.
				base.CustomFormat = NullValue;
			}
		}

		private void SetToDateTimeValue() {
			if (isNull) {
				isNull = false;
				SetFormat();
				base.OnValueChanged(new EventArgs());
			}
		}

		protected override void OnCloseUp(EventArgs e) {
			// Closing the drop-down with no mouse button held shows the picked date again.
			if ((MouseButtons.None == Control.MouseButtons) && isNull) {
				SetToDateTimeValue();
			}
			base.OnCloseUp(e);
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			if ((Keys.Delete == e.KeyCode) || (Keys.Back == e.KeyCode)) {
				Value = DateTimeNull;
				OnValueChanged(e);
			}
			base.OnKeyUp(e);
		}

	}
}
