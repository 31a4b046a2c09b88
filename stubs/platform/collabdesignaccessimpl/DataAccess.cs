// Stand-in for the collaborative-design data access: com.quavanex.collabdesignaccessimpl.DataAccess, answering from the PO-members file named by CollabDesignPOMembersFile.
using System;
using System.Linq;
using System.Xml.Linq;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.pprgenericws;

namespace com.quavanex.collabdesignaccessimpl
{
    /// <summary> The file, as it is at each call: &lt;POMembers&gt; holding &lt;Session Token="..."/&gt; (the open sessions)
    /// and &lt;Member User="..." PO="..." .../&gt;; the answers are "POMembers" tables, one column per Member attribute. </summary>
    public class DataAccess
    {
        /// <summary> Adds to iData the rows of the user the identifier names (its bytes are the user name). </summary>
        public virtual Status getPOMembersInformation(SessionToken iSessionId, Identifier iUserIdentifier, Replica iData)
        {
            XElement root = open(iSessionId);
            if (root == null) return new Status("Failed: unknown session token");
            string user = com.ms.vjsharp.lang.StringImpl.createString(iUserIdentifier.getIdentifier());
            return members(root, m => (string)m.Attribute("User") == user, iData);
        }

        /// <summary> Puts in oResults a new replica with the rows the expression selects: "&lt;Attribute&gt;=&lt;value&gt;", or
        /// "not defined" for all. </summary>
        public virtual Status queryPOMembers(SessionToken iSessionId, SelectExpression iSelectExpression, ReplicaHolder oResults)
        {
            XElement root = open(iSessionId);
            if (root == null) return new Status("Failed: unknown session token");
            string expression = iSelectExpression.getValue();
            int eq = expression.IndexOf('=');
            if (expression != "not defined" && eq <= 0) return new Status("Failed: invalid select expression " + expression);
            oResults.setValue(new Replica("POMembers"));
            return members(root, m => eq <= 0 || (string)m.Attribute(expression.Substring(0, eq)) == expression.Substring(eq + 1), oResults.getValue());
        }

        // The file's root, or null when the token is not one of its open sessions.
        private static XElement open(SessionToken iSessionId)
        {
            XElement root = XElement.Load(CATSession.getCurrentSession().getEnv().getValue("CollabDesignPOMembersFile", null));
            return iSessionId != null && root.Elements("Session").Any(s => (string)s.Attribute("Token") == iSessionId.ToString()) ? root : null;
        }

        private static Status members(XElement iRoot, Func<XElement, bool> iSelect, Replica oData)
        {
            string[] columns = iRoot.Elements("Member").Attributes().Select(a => a.Name.LocalName).Distinct().ToArray();
            ClassDef table = oData.createClassDef("POMembers");
            foreach (string c in columns) table.getAttributes().add(new AttributeDef(c, AttributeType.String));
            foreach (XElement m in iRoot.Elements("Member").Where(iSelect))
            {
                Instance row = table.createInstance();
                for (int i = 0; i < columns.Length; i++) row.setValue(i, (string)m.Attribute(columns[i]));
            }
            return new Status("OK");
        }
    }
}
