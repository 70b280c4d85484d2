// Stand-in for Unity's Android Java bridge (AndroidJavaObject/Class/Proxy/Runnable): there is no Java here, so calls do nothing and return defaults.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public partial class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public partial class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}

// Unity's UnityEngine.Assertions namespace: the code only imports it.
namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker { }
}
