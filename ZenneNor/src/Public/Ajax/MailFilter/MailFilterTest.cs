/*
 * JSON shape of one filter test, which can nest other tests through test and tests, so a tree of
 * tests is one object graph. Every field defaults to null, or to int.MinValue for size, matching
 * its DefaultValue attribute, and the string constants give test id names.
 */
using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.MailFilter
{
    public class MailFilterTest
    {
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
        /// Holds one nested test; tests holds several.
        /// </summary>
        [JsonName("test")]
        [DefaultValue(null)]
        public MailFilterTest Test { get; set; }
        [JsonName("tests")]
        [DefaultValue(null)]
        public MailFilterTest[] Tests { get; set; }
        /// <summary>
        /// Uses an explicit field so an unset size starts at int.MinValue, not 0, and equals its
        /// declared default.
        /// </summary>
        [JsonName("size")]
        [DefaultValue(int.MinValue)]
        public int Size { get { return size; } set { size = value; } }
        [JsonName("extensionskey")]
        [DefaultValue(null)]
        public string ExtensionsKey { get; set; }
        [JsonName("extensionsvalue")]
        [DefaultValue(null)]
        public string ExtensionsValue { get; set; }
        [JsonName("datepart")]
        [DefaultValue(null)]
        public string DatePart { get; set; }
        [JsonName("datevalue")]
        [DefaultValue(null)]
        public long[] DateValue { get; set; }

        /// <summary>
        /// Candidate values for Id; each carries JsonIgnore so none is written as a field.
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


        [JsonIgnore]
        int size = int.MinValue;



    }
}
