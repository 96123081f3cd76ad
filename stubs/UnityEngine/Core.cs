// Stand-in for UnityEngine's object model (Object, Component, Behaviour, MonoBehaviour, GameObject,
// Transform): objects, components, the hierarchy, messages and coroutines. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>An active copy of a game object, its components' field values and its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);

		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		/// <summary>The active game objects, or the components of type T on them.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T t) found.Add(t);
				foreach (Component c in go.components) if (c is T tc) found.Add(tc);
			}
			return found.ToArray();
		}

		public override string ToString() => name;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>Switching it off calls OnDisable at once; switching it on calls OnEnable on the next frame.</summary>
		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; if (!value && this is MonoBehaviour b) Engine.Disabled(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;

		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

		public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName, null, false), methodName);

		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, kept;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !value) Engine.Deactivated(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>The components of type T on this object and its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform)
				if (child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public static GameObject Find(string name) => Engine.objects.Find(go => go.name == name && go.activeInHierarchy);

		public static GameObject FindWithTag(string tag) => Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>Calls the method of that name, of any access, on each behaviour of this active object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour b && Engine.Find(b.GetType(), methodName) != null) { Engine.Call(b, methodName, value, true); received = true; }
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
		}
	}

	/// <summary>Position and rotation, kept relative to the parent; a rotation set on it is normalized.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		Quaternion localRot = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : (parentTransform.rotation * localRot).Normalized();
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public int childCount => children.Count;

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		/// <summary>Turns about a local axis by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) => localRotation = localRot * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		public Vector3 InverseTransformPoint(Vector3 position) => Quaternion.Inverse(rotation) * (position - this.position);
	}
}
