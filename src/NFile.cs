/*
 * Static helpers that share one System.Random. They split a text asset into lines, shuffle a list
 * in place with Fisher–Yates swaps, and build a random string from a character set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class NFile : MonoBehaviour
{

    public static System.Random rng = new System.Random();  

    public static List<string> TextAssetToList(TextAsset ta)
    {
        List<string> rList = new List<string>();
        // Splits only on '\n', so CRLF text keeps a trailing '\r' on each line, and a final
        // newline yields an empty last entry.
        string[] seperatedTexts = ta.text.Split('\n');
        foreach (string st in seperatedTexts)
            rList.Add(st);

        return rList;

    }
    public static void Shuffle<T>(IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static string RandomString(int length, 
        string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ")
    {
        return new string((from s in System.Linq.Enumerable.Repeat(chars, length) select s[rng.Next(s.Length)]).ToArray());
    }

}
