using UnityEngine;

/// <summary>
/// Manages UI camera perspective animations
/// </summary>
[RequireComponent(typeof(Animation))]
public class PerspectiveUICamera : MonoSingleton<PerspectiveUICamera>
{
	public AnimationClip clawZoomInClip;
	public AnimationClip clawZoomOutClip;

	private Animation _animation;
	private TransformCopy _originalTransform;

	private void Awake()
	{
		// The transform is snapshotted once at startup; Reset restores this pose, so any zoom clip
		// must start and end relative to it.
		_originalTransform = this.transform.Copy();
		_animation = GetComponent<Animation>();
	}

	public void Reset()
	{
		// Stopping first keeps a running clip from overwriting the restored transform on the next
		// frame.
		_animation.Stop(); // stop any animation the camera is doing
		this.transform.SetFromCopy(_originalTransform);
	}

	public void PlayClawZoomIn()
	{
		// Plays by clip name, so the clip must also be added to this object's Animation component.
		_animation.Play(clawZoomInClip.name);
	}

	public void PlayClawZoomOut()
	{
		_animation.Play(clawZoomOutClip.name);
	}
}
