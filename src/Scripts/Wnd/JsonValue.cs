/*
 * Wraps one parsed JSON value and reads or edits it without casts at the call site. Readers never
 * return null: a missing key, a bad index or a wrong shape yields an empty JsonValue, which the
 * getters turn into 0 or "". Get wraps the same stored object, so calling Add on a child that is
 * already an object edits the parent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

//JSON 值：对象为 Dictionary<string, object>，数组为 List<object>，其余为基础值
public class JsonValue
{
    public object value_;

    public JsonValue()
    {
    }

    public JsonValue(object value)
    {
        JsonValue json = value as JsonValue;
        // Unwrapping keeps a JsonValue argument from being nested inside another.
        value_ = json != null ? json.value_ : value;
    }

    public static JsonValue Object()
    {
        return new JsonValue(new Dictionary<string, object>());
    }

    public JsonValue Get(string key)
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        object value;
        if (dic != null && key != null && dic.TryGetValue(key, out value))
        {
            return new JsonValue(value);
        }
        return new JsonValue();
    }

    public JsonValue Get(int index)
    {
        List<object> list = value_ as List<object>;
        if (list != null)
        {
            return index >= 0 && index < list.Count ? new JsonValue(list[index]) : new JsonValue();
        }
        // Non-lists fall back to a string key, so Get(3) on an object reads key "3".
        return Get(index.ToString());
    }

    //对象里写入（已有则覆盖）
    public void Add(string key, object value)
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        // Add on a non-object replaces the old value with an empty object. On a wrapper from a
        // missing Get, that new object is not linked to the parent.
        if (dic == null)
        {
            dic = new Dictionary<string, object>();
            value_ = dic;
        }
        JsonValue json = value as JsonValue;
        dic[key] = json != null ? json.value_ : value;
    }

    public void Remove(string key)
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        if (dic != null)
        {
            dic.Remove(key);
        }
    }

    public bool IsNull()
    {
        return value_ == null;
    }

    public bool HasKey(string key)
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        return dic != null && dic.ContainsKey(key);
    }

    public bool IsObject()
    {
        return value_ is Dictionary<string, object>;
    }

    //对象里是否有某个值
    public bool IsGetValue(string value)
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        // Compares invariant string forms: a stored 3 matches "3" and 1.5 matches "1.5"; nulls
        // never match.
        return dic != null && dic.Values.Any(v => v != null && Convert.ToString(v, CultureInfo.InvariantCulture) == value);
    }

    public string[] GetKeys()
    {
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        return dic != null ? dic.Keys.ToArray() : new string[0];
    }

    public int GetLength()
    {
        List<object> list = value_ as List<object>;
        if (list != null)
        {
            return list.Count;
        }
        Dictionary<string, object> dic = value_ as Dictionary<string, object>;
        return dic != null ? dic.Count : 0;
    }

    public string GetString()
    {
        if (value_ == null || value_ is Dictionary<string, object> || value_ is List<object>)
        {
            // Objects and arrays come back as JSON text and null as an empty string; booleans
            // print as "True" or "False".
            return value_ == null ? string.Empty : JsonUtilityPlus.ToString(this);
        }
        return Convert.ToString(value_, CultureInfo.InvariantCulture);
    }

    public int GetInt()
    {
        // Truncates toward zero: 2.9 and "2.9" both give 2, while null or unparseable text gives
        // 0.
        return (int)GetDouble();
    }

    private double GetDouble()
    {
        if (value_ == null)
        {
            return 0;
        }
        if (value_ is string)
        {
            double d;
            return double.TryParse((string)value_, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
        // Objects and arrays are not IConvertible, so reading them as numbers throws
        // InvalidCastException; booleans give 1 or 0.
        return Convert.ToDouble(value_, CultureInfo.InvariantCulture);
    }
}
