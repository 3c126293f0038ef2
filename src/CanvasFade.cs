/*
 * Eases a canvas group's alpha toward a target in each late update; FadeIn and FadeOut snap to the
 * opposite end first, so with speed 2 a full fade takes half a second.
 */
using UnityEngine;

public class CanvasFade : MonoBehaviour {
    public CanvasGroup targetGroup;
    public float speed = 2f;

    private float _targetAlpha = 1f;

    public void SetAlpha(float alpha) {
        if(targetGroup != null) {
            targetGroup.alpha = alpha;
        }
    }

    public void FadeIn() {
        SetAlpha(0);
        _targetAlpha = 1;
    }

    public void FadeOut() {
        SetAlpha(1);
        _targetAlpha = 0;
    }

    void LateUpdate() {
        if(targetGroup != null) {
            // Snaps exactly onto the target once within float epsilon.
            if(Mathf.Abs(targetGroup.alpha - _targetAlpha) > float.Epsilon) {
                targetGroup.alpha = Mathf.MoveTowards(targetGroup.alpha, _targetAlpha, Time.deltaTime * speed);
            } else {
                targetGroup.alpha = _targetAlpha;
            }
        }
    }
}
