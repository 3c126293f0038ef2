/*
 * Moves the camera after each frame to follow a target that is set on game ready and cleared on
 * game end, broadcasting each frame's position change through OnCameraMove. Depth tracks the
 * target plus the starting z offset, and height eases toward the target plus the starting y
 * offset. Sideways motion only starts once the target drifts far enough from screen center.
 */
using UnityEngine;
using System;

public class CameraFollow : MonoBehaviour {
    public static event Action<Vector3> OnCameraMove;
    
    public float _xChaseSpeed = 6f;
    public float maxXDistFromCenterPercent = 0.8f;
    public float _yChaseSpeed = 1f;
        
    private Camera _cam;
        
    private Vector2 _screenCenter;
    private float _maxXDistance;
    private float _currXDistance;
    private bool _chasingXTarget;
    private Vector3 _lastPosition;
    private Vector3 _positionDelta;
    private Transform _target;
    private Transform _transform;
    private Vector3 _originalPosition;
    private float _zOffset;
    private float _yOffset;

    void Start() {
        _cam           = Camera.main;
        _screenCenter  = new Vector2(Screen.width / 2, Screen.height / 2);
        _transform     = transform;
        _originalPosition = _transform.position;
        _zOffset       = _transform.position.z;
        _yOffset       = _transform.position.y;
        // Pixels of horizontal slack: on a 1080-wide screen the center is 540, and with 0.8 the
        // target may drift 432 pixels before the camera chases.
        _maxXDistance  = _screenCenter.x * maxXDistFromCenterPercent;
        _chasingXTarget = false;
        _lastPosition  = _transform.position;

        GameManager.OnGameReady   += HandleGameReady;
        GameManager.OnGameEnd     += StopFollowing;
    }

    void OnDestroy() {
        GameManager.OnGameReady   -= HandleGameReady;
        GameManager.OnGameEnd     -= StopFollowing;
    }

    public void SetTarget(Transform t) {
        _target = t;
    }

    void StopFollowing() {
        SetTarget(null);
    }

    /// <summary>
    /// Restores the start position before each run so every new game begins from the same view.
    /// </summary>
    void HandleGameReady() {
        _transform.position = _originalPosition;
        SetTarget(MonoSingleton<GameManager>.Instance.character.transform);
    }

    void LateUpdate() {
        if (_target != null) {
            Vector3 newPos = _transform.position;
            newPos.z = _target.position.z;

            _currXDistance = Mathf.Abs(_cam.WorldToScreenPoint(_target.position).x - _screenCenter.x);

            if (!_chasingXTarget && _currXDistance >= _maxXDistance) {
                _chasingXTarget = true;
            }

            // Once chasing starts it continues until the target's on-screen distance from center
            // reads exactly zero, not merely until it is back under the limit.
            if (_chasingXTarget) {
                // Only chase if Target has distance to travel.
                if (_currXDistance > 0f) {
                    newPos.x = Mathf.SmoothStep(_transform.position.x, _target.position.x, Time.deltaTime * _xChaseSpeed);
                } else {
                    _chasingXTarget = false;
                }
            }

            // Chase Y-Target without limits.
            newPos.y = Mathf.SmoothStep(_transform.position.y, _target.position.y + _yOffset, Time.deltaTime * _yChaseSpeed);

            // The z offset is added after copying the target's z, so the camera keeps its starting
            // distance along the forward axis.
            _transform.position = newPos + (Vector3.forward * _zOffset);
            _positionDelta = _transform.position - _lastPosition;
            _lastPosition  = _transform.position;

            if (OnCameraMove != null) OnCameraMove(_positionDelta);
        }
    }
}
