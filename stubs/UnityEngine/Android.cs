// Stand-in for Unity's Android Java bridge, not Unity itself. There is no Java here, so it also
// stands in for Android and for the ad SDK's Java side: every call across it is printed and kept
// in Calls; a call that returns an object gives a new AndroidJavaObject standing for the result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call made across the bridge: class, method, arguments.</summary>
        public static readonly List<(string className, string method, object[] args)> Calls = new();
        public string className { get; protected set; }

        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", args);
        }

        public void Call(string methodName, params object[] args) => Record(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args);

        /// <summary>A string field gives its own name; an object field, an object standing for it.</summary>
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)fieldName : Result<T>(fieldName, null);

        T Result<T>(string member, object[] args)
        {
            Record(member, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { className = className + "." + member } : default;
        }

        void Record(string member, object[] args)
        {
            Calls.Add((className, member, args));
            Console.WriteLine($"Java {className}.{member}" + (args == null ? "" : $"({string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a))})"));
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => this.className = className;
    }

    /// <summary>A C# object that Java calls through an interface; Invoke calls the C# method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) => this.javaInterface = javaInterface;

        public virtual object Invoke(string methodName, object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);

        public override string ToString() => javaInterface;
    }
}
