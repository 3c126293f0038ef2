// Stand-in for the Unity engine (not Unity itself): objects, components and the scene that holds them,
// plain enough to run the game's scripts outside the editor.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			if(!aliveA || !aliveB) return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && _destroyed);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Only the name is returned; Unity's ToString adds the type after it, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Takes effect at the end of the frame; a GameObject goes with its children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if(Alive(obj) && !Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)Instantiate((Object)original, false);
			Transform t = copy is GameObject ? ((GameObject)(Object)copy).transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			Engine.Activate(t.gameObject);
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, true);
		}

		static Object Instantiate(Object original, bool activate)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach(var pair in map)
			{
				if(pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			if(activate) Engine.Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy._activeSelf = source._activeSelf;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.transform._localPosition = source.transform._localPosition;
			copy.transform._localRotation = source.transform._localRotation;
			copy.transform._localScale = source.transform._localScale;
			if(parent != null) copy.transform.SetParentRaw(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach(Component c in source._components)
			{
				if(c is Transform) continue;
				Component cc = c.GetType().Assembly == typeof(Object).Assembly ? c.CloneRaw() : (Component)Activator.CreateInstance(c.GetType(), true);
				cc.ResetRaw(copy);
				copy._components.Add(cc);
				map[c] = cc;
			}
			foreach(Transform child in source.transform._children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			bool engine = source.GetType().Assembly == typeof(Object).Assembly;
			for(Type type = source.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach(FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(type == typeof(Behaviour) || type == typeof(MonoBehaviour)) continue;
					if(!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if(f.IsInitOnly) continue;
					// Plain values and references to plain class instances are copied as they are,
					// so the clone shares such an instance with the original, and it shares an
					// int[] array too, since Remap copies only arrays and lists whose elements are
					// engine objects; Unity's Instantiate serializes the object, so a serializable
					// class or array in the clone is a separate copy.
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object found;
			if(value is Object && map.TryGetValue((Object)value, out found)) return found;
			if(value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
			{
				var array = (Array)((Array)value).Clone();
				for(int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if(value is System.Collections.IList && value.GetType().IsGenericType)
			{
				var list = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach(object item in (System.Collections.IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach(GameObject go in Engine.objects)
			{
				if(go._destroyed || !go.activeInHierarchy) continue;
				T found = go.GetComponent<T>();
				if(found != null) return found;
			}
			return null;
		}
	}

	public static class Resources
	{
		/// <summary>Every loaded object of the type, inactive ones and prefabs included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			var found = new List<T>();
			foreach(GameObject go in Engine.objects)
			{
				if(go is T) found.Add((T)(Object)go);
				foreach(Component c in go._components)
				{
					if(c is T && !c._destroyed) found.Add((T)(Object)c);
				}
			}
			return found.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped; Unity's RangeAttribute keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
