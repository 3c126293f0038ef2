/*
 * Turns off multisample anti-aliasing as soon as this object wakes.
 */
using UnityEngine;

public class AndroidManager : MonoSingleton<AndroidManager> {
    void Awake() {
        QualitySettings.antiAliasing = 0;
    }
}
