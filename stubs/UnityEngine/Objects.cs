// Stand-in for Unity 4's UnityEngine object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the coroutine types. The frame loop that calls the scripts is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Clones a GameObject with its children and components; fields that point into the
		/// original point into the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Host.Clone((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Awake(clone);
			return clone;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>Mends what a memberwise copy shares with the original.</summary>
		internal virtual void Cloned(Dictionary<Object, Object> map) { }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		/// <summary>Adds what the type's RequireComponent attributes ask for first; a script added to a
		/// live object gets its Awake at once.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.go = this;
			components.Add(component);
			if (component is MonoBehaviour script && !Host.loading && Host.objects.Contains(this))
				Host.Awake(script);
			return component;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, SendMessageOptions.RequireReceiver);

		/// <summary>Calls the method on every script of the object; one that returns IEnumerator starts
		/// as a coroutine. With no receiver, an error is logged unless DontRequireReceiver.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (!Host.Message(this, methodName) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (on " + name + ")");
		}

		internal override void Cloned(Dictionary<Object, Object> map) => components = components.ConvertAll(c => (Component)map[c]);
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum Space { World, Self }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public AudioSource audio => go.audio;
		public Rigidbody rigidbody => go.rigidbody;

		public override string name { get => go.name; set => go.name = value; }

		public Component GetComponent(Type type) => go.GetComponent(type);

		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		internal override void Cloned(Dictionary<Object, Object> map) => awoken = started = false;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float since;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>Position, rotation and scale relative to the parent. Translate and Rotate work in the
	/// object's own space, Unity's default.</summary>
	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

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
			get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform is null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (!(parentTransform is null))
				point = parentTransform.InverseTransformPoint(point);
			Vector3 local = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		public void Rotate(Vector3 eulerAngles) => localRotation = (localRotation * Quaternion.Euler(eulerAngles)).normalized;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		/// <summary>Turns the z axis toward the target; no turn when the target stands on this point.</summary>
		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(direction);
		}

		internal override void Cloned(Dictionary<Object, Object> map) => children = children.ConvertAll(c => (Transform)map[c]);
	}
}
