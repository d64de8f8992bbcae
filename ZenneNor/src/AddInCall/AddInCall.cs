/*
 * Gives JSON call types a static deserializer into the concrete type T and a ToString that
 * serializes the instance with JsonFx.
 */
using JsonFx.Json;
using System.Dynamic;

namespace ZenneNor.AddInCall
{
    public abstract class AddInCall<T> where T :  new()
    {
        public static T FromJSON(string json)
        {
            return JsonReader.Deserialize<T>(json);
        }

        public override string ToString()
        {
            return JsonWriter.Serialize(this);
        }
    }
}
