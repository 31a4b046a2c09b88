// Stand-in for the repository web service behind IPPRGenericServices2, answering from the data file named by PPRRepositoryFile.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;

namespace com.quavanex.pprgenericws
{
    /// <summary> The file, as it is at each call: &lt;Repository&gt; holding &lt;Session Token="..." User? Password?/&gt; (the valid tokens,
    /// each handed to the login of its user and password),
    /// &lt;Package Name ID? Alias&gt; (environments) with &lt;Class Name ID?&gt; (types) holding &lt;Attribute Name Type(String,
    /// Integer, Date) Modes?/&gt; (Modes: the comma list of modes it is defined in, all when absent), &lt;Mask Name
    /// Attributes/&gt; and &lt;Object ID [attribute]="value"...&gt; with an optional &lt;Document Mime URL&gt;content&lt;/Document&gt;;
    /// and &lt;Relation Name From To/&gt; between object IDs. An identifier is a UID text whose part before '?' is an object ID.
    /// Objects come back in a table per type: "UID" (the object ID) then the attributes asked for, one row per object. </summary>
    public class PPRGenericServicesImpl : IPPRGenericServices2
    {
        private static readonly Status OK = new Status("OK");

        // The token of the session the file gives for that user and password; none for others.
        public virtual Status login(UserNamePassword iCredentials, SessionTokenHolder oToken)
        {
            XElement session = load().Elements("Session").FirstOrDefault(s => s.Attribute("User") != null
                && (string)s.Attribute("User") == iCredentials.getUserName() && (string)s.Attribute("Password") == iCredentials.getPassword());
            if (session == null) return failed("invalid user or password for " + iCredentials.getUserName());
            oToken.setValue(new SessionToken((string)session.Attribute("Token")));
            return OK;
        }

        public virtual Status getObject(SessionToken iToken, Identifier iObject, SelectClause iSelect, ReplicaHolder oResult)
        {
            return getObjects(iToken, new[] { iObject }, iSelect, oResult);
        }

        // Null identifiers are skipped; the mask must be one of each object's type.
        public virtual Status getObjects(SessionToken iToken, Identifier[] iObjects, SelectClause iSelect, ReplicaHolder oResult)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            Match mask = Regex.Match(iSelect.getValue() ?? "", "^<MaskName>(.*)</MaskName>$");
            if (!mask.Success) return failed("invalid select clause " + iSelect.getValue());
            Replica replica = new Replica("Objects");
            foreach (Identifier id in iObjects.Where(i => i != null))
            {
                XElement o = findObject(root, id);
                if (o == null) return failed("unknown object " + StringImpl.createString(id.getIdentifier()));
                XElement m = o.Parent.Elements("Mask").FirstOrDefault(e => (string)e.Attribute("Name") == mask.Groups[1].Value);
                if (m == null) return failed("unknown mask " + mask.Groups[1].Value + " for " + o.Parent.Attribute("Name").Value);
                addRow(replica, o, ((string)m.Attribute("Attributes")).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            }
            oResult.setValue(replica);
            return OK;
        }

        public virtual Status getPackagesDefinition(SessionToken iToken, PackageDefinitionArrayHolder oPackages)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            oPackages.setValue(root.Elements("Package").Select(p => new PackageDefinition(
                new PackageIdentifier((string)p.Attribute("Name"), bytes((string)p.Attribute("ID"))), (string)p.Attribute("Alias"))).ToArray());
            return OK;
        }

