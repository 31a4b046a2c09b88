// Stand-in for the platform's query object: com.quavanex.PPRNBbase.query.PPRCriteria (kind, adapter, environment, type, text, conditions, contexts, sorts; its XML form).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.PPRNBbase.query
{
    public class PPRCriteria : ICATXml
    {
        private readonly int _searchType;
        private string _adapter, _environment, _typeName, _searchString, _multiOperator;
        private List<PPRCriteriaCondition> _conditions = new List<PPRCriteriaCondition>();
        private List<PPRCriteriaContext> _contexts = new List<PPRCriteriaContext>();
        private List<PPRCriteriaSort> _sorts = new List<PPRCriteriaSort>();

        // 1 free text, 2 conditions, 4 simple list, 6 identity card.
        public PPRCriteria(int iSearchType) { _searchType = iSearchType; }

        public virtual int getSearchType() { return _searchType; }
        public virtual string getAdapter() { return _adapter; }
        public virtual void setAdapter(string iAdapter) { _adapter = iAdapter; }
        public virtual string getEnvironment() { return _environment; }
        public virtual void setEnvironment(string iEnvironment) { _environment = iEnvironment; }
        public virtual string getTypeName() { return _typeName; }
        public virtual void setTypeName(string iTypeName) { _typeName = iTypeName; }
        public virtual string getSearchString() { return _searchString; }
        public virtual void setSearchString(string iSearchString) { _searchString = iSearchString; }
        // "AND" (also when unset) or "OR".
        public virtual string getMultiOperator() { return _multiOperator ?? "AND"; }
        public virtual void setMultiOperator(string iMultiOperator) { _multiOperator = iMultiOperator; }

        public virtual void addCondition(PPRCriteriaCondition iCondition) { _conditions.Add(iCondition); }
        public virtual int getNumConditions() { return _conditions.Count; }
        public virtual PPRCriteriaCondition getConditionAt(int i) { return _conditions[i]; }
        public virtual string getConditionAttributeAt(int i) { return _conditions[i].getAttributeName(); }
        public virtual string getConditionOperatorAt(int i) { return _conditions[i].getOperator(); }
        public virtual string getConditionOperandAt(int i) { return _conditions[i].getOperand(); }
        public virtual void removeConditionAt(int i) { _conditions.RemoveAt(i); }
        public virtual void removeAllConditions() { _conditions.Clear(); }
        public virtual void sortConditions(bool iAscending)
        {
            _conditions = (iAscending ? _conditions.OrderBy(c => c.getAttributeName(), System.StringComparer.Ordinal)
                : _conditions.OrderByDescending(c => c.getAttributeName(), System.StringComparer.Ordinal)).ToList();
        }

        public virtual void addContext(PPRCriteriaContext iContext) { _contexts.Add(iContext); }
        public virtual int getNumContexts() { return _contexts.Count; }
        public virtual PPRCriteriaContext getContextAt(int i) { return _contexts[i]; }

        public virtual void addSort(PPRCriteriaSort iSort) { _sorts.Add(iSort); }
        public virtual int getNumSorts() { return _sorts.Count; }
        public virtual PPRCriteriaSort getSortAt(int i) { return _sorts[i]; }

        // Drops the conditions without attribute or operand, and repeats of the same condition.
        public virtual void optimize()
        {
            _conditions = _conditions.Where(c => !string.IsNullOrEmpty(c.getAttributeName()) && !string.IsNullOrEmpty(c.getOperand()))
                .GroupBy(c => (c.getAttributeName(), c.getOperator(), c.getOperand())).Select(g => g.First()).ToList();
        }

        public virtual PPRCriteria cloneCriteria() { return read(toXml()); }

        public static XmlApplication getXmlApplication() { return new XmlApplication(); }

        // Reads the XML form written by getXml.
        public static PPRCriteria readCriteria(java.io.Reader iReader)
        {
            return read(XElement.Load(iReader.ToTextReader()));
        }

        public override string ToString() { return toXml().ToString(SaveOptions.DisableFormatting); }

        private XElement toXml()
        {
            return new XElement("Criteria", new XAttribute("SearchType", _searchType), attr("Adapter", _adapter), attr("Environment", _environment),
                attr("Type", _typeName), attr("SearchString", _searchString), attr("MultiOperator", _multiOperator),
                _contexts.Select(c => new XElement("Context", attr("Root", c.getRoot()))),
                _conditions.Select(c => new XElement("Condition", attr("Attribute", c.getAttributeName()), attr("Operator", c.getOperator()), attr("Operand", c.getOperand()))),
                _sorts.Select(s => new XElement("Sort", attr("Attribute", s.getAttributeName()), new XAttribute("Ascending", s.isAscending() ? "true" : "false"))));
        }

        private static XAttribute attr(string iName, string iValue) { return iValue == null ? null : new XAttribute(iName, iValue); }

        private static PPRCriteria read(XElement iXml)
        {
            PPRCriteria c = new PPRCriteria((int)iXml.Attribute("SearchType"));
            c._adapter = (string)iXml.Attribute("Adapter");
            c._environment = (string)iXml.Attribute("Environment");
            c._typeName = (string)iXml.Attribute("Type");
            c._searchString = (string)iXml.Attribute("SearchString");
            c._multiOperator = (string)iXml.Attribute("MultiOperator");
            foreach (XElement e in iXml.Elements("Context")) c.addContext(new PPRCriteriaContext((string)e.Attribute("Root")));
            foreach (XElement e in iXml.Elements("Condition"))
                c.addCondition(new PPRCriteriaCondition((string)e.Attribute("Attribute"), (string)e.Attribute("Operator"), (string)e.Attribute("Operand")));
            foreach (XElement e in iXml.Elements("Sort")) c.addSort(new PPRCriteriaSort((string)e.Attribute("Attribute"), (string)e.Attribute("Ascending") == "true"));
            return c;
        }

        // The criteria's XML form; the result's ToString() is the text.
        public class XmlApplication
        {
            public virtual ICATXml getXml(ICATXml iCriteria, bool iHeader) { return new Text(((PPRCriteria)iCriteria).ToString()); }
        }

        private class Text : ICATXml
        {
            private readonly string _text;
            public Text(string iText) { _text = iText; }
            public override string ToString() { return _text; }
        }
    }
}
