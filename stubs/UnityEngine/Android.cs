// Stand-in for the Unity engine's Android bridge and the phone behind it. It answers only the Java
// calls the scripts make: the display metrics from the Screen settings, and the configuration's
// navigationHidden (the keyboard slide: 0 or 2 is not slid out).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static int navigationHidden;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { }

        public T Get<T>(string fieldName) => (T)(fieldName == "navigationHidden" ? navigationHidden : fields[fieldName]);

        public void Call(string methodName, params object[] args) => Call<AndroidJavaObject>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            var answer = new AndroidJavaObject(methodName);
            if (methodName == "getMetrics")
            {
                var metrics = ((AndroidJavaObject)args[0]).fields;
                metrics["widthPixels"] = Screen.width;
                metrics["heightPixels"] = Screen.height;
                metrics["xdpi"] = metrics["ydpi"] = Screen.dpi;
            }
            return (T)(object)answer;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }
}
