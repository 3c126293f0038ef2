/*
 * Endlessly drifts this light's color toward random targets, each reached at its own random speed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class DancefloorFX : MonoBehaviour {
    public ColorRange colorRange;
    public FloatRange colorChangeSpeedRange;

    private Light _light;

    void Start() {
        _light = GetComponent<Light>();
        StartCoroutine(CycleLights());
    }

    IEnumerator CycleLights() {
        while (true) {
            yield return StartCoroutine(ChangeColor());
        }
    }

    IEnumerator ChangeColor() {
        var targetColor = colorRange.PickRandom();
        var speed = colorChangeSpeedRange.PickRandom();
        // Only the red, green and blue gaps are tested against 0.05, so the alpha field here goes
        // unused.
        var delta = new Color(0.05f, 0.05f, 0.05f, 0.05f);

        // Move to target color.
        while (Mathf.Abs(_light.color.r - targetColor.r) > delta.r
            || Mathf.Abs(_light.color.g - targetColor.g) > delta.g
            || Mathf.Abs(_light.color.b - targetColor.b) > delta.b) {
            // Lerp covers a fraction of the remaining gap each frame (speed 3 at 60 fps covers
            // about 5 percent), so the approach slows near the target.
            _light.color = Color.Lerp(_light.color, targetColor, Time.deltaTime * speed);
            yield return null;
        }
    }
}
