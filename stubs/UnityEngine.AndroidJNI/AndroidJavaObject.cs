// Stand-in for Unity's bridge to Android's Java: there is no Java VM here, so reaching a Java class fails, as it does off Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NoJava(className);
        }

        public void Call(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public T Get<T>(string fieldName)
        {
            throw NoJava(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NoJava(fieldName);
        }

        private static Exception NoJava(string name)
        {
            return new PlatformNotSupportedException("No Java VM for " + name);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
