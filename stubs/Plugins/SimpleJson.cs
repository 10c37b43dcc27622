// Stand-in for the SimpleJson plugin (not the library itself): the JSON objects the SDK code builds
// and reads. Parsing and writing are handed on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public static class SimpleJson
    {
        public static object DeserializeObject(string json)
        {
            return Convert(JToken.Parse(json));
        }

        static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JProperty property in ((JObject)token).Properties())
                        obj[property.Name] = Convert(property.Value);
                    return obj;
                case JTokenType.Array:
                    JsonArray array = new JsonArray();
                    foreach (JToken item in token)
                        array.Add(Convert(item));
                    return array;
                default:
                    // Date-like strings come back here as DateTime, because Newtonsoft's parser
                    // converts them by default; SimpleJson keeps them as strings.
                    return ((JValue)token).Value;
            }
        }
    }
}
