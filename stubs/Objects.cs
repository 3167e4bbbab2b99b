// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Objects live in the frame loop's world (FrameLoop.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj) { FrameLoop.DestroyLater(obj, 0); }

		public static void Destroy(Object obj, float t) { FrameLoop.DestroyLater(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			FrameLoop.kept.Add(go.transform.root.gameObject);
		}

		/// <summary>Copies a GameObject with its children and components, named "(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Passing a component here throws InvalidCastException, whereas Unity's Instantiate
			// clones that component's GameObject and returns the clone's matching component.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			FrameLoop.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		public Component[] GetComponentsInChildren(Type type)
		{
			return transform.SelfAndDescendants().SelectMany(t => t.gameObject.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>By name, or by path: "A/B" is B under A; a leading "/" asks that A be a root.</summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in FrameLoop.objects)
			{
				if (go.destroyed || go.name != parts[0] || (rooted && go.transform.parent != null)) continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.children.FirstOrDefault(c => c.name == parts[i] && !c.destroyed);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries just gives an empty array here; Unity throws for a tag
			// that is not defined in its tag manager.
			return FrameLoop.objects.Where(go => go.tag == tag && !go.destroyed).ToArray();
		}

		/// <summary>A new object with a copy of each component, and copies of the children.</summary>
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag };
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		/// <summary>A new component of the same type on the copy, its public fields copied.</summary>
		internal virtual Component CopyTo(GameObject owner)
		{
			Component c = (Component)Activator.CreateInstance(GetType());
			c.gameObject = owner;
			// Only public instance fields are copied, and references are copied as they stand, so
			// a clone still points at the original's objects; Unity also copies serialized private
			// fields and remaps references inside the cloned hierarchy onto the clone.
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				f.SetValue(c, f.GetValue(this));
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine_Auto(IEnumerator routine) { FrameLoop.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Only world position and rotation are kept; localScale stays as it was, while
				// Unity also adjusts it to keep the world scale.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return parentT == null ? this : parentT.root; } }

		public Vector3 position
		{
			// Parent scale plays no part here; Unity scales localPosition by the parent's lossy
			// scale before rotating, so the results differ under any scaled parent.
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>Turns about its own axes.</summary>
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction.magnitude > 1e-6f) rotation = Quaternion.LookRotation(direction);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in children)
				foreach (Transform t in child.SelfAndDescendants()) yield return t;
		}

		internal override Component CopyTo(GameObject owner) { return owner.transform; }
	}
}