        // The types of each package, found by its ID bytes (or name) matching a package's ID or name.
        public virtual Status getClassesShortDefinition(SessionToken iToken, PackageIdentifier[] iPackages, ClassIdentifierArrayHolder oClasses)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            List<ClassIdentifier> classes = new List<ClassIdentifier>();
            foreach (PackageIdentifier p in iPackages)
            {
                string key = p.getID() != null ? StringImpl.createString(p.getID()) : p.getName();
                XElement package = find(root.Elements("Package"), key);
                if (package == null) return failed("unknown package " + key);
                classes.AddRange(package.Elements("Class").Select(c => new ClassIdentifier((string)c.Attribute("Name"), bytes((string)c.Attribute("ID")), bytes(key))));
            }
            oClasses.setValue(classes.ToArray());
            return OK;
        }

        // A table per type asked for, holding the attributes defined in the mode (all attributes without a mode), no rows.
        public virtual Status getAttributesDefinition(SessionToken iToken, ClassIdentifier iClass, ClassIdentifier[] iOtherClasses, ModeClause iMode, ReplicaHolder oResult)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            Replica replica = new Replica("Definitions");
            foreach (ClassIdentifier c in new[] { iClass }.Concat(iOtherClasses))
            {
                XElement package = find(root.Elements("Package"), c.getPackage() == null ? null : StringImpl.createString(c.getPackage()));
                string key = c.getID() != null ? StringImpl.createString(c.getID()) : c.getName();
                XElement type = package == null ? null : find(package.Elements("Class"), key);
                if (type == null) return failed("unknown type " + key);
                ClassDef table = replica.createClassDef((string)type.Attribute("Name"));
                foreach (XElement a in type.Elements("Attribute").Where(a => iMode == null || a.Attribute("Modes") == null || ((string)a.Attribute("Modes")).Split(',').Contains(iMode.getValue())))
                    table.getAttributes().add(new AttributeDef((string)a.Attribute("Name"), typeOf(a)));
            }
            oResult.setValue(replica);
            return OK;
        }

        // The objects of a type (found as by getAttributesDefinition) with all their attributes, in file order: what the
        // adapter's query executor (PPRGenericQueryResultModel) filters.
        public virtual Status queryObjects(SessionToken iToken, ClassIdentifier iClass, ReplicaHolder oResult)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            XElement package = find(root.Elements("Package"), iClass.getPackage() == null ? null : StringImpl.createString(iClass.getPackage()));
            XElement type = package == null ? null : find(package.Elements("Class"), iClass.getName());
            if (type == null) return failed("unknown type " + iClass.getName());
            Replica replica = new Replica("Query");
            foreach (XElement o in type.Elements("Object"))
                addRow(replica, o, type.Elements("Attribute").Select(a => (string)a.Attribute("Name")).ToArray());
            oResult.setValue(replica);
            return OK;
        }

        // The objects reached from the object through the relation in at most iLevels steps, each once, in the order reached,
        // with all their attributes. Direction and filter: only the default and "not defined" are ever sent.
        public virtual Status expandObject(SessionToken iToken, Identifier iObject, string iRelation, DirEnum iDirection, SelectExpression iFilter, int iLevels, ReplicaHolder oResult)
        {
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            XElement start = findObject(root, iObject);
            if (start == null) return failed("unknown object " + StringImpl.createString(iObject.getIdentifier()));
            Replica replica = new Replica("Expand");
            List<string> reached = new List<string> { (string)start.Attribute("ID") };
            List<string> level = new List<string>(reached);
            for (int l = 0; l < iLevels && level.Count > 0; l++)
            {
                level = root.Elements("Relation").Where(r => (string)r.Attribute("Name") == iRelation && level.Contains((string)r.Attribute("From")))
                    .Select(r => (string)r.Attribute("To")).Where(t => !reached.Contains(t)).Distinct().ToList();
                reached.AddRange(level);
                foreach (XElement o in level.Select(t => objects(root).FirstOrDefault(o => (string)o.Attribute("ID") == t)).Where(o => o != null))
                    addRow(replica, o, o.Parent.Elements("Attribute").Select(a => (string)a.Attribute("Name")).ToArray());
            }
            oResult.setValue(replica);
            return OK;
        }

        // The document's content (UTF-8) in class "Stream", attribute "Datas", of one instance.
        public virtual Status getDocumentStream1(SessionToken iToken, Identifier iObject, MimeInfoHolder ioMime, ReplicaHolder oResult)
        {
            XElement document;
            Status status = findDocument(iToken, iObject, out document);
            if (document == null) return status;
            Replica replica = new Replica("Document");
            ClassDef stream = replica.createClassDef("Stream");
            stream.getAttributes().add(new AttributeDef("Datas", AttributeType.String));
            stream.createInstance().setValue(0, (sbyte[])(Array)System.Text.Encoding.UTF8.GetBytes(document.Value));
            oResult.setValue(replica);
            return OK;
        }

        public virtual Status getDocumentURL(SessionToken iToken, Identifier iObject, StringHolder oURL)
        {
            XElement document;
            Status status = findDocument(iToken, iObject, out document);
            if (document == null) return status;
            if (document.Attribute("URL") == null) return failed("no document URL for " + StringImpl.createString(iObject.getIdentifier()));
            oURL.setValue((string)document.Attribute("URL"));
            return OK;
        }

        // The file's root, or null when the token is not one it lists; a file that can't be read is a service failure.
        private static XElement open(SessionToken iToken)
        {
            XElement root = load();
            return iToken != null && root.Elements("Session").Any(s => (string)s.Attribute("Token") == iToken.ToString()) ? root : null;
        }

        private static XElement load()
        {
            string file = CATSession.getCurrentSession().getEnv().getValue("PPRRepositoryFile", null);
            try { return XElement.Load(file); }
            catch (Exception e) { throw new CATServiceException("repository data file " + file + " can't be read: " + e.Message); }
        }

        private static Status failed(string iReason) { return new Status("Failed: " + iReason); }

        private static sbyte[] bytes(string iText) { return iText == null ? null : StringImpl.getBytes(iText); }

        private static XElement find(IEnumerable<XElement> iElements, string iKey)
        {
            return iElements.FirstOrDefault(e => iKey != null && (iKey == (string)e.Attribute("ID") || iKey == (string)e.Attribute("Name")));
        }

        private static IEnumerable<XElement> objects(XElement iRoot) { return iRoot.Elements("Package").Elements("Class").Elements("Object"); }

        private static XElement findObject(XElement iRoot, Identifier iObject)
        {
            string id = StringImpl.createString(iObject.getIdentifier()).Split('?')[0];
            return objects(iRoot).FirstOrDefault(o => (string)o.Attribute("ID") == id);
        }

        private static Status findDocument(SessionToken iToken, Identifier iObject, out XElement oDocument)
        {
            oDocument = null;
            XElement root = open(iToken);
            if (root == null) return failed("unknown session token");
            XElement o = findObject(root, iObject);
            if (o == null) return failed("unknown object " + StringImpl.createString(iObject.getIdentifier()));
            oDocument = o.Element("Document");
            return oDocument == null ? failed("no document for " + o.Attribute("ID").Value) : OK;
        }

        private static AttributeType typeOf(XElement iAttribute)
        {
            string type = (string)iAttribute.Attribute("Type");
            return type == "Integer" ? AttributeType.Integer : type == "Date" ? AttributeType.Date : AttributeType.String;
        }

        // A row in the table of the object's type (made with "UID" and the attributes when first needed).
        private static void addRow(Replica ioReplica, XElement iObject, string[] iAttributes)
        {
            XElement type = iObject.Parent;
            ClassDef table = ioReplica.getClasses().getItem((string)type.Attribute("Name"));
            if (table == null)
            {
                table = ioReplica.createClassDef((string)type.Attribute("Name"));
                table.getAttributes().add(new AttributeDef("UID", AttributeType.String));
                foreach (string name in iAttributes)
                    table.getAttributes().add(new AttributeDef(name, typeOf(type.Elements("Attribute").First(a => (string)a.Attribute("Name") == name))));
            }
            Instance row = table.createInstance();
            row.setValue(0, (string)iObject.Attribute("ID"));
            for (int i = 1; i < table.getAttributes().getCount(); i++)
            {
                AttributeDef a = table.getAttributes().getItem(i);
                string text = (string)iObject.Attribute(a.getName());
                if (text != null)
                    row.setValue(i, a.getAttributeType() == AttributeType.Integer ? new java.lang.Integer(int.Parse(text))
                        : a.getAttributeType() == AttributeType.Date ? new java.util.Date(DateTimeOffset.Parse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal).ToUnixTimeMilliseconds()) : (object)text);
            }
        }
    }
}
