// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject, Transform and coroutines. Not Unity: scripts get Awake, OnEnable, OnDisable, Start
// and Update as Unity calls them, driven by Engine.RunFrame (Engine.cs). See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		/// <summary>Copies a GameObject with its children and components, named "&lt;name&gt;(Clone)",
		/// as a root object at position.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation is ignored here, unlike Unity, where the copy takes it.
			return (T)(Object)Engine.Clone(original as GameObject, position);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where the object is kept across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

		internal virtual Component CloneFor(GameObject newOwner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.owner = newOwner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public virtual bool enabled { get => isEnabled; set => isEnabled = value; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal object waitingFor;
		internal int frame;
		internal bool atEndOfFrame;
		internal double due;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public override bool enabled
		{
			get => base.enabled;
			set { base.enabled = value; Engine.Sync(this); }
		}

		/// <summary>Runs the body up to its first yield at once; the rest follows frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because " + name + " is inactive");
				coroutine.done = true;
				return coroutine;
			}
			coroutines.Add(coroutine);
			Engine.Resume(this, coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines)
			{
				c.done = true;
			}
			coroutines.Clear();
		}

		internal override Component CloneFor(GameObject newOwner)
		{
			var copy = (MonoBehaviour)base.CloneFor(newOwner);
			copy.awoken = copy.live = copy.started = false;
			copy.coroutines = new List<Coroutine>();
			return copy;
		}

		/// <summary>Calls a script's own method by name, public or not, as Unity's messages do.</summary>
		internal bool Call(string methodName, object[] args = null)
		{
			MethodInfo method = Find(GetType(), methodName, args == null ? 0 : args.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Engine.Report(e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string methodName, int arity)
		{
			if (methods.TryGetValue((type, methodName + "/" + arity), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == arity)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, methodName + "/" + arity)] = found;
			return found;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;

		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { owner = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => selfActive;

		public bool activeInHierarchy =>
			selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (selfActive != value)
			{
				selfActive = value;
				Engine.SyncTree(this);
			}
		}

		/// <summary>A script added to an active object gets Awake and OnEnable at once.</summary>
		public T AddComponent<T>() where T : Component
		{
			var component = (T)Attach((Component)Activator.CreateInstance(typeof(T)));
			if (component is TextMesh && GetComponent<Renderer>() == null)
			{
				Attach(new MeshRenderer());
			}
			if (component is MonoBehaviour script)
			{
				Engine.Sync(script);
			}
			return component;
		}

		internal Component Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			if (component is MonoBehaviour script)
			{
				Engine.scripts.Add(script);
			}
			return component;
		}

		/// <summary>The first component assignable to T.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default;
		}

		/// <summary>Looks at active objects only.</summary>
		public static GameObject Find(string name) =>
			Engine.objects.Find(o => o.activeInHierarchy && o.name == name);

		/// <summary>Calls methodName(value) on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour script)
				{
					received |= script.Call(methodName, new[] { value });
				}
			}
			if (!received)
			{
				Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			// The world position ignores rotation, which this Transform lacks, unlike Unity. It is
			// the parent's position plus the parent's lossy scale times localPosition: for
			// example, a parent at (1,0,0) with scale 2 and local (1,1,0) gives (3,2,0).
			get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value - parentTransform.position, scale = parentTransform.lossyScale;
				localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		static float Divide(float a, float b) => b == 0f ? 0f : a / b;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				Detach();
				value?.Adopt(this);
				position = world;
				Engine.SyncTree(gameObject);
			}
		}

		internal void Adopt(Transform child)
		{
			child.parentTransform = this;
			children.Add(child);
		}

		internal void Detach()
		{
			parentTransform?.children.Remove(this);
			parentTransform = null;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
