/*
 * Serializable pair of colors from which PickRandom draws each channel independently; alpha always
 * comes out 1.
 */
using System;
using UnityEngine;

[Serializable]
public struct ColorRange {
    public Color min;

    public Color max;

    public ColorRange(Color _min, Color _max) {
        min = _min;
        max = _max;
    }

    public Color PickRandom() {
        return new Color(UnityEngine.Random.Range(min.r, max.r), UnityEngine.Random.Range(min.g, max.g), UnityEngine.Random.Range(min.b, max.b));
    }
}
