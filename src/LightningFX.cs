/*
 * Flickers this light like lightning: after a random wait it fires a random number of strikes.
 * Each strike ramps intensity to a random peak while blending the color toward a random tint, then
 * ramps back toward the light's starting values. Start captures those values, and stopping cancels
 * everything and restores them.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightningFX : MonoBehaviour {
    public IntRange strikeRange;
    public FloatRange rampRange;
    public ColorRange colorRange;
    public FloatRange intensityRange;
    public FloatRange frequencyRange;
    private Light _light;
    private Color _originalColor;
    private float _originalIntensity;

    private void Start() {
        _light = GetComponent<Light>();
        _originalColor = _light.color;
        _originalIntensity = _light.intensity;
        BeginLightning();
    }

    /// <summary>
    /// Stopping first keeps a second call from running two cycles at once.
    /// </summary>
    void BeginLightning() {
        StopLightning();
        StartCoroutine(CycleLighting());
    }

    void StopLightning() {
        StopAllCoroutines();
        CancelInvoke();
        Reset();
    }

    IEnumerator CycleLighting() {
        while(true) {
            yield return new WaitForSeconds(frequencyRange.PickRandom());
            yield return StartCoroutine(StrikeCycle());
        }
    }

    IEnumerator StrikeCycle() {
        int numberOfStrikes = strikeRange.PickRandom();

        // A pick of zero or fewer strikes skips the flash for this cycle.
        for(int i = 0; i < numberOfStrikes; i++) {
            yield return StartCoroutine(Strike());
        }
    }

    IEnumerator Strike() {
        Color color = colorRange.PickRandom();
        float ramp = rampRange.PickRandom();
        float intensity = intensityRange.PickRandom();

        // MoveTowards lands exactly on its target, so the inequality loop ends; with ramp 2 at 60
        // fps, intensity moves about 0.033 per frame.
        while(_light.intensity != intensity) {
            _light.intensity = Mathf.MoveTowards(_light.intensity, intensity, Time.deltaTime * ramp);
            _light.color = Color.Lerp(_light.color, color, Time.deltaTime * ramp);
            yield return 0;
        }

        while(_light.intensity != _originalIntensity) {
            _light.intensity = Mathf.MoveTowards(_light.intensity, _originalIntensity, Time.deltaTime * ramp);
            _light.color = Color.Lerp(_light.color, _originalColor, Time.deltaTime * ramp);
            yield return 0;
        }
    }

    void Reset() {
        _light.color = _originalColor;
        _light.intensity = _originalIntensity;
    }
}
