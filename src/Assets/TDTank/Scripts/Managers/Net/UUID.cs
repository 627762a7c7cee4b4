/*
 * Builds random nine-digit ids. The first digit is drawn from 1–9 and the next eight from 0–9, so
 * the int versions always fall between 100000000 and 999999999 and fit in an int.
 */
using System;
using System.Text;
using UnityEngine;

public static class UUID
{
    /// <summary>
    /// Shared generator, so calls made within the same clock tick still get different digits.
    /// </summary>
    private static readonly System.Random s_Rand = new System.Random();

    public static int RandomID()
    {
        var builder = new StringBuilder();
        System.Random rand = s_Rand;
        builder.Append(rand.Next(1, 10));
        for (int i = 1; i < 9; i++)
            builder.Append(rand.Next(0, 10));
        return int.Parse(builder.ToString());
    }

    /// <summary>
    /// The string version puts id1, id2 and index in front of nine digits drawn from RandomTool.
    /// </summary>
    public static string RandomID(string id1, string id2, int index)
    {
        var builder = new StringBuilder();
        System.Random rand = new System.Random(Environment.TickCount);
        builder.Append(id1);
        builder.Append(id2);
        builder.Append(index);
        builder.Append(RandomTool.Range(1, 10));
        for (int i = 1; i < 9; i++)
            builder.Append(RandomTool.Range(0, 10));
        return builder.ToString();
    }

    /// <summary>
    /// Same digit scheme as RandomID(), drawn from UnityEngine.Random instead of the shared
    /// System.Random.
    /// </summary>
    public static int URandomID()
    {
        var builder = new StringBuilder();
        builder.Append(UnityEngine.Random.Range(1, 10));
        for (int i = 1; i < 9; i++)
            builder.Append(UnityEngine.Random.Range(0, 10));
        return int.Parse(builder.ToString());
    }
}
