// Stand-in for the J# class library: java.lang.StringBuffer over System.Text.StringBuilder.
namespace java.lang
{
    public sealed class StringBuffer
    {
        /// <summary>
        /// Calls are not synchronized, unlike Java's StringBuffer.
        /// </summary>
        private readonly global::System.Text.StringBuilder _sb;
        public StringBuffer() { _sb = new global::System.Text.StringBuilder(16); }
        public StringBuffer(int capacity) { _sb = new global::System.Text.StringBuilder(capacity); }
        /// <summary>
        /// A null string gives an empty buffer, where Java throws NullPointerException.
        /// </summary>
        public StringBuffer(string s) { _sb = new global::System.Text.StringBuilder(s); }

        public StringBuffer append(string s) { _sb.Append(s ?? "null"); return this; }
        public StringBuffer append(char c) { _sb.Append(c); return this; }
        public StringBuffer append(int i) { _sb.Append(Integer.toString(i)); return this; }
        public StringBuffer append(long l) { _sb.Append(Long.toString(l)); return this; }
        public StringBuffer append(bool b) { _sb.Append(b ? "true" : "false"); return this; }
        public StringBuffer append(object o) { _sb.Append(o == null ? "null" : o.ToString()); return this; }
        public override string ToString() => _sb.ToString();
    }
}
