/*
 * Serializable integer interval whose random pick includes both ends.
 */
using System;
using UnityEngine;

[Serializable]
public struct IntRange {
    public int min;

    public int max;

    public IntRange(int _min, int _max) {
        min = _min;
        max = _max;
    }

    public int PickRandom() {
        // The int Range excludes its upper bound, so +1 lets max be picked: 1..3 yields 1, 2 or 3.
        return UnityEngine.Random.Range(min, max + 1);
    }
}
