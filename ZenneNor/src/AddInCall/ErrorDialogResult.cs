/*
 * Result that carries the chosen error action and a delay. Data holds the action's position among
 * the declared ERRORACTION values, not its numeric value, and Action converts in both directions.
 * Delay starts at the configured delay time.
 */
using System;
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class ErrorDialogResult : BaseResult
    {
        public ErrorDialogResult()
        {
            this.Delay = ZenneNor.Configuration.Settings.DelayTime;
        }

        public ErrorDialogResult(SYTENOR.ERRORACTION action) : this()
        {
            this.Action = action;
        }

        /// <summary>
        /// this() applies the configured delay first, and the explicit delay then overrides it.
        /// </summary>
        public ErrorDialogResult(SYTENOR.ERRORACTION action, long delay) : this()
        {
            this.Action = action;
            this.Delay = delay;
        }

        [JsonName("data")]
        public override object Data
        {
            get;
            set;
        }

        [JsonName("delay")]
        public long Delay { get; set; }

        [JsonIgnore]
        public SYTENOR.ERRORACTION Action
        {
            get
            {
                // Throws if Data is null or is not a boxed long.
                return this.FromValueIndex((long)this.Data);
            }
            set
            {
                this.Data = this.ToValueIndex(value);
            }
        }

        /// <summary>
        /// Maps a position to an enum value in the order returned by Enum.GetValues, which sorts by
        /// underlying value; with values 1, 2 and 4, index 2 gives 4.
        /// </summary>
        private SYTENOR.ERRORACTION FromValueIndex(long idx)
        {
            if (0 > idx)
            {
                throw new ArgumentOutOfRangeException("Index must not be negative");
            }

            Array v = Enum.GetValues(typeof(SYTENOR.ERRORACTION));
            if (v.Length <= idx)
            {
                throw new ArgumentOutOfRangeException("Index must represent an ERRORACTION value index");
            }

            return (SYTENOR.ERRORACTION)v.GetValue(idx);
        }

        /// <summary>
        /// Linear search for the position of value; a value that matches no declared member, such
        /// as an undeclared flag combination, throws.
        /// </summary>
        private long ToValueIndex(SYTENOR.ERRORACTION value)
        {
            Array v = Enum.GetValues(typeof(SYTENOR.ERRORACTION));
            long idx = 0;
            foreach (SYTENOR.ERRORACTION va in v)
            {
                if (va == value)
                {
                    return idx;
                }

                ++idx;
            }

            throw new ArgumentOutOfRangeException("Invalid ERRORACTION value");
        }
    }
} // end namespace ZenneNor.AddInCall
