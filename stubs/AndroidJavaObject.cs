// Stand-in for Unity's bridge to the Java VM (AndroidJavaObject, AndroidJavaClass, AndroidJavaException).
// No Java VM runs here: a Java class name is looked up as the stand-in class of that full name in this
// assembly ('$' marks a nested class), and its members are reached by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A Java object, or with AndroidJavaClass a Java class, reached by name.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly Type type;
		private readonly object instance;

		/// <summary>
		/// Makes an instance of the Java class with these arguments.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			type = FindClass(className);
			object[] values = Unwrap(args);
			foreach (ConstructorInfo constructor in type.GetConstructors())
			{
				if (Fits(constructor.GetParameters(), values))
				{
					instance = Invoke(() => constructor.Invoke(values));
					return;
				}
			}
			throw new AndroidJavaException("No constructor of " + className + " takes these arguments");
		}

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args)
		{
			CallMethod(methodName, BindingFlags.Instance, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(CallMethod(methodName, BindingFlags.Instance, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallMethod(methodName, BindingFlags.Static, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(CallMethod(methodName, BindingFlags.Static, args));
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return Convert<FieldType>(FindField(fieldName, BindingFlags.Instance).GetValue(instance));
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Convert<FieldType>(FindField(fieldName, BindingFlags.Static).GetValue(null));
		}

		/// <summary>
		/// Unity releases the object's JNI reference here; no Java VM holds one for this stand-in, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		internal static Type FindClass(string className)
		{
			Type found = typeof(AndroidJavaObject).Assembly.GetType(className.Replace('$', '+'));
			if (found == null)
			{
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
			return found;
		}

		private object CallMethod(string methodName, BindingFlags binding, object[] args)
		{
			object[] values = Unwrap(args);
			foreach (MethodInfo method in type.GetMethods(binding | BindingFlags.Public))
			{
				if (method.Name == methodName && Fits(method.GetParameters(), values))
				{
					return Invoke(() => method.Invoke(binding == BindingFlags.Static ? null : instance, values));
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + methodName + " in " + type.FullName + " for these arguments");
		}

		private FieldInfo FindField(string fieldName, BindingFlags binding)
		{
			FieldInfo field = type.GetField(fieldName, binding | BindingFlags.Public);
			if (field == null)
			{
				throw new AndroidJavaException("java.lang.NoSuchFieldError: no field " + fieldName + " in " + type.FullName);
			}
			return field;
		}

		private static object[] Unwrap(object[] args)
		{
			object[] values = new object[args == null ? 0 : args.Length];
			for (int i = 0; i < values.Length; i++)
			{
				AndroidJavaObject wrapped = args[i] as AndroidJavaObject;
				values[i] = wrapped != null ? wrapped.instance : args[i];
			}
			return values;
		}

		private static bool Fits(ParameterInfo[] parameters, object[] values)
		{
			if (parameters.Length != values.Length)
			{
				return false;
			}
			for (int i = 0; i < values.Length; i++)
			{
				Type parameterType = parameters[i].ParameterType;
				if (values[i] == null ? parameterType.IsValueType : !parameterType.IsInstanceOfType(values[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An exception thrown on the Java side comes back as an AndroidJavaException.
		/// </summary>
		private static object Invoke(Func<object> call)
		{
			try
			{
				return call();
			}
			catch (TargetInvocationException exception)
			{
				throw new AndroidJavaException(exception.InnerException.Message, exception.InnerException);
			}
		}

		private static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)(value == null ? null : new AndroidJavaObject(value.GetType(), value));
			}
			return (T)value;
		}
	}

	/// <summary>
	/// A Java class, for its static members.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null)
		{
		}
	}

	/// <summary>
	/// An error on the Java side or in reaching it.
	/// </summary>
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}
}
