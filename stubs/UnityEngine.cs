// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI), which can't be had here: only the members that the menu,
// ModMenuAdditional and the example host call, each doing what its callers expect of the engine. Engine, Input.keyPressed,
// GUI.Begin and GUI.drawn are the host's side of it.
using System.Collections.Generic;

namespace UnityEngine
{
	// What the engine does around a frame, called by the host.
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();

		public static void NewScene()
		{
			Engine.scene.Clear();
			Engine.destroyed.Clear();
			Time.timeScale = 1f;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Screen.SetResolution(1024, 768, false);
			GUI.FocusControl(null);
			return;
		}

		// Destroy takes effect here, at the end of the frame.
		public static void EndOfFrame()
		{
			foreach (Object obj in Engine.destroyed) if (obj is GameObject gameObject) { gameObject.transform.SetParent(null); Engine.Remove(gameObject); }
			Engine.destroyed.Clear();
			return;
		}

		private static void Remove(GameObject gameObject)
		{
			Engine.scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children) Engine.Remove(child.gameObject);
			return;
		}
	}

	public class Object
	{
		public string name;

		// Copies a GameObject with its children and their components.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Unlike Unity, only a GameObject can be copied here: any other Object gives null from
			// the cast and then throws. The rotation argument is ignored.
			GameObject copy = (original as GameObject).Copy();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			return copy as T;
		}

		/// <summary>
		/// Unlike Unity, where destroying a component removes just that component, only GameObjects
		/// are taken out of the scene here; any other object put on this list is dropped at the end
		/// of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add(obj);
			return;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Engine.scene) if (includeInactive || gameObject.activeInHierarchy)
				{
					if (gameObject is T t) found.Add(t);
					foreach (Component component in gameObject.components) if (component is T c) found.Add(c);
				}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Engine.scene.Add(this);
			return;
		}

		public bool activeSelf => this.active;
		public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			this.active = value;
			return;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in this.components) if (component is T t) return t;
			return null;
		}

		// Depth first; without includeInactive, objects inactive in the hierarchy are passed over.
		public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component
		{
			if (!includeInactive && !this.activeInHierarchy) return null;
			T found = this.GetComponent<T>();
			foreach (Transform child in this.transform.children) if (found == null) found = child.gameObject.GetComponentInChildren<T>(includeInactive);
			return found;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object has gives an empty array here, unlike Unity, which throws for a
			// tag not defined in the project.
			return Engine.scene.FindAll(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy).ToArray();
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(this.name) { tag = this.tag, active = this.active };
			copy.transform.localPosition = this.transform.localPosition;
			copy.transform.localScale = this.transform.localScale;
			copy.transform.right = this.transform.right;
			foreach (Component component in this.components) if (!(component is Transform))
				{
					Component clone = component.Copy();
					clone.gameObject = copy;
					copy.components.Add(clone);
				}
			foreach (Transform child in this.transform.children)
			{
				Transform childCopy = child.gameObject.Copy().transform;
				childCopy.SetParent(copy.transform);
				childCopy.localPosition = child.localPosition;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
		public new string name { get => this.gameObject.name; set => this.gameObject.name = value; }

		public T GetComponent<T>() where T : Component
		{
			return this.gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			return (Component)this.MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	// Position and scale only; of the rotation just the right axis is kept, and a child moves with its parent.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 right = new Vector3(1f, 0f, 0f);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// A child's world position is its parent's plus its local one; unlike Unity, the
			// parent's rotation and scale play no part.
			get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
			set => this.localPosition = this.parent == null ? value : value - this.parent.position;
		}

		public void SetParent(Transform parent)
		{
			Vector3 world = this.position;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			this.position = world;
			return;
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public TextAnchor anchor;
		public float characterSize;
		public int fontSize;
	}

	public enum TextAnchor { MiddleCenter }

	public class Texture2D : Object
	{
		public int width;
		public int height;
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			this.pixels = new Color[width * height];
			return;
		}

		public void SetPixels(Color[] colors)
		{
			colors.CopyTo(this.pixels, 0);
			return;
		}

		// Nothing to upload: there is no graphics device.
		public void Apply()
		{
			return;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
			return;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			return;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() => "(" + this.x + ", " + this.y + ", " + this.z + ")";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	// Translation and scale only: the menu's matrix has no rotation.
	public struct Matrix4x4
	{
		private Vector3 translation;
		private Vector3 scale;

		public static Matrix4x4 identity => Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			// The rotation q is ignored, unlike Unity's TRS.
			return new Matrix4x4 { translation = pos, scale = s };
		}

		public Vector3 MultiplyPoint(Vector3 point)
		{
			return new Vector3(this.translation.x + this.scale.x * point.x, this.translation.y + this.scale.y * point.y, this.translation.z + this.scale.z * point.z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			return;
		}

		public Vector2 center => new Vector2(this.x + this.width / 2f, this.y + this.height / 2f);

		public bool Contains(Vector2 point)
		{
			return point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
			return;
		}

		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
			return;
		}
	}

	public enum KeyCode { None, Backspace, Tab }

	public static class Input
	{
		// The key the host presses in the frame it runs.
		public static KeyCode keyPressed;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == Input.keyPressed;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		// There is no window, so fullscreen changes nothing.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			return;
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public bool Warp(Vector3 newPosition)
		{
			// Always moves the agent and returns true, unlike Unity, where Warp returns false when
			// no NavMesh is near the point.
			this.transform.position = newPosition;
			return true;
		}
	}
}
