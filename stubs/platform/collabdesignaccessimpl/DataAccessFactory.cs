// Stand-in for the collaborative-design data access: com.quavanex.collabdesignaccessimpl.DataAccessFactory (hands out the data access).
namespace com.quavanex.collabdesignaccessimpl
{
    public class DataAccessFactory
    {
        public static DataAccess getAccess() { return new DataAccess(); }
    }
}
