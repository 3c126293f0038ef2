/*
 * Drives the character's animator in response to deaths and tutorial pauses, and exposes the Run
 * and Jump triggers to other code. A fall death replays the jump trigger, a drown death stops the
 * animator, and a crush death runs a coroutine that squashes the character flat.
 */
using System.Collections;
using UnityEngine;

public class CharAnimator : MonoBehaviour {
    /// <summary>
    /// Trigger names are hashed once so each SetTrigger call avoids a string lookup.
    /// </summary>
    private int runId = Animator.StringToHash("Run");
    private int jumpId = Animator.StringToHash("Jump");

    private Animator _animator;
    private Transform _transform;
    private float _originalSpeed;

    void Start() {
        _transform = transform;
        _animator = GetComponentInChildren<Animator>();
        CharDeath.OnDeath += HandleDeath;
        TutorialManager.OnTutorialPause += HandleOnTutorialPause;
        _animator.applyRootMotion = false;
        // Remembered so that unpausing the tutorial restores the animator's own speed rather than
        // 1.
        _originalSpeed = _animator.speed;
    }

    void OnDestroy() {
        CharDeath.OnDeath -= HandleDeath;
        TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
    }

    void HandleOnTutorialPause(bool paused) {
        if (paused) {
            _animator.speed = 0;
        } else {
            _animator.speed = _originalSpeed;
        }
    }

    public void HandleDeath(DeathType type) {
        switch (type) {
            case DeathType.Fall:
                PlayJump();
                break;
            case DeathType.Crush:
                StartCoroutine(PlayCrush());
                break;
            case DeathType.Drown:
                _animator.Stop();
                break;
        }
    }

    public void PlayRun() {
        SetTrigger(runId);
    }

    public void PlayJump() {
        SetTrigger(jumpId);
    }

    IEnumerator PlayCrush() {
        // The animator is turned off first so it stops writing the transform while the scale is
        // changed here.
        _animator.enabled = false;

        float speed = 20f;

        Vector3 scale = _transform.localScale;

        // With t under 1, SmoothStep only nears 0.05 and its float steps stop just above it, so the
        // squash ends within a thousandth of it.
        while (_transform.localScale.y > 0.051f) {
            scale.y = Mathf.SmoothStep(scale.y, 0.05f, Time.deltaTime * speed);
            _transform.localScale = scale;
            yield return null;
        }
    }

    void SetTrigger(int triggerId) {
        _animator.SetTrigger(triggerId);
    }
}
