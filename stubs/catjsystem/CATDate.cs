// Stand-in for the host's date value: com.quavanex.catjsystem.CATDate over java.util.Date.
namespace com.quavanex.catjsystem
{
    public class CATDate
    {
        private readonly java.util.Date _date;

        public CATDate(java.util.Date iDate) { _date = iDate; }
        public virtual java.util.Date getDate() { return _date; }

        public override bool Equals(object iOther)
        {
            return iOther is CATDate d && (_date == null ? d._date == null : _date.Equals(d._date));
        }

        public override int GetHashCode() { return _date == null ? 0 : _date.GetHashCode(); }

        // The date's text, so that a recorded check of the date compares the date itself.
        public override string ToString() { return _date == null ? "null" : _date.ToString(); }
    }
}
