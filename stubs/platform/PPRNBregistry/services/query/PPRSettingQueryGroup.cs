// Stand-in for the query registry (PPRNBregistry): com.quavanex.PPRNBregistry.services.query.PPRSettingQueryGroup (the preset queries of a settings repository: each key a tag, its value the query's XMLDlg).
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.query
{
    public class PPRSettingQueryGroup
    {
        private readonly java.util.Vector _queries = new java.util.Vector();

        public static PPRSettingQueryGroup loadQueryGroup(CATSession iSession, string iName)
        {
            PPRSettingQueryGroup group = new PPRSettingQueryGroup();
            CATSetting settings = new CATSetting(iSession.getEnv(), false);
            foreach (CATSetting.CATAttribute a in settings.getAttributes(iName))
                group._queries.addElement(new PPRSettingQuery(1, a._name, PortalUID.getPortalUID(a._name + "?adapter=QueryAdapter&type=QUERYXMLDlg"), settings.getString(iName, a._name, null), null, null));
            return group;
        }

        public virtual java.util.Vector getQueries() { return _queries; }
    }
}
