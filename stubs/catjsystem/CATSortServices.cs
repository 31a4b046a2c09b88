// Stand-in for the host's sort helper: com.quavanex.catjsystem.CATSortServices (stable sort of arrays).
namespace com.quavanex.catjsystem
{
    public class CATSortServices
    {
        private sealed class StringComparator : CATIComparator
        {
            private readonly bool _caseSensitive;
            internal StringComparator(bool iCaseSensitive) { _caseSensitive = iCaseSensitive; }
            public int compare(object iFirst, object iSecond)
            {
                return string.Compare(iFirst as string, iSecond as string, _caseSensitive ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase);
            }
        }

        private sealed class Adapter : System.Collections.Generic.IComparer<object>
        {
            private readonly CATIComparator _c;
            private readonly bool _ascending;
            internal Adapter(CATIComparator c, bool ascending) { _c = c; _ascending = ascending; }
            public int Compare(object x, object y) { int r = _c.compare(x, y); return _ascending ? r : -r; }
        }

        // Compares strings in ordinal order, ignoring case when iCaseSensitive is false.
        public static CATIComparator getStringComparator(bool iCaseSensitive) { return new StringComparator(iCaseSensitive); }

        // Sorts the array in place, stably, in ascending or descending comparator order.
        public static void sort(object[] iArray, CATIComparator iComparator, bool iAscending)
        {
            if (iArray == null) return;
            object[] sorted = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(iArray, x => x, new Adapter(iComparator, iAscending)));
            System.Array.Copy(sorted, iArray, sorted.Length);
        }
    }
}
