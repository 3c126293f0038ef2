/*
 * Serializable float interval; PickRandom uses Unity's float Range, which can return either end.
 */
using System;
using UnityEngine;

[Serializable]
public struct FloatRange {
    public float min;

    public float max;

    public FloatRange(float _min, float _max) {
        min = _min;
        max = _max;
    }

    public float PickRandom()
    {
        return UnityEngine.Random.Range(min, max);
    }
}
