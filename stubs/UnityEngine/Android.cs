// Stand-in for the Unity engine's Android bridge. There is no Android here: a call prints what it
// would have called on which Java class, and returns the default.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args) => Debug.Log("Android: " + className + "." + method + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public void CallStatic(string method, params object[] args) => Call(method, args);

        public T GetStatic<T>(string field)
        {
            Debug.Log("Android: " + className + "." + field);
            return default;
        }
    }
}
