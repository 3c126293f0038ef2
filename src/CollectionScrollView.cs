using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class CollectionScrollView : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
{
	//Events
	public static event Action<CollectionViewObject> OnCollectionViewObjectSelected;
	public static event Action<CollectionViewObject> OnCollectionViewObjectDeselected;

	public float slotSize = 10.0f; // how far apart should the objects sit
	public float dampening = 0.25f; // how fast does the movement stop (greater value, faster movement stop)
	public float objectScalingSpeed = 10.0f; // how fast does the unlockables scales in and out
	public Transform slotsParent;
	public Transform pedestal;
	public AudioClip charSelectSound;

	private List<CollectionViewObject> _slots = new List<CollectionViewObject>();
	private int _currentSlot;
	private float _leftLimit = 0.0f; // limit for scrolling motion
	private float _rightLimit = 0.0f; // limit for scrolling motion
	private float _velocity = 0.0f; // when reaches 0 the slots will no longer move

	private bool _inMomentum = false; // if true the slotParents will move and _velocity will go down based on _dampening
	private int _selectedSlot = 0; // the slot that currently sits in the pedestal

	private Quaternion _originalRotation; // character rotation for spinning them in and out of the pedestal

	private Dictionary<string, int> _charsToSlotsDic = new Dictionary<string, int>(); // to know which slot a specific character reside in
	private List<CollectionViewObject> _tweeningObjects = new List<CollectionViewObject>(); // tweening objects on our scrollable
	private List<CollectionViewObject> _tweeningObjectsDone = new List<CollectionViewObject>(); // tweening objects that finished on this turn

	private void Awake()
	{
		//Getting our limits
		this._leftLimit = this._rightLimit = this.slotsParent.localPosition.x;
		this._velocity = 0f;
	}

	/// <summary>
	/// Slot 0 always holds the random unlockable and the collection follows from slot 1; each slot
	/// moves the left limit one slotSize further.
	/// </summary>
	public void PopulateWithCollection(List<Unlockable> collection)
	{
		_currentSlot = 0;

		//Random slot
		AddToView(MonoSingleton<CollectionManager>.Instance.RandomUnlockable, _currentSlot);
		this._leftLimit -= slotSize; // increase left limit
		this._currentSlot++;

		//Unlockables slots
		foreach(Unlockable unlockable in collection)
		{
			AddToView(unlockable, _currentSlot);
			this._leftLimit -= slotSize; // increase left limit
			this._currentSlot++;
		}
		// With n slots the parent scrolls from 0 to -(n-1)*slotSize, e.g. 5 slots and size 10
		// allow -40 to 0.
		this._leftLimit += slotSize; // remove the leftmost slot
	}

	public void MoveToCharacter(Unlockable character)
	{
		// when we start the game don't do animations, just go to the right slot
		int slot = SlotWithCharacter(character);
		Vector3 slotPos = SlotPosition(slot);
		Vector3 parentPosition = this.slotsParent.localPosition;

		// The parent sits at minus the slot offset so the chosen slot lines up with the origin.
		parentPosition.x = -slotPos.x;
		this.slotsParent.localPosition = parentPosition;

		// The previously selected slot is not deselected here, so this is only used when the
		// screen first opens.
		SelectSlot(slot);
	}

	private void AddToView(Unlockable unlockable, int slot)
	{
		//Adding the new object
		GameObject newObject = slotsParent.gameObject.AddChild(unlockable.modelPrefab);
		newObject.transform.localScale = (newObject.transform.ScaleRelativeToParentCanvas()/2);
		newObject.transform.localPosition = SlotPosition(slot);
		newObject.transform.Rotate(0, 30, 0); // rotate the character by 30
		this._slots.Add(new CollectionViewObject(unlockable, newObject));
		// Dictionary.Add throws on a duplicate id, so each unlockable, random one included, must
		// have a unique id.
		this._charsToSlotsDic.Add(unlockable.id, slot);
	}

	private void LateUpdate()
	{
		if(this._inMomentum)
		{
			ApplyDampening();
			UpdatePosition();
		}

		//Tween scaling objects
		UpdateTweeningObjects();
	}

	private void ApplyDampening()
	{
		// dampens the motion of the scrolling
		this._velocity = Mathf.Lerp(this._velocity, 0.0f, this.dampening * Time.deltaTime);
		// Velocity is in pixels per frame from the drag delta, so under 3 the motion is stopped
		// outright.
		if(Mathf.Abs(this._velocity) < 3) // stop below 3
		{
			this._velocity = 0;
			this._inMomentum = false;
		}
	}

	private void UpdatePosition()
	{
		Vector3 parentPosition = this.slotsParent.localPosition;
		// Scrolling right moves the parent to negative x, which is why the left limit is negative.
		parentPosition.x = Mathf.Clamp(parentPosition.x + this._velocity, this._leftLimit, this._rightLimit);
		this.slotsParent.localPosition = parentPosition;

		DetermineSelection();
	}

	private void DetermineSelection()
	{
		int selection = SlotBasedOnPosition(this.slotsParent.localPosition.x);
		if(selection != _selectedSlot)
		{
			DeselectSlot(_selectedSlot); // send down the previous slot
			SelectSlot(selection);
		}
	}

	private void DeselectSlot(int oldSlot)
	{
		CollectionViewObject oldCvObj = this._slots[oldSlot];
		//Set the parent back
		oldCvObj.gameObject.transform.parent = slotsParent;
		oldCvObj.gameObject.transform.localRotation = this._originalRotation;  // restore original rotation

		//Tween its scale
		oldCvObj.targetScale = (oldCvObj.gameObject.transform.ScaleRelativeToParentCanvas()/2);
		//Tween its position back
		oldCvObj.targetPosition = SlotPosition(oldSlot);
		AddTweeningObject(oldCvObj);

		//Broadcast event
		if(OnCollectionViewObjectDeselected != null) OnCollectionViewObjectDeselected(oldCvObj);
	}

	private void SelectSlot(int newSlot)
	{
		CollectionViewObject cvObj = this._slots[newSlot];

		MonoSingleton<SoundManager>.Instance.Play(charSelectSound);

		// preserve the original rotation
		this._originalRotation = cvObj.gameObject.transform.localRotation;
		//Set the parent
		cvObj.gameObject.transform.parent = pedestal;

		//Tween its scale
		cvObj.targetScale = (cvObj.gameObject.transform.ScaleRelativeToParentCanvas()*2.5f);
		//Tween its position
		cvObj.targetPosition = Vector3.zero;
		AddTweeningObject(cvObj);

		//Cache it
		this._selectedSlot = newSlot;

		//Broadcast event
		if(OnCollectionViewObjectSelected != null) OnCollectionViewObjectSelected(cvObj);
	}

	private Vector3 SlotPosition(int slot)
	{
		return (Vector3.right * (slot * this.slotSize));
	}

	private int SlotBasedOnPosition(float position)
	{
		// Abs maps negative parent x to positive slot numbers; e.g. x = -27 with size 10 rounds to
		// slot 3.
		int slot = Mathf.Clamp(Mathf.Abs(Mathf.RoundToInt(position/this.slotSize)), 0, this._slots.Count-1);
		return slot;
	}

	private int SlotWithCharacter(Unlockable character)
	{
		int slot = 0;
		// An id that was never added yields slot 0, the random slot.
		this._charsToSlotsDic.TryGetValue(character.id, out slot);
		return slot;
	}

	private void AddTweeningObject(CollectionViewObject cvObj)
	{
		if(!this._tweeningObjects.Contains(cvObj))
		{
			this._tweeningObjects.Add(cvObj);
		}
	}

	private void UpdateTweeningObjects()
	{
		foreach(CollectionViewObject cvObj in this._tweeningObjects)
		{
			bool running = cvObj.UpdateTarget(Time.deltaTime, this.objectScalingSpeed);
			if(!running)
			{
				// Finished tweens are collected and removed afterwards, because removing during a
				// foreach throws.
				this._tweeningObjectsDone.Add(cvObj);
			}
		}

		//Cleanup done tweens
		foreach(CollectionViewObject cvObj in this._tweeningObjectsDone)
		{
			this._tweeningObjects.Remove(cvObj);
		}
		this._tweeningObjectsDone.Clear();
	}

	// INPUT HANDLING
	public void OnPointerDown(PointerEventData eventData)
	{
		// stop any additional movement (example: stop after another scroll while movement isn't over)
		this._velocity = 0; 
		this._inMomentum = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Each drag frame sets velocity to that frame's delta, so momentum after release uses only
		// the last frame's movement.
		this._velocity = eventData.delta.x; // using the amount that we shifted the position on this frame
		UpdatePosition();
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		this._inMomentum = true; // let it continue a bit based on the _velocity remaining
	}
}
