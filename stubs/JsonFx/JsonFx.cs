// Stand-in for the JsonFx library (JsonFx.Json), which NuGet does not serve: only the members the
// project calls, handing the work on to Newtonsoft.Json.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    /// <summary>
    /// Names the JSON member; on a base class property it also names the overrides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string name) { Name = name; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The member is neither written nor read.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnoreAttribute : Attribute
    {
    }

    public class JsonWriter
    {
        private readonly StringBuilder output;

        public JsonWriter(StringBuilder output) { this.output = output; }

        public bool PrettyPrint { get; set; }

        public string Tab { get; set; } = "\t";

        public static string Serialize(object value)
        {
            StringBuilder sb = new StringBuilder();
            new JsonWriter(sb).Write(value);
            return sb.ToString();
        }

        public void Write(object value)
        {
            JsonTextWriter writer = new JsonTextWriter(new StringWriter(output, CultureInfo.InvariantCulture))
            {
                Formatting = PrettyPrint ? Formatting.Indented : Formatting.None,
                IndentChar = Tab[0],
                Indentation = Tab.Length
            };
            JsonSerializer.Create(JsonFxContract.Settings).Serialize(writer, value);
            writer.Flush();
        }
    }

    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, JsonFxContract.Settings);
        }

        /// <summary>
        /// Objects become Dictionary&lt;string,object&gt;, arrays typed arrays where all items share one type.
        /// </summary>
        public static object Deserialize(string value)
        {
            return Deserialize<object>(value);
        }

        public static T CoerceType<T>(object value)
        {
            return Deserialize<T>(JsonWriter.Serialize(value));
        }
    }

    /// <summary>
    /// JsonFx's rules in Newtonsoft terms: member names and ignores from the attributes, members equal
    /// to their DefaultValue and properties without setter left out, untyped values read as JsonFx does.
    /// </summary>
    internal class JsonFxContract : DefaultContractResolver
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new JsonFxContract(),
            DateParseHandling = DateParseHandling.None,
            Converters = { new UntypedConverter() }
        };

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            // Attribute.GetCustomAttribute also looks at the overridden base property.
            JsonNameAttribute name = (JsonNameAttribute)Attribute.GetCustomAttribute(member, typeof(JsonNameAttribute));
            if (name != null)
            {
                property.PropertyName = name.Name;
            }
            property.Ignored |= Attribute.IsDefined(member, typeof(JsonIgnoreAttribute)) || (member is PropertyInfo && !((PropertyInfo)member).CanWrite);
            DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(member, typeof(DefaultValueAttribute));
            if (defaultValue != null)
            {
                property.ShouldSerialize = o => !Equals(defaultValue.Value, property.ValueProvider.GetValue(o));
            }
            return property;
        }

        private class UntypedConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return objectType == typeof(object); }

            public override bool CanWrite { get { return false; } }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return ToObject(JToken.Load(reader));
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            private static object ToObject(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Object:
                        return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToObject(p.Value));
                    case JTokenType.Array:
                        object[] items = token.Select(ToObject).ToArray();
                        Type[] types = items.Where(i => i != null).Select(i => i.GetType()).Distinct().ToArray();
                        if (types.Length != 1 || (types[0].IsValueType && items.Contains(null)))
                        {
                            return items;
                        }
                        Array array = Array.CreateInstance(types[0], items.Length);
                        items.CopyTo(array, 0);
                        return array;
                    case JTokenType.Integer:
                        object value = ((JValue)token).Value;
                        return value is long l ? (l == (int)l ? (object)(int)l : l) : (double)token;
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
