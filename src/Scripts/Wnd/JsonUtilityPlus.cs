/*
 * Converts JSON text to JsonValue and back with Newtonsoft.Json. Parsing rebuilds the JToken tree
 * as plain dictionaries, lists and primitives, the shapes JsonValue casts to. The JS variants
 * behave exactly like the plain ones.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

//JSON 字符串与 JsonValue 互转
public static class JsonUtilityPlus
{
    public static JsonValue ToObject(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return new JsonValue();
        }
        // DateParseHandling.None keeps date-like strings as strings, so they round-trip unchanged.
        using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
        {
            return new JsonValue(ToValue(JToken.ReadFrom(reader)));
        }
    }

    public static string ToString(JsonValue json)
    {
        // A null JsonValue and an empty one both serialize to "null".
        return JsonConvert.SerializeObject(json == null ? null : json.value_);
    }

    //房间属性里存的 JSON
    public static JsonValue ToObjectFromJS(string json)
    {
        return ToObject(json);
    }

    public static string ToStringForJS(JsonValue json)
    {
        return ToString(json);
    }

    private static object ToValue(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    dic[property.Name] = ToValue(property.Value);
                }
                return dic;
            case JTokenType.Array:
                return ((JArray)token).Select(ToValue).ToList();
            case JTokenType.Null:
            case JTokenType.Undefined:
                return null;
            default:
                // Other tokens give their raw value, usually long for integers and double for
                // decimals, which JsonValue's number readers convert.
                return ((JValue)token).Value;
        }
    }
}
