// Stand-in for the Unity engine's player loop. Not Unity: the host (a test or examples/Host) runs
// the game frame by frame with Engine.RunFrame and starts afresh with Engine.Reset. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int frame;
		internal static double now;
		static bool atEndOfFrame;

		/// <summary>What scripts threw, logged as Unity logs it; the frame goes on.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Runs one frame of the given length: Start, Update, coroutines, then the end of
		/// the frame (WaitForEndOfFrame, Destroy).</summary>
		public static void RunFrame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Input.BeginFrame();
			MonoBehaviour[] running = scripts.FindAll(s => s.live).ToArray();
			foreach (MonoBehaviour script in running)
			{
				if (script.live && !script.started)
				{
					script.started = true;
					script.Call("Start");
				}
			}
			// Start and Update are the only per-frame messages here; LateUpdate is never called,
			// unlike Unity, which calls it each frame after Update.
			foreach (MonoBehaviour script in running)
			{
				if (script.live && script.started)
				{
					script.Call("Update");
				}
			}
			ResumeCoroutines();
			atEndOfFrame = true;
			ResumeCoroutines();
			atEndOfFrame = false;
			DestroyQueued();
			Input.EndFrame();
		}

		/// <summary>Destroys every object and clears the engine's state, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
			}
			objects.Clear();
			scripts.Clear();
			destroyQueue.Clear();
			exceptions.Clear();
			frame = 0;
			now = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Input.Clear();
			Screen.SetResolution(1080, 1920, true);
			Application.openedURLs.Clear();
			Application.quitRequested = false;
			AndroidJavaObject.calls.Clear();
			UnityEngine.SceneManagement.SceneManager.loadedScenes.Clear();
			Social.Active = null;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e);
		}

		/// <summary>Gives a script Awake, OnEnable or OnDisable when its state changed.</summary>
		internal static void Sync(MonoBehaviour script)
		{
			if (script.destroyed)
			{
				return;
			}
			bool active = script.gameObject.activeInHierarchy;
			if (active && !script.awoken)
			{
				script.awoken = true;
				script.Call("Awake");
			}
			bool wanted = active && script.enabled;
			if (wanted && !script.live)
			{
				script.live = true;
				script.Call("OnEnable");
			}
			else if (!wanted && script.live)
			{
				script.live = false;
				script.Call("OnDisable");
			}
			if (!active)
			{
				script.StopAllCoroutines();
			}
		}

		internal static void SyncTree(GameObject root)
		{
			foreach (Component c in root.components.ToArray())
			{
				if (c is MonoBehaviour script)
				{
					Sync(script);
				}
			}
			foreach (Transform child in root.transform)
			{
				SyncTree(child.gameObject);
			}
		}

		internal static void Resume(MonoBehaviour owner, Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				coroutine.done = true;
				owner.coroutines.Remove(coroutine);
				return;
			}
			coroutine.waitingFor = coroutine.routine.Current;
			coroutine.frame = frame;
			coroutine.atEndOfFrame = atEndOfFrame;
			if (coroutine.waitingFor is WaitForSeconds wait)
			{
				coroutine.due = now + wait.seconds;
			}
		}

		static void ResumeCoroutines()
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				foreach (Coroutine c in script.coroutines.ToArray())
				{
					if (!c.done && Ready(c))
					{
						Resume(script, c);
					}
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitingFor is WaitForEndOfFrame)
			{
				return atEndOfFrame && !(c.frame == frame && c.atEndOfFrame);
			}
			if (atEndOfFrame || c.frame >= frame)
			{
				return false;
			}
			return !(c.waitingFor is WaitForSeconds) || now >= c.due - 1e-6;
		}

		static void DestroyQueued()
		{
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object obj in queued)
			{
				if (obj is GameObject go)
				{
					go.transform.Detach();
					DestroyTree(go);
				}
				else if (obj is Component c && !(c is Transform))
				{
					c.gameObject.components.Remove(c);
					if (c is MonoBehaviour script)
					{
						script.enabled = false;
						scripts.Remove(script);
					}
					c.destroyed = true;
				}
				else if (!(obj is Component))
				{
					obj.destroyed = true;
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour script)
				{
					// Destroyed scripts get only OnDisable; Unity also sends OnDestroy to scripts
					// that were awoken.
					Sync(script);
					scripts.Remove(script);
				}
				c.destroyed = true;
			}
			objects.Remove(go);
			foreach (Transform child in go.transform)
			{
				DestroyTree(child.gameObject);
			}
		}

		/// <summary>Copies source with its children and components; references between them are
		/// pointed at the copies, as Unity does.</summary>
		internal static GameObject Clone(GameObject source, Vector3 position)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, copies);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position;
			foreach (Object copy in copies.Values)
			{
				if (copy is Component c && !(c is Transform))
				{
					Repoint(c, copies);
				}
			}
			SyncTree(root);
			return root;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name);
			if (!source.activeSelf)
			{
				copy.SetActive(false);
			}
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					copies[c] = copy.Attach(c.CloneFor(copy));
				}
			}
			foreach (Transform child in source.transform)
			{
				copy.transform.Adopt(CloneTree(child.gameObject, copies).transform);
			}
			return copy;
		}

		static void Repoint(Component component, Dictionary<Object, Object> copies)
		{
			for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object copy))
					{
						field.SetValue(component, copy);
					}
				}
			}
		}
	}
}
