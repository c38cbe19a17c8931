// Replacement of the J# runtime (vjslib): com.ms.vjsharp.lang.ObjectImpl, java.lang.Object's clone and toString.
namespace com.ms.vjsharp.lang
{
    using System.Reflection;

    public class ObjectImpl
    {
        private static readonly MethodInfo _memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Copies o field by field without checking for java.lang.Cloneable, unlike Java's
        /// Object.clone, which throws CloneNotSupportedException when the class doesn't implement
        /// it.
        /// </summary>
        public static object clone(object o)
        {
            return _memberwiseClone.Invoke(o, null);
        }

        public static string jloToString(object o)
        {
            return o.GetType().FullName + "@" + o.GetHashCode().ToString("x");
        }
    }
}
