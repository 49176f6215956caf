// Stand-in of the Unity engine: the bridge to the Android Java VM. There is no VM on this platform
// (Application.platform is not Android): a call to the platform SDK's class reaches its stand-in
// and to its sharing class (Platform/PlatformSdk.cs), the activity (UnityPlayer.currentActivity) answers the device's location
// (getJingwei: the setting ENGINE_LOCATION, "x#y", none where it is not set) and reaches its camera and date
// picker (Platform/DeviceActivity.cs), every other call reaches
// nothing and answers the default value.
using System;

#pragma warning disable CS8981 // jvalue is Unity's name

namespace UnityEngine
{
    public struct jvalue
    {
        public bool z;
        public sbyte b;
        public char c;
        public short s;
        public int i;
        public long j;
        public float f;
        public double d;
        public IntPtr l;
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        const string Activity = "currentActivity";

        object Invoke(string methodName, object[] args)
        {
            if (m_ClassName == Activity && methodName == "getJingwei")
            {
                return Environment.GetEnvironmentVariable("ENGINE_LOCATION") ?? string.Empty;
            }
            if (m_ClassName == Activity)
            {
                return DeviceActivity.Call(methodName, args);
            }
            return m_ClassName == PlatformSdk.ClassName || m_ClassName == PlatformSdk.ShareClassName ? PlatformSdk.Call(methodName, args) : null;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object ret = Invoke(methodName, args);
            return ret is ReturnType ? (ReturnType)ret : default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object ret = Invoke(methodName, args);
            return ret is ReturnType ? (ReturnType)ret : default(ReturnType);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == Activity && typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject(Activity);
            }
            return default(FieldType);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return IntPtr.Zero;
        }

        public static IntPtr NewGlobalRef(IntPtr obj)
        {
            return IntPtr.Zero;
        }

        public static void DeleteLocalRef(IntPtr obj)
        {
        }

        public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static IntPtr NewStringUTF(string bytes)
        {
            return IntPtr.Zero;
        }

        public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args)
        {
        }
    }
}
