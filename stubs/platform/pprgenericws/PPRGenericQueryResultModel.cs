// Stand-in for an adapter's query executor (PPRNBbase.interfaces.PPRQueryResultModelIF, named by "PPRQueryResultModel.<adapter>"): runs a criteria over the repository service's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBregistry.services.register;

namespace com.quavanex.pprgenericws
{
    /// <summary> The objects of the criteria's environment and type that match its free text (a "like" pattern on the ID or any
    /// value) and its conditions joined by its multi-operator; "=", "!=" and the orders compare integers as numbers, dates
    /// by day (yyyy-MM-dd) and texts without case, "like" takes * and ? on the whole text; a missing value matches only "!=".
    /// Sorted by the criteria's sorts (missing values first), ids as PortalUID texts "&lt;ID&gt;?type=&lt;type&gt;&amp;adapter=&lt;adapter&gt;".
    /// With contexts, only the objects a context's root contains (its "Contains" relations at any depth, as the service expands
    /// them). Service failures throw CATPPRAccessError "query_error" (P1: the service's status). </summary>
    public class PPRGenericQueryResultModel : PPRQueryResultModelIF
    {
        private readonly string _adapter;

        public PPRGenericQueryResultModel(string iAdapter) { _adapter = iAdapter; }

        public virtual PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMode)
        {
            ReplicaHolder holder = new ReplicaHolder();
            check(service(iSession).getAttributesDefinition(token(iSession), type(iEnvironment, iType), new ClassIdentifier[0], new ModeClause(iMode), holder));
            return new PPRAttributesDefinition(holder.getValue().getClasses().getItem(0));
        }

        // No criteria match nothing.
        public virtual int getQueryObjectsCount(CATSession iSession, PPRCriteria iCriteria) { return iCriteria == null ? 0 : match(iSession, iCriteria).Count; }

        public virtual PPRQueryObjectsIF getQueryObjects(CATSession iSession, PPRCriteria iCriteria, int iStart, int iEnd)
        {
            IEnumerable<Instance> rows = match(iSession, iCriteria);
            for (int i = 0; i < iCriteria.getNumSorts(); i++)
            {
                PPRCriteriaSort sort = iCriteria.getSortAt(i);
                Comparer<Instance> order = Comparer<Instance>.Create((a, b) => compare(value(a, sort.getAttributeName()), value(b, sort.getAttributeName())));
                rows = rows is IOrderedEnumerable<Instance> sorted
                    ? (sort.isAscending() ? sorted.ThenBy(r => r, order) : sorted.ThenByDescending(r => r, order))
                    : (sort.isAscending() ? rows.OrderBy(r => r, order) : rows.OrderByDescending(r => r, order));
            }
            return new Objects(rows.Skip(iStart).Take(iEnd < 0 ? int.MaxValue : iEnd - iStart + 1).ToList(), iCriteria.getTypeName(), _adapter);
        }

        private List<Instance> match(CATSession iSession, PPRCriteria iCriteria)
        {
            ReplicaHolder holder = new ReplicaHolder();
            check(((PPRGenericServicesImpl)service(iSession)).queryObjects(token(iSession), type(iCriteria.getEnvironment(), iCriteria.getTypeName()), holder));
            ClassDef table = holder.getValue().getClasses().getCount() == 0 ? null : holder.getValue().getClasses().getItem(0);
            List<Instance> rows = new List<Instance>();
            for (int i = 0; table != null && i < table.getInstances().getCount(); i++) rows.Add(table.getInstances().getItem(i));
            string text = iCriteria.getSearchString();
            bool or = iCriteria.getMultiOperator() == "OR";
            HashSet<string> scope = contained(iSession, iCriteria);
            return rows.Where(r => (scope == null || scope.Contains((string)r.getValue(0))) && (string.IsNullOrEmpty(text) || Enumerable.Range(0, table.getAttributes().getCount()).Any(a => like(format(r.getValue(a)), text)))
                && (iCriteria.getNumConditions() == 0 || (or ? Enumerable.Range(0, iCriteria.getNumConditions()).Any(c => test(r, iCriteria.getConditionAt(c)))
                    : Enumerable.Range(0, iCriteria.getNumConditions()).All(c => test(r, iCriteria.getConditionAt(c)))))).ToList();
        }

