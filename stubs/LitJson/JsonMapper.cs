// Stand-in for LitJson: JsonMapper, handing its work on to Newtonsoft.Json (objects become Dictionary<string, object>, arrays ArrayList).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class JsonMapper
{
    public static T ToObject<T>(string json) =>
        typeof(T) == typeof(Dictionary<string, object>) ? (T)(object)ToObject(json) : JsonConvert.DeserializeObject<T>(json);

    /// <summary>
    /// Throws InvalidCastException unless the JSON is an object; LitJson instead returns a JsonData
    /// for any JSON.
    /// </summary>
    public static Dictionary<string, object> ToObject(string json) => (Dictionary<string, object>)Plain(JToken.Parse(json));

    public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

    private static object Plain(JToken token)
    {
        switch (token)
        {
            case JObject o:
                return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
            case JArray a:
                return new ArrayList(a.Select(Plain).ToArray());
            default:
                return ((JValue)token).Value;
        }
    }
}
