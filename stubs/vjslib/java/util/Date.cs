// Stand-in for the J# class library: java.util.Date (milliseconds since 1970-01-01 UTC).
namespace java.util
{
    public class Date : System.ICloneable
    {
        private long _time;

        public Date() : this(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { _time = time; }

        public virtual long getTime() { return _time; }
        public virtual bool before(Date when) { return _time < when.getTime(); }
        public virtual int compareTo(Date other) { return _time.CompareTo(other.getTime()); }

        public virtual object clone() { return MemberwiseClone(); }
        object System.ICloneable.Clone() { return clone(); }

        public override bool Equals(object obj) { return obj is Date d && d.getTime() == _time; }
        public override int GetHashCode() { return (int)_time ^ (int)(_time >> 32); }

        // Java form: "Thu Mar 05 14:30:00 GMT+01:00 2010" in local time.
        public override string ToString()
        {
            System.DateTimeOffset t = System.DateTimeOffset.FromUnixTimeMilliseconds(_time).ToLocalTime();
            System.TimeSpan off = t.Offset;
            // The zone is always written as GMT with an offset, where Java prints the zone's short
            // name, such as CET, when it has one.
            string zone = off == System.TimeSpan.Zero ? "GMT"
                : "GMT" + (off < System.TimeSpan.Zero ? "-" : "+") + off.ToString("hh\\:mm");
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            return t.ToString("ddd MMM dd HH:mm:ss ", inv) + zone + t.ToString(" yyyy", inv);
        }
    }
}