        // The IDs of the objects the contexts' roots contain; null without contexts.
        private HashSet<string> contained(CATSession iSession, PPRCriteria iCriteria)
        {
            if (iCriteria.getNumContexts() == 0) return null;
            HashSet<string> ids = new HashSet<string>();
            for (int c = 0; c < iCriteria.getNumContexts(); c++)
            {
                Identifier root = new Identifier();
                root.setIdentifier(StringImpl.getBytes(iCriteria.getContextAt(c).getRoot()));
                ReplicaHolder holder = new ReplicaHolder();
                check(service(iSession).expandObject(token(iSession), root, "Contains", new DirEnum(), new SelectExpression("not defined"), int.MaxValue, holder));
                for (int t = 0; t < holder.getValue().getClasses().getCount(); t++)
                    for (int i = 0; i < holder.getValue().getClasses().getItem(t).getInstances().getCount(); i++)
                        ids.Add((string)holder.getValue().getClasses().getItem(t).getInstances().getItem(i).getValue(0));
            }
            return ids;
        }

        private static bool test(Instance iRow, PPRCriteriaCondition iCondition)
        {
            object v = value(iRow, iCondition.getAttributeName());
            string op = iCondition.getOperator(), operand = iCondition.getOperand();
            if (v == null) return op == "!=";
            if (op == "like") return like(format(v), operand);
            int c;
            if (v is java.lang.Integer) { long n; if (!long.TryParse(operand, out n)) return op == "!="; c = ((long)((java.lang.Integer)v).intValue()).CompareTo(n); }
            else c = string.Compare(format(v), operand, StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=": return c == 0;
                case "!=": return c != 0;
                case "<": return c < 0;
                case "<=": return c <= 0;
                case ">": return c > 0;
                case ">=": return c >= 0;
            }
            return false;
        }

        private static object value(Instance iRow, string iAttribute)
        {
            AttributeDefList attributes = iRow.getClassDef().getAttributes();
            for (int i = 0; i < attributes.getCount(); i++)
                if (attributes.getItem(i).getName() == iAttribute) return iRow.getValue(i);
            return null;
        }

        private static int compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is java.lang.Integer && b is java.lang.Integer) return ((java.lang.Integer)a).intValue().CompareTo(((java.lang.Integer)b).intValue());
            return string.Compare(format(a), format(b), StringComparison.OrdinalIgnoreCase);
        }

        // Dates as yyyy-MM-dd (so they order as text), the rest as their text.
        private static string format(object iValue)
        {
            return iValue is java.util.Date ? DateTimeOffset.FromUnixTimeMilliseconds(((java.util.Date)iValue).getTime()).ToString("yyyy-MM-dd") : iValue == null ? null : iValue.ToString();
        }

        private static bool like(string iText, string iPattern)
        {
            return iText != null && Regex.IsMatch(iText, "^" + Regex.Escape(iPattern ?? "").Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private static ClassIdentifier type(string iEnvironment, string iType)
        {
            return new ClassIdentifier(iType, iType == null ? null : StringImpl.getBytes(iType), iEnvironment == null ? null : StringImpl.getBytes(iEnvironment));
        }

        private IPPRGenericServices2 service(CATSession iSession)
        {
            return (IPPRGenericServices2)CATServiceManager.getInstance().findService(WSRegisterManager.getRegisterManager(iSession).getWebServiceForAdapter(_adapter));
        }

        private SessionToken token(CATSession iSession) { return WSRegisterManager.getRegisterManager(iSession).getSessionToken(_adapter); }

        private static void check(Status iStatus)
        {
            if (!iStatus.getStatus().StartsWith("Failed")) return;
            CATPPRAccessError error = new CATPPRAccessError("PPRNUIQuery", "query_error");
            error.setParameter(1, iStatus.getStatus());
            throw error;
        }

        // A page: the rows' ids (first column) and values by attribute name.
        private class Objects : PPRQueryObjectsIF
        {
            private readonly List<Instance> _rows;
            private readonly string _suffix;

            public Objects(List<Instance> iRows, string iType, string iAdapter) { _rows = iRows; _suffix = "?type=" + iType + "&adapter=" + iAdapter; }

            public virtual int getObjectsCount() { return _rows.Count; }
            public virtual string getObjectID(int i) { return _rows[i].getValue(0) + _suffix; }
            public virtual object getObjectAttributeValue(string iObjectID, string iAttribute)
            {
                for (int i = 0; i < _rows.Count; i++)
                    if (getObjectID(i) == iObjectID) return value(_rows[i], iAttribute);
                return null;
            }
        }
    }
}
