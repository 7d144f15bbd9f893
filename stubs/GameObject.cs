// Stand-in for the Unity engine: objects, components, the transform hierarchy and the frame loop,
// written from the scripts' and the host's calls. It draws nothing and simulates no physics.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			FrameLoop.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		/// <summary>
		/// Calls the method of that name, public or not, on every component of this object.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component component in components.ToArray()) {
				System.Exception error = FrameLoop.Call(component, methodName, value);
				if (error != null) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(error);
				}
			}
		}

		public static GameObject Find (string name)
		{
			return FrameLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FrameLoop.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Parents' positions are added up; their rotation and scale are not applied.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator();
		}

		/// <summary>
		/// Turns the forward (z) axis toward the target.
		/// </summary>
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = System.MathF.Atan2(d.x, d.z) * 180 / System.MathF.PI;
			float pitch = -System.MathF.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / System.MathF.PI;
			localRotation = Quaternion.Euler(pitch, yaw, 0);
		}

		/// <summary>
		/// Turns by angle degrees about the axis in local space.
		/// </summary>
		public void Rotate (Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	/// <summary>
	/// The engine's frame loop, which the host runs once a frame.
	/// </summary>
	public static class FrameLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<Component> started = new HashSet<Component>();

		/// <summary>
		/// Start once before a component's first Update, then Update, for enabled behaviours on
		/// active objects; then a requested scene replaces the current one. A script's exception
		/// does not stop the others: the first is thrown once the frame is over.
		/// </summary>
		public static void Run ()
		{
			System.Exception error = null;
			List<Behaviour> running = new List<Behaviour>();
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component component in o.components) {
					if (component is Behaviour behaviour && behaviour.enabled && o.activeInHierarchy) {
						running.Add(behaviour);
					}
				}
			}
			foreach (Behaviour behaviour in running) {
				if (started.Add(behaviour)) {
					error = Call(behaviour, "Start", null) ?? error;
				}
			}
			foreach (Behaviour behaviour in running) {
				error = Call(behaviour, "Update", null) ?? error;
			}
			SceneManagement.SceneManager.LoadRequested();
			if (error != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(error);
			}
		}

		public static void Clear ()
		{
			objects.Clear();
			started.Clear();
		}

		/// <summary>
		/// Calls the named method if the component has one, and returns what it threw.
		/// </summary>
		internal static System.Exception Call (Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
				return null;
			} catch (TargetInvocationException e) {
				return e.InnerException;
			}
		}
	}
}
