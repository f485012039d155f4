/*
 * Adds an in-place Fisher–Yates shuffle to any IList, drawing indices from Unity's random
 * generator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Extension {
    
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1) {
            n--;
            // The integer overload of Random.Range excludes its maximum, so k spans 0 to n
            // inclusive.
            int k = Random.Range(0, n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
