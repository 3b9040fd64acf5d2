/*
 * Supplies two random sources through shared static state. One is direct calls to
 * UnityEngine.Random (Roll, RegularRange, TrueRandom*). The other is a pool of floats drawn once
 * from a fixed seed and read in a cycle (Seeded*), so seeded results repeat for the same seed and
 * call order. SetListForSeed fills the pool and then reseeds Unity from the clock, so the unseeded
 * calls stay unpredictable. NextValue builds a pool for seed 99 the first time it is read while
 * the pool is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NDice
{
    public static int index = 0;
    public static int seed = 0;
    public static float NextValue
    {
        get
        {
            if (seedList.Count == 0)
            {
                SetListForSeed( 99 ) ;
            }
            // The index advances before the read, so after SetListForSeed the first value returned
            // is seedList[1], and seedList[0] comes last in each cycle of the pool.
            index ++ ;
            if (index == seedList.Count)
            {
                index = 0 ;
            }
            return seedList[ index ];
        }
    }
    public static List<float> seedList = new List<float>() ;

    public static void ResetUnitySeed()
    {
        // Example: at minute 5, second 7 and millisecond 300, the clock part is 50000 + 700 + 300
        // = 51000, plus a value from 0 to 9999.
        UnityEngine.Random.seed = 10000 * DateTime.UtcNow.Minute + 100 * DateTime.UtcNow.Second + DateTime.UtcNow.Millisecond + UnityEngine.Random.Range(0, 10000);
    }
    public static bool SeededRoll(float probability = 0.5f)
    {
        return NextValue < probability ? true : false;
    }
    public static bool SeededRoll(int probability = 50)
    {
        return NextValue * 100f < probability ? true : false;
    }

    public static bool Roll(float probability = 0.5f)
    {
        return UnityEngine.Random.value < probability ? true : false;
    }
    public static bool Roll(int probability = 50)
    {
        // Range(0, 100) gives 0 to 99, so a probability of 50 is true for 50 of the 100 possible
        // values.
        return UnityEngine.Random.Range(0, 100) < probability ? true : false;
    }
    

    public static void SetListForSeed(int _seed, int poolSize = 100)
    {
        seed = _seed;
        UnityEngine.Random.seed = seed ;
        index = 0 ;
        seedList.Clear();
        for (int i = 0; i < poolSize ; i++)
        {
            seedList.Add(UnityEngine.Random.value);
        }
        ResetUnitySeed();
    }

    private static int Range(int startIndex, int endIndex, float randValue)
    {
        int numberOfIndex = endIndex - startIndex;
        if (numberOfIndex < 1)
            return startIndex; 
        
        // Shaving 0.001 off the width keeps a randValue of 1 below endIndex: for 0 and 3, a value
        // of 1 gives floor(2.999) = 2, so endIndex is never returned.
        int result = startIndex + Mathf.FloorToInt(randValue * (numberOfIndex - 0.001f));
        return result;
    }
    private static float Range(float startIndex, float endIndex, float randValue)
    {
        float numberOfIndex = endIndex - startIndex;
        float result = startIndex + randValue * (numberOfIndex - 0.001f);
        return result;
    }

    public static int RegularRange(int startIndex, int endIndex)
    {
        return Range(startIndex, endIndex, UnityEngine.Random.value ) ;
    }
    public static int SeededRange(int startIndex, int endIndex)
    {
        return Range(startIndex, endIndex, NextValue);
    }
    public static float SeededRange(float startIndex, float endIndex)
    {
        return Range(startIndex, endIndex, NextValue);
    }

    public static T TrueRandomMemberOf<T>(System.Collections.IList list, bool removeAfterCheck = false)
    {
        int index = TrueRandomIndexOf(list);
        T rValue = (T)list[index];
        if(removeAfterCheck)
        {
            list.RemoveAt(index);
        }
        return rValue;
    }
    public static int TrueRandomIndexOf(System.Collections.IList list)
    {
        if (list.Count == 1)
            return 0 ; 

        return RegularRange(0, list.Count);
    }

    public static T SeededRandomMemberOf<T>(System.Collections.IList list, bool removeAfterCheck = false)
    {
        int index = SeededRandomIndexOf(list);
        T rValue = (T)list[index];
        if (removeAfterCheck)
        {
            list.RemoveAt(index);
        }
        return rValue;
    }
    public static int SeededRandomIndexOf(System.Collections.IList list)
    {
        if (list.Count == 1)
            return 0;

        return SeededRange(0, list.Count);
    }
}
