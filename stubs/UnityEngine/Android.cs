// Stand-in for UnityEngine's AndroidJavaObject/AndroidJavaClass (engine replacement; Unity is not
// available here). A plain local stand-in: there is no Java; calls are only logged.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string name;

        AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className;
            Debug.Log("Android: new " + GetType().Name + "(" + className + ")");
        }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(Log(methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Result<T>(Log(fieldName, null)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Log(methodName, args)); }

        public override string ToString() { return name; }

        string Log(string member, object[] args)
        {
            string call = name + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")");
            Debug.Log("Android: " + call);
            return call;
        }

        // default(T), or a placeholder object so chained calls go on.
        static T Result<T>(string call)
        {
            if (typeof(T) != typeof(AndroidJavaObject)) return default(T);
            return (T)(object)new AndroidJavaObject { name = call };
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
