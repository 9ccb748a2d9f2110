// Stand-in for the Unity engine's UnityEngine.AndroidJavaObject: the Java bridge. Calls go to the C# stand-ins of the
// Java classes in stubs/Android, found by Java class name (AndroidStandIns.JavaClasses); a class or a method with no
// stand-in throws AndroidJavaException, as on a device.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity's AndroidJavaObject is IDisposable and holds a Java reference to release; this stub
    /// has no Dispose and holds no Java object.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string m_ClassName;
        readonly Type m_Type;
        readonly object m_Object;   // the stand-in instance; null for an AndroidJavaClass

        /// <summary>new in Java: the stand-in's constructor that takes these arguments.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Type = FindClass(className);
            args = args ?? new object[] { null };
            foreach (ConstructorInfo c in m_Type.GetConstructors())
            {
                object[] converted = Match(c.GetParameters(), args);
                if (converted == null) continue;
                m_Object = Invoke(() => c.Invoke(converted));
                return;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor with " + args.Length + " arguments in class " + className);
        }

        private protected AndroidJavaObject(JavaClassMarker marker, string className)
        {
            m_ClassName = className;
            m_Type = FindClass(className);
        }

        public void Call(string methodName, params object[] args) { Dispatch(methodName, args, false); }

        public T Call<T>(string methodName, params object[] args) { return Result<T>(Dispatch(methodName, args, false)); }

        public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args, true); }

        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Dispatch(methodName, args, true)); }

        public T GetStatic<T>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            FieldInfo field = m_Type.GetField(fieldName, flags);
            if (field != null) return Result<T>(field.GetValue(null));
            PropertyInfo property = m_Type.GetProperty(fieldName, flags);
            if (property != null) return Result<T>(Invoke(() => property.GetValue(null)));
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class " + m_ClassName);
        }

        static Type FindClass(string className)
        {
            Type type = AndroidStandIns.JavaClasses.Find(className);
            if (type == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        object Dispatch(string methodName, object[] args, bool isStatic)
        {
            args = args ?? new object[] { null };
            if (isStatic || m_Object != null)
            {
                BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                foreach (MethodInfo m in m_Type.GetMethods(flags))
                {
                    if (m.Name != methodName) continue;
                    object[] converted = Match(m.GetParameters(), args);
                    if (converted == null) continue;
                    object target = isStatic ? null : m_Object;
                    return Invoke(() => m.Invoke(target, converted));
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static") +
                " method with name='" + methodName + "' and " + args.Length + " arguments in class " + m_ClassName);
        }

        /// <summary>The arguments as the parameters take them, or null when they do not fit (JNI matches exact types).</summary>
        static object[] Match(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return null;
            for (int i = 0; i < ps.Length; i++)
            {
                Type p = ps[i].ParameterType;
                if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return null;
            }
            return args;
        }

        static object Invoke(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static T Result<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T t) return t;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Picks the constructor that makes a class handle with no instance (AndroidJavaClass).</summary>
    internal sealed class JavaClassMarker
    {
        internal static readonly JavaClassMarker Value = new JavaClassMarker();
        JavaClassMarker() { }
    }
}
