/*
 * Thin wrappers over Unity's JNI bridge that call Java methods and read or write Java fields by
 * class name. Static members go through a temporary AndroidJavaClass, instance members through a
 * temporary AndroidJavaObject built from the class name, and a using block releases either one
 * before the method returns. The overloads that take an existing AndroidJavaObject use it directly
 * and leave its lifetime to the caller; the other logic classes use those overloads to reach the
 * current activity.
 */
using UnityEngine;

public class PAndroidInterface
{
	public static void CallStaticMethod(string className, string methodName, params object[] methodParams)
	{
		AndroidJavaClass jClazzObject = null;
		using (jClazzObject = new AndroidJavaClass(className))
		{
			jClazzObject.CallStatic(methodName, methodParams);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
	}
	
	/// <summary>
	/// T must be a type the bridge can marshal, such as a primitive, string or AndroidJavaObject;
	/// ret starts at default(T) and takes the Java return value once CallStatic returns.
	/// </summary>
	public static T CallStaticMethod<T>(string className, string methodName, params object[] methodParams)
	{
		T ret = default(T);
		AndroidJavaClass jClazzObject = null;
		using (jClazzObject = new AndroidJavaClass(className))
		{
			ret = jClazzObject.CallStatic<T>(methodName, methodParams);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
		
		return ret;
	}
	
	/// <summary>
	/// Constructs a new Java instance of className with its no-argument constructor on every call,
	/// so any state set on that instance is lost when the call returns; use the AndroidJavaObject
	/// overload to keep an instance.
	/// </summary>
	public static void CallMethod(string className, string methodName, params object[] methodParams)
	{
		AndroidJavaObject jClazzObject = null;
		using (jClazzObject = new AndroidJavaObject(className))
		{
			jClazzObject.Call(methodName, methodParams);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
	}
	
	/// <summary>
	/// Does not dispose clazzObject; the caller keeps ownership, as PAutoUpdateLogic does with its
	/// using block.
	/// </summary>
	public static void CallMethod(AndroidJavaObject clazzObject, string methodName, params object[] methodParams)
	{
		clazzObject.Call(methodName, methodParams);
	}
	
	public static T CallMethod<T>(string className, string methodName, params object[] methodParams)
	{
		T ret = default(T);
		AndroidJavaObject jClazzObject = null;
		using (jClazzObject = new AndroidJavaObject(className))
		{
			ret = jClazzObject.Call<T>(methodName, methodParams);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
		return ret;
	}

	public static T CallMethod<T>(AndroidJavaObject clazzObject, string methodName, params object[] methodParams)
	{
		T ret = default(T);
		ret = clazzObject.Call<T>(methodName, methodParams);
		return ret;
	}

	public static T GetStaticField<T>(string className, string fieldName)
	{
		T ret = default(T);
		AndroidJavaClass jClazzObject = null;
		using (jClazzObject = new AndroidJavaClass(className))
		{
			ret = jClazzObject.GetStatic<T>(fieldName);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
		
		return ret;
	}

	public static T GetField<T>(string className, string fieldName)
	{
		T ret = default(T);
		AndroidJavaObject jClazzObject = null;
		using (jClazzObject = new AndroidJavaObject(className))
		{
			ret = jClazzObject.Get<T>(fieldName);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
		
		return ret;
	}

	public static void SetStaticField<T>(string className, string fieldName, T fieldValue)
	{
		AndroidJavaClass jClazzObject = null;
		using (jClazzObject = new AndroidJavaClass(className))
		{
			jClazzObject.SetStatic<T>(fieldName, fieldValue);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
	}
	
	public static void SetField<T>(string className, string fieldName, T fieldValue)
	{
		AndroidJavaObject jClazzObject = null;
		using (jClazzObject = new AndroidJavaObject(className))
		{
			jClazzObject.Set<T>(fieldName, fieldValue);
		}

		jClazzObject.Dispose();
		jClazzObject = null;
	}
}
