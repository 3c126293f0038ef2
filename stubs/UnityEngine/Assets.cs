// Stand-in for the Unity engine (not Unity itself): camera, screen, input, application and debug,
// and renderers, animation and sound as plain data (no rendering, no audio). Missing art is blank.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject go in Engine.objects)
				{
					if(go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = local.x / (halfHeight * aspect), y = local.y / halfHeight;
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
		}
	}

	public static class Input
	{
		static bool _down, _wasDown;

		public static Vector3 mousePosition;

		/// <summary>The host sets the pointer: pressed or not, and where.</summary>
		public static void SetPointer(bool down, Vector2 position)
		{
			_down = down;
			mousePosition = position;
		}

		/// <summary>
		/// The button argument is ignored, so every button reads the same pointer, while Unity
		/// tracks each mouse button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return _down && !_wasDown; }
		public static bool GetMouseButton(int button) { return _down; }
		public static bool GetMouseButtonUp(int button) { return !_down && _wasDown; }

		internal static void EndFrame()
		{
			_wasDown = _down;
		}
	}

	public static class Application
	{
		public static string persistentDataPath = ".";

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>
		/// Does nothing here; in Unity it pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class QualitySettings
	{
		public static int antiAliasing = 2;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		public bool HasProperty(string property)
		{
			// Only _Color is reported, whatever the shader; in Unity the answer depends on the
			// material's shader.
			return property == "_Color";
		}
	}

	public class Mesh : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool _ownMaterials;

		/// <summary>The first read gives this renderer its own copies.</summary>
		public Material[] materials
		{
			get
			{
				if(!_ownMaterials)
				{
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => m != null ? new Material(m) : null);
					_ownMaterials = true;
				}
				return sharedMaterials;
			}
			set
			{
				sharedMaterials = value;
				_ownMaterials = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Gives the shared mesh itself; Unity's mesh getter makes this filter its own copy on
		/// first read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>What was played, for the host to show.</summary>
		public static List<string> played = new List<string>();

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip.name);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion = true;
		public int lastTrigger;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach(char c in name) hash = hash * 31 + c;
			return hash;
		}

		public void SetTrigger(int id)
		{
			lastTrigger = id;
		}

		public void Stop()
		{
			speed = 0f;
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;

		public float length { get { return clip.length; } }
	}

	/// <summary>
	/// Clips are blank: a state named for a clip is made on first use.
	/// </summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip { name = "Default" };
		public string playing;
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// An unknown name makes a new state here, so Play(name) always succeeds; Unity
				// returns null for a state that doesn't exist.
				if(!_states.TryGetValue(name, out state)) _states[name] = state = new AnimationState { clip = new AnimationClip { name = name } };
				return state;
			}
		}

		public bool Play()
		{
			playing = clip.name;
			return true;
		}

		public bool Play(string name)
		{
			playing = this[name].clip.name;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}
}
