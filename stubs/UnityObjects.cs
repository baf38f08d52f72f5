// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour), written from what the game's scripts call. Not the engine: it keeps the scene's
// objects so that the scripts can run; Engine (UnityEngine.cs) runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		public virtual string name { get; set; }
		public HideFlags hideFlags;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Plain reference equality, while Unity's Equals follows the same destroyed-counts-as-null
		/// rule as ==.
		/// </summary>
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies a game object with its children and components; the copy takes the given pose.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied; a component throws InvalidCastException here,
			// whereas Unity copies its game object and returns the copied component.
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.Attach(parent, source.transform.localPosition, source.transform.localRotation);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: fields share the source's lists and still point at the source's
				// objects, where Unity deep-copies serialized fields and remaps references inside
				// the copy.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is Behaviour b)
					b.started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in source.transform)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		// Marks the object for removal at the end of the frame.
		public static void Destroy(Object o) { Engine.doomed.Add(o); }

		public static void DestroyImmediate(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
			else if (o is GameObject g)
			{
				Engine.objects.Remove(g);
				foreach (Component k in g.components.ToList())
					k.destroyed = true;
				foreach (Transform child in g.transform)
					DestroyImmediate(child.gameObject);
				g.transform.parent?.children.Remove(g.transform);
			}
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable reaches the behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is sent and RequireComponent is ignored, unlike Unity.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Includes inactive children, which Unity's overload without arguments skips.
			return components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Finds an active object by name, or by a "Root/child/child" path from a root object.
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject g in Engine.objects.Where(g => g.name == parts[0] && g.activeInHierarchy && (parts.Length == 1 || g.transform.parent == null)))
			{
				Transform t = g.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.children.FirstOrDefault(c => c.name == parts[i]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		// Calls the named method on every script of this object that has it.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToList())
				Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	// A child moves and turns with its parent; there is no scale.
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal void Attach(Transform parent, Vector3 position, Quaternion rotation)
		{
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			localPosition = position;
			localRotation = rotation;
		}

		// Keeps the world pose, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value, p, r);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target - position, worldUp); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				// Sent even on an inactive game object, where Unity sends neither.
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Send(this, methodName)); }

		// Runs the routine up to its first yield now, and the rest from the frame loop.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
