// Stands in for the Unity engine: its objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// As in Unity, an object tests true when it exists.
		public static implicit operator bool (Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		// A new object joins the open scene.
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			// Deactivating stops the coroutines of the scripts that no longer run.
			if (!value)
				Engine.routines.RemoveAll (r => r.stopsWhenInactive && !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		// Finds an active object of the open scene by name.
		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method on this object's scripts, converting the value to its parameter type.
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, MonoBehaviour.Methods);
				if (component is MonoBehaviour && method != null)
					method.Invoke (component, new object[] { Convert.ChangeType (value, method.GetParameters () [0].ParameterType) });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;

		// Calls the method after the delay, in scaled time, even while the object is inactive.
		public void Invoke (string methodName, float time)
		{
			Engine.Run (new Routine (this, Later (methodName, time), false));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			if (gameObject.activeInHierarchy)
				Engine.Run (new Routine (this, routine, true));
			else
				Console.WriteLine ("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
		}

		// Stops this script's coroutines, not its Invokes.
		public void StopAllCoroutines ()
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.stopsWhenInactive);
		}

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		internal void Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, Methods, Type.EmptyTypes);
			if (method != null)
				method.Invoke (this, null);
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
	}
}
