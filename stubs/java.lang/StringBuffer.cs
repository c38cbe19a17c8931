// Replacement of the J# runtime (vjslib): java.lang.StringBuffer over System.Text.StringBuilder.
namespace java.lang
{
    public class StringBuffer
    {
        private readonly global::System.Text.StringBuilder _buffer = new global::System.Text.StringBuilder();

        public virtual StringBuffer append(string str)
        {
            _buffer.Append(str ?? "null");
            return this;
        }

        /// <summary>
        /// A negative capacity throws here, where Java takes no action.
        /// </summary>
        public virtual void ensureCapacity(int capacity)
        {
            _buffer.EnsureCapacity(capacity);
        }

        public override string ToString()
        {
            return _buffer.ToString();
        }
    }
}
