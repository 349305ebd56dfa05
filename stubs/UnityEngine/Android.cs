// Stand-in for the phone's share sheet, reached through Unity's AndroidJavaClass / AndroidJavaObject.
// Objects keep the calls made on them; startActivity prints the chooser's title and the intent's
// action, type and extras, then the game loses focus and gets it back, as when the player returns.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly object[] args;
        internal readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public override string ToString() => className == "android.net.Uri" ? (string)args[0] : className;

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (methodName == "startActivity" && args[0] is AndroidJavaObject chooser && chooser.args[0] is AndroidJavaObject intent)
            {
                string Last(string m) => intent.calls.LastOrDefault(c => c.method == m).args?[0]?.ToString();
                var extras = intent.calls.Where(c => c.method == "putExtra").Select(c => $"{c.args[0]}={c.args[1]}");
                Engine.Print($"Share sheet \"{chooser.args[1]}\": action {Last("setAction")}, type {Last("setType")}, extras {string.Join(", ", extras)}");
                Engine.SendToAll("OnApplicationFocus", false);
                Engine.SendToAll("OnApplicationFocus", true);
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return (T)(object)this;
        }

        public T CallStatic<T>(string methodName, params object[] args) =>
            (T)(object)new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : className, args);

        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
