// Stand-in for the J# class library: java.text.MessageFormat.format with Java quoting and {n} arguments.
namespace java.text
{
    public class MessageFormat
    {
        public static string format(string pattern, object[] arguments)
        {
            var sb = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { sb.Append('\''); i++; }
                    else quoted = !quoted;
                }
                else if (c == '{' && !quoted)
                {
                    int end = pattern.IndexOf('}', i);
                    if (end < 0) throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
                    string spec = pattern.Substring(i + 1, end - i - 1);
                    // The format type after a comma is ignored and ToString is used, unlike Java,
                    // which formats Number and Date arguments by locale (1234 gives "1,234" in
                    // English).
                    int comma = spec.IndexOf(',');
                    string number = (comma < 0 ? spec : spec.Substring(0, comma)).Trim();
                    if (!int.TryParse(number, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int n))
                        throw new java.lang.IllegalArgumentException("can't parse argument number: " + number);
                    if (arguments == null || n >= arguments.Length) sb.Append('{').Append(number).Append('}');
                    else sb.Append(arguments[n] == null ? "null" : arguments[n].ToString());
                    i = end;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
