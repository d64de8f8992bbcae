using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace ZenneNor.Forms
{
    /// <summary>
    /// A date picker that can show an empty value, held as DateTime.MinValue and shown as a single
    /// space.
    /// </summary>
    public class DateTimePickerEx : DateTimePicker
    {
        private static readonly DateTime DateTimeNull = DateTime.MinValue;
        private static readonly string NullValue = " ";

        #region Fields

        /// <summary>
        /// Indicark wat we tonen op dit moment
        /// </summary>
        private bool isNull;

        /// <summary>
        /// Waar de string van onze eigen CustomFormat wordt opgeslagen.
        /// </summary>
        private string customFormat;

        /// <summary>
        /// De datetime formaat string zonder hoofdletter/kleinletter.
        /// </summary>
        private string formatAsString;

        #endregion Fields

        public DateTimePickerEx()
        {
            // The base must always stay Custom so that a custom format string can blank the
            // display; the Format set next is only this class's own setting.
            base.Format = DateTimePickerFormat.Custom;
            this.Format = DateTimePickerFormat.Long;
        }

        // Summary:
        //     Gets or sets the time and date information assigned to the control.
        //
        // Returns:
        //     A System.DateTime value representing the date and time assigned to the
        //     control. The default value is the current date and time.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     The value assigned is less than the System.Windows.Forms.DateTimePicker.MinDate
        //     property. -or- The value assigned is greater than the System.Windows.Forms.DateTimePicker.MaxDate
        //     property.
        public new DateTime Value
        {
            get
            {
                // Returns only the date part; the empty state comes back as DateTime.MinValue.
                return this.isNull ? DateTimeNull.Date : base.Value.Date;
            }
            set
            {
                // MinValue, or any value outside MinDate to MaxDate, empties the control instead
                // of throwing.
                if (value == DateTimeNull || this.MinDate > value || this.MaxDate < value)
                {
                    this.SetToNullValue();
                }
                else
                {
                    base.Value = value;
                    // Raises ValueChanged only when moving out of the empty state, since
                    // base.Value raised it for the other changes.
                    this.SetToDateTimeValue();
                }
            }
        }

        /// <summary>
        /// Gets or sets the format of the date and time displayed in the control.
        /// </summary>
        [TypeConverter(typeof(Enum))]
        [DefaultValue(DateTimePickerFormat.Long)]
        [Browsable(true)]
        public new DateTimePickerFormat Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
                // Rebuilds the base custom format from the current culture, even while empty.
                this.SetFormat();
                this.OnFormatChanged(EventArgs.Empty);
            }
        }

        public new string CustomFormat
        {
            get
            {
                return this.customFormat;
            }
            set
            {
                // Stored only; it takes effect the next time Format is set to Custom or a value
                // leaves the empty state.
                this.customFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the datetime string format.
        /// </summary>
        private string FormatAsString
        {
            get
            {
                return this.formatAsString;
            }
            set
            {
                this.formatAsString = value;
                // Writing through keeps the base display in step with the chosen format.
                base.CustomFormat = value;
            }
        }

        /// <summary>
        /// Waar de eigen waarde wordt opgeslagen.
        /// </summary>
        private DateTimePickerFormat format = DateTimePickerFormat.Long;

        private void SetFormat()
        {
            DateTimeFormatInfo dtfi = Thread.CurrentThread.CurrentCulture.DateTimeFormat;

            switch (this.format)
            {
                case DateTimePickerFormat.Long:
                    this.FormatAsString = dtfi.LongDatePattern;
                    break;

                case DateTimePickerFormat.Short:
                    this.FormatAsString = dtfi.ShortDatePattern;
                    break;

                case DateTimePickerFormat.Time:
                    this.FormatAsString = dtfi.ShortTimePattern;
                    break;

                case DateTimePickerFormat.Custom:
                    this.FormatAsString = this.CustomFormat;
                    break;

                default:
                    break;
            }
        }

        private void SetToNullValue()
        {
            if (false == this.isNull)
            {
                this.isNull = true;
                // A single space is needed because an empty custom format would make the base fall
                // back to its default display.
                base.CustomFormat = NullValue;
            }
        }

        private void SetToDateTimeValue()
        {
            if (true == this.isNull)
            {
                this.isNull = false;
                this.SetFormat();
                base.OnValueChanged(new EventArgs());
            }
        }

        protected override void OnCloseUp(EventArgs e)
        {
            // Closing the dropdown without a mouse button held while empty puts the shown date
            // back, so that choice isn't lost.
            if (Control.MouseButtons == MouseButtons.None && this.isNull == true)
            {
                this.SetToDateTimeValue();
            }

            base.OnCloseUp(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Delete or Backspace empties the control and raises ValueChanged.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                this.Value = DateTimePickerEx.DateTimeNull;
                this.OnValueChanged(e);
            }

            base.OnKeyUp(e);
        }
    }
}
