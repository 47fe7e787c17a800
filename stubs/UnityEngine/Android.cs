// Stand-in for the Unity engine: the Android Java bridge, with no Java VM behind it;
// Settings.Secure.getString(..., "android_id") answers this machine's id (SystemInfo.deviceUniqueIdentifier).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		/// <summary>
		/// No Java runs here, unlike Unity: calls give default values, or a new empty
		/// AndroidJavaObject.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (methodName == "getString" && args.Length == 2 && "android_id".Equals(args[1]))
				return (ReturnType)(object)SystemInfo.deviceUniqueIdentifier;
			return Result<ReturnType>();
		}
		public void Dispose() { }

		static T Result<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	}
}
