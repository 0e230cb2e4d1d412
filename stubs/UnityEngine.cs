// Stand-in for the Unity engine: only the members the scripts call, behaving as Unity does, and FrameLoop, which plays Unity's part of running frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static List<Action> scenes = new List<Action>();

		public static bool mouseDown, mouseHeld, mouseUp;

		public static Vector3 mousePosition;

		public static KeyCode? key;

		public static void Step(float deltaTime)
		{
			Time.time += deltaTime;

			MonoBehaviour[] behaviours = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();

			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;

				GameObject.Call(behaviour, "Start");
			}

			foreach (MonoBehaviour behaviour in behaviours)
			{
				GameObject.Call(behaviour, "Update");

				behaviour.Resume();
			}

			mouseDown = mouseUp = false;

			key = null;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();

			// The cast means only GameObject originals work here, while Unity also clones a
			// component together with its object.
			GameObject copy = Copy((GameObject)original, null, copies);

			copy.name += "(Clone)";

			// Every instance field is copied, private and unserialized ones too, with references
			// into the copied tree redirected to their copies; Unity copies only serialized
			// fields.
			foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(pair.Key);

						field.SetValue(pair.Value, value != null && copies.ContainsKey(value) ? copies[value] : value);
					}
				}
			}

			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);

			copy.transform.position = position;

			copy.transform.rotation = rotation;

			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(original.name);

			copy.SetActive(original.activeSelf);

			copy.layer = original.layer;

			copy.tag = original.tag;

			copy.transform.parent = parent;

			copy.transform.localPosition = original.transform.localPosition;

			copy.transform.localRotation = original.transform.localRotation;

			copy.transform.localScale = original.transform.localScale;

			copies[original] = copy;

			copies[original.transform] = copy.transform;

			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				// Components are created without Awake, unlike Unity, which calls Awake on an
				// instantiated active object.
				Component added = (Component)Activator.CreateInstance(component.GetType());

				added.gameObject = copy;

				copy.components.Add(added);

				copies[component] = added;
			}

			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, copies);
			}

			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here, while Unity destroys at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);

				return;
			}

			GameObject go = (GameObject)obj;

			go.transform.parent = null;

			FrameLoop.objects.Remove(go);

			foreach (Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public int layer;

		public string tag = "Untagged";

		internal bool kept;

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;

			transform = AddComponent<Transform>();

			FrameLoop.objects.Add(this);
		}

		/// <summary>
		/// Awake runs at once even on an inactive object, unlike Unity, which waits until the
		/// object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();

			component.gameObject = this;

			components.Add(component);

			Call(component, "Awake");

			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// No OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// A message that no component handles is ignored here, while Unity reports an error by
		/// default.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				Call(component, methodName);
			}
		}

		internal static void Call(object target, string methodName)
		{
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			routines.Remove(routine);

			if (routine.MoveNext())
			{
				routines.Add(routine);
			}
		}

		internal void Resume()
		{
			foreach (IEnumerator routine in routines.ToArray())
			{
				if (!(routine.Current is WaitForSeconds wait) || wait.until <= Time.time)
				{
					StartCoroutine(routine);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;

		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;

				Quaternion worldRotation = rotation;

				parentTransform?.children.Remove(this);

				parentTransform = value;

				value?.children.Add(this);

				position = worldPosition;

				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity's position.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;

			rotation = Quaternion.Euler(new Vector3(-Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0));
		}

		internal static float Degrees(double radians)
		{
			return (float)(radians * 180 / Math.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;

			this.y = y;

			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;

			this.y = y;

			this.z = z;

			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;

			float s = (float)Math.Sin(half);

			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, new Vector3(1, 0, 0)) * AngleAxis(euler.z, new Vector3(0, 0, 1));
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);

			return new Vector3(r.x, r.y, r.z);
		}

		public Vector3 eulerAngles => new Vector3(Angle(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))), Angle(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Angle(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Angle(double radians)
		{
			return (Transform.Degrees(radians) % 360 + 360) % 360;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;

			this.g = g;

			this.b = b;

			this.a = a;
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public class Material : Object
	{
		public Color color;

		public Material()
		{
		}

		public Material(Material source)
		{
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		Material shared;

		bool own;

		public Material sharedMaterial => shared;

		public Material material
		{
			get
			{
				if (!own)
				{
					shared = new Material(shared);

					own = true;
				}

				return shared;
			}
			set
			{
				shared = value;

				own = false;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		public float fieldOfView = 60;

		/// <summary>
		/// Any object tagged MainCamera counts here, even an inactive one, while Unity takes only
		/// an enabled camera.
		/// </summary>
		public static Camera main => FrameLoop.objects.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault();
	}

	public class ParticleSystem : Component
	{
		public float startLifetime;
	}

	public enum KeyCode
	{
		C
	}

	public static class Input
	{
		public static Vector3 mousePosition => FrameLoop.mousePosition;

		public static bool GetMouseButtonDown(int button) => button == 0 && FrameLoop.mouseDown;

		public static bool GetMouseButton(int button) => button == 0 && FrameLoop.mouseHeld;

		public static bool GetMouseButtonUp(int button) => button == 0 && FrameLoop.mouseUp;

		public static bool GetKeyDown(KeyCode key) => FrameLoop.key == key;
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index)
		{
			// Loading happens at once here, and children of a kept object are dropped unless they
			// are kept themselves; Unity loads after the current frame and keeps a
			// DontDestroyOnLoad object's whole hierarchy.
			FrameLoop.objects.RemoveAll(go => !go.kept);

			loadedLevel = index;

			FrameLoop.scenes[index]();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class InputField : Component
	{
		public string text = "";
	}
}
