// Stand-in for the parts of the Unity engine (UnityEngine) that the scripts and the example use:
// objects, GameObjects with their components, messages sent to them, and the debug log.
// No engine runs here; the example plays the player that would drive these.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine names.
	/// </summary>
	public class Object
	{
		/// <summary>
		/// The object's name.
		/// </summary>
		public string name { get; set; }
	}

	/// <summary>
	/// An object in the scene that holds components.
	/// </summary>
	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Adds a new component and runs its Awake, as the engine does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			InvokeMethod(component, "Awake", null, false);
			return component;
		}

		/// <summary>
		/// Calls the method of that name on every component of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			Send(methodName, null, false);
		}

		/// <summary>
		/// Calls the method of that name on every component of this object, with the value where the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true);
		}

		private void Send(string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= InvokeMethod(component, methodName, value, hasValue);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		private static bool InvokeMethod(Component component, string methodName, object value, bool hasValue)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (MethodInfo method in component.GetType().GetMethods(flags))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || parameters.Length > 1 || (parameters.Length == 1 && !hasValue))
				{
					continue;
				}
				method.Invoke(component, parameters.Length == 1 ? new object[] { value } : null);
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		/// <summary>
		/// The GameObject this component is attached to.
		/// </summary>
		public GameObject gameObject { get; internal set; }
	}

	/// <summary>
	/// Base of the scripts' components.
	/// </summary>
	public class MonoBehaviour : Component
	{
	}

	/// <summary>
	/// The engine's log, printed on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void Log(object message, Object context)
		{
			Console.WriteLine(message);
		}
	}
}
