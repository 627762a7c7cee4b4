/*
 * Turns table cell strings into ints, floats, arrays, vectors and int lists. Every numeric path
 * goes through ToFloat, so bad text becomes 0 instead of throwing. The array helpers split with
 * ToStrs first and then convert each part.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//表格字符串解析
public static class ValueParseTool
{
    /// <summary>
    /// Truncates toward zero after an invariant-culture float parse: "3.9" gives 3, "-2.5" gives
    /// -2, and "abc" or null gives 0.
    /// </summary>
    public static int ToInt(this string value)
    {
        return (int)ToFloat(value);
    }

    public static float ToFloat(this string value)
    {
        float result;
        return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
    }

    public static string[] ToStrs(this string value, char separator = '|')
    {
        // Null or empty input gives an empty array, while "a||b" keeps its empty middle part,
        // which later converts to 0.
        return string.IsNullOrEmpty(value) ? new string[0] : value.Split(separator);
    }

    public static int[] ToInts(this string value, char separator = '|')
    {
        string[] strs = ToStrs(value, separator);
        int[] result = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            result[i] = ToInt(strs[i]);
        }
        return result;
    }

    public static float[] ToFloats(this string value, char separator = '|')
    {
        string[] strs = ToStrs(value, separator);
        float[] result = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            result[i] = ToFloat(strs[i]);
        }
        return result;
    }

    public static Vector3 ToVector(this string value, char separator = '|')
    {
        float[] f = ToFloats(value, separator);
        // Missing components default to 0, so "1|2" gives (1, 2, 0); parts beyond the third are
        // ignored.
        return new Vector3(f.Length > 0 ? f[0] : 0f, f.Length > 1 ? f[1] : 0f, f.Length > 2 ? f[2] : 0f);
    }

    //"1_3;5" 加入 1,2,3,5（已有的不重复加）
    public static void AddIntRanges(ref List<int> list, string value, char separator, char rangeSeparator)
    {
        foreach (string part in ToStrs(value, separator))
        {
            int[] range = ToInts(part, rangeSeparator);
            if (range.Length == 0)
            {
                continue;
            }
            // Each part is read as first_to_last inclusive: "1_3;5" adds 1, 2, 3, 5. A single
            // number is a one-value range, a reversed "3_1" adds nothing, and values already
            // present are skipped.
            for (int i = range[0]; i <= range[range.Length - 1]; i++)
            {
                if (!list.Contains(i))
                {
                    list.Add(i);
                }
            }
        }
    }
}
