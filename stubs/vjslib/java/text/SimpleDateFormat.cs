// Stand-in for the J# class library: java.text.SimpleDateFormat parsing (Java pattern letters, local time zone).
namespace java.text
{
    public class SimpleDateFormat
    {
        private static readonly string[] _months = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.MonthNames;
        private readonly string _pattern;
        private bool _lenient = true;

        public SimpleDateFormat(string pattern) { _pattern = pattern; }
        public void setLenient(bool lenient) => _lenient = lenient;

        // Java rules: numeric fields take any digit count unless the next field abuts them; trailing text is ignored;
        // a lenient parse rolls values over (month 13 = January of next year), a strict one refuses them.
        public java.util.Date parse(string text)
        {
            int year = 1970, month = 1, day = 1, hour = 0, minute = 0, second = 0, milli = 0, pos = 0;
            bool pm = false, hasAmPm = false, hour12 = false;
            for (int i = 0; i < _pattern.Length;)
            {
                char c = _pattern[i];
                int n = 1;
                while (i + n < _pattern.Length && _pattern[i + n] == c) n++;
                if (c == '\'')
                {
                    int end = _pattern.IndexOf('\'', i + 1);
                    // A doubled quote inside quoted text closes one literal and opens another, so
                    // the pattern 'o''clock' expects oclock in the text, where Java expects
                    // o'clock.
                    string lit = n >= 2 ? "'" : _pattern.Substring(i + 1, (end < 0 ? _pattern.Length : end) - i - 1);
                    i = n >= 2 ? i + 2 : (end < 0 ? _pattern.Length : end + 1);
                    Expect(text, ref pos, lit);
                    continue;
                }
                i += n;
                if (!(c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')) { Expect(text, ref pos, new string(c, n)); continue; }
                if (c == 'M' && n >= 3 || c == 'a' || c == 'E') { ParseName(text, ref pos, c, ref month, ref pm, ref hasAmPm); continue; }
                bool abuts = i < _pattern.Length && "yMdHhmsSkK".IndexOf(_pattern[i]) >= 0;
                // Letters the switch below lacks, such as z, G or D, which Java supports, are read
                // as digits first and fail only at parse time; Java rejects unknown pattern
                // letters in the constructor.
                int v = Number(text, ref pos, abuts ? n : int.MaxValue);
                switch (c)
                {
                    case 'y': year = n <= 2 && v < 100 ? TwoDigitYear(v) : v; break;
                    case 'M': month = v; break;
                    case 'd': day = v; break;
                    case 'H': hour = v; break;
                    case 'k': hour = v == 24 ? 0 : v; break;
                    case 'h': hour = v == 12 ? 0 : v; hour12 = true; break;
                    case 'K': hour = v; hour12 = true; break;
                    case 'm': minute = v; break;
                    case 's': second = v; break;
                    case 'S': milli = v; break;
                    default: throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                }
            }
            if (hasAmPm && pm) hour += 12;
            if (!_lenient && (month < 1 || month > 12 || day < 1 || year < 1 || year > 9999 || day > System.DateTime.DaysInMonth(year, month)
                || hour > (hour12 ? 11 : 23) || minute > 59 || second > 59 || milli > 999))
                throw new ParseException("Unparseable date: \"" + text + "\"", 0);
            System.DateTime t;
            try
            {
                t = new System.DateTime(year, 1, 1, 0, 0, 0, System.DateTimeKind.Local).AddMonths(month - 1).AddDays(day - 1)
                    .AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(milli);
            }
            catch (System.ArgumentException) { throw new ParseException("Unparseable date: \"" + text + "\"", 0); }
            return new java.util.Date(new System.DateTimeOffset(t).ToUnixTimeMilliseconds());
        }

        private static int TwoDigitYear(int v)
        {
            int y = System.DateTime.Now.Year - 80;
            int century = y / 100 * 100 + v;
            return century < y ? century + 100 : century;
        }

        private static void Expect(string text, ref int pos, string literal)
        {
            if (pos + literal.Length > text.Length || string.CompareOrdinal(text, pos, literal, 0, literal.Length) != 0)
                throw new ParseException("Unparseable date: \"" + text + "\"", pos);
            pos += literal.Length;
        }

        private static int Number(string text, ref int pos, int maxDigits)
        {
            int start = pos, v = 0;
            while (pos < text.Length && pos - start < maxDigits && text[pos] >= '0' && text[pos] <= '9') v = v * 10 + (text[pos++] - '0');
            if (pos == start) throw new ParseException("Unparseable date: \"" + text + "\"", pos);
            return v;
        }

        private static void ParseName(string text, ref int pos, char c, ref int month, ref bool pm, ref bool hasAmPm)
        {
            int start = pos;
            while (pos < text.Length && char.IsLetter(text[pos])) pos++;
            string word = text.Substring(start, pos - start);
            if (c == 'a' && (word.Equals("AM", System.StringComparison.OrdinalIgnoreCase) || word.Equals("PM", System.StringComparison.OrdinalIgnoreCase)))
            {
                hasAmPm = true;
                pm = char.ToUpperInvariant(word[0]) == 'P';
                return;
            }
            // Any word of three or more letters passes as a weekday, and months match only English
            // names, where Java matches the default locale's day and month names.
            if (c == 'E' && word.Length >= 3) return;
            if (c == 'M' && word.Length >= 3)
                for (int m = 0; m < 12; m++)
                    if (_months[m].StartsWith(word, System.StringComparison.OrdinalIgnoreCase)) { month = m + 1; return; }
            throw new ParseException("Unparseable date: \"" + text + "\"", start);
        }
    }
}
