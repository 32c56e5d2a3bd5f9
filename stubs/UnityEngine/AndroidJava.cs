// Stand-in for Unity's bridge to Android Java. Every call is recorded in a log; a call that returns
// a value gets what the Java-side stand-in registered for that class and method, else the default.
// Messages the Java side sends back arrive on the next frame, as on a device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<JavaCall> calls = new List<JavaCall>();
        static readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();

        public string className { get; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("<init>", args);
        }

        /// <summary>What the Java side does when the class's method is called.</summary>
        public static void Answer(string className, string method, Func<object[], object> answer) { answers[className + "#" + method] = answer; }

        /// <summary>The Java side's way back: UnitySendMessage, delivered at the start of the next frame.</summary>
        public static void UnitySendMessage(string objectName, string method, string message)
        {
            lock (messages) messages.Add(new[] { objectName, method, message });
        }

        internal static readonly List<string[]> messages = new List<string[]>();

        /// <summary>Finds each object a message was sent to by name and sends it the message.</summary>
        internal static void DeliverMessages()
        {
            List<string[]> due;
            lock (messages) { due = messages.ToList(); messages.Clear(); }
            foreach (string[] m in due)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go == null) Debug.LogWarning("UnitySendMessage: no object " + m[0]);
                else go.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
            }
        }

        public static IEnumerable<JavaCall> CallsTo(string className) { return calls.Where(c => c.className == className); }

        protected object Record(string method, object[] args)
        {
            lock (calls) calls.Add(new JavaCall { className = className, method = method, args = args ?? new object[0] });
            return answers.TryGetValue(className + "#" + method, out var answer) ? answer(args) : null;
        }

        static T As<T>(object value)
        {
            return value is T t ? t : default(T);
        }

        public void Call(string method, params object[] args) { Record(method, args); }
        public void CallStatic(string method, params object[] args) { Record(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return As<T>(Record(method, args)); }
        public T GetStatic<T>(string field) { return As<T>(Record(field, null)); }

        public void Dispose() { }
    }

    /// <summary>One recorded call: the Java class, the method or field, the arguments.</summary>
    public sealed class JavaCall { public string className, method; public object[] args; }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
