// Stand-in for the Unity engine (not Unity itself): GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _asset;

		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.ResetRaw(this);
			_components.Add(transform);
			Engine.objects.Add(this);
			foreach(Type type in components)
			{
				if(type != typeof(RectTransform)) AddComponent(type);
			}
		}

		public bool activeSelf { get { return _activeSelf; } }

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					if(!t.gameObject._activeSelf || t.gameObject._asset) return false;
				}
				return !_destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if(value == _activeSelf) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if(was != activeInHierarchy) Engine.ChangeActive(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach(RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
			{
				Type needed = required.type == typeof(Collider) ? typeof(BoxCollider) : required.type == typeof(Renderer) ? typeof(MeshRenderer) : required.type;
				if(GetComponent(required.type) == null) AddComponent(needed);
			}
			if(type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var component = (Component)Activator.CreateInstance(type, true);
			component.ResetRaw(this);
			_components.Add(component);
			if(activeInHierarchy) Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in _components)
			{
				if(!c._destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(transform, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found, bool includeInactive)
		{
			if(!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach(Component c in t.gameObject._components)
			{
				if(!c._destroyed && c is T) found.Add((T)(object)c);
			}
			foreach(Transform child in t._children.ToArray()) Collect(child, found, includeInactive);
		}

		/// <summary>
		/// Inactive ancestors are searched too, while Unity's call without includeInactive skips
		/// inactive objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for(Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if(found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// The options argument is ignored, so RequireReceiver never logs an error when no script
		/// has the method, unlike Unity.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			foreach(Component c in _components.ToArray())
			{
				if(c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName, value);
			}
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			if(!activeInHierarchy) return;
			SendMessage(methodName, value, options);
			foreach(Transform child in transform._children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal virtual void ResetRaw(GameObject owner)
		{
			gameObject = owner;
			_destroyed = false;
		}

		internal Component CloneRaw()
		{
			return (Component)MemberwiseClone();
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awoken;
		internal bool _started;

		internal override void ResetRaw(GameObject owner)
		{
			base.ResetRaw(owner);
			_awoken = false;
			_started = false;
		}

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if(value == _enabled) return;
				_enabled = value;
				if(_awoken && gameObject.activeInHierarchy && this is MonoBehaviour) Engine.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}
}
