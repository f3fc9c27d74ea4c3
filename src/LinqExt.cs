/*
 * Picks one element at random with probability proportional to its weight; zero or negative
 * weights count as zero, and the default value is returned when no weight is positive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class LinqExt {
    public static T WeightedRandom<T>(this IEnumerable<T> collection, System.Func<T, float> weight) {
        float totalWeight = 0;
        float w;
        foreach (T t in collection) {
            w = weight(t);
            totalWeight += (w <= 0 ? 0 : w);
        }
        if (totalWeight == 0) {
            return default(T);
        }

        float choice = Random.Range(0, totalWeight);
        
        // This second pass must see the same items and weights in the same order; with weights 1
        // and 3, choices up to 1 select the first item.
        foreach (T t in collection) {
            w = weight(t);
            choice -= (w <= 0 ? 0 : w);
            if (choice <= 0) {
                return t;
            }
        }
        throw new System.Exception("Something horrible happend in weighted random implementation");
    }
}
