// Replacement of the J# runtime (vjslib): java.lang.Class, keeping the .NET type it stands for.
namespace java.lang
{
    public class Class
    {
        private readonly global::System.Type _type;

        private Class(global::System.Type type)
        {
            _type = type;
        }

        public static Class FromType(global::System.Type type)
        {
            return new Class(type);
        }

        public virtual global::System.Type getType()
        {
            return _type;
        }

        public virtual string getName()
        {
            return _type.Name;
        }
    }
}
