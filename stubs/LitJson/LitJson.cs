// Stand-in for LitJson (JsonData, JsonMapper) as the game calls it; the parsing is handed on to Newtonsoft.Json.
// A JsonData is an object (by key), an array (by index) or a value; ToString gives a value's text as LitJson does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonException : Exception { public JsonException(string m, Exception inner) : base(m, inner) { } }

    /// <summary>
    /// There are no setters, no Add and no public constructor here, so a JsonData can only be read,
    /// unlike LitJson's, which code can also build and edit.
    /// </summary>
    public class JsonData : IEnumerable
    {
        readonly JToken m_Token;
        internal JsonData(JToken token) { m_Token = token; }

        public bool IsObject { get { return m_Token is JObject; } }
        public bool IsArray { get { return m_Token is JArray; } }
        public bool IsString { get { return m_Token.Type == JTokenType.String; } }
        public bool IsInt { get { return m_Token.Type == JTokenType.Integer; } }
        public bool IsBoolean { get { return m_Token.Type == JTokenType.Boolean; } }

        /// <summary>
        /// A plain value gives 0 here, and Keys an empty list; LitJson throws
        /// InvalidOperationException for both.
        /// </summary>
        public int Count { get { return m_Token is JContainer c ? c.Count : 0; } }
        public ICollection<string> Keys { get { return m_Token is JObject o ? o.Properties().Select(p => p.Name).ToList() : new List<string>(); } }
        public bool ContainsKey(string key) { return m_Token is JObject o && o.ContainsKey(key); }

        public JsonData this[string key]
        {
            get
            {
                if (!(m_Token is JObject o) || !o.ContainsKey(key)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the JsonData.");
                return new JsonData(o[key]);
            }
        }
        public JsonData this[int index]
        {
            get
            {
                if (m_Token is JArray a) return new JsonData(a[index]);
                if (m_Token is JObject o) return new JsonData(o.Properties().ElementAt(index).Value);
                throw new InvalidOperationException("Instance of JsonData is not a list");
            }
        }

        public IEnumerator GetEnumerator()
        {
            if (m_Token is JObject o) return o.Properties().Select(p => new JsonData(p.Value)).GetEnumerator();
            if (m_Token is JArray a) return a.Select(t => new JsonData(t)).GetEnumerator();
            return Enumerable.Empty<JsonData>().GetEnumerator();
        }

        public override string ToString()
        {
            switch (m_Token.Type)
            {
                case JTokenType.String: return (string)m_Token;
                case JTokenType.Null: return "";
                case JTokenType.Boolean: return (bool)m_Token ? "True" : "False";
                case JTokenType.Object: return "JsonData object";
                case JTokenType.Array: return "JsonData array";
                default: return m_Token.ToString(Newtonsoft.Json.Formatting.None);
            }
        }
        public string ToJson() { return m_Token.ToString(Newtonsoft.Json.Formatting.None); }

        public static explicit operator string(JsonData d) { return d.ToString(); }
        /// <summary>
        /// These go through JToken's conversions, so (int) of a float value converts here, while
        /// LitJson throws InvalidCastException unless the value is an int.
        /// </summary>
        public static explicit operator int(JsonData d) { return (int)d.m_Token; }
        public static explicit operator long(JsonData d) { return (long)d.m_Token; }
        public static explicit operator double(JsonData d) { return (double)d.m_Token; }
        public static explicit operator bool(JsonData d) { return (bool)d.m_Token; }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            try { return new JsonData(JToken.Parse(json)); }
            catch (Newtonsoft.Json.JsonException e) { throw new JsonException("Invalid JSON: " + e.Message, e); }
        }
        public static T ToObject<T>(string json) { return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json); }
        public static string ToJson(object o) { return o is JsonData d ? d.ToJson() : Newtonsoft.Json.JsonConvert.SerializeObject(o); }
    }
}
