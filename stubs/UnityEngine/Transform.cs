// Stand-in for the Unity engine (not Unity itself): the transform hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition = Vector3.zero;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			SetParentRaw(newParent);
			if(worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 parentScale = _parent != null ? _parent.lossyScale : Vector3.one;
				_localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
		}

		internal void SetParentRaw(Transform newParent)
		{
			if(_parent != null) _parent._children.Remove(this);
			_parent = newParent;
			if(_parent != null) _parent._children.Add(this);
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			if(relativeTo == Space.Self) _localRotation = _localRotation * turn;
			else rotation = turn * rotation;
		}

		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Rotate(new Vector3(x, y, z), relativeTo);
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public Transform Find(string childName)
		{
			// Only direct children are searched, by exact name; Unity's Find also takes a path
			// such as "Arm/Hand" and walks down through the children.
			return _children.Find(c => c.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}
}
