/*
 * Models one mail filter test as JSON. Id names the kind of test, and the other fields hold that
 * kind's settings. Tests nest: a single inner test goes in Test and several go in Tests, so tests
 * can form a tree of any depth. Fields left at their DefaultValue, null or Int32.MinValue, can be
 * skipped by the JsonFx writer. So a test written out carries only the fields that were set.
 */
using System;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterTest
    {
        /// <summary>
        /// Constants for the test ids. They are marked JsonIgnore and are not part of any test's
        /// data.
        /// </summary>
        [JsonIgnore]
        public const string ADDRESS = "address";

        [JsonIgnore]
        public const string ENVELOPE = "envelope";

        [JsonIgnore]
        public const string TRUE = "true";

        [JsonIgnore]
        public const string NOT = "not";

        [JsonIgnore]
        public const string SIZE = "size";

        [JsonIgnore]
        public const string CURRENTDATE = "currentdate";

        [JsonIgnore]
        public const string HEADER = "header";

        [JsonIgnore]
        public const string BODY = "body";

        [JsonIgnore]
        public const string ALLOF = "allof";

        [JsonIgnore]
        public const string ANYOF = "anyof";

        /// <summary>
        /// Int32.MinValue marks the size as unset. It matches the DefaultValue on Size, so a real 0
        /// is still written.
        /// </summary>
        [JsonIgnore]
        private int size = Int32.MinValue;

        [JsonName("id")]
        [DefaultValue(null)]
        public string Id { get; set; }

        [JsonName("comparison")]
        [DefaultValue(null)]
        public string Comparison { get; set; }

        [JsonName("headers")]
        [DefaultValue(null)]
        public string[] Headers { get; set; }

        [JsonName("values")]
        [DefaultValue(null)]
        public string[] Values { get; set; }

        /// <summary>
        /// A single nested test, allowing one test to contain another.
        /// </summary>
        [JsonName("test")]
        [DefaultValue(null)]
        public MailFilterTest Test { get; set; }

        /// <summary>
        /// Several nested tests, allowing a tree of tests of any depth.
        /// </summary>
        [JsonName("tests")]
        [DefaultValue(null)]
        public MailFilterTest[] Tests { get; set; }

        [JsonName("size")]
        [DefaultValue(Int32.MinValue)]
        public int Size {
            get { return size; }
            set { this.size = value; }
        }

        [JsonName("extensionskey")]
        [DefaultValue(null)]
        public string ExtensionsKey { get; set; }

        [JsonName("extensionsvalue")]
        [DefaultValue(null)]
        public string ExtensionsValue { get; set; }

        [JsonName("datepart")]
        [DefaultValue(null)]
        public string DatePart { get; set; }

        /// <summary>
        /// Stored as 64-bit integers, so values beyond the int range fit.
        /// </summary>
        [JsonName("datevalue")]
        [DefaultValue(null)]
        public long[] DateValue { get; set; }
    }
}
